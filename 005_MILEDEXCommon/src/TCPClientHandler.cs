/*
 * Accepts TCP connections on one address and port, turns the UTF-16 text each client sends into
 * XML documents, and lets the owner queue UTF-16 replies to a client's address. Start runs a
 * Listener accept loop on a pool thread. Each accepted socket gets a SingleClientHandler whose
 * polling loop runs on its own pool thread, feeds received text to an XmlExtractHandler and drains
 * a send queue. Parsed documents travel from XmlExtractHandler to SingleClientHandler, then to
 * Listener.DoHandleData, then to the subscribers of OnDataRequest. The Listener's list of active
 * clients is shared by the accept loop, the client threads and SendResponse, so every access to it
 * takes a lock on the list.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;

namespace MILEDEX.Common
{
	/// <summary>
	/// Receives a parsed document, or null when buffered text failed to parse or grew too long,
	/// together with the sender's endpoint and the listening port the connection arrived on.
	/// </summary>
	public delegate void OnDataRequestDelegate (XmlDocument xmlDoc, IPEndPoint remoteEP, int referencePort);
	
	
	public class TCPClientHandler
	{
		/// <summary>
		/// Size in bytes of each socket read and in chars of the decode buffer; UTF-16 never yields
		/// more chars than bytes read, so the char buffer cannot overflow.
		/// </summary>
		const int BUFFER_SIZE = 1024;
		/// <summary>
		/// Caps the reads in one polling pass so that a busy sender cannot keep the loop from
		/// parsing and sending replies.
		/// </summary>
		const int LOOP_LIMIT = 10;
		/// <summary>
		/// A client that sends nothing for this many seconds is closed; sending replies to it does
		/// not restart the count.
		/// </summary>
		const int CONNECTION_TIMEOUT_SECONDS = 60;
		
		/// <summary>
		/// Owns one accepted socket: it polls the socket, passes decoded text to its
		/// XmlExtractHandler and writes out queued replies until the client disconnects, is
		/// stopped, or stays silent for 60 seconds.
		/// </summary>
		class SingleClientHandler
		{
			/// <summary>
			/// Queued reply text; it is encoded as UTF-16 only when the loop sends it.
			/// </summary>
			protected class DataPackage
			{
				public string DataToSend;
				
				public DataPackage (string text)
				{
					DataToSend = text;
				}
			}

			/// <summary>
			/// Splits a stream of text into XML documents at each "&lt;?xml" declaration and holds
			/// an unfinished document across calls.
			/// </summary>
			class XmlExtractHandler
			{
				const string XML_START_HEADER = "<?xml";
				const string XML_START_HEADER_REGULAR_EXPRESSION = @"(<\?xml)";
				
				public delegate void OnXmlDocumentDelegate (XmlDocument xmlDoc);
				OnXmlDocumentDelegate _OnXmlDocument;
				
				/// <summary>
				/// Text since the last declaration that has not yet parsed; it persists between
				/// Input calls.
				/// </summary>
				string waitingLogParts = "";
				
				
				public XmlExtractHandler (OnXmlDocumentDelegate onXmlDocumentHandler)
				{
					_OnXmlDocument = onXmlDocumentHandler;
				}
				
				/// <summary>
				/// Parses with external resolution switched off and hands the document on. Empty
				/// text returns false without parsing, and an exception from either the parse or
				/// the handler also returns false.
				/// </summary>
				bool CheckPartAndSend (string s)
				{
					if (s.Length > 0)
					{
						try
						{
							XmlDocument xmlDoc = new XmlDocument();
							xmlDoc.XmlResolver = null;
							xmlDoc.LoadXml (s);
							_OnXmlDocument (xmlDoc);
							return true;
						}
						catch
						{
						}
					}
					return false;
				}
				
				/// <summary>
				/// The split pattern captures the declaration, so each "&lt;?xml" comes back as its
				/// own element: "x&lt;?xml a&lt;?xml b" gives "x", "&lt;?xml", " a", "&lt;?xml", "
				/// b". Each declaration closes the pending text, which is delivered if it parses or
				/// reported as null if it is non-empty and fails. The declaration then starts new
				/// pending text, and the pieces that follow are appended to it.
				/// </summary>
				public void Input(string aText)
				{
					string[] arrString = System.Text.RegularExpressions.Regex.Split(aText, XML_START_HEADER_REGULAR_EXPRESSION);
					for (int i = 0; i < arrString.Length; i++)
					{
						if (arrString[i].StartsWith (XML_START_HEADER))
						{
							if (!CheckPartAndSend (waitingLogParts) && waitingLogParts.Length > 0)
							{
								_OnXmlDocument (null);
							}
							waitingLogParts = arrString[i];
						}
						else
						{
							waitingLogParts += arrString[i];
						}
					}
					
					// A pending document that already parses is delivered now instead of waiting
					// for the next declaration; an incomplete one stays buffered for the next
					// call.
					if (waitingLogParts.StartsWith (XML_START_HEADER) && CheckPartAndSend (waitingLogParts))
					{
						waitingLogParts = "";
						return;
					}

					// Pending text longer than 10240 chars is discarded and reported as a null
					// document.
					const int MAX_WAITING_SIZE = 1024 * 10;
					if (waitingLogParts.Length > MAX_WAITING_SIZE)
					{
						waitingLogParts = "";
						_OnXmlDocument (null);
					}
					return;
				}
			}

			
			XmlExtractHandler theXmlExtractHandler;			
			Socket client;
			int ReferencePort;
			/// <summary>
			/// Set by Stop from another thread; the loop checks it about every 100 ms and then
			/// closes the socket.
			/// </summary>
			bool _aborted; 
			
			OnDataRequestDelegate OnData;
			OnClientEndedDelegate OnClientEnded;
		
			/// <summary>
			/// Runs on the client's loop thread; null documents from the extractor are passed on
			/// unchanged.
			/// </summary>
			void OnXmlDocumentHandler (XmlDocument xmlDoc)
			{
				IPEndPoint remoteEP = client.RemoteEndPoint as IPEndPoint;
				OnData (xmlDoc, remoteEP, ReferencePort);	
			}
			
		
			/// <summary>
			/// Compares only IP addresses, so every connection from the same host matches whatever
			/// its port; a null endpoint never matches.
			/// </summary>
			public bool HandlesRemoteEndPoint (IPEndPoint remoteEP)
			{
				return (remoteEP != null && remoteEP.Address.Equals ((client.RemoteEndPoint as IPEndPoint).Address));
			}
			
			/// <summary>
			/// SendResponse fills it from any thread and the loop thread drains it, both under a
			/// lock on the queue itself.
			/// </summary>
			System.Collections.Queue sendQueue = new System.Collections.Queue ();
			
			
			
			public SingleClientHandler(Socket aClient, int aReferencePort, OnDataRequestDelegate OnDataHandler, OnClientEndedDelegate OnClientEndedHandler)
			{
				ReferencePort = aReferencePort;
				client = aClient;
				OnData = OnDataHandler;
				OnClientEnded = OnClientEndedHandler;
				theXmlExtractHandler = new XmlExtractHandler (new XmlExtractHandler.OnXmlDocumentDelegate(this.OnXmlDocumentHandler));
			}

			
			public void Stop()
			{
				_aborted = true;
			}
			
			
			public void SendResponse (string response)
			{
				lock (sendQueue)
				{
					sendQueue.Enqueue (new DataPackage (response));
				}
			}
			
			
			
			/// <summary>
			/// Polls instead of blocking: each pass reads what is available, feeds it to the
			/// extractor, sends queued replies, then sleeps. The socket is closed in a finally, and
			/// OnClientEnded runs in the outer finally, so the Listener drops this handler from its
			/// list. A SocketException ends the loop quietly.
			/// </summary>
			public void DoListenAndRespondLoop(object o)
			{
				try
				{
					EndPoint remoteEndPoint = client.RemoteEndPoint;
					byte[] buffer = new byte[BUFFER_SIZE];
					System.Text.Decoder decoder = System.Text.Encoding.Unicode.GetDecoder();
					char[] chars = new char[BUFFER_SIZE];
					
					try
					{
						DateTime timeStamp = DateTime.Now;
						while (client.Connected && !_aborted && timeStamp.AddSeconds (TCPClientHandler.CONNECTION_TIMEOUT_SECONDS) > DateTime.Now)
						{
							System.Text.StringBuilder StringData = new System.Text.StringBuilder ();
							int n;
							int loopCounter = LOOP_LIMIT; 
							if (client.Available > 0)
							{
								// Next timeout from now
								timeStamp = DateTime.Now;
								// Reads at most 10 × 1024 bytes per pass. A byte left over from an
								// odd read size is kept by the decoder for the next read.
								while (loopCounter > 0 && (n = client.Available) > 0)
								{
									if (n > BUFFER_SIZE)
									{
										n = BUFFER_SIZE;
									}
									client.Receive(buffer, n, SocketFlags.None);
									int charCount = decoder.GetChars(buffer, 0, n, chars, 0);
									StringData.Append(chars, 0, charCount);
									loopCounter--;
								}
								// Parsing happens once per pass on the text from all of that
								// pass's reads; a document split across passes is joined in the
								// extractor's pending buffer.
								theXmlExtractHandler.Input (StringData.ToString());
							}
							
							// Replies go out whole and in queue order; if the connection drops
							// during the drain, the rest stay queued.
							if (client.Connected && sendQueue.Count > 0)
							{
								lock (sendQueue)
								{
									while (client.Connected && sendQueue.Count > 0)
									{
										DataPackage sendDataPackage = sendQueue.Dequeue () as DataPackage;
										client.Send(System.Text.Encoding.Unicode.GetBytes (sendDataPackage.DataToSend));
									}
								}
							}
							
							// Limits polling to about ten passes a second; incoming data waits in
							// the socket buffer in the meantime.
							Thread.Sleep (100);
						}					
					}
					finally
					{
						client.Close();
					}				
				}
				catch (SocketException)
				{
				}
				finally
				{
					if (OnClientEnded != null)
					{
						OnClientEnded(this);
					}				
				}
			}
		}
		
		

		

		
		
		/// <summary>
		/// Accepts connections on one address and port and keeps the handlers of connected clients
		/// so that replies can be routed by address.
		/// </summary>
		class Listener
		{
			/// <summary>
			/// Idle poll interval in ms; the accept loop can take about this long to notice Stop.
			/// </summary>
			const int LOOKING_FOR_CLIENTS_SLEEP_INTERVAL = 1000;
			bool aborted;
			public IPAddress _address;
			public int _port;
			public TCPClientHandler theTCPClientHandler;
			System.Collections.ArrayList activeClients = new System.Collections.ArrayList ();
			
			
			public Listener(IPAddress anAddress, int aPort, TCPClientHandler parent)
			{
				theTCPClientHandler = parent;
				_address = anAddress;								
				_port = aPort;								
			}
			
			/// <summary>
			/// Called from a client's loop thread as that client ends.
			/// </summary>
			protected void DoClientEnded (SingleClientHandler aClient)
			{
				lock (activeClients)
				{
					activeClients.Remove (aClient);
				}
			}
			

			/// <summary>
			/// Forwards to the owner's current subscribers, if any. It runs on the sending client's
			/// thread, so subscribers can be called from several client threads at once.
			/// </summary>
			internal void DoHandleData (XmlDocument xmlDoc, IPEndPoint remoteEP, int referencePort)
			{
				if (theTCPClientHandler.onDataRequestHandlers != null)
				{
					theTCPClientHandler.onDataRequestHandlers (xmlDoc, remoteEP, referencePort);
				}
			}
			
			
			/// <summary>
			/// Queues the reply on every handler whose address matches, so a host with several open
			/// connections receives it on each one.
			/// </summary>
			public void SendResponse (IPEndPoint remoteEP, string response)
			{
				lock (activeClients)
				{
					foreach (SingleClientHandler singleClientHandler in activeClients)
					{
						if (singleClientHandler.HandlesRemoteEndPoint (remoteEP))
						{
							singleClientHandler.SendResponse (response);
						}
					}
				}
			}
			
			/// <summary>
			/// Runs on a pool thread until Stop. The TcpListener is stopped in finally, and a
			/// SocketException, such as one from a port already in use, just ends the loop.
			/// </summary>
			public void MainListenerLoop (object o)
			{
				System.Net.Sockets.TcpListener tcpListener = new System.Net.Sockets.TcpListener (_address, _port);
				try
				{
					tcpListener.Start ();
					while (!aborted)
					{
						if (tcpListener.Pending())
						{
							Socket aClient = tcpListener.AcceptSocket();
							
							//  Stoppe alle verbindungen vom selben partner
							lock (activeClients)
							{
								foreach (SingleClientHandler singleClientHandler in activeClients)
								{
									// The match is by address only, so every older connection from
									// the same host is told to stop and closes on its next poll.
									if (singleClientHandler.HandlesRemoteEndPoint ((aClient.RemoteEndPoint as IPEndPoint)))
									{
										singleClientHandler.Stop ();
									}
								}
							}
							
							// Passes the listening port as the reference port that the data
							// handler later receives.
							SingleClientHandler sch = new SingleClientHandler(aClient, _port, new OnDataRequestDelegate(DoHandleData), new OnClientEndedDelegate(DoClientEnded));
							lock (activeClients)
							{
								activeClients.Add (sch);
							}
							ThreadPool.QueueUserWorkItem(new WaitCallback(sch.DoListenAndRespondLoop));
						}
						else
						{
							Thread.Sleep (LOOKING_FOR_CLIENTS_SLEEP_INTERVAL);
						}
					}
				}
				catch (SocketException)
				{
				}
				finally
				{
					tcpListener.Stop ();
				}
			}

			/// <summary>
			/// Only sets flags; the accept loop and each client loop notice them on their next
			/// poll.
			/// </summary>
			public void Stop()
			{
				aborted = true;
				lock (activeClients)
				{
					foreach (SingleClientHandler singleClientHandler in activeClients)
					{
						singleClientHandler.Stop ();
					}
				}
			}
			
			
		}
		
		/// <summary>
		/// Lets a client handler report its own end to the Listener.
		/// </summary>
		delegate void OnClientEndedDelegate(SingleClientHandler aClient);

		// Hier folgen die eigentlichen Instanzvariablen und Property und Methoden
		Listener theListener;
		
		/// <summary>
		/// Invocation list behind OnDataRequest, read by Listener.DoHandleData on client threads.
		/// </summary>
		OnDataRequestDelegate onDataRequestHandlers;

		/// <summary>
		/// Add and remove are synchronized on this instance, so concurrent subscriptions do not
		/// lose handlers.
		/// </summary>
		public event OnDataRequestDelegate OnDataRequest
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				onDataRequestHandlers = (OnDataRequestDelegate)System.Delegate.Combine(onDataRequestHandlers, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				onDataRequestHandlers = (OnDataRequestDelegate)System.Delegate.Remove(onDataRequestHandlers, value);
			}
		}

		
		/// <summary>
		/// Does nothing before Start or after Stop. Otherwise the text goes to every connection
		/// from the endpoint's address and is sent on that connection's next poll.
		/// </summary>
		public void SendResponse (IPEndPoint remoteEP, string response)
		{
			if (theListener != null)
			{
				theListener.SendResponse (remoteEP, response);
			}
		}
		
		public TCPClientHandler()
		{
		}
		
		/// <summary>
		/// The finalizer stops the listener so that its pool-thread loops can end.
		/// </summary>
		~TCPClientHandler()
		{
			Stop();
		} 
		
		/// <summary>
		/// A repeat call with the same address and port keeps the running listener; a different
		/// pair creates and starts a new one.
		/// </summary>
		public void Start(IPAddress  anAddress, int aPort)
		{
			if (theListener == null || !theListener._address.Equals (anAddress) || !theListener._port.Equals (aPort))
			{
				theListener = new Listener(anAddress, aPort, this);
				ThreadPool.QueueUserWorkItem(new WaitCallback(theListener.MainListenerLoop));
			}
		}
	
		/// <summary>
		/// Clearing the listener makes later SendResponse calls do nothing, and Start can then
		/// create a fresh listener.
		/// </summary>
		public void Stop()
		{
			if (theListener != null)
			{
				theListener.Stop ();
				theListener = null;
			}
		}
		
		/// <summary>
		/// Returns the host's DNS addresses as strings, in the order DNS lists them; DNS failures
		/// are not caught here.
		/// </summary>
		public static string[] LocalAddresses()
		{
			IPAddress[] addresses = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
			string[] result = new string[addresses.Length];
			for (int i = addresses.Length - 1; i >= 0; i--)
			{
				result[i] = addresses[i].ToString (); 
			}
			return result;
		}
		
		public static bool IsConnected()
		{
			bool _isConnected;
			try 
			{
				string hostName = Dns.GetHostName();
				IPHostEntry host = Dns.GetHostByName(hostName);
				string localIP = host.AddressList[0].ToString();
				_isConnected = (localIP != IPAddress.Parse("127.0.0.1").ToString());
			}
			catch
			{
				_isConnected =  false;
			}
			return _isConnected;
		}


	}
}
