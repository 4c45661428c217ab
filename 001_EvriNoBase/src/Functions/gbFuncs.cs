using DalreTix.Base;
using DalreTix.Base.Interfaces;
using System;
using System.Linq;

namespace EvriNo.Base.Functions
{
    /// <summary>
    /// Formula helpers bound to an application context.
    /// </summary>
    public class gbFuncs
    {
        IslAppContext _AppContext;

        public gbFuncs(IslAppContext appContext)
        {
            _AppContext = appContext;
        }

        #region "Math Functions"

        /// <summary>
        /// Round the number num using the max number os decimals
        /// </summary>
        /// <param name="num">the number value to round</param>
        /// <returns>the given decimal rounded</returns>
        public decimal RoundMax(decimal num)
        {
            return num.slRound(gbDecimal.MaxDecimals);
        }

        /// <summary>
        /// Round the number num
        /// </summary>
        /// <param name="num">the number value to round</param>
        /// <param name="decimals">The number of decimals that the num argument should be rounded into</param>
        /// <returns>The decimal num rounded into the number of decimals</returns>
        public decimal Round(decimal num, decimal decimals)
        {

            // Fractional decimals are truncated, so 2.9 rounds to 2 places; values outside the
            // short range throw from Convert.ToInt16.
            return num.slRound(Convert.ToInt16(Math.Truncate(decimals)));
        }


        /// <summary>
        /// Returns the absolute value of the number specified
        /// </summary>
        /// <param name="num">The number to get the absolute value from</param>
        /// <returns>The absolute value of the specified number</returns>
        public decimal Abs(decimal num)
        {
            return Math.Abs(num);
        }

        /// <summary>
        /// Returns a new number where the fractional part has been removed from the number specified
        /// </summary>
        /// <param name="num">The number to truncate</param>
        /// <returns>The number without the fractional part</returns>
        public decimal Trunc(decimal num)
        {
            return Math.Truncate(num);
        }

        #endregion

        #region "Strings Functions"
        /// <summary>
        /// Returns a new string from a starting start extending by len characters
        /// </summary>
        public string Substr(string s, Int32 Start, Int32 Len)
        {
            // Returns empty instead of throwing when the range does not fit: "abcdef" with Start 4
            // and Len 2 gives "ef", with Len 3 gives "".
            var result = System.String.Empty;
            if (!System.String.IsNullOrEmpty(s))
                if (Len <= s.Length - Start)
                    if (Start < s.Length)
                        result = s.Substring(Start, Len);
            return result;
        }

        //PadLeft

        public string PadLeft(string s, int totalWidth, char c)
        {
            // Null or empty input yields a string of totalWidth copies of c.
            var result = String.Empty;

            if (String.IsNullOrEmpty(s))
            {
                return result.PadLeft(totalWidth, c);
            }
            else
                if (s.Trim().Length > totalWidth)
                    return s.Substring(0, totalWidth);
                else
                    return s.PadLeft(totalWidth, c);
        }


        #endregion

        /// <summary>
        /// Converts the given decimal into its string representation
        /// </summary>
        /// <param name="n">the decimal value to convert</param>
        /// <returns>The string representation of the decimal value</returns>
        public string ToString(decimal n)
        {
            // Uses the current culture, unlike the fixed formula separators.
            return n.ToString();
        }
    }
}
