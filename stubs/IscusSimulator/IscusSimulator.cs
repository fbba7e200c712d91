// STAND-IN for the simulator PC that RemoteHWAdapter (020) commands through the CommandTunnel (013).
// It listens on TCP 12345 at the address given as its argument (default 127.0.0.1), runs each
// command it receives through the project's CoreAdapter (008) on the ISCUS stand-in (stubs/ISCUS),
// and sends the command back with its results to port 12345 of the address it came from.
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using MILEDEX.Common;
using MILEDEX.Commands;
using IscusAdapter;

namespace IscusSimulator
{
	class Program
	{
		const int COMMAND_TUNNEL_SERVICE_PORT_NUMBER = 12345;

		static CoreAdapter theAdapter = new CoreAdapter();
		static TcpDataDispatchCentral theSender = new TcpDataDispatchCentral();
		static string remoteHost;
		static string waitingText = "";

		static void Main(string[] args)
		{
			IPAddress address = IPAddress.Parse(args.Length > 0 ? args[0] : "127.0.0.1");
			MILEDEXListener theReceiver = new MILEDEXListener();
			theReceiver.OnData += OnData;
			theReceiver.Start(address, COMMAND_TUNNEL_SERVICE_PORT_NUMBER);
			Console.WriteLine("IscusSimulator listening on {0}:{1}", address, COMMAND_TUNNEL_SERVICE_PORT_NUMBER);
			Thread.Sleep(Timeout.Infinite);
		}

		//____________________________________________________________________________________________

		/// <summary>
		/// The stream carries whole XML documents back to back: each one that is complete is run
		/// and answered; an incomplete last one waits for the rest.
		/// </summary>
		static void OnData(string s, IPEndPoint remoteEP, int referencePort)
		{
			lock (theAdapter)
			{
				// A new connection is a new analyzer: answering it over the last one's connection would lose the answer.
				if (remoteHost != remoteEP.ToString())
				{
					remoteHost = remoteEP.ToString();
					theSender.SetRemoteHost(remoteEP.Address.ToString(), COMMAND_TUNNEL_SERVICE_PORT_NUMBER, "");
				}
				string[] parts = Regex.Split(waitingText + s, @"(?=<\?xml)");
				waitingText = "";
				foreach (string part in parts)
				{
					if (part.Length == 0) continue;
					try
					{
						int itemId;
						Command aCommand = CommandFactory.DeSerialize(part, out itemId);
						theAdapter.RunCommand(aCommand);
						theSender.SendText(CommandFactory.Serialize(aCommand, itemId));
					}
					catch (XmlException)
					{
						waitingText = part;
					}
					catch (Exception e)
					{
						Console.WriteLine("Command not run: {0}", e.Message);
					}
				}
			}
		}
	}
}
