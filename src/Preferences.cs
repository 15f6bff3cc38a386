using UnityEngine;

/// <summary>
/// Progress shared by the missions. Level (the construction mission, 1 to 13) and LevelUnlock are
/// saved values; PickCount and BriCount are counters that GameManager resets on every level start.
/// </summary>
public class Preferences
{
    public static Preferences Instance { get; } = new Preferences();

    public int Level
    {
        get { return PlayerPrefs.GetInt("Level"); }
    }

    public int LevelUnlock
    {
        get { return PlayerPrefs.GetInt("LevelUnlock"); }
    }

    public int PickCount { get; set; }
    public int BriCount { get; set; }
}
