/*
 * When the player enters this trigger, fades the screen to black over one second and, while it is
 * black, shows the first vehicle of slot 6 and moves it to the position and rotation of place. It
 * then fades back over two seconds and hides the black overlay.
 */
using DG.Tweening;
using UnityEngine;

public class QuickSwitch : MonoBehaviour
{
    public GameObject place;
    private GameManager gm;

    private LevelManager lm;
    private SwitchControl sc;
    private SwitchVehicle sv;
    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        lm = FindObjectOfType<LevelManager>();
        sc = FindObjectOfType<SwitchControl>();
        Invoke("LateGet", 2);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void LateGet()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }
    private void OnTriggerEnter(Collider other)
    {

        Debug.Log("other" + other.tag);
        // Only the Player tag starts the sequence; each such entry starts a fresh fade.
        if (other.tag == "Player" )
        {
            gm.BlackScreen.gameObject.SetActive(true);
            // Alpha is snapped to zero first, so the fade to black always starts from transparent.
            gm.BlackScreen.DOFade(0, 0);

            gm.BlackScreen.DOFade(1, 1).SetEase(Ease.Linear).OnComplete(delegate ()
          {
              
              // The vehicle is placed only in OnComplete, when the screen is fully black, so the
              // move is not seen.
              lm.playervehicles[6].Vehicles[0].SetActive(true);
              lm.playervehicles[6].Vehicles[0].transform.position = place.transform.position;
              lm.playervehicles[6].Vehicles[0].transform.eulerAngles = place.transform.eulerAngles;

              gm.BlackScreen.DOFade(0, 2).SetEase(Ease.Linear).OnComplete(delegate ()
              {

                   gm.BlackScreen.gameObject.SetActive(false);
                   
              });

          });
        }


    }
}
