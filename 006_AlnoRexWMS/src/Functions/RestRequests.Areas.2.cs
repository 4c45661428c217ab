/*
 * Wraps calls to a remote REST service for areas, warehouses, item alternate codes and replacement
 * plans, each as an async method on the shared RestSharp client field. Every method follows the
 * same path: it checks and sets its own busy flag, builds a GET or POST request with a 100-second
 * timeout, awaits the response, deserializes the JSON body into a wrapper type and returns one
 * property of it. Lookups receive an XML string in that property and load it into a new DataSet,
 * while saves, links and deletes return a string or int taken straight from the server. Failures
 * are written to the console, in most methods also recorded through SetError, and turned into
 * null, 0 or a "2#" string. Every exit path after the flag is set clears it again, so the next
 * call can run.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Data.SqlClient;
using System.Runtime.Remoting.Contexts;
using System.Data.OleDb;
using SLMobileDB;
using DataObjects;
using DevExpress.Data;
using AlnoRexWMS.Classes;
using AlnoRexWMS.Data;
using System.Net.Http;
using System.Windows;
using System.Net;
using RestSharp;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using AlnoRexWMS.Data.WMSObjectTableAdapters;

namespace AlnoRexWMS.Functions
{
  public partial class RestRequests
    {
        /// <summary>
        /// Fetches one area's details as a DataSet. It returns null without sending anything while
        /// an earlier call is still running, and null on any failure, so a null result does not say
        /// which of the two happened.
        /// </summary>
        public async Task<DataSet> GetAreaDetails(string AreaID)
        {
            // The flag belongs to this method alone, so other methods in the class can run at the
            // same time; only a second GetAreaDetails call is refused while one is in flight.
            if (IsGetAreaDetailsBusy == false)
            {
                IsGetAreaDetailsBusy = true;
                try
                {
                    // The Resource set on the next line replaces the name given here, and
                    // AddUrlSegment then fills the {AreaID} placeholder, so an AreaID of 7 yields
                    // GetAreaDetails?AreaID=7 relative to the client's base address.
                    AreaDetailsRequest = new RestRequest("GetAreaDetails", Method.GET);
                    AreaDetailsRequest.Resource = "GetAreaDetails?AreaID={AreaID}";
                    AreaDetailsRequest.AddUrlSegment("AreaID", AreaID);
                    // RestSharp reads Timeout in milliseconds, so this allows 100 seconds per
                    // request; every method in this class uses the same value.
                    AreaDetailsRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(AreaDetailsRequest);

                    // The body is expected to be a JSON object whose GetAreaDetailsResult property
                    // holds XML text. A body that is not such JSON, or that deserializes to null,
                    // throws here or on the property access below and ends in the general catch,
                    // which returns null.
                    AreaDetailsResult result = (AreaDetailsResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(AreaDetailsResult)));
                    // Cleared before the XML is parsed; if parsing then throws, the catch clears
                    // it again, so the flag is false on every exit from the try.
                    IsGetAreaDetailsBusy = false;

                    // ToString gives the XML text that ReadXml loads; the tables and columns of
                    // the returned DataSet are whatever that XML describes, none are defined here.
                    var reader = new System.IO.StringReader(result.GetAreaDetailsResult.ToString());
                    DataSet dsAreaDetails = new DataSet();
                    dsAreaDetails.ReadXml(reader);
                    return dsAreaDetails;
                }
                catch (System.Net.WebException ex)
                {
                    // Only these three statuses are logged and recorded; a WebException with any
                    // other status skips all three branches and goes straight to the reset and
                    // null return.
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
                    IsGetAreaDetailsBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    IsGetAreaDetailsBusy = false;
                    SetError.NewError("GetAreaDetails", ex?.ToString(), ex.Message);
                    return null;
                }
            }
            // Reached only when the busy flag was already set, so no request is made.
            return null;
        }

        /// <summary>
        /// Posts an area ID with a WarIDs string to link warehouses to that area, returning the
        /// server's result string, or null when busy or failed. WarIDs is sent as one unsplit
        /// string, so its format is agreed between caller and server, not checked here.
        /// </summary>
        public async Task<string> PostAddWarehouseToArea(string AreaID, string WarIDs)
        {
            if (IsPostAddWarehouseToAreaBusy == false)
            {
                IsPostAddWarehouseToAreaBusy = true;
                try
                {
                    PostAddWarehouseToAreaRequest = new RestRequest("PostAddWarehouseToArea", Method.POST);
                    PostAddWarehouseToAreaRequest.Resource = "PostAddWarehouseToArea";
                    PostAddWarehouseToAreaRequest.Timeout = 100000;
                    // AddJsonBody serializes the anonymous object below, so the body is
                    // {"AreaID":...,"WarIDs":...} with property names taken from the parameter
                    // names; renaming a parameter changes what the server receives.
                    PostAddWarehouseToAreaRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    PostAddWarehouseToAreaRequest.AddJsonBody(new { AreaID = AreaID, WarIDs = WarIDs });
                    var response = await client.ExecuteTaskAsync(PostAddWarehouseToAreaRequest);
   
                    // The AddWarehouseToAreaResult string is returned as is; an unparseable or
                    // null body throws on the property access and the general catch returns null.
                    GetPostAddWarehouseToAreaResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostAddWarehouseToAreaResult>(response.Content));
                    IsPostAddWarehouseToAreaBusy = false;
                    return result.AddWarehouseToAreaResult;
                }
                catch (WebException ex)
                {
                    // Unlike the lookup methods, this handler only writes to the console and
                    // records nothing through SetError; the caller sees just a null.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsPostAddWarehouseToAreaBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    IsPostAddWarehouseToAreaBusy = false;
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Same flow as GetAreaDetails for a warehouse: WarID fills the {WarID} placeholder, so 3
        /// gives GetWarDetails?WarID=3, and the XML in GetWarDetailsResult becomes the returned
        /// DataSet. Null means the call was busy or failed.
        /// </summary>
        public async Task<DataSet> GetWarDetails(string WarID)
        {
            if (IsGetWarDetailsBusy == false)
            {
                IsGetWarDetailsBusy = true;
                try
                {
                    WarDetailsRequest = new RestRequest("GetWarDetails", Method.GET);
                    WarDetailsRequest.Resource = "GetWarDetails?WarID={WarID}";
                    WarDetailsRequest.AddUrlSegment("WarID", WarID);
                    WarDetailsRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(WarDetailsRequest);

                    // A body that is not the expected JSON, or a null GetWarDetailsResult, throws
                    // here or on the ToString below and is turned into null by the general catch.
                    WarDetailsResult result = (WarDetailsResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(WarDetailsResult)));
                    IsGetWarDetailsBusy = false;

                    var reader = new System.IO.StringReader(result.GetWarDetailsResult.ToString());
                    DataSet dsWarDetails = new DataSet();
                    dsWarDetails.ReadXml(reader);
                    return dsWarDetails;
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
                    IsGetWarDetailsBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    IsGetWarDetailsBusy = false;
                    SetError.NewError("GetWarDetails", ex?.ToString(), ex.Message);
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Mirror of PostAddWarehouseToArea from the warehouse side: one WarID with an AreaIDs
        /// string, sent as JSON properties AreaIDs and WarID. Returns the server's string, or null
        /// when busy or failed.
        /// </summary>
        public async Task<string> PostAddAreaToWarehouse(string WarID, string AreaIDs)
        {
            if (IsPostAddAreaToWarehouseBusy == false)
            {
                IsPostAddAreaToWarehouseBusy = true;
                try
                {
                    PostAddAreaToWarehouseRequest = new RestRequest("PostAddAreaToWarehouse", Method.POST);
                    PostAddAreaToWarehouseRequest.Resource = "PostAddAreaToWarehouse";
                    PostAddAreaToWarehouseRequest.Timeout = 100000;
                    PostAddAreaToWarehouseRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    PostAddAreaToWarehouseRequest.AddJsonBody(new { AreaIDs = AreaIDs, WarID = WarID });
                    var response = await client.ExecuteTaskAsync(PostAddAreaToWarehouseRequest);

                    // The AddAreaToWarehouseResult string is returned unchanged; if the body
                    // cannot be parsed or deserializes to null, the general catch returns null.
                    GetPostAddAreaToWarehouseResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostAddAreaToWarehouseResult>(response.Content));
                    IsPostAddAreaToWarehouseBusy = false;
                    return result.AddAreaToWarehouseResult;
                }
                catch (WebException ex)
                {
                    // As in PostAddWarehouseToArea, network failures are only written to the
                    // console; nothing goes through SetError.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsPostAddAreaToWarehouseBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    IsPostAddAreaToWarehouseBusy = false;
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Sends a table of item alternate codes to the server and returns its result string, or
        /// null when busy or failed.
        /// </summary>
        public async Task<string> UpdateItemAlterCodes(DataTable AlterCodes)
        {
            if (IsUpdateItemAlterCodesBusy == false)
            {
                IsUpdateItemAlterCodesBusy = true;
                try
                {
                    DataSet dataSet = new DataSet();
                    // A DataTable can belong to only one DataSet, so a copy is added; adding
                    // AlterCodes itself would throw if it already sits in another DataSet, and
                    // this way the caller's table stays unchanged.
                    dataSet.Tables.Add(AlterCodes.Copy());

                    // The DataSet is first turned into indented JSON text and then sent as the
                    // string value of a dataSet property, so the server receives JSON text inside
                    // a JSON string rather than a nested object.
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);
                    UpdateItemAlterCodesRequest = new RestRequest("UpdateItemAlterCodes", Method.POST);
                    UpdateItemAlterCodesRequest.Resource = "UpdateItemAlterCodes";
                    UpdateItemAlterCodesRequest.Timeout = 100000;
                    UpdateItemAlterCodesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    UpdateItemAlterCodesRequest.AddJsonBody(new { dataSet = data });
                    var response = await client.ExecuteTaskAsync(UpdateItemAlterCodesRequest);

                    // UpdateItemAlterCodesResult is passed back untouched; parse failures end in
                    // the general catch and give null.
                    GetUpdateItemAlterCodesResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetUpdateItemAlterCodesResult>(response.Content));
                    IsUpdateItemAlterCodesBusy = false;
                    return result.UpdateItemAlterCodesResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsUpdateItemAlterCodesBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    IsUpdateItemAlterCodesBusy = false;
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Posts a user name to link items to areas and returns the server's integer result. Zero
        /// is returned when busy and on any failure, the same value a server reply of 0 would give.
        /// </summary>
        public async Task<int> LinkItemsToAreas(string UserName)
        {
            if (IsLinkItemsToAreasBusy == false)
            {
                IsLinkItemsToAreasBusy = true;
                try
                {
                    LinkItemsToAreasRequest = new RestRequest("LinkItemsToAreas", Method.POST);
                    LinkItemsToAreasRequest.Resource = "LinkItemsToAreas";
                    LinkItemsToAreasRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    LinkItemsToAreasRequest.AddJsonBody(new { UserName = UserName });
                    // The timeout is set after the body here, unlike the earlier methods; the
                    // order of these setters has no effect since nothing is sent until
                    // ExecuteAsync.
                    LinkItemsToAreasRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(LinkItemsToAreasRequest);

                    // LinkItemsToAreasResult is read as the int return value; if the body cannot
                    // be deserialized, the general catch records the error and returns 0.
                    LinkItemsToAreasRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<LinkItemsToAreasRequestResult>(response.Content));
                    IsLinkItemsToAreasBusy = false;
                    return result.LinkItemsToAreasResult;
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
                    IsLinkItemsToAreasBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    SetError.NewError("LinkItemsToAreas", ex?.ToString(), ex.Message);
                    IsLinkItemsToAreasBusy = false;
                    return 0;
                }
            }
            else return 0;
        }

        /// <summary>
        /// Posts the plan parameters together with the STOID values of the items in dsitems and
        /// returns the server's replacement results as a DataSet, or null when busy or failed.
        /// </summary>
        public async Task<DataSet> GetReplacementResults(string StartDate, string EndDate, string WarID, bool MaxQty, string DaysDelivery, string DaysStock, string PlanTypeID, DataSet dsitems)
        {
            if (IsReplacementResultsBusy == false)
            {
                IsReplacementResultsBusy = true;
                try
                {
                    // Reads the STOID column of the first table as long values and joins them with
                    // comma and space, so rows 10, 20 and 30 give "10, 20, 30" and an empty table
                    // gives an empty string. A dsitems with no tables, a missing column or a
                    // DBNull STOID throws here and is handled by the general catch.
                    string joinedIDValues = string.Join(", ", dsitems.Tables[0].AsEnumerable().Select(row => row.Field<long>("STOID").ToString()));

                    ReplacementResultsRequest = new RestRequest("GetReplacementResults", Method.POST);
                    ReplacementResultsRequest.Resource = "GetReplacementResults";
                    ReplacementResultsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Dates, day counts and the plan type go out as the caller's strings with no
                    // parsing or checks; only MaxQty is sent as a JSON boolean, and the joined IDs
                    // travel as the single STOIDStr string.
                    ReplacementResultsRequest.AddJsonBody(new { StartDate = StartDate, EndDate = EndDate, WarID = WarID, MaxQty = MaxQty, DaysDelivery = DaysDelivery, DaysStock = DaysStock, PlanTypeID = PlanTypeID, STOIDStr = joinedIDValues });
                    ReplacementResultsRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(ReplacementResultsRequest);

                    GetReplacementResultsRequestResult result = (GetReplacementResultsRequestResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetReplacementResultsRequestResult)));
                    IsReplacementResultsBusy = false;

                    // As in the other lookups, the XML held in GetReplacementResultsResult becomes
                    // the returned DataSet; invalid XML throws and the general catch returns null.
                    var reader = new System.IO.StringReader(result.GetReplacementResultsResult.ToString());
                    DataSet reqReplacementResults = new DataSet();
                    reqReplacementResults.ReadXml(reader);
                    return reqReplacementResults;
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
                    IsReplacementResultsBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    // The error is recorded under the name ReplacementResults, which differs from
                    // the method name when searching the error records.
                    SetError.NewError("ReplacementResults", ex?.ToString(), ex.Message);
                    IsReplacementResultsBusy = false;
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Serializes a whole DataSet of replacement methods and posts it, returning the server's
        /// integer result, or 0 when busy or failed.
        /// </summary>
        public async Task<int> SaveReplacementMethods(DataSet dataSet)
        {
            if (IsSaveReplacementMethodsBusy == false)
            {
                IsSaveReplacementMethodsBusy = true;
                try
                {
                    // As in UpdateItemAlterCodes, the DataSet goes out as an indented JSON string
                    // inside the dataSet property; here the caller's DataSet is serialized
                    // directly, with no copy.
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);
                    SaveReplacementMethodsRequest = new RestRequest("SaveReplacementMethods", Method.POST);
                    SaveReplacementMethodsRequest.Resource = "SaveReplacementMethods";
                    SaveReplacementMethodsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveReplacementMethodsRequest.AddJsonBody(new { dataSet = data });
                    SaveReplacementMethodsRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(SaveReplacementMethodsRequest);

                    // SaveReplacementMethodsResult is returned as the int result; an unreadable
                    // body throws and becomes 0 in the general catch.
                    SaveReplacementMethodsRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveReplacementMethodsRequestResult>(response.Content));
                    IsSaveReplacementMethodsBusy = false;
                    return result.SaveReplacementMethodsResult;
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
                        Console.WriteLine("Can't connect to Server");
                        SetError.NewError("Can't connect to Server", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString(), ex.Message);
                    }
                    IsSaveReplacementMethodsBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    // Recorded under SaveReplacementMethodsSync, not the method's own name.
                    SetError.NewError("SaveReplacementMethodsSync", ex?.ToString(), ex.Message);
                    IsSaveReplacementMethodsBusy = false;
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Searches items by code, description and balance range, optionally narrowed by supplier
        /// and area, and returns the matches as a DataSet, or null when busy or failed.
        /// </summary>
        public async Task<DataSet> SearchReplacementItems(string CODE, string DESCR, string BalanceFrom, string BalanceTo, string SupplierCode = "", string AreaID = "")
        {
            if (IsSearchReplacementItemsBusy == false)
            {
                IsSearchReplacementItemsBusy = true;
                try
                {
                    SearchReplacementItemsRequest = new RestRequest("SearchReplacementItems", Method.GET);
                    // All six values are placed into this query string through the URL segments
                    // below; SupplierCode and AreaID default to empty strings when the caller
                    // leaves them out.
                    SearchReplacementItemsRequest.Resource = "SearchReplacementItems?CODE={CODE}&DESCR={DESCR}&SupplierCode={SupplierCode}&AreaID={AreaID}&BalanceFrom={BalanceFrom}&BalanceTo={BalanceTo}";
                    SearchReplacementItemsRequest.AddUrlSegment("CODE", CODE);
                    SearchReplacementItemsRequest.AddUrlSegment("DESCR", DESCR);
                    SearchReplacementItemsRequest.AddUrlSegment("SupplierCode", SupplierCode);
                    SearchReplacementItemsRequest.AddUrlSegment("AreaID", AreaID);
                    SearchReplacementItemsRequest.AddUrlSegment("BalanceFrom", BalanceFrom);
                    SearchReplacementItemsRequest.AddUrlSegment("BalanceTo", BalanceTo);
                    SearchReplacementItemsRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(SearchReplacementItemsRequest);

                    GetSearchReplacementItemsResult result = (GetSearchReplacementItemsResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchReplacementItemsResult)));
                    IsSearchReplacementItemsBusy = false;

                    // The XML in SearchReplacementItemsResult is loaded into a fresh DataSet, so
                    // each search returns a new object rather than refilling an earlier one.
                    var reader = new System.IO.StringReader(result.SearchReplacementItemsResult.ToString());
                    DataSet dsItems = new DataSet();
                    dsItems.ReadXml(reader);
                    return dsItems;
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
                    IsSearchReplacementItemsBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    IsSearchReplacementItemsBusy = false;
                    SetError.NewError("SearchReplacementItems", ex?.ToString(), ex.Message);
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Posts a replacement plan DataSet and returns the server's string. Failures return "2#"
        /// followed by the exception message, and a busy call returns "2#Busy", so every result not
        /// produced by the server starts with "2#".
        /// </summary>
        public async Task<string> SaveReplacementPlan(DataSet dataSet)
        {
            if (IsSaveReplacementPlanBusy == false)
            {
                IsSaveReplacementPlanBusy = true;
                try
                {
                    // The plan is serialized to indented JSON text and sent as the dataSet string
                    // property, the same way as the other save methods.
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);
                    int aa = data.Length;
                    SaveReplacementPlanRequest = new RestRequest("SaveReplacementPlan", Method.POST);
                    SaveReplacementPlanRequest.Resource = "SaveReplacementPlan";
                    SaveReplacementPlanRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveReplacementPlanRequest.AddJsonBody(new { dataSet = data });
                    SaveReplacementPlanRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(SaveReplacementPlanRequest);

                    // On success SaveReplacementPlanResult is returned exactly as the server sent
                    // it, with no prefix added.
                    SaveReplacementPlanRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveReplacementPlanRequestResult>(response.Content));
                    IsSaveReplacementPlanBusy = false;
                    return result.SaveReplacementPlanResult;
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
                    IsSaveReplacementPlanBusy = false;
                    // The WebException message follows the "2#" prefix whatever its status,
                    // including statuses none of the branches above logged.
                    return "2#" + ex.Message;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    SetError.NewError("SaveReplacementPlanSync", ex?.ToString(), ex.Message);
                    IsSaveReplacementPlanBusy = false;
                    // Other exceptions, such as a body that cannot be deserialized, are returned
                    // the same way, "2#" plus their message.
                    return "2#" + ex.Message;
                }
            }
            // Busy case: no request is sent and the flag stays as the running call left it.
            return "2#Busy";
        }

        /// <summary>
        /// Posts a plan ID and user name to delete that plan and returns the server's integer
        /// result, or 0 when busy or failed. Failures here are only written to the console.
        /// </summary>
        public async Task<int> DeleteReplacementPlan(string ID, string UserName)
        {
            if (IsDeleteReplacementPlanBusy == false)
            {
                IsDeleteReplacementPlanBusy = true;
                try
                {
                    DeleteReplacementPlanRequest = new RestRequest("DeleteReplacementPlan", Method.POST);
                    DeleteReplacementPlanRequest.Resource = "DeleteReplacementPlan";
                    DeleteReplacementPlanRequest.Timeout = 100000;
                    DeleteReplacementPlanRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // ID is sent as the caller's string, with no conversion to a number.
                    DeleteReplacementPlanRequest.AddJsonBody(new { ID = ID, UserName = UserName });
                    var response = await client.ExecuteTaskAsync(DeleteReplacementPlanRequest);

                    // DeleteReplacementPlanResult becomes the int result; a body that cannot be
                    // parsed ends in the general catch and gives 0.
                    GetDeleteReplacementPlanResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetDeleteReplacementPlanResult>(response.Content));
                    IsDeleteReplacementPlanBusy = false;
                    return result.DeleteReplacementPlanResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsDeleteReplacementPlanBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    IsDeleteReplacementPlanBusy = false;
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Posts a DataSet of replacement custom variables, serialized the same way as
        /// SaveReplacementMethods, and returns the server's integer, or 0 when busy or failed.
        /// </summary>
        public async Task<int> SaveReplacementCustomVar(DataSet dataSet)
        {
            if (IsSaveReplacementCustomVarBusy == false)
            {
                IsSaveReplacementCustomVarBusy = true;
                try
                {
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);
                    SaveReplacementCustomVarRequest = new RestRequest("SaveReplacementCustomVar", Method.POST);
                    SaveReplacementCustomVarRequest.Resource = "SaveReplacementCustomVar";
                    SaveReplacementCustomVarRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveReplacementCustomVarRequest.AddJsonBody(new { dataSet = data });
                    SaveReplacementCustomVarRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(SaveReplacementCustomVarRequest);

                    // SaveReplacementCustomVarResult is returned as is; parse failures are
                    // recorded by the general catch and become 0.
                    SaveReplacementCustomVarRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveReplacementCustomVarRequestResult>(response.Content));
                    IsSaveReplacementCustomVarBusy = false;
                    return result.SaveReplacementCustomVarResult;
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
                        Console.WriteLine("Can't connect to Server");
                        SetError.NewError("Can't connect to Server", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString(), ex.Message);
                    }
                    IsSaveReplacementCustomVarBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    // Recorded under SaveReplacementCustomVarSync, not the method's own name.
                    SetError.NewError("SaveReplacementCustomVarSync", ex?.ToString(), ex.Message);
                    IsSaveReplacementCustomVarBusy = false;
                    return 0;
                }
            }
            return 0;
        }
    }
}
