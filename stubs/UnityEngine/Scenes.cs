// Stand-in for Unity's UI and scene management: only what the scripts call, and the host's scene builders.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        float current;
        public float minValue, maxValue = 1;
        public float value { get => current; set => current = Math.Clamp(value, minValue, maxValue); }
    }

    public class Text : MonoBehaviour { public string text; }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }

    public static class SceneManager
    {
        public static Dictionary<string, Action> scenes = new();
        static Scene active;
        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Loads immediately, while Unity finishes LoadScene on the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var g in GameObject.all.ToArray())
                Object.Destroy(g);
            active.name = sceneName;
            if (scenes.TryGetValue(sceneName, out var build))
                build();
        }
    }
}
