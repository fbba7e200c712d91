namespace MILEDEX.RunInformation
{
	/// <summary>
	/// The chassis temperature in °C and its range.
	/// </summary>
	public class TemperatureRI : RunInfo
	{
		/// <summary>
		/// Below 23, 23 to 27, 27 to 29, 29 to 35 and from 35 °C.
		/// </summary>
		public enum TemperatureState
		{
			Low,
			Medium,
			High,
			TooHigh,
			Fail
		}

		public double ChassisTemperature;
		public TemperatureState State;

		public TemperatureRI(double chassisTemperature, TemperatureState state)
		{
			ChassisTemperature = chassisTemperature;
			State = state;
		}

		public double TemperatureInFahrenheit
		{
			get { return ChassisTemperature * 9 / 5 + 32; }
		}
	}

	/// <summary>
	/// The temperature of the measurement cell in °C and whether it is within its limits.
	/// </summary>
	public class CellTemperatureRI : RunInfo
	{
		public enum CellTemperatureState
		{
			OK,
			FailedTooLow,
			FailedTooHigh,
			FailedNoTempFound,
			FailedCellNotWarm
		}

		public double CellTemperature;
		public CellTemperatureState CellState;

		public CellTemperatureRI(double cellTemperature, CellTemperatureState cellState)
		{
			CellTemperature = cellTemperature;
			CellState = cellState;
		}

		public double TemperatureInFahrenheit
		{
			get { return CellTemperature * 9 / 5 + 32; }
		}
	}
}
