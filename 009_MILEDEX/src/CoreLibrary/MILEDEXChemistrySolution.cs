
/*
 * Base fields shared by chemistry solutions: capacity, identifying code and StepsAfterSensor.
 */
namespace MILEDEX.CoreLibrary
{
    public abstract class MILEDEXChemistrySolution
    {
        public uint Capacity;
        public string Code;
        public int StepsAfterSensor = 0;
    }
}
