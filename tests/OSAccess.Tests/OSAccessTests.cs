using System;
using System.IO;
using MILEDEX.OSAccess;
using Xunit;

namespace OSAccess.Tests
{
	public class OSAccessTests
	{
		//________________________________________________________________________________
		/// <summary>
		/// Migration copies a file from the SD card's migrate folder into \NAND Store.
		/// </summary>
		[Fact]
		public void MigrateFileFromCopiesIntoNandStore()
		{
			string migrateFolder = Path.Combine(OS_Access.SDMEM_CARD, OS_Access.MIGRATE_FOLDER);
			string createdFolder = Directory.Exists(OS_Access.SDMEM_CARD)
				? (Directory.Exists(migrateFolder) ? null : migrateFolder) : OS_Access.SDMEM_CARD;
			string fileName = "OSAccessTest" + Guid.NewGuid().ToString("N") + ".xml";
			string migrated = @"\NAND Store\" + fileName;
			Directory.CreateDirectory(migrateFolder);
			try
			{
				File.WriteAllText(Path.Combine(migrateFolder, fileName), "<Aliases/>");
				OS_Access.MigrateFileFrom(OS_Access.SDMEM_CARD, fileName);
				Assert.Equal("<Aliases/>", File.ReadAllText(migrated));
			}
			finally
			{
				File.Delete(migrated);
				File.Delete(Path.Combine(migrateFolder, fileName));
				if (createdFolder != null)
				{
					Directory.Delete(createdFolder, true);
				}
			}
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
