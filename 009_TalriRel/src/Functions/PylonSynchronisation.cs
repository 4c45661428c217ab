/*
 * Logs in to a remote REST service using settings from the first row of the "PylonExtConnection"
 * table in ReadXml.Connection, and returns the reply as a Response. The credentials are posted as
 * JSON to the "elogin" endpoint, and the reply's "Result" property is then parsed separately. Any
 * failure, including a network or parse error, comes back as a Response with Status "ERROR" rather
 * than as an exception.
 */
namespace TalriRel.Functions
{
    using global::TalriRel.Settings;
    using QuariVik;
    using Oracle.ManagedDataAccess.Client;
   
    using System;
    using RestSharp;
    using System.Data;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    internal partial class PylonSynchronisation
    {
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

        public static Response Login()
        {
            try
            {
                // A missing table or an empty one makes these lookups throw, and the catch below
                // turns that into an error Response.
                DataTable PylonExtConnection = ReadXml.Connection.Tables["PylonExtConnection"];
                string baseUrl = PylonExtConnection.Rows[0]["baseurl"].ToString();
                string UserName = PylonExtConnection.Rows[0]["username"].ToString();
                string Password = PylonExtConnection.Rows[0]["password"].ToString();
                string ApiCode = PylonExtConnection.Rows[0]["apicode"].ToString();
                string ApplicationName = PylonExtConnection.Rows[0]["applicationname"].ToString();
                string DatabaseAlias = PylonExtConnection.Rows[0]["databasealias"].ToString();
                var client = new RestClient(baseUrl);
                var request = new RestRequest("elogin", Method.POST);

                // The property names of the anonymous object become the JSON field names sent to
                // the service.
                request.AddJsonBody(new { UserName = UserName, Password = Password, ApiCode = ApiCode, ApplicationName = ApplicationName, DatabaseAlias = DatabaseAlias });
                IRestResponse<Response> response = client.Execute<Response>(request);

                var rawResponse = response.Content;
                
                    // Empty, null or non-JSON content makes deserialisation or JObject.Parse
                    // throw, so the catch handles a malformed reply too.
                    Response result = JsonConvert.DeserializeObject<Response>(response.Content);
                    var resultraw = Convert.ToString(JObject.Parse(rawResponse)["Result"]);
                    // Replaces Result with whatever the raw "Result" JSON deserialises to as
                    // dynamic, so callers get an object, array or value as the service sent it.
                    result.Result = JsonConvert.DeserializeObject<dynamic>(resultraw);


                return result;
            }
            catch (Exception ex)
            {
                return new Response { Status = "ERROR", Error = ex.Message };
            }
        }

    }
}
