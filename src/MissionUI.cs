using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The mission briefing: a panel showing one page of the current farm's briefing pages. The farm
/// is the chosen one until a stage hand-off moves the briefing on to another farm with delayset.
/// </summary>
public class MissionUI : MonoBehaviour
{
    public GameObject briefingPanel;
    public FarmPages[] farms;
    public int currentPage;
    int farm;

    void Start()
    {
        farm = Math.Max(0, PlayerPrefs.GetInt("Field") - 1);
    }

    public void btnOpenBriefing()
    {
        briefingPanel.SetActive(true);
        GameObject[] pages = farms[farm].pages;
        for (int i = 0; i < pages.Length; i++)
        {
            pages[i].SetActive(i == currentPage);
        }
    }

    public void btnCloseBriefing()
    {
        briefingPanel.SetActive(false);
    }

    /// <summary>
    /// Opens the given page of the given farm's briefing (farm as in LevelManager.farmLevels) after
    /// time seconds.
    /// </summary>
    public IEnumerator delayset(int page, int farm, float time)
    {
        yield return new WaitForSeconds(time);
        this.farm = farm;
        currentPage = page;
        btnOpenBriefing();
    }

    /// <summary>
    /// Shows the current page after delay seconds, for seconds seconds.
    /// </summary>
    public IEnumerator animation(int delay, int seconds)
    {
        yield return new WaitForSeconds(delay);
        btnOpenBriefing();
        yield return new WaitForSeconds(seconds);
        btnCloseBriefing();
    }

    [Serializable]
    public class FarmPages
    {
        public GameObject[] pages;
    }
}
