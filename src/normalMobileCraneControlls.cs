/*
 * Moves a crane from two ControlFreak2 axes, read each physics step under the names in
 * bodycontroll and ArmEx. The body turns 0.4 degrees per step about its local y axis, within
 * minBody to maxBody. The arm extends by raising arm3 and then arm2 by 0.01 per step, up to
 * minArmEx. It retracts in the reverse order, arm2 first and then arm3, down to maxArmEx.
 */
using UnityEngine;
using ControlFreak2;

public class normalMobileCraneControlls : MonoBehaviour
{
    public Transform body, lBow, arm2, arm3;
    public float minBody, maxBody, minLBow, maxLBow, maxArmEx, minArmEx;
    private Vector3 armspeed = new Vector3(0, .01f, 0);

    public int StateBody, StateLBow, StateRope, StateArm;

    public GameObject rope;
    public float maxrod, minrod, currentsize;
    public Transform position;
    [Header("Sounds Settings")]
    public AudioClip bodyClip;
    public AudioSource audBody;
    private float angle, m_fRopeExtension, yAxis;
    private Vector3 rodsize;
    public string bodycontroll;
    private GameObject controls;
    public string LBowRotation;
    public string ropecontroll;
    public string ArmEx;
    void Start()
    {

    }

    void FixedUpdate()
    {
        // The int cast truncates toward zero, so 0.99 becomes 0 and only a fully pushed axis of 1
        // or -1 moves anything.
        StateBody = (int)CF2Input.GetAxis(bodycontroll);
        StateArm = (int)CF2Input.GetAxis(ArmEx);
        // The value is negated first, so an axis of 1 hits case -1 and turns the body toward
        // maxBody, and -1 turns it toward minBody.
        switch (-StateBody)
        {
            case -1:
                angle = body.transform.localEulerAngles.y;
                // Maps the angle into signed degrees: 350 becomes -10 before it is compared with
                // the limits.
                angle = (angle > 180) ? angle - 360 : angle;
                if (angle < maxBody)
                {
                    body.localEulerAngles += new Vector3(0, .4f, 0);
                }
                break;
            case 1:
                angle = body.transform.localEulerAngles.y;
                angle = (angle > 180) ? angle - 360 : angle;
                if (angle > minBody)
                {
                    body.localEulerAngles -= new Vector3(0, .4f, 0);
                }
                break;
        }
        switch (StateArm)
        {
            case 1:
                // The checks are strict, so a segment can pass its limit by up to one 0.01 step
                // before the other segment takes over.
                if (arm3.localPosition.y < minArmEx)
                {
                    arm3.localPosition += armspeed;
                }
                else if (arm2.localPosition.y < minArmEx)
                {
                    arm2.localPosition += armspeed;
                }
                break;
            case -1:
                if (arm2.localPosition.y > maxArmEx)
                {
                    arm2.localPosition -= armspeed;
                }
                else if (arm3.localPosition.y > maxArmEx)
                {
                    arm3.localPosition -= armspeed;
                }
                break;
        }
    }
}
