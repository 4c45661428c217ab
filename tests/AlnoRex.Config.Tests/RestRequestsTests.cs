/*
 * Checks the configuration client's login, device-default save and XML fetch against a local
 * FakeService. The FakeService answers each call with the JSON text given to its constructor and
 * records the method, path and body it received. Every test first aims the static
 * ReadXml.Connection at that service through ClientFor, then makes one call. It then checks both
 * what was sent and how the answer was turned into a result.
 */
using System.Data;
using System.Threading.Tasks;
using AlnoRex.Functions;
using AlnoRex3PL.Tests;
using AlnoRexWMS.Settings;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AlnoRex.Config.Tests
{
    /// <summary>
    /// The configuration client's calls against a stand-in of the service on this machine
    /// (ReadXml's Service row points at it, as Connection.xml does).
    /// </summary>
    public class RestRequestsTests
    {
        /// <summary>
        /// Builds a one-row Service table holding the FakeService URL as ServerIP.
        /// ReadXml.Connection is static, so this replaces whatever an earlier test set, and it is
        /// assigned before the client is created so that the client finds this service.
        /// </summary>
        private static RestRequests ClientFor(FakeService service)
        {
            DataSet connection = new DataSet();
            DataTable table = connection.Tables.Add("Service");
            table.Columns.Add("ServerIP");
            table.Columns.Add("ServiceName");
            table.Rows.Add(service.Url, "TalriRel");
            ReadXml.Connection = connection;
            return new RestRequests();
        }

        [Fact]
        public async Task MobileLoginReturnsTheServiceUser()
        {
            // The user is wrapped under MobileLoginResult, the key the client reads. The Greek
            // full name checks that non-ASCII text survives the JSON round trip.
            using (FakeService service = new FakeService("{\"MobileLoginResult\":{\"ID\":\"1\",\"Username\":\"admin\",\"FullName\":\"Διαχειριστής\"}}"))
            {
                var user = await ClientFor(service).MobileLogin("admin", "pass");

                Assert.Equal("/MobStoreService/MobileLogin", service.PathAndQuery);
                Assert.Equal("pass", (string)JObject.Parse(service.Body)["Password"]);
                Assert.Equal("Διαχειριστής", user.FullName);
            }
        }

        [Fact]
        public async Task AFailedLoginGivesNoUser()
        {
            // A null MobileLoginResult must give a null user, not an empty one.
            using (FakeService service = new FakeService("{\"MobileLoginResult\":null}"))
            {
                Assert.Null(await ClientFor(service).MobileLogin("admin", "wrong"));
            }
        }

        [Fact]
        public async Task DeviceDefaultsArePostedToSaveDotToSer()
        {
            using (FakeService service = new FakeService("{\"SaveDotToSerResult\":1}"))
            {
                DataSet ds = new DataSet();
                // Tables.Add() with no name gives the table the default name Table1, which is why
                // the posted JSON is read at data.Table1.
                DataTable dt = ds.Tables.Add();
                dt.Columns.Add("ID");
                dt.Columns.Add("DOTID");
                dt.Columns.Add("SERID");
                dt.Columns.Add("MOBID");
                dt.Rows.Add("", "3", "12", "7");

                int result = await ClientFor(service).SaveDotToSer(ds);

                Assert.Equal(1, result);
                Assert.Equal("POST", service.Method);
                Assert.Equal("/MobStoreService/SaveDotToSer", service.PathAndQuery);
                // The body carries the DataSet as a JSON string under data, so it is parsed twice:
                // once for the body, then once for that string.
                JObject data = JObject.Parse((string)JObject.Parse(service.Body)["data"]);
                Assert.Equal("12", (string)data["Table1"][0]["SERID"]);
            }
        }

        [Fact]
        public async Task ServiceXmlComesBackAsADataSet()
        {
            string xml = "<Queries><OtherTables><Content>Τιμές</Content><Query>Prices</Query><Type>3</Type></OtherTables></Queries>";
            using (FakeService service = new FakeService(new JObject { ["GetServiceXmlResult"] = xml }.ToString()))
            {
                DataSet ds = await ClientFor(service).GetServiceXml("Queries");

                // The XML name travels in the query string, not the body. The returned XML is read
                // with element names as table and column names, so OtherTables becomes a table and
                // Query a column.
                Assert.Equal("/MobStoreService/GetServiceXml?XmlName=Queries", service.PathAndQuery);
                Assert.Equal("Prices", ds.Tables["OtherTables"].Rows[0]["Query"]);
            }
        }
    }
}
