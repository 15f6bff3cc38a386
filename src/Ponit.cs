using UnityEngine;

public class Ponit : MonoBehaviour
{
    /// <summary>
    /// Start forces this to false, whatever the inspector holds.
    /// </summary>
    public bool Assigned;
    // Start is called before the first frame update
    void Start()
    {
        Assigned = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
