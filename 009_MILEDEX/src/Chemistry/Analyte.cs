/*
 * Defines analytes as variables whose presentation and storage units both start as mM. It also
 * keeps a static list of known analytes, which code lookups search and which the scheduling code
 * uses to rank analytes.
 */
using System;
using System.Collections.Generic;
using MILEDEX.CoreLibrary;

namespace MILEDEX.Chemistry
{
  public class Variable
  {

    public Unit PresentationUnit = Unit.GetUnitFromName("mM");
    public Unit StorageUnit = Unit.GetUnitFromName("mM");
  }

  public class Analyte : Variable
  {
    /// <summary>
    /// Shared registry of all analytes; GetAnalyteFromCode searches it, and its order is used
    /// elsewhere as a ranking.
    /// </summary>
    public static List<Analyte> availableAnalytes = new List<Analyte>();

    public String Code;

    // Molar weight, the number of MicroMol of the analyte in 1 mg
    public double MolarWeight;

    public Int32 UsageFilter;

    public Int32 AnalysisInjections;

    /// <summary>
    /// isEqualMethod used to switch between Analytes in lists
    /// </summary>
    /// <param name="obj">An Analyte</param>
    public override bool Equals(Object obj)
    {
      if (obj is Analyte)
      {
        // Two analytes are equal when their codes compare equal under the current culture; any
        // other object falls back to reference equality.
        return (this.Code.CompareTo((obj as Analyte).Code) == 0);
      }
      else
      {
        return base.Equals(obj);
      }
    }

    public override Int32 GetHashCode()
    {
      // Hashes Code with the current-culture comparer that Equals also relies on, so equal
      // analytes hash alike; a null code hashes to 0.
      return (Code == null) ? 0 : StringComparer.CurrentCulture.GetHashCode(Code);
    }

    public Boolean Enabled(Int32 currentUsageFilter)
    {
      // Enabled when UsageFilter is at least the given filter, e.g. UsageFilter 2 passes for
      // filters 0, 1 and 2 but not 3.
      return (UsageFilter >= currentUsageFilter);
    }



    public static Analyte GetAnalyteFromCode(String analyteCode)
    {
      foreach (Analyte anAnalyte in availableAnalytes)
      {
        if (anAnalyte.Code.Equals(analyteCode))
        {
          return anAnalyte;
        }
      }
      // Reached when no listed code matches, including when the list is empty.
      return null;
    }
  }
}
