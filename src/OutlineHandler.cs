/*
 * Shows obj2 in place of obj1 while a collider named Hand stays in this trigger; on level 2, Start
 * and any exit switch back to obj1.
 */
using UnityEngine;

public class OutlineHandler : MonoBehaviour
{

    public GameObject obj1, obj2;
    // Use this for initialization
    void Start()
    {
        if (Preferences.Instance.Level == 2)
        {
            obj1.SetActive(true);
            obj2.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// On levels other than 2 an exit changes nothing, so obj2 stays shown.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (Preferences.Instance.Level == 2)
        {
            obj1.SetActive(true);
            obj2.SetActive(false);
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.name == "Hand")
        {
            obj1.SetActive(false);
            obj2.SetActive(true);
        }

    }
}
