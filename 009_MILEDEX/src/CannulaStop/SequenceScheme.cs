using MILEDEX.CannulaStop;

namespace MILEDEX.CannulaStop
{
  /// <summary>
  /// Specialization class to take care of  Reagent Bottle stuff (i.e. measured 'must contain' liquid in this location)
  /// </summary>
  internal class GenericBottleLocation : SensorPosition
  {
    // The position of cannula while simulating pierce action
    internal CannulaStop.SensorPosition PiercingPosition;

    /// <summary>
    /// Copies the base fields, then gives the destination its own shallow clone of the piercing
    /// position. It is not shared.
    /// </summary>
    protected override void AssignTo(XYZPosition dest)
    {
      base.AssignTo(dest);
      // The piercing position is copied only when dest is the same kind of location. This line
      // dereferences PiercingPosition without a null check.
      if (dest is GenericBottleLocation)
      {
        (dest as GenericBottleLocation).PiercingPosition = this.PiercingPosition.ShallowClone(true) as CannulaStop.SensorPosition;
      }
    }
  }

  /// <summary>
  /// Specialization class to take care of AutoControlSample related stuff 
  /// </summary>
  internal class AutoControlLocation : GenericBottleLocation
  {
    // The AutocontrolSample of the bottle at this location (only makes sense for vials as well)
    internal MILEDEX.AutoControlSamples.AutoControlSample theAutoControlSample;

    /// <summary>
    /// Shares the reference to the same sample object rather than cloning it.
    /// </summary>
    protected override void AssignTo(XYZPosition dest)
    {
      base.AssignTo(dest);
      if (dest is AutoControlLocation)
      {
        (dest as AutoControlLocation).theAutoControlSample = this.theAutoControlSample;
      }
    }
  }
}
