/*
 * Maps the exact, case-sensitive names WavelengthBlack, WavelengthVIS and WavelengthUV to their
 * enum values; any other string, including null, throws ApplicationException instead of returning
 * a default.
 */
using System;

using MILEDEX.Commands;

namespace MILEDEX.Commands
{
	/// <summary>Wavelength name Decoder</summary>
	public class WavelengthNameDecoder
	{
		public static WavelengthNames DecodeWavelengthName(string wavelengthName)
		{
			switch (wavelengthName)
			{
				case "WavelengthBlack": return WavelengthNames.WavelengthBlack;
				case "WavelengthVIS": return WavelengthNames.WavelengthVIS;
				case "WavelengthUV": return WavelengthNames.WavelengthUV;
			}
			throw new ApplicationException("Unknown wavelength");
		}
	}
}
