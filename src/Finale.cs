using UnityEngine;

/// <summary>
/// Runs the finale step by step. Every maxDelay seconds while isInteracting is true, it advances
/// cutsceneProgress by one and has the speaking character's FinalCutscene show that step's line.
/// </summary>
public class Finale : MonoBehaviour
{
    public bool isInteracting;//Disables interactions while in the cutscene.
    [HideInInspector]
    public float maxDelay;
    [HideInInspector]
    public float delayTimer;//Function used so that it does not skip through cutscene progress too quickly.
    public int cutsceneProgress;//Used to determine what part of the cutscene we are at.
    public FinalCutscene margaretCutscene;
    public FinalCutscene charlesCutscene;
    public FinalCutscene juniorCutscene;
    public FinalCutscene doloresCutscene;
    public FinalCutscene bossCutscene;
    public GameObject ceilingLights;



    void Start()
    {
        // Time.timeScale carries over between scene loads, so a value left by an earlier scene
        // would slow or freeze this one.
        Time.timeScale = 1;
        Cursor.lockState = CursorLockMode.None;//Unlocks cursor in case it was locked due to the cutscene.
        cutsceneProgress = -1;//Starts cutsceneProgress at -1 so that the first interaction leaves it at 0.
        maxDelay = 3f;
        // The first step waits only 1.5 s. Every later step waits maxDelay (3 s).
        delayTimer = 1.5f;

    }

    private void Update()
    {
        delayTimer -= Time.deltaTime;
        if(delayTimer <= 0)
        {
            // Clamping at 0 stops the timer from running far negative while isInteracting is off.
            // When input comes back, the next step fires on that same frame.
            delayTimer = 0;
            if (isInteracting)
            {
                ContinueInteract();
                // This overrides the delay set by UpdateNextCutscene with the same maxDelay, so
                // both paths agree.
                delayTimer = maxDelay;
            }
        }
    }

    private void ContinueInteract()
    {
        // The increment comes before the checks, so steps run from 0 to 32. Values past 32 match
        // no branch.
        cutsceneProgress++;
        if(cutsceneProgress == 0 || cutsceneProgress == 1)//Turning off lights
        {
            bossCutscene.UpdateNextCutscene();
        }else if (cutsceneProgress == 2)//Surprise!
        {
            // Step 2 shows no line here. FadeScript.FadeFullWhite shows it later through
            // AllSurprise.
            GameObject.Find("FadeTransitions").GetComponent<Animator>().SetInteger("fadeState", 3);
            ceilingLights.SetActive(true);
        }
        else if (cutsceneProgress == 3)//Huh... (Boss doesn't recognize what's going on)
        {
            bossCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 4)//Who's fooling around? (getting mad)
        {
            bossCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 5)//Margaret, get back to work!
        {
            bossCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 6)//Junior, stop trembling!
        {
            bossCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 7)//Charles is cool
        {
            bossCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 8)//Boss scolding the new guy
        {
            bossCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 9)//Boss threatening the new guy's job
        {
            bossCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 10)//Boss getting distracted with the party
        {
            bossCutscene.UpdateNextCutscene();
        }else if (cutsceneProgress == 11)//Dolores surprised
        {
            doloresCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 12)//Boss still confused on why Dolores is back
        {
            bossCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 13)//Dolores explain it was his birthday
        {
            doloresCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 14)//Boss questioning if anyone remembers his birthday
        {
            bossCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 15)//Margaret says they knew that
        {
            margaretCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 16)//Charles says they spent the entire day planning for this
        {
            charlesCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 17)//Junior says everyone did a great job
        {
            juniorCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 18)//Junior clarifying Billy helped a lot
        {
            juniorCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 19)//Boss wonders if that's true
        {
            bossCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 20)//Boss never got a party like this
        {
            bossCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 21)//Boss can see that the office has brightened up since Billy arrived
        {
            bossCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 22)//Boss thinking on what to say
        {
            // Step 22 starts the same fadeState 3 as step 2, and the box just closes.
            GameObject.Find("FadeTransitions").GetComponent<Animator>().SetInteger("fadeState", 3);
            bossCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 23)//Boss decides to rethink how the office is run
        {
            bossCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 24)//Boss apologizes for his anger for the week
        {
            bossCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 25)//Boss suggests a good time to eat the pie with everyone
        {
            bossCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 26)//Boss still intently watches the camera before it cuts to the first view of the office
        {
            bossCutscene.UpdateNextCutscene();
            // From here the CameraController animator takes over the ending camera move, while
            // dialogue continues for steps 27 to 31.
            GameObject.Find("CameraController").GetComponent<Animator>().SetBool("isEnding", true);
        }
        else if (cutsceneProgress == 27)//Boss notices the pie now
        {
            bossCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 28)//Dolores explains it was granny's recipe
        {
            doloresCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 29)//Junior says granny must be an excellent cook
        {
            juniorCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 30)//Charles notices how excited Junior is
        {
            charlesCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 31)//Billy is told to have some pie
        {
            margaretCutscene.UpdateNextCutscene();
        }
        else if (cutsceneProgress == 32)//Dialogue closes before camera goes back to main menu view
        {
            bossCutscene.UpdateNextCutscene();
            // Turning isInteracting off stops Update from going past step 32.
            isInteracting = false;
            GameObject.Find("GameEndingUI").GetComponent<Animator>().SetInteger("cutsceneState", 1);
        }

    }
    /// <summary>
    /// Only one instance is called. Its SayStuff at step 2 uses the general bubble, so the shout is
    /// not tied to that character.
    /// </summary>
    public void AllSurprise()//Called by the fade script to announce surprise simultaneously at once
    {
        juniorCutscene.UpdateNextCutscene();
    }

    public void SkipCutscene()//Skipping the cutscene at any time
    {
        // Needs an active object named "FadeReturn" with an Animator. SceneToMenu does the same.
        GameObject.Find("FadeReturn").GetComponent<Animator>().SetBool("isReturn", true);
    }


}
