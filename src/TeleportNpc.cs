/*
 * Teleport branches on the npcName string. It moves the object tagged with that name to a fixed
 * world position and shows decoration sprites by enabling their renderers. For one name it also
 * raises the sorting order and destroys four balloon objects. EndTeleport only clears this
 * object's isTeleporting animator flag. It does not undo any change made by Teleport.
 */
using UnityEngine;

//Used for gravity events in front of office only. 
//This script causes its respective NPC to disappear, revealing the stash of balloons/wreaths that they were holding in their arms.
//Also adds the background to the Npc as well as the balloon/wreaths
public class TeleportNpc : MonoBehaviour
{
    public string npcName;



    public void Teleport()
    {
        // Matching is exact and case-sensitive. An npcName outside the four handled values makes
        // Teleport do nothing.
        if (npcName == "Charles")
        {
            GameObject.FindWithTag("Charles").transform.position = new Vector3(-0.8f, 22.55f, 0);
            // Only this branch changes a sorting order. The other NPCs keep the order they already
            // had.
            GameObject.FindWithTag("Charles").GetComponent<SpriteRenderer>().sortingOrder = 39;
            Destroy(GameObject.Find("Balloon1"));
            Destroy(GameObject.Find("Balloon2"));
            Destroy(GameObject.Find("Balloon3"));
            Destroy(GameObject.Find("Balloon4"));
            // GameObject.Find only returns active objects. Each decoration must therefore already
            // be active in the scene with its renderer disabled, or this lookup finds nothing.
            GameObject.Find("BalloonDeco1").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("BalloonDeco2").GetComponent<SpriteRenderer>().enabled = true;

        }
        else if (npcName == "Junior")
        {
            GameObject.FindWithTag("Junior").transform.position = new Vector3(-4.45f, 22.62f, 0);
            GameObject.Find("WindowDeco1").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("WindowDeco2").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("WindowDeco3").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("WindowDeco4").GetComponent<SpriteRenderer>().enabled = true;

        }
        else if (npcName == "Dolores")
        {
            GameObject.FindWithTag("Dolores").transform.position = new Vector3(21.45f, 22.42f, 0);
            GameObject.Find("WreathVending").GetComponent<SpriteRenderer>().enabled = true;
        }
        else if (npcName == "Margaret")
        {
            GameObject.FindWithTag("Margaret").transform.position = new Vector3(3.72f, 22.34f, 0);
            GameObject.Find("WreathTable").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("WreathWindow1").GetComponent<SpriteRenderer>().enabled = true;
            GameObject.Find("WreathWindow2").GetComponent<SpriteRenderer>().enabled = true;

        }
    }
    public void EndTeleport()
    {
        gameObject.GetComponent<Animator>().SetBool("isTeleporting", false);
    }
}
