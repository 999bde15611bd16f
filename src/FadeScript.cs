/*
 * Public methods that drive a fade overlay's animator and stage the finale's reveals. Each
 * FadeWhiteOut pauses Finale by clearing isInteracting and runs FadeFullWhite. The first white-out
 * ends the dark room and triggers the group surprise. The second recolors the boss and the office.
 * After each one, DelayInteraction restores isInteracting after a delay, so Finale's Update can
 * advance again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FadeScript : MonoBehaviour
{
    /// <summary>
    /// Counts FadeFullWhite calls. Any call after the second only increments it and changes nothing
    /// in the scene.
    /// </summary>
    private int whiteTimes = 0;
    public GameObject lightsOut;
    public GameObject discoBall;
    public Sprite discoBallOpen;
    public GameObject confetti;
    public SpriteRenderer[] objsToChange;
    public Sprite[] objsSprites;


    public void DelayInteraction()
    {
        GameObject.Find("LevelManager").GetComponent<Finale>().isInteracting = true;
    }

    public void FadeBlackOut()
    {
        gameObject.GetComponent<Animator>().SetInteger("fadeState", 2);//Starts the fade to black.
    }

    public void FadeWhiteOut()
    {
        gameObject.GetComponent<Animator>().SetInteger("fadeState", 4);//Starts the fade to white.
        // Clearing this stops Finale from advancing cutsceneProgress until the Invoke of
        // DelayInteraction below sets it back.
        GameObject.Find("LevelManager").GetComponent<Finale>().isInteracting = false;
        FadeFullWhite();
    }

    public void FadeFullWhite()//Player called FadeWhiteOut() twice to perform FadeFullWhite twice with a wait
    {
        if (whiteTimes == 0)//First time turning white to party
        {
            lightsOut.SetActive(false);
            discoBall.GetComponent<SpriteRenderer>().sprite = discoBallOpen;
            confetti.SetActive(true);
            GameObject.Find("LevelManager").GetComponent<Finale>().AllSurprise();
            Invoke("DelayInteraction", 5f);
        }else if (whiteTimes == 1)//Second time showing tonal changes
        {
            BossColor();
            OfficeColor();
            Invoke("DelayInteraction", 2f);
        }
        whiteTimes++;
    }

    public void BossColor()
    {
        GameObject.FindWithTag("Boss").GetComponent<Animator>().SetBool("isYellow", true);
    }
    public void OfficeColor()
    {
        // objsSprites is indexed in step with objsToChange, so it needs at least as many entries
        // as objsToChange has renderers.
        for(int i = 0; i < objsToChange.Length; i++)
        {
            objsToChange[i].sprite = objsSprites[i];
        }
    }
}
