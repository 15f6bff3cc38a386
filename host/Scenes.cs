using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Builds the game's three scenes by name from its own components, as Unity would load them.
    /// Every inspector reference the code reads gets a blank placeholder: a scene object of unknown
    /// layout (lookups of engine parts on it find blank ones), a blank sprite, material or clip, or,
    /// for one of the game's own components, the scene's instance of it (made once if the scene has
    /// none). Nothing else is wired.
    /// </summary>
    public static class Scenes
    {
        // Arrays get this many placeholders, or the length their indices in the code need.
        const int DefaultLength = 13;
        static readonly Dictionary<string, int> lengths = new Dictionary<string, int>
        {
            { "VehiclesParts", 29 }, { "popUpChangeMetrial", 53 }, { "vehicles", 2 }, { "Vehicles", 2 },
            { "farmLevels", 6 }, { "farmLevelsSV", 6 }, { "Levels", 4 },
            { "BridgeAI.picks", 256 }, { "BridgeAI.placing", 256 }, { "rackshandler.picks", 16 }, { "rackshandler.places", 16 }
        };
        // Stacks whose pieces the code takes one by one as its children: as many as a mission places.
        static readonly Dictionary<string, int> pieces = new Dictionary<string, int> { { "PlaceLadders.ladders", 44 }, { "DropLines.ladders", 32 } };
        // Arrays of the game's own components whose slots are each their own object in the scene.
        static readonly HashSet<string> separate = new HashSet<string> { "CameraTouch.rh" };
        static readonly string[] crops = { "Wheat", "Corn", "Sugercane", "Tomato", "Carrot", "Cabbage" };
        static readonly Type[] stageMissions = { typeof(Plowing), typeof(seeding), typeof(Watering), typeof(Harvesting) };
        static readonly Dictionary<Type, Component> made = new Dictionary<Type, Component>();

        public static void Register()
        {
            Engine.RegisterScene("MainMenu", MainMenu);
            Engine.RegisterScene("LoadingScene", () => { made.Clear(); Fill(Make(typeof(LoadingScene))); });
            Engine.RegisterScene("GamePlay", GamePlay);
        }

        static void MainMenu()
        {
            made.Clear();
            var parts = new List<Component> { Make(typeof(MainMenuUI)), Make(typeof(LevelSelection)) };
            for (int farm = 1; farm <= 6; farm++)
            {
                // A drop zone's name starts with its farm's digit; the card of that farm's crop fits it.
                var card = (Draggable)Make(typeof(Draggable), crops[farm - 1] + " card");
                var zone = (DropZone)Make(typeof(DropZone), farm + " Field");
                Fill(card);
                Fill(zone);
                card.Sprite[0].name = crops[farm - 1];
                zone.fieldname = crops[farm - 1];
            }
            parts.ForEach(Fill);
        }

        static void GamePlay()
        {
            made.Clear();
            var parts = new[] { typeof(GameManager), typeof(LevelManager), typeof(MissionUI), typeof(SwitchControl) }.Select(t => Make(t)).ToList();
            // Each farm stage's root holds that stage's vehicles (its SwitchVehicle) and mission; only
            // the chosen stage's root is switched on, by LevelManager.
            var lm = (LevelManager)parts[1];
            lm.farmLevels = new LevelManager.FarmLevels[6];
            lm.farmLevelsSV = new LevelManager.FarmLevelsSV[6];
            for (int f = 0; f < 6; f++)
            {
                lm.farmLevels[f] = new LevelManager.FarmLevels { Levels = new GameObject[4] };
                lm.farmLevelsSV[f] = new LevelManager.FarmLevelsSV { Levels = new SwitchVehicle[4] };
                for (int s = 0; s < 4; s++)
                {
                    string stage = "farm" + (f + 1) + " stage" + (s + 1);
                    GameObject root = lm.farmLevels[f].Levels[s] = Engine.CreateObject(stage, true);
                    root.SetActive(false);
                    parts.Add(lm.farmLevelsSV[f].Levels[s] = (SwitchVehicle)Make(typeof(SwitchVehicle), stage + " vehicles"));
                    parts.Add(Make(stageMissions[s], stage + " mission"));
                    parts[parts.Count - 2].transform.SetParent(root.transform);
                    parts[parts.Count - 1].transform.SetParent(root.transform);
                }
            }
            parts.ForEach(Fill);
        }

        /// <summary>One more object with the component, references filled, in the current scene.</summary>
        public static Component Spawn(Type type)
        {
            Component c = null;
            Engine.Build(() => Fill(c = Make(type)));
            return c;
        }

        static Component Make(Type type, string name = null)
        {
            Component c = Engine.AddComponent(Engine.CreateObject(name ?? type.Name, true), type);
            if (!made.ContainsKey(type)) made[type] = c;
            return c;
        }

        static void Fill(Component c) { Fill(c, null); }

        // Fills the empty references among the owner's public fields; path names an element's
        // placeholders after the field that holds it.
        static void Fill(object owner, string path)
        {
            foreach (var f in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object v = f.GetValue(owner);
                if ((f.FieldType.IsValueType && !IsSerializable(f.FieldType)) || !(v == null || v is IList l && l.Count == 0)) continue;
                f.SetValue(owner, Placeholder(f.FieldType, owner.GetType().Name + "." + f.Name, path == null ? f.Name : path + "." + f.Name));
            }
        }

        static bool IsSerializable(Type t)
        {
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsPrimitive && !t.IsEnum && t.Assembly == typeof(GameManager).Assembly;
        }

        static object Placeholder(Type t, string field, string name)
        {
            if (t == typeof(string)) return "";
            if (t == typeof(GameObject)) return Engine.CreateObject(name, true);
            if (t == typeof(Transform))
            {
                Transform blank = Engine.CreateObject(name, true).transform;
                if (pieces.TryGetValue(field, out int count)) blank.GetChild(count - 1);
                return blank;
            }
            if (typeof(Component).IsAssignableFrom(t))
            {
                if (Engine.IsBlankPart(t))
                    return Engine.AddComponent(Engine.CreateObject(name, true), t);
                return made.TryGetValue(t, out Component own) && !separate.Contains(field) ? own : Spawn(t);
            }
            if (typeof(UnityEngine.Object).IsAssignableFrom(t))
            {
                var asset = (UnityEngine.Object)Activator.CreateInstance(t, true);
                asset.name = name;
                return asset;
            }
            int n = lengths.TryGetValue(field, out int len) || lengths.TryGetValue(field.Substring(field.IndexOf('.') + 1), out len) ? len : DefaultLength;
            if (t.IsArray)
            {
                Array arr = Array.CreateInstance(t.GetElementType(), n);
                for (int i = 0; i < n; i++) arr.SetValue(Placeholder(t.GetElementType(), field, name + "[" + i + "]"), i);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                for (int i = 0; i < n; i++) list.Add(Placeholder(t.GetGenericArguments()[0], field, name + "[" + i + "]"));
                return list;
            }
            if (IsSerializable(t))
            {
                object element = Activator.CreateInstance(t);
                Fill(element, name);
                return element;
            }
            return t.IsValueType ? Activator.CreateInstance(t) : null;
        }
    }
}
