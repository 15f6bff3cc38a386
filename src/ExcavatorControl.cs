/*
 * Drives four excavator joints (body yaw, boom, arm and bucket) once per physics step, using
 * integer State fields that are set from outside this class, where 1 or -1 moves a joint and any
 * other value holds it. Each joint reads its local Euler angle, maps it into the -180..180 range,
 * checks it against its min/max limit, then rotates by a fixed step and keeps the crane sound
 * playing. Bucket motion also has level-specific effects: on level 2 a picked load shows dirt and
 * tweens a vehicle part's scale, and dumping fills a hole; on level 6 dumping hides a sand or
 * gravel mesh. A static drop flag is raised while dumping and cleared by a delayed coroutine.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ExcavatorControl : MonoBehaviour
{
    [Header("Basic Excvator Controlls")]
    public Transform body;
    public Transform lBow;
    public Transform arm;
    public Transform hand;
    public float minBody;
    public float maxBody;
    public float minLBow;
    public float maxLBow;
    public float minArm;
    public float maxArm;
    public float minHand;
    public float maxHand;
    public int StateBody;
    public int StateLBow;
    public int StateArm;
    public int StateHand;
    public GameObject SandMesh, gravelMesh;
    public GameObject sandEffect;
    /// <summary>
    /// Static, so every ExcavatorControl instance shares one flag, and Start resets it for every
    /// instance.
    /// </summary>
    private static bool drop = false;

    [Header("Sounds Settings")]
    public AudioClip bodyClip;
    public AudioSource audBody;
    /// <summary>
    /// Scratch value holding the joint angle currently being checked, in signed degrees.
    /// </summary>
    float angle;

    [Header("Hand Controlls")]
    public GameObject handObj;
    public Transform objPosition;
    public Transform pickParent;
    public GameObject pickObject;
    public ObjectsPicker ObjectPick;

    private HoleFill hf;
    private LevelManager lm;
    private SandGravelHandler SG;
    private MixerHoleFillerClass mh;
    private SwitchVehicle sv;
    public AudioClip clipCrane;
    private AudioSource srcCrane;
    private GameManager gm;
    /// <summary>
    /// Cached at Start, but FixedUpdate reads Preferences.Instance.Level directly each time.
    /// </summary>
    int level;

    void Start()
    {
        lm = FindObjectOfType<LevelManager>();
        gm = FindObjectOfType<GameManager>();
        level = Preferences.Instance.Level;
        // hf, SG, mh and sv stay unset until LateFind runs two seconds later, and the dump branch
        // in FixedUpdate reads hf, SG and mh.
        Invoke("LateFind", 2);
        drop = false;
        // The sound source is created at runtime, and FixedUpdate restarts it whenever it has
        // stopped while a joint is moving.
        srcCrane = gameObject.AddComponent<AudioSource>();
        srcCrane.clip = clipCrane;
    }

    void LateFind()
    {
        hf = FindObjectOfType<HoleFill>();
        SG = FindObjectOfType<SandGravelHandler>();
        mh = FindObjectOfType<MixerHoleFillerClass>();
        sv = FindObjectOfType<SwitchVehicle>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionEnter(Collision other)
    {
    }
    public bool getDrop()
    {
        return drop;
    }

    public void setDrop(bool value)
    {
        drop = value;
    }

    void PickObject()
    {
    }

    void DropObject()
    {
    }
    /// <summary>
    /// Waits five seconds, then turns the bucket's BoxCollider back on.
    /// </summary>
    System.Collections.IEnumerator EnableCollider()
    {
        yield return new WaitForSeconds(5);
        hand.GetComponent<BoxCollider>().enabled = true;
    }

    private void FixedUpdate()
    {
        if (StateBody == 1)
        {
            angle = body.transform.localEulerAngles.y;
            // Euler angles come back in 0..360, so for example 350 becomes -10, which lets the
            // limits be negative values.
            angle = (angle > 180) ? angle - 360 : angle;
            // The limit is checked before the step, so a joint can pass it by one increment: with
            // maxBody 90 and angle 89.8, the body ends at 90.2.
            if (angle < maxBody)
            {
                body.localEulerAngles += new Vector3(0, 0.4f, 0);
                if (!srcCrane.isPlaying)
                {
                    srcCrane.Play();
                }
            }
        }
        else if (StateBody == -1)
        {
            angle = body.transform.localEulerAngles.y;
            angle = (angle > 180) ? angle - 360 : angle;
            if (angle > minBody)
            {
                body.localEulerAngles -= new Vector3(0, 0.4f, 0);
                if (!srcCrane.isPlaying)
                {
                    srcCrane.Play();
                }
            }
        }

        // Boom and arm turn about z at 0.3 degrees per step, slower than the body's 0.4.
        if (StateLBow == 1)
        {
            angle = lBow.transform.localEulerAngles.z;
            angle = (angle > 180) ? angle - 360 : angle;
            if (angle < maxLBow)
            {
                lBow.localEulerAngles += new Vector3(0, 0, 0.3f);
                if (!srcCrane.isPlaying)
                {
                    srcCrane.Play();
                }
            }
        }
        else if (StateLBow == -1)
        {
            angle = lBow.transform.localEulerAngles.z;
            angle = (angle > 180) ? angle - 360 : angle;
            if (angle > minLBow)
            {
                lBow.localEulerAngles -= new Vector3(0, 0, 0.3f);
                if (!srcCrane.isPlaying)
                {
                    srcCrane.Play();
                }
            }
        }

        if (StateArm == 1)
        {
            angle = arm.transform.localEulerAngles.z;
            angle = (angle > 180) ? angle - 360 : angle;
            if (angle < maxArm)
            {
                arm.localEulerAngles += new Vector3(0, 0, 0.3f);
                if (!srcCrane.isPlaying)
                {
                    srcCrane.Play();
                }
            }
        }
        else if (StateArm == -1)
        {
            angle = arm.transform.localEulerAngles.z;
            angle = (angle > 180) ? angle - 360 : angle;
            if (angle > minArm)
            {
                arm.localEulerAngles -= new Vector3(0, 0, 0.3f);
                if (!srcCrane.isPlaying)
                {
                    srcCrane.Play();
                }
            }
        }

        // Direction is reversed for the bucket: -1 raises the angle toward maxHand and 1 lowers it
        // toward minHand, at 1 degree per step.
        if (StateHand == -1)
        {
            angle = hand.transform.localEulerAngles.z;
            angle = (angle > 180) ? angle - 360 : angle;
            
            if (angle < maxHand)
            {
                hand.localEulerAngles += new Vector3(0, 0, 1);
                if (Preferences.Instance.Level == 2 && ObjectPick.picked)
                {
                    ObjectPick.exDirt.SetActive(true);
                    if (Preferences.Instance.Level == 2)
                    {
                        // A new two-second tween starts on every step that passes this check, so a
                        // part at scale 2 heads to 1.5, and once it is at 1.5 or less it heads to
                        // 1.
                        if (lm.sv[1].VehiclesParts[3].transform.localScale.x > 1.5)
                        {
                            lm.sv[1].VehiclesParts[3].transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 2);
                        }
                        else
                        {
                            lm.sv[1].VehiclesParts[3].transform.DOScale(new Vector3(1f, 1f, 1f), 2);
                        }
                    }
                    Debug.Log("Picked");
                }

            }
            // Outside the limit check, so the bucket sound plays whenever StateHand is nonzero,
            // even at a limit.
            if (!srcCrane.isPlaying)
            {
                srcCrane.Play();
            }
        }
        else if (StateHand == 1)
        {
            angle = hand.transform.localEulerAngles.z;
            angle = (angle > 180) ? angle - 360 : angle;
            if (angle > minHand)
            {
                hand.localEulerAngles -= new Vector3(0, 0, 1);
                drop = true;
                // Every dumping step sets drop and schedules it back to false three seconds later.
                StartCoroutine(LateDropOnOFF(false, 3));
                
                // The angle here was read before this step's decrement, so the dump effects begin
                // once the bucket is at -50 or lower.
                if (angle <= -50)
                {
                    print("Called");
                    // Hiding exDirt below means this block runs only once per picked load.
                    if (Preferences.Instance.Level == 2 && hf.areaFill && ObjectPick.exDirt.activeSelf)
                    {
                        ObjectPick.picked = false;
                        ObjectPick.exDirt.SetActive(false);
                        // Shows the sand particle and hides it about a second later, while
                        // FillSand runs at once.
                        StartCoroutine(LateObjectOnOff(ObjectPick.sandParticle, true, 0));
                        StartCoroutine(LateObjectOnOff(ObjectPick.sandParticle, false, 1));
                        hf.FillSand();
                    }

                    if (Preferences.Instance.Level == 6)
                    {
                        // A mesh is hidden only when exactly one of the sand or gravel checks is
                        // set and the mixer area check is true.
                        if (SG.getSandCheck() && !SG.getgravelcheck() && mh.getArea())
                        {
                            SandMesh.SetActive(false);
                        }
                        if (!SG.getSandCheck() && SG.getgravelcheck() && mh.getArea())
                        {
                            gravelMesh.SetActive(false);
                        }
                    }
                }
            }
            if (!srcCrane.isPlaying)
            {
                srcCrane.Play();
            }
        }
    }

    System.Collections.IEnumerator LateObjectOnOff(GameObject obj, bool value, float time)
    {
        yield return new WaitForSeconds(time);
        obj.SetActive(value);
    }
    System.Collections.IEnumerator LateDropOnOFF(bool value, float time)
    {
        yield return new WaitForSeconds(time);
        drop = value;
    }
}
