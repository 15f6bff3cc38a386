/*
 * Places wooden pieces one per trigger entry. On each "woodentrriger" contact, the piece at count
 * gets a BoxCollider and is parented under SwitchVehicle part 4. Over speed seconds it is moved,
 * rotated and scaled onto the matching pick object. The current arrow is hidden and the next arrow
 * and trigger are shown. count is static, so every instance shares one progress counter, and Start
 * resets it to zero. Once twelve pieces are placed, the level completes two seconds later.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class woodenhandler : MonoBehaviour {
    public GameObject[] pick, placing, arrows, trrigers;
    public float speed;
    private static int count = 0;
    SwitchVehicle sv;
    GameManager gm;
    // Use this for initialization
    void Start()
    {
        count = 0;
        gm = FindObjectOfType<GameManager>();
        Invoke("lateget", 0.5f);
    }
    private void lateget()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }
    // Update is called once per frame
    void Update()
    {
    }
    void OnTriggerEnter(Collider other)
    {
        print(other.gameObject.tag);
        if (other.gameObject.tag == "woodentrriger")
        {
            // For count 0 or 1 only arrows[count] is hidden. From 2 to 11 the previous arrow and
            // trigger are hidden instead, so count 5 hides arrows[4] and trrigers[4].
            if (count > 1 && count < 12)
            {
                arrows[count - 1].SetActive(false);
                trrigers[count - 1].SetActive(false);
            }
            else
            {
                arrows[count].SetActive(false);
            }
            placing[count].AddComponent<BoxCollider>();
            placing[count].gameObject.transform.parent = null;
            placing[count].gameObject.transform.SetParent(sv.VehiclesParts[4].transform);
            placing[count].gameObject.transform.DORotate(pick[count].transform.eulerAngles, speed);
            placing[count].gameObject.transform.DOMove(pick[count].transform.position, speed).OnComplete(() => {
            });
            placing[count].gameObject.transform.DOScale(pick[count].transform.localScale, speed);
            count++;
            // After the twelfth piece count is 12, so no next arrow is shown and the check below
            // schedules completion.
            if (count < 12)
            {
                arrows[count].SetActive(true);
                trrigers[count].SetActive(true);
            }
            if (count > 11)
            {
                Invoke("latelevelcomplete", 2);
            }
        }
    }
    void latelevelcomplete()
    {
        gm.LevelComplete();
    }
}
