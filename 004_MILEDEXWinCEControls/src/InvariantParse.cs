using System;
using System.Globalization;
using System.Windows.Forms;

namespace MILEDEX.WinCEControls
{
    public class InvariantParse
    {
        /// <summary>
        /// Accepts either '.' or ',' as the decimal mark by replacing the non-culture one with the
        /// culture's separator, then parses with the current culture. For example, in a culture
        /// using ',', "3.5" becomes "3,5" and parses to 3.5.
        /// </summary>
        public static double DoParse(string s)
        {
            // The separator is taken from the currency format, not the number format.
            string decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
            string otherSeparator = "";
            int iCommaIndex = -1;
            // Check current culture decimal separator to find the other one
            if (decimalSeparator == ".")
                otherSeparator = ",";
            else
                otherSeparator = ".";
            // Search for the other decimal separator
            iCommaIndex = s.IndexOf(otherSeparator);
            // Exchange it with the current culture decimal separator
            if (iCommaIndex >= 0)
            {
                // Every occurrence is replaced, so the culture's group separator written as the
                // other mark becomes a decimal mark.
                s = s.Replace(otherSeparator, decimalSeparator);
            }
            double val = 0;
            // Parse the string with the current culture
            val = double.Parse(s);
            return val;
        }

        public InvariantParse()
        {
        }
    }
}
