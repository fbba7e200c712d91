using MILEDEX.OSAccess;
using MILEDEX.WinCEControls;
using MILEDEX.Common.GUI.Enums;
using System;

namespace MILEDEX.Common.GUI
{
	#region LastSettingsItem

	/// <summary>
	/// class for storing last settings made for a specific position in a SCUS rack or in alternative
	/// method: a XE5000...
	/// </summary>
	public class LastSettingsItem
	{
		public string[] Catheter;
		public string FirstName = "";
		public string LastName = "";
		public string PatientID = "";
		public string Notes = "";
		public string GraphCatheter1Selection = "-";
		public string GraphCatheter2Selection = "-";
		public string GraphCatheter3Selection = "-";
		public string GraphAnalyte1Selection = "-";
		public string GraphAnalyte2Selection = "-";
		public string GraphAnalyte3Selection = "-";
		/// <summary>
		/// Catheter slots kept per position: the 16 vials of the largest rack (the user GUI's
		/// FormPatient.NR_OF_VIALS before the hardware is read).
		/// </summary>
		public const int NR_OF_VIALS = 16;

		/// <summary>
		/// Fills every catheter slot with an empty string so no entry is null; LastSettings then
		/// overwrites them with "-".
		/// </summary>
		public LastSettingsItem()
		{
			Catheter = new string[LastSettingsItem.NR_OF_VIALS];
			for (int i = 0; i < LastSettingsItem.NR_OF_VIALS; i++)
			{
				Catheter[i] = "";
			}
		}
	}

	#endregion LastSettingsItem

	#region LastSettings

	/// <summary>
	/// class for storing last settings made
	/// </summary>
	public class LastSettings
	{
		#region Members

		/// <summary>
		/// Holds one item per rack position, eight in all, created by the static constructor.
		/// </summary>
		public static LastSettingsItem[] Position;
		private static string _ReagentCassetteCode = "";
		public static PatientDataDeviceEnum PatientDataDevice;
		/// <summary>
		/// Set ten days back so that, at start-up, the last printout already counts as long past.
		/// </summary>
		public static System.DateTime LastPrintoutTime = System.DateTime.Now.AddDays(-10);
		public static System.DateTime LastMoveCLIATime = System.DateTime.Now;

		#endregion Members

		#region Properties

		public static string ReagentCassetteCode
		{
			get
			{
				return _ReagentCassetteCode;
			}
			// A null assignment is stored as an empty string, so readers never see null.
			set
			{
				if (value != null)
				{
					_ReagentCassetteCode = value;
				}
				else
				{
					_ReagentCassetteCode = "";
				}
			}
		}

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Builds all eight position items up front and marks every catheter as "-", meaning not
		/// selected.
		/// </summary>
		static LastSettings()
		{
			Position = new LastSettingsItem[8];
			for (int i = 0; i < 8; i++)
			{
				Position[i] = new LastSettingsItem();
				for (int j = 0; j < LastSettingsItem.NR_OF_VIALS; j++)
				{
					Position[i].Catheter[j] = "-";
				}
			}
		}

		public LastSettings()
		{
		}

		#endregion Constructors
	}

	#endregion LastSettings
}
