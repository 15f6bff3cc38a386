/*
 * Reacts to a "Pick"-tagged object entering its trigger. Hand rotates to -90 on z. The object then
 * gets a BoxCollider and a Rigidbody so physics takes over, and it is destroyed two seconds later.
 * SwitchVehicle part 6 is hidden. After two more seconds, lateswitch hands play back to driving.
 * It opens briefing page 1, swaps the free-look camera for the RCC camera, and enables the
 * controller on vehicle 0 of playervehicles entry 7. It also hides vehicle 1 of that entry, starts
 * LevelManager's camera and weight coroutines, shows parts 0 and 3 and hides every extra control
 * button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class stonesHandler : MonoBehaviour {
    public GameObject Hand, newPosition;
    SwitchVehicle sv;
    GameManager gm;
    LevelManager lm;
    MissionUI MUI;

    // Use this for initialization
    void Start()
    {
         gm = FindObjectOfType<GameManager>();
        lm = FindObjectOfType<LevelManager>();
        MUI = FindObjectOfType<MissionUI>();
        // SwitchVehicle is looked up 1.5 seconds in, so the Pick reaction relies on that lookup
        // having run.
        Invoke("lateget", 1.5f);
    }
    private void lateget()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }

    // Update is called once per frame
    void Update() {

    }

    void OnTriggerEnter(Collider other)
    {
        print("" + other.gameObject.tag);
        if (other.gameObject.tag == "Pick")
        {
            // Switching off its own collider keeps this from triggering again while the Hand
            // animation runs.
            GetComponent<BoxCollider>().enabled = false;
            Hand.transform.DOLocalRotate(new Vector3(0, 0, -90), 1).OnComplete(() => {
                other.gameObject.AddComponent<BoxCollider>();
                other.gameObject.AddComponent<Rigidbody>();
                // The destroy delay and the lateswitch delay both count two seconds from the end
                // of the Hand rotation.
                StartCoroutine(latedestory(other.gameObject, 2));
                Invoke("lateswitch", 2);
                sv.VehiclesParts[6].SetActive(false);
            });
        }
    }

    IEnumerator latedestory(GameObject obj,float time) {
        yield return new WaitForSeconds(time);
        DestroyImmediate(obj);
    }

    void lateswitch() {
        MUI.currentPage = 1;
        MUI.btnOpenBriefing();
        gm.RCCcamera.SetActive(true);
        gm.freeLookCamera.SetActive(false);

        lm.playervehicles[7].Vehicles[0].GetComponent<RCC_CarControllerV3>().enabled = true;
        lm.playervehicles[7].Vehicles[1].SetActive(false);
       
        StartCoroutine(lm.RCCcameraSetting(14, 8, 0));
        // The RCC camera is made active before it is given the player car.
        gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(lm.playervehicles[7].Vehicles[0]);
        sv.VehiclesParts[0].SetActive(true);
        sv.VehiclesParts[3].SetActive(true);
        StartCoroutine(lm.VehicleWeight(5500, 0.5f, lm.playervehicles[7].Vehicles[0], 0));
        for (int a=0;a< gm.EXBtnControlls.Length;a++)
        {
            gm.EXBtnControlls[a].SetActive(false);
        }
    }
}
