/*
 * Shrinks the first two children of any 2D collider tagged "2D" that enters this trigger, over 1
 * s. It retags the collider "Un" first, so later entries are ignored.
 */
using UnityEngine;
using DG.Tweening;
public class Collider2dHandler : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Logs the tag of every entering collider, matched or not.
        print(other.gameObject.tag);
        if (other.gameObject.tag == "2D")
        {
            other.gameObject.tag = "Un";
            other.gameObject.transform.GetChild(0).transform.DOScale(new Vector3(0.01f, 0.004f, 0.01f), 1).SetEase(Ease.Linear);
            other.gameObject.transform.GetChild(1).transform.DOScale(new Vector3(0.01f, 0.004f, 0.01f), 1).SetEase(Ease.Linear);

        }

    }
}
