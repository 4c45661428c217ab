/*
 * Runs the TalriRel class in-process against freshly reset settings, with both databases pointed
 * at a closed local port. The start tests edit ServerIP in memory, save it with SaveConnections,
 * then call onDebug and read the REST host and the dispatch timer array through private fields.
 * The timer tests call one private handler directly for a chosen BackOffice code, capture the
 * console and poll the job's private static busy flag until it clears. Dispose tears down any host
 * and timers a test left behind, and the last test reads mail settings through GetDalvovoEmail.
 */
using System;
using System.Data;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.ServiceModel.Web;
using System.Threading;
using Newtonsoft.Json.Linq;
using TalriRel.Functions;
using TalriRel.Settings;
using Xunit;

namespace TalriRel.Tests
{
    /// <summary>
    /// The service keeps its settings in static sets and files beside the assembly, so these tests run one at a time
    /// (one collection) and each starts from freshly written default settings.
    /// </summary>
    [Collection("TalriRel service")]
    public class ServiceTests : IDisposable
    {
        /// <summary>
        /// This is the same folder that ResetSettings deletes and rewrites, so Settings.xml and
        /// Connection.xml here always start as defaults.
        /// </summary>
        private static readonly string XmlsDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Xmls");
        /// <summary>
        /// This stays null in tests that never build the service, and Dispose returns early in that
        /// case.
        /// </summary>
        private global::TalriRel.TalriRel service;

        public ServiceTests()
        {
            RestHostTests.ResetSettings();
        }

        public void Dispose()
        {
            if (service == null) return;
            // The host field stays null when the start found no ServerIP, hence the
            // null-conditional Abort.
            var host = (WebServiceHost)typeof(global::TalriRel.TalriRel).GetField("hostWebCrmManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
            host?.Abort();
            // Entries of the dispatch array may be null, so each one is disposed only if present;
            // this keeps a started timer from firing during a later test of the collection.
            var timers = (System.Timers.Timer[])typeof(global::TalriRel.TalriRel).GetField("dispatch", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
            foreach (var timer in timers) timer?.Dispose();
            service.Dispose();
        }

        /// <summary>
        /// Saves the edited in-memory connection settings, schema included, before the service is
        /// built. Because ResetSettings already set the closed-port DataSource in memory, the saved
        /// file carries that DataSource too.
        /// </summary>
        private static void SaveConnections()
        {
            using (var writer = new StreamWriter(Path.Combine(XmlsDir, "Connection.xml"), false))
                ReadXml.Connection.WriteXml(writer, XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// The type is looked up by name in TalriRel.Functions of the service assembly. A wrong
        /// type or field name makes GetType or GetField return null, so the chained call throws a
        /// NullReferenceException.
        /// </summary>
        private static object StaticField(string type, string field)
        {
            return typeof(global::TalriRel.TalriRel).Assembly.GetType("TalriRel.Functions." + type)
                .GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        /// <summary>
        /// Polls every 100 ms until the condition holds or the given seconds pass. The check after
        /// the loop counts a condition that turns true during the last sleep; with 60 seconds there
        /// are at most about 600 polls.
        /// </summary>
        private static bool WaitUntil(Func<bool> condition, int seconds)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < end)
            {
                if (condition()) return true;
                Thread.Sleep(100);
            }
            return condition();
        }

        [Fact]
        public void DefaultSettingsHoldEveryTimerAndTableTheStartReads()
        {
            Assert.True(File.Exists(Path.Combine(XmlsDir, "Settings.xml")));
            var timers = ReadXml.Settings.Tables["Timers"].Rows[0];
            // Each listed timer must hold a positive integer, and the column name is passed as the
            // failure message so a failing assertion names the timer.
            foreach (var column in new[] { "ComInvoices", "ItemInvoices", "Items", "Customers", "FinInvoices", "Suppliers", "BO2WMS", "WMSComInvoices", "WMSItemInvoices", "ItemWares", "SyncBOtoPsDoc" })
                Assert.True(int.Parse(timers[column].ToString()) > 0, column);
            Assert.True(bool.Parse(timers["PermanentUser"].ToString()));
            Assert.NotNull(ReadXml.Settings.Tables["DalvovoEmail"]);
            Assert.Equal("TalriRel", ReadXml.Connection.Tables["Service"].Rows[0]["ServiceName"].ToString());
            // A fresh default has ServiceName TalriRel and BackOffice -1; the timer tests
            // overwrite BackOffice with 0 to 4.
            Assert.Equal("-1", ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());
        }

        [Fact]
        public async System.Threading.Tasks.Task StartOpensTheRestHostOnTheLoopbackServerIP()
        {
            // ServerIP holds the whole base URL, not a bare address. FreePort releases its probe
            // listener, so the service can bind the port it returns.
            string url = "http://127.0.0.1:" + RestHostTests.FreePort() + "/MobStoreService";
            ReadXml.Connection.Tables["Service"].Rows[0]["ServerIP"] = url;
            SaveConnections();

            service = new global::TalriRel.TalriRel();
            // onDebug runs the start path synchronously, so the host is listening once this call
            // returns.
            service.onDebug();

            using (var http = new HttpClient())
            {
                var mac = JObject.Parse(await http.GetStringAsync(url + "/GetMacAddress"));
                Assert.False(string.IsNullOrEmpty((string)mac["GetMacAddressResult"]));

                // The clients read GetServiceXmlResult back with DataSet.ReadXml.
                var xml = JObject.Parse(await http.GetStringAsync(url + "/GetServiceXml?XmlName=Parameters"));
                var parameters = new DataSet();
                // The answer's string is itself a DataSet XML document, and the test parses it the
                // way the clients do.
                parameters.ReadXml(new StringReader((string)xml["GetServiceXmlResult"]));
                Assert.NotNull(parameters.Tables["Parameter"]);

                // The connection settings hold passwords and are not served.
                var connection = JObject.Parse(await http.GetStringAsync(url + "/GetServiceXml?XmlName=Connection"));
                // Asking for Connection is answered with a null result rather than an error
                // status.
                Assert.Equal(JTokenType.Null, connection["GetServiceXmlResult"].Type);
            }

            var timers = (System.Timers.Timer[])typeof(global::TalriRel.TalriRel).GetField("dispatch", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
            // Interval is in milliseconds, so 300000 means entry 2 fires every five minutes; the
            // array must have at least 100 entries for index 99.
            Assert.True(timers[2].Enabled);
            Assert.Equal(300000, timers[2].Interval);
            Assert.True(timers[8].Enabled);
            Assert.True(timers[99].Enabled);
        }

        [Fact]
        public void StartWithoutServerIPKeepsTheTimersAndOpensNoHost()
        {
            ReadXml.Connection.Tables["Service"].Rows[0]["ServerIP"] = "";
            SaveConnections();

            service = new global::TalriRel.TalriRel();
            service.onDebug();

            // Without ServerIP no WebServiceHost is created, yet timer entry 11 is still started.
            Assert.Null(typeof(global::TalriRel.TalriRel).GetField("hostWebCrmManager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service));
            var timers = (System.Timers.Timer[])typeof(global::TalriRel.TalriRel).GetField("dispatch", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
            Assert.True(timers[11].Enabled);
        }

        private string RunTimerHandler(string backOffice, string handler, string type, string busyFlag)
        {
            service = new global::TalriRel.TalriRel();
            // The back-office code and the closed-port DataSource are set after the service object
            // is built, and each handler run reads them.
            ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"] = backOffice;
            foreach (var table in new[] { "MobileConnection", "GalaxyConnection" })
                ReadXml.Connection.Tables[table].Rows[0]["DataSource"] = "127.0.0.1,1;Connect Timeout=2";

            var console = new StringWriter();
            var before = Console.Out;
            // The job logs from other threads after its first await, so the console is swapped for
            // a synchronized writer.
            Console.SetOut(TextWriter.Synchronized(console));
            try
            {
                // The handler gets a null sender and EventArgs.Empty, like a timer tick.
                typeof(global::TalriRel.TalriRel).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(service, new object[] { null, EventArgs.Empty });
                // The job has started (its busy flag is set before its first await) and ends at the connection.
                Assert.True(WaitUntil(() => !(bool)StaticField(type, busyFlag), 60), type + " did not finish");
            }
            finally
            {
                // The console is restored even when the wait times out, so later tests log to the
                // real console.
                Console.SetOut(before);
            }
            return console.ToString();
        }

        [Fact]
        public void ItemTimerRunsTheGalaxyItemSyncWhichFailsAtTheDatabase()
        {
            // Code 0 runs the Galaxy item sync. The log must show the class, the handler in angle
            // brackets and the SqlException from the unreachable database.
            string log = RunTimerHandler("0", "SyncItem", "GalaxySynchronisation", "isItemBuzy");
            Assert.Contains("GalaxySynchronisation", log);
            Assert.Contains("<SyncItem>", log);
            Assert.Contains("SqlException", log);
        }

        [Fact]
        public void ItemWarehouseTimerRunsTheSenBalanceUpdate()
        {
            // Code 2 sends the warehouse-balance timer to SENSynchronisation, and Galaxy must not
            // appear in the log.
            string log = RunTimerHandler("2", "SyncItemWares", "SENSynchronisation", "isWareHouseBalanceBusy");
            Assert.Contains("SENSynchronisation.UpdateWareHouseBalanceAsync", log);
            Assert.DoesNotContain("GalaxySynchronisation", log);
        }

        [Fact]
        public void CustomerTimerRunsThePylonCustomerSync()
        {
            string log = RunTimerHandler("1", "SyncCus", "PylonSynchronisation", "isCusBuzy");
            Assert.Contains("PylonSynchronisation", log);
            Assert.DoesNotContain("GalaxySynchronisation", log);
        }

        [Fact]
        public void CustomerTimerOfOneClickRunsTheGalaxyCustomerSend()
        {
            // Code 3 sends the same customer handler as code 1 to GalaxySynchronisation, and the
            // log must show SendCustomers.
            string log = RunTimerHandler("3", "SyncCus", "GalaxySynchronisation", "isCusBuzy");
            Assert.Contains("SendCustomers", log);
        }

        [Theory]
        [InlineData("SyncComInvoice", "isComInvoiceBusy")]
        [InlineData("SyncItemInvoice", "isItemInvoiceBusy")]
        public void DocumentTimersOfSoftoneRunItsDocumentSyncsNotTheWmsOnes(string handler, string busyFlag)
        {
            // Code 4 sends both document handlers to SoftoneSynchronisation.SendDocuments, and
            // each run ends at a SqlException.
            string log = RunTimerHandler("4", handler, "SoftoneSynchronisation", busyFlag);
            Assert.Contains("SoftoneSynchronisation.SendDocuments", log);
            Assert.Contains("<" + handler + ">", log);
            Assert.Contains("SqlException", log);
        }

        [Fact]
        public void MailReaderWithDefaultSettingsGivesAnEmptySet()
        {
            // Settings are read again from the freshly written default file. The console is not
            // synchronized here because GetDalvovoEmail runs on the calling thread and logs its
            // name there.
            ReadXml.ReadSettings();
            var console = new StringWriter();
            var before = Console.Out;
            Console.SetOut(console);
            try
            {
                DataSet mails = GetEmail.GetDalvovoEmail();
                // With default settings the call returns a DataSet with no tables instead of
                // throwing.
                Assert.Empty(mails.Tables);
            }
            finally
            {
                Console.SetOut(before);
            }
            Assert.Contains("GetEmail.GetDalvovoEmail", console.ToString());
        }
    }
}
