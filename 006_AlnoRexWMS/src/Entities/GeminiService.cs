/*
 * Answers questions about a PDF manual through two chat services, keeping one shared in-memory
 * history of question and answer lines. AskPdf posts the PDF's extracted text, the whole history
 * and the question to OpenRouter. For Gemini, GetFileID must run first: it loads the API key and a
 * stored file id from the settings table. If no id is stored, it downloads the PDF over FTP,
 * uploads it and saves the id; otherwise it checks that the stored file is still ACTIVE and
 * re-uploads if not. AskPdfGemini then sends a prompt that refers to that uploaded file and
 * carries the last six history lines.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace AlnoRexWMS.Entities
{
    #region GeminiService Class
    public class GeminiService
    {
        /// <summary>
        /// Stays null until GetFileID finds a non-empty WMSNorthBotAPIKey setting; AskPdfGemini
        /// refuses to call the service while it is null or empty.
        /// </summary>
        string API_KEY_GEMINI = null;

        #region "Files"
        /// <summary>
        /// Shape of the Gemini upload reply; only file.uri is read, and it becomes the stored file
        /// id.
        /// </summary>
        public class GeminiUploadResponse
        {
            public GeminiFile file { get; set; }
        }

        public class GeminiFile
        {
            public string name { get; set; }
            public string uri { get; set; }
        }
        #endregion

        #region OpenRouter
        private const string API_KEY = "YOUR_OPENROUTER_API_KEY";
        /// <summary>
        /// Shared by both Ask methods, and its entries alternate "User: ..." and "AI: ...". AskPdf
        /// sends every entry, while AskPdfGemini sends only the last six.
        /// </summary>
        private List<string> _chatHistory = new List<string>();
        //Ask with OpenRouter
        public async Task<string> AskPdf(string pdfText, string question)
        {
            try
            {
                // Force TLS 1.2
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                // The TLS 1.2 setting above goes through ServicePointManager, so it changes the
                // protocol for the whole process, not just this request.
                var client = new RestClient("https://openrouter.ai");
                var request = new RestRequest("/api/v1/chat/completions", Method.POST);
                var body = new
                {
                    model = "meta-llama/llama-3.1-8b-instruct",
                    messages = new[]
                    {
                        new {
                            role = "system",
                            content = "Απάντα μόνο από το PDF."
                        },
                        new {
                            role = "user",                            
                            content = $"ΙΣΤΟΡΙΚΟ ΣΥΖΗΤΗΣΗΣ: {string.Join("\n", _chatHistory)} " +
                                      $"PDF: {pdfText} " +
                                      $"ΝΕΑ ΕΡΩΤΗΣΗ: {question}"
                        }
                    }
                };
                request.AddHeader("Authorization", $"Bearer {API_KEY}");
                request.AddHeader("Content-Type", "application/json");
                request.AddHeader("HTTP-Referer", "http://localhost");
                request.AddJsonBody(body);

                var response = await client.ExecuteAsync(request);

                dynamic json = JsonConvert.DeserializeObject(response.Content);

                // If the reply has no choices (for example an error body), this throws and the
                // catch returns the exception text. The history is only extended after an answer
                // has been read, so failed calls leave it unchanged.
                string answer = json.choices[0].message.content;
                _chatHistory.Add($"User: {question}");
                _chatHistory.Add($"AI: {answer}");
                
                return answer;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
        #endregion

        #region "Gemini"
        private string FileID = null;
        //Get the pdf fileid 
        public async Task GetFileID(string PDFPath)
        {
            try
            {
                AlnoRexWMS.Functions.RestRequests request = new Functions.RestRequests();
                DataSet dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings where Name='WMSGeminiFileID' or Name='WMSNorthBotAPIKey'");
                // An empty Value1 becomes null. A missing row also gives null, because
                // FirstOrDefault yields null, which is not "" and so is returned as is. Any other
                // value is kept unchanged.
                FileID = dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WMSGeminiFileID").Select(r => r.Field<string>("Value1")).FirstOrDefault() == "" ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WMSGeminiFileID").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                API_KEY_GEMINI = dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WMSNorthBotAPIKey").Select(r => r.Field<string>("Value1")).FirstOrDefault() == "" ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WMSNorthBotAPIKey").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                if (!string.IsNullOrEmpty(API_KEY_GEMINI))
                {
                    //Get or return the current pdf file id
                    if (FileID == null)
                    {
                        //open the ftp request
                        string ftpUrl = "ftp://ftp.documents.example/" + Uri.EscapeDataString(PDFPath);
                        string ftpUser = "documents@documents.example";
                        string ftpPass = "YOUR_FTP_PASSWORD";
                        //Get the pdf form the ftp
                        FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(ftpUrl);
                        ftpRequest.Method = WebRequestMethods.Ftp.DownloadFile;
                        ftpRequest.Credentials = new NetworkCredential(ftpUser, ftpPass);
                        byte[] fileBytes;
                        // The whole PDF is read into memory, because the upload below needs it as
                        // a byte array.
                        using (FtpWebResponse ftpResponse = (FtpWebResponse)await ftpRequest.GetResponseAsync())
                        using (Stream responseStream = ftpResponse.GetResponseStream())
                        using (MemoryStream ms = new MemoryStream())
                        {
                            await responseStream.CopyToAsync(ms);
                            fileBytes = ms.ToArray();
                        }

                        //Take the google url 
                        var client = new RestClient("https://generativelanguage.googleapis.com");
                        var request_file = new RestRequest("/upload/v1beta/files?key=" + API_KEY_GEMINI, Method.POST);
                        // Sent as a multipart file field, with PDFPath as its file name and the
                        // PDF content type.
                        request_file.AddFileBytes("file", fileBytes, PDFPath, "application/pdf");
                        request_file.AddParameter("purpose", "user_data");

                        var response = await client.ExecuteAsync(request_file);
                        //if we take the url then isert it into settings .
                        if (response.IsSuccessful)
                        {
                            var result = JsonConvert.DeserializeObject<GeminiUploadResponse>(response.Content);
                            FileID = result.file.uri;
                            DataSet ds = new DataSet();
                            DataTable dt = new DataTable();
                            dt.Columns.Add("Name");
                            dt.Columns.Add("Value1");
                            DataRow dtr = dt.NewRow();
                            dtr["Name"] = "WMSGeminiFileID";
                            dtr["Value1"] = FileID;
                            dt.Rows.Add(dtr);
                            ds.Tables.Add(dt);
                            // Saving the uri means the next GetFileID run takes the status-check
                            // branch instead of uploading again.
                            var resultGemini = await request.SaveMBSettings(ds);
                        }
                    }
                    else//Else we check if the file is still active
                    {
                        var client = new RestClient("https://generativelanguage.googleapis.com");
                        // Removes the service base from the stored uri, leaving only the resource
                        // path, which is then appended to "/v1beta/".
                        string fileName = FileID.Replace("https://generativelanguage.googleapis.com/v1beta/", "");
                        var request_file = new RestRequest("/v1beta/" + fileName + "?key=" + API_KEY_GEMINI, Method.GET);
                        var response = await client.ExecuteAsync(request_file);
                        dynamic json = JsonConvert.DeserializeObject(response.Content);
                        // A reply without a state field gives null, which is treated the same as
                        // any state other than ACTIVE.
                        string state = (string)json.state?.ToString();
                        if (state != "ACTIVE")
                        {
                            //Clear the file id in the settings
                            DataSet ds = new DataSet();
                            DataTable dt = new DataTable();
                            dt.Columns.Add("Name");
                            dt.Columns.Add("Value1");
                            DataRow dtr = dt.NewRow();
                            dtr["Name"] = "WMSGeminiFileID";
                            dtr["Value1"] = "";
                            dt.Rows.Add(dtr);
                            ds.Tables.Add(dt);
                            // The empty value written here is read back as null by the recursive
                            // call below, which sends it into the upload branch; that call uses a
                            // fixed file name, not PDFPath.
                            var resultGemini = await request.SaveMBSettings(ds);
                            //Put the file again to ms sql setting
                            await GetFileID("WMS Documentation.pdf");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only written to the console; callers learn of them through
                // AskPdfGemini's missing-key or not-loaded replies.
                Console.WriteLine(ex.Message);
            }
        }

        //Asks questions on the pdf file with simulated history
        public async Task<string> AskPdfGemini(string question)
        {
            try
            {
                if (string.IsNullOrEmpty(API_KEY_GEMINI))
                {
                    // This reply has no "ex:" prefix, unlike the other failure replies of this
                    // method.
                    return $"Δηλώστε API_KEY στις προκαθορισμένες ρυθμίσεις";
                }
                //If we dont have FileiD return message
                if (string.IsNullOrEmpty(FileID))
                {
                    return $"ex: Το PDF δεν έχει φορτωθεί ακόμα. Παρακαλώ περιμένετε.";
                }

                //Simulated history for Gemini
                string historyText = string.Join("\n", _chatHistory.Skip(Math.Max(0, _chatHistory.Count - 6)));

                var client = new RestClient("https://generativelanguage.googleapis.com");
                var request = new RestRequest($"/v1beta/models/gemini-2.5-flash:generateContent?key={API_KEY_GEMINI}", Method.POST);

                //Creating the prompt
                string prompt = $"Είσαι βοηθός (ο NorthBot) και απαντάς ΜΟΝΟ από το PDF. " +
                                $"ΙΣΤΟΡΙΚΟ ΣΥΖΗΤΗΣΗΣ: {historyText} " +
                                $"ΝΕΑ ΕΡΩΤΗΣΗ: {question}";
                
                // The single user turn carries the uploaded PDF by its uri together with the text
                // prompt, so the file is not resent with each question.
                var body = new
                {
                    contents = new[]
                    {
                        new {
                            role = "user",
                            parts = new object[] {
                                new { file_data = new { mime_type = "application/pdf", file_uri = FileID } },
                                new { text = prompt }
                            }
                        }
                    }
                };

                request.AddJsonBody(body);

                var response = await client.ExecuteAsync(request);
                dynamic json = JsonConvert.DeserializeObject(response.Content);

                //Handling the errors like 429,403 ,etc..
                dynamic errorr = json.error;
                // When the error object has a message, it is returned with the "ex:" prefix.
                // Without a message, the code goes on to read candidates, which then fails into
                // the catch below.
                if (errorr != null)
                {
                    string message = (string)json?.error?.message;
                    if (!string.IsNullOrEmpty(message))
                        return $"ex:{message}";
                }

                // The question is recorded before the answer is parsed, so a failed parse leaves a
                // User line with no matching AI line.
                _chatHistory.Add($"User: {question}");
                // Only the text of the first part of the first candidate is used.
                string answear = json.candidates[0].content.parts[0].text.ToString();
                _chatHistory.Add($"AI: {answear}");

                return answear;
            }
            catch (Exception ex)
            {
                return $"ex:{ex.Message}";
            }
        }

        #endregion
    }
    #endregion
}
