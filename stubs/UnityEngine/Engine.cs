// Stand-in for the Unity player loop: it keeps the scene's objects, runs the frames (Start,
// FixedUpdate per 0.02 s of scaled time, Update, Invoke, coroutines, tweens, LateUpdate, end-of-frame
// destruction and scene switches) and is the door through which the start program (host/) loads
// scenes and reports what the physics engine, the touch screen and the input controls would.
// An exception thrown inside a message, an Invoke, a coroutine or a tween callback is logged and
// the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static string pendingScene;
        static int building;
        static float fixedClock;
        internal static GameObject tapped;

        /// <summary>Where Debug.Log, print and OpenURL lines go.</summary>
        public static Action<string> Output = Console.WriteLine;
        public static string ActiveScene { get; private set; } = "";
        public static bool QuitRequested { get; internal set; }
        public static IReadOnlyDictionary<string, object> SavedValues { get { return prefs; } }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Forgets every object, saved value, timer and scene: a fresh start.</summary>
        public static void Reset()
        {
            foreach (var go in objects) go.destroyed = true;
            objects.Clear(); behaviours.Clear(); invokes.Clear(); routines.Clear(); doomed.Clear();
            loads.Clear(); scenes.Clear(); prefs.Clear(); axes.Clear();
            pendingScene = null; tapped = null; building = 0; fixedClock = 0f;
            ActiveScene = ""; QuitRequested = false;
            Time.Reset();
            // Random is reseeded with the fixed seed 1 on every Reset, so each run draws the same
            // numbers, unlike Unity, which seeds Random from an arbitrary value such as the time
            // at each start.
            Random.source = new System.Random(1);
            AudioListener.pause = false;
            DG.Tweening.DOTween.Clear();
        }

        public static GameObject CreateObject(string name, bool blank) { return new GameObject(name, blank); }

        public static Component AddComponent(GameObject go, Type type) { return go.AddComponent(type); }

        /// <summary>Builds objects as a scene load does: Awake and OnEnable wait until all are made.</summary>
        public static void Build(Action build)
        {
            int first = objects.Count;
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0)
                foreach (var go in objects.Skip(first).ToList()) Wake(go);
        }

        public static void LoadScene(string name) { SwitchScene(name); }

        // ---- frames ----

        public static void Step(float dt)
        {
            Time.BeginFrame(dt);
            RunStarts();
            fixedClock += Time.deltaTime;
            while (fixedClock >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedClock -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                foreach (var mb in Live()) Send(mb, "FixedUpdate");
                Time.inFixedStep = false;
                foreach (var r in routines.ToList()) if (r.fixedWait) { r.fixedWait = false; Advance(r); }
            }
            foreach (var mb in Live()) Send(mb, "Update");
            RunInvokes();
            foreach (var r in routines.ToList()) if (!r.done && r.Ready()) Advance(r);
            routines.RemoveAll(r => r.done);
            DG.Tweening.DOTween.Step(Time.deltaTime, Time.unscaledDeltaTime);
            foreach (var mb in Live()) Send(mb, "LateUpdate");
            tapped = null;
            foreach (var op in loads.ToList())
            {
                op.progress = 0.9f;
                if (op.allowSceneActivation) { loads.Remove(op); pendingScene = op.scene; op.finished = true; }
            }
            foreach (var d in doomed.ToList())
                if (d.Value <= Time.time) { doomed.Remove(d); DestroyNow(d.Key); }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                SwitchScene(name);
            }
        }

        static List<MonoBehaviour> Live()
        {
            return behaviours.Where(mb => mb.started && mb.enabled && !mb.destroyed && mb.owner.activeInHierarchy).ToList();
        }

        static void RunStarts()
        {
            List<MonoBehaviour> ready;
            while ((ready = behaviours.Where(mb => !mb.started && mb.awoken && mb.enabled && !mb.destroyed && mb.owner.activeInHierarchy).ToList()).Count > 0)
                foreach (var mb in ready)
                {
                    mb.started = true;
                    if (Call(mb, "Start", out object result) && result is IEnumerator co) StartCoroutine(mb, co);
                }
        }

        // ---- messages ----

        static MethodInfo Find(Type type, string name, int args)
        {
            string key = type.FullName + "." + name + "/" + args;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
            return methods[key] = found;
        }

        internal static bool Send(MonoBehaviour mb, string name, params object[] args) { return Call(mb, name, out _, args); }

        static bool Call(MonoBehaviour mb, string name, out object result, params object[] args)
        {
            result = null;
            MethodInfo m = Find(mb.GetType(), name, args.Length);
            if (m == null) return false;
            if (args.Length == 1 && args[0] != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(args[0])) return false;
            try { result = m.Invoke(mb, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            return true;
        }

        public static void LogException(Exception e)
        {
            string at = (e.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0) ?? "";
            Output(e.GetType().Name + ": " + e.Message + (at.Length > 0 ? " (" + at + ")" : ""));
        }

        internal static void Safely(Action action)
        {
            try { action(); }
            catch (Exception e) { LogException(e); }
        }

        // ---- life cycle ----

        public static bool IsBlankPart(Type type)
        {
            return typeof(Component).IsAssignableFrom(type) && (type.Namespace != null || type.IsDefined(typeof(StandInAttribute), false));
        }

        internal static Type ConcretePart(Type type)
        {
            if (type == typeof(Collider)) return typeof(BoxCollider);
            if (type == typeof(Renderer)) return typeof(MeshRenderer);
            if (type == typeof(UI.Graphic)) return typeof(UI.Image);
            return type;
        }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            behaviours.Add(mb);
            if (building == 0 && mb.owner.activeInHierarchy) Wake(mb);
        }

        static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.owner.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && !mb.destroyed && mb.owner.activeInHierarchy) Send(mb, "OnEnable");
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToList())
                foreach (var d in Tree(child.owner)) yield return d;
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (building > 0) return;
            foreach (var d in Tree(go).ToList())
            {
                if (nowActive) { Wake(d); continue; }
                if (!d.activeSelf) continue;
                foreach (var mb in d.components.OfType<MonoBehaviour>())
                {
                    if (mb.awoken && mb.enabled) Send(mb, "OnDisable");
                    StopRoutines(mb);
                }
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.awoken || !mb.owner.activeInHierarchy || building > 0) return;
            Send(mb, mb.enabled ? "OnEnable" : "OnDisable");
        }

        static void StopRoutines(MonoBehaviour mb)
        {
            foreach (var r in routines) if (r.owner == (object)mb) r.done = true;
        }

        // ---- objects ----

        public static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (var go in objects.ToList())
                if (go.activeInHierarchy)
                    foreach (var c in go.components.ToList())
                        if (type.IsInstanceOfType(c)) yield return c;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!Object.IsNull(obj)) doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.owner);
                if (go.activeInHierarchy) ActiveChanged(go, false);
                foreach (var c in go.components.ToList()) Remove(c);
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                objects.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Transform)
                Debug.Log("Can't destroy Transform component of '" + obj.name + "'.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken && mb.enabled && mb.owner.activeInHierarchy) Send(mb, "OnDisable");
                Remove(c);
                c.owner.components.Remove(c);
                c.owner.removedParts.Add(c.GetType());
            }
            else obj.destroyed = true;
        }

        static void Remove(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.awoken) Send(mb, "OnDestroy");
                StopRoutines(mb);
                invokes.RemoveAll(i => i.target == (object)mb);
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        internal static void KeepOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.keepOnLoad = true;
        }

        // A copy of the object and its children, with their components' field values; references
        // into the copied tree point at the copies, as in Unity.
        internal static T Instantiate<T>(T original, Transform parent, Vector3? position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            int first = objects.Count;
            building++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                copy.name = source.name + "(Clone)";
                copy.transform.SetParent(parent);
                if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation; }
                else
                {
                    copy.transform.localPosition = source.transform.localPosition;
                    copy.transform.localRotation = source.transform.localRotation;
                    copy.transform.localScale = source.transform.localScale;
                }
            }
            finally { building--; }
            if (building == 0)
                foreach (var go in objects.Skip(first).ToList()) Wake(go);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name, source.blank) { tag = source.tag, layer = source.layer };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var made = (Component)Activator.CreateInstance(c.GetType(), true);
                made.owner = copy;
                copy.components.Add(made);
                if (made is MonoBehaviour mb) behaviours.Add(mb);
                map[c] = made;
            }
            foreach (var child in source.transform.children) CopyTree(child.owner, map).transform.SetParent(copy.transform);
            if (!source.activeSelf) copy.SetActive(false);
            return copy;
        }

        /// <summary>
        /// Every instance field declared on the component's own types is copied, private and
        /// non-serialized ones included (MonoBehaviour's own fields are skipped), unlike Unity's
        /// Instantiate, which copies only serialized fields and leaves the rest at their defaults.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t == typeof(MonoBehaviour)) continue;
                    object v = f.GetValue(from);
                    // Only an array of reference-type elements gets a new array with its elements
                    // remapped; an array of value types, a List or any other object not in the map
                    // is assigned as is, so copy and original share it, unlike Unity, which gives
                    // a clone its own copies of serialized arrays and lists.
                    if (v is Array a && !a.GetType().GetElementType().IsValueType)
                    {
                        var arr = (Array)a.Clone();
                        for (int i = 0; i < arr.Length; i++)
                            if (arr.GetValue(i) != null && map.TryGetValue(arr.GetValue(i), out object m)) arr.SetValue(m, i);
                        v = arr;
                    }
                    else if (v != null && map.TryGetValue(v, out object mapped)) v = mapped;
                    f.SetValue(to, v);
                }
        }

        // ---- scenes ----

        internal static void RequestScene(string name)
        {
            if (scenes.ContainsKey(name)) pendingScene = name;
            else Output("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        }

        internal static AsyncOperation RequestSceneAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            if (scenes.ContainsKey(name)) loads.Add(op);
            else Output("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return op;
        }

        static void SwitchScene(string name)
        {
            foreach (var go in objects.Where(o => o.transform.parentTransform == null && !o.keepOnLoad).ToList()) DestroyNow(go);
            ActiveScene = name;
            Build(scenes[name]);
        }

        // ---- Invoke ----

        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float at, repeat;
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { target = mb, method = method, at = Time.time + time, repeat = repeat });
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.repeat > 0f) i.at += i.repeat; else invokes.Remove(i);
                if (!Send(i.target, i.method))
                    Output("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }

        // ---- coroutines ----

        class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public int frame;
            public float resumeAt;
            public YieldInstruction waitingOn;
            public bool fixedWait, done;
            public Coroutine handle;

            public bool Ready()
            {
                if (fixedWait || Time.frameCount <= frame) return false;
                if (waitingOn != null) return !waitingOn.keepWaiting;
                return Time.time >= resumeAt;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            var r = new Routine { owner = mb, handle = new Coroutine() };
            r.handle.routine = () => !r.done;
            if (!mb.owner.activeInHierarchy)
            {
                Output("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return r.handle;
            }
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        static void Advance(Routine r)
        {
            if (r.done) return;
            r.waitingOn = null;
            r.resumeAt = 0f;
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { LogException(e); r.done = true; return; }
                if (!moved) { r.stack.Pop(); continue; }
                object y = top.Current;
                r.frame = Time.frameCount;
                if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
                else if (y is WaitForFixedUpdate) r.fixedWait = true;
                else if (y is YieldInstruction yi) r.waitingOn = yi;
                return;
            }
            r.done = true;
        }

        // ---- input reported by the start program ----

        // As the physics engine does, a contact comes after the Start of objects made this frame,
        // and none is reported for an object whose colliders are all switched off.
        static bool Touches(GameObject target, GameObject other)
        {
            RunStarts();
            return Touchable(target) && Touchable(other);
        }

        // An object with no collider yet is of unknown layout: the scene may hold an enabled one.
        static bool Touchable(GameObject go)
        {
            var colliders = go.components.OfType<Collider>().ToList();
            return colliders.Count == 0 || colliders.Any(c => c.enabled);
        }

        /// <summary>The physics engine reports a trigger contact (OnTriggerEnter, OnTriggerStay or OnTriggerExit).</summary>
        public static void Trigger(GameObject target, string message, GameObject other)
        {
            if (!Touches(target, other)) return;
            foreach (var mb in target.components.OfType<MonoBehaviour>().ToList())
            {
                if (Find(mb.GetType(), message, 1) != null) Send(mb, message, other.GetComponent<Collider>());
                if (Find(mb.GetType(), message + "2D", 1) != null) Send(mb, message + "2D", other.GetComponent<Collider2D>());
            }
        }

        public static void Collide(GameObject target, GameObject other)
        {
            if (!Touches(target, other)) return;
            foreach (var mb in target.components.OfType<MonoBehaviour>().ToList())
                Send(mb, "OnCollisionEnter", new Collision { gameObject = other });
        }

        public static void Particle(GameObject target, GameObject other)
        {
            if (!Touches(target, other)) return;
            foreach (var mb in target.components.OfType<MonoBehaviour>().ToList()) Send(mb, "OnParticleCollision", other);
        }

        /// <summary>A touch on screen for the next frame, whose ray hits the target.</summary>
        public static void Tap(GameObject target) { tapped = target; }

        public static void SetAxis(string name, float value) { axes[name] = value; }

        public static void Click(GameObject target)
        {
            // The pointer position is the target's world position, and only the target's own
            // handlers are called, unlike Unity's event system, which reports screen coordinates
            // and passes the click up to the nearest parent with a handler when the hit object has
            // none.
            var data = new PointerEventData { position = target.transform.position };
            foreach (var h in target.components.OfType<IPointerClickHandler>().ToList()) Safely(() => h.OnPointerClick(data));
        }

        /// <summary>A drag of one object, dropped on another: begin, drag, drop on the target, end.</summary>
        public static void DragDrop(GameObject dragged, GameObject target)
        {
            var data = new PointerEventData { position = target.transform.position, pointerDrag = dragged };
            foreach (var h in dragged.components.OfType<IBeginDragHandler>().ToList()) Safely(() => h.OnBeginDrag(data));
            // OnDrag is called just once for the whole drag, whereas Unity calls it each time the
            // pointer moves while dragging.
            foreach (var h in dragged.components.OfType<IDragHandler>().ToList()) Safely(() => h.OnDrag(data));
            foreach (var h in target.components.OfType<IDropHandler>().ToList()) Safely(() => h.OnDrop(data));
            foreach (var h in dragged.components.OfType<IEndDragHandler>().ToList()) Safely(() => h.OnEndDrag(data));
        }
    }

    // Marks the stand-ins of outside packages that live in the global namespace, so that blank
    // placeholders answer lookups of them like those of engine types.
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class StandInAttribute : Attribute { }
}
