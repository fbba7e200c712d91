/*
 * Waits for the operator to exchange vials before the next test. It polls sample and changed-flag
 * arrays that the constructor keeps by reference, so updates made elsewhere are seen here. The
 * first callback clears the changed flags for the needed vials. Each callback then checks them and
 * either prompts and sleeps or completes the part.
 */
using MILEDEX.CannulaStop;
using MILEDEX.Exceptions;
using MILEDEX.RunInformation;
using MILEDEX.Scheduling;
using MILEDEX.WorkPackages;
using MILEDEX.DeviceProxies;

namespace MILEDEX.Production
{
	class ChangeVials : ProductionTestPart
	{
        protected const int NO_OF_ITERATIONS =1;
        int _vialsNeededForUpcommingTest;
        bool
            changeVialsStarted = false;
        Sample[] _samples;
        bool[] _samplesChanged;
        bool changeVialsRISent;
        RackHolder _vialRackHolder;

        /// <summary>
        /// True only when each of the first _vialsNeededForUpcommingTest slots is flagged as
        /// changed and holds a sample. With zero vials needed it returns true at once.
        /// </summary>
        bool AllVialsPresentAndHaveBeenChanged()
        {
            for (int k = 0; k < _vialsNeededForUpcommingTest; k++)
			{
                if (!_samplesChanged[k])
                {
                    return false;
                }
                if (_samples[k] == null)
                {
                    return false;
                }
            }
            return true;
        }


      
		internal ChangeVials(int currentProductionTest, Sample[] refToSamples, bool[] refToSamplesChanged, RackHolder refToVialRackHolder, int noOfVialsNeededForUpcommingTest):base(currentProductionTest, 1)
		{
			_samples = refToSamples;
			_samplesChanged = refToSamplesChanged;
			_vialRackHolder = refToVialRackHolder;
			_vialsNeededForUpcommingTest = noOfVialsNeededForUpcommingTest;
		}
        protected override string DoGetMinorTest() { return "Change vials"; }

		internal override int BatchSize()
		{
            return 1;
		}

		internal override string GetPartName()
		{
			return "Change vials";
		}
            
        /// <summary>
        /// The part that will travel thorugh the queue. Generated per request
        /// </summary>
        /// <returns></returns>
        protected override WorkPackage [] DoGetWorkpackages()
        {
            return new WorkPackage[1] {new CallbackWP() };
        }

		protected override void DoPerformAction(MILEDEX.WorkPackages.WorkPackage aWorkPackage)
		{
			if(aWorkPackage is CallbackWP) {
				if(!changeVialsStarted)	{
					for (int i = 0; i < _vialsNeededForUpcommingTest; i++)
					{
						_samplesChanged[i] = false;
					}
					changeVialsStarted = true;
				}
				if(!AllVialsPresentAndHaveBeenChanged()) {
                    // The prompt is sent only while the rack holder exists and is not ejected. Its
                    // second argument is true just for the first prompt.
                    if (_vialRackHolder != null && !_vialRackHolder.IsEjected())
                    {
                        theViewController.DispatchRunInformation(new ChangeVialsRI(_vialsNeededForUpcommingTest, !changeVialsRISent));
                        changeVialsRISent = true;
                    }

					// Blocks the calling thread for one second, then returns without completing,
					// so the part stays open for the next callback.
					System.Threading.Thread.Sleep(1000);
					return;
				}
				_completed = true;
				FirePartCompleted(1, "", true, true, null);
			}
		}
    }
}
