using System;
using System.IO;
using System.Text;
using System.Globalization;

using MILEDEX.SeriesBase;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.Data;
using MILEDEX.Chemistry;

namespace MILEDEX.CoreLibrary {
	/// <summary>
	/// Sends ASTM E1394 records in E1381 frames. Patient results are gathered per sample in
	/// SamplesResults and go out when the GUI composes them and hands them to SendTextToRemote;
	/// control samples, auto-controls and calibrations go out at once.
	/// </summary>
	internal class DataServerASTM : DataServerTcp
	{
		const char ENQ = '\x05';
		const char STX = '\x02';
		const char ETX = '\x03';
		const char EOT = '\x04';
		/// <summary>
		/// Records in a gathered text end with CR and a line break, the form SampleItem parses.
		/// </summary>
		internal const string RECORD_END = "\r\r\n";
		const string ASTM_DATE_FORMAT = "yyyyMMddHHmmss";

		internal DataServerASTM(string remoteClient, int port) : base(remoteClient, port)
		{
			theSender.SetRemoteHost(remoteClient, port, null);
		}

		public override ExportProtocolEnum GetExportProtocol()
		{
			return ExportProtocolEnum.ASTM;
		}

		protected override void DoSendText(string text)
		{
			if (theSender != null)
				theSender.SendText_ASCII(text);
		}

		/// <summary>
		/// Puts the records between a header and a terminator record and sends them between ENQ
		/// and EOT, one frame per record: STX, frame number (1 to 7, then 0), the record, CR, ETX,
		/// the sum of the characters from the frame number to ETX modulo 256 as two hex digits,
		/// CR LF.
		/// </summary>
		private void SendMessage(string records)
		{
			string message = String.Format("H|\\^&|||Iscus|||||||P|1|{0}{1}{2}L|1|N{1}",
				DateTime.Now.ToString(ASTM_DATE_FORMAT), RECORD_END, records);
			StringBuilder sb = new StringBuilder();
			sb.Append(ENQ);
			int frameNo = 1;
			foreach (string record in message.Split(new string[] { RECORD_END }, StringSplitOptions.RemoveEmptyEntries))
			{
				string frame = (frameNo % 8).ToString() + record + "\r" + ETX;
				int sum = 0;
				foreach (char c in frame)
					sum += c;
				sb.Append(STX).Append(frame).Append((sum % 256).ToString("X2")).Append("\r\n");
				frameNo++;
			}
			sb.Append(EOT);
			DoSendText(sb.ToString());
		}

		private static string PatientRecord(Patient pat)
		{
			return String.Format("P|1||{0}||{1}^{2}{3}", pat.PatientID, pat.LastName, pat.FirstName, RECORD_END);
		}

		/// <summary>
		/// The test name is followed by a '^', which SampleItem needs to find its end.
		/// </summary>
		private static string ResultRecord(string analyte, double value, string unit, SampleStatusCode status, string operatorIdentity, DateTime time)
		{
			return String.Format("R||^^^{0}^|{1}|{2}||{3}||F||{4}||{5}{6}", analyte, value.ToString(CultureInfo.InvariantCulture),
				unit, AbnormalFlag(status), operatorIdentity, time.ToString(ASTM_DATE_FORMAT), RECORD_END);
		}

		/// <summary>
		/// A measured value gives N, a value under the detection limit or above the linearity
		/// limit gives &lt; or &gt;, one outside the reportable range L, H or A, a failed
		/// measurement A; an undefined status gives no flag.
		/// </summary>
		private static string AbnormalFlag(SampleStatusCode status)
		{
			switch (status)
			{
				case SampleStatusCode.measurement_OK: return "N";
				case SampleStatusCode.under_detection_limit: return "<";
				case SampleStatusCode.above_linearity_limit: return ">";
				case SampleStatusCode.below_reportable_range: return "L";
				case SampleStatusCode.above_reportable_range: return "H";
				case SampleStatusCode.outside_reportable_range:
				case SampleStatusCode.measurement_failed: return "A";
			}
			return "";
		}

		/// <summary>
		/// The first result of a sample also gets the patient and order records; SamplesResults
		/// keeps one result per test and sample.
		/// </summary>
		public override void SendMDMeasurement(Patient pat, PatientAdmission patAdm, string analyte, string analyteUnit, string displayUnit, string catheterLocation, DateTime measurementTime, uint attempt, bool hidden, string vialID, int vialNr, string operatorIdentity, double theConcentration, SampleStatusCode measurementStatus, uint waterValue, uint offset, uint[] theSamples)
		{
			if (pat == null)
				pat = new Patient(patAdm.PatientID);
			SampleItem item = new SampleItem(this, pat, catheterLocation, measurementTime, vialNr);
			StringWriter sWrt = new StringWriter();
			if (SamplesResults.Add(item, null))
			{
				sWrt.Write(PatientRecord(pat));
				sWrt.Write(String.Format("O|1|{0}|{1}||||{2}|||||||||{3}{4}", vialID, vialNr,
					measurementTime.ToString(ASTM_DATE_FORMAT), catheterLocation, RECORD_END));
			}
			sWrt.Write(ResultRecord(analyte, Unit.Convert(analyteUnit, displayUnit, analyte) * theConcentration, displayUnit,
				measurementStatus, operatorIdentity, measurementTime));
			SamplesResults.Add(item, sWrt);
		}

		public override void SendTextToRemote(string totalMessage)
		{
			SendMessage(totalMessage);
		}

		/// <summary>
		/// Quality control orders carry the action code Q.
		/// </summary>
		public override void SendControlSample(string rackCode, string analyte, string analyteUnit, string displayUnit, DateTime controlSampleTime, string operatorIdentity, double concentration, uint waterLevel, uint offset, uint attempt, SampleStatusCode measurementStatus, uint[] points)
		{
			SendMessage(String.Format("O|1|{0}||||||||||Q{1}", rackCode, RECORD_END) +
				ResultRecord(analyte, Unit.Convert(analyteUnit, displayUnit, analyte) * concentration, displayUnit,
					measurementStatus, operatorIdentity, controlSampleTime));
		}

		public override void SendAutoControlSample(string analyte, string analyteUnit, string displayUnit, DateTime controlSampleTime, string operatorIdentity, double concentration, uint waterLevel, uint offset, uint attempt, SampleStatusCode measurementStatus, uint[] points, CalibratorType theCalibratorType, AutoControlResultEnum autoControlResult, string LotNumber)
		{
			SendMessage(String.Format("O|1|{0}|{1}|||||||||Q{2}", LotNumber, theCalibratorType.Code, RECORD_END) +
				ResultRecord(analyte, Unit.Convert(analyteUnit, displayUnit, analyte) * concentration, displayUnit,
					measurementStatus, operatorIdentity, controlSampleTime) +
				String.Format("C|1|I|{0}|G{1}", autoControlResult, RECORD_END));
		}

		public override void SendCalibration(string analyte, string displayUnit, DateTime calibrationTime, string operatorIdentity, double calibrationFactor, bool valid, string linearityInterval, CalibrationOutcome calibrationOutcome, string LotNumber)
		{
			SendMessage(String.Format("O|1|{0}|{1}|||||||||Q{2}", LotNumber, linearityInterval, RECORD_END) +
				ResultRecord(analyte, calibrationFactor, displayUnit,
					valid ? SampleStatusCode.measurement_OK : SampleStatusCode.measurement_failed, operatorIdentity, calibrationTime) +
				String.Format("C|1|I|{0}|G{1}", calibrationOutcome, RECORD_END));
		}

		public override void SendNewAdmission(Patient pat, PatientAdmission patAdm)
		{
			SendMessage(PatientRecord(pat != null ? pat : new Patient(patAdm.PatientID)));
		}

		/// <summary>
		/// An event is a comment record; the pat argument is not used.
		/// </summary>
		public override void AppendEvent(StringWriterWithEncoding sWrt, Patient pat, DateTime eventTime, string eventText)
		{
			sWrt.Write(String.Format("C|1|I|{0} {1}|G{2}", eventTime.ToString(ASTM_DATE_FORMAT), eventText, RECORD_END));
		}

		public override void SendAllEvents(Patient pat, PatientAdmission patAdm, string totalText)
		{
			SendMessage(PatientRecord(pat != null ? pat : new Patient(patAdm.PatientID)) + totalText);
		}

		public override void SendEvent(Patient pat, PatientAdmission patAdm, DateTime eventTime, string eventText)
		{
			StringWriterWithEncoding sWrt = new StringWriterWithEncoding(Encoding.ASCII);
			AppendEvent(sWrt, pat, eventTime, eventText);
			SendAllEvents(pat, patAdm, sWrt.ToString());
		}

		/// <summary>
		/// ASTM has no record that changes or withdraws an earlier comment, so these send nothing.
		/// </summary>
		public override void SendEventDelete(Patient pat, PatientAdmission patAdm, DateTime eventTime, string eventText)
		{
		}

		public override void SendEventModify(Patient pat, PatientAdmission patAdm, DateTime eventTime, string eventTextOld, string eventTextNew)
		{
		}

		/// <summary>
		/// The ASTM link has no keep-alive message.
		/// </summary>
		public override void SendLifeTick()
		{
		}
	}
}
