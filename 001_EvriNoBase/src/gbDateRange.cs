/*
 * Supplies fixed lower and upper date bounds; each access constructs a new DateTime at midnight.
 */
using System;

namespace EvriNo.Base
{
    public static class gbDateRange
    {
        public static DateTime MinDate
        {
            get { return new DateTime(1900, 01, 01); }
        }

        public static DateTime MaxDate
        {
            get { return new DateTime(2999, 12, 31); }
        }
    }
}
