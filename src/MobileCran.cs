/*
 * Drives a crane each physics step from the public StateBody and StateLBow values, which are set
 * elsewhere. A value of 1 or -1 turns the body's yaw, or grows or shrinks cranRod's Y scale,
 * within its limits; other values leave the part still. Start adds three AudioSources. FixedUpdate
 * starts the matching sound if it is not playing and never stops it.
 */
using UnityEngine;

public class MobileCran : MonoBehaviour
{
	[Header("Basic Excvator Controlls")]

	public Transform body;
	public Transform lBow;


	public float minBody;
	public float maxBody;

	public float minLBow;
	public float maxLBow;

	public int StateBody;
	public int StateLBow;

	public GameObject cranRod;


	public GameObject rope;
	public float maxrod;
	public float minrod;
	public float currentsize;

	public Transform position;

	GameManager gm;

	[Header("Sounds Settings")]

	public AudioClip bodyClip;
	public AudioSource audBody;

	public AudioClip clipRope;
	public AudioClip clipCrane;
	public AudioClip clipTrolly;

	AudioSource srcRope;
	AudioSource srcCrane;
	AudioSource srcTrolly;

	float angle;

	float yAxis;
	Vector3 rodsize;
	void Start()
	{
		// Cached but not read again.
		rodsize = cranRod.transform.localScale;
		gm = FindObjectOfType<GameManager>();

		srcRope = gameObject.AddComponent<AudioSource>();
		srcRope.clip = clipRope;

		srcCrane = gameObject.AddComponent<AudioSource>();
		srcCrane.clip = clipCrane;

		srcTrolly = gameObject.AddComponent<AudioSource>();
		srcTrolly.clip = clipTrolly;


		rope.transform.position = position.transform.position;
	}

    private void FixedUpdate()
    {
		switch (StateBody)
		{
			case 1:

				angle = body.transform.localEulerAngles.y;
				// localEulerAngles.y is reported in 0..360; folding values above 180 makes it
				// signed, so 350 becomes -10 and compares correctly with minBody.
				angle = (angle > 180) ? angle - 360 : angle;

				// The limit is checked before the step, so the angle can pass it by up to 0.4:
				// 29.8 against a maxBody of 30 ends at 30.2.
				if (angle < maxBody)
				{
					// A fixed step per physics tick, which is 20 degrees per second at a 0.02 s
					// fixed timestep.
					body.localEulerAngles += new Vector3(0, 0.4f, 0);
					if (!srcCrane.isPlaying)
					{
						srcCrane.Play();
					}
				}
				break;
			case -1:
				angle = body.transform.localEulerAngles.y;
				angle = (angle > 180) ? angle - 360 : angle;

				if (angle > minBody)
				{
					body.localEulerAngles -= new Vector3(0, 0.4f, 0);
				}
				if (!srcCrane.isPlaying)
				{
					srcCrane.Play();
				}
				break;
		}

		switch (StateLBow)
		{
			case 1:
				currentsize = cranRod.transform.localScale.y;
				// Same check-then-step, so the scale can exceed maxrod by up to 0.04.
				if (currentsize < maxrod)
				{
					cranRod.transform.localScale += new Vector3(0, 0.04f, 0);

				}
				if (!srcTrolly.isPlaying)
				{
					srcTrolly.Play();
				}
				break;
			case -1:
				currentsize = cranRod.transform.localScale.y;
				if (currentsize > minrod)
				{
					cranRod.transform.localScale -= new Vector3(0, 0.04f, 0);
				}
				if (!srcTrolly.isPlaying)
				{
					srcTrolly.Play();
				}
				break;
		}
	}
}
