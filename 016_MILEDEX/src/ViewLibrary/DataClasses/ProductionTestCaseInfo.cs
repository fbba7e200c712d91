/*
 * Plain record of one production test case: identifiers, two three-state results, a value with a
 * presence flag, a failure reason and a comment.
 */
using System.Windows.Forms;

namespace MILEDEX.ViewLibrary.DataClasses
{
    public class ProductionTestCaseInfo
    {
        public string MajorTest;
        public string MinorTest;
        public int Batch;
        public int Number;
        public enum Result
        {
            /// <summary>
            /// First member, so Success and PostAnalysisOK default to nil until they are assigned.
            /// </summary>
            nil,
            OK,
            fail
        }
        public Result Success;
        public Result PostAnalysisOK;

        public bool HasValue;
        public double Value;
        public string FailReason;
        public string Comment = "";
    }
}
