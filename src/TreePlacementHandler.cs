/*
 * Loads trees onto a vehicle as each tree collider enters this trigger. Every "tree" collider is
 * retagged so it counts once. The next tree in trees then slides into place and is reparented
 * under the SwitchVehicle's part 2, taking its treesPick slot's pose. Each entry destroys the
 * current trigger and enables the next one. After the thirteenth tree, LateSwitch fades to black
 * and hands control to the first vehicle of farm level 4.
 */
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;
using UnityEngine.UI;

public class TreePlacementHandler : MonoBehaviour {

	public GameObject[] trees;
	public GameObject[] treesPick;
	public GameObject[] trrigers;

	bool STOP;
	SwitchVehicle sv;
	SwitchControl sc;
	LevelManager lm;
	GameManager gm;
	MissionUI MUI;
	static int count = 0;
	// Use this for initialization
	void Start () {
		// count is static and outlives this object, so Start zeroes it.
		count = 0;
		sc = FindObjectOfType<SwitchControl> ();
		lm = FindObjectOfType<LevelManager> ();
		gm = FindObjectOfType<GameManager> ();
		MUI = FindObjectOfType<MissionUI> ();
		// sv is looked up 2 s later by LateGet; the tween callbacks below read sv.
		Invoke ("LateGet", 2f);
	}

	// Update is called once per frame
	void Update () {

	}
	void LateGet()
	{
		sv = FindObjectOfType<SwitchVehicle> ();
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "tree") {
			STOP = true;
			other.tag = "Un";
			Debug.Log ("count+" + count);
			// Zero-duration tweens put the tree at its local start point at once, before the timed
			// moves.
			trees [count].transform.DOLocalMoveY (1.76f, 0f);
			trees [count].transform.DOLocalMoveX (-1.55f, 0f);

			// The callbacks run about 0.4 s later, so they keep this tree's index; count moves on at
			// once, after the checks below.
			int index = count;
			trees [index].transform.DOLocalMoveZ (2.23f, 0.2f).OnComplete (() => {
				trees [index].transform.DOLocalMoveX (-3.53f, 0.2f).OnComplete (() => {
					// SetParent keeps the world pose, so the local tweens carry the tree from
					// where it stands into its treesPick slot, about 0.4 s after entry.
					trees [index].transform.parent = null;
				trees [index].transform.SetParent (sv.VehiclesParts [2].transform);
				trees[index].transform.DOLocalMove(treesPick[index].transform.localPosition,0.2f);
				trees[index].transform.DOLocalRotate(treesPick[index].transform.localEulerAngles,0.2f);
				trees[index].transform.DOScale(treesPick[index].transform.lossyScale,0.2f);
				});
			});
			// This fires for the tree that enters after 12 earlier ones.
			if (count >= 12) {
				Invoke ("LateSwitch", 1f);
			}
			Destroy(trrigers [count]);
			// Since count must be below 12, the highest trigger enabled is index 12, so trrigers
			// needs 13 entries.
			if (count < 12) {
				trrigers [count+1].SetActive (true);
			}
			count++;
		}
	}
	void LateSwitch()
	{
		// Alpha is reset to 0 before the object is shown, so the 1 s fade starts from clear.
		gm.BlackScreen.DOFade(0f,0f);
		gm.BlackScreen.gameObject.SetActive(true);
		gm.BlackScreen.DOFade(1f,1f).SetEase(Ease.Linear).OnComplete(()=>
			{
				// All of this runs at full black: the vehicle gets the RCC camera, its controller,
				// weight setup and arrow, and then the screen fades out over 1 s.
				lm.farmLevels[4].Levels[0].gameObject.SetActive(true);
				gm.RCCcamera.SetActive(true);
				gm.freeLookCamera.SetActive(false);
				gm.RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(lm.farmLevelsSV[4].Levels[0].vehicles[0]);
				gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16f;
				gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8f;
				lm.farmLevelsSV[4].Levels[0].vehicles[0].GetComponent<RCC_CarControllerV3>().enabled = true;
				StartCoroutine(lm.VehicleWeight(5500, 0.2f,lm.farmLevelsSV[4].Levels[0].vehicles[0],0f));
				lm.farmLevelsSV[4].Levels[0].arrow.SetActive (true);
				for (int i = 0; i < gm.RCCbtn.Length; i++) {
					gm.RCCbtn [i].GetComponent<Image> ().enabled = true;
				}
				lm.farmLevelsSV[4].Levels[0].VehiclesParts[5].SetActive(true);
				lm.farmLevelsSV[4].Levels[0].VehiclesParts[6].SetActive(true);
				gm.BlackScreen.DOFade(0f,1f).OnComplete(()=>
					{
						gm.BlackScreen.gameObject.SetActive(false);
						StartCoroutine(MUI.delayset(0,4,1f));
					});
			});
	}
}
