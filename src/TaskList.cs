/*
 * Shows the current task on a UI Text by mapping each mission state to a fixed taskInfo entry
 * every frame, so whatever changes GameState.missionState also changes the task shown without
 * calling this class.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskList : MonoBehaviour
{
    private GameState gameState;
    private Text taskText;
    /// <summary>
    /// Entries are read by position, 0 to 55, so it needs at least 56 strings in that order;
    /// inserting or removing one shifts every later task onto the wrong state.
    /// </summary>
    public string[] taskInfo;

    // Start is called before the first frame update
    void Start()
    {
        // Both references are cached once; the Text must sit on this same GameObject.
        gameState = GameObject.FindWithTag("LevelManager").GetComponent<GameState>();
        taskText = this.gameObject.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Polling every frame means no event wiring is needed; the same string is simply
        // reassigned while the state is unchanged.
        TaskUpdate();
    }

    #region Tasks
    /// <summary>
    /// A chain of else-ifs tests the state against each case in turn and stops at the first match;
    /// a state with no branch leaves whatever text was last written.
    /// </summary>
    void TaskUpdate()
    {
        // Day One
        if (gameState.missionState == GameState.MissionState.mIntro)
        {
            // mIntro is the first state and uses entry 0; the day-one cases continue in order up
            // to puddleComplete at entry 12.
            taskText.text = taskInfo[0];
        }
        else if (gameState.missionState == GameState.MissionState.mIntroRepeat)
        {
            taskText.text = taskInfo[1];
        }
        else if (gameState.missionState == GameState.MissionState.mQuest)
        {
            // mQuest, entry 2, is the state InitQuest sets from mIntroRepeat.
            taskText.text = taskInfo[2];
        }
        else if (gameState.missionState == GameState.MissionState.mQuestRepeat)
        {
            taskText.text = taskInfo[3];
        }
        else if (gameState.missionState == GameState.MissionState.mQuestComplete)
        {
            taskText.text = taskInfo[4];
        }
        else if (gameState.missionState == GameState.MissionState.mQuestEnd)
        {
            taskText.text = taskInfo[5];
        }
        else if (gameState.missionState == GameState.MissionState.jIntro)
        {
            // jIntro falls among the day-one cases, at entry 6, between mQuestEnd and cIntro.
            taskText.text = taskInfo[6];
        }
        else if (gameState.missionState == GameState.MissionState.cIntro)
        {
            // cIntro through cQuestEnd take entries 7 to 10.
            taskText.text = taskInfo[7];
        }
        else if (gameState.missionState == GameState.MissionState.cQuest)
        {
            taskText.text = taskInfo[8];
        }
        else if (gameState.missionState == GameState.MissionState.cQuestComplete)
        {
            taskText.text = taskInfo[9];
        }
        else if (gameState.missionState == GameState.MissionState.cQuestEnd)
        {
            taskText.text = taskInfo[10];
        }
        else if (gameState.missionState == GameState.MissionState.mopPickedUp)
        {
            // mopPickedUp and puddleComplete, entries 11 and 12, close the day-one block.
            taskText.text = taskInfo[11];
        }
        else if (gameState.missionState == GameState.MissionState.puddleComplete)
        {
            taskText.text = taskInfo[12];
        }

        // Day Two
        else if (gameState.missionState == GameState.MissionState.jQuest)
        {
            // Day two resumes the numbering at 13 with jQuest, so the indices run on without a gap
            // from day one.
            taskText.text = taskInfo[13];
        }
        else if (gameState.missionState == GameState.MissionState.jQuestRepeat)
        {
            taskText.text = taskInfo[14];
        }
        else if (gameState.missionState == GameState.MissionState.dIntro)
        {
            // dIntro, entry 15, is what DoloresMinigame.DoloresAppears sets from jQuest or
            // jQuestRepeat.
            taskText.text = taskInfo[15];
        }
        else if (gameState.missionState == GameState.MissionState.jQuestTwo)
        {
            taskText.text = taskInfo[16];
        }
        else if (gameState.missionState == GameState.MissionState.jQuestTwoRepeat)
        {
            taskText.text = taskInfo[17];
        }
        else if (gameState.missionState == GameState.MissionState.jQuestTwoPink ||
                gameState.missionState == GameState.MissionState.jQuestTwoGreen ||
                gameState.missionState == GameState.MissionState.jQuestTwoBlue ||
                gameState.missionState == GameState.MissionState.jQuestTwoPurple ||
                gameState.missionState == GameState.MissionState.jQuestTwoRed)
        {
            // All five colour states share entry 18, so any of them shows the same task; another
            // colour state would need adding to this condition to show it.
            taskText.text = taskInfo[18];
        }
        else if (gameState.missionState == GameState.MissionState.jQuestFail)
        {
            // jQuestFail and jQuestTryAgain get their own entries, 19 and 20.
            taskText.text = taskInfo[19];
        }
        else if (gameState.missionState == GameState.MissionState.jQuestTryAgain)
        {
            taskText.text = taskInfo[20];
        }
        else if (gameState.missionState == GameState.MissionState.jQuestComplete)
        {
            taskText.text = taskInfo[21];
        }
        else if (gameState.missionState == GameState.MissionState.jQuestEnd)
        {
            taskText.text = taskInfo[22];
        }
        else if (gameState.missionState == GameState.MissionState.bIntro)
        {
            // The boss quest states run from bIntro at 23 to bQuestComplete at 29.
            taskText.text = taskInfo[23];
        }
        else if (gameState.missionState == GameState.MissionState.bQuest)
        {
            taskText.text = taskInfo[24];
        }
        else if (gameState.missionState == GameState.MissionState.bQuestRepeat)
        {
            taskText.text = taskInfo[25];
        }
        else if (gameState.missionState == GameState.MissionState.bQuestOngoing)
        {
            taskText.text = taskInfo[26];
        }
        else if (gameState.missionState == GameState.MissionState.bQuestTwo)
        {
            taskText.text = taskInfo[27];
        }
        else if (gameState.missionState == GameState.MissionState.bQuestTwoRepeat)
        {
            taskText.text = taskInfo[28];
        }
        else if (gameState.missionState == GameState.MissionState.bQuestComplete)
        {
            taskText.text = taskInfo[29];
        }
        else if (gameState.missionState == GameState.MissionState.mDocuments)
        {
            // mDocuments, entry 30, and dayTwoComplete, entry 31, follow the boss states.
            taskText.text = taskInfo[30];
        }
        else if (gameState.missionState == GameState.MissionState.dayTwoComplete)
        {
            taskText.text = taskInfo[31];
        }
        else if (gameState.missionState == GameState.MissionState.mPartyIntro)
        {
            // The party quests begin with mPartyIntro at 32; each character's quest then takes its
            // own consecutive block.
            taskText.text = taskInfo[32];
        }
        else if (gameState.missionState == GameState.MissionState.mPartyIntroRepeat)
        {
            taskText.text = taskInfo[33];
        }
        else if (gameState.missionState == GameState.MissionState.cPartyQuest)
        {
            // The cPartyQuest states span entries 34 to 41: three steps, each with a repeat, then
            // complete and end.
            taskText.text = taskInfo[34];
        }
        else if (gameState.missionState == GameState.MissionState.cPartyQuestRepeat)
        {
            taskText.text = taskInfo[35];
        }
        else if (gameState.missionState == GameState.MissionState.cPartyQuestTwo)
        {
            taskText.text = taskInfo[36];
        }
        else if (gameState.missionState == GameState.MissionState.cPartyQuestTwoRepeat)
        {
            taskText.text = taskInfo[37];
        }
        else if (gameState.missionState == GameState.MissionState.cPartyQuestThree)
        {
            taskText.text = taskInfo[38];
        }
        else if (gameState.missionState == GameState.MissionState.cPartyQuestThreeRepeat)
        {
            taskText.text = taskInfo[39];
        }
        else if (gameState.missionState == GameState.MissionState.cPartyQuestComplete)
        {
            taskText.text = taskInfo[40];
        }
        else if (gameState.missionState == GameState.MissionState.cPartyQuestEnd)
        {
            taskText.text = taskInfo[41];
        }
        else if (gameState.missionState == GameState.MissionState.jPartyQuest)
        {
            // The jPartyQuest states take entries 42 to 46; jPartyQuestFound sits between repeat
            // and complete.
            taskText.text = taskInfo[42];
        }
        else if (gameState.missionState == GameState.MissionState.jPartyQuestRepeat)
        {
            taskText.text = taskInfo[43];
        }
        else if (gameState.missionState == GameState.MissionState.jPartyQuestFound)
        {
            taskText.text = taskInfo[44];
        }
        else if (gameState.missionState == GameState.MissionState.jPartyQuestComplete)
        {
            taskText.text = taskInfo[45];
        }
        else if (gameState.missionState == GameState.MissionState.jPartyQuestEnd)
        {
            taskText.text = taskInfo[46];
        }
        else if (gameState.missionState == GameState.MissionState.dPartyQuest)
        {
            // The dPartyQuest states take entries 47 to 50.
            taskText.text = taskInfo[47];
        }
        else if (gameState.missionState == GameState.MissionState.dPartyQuestRepeat)
        {
            taskText.text = taskInfo[48];
        }
        else if (gameState.missionState == GameState.MissionState.dPartyQuestComplete)
        {
            taskText.text = taskInfo[49];
        }
        else if (gameState.missionState == GameState.MissionState.dPartyQuestEnd)
        {
            taskText.text = taskInfo[50];
        }
        else if (gameState.missionState == GameState.MissionState.allPartyQuestComplete)
        {
            // allPartyQuestComplete, entry 51, is the state PartyQuest sets when all three of its
            // flags are true.
            taskText.text = taskInfo[51];
        }
        else if (gameState.missionState == GameState.MissionState.bPartyQuest)
        {
            // The bPartyQuest states close the list at entries 52 to 55.
            taskText.text = taskInfo[52];
        }
        else if(gameState.missionState == GameState.MissionState.bPartyQuestRepeat)
        {
            taskText.text = taskInfo[53];
        }
        else if (gameState.missionState == GameState.MissionState.bPartyQuestComplete)
        {
            taskText.text = taskInfo[54];
        }
        else if(gameState.missionState == GameState.MissionState.bPartyQuestEnd)
        {
            // bPartyQuestEnd is the last case, at entry 55, the highest index read, which is why
            // taskInfo needs 56 entries.
            taskText.text = taskInfo[55];
        }
    }

    #endregion
}
