/*
 * Harvests objects tagged "Harvesting" that enter this trigger. Each one is retagged, hidden and
 * stripped of its BoxCollider; a copy of Particle is spawned under this transform and switched off
 * after two seconds, and gm.ProgressText shows count as a percentage of total. When count reaches
 * total, gm.FC is set to 'H' and gm.LevelComplete is called. When the saved "Field" preference is
 * 2, hits are also tallied by object name into four groups, and each group, on passing its
 * threshold, scales up a pair of VehiclesParts in lm.farmLevelsSV[1].Levels[3] once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;

public class Harvesting : MonoBehaviour
{
	private int count;
	/// <summary>
	/// Number of hits needed to complete the level; a value set in the inspector overrides 338.
	/// </summary>
	public int total =338;
	/// <summary>
	/// With id 2, the first child of each harvested object is also hidden.
	/// </summary>
	public int id = 1;
	public GameObject Particle;
	public GameObject breakPrefab;
	GameManager gm;
    LevelManager lm;
    bool nonagain;
    int count1, count2, count3, count4;
    /// <summary>
    /// Each flag makes its group's scale-up run only once, even as that group's count keeps rising.
    /// </summary>
    bool count1bool, count2bool, count3bool, count4bool;
    // Start is called before the first frame update
    void Start()
    {
		count = 0;
        gm = FindObjectOfType<GameManager>();
        lm = FindObjectOfType<LevelManager>();
        x = 0;
        nonagain = false;
        count1 = 0;
        count2 = 0;
        count3 = 0;
        count4 = 0;
        count1bool = false;
        count2bool = false;
        count3bool = false;
        count4bool = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Harvesting")
        {
            other.gameObject.tag = "Un";
            // The template is activated before copying, so the Instantiate copy starts active.
            Particle.SetActive(true);
            other.gameObject.GetComponent<MeshRenderer>().enabled = false;
            // Destroying the collider, together with the retag, keeps a harvested object from
            // counting twice.
            Destroy(other.gameObject.GetComponent<BoxCollider>());
            GameObject g = other.gameObject.transform.parent.gameObject;
            count++;
            GameObject P = Instantiate(Particle, other.transform.localPosition, other.transform.rotation, transform) as GameObject;
            P.transform.localEulerAngles = new Vector3(0, 0, 0);
            // The copy is first placed at the harvested object's local position, then reset to a
            // fixed local pose under this transform.
            P.transform.localPosition = new Vector3(0, 0.161f, 0);
            StartCoroutine(onOff(P, false, 2f));
            if (id == 2)
            {
                other.gameObject.transform.GetChild(0).gameObject.SetActive(false);
            }
            // Example: count 169 with total 338 gives 50, shown as "50%"; the zero duration sets
            // the text at once.
            float value = ((float)count / (float)total) * 100;
            gm.ProgressText.DOText(((int)value) + "%", 0f).SetEase(Ease.Linear);
            if (PlayerPrefs.GetInt("Field") == 2)
            {
                calohaybale(other.gameObject);
            }
            // Same as count >= total; with total 338 it fires on the 338th hit and on any later
            // one.
            if (count>(total-1))
            {
                gm.FC = 'H';
                gm.LevelComplete();
            }
        }
    }
    public IEnumerator onOff(GameObject obj,bool Value,float time)
    {
        yield return new WaitForSeconds(time);
        obj.SetActive(Value);
    }
   /// <summary>
   /// Loads the scene named "LoadingScene" by name.
   /// </summary>
   void lateloadingscreen()
    {
        Application.LoadLevel("LoadingScene");
    }
    /// <summary>
    /// Counts only objects named exactly 1C to 4C. Group 1 triggers at its 52nd hit (&gt;=), while
    /// groups 2, 3 and 4 use strict comparisons and trigger at their 76th, 75th and 79th hits.
    /// </summary>
    void calohaybale(GameObject obj)
    {
        if(obj.name == "1C")
        {
            count1++;
        }
        if (obj.name == "2C")
        {
            count2++;
        }
        if (obj.name == "3C")
        {
            count3++;
        }
        if (obj.name == "4C")
        {
            count4++;
        }

        if (count1>=52 && !count1bool)
        {
            count1bool = true;
            Vector3 v = new Vector3(0,1.7f, 0);
            lm.farmLevelsSV[1].Levels[3].VehiclesParts[8].transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1f).SetEase(Ease.OutBounce).OnComplete(() =>
            {

            });
            lm.farmLevelsSV[1].Levels[3].VehiclesParts[10].transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1f).SetEase(Ease.Linear ).OnComplete(() =>
            {

            });

        }
        if (count2 > 75 && !count2bool)
        {
            count2bool = true;
            Vector3 v = new Vector3(0, 1.7f, 0);
            lm.farmLevelsSV[1].Levels[3].VehiclesParts[7].transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1f).SetEase(Ease.OutBounce).OnComplete(() =>
            {

            });
            lm.farmLevelsSV[1].Levels[3].VehiclesParts[9].transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1f).SetEase(Ease.OutBounce).OnComplete(() =>
            {

            });

        }
        if (count3 > 74 && !count3bool)
        {
            count3bool = true;
            Vector3 v = new Vector3(0, 1.7f, 0);
            lm.farmLevelsSV[1].Levels[3].VehiclesParts[6].transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1f).SetEase(Ease.OutBounce).OnComplete(() =>
            {

            });
            lm.farmLevelsSV[1].Levels[3].VehiclesParts[3].transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1f).SetEase(Ease.OutBounce).OnComplete(() =>
            {

            });

        }
        if (count4 > 78 && !count4bool)
        {
            count4bool = true;
            Vector3 v = new Vector3(0, 1.7f, 0);
            lm.farmLevelsSV[1].Levels[3].VehiclesParts[4].transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1f).SetEase(Ease.OutBounce).OnComplete(() =>
            {

            });
            lm.farmLevelsSV[1].Levels[3].VehiclesParts[5].transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1f).SetEase(Ease.OutBounce).OnComplete(() =>
            {

            });

        }

    }
    /// <summary>
    /// Hides the RCCbtn images, then after one second fades to black and, while black, turns off
    /// both cameras and vehicles[0] and swaps VehiclesParts[11] and [12]. After fading out, it
    /// scales VehiclesParts 2 to 10 up to 1.2; each finished scale shakes the part at index x and
    /// then increments x.
    /// </summary>
    void popuphaybale()
    {
        for (int a = 0; a < gm.RCCbtn.Length; a++)
        {
            gm.RCCbtn[a].GetComponent<UnityEngine.UI.Image>().enabled = false;
        }
        gm.BlackScreen.DOFade(0, 0f);
        gm.BlackScreen.gameObject.SetActive(true);
        gm.BlackScreen.DOFade(1, 1f).SetDelay(1f).OnComplete(() =>
        {
            gm.RCCcamera.SetActive(false);
            gm.freeLookCamera.SetActive(false);
            lm.farmLevelsSV[1].Levels[3].VehiclesParts[11].SetActive(true);
            lm.farmLevelsSV[1].Levels[3].VehiclesParts[12].SetActive(false);
            lm.farmLevelsSV[1].Levels[3].vehicles[0].SetActive(false);
            gm.BlackScreen.DOFade(0, 1f).SetDelay(1f).OnComplete(() =>
            {
                gm.BlackScreen.gameObject.SetActive(false);
                for(int a = 2;a < 11; a++)
                {
                    Vector3 v = new Vector3(0, 1.7f, 0);
                    lm.farmLevelsSV[1].Levels[3].VehiclesParts[a].transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1f).SetDelay(1f).SetEase(Ease.Linear).OnComplete(() =>
                    {
                       
                        lm.farmLevelsSV[1].Levels[3].VehiclesParts[x].transform.DOShakePosition(1f, v, 1, 1f, false);
                        x++;
                    });
                }
            });
        });
    }
    /// <summary>
    /// Static, so it is shared by all Harvesting instances, and the Start of each instance resets
    /// it to 0.
    /// </summary>
    private static int x = 0;
    /// <summary>
    /// Calls LevelComplete without setting gm.FC, unlike the completion path in OnTriggerEnter.
    /// </summary>
    void LateLevelComplete()
    {
        gm.LevelComplete();
    }
    
}
