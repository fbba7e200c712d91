/*
 * Converts commands to and from a small XML document: a Command root holding Name, ItemId and a
 * Data element with one child per public instance field. Serialize writes fields by reflection and
 * hands array fields to the command's EncodeSpecial. DeSerialize builds an empty instance from the
 * Name text through GetInstance, then fills each Data child by field type, passing anything other
 * than uint, int, bool and string to DecodeSpecial. A command class must appear in GetInstance to
 * be received.
 */
using System;
using System.Xml;
using System.IO;
using System.Reflection;

namespace MILEDEX.Commands {
	public class CommandFactory {

		const string XML_ROOT = "Command";
		const string XML_COMMAND_NAME = "Name";
		const string XML_COMMAND_ITEM_ID = "ItemId";
		const string XML_DATA = "Data";

		/// <summary>
		/// Maps a type name, as written by Serialize, to a new instance with its field defaults; an
		/// unknown name yields null, which DeSerialize reports as a bad Name.
		/// </summary>
		public static Command GetInstance(string className) {
			switch (className) {
				case "AbortCommand":
					return new AbortCommand();
				case "AspirateCommand":
					return new AspirateCommand();
				case "CalibrateCommand":
					return new CalibrateCommand();
				case "ConfigMeasureCommand":
					return new ConfigMeasureCommand();
				case "DispenseCommand":
					return new DispenseCommand();
				case "GetBinaryInCommand":
					return new GetBinaryInCommand();
				case "GetMeasurementCommand":
					return new GetMeasurementCommand();
				case "GetMotorPositionCommand":
					return new GetMotorPositionCommand();
				case "GetVersionCommand":
					return new GetVersionCommand();
				case "GetVialStatusCommand":
					return new GetVialStatusCommand();
				case "GoToHomeCannulaCommand":
					return new GoToHomeCannulaCommand();
				case "GoToHomeSyringeCommand":
					return new GoToHomeSyringeCommand();
				case "InitializeCommand":
					return new InitializeCommand();
				case "InitializeCommandRackStepper":
					return new InitializeCommandRackStepper();
				case "MixReagentCommand":
					return new MixReagentCommand();
				case "MotorSetIdleCommand":
					return new MotorSetIdleCommand();
                case "MoveCannulaRelativeCommand":
                    return new MoveCannulaRelativeCommand();
                case "MoveCannulaToCannulaSensorCommand":
					return new MoveCannulaToCannulaSensorCommand();
				case "MoveRackCommand":
					return new MoveRackCommand();
				case "ResetCommand":
					return new ResetCommand();
				case "RunWastePumpCommand":
					return new RunWastePumpCommand();
				case "SetFanCommand":
					return new SetFanCommand();
				case "SetWashValveCommand":
					return new SetWashValveCommand();
				case "SetWavelengthCommand":
					return new SetWavelengthCommand();
				case "UpdateStepperMotorPositionCommand":
					return new UpdateStepperMotorPositionCommand();
				default:
					return null;
			}
		}

		/// <summary>
		/// Converts a serialized xml document into a command object
		/// </summary>
		/// <param name="xmlCommandDocument">The serialized xml command document</param>
		/// <param name="itemId">(SEQUenceItemId) The number of the command being run in a sequence.</param>
		/// <returns>Instance of a spesific Command class</returns>
		public static Command DeSerialize(string xmlCommandDocument, out int itemId) {
			// itemId stays 0 when the document has no ItemId element.
			itemId = 0;
			XmlTextReader tr = new XmlTextReader(new StringReader(xmlCommandDocument));
			// With no resolver set, no external resources are resolved while reading.
			tr.XmlResolver = null;
			tr.MoveToContent();
			bool inData = false;
			// readOnce makes the loop examine the current node without reading first, because
			// ReadInnerXml has already moved past the field's end tag onto the next node.
			bool readOnce = false;

			Command theCommand = null;
			Type theType = null;

			// Example: for <Data><theSyringeMotor>washSyringe</theSyringeMotor></Data>,
			// ReadInnerXml returns washSyringe and leaves the reader on </Data>. readOnce makes
			// the loop see that node, so inData is cleared.
			while (readOnce || tr.Read()) {
				readOnce = false;
				if (tr.NodeType == XmlNodeType.Element) {
					// Inside Data every element must name a public field of the command; a Data
					// element before Name, or an unknown field, throws.
					if (inData) {
						string fieldName = tr.Name;
						if (theType == null)
							throw new System.ApplicationException("Bad xml format (Command Name)");
						FieldInfo fieldInfo = theType.GetField(fieldName);
						if (fieldInfo == null)
							throw new System.ApplicationException("Bad xml format (Data)");
						switch (fieldInfo.FieldType.Name) {
							case "UInt32":
								// For simple types the reader steps onto the text node and parses
								// it; a parse failure propagates to the caller.
								tr.Read();
								fieldInfo.SetValue(theCommand, uint.Parse(tr.Value));
								break;
							case "Int32":
								tr.Read();
								fieldInfo.SetValue(theCommand, int.Parse(tr.Value));
								break;
							case "Boolean":
								tr.Read();
								fieldInfo.SetValue(theCommand, bool.Parse(tr.Value));
								break;
							case "String":
								// An empty element has no text node, so it maps to the empty
								// string instead of reading on.
								if (tr.IsEmptyElement) {
									fieldInfo.SetValue(theCommand, string.Empty);
								} else {
									tr.Read();
									fieldInfo.SetValue(theCommand, tr.Value);
								}
								break;
							default:
								// Enums and arrays arrive as the field's inner XML, for example
								// <V>5</V><V>7</V> for GetMeasurementCommand.Values.
								theCommand.DecodeSpecial(fieldName, tr.ReadInnerXml());
								readOnce = true;
								break;
						}
						continue;
					}
					switch (tr.Name) {
						case XML_COMMAND_NAME:
							// The Name text picks the class; a missing or unknown name throws.
							if (tr.Read()) {
								if (tr.NodeType == XmlNodeType.Text) {
									theCommand = GetInstance(tr.Value);
									if (theCommand != null) {
										theType = theCommand.GetType();
										continue;
									}
								}
							}
							throw new System.ApplicationException("Bad xml format (Command Name)");
						case XML_COMMAND_ITEM_ID:
							if (tr.Read()) {
								if (tr.NodeType == XmlNodeType.Text) {
									itemId = int.Parse(tr.Value);
									continue;
								}
							}
							throw new System.ApplicationException("Bad xml format (ItemId)");
						case XML_DATA:
							// Children of Data are read as fields until its end tag at depth 1,
							// since the root Command element is at depth 0.
							inData = true;
							continue;
					}
				} else {
					if (tr.NodeType == XmlNodeType.EndElement) {
						if ((tr.Depth == 1) && (tr.Name == XML_DATA)) {
							inData = false;
						}
					}
				}
			}
			return theCommand;
		}

		/// <summary>
		/// Create an XML representation of a command
		/// </summary>
		/// <param name="aCommand"></param>
		/// <param name="itemId"></param>
		/// <returns></returns>
		public static string Serialize(Command aCommand, int itemId) {
			StringWriter swr = new StringWriter();
			try {
				XmlTextWriter xWtr = new XmlTextWriter(swr);
				try {
					Type myType = aCommand.GetType();
					xWtr.WriteStartDocument();
					xWtr.WriteStartElement(XML_ROOT);

					xWtr.WriteElementString(XML_COMMAND_NAME, myType.Name);
					xWtr.WriteElementString(XML_COMMAND_ITEM_ID, XmlConvert.ToString(itemId));

					xWtr.WriteStartElement(XML_DATA);
					object v;
					string vs;

					// Only public instance fields are written, so statics, private or internal
					// fields, and properties such as Debug_uL are not transmitted.
					foreach (FieldInfo f in myType.GetFields(
						BindingFlags.Instance
						| BindingFlags.Public
						)) {
						// uint[] and ushort[] fields go through EncodeSpecial inside an element
						// named after the field. Every other type, enums included, is written with
						// ToString, which DeSerialize's parsers and the DecodeSpecial overrides
						// read back.
						switch (f.FieldType.Name) {
							case "Int32":
							case "Boolean":
							case "String":
								break;
							case "UInt32[]":
							case "UInt16[]":
								xWtr.WriteStartElement(XmlConvert.EncodeName(f.Name));
	 							aCommand.EncodeSpecial(xWtr, f.Name);
								xWtr.WriteEndElement();
								continue;
							default:
								break;
						}
						v = f.GetValue(aCommand);
						// Null fields are omitted, so the receiver keeps that field's initial
						// value.
						if (v == null)
							continue;
						else
							vs = v.ToString();
						xWtr.WriteElementString(
							XmlConvert.EncodeName(f.Name),
							vs
							);
					}
					// WriteEndDocument also closes the still-open Data and Command elements.
					xWtr.WriteEndDocument();
				}
				finally {
					xWtr.Close();
				}
			}
			finally {
				swr.Close();
			}
			return swr.ToString();
		}
	}
}
