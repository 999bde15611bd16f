/*
 * Marks one of three party quests done by name and, once all three flags are true, sets the shared
 * mission state to allPartyQuestComplete.
 */
using UnityEngine;

public class PartyQuest : MonoBehaviour
{
    public bool charlesQuest;
    public bool juniorQuest;
    public bool doloresQuest;

    public void PartyQuestComplete(string name)
    {
        if (name == "charles")
        {
            charlesQuest = true;
        }
        else if(name == "junior")
        {
            juniorQuest = true;
        }
        else if(name == "dolores")
        {
            doloresQuest = true;
        }
       
        // Unknown names set no flag but still run this check.
        if(charlesQuest == true && juniorQuest == true && doloresQuest == true)
        {
            GameState gameState = GameObject.FindWithTag("LevelManager").GetComponent<GameState>();

            gameState.missionState = GameState.MissionState.allPartyQuestComplete;
        }
    }
}
