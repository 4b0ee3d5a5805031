// Stand-in for the engine's scene management: a load happens at the end of the frame and runs the
// builder that the host registered under the scene's name.

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Engine.hasScene(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            var load = new AsyncOperation { sceneName = sceneName };
            Engine.sceneLoads.Add(load);
            return load;
        }
    }
}
