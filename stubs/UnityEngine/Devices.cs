// Stand-in for the Unity engine: saved preferences, resources and JSON, sound, IMGUI labels,
// screenshots, fonts, and the phone's Java side that the ad code calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Ints kept in a file under Application.persistentDataPath, so a saved choice survives a restart.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                    foreach (string[] pair in File.ReadAllLines(FilePath).Select(l => l.Split('=')))
                        values[pair[0]] = int.Parse(pair[1]);
                return values;
            }
        }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out int v) ? v : defaultValue; }
        /// <summary>
        /// Every SetInt writes the file at once, and only ints are kept; Unity holds changes in
        /// memory until Save or a normal quit.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }
        public static void DeleteAll() { values = new Dictionary<string, int>(); if (File.Exists(FilePath)) File.Delete(FilePath); }
        internal static void Reload() { values = null; }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Reads Resources/&lt;path&gt;.* beside the program into a TextAsset.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true }); }
    }

    public class Font : Object { }
    public class AudioClip : Object { }

    /// <summary>Records what was played and whether it is muted.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public List<AudioClip> played = new List<AudioClip>();
        /// <summary>
        /// Unlike Unity, nothing is heard: Play and PlayOneShot only append the clip to played,
        /// muted or not.
        /// </summary>
        public void Play() { played.Add(clip); }
        public void PlayOneShot(AudioClip clip) { played.Add(clip); }
    }

    public enum TextAnchor { UpperLeft, MiddleCenter }
    public enum FontStyle { Normal, Bold }
    public class GUIStyleState { public Color textColor; }
    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public FontStyle fontStyle;
        public GUIStyleState normal = new GUIStyleState();
    }

    /// <summary>Keeps the labels drawn in the last OnGUI pass for the host to read.</summary>
    public static class GUI
    {
        public static readonly List<string> labels = new List<string>();
        public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
    }

    /// <summary>Writes a blank PNG of the screen's size: the renderer is not rebuilt.</summary>
    public static class ScreenCapture
    {
        /// <summary>
        /// The file is written before the call returns and holds no picture; Unity captures the
        /// rendered frame once it has been drawn.
        /// </summary>
        public static void CaptureScreenshot(string filename)
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var header = new List<byte>();
            header.AddRange(BigEndian(Screen.width)); header.AddRange(BigEndian(Screen.height));
            header.AddRange(new byte[] { 8, 0, 0, 0, 0 });
            Chunk(png, "IHDR", header.ToArray());
            var data = new MemoryStream();
            using (var z = new ZLibStream(data, CompressionLevel.Optimal, true))
                z.Write(new byte[(Screen.width + 1) * Screen.height]);
            Chunk(png, "IDAT", data.ToArray());
            Chunk(png, "IEND", new byte[0]);
            File.WriteAllBytes(filename, png.ToArray());
        }
        static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = type.Select(c => (byte)c).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian(data.Length)); s.Write(body); s.Write(BigEndian((int)~crc));
        }
    }

    /// <summary>
    /// The phone's Java side, which holds the ad service. Every call is recorded and logged;
    /// getGGtype answers adType; showVideo answers as a video watched to the end does, with
    /// onVideoComplete sent to the object named ADManager. Nothing here pays.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        public static int adType = 1;
        public static readonly List<string> calls = new List<string>();
        protected readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        internal static void Reset() { adType = 1; calls.Clear(); }

        protected static void Record(string method, object[] args)
        {
            string call = method + (args.Length == 0 ? "" : ":" + string.Join(",", args));
            calls.Add(call);
            Debug.Log("[phone] " + call);
        }
        public T Call<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return methodName == "getGGtype" ? (T)(object)adType : default(T);
        }
        /// <summary>
        /// Dispose does nothing here; in Unity it releases the reference to the Java object.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        /// <summary>
        /// Any T is answered with a new AndroidJavaObject named after the field; Unity reads the
        /// Java field's value.
        /// </summary>
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(className + "." + fieldName); }
        public void CallStatic(string methodName, params object[] args)
        {
            Record(methodName, args);
            if (methodName == "showVideo") GameObject.Find("ADManager")?.SendMessage("onVideoComplete");
        }
    }
}
