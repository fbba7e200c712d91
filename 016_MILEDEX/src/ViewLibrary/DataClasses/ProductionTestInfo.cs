/*
 * Plain record of one production test run: its ID and its start and end times.
 */
using System;
using System.Windows.Forms;

namespace MILEDEX.ViewLibrary.DataClasses
{
    public class ProductionTestInfo
    {
        public int ProductionTestID;
        public DateTime Start;
        public DateTime End;
    }
}
