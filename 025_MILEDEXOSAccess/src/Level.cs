namespace MILEDEX.OSAccess
{
	/// <summary>
	/// One value of one analyte; Name is the analyte code ("Glucose", ...).
	/// </summary>
	public class AnalyteValue
	{
		public string Name;
		public double Value;

		public AnalyteValue(string aName, double aValue)
		{
			Name = aName;
			Value = aValue;
		}
	}

	/// <summary>
	/// A value for each of the five CLIA analytes.
	/// </summary>
	public class AnalyteValues
	{
		public AnalyteValue Glucose;
		public AnalyteValue Lactate;
		public AnalyteValue Pyruvate;
		public AnalyteValue Glycerol;
		public AnalyteValue Glutamate;

		public AnalyteValues(double aValue)
		{
			Glucose = new AnalyteValue("Glucose", aValue);
			Lactate = new AnalyteValue("Lactate", aValue);
			Pyruvate = new AnalyteValue("Pyruvate", aValue);
			Glycerol = new AnalyteValue("Glycerol", aValue);
			Glutamate = new AnalyteValue("Glutamate", aValue);
		}

		//____________________________________________________________________________________
		/// <summary>
		/// In analyte bit order: 1 Glucose, 2 Lactate, 4 Pyruvate, 8 Glycerol, 16 Glutamate.
		/// </summary>
		public AnalyteValue[] Items
		{
			get { return new AnalyteValue[] { Glucose, Lactate, Pyruvate, Glycerol, Glutamate }; }
		}

		public AnalyteValue Get(string analyte)
		{
			foreach (AnalyteValue anAnalyteValue in Items)
			{
				if (anAnalyteValue.Name == analyte)
				{
					return anAnalyteValue;
				}
			}
			return null;
		}
	}

	/// <summary>
	/// The acceptance limits of one control level, and the last control values measured for it.
	/// </summary>
	public class Level
	{
		public string Name;
		public AnalyteValues Min = new AnalyteValues(0);
		public AnalyteValues Max = new AnalyteValues(0);
		public AnalyteValues Last = new AnalyteValues(0);
		public bool ActivateControlsCheck;

		public Level(string aName)
		{
			Name = aName;
		}

		//____________________________________________________________________________________
		/// <summary>
		/// True when the check of this level is off, or when the last control value of every
		/// analyte in the bit mask lies within its limits.
		/// </summary>
		public bool ControlsOK(int analytes)
		{
			return CheckLimits(analytes, Last.Items);
		}

		//____________________________________________________________________________________
		/// <summary>
		/// As ControlsOK, for a measured concentration instead of the last control values.
		/// </summary>
		public bool ControlOK(int analytes, double concentration)
		{
			AnalyteValues measured = new AnalyteValues(concentration);
			return CheckLimits(analytes, measured.Items);
		}

		public bool GlucoseControlStatusOK(double concentration)
		{
			return ControlOK(0x01, concentration);
		}

		public bool LactateControlStatusOK(double concentration)
		{
			return ControlOK(0x02, concentration);
		}

		public bool PyruvateControlStatusOK(double concentration)
		{
			return ControlOK(0x04, concentration);
		}

		public bool GlycerolControlStatusOK(double concentration)
		{
			return ControlOK(0x08, concentration);
		}

		public bool GlutamateControlStatusOK(double concentration)
		{
			return ControlOK(0x10, concentration);
		}

		private bool CheckLimits(int analytes, AnalyteValue[] values)
		{
			if (!ActivateControlsCheck)
			{
				return true;
			}
			for (int i = 0; i < values.Length; i++)
			{
				if (((analytes & (1 << i)) != 0) &&
					((values[i].Value < Min.Items[i].Value) || (values[i].Value > Max.Items[i].Value)))
				{
					return false;
				}
			}
			return true;
		}
	}

	/// <summary>
	/// The three control levels and which analyses they may prevent.
	/// </summary>
	public class ControlLevels
	{
		public Level Low = new Level("Low");
		public Level Normal = new Level("Normal");
		public Level Elevated = new Level("Elevated");
		public PreventSelection PreventSelection = PreventSelection.AnalyseAlways;

		public Level[] Items
		{
			get { return new Level[] { Low, Normal, Elevated }; }
		}

		public Level Get(string level)
		{
			foreach (Level aLevel in Items)
			{
				if (aLevel.Name == level)
				{
					return aLevel;
				}
			}
			return null;
		}

		public bool OkToRunNormalSamples(int analytes)
		{
			return ((PreventSelection != PreventSelection.PreventNormalAnalyses) && (PreventSelection != PreventSelection.PreventBoth))
				|| ControlsOK(analytes);
		}

		public bool OKToRunBatchSamples(int analytes)
		{
			return ((PreventSelection != PreventSelection.PreventBatchAnalyses) && (PreventSelection != PreventSelection.PreventBoth))
				|| ControlsOK(analytes);
		}

		private bool ControlsOK(int analytes)
		{
			return Low.ControlsOK(analytes) && Normal.ControlsOK(analytes) && Elevated.ControlsOK(analytes);
		}
	}

	/// <summary>
	/// The nominal value of each analyte per control level.
	/// </summary>
	public class NominalControlLevels
	{
		public AnalyteValues Low = new AnalyteValues(0);
		public AnalyteValues Normal = new AnalyteValues(0);
		public AnalyteValues Elevated = new AnalyteValues(0);

		public AnalyteValues Get(string level)
		{
			switch (level)
			{
				case "Low":
					return Low;
				case "Normal":
					return Normal;
				default:
					return Elevated;
			}
		}
	}

	/// <summary>
	/// The range in which a sample result is reported; double.MinValue and double.MaxValue stand
	/// for no limit.
	/// </summary>
	public class ReportableRanges
	{
		public bool UseReportableRanges;
		public AnalyteValues Min = new AnalyteValues(double.MinValue);
		public AnalyteValues Max = new AnalyteValues(double.MaxValue);

		public double GetMin(string analyte)
		{
			return Min.Get(analyte).Value;
		}

		public double GetMax(string analyte)
		{
			return Max.Get(analyte).Value;
		}

		public void SetSubstance(string analyte, double aMin, double aMax)
		{
			Min.Get(analyte).Value = aMin;
			Max.Get(analyte).Value = aMax;
		}

		//____________________________________________________________________________________
		/// <summary>
		/// The limit that applies to a result: none while the ranges are not used, and none for
		/// an analyte without a range (Urea).
		/// </summary>
		public double GetEvaluatedMin(string analyte)
		{
			AnalyteValue aMin = Min.Get(analyte);
			return (UseReportableRanges && (aMin != null)) ? aMin.Value : double.MinValue;
		}

		public double GetEvaluatedMax(string analyte)
		{
			AnalyteValue aMax = Max.Get(analyte);
			return (UseReportableRanges && (aMax != null)) ? aMax.Value : double.MaxValue;
		}
	}
}
