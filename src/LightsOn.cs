/*
 * One second after Start, switches every renderer in lights to the lightOn sprite.
 */
using UnityEngine;

public class LightsOn : MonoBehaviour
{
    public Sprite lightOn;
    public SpriteRenderer[] lights;

    private void Start()
    {
        Invoke("TurnLightsOn", 1f);
    }

    private void TurnLightsOn()
    {
        for( int i = 0; i<lights.Length; i++)
        {
            lights[i].sprite = lightOn;
        }
    }
}
