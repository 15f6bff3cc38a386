/*
 * Runs level-specific effects when something enters this trigger. On level 12 it hides the
 * player's vehicle behind a fake car, raises Lift2, then puts the real vehicle back at a spawn
 * point and returns to the RCC camera. On level 11 it sets the mass of a vehicle's Rigidbody
 * instead. The SwitchVehicle reference is looked up two seconds after Start, and the level 12 path
 * needs it.
 */
using DG.Tweening;
using UnityEngine;

public class PlazaCameraView : MonoBehaviour
{
    private GameManager gm;
    public GameObject Lift2;
    public GameObject FakeCar;
    public GameObject FakeCollider;
    public GameObject liftCamera;

    private LevelManager lm;
    private SwitchControl sc;
    private SwitchVehicle sv;
    bool lifting;
    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<GameManager>();

        lm = FindObjectOfType<LevelManager>();
        sc = FindObjectOfType<SwitchControl>();
        // sv is set only in LateGet, two seconds from now; both level 12 methods read
        // sv.VehiclesParts.
        Invoke("LateGet", 2);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        // The lift runs once, however many colliders enter.
        if (Preferences.Instance.Level == 12 && !lifting)
        {
            lifting = true;
            Invoke("LateLevel12", 2);
            sv.VehiclesParts[3].SetActive(false);
        }
        else if(Preferences.Instance.Level == 11)
        {

            // Each entry on level 11 sets the mass of the first vehicle in slot 10 to 1500,
            // whatever collider entered.
            lm.playervehicles[10].Vehicles[0].GetComponent<Rigidbody>().mass = 1500;

        }
    }
    void LateLevel12()
    {
        FakeCollider.SetActive(true);

        FakeCar.SetActive(true);
        liftCamera.SetActive(true);
        lm.playervehicles[11].Vehicles[0].SetActive(false);
        sv.VehiclesParts[5].SetActive(false);
        // Lift2 rises to local y 10.31 over five seconds. Only in OnComplete is the real vehicle
        // shown again and placed at the position and rotation of the second spawn in slot 11, so
        // the swap waits for the move to end.
        Lift2.transform.DOLocalMoveY(10.31f, 5f).OnComplete(delegate ()
        {
            FakeCar.SetActive(false);
            lm.playervehicles[11].Vehicles[0].SetActive(true);
            lm.playervehicles[11].Vehicles[0].transform.position = lm.playerSpawns[11].VehiclesSpawns[1].transform.position;
            lm.playervehicles[11].Vehicles[0].transform.rotation = lm.playerSpawns[11].VehiclesSpawns[1].transform.rotation;
            Debug.Log("gm.RCCcamera");
            // Hands the view from the lift camera back to the RCC camera, with the free-look
            // camera turned off.
            gm.RCCcamera.SetActive(true);
            gm.freeLookCamera.SetActive(false);
            FakeCar.SetActive(false);
            liftCamera.SetActive(false);
            sv.VehiclesParts[3].SetActive(false);
            sv.VehiclesParts[6].SetActive(false);
            Debug.Log("gm.RCCcamera");



        });
    }
    void LateGet()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }
}
