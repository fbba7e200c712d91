/*
 * Parses one tab-separated service log line into a command, an error code and the line's text, and
 * turns these into display strings, a command description and recommended measures. The
 * constructor splits the line: field 1 goes through GetCommand and field 2 becomes errorCode,
 * while lines without a tab keep only their text and leave command at Unknown. The replica count
 * is not set by parsing; the form's list refresh raises it when identical lines follow each other,
 * and both display methods append it. CommandDescription looks up text by command, and Measures
 * looks it up by command and error code together; both fall back to fixed defaults when there is
 * no match.
 */
using System;
using System.Text;

namespace ViewServiceLog
{
    /// <summary>
    /// Purpose: Hold the service log items
    /// </summary>
    public class ServiceLogItem
    {
        #region Public variables
        /// <summary>
        /// Stays Unknown, the enum's zero value, unless field 1 parses to a number that GetCommand
        /// maps.
        /// </summary>
        public Commands command;
        /// <summary>
        /// Stays 0 when the line has fewer than three fields or field 2 is not an integer, and
        /// ErrorCode reads 0 as "No error, command successful".
        /// </summary>
        public int errorCode;
        /// <summary>
        /// The text shown in the list and compared by RefreshListBox to detect repeated lines; for
        /// tab-separated lines it is the fields joined by single spaces with a trailing space.
        /// </summary>
        public string originalString = "";
        /// <summary>
        /// Starts at 1 for the line itself; RefreshListBox adds one for each identical line
        /// directly after it.
        /// </summary>
        public int replica = 1;
        #endregion

        #region Public Methods
        /// <summary>
        /// Maps the command number to the "Commands" enum.
        /// </summary>
        /// <param name="command">The command number to find the enum for.</param>
        /// <returns>The corrsponding command.</returns>
        public Commands GetCommand(int command)
        {
            // The log numbers do not equal the enum values, so a plain cast would pick wrong
            // names. Numbers 1 to 7 match their values. Number 10 maps to MoveRelativeWashPump,
            // whose value is 8, and numbers 10 to 37 sit two above their enum values. From 39 on
            // they sit three above, e.g. 39 gives GetXStepMotor with value 36.
            switch (command)
            {
                case 1:
                    return Commands.GoToHomeX;
                case 2:
                    return Commands.GoToHomeZ;
                case 3:
                    return Commands.GoToHomeSyr;
                case 4:
                    return Commands.MoveRelativeX;
                case 5:
                    return Commands.MoveRelativeZ;
                case 6:
                    return Commands.MoveRelativeSyr;
                case 7:
                    return Commands.MoveZRelativeCannula;
                // Numbers 8 and 9 have no case and fall through to the default, Unknown.
                case 10:
                    return Commands.MoveRelativeWashPump;
                case 11:
                    return Commands.GoToHomeWash;
                case 12:
                    return Commands.SetGain;
                case 13:
                    return Commands.GetGain;
                case 14:
                    return Commands.ConfigDetecSig;
                case 15:
                    return Commands.ConfigDetecTemp;
                case 16:
                    return Commands.ConfigRefVoltage;
                case 17:
                    return Commands.Config5V;
                case 18:
                    return Commands.Config24V;
                case 19:
                    return Commands.Config0V;
                case 20:
                    return Commands.ConfigTemp;
                case 21:
                    return Commands.GetDetecSig;
                case 22:
                    return Commands.GetDetecTemp;
                case 23:
                    return Commands.GetRefVoltage;
                case 24:
                    return Commands.Get5V;
                case 25:
                    return Commands.Get24V;
                case 26:
                    return Commands.Get0V;
                case 27:
                    return Commands.GetTemp;
                case 28:
                    return Commands.SetWaveLength;
                case 29:
                    return Commands.SetFan;
                case 30:
                    return Commands.GetVialStatus;
                case 31:
                    return Commands.RunWastePump;
                case 32:
                    return Commands.SetMagneticValve;
                case 33:
                    return Commands.GetMagneticValve;
                case 34:
                    return Commands.GetBinaryIn;
                case 35:
                    return Commands.GetVersion;
                case 36:
                    return Commands.Abort;
                case 37:
                    return Commands.Reset;
                case 38:
                    // Number 38 is mapped explicitly to Unknown, so it is treated like an unmapped
                    // number and the form shows no measures for it.
                    return Commands.Unknown;
                case 39:
                    return Commands.GetXStepMotor;
                case 40:
                    return Commands.GetZStepMotor;
                case 41:
                    return Commands.GetSyrStepMotor;
                case 42:
                    return Commands.GetWashStepMotor;
                case 43:
                    return Commands.UpdateConfigFiles;
                case 44:
                    return Commands.Initialize;
                case 45:
                    return Commands.Calibrate;
                case 46:
                    return Commands.SetLCDBacklight;
                case 47:
                    return Commands.GetLCDBacklight;
                case 48:
                    return Commands.SetIdleX;
                case 49:
                    return Commands.SetIdleZ;
                case 50:
                    return Commands.SetIdleSyringe;
                case 51:
                    return Commands.SetIdleWash;
                case 52:
                    return Commands.SetIdleReagent;
                case 53:
                    return Commands.SetIdleVial;
                case 54:
                    return Commands.GoToHomeReagent;
                case 55:
                    return Commands.GoToHomeVial;
                case 56:
                    return Commands.MoveRelativeReagent;
                case 57:
                    return Commands.MoveRelativeVial;
                case 58:
                    return Commands.GetReagentStepMotor;
                case 59:
                    return Commands.GetVialStepMotor;
                default:
                    // Any other number, including 0 and negatives, gives Unknown.
                    return Commands.Unknown;
            }
        }

        /// <summary>
        /// Maps the error code number to its description.
        /// </summary>
        /// <param name="error">The error code to find the description for.</param>
        /// <returns>The corrseponding error code description.</returns>
        public string ErrorCode(int error)
        {
            // Used both for the on-screen line and for the title of the selection dialog; -1 and
            // every code outside 0 to 30 give the same "Unknown error" text.
            switch (error)
            {
                case -1: return "Unknown error";
                case 0: return "No error, command successful";
                case 1: return "Parameter(s) out of range";
                case 2: return "Home switch activated ";
                case 3: return "Position error, a position sensor is unexpected Active";
                case 4: return "Position sensor timeout. Possibly a FPGA error.";
                case 5: return "Cannula sensor is unexpected High";
                case 6: return "Reagent door open";
                case 7: return "Reagent not inserted properly";
                case 8: return "Vial door open";
                case 9: return "Vial not inserted properly";
                case 10: return "Encoder timeout";
                case 11: return "Deviation between the encoder counter and the FPGA position counter";
                case 12: return "X-AXIS STEP MOTOR active";
                case 13: return "Z-AXIS STEP MOTOR active";
                case 14: return "SYRINGE STEP MOTOR active";
                case 15: return "VIALS in LOAD POSITION";
                case 16: return "Not used";
                case 17: return "Application error";
                case 18: return "Z-AXIS home sensor is not activated.";
                case 19: return "ISCUS configuration file error, wrong format.";
                case 20: return "ISCUS configuration file can’t be found or opened.";
                case 21: return "Home sensor not activated";
                case 22: return "The Wash pump is active";
                case 23: return "The DC motor is already active";
                case 24: return "An undefined combination of sensor states has occurred. ";
                case 25: return "Only one analog input at the time is allowed to execute.";
                case 26: return "The MCUConfiguration file contains error. Read the ISCUS_LOG.log for more information.";
                case 27: return "The sample rate for the analog input devices is longer then the Timeslot value that is used to calculate the average value.";
                case 28: return "A motor cannot fulfill a movement since Abort has been called.";
                case 29: return "REAGENT STEP MOTOR is active.";
                case 30: return "VIAL STEP MOTOR is active.";
                default: return "Unknown error";
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the ServiceLogItem class.
        /// </summary>
        /// <param name="theItem">The item to map the string to the ServiceLogItem properties.</param>
        public ServiceLogItem(string theItem)
        {
            string item = theItem;

            // A line with no tab, including an empty line, splits into a single element.
            string[] splitItems = item.Split('\t');
            // Rebuilt by concatenation below, so it must start empty.
            originalString = "";
            // Single-field lines keep their whole text and return early, leaving command Unknown
            // and errorCode 0, so the form shows no measures for them.
            if (splitItems.Length == 1)
            {
                originalString = splitItems[0];
                return;
            }
            else
            {
                // Example: "08:15\t4\t10" becomes "08:15 4 10 " with a trailing space, which both
                // display methods build on.
                foreach (string s in splitItems)
                    originalString += s + " ";
            }

            // The command and error code are parsed in separate try blocks, so a bad command field
            // still lets the error code be read; a non-numeric field leaves command Unknown.
            try
            {
                // Example: field "4" parses to 4, which GetCommand maps to MoveRelativeX.
                command = GetCommand(int.Parse(splitItems[1]));
            }
            catch
            {
            }

            // With only two fields, index 2 is out of range and the catch leaves errorCode at 0.
            try
            {
                errorCode = int.Parse(splitItems[2]);
            }
            catch
            {
            }
        }

        #endregion

        #region Display methods
        /// <summary>
        /// Returns the original log line with the number of repetitions.
        /// </summary>
        public string ToStringShort()
        {
            // Unknown entries return only their text, without the repetition count, even when
            // replica is above 1.
            if (command == Commands.Unknown)
            {
                return originalString;
            }

            // A single occurrence prints without a count, so unrepeated lines print as they were
            // read, apart from tabs becoming spaces.
            if (replica == 1)
            {
                return originalString;
            }
            else
            {
                // Example: "08:15 4 10 " with replica 3 gives "08:15 4 10 (3x)", the bracket
                // following the trailing space.
                return originalString + "(" + replica.ToString() + "x)";
            }
        }

        /// <summary>
        /// Returns a string of the command and error code information in human-readable format.
        /// </summary>
        public override string ToString()
        {
            // The list box displays each item through ToString, so this is the line shown on
            // screen; Unknown entries show only their text.
            if (command == Commands.Unknown)
            {
                return originalString;
            }

            if (replica == 1)
            {
                // Example: "08:15 4 10 " with replica 1, command MoveRelativeX and error 10 gives
                // "08:15 4 10 - MoveRelativeX | Encoder timeout".
                return originalString + "- " + command.ToString() + " | " + ErrorCode(errorCode);
            }
            else
            {
                // The count goes before the dash, e.g. "08:15 4 10 (3x) - MoveRelativeX | Encoder
                // timeout".
                return originalString + "(" + replica.ToString() + "x) - " + command.ToString() + " | " + ErrorCode(errorCode);
            }
        }

        /// <summary>
        /// The command description
        /// </summary>
        /// <returns>the command description</returns>
        public string CommandDescription()
        {
            // Only the homing and relative-move commands, the waste pump and the configuration
            // update have text here; every other command, Unknown included, returns the empty
            // string, which leaves the dialog's description section blank.
            string resCommand = "";
            switch (command)
            {
                case Commands.GoToHomeX:
                    resCommand = "Moves the cannula to the home position along the X-axis (left/right). The photo interrupter X-HOME POSITION defines the home position.";
                    break;
                case Commands.GoToHomeZ:
                    resCommand = "Moves the cannula to the home position along the Z-axis (up/down). The photo interrupter Z-HOME POSITION defines the home position.";
                    break;
                case Commands.GoToHomeSyr:
                    resCommand = "Moves the pipetting syringe to the home position.\nThe photo interrupter SYRINGE HOME POSITION defines the home position.";
                    break;
                case Commands.MoveRelativeX:
                    resCommand = "Moves the cannula left/right.";
                    break;
                case Commands.MoveRelativeZ:
                    resCommand = "Moves the cannula up/down.";
                    break;
                case Commands.MoveRelativeSyr:
                    resCommand = "Moves the pipetting syringe (aspirate/dispense).";
                    break;
                case Commands.MoveZRelativeCannula:
                    resCommand = "Moves the cannula down until the the cannula sensor is activated (e.g. by a vial)";
                    break;
                case Commands.MoveRelativeWashPump:
                    resCommand = "Moves the wash syringe (aspirate/dispense).";
                    break;
                case Commands.GoToHomeWash:
                    resCommand = "Moves the wash syringe to the home position. The photo interrupter WASH HOME POSITION defines the home position.";
                    break;
                case Commands.RunWastePump:
                    resCommand = "Runs the waste return pump. (DC-motor that empties the washbin)";
                    break;
                case Commands.UpdateConfigFiles:
                    resCommand = "Reads the hardware configuration file";
                    break;
                case Commands.GoToHomeReagent:
                    resCommand = "Moves the reagent rack motor to the home position. The photo interrupter REAGENT HOME POSITION defines the home position.";
                    break;
                case Commands.GoToHomeVial:
                    resCommand = "Moves the vial rack motor to the home position. The photo interrupter VIAL HOME POSITION defines the home position.";
                    break;
                case Commands.MoveRelativeReagent:
                    resCommand = "Moves the reagent rack motor to a specific position.";
                    break;
                case Commands.MoveRelativeVial:
                    resCommand = "Moves the vial rack motor to a specific position.";
                    break;
                default:
                    break;
            }
            return resCommand;
        }

        /// <summary>
        /// The measures for an error.
        /// </summary>
        /// <returns>the measures to fix an error.</returns>
        public string Measures()
        {
            // This default is kept when the command has no case below or its error code has no
            // inner case.
            string s = "No measures to recommend";

            // Two-level lookup: the command picks the block and errorCode picks the text within
            // it. The same error code can give different advice under different commands; code 10
            // points to the motor encoder under the motion commands but to the wash bin sensor and
            // waste tubing under RunWastePump.
            switch (command)
            {
                case Commands.GoToHomeX:
                    // For GoToHomeX, code 18 ("Z-AXIS home sensor is not activated") sends the
                    // user to the Z parts rather than the X parts.
                    switch (errorCode)
                    {
                        case 4:
                            s = "Check for obstructions." +
                            "\nCheck X photo interrupter and connectors.";
                            break;
                        case 10:
                            s = "Check for obstructions." +
                                "\nCheck motor encoder and connectors.";
                            break;
                        case 18:
                            s = "Check z photo interrupter and connectors." +
                                "\nCheck Z conveyer belt.";
                            break;
                        case 21:
                            s = "Check X photo interrupter and connectors.";
                            break;
                    }
                    // This break leaves the outer switch; without it the inner break alone would
                    // not stop the case from falling into the next one, which C# rejects.
                    break;

                // Codes 5 and 21 share the same three checks; 4 drops the obstruction check.
                case Commands.GoToHomeZ:
                    switch (errorCode)
                    {
                        case 4:
                            s = "Check Z conveyer belt." +
                                "\nCheck Z photo interrupter and connectors.";
                            break;
                        case 5:
                            s = "Check for obstructions." +
                                "\nCheck Z conveyer belt." +
                                "\nCheck Z photo interrupter and connectors.";
                            break;
                        case 10:
                            s = "Check for obstructions." +
                                "\nCheck motor encoder and connectors.";
                            break;
                        case 21:
                            s = "Check for obstructions." +
                                "\nCheck Z conveyer belt." +
                                "\nCheck Z photo interrupter and connectors.";
                            break;
                    }
                    break;

                // Codes 4 and 21 share the same text; any other code keeps the default.
                case Commands.GoToHomeSyr:
                    switch (errorCode)
                    {
                        case 4:
                            s = "Check syringe conveyer belt.\nCheck syringe photo interrupter and connectors.";
                            break;
                        case 10:
                            s = "Check for obstructions.\nCheck motor encoder and connectors.";
                            break;
                        case 21:
                            s = "Check syringe conveyer belt.\nCheck syringe photo interrupter and connectors.";
                            break;
                    }
                    break;

                // Code 1 ("Parameter(s) out of range") points to the stored settings rather than
                // to hardware.
                case Commands.MoveRelativeX:
                    switch (errorCode)
                    {
                        case 1:
                            s = "Check settings in database.";
                            break;
                        case 2:
                            s = "Check X photo interrupter and connectors.";
                            break;
                        case 10:
                            s = "Check for obstructions." +
                                "\nCheck motor encoder and connectors.";
                            break;
                        case 11:
                            s = "Check for obstructions." +
                                "\nCheck conveyer belt." +
                                "\nCheck motor encoder and connectors.";
                            break;
                        case 18:
                            s = "Check z photo interrupter and connectors." +
                                "\nCheck Z conveyer belt.";
                            break;
                    }
                    break;

                // Code 2 ("Home switch activated") points to the photo interrupter; 10 and 11
                // follow the same encoder pattern as the other relative moves.
                case Commands.MoveRelativeZ:
                    switch (errorCode)
                    {
                        case 2:
                            s = "Check photo interrupter and connectors.";
                            break;
                        case 5:
                            s = "Check for obstructions." +
                                "\nCheck photo interrupter and connections.";
                            break;
                        case 10:
                            s = "Check for obstructions." +
                                "\nCheck motor encoder and connectors.";
                            break;
                        case 11:
                            s = "Check for obstructions." +
                                "\nCheck conveyer belt." +
                                "\nCheck motor encoder and connectors.";
                            break;
                    }
                    break;

                case Commands.MoveRelativeSyr:
                    switch (errorCode)
                    {
                        case 2:
                            s = "Check photo interrupter and connectors.";
                            break;
                        case 10:
                            s = "Check for obstructions.\nCheck motor encoder and connectors.";
                            break;
                        case 11:
                            s = "Check for obstructions.\nCheck conveyer belt.\nCheck motor encoder and connectors.";
                            break;
                    }
                    break;

                // Code 5 ("Cannula sensor is unexpected High") is the only one that also points to
                // the stored settings.
                case Commands.MoveZRelativeCannula:
                    switch (errorCode)
                    {
                        case 2:
                            s = "Check photo interrupter and connectors.";
                            break;
                        // Code 3 breaks without setting s, so it keeps the default text.
                        case 3:
                            break;
                        case 4:
                            s = "Check Z conveyer belt.\nCheck cannula sensor photo interrupter and connectors.";
                            break;
                        case 5:
                            s = "Check for obstructions.\nCheck cannula sensor photo interrupter and connectors.\nCheck database settings.";
                            break;
                        case 10:
                            s = "Check for obstructions.\nCheck motor encoder and connectors.";
                            break;
                        case 11:
                            s = "Check for obstructions.\nCheck conveyer belt.\nCheck motor encoder and connectors.";
                            break;
                    }
                    break;

                case Commands.MoveRelativeWashPump:
                    switch (errorCode)
                    {
                        case 2:
                            s = "Check photo interrupter and connectors.";
                            break;
                        case 10:
                            s = "Check for obstructions.\nCheck motor encoder and connectors.";
                            break;
                        case 11:
                            s = "Check for obstructions.\nCheck conveyer belt.\nCheck motor encoder and connectors.";
                            break;
                    }
                    break;

                // Homing the wash syringe uses the same codes 4, 10 and 21 as the other homing
                // commands.
                case Commands.GoToHomeWash:
                    switch (errorCode)
                    {
                        case 4:
                            s = "Check Z conveyer belt.\nCheck photo interrupter and connectors.";
                            break;
                        case 10:
                            s = "Check for obstructions.\nCheck motor encoder and connectors.";
                            break;
                        case 21:
                            s = "Check for obstructions.\nCheck conveyer belt.\nCheck photo interrupter and connectors.";
                            break;
                    }
                    break;

                // The seven analog reading commands share one inner switch; only codes 25 and 27
                // give advice, and both give the same escalation text.
                case Commands.GetDetecSig:
                case Commands.GetDetecTemp:
                case Commands.GetRefVoltage:
                case Commands.Get5V:
                case Commands.Get24V:
                case Commands.Get0V:
                case Commands.GetTemp:
                    switch (errorCode)
                    {
                        case 25:
                        case 27:
                            s = "Report to MILEDEX.";
                            break;
                    }
                    break;

                // Only code 10 gives advice for the waste pump; any other code keeps the default.
                case Commands.RunWastePump:
                    switch (errorCode)
                    {
                        case 10:
                            s = "Check the wash bin sensor, wipe it off\nCheck the waste tubing";
                            break;
                    }
                    break;

                // Codes 19, 20 and 26, the configuration file errors, share one text.
                case Commands.UpdateConfigFiles:
                    switch (errorCode)
                    {
                        case 19:
                        case 20:
                        case 26:
                            s = "Check file integrity.\nReport to MILEDEX.";
                            break;
                    }
                    break;

                // Reagent and vial homing follow the same pattern: codes 4, 10 and 21, with 10
                // giving only the encoder check.
                case Commands.GoToHomeReagent:
                    switch (errorCode)
                    {
                        case 4:
                            s = "Check reagent conveyer belt.\nCheck reagent home photo interrupter and connectors.";
                            break;
                        case 10:
                            s = "Check motor encoder and connectors.";
                            break;
                        case 21:
                            s = "Check for obstructions.\nCheck conveyer belt.\nCheck photo interrupter and connectors.";
                            break;
                    }
                    break;
                case Commands.GoToHomeVial:
                    switch (errorCode)
                    {
                        case 4:
                            s = "Check vial conveyer belt.\nCheck vial home photo interrupter and connectors.";
                            break;
                        case 10:
                            s = "Check motor encoder and connectors.";
                            break;
                        case 21:
                            s = "Check for obstructions.\nCheck conveyer belt.\nCheck photo interrupter and connectors.";
                            break;
                    }
                    break;

                // For rack moves, code 1 points to the stored position definitions and code 2 to a
                // mechanical check.
                case Commands.MoveRelativeReagent:
                    switch (errorCode)
                    {
                        case 1:
                            s = "Report to MILEDEX.\nCheck definition of positions in the database.";
                            break;
                        case 2:
                            s = "Check for obstructions.\nCheck conveyer belt.\nCheck photo interrupter and connectors.";
                            break;
                        case 10:
                            s = "Check motor encoder and connectors.";
                            break;
                        case 11:
                            s = "Check for obstructions.\nCheck conveyer belt.\nCheck motor encoder and connectors.";
                            break;
                    }
                    break;
                case Commands.MoveRelativeVial:
                    switch (errorCode)
                    {
                        case 1:
                            s = "Report to MILEDEX.\nCheck definition of positions in the database.";
                            break;
                        case 2:
                            s = "Check for obstructions.\nCheck conveyer belt.\nCheck photo interrupter and connectors.";
                            break;
                        case 10:
                            s = "Check motor encoder and connectors.";
                            break;
                        case 11:
                            s = "Check for obstructions.\nCheck conveyer belt.\nCheck motor encoder and connectors.";
                            break;
                    }
                    break;
            }
            // Returned unchanged when nothing matched, which is the same text the form shows for
            // Unknown commands.
            return s;
        }

        #endregion

        #region Public enums

        /// <summary>
        /// The commands
        /// </summary>
        public enum Commands
        {
            /// <summary>
            /// Unknown is 0, so a field of this type that was never assigned and any number
            /// GetCommand cannot map both read as Unknown. The remaining values count up by one
            /// from here and do not equal the log numbers GetCommand maps from.
            /// </summary>
            Unknown = 0,
            GoToHomeX,
            GoToHomeZ,
            GoToHomeSyr,
            MoveRelativeX,
            MoveRelativeZ,
            MoveRelativeSyr,
            MoveZRelativeCannula,
            MoveRelativeWashPump,
            GoToHomeWash,
            SetGain,
            GetGain,
            ConfigDetecSig,
            ConfigDetecTemp,
            ConfigRefVoltage,
            Config5V,
            Config24V,
            Config0V,
            ConfigTemp,
            GetDetecSig,
            GetDetecTemp,
            GetRefVoltage,
            Get5V,
            Get24V,
            Get0V,
            GetTemp,
            SetWaveLength,
            SetFan,
            GetVialStatus,
            RunWastePump,
            SetMagneticValve,
            GetMagneticValve,
            GetBinaryIn,
            GetVersion,
            Abort,
            Reset,
            GetXStepMotor,
            GetZStepMotor,
            GetSyrStepMotor,
            GetWashStepMotor,
            UpdateConfigFiles,
            Initialize,
            Calibrate,
            SetLCDBacklight,
            GetLCDBacklight,
            SetIdleX,
            SetIdleZ,
            SetIdleSyringe,
            SetIdleWash,
            SetIdleReagent,
            SetIdleVial,
            GoToHomeReagent,
            GoToHomeVial,
            MoveRelativeReagent,
            MoveRelativeVial,
            GetReagentStepMotor,
            GetVialStepMotor
        }
        #endregion
    }
}
