/*
 * Declares the delegates and enumerations that the MILEDEX Windows CE controls use for chart
 * callbacks, patient colors, reagent and vial states, keys, drawing styles, frames, time intervals
 * and text alignment. None of the enums assigns explicit values, so each member's value is its
 * position, counting from 0.
 */
using System;

namespace MILEDEX.WinCEControls
{
    public delegate void MyOnTimeScrollDelegate();
    public delegate void OnTouchYAxisDelegate();
    public delegate void OnTouchXAxisDelegate();
    /// <summary>
    /// Callback for a touch at a pixel position, passing the x and y pixel coordinates and a
    /// string.
    /// </summary>
    public delegate void OnTouchDelegate(int xPixel,int yPixel,string s);
    public delegate void OnClickDelegate(EventArgs e);

    /// <summary>
    /// None is 0, so a default-initialised field of this type means no color.
    /// </summary>
    public enum PatientColorEnum
    {
        None,
        Yellow,
        Blue,
        Red,
        Green,
        Purple,
        White,
        Black,

    };

    /// <summary>
    /// The two WithNumber members are variants of Circle and Square that also carry a number.
    /// </summary>
    public enum IndicatorEnum
    {
        None,
        Circle,
        Square,
        CircleWithNumber,
        SquareWithNumber

    };

    public enum EnumReagentType
    {
        Unknown, Glucose, Lactate, Pyruvate, Glycerol, Glutamate, Urea, Calibrator, 
        ControlLow, ControlNormal, ControlElevated, 
        Production_Amidoblack, Production_NO2, Production_H20, Production_Glucose, Production_H2OLimitedVolume, Production_Calib,
        CleaningFluid_Hypoclorite, CleaningFluid_NitricAcid
    };

    public enum VialTypeEnum
    {
        vtMicrovial, vtPreclinicalVials_ETH, vtPreclinicalVials_Chromacol
    }

    /// <summary>
    /// Besides calibration states, the OtherUse members cover reagents used as calibrator, control,
    /// production or cleaning fluid.
    /// </summary>
    public enum ReagentStatus
    {
        NotUsed,
        Calibrated,
        NotCalibrated,
        CalibrationFailed,
        CalibrationFailedThusBlocked,
        WaitingForCalibration,
        ManualReagent,
        ThawedAndCalibrated,
        Warning,
        Last,
        Closed,
        OtherUseCalibrator,
        OtherUseControl,
        OtherUseProduction,
        OtherUseCleaning
    };

    public enum AutoControlStatusEnum
    {
        OK,
        TooLow,
        TooHigh,
        Failed,
        Unknown,
        NotUsed
    }
    
    public enum VialStatusEnum
    {
        Analysing,
        Vial,
        Ready,
        NoVial,
        NotAvailable,
        unknown
    }

    /// <summary>
    /// Values rise as the names go from Full (0) to Empty (4).
    /// </summary>
    public enum RemainingReagentEnum
    {
        Full, AlmostFull, HalfFull, AlmostEmpty, Empty
    }

    public enum KeyType
    {
        None,
        UpKey,
        DownKey,
        CancelKey,
        OKKey,
        YesKey,
        NoKey,
        CloseKey
    }

    public enum DrawStyleEnum
    { 
        Normal,
        OnlyText,
        OnlyImage,
        TextAndImage
    }

    public enum FrameType
    {
        NoFrame,
        Box,
        OpenTopBottom,
        OpenLeftRight
    }

    /// <summary>
    /// Members run from 30 seconds up to 96 hours in ascending span, so a larger value means a
    /// wider interval.
    /// </summary>
    public enum XIntervalEnum
    {
        seconds30,
        minutes1,
        minutes2,
        hours1,
        hours2,
        hours4,
        hours6,
        hours12,
        hours24,
        hours48,
        hours72,
        hours96,
    };

    /// <summary>
    /// Three rows (Top, Middle, Down) by three columns (Left, Center, Right), in row order.
    /// </summary>
    public enum TextAlignExtended
    { 
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        DownLeft,
        DownCenter,
        DownRight
    }

    public enum LinearityIntervalEnum
    {
        Normal, Low
    }
}
