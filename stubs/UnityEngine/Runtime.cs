// Stand-in for Unity's Time, Input, Screen, Camera, Application, Debug, PlayerPrefs and the
// inspector attributes. PlayerPrefs are kept in a file in Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame lasts a fixed 0.02 seconds in this stub, whereas Unity's deltaTime is the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
    }

    public static class Input
    {
        static bool down;
        public static Vector3 mousePosition { get; private set; }
        public static bool GetMouseButton(int button) { return down && button == 0; }
        /// <summary>Set by the start program, which plays the player's finger.</summary>
        public static void SetMouse(bool isDown, Vector3 position) { down = isDown; mousePosition = position; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 1080 by 1920 in this stub, whereas Unity reports the actual
        /// window or display size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main
        {
            get { return (Camera)Engine.components.FirstOrDefault(c => c is Camera k && k.isActiveAndEnabled && k.tag == "MainCamera"); }
        }
        float Scale { get { return 2 * orthographicSize / Screen.height; } }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * Scale, c.y + (p.y - Screen.height / 2f) * Scale, c.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / Scale + Screen.width / 2f, (p.y - c.y) / Scale + Screen.height / 2f, 0);
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = ".";
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
    }

    public static class Debug
    {
        /// <summary>
        /// Debug.Log prints nothing in this stub, unlike Unity, which writes the message to the
        /// console.
        /// </summary>
        public static void Log(object message) { }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, string> Prefs
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    prefs = File.Exists(FilePath)
                        ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string>();
                }
                return prefs;
            }
        }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static string GetString(string key, string defaultValue = "") { return Prefs.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Prefs[key] = value; }
        public static void DeleteKey(string key) { Prefs.Remove(key); Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, System.Text.Json.JsonSerializer.Serialize(Prefs));
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class MultilineAttribute : Attribute { }
}
