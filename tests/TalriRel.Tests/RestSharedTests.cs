/*
 * Calls service routes on a local host the way the clients' RestRequests do, using Send and Result
 * from the RestHostTests base class, and checks the answers. The checks cover licence refusal,
 * listing report files, rendering a report layout to a document, and each route's failure value
 * when the database cannot be reached. Some checks skip HTTP: they call private static helpers of
 * MobStoreManager by reflection, or read a body with DataContractJsonSerializer. The Collection
 * attribute keeps these tests from running in parallel with others in the same collection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text;
using DevExpress.XtraReports.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NSBackOfficeService;
using RestSharp;
using TalriRel.Settings;
using Xunit;

namespace TalriRel.Tests
{
    /// <summary>
    /// The routes several clients (and the configuration client) call, asked as the clients' RestRequests ask them
    /// (RestSharp 106, the same resources, url segments and JSON bodies) from a host on 127.0.0.1.
    /// </summary>
    [Collection("TalriRel service")]
    public class RestSharedTests : RestHostTests
    {
        [Fact]
        public void LicenceIsRefusedAndServiceFilesAreListed()
        {
            var licence = Send("GetLicence", Method.POST, new { Machine = "M1", Version = "1.0", SerialNumber = "S1", CusName = "C", CusTin = "T", CusPhone = "P" });
            // For these inputs the licence answer is a string that starts with 2#.
            Assert.StartsWith("2#", (string)licence["GetLicenceResult"]);

            // An empty Invoice.repx is written under the test's base directory so the listing has
            // a known file to find.
            string forms = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CrystalReports");
            Directory.CreateDirectory(forms);
            File.WriteAllText(Path.Combine(forms, "Invoice.repx"), "");
            // The path is filled into the {path} url segment, trailing backslash included.
            var files = Send("GetServiceFiles?path={path}", Method.GET, null, "path", @"CrystalReports\");
            // Entries are matched by file name alone.
            Assert.Contains(files["GetServiceFilesResult"], f => Path.GetFileName((string)f) == "Invoice.repx");
        }

        [Fact]
        public void ReportLayoutWithoutDataSourceIsRenderedToADocument()
        {
            // A layout with no data source and one string parameter whose value has to show up in
            // the rendered output.
            var report = new XtraReport { Name = "Labels" };
            report.Parameters.Add(new DevExpress.XtraReports.Parameters.Parameter { Name = "ID", Type = typeof(string), Value = "WDOC 42" });
            string layout;
            using (var stream = new MemoryStream())
            {
                report.SaveLayoutToXml(stream);
                // The saved layout XML is sent as Base64 text in the Base64 body property.
                layout = Convert.ToBase64String(stream.ToArray());
            }

            var result = Send("RenderReport", Method.POST, new { Base64 = layout });

            // The answer is Base64 as well. The decoded bytes must contain the parameter text as
            // UTF-8 and must load into a PrintingSystem without throwing.
            byte[] document = Convert.FromBase64String((string)result["RenderReportResult"]);
            Assert.Contains("WDOC 42", System.Text.Encoding.UTF8.GetString(document));
            using (var stream = new MemoryStream(document))
                new XtraReport().PrintingSystem.LoadDocument(stream);
        }

        private static object Call(string method, params object[] arguments)
        {
            // Looks up a non-public static MobStoreManager method by name and invokes it with no
            // instance; an overloaded name would make GetMethod throw.
            return typeof(MobStoreManager).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, arguments);
        }

        [Fact]
        public void SettingsBodiesAndSyncErrorTypesAreReadAsTheClientsSendThem()
        {
            // 007 posts SaveMBSettings, SaveBrowsers and SaveBrowsersLayout as { Parameter = DataSet text }, read here as WCF reads the bare body.
            var body = new MemoryStream(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { Parameter = "{\"Table1\":[]}" })));
            // The body is read into SharedDataRequest, whose non-public Json property must hold
            // the inner DataSet text unchanged.
            var request = (SharedDataRequest)new DataContractJsonSerializer(typeof(SharedDataRequest)).ReadObject(body);
            Assert.Equal("{\"Table1\":[]}", typeof(SharedDataRequest).GetProperty("Json", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(request));

            // ClearMbSyncErrorTypes' IN list: the clients' quoted types (quotes doubled), each bound as a parameter.
            var parameters = new List<SqlParameter>();
            // The helper splits on commas outside quotes, undoubles the quotes, adds one
            // SqlParameter per value and returns their names, so two values give @Type0,@Type1.
            Assert.Equal("@Type0,@Type1", Call("SharedQuotedList", parameters, "Type", "'SyncBO2WMS','It''s, odd'"));
            Assert.Equal(new object[] { "SyncBO2WMS", "It's, odd" }, parameters.Select(p => p.Value));
        }

        [Fact]
        public void APcClientsDocumentPutsNoDeviceNameIntoTheDeviceKey()
        {
            // For a document from PCUserDevice, the header columns hold LastDevice and have no
            // MOBID key.
            var header = (Dictionary<string, object>)Call("SharedHeaderColumns", new global::TalriRel.Entities.WMSInvoice { Device = "PCUserDevice", Type = "3" });
            Assert.False(header.ContainsKey("MOBID"));
            Assert.Equal("PCUserDevice", header["LastDevice"]);
        }

        [Fact]
        public void RoutesAnswerTheirFailureValueWhenTheDatabaseCannotBeReached()
        {
            // With no reachable database, login answers null rather than failing.
            var login = Send("MobileLogin", Method.POST, new { Username = "user", Password = "p+ss", DepartmentID = "3" });
            Assert.Equal(JTokenType.Null, login["MobileLoginResult"].Type);

            var settings = new DataSet();
            settings.Tables.Add(new DataTable());
            settings.Tables[0].Columns.Add("Name");
            settings.Tables[0].Columns.Add("Value1");
            settings.Tables[0].Rows.Add("ImagePath", @"C:\Images");
            // The settings DataSet is sent as indented JSON text, and the save answers 0.
            var saved = Send("SaveMBSettings", Method.POST, new { ds = JsonConvert.SerializeObject(settings, Formatting.Indented) });
            Assert.Equal(0, (int)saved["SaveMBSettingsResult"]);

            // A document as the WMS (006) and workflows (007) clients send it: a new one with the GUID 007 gives it, Status
            // as text, flags as bool? left null. The service reads it and answers, and goes on answering.
            var invoice = new
            {
                ID = Guid.NewGuid().ToString(), Type = "3", Date = "05-06-2024", Status = "0", Discount = 0m, isMail = false, bool0 = (bool?)null,
                isCancelRules = (bool?)null, isInProgress = (bool?)null, fromMerge = (bool?)null,
                Lines = new[] { new { ID = Guid.NewGuid().ToString(), ItemID = "17", Quantity = 2.5f, PQuantity = 0f, ISREJECTED = false, bool0 = (bool?)null, Code = "A1" } }
            };
            // Insert answers 0 and both checks answer null; the second check sends the same
            // document under a lower-cased property name.
            Assert.Equal(0, (int)Result("PostMobInsertWMSInvoiceFromPC", Method.POST, "InsertWMSInvoiceFromPCResult", new { objInvoice = invoice }));
            Assert.Equal(JTokenType.Null, Result("PostMobCheckWMSInvoice", Method.POST, "CheckWMSInvoiceResult", new { WMSInvoice = invoice }).Type);
            Assert.Equal(JTokenType.Null, Result("PostMobCheckWMSInvoice", Method.POST, "CheckWMSInvoiceResult", new { wmsinvoice = invoice }).Type);

            // 003 puts the checked rows of a back-office view into the bucket of that CODE (its INSERT for those BOIDs).
            ReadXml.ReadBackOfficeTablesSync();
            DataRow bucket = ReadXml.BackOfficeTablesSync.Tables["Buckets"].Rows[0];
            bucket["CODE"] = "Κουβάς Ειδών";
            bucket["INSERT"] = "insert into ORGTB_ITEM select newid(),boid,1,getdate() from ORGVW_ITEM";
            // The IDLIST items are quoted IDs, and 0 is the answer expected while the database is
            // unreachable.
            Assert.Equal(0, (int)Result("InsertClickedItems", Method.POST, "InsertClickedItemsResult",
                new { CODE = "Κουβάς Ειδών", IDLIST = new List<string> { "'3'", "'7'" } }));
        }
    }
}
