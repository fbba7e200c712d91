namespace MILEDEX.RunInformation
{
	/// <summary>
	/// Base class for the RI:s about the fluid containers.
	/// </summary>
	public abstract class FluidRI : RunInfo
	{
		public enum Fluid
		{
			Wash,
			Waste
		}

		public Fluid theFluid;

		protected FluidRI(Fluid aFluid)
		{
			theFluid = aFluid;
		}
	}

	/// <summary>
	/// The level sensor of a container has been reached; the volumes are those of the container.
	/// </summary>
	public class FluidSetRI : FluidRI
	{
		public uint RemainingVolume;
		public uint TotalVolume;
		public uint RemainingCycles;

		public FluidSetRI(Fluid aFluid) : base(aFluid) {}
	}
}
