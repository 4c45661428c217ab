/*
 * Wraps a set of warehouse service endpoints as async methods. Each method builds one RestSharp
 * request, sends it, and turns the reply into a plain value: an int or string taken from a
 * one-property JSON wrapper, raw bytes, or a DataSet rebuilt from XML text carried inside the
 * JSON. Every method has its own busy flag, set before the request and cleared on each exit path
 * past the guard, so an overlapping call to the same method gets a sentinel at once and sends
 * nothing. No exception leaves these methods; failures are logged to the console, some also
 * through SetError.NewError, and become that same sentinel.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Data;
using System.IO;
using System.Security.Authentication;
using System.Threading.Tasks;

namespace AlnoRexWMS.Functions
{
    public partial class RestRequests
    {
        /// <summary>
        /// Posts the four balance figures for one StoID and returns the int in
        /// UpdateItemBalanceDetailsResult. The method returns 0 when busy, on a web exception and
        /// on any other exception, so a genuine 0 reply from the service looks the same to the
        /// caller.
        /// </summary>
        public async Task<int> UpdateItemBalanceDetails(string StoID, decimal MAXQTY, decimal RepLVL, decimal SafeBlnc, decimal DesiredBlnc)
        {
            // Test and set are two separate steps, so the guard turns away a call made while an
            // earlier call of this method is still awaiting the server; calls to other methods
            // have their own flags and can overlap freely.
            if (!IsUpdateItemBalanceDetailsBusy)
            {
                // Set before the try, so the success path and both catch blocks must each clear
                // it; otherwise every later call would take the busy branch and return 0 for good.
                IsUpdateItemBalanceDetailsBusy = true;
                try
                {
                    // The request is rebuilt into the field on every call, so no body or header
                    // from a previous call carries over; the initializer assigns Resource the same
                    // path the constructor already received.
                    UpdateItemBalanceDetailsRequest = new RestRequest("PostUpdateItemBalanceDetails", Method.POST) { Resource = "PostUpdateItemBalanceDetails" };
                    // RestSharp reads Timeout in milliseconds, so 100000 allows 100 seconds for
                    // the exchange.
                    UpdateItemBalanceDetailsRequest.Timeout = 100000;

                    UpdateItemBalanceDetailsRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    // The anonymous object's member names become the JSON field names, so renaming
                    // a parameter renames the field the service receives: StoID "A1" and MAXQTY 10
                    // produce "StoID":"A1" and "MAXQTY":10 in the body, alongside the other three
                    // figures.
                    UpdateItemBalanceDetailsRequest.AddJsonBody(new { StoID, MAXQTY, RepLVL, SafeBlnc, DesiredBlnc });


                    // Awaits the whole HTTP exchange; response.Content is the raw body text that
                    // the next step parses.
                    var response = await client.ExecuteTaskAsync(UpdateItemBalanceDetailsRequest);

                    // The parse runs as a separate task from Task.Factory.StartNew and is awaited,
                    // so JSON parsing happens on a pool thread rather than on the caller's
                    // context. A body that is not valid JSON throws here and ends in the general
                    // catch.
                    var result = await System.Threading.Tasks.Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostUpdateItemBalanceDetailsResult>(response.Content));

                    // Cleared before the result is read; if result is null, the property access
                    // below throws, and the general catch clears the flag a second time with no
                    // further effect.
                    IsUpdateItemBalanceDetailsBusy = false;

                    return result.UpdateItemBalanceDetailsResult;
                }
                catch (System.Net.WebException ex)
                {
                    // Only three statuses print a message; a WebException with any other status
                    // prints nothing but still clears the flag and returns 0.
                    if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsUpdateItemBalanceDetailsBusy = false;
                    return 0;

                }
                catch (Exception ex)
                {
                    // Any failure besides a WebException, such as unparsable JSON or a null
                    // result, is printed in full to the console; this method records nothing
                    // through SetError.
                    Console.WriteLine(ex?.ToString());

                    IsUpdateItemBalanceDetailsBusy = false;
                    return 0;
                }
            }
            else
            {
                // The flag is left as it is because the pending call still owns it and will clear
                // it on its own exit.
                return 0;
            }

        }

        /// <summary>
        /// Same guard, send and parse flow as UpdateItemBalanceDetails, carrying ten item fields
        /// for one StoID, and returns the int in UpdateItemDimensionsDetailsResult, or 0 when busy
        /// or after any caught exception.
        /// </summary>
        public async Task<int> UpdateItemDimensionsDetails
            (string StoID, decimal Width, decimal Length, decimal Height, decimal Weight, decimal Volume
            , decimal MinSintelestisOrofou, decimal MaxSintelestisOrofou, string NatureID, bool AllowOverQuantityInWMS)
        {
            // Uses its own flag, so it can run at the same time as UpdateItemBalanceDetails even
            // for the same StoID.
            if (!IsUpdateItemDimensionsDetailsBusy)
            {
                // Must be cleared on every exit past this point, as the success return and both
                // catch blocks do.
                IsUpdateItemDimensionsDetailsBusy = true;
                try
                {
                    UpdateItemDimensionsDetailsRequest = new RestRequest("PostUpdateItemDimensionsDetails", Method.POST) { Resource = "PostUpdateItemDimensionsDetails" };
                    UpdateItemDimensionsDetailsRequest.Timeout = 100000;

                    UpdateItemDimensionsDetailsRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    // Field names come from the parameter names exactly as written, so keys such
                    // as MinSintelestisOrofou and AllowOverQuantityInWMS reach the service spelled
                    // that way; the bool is written as JSON true or false and the decimals as
                    // numbers.
                    UpdateItemDimensionsDetailsRequest.AddJsonBody(new { StoID, Width, Length, Height, Weight, Volume, MinSintelestisOrofou, MaxSintelestisOrofou, NatureID ,AllowOverQuantityInWMS});


                    var response = await client.ExecuteTaskAsync(UpdateItemDimensionsDetailsRequest);

                    // A reply without an UpdateItemDimensionsDetailsResult member leaves that int
                    // at its default 0, which the caller receives as though the service had
                    // answered 0.
                    var result = await System.Threading.Tasks.Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostUpdateItemDimensionsDetailsResult>(response.Content));

                    IsUpdateItemDimensionsDetailsBusy = false;

                    return result.UpdateItemDimensionsDetailsResult;
                }
                catch (System.Net.WebException ex)
                {
                    // As in the method above, only three statuses print a message; others fall
                    // through silently to the same 0.
                    if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsUpdateItemDimensionsDetailsBusy = false;
                    return 0;

                }
                catch (Exception ex)
                {
                    // Prints the full exception only; no SetError record is made here.
                    Console.WriteLine(ex?.ToString());

                    IsUpdateItemDimensionsDetailsBusy = false;
                    return 0;
                }
            }
            else
            {
                // Returned without touching the flag, which belongs to the call still in flight.
                return 0;
            }

        }
        /// <summary>
        /// Posts mode, username and NotID and returns the string in ActionNotificationResult, or
        /// null when busy or after a caught exception. Unlike the update methods, each recognised
        /// failure is also handed to SetError.NewError.
        /// </summary>
        public async Task<string> ActionNotification(int mode, string username, string NotID)
        {
            if (!IsActionNotificationBusy)
            {
                IsActionNotificationBusy = true;
                try
                {
                    ActionNotificationRequest = new RestRequest("ActionNotification", Method.POST);
                    // Resource is assigned the same path given to the constructor; the request is
                    // identical either way.
                    ActionNotificationRequest.Resource = "ActionNotification";
                    ActionNotificationRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    ActionNotificationRequest.AddJsonBody(new { mode, username, NotID });
                    // The timeout is set after the body; the order has no effect as long as it
                    // comes before the request is executed.
                    ActionNotificationRequest.Timeout = 100000;
                    // ExecuteAsync is used here where the methods above use ExecuteTaskAsync; both
                    // calls are awaited for the response whose Content is parsed next.
                    var response = await client.ExecuteAsync(ActionNotificationRequest);

                    var result = await System.Threading.Tasks.Task.Factory.StartNew(() => JsonConvert.DeserializeObject<ActionNotificationRequestResult>(response.Content));

                    IsActionNotificationBusy = false;

                    return result.ActionNotificationResult;
                }
                catch (System.Net.WebException ex)
                {
                    // Each of the three statuses prints to the console and passes a heading, the
                    // full exception text and its message to SetError.NewError; any other status
                    // records nothing before the null return.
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

                    IsActionNotificationBusy = false;
                    return null;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    // The method name is used as the SetError heading, so records from this catch
                    // can be told apart from the status-specific ones above.
                    SetError.NewError("ActionNotification", ex?.ToString(), ex.Message);
                    IsActionNotificationBusy = false;
                    return null;
                }

            }
            else
            {
                // A busy call returns null, the same value as a failure, and does not record an
                // error.
                return null;
            }
        }
        /// <summary>
        /// Posts a single ID and returns the string in CheckForCancelWMSInvoiceResult, or null when
        /// busy or after a caught exception. It takes the same ID as CancelWMSInvoice, but nothing
        /// in this code ties the two calls together, so any order between them is up to the caller.
        /// </summary>
        public async Task<string> CheckForCancelWMSInvoice(string ID)
        {
            // Uses its own flag, separate from CancelWMSInvoice's, so the check and the cancel are
            // not blocked by each other.
            if (!IsPostCheckCancelWMSInvoiceBusy)
            {
                IsPostCheckCancelWMSInvoiceBusy = true;

                try
                {
                    PostCheckCancelWMSInvoiceRequest = new RestRequest("CheckForCancelWMSInvoice", Method.POST) { Resource = "CheckForCancelWMSInvoice" };
                    PostCheckCancelWMSInvoiceRequest.Timeout = 100000;

                    PostCheckCancelWMSInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    // Sends a body with one field, for example {"ID":"X1"} for an ID of "X1".
                    PostCheckCancelWMSInvoiceRequest.AddJsonBody(new
                    {
                        ID
                    });


                    var response = await client.ExecuteTaskAsync(PostCheckCancelWMSInvoiceRequest);

                    // An unparsable body throws here and goes to the general catch; the flag is
                    // then cleared there instead of on the next line.
                    var result = await System.Threading.Tasks.Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetCheckCancelPostWMSInvoiceResult>(response.Content));

                    IsPostCheckCancelWMSInvoiceBusy = false;

                    return result.CheckForCancelWMSInvoiceResult;

                }
                catch (System.Net.WebException ex)
                {
                    // Prints a message for three statuses only; failures are not recorded through
                    // SetError in this method.
                    if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsPostCheckCancelWMSInvoiceBusy = false;

                    return null;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsPostCheckCancelWMSInvoiceBusy = false;
                    return null;
                }
            }
            else
            {
                // Busy returns null without sending and without touching the flag.
                return null;
            }
        }
        /// <summary>
        /// Posts ID and UserName and returns the int in CancelWMSInvoiceResult, or 0 when busy or
        /// after a caught exception, so a 0 reply can't be told apart from a call that never
        /// reached the service.
        /// </summary>
        public async Task<int> CancelWMSInvoice(string ID, string UserName)
        {
            if (!IsCancelWMSInvoiceBusy)
            {
                IsCancelWMSInvoiceBusy = true;

                try
                {
                    CancelWMSInvoiceRequest = new RestRequest("CancelWMSInvoice", Method.POST) { Resource = "CancelWMSInvoice" };
                    CancelWMSInvoiceRequest.Timeout = 100000;

                    CancelWMSInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    // Body fields are named ID and UserName after the parameters, e.g.
                    // {"ID":"X1","UserName":"user1"}.
                    CancelWMSInvoiceRequest.AddJsonBody(new
                    {
                        ID,
                        UserName
                    });


                    var response = await client.ExecuteTaskAsync(CancelWMSInvoiceRequest);

                    var result = await System.Threading.Tasks.Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetCancelWMSInvoiceResult>(response.Content));

                    IsCancelWMSInvoiceBusy = false;

                    return result.CancelWMSInvoiceResult;

                }
                catch (System.Net.WebException ex)
                {
                    // Same three-status console logging as above, with no SetError record.
                    if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsCancelWMSInvoiceBusy = false;
                    return 0;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsCancelWMSInvoiceBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy returns 0 without sending anything.
                return 0;
            }

        }
        /// <summary>
        /// Sends a whole DataSet to SaveWMSTypes as JSON text and returns the int in
        /// SaveWMSTypesResult, or 0 when busy or after a caught exception.
        /// </summary>
        public async Task<int> SaveWMSTypes(DataSet dataSet)
        {
            if (!IsSaveWMSTypesBusy)
            {
                IsSaveWMSTypesBusy = true;
                try
                {
                    // Newtonsoft writes a DataSet as an object keyed by table name, each holding
                    // an array of row objects: a table Types with one row ID=1 becomes
                    // {"Types":[{"ID":1}]}, spread over indented lines. Serialising happens inside
                    // the try, so a failure here is caught and returns 0.
                    var data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveWMSTypesRequest = new RestRequest("SaveWMSTypes", Method.POST);
                    SaveWMSTypesRequest.Resource = "SaveWMSTypes";
                    SaveWMSTypesRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    // data is already a string, so the body carries JSON inside a JSON string,
                    // {"data":"{\r\n  \"Types\": ..."}, with the line breaks and quotes escaped;
                    // the service has to parse that inner text a second time.
                    SaveWMSTypesRequest.AddJsonBody(new { data });
                    SaveWMSTypesRequest.Timeout = 100000;
                    // Awaited like the other calls; the parse below runs on a separate task from
                    // StartNew.
                    var response = await client.ExecuteAsync(SaveWMSTypesRequest);

                    var result = await System.Threading.Tasks.Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveWMSTypesRequestResult>(response.Content));

                    IsSaveWMSTypesBusy = false;

                    return result.SaveWMSTypesResult;
                }
                catch (System.Net.WebException ex)
                {
                    // Each recognised status is printed and recorded through SetError.NewError;
                    // other statuses record nothing.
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

                    IsSaveWMSTypesBusy = false;
                    return 0;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    // The heading recorded here is SaveWMSTypesSync rather than the method name,
                    // so records from this catch are filed under that text.
                    SetError.NewError("SaveWMSTypesSync", ex?.ToString(), ex.Message);
                    IsSaveWMSTypesBusy = false;
                    return 0;
                }

            }
            else
            {
                // Busy returns 0 without sending the DataSet.
                return 0;
            }
        }
        /// <summary>
        /// Sends the app Version and the device macAddress to CheckforUpdates and returns the
        /// service's string, or null when busy or on failure. This goes through EvdarioClient
        /// rather than client, so it reaches whatever base address that client holds.
        /// </summary>
        public async Task<string> CheckDevice(string macAddress, string Version)
        {
            // Its own flag means a device check can run while any of the client-based calls above
            // are in flight.
            if (!IsCheckDeviceBusy)
            {
                IsCheckDeviceBusy = true;

                try
                {
                    CheckDeviceRequest = new RestRequest("CheckforUpdates", Method.POST) { Resource = "CheckforUpdates" };
                    CheckDeviceRequest.Timeout = 100000;

                    CheckDeviceRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    // Body fields are Version and macAddress, named after the parameters, e.g.
                    // {"Version":"1.0","macAddress":"AA-BB"}.
                    CheckDeviceRequest.AddJsonBody(new { Version, macAddress });


                    var response = await EvdarioClient.ExecuteTaskAsync(CheckDeviceRequest);

                    // The parse result's CheckforUpdatesResult string is returned as is; an
                    // unparsable reply goes to the general catch and yields null.
                    var result = await System.Threading.Tasks.Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetCheckforUpdatesResult>(response.Content));

                    IsCheckDeviceBusy = false;

                    return result.CheckforUpdatesResult;

                }
                catch (System.Net.WebException ex)
                {
                    // Only console messages for three statuses; nothing goes to SetError from this
                    // method.
                    if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsCheckDeviceBusy = false;

                    return null;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsCheckDeviceBusy = false;
                    return null;
                }
            }
            else
            {
                // Busy returns null without sending.
                return null;
            }

        }
        /// <summary>
        /// Downloads the fixed ItemImage resource through EvdarioClient as raw bytes. The request
        /// takes no item key. It returns null when busy or when an exception is caught.
        /// </summary>
        public async Task<byte[]> GetImage()
        {
            // A second call while the download is still running gets null immediately.
            if (!IsGetImageBusy)
            {
                IsGetImageBusy = true;
                try
                {
                    // The resource path is fixed and no parameter is added, so every call asks for
                    // the same ItemImage.
                    GetImageRequest = new RestRequest("ItemImage", Method.GET) { Resource = "ItemImage" };
                    GetImageRequest.Timeout = 100000;

                    GetImageRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    // DownloadData is a blocking call: the calling thread waits until the whole
                    // body has arrived, and since nothing in this method is awaited, its task has
                    // already finished when the caller gets it. The bytes are passed back
                    // unchanged.
                    byte[] response = EvdarioClient.DownloadData(GetImageRequest);

                    IsGetImageBusy = false;

                    return response;


                }
                catch (System.Net.WebException ex)
                {
                    // A WebException is printed for three statuses only, then the method returns
                    // null.
                    if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsGetImageBusy = false;

                    return null;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsGetImageBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Requests SearchPackaging by BRWID and USERNAME and returns the XML held in
        /// SearchPackagingResult loaded into a new DataSet, or null when busy or after a caught
        /// exception, including an XML parse error.
        /// </summary>
        public async Task<DataSet> SearchPackaging(string BRWID, string USERNAME)
        {
            if (!IsSearchPackagingBusy)
            {
                IsSearchPackagingBusy = true;

                try
                {
                    // The braced names in Resource are placeholders that AddUrlSegment fills by
                    // name, so they must match the names below: BRWID "5" and USERNAME "user1"
                    // produce SearchPackaging?BRWID=5&USERNAME=user1.
                    SearchPackagingRequest = new RestRequest("SearchPackaging", Method.GET) { Resource = "SearchPackaging?BRWID={BRWID}&USERNAME={USERNAME}" };
                    SearchPackagingRequest.AddUrlSegment("BRWID", BRWID);
                    SearchPackagingRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchPackagingRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SearchPackagingRequest);

                    // The non-generic DeserializeObject with a Type returns object, so its awaited
                    // result is cast to the wrapper type.
                    var result = (GetSearchPackagingResult)await System.Threading.Tasks.Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchPackagingResult)));

                    // Cleared before the XML step, so an exception from ReadXml reaches the
                    // general catch with the flag already false.
                    IsSearchPackagingBusy = false;

                    // The result member is turned into text and read as XML; when no schema is
                    // present in that text, ReadXml infers one, so
                    // <NewDataSet><Table><ID>1</ID></Table></NewDataSet> gives a table named Table
                    // with a string column ID and one row.
                    System.IO.StringReader reader = new System.IO.StringReader(result.SearchPackagingResult.ToString());
                    DataSet reqSearchResults = new DataSet();
                    reqSearchResults.ReadXml(reader);

                    return reqSearchResults;


                }
                catch (System.Net.WebException ex)
                {
                    // Each of the three statuses is printed and recorded through SetError.NewError
                    // before the null return.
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

                    IsSearchPackagingBusy = false;

                    return null;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    // Records under the method name, covering parse failures of both the JSON and
                    // the XML.
                    SetError.NewError("SearchPackaging", ex?.ToString(), ex.Message);
                    IsSearchPackagingBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }

        }
        /// <summary>
        /// Looks up lots by CODE, ALTERCODE, BRWID and USERNAME in the query string and returns the
        /// XML in SearchLotResult loaded into a DataSet, or null when busy or after a caught
        /// exception.
        /// </summary>
        public async Task<DataSet> SearchLot(string CODE, string ALTERCODE, string BRWID, string USERNAME)
        {
            if (!IsSearchLotBusy)
            {
                IsSearchLotBusy = true;

                try
                {
                    // All four placeholders are filled below by name; with CODE "C1", ALTERCODE
                    // "A1", BRWID "5" and USERNAME "user1" the path becomes
                    // SearchLot?CODE=C1&ALTERCODE=A1&BRWID=5&USERNAME=user1.
                    SearchLotRequest = new RestRequest("SearchLot", Method.GET) { Resource = "SearchLot?CODE={CODE}&ALTERCODE={ALTERCODE}&BRWID={BRWID}&USERNAME={USERNAME}" };
                    SearchLotRequest.AddUrlSegment("CODE", CODE);
                    SearchLotRequest.AddUrlSegment("ALTERCODE", ALTERCODE);
                    SearchLotRequest.AddUrlSegment("BRWID", BRWID);
                    SearchLotRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchLotRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SearchLotRequest);

                    var result = (GetSearchLotResult)await System.Threading.Tasks.Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchLotResult)));

                    // Cleared before the XML is parsed, the same order as in SearchPackaging.
                    IsSearchLotBusy = false;

                    // The XML text becomes the DataSet's tables, with the schema inferred when
                    // none is embedded.
                    System.IO.StringReader reader = new System.IO.StringReader(result.SearchLotResult.ToString());
                    DataSet dsItems = new DataSet();
                    dsItems.ReadXml(reader);

                    return dsItems;


                }
                catch (System.Net.WebException ex)
                {
                    // Recognised statuses are printed and recorded; any other status just returns
                    // null.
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

                    IsSearchLotBusy = false;

                    return null;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    // Here the flag is cleared before the error is recorded; the two steps don't
                    // depend on each other, so their order has no effect.
                    IsSearchLotBusy = false;
                    SetError.NewError("SearchLot", ex?.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }

        }
        /// <summary>
        /// Sends the DataSet as JSON text together with Username and returns the service's string
        /// from CheckForOpenPackagingResult. Unlike the other string methods, failures return text
        /// rather than null: "0#" followed by the exception message, or "0#ERROR" when busy, so
        /// callers can look for the 0# prefix.
        /// </summary>
        public async Task<string> CheckForOpenPackaging(DataSet dataSet, string Username)
        {
            if (!IsCheckForOpenPackagingBusy)
            {
                IsCheckForOpenPackagingBusy = true;
                try
                {
                    // Serialised as in SaveWMSTypes: an object keyed by table name with arrays of
                    // rows, indented, then sent as a string field.
                    var data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    CheckForOpenPackagingRequest = new RestRequest("CheckForOpenPackaging", Method.POST);
                    CheckForOpenPackagingRequest.Resource = "CheckForOpenPackaging";
                    CheckForOpenPackagingRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    // The body has two fields, data holding the inner JSON text and Username, e.g.
                    // {"data":"{...}","Username":"user1"}.
                    CheckForOpenPackagingRequest.AddJsonBody(new { data, Username });
                    CheckForOpenPackagingRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(CheckForOpenPackagingRequest);

                    // The wrapper type name is used exactly as declared; its
                    // CheckForOpenPackagingResult member is what gets returned.
                    var result = await System.Threading.Tasks.Task.Factory.StartNew(() => JsonConvert.DeserializeObject<CheckForOpenPackagingRequesttResult>(response.Content));

                    IsCheckForOpenPackagingBusy = false;

                    return result.CheckForOpenPackagingResult;
                }
                catch (System.Net.WebException ex)
                {
                    // Each recognised status is printed and recorded; the return below happens for
                    // every WebException status, recognised or not.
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

                    IsCheckForOpenPackagingBusy = false;

                    // The exception message follows the 0# prefix; a message "Timeout" yields
                    // "0#Timeout".
                    return "0#" + ex.Message;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    SetError.NewError("CheckForOpenPackaging", ex?.ToString(), ex.Message);
                    IsCheckForOpenPackagingBusy = false;
                    // Any other failure, including an unparsable reply, also gives "0#" plus the
                    // exception message.
                    return "0#" + ex.Message;
                }

            }
            else
            {
                // The busy reply is the fixed text "0#ERROR", and the flag is left to the pending
                // call.
                return "0#ERROR";
            }
        }
        /// <summary>
        /// Sends the same data-and-Username body as CheckForOpenPackaging to OpenPackaging and
        /// returns the string in OpenPackagingResult, but returns null, not a 0# string, when busy
        /// or after a caught exception.
        /// </summary>
        public async Task<string> OpenPackaging(DataSet dataSet, string Username)
        {
            // Its flag is separate from CheckForOpenPackaging's, so the check and the open call do
            // not block each other.
            if (!IsOpenPackagingBusy)
            {
                IsOpenPackagingBusy = true;
                try
                {
                    var data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    OpenPackagingRequest = new RestRequest("OpenPackaging", Method.POST);
                    OpenPackagingRequest.Resource = "OpenPackaging";
                    OpenPackagingRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    // Same two body fields, data as the inner JSON text and Username, as in
                    // CheckForOpenPackaging.
                    OpenPackagingRequest.AddJsonBody(new { data, Username });
                    OpenPackagingRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(OpenPackagingRequest);

                    var result = await System.Threading.Tasks.Task.Factory.StartNew(() => JsonConvert.DeserializeObject<OpenPackagingRequesttResult>(response.Content));

                    IsOpenPackagingBusy = false;

                    return result.OpenPackagingResult;
                }
                catch (System.Net.WebException ex)
                {
                    // Recognised statuses are printed and recorded through SetError.NewError
                    // before returning null.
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

                    IsOpenPackagingBusy = false;

                    return null;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    // Records under the method name, then clears the flag and returns null.
                    SetError.NewError("OpenPackaging", ex?.ToString(), ex.Message);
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
        /// Fetches the package lines for one DOCID and returns the XML in GetWMSPackageLinesResult
        /// loaded into a DataSet, or null when busy or after a caught exception.
        /// </summary>
        public async Task<DataSet> GetWMSPackageLines(string DOCID)
        {
            if (!IsWMSPackageLinesBusy)
            {
                IsWMSPackageLinesBusy = true;
                try
                {
                    // DOCID fills the single placeholder: a DOCID of "D1" gives
                    // GetWMSPackageLines?DOCID=D1.
                    WMSPackageLinesRequest = new RestRequest("GetWMSPackageLines", Method.GET) { Resource = "GetWMSPackageLines?DOCID={DOCID}" };
                    WMSPackageLinesRequest.AddUrlSegment("DOCID", DOCID);
                    WMSPackageLinesRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(WMSPackageLinesRequest);

                    // Cast needed because the Type-taking DeserializeObject overload returns
                    // object.
                    var result = (WMSPackageLinesResult)await System.Threading.Tasks.Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(WMSPackageLinesResult)));

                    // Cleared before the XML step; a ReadXml failure then goes to the general
                    // catch, which clears it again.
                    IsWMSPackageLinesBusy = false;

                    // The reply member is read as XML into a fresh DataSet whose tables come from
                    // the XML elements, with the schema inferred when none is embedded.
                    System.IO.StringReader reader = new System.IO.StringReader(result.GetWMSPackageLinesResult.ToString());
                    DataSet dsWMSPackageLines = new DataSet();
                    dsWMSPackageLines.ReadXml(reader);

                    return dsWMSPackageLines;


                }
                catch (System.Net.WebException ex)
                {
                    // Each recognised status is printed and recorded before the null return; other
                    // statuses are not recorded.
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

                    IsWMSPackageLinesBusy = false;

                    return null;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsWMSPackageLinesBusy = false;

                    // Recorded under the method name after the flag is cleared; the order of these
                    // two steps has no effect.
                    SetError.NewError("GetWMSPackageLines", ex?.ToString(), ex.Message);

                    return null;
                }
            }
            else
            {
                // Busy returns null without sending the request.
                return null;
            }

        }
    }
}
