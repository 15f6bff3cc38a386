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
        
        // Once past 550, every frame schedules another LevelComplete call two seconds later.
        if (count >550) {
            Invoke("lateLevelComplate", 2);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // Tiles are not retagged, so every entry counts, including repeat entries on the same
        // tile.
        if (other.tag == "Road")
        {
            
            count++;
            other.gameObject.GetComponent<MeshRenderer>().material = mat;

        }
    }
    void lateLevelComplate()
    {
        gm.LevelComplete();
    }
}
