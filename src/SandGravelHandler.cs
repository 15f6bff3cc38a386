/*
 * Records whether the excavator's Hand has touched the sand pile (Id 0) or the gravel pile (Id 1),
 * and shows the matching load mesh on the ExcavatorControl. The flags are static, so all instances
 * share them, and the accessors read or write that shared state.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SandGravelHandler : MonoBehaviour
{
    public int Id;
    /// <summary>
    /// Static, so every instance reads and writes these same two flags; each Start resets both to
    /// false.
    /// </summary>
    public static bool sandcheck;
    public static bool gravelcheck = false;
    private ExcavatorControl ex;

    // Start is called before the first frame update
    void Start()
    {
        gravelcheck = false;
        sandcheck = false;
        // ex is set only here, two seconds after Start, and a Hand entry needs it to show a mesh.
        Invoke("LateGet", 2f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other) {

        Debug.Log("id"+Id);
       
        if (other.gameObject.name == "Hand")
        {
            if (Id == 0)//sand
            {
                sandcheck = true;
                ex.SandMesh.SetActive(true);
            }
           if(Id == 1)//gravel
            {
                gravelcheck = true;
                ex.gravelMesh.SetActive(true);
            }
        }
       
       
        
    }
     void LateGet()
    {
        ex = FindObjectOfType<ExcavatorControl>();
    }
   /// <summary>
   /// These instance methods act on the static fields, so any instance reports or changes the
   /// shared flags.
   /// </summary>
   public bool getSandCheck()
    {
        return sandcheck;
    }
   public bool getgravelcheck()
    {
        return gravelcheck;
    }
   public void setSandCheck(bool value)
    {
        sandcheck = value;
    }
   public void setgravelcheck(bool value)
    {
        gravelcheck = value;
    }
}
