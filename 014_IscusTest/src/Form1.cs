/*
 * Holds the state of an instrument test form and the small helpers that update its display. The
 * constructor builds the motor, syringe and detector-signal objects, a fan control and one vial
 * status control per vial pattern, then sets the XZ gear and selects the VIS filter. The static
 * fields CA, theForm and dc let the static ReportPosition and ReportWavelength methods run without
 * a form reference, and those methods send a line of text only when dc is set. The remaining
 * helpers turn a vial bit pattern or a panel code into indicator states and background colours.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Text;
using System.Net.Sockets;
using System.IO.Ports;


using MILEDEX.Commands;
using MILEDEX.Common;
using MILEDEX.Printer;
using MILEDEX.Printer.XE_50;

using MILEDEX.WinCEControls;

namespace IscusTest
{
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public partial class Form1 : System.Windows.Forms.Form
    {
        public const char TAB = ((char)9);
        public const uint WashSyringeSize = 1000;
        /// <summary>
        /// Fixed at compile time: 3628346.4566929135 / 1000 / 10 gives about 362.83 for the wash
        /// syringe.
        /// </summary>
        public const double MotorFactorWash = 3628346.4566929135 / WashSyringeSize / 10.0;
        public static double MotorFactorSyr
        {
            get
            {
                // Recomputed on every read from SyrSyringeSize, so a changed syringe size takes
                // effect at the next read, unlike the constant wash factor.
                return 3628346.4566929135 / SyrSyringeSize / 10.0;
            }
        }

        private XZ xz;
        private DetectorSignal detectorSignal;
        private Syringe syringe;
        private WashSyringe washSyringe;
        private VialMotor vialMotor;
        private RackMotor rackMotor;
        private WashWasteMotor washWasteMotor;
        internal VialDetector theVialDetector
        {
            get
            {
                return _theVialDetector;
            }
            set
            {
                // Stops the previous detector only when a different instance replaces it.
                // Assigning the same instance again leaves it running, and assigning null stops
                // the old one.
                if ((_theVialDetector != null) && (_theVialDetector != value))
                {
                    _theVialDetector.Stop();
                }
                _theVialDetector = value;
            }
        }

        private Thread threadDetectorSignal;

        public const string threadXZAlive = "XZ Motors Thread is alive";
        public const string threadSyrAlive = "Syringe Motor Thread is alive";
        public const string threadWashSyrAlive = "Wash Syringe Motor Thread is alive";
        public const string threadVialsAlive = "Vials Motor Thread is alive";
        public const string threadReagentRackAlive = "Reagent Rack Motor Thread is alive";
        public const string threadWashWasteAlive = "Wash/Waste Motors Thread is alive";

        private Thread threadXZMotor;
        private Thread threadSyrMotor;
        private Thread threadWashMotor;
        private Thread threadVialsMotor;
        private Thread threadReagentRackMotor;
        private Thread threadWashWasteMotor;
        public uint ReagentAnalysisPosition = 1125000;
        public uint ReagentLoadPosition = 1140000;
        public uint ReagentMixPosition = 1000000;
        public uint VialLoadPosition = 920000;
        public uint VialAnalysisPosition = 1030000;
        public uint VialLockPosition = 959476;

        private const char CR = ((char)13);
        private const char LF = ((char)10);
        private const string XML_START_HEADER = "<?xml";
        private const string XML_START_HEADER_REGULAR_EXPRESSION = "(<\\?xml)";

        uint CalibrationXPos;
        uint CalibrationVialPos;
        public FormR2S formR2S;
        static IscusAdapter.CoreAdapter CA;
        static Form1 theForm;

        private String RemoteHostString = "";
        private DateTime LastTimeForGoodRemoteHostString = DateTime.Now;

        static bool recordingMacro;

        String ATestString = "A Test String" + CR + LF;

        DateTime RS232DateTime = new DateTime();
        private DateTime LastTemperatureRequest = DateTime.MinValue;
        /// <summary>
        /// gx and gv are two separate command instances, so one request does not overwrite the
        /// fields of the other.
        /// </summary>
        private MILEDEX.Commands.GetMotorPositionCommand gx = new MILEDEX.Commands.GetMotorPositionCommand();
        private MILEDEX.Commands.GetMotorPositionCommand gv = new MILEDEX.Commands.GetMotorPositionCommand();

        public FanControl fanControl1;
        private StatusControl[] statusControlVials;
        public bool isTesting;
        public bool tryingToBreak;
        

        FormSpeedRamp formSpeedRamp;
        internal bool IsLogging = false;
        static TcpDataDispatchCentral dc;
        private int cycles;
        private int XEncoderDiff = 0;
        private int VialEncoderDiff = 0;
        private int offsetX = 0;
        private int offsetVial = 0;

        /// <summary>
        /// Runs a get-position command for the given motor and, on error code 0 with a dispatcher
        /// present, sends one tab-separated line. The line holds the motor name, position, encoder
        /// and position minus encoder times 38.4, truncated to int. For example, position 1000 and
        /// encoder 20 give 1000 - 768 = 232. A failed command or a missing dispatcher sends
        /// nothing.
        /// </summary>
        public static void ReportPosition(MILEDEX.Commands.Motors aMotor)
        {
            MILEDEX.Commands.GetMotorPositionCommand aGetMotorPositionCommand = new MILEDEX.Commands.GetMotorPositionCommand();
            aGetMotorPositionCommand.motor = aMotor;
            DoRunCommand(aGetMotorPositionCommand);
            if ((aGetMotorPositionCommand.errorcode == 0) && (dc != null))
            {
                dc.SendText(String.Format("{0}\t{1}\t{2}\t{3}\r\n",
                    aMotor.ToString(),
                    aGetMotorPositionCommand.Position.ToString(),
                    aGetMotorPositionCommand.Encoder.ToString(),
                    ((int)(aGetMotorPositionCommand.Position - aGetMotorPositionCommand.Encoder * 38.4)).ToString()
                    ));
            }
        }

        public static void ReportWavelength(WavelengthNames wavelength)
        {
            // Records the filter before the dispatcher check, so the current filter is updated
            // even when there is no connection to report to.
            currentFilter = wavelength;
            if (dc != null)
            {
                // Only the three listed wavelengths produce text. Any other value sends nothing.
                switch (wavelength)
                {
                    case WavelengthNames.WavelengthBlack:
                        dc.SendText("No LED\r\n");
                        break;
                    case WavelengthNames.WavelengthVIS:
                        dc.SendText("LED VIS\r\n");
                        break;
                    case WavelengthNames.WavelengthUV:
                        dc.SendText("LED UV\r\n");
                        break;
                }
            }
        }

        PrintCommands printer;
        private string CommBuffer;
        public SerialPort comm;
        private VialDetector _theVialDetector;
        private frmDevelopment formDevelopment;
        private bool XZGearOldType = true;


        public Form1()
        {
            // Must come first, because panel5, the alert panels and the radio buttons used below
            // and by the helpers are created here.
            InitializeComponent();
            CA = new IscusAdapter.CoreAdapter();
            detectorSignal = new DetectorSignal();
            xz = new XZ(this);
            syringe = new Syringe(this);
            washSyringe = new WashSyringe(this);
            rackMotor = new RackMotor(this);
            vialMotor = new VialMotor(this);
            washWasteMotor = new WashWasteMotor();
            // Stored statically so the static report methods and other static members can reach
            // this form instance.
            theForm = this;
            fanControl1 = new FanControl();
            this.fanControl1.Location = new System.Drawing.Point(0, 20);
            this.fanControl1.On = false;
            this.fanControl1.Percent = 100;
            this.fanControl1.Size = new System.Drawing.Size(104, 24);
            // Changes from the fan control are routed to the same handler as the numeric fan
            // control.
            this.fanControl1.ChangedFan += new ChangedFanEvent(numericUpDownFan_ValueChanged);
            panel5.Controls.Add(fanControl1);
            // One StatusControl per vial of the vial status pattern, made here as well, in the free
            // row at the bottom of the form.
            statusControlVials = new StatusControl[MILEDEX.AdapterLibrary.Parameters.POSITION_VIAL_PATTERNS.Length];
            for (int i = 0; i < statusControlVials.Length; i++)
            {
                statusControlVials[i] = new StatusControl();
                statusControlVials[i].Caption = "Vial" + (i + 1);
                // Controls are spaced 72 pixels apart. The third vial (i = 2) gets the caption
                // "Vial3" at x = 3 + 144 = 147.
                statusControlVials[i].Location = new System.Drawing.Point(3 + i * 72, 528);
                this.Controls.Add(statusControlVials[i]);
            }
            formSpeedRamp = new FormSpeedRamp();
            this.printer = new MILEDEX.Printer.XE_50.PrintCommands(2);
            // Calls the gear button handler directly with empty event args, so the gear setting is
            // applied at start-up without a click.
            this.btnSetXZGear_Click(this, System.EventArgs.Empty);
            this.SetFilter(WavelengthNames.WavelengthVIS);
        }


        //Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #region Methods
        /// <summary>
        /// Computes -1000 * log10((avalue - 1500000) / (waterlevel - 1500000)) and rounds it to
        /// three decimals with Math.Round, which rounds midpoints to even. For example, waterlevel
        /// 2500000 and avalue 1600000 give a ratio of 0.1, log10 of -1, and the string "1000". The
        /// result is formatted with the current culture.
        /// </summary>
        private static string RecalcAD(uint waterlevel, uint avalue)
        {
            double tempCurrent;

            tempCurrent = -1000 * System.Math.Log10((double)(avalue - 1500000) / (double)(waterlevel - 1500000));

            tempCurrent = System.Math.Round((tempCurrent * 1000));
            tempCurrent = tempCurrent / 1000;
            return (tempCurrent.ToString());
        }


        #region helpers
        /// <summary>
        /// Sets each vial's dynamic indicator to true when the pattern shares any bit with that
        /// vial's mask in POSITION_VIAL_PATTERNS. All vials are rewritten on every call, so bits
        /// that are absent clear their indicators.
        /// </summary>
        public void UpdateStatusControlVialsDynamic(uint pattern)
        {
            for (int i = 0; i < statusControlVials.Length; i++)
            {
                statusControlVials[i].DynamicStatus = (pattern & MILEDEX.AdapterLibrary.Parameters.POSITION_VIAL_PATTERNS[i]) != 0;
            }
        }
        /// <summary>
        /// Same bit test as the dynamic version, but it writes the static indicator, so the two
        /// states are kept apart on each control.
        /// </summary>
        public void UpdateStatusControlVialsStatic(uint pattern)
        {
            for (int i = 0; i < statusControlVials.Length; i++)
            {
                statusControlVials[i].StaticStatus = (pattern & MILEDEX.AdapterLibrary.Parameters.POSITION_VIAL_PATTERNS[i]) != 0;
            }
        }


        /// <summary>
        /// Code 1 colours the X panel, 2 the cannula panel and 3 both. With red false, both panels
        /// return to Gainsboro whatever the code. A red call never clears the other panel, so a
        /// call with 2 after a call with 1 leaves both red. Any other code with red true changes
        /// nothing.
        /// </summary>
        public void UpdateRedAlert(int panel, bool red)
        {
            if (red)
            {
                if (panel == 1)
                {
                    this.panelX.BackColor = Color.Red;
                }
                if (panel == 2)
                {
                    this.panelCannula.BackColor = Color.Red;
                }
                if (panel == 3)
                {
                    this.panelX.BackColor = Color.Red;
                    this.panelCannula.BackColor = Color.Red;
                }
            }
            else
            {
                this.panelCannula.BackColor = System.Drawing.Color.Gainsboro;
                panelX.BackColor = Color.Gainsboro;
            }
        }

        /// <summary>
        /// Same scheme as UpdateRedAlert for the pump panels: 1 is the pipetting pump, 2 the rinse
        /// pump and 3 both. A false value resets both panels.
        /// </summary>
        public void UpdateRedAlertSyringe(int panel, bool red)
        {
            if (red)
            {
                if (panel == 1)
                {
                    this.panelPipettingPump.BackColor = Color.Red;
                }
                if (panel == 2)
                {
                    this.panelRinsePump.BackColor = Color.Red;
                }
                if (panel == 3)
                {
                    this.panelPipettingPump.BackColor = Color.Red;
                    this.panelRinsePump.BackColor = Color.Red;
                }
            }
            else
            {
                this.panelRinsePump.BackColor = System.Drawing.Color.Gainsboro;
                panelPipettingPump.BackColor = Color.Gainsboro;
            }
        }


        /// <summary>
        /// A public wrapper over SetVialPosition so callers outside the form reach it through one
        /// entry point.
        /// </summary>
        public void UpdateVialPosition(int vial, bool empty)
        {
            SetVialPosition(vial, empty);
        }

        /// <summary>
        /// A public wrapper over SetBottlePosition with the same arguments passed through.
        /// </summary>
        public void UpdateBottlePosition(int vial, bool empty)
        {
            SetBottlePosition(vial, empty);
        }

        /// <summary>
        /// Checks rbAnalysis when the flag is true and rbMix otherwise. Neither button is unchecked
        /// explicitly here.
        /// </summary>
        public void UpdateMixControls(bool analysisButton)
        {
            if (analysisButton)
            {
                rbAnalysis.Checked = true;
            }
            else
            {
                rbMix.Checked = true;
            }
        }

        #endregion
        #endregion

    }
}
