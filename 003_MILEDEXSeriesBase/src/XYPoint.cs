/*
 * Defines the points that series hold: time-stamped concentration readings with a status code,
 * text events, and readings that also carry a unit, vial id and recording id. Formatting runs from
 * the FormattedValue overloads through GetFormattedValue into GetFormattedValueInner, which picks
 * a prefix or placeholder from the status and wraps hidden points in parentheses. Three static
 * flags are shared by every XYPoint instance, including subclasses, and choose between a numeric
 * value and placeholder text.
 */
using System;

namespace MILEDEX.SeriesBase
{
	/// <summary>
	/// Enum with sample status codes.
	/// </summary>
	public enum SampleStatusCode
	{
		/// <summary>
		/// Starting at -1 makes measurement_OK equal 0, and the later codes follow as 1 to 7.
		/// </summary>
		undefined = -1,
		measurement_OK,
		under_detection_limit,
		above_linearity_limit,
		measurement_failed,
		less_than,
        below_reportable_range,
        above_reportable_range,
        outside_reportable_range
	}

	/// <summary>
	/// Base class for all points to be used in a series.
	/// Contains the field time (DateTime)
	/// </summary>
	public abstract class AbstractPoint
	{public DateTime Time;}

	/// <summary>
	/// A point with x=time, y=concentration and additional fields. 
	/// </summary>
	public class XYPoint : AbstractPoint
	{
		public uint AttemptNo;
		public SampleStatusCode SampleStatus;
		public Double Concentration;
		public bool Hidden = false;

		/// <summary>
		/// These are static, so changing one changes the text of every point.
		/// ShowOutsideReportableRange governs the below, above and outside reportable range
		/// statuses.
		/// </summary>
		public static bool ShowOutsideReportableRange = true;
		public static bool ShowUnderDetectionLimit = true;
		public static bool ShowAboveLinearityInterval = true;

		public XYPoint()
		{}
		public XYPoint(DateTime aTime, Double aConc, uint aAttemptNo, SampleStatusCode aSampleStatus)
			: this(aTime, aConc)
		{
			AttemptNo = aAttemptNo;
			SampleStatus = aSampleStatus;
		}
		public XYPoint(DateTime aTime, Double aConc)
			: this()
		{
			Time = aTime;
			Concentration = aConc;
		}
		/// <summary>
		/// Picks decimals from magnitude: 0.5 gives 3, 5.2 gives 2, 42 gives 1 and 150 gives 0.
		/// Negative values give 3, and NaN fails every comparison and gives 0.
		/// </summary>
		internal int Decimals(double value)
		{
			if (value< 1) return 3;
			if (value<10) return 2;
			if (value<100) return 1;
			return 0;
		}
		public String FormattedValue()
		{return GetFormattedValue(Decimals(Concentration));}
		public String FormattedValue(int decimals)
		{return GetFormattedValue(decimals);}
		public String FormattedValue(int decimals, bool useHidden)
		{return GetFormattedValue(decimals, useHidden);}

		protected String GetFormattedValueInner(int decimals)
		{
			// Undefined and failed statuses are checked before infinity, so their markers win even
			// when Concentration is infinite.
			switch (SampleStatus)
			{
				case SampleStatusCode.undefined: 
					return "???";
				case SampleStatusCode.measurement_failed:
					return "?";
			}
            // Infinities return before the status switch, so a less_than point at +Infinity prints
            // "+Inf" with no prefix.
            if (Double.IsPositiveInfinity(Concentration))
			{return "+Inf";}
			if (Double.IsNegativeInfinity(Concentration))
			{return "-Inf";}
            switch(SampleStatus)
			{
			case SampleStatusCode.measurement_OK: 
				// With decimals 2, 5.257 formats as "5.26", using the current culture's decimal
				// separator.
				return Concentration.ToString("F" + decimals.ToString());
			case SampleStatusCode.above_linearity_limit:
				if (XYPoint.ShowAboveLinearityInterval)
					return ">" + Concentration.ToString("F" + decimals.ToString());
				else
					return ">LL";
			case SampleStatusCode.above_reportable_range:
				if (XYPoint.ShowOutsideReportableRange)
					return "^" + Concentration.ToString("F" + decimals.ToString());
				else
					return "^RR";
			case SampleStatusCode.less_than:
				return "<" + Concentration.ToString("F" + decimals.ToString());
			case SampleStatusCode.under_detection_limit:
				if (XYPoint.ShowUnderDetectionLimit)
					return "*" + Concentration.ToString("F" + decimals.ToString());
				else
					return "*DL";
			case SampleStatusCode.below_reportable_range:
				if (XYPoint.ShowOutsideReportableRange)
					return "v" + Concentration.ToString("F" + decimals.ToString());
				else
					return "vRR";
			case SampleStatusCode.outside_reportable_range:
				if (XYPoint.ShowOutsideReportableRange)
					return "w" + Concentration.ToString("F"+decimals.ToString());
				else
					return "wRR";
			// Reached only for a status value outside the declared codes, such as an integer cast
			// to the enum.
			default: return "!";
			}
		}


		protected String GetFormattedValue(bool useHidden)
		{return GetFormattedValue(Decimals(Concentration), useHidden);}
		/// <summary>
		/// When useHidden is true and the point is hidden, "5.26" becomes "(5.26)".
		/// </summary>
		protected String GetFormattedValue(int decimals, bool useHidden)
		{
			String value = "";
			value = GetFormattedValueInner(decimals);
			if (useHidden && Hidden)
			{value = "(" + value + ")";}
			return value;
		}
		/// <summary>
		/// This one-argument form is the virtual one, so FormattedValue() and FormattedValue(int)
		/// go through overrides. FormattedValue(int, bool) calls the two-argument form directly.
		/// </summary>
		protected virtual String GetFormattedValue(int decimals)
		{return GetFormattedValue(decimals, true);}

		public override String ToString()
		{ return Time.ToString() + ", " + FormattedValue(); }
	}
	/// <summary>
	/// A point with x=time, y=event
	/// </summary>
	public class EventPoint : AbstractPoint
	{
		public String EventText;

		public EventPoint()
		{}
		public EventPoint(DateTime aTime, String text)
			: this()
		{ Time = aTime; EventText = text;}
		public override String ToString()
		{ return Time.ToString() + ", " + EventText; }
        /// <summary>
        /// Two event points are equal when both EventText and Time match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            EventPoint eP = obj as EventPoint;
            if (eP == null)
                return false;
            return this.EventText.Equals(eP.EventText) && this.Time.Equals(eP.Time);
        }
	}

	/// <summary>
	/// Extension of XYPoint with the fields RecordingIdentityDB and VialID
	/// </summary>
	public class XYPointMD : XYPoint 
	{
		public int RecordingIdentityDB;
		public String theUnit
		{
			get { return _theUnit; }
			set
			{
				_theUnit = value;
			}
		}
		private String _theUnit = "mM";

		private const int VIALID_MAX_LENGTH = 20;
		private String _vialID;
		public String VialID
		{
			get { return _vialID; }
			set
			{

				_vialID = value;
				// Null is accepted. A value longer than 20 characters raises ApplicationException
				// after it has been stored.
				if (_vialID != null && VialID.Length > VIALID_MAX_LENGTH)
				{
					throw new ApplicationException("String too long!! Not allowed. Code: ajk378d");
				}
			}
		}

		public XYPointMD()
		{ }

		/// <summary>
		/// The base constructor sets time, concentration, attempt and status first. Then the VialID
		/// setter may throw for an over-long id.
		/// </summary>
		public XYPointMD(DateTime aTime, double aConc, String aUnit, uint aAttemptNo, SampleStatusCode aSampleStatus, 
			int aRecordingIdentityDB, String aVialID) :
            base(aTime, aConc, aAttemptNo, aSampleStatus)
		{
			RecordingIdentityDB = aRecordingIdentityDB;
			VialID = aVialID;
            theUnit = aUnit;
		}

		protected override String GetFormattedValue(int decimals)
		{
			return (base.GetFormattedValue(decimals));
		}

		/// <summary>
		/// X-Y values and vialid, decimals rounded 
		/// </summary>
		public override String ToString()
		{
			// base.ToString already parenthesises a hidden value, so a hidden point yields nested
			// brackets such as "(time, (5.26) mM)".
			if (VialID != null && VialID != "")
			{
				if (Hidden)
				{ return "(" + base.ToString() + " " + theUnit + ") (" + VialID + ")"; }
				else
				{ return base.ToString() + " " + theUnit + " (" + VialID + ")"; }
			}
			else
			{
				if (Hidden)
				{ return "(" + base.ToString() + " " + theUnit + ")"; }
				else return base.ToString() + " " + theUnit;
			}
		}
		/// <summary>
		/// Only Time, RecordingIdentityDB and AttemptNo decide equality. Concentration, status,
		/// unit and vial id are ignored.
		/// </summary>
		public override bool Equals(object obj)
		{
			if(obj is XYPointMD)
			{
				XYPointMD xp = (XYPointMD) obj;
				if(xp.Time != this.Time) return false;
				if(xp.RecordingIdentityDB != this.RecordingIdentityDB) return false;
				if(xp.AttemptNo != this.AttemptNo) return false;
				return true;
			}
			return false;
		}
	}
}
