/*
 * Sets one of four occupancy flags on the scene's ParkingManager while a vehicle, trailer, player
 * or front/back trigger collider stays inside, and clears that flag when such a collider leaves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParkingTrigger : MonoBehaviour {

	/// <summary>
	/// Selects the flag: 1 to 4 map to t0 to t3, and any other value leaves every flag untouched.
	/// </summary>
	public int tNum;

	public ParkingManager tManager;
	private GameManager gm;
	private void Start ()
	{
		gm = FindObjectOfType<GameManager>();
		// Replaces any value set in the Inspector with the first ParkingManager found in the
		// scene.
		tManager = FindObjectOfType<ParkingManager>();
	}
	private void OnTriggerStay(Collider col)
	{
		if (col.tag =="Vehicle"|| col.tag == "Trailer"|| col.tag =="Player" || col.name == "Trigger-Front" || col.name == "Trigger-Back")
		{
			if(tNum== 1)
			{
				tManager.t0 = true;
			}
			else if (tNum == 2)
			{
				tManager.t1 = true;
			}
			else if (tNum == 3)
			{
				tManager.t2 = true;
			}
			else if (tNum == 4)
			{
				tManager.t3 = true;
			}
		}
	}
	/// <summary>
	/// One matching collider leaving clears the flag even if another is still inside, until
	/// OnTriggerStay sets it again.
	/// </summary>
	private void OnTriggerExit(Collider col)
	{
		if (col.tag == "Vehicle"||col.tag == "Trailer" ||col.tag =="Player" || col.name == "Trigger-Front" || col.name == "Trigger-Back")
		{
			if (tNum == 1)
			{
				tManager.t0 = false;
			}
			else if (tNum == 2)
			{
				tManager.t1 = false;
			}
			else if (tNum == 3)
			{
				tManager.t2 = false;
			}
			else if (tNum == 4)
			{
				tManager.t3 = false;
			}
		}
	}
	IEnumerator check(GameObject obj, float time)
	{
		yield return new WaitForSeconds(time);
		obj.SetActive(true);

	}

}
