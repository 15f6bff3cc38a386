/*
 * Grabs any object tagged Pick that enters this trigger. The object is parented to pickerPosition
 * and tweened there with DOTween, picked is set, and SwitchVehicle part 8 is hidden. Any collider
 * leaving clears picked and deactivates pickerPosition, and getPicked resets picked.
 */
using UnityEngine;
using DG.Tweening;
using major.Excavator;

public class ObjectsPicker : MonoBehaviour
{
    public GameObject pickerPosition;
    public bool picked = false;
    public GameObject exDirt, sandParticle;
    Collider otherObject;
    SwitchVehicle sv;
    // Use this for initialization
    void Start()
    {
        // sv is found one second after start, or by a Pick object entering before then.
        Invoke("lateget", 1f);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    void lateget()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }
    private void OnTriggerEnter(Collider other)
    {
        print(other.gameObject.tag);
        if (other.gameObject.tag == "Pick")
        {
            // SetParent keeps the world pose, then DOLocalMove slides the object to the picker's
            // origin over one second; its rotation is left unchanged.
            other.gameObject.transform.SetParent(pickerPosition.transform);
            other.gameObject.transform.DOLocalMove(new Vector3(0f, 0f, 0f), 1f);
            picked = true;
            if (sv == null) lateget();
            sv.VehiclesParts[8].SetActive(false);
        }
    }
    private void OnTriggerExit(Collider other)
    {
        picked = false;
        // Deactivating pickerPosition also hides every child parented to it, including a picked
        // object.
        pickerPosition.SetActive(false);
    }
    public void getPicked()
    {
        // otherObject is never assigned, so this block is skipped.
        if (otherObject != null && otherObject.gameObject)
        {


            otherObject.gameObject.transform.position = pickerPosition.transform.position;
            otherObject.gameObject.transform.rotation = pickerPosition.transform.rotation;
            otherObject.gameObject.transform.parent = pickerPosition.transform;
            if (otherObject.gameObject.GetComponent<Rigidbody>())
            {
                Destroy(otherObject.gameObject.GetComponent<Rigidbody>());
            }
            if (otherObject.gameObject.GetComponent<BoxCollider>())
            {
            }
        }


        picked = false;
    }
}
