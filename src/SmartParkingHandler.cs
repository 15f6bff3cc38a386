using UnityEngine;

/// <summary>
/// One machine of the smart parking, driven by smartTrriger: startMachine sends its platform on a
/// run to the other end of its travel, stop halts it where it is, and restartMachine lets a halted
/// run go on. animationBool is true while the platform moves.
/// </summary>
public class SmartParkingHandler : MonoBehaviour
{
    public GameObject platform;
    public float travel = 3f;
    public float speed = 1f;
    public bool animationBool;
    public bool stop;
    float bottom;
    bool goingUp;

    void Start()
    {
        bottom = platform.transform.localPosition.y;
    }

    public void startMachine()
    {
        // From either end the run goes to the other one; a halted run goes on the way it went.
        float y = platform.transform.localPosition.y;
        if (y <= bottom)
        {
            goingUp = true;
        }
        else if (y >= bottom + travel)
        {
            goingUp = false;
        }
        animationBool = true;
    }

    public void restartMachine()
    {
        animationBool = true;
    }

    void Update()
    {
        if (!animationBool)
        {
            return;
        }
        if (stop)
        {
            animationBool = false;
            return;
        }
        Vector3 p = platform.transform.localPosition;
        float end = goingUp ? bottom + travel : bottom;
        float step = speed * Time.deltaTime;
        if (Mathf.Abs(end - p.y) <= step)
        {
            p.y = end;
            animationBool = false;
        }
        else
        {
            p.y += end > p.y ? step : -step;
        }
        platform.transform.localPosition = p;
    }
}
