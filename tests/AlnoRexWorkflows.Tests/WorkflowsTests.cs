/*
 * Checks the workflows RestRequests client in the same way as the WMS client. Each test starts a
 * FakeService that answers with fixed JSON and writes the WMS settings' static ReadXml.Connection
 * so a new client goes to that service. After one call, it asserts the recorded method, path with
 * query, body, and the decoded result. Browser searches get DataSet XML inside a property named
 * after the route with Result appended. Saves post JSON and read back a number or a string, and
 * login also carries the department the user chose.
 */
using System.Data;
using System.Threading.Tasks;
using AlnoRex3PL.Tests;
using AlnoRexWMS.Settings;
using AlnoRexWorkflows.Functions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AlnoRexWorkflows.Tests
{
    /// <summary>
    /// The workflows client's calls for its jobs (login, departments, the order and receipt
    /// browsers) against a stand-in of the service on this machine (ReadXml's Service row points
    /// at it, as Connection.xml does).
    /// </summary>
    public class RestRequestsTests
    {
        /// <summary>
        /// Two table rows in DataSet XML; tests check the count and the CODE values WD-5 and WD-6.
        /// </summary>
        private const string Rows = "<NewDataSet><Table><ID>5</ID><CODE>WD-5</CODE></Table><Table><ID>6</ID><CODE>WD-6</CODE></Table></NewDataSet>";

        private static RestRequests ClientFor(FakeService service)
        {
            DataSet connection = new DataSet();
            DataTable table = connection.Tables.Add("Service");
            table.Columns.Add("ServerIP");
            table.Columns.Add("ServiceName");
            table.Rows.Add(service.Url, "TalriRel");
            // The same static table the WMS client reads, so the latest assignment is the one the
            // next client is pointed at.
            ReadXml.Connection = connection;
            return new RestRequests();
        }

        private static string Wrapped(string result, object value)
        {
            // For example, Wrapped("SearchReceiptsBrowserResult", Rows) gives
            // {"SearchReceiptsBrowserResult":"<NewDataSet>…"} on one line.
            return new JObject { [result] = JToken.FromObject(value) }.ToString(Formatting.None);
        }

        [Fact]
        public async Task LoginSendsTheChosenDepartment()
        {
            using (FakeService service = new FakeService("{\"MobileLoginResult\":{\"ID\":\"4\",\"Username\":\"maria\",\"FullName\":\"Maria P\",\"usertype\":{\"ID\":\"1\",\"Description\":\"User\"}}}"))
            {
                // The department ID is the third argument and goes in the body as DepartmentID,
                // beside the username and password.
                var user = await ClientFor(service).MobileLogin("maria", "secret", "3");

                Assert.Equal("POST", service.Method);
                Assert.Equal("/MobStoreService/MobileLogin", service.PathAndQuery);
                Assert.Equal("secret", (string)JObject.Parse(service.Body)["Password"]);
                Assert.Equal("3", (string)JObject.Parse(service.Body)["DepartmentID"]);
                Assert.Equal("Maria P", user.FullName);
                Assert.Equal("User", user.usertype.Description);
                // The answer has no department property, so the user's department stays null even
                // though a DepartmentID was sent.
                Assert.Null(user.department);
            }
        }

        [Fact]
        public async Task AnUnreadableLoginAnswerGivesNoUser()
        {
            using (FakeService service = new FakeService("not json"))
            {
                // A body that is not JSON gives a null user rather than an exception.
                var user = await ClientFor(service).MobileLogin("maria", "wrong", "3");

                Assert.Null(user);
            }
        }

        [Fact]
        public async Task TheDepartmentListComesBackAsRows()
        {
            using (FakeService service = new FakeService(Wrapped("FillMobileComboboxResult", "<NewDataSet><Table><ID>3</ID><DESCRIPTION>Κοπή</DESCRIPTION><ISCONTROLDP>true</ISCONTROLDP></Table></NewDataSet>")))
            {
                // The column list and a table expression with a where clause are passed as two raw
                // query values, and the recorded path shows them as written.
                DataSet ds = await ClientFor(service).FillMobileCombobox("a.ID,a.DESCRIPTION,a.ISCONTROLDP", "WFDepartment a where a.active=1");

                Assert.Equal("/MobStoreService/FillMobileCombobox?columns=a.ID,a.DESCRIPTION,a.ISCONTROLDP&table=WFDepartment a where a.active=1", service.PathAndQuery);
                // Greek text has to survive the trip through JSON and DataSet XML unchanged.
                Assert.Equal("Κοπή", ds.Tables[0].Rows[0]["DESCRIPTION"]);
                // Values read from the XML come back as text, so the flag is parsed from its
                // string.
                Assert.True(bool.Parse(ds.Tables[0].Rows[0]["ISCONTROLDP"].ToString()));
            }
        }

        [Fact]
        public async Task OrganisingOrdersSearchesTheUsersDepartment()
        {
            using (FakeService service = new FakeService(Wrapped("SearchCommandsBrowserResult", Rows)))
            {
                // The seven arguments map in order to DateFrom, DateTo, WDOCID, BOCODE, BRWID,
                // USERNAME and DepartmentID.
                DataSet ds = await ClientFor(service).SearchCommandsBrowser("01/01/2024", "31/01/2024", "", "", "12", "maria", "3");

                Assert.Equal("/MobStoreService/SearchCommandsBrowser?DateFrom=01/01/2024&DateTo=31/01/2024&WDOCID=&BOCODE=&BRWID=12&USERNAME=maria&DepartmentID=3", service.PathAndQuery);
                Assert.Equal(2, ds.Tables[0].Rows.Count);
                Assert.Equal("WD-6", ds.Tables[0].Rows[1]["CODE"]);
            }
        }

        [Fact]
        public async Task OrdersToAndFromTheDepartmentUseTheirOwnRoutes()
        {
            using (FakeService service = new FakeService(Wrapped("SearchOrderDepartmentBrowserResult", Rows)))
            {
                // The to-department and from-department browsers take the same seven arguments but
                // use their own route and result property, so each gets its own service.
                DataSet ds = await ClientFor(service).SearchOrderDepartmentBrowser("", "", "5", "", "12", "maria", "3");

                // Only the route is checked here, not the query values.
                Assert.StartsWith("/MobStoreService/SearchOrderDepartmentBrowser?", service.PathAndQuery);
                Assert.Equal("WD-5", ds.Tables[0].Rows[0]["CODE"]);
            }
            using (FakeService service = new FakeService(Wrapped("SearchOrderFromDepartmentBrowserResult", Rows)))
            {
                DataSet ds = await ClientFor(service).SearchOrderFromDepartmentBrowser("", "", "5", "", "12", "maria", "3");

                Assert.StartsWith("/MobStoreService/SearchOrderFromDepartmentBrowser?", service.PathAndQuery);
                Assert.Equal(2, ds.Tables[0].Rows.Count);
            }
        }

        [Fact]
        public async Task OrganisingReceiptsSearchesTheReceiptsBrowser()
        {
            using (FakeService service = new FakeService(Wrapped("SearchReceiptsBrowserResult", Rows)))
            {
                // The fourth argument is BOCODE; the empty dates and WDOCID still appear as empty
                // keys.
                DataSet ds = await ClientFor(service).SearchReceiptsBrowser("", "", "", "BO-1", "12", "maria", "3");

                Assert.Equal("/MobStoreService/SearchReceiptsBrowser?DateFrom=&DateTo=&WDOCID=&BOCODE=BO-1&BRWID=12&USERNAME=maria&DepartmentID=3", service.PathAndQuery);
                Assert.Equal("5", ds.Tables[0].Rows[0]["ID"]);
            }
        }

        [Fact]
        public async Task ADepartmentIsSavedAsItsTable()
        {
            // The answer is written out directly, with the result as a JSON number.
            using (FakeService service = new FakeService("{\"SaveDepartmentResult\":8}"))
            {
                DataSet ds = new DataSet();
                DataTable dt = ds.Tables.Add("Table1");
                dt.Columns.Add("CODE");
                dt.Columns.Add("DESCRIPTION");
                dt.Rows.Add("CUT", "Κοπή");

                int result = await ClientFor(service).SaveDepartment(ds);

                Assert.Equal(8, result);
                Assert.Equal("POST", service.Method);
                Assert.Equal("/MobStoreService/SaveDepartment", service.PathAndQuery);
                // The DataSet goes out as JSON text under Parameter, with each table an array of
                // row objects keyed by column name, so Table1[0] is the first row.
                JObject sent = JObject.Parse((string)JObject.Parse(service.Body)["Parameter"]);
                Assert.Equal("Κοπή", (string)sent["Table1"][0]["DESCRIPTION"]);
            }
        }

        [Fact]
        public async Task SyncErrorTypesAreSentAsTypes()
        {
            using (FakeService service = new FakeService("{\"ClearMbSyncErrorTypesResult\":1}"))
            {
                // Types is one string of quoted, comma-separated names, sent as given.
                int result = await ClientFor(service).ClearMbSyncErrorTypes("'SyncBO2WMS','SyncWMS2BO'");

                Assert.Equal(1, result);
                Assert.Equal("/MobStoreService/ClearMbSyncErrorTypes", service.PathAndQuery);
                Assert.Equal("'SyncBO2WMS','SyncWMS2BO'", (string)JObject.Parse(service.Body)["Types"]);
            }
        }

        [Fact]
        public async Task UsersAreAddedToADepartment()
        {
            using (FakeService service = new FakeService("{\"AddUserToDepartmentResult\":\"2\"}"))
            {
                // Department ID first, then comma-separated user IDs; the answer here is the JSON
                // string "2", returned as text.
                string result = await ClientFor(service).PostAddUserToDepartment("3", "4,9");

                Assert.Equal("2", result);
                Assert.Equal("/MobStoreService/PostAddUserToDepartment", service.PathAndQuery);
                JObject body = JObject.Parse(service.Body);
                Assert.Equal("4,9", (string)body["UserIDs"]);
                Assert.Equal("3", (string)body["DepartmentID"]);
            }
        }
    }
}
