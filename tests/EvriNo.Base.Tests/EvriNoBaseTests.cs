/*
 * Checks gbDateFuncs searches for the next date that matches lists of months, days and weekdays,
 * gbFuncs rounding and string helpers, and gbMessageLogger numbering, codes, duplicate filtering
 * and reloading from its DataSet. TestItem and TestLogger are the concrete item and logger types
 * that the generic logger needs, and TestItem gives a fixed text for each message code.
 */
using System;
using System.Collections.Generic;
using DalreTix.Base.Trace;
using EvriNo.Base.Functions;
using EvriNo.Base.Trace;
using Xunit;

namespace EvriNo.Base.Tests
{
    public class TestItem : gbMessageLoggerItem
    {
        /// <summary>
        /// The logger builds each description around this text, so "Message 42" shows up in the
        /// description asserted below.
        /// </summary>
        public override string GetQualifiedMessage(int moduleCode, int messageCode)
        {
            return "Message " + messageCode;
        }
    }

    public class TestLogger : gbMessageLogger<TestItem>
    {
        public TestLogger() { }
        /// <summary>
        /// Rebuilds a logger from a DataSet, as returned by GetAllMessages.
        /// </summary>
        public TestLogger(System.Data.DataSet ds) : base(ds) { }
    }

    public class DateFuncsTests
    {
        [Fact]
        public void NextDateInDaysOfWeekFindsTheNextListedWeekday()
        {
            // Wednesday 6 March 2024 -> the next Monday (1)
            Assert.Equal(new DateTime(2024, 3, 11), gbDateFuncs.GetNextDateInDaysOfWeek(new DateTime(2024, 3, 6), new List<int> { 1 }));
        }

        [Fact]
        public void NextDateInListedMonthAndWeekdayCanBeTheFirstOfTheMonth()
        {
            // Wednesday 10 January 2024, February only, Thursdays (4): Thursday 1 February 2024
            Assert.Equal(new DateTime(2024, 2, 1), gbDateFuncs.GetNextDateInDaysOfWeek(new DateTime(2024, 1, 10), new List<int> { 2 }, null, new List<int> { 4 }));
        }

        [Fact]
        public void NextDateInListedMonthAndDayCanBeTheFirstOfTheMonth()
        {
            // From 10 January 2024, with month 2 and day 1 listed, the first match is 1 February
            // 2024.
            Assert.Equal(new DateTime(2024, 2, 1), gbDateFuncs.GetNextDateInDays(new DateTime(2024, 1, 10), new List<int> { 2 }, new List<int> { 1 }));
        }

        [Fact]
        public void NextDateInMonthsStartsOnTheFirstOfTheMonth()
        {
            // From 31 January 2024, with only March listed, February is skipped and the result is
            // 1 March 2024.
            Assert.Equal(new DateTime(2024, 3, 1), gbDateFuncs.GetNextDateInMonths(new DateTime(2024, 1, 31), new List<int> { 3 }));
        }

        [Fact]
        public void WeekOfMonthAndLastDayMatching()
        {
            bool isLast;
            // Sunday 3 March 2024 is in week 1 and is not the last week; 31 March is in week 5 and
            // sets isLast. Day 32 in the list matches only the month's last day, so it matches 29
            // February 2024 but not the 28th.
            Assert.Equal(1, gbDateFuncs.WeekOfMonth(new DateTime(2024, 3, 3), out isLast));
            Assert.False(isLast);
            Assert.Equal(5, gbDateFuncs.WeekOfMonth(new DateTime(2024, 3, 31), out isLast));
            Assert.True(isLast);
            Assert.True(gbDateFuncs.DateMatchesDays(new DateTime(2024, 2, 29), new List<int> { 32 }));
            Assert.False(gbDateFuncs.DateMatchesDays(new DateTime(2024, 2, 28), new List<int> { 32 }));
        }
    }

    public class FuncsTests
    {
        [Fact]
        public void RoundingTruncatesTheDecimalsAndRoundsHalvesUp()
        {
            var funcs = new gbFuncs(null);
            // The decimals count of 2.9 is cut to 2, and the half rounds up: 2.345 → 2.35.
            // RoundMax keeps seven decimals, 1.123456789 → 1.1234568, and Trunc drops the fraction
            // of 3.99.
            Assert.Equal(2.35m, funcs.Round(2.345m, 2.9m));
            Assert.Equal(1.1234568m, funcs.RoundMax(1.123456789m));
            Assert.Equal(3m, funcs.Trunc(3.99m));
        }

        [Fact]
        public void SubstrGivesEmptyWhenTheRangeDoesNotFit()
        {
            var funcs = new gbFuncs(null);
            // A start of 4 with length 2 gives "ef" (counting from 0). Length 3 would run past the
            // six characters, so the result is "". PadLeft on a longer text keeps its first three
            // characters.
            Assert.Equal("ef", funcs.Substr("abcdef", 4, 2));
            Assert.Equal("", funcs.Substr("abcdef", 4, 3));
            Assert.Equal("abc", funcs.PadLeft("abcdef", 3, '0'));
        }
    }

    public class MessageLoggerTests
    {
        [Fact]
        public void MessagesAreNumberedCodedAndNotDuplicated()
        {
            var logger = new TestLogger();
            logger.AddMessage(42, 1, slMessageLoggerItemKind.Error, "Employee", "q", "detail");
            logger.AddMessage(42, 1, slMessageLoggerItemKind.Error, "Employee", "q", "detail");
            logger.AddMessage("Check the period", slMessageLoggerItemKind.Warning);

            // The second identical AddMessage is dropped, so only the error and the warning
            // remain.
            Assert.Equal(2, logger.Messages.Count);
            TestItem error = logger.GetErrorMessages()[0];
            // The module code 1 is padded to two digits and the message code 42 to five digits:
            // "01:00042". A warning added from text alone has no full code.
            Assert.Equal("01:00042", error.MessageFullCode);
            Assert.Equal("[Employee] Message 42 detail", error.MessageDescription);
            Assert.Equal(1, error.MessageNumber);
            Assert.Null(logger.GetWarningMessages()[0].MessageFullCode);
            Assert.True(logger.HasErrors());
            Assert.False(logger.HasQuestions());
        }

        [Fact]
        public void LoggerLoadsBackFromItsDataSet()
        {
            var logger = new TestLogger();
            logger.AddMessage(7, 12, slMessageLoggerItemKind.Information, "Payroll");

            var loaded = new TestLogger(logger.GetAllMessages());

            Assert.Single(loaded.Messages);
            // Message 7 of module 12 comes back as "12:00007" with its kind; an empty DataSet
            // gives no messages.
            Assert.Equal("12:00007", loaded.Messages[0].MessageFullCode);
            Assert.Equal(slMessageLoggerItemKind.Information, loaded.Messages[0].SLKind);
            Assert.Empty(new TestLogger(new System.Data.DataSet()).Messages);
        }
    }
}
