// Stand-in for the Unity engine, not the engine: time, log, cursor, quit, scene loading, GUI boxes,
// sound and animator. What would reach the screen or the speakers is recorded for the host instead.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime = 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.Error.WriteLine(message);

        /// <summary>Draws nothing.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        /// <summary>Host: set once the program asked to quit.</summary>
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }

    public static class GUI
    {
        /// <summary>Host: the texts of the boxes drawn in the last frame.</summary>
        public static readonly List<string> boxes = new List<string>();

        public static void Box(Rect position, string text) => boxes.Add(text);
    }

    /// <summary>A named placeholder; there is no sound.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Component
    {
        /// <summary>Host: the names of the clips played since it last emptied the list.</summary>
        public static readonly List<string> played = new List<string>();
        float level = 1;

        public float volume { get => level; set => level = Mathf.Clamp(value, 0, 1); }

        public void PlayOneShot(AudioClip clip) => played.Add(clip.name);
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;

        public void SetBool(string name, bool value) => bools[name] = value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Host: the scene asked for, loaded by the host after the frame.</summary>
        public static string requested;

        public static void LoadScene(string sceneName) => requested = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Scrollbar : Component
    {
        float value;

        public float size { get => value; set => this.value = Mathf.Clamp(value, 0, 1); }
    }
}

namespace UnityEngine.AI
{
    /// <summary>There is no navigation mesh: the engine moves the object straight toward the destination.</summary>
    public class NavMeshAgent : Component
    {
        public float speed;
        Vector3 target;
        internal bool hasDestination;

        public Vector3 destination
        {
            get => target;
            set
            {
                target = value;
                hasDestination = true;
            }
        }
    }
}
