using MILEDEX.AdapterLibrary;
using MILEDEX.Calculations;
using MILEDEX.CannulaStop;
using MILEDEX.CoreLibrary;
using MILEDEX.DeviceProxies;
using MILEDEX.RunInformation;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.SeriesBase;

namespace MILEDEX.WorkPackages
{
    /// <summary>
    /// Prepare locks resources, PerformAction runs asynchronously, and an abort may arrive at any
    /// point in between.
    /// </summary>
    internal interface IWorkPackageHandler
    {
        /// <summary>
        /// Prepares the work package for execution; a locking phase.. this does not execute. 
        /// </summary>
        /// <param name="aWorkPackage">The work package to prepare.</param>
        /// <returns>true ok, false rejected...</returns>
        bool PrepareAction(WorkPackage aWorkPackage);
        /// <summary>
        /// Performs the requested action (asynchronous. )
        /// </summary>
        /// <param name="aWorkPackage">The work package (request) to process...</param>
        void PerformAction(WorkPackage aWorkPackage);
        /// <summary>
        /// Is called if the upper layers have decided to abort the operation.
        /// this could be at an arbitrary point in the message flow.
        /// </summary>
        void WorkPackageAborted(WorkPackage aWorkPackage);
    }
    #region WorkPackageHandlerResultCallback...
    /// <summary>
    /// Returns the finished work package to the caller.
    /// </summary>
    internal delegate void WorkPackageHandlerResultCallback(WorkPackage wp);
    #endregion
}
