/*
 * Runs a one-time scene transition when an object tagged "Player" first enters this trigger,
 * picking one of three routines by lv and starting it two seconds later. Each routine fades
 * gm.BlackScreen from clear to opaque over one second and, while the screen is black, swaps which
 * level objects, vehicles, vehicle parts and cameras are active. It then waits one second, fades
 * back out over one second and hides the screen. GameManager, MissionUI and LevelManager are found
 * in Start, but SwitchVehicle is found only one second later, so code that reads sv must not run
 * before that lookup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Doozy.Engine.UI;
using Doozy.Engine.Nody;

public class Enterance : MonoBehaviour
{
    GameManager gm;
    MissionUI MUI;
    SwitchVehicle sv;
    public GameObject[] obj;
    LevelManager lm;
    /// <summary>
    /// Latch that makes the trigger act only on the first Player entry.
    /// </summary>
    bool entered;
    /// <summary>
    /// Selects the transition: 1 runs late, 2 runs farm4lateswitchlevel3 and 3 runs farm3level3;
    /// any other value schedules nothing but still sets entered.
    /// </summary>
    public int lv = 1;
    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        MUI = FindObjectOfType<MissionUI>();
        lm = FindObjectOfType<LevelManager>();
        // sv stays null until lateget runs one second from now; late, farm3level3 and
        // cameraHandler read sv and would throw a NullReferenceException before then.
        Invoke("lateget", 1f);
        entered = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void cameraHandler()
    {
        // Clears only the local z rotation of VehiclesParts[3], keeping its current x and y
        // angles.
        sv.VehiclesParts[3].transform.localEulerAngles = new Vector3(sv.VehiclesParts[3].transform.localEulerAngles.x, sv.VehiclesParts[3].transform.localEulerAngles.y, 0f);
    }
    void lateget()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }
    private void OnTriggerEnter(Collider other)
    {
        // Logs the tag of every collider that enters, whether it matches or not.
        print(other.gameObject.tag);
        if (other.gameObject.tag == "Player" && !entered)
        {
            // Set before the delayed call is scheduled, so further Player entries during the
            // two-second wait are ignored too.
            entered = true;
            if (lv == 1)
            {
                // Invoke finds the target by its string name, so renaming the method stops it
                // being called with no compile error.
                Invoke("late", 2f);
            }
            if (lv == 2)
            {
                Invoke("farm4lateswitchlevel3", 2f);
            }
            if (lv == 3)
            {
                Invoke("farm3level3", 2f);
            }
        }
    }
    void farm4lateswitchlevel3()
    {
       
        // Snapping alpha to 0 before the object is shown makes each transition start from clear,
        // whatever alpha an earlier fade left behind.
        gm.BlackScreen.DOFade(0, 0f);
        gm.BlackScreen.gameObject.SetActive(true);
        gm.BlackScreen.DOFade(1, 1f).OnComplete(() =>
        {
            // These swaps run inside OnComplete, only once the screen is fully opaque, so they
            // happen behind the black screen.
            lm.farmLevels[3].Levels[2].gameObject.SetActive(true);
            lm.farmLevelsSV[3].Levels[2].vehicles[1].SetActive(false);
            gm.RCCcamera.SetActive(true);
            gm.freeLookCamera.SetActive(false);
            // The camera follows vehicles[0], and that vehicle's car controller is enabled in the
            // same step.
            gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(lm.farmLevelsSV[3].Levels[2].vehicles[0]);
            lm.farmLevelsSV[3].Levels[2].vehicles[0].GetComponent<RCC_CarControllerV3>().enabled = true;
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
            StartCoroutine(lm.VehicleWeight(5500f, 0.2f, lm.farmLevelsSV[3].Levels[2].vehicles[0], 0f));
            lm.farmLevelsSV[3].Levels[2].arrow.SetActive(true);
            lm.farmLevelsSV[3].Levels[2].VehiclesParts[2].SetActive(true);
            lm.farmLevelsSV[3].Levels[2].VehiclesParts[3].SetActive(true);
            lm.farmLevelsSV[3].Levels[2].VehiclesParts[4].SetActive(false);
            lm.farmLevelsSV[3].Levels[2].VehiclesParts[6].SetActive(true);
            lm.farmLevelsSV[3].Levels[2].VehiclesParts[5].GetComponent<MeshRenderer>().enabled = false;
            lm.farmLevelsSV[3].Levels[2].VehiclesParts[5].GetComponent<BoxCollider>().enabled = false;
 
            // Timeline from the Player entry: 2 s Invoke wait, 1 s fade in, 1 s delay and 1 s fade
            // out, so the screen clears about 5 s after entry.
            gm.BlackScreen.DOFade(0, 1f).SetDelay(1f).OnComplete(() =>
            {
                gm.BlackScreen.gameObject.SetActive(false);
                // The mission UI coroutine starts only after the screen is hidden.
                StartCoroutine(MUI.delayset(2, 3, 1f));
            });
        });
    }
    /// <summary>
    /// Transition for lv 1: unlike the other two, it switches no camera and hides the Image of
    /// every gm.RCCbtn button.
    /// </summary>
    void late()
    {
        gm.BlackScreen.DOFade(0, 0f);
        gm.BlackScreen.gameObject.SetActive(true);
        gm.BlackScreen.DOFade(1, 1f).OnComplete(() =>
        {
            sv.VehiclesParts[1].SetActive(false);
            sv.VehiclesParts[2].SetActive(true);
            sv.VehiclesParts[3].SetActive(true);
            lm.farmLevelsSV[5].Levels[1].vehicles[1].SetActive(false);
            lm.farmLevelsSV[5].Levels[1].VehiclesParts[6].GetComponent<MeshRenderer>().enabled = false;
            lm.farmLevelsSV[5].Levels[1].VehiclesParts[6].GetComponent<BoxCollider>().enabled = false;
            lm.farmLevelsSV[5].Levels[1].VehiclesParts[7].SetActive(false);
            for (int a = 0; a < gm.RCCbtn.Length; a++)
            {
                gm.RCCbtn[a].GetComponent<Image>().enabled = false;
            }
            gm.BlackScreen.DOFade(0, 1f).SetDelay(1f).OnComplete(() =>
            {
                gm.BlackScreen.gameObject.SetActive(false);
            });
        });
    }
    /// <summary>
    /// Public transition that enables farmLevels[5].Levels[1] and hands the camera to that level's
    /// vehicles[0] with a follow distance of 10 and height of 6. It starts the mission UI while the
    /// screen is still black and re-enables the RCCbtn images that late hides.
    /// </summary>
    public void changevechicle()
    {

        gm.BlackScreen.DOFade(0, 0f);
        gm.BlackScreen.gameObject.SetActive(true);
        gm.BlackScreen.DOFade(1, 1f).OnComplete(() =>
        {
            lm.farmLevels[5].Levels[1].gameObject.SetActive(true);
            gm.RCCcamera.SetActive(true);
            gm.freeLookCamera.SetActive(false);
            gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(lm.farmLevelsSV[5].Levels[1].vehicles[0]);
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 10f;
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 6f;
            lm.farmLevelsSV[5].Levels[1].vehicles[0].GetComponent<RCC_CarControllerV3>().enabled = true;
            StartCoroutine(lm.VehicleWeight(5500f, 0.2f, lm.farmLevelsSV[5].Levels[1].vehicles[0], 0f));
            lm.farmLevelsSV[5].Levels[1].arrow.SetActive(true);
            StartCoroutine(MUI.delayset(1, 5, 1f));
            sv.VehiclesParts[3].SetActive(false);
            gm.RCCcamera.SetActive(true);

            lm.farmLevelsSV[5].Levels[1].VehiclesParts[4].SetActive(true);
            lm.farmLevelsSV[5].Levels[1].VehiclesParts[5].SetActive(true);
            lm.farmLevelsSV[5].Levels[1].VehiclesParts[8].SetActive(true);


            for (int a = 0; a < gm.RCCbtn.Length; a++)
            {
                gm.RCCbtn[a].GetComponent<Image>().enabled = true;
            }
            gm.BlackScreen.DOFade(0, 1f).SetDelay(1f).OnComplete(() =>
            {
                gm.BlackScreen.gameObject.SetActive(false);
            });
        });
    }
    /// <summary>
    /// Waits time seconds, then freezes position and rotation of the Rigidbody on
    /// lm.playervehicles[level].Vehicles[1]; it runs only when started with StartCoroutine.
    /// </summary>
    public IEnumerator lateFreezVehicle(int level, GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);
        lm.playervehicles[level].Vehicles[1].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
    }
    /// <summary>
    /// Transition for lv 3 on farmLevels[2].Levels[2]; it activates sv.VehiclesParts[5] and starts
    /// the mission UI only after the fade-out ends.
    /// </summary>
    void farm3level3()
    {
        gm.BlackScreen.DOFade(0, 0f);
        gm.BlackScreen.gameObject.SetActive(true);
        gm.BlackScreen.DOFade(1, 1f).OnComplete(() =>
        {
            lm.farmLevels[2].Levels[2].gameObject.SetActive(true);
            gm.RCCcamera.SetActive(true);
            gm.freeLookCamera.SetActive(false);
            lm.farmLevelsSV[2].Levels[2].vehicles[0].GetComponent<RCC_CarControllerV3>().enabled = true;
            gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(lm.farmLevelsSV[2].Levels[2].vehicles[0]);
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
            StartCoroutine(lm.VehicleWeight(5500f, 0.2f, lm.farmLevelsSV[2].Levels[2].vehicles[0], 0f));
            lm.farmLevelsSV[2].Levels[2].arrow.SetActive(true);
            lm.farmLevelsSV[2].Levels[2].VehiclesParts[1].SetActive(true);
            lm.farmLevelsSV[2].Levels[2].VehiclesParts[2].SetActive(true);
            lm.farmLevelsSV[2].Levels[2].VehiclesParts[3].SetActive(false);
            lm.farmLevelsSV[2].Levels[2].VehiclesParts[4].GetComponent<MeshRenderer>().enabled = false;

            gm.BlackScreen.DOFade(0, 1f).SetDelay(1f).OnComplete(() =>
            {
                gm.BlackScreen.gameObject.SetActive(false);
                sv.VehiclesParts[5].SetActive(true);
                StartCoroutine(MUI.delayset(2, 2, 1f));
            });
        });
    }
}
