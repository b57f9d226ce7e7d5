// Stand-in for the game engine's scene manager, UI and text modules.
using System;

namespace UnityEngine.SceneManagement
{
    public class Scene
    {
        public string name;
        public int buildIndex;
    }

    // The start sets the build order and the loader that builds a scene's objects; a load takes
    // effect at the next frame.
    public static class SceneManager
    {
        public static string[] BuildOrder;
        public static Action<string> Loader;
        internal static Scene Active = new Scene(), Pending;
        public static Scene GetActiveScene() => Active;
        public static void LoadScene(string Name) { LoadScene(Array.IndexOf(BuildOrder, Name)); }
        public static void LoadScene(int Index) { Pending = new Scene { name = BuildOrder[Index], buildIndex = Index }; }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour { }

    // Raises onValueChanged when the value changes.
    public class Slider : Behaviour
    {
        float Value;
        public Action<float> onValueChanged;
        public float value
        {
            get => Value;
            set
            {
                if (Value == value)
                    return;
                Value = value;
                onValueChanged?.Invoke(value);
            }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour { public string text; }
}
