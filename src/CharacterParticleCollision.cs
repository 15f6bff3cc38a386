/*
 * Counts particle hits on objects tagged "Watering" and shows them as a percentage of total. Each
 * hit object is retagged "Un" so it counts once. Its first child's mesh is hidden, and that
 * child's own first child is scaled to v with y replaced by height. Once the count reaches total,
 * the GameManager's FC is set and the level completes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class characterparticlecollision : MonoBehaviour {
    public Vector3 v;
    public float height;
    private int count;
    public int total = 340;
    GameManager gm;

    // Use this for initialization
    void Start()
    {
       count = 0;
        gm = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update() {

    }

    void OnParticleCollision(GameObject other)
    {
        if (other.gameObject.tag == "Watering")
        {

            other.gameObject.tag = "Un";
            GameObject g = other.gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;
            other.gameObject.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = false;
            v = new Vector3(v.x, height, v.z);
            g.transform.DOScale(v, 1).SetEase(Ease.InSine);
            count++;
            // With total 340, 17 hits give 17 / 340 * 100 = 5, shown as "5%".
            float percent = (float)count / (float)total * 100f;
            gm.ProgressText.DOText((int)percent + "%", 0).SetEase(Ease.InSine);

            // count > total - 1 is the same as count >= total, so with 340 this fires on the 340th
            // hit.
            if (count > total-1)
            {
                gm.FC = 'W';
                gm.LevelComplete();
            }
        }
    }
}
