// Stand-in for the Unity engine: SceneManager and Scene.
namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// A loaded scene: its name and build index.
    /// </summary>
    public struct Scene
    {
        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }

        public int buildIndex { get; }
    }

    /// <summary>
    /// Scene loads requested by the game, done at the end of the frame (Engine.LoadScene).
    /// </summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = Engine.SceneName(sceneBuildIndex);

        public static Scene GetActiveScene() => Engine.activeScene;
    }
}
