using System;
using System.Collections.Generic;
using System.Linq;

namespace EvriNo.Base.Functions
{
    /// <summary>
    /// Schedule helpers; weekdays are numbered Monday 1 to Sunday 7, weeks of month 1 to 6, days 1
    /// to 31.
    /// </summary>
    public class gbDateFuncs
    {
        /// <summary>
        /// Get the first date found in the current or next dates that fits in the given date and the days of week
        /// </summary>
        /// <param name="date">The date to start the examination</param>
        /// <param name="daysOfWeek">List of SltimePlanSelectionPeriodWeekday</param>
        /// <returns>The date that fits into the given week days</returns>
        public static DateTime? GetNextDateInDaysOfWeek(DateTime date, List<int> daysOfWeek)
        {
            // No weekday filter means any date matches.
            if (daysOfWeek == null || daysOfWeek.Count == 0)
                return date;

            int day = GetIntDayOfWeek(date);
            // Loops forever if the list holds no value from 1 to 7.
            while (!daysOfWeek.Contains((day)))
            {
                date = date.AddDays(1);
                // Keeps the weekday number in step with the date: 7 wraps to 1.
                day = day % 7 + 1;
                
            }
            return date;

        }


        /// <summary>
        /// Determines the next date given a date and list of months, weeks of month and days of week
        /// </summary>
        /// <param name="date">The date to start the check</param>
        /// <param name="lMonths">The list of months to check against. Each month is represented by an SltimeplanPeriodMonth</param>
        /// <param name="lWeeks">The list of weeks to check against. Each week is represented by an SltimePlanSelectionPeriodWeek</param>
        /// <param name="lDaysOfWeek">The list of days to check against. Each day is represented by an SltimePlanSelectionPeriodWeekday</param>
        /// <returns>A datetime with the first date to fit into the months, weeks and days of week</returns>
        public static DateTime? GetNextDateInDaysOfWeek(DateTime date, List<int> lMonths, List<int> lWeeks, List<int> lDaysOfWeek)
        {
            return GetNextDateInDaysOfWeek(date, lMonths, lWeeks, lDaysOfWeek, false);
        }


        /// <summary>
        /// With backward set, only the weekday step moves back; month and week steps still move
        /// forward.
        /// </summary>
        public static DateTime? GetNextDateInDaysOfWeek(DateTime date, List<int> lMonths, List<int> lWeeks, List<int> lDaysOfWeek, bool backward)
        {
            int i = backward ? -1 : 1;

            bool monthOK = true;
            bool weekOK = true;
            bool dayOK = true;
            bool dayOfWeekOK = true;

            //if there are no days of week specified, return the given date, Fix for bug 18810
            if (lDaysOfWeek == null || lDaysOfWeek.Count == 0)
                return date;

            // Each pass checks again, because moving to a new month or week can undo an earlier
            // match.
            while (!DateMatchesTimePlan(date, lMonths, null, lWeeks, lDaysOfWeek, out monthOK, out weekOK, out dayOK, out dayOfWeekOK))
            {
                if (!monthOK)
                {
                    date = GetNextDateInMonths(date, lMonths);
                    // Week and weekday flags are refreshed after the jump so the steps below use
                    // the new date.
                    weekOK = DateMatchesWeekOfMonth(date, lWeeks);
                    dayOfWeekOK = DateMatchesDayOfWeek(date, lDaysOfWeek);
                }

                if (!weekOK)
                {
                    date = GetNextDateInWeeksOfMonth(date, lWeeks);
                    dayOfWeekOK = DateMatchesDayOfWeek(date, lDaysOfWeek);
                }

                // Other steps already advanced the date, so it moves a day only when the weekday
                // still misses.
                if (!dayOfWeekOK)
                    date = date.AddDays(i);
            }
            return date;
        }

        /// <summary>
        /// Finds the next date on one of the given days of month (32 meaning last day) within the
        /// given months.
        /// </summary>
        public static DateTime? GetNextDateInDays(DateTime date, List<int> lMonths, List<int> lDays)
        {
            bool monthOK = true;
            bool weekOK = true;
            bool dayOK = true;
            bool dayOfWeekOK = true;

            //if there are no days specified, return the given date, Fix for bug 18810
            if (lDays == null || lDays.Count == 0)
                return date;

            // Loops forever if no listed day can occur in a listed month, such as day 31 only in
            // February.
            while (!DateMatchesTimePlan(date, lMonths, lDays, null, null, out monthOK, out weekOK, out dayOK, out dayOfWeekOK))
            {
                if (!monthOK)
                {
                    date = GetNextDateInMonths(date, lMonths);
                    dayOK = DateMatchesDays(date, lDays);
                }

                if (!dayOK)
                    date = date.AddDays(1);
            }
            return date;
        }

        /// <summary>
        /// Moves to the first day of the next listed month, or returns the date unchanged when it
        /// already matches.
        /// </summary>
        public static DateTime GetNextDateInMonths(DateTime date, List<int> months)
        {
            int month = date.Month;
            if (months == null || months.Count == 0)
            {
                return date;
            }
            
            // Loops forever if the list holds no value from 1 to 12.
            while (!months.Contains(month))
            {
                //BUG 19759 - when the date is not the first day of month, we send it to be set to first day
                if (date.Day != 1)
                    date = new DateTime(date.Year, date.Month, 1);
                
                // Stepping from day 1 avoids AddMonths clamping, such as Jan 31 becoming Feb 28.
                date = date.AddMonths(1);
                month = month % 12 + 1;
            }
            return date;
        }

        public static DateTime GetNextDateInWeeksOfMonth(DateTime date, List<int> weeks)
        {
            if (weeks == null || weeks.Count == 0)
            {
                return date;
            }

            // Goes day by day, so week 6 alone finds the next month's last week when the current
            // one is past.
            while (!DateMatchesWeekOfMonth(date, weeks))
            {
                date = date.AddDays(1);
            }
            return date;
        }

        public static bool DateMatchesDayOfWeek(DateTime date, List<int> daysOfWeek)
        {
            if (daysOfWeek == null || daysOfWeek.Count == 0)
            {
                return true;
            }

            int day = GetIntDayOfWeek(date);
            return daysOfWeek.Contains(day);
        }

        public static bool DateMatchesWeekOfMonth(DateTime date, List<int> weeks)
        {
            if (weeks == null || weeks.Count == 0)
            {
                return true;
            }

            bool isLastWeek = false;
            int week = WeekOfMonth(date, out isLastWeek);
            // Value 6 also matches any date in the month's last week.
            return weeks.Contains(week) || (weeks.Contains(6) && isLastWeek);
        }


        public static bool DateMatchesDays(DateTime date, List<int> days)
        {
            if (days == null || days.Count == 0)
            {
                return true;
            }

            //check also if it is last day of the month for value 32
            bool isEndOfMonth = (date.Month != date.AddDays(1).Month);
            int day = date.Day;

            return days.Contains(day) || (days.Contains(32) && isEndOfMonth);
        }

        

        /// <summary>
        /// Null or empty lists count as matching; the flags report each check so callers know which
        /// part failed.
        /// </summary>
        public static bool DateMatchesTimePlan(DateTime date, List<int> months, List<int> days, List<int> weeks, List<int> daysOfWeek, out bool monthOK, out bool weekOK, out bool dayOK, out bool dayOfWeekOK )
        {
            monthOK = true;
            weekOK = true;
            dayOK = true;
            dayOfWeekOK = true;

            if (months != null && months.Count > 0)
            {
                monthOK = months.Contains(date.Month);
            }

            if (days != null && days.Count > 0)
            {
                dayOK = DateMatchesDays(date, days);
            }

            if (weeks != null && weeks.Count > 0)
            {
                weekOK = DateMatchesWeekOfMonth(date, weeks);
            }
                


            if (daysOfWeek != null && daysOfWeek.Count > 0)
            {
                dayOfWeekOK = DateMatchesDayOfWeek(date, daysOfWeek);
            }
                

            return monthOK && weekOK != false && dayOfWeekOK != false && dayOK!=false;
        }

        /// <summary>
        /// Weeks run Monday to Sunday; a partial first week counts as week 1.
        /// </summary>
        public static int WeekOfMonth(DateTime date, out bool isLastWeek)
        {
            isLastWeek = false;
            
            int week = 0;
            int day = date.Day;
            DateTime comparedWithThisDate = date;

            // Moves to the Sunday ending the date's week.
            while (comparedWithThisDate.DayOfWeek != DayOfWeek.Sunday)
                comparedWithThisDate = comparedWithThisDate.AddDays(1);

            // Counts how many whole weeks back the Sunday stays in the month: for Sunday Mar 3
            // 2024, 7 days back is in February, so week 1.
            if (comparedWithThisDate.AddDays(-7).Month != date.Month)
                week = 1;
            else if (comparedWithThisDate.AddDays(-14).Month != date.Month)
                week = 2;
            else if (comparedWithThisDate.AddDays(-21).Month != date.Month)
                week = 3;
            else if (comparedWithThisDate.AddDays(-28).Month != date.Month)
            {
                week = 4;
            }
            else if (comparedWithThisDate.AddDays(-35).Month != date.Month)
            {
                week = 5;
            }
            else
            {
                week = 6;
            }

            // Last week if the week's Sunday falls in the next month or is the month's final day;
            // week 1 never counts as last.
            isLastWeek = (comparedWithThisDate.Month != date.Month || comparedWithThisDate.AddDays(1).Month != date.Month) && week > 1;
            
            return week;
        }

        /// <summary>
        /// Converts .NET's Sunday 0 numbering to Monday 1 through Sunday 7.
        /// </summary>
        public static Int16 GetIntDayOfWeek(DateTime date)
        {
            Int16 day = 0;
            switch (date.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    day = 1;
                    break;
                case DayOfWeek.Tuesday:
                    day = 2;
                    break;
                case DayOfWeek.Wednesday:
                    day = 3;
                    break;
                case DayOfWeek.Thursday:
                    day = 4;
                    break;
                case DayOfWeek.Friday:
                    day = 5;
                    break;
                case DayOfWeek.Saturday:
                    day = 6;
                    break;
                case DayOfWeek.Sunday:
                    day = 7;
                    break;
            }
            return day;
        }


    }
}
