/*
 * Supplies fixed decimal limits and formula separators; gbFuncs.RoundMax rounds to MaxDecimals
 * places.
 */
using System;

namespace EvriNo.Base
{
    public static class gbDecimal
    {
        public static decimal MaxValue
        {
            get { return 9999999999999999m; }
        }

        public static short MaxDecimals
        {
            get { return 7; }
        }

        /// <summary>
        /// These are fixed literals, not taken from the current culture.
        /// </summary>
        public static String FormulaDecimalSeparator
        {
            get { return "."; }
        }

        public static String FormulaGroupSeparator
        {
            get { return ","; }
        }
    }
}
