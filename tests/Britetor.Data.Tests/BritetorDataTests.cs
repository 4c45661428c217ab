/*
 * Checks data objects and their collections. A collection made by a factory from an IslAppContext,
 * or given a data context by hand, hands out new objects with defaults and stores added objects as
 * rows in its context's DataSet. Setting a decimal property rounds it, either to a fixed count of
 * decimals or to counts read from the context. TestAppContext supplies those counts: 2 decimals
 * for currency EUR and 1 for module pl, kind ho.
 */
using System.Data;
using System.Linq;
using Britetor.Data.DataObjects;
using Britetor.Data.Structure;
using DalreTix.Base.Interfaces;
using Xunit;

namespace Britetor.Data.Tests
{
    /// <summary>The host's session: one currency (gxCurrency) with 2 decimals, hours with 1.</summary>
    public class TestAppContext : IslAppContext
    {
        /// <summary>
        /// Only gxCurrency gets a table; any other name gets null. The one row gives EUR 2 value
        /// decimals.
        /// </summary>
        public DataTable GetLookupTable(string tableName)
        {
            if (tableName != "gxCurrency") return null;
            var table = new DataTable(tableName);
            table.Columns.Add("gxID", typeof(string));
            table.Columns.Add("gxValueDecs", typeof(short));
            table.Rows.Add("EUR", (short)2);
            return table;
        }

        public short? GetDecimalPlaces(string module, string kind)
        {
            // 1 decimal for the pair pl and ho; null for every other pair.
            return module == "pl" && kind == "ho" ? (short?)1 : null;
        }
    }

    public class DataObjectTests
    {
        private static plCoverageCodeNumCollection NewCollection()
        {
            var collection = new plCoverageCodeNumCollection();
            // This collection is built without a factory, so its data context is set by hand
            // before New or Add is used.
            collection.DataObjectContext = new plCoverageCodeNumDataContext();
            return collection;
        }

        [Fact]
        public void NewObjectGetsDefaultsAndIsStoredInTheContextTable()
        {
            var collection = NewCollection();
            plCoverageCodeNumDataObject item = collection.New();
            item.Code = "IKA";
            item.Description = "Main fund";
            // Add returns the index of the new item, 0 for the first one.
            Assert.Equal(0, collection.Add(item));

            // RevNum 1 and IsUserDefined 1 are not set by the test, so they come from New.
            Assert.Equal(1, item.RevNum);
            Assert.Equal((short)1, item.IsUserDefined);
            // Properties are stored in pl-prefixed columns, such as Code in plCode and ID in plID.
            DataRow row = collection.DataContext.Data.Tables["plCoverageCodeNum"].Rows[0];
            Assert.Equal("IKA", row["plCode"]);
            Assert.Equal(item.ID, row["plID"]);
            Assert.Same(item, collection.Find(p => p.Code == "IKA"));
            Assert.Empty(collection.FindAll(p => p.Code == "X"));
        }

        [Fact]
        public void RulesReportTheNullCodeUntilItIsSet()
        {
            plCoverageCodeNumDataObject item = NewCollection().New();
            item.Description = "Main fund";

            // Description is set, so the only broken rule reported is the null Code.
            Assert.Equal(new[] { "Code cannot be null" }, item.GetBrokenRules().Select(r => r.Description));
            item.Code = "IKA";
            Assert.True(item.IsValid);
        }

        [Fact]
        public void FactorsAreRoundedToSevenDecimals()
        {
            plCoverageCodeNumDataObject item = NewCollection().New();
            item.EmployeeFactor = 0.123456789m;
            // 0.123456789 rounded at the seventh decimal gives 0.1234568.
            Assert.Equal(0.1234568m, item.EmployeeFactor);
        }

        [Fact]
        public void SalaryIsRoundedToTheDecimalsOfItsCurrency()
        {
            plEmploymentCollection collection = plEmploymentCollectionFactory.Create(new TestAppContext());
            plEmploymentDataObject employment = collection.New();

            employment.Salary = 50.125m;
            Assert.Equal(50.125m, employment.Salary);   // no currency yet: kept as given
            // Once CurrID is EUR, setting again rounds to EUR's 2 decimals, so 50.125 becomes
            // 50.13: the half goes away from zero, not to the even 50.12.
            employment.CurrID = "EUR";
            employment.Salary = 50.125m;
            Assert.Equal(50.13m, employment.Salary);
        }

        [Fact]
        public void HeaderWagesAreRoundedToTheDecimalsOfItsCurrency()
        {
            var appContext = new TestAppContext();
            plHeaderAPDCollection collection = plHeaderAPDCollectionFactory.Create(appContext);
            // The test registers a gxCurrency value provider, reading the same app context, on the
            // collection's data context before setting the currency.
            collection.DataObjectContext.ValueProviders.Register("gxCurrency", new Glx.ValueProviders.gxCurrencyValueProvider { AppContext = appContext });
            plHeaderAPDDataObject header = collection.New();
            header.Currid = "EUR";
            header.TotalWages = 1234.567m;
            Assert.Equal(1234.57m, header.TotalWages);
        }

        [Fact]
        public void DurationIsRoundedToTheHoursDecimalsOfTheApplication()
        {
            plPayShiftDefDataObject shift = plPayShiftDefCollectionFactory.Create(new TestAppContext()).New();
            // Rounding 7.45 to the 1 decimal given for pl and ho gives 7.5, so halves go away from
            // zero.
            shift.Duration = 7.45m;
            Assert.Equal(7.5m, shift.Duration);
        }

        [Fact]
        public void TeaxHeaderTakesAFourDigitYear()
        {
            plHeaderTeaxCollection collection = plHeaderTeaxCollectionFactory.Create(new TestAppContext());
            plHeaderTeaxDataObject header = collection.New();
            // The year is a four-character string, and Add returning 0 shows the header was taken.
            header.ForYear = "2024";
            Assert.Equal(0, collection.Add(header));
        }
    }
}
