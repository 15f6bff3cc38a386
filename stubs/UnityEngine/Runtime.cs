// Stand-in for Unity's static services: Time, Debug, Application, PlayerPrefs (kept in memory for
// the run), Handheld, Input and Physics (fed by what the start program reports), scene loading and
// the yield instructions of coroutines.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Time
    {
        static float frameDelta;
        internal static bool inFixedStep;

        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;

        internal static void BeginFrame(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            frameDelta = dt * timeScale;
            time += frameDelta;
        }

        internal static void Reset()
        {
            time = frameDelta = unscaledDeltaTime = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            inFixedStep = false;
        }
    }

    public class Debug
    {
        public static void Log(object message) { Engine.Output(message == null ? "Null" : message.ToString()); }
    }

    public class Application
    {
        [Obsolete("Use SceneManager.LoadScene")]
        public static void LoadLevel(string name) { Engine.RequestScene(name); }
        /// <summary>
        /// Only writes a line with the address, unlike Unity, which opens the address in the
        /// browser.
        /// </summary>
        public static void OpenURL(string url) { Engine.Output("OpenURL: " + url); }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public class PlayerPrefs
    {
        public static int GetInt(string key) { return Engine.prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static string GetString(string key) { return Engine.prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { Engine.prefs[key] = value; }
        public static void SetString(string key, string value) { Engine.prefs[key] = value ?? ""; }
        public static bool HasKey(string key) { return Engine.prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { Engine.prefs.Remove(key); }
    }

    public enum AndroidActivityIndicatorStyle { DontShow = -1, Large = 0, InversedLarge = 1, Small = 2, InversedSmall = 3 }

    // The activity indicator is a flag; nothing is shown.
    public class Handheld
    {
        static AndroidActivityIndicatorStyle style = AndroidActivityIndicatorStyle.DontShow;
        static bool spinning;

        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { Handheld.style = style; }
        public static void StartActivityIndicator() { spinning = style != AndroidActivityIndicatorStyle.DontShow; }
        public static void StopActivityIndicator() { spinning = false; }
    }

    // One touch for the frame after the start program reports a tap; the mouse is never used.
    public class Input
    {
        public static bool GetMouseButtonUp(int button) { return false; }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return Engine.tapped != null ? 1 : 0; } }
        public static Touch GetTouch(int index) { return new Touch { position = Engine.tapped.transform.position }; }
    }

    // A ray hits what the start program reported for this frame's touch, if its layer is in the mask.
    public class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Collider hit = Engine.tapped != null ? Engine.tapped.GetComponent<Collider>() : null;
            if (hit == null || maxDistance < 0f || !hit.enabled || (layerMask & 1 << hit.gameObject.layer) == 0) return false;
            // The ray's origin and direction are ignored and the distance is always 0, unlike
            // Unity, where the distance runs from the ray's origin to the impact point.
            hitInfo = new RaycastHit { collider = hit, distance = 0f };
            return true;
        }
    }

    public class YieldInstruction
    {
        internal virtual bool keepWaiting { get { return false; } }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal Func<bool> routine;

        internal override bool keepWaiting { get { return routine(); } }
    }

    // Loading stops at 0.9 while allowSceneActivation is false; the scene switches once it is set.
    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        internal bool finished;

        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; }
        internal override bool keepWaiting { get { return !finished; } }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header) { this.header = header; }
    }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Engine.RequestSceneAsync(sceneName); }
    }
}

namespace UnityEngine.SocialPlatforms { }
