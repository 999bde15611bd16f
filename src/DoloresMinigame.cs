/*
 * Drives a click-through chain of Dolores figures together with the boss painting's animation. A
 * click either reveals nextDolores and starts the clicked figure's hiding animation, or shows a
 * fade object. DoloresAppears then moves the chain on and, once mgDolores1 is gone, advances the
 * mission state. Objects are located by name with GameObject.Find, which finds only active
 * objects, so the figures' names and active flags carry the chain's progress.
 */
using UnityEngine;

public class DoloresMinigame : MonoBehaviour
{
    public GameObject nextDolores;
    private Animator minigameDoloresAnim;
    public GameObject doloresFade;
    public GameObject dolores;
    
    // Start is called before the first frame update
    void Start()
    {
        minigameDoloresAnim = this.gameObject.GetComponent<Animator>();
    }

    private void OnMouseDown()
    {
        // Only the figure named mgDolores2 moves the boss painting to paintingState 1;
        // DoloresAppears later sets it to 2.
        if(this.gameObject.name == "mgDolores2")
        {
            Animator bossAnim = GameObject.Find("BossPainting").GetComponent<Animator>();
            if(bossAnim != null)
            {
                bossAnim.SetInteger("paintingState", 1);
            }     
        } 
        
        // A figure with no fade object hands over to nextDolores directly; a figure with one only
        // shows the fade here.
        if(doloresFade == null)
        {
            nextDolores.SetActive(true);
            minigameDoloresAnim.SetBool("isHiding", true);
            this.gameObject.GetComponent<HoverIndicator>().CursorUnlit();
        }
        else
        {
            doloresFade.SetActive(true);
        }
    }

    public void DoloresAppears()
    {
        Animator bossAnim = GameObject.Find("BossPainting").GetComponent<Animator>();
        if(bossAnim != null)
        {
            bossAnim.SetInteger("paintingState", 2);
        }

        if(nextDolores != null)
        {
            nextDolores.SetActive(true);
        }

        // While mgDolores1 still exists this is the first step: mgDolores2 is made visible and
        // clickable and mgDolores1 is removed, so the next call takes the else branch.
        GameObject epicDolores = GameObject.Find("mgDolores1");
        if(epicDolores != null)
        {
            GameObject.Find("mgDolores2").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("mgDolores2").GetComponent<BoxCollider2D>().enabled = true;
            Destroy(epicDolores);
        }
        else
        {
            GameObject fadedDolores = GameObject.Find("mgDolores5");
            if(fadedDolores != null)
            {
                Destroy(fadedDolores);
                GameObject.FindWithTag("LevelManager").GetComponent<HoverIndicator>().CursorUnlit();
            }

            GameState gameState = GameObject.FindWithTag("LevelManager").GetComponent<GameState>();
            if(gameState.missionState == GameState.MissionState.jQuestRepeat || gameState.missionState == GameState.MissionState.jQuest)
            {
                gameState.missionState = GameState.MissionState.dIntro;
            }
            else if(gameState.missionState == GameState.MissionState.jPartyQuestRepeat)
            {
                gameState.missionState = GameState.MissionState.jPartyQuestFound;
                GameObject.Find("Dolores").GetComponent<SpriteRenderer>().enabled = true;
                GameObject.Find("Dolores").GetComponent<BoxCollider2D>().enabled = true;
            }
        }
    }

    public void DestroySelf()
    {
        Destroy(this.gameObject);
    }

    public void DisableSelf()
    {
        this.gameObject.SetActive(false);
    }
}
