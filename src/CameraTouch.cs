/*
 * Lets the player tap or click two rack colliders in levels 9 and 10. Update casts a ray from this
 * camera through the pointer, and raycast acts only on hits in the "racks" layer. Each of the two
 * colliders acts at most once, guarded by stop1 and stop2, and adds to count. When both have
 * fired, level 9 completes the level after 20 s, and level 10 starts a chained camera tween
 * sequence after 16 s. sv is looked up lazily through lateget.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class CameraTouch : MonoBehaviour
{
    /// <summary>
    /// Read once in Start; only the values 9 and 10 change what this component does.
    /// </summary>
    int level;

    public rackshandler[] rh;
    public GameObject[] obj, picks;

    //vars
    GameManager gm;
    SwitchVehicle sv;
    MissionUI MUI;
    /// <summary>
    /// Number of distinct colliders handled so far; the stop flags keep it from passing 2, so
    /// reaching 2 means both were tapped.
    /// </summary>
    int count;
    bool stop1, stop2;

    Ray ray;
    void Start()
    {
        level = Preferences.Instance.Level;
        gm = FindObjectOfType<GameManager>();
        MUI = FindObjectOfType<MissionUI>();
        stop1 = stop2 = false;
        count = 0;

        // sv is looked up 1 s after Start, or by the level-10 branch if it is tapped sooner;
        // camerahandler uses it too.
        Invoke("lateget", 1);
    }
    void raycast()
    {
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, Mathf.Infinity, 1 << LayerMask.NameToLayer("racks")))
        {
            string targetName = hit.collider.gameObject.name;

            //level logic
            if (level == 9)
            {
                switch (targetName)
                {
                    case "Collider1":
                        // Update calls raycast every frame a touch is held, so without this flag
                        // the branch would repeat each frame.
                        if (!stop1)
                        {
                            obj[0].SetActive(false);
                            obj[2].GetComponent<Animator>().enabled = false;
                            rh[0].racksPlace();
                            count++;

                            if (count >= 2)
                            {
                                // Hides the Image of every button in gm.RCCbtn before the delayed
                                // completion.
                                for (int i = 0; i < gm.RCCbtn.Length; i++)
                                {
                                    gm.RCCbtn[i].GetComponent<Image>().enabled = false;
                                }

                                Invoke("lateLevelComplete", 20);
                            }
                            stop1 = true;
                        }

                        break;

                    case "Collider2":
                        if (!stop2)
                        {
                            obj[1].SetActive(false);
                            obj[3].GetComponent<Animator>().enabled = false;
                            rh[1].racksPlace();
                            count++;

                            if (count >= 2)
                            {
                                for (int i = 0; i < gm.RCCbtn.Length; i++)
                                {
                                    gm.RCCbtn[i].GetComponent<Image>().enabled = false;
                                }

                                Invoke("lateLevelComplete", 20);

                            }
                            stop2 = true;
                        }

                        break;

                }
            }

            if (level == 10)
            {
                // Covers a tap that arrives before the 1 s lateget Invoke has run.
                if (sv == null) lateget();
                print("emtercamllll" + targetName + level + stop1);
                switch (targetName)
                {
                    case "Collider1":
                        if (!stop1)
                        {
                            sv.VehiclesParts[6].SetActive(false);
                            // In this level Collider1 drives rh[1] and Collider2 drives rh[0], the
                            // reverse of level 9.
                            rh[1].placeItems(16, 9);
                            count++;

                            if (count >= 2)
                            {
                                // Whichever collider is tapped second schedules the tween
                                // sequence.
                                Invoke("camerahandler", 16);
                            }
                            stop1 = true;
                        }

                        break;

                    case "Collider2":
                        if (!stop2)
                        {
                            sv.VehiclesParts[7].SetActive(false);
                            rh[0].placeItems(8, 0);
                            count++;

                            if (count >= 2)
                            {
                                Invoke("camerahandler", 16);

                            }
                            stop2 = true;
                        }

                        break;

                }
            }

        }
    }
    void Update()
    {
        if (level == 9 || level == 10)
        {
            // A mouse release takes priority. Otherwise any held touch raycasts every frame, so
            // one long press re-hits the same collider repeatedly.
            if (Input.GetMouseButtonUp(0))
            {
                ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                raycast();
            }
            else if (Input.touchCount > 0)
            {
                ray = GetComponent<Camera>().ScreenPointToRay(Input.GetTouch(0).position);
                raycast();

            }
        }


    }

    void lateget()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }

    void lateLevelComplete()
    {
        gm.LevelComplete();
    }

    /// <summary>
    /// Runs a chain of tweens on VehiclesParts[4], each started from the previous one's OnComplete:
    /// move, rotate, move, rotate, move, rotate, move. Each step is 3 s and linear, about 21 s in
    /// all. It then sets the mission UI page and starts its animation coroutine.
    /// </summary>
    void camerahandler()
    {
        // Reparenting first makes part 8 ride along with every later move and rotation of part 4.
        sv.VehiclesParts[8].transform.SetParent(sv.VehiclesParts[4].transform);
        sv.VehiclesParts[5].GetComponent<Image>().enabled = false;

        sv.VehiclesParts[4].transform.DOLocalMove(new Vector3(11.05f, -2.58f, -20.07f), 3).SetEase(Ease.Linear).OnComplete(() => {


            sv.VehiclesParts[4].transform.DOLocalRotate(new Vector3(0, -66.918f, 0), 3, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(() =>
            {

                sv.VehiclesParts[4].transform.DOLocalMove(new Vector3(6.33f, -2.58f, -18.037f), 3).SetEase(Ease.Linear).OnComplete(() => {

                    sv.VehiclesParts[4].transform.DOLocalRotate(new Vector3(0, -121.183f, 0), 3, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        // This move is not chained; it runs over 1 s alongside the next 3 s move,
                        // in part 4's local space.
                        sv.VehiclesParts[8].transform.DOLocalMove(new Vector3(0.95f, -2.32f, 1.09f),1,false);
                        sv.VehiclesParts[4].transform.DOLocalMove(new Vector3(4.79f, -2.03f, -21.24f), 3, false).SetEase(Ease.Linear).OnComplete(() => {

                            sv.VehiclesParts[4].transform.DOLocalRotate(new Vector3(0, -90, 0), 3, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(() =>
                            {

                                sv.VehiclesParts[4].transform.DOLocalMove(new Vector3(4.837f, -2.03f, -20.984f), 3, false).SetEase(Ease.Linear).OnComplete(() => {

                                    // Reached only after the last tween completes, so the UI
                                    // change waits for the whole path.
                                    MUI.currentPage = 8;
                                    StartCoroutine(MUI.animation(0, 9));
                                });


                            });
                        });


                    });
                });

            });


        });
    }

}
