// Stand-in of Unity's API for running the game's scripts here, not the engine: the host's side, a small frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// Plays the engine's part: frames, input for one frame, scheduled calls and destruction. A test
    /// or the example drives it.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static GameObject clicked, pointed, lastPointed;
        static float physicsTime;
        static bool click;

        /// <summary>One frame of dt seconds.</summary>
        public static void Frame(float dt = 1f / 60)
        {
            // What the host destroyed between frames goes first.
            DestroyDue();
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Running())
            {
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            // Physics runs in steps of fixedDeltaTime: none, one or several in a frame, as time passed.
            for (; physicsTime + Time.fixedDeltaTime <= Time.time; physicsTime += Time.fixedDeltaTime)
            {
                foreach (MonoBehaviour b in Running()) if (b.started && Runs(b)) Call(b, "FixedUpdate", null);
                foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>()) rb.Step();
            }

            Input.mouseDown = click;
            if (pointed != lastPointed)
            {
                if (lastPointed) Send(lastPointed, "OnMouseExit", null);
                if (Hit(pointed)) Send(pointed, "OnMouseEnter", null);
                lastPointed = pointed;
            }
            if (click && Hit(clicked)) Send(clicked, "OnMouseDown", null);

            foreach (MonoBehaviour b in Running()) if (b.started && Runs(b)) Call(b, "Update", null);

            foreach (var call in invokes.Where(c => c.due <= Time.time).OrderBy(c => c.due).ToList())
            {
                invokes.Remove(call);
                if (call.target) Call(call.target, call.method, null);
            }
            DestroyDue();
            click = false;
            clicked = null;
            Input.mouseDown = false;
            Input.keysDown.Clear();
        }

        /// <summary>Frames of 1/60 s for that many seconds.</summary>
        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Frame();
        }

        /// <summary>A frame with mouse button 0 pressed on the object, or on nothing.</summary>
        public static void Click(GameObject target = null)
        {
            click = true;
            clicked = target;
            Frame();
        }

        /// <summary>A frame with the pointer moved onto the object, or away from all.</summary>
        public static void Point(GameObject target)
        {
            pointed = target;
            Frame();
        }

        /// <summary>A frame with the key pressed.</summary>
        public static void Press(KeyCode key)
        {
            Input.keysDown.Add(key);
            Frame();
        }

        /// <summary>Empties the scene and the engine's static state.</summary>
        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            destroys.Clear();
            clicked = pointed = lastPointed = null;
            click = false;
            Time.time = Time.deltaTime = physicsTime = 0;
            Time.timeScale = 1;
            Input.horizontal = 0;
            Input.mousePosition = default;
            Input.mouseDown = false;
            Input.keysHeld.Clear();
            Input.keysDown.Clear();
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            Cursor.texture = null;
            Application.quitRequested = false;
            SceneManagement.SceneManager.activeIndex = 0;
            Random.InitState(0);
        }

        // Only objects that are active and have an enabled collider take mouse events.
        static bool Hit(GameObject o) => o && o.activeSelf && o.components.OfType<Collider2D>().Any(c => c.enabled);

        // Start, FixedUpdate and Update go to the enabled scripts of active objects, checked again
        // at each call since an earlier script may have changed them.
        static List<MonoBehaviour> Running() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeSelf;

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour b && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
        }

        internal static void Schedule(MonoBehaviour target, string method, float delay) => invokes.Add((target, method, Time.time + delay));

        internal static void Destroy(Object obj, float delay)
        {
            if (obj) destroys.Add((obj, Time.time + delay));
        }

        static void DestroyDue()
        {
            foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
            {
                destroys.Remove(d);
                Kill(d.target);
            }
        }

        internal static void Kill(Object obj)
        {
            if (!obj) return;
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                objects.Remove(go);
                foreach (Component c in go.components) c.destroyed = true;
            }
        }

        /// <summary>Sends a message to every script of the object; false when none has the method.</summary>
        internal static bool Send(GameObject target, string method, object value)
        {
            bool received = false;
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
                received |= Call(b, method, value);
            return received;
        }

        // Messages go by name, public or private, as in Unity; a missing one is skipped.
        static bool Call(MonoBehaviour target, string method, object value)
        {
            if (target.destroyed) return false;
            var key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                m = key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            if (m == null) return false;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }
    }
}
