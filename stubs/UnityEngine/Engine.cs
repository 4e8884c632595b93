// Stand-in for the Unity engine: the player loop (scenes, lifecycle, coroutines, trigger messages)
// and the host's entry to it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host registers its scenes in build order, starts at build index 0 and steps frames of
    /// 1/60 s. Reset clears objects, scenes, time, prefs and tweens so each test starts clean.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<string> sceneNames = new List<string>();
        private static readonly List<Action> sceneBuilders = new List<Action>();
        private static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        private static int pendingScene = -1;
        private static bool building;
        private static bool awaking;
        private static int buildingScene;
        internal static int activeScene = -1;
        internal static int frame;
        internal static double time;
        internal static double timeSinceLevelLoad;
        internal static float deltaTime;

        /// <summary>Set by Application.Quit; the host ends when it sees it.</summary>
        public static bool QuitRequested { get; internal set; }

        public static void AddScene(string name, Action build)
        {
            sceneNames.Add(name);
            sceneBuilders.Add(build);
        }

        /// <summary>
        /// Loads build index 0 and runs its first frame.
        /// </summary>
        public static void Start()
        {
            RequestLoad(0);
            Step();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames && !QuitRequested; i++)
                Step();
        }

        /// <summary>
        /// One frame: pending scene loads, time, Start, trigger messages, Update, coroutines.
        /// </summary>
        public static void Step()
        {
            frame++;
            behaviours.RemoveAll(b => b.destroyed);
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                Load(index, LoadSceneMode.Single);
            }
            foreach (AsyncOperation operation in operations.ToArray())
            {
                if (operation.progress < 0.9f)
                    operation.progress = 0.9f;
                else if (operation.allowSceneActivation)
                {
                    operations.Remove(operation);
                    Load(operation.scene, operation.mode);
                    operation.progress = 1f;
                    operation.isDone = true;
                }
            }

            // Every frame advances time by exactly FrameTime times timeScale, where Unity measures
            // the real frame duration.
            deltaTime = FrameTime * Time.timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;

            // This loop only ever sends Awake, Start, Update and the trigger messages. Unity also
            // sends OnEnable, OnDisable, FixedUpdate, LateUpdate and OnDestroy, and none of these
            // run here.
            foreach (MonoBehaviour behaviour in Running())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    if (Send(behaviour, "Start") is IEnumerator routine)
                        StartCoroutine(behaviour, routine);
                }
            }
            // Triggers are checked once per frame rather than once per fixed physics step as in
            // Unity. A pair overlaps here without the Rigidbody2D that Unity requires on at least
            // one side.
            Triggers();
            foreach (MonoBehaviour behaviour in Running())
            {
                if (behaviour.started)
                    Send(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.done)
                    continue;
                if (coroutine.owner == null || !coroutine.owner.gameObject.activeInHierarchy)
                    coroutines.Remove(coroutine);
                else if (IsReady(coroutine))
                    Advance(coroutine);
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                DestroyObject(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            sceneNames.Clear();
            sceneBuilders.Clear();
            operations.Clear();
            touching.Clear();
            pendingScene = -1;
            activeScene = -1;
            frame = 0;
            time = 0;
            timeSinceLevelLoad = 0;
            deltaTime = 0;
            Time.timeScale = 1f;
            PlayerPrefs.values.Clear();
            QuitRequested = false;
        }

        /// <summary>
        /// Turns a built object and its children into a prefab: out of every scene, only cloned.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            go.asset = true;
            objects.Remove(go);
            foreach (Component component in go.components)
                behaviours.Remove(component as MonoBehaviour);
            foreach (Transform child in go.transform.children)
                Prefab(child.gameObject);
            return go;
        }

        /// <summary>
        /// The active root objects of the loaded scenes, in creation order.
        /// </summary>
        public static List<GameObject> Roots()
        {
            return objects.FindAll(go => go.transform.parent == null && !go.hidden && go.activeInHierarchy);
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
            go.scene = building ? buildingScene : activeScene;
        }

        internal static IEnumerable<T> All<T>()
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component component in go.components.ToArray())
                {
                    if (component is T match)
                        yield return match;
                }
            }
        }

        private static List<MonoBehaviour> Running()
        {
            return behaviours.FindAll(b => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy);
        }

        /// <summary>
        /// Awake for every behaviour whose object is active and that has not woken yet, in
        /// creation order. Held back while a scene is being built.
        /// </summary>
        internal static void AwakeAll()
        {
            if (building || awaking)
                return;
            awaking = true;
            try
            {
                bool woke = true;
                while (woke)
                {
                    woke = false;
                    for (int i = 0; i < behaviours.Count; i++)
                    {
                        MonoBehaviour behaviour = behaviours[i];
                        if (!behaviour.awoken && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                        {
                            behaviour.awoken = true;
                            woke = true;
                            Send(behaviour, "Awake");
                        }
                    }
                }
            }
            finally
            {
                awaking = false;
            }
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = original.CloneTree(map);
            // References inside the cloned hierarchy point at the clones, as Unity does.
            foreach (Object clone in map.Values)
            {
                for (Type type = clone.GetType(); type != typeof(Component) && clone is Component; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(clone) is Object value && map.TryGetValue(value, out Object replacement))
                            field.SetValue(clone, replacement);
                    }
                }
            }
            if (parent != null)
            {
                copy.transform.SetParent(parent);
                copy.transform.localPosition = original.transform.localPosition;
            }
            return copy;
        }

        internal static void DestroyObject(GameObject go)
        {
            if (go.destroyed)
                return;
            foreach (Transform child in go.transform.children.ToArray())
                DestroyObject(child.gameObject);
            go.destroyed = true;
            foreach (Component component in go.components)
                component.destroyed = true;
            if (go.transform.parent != null)
                go.transform.parent.children.Remove(go.transform);
            objects.Remove(go);
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo found))
                return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == name && method.GetParameters().Length == parameters)
                        found = method;
                }
            }
            methods[(type, name, parameters)] = found;
            return found;
        }

        /// <summary>
        /// Calls a method as the engine does: an exception is logged and the frame goes on.
        /// </summary>
        internal static object Call(object target, MethodInfo method, params object[] args)
        {
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }

        private static object Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            return Call(behaviour, FindMethod(behaviour.GetType(), message, args.Length), args);
        }

        internal static void LogException(Exception e)
        {
            string[] trace = (e.StackTrace ?? string.Empty).Split('\n');
            // Only the first line of the stack trace is kept, where Unity logs the whole trace.
            Debug.LogError(e.GetType().Name + ": " + e.Message + " " + trace[0].Trim());
        }

        // ---------------------------------------------------------------- coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
                return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            Advance(coroutine);
            return coroutine;
        }

        internal static void StopInactiveCoroutines()
        {
            coroutines.RemoveAll(c => c.owner == null || !c.owner.gameObject.activeInHierarchy);
        }

        private static void Advance(Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (!more)
            {
                coroutine.done = true;
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.wait = coroutine.routine.Current;
            coroutine.frame = frame;
            if (coroutine.wait is WaitForSeconds wait)
                coroutine.resumeAt = time + wait.seconds;
        }

        private static bool IsReady(Coroutine coroutine)
        {
            switch (coroutine.wait)
            {
                case WaitForSeconds _:
                    return time >= coroutine.resumeAt - 1e-6;
                case Coroutine inner:
                    return inner.done;
                case CustomYieldInstruction instruction:
                    return !instruction.keepWaiting;
                default:
                    // Any other yielded value, null included, resumes in the next frame's
                    // coroutine pass. Unity instead resumes a WaitForEndOfFrame later in the same
                    // frame and runs a yielded IEnumerator as a nested coroutine, which this stub
                    // never steps.
                    return frame > coroutine.frame;
            }
        }

        // ---------------------------------------------------------------- scenes

        internal static int SceneCount
        {
            get { return sceneNames.Count; }
        }

        internal static int SceneIndex(string name)
        {
            return sceneNames.IndexOf(name);
        }

        internal static string SceneName(int index)
        {
            return index >= 0 && index < sceneNames.Count ? sceneNames[index] : null;
        }

        /// <summary>
        /// Takes effect at the start of the next frame; a later request replaces an earlier one.
        /// </summary>
        internal static void RequestLoad(int index)
        {
            pendingScene = index;
        }

        internal static AsyncOperation LoadAsync(int index, LoadSceneMode mode)
        {
            AsyncOperation operation = new AsyncOperation(index, mode);
            operations.Add(operation);
            return operation;
        }

        internal static void Unload(int index)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.scene == index && !go.kept && go.transform.parent == null)
                    DestroyObject(go);
            }
        }

        private static void Load(int index, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject go in objects.ToArray())
                {
                    if (!go.kept && go.transform.parent == null)
                        DestroyObject(go);
                }
                activeScene = index;
                timeSinceLevelLoad = 0;
            }
            building = true;
            buildingScene = index;
            try
            {
                sceneBuilders[index]();
            }
            finally
            {
                building = false;
            }
            // Here the loaded notification goes out before AwakeAll wakes the new scene's
            // behaviours, whereas Unity sends Awake and OnEnable first and raises sceneLoaded only
            // after them.
            SceneManager.Loaded(new Scene(index), mode);
            AwakeAll();
        }

        // ---------------------------------------------------------------- triggers

        /// <summary>
        /// Enter on the first frame two colliders overlap (one of them a trigger), Stay after;
        /// both sides get the message.
        /// </summary>
        private static void Triggers()
        {
            List<Collider2D> colliders = new List<Collider2D>();
            foreach (GameObject go in objects)
            {
                if (go.activeInHierarchy)
                    colliders.AddRange(go.components.FindAll(c => c is Collider2D collider && collider.enabled).ConvertAll(c => (Collider2D)c));
            }
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D, string)> messages = new List<(Collider2D, Collider2D, string)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || (!a.isTrigger && !b.isTrigger) || !a.Overlaps(b))
                        continue;
                    // A pair that stops overlapping simply drops out of touching, and no
                    // OnTriggerExit2D is sent, unlike Unity.
                    string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                    now.Add((a, b));
                    messages.Add((a, b, message));
                    messages.Add((b, a, message));
                }
            }
            touching = now;
            foreach ((Collider2D to, Collider2D other, string message) in messages)
            {
                foreach (Component component in to.gameObject.components.ToArray())
                {
                    if (component is MonoBehaviour behaviour && !behaviour.destroyed)
                        Send(behaviour, message, other);
                }
            }
        }
    }
}
