/*
 * Opens a trigger once four interaction flags are all true, and ends the day when the player walks
 * into it during bPartyQuestEnd.
 */
using UnityEngine;

public class CurtainCall : MonoBehaviour
{
    private GameState gameState;
    public bool interactMargaret;
    public bool interactCharles;
    public bool interactJunior;
    public bool interactDolores;

    // Start is called before the first frame update
    void Start()
    {
        gameState = GameObject.FindWithTag("LevelManager").GetComponent<GameState>();
    }

    // Update is called once per frame
    void Update()
    {
        if(interactMargaret && interactCharles && interactJunior && interactDolores)
        {
            // Checked every frame; this class only reads the flags and never disables the collider
            // again.
            this.gameObject.GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Entering in any other mission state does nothing.
        if(collision.tag == "Player" && gameState.missionState == GameState.MissionState.bPartyQuestEnd)
        {
            gameState.gameObject.GetComponent<Interacting>().EndDay();
        }
    }


}
