/*
 * Checks the back-office client. It covers login and the guard that refuses a call while the same
 * call is still running. It also covers behaviour with no reachable service, a document query's
 * URL, summary report and invoice posting, and how SummaryReport parses and shows its dates. Each
 * client test aims the static ReadXml.Connection, through ClientFor, either at a FakeService URL
 * or at a local port where nothing listens. One test chains two services, so that invoice lines
 * read back through ScreenTools.ReadLines are posted again and their mapping can be traced.
 */
using System.Collections.ObjectModel;
using System.Data;
using System.Threading.Tasks;
using AlnoRex3PL.Tests;
using AlnoRexUser.Entities;
using AlnoRexUser.Functions;
using AlnoRexUser.Views;
using AlnoRexWMS.Settings;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AlnoRexUser.Tests
{
    /// <summary>
    /// The back-office client's calls for its jobs (log-in, document browsers, XVAN summary
    /// reports) against a stand-in of the service on this machine (ReadXml's Service row points
    /// at it, as Connection.xml does).
    /// </summary>
    public class RestRequestsTests
    {
        /// <summary>
        /// Two-row XML in the form the service returns query results; the Greek element name checks
        /// that such names become DataSet column names.
        /// </summary>
        private const string Rows = "<NewDataSet><Table><ID>11</ID><ΚΩΔΙΚΟΣ>ΤΔΑ-11</ΚΩΔΙΚΟΣ></Table><Table><ID>12</ID><ΚΩΔΙΚΟΣ>ΤΔΑ-12</ΚΩΔΙΚΟΣ></Table></NewDataSet>";

        /// <summary>
        /// Takes a bare URL so that tests can also aim at an address with no service behind it.
        /// </summary>
        private static RestRequests ClientFor(string url)
        {
            DataSet connection = new DataSet();
            DataTable table = connection.Tables.Add("Service");
            table.Columns.Add("ServerIP");
            table.Columns.Add("ServiceName");
            table.Rows.Add(url, "TalriRel");
            ReadXml.Connection = connection;
            return new RestRequests();
        }

        [Fact]
        public async Task LoginReadsTheUserTheServiceSends()
        {
            using (FakeService service = new FakeService("{\"MobileLoginResult\":{\"ID\":\"7\",\"Username\":\"eleni\",\"FullName\":\"Eleni K\",\"usertype\":{\"ID\":\"2\",\"Description\":\"User\"}}}"))
            {
                User user = await ClientFor(service.Url).MobileLogin("eleni", "pass");

                Assert.Equal("/MobStoreService/MobileLogin", service.PathAndQuery);
                Assert.Equal("pass", (string)JObject.Parse(service.Body)["Password"]);
                Assert.Equal("Eleni K", user.FullName);
                Assert.Equal("User", user.usertype.Description);
            }
        }

        [Fact]
        public async Task ALoginWhileOneIsRunningIsRefused()
        {
            using (FakeService service = new FakeService("{\"MobileLoginResult\":{\"Username\":\"eleni\"}}"))
            {
                RestRequests request = ClientFor(service.Url);
                // The first call is started but not awaited, so it is still running when the
                // second begins; the client refuses the second with null instead of queuing it.
                Task<User> first = request.MobileLogin("eleni", "pass");
                User second = await request.MobileLogin("eleni", "pass");

                Assert.Null(second);
                // The refusal does not cancel the first call, which still returns the service's
                // user.
                Assert.Equal("eleni", (await first).Username);
            }
        }

        [Fact]
        public async Task ADocumentPostedWhileOneIsRunningIsRefusedEveryTime()
        {
            using (FakeService service = new FakeService("{\"InsertComInvoiceResult\":1}"))
            {
                RestRequests request = ClientFor(service.Url);
                Task<int> first = request.PostComInvoice(new ComInvoice { ID = "9" });
                int second = await request.PostComInvoice(new ComInvoice { ID = "9" });
                // Refusing the second call must leave the guard held by the first, so this third
                // call is refused too.
                Task<int> third = request.PostComInvoice(new ComInvoice { ID = "9" });

                Assert.Equal(0, second);
                // Refused at once, with nothing sent, as the second was.
                Assert.True(third.IsCompleted);
                Assert.Equal(0, await third);
                Assert.Equal(1, await first);
            }
        }

        [Fact]
        public async Task NoServiceGivesNoUser()
        {
            // Nothing listens on loopback port 1, so the request fails and login yields null
            // instead of an exception.
            Assert.Null(await ClientFor("http://127.0.0.1:1/MobStoreService").MobileLogin("eleni", "pass"));
        }

        [Fact]
        public async Task PurchaseDocumentsAreAskedWithTheirTypeAndFilters()
        {
            using (FakeService service = new FakeService(new JObject { ["GetComInvoicesResult"] = Rows }.ToString()))
            {
                // Arguments are positional and appear in the query string in that order, with
                // empty ones kept as empty values such as CusName=.
                DataSet ds = await ClientFor(service.Url).GetComInvoices("4", "3,5", "", "", "Alfa", "S01", "2024-01-01", "2024-01-31", "1", "", "9", "eleni");

                // StartsWith lets further query parameters follow USERNAME.
                Assert.StartsWith("/MobStoreService/GetComInvoices?dottype=4&DotIDs=3,5&CusName=&CusCode=&SupName=Alfa&SupCode=S01&DateFrom=2024-01-01&DateTo=2024-01-31&WarIDs=1&War2IDs=&BRWID=9&USERNAME=eleni", service.PathAndQuery);
                // Each Table element becomes one row, giving 2 rows, with the second code in row
                // 1.
                Assert.Equal(2, ds.Tables[0].Rows.Count);
                Assert.Equal("ΤΔΑ-12", ds.Tables[0].Rows[1]["ΚΩΔΙΚΟΣ"]);
            }
        }

        [Fact]
        public async Task ASummaryReportIsPostedWithItsLines()
        {
            using (FakeService service = new FakeService("{\"InsertSummaryReportResult\":1}"))
            {
                SummaryReport report = new SummaryReport
                {
                    ID = "r1",
                    WarehouseID = "2",
                    Notes = "Δρομολόγιο",
                    Lines = new ObservableCollection<Item> { new Item { ID = "40", Code = "A-40", Quantity = 3 } }
                };

                // The report is posted as the body itself, so ID sits at the top level, whereas
                // PostComInvoice nests its invoice under cominvoice.
                int result = await ClientFor(service.Url).PostSummaryReport(report);

                Assert.Equal(1, result);
                Assert.Equal("POST", service.Method);
                Assert.Equal("/MobStoreService/PostInsertSummaryReport", service.PathAndQuery);
                JObject body = JObject.Parse(service.Body);
                Assert.Equal("r1", (string)body["ID"]);
                Assert.Equal("A-40", (string)body["Lines"][0]["Code"]);
                Assert.Equal(3, (float)body["Lines"][0]["Quantity"]);
            }
        }

        [Fact]
        public async Task AReopenedDocumentIsSavedAgainWithItsLinesSecondQuantityDiscountAndLot()
        {
            // GetInvoiceLines answers with the columns the service selects from DOD (and LOT.CODE).
            string lines = "<NewDataSet><Table><ID>5</ID><STOID>40</STOID><CODE>A-40</CODE><ITEMS>3</ITEMS><ITEMSB>6</ITEMSB><PRICE>2</PRICE>" +
                "<DISC>1</DISC><DISCOUNT_A>10</DISCOUNT_A><LOTID>77</LOTID><LOTCODE>L-77</LOTCODE></Table></NewDataSet>";
            // ReadLines turns the GetInvoiceLines DataSet into Items; the second FakeService then
            // captures what PostComInvoice sends for those same Items.
            ObservableCollection<Item> read;
            using (FakeService service = new FakeService(new JObject { ["GetInvoiceLinesResult"] = lines }.ToString()))
                read = ScreenTools.ReadLines(await ClientFor(service.Url).GetInvoiceLines("9"));

            using (FakeService service = new FakeService("{\"InsertComInvoiceResult\":1}"))
            {
                Assert.Equal(1, await ClientFor(service.Url).PostComInvoice(new ComInvoice { ID = "9", Lines = read }));
                JToken line = JObject.Parse(service.Body)["cominvoice"]["Lines"][0];
                // Traced mapping: ID 5 goes out as MBID, ITEMSB 6 as QuantityB, DISCOUNT_A 10 as
                // DiscountA, and LOTID 77 as LotID.
                Assert.Equal("5", (string)line["MBID"]);
                Assert.Equal(6, (float)line["QuantityB"]);
                Assert.Equal(10, (float)line["DiscountA"]);
                Assert.Equal("77", (string)line["LotID"]);
            }
        }

        [Fact]
        public async Task TheDeleteCheckWithoutServiceAnswersWithAReason()
        {
            // With no service the check still returns a string, starting with 0#, instead of
            // throwing.
            string answer = await ClientFor("http://127.0.0.1:1/MobStoreService").CheckForDeleteSummaryReport("r1");

            Assert.StartsWith("0#", answer);
        }

        [Fact]
        public void ASummaryDateIsReadMonthFirstAndKeptDayFirst()
        {
            // The setter takes the first number as the month, and _SummaryDate keeps the result as
            // day, month and two-digit year.
            SummaryReport report = new SummaryReport { SummaryDate = "05/04/2024" };

            // The expected text is formatted in the current culture, whose date separator replaces
            // the slashes, so the test holds under any culture.
            Assert.Equal(new System.DateTime(2024, 5, 4).ToString("dd/MM/yy"), report._SummaryDate);
        }

        [Fact]
        public void DatesWrittenBackAsShownKeepTheirDay()
        {
            // The input's day is above 12, so it only parses month first. After the shown
            // day-first value is written back, both properties must still give the same day.
            SummaryReport report = new SummaryReport { SummaryDate = "03/14/2024", Date0 = "03/14/2024" };

            report.SummaryDate = report.SummaryDate;
            report.Date0 = report.Date0;

            Assert.Equal(new System.DateTime(2024, 3, 14).ToString("dd/MM/yy"), report.SummaryDate);
            Assert.Equal(report.SummaryDate, report.Date0);
        }
    }
}
