// Stand-in for the Unity player loop: scenes, the object lifecycle (Awake, OnEnable, Start,
// Update, OnDisable, OnDestroy, OnGUI, OnBecameVisible, OnTriggerEnter2D), Instantiate,
// Destroy, Invoke and coroutines. The start (play/) drives it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class PendingInvoke
        {
            internal readonly MonoBehaviour target;
            internal readonly string method;
            internal readonly double due;
            internal PendingInvoke(MonoBehaviour target, string method, double due) { this.target = target; this.method = method; this.due = due; }
        }

        const double Epsilon = 1e-4;
        public static System.IO.TextWriter Out = Console.Out;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Action> systems = new List<Action>();
        internal static Action pendingPress;
        static readonly List<Action> posted = new List<Action>();
        internal static bool building;
        static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static string pendingScene;

        public static bool QuitRequested { get; private set; }
        public static bool HasQuit { get; private set; }

        public static void Print(string line) => Out.WriteLine(line);

        // ---- scenes ------------------------------------------------------------------------

        public static void RegisterScene(string name, Action build) => scenes[name] = build;
        internal static void RequestScene(string name) => pendingScene = name;
        /// <summary>Runs an action in the next frame, as a platform callback arrives.</summary>
        internal static void Post(Action action) => posted.Add(action);

        /// <summary>Destroys all that DontDestroyOnLoad did not keep, builds the scene, then wakes it.</summary>
        public static void LoadScene(string name)
        {
            foreach (var go in roots.Where(r => !r.persistent).ToList()) DestroyNow(go);
            Time.timeSinceLevelLoad = 0;
            var before = new HashSet<GameObject>(roots);
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (var go in roots.Where(r => !before.Contains(r)).ToList())
                if (go.activeInHierarchy) Activate(go);
        }

        // ---- lifecycle ---------------------------------------------------------------------

        internal static void Activate(GameObject go)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) Wake(b);
            foreach (var child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Activate(child.gameObject);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (building || b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken) { b.awoken = true; CallMessage(b, "Awake"); }
            if (!b.live && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.live = true;
                CallMessage(b, "OnEnable");
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) Sleep(b);
            foreach (var child in go.transform.children.ToList()) Deactivate(child.gameObject);
        }

        internal static void Sleep(MonoBehaviour b)
        {
            foreach (var c in coroutines) if (c.owner == b) c.done = true;
            b.visible = false;
            if (!b.live) return;
            b.live = false;
            CallMessage(b, "OnDisable");
        }

        internal static void ScheduleDestroy(Object obj, float t) => destroyQueue.Add((obj, Time.timeAsDouble + t));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (var node in Subtree(go).ToList())
                {
                    foreach (var b in node.components.OfType<MonoBehaviour>().Where(b => b.awoken)) CallMessage(b, "OnDestroy");
                    foreach (var c in node.components) Forget(c);
                    node.destroyed = true;
                }
                var parent = go.transform.parent;
                if (parent is null) roots.Remove(go); else parent.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b) { Sleep(b); if (b.awoken) CallMessage(b, "OnDestroy"); }
                c.gameObject.components.Remove(c);
                Forget(c);
            }
            else obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour b)
            {
                invokes.RemoveAll(i => i.target == b);
                foreach (var co in coroutines) if (co.owner == b) co.done = true;
            }
        }

        static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToList())
                foreach (var g in Subtree(child.gameObject)) yield return g;
        }

        /// <summary>Active objects, depth first, in the order the scenes made them.</summary>
        public static IEnumerable<GameObject> ActiveObjects()
        {
            var stack = new Stack<GameObject>(roots.Where(r => r.activeSelf && !r.destroyed).Reverse());
            while (stack.Count > 0)
            {
                var go = stack.Pop();
                yield return go;
                for (int i = go.transform.children.Count - 1; i >= 0; i--)
                {
                    var child = go.transform.children[i].gameObject;
                    if (child.activeSelf && !child.destroyed) stack.Push(child);
                }
            }
        }

        public static string PathOf(GameObject go) =>
            go.transform.parent is null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;

        static List<MonoBehaviour> Live() =>
            ActiveObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(b => b.live).ToList();

        static List<T> ActiveComponents<T>() where T : Component =>
            ActiveObjects().SelectMany(go => go.components.OfType<T>()).ToList();

        // ---- messages ----------------------------------------------------------------------

        internal static MethodInfo FindMethod(Type type, string name, bool preferArgument)
        {
            if (methods.TryGetValue((type, name, preferArgument), out var found)) return found;
            var candidates = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                candidates.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1));
            found = candidates.OrderBy(m => preferArgument ? 1 - m.GetParameters().Length : m.GetParameters().Length).FirstOrDefault();
            return methods[(type, name, preferArgument)] = found;
        }

        internal static object Call(MonoBehaviour b, MethodInfo method, object[] args)
        {
            try { return method.Invoke(b, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static object CallMessage(MonoBehaviour b, string name, params object[] args)
        {
            var m = FindMethod(b.GetType(), name, args.Length > 0);
            if (m == null) return null;
            return Call(b, m, m.GetParameters().Length == 0 ? null : args);
        }

        /// <summary>Sends a message to every live behaviour, as the host's pause and quit do.</summary>
        public static void Broadcast(string name, params object[] args)
        {
            foreach (var b in Live()) if (!b.destroyed) CallMessage(b, name, args);
        }

        // ---- coroutines --------------------------------------------------------------------

        internal static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception e) { c.done = true; Debug.LogException(e); return; }
            var y = c.routine.Current;
            c.startFrame = Time.frameCount;
            // Only WaitForSeconds delays a coroutine in this stub. Any other yielded value, a
            // Coroutine or WaitForEndOfFrame included, resumes it on the next frame. Unity would
            // wait for that coroutine to finish, or for the end of the frame.
            c.resumeAt = Time.timeAsDouble + (y is WaitForSeconds w ? w.seconds : 0);
        }

        // ---- the frame ---------------------------------------------------------------------

        public static void Quit() => QuitRequested = true;

        public static void Frame(float dt)
        {
            Time.frameCount++;
            Time.deltaTime = dt;
            Time.timeAsDouble += dt;
            Time.timeSinceLevelLoad += dt;

            foreach (var b in Live())
                if (b.live && !b.started && !b.destroyed)
                {
                    b.started = true;
                    if (CallMessage(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
                }

            // Physics steps once per frame here, with that frame's dt, between Start and Update.
            // Unity runs physics on its fixed timestep, which can give zero, one or several steps
            // in a single frame.
            PhysicsStep(dt);

            foreach (var b in Live()) if (b.live && b.started && !b.destroyed) CallMessage(b, "Update");

            var press = pendingPress;
            pendingPress = null;
            press?.Invoke();

            var due = invokes.Where(i => i.due <= Time.timeAsDouble + Epsilon).OrderBy(i => i.due).ToList();
            foreach (var i in due)
            {
                if (!invokes.Remove(i)) continue;
                if (!i.target.destroyed) CallMessage(i.target, i.method);
            }

            foreach (var c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (c.startFrame < Time.frameCount && Time.timeAsDouble + Epsilon >= c.resumeAt) Step(c);
            }
            coroutines.RemoveAll(c => c.done);

            var callbacks = posted.ToList();
            posted.Clear();
            foreach (var callback in callbacks) callback();
            foreach (var system in systems.ToList()) system();

            var camera = Camera.main;
            foreach (var b in Live())
            {
                if (FindMethod(b.GetType(), "OnBecameVisible", false) == null) continue;
                // Visibility here is whatever Camera.Sees says for the transform's position in the
                // main camera. Unity bases OnBecameVisible on a renderer's bounds being seen by
                // any camera.
                bool visible = camera != null && camera.Sees(b.transform.position);
                if (visible && !b.visible) { b.visible = true; CallMessage(b, "OnBecameVisible"); }
                else if (!visible) b.visible = false;
            }

            // OnGUI is called once per frame here. Unity can call it several times a frame, once
            // for each GUI event such as layout and repaint.
            foreach (var b in Live()) if (!b.destroyed) CallMessage(b, "OnGUI");

            var ending = destroyQueue.Where(d => d.at <= Time.timeAsDouble + Epsilon).ToList();
            foreach (var d in ending) destroyQueue.Remove(d);
            foreach (var d in ending) DestroyNow(d.obj);
            destroyQueue.RemoveAll(d => d.obj.destroyed);

            Input.EndFrame();

            if (QuitRequested && !HasQuit)
            {
                Broadcast("OnApplicationQuit");
                HasQuit = true;
            }
            // Prefs are saved at the end of every frame here. Unity writes them on quit or on an
            // explicit Save.
            PlayerPrefs.Save();

            if (pendingScene != null && !HasQuit)
            {
                var name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        static void PhysicsStep(float dt)
        {
            foreach (var rb in ActiveComponents<Rigidbody2D>()) rb.Step(dt);

            var boxes = ActiveComponents<BoxCollider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            // Any two overlapping enabled BoxCollider2Ds raise OnTriggerEnter2D here. Unity sends
            // it only when at least one of the pair is a trigger and a Rigidbody2D is involved.
            // Unity also has stay and exit messages, which this stub never sends.
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].Overlaps(boxes[j]))
                        now.Add(boxes[i].GetHashCode() < boxes[j].GetHashCode() ? (boxes[i], boxes[j]) : (boxes[j], boxes[i]));
            var entered = now.Where(p => !touching.Contains(p)).ToList();
            touching.Clear();
            touching.UnionWith(now);
            foreach (var (a, b) in entered)
            {
                if (a.destroyed || b.destroyed) continue;
                a.gameObject.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
                b.gameObject.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
            }
        }

        // ---- Instantiate -------------------------------------------------------------------

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            bool wasBuilding = building;
            building = true;
            GameObject copy;
            try
            {
                copy = CopyTree(source, null, map, pairs);
                copy.name = source.name + "(Clone)";
                foreach (var (from, to) in pairs) CopyFields(from, to, map);
                if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
            }
            finally { building = wasBuilding; }
            if (copy.activeInHierarchy) Activate(copy);
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            if (!source.activeSelf) go.SetActive(false);
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (var child in source.transform.children) CopyTree(child.gameObject, go.transform, map, pairs);
            return go;
        }

        /// <summary>Copies what Unity serializes: public and [SerializeField] fields.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, MapValue(f.GetValue(from), map));
                }
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out var copy) ? copy : o;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(MapValue(array.GetValue(i), map), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(MapValue(item, map));
                    return newList;
                // Other values, instances of [Serializable] classes such as animation clips
                // included, are shared by reference with the original here. Unity's Instantiate
                // gives the copy its own deep copy of such objects.
                default: return value;
            }
        }
    }
}
