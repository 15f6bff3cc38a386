/*
 * Scales the first child of each "Seeding" object to v over one second and retags the object so it
 * counts once. The count is shown as a percentage of total, and the GameManager's FC is set before
 * the level completes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class seeding : MonoBehaviour {
    public Vector3 v;
    GameManager gm;
    private int count;
    public int level;
    public float total=299;

    // Use this for initialization
    void Start()
    {
        count = 0;
        gm = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update() {

    }
    private void OnTriggerEnter(Collider other)
    {
        print(other.gameObject.tag);
        if (other.gameObject.tag == "Seeding")
        {
            other.gameObject.tag = "Un";
            other.gameObject.transform.GetChild(0).gameObject.transform.DOScale(v, 1).SetEase(Ease.InSine);
            count++;
            float percent = count / ((float)total) * 100;
            gm.ProgressText.DOText((int)percent + "%", 0).SetEase(Ease.InSine);
            // With total 299, this first holds at count 300. The text already shows "100%" at 299,
            // and at 300 it shows (int)(300 / 299 * 100) = 100.
            if (count >total)
            {
                gm.FC = 'S';
                gm.LevelComplete();
            }
        }
    }
}
