// Stand-in for the Unity engine: the player loop that a host drives frame by frame, and scene
// loading through the builders that the host registers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<(MonoBehaviour target, string method, double at)> invokes = new();
        internal static bool loading;
        internal static double now;
        private static double fixedTime;

        /// <summary>Every object of the current scene, shown or hidden.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>
        /// One frame: the fixed steps that scaled time allows (moving each Rigidbody2D), Update, due
        /// Invokes, Animator time, LateUpdate, then the removal of destroyed objects.
        /// </summary>
        public static void RunFrame(float seconds)
        {
            fixedTime += seconds * Time.timeScale;
            Time.deltaTime = Time.fixedDeltaTime;
            while (fixedTime >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTime -= Time.fixedDeltaTime;
                Send("FixedUpdate");
                foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
                {
                    body.transform.position += (Vector3)(body.velocity * Time.fixedDeltaTime);
                }
            }
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            Send("Update");
            foreach (var due in invokes.Where(i => i.at <= now).OrderBy(i => i.at).ToList())
            {
                invokes.Remove(due);
                if (!due.target.gameObject.destroyed)
                {
                    due.target.Call(due.method);
                }
            }
            foreach (var animator in Object.FindObjectsOfType<Animator>())
            {
                animator.time += Time.deltaTime;
            }
            Send("LateUpdate");
            Input.EndFrame();
            objects.RemoveAll(g => g.destroyed);
        }

        /// <summary>Start once before a component's first step, then the message, on shown objects only.</summary>
        private static void Send(string message)
        {
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
            }
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Call(message);
                }
            }
        }

        /// <summary>Awake, once, for each component of a shown object and its children; held back while a scene is built.</summary>
        internal static void Wake(GameObject obj)
        {
            if (loading || !obj.activeInHierarchy)
            {
                return;
            }
            foreach (var component in obj.components.Where(c => !c.awoken).ToList())
            {
                component.awoken = true;
                component.Call("Awake");
            }
            foreach (var child in obj.transform.children.ToList())
            {
                Wake(child.gameObject);
            }
        }

        internal static void Load(Action build)
        {
            foreach (var obj in objects)
            {
                obj.destroyed = true;
            }
            objects.Clear();
            invokes.Clear();
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (var obj in objects.ToList())
            {
                Wake(obj);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static readonly Dictionary<int, Action> builders = new();

        /// <summary>The builder makes the objects of the scene with that build index.</summary>
        public static void Register(int sceneBuildIndex, Action build)
        {
            builders[sceneBuildIndex] = build;
        }

        /// <summary>The current scene's objects go and the registered scene is built; Awake runs once it is whole.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.Load(builders[sceneBuildIndex]);
        }
    }
}
