using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent music player: only one object tagged "Music" is meant to survive scene loads, and it
/// alone owns the BGM source and the volume values.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip[] bgmClips;

    public AudioClip currentBgmClip;
    public AudioClip[] sfxClips;

    public float volAmount;
    public float bgmAmount;
    public float sfxAmount;
    float bgmMultiplier = 1;
    bool fadeOut = false;

    private void Awake()
    {
        //Locates all gameobjects with tag of "Music", if the amount found exceeds 1,
        //the new object will be deleted in order to avoid overlapping screams from audiomanagers. Only 1 may exist at a time.
        if (GameObject.FindGameObjectsWithTag("Music").Length > 1)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject); //Music continues to play even when the scene changes.   

    }

    //Defines certain values upon game launch.
    void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        currentBgmClip = bgmClips[0];
        audioSource.clip = currentBgmClip;
        audioSource.Play();//Forcibly plays background music, as current build does not have a way to alter the "start in game" of the audio source.
    }

    private void Update()
    {
        Scene currentScene = SceneManager.GetActiveScene();
        // bgmClips needs an entry for every scene build index, or this lookup goes out of range.
        if (currentBgmClip != bgmClips[currentScene.buildIndex]) //Sets currentBgmClip to proper audio clip. Compares to its build index.
        {
            currentBgmClip = bgmClips[currentScene.buildIndex];
        }
        
        // A clip change starts a fade instead of swapping the clip at once.
        if (audioSource.clip != currentBgmClip)
        {
            fadeOut = true;
        }
        else if (!fadeOut)
        {
            bgmMultiplier = 1;
        }


        if (fadeOut)
        {
            // At 0.25 per second the multiplier falls from 1 to 0 in about 4 seconds. On the next
            // frame the clips match again, so the new track jumps back to full volume.
            bgmMultiplier -= Time.deltaTime * 0.25f;
            if (bgmMultiplier <= 0)
            {
                audioSource.Stop();
                audioSource.clip = currentBgmClip;
                fadeOut = false;
                audioSource.Play();
            }
        }
        

        // Example: master 0.8 × BGM 0.5 × fade 0.5 gives volume 0.2.
        audioSource.volume = volAmount * bgmAmount * bgmMultiplier;//Audio manager forcibly manages volumes between itself and Pause Menu sliders.
    }

}
