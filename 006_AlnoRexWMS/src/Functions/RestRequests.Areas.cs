/*
 * Wraps a set of warehouse, area, item and replacement-planning web endpoints as async methods on
 * a shared RestSharp client, one method per endpoint. Each method follows the same pattern: check
 * its own busy flag, set it, build a fresh request stored in a per-method field, await the call,
 * deserialize the JSON reply in a task started through Task.Factory.StartNew, and return one
 * property of the result wrapper. The search and detail methods also treat that property as XML
 * text and load it into a new DataSet. A call made while the same method's flag is still set, and
 * any caught failure, yields null for string and DataSet results and 0 for int results, so callers
 * must treat those values as "no answer". Some methods also pass failures to SetError.NewError;
 * the others only write to the console.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;

namespace AlnoRexWMS.Functions
{
    public partial class RestRequests
    {
        #region GetMacAddress
        /// <summary>
        /// Calls the GetMacAddress endpoint with no parameters and returns the GetMacAddressResult
        /// property of the deserialized reply, or null when busy or after a caught exception.
        /// </summary>
        public async Task<string> GetMacAddress()
        {
            // The flag is tested and set before the first await. An overlapping call to this
            // method while a request is in flight therefore falls to the else branch and returns
            // null without sending anything.
            if (!IsGetMacAddressBusy)
            {
                IsGetMacAddressBusy = true;
                try
                {
                    // The initializer sets Resource to the same path already given to the
                    // constructor. The request field is replaced on every call rather than reused.
                    GetMacAddressRequest = new RestRequest("GetMacAddress", Method.GET) { Resource = "GetMacAddress" };
                    // RestSharp takes this timeout in milliseconds, so 100000 gives the request
                    // 100 seconds. Every method here uses the same value.
                    GetMacAddressRequest.Timeout = 100000;
                    GetMacAddressRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    IRestResponse response = await client.ExecuteTaskAsync(GetMacAddressRequest);
                    // The awaited task runs the JSON parse. If the body deserializes to null,
                    // reading its property on the next lines throws, and the general catch returns
                    // null.
                    GetMacAddressRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetMacAddressRequestResult>(response.Content));
                    IsGetMacAddressBusy = false;
                    // The flag is cleared before returning so the next call can proceed. Both
                    // catch blocks clear it too, which keeps the method from staying blocked after
                    // a failure.
                    return result.GetMacAddressResult;
                }
                catch (WebException webEx)
                {
                    // Only three WebException statuses produce a console message. Any other status
                    // prints nothing but still resets the flag and returns null.
                    if (webEx.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)"); else if (webEx.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server"); else if (webEx.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                    IsGetMacAddressBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsGetMacAddressBusy = false;
                    return null;
                }
            }
            else
            {
                // On the busy path no request is made, and the null is the same value a failed
                // call returns.
                return null;
            }
        }

        #endregion
        #region PostRemoveBarcode
        /// <summary>
        /// Posts an item ID and a barcode to PostMobRemoveBarcode and returns the integer
        /// RemoveBarcodeResult from the reply. Returns 0 when busy or after a caught exception, so
        /// a server answer of 0 can't be told apart from those cases.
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
                    // The anonymous object becomes the JSON body, with its property names as keys.
                    // For example, itemID "17" and Barcode "5200" give
                    // {"ITEMID":"17","Barcode":"5200"}.
                    PostRemoveBarcodeRequest.AddJsonBody(new { ITEMID = itemID, Barcode = Barcode });
                    IRestResponse response = await client.ExecuteTaskAsync(PostRemoveBarcodeRequest);
                    GetPostRemoveBarcodeResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostRemoveBarcodeResult>(response.Content));
                    IsPostRemoveBarcodeBusy = false;
                    return result.RemoveBarcodeResult;
                }
                catch (WebException webEx)
                {
                    if (webEx.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)"); else if (webEx.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server"); else if (webEx.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                    IsPostRemoveBarcodeBusy = false;
                    // Network failures end here with 0 and at most a console message. Unlike the
                    // search methods, nothing is passed to SetError.
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsPostRemoveBarcodeBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        #endregion
        #region Searching

        /// <summary>
        /// Sends a GET with four query values to SearchAreas and expects the reply's
        /// SearchAreasResult to hold XML, which it returns loaded into a new DataSet. Returns null
        /// when busy or on any caught failure, including a reply whose text is not valid XML.
        /// </summary>
        public async Task<DataSet> SearchAreas(string Code, string Notes, string BRWID, string USERNAME)
        {
            if (!IsSearchAreasBusy)
            {
                IsSearchAreasBusy = true;
                try
                {
                    // This Resource template replaces the constructor path, and each {name}
                    // placeholder is filled by the matching AddUrlSegment call below. For example,
                    // Code "A1", Notes "", BRWID "3" and USERNAME "u" give
                    // SearchAreas?Code=A1&Notes=&BRWID=3&USERNAME=u.
                    SearchAreasRequest = new RestRequest("SearchAreas", Method.GET) { Resource = "SearchAreas?Code={Code}&Notes={Notes}&BRWID={BRWID}&USERNAME={USERNAME}" };
                    SearchAreasRequest.AddUrlSegment("Code", Code);
                    SearchAreasRequest.AddUrlSegment("Notes", Notes);
                    SearchAreasRequest.AddUrlSegment("BRWID", BRWID);
                    SearchAreasRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchAreasRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(SearchAreasRequest);
                    // DeserializeObject with a Type argument returns object, so the awaited value
                    // is cast to the wrapper type. A null reply passes the cast and fails later,
                    // at the property access.
                    GetSearchAreasResult result = (GetSearchAreasResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchAreasResult)));
                    // The flag is cleared before the XML is parsed, so a parse failure below
                    // reaches the catch with the flag already free. The catch then clears it again
                    // without effect.
                    IsSearchAreasBusy = false;

                    // ToString turns the wrapper's result value into text for the reader, and
                    // ReadXml below needs that text to be an XML document.
                    StringReader reader = new StringReader(result.SearchAreasResult.ToString());
                    System.Data.DataSet reqSearchResults = new System.Data.DataSet();
                    // ReadXml uses an inline schema if the XML carries one and otherwise infers
                    // tables and columns from the elements. The resulting tables and column types
                    // therefore depend on the reply.
                    reqSearchResults.ReadXml(reader);
                    return reqSearchResults;
                }
                catch (WebException webEx)
                {
                    // Each of the three recognized statuses is printed and also passed to
                    // SetError.NewError as a label, the full exception text and its message. Other
                    // statuses fall through with nothing recorded.
                    if (webEx.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx.ToString(), webEx.Message);
                    }
                    IsSearchAreasBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    // Failures outside WebException, such as unparsable JSON, a null result or
                    // malformed XML, are reported with the method's name as the label.
                    SetError.NewError("SearchAreas", ex.ToString(), ex.Message);
                    IsSearchAreasBusy = false;
                    return null;
                }
            }
            else
            {
                // The overlapping caller gets null at once, the same value as a failed search.
                return null;
            }
        }

        /// <summary>
        /// Fetches one area by ID from GetAreaDetails and returns its XML result as a DataSet. It
        /// follows the same busy-flag, parse and error path as SearchAreas.
        /// </summary>
        public async Task<DataSet> GetAreaDetails(string AreaID)
        {
            if (!IsGetAreaDetailsBusy)
            {
                IsGetAreaDetailsBusy = true;
                try
                {
                    // For AreaID "12" the resulting resource is GetAreaDetails?AreaID=12.
                    AreaDetailsRequest = new RestRequest("GetAreaDetails", Method.GET) { Resource = "GetAreaDetails?AreaID={AreaID}" };
                    AreaDetailsRequest.AddUrlSegment("AreaID", AreaID);
                    AreaDetailsRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(AreaDetailsRequest);
                    AreaDetailsResult result = (AreaDetailsResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(AreaDetailsResult)));
                    IsGetAreaDetailsBusy = false;
                    // A null GetAreaDetailsResult makes ToString throw here, and the general catch
                    // reports it and returns null.
                    StringReader reader = new StringReader(result.GetAreaDetailsResult.ToString());
                    DataSet dsAreaDetails = new DataSet();
                    dsAreaDetails.ReadXml(reader);
                    return dsAreaDetails;
                }
                catch (WebException webEx)
                {
                    if (webEx.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx.ToString(), webEx.Message);
                    }
                    IsGetAreaDetailsBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsGetAreaDetailsBusy = false;
                    SetError.NewError("GetAreaDetails", ex.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Posts an area ID and a WarIDs string to PostAddWarehouseToArea and returns the string
        /// AddWarehouseToAreaResult. Failures and the busy case give null and are only written to
        /// the console.
        /// </summary>
        public async Task<string> PostAddWarehouseToArea(string AreaID, string WarIDs)
        {
            if (!IsPostAddWarehouseToAreaBusy)
            {
                IsPostAddWarehouseToAreaBusy = true;
                try
                {
                    PostAddWarehouseToAreaRequest = new RestRequest("PostAddWarehouseToArea", Method.POST) { Resource = "PostAddWarehouseToArea" };
                    PostAddWarehouseToAreaRequest.Timeout = 100000;
                    PostAddWarehouseToAreaRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // WarIDs is sent as one string value. The method neither splits nor checks it,
                    // so its format is whatever the caller passes.
                    PostAddWarehouseToAreaRequest.AddJsonBody(new { AreaID = AreaID, WarIDs = WarIDs });
                    IRestResponse response = await client.ExecuteTaskAsync(PostAddWarehouseToAreaRequest);
                    GetPostAddWarehouseToAreaResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostAddWarehouseToAreaResult>(response.Content));
                    IsPostAddWarehouseToAreaBusy = false;
                    return result.AddWarehouseToAreaResult;
                }
                catch (WebException webEx)
                {
                    // As in the other console-only methods, only three statuses print a message,
                    // and nothing reaches SetError.
                    if (webEx.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)"); else if (webEx.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server"); else if (webEx.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                    IsPostAddWarehouseToAreaBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsPostAddWarehouseToAreaBusy = false;
                    return null;
                }

            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Follows the GetAreaDetails pattern for a single warehouse: WarID fills the query, the
        /// GetWarDetailsResult XML becomes a new DataSet, and null means busy or failed.
        /// </summary>
        public async Task<DataSet> GetWarDetails(string WarID)
        {
            if (!IsGetWarDetailsBusy)
            {
                IsGetWarDetailsBusy = true;
                try
                {
                    // For WarID "4" the request goes to GetWarDetails?WarID=4.
                    WarDetailsRequest = new RestRequest("GetWarDetails", Method.GET) { Resource = "GetWarDetails?WarID={WarID}" };
                    WarDetailsRequest.AddUrlSegment("WarID", WarID);
                    WarDetailsRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(WarDetailsRequest);
                    WarDetailsResult result = (WarDetailsResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(WarDetailsResult)));
                    IsGetWarDetailsBusy = false;
                    StringReader reader = new StringReader(result.GetWarDetailsResult.ToString());
                    DataSet dsWarDetails = new DataSet();
                    dsWarDetails.ReadXml(reader);
                    return dsWarDetails;
                }
                catch (WebException webEx)
                {
                    if (webEx.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx.ToString(), webEx.Message);
                    }
                    IsGetWarDetailsBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsGetWarDetailsBusy = false;
                    SetError.NewError("GetWarDetails", ex.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Mirrors PostAddWarehouseToArea with the roles swapped: one warehouse ID and a string of
        /// area IDs are posted, and the method returns the string result or null.
        /// </summary>
        public async Task<string> PostAddAreaToWarehouse(string WarID, string AreaIDs)
        {
            if (!IsPostAddAreaToWarehouseBusy)
            {
                IsPostAddAreaToWarehouseBusy = true;
                try
                {
                    PostAddAreaToWarehouseRequest = new RestRequest("PostAddAreaToWarehouse", Method.POST) { Resource = "PostAddAreaToWarehouse" };
                    PostAddAreaToWarehouseRequest.Timeout = 100000;
                    PostAddAreaToWarehouseRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The AreaIDs string is passed through as a single unparsed value, just as
                    // WarIDs is in the reverse method.
                    PostAddAreaToWarehouseRequest.AddJsonBody(new { AreaIDs = AreaIDs, WarID = WarID });
                    IRestResponse response = await client.ExecuteTaskAsync(PostAddAreaToWarehouseRequest);
                    GetPostAddAreaToWarehouseResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostAddAreaToWarehouseResult>(response.Content));

                    IsPostAddAreaToWarehouseBusy = false;
                    return result.AddAreaToWarehouseResult;
                }
                catch (WebException webEx)
                {
                    if (webEx.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)"); else if (webEx.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server"); else if (webEx.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                    IsPostAddAreaToWarehouseBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsPostAddAreaToWarehouseBusy = false;
                    return null;
                }

            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sends the rows of a DataTable to UpdateItemAlterCodes as JSON text and returns the
        /// string UpdateItemAlterCodesResult, or null when busy or after a caught failure.
        /// </summary>
        public async Task<string> UpdateItemAlterCodes(DataTable AlterCodes)
        {
            if (!IsUpdateItemAlterCodesBusy)
            {
                IsUpdateItemAlterCodesBusy = true;
                try
                {
                    var dataSet = new DataSet();
                    // A DataTable can belong to only one DataSet, so adding the caller's table
                    // directly would throw if it already sits in another one. The copy also leaves
                    // the caller's table untouched.
                    dataSet.Tables.Add(AlterCodes.Copy());
                    // Json.NET writes a DataSet as an object keyed by table name, each holding an
                    // array of row objects. Indented only adds whitespace to that text.
                    var data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    UpdateItemAlterCodesRequest = new RestRequest("UpdateItemAlterCodes", Method.POST) { Resource = "UpdateItemAlterCodes" };
                    UpdateItemAlterCodesRequest.Timeout = 100000;
                    UpdateItemAlterCodesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The serialized DataSet is already a string, so the body is JSON carrying
                    // JSON text in its data property. The receiver has to parse that string a
                    // second time.
                    UpdateItemAlterCodesRequest.AddJsonBody(new { data = data });
                    IRestResponse response = await client.ExecuteTaskAsync(UpdateItemAlterCodesRequest);
                    GetUpdateItemAlterCodesResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetUpdateItemAlterCodesResult>(response.Content));

                    IsUpdateItemAlterCodesBusy = false;
                    return result.UpdateItemAlterCodesResult;
                }
                catch (WebException webEx)
                {
                    if (webEx.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)"); else if (webEx.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server"); else if (webEx.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                    IsUpdateItemAlterCodesBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsUpdateItemAlterCodesBusy = false;
                    return null;
                }

            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Posts a user name to LinkItemsToAreas and returns the integer LinkItemsToAreasResult.
        /// Returns 0 when busy or after any caught failure; the general failures and the three
        /// recognized network statuses are also passed to SetError.
        /// </summary>
        public async Task<int> LinkItemsToAreas(string UserName)
        {
            if (!IsLinkItemsToAreasBusy)
            {
                IsLinkItemsToAreasBusy = true;
                try
                {
                    LinkItemsToAreasRequest = new RestRequest("LinkItemsToAreas", Method.POST);
                    LinkItemsToAreasRequest.Resource = "LinkItemsToAreas";
                    LinkItemsToAreasRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Only the user name is sent, as the body {"UserName": value}.
                    LinkItemsToAreasRequest.AddJsonBody(new { UserName = UserName });
                    LinkItemsToAreasRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(LinkItemsToAreasRequest);
                    LinkItemsToAreasRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<LinkItemsToAreasRequestResult>(response.Content));
                    IsLinkItemsToAreasBusy = false;
                    // If the body deserializes to a null wrapper, this property access throws, and
                    // the general catch returns 0.
                    return result.LinkItemsToAreasResult;
                }
                catch (WebException webEx)
                {
                    if (webEx.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx.ToString(), webEx.Message);
                    }
                    IsLinkItemsToAreasBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    SetError.NewError("LinkItemsToAreas", ex.ToString(), ex.Message);
                    IsLinkItemsToAreasBusy = false;
                    return 0;
                }
            }
            else return 0;
        }

        /// <summary>
        /// Builds a replacement-planning request from date, warehouse and planning values plus the
        /// STOID column of the first table in dsitems. Posts it to GetReplacementResults and
        /// returns the XML result as a DataSet, or null when busy or failing.
        /// </summary>
        public async Task<DataSet> GetReplacementResults(string StartDate, string EndDate, string WarID, bool MaxQty, string DaysDelivery, string DaysStock, string PlanTypeID, DataSet dsitems)
        {
            if (!IsReplacementResultsBusy)
            {
                IsReplacementResultsBusy = true;
                try
                {
                    // Each row's STOID is read as long and joined with ", ", so rows 5, 12 and 40
                    // give "5, 12, 40", and an empty table gives "". A DBNull or non-long STOID
                    // throws InvalidCastException, and a DataSet with no tables also throws; in
                    // both cases the general catch returns null before any request is sent.
                    string joinedIDValues = string.Join(", ", dsitems.Tables[0].AsEnumerable().Select(row => row.Field<long>("STOID").ToString()));
                    ReplacementResultsRequest = new RestRequest("GetReplacementResults", Method.POST);
                    ReplacementResultsRequest.Resource = "GetReplacementResults";
                    ReplacementResultsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Dates and day counts travel as the caller's strings, unchanged, while MaxQty
                    // goes as a JSON boolean and STOIDs carries the joined list.
                    ReplacementResultsRequest.AddJsonBody(new { StartDate = StartDate, EndDate = EndDate, WarID = WarID, MaxQty = MaxQty, DaysDelivery = DaysDelivery, DaysStock = DaysStock, PlanTypeID = PlanTypeID, STOIDs = joinedIDValues });
                    ReplacementResultsRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(ReplacementResultsRequest);
                    GetReplacementResultsRequestResult result = (GetReplacementResultsRequestResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetReplacementResultsRequestResult)));
                    // The flag is cleared before the XML load, as in SearchAreas, so a parse error
                    // still leaves the method callable again.
                    IsReplacementResultsBusy = false;

                    // ToString of the result property supplies the XML text. If the property is
                    // null this line throws, and the method returns null.
                    StringReader reader = new StringReader(result.GetReplacementResultsResult.ToString());
                    System.Data.DataSet reqReplacementResults = new System.Data.DataSet();
                    reqReplacementResults.ReadXml(reader);
                    return reqReplacementResults;

                }
                catch (WebException webEx)
                {
                    if (webEx.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx.ToString(), webEx.Message);
                    }
                    IsReplacementResultsBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    SetError.NewError("ReplacementResults", ex.ToString(), ex.Message);
                    IsReplacementResultsBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Serializes a whole DataSet to JSON text, posts it to SaveReplacementMethods and returns
        /// the integer SaveReplacementMethodsResult. Returns 0 when busy or after a caught failure.
        /// </summary>
        public async Task<int> SaveReplacementMethods(DataSet dataSet)
        {
            if (!IsSaveReplacementMethodsBusy)
            {
                IsSaveReplacementMethodsBusy = true;
                try
                {
                    // The caller's DataSet is serialized directly, with no copy, because no table
                    // is moved into another set here as it is in UpdateItemAlterCodes.
                    var data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveReplacementMethodsRequest = new RestRequest("SaveReplacementMethods", Method.POST);
                    SaveReplacementMethodsRequest.Resource = "SaveReplacementMethods";
                    SaveReplacementMethodsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // As with UpdateItemAlterCodes, the JSON text is sent as the string value of
                    // data, so the content is encoded twice.
                    SaveReplacementMethodsRequest.AddJsonBody(new { data = data});
                    SaveReplacementMethodsRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(SaveReplacementMethodsRequest);
                    SaveReplacementMethodsRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveReplacementMethodsRequestResult>(response.Content));
                    IsSaveReplacementMethodsBusy = false;
                    return result.SaveReplacementMethodsResult;
                }
                catch (WebException webEx)
                {
                    if (webEx.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to Server");
                        SetError.NewError("Can't connect to Server", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx.ToString(), webEx.Message);
                    }
                    IsSaveReplacementMethodsBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    // Failures here are labelled SaveReplacementMethodsSync rather than with the
                    // method's own name, which matters when looking up the recorded errors.
                    SetError.NewError("SaveReplacementMethodsSync", ex.ToString(), ex.Message);
                    IsSaveReplacementMethodsBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Searches replacement items by code, description and balance range, optionally filtered
        /// by supplier and area. Returns the SearchReplacementItemsResult XML as a DataSet, or null
        /// when busy or failing.
        /// </summary>
        public async Task<DataSet> SearchReplacementItems(string CODE, string DESCR, string BalanceFrom, string BalanceTo, string SupplierCode = "", string AreaID = "")
        {
            if (!IsSearchReplacementItemsBusy)
            {
                IsSearchReplacementItemsBusy = true;
                try
                {
                    // Placeholders are matched by name, so their order in the query can differ
                    // from the parameter order. For example, CODE "X", DESCR "", BalanceFrom "0",
                    // BalanceTo "10" and the defaults give
                    // SearchReplacementItems?CODE=X&DESCR=&SupplierCode=&AreaID=&BalanceFrom=0&BalanceTo=10.
                    SearchReplacementItemsRequest = new RestRequest("SearchReplacementItems", Method.GET) { Resource = "SearchReplacementItems?CODE={CODE}&DESCR={DESCR}&SupplierCode={SupplierCode}&AreaID={AreaID}&BalanceFrom={BalanceFrom}&BalanceTo={BalanceTo}" };
                    SearchReplacementItemsRequest.AddUrlSegment("CODE", CODE);
                    SearchReplacementItemsRequest.AddUrlSegment("DESCR", DESCR);
                    // The "" defaults still fill their placeholders, so an omitted supplier or
                    // area appears in the query as an empty value rather than being left out.
                    SearchReplacementItemsRequest.AddUrlSegment("SupplierCode", SupplierCode);
                    SearchReplacementItemsRequest.AddUrlSegment("AreaID", AreaID);
                    SearchReplacementItemsRequest.AddUrlSegment("BalanceFrom", BalanceFrom);
                    SearchReplacementItemsRequest.AddUrlSegment("BalanceTo", BalanceTo);
                    SearchReplacementItemsRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(SearchReplacementItemsRequest);
                    GetSearchReplacementItemsResult result = (GetSearchReplacementItemsResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchReplacementItemsResult)));
                    IsSearchReplacementItemsBusy = false;
                    // A null SearchReplacementItemsResult throws here, and text that is not XML
                    // throws inside ReadXml. The general catch handles both, with the flag already
                    // cleared above.
                    StringReader reader = new StringReader(result.SearchReplacementItemsResult.ToString());
                    DataSet dsItems = new DataSet();
                    dsItems.ReadXml(reader);
                    return dsItems;
                }
                catch (WebException webEx)
                {
                    if (webEx.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx.ToString(), webEx.Message);
                    }
                    IsSearchReplacementItemsBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsSearchReplacementItemsBusy = false;
                    SetError.NewError("SearchReplacementItems", ex.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        #endregion
    }
}
