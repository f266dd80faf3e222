// Stand-in for the engine's saved preferences (UnityEngine.PlayerPrefs): kept in memory, read at
// first use from a plain text file of key<TAB>value lines, written back by Save().
// The file is the one named by the environment variable PLAYERPREFS, else ~/.playerprefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public static class PlayerPrefs {
        private static Dictionary<string, string> values;
        private static string loadedFrom;

        private static string FilePath {
            get {
                return Environment.GetEnvironmentVariable("PLAYERPREFS")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs");
            }
        }

        private static Dictionary<string, string> Values {
            get {
                // Changing PLAYERPREFS between calls drops unsaved values and reads the other
                // file, whereas Unity keeps one fixed store for the game.
                if (loadedFrom != FilePath) {
                    loadedFrom = FilePath;
                    values = new Dictionary<string, string>();
                    if (File.Exists(loadedFrom)) {
                        foreach (string line in File.ReadAllLines(loadedFrom)) {
                            string[] parts = line.Split('\t', 2);
                            if (parts.Length == 2) {
                                values[parts[0]] = parts[1];
                            }
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) {
            int value;
            return Values.ContainsKey(key) && int.TryParse(Values[key], out value) ? value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "") {
            return Values.ContainsKey(key) ? Values[key] : defaultValue;
        }

        public static void SetInt(string key, int value) {
            Values[key] = value.ToString();
        }

        public static void SetString(string key, string value) {
            Values[key] = value;
        }

        public static bool HasKey(string key) {
            return Values.ContainsKey(key);
        }

        public static void DeleteAll() {
            Values.Clear();
        }

        public static void Save() {
            File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "\t" + pair.Value));
        }
    }
}
