// Stand-in for the Unity engine's player loop, Time and Input. The host (example/ or a test) feeds
// input and calls Engine.Step once a frame; messages reach the scripts by name, as Unity finds them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> pendingDestroy = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// The objects of the current scene that are not destroyed, active or not.
        /// </summary>
        public static IReadOnlyList<GameObject> Objects
        {
            get { return objects; }
        }

        /// <summary>
        /// Empties the scene and sets time, input and scene state back to a fresh start.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            started.Clear();
            Time.frameCount = 0;
            Input.Reset();
            Physics2D.contacts.Clear();
            SceneManager.Reset();
        }

        /// <summary>
        /// Runs one frame: Start, FixedUpdate, the physics step, Update, coroutines, then pending
        /// destroys and a pending scene load.
        /// </summary>
        public static void Step()
        {
            Time.frameCount++;
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (started.Add(behaviour))
                {
                    Send(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(started.Contains))
            {
                Send(behaviour, "FixedUpdate");
            }
            Physics2D.Step();
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(started.Contains))
            {
                Send(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutines.Contains(coroutine) && coroutine.owner.gameObject.IsLive && Time.now >= coroutine.due - 1e-6)
                {
                    Resume(coroutine);
                }
            }
            foreach (GameObject obj in pendingDestroy.ToList())
            {
                DestroyNow(obj);
            }
            pendingDestroy.Clear();
            SceneManager.LoadPending();
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            for (int frames = (int)Math.Round(seconds / Time.deltaTime); frames > 0; frames--)
            {
                Step();
            }
        }

        /// <summary>
        /// The components of that type on live objects, taken now, so that the caller may change
        /// the scene while it goes through them.
        /// </summary>
        internal static List<T> Live<T>() where T : Component
        {
            return objects.Where(o => o.IsLive).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        /// <summary>
        /// Calls the message method of that name on the behaviour, if it has one and is live.
        /// An exception is written to the console and the game goes on, as in Unity.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string message, object argument = null)
        {
            Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(type, message)] = method;
            }
            if (method == null || !behaviour.gameObject.IsLive)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }

        internal static void SendToObject(GameObject obj, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToList())
            {
                Send(behaviour, message, argument);
            }
        }

        internal static void Resume(Coroutine coroutine)
        {
            try
            {
                if (coroutine.routine.MoveNext())
                {
                    object wait = coroutine.routine.Current;
                    coroutine.due = Time.now + (wait is WaitForSeconds seconds ? seconds.seconds : Time.deltaTime / 2);
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + ": " + e.Message);
            }
            coroutines.Remove(coroutine);
        }

        private static void DestroyNow(GameObject obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            while (obj.transform.childCount > 0)
            {
                DestroyNow(obj.transform.GetChild(0).gameObject);
            }
            obj.transform.SetParent(null);
            obj.destroyed = true;
            obj.components.ForEach(c => c.destroyed = true);
            objects.Remove(obj);
            coroutines.RemoveAll(c => ReferenceEquals(c.owner.gameObject, obj));
        }

        internal static void Clear()
        {
            objects.ToList().ForEach(DestroyNow);
        }
    }

    public static class Time
    {
        internal static int frameCount;

        public static float deltaTime
        {
            get { return 0.02f; }
        }

        public static float fixedDeltaTime
        {
            get { return 0.02f; }
        }

        public static float time
        {
            get { return (float)now; }
        }

        internal static double now
        {
            get { return frameCount * 0.02; }
        }
    }

    public enum KeyCode
    {
        A,
        D,
        E,
        S,
        W
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        private static bool mouseDown;

        /// <summary>
        /// The cursor in screen pixels, set by the host; (0, 0) is the bottom left corner.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        public static float GetAxisRaw(string axisName)
        {
            return axisName == "Horizontal" ? Axis(KeyCode.D, KeyCode.A) : Axis(KeyCode.W, KeyCode.S);
        }

        private static float Axis(KeyCode positive, KeyCode negative)
        {
            return (held.Contains(positive) ? 1 : 0) - (held.Contains(negative) ? 1 : 0);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static void Hold(KeyCode key)
        {
            if (held.Add(key))
            {
                down.Add(key);
            }
        }

        public static void Release(KeyCode key)
        {
            held.Remove(key);
        }

        /// <summary>
        /// The key goes down for the next frame only.
        /// </summary>
        public static void Press(KeyCode key)
        {
            down.Add(key);
        }

        /// <summary>
        /// The left button goes down for the next frame only.
        /// </summary>
        public static void Click()
        {
            mouseDown = true;
        }

        internal static void EndFrame()
        {
            down.Clear();
            mouseDown = false;
        }

        internal static void Reset()
        {
            held.Clear();
            EndFrame();
            mousePosition = new Vector3(Camera.pixelWidth / 2, Camera.pixelHeight / 2, 0);
        }
    }
}
