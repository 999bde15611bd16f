/*
 * Switches start-screen panels by toggling GameObjects and setting the menu animator's menuOption:
 * 1 for main, 2 for level select, 3 for options and 4 for credits. BackToMain hides every
 * sub-panel, so any panel can return to the main buttons. LoadingScreen hands the chosen build
 * index to the loading screen, starts its animation and locks the cursor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartManager : MonoBehaviour
{
    public GameObject anyKey;
    public GameObject startMenu;
    public GameObject startButtons;
    public GameObject levelSelectButtons;
    public GameObject optionsButtons;
    public GameObject creditsButtons;
    public GameObject creditsUI;
    public GameObject loadingScreen;
    public int level;

    // Start is called before the first frame update
    void Start()
    {
        // Time.timeScale and the cursor lock persist across scene loads, so both are reset when
        // this scene starts.
        Time.timeScale = 1f;
        Cursor.lockState = CursorLockMode.None;
    }

    public void PressAnyKey()
    {
        startMenu.SetActive(true);
        startButtons.SetActive(true);
        anyKey.SetActive(false);
    }

    public void StartGame()
    {
        levelSelectButtons.SetActive(true);
        startButtons.SetActive(false);
        startMenu.GetComponent<Animator>().SetInteger("menuOption", 2);
    }

    public void Options()
    {
        optionsButtons.SetActive(true);
        startButtons.SetActive(false);
        startMenu.GetComponent<Animator>().SetInteger("menuOption", 3);
    }

    public void Credits()
    {
        creditsButtons.SetActive(true);
        creditsUI.SetActive(true);
        startButtons.SetActive(false);
        startMenu.GetComponent<Animator>().SetInteger("menuOption", 4);

    }

    public void BackToMain()
    {
        startButtons.SetActive(true);
        levelSelectButtons.SetActive(false);
        optionsButtons.SetActive(false);
        creditsButtons.SetActive(false);
        creditsUI.SetActive(false);
        startMenu.GetComponent<Animator>().SetInteger("menuOption", 1);
    }    

    public void LoadLevel()
    {
        SceneManager.LoadScene(level);
    }

    public void LoadingScreen(int selectedLevel)
    {
        // The loading screen carries its own StartManager; its level is set as well, so a
        // LoadLevel call on that object loads the selected scene by build index.
        loadingScreen.GetComponent<StartManager>().level = selectedLevel;
        level = selectedLevel;
        loadingScreen.GetComponent<Animator>().SetBool("startGame", true);
        Cursor.lockState = CursorLockMode.Locked;
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void DestroySelf()
    {
        // Destroys the whole GameObject this component sits on, at the end of the frame.
        Destroy(this.gameObject);
    }
}
