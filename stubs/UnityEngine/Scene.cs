// Stand-in for the Unity engine, which these machines lack: the scene and its frame, which starts
// and updates the scripts, moves the bodies and reports contacts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Scene
    {
        public static Scene current;
        public readonly List<GameObject> objects = new();
        internal readonly List<GameObject> joining = new(), leaving = new();
        HashSet<(GameObject, GameObject)> touching = new();

        public Scene()
        {
            current = this;
            Time.time = 0;
        }

        /// <summary>Runs one frame of Time.deltaTime seconds with these keys pressed in it.</summary>
        public void Frame(params KeyCode[] keys)
        {
            Input.keys = keys;
            var live = objects.Where(o => o.activeSelf).ToList();
            var scripts = live.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var s in scripts.Where(s => !s.started))
            {
                s.started = true;
                Call(s, "Start");
            }
            foreach (var body in live.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
                body.transform.Translate(body.velocity.x * Time.deltaTime, body.velocity.y * Time.deltaTime, 0);
            Contacts(live);
            foreach (var s in scripts)
                Call(s, "Update");
            Time.time += Time.deltaTime;
            objects.RemoveAll(leaving.Contains);
            objects.AddRange(joining);
            leaving.Clear();
            joining.Clear();
        }

        /// <summary>Colliders are boxes one unit wide around their object's position.</summary>
        void Contacts(List<GameObject> live)
        {
            var boxes = live.Where(o => o.GetComponent<Collider2D>() != null).ToList();
            var now = new HashSet<(GameObject, GameObject)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Vector3 a = boxes[i].transform.position, b = boxes[j].transform.position;
                    // Any two colliders within a unit on both axes touch, with no Rigidbody2D
                    // needed and no pushing apart, unlike Unity, which reports contacts only when
                    // one of the pair has a Rigidbody2D and separates solid colliders.
                    if (Math.Abs(a.x - b.x) < 1 && Math.Abs(a.y - b.y) < 1)
                        now.Add((boxes[i], boxes[j]));
                }
            foreach (var (a, b) in now.Except(touching))
            {
                if (Trigger(a, b))
                {
                    Send(a, "OnTriggerEnter2D", b.GetComponent<Collider2D>());
                    Send(b, "OnTriggerEnter2D", a.GetComponent<Collider2D>());
                }
                else
                {
                    Send(a, "OnCollisionEnter2D", new Collision2D(b));
                    Send(b, "OnCollisionEnter2D", new Collision2D(a));
                }
            }
            foreach (var (a, b) in touching.Except(now).Where(p => Trigger(p.Item1, p.Item2) && live.Contains(p.Item1) && live.Contains(p.Item2)))
            {
                Send(a, "OnTriggerExit2D", b.GetComponent<Collider2D>());
                Send(b, "OnTriggerExit2D", a.GetComponent<Collider2D>());
            }
            touching = now;
        }

        static bool Trigger(GameObject a, GameObject b) =>
            a.GetComponent<Collider2D>().isTrigger || b.GetComponent<Collider2D>().isTrigger;

        static void Send(GameObject target, string message, object argument)
        {
            foreach (var s in target.components.OfType<MonoBehaviour>())
                Call(s, message, argument);
        }

        /// <summary>Reaches a script's method by name, private or not; what it throws is logged and the frame goes on.</summary>
        static void Call(MonoBehaviour script, string method, params object[] args)
        {
            var m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine($"{script.GetType().Name}.{method}: {e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }
    }
}
