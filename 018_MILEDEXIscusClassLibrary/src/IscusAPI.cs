/*
 * Declares managed entry points into the native ISCUS.dll through P/Invoke, covering homing,
 * relative moves, rack positioning, detector and supply-voltage sampling, valves, pumps, fan,
 * backlight and version queries, plus a table of fixed position and reference constants. Every
 * member is static, so callers use the class without creating an instance. Each native call
 * returns a UInt32 that is handed back to the caller unchanged. Values read from the hardware come
 * back through ref parameters or caller-allocated [Out] arrays. The mutable static fields at the
 * end start at their defaults and are shared by all code in the process.
 */
using System;



using System.Runtime.InteropServices;



namespace MILEDEX.IscusClassLibrary

{
    public class IscusAPI

    {

        /// <summary>
        /// Private and read only once, to seed the public stepsize field below. Changing it changes
        /// the default step size that every reader of that field sees.
        /// </summary>
        const int CONST_MICROSTEPS = 256;



        /// <summary>
        /// No CallingConvention is given, so each import uses the platform default (Winapi, which
        /// is StdCall on Windows x86), and the native exports must match it. The DLL is located by
        /// name through the normal library search path when an entry point is first called.
        /// </summary>
        [DllImport("ISCUS.dll")]

        public static extern UInt32 GoToHomeX(UInt32 speed, UInt32 ramp, UInt32 stepsize);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 GoToHomeZ(UInt32 speed, UInt32 ramp, UInt32 stepsize);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 GoToHomeSyr(UInt32 speed, UInt32 ramp, UInt32 stepsize);



        /// <summary>
        /// The steps count is unsigned, so the direction flag alone selects which way the axis
        /// moves. A bool parameter marshals by default as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("ISCUS.dll")]

        public static extern UInt32 MoveRelativeX(UInt32 steps, UInt32 speed, UInt32 ramp, bool direction, UInt32 stepsize);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 MoveRelativeZ(UInt32 steps, UInt32 speed, UInt32 ramp, bool direction, UInt32 stepsize);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 MoveRelativeSyr(UInt32 steps, UInt32 speed, UInt32 ramp, bool direction, UInt32 stepsize);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 MoveZRelativeCannula(UInt32 speed, UInt32 ramp, UInt32 stepsize);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 MoveReagentRack(UInt32 position, UInt32 speed, UInt32 timeout);



        /// <summary>
        /// The caller's status variable is passed by reference, so the native side can overwrite it
        /// with a value that the caller reads after the call returns.
        /// </summary>
        [DllImport("ISCUS.dll")]

        public static extern UInt32 MoveVialRack(UInt32 position, UInt32 speed, ref UInt32 status, UInt32 timeout);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 MoveRelativeWashPump(UInt32 steps, UInt32 speed, UInt32 ramp, bool direction, UInt32 stepsize);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 GoToHomeWash(UInt32 speed, UInt32 ramp, UInt32 stepsize);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 SetGain(UInt32 gain);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 GetGain(ref UInt32 gain);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 ConfigDetecSig(UInt32 TimeSlot);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 ConfigDetecTemp(UInt32 TimeSlot);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 ConfigRefVoltage(UInt32 TimeSlot);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 Config5V(UInt32 TimeSlot);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 Config24V(UInt32 TimeSlot);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 Config0V(UInt32 TimeSlot);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 ConfigTemp(UInt32 TimeSlot);



        /// <summary>
        /// Both arrays are blittable, so they are pinned and filled in place; the caller must
        /// allocate them. Only average_length is passed and the managed side checks no array size,
        /// so both arrays should hold at least that many elements.
        /// </summary>
        [DllImport("ISCUS.dll")]

        public static extern UInt32 GetDetecSig([Out] double[] average,

            UInt32 average_length,

            [Out] UInt32[] time);



        /// <summary>
        /// Each Get* reading below returns its value and its time through two ref locals, and both
        /// are written back to the caller's variables.
        /// </summary>
        [DllImport("ISCUS.dll")]

        public static extern UInt32 GetDetecTemp(ref double average, ref UInt32 time);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 GetRefVoltage(ref double average, ref UInt32 time);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 Get5V(ref double average, ref UInt32 time);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 Get24V(ref double average, ref UInt32 time);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 Get0V(ref double average, ref UInt32 time);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 GetTemp(ref double average, ref UInt32 time);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 SetWaveLength(UInt32 LED);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 SetFan(UInt32 percentage);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 GetVialStatus(ref UInt32 bitpattern);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 RunWastePump(UInt32 speed, UInt32 timeout);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 SetMagneticValve(bool Active);



        /// <summary>
        /// The ref bool also marshals as a 4-byte BOOL, so the native side writes a full int-sized
        /// flag into it.
        /// </summary>
        [DllImport("ISCUS.dll")]

        public static extern UInt32 GetMagneticValve(ref bool Active);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 GetBinaryIn(ref UInt32 bitpattern);



        /// <summary>
        /// The CharSet setting does not change how a UInt16[] is marshalled: the blittable array is
        /// pinned and written in place. No length is passed, so the caller's buffer must be large
        /// enough for whatever the native side writes.
        /// </summary>
        [DllImport("ISCUS.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]

        public static extern UInt32 GetVersion([Out] UInt16[] drivers);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 Abort(UInt32 device);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 Reset();



        [DllImport("ISCUS.dll")]

        public static extern UInt32 MixReagent(UInt32 speed, UInt32 tilts, UInt32 timeout);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 GetXStepMotor(ref UInt32 encoder, ref UInt32 position);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 GetZStepMotor(ref UInt32 encoder, ref UInt32 position);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 GetSyrStepMotor(ref UInt32 encoder, ref UInt32 position);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 GetWashStepMotor(ref UInt32 encoder, ref UInt32 position);







        [DllImport("ISCUS.dll")]

        public static extern UInt32 UpdateConfigFiles();



        [DllImport("ISCUS.dll")]

        public static extern UInt32 Initialize();



        [DllImport("ISCUS.dll")]

        public static extern UInt32 Calibrate();



        [DllImport("ISCUS.dll")]

        public static extern UInt32 SetLCDBacklight(UInt32 percentage);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 GetLCDBacklight(ref UInt32 percentage);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 SetIdleX();



        [DllImport("ISCUS.dll")]

        public static extern UInt32 SetIdleZ();



        [DllImport("ISCUS.dll")]

        public static extern UInt32 SetIdleSyringe();



        [DllImport("ISCUS.dll")]

        public static extern UInt32 SetIdleWash();



        [DllImport("ISCUS.dll")]

        public static extern UInt32 SetIdleReagent();



        [DllImport("ISCUS.dll")]

        public static extern UInt32 SetIdleVial();



        [DllImport("ISCUS.dll")]

        public static extern UInt32 GoToHomeReagent(UInt32 speed, UInt32 ramp, UInt32 stepsize);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 GoToHomeVial(UInt32 speed, UInt32 ramp, UInt32 stepsize);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 MoveRelativeReagent(UInt32 steps, UInt32 speed, UInt32 ramp, bool direction, UInt32 stepsize);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 MoveRelativeVial(UInt32 steps, UInt32 speed, UInt32 ramp, bool direction, UInt32 stepsize, ref UInt32 status);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 GetReagentStepMotor(ref UInt32 encoder, ref UInt32 position);



        [DllImport("ISCUS.dll")]

        public static extern UInt32 GetVialStepMotor(ref UInt32 encoder, ref UInt32 position);



        // This wrapper calls the call as we can not return a string from the DLL.

        public static UInt32 GetStringVersion(ref UInt16[] Version)

        {

            // The native return value is discarded here, so this wrapper reports 0 whatever
            // GetVersion returned. The caller's array is filled in place and is never replaced.
            GetVersion(Version);

            return 0;

        }



        /// <summary>
        /// These are raw reference values, and nothing in this class converts them to volts.
        /// </summary>
        public const UInt32 Volt0 = 1500000;

        public const UInt32 Volt402 = 2706000;



        public const UInt32 WaterLevelNoFilter = 1472443;

        public const UInt32 WaterLevelVisual = 2103976;

        public const UInt32 WaterLevelUV = 1782546;

        public const UInt32 Volt24 = 22785;

        public const UInt32 Volt5 = 30776;



        //NEW MEASURED VALUES 05/04/2011

        public const UInt32 Reagent1Pos = 1469440;

        /// <summary>
        /// The five reagent slots are spaced 58368 apart in descending order, for example 1469440 -
        /// 58368 = 1411072. CalibratorPos continues the same pitch: 1235968 - 58368 = 1177600.
        /// </summary>
        public const UInt32 Reagent2Pos = 1411072;

        public const UInt32 Reagent3Pos = 1352704;

        public const UInt32 Reagent4Pos = 1294336;

        public const UInt32 Reagent5Pos = 1235968;



        public const UInt32 CalibratorPos = 1177600;



        /// <summary>
        /// The extra slots break that pitch: 1177600 - 1109760 = 67840 and 1109760 - 1053440 =
        /// 56320. WashBinPos lies a further 37120 below.
        /// </summary>
        public const UInt32 ExtraReagent1Pos = 1109760;

        public const UInt32 ExtraReagent2Pos = 1053440;



        public const UInt32 WashBinPos = 1016320;



        /// <summary>
        /// The sixteen vial slots step down by 28160 each, so slot n is 1475840 - (n-1)*28160; slot
        /// 16 gives 1475840 - 422400 = 1053440. Slots 14 and 16 therefore coincide with
        /// ExtraReagent1Pos and ExtraReagent2Pos.
        /// </summary>
        public const UInt32 VialPos1Pos = 1475840;

        public const UInt32 VialPos2Pos = 1447680;

        public const UInt32 VialPos3Pos = 1419520;

        public const UInt32 VialPos4Pos = 1391360;

        public const UInt32 VialPos5Pos = 1363200;

        public const UInt32 VialPos6Pos = 1335040;

        public const UInt32 VialPos7Pos = 1306880;

        public const UInt32 VialPos8Pos = 1278720;

        public const UInt32 VialPos9Pos = 1250560;

        public const UInt32 VialPos10Pos = 1222400;

        public const UInt32 VialPos11Pos = 1194240;

        public const UInt32 VialPos12Pos = 1166080;

        public const UInt32 VialPos13Pos = 1137920;

        public const UInt32 VialPos14Pos = 1109760;

        public const UInt32 VialPos15Pos = 1081600;

        public const UInt32 VialPos16Pos = 1053440;



        public const UInt32 XHomePos = 1034944;



        /// <summary>
        /// Larger than every position constant in this class.
        /// </summary>
        public const UInt32 PosMax = 100000000;



        public const int MicroStepsToStop = 20;



        /// <summary>
        /// The calibrator, reagent and wash-bin moves share one Z distance, and only the vial move
        /// uses a shorter one.
        /// </summary>
        public const int MoveZVial = 13000;

        public const int MoveZCalibrator = 106240;

        public const int MoveZReagent = 106240;

        public const int MoveZWashBin = 106240;



        public const UInt32 ReagentSensorActivation = 15360; //During testing goes under this value when we find sensor

        public const UInt32 ReagentZPos = 126720;   //This should be low enough to guarantee stop even if missed the sensor



        /// <summary>
        /// These share the reagent's activation threshold and Z stop value, so changing one set
        /// does not update the other.
        /// </summary>
        public const UInt32 CalibratorSensorActivation = 15360;

        public const UInt32 CalibratorZPos = 126720;



        public const UInt32 VialSensorActivation = 15360;

        public const UInt32 VialZPos = 33480;   //Hardstop moving into vial.



        public const UInt32 WashBinSensorActivationZPos = 15360;

        public const UInt32 WashBinZPos = 126720;



        /// <summary>
        /// SyrHomePos and WashSyrHomePos below hold the same value but are separate constants.
        /// </summary>
        public const UInt32 ZHomePos = 5472;



        public const UInt32 SyrHomePos = 3744;

        public const UInt32 WashSyrHomePos = 3744;



        /// <summary>
        /// Typed UInt32 so it can be passed straight to SetGain without a cast.
        /// </summary>
        public const UInt32 InitialGain = 75;



        /// <summary>
        /// Declared as Byte, which converts implicitly to UInt32 wherever a UInt32 argument is
        /// expected.
        /// </summary>
        public const Byte NrOfADPoints = 29;



        /// <summary>
        /// This is a public, non-readonly static field. Any assignment changes the value seen by
        /// every later reader in the process, and nothing here synchronises access to it.
        /// </summary>
        public static uint stepsize = CONST_MICROSTEPS;



        /// <summary>
        /// These positions start at 0, and nothing in this class assigns them, so they stay 0 until
        /// other code sets them.
        /// </summary>
        public static UInt32 reagentMixPosition;

        public static UInt32 reagentAnalysisPosition;

        public static UInt32 reagentLoadPosition;

        public static UInt32 vialAnalysisPosition;

        public static UInt32 vialLoadPosition;

        public static UInt32 vialLockPosition;



        /// <summary>
        /// The hatch positions also default to 0 until they are assigned.
        /// </summary>
        public static UInt32 hatchClosedPosition;

        public static UInt32 hatchOpenedPosition;

    }



}
