// Stand-in for the part of the Unity player that runs scripts: the scene's objects, the frame
// loop (Start, FixedUpdate, Update), Awake/OnEnable/OnDisable, messages, delayed destruction and
// scene loading. This class is the host's side: Unity has no such public class.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<(Object, float)> doomed = new List<(Object, float)>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string next_scene;
        static bool loading;

        // Every active object, in the order it was made: what the host shows as the screen.
        public static IEnumerable<GameObject> Scene => objects.Where(o => o.activeInHierarchy);

        // Ends everything, objects kept across loads too: the host's fresh start.
        public static void Reset()
        {
            foreach (GameObject o in objects.Where(o => o.transform.parent == null).ToList()) Destroy(o);
            doomed.Clear();
            next_scene = null;
            Time.timeScale = 1f;
            Time.time = 0f;
        }

        // Keeps an object out of the scene as a prefab, for Instantiate to copy.
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject o in go.Subtree())
            {
                o.prefab = true;
                objects.Remove(o);
                behaviours.RemoveAll(b => b.gameObject == o);
            }
            return go;
        }

        public static void Frame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (Behaviour b in Live(false))
                if (Alive(b)) { b.started = true; Call(b, "Start"); }
            if (Time.timeScale > 0f)
                foreach (Behaviour b in Live(true)) if (Alive(b)) Call(b, "FixedUpdate");
            foreach (Behaviour b in Live(true)) if (Alive(b)) Call(b, "Update");
            foreach (var d in doomed.Where(d => d.Item2 <= Time.time).ToList())
            {
                doomed.Remove(d);
                Destroy(d.Item1);
            }
            if (next_scene != null) Load();
        }

        public static void Run(float seconds)
        {
            for (float t = 0f; t < seconds - 0.001f; t += FrameTime) Frame();
        }

        // Calls a method by name on one component, private too; an exception is logged and the
        // frame goes on, as in Unity.
        public static void Invoke(Component target, MethodInfo method, object value)
        {
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException t ? t.InnerException : e);
            }
        }

        public static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; found == null && t != null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                methods[(type, name)] = found;
            }
            return found;
        }

        static List<Behaviour> Live(bool started) => behaviours.Where(b => b.started == started && Alive(b)).ToList();

        static bool Alive(Behaviour b) => b.enabled && b.awoken && !b.destroyed && b.gameObject.activeInHierarchy;

        static void Call(Behaviour b, string name)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m != null && m.GetParameters().Length == 0) Invoke(b, m, null);
        }

        internal static bool Send(GameObject go, string name, object value)
        {
            bool found = false;
            foreach (Component c in go.components.ToList())
            {
                MethodInfo m = Method(c.GetType(), name);
                if (m == null) continue;
                found = true;
                Invoke(c, m, value);
            }
            return found;
        }

        // Awake once, then OnEnable; nothing while a scene is being built or for a prefab.
        internal static void Wake(Behaviour b)
        {
            if (loading || b.gameObject.prefab) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void Activation(GameObject go, bool on)
        {
            if (loading || go.prefab) return;
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList())
            {
                if (on) Wake(b);
                else if (b.awoken && b.enabled) Call(b, "OnDisable");
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.active_self) Activation(child.gameObject, on);
        }

        internal static void Destroy(Object o)
        {
            if (o is null || o.destroyed) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = (Component)o;
                // OnDisable is called here, but OnDestroy never is; Unity calls OnDestroy on each
                // behaviour it destroys.
                if (c is Behaviour b && b.awoken && b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnDisable");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                behaviours.Remove(c as Behaviour);
                return;
            }
            if (go.activeInHierarchy) Activation(go, false);
            foreach (GameObject g in go.Subtree().ToList())
            {
                g.destroyed = true;
                objects.Remove(g);
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    behaviours.Remove(c as Behaviour);
                }
            }
            go.transform.parent = null;
        }

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name)
            {
                tag = source.tag, layer = source.layer, active_self = source.active_self
            };
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                // MemberwiseClone makes a shallow copy of every field. The copy shares lists and
                // references with the source, including references to objects inside the source
                // hierarchy. Unity copies serialized data and remaps references that point inside
                // the hierarchy to the new copies.
                Component k = c.Copy();
                k.gameObject = copy;
                if (k is Behaviour b)
                {
                    b.awoken = b.started = false;
                    behaviours.Add(b);
                }
                copy.components.Add(k);
            }
            foreach (Transform child in source.transform.children) Clone(child.gameObject, copy.transform);
            return copy;
        }

        // The scene changes at the end of the frame, as in Unity: the old objects go (but those
        // kept by DontDestroyOnLoad), the host's builder makes the new ones, then they wake.
        static void Load()
        {
            string scene = next_scene;
            next_scene = null;
            foreach (GameObject o in objects.Where(o => o.transform.parent == null && !o.keep).ToList()) Destroy(o);
            int first = behaviours.Count;
            loading = true;
            builders[scene]();
            loading = false;
            foreach (Behaviour b in behaviours.Skip(first).ToList())
                if (!b.awoken && b.gameObject.activeInHierarchy) Wake(b);
        }
    }
}
