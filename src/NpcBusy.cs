/*
 * Clicking this NPC shows its busyMsg through the LevelManager's Interacting component, unless the
 * player is already interacting.
 */
using UnityEngine;

public class NpcBusy : MonoBehaviour
{

  public string busyMsg;

  private void OnMouseDown()
  {
    if (!GameObject.FindWithTag("Player").GetComponent<PlayerMovement>().isInteracting)
    {
      Interact();
    }
  }

  private void Interact()
  {
    GameObject.FindWithTag("LevelManager").GetComponent<Interacting>().PlayerCutscene(false, busyMsg, CharacterCommon.Emotion.neutral);
  }
}
