using UnityEngine;
using DG.Tweening;
/// <summary>
/// Loops the material between red and yellow; cycling stays true until a full red-then-yellow
/// cycle ends.
/// </summary>
public class ArrowHandler : MonoBehaviour
{
    bool cycling = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (!cycling)
        {
            GetComponent<MeshRenderer>().material.DOColor(Color.red, .3f).OnComplete(() =>
            {
                Invoke("changeColor", .5f);
            });
            cycling = true;
        }
    }

    void changeColor()
    {
        GetComponent<MeshRenderer>().material.DOColor(Color.yellow, .3f).OnComplete(() =>
        {
            cycling = false;
        });
    }
}
