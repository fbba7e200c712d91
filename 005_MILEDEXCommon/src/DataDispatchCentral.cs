using System;
using System.Collections;
using System.Threading;
using System.Xml.Serialization;

namespace MILEDEX.Common
{
	/// <summary>
	/// Common DataDispatchCentral
	/// Contains functionality that is shared between CF connection manager and CDE velocimeter
	/// manager
	/// </summary>
	public abstract class DataDispatchCentral
	{
		#region Common constants
		/// <summary>
		/// Declares utf-16, which matches only text sent with the Unicode encoding.
		/// </summary>
		public const string XML_HEADER = @"<?xml version=""1.0"" encoding=""utf-16""?>";
		protected const int FAILED_CONNECT_SLEEP_INTERVAL =			20000; // Wait 20 seconds after a failed attempt to connect to repeat procedure
		protected const int FAILED_SEND_SLEEP_INTERVAL = 1000; // Wait 1 second after a failed attempt to connect to repeat the send procedure
		protected const int NO_OF_FAILED_SENDS_BEFORE_QUITTING = 5; //Retry 5 times (after the first attempt) before giving up on a package
		#endregion //Common constants

		#region Common vars
		protected DispatchCentral theDispatchCentral;
		#endregion //Common vars

		#region Common functions

		protected void DoClose()
		{
			if (theDispatchCentral != null)
			{
                theDispatchCentral.Stop();
				// Cleared so later Close calls and the finalizer do nothing; SendText then
				// silently drops text.
				theDispatchCentral = null;
			}
		}//Close
		~DataDispatchCentral()
		{
			DoClose ();
		} //~DataDispatchCentral
		public void Close()
		{
			DoClose ();
		} //Close

		public void SendText(string text)
		{
			if (theDispatchCentral != null)
				theDispatchCentral.SendDataPackage(text);
		} //SendText

		public void SendText_ASCII(string text)
		{
			if (theDispatchCentral != null)
				theDispatchCentral.SendDataPackage_ASCII(text);
		} //SendText_ASCII

		public void SendText_UTF8(string text)
		{
			if (theDispatchCentral != null)
				theDispatchCentral.SendDataPackage_UTF8(text);
		} //SendText_UTF8

		#endregion //common functions

		#region Common classes
		protected abstract class DispatchCentral                                                         
		{
			const int SECONDS_TO_TO_WAIT_WHEN_CLOSING = 5; // Maximum number of seconds to wait when trying to close

			bool _aborted = false;
			protected string ConnectionMessage;
			protected bool _hasEndedRunLoop = false;

			protected class DataPackage
			{
				public enum TextEncodingEnum { teUnicode, teUTF8, teAscii}

				public string DataToSend;
				public TextEncodingEnum TextEncoding;

				public DataPackage(string text, TextEncodingEnum textEncoding)
				{
					TextEncoding = textEncoding;
					DataToSend = text;
				} //DataPackage
			} //DataPackage
			
			#region Abstract functions
            protected abstract void DoClose();
            protected abstract bool DoSendData(DataPackage dp);
            protected abstract bool Connect();
			#endregion //Abstract functions

			#region Accept for checking state of memory
			public DispatchCentral(string aConnectionMessage)
			{
				ConnectionMessage = aConnectionMessage;
			} //DispatchCenral

			~DispatchCentral()
			{
				DoClose();
			}

			protected bool Aborted
			{
				get
				{
					return _aborted;
				}
				set
				{
					_aborted = value;
					try
					{
						// Wakes Run from WaitOne so it sees the flag; a failure to signal is
						// ignored so the flag is still set.
						_SyncGuard.Set();
					}
					catch
					{
					}
				}
			}
			#endregion //Handling of memory clearing

			public void Stop()
			{
				Aborted = true;
				// Wait until the run loop has ended
				DateTime beginTime = DateTime.Now;
				// Waits at most 5 seconds and returns even if Run has not ended; if Run was never
				// started it always waits the full time.
				while (!_hasEndedRunLoop && DateTime.Now < beginTime.AddSeconds(SECONDS_TO_TO_WAIT_WHEN_CLOSING))
				{
					System.Threading.Thread.Sleep(100);
				}

			} //Stop

			public void SendDataPackage(string text)
			{
				SendDataPackage(text,  DataPackage.TextEncodingEnum.teUnicode);
			} //SendDataPackage

			public void SendDataPackage_ASCII(string text)
			{
				SendDataPackage(text,  DataPackage.TextEncodingEnum.teAscii);
			} //SendDataPackage_ASCII

			public void SendDataPackage_UTF8(string text)
			{
				SendDataPackage(text,  DataPackage.TextEncodingEnum.teUTF8);
			} //SendDataPackage_UTF8

			protected void SendDataPackage(string text,  DataPackage.TextEncodingEnum textEncoding)
			{
				if (_aborted) return;
				DataPackage dp = new DataPackage(text, textEncoding);

				lock(this)
				{
					theQueue.Enqueue(dp);
					// Throw away old, unsent, messages
					while (theQueue.Count > MAX_QUEUE_LENGTH)
					{
						theQueue.Dequeue();
					}
				}
				_SyncGuard.Set();
			} //SendDataPackage

			const int MAX_QUEUE_LENGTH = 20;
			Queue theQueue = new Queue();

			/// <summary>
			/// Starts signalled so the first pass of Run connects at once; several Sets before a
			/// wait collapse into one wake, which is enough because each wake drains the whole
			/// queue.
			/// </summary>
			AutoResetEvent _SyncGuard = new AutoResetEvent(true);

			public void Run(object state)
			{
				while(!_aborted)
				{
					_SyncGuard.WaitOne();
					
					// After a failed connect and the 20-second pause the loop signals itself
					// while packages are queued, so the connect is retried without waiting for
					// a new package.
					if (!Connect())
					{
						System.Threading.Thread.Sleep(FAILED_CONNECT_SLEEP_INTERVAL);
						if (theQueue.Count > 0) _SyncGuard.Set();
						continue;
					}

					while (true)
					{
						DataPackage dpToSend = null;
						// The lock covers only the dequeue; sending runs outside it so producers
						// are not blocked during retries.
						lock(this)
						{
							if (theQueue.Count == 0)
							{
								break;
							}
							else
							{
								dpToSend = (DataPackage) theQueue.Dequeue();
							}
						}
						if (dpToSend != null)
						{
							// The first send plus up to NO_OF_FAILED_SENDS_BEFORE_QUITTING
							// retries: at most 6 attempts and 5 one-second pauses, each followed
							// by a reconnect; after that the package is dropped. Connect's result
							// is ignored and the next send decides.
							for (int i = NO_OF_FAILED_SENDS_BEFORE_QUITTING;
								 !DoSendData(dpToSend)	&& (i > 0 && !_aborted);
								i --
							)
							{
								System.Threading.Thread.Sleep (FAILED_SEND_SLEEP_INTERVAL);
								Connect();
							}
						}
					} //while items in queue

		
				}//  while (!_aborted)
				// Set before DoClose, so Stop can return while DoClose is still running.
				_hasEndedRunLoop = true;
				DoClose();
			} //Run
		} //DispatchCentral 
		#endregion //CommonClasses
	
	} //DataDispatchCentral

} //MILEDEX.Common
