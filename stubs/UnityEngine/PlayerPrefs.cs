// Stand-in for the Unity engine: saved preferences, kept in memory and in the file the start names.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    /// <summary>
    /// Whole numbers and strings by key. The file holds one line per key: key, type (i or s) and
    /// value, separated by tabs, with \\, \t and \n escaped.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string filePath;

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object value) && value is int number ? number : defaultValue;

        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object value) && value is string text ? text : defaultValue;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            values.Remove(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }

        /// <summary>
        /// Host: keeps the prefs in this file from now on, starting from its content when it exists.
        /// </summary>
        public static void Load(string path)
        {
            filePath = path;
            values.Clear();
            if (!File.Exists(path))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                string key = Unescape(parts[0]);
                string value = Unescape(parts[2]);
                switch (parts[1])
                {
                    case "i":
                        values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    default:
                        values[key] = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the file, when the host named one.
        /// </summary>
        public static void Save()
        {
            if (filePath == null)
            {
                return;
            }
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in values)
            {
                string type = pair.Value is int ? "i" : "s";
                string value = string.Format(CultureInfo.InvariantCulture, "{0}", pair.Value);
                text.Append(Escape(pair.Key)).Append('\t').Append(type).Append('\t').Append(Escape(value)).Append('\n');
            }
            File.WriteAllText(filePath, text.ToString());
        }

        static string Escape(string text) => text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");

        static string Unescape(string text) => Regex.Replace(text, @"\\(.)", match => match.Groups[1].Value == "t" ? "\t" : match.Groups[1].Value == "n" ? "\n" : match.Groups[1].Value);
    }
}
