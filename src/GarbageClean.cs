/*
 * Counts objects tagged "Break" that enter this trigger and shows progress as a percentage of 21,
 * using a text and a fill image taken from sv.VehiclesParts[11] and [12]. It calls
 * gm.LevelComplete once 21 objects have been counted. It also raises and lowers Hand with a
 * one-second rotation, enabling HandCollider only while the hand is raised.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class GarbageClean : MonoBehaviour
{
    GameObject[] count;
    GameManager gm;
    int current;
    int Level;
    public GameObject Dirt;
    public GameObject particle;
    public GameObject Hand;
    public GameObject HandCollider;
    public GameObject prefab;
    int c;
    bool check;
    SwitchVehicle sv;
    float v;
    float value;
    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        Level = Preferences.Instance.Level;
        check = false;
        value = 0;
        // sv is looked up two seconds after Start, so a Break hit before then would dereference a
        // null sv.
        Invoke("LateGet",2f);
        c = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Level == 1)
        {
           
        }
        
    }

    
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Break")
        {
            // Retagging stops the same object from being counted again if it re-enters.
            other.gameObject.tag = "Un";
            other.gameObject.GetComponent<MeshRenderer>().enabled = false;
            other.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            c++;
            // Example: the 7th hit gives 7 / 21 * 100 = 33.3, shown as "33%" with a fill of 0.333.
            value = ((float) c / 21) * 100;
            sv.VehiclesParts[11].GetComponent<Text>().DOText(((int)value) + "%", 0.2f).SetEase(Ease.Linear);
            sv.VehiclesParts[12].GetComponent<Image>().DOFillAmount(value/100, 0.2f).SetEase(Ease.Linear) ;
            // True from the 21st hit on, so any further Break objects call LevelComplete again.
            if (c > 20)
            {
                gm.LevelComplete();
            }
          
        }
    }
    void LateParticleoff()
    {
        particle.SetActive(false);
    }
    IEnumerator LateOff(GameObject Obj,bool value,float time)
    {
        yield return new WaitForSeconds(time);
        Obj.SetActive(value);
    }
    /// <summary>
    /// Toggles between raised (20 degrees, collider on) and lowered (-35 degrees, collider off)
    /// using check; HandUp and HandDown set the same poses without updating check.
    /// </summary>
    public void HandActivate()
    {
        if (!check)
        {
            HandCollider.GetComponent<BoxCollider>().enabled = true;
            Hand.transform.DOLocalRotate(new Vector3(20, 0, 0), 1f);
            check = true;
        }
        else
        {
            HandCollider.GetComponent<BoxCollider>().enabled = false;
            Hand.transform.DOLocalRotate(new Vector3(-35, 0, 0), 1f);
            check = false;
        }
    }
    void LateGet()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }
    public void HandDown()
    {
        HandCollider.GetComponent<BoxCollider>().enabled = false;
        Hand.transform.DOLocalRotate(new Vector3(-35, 0, 0), 1f);
        gm.LiftPlaySound();
    }
    public void HandUp()
    {
        HandCollider.GetComponent<BoxCollider>().enabled = true;
        Hand.transform.DOLocalRotate(new Vector3(20, 0, 0), 1f);
        gm.LiftPlaySound();
    }
}
