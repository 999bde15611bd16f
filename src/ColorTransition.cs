using UnityEngine;

//Intended to be called by the "Change" effect appearing at the wreath in the NPC's office
public class ColorTransition : MonoBehaviour
{
    public NpcInteract npcInteract;

    //Calls its object's respective NpcInteract's AddEnvironmentColor and AddSelfColor.
    //By calling these methods' color change, it allows it to appear the same as if an interaction were to call it.
    public void AddColor()
    {
        // Clearing the reference after the first use makes later AddColor calls do nothing.
        if (npcInteract != null)
        {
            npcInteract.AddEnvironmentColor();
            npcInteract.AddSelfColor();
            
        }
        npcInteract = null;
    }

    public void DisableSelf()
    {
        gameObject.SetActive(false);
    }
}
