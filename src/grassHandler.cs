/*
 * Spins obj about its local x axis in an endless half-second tween. Each "grass" object it touches
 * is retagged so it counts once, shrunk to zero over half a second and then deactivated. The level
 * completes on the 180th.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public class grassHandler : MonoBehaviour {
    public GameObject obj;
    GameManager gm;
    int count;
    // Use this for initialization
    void Start() {
        obj.transform.DOLocalRotate(new Vector3(180, obj.transform.localEulerAngles.y, obj.transform.localEulerAngles.z), 0.5f).SetLoops(-1).SetEase(Ease.InSine);
        gm = FindObjectOfType<GameManager>();
        count = 0;
    }

    // Update is called once per frame
    void Update() {

    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "grass") {
            other.gameObject.tag = "Un";
            count++;
            other.gameObject.transform.DOScale(new Vector3(0, 0, 0), 0.5f).SetEase(Ease.InSine).OnComplete(() => {
                other.gameObject.SetActive(false);
            });
            // count > 179 first holds at 180, before that last object has finished shrinking.
            if(count >179) {
                gm.LevelComplete();
            }
        }
    }
}
