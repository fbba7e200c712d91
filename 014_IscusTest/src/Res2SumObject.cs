/*
 * Carries four values together, two unsigned integers and two doubles, all set by one constructor.
 */
namespace IscusTest
{
    public class Res2SumObject
    {
        public uint ms;
        public double Result;
        public uint Value;
        public double Res2Sum;

        /// <summary>
        /// Arguments follow field order and are stored unchecked.
        /// </summary>
        public Res2SumObject(uint ams, double aResult, uint aValue, double aRes2Sum)
        {
            ms = ams;
            Result = aResult;
            Value = aValue;
            Res2Sum = aRes2Sum;
        }
    }
}
