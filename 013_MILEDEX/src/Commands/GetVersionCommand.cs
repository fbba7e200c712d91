/*
 * Command carrying a 128-entry hardware version buffer that travels over XML as plain text.
 */
using System.Xml;

namespace MILEDEX.Commands {
	public class GetVersionCommand : Command {
		public ushort[] HardwareVersion;

		public GetVersionCommand() {
			HardwareVersion = new ushort[128];
		}

		/// <summary>
		/// Builds the text from the low byte of each non-zero entry, skipping zeros wherever they
		/// occur; for example, {0x41, 0, 0x42} gives "AB".
		/// </summary>
		public string HardwareVersionString {
			get {
				string s = "";
				for (int i = 0; i < this.HardwareVersion.Length; i++) {
					if (this.HardwareVersion[i] > 0)
						s += (char)(this.HardwareVersion[i] & 0xff);
				}
				return s;
			}
		}

		protected override void AssignTo(Command dest) {
			for (int i = 0; i < this.HardwareVersion.Length; i++) {
				ushort v = this.HardwareVersion[i];
				((dest as GetVersionCommand)).HardwareVersion[i] = v;
			}
			base.AssignTo(dest);
		}

		internal override void DecodeSpecial(string fieldName, string theValue) {
			// Accepts any field name and copies at most 128 characters; entries past the text's
			// length keep their earlier values.
			int count = System.Math.Min(theValue.Length, this.HardwareVersion.Length);
			for (int i = 0; i < count; i++) {
				char c = theValue[i];
				this.HardwareVersion[i] = (ushort)c;
			}
		}

		internal override void EncodeSpecial(XmlTextWriter xWtr, string fieldName) {
			xWtr.WriteString(this.HardwareVersionString);
		}		
	}

}
