// Stand-in for Unity's UI (UnityEngine.UI) and scene manager (UnityEngine.SceneManagement), with
// only what the game's scripts call. Loading a scene only records its name: there are no scene files.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour
    {
        public float value;
        public void SetValueWithoutNotify(float input) => value = input;
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        internal Scene(string name) { this.name = name; }
    }

    public static class SceneManager
    {
        internal static string active = "SampleScene";

        public static Scene GetActiveScene() => new Scene(active);
        public static void LoadScene(string sceneName) => active = sceneName;
    }
}
