using System;

namespace Draridex.Commons.Extensions
{
    /// <summary>
    /// Extends a string type.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Returns true if a string can be converted to an integer and it is between [<paramref name="min"/>;<paramref name="max"/>].
        /// </summary>
        /// <param name="target">A string.</param>
        /// <param name="min">A minimal value.</param>
        /// <param name="max">A maximum value.</param>
        public static bool IsNumberBetween(this string target, int min, int max)
        {
            int n;
            // Parsing fails on null, empty, non-numeric or out-of-Int32 input, and all of these
            // yield false.
            if (!Int32.TryParse(target, out n))
                return false;

            // Both bounds are inclusive: with min 1 and max 10, both "1" and "10" pass.
            if (n < min || n > max)
                return false;

            return true;
        }

        /// <summary>
        /// Returns true if the specified string is a well-formed valid URI.
        /// </summary>
        /// <param name="target">A string.</param>
        public static bool IsValidUri(this string target)
        {
            Uri uri;
            // Only absolute URIs count; a relative path such as "a/b" returns false.
            return Uri.TryCreate(target, UriKind.Absolute, out uri);
        }
    }
}
