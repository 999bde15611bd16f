using UnityEngine;

//All doors in the game use this script.
public class Door : MonoBehaviour
{
    private Animator doorAnim;
    private Vector3 targetPos;
    private GameObject player;
    private bool isMoving;
    public string lockedMsg;//If this door is locked, then the player receives this message when attempting to interacting with it.
    public bool isLocked;//If the door is locked, it initiates quest if this script has InitQuest

    /// <summary>
    /// player is cached once here. Interact looks it up again if it has become null.
    /// </summary>
    void Start()
    {
        doorAnim = gameObject.GetComponent<Animator>();
        player = GameObject.FindWithTag("Player");
    }

    void Update()
    {
        // isMoving is true from MoveForward until the player reaches targetPos.
        if (isMoving){
            // MoveTowards never overshoots, so the 0.01 check ends the walk exactly on targetPos.
            if (Vector3.Distance(player.transform.position, targetPos) < 0.01f)
            {
                // The collider becomes solid again only after arrival, so it cannot block the
                // player halfway through the doorway.
                gameObject.GetComponent<BoxCollider2D>().isTrigger = false;//Ensures that player is walking unto the tempoarily disabled doorway.
                doorAnim.SetBool("isOpening", false);
                isMoving = false;
                player.GetComponent<Animator>().SetInteger("animationState", 0);
                GameObject.Find("LevelManager").GetComponent<Interacting>().PlayerUncutscene(1f);
            }
            else
            {
                // At 3 units per second, walking from 2 units left of the door to 4 units past it
                // (6 units) takes 2 seconds.
                float step = 3f * Time.deltaTime;//Uses this calculated value to derive speed. Beware of accuratedly deriving distance traveled with this modifier.
                player.transform.position = Vector3.MoveTowards(player.transform.position, targetPos, step);//Forces move player to target position
                player.GetComponent<Animator>().SetInteger("animationState", 1);//Forces player's animation state to 1 (Moving)
            }

        }
    }

    private void Interact()
    {
        //Player may not exist, in the case that the player has arrived at a new stage or in case the door is being opened by our escape artist.
        if (player == null)
        {
            player = GameObject.FindWithTag("Player");
        }

        // Reads the tagged Player afresh instead of the cached field. No Player in the scene
        // throws here.
        if (!GameObject.FindWithTag("Player").GetComponent<PlayerMovement>().isInteracting)//Cannot interact if already interacting.
        {
            // Vector3.Distance counts x, y and z from the door's centre.
            if (Vector3.Distance(player.transform.position, transform.position) <= 6)//Player must be within 6 units to interact with the door. Otherwise display reminder message.
            {
                if (isLocked)
                {

                    // A locked door with InitQuest starts its tutorial and still shows the locked
                    // message.
                    InitQuest preLockCondition = gameObject.GetComponent<InitQuest>();//If this door has the InitQuest script attached, it will initiate quest
                    if (preLockCondition != null)
                    {
                        preLockCondition.StartTutorial();
                    }



                    if (!string.IsNullOrEmpty(lockedMsg))//Uses the lockedMsg message if available
                    {
                        GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, lockedMsg);
                    }
                    else//Uses default lockedMsg message if no message is assigned
                    {
                        GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "The door appears to be locked.");
                    }
                   
                }
                else
                {
                    // The player is frozen before the door opens, so input cannot move them during
                    // the 1 s wait before MoveForward.
                    GameObject.Find("LevelManager").GetComponent<Interacting>().PlayerCutscene(false);//Prevents player by calling interact functions of LevelManager.
                    gameObject.GetComponent<BoxCollider2D>().isTrigger = true;//Enables user to walk through the doorway by disabling collision by object.
                    doorAnim.SetBool("isOpening", true);//Forces the door open.

                    //After a 1 second delay, the player will automatically move forward through the door.
                    Invoke("MoveForward", 1f);
                }
            }
            else//Reminding message that the player is too far away from the door.
            {
                GameObject.Find("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "The door is too far away...");
            }
        }

    }

    /// <summary>
    /// OnMouseDown needs a collider on this object. The BoxCollider2D used below serves that
    /// purpose.
    /// </summary>
    private void OnMouseDown()//Used for in-game players.
    {
        Interact();
    }


    //Moving forward for the player to walk through the doorway. This is used after the doorway opens.
    private void MoveForward()
    {
        isMoving = true;
        // The side is read when the walk starts, after the delay, not at the click. The sign of
        // the x scale turns the player to face the walk.
        if (player.transform.position.x < transform.position.x)//Player is on left side
        {
            player.transform.localScale = new Vector3(1, 1, 1);
            // Example: door at x=10 and player at x=7 gives target x=14. The player keeps y, and z
            // is set to 0.
            targetPos = new Vector3(transform.position.x + 4, player.transform.position.y, 0f);
        }
        else//Player is on right side
        {
            player.transform.localScale = new Vector3(-1, 1, 1);
            targetPos = new Vector3(transform.position.x - 4, player.transform.position.y, 0f);
        }
    }
}
