/*
 * Runs the end-of-level hand-offs for a mission. Two seconds after Start it counts the BridgeAI
 * objects in the scene. Each missionDone call lowers that count, and the call that brings it to
 * zero schedules one sequence chosen by lv. Most sequences follow the same steps: fade a black
 * overlay in, switch from the free-look camera to the RCC camera aimed at a vehicle, give that
 * vehicle its weight, marker and buttons, then fade out and start a MissionUI.delayset coroutine.
 * Each scheduled method is named as a string in Invoke, so renaming one stops it being called,
 * with no compile error.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MissionAI : MonoBehaviour
{
    private GameManager gm;
    private bool gameOverCheck = false;
    /// <summary>
    /// Remaining bridges. It is set by LateWallCount and lowered by missionDone, and a value of
    /// zero or less counts as all bridges done.
    /// </summary>
    private int bridgeCount;
    /// <summary>
    /// Set once, when the hand-off is scheduled. After that, calls that push bridgeCount below zero
    /// schedule nothing more.
    /// </summary>
    private bool handedOff;
    private SwitchControl sc;
    private LevelManager lm;
    private SwitchVehicle sv;
    private MissionUI MUI;

    /// <summary>
    /// Picks the hand-off in missionDone. Unity serializes public fields, so a value set in the
    /// inspector replaces this default. A value outside 1 to 6 still sets handedOff but schedules
    /// nothing.
    /// </summary>
    public int lv = 1;


    void Start()
    {
        // Every later method uses these references without a null check, so one copy of each type
        // must exist in the scene when Start runs.
        gm = FindObjectOfType<GameManager>();
        sc = FindObjectOfType<SwitchControl>();
        lm = FindObjectOfType<LevelManager>();
        sv = FindObjectOfType<SwitchVehicle>();
        MUI = FindObjectOfType<MissionUI>();
        // The two-second wait lets bridges spawned at startup exist before they are counted.
        Invoke("LateWallCount",2f);
    }


    /// <summary>
    /// Called once per finished bridge. The sequence is queued once, by the call that reaches zero.
    /// </summary>
    public void missionDone()
    {
        bridgeCount--;
        Debug.Log("BridgeCount" + bridgeCount);
        // Example with three bridges: the first two calls leave 2 and 1, and the third leaves 0
        // and schedules the sequence. A fourth call leaves -1, but handedOff blocks it.
        if(bridgeCount <= 0 && !handedOff)
        {
            handedOff = true;
            Debug.Log("BridgeCountL" + bridgeCount);
            // Each delay is the pause between the last bridge and the start of the sequence. For
            // lv 3, farm6 runs 15 s after the last bridge, then takes 1 s + 2 s for the scale-up,
            // 5 s + 1 s for the fade to black and 1 s + 1 s for the fade out. The screen is clear
            // again about 26 s after the last bridge.
            if (lv == 1)
            {
                Invoke("Farm2changeVehcile",9f);
                
            }
            if (lv == 2)
            {
                Invoke("farm4", 28f);
                
            }
            if (lv == 3)
            {
                Invoke("farm6", 15f);
            }
            if (lv == 4)
            {
                Invoke("farm5switchvehicle", 6f);

            }
            if (lv == 5)
            {
                Invoke("farm4level2", 3.5f);

            }
            if (lv == 6)
            {
                Invoke("farm3level1", 2f);

            }
        }

       

    }
    void farm4()
    {
       

        
        // The three parts grow to twice their unit scale over 2.5 s.
        sv.VehiclesParts[7].transform.DOScale(new Vector3(2f,2f,2f),2.5f).SetEase(Ease.Linear);
        sv.VehiclesParts[8].transform.DOScale(new Vector3(2f,2f,2f),2.5f).SetEase(Ease.Linear);
        // Only this third tween carries the callback. It is safe because all three use the same
        // duration and start together.
        sv.VehiclesParts[9].transform.DOScale(new Vector3(2f,2f,2f),2.5f).SetEase(Ease.Linear).OnComplete(() => {


            // Setting alpha to 0 at once before activating keeps the overlay from showing at
            // whatever alpha it last had.
            gm.BlackScreen.DOFade(0,0);
            gm.BlackScreen.gameObject.SetActive(true);
           

            // The scene swap happens inside this callback, while the screen is fully black, so the
            // player does not see objects pop in.
            gm.BlackScreen.DOFade(1,1).OnComplete(() => {
                
                lm.farmLevels[3].Levels[0].gameObject.SetActive(true);
               
                gm.RCCcamera.SetActive(true);
                gm.freeLookCamera.SetActive(false);
                // The camera's distance and height are set after SetPlayerCar, for this vehicle.
                gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(lm.farmLevelsSV[3].Levels[0].vehicles[0]);
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
                // Gives the vehicle mass 5500 and drag 0.2, with no delay.
                StartCoroutine(lm.VehicleWeight(5500f,0.2f,lm.farmLevelsSV[3].Levels[0].vehicles[0],0));
                lm.farmLevelsSV[3].Levels[0].arrow.SetActive(true);
                
                // Only the Image components are turned on, which shows the driving buttons. Their
                // GameObjects are left as they are.
                for(int i = 0; i < gm.RCCbtn.Length; i++)
                {
                    gm.RCCbtn[i].GetComponent<Image>().enabled = true;
                }
                for (int i = 0; i < gm.towerbtns.Length; i++)
                {
                    gm.towerbtns[i].SetActive(false);
                }

                // Holds black for 1 s, fades out over 1 s, and only then hides the overlay and
                // shows the vehicle parts.
                gm.BlackScreen.DOFade(0, 1).SetDelay(1).OnComplete(() => {

                    gm.BlackScreen.gameObject.SetActive(false);
                    lm.farmLevelsSV[3].Levels[0].VehiclesParts[3].SetActive(true);
                    lm.farmLevelsSV[3].Levels[0].VehiclesParts[4].SetActive(true);
                    StartCoroutine(MUI.delayset(0, 3, 0));
                });
            });

        });
    }
    /// <summary>
    /// A single part grows from its current scale to 1. The chained SetDelay(1) holds that tween
    /// back by one second.
    /// </summary>
    void farm6()
    {
        sv.VehiclesParts[7].SetActive(true);
        sv.VehiclesParts[7].transform.DOScale(new Vector3(1f,1f,1f),2f).SetEase(Ease.Linear).OnComplete(() => {

            gm.BlackScreen.DOFade(0,0);
            gm.BlackScreen.gameObject.SetActive(true);
            // Fades to black only 5 s after the scale-up ends, leaving time to watch it.
            gm.BlackScreen.DOFade(1, 1).SetDelay(5).OnComplete(() => {

                // Turns the vehicle's car controller on before the camera follows it. It then gets
                // the same 5500 mass and 0.2 drag as the other hand-offs.
                lm.farmLevelsSV[5].Levels[2].vehicles[0].GetComponent<RCC_CarControllerV3>().enabled = true;
                gm.RCCcamera.SetActive(true);
                gm.freeLookCamera.SetActive(false);
                gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(lm.farmLevelsSV[5].Levels[2].vehicles[0]);
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 10f;
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 6f;
                StartCoroutine(lm.VehicleWeight(5500f, 0.2f, lm.farmLevelsSV[5].Levels[2].vehicles[0], 0));
                lm.farmLevelsSV[5].Levels[2].arrow.SetActive(true);

                for (int i = 0; i < gm.RCCbtn.Length; i++)
                {
                    gm.RCCbtn[i].GetComponent<Image>().enabled = true;
                }
                for (int i = 0; i < gm.towerbtns.Length; i++)
                {
                    gm.towerbtns[i].SetActive(false);
                }

                gm.BlackScreen.DOFade(0, 1).SetDelay(1).OnComplete(() => {

                    gm.BlackScreen.gameObject.SetActive(false);
                    lm.farmLevelsSV[5].Levels[2].VehiclesParts[3].SetActive(true);
                    lm.farmLevelsSV[5].Levels[2].VehiclesParts[4].SetActive(true);

                    StartCoroutine(MUI.delayset(2, 5, 0));
                });
            });


        }).SetDelay(1);
    }
    /// <summary>
    /// The lv 1 hand-off. It uses the SwitchVehicle's own vehicle, not a LevelManager level entry.
    /// </summary>
    void Farm2changeVehcile()
    {
        gm.BlackScreen.DOFade(0,0);
        gm.BlackScreen.gameObject.SetActive(true);
       
        gm.BlackScreen.DOFade(1,1).OnComplete(() => {

            gm.RCCcamera.SetActive(true);
            gm.freeLookCamera.SetActive(false);
            gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(sv.vehicles[0]);
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
            StartCoroutine(lm.VehicleWeight(5500f, 0.2f, sv.vehicles[0], 0));
            sv.VehiclesParts[4].SetActive(true);
            sv.arrow.SetActive(true);
            for(int i = 0; i < gm.RCCbtn.Length; i++)
            {
                gm.RCCbtn[i].GetComponent<Image>().enabled = true;
            }
            gm.BlackScreen.DOFade(0, 1).SetDelay(1).OnComplete(() => {

                gm.BlackScreen.gameObject.SetActive(false);
                lm.farmLevelsSV[1].Levels[1].VehiclesParts[5].SetActive(true);
                StartCoroutine(MUI.delayset(3, 1, 0));


            });


        });

    }

    /// <summary>
    /// Unlike the driving hand-offs, this keeps the free-look camera. It hides a player vehicle,
    /// shows a part and points the camera at another part.
    /// </summary>
    void level9()
    {
        gm.BlackScreen.DOFade(0, 0);
        gm.BlackScreen.gameObject.SetActive(true);
       

        gm.BlackScreen.DOFade(1, 1).OnComplete(() => {

            // The vehicle is hidden while the screen is black, so its removal is not seen.
            lm.playervehicles[8].Vehicles[0].SetActive(false);
            sv.VehiclesParts[2].SetActive(true);

            gm.freeLookCamera.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().SetTarget(sv.VehiclesParts[1].transform);
            // Keeps the camera at least 20 units out when it pulls in to avoid walls.
            gm.freeLookCamera.GetComponent<UnityStandardAssets.Cameras.ProtectCameraFromWallClip>().closestDistance = 20f;
            for (int i = 0; i < gm.RCCbtn.Length; i++)
            {
                gm.RCCbtn[i].GetComponent<Image>().enabled = true;
            }
            for (int i = 0; i < gm.normalCraneBtns.Length; i++)
            {
                gm.normalCraneBtns[i].SetActive(false);
            }

            gm.BlackScreen.DOFade(0, 1).SetDelay(1).OnComplete(() => {


                gm.BlackScreen.gameObject.SetActive(false);

                // The briefing page is assigned first, and the briefing is opened only after the
                // overlay is gone.
                MUI.currentPage = 2;
                MUI.btnOpenBriefing();

            });



        });
    }
    /// <summary>
    /// Hides both cameras and the two other credits objects, leaving a UI-only credits screen.
    /// </summary>
    void credits()
    {

        gm.BlackScreen.DOFade(0, 0);
        gm.BlackScreen.gameObject.SetActive(true);
        gm.BlackScreen.DOFade(1, 1).OnComplete(() => {


            gm.creditsBtn[5].SetActive(true);
            gm.creditsBtn[6].SetActive(false);
            gm.creditsBtn[7].SetActive(false);
            gm.RCCcamera.SetActive(false);
            gm.freeLookCamera.SetActive(false);


            gm.BlackScreen.DOFade(0, 1).SetDelay(1).OnComplete(() => {
                gm.BlackScreen.gameObject.SetActive(false);
                // Scrolls the credits panel to anchored y 2041 over 20 s at a constant speed. Its
                // callback then hides the panel and fades in the closing title.
                gm.creditsBtn[0].GetComponent<RectTransform>().DOAnchorPosY(2041f, 20f, false).SetEase(Ease.Linear).OnComplete(() => {
                   
                    gm.creditsBtn[0].SetActive(false);
                    // The three images start fading only after this text reaches full alpha. They
                    // fade together over 3 s.
                    gm.creditsBtn[1].GetComponent<Text>().DOFade(1, 3).SetEase(Ease.Linear).OnComplete(() => {

                        gm.creditsBtn[2].GetComponent<Image>().DOFade(1, 3).SetEase(Ease.Linear);
                        gm.creditsBtn[3].GetComponent<Image>().DOFade(1, 3).SetEase(Ease.Linear);
                        gm.creditsBtn[4].GetComponent<Image>().DOFade(1, 3).SetEase(Ease.Linear);


                    });




                });
            });


        });

    }
    public void cameraAngellevel10()
    {
        // Applies the part's current x and y angles with z set to 0, since the two-argument
        // Vector3 gives z = 0. The duration is 0, so the change is instant.
        sv.VehiclesParts[6].transform.DOLocalRotate(new Vector3(sv.VehiclesParts[6].transform.localEulerAngles.x, sv.VehiclesParts[6].transform.localEulerAngles.y), 0, RotateMode.Fast);
    }

    /// <summary>
    /// A timed cutscene: 4 s, swap part 0 for part 1, another 4 s, then three 2 s moves of part 3.
    /// LevelComplete follows 2 s after the last move, 16 s in all.
    /// </summary>
    IEnumerator delay()
    {
        yield return new WaitForSeconds(4f);


       
        sv.VehiclesParts[0].SetActive(false);
        sv.VehiclesParts[1].SetActive(true);

        yield return new WaitForSeconds(4f);

        // Each move's rotation starts alongside it with the same 2 s length, so turning and moving
        // finish together. The next leg starts from the previous move's callback.
        sv.VehiclesParts[3].transform.DOLocalMove(new Vector3(-22.54f, 10.95f, -8.5f), 2, false).OnComplete(() =>
        {
            sv.VehiclesParts[3].transform.DOLocalMove(new Vector3(-21.66f,10.95f,16.79f),2,false).OnComplete(()=>
            {
                sv.VehiclesParts[3].transform.DOLocalMove(new Vector3(-24.2f, 10.95f, 2.7f), 2, false).OnComplete(() =>
                {
                    Invoke("LevelComplete",2f);
                });
                sv.VehiclesParts[3].transform.DOLocalRotate(new Vector3(0, 90, 0), 2, RotateMode.Fast);
            });
            sv.VehiclesParts[3].transform.DOLocalRotate(new Vector3(0, 126, 0), 2, RotateMode.Fast);
        });
        sv.VehiclesParts[3].transform.DOLocalRotate(new Vector3(0, 63.183f, 0), 2, RotateMode.Fast);

    }

    void Update()
    {
    }

    /// <summary>
    /// Only stores the flag. It is read nowhere else in this class.
    /// </summary>
    void GameOverCheckR(bool value)
    {
        gameOverCheck = value;
    }
    void farm4level2()
    {
        gm.BlackScreen.DOFade(0, 0);
        gm.BlackScreen.gameObject.SetActive(true);
        gm.BlackScreen.DOFade(1, 1).OnComplete(() => {

            lm.farmLevels[3].Levels[1].gameObject.SetActive(true);
            lm.farmLevelsSV[3].Levels[1].vehicles[1].SetActive(false);
            gm.RCCcamera.SetActive(true);
            gm.freeLookCamera.SetActive(false);
            gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(lm.farmLevelsSV[3].Levels[1].vehicles[0]);
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
            StartCoroutine(lm.VehicleWeight(5500f, 0.2f, lm.farmLevelsSV[3].Levels[1].vehicles[0], 0));
            lm.farmLevelsSV[3].Levels[1].arrow.SetActive(true);

            for (int i = 0; i < gm.RCCbtn.Length; i++)
            {
                gm.RCCbtn[i].GetComponent<Image>().enabled = true;
            }
            for (int i = 0; i < gm.normalCraneBtns.Length; i++)
            {
                gm.normalCraneBtns[i].SetActive(false);
            }

            gm.BlackScreen.DOFade(0, 1).SetDelay(1).OnComplete(() => {


                gm.BlackScreen.gameObject.SetActive(false);
                lm.farmLevelsSV[3].Levels[1].VehiclesParts[6].SetActive(true);
                lm.farmLevelsSV[3].Levels[1].VehiclesParts[2].SetActive(true);
                lm.farmLevelsSV[3].Levels[1].VehiclesParts[3].SetActive(true);
                StartCoroutine(MUI.delayset(1, 3, 0));

            });

        });
    }
    void levelcompleteup()
    {
        gm.LevelComplete();

    }
    void LateWallCount()
    {
        // Counts only active BridgeAI objects. Calls to missionDone before this runs lower the
        // count from 0, so the first such call alone triggers the hand-off.
        bridgeCount = FindObjectsOfType<BridgeAI>().Length;
        Debug.Log("StartBridgeCountL" + bridgeCount);
    }
    /// <summary>
    /// Activates the RCC camera before SwitchVehicle.Level4 runs.
    /// </summary>
    void LateSWitchVehicle()
    {
        gm.RCCcamera.SetActive(true);
        gm.freeLookCamera.SetActive(false);
        sv.Level4();
    }
    void LevelComplete()
    {
        gm.LevelComplete();
    }
    void LateMission()
    {
        MUI.btnOpenBriefing();
    }
    void farm5switchvehicle()
    {
        gm.BlackScreen.DOFade(0, 0);
        gm.BlackScreen.gameObject.SetActive(true);
        // Here the fade to black starts 1 s late, so the screen is fully black 2 s after the call.
        gm.BlackScreen.DOFade(1, 1).SetDelay(1).OnComplete(() => {

            // Hides the second vehicle in the level entry before control moves to the first one.
            lm.farmLevelsSV[4].Levels[2].vehicles[1].SetActive(false);
            gm.RCCcamera.SetActive(true);
            gm.freeLookCamera.SetActive(false);
            lm.farmLevelsSV[4].Levels[2].vehicles[0].GetComponent<RCC_CarControllerV3>().enabled = true;
            gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(lm.farmLevelsSV[4].Levels[2].vehicles[0]);
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
            StartCoroutine(lm.VehicleWeight(5500f, 0.2f, lm.farmLevelsSV[4].Levels[2].vehicles[0], 0));
            lm.farmLevelsSV[4].Levels[2].arrow.SetActive(true);
            lm.farmLevelsSV[4].Levels[2].VehiclesParts[3].SetActive(true);
            lm.farmLevelsSV[4].Levels[2].VehiclesParts[4].SetActive(true);


            gm.BlackScreen.DOFade(0, 1).SetDelay(1).OnComplete(() => {


                gm.BlackScreen.gameObject.SetActive(false);
                StartCoroutine(MUI.delayset(2, 4, 1));

            });
            
        });
    }
    /// <summary>
    /// The lv 6 hand-off. It enables a farm level and swaps SwitchVehicle parts while the screen is
    /// black.
    /// </summary>
    void farm3level1()
    {
        gm.BlackScreen.DOFade(0, 0);
        gm.BlackScreen.gameObject.SetActive(true);
        gm.BlackScreen.DOFade(1, 1).SetDelay(1).OnComplete(() => {

            lm.farmLevels[2].Levels[0].gameObject.SetActive(true);
            lm.farmLevelsSV[2].Levels[0].vehicles[1].SetActive(false);
            sv.VehiclesParts[1].SetActive(false);
            sv.VehiclesParts[2].SetActive(true);
            sv.VehiclesParts[3].SetActive(true);
            gm.RCCcamera.SetActive(true);
            gm.freeLookCamera.SetActive(false);
            lm.farmLevelsSV[2].Levels[0].vehicles[0].GetComponent<RCC_CarControllerV3>().enabled = true;
            gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(lm.farmLevelsSV[2].Levels[0].vehicles[0]);
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
            gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
            StartCoroutine(lm.VehicleWeight(5500f, 0.2f, lm.farmLevelsSV[2].Levels[0].vehicles[0], 0));
            lm.farmLevelsSV[2].Levels[0].arrow.SetActive(true);

            gm.BlackScreen.DOFade(0, 1).SetDelay(1).OnComplete(() => {


                gm.BlackScreen.gameObject.SetActive(false);
                sv.VehiclesParts[4].SetActive(true);
                StartCoroutine(MUI.delayset(0, 2, 1));

            });

        });
    }

}
