// Stand-in for Unity's services: time, input, screen, camera, renderers, animator, audio (no sound device),
// debug output, immediate-mode GUI, PlayerPrefs (in memory), Resources and Application.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; } = 0.02f;
        public static float realtimeSinceStartup { get; private set; }

        internal static void Advance(float seconds)
        {
            realtimeSinceStartup += seconds;
            deltaTime = seconds * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = time = realtimeSinceStartup = 0;
            timeScale = 1;
        }
    }

    public enum KeyCode { Escape, F1, F2, F3, F4 }

    public static class Input
    {
        internal static KeyCode? key;

        public static bool GetKeyDown(KeyCode code) => key == code;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = (float)Screen.width / Screen.height;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Renderer : Component
    {
        public Vector3 size = Vector3.one;

        public Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value ? 1 : 0;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.GetValueOrDefault(name);
        public bool GetBool(string name) => GetFloat(name) != 0;
        public int GetInteger(string name) => (int)GetFloat(name);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class GUI
    {
        internal static readonly List<string> shown = new List<string>();
        internal static string click;

        public static void Label(Rect position, string text) => shown.Add(text);

        public static bool Button(Rect position, string text)
        {
            shown.Add("[" + text + "]");
            bool clicked = click != null && text.StartsWith(click);
            if (clicked)
                click = null;
            return clicked;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.GetValueOrDefault(key) is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.GetValueOrDefault(key) is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = new[] { ".xml", ".txt" }.Select(e => Path.Combine(Application.dataPath, "Resources", path + e)).FirstOrDefault(File.Exists);
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) } as T;
        }
    }

    public static class Application
    {
        internal static bool quitting;

        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static void Quit() => quitting = true;
    }

    public static class LayerMask
    {
        static string[] layers;

        public static int NameToLayer(string layerName)
        {
            layers ??= File.ReadLines(Path.Combine(Application.dataPath, "ProjectSettings", "TagManager.asset"))
                .SkipWhile(l => l.Trim() != "layers:").Skip(1).TakeWhile(l => l.TrimStart().StartsWith("-"))
                .Select(l => l.Trim().TrimStart('-').Trim()).ToArray();
            return Array.IndexOf(layers, layerName);
        }
    }
}
