/*
 * Carries a "PlacingBody" object once it enters this trigger, then finishes the attachment when
 * attach() is called. OnTriggerEnter parents the object under this one and shows the attach button
 * with a one-second fill. It also hides level-specific placing animations, strips or adjusts
 * physics and plays the attach sound. attach() then finishes the job for that same stored
 * PickObject, with physics handling that depends on Preferences.Instance.Level. The static Picked
 * flag is shared by every instance, so one pick blocks new pickups everywhere until it is cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AttachOnCollision_QR2 : MonoBehaviour
{
    public GameObject btnDrop;
    public GameObject AttachObjectPosition;
    GameObject placeBase;
    public AudioClip attachSound;
    BridgeAI[] con;
	GameManager GM;
    SwitchVehicle sv;

    /// <summary>
    /// Static, so it is shared by all instances and reset to 0 by each Start; on levels 5, 7 and 9
    /// it counts attach() calls to choose which placing animation to hide.
    /// </summary>
    static int count;
	public int luv = 1;
    public Vector3 specialTransform;

    GameObject PickObject;

    MissionUI MUI;

    /// <summary>
    /// While true, OnTriggerEnter ignores new PlacingBody objects; Start and SetPicked are the only
    /// places that clear it.
    /// </summary>
    public static bool Picked = false;
    void Start()
    {
        con = FindObjectsOfType<BridgeAI>();

        Picked = false;

        GM = FindObjectOfType<GameManager>();
        MUI = FindObjectOfType<MissionUI>();

        count = 0;

        // sv stays null until LateGet runs, one second after Start.
        Invoke("LateGet", 1);
	}

    public void SetPicked(bool value)
    {
        Picked = value;
    }

    void Update()
    {
           
    }

	private void OnTriggerStay(Collider other)
	{
      
	}
	private void OnTriggerExit(Collider other)
	{
        // Runs for any collider leaving, whatever its tag.
        GM.AttachBtn.SetActive(false);
	}
	private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "PlacingBody" && Picked == false)
        {
            PickObject = col.gameObject;

            con = FindObjectsOfType<BridgeAI>();

            GM.AttachBtn.SetActive(true);
            // The zero-length tween snaps the fill to empty, so the one-second fill to 1 always
            // starts from 0; when that fill completes the button is hidden again.
            GM.AttachFilledImage.DOFillAmount(0, 0);

            GM.AttachFilledImage.DOFillAmount(1, 1).OnComplete(()=>
            {
                GM.AttachBtn.SetActive(false); 
            });

            PickObject = col.gameObject;

            print("Col Name" + col.gameObject.name);
            Picked = true;

            col.gameObject.transform.parent = this.gameObject.transform;
            // Each named place hides its own placing animation: place1 index 0, place2 index 1,
            // place3 index 2; place3 also shows pick animation 2 and opens the briefing on page 1.
            if (col.gameObject.name == "place1")
            {
                sv.placingAnimation[0].SetActive(false);
                StartCoroutine(MUI.delayset(2, 1, 0));
            }
            if (col.gameObject.name == "place2")
            {
                sv.placingAnimation[1].SetActive(false);
                StartCoroutine(MUI.delayset(2, 1, 0));

            }
            if (col.gameObject.name == "place3")
            {
                sv.placingAnimation[2].SetActive(false);
                sv.PickAnimation[2].SetActive(true);
                MUI.currentPage = 1;
                MUI.btnOpenBriefing();
            }

			// With luv set to 2 the Rigidbody is kept, so the carried object still has physics
			// while parented.
			if (luv != 2)
			{
                if (col.gameObject.GetComponent<Rigidbody>() != null)
                {
                    Destroy(col.gameObject.GetComponent<Rigidbody>());
                }
            }
           
         
           if (col.gameObject.GetComponent<BoxCollider>()!=null)
            {
                Debug.Log("Enter");
                // As a trigger, the collider no longer collides physically while the object is
                // carried.
                col.gameObject.GetComponent<BoxCollider>().isTrigger = true;
            }
		
			GM.AttachSound();
        }
    }

    IEnumerator rigidbodySetting(GameObject col, float time)
    {
        yield return new WaitForSeconds(time);
        col.gameObject.GetComponent<Rigidbody>().useGravity = false;
    }
    IEnumerator make_PickAgain()
    {
        yield return new WaitForSeconds(2);
        Picked = false;

        if (placeBase.GetComponent<Rigidbody>() != null)
        {
            Destroy(placeBase.GetComponent<Rigidbody>());
        }
    }

    void LateGet()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }
    /// <summary>
    /// Works on the object stored by the last OnTriggerEnter, so PickObject is null until something
    /// has entered.
    /// </summary>
    public void attach()
    {
        
            con = FindObjectsOfType<BridgeAI>();

            Picked = true;         
            PickObject.gameObject.transform.parent = this.gameObject.transform;

            if (Preferences.Instance.Level==4 && PickObject.gameObject.name == "wall 2")
            {
                sv.VehiclesParts[5].SetActive(false);  
            }

            // A freshly added BoxCollider has default settings, so the isTrigger set in
            // OnTriggerEnter does not carry over; levels 7 and 9 instead keep the Rigidbody but
            // make it kinematic and gravity-free.
            if (Preferences.Instance.Level != 7 && Preferences.Instance.Level != 9)
            {

                if (PickObject.gameObject.GetComponent<BoxCollider>() != null)
                {
                    Destroy(PickObject.gameObject.GetComponent<BoxCollider>());
                    PickObject.gameObject.AddComponent<BoxCollider>();
                }
               
                if (PickObject.gameObject.GetComponent<Rigidbody>() != null)
                {
                    Destroy(PickObject.gameObject.GetComponent<Rigidbody>());
                }
            }
			else
			{

                if (PickObject.gameObject.GetComponent<Rigidbody>() != null)
                {
                    PickObject.gameObject.GetComponent<Rigidbody>().useGravity = false;
                    PickObject.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                }
            }

            // Each call bumps count before indexing: the first call hides animation 0, the second
            // hides 1.
            if (Preferences.Instance.Level == 9 || Preferences.Instance.Level == 7 || Preferences.Instance.Level == 5)
            {
                count++;
                sv.placingAnimation[count - 1].SetActive(false);
            }
            GM.AttachBtn.SetActive(false);
        
    }
}
