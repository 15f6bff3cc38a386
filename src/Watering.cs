/*
 * Counts watering targets as they enter this trigger, grows each target's grandchild to height,
 * shows the percent done, and completes the level after total hits.
 */
using UnityEngine;
using DG.Tweening;

public class Watering : MonoBehaviour {

	public float height;
	int count = 0;
	public Vector3 v;
	public int total = 340;
	GameManager gm;

	void Start () {
		count =0;
		gm = FindObjectOfType<GameManager> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void OnTriggerEnter(Collider other)
	{
		print (other.gameObject.tag);
		if (other.gameObject.tag == "Watering") {
			other.gameObject.tag = "Un";
			GameObject grandchild = other.gameObject.transform.GetChild (0).gameObject.transform.GetChild (0).gameObject;
			other.gameObject.transform.GetChild (0).gameObject.GetComponent<MeshRenderer>().enabled = false;
			v = new Vector3 (v.x, height, v.z);
			grandchild.transform.DOScale (v, 1f).SetEase(Ease.Linear);	
			count++;
			// With total 340, 17 hits show 5%; the int cast floors, so 339 hits show 99%.
			float percent = ((float)count / (float)total) * 100f;
			gm.ProgressText.DOText ((int)percent + "%", 0f).SetEase(Ease.Linear);
			if (count > total - 1) {
				gm.FC = 'W';
				gm.LevelComplete ();
			}
		}
	}
}
