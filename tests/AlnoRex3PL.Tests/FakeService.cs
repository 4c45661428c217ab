/*
 * Serves a single HTTP request on loopback from a background task and answers it with a fixed JSON
 * text. It records the request's method, unescaped path and query, and UTF-8 body. A test builds
 * it, points the client at Url, makes the call, then disposes it so the request has been handled
 * before the recorded properties are read.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace AlnoRex3PL.Tests
{
    /// <summary>
    /// Test helper: answers one request on this machine in place of the service's REST host and
    /// keeps what the client sent.
    /// </summary>
    internal sealed class FakeService : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Task serving;

        public string Url { get; }
        public string Method { get; private set; }
        public string PathAndQuery { get; private set; }
        public string Body { get; private set; }

        public FakeService(string responseJson)
        {
            // Port 0 makes the system pick a free port; the probe is stopped at once so
            // HttpListener can bind that same port for Url.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/MobStoreService";
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            // GetContext runs only once, so exactly one request is served and any later one gets
            // no answer.
            serving = Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                Method = context.Request.HttpMethod;
                PathAndQuery = Uri.UnescapeDataString(context.Request.Url.PathAndQuery);
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    Body = reader.ReadToEnd();
                byte[] bytes = Encoding.UTF8.GetBytes(responseJson);
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            });
        }

        public void Dispose()
        {
            // Waits at most five seconds for the one exchange to finish; closing the listener
            // afterwards also ends a GetContext still waiting when no request came.
            serving.Wait(TimeSpan.FromSeconds(5));
            listener.Close();
        }
    }
}
