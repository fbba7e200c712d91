/*
 * Drives one rack holder. It keeps the two-way link to the rack it carries and maps MotorCode to
 * the motor used for idle, position and mix commands. It judges from the machine's sensors and
 * vial detector whether a rack or vial is physically there. While polling runs, it is subscribed
 * to the vial detector and ORs changed vial bits into VialChangeNotificationPattern; StopPolling
 * removes that subscription. Ejected and reagent motor lock state are static, so holders with the
 * same MotorCode share them.
 */
using System;
using System.Text;
using MILEDEX.CoreLibrary;
using MILEDEX.Commands;
using MILEDEX.CannulaStop;
using MILEDEX.Scheduling;
using MILEDEX.Common;
using MILEDEX.AdapterLibrary;
using System.Windows.Forms;

namespace MILEDEX.DeviceProxies
{
    class RackHolder : DeviceProxy
    {
        private const uint SPEED = 300;
        private const uint RAMP = 6000;
        /// <summary>
        /// Identifies this holder to RackManager in Open and Close.
        /// </summary>
        internal uint CodeAndShellOrder;
        /// <summary>
        /// 1 selects the reagent holder motor and 2 the vial holder motor. Other values make motor
        /// commands throw, and the ejected and lock flags then do not apply.
        /// </summary>
        internal int MotorCode;

        internal XYZPosition LoadPosition;
        internal XYZPosition BackPosition;
        internal XYZPosition NormalPosition;
        internal XYZPosition LockPosition;

        Cannula theCannula = Machine.GetUniqueInstance().theCannula;

        Rack _theRack = null;

        public Rack theRack
        {
            get
            {
                return _theRack;
            }
        }

        /// <summary>
        /// Sets both sides of the link so this holder's theRack and the rack's theRackHolder agree.
        /// </summary>
        public void AttachRack(Rack aRack)
        {
            _theRack = aRack;
            aRack._theRackHolder = this;
        }

        /// <summary>
        /// Always clears this holder's rack, even when aRack is null; the back-reference is cleared
        /// only on the given rack.
        /// </summary>
        public void DetachRack(Rack aRack)
        {
            _theRack = null;
            if (aRack != null)
            {
                aRack._theRackHolder = null;
            }
        }

        internal DispatchRackInjectedInformationDelegate OnDispatchRackInjectedInformation;

        internal uint VialChangeNotificationPattern;

        /// <summary>
        /// XOR yields the bits that differ between the two patterns, and OR keeps changes from
        /// earlier events as well. Example: old 0x5 and new 0x6 give 0x3, marking positions 0 and 1
        /// as changed.
        /// </summary>
        void VialsChanged(uint oldVialPattern, uint newVialPattern)
        {
            VialChangeNotificationPattern |= newVialPattern ^ oldVialPattern;
        }

        /// <summary>
        /// Subscribes to vial change events and turns on intense polling. The two InhibitPolling
        /// arguments are always opposite, chosen by whether the current rack has any vial
        /// locations.
        /// </summary>
        internal void StartPolling()
        {
            VialDetector detector = Machine.GetUniqueInstance().theVialDetector;
            detector.OnVialsChanged += VialsChanged;
            detector.IntensePolling = true;
            Boolean inhibitReagents = ((theRack != null) && (theRack.fVialLocations.Count > 0));
            detector.InhibitPolling(!inhibitReagents, inhibitReagents);
        }

        /// <summary>
        /// Undoes StartPolling by removing the handler, dropping intense polling and passing true
        /// for both inhibit arguments.
        /// </summary>
        internal void StopPolling()
        {
            VialDetector detector = Machine.GetUniqueInstance().theVialDetector;
            detector.OnVialsChanged -= VialsChanged;
            detector.IntensePolling = false;
            detector.InhibitPolling(true, true);
        }

        DateTime _RackChangeRequestTime;

        /// <summary>
        /// Rack's attach methods use this as the timestamp of new control and auto control samples,
        /// and of MD samples whose location has no timestamp.
        /// </summary>
        internal DateTime RackChangeRequestTime
        {
            get
            {
                return _RackChangeRequestTime;
            }
            set
            {
                _RackChangeRequestTime = value;
            }
        }

        /// <summary>
        /// While false, RackIsPhysicallyPresent reports a rack as present without reading sensors.
        /// A non-production rack without its pierced flag then also counts as pierced.
        /// </summary>
        internal Boolean _rackCanBeRemoved = false;

        public bool RackCanBeRemoved { get { return _rackCanBeRemoved; } }

        /// <summary>
        /// Returns the cannula to the normal position and clears the shared ejected flag for this
        /// motor code.
        /// </summary>
        public void Reset()
        {
            theCannula.GotoPosition(NormalPosition);
            SetIsEjected(false);
        }


        private Motors GetHolderMotor()
        {
            switch( MotorCode )
            {
                case 1:
                    return Motors.ReagentHolderMotor ;
                case 2 :
                    return Motors.VialHolderMotor ;
                default :
                    throw new Exception("No motor for this rack holder");
            }
        }

        /// <summary>
        /// Sets the holder motor idle; the command result is collected but not returned.
        /// </summary>
        public void Release()
        {
            MotorSetIdleCommand c = new MotorSetIdleCommand();
            c.motor = GetHolderMotor();
            HardwareCommandResult result = HardwareCommandResult.All_OK;
            MachineController.GetUniqueInstance().RunCommand(c, 0x1, ref result);

        }

        /// <summary>
        /// Position and encoder values are read from the command object after it has run.
        /// </summary>
        public uint GetMotorPosition(out uint encoderPosition)
        {
            GetMotorPositionCommand c = new GetMotorPositionCommand();
            c.motor = GetHolderMotor();
            HardwareCommandResult result = HardwareCommandResult.All_OK;
            MachineController.GetUniqueInstance().RunCommand(c, 0x1, ref result);
            encoderPosition = c.Encoder;
            return c.Position;
        }

        public Boolean RackIsPhysicallyPresent(Rack aRack)
        {
            return RackIsPhysicallyPresent(aRack, false);
        }
        
        /// <summary>
        /// Old hardware checks one rack position sensor. Newer hardware builds a bottle mask from
        /// the rack's reagent composite, service composite, calibrator and auto control locations:
        /// bottle n sets bit n - 1, and int.MaxValue is skipped. With no rack, the lowest six bits
        /// are used. Example: bottles 1 and 3 give 0x5, and the rack is present if the detector
        /// reports either bit.
        /// </summary>
        public Boolean RackIsPhysicallyPresent(Rack aRack, Boolean forceDetection)
        {
            Machine machine = Machine.GetUniqueInstance();
            if (machine.Hardware == ISCUSHardwareVersion.hwvOldISCUS)
            {
                return (!_rackCanBeRemoved || (machine.GetSensor(Parameters.RACK_POSITION_SENSOR_PATTERN)));
            }
            else
            {
                uint bottlesPattern = 0;
                if (aRack == null)
                    aRack = _theRack;
                if (aRack == null)
                    bottlesPattern = (uint)0x3F;
                else
                {
                    foreach (CannulaStop.ReagentCompositeLocation location in aRack.fReagentCompositeLocations)
                    {
                        if (location.BottleNumber != int.MaxValue)
                        {
                            bottlesPattern += (uint)1 << (location.BottleNumber - 1);
                        }
                    }
                    foreach (CannulaStop.ServiceCompositeLocation location in aRack.fServiceCompositeLocations)
                    {
                        if (location.BottleNumber != int.MaxValue)
                        {
                            bottlesPattern += (uint)1 << (location.BottleNumber - 1);
                        }
                    }
                    foreach (CannulaStop.CalibratorLocation location in aRack.fCalibratorLocations)
                    {
                        if (location.BottleNumber != int.MaxValue)
                        {
                            bottlesPattern += (uint)1 << (location.BottleNumber - 1);
                        }
                    }
                    foreach (CannulaStop.AutoControlLocation location in aRack.fAutoControlLocations)
                    {
                        if (location.BottleNumber != int.MaxValue)
                        {
                            bottlesPattern += (uint)1 << (location.BottleNumber - 1);
                        }
                    }
                }
                Boolean inhibitReagents = machine.theVialDetector.InhibitPollingReagents;
                return (!_rackCanBeRemoved || ((machine.theVialDetector.BottlesBinary & bottlesPattern) != 0));
            }
        }

        /// <summary>
        /// Scans from the highest vial index down to 1 and stops at the first present vial; a
        /// VialCount of zero gives false.
        /// </summary>
        public bool VialIsPhysicallyPresent()
        {
            Machine machine = Machine.GetUniqueInstance();
            for (int i = machine.theVialDetector.VialCount; i > 0; i--)
            {
                if (machine.theVialDetector.VialPresent(i))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Both flags are static, so every holder with the same MotorCode shares one ejected state.
        /// Other motor codes always report false and are ignored by SetIsEjected.
        /// </summary>
        internal bool IsEjected()
        {
            if (MotorCode == 1)
            {
                return reaMotorEjected;
            }
            else if (MotorCode == 2)
            {
                return hatchMotorEjected;
            }
            return false;
        }

        internal void SetIsEjected(bool isEjected)
        {
            if (MotorCode == 1)
            {
                reaMotorEjected = isEjected;
            }
            else if (MotorCode == 2)
            {
                hatchMotorEjected = isEjected;
            }
        }
        static Boolean reaMotorEjected = false;
        static Boolean hatchMotorEjected = false;

        internal void SaveStatus()
        {
            DBController.GetUniqueInstance().SaveRackHolderStatus(this);
        }

        /// <summary>
        /// Shared by every holder with MotorCode 1; written through SetLocked.
        /// </summary>
        static private Boolean ReaMotorLocked = false;

        /// <summary>
        /// Runs a tilt mix at twice the cannula's reagent speed after marking the reagent position
        /// unknown. On the final mix, this rack and the rack of every holder sharing this motor
        /// code are flagged as mixed, and a ReagentSet saves its status. The cannula is then reset
        /// and sent to the normal position. The hardware result is returned in both cases.
        /// </summary>
        public HardwareCommandResult Mix(uint noOfTilts, Boolean final)
        {
            MixReagentCommand command = new MixReagentCommand();
            command.Speed = theCannula.SpeedRea * 2;
            command.Ramp = theCannula.RampRea;
            command.Tilts = noOfTilts;
            theCannula.SetReaPositionUnknown();
            HardwareCommandResult result = HardwareCommandResult.All_OK;
            MachineController.GetUniqueInstance().RunCommand(command, 0x1, ref result);
            if (final)
            {
                theRack.HasBeenMixed = true;
                foreach (RackHolder rackHolder in Machine.GetUniqueInstance().theRackHolders)
                {
                    if ((rackHolder.MotorCode == theRack.theRackHolder.MotorCode) &&
                        (rackHolder.theRack != null))
                    {
                        rackHolder.theRack.HasBeenMixed = true;
                    }
                }
                if (theRack is ReagentSet)
                {
                    ((ReagentSet)theRack).SaveStatus();
                }
                theCannula.ResetRea();
                theCannula.GotoPosition(NormalPosition);
                SetIsEjected(false);

            }
            return result;
        }

        public void Open()
        {
            RackManager.GetUniqueInstance().RackOut(CodeAndShellOrder);
        }

        public void Close(String rackCode)
        {
            RackManager.GetUniqueInstance().RackIn(CodeAndShellOrder, rackCode);
        }

        /// <summary>
        /// Own lock state without consulting the rack, used by Rack.GetLocked; the shared reagent
        /// motor lock also counts for MotorCode 1.
        /// </summary>
        internal Boolean GetLockedField()
        {
            if ((MotorCode == 1) && ReaMotorLocked)
            {
                return true;
            }
            return _locked;
        }

        /// <summary>
        /// Locked if the shared reagent motor lock applies, if the carried rack reports Locked, or
        /// if this holder's own flag is set.
        /// </summary>
        protected override Boolean GetLocked()
        {
            if ((MotorCode == 1) && ReaMotorLocked)
            {
                return true;
            }
            if (theRack != null)
            {
                return theRack.Locked || _locked;
            }
            return _locked;
        }

        /// <summary>
        /// For MotorCode 1 the lock is also stored in the static flag, so every holder with that
        /// motor code reads as locked.
        /// </summary>
        protected override void SetLocked(Boolean isLocked)
        {
            if (MotorCode == 1)
            {
                ReaMotorLocked = isLocked;
            }
            base.SetLocked(isLocked);
        }
    }
}
