/*
 * Command with four uint settings: the initialisers give a new command its defaults, and
 * DeSerialize overwrites every field present in Data.
 */
namespace MILEDEX.Commands {
	public class MixReagentCommand : Command {

		public uint Timeout = 5000;
		public uint Speed = 600;
		public uint Ramp = 10000;
		public uint Tilts = 10;

		protected override void AssignTo(Command dest) {
			((dest as MixReagentCommand)).Timeout = this.Timeout;
			((dest as MixReagentCommand)).Speed = this.Speed;
			((dest as MixReagentCommand)).Ramp = this.Ramp;
			((dest as MixReagentCommand)).Tilts = this.Tilts;
			base.AssignTo(dest);
		}
	}
}
