/*
 * Sets up a staged vehicle sequence: Start hands the vehicles array to SwitchControl and caches
 * the level and the scene's LevelManager, GameManager and MissionUI, while Update keeps the arrow
 * aimed at the direction object. FILL hides part 3 and starts fillconcrete, which animates parts
 * 1, 2 and 0. Behind a black-screen fade, it then releases a LevelManager vehicle, points the RCC
 * camera at it and reopens the mission briefing. The parts are used by index (0, 1, 2, 3, 5, 6,
 * 13), so VehiclesParts needs at least 14 entries for FILL.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public class SwitchVehicle : MonoBehaviour {

    public GameObject[] vehicles;
    public GameObject[] VehiclesParts;
    public SwitchControl switchControlls;
    public GameObject arm;
	public GameObject particle;
	public GameObject direction;

	public GameObject arrow;
	int level;
	LevelManager lm;
	GameManager gm;
	MissionUI MUI;
	public GameObject[] placingAnimation;
	public GameObject[] PickAnimation;
	public GameObject[] placingWalls;
	public GameObject[] picks;


	// Use this for initialization
	void Start () {
       // The size is set before the array itself is passed; lateStart repeats the same pair of
       // calls.
       switchControlls.GetComponent<SwitchControl>().setArrayVehiclesSize(vehicles.Length);
        switchControlls.GetComponent<SwitchControl>().setArrayVehicles(vehicles);
        Debug.Log(vehicles.Length);
		level = Preferences.Instance.Level;
		lm = FindObjectOfType<LevelManager> ();
		gm = FindObjectOfType<GameManager> ();
		MUI = FindObjectOfType<MissionUI> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame, so the arrow keeps facing the direction object even while either one
		// moves.
		arrow.transform.LookAt (direction.transform);
	}
   IEnumerator lateStart()
    {
        yield return new WaitForSeconds(0.001f);
        switchControlls.GetComponent<SwitchControl>().setArrayVehiclesSize(vehicles.Length);
        switchControlls.GetComponent<SwitchControl>().setArrayVehicles(vehicles);
        Debug.Log("late switched");


    }

	public void Level4()
	{
		if (level==4) 
		{
		}
	}
	/// <summary>
	/// Waits time seconds, then aims obj's LookatTarget at obj2.
	/// </summary>
	IEnumerator LateArrow (GameObject obj,GameObject obj2,float time)
	{
		yield return new WaitForSeconds (time);
		obj.GetComponent<LookatTarget> ().SetTarget (obj2.transform);
	}

	public void level8Camera()
	{
		// Keeps only the local yaw of part 5 and zeroes pitch and roll, e.g. (12, 90, 5) becomes
		// (0, 90, 0).
		VehiclesParts [5].transform.localEulerAngles = new Vector3 (0, VehiclesParts [5].transform.localEulerAngles.y, 0);
	}
	public void FILL()
	{
		VehiclesParts [3].SetActive (false);
		StartCoroutine (fillconcrete ());
	}
	public IEnumerator fillconcrete()
	{
		yield return new WaitForSeconds (0f);
		// The coroutine never waits for tweens. Part 1 rises over 20 s while the rest goes on, and
		// part 2 appears at 1 s. Part 0's 6 s move runs from 2 s to 8 s, and the screen is black
		// by 9 s.
		VehiclesParts [1].transform.DOLocalMoveY (8f, 20);
		yield return new WaitForSeconds (1f);
		VehiclesParts [2].SetActive (true);
		yield return new WaitForSeconds (1f);

		VehiclesParts [0].transform.DOLocalMoveY (1.8f, 6).SetEase(Ease.Linear).OnComplete (()=>
			{
				gm.BlackScreen.gameObject.SetActive(true);
				gm.BlackScreen.DOFade(1f,1f).SetEase(Ease.Linear).OnComplete(()=>
					{
						gm.BlackScreen.DOFade(0f,2f).SetEase(Ease.Linear).OnComplete(()=>
							{
								gm.BlackScreen.gameObject.SetActive(false);
							});
						new WaitForSeconds(.5f);
						// These swaps happen at full black, as the 2 s fade back out begins.
						VehiclesParts[2].SetActive(false);
						VehiclesParts[5].SetActive(true);
						VehiclesParts[6].SetActive(true);
						// Clears every constraint so the vehicle can move; the RCC camera is then
						// set to follow this same vehicle.
						lm.playervehicles[2].Vehicles[0].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
						gm.freeLookCamera.SetActive(true);
						gm.RCCcamera.SetActive(true);
			gm.RCCcamera.GetComponent <RCC_Camera> ().SetPlayerCar (lm.playervehicles [2].Vehicles [0]);
						StartCoroutine(lm.RCCcameraSetting(16f,10f,0f));
						MUI.currentPage = 2;
							MUI.btnOpenBriefing ();
							for (int i = 0; i < gm.RCCbtn.Length; i++) {
								gm.RCCbtn [i].GetComponent<Image> ().enabled = true;
							}
							gm.freeLookCamera.GetComponent<FreeLookCam> ().SetTarget (VehiclesParts[13].transform);
							// The free-look camera is shown, aimed at part 13, and switched off 2
							// s later by lateONoff.
							StartCoroutine (lateONoff (gm.freeLookCamera, false,2f));
					});
			});
	}
	IEnumerator lateONoff (GameObject obj, bool value,float time)
	{
		yield return new WaitForSeconds (time);
		obj.SetActive (value);
	}
}
