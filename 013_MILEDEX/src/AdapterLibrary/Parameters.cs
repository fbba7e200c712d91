/*
 * Single-bit uint masks for individual sensor and position flags, so flags combine with | and are
 * tested with &. The class is abstract and its constructor protected, so the values are used only
 * through the static fields.
 */
namespace MILEDEX.AdapterLibrary
{
	/// <summary>
	/// Settings and constants
	/// </summary>
	public abstract class Parameters
	{
		protected Parameters()
		{ }

		#region bitoperations
		public static uint RACK_NOT_OK_PATTERN = 0x20;
		/// <summary>
		/// Same bit 0x20 as RACK_NOT_OK_PATTERN, so a test with either mask cannot tell the two
		/// apart.
		/// </summary>
		public static uint VIAL_NOT_OK_PATTERN = RACK_NOT_OK_PATTERN;
		public static uint X_HOME_POSITION_PATTERN = 0x2;
		public static uint CANNULA_SENSOR_PATTERN = 0x4;
		public static uint Z_TOP_POSITION_PATTERN = 0x8;
		public static uint RACK_POSITION_SENSOR_PATTERN = 0x10;
		public static uint VIAL_HOME_POSITION_PATTERN = 0x1;
		public static uint REAGENT_HOME_POSITION_PATTERN = 0x40;

		public static uint POSITION_VIAL1_PATTERN = 0x800;
		public static uint POSITION_VIAL2_PATTERN = 0x1000;
		public static uint POSITION_VIAL3_PATTERN = 0x2000;
		public static uint POSITION_VIAL4_PATTERN = 0x4000;

		public static uint SYRINGE_HOME_POSITION_PATTERN = 0x8000;
		public static uint WASH_BOTTLE_PATTERN = 0x20000;
		public static uint WASTE_BOTTLE_PATTERN = 0x10000;
		public static uint WASH_WASTE_DOOR_SENSOR_PATTERN = 0x40000;
		public static uint WASH_HOME_POSITION_PATTERN = 0x80000;
		public static uint WASH_EMPTY_PATTERN = 0x100000;
		public static uint WASTE_FULL_PATTERN = 0x200000;
		public static uint WASHBIN_EMPTY_PATTERN = 0x400000;

		public static uint UNUSED1_PATTERN = 0x800000;
		public static uint UNUSED2_PATTERN = 0x1000000;


		/// <summary>
		/// Filled with the field values at type initialization, ordered vial 1 to 4: index 0 gives
		/// 0x800, index 3 gives 0x4000.
		/// </summary>
		public static uint[] POSITION_VIAL_PATTERNS =  
			{	POSITION_VIAL1_PATTERN, 
			    POSITION_VIAL2_PATTERN, 
				 POSITION_VIAL3_PATTERN, 
				 POSITION_VIAL4_PATTERN,
			};

		#endregion
	}
}
