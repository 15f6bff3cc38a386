/*
 * Moves a crane each physics step, driven by state fields set from outside. StateRotatPart turns
 * rotatPart 0.4° per step within its limits. StateScroll slides scrollPart along x between -5 and
 * -26. The moveDown and moveUp flags, set by the pointer handlers, shorten or lengthen the rope's
 * y scale. Each motion has its own AudioSource, created in Start and started only when it is not
 * already playing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CranController : MonoBehaviour {
    [Header("Basic Excvator Controlls")]
    public Transform rotatPart;
    public Transform scrollPart;
    public float minRotatePart;
    public float maxRotatePart;
    public float minScroll;
    public float maxScroll;
    public int StateRotatPart; // -1:Right 0:static 1:Left
    public int StateScroll;    // -1:Decrease 0:static 1:increase
    public GameObject rope;
    public GameObject hook;
    public Transform position;
    public Transform hookPosition;

    [Header("Sounds Settings")]
    public AudioClip bodyClip;
    public AudioSource audBody;
    private float angle;
    /// <summary>
    /// Static, so it is shared by every crane instance; Start resets it to 0.
    /// </summary>
    static float ropeScaleY = 0;
    GameManager gm;


    public AudioClip clipRope, clipCrane, clipTrolly;
    /// <summary>
    /// Three separate sources let rotation, trolley and rope sounds play at the same time.
    /// </summary>
    AudioSource srcRope, srcCrane, srcTrolly;

    void Start () {
        ropeScaleY = 0;
        gm = FindObjectOfType<GameManager>();

        srcRope = gameObject.AddComponent<AudioSource>();
        srcRope.clip = clipRope; 
        srcCrane = gameObject.AddComponent<AudioSource>();
        srcCrane.clip = clipCrane;
        srcTrolly = gameObject.AddComponent<AudioSource>();
        srcTrolly.clip = clipTrolly;
    }

    bool moveDown = false;
    bool moveUp = false;
    /// <summary>
    /// Running rope length; it starts at 1, and ropeScaleY is its absolute value.
    /// </summary>
    float yAxis = 1;
    // Update is called once per frame

    void FixedUpdate()
    {
        // The hook is snapped to hookPosition every step instead of being parented to it.
        hook.transform.position = hookPosition.transform.position;
        // Rotation
        switch (StateRotatPart)
        {
            case 1:
                angle = rotatPart.transform.localEulerAngles.y;

                // localEulerAngles.y lies in 0..360. Mapping values above 180 to negatives lets
                // the limits be signed; for example, 350 becomes -10.
                angle = angle > 180 ? angle - 360 : angle;
                // Checked before the step, so rotation can overshoot the limit by up to 0.4°.
                if (angle < maxRotatePart)
                {
                  
                    {
                        rotatPart.localEulerAngles += new Vector3(0, 0.4F, 0);
                    }
                }
                // Sound keeps playing while the state is 1, even when rotation is held at the
                // limit.
                if (!srcCrane.isPlaying)
                {
                    srcCrane.Play();
                }
                break;
            case -1:
                angle = rotatPart.transform.localEulerAngles.y;

                angle = angle > 180 ? angle - 360 : angle;
              
                if (angle > minRotatePart)
                {
                    { 
                        rotatPart.localEulerAngles -= new Vector3(0, 0.4F, 0);
                    }
                }
                if (!srcCrane.isPlaying)
                {
                    srcCrane.Play();
                }
                break;
        }

        switch (StateScroll)
        {
            case -1:
                // Moves at 5 units/s while x is below -5; case 1 moves the other way until -26.
                // Sound starts only while actually moving.
                if (scrollPart.transform.localPosition.x < -5)
                {
                    scrollPart.transform.Translate(Vector3.right * Time.deltaTime * 5);
                    if (!srcTrolly.isPlaying)
                    {
                        srcTrolly.Play();
                    }
                }
                else
                {
                    break;
                }
                    break;
               
            case 1:
                if (scrollPart.transform.localPosition.x > -26)
                {
                    scrollPart.transform.Translate(-Vector3.right * Time.deltaTime * 5);
                    if (!srcTrolly.isPlaying)
                    {
                        srcTrolly.Play();
                    }
                }
                else
                {
                    break;
                }
                break;
                    
                    
        }
        {
          
            if (moveDown)
            {
                // Each step subtracts 0.01, so from the initial 1 it takes about 99 steps to reach
                // the 0.01 floor.
                if (rope.transform.localScale.y > 0.009999329)
                {
                    yAxis -= .01f;
                    ropeScaleY = Mathf.Abs(0 - yAxis);
                    Debug.Log("Down");
                    rope.transform.localScale = new Vector3(rope.transform.localScale.x,ropeScaleY, rope.transform.localScale.z);
                    if (!srcRope.isPlaying)
                    {
                        srcRope.Play();
                    }
                }
                


            }
            if (moveUp)
            {
                // The limit is checked on ropeScaleY, not on the rope's actual scale. From 1,
                // reaching 2.18 takes 118 steps.
                if (ropeScaleY < 2.18f)
                {
                    yAxis += .01f;
                    ropeScaleY = Mathf.Abs(0 - yAxis);
                    rope.transform.localScale = new Vector3(rope.transform.localScale.x, ropeScaleY, rope.transform.localScale.z);
                    if (!srcRope.isPlaying)
                    {
                        srcRope.Play();
                    }
                }
            }
        }

    }
    /// <summary>
    /// Pointer handlers for UI buttons. If both flags are true, the down and up steps cancel out
    /// each physics step while the rope sound still plays.
    /// </summary>
    public void DownPointerDown()
    {
        moveDown = true;
    }public void DownPointerUp()
    {
        moveDown = false;
    }
    public void UpPointerDown()
    {
        moveUp = true;
    }  public void UpPointerUp()
    {
        moveUp = false;
    }
}
