/*
 * Drives a loading screen for the "GamePlay" scene. Start resets the time scale and snaps Image to
 * x -2516. When that snap completes, Start begins an async load with activation held back and
 * starts polling through _Loading. Each poll below 0.9 slides Image toward 0 over ten seconds and
 * polls again half a second after the slide ends. Once progress reaches 0.9, a one-second slide
 * finishes and only then is the scene allowed to activate. Start also hides the banner and shows
 * the native ad.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingScene : MonoBehaviour
{
    public GameObject image;
    AsyncOperation async;
    public Image load, Image;
    public Slider S;
    public Text text;
    public Image[] tyre;
    public bool start;
    public string level;

    float n;
    int value;

    void Start()
    {
        Time.timeScale = 1;
        LevelSelection.startDialog();
        Image.GetComponent<RectTransform>().DOAnchorPosX(-2516, 0).SetEase(Ease.Linear).OnComplete(() => {
            async = SceneManager.LoadSceneAsync("GamePlay");
            // While allowSceneActivation is false, Unity stops progress at 0.9, which is why
            // _Loading tests for 0.9 rather than 1.
            async.allowSceneActivation = false;
            _Loading();
        });
        ZalrefenSdk.Instance.HideBanner();
        ZalrefenSdk.Instance.ShowNative();

    }


    private void Animate()
    {
        // Each swing's completion starts the next, so once called it keeps rocking between 15 and
        // -15 degrees on z.
        image.transform.DOLocalRotate(new Vector3(0, 0, 15), 0.5f).SetEase(Ease.InSine).OnComplete(() =>
        {
            image.transform.DOLocalRotate(new Vector3(0, 0, -15), 0.5f).OnComplete(() =>
            {
                Animate();
            });
        });
    }

    public void _Loading()
    {
        if (async.progress >= 0.9f)
        {
            Image.GetComponent<RectTransform>().DOAnchorPosX(0, 1).SetEase(Ease.Linear).OnComplete(() => {
                async.allowSceneActivation = true;
            }).WaitForCompletion();
        }

        else
        {
            Image.GetComponent<RectTransform>().DOAnchorPosX(0, 10).SetEase(Ease.Linear).OnComplete(() => {
                Invoke("_Loading", 0.5f);
            }).WaitForCompletion();
        }
    }

    void FixedUpdate()
    {

    }


    public void OnClick(string level)
    {

    }
}
