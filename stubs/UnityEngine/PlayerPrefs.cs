// Stand-in for UnityEngine.PlayerPrefs (outside code, not in the repository). Kept in memory and in
// "playerprefs.txt" under Application.persistentDataPath: one "key<TAB>value" a line, UTF-8.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> sInts;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
        }

        // Read from the file on first access after start or Reset.
        private static Dictionary<string, int> Ints
        {
            get
            {
                if (sInts == null)
                {
                    sInts = new Dictionary<string, int>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                        {
                            int tab = line.LastIndexOf('\t');
                            if (tab > 0)
                                sInts[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1), CultureInfo.InvariantCulture);
                        }
                    }
                }
                return sInts;
            }
        }

        public static void SetInt(string key, int value)
        {
            Ints[key] = value;
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, int> pair in Ints)
                sb.Append(pair.Key).Append('\t').Append(pair.Value.ToString(CultureInfo.InvariantCulture)).Append('\n');
            File.WriteAllText(FilePath, sb.ToString(), new UTF8Encoding(false));
        }

        // For Engine.Boot: drops the in-memory values, so the next access reads the file again.
        public static void Reset()
        {
            sInts = null;
        }
    }
}
