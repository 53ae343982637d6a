// Stand-in for UnityEngine.SceneManagement: LoadScene swaps the scene built from assets/scenes/<name>.json at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly string[] buildScenes = { "00 MainMenu", "01 GamePlay" };
        static Scene active;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static void LoadScene(int sceneBuildIndex) => LoadScene(buildScenes[sceneBuildIndex]);

        internal static void SetActive(string sceneName) =>
            active = new Scene { name = sceneName };

        internal static void Reset() => active = default;
    }
}
