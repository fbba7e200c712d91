namespace MILEDEX.UserGUI
{
	#region VialLocations

	/// <summary>
	/// vial locations to use in conjunction with vial scan
	/// </summary>
	public class VialLocations
	{
		/// <summary>
		/// Position defaults to 0 and CatheterName to "-" until a vial scan fills them in.
		/// </summary>
		public int Position;
		public string CatheterName = "-";
	}

	#endregion VialLocations
}
