/*
 * Plays a one-time tree pickup when a "tree" collider enters this trigger. A chain of DOTween
 * rotations lowers the arm and the hand, and closes hand1, hand2 and the three downhand objects.
 * tree1 is then reparented to this object and moved to a fixed local offset. The grip reopens, the
 * arm rises, and the tractor's Rigidbody is frozen for most of the chain and released at the end.
 * The static pick flag keeps any later tree from starting the chain again.
 */
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;

public class TreeTractorHandler : MonoBehaviour {
	
	public GameObject arm;
	public GameObject hand;
	public GameObject hand1;
	public GameObject hand2;
	public GameObject downhand1;
	public GameObject downhand2;
	public GameObject downhand3;
	public GameObject tree1;
	public GameObject tractor;
	public GameObject tree2;

	/// <summary>
	/// This is static and shared by all instances, so the sequence runs for the first tree only.
	/// Static fields outlive scene reloads, so Start sets it back to 1.
	/// </summary>
	public static int pick = 1;
	// Use this for initialization
	void Start () {
		pick = 1;
	}

	// Update is called once per frame
	void Update () {

	}

	private void OnTriggerEnter(Collider other)
	{
		print (other.tag);
		if (other.tag == "tree") {
			// The tag changes for every tree, whatever pick is, so no collider is handled twice.
			other.tag = "Un"; 
			if (pick == 1) {
				pick = 2;
				// Each step lasts 1 s and starts when the previous one ends: arm, hand, grip, tree
				// move, release, arm back. The whole pickup takes 6 s.
				arm.transform.DOLocalRotate (new Vector3 (11.75f, -180, 0),1f).SetEase(Ease.Linear).OnComplete(()=>
					{
						// The tractor stays frozen from the end of the first step (1 s) until the
						// arm is back up (6 s).
						tractor.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
						hand.transform.DOLocalRotate (new Vector3 (-22.6f, 0, 0),1f).SetEase(Ease.Linear).OnComplete(()=>
							{
								// Only the X angle changes; Y and Z are read when the tween is
								// built and kept.
								hand1.transform.DOLocalRotate (new Vector3 (19f, hand1.transform.localEulerAngles.y , hand1.transform.localEulerAngles.z),1f).SetEase(Ease.Linear);
								hand2.transform.DOLocalRotate (new Vector3 (19f, hand2.transform.localEulerAngles.y , hand2.transform.localEulerAngles.z),1f).SetEase(Ease.Linear);
								downhand1.transform.DOLocalRotate (new Vector3 (-127.9f, downhand1.transform.localEulerAngles.y, downhand1.transform.localEulerAngles.z),1f).SetEase(Ease.Linear);
								downhand2.transform.DOLocalRotate (new Vector3 (-127.9f, downhand2.transform.localEulerAngles.y, downhand2.transform.localEulerAngles.z),1f).SetEase(Ease.Linear);
								downhand3.transform.DOLocalRotate (new Vector3 (-127.9f,downhand3.transform.localEulerAngles.y, downhand3.transform.localEulerAngles.z),1f).SetEase(Ease.Linear).OnComplete(()=>
									{
										// After reparenting, the offset below is local to this
										// object, so the tree lands at the same spot relative to
										// it.
										tree1.transform.parent = null;
										tree1.transform.SetParent (this.gameObject.transform);
										tree1.transform.DOLocalMove (new Vector3 (-3.489999f, -3.475961f, -7.203013f),1f).SetEase(Ease.Linear).OnComplete(()=>
											{
												hand1.transform.DOLocalRotate (new Vector3 (-15.89f, hand1.transform.localEulerAngles.y , hand1.transform.localEulerAngles.z),1f).SetEase(Ease.Linear);
												hand2.transform.DOLocalRotate (new Vector3 (-15.89f, hand2.transform.localEulerAngles.y , hand2.transform.localEulerAngles.z),1f).SetEase(Ease.Linear);
												downhand1.transform.DOLocalRotate (new Vector3 (-82.23f, downhand1.transform.localEulerAngles.y, downhand1.transform.localEulerAngles.z),1f).SetEase(Ease.Linear);
												downhand2.transform.DOLocalRotate (new Vector3 (-82.23f, downhand2.transform.localEulerAngles.y, downhand2.transform.localEulerAngles.z),1f).SetEase(Ease.Linear);
												downhand3.transform.DOLocalRotate (new Vector3 (-82.23f,downhand3.transform.localEulerAngles.y, downhand3.transform.localEulerAngles.z),1f).SetEase(Ease.Linear).OnComplete(()=>
												{
														 arm.transform.DOLocalRotate (new Vector3 (30, -180, 0),1f).SetEase(Ease.Linear).OnComplete(()=>
															{
																tractor.transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

															});

												});
										});
										});
							});

					});
			}

		}
	}
}
