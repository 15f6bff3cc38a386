/*
 * Drives a crane rig from four ControlFreak2 axes read each physics step. The body turns on its
 * local Y axis, lBow pitches on its local X axis, two arm sections slide along local Z one after
 * the other, and an UltimateRope length follows an accumulated target. Each axis value is cast to
 * an int and acted on only when it truncates to 1 or -1, moving a fixed step per FixedUpdate until
 * a limit field is reached. Rotation limits are compared in signed degrees, and arm and rope
 * limits in positions and lengths.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using HeavyDutyInspector;
public class MobileCrane : MonoBehaviour
{
   
    [Header("Basic Excvator Controlls")]
	public Transform body;
	public Transform lBow;
	public Transform arm2;
    public Transform arm3;
    /// <summary>
    /// These are signed degrees, for example -90 and 90, because the angle is remapped into
    /// -180..180 before it is compared.
    /// </summary>
    public float minBody;
    public float maxBody;
    public float minLBow;
    public float maxLBow;
    public float maxArmEx;
    public float minArmEx;
    /// <summary>
    /// These are public, but FixedUpdate overwrites each one from its axis every step, so a value
    /// written from outside lasts at most until the next step.
    /// </summary>
    public int StateBody;
    public int StateLBow;
    public int StateRope;
    public int StateArm;
    public GameObject rope;
    public float maxrod;
    public float minrod;
    public float currentsize;
    public Transform position;
    [Header("Sounds Settings")]
    public AudioClip bodyClip;
    public AudioSource audBody;

  
    private float angle;
    private float yAxis;
    Vector3 rodsize;
    private GameObject controls;
    /// <summary>
    /// The arm sections slide 0.05 local units along Z per FixedUpdate.
    /// </summary>
    Vector3 armspeed = new Vector3(0f, 0f, 0.05f);
    public string bodycontroll;
    public string LBowRotation;
    public string ropecontroll;
    public string ArmEx;
    public UltimateRope Rope;
    public float RopeExtensionSpeed, RopeShortenSpeed;
    /// <summary>
    /// Target rope extension, held within 0..Rope.ExtensibleLength whenever a Rope is assigned.
    /// </summary>
    private float m_fRopeExtension;
    // Use this for initialization
    void Start()
    {

    }

    void FixedUpdate()
    {
        
        // The int cast truncates toward zero, so an axis at 0.99 gives 0 and nothing moves; only a
        // full deflection gives 1 or -1.
        StateBody = (int)ControlFreak2.CF2Input.GetAxis(bodycontroll);
        StateLBow = (int)ControlFreak2.CF2Input.GetAxis(LBowRotation);
        StateRope = (int)ControlFreak2.CF2Input.GetAxis(ropecontroll);
        StateArm = (int)ControlFreak2.CF2Input.GetAxis(ArmEx);


       

        // The body state is negated, so an axis of +1 lands in case -1 and adds yaw.
        switch (-StateBody)
        {
            case -1:
                angle = body.transform.localEulerAngles.y;
                // localEulerAngles returns 0..360, and values above 180 are shifted down, so 350
                // becomes -10 and can be compared with a negative limit. The check comes before
                // the 0.4 degree step, so the body can pass the limit by one step: 29.8 against a
                // maxBody of 30 ends at 30.2.
                angle = angle > 180 ? angle - 360 : angle;
                if (angle < maxBody)
                {
                    body.localEulerAngles += new Vector3(0f, 0.4f, 0f);
                }
                break;
            case 1:
                angle = body.transform.localEulerAngles.y;
                angle = angle > 180 ? angle - 360 : angle;
                if (angle > minBody)
                {
                    body.localEulerAngles -= new Vector3(0f, 0.4f, 0f);
                }
                break;
        }

        switch (StateLBow)
        {
            case 1:
                angle = lBow.transform.localEulerAngles.x;
                angle = angle > 180 ? angle - 360 : angle;
                if (angle < maxLBow)
                {
                    lBow.localEulerAngles += new Vector3(0.4f, 0f, 0f);
                }
                break;

            case -1:
                angle = lBow.transform.localEulerAngles.x;
                angle = angle > 180 ? angle - 360 : angle;
                if (angle > minLBow)
                {
                    lBow.localEulerAngles -= new Vector3(0.4f, 0f, 0f);
                    }
                break;
        }
        // Moving toward smaller Z, arm2 goes first and arm3 moves only once arm2 has reached
        // maxArmEx; extending reverses that order. So maxArmEx acts as the lower Z bound and
        // minArmEx as the upper one.
        switch (StateArm)
        {
            case 1:
                if(arm2.localPosition.z > maxArmEx)
                {
                    arm2.localPosition -= armspeed;
                }
                else if (arm3.localPosition.z > maxArmEx)
                {
                    arm3.localPosition -= armspeed;
                }
                break;
            case -1:
                if (arm3.localPosition.z < minArmEx)
                {
                    arm3.localPosition += armspeed;
                }
                else if (arm2.localPosition.z < minArmEx)
                {
                    arm2.localPosition += armspeed;
                }
                break;
        }
        
        switch (StateRope)
        {
            case -1:
                // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the speeds are
                // units per second of game time.
                m_fRopeExtension += Time.deltaTime * RopeExtensionSpeed;
                break;
            case 1:
                m_fRopeExtension -= Time.deltaTime * RopeShortenSpeed;
                break;
        }

        if (Rope != null)
        {
            m_fRopeExtension = Mathf.Clamp(m_fRopeExtension, 0.0f, Rope.ExtensibleLength);
            // ExtendRope is given the difference between target and current extension: a target of
            // 2.0 with a current extension of 1.5 asks for 0.5 more.
            Rope.ExtendRope(UltimateRope.ERopeExtensionMode.LinearExtensionIncrement, m_fRopeExtension - Rope.m_fCurrentExtension);
        }
    }
}
