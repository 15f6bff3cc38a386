/*
 * Toggles the RCC camera's framing as the Player passes. A first entry with allow false sets
 * distance 16 and height 8 three seconds later, and sets allow. The next entry sets the camera
 * back to 10 and 6 and clears allow. allow is static, so all instances share it.
 */
using UnityEngine;
using DG.Tweening;

public class enterance1 : MonoBehaviour {
    GameManager gm;
    LevelManager lm;
    static bool allow = false;

    // Use this for initialization
    void Start() {
        gm = FindObjectOfType<GameManager>();
        lm = FindObjectOfType<LevelManager>();
        allow = false;

    }

    // Update is called once per frame
    void Update() {

    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Player") {
            // allow is only set when delay runs, so another entry within those three seconds
            // schedules a second delay.
            if (allow == false) {
                Invoke("delay", 3);
            } else {
                allow = false;
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 10;
                gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 6;
            }

        }
    }

    void delay() {
        gm.RCCcamera.GetComponent<RCC_Camera>().TPSDistance = 16;
        gm.RCCcamera.GetComponent<RCC_Camera>().TPSHeight = 8;
        allow = true;
    }

}
