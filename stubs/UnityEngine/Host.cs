// Stands in for Unity's engine: the player loop, scene list and lifecycle messages, driven in simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// What Unity's player does and has no API for: the build's scene list, one frame per Step (nothing
    /// sleeps), taps and keys, and a reset between runs.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<(Object obj, double at)> delayedDestroys = new List<(Object, double)>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly List<AsyncOperation> loadOperations = new List<AsyncOperation>();
        static int building, requestedScene = -1;
        static double fixedTime;
        internal static Scene activeScene = new Scene("", -1);
        static string prefsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-playerprefs");

        /// <summary>What EventSystem.IsPointerOverGameObject() answers.</summary>
        public static bool PointerOverUI;
        /// <summary>Raised each frame after coroutines and Invoke, with Time.deltaTime.</summary>
        internal static event Action<float> TweenStep;
        /// <summary>Raised each frame after TweenStep, with Time.deltaTime.</summary>
        internal static event Action<float> SpineStep;
        /// <summary>Raised by Reset, so that plug-ins clear their static state.</summary>
        internal static event Action Resetting;

        /// <summary>The folder of PlayerPrefs' file; setting it reloads PlayerPrefs from there.</summary>
        public static string PlayerPrefsFolder
        {
            get => prefsFolder;
            set { prefsFolder = value; PlayerPrefs.Load(); }
        }

        /// <summary>Adds a scene to the build list; the first added is build index 0.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        /// <summary>Mouse button 0 goes down at that point in the next frame and up in the one after.</summary>
        public static void Click(Vector3 screenPosition) => Input.clicks.Enqueue(screenPosition);

        /// <summary>The key is down for the next frame.</summary>
        public static void Key(KeyCode key) => Input.pendingKeys.Add(key);

        /// <summary>Frames of 1/60 s until that much unscaled time has passed.</summary>
        public static void Run(float seconds)
        {
            for (double left = seconds; left > 1e-6;)
            {
                float step = (float)Math.Min(1.0 / 60, left);
                Step(step);
                left -= step;
            }
        }

        /// <summary>One frame, in Unity's order.</summary>
        public static void Step(float seconds = 1f / 60f)
        {
            Time.unscaledDeltaTime = seconds;
            float delta = Time.deltaTime = seconds * Time.timeScale;
            Time.now += delta;
            Time.unscaledNow += seconds;
            Time.frameCount++;
            Input.NextFrame();

            for (int pass = 0; pass < 10; pass++)
            {
                var starting = behaviours.Where(b => !b.started && Live(b) && b.awoken && b.enabled).ToArray();
                if (starting.Length == 0) break;
                foreach (Behaviour b in starting)
                    if (!b.started && Live(b) && b.enabled) { b.started = true; Send(b, "Start"); }
            }

            fixedTime += delta;
            // The number of fixed steps per frame has no cap, so a long Step runs every fixed step
            // its time covers, while Unity stops at Time.maximumDeltaTime.
            while (fixedTime >= Time.fixedDeltaTime - 1e-6 && Time.fixedDeltaTime > 0)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics2D.CheckTriggers();
            }
            Time.deltaTime = delta;

            Broadcast("Update");

            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && Due(c)) Advance(c);
            coroutines.RemoveAll(c => c.done);
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.now < i.at) continue;
                invokes.Remove(i);
                if (!i.owner.destroyed) Call(i.owner, i.method, null);
            }

            Raise(TweenStep);
            Raise(SpineStep);
            Broadcast("LateUpdate");
            EndOfFrame();
        }

        static void Raise(Action<float> step)
        {
            try { step?.Invoke(Time.deltaTime); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static bool Live(Behaviour b) => !b.destroyed && b.go.activeInHierarchy;

        static void Broadcast(string message)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (b.started && b.enabled && Live(b)) Send(b, message);
        }

        static void EndOfFrame()
        {
            foreach (var d in delayedDestroys.Where(d => Time.now >= d.at).ToArray())
            {
                delayedDestroys.Remove(d);
                destroyQueue.Add(d.obj);
            }
            FlushDestroys();
            if (requestedScene >= 0)
            {
                int index = requestedScene;
                requestedScene = -1;
                LoadNow(index);
                FlushDestroys();   // what the new scene's Awake destroyed goes before its first frame
            }
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            invokes.RemoveAll(i => i.owner.destroyed);
        }

        static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        // ---- Scenes ----
        internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);

        internal static void RequestLoad(int index, AsyncOperation operation)
        {
            if (index < 0 || index >= scenes.Count)
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings");
                return;
            }
            requestedScene = index;
            if (operation != null) loadOperations.Add(operation);
        }

        static void LoadNow(int index)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            activeScene = new Scene(scenes[index].name, index);
            building++;
            try { scenes[index].build(); }
            finally { building--; }
            // Unity wakes a scene once all of its fields are set, in creation order.
            foreach (Behaviour b in behaviours.ToArray())
                if ((!b.awoken || b.enabled && !b.onEnabled) && Live(b)) Wake(b);
            foreach (AsyncOperation op in loadOperations) op.isDone = true;
            loadOperations.Clear();
        }

        // ---- Lifecycle ----
        internal static void Wake(Behaviour b)
        {
            if (building > 0 || b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && !b.onEnabled && Live(b)) { b.onEnabled = true; Send(b, "OnEnable"); }
        }

        /// <summary>Sends the messages of a subtree that became active (on) or inactive in the hierarchy.</summary>
        internal static void Activate(GameObject go, bool on)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is Behaviour b)) continue;
                if (on) { if (!go.activeInHierarchy) return; Wake(b); }
                else if (b.onEnabled) { b.onEnabled = false; Send(b, "OnDisable"); }
            }
            if (!on)
                foreach (Coroutine c in coroutines)
                    if (c.owner.go == go) c.done = true;
            foreach (Transform child in go.transform.children.ToArray())
                if (on ? child.gameObject.activeInHierarchy : child.gameObject.activeSelf) Activate(child.gameObject, on);
        }

        internal static void DestroyLater(Object obj, float t) => delayedDestroys.Add((obj, Time.now + t));

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Activate(go, false);
                DestroyTree(go);
                go.transform.Attach(null, false);
            }
            else if (obj is Transform)
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    if (b.onEnabled) { b.onEnabled = false; Send(b, "OnDisable"); }
                    if (b.awoken) Send(b, "OnDestroy");
                }
                c.go.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b && b.awoken) Send(b, "OnDestroy");
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            go.destroyed = true;
            foreach (Coroutine co in coroutines)
                if (co.owner.go == go) co.done = true;
        }

        // ---- Messages, found by name (private or public, base classes too) ----
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name, argCount), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition);
            return methods[(type, name, argCount)] = found;
        }

        internal static void Send(Behaviour b, string message, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), message, args.Length);
            if (m != null) Call(b, m, args);
        }

        static void Call(Behaviour b, MethodInfo m, object[] args)
        {
            try
            {
                object result = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
                if (result is IEnumerator routine && b is MonoBehaviour mb && mb.go.activeInHierarchy) mb.StartCoroutine(routine);
            }
            catch (Exception e) { Debug.LogException(e); }
        }

        // ---- Coroutines and Invoke ----
        static bool Due(Coroutine c)
        {
            if (c.owner.destroyed) { c.done = true; return false; }
            if (Time.frameCount <= c.yieldFrame) return false;
            switch (c.waitingOn)
            {
                case WaitForSeconds _: return Time.now >= c.resumeAt;
                case Coroutine child: return child.done;
                case AsyncOperation op: return op.isDone;
                case CustomYieldInstruction wait: return !wait.keepWaiting;
                default: return true;   // null or a number: the next frame
            }
        }

        /// <summary>Runs the routine up to its next yield and records what it waits on.</summary>
        internal static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (c.done) return;
            if (!more)
            {
                c.done = true;
                Coroutine parent = c.waiter;
                if (parent != null && !parent.done && parent.waitingOn == c) Advance(parent);
                return;
            }
            object y = c.routine.Current;
            if (y is IEnumerator nested && !(y is CustomYieldInstruction)) y = c.owner.StartCoroutine(nested);
            c.waitingOn = y;
            c.yieldFrame = Time.frameCount;
            if (y is WaitForSeconds w) c.resumeAt = Time.now + w.seconds;
            if (y is Coroutine child) child.waiter = c;
        }

        internal sealed class Invocation
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public double at;
        }

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float delay)
        {
            MethodInfo m = FindMethod(owner.GetType(), methodName, 0);
            if (m == null) Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + methodName + " couldn't be called.");
            else invokes.Add(new Invocation { owner = owner, method = m, at = Time.now + delay });
        }

        /// <summary>Destroys every object, clears the scene list, and resets time, input and the random seed.</summary>
        public static void Reset()
        {
            // Objects are only marked destroyed, and no OnDisable or OnDestroy is sent, whereas
            // Unity sends them to awoken scripts when their objects are destroyed.
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear();
            destroyQueue.Clear(); delayedDestroys.Clear(); scenes.Clear(); loadOperations.Clear();
            building = 0; requestedScene = -1; fixedTime = 0;
            activeScene = new Scene("", -1);
            PointerOverUI = false;
            Time.Reset();
            Input.Reset();
            Random.Reset();
            Physics2D.touching.Clear();
            Application.targetFrameRate = -1;
            Application.LastOpenedURL = null;
            Debug.unityLogger.logEnabled = true;
            Resetting?.Invoke();
        }
    }
}
