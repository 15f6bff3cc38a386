/*
 * Handles the roller pressing pieces tagged "flat". Each piece is retagged, its mesh collider is
 * turned off, and its first child is detached and shown for 1.5 seconds while the piece itself is
 * destroyed. A static count shared by all instances drives the percentage text on vehicle part 2,
 * and the level completes at piece 251.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class RollerDirtHandler : MonoBehaviour
{
    GameObject obj;
    GameManager gm;
    private SwitchVehicle sv;
    /// <summary>
    /// Static, so all instances share one count; each Start resets it.
    /// </summary>
    static int count = 0;
    bool check;
    private float textvalue;
    // Start is called before the first frame update
    void Start()
    {
        count = 0;
        gm = FindObjectOfType<GameManager>();
        check = false;
        textvalue = 0;
        // sv is found half a second after Start, and the progress text on each hit depends on it.
        Invoke("lateget", .5f);
    }
    void lateget()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    void lateLevelComplete()
    {
        gm.LevelComplete();
    }
    void latedestory()
    {
        DestroyImmediate(obj.gameObject);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "flat")
        {
            other.gameObject.tag = "Un";

            check = true;
            count++;
            other.gameObject.GetComponent<MeshCollider>().enabled = false;
            GameObject obj2 = other.gameObject.transform.GetChild(0).gameObject;
            // The child must be unparented before its parent is destroyed, or it would be
            // destroyed with it and could not be shown.
            other.gameObject.transform.GetChild(0).transform.parent = null;
            
            StartCoroutine(latedestroy(other.gameObject, 0));
            StartCoroutine(onoff(obj2, true, 0));
            // The child is shown at once and hidden again 1.5 seconds later.
            StartCoroutine(onoff(obj2, false,1.5f));
 // For example, 125 pieces gives 50%. Completion comes at 251, so 250 shows 100% and 251
 // (100.4) also shows 100%.
 textvalue = count / 250f * 100f;
            string text = (int)textvalue + "%";
            sv.VehiclesParts[2].GetComponent<Text>().DOText(text,0).SetEase(Ease.Linear);
            // The equality test fires once, because retagging keeps each piece from counting
            // twice.
            if (count == 251)
            {
                gm.LevelComplete();
            }


        }
    }
    IEnumerator latedestroy(GameObject obj,float time)
    {
        yield return new WaitForSeconds(time);

        DestroyImmediate(obj.gameObject);
        
    }
    IEnumerator onoff(GameObject obj, bool value, float time)
    {
        yield return new WaitForSeconds(time);

        obj.SetActive(value);

    }


}
