/*
 * Each frame, turns four ControlFreak2 axes into the -1, 0 or 1 state fields of the assigned
 * ExcavatorControl, and reads no input while ex is null.
 */
using UnityEngine;
using ControlFreak2;
using DG.Tweening;
using Doozy.Engine.UI;
using Doozy.Engine.Nody;
using UnityEngine.UI;
using TMPro;

public class ExControlls : MonoBehaviour
{

    public ExcavatorControl ex;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if(ex != null)
        {
            // Only near-full deflection counts: an axis value of 0.8 gives state 0, 0.95 gives 1
            // and -0.95 gives -1.
            if (CF2Input.GetAxis("ExBodyLR") > 0.9)
            {
                ex.StateBody = 1;
            }
            else if (CF2Input.GetAxis("ExBodyLR") < -0.9)
            {
                ex.StateBody = -1;
            }
            else
            {
                ex.StateBody = 0;
            }

            // The other three axes are inverted: pushing past 0.9 sets the state to -1, and
            // pushing past -0.9 sets it to 1.
            if (CF2Input.GetAxis("EXBodyU&D") > 0.9)
            {
                ex.StateLBow = -1;
            }
            else if (CF2Input.GetAxis("EXBodyU&D") < -0.9)
            {
                ex.StateLBow = 1;
            }
            else
            {
                ex.StateLBow = 0;
            }
            if (CF2Input.GetAxis("EXinnerBodyU&D") > 0.9)
            {
                ex.StateArm = -1;
            }
            else if (CF2Input.GetAxis("EXinnerBodyU&D") < -0.9)
            {
                ex.StateArm = 1;
            }
            else
            {
                ex.StateArm = 0;
            }
            
            if (CF2Input.GetAxis("ExInnerBodyLR") > 0.9)
            {
                ex.StateHand = -1;
            }
            else if (CF2Input.GetAxis("ExInnerBodyLR") < -0.9)
            {
                ex.StateHand = 1;
            }
            else
            {
                ex.StateHand = 0;
            }
        }
    }
}
