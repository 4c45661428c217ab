/*
 * Sends HTML email over SMTP with the shared host, port and SSL setting stored on a Mail instance.
 * The SendMailC2 overloads take the sender address and credentials from the instance fields, while
 * the SendMailC1 overloads take them as arguments. Each family comes in three forms: a ready body,
 * a body plus one PDF attachment, or a body built from header.html, a template file and
 * footer.html with {Key} placeholders filled in. Every send builds a new SmtpClient and
 * MailMessage, returns false when a required value is missing, returns true once Send completes,
 * and passes on any other exception to the caller.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;

namespace QuariVik
{
    /// <summary>
    /// Holds one SMTP server's settings and, optionally, one set of sender details; nothing is
    /// cached between sends beyond these fields.
    /// </summary>
    public class Mail
    {
        /// <summary>
        /// host, port and ssl are read by every send method; username, password and fromEmail are
        /// read only by the SendMailC2 overloads.
        /// </summary>
        public string host;
        public int port;
        public bool ssl;
        public string username;
        public string password;
        public string fromEmail;

        /// <summary>
        /// Leaves username, password and fromEmail null, so every SendMailC2 overload returns false
        /// on such an instance until those fields are assigned, while SendMailC1 still works
        /// because it is given them.
        /// </summary>
        public Mail(string host,  int port, bool ssl = false)
        {
            this.host = host;
            this.port = port;
            this.ssl = ssl;
        }
        /// <summary>
        /// Fills all six fields, which is what the SendMailC2 overloads need to get past their
        /// credential check.
        /// </summary>
        public Mail(string host, int port, bool ssl, string fromEmail, string username, string password)
        {
            this.host = host;
            this.port = port;
            this.ssl = ssl;
            this.username = username;
            this.password = password;
            this.fromEmail = fromEmail;
        }
        /// <summary>
        /// A call with only these three arguments binds here and not to the template overload
        /// below, because C# prefers the overload that needs no default values filled in.
        /// </summary>
        public bool SendMailC2(List<string> AddressList, string Subject, string Body)
        {
            try
            {
                // A null or empty sender or credential makes the method return false without
                // touching the network, so false means nothing was attempted.
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(fromEmail)) { return false; }

                MailMessage message = new MailMessage();
                message.IsBodyHtml = true;
                // The client is scoped to this one send, so each call opens its own SMTP session
                // with the current field values.
                using (SmtpClient client = new SmtpClient(host, port))
                {
                    client.Credentials = new System.Net.NetworkCredential(username, password);
                    client.EnableSsl = ssl;
                    message.From = new MailAddress(fromEmail);
                    // Each entry goes through MailAddressCollection.Add(string), which also
                    // accepts several comma-separated addresses in one string and throws
                    // FormatException on a malformed one.
                    foreach (string add in AddressList)
                    {
                        message.To.Add(add);
                    }
                    message.Subject = Subject;
                    message.Body = Body;
                    // Send throws if no recipient was added, so an empty AddressList surfaces as
                    // an exception rather than as false.
                    client.Send(message);
                    client.Dispose();
                    return true;
                }
            }
            catch (Exception E)
            {
                // Every exception after the credential check, from address parsing, file reads or
                // the SMTP exchange, reaches the caller instead of becoming a false result.
                throw E;
            }
        }
        /// <summary>
        /// The parameters fromEmail, username and password shadow the same-named fields, so the
        /// instance's stored sender details are neither used nor changed here.
        /// </summary>
        public bool SendMailC1(string fromEmail, string username, string password, List<string> AddressList, string Subject, string Body)
        {
            try
            {
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(fromEmail)) { return false; }

                MailMessage message = new MailMessage();
                message.IsBodyHtml = true;
                using (SmtpClient client = new SmtpClient(host, port))
                {
                    client.Credentials = new System.Net.NetworkCredential(username, password);
                    client.EnableSsl = ssl;
                    message.From = new MailAddress(fromEmail);
                    foreach (string add in AddressList)
                    {
                        message.To.Add(add);
                    }
                    message.Subject = Subject;
                    message.Body = Body;
                    client.Send(message);
                    client.Dispose();
                    return true;
                }
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        /// <summary>
        /// Like the plain SendMailC2 send, but the stream is attached as a PDF; the stream is read
        /// when Send runs, so it must stay open until this call returns.
        /// </summary>
        public bool SendMailC2(List<string> AddressList, string Subject, string Body, System.IO.Stream pdf, string filename = "")
        {
            try
            {
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(fromEmail)) { return false; }

                MailMessage message = new MailMessage();
                message.IsBodyHtml = true;
                using (SmtpClient client = new SmtpClient(host, port))
                {
                    client.Credentials = new System.Net.NetworkCredential(username, password);
                    client.EnableSsl = ssl;
                    message.From = new MailAddress(fromEmail);
                    foreach (string add in AddressList)
                    {
                        message.To.Add(add);
                    }
                    // The attachment name is filename plus ".pdf", or Subject plus ".pdf" when
                    // filename is empty: Subject "Invoice 12" with no filename gives "Invoice
                    // 12.pdf", filename "report" gives "report.pdf".
                    if (string.IsNullOrEmpty(filename)) { message.Attachments.Add(new System.Net.Mail.Attachment(pdf, Subject + ".pdf")); }
                    else { message.Attachments.Add(new System.Net.Mail.Attachment(pdf, filename + ".pdf")); }
                    message.Subject = Subject;
                    message.Body = Body;
                    client.Send(message);
                    client.Dispose();
                    return true;
                }
            }
            catch (Exception E)
            {
                throw E;
            }
        }
        /// <summary>
        /// Field-free twin of the PDF overload above, taking the sender and credentials per call.
        /// </summary>
        public bool SendMailC1(string fromEmail, string username, string password, List<string> AddressList, string Subject, string Body, System.IO.Stream pdf, string filename = "")
        {
            try
            {
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(fromEmail)) { return false; }

                MailMessage message = new MailMessage();
                message.IsBodyHtml = true;
                using (SmtpClient client = new SmtpClient(host, port))
                {
                    client.Credentials = new System.Net.NetworkCredential(username, password);
                    client.EnableSsl = ssl;
                    message.From = new MailAddress(fromEmail);
                    foreach (string add in AddressList)
                    {
                        message.To.Add(add);
                    }
                    if (string.IsNullOrEmpty(filename)) { message.Attachments.Add(new System.Net.Mail.Attachment(pdf, Subject + ".pdf")); }
                    else { message.Attachments.Add(new System.Net.Mail.Attachment(pdf, filename + ".pdf")); }
                    message.Subject = Subject;
                    message.Body = Body;
                    client.Send(message);
                    client.Dispose();
                    return true;
                }
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        /// <summary>
        /// Builds the body from files on disk: header, then the template with placeholders
        /// replaced, then footer; pdf is optional here and skipped when null.
        /// </summary>
        public bool SendMailC2(List<string> AddressList, string Subject, string bodyTemplatePath, System.IO.Stream pdf = null, string filename = "", Dictionary<string, string> bodyTemplateParameters = null)
        {
            try
            {
                string Body = string.Empty;
                string header = string.Empty;
                string footer = string.Empty;
                // LastIndexOfAny returns -1 when the path has no slash or backslash, which sends
                // control to the bare-name branch.
                int indexLastBackSlash = bodyTemplatePath.LastIndexOfAny(new[] { '\\', '/' });
                if (indexLastBackSlash != -1)
                {
                    // Header and footer come from the template's folder, cut at the last
                    // backslash or slash: "C:\mail\welcome.html" gives "C:\mail\header.html" and
                    // "C:\mail\footer.html". With no separator they are taken from the same folder
                    // as a bare template name.
                    header = bodyTemplatePath.Substring(0, indexLastBackSlash) + "\\header.html";
                    footer = bodyTemplatePath.Substring(0, indexLastBackSlash) + "\\footer.html";
                }
                else if (!string.IsNullOrEmpty(bodyTemplatePath))
                {
                    header = "header.html";
                    footer = "footer.html";
                }
                // The credential check runs after the header and footer paths are worked out, but
                // still before any message or connection exists.
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(fromEmail)) { return false; }



                MailMessage message = new MailMessage();
                message.IsBodyHtml = true;
                using (SmtpClient client = new SmtpClient(host, port))
                {
                    client.Credentials = new System.Net.NetworkCredential(username, password);
                    client.EnableSsl = ssl;
                    message.From = new MailAddress(fromEmail);
                    foreach (string add in AddressList)
                    {
                        message.To.Add(add);
                    }
                    // Unlike the PDF-only overloads, a null stream is allowed and simply means no
                    // attachment.
                    if (pdf != null)
                    {
                        if (string.IsNullOrEmpty(filename)) { message.Attachments.Add(new System.Net.Mail.Attachment(pdf, Subject + ".pdf")); }
                        else { message.Attachments.Add(new System.Net.Mail.Attachment(pdf, filename + ".pdf")); }
                    }
                    message.Subject = Subject;
                    // An empty template path is turned down only after the client and message are
                    // set up; nothing is sent and false comes back.
                    if (string.IsNullOrEmpty(bodyTemplatePath))
                    {
                        return false;
                    }
                    // The header is read first and starts the body, so a missing header.html
                    // throws before the template is opened.
                    using (System.IO.StreamReader reader = System.IO.File.OpenText(header))
                    {
                        Body = reader.ReadToEnd();
                        reader.Dispose();
                    }
                    using (System.IO.StreamReader reader = System.IO.File.OpenText(bodyTemplatePath))
                    {
                        Body = Body + reader.ReadToEnd();
                        // Replacement runs over header plus template text, so {Key} tokens in
                        // either are filled: with parameters {"Name": "Ana"}, "Hello {Name}"
                        // becomes "Hello Ana". Replacement is plain and case-sensitive.
                        if (bodyTemplateParameters != null)
                        {
                            foreach (var bodyTemplateParameter in bodyTemplateParameters)
                            {
                                Body = Body.Replace("{" + bodyTemplateParameter.Key + "}", bodyTemplateParameter.Value);
                            }
                        }
                        reader.Dispose();
                    }
                    // The footer is appended after placeholder replacement, so any {Key} tokens in
                    // footer.html stay exactly as written.
                    using (System.IO.StreamReader reader = System.IO.File.OpenText(footer))
                    {
                        Body = Body + reader.ReadToEnd();
                        reader.Dispose();
                    }
                    message.Body = Body;
                    client.Send(message);
                    client.Dispose();
                    return true;
                }
            }
            catch (Exception E)
            {
                throw E;
            }
        }
        /// <summary>
        /// Template twin of SendMailC2 that takes the sender and credentials per call; the instance
        /// fields with the same names are ignored.
        /// </summary>
        public bool SendMailC1(string fromEmail, string username, string password, List<string> AddressList, string Subject, string bodyTemplatePath, System.IO.Stream pdf = null, string filename = "", Dictionary<string, string> bodyTemplateParameters = null)
        {
            try
            {
                string Body = string.Empty;
                string header = string.Empty;
                string footer = string.Empty;
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(fromEmail)) { return false; }
                // A null or empty template path is mapped to -1 here, so neither branch below sets
                // header or footer and the method later returns false at the empty-path check.
                int indexLastBackSlash = string.IsNullOrEmpty(bodyTemplatePath) ? -1 : bodyTemplatePath.LastIndexOfAny(new[] { '\\', '/' });
                // A forward-slash path is joined with a backslash as well:
                // "templates/welcome.html" gives "templates\header.html".
                if (indexLastBackSlash != -1)
                {
                    header = bodyTemplatePath.Substring(0, indexLastBackSlash) + "\\header.html";
                    footer = bodyTemplatePath.Substring(0, indexLastBackSlash) + "\\footer.html";
                }
                else if (!string.IsNullOrEmpty(bodyTemplatePath))
                {
                    header = "header.html";
                    footer = "footer.html";
                }
                if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(fromEmail)) { return false; }

                MailMessage message = new MailMessage();
                message.IsBodyHtml = true;
                using (SmtpClient client = new SmtpClient(host, port))
                {
                    client.Credentials = new System.Net.NetworkCredential(username, password);
                    client.EnableSsl = ssl;
                    message.From = new MailAddress(fromEmail);
                    foreach (string add in AddressList)
                    {
                        message.To.Add(add);
                    }
                    // A null stream means no attachment; otherwise the same Subject-or-filename
                    // naming as the other overloads applies.
                    if (pdf != null)
                    {
                        if (string.IsNullOrEmpty(filename)) { message.Attachments.Add(new System.Net.Mail.Attachment(pdf, Subject + ".pdf")); }
                        else { message.Attachments.Add(new System.Net.Mail.Attachment(pdf, filename + ".pdf")); }
                    }
                    message.Subject = Subject;
                    if (string.IsNullOrEmpty(bodyTemplatePath))
                    {
                        return false;
                    }
                    // Reading order matches the SendMailC2 template overload: header, then
                    // template with replacements, then footer.
                    using (System.IO.StreamReader reader = System.IO.File.OpenText(header))
                    {
                        Body = reader.ReadToEnd();
                        reader.Dispose();
                    }
                    using (System.IO.StreamReader reader = System.IO.File.OpenText(bodyTemplatePath))
                    {
                        Body = Body + reader.ReadToEnd();
                        // With {"Total": "40"}, "Due: {Total}" in the header or template becomes
                        // "Due: 40"; a key absent from the text changes nothing.
                        if (bodyTemplateParameters != null)
                        {
                            foreach (var bodyTemplateParameter in bodyTemplateParameters)
                            {
                                Body = Body.Replace("{" + bodyTemplateParameter.Key + "}", bodyTemplateParameter.Value);
                            }
                        }
                        reader.Dispose();
                    }
                    using (System.IO.StreamReader reader = System.IO.File.OpenText(footer))
                    {
                        Body = Body + reader.ReadToEnd();
                        reader.Dispose();
                    }
                    message.Body = Body;
                    // True is returned only after the SMTP server accepts the message; any failure
                    // here is rethrown by the catch below.
                    client.Send(message);
                    client.Dispose();
                    return true;
                }
            }
            catch (Exception E)
            {
                throw E;
            }
        }
    }
}
