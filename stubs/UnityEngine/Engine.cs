// A stand-in for Unity's player loop, not part of Unity's API: the host registers a builder for each
// scene, and RunFrame runs one frame in Unity's order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string requestedScene;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<KeyValuePair<GameObject, double>> doomed = new List<KeyValuePair<GameObject, double>>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static double time;

        public static event Action<string> sceneLoaded;

        public static string sceneName { get; private set; }

        /// <summary>
        /// The objects of the current scene.
        /// </summary>
        public static IReadOnlyList<GameObject> sceneObjects
        {
            get { return objects; }
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
        }

        public static void RegisterScene(string name, Action build)
        {
            builders[name] = build;
        }

        /// <summary>
        /// Takes an object and its children out of the scene: a destroyed object, or a prefab that
        /// scripts only instantiate, which neither updates nor collides.
        /// </summary>
        public static void TakeOut(GameObject gameObject)
        {
            objects.Remove(gameObject);
            gameObject.transform.children.ForEach(child => TakeOut(child.gameObject));
        }

        /// <summary>
        /// Destroys every object of the scene and builds the scene of that name.
        /// </summary>
        public static void LoadScene(string name)
        {
            objects.Clear();
            routines.Clear();
            doomed.Clear();
            contacts.Clear();
            requestedScene = null;
            sceneName = name;
            builders[name]();
            sceneLoaded?.Invoke(name);
        }

        public static void RunFrame(float seconds)
        {
            time += seconds;
            Time.deltaTime = seconds;
            Input.NextFrame();
            foreach (MonoBehaviour behaviour in Behaviours<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            Contacts();
            foreach (MonoBehaviour behaviour in Behaviours<MonoBehaviour>().Where(b => b.started))
            {
                Call(behaviour, "Update");
            }
            foreach (Routine routine in routines.Where(r => r.resumeAt <= time).ToList())
            {
                routines.Remove(routine);
                Resume(routine);
            }
            GUI.labels.Clear();
            foreach (MonoBehaviour behaviour in Behaviours<MonoBehaviour>())
            {
                Call(behaviour, "OnGUI");
            }
            foreach (KeyValuePair<GameObject, double> due in doomed.Where(d => d.Value <= time).ToList())
            {
                doomed.Remove(due);
                TakeOut(due.Key);
            }
            if (requestedScene != null)
            {
                LoadScene(requestedScene);
            }
        }

        internal static void Destroy(GameObject gameObject, float seconds)
        {
            doomed.Add(new KeyValuePair<GameObject, double>(gameObject, time + seconds));
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Resume(new Routine { owner = owner, body = body });
        }

        static void Resume(Routine routine)
        {
            if (objects.Contains(routine.owner.gameObject) && routine.body.MoveNext())
            {
                routine.resumeAt = time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
                routines.Add(routine);
            }
        }

        /// <summary>
        /// The enabled behaviours of this type on the active objects of the scene.
        /// </summary>
        static List<T> Behaviours<T>() where T : Behaviour
        {
            return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).Where(b => b.enabled).ToList();
        }

        /// <summary>
        /// Where the circles of two active colliders begin to overlap, OnTriggerEnter2D of each
        /// script on either object, once per contact.
        /// </summary>
        static void Contacts()
        {
            List<Collider2D> colliders = Behaviours<Collider2D>();
            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i];
                    Collider2D b = colliders[j];
                    if (Vector2.Distance(a.transform.position, b.transform.position) < a.radius * a.transform.localScale.x + b.radius * b.transform.localScale.x)
                    {
                        touching.Add((a, b));
                    }
                }
            }
            foreach ((Collider2D a, Collider2D b) in touching.Except(contacts))
            {
                a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => Call(s, "OnTriggerEnter2D", b));
                b.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => Call(s, "OnTriggerEnter2D", a));
            }
            contacts = touching;
        }

        /// <summary>
        /// As in Unity, an exception in a script is logged and the frame goes on.
        /// </summary>
        static void Call(MonoBehaviour behaviour, string method, params object[] arguments)
        {
            try
            {
                behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, arguments);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }
}
