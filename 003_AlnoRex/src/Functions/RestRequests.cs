/*
 * Wraps the server's REST endpoints for the client program. Each public async method builds a
 * RestRequest for one named endpoint and sends it through a single RestClient. The constructor
 * reads that client's base address from the ServerIP column of the first row of the Service table.
 * Replies are JSON objects holding one property named after the endpoint plus "Result"; a small
 * private class receives each one, and the DataSet-returning methods then parse that property's
 * text as XML. Upload methods turn a DataSet into an indented JSON string and post it inside the
 * body. Each method keeps its own busy flag, and reports every caught failure as null or 0 after
 * logging it to the console, and in most methods also to SetError.NewError.
 */
using AlnoRex.Entities;
using AlnoRexWMS.Settings;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using static AlnoRex.Functions.RestRequests;

namespace AlnoRex.Functions
{
    /// <summary>
    /// Holds one RestClient shared by every endpoint method, plus one busy flag and one request
    /// field per endpoint. The methods do not depend on each other, so they can be called in any
    /// order once the constructor has run. Two different endpoints may be awaited at the same time,
    /// because each checks only its own flag.
    /// </summary>
    public class RestRequests
    {
        /// <summary>
        /// Base-address client built once by the constructor and reused by every request. It stays
        /// null if the constructor could not read the server address, and each call then fails
        /// inside its own try block.
        /// </summary>
        private RestSharp.RestClient client;
        /// <summary>
        /// This field and the request fields below it are each replaced with a new RestRequest
        /// every time their method runs. No other method reads them, so they carry no state from
        /// one call to the next.
        /// </summary>
        private RestRequest LoginRequest;
        private RestRequest BrowserRequest;
        private RestRequest ViewRequest;
        private RestRequest DetailsBrowserRequest;
        private RestRequest BackOfficeTablesSyncRequest;
        private RestRequest SaveTablesSyncRequest;
        private RestRequest UpdateQueryRequest;
        private RestRequest GetBackOfficeSettingsComboboxesRequest;
        private RestRequest FillMobileComboboxRequest;
        private RestRequest FillBackOfficeComboboxRequest;
        private RestRequest SaveDevicesRequest;
        private RestRequest SaveMBSettingsRequest;
        private RestRequest UpdateBackOfficeRequest;
        private RestRequest SaveDotToSerRequest;
        private RestRequest SaveSerNumberingRequest;
        private RestRequest SavePrintingSettingsRequest;
        private RestRequest SetErrorRequest;
        private RestRequest CheckMobileConnectionRequest;
        private RestRequest CheckBackOfficeConnectionRequest;
        private RestRequest RExTestRequest;
        private RestRequest SENTestRequest;
        private RestRequest PylonTestRequest;
        private RestRequest Soft1TestRequest;
        private RestRequest UpdateFormNameRequest;
        private RestRequest InsertClickedItemsRequest;
        private RestRequest GetServiceXmlRequest;
        private RestRequest ManualItemsSyncRequest;
        private RestRequest ManualCustomersSyncRequest;
        private RestRequest ManualSendSyncRequest;
        private RestRequest GetLicenceRequest;
        private RestRequest GetMacAddressRequest;
        private RestRequest SaveServiceBraRequest;
        private RestRequest GetServiceFilesRequest;
        private RestRequest SaveMyDataSettingsRequest;
        private RestRequest ManualTradePoliciesSyncRequest;
        private RestRequest SaveDotRequest;
        private RestRequest SaveErrorTranslationsRequest;

        /// <summary>
        /// Reads the server address and builds the client. It reports a failure only on the console
        /// and does not rethrow, so a RestRequests object is always created, even when it cannot
        /// reach anything.
        /// </summary>
        public RestRequests()
        {

            try
            {
                // Looks up the table named Service in the DataSet exposed by ReadXml.Connection.
                // If that table is absent the indexer yields null, and the next line throws inside
                // this try.
                DataTable dataTable = ReadXml.Connection.Tables["Service"];
                // Only the first row is read; further rows in Service are ignored. An empty table
                // makes Rows[0] throw, which the catch below absorbs.
                DataRow dataTableRow = dataTable.Rows[0];
                // The ServerIP text becomes the client's base address as it stands. Relative
                // resources such as MobileLogin or GetBrowser?CODE=... are resolved against it, so
                // it has to be a complete base address for those names to land on the right
                // endpoints.
                string serverIP = dataTableRow["ServerIP"].ToString();
                client = new RestSharp.RestClient(serverIP);
            }
            catch (Exception e)
            {
                // Only the message is printed, and client remains null. Every later method then
                // throws a NullReferenceException at its Execute call, catches it in its general
                // catch, and returns its failure value.
                Console.WriteLine(e.Message);
            }
        }


        /// <summary>
        /// Guard for MobileLogin. It is set before the request goes out and cleared on every exit
        /// path, so an overlapping call sees true and returns null without sending anything.
        /// </summary>
        bool IsLoginBusy = false;
        /// <summary>
        /// Posts the user name and password and returns the User the server sends back. It returns
        /// null when the method is already busy, when the call throws, or when the reply cannot be
        /// read, so a null result covers both a refused login and any failure.
        /// </summary>
        public async Task<User> MobileLogin(string Username, string Password)
        {

            // A second login started while the first awaits its reply takes the else branch and
            // gets null.
            if (!IsLoginBusy)
            {
                // Set before any await so that an overlapping call, resumed on the same context,
                // already sees the method as busy.
                IsLoginBusy = true;
                try
                {


                    // Built fresh on each call, so headers and body parameters from an earlier
                    // login are not carried over.
                    LoginRequest = new RestRequest("MobileLogin", Method.POST);
                    // The user name and password travel in the JSON body of a POST, not in the URL.
                    LoginRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The anonymous object's property names become the JSON keys, giving a body of
                    // the form {"Username":..., "Password":...}. Renaming either parameter changes
                    // the key the server receives.
                    LoginRequest.AddJsonBody(new { Username, Password });
                    // RestSharp reads Timeout in milliseconds, so 100000 allows 100 seconds for
                    // the reply. Every method in this class uses the same value.
                    LoginRequest.Timeout = 100000;
                    // Awaits the round trip. Transport errors may come back inside the response
                    // rather than as an exception, in which case Content is empty and the
                    // deserialization below decides the outcome.
                    IRestResponse res = await client.ExecuteTaskAsync(LoginRequest);
                    IRestResponse response = res;

                    // Parses the body on a thread-pool task, so the JSON work runs off the calling
                    // thread. The body is expected to look like {"MobileLoginResult": {...}}. An
                    // empty body yields null, and reading .MobileLoginResult below then throws
                    // into the general catch.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<LoginResult>(response.Content));

                    // The flag is cleared before returning, so the next login can run. If the JSON
                    // lacks MobileLoginResult, the property stays null and null is returned
                    // without any error being logged.
                    IsLoginBusy = false;
                    return result.MobileLoginResult;

                }
                catch (WebException we)
                {
                    // Only three WebException statuses get their own console message. Any other
                    // status prints nothing, but still clears the flag and returns null.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (we.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    // This catch does not call SetError.NewError, so login transport failures
                    // leave only console output.
                    IsLoginBusy = false;
                    return null;
                }
                catch (Exception e)
                {
                    // Catches everything else, including a null client, a null parsed reply and
                    // malformed JSON. The full exception text goes to the console and the caller
                    // gets null.
                    Console.WriteLine(e?.ToString());
                    IsLoginBusy = false;
                    return null;
                }
            }
            else
            {
                // Busy path: no request is sent and null is returned at once.
                IsLoginBusy = false;
                return null;
            }
        }

        /// <summary>
        /// Receiving shape for the login reply. Json.NET matches the one property by name to the
        /// top-level key of the body.
        /// </summary>
        private class LoginResult
        {
            /// <summary>
            /// Filled from the key MobileLoginResult. It is left null when the key is missing.
            /// </summary>
            public User MobileLoginResult { get; set; }
        }



        //GetBrowser web Method Return Type Object
        bool IsBrowserBusy = false;
        /// <summary>
        /// Fetches a browser definition for CODE and returns it as a DataSet parsed from XML text
        /// in the reply. It returns null when busy, on any exception, or when the reply lacks
        /// GetBrowserResult.
        /// </summary>
        public async Task<DataSet> GetBrowser(string CODE)
        {

            // An overlapping GetBrowser call returns null without contacting the server.
            if (!IsBrowserBusy)
            {
                IsBrowserBusy = true;
                try
                {

                    // Method GET with the resource name; the Resource assignment on the next line
                    // replaces that name with a templated path.
                    BrowserRequest = new RestRequest("GetBrowser", Method.GET);
                    // {CODE} is a placeholder that AddUrlSegment fills in. For CODE = "A1", the
                    // request targets GetBrowser?CODE=A1 relative to the base address.
                    BrowserRequest.Resource = "GetBrowser?CODE={CODE}";
                    // The segment name must match the {CODE} placeholder exactly; an unmatched
                    // placeholder would be sent as literal text.
                    BrowserRequest.AddUrlSegment("CODE", CODE);
                    BrowserRequest.Timeout = 100000;
                    // ExecuteAsync returns the response object; failures may show up as empty
                    // Content rather than as a thrown exception.
                    IRestResponse res = await client.ExecuteAsync(BrowserRequest);
                    IRestResponse response = res;


                    // The untyped DeserializeObject overload is cast to BrowserResult. An empty
                    // body returns null, and the cast of null succeeds, so the failure surfaces
                    // two lines down.
                    var result = (BrowserResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(BrowserResult)));

                    // The flag is cleared before the XML is parsed, so a slow or failing parse
                    // does not keep the method marked busy.
                    IsBrowserBusy = false;

                    // GetBrowserResult is typed Object. A JSON string value arrives as a .NET
                    // string, and ToString returns the XML text itself. A null property throws
                    // NullReferenceException here, which the general catch turns into a null
                    // result.
                    StringReader reader = new StringReader(result.GetBrowserResult.ToString());

                    DataSet datasetreq = new DataSet();
                    // DataSet.ReadXml infers tables and columns from the XML. Text that is not
                    // well-formed XML throws, and the method then logs it and returns null.
                    datasetreq.ReadXml(reader);

                    return datasetreq;

                }
                catch (WebException we)
                {
                    // Each of the three recognised statuses is both printed and passed to
                    // SetError.NewError. The arguments are a short label, the full exception text
                    // and the message.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        // we?.ToString() ?? "" guards against a null exception. we.Message in the
                        // same call is read without that guard, but a caught exception is never
                        // null in practice.
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // Reached for every WebException, including statuses that match none of the
                    // three branches. Those are not logged at all.
                    IsBrowserBusy = false;
                    return null;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    // General failures are labelled with the method name, so the logged record
                    // shows which endpoint failed.
                    SetError.NewError("GetBrowser", e?.ToString() ?? "", e.Message);
                    IsBrowserBusy = false;
                    return null;
                }
            }
            else
            {
                // Busy path returns null without a request.
                IsBrowserBusy = false;
                return null;
            }
        }
        /// <summary>
        /// Reply shape for GetBrowser. Its single property carries the XML payload.
        /// </summary>
        private class BrowserResult
        {
            /// <summary>
            /// Typed Object so that Json.NET accepts whatever value the server puts here. Only its
            /// ToString text is used.
            /// </summary>
            public Object GetBrowserResult { get; set; }
        }



        //GetView web Method Return Type Object
        bool IsViewBusy = false;
        /// <summary>
        /// Like GetBrowser, but sends both CODE and Type, and reads GetViewResult from the reply.
        /// The result is a DataSet, or null on busy, on failure or when the property is missing.
        /// </summary>
        public async Task<DataSet> GetView(string CODE, string Type)
        {

            if (!IsViewBusy)
            {
                IsViewBusy = true;
                try
                {

                    // Rebuilt per call; the resource on the next line sets the path and query.
                    ViewRequest = new RestRequest("GetView", Method.GET);
                    // Two placeholders, so for CODE = "A1" and Type = "2" the request targets
                    // GetView?CODE=A1&Type=2.
                    ViewRequest.Resource = "GetView?CODE={CODE}&Type={Type}";
                    ViewRequest.AddUrlSegment("CODE", CODE);
                    // Both segments must be added. A missing one would leave its literal
                    // placeholder in the query string.
                    ViewRequest.AddUrlSegment("Type", Type);
                    ViewRequest.Timeout = 100000;
                    IRestResponse res = await client.ExecuteAsync(ViewRequest);
                    IRestResponse response = res;

                    // An empty or non-JSON body yields null or throws; either way the general
                    // catch below ends the call with null.
                    var result = (ViewResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(ViewResult)));

                    // Cleared before parsing, as in GetBrowser, so XML errors do not leave the
                    // flag set.
                    IsViewBusy = false;

                    // A missing GetViewResult makes ToString throw on null, which is logged under
                    // the label GetView.
                    StringReader reader = new StringReader(result.GetViewResult.ToString());

                    DataSet datasetreq = new DataSet();
                    // Tables in the returned DataSet are named after the XML elements the server
                    // sends, not after anything chosen in this code.
                    datasetreq.ReadXml(reader);

                    return datasetreq;

                }
                catch (WebException we)
                {
                    // The same three-way status handling as in GetBrowser. Each recognised status
                    // is logged with its own label.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // Every WebException path ends here, with the flag cleared and null returned.
                    IsViewBusy = false;
                    return null;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    // The label GetView marks this endpoint in the error log.
                    SetError.NewError("GetView", e?.ToString() ?? "", e.Message);
                    IsViewBusy = false;
                    return null;
                }
            }
            else
            {
                // Busy path: null with no request sent.
                IsViewBusy = false;
                return null;
            }
        }
        /// <summary>
        /// Reply shape for GetView.
        /// </summary>
        private class ViewResult
        {
            /// <summary>
            /// Holds the XML payload for the view. A null value ends in the general catch.
            /// </summary>
            public Object GetViewResult { get; set; }
        }



        //GetDetailsBrowser web Method Return Type Object
        bool IsDetailsBrowserBusy = false;
        /// <summary>
        /// Requests the detail rows of one record, identified by CODE and ID, and returns them as a
        /// DataSet parsed from the XML in GetDetailsBrowserResult. It returns null when busy or on
        /// any failure.
        /// </summary>
        public async Task<DataSet> GetDetailsBrowser(string CODE, string ID)
        {

            if (!IsDetailsBrowserBusy)
            {
                IsDetailsBrowserBusy = true;
                try
                {

                    // GET request; the path is set on the next line.
                    DetailsBrowserRequest = new RestRequest("GetDetailsBrowser", Method.GET);
                    // For CODE = "A1" and ID = "15", the request targets
                    // GetDetailsBrowser?CODE=A1&ID=15. ID is passed as text, so the caller formats
                    // any number.
                    DetailsBrowserRequest.Resource = "GetDetailsBrowser?CODE={CODE}&ID={ID}";
                    DetailsBrowserRequest.AddUrlSegment("CODE", CODE);
                    DetailsBrowserRequest.AddUrlSegment("ID", ID);
                    DetailsBrowserRequest.Timeout = 100000;
                    // Awaits the response; errors may be carried in the response rather than
                    // thrown.
                    IRestResponse res = await client.ExecuteAsync(DetailsBrowserRequest);
                    IRestResponse response = res;


                    // Deserialized off the calling thread. A null result is caught when the
                    // property is read below.
                    var result = (DetailsBrowserResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(DetailsBrowserResult)));


                    // Cleared before the parse, so the flag does not stay set if ReadXml throws.
                    IsDetailsBrowserBusy = false;
                    // Needs a non-null GetDetailsBrowserResult; otherwise the general catch logs
                    // GetDetailsBrowser and returns null.
                    StringReader reader = new StringReader(result.GetDetailsBrowserResult.ToString());

                    DataSet datasetreq = new DataSet();
                    // Parses the XML text into a new DataSet whose schema is inferred from the
                    // elements.
                    datasetreq.ReadXml(reader);
                    return datasetreq;

                }
                catch (WebException we)
                {
                    // WebException statuses are mapped to three fixed labels for the console and
                    // SetError.NewError.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // Common exit for every WebException.
                    IsDetailsBrowserBusy = false;
                    return null;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    // In this catch the flag is cleared before SetError.NewError is called, the
                    // reverse of GetBrowser's order. The outcome for the caller is the same.
                    IsDetailsBrowserBusy = false;
                    SetError.NewError("GetDetailsBrowser", e?.ToString() ?? "", e.Message);
                    return null;
                }
            }
            else
            {
                // Busy path returns null without contacting the server.
                IsDetailsBrowserBusy = false;
                return null;
            }
        }
        /// <summary>
        /// Reply shape for GetDetailsBrowser.
        /// </summary>
        private class DetailsBrowserResult
        {
            /// <summary>
            /// XML payload carried as an untyped value.
            /// </summary>
            public Object GetDetailsBrowserResult { get; set; }
        }


        //UpdateQuery
        bool IsUpdateQueryBusy = false;
        /// <summary>
        /// Calls the UpdateQuery endpoint for CODE and ID and returns the integer the server sends
        /// back. 0 also stands for busy, for any exception and for a reply without the property, so
        /// a caller cannot tell a server-sent 0 from a failure.
        /// </summary>
        public async Task<int> UpdateQuery(string CODE, string ID)
        {

            if (!IsUpdateQueryBusy)
            {
                IsUpdateQueryBusy = true;
                try
                {

                    // A GET request, even though the endpoint name suggests a change on the
                    // server; both values go in the query string.
                    UpdateQueryRequest = new RestRequest("UpdateQuery", Method.GET);
                    // For CODE = "A1" and ID = "15", the request targets
                    // UpdateQuery?CODE=A1&ID=15.
                    UpdateQueryRequest.Resource = "UpdateQuery?CODE={CODE}&ID={ID}";
                    UpdateQueryRequest.AddUrlSegment("CODE", CODE);
                    UpdateQueryRequest.AddUrlSegment("ID", ID);
                    UpdateQueryRequest.Timeout = 100000;
                    // Response awaited; the body is read as JSON below.
                    IRestResponse res = await client.ExecuteAsync(UpdateQueryRequest);
                    IRestResponse response = res;

                    // Expects {"UpdateQueryResult": n}. If the key is missing, the int property
                    // keeps its default of 0 and that 0 is returned without any error being
                    // logged.
                    var result = (GetUpdateQueryResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetUpdateQueryResult)));


                    // Cleared before returning the value.
                    IsUpdateQueryBusy = false;
                    // A null parsed object throws here and ends in the general catch with 0.
                    return result.UpdateQueryResult;
                }
                catch (WebException we)
                {
                    // The same status-to-label mapping as the DataSet methods, with the integer
                    // failure value 0.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // Every WebException returns 0 after the flag is cleared.
                    IsUpdateQueryBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    // General failures are labelled UpdateQuery in the error log.
                    SetError.NewError("UpdateQuery", e?.ToString() ?? "", e.Message);
                    IsUpdateQueryBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0.
                IsUpdateQueryBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for UpdateQuery.
        /// </summary>
        private class GetUpdateQueryResult
        {
            /// <summary>
            /// Integer result from the server. It defaults to 0 when the key is absent.
            /// </summary>
            public int UpdateQueryResult { get; set; }
        }

        //GetBackOfficeTablesSync web Method Return Type Object
        bool IsBackOfficeTablesSyncBusy = false;
        /// <summary>
        /// Fetches sync data for back-office tables for CODE from the GetSyncBackofficeBrowser
        /// endpoint and returns it as a DataSet parsed from XML. It returns null when busy or on
        /// failure.
        /// </summary>
        public async Task<DataSet> GetBackOfficeTablesSync(string CODE)
        {

            if (!IsBackOfficeTablesSyncBusy)
            {
                IsBackOfficeTablesSyncBusy = true;
                try
                {

                    // The resource name differs from this method's name. The server endpoint is
                    // GetSyncBackofficeBrowser, and that is also the prefix of the reply key read
                    // below.
                    BackOfficeTablesSyncRequest = new RestRequest("GetSyncBackofficeBrowser", Method.GET);
                    // For CODE = "A1", the request targets GetSyncBackofficeBrowser?CODE=A1.
                    BackOfficeTablesSyncRequest.Resource = "GetSyncBackofficeBrowser?CODE={CODE}";
                    BackOfficeTablesSyncRequest.AddUrlSegment("CODE", CODE);
                    BackOfficeTablesSyncRequest.Timeout = 100000;
                    // Awaited on the shared client.
                    IRestResponse res = await client.ExecuteAsync(BackOfficeTablesSyncRequest);
                    IRestResponse response = res;


                    // The reply class is keyed on GetSyncBackofficeBrowserResult. A body without
                    // that key leaves the property null.
                    var result = (BackOfficeTablesSyncRequestResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(BackOfficeTablesSyncRequestResult)));


                    // Cleared before the XML parse.
                    IsBackOfficeTablesSyncBusy = false;
                    // A null payload throws here, and the call is logged under
                    // GetBackOfficeTablesSync.
                    StringReader reader = new StringReader(result.GetSyncBackofficeBrowserResult.ToString());

                    DataSet datasetreq = new DataSet();
                    // Schema and rows come from the XML text alone.
                    datasetreq.ReadXml(reader);
                    return datasetreq;

                }
                catch (WebException we)
                {
                    // Same WebException status handling; each recognised status is printed and
                    // logged.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // All WebException paths return null.
                    IsBackOfficeTablesSyncBusy = false;
                    return null;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    // The label uses this method's name rather than the endpoint's.
                    SetError.NewError("GetBackOfficeTablesSync", e?.ToString() ?? "", e.Message);
                    IsBackOfficeTablesSyncBusy = false;
                    return null;
                }
            }
            else
            {
                // Busy path returns null.
                IsBackOfficeTablesSyncBusy = false;
                return null;
            }
        }
        /// <summary>
        /// Reply shape for GetSyncBackofficeBrowser.
        /// </summary>
        private class BackOfficeTablesSyncRequestResult
        {
            /// <summary>
            /// Json.NET binds this property to the key GetSyncBackofficeBrowserResult by its name.
            /// </summary>
            public Object GetSyncBackofficeBrowserResult { get; set; }
        }


        //SaveTablesSync
        bool IsSaveTablesSyncBusy = false;
        /// <summary>
        /// Uploads a DataSet for CODE together with a type string and returns the server's integer
        /// reply. It returns 0 when busy, on failure, or when the reply lacks SaveTablesSyncResult.
        /// </summary>
        public async Task<int> SaveTablesSync(string CODE, DataSet dataSet, string type)
        {

            if (!IsSaveTablesSyncBusy)
            {
                IsSaveTablesSyncBusy = true;
                try
                {
                    // Json.NET writes a DataSet as an object keyed by table name, each holding an
                    // array of row objects. One table Items with a row Id = 1 becomes
                    // {"Items":[{"Id":1}]}, laid out over several lines because of
                    // Formatting.Indented. A null dataSet serializes to the text null.
                    var data = Newtonsoft.Json.JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    // POST, because the serialized tables can be large.
                    SaveTablesSyncRequest = new RestRequest("SaveTablesSync", Method.POST);
                    SaveTablesSyncRequest.Resource = "SaveTablesSync";
                    // Declares a UTF-8 JSON body to the server.
                    SaveTablesSyncRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The tables go in as the string property data, so the JSON text from above is
                    // encoded a second time inside the body. The server has to parse data again to
                    // get the tables back; the keys are CODE, data and type.
                    SaveTablesSyncRequest.AddJsonBody(new { CODE, data, type });
                    // 100 seconds for the upload and the reply together.
                    SaveTablesSyncRequest.Timeout = 100000;
                    // Awaited; failures may come back in the response rather than as an exception.
                    IRestResponse res = await client.ExecuteAsync(SaveTablesSyncRequest);

                    IRestResponse response = res;

                    // Generic overload, so no cast is needed. An empty body yields null and the
                    // property access below throws.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveTablesSyncRequestResult>(response.Content));

                    // Cleared before returning.
                    IsSaveTablesSyncBusy = false;
                    // Returns the server's integer. A missing key gives 0, the same value as the
                    // failure paths.
                    return result.SaveTablesSyncResult;
                }
                catch (WebException we)
                {
                    // WebException handling mirrors the read methods, with 0 as the failure value.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // Every WebException path returns 0.
                    IsSaveTablesSyncBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    // General failures, including serialization errors in dataSet, are labelled
                    // SaveTablesSync.
                    SetError.NewError("SaveTablesSync", e?.ToString() ?? "", e.Message);
                    IsSaveTablesSyncBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0 without uploading.
                IsSaveTablesSyncBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for SaveTablesSync.
        /// </summary>
        private class SaveTablesSyncRequestResult
        {
            /// <summary>
            /// Integer outcome from the server, or 0 when absent.
            /// </summary>
            public int SaveTablesSyncResult { get; set; }
        }

        //GetBackOfficeSettingsComboboxesRequest
        bool IsGetBackOfficeSettingsComboboxes = false;
        /// <summary>
        /// Fetches the option lists for the back-office settings combo boxes, sending no
        /// parameters. They come back as a DataSet parsed from XML, or null when busy or on
        /// failure.
        /// </summary>
        public async Task<DataSet> GetBackOfficeSettingsComboboxes()
        {

            // This flag's name lacks the Busy suffix, but it plays the same role as the others.
            if (!IsGetBackOfficeSettingsComboboxes)
            {
                IsGetBackOfficeSettingsComboboxes = true;
                try
                {

                    // A parameterless GET.
                    GetBackOfficeSettingsComboboxesRequest = new RestRequest("GetBackOfficeSettingsComboboxes", Method.GET);
                    GetBackOfficeSettingsComboboxesRequest.Resource = "GetBackOfficeSettingsComboboxes";
                    // Same 100-second limit.
                    GetBackOfficeSettingsComboboxesRequest.Timeout = 100000;
                    // Awaits the reply.
                    IRestResponse res = await client.ExecuteAsync(GetBackOfficeSettingsComboboxesRequest);
                    IRestResponse response = res;

                    // Expects the key GetBackOfficeSettingsComboboxesResult; a body without it
                    // leaves the property null.
                    var result = (BackOfficeSettingsComboboxesRequestResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(BackOfficeSettingsComboboxesRequestResult)));


                    // Cleared before the XML is parsed.
                    IsGetBackOfficeSettingsComboboxes = false;

                    // A null payload throws here and ends in the general catch.
                    StringReader reader = new StringReader(result.GetBackOfficeSettingsComboboxesResult.ToString());

                    DataSet reqBackOfficeSettingsComboboxesRequestResult = new DataSet();
                    // Each combo box's list arrives as whatever tables the XML defines.
                    reqBackOfficeSettingsComboboxesRequestResult.ReadXml(reader);

                    return reqBackOfficeSettingsComboboxesRequestResult;

                }
                catch (WebException we)
                {
                    // Same three-way status handling as the other read methods.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // All WebException paths return null.
                    IsGetBackOfficeSettingsComboboxes = false;
                    return null;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    SetError.NewError("GetBrowser", e?.ToString() ?? "", e.Message);
                    IsGetBackOfficeSettingsComboboxes = false;
                    return null;
                }
            }
            else
            {
                // Busy path returns null.
                IsGetBackOfficeSettingsComboboxes = false;
                return null;
            }
        }
        /// <summary>
        /// Reply shape for GetBackOfficeSettingsComboboxes.
        /// </summary>
        private class BackOfficeSettingsComboboxesRequestResult
        {
            /// <summary>
            /// XML text for the combo box lists.
            /// </summary>
            public Object GetBackOfficeSettingsComboboxesResult { get; set; }
        }



        //FillMobileComboboxRequest
        bool IsFillMobileComboboxBusy = false;
        /// <summary>
        /// Asks the server for the values of the listed columns from one table, for a combo box in
        /// the mobile settings, and returns them as a DataSet. It returns null when busy or on
        /// failure.
        /// </summary>
        public async Task<DataSet> FillMobileCombobox(string columns, string table)
        {

            if (!IsFillMobileComboboxBusy)
            {
                IsFillMobileComboboxBusy = true;
                try
                {

                    // GET request; columns and table travel in the query string.
                    FillMobileComboboxRequest = new RestRequest("FillMobileCombobox", Method.GET);
                    // For columns = "ID,NAME" and table = "T", the request targets
                    // FillMobileCombobox?columns=ID,NAME&table=T. How the server splits the
                    // columns text is decided on the server.
                    FillMobileComboboxRequest.Resource = "FillMobileCombobox?columns={columns}&table={table}";
                    FillMobileComboboxRequest.AddUrlSegment("columns", columns);
                    FillMobileComboboxRequest.AddUrlSegment("table", table);
                    // Same 100-second timeout.
                    FillMobileComboboxRequest.Timeout = 100000;
                    // Awaited on the shared client.
                    IRestResponse res = await client.ExecuteAsync(FillMobileComboboxRequest);
                    IRestResponse response = res;

                    // Expects FillMobileComboboxResult in the reply.
                    var result = (GetFillMobileComboboxResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetFillMobileComboboxResult)));


                    // Cleared before parsing.
                    IsFillMobileComboboxBusy = false;

                    // A null payload throws and is logged with the columns and table in the
                    // message.
                    StringReader reader = new StringReader(result.FillMobileComboboxResult.ToString());

                    DataSet reqFillMobileCombobox = new DataSet();
                    // Tables and columns are inferred from the returned XML.
                    reqFillMobileCombobox.ReadXml(reader);

                    return reqFillMobileCombobox;

                }
                catch (WebException we)
                {
                    // Unlike the earlier methods, every log call here appends the requested
                    // columns and table to the message, so a failed lookup shows what was asked
                    // for.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        // For columns = "ID" and table = "T", the message becomes the exception
                        // message followed by " Columns :ID Table :T".
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message + " Columns :" + columns + " Table :" + table);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message + " Columns :" + columns + " Table :" + table);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message + " Columns :" + columns + " Table :" + table);
                    }
                    // All WebException paths return null.
                    IsFillMobileComboboxBusy = false;
                    return null;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    // General failures carry the same columns and table suffix.
                    SetError.NewError("FillMobileCombobox", e?.ToString() ?? "", e.Message + " Columns :" + columns + " Table :" + table);
                    IsFillMobileComboboxBusy = false;
                    return null;
                }
            }
            else
            {
                // Busy path returns null.
                IsFillMobileComboboxBusy = false;
                return null;
            }
        }
        /// <summary>
        /// Reply shape for FillMobileCombobox.
        /// </summary>
        private class GetFillMobileComboboxResult
        {
            /// <summary>
            /// XML payload with the combo box rows.
            /// </summary>
            public Object FillMobileComboboxResult { get; set; }
        }


        //GetFillBackOfficeComboboxRequest
        bool IsFillBackOfficeComboboxBusy = false;
        /// <summary>
        /// The back-office twin of FillMobileCombobox: it sends the same columns and table query to
        /// the FillBackOfficeCombobox endpoint and returns a DataSet, or null when busy or on
        /// failure.
        /// </summary>
        public async Task<DataSet> FillBackOfficeCombobox(string columns, string table)
        {

            if (!IsFillBackOfficeComboboxBusy)
            {
                IsFillBackOfficeComboboxBusy = true;
                try
                {

                    // GET request; the path is set on the next line.
                    FillBackOfficeComboboxRequest = new RestRequest("FillBackOfficeCombobox", Method.GET);
                    // For columns = "ID,NAME" and table = "T", the request targets
                    // FillBackOfficeCombobox?columns=ID,NAME&table=T.
                    FillBackOfficeComboboxRequest.Resource = "FillBackOfficeCombobox?columns={columns}&table={table}";
                    FillBackOfficeComboboxRequest.AddUrlSegment("columns", columns);
                    FillBackOfficeComboboxRequest.AddUrlSegment("table", table);
                    FillBackOfficeComboboxRequest.Timeout = 100000;
                    // Awaits the reply.
                    IRestResponse res = await client.ExecuteAsync(FillBackOfficeComboboxRequest);
                    IRestResponse response = res;

                    // Expects FillBackOfficeComboboxResult in the body.
                    var result = (GetFillBackOfficeComboboxResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetFillBackOfficeComboboxResult)));


                    // Cleared before parsing.
                    IsFillBackOfficeComboboxBusy = false;

                    // A null payload throws and is logged with the requested columns and table.
                    StringReader reader = new StringReader(result.FillBackOfficeComboboxResult.ToString());

                    DataSet reqFillBackOfficeCombobox = new DataSet();
                    // The DataSet schema comes from the XML.
                    reqFillBackOfficeCombobox.ReadXml(reader);

                    return reqFillBackOfficeCombobox;

                }
                catch (WebException we)
                {
                    // The columns and table are appended to every log message, as in
                    // FillMobileCombobox.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message + " Columns :" + columns + " Table :" + table);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message + " Columns :" + columns + " Table :" + table);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message + " Columns :" + columns + " Table :" + table);
                    }
                    // All WebException paths return null.
                    IsFillBackOfficeComboboxBusy = false;
                    return null;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    // Labelled FillBackOfficeCombobox, with the request parameters appended.
                    SetError.NewError("FillBackOfficeCombobox", e?.ToString() ?? "", e.Message + " Columns :" + columns + " Table :" + table);
                    IsFillBackOfficeComboboxBusy = false;
                    return null;
                }
            }
            else
            {
                // Busy path returns null.
                IsFillBackOfficeComboboxBusy = false;
                return null;
            }
        }
        /// <summary>
        /// Reply shape for FillBackOfficeCombobox.
        /// </summary>
        private class GetFillBackOfficeComboboxResult
        {
            /// <summary>
            /// XML text of the rows.
            /// </summary>
            public Object FillBackOfficeComboboxResult { get; set; }
        }


        //GetSaveDevicesRequest
        bool IsSaveDevicesBusy = false;
        /// <summary>
        /// Uploads a DataSet of device records and returns the server's integer reply, or 0 when
        /// busy, on failure, or when the key is missing.
        /// </summary>
        public async Task<int> SaveDevices(DataSet dataSet)
        {
            if (!IsSaveDevicesBusy)
            {
                IsSaveDevicesBusy = true;
                try
                {
                    // Json.NET produces the same table-keyed JSON as in SaveTablesSync, which is
                    // then sent as a string.
                    var data = Newtonsoft.Json.JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    // POST with a JSON body.
                    SaveDevicesRequest = new RestRequest("SaveDevices", Method.POST);
                    SaveDevicesRequest.Resource = "SaveDevices";
                    SaveDevicesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The body has a single key, data, holding the serialized tables as a JSON
                    // string.
                    SaveDevicesRequest.AddJsonBody(new { data });
                    // Same 100-second limit.
                    SaveDevicesRequest.Timeout = 100000;
                    // Awaited; the reply is parsed below.
                    IRestResponse res = await client.ExecuteAsync(SaveDevicesRequest);

                    IRestResponse response = res;

                    // Expects {"SaveDevicesResult": n}.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveDevicesRequestResult>(response.Content));

                    // Cleared before returning.
                    IsSaveDevicesBusy = false;
                    // A missing key yields 0, the same as a failure.
                    return result.SaveDevicesResult;
                }
                catch (WebException we)
                {
                    // Same WebException status handling, with 0 as the failure value.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // Every WebException returns 0.
                    IsSaveDevicesBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    SetError.NewError("SaveTablesSync", e?.ToString() ?? "", e.Message);
                    IsSaveDevicesBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0 without uploading.
                IsSaveDevicesBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for SaveDevices.
        /// </summary>
        private class SaveDevicesRequestResult
        {
            /// <summary>
            /// Integer result, defaulting to 0.
            /// </summary>
            public int SaveDevicesResult { get; set; }
        }


        //SaveMBSettings
        bool IsSaveMBSettingsBusy = false;
        /// <summary>
        /// Uploads a settings DataSet to SaveMBSettings and returns the server's integer reply. It
        /// returns 0 when busy, on failure, or when the reply key is missing.
        /// </summary>
        public async Task<int> SaveMBSettings(DataSet dataSet)
        {
            if (!IsSaveMBSettingsBusy)
            {
                IsSaveMBSettingsBusy = true;
                try
                {
                    // Serialized to indented JSON text before it is wrapped in the body.
                    var data = Newtonsoft.Json.JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    // POST; the resource is the same name.
                    SaveMBSettingsRequest = new RestRequest("SaveMBSettings", Method.POST);
                    SaveMBSettingsRequest.Resource = "SaveMBSettings";
                    SaveMBSettingsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The body is {"data": "<tables as JSON text>"}.
                    SaveMBSettingsRequest.AddJsonBody(new { data });
                    SaveMBSettingsRequest.Timeout = 100000;
                    // Awaits the upload and reply.
                    IRestResponse res = await client.ExecuteAsync(SaveMBSettingsRequest);

                    IRestResponse response = res;

                    // Expects SaveMBSettingsResult in the body.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveMBSettingsRequestResult>(response.Content));

                    // Cleared before the value is returned.
                    IsSaveMBSettingsBusy = false;
                    // A null parsed reply throws here and ends in the general catch with 0.
                    return result.SaveMBSettingsResult;
                }
                catch (WebException we)
                {
                    // Same three recognised WebException statuses.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // All WebException paths return 0.
                    IsSaveMBSettingsBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    SetError.NewError("SaveTablesSync", e?.ToString() ?? "", e.Message);
                    IsSaveMBSettingsBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0.
                IsSaveMBSettingsBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for SaveMBSettings.
        /// </summary>
        private class SaveMBSettingsRequestResult
        {
            /// <summary>
            /// Integer result from the server.
            /// </summary>
            public int SaveMBSettingsResult { get; set; }
        }


        //SaveDotToSer
        bool IsSaveDotToSerBusy = false;
        /// <summary>
        /// Uploads a DataSet to the SaveDotToSer endpoint and returns its integer reply, or 0 when
        /// busy or on failure.
        /// </summary>
        public async Task<int> SaveDotToSer(DataSet dataSet)
        {

            if (!IsSaveDotToSerBusy)
            {
                IsSaveDotToSerBusy = true;
                try
                {
                    // The tables become one JSON string, which is then nested inside the body.
                    var data = Newtonsoft.Json.JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    // POST request.
                    SaveDotToSerRequest = new RestRequest("SaveDotToSer", Method.POST);
                    SaveDotToSerRequest.Resource = "SaveDotToSer";
                    SaveDotToSerRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Single data key holding the serialized tables.
                    SaveDotToSerRequest.AddJsonBody(new { data });
                    SaveDotToSerRequest.Timeout = 100000;
                    // Awaited on the shared client.
                    IRestResponse res = await client.ExecuteAsync(SaveDotToSerRequest);

                    IRestResponse response = res;

                    // Expects SaveDotToSerResult; if it is missing, 0 is returned with no error
                    // logged.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveDotToSerRequestResult>(response.Content));


                    // Cleared before returning.
                    IsSaveDotToSerBusy = false;
                    return result.SaveDotToSerResult;
                }
                catch (WebException we)
                {
                    // WebException statuses are mapped to the usual three labels.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // Every WebException path returns 0.
                    IsSaveDotToSerBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    SetError.NewError("SaveTablesSync", e?.ToString() ?? "", e.Message);
                    IsSaveDotToSerBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0.
                IsSaveDotToSerBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for SaveDotToSer.
        /// </summary>
        private class SaveDotToSerRequestResult
        {
            /// <summary>
            /// Integer outcome, 0 when absent.
            /// </summary>
            public int SaveDotToSerResult { get; set; }
        }


        //SaveSerNumbering
        bool IsSaveSerNumberingBusy = false;
        /// <summary>
        /// Uploads a numbering DataSet to SaveSerNumbering and returns the server's integer. 0 also
        /// covers busy and failure.
        /// </summary>
        public async Task<int> SaveSerNumbering(DataSet dataSet)
        {

            if (!IsSaveSerNumberingBusy)
            {
                IsSaveSerNumberingBusy = true;
                try
                {
                    // Json.NET table-keyed serialization, indented.
                    var data = Newtonsoft.Json.JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    // POST request.
                    SaveSerNumberingRequest = new RestRequest("SaveSerNumbering", Method.POST);
                    SaveSerNumberingRequest.Resource = "SaveSerNumbering";
                    SaveSerNumberingRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Body {"data": ...} with the tables as a nested JSON string.
                    SaveSerNumberingRequest.AddJsonBody(new { data });
                    SaveSerNumberingRequest.Timeout = 100000;
                    // Awaited.
                    IRestResponse res = await client.ExecuteAsync(SaveSerNumberingRequest);

                    IRestResponse response = res;

                    // Expects SaveSerNumberingResult.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveSerNumberingRequestResult>(response.Content));


                    // Cleared before returning.
                    IsSaveSerNumberingBusy = false;
                    return result.SaveSerNumberingResult;
                }
                catch (WebException we)
                {
                    // Same status handling as the other uploads.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // All WebException paths return 0.
                    IsSaveSerNumberingBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    // General failures are labelled SaveSerNumbering.
                    SetError.NewError("SaveSerNumbering", e?.ToString() ?? "", e.Message);
                    IsSaveSerNumberingBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0.
                IsSaveSerNumberingBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for SaveSerNumbering.
        /// </summary>
        private class SaveSerNumberingRequestResult
        {
            /// <summary>
            /// Integer result, or 0 by default.
            /// </summary>
            public int SaveSerNumberingResult { get; set; }
        }

        //SaveServiceBra
        bool IsSaveServiceBraBusy = false;
        /// <summary>
        /// Uploads a DataSet to SaveServiceBra and returns the server's integer reply, or 0 when
        /// busy or on failure.
        /// </summary>
        public async Task<int> SaveServiceBra(DataSet dataSet)
        {

            if (!IsSaveServiceBraBusy)
            {
                IsSaveServiceBraBusy = true;
                try
                {
                    // The tables are turned into indented JSON text first.
                    var data = Newtonsoft.Json.JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    // POST request.
                    SaveServiceBraRequest = new RestRequest("SaveServiceBra", Method.POST);
                    SaveServiceBraRequest.Resource = "SaveServiceBra";
                    SaveServiceBraRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Body with the single key data.
                    SaveServiceBraRequest.AddJsonBody(new { data });
                    SaveServiceBraRequest.Timeout = 100000;
                    // Awaits the server.
                    IRestResponse res = await client.ExecuteAsync(SaveServiceBraRequest);

                    IRestResponse response = res;


                    // Expects SaveServiceBraResult in the body.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveServiceBraRequestResult>(response.Content));

                    // Cleared before returning.
                    IsSaveServiceBraBusy = false;
                    return result.SaveServiceBraResult;
                }
                catch (WebException we)
                {
                    // WebException statuses are logged with the three fixed labels.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // All WebException paths return 0.
                    IsSaveServiceBraBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    // Labelled SaveServiceBra.
                    SetError.NewError("SaveServiceBra", e?.ToString() ?? "", e.Message);
                    IsSaveServiceBraBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0.
                IsSaveServiceBraBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for SaveServiceBra.
        /// </summary>
        private class SaveServiceBraRequestResult
        {
            /// <summary>
            /// Integer result from the server.
            /// </summary>
            public int SaveServiceBraResult { get; set; }
        }



        // UpdateBackOffice
        bool IsUpdateBackOfficeBusy = false;
        /// <summary>
        /// Triggers the UpdateBackOffice endpoint with CODE, Type and QueryType in the query string
        /// and returns its integer reply. 0 means busy, failure, or a 0 sent by the server.
        /// </summary>
        public async Task<int> UpdateBackOffice(string CODE, String Type, string QueryType)
        {

            if (!IsUpdateBackOfficeBusy)
            {
                IsUpdateBackOfficeBusy = true;
                try
                {

                    // A GET request, with all three values in the URL.
                    UpdateBackOfficeRequest = new RestRequest("UpdateBackOffice", Method.GET);
                    // For CODE = "A1", Type = "2" and QueryType = "U", the request targets
                    // UpdateBackOffice?CODE=A1&Type=2&QueryType=U.
                    UpdateBackOfficeRequest.Resource = "UpdateBackOffice?CODE={CODE}&Type={Type}&QueryType={QueryType}";
                    UpdateBackOfficeRequest.AddUrlSegment("CODE", CODE);
                    UpdateBackOfficeRequest.AddUrlSegment("Type", Type);
                    // Each of the three placeholders needs its own AddUrlSegment call.
                    UpdateBackOfficeRequest.AddUrlSegment("QueryType", QueryType);
                    UpdateBackOfficeRequest.Timeout = 100000;
                    // Awaited on the shared client.
                    IRestResponse res = await client.ExecuteAsync(UpdateBackOfficeRequest);
                    IRestResponse response = res;

                    // The untyped overload is cast to the reply class; an empty body gives null.
                    var result = (GetUpdateBackOfficeResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetUpdateBackOfficeResult)));

                    // Cleared before the value is returned.
                    IsUpdateBackOfficeBusy = false;
                    // Reading the property of a null reply throws into the general catch.
                    return result.UpdateBackOfficeResult;
                }
                catch (WebException we)
                {
                    // Same three recognised WebException statuses.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // Every WebException path returns 0.
                    IsUpdateBackOfficeBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    // Labelled UpdateBackOffice.
                    SetError.NewError("UpdateBackOffice", e?.ToString() ?? "", e.Message);
                    IsUpdateBackOfficeBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0.
                IsUpdateBackOfficeBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for UpdateBackOffice.
        /// </summary>
        private class GetUpdateBackOfficeResult
        {
            /// <summary>
            /// Integer result, defaulting to 0.
            /// </summary>
            public int UpdateBackOfficeResult { get; set; }
        }

        //SavePrintingSettings
        bool IsSavePrintingSettingsBusy = false;
        /// <summary>
        /// Uploads printing settings as a DataSet and returns the server's integer reply, or 0 when
        /// busy or on failure.
        /// </summary>
        public async Task<int> SavePrintingSettings(DataSet dataSet)
        {

            if (!IsSavePrintingSettingsBusy)
            {
                IsSavePrintingSettingsBusy = true;
                try
                {
                    // Serialized to indented JSON text.
                    var data = Newtonsoft.Json.JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    // POST request.
                    SavePrintingSettingsRequest = new RestRequest("SavePrintingSettings", Method.POST);
                    SavePrintingSettingsRequest.Resource = "SavePrintingSettings";
                    SavePrintingSettingsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The body carries the tables under data.
                    SavePrintingSettingsRequest.AddJsonBody(new { data });
                    SavePrintingSettingsRequest.Timeout = 100000;
                    // Awaits the upload.
                    IRestResponse res = await client.ExecuteAsync(SavePrintingSettingsRequest);

                    IRestResponse response = res;
                    // Expects SavePrintingSettingsResult.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SavePrintingSettingsRequestResult>(response.Content));


                    // Cleared before returning.
                    IsSavePrintingSettingsBusy = false;
                    return result.SavePrintingSettingsResult;
                }
                catch (WebException we)
                {
                    // Same status handling, with 0 as the failure value.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // All WebException paths return 0.
                    IsSavePrintingSettingsBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    // Labelled SavePrintingSettings.
                    SetError.NewError("SavePrintingSettings", e?.ToString() ?? "", e.Message);
                    IsSavePrintingSettingsBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0.
                IsSavePrintingSettingsBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for SavePrintingSettings.
        /// </summary>
        private class SavePrintingSettingsRequestResult
        {
            /// <summary>
            /// Integer result from the server.
            /// </summary>
            public int SavePrintingSettingsResult { get; set; }
        }



        //Update print form name
        bool IsUpdateFormNameBusy = false;
        /// <summary>
        /// Posts a new form name for the print setup identified by dotid and returns the server's
        /// integer reply. Failures are printed to the console only, without SetError.NewError.
        /// </summary>
        public async Task<int> UpdatePrintFormName(string dotid, string formname)
        {

            if (!IsUpdateFormNameBusy)
            {
                IsUpdateFormNameBusy = true;
                try
                {
                    // The endpoint is PostUpdatePrintFormName, while the reply key read below is
                    // UpdatePrintFormNameResult, without the Post prefix.
                    UpdateFormNameRequest = new RestRequest("PostUpdatePrintFormName", Method.POST);
                    UpdateFormNameRequest.Resource = "PostUpdatePrintFormName";
                    // Here the timeout is set before the headers; the order has no effect on the
                    // request.
                    UpdateFormNameRequest.Timeout = 100000;
                    UpdateFormNameRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Body {"dotid": ..., "formname": ...}; both are sent as strings.
                    UpdateFormNameRequest.AddJsonBody(new { dotid, formname });
                    // Uses ExecuteTaskAsync, as MobileLogin does, rather than ExecuteAsync.
                    IRestResponse res = await client.ExecuteTaskAsync(UpdateFormNameRequest);
                    IRestResponse response = res;

                    // Expects UpdatePrintFormNameResult; a missing key gives 0.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetUpdatePrintFormNameResult>(response.Content));

                    // Cleared before returning.
                    IsUpdateFormNameBusy = false;
                    return result.UpdatePrintFormNameResult;

                }
                catch (WebException we)
                {
                    // Console-only logging; none of these branches call SetError.NewError.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (we.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    // All WebException paths return 0.
                    IsUpdateFormNameBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    // General failures print the full exception and return 0.
                    Console.WriteLine(e?.ToString());
                    IsUpdateFormNameBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0.
                IsUpdateFormNameBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for PostUpdatePrintFormName.
        /// </summary>
        private class GetUpdatePrintFormNameResult
        {
            /// <summary>
            /// Bound to the key UpdatePrintFormNameResult by name.
            /// </summary>
            public int UpdatePrintFormNameResult { get; set; }
        }


        //mobile set error
        bool IsSetErrorBusy = false;
        /// <summary>
        /// Sends one error record (type, error text and message) to the GetMobSetError endpoint. It
        /// returns 1 when the server answers HTTP 200 and 0 otherwise; the body is not read.
        /// </summary>
        public async Task<int> SetMobileError(string Type, string Error, string message)
        {
            // An error reported while an earlier one is still being sent returns 0, and that
            // record is not sent.
            if (!IsSetErrorBusy)
            {
                IsSetErrorBusy = true;
                try
                {
                    // A GET request, so the error text travels in the query string.
                    SetErrorRequest = new RestRequest("GetMobSetError", Method.GET);
                    // The placeholder is {Message}, filled from the lowercase parameter message on
                    // the line that adds it.
                    SetErrorRequest.Resource = "GetMobSetError?Type={Type}&Error={Error}&Message={Message}";
                    SetErrorRequest.AddUrlSegment("Type", Type);
                    SetErrorRequest.AddUrlSegment("Error", Error);
                    // The segment name Message must match the placeholder's case.
                    SetErrorRequest.AddUrlSegment("Message", message);
                    SetErrorRequest.Timeout = 100000;
                    // Only the status code of this response is used below.
                    IRestResponse response = await client.ExecuteAsync(SetErrorRequest);


                    // Cleared as soon as the response arrives, before the status is checked.
                    IsSetErrorBusy = false;

                    // Any status other than 200, including an empty status when the request never
                    // reached the server, counts as failure and returns 0.
                    if (response.StatusCode == HttpStatusCode.OK)
                        return 1;
                    else
                        return 0;
                }
                catch (WebException we)
                {
                    // Failures here go only to the console; this method does not call
                    // SetError.NewError.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                    }
                    // All WebException paths return 0.
                    IsSetErrorBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    // General failures print and return 0.
                    Console.WriteLine(e?.ToString());
                    IsSetErrorBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0 without sending.
                IsSetErrorBusy = false;
                return 0;
            }
        }


        //CheckMobileConnection Request
        bool IsCheckMobileConnectionBusy = false;
        /// <summary>
        /// Calls CheckMobileConnection and returns the integer the server puts in
        /// CheckMobileConnectionResult. 0 stands for busy, for any failure, and for whatever a 0
        /// from the server means.
        /// </summary>
        public async Task<int> CheckMobileConnection()
        {

            if (!IsCheckMobileConnectionBusy)
            {
                IsCheckMobileConnectionBusy = true;
                try
                {

                    // A parameterless GET.
                    CheckMobileConnectionRequest = new RestRequest("CheckMobileConnection", Method.GET);
                    CheckMobileConnectionRequest.Resource = "CheckMobileConnection";
                    // A failed check can take up to 100 seconds before it returns 0.
                    CheckMobileConnectionRequest.Timeout = 100000;
                    // Awaited on the shared client.
                    IRestResponse res = await client.ExecuteAsync(CheckMobileConnectionRequest);
                    IRestResponse response = res;

                    // An empty body, such as when the server cannot be reached, yields null and
                    // the property access below throws.
                    var result = (GetCheckMobileConnectionResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetCheckMobileConnectionResult)));


                    // Cleared before returning.
                    IsCheckMobileConnectionBusy = false;
                    return result.CheckMobileConnectionResult;
                }
                catch (WebException we)
                {
                    // Connection checks log to the console only.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                    }
                    // All WebException paths return 0.
                    IsCheckMobileConnectionBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    // General failures, including a null client, return 0.
                    Console.WriteLine(e?.ToString());
                    IsCheckMobileConnectionBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0.
                IsCheckMobileConnectionBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for CheckMobileConnection.
        /// </summary>
        private class GetCheckMobileConnectionResult
        {
            /// <summary>
            /// Integer status from the server.
            /// </summary>
            public int CheckMobileConnectionResult { get; set; }
        }

        //CheckBackOfficeConnection Request
        bool IsCheckBackOfficeConnectionBusy = false;
        /// <summary>
        /// Calls CheckBackOfficeConnection and returns the server's integer, or 0 when busy or on
        /// failure.
        /// </summary>
        public async Task<int> CheckBackOfficeConnection()
        {

            if (!IsCheckBackOfficeConnectionBusy)
            {
                IsCheckBackOfficeConnectionBusy = true;
                try
                {

                    // A parameterless GET.
                    CheckBackOfficeConnectionRequest = new RestRequest("CheckBackOfficeConnection", Method.GET);
                    CheckBackOfficeConnectionRequest.Resource = "CheckBackOfficeConnection";
                    // 100-second limit.
                    CheckBackOfficeConnectionRequest.Timeout = 100000;
                    // Awaits the reply.
                    IRestResponse res = await client.ExecuteAsync(CheckBackOfficeConnectionRequest);
                    IRestResponse response = res;

                    // Expects CheckBackOfficeConnectionResult; without it the method returns 0
                    // silently.
                    var result = (GetCheckBackOfficeConnectionResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetCheckBackOfficeConnectionResult)));


                    // Cleared before returning.
                    IsCheckBackOfficeConnectionBusy = false;
                    return result.CheckBackOfficeConnectionResult;
                }
                catch (WebException we)
                {
                    // Console-only logging, as in CheckMobileConnection.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                    }
                    // All WebException paths return 0.
                    IsCheckBackOfficeConnectionBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    // General failures return 0.
                    Console.WriteLine(e?.ToString());
                    IsCheckBackOfficeConnectionBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0.
                IsCheckBackOfficeConnectionBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for CheckBackOfficeConnection.
        /// </summary>
        private class GetCheckBackOfficeConnectionResult
        {
            /// <summary>
            /// Integer status from the server.
            /// </summary>
            public int CheckBackOfficeConnectionResult { get; set; }
        }


        //RexTest Request
        bool IsRExTestBusy = false;
        /// <summary>
        /// Calls the RExTest endpoint with no parameters and returns the integer in RExTestResult,
        /// or 0 when busy or on failure.
        /// </summary>
        public async Task<int> RExTest()
        {

            if (!IsRExTestBusy)
            {
                IsRExTestBusy = true;
                try
                {

                    // A parameterless GET.
                    RExTestRequest = new RestRequest("RExTest", Method.GET);
                    RExTestRequest.Resource = "RExTest";
                    // 100-second limit.
                    RExTestRequest.Timeout = 100000;
                    // Awaited on the shared client.
                    IRestResponse res = await client.ExecuteAsync(RExTestRequest);
                    IRestResponse response = res;

                    // The reply key is RExTestResult, with a capital E, matching the property
                    // below; Json.NET's name matching allows for differences of case.
                    var result = (GetRexTestResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetRexTestResult)));

                    // Cleared before returning.
                    IsRExTestBusy = false;
                    return result.RExTestResult;
                }
                catch (WebException we)
                {
                    // Console-only logging for this test call.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                    }
                    // All WebException paths return 0.
                    IsRExTestBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    // General failures return 0.
                    Console.WriteLine(e?.ToString());
                    IsRExTestBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0.
                IsRExTestBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for RExTest.
        /// </summary>
        private class GetRexTestResult
        {
            /// <summary>
            /// Integer result from the server.
            /// </summary>
            public int RExTestResult { get; set; }
        }

        //SENTest Request
        bool IsSENTestBusy = false;
        /// <summary>
        /// Calls the SENTest endpoint and returns the integer in SENTestResult, or 0 when busy or
        /// on failure.
        /// </summary>
        public async Task<int> SENTest()
        {

            if (!IsSENTestBusy)
            {
                IsSENTestBusy = true;
                try
                {

                    // A parameterless GET.
                    SENTestRequest = new RestRequest("SENTest", Method.GET);
                    SENTestRequest.Resource = "SENTest";
                    // 100-second limit.
                    SENTestRequest.Timeout = 100000;
                    // Awaits the reply.
                    IRestResponse res = await client.ExecuteAsync(SENTestRequest);
                    IRestResponse response = res;


                    // Expects SENTestResult in the body.
                    var result = (GetSENTestResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSENTestResult)));

                    // Cleared before returning.
                    IsSENTestBusy = false;
                    return result.SENTestResult;
                }
                catch (WebException we)
                {
                    // Console-only logging.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                    }
                    // All WebException paths return 0.
                    IsSENTestBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    // General failures return 0.
                    Console.WriteLine(e?.ToString());
                    IsSENTestBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0.
                IsSENTestBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for SENTest.
        /// </summary>
        private class GetSENTestResult
        {
            /// <summary>
            /// Integer result from the server.
            /// </summary>
            public int SENTestResult { get; set; }
        }


        //PylonTest Request
        bool IsPylonTestBusy = false;
        /// <summary>
        /// Calls the PylonTest endpoint and returns the integer in PylonTestResult, or 0 when busy
        /// or on failure.
        /// </summary>
        public async Task<int> PylonTest()
        {

            if (!IsPylonTestBusy)
            {
                IsPylonTestBusy = true;
                try
                {

                    // A parameterless GET.
                    PylonTestRequest = new RestRequest("PylonTest", Method.GET);
                    PylonTestRequest.Resource = "PylonTest";
                    // 100-second limit.
                    PylonTestRequest.Timeout = 100000;
                    // Awaited on the shared client.
                    IRestResponse res = await client.ExecuteAsync(PylonTestRequest);
                    IRestResponse response = res;

                    // Expects PylonTestResult; an empty body leads to the general catch.
                    var result = (GetPylonTestResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetPylonTestResult)));


                    // Cleared before returning.
                    IsPylonTestBusy = false;
                    return result.PylonTestResult;
                }
                catch (WebException we)
                {
                    // Console-only logging.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                    }
                    // All WebException paths return 0.
                    IsPylonTestBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    // General failures return 0.
                    Console.WriteLine(e?.ToString());
                    IsPylonTestBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0.
                IsPylonTestBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for PylonTest.
        /// </summary>
        private class GetPylonTestResult
        {
            /// <summary>
            /// Integer result from the server.
            /// </summary>
            public int PylonTestResult { get; set; }
        }

        //Soft1Test Request
        bool IsSoft1TestBusy = false;
        /// <summary>
        /// Calls the Soft1Test endpoint and returns the integer in Soft1TestResult, or 0 when busy
        /// or on failure.
        /// </summary>
        public async Task<int> Soft1Test()
        {

            if (!IsSoft1TestBusy)
            {
                IsSoft1TestBusy = true;
                try
                {

                    // A parameterless GET.
                    Soft1TestRequest = new RestRequest("Soft1Test", Method.GET);
                    Soft1TestRequest.Resource = "Soft1Test";
                    // 100-second limit.
                    Soft1TestRequest.Timeout = 100000;
                    // Awaits the reply.
                    IRestResponse res = await client.ExecuteAsync(Soft1TestRequest);
                    IRestResponse response = res;

                    // Expects Soft1TestResult in the body.
                    var result = (GetSoft1TestResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSoft1TestResult)));

                    // Cleared before returning.
                    IsSoft1TestBusy = false;
                    return result.Soft1TestResult;
                }
                catch (WebException we)
                {
                    // Console-only logging.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                    }
                    // All WebException paths return 0.
                    IsSoft1TestBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    // General failures return 0.
                    Console.WriteLine(e?.ToString());
                    IsSoft1TestBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0.
                IsSoft1TestBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for Soft1Test.
        /// </summary>
        private class GetSoft1TestResult
        {
            /// <summary>
            /// Integer result from the server.
            /// </summary>
            public int Soft1TestResult { get; set; }
        }


        //InsertClickedItems
        bool IsInsertClickedItemsBusy = false;
        /// <summary>
        /// Posts CODE and a list of IDs to InsertClickedItems and returns the server's integer
        /// reply, or 0 when busy or on failure.
        /// </summary>
        public async Task<int> InsertClickedItems(string CODE, List<string> IDLIST)
        {

            if (!IsInsertClickedItemsBusy)
            {
                IsInsertClickedItemsBusy = true;
                try
                {
                    // POST, so the ID list can be of any length without lengthening the URL.
                    InsertClickedItemsRequest = new RestRequest("InsertClickedItems", Method.POST);
                    InsertClickedItemsRequest.Resource = "InsertClickedItems";
                    // Timeout is set before the body is added; the order has no effect.
                    InsertClickedItemsRequest.Timeout = 100000;
                    // IDLIST is serialized as a JSON array of strings, so the body is {"CODE":
                    // "A1", "IDLIST": ["3", "7"]} for two IDs. An empty list is sent as [] and a
                    // null list as null. No Content-type header is added here, unlike the other
                    // POST methods.
                    InsertClickedItemsRequest.AddJsonBody(new { CODE, IDLIST });
                    // Awaited on the shared client.
                    IRestResponse res = await client.ExecuteAsync(InsertClickedItemsRequest);
                    IRestResponse response = res;

                    // Expects InsertClickedItemsResult.
                    var result = (PostInsertClickedItemsResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(PostInsertClickedItemsResult)));

                    // Cleared before returning.
                    IsInsertClickedItemsBusy = false;
                    return result.InsertClickedItemsResult;

                }
                catch (WebException we)
                {
                    // WebException statuses are logged to the console and SetError.NewError.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // All WebException paths return 0.
                    IsInsertClickedItemsBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    // Labelled InsertClickedItems.
                    SetError.NewError("InsertClickedItems", e?.ToString() ?? "", e.Message);
                    IsInsertClickedItemsBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0 without posting.
                IsInsertClickedItemsBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for InsertClickedItems.
        /// </summary>
        private class PostInsertClickedItemsResult
        {
            /// <summary>
            /// Integer result from the server.
            /// </summary>
            public int InsertClickedItemsResult { get; set; }
        }

        //GetServiceXml web Method Return Type Object
        bool IsGetServiceXmlBusy = false;
        /// <summary>
        /// Fetches a server-side XML document by name and returns it as a DataSet, or null when
        /// busy or on failure.
        /// </summary>
        public async Task<DataSet> GetServiceXml(string XmlName)
        {

            if (!IsGetServiceXmlBusy)
            {
                IsGetServiceXmlBusy = true;
                try
                {

                    // GET request; the name goes in the query string.
                    GetServiceXmlRequest = new RestRequest("GetServiceXml", Method.GET);
                    // For XmlName = "Service", the request targets GetServiceXml?XmlName=Service.
                    GetServiceXmlRequest.Resource = "GetServiceXml?XmlName={XmlName}";
                    GetServiceXmlRequest.AddUrlSegment("XmlName", XmlName);
                    GetServiceXmlRequest.Timeout = 100000;
                    // Awaits the reply.
                    IRestResponse res = await client.ExecuteAsync(GetServiceXmlRequest);
                    IRestResponse response = res;

                    // The reply carries the XML as text under GetServiceXmlResult.
                    var result = (GetServiceXmlRequestResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetServiceXmlRequestResult)));

                    // Cleared before parsing.
                    IsGetServiceXmlBusy = false;

                    // A null payload throws and is logged as GetServiceXml.
                    StringReader reader = new StringReader(result.GetServiceXmlResult.ToString());

                    DataSet dsXml = new DataSet();
                    // DataSet.ReadXml infers tables from the document's elements.
                    dsXml.ReadXml(reader);

                    return dsXml;

                }
                catch (WebException we)
                {
                    // WebException statuses are logged with the three fixed labels.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // All WebException paths return null.
                    IsGetServiceXmlBusy = false;
                    return null;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    // Here the flag is cleared before logging; the result for the caller is null
                    // either way.
                    IsGetServiceXmlBusy = false;
                    SetError.NewError("GetServiceXml", e?.ToString() ?? "", e.Message);
                    return null;
                }
            }
            else
            {
                // Busy path returns null.
                IsGetServiceXmlBusy = false;
                return null;
            }
        }
        /// <summary>
        /// Reply shape for GetServiceXml.
        /// </summary>
        private class GetServiceXmlRequestResult
        {
            /// <summary>
            /// XML text of the requested document.
            /// </summary>
            public Object GetServiceXmlResult { get; set; }
        }



        //ManualItemSync
        bool IsManualItemsSyncBusy = false;
        /// <summary>
        /// Posts a CatID to ManualItemSync and returns the server's integer reply, or 0 on failure
        /// or when the key is missing.
        /// </summary>
        public async Task<int> ManualItemSync(string CatID)
        {
            if (!IsManualItemsSyncBusy)
            {
                IsManualItemsSyncBusy = true;
                try
                {
                    // POST request.
                    ManualItemsSyncRequest = new RestRequest("ManualItemSync", Method.POST);
                    ManualItemsSyncRequest.Resource = "ManualItemSync";
                    ManualItemsSyncRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Body {"CatID": ...}, with the value sent as a string.
                    ManualItemsSyncRequest.AddJsonBody(new { CatID });
                    // 100-second limit for the manual sync reply.
                    ManualItemsSyncRequest.Timeout = 100000;
                    // Awaited on the shared client.
                    IRestResponse res = await client.ExecuteAsync(ManualItemsSyncRequest);
                    IRestResponse response = res;

                    // Expects ManualItemSyncResult.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<ManualItemSyncRequestResult>(response.Content));

                    // Cleared before returning.
                    IsManualItemsSyncBusy = false;
                    return result.ManualItemSyncResult;
                }
                catch (WebException we)
                {
                    // WebException statuses are logged with the usual labels.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // All WebException paths return 0.
                    IsManualItemsSyncBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    // Labelled ManualItemsSync, with an s, which differs from the method name.
                    SetError.NewError("ManualItemsSync", e?.ToString() ?? "", e.Message);
                    IsManualItemsSyncBusy = false;
                    return 0;
                }
            }
            else
            {
                IsSaveTablesSyncBusy = false;
                return 0;
            }
        }
        private class ManualItemSyncRequestResult
        {
            public int ManualItemSyncResult { get; set; }
        }


        //ManualCustomerSync
        bool IsManualCustomersSyncBusy = false;
        /// <summary>
        /// Posts a CatID to ManualCustomerSync and returns the server's integer reply, or 0 when
        /// busy or on failure.
        /// </summary>
        public async Task<int> ManualCustomerSync(string CatID)
        {
            if (!IsManualCustomersSyncBusy)
            {
                IsManualCustomersSyncBusy = true;
                try
                {
                    // POST request.
                    ManualCustomersSyncRequest = new RestRequest("ManualCustomerSync", Method.POST);
                    ManualCustomersSyncRequest.Resource = "ManualCustomerSync";
                    ManualCustomersSyncRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Body {"CatID": ...}, the same shape as ManualItemSync.
                    ManualCustomersSyncRequest.AddJsonBody(new { CatID });
                    ManualCustomersSyncRequest.Timeout = 100000;
                    // Awaits the reply.
                    IRestResponse res = await client.ExecuteAsync(ManualCustomersSyncRequest);

                    IRestResponse response = res;

                    // Expects ManualCustomerSyncResult.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<ManualCustomerSyncRequestResult>(response.Content));

                    // Cleared before returning.
                    IsManualCustomersSyncBusy = false;
                    return result.ManualCustomerSyncResult;
                }
                catch (WebException we)
                {
                    // Same status handling.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // All WebException paths return 0.
                    IsManualCustomersSyncBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    // Labelled ManualCustomersSync.
                    SetError.NewError("ManualCustomersSync", e?.ToString() ?? "", e.Message);
                    IsManualCustomersSyncBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0.
                IsManualCustomersSyncBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for ManualCustomerSync.
        /// </summary>
        private class ManualCustomerSyncRequestResult
        {
            /// <summary>
            /// Integer result from the server.
            /// </summary>
            public int ManualCustomerSyncResult { get; set; }
        }

        //ManualSendSync
        bool IsManualSendSyncBusy = false;
        /// <summary>
        /// Posts an integer mode to ManualSendSync and returns the server's integer reply, or 0
        /// when busy or on failure.
        /// </summary>
        public async Task<int> ManualSendSync(int mode)
        {
            if (!IsManualSendSyncBusy)
            {
                IsManualSendSyncBusy = true;
                try
                {
                    // POST request.
                    ManualSendSyncRequest = new RestRequest("ManualSendSync", Method.POST);
                    ManualSendSyncRequest.Resource = "ManualSendSync";
                    ManualSendSyncRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // mode is an int, so it is sent as a JSON number: {"mode": 1} for mode = 1.
                    ManualSendSyncRequest.AddJsonBody(new { mode });
                    ManualSendSyncRequest.Timeout = 100000;
                    // Awaited on the shared client.
                    IRestResponse res = await client.ExecuteAsync(ManualSendSyncRequest);
                    IRestResponse response = res;

                    // Expects ManualSendSyncResult.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<ManualSendSyncRequestResult>(response.Content));

                    // Cleared before returning.
                    IsManualSendSyncBusy = false;
                    return result.ManualSendSyncResult;
                }
                catch (WebException we)
                {
                    // Same status handling.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // All WebException paths return 0.
                    IsManualSendSyncBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    // Labelled ManualSendSync.
                    SetError.NewError("ManualSendSync", e?.ToString() ?? "", e.Message);
                    IsManualSendSyncBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0.
                IsManualSendSyncBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for ManualSendSync.
        /// </summary>
        private class ManualSendSyncRequestResult
        {
            /// <summary>
            /// Integer result from the server.
            /// </summary>
            public int ManualSendSyncResult { get; set; }
        }


        //ManualTradePoliciesSync
        bool IsManualTradePoliciesSyncBusy = false;
        /// <summary>
        /// Posts to ManualTradePoliciesSync with no body and returns the server's integer reply, or
        /// 0 on failure.
        /// </summary>
        public async Task<int> ManualTradePoliciesSync()
        {
            if (!IsManualTradePoliciesSyncBusy)
            {
                IsManualTradePoliciesSyncBusy = true;
                try
                {
                    // POST request without any parameters.
                    ManualTradePoliciesSyncRequest = new RestRequest("ManualTradePoliciesSync", Method.POST);
                    ManualTradePoliciesSyncRequest.Resource = "ManualTradePoliciesSync";
                    // A JSON content type is declared even though no body is added.
                    ManualTradePoliciesSyncRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    ManualTradePoliciesSyncRequest.Timeout = 100000;
                    // Awaits the reply.
                    IRestResponse res = await client.ExecuteAsync(ManualTradePoliciesSyncRequest);
                    IRestResponse response = res;

                    // The reply class name drops an s (Policie), but its property below is what
                    // Json.NET matches: ManualTradePoliciesSyncResult.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<ManualTradePolicieSyncRequestResult>(response.Content));

                    // Cleared before returning.
                    IsManualTradePoliciesSyncBusy = false;
                    return result.ManualTradePoliciesSyncResult;
                }
                catch (WebException we)
                {
                    // Same status handling.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // All WebException paths return 0.
                    IsManualTradePoliciesSyncBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    // Labelled ManualTradePoliciesSync.
                    SetError.NewError("ManualTradePoliciesSync", e?.ToString() ?? "", e.Message);
                    IsManualTradePoliciesSyncBusy = false;
                    return 0;
                }
            }
            else
            {
                IsSaveTablesSyncBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for ManualTradePoliciesSync.
        /// </summary>
        private class ManualTradePolicieSyncRequestResult
        {
            /// <summary>
            /// Integer result from the server.
            /// </summary>
            public int ManualTradePoliciesSyncResult { get; set; }
        }

        //GetLicence Request
        bool IsGetLicenceBusy = false;
        /// <summary>
        /// Posts machine, version, serial and customer details to GetLicence and returns the
        /// licence text from GetLicenceResult. It returns null when busy, on failure or when the
        /// key is absent; failures go to the console only.
        /// </summary>
        public async Task<string> GetLicence(string Machine, string Version, string SerialNumber, string CusName, string CusTin, string CusPhone)
        {
            if (!IsGetLicenceBusy)
            {
                IsGetLicenceBusy = true;
                try
                {
                    // POST, so the six values travel in the body.
                    GetLicenceRequest = new RestRequest("GetLicence", Method.POST);
                    GetLicenceRequest.Resource = "GetLicence";
                    GetLicenceRequest.Timeout = 100000;
                    GetLicenceRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Each parameter name becomes a JSON key: Machine, Version, SerialNumber,
                    // CusName, CusTin and CusPhone.
                    GetLicenceRequest.AddJsonBody(new { Machine, Version, SerialNumber, CusName, CusTin, CusPhone });
                    // Uses ExecuteTaskAsync, as MobileLogin does.
                    IRestResponse res = await client.ExecuteTaskAsync(GetLicenceRequest);
                    IRestResponse response = res;

                    // Expects GetLicenceResult as a JSON string.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetLicenceRequestResult>(response.Content));

                    // Cleared before returning.
                    IsGetLicenceBusy = false;
                    return result.GetLicenceResult;
                }
                catch (WebException we)
                {
                    // Console-only logging; the licence request does not call SetError.NewError.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (we.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    // All WebException paths return null.
                    IsGetLicenceBusy = false;
                    return null;
                }
                catch (Exception e)
                {
                    // General failures return null.
                    Console.WriteLine(e?.ToString());
                    IsGetLicenceBusy = false;
                    return null;
                }
            }
            else
            {
                // Busy path returns null.
                IsGetLicenceBusy = false;
                return null;
            }
        }
        /// <summary>
        /// Reply shape for GetLicence.
        /// </summary>
        private class GetLicenceRequestResult
        {
            /// <summary>
            /// Licence text; null when the key is missing.
            /// </summary>
            public string GetLicenceResult { get; set; }
        }


        //GetMacAddress Request
        bool IsGetMacAddressBusy = false;
        /// <summary>
        /// Asks the server for a MAC address string and returns it, or null when busy or on
        /// failure.
        /// </summary>
        public async Task<string> GetMacAddress()
        {
            if (!IsGetMacAddressBusy)
            {
                IsGetMacAddressBusy = true;
                try
                {
                    // A GET with no parameters.
                    GetMacAddressRequest = new RestRequest("GetMacAddress", Method.GET);
                    GetMacAddressRequest.Resource = "GetMacAddress";
                    GetMacAddressRequest.Timeout = 100000;
                    // A JSON content type is declared although a GET here carries no body.
                    GetMacAddressRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Awaited on the shared client.
                    IRestResponse res = await client.ExecuteTaskAsync(GetMacAddressRequest);
                    IRestResponse response = res;

                    // Expects GetMacAddressResult as a JSON string.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetMacAddressRequestResult>(response.Content));

                    // Cleared before returning.
                    IsGetMacAddressBusy = false;
                    return result.GetMacAddressResult;
                }
                catch (WebException we)
                {
                    // Console-only logging.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (we.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    // All WebException paths return null.
                    IsGetMacAddressBusy = false;
                    return null;
                }
                catch (Exception e)
                {
                    // General failures return null.
                    Console.WriteLine(e?.ToString());
                    IsGetMacAddressBusy = false;
                    return null;
                }
            }
            else
            {
                // Busy path returns null.
                IsGetMacAddressBusy = false;
                return null;
            }
        }
        /// <summary>
        /// Reply shape for GetMacAddress.
        /// </summary>
        private class GetMacAddressRequestResult
        {
            /// <summary>
            /// Address text as sent by the server.
            /// </summary>
            public string GetMacAddressResult { get; set; }
        }


        //GetServiceFiles
        bool IsGetServiceFilesBusy = false;
        /// <summary>
        /// Asks the server for the file names under a path and returns them as a string array, or
        /// null when busy or on failure.
        /// </summary>
        public async Task<string[]> GetServiceFiles(string path)
        {

            if (!IsGetServiceFilesBusy)
            {
                IsGetServiceFilesBusy = true;
                try
                {

                    // GET request; the path goes in the query string.
                    GetServiceFilesRequest = new RestRequest("GetServiceFiles", Method.GET);
                    // For path = "Forms", the request targets GetServiceFiles?path=Forms.
                    GetServiceFilesRequest.Resource = "GetServiceFiles?path={path}";
                    GetServiceFilesRequest.AddUrlSegment("path", path);
                    GetServiceFilesRequest.Timeout = 100000;
                    // Awaits the reply.
                    IRestResponse res = await client.ExecuteAsync(GetServiceFilesRequest);
                    IRestResponse response = res;

                    // Expects GetServiceFilesResult as a JSON array of strings; an empty array
                    // gives a zero-length result rather than null.
                    var result = (GetServiceFilesRequestResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetServiceFilesRequestResult)));

                    // Cleared before returning.
                    IsGetServiceFilesBusy = false;
                    return result.GetServiceFilesResult;
                }
                catch (WebException we)
                {
                    // WebException statuses are logged with the usual labels.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // All WebException paths return null.
                    IsGetServiceFilesBusy = false;
                    return null;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    // The flag is cleared before logging; the caller gets null.
                    IsGetServiceFilesBusy = false;
                    SetError.NewError("GetServiceFiles", e?.ToString() ?? "", e.Message);
                    return null;
                }
            }
            else
            {
                // Busy path returns null.
                IsGetServiceFilesBusy = false;
                return null;
            }
        }
        /// <summary>
        /// Reply shape for GetServiceFiles.
        /// </summary>
        private class GetServiceFilesRequestResult
        {
            /// <summary>
            /// File names; null when the key is missing.
            /// </summary>
            public string[] GetServiceFilesResult { get; set; }
        }

        //SaveMyDataSettings
        bool IsSaveMyDataSettingsBusy = false;
        /// <summary>
        /// Uploads a DataSet to SaveMyDataSettings and returns the server's integer reply, or 0
        /// when busy or on failure.
        /// </summary>
        public async Task<int> SaveMyDataSettings(DataSet dataSet)
        {

            if (!IsSaveMyDataSettingsBusy)
            {
                IsSaveMyDataSettingsBusy = true;
                try
                {
                    // Serialized to indented JSON text.
                    var data = Newtonsoft.Json.JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    // POST request.
                    SaveMyDataSettingsRequest = new RestRequest("SaveMyDataSettings", Method.POST);
                    SaveMyDataSettingsRequest.Resource = "SaveMyDataSettings";
                    SaveMyDataSettingsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Body {"data": ...} with the tables as a nested JSON string.
                    SaveMyDataSettingsRequest.AddJsonBody(new { data });
                    SaveMyDataSettingsRequest.Timeout = 100000;
                    // Awaited on the shared client.
                    IRestResponse res = await client.ExecuteAsync(SaveMyDataSettingsRequest);

                    IRestResponse response = res;

                    // Expects SaveMyDataSettingsResult.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveMyDataSettingsRequestResult>(response.Content));

                    // Cleared before returning.
                    IsSaveMyDataSettingsBusy = false;
                    return result.SaveMyDataSettingsResult;
                }
                catch (WebException we)
                {
                    // Same status handling.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // All WebException paths return 0.
                    IsSaveMyDataSettingsBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    // Labelled SaveMyDataSettings.
                    SetError.NewError("SaveMyDataSettings", e?.ToString() ?? "", e.Message);
                    IsSaveMyDataSettingsBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0.
                IsSaveMyDataSettingsBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for SaveMyDataSettings.
        /// </summary>
        private class SaveMyDataSettingsRequestResult
        {
            /// <summary>
            /// Integer result from the server.
            /// </summary>
            public int SaveMyDataSettingsResult { get; set; }
        }


        //SaveDot
        bool IsSaveDotBusy = false;
        /// <summary>
        /// Uploads a DataSet to SaveDot and returns the server's integer reply, or 0 when busy or
        /// on failure.
        /// </summary>
        public async Task<int> SaveDot(DataSet dataSet)
        {

            if (!IsSaveDotBusy)
            {
                IsSaveDotBusy = true;
                try
                {
                    // Serialized to indented JSON text.
                    var data = Newtonsoft.Json.JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    // POST request.
                    SaveDotRequest = new RestRequest("SaveDot", Method.POST);
                    SaveDotRequest.Resource = "SaveDot";
                    SaveDotRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Body with the single key data.
                    SaveDotRequest.AddJsonBody(new { data });
                    SaveDotRequest.Timeout = 100000;
                    // Awaits the upload.
                    IRestResponse res = await client.ExecuteAsync(SaveDotRequest);

                    IRestResponse response = res;

                    // Expects SaveDotResult.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveDotRequestResult>(response.Content));

                    // Cleared before returning.
                    IsSaveDotBusy = false;
                    return result.SaveDotResult;
                }
                catch (WebException we)
                {
                    // Same status handling.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // All WebException paths return 0.
                    IsSaveDotBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    SetError.NewError("SaveTablesSync", e?.ToString() ?? "", e.Message);
                    IsSaveDotBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0.
                IsSaveDotBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for SaveDot.
        /// </summary>
        private class SaveDotRequestResult
        {
            /// <summary>
            /// Integer result from the server.
            /// </summary>
            public int SaveDotResult { get; set; }
        }


        //SaveErrorTranslations
        bool IsSaveErrorTranslationsBusy = false;
        /// <summary>
        /// Uploads error translation rows as a DataSet to SaveErrorTranslations and returns the
        /// server's integer reply, or 0 when busy or on failure.
        /// </summary>
        public async Task<int> SaveErrorTranslations(DataSet dataSet)
        {

            if (!IsSaveErrorTranslationsBusy)
            {
                IsSaveErrorTranslationsBusy = true;
                try
                {
                    // Serialized to indented JSON text; a DataSet with no tables gives {}.
                    var data = Newtonsoft.Json.JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    // POST request.
                    SaveErrorTranslationsRequest = new RestRequest("SaveErrorTranslations", Method.POST);
                    SaveErrorTranslationsRequest.Resource = "SaveErrorTranslations";
                    SaveErrorTranslationsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Body {"data": ...}.
                    SaveErrorTranslationsRequest.AddJsonBody(new { data });
                    SaveErrorTranslationsRequest.Timeout = 100000;
                    // Awaited on the shared client.
                    IRestResponse res = await client.ExecuteAsync(SaveErrorTranslationsRequest);

                    IRestResponse response = res;

                    // Expects SaveErrorTranslationsResult.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveErrorTranslationsRequestResult>(response.Content));

                    // Cleared before returning.
                    IsSaveErrorTranslationsBusy = false;
                    return result.SaveErrorTranslationsResult;
                }
                catch (WebException we)
                {
                    // Same status handling.
                    if (we.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", we?.ToString() ?? "", we.Message);
                    }
                    else if (we.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", we?.ToString() ?? "", we.Message);
                    }
                    // All WebException paths return 0.
                    IsSaveErrorTranslationsBusy = false;
                    return 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e?.ToString());
                    SetError.NewError("SaveTablesSync", e?.ToString() ?? "", e.Message);
                    IsSaveErrorTranslationsBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path returns 0.
                IsSaveErrorTranslationsBusy = false;
                return 0;
            }
        }
        /// <summary>
        /// Reply shape for SaveErrorTranslations.
        /// </summary>
        private class SaveErrorTranslationsRequestResult
        {
            /// <summary>
            /// Integer result from the server.
            /// </summary>
            public int SaveErrorTranslationsResult { get; set; }
        }

    }
}
