/*
 * Exercises Update.exe end to end under mono. The test stages a program folder and writes sample
 * database and CLIA files, then runs the updater and compares the copies it finds in \NAND Store.
 * Files that existed beforehand are read first and written back afterwards; files that did not
 * exist are deleted, so the device folders end as they began.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Base.Tests
{
	public class UpdateTests : IClassFixture<DeviceFolders>
	{
		//________________________________________________________________________________
		/// <summary>
		/// Update.exe, run with a staged analyzer folder on the boot medium, installs it into
		/// \NAND Store\Iscus and backs up the database files and the CLIA folder into \NAND Store.
		/// </summary>
		[Fact]
		public void StagedFolderAndDatabaseAreCopiedIntoNandStore()
		{
			string staged = "/Hard Disk/GalleVel/Iscus";
			Directory.CreateDirectory(staged + "/de");
			File.WriteAllText(staged + "/Iscus.exe", "program");
			File.WriteAllText(staged + "/de/UserGUI.resources.dll", "texts");
			Directory.CreateDirectory("/NAND Store/MCU/CLIA");
			string[] kept = { "/NAND Store/MCU/IscusDB.sdf", "/NAND Store/MCU/IscusDB.bak", "/NAND Store/MCU/CLIA/Users.dat" };
			byte[][] keptData = new byte[kept.Length][];
			for (int i = 0; i < kept.Length; i++)
			{
				// A null entry marks a file that was absent, which tells the finally block to
				// delete it rather than rewrite it.
				keptData[i] = File.Exists(kept[i]) ? File.ReadAllBytes(kept[i]) : null;
			}
			try
			{
				File.WriteAllText(kept[0], "database");
				File.WriteAllText(kept[1], "backup");
				File.WriteAllText(kept[2], "users");
				// Removing an earlier install makes the asserts see only what this run of
				// Update.exe copied.
				if (Directory.Exists("/NAND Store/Iscus"))
				{
					Directory.Delete("/NAND Store/Iscus", true);
				}

				ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Update.exe") + "\"");
				info.UseShellExecute = false;
				// MONO_IOMAP=all lets mono map Windows-style paths and letter case onto this file
				// system.
				info.EnvironmentVariables["MONO_IOMAP"] = "all";
				using (Process update = Process.Start(info))
				{
					// WaitForExit returns false after 60000 ms, which fails the test instead of
					// waiting on an update that never ends.
					Assert.True(update.WaitForExit(60000));
				}

				Assert.Equal("program", File.ReadAllText("/NAND Store/Iscus/Iscus.exe"));
				Assert.Equal("texts", File.ReadAllText("/NAND Store/Iscus/de/UserGUI.resources.dll"));
				Assert.Equal("database", File.ReadAllText("/NAND Store/IscusDB.sdf"));
				Assert.Equal("backup", File.ReadAllText("/NAND Store/IscusDB.bak"));
				Assert.Equal("users", File.ReadAllText("/NAND Store/CLIA/Users.dat"));
			}
			finally
			{
				// The copies in \NAND Store would be restored into MCU by the next post-update.
				File.Delete("/NAND Store/IscusDB.sdf");
				File.Delete("/NAND Store/IscusDB.bak");
				// Deleting recursively removes the whole staged tree, including its de subfolder.
				Directory.Delete("/Hard Disk/GalleVel", true);
				for (int i = 0; i < kept.Length; i++)
				{
					if (keptData[i] == null)
					{
						File.Delete(kept[i]);
					}
					else
					{
						File.WriteAllBytes(kept[i], keptData[i]);
					}
				}
			}
		}
	}
}
