/*
 * Defines the contract for sending clinical data to a TCP data server: measurements with their raw
 * sample points, control and auto-control samples, calibrations, new admissions and patient
 * events, along with a life tick and the connection details. A separate interface exposes a
 * read-write validity flag. Each delegate type below has the exact parameter list of one of the
 * send methods, so that method can be bound to it directly. SendEventDelegate fits both SendEvent
 * and SendEventDelete.
 */
using System;
using System.Xml;
using MILEDEX.Common;
using MILEDEX.CoreLibrary;
using MILEDEX.Data;
using MILEDEX.SeriesBase;
using MILEDEX.AdapterLibrary;
using MILEDEX.ViewLibrary.Enumerations;
using System.Net.Sockets;

namespace MILEDEX.CoreLibrary
{
	internal interface IValidationMechanism
	{
		bool IsValid
		{
			get;
			set;
		}
	}
	/// <summary>
	/// Covers both the data sent and the link itself: the export protocol in use, the port, the
	/// remote client and Close.
	/// </summary>
	internal interface IDataServerTCP
	{
		ExportProtocolEnum GetExportProtocol();

		void SendMDDocument(XmlDocument xmlDoc);
		void SendNewAdmission(Patient pat, PatientAdmission patAdm);
		/// <summary>
		/// Sends a patient measurement with its computed concentration and the raw values behind
		/// it: the water value, the offset and the sample array.
		/// </summary>
		void SendMDMeasurement(Patient pat, PatientAdmission patAdm,
			string analyte,
			string analyteUnit,
			string displayUnit,
			string catheterLocation,
			System.DateTime measurementTime,
			uint attempt, bool hidden,
			string vialID, int vialNr,
			string operatorIdentity,
			double theConcentration,
			SampleStatusCode measurementStatus,
			uint waterValue, uint offset, uint[] theSamples);
		/// <summary>
		/// Differs from SendMDMeasurement in taking a rack code in place of the patient, admission,
		/// catheter and vial details.
		/// </summary>
		void SendControlSample(
			string rackCode,
			string analyte,
			string analyteUnit, string displayUnit,
			System.DateTime controlSampleTime,
			string operatorIdentity,
			double concentration,
			uint waterLevel,
			uint offset,
			uint attempt,
			SampleStatusCode measurementStatus,
			uint[] points);

		/// <summary>
		/// Adds calibrator type, auto-control result and lot number to the control-sample
		/// parameters, and drops the rack code.
		/// </summary>
		void SendAutoControlSample(
			string analyte,
			string analyteUnit, string displayUnit,
			System.DateTime controlSampleTime,
			string operatorIdentity,
			double concentration,
			uint waterLevel,
			uint offset,
			uint attempt,
			SampleStatusCode measurementStatus,
			uint[] points,
			CalibratorType theCalibratorType,
			AutoControlResultEnum autoControlResult,
			string LotNumber);

		/// <summary>
		/// Reports a calibration factor together with its validity flag, linearity interval,
		/// outcome and lot number.
		/// </summary>
		void SendCalibration(string analyte,
			string displayUnit,
			System.DateTime calibrationTime,
			string operatorIdentity,
			double calibrationFactor,
			bool valid,
			string linearityInterval,
			CalibrationOutcome calibrationOutcome, string LotNumber);

		/// <summary>
		/// Both Append methods take the same parameters and write into a caller-supplied
		/// StringWriterWithEncoding instead of sending.
		/// </summary>
		void AppendEvent(StringWriterWithEncoding sWrt, Patient pat, System.DateTime eventTime,
			string eventText);
        void AppendEventXML(StringWriterWithEncoding sWrt, Patient pat, System.DateTime eventTime,
            string eventText);
		/// <summary>
		/// Takes all the events as one text that the caller has already assembled.
		/// </summary>
		void SendAllEvents(Patient pat, PatientAdmission patAdm, string totalText);
		void SendEvent(Patient pat, PatientAdmission patAdm, System.DateTime eventTime, string eventText);
		void SendEventDelete(Patient pat, PatientAdmission patAdm, System.DateTime eventTime, string eventText);
		void SendEventModify(Patient pat, PatientAdmission patAdm, System.DateTime eventTime, string eventTextOld, string eventTextNew);

		void SendLifeTick();

		void SendTextToRemote(string totalMessage);

		void Close();

		int Port();
		string RemoteClient();
	}

	internal delegate void SendAllEventsDelegate(Patient pat, PatientAdmission patAdm, string totalText);
	internal delegate void SendAutoControlSampleDelegate(
		string analyte,
		string analyteUnit, string displayUnit,
		System.DateTime controlSampleTime,
		string operatorIdentity,
		double concentration,
		uint waterLevel,
		uint offset,
		uint attempt,
		SampleStatusCode measurementStatus,
		uint[] points,
		CalibratorType theCalibratorType,
		AutoControlResultEnum autoControlResult,
		string LotNumber);
	internal delegate void SendCalibrationDelegate(string analyte,
		string displayUnit,
		System.DateTime calibrationTime,
		string operatorIdentity,
		double calibrationFactor,
		bool valid,
		string linearityInterval,
		CalibrationOutcome calibrationOutcome, string LotNumber);
	internal delegate void SendControlSampleDelegate(
		string rackCode,
		string analyte,
		string analyteUnit, string displayUnit,
		System.DateTime controlSampleTime,
		string operatorIdentity,
		double concentration,
		uint waterLevel,
		uint offset,
		uint attempt,
		SampleStatusCode measurementStatus,
		uint[] points);
	internal delegate void SendEventDelegate(Patient pat, PatientAdmission patAdm, System.DateTime eventTime, string eventText);
	internal delegate void SendEventModifyDelegate(Patient pat, PatientAdmission patAdm, System.DateTime eventTime, string eventTextOld, string eventTextNew);
	internal delegate void SendMDDocumentDelegate(XmlDocument xmlDoc);
	internal delegate void SendMDMeasurementDelegate(Patient pat, PatientAdmission patAdm,
		string analyte,
		string analyteUnit,
		string displayUnit,
		string catheterLocation,
		System.DateTime measurementTime,
		uint attempt, bool hidden,
		string vialID, int vialNr,
		string operatorIdentity,
		double theConcentration,
		SampleStatusCode measurementStatus,
		uint waterValue, uint offset, uint[] theSamples);
	/// <summary>
	/// Matches the single string parameter of SendTextToRemote; unlike the other delegate types,
	/// its name has no Delegate suffix.
	/// </summary>
	internal delegate void SendMDVialMeasurements(string totalMessage);
	internal delegate void SendNewAdmissionDelegate(Patient pat, PatientAdmission patAdm);
}
