// Stand-in for Unity (the player loop and the console): loads a scene built in code, sends the
// script messages, runs frames, delivers trigger contacts and logs what scripts raise.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Object> doomed = new List<Object>();
        static bool loaded;

        public static IEnumerable<GameObject> Roots => roots.Where(r => r.transform.parent == null).ToList();

        public static void Reset()
        {
            roots.Clear();
            doomed.Clear();
            GameObject.all.Clear();
            InputSystem.InputAction.enabledActions.Clear();
            Debug.errors.Clear();
            loaded = false;
        }

        /// <summary>Awake and OnEnable for every active object of the scene; Start waits for the first frame.</summary>
        public static void Load(IEnumerable<GameObject> scene)
        {
            roots.AddRange(scene);
            loaded = true;
            foreach (var root in scene) Wake(root);
            Flush();
        }

        public static void Frame()
        {
            var scripts = Roots.SelectMany(r => r.Tree()).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in scripts)
                if (Live(b) && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            // FixedUpdate runs exactly once per frame here, before Update; Unity runs it on a
            // fixed timestep, zero or more times per frame.
            foreach (var b in scripts) if (Live(b) && b.started) Call(b, "FixedUpdate");
            foreach (var g in Roots.SelectMany(r => r.Tree()).Where(g => g.activeInHierarchy))
                if (g.GetComponent<Rigidbody2D>() is Rigidbody2D rb)
                    g.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
            foreach (var b in scripts) if (Live(b) && b.started) Call(b, "Update");
            Flush();
        }

        /// <summary>A trigger contact begins or ends: both sides are told. False when one is inactive or has no Collider2D.</summary>
        public static bool Contact(GameObject a, GameObject b, bool begins)
        {
            var colliderA = a.GetComponent<Collider2D>();
            var colliderB = b.GetComponent<Collider2D>();
            // Only two active Collider2D components are needed here; Unity also needs a
            // Rigidbody2D on one side and a collider set as a trigger.
            if (colliderA == null || colliderB == null || !a.activeInHierarchy || !b.activeInHierarchy) return false;
            var message = begins ? "OnTriggerEnter2D" : "OnTriggerExit2D";
            Tell(a, message, colliderB);
            Tell(b, message, colliderA);
            return true;
        }

        static void Tell(GameObject g, string message, Collider2D other)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                if (Live(b)) Call(b, message, other);
        }

        static bool Live(MonoBehaviour b) => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;

        internal static bool InScene(GameObject g)
        {
            while (g.transform.parent != null) g = g.transform.parent.gameObject;
            return roots.Contains(g);
        }

        internal static void AddRoot(GameObject g) => roots.Add(g);

        internal static void Wake(GameObject g)
        {
            if (!loaded || !g.activeInHierarchy || !InScene(g)) return;
            foreach (var o in g.Tree().ToList())
                foreach (var b in o.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!o.activeInHierarchy) break;
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        Call(b, "Awake");
                    }
                    if (b.enabled) Call(b, "OnEnable");
                }
        }

        internal static void Destroy(Object obj) => doomed.Add(obj);

        static void Flush()
        {
            foreach (var g in doomed.OfType<GameObject>().ToList())
            {
                foreach (var o in g.Tree().ToList())
                {
                    // Destroyed scripts get no OnDestroy call here, unlike Unity.
                    o.destroyed = true;
                    o.components.ForEach(c => c.destroyed = true);
                    GameObject.all.Remove(o);
                }
                g.transform.parent?.children.Remove(g.transform);
                roots.Remove(g);
            }
            doomed.Clear();
        }

        /// <summary>Calls a script's method by name, whatever its visibility; an exception is logged and play goes on.</summary>
        internal static bool Call(MonoBehaviour target, string method, params object[] args)
        {
            for (var t = target.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m == null) continue;
                try
                {
                    m.Invoke(target, args);
                }
                catch (Exception e)
                {
                    Debug.LogException(e is TargetInvocationException ? e.InnerException : e, $"{t.Name}.{method}");
                }
                return true;
            }
            return false;
        }
    }

    public static class Debug
    {
        /// <summary>What the console showed as errors since the scene was loaded.</summary>
        public static readonly List<string> errors = new List<string>();

        public static void LogError(object message)
        {
            errors.Add(message.ToString());
            Console.WriteLine("Error: " + message);
        }

        /// <summary>
        /// Unity's second argument is a context Object; this stub takes a text label instead.
        /// </summary>
        public static void LogException(Exception exception, string where) => LogError($"{exception.GetType().Name}: {exception.Message} (in {where})");
    }
}
