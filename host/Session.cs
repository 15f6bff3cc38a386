/*
 * Runs one game session from text commands, one per line. The constructor resets Engine, registers
 * the scenes, loads MainMenu and steps one frame. Run then strips a '#' comment, splits the line
 * into words and hands them to Execute. Commands step frames, call public methods, raise trigger,
 * collision and particle events, send input, spawn components, write fields and saved values, or
 * print values through the output delegate. Get resolves object paths: it starts from the first
 * active component of the named type and walks fields, properties, list indices and, failing
 * those, components by type name. Path, format, cast and index errors become one output line, and
 * any other exception propagates out of Run.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// One run of the game: loads MainMenu and carries out the player's commands, one a line (see
    /// README). PATH is Type.field[i].field..., from the first active instance of component Type.
    /// </summary>
    public class Session
    {
        /// <summary>
        /// Each stepped frame advances time by this many seconds, so wait 1 runs 50 frames.
        /// </summary>
        const float FrameStep = 0.02f;
        static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        /// <summary>
        /// Receives every line the session prints; it is also handed to Engine.Output, so engine
        /// messages reach the same place.
        /// </summary>
        readonly Action<string> output;

        public Session(Action<string> output)
        {
            this.output = output;
            Engine.Reset();
            Engine.Output = output;
            Scenes.Register();
            Engine.LoadScene("MainMenu");
            // The first frame is shown before the player can touch anything.
            Engine.Step(FrameStep);
        }

        public void Run(string line)
        {
            // Everything from the first '#' is dropped and the rest is split on any whitespace
            // with empty entries removed, so "press A.b   # go" gives press and A.b, and a blank
            // or comment-only line does nothing.
            int hash = line.IndexOf('#');
            string[] words = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            try { Execute(words[0], words.Skip(1).ToArray()); }
            catch (Exception e) when (e is PathException || e is FormatException || e is InvalidCastException || e is IndexOutOfRangeException)
            {
                // A PathException's message is printed as it stands; the other caught kinds are
                // prefixed with the trimmed line. A missing argument arrives here as an
                // IndexOutOfRangeException from args[n].
                output(e is PathException ? e.Message : "can't run \"" + line.Trim() + "\": " + e.Message);
            }
        }

        void Execute(string command, string[] args)
        {
            switch (command)
            {
                case "wait":
                    // Seconds are rounded to whole frames, and a quit request stops the stepping
                    // early.
                    int frames = (int)Math.Round(float.Parse(args[0], Invariant) / FrameStep);
                    for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Step(FrameStep);
                    break;
                // One extra word selects a one-parameter method; words after it are ignored.
                case "press": Press(args[0], args.Length > 1 ? args[1] : null); break;
                // The first argument is a component type whose first active instance gets the
                // message; the second is a PATH or a plain word (see Other).
                case "enter": Engine.Trigger(First(args[0]).gameObject, "OnTriggerEnter", Other(args[1])); break;
                case "stay": Engine.Trigger(First(args[0]).gameObject, "OnTriggerStay", Other(args[1])); break;
                case "exit": Engine.Trigger(First(args[0]).gameObject, "OnTriggerExit", Other(args[1])); break;
                case "collide": Engine.Collide(First(args[0]).gameObject, Other(args[1])); break;
                case "particle": Engine.Particle(First(args[0]).gameObject, Other(args[1])); break;
                case "axis": Engine.SetAxis(args[0], float.Parse(args[1], Invariant)); break;
                case "tap": Engine.Tap(ObjectAt(args[0])); break;
                case "click": Engine.Click(ObjectAt(args[0])); break;
                case "dragdrop": Engine.DragDrop(ObjectAt(args[0]), ObjectAt(args[1])); break;
                case "spawn":
                    Transform parent = args.Length > 1 ? ObjectAt(args[1]).transform : null;
                    Component spawned = Scenes.Spawn(ComponentType(args[0]));
                    if (parent != null) spawned.transform.SetParent(parent);
                    break;
                // The remaining words are rejoined with single spaces, so a value may contain
                // spaces; pref does the same.
                case "set": Set(args[0], string.Join(" ", args.Skip(1))); break;
                case "pref":
                    string value = string.Join(" ", args.Skip(1));
                    // Text that parses as an integer is saved with SetInt and anything else with
                    // SetString: "pref Field 3" stores the int 3, while "pref 1 stage3" stores a
                    // string.
                    if (int.TryParse(value, NumberStyles.Integer, Invariant, out int whole)) PlayerPrefs.SetInt(args[0], whole);
                    else PlayerPrefs.SetString(args[0], value);
                    break;
                case "show": output(args[0] + ": " + Describe(Get(args[0]))); break;
                case "prefs":
                    // Keys are sorted ordinally, so the printed order does not depend on culture.
                    foreach (var pair in Engine.SavedValues.OrderBy(p => p.Key, StringComparer.Ordinal)) output(pair.Key + " = " + pair.Value);
                    break;
                case "scene": output("scene: " + Engine.ActiveScene); break;
                default: output("unknown command: " + command); break;
            }
        }

        void Press(string target, string arg)
        {
            // The target is split at its last dot: "MissionUI.btnOpenBriefing" finds the first
            // active MissionUI and the method btnOpenBriefing.
            int dot = target.LastIndexOf('.');
            Component c = First(target.Substring(0, dot));
            string name = target.Substring(dot + 1);
            // Only public instance methods are searched, matched by name and by parameter count
            // (0, or 1 when an argument was given); among overloads the first in reflection order
            // wins.
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (arg == null ? 0 : 1))
                ?? throw new PathException("no method " + target);
            object[] args = arg == null ? new object[0] : new[] { Convert(arg, m.GetParameters()[0].ParameterType) };
            // An exception inside the game method arrives wrapped in TargetInvocationException;
            // its inner exception goes to Engine.LogException and the session goes on.
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Engine.LogException(e.InnerException); }
        }

        static Type ComponentType(string name)
        {
            // Only the assembly holding GameManager is searched, so engine types such as Transform
            // are never found here.
            return typeof(GameManager).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t))
                ?? throw new PathException("no component type " + name);
        }

        static Component First(string typeName)
        {
            return (Component)Engine.FindObjects(ComponentType(typeName)).FirstOrDefault()
                ?? throw new PathException("no active " + typeName);
        }

        /// <summary>A PATH (with '.' or '['), or a word: a new blank object named and tagged with it,
        /// with a parent and two levels of children.</summary>
        static GameObject Other(string x)
        {
            if (x.IndexOfAny(new[] { '.', '[' }) >= 0) return ObjectAt(x);
            GameObject other = Engine.CreateObject(x, true);
            other.tag = x;
            other.transform.parent.name = x + " parent";
            // As with Scenes' blank objects, reading a parent or a child index is what gives the
            // object one. These reads leave a parent named "word parent" and children 0 and 1,
            // each with children 0 and 1.
            for (int i = 0; i < 2; i++) other.transform.GetChild(i).GetChild(1);
            return other;
        }

        static GameObject ObjectAt(string path)
        {
            object o = Get(path);
            // A Component on the path stands for its GameObject; null or any other value is
            // rejected.
            return o as GameObject ?? (o as Component)?.gameObject ?? throw new PathException(path + " is not a scene object");
        }

        /// <summary>The value at PATH.</summary>
        public static object Get(string path)
        {
            // The pattern yields name steps and [n] index steps: "MissionUI.farms[2].pages[0]"
            // gives MissionUI, farms, index 2, pages, index 0. Indices are digits only, so they
            // are never negative.
            var steps = Regex.Matches(path, @"([^.\[\]]+)|\[(\d+)\]").Cast<Match>().ToList();
            object o = First(steps[0].Groups[1].Value);
            foreach (Match step in steps.Skip(1)) o = step.Groups[2].Success ? Index(o, int.Parse(step.Groups[2].Value), path) : Member(o, step.Groups[1].Value, path);
            return o;
        }

        static object Index(object o, int i, string path)
        {
            if (o is IList list && i < list.Count) return list[i];
            throw new PathException("no " + path);
        }

        static object Member(object o, string name, string path)
        {
            // A null reached on the way, such as an unset reference, ends the walk with "no PATH".
            if (o == null) throw new PathException("no " + path);
            const BindingFlags any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            // Each class from the runtime type up to object is searched with DeclaredOnly, field
            // before property and of any visibility, so private members of base classes are found
            // too; indexed properties are skipped.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, any | BindingFlags.DeclaredOnly);
                if (f != null) return f.GetValue(o);
                PropertyInfo p = t.GetProperty(name, any | BindingFlags.DeclaredOnly);
                if (p != null && p.GetIndexParameters().Length == 0) return p.GetValue(o);
            }
            // A component of the object, by its type's name.
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            // When no member has the name, a GameObject or Component tries it as a game component
            // type on the same object, calling GetComponent<T> through reflection; a missing
            // component also gives "no PATH".
            Type type = go == null ? null : typeof(GameManager).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            object part = type == null ? null : typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(type).Invoke(go, null);
            return part ?? throw new PathException("no " + path);
        }

        void Set(string path, string value)
        {
            int dot = path.LastIndexOf('.');
            object owner = Get(path.Substring(0, dot));
            string name = path.Substring(dot + 1);
            // active and activeSelf on a GameObject are written through SetActive with bool.Parse,
            // so the value must be true or false.
            if (owner is GameObject go && (name == "active" || name == "activeSelf")) { go.SetActive(bool.Parse(value)); return; }
            // A part of a value (a position's x) is read as a copy: the whole value is set instead.
            if (owner.GetType().IsValueType) throw new PathException("can't set " + path + ": set the whole value, as x,y,z");
            const BindingFlags any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            // This lookup does not climb the class chain as Get does: a field is tried first, then
            // a property only when no field has the name.
            FieldInfo f = owner.GetType().GetField(name, any);
            PropertyInfo p = f == null ? owner.GetType().GetProperty(name, any) : null;
            if (f != null) f.SetValue(owner, Convert(value, f.FieldType));
            else if (p != null && p.CanWrite) p.SetValue(owner, Convert(value, p.PropertyType));
            else throw new PathException("can't set " + path);
        }

        static object Convert(string text, Type type)
        {
            // Strings pass through, enums parse by member name and a char takes the first letter.
            // Vectors are comma lists, "1,2" giving Vector3(1,2,0). Everything else goes through
            // ChangeType with invariant culture, so floats use a dot.
            if (type == typeof(string)) return text;
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type == typeof(char)) return text[0];
            if (type == typeof(Vector3) || type == typeof(Vector2))
            {
                float[] v = text.Split(',').Select(x => float.Parse(x, Invariant)).ToArray();
                return type == typeof(Vector2) ? (object)new Vector2(v[0], v[1]) : new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0f);
            }
            return System.Convert.ChangeType(text, type, Invariant);
        }

        static string Describe(object o)
        {
            switch (o)
            {
                case null: return "null";
                // Checked first: a destroyed Unity object tests false while the reference is still
                // set, so it is shown by name with "(destroyed)".
                case UnityEngine.Object u when !u: return u.name + " (destroyed)";
                case GameObject go:
                    return go.name + " tag=" + go.tag + " active=" + go.activeSelf + " pos=" + go.transform.position
                        + " angles=" + go.transform.eulerAngles + " scale=" + go.transform.localScale;
                case Transform t: return Describe(t.gameObject);
                // Image and Text come before Behaviour, which they derive from in Unity's UI; a
                // switch takes the first matching case, so otherwise only enabled would be
                // printed.
                case Image i: return "Image enabled=" + i.enabled + " alpha=" + Number(i.color.a) + " fill=" + Number(i.fillAmount) + " sprite=" + (i.sprite ? i.sprite.name : "none");
                case Text x: return "Text enabled=" + x.enabled + " alpha=" + Number(x.color.a) + " text=\"" + x.text + "\"";
                case Behaviour b: return b.GetType().Name + " enabled=" + b.enabled;
                case Collider c: return c.GetType().Name + " enabled=" + c.enabled;
                case Renderer r: return r.GetType().Name + " enabled=" + r.enabled;
                case Material m: return "Material alpha=" + Number(m.color.a) + " color=" + m.color;
                case Color c: return "alpha=" + Number(c.a) + " color=" + c;
                case UnityEngine.Object u: return u.GetType().Name + " " + u.name;
                case float f: return Number(f);
                // Elements print in brackets, Unity objects by name and others by ToString; a null
                // element shows as nothing.
                case IList list when !(o is string): return "[" + string.Join(", ", list.Cast<object>().Select(e => e is UnityEngine.Object u ? u.name : e?.ToString())) + "]";
                default: return System.Convert.ToString(o, Invariant);
            }
        }

        /// <summary>
        /// Up to three decimals with trailing zeros dropped: 1 prints 1 and 0.12345 prints 0.123.
        /// </summary>
        static string Number(float f) { return f.ToString("0.###", Invariant); }

        /// <summary>
        /// Marks errors in the command itself, whose message Run prints without the line.
        /// </summary>
        sealed class PathException : Exception
        {
            public PathException(string message) : base(message) { }
        }
    }
}
