/*
 * Two-way command link over TCP. A listener receives text, a filter reassembles it into complete
 * XML documents, and each document is deserialized and raised through OnCommand with its item id.
 * Outgoing commands are serialized and sent to the remote host, which is either given to the
 * constructor or taken from the first peer that sends data.
 */
using System;
using System.Xml;
using System.Net;
using System.Text.RegularExpressions;
using System.Diagnostics;
using MILEDEX.Common;
using MILEDEX.Commands;

namespace MILEDEX.TcpTunnel {
	public class CommandTunnel {
		/// <summary>
		/// The same port is used for listening locally and as the remote port for sending.
		/// </summary>
		const int COMMAND_TUNNEL_SERVICE_PORT_NUMBER = 12345;

		private delegate void OnXmlDocumentDelegate(string xmlDoc);

		#region internal helper class
		private class XmlCommandFilter {
			const string XML_START_HEADER = "<?xml";
			const string XML_START_HEADER_REGULAR_EXPRESSION = @"(<\?xml)";

			public OnXmlDocumentDelegate OnXmlDocument;

			// Check if this is a complete xml document, if so pass the xmlDoc
			// on to the caller
			private bool CheckPart(string s) {
				// A whole-document parse serves as the completeness test: a parse failure returns
				// false and leaves the text buffered. After a successful parse, handler exceptions
				// are traced and swallowed and true is still returned, so a bad command is never
				// retried.
				if (s.Length > 0) {
					try {
						XmlDocument xmldoc = new XmlDocument();
						xmldoc.XmlResolver = null;
						xmldoc.LoadXml(s);
					} catch { return false; }
					try {
						OnXmlDocument(s);
					} catch (Exception ex) {
						Trace.TraceError("Command tunnel: failed to handle command document: " + ex);
					}
					return true;
				}
				return false;
			}

			string waitingLogParts = "";
			public void Input(string s) {
				// The capture group keeps each "<?xml" as its own element. For example, "A<?xml
				// B<?xml C" splits into A, <?xml, B, <?xml, C, so each header starts a new buffer
				// and the text after it is appended.
				string[] parts = Regex.Split(s, XML_START_HEADER_REGULAR_EXPRESSION);
				for (int i = 0; i < parts.Length; i++) {
					// A new header ends the previous buffer, which is checked once and then
					// dropped whether or not it parsed.
					if (parts[i].StartsWith(XML_START_HEADER)) {
						// Verify if was waiting
						CheckPart(waitingLogParts);
						// Start saving new header
						waitingLogParts = parts[i];
					} else {
						// Copy to waiting area
						waitingLogParts += parts[i];
					}
				}
				// Verify if last part was complete
				if (waitingLogParts.StartsWith(XML_START_HEADER)) {
					// A complete trailing document is dispatched at once; an incomplete one stays
					// buffered for the next Input.
					if (CheckPart(waitingLogParts))
						waitingLogParts = "";
				}
			}
		}
		#endregion

		#region Private class members

		private XmlCommandFilter theXmlCommandFilter;
		private string _remoteHost;
		private TcpDataDispatchCentral theSender = new TcpDataDispatchCentral();
		private MILEDEXListener theReciver = new MILEDEXListener();

		private void SetupRemoteHost(string aRemoteHost) {
			// An unchanged host skips reconfiguring the sender.
			if ((_remoteHost != null) && _remoteHost.Equals(aRemoteHost)){
				return;
			}
			_remoteHost = aRemoteHost;
			theSender.SetRemoteHost(_remoteHost, COMMAND_TUNNEL_SERVICE_PORT_NUMBER, "");
		}

		#endregion

		#region Public events

		public OnCommandDelegate OnCommand;

		public string RemoteHost {
			get {
				return _remoteHost;
			}
		}

		#endregion

		#region Public methods

		public CommandTunnel() {
			theXmlCommandFilter = new XmlCommandFilter();
			theXmlCommandFilter.OnXmlDocument = new OnXmlDocumentDelegate(
				theXmlCommandFilter_OnXmlDocument
				);

			// The listener is bound to the first local address returned by LocalAddresses.
			theReciver.Start(
				IPAddress.Parse(MILEDEXListener.LocalAddresses()[0]),
				COMMAND_TUNNEL_SERVICE_PORT_NUMBER);
			theReciver.OnData += new OnDataDelegate(theReciver_OnData);
		}
		
		public CommandTunnel(string remoteHost)
			: this() {
			SetupRemoteHost(remoteHost);
		}

		void theXmlCommandFilter_OnXmlDocument(string xmlDoc) {
			int itemId;
			Command aCommand = CommandFactory.DeSerialize(xmlDoc, out itemId);
			// A null OnCommand or a DeSerialize exception throws here, and CheckPart catches and
			// traces it.
			OnCommand(aCommand, itemId);
		}

		void theReciver_OnData(string s, IPEndPoint remoteEP, int referencePort) {
			// With no host configured, the first peer's address becomes the send target for all
			// later commands.
			if (string.IsNullOrEmpty(_remoteHost)) {
				SetupRemoteHost(remoteEP.Address.ToString());
			}
			theXmlCommandFilter.Input(s);
		}

		public void SendCommand(Command aCommand, int itemId) {
			theSender.SendText(
				CommandFactory.Serialize(aCommand, itemId));
		}

		public void Close() {
			theSender.Close();
			theReciver.Stop();
		}
		#endregion
	}
}
