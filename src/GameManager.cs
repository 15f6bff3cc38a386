/*
 * Runs one gameplay scene. Start picks which control groups show by level number, fades in from a
 * black screen and, four seconds later, finds the scene's BridgeAI and AttachOnCollision_QR2
 * objects. UI buttons call the public btn_ methods to pause, resume, replay or change scene, and
 * BtnDrop and BtnAttach forward to scene objects. LevelComplete saves progress to PlayerPrefs:
 * calculateLevel rewrites the last character of the string stored under the current "Field" number
 * according to FC, and FC 'H' also moves "Field" on and sets the FarmNLock keys.
 * LevelManagerReplay steps that last character back for finishedField, and every sound method
 * shares one AudioSource.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public class GameManager : MonoBehaviour
{
    public GameObject pnLevelComplete;
    public GameObject pnGamePlay;
    public GameObject pnGameOver;
    public GameObject pnPause;
    public GameObject nextButton;
    public GameObject pnPleaseWait;
    public GameObject DropBtn;
    public GameObject AttachBtn;
    public LevelManager levelManager;
    public GameObject RCCcamera;
    public GameObject freeLookCamera;
    public GameObject hangedBridge;
    /// <summary>
    /// Static, so it is shared by all instances and survives a scene reload; Start resets it so
    /// each load can complete once.
    /// </summary>
    private static bool non_reapeatLC = false;
    public GameObject MixerRotatePart;
    public GameObject Hook;
    public GameObject RopeStart;
    public GameObject[] EXBtnControlls;
    public GameObject[] CraneControlls;
    public GameObject[] RCCbtn;
    public GameObject[] mixerBtns;
    public GameObject[] towerbtns;
    public GameObject[] sliders;
    public GameObject[] normalCraneBtns;
    private bool isCompleted;
    public GameObject rccCanvas;
    public GameObject pnpanel;
    private bool isOver;
    public GameObject lift;
    private BridgeAI[] bi;
    private int level;
    private int finishedField;
    private int bricount;
    private int briLimit;
    private AttachOnCollision_QR2 attacher;
    public string[] DialogText;
    private int TextNumber;
    private bool active;
    public Dialogs[] DText;
    public string[] ConversionDialogs;
    public GameObject ConversionDialog1;
    public GameObject ConversionDialog2;
    public GameObject skip;
    public Image DropFilledImage;
    public Image AttachFilledImage;
    public Slider LevelCompleteSlider;
    public Slider PausedSlider;
    public Text ConversionText1;
    public Text ConversionText2;
    public GameObject finalPlaza1;
    public GameObject finalPlazaFade;
    public GameObject finalPlaza2;
    public GameObject plaza1;
    public GameObject plaza2;
    public GameObject plaza3;
    public GameObject plazaCamera;
    public Image BlackScreen;
    public MeshRenderer ParkRenderer;
    public GameObject HandActivate;
    public GameObject Dialog;
    public int FinalLevelNumber;
    public GameObject nextBtn;
    public GameObject ReplayBtn;

    public AudioClip ExcevatorSoundClip;
    public AudioClip LiftSoundClip;
    public AudioClip CraneTurnSoundClip;
    public AudioClip AttachClip;
    public AudioClip PlaceSoundClip;
    public AudioClip WinningSoundClip;
    AudioSource soundSource;
    bool camerabool;
    public GameObject[] cameras;
    public GameObject[] allowChangeCamera;
    public GameObject v3;
    public GameObject newdialog;
    public GameObject[] popUpObjects;
    public GameObject[] popUpChangeMetrial;

    public Camera FreeLOOKMainCamera;
    public Material materialSuperMarket;
    public bool GameoverBool;
    public bool notallowgameover;
    public GameObject[] shipConstrolls;
    public GameObject[] creditsBtn;
    public Text ProgressText;
    public GameObject nextLevelText;
    /// <summary>
    /// Chooses the digit calculateLevel writes: 'P' gives '2', 'S' gives '3', 'W' gives '4', 'H'
    /// gives '1' and also clears the current field's lock key.
    /// </summary>
    public char FC = 'P';

    void Awake()
    {
        // Read once here; Start and ChangeCamera read Preferences.Instance.Level directly instead.
        level = Preferences.Instance.Level;
        finishedField = 0;
        ZalrefenSdk.Instance.HideBanner();
        ZalrefenSdk.Instance.HideNative();
        ZalrefenSdk.Instance.ShowSequence(1);
        stopDialog();
    }

    public void Gameover()
    {
        // Both flags must be false, so the panel opens at most once per scene and never while
        // notallowgameover is set.
        if (!GameoverBool && !notallowgameover)
        {
            rccCanvas.GetComponent<Canvas>().enabled = false;
            GameoverBool = true;
            pnGameOver.SetActive(true);

            // Called straight away here, while LevelComplete schedules the same call through
            // Invoke.
            LateAdds();
        }

    }

    public void Skip()
    {
        // Invoke counts scaled time, so the 0.5-second delay passes in roughly a twentieth of a
        // real second before TimeReset restores normal speed.
        Time.timeScale = 10;
        Invoke("TimeReset", 0.5f);
    }


    void TimeReset()
    {

        Time.timeScale = 1;
    }
    void Start()
    {
        GameoverBool = false;
        camerabool = false;

        notallowgameover = false;

        freeLookCamera.GetComponent<FreeLookCam>().enabled = true;
        freeLookCamera.GetComponent<ProtectCameraFromWallClip>().enabled = true;

        // These level blocks run in order and later writes win. For level 13 the end state is
        // excavator and crane controls hidden, RCC button images shown, ship controls and normal
        // crane buttons shown, and tower buttons hidden.
        if (Preferences.Instance.Level == 13)
        {
            for (int i = 0; i < EXBtnControlls.Length; i++)
            {
                EXBtnControlls[i].SetActive(false);
            }
            for (int i = 0; i < CraneControlls.Length; i++)
            {
                CraneControlls[i].SetActive(false);
            }
            for (int i = 0; i < RCCbtn.Length; i++)
            {
                RCCbtn[i].GetComponent<Image>().enabled = false;
            }
            for (int i = 0; i < shipConstrolls.Length; i++)
            {
                shipConstrolls[i].SetActive(true);
            }
        }

        Preferences.Instance.BriCount = 0;
        if (Preferences.Instance.Level == 13)
        {
            for (int i = 0; i < EXBtnControlls.Length; i++)
            {
                EXBtnControlls[i].SetActive(false);
            }
            for (int i = 0; i < CraneControlls.Length; i++)
            {
                CraneControlls[i].SetActive(false);
            }
            for (int i = 0; i < RCCbtn.Length; i++)
            {
                RCCbtn[i].GetComponent<Image>().enabled = false;
            }
        }
        // Level 413 hides excavator, crane and tower controls and turns the RCC button images on.
        if (Preferences.Instance.Level == 413)
        {
            for (int i = 0; i < EXBtnControlls.Length; i++)
            {
                EXBtnControlls[i].SetActive(false);
            }
            for (int i = 0; i < CraneControlls.Length; i++)
            {
                CraneControlls[i].SetActive(false);
            }
            for (int i = 0; i < RCCbtn.Length; i++)
            {
                RCCbtn[i].GetComponent<Image>().enabled = true;
            }
            for (int a = 0; a < towerbtns.Length; a++)
            {
                towerbtns[a].SetActive(false);
            }
        }
        if (Preferences.Instance.Level == 13)
        {
            for (int i = 0; i < EXBtnControlls.Length; i++)
            {
                EXBtnControlls[i].SetActive(false);
            }
            for (int i = 0; i < CraneControlls.Length; i++)
            {
                CraneControlls[i].SetActive(true);
            }
            for (int i = 0; i < RCCbtn.Length; i++)
            {
                RCCbtn[i].GetComponent<Image>().enabled = false;
            }
            for (int i = 0; i < towerbtns.Length; i++)
            {
                towerbtns[i].SetActive(false);
            }
        }
        if (Preferences.Instance.Level == 13)
        {
            for (int i = 0; i < EXBtnControlls.Length; i++)
            {
                EXBtnControlls[i].SetActive(false);
            }
            for (int i = 0; i < CraneControlls.Length; i++)
            {
                CraneControlls[i].SetActive(false);
            }
            for (int i = 0; i < RCCbtn.Length; i++)
            {
                RCCbtn[i].GetComponent<Image>().enabled = true;
            }

        }
        if (Preferences.Instance.Level == 13)
        {
            for (int i = 0; i < EXBtnControlls.Length; i++)
            {
                EXBtnControlls[i].SetActive(false);
            }
            for (int i = 0; i < CraneControlls.Length; i++)
            {
                CraneControlls[i].SetActive(false);
            }
            for (int i = 0; i < RCCbtn.Length; i++)
            {
                RCCbtn[i].GetComponent<Image>().enabled = true;
            }
            for (int i = 0; i < towerbtns.Length; i++)
            {
                towerbtns[i].SetActive(false);
            }
        }
        if (Preferences.Instance.Level == 13)
        {
            for (int i = 0; i < EXBtnControlls.Length; i++)
            {
                EXBtnControlls[i].SetActive(false);
            }
            for (int i = 0; i < CraneControlls.Length; i++)
            {
                CraneControlls[i].SetActive(false);
            }
            for (int i = 0; i < towerbtns.Length; i++)
            {
                towerbtns[i].SetActive(false);
            }
            for (int i = 0; i < normalCraneBtns.Length; i++)
            {
                normalCraneBtns[i].SetActive(true);
            }

        }
        // BtnAttach depends on this delayed lookup; until it runs, attacher is null.
        Invoke("LateGet", 4);

        non_reapeatLC = false;
        levelManager = FindObjectOfType<LevelManager>();

        BlackScreen.gameObject.SetActive(true);
        // Snaps the overlay fully opaque. The next tween keeps it at alpha 1 for 2.1 seconds and
        // then hides it, so the scene stays covered while it settles.
        BlackScreen.DOFade(1, 0f);
        BlackScreen.DOFade(1, 2.1f).OnComplete(() =>
        {
            BlackScreen.gameObject.SetActive(false);

        });


        // The pick counter starts from zero on every scene load.
        Preferences.Instance.PickCount = 0;

        // Created at runtime, so any sound method called before Start finds soundSource null.
        soundSource = gameObject.AddComponent<AudioSource>();
        ZalrefenSdk.Instance.LogScreen("Level : " + Preferences.Instance.Level);
    }

    void Update()
    {

    }

    public void btn_Next()
    {
        LevelSelection.startDialog();
        // Next and Replay both reload "LoadingScene"; Next additionally calls
        // LevelSelection.startDialog first.
        Application.LoadLevel("LoadingScene");
    }

    public void LevelManagerReplay()
    {
        // The farm LevelComplete completed: after a harvest "Field" has already moved on.
        int FieldNumber = finishedField;
        // Restores "Field" to the number LevelComplete captured, undoing any 'H' increment.
        PlayerPrefs.SetInt("Field", FieldNumber);
        string PlazaFieldTagsP = PlayerPrefs.GetString(FieldNumber.ToString());
        // An empty stored string gives a zero-length array, and indexing Length - 1 then throws.
        char[] stringData = PlazaFieldTagsP.ToCharArray();

        // Rotates the last digit backwards (2→1, 3→2, 4→3, 1→4), the inverse of calculateLevel's
        // P/S/W/H step. For example, after 'S' wrote "…3", this turns it back into "…2".
        if (stringData[stringData.Length - 1] == '2')
        {
            stringData[stringData.Length - 1] = '1';
        }
        else if (stringData[stringData.Length - 1] == '3')
        {
            stringData[stringData.Length - 1] = '2';
        }
        else if (stringData[stringData.Length - 1] == '4')
        {
            stringData[stringData.Length - 1] = '3';
        }
        else if (stringData[stringData.Length - 1] == '1')
        {
            stringData[stringData.Length - 1] = '4';
        }

        PlayerPrefs.SetString(FieldNumber.ToString(), new string(stringData));

    }
    public void btn_MainMenu()
    {
        print("mainmenu");
        LevelSelection.startDialog();
        Application.LoadLevel("MainMenu");
    }
    public void btn_Replay()
    {
        ZalrefenSdk.Instance.HideBanner();
        Application.LoadLevel("LoadingScene");
        
    }

    public void btn_pause()
    {
        pnpanel.SetActive(false);
        // Freezes scaled time, so Invoke timers and tweens on scaled time stall until btn_resume
        // sets it back to 1.
        Time.timeScale = 0;
        pnGamePlay.SetActive(false);
        pnPause.SetActive(true);
        rccCanvas.GetComponent<Canvas>().enabled = false;
        ZalrefenSdk.Instance.ShowSequence(2);
    }

    public void btn_resume()
    {
        Time.timeScale = 1;
        pnGamePlay.SetActive(true);
        pnPause.SetActive(false);

        // Reactivates the GameObject as well as enabling the Canvas component, covering both ways
        // the canvas may have been hidden.
        rccCanvas.SetActive(true);

        rccCanvas.GetComponent<Canvas>().enabled = true;
        pnpanel.SetActive(true);
        ZalrefenSdk.Instance.HideBanner();

    }
    public void btn_moreFun()
    {
        Application.OpenURL(ZalrefenSdk.Instance.MoreFunURL());
        // Logs an analytics event with a count of 1 alongside opening the store link.
        ZalrefenSdk.Instance.LogEvent("MoreGames ", " MoreGames", string.Empty, 1);

    }
    public void btn_rate()
    {
        Application.OpenURL(ZalrefenSdk.Instance.RateUsURL());
    }


    public void calculateLevel()
    {
        // Reads the field number that LevelComplete has not yet incremented; LevelComplete calls
        // this before it changes "Field".
        int FieldNumber = PlayerPrefs.GetInt("Field");
        string FieldName = FieldNumber.ToString();
        string PlazaFieldTagsP = PlayerPrefs.GetString(FieldName);

        print(PlazaFieldTagsP);
        print((PlazaFieldTagsP.Length - 1));

        // Only the last character is replaced; the rest of the stored string is written back
        // unchanged.
        char[] stringData = PlazaFieldTagsP.ToCharArray();

        if (FC == 'P')
        {
            stringData[stringData.Length - 1] = '2';
        }
        if (FC == 'S')
        {
            stringData[stringData.Length - 1] = '3';
        }
        if (FC == 'W')
        {
            stringData[stringData.Length - 1] = '4';
        }
        // Besides writing '1', 'H' sets the lock key of the current field (1–6) to 0. Other field
        // numbers change only the string.
        if (FC == 'H')
        {

            stringData[stringData.Length - 1] = '1';
              if (FieldNumber == 1 )
                {
                    PlayerPrefs.SetInt("Farm1Lock", 0);
                }
                if (FieldNumber == 2)
                {
                    PlayerPrefs.SetInt("Farm2Lock", 0);
                }

                if (FieldNumber == 3)
                {
                    PlayerPrefs.SetInt("Farm3Lock", 0);
                }
                if (FieldNumber == 4)
                {
                    PlayerPrefs.SetInt("Farm4Lock", 0);
                }
                if (FieldNumber == 5)
                {
                    PlayerPrefs.SetInt("Farm5Lock", 0);
                }
                if (FieldNumber == 6)
                {
                PlayerPrefs.SetInt("Farm6Lock", 0);
                }
        }

       
        string Ss = new string(stringData);
        PlayerPrefs.SetString(FieldName, Ss);
        print("Field" + FieldNumber);
        print("new F " + Ss);

    }

   
    public void LevelComplete()
    {
        // Runs only on the first completion since Start. Game over blocks it unless
        // notallowgameover is set, which lets completion win even after game over.
        if ((!non_reapeatLC && !GameoverBool) || (!non_reapeatLC && notallowgameover))
        {

            // finishedField keeps the field number from before the increment further down. The
            // delayed fade callback reads finishedField, not the saved "Field".
            finishedField = PlayerPrefs.GetInt("Field");

            // Must run while "Field" still holds the finished field; the increment further down
            // would otherwise make it write to the next field's key.
            calculateLevel();
            nextBtn.SetActive(false);
            pnLevelComplete.SetActive(true);

            rccCanvas.GetComponent<Canvas>().enabled = false;

            // On field 6 with 'H' there is no following field, so the next-level text is hidden
            // and the fade below does not load a scene.
            if (PlayerPrefs.GetInt("Field") == 6 && FC == 'H')
            {
                nextLevelText.SetActive(false);
            }

            // A zero-length fade delayed five seconds acts as a timer. Then the overlay fades to
            // black over one second before "LoadingScene" loads.
            BlackScreen.DOFade(0, 0).SetDelay(5).OnComplete(() => {
                BlackScreen.gameObject.SetActive(true);
                BlackScreen.DOFade(1, 1).OnComplete(() =>
                {
                    if (finishedField != 6 || FC != 'H')
                    {
                        Application.LoadLevel("LoadingScene");

                    }

                });

            });

            if (PlayerPrefs.GetInt("Field") == 6)
            {
                // Field 6 keeps Farm6Lock at 1 unless FC is 'H', which clears it, matching what
                // calculateLevel already wrote.
                PlayerPrefs.SetInt("Farm6Lock", 1);

                if (FC == 'H')
                {
                    PlayerPrefs.SetInt("Farm6Lock", 0);
                }
            }


            // Worked case: Field 3 with 'H'. calculateLevel has set key "3" to end in '1' and
            // Farm3Lock to 0; here "Field" becomes 4 and Farm4Lock becomes 1.
            if (FC == 'H' && PlayerPrefs.GetInt("Field") != 6)
            {

                int FieldNumber = PlayerPrefs.GetInt("Field");

                FieldNumber++;

                PlayerPrefs.SetInt("Field", FieldNumber);

                if (FieldNumber == 1)
                {
                    PlayerPrefs.SetInt("Farm1Lock", 1);
                }
                if (FieldNumber == 2)
                {
                    PlayerPrefs.SetInt("Farm2Lock", 1);
                }

                if (FieldNumber == 3)
                {
                    PlayerPrefs.SetInt("Farm3Lock", 1);
                }
                if (FieldNumber == 4)
                {
                    PlayerPrefs.SetInt("Farm4Lock", 1);
                }
                if (FieldNumber == 5)
                {
                    PlayerPrefs.SetInt("Farm5Lock", 1);
                }
                if (FieldNumber == 6)
                {
                    PlayerPrefs.SetInt("Farm6Lock", 1);
                }

            }







            // A zero delay still defers the call to a later frame rather than running it inline.
            Invoke("LateAdds", 0f);


			// Set after the save steps, so the method's own writes are not blocked; later calls in
			// this scene are skipped.
			non_reapeatLC = true;

            pnpanel.SetActive(false);

            WinSound();
        }

    }


    void LateAdds()
    {
        ZalrefenSdk.Instance.ShowSequence(2);
    }

    public void BtnDrop()
    {
        // DontRequireReceiver stops Unity from logging an error when no script on hangedBridge has
        // btnDrop.
        hangedBridge.SendMessage("btnDrop", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Valid only after LateGet has run. Before that attacher is null and this call throws.
    /// </summary>
    public void BtnAttach()
    {
        attacher.attach();
    }

    void LateGet()
    {
        // Collects every active BridgeAI; briLimit becomes their count and bricount restarts at
        // zero.
        bi = FindObjectsOfType<BridgeAI>();
        // Takes the first AttachOnCollision_QR2 found; if none exists, attacher stays null.
        attacher = FindObjectOfType<AttachOnCollision_QR2>();
        briLimit = bi.Length;
        bricount = 0;

    }

    /// <summary>
    /// Sets layer 13 on the hook and its direct children only; grandchildren keep their layers.
    /// </summary>
    public void LateRopeLayerSet()
    {
        this.Hook.gameObject.layer = 13;

        for (int i = 0; i < this.Hook.transform.childCount; i++)
        {
            this.Hook.transform.GetChild(i).gameObject.layer = 13;
        }
    }


    /// <summary>
    /// Serializable, so DText shows in the Inspector as an array of string arrays.
    /// </summary>
    [Serializable]
    public struct Dialogs
    {
        public string[] DialogsText;
    }


    public static void stopDialog()
    {
        Handheld.StopActivityIndicator();
    }


    public void ExcevatorPlaySound()
    {
        // Each sound method swaps the clip on the shared source, cutting off whatever was playing.
        soundSource.clip = ExcevatorSoundClip;
        soundSource.Play();
    }
    public void LiftPlaySound()
    {
        soundSource.clip = LiftSoundClip;
        soundSource.Play();
    }
    public void CraneTurnSound()
    {
        soundSource.clip = CraneTurnSoundClip;
        soundSource.Play();
    }
    public void AttachSound()
    {
        soundSource.clip = AttachClip;
        soundSource.Play();
    }
    public void PlaceSound()
    {
        soundSource.clip = PlaceSoundClip;
        soundSource.Play();
    }
    public void WinSound()
    {
        soundSource.clip = WinningSoundClip;
        soundSource.Play();
    }



    public void ChangeCamera()
    {

        // Default indices give a camera set only for other levels, but the block below runs only
        // for levels 10, 8 and 7, so other levels change nothing.
        int a = 0;
        int b = 1;
        int c = 1;
        // Level 10 uses cameras 0–2; levels 7 and 8 use cameras 3–5, so the cameras array needs at
        // least six entries for them.
        if (Preferences.Instance.Level == 10)
        {
            a = 0;
            b = 1;
            c = 2;
        }

        if (Preferences.Instance.Level == 8 || Preferences.Instance.Level == 7)
        {
            a = 3;
            b = 4;
            c = 5;
        }



        if (Preferences.Instance.Level == 10 || Preferences.Instance.Level == 8 || Preferences.Instance.Level == 7)
        {
            // The free-look camera is turned off on every press for these levels and nothing here
            // turns it back on.
            freeLookCamera.SetActive(false);
            // Cycles none → a → b → c → a. If more than one of the three is active, no branch
            // matches and nothing changes.
            if (!cameras[a].activeSelf && !cameras[b].activeSelf && !cameras[c].activeSelf)
            {
                cameras[a].SetActive(true);
                cameras[b].SetActive(false);
                cameras[c].SetActive(false);
            }
            else if (cameras[a].activeSelf && !cameras[b].activeSelf && !cameras[c].activeSelf)
            {
                cameras[a].SetActive(false);
                cameras[b].SetActive(true);
                cameras[c].SetActive(false);
            }
            else if (!cameras[a].activeSelf && cameras[b].activeSelf && !cameras[c].activeSelf)
            {
                cameras[a].SetActive(false);
                cameras[b].SetActive(false);
                cameras[c].SetActive(true);
            }
            else if (!cameras[a].activeSelf && !cameras[b].activeSelf && cameras[c].activeSelf)
            {
                cameras[a].SetActive(true);
                cameras[b].SetActive(false);
                cameras[c].SetActive(false);
            }
        }

    }
}
