/*
 * Carries a message type, a condition type and a condition string as event data; all three are set
 * once in the constructor and exposed through read-only properties.
 */
using System;

namespace MILEDEX.Printer.XE_50
{
    public class CommEventArgs : EventArgs
    {
        private MessageType message;
        private ConditionType condition;
        private string conditionValue;

        /// <summary>
        /// Stores each argument unchanged with no checks, so a null string comes back as null from
        /// ConditionValue.
        /// </summary>
        public CommEventArgs( MessageType mt, ConditionType c, string s ) 
        {
            message = mt;
            condition = c;
            conditionValue = s;
        }

        public MessageType Message { get { return message; } }
        public ConditionType Condition { get { return condition; } }
        public string ConditionValue { get { return conditionValue; } }
    }
}
