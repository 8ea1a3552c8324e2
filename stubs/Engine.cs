// A plain stand-in of the engine's player loop, input and physics, not the engine: the host
// registers its levels, loads one and steps frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        // What builds each level's objects, by level name.
        public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static float time;
        internal static string levelToLoad;
        static GameObject mouseUpOn;

        public static IEnumerable<GameObject> scene => objects;

        // An object the host keeps out of the scene, for Instantiate to copy.
        public static GameObject Prefab(string name) => new GameObject(name, false);

        // The current level's objects go and the named level is built.
        public static void Load(string level)
        {
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear();
            destroys.Clear();
            touching.Clear();
            Application.loadedLevelName = level;
            levels[level]();
        }

        // The left button goes down for the next frame; with an object, it is also released on it.
        public static void Press(GameObject releasedOn = null)
        {
            Input.buttonDown = true;
            mouseUpOn = releasedOn;
        }

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            GameObject[] live = objects.ToArray();
            foreach (MonoBehaviour b in live.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray())
            {
                if (b.started || !b.enabled) continue;
                b.started = true;
                Call(b, "Start");
            }
            if (mouseUpOn) Send(mouseUpOn, "OnMouseUp");
            mouseUpOn = null;
            foreach (GameObject g in live) Send(g, "Update");
            // Physics runs once per frame after Update here, while Unity steps it on a fixed
            // timestep before Update and also resolves contacts, which this stub does not, so
            // bodies pass through one another.
            StepPhysics(live);
            foreach (GameObject g in live) Send(g, "LateUpdate");
            foreach (GameObject g in live.Where(g => g.camera != null)) Send(g, "OnPreCull");
            Input.buttonDown = false;
            // A little slack, as frame times summed in floats fall just short of the due time.
            foreach (var d in destroys.Where(d => d.at <= time + 1e-4f).ToArray())
            {
                destroys.Remove(d);
                d.obj.destroyed = true;
                if (d.obj is GameObject g) objects.Remove(g);
            }
            if (levelToLoad != null) Load(levelToLoad);
            levelToLoad = null;
        }

        // Messages go by name to the enabled scripts of a live object, as the engine sends them.
        static void Send(GameObject g, string message, params object[] args)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
            {
                if (b.enabled && !g.destroyed) Call(b, message, args);
            }
        }

        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            // Only public methods are found here, while Unity also sends Start, Update and the
            // other messages to private methods.
            b.GetType().GetMethod(message)?.Invoke(b, args);
        }

        static void StepPhysics(GameObject[] live)
        {
            foreach (GameObject g in live.Where(g => g.rigidbody != null))
            {
                g.transform.position += g.rigidbody.velocity * Time.deltaTime;
            }
            Collider[] colliders = Physics.Colliders().ToArray();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.rigidbody == null && b.rigidbody == null) continue;
                    if (!Overlap(a.bounds, b.bounds))
                    {
                        touching.Remove((a, b));
                    }
                    else if (touching.Add((a, b)))
                    {
                        // Only OnCollisionEnter is sent here, while Unity also sends
                        // OnCollisionStay and OnCollisionExit.
                        Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
            }
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 gap = a.center - b.center, reach = a.extents + b.extents;
            return Math.Abs(gap.x) < reach.x && Math.Abs(gap.y) < reach.y && Math.Abs(gap.z) < reach.z;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        // Set by the host.
        public static Vector3 mousePosition, acceleration;
        internal static bool buttonDown;

        /// <summary>
        /// Buttons other than 0 always give false in this stub, unlike Unity, which also reports
        /// the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
    }

    public static class Physics
    {
        internal static IEnumerable<Collider> Colliders() =>
            Engine.objects.Select(g => g.collider).Where(c => c != null && c.enabled);

        // The nearest enabled collider that the ray enters from outside.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            Vector3 o = ray.origin, d = ray.direction;
            foreach (Collider c in Colliders())
            {
                Vector3 low = c.bounds.center - c.bounds.extents, high = c.bounds.center + c.bounds.extents;
                float enter = 0, leave = float.MaxValue;
                bool miss = false;
                void Slab(float origin, float dir, float lo, float hi)
                {
                    if (dir == 0)
                    {
                        miss |= origin < lo || origin > hi;
                        return;
                    }
                    float t1 = (lo - origin) / dir, t2 = (hi - origin) / dir;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    leave = Math.Min(leave, Math.Max(t1, t2));
                }
                Slab(o.x, d.x, low.x, high.x);
                Slab(o.y, d.y, low.y, high.y);
                Slab(o.z, d.z, low.z, high.z);
                if (miss || enter <= 0 || enter > leave || enter >= nearest) continue;
                nearest = enter;
                hitInfo = new RaycastHit { point = o + d * enter, transform = c.transform };
            }
            return nearest < float.MaxValue;
        }
    }
}
