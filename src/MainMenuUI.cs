/*
 * Runs a main-menu screen. Start unpauses audio and time, fills an image from empty to full over
 * three seconds, logs the screen and shows a banner through an SDK singleton. Each button handler
 * plays a click through an AudioSource added in Start, then switches panels (help, level select,
 * exit confirmation, rate-us) or opens a URL taken from the SDK. Start must run before any
 * handler, since PlaySound uses the source it creates.
 */
using DG.Tweening;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuUI : MonoBehaviour
{
    public AudioClip BtnClickClip;
    private AudioSource srcBtnClick;
    public GameObject MainMenu;
    public GameObject panelLevel;
    public GameObject helpScreen;
    public GameObject exit_Panel;
    public GameObject rate_Us_Panel;
    public GameObject arrow;

    public GameObject morefunbtn;
    public GameObject rateusbtn;
    public GameObject existbtn;
    public Slider s;
    public GameObject playBTn;
    public GameObject moregames;
    public GameObject rateus;
    public GameObject exist;
    public static bool firstLoad = false;
    private bool always;
    public GameObject shakeImage;
    public GameObject fillimage;
    /// <summary>
    /// Shake strength for btn_Play: up to 45 degrees around the z axis only.
    /// </summary>
    private UnityEngine.Vector3 stenght = new Vector3(0f, 0f, 45f);

    private void Start()
    {
        this.srcBtnClick = gameObject.AddComponent<AudioSource>();
        this.rate_Us_Panel.SetActive(false);
        // Resetting pause and time scale lets the scaled-time tweens below advance even if an
        // earlier scene froze them.
        AudioListener.pause = false;
        Time.timeScale = 1f;
        // The zero-duration tween snaps the fill to empty before the 3-second linear fill to 1.
        fillimage.GetComponent<Image>().DOFillAmount(0f, 0);
        fillimage.GetComponent<Image>().DOFillAmount(1f, 3).SetEase(Ease.Linear);
        this.always = false;
        ZalrefenSdk.Instance.LogEvent("MainMenu ", " MainMenu", "is currently On", 1L);

        ZalrefenSdk.Instance.LogScreen("MainMenu ");

        ZalrefenSdk.Instance.ShowBanner();
    }

    private void Update()
    {
    }

    public void nextMove()
    {
    }

    public void btn_Play()
    {
        // The four buttons stay disabled for the one-second shake, so no other menu action starts
        // mid-transition; OnComplete re-enables them before hiding the menu and banner and showing
        // the level panel.
        playBTn.GetComponent<Button>().enabled = false;
        moregames.GetComponent<Button>().enabled = false;
        rateus.GetComponent<Button>().enabled = false;
        exist.GetComponent<Button>().enabled = false;
        shakeImage.GetComponent<RectTransform>().DOShakeRotation(1f, this.stenght, 3, 20f).OnComplete(delegate
        {
            playBTn.GetComponent<Button>().enabled = true;
            moregames.GetComponent<Button>().enabled = true;
            rateus.GetComponent<Button>().enabled = true;
            exist.GetComponent<Button>().enabled = true;
            this.MainMenu.SetActive(false);
            this.panelLevel.SetActive(true);
            ZalrefenSdk.Instance.HideBanner();
        });
        // The click sounds at once, while the panel switch waits for the shake to end.
        this.PlaySound();
    }

    public void btn_RemoveAds()
    {
        this.PlaySound();
    }

    public void btn_help()
    {
        this.PlaySound();
        this.MainMenu.SetActive(false);
        this.helpScreen.SetActive(true);
    }

    public void btn_help_Back()
    {
        this.PlaySound();
        this.MainMenu.SetActive(true);
        this.helpScreen.SetActive(false);
    }

    public void btn_More_Fun()
    {
        this.PlaySound();
        Application.OpenURL(ZalrefenSdk.Instance.MoreFunURL());
    }

    public void btn_rate_Now()
    {
        this.PlaySound();
        Application.OpenURL(ZalrefenSdk.Instance.RateUsURL());
    }

    public void btn_rate_Later()
    {
        this.PlaySound();
        this.MainMenu.SetActive(true);
        this.rate_Us_Panel.SetActive(false);
    }

    public void btn_Exit()
    {
        this.PlaySound();
        this.exit_Panel.SetActive(true);
    }

    public void btn_Exit_Yes()
    {
        this.PlaySound();
        Application.Quit();
    }

    public void btn_Exit_No()
    {
        this.PlaySound();
        this.exit_Panel.SetActive(false);
        this.MainMenu.SetActive(true);
        ZalrefenSdk.Instance.ShowBanner();
    }

    public void PlaySound()
    {
        // The clip is reassigned on every call to the source created in Start.
        this.srcBtnClick.clip = this.BtnClickClip;
        this.srcBtnClick.Play();
    }
}
