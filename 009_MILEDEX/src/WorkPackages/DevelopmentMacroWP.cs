/*
 * Runs a fixed development sequence. It aspirates 5 units at the wash bin, moves through air and
 * back to the wash bin, then aspirates 145 more while a measurement thread samples the VIS
 * detector. The water level and the compensated values are streamed as tab-separated text over a
 * TCP logger. The package only runs when the measurement cell is not dirty and a rack sits in the
 * holder whose CodeAndShellOrder is 1.
 */
using System;
using MILEDEX.DeviceProxies;
using MILEDEX.Commands;
using System.Collections.Generic;
using MILEDEX.Common;

namespace MILEDEX.WorkPackages
{
	internal class DevelopmentMacroWP: InjectionBaseWP
	{
		/// <summary>
		/// The rack for the sample and the reagent
		/// </summary>
		internal Rack theRack;
		/// <summary>
		/// The loop number of the macrorun
		/// </summary>
		internal UInt32 Loop;
		/// <summary>
		/// The number of macro loops
		/// </summary>
		internal UInt32 TotalLoops;

		internal string [] Args;

	    /// <summary>
	    /// Static, so all instances share one logger; it is created and pointed at its host only by
	    /// the first constructor call.
	    /// </summary>
	    protected static TcpDataDispatchCentral theLogger;
		
		
		/// <summary>
		/// Constructor for the Development Macro
		/// </summary>
		internal DevelopmentMacroWP()
			: base(false)
		{
		    if (null == theLogger)
		    {
		        theLogger = new TcpDataDispatchCentral();
		        theLogger.SetRemoteHost("devworkstation.example", 11000, "DevelopmentMacroWP Hello!\n");
		    }
            Priority = 254;
		}

        protected override void DoExecute()
        {
            Prepare(WavelengthNames.WavelengthVIS, 1);
            theLogger.SendText(String.Format("WaterLevel\t{0}\n", WaterLevel));

            theCannula.GotoWashbinPosition(false);
            thePipettingPump.Aspirate(5, PipettingPump.Speed.sLow, 3000);
            theCannula.GotoAirPosition();
            theCannula.GotoWashbinPosition(false);
            // Stamped immediately before the measurement thread starts, so the reaction start time
            // matches the start of sampling.
            theMachine.measurementDevice.theDetector.ReactionStartTime = DateTime.Now;
            StartMeasurementThread(1000, 14 + 7, 12);
            thePipettingPump.Aspirate(145, PipettingPump.Speed.sLow, 3000);

            // 150 is the sum of the 5 and 145 units aspirated above.
            FinishUp(150);

            theLogger.SendText("Compensated values:\n");
            for (int i = 0; i < CompensatedValues.Length; ++i)
            {
                // One line per value, formatted as index, tab, value.
                theLogger.SendText(String.Format("{0}\t{1}\n", i, CompensatedValues[i].ToString()));
            }
            theLogger.SendText("\n");
        }

		protected override bool DoRequestLock (List<LockableResource> items)
		{            
            if (theMachine.measurementDevice.theCell.IsDirty)
                return false;

            // Cleared first so a rack found by an earlier request is not kept when no holder
            // matches now.
            theRack = null;
			// look for the rack in the first rack holder position
			foreach ( RackHolder rh in theMachine.theRackHolders )
			{
				if ( rh.CodeAndShellOrder == 1 )
				{
					theRack = rh.theRack;
					break;
				}
			}

			if ( theRack == null )
				return false;

			items.Add(theRack);

			return base.DoRequestLock (items);
		}

        protected override bool CheckDependentOnRack(Rack aRack)
        {
            return base.CheckDependentOnRack(aRack);
        }
	}
}
