// Stand-in for the Unity engine (UnityEngine): the frame driver, object registry, messages and host hooks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float StepSeconds = 1f / 60f;

        internal static int assetDepth;
        internal static double time;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<BoxCollider> colliders = new List<BoxCollider>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string name, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<(string name, bool additive)> pendingLoads = new List<(string, bool)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<MonoBehaviour> pendingAwake;
        static long tick;

        enum Phase
        {
            Fixed,
            Normal,
            EndOfFrame,
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = build; }
        public static void RegisterAsset(string path, Object asset) { assets[path] = asset; }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        static void Frame()
        {
            Time.frameCount++;
            // Each frame lasts exactly StepSeconds times timeScale, unlike Unity, which measures
            // the real time between frames; with timeScale 0.5, deltaTime is 1/120 every frame.
            Time.deltaTime = StepSeconds * Time.timeScale;
            time += Time.deltaTime;
            // Advances by a fixed 1/60 per frame, not wall-clock time as in Unity, so
            // realtimeSinceStartup after 60 frames is 1.
            Time.realtime += StepSeconds;
            Input.NextFrame();
            // Components made during this pass start in it too, before the frame's FixedUpdate.
            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (!b.awoken || b.started || !IsActive(b))
                    {
                        continue;
                    }
                    again = true;
                    b.started = true;
                    if (Call(b, "Start", null) is IEnumerator routine)
                    {
                        StartCoroutine(b, routine, null);
                    }
                }
            }
            // FixedUpdate, physics and fixed-phase coroutines run exactly once per frame here;
            // Unity runs them zero or more times per frame, depending on elapsed time and the
            // fixed timestep.
            if (Time.timeScale > 0)
            {
                Pass("FixedUpdate");
                Physics.Step();
                RunCoroutines(Phase.Fixed);
            }
            Pass("Update");
            foreach (var inv in invokes.ToArray())
            {
                if (time >= inv.due - 1e-6 && invokes.Remove(inv))
                {
                    Call(inv.owner, inv.name, null);
                }
            }
            RunCoroutines(Phase.Normal);
            // OnGUI runs once per frame here, where Unity calls it several times per frame, once
            // for each GUI event such as layout, repaint and input.
            GUI.BeginFrame();
            Pass("OnGUI");
            GUI.EndFrame();
            RunCoroutines(Phase.EndOfFrame);
            foreach (Object obj in pendingDestroy.ToArray())
            {
                Destroy(obj, true);
            }
            pendingDestroy.Clear();
            var loads = pendingLoads.ToArray();
            pendingLoads.Clear();
            foreach (var load in loads)
            {
                LoadScene(load.name, load.additive);
            }
        }

        static bool IsActive(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static void Pass(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && IsActive(b) && Method(b.GetType(), message) != null)
                {
                    Call(b, message, null);
                }
            }
        }

        public static void Reset()
        {
            pendingAwake = null;
            assetDepth = 0;
            for (int i = 0; i < 3 && objects.Count > 0; i++)
            {
                foreach (GameObject go in objects.ToArray())
                {
                    if (go.transform.parent == null)
                    {
                        DestroyObject(go);
                    }
                }
            }
            objects.Clear();
            behaviours.Clear();
            colliders.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            pendingLoads.Clear();
            Physics.Clear();
            Input.Clear();
            GUI.Clear();
            time = 0;
            Time.realtime = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Application.loadedLevelName = "";
        }

        // Messages: found by name on the type and its bases, private included; cached per type.
        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m))
            {
                return m;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = Array.Find(t.GetMethods(flags), mi => mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition);
            }
            methods[(type, name)] = m;
            return m;
        }

        internal static object Call(Component target, string name, object arg)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        internal static bool SendMessage(GameObject go, string name, object arg, bool broadcast)
        {
            if (!go.activeInHierarchy)
            {
                return true;
            }
            bool found = false;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed && Method(c.GetType(), name) != null)
                {
                    found = true;
                    Call(c, name, arg);
                }
            }
            if (broadcast)
            {
                foreach (Transform child in go.transform)
                {
                    found |= SendMessage(child.gameObject, name, arg, true);
                }
            }
            return found;
        }

        // Objects and components.
        internal static void Register(GameObject go)
        {
            if (!go.asset)
            {
                objects.Add(go);
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.gameObject.asset)
            {
                return;
            }
            if (c is BoxCollider box)
            {
                colliders.Add(box);
            }
            if (c is MonoBehaviour b)
            {
                behaviours.Add(b);
                if (b.gameObject.activeInHierarchy)
                {
                    Wake(b);
                }
            }
        }

        static void Wake(MonoBehaviour b)
        {
            if (b.awoken || b.awakeQueued)
            {
                return;
            }
            if (pendingAwake != null)
            {
                b.awakeQueued = true;
                pendingAwake.Add(b);
                return;
            }
            b.awoken = true;
            Call(b, "Awake", null);
        }

        /// <summary>
        /// Unity calls OnEnable and OnDisable when activity changes; here activation only runs a
        /// pending Awake and deactivation only stops coroutines, so neither message is sent.
        /// </summary>
        internal static void ActiveChanged(GameObject go)
        {
            if (go.asset)
            {
                return;
            }
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b && !b.destroyed)
                {
                    if (active)
                    {
                        Wake(b);
                    }
                    else
                    {
                        StopCoroutines(b, x => true);
                    }
                }
            }
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    ActiveChanged(child.gameObject);
                }
            }
        }

        // Runs a scene or prefab builder with Awake deferred until it returns (place runs first).
        static GameObject Build(Func<GameObject> build, Action<GameObject> place)
        {
            List<MonoBehaviour> outer = pendingAwake;
            pendingAwake = new List<MonoBehaviour>();
            List<MonoBehaviour> mine = pendingAwake;
            GameObject result;
            try
            {
                result = build();
                place?.Invoke(result);
            }
            finally
            {
                pendingAwake = outer;
            }
            foreach (MonoBehaviour b in mine)
            {
                b.awakeQueued = false;
                if (!b.destroyed && b.gameObject.activeInHierarchy)
                {
                    Wake(b);
                }
            }
            return result;
        }

        internal static GameObject Template(string path)
        {
            if (templates.TryGetValue(path, out GameObject t) || !prefabs.TryGetValue(path, out Func<GameObject> build))
            {
                return t;
            }
            assetDepth++;
            try
            {
                t = build();
            }
            finally
            {
                assetDepth--;
            }
            t.prefabPath = path;
            templates[path] = t;
            return t;
        }

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is Mesh mesh)
            {
                return mesh.Copy();
            }
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            Transform root = src?.transform.root;
            string path = root?.gameObject.prefabPath;
            if (path == null)
            {
                Debug.LogError("Instantiate: " + original.name + " is not a registered prefab");
                return null;
            }
            // The copy is rebuilt by running the registered prefab builder again, not cloned, so
            // changes made at runtime to the original or its template are not carried over; Unity
            // copies the object's current state, and it can instantiate any object, not only
            // registered prefabs.
            GameObject copy = Build(prefabs[path], g =>
            {
                g.name = root.name + "(Clone)";
                g.prefabPath = path;
                if (position.HasValue)
                {
                    g.transform.position = position.Value;
                }
                if (rotation.HasValue)
                {
                    g.transform.rotation = rotation.Value;
                }
            });
            var route = new List<int>();
            for (Transform t = src.transform; t != root; t = t.parent)
            {
                route.Insert(0, t.parent.children.IndexOf(t));
            }
            Transform node = copy.transform;
            route.ForEach(i => node = node.GetChild(i));
            if (original is GameObject)
            {
                return node.gameObject;
            }
            Type type = original.GetType();
            int k = src.components.FindAll(c => c.GetType() == type).IndexOf((Component)original);
            return node.gameObject.components.FindAll(c => c.GetType() == type)[k];
        }

        internal static void Destroy(Object obj, bool now)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (obj == null || go == null || go.asset)
            {
                return;
            }
            if (!now)
            {
                if (!pendingDestroy.Contains(obj))
                {
                    pendingDestroy.Add(obj);
                }
            }
            else if (obj is GameObject)
            {
                DestroyObject(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted.");
            }
            else
            {
                DestroyComponent((Component)obj);
                go.components.Remove((Component)obj);
            }
        }

        static void DestroyObject(GameObject go)
        {
            if (go.destroyed || go.dying)
            {
                return;
            }
            go.dying = true;
            go.transform.parent?.children.Remove(go.transform);
            foreach (Component c in go.components.ToArray())
            {
                DestroyComponent(c);
            }
            foreach (Transform child in go.transform)
            {
                DestroyObject(child.gameObject);
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed)
            {
                return;
            }
            if (c is MonoBehaviour b)
            {
                if (b.awoken)
                {
                    Call(b, "OnDestroy", null);
                }
                StopCoroutines(b, x => true);
                invokes.RemoveAll(i => i.owner == b);
                behaviours.Remove(b);
            }
            if (c is BoxCollider box)
            {
                colliders.Remove(box);
            }
            c.destroyed = true;
        }

        internal static GameObject Find(string name)
        {
            var queue = new Queue<Transform>();
            objects.FindAll(go => go.transform.parent == null && go.activeSelf).ForEach(go => queue.Enqueue(go.transform));
            while (queue.Count > 0)
            {
                Transform t = queue.Dequeue();
                if (t.name == name)
                {
                    return t.gameObject;
                }
                t.children.FindAll(c => c.gameObject.activeSelf).ForEach(queue.Enqueue);
            }
            return null;
        }

        internal static List<Object> FindObjects(Type type, bool first)
        {
            var found = new List<Object>();
            foreach (GameObject go in objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    found.Add(go);
                }
                found.AddRange(go.components.FindAll(type.IsInstanceOfType));
                if (first && found.Count > 0)
                {
                    break;
                }
            }
            return found;
        }

        // Scenes.
        internal static void QueueLoad(string name, bool additive) { pendingLoads.Add((name, additive)); }

        static void LoadScene(string name, bool additive)
        {
            // Objects are destroyed and loadedLevelName is set before the scene name is looked up,
            // so an unknown name leaves an empty scene with no error, whereas Unity logs an error
            // and keeps the current scene.
            if (!additive)
            {
                foreach (GameObject go in objects.FindAll(o => o.transform.parent == null && !o.keepOnLoad))
                {
                    DestroyObject(go);
                }
                Application.loadedLevelName = name;
            }
            if (scenes.TryGetValue(name, out Action build))
            {
                Build(() =>
                {
                    build();
                    return null;
                }, null);
            }
        }

        // Coroutines and Invoke.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + owner.GetType().Name);
                return null;
            }
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == owner && match(c))
                {
                    c.done = true;
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string name, float seconds) { invokes.Add((owner, name, time + seconds)); }

        static void Resume(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (c.done)
            {
                return;
            }
            if (!more)
            {
                c.done = true;
                Coroutine waiter = c.waiter;
                if (waiter != null && !waiter.done && waiter.wait == c)
                {
                    Resume(waiter);
                }
                return;
            }
            object wait = c.routine.Current;
            if (wait is IEnumerator nested)
            {
                wait = StartCoroutine(c.owner, nested, null);
            }
            c.wait = wait;
            c.tick = ++tick;
            if (wait is WaitForSeconds seconds)
            {
                c.wakeTime = time + seconds.seconds;
            }
            else if (wait is Coroutine child)
            {
                child.waiter = c;
            }
        }

        static void RunCoroutines(Phase phase)
        {
            long passTick = tick;
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.tick <= passTick && Ready(c, phase))
                {
                    Resume(c);
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        static bool Ready(Coroutine c, Phase phase)
        {
            switch (c.wait)
            {
                case WaitForFixedUpdate _:
                    return phase == Phase.Fixed;
                case WaitForEndOfFrame _:
                    return phase == Phase.EndOfFrame;
                case WaitForSeconds _:
                    return phase == Phase.Normal && time >= c.wakeTime - 1e-6;
                case WWW www:
                    return phase == Phase.Normal && www.isDone;
                case Coroutine child:
                    return phase == Phase.Normal && child.done;
                default:
                    return phase == Phase.Normal;
            }
        }
    }
}
