/*
 * Wraps calls to a REST server made through the class-level `client`, one method per endpoint.
 * POST methods send a JSON body, sometimes a whole DataSet serialized to a JSON string, and return
 * the integer or string field read from the JSON reply. GET methods fill query-string
 * placeholders, read a field from the JSON reply that holds XML, and load that XML into a new
 * DataSet. Each method has its own busy flag and request field on the class, so a second call to
 * the same method while the first is still awaiting returns a default at once and sends nothing.
 * Failures are written to the console, sometimes also to `SetError.NewError`, and become 0, null
 * or a string starting with "0#".
 */
using System;
using System.Data;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;

namespace AlnoRexWMS.Functions
{
    public partial class RestRequests
    {
        /// <summary>
        /// Posts the three values and returns the server's `UpdateItemCodeAndDescrResult`. It also
        /// returns 0 after any caught failure or when a call is already running, so callers cannot
        /// tell a server 0 from a failure.
        /// </summary>
        public async Task<int> UpdateItemCodeAndDescr(string StoID, string Code, string Descr)
        {
            // Per-method re-entry guard. While an earlier call is suspended at an await, this flag
            // is still true, so an overlapping call falls through to the `else` and gets 0 without
            // touching the request field the first call is using.
            if (IsUpdateItemCodeAndDescrBusy == false)
            {
                IsUpdateItemCodeAndDescrBusy = true;
                try
                {
                    // The `Resource` set in the initializer overwrites the resource given to the
                    // constructor. Here both are the same name, so the request goes to
                    // `PostUpdateItemCodeAndDescr` relative to the client's base URL.
                    UpdateItemCodeAndDescrRequest = new RestRequest("PostUpdateItemCodeAndDescr", Method.POST) { Resource = "PostUpdateItemCodeAndDescr" };
                    // RestSharp timeouts are in milliseconds, so 100000 allows 100 seconds before
                    // the request gives up.
                    UpdateItemCodeAndDescrRequest.Timeout = 100000;
                    UpdateItemCodeAndDescrRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The anonymous object's property names become the JSON keys, for example
                    // `{"StoID":"5","Code":"A1","Descr":"Box"}`. Renaming a property changes what
                    // the server receives.
                    UpdateItemCodeAndDescrRequest.AddJsonBody(new
                    {
                        StoID = StoID,
                        Code = Code,
                        Descr = Descr
                    });
                    IRestResponse response = await client.ExecuteTaskAsync(UpdateItemCodeAndDescrRequest);
                    // The JSON reply is parsed on a thread-pool task and awaited. An empty body
                    // deserializes to null, and reading the result field then throws, which the
                    // general catch turns into 0.
                    GetPostUpdateItemCodeResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostUpdateItemCodeResult>(response.Content));
                    // The flag is cleared on every exit path (success, either catch) so that the
                    // next call is not locked out permanently.
                    IsUpdateItemCodeAndDescrBusy = false;
                    return result.UpdateItemCodeAndDescrResult;
                }
                catch (System.Net.WebException ex)
                {
                    // Only these three statuses get a console message. Any other `WebException`
                    // status is logged nowhere, but it still clears the flag and returns 0.
                    if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsUpdateItemCodeAndDescrBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    // Catches everything else, including deserialization errors and a null result
                    // object.
                    Console.WriteLine(ex.ToString());
                    IsUpdateItemCodeAndDescrBusy = false;
                    return 0;
                }
            }
            else
            {
                // Reached only while another call of this method is in flight. Nothing is sent.
                return 0;
            }
        }
        /// <summary>
        /// Sends a DataSet of lines together with `InvID` and returns `InsertInventoryToERPResult`.
        /// It returns 0 on failure or when a call is already running.
        /// </summary>
        public async Task<int> InsertInventoryToERP(DataSet Lines, string InvID)
        {
            if (IsInsertInventoryToERPBusy == false)
            {
                IsInsertInventoryToERPBusy = true;
                try
                {
                    // The DataSet is first turned into an indented JSON string. Newtonsoft writes
                    // it as an object keyed by table name, with each table an array of row
                    // objects. That string is then placed in the `Lines` property, so the body is
                    // JSON holding JSON text as a string value, and the server must parse it
                    // twice.
                    string lines = JsonConvert.SerializeObject(Lines, Formatting.Indented);
                    InsertInventoryToERPRequest = new RestRequest("InsertInventoryToERP", Method.POST) { Resource = "InsertInventoryToERP" };
                    InsertInventoryToERPRequest.Timeout = 100000;
                    InsertInventoryToERPRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    InsertInventoryToERPRequest.AddJsonBody(new
                    {
                        Lines = lines,
                        InvID = InvID
                    });
                    // `client` is shared by every method in the class. Only the request object and
                    // the busy flag are specific to this method.
                    IRestResponse response = await client.ExecuteTaskAsync(InsertInventoryToERPRequest);
                    GetInsertInventoryToERPResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetInsertInventoryToERPResult>(response.Content));
                    IsInsertInventoryToERPBusy = false;
                    return result.InsertInventoryToERPResult;
                }
                catch (System.Net.WebException ex)
                {
                    if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    // Cleared here as well, because an exception skips the clear on the success
                    // path.
                    IsInsertInventoryToERPBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsInsertInventoryToERPBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Posts the `Types` string unchanged and returns `ClearMbSyncErrorTypesResult`. It returns
        /// 0 on failure or when already busy.
        /// </summary>
        public async Task<int> ClearMbSyncErrorTypes(string Types)
        {
            if (IsClearMbSyncErrorTypesBusy == false)
            {
                IsClearMbSyncErrorTypesBusy = true;
                try
                {
                    ClearMbSyncErrorTypesRequest = new RestRequest("ClearMbSyncErrorTypes", Method.POST) { Resource = "ClearMbSyncErrorTypes" };
                    ClearMbSyncErrorTypesRequest.Timeout = 100000;
                    ClearMbSyncErrorTypesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    ClearMbSyncErrorTypesRequest.AddJsonBody(new
                    {
                        Types = Types
                    });
                    // Same send-then-parse sequence as the other POST methods. The reply must be
                    // JSON with a `ClearMbSyncErrorTypesResult` field for a non-zero return.
                    IRestResponse response = await client.ExecuteTaskAsync(ClearMbSyncErrorTypesRequest);
                    GetClearMbSyncErrorTypesResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetClearMbSyncErrorTypesResult>(response.Content));
                    IsClearMbSyncErrorTypesBusy = false;
                    return result.ClearMbSyncErrorTypesResult;
                }
                catch (System.Net.WebException ex)
                {
                    if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsClearMbSyncErrorTypesBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsClearMbSyncErrorTypesBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Uploads a whole DataSet and returns `SaveBO2WMSExtraResult`. Unlike the methods above,
        /// failures here are also recorded through `SetError.NewError`.
        /// </summary>
        public async Task<int> SaveBO2WMSExtra(DataSet dataSet)
        {
            if (IsBO2WMSExtraBusy == false)
            {
                IsBO2WMSExtraBusy = true;
                try
                {
                    // Serializes every table and row of the DataSet. Large sets produce a large
                    // indented string, all of which goes in a single request within the 100-second
                    // timeout.
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);
                    SaveBO2WMSExtraRequest = new RestRequest("SaveBO2WMSExtra", Method.POST);
                    SaveBO2WMSExtraRequest.Resource = "SaveBO2WMSExtra";
                    SaveBO2WMSExtraRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The body is `{"Data":"<json text>"}`, so the DataSet travels as an escaped
                    // string, not as nested JSON.
                    SaveBO2WMSExtraRequest.AddJsonBody(new { Data = data });
                    // Setting the timeout after the body is fine, since nothing is sent until the
                    // execute call below.
                    SaveBO2WMSExtraRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(SaveBO2WMSExtraRequest);
                    SaveBO2WMSExtraRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveBO2WMSExtraRequestResult>(response.Content));
                    IsBO2WMSExtraBusy = false;
                    return result.SaveBO2WMSExtraResult;
                }
                catch (System.Net.WebException ex)
                {
                    if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        // Each branch records a short title, the full exception text and the
                        // message, so the error log receives both a summary and the stack trace.
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString(), ex.Message);
                    }

                    // The flag is reset after logging whatever the status was, including statuses
                    // not matched above.
                    IsBO2WMSExtraBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    // The title names this operation, so entries in the error log can be traced
                    // back to this method.
                    SetError.NewError("SaveBO2WMSExtraSync", ex?.ToString(), ex.Message);
                    IsBO2WMSExtraBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Same flow as `SaveBO2WMSExtra`, sending to `SaveDevices` and returning
        /// `SaveDevicesResult`. It returns 0 on failure or when busy.
        /// </summary>
        public async Task<int> SaveDevices(DataSet dataSet)
        {
            if (IsSaveDevicesBusy == false)
            {
                IsSaveDevicesBusy = true;
                try
                {
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);
                    SaveDevicesRequest = new RestRequest("SaveDevices", Method.POST);
                    SaveDevicesRequest.Resource = "SaveDevices";
                    SaveDevicesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveDevicesRequest.AddJsonBody(new { Data = data });
                    SaveDevicesRequest.Timeout = 100000;
                    // Awaits the server while `IsSaveDevicesBusy` stays true, blocking overlapping
                    // calls to this method only.
                    var response = await client.ExecuteAsync(SaveDevicesRequest);
                    SaveDevicesRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveDevicesRequestResult>(response.Content));
                    IsSaveDevicesBusy = false;
                    return result.SaveDevicesResult;
                }
                catch (System.Net.WebException ex)
                {
                    if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString(), ex.Message);
                    }

                    IsSaveDevicesBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    // Non-network failures, including a reply that cannot be parsed, are logged
                    // under this title and map to 0.
                    SetError.NewError("SaveTablesSync", ex?.ToString(), ex.Message);
                    IsSaveDevicesBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Same flow again for barcode patterns: the DataSet goes out as a JSON string in `Data`,
        /// and `SaveBarcodePatternsResult` comes back. It returns 0 on failure or when busy.
        /// </summary>
        public async Task<int> SaveBarcodePatterns(DataSet dataSet)
        {
            if (IsSaveBarcodePatternsBusy == false)
            {
                IsSaveBarcodePatternsBusy = true;
                try
                {
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);
                    SaveBarcodePatternsRequest = new RestRequest("SaveBarcodePatterns", Method.POST);
                    SaveBarcodePatternsRequest.Resource = "SaveBarcodePatterns";
                    SaveBarcodePatternsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveBarcodePatternsRequest.AddJsonBody(new { Data = data });
                    SaveBarcodePatternsRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(SaveBarcodePatternsRequest);
                    // A reply without the expected field leaves it at its default value, so the
                    // method returns that default rather than throwing.
                    SaveBarcodePatternsRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveBarcodePatternsRequestResult>(response.Content));
                    IsSaveBarcodePatternsBusy = false;
                    return result.SaveBarcodePatternsResult;
                }
                catch (System.Net.WebException ex)
                {
                    if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString(), ex.Message);
                    }

                    IsSaveBarcodePatternsBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    SetError.NewError("SaveTablesSync", ex?.ToString(), ex.Message);
                    IsSaveBarcodePatternsBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// GET lookup taking four query values. The server returns XML inside a JSON field, which
        /// is loaded into a new DataSet. It returns null on failure or when a call is already
        /// running.
        /// </summary>
        public async Task<DataSet> SearchSerialNumbers(string CODE, string ALTERCODE, string BRWID, string USERNAME)
        {
            if (IsSearchSerialNumbersBusy == false)
            {
                IsSearchSerialNumbersBusy = true;
                try
                {
                    // The braces in the query string are placeholders. Each `AddUrlSegment` below
                    // replaces the one with the matching name, for example `CODE=A1` gives
                    // `SearchSerialNumbers?CODE=A1&...`. Renaming a placeholder without renaming
                    // its segment leaves the literal braces in the URL.
                    SearchSerialNumbersRequest = new RestRequest("SearchSerialNumbers", Method.GET) { Resource = "SearchSerialNumbers?CODE={CODE}&ALTERCODE={ALTERCODE}&BRWID={BRWID}&USERNAME={USERNAME}" };
                    SearchSerialNumbersRequest.AddUrlSegment("CODE", CODE);
                    SearchSerialNumbersRequest.AddUrlSegment("ALTERCODE", ALTERCODE);
                    SearchSerialNumbersRequest.AddUrlSegment("BRWID", BRWID);
                    SearchSerialNumbersRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchSerialNumbersRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(SearchSerialNumbersRequest);
                    // Uses the non-generic deserialize with a type argument and casts the result.
                    // A null result still fails later, at the field access.
                    GetSearchSerialNumbersResult result = (GetSearchSerialNumbersResult)await Task.Factory.StartNew(() => { return JsonConvert.DeserializeObject(response.Content, typeof(GetSearchSerialNumbersResult)); });

                    // The flag is cleared before XML parsing. If parsing then throws, the catch
                    // clears it again, which is harmless.
                    IsSearchSerialNumbersBusy = false;

                    // The result field's text is treated as XML. `ReadXml` infers the tables and
                    // columns from it, so the shape of the returned DataSet depends entirely on
                    // what the server sends.
                    StringReader reader = new StringReader(result.SearchSerialNumbersResult.ToString());
                    var dsItems = new DataSet();
                    dsItems.ReadXml(reader);

                    return dsItems;
                }
                catch (System.Net.WebException ex)
                {
                    if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString(), ex.Message);
                    }
                    IsSearchSerialNumbersBusy = false;
                    // Returns null, not an empty DataSet, so callers must check for null before
                    // reading tables.
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsSearchSerialNumbersBusy = false;
                    SetError.NewError("SearchSerialNumbers", ex?.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                // Busy case: returns null without any request, indistinguishable from a failed
                // call.
                return null;
            }
        }
        /// <summary>
        /// Fetches one item by `SNID` through a single query placeholder, and returns the XML it
        /// receives as a DataSet or null.
        /// </summary>
        public async Task<DataSet> GetSerialNumberDetails(string SNID)
        {
            if (IsGetSerialNumberDetailsBusy == false)
            {
                IsGetSerialNumberDetailsBusy = true;
                try
                {
                    SerialNumberDetailsRequest = new RestRequest("GetSerialNumberDetails", Method.GET) { Resource = "GetSerialNumberDetails?SNID={SNID}" };
                    SerialNumberDetailsRequest.AddUrlSegment("SNID", SNID);
                    SerialNumberDetailsRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(SerialNumberDetailsRequest);
                    SerialNumberDetailsResult result = (SerialNumberDetailsResult)await Task.Factory.StartNew(() => { return JsonConvert.DeserializeObject(response.Content, typeof(SerialNumberDetailsResult)); });
                    IsGetSerialNumberDetailsBusy = false;

                    // A missing or null `GetSerialNumberDetailsResult` throws here and ends in the
                    // general catch, which returns null.
                    StringReader reader = new StringReader(result.GetSerialNumberDetailsResult.ToString());
                    var dsSerialNumberDetails = new DataSet();
                    dsSerialNumberDetails.ReadXml(reader);

                    return dsSerialNumberDetails;
                }
                catch (System.Net.WebException ex)
                {
                    if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString(), ex.Message);
                    }
                    IsGetSerialNumberDetailsBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsGetSerialNumberDetailsBusy = false;
                    // The flag is cleared before the error is recorded, so a failure inside
                    // `NewError` cannot leave the method locked.
                    SetError.NewError("GetSerialNumberDetails", ex?.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Posts six values and returns the server's string unchanged. Failures return "0#"
        /// followed by the exception message, and the busy case returns "0#Busy".
        /// </summary>
        public async Task<string> PostCreateSerialNumber(string Code, string AlterCode, string StoID, string ProductionDate, string ExpireDate, string Notes)
        {
            if (IsPostCreateSerialNumberBusy == false)
            {
                IsPostCreateSerialNumberBusy = true;
                try
                {
                    // The endpoint name differs from the method name. The server sees
                    // `PostMobInsertSerialNumberFromPC`.
                    PostCreateSerialNumberRequest = new RestRequest("PostMobInsertSerialNumberFromPC", Method.POST) { Resource = "PostMobInsertSerialNumberFromPC" };
                    PostCreateSerialNumberRequest.Timeout = 100000;
                    PostCreateSerialNumberRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The dates are passed as the strings the caller supplies. No parsing or
                    // formatting happens here.
                    PostCreateSerialNumberRequest.AddJsonBody(new
                    {
                        Code = Code,
                        AlterCode = AlterCode,
                        StoID = StoID,
                        ProductionDate = ProductionDate,
                        ExpireDate = ExpireDate,
                        Notes = Notes
                    });
                    IRestResponse response = await client.ExecuteTaskAsync(PostCreateSerialNumberRequest);
                    GetPostCreateSerialNumberResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostCreateSerialNumberResult>(response.Content));
                    IsPostCreateSerialNumberBusy = false;
                    // Returns `InsertSerialNumberFromPCResult` as received, with no check of its
                    // content.
                    return result.InsertSerialNumberFromPCResult;
                }
                catch (System.Net.WebException ex)
                {
                    if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsPostCreateSerialNumberBusy = false;
                    // For example, a failure with message "Unable to connect" returns "0#Unable to
                    // connect". The message text becomes part of the return value.
                    return "0#" + ex.Message;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsPostCreateSerialNumberBusy = false;
                    return "0#" + ex.Message;
                }
            }
            else
            {
                // Fixed marker for an overlapping call, in the same "0#" form as the failures.
                return "0#Busy";
            }
        }
        /// <summary>
        /// GET history search by branch, user, item and date range. The XML reply is returned as a
        /// DataSet, or null on failure or when busy.
        /// </summary>
        public async Task<DataSet> SearchHistorySerialNumberWMS(string BRWID, string USERNAME, string SerialNumberID, string DateFrom, string DateTo)
        {
            if (IsSearchHistorySerialNumberBusy == false)
            {
                IsSearchHistorySerialNumberBusy = true;
                try
                {
                    SearchHistorySerialNumberRequest = new RestRequest("SearchHistorySerialNumberWMS", Method.GET) { Resource = "SearchHistorySerialNumberWMS?BRWID={BRWID}&USERNAME={USERNAME}&SNID={SNID}&DateFrom={DateFrom}&DateTo={DateTo}" };
                    SearchHistorySerialNumberRequest.AddUrlSegment("BRWID", BRWID);
                    SearchHistorySerialNumberRequest.AddUrlSegment("USERNAME", USERNAME);
                    // The `SerialNumberID` parameter fills the placeholder named `SNID`, so the
                    // query key the server sees is `SNID`.
                    SearchHistorySerialNumberRequest.AddUrlSegment("SNID", SerialNumberID);
                    // The date strings go into the query exactly as given, so their format must be
                    // one the server accepts.
                    SearchHistorySerialNumberRequest.AddUrlSegment("DateFrom", DateFrom);
                    SearchHistorySerialNumberRequest.AddUrlSegment("DateTo", DateTo);
                    SearchHistorySerialNumberRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(SearchHistorySerialNumberRequest);
                    GetSearchHistorySerialNumbersResult result = (GetSearchHistorySerialNumbersResult)await Task.Factory.StartNew(() => { return JsonConvert.DeserializeObject(response.Content, typeof(GetSearchHistorySerialNumbersResult)); });

                    IsSearchHistorySerialNumberBusy = false;

                    // As in the other GET methods, the field's XML text becomes the DataSet, with
                    // its schema inferred from that XML.
                    StringReader reader = new StringReader(result.SearchHistorySerialNumberWMSResult.ToString());
                    var dsSerialNumbers = new DataSet();
                    dsSerialNumbers.ReadXml(reader);

                    return dsSerialNumbers;
                }
                catch (System.Net.WebException ex)
                {
                    if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString(), ex.Message);
                    }
                    IsSearchHistorySerialNumberBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsSearchHistorySerialNumberBusy = false;
                    // This catch also covers XML parse errors from `ReadXml`, which happen after
                    // the flag was already cleared.
                    SetError.NewError("SearchHistorySerialNumberWMS", ex?.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Uploads a DataSet inside `Data`, as the other save methods do, and returns
        /// `SaveQualityAttributesResult`. It returns 0 on failure or when a call is already
        /// running.
        /// </summary>
        public async Task<int> SaveQualityAttributes(DataSet dataSet)
        {
            if (IsSaveQualityAttributesBusy == false)
            {
                IsSaveQualityAttributesBusy = true;
                try
                {
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);
                    SaveQualityAttributesRequest = new RestRequest("SaveQualityAttributes", Method.POST);
                    SaveQualityAttributesRequest.Resource = "SaveQualityAttributes";
                    SaveQualityAttributesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveQualityAttributesRequest.AddJsonBody(new { Data = data });
                    SaveQualityAttributesRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(SaveQualityAttributesRequest);
                    // An empty reply leaves `result` null, so the line after next throws and the
                    // general catch returns 0.
                    SaveQualityAttributesRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveQualityAttributesRequestResult>(response.Content));
                    IsSaveQualityAttributesBusy = false;
                    return result.SaveQualityAttributesResult;
                }
                catch (System.Net.WebException ex)
                {
                    if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to Server");
                        SetError.NewError("Can't connect to Server", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString(), ex.Message);
                    }

                    // Reset after logging, whichever status branch ran.
                    IsSaveQualityAttributesBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    // Recorded under its own title, then the flag is cleared and 0 is returned.
                    SetError.NewError("SaveQualityAttributesSync", ex?.ToString(), ex.Message);
                    IsSaveQualityAttributesBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
    }
}
