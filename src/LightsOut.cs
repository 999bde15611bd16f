/*
 * Holds a single sprite reference, lightsOff, and has no behaviour.
 */
using UnityEngine;

public class LightsOut : MonoBehaviour
{
    public Sprite lightsOff;
}
