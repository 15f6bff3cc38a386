/*
 * Logs on every collision start whether the other object has the "Loader" tag; no state changes.
 */
using UnityEngine;

public class PickObjects : MonoBehaviour
{
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Loader")
        {
            print("Mission Done");
        }
        else
        {
            print("Mission Failed");
        }
    }
}
