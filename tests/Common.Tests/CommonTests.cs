using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MILEDEX.Common;
using Xunit;

namespace Common.Tests
{
	public class CommonTests
	{
		//________________________________________________________________________________
		/// <summary>
		/// A rack code decodes to the type, number and expiry month it was encoded from, also
		/// when typed as XXX-XXX-XXX in lower case.
		/// </summary>
		[Fact]
		public void RackCodeDecodesWhatItEncoded()
		{
			string code;
			DateTime actualExpireDate;
			RackCodeConverter.Encode(17, new DateTime(2030, 5, 20), 4242, out code, out actualExpireDate);
			uint rackType, uniqueNo;
			DateTime expireDate;
			RackCodeConverter.Decode((code.Substring(0, 3) + "-" + code.Substring(3, 3) + "-" + code.Substring(6)).ToLower(), out rackType, out uniqueNo, out expireDate);
			Assert.Equal(17u, rackType);
			Assert.Equal(4242u, uniqueNo);
			Assert.Equal(new DateTime(2030, 5, 1), expireDate);
			Assert.Equal(expireDate, actualExpireDate);
		}

		//________________________________________________________________________________
		/// <summary>
		/// A code with one character changed fails its checksum.
		/// </summary>
		[Fact]
		public void RackCodeWithWrongChecksumIsRefused()
		{
			string code;
			DateTime actualExpireDate;
			RackCodeConverter.Encode(17, new DateTime(2030, 5, 20), 4242, out code, out actualExpireDate);
			string badCode = code.Substring(0, 4) + (code[4] == '2' ? '3' : '2') + code.Substring(5);
			uint rackType, uniqueNo;
			DateTime expireDate;
			RackCodeException e = Assert.Throws<RackCodeException>(() => RackCodeConverter.Decode(badCode, out rackType, out uniqueNo, out expireDate));
			Assert.Equal("Checksum mismatch", e.Message);
		}

		//________________________________________________________________________________
		/// <summary>
		/// The service log takes each line at its end; past 11 KB it is cut to its newest whole
		/// lines, and GetServiceLog lists them newest first.
		/// </summary>
		[Fact]
		public void ServiceLogAppendsAndTrimsPastItsSize()
		{
			string fileName = Path.Combine(Path.GetTempPath(), "Common.Tests.ServiceLog." + Guid.NewGuid() + ".txt");
			LogMaster.ServiceLogFileName = fileName;
			try
			{
				for (int i = 0; i < 300; i++)
				{
					LogMaster.AppendServiceLog(string.Format("entry {0:000} 0123456789012345678901234567890123456789", i));
				}
				Assert.InRange(new FileInfo(fileName).Length, 10000, 11264);
				string[] lines = LogMaster.GetServiceLog();
				Assert.StartsWith("entry 299 ", lines[0]);
				Assert.All(lines, l => Assert.Matches("^entry \\d{3} 0123456789012345678901234567890123456789$", l));
				Assert.True(lines.Length < 300);
			}
			finally
			{
				LogMaster.ClearServiceLog();
				LogMaster.ServiceLogFileName = "";
			}
		}

		//________________________________________________________________________________
		/// <summary>
		/// Text whose first piece ends inside a character (an odd number of bytes) reaches the
		/// listener's subscribers whole.
		/// </summary>
		[Fact]
		public void ListenerGivesTextSplitInsideACharacterWhole()
		{
			MILEDEXListener listener = new MILEDEXListener();
			StringBuilder received = new StringBuilder();
			listener.OnData += delegate(string s, IPEndPoint remoteEP, int referencePort) { lock (received) received.Append(s); };
			listener.Start(IPAddress.Loopback, 12346);
			try
			{
				Thread.Sleep(1000);
				byte[] bytes = Encoding.Unicode.GetBytes("<Name>GetVersionCommand</Name>");
				using (TcpClient client = new TcpClient())
				{
					client.Connect(IPAddress.Loopback, 12346);
					client.GetStream().Write(bytes, 0, 7);
					Thread.Sleep(500);
					client.GetStream().Write(bytes, 7, bytes.Length - 7);
					Thread.Sleep(1000);
				}
				lock (received)
				{
					Assert.Equal("<Name>GetVersionCommand</Name>", received.ToString());
				}
			}
			finally
			{
				listener.Stop();
			}
		}
	}
}
