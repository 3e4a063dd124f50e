// Stand-in for Unity's built-in components and services: renderers and materials, animation,
// audio, particles, physics bodies and colliders, the camera, Time, Debug, Screen, Application,
// PlayerPrefs (in memory, or in a file the example names), Resources (assets the example
// registers) and SceneManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        public Material[] materials
        {
            get => (Material[])mats.Clone();
            set => mats = (Material[])value.Clone();
        }
        public Material material
        {
            // This stub returns the shared Material itself, so changing it changes every renderer
            // using it, while Unity hands back a copy made for this renderer.
            get => mats.Length > 0 ? mats[0] : null;
            set
            {
                if (mats.Length == 0) mats = new Material[1];
                mats[0] = value;
            }
        }
        public Material sharedMaterial
        {
            get => material;
            set => material = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true for good once Play is called, while Unity's clears when the clip
        /// ends.
        /// </summary>
        public bool Play() => isPlaying = true;
    }

    public class AnimationClip : Object { }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, while Unity's turns false once the clip finishes.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        Color color = Color.white;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public Color startColor
            {
                get => system.color;
                set => system.color = value;
            }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
    }

    /// <summary>A sphere at the object's position; see Host for the trigger messages.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed width, unlike Unity, which gives the real screen's width.
        /// </summary>
        public static int width => 1080;
    }

    public static class Application
    {
        public static bool quitting { get; internal set; }
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        /// <summary>
        /// Quit only sets quitting, which the example's loops check; Unity closes the player.
        /// </summary>
        public static void Quit() => quitting = true;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        /// <summary>Keeps the prefs between launches in this file, as Unity keeps them per app, and loads
        /// what it holds; null keeps them in memory, empty.</summary>
        public static void KeepIn(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')))
            {
                values[p[1]] = p[0] == "Int" ? int.Parse(p[2], CultureInfo.InvariantCulture) : p[0] == "Float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : p[2];
            }
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            if (file == null) return;
            File.WriteAllLines(file, values.Select(v => (v.Value is int ? "Int" : v.Value is float ? "Float" : "String") + "\t" + v.Key + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture)));
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Registers an asset by path; a GameObject leaves the scene and becomes a prefab.</summary>
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject go)
            {
                var all = new List<GameObject>();
                go.Collect(all);
                foreach (GameObject g in all)
                {
                    g.isAsset = true;
                    Host.scene.Remove(g);
                }
            }
            assets[path] = asset;
        }

        public static T Load<T>(string path) where T : Object => assets.TryGetValue(path, out Object a) ? a as T : null;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.activeScene };
    }
}
