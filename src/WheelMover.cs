using UnityEngine;

public class WheelMover : MonoBehaviour {

	[Header("Select any of rotation axis")]
	public bool X;
	public bool Y;
	public bool Z;
	public float turnSpeed = 10.0f;
	public float direction = 1.0f;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		if (X) {
			// turnSpeed × direction degrees are applied each frame, not each second. At 60 fps, 10
			// gives 600 degrees a second. More than one axis can be on.
			transform.Rotate (turnSpeed*direction, 0, 0);
		}
		if (Y) {
			transform.Rotate (0, turnSpeed*direction, 0);
		}
		if (Z) {
			transform.Rotate (0, 0, turnSpeed*direction);
		}
	}
}
