// Stand-in for UnityEngine.SceneManagement: a build list of scene names that the host sets; a load
// takes effect at the end of the frame, destroys every object not kept by DontDestroyOnLoad and
// raises sceneLoaded, where the host builds the scene's objects.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        public static string[] buildList = new string[0];
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        static Scene _active;
        static int _pending = -1;

        public static Scene GetActiveScene()
        {
            return _active;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            _pending = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            _pending = System.Array.IndexOf(buildList, sceneName);
        }

        internal static void FinishLoad()
        {
            if (_pending < 0)
            {
                return;
            }
            foreach (GameObject go in Engine._scene.ToArray())
            {
                if (go.transform.parent == null && !go._keepOnLoad)
                {
                    Object.Destroy(go);
                }
            }
            _active = new Scene { buildIndex = _pending, name = _pending < buildList.Length ? buildList[_pending] : "" };
            _pending = -1;
            Engine.FlushDestroys();
            sceneLoaded?.Invoke(_active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            _active = new Scene { buildIndex = 0, name = buildList.Length > 0 ? buildList[0] : "" };
            _pending = -1;
        }
    }
}
