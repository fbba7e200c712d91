/*
 * Defines a plain enumeration of condition kinds, whose members take implicit integer values
 * counting up from zero in declaration order.
 */
namespace MILEDEX.Printer.XE_50
{
    public enum ConditionType
    {
        /// <summary>
        /// Being first, Unknown has value zero, so a default or unassigned ConditionType reads as
        /// Unknown.
        /// </summary>
        Unknown,
        NoError,
        CommandError,
        CommunicationsError,
        DoorStatus,
        FaultDetected,
        PrinterMode,
        PeriodicMessage,
        PagePositionA,
        PagePositionB,
        PaperStatus,
        Reset,
        PrinterState,
        TraceDataStall,
        PrintheadHighTemperatureError,
        PrintheadHighTemperatureWarning,
        PrintheadLowTemperatureWarning,
        PrintheadHighVoltageError
    }
}
