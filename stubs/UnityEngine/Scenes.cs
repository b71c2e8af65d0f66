// Stand-in for the Unity engine (not Unity itself): scenes, resources, prefs, JSON and the app's
// settings. Members marked "host step" are the host's part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static int? next;
        static readonly List<AsyncOperation> operations = new List<AsyncOperation>();

        // Host step: fills the scene with the given build index once the old one is gone.
        public static event Action<int> sceneLoaded;

        public static void LoadScene(int sceneBuildIndex) { next = sceneBuildIndex; }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation op = new AsyncOperation(sceneBuildIndex);
            operations.Add(op);
            return op;
        }

        internal static void LoadPending()
        {
            AsyncOperation op = operations.FirstOrDefault(o => o.allowSceneActivation);
            if (next == null && op != null)
            {
                operations.Remove(op);
                next = op.scene;
            }
            if (next != null)
            {
                int index = next.Value;
                next = null;
                foreach (GameObject go in EngineHost.objects.Where(o => o.transform.parent is null && !o.kept).ToArray())
                {
                    EngineHost.DestroyNow(go);
                }
                EngineHost.Build(() => sceneLoaded?.Invoke(index));
            }
        }
        internal static void Clear()
        {
            next = null;
            operations.Clear();
            sceneLoaded = null;
        }
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal int scene;
        internal AsyncOperation(int scene) { this.scene = scene; }
        /// <summary>
        /// Always 0.9 here; in Unity progress climbs while the scene loads and reaches 1 when
        /// loading is done.
        /// </summary>
        public float progress { get { return 0.9f; } }
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Resources
    {
        static readonly List<KeyValuePair<string, Object>> table = new List<KeyValuePair<string, Object>>();

        // Host step: adds an asset under a path. A GameObject becomes a prefab: out of the scene,
        // its scripts asleep until it is instantiated.
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject go)
            {
                foreach (GameObject n in go.Hierarchy())
                {
                    n.asset = true;
                    EngineHost.objects.Remove(n);
                }
                go.selfActive = true;
            }
            table.Add(new KeyValuePair<string, Object>(path, asset));
        }
        internal static void Clear() { table.Clear(); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            return table.FirstOrDefault(e => e.Key == path && systemTypeInstance.IsInstanceOfType(e.Value)).Value;
        }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            return table.Where(e => (e.Key == path || e.Key.StartsWith(path + "/")) && systemTypeInstance.IsInstanceOfType(e.Value))
                .Select(e => e.Value).ToArray();
        }
        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object GetBuiltinResource(Type type, string path) { return Load(path, type); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Only ints, held in memory for the process and never written to storage, unlike Unity,
        /// which also keeps floats and strings and saves them to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) { return ints.TryGetValue(key, out int v) ? v : 0; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static bool HasKey(string key) { return ints.ContainsKey(key); }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json with public fields added also writes public properties and skips
        /// private fields, unlike Unity's JsonUtility, which writes serializable fields only,
        /// including private ones marked SerializeField.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public enum SystemLanguage { English = 10, Spanish = 34 }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        // The folder comes from the setting PERSISTENT_DATA_PATH, else one under the temp folder.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.GetTempPath(), "unity-standin-data");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }
        // Host step: both are set by the host.
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Quit and OpenURL only write to the log, unlike Unity, which ends the player or opens the
        /// URL.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); }
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static int sleepTimeout { get; set; }
        // Host step: the screen's size in pixels.
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
