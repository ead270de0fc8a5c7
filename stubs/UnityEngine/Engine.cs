// Stands in for Unity's engine: the player loop, the scenes and assets that the editor holds, and the
// log. Not part of Unity's API: the host (example/) registers its scenes, assets and resources here
// and runs frames, as the editor and player would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float due; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int building, pendingScene = -1;
        static bool buildingAsset;
        internal static int frame, sceneIndex = -1;

        /// <summary>Every line printed, and the exceptions logged, since the last Reset.</summary>
        public static readonly List<string> Lines = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        public static Action<string> Output = Console.WriteLine;

        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
        public static void AddResource(string path, Object asset) { resources[path] = asset; }

        /// <summary>Makes an asset: objects created inside get no messages, are found by no search and outlive scene loads.</summary>
        public static T Asset<T>(Func<T> make)
        {
            buildingAsset = true;
            building++;
            try { return make(); }
            finally { building--; buildingAsset = false; }
        }

        /// <summary>Destroys everything and forgets the scenes, assets and time, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); resources.Clear(); scenes.Clear();
            Lines.Clear(); Errors.Clear(); Shader.known.Clear();
            pendingScene = sceneIndex = -1;
            frame = 0;
            Input.Reset();
            Physics.Reset();
            Random.InitState(0);
        }

        /// <summary>Loads the first scene at once, as the player does at start.</summary>
        public static void Start(string sceneName) { Load(SceneIndex(sceneName), false); }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

        public static void Frame()
        {
            frame++;
            Input.NewFrame();
            List<MonoBehaviour> live = Live();
            foreach (MonoBehaviour b in live)
                if (!b.m_Started && Alive(b)) { b.m_Started = true; Send(b, "Start"); }
            // FixedUpdate runs exactly once per frame here, while Unity runs it zero or more times
            // per frame on its fixed timestep.
            foreach (MonoBehaviour b in live) if (Alive(b)) Send(b, "FixedUpdate");
            Physics.Step();
            foreach (MonoBehaviour b in live) if (Alive(b)) Send(b, "Update");
            foreach (Invocation i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(i);
                if (i.owner) Call(i.owner, FindMethod(i.owner.GetType(), i.method, 0), null);
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (!c.done && c.Ready) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour b in live) if (Alive(b)) Send(b, "LateUpdate");
            ProcessDestroys();
            if (pendingScene >= 0) Load(pendingScene, true);
        }

        static List<MonoBehaviour> Live() { return objects.SelectMany(go => go.m_Components.OfType<MonoBehaviour>()).Where(Alive).ToList(); }
        static bool Alive(Behaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        internal static int SceneIndex(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0) throw new ArgumentException("Scene '" + name + "' is not in the build");
            return index;
        }
        internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].Key : null; }
        internal static void RequestLoad(int index)
        {
            if (index < 0 || index >= scenes.Count) throw new ArgumentException("Scene with build index " + index + " is not in the build");
            pendingScene = index;
        }

        static void Load(int index, bool fromScene)
        {
            pendingScene = -1;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.m_Keep) DestroyNow(go);
            sceneIndex = index;
            Print("Loaded scene " + index + " " + scenes[index].Key);
            building++;
            try { scenes[index].Value(); }
            finally { building--; }
            foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) AwakeTree(go);
            ProcessDestroys();
            if (fromScene)
                foreach (MonoBehaviour b in Live()) Send(b, "OnLevelWasLoaded", index);
        }

        internal static void Register(GameObject go)
        {
            if (buildingAsset) go.m_Asset = true;
            else objects.Add(go);
        }

        internal static void AwakeTree(GameObject go)
        {
            if (building > 0 || go.m_Asset || !go.activeInHierarchy) return;
            // Only Awake is sent here, while Unity also sends OnEnable to each enabled script
            // right after its Awake.
            foreach (Component c in go.m_Components.ToArray())
                if (!c.m_Awoken && c is MonoBehaviour && !c.m_Destroyed) { c.m_Awoken = true; Send(c, "Awake"); }
            foreach (Transform child in go.transform) AwakeTree(child.gameObject);
        }

        static void ProcessDestroys()
        {
            var due = destroyQueue.Where(d => d.due <= Time.time).ToList();
            destroyQueue.RemoveAll(due.Contains);
            foreach (var d in due) DestroyNow(d.obj);
        }

        /// <summary>
        /// No OnDisable or OnDestroy message goes out here, whereas Unity sends OnDestroy to the
        /// scripts of an object that was ever active.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Component c) c.gameObject.m_Components.Remove(c);
            obj.m_Destroyed = true;
        }

        /// <summary>Sends a message to every script on the object, as collisions and joint breaks do.</summary>
        internal static void SendToObject(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour b in go.m_Components.OfType<MonoBehaviour>().ToArray()) Send(b, message, arg);
        }

        internal static void Send(Component c, string message, object arg = null)
        {
            MethodInfo m = arg == null ? FindMethod(c.GetType(), message, 0) : FindMethod(c.GetType(), message, 1) ?? FindMethod(c.GetType(), message, 0);
            if (m != null) Call(c, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
        }

        static void Call(Component c, MethodInfo m, object[] args)
        {
            if (m == null) return;
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        /// <summary>A method by name at any visibility, also when declared in a base class.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name, argCount), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
            return methods[(type, name, argCount)] = found;
        }

        internal static void LogException(Exception e)
        {
            string line = e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Errors.Add(line);
            Print(line);
        }

        internal static void Print(string line)
        {
            Lines.Add(line);
            Output("[" + Time.time.ToString("F2") + "] " + line);
        }
    }
}
