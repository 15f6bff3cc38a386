/*
 * Plays a scripted excavator sequence when the object named Hand touches this collider, and stage
 * selects which sequence runs. Stage 1 turns a chain of sv.VehiclesParts in one-second tweens,
 * then restores the excavator buttons and opens briefing page 1. Stage 2 runs a longer chain that
 * ends with a fade to black, a vehicle switch, a button layout change and briefing page 2. The
 * public methods waterdrop and concfill run later steps the same way, each step started from the
 * previous tween's OnComplete or a timed Invoke.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Sandpick : MonoBehaviour
{
     SwitchVehicle sv;
    GameManager gm;
    MissionUI MUI;
    SwitchControl sc;
    LevelManager lm;
    /// <summary>
    /// Blocks re-entry while a sequence plays. It is set at the start of stage 1 and stage 2 but
    /// cleared only at the end of stage 1, so stage 2 runs at most once per instance.
    /// </summary>
    bool stop;
    /// <summary>
    /// Only 1 and 2 do anything. The two checks are separate ifs, so exactly one branch runs for
    /// either value.
    /// </summary>
    public int stage = 1;

    /// <summary>
    /// Unlike the other references, ex is never looked up here, so it must be assigned in the
    /// Inspector.
    /// </summary>
    public   ExcavatorControl ex;
    // Start is called before the first frame update
    void Start()
    {
        // sv is found two seconds after Start, and every sequence in this class reads
        // sv.VehiclesParts.
        Invoke("Lateget", 2);
        stop = false;
        gm = FindObjectOfType<GameManager>();
        MUI = FindObjectOfType<MissionUI>();
       sc = FindObjectOfType<SwitchControl>();
     lm = FindObjectOfType<LevelManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
      
        if (other.gameObject.name == "Hand" && stop ==false)
        {
            if(stage == 1)
            {
                ex.StateBody = 0;
                ex.StateArm = 0;
                ex.StateLBow = 0;
                ex.StateHand = 0;
                // Every excavator button stays hidden until the end of the chain, where they are
                // shown again.
                for (int j = 0; j < gm.EXBtnControlls.Length; j++)
                {
                    gm.EXBtnControlls[j].SetActive(false);
                }
                stop = true;
                // Turning off this mesh collider stops further trigger entries on it for the rest
                // of stage 1.
                GetComponent<MeshCollider>().enabled = false;
          // Each tween starts only in the previous one's OnComplete. Parts 1, 2 and 3 take one
          // second each, so the swap of parts 5 and 10 happens about three seconds in, and the end
          // comes one second later.
          sv.VehiclesParts[1].transform.DOLocalRotate(new Vector3(0, 42.3f, 0), 1).SetEase(Ease.Linear).OnComplete(delegate ()
            {
               sv.VehiclesParts[2].transform.DOLocalRotate(new Vector3(0, 0, 23.6f), 1).SetEase(Ease.Linear).OnComplete(delegate ()
                {
                    sv.VehiclesParts[3].transform.DOLocalRotate(new Vector3(0, 0, -3.5f), 1).SetEase(Ease.Linear).OnComplete(delegate ()
                    {
                        sv.VehiclesParts[5].SetActive(true);
                        sv.VehiclesParts[10].SetActive(false);
                        // Part 9 lowers alongside part 4's rotation, but only part 4's tween
                        // decides when the sequence ends.
                        sv.VehiclesParts[9].transform.DOLocalMoveY(-10.5f, 1).SetEase(Ease.Linear);
                        sv.VehiclesParts[4].transform.DOLocalRotate(new Vector3(0, 0, 40), 1).SetEase(Ease.Linear).OnComplete(delegate ()
                        {
                            sv.VehiclesParts[27].SetActive(true);
                            
                            for (int j = 0; j < gm.EXBtnControlls.Length; j++)
                            {
                                gm.EXBtnControlls[j].SetActive(true);
                            }
                            stop = false;

                            // The page is set before btnOpenBriefing is called, so the briefing
                            // opens on page 1.
                            MUI.currentPage = 1;
                            MUI.btnOpenBriefing();
                        });
                    }) ;
                });
            });
            }
            if (stage == 2)
            {
                ex.StateBody = 0;
                ex.StateArm = 0;
                ex.StateLBow = 0;
                ex.StateHand = 0;
                stop = true;
                for (int j = 0; j < gm.EXBtnControlls.Length; j++)
                {
                    gm.EXBtnControlls[j].SetActive(false);
                }
                // Stage 2 hides this object completely: both its box collider and its renderer are
                // turned off.
                GetComponent<BoxCollider>().enabled = false;
                GetComponent<MeshRenderer>().enabled = false;
                // Part 2 is turned twice, to z -37.6 and later to z -14.65, around part 1's swing;
                // each step waits for the one before.
                sv.VehiclesParts[2].transform.DOLocalRotate(new Vector3(0, 0, -37.6f), 1).SetEase(Ease.Linear).OnComplete(delegate ()
                {
                    sv.VehiclesParts[1].transform.DOLocalRotate(new Vector3(0, 86.7f, 0), 1).SetEase(Ease.Linear).OnComplete(delegate ()
                    {
                        sv.VehiclesParts[2].transform.DOLocalRotate(new Vector3(0, 0, -14.65f), 1).SetEase(Ease.Linear).OnComplete(delegate ()
                        {
                            sv.VehiclesParts[4].transform.DOLocalRotate(new Vector3(0, 0, -55f), 1).SetEase(Ease.Linear).OnComplete(delegate ()
                            {
                                sv.VehiclesParts[5].SetActive(false);
                                sv.VehiclesParts[6].SetActive(true);
                                StartCoroutine(this.lm.ObjectonOff(sv.VehiclesParts[6], false, 3));
                                sv.VehiclesParts[7].transform.DOLocalMoveY(1.29f, 1).SetEase(Ease.Linear).OnComplete(delegate ()
                                {
                                    // Part 8 flips to x 180, keeping its y and z, one second per
                                    // loop for three loops after a two-second delay. At the same
                                    // time part 7 lowers over five seconds, and only part 7's
                                    // tween gates what follows.
                                    sv.VehiclesParts[8].transform.DOLocalRotate(new Vector3(180, sv.VehiclesParts[8].transform.localEulerAngles.y, sv.VehiclesParts[8].transform.localEulerAngles.z), 1).SetEase(Ease.Linear).SetLoops(3).SetDelay(2);
                                   sv.VehiclesParts[7].transform.DOLocalMoveY(-0.54f, 5).SetDelay(2).SetEase(Ease.Linear).OnComplete(delegate ()
                                    {
                                        // Alpha is snapped to zero before the overlay is enabled,
                                        // so the one-second fade to black starts from transparent.
                                        // The camera and vehicle switch below happens only once
                                        // the screen is fully black.
                                        gm.BlackScreen.DOFade(0, 0);
                                        gm.BlackScreen.gameObject.SetActive(true);
                                        gm.BlackScreen.DOFade(1, 1).OnComplete(delegate ()
                                       {

                                           gm.RCCcamera.SetActive(true);
                                           sv.VehiclesParts[11].SetActive(false);
                               sv.VehiclesParts[12].SetActive(true);
                               sc.SwitchVehicle();
                                for (int j = 0; j < gm.EXBtnControlls.Length; j++)
                                {
                                    gm.EXBtnControlls[j].SetActive(false);
                                }
                                for (int i = 0; i < gm.RCCbtn.Length; i++)
                                {
                                    gm.RCCbtn[i].GetComponent<Image>().enabled = true;

                                }
                                lm.playervehicles[5].Vehicles[0].SetActive(false);
                                // Buttons 2 and 3 are hidden after the loop enables every button,
                                // and button 1 moves to where button 3 was.
                                gm.RCCbtn[3].GetComponent<Image>().enabled = false;
                                gm.RCCbtn[2].GetComponent<Image>().enabled = false;
                                gm.RCCbtn[1].transform.position = gm.RCCbtn[3].transform.position;
                                // The fade back waits one second, then lasts one second. Only
                                // after it ends is the overlay disabled and briefing page 2
                                // opened.
                                gm.BlackScreen.DOFade(0, 1).SetDelay(1).OnComplete(delegate ()
                                {

                                    gm.BlackScreen.gameObject.SetActive(false);
                                    MUI.currentPage = 2;
                                    MUI.btnOpenBriefing();
                                });
                            });
                                    });
                                });
                            });
                        });
                    });
                });
            }
          
        }
    }
    void Lateget()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }
    public void waterdrop()
    {
        sv.VehiclesParts[15].SetActive(false);
        sv.VehiclesParts[14].SetActive(true);

        StartCoroutine(lm.ObjectonOff(sv.VehiclesParts[14], false, 5));
        // nextProcess follows eight seconds after this call.
        Invoke("nextProcess",8);


    }
    void nextProcess()
    {
        sv.VehiclesParts[26].SetActive(false);
        sv.VehiclesParts[24].SetActive(true); 
        sv.VehiclesParts[25].SetActive(true);
        sv.VehiclesParts[13].transform.DOLocalRotate(new Vector3(0, 0, 0), 1).SetEase(Ease.Linear);
        // Removing every constraint lets physics move part 16 freely from now on.
        sv.VehiclesParts[16].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None; 
        gm.BlackScreen.DOFade(0, 0);
        gm.BlackScreen.gameObject.SetActive(true);
        // The vehicle swap below happens while the screen is black. The second vehicle of slot 5
        // is shown, and the RCC camera is pointed at it through SetPlayerCar.
        gm.BlackScreen.DOFade(1, 1).OnComplete(delegate ()
        {
            sv.VehiclesParts[28].SetActive(false);
            lm.playervehicles[5].Vehicles[1].SetActive(true);
            gm.RCCcamera.SetActive(true);
            sv.VehiclesParts[12].SetActive(true);
            gm.RCCcamera.SetActive(true);
            gm.freeLookCamera.SetActive(false);

            gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(lm.playervehicles[5].Vehicles[1]);
            StartCoroutine(lm.RCCcameraSetting(12,8,0));
            StartCoroutine(lm.VehicleWeight(2500f, .5f, lm.playervehicles[5].Vehicles[1], 0));

            for (int i = 0; i < gm.RCCbtn.Length; i++)
            {
                gm.RCCbtn[i].GetComponent<Image>().enabled = true;

            }

            // Button 1 is moved to the position of gm.v3 after all RCC buttons are enabled.
            gm.RCCbtn[1].transform.position = gm.v3.transform.position;

            gm.BlackScreen.DOFade(0, 1).SetDelay(1).OnComplete(delegate ()
            {
              gm.BlackScreen.gameObject.SetActive(false);
                  MUI.currentPage = 4;
                 MUI.btnOpenBriefing();
            });
        });
    }
    public void concfill()
    {
        sv.VehiclesParts[23].SetActive(false);
        sv.VehiclesParts[19].SetActive(true);
        sv.VehiclesParts[20].SetActive(true);
        sv.VehiclesParts[21].SetActive(true);


        StartCoroutine(lm.ObjectonOff(sv.VehiclesParts[19], false, 8));
        StartCoroutine(lm.ObjectonOff(sv.VehiclesParts[20], false, 8));
        StartCoroutine(lm.ObjectonOff(sv.VehiclesParts[21], false, 8));

        // Part 22 starts half a second in and moves for eight seconds, so it finishes about 8.5
        // seconds after concfill. LevelComplete comes three seconds after that, about 11.5 seconds
        // in all.
        sv.VehiclesParts[22].transform.DOLocalMoveY(-6.42f, 8).SetDelay(.5f).SetEase(Ease.Linear).OnComplete(delegate ()
        {
            Invoke("latelevelcomplete", 3);



        });
    }
    void latelevelcomplete()
    {
        gm.LevelComplete();
    }
}
