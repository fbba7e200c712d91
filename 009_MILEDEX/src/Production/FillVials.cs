/*
 * Builds work packages that fill a given number of vials and executes them one at a time, counting
 * executions until every vial has been handled. In carry-over mode, even and odd vials alternate
 * between the sample and water composites; otherwise every vial gets the sample. Each package
 * aspirates the fill volume plus an extra amount and dispenses the fill volume. Packages are built
 * under a lock on the vial array after checking that each needed slot holds a sample.
 */
using System;
using MILEDEX.CoreLibrary;
using MILEDEX.Exceptions;
using MILEDEX.WorkPackages;
using MILEDEX.Common;
using MILEDEX.Scheduling;
using MILEDEX.DeviceProxies;
using MILEDEX.RunInformation;
using System.Collections.Generic;
using MILEDEX.CannulaStop;


namespace MILEDEX.Production
{

	/// <summary>
	///Fills the vials from the Fill rack
	/// </summary>
	
	class FillVials : ProductionTestPart
	{
        protected const int NO_OF_ITERATIONS = 4;
        
        bool _carryOver;
        ProductionTestComposite _sample, _water;
        uint _fillVolume, _extraAspiratedVolume;
        Sample[] _vialsToFill;
        /// <summary>
        /// Number of leading slots of _vialsToFill to fill. It is also the batch size and the
        /// execution count at which the part completes.
        /// </summary>
        int _vialsUsedCount;

        internal FillVials(int currentProductionTest, bool carryOver, ProductionTestComposite useSample, ProductionTestComposite useWater, uint fillVolume, uint extraAspiratedVolume, Sample[] vialsToFill, int vialsUsedCount)
            : base(currentProductionTest, 1)
        {
            _carryOver = carryOver;
            _sample = useSample;
            _water = useWater;
            _fillVolume = fillVolume;
            _extraAspiratedVolume = extraAspiratedVolume;
            _vialsToFill = vialsToFill;
            _vialsUsedCount = vialsUsedCount;
        }
       

        internal override int BatchSize()
        {
            return _vialsUsedCount;
        }
        protected override string DoGetMinorTest() { return "Fill vials"; }

        internal override string GetPartName()
		{
                if (_carryOver)
                {
                    return "Fill vials (carry over)";
                }
                else
                {
                    return "Fill vials";
                }
		}

		/// <summary>
		/// The part that will travel through the queue. Generated per request
		/// </summary>
		/// <returns></returns>
		protected override WorkPackage [] DoGetWorkpackages()
		{
            // Only the first request issues packages; later requests return null.
            if (_noOfWPRequests > 0)
            {
                return null;
            }
            List<WorkPackage> _result =  new List<WorkPackage>();
            
            // Check that the selected vials exist before queueing the WPs for fill up
		
			if(_carryOver) {
				// In carry over mode - Sample, Water alternate
                lock (_vialsToFill)
                {
                    for (int k = 0; k < _vialsUsedCount; k++)
                    {
                        Sample s = _vialsToFill[k];
                        if (s == null)
                        {
                            throw new UserInteractionNeededErrorException("Need more vials");
                        }
                    }
                    for (int i = 0; i < _vialsUsedCount; i++)
                    {
                        FillVialWP wp = new FillVialWP();
                        Sample sample = _vialsToFill[i];

                        wp.theVialToFill = sample;
                        if (i % 2 == 0)
                        {
                            wp.theSample = _sample;
                        }
                        else
                        {
                            wp.theSample = _water;
                        }
                        wp.DispenseVolume = _fillVolume;
                        wp.AspirateVolume = _fillVolume + _extraAspiratedVolume;
                        // The batch size is 1
                        wp.Priority = (byte)(245 - i) + 7140;

                        _result.Add(wp);
                    }
                }
			}
			else {
                int fillNumber = 0;
                lock (_vialsToFill)
                {
                    for (int i = 0; i < _vialsUsedCount; i++)
                    {
                        Sample sample = _vialsToFill[i];
                        // Here a missing vial throws mid-loop, and the packages already built are
                        // dropped with the list because nothing is returned.
                        if (sample == null)
                        {
                            throw new UserInteractionNeededErrorException("Need more vials");
                        }

                        FillVialWP wp = new FillVialWP();
                        wp.theVialToFill = sample;
                        wp.theSample = _sample;
                        wp.DispenseVolume = _fillVolume;
                        wp.AspirateVolume = _fillVolume + _extraAspiratedVolume;
                        // The batch size is 1
                        fillNumber++;
                        // fillNumber is incremented first, so the first vial gets 244 + 7140 =
                        // 7384, one lower than in carry-over mode.
                        wp.Priority = (byte)(245 - fillNumber) + 7140;

                        _result.Add(wp);
                    }
                }
			}

            string partStartMessage = string.Format("Fill vials scheduled ({0} parts)", _vialsUsedCount);
            SendGeneralProductionRI(partStartMessage);
            LogMaster.AddToLog(4096ul, partStartMessage);
      
			return  _result.ToArray();
		}

        protected override void DoPerformAction(WorkPackage aWorkPackage)
        {
            if (aWorkPackage is FillVialWP)
            {
                _iteration++;
                try
                {
                    aWorkPackage.Execute();
                    // Completion is judged on the count of executed packages. For example, with
                    // four vials the fourth execution reports done and sets _completed.
                    FirePartCompleted(_iteration, "", true, _iteration >= _vialsUsedCount, null );
                    _completed = _iteration >= _vialsUsedCount;
                }
                catch (Exception e)
                {
                    // A failed fill is still counted and reported, with the done flag set if it
                    // was the last package, before the exception is rethrown. _completed is left
                    // unchanged.
                    FirePartCompleted(_iteration, "", false, _iteration >= _vialsUsedCount, null);
                    throw e;
                }
            }
        }
    }
}
