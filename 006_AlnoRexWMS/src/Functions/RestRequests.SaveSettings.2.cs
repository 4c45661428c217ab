/*
 * Sends DataSets to a REST server and loads search results back into DataSets, as one part of the
 * partial RestRequests class. Each of the seven save methods serializes a DataSet to JSON, posts
 * it through the shared client under a dataset property, and returns an integer read from the
 * reply. The four lookup methods build a GET query string from their arguments and load the XML
 * text in the reply into a new DataSet. Every method has its own busy flag: a call made while that
 * flag is set returns 0 or null at once without sending anything, and the flag is cleared on
 * success and in both catch blocks. Recognized network failures and all other exceptions are
 * written to the console and passed to SetError.NewError, and the caller only sees 0 or null.
 */
using AlnoRexWMS.Functions;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Data;
using System.IO;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using System.Threading.Tasks;


namespace AlnoRexWMS.Functions
{
    public partial class RestRequests
    {

#region DataSets Requests

        /// <summary>
        /// Posts the DataSet to the SaveWSED endpoint and returns the integer the server sends back
        /// in SaveWSEDResult. It returns 0 when an earlier call is still running, on a network
        /// error, or when the reply can't be read, so a 0 alone cannot tell these cases apart from
        /// a server result of 0.
        /// </summary>
        public async Task<int> SaveWSED(DataSet dataSet)
        {

            // IsSaveWSEDBusy blocks overlapping calls: a second call made while the first is still
            // awaiting the server skips the request and falls to the else branch.
            if (IsSaveWSEDBusy == false)
            {
                // Set before the try, so every exit below (success and both catch blocks) has to
                // clear it; a path that returned without clearing it would make every later
                // SaveWSED call return 0 without sending.
                IsSaveWSEDBusy = true;
                try
                {
                    // The whole DataSet, all tables and rows, becomes a single indented JSON
                    // string.
                    var serializedText = JsonConvert.SerializeObject(dataSet, Formatting.Indented);


                    // A new request is built on every call and stored in the field, so headers and
                    // body from an earlier call never carry over. The Resource assignment sets the
                    // same route again.
                    SaveWSEDRequest = new RestRequest("SaveWSED", Method.POST);
                    SaveWSEDRequest.Resource = "SaveWSED";
                    SaveWSEDRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The JSON text is nested as the value of a dataset property, so the body is
                    // an object holding the DataSet as one escaped string rather than as JSON
                    // tables; the server has to parse that string a second time.
                    SaveWSEDRequest.AddJsonBody(new { dataset = serializedText });
                    // RestSharp timeouts are in milliseconds, so this allows 100 seconds.
                    SaveWSEDRequest.Timeout = 100000;


                    // Sent through the client field shared by every method here, so the base
                    // address and client settings come from wherever that client was set up.
                    var response = await client.ExecuteAsync(SaveWSEDRequest);

                    // Parsing runs as a separate task that is awaited. If the content yields no
                    // object, Result is null and reading SaveWSEDResult throws, which ends in the
                    // general catch and a return of 0.
                    SaveWSEDRequestResult Result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveWSEDRequestResult>(response.Content));

                    // Cleared only after the reply is parsed; a failure during parsing is cleared
                    // in the catch blocks instead.
                    IsSaveWSEDBusy = false;

                    return Result.SaveWSEDResult;

                }
                catch (System.Net.WebException webEx)
                {
                    // Only these three statuses produce a log entry; a WebException with any other
                    // status is not reported, but still clears the flag and returns 0.
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        // NewError gets a short label, the full exception text with stack trace,
                        // and the message alone.
                        SetError.NewError("Connection canceled (timeout)", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to Server");
                        SetError.NewError("Can't connect to Server", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx.ToString(), webEx.Message);
                    }

                    IsSaveWSEDBusy = false;

                    return 0;
                }
                catch (Exception ex)
                {
                    // Any other failure, including a reply that won't deserialize, is logged under
                    // the SaveWSEDSync label.
                    Console.WriteLine(ex.ToString());
                    SetError.NewError("SaveWSEDSync", ex.ToString(), ex.Message);

                    IsSaveWSEDBusy = false;

                    return 0;
                }
            }
            else
            {
                // Busy path: nothing is sent, nothing is logged, and the flag is left to the call
                // that set it.
                return 0;
            }
        }

       



        /// <summary>
        /// Same flow as SaveWSED but with its own busy flag and request field, so a warehouse save
        /// can run while a SaveWSED call is in flight. It returns SaveWarehouseResult, or 0 when
        /// busy or on error.
        /// </summary>
        public async Task<int> SaveWarehouse(DataSet dataSet)
        {

            if (IsSaveWarehouseBusy == false)
            {
                // Only this method reads and writes IsSaveWarehouseBusy here, so it never blocks
                // or is blocked by the other saves.
                IsSaveWarehouseBusy = true;
                try
                {
                    var serializedText = JsonConvert.SerializeObject(dataSet, Formatting.Indented);

                    SaveWarehouseRequest = new RestRequest("SaveWarehouse", Method.POST);
                    SaveWarehouseRequest.Resource = "SaveWarehouse";
                    SaveWarehouseRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The body again carries the DataSet as a JSON string inside a dataset
                    // property.
                    SaveWarehouseRequest.AddJsonBody(new { dataset = serializedText });
                    SaveWarehouseRequest.Timeout = 100000;


                    var response = await client.ExecuteAsync(SaveWarehouseRequest);

                    // The reply must map to SaveWarehouseRequestResult; a missing or unreadable
                    // body leaves Result null and sends control to the general catch.
                    SaveWarehouseRequestResult Result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveWarehouseRequestResult>(response.Content));

                    IsSaveWarehouseBusy = false;

                    return Result.SaveWarehouseResult;
                }
                catch (System.Net.WebException webEx)
                {
                    // Other WebException statuses skip all three branches and go unlogged.
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to Server");
                        SetError.NewError("Can't connect to Server", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx.ToString(), webEx.Message);
                    }

                    IsSaveWarehouseBusy = false;

                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    // General failures are logged under SaveWarehouseSync.
                    SetError.NewError("SaveWarehouseSync", ex.ToString(), ex.Message);

                    IsSaveWarehouseBusy = false;

                    return 0;
                }
            }
            else
            {
                // Returned while another SaveWarehouse call holds the flag.
                return 0;
            }
        }




        /// <summary>
        /// Posts the DataSet to SaveTTSSettings and returns SaveTTSSettingsResult from the reply,
        /// or 0 when a call is already running or anything fails. It follows the same serialize,
        /// post, parse sequence as SaveWSED.
        /// </summary>
        public async Task<int> SaveTTSSettings(DataSet dataSet)
        {

            if (IsSaveTTSSettingsBusy == false)
            {
                // Guarded by IsSaveTTSSettingsBusy, separate from every other flag here.
                IsSaveTTSSettingsBusy = true;
                try
                {
                    var serializedText = JsonConvert.SerializeObject(dataSet, Formatting.Indented);

                    SaveTTSSettingsRequest = new RestRequest("SaveTTSSettings", Method.POST);
                    SaveTTSSettingsRequest.Resource = "SaveTTSSettings";
                    SaveTTSSettingsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveTTSSettingsRequest.AddJsonBody(new { dataset = serializedText });
                    // 100000 milliseconds, the same 100 seconds used by every request in this
                    // part.
                    SaveTTSSettingsRequest.Timeout = 100000;


                    var response = await client.ExecuteAsync(SaveTTSSettingsRequest);

                    // A null or empty reply body leaves Result null, so the read below throws into
                    // the general catch.
                    SaveTTSSettingsRequestResult Result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveTTSSettingsRequestResult>(response.Content));

                    IsSaveTTSSettingsBusy = false;

                    return Result.SaveTTSSettingsResult;
                }
                catch (System.Net.WebException webEx)
                {
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        // The message here uses a lowercase server, unlike SaveWSED and
                        // SaveWarehouse, so anything matching log text exactly must allow both
                        // spellings.
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx.ToString(), webEx.Message);
                    }

                    IsSaveTTSSettingsBusy = false;

                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    // Logged under SaveTTSSettingsSync.
                    SetError.NewError("SaveTTSSettingsSync", ex.ToString(), ex.Message);

                    IsSaveTTSSettingsBusy = false;

                    return 0;
                }
            }
            else
            {
                // Busy skip; the caller gets 0 with no log entry.
                return 0;
            }
        }




        /// <summary>
        /// Posts the DataSet to SaveWMSVariables and returns SaveWMSVariablesResult, or 0 when busy
        /// or on error. Its flag is named IsWMSVariablesBusy, without the Save prefix the earlier
        /// methods use.
        /// </summary>
        public async Task<int> SaveWMSVariables(DataSet dataSet)
        {

            if (IsWMSVariablesBusy == false)
            {
                IsWMSVariablesBusy = true;
                try
                {
                    // Serialized with Json.NET as a single indented string, like the other saves.
                    var serializedText = JsonConvert.SerializeObject(dataSet, Formatting.Indented);

                    SaveWMSVariablesRequest = new RestRequest("SaveWMSVariables", Method.POST);
                    SaveWMSVariablesRequest.Resource = "SaveWMSVariables";
                    SaveWMSVariablesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveWMSVariablesRequest.AddJsonBody(new { dataset = serializedText });
                    SaveWMSVariablesRequest.Timeout = 100000;


                    var response = await client.ExecuteAsync(SaveWMSVariablesRequest);

                    // Reply type SaveWMSVariablesRequestResult; its SaveWMSVariablesResult
                    // property is the return value.
                    SaveWMSVariablesRequestResult Result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveWMSVariablesRequestResult>(response.Content));

                    IsWMSVariablesBusy = false;

                    return Result.SaveWMSVariablesResult;
                }
                catch (System.Net.WebException webEx)
                {
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx.ToString(), webEx.Message);
                    }

                    // Cleared for every WebException, whether or not its status matched a branch
                    // above.
                    IsWMSVariablesBusy = false;

                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    // Logged under SaveWMSVariablesSync.
                    SetError.NewError("SaveWMSVariablesSync", ex.ToString(), ex.Message);

                    IsWMSVariablesBusy = false;

                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }





        /// <summary>
        /// Posts the DataSet to SaveWMSRules and returns SaveWMSRulesResult, or 0 when
        /// IsWMSRulesBusy is already set or the call fails.
        /// </summary>
        public async Task<int> SaveWMSRules(DataSet dataSet)
        {

            if (IsWMSRulesBusy == false)
            {
                IsWMSRulesBusy = true;
                try
                {
                    var serializedText = JsonConvert.SerializeObject(dataSet, Formatting.Indented);
                    

                    SaveWMSRulesRequest = new RestRequest("SaveWMSRules", Method.POST);
                    SaveWMSRulesRequest.Resource = "SaveWMSRules";
                    SaveWMSRulesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveWMSRulesRequest.AddJsonBody(new { dataset = serializedText });
                    // 100 seconds, in milliseconds.
                    SaveWMSRulesRequest.Timeout = 100000;


                    var response = await client.ExecuteAsync(SaveWMSRulesRequest);

                    // A reply that does not parse into SaveWMSRulesRequestResult leaves Result
                    // null and reaches the general catch.
                    SaveWMSRulesRequestResult Result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveWMSRulesRequestResult>(response.Content));

                    IsWMSRulesBusy = false;

                    return Result.SaveWMSRulesResult;
                }
                catch (System.Net.WebException webEx)
                {
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx.ToString(), webEx.Message);
                    }

                    IsWMSRulesBusy = false;

                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    // Logged under SaveWMSRulesSync.
                    SetError.NewError("SaveWMSRulesSync", ex.ToString(), ex.Message);

                    IsWMSRulesBusy = false;

                    return 0;
                }
            }
            else
            {
                // Busy skip with no request and no log entry.
                return 0;
            }
        }





        /// <summary>
        /// Posts the DataSet to SaveBO2WMS and returns SaveBO2WMSResult, or 0 when busy or on
        /// error. It has its own flag, IsBO2WMSBusy, so it can run at the same time as SaveWMS2BO.
        /// </summary>
        public async Task<int> SaveBO2WMS(DataSet dataSet)
        {

            if (IsBO2WMSBusy == false)
            {
                IsBO2WMSBusy = true;
                try
                {
                    var serializedText = JsonConvert.SerializeObject(dataSet, Formatting.Indented);

                    // Route SaveBO2WMS, set both here and in the Resource line that follows.
                    SaveBO2WMSRequest = new RestRequest("SaveBO2WMS", Method.POST);
                    SaveBO2WMSRequest.Resource = "SaveBO2WMS";
                    SaveBO2WMSRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveBO2WMSRequest.AddJsonBody(new { dataset = serializedText });
                    SaveBO2WMSRequest.Timeout = 100000;


                    var response = await client.ExecuteAsync(SaveBO2WMSRequest);

                    // The integer in SaveBO2WMSResult is passed through to the caller unchanged.
                    SaveBO2WMSRequestResult Result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveBO2WMSRequestResult>(response.Content));

                    IsBO2WMSBusy = false;

                    return Result.SaveBO2WMSResult;
                }
                catch (System.Net.WebException webEx)
                {
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx.ToString(), webEx.Message);
                    }

                    IsBO2WMSBusy = false;

                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    // Logged under SaveBO2WMSSync.
                    SetError.NewError("SaveBO2WMSSync", ex.ToString(), ex.Message);

                    IsBO2WMSBusy = false;

                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }






        /// <summary>
        /// Posts the DataSet to SaveWMS2BO and returns SaveWMS2BOResult, or 0 when IsWMS2BOBusy is
        /// set or the call fails. It mirrors SaveBO2WMS with a separate flag and request field.
        /// </summary>
        public async Task<int> SaveWMS2BO(DataSet dataSet)
        {

            if (IsWMS2BOBusy == false)
            {
                IsWMS2BOBusy = true;
                try
                {
                    var serializedText = JsonConvert.SerializeObject(dataSet, Formatting.Indented);

                    SaveWMS2BORequest = new RestRequest("SaveWMS2BO", Method.POST);
                    SaveWMS2BORequest.Resource = "SaveWMS2BO";
                    SaveWMS2BORequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The DataSet goes as a JSON string inside the dataset property, the same body
                    // shape as every other save.
                    SaveWMS2BORequest.AddJsonBody(new { dataset = serializedText });
                    SaveWMS2BORequest.Timeout = 100000;


                    var response = await client.ExecuteAsync(SaveWMS2BORequest);

                    // Reply type SaveWMS2BORequestResult; a null Result sends control to the
                    // general catch.
                    SaveWMS2BORequestResult Result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveWMS2BORequestResult>(response.Content));

                    IsWMS2BOBusy = false;

                    return Result.SaveWMS2BOResult;
                }
                catch (System.Net.WebException webEx)
                {
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx.ToString(), webEx.Message);
                    }

                    IsWMS2BOBusy = false;

                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    // Logged under SaveWMS2BOSync.
                    SetError.NewError("SaveWMS2BOSync", ex.ToString(), ex.Message);

                    IsWMS2BOBusy = false;

                    return 0;
                }
            }
            else
            {
                // Busy skip, returning the same 0 as a failure.
                return 0;
            }
        }


#endregion


#region ItemsGrid Requests

        /// <summary>
        /// Queries SearchItemsAlnoRex with a GET and returns the matching items as a DataSet built
        /// from XML in the reply, or null when busy or on error. PAGE and LOT default to empty
        /// strings, which still appear in the URL as empty parameters.
        /// </summary>
        public async Task<DataSet> SearchItems(string CODE, string DESCR, string BRWID, string USERNAME, string PAGE = "", string LOT = "")
        {

            if (IsSearchItemsBusy == false)
            {
                // IsSearchItemsBusy lets only one item search run at a time; overlapping calls get
                // null.
                IsSearchItemsBusy = true;
                try
                {

                    // The route given here is replaced by the Resource template on the next line.
                    SearchItemsRequest = new RestRequest("SearchItemsAlnoRex", Method.GET);
                    // The query string is a template, and each {NAME} placeholder is filled by the
                    // matching AddUrlSegment call below. Every placeholder needs a segment, or the
                    // literal braces stay in the URL. For example, CODE "A1", DESCR "", BRWID "3",
                    // USERNAME "u" with the defaults gives
                    // SearchItemsAlnoRex?CODE=A1&DESCR=&BRWID=3&USERNAME=u&PAGE=&LOT=
                    SearchItemsRequest.Resource = "SearchItemsAlnoRex?CODE={CODE}&DESCR={DESCR}&BRWID={BRWID}&USERNAME={USERNAME}&PAGE={PAGE}&LOT={LOT}";
                    SearchItemsRequest.AddUrlSegment("CODE", CODE);
                    SearchItemsRequest.AddUrlSegment("DESCR", DESCR);
                    SearchItemsRequest.AddUrlSegment("BRWID", BRWID);
                    SearchItemsRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchItemsRequest.AddUrlSegment("PAGE", PAGE);
                    SearchItemsRequest.AddUrlSegment("LOT", LOT);
                    // 100 seconds, in milliseconds.
                    SearchItemsRequest.Timeout = 100000;


                    var response = await client.ExecuteAsync(SearchItemsRequest);

                    // The non-generic DeserializeObject returns object, hence the cast. If the
                    // body yields no object, Result is null and the ToString call below throws
                    // into the general catch.
                    GetSearchItemsResult Result = (GetSearchItemsResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchItemsResult)));

                    // Cleared before the XML is parsed, so a parse failure reaches the catch with
                    // the flag already false; the catch clears it again.
                    IsSearchItemsBusy = false;
                    
                    // SearchItemsAlnoRexResult is read through ToString, so the property has to
                    // hold XML text that ReadXml can load.
                    StringReader sr = new StringReader(Result.SearchItemsAlnoRexResult.ToString());
                    DataSet dsItems = new DataSet();

                    // With no schema set up front, ReadXml uses an inline schema in the text if
                    // one is there and otherwise infers tables and columns, so the DataSet's
                    // layout follows whatever the server sends.
                    dsItems.ReadXml(sr);
                
                
                    
                    return dsItems;

                }
                catch (System.Net.WebException webEx)
                {
                    // Only these three statuses are logged; other WebExceptions still clear the
                    // flag and return null.
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx.ToString(), webEx.Message);
                    }

                    IsSearchItemsBusy = false;

                    // Callers must check for null, which covers a busy skip and any failure alike.
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsSearchItemsBusy = false;
                    // Logged under the SearchItems label.
                    SetError.NewError("SearchItems", ex.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                // Returned while another item search holds the flag.
                return null;
            }
        }


        /// <summary>
        /// Fetches one item's details by itemID with a GET and returns them as a DataSet parsed
        /// from the XML in GetItemDetailsResult, or null when busy or on error.
        /// </summary>
        public async Task<DataSet> GetItemDetails(string itemID)
        {

            if (IsGetItemDetailsBusy == false)
            {
                // IsGetItemDetailsBusy is separate from the search flag, so a detail lookup can
                // run during an item search.
                IsGetItemDetailsBusy = true;
                try
                {


                    ItemDetailsRequest = new RestRequest("GetItemDetails", Method.GET);
                    // The {itemID} placeholder is filled by the segment added next; the names must
                    // match, or the braces stay in the URL.
                    ItemDetailsRequest.Resource = "GetItemDetails?itemID={itemID}";
                    ItemDetailsRequest.AddUrlSegment("itemID", itemID);
                    ItemDetailsRequest.Timeout = 100000;


                    var response = await client.ExecuteAsync(ItemDetailsRequest);

                    // A body that yields no object leaves Result null, so the ToString call below
                    // throws into the general catch.
                    ItemDetailsResult Result = (ItemDetailsResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(ItemDetailsResult)));

                    IsGetItemDetailsBusy = false;
                    
                    // GetItemDetailsResult has to hold XML text; its ToString output is what
                    // ReadXml parses.
                    StringReader sr = new StringReader(Result.GetItemDetailsResult.ToString());
                    DataSet dsItemDetails = new DataSet();

                    // Tables and columns come from the XML itself, as in SearchItems.
                    dsItemDetails.ReadXml(sr);


                    return dsItemDetails;

                }
                catch (System.Net.WebException webEx)
                {
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx.ToString(), webEx.Message);
                    }

                    IsGetItemDetailsBusy = false;

                    // A null here means the request failed or the reply could not be parsed.
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsGetItemDetailsBusy = false;
                    // Logged under the GetItemDetails label.
                    SetError.NewError("GetItemDetails", ex.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }


#endregion

#region CustomersGrid Requests

        /// <summary>
        /// Searches customers by CODE, NAME and AFM with a GET and returns the matches as a DataSet
        /// built from the XML in SearchCustomersResult, or null when busy or on error.
        /// </summary>
        public async Task<DataSet> SearchCustomers(string CODE, string NAME, string AFM)
        {

            if (IsSearchCustomersBusy == false)
            {
                // IsSearchCustomersBusy limits this method to one call at a time; overlapping
                // calls return null.
                IsSearchCustomersBusy = true;
                try
                {

                    SearchCustomersRequest = new RestRequest("SearchCustomers", Method.GET);
                    // Each {NAME} placeholder is filled by the matching segment below; all three
                    // are always added, so an empty argument gives an empty parameter.
                    SearchCustomersRequest.Resource = "SearchCustomers?CODE={CODE}&NAME={NAME}&AFM={AFM}";
                    SearchCustomersRequest.AddUrlSegment("CODE", CODE);
                    SearchCustomersRequest.AddUrlSegment("NAME", NAME);
                    SearchCustomersRequest.AddUrlSegment("AFM", AFM);
                    SearchCustomersRequest.Timeout = 100000;


                    var response = await client.ExecuteAsync(SearchCustomersRequest);

                    // A null Result makes the ToString call below throw into the general catch.
                    GetSearchCustomersResult Result = (GetSearchCustomersResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchCustomersResult)));

                    IsSearchCustomersBusy = false;



                    // SearchCustomersResult is read as XML text through ToString.
                    StringReader sr = new StringReader(Result.SearchCustomersResult.ToString());
                    DataSet dsCustomers = new DataSet();

                    // The DataSet's tables follow the structure of the XML the server returns.
                    dsCustomers.ReadXml(sr);

                    return dsCustomers;

                }
                catch (System.Net.WebException webEx)
                {
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx.ToString(), webEx.Message);
                    }

                    IsSearchCustomersBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsSearchCustomersBusy = false;
                    // Logged under the SearchCustomers label.
                    SetError.NewError("SearchCustomers", ex.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {

                // Busy skip with no request and no log entry.
                return null;
            }
        }


#endregion


        #region SuppliersGrid Requests

        /// <summary>
        /// Mirrors SearchCustomers against the SearchSuppliers endpoint with the same three
        /// parameters and its own flag, so a customer search and a supplier search can run at the
        /// same time.
        /// </summary>
        public async Task<DataSet> SearchSuppliers(string CODE, string NAME, string AFM)
        {

            if (IsSearchSuppliersBusy == false)
            {
                IsSearchSuppliersBusy = true;
                try
                {

                    SearchSuppliersRequest = new RestRequest("SearchSuppliers", Method.GET);
                    // The same CODE, NAME, AFM template as the customer search, filled by the
                    // three segments below.
                    SearchSuppliersRequest.Resource = "SearchSuppliers?CODE={CODE}&NAME={NAME}&AFM={AFM}";
                    SearchSuppliersRequest.AddUrlSegment("CODE", CODE);
                    SearchSuppliersRequest.AddUrlSegment("NAME", NAME);
                    SearchSuppliersRequest.AddUrlSegment("AFM", AFM);
                    SearchSuppliersRequest.Timeout = 100000;


                    var response = await client.ExecuteAsync(SearchSuppliersRequest);

                    // A null Result makes the ToString call below throw into the general catch.
                    GetSearchSuppliersResult Result = (GetSearchSuppliersResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchSuppliersResult)));

                    IsSearchSuppliersBusy = false;


                    // SearchSuppliersResult has to hold XML text for ReadXml to load.
                    StringReader sr = new StringReader(Result.SearchSuppliersResult.ToString());
                    DataSet dsSuppliers = new DataSet();

                    dsSuppliers.ReadXml(sr);

                    return dsSuppliers;

                }
                catch (System.Net.WebException webEx)
                {
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx.ToString(), webEx.Message);
                    }

                    IsSearchSuppliersBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsSearchSuppliersBusy = false;
                    // Logged under the SearchSuppliers label.
                    SetError.NewError("SearchSuppliers", ex.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {

                // Returned while another supplier search holds the flag.
                return null;
            }
        }


        #endregion



    }
}
