// Stand-in for the Unity engine: loading a scene of the build by its index.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>The scenes of the build, by index: each builds its objects in code, as Unity would load them.</summary>
        internal static Action[] ScenesInBuild;
        static Scene _activeScene;

        public static Scene GetActiveScene()
        {
            return _activeScene;
        }

        /// <summary>Builds the scene afresh in place of the old one, then wakes every behaviour in it.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            GameObject.InPlay.Clear();
            _activeScene.buildIndex = sceneBuildIndex;
            ScenesInBuild[sceneBuildIndex]();
            foreach (var gameObject in GameObject.InPlay.ToList())
            {
                gameObject.SendMessage("Awake", null);
            }
        }
    }
}
