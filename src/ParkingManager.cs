/*
 * Acts as one parking spot. Once the public flags t0 and t1 are both true, Update runs a sequence
 * picked by Preferences.Instance.Level and, on levels 3, 7 and 10, by number, then tints its mesh
 * green and disables itself. The static inProcess is shared by every spot, so while one spot's
 * sequence holds it, the others return early from Update. The public methods animationStart,
 * playAnimation, btnforwater and fillWholeConcrete chain DOTween moves on SwitchVehicle parts and
 * finish with gm.LevelComplete through lateLevelComplate. sv, MUI and BI are found by lateget only
 * two seconds after Start, and both the sequences and the animations read sv and MUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class ParkingManager : MonoBehaviour
{
    public bool t1, t2, t3, t0, tFront, tBack;
    static bool twoParking = false;
    GameManager gm;
    SwitchVehicle sv;
    LevelManager lm;
    /// <summary>
    /// Selects the step on levels 3, 7 and 10; any value other than 1 or 2 runs neither step there
    /// but still ends with the green tint and self-disable.
    /// </summary>
    public int number = 1;
    MissionUI MUI;
    BridgeAI BI;
    SwitchControl sc;
    int level = 0;
    /// <summary>
    /// LateFil and animationStart use the first three entries, so the array needs at least three.
    /// </summary>
    public GameObject[] particles;

    // Use this for initialization
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        lm = FindObjectOfType<LevelManager>();
        sc = FindObjectOfType<SwitchControl>();
        // Every spot's Start resets the shared statics, so a newly loaded scene begins with
        // inProcess cleared even if an earlier sequence left it set.
        twoParking = false;
        inProcess = false;
        Invoke("lateget", 2f);
        level = Preferences.Instance.Level;
    }
    /// <summary>
    /// Raises part 4 to local Y 0.62 over six seconds, then turns off the three particles and
    /// completes the level one second later.
    /// </summary>
    void LateFil()
    {
        sv.VehiclesParts[4].transform.DOLocalMoveY(0.62f, 6f).OnComplete(() => {
            particles[0].SetActive(false);
            particles[1].SetActive(false);
            particles[2].SetActive(false);
            Invoke("lateLevelComplate", 1f);

        });
    }
    /// <summary>
    /// Hides part 5 and starts the particles half a second before LateFil, so the level completes
    /// about 0.5 + 6 + 1 = 7.5 seconds after this call.
    /// </summary>
    public void animationStart()
    {

        sv.VehiclesParts[5].SetActive(false);
        particles[0].SetActive(true);
        particles[1].SetActive(true);
        particles[2].SetActive(true);
        Invoke("LateFil", 0.5f);


    }
    void lateLevelComplate()
    {
        gm.LevelComplete();
    }
    /// <summary>
    /// Shows parts 3 and 4 while part 6 rises to local Y 3.6 over eight seconds, then hides them
    /// and completes the level seven seconds later, about 15 seconds in all.
    /// </summary>
    public void btnforwater()
    {
        sv.VehiclesParts[3].SetActive(true);
        sv.VehiclesParts[4].SetActive(true);
        sv.VehiclesParts[5].SetActive(false);

        sv.VehiclesParts[6].transform.DOLocalMoveY(3.6f, 8f).OnComplete(() => {

            sv.VehiclesParts[3].SetActive(false);
            sv.VehiclesParts[4].SetActive(false);
            Invoke("lateLevelComplate", 7f);
        });
    }
    /// <summary>
    /// Nested stages. Parts 16 and 17 rotate for two seconds; when 16 finishes, 14 and 15 rotate
    /// for two seconds; when 14 finishes, part 8 sinks and parts 18 and 19 rise over eight seconds;
    /// when 8 finishes, the level completes two seconds later, about 14 seconds in all.
    /// </summary>
    public void fillWholeConcrete()
    {
        sv.VehiclesParts[12].SetActive(false);
        sv.VehiclesParts[16].transform.DOLocalRotate(new Vector3(0, 90, -37), 2f).OnComplete(() => {

            sv.VehiclesParts[14].transform.DOLocalRotate(new Vector3(0, 0, 115), 2f).OnComplete(() => {

                sv.VehiclesParts[10].SetActive(true);
                sv.VehiclesParts[11].SetActive(true);

                sv.VehiclesParts[8].transform.DOLocalMoveY(-0.6f, 8f).OnComplete(() => {

                    sv.VehiclesParts[10].SetActive(false);
                    sv.VehiclesParts[11].SetActive(false);
                    Invoke("lateLevelComplate", 2f);
                });
                sv.VehiclesParts[18].transform.DOLocalMoveY(0.56f, 8f);
                sv.VehiclesParts[19].transform.DOLocalMoveY(0.56f, 8f);

            });
            sv.VehiclesParts[15].transform.DOLocalRotate(new Vector3(0, 0, 115), 2f);
        });
        sv.VehiclesParts[17].transform.DOLocalRotate(new Vector3(0, 90, -37), 2f);
    }
    // Update is called once per frame
    static bool inProcess = false;
    void Update()
    {
        if (inProcess)
        {
            return;
        }
        if (t0 && t1)
        {
            // Only some levels clear inProcess again, so that another spot can still fire; each
            // spot runs this block once (see its end).
            inProcess = true;
            if (Preferences.Instance.Level == 1)
            {
                // FreezeAll locks both position and rotation of the vehicle's Rigidbody, so it
                // stays on the spot.
                lm.playervehicles[0].Vehicles[0].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                sv.VehiclesParts[2].SetActive(false);
                Invoke("lateLevelComplate", 1f);
            }
            // Level 4 leaves the level completion and the release of inProcess to
            // CheckTimeToFinisheD, two seconds later.
            if (Preferences.Instance.Level == 4)
            {

                lm.playervehicles[3].Vehicles[0].GetComponent<Rigidbody>().constraints= RigidbodyConstraints.FreezeAll;
                StartCoroutine(CheckTimeToFinisheD());
            }

            if (Preferences.Instance.Level == 6)
            {
                lm.playervehicles[5].Vehicles[1].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                // Alpha is set to 0 at once, then the overlay fades to black over one second; the
                // camera and part swaps happen under full black.
                gm.BlackScreen.DOFade(0f, 0);
                gm.BlackScreen.gameObject.SetActive(true);
                gm.BlackScreen.DOFade(1f, 1f).OnComplete(() => {
                    gm.RCCcamera.SetActive(true);
                    gm.RCCcamera.SetActive(false);
                    gm.freeLookCamera.SetActive(true);
                   gm.freeLookCamera.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().SetTarget(sv.VehiclesParts[18].transform);
                    gm.freeLookCamera.GetComponent<UnityStandardAssets.Cameras.ProtectCameraFromWallClip>().closestDistance = 50;
                    gm.freeLookCamera.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().m_TiltMax = 90;

                    sv.VehiclesParts[23].SetActive(true);

                    sv.VehiclesParts[17].SetActive(true);
                    for (int i = 0; i < gm.RCCbtn.Length; i++)
                    {
                        gm.RCCbtn[i].GetComponent<UnityEngine.UI.Image>().enabled = false;
                    }
                    sv.VehiclesParts[12].SetActive(false);
                    lm.playervehicles[5].Vehicles[1].SetActive(false);
                    // The fade back starts after a one second hold, so the whole cut lasts about
                    // three seconds before briefing page 5 opens.
                    gm.BlackScreen.DOFade(0f, 1f).SetDelay(1f).OnComplete(() => {
                        gm.BlackScreen.gameObject.SetActive(false);
                        MUI.currentPage = 5;
                        MUI.btnOpenBriefing();

                    });
                });
            }
            if (Preferences.Instance.Level == 3)
            {
                Debug.Log("EnTer Enter");
                // Step 1 clears inProcess at its end so a spot with number 2 can fire later; step
                // 2 leaves it set.
                if (number == 1)
                {
                    MUI.currentPage = 1;
                    MUI.btnOpenBriefing();
                    sv.VehiclesParts[3].SetActive(true);
                    sv.VehiclesParts[9].SetActive(false);
                    lm.playervehicles[2].Vehicles[0].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

                    gm.RCCbtn[1].transform.position = gm.v3.transform.position;
                    for (int i = 0; i < gm.RCCbtn.Length; i++)
                    {
                        gm.RCCbtn[i].GetComponent<UnityEngine.UI.Image>().enabled = false;
                    }
                    inProcess = false;
                }
                if (number == 2)
                {
                    lm.playervehicles[2].Vehicles[0].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                    gm.BlackScreen.gameObject.SetActive(true);
                    // The overlay is made transparent at once, then faded to black over two
                    // seconds with a linear ease before the cameras change.
                    gm.BlackScreen.DOFade(0f, 0f);
                    gm.BlackScreen.DOFade(1f, 2f).SetEase(Ease.Linear).OnComplete(() => {
                        gm.freeLookCamera.SetActive(true);
                        gm.RCCcamera.SetActive(false);
                        gm.freeLookCamera.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().SetTarget(sv.VehiclesParts[13].transform);
                        gm.freeLookCamera.GetComponent<UnityStandardAssets.Cameras.ProtectCameraFromWallClip>().closestDistance = 40;

                        sv.VehiclesParts[7].SetActive(true);
                        sv.VehiclesParts[12].SetActive(true);
                        lm.playervehicles[2].Vehicles[0].SetActive(false);
                        gm.BlackScreen.gameObject.SetActive(true);
                        gm.BlackScreen.DOFade(1f, 0f);
                        gm.BlackScreen.DOFade(0f, 2f).SetEase(Ease.Linear).OnComplete(() => {


                            gm.BlackScreen.gameObject.SetActive(false);
                            MUI.currentPage = 3;
                            MUI.btnOpenBriefing();
                            sv.VehiclesParts[5].SetActive(false);
                            sv.VehiclesParts[6].SetActive(false);

                        });


                        // These images are hidden when the fade to black finishes, not when the
                        // fade out ends.
                        for (int i = 0; i < gm.RCCbtn.Length; i++)
                        {
                            gm.RCCbtn[i].GetComponent<UnityEngine.UI.Image>().enabled = false;
                        }
                    });

                }
            }
            // Level 8 has no number check, so any spot with both flags set runs it, and it leaves
            // inProcess set.
            if (Preferences.Instance.Level == 8)
            {
                MUI.currentPage = 2;
                MUI.btnOpenBriefing();
                lm.playervehicles[7].Vehicles[0].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                sv.VehiclesParts[1].SetActive(true);
                sv.VehiclesParts[2].SetActive(false);
                sv.VehiclesParts[0].SetActive(false);
                sv.VehiclesParts[3].SetActive(false);
                for (int i = 0; i < gm.RCCbtn.Length; i++)
                {
                    gm.RCCbtn[i].GetComponent<UnityEngine.UI.Image>().enabled = false;
                }
                sv.VehiclesParts[10].SetActive(true);
                gm.RCCcamera.SetActive(false);
                sv.VehiclesParts[11].SetActive(true);
                sv.VehiclesParts[12].SetActive(false);

            }
            if (Preferences.Instance.Level == 7)
            {
                Debug.Log("EnTer7");
                if (number == 1)
                {
                    for (int i = 0; i < gm.RCCbtn.Length; i++)
                    {
                        gm.RCCbtn[i].GetComponent<UnityEngine.UI.Image>().enabled = false;
                    }
                    gm.BlackScreen.gameObject.SetActive(true);
                    // The zero length fade puts the overlay at full black, and the swaps in its
                    // callback happen behind it.
                    gm.BlackScreen.DOFade(1f, 0f).SetEase(Ease.Linear).OnComplete(() => {
                        gm.RCCcamera.SetActive(false);
                        gm.freeLookCamera.SetActive(true);
                        lm.playervehicles[6].Vehicles[0].SetActive(false);
                        gm.freeLookCamera.GetComponent<UnityStandardAssets.Cameras.FreeLookCam>().SetTarget(sv.VehiclesParts[2].transform);
                        gm.BlackScreen.DOFade(0f, 2f).SetEase(Ease.Linear).OnComplete(() => {
                            gm.BlackScreen.gameObject.SetActive(false);
                        });
                        lm.playervehicles[6].Vehicles[1].SetActive(false);
                        sv.VehiclesParts[0].SetActive(false);
                        sv.VehiclesParts[1].SetActive(true);
                        sv.VehiclesParts[5].SetActive(true);
                        gm.freeLookCamera.GetComponent<UnityStandardAssets.Cameras.ProtectCameraFromWallClip>().closestDistance = 40;
                        MUI.btnCloseBriefing();

                        MUI.currentPage = 2;
                        MUI.btnOpenBriefing();
                    });

                    // inProcess is cleared here in Update, not inside the fade callback.
                    inProcess = false;
                }

            }
            else if (Preferences.Instance.Level == 9)
            {
                // Level 9 only freezes the vehicle; the tint and self-disable below still apply,
                // and inProcess stays set.
                lm.playervehicles[8].Vehicles[0].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            }
            if (Preferences.Instance.Level == 10)
            {
                Debug.Log("EnTer110");
                if (number == 1)
                {
                    lm.playervehicles[9].Vehicles[0].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                    gm.BlackScreen.gameObject.SetActive(true);
                    // The fade starts from the overlay's current alpha. When it reaches black, the
                    // vehicle is unfrozen and the overlay is switched off without fading back.
                    gm.BlackScreen.DOFade(1f, 2f).OnComplete(() => {

                        lm.playervehicles[9].Vehicles[0].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                        gm.BlackScreen.gameObject.SetActive(false);
                    });
                    MUI.currentPage = 1;
                    MUI.btnOpenBriefing();
                    sv.VehiclesParts[1].SetActive(false);
                    sv.VehiclesParts[2].SetActive(false);
                    sv.VehiclesParts[3].SetActive(false);
                    sv.VehiclesParts[4].SetActive(true);
                    sv.VehiclesParts[5].SetActive(true);
                    sv.VehiclesParts[6].SetActive(true);
                    sv.VehiclesParts[7].SetActive(true);
                    sv.VehiclesParts[8].SetActive(true);
                    for (int i = 0; i < gm.RCCbtn.Length; i++)
                    {
                        gm.RCCbtn[i].GetComponent<UnityEngine.UI.Image>().enabled = false;
                    }
                    inProcess = false;
                }
                
                
                if (number == 2)
                {
                    lm.playervehicles[9].Vehicles[0].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                    // The coroutine keeps running after this spot disables itself and clears
                    // inProcess again after LevelComplete.
                    StartCoroutine(CheckTimeToFinisheD());
                    inProcess = false;
                }
            }
            // Renderer.material gives this renderer its own material instance, so only this spot
            // turns green; gm.ParkRenderer ends up pointing at the last spot that finished.
            gm.ParkRenderer = GetComponent<MeshRenderer>();
            gm.ParkRenderer.material.color = Color.green;
            // A spot runs its sequence once: Update stops here, while its Invokes and coroutines go on.
            enabled = false;
        }
    }
    /// <summary>
    /// Waits two seconds, completes the level, then clears the shared inProcess so other spots are
    /// no longer blocked.
    /// </summary>
    IEnumerator CheckTimeToFinisheD()
    {
        yield return new WaitForSeconds(2f);
        gm.LevelComplete();
        inProcess = false;
    }


    void lateget()
    {
        sv = FindObjectOfType<SwitchVehicle>();
        MUI = FindObjectOfType<MissionUI>();
        BI = FindObjectOfType<BridgeAI>();
    }
    private void LateOPenBrief()
    {
        MUI.btnOpenBriefing();
    }
    /// <summary>
    /// Runs LateFil after three seconds without starting the particles, so the level completes
    /// about ten seconds after this call.
    /// </summary>
    public void playAnimation()
    {
        Invoke("LateFil", 3f);
    }
}
