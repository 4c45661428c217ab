/*
 * Static read-only properties return fixed punctuation literals, so callers build display text
 * from shared separators instead of inline strings.
 */
using DalreTix.Base;

namespace EvriNo.Base
{
    public static class gbCommonDelims
    {
        /// <summary>
        /// Carries a space on each side: "A" + dash + "B" gives "A - B".
        /// </summary>
        public static string dash
        {
            get { return " - "; }
        }

        public static string sqBracketLeft
        {
            get { return "["; }
        }

        public static string sqBracketRight
        {
            get { return "]"; }
        }

        public static string parenthesisLeft
        {
            get { return "("; }
        }

        public static string parenthesisRight
        {
            get { return ")"; }
        }

        public static string DoubleQuotedStringFormat
        {
            get { return " \"{0}\""; }
        }
    }
}
