/*
 * Wraps a series of server endpoints as async methods that each build a RestSharp request, send it
 * through the shared client, parse the JSON reply and return one field of it. Each method has its
 * own busy flag that lets only one call run at a time. While a call is in progress, later calls
 * return a fixed value at once without sending a request. Failures are never thrown to the caller.
 * They are turned into a sentinel value such as null, 0, a "0#"-prefixed message or the bare
 * message, and the sentinel differs from method to method. The query methods receive XML text
 * inside the JSON envelope and load it into a fresh DataSet.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;
using System.Net.Http;
using DevExpress.Xpf.Editors;
using System.Xml.Serialization;
using System.Windows;
using System.Security.Principal;
using AlnoRexWMS.Forms;
using Basic;
using System.Net.NetworkInformation;

namespace AlnoRexWMS.Functions
{
    public partial class RestRequests
    {
        #region Functions

        /// <summary>
        /// Posts a whole DataSet with a user name and status, and returns the server's string
        /// unchanged. On any caught exception it returns "0#" followed by the exception message. If
        /// a previous call is still pending, it returns "0#ERROR" without contacting the server.
        /// </summary>
        public async Task<string> SavePackaging(DataSet dataSet, string Username, string status)
        {
            // The flag is the one-call-at-a-time gate. While an earlier call is suspended at an
            // await, the flag is still true, so a second call goes straight to the else branch.
            if (!IsSavePackagingBusy)
            {
                // Set before the first await so the gate stays closed for the whole round trip.
                // Every exit path below clears it again; a path that skipped this would leave the
                // method refusing all later calls.
                IsSavePackagingBusy = true;
    
                try
                {
                    // The DataSet becomes indented JSON text, and that text is then sent as a
                    // string property. The server therefore gets the tables as JSON encoded inside
                    // the outer JSON body.
                    string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    // A new request object is built on every call and stored in the shared field,
                    // replacing the previous one. The next line assigns the same resource name the
                    // constructor already received.
                    SavePackagingRequest = new RestRequest("SavePackaging", Method.POST);
                    SavePackagingRequest.Resource = "SavePackaging";
                    SavePackagingRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The anonymous object's property names become the JSON keys literally, so
                    // this endpoint receives lower-case "username" and "status" alongside "data".
                    SavePackagingRequest.AddJsonBody(new { data = data, username = Username, status = status});
                    // RestSharp timeouts are in milliseconds, so 100000 allows the request 100
                    // seconds.
                    SavePackagingRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SavePackagingRequest);
                    // Deserialization runs as a separate task and is awaited. If the body is empty
                    // or is not the expected JSON, this call or the property read below throws,
                    // and the general catch handles it.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SavePackagingRequestResult>(response.Content));
                    
                    IsSavePackagingBusy = false;

                    // The success string is passed through as the server sent it. The "0#" prefix
                    // is only built by this method's own failure paths.
                    return result.SavePackagingResult;
                }
                catch (WebException ex)
                {
                    // Only three statuses get a labelled log entry. Any other WebException status
                    // prints and records nothing and goes straight to clearing the flag.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        // SetError.NewError receives a short label, the full exception text and
                        // the message.
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString(), ex.Message);
                    }
                    IsSavePackagingBusy = false;
                    // Worked case: a WebException whose message is M returns "0#M" whatever its
                    // status was.
                    return "0#" + ex.Message;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    // Everything not caught as a WebException ends here, including JSON parse
                    // errors and a null result. It is recorded under one fixed label instead of a
                    // per-status one.
                    SetError.NewError("SavePackagingSync", ex?.ToString(), ex.Message);
                    IsSavePackagingBusy = false;
                    return "0#" + ex.Message;
                }
            }
            else
            {
                // The busy path leaves the flag alone, because the call already running owns it
                // and will clear it.
                return "0#ERROR";
            }
        }

        /// <summary>
        /// Posts an ID and user name and returns the server's string answer. Every failure and the
        /// busy case return null, so a null result does not tell the caller which of these
        /// happened.
        /// </summary>
        public async Task<string> CheckForDeletePackageInvoice(string ID, string Username)
        {
            if (!IsPostCheckDeletePackageInvoiceBusy)
            {
                IsPostCheckDeletePackageInvoiceBusy = true;

                try
                {
                    // The object initializer sets Resource to the same endpoint name the
                    // constructor was given.
                    PostCheckDeletePackageInvoiceRequest = new RestRequest("CheckForDeletePackageInvoice", Method.POST) { Resource = "CheckForDeletePackageInvoice" };

                    PostCheckDeletePackageInvoiceRequest.Timeout = 100000;
                    PostCheckDeletePackageInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    // Keys are taken literally, so this endpoint gets "ID" and "UserName" with a
                    // capital N, unlike the "username" key SavePackaging sends.
                    PostCheckDeletePackageInvoiceRequest.AddJsonBody(new { ID = ID, UserName = Username });

                    var response = await client.ExecuteTaskAsync(PostCheckDeletePackageInvoiceRequest);
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetCheckDeletePostPackageInvoiceResult>(response.Content));

                    IsPostCheckDeletePackageInvoiceBusy = false;

                    return result.CheckForDeletePackageInvoiceResult;
                }
                catch (WebException ex)
                {
                    // Here the status is only printed to the console. Unlike SavePackaging and the
                    // query methods, nothing is passed to SetError.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsPostCheckDeletePackageInvoiceBusy = false;

                    // Every WebException, whatever its status, ends as null once the flag is
                    // cleared.
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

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
        /// Posts an ID and user name and returns the integer from the reply. Zero stands for every
        /// failure and for the busy case, so a genuine server reply of 0 looks the same as those.
        /// </summary>
        public async Task<int> DeletePackageInvoice(string ID, string UserName)
        {
            if (!IsDeletePackageInvoiceBusy)
            {
                IsDeletePackageInvoiceBusy = true;

                try
                {
                    // Same rebuild-per-call pattern: the shared field is replaced and Resource
                    // repeats the constructor's name.
                    DeletePackageInvoiceRequest = new RestRequest("DeletePackageInvoice", Method.POST) { Resource = "DeletePackageInvoice" };

                    DeletePackageInvoiceRequest.Timeout = 100000;
                    DeletePackageInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    DeletePackageInvoiceRequest.AddJsonBody(new { ID = ID, UserName = UserName });

                    var response = await client.ExecuteTaskAsync(DeletePackageInvoiceRequest);
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetDeletePackageInvoiceResult>(response.Content));

                    IsDeletePackageInvoiceBusy = false;

                    // Any exception from a null or malformed reply is raised here or earlier and
                    // ends in the general catch returning 0.
                    return result.DeletePackageInvoiceResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsDeletePackageInvoiceBusy = false;

                    // A network failure of any status returns 0 once the flag is cleared.
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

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
        /// Posts an ID and user name and returns the server's string. On failure it returns the
        /// bare exception message with no prefix, and when busy it returns "ERROR". A caller
        /// therefore has to compare against the expected success text instead of testing for null
        /// or a "0#" prefix.
        /// </summary>
        public async Task<string> SkipPackageInvoice(string ID, string UserName)
        {
            if (!IsSkipPackageInvoiceBusy)
            {
                IsSkipPackageInvoiceBusy = true;

                try
                {
                    SkipPackageInvoiceRequest = new RestRequest("SkipPackageInvoice", Method.POST) { Resource = "SkipPackageInvoice" };

                    SkipPackageInvoiceRequest.Timeout = 100000;
                    SkipPackageInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    SkipPackageInvoiceRequest.AddJsonBody(new { ID = ID, UserName = UserName });

                    var response = await client.ExecuteTaskAsync(SkipPackageInvoiceRequest);
                    // A missing or unparsable body fails in this call or in the property read
                    // below, and the general catch returns that exception's message.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetSkipPackageInvoiceResult>(response.Content));

                    IsSkipPackageInvoiceBusy = false;

                    return result.SkipPackageInvoiceResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsSkipPackageInvoiceBusy = false;

                    // The raw message is returned. For example, an exception with message M yields
                    // just "M".
                    return ex.Message;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsSkipPackageInvoiceBusy = false;

                    return ex.Message;
                }
            }
            else
            {
                // "ERROR" here has no "0#" prefix, unlike the busy value of SavePackaging.
                return "ERROR";
            }
        }

        /// <summary>
        /// Sends only the ID, with no user name, and returns the integer from the reply. Failures
        /// of any kind and the busy case all return 0.
        /// </summary>
        public async Task<int> InNotInProgressPackageInvoice(string ID)
        {
            if (!IsInNotInProgressPackageInvoiceBusy)
            {
                IsInNotInProgressPackageInvoiceBusy = true;

                try
                {
                    InNotInProgressPackageInvoiceRequest = new RestRequest("InNotInProgressPackageInvoice", Method.POST) { Resource = "InNotInProgressPackageInvoice" };

                    InNotInProgressPackageInvoiceRequest.Timeout = 100000;
                    InNotInProgressPackageInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    // The body is a single-key JSON object holding the ID string.
                    InNotInProgressPackageInvoiceRequest.AddJsonBody(new { ID = ID });

                    var response = await client.ExecuteTaskAsync(InNotInProgressPackageInvoiceRequest);
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetInNotInProgressPackageInvoiceResult>(response.Content));

                    IsInNotInProgressPackageInvoiceBusy = false;

                    return result.InNotInProgressPackageInvoiceResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsInNotInProgressPackageInvoiceBusy = false;

                    // Zero is shared by network failures, parse failures and the busy path.
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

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
        /// Posts the eight lot fields as strings, including the dates and day counts, so any
        /// formatting or validation of those values has to happen before the call. Returns the
        /// server string, or "0#" plus the message on failure. When busy it returns "0#Busy", which
        /// is distinct from SavePackaging's "0#ERROR".
        /// </summary>
        public async Task<string> PostCreateLot(string Code, string AlterCode, string StoID, string ProductionDate, string ExpireDate, string DaysBeforeExpire, string DaysAfterExpire, string Notes)
        {
            if (!IsPostCreateLotBusy)
            {
                IsPostCreateLotBusy = true;

                try
                {
                    // The endpoint name differs from the method name, and the reply field read
                    // below is InsertLotFromPCResult. All three names must stay in step with the
                    // server.
                    PostCreateLotRequest = new RestRequest("PostMobInsertLotFromPC", Method.POST) { Resource = "PostMobInsertLotFromPC" };

                    PostCreateLotRequest.Timeout = 100000;
                    PostCreateLotRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    // Every argument keeps its own name as the JSON key, for example
                    // "DaysBeforeExpire", and null arguments are still passed in the body object.
                    PostCreateLotRequest.AddJsonBody(new { Code = Code , AlterCode = AlterCode, StoID = StoID, ProductionDate = ProductionDate, ExpireDate = ExpireDate, DaysBeforeExpire = DaysBeforeExpire, DaysAfterExpire = DaysAfterExpire, Notes = Notes });

                    var response = await client.ExecuteTaskAsync(PostCreateLotRequest);

                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostCreateLotResult>(response.Content));

                    IsPostCreateLotBusy = false;

                    return result.InsertLotFromPCResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsPostCreateLotBusy = false;

                    // Both catch blocks give the same shape, so "0#" plus M comes back whether the
                    // failure was network-level or a parse error.
                    return "0#" + ex.Message;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsPostCreateLotBusy = false;

                    return "0#" + ex.Message;
                }
            }
            else
            {
                return "0#Busy";
            }
        }

        /// <summary>
        /// Fetches one lot by ID with a GET request and returns the XML carried in the reply,
        /// loaded into a new DataSet. Returns null on any failure and when busy.
        /// </summary>
        public async Task<DataSet> GetLotDetails(string LotID)
        {
            if (!IsGetLotDetailsBusy)
            {
                IsGetLotDetailsBusy = true;

                try
                {
                    // The {LotID} placeholder in Resource is filled by AddUrlSegment on the next
                    // line. The name given there must match the text in braces for the value to be
                    // substituted.
                    LotDetailsRequest = new RestRequest("GetLotDetails", Method.GET) { Resource = "GetLotDetails?LotID={LotID}" };

                    LotDetailsRequest.AddUrlSegment("LotID", LotID);

                    LotDetailsRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(LotDetailsRequest);

                    // The non-generic Deserialize overload returns object, hence the cast on the
                    // awaited result.
                    var result = (LotDetailsResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(LotDetailsResult)));

                    // The flag is cleared before the XML is parsed. If parsing then fails, control
                    // reaches the general catch, which clears it again and returns null.
                    IsGetLotDetailsBusy = false;

                    // ToString on the result field yields the XML text. If that field is null,
                    // this line throws and the method returns null through the general catch.
                    var reader = new StringReader(result.GetLotDetailsResult.ToString());
                    var dsLotDetails = new DataSet();
                    // With no schema defined in advance, ReadXml infers tables and columns from
                    // the elements it reads, so the DataSet's shape follows whatever XML the
                    // server returns.
                    dsLotDetails.ReadXml(reader);

                    return dsLotDetails;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString(), ex.Message);
                    }

                    IsGetLotDetailsBusy = false;

                    // Unlike the POST methods, this failure path logs each of the three known
                    // statuses through SetError as well as to the console.
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsGetLotDetailsBusy = false;

                    // The flag is cleared before the error is recorded, so the gate is already
                    // open again while SetError runs.
                    SetError.NewError("GetLotDetails", ex?.ToString(), ex.Message);

                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Runs a lot history search with five filters passed in the query string and returns the
        /// XML reply as a DataSet. Returns null on any failure and when busy.
        /// </summary>
        public async Task<DataSet> SearchHistoryLotWMS(string BRWID, string USERNAME, string LotID, string DateFrom, string DateTo)
        {
            if (!IsSearchHistoryLotBusy)
            {
                IsSearchHistoryLotBusy = true;

                try
                {
                    // Five placeholders appear in Resource, and each is filled by exactly one
                    // AddUrlSegment below. The dates go in as the strings the caller provides.
                    SearchHistoryLotRequest = new RestRequest("SearchHistoryLotWMS", Method.GET) { Resource = "SearchHistoryLotWMS?BRWID={BRWID}&USERNAME={USERNAME}&LotID={LotID}&DateFrom={DateFrom}&DateTo={DateTo}" };

                    SearchHistoryLotRequest.AddUrlSegment("BRWID", BRWID);
                    SearchHistoryLotRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchHistoryLotRequest.AddUrlSegment("LotID", LotID);
                    SearchHistoryLotRequest.AddUrlSegment("DateFrom", DateFrom);
                    SearchHistoryLotRequest.AddUrlSegment("DateTo", DateTo);

                    SearchHistoryLotRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SearchHistoryLotRequest);

                    // Same pattern as GetLotDetails: an object is deserialized and then cast to
                    // the envelope type.
                    var result = (GetSearchHistoryLotsResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchHistoryLotsResult)));

                    IsSearchHistoryLotBusy = false;

                    // The XML string inside the JSON field is what becomes the DataSet. A null
                    // field throws here and leads to a null return.
                    var reader = new System.IO.StringReader(result.SearchHistoryLotWMSResult.ToString());
                    var dsLots = new DataSet();
                    // ReadXml infers the tables from the returned elements, so the result's tables
                    // depend only on the server's XML.
                    dsLots.ReadXml(reader);

                    return dsLots;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString(), ex.Message);
                    }

                    IsSearchHistoryLotBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsSearchHistoryLotBusy = false;

                    SetError.NewError("SearchHistoryLotWMS", ex?.ToString(), ex.Message);

                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Posts a warehouse, store and shelf ID together with an integer mode and returns the
        /// server string. Returns null on any failure and when busy.
        /// </summary>
        public async Task<string> DefaultShelfItem(string WarID, string StoID, string ShelfID, int mode)
        {
            if (!IsDefaultItemShelfBusy)
            {
                IsDefaultItemShelfBusy = true;

                try
                {
                    DefaultItemShelfRequest = new RestRequest("PostDefaultShelfItem", Method.POST) { Resource = "PostDefaultShelfItem" };

                    DefaultItemShelfRequest.Timeout = 100000;
                    DefaultItemShelfRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    // The mode is the only non-string value, so it is sent as a JSON number while
                    // the IDs go as JSON strings.
                    DefaultItemShelfRequest.AddJsonBody(new
                    {
                        WarID = WarID,
                        StoID = StoID,
                        ShelfID = ShelfID,
                        mode = mode
                    });

                    var response = await client.ExecuteTaskAsync(DefaultItemShelfRequest);

                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostDefaultShelfItemResult>(response.Content));

                    IsDefaultItemShelfBusy = false;

                    // The reply field name, DefaultShelfItemResult, differs from the endpoint
                    // name, PostDefaultShelfItem.
                    return result.DefaultShelfItemResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsDefaultItemShelfBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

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
        /// Posts machine, version, serial number and customer details, and returns the string the
        /// server gives back in GetLicenceResult. Returns null on any failure and when busy.
        /// </summary>
        public async Task<string> GetLicence(string Machine, string Version, string SerialNumber, string CusName, string CusTin, string CusPhone)
        {
            if (!IsGetLicenceBusy)
            {
                IsGetLicenceBusy = true;

                try
                {
                    GetLicenceRequest = new RestRequest("GetLicence", Method.POST) { Resource = "GetLicence" };

                    GetLicenceRequest.Timeout = 100000;
                    GetLicenceRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    // Six string properties form the body, each keyed by its parameter name.
                    GetLicenceRequest.AddJsonBody(new
                    {
                        Machine = Machine,
                        Version = Version,
                        SerialNumber = SerialNumber,
                        CusName = CusName,
                        CusTin = CusTin,
                        CusPhone = CusPhone
                    });

                    var response = await client.ExecuteTaskAsync(GetLicenceRequest);

                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetLicenceRequestResult>(response.Content));

                    IsGetLicenceBusy = false;

                    return result.GetLicenceResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsGetLicenceBusy = false;

                    // Network failures return null just as the busy path does, so a caller cannot
                    // tell them apart.
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsGetLicenceBusy = false;

                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sends a parameterless GET request and returns the text from the reply's
        /// GetMacAddressResult field, so the value comes from the server's answer. Returns null on
        /// any failure and when busy.
        /// </summary>
        public async Task<string> GetMacAddress()
        {
            if (!IsGetMacAddressBusy)
            {
                IsGetMacAddressBusy = true;

                try
                {
                    GetMacAddressRequest = new RestRequest("GetMacAddress", Method.GET) { Resource = "GetMacAddress" };

                    GetMacAddressRequest.Timeout = 100000;
                    GetMacAddressRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    var response = await client.ExecuteTaskAsync(GetMacAddressRequest);

                    // A null or malformed reply throws during parsing or on the field read below
                    // and ends as null.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetMacAddressRequestResult>(response.Content));

                    IsGetMacAddressBusy = false;

                    return result.GetMacAddressResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsGetMacAddressBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsGetMacAddressBusy = false;

                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Posts an item ID and a barcode and returns the integer from the reply. Failures and the
        /// busy case return 0.
        /// </summary>
        public async Task<int> PostRemoveBarcode(string Barcode, string itemID)
        {
            if (!IsPostRemoveBarcodeBusy)
            {
                IsPostRemoveBarcodeBusy = true;

                try
                {
                    PostRemoveBarcodeRequest = new RestRequest("PostMobRemoveBarcode", Method.POST) { Resource = "PostMobRemoveBarcode" };

                    PostRemoveBarcodeRequest.Timeout = 100000;
                    PostRemoveBarcodeRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    // The JSON key is "BarCode" with a capital C, even though the parameter is
                    // named Barcode. The key comes from the anonymous property name.
                    PostRemoveBarcodeRequest.AddJsonBody(new { itemID = itemID, BarCode = Barcode });

                    var response = await client.ExecuteTaskAsync(PostRemoveBarcodeRequest);

                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostRemoveBarcodeResult>(response.Content));

                    IsPostRemoveBarcodeBusy = false;

                    // The reply field read here is RemoveBarcodeResult, which is not the endpoint
                    // name PostMobRemoveBarcode.
                    return result.RemoveBarcodeResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsPostRemoveBarcodeBusy = false;

                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsPostRemoveBarcodeBusy = false;

                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Searches areas by code, notes, BRWID and USERNAME through query-string placeholders, and
        /// returns the XML reply as a DataSet. Returns null on any failure and when busy.
        /// </summary>
        public async Task<DataSet> SearchAreas(string Code, string Notes, string BRWID, string USERNAME)
        {
            if (!IsSearchAreasBusy)
            {
                IsSearchAreasBusy = true;

                try
                {
                    // Four placeholders are declared here, and the four AddUrlSegment calls below
                    // fill them by name.
                    SearchAreasRequest = new RestRequest("SearchAreas", Method.GET) { Resource = "SearchAreas?Code={Code}&Notes={Notes}&BRWID={BRWID}&USERNAME={USERNAME}" };

                    SearchAreasRequest.AddUrlSegment("Code", Code);
                    SearchAreasRequest.AddUrlSegment("Notes", Notes);
                    SearchAreasRequest.AddUrlSegment("BRWID", BRWID);
                    SearchAreasRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchAreasRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SearchAreasRequest);

                    // The envelope is deserialized without generics and cast, as in the other
                    // query methods.
                    var result = (GetSearchAreasResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchAreasResult)));

                    IsSearchAreasBusy = false;

                    // A null SearchAreasResult makes ToString throw, which is logged under
                    // "SearchAreas" and returns null.
                    var reader = new StringReader(result.SearchAreasResult.ToString());
                    var reqSearchResults = new DataSet();
                    reqSearchResults.ReadXml(reader);

                    return reqSearchResults;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString(), ex.Message);
                    }

                    IsSearchAreasBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    // Here the error is recorded before the flag is cleared. Either order leaves
                    // the flag false before null is returned.
                    SetError.NewError("SearchAreas", ex?.ToString(), ex.Message);

                    IsSearchAreasBusy = false;

                    return null;
                }
            }
            else
            {
                // The busy path returns null, the same value as a failed search, and sends no
                // request.
                return null;
            }
        }

        #endregion
    }
}
