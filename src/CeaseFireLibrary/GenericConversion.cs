/*
 * Turns typed or stored text into typed values without throwing. Each method tries an exact or
 * invariant-culture parse and falls back to a fixed value such as Guid.Empty, DateTime.MinValue, 0
 * or an empty string. Callers therefore test for that value instead of catching exceptions.
 */
using System;
using System.Globalization;

namespace CeaseFireLibrary
{
    /// <summary>
    /// Lenient conversions of typed or stored text: a value that does not parse gives the type's empty value.
    /// </summary>
    public static class GenericConversion
    {
        /// <summary>
        /// This is an extension method, so it can be called on a string directly. A null string
        /// also gives Guid.Empty.
        /// </summary>
        public static Guid ConvertToGUID(this string value)
        {
            Guid result;
            return Guid.TryParse(value, out result) ? result : Guid.Empty;
        }

        /// <summary>Parses dd/MM/yyyy; anything else gives DateTime.MinValue.</summary>
        public static DateTime ConvertToDateTime(string value)
        {
            DateTime result;
            // Null becomes empty and surrounding spaces are trimmed. The format is exact, so a
            // one-digit day or month without a leading zero fails.
            return DateTime.TryParseExact((value ?? string.Empty).Trim(), "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out result) ? result : DateTime.MinValue;
        }

        public static decimal ConvertToDecimal(string value)
        {
            decimal result;
            // Invariant culture with the Number style accepts "1,234.5" as 1234.5, while a
            // currency sign makes the parse fail and gives 0.
            return decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        public static double ConvertToDouble(string value)
        {
            double result;
            return double.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        public static int ConvertToInt32(object value)
        {
            int result;
            // Non-integral values give 0 rather than being rounded: a double 3.5 is formatted as
            // "3.5", which the integer style rejects.
            return int.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        public static bool ConvertToBoolean(string value)
        {
            bool result;
            // When "true" or "false" do not parse, "Yes" in any case or "1" gives true, and
            // anything else gives false.
            return bool.TryParse(value, out result) ? result : string.Equals(value, "Yes", StringComparison.OrdinalIgnoreCase) || value == "1";
        }

        public static string ConvertToString(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
        }
    }
}
