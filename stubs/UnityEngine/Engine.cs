// Stand-in for the engine's static services and its player loop (UnityEngine). Whatever leaves the
// game (a page script, a URL, a scene load, a log line) is printed as one line, led by the frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Time {
        public static float timeScale = 1;
        public static int frameCount { get; internal set; }
    }

    public static class Input {
        public static bool GetMouseButtonDown(int button) {
            return button == 0 && Player.mouseDown;
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Player.Print("Debug.Log " + message);
        }
    }

    public static class Screen {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Application {
        public static int targetFrameRate;

        public static void ExternalEval(string script) {
            Player.Print("Application.ExternalEval " + script);
        }

        public static void ExternalCall(string functionName, params object[] args) {
            Player.Print("Application.ExternalCall " + functionName + "(" + string.Join(", ", args) + ")");
        }

        public static void OpenURL(string url) {
            Player.Print("Application.OpenURL " + url);
        }

        public static void LoadLevel(string name) {
            Player.Print("Application.LoadLevel " + name);
            Player.levelToLoad = name;
        }
    }

    public static class Resources {
        /// <summary>
        /// Art is bundled as Resources/PATH.png beside the program; a missing file loads as null.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance) {
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png"))) {
                return null;
            }
            return new Sprite { name = path };
        }
    }

    /// <summary>
    /// The player loop: builds a scene through the host, calls the scripts' messages by name, passes
    /// clicks and loads the next scene at the end of the frame that asked for it.
    /// </summary>
    public static class Player {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static Action<string> buildScene;

        internal static string levelToLoad;
        internal static bool mouseDown;
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        public static void Print(string line) {
            Console.WriteLine(Time.frameCount + " " + line);
        }

        public static void Start(string scene) {
            Time.frameCount = 0;
            Time.timeScale = 1;
            levelToLoad = null;
            Load(scene);
        }

        private static void Load(string scene) {
            objects.Clear();
            started.Clear();
            buildScene(scene);
            foreach (MonoBehaviour behaviour in Behaviours(objects)) {
                Send(behaviour, "Awake");
            }
        }

        /// <summary>
        /// Mouse down on the target (none for empty screen), one frame, mouse up on it, one frame.
        /// </summary>
        public static void Click(GameObject target) {
            mouseDown = true;
            SendIfActive(target, "OnMouseDown");
            Frame();
            mouseDown = false;
            SendIfActive(target, "OnMouseUp");
            SendIfActive(target, "OnMouseUpAsButton");
            Frame();
        }

        public static void Frame() {
            foreach (MonoBehaviour behaviour in Behaviours(objects)) {
                if (behaviour.gameObject.activeInHierarchy && started.Add(behaviour)) {
                    Send(behaviour, "Start");
                }
            }
            if (Time.timeScale > 0) {
                Update("FixedUpdate");
            }
            Update("Update");
            Update("LateUpdate");
            Time.frameCount++;

            if (levelToLoad != null) {
                string scene = levelToLoad;
                levelToLoad = null;
                Load(scene);
            }
        }

        private static void Update(string message) {
            foreach (MonoBehaviour behaviour in Behaviours(objects)) {
                if (behaviour.gameObject.activeInHierarchy && started.Contains(behaviour)) {
                    Send(behaviour, message);
                }
            }
        }

        private static void SendIfActive(GameObject target, string message) {
            if (target && target.activeInHierarchy) {
                foreach (MonoBehaviour behaviour in Behaviours(new[] { target })) {
                    Send(behaviour, message);
                }
            }
        }

        private static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> gameObjects) {
            return gameObjects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        private static void Send(MonoBehaviour behaviour, string message) {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (method != null) {
                method.Invoke(behaviour, null);
            }
        }
    }
}
