using UnityEngine;
using DG.Tweening;

public class smartTrriger : MonoBehaviour {

    SmartParkingHandler[] handlers;
    public bool allow;
    bool check;
    // Use this for initialization
    void Start() {
        // handlers is only filled on these levels; on others hold, stop and rehold fail.
        if (Preferences.Instance.Level == 7 || Preferences.Instance.Level == 8 || Preferences.Instance.Level==10)
        {
            handlers = FindObjectsOfType<SmartParkingHandler>();
        }
        allow = false;
        check = false;
    }

    // Update is called once per frame
    void Update() {

    }

    public void hold()
    {
        if (!allow)
        {
            // Checks a fixed eight handlers, so the array needs at least eight entries.
            for (int a = 0; a < 8; a++)
            {
                if (handlers[a].animationBool == true)
                {
                    check = true;
                }
            }
            // check is only cleared by stop, so once any handler was busy, hold does nothing until
            // stop is called.
            if (!check)
            {
                for (int a = 0; a < handlers.Length; a++)
                {
                    handlers[a].stop = false;
                    handlers[a].startMachine();
                    allow = true;
                }
            }
        }
    }
    public void stop()
    {
        allow = false;
        for (int a = 0;a < handlers.Length;a++)
        {
            handlers[a].stop = true;
        }
        check = false;
    }
    public void rehold()
    {
        if (!allow)
        {
            for (int a = 0; a < handlers.Length; a++)
            {
                handlers[a].stop = false;
                handlers[a].restartMachine();
            }
            allow = true;
        }
    }
}
