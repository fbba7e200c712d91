/*
 * Declares enums for a ratio's numerator or denominator and search modes.
 */
using MILEDEX.AdapterLibrary;
using MILEDEX.CoreLibrary;

namespace MILEDEX.Calculations
{
    public enum RatioMember { None, Numerator, Denominator }
    public enum OptimumEnum {SearchMax, SearchMin, SearchEnd }
}
