using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel.Web;
using System.Text;
using DevExpress.XtraReports.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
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
    public class RestSharedTests : IDisposable
    {
        private readonly WebServiceHost host;
        private readonly RestClient client;

        public RestSharedTests()
        {
            string xmls = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Xmls");
            if (Directory.Exists(xmls))
                Directory.Delete(xmls, true);
            ReadXml.IsXmlsExist();
            ReadXml.ReadConnections();
            ReadXml.ReadSettings();
            foreach (var table in new[] { "MobileConnection", "GalaxyConnection" })
                ReadXml.Connection.Tables[table].Rows[0]["DataSource"] = "127.0.0.1,1;Connect Timeout=2";

            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/MobStoreService";
            probe.Stop();
            host = new WebServiceHost(typeof(NSBackOfficeService.MobStoreManager), new Uri(url));
            host.AddServiceEndpoint(typeof(global::TalriRel.Contracts.IMobStoreService), new System.ServiceModel.WebHttpBinding(), "");
            host.Open();
            client = new RestClient(url);
        }

        public void Dispose()
        {
            host.Abort();
        }

        private JObject Send(string resource, Method method, object body = null, params string[] segments)
        {
            var request = new RestRequest(method) { Resource = resource };
            for (int i = 0; i < segments.Length; i += 2)
                request.AddUrlSegment(segments[i], segments[i + 1]);
            if (body != null)
                request.AddJsonBody(body);
            IRestResponse response = client.Execute(request);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JObject.Parse(response.Content);
        }

        [Fact]
        public void LicenceIsRefusedAndServiceFilesAreListed()
        {
            var licence = Send("GetLicence", Method.POST, new { Machine = "M1", Version = "1.0", SerialNumber = "S1", CusName = "C", CusTin = "T", CusPhone = "P" });
            Assert.StartsWith("2#", (string)licence["GetLicenceResult"]);

            string forms = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CrystalReports");
            Directory.CreateDirectory(forms);
            File.WriteAllText(Path.Combine(forms, "Invoice.repx"), "");
            var files = Send("GetServiceFiles?path={path}", Method.GET, null, "path", @"CrystalReports\");
            Assert.Contains(files["GetServiceFilesResult"], f => Path.GetFileName((string)f) == "Invoice.repx");
        }

        [Fact]
        public void ReportLayoutWithoutDataSourceIsRenderedToADocument()
        {
            var report = new XtraReport { Name = "Labels" };
            report.Parameters.Add(new DevExpress.XtraReports.Parameters.Parameter { Name = "ID", Type = typeof(string), Value = "WDOC 42" });
            string layout;
            using (var stream = new MemoryStream())
            {
                report.SaveLayoutToXml(stream);
                layout = Convert.ToBase64String(stream.ToArray());
            }

            var result = Send("RenderReport", Method.POST, new { Base64 = layout });

            byte[] document = Convert.FromBase64String((string)result["RenderReportResult"]);
            Assert.Contains("WDOC 42", System.Text.Encoding.UTF8.GetString(document));
            using (var stream = new MemoryStream(document))
                new XtraReport().PrintingSystem.LoadDocument(stream);
        }

        [Fact]
        public void RoutesAnswerTheirFailureValueWhenTheDatabaseCannotBeReached()
        {
            var login = Send("MobileLogin?Username={Username}&Password={Password}&DepartmentID={DepartmentID}", Method.GET, null,
                "Username", "user", "Password", "p+ss", "DepartmentID", "3");
            Assert.Equal(JTokenType.Null, login["MobileLoginResult"].Type);

            var settings = new DataSet();
            settings.Tables.Add(new DataTable());
            settings.Tables[0].Columns.Add("Name");
            settings.Tables[0].Columns.Add("Value1");
            settings.Tables[0].Rows.Add("ImagePath", @"C:\Images");
            var saved = Send("SaveMBSettings", Method.POST, new { ds = JsonConvert.SerializeObject(settings, Formatting.Indented) });
            Assert.Equal(0, (int)saved["SaveMBSettingsResult"]);

            var invoice = new
            {
                ID = "", Type = "3", Date = "05-06-2024", Status = 0, Discount = 0m, bool0 = false,
                Lines = new[] { new { ID = (string)null, ItemID = "17", Quantity = 2.5f, PQuantity = 0f, ISREJECTED = false, bool0 = (bool?)null, Code = "A1" } }
            };
            var posted = Send("PostMobInsertWMSInvoiceFromPC", Method.POST, new { objInvoice = invoice });
            Assert.Equal(0, (int)posted["InsertWMSInvoiceFromPCResult"]);
            var checkedInvoice = Send("PostMobCheckWMSInvoice", Method.POST, new { WMSInvoice = invoice });
            Assert.Equal(JTokenType.Null, checkedInvoice["CheckWMSInvoiceResult"].Type);
        }
    }
}
