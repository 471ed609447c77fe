// Stand-in for the rest of the Unity engine API that the game calls (UnityEngine): time, input,
// screen, application, saved preferences, quality settings and plain components. Input and the
// screen hold values that the start and the tests set; nothing is drawn or played aloud.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float time;
        public static int frameCount;

        /// <summary>
        /// A fixed 0.02 s scaled by timeScale, not the measured frame time used in Unity.
        /// </summary>
        public static float deltaTime
        {
            get { return Engine.step * timeScale; }
        }

        public static float unscaledDeltaTime
        {
            get { return Engine.step; }
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static bool mouseHeld;
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        /// <summary>
        /// Only the left button can be held; any other button reads false.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseHeld;
        }

        /// <summary>
        /// An unset axis reads 0, unlike Unity, which throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Application
    {
        public static bool isMobilePlatform;
        public static bool quitRequested;
        public static string openedURL;

        /// <summary>
        /// Nothing stops: only the flag is set, for the start or tests to read.
        /// </summary>
        public static void Quit()
        {
            quitRequested = true;
        }

        // There is no browser here: the address is printed.
        public static void OpenURL(string url)
        {
            openedURL = url;
            Console.WriteLine("opened " + url);
        }
    }

    /// <summary>
    /// Floats and ints kept in a file, so that they survive a restart; a missing key reads 0.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path = "playerprefs.txt";
        static Dictionary<string, object> values;
        static string loadedPath;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null || loadedPath != path)
                {
                    values = new Dictionary<string, object>();
                    loadedPath = path;
                    foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
                    {
                        string[] parts = line.Split('\t');
                        values[parts[0]] = parts[1] == "i" ? int.Parse(parts[2]) : (object)float.Parse(parts[2], CultureInfo.InvariantCulture);
                    }
                }
                return values;
            }
        }

        static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in values)
            {
                lines.Add(pair.Key + "\t" + (pair.Value is int ? "i" : "f") + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            }
            File.WriteAllLines(path, lines);
        }

        public static float GetFloat(string key)
        {
            return Values.TryGetValue(key, out object value) && value is float f ? f : 0;
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out object value) && value is int i ? i : 0;
        }

        /// <summary>
        /// Each set writes the whole file at once, where Unity writes on Save or on quit.
        /// </summary>
        public static void SetFloat(string key, float value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class QualitySettings
    {
        public static int shadowCascades;
        public static float shadowDistance;
        public static int vSyncCount;
        public static int masterTextureLimit;
    }

    public class HideInInspector : Attribute
    {
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
        internal int sceneIndex;
    }

    public class Camera : Behaviour
    {
    }

    public class Canvas : Behaviour
    {
    }

    public class Collider : Component
    {
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // No physics runs here: the blast only gives the body a speed away from its centre.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            // The radius is ignored and mass plays no part, unlike Unity, which pushes nothing
            // beyond the radius.
            Vector3 away = transform.position - explosionPosition;
            velocity = velocity + (away.magnitude > 0 ? away / away.magnitude : Vector3.up) * explosionForce;
        }
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public float GetFloat(string name)
        {
            return parameters.TryGetValue(name, out object value) ? (float)value : 0;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out object value) && (bool)value;
        }
    }

    public class AudioSource : Behaviour
    {
        float volumeField = 1;
        public bool isPlaying;

        public float volume
        {
            get { return volumeField; }
            set { volumeField = Math.Clamp(value, 0f, 1f); }
        }

        /// <summary>
        /// isPlaying never goes back to false, since no clip plays to its end.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }
    }
}
