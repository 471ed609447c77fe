// Stand-in for Unity's audio mixer and scene loading (UnityEngine.Audio,
// UnityEngine.SceneManagement). Scenes are built by the builders that the start registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return values.TryGetValue(name, out value);
        }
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
        public static Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static int activeIndex;
        static AsyncOperation pending;

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = activeIndex };
        }

        // Removes every object that DontDestroyOnLoad does not keep, then builds the scene.
        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.transform.parent == null && !go.kept)
                {
                    Object.Destroy(go);
                }
            }
            activeIndex = sceneBuildIndex;
            pending = null;
            Engine.Build(builders[sceneBuildIndex]);
        }

        // Progress climbs to 0.9 over three frames; on the next frame the scene loads.
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            pending = new AsyncOperation { sceneIndex = sceneBuildIndex };
            return pending;
        }

        internal static void Advance()
        {
            AsyncOperation operation = pending;
            if (operation == null)
            {
                return;
            }
            if (operation.progress >= 0.9f)
            {
                LoadScene(operation.sceneIndex);
                operation.isDone = true;
            }
            else
            {
                operation.progress = Math.Min(0.9f, operation.progress + 0.3f);
            }
        }
    }
}
