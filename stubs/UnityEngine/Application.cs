// Stand-in for Unity's Time, Screen, Application, RenderSettings and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        // scaled seconds of this frame (fixedDeltaTime inside FixedUpdate), set by EngineLoop
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 2160;
        public static int height { get; private set; } = 1080;

        /// <summary>
        /// Width and height change at once and the fullscreen flag is not read, unlike Unity, which
        /// applies a new resolution only after the current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    public static class RenderSettings
    {
        public static bool fog = true;
    }

    // kept in a plain key=value text file: $FLIP_PLAYERPREFS, else ~/.flipgame/playerprefs.txt
    public static class PlayerPrefs
    {
        private static string loadedPath;
        private static Dictionary<string, int> values;

        private static string path
        {
            get
            {
                string setting = Environment.GetEnvironmentVariable("FLIP_PLAYERPREFS");
                if (!string.IsNullOrEmpty(setting)) return setting;
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".flipgame", "playerprefs.txt");
            }
        }

        private static Dictionary<string, int> load()
        {
            if (loadedPath == path) return values;
            loadedPath = path;
            values = new Dictionary<string, int>();
            if (File.Exists(loadedPath))
            {
                foreach (string line in File.ReadAllLines(loadedPath))
                {
                    int separator = line.IndexOf('=');
                    if (separator > 0 && int.TryParse(line.Substring(separator + 1), out int value)) values[line.Substring(0, separator)] = value;
                }
            }
            return values;
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue) { return load().TryGetValue(key, out int value) ? value : defaultValue; }

        /// <summary>
        /// Every call rewrites the whole file, unlike Unity, which keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            load()[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(loadedPath)));
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(loadedPath, lines);
        }
    }
}
