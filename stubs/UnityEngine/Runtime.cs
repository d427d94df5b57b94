// Stand-in for the Unity engine's runtime services: time, screen, input, application and scenes,
// PlayerPrefs, logging, the main camera, 2D sprites and colliders, sound and animators.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum SystemLanguage { Catalan, English, Spanish }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum KeyCode { None, Escape, Return, Space, Backspace }

    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Time
    {
        public static float deltaTime = Engine.step;
        public static float time;
    }

    public static class Screen
    {
        public static int width = 1280, height = 800;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Does nothing here, whereas Unity switches to the quality level at that index.
        /// </summary>
        public static void SetQualityLevel(int index) { }
    }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly List<KeyCode> keys = new List<KeyCode>();
        internal static Vector2 lastTouch;
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKeyUp(KeyCode key) { return keys.Contains(key); }

        internal static void Clear()
        {
            touches.Clear();
            keys.Clear();
        }
    }

    public static class Application
    {
        public static int targetFrameRate;

        // As in Unity, the level changes at the end of the frame; a name with no scene is an error.
        public static void LoadLevel(string name)
        {
            Engine.Scene(name);
            Engine.pendingLevel = name;
        }

        /// <summary>
        /// Only prints the address, whereas Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        public static void Quit() { Engine.quit = true; }
    }

    // Kept in memory, and in the file at path when the start program names one.
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        private static string _path;

        public static string path
        {
            get { return _path; }
            set
            {
                _path = value;
                values.Clear();
                if (value == null || !File.Exists(value)) return;
                foreach (string line in File.ReadAllLines(value))
                {
                    string[] parts = line.Split(new[] { '\t' }, 2);
                    if (parts.Length == 2) values[parts[0]] = parts[1];
                }
            }
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { int v; return values.ContainsKey(key) && int.TryParse(values[key], out v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.ContainsKey(key) ? values[key] : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        /// <summary>
        /// Newlines and tabs become spaces here, whereas Unity stores the string as given.
        /// </summary>
        public static void SetString(string key, string value) { Set(key, value.Replace('\n', ' ').Replace('\t', ' ')); }

        private static void Set(string key, string value)
        {
            values[key] = value;
            // Every set writes the file at once, whereas Unity writes PlayerPrefs only on Save or
            // when quitting.
            Save();
        }

        private static void Save()
        {
            if (_path != null) File.WriteAllLines(_path, values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name = "") { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip lastPlayed;
        /// <summary>
        /// No sound plays here and the clip is only recorded, whereas Unity plays it.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        public string lastTrigger;
        public void SetTrigger(string name) { lastTrigger = name; }
    }

    // Missing art: a named sprite with no pixels.
    public class Sprite : Object
    {
        public Sprite(string name = "") { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Contains(Vector2 point)
        {
            // The collider's offset and the object's rotation are ignored here, whereas Unity
            // takes both into account.
            Vector3 scale = transform.localScale;
            Vector2 centre = transform.position;
            return Math.Abs(point.x - centre.x) <= size.x * scale.x / 2 && Math.Abs(point.y - centre.y) <= size.y * scale.y / 2;
        }
    }

    public static class Physics2D
    {
        // The enabled collider under the point; of overlapping ones, the one drawn on top.
        public static Collider2D OverlapPoint(Vector2 point)
        {
            return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BoxCollider2D>())
                .Where(c => c != null && c.enabled && c.Contains(point))
                .OrderByDescending(c => c.renderer == null ? 0 : c.renderer.sortingOrder).FirstOrDefault();
        }
    }

    // An orthographic camera centred on its position; screen y grows upwards, as in Unity.
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }

        public float aspect { get { return Screen.width / (float)Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            // The orthographic flag is never read, so both mappings are always orthographic,
            // whereas Unity uses perspective when it is false.
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width, ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z);
        }
    }
}
