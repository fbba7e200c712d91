/*
 * A vial sample with an operator identity, empty by default.
 */
namespace MILEDEX.CannulaStop
{

	internal class ControlSample : AbstractVialSample
	{
		public string operatorIdentity = "";
	}
}
