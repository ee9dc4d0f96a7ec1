/*
 * Parses numbers written with Norwegian or US separators, trying nb-NO before en-US, and prints
 * them with a point and two decimals.
 */
using System;
using System.Globalization;

namespace ClrLib
{
    public class WeldavikConversion
    {
        /// <summary>
        /// Because nb-NO is tried first, "1,500" reads as 1.5, not 1500. Text neither culture
        /// accepts yields 0, the same as a real zero.
        /// </summary>
        public static double dParseDouble(string sStr)
        {
            double dConverted;

            if(double.TryParse(sStr, NumberStyles.Number, new CultureInfo("nb-NO"), out dConverted))
            {
                return dConverted;
            }
            else if (double.TryParse(sStr, NumberStyles.Number, new CultureInfo("en-US"), out dConverted))
            {
                return dConverted;
            }
            return 0;
        }

        public static bool boTryParseDouble(string sStr, out double dDouble)
        {
            double dConverted;

            if (double.TryParse(sStr, NumberStyles.Number, new CultureInfo("nb-NO"), out dConverted))
            {
                dDouble = dConverted;
                return true;
            }
            else if (double.TryParse(sStr, NumberStyles.Number, new CultureInfo("en-US"), out dConverted))
            {
                dDouble = dConverted;
                return true;
            }
            dDouble = 0;
            return false;
        }


        /// <summary>
        /// Formats in the current culture and then swaps commas for points, so "3,14159" becomes
        /// "3.14" and unparseable input becomes "0.00".
        /// </summary>
        public static string sToDoubleString(string sValue)
        {
            return string.Format("{0:0.00}", WeldavikConversion.dParseDouble(sValue)).Replace(',', '.');
        }
    }
}
