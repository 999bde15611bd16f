using UnityEngine;
using UnityEngine.SceneManagement;

public class FinalSkip : MonoBehaviour
{
    public GameObject blackScreen;

    /// <summary>
    /// The objects are destroyed before the black screen gives way, so none of them can run
    /// dialogue or fades during the skip.
    /// </summary>
    public void BlackOut()//Called at pre-skip animation that fades out to black
    {
        blackScreen.SetActive(true);
        Destroy(GameObject.FindWithTag("LevelManager"));
        Destroy(GameObject.Find("FadeTransitions"));
        Destroy(GameObject.Find("NpcSpeechUI"));
        Destroy(GameObject.Find("EndButton"));
    }
    public void ReturnToStart()//Called at post black screen
    {
        SceneManager.LoadScene(5);//Returns to game end screen
    }
}
