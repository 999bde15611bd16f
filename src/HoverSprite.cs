/*
 * Swaps this object's SpriteRenderer to hoverSprite while the mouse is over it, and back to
 * defaultSprite on exit.
 */
using UnityEngine;

public class HoverSprite : MonoBehaviour
{
    public Sprite defaultSprite;
    public Sprite hoverSprite;
   
    void OnMouseEnter()
    {
        this.gameObject.GetComponent<SpriteRenderer>().sprite = hoverSprite;
    }

    void OnMouseExit()
    {
        this.gameObject.GetComponent<SpriteRenderer>().sprite = defaultSprite;
    }
 
}
