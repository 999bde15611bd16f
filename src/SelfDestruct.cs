/*
 * DisableSelf deactivates this object instead of destroying it, so it can be reactivated.
 */
using UnityEngine;

public class SelfDestruct : MonoBehaviour
{
    public void DisableSelf()
    {
        gameObject.SetActive(false);
    }
}
