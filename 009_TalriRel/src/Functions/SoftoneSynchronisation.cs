/*
 * Logs in to a remote JSON service and then authenticates the session it returns, reading the base
 * URL, username, password and appID from the first row of the Soft1ExtConnection settings table.
 * Login posts the credentials and returns the parsed reply, or null on failure. Authenticate takes
 * that reply, calling Login itself when none is passed, and posts the client ID with the first
 * company entry. Both methods share one static REST client, and each call replaces it.
 */
using System;
using Newtonsoft.Json;

namespace TalriRel.Functions
{
    internal partial class SoftoneSynchronisation
    {
        /// <summary>
        /// Both methods assign this on every call, so the client from one call is replaced by the
        /// next.
        /// </summary>
        private static RestSharp.RestClient clientLogin;
        private static bool isItemBuzy;
        private static bool isCusBuzy;
        private static bool isSupBuzy;
        private static bool isComInvoiceBusy;
        private static bool isItemInvoiceBusy;
        private static bool isFinInvoiceBusy;
        private static bool isWareHouseBalanceBusy;
        private static bool isBO2WMSBusy;
        private static bool isWMSComInvoiceBusy;
        private static bool isWMSItemInvoiceBusy;

        private static string ServerName;
        private static string DatabaseName;
        private static string UserID;
        private static string Password;

        public static s1LoginResponse Login(string bypassInterface = null)
        {
            try
            {
                clientLogin = new RestSharp.RestClient(Settings.ReadXml.Connection.Tables["Soft1ExtConnection"].Rows[0]["baseURL"].ToString());


                var Login = new
                {
                    service = "login",
                    username = Settings.ReadXml.Connection.Tables["Soft1ExtConnection"].Rows[0]["username"].ToString(),
                    password = Settings.ReadXml.Connection.Tables["Soft1ExtConnection"].Rows[0]["password"].ToString(),
                    appID = Settings.ReadXml.Connection.Tables["Soft1ExtConnection"].Rows[0]["appID"].ToString()
                };

                var requestLogin = new RestSharp.RestRequest("", RestSharp.Method.POST);
                requestLogin.AddJsonBody(Login);

                var responseLogin = clientLogin.Execute(requestLogin);

                var presponse = responseLogin.Content;

                // The reply is decoded from its raw bytes with the windows-1253 code page before
                // JSON parsing, instead of being taken from the already decoded Content string.
                return (s1LoginResponse)JsonConvert.DeserializeObject(System.Text.Encoding.GetEncoding("windows-1253").GetString(responseLogin.RawBytes), typeof(s1LoginResponse));

            }
            catch (Exception ex)
            {
                // Any failure in reading settings, sending the request or parsing ends in null
                // instead of an exception.
                return null;
            }
        }

        public static s1AuthResponse Authenticate(s1LoginResponse loginResponse = null)
        {
            try
            {
                clientLogin = new RestSharp.RestClient(Settings.ReadXml.Connection.Tables["Soft1ExtConnection"].Rows[0]["baseURL"].ToString());
                
                if (loginResponse == null)
                {
                    // Login replaces clientLogin with a new client for the same base URL, and the
                    // authenticate request below is sent through that client.
                    loginResponse = Login();
                }

                s1AuthResponse result = new s1AuthResponse();
                // If Login returned null, or objs is null or empty, the exception is caught and
                // the same Wrong Credentials result comes back as for an unsuccessful login.
                if (loginResponse.success == true)
                {
                    // Only the first objs entry is used, so a login offering several company,
                    // branch or module choices always authenticates with the first.
                    var AuthRequest = new
                    {
                        service = "authenticate",
                        clientID = loginResponse.clientID,
                        COMPANY = loginResponse.objs[0].COMPANY,
                        BRANCH = loginResponse.objs[0].BRANCH,
                        MODULE = loginResponse.objs[0].MODULE,
                        REFID = loginResponse.objs[0].REFID

                    };

                    var requestAuth = new RestSharp.RestRequest("", RestSharp.Method.POST);
                    requestAuth.AddJsonBody(AuthRequest);

                    var responseAuth = clientLogin.Execute(requestAuth);

                    var AuthResponse = responseAuth.Content;

                    result = (s1AuthResponse)JsonConvert.DeserializeObject(System.Text.Encoding.GetEncoding("windows-1253").GetString(responseAuth.RawBytes), typeof(s1AuthResponse));
                    string clientID = result.clientID;
                    return result;
                }
                else
                {
                    result.success = false;
                    result.error = "Wrong Credentials";
                    return result;

                }
            }
            catch (Exception ex)
            {
                // Every failure path gives success false with the same message, so a network or
                // parsing error reads the same as rejected credentials.
                s1AuthResponse e = new s1AuthResponse();
                e.success = false;
                e.error = "Wrong Credentials";
                return e;
            }
        }



    }
}
