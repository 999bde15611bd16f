/*
 * Every few seconds picks one of eight room values at random and sends it to the CameraController
 * animator's cameraNumber, avoiding the last three picks.
 */
using UnityEngine;

public class StartScreenCamera : MonoBehaviour
{
    private float timer = 5f;
    private Animator camAnim;
    private int[] cameraRooms;
    /// <summary>
    /// Holds indices into cameraRooms, newest first; it starts as three zeros, so index 0 cannot be
    /// picked until three picks have shifted it out.
    /// </summary>
    private int[] prevSelected = new int[3];
    private int randomSelected;
    // Start is called before the first frame update
    void Start()
    {
        camAnim = GameObject.Find("CameraController").GetComponent<Animator>();
        cameraRooms = new int[8] { 11, 13, 21, 22, 23, 31, 32, 42 };
    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            SelectRandom();
            camAnim.SetInteger("cameraNumber", cameraRooms[prevSelected[0]]);
            // The first switch comes after 5 seconds, later ones every 8.
            timer = 8f;
        }
    }

    private void SelectRandom()
    {
        
        randomSelected = Random.Range(0, cameraRooms.Length);
        bool unique = true;
        for(int i = 0; i < prevSelected.Length; i++)
        {
            if(randomSelected == prevSelected[i])
            {
                unique = false;
                SelectRandom();
                break;
            }
        }
        
        if(unique == true)
        {
            prevSelected[2] = prevSelected[1];
            prevSelected[1] = prevSelected[0];
            prevSelected[0] = randomSelected;
        }
        
        
    }
}
