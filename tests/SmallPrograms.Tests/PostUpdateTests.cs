using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PostUpdate;
using Xunit;

namespace SmallPrograms.Tests
{
	public class PostUpdateTests
	{
		//________________________________________________________________________________
		/// <summary>
		/// PostUpdate puts the CLIA folder, the database files and the logs saved in \NAND Store
		/// back into \NAND Store\MCU, and copies the language folder chosen in
		/// FormSelectLanguageGroup from the boot medium.
		/// </summary>
		[Fact]
		public void BackupsAreRestoredAndTheChosenLanguageIsCopied()
		{
			string nand = "/NAND Store/", mcu = "/NAND Store/MCU/";
			List<string> changed = new List<string> { nand + "CLIA", mcu + "CLIA", mcu + "de", nand + "Logfile.txt", "/Hard Disk/TalleVio" };
			foreach (string name in new string[] { "IscusDB.sdf", "IscusDB.bak", "ActivityLog.txt", "AirGapLog.txt",
				"TemperatureLog.txt", "CellTemperatureLog.txt", "ProdLog.txt", "AllProdLog.txt", "QCData.txt" })
			{
				changed.Add(nand + name);
				changed.Add(mcu + name);
			}
			using (new SavedPaths(changed.ToArray()))
			{
				Directory.CreateDirectory(nand + "CLIA");
				File.WriteAllText(nand + "CLIA/Users.dat", "users");
				File.WriteAllText(nand + "IscusDB.sdf", "database");
				File.WriteAllText(nand + "IscusDB.bak", "backup");
				File.WriteAllText(nand + "ActivityLog.txt", "activity");
				Directory.CreateDirectory("/Hard Disk/TalleVio/de");
				File.WriteAllText("/Hard Disk/TalleVio/de/UserGUI.resources.dll", "texts");

				// The operator takes Central Europe, where German is offered: this machine
				// supports the locale and the medium has the folder.
				bool germanOffered = false;
				Timer timer = new Timer();
				timer.Interval = 300;
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms)
					{
						FormSelectLanguageGroup languages = form as FormSelectLanguageGroup;
						if (languages != null && languages.Visible)
						{
							timer.Stop();
							germanOffered = languages.cbGerman.Enabled && languages.cbGerman.Checked;
							languages.cbCentralEurope.Checked = true;
							((Button)languages.Controls.Find("btnOK", true)[0]).PerformClick();
							break;
						}
					}
				};
				timer.Start();
				typeof(Controller).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });

				Assert.True(germanOffered);
				Assert.Equal("texts", File.ReadAllText(mcu + "de/UserGUI.resources.dll"));
				Assert.Equal("users", File.ReadAllText(mcu + "CLIA/Users.dat"));
				Assert.False(Directory.Exists(nand + "CLIA"));
				Assert.Equal("database", File.ReadAllText(mcu + "IscusDB.sdf"));
				Assert.Equal("backup", File.ReadAllText(mcu + "IscusDB.bak"));
				Assert.Equal("activity", File.ReadAllText(mcu + "ActivityLog.txt"));
				Assert.False(File.Exists(nand + "ActivityLog.txt"));
			}
		}
	}
}
