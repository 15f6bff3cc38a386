using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A run of the game from the start (host/), as a fresh process would begin it: the game's
    /// statics are back at their first values. Commands are the host's, one a line.
    /// </summary>
    public class GameRun
    {
        static readonly List<KeyValuePair<FieldInfo, object>> firstStatics = typeof(GameManager).Assembly.GetTypes()
            .Where(t => t.Namespace == null && !t.ContainsGenericParameters)
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            .Where(f => !f.IsLiteral && !f.IsInitOnly)
            .Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();

        public readonly List<string> Output = new List<string>();
        readonly Session session;

        public GameRun(string script = "")
        {
            foreach (var s in firstStatics) s.Key.SetValue(null, s.Value);
            session = new Session(Output.Add);
            Do(script);
        }

        public GameRun Do(string script)
        {
            foreach (string line in script.Split('\n')) session.Run(line);
            return this;
        }

        public object Get(string path) { return Session.Get(path); }
        public T Get<T>(string path) { return (T)Session.Get(path); }
        public bool Active(string path) { return Get<GameObject>(path).activeSelf; }
        public static string Saved(string key) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) + PlayerPrefs.GetInt(key) : null; }
        public static string Stage(int farm) { return PlayerPrefs.GetString(farm.ToString()); }
        public static int Int(string key) { return PlayerPrefs.GetInt(key); }

        /// <summary>A run that chose the farm and stands in its GamePlay scene.</summary>
        public static GameRun InGamePlay(int farm, string prefs = "")
        {
            var run = new GameRun(prefs);
            run.Do("press LevelSelection.btnSelectLevel " + farm + "\nwait 13");
            Assert.Equal("GamePlay", Engine.ActiveScene);
            return run;
        }
    }
}
