/*
 * Sends mail over SMTP. NewMail and NewEmail take the server, sender, port, credentials and SSL
 * flag from the first row of the Mail table in ReadXml.Settings, and TestEmail takes them from its
 * parameters. NewMail sends an HTML alternate view, while NewEmail attaches a PDF stream and an
 * optional JPEG stream, both named after the subject. Each method returns true when sending
 * completes. On any exception it reports through SetError.NewError and the console and returns
 * false, so no exception reaches the caller.
 */
using AlnoRexUser.Functions;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Net.Http;
using System.Windows.Threading;
using DevExpress.Xpf.Bars;
using DevExpress.Mvvm.POCO;


namespace AlnoRexUser.Functions
{
    internal class SendMail
    {
        /// <summary>
        /// The caller supplies the View and its content. The view is added to the message
        /// unchanged.
        /// </summary>
        public static bool NewMail(List<string> AddressList, string Subject, string Body, AlternateView View)
        {
            try
            {
                DataSet Ds = AlnoRexWMS.Settings.ReadXml.Settings;
                Console.WriteLine("DsSettings Tables=" + Ds.Tables.Count.ToString());
                DataTable Mail = Ds.Tables["Mail"];
                // Only the first row is read. A missing Mail table or an empty one throws here,
                // which ends in the catch and returns false.
                DataRow Row = Mail.Rows[0];
                MailMessage Message = new MailMessage();

                Message.IsBodyHtml = true;
                using (SmtpClient smtp = new SmtpClient(Row["SmtpClient"].ToString()))
                {
                    Message.From = new MailAddress(Row["From"].ToString());
                    Message.AlternateViews.Add(View);

                    foreach (string Address in AddressList)
                    {
                        // MailAddressCollection.Add parses its string, so one entry may hold
                        // several comma-separated addresses. A malformed address throws
                        // FormatException. An empty list leaves no recipients, and Send then
                        // throws.
                        Message.To.Add(Address);
                    }
                    Message.Subject = Subject;
                    Message.Body = Body;
                    // Unboxing requires the stored value to be exactly an int. A port stored as a
                    // string or a long throws InvalidCastException. The cast to bool for SSL below
                    // has the same rule.
                    smtp.Port = (int)Row["SmtpPort"];
                    smtp.UseDefaultCredentials = false;
                    smtp.Credentials = new System.Net.NetworkCredential(
                        Row["Username"].ToString(),
                        Row["Password"].ToString());
                    smtp.EnableSsl = (bool)Row["SSL"];
                    smtp.Send(Message);
                    smtp.Dispose();
                }
                return true;
            }
            catch (Exception ex)
            {
                // Passes the exception object to the object overload of NewError. That overload is
                // async void, so this method returns false without waiting for the report to
                // finish.
                SetError.NewError("NewEmail", ex, ex.Message);
                Console.WriteLine(ex.Message);
                Console.WriteLine(ex.StackTrace);
                Console.WriteLine(ex.Source);
                return false;
            }
        }

        public static bool NewEmail(List<string> AddressList, string Subject, string Body, Stream PDF, Stream Image)
        {
            try
            {
                DataSet Ds = AlnoRexWMS.Settings.ReadXml.Settings;
                DataTable Mail = Ds.Tables["Mail"];
                DataRow Row = Mail.Rows[0];
                MailMessage Message = new MailMessage();

                Message.IsBodyHtml = true;
                using (SmtpClient smtp = new SmtpClient(Row["SmtpClient"].ToString()))
                {
                    Message.From = new MailAddress(Row["From"].ToString());
                    // The PDF stream is required: a null stream makes the Attachment constructor
                    // throw, and the method returns false. The attachment reads from the stream's
                    // current position.
                    Message.Attachments.Add(new Attachment(PDF, Subject + ".pdf"));
                    // The image is optional. When it is null, only the PDF is attached.
                    if (Image != null)
                    {
                        Message.Attachments.Add(new Attachment(Image, Subject + ".jpg"));
                    }


                    foreach (string Address in AddressList)
                    {
                        Message.To.Add(Address);
                    }
                    Message.Subject = Subject;
                    Message.Body = Body;
                    smtp.Port = (int)Row["SmtpPort"];
                    smtp.UseDefaultCredentials = false;
                    smtp.Credentials = new NetworkCredential(
                        Row["Username"].ToString(),
                        Row["Password"].ToString());
                    smtp.EnableSsl = (bool)Row["SSL"];
                    smtp.Send(Message);
                    smtp.Dispose();
                }
                return true;
            }
            catch (Exception ex)
            {
                // ex + "" turns the exception into its full text, including the stack trace, and
                // selects the string overload of NewError.
                SetError.NewError("Email", ex + "", ex.Message);
                Console.WriteLine(ex);
                return false;
            }
        }


        public static bool TestEmail(string SmtpClient, string From, int Port, string Username, string Password, bool SSL)
        {
            try
            {
                // Logs host, sender, port, user name and SSL flag. The password is left out of the
                // console line.
                Console.WriteLine(SmtpClient + " " + From + " " + Port.ToString() +
                    " " + Username + " " + SSL.ToString());
                MailMessage Message = new MailMessage();

                Message.IsBodyHtml = true;
                using (SmtpClient smtp = new SmtpClient(SmtpClient))
                {
                    Message.From = new MailAddress(From);
                    // The test goes to a fixed recipient, not to the sender.
                    Message.To.Add("mailtest@company.example");
                    Message.Subject = "TalriRel Mail Test";
                    Message.Body = "TalriRel Service Send Mail Test";

                    smtp.Port = Port;
                    smtp.UseDefaultCredentials = false;
                    smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
                    smtp.Credentials = new System.Net.NetworkCredential(Username, Password);
                    smtp.EnableSsl = SSL;
                    // Two messages are sent: first a plain "test" message through the Send
                    // overload that takes sender, recipient, subject and body, then the HTML
                    // Message. If the first send fails, the second is never tried.
                    smtp.Send(From, "mailtest@company.example", "test", "test");
                    smtp.Send(Message);

                    smtp.Dispose();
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
