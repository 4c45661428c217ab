using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Web;
using Newtonsoft.Json.Linq;
using RestSharp;
using TalriRel.Settings;
using Xunit;

namespace TalriRel.Tests
{
    /// <summary>
    /// The REST tests' host. Before each test: freshly written default settings (ResetSettings) and the service's contract
    /// served on a free loopback port; the tests ask it with RestSharp 106 as the clients' RestRequests do (the same
    /// resources, url segments and JSON bodies).
    /// </summary>
    public abstract class RestHostTests : IDisposable
    {
        private readonly WebServiceHost host;
        protected readonly RestClient client;

        protected RestHostTests()
        {
            ResetSettings();
            string url = "http://127.0.0.1:" + FreePort() + "/MobStoreService";
            host = new WebServiceHost(typeof(NSBackOfficeService.MobStoreManager), new Uri(url));
            host.AddServiceEndpoint(typeof(global::TalriRel.Contracts.IMobStoreService), new WebHttpBinding(), "");
            host.Open();
            client = new RestClient(url);
        }

        public void Dispose() => host.Abort();

        /// <summary>
        /// Freshly written default settings (the Xmls folder beside the tests rewritten). No SQL Server here: the mobile and
        /// back-office databases point at a closed port of this machine, with a short connect timeout so each failure is quick.
        /// </summary>
        internal static void ResetSettings()
        {
            string xmls = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Xmls");
            if (Directory.Exists(xmls))
                Directory.Delete(xmls, true);
            ReadXml.IsXmlsExist();
            ReadXml.ReadConnections();
            ReadXml.ReadSettings();
            foreach (var table in new[] { "MobileConnection", "GalaxyConnection" })
                ReadXml.Connection.Tables[table].Rows[0]["DataSource"] = "127.0.0.1,1;Connect Timeout=2";
        }

        internal static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>The answer to the request, which must come with 200 OK.</summary>
        protected JObject Send(string resource, Method method, object body = null, params string[] segments)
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

        /// <summary>The member of the answer that the client reads.</summary>
        protected JToken Result(string resource, Method method, string result, object body = null, params string[] segments)
        {
            return Send(resource, method, body, segments)[result];
        }
    }
}
