/*
 * Sends warehouse data to a REST service and reads back results, with one async method per
 * endpoint, all sharing the class's client field. Each method has its own busy flag: if a call of
 * the same kind is still running it returns a fixed value at once; otherwise it sets the flag,
 * builds a new RestRequest kept in a field, awaits the response, deserializes the JSON reply off
 * the caller's thread and returns one property of it. The save methods turn a DataSet into
 * indented JSON text and send that text as a string field, so the body is JSON inside JSON. The
 * two lookup methods build a DataSet from an XML string inside the reply. Every path that ran a
 * request clears the flag before returning, and failures come back as a value rather than as an
 * exception.
 */
using System;
using System.Threading.Tasks;
using System.Net;
using System.IO;
using RestSharp;
using Newtonsoft.Json;
using System.Windows.Controls;
using RestSharp.Deserializers;
using System.Data;

using Newtonsoft.Json.Linq;
using System.Windows.Controls.Primitives;
using System.Threading;
using System.Xml;
using System.Windows;
using System.Windows.Threading;


namespace AlnoRexWMS.Functions
{
    public partial class RestRequests
    {
        /// <summary>
        /// Posts a DataSet to SaveReplacementPlan and returns the server's string result. Failures
        /// return "2#" followed by the exception message. A call made while another is still
        /// running gets "2#Busy" and sends no request.
        /// </summary>
        public async Task<string> SaveReplacementPlan(DataSet dataSet)
        {
            // The flag is a plain field that is read and then set. A second call made while the
            // first is still awaiting the network sees true and returns the busy value straight
            // away.
            if (!IsSaveReplacementPlanBusy)
            {
                IsSaveReplacementPlanBusy = true;
                try
                {
                    // Newtonsoft writes a DataSet as one JSON object keyed by table name, each key
                    // holding an array of row objects, e.g. {"Table1":[{"ID":1}]}. The whole text,
                    // line breaks included, then becomes a single string value.
                    string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);
                    int dataLength = data.Length;
                    // The constructor already sets the resource, and the next line assigns the
                    // same name again, so changing the endpoint means editing both.
                    SaveReplacementPlanRequest = new RestRequest("SaveReplacementPlan", Method.POST);
                    SaveReplacementPlanRequest.Resource = "SaveReplacementPlan";
                    SaveReplacementPlanRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Wrapping the text in an anonymous object gives a body like {"data":"{\n
                    // \"Table1\": ...}"}. The DataSet JSON is escaped inside a string, so the
                    // server has to parse it a second time.
                    SaveReplacementPlanRequest.AddJsonBody(new
                    {
                        data = data
                    });
                    // RestSharp takes this timeout in milliseconds, so 100000 allows 100 seconds
                    // before the request gives up.
                    SaveReplacementPlanRequest.Timeout = 100000;

                    // The shared client supplies the base address and other settings. The request
                    // object is stored in a field and replaced on every call.
                    IRestResponse SaveReplacementPlanResponse = await client.ExecuteAsync(SaveReplacementPlanRequest);

                    var response = SaveReplacementPlanResponse;

                    // Parsing runs in a task started on the current scheduler (the thread pool by
                    // default), so a large reply doesn't hold the awaiting thread. Content that
                    // isn't valid JSON throws here. A reply that parses to null makes the property
                    // read below throw. Both cases land in the general catch.
                    SaveReplacementPlanRequestResult SaveReplacementPlanResult = await Task.Factory.StartNew(() =>
                                          JsonConvert.DeserializeObject<SaveReplacementPlanRequestResult>(response.Content));

                    // The flag must be cleared before returning, and each catch does the same. A
                    // flag left true would make every later call return the busy value without
                    // sending anything.
                    IsSaveReplacementPlanBusy = false;
                    return SaveReplacementPlanResult.SaveReplacementPlanResult;
                }
                catch (System.Net.WebException ex)
                {
                    // Only these three statuses are reported through SetError. Any other
                    // WebExceptionStatus skips the logging and goes straight to clearing the flag
                    // and returning.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        System.Console.WriteLine("Connection canceled (timeout)");
                        // SetError receives a fixed title together with both the full exception
                        // text and the short message.
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        System.Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        System.Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                    }
                    IsSaveReplacementPlanBusy = false;
                    // The caller gets the failure as text, e.g. a message "Unable to connect"
                    // comes back as "2#Unable to connect".
                    return "2#" + ex.Message;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString() ?? "");
                    // Any other failure, such as bad JSON or a null result, is recorded under the
                    // label "SaveReplacementPlanSync".
                    SetError.NewError("SaveReplacementPlanSync", ex?.ToString() ?? "", ex.Message);
                    IsSaveReplacementPlanBusy = false;
                    return "2#" + ex.Message;
                }
            }
            else
            {
                // Returned without touching the flag or sending anything, so the call already
                // running still owns the flag and clears it when it ends.
                return "2#Busy";
            }
        }


        /// <summary>
        /// Asks DeleteReplacementPlan to remove the plan with the given ID on behalf of UserName,
        /// and returns the integer the server sends back. Local failures and busy refusals also
        /// return 0, so 0 covers both a server answer of zero and any local problem.
        /// </summary>
        public async Task<int> DeleteReplacementPlan(string ID, string UserName)
        {
            if (!IsDeleteReplacementPlanBusy)
            {
                IsDeleteReplacementPlanBusy = true;
                try
                {
                    DeleteReplacementPlanRequest = new RestRequest("DeleteReplacementPlan", Method.POST);
                    DeleteReplacementPlanRequest.Resource = "DeleteReplacementPlan";
                    // The timeout is set before the body here, unlike the save methods; RestSharp
                    // reads all request settings only when the request executes, so the order has
                    // no effect.
                    DeleteReplacementPlanRequest.Timeout = 100000;
                    DeleteReplacementPlanRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    // Both values go out as top-level JSON properties, e.g.
                    // {"ID":"15","UserName":"u1"}. They are sent as given, with no check for empty
                    // strings.
                    DeleteReplacementPlanRequest.AddJsonBody(new
                    {
                        ID = ID,
                        UserName = UserName
                    });

                    // ExecuteTaskAsync is used here where the save methods use ExecuteAsync. Both
                    // give an awaited IRestResponse whose Content is parsed next.
                    IRestResponse DeleteReplacementPlanResponse = await client.ExecuteTaskAsync(DeleteReplacementPlanRequest);
                    var response = DeleteReplacementPlanResponse;
                    // A reply that isn't the expected JSON throws here or on the property read
                    // below. Either way the general catch returns 0.
                    GetDeleteReplacementPlanResult DeleteReplacementPlanResult = await Task.Factory.StartNew(() =>
                                           JsonConvert.DeserializeObject<GetDeleteReplacementPlanResult>(response.Content));
                    IsDeleteReplacementPlanBusy = false;
                    return DeleteReplacementPlanResult.DeleteReplacementPlanResult;
                }
                catch (System.Net.WebException ex)
                {
                    // Unlike the save methods, this catch only writes to the console. Nothing
                    // reaches SetError, so a network failure of a delete leaves no entry in the
                    // error log.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        System.Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        System.Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        System.Console.WriteLine("Timeout");

                    IsDeleteReplacementPlanBusy = false;
                    // The flag is reset before returning so later deletes are not refused.
                    return 0;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString() ?? "");
                    IsDeleteReplacementPlanBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Follows the same flow as SaveReplacementPlan against SaveReplacementCustomVar, but the
        /// result is an integer. Every failure or busy refusal returns 0 instead of a prefixed
        /// message.
        /// </summary>
        public async Task<int> SaveReplacementCustomVar(DataSet dataSet)
        {
            if (!IsSaveReplacementCustomVarBusy)
            {
                IsSaveReplacementCustomVarBusy = true;
                try
                {
                    // The DataSet again becomes indented JSON text sent in the string property
                    // data. An empty DataSet still sends a body, {"data":"{}"}.
                    string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveReplacementCustomVarRequest = new RestRequest("SaveReplacementCustomVar", Method.POST);
                    SaveReplacementCustomVarRequest.Resource = "SaveReplacementCustomVar";
                    SaveReplacementCustomVarRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveReplacementCustomVarRequest.AddJsonBody(new
                    {
                        data = data
                    });
                    SaveReplacementCustomVarRequest.Timeout = 100000;

                    IRestResponse SaveReplacementCustomVarResponse = await client.ExecuteAsync(SaveReplacementCustomVarRequest);

                    var response = SaveReplacementCustomVarResponse;

                    // A reply without the SaveReplacementCustomVarResult property still
                    // deserializes without error, and the method then returns whatever value the
                    // result class holds by default.
                    SaveReplacementCustomVarRequestResult SaveReplacementCustomVarResult = await Task.Factory.StartNew(() =>
                                          JsonConvert.DeserializeObject<SaveReplacementCustomVarRequestResult>(response.Content));

                    IsSaveReplacementCustomVarBusy = false;
                    return SaveReplacementCustomVarResult.SaveReplacementCustomVarResult;
                }
                catch (System.Net.WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        System.Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        System.Console.WriteLine("Can't connect to Server");
                        SetError.NewError("Can't connect to Server", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        System.Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                    }
                    IsSaveReplacementCustomVarBusy = false;
                    // 0 is returned for every network status, including ones that were not logged
                    // above.
                    return 0;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString() ?? "");
                    // Non-network failures are recorded under the label
                    // "SaveReplacementCustomVarSync".
                    SetError.NewError("SaveReplacementCustomVarSync", ex?.ToString() ?? "", ex.Message);
                    IsSaveReplacementCustomVarBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }


        /// <summary>
        /// Posts a new code and description for the item identified by StoID and returns the
        /// server's integer. Failures and busy calls return 0 and, as with the delete, are only
        /// written to the console.
        /// </summary>
        public async Task<int> UpdateItemCodeAndDescr(string StoID, string Code, string Descr)
        {
            if (!IsUpdateItemCodeAndDescrBusy)
            {
                IsUpdateItemCodeAndDescrBusy = true;
                try
                {
                    // The request goes to PostUpdateItemCodeAndDescr, a path that differs from the
                    // method name.
                    UpdateItemCodeAndDescrRequest = new RestRequest("PostUpdateItemCodeAndDescr", Method.POST);
                    UpdateItemCodeAndDescrRequest.Resource = "PostUpdateItemCodeAndDescr";
                    UpdateItemCodeAndDescrRequest.Timeout = 100000;
                    UpdateItemCodeAndDescrRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Sent as three flat string properties, e.g.
                    // {"StoID":"42","Code":"A-1","Descr":"Box"}. No trimming or validation happens
                    // on this side.
                    UpdateItemCodeAndDescrRequest.AddJsonBody(new
                    {
                        StoID = StoID,
                        Code = Code,
                        Descr = Descr

                    });

                    IRestResponse PostUpdateResponse = await client.ExecuteTaskAsync(UpdateItemCodeAndDescrRequest);
                    var response = PostUpdateResponse;

                    GetPostUpdateItemCodeResult PostUpdateResult = await Task.Factory.StartNew(() =>
                                          JsonConvert.DeserializeObject<GetPostUpdateItemCodeResult>(response.Content));
                    IsUpdateItemCodeAndDescrBusy = false;
                    // The value is read from the reply's UpdateItemCodeAndDescrResult property,
                    // which follows the service's naming rather than the request path.
                    return PostUpdateResult.UpdateItemCodeAndDescrResult;
                }
                catch (System.Net.WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        System.Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        System.Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        System.Console.WriteLine("Timeout");

                    // Only the console saw the error, so the caller's sole signal of failure is
                    // the 0 returned next.
                    IsUpdateItemCodeAndDescrBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString() ?? "");
                    IsUpdateItemCodeAndDescrBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }


        /// <summary>
        /// Sends inventory lines with their inventory ID to InsertInventoryToERP and returns the
        /// integer the server answers. Failures and busy calls return 0 and are only written to the
        /// console.
        /// </summary>
        public async Task<int> InsertInventoryToERP(DataSet Lines, string InvID)
        {
            if (!IsInsertInventoryToERPBusy)
            {
                IsInsertInventoryToERPBusy = true;
                try
                {
                    // Only the lines are serialized. InvID goes beside them as a plain string,
                    // giving a body like {"Lines":"{...}","InvID":"7"}, with the lines JSON
                    // escaped inside a string.
                    string lines = JsonConvert.SerializeObject(Lines, Newtonsoft.Json.Formatting.Indented);
                    InsertInventoryToERPRequest = new RestRequest("InsertInventoryToERP", Method.POST);
                    InsertInventoryToERPRequest.Resource = "InsertInventoryToERP";
                    // Same 100-second limit as the other calls, which matters here because a large
                    // DataSet makes a large body.
                    InsertInventoryToERPRequest.Timeout = 100000;
                    InsertInventoryToERPRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    InsertInventoryToERPRequest.AddJsonBody(new
                    {
                        Lines = lines,
                        InvID = InvID

                    });

                    IRestResponse InsertInventoryToERPResponse = await client.ExecuteTaskAsync(InsertInventoryToERPRequest);
                    var response = InsertInventoryToERPResponse;

                    GetInsertInventoryToERPResult InsertInventoryToERPResult = await Task.Factory.StartNew(() =>
                                          JsonConvert.DeserializeObject<GetInsertInventoryToERPResult>(response.Content));
                    IsInsertInventoryToERPBusy = false;
                    // The integer comes from InsertInventoryToERPResult in the reply.
                    return InsertInventoryToERPResult.InsertInventoryToERPResult;
                }
                catch (System.Net.WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        System.Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        System.Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        System.Console.WriteLine("Timeout");

                    IsInsertInventoryToERPBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString() ?? "");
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
        /// Sends one string of types to ClearMbSyncErrorTypes and returns the server's integer. The
        /// string is passed through untouched, so any separator format is left to the server.
        /// Failures and busy calls return 0.
        /// </summary>
        public async Task<int> ClearMbSyncErrorTypes(string Types)
        {
            if (!IsClearMbSyncErrorTypesBusy)
            {
                IsClearMbSyncErrorTypesBusy = true;
                try
                {
                    ClearMbSyncErrorTypesRequest = new RestRequest("ClearMbSyncErrorTypes", Method.POST);
                    ClearMbSyncErrorTypesRequest.Resource = "ClearMbSyncErrorTypes";
                    ClearMbSyncErrorTypesRequest.Timeout = 100000;
                    ClearMbSyncErrorTypesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The single argument becomes the only property of the body, e.g.
                    // {"Types":"..."}.
                    ClearMbSyncErrorTypesRequest.AddJsonBody(new
                    {
                        Types = Types
                    });

                    IRestResponse ClearMbSyncErrorTypesResponse = await client.ExecuteTaskAsync(ClearMbSyncErrorTypesRequest);
                    var response = ClearMbSyncErrorTypesResponse;

                    GetClearMbSyncErrorTypesResult ClearMbSyncErrorTypesResult = await Task.Factory.StartNew(() =>
                                          JsonConvert.DeserializeObject<GetClearMbSyncErrorTypesResult>(response.Content));
                    IsClearMbSyncErrorTypesBusy = false;
                    // A reply missing this property gives the result class's default value, not an
                    // exception.
                    return ClearMbSyncErrorTypesResult.ClearMbSyncErrorTypesResult;
                }
                catch (System.Net.WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        System.Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        System.Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        System.Console.WriteLine("Timeout");

                    IsClearMbSyncErrorTypesBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString() ?? "");
                    IsClearMbSyncErrorTypesBusy = false;
                    return 0;
                }
            }
            else
            {
                // The busy answer is the same 0 as a failure, so callers can't retry selectively
                // on it.
                return 0;
            }
        }


        /// <summary>
        /// Same flow as SaveReplacementCustomVar for the SaveBO2WMSExtra endpoint. Its busy flag is
        /// named IsBO2WMSExtraBusy, without the Save prefix the other flags carry.
        /// </summary>
        public async Task<int> SaveBO2WMSExtra(DataSet dataSet)
        {
            if (!IsBO2WMSExtraBusy)
            {
                IsBO2WMSExtraBusy = true;
                try
                {
                    // Serialized the same way as the other save methods, so the server receives
                    // DataSet JSON escaped inside the data string.
                    string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveBO2WMSExtraRequest = new RestRequest("SaveBO2WMSExtra", Method.POST);
                    SaveBO2WMSExtraRequest.Resource = "SaveBO2WMSExtra";
                    SaveBO2WMSExtraRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveBO2WMSExtraRequest.AddJsonBody(new
                    {
                        data = data
                    });
                    SaveBO2WMSExtraRequest.Timeout = 100000;

                    IRestResponse SaveBO2WMSExtraResponse = await client.ExecuteAsync(SaveBO2WMSExtraRequest);

                    var response = SaveBO2WMSExtraResponse;

                    SaveBO2WMSExtraRequestResult SaveBO2WMSExtraResult = await Task.Factory.StartNew(() =>
                                          JsonConvert.DeserializeObject<SaveBO2WMSExtraRequestResult>(response.Content));

                    IsBO2WMSExtraBusy = false;
                    // The integer is taken from SaveBO2WMSExtraResult in the reply.
                    return SaveBO2WMSExtraResult.SaveBO2WMSExtraResult;
                }
                catch (System.Net.WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        System.Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        System.Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        System.Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                    }
                    IsBO2WMSExtraBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString() ?? "");
                    // Non-network failures are recorded under the label "SaveBO2WMSExtraSync".
                    SetError.NewError("SaveBO2WMSExtraSync", ex?.ToString() ?? "", ex.Message);
                    IsBO2WMSExtraBusy = false;
                    return 0;
                }
            }
            else
            {
                // No request is sent while a previous call holds the flag.
                return 0;
            }
        }


        /// <summary>
        /// Same flow for SaveDevices: the DataSet goes up as embedded JSON text, and the integer in
        /// SaveDevicesResult comes back, with 0 for failures and busy calls.
        /// </summary>
        public async Task<int> SaveDevices(DataSet dataSet)
        {
            if (!IsSaveDevicesBusy)
            {
                IsSaveDevicesBusy = true;
                try
                {
                    string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveDevicesRequest = new RestRequest("SaveDevices", Method.POST);
                    SaveDevicesRequest.Resource = "SaveDevices";
                    SaveDevicesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveDevicesRequest.AddJsonBody(new
                    {
                        data = data
                    });
                    SaveDevicesRequest.Timeout = 100000;

                    IRestResponse SaveDevicesResponse = await client.ExecuteAsync(SaveDevicesRequest);

                    var response = SaveDevicesResponse;

                    // On the thread-pool task, as in the other methods. A malformed reply throws
                    // here and returns 0 through the general catch.
                    SaveDevicesRequestResult SaveDevicesResult = await Task.Factory.StartNew(() =>
                                          JsonConvert.DeserializeObject<SaveDevicesRequestResult>(response.Content));

                    IsSaveDevicesBusy = false;
                    return SaveDevicesResult.SaveDevicesResult;
                }
                catch (System.Net.WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        System.Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        System.Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        System.Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                    }
                    IsSaveDevicesBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString() ?? "");
                    // Non-network errors are recorded under the label "SaveTablesSync".
                    // SaveBarcodePatterns uses the same label, so only the exception text in the
                    // entry tells the two apart.
                    SetError.NewError("SaveTablesSync", ex?.ToString() ?? "", ex.Message);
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
        /// Same flow for SaveBarcodePatterns, returning the integer in SaveBarcodePatternsResult,
        /// or 0 on failure or when a previous call is still running.
        /// </summary>
        public async Task<int> SaveBarcodePatterns(DataSet dataSet)
        {
            if (!IsSaveBarcodePatternsBusy)
            {
                IsSaveBarcodePatternsBusy = true;
                try
                {
                    string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveBarcodePatternsRequest = new RestRequest("SaveBarcodePatterns", Method.POST);
                    SaveBarcodePatternsRequest.Resource = "SaveBarcodePatterns";
                    SaveBarcodePatternsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveBarcodePatternsRequest.AddJsonBody(new
                    {
                        data = data
                    });
                    SaveBarcodePatternsRequest.Timeout = 100000;

                    IRestResponse SaveBarcodePatternsResponse = await client.ExecuteAsync(SaveBarcodePatternsRequest);

                    var response = SaveBarcodePatternsResponse;

                    SaveBarcodePatternsRequestResult SaveBarcodePatternsResult = await Task.Factory.StartNew(() =>
                                          JsonConvert.DeserializeObject<SaveBarcodePatternsRequestResult>(response.Content));

                    IsSaveBarcodePatternsBusy = false;
                    // The returned value is whatever the server placed in
                    // SaveBarcodePatternsResult.
                    return SaveBarcodePatternsResult.SaveBarcodePatternsResult;
                }
                catch (System.Net.WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        System.Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        System.Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        System.Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                    }
                    IsSaveBarcodePatternsBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString() ?? "");
                    // This label matches the general catch of SaveDevices.
                    SetError.NewError("SaveTablesSync", ex?.ToString() ?? "", ex.Message);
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
        /// Looks up serial numbers by code, alternate code, BRWID and user name with a GET, and
        /// returns the rows as a DataSet parsed from XML that the server wraps in its JSON reply.
        /// Null means a failure or that a search was already running, so callers must check for it
        /// before using the result.
        /// </summary>
        public async Task<DataSet> SearchSerialNumbers(string CODE, string ALTERCODE, string BRWID, string USERNAME)
        {
            if (!IsSearchSerialNumbersBusy)
            {
                IsSearchSerialNumbersBusy = true;
                try
                {
                    // The resource given here is overwritten on the next line by a template whose
                    // braces AddUrlSegment fills. For example, CODE "A1" gives
                    // SearchSerialNumbers?CODE=A1&ALTERCODE=... .
                    SearchSerialNumbersRequest = new RestRequest("SearchSerialNumbers", Method.GET);
                    // Each {NAME} in this template is replaced by the AddUrlSegment call with the
                    // same name below, so adding a query parameter means adding both.
                    SearchSerialNumbersRequest.Resource = "SearchSerialNumbers?CODE={CODE}&ALTERCODE={ALTERCODE}&BRWID={BRWID}&USERNAME={USERNAME}";
                    SearchSerialNumbersRequest.AddUrlSegment("CODE", CODE);
                    SearchSerialNumbersRequest.AddUrlSegment("ALTERCODE", ALTERCODE);
                    SearchSerialNumbersRequest.AddUrlSegment("BRWID", BRWID);
                    SearchSerialNumbersRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchSerialNumbersRequest.Timeout = 100000;

                    IRestResponse SearchSerialNumbersResponse = await client.ExecuteAsync(SearchSerialNumbersRequest);

                    var response = SearchSerialNumbersResponse;

                    // The non-generic DeserializeObject returns object, hence the cast. A null
                    // result makes the property read below throw into the general catch.
                    GetSearchSerialNumbersResult SearchSerialNumbersResult = (GetSearchSerialNumbersResult)(await Task.Factory.StartNew(() =>
                                                              JsonConvert.DeserializeObject(response.Content, typeof(GetSearchSerialNumbersResult))));
                    // The flag is cleared before the XML is parsed, so a parse failure below still
                    // leaves it false; the catch clears it again anyway.
                    IsSearchSerialNumbersBusy = false;

                    // The result property holds XML text. ToString gives the string the DataSet
                    // reader consumes, and a null property throws here.
                    StringReader reader = new StringReader(SearchSerialNumbersResult.SearchSerialNumbersResult.ToString());
                    DataSet dsItems = new DataSet();
                    // DTD processing is prohibited and no resolver is set, so a reply carrying a
                    // DOCTYPE throws an XmlException and the method returns null. Without an
                    // inline schema, ReadXml infers tables and columns from the elements.
                    dsItems.ReadXml(XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));
                    return dsItems;
                }
                catch (System.Net.WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        System.Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        System.Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        System.Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                    }
                    IsSearchSerialNumbersBusy = false;
                    // A network failure ends in null after the status-specific logging above.
                    return null;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString() ?? "");
                    IsSearchSerialNumbersBusy = false;
                    // Logged under "SearchSerialNumbers" after the flag is cleared.
                    SetError.NewError("SearchSerialNumbers", ex?.ToString() ?? "", ex.Message);
                    return null;
                }
            }
            else
            {
                // No request is sent. To callers this null looks the same as a failed search.
                return null;
            }
        }




        /// <summary>
        /// Fetches details for one serial number ID with a GET and returns them as a DataSet built
        /// from the XML string in the reply's GetSerialNumberDetailsResult. Null signals a failure
        /// or a call already in flight.
        /// </summary>
        public async Task<DataSet> GetSerialNumberDetails(string SNID)
        {
            if (!IsGetSerialNumberDetailsBusy)
            {
                IsGetSerialNumberDetailsBusy = true;
                try
                {
                    SerialNumberDetailsRequest = new RestRequest("GetSerialNumberDetails", Method.GET);
                    // {SNID} is filled from the argument, e.g. SNID "105" requests
                    // GetSerialNumberDetails?SNID=105.
                    SerialNumberDetailsRequest.Resource = "GetSerialNumberDetails?SNID={SNID}";
                    SerialNumberDetailsRequest.AddUrlSegment("SNID", SNID);
                    SerialNumberDetailsRequest.Timeout = 100000;

                    IRestResponse GetSerialNumberDetailsResponse = await client.ExecuteAsync(SerialNumberDetailsRequest);
                    var response = GetSerialNumberDetailsResponse;

                    // As in the search, the object from the non-generic call is cast. A null or
                    // malformed reply sends control to the general catch.
                    SerialNumberDetailsResult GetSerialNumberDetailsResult = (SerialNumberDetailsResult)(await Task.Factory.StartNew(() =>
                                                         JsonConvert.DeserializeObject(response.Content, typeof(SerialNumberDetailsResult))));
                    // Cleared before parsing, so an XML error below doesn't leave the flag set.
                    IsGetSerialNumberDetailsBusy = false;

                    StringReader reader = new StringReader(GetSerialNumberDetailsResult.GetSerialNumberDetailsResult.ToString());
                    DataSet dsSerialNumberDetails = new DataSet();
                    // Same reader settings as the search: a DTD in the reply throws and nothing
                    // external is resolved, and such a reply ends in the general catch with null.
                    dsSerialNumberDetails.ReadXml(XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));

                    return dsSerialNumberDetails;
                }
                catch (System.Net.WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        System.Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        System.Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        System.Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                    }
                    IsGetSerialNumberDetailsBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString() ?? "");
                    IsGetSerialNumberDetailsBusy = false;
                    // Recorded under the label "GetSerialNumberDetails".
                    SetError.NewError("GetSerialNumberDetails", ex?.ToString() ?? "", ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Creates a serial number for the item in StoID by posting code, alternate code, dates and
        /// notes to PostMobInsertSerialNumberFromPC, and returns the server's string from
        /// InsertSerialNumberFromPCResult. Failures return "0#" plus the exception message, and a
        /// call made while another is running gets "0#Busy". The prefix here is "0#", where
        /// SaveReplacementPlan uses "2#".
        /// </summary>
        public async Task<string> PostCreateSerialNumber(string Code, string AlterCode, string StoID, string ProductionDate, string ExpireDate, string Notes)
        {
            if (!IsPostCreateSerialNumberBusy)
            {
                IsPostCreateSerialNumberBusy = true;
                try
                {
                    PostCreateSerialNumberRequest = new RestRequest("PostMobInsertSerialNumberFromPC", Method.POST);
                    PostCreateSerialNumberRequest.Resource = "PostMobInsertSerialNumberFromPC";
                    PostCreateSerialNumberRequest.Timeout = 100000;
                    PostCreateSerialNumberRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Dates travel as the strings the caller passes, with no parsing or formatting
                    // here, so their format must already match what the server expects.
                    PostCreateSerialNumberRequest.AddJsonBody(new
                    {
                        Code = Code,
                        AlterCode = AlterCode,
                        StoID = StoID,
                        ProductionDate = ProductionDate,
                        ExpireDate = ExpireDate,
                        Notes = Notes
                    });

                    IRestResponse PostCreateSerialNumberResponse = await client.ExecuteTaskAsync(PostCreateSerialNumberRequest);
                    var response = PostCreateSerialNumberResponse;

                    GetPostCreateSerialNumberResult PostCreateSerialNumberResult = await Task.Factory.StartNew(() =>
                                          JsonConvert.DeserializeObject<GetPostCreateSerialNumberResult>(response.Content));
                    IsPostCreateSerialNumberBusy = false;
                    return PostCreateSerialNumberResult.InsertSerialNumberFromPCResult;
                }
                catch (System.Net.WebException ex)
                {
                    // Network failures here are only written to the console; SetError is not
                    // called.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        System.Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        System.Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        System.Console.WriteLine("Timeout");

                    IsPostCreateSerialNumberBusy = false;
                    // For example, a timeout whose message is "The operation has timed out"
                    // returns "0#The operation has timed out".
                    return "0#" + ex.Message;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString() ?? "");
                    IsPostCreateSerialNumberBusy = false;
                    // Any other failure, such as bad JSON or a missing result, also comes back as
                    // "0#" and its message.
                    return "0#" + ex.Message;
                }
            }
            else
            {
                return "0#Busy";
            }
        }


    }
}
