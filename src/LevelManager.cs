using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Class <c>LevelManager</c> sets the level to the next day
/// </summary>
public class LevelManager : MonoBehaviour
{
    public int nextDay;

    /// <summary>
    /// nextDay is a build index, so scene order in the build settings decides which day loads.
    /// </summary>
    public void NextDay()
    {
        SceneManager.LoadScene(nextDay);
    }
}
