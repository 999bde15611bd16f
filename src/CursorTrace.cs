/*
 * Keeps a trail on the mouse's world position each frame, shown only while the cursor is visible.
 */
using UnityEngine;

public class CursorTrace : MonoBehaviour
{
  private TrailRenderer rend;

  private void Start()
  {
    rend = gameObject.GetComponent<TrailRenderer>();
  }
  private void Update()
  {
    if (Cursor.visible)
    {
      rend.enabled = true;
    }
    else
    {
      rend.enabled = false;
    }
    Vector3 mousepos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    // Discards the camera's depth value.
    mousepos.z = 0f;
    transform.position = mousepos;
  }

}
