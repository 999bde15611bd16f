using UnityEngine;
using UnityEngine.SceneManagement;

//Used at the intro cutscene, when the player starts a new day (cutscene that represents new day).
//Or when the game had just started (Before selecting the day select).
public class EntryCutscene : MonoBehaviour
{
    public GameObject player;
    public GameObject cutscenePlayer;
    public GameObject mainDoor;
    public GameObject cutsceneEntryFade;
    public int day;//Day defines the cutscene. Day 0 is the first day, the opening cutscene. Day 1 will be the second day, Day 2 the 3rd, etc.

    //Called on game start, when the intro cutscene session begins.
    private void GameStart()
    {
        Cursor.lockState = CursorLockMode.Locked; //Locks the cursor in case it wasn't locked before.
        // With a separate cutscene actor, the real player is hidden. Without one, the player stays
        // visible but is frozen through Interacting.
        if (cutscenePlayer != null)
        {
            player.SetActive(false); //If the player was intended to appear alongside the cutscene, it disables the player gameobject.
        }
        else
        {
            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(false); //Else, use the interacting script to easily freeze the player.
        }
    }

    //Called on the fade transition animation's animation event.
    public void EndFadeOut()
    {
        // Day 1 hands off to the door and actor animations, and EndCutscene finishes it. Days 2
        // and 3 end here with a message. Other day values do nothing.
        if (day == 1)
        {
            mainDoor.GetComponent<Animator>().SetBool("isClosing", false);
            cutscenePlayer.GetComponent<Animator>().SetBool("isEntering", true);
        }else if (day == 2)
        {
            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "I should take a break from work now...", 0);
            Cursor.lockState = CursorLockMode.None;
            Destroy(cutsceneEntryFade);
        }
        else if (day == 3)
        {
            GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "Margaret has something for you...", 0);
            Cursor.lockState = CursorLockMode.None;
            Destroy(cutsceneEntryFade);
        }
    }

    public void CloseMainDoor()
    {
        mainDoor.GetComponent<Animator>().SetBool("isClosing", true);
        
    }
    /// <summary>
    /// This restores the player hidden in GameStart. It also removes the fade and the actor, so it
    /// can only run once.
    /// </summary>
    public void EndCutscene()
    {
        player.SetActive(true);
        Cursor.lockState = CursorLockMode.None;
        Destroy(cutsceneEntryFade);
        Destroy(cutscenePlayer);
    }

}
