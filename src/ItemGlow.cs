using UnityEngine;

public class ItemGlow : MonoBehaviour
{
    private float rotSpeed = -50f;
    private float timer = 0f;

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // Spins around z at -50 degrees per second; the 1 degree x and y tilt is kept as is.
        this.transform.rotation = Quaternion.Euler(1, 1, timer * rotSpeed);
    }
}
