/*
 * Provides the base for servers that push XML messages to a remote TCP client.
 * StringWriterWithEncoding lets a StringWriter report a chosen encoding instead of its UTF-16
 * default, so XML written through it declares that encoding. DataServerTcp keeps the remote client
 * and port and sends text through a TcpDataDispatchCentral. A thread-pool timer calls SendLifeTick
 * every ten seconds after a one-second delay, and subclasses supply the protocol-specific message
 * builders. Close stops the timer and the sender, and the DataServer finalizer calls Close for
 * instances that were never closed.
 */
using System;
using System.Text;
using System.Xml;
using System.Net.Sockets;
using System.IO;
using MILEDEX.Common;
using System.Threading;
using MILEDEX.Data;
using System.Windows.Forms;
using MILEDEX.ViewLibrary;
using MILEDEX.ViewLibrary.Enumerations;
using MILEDEX.SeriesBase;

namespace MILEDEX.CoreLibrary
{
    public class StringWriterWithEncoding : StringWriter
    {
        private Encoding encoding;

        public StringWriterWithEncoding(StringBuilder builder, Encoding encoding)
            : base(builder)
        {
            this.encoding = encoding;
        }
        public StringWriterWithEncoding(Encoding encoding)
        {
            this.encoding = encoding;
        }
        /// <summary>
        /// An XmlWriter built on this writer takes its declared encoding from this property, so the
        /// encoding passed to the constructor is the one named in the XML declaration.
        /// </summary>
        public override Encoding Encoding
        {
            get { return encoding; }
        }
    }

    internal abstract class DataServer
    {
        abstract protected void DoSendText(string text);
        abstract public void Close();
        /// <summary>
        /// Calls the subclass Close when an unclosed instance is collected. Close may therefore run
        /// a second time after an explicit call and has to tolerate that.
        /// </summary>
        ~DataServer()
        {
            Close();
        }
    }

    internal abstract class DataServerTcp : DataServer, IDataServerTCP
    {

        const int LIFETICK_TRIGGER_START_DELAY_IN_ms = 1000;
        const int LIFETICK_TRIGGER_INTERVAL_IN_ms = 10000;
        const string XML_TAG_Event = "Event";
        const string XML_TAG_Time = "Time";
        const string XML_TAG_EventText = "EventText";
        const string XMLCONVERT_TOSTRING_DATE_FORMAT = "yyyy-MM-ddTHH:mm:ss";
        private System.Threading.Timer _timer;

        public abstract MILEDEX.ViewLibrary.Enumerations.ExportProtocolEnum GetExportProtocol();
        public abstract void SendNewAdmission(MILEDEX.Data.Patient pat, MILEDEX.Data.PatientAdmission patAdm);
        public abstract void SendMDMeasurement(MILEDEX.Data.Patient pat, MILEDEX.Data.PatientAdmission patAdm, string analyte, string analyteUnit, string displayUnit, string catheterLocation, DateTime measurementTime, uint attempt, bool hidden, string vialID, int vialNr, string operatorIdentity, double theConcentration, MILEDEX.SeriesBase.SampleStatusCode measurementStatus, uint waterValue, uint offset, uint[] theSamples);
        public abstract void SendControlSample(string rackCode, string analyte, string analyteUnit, string displayUnit, DateTime controlSampleTime, string operatorIdentity, double concentration, uint waterLevel, uint offset, uint attempt, MILEDEX.SeriesBase.SampleStatusCode measurementStatus, uint[] points);
        public abstract void AppendEvent(StringWriterWithEncoding sWrt, MILEDEX.Data.Patient pat, DateTime eventTime, string eventText);
        public abstract void SendAllEvents(MILEDEX.Data.Patient pat, MILEDEX.Data.PatientAdmission patAdm, string totalText);
        public abstract void SendEvent(MILEDEX.Data.Patient pat, MILEDEX.Data.PatientAdmission patAdm, DateTime eventTime, string eventText);
        public abstract void SendEventDelete(MILEDEX.Data.Patient pat, MILEDEX.Data.PatientAdmission patAdm, DateTime eventTime, string eventText);
        public abstract void SendEventModify(MILEDEX.Data.Patient pat, MILEDEX.Data.PatientAdmission patAdm, DateTime eventTime, string eventTextOld, string eventTextNew);
        public abstract void SendTextToRemote(string totalMessage);
        public abstract void SendLifeTick();
        public abstract void SendAutoControlSample(string analyte, string analyteUnit, string displayUnit, DateTime controlSampleTime, string operatorIdentity, double concentration, uint waterLevel, uint offset, uint attempt, MILEDEX.SeriesBase.SampleStatusCode measurementStatus, uint[] points, CalibratorType theCalibratorType, MILEDEX.ViewLibrary.Enumerations.AutoControlResultEnum autoControlResult, string LotNumber);
        public abstract void SendCalibration(string analyte, string displayUnit, DateTime calibrationTime, string operatorIdentity, double calibrationFactor, bool valid, string linearityInterval, MILEDEX.ViewLibrary.Enumerations.CalibrationOutcome calibrationOutcome, string LotNumber);


        private string _remoteClient;
        private int _port;

        /// <summary>
        /// Runs on a thread-pool thread each time the timer fires, so SendLifeTick may run at the
        /// same time as sends made from other threads.
        /// </summary>
        void TimerSendLifeTick(Object state)
        {
            // Each observer is specific to a remote client
            // and sends its own type of life tick.

            SendLifeTick();
        }

        public string RemoteClient()
        {
            return _remoteClient;
        }
        public int Port()
        {
            return _port;
        }

        protected TcpDataDispatchCentral theSender = new TcpDataDispatchCentral();
        internal DataServerTcp(string remoteClient, int port)
        {
            _remoteClient = remoteClient;
            _port = port;

            // Run the life tick sender on its own to avoid
            // a lock.

            TimerCallback tickCallback = new TimerCallback(TimerSendLifeTick);
            // With a 1000 ms delay and a 10000 ms period, the first tick goes out one second after
            // construction and then every ten seconds until Close disposes the timer.
            _timer = new System.Threading.Timer(tickCallback, null, LIFETICK_TRIGGER_START_DELAY_IN_ms, LIFETICK_TRIGGER_INTERVAL_IN_ms);

        }
        protected override void DoSendText(string text)
        {
            theSender.SendText(text);
        }

        /// <summary>
        /// Disposes the timer before closing the sender, so the timer stops queuing life ticks.
        /// Nulling both fields makes repeated calls, such as the one from the finalizer, do
        /// nothing.
        /// </summary>
        public override void Close()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
            if (theSender != null)
            {
                theSender.Close();
                theSender = null;
            }
        }

        /// <summary>
        /// Appends one Event element containing a Time, formatted as yyyy-MM-ddTHH:mm:ss so that
        /// 14:05:09 is written with no fraction or zone, and the event text, which the writer
        /// escapes. No document start is written, so repeated calls add sibling Event fragments to
        /// the same StringWriter.
        /// </summary>
        public void AppendEventXML(StringWriterWithEncoding sWrt, Patient pat, DateTime eventTime, string eventText)
        {
            XmlTextWriter aXmlTextWriter = new XmlTextWriter(sWrt);

            aXmlTextWriter.WriteStartElement(XML_TAG_Event);
            aXmlTextWriter.WriteElementString(XML_TAG_Time, XmlConvert.ToString(eventTime, XMLCONVERT_TOSTRING_DATE_FORMAT));
            aXmlTextWriter.WriteElementString(XML_TAG_EventText, eventText);
            aXmlTextWriter.WriteEndElement();
        }
        /// <summary>
        /// Does nothing unless a subclass overrides it.
        /// </summary>
        public virtual void SendMDDocument(XmlDocument xmlDoc)
        {
        }
    }
}
