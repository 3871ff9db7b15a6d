// Part of a stand-in for the Unity engine: saved data, kept in a plain text file (a key, a type and a value a line).
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static string m_path = "PlayerPrefs.txt";
		static Dictionary<string, object> m_values;

		// The host can point it at another file, read at first use
		internal static string path
		{
			set
			{
				m_path = value;
				m_values = null;
			}
		}

		static Dictionary<string, object> values
		{
			get
			{
				if (m_values == null)
				{
					m_values = new Dictionary<string, object>();

					if (File.Exists(m_path))
					{
						foreach (string line in File.ReadAllLines(m_path))
						{
							string[] parts = line.Split('\t');

							if (parts[1] == "int")
							{
								m_values[parts[0]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
							}
							else
							{
								m_values[parts[0]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
							}
						}
					}
				}

				return m_values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;

			return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			object value;

			return values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value;
		}

		/// <summary>
		/// Values reach the file only here; Unity also writes PlayerPrefs when the application
		/// quits.
		/// </summary>
		public static void Save()
		{
			List<string> lines = new List<string>();

			foreach (KeyValuePair<string, object> pair in values)
			{
				string type = pair.Value is int ? "int" : "float";
				lines.Add(pair.Key + "\t" + type + "\t" + string.Format(CultureInfo.InvariantCulture, "{0}", pair.Value));
			}

			File.WriteAllLines(m_path, lines);
		}
	}
}
