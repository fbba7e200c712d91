/*
 * Command carrying a single binary input pattern as a uint, copied by AssignTo.
 */
namespace MILEDEX.Commands {
	public class GetBinaryInCommand : Command {
		public uint ValuePattern;

		protected override void AssignTo(Command dest) {
			((dest as GetBinaryInCommand)).ValuePattern = this.ValuePattern;
			base.AssignTo(dest);
		}
	}
}
