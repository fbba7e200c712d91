/*
 * Abstract base for all instrument commands: it holds the method number and the reported error
 * code, defines the error code values, and provides reflection-based copying and logging.
 * Subclasses chain their AssignTo overrides, so Assign copies every level of fields. For fields
 * CommandFactory cannot convert, subclasses override EncodeSpecial and DecodeSpecial; the base
 * versions throw. Service logging is decided by AddErrorToServiceLog, which combines the error
 * code with a per-subclass hook.
 */
using System;
using System.Xml;

using System.IO;
using System.Text;
using System.Reflection;


namespace MILEDEX.Commands {

	public abstract class Command {

		/// <summary>
		/// These are the values errorcode is compared against; only NO_ERROR counts as success.
		/// </summary>
		public const uint NO_ERROR = 0;
		public const uint PARAMETERS_OUT_OF_RANGE = 1;
		public const uint HOME_SWITCH_ACTIVATED = 2;
		public const uint POSITION_ERROR_A_POSITION_ERROR_IS_UNEXPECTED_ACTIVE = 3;
		public const uint POSITION_SENSOR_TIMEOUT_POSSIBLY_FPGA_ERROR = 4;
		public const uint CANNULA_SENSOR_UNEXPECTED_ACTIVE = 5;
		public const uint REAGENT_DOOR_OPEN = 6;
		public const uint RACK_NOT_OK = 7;
		public const uint REAGENT_NOT_OK = 7;
		public const uint VIAL_DOOR_OPEN = 8;
		public const uint VIAL_NOT_OK = 9;
		public const uint ENCODER_TIMEOUT = 10;
		public const uint DEVIATION_ENCODER_FPGA_POSITION_COUNTER = 11;
		public const uint X_AXIS_STEP_MOTOR_ACTIVE = 12;
		public const uint Z_AXIS_STEP_MOTOR_ACTIVE = 13;
		public const uint SYRINGE_STEP_MOTOR_ACTIVE = 14;
		public const uint VIALS_IN_LOAD_POSITION = 15;
		public const uint REAGENT_RACK_IN_LOAD_POSITION = 16;
		public const uint APPLICATION_ERROR = 17;
		public const uint Z_AXIS_HOME_SENSOR_NOT_ACTIVATED = 18;
		public const uint ISCUS_CONFIGURATION_FILE_ERROR_BAD_FORMAT = 19;
		public const uint ISCUS_CONFIGURATION_FILE_ERROR_NOT_FOUND_OR_OPENED = 20;
		public const uint HOME_SENSOR_NOT_ACTIVATED = 21;
		public const uint WASH_PUMP_IS_ACTIVE = 22;
		public const uint DC_MOTOR_IS_ALREADY_ACTIVE = 23;
		public const uint UNDEFINED_COMBINATION_OF_SENSOR_STATES_OCCURRED = 24;
		public const uint ONLY_ONE_ANALOG_INPUT_AT_THE_TIME_IS_ALLOWED = 25;
		public const uint THE_MCUConiguration_FILE_CONTAINS_ERRORS = 26;
		public const uint ANALOG_SAMPLE_RATE_TO_HIGH_FOR_TIMESLOT = 27;

        public const uint MIVOVAN_MOVERELATIVE_BUG = 1001;

        /// <summary>
        /// Both fields start at 99999999, so a fresh command is not successful until errorcode is
        /// set to NO_ERROR.
        /// </summary>
        public uint MethodNo = 99999999;
		public uint errorcode = 99999999;

		public bool success {
			get {
				return (errorcode == NO_ERROR);
			}
		}

		/// <summary>
		/// Each override copies its own fields into dest and then calls base, so the chain ends
		/// here with MethodNo and errorcode. Because overrides cast with as, dest must be castable
		/// to every class in the chain, or the cast gives null and the write throws.
		/// </summary>
		protected virtual void AssignTo(Command dest) {
			dest.MethodNo = MethodNo;
			dest.errorcode = errorcode;
		}

		/// <summary>
		/// Copies from source into this by running source's AssignTo chain, so source's runtime
		/// type decides which fields are copied.
		/// </summary>
		public void Assign(Command source) {
			source.AssignTo(this);
		}

		/// <summary>
		/// Handle encoding of custom fields
		/// </summary>
		/// <param name="xWtr"></param>
		/// <param name="fieldName"></param>
		internal virtual void EncodeSpecial(XmlTextWriter xWtr, String fieldName) {
			// Reached when no override handles fieldName, which aborts serialization with the
			// class and field named in the message.
			throw new System.ApplicationException(
				String.Format("EncodeSpecial not implemented in {0} for {1}",
				GetType().Name,
				fieldName)
				);
		}

		/// <summary>
		/// Handle decoding of custom fields
		/// </summary>
		/// <param name="fieldName"></param>
		/// <param name="theValue"></param>
		internal virtual void DecodeSpecial(String fieldName, String theValue) {
			// Reached for a non-primitive field that no override handles; DeSerialize lets this
			// exception end decoding.
			throw new System.ApplicationException(
				String.Format("DecodeSpecial not implemented in {0} for {1}",
				GetType().Name,
				fieldName)
				);
		}

		/// <summary>
		/// Subclass hook that can keep a failed command out of the service log; the base always
		/// allows logging.
		/// </summary>
		protected virtual bool DoAddErrorToServiceLog() {
			return true;
		}

		public bool AddErrorToServiceLog() {
			// True only when the command failed and the subclass hook allows it, so a successful
			// command is never logged here.
			return (!success) && DoAddErrorToServiceLog();
		}

		/// <summary>
		/// Create an XML document with the class name and all
		/// fields and properties as child elements.
		/// </summary>
		/// <returns></returns>
		public string CreateLogEntryXml() {
			StringWriter swr = new StringWriter();
			try {
				XmlTextWriter xWtr = new XmlTextWriter(swr);
				try {
					xWtr.WriteStartElement("Command");
					Type myType = this.GetType();
					// Write class name
					xWtr.WriteElementString("name", myType.Name);
					object v;
					string vs;

					// Write fields
					foreach (FieldInfo f in myType.GetFields(
						BindingFlags.Instance
						| BindingFlags.NonPublic
						| BindingFlags.Public
						)) {
						// A null value is logged as the field's declaration text instead, and an
						// array logs its type name rather than its elements.
						v = f.GetValue(this);
						if (v == null)
							vs = f.ToString();
						else
							vs = v.ToString();
						xWtr.WriteElementString(
							XmlConvert.EncodeName(f.Name),
							vs
							);
					}

					// Write properties
					foreach (PropertyInfo p in myType.GetProperties(
						BindingFlags.Instance
						| BindingFlags.NonPublic
						| BindingFlags.Public
						)) {
						// Every instance property is read, including computed ones such as
						// success, so a getter that throws ends the whole call.
						v = p.GetValue(this, null);
						if (v == null)
							vs = p.ToString();
						else
							vs = v.ToString();
						xWtr.WriteElementString(
							XmlConvert.EncodeName(p.Name),
							vs
							);
					}
					xWtr.WriteEndElement();
				} finally {
					// Closing the writer flushes into swr, and swr.ToString below still returns
					// the collected text after swr is closed.
					xWtr.Close();
				}
			} finally {
				swr.Close();
			}
			return swr.ToString();
		}

		/// <summary>
		/// Create a string containing command class name and 
		/// all fields with its name and value.
		/// </summary>
		/// <returns></returns>
		public string CreateLogEntry() {
			// Field-only variant of CreateLogEntryXml: one line per field, with a tab between name
			// and value, and properties omitted.
			StringBuilder sb = new StringBuilder();
			Type myType = this.GetType();
			sb.Append(string.Format("Class {0}", myType.Name));
			object v;
			string vs;

			// Write fields
			foreach (FieldInfo f in myType.GetFields(
				BindingFlags.Instance
				| BindingFlags.NonPublic
				| BindingFlags.Public
				)) {
				v = f.GetValue(this);
				if (v == null)
					vs = f.ToString();
				else
					vs = v.ToString();
				sb.Append(string.Format("\n\t {0}\t{1}", f.Name, vs));
			}
			return sb.ToString();
		}
	}
}
