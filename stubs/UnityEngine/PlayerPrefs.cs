// A stand-in for the Unity engine's PlayerPrefs and Resources, not Unity itself.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the player's preferences in memory.
    /// </summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// In memory only; Unity's PlayerPrefs persist between runs.
        /// </summary>
        private static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return values.GetValueOrDefault(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }

    /// <summary>
    /// Loads assets from Resources/&lt;path&gt;.json under the current directory.
    /// </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine("Resources", path + ".json");
            if (!File.Exists(file))
            {
                return null;
            }
            return JsonSerializer.Deserialize<T>(File.ReadAllText(file), new JsonSerializerOptions { IncludeFields = true });
        }
    }
}
