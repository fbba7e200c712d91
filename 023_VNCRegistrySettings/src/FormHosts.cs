/*
 * Lists, adds, updates and deletes host-name entries kept as subkeys of Comm\Tcpip\Hosts under
 * HKEY_LOCAL_MACHINE, each holding a binary ipaddr value. On load every subkey is read and shown
 * in the list box as "name|dotted address" text. Add, update and delete write the registry first,
 * then edit the list, which is re-sorted after each change. Selecting an entry fills the name and
 * IP boxes, which feed every write, and typing a name toggles the Add and Update buttons. The soft
 * input panel is shown while those boxes have focus.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Microsoft.WindowsCE.Forms;
using MILEDEX.WinCEControls;

namespace VNCRegistrySettings
{
	public class FormHosts : System.Windows.Forms.Form
	{
		#region Class members

		/// <summary>
		/// Main form handed to the constructor; only stored here.
		/// </summary>
		private Form1 theMainForm;
		/// <summary>
		/// Hosts key in registry
		/// </summary>
		private RegistryKey hostsInRegistry;

		/// <summary>
		/// A host key in registry
		/// </summary>
		private RegistryKey aHostKey;

		/// <summary>
		/// Designer compatibility? Just accepted it as default :)
		/// </summary>
		private System.ComponentModel.IContainer components;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel1;
		private MILEDEX.WinCEControls.ListBoxSound lboxHosts;
		private System.Windows.Forms.TextBox tboxAddHostName;
		private System.Windows.Forms.Button btnDeleteHost;
		private System.Windows.Forms.Button btnAddHost;
		private System.Windows.Forms.TextBox tboxHostIP;
		private System.Windows.Forms.Button btnClose;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel2;
		private MILEDEX.WinCEControls.TransparentLabel transparentLabel3;
		private System.Windows.Forms.Button btnUpdateHostName;
		private InputPanel inputPanel1;
		#endregion Class Members

		public FormHosts(Form1 mainForm)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			theMainForm = mainForm;
		}

		#region Control events

		private void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private string FormatHostItemString(string aHost)
		{
			aHostKey = Registry.LocalMachine.OpenSubKey(
				System.IO.Path.Combine(@"Comm\Tcpip\Hosts", aHost), false);

			byte[] ipaddr = (byte[])aHostKey.GetValue(@"ipaddr");
			string retval = "";
			if (ipaddr != null)
			{
				foreach (byte ipbit in ipaddr)
				{
					retval += ipbit.ToString() + @".";
				}
				// The loop leaves one dot after the last byte; TrimEnd strips it.
				retval = retval.TrimEnd(@".".ToCharArray());
			}

			aHostKey.Close();
			return string.Format(@"{0}|{1}", aHost, retval);
		}

		private void FormHosts_Load(object sender, EventArgs e)
		{
			// Starts from an empty list so the registry is the only source of entries.
			lboxHosts.Items.Clear();

			hostsInRegistry = Registry.LocalMachine.OpenSubKey(@"Comm\Tcpip\Hosts", false);
			// A missing Hosts key leaves the list empty but still sorted.
			if (hostsInRegistry != null)
			{
				string[] subKeyNames = hostsInRegistry.GetSubKeyNames();
				foreach (string hostName in subKeyNames)
				{
					string s = FormatHostItemString(hostName);
					lboxHosts.Items.Add(s);
				}
				hostsInRegistry.Close();
			}
			this.SortListBox();
		}

		private void btnDeleteHost_Click(object sender, EventArgs e)
		{
			// Nothing happens without a selection, and No is the default answer.
			if (lboxHosts.SelectedIndex > -1)
			{
				if (MessageBox.Show(string.Format(@"Really want to remove host {0}", lboxHosts.SelectedItem),
					@"Remove Host entry",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					hostsInRegistry = Registry.LocalMachine.OpenSubKey(@"Comm\Tcpip\Hosts", true);
					// The key removed is the one named in the name box, which selecting an entry
					// fills. Both handles are closed before the subtree is deleted through a fresh
					// path from LocalMachine.
					aHostKey = hostsInRegistry.OpenSubKey(tboxAddHostName.Text, true);
					aHostKey.DeleteValue(@"ipaddr", false);
					aHostKey.Close();

					hostsInRegistry.Close();
					Registry.LocalMachine.DeleteSubKeyTree(
						System.IO.Path.Combine(@"Comm\Tcpip\Hosts", tboxAddHostName.Text));

					lboxHosts.Items.Remove(lboxHosts.SelectedItem);
					this.SortListBox();
				}
			}
		}

		private void lboxHosts_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Delete is enabled exactly while an entry is selected.
			btnDeleteHost.Enabled = lboxHosts.SelectedIndex > -1;

			if (btnDeleteHost.Enabled)
			{
				// Splits the "name|address" item on the bar: part 0 goes to the name box, part 1
				// to the IP box.
				tboxAddHostName.Text = lboxHosts.SelectedItem.ToString().Split(@"|".ToCharArray())[0];
				btnUpdateHostName.Enabled = true;
				btnAddHost.Enabled = false;
				tboxHostIP.Text = lboxHosts.SelectedItem.ToString().Split(@"|".ToCharArray())[1];
			}
			else
			{
				btnAddHost.Enabled = false;
				btnAddHost.Enabled = false;
			}
		}
		#endregion Control events
		private void tboxAddHostName_TextChanged(object sender, EventArgs e)
		{
			if (lboxHosts.SelectedIndex > -1)
			{
				// A case-insensitive match between the typed name and the selected entry's name
				// enables Update instead of Add; any other text, or no selection, enables Add.
				if (lboxHosts.SelectedItem.ToString().Split(@"|".ToCharArray())[0].Equals(tboxAddHostName.Text, StringComparison.OrdinalIgnoreCase))
				{
					btnUpdateHostName.Enabled = true;
					btnAddHost.Enabled = false;
					return;
				}
			}
			btnUpdateHostName.Enabled = false;
			btnAddHost.Enabled = true;
		}

		private void tboxAddHostName_GotFocus(object sender, EventArgs e)
		{
			// Places the input panel at the form's right edge just below the list box, then shows
			// it; the IP box and Update button share this handler, and losing focus hides the
			// panel.
			MILEDEX.OSAccess.OS_Access.MoveSIPWindow(inputPanel1, Right - inputPanel1.Bounds.Width, lboxHosts.Bottom);
			inputPanel1.Enabled = true;
		}

		private void tboxAddHostName_LostFocus(object sender, EventArgs e)
		{
			inputPanel1.Enabled = false;
		}

		private void btnAddHost_Click(object sender, EventArgs e)
		{
			hostsInRegistry = Registry.LocalMachine.OpenSubKey(@"Comm\Tcpip\Hosts", true);
			aHostKey = hostsInRegistry.CreateSubKey(tboxAddHostName.Text);
			try
			{
				try
				{
					string[] ips = tboxHostIP.Text.Split(".".ToCharArray());
					byte[] ipaddr = new byte[ips.Length];
					for (int i = 0; i < ips.Length; i++)
					{
						ipaddr[i] = byte.Parse(ips[i]);
					}
					aHostKey.SetValue(@"ipaddr", ipaddr);
					lboxHosts.Items.Add(string.Format(@"{0}|{1}", tboxAddHostName.Text, tboxHostIP.Text));
					this.SortListBox();
				}
				catch
				{
					MessageBox.Show(@"Failed to set IP address");
				}
				aHostKey.Close();
			}
			catch
			{
				MessageBox.Show(@"Failed to open Hosts in registry");
			}
			hostsInRegistry.Close();
		}

		private void tboxHostIP_TextChanged(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Returns the index of the first item whose text starts with the given name, or -1 if none
		/// does.
		/// </summary>
		private int FindListBoxItem(string name)
		{
			for (int i = 0; i < lboxHosts.Items.Count; i++)
			{
				if (lboxHosts.Items[i].ToString().StartsWith(name))
				{
					return i;
				}
			}
			return -1;
		}
		/// <summary>
		/// Writes the new address into the existing subkey, then swaps the list entry: the matching
		/// item is selected, removed, and replaced by a fresh "name|address" item before
		/// re-sorting.
		/// </summary>
		private void btnUpdateHostName_Click(object sender, EventArgs e)
		{
			hostsInRegistry = Registry.LocalMachine.OpenSubKey(@"Comm\Tcpip\Hosts", true);
			try
			{
				aHostKey = hostsInRegistry.OpenSubKey(tboxAddHostName.Text, true);
				try
				{
					string[] ips = tboxHostIP.Text.Split(".".ToCharArray());
					byte[] ipaddr = new byte[ips.Length];
					for (int i = 0; i < ips.Length; i++)
					{
						ipaddr[i] = byte.Parse(ips[i]);
					}
					aHostKey.SetValue(@"ipaddr", ipaddr);
					lboxHosts.SelectedIndex = this.FindListBoxItem(tboxAddHostName.Text);
					
					if (lboxHosts.SelectedIndex > -1)
					{
						lboxHosts.Items.Remove(lboxHosts.SelectedItem);
					}
					lboxHosts.Items.Add(string.Format(@"{0}|{1}", tboxAddHostName.Text, tboxHostIP.Text));
					this.SortListBox();
				}
				catch
				{
					MessageBox.Show(@"Failed to set IP address");
				}
				aHostKey.Close();
			}
			catch
			{
				MessageBox.Show(@"Failed to open Hosts in registry");
			}
			hostsInRegistry.Close();
		}
		/// <summary>
		/// Sort the elements in the listbox by copying it in to a temporary list,
		/// sort the temporary list and populate the listbox with the sorted results.
		/// </summary>
		private void SortListBox()
		{
			// Items are copied out, sorted with the default string comparer and re-added, so
			// ordering is by the whole "name|address" text, which means by name first.
			List<string> list = new List<string>();

			foreach (object item in lboxHosts.Items)
			{
				list.Add(item.ToString());
			}

			list.Sort();

			lboxHosts.Items.Clear();

			foreach (string s in list)
			{
				lboxHosts.Items.Add(s);
			}
		}


		#region Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// This function is required for designer support - do not modify
		/// the contents of this function.
		/// </summary>
		private void InitializeComponent()
		{
			this.transparentLabel1 = new MILEDEX.WinCEControls.TransparentLabel();
			this.lboxHosts = new MILEDEX.WinCEControls.ListBoxSound();
			this.tboxAddHostName = new System.Windows.Forms.TextBox();
			this.btnDeleteHost = new System.Windows.Forms.Button();
			this.btnAddHost = new System.Windows.Forms.Button();
			this.tboxHostIP = new System.Windows.Forms.TextBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.transparentLabel2 = new MILEDEX.WinCEControls.TransparentLabel();
			this.transparentLabel3 = new MILEDEX.WinCEControls.TransparentLabel();
			this.btnUpdateHostName = new System.Windows.Forms.Button();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.SuspendLayout();
			
			// 
			// transparentLabel1
			// 
			this.transparentLabel1.AutoSize = false;
			this.transparentLabel1.Blink = 0;
			this.transparentLabel1.Font = new Font("Arial", 16F, FontStyle.Regular);
			this.transparentLabel1.FrameColor = Color.Black;
			this.transparentLabel1.Framed = false;
			this.transparentLabel1.Location = new Point(258, 15);
			this.transparentLabel1.Name = "transparentLabel1";
			this.transparentLabel1.Size = new Size(218, 31);
			this.transparentLabel1.TabIndex = 0;
			this.transparentLabel1.Text = "Hosts";
			this.transparentLabel1.TextAlign = ContentAlignment.TopCenter;
			this.transparentLabel1.Transparent = false;
			// 
			// lboxHosts
			// 
			this.lboxHosts.Font = new Font("Tahoma", 16F, FontStyle.Regular);
			this.lboxHosts.Location = new Point(33, 67);
			this.lboxHosts.Name = "lboxHosts";
			this.lboxHosts.Silent = true;
			this.lboxHosts.Size = new Size(443, 236);
			this.lboxHosts.TabIndex = 2;
			this.lboxHosts.SelectedIndexChanged += new EventHandler(this.lboxHosts_SelectedIndexChanged);
			// 
			// tboxAddHostName
			// 
			this.tboxAddHostName.Font = new Font("Tahoma", 16F, FontStyle.Regular);
			this.tboxAddHostName.Location = new Point(582, 114);
			this.tboxAddHostName.Name = "tboxAddHostName";
			this.tboxAddHostName.Size = new Size(175, 32);
			this.tboxAddHostName.TabIndex = 11;
			this.tboxAddHostName.TextChanged += new EventHandler(this.tboxAddHostName_TextChanged);
			this.tboxAddHostName.GotFocus += new EventHandler(this.tboxAddHostName_GotFocus);
			this.tboxAddHostName.LostFocus += new EventHandler(this.tboxAddHostName_LostFocus);
			// 
			// btnDeleteHost
			// 
			this.btnDeleteHost.Enabled = false;
			this.btnDeleteHost.Font = new Font("Tahoma", 16F, FontStyle.Regular);
			this.btnDeleteHost.Location = new Point(505, 268);
			this.btnDeleteHost.Name = "btnDeleteHost";
			this.btnDeleteHost.Size = new Size(199, 35);
			this.btnDeleteHost.TabIndex = 10;
			this.btnDeleteHost.Text = "Delete Host";
			this.btnDeleteHost.Click += new EventHandler(this.btnDeleteHost_Click);
			// 
			// btnAddHost
			// 
			this.btnAddHost.Font = new Font("Tahoma", 16F, FontStyle.Regular);
			this.btnAddHost.Location = new Point(505, 67);
			this.btnAddHost.Name = "btnAddHost";
			this.btnAddHost.Size = new Size(199, 35);
			this.btnAddHost.TabIndex = 9;
			this.btnAddHost.Text = "Add Host Name";
			this.btnAddHost.Click += new EventHandler(this.btnAddHost_Click);
			//
			// tboxHostIP
			// 
			this.tboxHostIP.Font = new Font("Tahoma", 16F, FontStyle.Regular);
			this.tboxHostIP.Location = new Point(582, 152);
			this.tboxHostIP.Name = "tboxHostIP";
			this.tboxHostIP.Size = new Size(175, 32);
			this.tboxHostIP.TabIndex = 12;
			this.tboxHostIP.TextChanged += new EventHandler(this.tboxHostIP_TextChanged);
			this.tboxHostIP.GotFocus += new EventHandler(this.tboxAddHostName_GotFocus);
			this.tboxHostIP.LostFocus += new EventHandler(this.tboxAddHostName_LostFocus);
			// 
			// btnClose
			// 
			this.btnClose.Font = new Font("Tahoma", 16F, FontStyle.Regular);
			this.btnClose.Location = new Point(505, 381);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(199, 35);
			this.btnClose.TabIndex = 13;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			// 
			// transparentLabel2
			// 
			this.transparentLabel2.AutoSize = false;
			this.transparentLabel2.Blink = 0;
			this.transparentLabel2.Font = new Font("Arial", 16F, FontStyle.Regular);
			this.transparentLabel2.FrameColor = Color.Black;
			this.transparentLabel2.Framed = false;
			this.transparentLabel2.Location = new Point(505, 115);
			this.transparentLabel2.Name = "transparentLabel2";
			this.transparentLabel2.Size = new Size(76, 31);
			this.transparentLabel2.TabIndex = 14;
			this.transparentLabel2.Text = "Name";
			this.transparentLabel2.TextAlign = ContentAlignment.TopCenter;
			this.transparentLabel2.Transparent = false;
			// 
			// transparentLabel3
			// 
			this.transparentLabel3.AutoSize = false;
			this.transparentLabel3.Blink = 0;
			this.transparentLabel3.Font = new Font("Arial", 16F, FontStyle.Regular);
			this.transparentLabel3.FrameColor = Color.Black;
			this.transparentLabel3.Framed = false;
			this.transparentLabel3.Location = new Point(505, 153);
			this.transparentLabel3.Name = "transparentLabel3";
			this.transparentLabel3.Size = new Size(76, 31);
			this.transparentLabel3.TabIndex = 15;
			this.transparentLabel3.Text = "IP";
			this.transparentLabel3.TextAlign = ContentAlignment.TopCenter;
			this.transparentLabel3.Transparent = false;
			// 
			// btnUpdateHostName
			// 
			this.btnUpdateHostName.Font = new Font("Tahoma", 16F, FontStyle.Regular);
			this.btnUpdateHostName.Location = new Point(505, 199);
			this.btnUpdateHostName.Name = "btnUpdateHostName";
			this.btnUpdateHostName.Size = new Size(199, 35);
			this.btnUpdateHostName.TabIndex = 16;
			this.btnUpdateHostName.Text = "Update Host";
			this.btnUpdateHostName.Click += new EventHandler(this.btnUpdateHostName_Click);
			this.btnUpdateHostName.GotFocus += new EventHandler(this.tboxAddHostName_GotFocus);
			this.btnUpdateHostName.LostFocus += new EventHandler(this.tboxAddHostName_LostFocus);
			// 
			// FormHosts
			// 
			this.AutoScaleDimensions = new SizeF(96F, 96F);
			this.AutoScaleMode = AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new Size(800, 600);
			this.ControlBox = false;
			this.Controls.Add(this.btnUpdateHostName);
			this.Controls.Add(this.transparentLabel3);
			this.Controls.Add(this.transparentLabel2);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.tboxHostIP);
			this.Controls.Add(this.tboxAddHostName);
			this.Controls.Add(this.btnDeleteHost);
			this.Controls.Add(this.btnAddHost);
			this.Controls.Add(this.lboxHosts);
			this.Controls.Add(this.transparentLabel1);
			this.FormBorderStyle = FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormHosts";
			this.Text = "Hosts";
			this.Load += new System.EventHandler(this.FormHosts_Load);
			this.GotFocus += new System.EventHandler(this.tboxAddHostName_LostFocus);
			this.ResumeLayout(false);
		}
		#endregion Designer generated code
	}
}
