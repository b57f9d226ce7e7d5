// Stand-in for the game engine's scene manager, UI, text and input modules.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public class Scene
    {
        public string name;
        public int buildIndex;
    }

    /// <summary>
    /// The start sets the build order and the loader that builds a scene's objects; a load takes
    /// effect at the next frame.
    /// </summary>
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
    public class Button : Behaviour
    {
    }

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
        internal override string Describe() => " value=" + Value;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public struct CallbackContext
        {
            internal object Value;
            public T ReadValue<T>() => (T)Value;
        }
        public string name;
        internal InputActionMap Map;
        public event Action<CallbackContext> performed, canceled;

        /// <summary>
        /// The device: performs every enabled action at Map/Action, with no value, a float or a Vector2.
        /// </summary>
        public static void Perform(string Path, object Value)
        {
            foreach (InputAction Action in Enabled(Path))
                Action.performed?.Invoke(new CallbackContext { Value = Value });
        }
        public static void Cancel(string Path)
        {
            foreach (InputAction Action in Enabled(Path))
                Action.canceled?.Invoke(new CallbackContext());
        }
        static List<InputAction> Enabled(string Path) => InputActionMap.All.Where(Map => Map.Enabled).SelectMany(Map => Map.Actions).Where(Action => Action.Map.name + "/" + Action.name == Path).ToList();
    }

    public class InputActionMap
    {
        internal static List<InputActionMap> All = new List<InputActionMap>();
        internal List<InputAction> Actions = new List<InputAction>();
        internal bool Enabled;
        public string name;

        public InputActionMap(string Name)
        {
            name = Name;
            All.Add(this);
        }
        public InputAction AddAction(string Name)
        {
            InputAction Added = new InputAction { name = Name, Map = this };
            Actions.Add(Added);
            return Added;
        }
        public void Enable() { Enabled = true; }
        public void Disable() { Enabled = false; }
    }
}
