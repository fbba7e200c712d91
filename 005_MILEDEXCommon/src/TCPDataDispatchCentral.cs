/*
 * Sends text to one remote TCP host over a single outgoing connection and reconnects when the host
 * or port changes or a send fails. TcpDataDispatchCentral keeps every instance in a static list so
 * that CloseAll can reach them. SetRemoteHost creates the inner TcpDispatchCentral once and queues
 * its Run on a pool thread. Changing RemoteHost or Port only raises a flag: Connect sees the flag
 * and opens the new connection, and DoSendData refuses to send while it is set. Errors during
 * connect or send are caught, raise the flag again and come back as false.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace MILEDEX.Common
{
	/// <summary>
	///  This class should stay as it is, since the dispatching
	///  criteria may differ between different applications
	///  and even embedding devices...
	/// </summary>
	public class TcpDataDispatchCentral : DataDispatchCentral
	{
		
		/// <summary>
		/// Registers the instance so that CloseAll can find it.
		/// </summary>
		public TcpDataDispatchCentral ()
		{
			lock (allTcpDataDispatchCentrals)
			{
				allTcpDataDispatchCentrals.Add (this);
			}
		} 
		
		~TcpDataDispatchCentral ()
		{
			lock (allTcpDataDispatchCentrals)
			{
				allTcpDataDispatchCentrals.Remove (this);
			}
		}
		
		
		/// <summary>
		/// Shared by all instances; when true, successful and failed connection attempts are
		/// written to the service log.
		/// </summary>
		public static bool NetworkLogConnectionErrors
		{
			get
			{
				return _NetworkLogConnectionErrors; 
			}
			set
			{
				_NetworkLogConnectionErrors = value;
			}
		}
		
		static bool _NetworkLogConnectionErrors = false;
		
		static ArrayList allTcpDataDispatchCentrals = 	new ArrayList ();
		
		/// <param name="remoteHost">Setzt den Remote Host. Wird der Wert NULL übergeben, so wird CLOSE ausgeführt</param>
		public void SetRemoteHost (string remoteHost, int port, string connectionMessage)
		{
			
			// Empty text is treated like null.
			if (remoteHost == null || remoteHost.Length == 0)
			{
				DoClose ();
			}
			else
			{
				// The first call creates the connection object and starts its Run on a pool
				// thread. Later calls only change host and port, which flags the existing object
				// to reconnect.
				bool needsNewThread = (theDispatchCentral == null);
				if (theDispatchCentral == null)
				{
					theDispatchCentral = new TcpDispatchCentral(connectionMessage);
				}
				(theDispatchCentral as TcpDispatchCentral).RemoteHost = remoteHost;
				(theDispatchCentral as TcpDispatchCentral).Port = port;
				if (needsNewThread)
				{
					ThreadPool.QueueUserWorkItem(new WaitCallback(theDispatchCentral.Run));
				}
			}
		}
		
		/// <summary>
		/// A DNS failure returns an empty array here instead of throwing.
		/// </summary>
		public static string[] LocalAddresses()
		{
			try
			{
				IPAddress[] addresses = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
				string[] result = new string[addresses.Length];
				for (int i = addresses.Length - 1; i >= 0; i--)
				{
					result[i] = addresses[i].ToString (); 
				}
				return result;
			}
			catch
			{
				return new string[0];
			}
		}

		/// <summary>
		/// Holds the list lock while closing, so no instance can register or unregister in the
		/// meantime.
		/// </summary>
		public static void CloseAll()
		{
			lock (allTcpDataDispatchCentrals)
			{
				foreach (TcpDataDispatchCentral dispatchCentral in allTcpDataDispatchCentrals)
				{
					dispatchCentral.Close ();
				}
			}
		}



			

		
		
		
		
		protected class TcpDispatchCentral : DataDispatchCentral.DispatchCentral
		{
			public TcpDispatchCentral (string connectionMessage) : base(connectionMessage)
			{
			}
			
			/// <summary>
			/// Largest single write on the network stream, in bytes.
			/// </summary>
			const int SEND_BUFFER_SIZE = 1024;
			
			string _remoteHostUrl = "";
			
			/// <summary>
			/// Never null, because a null value is stored as empty. Setting it, even to the same
			/// value, forces a reconnect on the next Connect.
			/// </summary>
			public string RemoteHost
			{
				get
				{
					string res; 
					lock (this)
					{
						res = _remoteHostUrl; 
					}
					return res;
				}
				set
				{
					lock (this)
					{
						if (value == null)
						{
							_remoteHostUrl = "";
						}
						else
						{
							_remoteHostUrl = value;
						}
						_hostNeedsConnection = true;
					}
				}
				
			}
			
			private int _port;
			
			
			/// <summary>
			/// Setting it, even to the same value, forces a reconnect in the same way as
			/// RemoteHost.
			/// </summary>
			public int Port
			{
				get
				{
					int res; 
					lock (this)
					{
						res = _port;
					}
					return res;
				}
				set
				{
					lock (this)
					{
						_port = value;
						_hostNeedsConnection = true;
					}
				}
			}
			
			/// <summary>
			/// Set by RemoteHost, Port and any send or connect failure; cleared only by a
			/// successful connect.
			/// </summary>
			bool _hostNeedsConnection;
			
			NetworkStream networkStream;
			
			IPEndPoint fRemoteEndPoint;
			
			TcpClient fTcpClient;
			
			/// <summary>
			/// Resolves the host, closes any existing connection and opens a new one from the
			/// machine's first DNS address, then sends the connection message in UTF-16 before
			/// anything else. Text containing four dot-separated groups of one to three digits is
			/// parsed as an address, and other names take the first DNS result. After any failure
			/// it returns false with the old connection closed and a reconnect still pending.
			/// </summary>
			private bool SetRemoteHost () 
			{
				IPAddress ip = null;
				
				try
				{
					System.Text.RegularExpressions.Regex regEx = new System.Text.RegularExpressions.Regex(@"\d{1,3}(\.\d{1,3}){3}");
					if (regEx.IsMatch (RemoteHost))
					{
						ip = IPAddress.Parse (RemoteHost); 
					}
					else
					{
						IPHostEntry hostEntry = Dns.GetHostEntry (RemoteHost);
						ip = hostEntry.AddressList[0];
					}
					
					if (ip != null)
					{
						IPEndPoint tmpRemoteEP = new IPEndPoint(ip, Port);
						DoClose ();
						IPAddress localHost = Dns.GetHostEntry (Dns.GetHostName()).AddressList[0];
						// Local port 0 lets the system pick a free port, so a listener on the same
						// port number on this machine (the command tunnel's) does not block the bind.
						IPEndPoint localEndPoint = new IPEndPoint(localHost, 0);
						fTcpClient = new TcpClient(localEndPoint);
						fTcpClient.NoDelay = true;
						fTcpClient.Connect(tmpRemoteEP);
						networkStream = fTcpClient.GetStream ();
						fRemoteEndPoint = tmpRemoteEP;
						if (ConnectionMessage != null && ConnectionMessage.Length > 0)
						{
							byte[] dataBytes = System.Text.Encoding.Unicode.GetBytes(ConnectionMessage);
							networkStream.Write(dataBytes, 0, dataBytes.Length);
						}
						_hostNeedsConnection = false;
						if (TcpDataDispatchCentral.NetworkLogConnectionErrors)
						{
							LogMaster.AppendServiceLogNow(string.Format ("Network: Successful connection to {0}:{1}", ip, Port));
						}

						return true;
					}
					else
					{
						throw new ApplicationException();
					}
				}
				catch (Exception)
				{
					if (TcpDataDispatchCentral.NetworkLogConnectionErrors)
					{
						LogMaster.AppendServiceLogNow(string.Format ("Network: Unable to connect to / Disconnected from {0}:{1}", ip, Port));
					}
					DoClose ();
					fRemoteEndPoint = null;
					_hostNeedsConnection = true; 
				}
				return false;
			}
		
			
			protected override void DoClose ()
			{
				if (networkStream != null)
				{
					networkStream.Close (); 
					networkStream = null;
				}
				if (fTcpClient != null)
				{
					fTcpClient.Close (); 
					fTcpClient = null;
				}
			}
	
			/// <summary>
			/// Reconnects only when flagged; otherwise it returns true without checking whether the
			/// socket is still alive.
			/// </summary>
			protected override bool Connect ()
			{
				if (_hostNeedsConnection)
				{
					return SetRemoteHost ();
				}
				else
				{
					return true;
				}
			}
			
			/// <summary>
			/// Writes in 1024-byte pieces. For 2500 bytes the loop runs for indexes 0 to 2 and
			/// writes 1024, 1024 and then 2500 % 1024 = 452 bytes. An exact multiple such as 2048
			/// ends with a zero-length write.
			/// </summary>
			protected override bool DoSendData (DispatchCentral.DataPackage dp)
			{
				try
				{
					if (!_hostNeedsConnection)
					{
						if (networkStream != null && networkStream.CanWrite)
						{
							byte[] dataBytes = null; 
							switch (dp.TextEncoding)
							{
								case DataDispatchCentral.DispatchCentral.DataPackage.TextEncodingEnum.teUnicode:
									dataBytes = System.Text.Encoding.Unicode.GetBytes(dp.DataToSend);
									break;

								case DataDispatchCentral.DispatchCentral.DataPackage.TextEncodingEnum.teUTF8:
									dataBytes = System.Text.Encoding.UTF8.GetBytes(dp.DataToSend);
									break;
								case DataDispatchCentral.DispatchCentral.DataPackage.TextEncodingEnum.teAscii:
									dataBytes = System.Text.Encoding.ASCII.GetBytes(dp.DataToSend);
									break;
							}
							for (int i = 0; i <= dataBytes.Length / SEND_BUFFER_SIZE; i++)
							{
								if ( i * SEND_BUFFER_SIZE > dataBytes.Length - SEND_BUFFER_SIZE)
								{
									networkStream.Write(dataBytes, i * SEND_BUFFER_SIZE, dataBytes.Length % SEND_BUFFER_SIZE);
								}
								else
								{
									networkStream.Write(dataBytes, i * SEND_BUFFER_SIZE, SEND_BUFFER_SIZE);
								}
							}
							return true;
						}
						else
						{
							// A stream that cannot be written is dropped, a reconnect is flagged,
							// and the package counts as not sent.
							networkStream = null;
							fTcpClient.Close ();
							fTcpClient = null;
							_hostNeedsConnection = true;
						}
					}
				}
				catch 
				{
					// Any write error only flags a reconnect; the package is reported as not sent
					// and the exception is not rethrown.
					_hostNeedsConnection = true;
				}
				return false;
			}
		}
	} 

}
