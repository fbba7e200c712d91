/*
 * Builds log messages and log files for the application. One path wraps a message in a small XML
 * document and sends it through a shared TcpDataDispatchCentral. It only does so when one of the
 * message's category bits is set in fFilterMask and SetRemoteLogHost has switched remote logging
 * on. The other path appends lines to local text files whose paths are set through the file-name
 * properties. The service log is trimmed by byte size and the temperature logs by line count. All
 * file access except the QC data log is serialized on lock(typeof(LogMaster)).
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.IO;
using System.Globalization;
using System.Xml;

namespace MILEDEX.Common
{
	public sealed class LogMaster
    {
        /// <summary>
        /// Format string handed to the dispatcher by SetRemoteLogHost; {0} receives the machine ID
        /// and {1} the local IP address.
        /// </summary>
        private const string CONNECTION_MESSAGE = "<?xml version=\"1.0\" encoding=\"utf-16\"?><log><Message>Connection established...</Message><Machine>{0}</Machine><IP>{1}</IP></log>";
		public const ulong Filter_All					= 0xffffffffffffffff;
		public const ulong	Filter_None					= 0x0000000000000000;

		/// <summary>
		/// Default value of fFilterMask: the union of ten category bits, so categories outside it
		/// such as Filter_Motors are dropped unless a caller widens the mask.
		/// </summary>
		public const ulong	Filter_CUSTOMER				= Filter_Calculation | Filter_Calibration | Filter_Sampleinjection | Filter_ProductionTest | Filter_Extended | Filter_COMMAND_ERROR | Filter_Echo_Commands | Filter_Status_Check | Filter_ServiceLog | Filter_StoreOnRemoteFile;
		/// <summary>
		/// Each category owns exactly one bit, so a message can be tagged with several categories
		/// by OR-ing them together.
		/// </summary>
		public const ulong	Filter_Temporary			= 0x0000000000000001;
		public const ulong	Filter_Scheduling			= 0x0000000000000002;
		public const ulong	Filter_ILockMechanism		= 0x0000000000000004;
		public const ulong	Filter_Chemistry			= 0x0000000000000008;
		public const ulong	Filter_Calculation			= 0x0000000000000010;
		public const ulong	Filter_Motors				= 0x0000000000000020;
		public const ulong	Filter_Fluids				= 0x0000000000000040;
		public const ulong	Filter_Measurements			= 0x0000000000000080;
		public const ulong	Filter_Database				= 0x0000000000000100;
		public const ulong	Filter_Calibration			= 0x0000000000000200;
		public const ulong	Filter_Sampleinjection		= 0x0000000000000400;
		public const ulong	Filter_ControlSample		= 0x0000000000000800;
		public const ulong	Filter_ProductionTest		= 0x0000000000001000;
		public const ulong	Filter_Results				= 0x0000000000002000;
		public const ulong	Filter_DetectorResults		= 0x0000000000004000;
		public const ulong	Filter_Requirement			= 0x0000000000008000;
		public const ulong	Filter_Extended				= 0x0000000000010000;
		public const ulong	Filter_General				= 0x0000000000020000;
		public const ulong	Filter_Verification		= 0x0000000000040000;
		public const ulong	Filter_COMMAND_ERROR		= 0x0000000000080000;
		public const ulong	Filter_Echo_Commands		= 0x0000000000100000;
		public const ulong	Filter_Status_Check			= 0x0000000000200000;
		public const ulong	Filter_AutoControl			= 0x0000000000400000;
		public const ulong	Filter_ServiceLog			= 0x0000000000800000;
		public const ulong	Filter_StoreOnRemoteFile	= 0x0000000001000000;
		public const ulong	Filter_VialDetector			= 0x0000000002000000;

		/// <summary>
		/// True when any bit of queriedFilter is enabled; with the default mask,
		/// FilterIsActive(Filter_Motors) is false because 0x20 is not part of Filter_CUSTOMER.
		/// </summary>
		public static bool  FilterIsActive(ulong queriedFilter)
		{
			return (fFilterMask & queriedFilter) != 0;
		}

		/// <summary>
		/// The message is inserted verbatim as raw XML inside the message element, so the caller
		/// must pass a well-formed fragment.
		/// </summary>
		public static void AddToLogXml(ulong categoryMask, string xmlMessage)
		{
			AddToLogXml(categoryMask, xmlMessage, true);
		}

		private static void AddToLogXml(ulong categoryMask, string xmlMessage, bool raw)
		{
			// A message is sent if at least one of its category bits is enabled; it is then tagged
			// with every category it carries, including disabled ones.
			if ((categoryMask & fFilterMask) == 0)
				return;
			// ActiveTcp is set only by SetRemoteLogHost, so nothing is sent until a non-empty host
			// has been configured there.
			if (!ActiveTcp)
				return;
			// The StringWriter reports UTF-16 as its encoding, so the XML declaration written
			// below says utf-16, like CONNECTION_MESSAGE.
			var sw = new StringWriter();
			try
			{
				var writer = new XmlTextWriter(sw);
				try
				{
					writer.WriteStartDocument();
					writer.WriteStartElement("log");
					for (int i = 0; i < names.Length; i++)
					{
						// Emits one filter element per matching entry in names/masks;
						// Filter_Calculation | Filter_Results yields two filter elements.
						if ((categoryMask & masks[i]) > 0)
						{
							writer.WriteElementString("filter", names[i]);
						}
					}
					// Time is the startup clock plus elapsed TickCount milliseconds, so one
					// started at 10:00:00.000 reads 10:00:01.500 after 1500 ms.
					DateTime time = _StartDateTime.AddMilliseconds((double)(Environment.TickCount - _StartTick));
					writer.WriteElementString("time", XmlConvert.ToString(time, "yyyy-MM-ddTHH:mm:ss.fffzzzzzz"));													
					if (raw)
					{
						writer.WriteStartElement("message");
						writer.WriteRaw(xmlMessage);
						writer.WriteEndElement();
					}
					else
					{
						// Unlike the raw branch, the text is escaped here, so characters such as <
						// or & arrive as entities.
						writer.WriteElementString("message", xmlMessage);
					}
					writer.WriteEndElement();
				}
				finally
				{
					// Closing the writer flushes its buffered output into sw, which must happen
					// before sw.ToString() is read.
					writer.Close();
				}
			}
			finally
			{
				sw.Close();
			}
			theTcpDataDispatchCentral.SendText(sw.ToString());
		}

        /// <summary>
        /// Plain-text variant: the message is XML-escaped rather than inserted raw.
        /// </summary>
        public static void AddToLog(ulong categoryMask, string message)
        {
            AddToLogXml(categoryMask, message, false);
        }

		public static void SetRemoteLogHost(String remoteHost, int port, string machineID)
		{
			// A null or empty host turns remote logging off; the dispatcher is still given the
			// host, port and connection message either way.
			ActiveTcp = remoteHost != null && remoteHost.Length > 0;
			// The IP placed in the connection message is the first address DNS returns for the
			// local host name, looked up on every call.
			theTcpDataDispatchCentral.SetRemoteHost(remoteHost, port, String.Format(CONNECTION_MESSAGE, machineID, System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList[0].ToString()));
		}

        /// <summary>
        /// Appends line to fName under the class lock, trimming the file first if it is too large,
        /// then forwards the line as a ServiceLog message; an empty fName does nothing.
        /// </summary>
        public static void AppendLog(string fName, string line)
        {
            lock (typeof(LogMaster))
            {
                if (fName.Length > 0)
                {
                    try
                    {
                        var info = new DirectoryInfo(Path.GetDirectoryName(fName));
                        // If the file does not exist yet, GetFiles returns an empty array and the
                        // index throws into the catch below, so the line is simply written to a
                        // new file.
                        if (info.GetFiles(Path.GetFileName(fName))[0].Length > LOG_FILE_MAX_SIZE_ROOF)
                        {
                            var b = new Byte[LOG_FILE_MAX_SIZE_FLOOR];
                            var read = 0;
                            var _in = File.OpenRead(fName);
                            try
                            {
                                // Starts LOG_FILE_MAX_SIZE_FLOOR bytes before the end; for a
                                // 12000-byte file that is offset 1760.
                                _in.Seek(_in.Length - LOG_FILE_MAX_SIZE_FLOOR, SeekOrigin.Begin);
                                var charCode = 0;
                                // Skips to just past the next newline (or to end of file) so the
                                // kept tail begins with a whole line.
                                while (charCode >= 0 && charCode != 0x0a)
                                {
                                    charCode = _in.ReadByte();
                                }
                                // Reads fewer than FLOOR bytes because the skipped partial line is
                                // excluded; if the newline sat at byte 1799, 10200 bytes remain
                                // and are kept.
                                read = _in.Read(b, 0, LOG_FILE_MAX_SIZE_FLOOR);
                            }
                            finally
                            {
                                _in.Close();
                            }
                            // The file is replaced by only the kept tail; any failure here is
                            // swallowed and the append below still runs.
                            File.Delete(fName);
                            var _out = File.Create(fName);
                            try
                            {
                                _out.Write(b, 0, read);
                                _out.Flush();
                            }
                            finally
                            {
                                _out.Close();
                            }
                        }
                    }
                    catch
                    {
                        // nothing we can do...
                    }
                    // Exceptions from this append are not caught and reach the caller.
                    var sw = new StreamWriter(fName, true);
                    try
                    {
                        sw.WriteLine(line);
                        sw.Flush();
                    }
                    finally
                    {
                        sw.Close();
                    }
                    // Every line written through AppendLog is also sent remotely under
                    // Filter_ServiceLog, whichever file it went to.
                    AddToLog(LogMaster.Filter_ServiceLog, line);
                }
            }
        }

		/// <summary>
		/// names[i] labels masks[i]; both arrays must keep the same order and length (25 entries)
		/// for the filter elements to be correct.
		/// </summary>
		public static string [] names = {
											"Filter_Temporary",
											"Filter_Scheduling",
											"Filter_ILockMechanism",
											"Filter_Chemistry",
											"Filter_Calculation",
											"Filter_Motors",
											"Filter_Fluids",
											"Filter_Measurements",
											"Filter_Database",
											"Filter_Calibration",
											"Filter_Sampleinjection",
											"Filter_ControlSample",
											"Filter_ProductionTest",
											"Filter_Results",
											"Filter_DetectorResults",
											"Filter_Requirement",
											"Filter_Extended",
											"Filter_General",
											"Filter_Verification",
											"Filter_COMMAND_ERROR",
											"Filter_Echo_Commands",
											"Filter_Status_Check",
											"Filter_AutoControl",
											"Filter_ServiceLog",
											"Filter_StoreOnRemoteFile"
										};

		public static ulong[] masks = {
										 Filter_Temporary			,
										 Filter_Scheduling			,
										 Filter_ILockMechanism		,
										 Filter_Chemistry			,
										 Filter_Calculation			,
										 Filter_Motors				,
										 Filter_Fluids				,
										 Filter_Measurements		,
										 Filter_Database			,
										 Filter_Calibration			,
										 Filter_Sampleinjection		,
										 Filter_ControlSample		,
										 Filter_ProductionTest		,
										 Filter_Results				,
										 Filter_DetectorResults		,
										 Filter_Requirement			,
										 Filter_Extended			,
										 Filter_General				,
										 Filter_Verification		,
										 Filter_COMMAND_ERROR		,
										 Filter_Echo_Commands		,
										 Filter_Status_Check		,
										 Filter_AutoControl			,
										 Filter_ServiceLog			,
										 Filter_StoreOnRemoteFile
									 };

		/// <summary>
		/// Global category mask checked by every remote send; it is public and read without the
		/// lock.
		/// </summary>
		public static ulong fFilterMask = Filter_CUSTOMER;


		/// <summary>
		/// Captured together at type initialization so that AddToLogXml can derive timestamps from
		/// TickCount offsets.
		/// </summary>
		private static DateTime _StartDateTime = DateTime.Now;
		private static int _StartTick = Environment.TickCount;

		/// <summary>
		/// Trimming starts only above the roof and cuts back below the floor, so a rewrite happens
		/// about once per 1 KB of appended text rather than on every append.
		/// </summary>
		const int LOG_FILE_MAX_SIZE_ROOF	= 11264;
		const int LOG_FILE_MAX_SIZE_FLOOR	= 10240;

		/// <summary>
		/// Reads and writes go through the class lock; assigning null stores "" so the Length
		/// checks in AppendLog and GetServiceLog never see null.
		/// </summary>
		public static string ServiceLogFileName
		{
			get
			{
				string s;
				lock (typeof(LogMaster))
				{
					s = fServiceLogFileName;
				}
				return s;
			}
			set
			{
				lock (typeof(LogMaster))
				{
					fServiceLogFileName = value;
					if (fServiceLogFileName == null)
					{
						fServiceLogFileName = "";
					}
				}
			}
		}

		/// <summary>
		/// Same locked, null-to-empty pattern; AppendTemperatureLog uses the backing field
		/// directly.
		/// </summary>
		public static string TemperatureLogFileName
		{
			get
			{
				string s;
				lock (typeof(LogMaster))
				{
					s = fTemperatureLogFileName;
				}
				return s;
			}
			set
			{
				lock (typeof(LogMaster))
				{
					fTemperatureLogFileName = value;
					if (fTemperatureLogFileName == null)
					{
						fTemperatureLogFileName = "";
					}
				}
			}
		}

		/// <summary>
		/// Same pattern; the backing field is used by AppendCellTemperatureLog.
		/// </summary>
		public static string CellTemperatureLogFileName
		{
			get
			{
				string s;
				lock (typeof(LogMaster))
				{
					s = fCellTemperatureLogFileName;
				}
				return s;
			}
			set
			{
				lock (typeof(LogMaster))
				{
					fCellTemperatureLogFileName = value;
					if (fCellTemperatureLogFileName == null)
					{
						fCellTemperatureLogFileName = "";
					}
				}
			}
		}

		/// <summary>
		/// Same locked, null-to-empty pattern as the other file-name properties.
		/// </summary>
		public static string AirGapLogFileName
		{
			get
			{
				string s;
				lock (typeof(LogMaster))
				{
					s = fAirGapLogFileName;
				}
				return s;
			}
			set
			{
				lock (typeof(LogMaster))
				{
					fAirGapLogFileName = value;
					if (fAirGapLogFileName == null)
					{
						fAirGapLogFileName = "";
					}
				}
			}
		}

		/// <summary>
		/// Same locked, null-to-empty pattern as the other file-name properties.
		/// </summary>
		public static string ActivityLogFileName
		{
			get
			{
				string s;
				lock (typeof(LogMaster))
				{
					s = fActivityLogFileName;
				}
				return s;
			}
			set
			{
				lock (typeof(LogMaster))
				{
					fActivityLogFileName = value;
					if (fActivityLogFileName == null)
					{
						fActivityLogFileName = "";
					}
				}
			}
		}

		private static string fServiceLogFileName	= "";
		private static string fTemperatureLogFileName	= "";
		private static string fCellTemperatureLogFileName	= "";
		private static string fAirGapLogFileName		= "";
		private static string fActivityLogFileName		= "";

        /// <summary>
        /// Single dispatcher shared by every remote message and by SetRemoteLogHost.
        /// </summary>
        private static TcpDataDispatchCentral theTcpDataDispatchCentral = new TcpDataDispatchCentral();

        private static bool ActiveTcp = false;

        /// <summary>
        /// Plain file names exposed as public fields; the appenders here write to the paths set
        /// through the properties instead.
        /// </summary>
        public static string TEMPERATURELOG_FILENAME	= "TemperatureLog.txt";
		public static string CELL_TEMPERATURELOG_FILENAME = "CellTemperatureLog.txt";
		public static string AIRGAPLOG_FILENAME			= "AirGapLog.txt";
		public static string ACTIVITYLOG_FILENAME		= "ActivityLog.txt";
		public static string PRODLOG_FILENAME			= "ProdLog.txt";
		public static string ALLPRODLOG_FILENAME		= "AllProdLog.txt";

		/// <summary>
		/// Prefixes a local two-digit year, month and day, then hours and minutes, followed by " -
		/// ".
		/// </summary>
		public static void AppendServiceLogNow(string line)
		{
			AppendServiceLog(DateTime.Now.ToString("yyMMdd HH:mm - ") + line);
		}

		public static void AppendServiceLog(string line)
		{
			// Uses the backing field directly; until ServiceLogFileName is set it is "", and
			// AppendLog ignores the line.
			AppendLog(fServiceLogFileName, line);
		}

		public static void AppendToQCDataLog(string line)
		{
			AppendToQCDataLog(line, false);
		}

		/// <summary>
		/// Writes to CommonConstants.QCDataPath without the class lock; the header row is added
		/// only when the file does not exist yet.
		/// </summary>
		public static void AppendToQCDataLog(string line, bool timeStamp)
		{
			string lineToAppend = "";
			if (!File.Exists(CommonConstants.QCDataPath))
			{
				// Eight column headers joined by the current culture's list separator, such as ','
				// or ';'.
				lineToAppend = String.Format("Log DateTime{0}Type{0}Analyte{0}Time Stamp{0}Result{0}Value{0}Unit{0}Expiry", CultureInfo.CurrentCulture.TextInfo.ListSeparator);
			}
			using (StreamWriter s1 = new StreamWriter(CommonConstants.QCDataPath, true))
			{
				if (lineToAppend != "")
				{
					s1.WriteLine(lineToAppend);
				}
				if (timeStamp)
				{
					// The time stamp is joined to the line with a literal comma regardless of the
					// culture separator used in the header.
					line = string.Format("{0} {1},{2}", DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString(), line);
				}
				s1.WriteLine(line);
			}
		}
		
		/// <summary>
		/// Rewrites the whole temperature file on each call: it reads all lines, makes header the
		/// first line, trims the oldest data lines and adds line at the end.
		/// </summary>
		public static void AppendTemperatureLog(string line, string header)
		{
			lock (typeof(LogMaster))
			{
                // The file is capped at MAX_LINES before the new line is added, so it holds at
                // most 1443 lines including the header.
                const int MAX_LINES = 24 * 60 + 2;
				ArrayList lines = new ArrayList();
				string nextLine;
				if (File.Exists(fTemperatureLogFileName))
				{
					using (StreamReader reader = new StreamReader(fTemperatureLogFileName))
					{
						while ((nextLine = reader.ReadLine()) != null)
						{
							lines.Add(nextLine);
						}
					}
				}
				if (lines.Count == 0)
				{
					// A missing or empty file starts as one blank line; since it differs from any
					// non-empty header, the header is inserted above it.
					lines.Add("");
				}
				if (!((string)lines[0]).Equals(header))
				{
					// When the header text changes, the new header is inserted and the previous
					// first line becomes the oldest data line.
					lines.Insert(0, header);
				}
				while (lines.Count > MAX_LINES) lines.RemoveAt(1);
				lines.Add(line);
				try
				{
					// FileMode.Create truncates the file; write failures are swallowed, but read
					// failures above are not.
					using (FileStream fs = new FileStream(fTemperatureLogFileName, FileMode.Create, FileAccess.Write, FileShare.None))
					{
						using (StreamWriter sw = new StreamWriter(fs))
						{
							foreach (string l in lines)
							{
								sw.WriteLine(l);
							}
						}
					}
				}
				catch
				{
					// can't log the fact that we couldn't log...
				}
			}
		}

		/// <summary>
		/// Same algorithm and limits as AppendTemperatureLog, applied to the cell temperature file.
		/// </summary>
		public static void AppendCellTemperatureLog(string line, string header)
		{
			lock (typeof(LogMaster))
			{
                const int MAX_LINES = 24 * 60 + 2;
				var lines = new ArrayList();
				if (File.Exists(fCellTemperatureLogFileName))
				{
					using (var reader = new StreamReader(fCellTemperatureLogFileName))
					{
						string nextLine;
						while ((nextLine = reader.ReadLine()) != null)
						{
							lines.Add(nextLine);
						}
					}
				}
				if (lines.Count == 0)
				{
					lines.Add("");
				}
				if (!((string)lines[0]).Equals(header))
				{
					lines.Insert(0, header);
				}
				while (lines.Count > MAX_LINES) lines.RemoveAt(1);
				lines.Add(line);
				try
				{
					using (var fs = new FileStream(fCellTemperatureLogFileName, FileMode.Create, FileAccess.Write, FileShare.None))
					{
						using (var sw = new StreamWriter(fs))
						{
							foreach (string l in lines)
							{
								sw.WriteLine(l);
							}
						}
					}
				}
				catch
				{
					// can't log the fact that we couldn't log...
				}
			}
		}

		/// <summary>
		/// Returns the service log newest line first; a missing file or an unset name gives an
		/// empty array.
		/// </summary>
		public static string[] GetServiceLog()
		{
			var strings = new ArrayList();
			lock (typeof(LogMaster))
			{
				if (fServiceLogFileName.Length > 0 && File.Exists(fServiceLogFileName))
				{
					var sr = File.OpenText(fServiceLogFileName);
					try
					{
						while (sr.Peek() >= 0)
						{
							strings.Add(sr.ReadLine());
						}
					}
					finally
					{
						sr.Close();
					}
				}
			}
			var lines = (strings.ToArray(typeof(string)) as string[]);
			var len = lines.Length - 1;
			// Swaps ends toward the middle: with 4 lines, len is 3 and i runs 0..1, swapping 0↔3
			// and 1↔2; with 0 lines, (len-1)/2 is -1 and the loop does not run.
			for (var i = 0; i <= (len-1)/2; i++)
			{
				string s = lines[len - i];
				lines[len - i] = lines[i];
				lines[i] = s;
			}
			return lines;
		}

		/// <summary>
		/// After deletion, the next AppendLog recreates the file.
		/// </summary>
		public static void ClearServiceLog()
		{
			lock (typeof(LogMaster))
			{
				if (fServiceLogFileName.Length > 0 && File.Exists(fServiceLogFileName))
				{
					File.Delete(fServiceLogFileName);
				}
			}
		}

		/// <summary>
		/// Private constructor: the class exposes only static members.
		/// </summary>
		private LogMaster()
		{}
	}


}
