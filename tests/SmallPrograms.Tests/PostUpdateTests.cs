using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PostUpdate;
using Xunit;

namespace SmallPrograms.Tests
{
	public class PostUpdateTests : IClassFixture<DeviceFolders>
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
			List<string> changed = new List<string> { nand + "CLIA", mcu + "CLIA", mcu + "sr", nand + "Logfile.txt", "/Hard Disk/TalleVio" };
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
				Directory.CreateDirectory("/Hard Disk/TalleVio/sr");
				File.WriteAllText("/Hard Disk/TalleVio/sr/UserGUI.resources.dll", "texts");

				// The operator takes Eastern Europe, where Serbian is offered: this machine
				// supports the locale (sr_RS@latin) and the medium has the folder.
				bool serbianOffered = false;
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
							serbianOffered = languages.cbSerbian.Enabled && languages.cbSerbian.Checked;
							languages.cbEasternEurope.Checked = true;
							((Button)languages.Controls.Find("btnOK", true)[0]).PerformClick();
							break;
						}
					}
				};
				timer.Start();
				typeof(Controller).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new string[0] });

				Assert.True(serbianOffered);
				Assert.Equal("texts", File.ReadAllText(mcu + "sr/UserGUI.resources.dll"));
				Assert.Equal("users", File.ReadAllText(mcu + "CLIA/Users.dat"));
				Assert.False(Directory.Exists(nand + "CLIA"));
				Assert.Equal("database", File.ReadAllText(mcu + "IscusDB.sdf"));
				Assert.Equal("backup", File.ReadAllText(mcu + "IscusDB.bak"));
				Assert.Equal("activity", File.ReadAllText(mcu + "ActivityLog.txt"));
				Assert.False(File.Exists(nand + "ActivityLog.txt"));
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// Chinese is offered, and with it the Asia region, when this machine supports the locale
		/// (zh_CN) and the medium has the folder.
		/// </summary>
		[Fact]
		public void ChineseIsOfferedWhenTheMediumHasItsFolder()
		{
			string source = Controller.LANGUAGE_SOURCE_DIRECTORY;
			using (new SavedPaths("/Hard Disk/TalleVio"))
			{
				if (Directory.Exists("/Hard Disk/TalleVio"))
				{
					Directory.Delete("/Hard Disk/TalleVio", true);
				}
				Directory.CreateDirectory("/Hard Disk/TalleVio/zh-CN");
				Controller.LANGUAGE_SOURCE_DIRECTORY = @"\Hard Disk\TalleVio\";
				FormSelectLanguageGroup languages = new FormSelectLanguageGroup();
				try
				{
					languages.Show();
					Assert.True(languages.cbChinese.Enabled && languages.cbChinese.Checked);
					Assert.True(languages.cbAsia.Enabled);
				}
				finally
				{
					languages.Close();
					Controller.LANGUAGE_SOURCE_DIRECTORY = source;
				}
			}
		}
	}
}
