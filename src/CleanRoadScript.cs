/*
 * Cleans "dirt" objects on trigger contact. Each one is retagged so it counts once, its mesh and
 * collider are switched off, and its first child is activated. When sp is 1 the hit is counted,
 * and the percentage is shown in SwitchVehicle part 2's Text and part 3's Image fill. The level
 * completes on the 71st hit. SwitchVehicle is only looked up one second after Start, so the
 * progress updates rely on that lookup having run.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class cleanroadscript : MonoBehaviour {
    private GameObject[] count;
    public int sp = 1;
    GameManager gm;
    public GameObject Hand;
    private int current;
    private int Level;
    int c;
    private bool check;
    private SwitchVehicle sv;
    private float v,value;
    // Use this for initialization
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        Level = Preferences.Instance.Level;
        Invoke("LateGet", 1);
        if (Level == 2)
        {
            // On level 2 Hand turns to 180 degrees on y over one second, repeating forever.
            Hand.transform.DOLocalRotate(new Vector3(0, 180, 0), 1).SetLoops(-1).SetEase(Ease.InSine);
        }
        c = 0;
        value = 0;
    }

    private void LateGet()
    {
        sv = FindObjectOfType<SwitchVehicle>();
    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnTriggerEnter(Collider other)
    {
        print("enter");

        if (other.gameObject.tag == "dirt")
        {
            other.gameObject.tag = "Un";
            other.gameObject.GetComponent<MeshRenderer>().enabled = false;
            other.gameObject.GetComponent<MeshCollider>().enabled = false;
            other.gameObject.transform.GetChild(0).gameObject.SetActive(true);

                if (sp == 1)
            {
                c++;
                // After 35 hits, value is 35 / 71 * 100 ≈ 49.3, so the text shows "49%" and the
                // fill goes to 0.493.
                value = c / 71f * 100f;
                sv.VehiclesParts[2].GetComponent<Text>().DOText((int)value + "%", 0.2f).SetEase(Ease.InSine);
                sv.VehiclesParts[3].GetComponent<Image>().DOFillAmount(value / 100, 0.2f).SetEase(Ease.InSine);

                // c > 70 first holds on the 71st hit, when value reaches 100.
                if (c > 70)
                {
                    gm.LevelComplete();
                }
            }
        }

    }
}
