using UnityEngine;

public class RoadCreaterHandler : MonoBehaviour
{
    int count;
    GameManager gm;
    public Material mat;
    // Start is called before the first frame update
    void Start()
    {
        count = 0;
        gm = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        
        // Once past 550, LevelComplete is called two seconds later, once: Update is switched off.
        if (count >550) {
            Invoke("lateLevelComplate", 2);
            enabled = false;
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // Retagging makes each tile count only once.
        if (other.tag == "Road")
        {
            other.gameObject.tag = "Un";
            count++;
            other.gameObject.GetComponent<MeshRenderer>().material = mat;

        }
    }
    void lateLevelComplate()
    {
        gm.LevelComplete();
    }
}
