/*
 * Runs a scripted animation of the obj array when animation is called. Two tween chains start
 * together and play for 9 s. At the end, SwitchControl switches vehicle, some objects are hidden
 * or shown, obj 11 is destroyed and briefing page 1 opens. obj needs at least 13 entries.
 */
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class animationScript : MonoBehaviour {

	public GameObject[] obj;
	SwitchControl sc;
	SwitchVehicle sv;
	MissionUI MUI;
	// Use this for initialization
	void Start () {
		sc = FindObjectOfType<SwitchControl> ();
		MUI = FindObjectOfType<MissionUI> ();
		Invoke ("lateget", 1f);
	}
	void lateget(){
		sv = FindObjectOfType<SwitchVehicle> ();
	}
	// Update is called once per frame
	void Update () {

	}
	public void animation()
	{
		// sv is found 1 s after Start by lateget.
		sv.VehiclesParts [4].SetActive (false);
		obj [0].transform.DOLocalMoveZ (-1.8f, 3f).OnComplete (() => 
			{
						// At 3 s this chain turns obj 4 to -34.2 while the other turns obj 5 to
						// 36.76. At 6 s they swap: obj 5 goes to 90 here and obj 4 to -90 there.
						obj[2].transform.DOLocalRotate(new Vector3(22f,0f,0f),3f).OnComplete(()=>
					{
						obj[5].transform.DOLocalRotate(new Vector3(90f,0f,0f),3f).SetEase (Ease.Linear).OnComplete(()=>
							{
								// Runs at 9 s, when obj 5's turn finishes, ending the sequence.
								sc.SwitchVehicle();
								obj [8].SetActive (false);
								obj [9].SetActive (false);
								obj [10].SetActive (false);
								obj [12].SetActive (true);
								MUI.currentPage = 1;
								MUI.btnOpenBriefing ();
								Destroy(obj[11]);
							}).SetEase (Ease.Linear);
						obj[6].transform.DOLocalRotate(new Vector3(6f,48f,0f),4f).SetEase (Ease.Linear);
					}).SetEase (Ease.Linear);	
				
			
				obj[4].transform.DOLocalRotate(new Vector3(-34.2f,0f,0f),3f).SetEase (Ease.Linear);
			}).SetEase (Ease.Linear);
		obj [1].transform.DOLocalMoveZ (-1.8f, 3f).OnComplete (() => 
			{
				obj[3].transform.DOLocalRotate(new Vector3(22f,0f,0f),3f).OnComplete(()=>
					{
						obj[4].transform.DOLocalRotate(new Vector3(-90f,0f,0f),3f).SetEase (Ease.Linear);
						obj[7].transform.DOLocalRotate(new Vector3(6f,-38.755f,0f),3f).SetEase (Ease.Linear);
				}).SetEase (Ease.Linear);	

				obj[5].transform.DOLocalRotate(new Vector3(36.76f,0f,0f),3f).SetEase (Ease.Linear);
			}).SetEase (Ease.Linear);
	}
}
