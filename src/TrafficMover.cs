using UnityEngine;

public class TrafficMover : MonoBehaviour {
	public float speed = -5f;
    public float life = 45f;

	// Use this for initialization
	void Start () {
        // Each car removes itself after life seconds, wherever it is.
        Destroy(gameObject, life);
	}
	
	// Update is called once per frame
	void Update () {
		// Translate works in local space, so the default negative speed drives the car backwards
		// along its own forward axis.
		transform.Translate (Vector3.forward * speed * Time.deltaTime); 
	}
}
