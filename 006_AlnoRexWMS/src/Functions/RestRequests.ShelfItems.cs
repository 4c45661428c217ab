/*
 * Wraps a set of warehouse server endpoints as async calls, each sent through a shared RestSharp
 * client: client for most calls, and OrganotikiClient for the device check and the image download.
 * Every method follows the same path. It tests and sets its own busy flag, builds a fresh
 * RestRequest into a class field, sends it, and deserializes the JSON reply into a wrapper type.
 * It then clears the flag and returns the wrapped value; the search calls first turn an XML string
 * into a DataSet. A call made while its flag is set returns null or 0 at once without touching the
 * network, and every caught exception ends the same way, so callers must read null or 0 as "no
 * result".
 */
using Newtonsoft.Json;
using System;
using RestSharp;
using System.Threading.Tasks;
using System.Data;
using System.IO;

namespace AlnoRexWMS.Functions
{
    using System.Net;
    using System.Runtime.Remoting.Contexts;

    public partial class RestRequests
        {
        /// <summary>
        /// Fetches data for WarID as a DataSet. The JSON reply's GetSetKitArragmentResult member
        /// holds XML text, and that text is read into a new DataSet. Returns null if an earlier
        /// call is still pending or if any step throws.
        /// </summary>
        public async Task<DataSet> GetSetKitArragment(string WarID)
        {
            // The flag is read and then set in two separate steps with no lock. A caller that
            // finds it set gets null, which is the same value a failed call returns.
            if (IsGetSetKitArragmentBusy == false)
            {
                // From here to the end of the try, every return path clears this flag again. A
                // path that left it true would make every later call return null without sending
                // anything.
                IsGetSetKitArragmentBusy = true;
                try
                {
                    // The request object is stored in a shared class field and rebuilt on each
                    // call. The busy flag is what keeps two calls from overwriting it at the same
                    // moment.
                    GetSetKitArragmentRequest = new RestRequest("GetSetKitArragment", Method.GET);
                    // Resource replaces the path given to the constructor. {WarID} is a
                    // placeholder that AddUrlSegment fills in, so the name in the template and the
                    // segment name must match exactly.
                    GetSetKitArragmentRequest.Resource = "GetSetKitArragment?WarID={WarID}";
                    GetSetKitArragmentRequest.AddUrlSegment("WarID", WarID);
                    // RestSharp timeouts are in milliseconds, so this allows 100 seconds. Every
                    // request in this class uses the same value.
                    GetSetKitArragmentRequest.Timeout = 100000;

                    // Only response.Content is used afterwards. The status code is not inspected,
                    // so an error page from the server goes on to deserialization like any other
                    // body.
                    var response = await client.ExecuteAsync(GetSetKitArragmentRequest);
                    // Deserialization runs on a thread-pool task and is awaited. If the body does
                    // not hold a matching object the result can be null; the next member access
                    // then throws into the general catch, which returns null.
                    var result = (GetSetKitArragmentRequestResult)
                    await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSetKitArragmentRequestResult)));
                    // The flag is cleared before the XML is parsed. If ReadXml then throws, the
                    // general catch clears it again and returns null, so the flag ends up false on
                    // both paths.
                    IsGetSetKitArragmentBusy = false;
                    // ToString() on the result member gives the XML text handed to the reader. If
                    // that member is null the call throws and the method returns null through the
                    // general catch.
                    StringReader reader = new StringReader(result.GetSetKitArragmentResult.ToString());
                    DataSet results = new DataSet();
                    // The DataSet has no schema, so ReadXml infers one from the XML itself. An
                    // element that repeats with child elements becomes a table whose columns are
                    // named after the children.
                    results.ReadXml(reader);
                    return results;
                }
                catch (WebException webEx)
                {
                    // Only these three statuses are written to the console and passed to
                    // SetError.NewError. Any other WebException status goes straight to the flag
                    // reset and the null return with no record.
                    if (webEx.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        // The first argument is a short label, followed by the full exception text
                        // and then the message. The other SetError calls in this class use the
                        // same argument order.
                        SetError.NewError("Connection canceled (timeout)", webEx?.ToString() ?? "", webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx?.ToString() ?? "",webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout",webEx?.ToString() ?? "", webEx.Message);
                    }
                    IsGetSetKitArragmentBusy = false;
                    // Null here means a network-level failure, but the caller receives the same
                    // null as for a busy call or a parse error.
                    return null;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    // The label passed here is the result member's name, GetSetKitArragmentResult,
                    // not the method's name. Entries from this path in SetError carry that text.
                    SetError.NewError("GetSetKitArragmentResult",  ex?.ToString() ?? "", ex.Message);
                    IsGetSetKitArragmentBusy = false;
                    return null;
                }
            }
            else
            {
                // Busy path: nothing is sent and the shared request field is left as the running
                // call set it.
                return null;
            }
        }


        /// <summary>
        /// Queries item history filtered by BRWID, USERNAME, ItemID and a date range, all passed as
        /// query values. The SearchHistoryItemResult XML comes back as a DataSet, or null when busy
        /// or on any error.
        /// </summary>
        public async Task<DataSet> SearchHistoryItem(string BRWID, string USERNAME, string ItemID, string DateFrom, string DateTo)
        {
            if (IsSearchHistoryItemBusy == false)
            {
                IsSearchHistoryItemBusy = true;
                try
                {
                    SearchHistoryItemRequest = new RestRequest("SearchHistoryItem", Method.GET);
                    // Each {name} in this template is filled by the AddUrlSegment call with the
                    // same name below. Adding a filter means adding both a placeholder here and a
                    // matching AddUrlSegment call.
                    SearchHistoryItemRequest.Resource = "SearchHistoryItem?BRWID={BRWID}&USERNAME={USERNAME}&ItemID={ItemID}&DateFrom={DateFrom}&DateTo={DateTo}";
                    SearchHistoryItemRequest.AddUrlSegment("BRWID", BRWID);
                    SearchHistoryItemRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchHistoryItemRequest.AddUrlSegment("ItemID", ItemID);
                    // DateFrom and DateTo are strings that this code passes on unchanged. The date
                    // format the server accepts is therefore set entirely by the caller.
                    SearchHistoryItemRequest.AddUrlSegment("DateFrom", DateFrom);
                    SearchHistoryItemRequest.AddUrlSegment("DateTo", DateTo);
                    SearchHistoryItemRequest.Timeout = 100000;

                    // The reply goes through the same shape as the other searches: JSON with one
                    // member holding XML.
                    var response = await client.ExecuteAsync(SearchHistoryItemRequest);
                    var result = (GetSearchHistoryItemsResult)
                    await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchHistoryItemsResult)));
                    // Cleared before parsing, as in GetSetKitArragment. A ReadXml failure is
                    // caught below and clears the flag again.
                    IsSearchHistoryItemBusy = false;
                    StringReader reader = new StringReader(result.SearchHistoryItemResult.ToString());
                    DataSet dsItems = new DataSet();
                    dsItems.ReadXml(reader);

                    return dsItems;
                }
                catch (WebException webEx)
                {
                    // Same three statuses are logged and reported. Other statuses only reset the
                    // flag and return null.
                    if (webEx.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx?.ToString() ?? "", webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx?.ToString() ?? "", webEx.Message);

                    }
                    else if (webEx.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx?.ToString() ?? "",webEx.Message);
                    }
                    IsSearchHistoryItemBusy = false;
                    return null;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    // On this path the flag is reset before SetError.NewError is called, and the
                    // label is the method name SearchHistoryItem.
                    IsSearchHistoryItemBusy = false;
                    SetError.NewError("SearchHistoryItem",ex?.ToString() ?? "", ex.Message);
                    return null;
                }

            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Posts a shelf-item removal for WStoID and returns the server's RemoveShelfItemResult
        /// string. It returns null when busy or on any error. None of its catch paths call
        /// SetError, so failures appear only on the console.
        /// </summary>
        public async Task<string> RemoveShelfItem(string WStoID)
        {
            if (IsRemoveItemShelfBusy == false)
            {
                IsRemoveItemShelfBusy = true;
                try
                {
                    RemoveItemShelfRequest = new RestRequest("PostRemoveShelfItem", Method.POST);
                    RemoveItemShelfRequest.Resource = "PostRemoveShelfItem";
                    RemoveItemShelfRequest.Timeout = 100000;
                    RemoveItemShelfRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The anonymous object is sent as {"WStoID": value}. The JSON key comes from
                    // the parameter's name, so renaming the parameter changes the field the server
                    // receives.
                    RemoveItemShelfRequest.AddJsonBody(new
                    {
                        WStoID
                    });

                    var response = await client.ExecuteTaskAsync(RemoveItemShelfRequest);
                    // The generic DeserializeObject<T> form needs no cast. A reply that yields
                    // null makes the member access on the return line throw, and that exception
                    // ends in the general catch.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostRemoveShelfItemResult>(response.Content));
                    IsRemoveItemShelfBusy = false;
                    return result.RemoveShelfItemResult;
                }
                catch (WebException webEx)
                {
                    // These branches only write to the console; the outcome is null for every
                    // status.
                    if (webEx.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (webEx.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (webEx.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsRemoveItemShelfBusy = false;
                    return null;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsRemoveItemShelfBusy = false;
                    return null;
                }

            }
            else
            {
                return null;
            }
        }



        /// <summary>
        /// Posts four decimal balance settings for StoID and returns the int from
        /// UpdateItemBalanceDetailsResult. The busy path and every failure return 0, so a caller
        /// cannot tell them apart from a server reply of 0.
        /// </summary>
        public async Task<int> UpdateItemBalanceDetails(string StoID, decimal MAXQTY, decimal RepLVL, decimal SafeBlnc, decimal DesiredBlnc)
        {
            if (IsUpdateItemBalanceDetailsBusy == false)
            {
                IsUpdateItemBalanceDetailsBusy = true;
                try
                {
                    UpdateItemBalanceDetailsRequest = new RestRequest("PostUpdateItemBalanceDetails", Method.POST);
                    UpdateItemBalanceDetailsRequest.Resource = "PostUpdateItemBalanceDetails";
                    UpdateItemBalanceDetailsRequest.Timeout = 100000;
                    UpdateItemBalanceDetailsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Field names in the body come from the parameter names as written. For
                    // example, the value passed as MAXQTY is sent under the key "MAXQTY", and
                    // RepLVL under "RepLVL".
                    UpdateItemBalanceDetailsRequest.AddJsonBody(new
                    {
                        StoID,
                        MAXQTY,
                        RepLVL,
                        SafeBlnc,
                        DesiredBlnc
                    });

                    var response = await client.ExecuteTaskAsync(UpdateItemBalanceDetailsRequest);
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostUpdateItemBalanceDetailsResult>(response.Content));
                    IsUpdateItemBalanceDetailsBusy = false;
                    // The int goes back to the caller unchanged; this code gives its values no
                    // meaning.
                    return result.UpdateItemBalanceDetailsResult;
                }
                catch (WebException webEx)
                {
                    if (webEx.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (webEx.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (webEx.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsUpdateItemBalanceDetailsBusy = false;
                    // Network failures of any status end here with 0, with only a console line as
                    // a trace.
                    return 0;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsUpdateItemBalanceDetailsBusy = false;
                    return 0;
                }

            }
            else
            {
                return 0;
            }
        }


        /// <summary>
        /// Posts dimensions, weight, volume, MinSintelestisOrofou, MaxSintelestisOrofou, NatureID
        /// and AllowOverQuantityInWMS for StoID in one body. It returns the int
        /// UpdateItemDimensionsDetailsResult, or 0 when busy or on failure. Volume is sent exactly
        /// as given; this code does not compute it from Width, Length and Height.
        /// </summary>
        public async Task<int> UpdateItemDimensionsDetails(string StoID, decimal Width, decimal Length, decimal Height, decimal Weight, decimal Volume, decimal MinSintelestisOrofou,
                                                                                                decimal MaxSintelestisOrofou, string NatureID, bool AllowOverQuantityInWMS)
        {
            if (IsUpdateItemDimensionsDetailsBusy == false)
            {
                IsUpdateItemDimensionsDetailsBusy = true;
                try
                {
                    UpdateItemDimensionsDetailsRequest = new RestRequest("PostUpdateItemDimensionsDetails", Method.POST);
                    UpdateItemDimensionsDetailsRequest.Resource = "PostUpdateItemDimensionsDetails";
                    UpdateItemDimensionsDetailsRequest.Timeout = 100000;
                    UpdateItemDimensionsDetailsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // All ten values go in one JSON object keyed by their parameter names. The
                    // bool is written as a JSON true or false, and the decimals as numbers.
                    UpdateItemDimensionsDetailsRequest.AddJsonBody(new { StoID, Width, Length, Height, Weight, Volume, MinSintelestisOrofou, MaxSintelestisOrofou, NatureID, AllowOverQuantityInWMS });

                    var response = await client.ExecuteTaskAsync(UpdateItemDimensionsDetailsRequest);
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostUpdateItemDimensionsDetailsResult>(response.Content));
                    IsUpdateItemDimensionsDetailsBusy = false;
                    // As with the balance update, a server reply of 0 looks the same to the caller
                    // as the failure and busy returns.
                    return result.UpdateItemDimensionsDetailsResult;
                }
                catch (WebException webEx)
                {
                    if (webEx.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (webEx.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (webEx.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsUpdateItemDimensionsDetailsBusy = false;
                    return 0;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsUpdateItemDimensionsDetailsBusy = false;
                    return 0;
                }

            }
            else
            {
                return 0;
            }
        }


        /// <summary>
        /// Posts mode, username and NotID to ActionNotification and returns the
        /// ActionNotificationResult string. It returns null when busy or on any error, and failures
        /// are reported to SetError as well as the console.
        /// </summary>
        public async Task<string> ActionNotification(int mode, string username, string NotID)
        {
            if (IsActionNotificationBusy == false)
            {
                IsActionNotificationBusy = true;
                try
                {
                    ActionNotificationRequest = new RestRequest("ActionNotification", Method.POST);
                    ActionNotificationRequest.Resource = "ActionNotification";
                    ActionNotificationRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // mode is an int, so it goes out as a JSON number. The two string values go
                    // out as JSON strings under the keys "username" and "NotID".
                    ActionNotificationRequest.AddJsonBody(new
                    {
                        mode,
                        username,
                        NotID
                    });
                    // Timeout is set after the body here. That works because the request is not
                    // sent until the next line, and any setting made before that call applies.
                    ActionNotificationRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(ActionNotificationRequest);
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<ActionNotificationRequestResult>(response.Content));
                    IsActionNotificationBusy = false;
                    // The string returned is whatever the server put in ActionNotificationResult;
                    // this code does not check it.
                    return result.ActionNotificationResult;
                }

                catch (WebException webEx)
                {
                    // Same three-status reporting as the search methods; any other status returns
                    // null with no record.
                    if (webEx.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx?.ToString() ?? "", webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server",  webEx?.ToString() ?? "",webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout",  webEx?.ToString() ?? "", webEx.Message);
                    }
                    IsActionNotificationBusy = false;
                    return null;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    // The general catch reports under the label ActionNotification before the flag
                    // is cleared.
                    SetError.NewError("ActionNotification",  ex?.ToString() ?? "", ex.Message);
                    IsActionNotificationBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Posts invoice ID to CheckForCancelWMSInvoice and returns the
        /// CheckForCancelWMSInvoiceResult string. It returns null when busy or on any error. Its
        /// busy flag and request field are named with a Post prefix, not after the method.
        /// </summary>
        public async Task<string> CheckForCancelWMSInvoice(string ID)
        {
            if (IsPostCheckCancelWMSInvoiceBusy == false)
            {
                IsPostCheckCancelWMSInvoiceBusy = true;
                try
                {
                    PostCheckCancelWMSInvoiceRequest = new RestRequest("CheckForCancelWMSInvoice", Method.POST);
                    PostCheckCancelWMSInvoiceRequest.Resource = "CheckForCancelWMSInvoice";
                    PostCheckCancelWMSInvoiceRequest.Timeout = 100000;
                    PostCheckCancelWMSInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The body is {"ID": value}; the key comes from the parameter name.
                    PostCheckCancelWMSInvoiceRequest.AddJsonBody(new
                    {
                        ID
                    });

                    var response = await client.ExecuteTaskAsync(PostCheckCancelWMSInvoiceRequest);
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetCheckCancelPostWMSInvoiceResult>(response.Content));
                    IsPostCheckCancelWMSInvoiceBusy = false;
                    // The answer is returned as text; reading its meaning is left to the caller.
                    return result.CheckForCancelWMSInvoiceResult;
                }
                catch (WebException webEx)
                {
                    // Console only; no SetError entry is made for this call's failures.
                    if (webEx.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (webEx.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (webEx.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsPostCheckCancelWMSInvoiceBusy = false;
                    return null;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsPostCheckCancelWMSInvoiceBusy = false;
                    return null;
                }

            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Posts invoice ID together with UserName to CancelWMSInvoice and returns the int
        /// CancelWMSInvoiceResult. It returns 0 when busy or on any failure.
        /// </summary>
        public async Task<int> CancelWMSInvoice(string ID, string UserName)
        {
            if (IsCancelWMSInvoiceBusy == false)
            {
                IsCancelWMSInvoiceBusy = true;
                try
                {
                    CancelWMSInvoiceRequest = new RestRequest("CancelWMSInvoice", Method.POST);
                    CancelWMSInvoiceRequest.Resource = "CancelWMSInvoice";
                    CancelWMSInvoiceRequest.Timeout = 100000;
                    CancelWMSInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Two keys, "ID" and "UserName", taken from the parameter names.
                    CancelWMSInvoiceRequest.AddJsonBody(new
                    {
                        ID,
                        UserName
                    });

                    var response = await client.ExecuteTaskAsync(CancelWMSInvoiceRequest);
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetCancelWMSInvoiceResult>(response.Content));
                    IsCancelWMSInvoiceBusy = false;
                    // This int is the only outcome the caller gets; 0 also stands for busy or
                    // failed.
                    return result.CancelWMSInvoiceResult;
                }
                catch (WebException webEx)
                {
                    if (webEx.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (webEx.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (webEx.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsCancelWMSInvoiceBusy = false;
                    return 0;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsCancelWMSInvoiceBusy = false;
                    return 0;
                }

            }
            else
            {
                return 0;
            }
        }


        /// <summary>
        /// Sends a whole DataSet to SaveWMSTypes and returns the int SaveWMSTypesResult, or 0 when
        /// busy or on error. The DataSet is first serialized to indented JSON text, and that text
        /// becomes the value of a single "data" field. The body is therefore a JSON object whose
        /// only property is a string holding another JSON document.
        /// </summary>
        public async Task<int> SaveWMSTypes(DataSet dataSet)
        {
            if (IsSaveWMSTypesBusy == false)
                {
                IsSaveWMSTypesBusy = true;
                try
                {
                    // Json.NET writes a DataSet as an object keyed by table name, with each table
                    // an array of row objects. Because this runs inside the try, a DataSet that
                    // cannot be serialized ends in the general catch and returns 0.
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);
                    SaveWMSTypesRequest = new RestRequest("SaveWMSTypes", Method.POST);
                    SaveWMSTypesRequest.Resource = "SaveWMSTypes";

                    SaveWMSTypesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The wrapper object puts the JSON text in a string field, so its quotes and
                    // line breaks are escaped inside the outer body.
                    SaveWMSTypesRequest.AddJsonBody(new
                    {
                        data
                    });
                    SaveWMSTypesRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SaveWMSTypesRequest);
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveWMSTypesRequestResult>(response.Content));
                    IsSaveWMSTypesBusy = false;
                    // The int from the server is returned unchanged.
                    return result.SaveWMSTypesResult;
                }
                catch (WebException webEx)
                {
                    // The three logged statuses go to SetError as in the search methods.
                    if (webEx.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx?.ToString() ?? "", webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx?.ToString() ?? "", webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx?.ToString() ?? "", webEx.Message);
                    }
                    IsSaveWMSTypesBusy = false;
                    return 0;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    // The label here is SaveWMSTypesSync, which differs from the method name.
                    // Entries for this call are found under that text.
                    SetError.NewError("SaveWMSTypesSync",  ex?.ToString() ?? "", ex.Message);
                    IsSaveWMSTypesBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }


        /// <summary>
        /// Posts Version and macAddress to the CheckforUpdates endpoint and returns the
        /// CheckforUpdatesResult string. It returns null when busy or on any error. The method name
        /// differs from the endpoint name, so look up CheckforUpdates when tracing the server side.
        /// </summary>
        public async Task<string> CheckDevice(string macAddress, string Version)
        {
            if (IsCheckDeviceBusy == false)
            {
                IsCheckDeviceBusy = true;
                try
                {
                    CheckDeviceRequest = new RestRequest("CheckforUpdates", Method.POST);
                    CheckDeviceRequest.Resource = "CheckforUpdates";
                    CheckDeviceRequest.Timeout = 100000;
                    CheckDeviceRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The body keys are "Version" and "macAddress", spelled and cased exactly like
                    // the parameters.
                    CheckDeviceRequest.AddJsonBody(new
                    {
                        Version,
                        macAddress
                    });

                    // This call goes through OrganotikiClient, not client, so it uses that client's
                    // base URL and settings.
                    var response = await OrganotikiClient.ExecuteTaskAsync(CheckDeviceRequest);
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetCheckforUpdatesResult>(response.Content));
                    IsCheckDeviceBusy = false;
                    // The string goes back unchanged; how it is read is up to the caller.
                    return result.CheckforUpdatesResult;
                }
                catch (WebException webEx)
                {
                    if (webEx.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (webEx.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (webEx.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsCheckDeviceBusy = false;
                    return null;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsCheckDeviceBusy = false;
                    return null;
                }

            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Downloads raw bytes from ItemImage through OrganotikiClient. It returns null when busy
        /// or on any exception. DownloadData is a synchronous call with no await, so the download
        /// runs on the calling thread before the returned task completes.
        /// </summary>
        public async Task<byte[]> GetImage()
        {
            if (IsGetImageBusy == false)
            {
                IsGetImageBusy = true;
                try
                {
                    // The path "ItemImage" carries no item key, so which image comes back is
                    // decided entirely by the server side of OrganotikiClient.
                    GetImageRequest = new RestRequest("ItemImage", Method.GET);
                    GetImageRequest.Resource = "ItemImage";
                    // The 100-second limit applies to the whole download as well.
                    GetImageRequest.Timeout = 100000;
                    GetImageRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // This is the raw response body as bytes, with no JSON step. It uses
                    // OrganotikiClient, like CheckDevice.
                    var response =  OrganotikiClient.DownloadData(GetImageRequest);

                    // The flag is cleared only after DownloadData returns; until then, every other
                    // GetImage call returns null.
                    IsGetImageBusy = false;
                    // The bytes are handed back as received. This code checks neither their length
                    // nor their format.
                    return response;
                }
                catch (WebException webEx)
                {
                    // Console only, as in CheckDevice; no SetError entries for image failures.
                    if (webEx.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (webEx.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (webEx.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsGetImageBusy = false;
                    return null;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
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
        /// Sends BRWID and USERNAME as query values to SearchPackaging and returns the
        /// SearchPackagingResult XML as a DataSet. It returns null when busy or on any error.
        /// </summary>
        public async Task<DataSet> SearchPackaging(string BRWID, string USERNAME)
        {
            if (IsSearchPackagingBusy == false)
            {
                IsSearchPackagingBusy = true;
                try
                {
                    SearchPackagingRequest = new RestRequest("SearchPackaging", Method.GET);
                    // Two placeholders, each filled by the AddUrlSegment call with the same name.
                    SearchPackagingRequest.Resource = "SearchPackaging?BRWID={BRWID}&USERNAME={USERNAME}";
                    SearchPackagingRequest.AddUrlSegment("BRWID", BRWID);
                    SearchPackagingRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchPackagingRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SearchPackagingRequest);
                    // Non-generic deserialization with a cast, the same pattern as the other
                    // DataSet searches. A null result throws on the ToString call and ends in the
                    // general catch.
                    var result = (GetSearchPackagingResult)
                    await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchPackagingResult)));
                    IsSearchPackagingBusy = false;
                    StringReader reader = new StringReader(result.SearchPackagingResult.ToString());
                    DataSet reqSearchResults = new DataSet();
                    // The table layout is inferred from the XML, so the columns the caller sees
                    // depend on what the server sends.
                    reqSearchResults.ReadXml(reader);

                    return reqSearchResults;

                }
                catch (WebException webEx)
                {
                    if (webEx.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx?.ToString() ?? "", webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx?.ToString() ?? "",webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx?.ToString() ?? "",webEx.Message);
                    }
                    IsSearchPackagingBusy = false;
                    return null;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    // Reported under the label SearchPackaging before the flag is cleared.
                    SetError.NewError("SearchPackaging", ex?.ToString() ?? "", ex.Message);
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
        /// Sends CODE, ALTERCODE, BRWID and USERNAME as query values to SearchLot and returns the
        /// SearchLotResult XML as a DataSet. It returns null when busy or on any error.
        /// </summary>
        public async Task<DataSet> SearchLot(string CODE, string ALTERCODE, string BRWID, string USERNAME)
        {
            if (IsSearchLotBusy == false)
            {
                IsSearchLotBusy = true;
                try
                {
                    SearchLotRequest = new RestRequest("SearchLot", Method.GET);
                    // Four placeholders, each matched by name to an AddUrlSegment call below.
                    SearchLotRequest.Resource = "SearchLot?CODE={CODE}&ALTERCODE={ALTERCODE}&BRWID={BRWID}&USERNAME={USERNAME}";
                    SearchLotRequest.AddUrlSegment("CODE", CODE);
                    SearchLotRequest.AddUrlSegment("ALTERCODE", ALTERCODE);
                    SearchLotRequest.AddUrlSegment("BRWID", BRWID);
                    SearchLotRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchLotRequest.Timeout = 100000;
                    // Same send, deserialize and parse sequence as SearchPackaging.
                    var response = await client.ExecuteAsync(SearchLotRequest);
                    var result = (GetSearchLotResult)
                    await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchLotResult)));
                    IsSearchLotBusy = false;
                    // ToString() on the result member gives the XML text. If that member is null
                    // this throws and the method returns null through the general catch.
                    StringReader reader = new StringReader(result.SearchLotResult.ToString());
                    DataSet dsItems = new DataSet();
                    dsItems.ReadXml(reader);
                    return dsItems;
                }
                catch (WebException webEx)
                {
                    if (webEx.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx?.ToString() ?? "", webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server",webEx?.ToString() ?? "", webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx?.ToString() ?? "",webEx.Message);
                    }
                    // Every WebException status resets the flag, whether or not it was one of the
                    // three reported above.
                    IsSearchLotBusy = false;
                    return null;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsSearchLotBusy = false;
                    // Here SetError.NewError runs after the flag is already cleared, under the
                    // label SearchLot.
                    SetError.NewError("SearchLot", ex?.ToString() ?? "",ex.Message);
                    return null;
                }
            }
            else
            {
                // Busy path: null at once, with nothing sent and nothing logged.
                return null;
            }
        }


    }
}
