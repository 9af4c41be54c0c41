// Stand-in for the Unity engine: scenes in build order, loaded at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };

        public static Scene GetSceneByName(string name) => new Scene { buildIndex = Engine.scenes.FindIndex(s => s.name == name) };

        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;

        public static void LoadScene(string sceneName) => LoadScene(GetSceneByName(sceneName).buildIndex);
    }
}
