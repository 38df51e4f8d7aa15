// Stand-in for Unity's Input System; the start sets the keys held each frame.

namespace UnityEngine.InputSystem;

public static class Keyboard
{
    internal static HashSet<string> held = new(), pressed = new();

    public static void Hold(IEnumerable<string> keys)
    {
        pressed = keys.Except(held).ToHashSet();
        held = keys.ToHashSet();
    }
}

public class InputAction
{
    public struct CallbackContext { }
    static readonly Vector2[] directions = { new(0, 1), new(0, -1), new(-1, 0), new(1, 0) };
    public string[] keys;
    public Action<CallbackContext> started;

    /// <summary>
    /// Unlike Unity, each held key adds a fixed direction by its index: up, down, left, right.
    /// </summary>
    public T ReadValue<T>() where T : struct =>
        (T)(object)keys.Select((key, i) => Keyboard.held.Contains(key) ? directions[i] : default).Aggregate((a, b) => a + b);
}

public class PlayerInput : MonoBehaviour
{
    public Dictionary<string, InputAction> actions;
    public string currentControlScheme;

    void Update()
    {
        foreach (var action in actions.Values)
            if (action.keys.Any(Keyboard.pressed.Contains))
                action.started?.Invoke(default);
    }
}
