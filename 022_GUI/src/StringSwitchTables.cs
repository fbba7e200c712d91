/*
 * Holds six static string-to-integer lookup tables shared across the assembly, each null until
 * assigned.
 */
using System.Collections.Generic;

internal class StringSwitchTables
{
	/// <summary>
	/// Static, so all callers see one shared dictionary once it is assigned.
	/// </summary>
	internal static Dictionary<string, int> Table1;
    internal static Dictionary<string, int> Table2;
    internal static Dictionary<string, int> Table3;
    internal static Dictionary<string, int> Table4;
    internal static Dictionary<string, int> Table5;
    internal static Dictionary<string, int> Table6;
}
