/*
 * Checks the WMS RestRequests client end to end. Each test starts a FakeService that answers with
 * a fixed text, points a new client at that service's address through ReadXml.Connection, and
 * makes one call. It then asserts what the service recorded (HTTP method, path with query string,
 * JSON body) and what the client decoded. Search answers carry DataSet XML inside a JSON property
 * named after the route with Result appended, and AssertRows checks that both rows of Rows came
 * back. Save calls post JSON bodies and read back a number or a string.
 */
using System.Data;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using AlnoRex3PL.Tests;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Settings;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AlnoRexWMS.Tests
{
    /// <summary>
    /// The WMS client's calls for its menu jobs against a stand-in of the service on this machine
    /// (ReadXml's Service row points at it, as Connection.xml does).
    /// </summary>
    public class RestRequestsTests
    {
        /// <summary>
        /// Two rows of one table in DataSet XML form. Search tests send it through Wrapped, and
        /// AssertRows expects exactly these two rows, the second with CODE A-6.
        /// </summary>
        private const string Rows = "<NewDataSet><Table><ID>5</ID><CODE>A-5</CODE></Table><Table><ID>6</ID><CODE>A-6</CODE></Table></NewDataSet>";

        /// <summary>
        /// Builds a client aimed at the running service by passing on the address the service
        /// reports.
        /// </summary>
        private static RestRequests ClientFor(FakeService service)
        {
            return ClientFor(service.Url);
        }

        private static RestRequests ClientFor(string url)
        {
            DataSet connection = new DataSet();
            DataTable table = connection.Tables.Add("Service");
            table.Columns.Add("ServerIP");
            table.Columns.Add("ServiceName");
            table.Rows.Add(url, "TalriRel");
            // ReadXml.Connection is static, so it is set before the client is built, and the
            // latest assignment is the one the next client is pointed at.
            ReadXml.Connection = connection;
            return new RestRequests();
        }

        private static string Wrapped(string result, object value)
        {
            // Builds a one-line answer in the service's shape. For example,
            // Wrapped("GetMacAddressResult", "00-11-22") gives {"GetMacAddressResult":"00-11-22"},
            // and a number such as 12 stays a JSON number.
            return new JObject { [result] = JToken.FromObject(value) }.ToString(Formatting.None);
        }

        private static DataSet OneTable()
        {
            // One table Table1 with a single ID column and one row holding 7, which the save tests
            // look for again in the posted body.
            DataSet ds = new DataSet();
            DataTable t = ds.Tables.Add("Table1");
            t.Columns.Add("ID");
            t.Rows.Add("7");
            return ds;
        }

        private static void AssertRows(DataSet ds)
        {
            // Passes only when the client turned Rows into a table with two rows, the second with
            // CODE A-6.
            Assert.Equal(2, ds.Tables[0].Rows.Count);
            Assert.Equal("A-6", ds.Tables[0].Rows[1]["CODE"]);
        }

        [Fact]
        public async Task LoginReturnsTheServicesUser()
        {
            // The login answer is a JSON object rather than DataSet XML, and the nested usertype
            // object has to be mapped as well.
            using (FakeService service = new FakeService("{\"MobileLoginResult\":{\"ID\":\"4\",\"Username\":\"maria\",\"FullName\":\"Maria P\",\"usertype\":{\"ID\":\"1\",\"Description\":\"User\"}}}"))
            {
                User user = await ClientFor(service).MobileLogin("maria", "secret");

                // Credentials go in a POST body, not in the query string.
                Assert.Equal("POST", service.Method);
                Assert.Equal("/MobStoreService/MobileLogin", service.PathAndQuery);
                Assert.Equal("secret", (string)JObject.Parse(service.Body)["Password"]);
                Assert.Equal("Maria P", user.FullName);
                Assert.Equal("User", user.usertype.Description);
            }
        }

        [Fact]
        public async Task AnUnreadableLoginAnswerGivesNoUser()
        {
            using (FakeService service = new FakeService("not json"))
            {
                // A body that is not JSON makes MobileLogin return null rather than throw.
                Assert.Null(await ClientFor(service).MobileLogin("maria", "wrong"));
            }
        }

        [Fact]
        public async Task ItemsSearchSendsTheFilters()
        {
            using (FakeService service = new FakeService(Wrapped("SearchItemsAlnoRexResult", Rows)))
            {
                DataSet ds = await ClientFor(service).SearchItems("A1", "bolt", "2", "maria");

                // SearchItems takes four arguments, yet PAGE and LOT still go out as empty keys at
                // the end of the query.
                Assert.Equal("/MobStoreService/SearchItemsAlnoRex?CODE=A1&DESCR=bolt&BRWID=2&USERNAME=maria&PAGE=&LOT=", service.PathAndQuery);
                AssertRows(ds);
            }
        }

        [Fact]
        public async Task DocumentsSearchSendsEveryFilter()
        {
            using (FakeService service = new FakeService(Wrapped("SearchInvoicesResult", Rows)))
            {
                // The fifteen arguments map in order onto DotIDs through USERNAME. Empty strings
                // still send their key with no value, and the commas and slashes in values appear
                // as written in the recorded path.
                DataSet ds = await ClientFor(service).SearchInvoices("1,2", "", "C1", "", "", "", "", "01/01/2024", "31/01/2024", "3", "", "", "", "9", "maria");

                Assert.Equal("/MobStoreService/SearchInvoices?DotIDs=1,2&CusName=&CusCode=C1&CusAFM=&SupName=&SupCode=&SupAFM=&DateFrom=01/01/2024&DateTo=31/01/2024&WarIDs=3&War2IDs=&WDOCID=&BOCODE=&BRWID=9&USERNAME=maria", service.PathAndQuery);
                AssertRows(ds);
            }
        }

        [Fact]
        public async Task ShelvesSearch()
        {
            using (FakeService service = new FakeService(Wrapped("SearchShelvesResult", Rows)))
            {
                AssertRows(await ClientFor(service).SearchShelves("R1", "", "4", "maria"));
                Assert.Equal("/MobStoreService/SearchShelves?Code=R1&Notes=&BRWID=4&USERNAME=maria", service.PathAndQuery);
            }
        }

        [Fact]
        public async Task LotsSearch()
        {
            using (FakeService service = new FakeService(Wrapped("SearchLotResult", Rows)))
            {
                AssertRows(await ClientFor(service).SearchLot("L1", "", "", "maria"));
                // An empty BRWID argument still sends BRWID= in the query.
                Assert.Equal("/MobStoreService/SearchLot?CODE=L1&ALTERCODE=&BRWID=&USERNAME=maria", service.PathAndQuery);
            }
        }

        [Fact]
        public async Task SerialNumbersSearch()
        {
            using (FakeService service = new FakeService(Wrapped("SearchSerialNumbersResult", Rows)))
            {
                AssertRows(await ClientFor(service).SearchSerialNumbers("SN1", "", "", "maria"));
                Assert.Equal("/MobStoreService/SearchSerialNumbers?CODE=SN1&ALTERCODE=&BRWID=&USERNAME=maria", service.PathAndQuery);
            }
        }

        [Fact]
        public async Task PalletsSearch()
        {
            using (FakeService service = new FakeService(Wrapped("SearchPalletsResult", Rows)))
            {
                // SearchPallets takes three arguments and has no ALTERCODE key.
                AssertRows(await ClientFor(service).SearchPallets("P1", "", "maria"));
                Assert.Equal("/MobStoreService/SearchPallets?CODE=P1&BRWID=&USERNAME=maria", service.PathAndQuery);
            }
        }

        [Fact]
        public async Task PalletsAreNotCreatedAgainWhileACreateIsPending()
        {
            // This listener takes the connection and never answers, so the first create stays pending.
            TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint for
            // the URL.
            silent.Start();
            RestRequests client = ClientFor("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/MobStoreService");

            // Not awaited: this create stays waiting on the listener that never answers, so the
            // calls below are made while it is pending.
            Task<string> first = client.PostCreatePallets("P", "", "1", "maria", "1", "9", 2);
            // A second create made while the first is pending is expected to come back at once
            // with 0#Busy.
            Assert.Equal("0#Busy", await client.PostCreatePallets("P", "", "1", "maria", "1", "9", 2));
            Task<string> third = client.PostCreatePallets("P", "", "1", "maria", "1", "9", 2);
            // Stopping the listener ends the waiting connection so that first can finish. third
            // was already refused when it was made.
            silent.Stop();

            Assert.Equal("0#Busy", await third);
            // Awaiting first only requires it to complete without throwing; its answer is not
            // checked.
            await first;
        }

        [Fact]
        public async Task AreasAreLinkedToAWarehouse()
        {
            using (FakeService service = new FakeService(Wrapped("AddAreaToWarehouseResult", "1")))
            {
                // The warehouse ID comes first, then a comma-separated list of area IDs, sent in
                // the body as WarID and AreaIDs.
                string result = await ClientFor(service).PostAddAreaToWarehouse("3", "10,11");

                Assert.Equal("POST", service.Method);
                Assert.Equal("/MobStoreService/PostAddAreaToWarehouse", service.PathAndQuery);
                Assert.Equal("10,11", (string)JObject.Parse(service.Body)["AreaIDs"]);
                Assert.Equal("3", (string)JObject.Parse(service.Body)["WarID"]);
                Assert.Equal("1", result);
            }
        }

        [Fact]
        public async Task InventoryCommandIsSavedAsData()
        {
            using (FakeService service = new FakeService(Wrapped("SaveInventoryCommandResult", 12)))
            {
                int result = await ClientFor(service).SaveInventoryCommand(OneTable());

                Assert.Equal("/MobStoreService/SaveInventoryCommand", service.PathAndQuery);
                // The table travels as JSON text inside the data property, so the body is parsed
                // twice: once as an object, then that string back into a DataSet.
                DataSet sent = JsonConvert.DeserializeObject<DataSet>((string)JObject.Parse(service.Body)["data"]);
                Assert.Equal("7", sent.Tables["Table1"].Rows[0]["ID"]);
                // 12 comes from the JSON number in the answer, which the client returns as an int.
                Assert.Equal(12, result);
            }
        }

        [Fact]
        public async Task ReplenishmentMethodsAreSaved()
        {
            using (FakeService service = new FakeService(Wrapped("SaveReplacementMethodsResult", 1)))
            {
                Assert.Equal(1, await ClientFor(service).SaveReplacementMethods(OneTable()));
                Assert.Equal("/MobStoreService/SaveReplacementMethods", service.PathAndQuery);
                Assert.NotNull(JObject.Parse(service.Body)["data"]);
            }
        }

        [Fact]
        public async Task QualityTemplateItemsAreSaved()
        {
            using (FakeService service = new FakeService(Wrapped("SaveItemsPPEResult", 1)))
            {
                // The template ID then the ID list, sent as PPEHID and IDs.
                Assert.Equal(1, await ClientFor(service).SaveItemsPPE("8", "1,2"));
                JObject body = JObject.Parse(service.Body);
                Assert.Equal("8", (string)body["PPEHID"]);
                Assert.Equal("1,2", (string)body["IDs"]);
            }
        }

        [Fact]
        public async Task PackagingSearch()
        {
            using (FakeService service = new FakeService(Wrapped("SearchPackagingResult", Rows)))
            {
                AssertRows(await ClientFor(service).SearchPackaging("5", "maria"));
                Assert.Equal("/MobStoreService/SearchPackaging?BRWID=5&USERNAME=maria", service.PathAndQuery);
            }
        }

        [Fact]
        public async Task DocumentTypeSettingsAreSavedAsDataSet()
        {
            using (FakeService service = new FakeService(Wrapped("SaveWDotSettingsResult", 1)))
            {
                int result = await ClientFor(service).SaveWDotSettings(OneTable());

                Assert.Equal("/MobStoreService/SaveWDotSettings", service.PathAndQuery);
                // This route uses the key dataSet rather than data; the other save routes have
                // their own keys, such as SetBO2WMSItemData and jsonTest.
                DataSet sent = JsonConvert.DeserializeObject<DataSet>((string)JObject.Parse(service.Body)["dataSet"]);
                Assert.Equal("7", sent.Tables["Table1"].Rows[0]["ID"]);
                Assert.Equal(1, result);
            }
        }

        [Fact]
        public async Task BackOfficeMappingIsSaved()
        {
            using (FakeService service = new FakeService(Wrapped("SaveBO2WMSResult", 1)))
            {
                Assert.Equal(1, await ClientFor(service).SaveBO2WMS(OneTable()));
                Assert.NotNull(JObject.Parse(service.Body)["SetBO2WMSItemData"]);
            }
        }

        [Fact]
        public async Task UsersAreSaved()
        {
            using (FakeService service = new FakeService(Wrapped("SaveWMSUsersResult", 1)))
            {
                Assert.Equal(1, await ClientFor(service).SaveWMSUsers(OneTable()));
                Assert.Equal("/MobStoreService/SaveWMSUsers", service.PathAndQuery);
            }
        }

        [Fact]
        public async Task BrowserIsLoadedByCode()
        {
            using (FakeService service = new FakeService(Wrapped("GetBrowserResult", Rows)))
            {
                // The browser is chosen by its CODE in the query string.
                AssertRows(await ClientFor(service).GetBrowser("WMSUSERS"));
                Assert.Equal("/MobStoreService/GetBrowser?CODE=WMSUSERS", service.PathAndQuery);
            }
        }

        [Fact]
        public async Task PrintParametersAreSaved()
        {
            using (FakeService service = new FakeService(Wrapped("SavePrintParametersResult", 1)))
            {
                Assert.Equal(1, await ClientFor(service).SavePrintParameters(OneTable()));
                Assert.NotNull(JObject.Parse(service.Body)["jsonTest"]);
            }
        }

        [Fact]
        public async Task ServerMacAddressIsAsked()
        {
            using (FakeService service = new FakeService(Wrapped("GetMacAddressResult", "00-11-22")))
            {
                Assert.Equal("00-11-22", await ClientFor(service).GetMacAddress());
                Assert.Equal("/MobStoreService/GetMacAddress", service.PathAndQuery);
            }
        }

        [Fact]
        public async Task UpdateCheckGoesToTheServicesOwnAddress()
        {
            using (FakeService service = new FakeService(Wrapped("CheckforUpdatesResult", "1.2")))
            {
                // CheckDevice posts to the CheckforUpdates route, with the version it is given
                // sent as Version, and returns the answer's string.
                Assert.Equal("1.2", await ClientFor(service).CheckDevice("00-11-22", "1.1"));
                Assert.Equal("/MobStoreService/CheckforUpdates", service.PathAndQuery);
                Assert.Equal("1.1", (string)JObject.Parse(service.Body)["Version"]);
            }
        }
    }
}
