using System;
using System.Collections.Generic;
using System.IO;

namespace SmallPrograms.Tests
{
	/// <summary>
	/// Keeps the files and folders a test changes in the shared device folders and puts them
	/// back as they were when disposed: what the test added goes, what it changed comes back.
	/// </summary>
	class SavedPaths : IDisposable
	{
		private string[] paths;
		private List<string> folders = new List<string>();
		private Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

		public SavedPaths(params string[] paths)
		{
			this.paths = paths;
			foreach (string path in paths)
			{
				if (Directory.Exists(path))
				{
					folders.Add(path);
					folders.AddRange(Directory.GetDirectories(path, "*", SearchOption.AllDirectories));
					foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
					{
						files[file] = File.ReadAllBytes(file);
					}
				}
				else if (File.Exists(path))
				{
					files[path] = File.ReadAllBytes(path);
				}
			}
		}

		public void Dispose()
		{
			foreach (string path in paths)
			{
				if (Directory.Exists(path))
				{
					Directory.Delete(path, true);
				}
				else if (File.Exists(path))
				{
					File.Delete(path);
				}
			}
			foreach (string folder in folders)
			{
				Directory.CreateDirectory(folder);
			}
			foreach (KeyValuePair<string, byte[]> file in files)
			{
				File.WriteAllBytes(file.Key, file.Value);
			}
		}
	}
}
