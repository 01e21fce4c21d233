// Stand-in for the Unity engine (not Unity): time, resources, the application, player prefs and input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        // One frame's time times timeScale; EngineLoop sets it each frame.
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object
    {
    }

    public static class Resources
    {
        // "XML/兵种" is Resources/XML/兵种.xml beside the build; any other path is the object at that path
        // under the scene's inactive object "Resources".
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
            if (File.Exists(file))
            {
                return new TextAsset { name = path, text = File.ReadAllText(file) };
            }
            Transform resources = EngineLoop.roots.Find(t => t.gameObject.name == "Resources");
            Transform found = resources is null ? null : resources.Find(path);
            return found is null ? null : found.gameObject;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            return Load(path);
        }
    }

    public static class Application
    {
        // As in Unity, the folder exists from the start.
        public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "王国与恶魔城")).FullName;

        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }

    // Kept in memory.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }
    }

    public static class Input
    {
        public static bool multiTouchEnabled = true;
    }
}

namespace UnityEngine.SceneManagement
{
    // Only has to exist: the scripts name the namespace.
    public static class SceneManager
    {
    }
}
