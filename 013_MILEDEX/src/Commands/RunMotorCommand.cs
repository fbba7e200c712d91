/*
 * Abstract base adding Ramp and Speed to motor commands; AssignTo copies both before Command's own
 * fields.
 */
namespace MILEDEX.Commands {
	public abstract class RunMotorCommand : Command {
		public uint Ramp;
		public uint Speed;
		protected override void AssignTo(Command dest) {
			((dest as RunMotorCommand)).Ramp = this.Ramp;
			((dest as RunMotorCommand)).Speed = this.Speed;
			base.AssignTo(dest);
		}
	}
}
