using UnityEngine;

/// <summary>
/// Reads the crane axes each frame only when mc is set, and sets mc's StateBody and StateLBow.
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
                mc.StateBody = 1;
            }
            else if (ControlFreak2.CF2Input.GetAxis("CraneL&R") < -0.5)
            {
                mc.StateBody = -1;
            }
            else
            {
                mc.StateBody = 0;
            }
            if (ControlFreak2.CF2Input.GetAxis("CraneU&D") > 0.9)
            {
                mc.StateLBow = 1;
            }
            else if (ControlFreak2.CF2Input.GetAxis("CraneU&D") < -0.9)
            {
                mc.StateLBow = -1;
            }
            else
            {
                mc.StateLBow = 0;
            }
        }

    }
}
