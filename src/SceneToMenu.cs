/*
 * SkipCutscene sets isReturn on the Animator of the object named FadeReturn.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SceneToMenu : MonoBehaviour
{
    public void SkipCutscene()
    {
        GameObject.Find("FadeReturn").GetComponent<Animator>().SetBool("isReturn", true);
    }
}
