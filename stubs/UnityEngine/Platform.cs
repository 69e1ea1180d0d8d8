// Stand-in for the Unity engine (UnityEngine): application, screen, input, resources, assets and the
// network and Android calls, with only what the game's scripts call. Settings come from the
// environment: GAME_DATA_PATH, GAME_VERSION and GAME_DEVICE_ID.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// The GAME_DATA_PATH environment variable replaces Unity's per-platform storage path, and the
    /// folder is created on every read.
    /// </summary>
    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Program");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string version => Environment.GetEnvironmentVariable("GAME_VERSION") ?? "1.0";
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => Environment.GetEnvironmentVariable("GAME_DEVICE_ID") ?? Environment.MachineName;
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; } = true;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
    }

    // The pointer is moved and let go by the host (Host.Mouse).
    public static class Input
    {
        internal static bool held, up;

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// The button argument is ignored, so any button reports the host's release, unlike Unity,
        /// which checks the given button.
        /// </summary>
        public static bool GetMouseButtonUp(int button) => up;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text;
        public override string ToString() => text;
    }

    public class AudioClip : Object { }

    public class Texture2D : Object
    {
        Color[] pixels;

        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        // Decodes PNG or JPEG data; rows run from the bottom, as in Unity.
        public bool LoadImage(byte[] data)
        {
            var image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
            width = image.Width;
            height = image.Height;
            pixels = new Color[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = ((height - 1 - y) * width + x) * 4;
                    var d = image.Data;
                    pixels[y * width + x] = new Color(d[i] / 255f, d[i + 1] / 255f, d[i + 2] / 255f, d[i + 3] / 255f);
                }
            return true;
        }

        public Color GetPixel(int x, int y) => pixels[y * width + x];
        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
        /// <summary>
        /// Does nothing here, while Unity uploads the pixels to the GPU; the pixels are still read
        /// back from the array.
        /// </summary>
        public void Apply() { }
    }

    // Assets under Resources/ beside the program: .txt is a TextAsset, .png a Sprite and .prefab a
    // GameObject (lines "tag TAG" and "component TYPE"). A missing asset gives null.
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out var asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (File.Exists(file + ".txt")) asset = new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
            else if (File.Exists(file + ".png")) asset = new Sprite { name = name };
            else if (File.Exists(file + ".prefab"))
            {
                var prefab = new GameObject(name, false);
                foreach (var line in File.ReadAllLines(file + ".prefab").Select(l => l.Split(' ')))
                {
                    if (line[0] == "tag") prefab.tag = line[1];
                    if (line[0] == "component") prefab.AddComponent(Host.FindType(line[1]));
                }
                asset = prefab;
            }
            return loaded[path] = asset;
        }
    }

    // A real HTTP request, GET or, with data, POST.
    public class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task<byte[]> download;

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null) request.Content = new ByteArrayContent(postData);
            foreach (var h in headers ?? new Dictionary<string, string>()) request.Headers.TryAddWithoutValidation(h.Key, h.Value);
            download = Task.Run(async () =>
            {
                var response = await http.SendAsync(request);
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsByteArrayAsync();
            });
        }

        public bool isDone => download.IsCompleted;
        public byte[] bytes => download.IsCompletedSuccessfully ? download.Result : new byte[0];
        /// <summary>
        /// A fixed message here, unlike Unity, which gives the actual error text.
        /// </summary>
        public string error => isDone && !download.IsCompletedSuccessfully ? "download failed" : null;
    }

    // Device stand-in for Android's Java bridge: records each call in calls and answers with an empty
    // value, or another stand-in object.
    public class AndroidJavaObject
    {
        public static readonly List<string> calls = new List<string>();
        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Record("new " + className, args);
        }

        protected static void Record(string what, object[] args) => calls.Add(what + "(" + string.Join(", ", args) + ")");

        protected T Answer<T>(string what, object[] args)
        {
            Record(className + "." + what, args);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + what) : default;
        }

        public T Call<T>(string methodName, params object[] args) => Answer<T>(methodName, args);
        public void Call(string methodName, params object[] args) => Answer<object>(methodName, args);
        public T GetStatic<T>(string fieldName) => Answer<T>(fieldName, new object[0]);
        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(methodName, args);
        public override string ToString() => className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
