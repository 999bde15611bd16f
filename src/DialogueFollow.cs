using UnityEngine;

public class DialogueFollow : MonoBehaviour
{
    [HideInInspector]
    public Camera cam;
    public GameObject[] npcBoxes;
    public int npcNumber;//Determines which character its attached to.


    void Start()
    {
        cam = Camera.main.GetComponent<Camera>();
    }

    void Update()
    {
        // npcNumber must stay within npcBoxes, which is 0 to 4 as FinalCutscene sets it. A null
        // entry leaves the box where it last was.
        if (npcBoxes[npcNumber] != null)//If we're not told to delete our npc dialogue, we get the npcDialogue's position and follow it.
        {
            // Converting to screen space every frame keeps the box on its character while the
            // camera moves.
            Vector3 pos = cam.WorldToScreenPoint(npcBoxes[npcNumber].transform.position);
            transform.position = pos;
        }
    }
}
