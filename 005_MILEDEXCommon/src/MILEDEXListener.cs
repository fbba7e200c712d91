/*
 * Accepts TCP connections on one or more address and port pairs and passes the received bytes,
 * decoded as UTF-16, to OnData subscribers together with the remote endpoint and the listening
 * port. Start queues a Listener whose MainLoop runs on the thread pool and checks for pending
 * connections once a second; each accepted socket gets a ClientHandler, also on the thread pool,
 * that polls every 100 ms. A new connection from the same remote endpoint as an existing client
 * stops the older handler. Stop only sets flags: loops notice them on their next pass and then
 * remove themselves from the shared lists through the ended callbacks.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace MILEDEX.Common
{
	/// <summary>
	/// C# listener
	/// Listens for Tcp message and triggeres the OnData event
	/// </summary>
	public class MILEDEXListener 
	{
		#region Private vars
		// Size of the buffer used for each receive call
		const int  BUFFER_SIZE = (1024);
		#endregion //private vars

		#region Public events
		// Event in which the listener reports async when it receive data
		private OnDataDelegate onDataHandlers;
		/// <summary>
		/// Synchronized accessors lock on this instance while changing the handler list;
		/// Listener.DoHandleData reads onDataHandlers directly to raise the event.
		/// </summary>
		public event OnDataDelegate OnData
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { onDataHandlers += value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { onDataHandlers -= value;}
		}
	#endregion // Public events


		public MILEDEXListener()
		{
		}

		/// <summary>
		/// The finalizer only flags the listeners and their clients to abort; it does not wait for
		/// their loops to end.
		/// </summary>
		~MILEDEXListener()
		{
			Stop();
		}


		# region handling client
		/// <summary>
		/// Reads one accepted socket until the peer closes it, Stop is called or a socket error
		/// occurs, then reports its end through OnClientEnded.
		/// </summary>
		private class ClientHandler
		{
			// the client soccket
			private System.Net.Sockets.Socket client;

			// the port the client should relate to
			int ReferencePort;

			private bool _aborted = false;

			public OnDataDelegate OnData;
			public OnClientEndedDelegate OnClientEnded;
			//ctor

			public ClientHandler(System.Net.Sockets.Socket aClient, int aReferencePort)
			{
				ReferencePort = aReferencePort;
				client = aClient;
			} //ClientHandler

			/// <summary>
			/// Two sockets count as the same client when their remote endpoints match in both
			/// address and port; a null socket never matches.
			/// </summary>
			public bool HandlesClient(Socket aClient)
			{
				if (aClient == null) return false;
				System.Net.IPEndPoint anRemoteEP = aClient.RemoteEndPoint as System.Net.IPEndPoint;
				System.Net.IPEndPoint _remoteEP = client.RemoteEndPoint as System.Net.IPEndPoint;
				return anRemoteEP.Equals(_remoteEP);
			}

			// stop listening for clients
			public void Stop()
			{
				// Only sets the flag; DoListen checks it once per pass, so the handler ends after
				// the current drain and at most one 100 ms sleep.
				_aborted = true;
			} //Stop

			private void SendPart(string s, IPEndPoint remoteEP)
			{
				// OnData is invoked without a null check; MainLoop always attaches DoHandleData
				// before it queues DoListen.
				OnData(s, remoteEP, ReferencePort);
			}

			public void DoListen(object o)
			{
				try
				{
					System.Net.IPEndPoint aRemoteEP = client.RemoteEndPoint as System.Net.IPEndPoint;
					byte[] byteBuffer = new byte[BUFFER_SIZE];
					// The decoder keeps a trailing odd byte until the next read completes it
					System.Text.Decoder decoder = System.Text.Encoding.Unicode.GetDecoder();
					char[] charBuffer = new char[BUFFER_SIZE];
					// Receive all data
					try
					{
						while (client.Connected && !_aborted)
						{
							int iRx;
							string dataBuffer;
							System.Text.StringBuilder sb = new System.Text.StringBuilder();
							if (client.Available > 0)
							{
								// Drains every byte available right now, at most BUFFER_SIZE per
								// Receive; for example 2500 available bytes are read as 1024, 1024
								// and 452, and the 452 give 226 characters. Up to 1024 bytes plus
								// one carried byte decode to at most 513 characters, so charBuffer
								// never overflows.
								while ((iRx = client.Available) > 0)
								{
									if (iRx > BUFFER_SIZE) iRx = BUFFER_SIZE;
									iRx = client.Receive(byteBuffer, iRx, System.Net.Sockets.SocketFlags.None);
									int iChars = decoder.GetChars(byteBuffer, 0, iRx, charBuffer, 0);
									sb.Append(charBuffer, 0, iChars);
								}
								dataBuffer = sb.ToString();
								// One event per drain: TCP keeps no message boundaries, so one
								// event may hold part of a message or several messages.
								if (dataBuffer.Length > 0) SendPart(dataBuffer, aRemoteEP);
							}
							else if (client.Poll(0, System.Net.Sockets.SelectMode.SelectRead) && client.Available == 0)
							{
								// readable with nothing to read: the peer closed the connection
								break;
							}
							System.Threading.Thread.Sleep(100);
						}
					}
					catch (System.Net.Sockets.SocketException)
					{
					}
					finally
					{
						// The socket is closed on every exit from the loop, including a
						// SocketException, which is swallowed here.
						client.Close();
					}
				}
				finally
				{
					// Runs even on other exceptions, so the handler is always removed from
					// activeClients.
					if (OnClientEnded != null) OnClientEnded(this);
				}
			}

		}//ClientHandler

		#endregion //handling client

		#region handling listener
		private class Listener
		{
			private const int LOOKING_FOR_CLIENTS_SLEEP_INTERVAL = 1000; // msec
			/// <summary>
			/// Set by MILEDEXListener.Stop; Start reads it to tell a listener that is shutting down
			/// from an active one.
			/// </summary>
			public bool aborted = false;
			public System.Net.IPAddress _address;
			public int _port;
			public MILEDEXListener theMILEDEXListener;
			public OnListenerEndedDelegate OnListenerEnded;
			ArrayList activeClients = new ArrayList();

			public Listener(MILEDEXListener father, System.Net.IPAddress anAddress, int aPort)
			{
				theMILEDEXListener = father;
				_address = anAddress;
				_port = aPort;
			} //Listener

			protected void DoClientEnded(ClientHandler aClient)
			{
				lock (activeClients)
				{
					activeClients.Remove(aClient);
				}
			}
			/// <summary>
			/// Stop 
			/// stops all the active clients
			/// </summary>
			public void Stop()
			{
				// Only stops the clients; the caller sets aborted afterwards to end MainLoop.
				lock (activeClients)
				{
					foreach (ClientHandler aClient in activeClients)
						aClient.Stop();
				};
			} //Stop

			internal void DoHandleData(string s, IPEndPoint remoteEP, int referencePort)
			{
				if (theMILEDEXListener.onDataHandlers != null)
					theMILEDEXListener.onDataHandlers(s, remoteEP, referencePort);
			}


			public void MainLoop(object o)
			{
				System.Net.Sockets.TcpListener aListener = new System.Net.Sockets.TcpListener(_address, _port);
				try
				{
					// main listening loop
					try
					{
						aListener.Start();
						while (!aborted)
						{
							// Pending is polled instead of blocking in AcceptSocket so the loop
							// can notice aborted within about one second.
							if (aListener.Pending())
							{
								Socket aClientSocket = aListener.AcceptSocket();

								// close client soccket with same remote endpoint
								lock (activeClients)
								{
									// Older handlers are only flagged here; they remove themselves
									// later through DoClientEnded, which must take this same lock,
									// so the list is not changed during this foreach.
									foreach (ClientHandler aClient in activeClients)
									{
										if (aClient.HandlesClient(aClientSocket))
										{
											aClient.Stop();
										}
									}
								}
								
								// create and add new client
								ClientHandler aClientHandler = new ClientHandler(aClientSocket, _port);
								// Both callbacks are attached before the work item is queued, so
								// no data or end event can arrive without a handler.
								aClientHandler.OnData += new OnDataDelegate(DoHandleData);
								aClientHandler.OnClientEnded += new OnClientEndedDelegate(DoClientEnded);

								lock (activeClients)
								{
									activeClients.Add(aClientHandler);
								}

								System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(aClientHandler.DoListen));
							}
							else
							{
								System.Threading.Thread.Sleep(LOOKING_FOR_CLIENTS_SLEEP_INTERVAL);
							}
						} //while
					}
					catch (System.Net.Sockets.SocketException e)
					{
						// A socket error, such as the port already being in use, is reported to
						// OnData subscribers as text instead of being thrown.
						DoHandleData(string.Format("SocketException: {0}", e), (IPEndPoint)aListener.LocalEndpoint, _port);
					}
				}
				finally
				{
					aListener.Stop();
					// Removes this listener from theListeners, which is what lets a waiting Start
					// for the same address and port go ahead.
					if (OnListenerEnded != null) OnListenerEnded(this);
				}
			}
		}//Listener

 		#endregion //handling listener

		#region delegates
		private delegate void OnClientEndedDelegate(ClientHandler aClient);
		private delegate void OnListenerEndedDelegate(Listener aListener);
		#endregion //delegates

		private void DoListenerEnded(Listener aListener)
		{
			lock (theListeners)
			{
				theListeners.Remove(aListener);
			}
		} //DoListenerEnded

		/// <summary>
		/// Does nothing if an active listener already exists for the address and port; if only an
		/// aborting one exists, it blocks the caller until that listener has ended, then creates
		/// and queues a new one.
		/// </summary>
		public void Start(IPAddress anAddress, int aPort)
		{
			bool waitForOldConnectionToBreak = false;
			lock (theListeners)
			{
				foreach (Listener aListener in theListeners)
				{
					if (aListener._address.Equals(anAddress) && aListener._port.Equals(aPort))
					{
						if (aListener.aborted)
						{
							waitForOldConnectionToBreak = true;
						}
						else
						{
							return;
						}
					}
				}
			}
			if (waitForOldConnectionToBreak)
			{
				// check once every 1/2 second, that the old connect is closed
				for (; ; )
				{
					// Checks every 500 ms with no time limit; the wait ends only when the old
					// MainLoop's finally removes it from the list.
					System.Threading.Thread.Sleep(500);
					bool exists = false;
					lock (theListeners)
					{
						foreach (Listener aListener in theListeners)
						{
							if (aListener._address.Equals(anAddress) && aListener._port.Equals(aPort))
							{
								exists = true;
								break;
							}
						}
					}
					if (!exists) break;
				}
			}
			Listener aNewListener = new Listener(this, anAddress, aPort);
			aNewListener.OnListenerEnded = new OnListenerEndedDelegate(DoListenerEnded);
			lock (theListeners)
			{
				theListeners.Add(aNewListener);
			}
			System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(aNewListener.MainLoop));
		} //Start

		/// <summary>
		/// Stop all listening
		/// </summary>
		public void Stop()
		{
			lock(theListeners)
			{
				// Listeners stay in theListeners until their MainLoop ends and DoListenerEnded
				// removes them.
				for(int i = (theListeners.Count - 1); i >= 0; i --)
				{
					Listener aListener = theListeners[i] as Listener;
					aListener.Stop();
					aListener.aborted = true;
				}
				return;
			}
			
		} // Stop

		/// <summary>
		/// Stop all listening on the given port
		/// </summary>
		/// <param name="aPort"></param>
		public void Stop(IPAddress anAddress, int aPort)
		{
			lock(theListeners)
			{
				for(int i = (theListeners.Count - 1); i >= 0; i --)
				{
					Listener aListener = theListeners[i] as Listener;
					if (aListener._port.Equals(aPort) && aListener._address.Equals(anAddress))
					{
						aListener.Stop();
						aListener.aborted = true;
					}
				}
			}			
		} // Stop
		
		/// <summary>
		/// Shared between the caller's thread and each MainLoop; every access locks on the list
		/// itself.
		/// </summary>
		ArrayList theListeners = new ArrayList();

		public static string[] LocalAddresses()
		{
			// Returns the host's addresses in the order the DNS lookup gives them.
			IPAddress[] hipaddress		= Dns.GetHostEntry( Dns.GetHostName() ).AddressList;
			string[] result = new string[hipaddress.Length];
			for(int i = hipaddress.Length - 1; i >= 0; i --)
			{
				result[i] = hipaddress[i].ToString();
			}
			return result;
		} //LocalAddresses

		public static bool IsConnected()
		{
			try
			{
				string thishost	= Dns.GetHostName();
				IPHostEntry ihostentry	= Dns.GetHostByName(thishost);
				string pcip = ihostentry.AddressList[0].ToString();
				return pcip != IPAddress.Parse("127.0.0.1").ToString();
			}
			catch 
			{
				return false;
			}

		} //IsConnected



	}
}
