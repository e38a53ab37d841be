// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes are builders that the host
// registers by name. Loading one destroys the objects of the scene (not those kept with
// DontDestroyOnLoad) and runs its builder; a load asked for during a frame happens at its end.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string pending;
        internal static bool inFrame;

        /// <summary>Registers the builder of a scene (the host's part).</summary>
        public static void Register(string name, Action builder) { builders[name] = builder; }

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        private static string active = "";

        public static void LoadScene(string sceneName)
        {
            if (!builders.ContainsKey(sceneName)) throw new ArgumentException("Scene '" + sceneName + "' is not registered");
            pending = sceneName;
            if (!inFrame) LoadPending();
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            foreach (GameObject g in GameObject.All.ToArray())
                if (!g.isDestroyed && g.transform.parent == null && !g.keptOnLoad) g.DestroyNow();
            active = name;
            Debug.Log("Scene loaded: " + name);
            builders[name]();
        }
    }
}

namespace UnityEngine
{
    /// <summary>Stand-in for the engine's Application.</summary>
    public static class Application
    {
        public static bool isPlaying = true;
        public static string version = "1.0";
        public static bool quitRequested;

        /// <summary>Every URL the game asked to open, in order (nothing is opened here).</summary>
        public static readonly System.Collections.Generic.List<string> openedUrls = new System.Collections.Generic.List<string>();

        public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }

        public static void OpenURL(string url)
        {
            openedUrls.Add(url);
            Debug.Log("Application.OpenURL " + url);
        }
    }

    /// <summary>Stand-in for the engine's Screen: a fixed portrait phone screen.</summary>
    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
