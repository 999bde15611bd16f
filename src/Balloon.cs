/*
 * Counts pumps on four balloons, shows each count as a sprite, and reports whether all four have
 * reached two pumps.
 */
using UnityEngine;

public class Balloon : MonoBehaviour
{
    private GameState gameState;
    public int[] balloonsPumped;
    public Sprite[] balloons;

    // Start is called before the first frame update
    void Start()
    {
        gameState = GameObject.FindWithTag("LevelManager").GetComponent<GameState>();
        balloonsPumped = new int[4];
    }

    public bool PumpBalloon(int number)
    {
        // number picks the balloon, 0 to 3; its new count indexes balloons, so a second pump on
        // balloon 0 shows balloons[2] on Balloon1.
        balloonsPumped[number] += 1;
        if (number == 0)
        {
            GameObject.Find("Balloon1").GetComponent<SpriteRenderer>().sprite = balloons[balloonsPumped[number]];
        }
        else if (number == 1)
        {
            GameObject.Find("Balloon2").GetComponent<SpriteRenderer>().sprite = balloons[balloonsPumped[number]];
        }
        else if (number == 2)
        {
            GameObject.Find("Balloon3").GetComponent<SpriteRenderer>().sprite = balloons[balloonsPumped[number]];
        }
        else if (number == 3)
        {
            GameObject.Find("Balloon4").GetComponent<SpriteRenderer>().sprite = balloons[balloonsPumped[number]];
        }
        for(int i = 0; i < balloonsPumped.Length; i++)
        {
            // Any count below two returns false at once; counts {2,3,2,1} give false, while
            // {2,2,3,2} give true.
            if(balloonsPumped[i] < 2)
            {
                return false;
            }
        }
        return true;
    }
}
