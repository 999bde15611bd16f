/*
 * Owns the game's UI overlays and the player's input lock. PlayerCutscene freezes the player,
 * hides the cursor and HUD, and shows a narration or an animated item pop-up. Update then waits
 * out itemTimer and, on the next left click, calls PlayerUncutscene, which schedules ContinueGame
 * to restore the HUD and unlock the player. Update also plays a click effect and sound, routes
 * Escape through the open overlays, and changes Time.timeScale. The isInteracting flag on the
 * PlayerMovement found in Start is the shared lock that interactable objects check.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Interacting : MonoBehaviour
{
    /// <summary>
    /// Set in Start from the Player-tagged object; the cutscene, pause and continue methods all
    /// dereference it, so none of them may run before Start.
    /// </summary>
    private PlayerMovement player;

    public GameObject gameUI;
    public GameObject narrationUI;
    public GameObject narrativeText;
    public GameObject clickToContinue;
    public GameObject pauseUI;
    public GameObject taskUI;
    public GameObject quitConfirmationUI;
    public GameObject elevatorUI;
    public Animator itemBox;
    public Image itemImage;
    /// <summary>
    /// Seconds left before a click may close a narration or item pop-up; Update counts it down and
    /// clamps it at 0.
    /// </summary>
    float itemTimer;
    /// <summary>
    /// Item sprites chosen by PlayerCutscene, in declaration order, from code "1" (cardkey) to "19"
    /// (mDocuments).
    /// </summary>
    public Sprite cardkey;
    public Sprite thumbdrive;
    public Sprite mop;
    public Sprite letter;
    public Sprite mFlower;
    public Sprite cFlower;
    public Sprite jFlower;
    public Sprite dFlower;
    public Sprite bFlower;
    public Sprite apple;
    public Sprite redApple;
    public Sprite coloredDocuments;
    public Sprite firedLetter;
    public Sprite confetti;
    public Sprite chocolateBar;
    public Sprite bouquet;
    public Sprite balloonPack;
    public Sprite eatenRedApple;
    public Sprite mDocuments;
    public GameObject fadeTransition;
    public GameObject clickEffect;

    void Start()
    {
        player = GameObject.FindWithTag("Player").GetComponent<PlayerMovement>();

        // Initial overlay state: only the HUD is shown.
        gameUI.SetActive(true);
        narrationUI.SetActive(false);
        clickToContinue.SetActive(false);
        pauseUI.SetActive(false);
        taskUI.SetActive(false);
        quitConfirmationUI.SetActive(false);
        fadeTransition.SetActive(false);
    }

    void Update()
    {
        // Cursor.visible is false during cutscenes, so clicks that dismiss a narration play no
        // effect or sound; the pause and elevator screens also suppress them.
        if (Input.GetMouseButtonDown(0) && (Cursor.visible)&&(pauseUI.activeSelf==false)&&(elevatorUI.activeSelf==false))
        {
            Vector3 clickPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Zeroed so the effect sits on the 2D plane instead of at the camera's depth.
            clickPosition.z = 0;
            // The spawned effect is destroyed 0.2 s after it appears.
            Destroy(Instantiate(clickEffect, clickPosition, this.transform.rotation), 0.2f);
            AudioManager audioManager = GameObject.FindWithTag("Music").GetComponent<AudioManager>();
            // The two settings multiply; e.g. sfxAmount 0.5 with volAmount 0.8 plays the click at
            // 0.4.
            float sfxVol = audioManager.sfxAmount * audioManager.volAmount;
            this.gameObject.GetComponent<AudioSource>().PlayOneShot(audioManager.sfxClips[0], sfxVol);
        }

        // Escape closes the topmost overlay in this order: quit confirmation, pause, task list,
        // elevator. Only when none is open and the player is free and active does it pause the
        // game.
        if(Input.GetKeyDown(KeyCode.Escape)&&(player!=null))
        {
            if (quitConfirmationUI.activeSelf)
            {
                quitConfirmationUI.SetActive(false);
            }
            else if (pauseUI.activeSelf)
            {
                UnpauseGame();
            }
            else if (taskUI.activeSelf)
            {
                taskUI.SetActive(false);
            }
            else if (elevatorUI.activeSelf)
            {
                ContinueGame();
            }
            else if ((player.isInteracting==false)&&(player.gameObject.activeSelf==true))
            {
                PauseGame();
            }
        }

        // Time.deltaTime is scaled, so at timeScale 3 the 0.5 s delay passes in about 0.17 real
        // seconds.
        itemTimer -= Time.deltaTime;

        if (itemTimer <= 0)
        {
            itemTimer = 0;
            if (Input.GetMouseButtonDown(0))
            {
                // Both checks can run on the same click, so a narration and an item pop-up opened
                // together also close together.
                if (narrationUI.activeSelf)
                {
                    PlayerUncutscene(0);
                }
                // The item box Animator's itemCollect value of 1 serves as the open flag for the
                // pop-up; both animators are set back to 0 before the player is released.
                if (itemBox.GetInteger("itemCollect") == 1)
                {
                    itemBox.SetInteger("itemCollect", 0);
                    itemImage.gameObject.GetComponent<Animator>().SetInteger("itemCollect", 0);
                    PlayerUncutscene(0);
                }
            }
        }

        if (Input.GetKeyDown(KeyCode.Equals))
        {
            // Equals triples the game speed, which also speeds up itemTimer; Minus returns it to
            // normal.
            Time.timeScale = 3;
        }
        else if (Input.GetKeyDown(KeyCode.Minus))
        {
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Starts a narration (type 0) or item pop-up (type 2) and locks player input; hasTimer is not
    /// read. For type 2 the string is an item code from "1" to "19". Without a message it only
    /// freezes the player.
    /// </summary>
    public void PlayerCutscene(bool hasTimer, string isThinking = null, int cutsceneType = 0)
    {
        player.isInteracting = true;
        player.GetComponent<Animator>().SetInteger("animationState", 0);
        Cursor.visible = false;
        clickToContinue.SetActive(true);
        gameUI.SetActive(false);
        if (cutsceneType == 0)
        {
            if (isThinking != null)
            {
                narrationUI.SetActive(true);
                narrativeText.GetComponent<Text>().text = isThinking;
            }
        }
        else if (cutsceneType == 2)
        {
            if (isThinking == "1")
            {
                itemImage.sprite = cardkey;
            }
            else if (isThinking == "2")
            {
                itemImage.sprite = thumbdrive;
            }
            else if (isThinking == "3")
            {
                itemImage.sprite = mop;
            }
            else if (isThinking == "4")
            {
                itemImage.sprite = letter;
            }
            else if (isThinking == "5")
            {
                itemImage.sprite = mFlower;
            }
            else if (isThinking == "6")
            {
                itemImage.sprite = cFlower;
            }
            else if (isThinking == "7")
            {
                itemImage.sprite = jFlower;
            }
            else if (isThinking == "8")
            {
                itemImage.sprite = dFlower;
            }
            else if (isThinking == "9")
            {
                itemImage.sprite = bFlower;
            }
            else if (isThinking == "10")
            {
                itemImage.sprite = apple;
            }
            else if (isThinking == "11")
            {
                itemImage.sprite = redApple;
            }
            else if (isThinking == "12")
            {
                itemImage.sprite = coloredDocuments;
            }
            else if (isThinking == "13")
            {
                itemImage.sprite = firedLetter;
            }
            else if (isThinking == "14")
            {
                itemImage.sprite = confetti;
            }
            else if (isThinking == "15")
            {
                itemImage.sprite = chocolateBar;
            }
            else if (isThinking == "16")
            {
                itemImage.sprite = bouquet;
            }
            else if (isThinking == "17")
            {
                itemImage.sprite = balloonPack;
            }
            else if (isThinking == "18")
            {
                itemImage.sprite = eatenRedApple;
            }
            else if (isThinking == "19")
            {
                itemImage.sprite = mDocuments;
            }
            // A code with no match keeps whatever sprite itemImage already had, but the pop-up
            // still opens.
            itemBox.SetInteger("itemCollect", 1);
            itemImage.gameObject.GetComponent<Animator>().SetInteger("itemCollect", 1);
        }
        // Reset on every call, so the click that opened this cutscene cannot also close it in the
        // same frame.
        itemTimer = 0.5f;
    }

    /// <summary>
    /// A character's narration; every emotion shows as a plain narration.
    /// </summary>
    public void PlayerCutscene(bool hasTimer, string isThinking, CharacterCommon.Emotion emotion)
    {
        PlayerCutscene(hasTimer, isThinking, 0);
    }

    public void PlayerUncutscene(float hasTimer)
    {
        // The delay is in seconds; every caller in this class passes 0.
        Invoke("ContinueGame", hasTimer);
    }

    public void ContinueGame()
    {
        // Closes every overlay except the task list and clears the input lock; the item box
        // animators are not reset here, since Update resets them before calling.
        player.isInteracting = false;
        Cursor.visible = true;
        narrationUI.SetActive(false);
        clickToContinue.SetActive(false);
        pauseUI.SetActive(false);
        elevatorUI.SetActive(false);
        gameUI.SetActive(true);
        quitConfirmationUI.SetActive(false);
    }

    public void PauseGame()
    {
        // Uses the same lock as a cutscene, so clicks on interactable objects are ignored while
        // paused; the cursor stays visible for the pause menu.
        player.isInteracting = true;
        player.GetComponent<Animator>().SetInteger("animationState", 2);
        gameUI.SetActive(false);
        pauseUI.SetActive(true);
    }

    public void UnpauseGame()
    {
        // ContinueGame is only scheduled here, while the animation state 3 is set at once.
        PlayerUncutscene(0);
        player.GetComponent<Animator>().SetInteger("animationState", 3);
    }

    public void TaskList()
    {
        taskUI.SetActive(true);
    }

    public void CloseTaskList()
    {
        taskUI.SetActive(false);
    }

    public void EndDay()
    {
        fadeTransition.SetActive(true);
        // Only starts the fade animation; nothing here changes missionState or the scene.
        fadeTransition.GetComponent<Animator>().SetBool("isFadeBlack",true);
    }

    public void QuitConfirmation()
    {
        quitConfirmationUI.SetActive(true);
    }

    public void YesConfirmQuit()
    {
        // Loads the scene at build index 0.
        SceneManager.LoadScene(0);
    }

    public void NoConfirmQuit()
    {
        quitConfirmationUI.SetActive(false);
    }
}
