// Stand-in for Unity's audio mixer, UI and scene loading; the start registers each scene's builder.

namespace UnityEngine.Audio
{
    public class AudioMixer
    {
        internal readonly Dictionary<string, float> values = new();

        public void SetFloat(string name, float value) => values[name] = value;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component { public Color color; }
    public class Slider : Component { public float value; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> scenes = new();
        static string pending;

        public static void LoadScene(string name) => pending = name;

        // At the end of a frame: drops what DontDestroyOnLoad doesn't keep, builds, then wakes.
        public static void LoadPending()
        {
            if (pending == null)
                return;
            foreach (var o in GameObject.all.Where(o => !o.kept).ToArray())
                o.Send("OnDestroy");
            GameObject.all.RemoveAll(o => !o.kept);
            int built = GameObject.all.Count;
            scenes[pending]();
            pending = null;
            foreach (var o in GameObject.all.Skip(built).Where(o => o.activeSelf).ToArray())
                o.Send("Awake");
        }
    }
}

namespace UnityEngine.Events { }
namespace UnityEngine.EventSystems { }
namespace UnityEngine.InputSystem.UI { }
namespace UnityEngine.InputSystem.Utilities { }
