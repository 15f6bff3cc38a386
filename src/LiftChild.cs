/*
 * Snaps an object tagged PlacingBody onto this transform when it enters the trigger, tweening it
 * into a fixed local pose over one second and swapping the vehicle's placing animations for its
 * pick animations before a MissionUI delay coroutine starts. The SwitchVehicle reference is only
 * looked up two seconds after Start, so the trigger handler relies on that lookup having run.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LiftChild : MonoBehaviour {
  SwitchVehicle SV;
  MissionUI MUI;
  int level;
  /// <summary>
  /// Selects which placement branch OnTriggerEnter uses; values other than 1 or 2 make the trigger
  /// do nothing.
  /// </summary>
  public int id = 1;
  // Start is called before the first frame update
  void Start() {
    Invoke("Lateget", 2);
    MUI = FindObjectOfType<MissionUI>();
    level = Preferences.Instance.Level;
  }

  // Update is called once per frame
  void Update() {

  }

  private void OnTriggerEnter(Collider other) {

    if (id == 1) {
      if (other.gameObject.tag == "PlacingBody") {
        // Parenting first makes the following local tweens relative to this object, so the placed
        // body is carried along with it.
        other.transform.parent = transform;
        other.transform.DOLocalMove(new Vector3(0.11f, -0.26f, 0.16f), 1);
        other.transform.DOLocalRotate(new Vector3(0.0f, 90f, 0f), 1);
        SV.placingAnimation[0].SetActive(false);
        SV.placingAnimation[1].SetActive(false);
        StartCoroutine(MUI.delayset(6, 4, 0));
        SV.PickAnimation[1].SetActive(true);
        SV.PickAnimation[0].SetActive(true);

      }
    }
    if (id == 2) {
      if (other.gameObject.tag == "PlacingBody") {
        other.transform.parent = transform;
        // Same sequence as id 1, but the body settles lower (-0.32 instead of -0.26 local y) and
        // delayset gets different arguments.
        other.transform.DOLocalMove(new Vector3(0.11f, -0.32f, 0.16f), 1);
        other.transform.DOLocalRotate(new Vector3(0.0f, 90f, 0f), 1);
        SV.placingAnimation[0].SetActive(false);
        SV.placingAnimation[1].SetActive(false);
        SV.PickAnimation[0].SetActive(true);
        SV.PickAnimation[1].SetActive(true);
        StartCoroutine(MUI.delayset(5, 2, 0.5f));
      }
    }
  }

  IEnumerator Late(GameObject obj, float time) {


    yield return new WaitForSeconds(time);
    transform.parent = obj.transform;
    obj.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
    obj.gameObject.GetComponent<BoxCollider>().enabled = false;
    Destroy(obj.gameObject.transform.parent.GetComponent<Rigidbody>());

  }
  void Lateget() {
    SV = FindObjectOfType<SwitchVehicle>();

  }
}
