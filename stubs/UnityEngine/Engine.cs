// The Unity player's own part, which no line of the game calls but a host must have: scenes
// registered by name and built when loaded, and a frame loop that sends Awake, Start and Update to
// live behaviours and steps their coroutines. Plain stand-in for the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly Dictionary<string, Action> _sceneBuilders = new Dictionary<string, Action>();
        private static readonly List<Scene> _scenes = new List<Scene>();
        private static readonly List<(MonoBehaviour owner, IEnumerator routine)> _coroutines = new List<(MonoBehaviour, IEnumerator)>();
        private static readonly List<(string name, LoadSceneMode mode, AsyncOperation operation)> _pendingLoads = new List<(string, LoadSceneMode, AsyncOperation)>();
        private static Scene _building;
        internal static Scene activeScene;
        internal static Scene dontDestroyScene;
        internal static int loading;

        static Engine()
        {
            Reset();
        }

        /// <summary>
        /// Starts over as a freshly started player: no scenes but an empty one, no time, no prefs.
        /// </summary>
        public static void Reset()
        {
            foreach (Scene scene in _scenes)
            {
                scene.isLoaded = false;
            }
            _scenes.Clear();
            _coroutines.Clear();
            _pendingLoads.Clear();
            activeScene = AddScene("Untitled");
            dontDestroyScene = AddScene("DontDestroyOnLoad");
            Time.time = 0;
            Application.targetFrameRate = -1;
            PlayerPrefs.DeleteAll();
        }

        public static void RegisterScene(string name, Action build)
        {
            _sceneBuilders[name] = build;
        }

        public static Scene LoadScene(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (Scene old in _scenes.Where(scene => scene != dontDestroyScene).ToArray())
                {
                    UnloadScene(old);
                }
            }
            Scene loaded = AddScene(name);
            if (mode == LoadSceneMode.Single)
            {
                activeScene = loaded;
            }
            _building = loaded;
            loading++;
            _sceneBuilders[name]();
            loading--;
            _building = null;
            AwakePending();
            return loaded;
        }

        /// <summary>
        /// The scene loads at the start of the next frame.
        /// </summary>
        internal static AsyncOperation QueueLoad(string name, LoadSceneMode mode)
        {
            var operation = new AsyncOperation();
            _pendingLoads.Add((name, mode, operation));
            return operation;
        }

        internal static void UnloadScene(Scene scene)
        {
            scene.isLoaded = false;
            _scenes.Remove(scene);
        }

        internal static IEnumerable<Scene> Scenes => _scenes;

        internal static Scene SceneForNewObjects => _building ?? activeScene;

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return _scenes.ToArray().SelectMany(scene => scene.objects.ToArray()).Where(go => go.activeInHierarchy);
        }

        private static MonoBehaviour[] LiveBehaviours()
        {
            return LiveObjects().SelectMany(go => go.components.OfType<MonoBehaviour>().ToArray()).ToArray();
        }

        internal static void AwakePending()
        {
            foreach (MonoBehaviour behaviour in LiveBehaviours().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
        }

        /// <summary>
        /// Frames a second: Application.targetFrameRate, 60 when unset.
        /// </summary>
        public static int FrameRate => Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;

        /// <summary>
        /// One frame at FrameRate: pending scene loads, Start for behaviours that have not started,
        /// Update for all live ones, then their coroutines.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = 1f / FrameRate;
            Time.time += Time.deltaTime;

            foreach (var load in _pendingLoads.ToArray())
            {
                _pendingLoads.Remove(load);
                LoadScene(load.name, load.mode);
                load.operation.isDone = true;
            }

            MonoBehaviour[] live = LiveBehaviours();
            foreach (MonoBehaviour behaviour in live.Where(b => b.awoken && !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in live.Where(b => b.started && b.gameObject.IsLive))
            {
                Send(behaviour, "Update");
            }
            foreach (var coroutine in _coroutines.ToArray())
            {
                if (!coroutine.owner.gameObject.IsLive || !coroutine.routine.MoveNext())
                {
                    _coroutines.Remove(coroutine);
                }
            }
        }

        /// <summary>
        /// The device sends the app to the background (true) or brings it back (false).
        /// </summary>
        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour behaviour in LiveBehaviours())
            {
                Send(behaviour, "OnApplicationPause", paused);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                _coroutines.Add((owner, routine));
            }
        }

        /// <summary>
        /// Calls the behaviour's method of that name, if it has one; an exception in it is logged
        /// and the frame goes on, as in the engine.
        /// </summary>
        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            Type[] argumentTypes = args.Select(arg => arg.GetType()).ToArray();
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, argumentTypes, null);
                if (method == null)
                {
                    continue;
                }
                try
                {
                    method.Invoke(behaviour, args);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogError(e.InnerException);
                }
                return;
            }
        }

        private static Scene AddScene(string name)
        {
            var scene = new Scene(name);
            _scenes.Add(scene);
            return scene;
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }

        public float progress => isDone ? 1 : 0;
    }
}
