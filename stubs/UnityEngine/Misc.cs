// Stand-in for the game engine, not the engine itself: time, input, the log, assets and scenes,
// the animator, audio and the UI parts. Each keeps what it was given, for the host and the tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static int frameCount { get; internal set; }
        internal static double now => frameCount * 0.02;
        public static float time => (float)now;
        /// <summary>
        /// Every frame lasts exactly 0.02 seconds, so time is frame count times 0.02; in Unity
        /// deltaTime varies with real frame time.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Set by the host: the mouse in pixels.</summary>
        public static Vector3 mousePosition { get; set; }

        /// <summary>Host call: holds or releases a button for the next frames.</summary>
        public static void SetButton(string name, bool pressed)
        {
            if (pressed && held.Add(name)) down.Add(name);
            if (!pressed && held.Remove(name)) up.Add(name);
        }

        /// <summary>Host call: the value an axis holds.</summary>
        public static void SetAxis(string name, float value) => axes[name] = value;

        public static bool GetButton(string name) => held.Contains(name);
        public static bool GetButtonDown(string name) => down.Contains(name);
        public static bool GetButtonUp(string name) => up.Contains(name);
        /// <summary>
        /// An axis never set gives 0 here, whereas Unity throws an ArgumentException for an axis
        /// not set up in its input settings.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Host call: the asset served under a path.</summary>
        public static void Register(string path, Object asset) => assets[path] = asset;

        public static T Load<T>(string path) where T : Object
        {
            if (!assets.TryGetValue(path, out Object asset)) return null;
            return asset as T ?? (asset as GameObject)?.GetComponent<T>();
        }
    }

    public sealed class Animator : Behaviour
    {
        public float speed = 1;
        [NonSerialized] public List<string> triggers = new List<string>();
        [NonSerialized] public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] public Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetTrigger(string name) => triggers.Add(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool loop;
        [NonSerialized] public AudioClip lastPlayed;

        public void Play() => lastPlayed = clip;
        public void PlayOneShot(AudioClip oneShot) => lastPlayed = oneShot;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active = "", pending;

        /// <summary>Host call: how a scene is built.</summary>
        public static void Register(string name, Action build) => builders[name] = build;

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>Within a frame, happens at its end.</summary>
        public static void LoadScene(string name)
        {
            pending = name;
            if (!Engine.inFrame) LoadPending();
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            active = pending;
            pending = null;
            foreach (GameObject g in Engine.SceneObjects()) Engine.DestroyNow(g);
            Engine.routines.Clear();
            Physics2D.Reset();
            Engine.building = true;
            // A name never registered throws KeyNotFoundException here, and only after the old
            // scene's objects were destroyed; Unity instead logs an error and keeps the current
            // scene.
            try { builders[active](); }
            finally { Engine.WakeScene(); }
        }
    }
}

namespace UnityEngine.UI
{
    public sealed class Slider : Behaviour
    {
        float min, max = 1, current;

        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
        public float value { get => current; set => current = Mathf.Clamp(value, min, max); }
    }

    public sealed class Image : Behaviour
    {
        public Color color = Color.white;
    }
}

namespace TMPro
{
    public abstract class TMP_Text : UnityEngine.Behaviour
    {
        public string text = "";
        public UnityEngine.Color color = UnityEngine.Color.white;
    }

    public sealed class TextMeshProUGUI : TMP_Text { }
}
