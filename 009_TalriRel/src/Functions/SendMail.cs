/*
 * Sends HTML e-mail over SMTP. Except for the test method, the server, port, sender, credentials
 * and SSL flag come from the first row of the "Mail" table in the shared settings DataSet; the
 * test method takes them as arguments. Each method builds one MailMessage, adds every address in
 * the list as a To recipient, sends it synchronously and returns true. Any exception goes to
 * SetError.NewError, is written to the console and becomes false, so callers must check the return
 * value rather than catch. The two NewMail overloads differ only in whether an alternate view is
 * added, and NewEmail attaches a PDF and an optional image.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Data;
using TalriRel.Settings;
using System.IO;

namespace TalriRel.Functions
{
    class SendMail
    {
        /// <summary>
        /// Sends Body together with View as an alternate view, which a mail client may show in
        /// place of Body. The settings row must hold SmtpPort as a boxed int and SSL as a boxed
        /// bool, because the casts below are unboxing casts and throw for any other stored type,
        /// such as a string or a long.
        /// </summary>
        public static bool NewMail(List<string> AddressList, string Subject, string Body, System.Net.Mail.AlternateView View)
        {
            try
            {
                DataSet DsSettings = ReadXml.Settings;
                Console.WriteLine("DsSettings Tables=" + DsSettings.Tables.Count.ToString());

                // Only the first row of the Mail table is read, so an empty table throws here and
                // the method returns false.
                DataRow DataSettingsM = DsSettings.Tables["Mail"].Rows[0];
                MailMessage message = new MailMessage();
                message.IsBodyHtml = true;
                
                // Only the host name is given at construction; the port, credentials and SSL flag
                // are set on the client afterwards, all before Send.
                using (SmtpClient smtpClient = new SmtpClient(DataSettingsM["SmtpClient"].ToString()))
                {
                    message.From = new MailAddress(DataSettingsM["From"].ToString());
                    message.AlternateViews.Add(View);
                    // An empty list adds no recipients, in which case SmtpClient.Send throws and
                    // the method returns false.
                    foreach (string MAddress in AddressList)
                    {
                        message.To.Add(MAddress);
                    }
                    message.Subject = Subject;
                    message.Body = Body;
                    smtpClient.Port = (int)DataSettingsM["SmtpPort"];
                    smtpClient.UseDefaultCredentials = false;
                    smtpClient.Credentials = new System.Net.NetworkCredential(DataSettingsM["Username"].ToString(), DataSettingsM["Password"].ToString());
                    smtpClient.EnableSsl = (bool)DataSettingsM["SSL"];
                    smtpClient.Send(message);
                    smtpClient.Dispose();
                }
                return true;
            }
            catch (Exception ex)
            {
                SetError.NewError("NewEmail", ex, ex.Message);

                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                Console.WriteLine(ex.Source);
                return false;
            }
        }
        /// <summary>
        /// Attaches PDF as "&lt;Subject&gt;.pdf" and, when Image is not null, Image as
        /// "&lt;Subject&gt;.jpg", so a subject of Invoice 12 gives Invoice 12.pdf and Invoice
        /// 12.jpg. A null PDF makes the Attachment constructor throw, so the method returns false
        /// without sending.
        /// </summary>
        public static bool NewEmail(List<string> AddressList, string Subject, string Body, Stream PDF, Stream Image)
        {
            try
            {
                DataRow DataSettingsM = ReadXml.Settings.Tables["Mail"].Rows[0];
                MailMessage message = new MailMessage();
                message.IsBodyHtml = true;
                using (SmtpClient smtpClient = new SmtpClient(DataSettingsM["SmtpClient"].ToString()))
                {
                    message.From = new MailAddress(DataSettingsM["From"].ToString());
                    message.Attachments.Add(new Attachment(PDF, Subject + ".pdf"));

                    if (Image != null)
                    {
                        message.Attachments.Add(new Attachment(Image, Subject + ".jpg"));
                    }
                    foreach (string MAddress in AddressList)
                    {
                        message.To.Add(MAddress);
                    }
                    message.Subject = Subject;
                    message.Body = Body;
                    smtpClient.Port = (int)DataSettingsM["SmtpPort"];
                    smtpClient.UseDefaultCredentials = false;
                    smtpClient.Credentials = new System.Net.NetworkCredential(DataSettingsM["Username"].ToString(), DataSettingsM["Password"].ToString());
                    smtpClient.EnableSsl = (bool)DataSettingsM["SSL"];
                    smtpClient.Send(message);
                    smtpClient.Dispose();
                }
                return true;
            }
            catch (Exception ex)
            {
                // Unlike the other methods, this passes the exception as text; ex + "" calls
                // ToString, giving type, message and stack trace, rather than the exception
                // object.
                SetError.NewError("Email", ex+"", ex.Message);

                Console.WriteLine(ex);
				return false;
            }
        }
        /// <summary>
        /// Works like the first overload but adds no alternate view, so only Body, marked as HTML,
        /// is sent.
        /// </summary>
        public static bool NewMail(List<string> AddressList, string Subject, string Body)
        {
            try
            {
               DataSet DsSettings = ReadXml.Settings;
                Console.WriteLine("DsSettings Tables=" + DsSettings.Tables.Count.ToString());
                DataRow DataSettingsM = DsSettings.Tables["Mail"].Rows[0];
                MailMessage message = new MailMessage();
                message.IsBodyHtml = true;
                using (SmtpClient smtpClient = new SmtpClient(DataSettingsM["SmtpClient"].ToString()))
                {
                    message.From = new MailAddress(DataSettingsM["From"].ToString());
                    foreach (string MAddress in AddressList)
                    {
                        message.To.Add(MAddress);
                    }
                    message.Subject = Subject;
                    message.Body = Body;
                    smtpClient.Port = (int)DataSettingsM["SmtpPort"];
                    smtpClient.UseDefaultCredentials = false;
                    smtpClient.Credentials = new System.Net.NetworkCredential(DataSettingsM["Username"].ToString(), DataSettingsM["Password"].ToString());
                    smtpClient.EnableSsl = (bool)DataSettingsM["SSL"];
                    smtpClient.Send(message);
                    smtpClient.Dispose();
                }
                return true;
            }
            catch (Exception ex)
            {
                SetError.NewError("NewEmail", ex, ex.Message);

                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                Console.WriteLine(ex.Source);
                return false;
            }
        }
        /// <summary>
        /// Checks a candidate set of SMTP settings by sending a fixed test message to one fixed
        /// recipient without reading the settings DataSet. True means the server accepted the
        /// message; a port of zero or less makes the Port setter throw, which yields false.
        /// </summary>
        public static bool TestEmail(string SmtpClient, string From, int Port, string Username, string Password, bool SSL)
        {
            try
            {
                // Logs every setting except the password.
                System.Console.WriteLine(SmtpClient + " " + From + " " + Port.ToString() + " " + Username + " " + SSL.ToString());
                MailMessage message = new MailMessage();
                message.IsBodyHtml = true;
                using (SmtpClient smtpClient = new SmtpClient(SmtpClient))
                {
                    message.From = new MailAddress(From);
                    message.To.Add("support@mailtest.example");
                    message.Subject = "TalriRel Mail Test";
                    message.Body = "TalriRel Service Send Mail Test";
                    smtpClient.Port = Port;
                    smtpClient.UseDefaultCredentials = false;
                    // Sets network delivery explicitly, which the other methods leave at the
                    // client's default.
                    smtpClient.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;
                    smtpClient.Credentials = new System.Net.NetworkCredential(Username, Password);
                    smtpClient.EnableSsl = SSL;
                    smtpClient.Send(message);
                    smtpClient.Dispose();
                }
                return true;
            }
            catch (Exception ex)
            {
                SetError.NewError("Test Email", ex, ex.Message);

                Console.WriteLine(ex);
                return false;
            }
        }
    }
}
