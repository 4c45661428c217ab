/*
 * Fetches order emails from an IMAP inbox and turns each message's HTML table into a DataTable.
 * Server, port and login come from the first row of the "DalvovoEmail" settings table. Each
 * matching message becomes one table named by its UID, and all of them are collected in one
 * DataSet. A failing message is logged and skipped, while a failure outside the loop is logged and
 * yields an empty DataSet. A string extension also strips characters outside a fixed set.
 */
using System;
using System.Text;
using System.Data;
using System.Linq;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Search;
namespace TalriRel.Functions
{
    partial class GalaxySynchronisation
    {
    }
    public static class GetEmail
    {
        public static DataSet GetDalvovoEmail()
        {
            try
            {
                using (var client = new ImapClient())
                {
                    DataSet gets = new DataSet();
                    // The server certificate is accepted only when no SSL policy errors are
                    // reported.
                    client.ServerCertificateValidationCallback = (s, c, h, e) => e == System.Net.Security.SslPolicyErrors.None;

                    DataTable table = global::TalriRel.Settings.ReadXml.Settings.Tables["DalvovoEmail"];

                    // The third argument requests SSL from the start; a non-numeric Port makes
                    // int.Parse throw, which the outer catch turns into an empty DataSet.
                    client.Connect(table.Rows[0]["IMAPServer"].ToString(), int.Parse(table.Rows[0]["Port"].ToString()), true);

                    // Note: since we don't have an OAuth2 token, disable
                    // the XOAUTH2 authentication mechanism.
                    client.AuthenticationMechanisms.Remove("XOAUTH2");

                    client.Authenticate(table.Rows[0]["Email"].ToString(), table.Rows[0]["Password"].ToString());
                    var inbox = client.Inbox;
                    inbox.Open(FolderAccess.ReadWrite);

                    // The window is two days back from local time, and the subject must also
                    // contain the given text.
                    var results = inbox.Search(SearchQuery
                        .DeliveredAfter(DateTime.Now.AddDays(-2))
                        .And(SearchQuery.SubjectContains("DALVOVO Evdavo Online Order"))
                        );

                    for (int e = 0; e < results.Count; e++)
                    {
                        // The per-message catch lets the remaining results still be processed
                        // after one message fails.
                        try
                        {
                        Console.WriteLine("MailID:" + results[e].ToString());
                        var message = inbox.GetMessage(results[e]);
                        

                        string messageId = message.MessageId;
                        Console.WriteLine("messageID:" + messageId);
                        if (message.HtmlBody == null)
                            continue;

                        // Entities are decoded before parsing, so escaped markup such as
                        // "&lt;tr&gt;" becomes real tags that the row query can find.
                        string unformatedHtml = System.Web.HttpUtility.HtmlDecode(message.HtmlBody);

                        var htmlDoc = new HtmlAgilityPack.HtmlDocument();

                        htmlDoc.LoadHtml(unformatedHtml);

                        // SelectNodes returns null when the body has no table rows, so that
                        // message is skipped.
                        var nodes = htmlDoc.DocumentNode.SelectNodes("//table//tr");
                        if (nodes == null)
                            continue;
                        // DataSet table names must be unique, and UIDs within one folder are.
                        DataTable dts = new DataTable(results[e].ToString());
                        // Header text comes only from th cells in the first row; duplicate header
                        // text makes Columns.Add throw, which the per-message catch handles.
                        var columns = nodes[0].Elements("th").Select(th => th.InnerText.Trim());
                        var data = nodes.Skip(1).Select(tr => tr.Elements("td").Select(td => td.InnerText.Trim()).ToArray());

                        foreach (var columnName in columns)
                        {
                            dts.Columns.Add(columnName);
                        }
                        // Seven unnamed spare columns let a row carry up to seven more cells than
                        // there are headers; for example, 3 headers give 10 columns, and a longer
                        // row throws.
                        for (int x = 0; x < 7; x++)
                        {
                            dts.Columns.Add(new DataColumn());
                        }

                        foreach (var row in data)
                            dts.Rows.Add(row);
                        gets.Tables.Add(dts);
                        }
                        catch (Exception messageEx)
                        {
                            SetError.NewError("GetDalvovoEmail", messageEx.ToString() ?? "", messageEx.Message);
                            Console.WriteLine(messageEx);
                        }
                    }

                    client.Disconnect(true);
                    return gets;
                }
            }
            catch (Exception ex) {
                SetError.NewError("GetDalvovoEmail", ex.ToString()??"", ex.Message);
                Console.WriteLine("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
                Console.WriteLine(ex);
                Console.WriteLine("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
                // This is the same shape of result as when no messages match.
                return new DataSet();
            }

        }
        /// <summary>
        /// Keeps ASCII letters, digits, space and the listed punctuation, and drops everything
        /// else, so "Café &amp; Co!" becomes "Caf  Co"; a null string throws when enumerated.
        /// </summary>
        public static string RemoveSpecialCharacters(this string str)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in str)
            {
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || c == '.' || c == '_' || c == '>' || c == '<' || c == '/' || c == '\\' || c == '=' || c == '-' || c == '+' || c == '#' || c=='"' || c=='\'' || c==' ' || c == ':' || c==';')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }


}
