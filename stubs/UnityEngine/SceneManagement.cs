// Stand-in for UnityEngine.SceneManagement: scenes loaded by the Engine class from what is
// registered under their names.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public class Scene
    {
        internal readonly List<GameObject> objects = new List<GameObject>();

        internal Scene(string name)
        {
            this.name = name;
            isLoaded = true;
        }

        public string name { get; }

        public bool isLoaded { get; internal set; }

        public GameObject[] GetRootGameObjects()
        {
            return objects.Where(go => go.transform.parent == null).ToArray();
        }
    }

    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return Engine.QueueLoad(sceneName, mode);
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            Engine.UnloadScene(GetSceneByName(sceneName));
            return new AsyncOperation { isDone = true };
        }

        public static bool SetActiveScene(Scene scene)
        {
            // Always reports success, even for a scene that is not loaded, where Unity returns
            // false.
            Engine.activeScene = scene;
            return true;
        }

        public static Scene GetSceneByName(string name)
        {
            return Engine.Scenes.FirstOrDefault(scene => scene.name == name);
        }
    }
}
