/*
 * Turns instrument results, control runs, admissions and patient events into XML messages under an
 * Iscus root with version 1.1, and sends them as text through the TCP sender inherited from the
 * base class. Each public Send method packs its arguments into an object array in a fixed order.
 * It then hands the array and a matching builder to Wrap, which opens the document, lets the
 * builder write the body, closes the writer and sends the finished string. Connection open, close
 * and life-tick messages skip Wrap and go out as fixed strings prefixed with an XML declaration.
 */
using System;
using System.Text;
using System.Xml;
using System.Net.Sockets;

using MILEDEX.Common;
using MILEDEX.SeriesBase;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.Data;
using MILEDEX.Chemistry;

namespace MILEDEX.CoreLibrary {
	internal class DataServerXML : DataServerTcp
	{
		/// <summary>
		/// Fixed control messages that share the 1.1 version written by Wrap, so a receiver sees
		/// the same version on control and data messages.
		/// </summary>
		internal readonly string XML_CLOSE_CONNECTION = string.Format("<Iscus version=\"{0}\"><Connection>Close</Connection></Iscus>", "1.1");
		internal readonly string XML_OPEN_CONNECTION = string.Format("<Iscus version=\"{0}\"><Connection>Open</Connection></Iscus>", "1.1");
		internal readonly string XML_LIFETICK = string.Format("<Iscus version=\"{0}\"><Connection>Alive</Connection></Iscus>", "1.1");

		#region Piping from DataServerXML and down (ugly)
		//
		// The central from which all XML:s are sent.
		//

		internal DataServerXML(string remoteClient, int port) : base(remoteClient, port)
		{
			// Registers the remote host and port with the sender, together with the
			// declaration-prefixed open-connection message.
			theSender.SetRemoteHost(remoteClient, port, "<?xml version=\"1.0\" encoding=\"utf-16\"?>" + XML_OPEN_CONNECTION);
		}

		public override void Close()
		{
			// The close message is sent only while a sender exists, and before base.Close runs, so
			// it goes out over the connection that is about to be shut.
			if (theSender != null)
				theSender.SendText("<?xml version=\"1.0\" encoding=\"utf-16\"?>" + XML_CLOSE_CONNECTION);
			base.Close();
		}

		public override ExportProtocolEnum GetExportProtocol()
		{
			return ExportProtocolEnum.XML;
		}

		/// <summary>
		/// Writes the admission GUID, then a Patient element only when pat is non-null. patAdm is
		/// dereferenced without a check, so callers must pass a non-null admission. The admission
		/// builders check this first; the MD measurement builder does not.
		/// </summary>
		private void AppendPatient(XmlTextWriter xWtr, Patient pat, PatientAdmission patAdm)
		{
			xWtr.WriteElementString("AdmissionGuid", XmlConvert.ToString(patAdm.UniqueID));
			if (pat != null)
			{
				xWtr.WriteStartElement("Patient");
				xWtr.WriteElementString("PatientID", pat.PatientID);
				xWtr.WriteElementString("FirstName", pat.FirstName);
				xWtr.WriteElementString("LastName", pat.LastName);
				xWtr.WriteEndElement();
			}
		}

		// logic for setting up the document itself:
		private delegate void Wrapee(XmlTextWriter xWtr, object[] args);

		/// <summary>
		/// Every builder is called between the start of the Iscus root and the writer's Close.
		/// Builders may leave their own outer element open, because closing an XmlTextWriter ends
		/// any elements still open.
		/// </summary>
		private void Wrap(Wrapee method, object[] args) 
		{
 			using (StringWriterWithEncoding sWrt = new StringWriterWithEncoding(Encoding.UTF8))
			{
				using (XmlTextWriter xWtr = new XmlTextWriter(sWrt))
				{
					try 
					{
						xWtr.WriteStartDocument();
						xWtr.WriteStartElement("Iscus");
						xWtr.WriteAttributeString("version", "1.1");
						method(xWtr, args);
					} 
					catch {
						// If the builder throws, for example on a cast of a boxed value to the
						// wrong type, this error text is sent first. The partial document written
						// so far is still sent afterwards.
						DoSendText("exception in DataServerXML.Wrap(...)");
					}
					finally 
					{
						xWtr.Close();
					}
				}
				// The string is read only after the XML writer is closed, so all buffered output
				// and the closing tags are in it.
				sWrt.Close();
				DoSendText(sWrt.ToString());
			}
		}

		public override void SendMDDocument(XmlDocument xmlDoc)
		{
			// The document's OuterXml is sent as it is, without the declaration prefix used by the
			// fixed control messages.
			DoSendText(xmlDoc.OuterXml);
		}

		protected virtual void DoBuildMDMeasurementMessage(XmlTextWriter xWtr, object[] args) 
		{
			// Reads the arguments by position, so the order here must match the array built in
			// SendMDMeasurement exactly. Value types are unboxed with exact casts: a boxed int in
			// a uint slot throws, and Wrap catches it.
			int i = 0;
			Patient pat = args[i++] as Patient;
			PatientAdmission patAdm = args[i++] as PatientAdmission;

			string analyte = args[i++] as string;
			string analyteUnit = args[i++] as string;
			string displayUnit = args[i++] as string;
			string catheterLocation = args[i++] as string;
			DateTime measurementTime = (DateTime) args[i++];
			uint attempt = (uint) args[i++];
			bool hidden = (bool) args[i++];
			string deviceVialID = (string) args[i++];

			int vialNr = (int)args[i++];
			string operatorIdentity = (string)args[i++];
			double theConcentration = (double) args[i++];
			SampleStatusCode measurementStatus = (SampleStatusCode) args[i++];
			uint waterValue = (uint) args[i++];
			uint offset = (uint) args[i++];

			uint[] theSamples = (uint[]) args[i++];

			xWtr.WriteStartElement("MDMeasurement");
			{
				AppendPatient(xWtr, pat, patAdm);
				xWtr.WriteElementString("Analyte", analyte);
				xWtr.WriteElementString("Unit", displayUnit);
				xWtr.WriteElementString("CatheterLocation", catheterLocation);
				xWtr.WriteElementString("Time", XmlConvert.ToString(measurementTime, "yyyy-MM-ddTHH:mm:ss"));
				// The concentration is stored in analyteUnit but reported in displayUnit. If
				// Unit.Convert returned 0.5, a stored 8.0 would be written as 4.
				double factor = Unit.Convert(analyteUnit, displayUnit, analyte);
				theConcentration = factor * theConcentration;
				xWtr.WriteElementString("Concentration", XmlConvert.ToString(theConcentration));
				xWtr.WriteElementString("AttemptNo", XmlConvert.ToString(attempt));
				xWtr.WriteElementString("Hidden", XmlConvert.ToString(hidden));
				// VialID is written only for a non-empty id; null and "" both leave the element
				// out.
				if (deviceVialID != null && deviceVialID.Length > 0)
					xWtr.WriteElementString("VialID", deviceVialID);
				// measurement_OK and any unlisted code write no Status element. The
				// receiver sees those cases only as a missing Status.
				switch (measurementStatus)
				{
					case SampleStatusCode.undefined:  
						{
							xWtr.WriteElementString("Status", "undefined");
							break;
						}
					case SampleStatusCode.measurement_OK:  
						{
							break;
						}
					case SampleStatusCode.under_detection_limit:  
						{
							xWtr.WriteElementString("Status", "under detection limit");
							break;
						}
					case SampleStatusCode.above_linearity_limit:  
						{
							xWtr.WriteElementString("Status", "above linearity interval");
							break;
						}
					case SampleStatusCode.measurement_failed:  
						{
							xWtr.WriteElementString("Status", "failed");
							break;
						}
					case SampleStatusCode.below_reportable_range:  
						{
							xWtr.WriteElementString("Status", "below reportable range");
							break;
						}
					case SampleStatusCode.above_reportable_range:  
						{
							xWtr.WriteElementString("Status", "above reportable range");
							break;
						}
					case SampleStatusCode.outside_reportable_range:  
						{
							xWtr.WriteElementString("Status", "outside reportable range");
							break;
						}
					default:  break;
				}
				// Zero counts as no value, so a water level or offset of 0 is never sent.
				if (waterValue != 0)
					xWtr.WriteElementString("WaterLevel", XmlConvert.ToString(waterValue));
				if (offset != 0)
					xWtr.WriteElementString("Offset", XmlConvert.ToString(offset));
				// A null sample array writes no Samples element. An empty array writes an empty
				// Samples element.
				if (theSamples != null)
				{
					xWtr.WriteStartElement("Samples");
					{
						foreach (uint sample in theSamples)
							xWtr.WriteElementString("Sample", XmlConvert.ToString(sample));
					}
					xWtr.WriteEndElement();
				}
			}
		}

		public override void SendMDMeasurement(Patient pat, PatientAdmission patAdm, string analyte, string analyteUnit, string displayUnit, string catheterLocation, DateTime measurementTime, uint attempt, bool hidden, string vialID, int vialNr, string operatorIdentity, double theConcentration, SampleStatusCode measurementStatus, uint waterValue, uint offset, uint[] theSamples)
		{
			// Boxes every argument into the positional array that DoBuildMDMeasurementMessage
			// reads back in the same order.
			Wrap(new Wrapee(DoBuildMDMeasurementMessage), new object[] { pat, patAdm, analyte, analyteUnit, displayUnit, catheterLocation, measurementTime, attempt, hidden, vialID, vialNr, operatorIdentity, theConcentration, measurementStatus, waterValue, offset, theSamples });
		}

		public override void SendTextToRemote(string totalMessage)
		{
			DoSendText(totalMessage);
		}

		/// <summary>
		/// Reads its arguments in the order given by the array in SendControlSample. The body has
		/// the same Status mapping as the MD measurement, with a RackCode and no patient.
		/// </summary>
		private void DoBuildControlSampleMessage(XmlTextWriter xWtr, object[] args) 
		{
			int i = 0;

			string rackCode = args[i++] as string;
			string analyte = args[i++] as string;
			string analyteUnit = args[i++] as string;
			string displayUnit = args[i++] as string;
			DateTime controlSampleTime = (DateTime) args[i++];
			string operatorIdentity = (string) args[i++];

			double concentration = (double) args[i++];
			uint waterLevel = (uint) args[i++];
			uint offset = (uint) args[i++];
			uint attempt = (uint) args[i++];
			SampleStatusCode measurementStatus = (SampleStatusCode) args[i++];
			uint[] points = (uint[]) args[i++];

			xWtr.WriteStartElement("ControlSample");
			{
				xWtr.WriteElementString("RackCode", rackCode);
				xWtr.WriteElementString("Analyte", analyte);
				xWtr.WriteElementString("Unit", displayUnit);
				xWtr.WriteElementString("Time", XmlConvert.ToString(controlSampleTime, "yyyy-MM-ddTHH:mm:ss"));
				// Converts from analyteUnit to displayUnit the same way the MD measurement does,
				// so a Concentration is always written in the unit named by Unit.
				double factor = Unit.Convert(analyteUnit, displayUnit, analyte);
				concentration = factor * concentration;
				xWtr.WriteElementString("Concentration", XmlConvert.ToString(concentration));
				xWtr.WriteElementString("AttemptNo", XmlConvert.ToString(attempt));
				switch (measurementStatus)
				{
					case SampleStatusCode.undefined:  
						{
							xWtr.WriteElementString("Status", "undefined");
							break;
						}
					case SampleStatusCode.measurement_OK:  
						{
							break;
						}
					case SampleStatusCode.under_detection_limit:  
						{
							xWtr.WriteElementString("Status", "under detection limit");
							break;
						}
					case SampleStatusCode.above_linearity_limit:  
						{
							xWtr.WriteElementString("Status", "above linearity interval");
							break;
						}
					case SampleStatusCode.measurement_failed:  
						{
							xWtr.WriteElementString("Status", "failed");
							break;
						}
					case SampleStatusCode.below_reportable_range:  
						{
							xWtr.WriteElementString("Status", "below reportable range");
							break;
						}
					case SampleStatusCode.above_reportable_range:  
						{
							xWtr.WriteElementString("Status", "above reportable range");
							break;
						}
					case SampleStatusCode.outside_reportable_range:  
						{
							xWtr.WriteElementString("Status", "outside reportable range");
							break;
						}
					default:  break;
				}
			}
		}

		public override void SendControlSample(string rackCode, string analyte, string analyteUnit, string displayUnit, DateTime controlSampleTime, string operatorIdentity, double concentration, uint waterLevel, uint offset, uint attempt, SampleStatusCode measurementStatus, uint[] points)
		{
			Wrap(new Wrapee(DoBuildControlSampleMessage), new object[] { rackCode, analyte, analyteUnit, displayUnit, controlSampleTime, operatorIdentity, concentration, waterLevel, offset, attempt, measurementStatus, points });
		}

		/// <summary>
		/// The last two reads expect the calibrator type and the auto-control result, at positions
		/// 11 and 12 of the array built by SendAutoControlSample. Entries after those are not read.
		/// </summary>
		private void DoBuildAutoControlSampleMessage(XmlTextWriter xWtr, object[] args) 
		{
			int i = 0;

			string analyte = args[i++] as string;
			string analyteUnit = args[i++] as string;
			string displayUnit = args[i++] as string;
			DateTime controlSampleTime = (DateTime) args[i++];
			string operatorIdentity = (string) args[i++];

			double concentration = (double) args[i++];
			uint waterLevel = (uint) args[i++];
			uint offset = (uint) args[i++];
			uint attempt = (uint) args[i++];
			SampleStatusCode measurementStatus = (SampleStatusCode) args[i++];
			uint[] points = (uint[]) args[i++];
			CalibratorType theCalType = (CalibratorType) args[i++];
			AutoControlResultEnum autoControlResult = (AutoControlResultEnum) args[i++];

			xWtr.WriteStartElement("AutoControl");
			{
				xWtr.WriteElementString("Analyte", analyte);
				xWtr.WriteElementString("Unit", displayUnit);
				xWtr.WriteElementString("Time", XmlConvert.ToString(controlSampleTime, "yyyy-MM-ddTHH:mm:ss"));
				double factor = Unit.Convert(analyteUnit, displayUnit, analyte);
				concentration = factor * concentration;
				xWtr.WriteElementString("Concentration", XmlConvert.ToString(concentration));
				xWtr.WriteElementString("AttemptNo", XmlConvert.ToString(attempt));
				xWtr.WriteElementString("AutoControlSampleType", theCalType.Code);
				// Inactive writes no AutoControlResult element, and FailedCode is reported as
				// Unknown.
				switch (autoControlResult)
				{
					case AutoControlResultEnum.Inactive:	{					break;}
					case AutoControlResultEnum.FailedCode:		{ xWtr.WriteElementString("AutoControlResult", "Unknown"		);	break;}
					case AutoControlResultEnum.ResultOK:		{ xWtr.WriteElementString("AutoControlResult", "OK"			);		break;}
					case AutoControlResultEnum.ResultTooLow:	{ xWtr.WriteElementString("AutoControlResult", "TooLow"		);		break;}
					case AutoControlResultEnum.ResultTooHigh:	{ xWtr.WriteElementString("AutoControlResult", "TooHigh"		);	break;}
				}
				// This switch lists fewer codes than the other builders, so below, above or
				// outside reportable range fall to default and write no Status here.
				switch (measurementStatus)
				{
					case SampleStatusCode.undefined:  
						{
							xWtr.WriteElementString("Status", "undefined");
							break;
						}
					case SampleStatusCode.measurement_OK:  
						{
							break;
						}
					case SampleStatusCode.under_detection_limit:  
						{
							xWtr.WriteElementString("Status", "under detection limit");
							break;
						}
					case SampleStatusCode.above_linearity_limit:  
						{
							xWtr.WriteElementString("Status", "above linearity interval");
							break;
						}
					case SampleStatusCode.measurement_failed:  
						{
							xWtr.WriteElementString("Status", "failed");
							break;
						}
					default:  break;
				}
			}
		}

		public override void SendAutoControlSample(string analyte, string analyteUnit, string displayUnit, DateTime controlSampleTime, string operatorIdentity, double concentration, uint waterLevel, uint offset, uint attempt, SampleStatusCode measurementStatus, uint[] points, CalibratorType theCalibratorType, AutoControlResultEnum autoControlResult, string LotNumber)
		{
			// The array order must match the reads in DoBuildAutoControlSampleMessage. Swapping
			// entries moves values into the wrong casts and ends in the error text sent by Wrap.
			Wrap(new Wrapee(DoBuildAutoControlSampleMessage), new object[] { analyte, analyteUnit, displayUnit, controlSampleTime, operatorIdentity, concentration, waterLevel, offset, attempt, measurementStatus, points, theCalibratorType, autoControlResult, LotNumber });
		}

		private void DoBuildCalibrationMessage(StringWriterWithEncoding sWrt, object[] args) 
		{
			int i = 0;
			object analyte = args[i++];
			object analyteUnit = args[i++];
			DateTime calibrationTime = (DateTime)args[i++];
			string operatorIdentity = (string)args[i++];
			double calibrationFactor = (double)args[i++];
			bool valid = (bool) args[i++];
			CalibratorType theCalibratorType = (CalibratorType)args[i++];
			CalibrationOutcome calibrationOutcome = (CalibrationOutcome)args[i++];
		}

		public override void SendCalibration(string analyte, string displayUnit, DateTime calibrationTime, string operatorIdentity, double calibrationFactor, bool valid, string linearityInterval, CalibrationOutcome calibrationOutcome, string LotNumber)
		{
		}


		/// <summary>
		/// The Admission element is left open for Wrap to close. With a null admission, the message
		/// is an empty Admission element.
		/// </summary>
		private void DoSendNewAdmission(XmlTextWriter xWtr, object[] args) 
		{
			int i = 0;
			Patient pat = args[i++] as Patient;
			PatientAdmission patAdm = args[i++] as PatientAdmission;

			xWtr.WriteStartElement("Admission");
			if (patAdm != null)
			{
				AppendPatient(xWtr, pat, patAdm);
			}
		}

		public override void SendNewAdmission(Patient pat, PatientAdmission patAdm)
		{
			Wrap(new Wrapee(DoSendNewAdmission), new object[] { pat, patAdm });
		}

		/// <summary>
		/// Writes a bare Event fragment into the caller's string writer, with no declaration or
		/// Iscus root and without going through Wrap or the sender. The Time is written to whole
		/// seconds with no time zone.
		/// </summary>
		public override void AppendEvent(StringWriterWithEncoding sWrt, Patient pat, DateTime eventTime, string eventText) 
		{
			XmlTextWriter xWtr = new XmlTextWriter(sWrt);
			xWtr.WriteStartElement("Event");
			xWtr.WriteElementString("Time", XmlConvert.ToString(eventTime, "yyyy-MM-ddTHH:mm:ss"));
			xWtr.WriteElementString("EventText", eventText);
			xWtr.WriteEndElement();
		}

		/// <summary>
		/// Writes the event Time and EventText even when the admission is null, so those elements
		/// then sit directly under Admission with no GUID.
		/// </summary>
		private void DoSendEvent(XmlTextWriter xWtr, object[] args) 
		{
			int i = 0;
			Patient pat = args[i++] as Patient;
			PatientAdmission patAdm = args[i++] as PatientAdmission;
			DateTime eventTime = (DateTime) args[i++];
			string eventText = args[i++] as string;

			xWtr.WriteStartElement("Admission");
			if (patAdm != null)
			{
				AppendPatient(xWtr, pat, patAdm);
			}
			xWtr.WriteElementString("Time", XmlConvert.ToString(eventTime, "yyyy-MM-ddTHH:mm:ss"));
			xWtr.WriteElementString("EventText", eventText);
		}

		public override void SendEvent(Patient pat, PatientAdmission patAdm, DateTime eventTime, string eventText)
		{
			Wrap(new Wrapee(DoSendEvent), new object[] { pat, patAdm, eventTime, eventText });
		}

		/// <summary>
		/// totalText goes into the document raw, with no escaping. It must already be well-formed
		/// markup, such as Event elements in the shape AppendEvent writes.
		/// </summary>
		private void DoSendAllEvents(XmlTextWriter xWtr, object[] args) 
		{
			int i = 0;
			Patient pat = args[i++] as Patient;
			PatientAdmission patAdm = args[i++] as PatientAdmission;
			string totalText = args[i++] as string;

			xWtr.WriteStartElement("Admission");
			if (patAdm != null)
				AppendPatient(xWtr, pat, patAdm);
			xWtr.WriteRaw(totalText);
		}

		public override void SendAllEvents(Patient pat, PatientAdmission patAdm, string totalText)
		{
			Wrap(new Wrapee(DoSendAllEvents), new object[] { pat, patAdm, totalText });
		}


		/// <summary>
		/// Has the same layout as DoSendEvent, but names the text element EventTextDelete so the
		/// receiver can tell a deletion from a new event.
		/// </summary>
		private void DoSendEventDelete(XmlTextWriter xWtr, object[] args) 
		{
			int i = 0;
			Patient pat = args[i++] as Patient;
			PatientAdmission patAdm = args[i++] as PatientAdmission;
			DateTime eventTime = (DateTime) args[i++];
			string eventText = args[i++] as string;

			xWtr.WriteStartElement("Admission");
			if (patAdm != null)
			{
				AppendPatient(xWtr, pat, patAdm);
			}
			xWtr.WriteElementString("Time", XmlConvert.ToString(eventTime, "yyyy-MM-ddTHH:mm:ss"));
			xWtr.WriteElementString("EventTextDelete", eventText);
		}

		public override void SendEventDelete(Patient pat, PatientAdmission patAdm, DateTime eventTime, string eventText)
		{
			Wrap(new Wrapee(DoSendEventDelete), new object[] { pat, patAdm, eventTime, eventText });
		}

		/// <summary>
		/// Sends the previous and the replacement text together under one timestamp. The receiver
		/// can find the old entry by its text and time and then replace it.
		/// </summary>
		private void DoSendEventModify(XmlTextWriter xWtr, object[] args) 
		{
			int i = 0;
			Patient pat = args[i++] as Patient;
			PatientAdmission patAdm = args[i++] as PatientAdmission;
			DateTime eventTime = (DateTime) args[i++];
			string eventTextOld = args[i++] as string;
			string eventTextNew = args[i++] as string;

			xWtr.WriteStartElement("Admission");
			if (patAdm != null)
			{
				AppendPatient(xWtr, pat, patAdm);
			}
			xWtr.WriteElementString("Time", XmlConvert.ToString(eventTime, "yyyy-MM-ddTHH:mm:ss"));
			xWtr.WriteElementString("EventTextModifyOld", eventTextOld);
			xWtr.WriteElementString("EventTextModifyNew", eventTextNew);
		}

		public override void SendEventModify(Patient pat, PatientAdmission patAdm, DateTime eventTime, string eventTextOld, string eventTextNew)
		{
			Wrap(new Wrapee(DoSendEventModify), new object[] { pat, patAdm, eventTime, eventTextOld, eventTextNew });
		}

		/// <summary>
		/// Sends the fixed Alive message only while a sender exists, bypassing Wrap, so no builder
		/// or error text is involved.
		/// </summary>
		public override void SendLifeTick()
		{
			if (theSender != null)
				theSender.SendText("<?xml version=\"1.0\" encoding=\"utf-16\"?>" + XML_LIFETICK);
		}
		#endregion
	}
}
