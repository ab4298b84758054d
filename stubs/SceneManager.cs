// Stand-in for the Unity engine's UnityEngine.SceneManagement: scenes are numbered, and the host
// builds a scene's objects when sceneLoaded is raised.
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public int buildIndex;
        public int handle;
    }

    public static class SceneManager
    {
        private static int activeIndex;
        private static int pendingIndex = -1;
        // Each load of a scene gets a handle of its own, never reused, as in Unity.
        private static int loads;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = activeIndex, handle = loads };
        }

        /// <summary>
        /// At the end of the frame every object of the current scene is destroyed and the scene
        /// at buildIndex is loaded.
        /// </summary>
        public static void LoadScene(int buildIndex)
        {
            pendingIndex = buildIndex;
        }

        internal static void LoadPending()
        {
            if (pendingIndex < 0)
            {
                return;
            }
            activeIndex = pendingIndex;
            pendingIndex = -1;
            loads++;
            Engine.Clear();
            Debug.Log("scene " + activeIndex);
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            activeIndex = 0;
            pendingIndex = -1;
            sceneLoaded = null;
        }
    }
}
