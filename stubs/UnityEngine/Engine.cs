// Stands in for Unity's player loop, input, settings and scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new();
        internal static List<Object> destroyed = new();

        public static void Frame()
        {
            // Awake runs here on the next frame and only for enabled behaviours. Unity calls it
            // when the object is created or loaded, even for a disabled script.
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
                if (b.enabled && !b.awoken) { b.awoken = true; b.Call("Awake"); }
            foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
                if (b.enabled && !b.started) { b.started = true; b.Call("Start"); }
            // FixedUpdate runs exactly once per frame here, while Unity may run it zero or several
            // times in one frame.
            Send("FixedUpdate");
            Physics2D.Step();
            Send("Update");
            Send("LateUpdate");

            objects.RemoveAll(Destroyed);
            destroyed.Clear();
            if (SceneManager.next >= 0)
            {
                objects.Clear();
                SceneManager.scenes[SceneManager.current = SceneManager.next]();
                SceneManager.next = -1;
            }
            Input.pressed.Clear();
        }

        static bool Destroyed(GameObject g) =>
            destroyed.Contains(g) || (g.transform.parent != null && Destroyed(g.transform.parent.gameObject));

        static void Send(string method)
        {
            foreach (var g in objects.ToList())
                if (g.activeInHierarchy) g.SendMessage(method);
        }
    }

    public static class Time
    {
        public const float deltaTime = 0.02f;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static Dictionary<string, float> axes = new();
        public static HashSet<object> pressed = new();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static event Action quitting;
        public static void Quit() { quitting?.Invoke(); }
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    public class SerializeField : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }
}

namespace UnityEngine.Events { }

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static List<Action> scenes = new();
        public static int current = -1;
        internal static int next = -1;

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex >= 0 && sceneBuildIndex < scenes.Count) next = sceneBuildIndex;
            else Console.WriteLine($"Scene with build index {sceneBuildIndex} couldn't be loaded");
        }
    }
}
