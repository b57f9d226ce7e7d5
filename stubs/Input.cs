// Stand-in for the game engine's input module; the device is the start's typed lines.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem;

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

    // The device: performs every enabled action at Map/Action, with no value, a float or a Vector2.
    public static void Perform(string Path, object Value) { Enabled(Path).ForEach(Action => Action.performed?.Invoke(new CallbackContext { Value = Value })); }
    public static void Cancel(string Path) { Enabled(Path).ForEach(Action => Action.canceled?.Invoke(new CallbackContext())); }
    static List<InputAction> Enabled(string Path) => InputActionMap.All.Where(Map => Map.Enabled).SelectMany(Map => Map.Actions).Where(Action => Action.Map.name + "/" + Action.name == Path).ToList();
}

public class InputActionMap
{
    internal static List<InputActionMap> All = new List<InputActionMap>();
    internal List<InputAction> Actions = new List<InputAction>();
    internal bool Enabled;
    public string name;
    public InputActionMap(string Name) { name = Name; All.Add(this); }
    public InputAction AddAction(string Name)
    {
        InputAction Added = new InputAction { name = Name, Map = this };
        Actions.Add(Added);
        return Added;
    }
    public void Enable() { Enabled = true; }
    public void Disable() { Enabled = false; }
}
