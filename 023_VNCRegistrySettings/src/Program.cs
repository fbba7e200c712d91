using System;
using System.Windows.Forms;

namespace VNCRegistrySettings
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[MTAThread]
		static void Main()
		{
			// Blocks in the message loop until this main form closes.
			Application.Run(new Form1());
		}
	}
}
