// Stand-in for Unity's engine: Application (levels, URLs, log callback) and AsyncOperation.
using System.Collections.Generic;

namespace UnityEngine
{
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

        public static int targetFrameRate { get; set; }

        public static void OpenURL(string url) { openedURLs.Add(url); }
        public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }

        /// <summary>The level is a builder registered with PlayerLoop.RegisterLevel.</summary>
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
