using System;
using System.Collections.Generic;
using System.IO;

namespace MILEDEX.OSAccess
{
	/// <summary>
	/// An ini file in memory: "key=value" lines, grouped under "[section]" lines. Values before the
	/// first section are top-level values (section ""). Names are matched without regard to case.
	/// </summary>
	public class IniFile
	{
		private class Section
		{
			public string Name;
			public List<string> Keys = new List<string>();
			public Dictionary<string, string> Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

			public Section(string aName)
			{
				Name = aName;
			}
		}

		private List<Section> sections = new List<Section>();

		public IniFile()
		{
			sections.Add(new Section(""));
		}

		//____________________________________________________________________________________
		/// <summary>
		/// Reads the file; lines that are neither a section nor a key are skipped.
		/// </summary>
		public IniFile(StreamReader reader)
			: this()
		{
			string section = "";
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.StartsWith("[") && line.EndsWith("]"))
				{
					section = line.Substring(1, line.Length - 2);
					AddKey(section);
				}
				else if (line.IndexOf('=') > 0)
				{
					SetValue(section, line.Substring(0, line.IndexOf('=')).Trim(), line.Substring(line.IndexOf('=') + 1).Trim());
				}
			}
		}

		//____________________________________________________________________________________
		/// <summary>
		/// Adds the section when it is not there yet.
		/// </summary>
		public void AddKey(string section)
		{
			GetSection(section, true);
		}

		public string GetValue(string key)
		{
			return GetValue("", key);
		}

		//____________________________________________________________________________________
		/// <summary>
		/// Null when the section or the key is missing.
		/// </summary>
		public string GetValue(string section, string key)
		{
			Section aSection = GetSection(section, false);
			string value;
			if ((aSection != null) && aSection.Values.TryGetValue(key, out value))
			{
				return value;
			}
			return null;
		}

		public void SetValue(string key, string value)
		{
			SetValue("", key, value);
		}

		public void SetValue(string section, string key, string value)
		{
			Section aSection = GetSection(section, true);
			if (!aSection.Values.ContainsKey(key))
			{
				aSection.Keys.Add(key);
			}
			aSection.Values[key] = value;
		}

		//____________________________________________________________________________________
		/// <summary>
		/// Writes the top-level values first, then each section in the order it was added.
		/// </summary>
		public void Save(StreamWriter writer)
		{
			foreach (Section aSection in sections)
			{
				if (aSection.Name != "")
				{
					writer.WriteLine("[" + aSection.Name + "]");
				}
				foreach (string key in aSection.Keys)
				{
					writer.WriteLine(key + "=" + aSection.Values[key]);
				}
			}
		}

		private Section GetSection(string name, bool create)
		{
			foreach (Section aSection in sections)
			{
				if (string.Equals(aSection.Name, name, StringComparison.OrdinalIgnoreCase))
				{
					return aSection;
				}
			}
			if (!create)
			{
				return null;
			}
			Section newSection = new Section(name);
			sections.Add(newSection);
			return newSection;
		}
	}
}
