using System;

namespace EvriNo.Base
{
    /// <summary>
    /// System helpers of the gb* library.
    /// </summary>
    public static class gbSys
    {
        /// <summary>
        /// Pads value with padChar to length characters, on the left when padLeft is true, else on
        /// the right: ("42", '0', 5, true) gives "00042". A longer value is returned whole; null
        /// counts as empty.
        /// </summary>
        public static string PadString(string value, char padChar, int length, bool padLeft)
        {
            value = value ?? String.Empty;
            return padLeft ? value.PadLeft(length, padChar) : value.PadRight(length, padChar);
        }
    }
}
