using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO.IsolatedStorage;
using System.Data.SqlServerCe;

using MILEDEX.Common.Behaviour;
using MILEDEX.CoreLibrary;
using MILEDEX.Data;
using MILEDEX.DataBaseLib;
using MILEDEX.Production.GUI;
using MILEDEX.SeriesBase;
using MILEDEX.Common.Variables;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.Reporting;
using MILEDEX.Data.Utilities;
using MILEDEX.Common.Production;
using MILEDEX.DataInterfaceModule;
using MILEDEX.Analytes.Blood.ProductionCUPAnalytes;

namespace MILEDEX.Production
{
    internal delegate void RepeatabilityValues(List<double> values);
    /// <summary>
    /// Reports a failure with its reason and a free-text comment.
    /// </summary>
    internal delegate void FailedDelegate(string failReason, string comment);
    /// <summary>
    /// Reports the progress of one production part within a batch, with its value, its outcome and
    /// whether it is complete.
    /// </summary>
    internal delegate void PartCompletedDelegate(int queueNumber, string part, int currentIteration, int batchSize, string aValue, bool success, bool completed, string comment);
}
