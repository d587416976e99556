// Stands in for the Unity engine's player loop: the host runs frames with Step or Run.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's player loop, a frame here sends no FixedUpdate or LateUpdate, and game time
    /// moves by Time.deltaTime per frame rather than by the clock.
    /// </summary>
    public static class FrameDriver
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static readonly List<(MonoBehaviour behaviour, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static bool loading;
        internal static int frame;
        internal static double time;

        /// <summary>
        /// Set when the app exits; no frame runs after it until the host starts it again.
        /// </summary>
        public static bool Quit { get; set; }

        /// <summary>
        /// One frame: input, Start, trigger physics, Update, coroutines and Invoke, then the
        /// destroys and the scene load asked for during the frame.
        /// </summary>
        public static void Step()
        {
            if (Quit)
            {
                return;
            }
            frame++;
            time += Time.deltaTime;
            Input.NextFrame();
            foreach (var behaviour in Behaviours().Where(b => b.live && !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            Triggers();
            foreach (var behaviour in Behaviours().Where(b => b.live && b.started))
            {
                behaviour.Send("Update");
            }
            foreach (var behaviour in Behaviours())
            {
                foreach (var coroutine in behaviour.routines.ToArray())
                {
                    if (!coroutine.done && coroutine.Due)
                    {
                        coroutine.Step();
                        if (coroutine.done)
                        {
                            behaviour.routines.Remove(coroutine);
                        }
                    }
                }
            }
            foreach (var call in invokes.ToArray().Where(c => time >= c.at - 1e-6))
            {
                invokes.Remove(call);
                if (!call.behaviour.gameObject.destroyed)
                {
                    call.behaviour.Send(call.method);
                }
            }
            foreach (var gameObject in destroying.ToArray())
            {
                gameObject.DestroyNow();
            }
            destroying.Clear();
            SceneManager.LoadPending();
        }

        public static void Run(float seconds)
        {
            double end = time + seconds;
            while (time < end - 1e-6 && !Quit)
            {
                Step();
            }
        }

        static MonoBehaviour[] Behaviours()
        {
            return objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
        }

        // OnTriggerEnter goes to both sides when the boxes of two active, enabled colliders start to overlap.
        static void Triggers()
        {
            // Any two enabled colliders on different objects fire here, with no trigger flag or
            // Rigidbody, both of which Unity requires; only OnTriggerEnter is ever sent, never
            // OnTriggerStay or OnTriggerExit, and the boxes ignore rotation.
            Collider[] colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToArray();
            Bounds[] boxes = colliders.Select(c => c.bounds).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if (colliders[i].gameObject != colliders[j].gameObject && boxes[i].Intersects(boxes[j]))
                    {
                        now.Add(pair);
                        if (!touching.Contains(pair))
                        {
                            Enter(colliders[i], colliders[j]);
                            Enter(colliders[j], colliders[i]);
                        }
                    }
                }
            }
            touching = now;
        }

        static void Enter(Collider collider, Collider other)
        {
            if (!collider.enabled || !collider.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (var behaviour in collider.gameObject.components.OfType<MonoBehaviour>().Where(b => b.live).ToArray())
            {
                behaviour.Send("OnTriggerEnter", other);
            }
        }
    }
}
