/*
 * Starts the camera Animator on the configured room via cameraNumber.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
  public int startingRoom;

  void Start()
  {
    gameObject.GetComponent<Animator>().SetInteger("cameraNumber", startingRoom);
  }
}
