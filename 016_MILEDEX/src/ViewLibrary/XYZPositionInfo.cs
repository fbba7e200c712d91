namespace MILEDEX.ViewLibrary
{
	/// <summary>
	/// A named position of the XYZPosition table. Each coordinate but X is used only when its Use
	/// flag is set (the column is not NULL).
	/// </summary>
	public class XYZPositionInfo
	{
		public int PositionID;
		public string Name;
		public uint XPosition;
		public bool UseZPosition;
		public uint ZPosition;
		public bool UseReaPosition;
		public uint ReaPosition;
		public bool UseHatchPosition;
		public uint HatchPosition;
		public bool UseStepsAfterSensor;
		public uint StepsAfterSensor;

		public XYZPositionInfo(int positionID, string name, uint xPosition,
			bool useZPosition, uint zPosition, bool useReaPosition, uint reaPosition,
			bool useHatchPosition, uint hatchPosition, bool useStepsAfterSensor, uint stepsAfterSensor)
		{
			PositionID = positionID;
			Name = name;
			XPosition = xPosition;
			UseZPosition = useZPosition;
			ZPosition = zPosition;
			UseReaPosition = useReaPosition;
			ReaPosition = reaPosition;
			UseHatchPosition = useHatchPosition;
			HatchPosition = hatchPosition;
			UseStepsAfterSensor = useStepsAfterSensor;
			StepsAfterSensor = stepsAfterSensor;
		}
	}
}
