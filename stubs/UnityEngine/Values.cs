// Stand-in for the Unity engine's value types and small static classes.
namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Rect
    {
        /// <summary>
        /// The arguments are dropped, unlike Unity's Rect, which keeps its position and size.
        /// </summary>
        public Rect(float x, float y, float width, float height) { }
    }

    public class RectOffset
    {
        public int left, right;
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)System.Math.Floor(f);
        public static int CeilToInt(float f) => (int)System.Math.Ceiling(f);
        public static int Abs(int value) => System.Math.Abs(value);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at a thirtieth of a second here; Unity's deltaTime is the measured time of the
        /// last frame.
        /// </summary>
        public static float deltaTime => 1 / 30f;
    }

    public static class Debug
    {
        public static void Log(object message) => Player.Print(message?.ToString());
        public static void LogWarning(object message) => Player.Print(message?.ToString());
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static bool escape;
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escape;
    }

    public static class Screen
    {
        public static int sleepTimeout;
        public static int width = 1080, height = 1920;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public class AsyncOperation
    {
        internal bool done;
        public bool isDone => done;
        public float progress => done ? 1 : 0;
    }

    public class TouchScreenKeyboard
    {
        public static bool hideInput;
        internal static TouchScreenKeyboard open;
        public string text;
        public bool done;

        public static TouchScreenKeyboard Open(string text) => open = new TouchScreenKeyboard { text = text ?? "" };
    }
}
