/*
 * Runs scripted level sequences with DOTween: a level-4 trigger that carries a rack onto a vehicle
 * and hands driving to the RCC car, the loader arm moves, a timed supermarket animation chain, a
 * level-10 hand-off when a trigger is exited, and a plaza decoration tour. Start caches gm, lm and
 * the level, and lateget fills ex, sv and MUI one second later, so every path that touches sv, ex
 * or MUI depends on lateget having run. Each long sequence is a chain of tween OnComplete
 * callbacks and Invoke timers, and two of them end in gm.LevelComplete through LateLevelComplete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class LoaderScript : MonoBehaviour
{
    public GameObject loaderUpPart;
    public GameObject loadersecondPart;
    public GameObject particle;
    /// <summary>
    /// Static fields are shared by every LoaderScript instance and survive scene reloads; Start
    /// resets only count and index, not check or allow.
    /// </summary>
    private static bool check;
    /// <summary>
    /// Gate for the level-10 hand-off: lateget sets it true and OnTriggerExit clears it before
    /// calling Level10AfterPicks, so the hand-off runs once until lateget sets it again.
    /// </summary>
    private static bool allow;
    private static int index;
    private GameManager gm;
    private LevelManager lm;
    public GameObject[] doors;
    /// <summary>
    /// Level cached once in Start; OnTriggerExit reads Preferences.Instance.Level directly instead
    /// of this copy.
    /// </summary>
    private int level;
    static TweenCallback tl;
    private static int count = 0;
    private ExcavatorControl ex;
    private SwitchVehicle sv;
    private MissionUI MUI;
    void Start()
    {
        // Invoke looks the method up by its string name, so renaming lateget stops the delayed
        // lookups of ex, sv and MUI without a compile error.
        Invoke("lateget", 1f);
        gm = FindObjectOfType<GameManager>();
        lm = FindObjectOfType<LevelManager>();
        count = 0;
        index = 0;
        level = Preferences.Instance.Level;
    }
    private void OnTriggerEnter(Collider other)
    {
        // The tag is read before it is changed on the next line, so a rack only starts this
        // sequence on its first entry; after that its tag is "Un".
        if (level == 4 && other.gameObject.tag == "racks")
        {
            other.gameObject.tag = "Un";
            sv.VehiclesParts[2].GetComponent<MeshRenderer>().enabled = false;
            sv.VehiclesParts[2].GetComponent<BoxCollider>().enabled = false;
            // SetParent keeps the world position by default, so the rack does not jump; its local
            // coordinates are recomputed against VehiclesParts[3], and the following DOLocalMove
            // runs in that parent's space.
            other.gameObject.transform.parent = null;
            other.gameObject.transform.SetParent(sv.VehiclesParts[3].transform);
            other.gameObject.transform.DOLocalMove(new Vector3(517.5f, -8.34f, 33.12f), 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                other.gameObject.transform.parent = null;
                // Second hop: the rack is re-parented to the level-4 player vehicle, then rotated
                // and moved over the same 1 s to the local position that VehiclesParts[1] has.
                other.gameObject.transform.SetParent(lm.playervehicles[3].Vehicles[0].transform);
                other.gameObject.transform.DOLocalRotate(new Vector3(0, -90, 0), 1f).SetEase(Ease.Linear);
                other.gameObject.transform.DOLocalMove(sv.VehiclesParts[1].transform.localPosition, 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                // Alpha is forced to 0 instantly before the overlay is activated, so it fades in
                // from clear instead of appearing at whatever alpha it last had.
                gm.BlackScreen.DOFade(0f, 0f);
                gm.BlackScreen.gameObject.SetActive(true);
                gm.BlackScreen.DOFade(1f, 1f).OnComplete(() =>
                {
                    // The camera and vehicle swap happens while the screen is fully black, about 3
                    // s after the rack entered (1 s move, 1 s move, 1 s fade).
                    gm.RCCcamera.SetActive(true);
                    gm.freeLookCamera.SetActive(false);
                    gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(lm.playervehicles[3].Vehicles[0]);
                    // These coroutines run on this component, so disabling or destroying this
                    // object stops them early.
                    StartCoroutine(lm.RCCcameraSetting(12, 6, 0));
                    StartCoroutine(lm.VehicleWeight(2500, 0.5f, lm.playervehicles[3].Vehicles[0], 0f));

                    // Control moves from Vehicles[1] to Vehicles[0]: the controller on Vehicles[1]
                    // is disabled and that object is deactivated so only one car takes input.
                    lm.playervehicles[3].Vehicles[0].GetComponent<RCC_CarControllerV3>().enabled = true;
                    lm.playervehicles[3].Vehicles[1].GetComponent<RCC_CarControllerV3>().enabled = false;
                    sv.VehiclesParts[5].SetActive(true);
                    sv.VehiclesParts[6].SetActive(true);
                    lm.playervehicles[3].Vehicles[1].SetActive(false);
                    // Fade-out starts after a 1 s delay and lasts 1 s, so the screen is clear
                    // about 5 s after the trigger; only then is the overlay hidden and briefing
                    // page 2 opened.
                    gm.BlackScreen.DOFade(0f, 1f).SetDelay(1f).OnComplete(() =>
                    {
                        gm.BlackScreen.gameObject.SetActive(false);
                        MUI.currentPage = 2;
                        MUI.btnOpenBriefing();
                    });
                });
            });
                // Started inside the first OnComplete alongside the rotate and move above, so the
                // scale-up runs in parallel with them over the same second.
                other.gameObject.transform.DOScale(new Vector3(2f, 2f, 1.8f), 1f).SetEase(Ease.Linear);
            });
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    public void LoaderUp()
    {
        // Both arm parts rotate over 1 s at the same time; LoaderDown sends them back to the other
        // pose.
        loaderUpPart.transform.DOLocalRotate(new Vector3(0, 90, -47.92f), 1f);
        loadersecondPart.transform.DOLocalRotate(new Vector3(0, 0, 90), 1);
    }
    public void LoaderDown()
    {
        loaderUpPart.transform.DOLocalRotate(new Vector3(0, 90, -36f), 1f);
        loadersecondPart.transform.DOLocalRotate(new Vector3(0, 0, 150), 1f);
        // Starts two timelines: popUp directly at 18 s, and the supermarket chain, which reaches
        // popUp itself at about 15 s, so popUp plays twice.
        sv.VehiclesParts[1].SetActive(false);
        // Timeline of the chain queued next: 4 s part 5 shown and part 10 hidden, 5 s lateshift1,
        // 15 s popUp, 17 s lateshift, 37 s last move done, 40 s LateLevelComplete.
        Invoke("popUp", 18);
        Invoke("SuperMarketCameraAnimation", 0f);
    }
    IEnumerator lateONOFF(GameObject obj,bool value,float time)
    {
        // Waits on this component, so disabling it before time runs out cancels the switch.
        yield return new WaitForSeconds(time);
        obj.SetActive(value);
    }
    public void SuperMarketCameraAnimation()
    {
        // Both switches fire at 4 s, one second before lateshift1 starts moving VehiclesParts[5].
        StartCoroutine(lateONOFF(sv.VehiclesParts[5], true, 4f));
        StartCoroutine(lateONOFF(sv.VehiclesParts[10], false, 4f));
        sv.VehiclesParts[7].SetActive(true);
        Invoke("lateshift1", 5f);
    }
    private void lateshift1()
    {
        
        sv.VehiclesParts[9].SetActive(false);
        // The 10 s move ends at about 15 s into the chain; popUp runs at that moment and lateshift
        // follows 2 s later.
        sv.VehiclesParts[5].transform.DOLocalMove(new Vector3(-30.87f, -6.66f, -73.98f), 10f).OnComplete(() =>
        {
            popUp();
            Invoke("lateshift", 2f);
        });
    }
    private void lateshift()
    {
        // Three moves run strictly in sequence (5 s, 5 s, 10 s) through nested OnComplete
        // callbacks, then the level completes 3 s after the last one.
        sv.VehiclesParts[5].transform.DOLocalMove(new Vector3(-30.87f, -8.11f, -73.085f), 5f).OnComplete(() =>
        {
        sv.VehiclesParts[5].transform.DOLocalMove(new Vector3(-30.87f, -8.11f, -80.63f),5f).OnComplete(() =>
        {
            sv.VehiclesParts[5].transform.DOLocalMove(new Vector3(-30.87f, 0, -105.29f), 10f).OnComplete(() =>
        {
            Invoke("LateLevelComplete", 3f);
        });
        });
        });
    }
    /// <summary>
    /// Each pop-up object shrinks to 0.9 over 1 s, swaps its materials at the smallest size, then
    /// grows back to 1 over 1 s; all thirteen pulses start together.
    /// </summary>
    public void popUp()
    {
        // Objects 0 to 4 each change one renderer with the same index.
        gm.popUpObjects[0].transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 1f).OnComplete(()=> {
            gm.popUpChangeMetrial[0].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpObjects[0].transform.DOScale(new Vector3(1f, 1f, 1f), 1f).OnComplete(() =>
            {

            });
        });
        gm.popUpObjects[1].transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 1f).OnComplete(() => {
            gm.popUpChangeMetrial[1].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpObjects[1].transform.DOScale(new Vector3(1f, 1f, 1f), 1f);
        });
        gm.popUpObjects[2].transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 1f).OnComplete(() => {
            gm.popUpChangeMetrial[2].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpObjects[2].transform.DOScale(new Vector3(1f, 1f, 1f), 1f);
        });
        gm.popUpObjects[3].transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 1f).OnComplete(() => {
            gm.popUpChangeMetrial[3].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpObjects[3].transform.DOScale(new Vector3(1f, 1f,1f), 1f);
        });
        gm.popUpObjects[4].transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 1f).OnComplete(() => {
            gm.popUpChangeMetrial[4].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpObjects[4].transform.DOScale(new Vector3(1f, 1f, 1f), 1f);
        });
        // Object 5 changes renderers 5 to 10; from object 6 on each object changes six renderers
        // starting at 11 + 6 × (n − 6), e.g. object 9 → 29 to 34, so popUpChangeMetrial needs at
        // least 53 entries.
        gm.popUpObjects[5].transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 1f).OnComplete(() => {
            gm.popUpChangeMetrial[5].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[6].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[7].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[8].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[9].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[10].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpObjects[5].transform.DOScale(new Vector3(1f, 1f, 1f), 1f);
        });
        gm.popUpObjects[6].transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 1f).OnComplete(() => {
            gm.popUpChangeMetrial[11].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[12].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[13].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[14].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[15].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[16].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpObjects[6].transform.DOScale(new Vector3(1f, 1f, 1f), 1f);
        });
        gm.popUpObjects[7].transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 1f).OnComplete(() => {
            gm.popUpChangeMetrial[17].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[18].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[19].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[20].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[21].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[22].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpObjects[7].transform.DOScale(new Vector3(1f, 1f, 1f), 1f);
        });
        gm.popUpObjects[8].transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 1f).OnComplete(() => {
            gm.popUpChangeMetrial[23].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[24].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[25].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[26].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[27].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[28].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpObjects[8].transform.DOScale(new Vector3(1f, 1f, 1f), 1f);
        });
        gm.popUpObjects[9].transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 1f).OnComplete(() => {
            gm.popUpChangeMetrial[29].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[30].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[31].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[32].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[33].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[34].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpObjects[9].transform.DOScale(new Vector3(1f, 1f, 1f), 1f);
        });
        // Object 10 → first index 11 + 6 × 4 = 35, so renderers 35 to 40.
        gm.popUpObjects[10].transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 1f).OnComplete(() => {
            gm.popUpChangeMetrial[35].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[36].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[37].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[38].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[39].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[40].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpObjects[10].transform.DOScale(new Vector3(1f, 1f, 1f), 1f);
        });
        gm.popUpObjects[11].transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 1f).OnComplete(() => {
            gm.popUpChangeMetrial[41].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[42].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[43].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[44].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[45].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[46].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpObjects[11].transform.DOScale(new Vector3(1f, 1f, 1f), 1f);
        });
        // Object 12, the last one, ends at index 52.
        gm.popUpObjects[12].transform.DOScale(new Vector3(0.9f, 0.9f, 0.9f), 1f).OnComplete(() => {
            gm.popUpChangeMetrial[47].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[48].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[49].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[50].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[51].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpChangeMetrial[52].GetComponent<MeshRenderer>().material = gm.materialSuperMarket;
            gm.popUpObjects[12].transform.DOScale(new Vector3(1f, 1f, 1f), 1f);
        });
    }
    /// <summary>
    /// Called by name from Start after 1 s; until then sv, ex and MUI are null and the triggers,
    /// LoaderDown and the later sequences that use them cannot work.
    /// </summary>
    private void lateget()
    {
        ex = FindObjectOfType<ExcavatorControl>();
        sv = FindObjectOfType<SwitchVehicle>();
        MUI = FindObjectOfType<MissionUI>(); 
        // Set here, together with ex, which OnTriggerExit calls right after reading allow.
        allow = true;
    }
    IEnumerator objOff(GameObject obj,float time)
    {
        yield return new WaitForSeconds(time);
        obj.SetActive(false);
    }
    void LateLevelComplete()
    {
        gm.LevelComplete();
    }
    private void OnTriggerStay(Collider other)
    {
        // Runs on every physics step while an object named "Hand" overlaps; repeating the same
        // SetActive values has no further effect.
        if (other.gameObject.name == "Hand")
        {
            
            sv.VehiclesParts[10].SetActive(false);
            sv.VehiclesParts[11].SetActive(true);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        // The && order reads allow before ex.getDrop(), and allow is cleared before the hand-off
        // so a later exit cannot start it again.
        if (Preferences.Instance.Level == 10 && allow && ex.getDrop())
        {
            allow = false;
            Level10AfterPicks();
        }
    }
    void Level10AfterPicks()
    {
        Debug.Log("Change");
        // Clears the excavator's drop flag so its getDrop check is reset once the hand-off has
        // run.
        ex.setDrop(false);
        // Arrows of set 3 are placed on spawn points by matching index, so arrowLocationSpawn[3]
        // needs at least as many arrows as arrowM[3].
        for (int j = 0; j < lm.arrowM[3].arrows.Length; j++)
        {
            lm.arrowM[3].arrows[j].transform.position = lm.arrowLocationSpawn[3].arrows[j].transform.position;
            lm.arrowM[3].arrows[j].transform.rotation = lm.arrowLocationSpawn[3].arrows[j].transform.rotation;
        }
        gm.RCCcamera.SetActive(true);
        gm.freeLookCamera.SetActive(false);
        // Control moves from Vehicles[1] to Vehicles[0] of the level-10 entry, with rigidbody drag
        // set to 0.5 for the car.
        lm.playervehicles[9].Vehicles[1].SetActive(false);
        sv.VehiclesParts[2].SetActive(true);
        sv.VehiclesParts[5].SetActive(false);
        sv.VehiclesParts[6].SetActive(false);
        sv.VehiclesParts[7].SetActive(true);
        sv.VehiclesParts[9].SetActive(false);
        lm.playervehicles[9].Vehicles[0].GetComponent<RCC_CarControllerV3>().enabled = true;
        sv.VehiclesParts[10].SetActive(false);
        sv.VehiclesParts[11].SetActive(false);
        sv.VehiclesParts[13].SetActive(true);
        lm.playervehicles[9].Vehicles[0].GetComponent<Rigidbody>().drag = 0.5f;
        // Every excavator control button is hidden now that the player drives the car.
        for (int i = 0; i < gm.EXBtnControlls.Length; i++)
        {
            gm.EXBtnControlls[i].SetActive(false);
        }
        MUI.currentPage = 1;
        MUI.btnOpenBriefing();
    }
    void FinalPlaza()
    {
        // Opens briefing page 3 first, then shows the plaza and flies its camera to the start
        // pose.
        MUI.currentPage = 3;
        MUI.btnOpenBriefing();
        gm.Dialog.SetActive(false);
        sv.VehiclesParts[14].SetActive(false);
        gm.plaza1.SetActive(true);
        gm.finalPlaza1.SetActive(true);
        gm.plazaCamera.SetActive(true);
        // Rotate and move both take 2 s, so the camera reaches position and angle together; part
        // 15 is shown only when the move ends, while part 16 is hidden at once.
        gm.plazaCamera.transform.DOLocalRotate(new Vector3(14.108f, 180f, 0), 2f, RotateMode.Fast);
        gm.plazaCamera.transform.DOLocalMove(new Vector3(5.8f, 17f, 50.2f), 2f, false).OnComplete(() =>
        {
            sv.VehiclesParts[15].SetActive(true);
            
        });
        sv.VehiclesParts[16].SetActive(false);

        Debug.Log("Fade");
    }
    
    public void Decorate()
    {
        // Part 15, shown at the end of FinalPlaza, is hidden as soon as decoration starts.
        sv.VehiclesParts[15].SetActive(false);
        // Accessing .material gives the renderer its own material copy, so these fades do not
        // change other renderers that share the asset.
        gm.finalPlazaFade.GetComponent<MeshRenderer>().material.DOFade(0.5f, 3f).OnComplete(() =>
        {
            // Fade steps: finalPlazaFade to half alpha over 3 s, plaza1→plaza2, finalPlaza1 to
            // half over 1 s, plaza2→plaza3, finalPlaza1 back to full over 3 s.
            gm.plaza1.SetActive(false);
            gm.plaza2.SetActive(true);
            gm.finalPlaza1.GetComponent<MeshRenderer>().material.DOFade(0.5f, 1f).OnComplete(() => {
                gm.plaza2.SetActive(false);
                gm.plaza3.SetActive(true);
                gm.finalPlaza1.GetComponent<MeshRenderer>().material.DOFade(1f, 3f).OnComplete(() => {
                    // Camera tour of three 2 s legs, each chained on the rotate tween's
                    // completion; the move and rotate of each leg run together.
                    gm.plazaCamera.transform.DOLocalMove(new Vector3(34.1f, 16.6f, 37.2f), 2f, false);
                    gm.plazaCamera.transform.DOLocalRotate(new Vector3(14.108f, 219.88f, 0f), 2f, RotateMode.Fast).OnComplete(() => {
                        gm.plazaCamera.transform.DOLocalMove(new Vector3(5.8f, 17f, 50.2f), 2f, false);
                        gm.plazaCamera.transform.DOLocalRotate(new Vector3(14.108f, 180f, 0f), 2f, RotateMode.Fast).OnComplete(() => {
                            gm.plazaCamera.transform.DOLocalMove(new Vector3(-25.4f, 15.5f, 35.2f), 2f, false);
                            gm.plazaCamera.transform.DOLocalRotate(new Vector3(14.108f, 145.992f, 0f), 2f, RotateMode.Fast).OnComplete(() => {
                                gm.plazaCamera.transform.DOLocalMove(new Vector3(5.8f, 17f, 50.2f), 2f, false);
                                gm.plazaCamera.transform.DOLocalRotate(new Vector3(14.108f, 180f, 0f), 2f, RotateMode.Fast);
                                // The last return leg takes 2 s and completion fires after 3 s,
                                // about 16 s after Decorate was called.
                                Invoke("LateLevelComplete", 3f);

                            });
                            
                        });
                    });
                });



            });
        });
    }
}
