// Stand-in for the Unity engine's platform services: the phone (Android), its storage, assets from
// Resources/, sound, screenshots, JSON and the Java bridge that shows toasts.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        internal static readonly string defaultDataPath = Path.Combine(AppContext.BaseDirectory, "persistentData");
        static string dataPath = defaultDataPath;

        /// <summary>
        /// This stub always reports Android, whatever the machine; Unity reports the platform
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(dataPath).FullName;
            set => dataPath = value;
        }

        public static void OpenURL(string url) => Player.Print("open url: " + url);
        public static void Quit() => Player.quit = true;
    }

    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, int> Read() => File.Exists(FilePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(FilePath))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(prefs));
        }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// The stub ignores the texture, rect and pivot and returns an empty sprite, while Unity
        /// builds the sprite from that part of the texture.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite();
    }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        // Reads Resources/ in the program's folder: layouts, blank sprites, silent sounds and texts.
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (File.Exists(file + ".prefab")) return Layout.Load(file + ".prefab");
            if (File.Exists(file + ".png")) return new Sprite { name = name };
            if (File.Exists(file + ".wav")) return new AudioClip { name = name };
            if (File.Exists(file + ".txt")) return new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
            return null;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        /// <summary>
        /// Play only prints the clip's name and Stop does nothing; Unity plays and stops the sound.
        /// </summary>
        public void Play() => Player.Print("sound: " + clip?.name);
        public void Stop() { }
    }

    public class Texture2D : Object
    {
        public int width, height;
        byte[] png;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Unity decodes the image; this stub keeps the bytes and reads width and height from the
        /// fixed offsets of a PNG header, with no check that the data is a PNG.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data.Length < 24) return false;
            png = data;
            width = BigEndian(data, 16);
            height = BigEndian(data, 20);
            return true;
        }

        public void Apply() { }

        static int BigEndian(byte[] b, int at) => b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];

        // The stand-in renders nothing, so a texture that loaded no image is blank.
        public byte[] EncodeToPNG()
        {
            if (png != null) return png;
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Fastest)) zlib.Write(new byte[(width * 4 + 1) * height]);
            MemoryStream file = new MemoryStream();
            file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(file, "IHDR", Bytes(width).Concat(Bytes(height)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
            Chunk(file, "IDAT", pixels.ToArray());
            Chunk(file, "IEND", new byte[0]);
            return file.ToArray();
        }

        static byte[] Bytes(int value) => new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };

        static void Chunk(Stream file, string type, byte[] data)
        {
            byte[] body = type.Select(c => (byte)c).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
            }
            file.Write(Bytes(data.Length));
            file.Write(body);
            file.Write(Bytes((int)~crc));
        }
    }

    public static class ScreenCapture
    {
        /// <summary>
        /// The stub returns a blank texture at Screen's size; Unity fills it with the rendered
        /// screen.
        /// </summary>
        public static Texture2D CaptureScreenshotAsTexture() => new Texture2D(Screen.width, Screen.height);
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);
    }

    public class WWWForm
    {
        public readonly Dictionary<string, object> fields = new Dictionary<string, object>();
        public void AddField(string fieldName, string value) => fields[fieldName] = value;
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) => fields[fieldName] = contents;
    }

    public delegate void AndroidJavaRunnable();

    // Models only UnityPlayer's currentActivity, its runOnUiThread and android.widget.Toast.
    public class AndroidJavaObject
    {
        protected string text;

        public AndroidJavaObject(string className) { }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "runOnUiThread") ((AndroidJavaRunnable)args[0])();
            if (methodName == "show") Player.Print("toast: " + text);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(fieldName);

        public T CallStatic<T>(string methodName, params object[] args) => (T)(object)new AndroidJavaClass("android.widget.Toast") { text = (string)args[1] };
    }
}
