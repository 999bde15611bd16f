/*
 * ReturnScreen loads the scene at build index 5, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndCutscene : MonoBehaviour
{
    public void ReturnScreen()
    {
        SceneManager.LoadScene(5);
    }
}
