using UnityEngine;

/// <summary>
/// Hides the arrow while an object with the given name is in the trigger and shows it again when it
/// leaves.
/// </summary>
public class ArrowRangeController : MonoBehaviour
{
    public GameObject arrow;
    public string Name;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name == Name)
        {
            arrow.SetActive(false);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == Name)
        {
            arrow.SetActive(true);
        }
    }

}
