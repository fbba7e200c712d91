using System;
using System.IO;

/// <summary>
/// The device's own folders (\NAND Store, \SDMEM, \Hard Disk, \Temp) as the tests found them: kept
/// aside, and put back when disposed (what the tests added goes, what they changed comes back). In
/// between \NAND Store\MCU, the program folder every device has, is there. Shared by the test projects.
/// </summary>
public class DeviceFolders : IDisposable
{
	static readonly string[] FOLDERS = { "/NAND Store", "/SDMEM", "/Hard Disk", "/Temp" };
	readonly string kept = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

	public DeviceFolders()
	{
		foreach (string folder in FOLDERS)
		{
			if (Directory.Exists(folder))
				Copy(folder, kept + folder);
		}
		Directory.CreateDirectory("/NAND Store/MCU");
	}

	static void Copy(string from, string to)
	{
		Directory.CreateDirectory(to);
		foreach (string file in Directory.GetFiles(from))
		{
			string target = Path.Combine(to, Path.GetFileName(file));
			File.Copy(file, target, true);
			File.SetLastWriteTime(target, File.GetLastWriteTime(file));
		}
		foreach (string folder in Directory.GetDirectories(from))
		{
			Copy(folder, Path.Combine(to, Path.GetFileName(folder)));
		}
	}

	public virtual void Dispose()
	{
		foreach (string folder in FOLDERS)
		{
			if (Directory.Exists(folder))
			{
				foreach (string inside in Directory.GetDirectories(folder))
					Directory.Delete(inside, true);
				foreach (string file in Directory.GetFiles(folder))
					File.Delete(file);
			}
			if (Directory.Exists(kept + folder))
				Copy(kept + folder, folder);
			else if (Directory.Exists(folder))
				Directory.Delete(folder);
		}
		if (Directory.Exists(kept))
			Directory.Delete(kept, true);
	}
}
