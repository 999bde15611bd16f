/*
 * Holds story progress as a single MissionState value that other components can read or set.
 */
using UnityEngine;

public class GameState : MonoBehaviour
{
  /// <summary>
  /// Members take implicit integers from 0 in declaration order, so inserting or reordering members
  /// shifts the values behind any serialized missionState.
  /// </summary>
  public enum MissionState
  {
    mIntro,
    mIntroRepeat,
    mQuest,
    mQuestRepeat,
    mQuestComplete,
    mQuestEnd,
    jIntro,
    cIntro,
    cQuest,
    cQuestComplete,
    cQuestEnd,
    mopPickedUp,
    puddleComplete,
    jQuest,
    jQuestRepeat,
    dIntro,
    jQuestTwo,
    jQuestTwoRepeat,
    jQuestTwoGreen,
    jQuestTwoBlue,
    jQuestTwoPurple,
    jQuestTwoRed,
    jQuestTwoPink,
    jQuestFail,
    jQuestTryAgain,
    jQuestComplete,
    jQuestEnd,
    bIntro,
    bQuest,
    bQuestRepeat,
    bQuestOngoing,
    bQuestTwo,
    bQuestTwoRepeat,
    bQuestComplete,
    mDocuments,
    dayTwoComplete,
    mPartyIntro,
    mPartyIntroRepeat,
    cPartyQuest,
    cPartyQuestRepeat,
    cPartyQuestTwo,
    cPartyQuestTwoRepeat,
    cPartyQuestThree,
    cPartyQuestThreeRepeat,
    cPartyQuestComplete,
    cPartyQuestEnd,
    jPartyQuest,
    jPartyQuestRepeat,
    jPartyQuestFound,
    jPartyQuestComplete,
    jPartyQuestEnd,
    dPartyQuest,
    dPartyQuestRepeat,
    dPartyQuestComplete,
    dPartyQuestEnd,
    allPartyQuestComplete,
    bPartyQuest,
    bPartyQuestRepeat,
    bPartyQuestComplete,
    bPartyQuestEnd
  }
  /// <summary>
  /// Defaults to mIntro, the zero value, unless set in the Inspector.
  /// </summary>
  public MissionState missionState;
}
