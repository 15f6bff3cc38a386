/*
 * Moves each object in places onto the world position and rotation of the same index in picks, one
 * object at a time. Each move's OnComplete starts the next index. A click, or racksPlace, starts a
 * chain from index 0 at 0.01 seconds per item and sets the camera's far clip to 50. placeItems
 * runs a bounded chain from start to end at one second per item. Both chains share the stop flag,
 * and nothing in the shown code clears it, so after either chain ends every later call returns at
 * once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class rackshandler : MonoBehaviour, IPointerClickHandler {
    public GameObject[] picks, places;
    public GameObject rack;
    bool stop;
    public int animationCount,limit;
    public Camera cam;
    private int level;
    private SwitchVehicle sv;
    // Use this for initialization
    void Start() {
        stop = false;
        animationCount = 0;
        // Ties the unbounded chain's length to the number of places.
        limit = places.Length;
        level = Preferences.Instance.Level;
        Invoke("lateget", 1);
    }

    private void lateget()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }

    // Update is called once per frame
    void Update() {

    }
   public void OnPointerClick(PointerEventData eventData)
    {
        print("enterracks");
        placeAnimationspeed(0, 0.01f);
        cam.farClipPlane = 50;
    }
    public void racksPlace()
    {
        print("enterracks");
        placeAnimationspeed(0, 0.01f);
        cam.farClipPlane = 50;
    }
    public void placeAnimationspeed(int index, float speed)
    {
        if (stop)
            return;
        if (level != 10)
        {
            // Outside level 10 each item is detached and reparented under rack before it moves;
            // assigning transform.parent keeps its world pose.
            places[index].transform.parent = null;
            places[index].transform.parent = rack.transform;
        }
        Vector3 v = new Vector3(picks[index].transform.eulerAngles.x, picks[index].transform.eulerAngles.y, picks[index].transform.eulerAngles.z);
        Vector3 v2 = new Vector3(picks[index].transform.position.x, picks[index].transform.position.y, picks[index].transform.position.z);
        Vector3 v3 = new Vector3(picks[index].transform.localScale.x, picks[index].transform.localScale.y, picks[index].transform.localScale.z);
        // Only rotation and position are tweened, both in world space; scale is left as it is.
        places[index].transform.DORotate(v, speed);
        places[index].transform.DOMove(v2, speed).OnComplete(() => {
            // limit is set to the number of places in Start, so the chain stops after the last.
            animationCount++;
            // With four places, moves finish for indices 0 to 3. After the fourth, animationCount
            // is 4 and stop is set, so the call for index 4 returns before touching the arrays.
            if (animationCount == limit)
            {
                stop = true;
            }
            placeAnimationspeed(animationCount, speed);
        });
    }

    public void placeAnimationspeedLimit(int index,float speed,int Limit)
    {
        if (stop)
            return;
        if (level != 10)
        {
            places[index].transform.parent = null;
            places[index].transform.parent = rack.transform;
        }
        if (sv == null) lateget();
        // This overrides the rack parenting above, so in this chain every item ends up under
        // SwitchVehicle part 8 at any level. sv is fetched here if the delayed lookup has not run
        // yet.
        places[index].transform.parent = sv.VehiclesParts[8].transform;
        Vector3 v = new Vector3(picks[index].transform.eulerAngles.x, picks[index].transform.eulerAngles.y, picks[index].transform.eulerAngles.z);
        Vector3 v2 = new Vector3(picks[index].transform.position.x, picks[index].transform.position.y, picks[index].transform.position.z);
        Vector3 v3 = new Vector3(picks[index].transform.localScale.x, picks[index].transform.localScale.y, picks[index].transform.localScale.z);
        places[index].transform.DORotate(v, speed);
        places[index].transform.DOMove(v2, speed).OnComplete(() => {
            index++;
            // For placeItems(5, 2), items 2, 3 and 4 move. After item 4, index is 5 and equals
            // Limit, so stop is set and the call for 5 returns.
            if (index == Limit)
            {
                stop = true;
            }
            placeAnimationspeedLimit(index, speed,Limit);
        });
    }

    /// <summary>
    /// Animates items start up to end and turns off their Animators so these do not override the
    /// tweened transforms.
    /// </summary>
    public void placeItems(int end,int start)
    {
        placeAnimationspeedLimit(start, 1, end);
        // The Animators are turned off right away for every item in the range, before any of the
        // moves finish.
        for (int a = start; a < end; a++)
        {
            places[a].GetComponent<Animator>().enabled = false;
        }
    }
}
