/*
 * Stores a catheter's display settings: name, normal interval bounds, Y scale range and a decimal
 * count that is derived whenever YScaleMax is set.
 */
namespace MILEDEX.Common.GUI
{
	/// <summary>
	/// Class that holds data for catheter parameters like scale.
	/// </summary>
	public class ParameterCatheter {

		private string _name = "";
 
		internal const uint NR_OF_PARAMETERS = 8;

		private bool _useNormalInterval = false;
		private double _normalIntervalMax = 75;
		private double _normalIntervalMin = 25;
		private double _yScaleMax = 100;
		private double _yScaleMin = 0;
		/// <summary>
		/// Starts at 0 to match the default Y maximum of 100, since field initializers do not run
		/// the YScaleMax setter.
		/// </summary>
		private int _decimals = 0;


		public string Name 
		{
			get{ return _name; }
			set{ _name = value; }
		}

		public bool UseNormalInterval 
		{
			get{ return _useNormalInterval; }
			set{ _useNormalInterval = value; } 
		}

		public double NormalIntervalMax
		{
			get{ return _normalIntervalMax; }
			set{ _normalIntervalMax = value; }
		}

		public double NormalIntervalMin
		{
			get{ return _normalIntervalMin; }
			set{ _normalIntervalMin = value; }
		}

		public double YScaleMax
		{
			get{ return _yScaleMax; }
			set
			{ 
				_yScaleMax = value;
				//Determine decimals
				_decimals = 3;
				if( _yScaleMax >= 1 )
				{
					_decimals = 2;
				}
				if( _yScaleMax >= 10 )
				{
					_decimals = 1;
				}
				if( _yScaleMax >= 100 )
				{
					_decimals = 0;
				}
			}
		}

		public double YScaleMin
		{
			get{ return _yScaleMin; }
			set{ _yScaleMin = value; }
		}

		public int Decimals 
		{
			get{ return _decimals; }
			// A value set here lasts only until YScaleMax is next assigned, which recomputes it.
			set{ _decimals = value; }
		}

	}
}
