/*
 * Keeps the lot number and expiry date of each consumable, reads them from an INI file on the
 * device and writes them back with one compliance log line per entry. UsingReagentKit picks
 * between a single reagent kit section and four separate reagent sections plus one calibrator. The
 * static FormRegisterLotAndExpireDate.UsingCalibratorB picks calibrator B or A in both the reader
 * and the writer. If that flag changes between a load and a save, the other calibrator's section
 * is left out of the rewritten file. Control samples, glutamate reagent and rinsing fluid are
 * handled in both modes.
 */
namespace CLIAModule
{
	using System;
	using System.IO;
	using MILEDEX.OSAccess;

	public class LotsAndExpireDates
	{
		/// <summary>
		/// Both the reader and the writer use this one path, so the saved file is the one read on
		/// the next load.
		/// </summary>
		private static string LotsAndExpireDatesIni = @"\NAND Store\MCU\CLIA\LotsAndExpireDates.ini";
		public static string ControlSamplesKey = "ControlSamples";
		private static string ReagentKitKey = "ReagentKit";
		private static string ReagentKitKeyB = "ReagentKitB";
		/// <summary>
		/// This is read and written with no value name, unlike the other sections, which each hold
		/// a Lot and an ExpireDate value.
		/// </summary>
		private static string UsingReagentKitKey = "UsingReagentKit";
		private static string ReagentGlutamateKey = "ReagentGlutamate";
		private static string ReagentGlucoseKey = "ReagentGlucose";
		private static string ReagentLactateKey = "ReagentLactate";
		private static string ReagentPyruvateKey = "ReagentPyruvate";
		private static string ReagentGlycerolKey = "ReagentGlycerol";
		private static string CalibratorAKey = "CalibratorA";
		private static string CalibratorBKey = "CalibratorB";
		private static string RinsingFluidKey = "RinsingFluid";
		private static string LotName = "Lot";
		private static string ExpireDateName = "ExpireDate";

		public LotAndExpireDate ControlSamples;
		public LotAndExpireDate ReagentKit;
		public LotAndExpireDate ReagentGlucose;
		public LotAndExpireDate ReagentLactate;
		public LotAndExpireDate ReagentPyruvate;
		public LotAndExpireDate ReagentGlycerol;
		public LotAndExpireDate ReagentGlutamate;
		public LotAndExpireDate CalibratorA;
		public LotAndExpireDate CalibratorB;
		public LotAndExpireDate RinsingFluid;
		/// <summary>
		/// Stays true when the stored flag is missing or unreadable, because the loader's catch
		/// sets it back to true.
		/// </summary>
		public bool UsingReagentKit = true;

		/// <summary>
		/// Every entry starts with an empty lot and an expiry one month after construction. Any
		/// entry that loading skips keeps these values, so an object built on the 15th of a month
		/// expires on the 15th of the next.
		/// </summary>
		public LotsAndExpireDates()
		{
			this.ControlSamples = new LotAndExpireDate("", System.DateTime.Now.AddMonths(1));
			this.ReagentKit = new LotAndExpireDate("", System.DateTime.Now.AddMonths(1));
			this.ReagentGlutamate = new LotAndExpireDate("", System.DateTime.Now.AddMonths(1));
			this.ReagentGlucose = new LotAndExpireDate("", System.DateTime.Now.AddMonths(1));
			this.ReagentLactate = new LotAndExpireDate("", System.DateTime.Now.AddMonths(1));
			this.ReagentPyruvate = new LotAndExpireDate("", System.DateTime.Now.AddMonths(1));
			this.ReagentGlycerol = new LotAndExpireDate("", System.DateTime.Now.AddMonths(1));
			this.CalibratorA = new LotAndExpireDate("", System.DateTime.Now.AddMonths(1));
			this.CalibratorB = new LotAndExpireDate("", System.DateTime.Now.AddMonths(1));
			this.RinsingFluid = new LotAndExpireDate("", System.DateTime.Now.AddMonths(1));
		}

		/// <summary>
		/// The control samples values and the reagent kit date have no guard of their own. A
		/// missing file, a missing value or an unparsable date there is swallowed by the outer
		/// catch, which stops the load at that point. Entries after that point, including rinsing
		/// fluid and glutamate, keep their earlier values.
		/// </summary>
		public void GetLotsAndExpireDates()
		{
			try
			{
				using (StreamReader sr = new StreamReader(LotsAndExpireDatesIni))
				{
					IniFile iniFile = new IniFile(sr);

					this.ControlSamples.Lot = iniFile.GetValue(ControlSamplesKey, LotName);
					// DateTime.Parse reads with the current culture, and the writer stores dates
					// with ToShortDateString in the current culture. Reading therefore relies on
					// both running under the same culture.
					this.ControlSamples.ExpireDate = System.DateTime.Parse(iniFile.GetValue(ControlSamplesKey, ExpireDateName));

					// Only the exact text "1" selects kit mode. "0" or any other text selects
					// separate reagents, and an exception selects kit mode.
					try {UsingReagentKit = iniFile.GetValue(UsingReagentKitKey).Equals("1");}
					catch {UsingReagentKit = true;}

					if (UsingReagentKit)
					{
						try {this.ReagentKit.Lot = iniFile.GetValue(ReagentKitKey, LotName);} catch{}
						this.ReagentKit.ExpireDate = System.DateTime.Parse(iniFile.GetValue(ReagentKitKey, ExpireDateName));
					}
					else
					{
						// Lot is assigned before the date is parsed. If parsing fails, the lot is
						// already replaced but the expiry keeps its old value.
						try {this.ReagentGlucose.Lot = iniFile.GetValue(ReagentGlucoseKey, LotName);
							this.ReagentGlucose.ExpireDate = System.DateTime.Parse(iniFile.GetValue(ReagentGlucoseKey, ExpireDateName));} catch{}
						try {this.ReagentLactate.Lot = iniFile.GetValue(ReagentLactateKey, LotName);
							this.ReagentLactate.ExpireDate = System.DateTime.Parse(iniFile.GetValue(ReagentLactateKey, ExpireDateName));} catch{}
						try {this.ReagentPyruvate.Lot = iniFile.GetValue(ReagentPyruvateKey, LotName);
							this.ReagentPyruvate.ExpireDate = System.DateTime.Parse(iniFile.GetValue(ReagentPyruvateKey, ExpireDateName));} catch{}
						try {this.ReagentGlycerol.Lot = iniFile.GetValue(ReagentGlycerolKey, LotName);
							this.ReagentGlycerol.ExpireDate = System.DateTime.Parse(iniFile.GetValue(ReagentGlycerolKey, ExpireDateName));} catch{}

						// The writer consults this same static flag, so the calibrator read here
						// is the one that will be written back.
						if (FormRegisterLotAndExpireDate.UsingCalibratorB)
						{
							try {this.CalibratorB.Lot = iniFile.GetValue(CalibratorBKey, LotName);
								this.CalibratorB.ExpireDate = System.DateTime.Parse(iniFile.GetValue(CalibratorBKey, ExpireDateName));} catch{}
						}
						else
						{
							try {this.CalibratorA.Lot = iniFile.GetValue(CalibratorAKey, LotName);
								this.CalibratorA.ExpireDate = System.DateTime.Parse(iniFile.GetValue(CalibratorAKey, ExpireDateName));} catch{}
						}
					}

					// These two entries are read whatever the reagent mode.
					try {this.RinsingFluid.Lot = iniFile.GetValue(RinsingFluidKey, LotName);
						this.RinsingFluid.ExpireDate = System.DateTime.Parse(iniFile.GetValue(RinsingFluidKey, ExpireDateName));} catch{}
					try {this.ReagentGlutamate.Lot = iniFile.GetValue(ReagentGlutamateKey, LotName);
						this.ReagentGlutamate.ExpireDate = System.DateTime.Parse(iniFile.GetValue(ReagentGlutamateKey, ExpireDateName));} catch{}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Overwrites the whole file and appends one compliance log line per entry under aUser. The
		/// file is opened without truncating and emptied just before Save, so a failure before Save
		/// leaves it as it was. Log lines already written are not rolled back. False when the save
		/// failed.
		/// </summary>
		public bool SetLotsAndExpireDates(string aUser)
		{
			IniFile iniFile;

			try
			{
				// OpenOrCreate creates the file if it is absent. Disposing the writer at the end
				// of the block flushes and closes the underlying stream.
				using (StreamWriter sw = new StreamWriter(new FileStream(LotsAndExpireDatesIni, FileMode.OpenOrCreate)))
				{
					iniFile = new IniFile();
					
					iniFile.AddKey(ControlSamplesKey);
					iniFile.SetValue(ControlSamplesKey, LotName, this.ControlSamples.Lot);
					iniFile.SetValue(ControlSamplesKey, ExpireDateName, this.ControlSamples.ExpireDate.ToShortDateString());
					
					if (UsingReagentKit)
					{
						iniFile.AddKey(ReagentKitKey);
						iniFile.SetValue(ReagentKitKey, LotName, this.ReagentKit.Lot);
						iniFile.SetValue(ReagentKitKey, ExpireDateName, this.ReagentKit.ExpireDate.ToShortDateString());
						// Kit mode stores the flag as "1", and the separate-reagent branch stores
						// "0", so the next load takes the same branch.
						iniFile.SetValue(UsingReagentKitKey, "1");
						// This kit line is logged even when the lot is empty, and its date uses
						// the short date format rather than year-month. Each logged lot is
						// prefixed with a literal T.
						MILEDEX.OSAccess.CLIA.AppendToCLIALog(string.Format("\"Reagent Kit\",\"Lot: T{0} Expire Date: {1}\"", this.ReagentKit.Lot, this.ReagentKit.ExpireDate.ToShortDateString()), aUser);
					}
					else
					{
						// The whole file is replaced, so sections left unwritten in this mode,
						// such as the reagent kit, are gone from the file after the save.
						iniFile.AddKey(ReagentGlucoseKey);
						iniFile.SetValue(ReagentGlucoseKey, LotName, this.ReagentGlucose.Lot);
						iniFile.SetValue(ReagentGlucoseKey, ExpireDateName, this.ReagentGlucose.ExpireDate.ToShortDateString());
						iniFile.AddKey(ReagentLactateKey);
						iniFile.SetValue(ReagentLactateKey, LotName, this.ReagentLactate.Lot);
						iniFile.SetValue(ReagentLactateKey, ExpireDateName, this.ReagentLactate.ExpireDate.ToShortDateString());
						iniFile.AddKey(ReagentPyruvateKey);
						iniFile.SetValue(ReagentPyruvateKey, LotName, this.ReagentPyruvate.Lot);
						iniFile.SetValue(ReagentPyruvateKey, ExpireDateName, this.ReagentPyruvate.ExpireDate.ToShortDateString());
						iniFile.AddKey(ReagentGlycerolKey);
						iniFile.SetValue(ReagentGlycerolKey, LotName, this.ReagentGlycerol.Lot);
						iniFile.SetValue(ReagentGlycerolKey, ExpireDateName, this.ReagentGlycerol.ExpireDate.ToShortDateString());

						if (FormRegisterLotAndExpireDate.UsingCalibratorB)
						{
							iniFile.AddKey(CalibratorBKey);
							iniFile.SetValue(CalibratorBKey, LotName, this.CalibratorB.Lot);
							iniFile.SetValue(CalibratorBKey, ExpireDateName, this.CalibratorB.ExpireDate.ToShortDateString());
						}
						else
						{
							iniFile.AddKey(CalibratorAKey);
							iniFile.SetValue(CalibratorAKey, LotName, this.CalibratorA.Lot);
							iniFile.SetValue(CalibratorAKey, ExpireDateName, this.CalibratorA.ExpireDate.ToShortDateString());
						}

						iniFile.SetValue(UsingReagentKitKey, "0");
						// An entry with an empty lot is still written to the file but produces no
						// log line. A glucose expiry in the third month is logged as its year, a
						// dash and 03, dropping the day.
						if (!this.ReagentGlucose.Lot.Equals(""))
							MILEDEX.OSAccess.CLIA.AppendToCLIALog(string.Format("\"Reagent Glucose\",\"Lot: T{0} Expire Date: {1}\"", this.ReagentGlucose.Lot, this.ReagentGlucose.ExpireDate.ToString("yyyy-MM")), aUser);
						if (!this.ReagentLactate.Lot.Equals(""))
							MILEDEX.OSAccess.CLIA.AppendToCLIALog(string.Format("\"Reagent Lactate\",\"Lot: T{0} Expire Date: {1}\"", this.ReagentLactate.Lot, this.ReagentLactate.ExpireDate.ToString("yyyy-MM")), aUser);
						if (!this.ReagentPyruvate.Lot.Equals(""))
							MILEDEX.OSAccess.CLIA.AppendToCLIALog(string.Format("\"Reagent Pyruvate\",\"Lot: T{0} Expire Date: {1}\"", this.ReagentPyruvate.Lot, this.ReagentPyruvate.ExpireDate.ToString("yyyy-MM")), aUser);
						if (!this.ReagentGlycerol.Lot.Equals(""))
							MILEDEX.OSAccess.CLIA.AppendToCLIALog(string.Format("\"Reagent Glycerol\",\"Lot: T{0} Expire Date: {1}\"", this.ReagentGlycerol.Lot, this.ReagentGlycerol.ExpireDate.ToString("yyyy-MM")), aUser);
						if (FormRegisterLotAndExpireDate.UsingCalibratorB)
						{
							if (!this.CalibratorB.Lot.Equals(""))
								MILEDEX.OSAccess.CLIA.AppendToCLIALog(string.Format("\"Calibrator B\",\"Lot: T{0} Expire Date: {1}\"", this.CalibratorB.Lot, this.CalibratorB.ExpireDate.ToString("yyyy-MM")), aUser);
						}
						else
						{
							if (!this.CalibratorA.Lot.Equals(""))
								MILEDEX.OSAccess.CLIA.AppendToCLIALog(string.Format("\"Calibrator A\",\"Lot: T{0} Expire Date: {1}\"", this.CalibratorA.Lot, this.CalibratorA.ExpireDate.ToString("yyyy-MM")), aUser);
						}
					}

					// Glutamate is written and logged in both modes.
					iniFile.AddKey(ReagentGlutamateKey);
					iniFile.SetValue(ReagentGlutamateKey, LotName, this.ReagentGlutamate.Lot);
					iniFile.SetValue(ReagentGlutamateKey, ExpireDateName, this.ReagentGlutamate.ExpireDate.ToShortDateString());
					if (!this.ReagentGlutamate.Lot.Equals(""))
						MILEDEX.OSAccess.CLIA.AppendToCLIALog(string.Format("\"Reagent Glutamate\",\"Lot: T{0} Expire Date: {1}\"", this.ReagentGlutamate.Lot, this.ReagentGlutamate.ExpireDate.ToString("yyyy-MM")), aUser);

					// Control samples are logged unconditionally, even with an empty lot.
					MILEDEX.OSAccess.CLIA.AppendToCLIALog(string.Format("\"Control Samples\",\"Lot: T{0} Expire Date: {1}\"", this.ControlSamples.Lot, this.ControlSamples.ExpireDate.ToString("yyyy-MM")), aUser);
					
					iniFile.AddKey(RinsingFluidKey);
					iniFile.SetValue(RinsingFluidKey, LotName, this.RinsingFluid.Lot);
					iniFile.SetValue(RinsingFluidKey, ExpireDateName, this.RinsingFluid.ExpireDate.ToShortDateString());
					if (!this.RinsingFluid.Lot.Equals(""))
						MILEDEX.OSAccess.CLIA.AppendToCLIALog(string.Format("\"Rinsing Fluid\",\"Lot: T{0} Expire Date: {1}\"", this.RinsingFluid.Lot, this.RinsingFluid.ExpireDate.ToString("yyyy-MM")), aUser);

					// Nothing reaches the file until this call. Everything before only builds the
					// in-memory copy, so an exception earlier leaves the file as it was.
					sw.BaseStream.SetLength(0);
					iniFile.Save(sw);
				}
				// This is reached only after Save has run and the writer has been disposed.
				return true;
			}
			catch
			{
				// Any exception lands here, whether from opening the file, from the INI calls or
				// from a log append.
				return false;
			}
		}
	}
}
