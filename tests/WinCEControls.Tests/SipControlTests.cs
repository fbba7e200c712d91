using MILEDEX.WinCEControls.SIP;
using Xunit;

namespace WinCEControls.Tests
{
	public class SipControlTests
	{
		//________________________________________________________________________________
		/// <summary>
		/// The German (Austria) and German (Luxembourg) cultures get the German keyboard.
		/// </summary>
		[Fact]
		public void GermanCulturesGetTheGermanKeyboard()
		{
			Assert.Equal(KeyLayout.ButtonLayout.layoutGermanAustrian, SipControl.GetButtonLayout("DEA"));
			Assert.Equal(KeyLayout.ButtonLayout.layoutGermanAustrian, SipControl.GetButtonLayout("DEL"));
		}
	}
}
