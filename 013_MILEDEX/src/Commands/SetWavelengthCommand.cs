/*
 * Command carrying a wavelength choice; AssignTo copies it onto another instance before the base
 * fields, and DecodeSpecial turns the theWavelength text into the enum, leaving other fields to
 * the base.
 */
namespace MILEDEX.Commands
{
	/// <summary>Sorry, no documentation was extracted for this command.</summary>
	public class SetWavelengthCommand : Command
	{
		public WavelengthNames theWavelength;

		protected override void AssignTo(Command dest)
		{
			((SetWavelengthCommand)dest).theWavelength = theWavelength;
			base.AssignTo(dest);
		}

		internal override void DecodeSpecial(string fieldName, string theValue)
		{
			if (fieldName == "theWavelength")
			{
				theWavelength = WavelengthNameDecoder.DecodeWavelengthName(theValue);
				return;
			}
			base.DecodeSpecial(fieldName, theValue);
		}
	}
}
