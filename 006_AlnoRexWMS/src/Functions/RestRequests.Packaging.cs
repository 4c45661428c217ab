/*
 * Wraps a set of warehouse web-service endpoints as async methods on one shared REST client:
 * packaging, package invoices, lots, default shelf items and licences. Every method follows the
 * same steps. It checks its own busy flag and returns a sentinel if a call is already running.
 * Otherwise it sets the flag, builds a RestRequest with a 100-second timeout, awaits the client,
 * deserializes the JSON reply on a thread-pool task into a result wrapper, clears the flag and
 * returns the wrapper's field. DataSet arguments travel as JSON text inside the body, and DataSet
 * results arrive as XML text read into a new DataSet. Failures are caught, printed, in some
 * methods passed to SetError.NewError, and turned into a sentinel return rather than a thrown
 * exception.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Runtime.Serialization.Json;
using System.Xml;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data.SqlClient;

namespace AlnoRexWMS.Functions
{
    public partial class RestRequests
    {
        /// <summary>
        /// Sends the DataSet and user name to CheckForOpenPackaging and returns the server's string
        /// reply. Failure replies start with "0#". "0#ERROR" means a previous call is still
        /// running, and "0#" plus the exception message means the request or parsing failed, so the
        /// text before '#' is "0" on every failure path of this method.
        /// </summary>
        public async Task<string> CheckForOpenPackaging(DataSet dataSet, string Username)
        {
            // The flag is a plain bool shared by all callers of this instance. A second call made
            // while the first is still awaiting the server sees true and returns at once without
            // sending anything.
            if (!IsCheckForOpenPackagingBusy)
            {
                // Set before any await so the guard covers the whole round trip. Every return path
                // below clears it again; a path that left it true would make this method refuse
                // all later calls.
                IsCheckForOpenPackagingBusy = true;
                try
                {
                    // The DataSet becomes JSON text first, so the body carries it as a string
                    // property rather than nested JSON. A DataSet with one table "T" becomes text
                    // shaped like {"T":[{...}]}, which is then placed in the dataset field.
                    var data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);
                    // The request is stored in a shared field and replaced on every call. The
                    // Resource assignment below sets the same endpoint path the constructor
                    // received.
                    CheckForOpenPackagingRequest = new RestRequest("CheckForOpenPackaging", Method.POST);
                    CheckForOpenPackagingRequest.Resource = "CheckForOpenPackaging";
                    CheckForOpenPackagingRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Anonymous-object property names become the JSON keys, so "dataset" and
                    // "Username" are the names the service receives.
                    CheckForOpenPackagingRequest.AddJsonBody(new { dataset = data, Username = Username });
                    // RestSharp timeouts are in milliseconds, so 100000 gives the server 100
                    // seconds to answer.
                    CheckForOpenPackagingRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(CheckForOpenPackagingRequest);
                    // Parsing runs on a thread-pool task and is awaited. If the reply deserializes
                    // to null, reading the result property on the next lines throws and the
                    // general catch below handles it.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<CheckForOpenPackagingRequesttResult>(response.Content));
                    IsCheckForOpenPackagingBusy = false;
                    // The field is returned as the server sent it, including any "0#" text the
                    // service itself may produce.
                    return result.CheckForOpenPackagingResult;
                }
                catch (WebException ex)
                {
                    // Only these three statuses get a console line and an error record. Any other
                    // WebException status goes straight to clearing the flag and returning the
                    // "0#" message.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                    }
                    IsCheckForOpenPackagingBusy = false;
                    // On a timeout, for example, the caller receives "0#" followed by the
                    // exception's message text.
                    return "0#" + ex.Message;
                }
                catch (Exception ex)
                {
                    // Catches everything else, such as a null reply object or malformed JSON, logs
                    // it under the method's name and returns the same "0#" form.
                    Console.WriteLine(ex?.ToString() ?? "");
                    SetError.NewError("CheckForOpenPackaging", ex?.ToString() ?? "", ex.Message);
                    IsCheckForOpenPackagingBusy = false;
                    return "0#" + ex.Message;
                }
            }
            else
            {
                // Busy path: no request is sent, no error is logged and the flag is left as the
                // running call set it.
                return "0#ERROR";
            }
        }

        /// <summary>
        /// Same request shape as CheckForOpenPackaging against the OpenPackaging endpoint. Every
        /// non-success path, including busy, returns null instead of "0#" text, so callers must
        /// null-check the reply.
        /// </summary>
        public async Task<string> OpenPackaging(DataSet dataSet, string Username)
        {
            if (!IsOpenPackagingBusy)
            {
                IsOpenPackagingBusy = true;
                try
                {
                    var data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);
                    OpenPackagingRequest = new RestRequest("OpenPackaging", Method.POST);
                    OpenPackagingRequest.Resource = "OpenPackaging";
                    OpenPackagingRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    OpenPackagingRequest.AddJsonBody(new { dataset = data, Username = Username});
                    OpenPackagingRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(OpenPackagingRequest);
                    // Parsed into the OpenPackaging wrapper. A null wrapper throws on the property
                    // read two lines down and ends in the general catch with null returned.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<OpenPackagingRequesttResult>(response.Content));
                    IsOpenPackagingBusy = false;
                    return result.OpenPackagingResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                    }
                    IsOpenPackagingBusy = false;
                    // Returns null whatever the status was; the reason is only in the console and
                    // the SetError record.
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    SetError.NewError("OpenPackaging", ex?.ToString() ?? "", ex.Message);
                    IsOpenPackagingBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Fetches the package lines of one document with a GET and converts the server's XML
        /// string into a DataSet. Returns null when busy or on any failure.
        /// </summary>
        public async Task<DataSet> GetWMSPackageLines(string DOCID)
        {
            if (!IsWMSPackageLinesBusy)
            {
                IsWMSPackageLinesBusy = true;
                try
                {
                    WMSPackageLinesRequest = new RestRequest("GetWMSPackageLines", Method.GET);
                    // Replaces the constructor's path with a template. {DOCID} in the query string
                    // is filled by AddUrlSegment below, so DOCID "15" gives
                    // GetWMSPackageLines?DOCID=15.
                    WMSPackageLinesRequest.Resource = "GetWMSPackageLines?DOCID={DOCID}";
                    WMSPackageLinesRequest.AddUrlSegment("DOCID", DOCID);
                    WMSPackageLinesRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(WMSPackageLinesRequest);
                    // Uses the Type overload, whose object result is cast to the wrapper. A null
                    // reply stays null through the cast and fails on the property read below.
                    WMSPackageLinesResult result = (WMSPackageLinesResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(WMSPackageLinesResult)));
                    // Cleared before the XML is parsed, so a parse error still reaches the general
                    // catch, which clears the flag again and returns null.
                    IsWMSPackageLinesBusy = false;
                    // The wrapper's field holds XML text. If that field is null, ToString throws
                    // and the method returns null through the general catch.
                    StringReader reader = new StringReader(result.GetWMSPackageLinesResult.ToString());
                    DataSet dsWMSPackageLines = new DataSet();
                    // With no schema loaded, ReadXml infers tables and columns from the element
                    // names. Repeated <Table> elements under one root, for example, become a table
                    // named "Table".
                    dsWMSPackageLines.ReadXml(reader);
                    return dsWMSPackageLines;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                    }
                    IsWMSPackageLinesBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsWMSPackageLinesBusy = false;
                    SetError.NewError("GetWMSPackageLines", ex?.ToString() ?? "", ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Like CheckForOpenPackaging but adds a status string to the body. It uses the same "0#"
        /// failure replies and "0#ERROR" when busy; the general catch logs under the label
        /// "SavePackagingSync".
        /// </summary>
        public async Task<string> SavePackaging(DataSet dataSet, string Username, string status)
        {
            if (!IsSavePackagingBusy)
            {
                IsSavePackagingBusy = true;
                try
                {
                    var data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);
                    SavePackagingRequest = new RestRequest("SavePackaging", Method.POST);
                    SavePackagingRequest.Resource = "SavePackaging";
                    SavePackagingRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Three keys are sent: dataset (the JSON text), Username and status, each
                    // exactly as passed.
                    SavePackagingRequest.AddJsonBody(new { dataset = data, Username = Username, status = status});
                    SavePackagingRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(SavePackagingRequest);
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SavePackagingRequestResult>(response.Content));
                    IsSavePackagingBusy = false;
                    // Returns the SavePackagingResult field of the parsed reply unchanged.
                    return result.SavePackagingResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                    }
                    IsSavePackagingBusy = false;
                    return "0#" + ex.Message;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    SetError.NewError("SavePackagingSync", ex?.ToString() ?? "", ex.Message);
                    IsSavePackagingBusy = false;
                    return "0#" + ex.Message;
                }
            }
            else
            {
                return "0#ERROR";
            }
        }

        /// <summary>
        /// Posts an ID and user name and returns the server's text. These invoice calls print to
        /// the console only, with no SetError record, and return null both when busy and on
        /// failure.
        /// </summary>
        public async Task<string> CheckForDeletePackageInvoice(string ID, string Username)
        {
            if (!IsPostCheckDeletePackageInvoiceBusy)
            {
                IsPostCheckDeletePackageInvoiceBusy = true;
                try
                {
                    PostCheckDeletePackageInvoiceRequest = new RestRequest("CheckForDeletePackageInvoice", Method.POST);
                    PostCheckDeletePackageInvoiceRequest.Resource = "CheckForDeletePackageInvoice";
                    PostCheckDeletePackageInvoiceRequest.Timeout = 100000;
                    PostCheckDeletePackageInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The body is plain JSON with two string keys. The ID is sent as a string, not
                    // converted to a number.
                    PostCheckDeletePackageInvoiceRequest.AddJsonBody(new { ID = ID, Username = Username });
                    IRestResponse response = await client.ExecuteTaskAsync(PostCheckDeletePackageInvoiceRequest);
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetCheckDeletePostPackageInvoiceResult>(response.Content));
                    IsPostCheckDeletePackageInvoiceBusy = false;
                    return result.CheckForDeletePackageInvoiceResult;
                }
                catch (WebException ex)
                {
                    // Console output only; any status other than these three leaves no trace
                    // before null is returned.
                    if (ex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                    IsPostCheckDeletePackageInvoiceBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsPostCheckDeletePackageInvoiceBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns an int read from the reply. 0 is returned when busy, on a WebException and on
        /// any other exception, which is the same value a server reply of 0 would give.
        /// </summary>
        public async Task<int> DeletePackageInvoice(string ID, string UserName)
        {
            if (!IsDeletePackageInvoiceBusy)
            {
                IsDeletePackageInvoiceBusy = true;
                try
                {
                    DeletePackageInvoiceRequest = new RestRequest("DeletePackageInvoice", Method.POST);
                    DeletePackageInvoiceRequest.Resource = "DeletePackageInvoice";
                    DeletePackageInvoiceRequest.Timeout = 100000;
                    DeletePackageInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The key is "UserName" here, while the packaging calls send "Username"; each
                    // JSON key follows its property name exactly.
                    DeletePackageInvoiceRequest.AddJsonBody(new { ID = ID, UserName = UserName });
                    IRestResponse response = await client.ExecuteTaskAsync(DeletePackageInvoiceRequest);
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetDeletePackageInvoiceResult>(response.Content));
                    IsDeletePackageInvoiceBusy = false;
                    // DeletePackageInvoiceResult is an int on the wrapper, so a JSON reply
                    // carrying a non-numeric value fails during parsing and yields 0.
                    return result.DeletePackageInvoiceResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                    IsDeletePackageInvoiceBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsDeletePackageInvoiceBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the server text on success, the bare exception message on failure and "ERROR"
        /// while busy. None of these carry the "0#" prefix used by the packaging calls.
        /// </summary>
        public async Task<string> SkipPackageInvoice(string ID, string UserName)
        {
            if (!IsSkipPackageInvoiceBusy)
            {
                IsSkipPackageInvoiceBusy = true;
                try
                {
                    SkipPackageInvoiceRequest = new RestRequest("SkipPackageInvoice", Method.POST);
                    SkipPackageInvoiceRequest.Resource = "SkipPackageInvoice";
                    SkipPackageInvoiceRequest.Timeout = 100000;
                    SkipPackageInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SkipPackageInvoiceRequest.AddJsonBody(new { ID = ID, UserName = UserName });
                    IRestResponse response = await client.ExecuteTaskAsync(SkipPackageInvoiceRequest);
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetSkipPackageInvoiceResult>(response.Content));
                    IsSkipPackageInvoiceBusy = false;
                    return result.SkipPackageInvoiceResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                    IsSkipPackageInvoiceBusy = false;
                    // The message alone is returned, so a failure reply can look like ordinary
                    // text to a caller that only compares against "ERROR".
                    return ex.Message;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsSkipPackageInvoiceBusy = false;
                    return ex.Message;
                }
            }
            else
            {
                return "ERROR";
            }
        }

        /// <summary>
        /// Sends only the ID and returns an int from the reply, with 0 for busy and for every
        /// failure.
        /// </summary>
        public async Task<int> InNotInProgressPackageInvoice(string ID)
        {
            if (!IsInNotInProgressPackageInvoiceBusy)
            {
                IsInNotInProgressPackageInvoiceBusy = true;
                try
                {
                    InNotInProgressPackageInvoiceRequest = new RestRequest("InNotInProgressPackageInvoice", Method.POST);
                    InNotInProgressPackageInvoiceRequest.Resource = "InNotInProgressPackageInvoice";
                    InNotInProgressPackageInvoiceRequest.Timeout = 100000;
                    InNotInProgressPackageInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The single-key body is {"ID": value}, with the value sent as a string.
                    InNotInProgressPackageInvoiceRequest.AddJsonBody(new { ID = ID });
                    IRestResponse response = await client.ExecuteTaskAsync(InNotInProgressPackageInvoiceRequest);
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetInNotInProgressPackageInvoiceResult>(response.Content));
                    IsInNotInProgressPackageInvoiceBusy = false;
                    return result.InNotInProgressPackageInvoiceResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                    IsInNotInProgressPackageInvoiceBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsInNotInProgressPackageInvoiceBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Posts the lot fields to the PostMobInsertLotFromPC endpoint and returns the
        /// InsertLotFromPCResult field. Returns "0#" plus the message on failure and "0#Busy" while
        /// a call is running.
        /// </summary>
        public async Task<string> PostCreateLot(string Code, string AlterCode, string StoID, string ProductionDate, string ExpireDate, string DaysBeforeExpire, string DaysAfterExpire, string Notes)
        {
            if (!IsPostCreateLotBusy)
            {
                IsPostCreateLotBusy = true;
                try
                {
                    PostCreateLotRequest = new RestRequest("PostMobInsertLotFromPC", Method.POST);
                    PostCreateLotRequest.Resource = "PostMobInsertLotFromPC";
                    PostCreateLotRequest.Timeout = 100000;
                    PostCreateLotRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // With bare names, each parameter name becomes the JSON key, so renaming a
                    // parameter changes the body. Dates and day counts go as strings exactly as
                    // the caller formatted them.
                    PostCreateLotRequest.AddJsonBody(new { Code, AlterCode, StoID, ProductionDate, ExpireDate, DaysBeforeExpire, DaysAfterExpire, Notes });
                    IRestResponse response = await client.ExecuteTaskAsync(PostCreateLotRequest);
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostCreateLotResult>(response.Content));
                    IsPostCreateLotBusy = false;
                    return result.InsertLotFromPCResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                    IsPostCreateLotBusy = false;
                    return "0#" + ex.Message;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsPostCreateLotBusy = false;
                    return "0#" + ex.Message;
                }
            }
            else
            {
                // The busy text differs from "0#ERROR" used elsewhere but keeps the "0#" prefix.
                return "0#Busy";
            }
        }

        /// <summary>
        /// Works like GetWMSPackageLines: a GET with a {LotID} query, an XML reply read into a new
        /// DataSet, and null when busy or on failure.
        /// </summary>
        public async Task<DataSet> GetLotDetails(string LotID)
        {
            if (!IsGetLotDetailsBusy)
            {
                IsGetLotDetailsBusy = true;
                try
                {
                    LotDetailsRequest = new RestRequest("GetLotDetails", Method.GET);
                    LotDetailsRequest.Resource = "GetLotDetails?LotID={LotID}";
                    LotDetailsRequest.AddUrlSegment("LotID", LotID);
                    LotDetailsRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(LotDetailsRequest);
                    LotDetailsResult result = (LotDetailsResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(LotDetailsResult)));
                    IsGetLotDetailsBusy = false;
                    // A null GetLotDetailsResult throws here and is logged under "GetLotDetails"
                    // before null is returned.
                    StringReader reader = new StringReader(result.GetLotDetailsResult.ToString());
                    DataSet dsLotDetails = new DataSet();
                    dsLotDetails.ReadXml(reader);
                    return dsLotDetails;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                    }
                    IsGetLotDetailsBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsGetLotDetailsBusy = false;
                    SetError.NewError("GetLotDetails", ex?.ToString() ?? "", ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Searches lot history with five query values, all sent as strings in whatever format the
        /// caller supplies, and returns the XML reply as a DataSet or null.
        /// </summary>
        public async Task<DataSet> SearchHistoryLotWMS(string BRWID, string USERNAME, string LotID, string DateFrom, string DateTo)
        {
            if (!IsSearchHistoryLotBusy)
            {
                IsSearchHistoryLotBusy = true;
                try
                {
                    SearchHistoryLotRequest = new RestRequest("SearchHistoryLotWMS", Method.GET);
                    // Each {NAME} placeholder has a matching AddUrlSegment call below. BRWID "1",
                    // USERNAME "u", LotID "7", DateFrom "a" and DateTo "b" yield
                    // SearchHistoryLotWMS?BRWID=1&USERNAME=u&LotID=7&DateFrom=a&DateTo=b.
                    SearchHistoryLotRequest.Resource = "SearchHistoryLotWMS?BRWID={BRWID}&USERNAME={USERNAME}&LotID={LotID}&DateFrom={DateFrom}&DateTo={DateTo}";
                    SearchHistoryLotRequest.AddUrlSegment("BRWID", BRWID);
                    SearchHistoryLotRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchHistoryLotRequest.AddUrlSegment("LotID", LotID);
                    SearchHistoryLotRequest.AddUrlSegment("DateFrom", DateFrom);
                    SearchHistoryLotRequest.AddUrlSegment("DateTo", DateTo);
                    SearchHistoryLotRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(SearchHistoryLotRequest);
                    GetSearchHistoryLotsResult result = (GetSearchHistoryLotsResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchHistoryLotsResult)));
                    IsSearchHistoryLotBusy = false;
                    // The wrapper's SearchHistoryLotWMSResult holds the XML; the same ToString and
                    // ReadXml conversion as the other GET calls follows.
                    StringReader reader = new StringReader(result.SearchHistoryLotWMSResult.ToString());
                    DataSet dsLots = new DataSet();
                    dsLots.ReadXml(reader);
                    return dsLots;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                    }
                    IsSearchHistoryLotBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsSearchHistoryLotBusy = false;
                    SetError.NewError("SearchHistoryLotWMS", ex?.ToString() ?? "", ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Posts warehouse, store and shelf IDs with an int mode to PostDefaultShelfItem and
        /// returns the server text. Returns null while busy or on failure.
        /// </summary>
        public async Task<string> DefaultShelfItem(string WarID, string StoID, string ShelfID, int mode)
        {
            if (!IsDefaultItemShelfBusy)
            {
                IsDefaultItemShelfBusy = true;
                try
                {
                    DefaultItemShelfRequest = new RestRequest("PostDefaultShelfItem", Method.POST);
                    DefaultItemShelfRequest.Resource = "PostDefaultShelfItem";
                    DefaultItemShelfRequest.Timeout = 100000;
                    DefaultItemShelfRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // mode is written as a JSON number while the three IDs are JSON strings.
                    DefaultItemShelfRequest.AddJsonBody(new { WarID, StoID, ShelfID, mode });
                    IRestResponse response = await client.ExecuteTaskAsync(DefaultItemShelfRequest);
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostDefaultShelfItemResult>(response.Content));
                    IsDefaultItemShelfBusy = false;
                    // The reply is read from the DefaultShelfItemResult field of the wrapper.
                    return result.DefaultShelfItemResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                    IsDefaultItemShelfBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsDefaultItemShelfBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Posts the machine, version, serial number and customer fields and returns the reply's
        /// GetLicenceResult string. Returns null when busy or on any failure, with console output
        /// only.
        /// </summary>
        public async Task<string> GetLicence(string Machine, string Version, string SerialNumber, string CusName, string CusTin, string CusPhone)
        {
            if (!IsGetLicenceBusy)
            {
                IsGetLicenceBusy = true;
                try
                {
                    GetLicenceRequest = new RestRequest("GetLicence", Method.POST);
                    GetLicenceRequest.Resource = "GetLicence";
                    GetLicenceRequest.Timeout = 100000;
                    GetLicenceRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // All six values are sent as strings under their parameter names.
                    GetLicenceRequest.AddJsonBody(new { Machine, Version, SerialNumber, CusName, CusTin, CusPhone });
                    IRestResponse response = await client.ExecuteTaskAsync(GetLicenceRequest);
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetLicenceRequestResult>(response.Content));
                    IsGetLicenceBusy = false;
                    return result.GetLicenceResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                    IsGetLicenceBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsGetLicenceBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

    }
}
