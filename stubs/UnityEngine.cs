// Stand-in for the Unity engine and TextMeshPro, which can't be had here: only the members the
// game's scripts call, doing their plain work. The engine's own part lives in example/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class SerializeFieldAttribute : Attribute { }

    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject;
    }

    public class Transform : Component { }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class Canvas : Behaviour { }

    public class GameObject : Object
    {
        private List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { name = name, gameObject = this };
            components.Add(component);
            return component;
        }

        // No object here has a parent, so the search ends at this object's own components.
        public T GetComponentInParent<T>() => components.OfType<T>().First();
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);
        public static Color blue => new Color(0, 0, 1, 1);
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Mathf
    {
        public static float Round(float f) => (float)Math.Round(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        // Set by the engine's part before each frame's Update.
        public static float deltaTime;
    }

    public static class PlayerPrefs
    {
        // Each value is kept in a file named after its key in the working folder, so it outlives the program.
        public static float GetFloat(string key, float defaultValue = 0) => File.Exists(key + ".pref") ? float.Parse(File.ReadAllText(key + ".pref"), CultureInfo.InvariantCulture) : defaultValue;

        public static void SetFloat(string key, float value) => File.WriteAllText(key + ".pref", value.ToString(CultureInfo.InvariantCulture));
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private Action listeners;

            public void AddListener(Action call) => listeners += call;

            public void Invoke() => listeners?.Invoke();
        }
    }

    public class Image : Behaviour
    {
        public Color color;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        // The scenes in build order; the engine's part adds the builder of each.
        public static List<Action> scenes = new List<Action>();
        private static int active;

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        public static void LoadScene(int sceneBuildIndex)
        {
            active = sceneBuildIndex;
            scenes[sceneBuildIndex]();
        }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text;
    }
}
