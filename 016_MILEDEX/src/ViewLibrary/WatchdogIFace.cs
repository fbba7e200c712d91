using System;
using System.Windows.Forms;
using MILEDEX.IscusErrors;

namespace MILEDEX.ViewLibrary.Delegates
{
    /// <summary>
    /// Delegate for informing the user, that the database table transmission took a certain amount of time
    /// A typical usage is for showing a progress bar during table transmission
    /// </summary>
    public delegate void OnDbTransmitProgressDelegate(uint procent, string tableName);

    /// <summary>
    /// Notify the user about the XML document transmission of a table, and notify about the argument
    /// </summary>
    public delegate void OnTableXmlDataDelegate(byte[] xmlDoc, string tableName, string error);

    /// <summary>
    /// Notify the view about an error reported to the ErrorHandler.
    /// </summary>
    public delegate void IscusErrorDelegate(IscusError anError);
}
