/*
 * Breaks bridge pieces tagged "Break" when they enter this trigger. Each piece is hidden, has its
 * children deactivated and is replaced by a BreakPrefab copy. The first two breaks swap vehicle
 * part 8 for 9 and then 9 for 10. After the third, Update hides part 10 and completes the level
 * after two seconds.
 */
using UnityEngine;

public class Breakbridge : MonoBehaviour
{
    public GameObject BreakPrefab;
    SwitchVehicle sv;
	GameManager gm;

	int count;
	void Start()
	{
		count = 0;
		Invoke("lateget",1);
		gm = FindObjectOfType<GameManager>();
	}

	void lateget()
	{
		sv = FindObjectOfType<SwitchVehicle>();
	}

	void Update()
	{
		// Runs once count passes 2; switching Update off keeps LevelComplete from being invoked
		// again on each frame.
		if (count > 2)
		{
			sv.VehiclesParts[10].SetActive(false);
			Invoke("latelevelCOmplete",2);
			enabled = false;
		}
	}
	private void OnTriggerEnter(Collider other)
	{
		print(other.tag + count);
		if (other.gameObject.tag == "Break")
		{

			// Retagging stops the same piece from counting again.
			other.gameObject.tag = "Un";

			// The copy is created under the piece so that zeroing its local pose aligns it with
			// the piece; unparenting keeps the world scale, which carries the parent's scale, so
			// the fixed scale is set again afterwards.
			GameObject g = Instantiate(BreakPrefab, other.transform.position, other.transform.rotation, other.transform) as GameObject;
			other.gameObject.GetComponent<MeshRenderer>().enabled = false;
			other.gameObject.GetComponent<BoxCollider>().enabled = false;
			g.transform.localPosition = new Vector3(0, 0, 0);
			g.transform.localEulerAngles = new Vector3(0, 0, 0);
			g.transform.localScale = new Vector3(1.453726f, 1.453726f, 1.83f);

			g.transform.parent = null;
			g.transform.localScale = new Vector3(1.453726f, 1.453726f, 1.83f);

			// count is read before the increment: 0 on the first break and 1 on the second; the
			// third break matches neither and only raises count to 3 for Update.
			if (count == 0)
			{
				
				sv.VehiclesParts[8].SetActive(false);
				sv.VehiclesParts[9].SetActive(true);
			}
			if (count == 1)
			{
				sv.VehiclesParts[9].SetActive(false);
				sv.VehiclesParts[10].SetActive(true);
			}

			count++;

			int t = other.transform.childCount;
			for (int i = 0; i < t; i++)
			{
				other.transform.GetChild(i).gameObject.SetActive(false);
			}
		
		}
	}

	void latelevelCOmplete()
	{
		gm.LevelComplete();
	}
}
