// Stand-in for the Unity engine's object model: objects, components, their life cycle, frames,
// coroutines, invokes and scenes. Nothing is rendered; Engine is the stand-in-only part that a
// host (the example, the tests) calls to register scenes and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object ob ? this == ob : o is null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Gives only the name here; Unity's Object.ToString adds the type in brackets after it.
        /// </summary>
        public override string ToString() => name;

        public static GameObject Instantiate(GameObject original) => Engine.Copy(original);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Copy(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>Destroyed at the end of the frame in which t seconds have passed.</summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.destroyQueue.Add((obj, Engine.now + t));

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            g.kept = true;
        }

        public static Object FindObjectOfType(Type type) =>
            Engine.All().Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept, asset;
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            Engine.roots.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Refresh(this);
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type);
            c.name = name;
            c.gameObject = this;
            components.Add(c);
            Engine.SerializationDefaults(c);
            Engine.Refresh(this);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        /// <summary>
        /// Position and rotation are world values with no parent space here: moving a parent leaves
        /// its children in place, where in Unity a child follows its parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public void SetParent(Transform value)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = value;
            if (value != null) value.children.Add(this);
            else Engine.roots.Add(gameObject);
            Engine.Refresh(gameObject);
        }

        public Transform GetChild(int index) => children[index];
        public int childCount => children.Count;
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set { isEnabled = value; Engine.Refresh(gameObject); }
        }

        public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.coroutines.ForEach(c => c.dead |= c.owner == this);
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Engine.now + time, rate = -1 });
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Engine.now + time, rate = repeatRate });
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
        public static void print(object message) => Debug.Log(message);

        /// <summary>Calls a message method by name at any access level, as the engine does.</summary>
        internal void Call(string method)
        {
            MethodInfo m = Engine.Method(GetType(), method);
            if (m == null) return;
            // An exception from a message leaves this call and the frame that made it, where Unity
            // logs it and goes on; a Start that returns IEnumerator is only called and its body
            // never runs, where Unity runs it as a coroutine.
            try { m.Invoke(this, null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal Coroutine waitingFor;
        internal double at;
        internal int frame;
        internal bool dead;
    }

    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object obj, double at)> destroyQueue = new List<(Object, double)>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static AsyncOperation loading;
        static bool building;
        internal static double now;
        internal static int frameCount;
        internal static int activeScene = -1;

        internal sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double at;
            internal float rate;
        }

        /// <summary>Registers a scene in build order; its builder creates the scene's objects in code.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Every live object, kept ones first, roots before their children.</summary>
        public static IEnumerable<GameObject> All() => roots.ToList().SelectMany(Tree);

        static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));

        /// <summary>Turns an object into an asset (a prefab): it stays out of the scene, never wakes and survives loads.</summary>
        public static GameObject Prefab(GameObject g)
        {
            roots.Remove(g);
            g.asset = true;
            return g;
        }

        /// <summary>Destroys every object, stops all timers and starts the clock again; the scenes stay registered.</summary>
        public static void Reset()
        {
            foreach (GameObject g in roots.ToList()) Kill(g);
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            loading = null;
            now = 0;
            activeScene = -1;
            Time.timeScale = 1;
        }

        /// <summary>Loads the scene of that build index at once, as the player does for the first scene.</summary>
        public static void LoadFirstScene(int index = 0) => Activate(index);

        internal static AsyncOperation Load(int index)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.Log("Scene " + index + " couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            // A second load started before the first is done replaces it, so the first never
            // finishes; Unity queues asynchronous loads and completes each.
            return loading = new AsyncOperation { index = index };
        }

        internal static AsyncOperation Load(string name) => Load(scenes.FindIndex(s => s.name == name));

        internal static string SceneName(int index) => index < 0 ? "" : scenes[index].name;

        static void Activate(int index)
        {
            foreach (GameObject g in roots.Where(r => !r.kept).ToList()) Kill(g);
            var before = new HashSet<GameObject>(roots);
            activeScene = index;
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            foreach (GameObject g in roots.Where(r => !before.Contains(r)).ToList()) Refresh(g);
        }

        /// <summary>Runs frames for that much game time.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds / FrameTime - 1e-3); i > 0; i--) Frame();
        }

        /// <summary>Runs one frame: Start, Update, invokes, coroutines, LateUpdate, scene loading, then destruction.</summary>
        public static void Frame(float frameTime = FrameTime)
        {
            frameCount++;
            // Each frame moves time by a fixed step, by default a sixtieth of a second times
            // timeScale, where Unity's deltaTime is the measured length of the last frame.
            Time.deltaTime = frameTime * Time.timeScale;
            now += Time.deltaTime;
            foreach (MonoBehaviour b in behaviours.ToList())
                if (!b.started && b.isActiveAndEnabled && !b.destroyed) { b.started = true; b.Call("Start"); }
            Each("Update");
            foreach (Invocation i in invokes.ToList())
            {
                if (i.owner.destroyed) invokes.Remove(i);
                else if (now >= i.at - 1e-6)
                {
                    if (i.rate < 0) invokes.Remove(i); else i.at += i.rate;
                    i.owner.Call(i.method);
                }
            }
            foreach (Coroutine c in coroutines.ToList())
                if (!c.dead && c.frame < frameCount && now >= c.at - 1e-6 && (c.waitingFor == null || c.waitingFor.dead)) Step(c);
            coroutines.RemoveAll(c => c.dead || c.owner.destroyed);
            Each("LateUpdate");
            if (loading != null)
            {
                if (loading.progress < 0.9f) loading.progress = Math.Min(loading.progress + 0.3f, 0.9f);
                else if (loading.allowSceneActivation && ++loading.heldFrames > 1)
                {
                    AsyncOperation op = loading;
                    loading = null;
                    Activate(op.index);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
            foreach (var d in destroyQueue.Where(d => now >= d.at - 1e-6).ToList())
            {
                destroyQueue.Remove(d);
                Kill(d.obj);
            }
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToList())
                if (b.isActiveAndEnabled && !b.destroyed) b.Call(message);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext()) { c.dead = true; return; }
            c.frame = frameCount;
            // Only WaitForSeconds and a Coroutine delay the next step; anything else yielded, an
            // AsyncOperation too, waits one frame, where Unity holds a routine that yields an
            // AsyncOperation until the load is done.
            c.at = c.routine.Current is WaitForSeconds w ? now + w.seconds : 0;
            c.waitingFor = c.routine.Current as Coroutine;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, name)] = found;
        }

        /// <summary>
        /// Wakes and enables, or disables, the behaviours below g to match their active state. While
        /// a scene is built nothing wakes, so Awake sees the fields the scene wires.
        /// </summary>
        internal static void Refresh(GameObject g)
        {
            if (building || g.destroyed) return;
            foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (m.destroyed) continue;
                if (g.activeInHierarchy && !m.awoken)
                {
                    m.awoken = true;
                    behaviours.Add(m);
                    m.Call("Awake");
                }
                bool on = m.isActiveAndEnabled && !m.destroyed;
                if (on && !m.onEnabled) { m.onEnabled = true; m.Call("OnEnable"); }
                else if (!on && m.onEnabled) { m.onEnabled = false; m.Call("OnDisable"); }
            }
            if (!g.activeInHierarchy) coroutines.ForEach(c => c.dead |= c.owner.gameObject == g);
            foreach (Transform child in g.transform.children.ToList()) Refresh(child.gameObject);
        }

        static void Kill(Object obj)
        {
            if (obj is GameObject g)
            {
                if (g.destroyed) return;
                g.active = false;
                Refresh(g);
                foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
                foreach (Component c in g.components.ToList()) Kill(c);
                g.destroyed = true;
                if (g.transform.parent == null) roots.Remove(g); else g.transform.parent.children.Remove(g.transform);
            }
            else if (obj is Component c && !c.destroyed)
            {
                if (c is MonoBehaviour m)
                {
                    if (m.onEnabled) { m.onEnabled = false; m.Call("OnDisable"); }
                    if (m.awoken) m.Call("OnDestroy");
                    behaviours.Remove(m);
                }
                c.destroyed = true;
            }
            else if (obj != null) obj.destroyed = true;
        }

        /// <summary>
        /// Unity's serialization gives every null serialized array, list and string field of a
        /// script an empty value.
        /// </summary>
        internal static void SerializationDefaults(Component c)
        {
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only null strings, arrays and lists get filled here; Unity's serializer also
                    // creates an instance for a null field of a serializable class.
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(NonSerializedAttribute)) || f.GetValue(c) != null) continue;
                    Type ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(c, "");
                    else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                }
        }

        /// <summary>Copies an object with its children and components, pointing references inside it at the copies, then wakes the copy.</summary>
        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy;
            try
            {
                copy = Clone(original, null, map);
                copy.name = original.name + "(Clone)";
                // Every instance field is copied, private and unserialized ones too, and an array
                // or list is shared with the original rather than copied, with references inside
                // it left on the original's objects; Unity's Instantiate copies only serialized
                // fields, duplicates arrays and lists, and remaps references in them.
                foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                    // The engine's own life-cycle flags in MonoBehaviour stay those of the new copy.
                    for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    {
                        if (t == typeof(MonoBehaviour)) continue;
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            object value = f.GetValue(pair.Key);
                            f.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out Object mapped) ? mapped : value);
                        }
                    }
            }
            finally { building = wasBuilding; }
            Refresh(copy);
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(original.name) { active = original.active };
            if (parent != null) g.transform.SetParent(parent);
            g.transform.position = original.transform.position;
            g.transform.rotation = original.transform.rotation;
            map[original] = g;
            map[original.transform] = g.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
                map[c] = g.GetComponent(c.GetType()) is Component made && !map.ContainsValue(made) ? made : g.AddComponent(c.GetType());
            foreach (Transform child in original.transform.children) Clone(child.gameObject, g.transform, map);
            return g;
        }
    }
}
