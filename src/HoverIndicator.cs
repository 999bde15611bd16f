/*
 * Shows the hover cursor while the mouse is over this object and the default cursor after it
 * leaves.
 */
using UnityEngine;

public class HoverIndicator : MonoBehaviour
{
  public Texture2D defaultCursor;
  public Texture2D hoverCursor;

  private void OnMouseEnter()
  {
    CursorLit();
  }

  private void OnMouseExit()
  {
    CursorUnlit();
  }

  public void CursorLit()
  {
    // The hotspot is the image's top-left corner.
    Cursor.SetCursor(hoverCursor, Vector2.zero, CursorMode.Auto);
  }
  public void CursorUnlit()
  {
    Cursor.SetCursor(defaultCursor, Vector2.zero, CursorMode.Auto);
  }


}
