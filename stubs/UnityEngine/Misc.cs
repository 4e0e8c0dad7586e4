// Stand-in for Unity's engine: Debug, Screen, Cursor, small enums and attributes.
using System;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }
    public enum CursorMode { Auto = 0, ForceSoftware = 1 }

    /// <summary>Logs go to standard error and to the callback set with Application.RegisterLogCallback.</summary>
    public static class Debug
    {
        public static void Log(object message) { Write(message, LogType.Log); }
        public static void LogError(object message) { Write(message, LogType.Error); }
        public static void LogException(Exception e) { Write(e, LogType.Exception); }

        static void Write(object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.LogCallback cb = Application.logCallback;
            if (cb != null) cb(text, Environment.StackTrace, type);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1024 by 768 in this stub, whereas Unity reports the current
        /// size of the game window or screen in pixels.
        /// </summary>
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
        public static ScreenOrientation orientation { get; set; }
    }

    public static class Cursor
    {
        /// <summary>No pointer is drawn here.</summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
    }
}
