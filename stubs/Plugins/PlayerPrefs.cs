// Stand-in for the PreviewLabs.PlayerPrefs plugin: a file-backed key store (PlayerPrefs.txt
// under persistentDataPath), written on Flush. A value keeps the text it was stored with, so
// GetString of a key set with SetInt answers the number's text.
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		private static Hashtable values;
		private static string loadedFrom;

		private static string fileName
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		private static Hashtable store()
		{
			// The file is read again whenever persistentDataPath names another file, so changing
			// that path switches stores; the plugin reads its file only once.
			if (values != null && loadedFrom == fileName) return values;
			values = new Hashtable();
			loadedFrom = fileName;
			if (File.Exists(fileName)) {
				foreach (string line in File.ReadAllLines(fileName)) {
					int tab = line.IndexOf('\t');
					if (tab > 0) values[unescape(line.Substring(0, tab))] = unescape(line.Substring(tab + 1));
				}
			}
			return values;
		}

		private static string escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				} else {
					b.Append(s[i]);
				}
			}
			return b.ToString();
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			int v;
			string s = store()[key] as string;
			return s != null && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			string s = store()[key] as string;
			return s != null ? s : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			store()[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static void SetString(string key, string value)
		{
			store()[key] = value == null ? string.Empty : value;
		}

		public static void DeleteAll()
		{
			store().Clear();
		}

		public static void Flush()
		{
			StringBuilder b = new StringBuilder();
			foreach (DictionaryEntry e in store()) b.Append(escape((string)e.Key)).Append('\t').Append(escape((string)e.Value)).Append('\n');
			Directory.CreateDirectory(Path.GetDirectoryName(fileName));
			File.WriteAllText(fileName, b.ToString());
		}
	}
}
