/*
 * Builds one document row and two detail rows by hand, passes them to SoftoneSynchronisation's
 * private ComInvoiceDocument or ItemInvoiceDocument, and checks the resulting SoftOneInvoice field
 * by field. The document TYPE selects the header: types 0 and 3 give a sales header, 4 a purchase
 * header and 2 an item header.
 */
using System.Data;
using System.Linq;
using System.Reflection;
using TalriRel.Entities;
using Xunit;

namespace TalriRel.Tests
{
    /// <summary>The Softone document that the commercial and item document syncs post for a SYSTEM_DOC_TO_SEND row.</summary>
    public class SoftoneDocumentTests
    {
        /// <summary>
        /// Only type 2 uses ItemInvoiceDocument; every other type goes through ComInvoiceDocument.
        /// </summary>
        private static SoftOneInvoice Build(string type)
        {
            var doc = new DataTable();
            foreach (var column in new[] { "ID", "TYPE", "DOTBOID", "SERBOID", "WARBOID", "BRABOID", "WARBOID2", "BRABOID2", "SlmBOID", "CustBOID",
                "ADRBOID", "SuppBOID", "SuppSiteBOID", "PAYCODE", "SHIPCODE", "Notes", "CDATE", "ZIP", "ADDRESS", "CITY" })
                doc.Columns.Add(column);
            // The customer columns and the supplier columns are all filled, so the test shows
            // which pair each header picks: CustBOID and ADRBOID for sales, SuppBOID and
            // SuppSiteBOID for purchases.
            DataRow row = doc.Rows.Add("7", type, "7021", "7022", "1000", "2000", "1001", "2001", "35", "4711",
                "812", "5120", "913", "1002", "104", "urgent", "2024-03-05 14:07", "10431", "Stadiou 5", "Athens");
            var dod = new DataTable();
            foreach (var column in new[] { "DOCID", "BOID", "DISCOUNT", "Price", "ITEMS" })
                dod.Columns.Add(column);
            // Both detail rows carry DOCID 7, the ID of the document row.
            dod.Rows.Add("7", "501", "0", "12", "3");
            dod.Rows.Add("7", "502", "5", "4", "1");
            string method = type == "2" ? "ItemInvoiceDocument" : "ComInvoiceDocument";
            return (SoftOneInvoice)typeof(global::TalriRel.TalriRel).Assembly.GetType("TalriRel.Functions.SoftoneSynchronisation")
                .GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { row, dod });
        }

        [Theory]
        [InlineData("0", "SALDOC")]
        [InlineData("3", "SALDOC")]
        [InlineData("4", "PURDOC")]
        [InlineData("2", "ITEDOC")]
        public void DocumentRowBecomesTheSoftoneDocumentOfItsType(string type, string expected)
        {
            SoftOneInvoice invoice = Build(type);
            SoftOneInvoice.Data data = invoice.DATA;
            Assert.Equal(new[] { "SetData", expected }, new[] { invoice.SERVICE, invoice.OBJECT });
            // The second detail row is checked. It becomes LINENUM 9000002, with BOID 502 as MTRL,
            // DISCOUNT 5 as DISC1PRC, Price 4 and ITEMS 1 as QTY1. Its WHOUSE is the document's
            // WARBOID 1000, except for item documents, where it is null.
            var line = data.ITELINES[1];
            Assert.Equal(new object[] { 9000002, 502, 5m, 4m, 1m, type == "2" ? null : "1000" },
                new object[] { line.LINENUM, line.MTRL, line.DISC1PRC, line.PRICE, line.QTY1, line.WHOUSE });
            if (expected == "SALDOC")
            {
                var s = data.SALDOC.Single();
                // CDATE, given to the minute, comes back as TRNDATE with ":00" seconds appended.
                // PAYCODE and SHIPCODE appear only in the sales header.
                Assert.Equal(new[] { "7021", "7022", "1000", "2000", "35", "4711", "812", "1002", "104", "urgent", "2024-03-05 14:07:00" },
                    new[] { s.FPRMS, s.SERIES, s.WHOUSE, s.BRANCH, s.PRSN, s.TRDR, s.TRDBRANCH, s.PAYMENT, s.SHIPMENT, s.REMARKS, s.TRNDATE });
                // A sales document carries ZIP, ADDRESS and CITY in its single MTRDOC entry.
                Assert.Equal(new[] { "10431", "Stadiou 5", "Athens" }, new[] { data.MTRDOC.Single().SHPZIP, data.MTRDOC[0].SHIPPINGADDR, data.MTRDOC[0].SHPCITY });
                Assert.Null(data.PURDOC);
            }
            else if (expected == "PURDOC")
            {
                var p = data.PURDOC.Single();
                Assert.Equal(new[] { "7021", "7022", "1000", "2000", "35", "5120", "913", "urgent", "2024-03-05 14:07:00" },
                    new[] { p.FPRMS, p.SERIES, p.WHOUSE, p.BRANCH, p.PRSN, p.TRDR, p.TRDBRANCH, p.REMARKS, p.TRNDATE });
                Assert.Null(data.SALDOC);
                Assert.Null(data.MTRDOC);
            }
            else
            {
                var i = data.ITEDOC.Single();
                Assert.Equal(new[] { "7021", "7022", "1000", "2000", "35", "urgent", "2024-03-05 14:07:00" },
                    new[] { i.FPRMS, i.SERIES, i.WHOUSE, i.BRANCH, i.PRSN, i.REMARKS, i.TRNDATE });
                // An item document's MTRDOC holds the second warehouse and branch, WARBOID2 and
                // BRABOID2, rather than a shipping address.
                Assert.Equal(new[] { "1001", "2001" }, new[] { data.MTRDOC.Single().WHOUSESEC, data.MTRDOC[0].BRANCHSEC });
            }
        }
    }
}
