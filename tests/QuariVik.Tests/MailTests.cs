/*
 * Checks Mail against a minimal SMTP server on loopback. ReceiveOneMail answers one session and
 * returns the lines the client sent as DATA. Each sending test writes a header, a template and a
 * footer into a fresh temp folder, sends through Mail on that port, and looks for the recipient,
 * the attachment name and the joined body in the data. The last test checks that a missing sender
 * or template makes the send methods return false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using QuariVik;
using Xunit;

public class MailTests
{
    /// <summary>Accepts one SMTP session on 127.0.0.1 and returns what the client sent as DATA.</summary>
    private static Task<string> ReceiveOneMail(out int port)
    {
        // Port 0 picks a free port. The listener is started before the method returns, so the
        // client's connection can wait in the queue even before the task reaches AcceptTcpClient.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        port = ((IPEndPoint)listener.LocalEndpoint).Port;
        return Task.Run(() =>
        {
            using (var client = listener.AcceptTcpClient())
            using (var stream = client.GetStream())
            {
                var reader = new StreamReader(stream, Encoding.ASCII);
                // SMTP lines end in CRLF, and AutoFlush sends each reply before the next command
                // is read.
                var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                var data = new StringBuilder();
                writer.WriteLine("220 localhost");
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // The server sends 220 first and answers EHLO or HELO with 250. DATA gets 354,
                    // then lines are collected up to a lone "." and answered with 250. QUIT gets
                    // 221 and ends the session, and any other command gets "250 ok".
                    if (line.StartsWith("EHLO") || line.StartsWith("HELO")) writer.WriteLine("250 localhost");
                    else if (line == "DATA")
                    {
                        writer.WriteLine("354 go on");
                        while ((line = reader.ReadLine()) != ".") data.AppendLine(line);
                        writer.WriteLine("250 queued");
                    }
                    else if (line == "QUIT") { writer.WriteLine("221 bye"); break; }
                    else writer.WriteLine("250 ok");
                }
                listener.Stop();
                return data.ToString();
            }
        });
    }

    [Fact]
    public void TemplateMailIsSentWithHeaderFooterKeysReplacedAndThePdf()
    {
        // A GUID folder per test keeps the template files of tests apart.
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "header.html"), "<h1>Top</h1>");
        File.WriteAllText(Path.Combine(dir, "order.html"), "<p>Order {number} for {name}</p>");
        File.WriteAllText(Path.Combine(dir, "footer.html"), "<i>End</i>");
        var received = ReceiveOneMail(out int port);

        var mail = new Mail("127.0.0.1", port, false, "shop@example.com", "user", "secret");
        // Header and footer are taken from the template's folder, and {number} and {name} become
        // 42 and Anna. The PDF stream is attached under the name "invoice", which shows up as
        // invoice.pdf.
        bool sent = mail.SendMailC2(new List<string> { "client@example.com" }, "Order", dir + "\\order.html",
            new MemoryStream(Encoding.ASCII.GetBytes("%PDF-1.4")), "invoice",
            new Dictionary<string, string> { { "number", "42" }, { "name", "Anna" } });

        Assert.True(sent);
        // Waits up to ten seconds for the SMTP session to end before reading the DATA text.
        Assert.True(received.Wait(10000));
        string data = received.Result;
        Assert.Contains("client@example.com", data);
        Assert.Contains("invoice.pdf", data);
        Assert.Contains("<h1>Top</h1><p>Order 42 for Anna</p><i>End</i>", data);
    }

    [Fact]
    public void TemplatePathWithForwardSlashesTakesHeaderAndFooterFromItsFolder()
    {
        // Forward slashes throughout test that the template's folder is still found for
        // header.html and footer.html.
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")).Replace('\\', '/');
        Directory.CreateDirectory(dir);
        File.WriteAllText(dir + "/header.html", "<h1>Top</h1>");
        File.WriteAllText(dir + "/order.html", "<p>Order</p>");
        File.WriteAllText(dir + "/footer.html", "<i>End</i>");
        var received = ReceiveOneMail(out int port);

        bool sent = new Mail("127.0.0.1", port).SendMailC1("shop@example.com", "user", "secret",
            new List<string> { "client@example.com" }, "Order", dir + "/order.html", null, "", null);

        Assert.True(sent);
        Assert.True(received.Wait(10000));
        Assert.Contains("<h1>Top</h1><p>Order</p><i>End</i>", received.Result);
    }

    [Fact]
    public void MissingLoginOrTemplateReturnsFalseBeforeAnyConnection()
    {
        // Nothing listens on port 1, so a false result here must come before any connection. The
        // three calls send with no sender login set in the constructor, with an empty from
        // address, and with an empty template path.
        var unset = new Mail("127.0.0.1", 1);
        Assert.False(unset.SendMailC2(new List<string> { "a@example.com" }, "s", "body"));
        Assert.False(unset.SendMailC1("", "user", "pw", new List<string> { "a@example.com" }, "s", "body"));
        Assert.False(unset.SendMailC1("from@example.com", "user", "pw", new List<string> { "a@example.com" }, "s", "", null, "", null));
    }
}
