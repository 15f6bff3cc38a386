/*
 * Moves a lift and its movable part with DOTween. When any collider enters its trigger, it hands
 * the view from the RCC camera to a free-look camera aimed at the first vehicle of player vehicle
 * set 7 and opens the mission briefing. GameManager and LevelManager are found in Start, the rest
 * two seconds later in Lateget, so the trigger handler assumes that delay has passed.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;
using DG.Tweening;

public class LiftScript : MonoBehaviour
{
    public GameObject FakeFortlifter;
    LevelManager lm;
    GameManager GM;
    SwitchVehicle SV;
    SwitchControl SC;
    MissionUI MUI;
    /// <summary>
    /// Toggle state for LiftUPDown only: false means the next call raises the lift. LiftUp and
    /// LiftDown leave it unchanged, so after them a toggle can repeat the last move.
    /// </summary>
    bool LIftbool;
    bool partbool;

    public GameObject FortLiftPart;

    // Start is called before the first frame update
    void Start()
    {
        lm = FindObjectOfType<LevelManager>();
        GM = FindObjectOfType<GameManager>();
        Invoke("Lateget", 2);

        LIftbool = false;
        partbool = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// No tag check, so any collider entering fires the camera handover.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("Reached");
        SV.VehiclesParts[4].SetActive(false);
        SV.VehiclesParts[5].SetActive(false);
        GM.RCCcamera.SetActive(false);
        GM.freeLookCamera.SetActive(true);
        GM.freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = 20;
        GM.freeLookCamera.GetComponent<FreeLookCam>().SetTarget(lm.playervehicles[7].Vehicles[0].transform);
        lm.playervehicles[7].Vehicles[0].GetComponent<Rigidbody>().drag = 1;
        GM.lift.SetActive(true);
        // Page is set before opening so the briefing shows page 1.
        MUI.currentPage = 1;
        MUI.btnOpenBriefing();

    }

    void Lateget()
    {
        SV = FindObjectOfType<SwitchVehicle>();
        SC = FindObjectOfType<SwitchControl>();
        MUI = FindObjectOfType<MissionUI>();
    }

    public void LiftUPDown()
    {

        if (!LIftbool)
        {
            // Each move takes 5 seconds between the low stop at 0.5 and the high stop at 7.75
            // local y, and plays no sound, unlike LiftUp and LiftDown.
            transform.DOLocalMoveY(7.75f, 5);
            LIftbool = true;

        }
        else
        {
            transform.DOLocalMoveY(0.5f, 5);
            LIftbool = false;
        }
    }
    public void LiftUp()
    {
        transform.DOLocalMoveY(7.75f, 5);
        GM.LiftPlaySound();

    }
    public void LiftDown()
    {
        transform.DOLocalMoveY(0.5f, 5);
        GM.LiftPlaySound();

    }
    /// <summary>
    /// Toggles the part between 2.6 and 0.2244507 local y over 2 seconds, tracked by partbool and
    /// silent, unlike liftPartUp and liftPartDown.
    /// </summary>
    public void LifpartUPDOWN()
    {

        if (!partbool)
        {
            FortLiftPart.transform.DOLocalMoveY(2.6f, 2);
            partbool = true;

        }
        else
        {
            FortLiftPart.transform.DOLocalMoveY(0.2244507f, 2);
            partbool = false;
        }
    }
    public void liftPartUp()
    {
        FortLiftPart.transform.DOLocalMoveY(2.6f, 2);
        GM.LiftPlaySound();
    }
    public void liftPartDown()
    {
        FortLiftPart.transform.DOLocalMoveY(0.2244507f, 2);
        GM.LiftPlaySound();
    }
}
