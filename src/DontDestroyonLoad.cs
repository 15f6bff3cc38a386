/*
 * Keeps the first instance alive across scene loads; the shared static flag makes every later
 * instance destroy itself.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    static bool created = false;

    void Awake()
    {
        Debug.Log("Dont destroy : "+gameObject.name);
        if (!created)
        {
            DontDestroyOnLoad(gameObject);
            created = true;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
