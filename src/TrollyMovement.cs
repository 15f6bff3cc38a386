using UnityEngine;
using DG.Tweening;

/// <summary>
/// Caches SwitchControl and the level in Start; FixedUpdate does nothing.
/// </summary>
public class TrollyMovement : MonoBehaviour {
	public GameObject trolly;
	public GameObject trollyNewPosition;
	public GameObject ArmLength;
	float x1;
	public GameObject switchcontrolls;
	public GameObject StartRope;
	public GameObject initialObj;
	float pre, cur;
	public float scaleZ,difrence;
	float x = 5.53f;
	SwitchControl sc;
	int level;
	/// <summary>
	/// Static fields outlive a scene reload, so Start resets this one.
	/// </summary>
	static bool swi = false;
	// Use this for initialization
	void Start () {
		swi = false;
		sc = FindObjectOfType<SwitchControl> ();
		// The level number is read once, at start.
		level = Preferences.Instance.Level;
	}

	void FixedUpdate()
	{
	}
}
