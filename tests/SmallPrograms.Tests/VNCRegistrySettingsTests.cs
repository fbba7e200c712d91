using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using VNCRegistrySettings;
using Xunit;

namespace SmallPrograms.Tests
{
	public class VNCRegistrySettingsTests
	{
		//________________________________________________________________________________
		/// <summary>
		/// FormHosts lists the hosts table of the registry as name|ip, and Add Host Name writes a
		/// new host with its address bytes. The hosts key is made as README's start makes it.
		/// </summary>
		[Fact]
		public void HostsAreListedAndAdded()
		{
			string added = new string[] { "Comm", @"Comm\Tcpip", @"Comm\Tcpip\Hosts" }.FirstOrDefault(key => Registry.LocalMachine.OpenSubKey(key) == null);
			Directory.CreateDirectory("/etc/mono/registry/LocalMachine/comm/tcpip/hosts");
			RegistryKey hosts = Registry.LocalMachine.OpenSubKey(@"Comm\Tcpip\Hosts", true);
			hosts.CreateSubKey("psmall-a").SetValue("ipaddr", new byte[] { 10, 0, 0, 1 });
			try
			{
				FormHosts form = new FormHosts(null);
				form.Show();
				Assert.Contains("psmall-a|10.0.0.1", ((ListBox)form.Controls["lboxHosts"]).Items.Cast<object>().Select(item => item.ToString()));

				form.Controls["tboxAddHostName"].Text = "psmall-b";
				form.Controls["tboxHostIP"].Text = "192.168.1.20";
				((Button)form.Controls["btnAddHost"]).PerformClick();
				form.Dispose();
				Assert.Equal(new byte[] { 192, 168, 1, 20 }, (byte[])Registry.LocalMachine.OpenSubKey(@"Comm\Tcpip\Hosts\psmall-b").GetValue("ipaddr"));
			}
			finally
			{
				hosts.DeleteSubKeyTree("psmall-a", false);
				hosts.DeleteSubKeyTree("psmall-b", false);
				hosts.Close();
				if (added != null)
				{
					Registry.LocalMachine.DeleteSubKeyTree(added);
				}
			}
		}
	}
}
