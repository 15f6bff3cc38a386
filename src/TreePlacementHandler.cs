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
	/// <summary>
	/// This is static, so it is shared by every instance and reset whenever one starts.
	/// </summary>
	static int count = 0;
	// Use this for initialization
	void Start () {
		count = 0;
		sc = FindObjectOfType<SwitchControl> ();
		lm = FindObjectOfType<LevelManager> ();
		gm = FindObjectOfType<GameManager> ();
		MUI = FindObjectOfType<MissionUI> ();
		// sv is only looked up after 2 s, and the tween callbacks below use it.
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
			// Retagging stops the same tree from being counted again.
			other.tag = "Un";
			Debug.Log ("count+" + count);
			// Zero-duration tweens snap the tree into place at once.
			trees [count].transform.DOLocalMoveY (1.76f, 0f);
			trees [count].transform.DOLocalMoveX (-1.55f, 0f);

			// The callbacks read count when they run, about 0.4 s later. The checks below run now,
			// with count still holding this tree's index.
			trees [count].transform.DOLocalMoveZ (2.23f, 0.2f).OnComplete (() => {
				trees [count].transform.DOLocalMoveX (-3.53f, 0.2f).OnComplete (() => {
					trees [count].transform.parent = null;
				// The pick pose is read as local values, so it is applied in the space of vehicle
				// part 2.
				trees [count].transform.SetParent (sv.VehiclesParts [2].transform);
				trees[count].transform.DOLocalMove(treesPick[count].transform.localPosition,0.2f);
				trees[count].transform.DOLocalRotate(treesPick[count].transform.localEulerAngles,0.2f);
				trees[count].transform.DOScale(treesPick[count].transform.lossyScale,0.2f);
					count++;
				});
			});
			// This fires only after 12 earlier trees have finished their callbacks.
			if (count >= 12) {
				Invoke ("LateSwitch", 1f);
			}
			Destroy(trrigers [count]);
			// For tree 0, this destroys trigger 0 and enables trigger 1.
			if (count < 12) {
				trrigers [count+1].SetActive (true);
			}
		}
	}
	void LateSwitch()
	{
		// Alpha is set to 0 before the screen is shown, so the fade starts from clear.
		gm.BlackScreen.DOFade(0f,0f);
		gm.BlackScreen.gameObject.SetActive(true);
		gm.BlackScreen.DOFade(1f,1f).SetEase(Ease.Linear).OnComplete(()=>
			{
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
