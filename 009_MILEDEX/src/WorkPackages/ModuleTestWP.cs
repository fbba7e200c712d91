/*
 * Base for module-test packages. A derived DoExecute sets _success when every step passed and
 * _completedOK when it ran to the end, ErrorString names the step in progress, and MinorErrors is
 * read and written under lock(this).
 */
using MILEDEX.DeviceProxies;
using MILEDEX.CoreLibrary;

namespace MILEDEX.WorkPackages
{
	internal abstract class ModuleTestWP : WorkPackage
	{
		protected ViewFacade theViewFacade = ViewFacade.GetUniqueInstance();
		protected Machine theMachine = Machine.GetUniqueInstance();
		protected bool _success = false; // True if test executed perfectly
		internal string ErrorString = "";
		private int _minorErrors = 0;
		public int MinorErrors
		{
			get
			{
				lock (this)
				{
					return _minorErrors;
				}
			}
			
			set
			{
				lock (this)
				{
					_minorErrors = value;
				}
			}
		}

		internal bool Success
		{
			get { return _success; }
		}

		protected bool _completedOK = false;
		internal bool CompletedOK
		{
			get { return _completedOK; }
		}
	}
}
