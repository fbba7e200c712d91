using System;
using System.Windows.Forms;
using MILEDEX;

namespace MILEDEX.Start_Iscus
{
	/// <summary>
	/// Enum used to denote whether a file has a hidden attribute or not.
	/// </summary>
	enum IsHiddenAttribute
	{
		/// <summary>
		/// The file is hidden.
		/// </summary>
		Hidden=0,
		/// <summary>
		/// The file is not hidden.
		/// </summary>
		NotHidden=1,
		/// <summary>
		/// The file does not exist or the file could not be found.
		/// </summary>
		DoesNotExist=2,
	};
}
