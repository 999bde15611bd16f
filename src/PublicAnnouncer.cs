/*
 * Plays an announcement when the player enters this trigger, choosing by mission state and this
 * announcer's role: the bossIntro announcer unlocks DoorOB and moves jQuestEnd to bIntro, and the
 * bossTv announcer locks it and moves bPartyQuestComplete to bPartyQuestEnd.
 */
using UnityEngine;

public class PublicAnnouncer : MonoBehaviour
{
    private GameState gameState;
    /// <summary>
    /// startParty matches neither branch, so an announcer with that role reacts to nothing here.
    /// </summary>
    public AnnouncerState announcerState;
    public enum AnnouncerState
    {
        bossIntro,
        bossTv,
        startParty
    }

    private void Start()
    {
        gameState = GameObject.FindWithTag("LevelManager").GetComponent<GameState>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            if (gameState.missionState == GameState.MissionState.jQuestEnd && announcerState == AnnouncerState.bossIntro)
            {
                // The state changes first, so entering the trigger again cannot repeat the same
                // announcement.
                gameState.missionState = GameState.MissionState.bIntro;
                gameState.gameObject.GetComponent<Interacting>().PlayerCutscene(false, "Margaret: Announcement for Billy, please report to the boss' office immediately.", 0);
                GameObject.Find("DoorOB").GetComponent<Door>().isLocked = false;
            }
            else if(gameState.missionState == GameState.MissionState.bPartyQuestComplete && announcerState == AnnouncerState.bossTv)
            {
                gameState.missionState = GameState.MissionState.bPartyQuestEnd;
                gameState.gameObject.GetComponent<Interacting>().PlayerCutscene(false, "Boss: RIGHT AT THE CLIMAX! WHOEVER'S RESPONSIBLE IS GOING TO PAY!!", 0);
                Door doorBoss = GameObject.Find("DoorOB").GetComponent<Door>();
                doorBoss.isLocked = true;
                doorBoss.lockedMsg = "The boss is definitely mad... I should get away asap.";
            }
        }
    }
}
