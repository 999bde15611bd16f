/*
 * Advances the shared mission state from mIntroRepeat to mQuest when StartTutorial runs; other
 * states stay unchanged.
 */
using UnityEngine;

public class InitQuest : MonoBehaviour
{
    public void StartTutorial()
    {
        GameState gameState = GameObject.FindWithTag("LevelManager").GetComponent<GameState>();

        if(gameState.missionState == GameState.MissionState.mIntroRepeat)
        {
            gameState.missionState = GameState.MissionState.mQuest;
        }
    }

}
