// Stand-in for Unity's engine: Application (levels, URLs, platform, log callback) and AsyncOperation.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    /// <summary>A level load: progress stops at 0.9 until allowSceneActivation; the level loads at
    /// the start of the next frame after that.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; }
        internal string level;
        internal AsyncOperation() { allowSceneActivation = true; }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        internal static LogCallback logCallback;

        /// <summary>What Application.OpenURL was asked to open, in order (the platform's part).</summary>
        public static List<string> openedURLs = new List<string>();

        public static string loadedLevelName { get; internal set; } = "";
        public static int targetFrameRate { get; set; }
        public static RuntimePlatform platform
        {
            get
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows)) return RuntimePlatform.WindowsPlayer;
                return RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
            }
        }

        public static void OpenURL(string url) { openedURLs.Add(url); }
        public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }

        /// <summary>The level (a builder registered with PlayerLoop.RegisterLevel) loads at the next frame.</summary>
        public static void LoadLevel(string name)
        {
            AsyncOperation op = LoadLevelAsync(name);
            if (op != null) op.progress = 0.9f;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            if (!PlayerLoop.levels.ContainsKey(name))
            {
                Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            AsyncOperation op = new AsyncOperation { level = name };
            PlayerLoop.loads.Add(op);
            return op;
        }
    }
}
