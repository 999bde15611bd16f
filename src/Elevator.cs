/*
 * Handles clicks on an elevator. When the player is idle and within 5.5 units, it shows a locked
 * message or opens the floor UI and marks the player as interacting. A floor button then calls
 * ButtonFloor, which changes the camera animation, moves the player, clears that flag and hides
 * the cursor for one second until EnableMouse restores it.
 */
using UnityEngine;

public class Elevator : MonoBehaviour
{
  public GameObject elevatorUI;
  private Animator camAnim;
    private GameObject player;
  public bool isLocked;
  
  void Start()
  {
    camAnim = GameObject.Find("CameraController").GetComponent<Animator>();
  }

  void OnMouseDown()
  {
    InteractElevatorDoor();
  }

  private void InteractElevatorDoor()
  {
    // The player is cached once, and later clicks reuse it for the distance check.
    if (player == null)
    {
      player = GameObject.FindWithTag("Player");
    }
    
    
    if (!GameObject.FindWithTag("Player").GetComponent<PlayerMovement>().isInteracting)
    {
      
      if (Vector3.Distance(player.transform.position, transform.position) <= 5.5f)
      {
        if (isLocked)
        {
          GameObject.Find("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "You need an access card to use the elevator.", CharacterCommon.Emotion.neutral);
        }
        else
        {
        elevatorUI.SetActive(true); 
        GameObject.FindWithTag("Player").GetComponent<PlayerMovement>().isInteracting = true;
        GameObject.FindWithTag("Player").GetComponent<Animator>().SetInteger("animationState", 0);
        }
      }
      else
      {
        
        GameObject.Find("LevelManager").GetComponent<Interacting>().PlayerCutscene(true, "The elevator button is not within reach.", CharacterCommon.Emotion.neutral);
      }
    }
  }

  public void ButtonFloor(int floor)
  {
    // For example, floor 2 gives camera number 21.
    camAnim.SetInteger("cameraNumber", 10 * floor + 1);
    // Only y changes; floor 2 gives -14.31 + 24 = 9.69.
    GameObject.FindWithTag("Player").transform.position = new Vector3(GameObject.FindWithTag("Player").transform.position.x, -14.31f + floor * 12, GameObject.FindWithTag("Player").transform.position.z);
    GameObject.FindWithTag("Player").GetComponent<PlayerMovement>().isInteracting = false;
    elevatorUI.SetActive(false);

    Cursor.visible = false;
    Cursor.lockState = CursorLockMode.Locked;
    // EnableMouse is invoked by name, so renaming it silently breaks the delayed restore.
    Invoke("EnableMouse", 1f);
  }

  public void EnableMouse()
  {
    Cursor.visible = true;
    Cursor.lockState = CursorLockMode.None;
  }
}
