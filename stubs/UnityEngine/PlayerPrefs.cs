// Stand-in for UnityEngine.PlayerPrefs: a real key store, in memory; the host may read and write it
// as a file (Load/Write) so that a later run sees the saves. A change of a value is traced.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        static void Set(string key, object value)
        {
            if (values.TryGetValue(key, out object old) && Equals(old, value)) return;
            values[key] = value;
            Trace.Write($"pref {key} = {Format(value)}");
        }

        /// A value as the host writes it: an int, a float with a dot, else text.
        public static void Preset(string key, object value) => values[key] = value;

        static string Format(object value) => value is float f ? f.ToString("0.0######", CultureInfo.InvariantCulture) : value.ToString();

        public static void Load(string path)
        {
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length < 3) continue;
                string text = string.Join("\t", parts, 2, parts.Length - 2);
                values[parts[0]] = parts[1] == "int" ? int.Parse(text, CultureInfo.InvariantCulture)
                    : parts[1] == "float" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
            }
        }

        public static void Write(string path)
        {
            var lines = new List<string>();
            foreach (var pair in values)
                lines.Add($"{pair.Key}\t{(pair.Value is int ? "int" : pair.Value is float ? "float" : "string")}\t{Format(pair.Value)}");
            File.WriteAllLines(path, lines);
        }
    }
}
