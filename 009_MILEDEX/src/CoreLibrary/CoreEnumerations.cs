/*
 * Declares shared enumerations for hardware command outcomes, test composites and wash-valve
 * positions, plus a callback type reporting a position against an estimated total.
 */
namespace MILEDEX.CoreLibrary
{
    internal enum HardwareCommandResult
    {
        All_OK = 0,
        /// <summary>
        /// The numeric values matter: callers cast results to int, so any non-zero value marks a
        /// recovery.
        /// </summary>
        recovered_but_OK = 1
    }

    internal enum TestComposite
    {
        testCompositeUnknown = 0,
        testCompositeAmidoBlack = 1,
        testCompositeNO2 = 2,
        testCompositeH2O = 3,
        testCompositeH2O_LimitedVolume = 4,
        testCompositeGlucoseReagent = 5,
        testCompositeCalibrator = 6
    }

    public enum WashValvePosition
    {
        unknown = 0,
        OpenToRinseContainer = 1,
        OpenToCannula = 2
    }

    internal delegate void RemovableMediaProgressDelegate(int position, int estimatedTotal);
}
