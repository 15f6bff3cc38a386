/*
 * Turns each target into a blast when a collider named "Hand" enters it, then raises a percentage
 * shown in text by 10 per hit. The hit count is static and shared across instances. Each
 * instance's Update polls it and completes the level one second after it reaches 10.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class BlastHandler : MonoBehaviour
{
    public GameObject Obj, Blast;
    GameManager gm;
    static int count = 0;

    static int precount;

    public Text text;
    bool updateStop;

    public GameObject TextObj;

    // Start is called before the first frame update
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        count = 0;
        precount = 0;
        updateStop = false;

        if (Preferences.Instance.Level == 1)
        {
            TextObj.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!updateStop)
        {
            // Ten hits reach 100%.
            if (count >= 10)
            {
                Invoke("lateLevelComplete", 1);
                updateStop = true;

            }
        }
    }

    void lateLevelComplete()
    {
        gm.LevelComplete();

    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("Enter collision" +precount);
        if (other.name == "Hand")
        {
            // Disabling the collider keeps the same target from counting twice.
            GetComponent<BoxCollider>().enabled = false;
            Obj.SetActive(false);
            Blast.SetActive(true);
            count++;

            int i = 0;

            // Third hit: count 3 gives p 30 and precount 20, so i tweens from 20 to 30 over 0.25 s
            // and the text runs from "20%" to "30%".
            int p = count * 10;
            precount = p - 10;
         
            DOTween.To(() => precount, x => i = x, p, .25f).OnUpdate(()=>
            {
                text.text = i + "%";
            });


        }
    }



}
