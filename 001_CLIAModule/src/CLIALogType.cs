/*
 * Lists the categories a CLIA log entry can be filed under.
 */
using MILEDEX.OSAccess;

namespace CLIAModule
{
    public enum CLIALogType
    {
        Create,
        Control,
        SwitchOfReagentAndCalibrator,
        NormalAndBatch,
        Event,
        Other
    }
}
