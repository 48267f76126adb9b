// Stand-in for Unity's scene manager (namespace UnityEngine.SceneManagement): the scene asked for
// is loaded by the engine stand-in after the current frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
