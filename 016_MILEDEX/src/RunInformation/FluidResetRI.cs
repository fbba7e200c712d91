namespace MILEDEX.RunInformation
{
	/// <summary>
	/// Fluid resets used by both washing, rinsings/addition of Fluids that can be reset (MD and Waste).
	/// </summary>
	public class FluidResetRI : FluidRI
	{
		/// <summary>
		/// The fluid to reset is passed straight to the FluidRI base constructor.
		/// </summary>
		public FluidResetRI( FluidRI.Fluid aFluid ) : base( aFluid ) {}

	}
}
