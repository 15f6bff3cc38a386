/*
 * Drives a six-field level-selection screen from PlayerPrefs. Start first seeds default progress
 * through saveFieldlevels, then for each field whose "FarmNLock" key is 1 it hides that field's
 * entry in btnFields, calls playfield to show its stage artwork, and enables the field's Button.
 * playfield reads the field's stored level name and uses its last character to choose a
 * ProcessText sprite, sets a ProcessImage sprite by field, and tweens both in with DOTween.
 * Selecting a level stores its number under "Field" and loads "LoadingScene", while btn_back swaps
 * back to the main menu panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;

public class LevelSelection : MonoBehaviour
{
    public AudioClip BtnClickClip;
    private AudioSource srcBtnClick;
    public ScrollRect scrollRect;
    public GameObject pleaseWait;
    public GameObject mainMenu;
    public GameObject levelSelection;
    public Button[] Levels;
    public GameObject[] levels;
    public GameObject[] locks;
    public Sprite lockSprite;
    [Header("Multiple lock sprites")]
    public bool multipleLocks;
    public Sprite[] multipleLockSprite;
    public GameObject playBTn;
    public GameObject chair;
    private MainMenuUI MMUI;
    public bool test;
    /// <summary>
    /// One sprite per field: entry FI is shown for field FI in playfield, so six entries are needed
    /// for fields 0 to 5.
    /// </summary>
    public Sprite[] ProcessImage;
    /// <summary>
    /// Indexed by stage digit minus one: a level name ending in '1' to '4' selects entries 0 to 3.
    /// </summary>
    public Sprite[] ProcessText;

    /// <summary>
    /// Each entry needs a Button component, a child 0 whose own child 0 has an Image for the stage
    /// text, and a child 1 with an Image for the process picture.
    /// </summary>
    public GameObject[] fields;
    /// <summary>
    /// Entry i is deactivated in Start when field i+1 has its lock key set to 1.
    /// </summary>
    public GameObject[] btnFields;
    public GameObject Hand;
    private static int LevelIdentifier=0;
    // Start is called before the first frame update
    void Start()
    {
        // Runs before the lock checks so the first-run keys exist; on a fresh install every lock
        // is 0 and none of the blocks below run.
        saveFieldlevels();
        srcBtnClick = gameObject.AddComponent<AudioSource>();
        // DOTween tweens run on scaled time by default, so a timescale left at 0 by an earlier
        // scene would freeze the fades started in playfield.
        Time.timeScale = 1;

        // A lock value of 1 opens the field. For example, Farm3Lock = 1 hides btnFields[2], runs
        // playfield(2), which reads key "3", and enables fields[2]'s Button.
        if(PlayerPrefs.GetInt("Farm1Lock")==1)
        {
            btnFields[0].SetActive(false);

            playfield(0);
            buttonallow(0,true);
        }
        if (PlayerPrefs.GetInt("Farm2Lock") == 1)
        {
            btnFields[1].SetActive(false);

            playfield(1);
            buttonallow(1, true);
        }
        if (PlayerPrefs.GetInt("Farm3Lock") == 1)
        {
            btnFields[2].SetActive(false);

            playfield(2);
            buttonallow(2, true);
        }
        if (PlayerPrefs.GetInt("Farm4Lock") == 1)
        {
            btnFields[3].SetActive(false);

            playfield(3);
            buttonallow(3, true);
        }
        if (PlayerPrefs.GetInt("Farm5Lock") == 1)
        {
            btnFields[4].SetActive(false);

            playfield(4);
            buttonallow(4, true);
        }
        if (PlayerPrefs.GetInt("Farm6Lock") == 1)
        {
            btnFields[5].SetActive(false);

            playfield(5);
            buttonallow(5, true);
        }

        // The banner stays hidden while this screen is active; btn_back shows it again.
        ZalrefenSdk.Instance.HideBanner();
        MMUI = FindObjectOfType<MainMenuUI>();
        Debug.Log("Unlock"+ Preferences.Instance.LevelUnlock);

    }
    private void mainmenuanimationreset()
    {
    }
    /// <summary>
    /// Forces the scroll rect to a fixed 1920 by 512 size, whatever its anchors are.
    /// </summary>
    void setAchor()
    {
        scrollRect.GetComponent<RectTransform>().sizeDelta = new Vector2(1920, 512);
    }
    public void btn_back()
    {
        // Plays the click before the panel swap.
        PlaySound();
        mainMenu.SetActive(true);
        levelSelection.SetActive(false);
        ZalrefenSdk.Instance.ShowBanner();
    }
    /// <summary>
    /// levelNum is stored under "Field" for the loading scene to read; the activity spinner is
    /// started before the scene load so it shows during loading.
    /// </summary>
    public void btnSelectLevel(int levelNum)
    {
        PlaySound();

        
        startDialog();
        PlayerPrefs.SetInt("Field",levelNum);
        Application.LoadLevel("LoadingScene");
        
    }
    public void nextLevel()
    {
        PlaySound();
    }
    public void PreLevel()
    {
        PlaySound();
       
    }
    /// <summary>
    /// Static, so it can be called without a LevelSelection instance; the indicator style used is
    /// the Android large spinner.
    /// </summary>
    public static void startDialog()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
    }
    public void PlaySound()
    {
        // Looks MainMenuUI up on every click instead of using MMUI, so a MainMenuUI must exist in
        // the scene whenever a button is pressed.
        FindObjectOfType<MainMenuUI>().PlaySound();
    }
    public void saveFieldlevels()
    {
        // With test on, removing "id" makes the block below reseed every start, resetting all six
        // level names to stage 1 and all locks to 0.
        if (test == true)
        {
            PlayerPrefs.DeleteKey("id");
        }
        // Any value stored under "LHand" hides Hand; only the key's presence is checked.
        if (PlayerPrefs.HasKey("LHand"))
        {
            Hand.SetActive(false);
        }
        // "id" marks that defaults were written. Each default level name ends in the stage digit
        // 1, which playfield later reads.
        if (!PlayerPrefs.HasKey("id"))
        {
            PlayerPrefs.SetInt("id", 1);
            PlayerPrefs.SetInt("Field",0);
            PlayerPrefs.SetString("1", "Wheatfarm1L1");
            PlayerPrefs.SetString("2", "Cornfarm2L1");
            PlayerPrefs.SetString("3", "SugarCanefarm3L1");
            PlayerPrefs.SetString("4", "Tomatofarm4L1");
            PlayerPrefs.SetString("5", "Carrotfarm5L1");
            PlayerPrefs.SetString("6", "Cabbagefarm6L1");

            PlayerPrefs.SetInt("Farm1Lock", 0);
            PlayerPrefs.SetInt("Farm2Lock", 0);
            PlayerPrefs.SetInt("Farm3Lock", 0);
            PlayerPrefs.SetInt("Farm4Lock", 0);
            PlayerPrefs.SetInt("Farm5Lock", 0);
            PlayerPrefs.SetInt("Farm6Lock", 0);
        }

    }
    /// <summary>
    /// Toggles only the Button component, so the field stays visible but ignores clicks when value
    /// is false.
    /// </summary>
    public void buttonallow(int index,bool value)
    {
        fields[index].GetComponent<Button>().enabled=value ;

    }
    /// <summary>
    /// FI is zero-based and the PlayerPrefs key is FI+1. For example, FI 0 reads key "1", which by
    /// default holds "Wheatfarm1L1"; its last character '1' selects ProcessText[0], and
    /// ProcessImage[0] is set. Only a last character of '1' to '4' changes anything. An empty
    /// stored name makes the last-character lookup throw.
    /// </summary>
    public void playfield(int FI)
    {
        print(FI);
        int index=FI+1;
        string key = index.ToString();
        string levelname = PlayerPrefs.GetString(key);
        char[] charArr= levelname.ToCharArray();
        print("eenter"+charArr[charArr.Length -1]);
        if (charArr[charArr.Length -1]=='1')
        {
            print("enter" + charArr[charArr.Length - 1]);
            // The stage-text Image sits two levels down (child 0 of child 0), and the process
            // picture is child 1 of the field.
            GameObject stageText = fields[FI].gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;
            GameObject gameObjectProcessimage= fields[FI].gameObject.transform.GetChild(1).gameObject;
            stageText.GetComponent<Image>().sprite = ProcessText[0];
          // Both images tween to full opacity and unit scale over one second with linear easing.
          // If they already start there, the tweens change nothing visible.
          stageText.GetComponent<Image>().DOFade(1, 1).SetEase(Ease.Linear);
            stageText.GetComponent<Image>().transform.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.Linear);
            // Field numbers 1 to 6 map to ProcessImage[index - 1], the same sprite in every stage
            // block.
            if (index==1)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[0];        
            }
            if (index == 2)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[1];

            }
            if (index == 3)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[2];
            }
            if (index == 4)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[3];
            }
            if (index == 5)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[4];
            }
            if (index == 6)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[5];
            }
            // Runs for any index. An index outside 1 to 6 leaves whatever sprite the Image already
            // had.
            gameObjectProcessimage.GetComponent<Image>().DOFade(1, 1).SetEase(Ease.Linear);
            gameObjectProcessimage.GetComponent<Image>().transform.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.Linear);
        }
        
        // Stage 2 repeats the stage 1 steps with ProcessText[1]; the field's process picture is
        // the same.
        if (charArr[charArr.Length - 1] == '2')
        {
            GameObject stageText = fields[FI].gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;
            GameObject gameObjectProcessimage = fields[FI].gameObject.transform.GetChild(1).gameObject;
            stageText.GetComponent<Image>().sprite = ProcessText[1];
            stageText.GetComponent<Image>().DOFade(1, 1).SetEase(Ease.Linear);
            stageText.GetComponent<Image>().transform.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.Linear);
            if (index == 1)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[0];
            }
            if (index == 2)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[1];

            }
            if (index == 3)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[2];
            }
            if (index == 4)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[3];
            }
            if (index == 5)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[4];
            }
            if (index == 6)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[5];
            }
            gameObjectProcessimage.GetComponent<Image>().DOFade(1, 1).SetEase(Ease.Linear);
            gameObjectProcessimage.GetComponent<Image>().transform.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.Linear);
        }
        // Stage 3 uses ProcessText[2]; the rest matches the other stage blocks.
        if (charArr[charArr.Length - 1] == '3')
        {
            GameObject stageText = fields[FI].gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;
            GameObject gameObjectProcessimage = fields[FI].gameObject.transform.GetChild(1).gameObject;
            stageText.GetComponent<Image>().sprite = ProcessText[2];
            stageText.GetComponent<Image>().DOFade(1, 1).SetEase(Ease.Linear);
            stageText.GetComponent<Image>().transform.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.Linear);
            if (index == 1)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[0];
            }
            if (index == 2)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[1];

            }
            if (index == 3)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[2];
            }
            if (index == 4)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[3];
            }
            if (index == 5)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[4];
            }
            if (index == 6)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[5];
            }
            gameObjectProcessimage.GetComponent<Image>().DOFade(1, 1).SetEase(Ease.Linear);
            gameObjectProcessimage.GetComponent<Image>().transform.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.Linear);
        }
        // Stage 4 uses ProcessText[3]. No block exists for later stages, so a name ending in '5'
        // or above leaves both images untouched.
        if (charArr[charArr.Length - 1] == '4')
        {
            GameObject stageText = fields[FI].gameObject.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;
            GameObject gameObjectProcessimage = fields[FI].gameObject.transform.GetChild(1).gameObject;
            stageText.GetComponent<Image>().sprite = ProcessText[3];
            stageText.GetComponent<Image>().DOFade(1, 1).SetEase(Ease.Linear);
            stageText.GetComponent<Image>().transform.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.Linear);
            if (index == 1)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[0];
            }
            if (index == 2)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[1];

            }
            if (index == 3)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[2];
            }
            if (index == 4)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[3];
            }
            if (index == 5)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[4];
            }
            if (index == 6)
            {
                gameObjectProcessimage.GetComponent<Image>().sprite = ProcessImage[5];
            }
            gameObjectProcessimage.GetComponent<Image>().DOFade(1, 1).SetEase(Ease.Linear);
            gameObjectProcessimage.GetComponent<Image>().transform.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.Linear);
        }
    }

}
