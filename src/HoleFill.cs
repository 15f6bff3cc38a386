/*
 * Fills a hole in two stages when FillSand is called while an excavator part named Hand, Arm or
 * LBow is inside this trigger. Each stage moves fillSand to a new local height and scales
 * sv.VehiclesParts[3] over two seconds.
 */
using UnityEngine;
using DG.Tweening;

public class HoleFill : MonoBehaviour
{
    public GameObject fillSand;
    public bool areaFill;
    GameManager gm;
    SwitchVehicle sv;
    bool twoDrop;
    int armParts;
    // Start is called before the first frame update
    void Start()
    {
        areaFill = false;
        twoDrop = false;
        gm = FindObjectOfType<GameManager>();
        sv = FindObjectOfType<SwitchVehicle>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("Ennter: "+other.name);
        if(other.name == "Hand"|| other.name == "Arm" || other.name == "LBow")
        {
            Debug.Log("EnnterR: " + other.name);
            // Counts overlapping parts, so one part leaving does not clear areaFill while another
            // is still inside.
            armParts++;
            areaFill = true;
            
        }
    }
    private void OnTriggerExit(Collider other)
    {
        // areaFill is cleared once the last of the parts that set it has left.
        if(other.name == "Hand"|| other.name == "Arm" || other.name == "LBow")
        {
            armParts--;
            areaFill = armParts > 0;
        }
    }
    public void FillSand()
    {
        if (areaFill)
        {
            // The first call lowers fillSand to -0.85 and grows the part to 1.5; every later call
            // moves fillSand to -0.56 and shrinks the part to 0.5.
            if (!twoDrop)
            {
                fillSand.transform.DOLocalMoveY(-0.85f, 2f);
                twoDrop = true;
                sv.VehiclesParts[3].transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 2f);
            }
            else
            {
                
                fillSand.transform.DOLocalMoveY(-0.56f, 2f);
                sv.VehiclesParts[3].transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 2f);
                if (Preferences.Instance.Level == 2)
                {
                    // On level 2, each such later call schedules LevelComplete by name three
                    // seconds afterwards.
                    Invoke("LateLevelCompleteUP", 3f);
                }
            }
        }
    }
    public void LateLevelCompleteUP()
    {
            gm.LevelComplete();
    }
}
