// A stand-in for the Unity engine, which is not on these machines: not Unity, only the members
// that src/ calls, doing their work, and PlayerLoop, through which a host (example/, tests/)
// runs frames of a scene that it builds in code.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // The object leaves the scene: no more Update or OnGUI, and its coroutines stop.
        public static void Destroy(Object obj)
        {
            PlayerLoop.scene.Remove(obj as GameObject);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            PlayerLoop.scene.Add(this);
        }

        public static GameObject Find(string name) => PlayerLoop.scene.FirstOrDefault(g => g.name == name);

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        // Calls the method, public or private, on each enabled script on this object.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var script in components.OfType<MonoBehaviour>().Where(s => s.enabled).ToArray())
            {
                script.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Collider : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        readonly List<(IEnumerator routine, double due)> routines = new List<(IEnumerator, double)>();

        internal void Call(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }

        // Runs the routine to its first yield at once; the player loop resumes it when it is due.
        public void StartCoroutine(IEnumerator routine) => Resume(routine);

        void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((routine, PlayerLoop.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        internal void RunDueCoroutines()
        {
            foreach (var due in routines.Where(r => r.due <= PlayerLoop.time).ToArray())
            {
                routines.Remove(due);
                Resume(due.routine);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public class Texture : Object { }

    public class GUIStyle
    {
        public static readonly GUIStyle none = new GUIStyle();
    }

    public record struct Rect(float x, float y, float width, float height)
    {
        public bool Contains(float px, float py) => px >= x && px < x + width && py >= y && py < y + height;
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 600;
    }

    public static class GUI
    {
        // What was drawn in this frame, so that a host can show the screen.
        public static readonly List<(Texture image, Rect position)> drawn = new List<(Texture, Rect)>();
        internal static (float x, float y)? tap;

        // True when the host's tap of this frame lies inside position.
        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            drawn.Add((image, position));
            return tap is { } t && position.Contains(t.x, t.y);
        }

        public static void DrawTexture(Rect position, Texture image) => drawn.Add((image, position));
    }

    // Kept in a plain text file of key=value lines at path; a missing key reads 0.
    public static class PlayerPrefs
    {
        public static string path = "playerprefs.txt";
        static string loadedFrom;
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values()
        {
            if (loadedFrom != path)
            {
                loadedFrom = path;
                values = File.Exists(path)
                    ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
            return values;
        }

        public static int GetInt(string key) => Values().GetValueOrDefault(key);

        public static void SetInt(string key, int value) => Values()[key] = value;

        public static void Save() => File.WriteAllLines(path, Values().Select(v => v.Key + "=" + v.Value));
    }

    public static class Application
    {
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
    }

    // What the Unity player does each frame, for a host.
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        // Game time: the seconds of all frames, each scaled by Time.timeScale.
        internal static double time;

        // Empties the scene and starts game time again, at a time scale of 1.
        public static void NewScene()
        {
            scene.Clear();
            time = 0;
            Time.timeScale = 1;
        }

        // A frame of dt seconds, with a tap at screen point tap where one is given: Start once on
        // each script before its first Update, Update on the enabled scripts of active objects,
        // the coroutines that are due, then OnGUI.
        public static void Frame(float dt, (float x, float y)? tap = null)
        {
            time += dt * Time.timeScale;
            GUI.drawn.Clear();
            GUI.tap = tap;
            foreach (var script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (var script in Scripts()) script.Call("Update");
            foreach (var script in Scripts()) script.RunDueCoroutines();
            foreach (var script in Scripts()) script.Call("OnGUI");
        }

        static MonoBehaviour[] Scripts() =>
            scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToArray();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The build index of the scene loaded last; scenes are not written, so none is built.
        public static int loaded = -1;

        public static void LoadScene(int sceneBuildIndex)
        {
            loaded = sceneBuildIndex;
            System.Console.WriteLine("scene loaded: " + sceneBuildIndex);
        }
    }
}
