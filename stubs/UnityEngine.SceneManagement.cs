// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): a scene asked for during a frame
// replaces the loaded one at the end of that frame (see Engine).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The build settings: the scenes in build order, each with the code that builds it, supplied by the start.</summary>
        public static (string name, System.Action build)[] scenesInBuild;

        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
        public static void LoadSceneAsync(string sceneName) => LoadScene(sceneName);
    }
}
