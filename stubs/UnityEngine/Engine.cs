// Stand-in for the Unity engine (not Unity's code): application, time, input, player prefs,
// resources, assets, audio and WWW, with only the members the game calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsPlayer, OSXPlayer, LinuxPlayer, Android }

    public static class Application
    {
        private static string ownPersistentDataPath;
        /// <summary>The host may set it; by default a per-user folder named after the program.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (ownPersistentDataPath == null)
                    ownPersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Assembly.GetEntryAssembly()?.GetName().Name ?? "Player");
                Directory.CreateDirectory(ownPersistentDataPath);
                return ownPersistentDataPath;
            }
            // The setter exists only in this stub, since Unity's persistentDataPath is read-only.
            // Unity's default folder is also not the local application data folder named after the
            // entry assembly that is used here.
            set { ownPersistentDataPath = value; }
        }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static RuntimePlatform platform
        {
            get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
        }
        public static int loadedLevel { get; internal set; }

        /// <summary>Done at the end of the step: every root not kept is destroyed, then the level's objects are made.</summary>
        public static void LoadLevel(int index) { Player.levelToLoad = index; }
        public static void LoadLevel(string theName)
        {
            int index = Player.levels.FindIndex(level => level.Key == theName);
            if (index == -1) Debug.LogError("Level '" + theName + "' is not in the level list");
            else LoadLevel(index);
        }
        /// <summary>OnApplicationQuit runs at the end of the step, then the run ends.</summary>
        public static void Quit() { Player.isQuitAsked = true; }
    }

    public static class Time
    {
        public static float fixedTime { get; internal set; }
        /// <summary>
        /// This is fixed at 0.02 s with no setter, while Unity's default is the same but can be
        /// changed.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is always 960 by 640, unlike Unity, which reports the real window or display
        /// size.
        /// </summary>
        public static int width { get { return 960; } }
        public static int height { get { return 640; } }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    /// <summary>Kept in PlayerPrefs.txt in persistentDataPath, one "key TAB value" a line, written on every change.</summary>
    public static class PlayerPrefs
    {
        private static string loadedPath;
        private static Dictionary<string, string> prefs;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
        private static Dictionary<string, string> Prefs
        {
            get
            {
                // The file is read again whenever persistentDataPath has changed since the last
                // read.
                if (loadedPath != FilePath)
                {
                    loadedPath = FilePath;
                    prefs = new Dictionary<string, string>();
                    if (File.Exists(loadedPath))
                    {
                        foreach (string line in File.ReadAllLines(loadedPath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) prefs[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                    }
                }
                return prefs;
            }
        }
        public static string GetString(string key)
        {
            string value;
            return Prefs.TryGetValue(key, out value) ? value : "";
        }
        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in prefs) text.Append(pair.Key).Append('\t').Append(pair.Value).Append('\n');
            // Every SetString rewrites the whole file at once, unlike Unity, which writes prefs on
            // quit or on PlayerPrefs.Save.
            File.WriteAllText(loadedPath, text.ToString());
        }
    }

    public class Texture2D : Object
    {
        public int width;
        public int height;
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The rect and pivot are ignored, and the sprite only takes the texture's name.
            return new Sprite { name = texture.name };
        }
    }

    public class AudioClip : Object { }
    public class Material : Object { }

    public class TextAsset : Object
    {
        public byte[] bytes;
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }

    /// <summary>No audio device: it only records what plays.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float panLevel = 1f;
        public bool playOnAwake = true;
        public bool isPlaying;
        public readonly List<AudioClip> playedOneShots = new List<AudioClip>();
        /// <summary>
        /// No sound is made, and isPlaying stays true until Stop. Unity clears it when a clip that
        /// does not loop ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip theClip) { playedOneShots.Add(theClip); }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                // This takes the first enabled camera on an active object in hierarchy order, with
                // no check of the MainCamera tag that Unity uses.
                foreach (GameObject go in Player.SceneObjects())
                {
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled && go.activeInHierarchy) return cam;
                }
                return null;
            }
        }
    }

    public class Canvas : Behaviour { }

    public static class Resources
    {
        /// <summary>Every asset under the Resources folder beside the program.</summary>
        public static Object[] LoadAll(string path)
        {
            // Unlike Unity, which loads from its built resources, files are read from disk on each
            // call in ordinal path order, and each call gives new objects.
            List<Object> result = new List<Object>();
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (Directory.Exists(folder))
            {
                string[] files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string file in files) result.Add(MakeAsset(Path.GetFileName(file), File.ReadAllBytes(file)));
            }
            return result.ToArray();
        }

        /// <summary>.prefab is a view, .png a Texture2D, .wav an AudioClip, .mat a Material, anything else a TextAsset.</summary>
        internal static Object MakeAsset(string theFileName, byte[] theBytes)
        {
            string assetName = Path.GetFileNameWithoutExtension(theFileName);
            Object asset;
            switch (Path.GetExtension(theFileName).ToLowerInvariant())
            {
                case ".prefab": asset = ParseView(assetName, Encoding.UTF8.GetString(theBytes)); break;
                case ".png":
                    // Only width and height are read, from a PNG header at bytes 16 and 20. No
                    // pixels are loaded, and a file too short for them gives 0.
                    asset = new Texture2D { width = BigEndian(theBytes, 16), height = BigEndian(theBytes, 20) };
                    break;
                case ".wav": asset = new AudioClip(); break;
                case ".mat": asset = new Material(); break;
                default: asset = new TextAsset { bytes = theBytes }; break;
            }
            asset.name = assetName;
            return asset;
        }
        private static int BigEndian(byte[] theBytes, int theStart)
        {
            return theBytes.Length < theStart + 4 ? 0 : theBytes[theStart] << 24 | theBytes[theStart + 1] << 16 | theBytes[theStart + 2] << 8 | theBytes[theStart + 3];
        }

        /// <summary>
        /// A view: one object a line, two spaces of indent a level; after the name, pos=X,Y,
        /// size=W,H, inactive, the components Image, Button, Slider, InputField, Canvas,
        /// EventSystem and BoxCollider (of the size), and last Text= with the rest of the line.
        /// </summary>
        private static GameObject ParseView(string theName, string theText)
        {
            GameObject root = new GameObject(theName, true, true);
            List<GameObject> levels = new List<GameObject> { root };
            foreach (string rawLine in theText.Replace("\r", "").Split('\n'))
            {
                if (rawLine.Trim() == "" || rawLine.TrimStart().StartsWith("#")) continue;
                int depth = (rawLine.Length - rawLine.TrimStart(' ').Length) / 2;
                string line = rawLine.Trim();
                string textValue = null;
                int textAt = line.IndexOf("Text=", StringComparison.Ordinal);
                if (textAt >= 0) { textValue = line.Substring(textAt + 5); line = line.Substring(0, textAt).Trim(); }
                string[] tokens = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                GameObject go = depth == 0 ? root : new GameObject(tokens[0], true, true);
                if (depth > 0)
                {
                    Transform parentTra = levels[depth - 1].transform;
                    go.transform.ownParent = parentTra;
                    parentTra.children.Add(go.transform);
                    if (levels.Count > depth) levels.RemoveRange(depth, levels.Count - depth);
                    levels.Add(go);
                }
                RectTransform rectTra = (RectTransform)go.transform;
                for (int i = 1; i < tokens.Length; i++)
                {
                    string[] pair = tokens[i].Split('=');
                    float[] numbers = pair.Length > 1 ? Array.ConvertAll(pair[1].Split(','), s => float.Parse(s, CultureInfo.InvariantCulture)) : null;
                    switch (pair[0])
                    {
                        case "pos": rectTra.localPosition = new Vector3(numbers[0], numbers[1], 0); break;
                        case "size": rectTra.sizeDelta = new Vector2(numbers[0], numbers[1]); break;
                        case "inactive": go.SetActive(false); break;
                        case "Image": go.Attach(new UI.Image()); break;
                        case "Button": go.Attach(new UI.Button()); break;
                        case "Slider": go.Attach(new UI.Slider()); break;
                        case "InputField": go.Attach(new UI.InputField()); break;
                        case "Canvas": go.Attach(new Canvas()); break;
                        case "EventSystem": go.Attach(new EventSystems.EventSystem()); break;
                        case "BoxCollider": go.Attach(new BoxCollider { size = new Vector3(rectTra.sizeDelta.x, rectTra.sizeDelta.y, 10) }); break;
                        default: throw new FormatException("View " + theName + ": unknown word '" + tokens[i] + "'");
                    }
                }
                if (textValue != null) go.Attach(new UI.Text { text = textValue });
            }
            return root;
        }
    }

    /// <summary>A zip archive whose entries are assets named by file name without extension.</summary>
    public class AssetBundle : Object
    {
        private readonly List<Object> assets = new List<Object>();
        internal AssetBundle(byte[] theBytes)
        {
            // The bytes are read as a zip archive, not in Unity's bundle format, and every entry
            // becomes an asset through MakeAsset.
            using (ZipArchive zip = new ZipArchive(new MemoryStream(theBytes), ZipArchiveMode.Read))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    MemoryStream data = new MemoryStream();
                    using (Stream stream = entry.Open()) stream.CopyTo(data);
                    assets.Add(Resources.MakeAsset(entry.Name, data.ToArray()));
                }
            }
        }
        public Object Load(string theName, Type theType)
        {
            return assets.Find(asset => asset.name == theName && theType.IsInstanceOfType(asset));
        }
        public Object[] LoadAll() { return assets.ToArray(); }
        /// <summary>
        /// This does nothing here, while Unity frees the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    /// <summary>file:// reads the file, http(s):// downloads it in the background; isDone tells when it is over.</summary>
    public class WWW
    {
        private static readonly HttpClient client = new HttpClient();
        private volatile bool ownIsDone;
        private long received;
        private long total = -1;
        private byte[] ownBytes;
        public string error;

        public WWW(string url)
        {
            if (url.StartsWith("file://", StringComparison.Ordinal))
            {
                string path = url.Substring(7);
                while (path.StartsWith("//", StringComparison.Ordinal)) path = path.Substring(1);
                try { ownBytes = File.ReadAllBytes(path); }
                catch (Exception e) { error = e.Message; }
                ownIsDone = true;
            }
            else if (url.StartsWith("http://", StringComparison.Ordinal) || url.StartsWith("https://", StringComparison.Ordinal))
            {
                Task.Run(() => Download(url));
            }
            else
            {
                error = "Unsupported URL: '" + url + "'";
                ownIsDone = true;
            }
        }

        private async Task Download(string theUrl)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(theUrl, HttpCompletionOption.ResponseHeadersRead))
                {
                    if (!response.IsSuccessStatusCode) { error = (int)response.StatusCode + " " + response.ReasonPhrase; return; }
                    total = response.Content.Headers.ContentLength ?? -1;
                    MemoryStream data = new MemoryStream();
                    using (Stream stream = await response.Content.ReadAsStreamAsync())
                    {
                        byte[] buffer = new byte[8192];
                        int count;
                        while ((count = await stream.ReadAsync(buffer, 0, buffer.Length)) > 0)
                        {
                            data.Write(buffer, 0, count);
                            received += count;
                        }
                    }
                    ownBytes = data.ToArray();
                }
            }
            catch (Exception e) { error = e.Message; }
            finally { ownIsDone = true; }
        }

        public bool isDone { get { return ownIsDone; } }
        public byte[] bytes { get { return ownBytes ?? new byte[0]; } }
        public float progress { get { return ownIsDone ? 1f : total > 0 ? (float)received / total : 0f; } }
        public AssetBundle assetBundle { get { return ownBytes == null ? null : new AssetBundle(ownBytes); } }
    }
}
