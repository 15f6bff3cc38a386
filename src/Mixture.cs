/*
 * Controls a mixer vehicle: tilting one part up or down, rotating the drum, and the level 6 flow
 * that hands control on and completes the level. Tilting can come from the MixerUp and MixerDown
 * buttons or from the "MiserUp&Down" axis read in Update, and both paths do the same work. The
 * scene references are looked up two seconds after Start, so these methods must not run before
 * then. Rotate starts a timed chain: particles stop after 3 s, the plate rises at 5 s and the
 * level completes 3 s after that.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityStandardAssets.Cameras;

public class Mixture : MonoBehaviour
{
    public GameObject mixture;
    public GameObject mixterPart;
    bool moveRight = false;
    [Header("Mixture Controlls")]
    public float speed = 10;
    bool rotate = false;
    bool allow = false;
    SwitchVehicle sv;
    LevelManager lm;
    GameManager gm;
    MixerHoleFillerClass MC;
    public GameObject MixerParticle;
    MissionUI MUI;
    /// <summary>
    /// Axis value from the previous frame. Update compares against it so each threshold crossing
    /// acts once.
    /// </summary>
    float lastAxis;

    void Start()
    {
        // The two-second delay gives the other managers time to exist before they are looked up.
        Invoke("LateGet",2);
    }

    

    public void MixerUp()
    {
        mixterPart.transform.DOLocalRotate(new Vector3(90, 0, 0), 2, RotateMode.Fast);
        // On level 6, raising the part hides its button, opens briefing page 1 and, 2 s later,
        // hands the camera to another vehicle.
        if(Preferences.Instance.Level == 6)
        {
            gm.mixerBtns[0].SetActive(false);
            Invoke("Level6Switching", 2f);
            gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
            for (int i = 0; i < gm.RCCbtn.Length; i++)
            {
                gm.RCCbtn[i].GetComponent<UnityEngine.UI.Image>().enabled = true;
            }

            MUI.currentPage = 1;
            MUI.btnOpenBriefing();
        }
        gm.LiftPlaySound();


    }

    public void MixerDown()
    {
        mixterPart.transform.DOLocalRotate(new Vector3(0, 0, 0), 2, RotateMode.Fast);
        // The part swap and briefing page 3 happen only once the hole filler's flag is set.
        if(MC.SpeacialCheck)
        {
            sv.VehiclesParts[0].SetActive(false);
            sv.VehiclesParts[1].SetActive(true);

            MUI.currentPage = 3;
            MUI.btnOpenBriefing();
            
            
        }
        gm.LiftPlaySound();
    }



    void Update()
    {
            if (allow)
            {
                // allow is set only by Rotate. While it is true, this line runs every frame.
                mixture.transform.DOPunchRotation(new Vector3(10,0,0), 0.1f, 10, 1).SetLoops(-1);
            }
            // Each branch runs once when the axis passes ±0.9, as a button press would, not again
            // every frame while it is held.
            if (ControlFreak2.CF2Input.GetAxis("MiserUp&Down") > 0.9 && lastAxis <= 0.9)
            {
                mixterPart.transform.DOLocalRotate(new Vector3(90, 0, 0), 2, RotateMode.Fast);

                if (Preferences.Instance.Level == 6)
                {
                    gm.mixerBtns[0].SetActive(false);
                    Invoke("Level6Switching", 2f);
                    gm.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20f;
                    for (int i = 0; i < gm.RCCbtn.Length; i++)
                    {
                        gm.RCCbtn[i].GetComponent<UnityEngine.UI.Image>().enabled = true;
                    }
                    MUI.currentPage = 1;
                    MUI.btnOpenBriefing();
                }


            }
            if (ControlFreak2.CF2Input.GetAxis("MiserUp&Down") < -0.9 && lastAxis >= -0.9)
            {
                mixterPart.transform.DOLocalRotate(new Vector3(0, 0, 0), 2, RotateMode.Fast);
                if (MC.SpeacialCheck)
                {
                    sv.VehiclesParts[0].SetActive(false);
                    sv.VehiclesParts[1].SetActive(true);
                    MUI.currentPage = 3;
                    MUI.btnOpenBriefing();
                }
            }
            // Example: if the axis reads 0.5 and then 0.95, the raise branch fires on the second
            // frame. On the third frame lastAxis is already 0.95, so it does not fire again.
            lastAxis = ControlFreak2.CF2Input.GetAxis("MiserUp&Down");
    }
    /// <summary>
    /// rotate is never cleared, so only the first call starts the sequence. Later calls take the
    /// second branch, which sets allow false and sets the drum rotation.
    /// </summary>
    public void Rotate()
    {
            if (!rotate)
            {
                allow = true;
                rotate = true;
                gm.MixerRotatePart.transform.DOLocalRotate(new Vector3(-180, -90, 180), 0, RotateMode.Fast).SetLoops(-1);
                Invoke("Level6LatePlateUp", 5);
                MixerParticle.SetActive(true);
                StartCoroutine(LateOFFOn(MixerParticle, false, 3));
                sv.VehiclesParts[8].transform.DOLocalMoveY(0.68f, 2, false);
            // Freezes every position and rotation axis of the level 6 vehicle so physics does not
            // move it while the drum turns.
            lm.playervehicles[5].Vehicles[1].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            }
            else
            {
                allow = false;
                rotate = true;
                gm.MixerRotatePart.transform.DOLocalRotate(new Vector3(0, -90, 180), 0, RotateMode.Fast).SetLoops(-1);
            }
    }
    /// <summary>
    /// These fields stay null until this runs, and the methods above use them without checks.
    /// </summary>
    void LateGet()
    {
        sv = FindObjectOfType<SwitchVehicle>();
        lm = FindObjectOfType<LevelManager>();
        gm = FindObjectOfType<GameManager>();
        MC = FindObjectOfType<MixerHoleFillerClass>();
        MUI = FindObjectOfType<MissionUI>();
    }

    /// <summary>
    /// Points the free-look camera at the first level 6 vehicle, switches off driving on the
    /// second, and shows the extra control buttons.
    /// </summary>
    void Level6Switching()
    {
        gm.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(lm.playervehicles[5].Vehicles[0].transform);

        lm.playervehicles[5].Vehicles[1].GetComponent<RCC_CarControllerV3>().enabled = false;
        for (int i = 0; i < gm.RCCbtn.Length; i++)
        {
            gm.RCCbtn[i].GetComponent<UnityEngine.UI.Image>().enabled = true;
        }
        for(int i = 0; i < gm.EXBtnControlls.Length; i++)
        {
            gm.EXBtnControlls[i].SetActive(true);
        }

    }
    /// <summary>
    /// Runs 5 s after Rotate: lifts part 8 to local y 1.55 over 2 s, hides two parts and completes
    /// the level 3 s later.
    /// </summary>
    void Level6LatePlateUp()
    {
        sv.VehiclesParts[8].transform.DOLocalMoveY(1.55f, 2, false);
        sv.VehiclesParts[6].SetActive(false);
        sv.VehiclesParts[2].SetActive(false);
        Invoke("LateLevelCOmpleteUp", 3f);
    }

    void LateLevelCOmpleteUp()
    {
        gm.LevelComplete();
    }

    /// <summary>
    /// Waits the given seconds, then sets the object active or inactive.
    /// </summary>
    IEnumerator LateOFFOn(GameObject obj, bool value, float time)
    {
        yield return new WaitForSeconds(time);

        obj.SetActive(value);
    }
}
