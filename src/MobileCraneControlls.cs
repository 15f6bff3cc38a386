using UnityEngine;

/// <summary>
/// Reads the crane axes each frame only when mc is set; every branch is empty, so no input is acted
/// on yet.
/// </summary>
public class MobileCraneControlls : MonoBehaviour
{
	public MobileCran mc;
    GameManager gm;

    public AudioClip clipRope, clipCrane, clipTrolly;
    AudioSource srcRope, srcCrane, srcTrolly;
    // Use this for initialization
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
    }
	
	// Update is called once per frame
	void Update () {
        if (mc != null)
        {
            if (ControlFreak2.CF2Input.GetAxis("CraneL&R") > 0.9)
            {
               
            }
            else if (ControlFreak2.CF2Input.GetAxis("CraneL&R") < -0.5)
            {
               
            }
            if (ControlFreak2.CF2Input.GetAxis("CraneU&D") > 0.9)
            {
                
            }
            else if (ControlFreak2.CF2Input.GetAxis("CraneU&D") < -0.9)
            {
               
            }
        }

    }
}
