// Stands in for Unity's engine: the host's side, which loads the build scenes and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static float time;
        public static bool quitRequested;
        // The build scenes in order, each a name and the method that builds it.
        public static readonly List<(string name, Action build)> buildScenes = new List<(string, Action)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static string activeScene;
        internal static string pendingScene;

        // Every object of the scene goes and the named scene is built.
        public static void Load(string sceneName)
        {
            var scene = buildScenes.FirstOrDefault(s => s.name == sceneName);
            if (scene.build == null)
            {
                Console.Error.WriteLine("Scene '" + sceneName + "' is not in the build scenes");
                return;
            }
            objects.Clear();
            activeScene = sceneName;
            scene.build();
        }

        public static void Press(string buttonName)
        {
            Input.buttonsDown.Add(buttonName);
            Frame();
        }

        public static void Run(float seconds)
        {
            for (int frame = 0; frame < Math.Round(seconds / Time.deltaTime); frame++)
            {
                Frame();
            }
        }

        /// <summary>
        /// Only Start, FixedUpdate and Update reach scripts here, with exactly one FixedUpdate per
        /// frame; Unity also sends Awake, OnEnable, LateUpdate and others, and runs FixedUpdate on
        /// its own fixed step, zero or more times a frame.
        /// </summary>
        public static void Frame()
        {
            time += Time.deltaTime;
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            Broadcast("FixedUpdate");
            Physics2D.Step();
            Broadcast("Update");
            foreach (var behaviour in Behaviours())
            {
                // Coroutines of an inactive object stay queued and resume once it is switched back
                // on, whereas Unity stops them when the object is deactivated.
                if (behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.ResumeDue();
                }
            }

            Input.buttonsDown.Clear();
            objects.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            if (pendingScene != null)
            {
                var sceneName = pendingScene;
                pendingScene = null;
                Load(sceneName);
            }
        }

        // Messages reach the scripts' private methods by name.
        internal static object Send(MonoBehaviour behaviour, string message, object argument = null)
        {
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                return null;
            }
            return method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { argument });
        }

        internal static void SendToObject(GameObject target, string message, object argument)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToList())
            {
                if (target.activeInHierarchy)
                {
                    Send(behaviour, message, argument);
                }
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        private static void Broadcast(string message)
        {
            foreach (var behaviour in Behaviours())
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, message);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => Engine.buildScenes.Count;

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.activeScene };
        }

        // Carried out at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            Engine.pendingScene = sceneName;
        }
    }
}
