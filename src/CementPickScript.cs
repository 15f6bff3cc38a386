using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class CementPickScript : MonoBehaviour
{
    public GameObject pick1;
    public GameObject PickAnimation;
    GameManager gm;

    /// <summary>
    /// Static fields outlive scene reloads, so Start resets twoCheck.
    /// </summary>
    static bool twoCheck = false;

    // Use this for initialization
    void Start()
    {
        twoCheck = false;
        gm = FindObjectOfType<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "BoxPick")
        {

            // PickCount rises only when the 2 s tween finishes, so twoCheck, set at once, keeps a
            // second bag arriving within those 2 s out of this branch.
            if (Preferences.Instance.PickCount == 0 && !twoCheck)
            {
				var rigid=GetComponent<Rigidbody>();
				var boxcol=GetComponent<BoxCollider>();

				// With no Rigidbody or BoxCollider left, the bag rides along as a child instead of
				// being pushed by physics.
				Destroy(rigid);
				Destroy(boxcol);
                
                transform.parent = other.transform;
                transform.DOLocalMove(new Vector3(0, 0, 0), 2).OnComplete(() => {
                    Preferences.Instance.PickCount++;
                });
                transform.DOLocalRotate(new Vector3(0, 0, 0), 2);
                transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                twoCheck = true;
            }
            else
            {
                transform.parent = other.transform;
				transform.DOLocalMove (new Vector3 (0, 0, 0), 2);
                transform.DOLocalRotate(new Vector3(0, 0, 0), 2);
				Destroy(GetComponent<Rigidbody>());
				Destroy(GetComponent<BoxCollider>());
                transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                PickAnimation.SetActive(false);

                // A bag picked when PickCount is already non-zero ends the level 3 s later.
                Invoke("LateLevelcomplete", 3);
            }
        }
    }

    void LateLevelcomplete()
    {
        gm.LevelComplete();
    }


}
