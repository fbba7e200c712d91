using System;

namespace MILEDEX.Common.GUI
{
    /// <summary>
    /// Parameterless event callback
    /// </summary>
    public delegate void SimpleEventDelegate();

    /// <summary>
    /// Defines possible protocols for result transfer
    /// </summary>
    public enum Protocols
    {
        /// <summary>
        /// No transfer
        /// </summary>
        None,
        /// <summary>
        /// Transfer using XML over TCP/IP
        /// </summary>
        XML,
        /// <summary>
        /// Transfer using ASTM over TCP/IP
        /// </summary>
        ASTM,
        /// <summary>
        /// Transfer results and patients over TCP/IP
        /// </summary>
        Both,
        /// <summary>
        /// Has the implicit value 4, after Both; adding a member earlier in the list shifts this
        /// value and breaks any stored or compared integer.
        /// </summary>
        MiledexExt
    }

    /// <summary>
    /// Defines the sources of XML data import
    /// </summary>
    public enum XMLSource
    {
        /// <summary>
        /// SD Card directory
        /// </summary>
        SDCard,
        /// <summary>
        /// USB Memory directory
        /// </summary>
        USB,
        /// <summary>
        /// SMC
        /// </summary>
        SMC,
        /// <summary>
        /// Network store
        /// </summary>
        NetworkStore
    };

    /// <summary>
    /// Defines if the CalibrationHistory should by reset  after a calibration.
    /// </summary>
    public enum ResetCalibrationHistoryEnum
    {
        /// <summary>
        /// Always reset when a new calibration file is loaded.
        /// </summary>
        Always,

        /// <summary>
        /// The user should be asked if he wants to
        /// reset the CalibrationHistory when a new calibration file is loaded.
        /// </summary>
        Ask,

        /// <summary>
        /// Never reset the CalibrationHistory when a new calibration file is loaded.
        /// </summary>
        Never
    }

    /// <summary>
    /// Defines if the patient name entered so far shall be added to the logfile after 
    /// a test has completed
    /// </summary>
    public enum AddToLogfileEnum
    {
        /// <summary>
        /// The patient entered name is printed to the logfile always after a test has completed
        /// </summary>
        Always,
        /// <summary>
        /// The patient entered name is not printed to the logfile after a test has completed
        /// </summary>
        Never,
        /// <summary>
        /// The patient entered name is printed to the logfile after a test has completed
        /// depending on the constants CLIA_SAMPLE_TYPE_ID_JOB and CLIA_SAMPLE_ID_JOB
        /// </summary>
        RuledByCLIA
    }

    /// <summary>
    /// Defines if the ID shall be changeable after a test is aborted
    /// </summary>
    public enum ChangeIDEnum
    {
        /// <summary>
        /// Only for non CLIA users - if CLIA is set, this setting has no authority. The user should be asked if 
        /// the ID shall be changeable after a test is aborted
        /// </summary>
        Ask,
        /// <summary>
        /// Depending on the constant ID_DISABLE_CHANGE_ID_WHEN = 3 only ID1 is locked 
        /// or every ID is unlocked for mod after the test is aborted
        /// </summary>
        RuledByCLIA
    }

    /// <summary>
    /// Defines when the CLIA data are moved (IscusParameters.MoveCLIAAt)
    /// </summary>
    public enum MoveCLIAAtEnum
    {
        Never,
        EveryDay,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday,
        Sunday,
        EveryMonth
    }
}
