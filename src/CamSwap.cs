using UnityEngine;

//Updates CameraController's integer of its animator, causing it to shift cameras.
public class CamSwap : MonoBehaviour
{
    public int left;
    public int right;
    /// <summary>
    /// Any collider fires this, but the side is always read from the object tagged Player. Entering
    /// from the left already selects the right-hand camera.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        //Determines what the camera integer should be shifted to, in case the player enters the scope from the left or right.
        if (GameObject.FindWithTag("Player").transform.position.x < gameObject.transform.position.x)
        {
            GameObject.FindWithTag("CameraController").GetComponent<Animator>().SetInteger("cameraNumber", right);
        }
        else
        {
            GameObject.FindWithTag("CameraController").GetComponent<Animator>().SetInteger("cameraNumber", left);
        }
    }

    /// <summary>
    /// On exit, the camera for the side the player leaves by wins. A player who backs out the way
    /// they came gets the first camera back.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        //Determines what the camera integer should be shifted to, in case the player exits the scope to the left or right.
        if (GameObject.FindWithTag("Player").transform.position.x < gameObject.transform.position.x)
        {
            GameObject.FindWithTag("CameraController").GetComponent<Animator>().SetInteger("cameraNumber", left);
        }
        else
        {
            GameObject.FindWithTag("CameraController").GetComponent<Animator>().SetInteger("cameraNumber", right);
        }
    }
}
