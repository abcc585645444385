// Stand-in for Unity's UI, SceneManagement and Events modules: plain holders of what the game's scripts set and read.
// Scenes are not written, so a load only changes the active build index and prints it.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public Font font;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static int active;

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = active };
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            active = sceneBuildIndex;
            Debug.Log("LoadScene " + sceneBuildIndex);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
