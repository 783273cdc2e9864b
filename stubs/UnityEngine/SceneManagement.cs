// Stand-in for Unity's SceneManager: a load removes the objects that are not kept and builds the
// named scene through the builder that the start registered. A load asked for during a frame
// happens at the end of that frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { Engine.LoadScene(sceneName); return new AsyncOperation(); }
    }
}

namespace UnityEngine
{
    public class AsyncOperation { }
}
