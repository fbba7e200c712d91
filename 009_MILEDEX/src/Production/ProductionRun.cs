/*
 * Declares callback types for production runs: a list of repeatability values, a failure reason
 * with a comment, and per-part progress within a batch.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO.IsolatedStorage;

using MILEDEX.CoreLibrary;
using MILEDEX.Data;
using MILEDEX.SeriesBase;
using MILEDEX.ViewLibrary.Enumerations;

namespace MILEDEX.Production
{
    internal delegate void RepeatabilityValues(List<double> values);
    internal delegate void FailedDelegate(string failReason, string comment);
    internal delegate void PartCompletedDelegate(int queueNumber, string part, int currentIteration, int batchSize, string aValue, bool success, bool completed, string comment);
}
