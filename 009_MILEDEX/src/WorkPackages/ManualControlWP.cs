/*
 * Runs a manual-control session as a work package with the highest Priority value. Callers enqueue
 * mechanical requests through the internal methods, and DoExecute dequeues them and carries them
 * out one at a time until the package is aborted. Callers and the executing loop share the queue,
 * so every access to it locks it. For its whole run the package locks all rack holders, the
 * cannula and the pipetting, rinse and return pumps. Each finished request and the start and stop
 * of the session are reported through ViewFacade, and on leaving, the loop sends the hardware to
 * its safe state.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using MILEDEX.DeviceProxies;
using MILEDEX.CoreLibrary;
using MILEDEX.Commands;

namespace MILEDEX.WorkPackages
{
	class ManualControlWP : WorkPackage
	{
		private ViewFacade theViewFacade = ViewFacade.GetUniqueInstance();
		private Machine theMachine = Machine.GetUniqueInstance();
		private Cannula theCannula = Cannula.GetUniqueInstance();

		/// <summary>
		/// A non-generic queue of MechRequest objects that is read back with 'as'; a dequeued null
		/// is handled like an empty poll.
		/// </summary>
		private Queue _requests = new Queue();


		internal ManualControlWP()
		{
			this.Priority = int.MaxValue;
		}

		#region External methods

		/// <summary>
		/// Each external method only enqueues a request under the lock and returns at once; the
		/// hardware acts later, in order, inside DoExecute.
		/// </summary>
		internal void SetValve(bool openRinseToCannula)
		{
			lock (_requests)
			{
				_requests.Enqueue(new MechRequest_Valve(openRinseToCannula));
			}
		}

		internal void SetMotorIdle(Motors motor)
		{
			lock (_requests)
			{
				_requests.Enqueue(new MechRequest_Idle(motor));
			}
		}

		internal void MoveMotorHome(Motors motor)
		{
			lock (_requests)
			{
				_requests.Enqueue(new MechRequest_Home(motor));
			}
		}

		internal void MoveSyringe(bool pipetting, int aspirateVolume)
		{
			lock (_requests)
			{
				_requests.Enqueue(new MechRequest_Syringe(pipetting, aspirateVolume));
			}
		}

		internal void MoveSyringeHome(bool pipetting)
		{
			lock (_requests)
			{
				_requests.Enqueue(new MechRequest_SyringeHome(pipetting));
			}
		}

		internal void ManualControl_LoopZ(int count)
		{
			lock (_requests)
			{
				_requests.Enqueue(new MechRequest_Loop(Motors.DirectionZMotor, count));
			}
		}
		internal void ManualControl_LoopX(int count)
		{
			lock (_requests)
			{
				_requests.Enqueue(new MechRequest_Loop(Motors.DirectionXMotor, count));
			}
		}

		internal void Reset()
		{
			lock (_requests)
			{
				_requests.Enqueue(new MechRequest_Reset());
			}
		}

		#endregion External methods


		#region RequestLock

		protected override bool DoRequestLock(List<LockableResource> items)
		{
            items.AddRange(theMachine.theRackHoldersOrdered(true).ToArray());
            items.Add(theCannula);
            items.Add(theMachine.thePipettingPump);
            items.Add(theMachine.theRinsePump);
            items.Add(theMachine.theReturnPump);
            return base.DoRequestLock(items);
		}

		#endregion RequestLock


		#region GotoSafeHaven

		/// <summary>
		/// Does nothing before the hardware is initialized. Otherwise it parks the cannula, resets
		/// every rack holder, turns the wash valve to the rinse container, resets the pipetting and
		/// rinse pumps and runs the return pump before the base handling.
		/// </summary>
		protected override void DoGotoSafeHaven(bool aborted)
		{
			if (!Machine.HasInitializedHW)
			{
				return;
			}

			theCannula.GoToSafeHaven(aborted);

            foreach (RackHolder rh in theMachine.theRackHoldersOrdered(true))
			{
				rh.Reset();
			}

			theMachine.theWashValve.OpenToRinseContainer();
			theMachine.thePipettingPump.Reset();
			theMachine.theRinsePump.Reset();
			theMachine.theReturnPump.Pump();

			base.DoGotoSafeHaven(aborted);
		}

		#endregion GotoSafeHaven


		#region Execute

		protected override void DoExecute()
		{
			theViewFacade.DispatchRunInformation(new RunInformation.ManualControl_StartStopRI(true));
			
			// A continue inside this do-while jumps to the !_abort test, so while the queue is
			// empty the abort flag is checked every 500 ms.
			do
			{
				MechRequest mr = null;
				lock (_requests)
				{
					if (_requests.Count > 0)
					{
						mr = _requests.Dequeue() as MechRequest;
					}
				}

				// An exception from a request is caught and dropped so that the loop keeps serving
				// later requests; no ManualControl_RequestPerformed is sent for that request.
				try
				{
					if (mr == null)
					{
						System.Threading.Thread.Sleep(500);
						continue;
					}

					if (mr is MechRequest_Idle)
					{
						MILEDEX.Commands.MotorSetIdleCommand smiCommand = new MILEDEX.Commands.MotorSetIdleCommand();
						smiCommand.motor = (mr as MechRequest_Idle).theMotor;	
						MILEDEX.CoreLibrary.HardwareCommandResult smiCommandResult = MILEDEX.CoreLibrary.HardwareCommandResult.All_OK;
						// Unlike the other requests, idling sends a MotorSetIdleCommand straight
						// to the MachineController instead of calling a device proxy method.
						MILEDEX.CoreLibrary.MachineController.GetUniqueInstance().RunCommand(smiCommand, 1, ref smiCommandResult);					
					}
					else if (mr is MechRequest_Home)
					{
					}
					else if (mr is MechRequest_Syringe)
					{
                        int aspirateVolume = (mr as MechRequest_Syringe).AspirateVolume;
						if ((mr as MechRequest_Syringe).Pipetting)
						{
                            // The sign selects the direction: a positive volume aspirates, and
                            // zero or a negative volume dispenses the magnitude, so -50 dispenses
                            // 50.
                            if (aspirateVolume > 0)
                            {
                                this.theMachine.thePipettingPump.Aspirate((uint)aspirateVolume, PipettingPump.Speed.sNormal, 0);
                            }
                            else
                            {
                                this.theMachine.thePipettingPump.Dispense((uint)Math.Abs(aspirateVolume), PipettingPump.Speed.sNormal);
                            }
						}
						else//Rinse
						{
                            if (aspirateVolume > 0)
                            {
                                this.theMachine.theRinsePump.Aspirate((uint)aspirateVolume);
                            }
                            else
                            {
                                this.theMachine.theRinsePump.Dispense((uint)Math.Abs(aspirateVolume));
                            }
						}
					}
					else if (mr is MechRequest_SyringeHome)
					{
						if ((mr as MechRequest_SyringeHome).Pipetting)
						{
							theMachine.thePipettingPump.Reset();
						}
						else
						{
							theMachine.theRinsePump.Reset();
						}
					}
					else if (mr is MechRequest_Valve)
					{
						if ((mr as MechRequest_Valve).OpenRinseToCannula)
						{
							theMachine.theWashValve.OpenToCannula();
						}
						else
						{
							theMachine.theWashValve.OpenToRinseContainer();
						}
					}
					else if (mr is MechRequest_Reset)
					{
						// Resets the cannula and both syringe pumps, but not the rack holders or
						// the return pump.
						theMachine.theCannula.Reset();
						theMachine.thePipettingPump.Reset();
						theMachine.theRinsePump.Reset();
					}
					else if (mr is MechRequest_Loop)
					{
						MechRequest_Loop loop = mr as MechRequest_Loop;
						switch (loop.theMotor)
						{
							case Motors.DirectionZMotor:
							{
								// Each pass moves the cannula down to the washbin position and
								// back up to the air position.
								for (int i = 0; i < loop.LoopCount; i++)
								{
									theCannula.GotoWashbinPosition(false);
									theCannula.GotoAirPosition();
								}
								break;
							}
							case Motors.DirectionXMotor:
							{
								// Looks for bottle number 1 in the custom reagent rack and builds
								// a target holding only its X position. If no such bottle is
								// found, the loop only moves repeatedly to the X position above
								// the washbin.
								MILEDEX.CannulaStop.XYZPosition lsrc = null;
								foreach (MILEDEX.CannulaStop.BottlePosition bp in theMachine.theCustomReagentRack.fCustomBottleLocations)
								{
									if (bp.BottleNumber == 1)
									{
										lsrc = new MILEDEX.CannulaStop.XYZPosition();
										lsrc.XPosition = bp.XPosition;
										break;
									}
								}
								MILEDEX.CannulaStop.XYZPosition aboveWashBin =new MILEDEX.CannulaStop.XYZPosition();
								aboveWashBin.XPosition = theCannula.theAboveWashBinLocation.XPosition;
								// Rises to the air position once before the horizontal
								// back-and-forth moves.
								theCannula.GotoAirPosition();
								for (int i = 0; i < loop.LoopCount; i++)
								{
									if (lsrc != null)
									{
										theCannula.GotoPosition(lsrc);
									}
									theCannula.GotoPosition(aboveWashBin);
								}
								break;
							}
						}
					}
                    theViewFacade.DispatchRunInformation(new RunInformation.ManualControl_RequestPerformed());
				}
				catch
				{
				}
			}
			while (!_abort);
			
			// Reached only after an abort; the package then sends itself to the safe haven with
			// aborted set to false.
			theViewFacade.DispatchRunInformation(new RunInformation.ManualControl_StartStopRI(false));
			DoGotoSafeHaven(false);
		}

		#endregion Execute


		#region MechRequest classes
		abstract class MechRequest
		{
		}

		class MechRequest_Valve : MechRequest
		{
			public bool OpenRinseToCannula;
			public MechRequest_Valve(bool openRinseToCannula)
			{
				this.OpenRinseToCannula = openRinseToCannula;
			}
		}

		class MechRequest_Idle : MechRequest
		{
			public Motors theMotor;
			public MechRequest_Idle(Motors aMotor)
			{
				this.theMotor = aMotor;
			}
		}

		class MechRequest_Home : MechRequest
		{
			public Motors theMotor;
			public MechRequest_Home(Motors aMotor)
			{
				this.theMotor = aMotor;
			}
		}

		class MechRequest_Loop : MechRequest
		{
			public Motors theMotor;
			public int LoopCount = 5;
			public MechRequest_Loop(Motors aMotor, int aLoopCount)
			{
				this.theMotor = aMotor;
				this.LoopCount = aLoopCount;
			}
		}

		class MechRequest_Syringe : MechRequest
		{
			public bool Pipetting;
            public int AspirateVolume;
            public MechRequest_Syringe(bool pipetting, int aspirateVolume)
			{
				this.Pipetting = pipetting;
                this.AspirateVolume = aspirateVolume;
			}
		}

		class MechRequest_SyringeHome : MechRequest
		{
			public bool Pipetting;
			public MechRequest_SyringeHome(bool pipetting)
			{
				this.Pipetting = pipetting;
			}
		}

		class MechRequest_Reset : MechRequest
		{
			public MechRequest_Reset()
			{
			}
		}

		#endregion MechRequest classes
	}
}
