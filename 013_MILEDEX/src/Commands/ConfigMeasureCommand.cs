/*
 * Command carrying a measurement source and time slot; AssignTo copies both onto another instance
 * before the base fields, and DecodeSpecial parses the source by field name.
 */
namespace MILEDEX.Commands
{
	public enum MeasurementSource
	{
		detector_signal_sensor,
		detector_temperature_sensor,
		voltage_5,
		voltage_reference,
		voltage_24,
		voltage_0,  
		chassis_temperature_sensor
	};

	public class ConfigMeasureCommand : Command
	{
		public MeasurementSource aMeasurementSource;
		public uint TimeSlot;

		protected override void AssignTo(Command dest)
		{
			((ConfigMeasureCommand)dest).aMeasurementSource = aMeasurementSource;
			((ConfigMeasureCommand)dest).TimeSlot = TimeSlot;
			base.AssignTo(dest);
		}


		/// <summary>
		/// Only aMeasurementSource needs text decoding here; every other field name goes to the
		/// base class.
		/// </summary>
		internal override void DecodeSpecial(string fieldName, string theValue)
		{
			if (fieldName == "aMeasurementSource")
			{
				aMeasurementSource = MeasurementSourceDecoder.DecodeMeasurementSource(theValue);
				return;
			}
			base.DecodeSpecial(fieldName, theValue);
		}
	}
}
