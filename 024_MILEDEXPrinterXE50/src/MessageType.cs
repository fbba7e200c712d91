using System;

namespace MILEDEX.Printer.XE_50
{
    /// <summary>
    /// Represents messages coming from the printer.
    /// </summary>
    public enum MessageType
    {
        /// <summary>
        /// No message.
        /// </summary>
        Unknown,

        /// <summary>
        /// Echo data
        /// </summary>
        EchoData,

        /// <summary>
        /// Firmware revision
        /// </summary>
        FirmwareRevision,

		/// <summary>
		/// Unknown is zero, so an unset MessageType means no message; members are numbered by
		/// position, so inserting or reordering shifts every later value, including this one and
		/// ExceptionCause.
		/// </summary>
		UnusedPagememory,

        /// <summary>
        /// Reply
        /// </summary>
        Reply,

        /// <summary>
        /// Status
        /// </summary>
        Status,

        /// <summary>
        /// Temperature
        /// </summary>
        Temperature,

        /// <summary>
        /// Voltage
        /// </summary>
        Voltage,

        /// <summary>
        /// Exception cause
        /// </summary>
        ExceptionCause
    }
}
