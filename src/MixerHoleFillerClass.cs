/*
 * Empties a sand or gravel load when a collider named Hand enters this trigger and records which
 * load arrived in sandC or conC. Once both flags are true, it hides the EXBtnControlls buttons,
 * shows mixerBtns[0], swaps several SwitchVehicle parts and opens briefing page 2. Start finds
 * LevelManager, SwitchControl, GameManager and SandGravelHandler at once. OnTriggerEnter also
 * reads ex, sv and MUI, which LateGet fills in only two seconds later, so a Hand entry relies on
 * that delay having passed. area, signal and count are plain state that other scripts use through
 * the getters and setters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using major.Excavator;
public class MixerHoleFillerClass : MonoBehaviour
{
    private bool area;
    private bool signal;
    /// <summary>
    /// Raised by one per setCount call and never lowered in this class.
    /// </summary>
    private int count;
    /// <summary>
    /// This class only ever sets these to true, so they carry over from one Hand entry to the next.
    /// </summary>
    public bool sandC, conC;
    LevelManager lm;
    SwitchControl sc;
    ExcavatorControl ex;
    GameManager gm;
    SandGravelHandler SG;
    SwitchVehicle sv;
     MissionUI MUI;
    public GameObject sandAnimation, gravelAnimation;
    public bool SpeacialCheck = false;
    // Use this for initialization
    void Start()
    {


        lm = FindObjectOfType<LevelManager>();
        sc = FindObjectOfType<SwitchControl>();
        gm = FindObjectOfType<GameManager>();
        SG = FindObjectOfType<SandGravelHandler>();
        Invoke("LateGet", 2f);
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("Eenter:" + other.tag);
        if (other.name == "Hand")
        {
            area = true;

            // These two checks flag a load only when exactly one mesh is shown; when both are
            // shown, the emptying blocks below set the flags instead.
            if (ex.SandMesh.activeSelf && !ex.gravelMesh.activeSelf)
            {
                sandC = true;
                Debug.Log("Sand true");
            }
            if (!ex.SandMesh.activeSelf && ex.gravelMesh.activeSelf)
            {
                conC = true;
                Debug.Log("gravel true");
            }
            if (ex.SandMesh.activeSelf)
            {
                ex.sandEffect.SetActive(false);
                ex.SandMesh.SetActive(false);
                sv.VehiclesParts[3].SetActive(true);
                StartCoroutine(LateOFFOn(sv.VehiclesParts[3], false, 3));
                Debug.Log("Sand Done");
                sandAnimation.SetActive(false);
                SG.setSandCheck(false);
                sandC = true;
            }

            // This runs after the sand mesh was hidden above, so it sees only the gravel state,
            // and with both meshes shown one entry empties both. Worked case: a first entry with
            // sand leaves sandC true and conC false, so the block below is skipped; a later entry
            // with gravel sets conC and the block runs.
            if (ex.gravelMesh.activeSelf)
            {
                ex.gravelMesh.SetActive(false);
                ex.sandEffect.SetActive(false);
                Debug.Log("gravel Done Done");
                gravelAnimation.SetActive(false);
                SG.setgravelcheck(false);
                sv.VehiclesParts[3].SetActive(true);
                StartCoroutine(LateOFFOn(sv.VehiclesParts[3], false, 3));
                conC = true;
            }
            // The flags stay true, so every later Hand entry runs this block again.
            if (conC && sandC)
            {
                gm.mixerBtns[0].SetActive(true);
                sv.VehiclesParts[12].SetActive(false);

                sv.VehiclesParts[13].SetActive(true);
                sv.VehiclesParts[10].SetActive(false);
                sv.VehiclesParts[11].SetActive(false);
                for (int i = 0; i < gm.EXBtnControlls.Length; i++)
                {
                    gm.EXBtnControlls[i].SetActive(false);
                }
                gm.mixerBtns[0].SetActive(true);

                SpeacialCheck = true;
                // Only the Image components are disabled, so the RCC button objects stay active
                // but are not drawn.
                for (int i = 0; i < gm.RCCbtn.Length; i++)
                {
                    gm.RCCbtn[i].GetComponent<UnityEngine.UI.Image>().enabled = false;
                }
                sv.VehiclesParts[9].SetActive(false);
                sv.VehiclesParts[7].SetActive(true);
                sv.VehiclesParts[8].SetActive(true);
                sv.VehiclesParts[6].SetActive(true);
                // The vehicle in playervehicles[5].Vehicles[0] is deactivated two seconds from
                // now, not at once.
                StartCoroutine(LateOFFOn(lm.playervehicles[5].Vehicles[0], false, 2f));
                MUI.currentPage = 2;
                MUI.btnOpenBriefing();
                StartCoroutine(lm.LateFreeCamaraSet(lm.playervehicles[5].Vehicles[0], 2));
                for (int i = 0; i < gm.EXBtnControlls.Length; i++)
                {
                    gm.EXBtnControlls[i].SetActive(false);
                }
                gm.mixerBtns[0].SetActive(true);

                SpeacialCheck = true;
                for (int i = 0; i < gm.RCCbtn.Length; i++)
                {
                    gm.RCCbtn[i].GetComponent<UnityEngine.UI.Image>().enabled = false;
                }
            }
        }
    }
    /// <summary>
    /// Waits time seconds, then sets obj active or inactive; the callers here pass false to show an
    /// object only briefly.
    /// </summary>
    IEnumerator LateOFFOn(GameObject obj, bool value, float time)
    {
        yield return new WaitForSeconds(time);
        obj.SetActive(value);
    }
    private void OnTriggerExit(Collider other)
    {
        Debug.Log("Exxitenter:");
        // Any collider leaving clears area, not only the Hand.
        area = false;
    }
    public bool getArea()
    {
        return area;
    }
    public void setSignal(bool value)
    {
        signal = value;
    }
    public bool getSignal()
    {
        return signal;
    }
    public void setCount()
    {
        count += 1;
    }
    public int getCount()
    {
        return count;
    }
    void Swtichcar()
    {

        sc.SwitchVehicle(); sc.SwitchVehicle();
    }
    void FillHOle()
    {
    }
    /// <summary>
    /// Invoked once, two seconds after Start, and supplies the references OnTriggerEnter reads.
    /// </summary>
    void LateGet()
    {
        sv = FindObjectOfType<SwitchVehicle>();
        ex = FindObjectOfType<ExcavatorControl>();
        MUI = FindObjectOfType<MissionUI>();
    }



}
