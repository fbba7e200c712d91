using System;
using System.Collections.Generic;
using MILEDEX.WorkPackages;
using MILEDEX.Chemistry;
using MILEDEX.CoreLibrary;

namespace MILEDEX.Scheduling
{
  /// <summary>
  /// Class for organizing analysis ordering of WPs based on immutable analysis order preferences or user selected analysis orders.
  /// Internally modifies an implicit global order by storing and setting the priority property in each WP.
  /// </summary>
  internal abstract class AnalysisOrderPrioritizer
  {
    // The workpackage list that will get altered in this instance
    protected List<MDSampleInjectionWP> theWorkPackageList;

    // The method that must be overridden by the child class, will iterate through the current WP list and set the Priority property
    protected abstract void SortList();

    /// <summary>
    /// Sets the WP list from the eisting list in the scheduler
    /// </summary>
    /// <param name="workPackageList">The WP list from the scheduler</param>
    internal AnalysisOrderPrioritizer(List<MDSampleInjectionWP> workPackageList)
    {
      // The list is held by reference, not copied, so sorting and priority writes are seen by the
      // scheduler that owns it.
      theWorkPackageList = workPackageList;
    }

    #region Prioritization

    /// <summary>
    /// Orders higher Priority first. On a tie, if secondary comparison is on and both samples
    /// exist, the sample timestamp decides the order.
    /// </summary>
    protected class WPComparerPrio : IComparer<MDSampleInjectionWP>
    {
      private bool doCompareSecondlyByTimeStamps;
      private bool olderWPsFirst;


      internal WPComparerPrio(bool compareSecondlyByTimeStamps, bool analyzeOlderWPsFirst)
      {
        doCompareSecondlyByTimeStamps = compareSecondlyByTimeStamps;
        olderWPsFirst = analyzeOlderWPsFirst;
      }

      public int Compare(MDSampleInjectionWP x, MDSampleInjectionWP y)
      {
        MDSampleInjectionWP xWP = x;
        MDSampleInjectionWP yWP = y;

        // A null sample on either side skips the timestamp tie-break and falls through to the
        // priority difference, which is zero on a tie.
        if (xWP.Priority == yWP.Priority && doCompareSecondlyByTimeStamps && (xWP.theSample != null && yWP.theSample != null))
        {
          //If equal analysis order prio, do secondary comparison by sample timestamps, depending on analyze oldest first or last.
          if (olderWPsFirst)
          {
            return xWP.theSample.Timestamp.CompareTo(yWP.theSample.Timestamp); // Analyze oldest samples (TS) first
          }

          return yWP.theSample.Timestamp.CompareTo(xWP.theSample.Timestamp); // Analyze newest samples (TS) first
        }
        else
        {
          // Primary comparison, the one being bigger should go first
          return yWP.Priority.CompareTo(xWP.Priority);
        }
      }
    }

    // Applies priorities based on the list position (implicitly saves the order in the WPs)
    protected void ApplyPrioritiesBasedOnListOrder()
    {
      // Item 0 gets the largest value, so the sorted order is stored in the WPs. For example, with
      // 3 items the priorities are 4083, 4082 and 4081.
      for (int i = theWorkPackageList.Count - 1; i >= 0; i--)
      {
        MDSampleInjectionWP aMDWP = theWorkPackageList[i];
        aMDWP.Priority = 4080 + (theWorkPackageList.Count - i);
      }
    }

    public void Prioritize()
    {
      // The list is locked for both steps, so no other thread that locks it can see it sorted
      // before the priorities are rewritten.
      lock (theWorkPackageList)
      {
        SortList();
        ApplyPrioritiesBasedOnListOrder();
      }
    }

    #endregion

  }

  /// <summary>
  /// Class for the normal order of WPs based on reagent calibration priority and vial number.
  /// Internally modifies an implicit global order by storing and setting the priority property in each WP.
  /// </summary>
  internal class AnalysisOrderPrioritizer_Normal : AnalysisOrderPrioritizer
  {

    internal AnalysisOrderPrioritizer_Normal(List<MDSampleInjectionWP> workPackageList)
      : base(workPackageList)
    {
    }


    // Sets the priority (int) for all WPs and sorts the list (highest prio first)
    protected override void SortList()
    {

      foreach (MDSampleInjectionWP aMdWP in theWorkPackageList)
      {
        // Starts at a base value, then adds the reagent or analyte rank and subtracts a per-vial
        // penalty.
        int priority = 4207;
        Reagent refReagent = CalibrationManager.GetUniqueInstance().GetReagent(aMdWP.theAnalyte);
        if (refReagent != null) // This sample is a reagent and has been calibrated
        {
          priority += refReagent.CalibrationPriority;
        }
        else // No calibrated reagent, rank by analyte order
        {
          // An earlier position in availableAnalytes ranks higher. For example, with 5 analytes,
          // index 0 adds 5 and index 4 adds 1. An analyte that is not in the list has IndexOf -1
          // and adds Count + 1.
          priority += (Analyte.availableAnalytes.Count - Analyte.availableAnalytes.IndexOf(aMdWP.theAnalyte));
        }
        // Int32.MaxValue as VialNumber skips the vial penalty.
        if (aMdWP.theSample != null && aMdWP.theSample.SampleLocation != null && aMdWP.theSample.SampleLocation.VialNumber != Int32.MaxValue)
        {
          // Each later vial lowers priority by the number of reagent types. For example, with 4
          // types, vial 3 subtracts 8, so lower vials are analysed first.
          priority -= (aMdWP.theSample.SampleLocation.VialNumber - 1) * ReagentType.availableReagentTypes.Count;
        }
        aMdWP.Priority = priority;
      }
      // Sort list to have the highest prio as item 0
      theWorkPackageList.Sort(new WPComparerPrio(true, false));
    }
  }


  /// <summary>
  /// Class for a random order of WPs.
  /// </summary>
  internal class AnalysisOrderPrioritizer_Random : AnalysisOrderPrioritizer
  {

    internal AnalysisOrderPrioritizer_Random(List<MDSampleInjectionWP> workPackageList)
      : base(workPackageList)
    {
    }

    /// <summary>
    /// Sets the random priorities in the WPs.
    /// </summary>
    private void SetRandomPrio()
    {
      var curTime = DateTime.Now.Ticks;
      int seed;
      // Dividing ticks by Int32.MaxValue keeps the seed in int range. The seed only changes about
      // every 3.6 minutes, so runs within that window get the same sequence.
      seed = (int)(curTime / 2147483647);
      Random rnd = new Random(seed);
      foreach (WorkPackage aWP in theWorkPackageList)
      {
        // The upper bound is exclusive, so Int32.MaxValue itself is never drawn.
        aWP.Priority = rnd.Next(Int32.MinValue, Int32.MaxValue); // Create list of random numbers in the range of ineger
      }
    }

    // Sets the priority (int) for all WPs and sorts the list (highest prio first)
    protected override void SortList()
    {
      SetRandomPrio();
      // No timestamp tie-break is used here, so WPs with equal random values keep whatever order
      // the unstable sort gives them.
      theWorkPackageList.Sort(new WPComparerPrio(false, false));
    }

  }

  /// <summary>
  /// Class for the order of WPs based on sample timestamp and insert time.
  /// </summary>
  internal class AnalysisOrderPrioritizer_Chronological : AnalysisOrderPrioritizer_Normal
  {
    private bool _analyzeOldestFirst;

    internal AnalysisOrderPrioritizer_Chronological(List<MDSampleInjectionWP> workPackageList, bool analyzeOldestFirst)
      : base(workPackageList)
    {
      _analyzeOldestFirst = analyzeOldestFirst;
    }

    #region AnalysisOrder based subclasses

    // IComparer implementation for sorting the list
    // Compare method must return 
    // a signed integer that indicates the relative values of x and y, as shown in the following table.
    // Value    | Meaning
    // 
    // Less than zero   | x precedes y in the sort order. 
    // 
    // Zero             | x occurs in the same position as y in the sort order
    // 
    // Greater than zero| x follows y in the sort order.
    protected class WPComparer : IComparer<MDSampleInjectionWP>
    {
      private bool olderWPsFirst;

      internal WPComparer(bool analyzeOlderWPsFirst)
      {
        olderWPsFirst = analyzeOlderWPsFirst;
      }

      public int Compare(MDSampleInjectionWP xWP, MDSampleInjectionWP yWP)
      {
        // A null sample on either side skips the timestamp order, as in WPComparerPrio.
        if (xWP.theSample != null && yWP.theSample != null && !xWP.theSample.Timestamp.Equals(yWP.theSample.Timestamp))
        {
          // Sort by timestamp (ascending if oldest first, else descending)
          if (olderWPsFirst)
          {
            return xWP.theSample.Timestamp.CompareTo(yWP.theSample.Timestamp);
          }

          return yWP.theSample.Timestamp.CompareTo(xWP.theSample.Timestamp);
        }
        else
        {
          // Sort by priority (descending)
          if (xWP.Priority == yWP.Priority)
          {
            // Sort by MDWP timestamp (ascending)
            return xWP.Timestamp.CompareTo(yWP.Timestamp);
          }
          else
          {
            // Priority here comes from the Normal rules set in base.SortList.
            return yWP.Priority - xWP.Priority;
          }
        }
      }
    }

    // Sets the priority (int) for all WPs and sorts the list by sample timestamp
    protected override void SortList()
    {
      // Runs the Normal calculation first, so Priority holds its value when used as the tie-break
      // below.
      base.SortList();
      theWorkPackageList.Sort(new WPComparer(_analyzeOldestFirst));
    }

    #endregion
  }
}
