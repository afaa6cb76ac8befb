// Stand-ins for UnityEngine's Time, Debug, PlayerPrefs (in memory), Input (pressed by the host),
// Camera, Application, RuntimePlatform, WWW (file:// reads), WaitForSeconds, TextAsset and the
// SerializeField and Header attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static int frameCount;

        public static float deltaTime
        {
            get { return Engine.FrameTime; }
        }
    }

    /// <summary>The engine's console; here the debugger's output.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            System.Diagnostics.Debug.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            System.Diagnostics.Debug.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> _values = new Dictionary<string, object>();

        public static bool HasKey(string key)
        {
            return _values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return _values.TryGetValue(key, out object v) && v is int i ? i : 0;
        }

        public static void SetInt(string key, int value)
        {
            _values[key] = value;
        }

        public static float GetFloat(string key)
        {
            return _values.TryGetValue(key, out object v) && v is float f ? f : 0;
        }

        public static void SetFloat(string key, float value)
        {
            _values[key] = value;
        }

        public static void DeleteAll()
        {
            _values.Clear();
        }
    }

    public static class Input
    {
        static bool _pressed, _down;
        public static Vector3 mousePosition;

        /// <summary>Host: the left button goes down at this screen point in the next frame.</summary>
        public static void Press(Vector3 screenPosition)
        {
            mousePosition = screenPosition;
            _pressed = true;
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Only the left button, 0, ever reports a press here, while Unity reports the right
            // and middle buttons as well.
            return button == 0 && _down;
        }

        internal static void BeginFrame()
        {
            _down = _pressed;
            _pressed = false;
        }

        internal static void Release()
        {
            _down = false;
            _pressed = false;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            // Returns the first Camera found whatever its tag, whereas Unity's Camera.main looks
            // for the camera tagged MainCamera.
            get { return (Camera)FindObjectOfType(typeof(Camera)); }
        }

        /// <summary>A plain mapping: 100 screen pixels a world unit from the camera's position.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3(transform.position.x + position.x / 100f, transform.position.y + position.y / 100f, position.z);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            // Fixed at LinuxPlayer, so a check for Android is never true here; Unity reports the
            // actual platform.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static string streamingAssetsPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
        }
    }

    /// <summary>Reads a local file at once; it is done when made.</summary>
    public class WWW
    {
        public string text = "";

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (File.Exists(path))
            {
                text = File.ReadAllText(path);
            }
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class TextAsset : Object
    {
    }

    public class SerializeField : Attribute
    {
    }

    public class Header : Attribute
    {
        public Header(string header)
        {
        }
    }
}
