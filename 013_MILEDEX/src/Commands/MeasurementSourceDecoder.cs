/*
 * Maps a measurement source name, as Serialize writes it for the enum field, to its
 * MeasurementSource value.
 */
using System;

namespace MILEDEX.Commands {
	public class MeasurementSourceDecoder {
		static public MeasurementSource DecodeMeasurementSource(string measurementSource) {
			switch (measurementSource) {
				case "chassis_temperature_sensor":
					return MeasurementSource.chassis_temperature_sensor;
				case "detector_signal_sensor":
					return MeasurementSource.detector_signal_sensor;
				case "detector_temperature_sensor":
					return MeasurementSource.detector_temperature_sensor;
				case "voltage_0":
					return MeasurementSource.voltage_0;
				case "voltage_24":
					return MeasurementSource.voltage_24;
				case "voltage_5":
					return MeasurementSource.voltage_5;
				case "voltage_reference":
					return MeasurementSource.voltage_reference;
				default:
					// Only the exact names above are accepted; any other text throws, which ends
					// GetMeasurementCommand decoding.
					throw new System.ApplicationException("Unknown measurement source");
			}
		}
	}
}
