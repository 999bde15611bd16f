using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// One script serves all three sliders. sliderNumber 0 is master, 1 is BGM and 2 is SFX. Any other
/// value leaves the slider unlinked.
/// </summary>
public class VolumeSliders : MonoBehaviour
{
    private AudioManager audioManager;
    private Slider slider;
    public int sliderNumber;//sliderNumber allows a one script solution.

    private void Start()
    {
        GameObject audioObject = GameObject.FindWithTag("Music");
        if (audioObject != null)
        {
            audioManager = audioObject.GetComponent<AudioManager>();
        }
        slider = gameObject.GetComponent<Slider>();
        // Loading the stored value first stops the first Update from writing the slider's default
        // value over the manager's setting.
        if (audioManager != null) //Code is called for the first time that a new slider appears.
        {
            if (sliderNumber == 0) //Master volume slider number
            {
                slider.value = audioManager.volAmount;
            }
            else if (sliderNumber == 1) //BGM volume slider number
            {
                slider.value = audioManager.bgmAmount;
            }
            else if (sliderNumber == 2) //SFX volume slider number
            {
                slider.value = audioManager.sfxAmount;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The slider writes its value every frame, so the manager always follows the slider while
        // the slider exists.
        if (audioManager != null)
        {
            if (sliderNumber == 0) //Master volume
            {
                audioManager.volAmount = slider.value;
            }
            else if (sliderNumber == 1) //BGM Volume
            {
                audioManager.bgmAmount = slider.value;
            }
            else if (sliderNumber == 2) //SFX Volume
            {
                audioManager.sfxAmount = slider.value;
            }
        }
    }
}
