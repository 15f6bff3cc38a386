/*
 * Turns contact between this object and a collider tagged "PlacingBody" into a scripted placement
 * sequence. OnTriggerEnter records the touched body, shows a one-second drop-button fill and calls
 * btnDrop at once. btnDrop tweens the body into place, then branches on lv and pickCount to run
 * camera moves, delayed activations of the next stage and staggered tweens that carry pieces onto
 * the picks transforms. The static stop and animationCount are shared by every instance and reset
 * in Start. The chained placement methods advance animationCount until it equals limit. Each drop
 * ends by removing this object's physics, releasing AC and reporting the mission done.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
public class BridgeAI : MonoBehaviour {
	/// <summary>
	/// dropping is set by the connect and disconnect handlers and cleared by btnDrop.
	/// </summary>
	private bool dropping,consumed;

	/// <summary>
	/// Static and only read here: while true, btnDrop does nothing for every instance.
	/// </summary>
	public static bool non_repeat;
	private Collider otherObj;
	public GameObject btnDropPart;
	public int pickCount = 1;
	private GameManager GM;
	private LogicRopeWithCoil LR;
	private LevelManager lm;
	/// <summary>
	/// count and go are static, so all instances share one value that Start resets.
	/// </summary>
	private static int count;
	private static bool go;
	public AttachOnCollision_QR2 AC;
	public int lv = 1;
	public GameObject Parking;
	public AudioClip clipConnected, clipDisconnected;
	AudioSource srcConnected, srcDisconnected;
	private SwitchControl sc;
	private SwitchVehicle sv;
	private MissionUI MUI;
	/// <summary>
	/// picks and placing are parallel arrays: placing[i] is tweened onto the position, rotation and
	/// scale of picks[i].
	/// </summary>
	public GameObject[] picks;
	public GameObject[] placing;
	/// <summary>
	/// Chained placement stops once the shared animationCount reaches exactly this value.
	/// </summary>
	public int limit;
	private static bool stop;
	private int level;
	public GameObject Prefab;
	private GameObject placingBody;
	/// <summary>
	/// delay grows by add for each piece scheduled, which staggers the pieces. With delay at 0 and
	/// add 0.1, the third piece waits 0.2 s.
	/// </summary>
	public float add = 0.1f;
	public float delay = 0;
	private static int animationCount = 0;
	/// <summary>
	/// Each AudioSource gets its own clip, so the connect and disconnect sounds can play
	/// independently.
	/// </summary>
	void Start()
	{
		srcConnected = gameObject.AddComponent<AudioSource>();
		srcConnected.clip = clipConnected;

		srcDisconnected = gameObject.AddComponent<AudioSource>();
		srcDisconnected.clip = clipDisconnected;
		GM = FindObjectOfType<GameManager> ();
		lm = FindObjectOfType<LevelManager> ();
		// sc, sv and MUI are only looked up two seconds later, so any code path that uses them
		// needs that time to have passed.
		Invoke ("Lateget",2f);
		// These fields are static, so the Start of any BridgeAI instance resets them for all
		// instances.
		go = false;
		count = 0;
		animationCount = 0;
		stop = false;
		level = Preferences.Instance.Level;

	}
	void FixedUpdate()
	{


	}
	void Lateget()
	{
		sc = FindObjectOfType<SwitchControl> ();
		sv = FindObjectOfType<SwitchVehicle> ();
		MUI = FindObjectOfType<MissionUI> ();

	}
	void bridgeConnected()
	{
		dropping = false;
		Debug.Log ("Connected");
		// A sound already playing is left running rather than restarted.
		if (!srcConnected.isPlaying) {
			srcConnected.Play ();
		}
	}
	void bridgeDisconnected()
	{
		dropping = true;
		Debug.Log ("disconnected");
		if (!srcDisconnected.isPlaying) {
			srcDisconnected.Play ();
		}
	}
	void bridgePlacedSuccessfuly()
	{
		dropping = false;
		Debug.Log ("placed");
	}
	public void btnDrop()
	{
		// A single guard covers the whole drop sequence, including the final mission report.
		if (non_repeat == false) {
			Debug.Log ("Drop");
			Vector3 newRotation = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z);
			Vector3 newPosition = new Vector3 (transform.position.x, transform.position.y, transform.position.z);

			placingBody.transform.parent = null;
			// The initial one-second rotate and move onto this object's transform is skipped when
			// lv is 6 or the saved level is 3, 4, 6, 9 or 10.
			if (lv != 6 && Preferences.Instance.Level != 3 && Preferences.Instance.Level != 4 && Preferences.Instance.Level != 6 &&Preferences.Instance.Level != 9 && Preferences.Instance.Level != 10) {
				placingBody.transform.DORotate (newRotation, 1f);
				placingBody.transform.DOMove (newPosition, 1f);
			}
			// Once retagged, the body no longer passes the "PlacingBody" check in OnTriggerEnter.
			placingBody.tag = "Un";

			// Level 1, first pick: the body flies to a fixed point in one second. The second stage
			// is then armed 20.5 s later, and 206 clones (pick indices 0 to 205) are spawned.
			if (lv == 1) {
				if (pickCount == 1) {
					stop = false;
					sv.PickAnimation [0].SetActive (false);
					StartCoroutine (lm.LateFreeCamaraSet (placingBody, 0f));
					StartCoroutine (lm.LateFreeCamaradistanceset (25, 0f));
					placingBody.transform.DOMove (new Vector3 (43.31f, 11.95f, -19.79f), 1).SetEase (Ease.Linear).OnComplete (() =>
						{

							StartCoroutine (LateOnOFF (sv.placingAnimation [1], true, 20.5f));
							StartCoroutine (LateOnOFF (placingBody, false, 20.5f));
							StartCoroutine (LateOnOFF (sv.PickAnimation [1], true, 20.5f));
							StartCoroutine (lm.LateFreeCamaraSet (sv.VehiclesParts [3], 20.5f));
							StartCoroutine (lm.LateFreeCamaradistanceset (25, 20.5f));
							StartCoroutine (lateTag (sv.placingWalls [1].gameObject, "PlacingBody", 20.5f));
							sv.picks [1].GetComponent<BoxCollider> ().enabled = true;
							StartCoroutine (MUI.delayset (1, 1, 20.5f));
							animationCount = 0;
							threadAnimationwithlengthwithoutplace (0, 0.15f, 0, 206);
						});
				} else if (pickCount == 2) {
					stop = false;
					sv.PickAnimation [1].SetActive (false);

					StartCoroutine (lm.LateFreeCamaraSet (placingBody, 0f));
					StartCoroutine (lm.LateFreeCamaradistanceset (30, 0f));
					// Crane controls stay hidden for the second stage.
					for (int i = 0; i < GM.CraneControlls.Length; i++) {
						GM.CraneControlls [i].SetActive (false);
					}
					placingBody.transform.DOMove (new Vector3 (43.31f, 11.95f, -19.79f), 1).SetEase(Ease.Linear).OnComplete (() =>
						{
							// The body stays active but its mesh is hidden after 5 s.
							StartCoroutine (MeshOnOff (placingBody, false, 5f));
							// animationCount is set to the same start index as the call below, so
							// the second stage continues from index 206 where the first stage
							// ended.
							animationCount = 206;
							// Builds clones for pick indices 206 to 255.
							threadAnimationwithlengthwithoutplace (206, 0.15f, 206, 256);
						});
				}

			}
			if (lv == 2) {
				if (pickCount == 1) {
					stop = false;
					sv.PickAnimation [0].SetActive (false);
					StartCoroutine (lm.LateFreeCamaraSet (placingBody, 0f));
					StartCoroutine (lm.LateFreeCamaradistanceset (30, 0f));
					placingBody.transform.DOMove (new Vector3 (-6.2f, 10.56f, -134.66f), 1).SetEase (Ease.Linear).OnComplete (() =>
						{
							StartCoroutine (LateOnOFF (sv.placingAnimation [1], true, 6f));
							StartCoroutine (LateOnOFF (placingBody, false, 6f));
							StartCoroutine (LateOnOFF (sv.PickAnimation [1], true, 6f));
							StartCoroutine (lm.LateFreeCamaraSet (sv.VehiclesParts [1], 6f));
							StartCoroutine (lm.LateFreeCamaradistanceset (25, 6f));
							StartCoroutine (lateTag (sv.placingWalls [1].gameObject, "PlacingBody", 6f));
							sv.picks [1].GetComponent<BoxCollider> ().enabled = true;
							StartCoroutine (MUI.delayset (1, 1, 8f));
							// moveup runs 4 s later and grows VehiclesParts[6] upward while the
							// chain runs.
							Invoke ("moveup",4f);
							animationCount = 0;

							// Starts the chained placement at piece 0 with 0.25 s per piece. It
							// continues until animationCount reaches limit.
							placeAnimationspeed (0, 0.25f);
						});
				} else if (pickCount == 2) {
					stop = false;
					sv.PickAnimation [1].SetActive (false);

					StartCoroutine (lm.LateFreeCamaraSet (sv.VehiclesParts [5], 0f));
					StartCoroutine (lm.LateFreeCamaradistanceset (30, 0f));
					// Here the body is not tweened. Clones cover pick indices 16 to 253.
					animationCount = 16;
					threadAnimationwithlengthwithoutplace (animationCount, 0.15f, animationCount, 254);
				}

			}
		

			if (lv == 3 && pickCount == 1) {
				stop = false;
				sv.PickAnimation [0].SetActive (false);
				StartCoroutine (lm.LateFreeCamaraSet (sv.VehiclesParts [6], 0f));
				StartCoroutine (lm.LateFreeCamaradistanceset (32.5f, 0));
				print ("enterpick1");
				placingBody.transform.DOMove (new Vector3 (-18.3f, 2.77f, 2.7f), 1).SetEase (Ease.Linear).OnComplete (() =>
					{
						animationCount = 0;
						// Builds clones for pick indices 0 to 46.
						threadAnimationwithlengthwithoutplace (0, 0.15f, 0, 47);
					});

			}
			if (lv == 4 ) {
				
				if (pickCount == 1){
				stop = false;
				sv.PickAnimation [0].SetActive (false);
				sv.PickAnimation [1].SetActive (false);
				StartCoroutine (lm.LateFreeCamaraSet (sv.VehiclesParts [2], 0f));
				StartCoroutine (lm.LateFreeCamaradistanceset (40f, 0));
				// The second vehicle is frozen so the placement is not disturbed by physics.
				sv.vehicles [1].GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll; 
				placingBody.transform.DOMove (new Vector3 (-50.5f, 12.6f, -131.9f), 1).SetEase (Ease.Linear).OnComplete (() =>
					{
							StartCoroutine (LateOnOFF (sv.placingAnimation [1], true,5.2f));
							StartCoroutine (lateTag (sv.placingWalls[1].gameObject,"PlacingBody",5.2f));
							sv.picks[1].GetComponent<BoxCollider>().enabled = true;
							StartCoroutine (lm.LateFreeCamaraSet (sv.vehicles[1], 5.2f));
							StartCoroutine (lm.LateFreeCamaradistanceset (25, 5.2f));
							StartCoroutine (lm.lateFreezVehicle(1,sv.vehicles[1], 5.2f,false));
							// The next mission step is armed on the same 5.2 s delay as the
							// stage-two objects.
							StartCoroutine (MUI.delayset (5, 4, 5.2f));
							animationCount = 0;
							placeAnimationspeed(0,0.4f);
					});
			} else if (pickCount == 2) {
						stop = false;
						sv.PickAnimation [0].SetActive (false);
						sv.PickAnimation [1].SetActive (false);
						StartCoroutine (lm.LateFreeCamaraSet (sv.VehiclesParts [2], 0f));
						StartCoroutine (lm.LateFreeCamaradistanceset (40f, 0));
						sv.vehicles [1].GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll; 
						placingBody.transform.DOMove (new Vector3 (-50.5f, 12.6f, -131.9f), 1).SetEase (Ease.Linear).OnComplete (() =>
					{
						// The second stage resumes the chain at piece 13. stop was cleared just
						// above, so it runs on until animationCount equals limit.
						animationCount = 13;
						placeAnimationspeed (13, 0.4f);
					});
			}

			}	
			if (lv == 5) {
				if (pickCount == 1) {
					stop = false;
					sv.PickAnimation [0].SetActive (false);
					StartCoroutine (lm.LateFreeCamaraSet (sv.VehiclesParts [5], 0f));
					StartCoroutine (lm.LateFreeCamaradistanceset (15, 0f));
					placingBody.transform.DOMove (new Vector3 (70.16f, 5.65f, -12.66f), 1).SetEase (Ease.Linear).OnComplete (() =>
						{
							StartCoroutine (LateOnOFF (sv.placingAnimation [1], true, 3f));
							StartCoroutine (LateOnOFF (sv.PickAnimation [1], true, 3f));
							StartCoroutine (lateTag (sv.placingWalls [1].gameObject, "PlacingBody", 3f));
							sv.picks [1].GetComponent<BoxCollider> ().enabled = true;
							StartCoroutine (lm.LateFreeCamaraSet (sv.VehiclesParts [1], 3f));
							StartCoroutine (lm.LateFreeCamaradistanceset (15, 3f));
							StartCoroutine (MUI.delayset (5, 4, 3f));
							animationCount = 0;
							// Tweens placing pieces 0 to 11 with delays that grow by add.
							threadAnimationwithlength (0, 0.25f, 0, 12);
						});
				} else if (pickCount == 2) {
					stop = false;
					sv.PickAnimation [1].SetActive (false);
					StartCoroutine (lm.LateFreeCamaraSet (sv.VehiclesParts [5], 0f));
					StartCoroutine (lm.LateFreeCamaradistanceset (15, 0f));
					placingBody.transform.DOMove (new Vector3 (70.16f, 5.65f, -12.66f), 1).SetEase (Ease.Linear).OnComplete (() =>
						{
							animationCount = 12;
							// Continues with pieces 12 to 23.
							threadAnimationwithlength (animationCount, 0.25f, animationCount, 24);
						});
				}

			}
			if(lv == 6){
				if (pickCount == 1){
					stop = false;
					sv.PickAnimation[0].SetActive(false);
					sv.PickAnimation[1].SetActive(false);
					placingBody.transform.parent = null;
					// Parenting to VehiclesParts[1] makes the following local moves relative to
					// that part. The body first goes to an approach point, then settles into its
					// slot.
					placingBody.transform.SetParent(sv.VehiclesParts[1].transform);
					placingBody.transform.DOLocalRotate(new Vector3(90, 0, 0),1).SetEase(Ease.Linear);
					placingBody.transform.DOLocalMove(new Vector3(-0.36f, 4.12f, -2.53f), 1).SetEase(Ease.Linear).OnComplete (() => {
						// With a zero delay the next wall becomes a valid drop target almost
						// immediately.
						StartCoroutine (lateTag (sv.placingWalls [1].gameObject, "PlacingBody", 0f));
						sv.picks [1].GetComponent<BoxCollider> ().enabled = true;
						StartCoroutine (LateOnOFF (sv.placingAnimation [1], true, 1f));
						placingBody.transform.DOLocalMove(new Vector3(0.03f,1.97f,-4.82f), 1).SetEase(Ease.Linear);
						placingBody.transform.DOLocalRotate(new Vector3(90, 0, 0), 1).SetEase(Ease.Linear);
						StartCoroutine(MUI.delayset(4,2,1.5f));
						});
				} else if (pickCount == 2){
					stop = false;
					sv.PickAnimation[0].SetActive(false);
					sv.PickAnimation[1].SetActive(false);

					placingBody.transform.parent = null;
					placingBody.transform.SetParent(sv.VehiclesParts[1].transform);
					placingBody.transform.DOLocalRotate(new Vector3(90, 0, 0),1).SetEase(Ease.Linear);
					placingBody.transform.DOLocalMove(new Vector3(-0.36f, 4.12f, -2.53f), 1).SetEase(Ease.Linear).OnComplete (() => {
						placingBody.transform.DOLocalMove(new Vector3(0.02999878f,1.97f,-2.13f), 1).SetEase(Ease.Linear);
						placingBody.transform.DOLocalRotate(new Vector3(90, 0, 0), 1).SetEase(Ease.Linear);
						});
				}
			}
			// This object loses its Rigidbody and BoxCollider so it no longer collides after the
			// drop.
			if (gameObject.GetComponent<Rigidbody> () != null) {
				Destroy (gameObject.GetComponent<Rigidbody> ());
			}
			if (gameObject.GetComponent<BoxCollider> () != null) {
				Destroy (gameObject.GetComponent<BoxCollider> ());
			}	
			// The placed body loses its BoxCollider so it cannot trigger a further drop.
			if (placingBody.gameObject.GetComponent<BoxCollider> () != null) {
				Destroy (placingBody.gameObject.GetComponent<BoxCollider> ());
			}	
			dropping = false;
			// Releases the attachment so the carrier is free for the next pick.
			AC.SetPicked (false);
			FindObjectOfType<MissionAI> ().missionDone ();
			Debug.Log ("MissionDone");
			GM.PlaceSound ();
		}
	}
	void late()
	{
		if (placingBody.gameObject.GetComponent<BoxCollider> () == null) {
			Destroy(placingBody.gameObject.AddComponent<BoxCollider>());
		}
	}
	/// <summary>
	/// Retagging after a delay keeps a target from accepting a drop before its stage is shown.
	/// </summary>
	IEnumerator lateTag(GameObject obj,string newTag ,float time)
	{
		yield return new WaitForSeconds (time);
		obj.tag = newTag;
	}
	/// <summary>
	/// Moves placing[start..end) onto their picks over 2 s. Scale snaps to 0.6 because the duration
	/// is 0.
	/// </summary>
	IEnumerator level6animation(int start,int end, float time)
	{
		yield return new WaitForSeconds (time);
		for (int i = start; i < end; i++) {
			Vector3 newRotation = new Vector3 (picks[i].transform.eulerAngles.x, picks[i].transform.eulerAngles.y, picks[i].transform.eulerAngles.z);
			Vector3 newPosition = new Vector3 (picks[i].transform.position.x, picks[i].transform.position.y, picks[i].transform.position.z);
			Vector3 defaultScale = new Vector3 (picks[i].transform.localScale.x, picks[i].transform.localScale.y, picks[i].transform.localScale.z);
			placing[i].transform.DORotate (newRotation, 2);
			placing[i].transform.DOMove (newPosition, 2);
			placing[i].transform.DOScale (new Vector3 (0.6f,0.6f,0.6f), 0);
		}
	}
	IEnumerator lateBoxCollider(GameObject obj)
	{
		yield return new WaitForSeconds (2f);
		obj.gameObject.AddComponent<BoxCollider> ();
	}

	/// <summary>
	/// Each piece tweens for 0.25 s, and its completion callback increments animationCount and
	/// places the next index. With limit 3 and start 0, pieces 0, 1 and 2 are placed. The count
	/// then becomes 3, stop turns true and the next call returns at once.
	/// </summary>
	public void placeAnimation(int index)
	{
		if (stop == true)
			return;
		// On saved level 9, each piece is reparented to VehiclesParts[1] before it moves.
		if (Preferences.Instance.Level == 9) {
			StartCoroutine (delayChild (placing [index], sv.VehiclesParts [1], 0));
		}
		Vector3 newRotation = new Vector3 (picks[index].transform.eulerAngles.x, picks[index].transform.eulerAngles.y, picks[index].transform.eulerAngles.z);
		Vector3 newPosition = new Vector3 (picks[index].transform.position.x, picks[index].transform.position.y, picks[index].transform.position.z);
		Vector3 defaultScale = new Vector3 (picks[index].transform.localScale.x, picks[index].transform.localScale.y, picks[index].transform.localScale.z);
		placing[index].transform.DORotate (newRotation, 0.25f);
		placing[index].transform.DOMove(newPosition, 0.25f).OnComplete(()=> {
			animationCount++;
			if (animationCount == limit) {
				stop = true;
			}

			placeAnimation(animationCount);

		});
		placing[index].transform.DOScale(defaultScale, 0.1f);

	}
	/// <summary>
	/// Works like placeAnimation, but uses a linear ease and the given duration per piece. The
	/// scale tween always takes 0.1 s.
	/// </summary>
	public void placeAnimationspeed(int index,float speed)
	{

		if (stop == true)
			return;
		Vector3 newRotation = new Vector3 (picks[index].transform.eulerAngles.x, picks[index].transform.eulerAngles.y, picks[index].transform.eulerAngles.z);
		Vector3 newPosition = new Vector3 (picks[index].transform.position.x, picks[index].transform.position.y, picks[index].transform.position.z);
		Vector3 defaultScale = new Vector3 (picks[index].transform.localScale.x, picks[index].transform.localScale.y, picks[index].transform.localScale.z);
		// On lv 2, pieces are reparented to VehiclesParts[2] so they follow that part once placed.
		if (lv == 2) {
			placing[index].transform.parent = null;
			placing[index].transform.SetParent(sv.VehiclesParts[2].transform);
		}
		placing[index].transform.DORotate (newRotation, speed).SetEase(Ease.Linear);
		placing[index].transform.DOMove(newPosition, speed).SetEase(Ease.Linear).OnComplete(()=> {
			animationCount++;
			if (animationCount == limit) {
				stop = true;
			}
			placeAnimationspeed(animationCount,speed);

		});
		placing[index].transform.DOScale(defaultScale, 0.1f);
		// On lv 4, each placed piece gets a BoxCollider as it starts moving.
		if (lv == 4 ) {
			placing[index].AddComponent<BoxCollider> ();
		}


	}

	public void newplaceAnimationspeed(int index,float speed)
	{

		if (stop == true)
			return;
		Vector3 newRotation = new Vector3 (picks[index].transform.eulerAngles.x, picks[index].transform.eulerAngles.y, picks[index].transform.eulerAngles.z);
		Vector3 newPosition = new Vector3 (picks[index].transform.position.x, picks[index].transform.position.y, picks[index].transform.position.z);
		Vector3 defaultScale = new Vector3 (picks[index].transform.localScale.x, picks[index].transform.localScale.y, picks[index].transform.localScale.z);
		// Every remaining piece up to limit heads toward the current target as well. As the chain
		// advances, the pieces still waiting keep drifting along behind the lead piece.
		for (int i = index; i < limit; i++) {
			placing[i].transform.DORotate (newRotation, speed).SetEase(Ease.OutQuad).SetDelay(0.1f);
			placing[i].transform.DOMove(newPosition, speed).SetEase(Ease.OutQuad).SetDelay(0.1f);
		}

		placing[index].transform.DORotate (newRotation, speed).SetEase(Ease.OutQuad).SetDelay(0.1f);
		// Only this tween carries the callback that advances the chain, after a 0.1 s delay.
		placing[index].transform.DOMove(newPosition, speed).SetEase(Ease.OutQuad).SetDelay(0.1f).OnComplete(()=> {
			animationCount++;
			if (animationCount == limit) {
				stop = true;
			}
			newplaceAnimationspeed(animationCount,speed);

		});
		// Evaluated as (level 6 and pickCount not 1) or not level 6. The long scale tween is
		// therefore used everywhere except level 6 on the first pick, which gets 0.1 s.
		if (Preferences.Instance.Level == 6 && pickCount != 1 || Preferences.Instance.Level != 6) {
			placing[index].transform.DOScale(defaultScale, speed);
		} else {
			placing[index].transform.DOScale(defaultScale, 0.1f);

		}
	}
	void OnTriggerEnter(Collider collider)
	{
		Debug.Log ("EnterDrop" + collider.gameObject.tag);
		// Contacts with other tags are only logged.
		if (collider.gameObject.tag == "PlacingBody") {
			Debug.Log ("Enter PlacingBody");
			// GameManager is looked up again here rather than taken from GM.
			FindObjectOfType<GameManager>().hangedBridge = gameObject;
			Debug.Log ("Enter ");
			placingBody = collider.gameObject;

			GM.DropBtn.SetActive(true);
			// The fill resets to empty, fills over one second and then hides the button. Because
			// btnDrop runs straight away, the fill serves only as visual feedback.
			GM.DropFilledImage.DOFillAmount(0 , 0);
			GM.DropFilledImage.DOFillAmount(1 , 1).OnComplete(() => {
				GM.DropBtn.SetActive(false);
			});
			go = true;
			// The drop happens on contact; the button is not pressed.
			btnDrop ();
		}

	}

	void OnTriggerExit(Collider other)
	{
		// Any collider leaving the trigger clears go, whatever its tag.
		go = false;
	}

	IEnumerator LateChild(GameObject parent,GameObject child, float time)
	{
		yield return new WaitForSeconds (time);
		child.transform.parent = parent.transform;
		Debug.Log ("cHILD");
	}

	/// <summary>
	/// Snaps the local Y position instantly, then tweens the Y scale to 1 over 2 s.
	/// </summary>
	void moveup()
	{
		sv.VehiclesParts [6].transform.DOLocalMoveY (21.78f, 0);
		sv.VehiclesParts [6].transform.DOScaleY (1, 2);
	}

	void LateLevel9Swtich()
	{
		Debug.Log ("Count");
		sc.SwitchVehicle ();
		GM.freeLookCamera.SetActive (false);
		GM.RCCcamera.SetActive (true);
		sv.VehiclesParts [0].SetActive (true);
		sv.VehiclesParts [1].SetActive (true);
		// Sets the weight of the second vehicle in player vehicle group 8 through LevelManager.
		StartCoroutine (lm.VehicleWeight(7500f,0.5f, lm.playervehicles [8].Vehicles [1],0f));
		sv.placingWalls [5].SetActive (true);
		sv.PickAnimation [2].SetActive (false);
		sv.placingAnimation [2].SetActive (false);
		// Arrow group 2 is put back at its spawn transforms, index by index. The spawn group must
		// have at least as many arrows.
		for (int i = 0; i < lm.arrowM[2].arrows.Length; i++)
		{

			lm.arrowM[2].arrows[i].transform.position = lm.arrowLocationSpawn[2].arrows[i].transform.position;
			lm.arrowM[2].arrows[i].transform.rotation = lm.arrowLocationSpawn[2].arrows[i].transform.rotation;
		}
		sv.VehiclesParts[17].SetActive(true);
		// The RCC buttons become visible and the tower buttons are hidden, matching the switch to
		// the RCC camera.
		for (int i = 0; i < GM.RCCbtn.Length; i++) {
			GM.RCCbtn [i].GetComponent<Image> ().enabled = true;
		}
		for (int i = 0; i < GM.towerbtns.Length; i++) {
			GM.towerbtns [i].SetActive (false);
		}



	}
	IEnumerator LateOnOFF(GameObject obj,bool value,float time)
	{
		yield return new WaitForSeconds (time);
		obj.SetActive (value);
	}
	/// <summary>
	/// Uses index for the pieces and start/length only for the count. A call covers pieces index to
	/// index+(length-start)-1. Each tween is created at once but delayed by the running delay, so
	/// the pieces start in sequence.
	/// </summary>
	public void threadAnimationwithlength(int index,float speed,int start, int length)
	{
		for (int i = start; i < length; i++) {
			// On lv 5, pieces are reparented to VehiclesParts[6] before moving.
			if (lv == 5) {
				placing [index].transform.parent = null;
				placing [index].transform.SetParent (sv.VehiclesParts [6].transform);
			}
			placing [index].transform.DORotate (picks [index].transform.eulerAngles, speed).SetDelay(delay);
			placing [index].transform.DOMove (picks [index].transform.position, speed).SetDelay(delay);
			placing [index].transform.DOScale (picks [index].transform.localScale, speed).SetDelay(delay);
			index++;
			delay = delay + add;
		}
	}
	/// <summary>
	/// Instead of moving existing placing pieces, this method spawns a Prefab copy per pick under
	/// VehiclesParts[2]. The copy starts at a level-specific local point, and clone drives it after
	/// the running delay.
	/// </summary>
	public void threadAnimationwithlengthwithoutplace(int index,float speed,int start, int length)
	{
		GameObject gos = null;
		for (int i = start; i < length; i++) {
			if (pickCount == 1) {
				gos = Instantiate (Prefab, sv.VehiclesParts [2].transform);
			}
			if (pickCount == 2) {
				gos = Instantiate (Prefab, sv.VehiclesParts [2].transform);
			}
			// Each copy gets a BoxCollider at creation, before it moves.
			gos.AddComponent<BoxCollider> ();
			// For lv values other than 1 to 3, copies keep the prefab's own local position.
			if (lv == 1) {
				gos.transform.localPosition = new Vector3 (-0.059f, 8.482f, 3.676f);
			}
			if (lv == 2) {
				gos.transform.localPosition = new Vector3 (14.03f, 9.58f, 2.76f);
			}
			if (lv == 3) {
				gos.transform.localPosition = new Vector3 (2.2f, -22.4f, 1.8f);
			}
			StartCoroutine (clone (index, speed,gos,delay));
			index++;
			delay = delay + add;
		}
	}
	/// <summary>
	/// After the wait, the copy tweens to the pick's transform and takes the pick's material. It is
	/// set active only then.
	/// </summary>
	IEnumerator clone(int index, float speed,GameObject copy,float time)
	{
		yield return new WaitForSeconds (time);
		copy.transform.DORotate (picks [index].transform.eulerAngles, speed);
		copy.transform.DOMove (picks [index].transform.position, speed);
		copy.transform.DOScale (picks [index].transform.localScale, speed);
		if (lv != 3) {
			copy.transform.GetComponent<MeshRenderer> ().material = picks [index].GetComponent<MeshRenderer> ().material;
		} else {
			copy.transform.GetChild(0).gameObject.GetComponent<MeshRenderer> ().material = picks [index].transform.GetChild(0).gameObject.GetComponent<MeshRenderer> ().material;
		}
		copy.gameObject.SetActive (true);

	}
	/// <summary>
	/// Clearing the parent first and then calling SetParent keeps the world position while the
	/// parent changes.
	/// </summary>
	public IEnumerator delayChild(GameObject placing,GameObject parent, float time)
	{
		yield return new WaitForSeconds (time);
		placing.transform.parent = null;
		placing.transform.SetParent (parent.transform);
	}
	/// <summary>
	/// Only the renderer is toggled, so the object keeps its colliders and scripts.
	/// </summary>
	IEnumerator MeshOnOff(GameObject placing, bool value, float time)
	{
		yield return new WaitForSeconds (time);
		placing.GetComponent<MeshRenderer> ().enabled = value;
	}
	/// <summary>
	/// The screen fades to black over one second. Stage two is set up while the screen is black.
	/// After a one-second hold, the screen fades back and the briefing opens from page 0.
	/// </summary>
	void level10nextvehicle()
	{
		// The first placing wall is switched off before the fade.
		sv.placingWalls[0].SetActive (false);

		GM.BlackScreen.DOFade (0, 0);
		GM.BlackScreen.gameObject.SetActive (true);
		GM.BlackScreen.DOFade (1, 1f).OnComplete (() => {
			StartCoroutine (lm.LateFreeCamaraSet (sv.VehiclesParts [3], 0f));
			StartCoroutine (lm.LateFreeCamaradistanceset (25, 0f));
			StartCoroutine (LateOnOFF (sv.placingAnimation [1], true, 0f));

			StartCoroutine (LateOnOFF (sv.PickAnimation [1], true, 0f));
			sv.picks [1].GetComponent<BoxCollider> ().enabled = true;
			for (int i = 0; i < GM.CraneControlls.Length; i++) {
				GM.CraneControlls [i].SetActive (true);
			}
			for (int i = 0; i < GM.towerbtns.Length; i++) {
				GM.towerbtns [i].SetActive (false);
			}

			GM.BlackScreen.DOFade (0, 1).SetDelay(1).OnComplete (() => {
				GM.BlackScreen.gameObject.SetActive (false);
				MUI.currentPage = 0;
				MUI.btnOpenBriefing ();
			});
		});
	}
}
