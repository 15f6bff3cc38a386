/*
 * Every 10 s, starting 3 s after Start, spawns a random prefab from cars as a child at this
 * object's pose.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrafficCreater : MonoBehaviour {

	public List<GameObject> cars = new List<GameObject> ();
	// Use this for initialization
	void Start () {
		InvokeRepeating ("regenerate", 3f, 10f);
	}
	
	void regenerate () {
		// The int overload excludes the maximum, so indices run 0 to Count-1; cars needs at least
		// one entry.
		int rnd = UnityEngine.Random.RandomRange(0, cars.Count);
		GameObject car = Instantiate (cars [rnd], transform.position, transform.rotation,transform) as GameObject;
	}
}
