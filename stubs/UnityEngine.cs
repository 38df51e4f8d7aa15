// Stand-in for the Unity engine: only what src/ and the start call.
using System.Collections;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// This is true for any non-null reference, even after Destroy, unlike Unity, which also gives
    /// false for destroyed objects.
    /// </summary>
    public static implicit operator bool(Object exists) => exists != null;
    /// <summary>
    /// The object leaves the list at once and gets no OnDestroy, unlike Unity, which destroys later
    /// in the frame, and a component argument throws here.
    /// </summary>
    public static void Destroy(Object obj) => GameObject.all.Remove((GameObject)obj);
    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    public static T FindObjectOfType<T>() where T : Object => Active<T>().FirstOrDefault();

    internal static T[] Active<T>() =>
        GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToArray();

    // The copy plays even when its prefab is kept inactive.
    public static GameObject Instantiate(GameObject original, Vector2 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name);
        copy.transform.position = position;
        // New components keep their default field values, unlike Unity, which copies the
        // original's values.
        foreach (var component in original.components)
            copy.AddComponent(component.GetType());
        copy.Send("Awake");
        return copy;
    }
}

public class GameObject : Object
{
    internal static readonly List<GameObject> all = new();
    internal readonly List<Component> components = new();
    internal bool kept;
    public string name;
    public bool activeSelf = true;
    public readonly Transform transform = new();

    public GameObject(string name)
    {
        this.name = name;
        all.Add(this);
    }

    public static GameObject Find(string name) => all.FirstOrDefault(o => o.activeSelf && o.name == name);
    /// <summary>
    /// This only sets the flag, so unlike Unity, an object created inactive gets no Awake when
    /// first activated.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    internal Component AddComponent(Type type)
    {
        foreach (var required in type.GetCustomAttributes<RequireComponent>())
            if (!components.Any(required.type.IsInstanceOfType))
                AddComponent(required.type);
        var component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        // No Awake is sent here, unlike Unity, which calls it as a component is added to an active
        // object.
        components.Add(component);
        return component;
    }

    // As in Unity, an exception in a script is logged and play goes on.
    internal void Send(string message, params object[] args)
    {
        foreach (var component in components.ToArray())
            if (component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) is { } method)
                Engine.Call(() => method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null));
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
}

public class Transform { public Vector2 position; }

public class MonoBehaviour : Component
{
    readonly Dictionary<IEnumerator, float> routines = new();

    // Runs to its first yield now, then resumes once its wait has passed in scaled time.
    public void StartCoroutine(IEnumerator routine)
    {
        var more = false;
        Engine.Call(() => more = routine.MoveNext());
        if (more)
            routines[routine] = (routine.Current as WaitForSeconds)?.seconds ?? 0;
        else
            routines.Remove(routine);
    }

    /// <summary>
    /// Coroutines of an inactive object pause and go on once it is active again, unlike Unity,
    /// which stops them.
    /// </summary>
    internal void Resume()
    {
        foreach (var routine in routines.Keys.ToArray())
            if ((routines[routine] -= Time.deltaTime) < 1e-4f)
                StartCoroutine(routine);
    }
}

public record WaitForSeconds(float seconds);

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute
{
    public readonly Type type;
    public RequireComponent(Type type) => this.type = type;
}

public class SerializeField : Attribute { }
public class HideInInspector : Attribute { }
public class AudioListener : Component { }
public class Rigidbody : Component { }
public class Collider : Component { }

public class CharacterController : Collider
{
    readonly HashSet<Collider> touching = new();

    // Tells each collider that it starts or stops touching (within one unit).
    public void Move(Vector2 motion)
    {
        var at = transform.position += motion;
        foreach (var other in Active<Collider>())
        {
            float dx = other.transform.position.x - at.x, dy = other.transform.position.y - at.y;
            bool near = other != this && dx * dx + dy * dy < 1;
            if (near && touching.Add(other))
                other.gameObject.Send("OnTriggerEnter", this);
            else if (!near && touching.Remove(other))
                other.gameObject.Send("OnTriggerExit", this);
        }
    }
}

public class MeshRenderer : Component
{
    public Material material { get; } = new();
}

public class Material
{
    internal readonly Dictionary<string, object> values = new();
    public void SetVector(string name, Vector4 value) => values[name] = value;
    public void SetFloat(string name, float value) => values[name] = value;
}

public static class Shader
{
    internal static readonly Dictionary<string, float> globals = new();
    public static void SetGlobalFloat(string name, float value) => globals[name] = value;
}

public static class Time { public static float timeScale = 1, deltaTime; }

public static class Application { public static void Quit() => Environment.Exit(0); }

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.WriteLine("Error: " + message);
}

public static class Mathf
{
    public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

    // A critically damped spring, stepped by Time.deltaTime.
    public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed)
    {
        float omega = 2f / smoothTime, pull = omega * omega * (target - current) - 2f * omega * currentVelocity;
        currentVelocity = Math.Clamp(currentVelocity + pull * Time.deltaTime, -maxSpeed, maxSpeed);
        return current + currentVelocity * Time.deltaTime;
    }
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    public static Vector2 up => new(0, 1);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    /// <summary>
    /// This prints as 1,0.5, unlike Unity's (1.00, 0.50).
    /// </summary>
    public override string ToString() => $"{x:0.##},{y:0.##}";

    public static Vector2 SmoothDamp(Vector2 current, Vector2 target, ref Vector2 currentVelocity, float smoothTime, float maxSpeed) =>
        new(Mathf.SmoothDamp(current.x, target.x, ref currentVelocity.x, smoothTime, maxSpeed),
            Mathf.SmoothDamp(current.y, target.y, ref currentVelocity.y, smoothTime, maxSpeed));

    public static float SignedAngle(Vector2 from, Vector2 to) =>
        MathF.Atan2(from.x * to.y - from.y * to.x, from.x * to.x + from.y * to.y) * 180f / MathF.PI;
}

public record struct Vector4(float x, float y)
{
    public override string ToString() => $"{x:0.##},{y:0.##}";
}

public struct Quaternion { public static Quaternion identity => default; }

public record struct Color(float r, float g, float b, float a)
{
    public static Color operator +(Color x, Color y) => new(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
}

// The player loop, not a Unity API.
public static class Engine
{
    public static void Frame(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        foreach (var o in GameObject.all.Where(o => o.activeSelf).ToArray())
            o.Send("Update");
        foreach (var behaviour in Object.Active<MonoBehaviour>())
            behaviour.Resume();
        SceneManager.LoadPending();
    }

    internal static void Call(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            Debug.LogError($"{e.GetType().Name}: {e.Message}");
        }
    }
}
