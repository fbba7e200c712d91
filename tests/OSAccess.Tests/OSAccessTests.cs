using System;
using System.IO;
using MILEDEX.OSAccess;
using Xunit;

namespace OSAccess.Tests
{
	public class OSAccessTests : IClassFixture<DeviceFolders>
	{
		//________________________________________________________________________________
		/// <summary>
		/// Migration copies a file from the SD card's migrate folder into \NAND Store.
		/// </summary>
		[Fact]
		public void MigrateFileFromCopiesIntoNandStore()
		{
			string migrateFolder = Path.Combine(OS_Access.SDMEM_CARD, OS_Access.MIGRATE_FOLDER);
			Directory.CreateDirectory(migrateFolder);
			File.WriteAllText(Path.Combine(migrateFolder, "Aliases.xml"), "<Aliases/>");
			OS_Access.MigrateFileFrom(OS_Access.SDMEM_CARD, "Aliases.xml");
			Assert.Equal("<Aliases/>", File.ReadAllText(@"\NAND Store\Aliases.xml"));
		}

		//________________________________________________________________________________
		/// <summary>
		/// A key set under a section, and one at top level, are read back after saving.
		/// </summary>
		[Fact]
		public void IniFileSavesAKeyAndReadsItBack()
		{
			MemoryStream stream = new MemoryStream();
			IniFile iniFile = new IniFile();
			iniFile.AddKey("ControlSamples");
			iniFile.SetValue("ControlSamples", "Lot", "T1234");
			iniFile.SetValue("UsingReagentKit", "1");
			StreamWriter writer = new StreamWriter(stream);
			iniFile.Save(writer);
			writer.Flush();
			stream.Position = 0;

			IniFile readBack = new IniFile(new StreamReader(stream));
			Assert.Equal("T1234", readBack.GetValue("ControlSamples", "Lot"));
			Assert.Equal("1", readBack.GetValue("UsingReagentKit"));
			Assert.Null(readBack.GetValue("ControlSamples", "ExpireDate"));
		}

		//________________________________________________________________________________
		/// <summary>
		/// Only one instance runs: a second one is refused until the first has ended.
		/// </summary>
		[Fact]
		public void OnlyTheFirstInstanceRuns()
		{
			string name = "OSAccessTest" + Guid.NewGuid().ToString("N");
			using (AppExecutionManager first = new AppExecutionManager(name))
			{
				Assert.True(first.IsFirstInstance);
				using (AppExecutionManager second = new AppExecutionManager(name))
				{
					Assert.False(second.IsFirstInstance);
				}
			}
			using (AppExecutionManager afterwards = new AppExecutionManager(name))
			{
				Assert.True(afterwards.IsFirstInstance);
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// A control outside its limits prevents only the analyses the prevent selection names,
		/// and only while its level's check is active.
		/// </summary>
		[Fact]
		public void ControlsOutsideLimitsPreventTheSelectedAnalyses()
		{
			ControlLevels levels = new ControlLevels();
			levels.PreventSelection = PreventSelection.PreventNormalAnalyses;
			levels.Low.Min.Glucose.Value = 2.0;
			levels.Low.Max.Glucose.Value = 3.0;
			levels.Low.Last.Glucose.Value = 3.5;
			Assert.True(levels.OkToRunNormalSamples(0x01));

			levels.Low.ActivateControlsCheck = true;
			Assert.False(levels.OkToRunNormalSamples(0x01));
			Assert.True(levels.OkToRunNormalSamples(0x02));
			Assert.True(levels.OKToRunBatchSamples(0x01));
		}
	}
}
