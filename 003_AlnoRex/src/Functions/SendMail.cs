/*
 * Sends HTML email over SMTP using System.Net.Mail. NewMail and NewEmail read host, sender, port,
 * credentials and SSL flag from the first row of the Mail table in ReadXml.Settings. They differ
 * only in content: NewMail adds a caller-supplied alternate view, while NewEmail attaches a PDF
 * and an optional JPEG, both named after the subject. TestEmail takes the same settings as
 * parameters and sends to fixed recipients. Each method returns true once Send completes and false
 * on any exception, after logging it through SetError.NewError.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlnoRexWMS.Settings;
using System.Net.Mail;
using System.Net;
using System.Windows;
using DevExpress.Xpf.Core;

namespace AlnoRex.Functions
{
    class SendMail
    {
        /// <summary>
        /// AddressList must be non-null. Each entry goes through MailAddressCollection.Add, and a
        /// single malformed address throws, so no mail is sent and the method returns false.
        /// </summary>
        public static bool NewMail(List<string> AddressList, string Subject, string Body,AlternateView View)
        {
            try
            {
                DataSet ds = ReadXml.Settings;
                Console.WriteLine("DsSettings Tables=" + ds.Tables.Count.ToString());
                DataTable dt = ds.Tables["Mail"];
                DataRow dr = dt.Rows[0];

                var mail = new MailMessage();
                mail.IsBodyHtml = true;

                using (var smtp = new SmtpClient(dr["SmtpClient"].ToString()))
                {
                    mail.From = new MailAddress(dr["From"].ToString());
                    // The alternate view is added as given; its own content type decides how mail
                    // clients show it next to Body.
                    mail.AlternateViews.Add(View);
                   
                    foreach (string r in AddressList)
                    {
                        mail.To.Add(r);
                    }

                    mail.Subject = Subject;
                    mail.Body = Body;
                    // SmtpPort and SSL are cast directly, so the DataSet columns must already hold
                    // int and bool values; a string value throws InvalidCastException and leads to
                    // a false result.
                    smtp.Port = (int)dr["SmtpPort"];
                    smtp.UseDefaultCredentials = false;
                    // Because UseDefaultCredentials is false, the Mail row's username and password
                    // are used instead of the logged-on Windows account.
                    smtp.Credentials = new NetworkCredential { UserName = dr["Username"].ToString(), Password = dr["Password"].ToString() };
                    smtp.EnableSsl = (bool)dr["SSL"];
                    // Send blocks until the server accepts the message or throws SmtpException.
                    smtp.Send(mail);
                    smtp.Dispose();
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
        /// PDF must be non-null, because the Attachment constructor rejects a null stream; Image
        /// may be null and is then skipped. Both streams are read from their current position when
        /// the message is sent.
        /// </summary>
        public static bool NewEmail(List<string> AddressList, string Subject, string Body , System.IO.Stream PDF, System.IO.Stream Image)
        {
            try
            {
                DataSet ds = ReadXml.Settings;
                DataTable dt = ds.Tables["Mail"];
                DataRow dr = dt.Rows[0];

                var mail = new MailMessage();
                mail.IsBodyHtml = true;

                using (var smtp = new SmtpClient(dr["SmtpClient"].ToString()))
                {
                    mail.From = new MailAddress(dr["From"].ToString());

                    // The subject supplies the file names, so 'Order 5' gives attachments 'Order
                    // 5.pdf' and 'Order 5.jpg'.
                    mail.Attachments.Add(new Attachment(PDF, Subject + ".pdf"));

                    if (Image != null)
                    {
                        mail.Attachments.Add(new Attachment(Image, Subject + ".jpg"));
                    }

                    foreach (string r in AddressList)
                    {
                        mail.To.Add(r);
                    }

                    mail.Subject = Subject;
                    mail.Body = Body;
                    smtp.Port = (int)dr["SmtpPort"];
                    smtp.UseDefaultCredentials = false;
                    smtp.Credentials = new NetworkCredential { UserName = dr["Username"].ToString(), Password = dr["Password"].ToString() };
                    smtp.EnableSsl = (bool)dr["SSL"];
                    smtp.Send(mail);
                    smtp.Dispose();
                }
                return true;
            }
            catch (Exception ex)
            {
                SetError.NewError("Email",ex.ToString() ?? "",ex.Message );
                Console.WriteLine(ex);
                return false;
            }
        }

        /// <summary>
        /// Uses the parameters in place of the Mail settings and sends a fixed test message.
        /// DeliveryMethod is set explicitly to direct network delivery.
        /// </summary>
        public static bool TestEmail(string SmtpClient, string From, int Port ,string Username , string Password,bool SSL)
        {
            try
            {
                // Prints every setting being tried except the password.
                Console.WriteLine(SmtpClient + " " + From + " " + Port.ToString() + " " + Username + " " + SSL.ToString());

                var mail = new MailMessage();
                mail.IsBodyHtml = true;

                using (var smtp = new SmtpClient(SmtpClient))
                {
                    mail.From = new MailAddress(From);

                    mail.To.Add("recipient1@mail.example");
                    mail.To.Add("recipient2@mail.example");
                    mail.Subject = "TalriRel Mail Test";
                    mail.Body = "TalriRel Service Send Mail Test";
                    smtp.Port = Port;
                    smtp.UseDefaultCredentials = false;
                    smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
                    smtp.Credentials = new NetworkCredential {UserName= Username ,Password=  Password};
                    smtp.EnableSsl = SSL;
                    smtp.Send(mail);
                    smtp.Dispose();
                }
                return true;
            }
            catch (Exception ex)
            {
                SetError.NewError("Test Email", ex,ex.Message);
                Console.WriteLine(ex);
                return false;
            }
        }
    }
}
