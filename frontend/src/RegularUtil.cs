using System.Text.RegularExpressions;

namespace util
{
    /// <summary>Text checks by regular expression.</summary>
    public static class RegularUtil
    {
        /// <summary>A mainland mobile number: 11 digits starting with 1 and 3-9.</summary>
        public static bool IsHandset(string text) => text != null && Regex.IsMatch(text, @"^1[3-9]\d{9}$");

        /// <summary>Digits only.</summary>
        public static bool IsNumber(string text) => text != null && Regex.IsMatch(text, @"^\d+$");

        /// <summary>A whole number, optionally negative.</summary>
        public static bool IsInt(string text) => text != null && Regex.IsMatch(text, @"^-?\d+$");

        /// <summary>A decimal number, optionally negative, e.g. "-12.5".</summary>
        public static bool IsNumerical(string text) => text != null && Regex.IsMatch(text, @"^-?\d+(\.\d+)?$");
    }
}
