// Stand-in for the game engine (not the real one): objects, components, messages, cloning, scenes and the host's Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }

    public class Object
    {
        string objName;
        internal bool destroyed, marked;
        public virtual string name { get { return objName; } set { objName = value; } }

        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation, true); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, position, rotation, true); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, Vector3.zero, Quaternion.identity, false); }
        public static void Destroy(Object obj) { Engine.Mark(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }
        /// <summary>
        /// Only components are searched, so FindObjectsOfType&lt;GameObject&gt; gives an empty
        /// array here, unlike Unity, which returns the active GameObjects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var r = new List<T>();
            foreach (var go in Engine.Live(true)) foreach (var c in go.comps) if (c is T t) r.Add(t);
            return r.ToArray();
        }
        public static T FindObjectOfType<T>() where T : Object { var a = FindObjectsOfType<T>(); return a.Length > 0 ? a[0] : null; }
    }

    public class GameObject : Object
    {
        string goName;
        internal bool keep, prefab, self = true;
        internal List<Component> comps = new List<Component>();
        public int layer;
        public Transform transform { get; private set; }
        public override string name { get { return goName; } set { goName = value; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            goName = name;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            transform = rect ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.objects.Add(this);
            foreach (var t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        internal void Attach(Component c) { c.go = this; comps.Add(c); }
        internal bool IsPrefab { get { return transform.root.gameObject.prefab; } }

        public bool activeSelf { get { return self; } }
        public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        /// <summary>
        /// Turning an object on wakes scripts that never had Awake, but no OnEnable or OnDisable is
        /// sent here, unlike Unity, which sends them on each change.
        /// </summary>
        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            if (value && activeInHierarchy) Engine.WakeTree(this);
        }

        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            Attach(c);
            Engine.Added(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public T GetComponent<T>() { foreach (var c in comps) if (!c.destroyed && c is T t) return t; return default(T); }
        public Component GetComponent(Type t) { foreach (var c in comps) if (!c.destroyed && t.IsInstanceOfType(c)) return c; return null; }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default(T);
            var c = GetComponent<T>();
            if (c != null) return c;
            foreach (var ch in transform.children) { var r = ch.gameObject.GetComponentInChildren<T>(includeInactive); if (r != null) return r; }
            return default(T);
        }
        /// <summary>
        /// A name with '/' is compared whole here, unlike Unity, which reads it as a path down the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var go in Engine.Live(true)) if (go.name == name) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type t) { return go.GetComponent(t); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        /// <summary>
        /// Setting it sends no OnEnable or OnDisable here, unlike Unity.
        /// </summary>
        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        internal bool awoken;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public static void print(object message) { Debug.Log(message); }
    }

    // The host's side of the stand-in: frames, reset, prefabs and the exceptions messages threw.
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        static List<Behaviour> pendingAwake = new List<Behaviour>();
        static List<Object> doomed = new List<Object>();
        internal static bool building, inFrame;
        public static List<string> Exceptions = new List<string>();

        internal static IEnumerable<GameObject> Live(bool activeOnly)
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && !go.IsPrefab && (!activeOnly || go.activeInHierarchy)) yield return go;
        }

        static List<MonoBehaviour> Scripts()
        {
            var r = new List<MonoBehaviour>();
            foreach (var go in Live(true)) foreach (var c in go.comps) if (c is MonoBehaviour m && !m.destroyed) r.Add(m);
            return r;
        }

        public static void Step(float deltaTime)
        {
            inFrame = true;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var list = Scripts();
            StartNew(list);
            foreach (var m in list)
                if (Alive(m) && m.enabled && m.started) Send(m, "Update", null);
            StartNew(Scripts());
            // Physics steps after Update here, while Unity runs its physics step before Update in
            // a frame.
            Physics.Simulate(deltaTime);
            var events = new List<Event>(Input.events);
            Input.events.Clear();
            // Each queued input event gets one OnGUI pass and a closing Repaint pass follows; no
            // Layout pass is sent here, unlike Unity, which sends Layout before each event.
            events.Add(new Event());
            foreach (var e in events)
            {
                Event.current = e;
                foreach (var m in Scripts()) if (m.enabled) Send(m, "OnGUI", null);
            }
            Event.current = null;
            Input.EndFrame();
            inFrame = false;
            if (SceneManagement.SceneManager.pending >= 0)
            {
                int i = SceneManagement.SceneManager.pending;
                SceneManagement.SceneManager.pending = -1;
                SceneManagement.SceneManager.Load(i);
            }
            Flush();
        }

        // Start comes before a script's first Update and before its first physics message.
        static void StartNew(List<MonoBehaviour> list)
        {
            foreach (var m in list)
                if (Alive(m) && m.enabled && m.awoken && !m.started) { m.started = true; Send(m, "Start", null); }
        }

        static bool Alive(MonoBehaviour m) { return !m.destroyed && m.go.activeInHierarchy; }

        public static void Reset()
        {
            foreach (var go in objects.ToArray()) Kill(go);
            objects.Clear();
            pendingAwake.Clear();
            doomed.Clear();
            building = inFrame = false;
            Exceptions.Clear();
            Input.Clear();
            Event.current = null;
            Time.deltaTime = 0; Time.time = 0;
            Random.InitState(0);
            Cursor.lockState = CursorLockMode.None; Cursor.visible = true;
            Screen.fullScreen = true;
            Application.HasQuit = false;
            Application.ClearEvents();
            Application.persistentDataPath = System.IO.Directory.GetCurrentDirectory();
            AudioSource.ClearEvents();
            UI.Text.ClearEvents();
            SceneManagement.SceneManager.pending = -1;
            SceneManagement.SceneManager.current = 0;
            Physics.Clear();
        }

        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            go.transform.SetParent(null, true);
            return go;
        }

        // Messages -----------------------------------------------------------------------------
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type t, string msg)
        {
            if (methods.TryGetValue((t, msg), out var mi)) return mi;
            for (var b = t; b != null && b != typeof(MonoBehaviour) && mi == null; b = b.BaseType)
                foreach (var m in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == msg && m.GetParameters().Length <= 1) { mi = m; break; }
            return methods[(t, msg)] = mi;
        }

        internal static void Send(MonoBehaviour m, string msg, object arg)
        {
            if (m.destroyed || m.marked) return;
            var mi = Find(m.GetType(), msg);
            if (mi == null) return;
            try
            {
                mi.Invoke(m, mi.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e) { Record(e.InnerException ?? e); }
            catch (Exception e) { Record(e); }
        }

        internal static void Record(Exception e)
        {
            Exceptions.Add(e.ToString());
            Console.Error.WriteLine(e);
        }

        internal static void SendAll(GameObject go, string msg, object arg)
        {
            foreach (var c in go.comps.ToArray()) if (c is MonoBehaviour m) Send(m, msg, arg);
        }

        // Awake ---------------------------------------------------------------------------------
        internal static void Added(Component c)
        {
            if (c is Behaviour m && !c.go.IsPrefab && c.go.activeInHierarchy) Wake(m);
        }

        // Awake for scripts; an AudioSource with playOnAwake starts its clip.
        static void Wake(Behaviour b)
        {
            if (b.awoken) return;
            if (building) { if (!pendingAwake.Contains(b)) pendingAwake.Add(b); return; }
            b.awoken = true;
            if (b is MonoBehaviour m) Send(m, "Awake", null);
            else if (b is AudioSource s && s.playOnAwake && s.clip != null) s.Play();
        }

        internal static void WakeTree(GameObject go)
        {
            if (go.IsPrefab || !go.activeInHierarchy) return;
            foreach (var c in go.comps.ToArray()) if (c is Behaviour m) Wake(m);
            foreach (var ch in go.transform.children.ToArray()) WakeTree(ch.gameObject);
        }

        internal static void Build(Action builder)
        {
            building = true;
            try { builder?.Invoke(); }
            catch (Exception e) { Record(e); }
            building = false;
            var list = new List<Behaviour>(pendingAwake);
            pendingAwake.Clear();
            foreach (var m in list)
                if (!m.destroyed && !m.go.IsPrefab && m.go.activeInHierarchy) Wake(m);
        }

        // Destroy -------------------------------------------------------------------------------
        // Destroy marks the object: it is still found, but gets no messages until the frame's end removes it.
        internal static void Mark(Object obj)
        {
            // Destroying a Transform here destroys its whole GameObject, unlike Unity, which
            // refuses and logs an error.
            if (obj is Transform t) obj = t.go;
            if (ReferenceEquals(obj, null) || obj.destroyed || obj.marked) return;
            doomed.Add(obj);
            obj.marked = true;
            if (obj is GameObject go)
                foreach (var g in Tree(go)) { g.marked = true; foreach (var c in g.comps) c.marked = true; }
        }

        // The end of a frame, or of a host's command run outside one: marked objects go.
        public static void Flush()
        {
            var list = new List<Object>(doomed);
            doomed.Clear();
            foreach (var o in list) Kill(o);
        }

        /// <summary>
        /// Removal sends no OnDestroy or OnDisable here, unlike Unity, which sends OnDestroy to
        /// scripts that were awoken.
        /// </summary>
        internal static void Kill(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var ch in go.transform.children.ToArray()) Kill(ch.gameObject);
                go.transform.SetParent(null, true);
                objects.Remove(go);
                foreach (var c in go.comps) c.destroyed = true;
                go.destroyed = true;
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.go.comps.Remove(c);
            }
            else obj.destroyed = true;
        }

        internal static void LoadScene(int index, Action builder)
        {
            var survivors = new List<GameObject>();
            foreach (var go in objects.ToArray())
            {
                if (go.destroyed || go.transform.parent != null || go.prefab) continue;
                if (go.keep) survivors.Add(go); else Kill(go);
            }
            SceneManagement.SceneManager.current = index;
            Build(builder);
            foreach (var root in survivors)
                foreach (var go in Tree(root))
                    if (!go.destroyed && go.activeInHierarchy) SendAll(go, "OnLevelWasLoaded", index);
        }

        internal static List<GameObject> Tree(GameObject root)
        {
            var r = new List<GameObject> { root };
            for (int i = 0; i < r.Count; i++) foreach (var ch in r[i].transform.children) r.Add(ch.gameObject);
            return r;
        }

        internal static void AwakeClone(GameObject root)
        {
            foreach (var go in Tree(root))
                if (go.activeInHierarchy) foreach (var c in go.comps.ToArray()) if (c is Behaviour m) Wake(m);
        }
    }

    // Instantiate: clones a hierarchy and the serialized fields of its components.
    static class Cloner
    {
        internal static Object Clone(Object original, Vector3 pos, Quaternion rot, bool place)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject root = Copy(src, null, map, pairs);
            root.name = src.name + "(Clone)";
            if (place) { root.transform.position = pos; root.transform.rotation = rot; }
            else { root.transform.position = src.transform.position; root.transform.rotation = src.transform.rotation; }
            foreach (var (from, to) in pairs) CopyFields(from, to, from.GetType(), map);
            Engine.AwakeClone(root);
            return map[original];
        }

        static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.layer = src.layer; go.self = src.self;
            map[src] = go; map[src.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            pairs.Add((src.transform, go.transform));
            foreach (var c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (var ch in src.transform.children) Copy(ch.gameObject, go.transform, map, pairs);
            return go;
        }

        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        static void CopyFields(object from, object to, Type t, Dictionary<Object, Object> map)
        {
            for (var b = t; b != null && b != typeof(Object) && b != typeof(object) && b != typeof(ValueType); b = b.BaseType)
                foreach (var f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f) && Copyable(f.FieldType)) f.SetValue(to, Value(f.GetValue(from), map));
        }

        static bool UserSerializable(Type t)
        {
            return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !(t.Namespace ?? "").StartsWith("System");
        }

        static bool Copyable(Type t)
        {
            // Any struct and any field typed object pass here, while Unity copies only
            // [Serializable] custom structs and skips fields typed object, so such fields differ
            // on clones.
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || t.IsArray || typeof(Object).IsAssignableFrom(t)
                || typeof(UnityEventBase).IsAssignableFrom(t) || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                || UserSerializable(t) || t == typeof(object);
        }

        static object Value(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (t.IsValueType)
            {
                if (t.Assembly == typeof(Object).Assembly || t.Assembly == typeof(object).Assembly) return v;
                object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetObjectValue(v);
                CopyFields(v, copy, t, map);
                return copy;
            }
            if (v is Array a)
            {
                var r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Value(a.GetValue(i), map), i);
                return r;
            }
            if (v is IList l && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var r = (IList)Activator.CreateInstance(t);
                foreach (var e in l) r.Add(Value(e, map));
                return r;
            }
            if (v is UnityEventBase ev)
            {
                var r = (UnityEventBase)Activator.CreateInstance(t, true);
                foreach (var d in ev.calls)
                    r.calls.Add(d.Target is Object target && map.TryGetValue(target, out var nt) ? Delegate.CreateDelegate(d.GetType(), nt, d.Method) : d);
                return r;
            }
            if (UserSerializable(t))
            {
                var r = Activator.CreateInstance(t, true);
                CopyFields(v, r, t, map);
                return r;
            }
            return v;
        }
    }
}
