using UnityEngine;

public class ColorChange : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Objects tagged Boss get the yellow animation flag; every other object gets the colour
        // flag.
        if (this.gameObject.tag != "Boss")
        {
            this.gameObject.GetComponent<Animator>().SetBool("isColor", true);
        }
        else
        {
            this.gameObject.GetComponent<Animator>().SetBool("isYellow", true);
        }
        
    }
}
