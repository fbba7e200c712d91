using System.Collections.Generic;

using System;

namespace MILEDEX.Chemistry
{
	// This class represents a unit with which concentrations
	// can be expressed. One Unit can contain a certain quantity;
	// for example, one mg/L of Glucose can contain 0.1 mg.
    public class Unit
	{ 
		
		/// <summary>
		/// Conversion factor relative to a common base; only the ratio between two slopes is ever
		/// used.
		/// </summary>
		public double Slope;
		public bool IsMolar;
		// Name - like "mg/L" - the standard spelling as told by
		// http://physics.nist.gov/cuu/Units/units.html
		public string Name;
		public static List<Unit> availableUnits = new List<Unit>();

		public Unit(string aName)
		{
			Name = aName;
		}
		/// <summary>
		/// Returns the factor to multiply a value by; mixing a molar and a mass unit requires the
		/// analyte's molar weight.
		/// </summary>
		public static double Convert(Unit fromUnit, Unit toUnit, Analyte anAnalyte)
		{
			if (fromUnit.IsMolar == toUnit.IsMolar)
			{
				// Same kind of unit: for example slope 1 to slope 10 gives a factor of 10, and no
				// analyte is needed.
				return toUnit.Slope / fromUnit.Slope;
			}
			if (anAnalyte == null)
			{
				throw new System.ApplicationException("Error in Unit.Convert(...) anAnalyte must be assigned.");
			}
			if (toUnit.IsMolar)
			{
				// Mass to molar divides by the molar weight; molar to mass below multiplies by it.
				return (toUnit.Slope / fromUnit.Slope) / anAnalyte.MolarWeight;
			}
			else
			{
				return (toUnit.Slope / fromUnit.Slope) * anAnalyte.MolarWeight;
			}
		}
		public static double Convert(string fromUnit, string toUnit, string  analyteCode)
		{
            if (fromUnit == toUnit)
            {
                // Equal names return 1 without looking up the analyte or the units.
                return 1;
            }
            Analyte theAnalyte = Analyte.GetAnalyteFromCode(analyteCode);
			Unit fromU = GetUnitFromName(fromUnit);
			Unit toU = GetUnitFromName(toUnit);
			return Convert(fromU,toU,theAnalyte);
		}
		public static double Convert(string fromUnit, string toUnit)
		{
			Unit fromU = GetUnitFromName(fromUnit);
			Unit toU = GetUnitFromName(toUnit);
			// With no analyte, converting between a molar and a mass unit throws.
			return Convert(fromU,toU,null);
		}
		/// <summary>
		/// Names are matched exactly and case-sensitively; the first match wins, and null is
		/// returned if none matches.
		/// </summary>
		public static Unit GetUnitFromName(string name)
		{
			int indx;
			Unit candidate;
			for (indx = 0; indx < availableUnits.Count ; indx++)
			{
				candidate  = (Unit)availableUnits[indx];
				if (candidate.Name.Equals(name))
				{
					return candidate;
				}
			}
			return null;
		}
	}
}
