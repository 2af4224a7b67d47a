// Stand-in for the engine's scene and script runtime: objects, components, the transform hierarchy,
// the script life cycle, messages, Invoke, coroutines, Instantiate and deferred Destroy. The host
// builds a scene, calls Engine.Load once, then Engine.Frame for each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static Object Instantiate(Object original) => Engine.Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
        public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }
        public static void DestroyObject(Object obj) => Destroy(obj);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, inScene;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            inScene = true;
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();

        public bool active { get => activeSelf; set => SetActive(value); }

        public void SetActiveRecursively(bool state)
        {
            SetActive(state);
            foreach (Transform child in transform.children.ToList()) child.gameObject.SetActiveRecursively(state);
        }

        /// <summary>
        /// Checks only this object's own flag, so OnEnable runs even under an inactive parent;
        /// Unity waits until the object is active in the hierarchy.
        /// </summary>
        void SetActive(bool state)
        {
            if (activeSelf == state) return;
            activeSelf = state;
            if (!inScene || Engine.Loading) return;
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
            {
                if (state) { Engine.Wake(mb); if (mb.enabled) Engine.Call(mb, "OnEnable"); }
                else if (mb.enabled && mb.awoken) Engine.Call(mb, "OnDisable");
            }
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault(c => c);
        public Component GetComponent(string type) => components.FirstOrDefault(c => c && c.GetType().Name == type);
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(string type) => AddComponent(Engine.FindType(type));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && inScene && activeSelf && !Engine.Loading) { Engine.Wake(mb); Engine.Call(mb, "OnEnable"); }
            return c;
        }

        /// <summary>
        /// Matches the name only; Unity also reads a name containing '/' as a path down the
        /// hierarchy, which here finds nothing unless an object carries that whole string as its
        /// name.
        /// </summary>
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
        /// <summary>
        /// A tag no live object carries gives null here, whether or not the tag is defined; Unity
        /// throws for a tag that is not in its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);

        public void SendMessage(string method) => SendMessage(method, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string method, SendMessageOptions options) => SendMessage(method, null, options);
        public void SendMessage(string method, object value) => SendMessage(method, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string method, object value, SendMessageOptions options) => Engine.Send(new[] { this }, method, value, options);

        public void BroadcastMessage(string method) => BroadcastMessage(method, null, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string method, SendMessageOptions options) => BroadcastMessage(method, null, options);
        public void BroadcastMessage(string method, object value) => BroadcastMessage(method, value, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string method, object value, SendMessageOptions options) => Engine.Send(Engine.ActiveTree(this), method, value, options);

        public void SendMessageUpwards(string method, object value) => SendMessageUpwards(method, value, SendMessageOptions.RequireReceiver);
        public void SendMessageUpwards(string method, object value, SendMessageOptions options)
        {
            var chain = new List<GameObject>();
            for (Transform t = transform; t; t = t.parent) chain.Add(t.gameObject);
            Engine.Send(chain, method, value, options);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
        public Camera camera => gameObject.GetComponent<Camera>();
        public Animation animation => gameObject.GetComponent<Animation>();
        public Renderer renderer => gameObject.GetComponent<Renderer>();
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public void SendMessage(string method) => gameObject.SendMessage(method);
        public void SendMessage(string method, object value) => gameObject.SendMessage(method, value);
        public void SendMessage(string method, object value, SendMessageOptions options) => gameObject.SendMessage(method, value, options);
        public void BroadcastMessage(string method) => gameObject.BroadcastMessage(method);
        public void BroadcastMessage(string method, SendMessageOptions options) => gameObject.BroadcastMessage(method, options);
        /// <summary>Each frame's built-in work (physics, navigation), for live components on active objects.</summary>
        internal virtual void Step() { }
        /// <summary>
        /// A shallow field copy, so lists and other references that are not engine objects stay
        /// shared between original and clone; Unity's Instantiate gives a clone its own copy of
        /// serialized lists.
        /// </summary>
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeSelf && gameObject.inScene) Engine.Call(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string method, float delay) => Engine.invokes.Add((Time.time + delay, Engine.invokeOrder++, this, method));

        public object StartCoroutine(IEnumerator routine)
        {
            // Frame resumes the routine once per frame whatever it yields; Unity waits out yield
            // instructions such as WaitForSeconds.
            if (routine.MoveNext()) Engine.coroutines.Add((this, routine));
            return routine;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        internal Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position; Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p; rotation = r;
            }
        }

        public Vector3 position
        {
            get => parentTransform ? parentTransform.position + parentTransform.rotation * localPosition : localPosition;
            set => localPosition = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position) : value;
        }

        public Quaternion rotation
        {
            get => parentTransform ? parentTransform.rotation * localRotation : localRotation;
            set => localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    /// <summary>The host's side of the engine: the scene, the frame loop and the clock.</summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(float time, long order, MonoBehaviour target, string method)> invokes = new();
        internal static long invokeOrder;
        internal static List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new();
        internal static List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new();
        static readonly Dictionary<string, Type> types = new();

        /// <summary>While true, scripts added to the scene wait for Load to wake, as in a scene file.</summary>
        public static bool Loading = true;

        /// <summary>Keeps a built object and its children out of the scene, as a prefab.</summary>
        public static T Prefab<T>(T obj) where T : Object
        {
            var go = obj as GameObject ?? ((Component)(object)obj).gameObject;
            foreach (var g in Tree(go)) { g.inScene = false; objects.Remove(g); }
            return obj;
        }

        /// <summary>Ends loading: wakes every script on an active object, as the engine does on scene load.</summary>
        public static void Load()
        {
            Loading = false;
            foreach (var g in objects.ToList())
                if (g.activeSelf)
                    foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) { Wake(mb); if (mb.enabled) Call(mb, "OnEnable"); }
        }

        /// <summary>
        /// Filters by each object's own flag, so a child of an inactive parent still gets Start and
        /// Update and can be found here; Unity skips objects that are not active in the hierarchy.
        /// </summary>
        public static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed && g.activeSelf);

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            var scripts = Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var mb in scripts.Where(m => m.enabled && !m.started && m && m.gameObject.activeSelf)) { mb.started = true; Guard(() => Call(mb, "Start")); }
            foreach (var mb in scripts.Where(m => m.enabled && m && m.gameObject.activeSelf && !m.gameObject.destroyed)) Guard(() => Call(mb, "Update"));
            foreach (var inv in invokes.Where(i => i.time <= Time.time + 1e-4f).OrderBy(i => i.time).ThenBy(i => i.order).ToList())
            {
                invokes.Remove(inv);
                if (inv.target && !inv.target.gameObject.destroyed) Guard(() => Call(inv.target, inv.method));
            }
            foreach (var co in coroutines.ToList())
            {
                if (!co.owner || !co.owner.gameObject.activeSelf || co.owner.gameObject.destroyed) { coroutines.Remove(co); continue; }
                bool more = false;
                Guard(() => more = co.routine.MoveNext());
                if (!more) coroutines.Remove(co);
            }
            foreach (var c in Live().SelectMany(g => g.components).ToList()) if (c) c.Step();
            // OnGUI runs once per frame here; Unity calls it at least for layout and for repaint,
            // and again for each input event.
            foreach (var mb in Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled && m.started).ToList()) Guard(() => Call(mb, "OnGUI"));
            foreach (var obj in destroyQueue.ToList()) Kill(obj);
            destroyQueue.Clear();
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
            for (int i = 0; i < frames; i++) Frame();
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Console.WriteLine("exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()); }
        }

        static void Kill(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (var g in Tree(go))
                {
                    // Only OnDisable runs; a destroyed script here never gets OnDestroy, which
                    // Unity calls on every script that has woken.
                    foreach (var mb in g.components.OfType<MonoBehaviour>()) if (g.activeSelf && mb.enabled && mb.awoken && !g.destroyed) Guard(() => Call(mb, "OnDisable"));
                    g.destroyed = true;
                    objects.Remove(g);
                    foreach (var c in g.components) c.destroyed = true;
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                // A destroyed component gets neither OnDisable nor OnDestroy here, while Unity
                // sends both to a script removed this way.
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Call(mb, "Awake");
        }

        internal static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.SelectMany(t => Tree(t.gameObject)));

        internal static IEnumerable<GameObject> ActiveTree(GameObject go) =>
            !go.activeSelf ? Enumerable.Empty<GameObject>() : new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => ActiveTree(t.gameObject)));

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        internal static bool Call(MonoBehaviour mb, string name, object arg = null, bool hasArg = false)
        {
            var m = Method(mb.GetType(), name);
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { hasArg ? Convert(arg, ps[0].ParameterType) : null };
            try
            {
                var result = m.Invoke(mb, args);
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return true;
        }

        static object Convert(object arg, Type type) =>
            arg == null || type.IsInstanceOfType(arg) ? arg : System.Convert.ChangeType(arg, type);

        internal static void Send(IEnumerable<GameObject> targets, string method, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var go in targets.ToList())
                if (go.activeSelf && !go.destroyed)
                    foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                        received |= Call(mb, method, value, value != null);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return Type.EmptyTypes; } })
                .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
            return types[name] = t ?? throw new ArgumentException("no component named " + name);
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            var root = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(root, null, map);
            copy.name = root.name + "(Clone)";
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
            foreach (var pair in map.ToList())
                if (pair.Value is Component c) Remap(c, map);
            if (!Loading)
                foreach (var g in Tree(copy).ToList())
                    if (g.activeSelf)
                        foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) { Wake(mb); if (mb.enabled) Call(mb, "OnEnable"); }
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, activeSelf = src.activeSelf };
            go.components.Clear();
            map[src] = go;
            foreach (var c in src.components)
            {
                var cc = c.Copy();
                cc.gameObject = go;
                if (cc is MonoBehaviour mb) { mb.awoken = false; mb.started = false; }
                go.components.Add(cc);
                map[c] = cc;
            }
            var t = go.transform;
            t.children = new List<Transform>();
            t.parentTransform = parent;
            parent?.children.Add(t);
            foreach (var child in src.transform.children) CopyTree(child.gameObject, t, map);
            return go;
        }

        // Fields that point inside the copied tree point at the copies.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            if (c is Transform) return;
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++)
                            if (na.GetValue(i) is Object e && map.TryGetValue(e, out var ne)) na.SetValue(ne, i);
                        f.SetValue(c, na);
                    }
                }
        }
    }
}
