/*
 * Defines the application's exception tree. IscusException wraps a debug message,
 * NoReagentException adds the analyte code, and HardwareException adds a method number and an
 * error code. Those two default to 999999 when only a message is given, while ProcessException
 * sets both to 0.
 */
using System;

namespace MILEDEX.Exceptions
{
    public class IscusException : ApplicationException
    {
        public IscusException(string debugString)
            : base(debugString)
        {
        }
    }

    public class NoReagentException : IscusException
    {
        public string AnalyteCode = "";
        public NoReagentException(string debugString, string analyteCode)
            : base(debugString)
        {
            this.AnalyteCode = analyteCode;
        }
    }

    public class HardwareException : IscusException
    {
        public uint MethodNo = 999999;
        public uint ErrorCode = 999999;

        public HardwareException(string debugString)
            : base(debugString)
        {
        }

        public HardwareException(string debugString, uint methodNo, uint errCode)
            : base(debugString)
        {
            this.MethodNo = methodNo;
            this.ErrorCode = errCode;
        }
    }


    public class ProcessException : HardwareException
    {
        public ProcessException(string debugString)
            : base(debugString, 0, 0)
        {
        }
    }

}
