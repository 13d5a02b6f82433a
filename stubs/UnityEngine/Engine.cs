// Stand-in for the Unity engine, not the engine: the scene and the frame loop, in the engine's order.
// The host (example/, tests/) runs frames, empties the scene and reads what is in it.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(System.Type, string), MethodInfo> messages = new Dictionary<(System.Type, string), MethodInfo>();

        /// <summary>The active objects of the scene.</summary>
        public static IEnumerable<GameObject> Scene => objects.Where(o => o.InScene);

        internal static IEnumerable<Collider> Colliders() => Scene.SelectMany(o => o.components.OfType<Collider>());

        static List<T> All<T>() where T : Component => Scene.SelectMany(o => o.components.OfType<T>()).ToList();

        /// <summary>Destroys every object; the host then builds the next scene.</summary>
        public static void Clear()
        {
            foreach (var o in objects) o.destroyed = true;
            objects.Clear();
            destroys.Clear();
            contacts.Clear();
        }

        /// <summary>One frame: Start, bodies, agents and collision messages, Update, OnGUI, the destroys
        /// that are due, then the keys move on.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (var b in All<MonoBehaviour>())
                if (!b.started && b.gameObject.InScene)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            var colliders = Colliders().ToList();
            var before = colliders.ToDictionary(c => c, c => c.transform.position);
            foreach (var body in All<Rigidbody>().Where(r => !r.isKinematic))
            {
                // Bodies advance once per frame by deltaTime under a fixed downward 9.81, whereas
                // Unity steps physics on its fixed timestep using Physics.gravity.
                if (body.useGravity) body.velocity.y -= 9.81f * deltaTime;
                var old = body.transform.position;
                body.transform.position = old + body.velocity * deltaTime;
                // Only landing on the top faces of colliders without a Rigidbody is resolved here,
                // so bodies pass through sides, unlike Unity, which pushes overlapping solid
                // colliders apart.
                Land(body, old, colliders);
            }
            foreach (var agent in All<NavMeshAgent>().Where(a => a.hasDestination))
            {
                var p = agent.transform.position;
                float distance = Vector3.Distance(p, agent.destination), step = agent.speed * deltaTime;
                agent.transform.position = distance <= step ? agent.destination : p + (agent.destination - p) * (step / distance);
            }
            Collide(colliders, before);
            foreach (var b in All<MonoBehaviour>().Where(b => b.started)) Send(b, "Update");
            GUI.boxes.Clear();
            foreach (var b in All<MonoBehaviour>().Where(b => b.started)) Send(b, "OnGUI");
            for (int i = 0; i < destroys.Count; i++)
            {
                if (destroys[i].time > 1e-4f) destroys[i] = (destroys[i].obj, destroys[i].time - deltaTime);
                else
                {
                    DestroyNow(destroys[i].obj);
                    destroys.RemoveAt(i--);
                }
            }
            Input.NextFrame();
        }

        /// <summary>A falling body that passes the top of a collider without a body comes to rest on it.</summary>
        static void Land(Rigidbody body, Vector3 old, List<Collider> colliders)
        {
            var own = body.GetComponent<Collider>();
            if (own == null || own.isTrigger || body.velocity.y > 0) return;
            var p = body.transform.position;
            foreach (var c in colliders)
            {
                if (c.isTrigger || c.gameObject == body.gameObject || c.GetComponent<Rigidbody>() != null) continue;
                var at = c.transform.position;
                float top = at.y + c.Half.y;
                if (System.Math.Abs(p.x - at.x) < own.Half.x + c.Half.x && System.Math.Abs(p.z - at.z) < own.Half.z + c.Half.z
                    && old.y - own.Half.y >= top - 1e-3f && p.y - own.Half.y < top)
                {
                    p.y = top + own.Half.y;
                    body.velocity.y = 0;
                }
            }
            body.transform.position = p;
        }

        /// <summary>Pairs with a body that met within the frame's movement get the enter messages once;
        /// pairs that parted get OnCollisionExit.</summary>
        static void Collide(List<Collider> colliders, Dictionary<Collider, Vector3> before)
        {
            var touching = new HashSet<(Collider, Collider)>();
            foreach (var a in colliders.Where(c => c.GetComponent<Rigidbody>() != null))
                foreach (var b in colliders)
                {
                    if (b.gameObject == a.gameObject || (b.GetComponent<Rigidbody>() != null && b.id < a.id)) continue;
                    var start = before[a] - before[b];
                    var move = a.transform.position - b.transform.position - start;
                    if (Physics.Entry(start, move, a.Half + b.Half, 1, out _))
                        touching.Add(a.id < b.id ? (a, b) : (b, a));
                }
            foreach (var (a, b) in touching.Where(p => !contacts.Contains(p)))
            {
                if (a.isTrigger || b.isTrigger)
                {
                    SendAll(a.gameObject, "OnTriggerEnter", b);
                    SendAll(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    SendAll(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                    SendAll(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                }
            }
            // No OnTriggerExit and no Stay messages are sent here, unlike Unity, which sends
            // OnTriggerExit, OnTriggerStay and OnCollisionStay.
            foreach (var (a, b) in contacts.Where(p => !touching.Contains(p) && !p.Item1.isTrigger && !p.Item2.isTrigger))
            {
                SendAll(a.gameObject, "OnCollisionExit", new Collision { gameObject = b.gameObject });
                SendAll(b.gameObject, "OnCollisionExit", new Collision { gameObject = a.gameObject });
            }
            contacts = touching;
        }

        static void SendAll(GameObject o, string message, object argument)
        {
            foreach (var b in o.components.OfType<MonoBehaviour>().ToList()) Send(b, message, argument);
        }

        /// <summary>Calls the behaviour's method of that name, public or private, while its object is in
        /// the scene.</summary>
        static void Send(MonoBehaviour b, string message, object argument = null)
        {
            if (b.Gone || !b.gameObject.InScene) return;
            var key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { argument });
        }

        static void DestroyNow(Object obj)
        {
            if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var o = (GameObject)obj;
            foreach (var child in o.transform.children.ToList()) DestroyNow(child.gameObject);
            o.transform.SetParent(null);
            o.destroyed = true;
            objects.Remove(o);
        }
    }
}
