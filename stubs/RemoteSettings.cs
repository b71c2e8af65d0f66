// Stand-in for Unity's RemoteSettings service (not the real one): it reads its keys from a local
// JSON file, whose path is the setting REMOTE_SETTINGS_FILE, and raises Updated once it has read it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();
        static UpdatedEventHandler handlers;
        static string readPath;
        static Dictionary<string, JsonElement> keys = new Dictionary<string, JsonElement>();

        public static event UpdatedEventHandler Updated
        {
            add { handlers += value; Fetch(); }
            remove { handlers -= value; }
        }

        static void Fetch()
        {
            string path = Environment.GetEnvironmentVariable("REMOTE_SETTINGS_FILE");
            if (path == readPath)
            {
                return;
            }
            readPath = path;
            keys = new Dictionary<string, JsonElement>();
            if (File.Exists(path))
            {
                keys = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path));
                handlers?.Invoke();
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            Fetch();
            return keys.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            Fetch();
            return keys.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }
    }
}
