// Plays the Unity player's part (frames, input, physics contacts) with no renderer and no
// collision detection: callers drive frames and report contacts themselves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static long frame;

        class Routine
        {
            public IEnumerator e;
            public long frame;
            public double at;
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = Mathf.RoundToInt(seconds / FrameTime); i < n; i++) RunFrame();
        }

        public static void RunFrame()
        {
            // 1. input and time
            frame++;
            Input.keys = Input.nextKeys;
            Input.nextKeys = new HashSet<KeyCode>();
            Input.down = Input.nextDown;
            Input.up = Input.nextUp;
            if (Input.down) Input.held = true;
            if (Input.up) Input.held = false;
            Input.nextDown = Input.nextUp = false;
            Time.deltaTime = FrameTime;
            Time.now += FrameTime;

            // 2. physics: gravity and velocity only
            for (int i = 0; i < objects.Count; i++)
            {
                var rb = objects[i].GetComponent<Rigidbody2D>();
                if (rb == null || rb.isKinematic || !objects[i].activeInHierarchy) continue;
                rb.velocity += new Vector2(0, -9.81f) * rb.gravityScale * FrameTime;
                rb.transform.position += (Vector3)(rb.velocity * FrameTime);
            }

            // 3. scripts
            for (int i = 0; i < behaviours.Count; i++)
            {
                var b = behaviours[i];
                if (!b.enabled || !b.gameObject.activeInHierarchy) continue;
                if (!b.started)
                {
                    b.started = true;
                    // Awake and Start run back to back just before the first Update, and only once
                    // the behaviour is enabled and active; Unity calls Awake when the object loads
                    // or activates, even if the component is disabled.
                    Call(b, "Awake", null);
                    Call(b, "Start", null);
                }
                Call(b, "Update", null);
            }

            // 4. coroutines
            for (int i = 0; i < routines.Count; i++)
            {
                var r = routines[i];
                if (frame < r.frame || Time.now + 1e-4 < r.at) continue;
                if (r.e.MoveNext()) Wait(r);
                else routines.RemoveAt(i--);
            }

            // 5.
            Input.ResetInputAxes();
        }

        internal static void Start(IEnumerator e)
        {
            var r = new Routine { e = e };
            if (!e.MoveNext()) return;
            Wait(r);
            routines.Add(r);
        }

        static void Wait(Routine r)
        {
            r.frame = frame + 1;
            // Any other yielded value, a nested IEnumerator included, waits a single frame here;
            // Unity waits for a nested routine to finish.
            r.at = r.e.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
        }

        public static void PressKey(KeyCode key) => Input.nextKeys.Add(key);
        public static void MouseDown() => Input.nextDown = true;
        public static void MouseUp() => Input.nextUp = true;

        /// <summary>Reports a contact beginning between body and other, as Unity's physics would.</summary>
        public static bool Touch(GameObject body, GameObject other)
        {
            var c = other.GetComponent<Collider2D>();
            if (c == null || !c.enabled || !body.activeInHierarchy || !other.activeInHierarchy) return false;
            // Only body's scripts get the message here, while Unity sends it to both objects.
            if (c.isTrigger) Send(body, "OnTriggerEnter2D", c);
            else Send(body, "OnCollisionEnter2D", new Collision2D { collider = c });
            return true;
        }

        public static void Leave(GameObject body, GameObject other)
        {
            var c = other.GetComponent<Collider2D>();
            if (c != null) Send(body, "OnCollisionExit2D", new Collision2D { collider = c });
        }

        static void Send(GameObject body, string name, object arg)
        {
            for (int i = 0; i < body.components.Count; i++)
                if (body.components[i] is MonoBehaviour b && b.enabled) Call(b, name, arg);
        }

        /// <summary>Calls a method of the behaviour's class or a base class, public or not, if it has one.</summary>
        static void Call(MonoBehaviour b, string name, object arg)
        {
            var key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
            {
                var types = arg == null ? Type.EmptyTypes : new[] { arg.GetType() };
                for (var t = key.Item1; m == null && t != null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, types, null);
                methods[key] = m;
            }
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new[] { arg }, null);
        }
    }
}
