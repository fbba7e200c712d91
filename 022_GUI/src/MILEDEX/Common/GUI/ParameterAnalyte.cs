/*
 * Holds an analyte's name, unit, default maximum and default normal level as plain settable
 * properties, with no checks on the values.
 */
namespace MILEDEX.Common.GUI
{
	/// <summary>
	/// Class that holds data for analyte parameters like scale.
	/// </summary>
	public class ParameterAnalyte { 

		/// <summary>
		/// The only constructor overwrites all four fields, so these initial values never reach a
		/// caller.
		/// </summary>
		private string _name = "";
		private string _unit = "";
		private int _defaultMax = 100;
		private int _defaultNormalLevel = 50;  
 

		public string Name 
		{
			get{ return _name; }
			set{ _name = value; }
		}

		public string Unit 
		{
			get{ return _unit; }
			set{ _unit = value; }
		}

		public int DefaultMax 
		{
			get{ return _defaultMax; }
			set{ _defaultMax = value; }
		}

		public int DefaultNormalLevel 
		{
			get{ return _defaultNormalLevel; }
			set{ _defaultNormalLevel	= value; }
		}

		public ParameterAnalyte (string name, string unit, int defaultMax, int defaultNormalLevel)
		{
			_name = name;
			_unit = unit;
			_defaultMax	= defaultMax;
			_defaultNormalLevel	= defaultNormalLevel;
		}
	}
}
