/*
 * Continues the request class with methods that post a DataSet to a save endpoint and two methods
 * that run a search. Each save method serializes its DataSet to JSON text and wraps it under a key
 * specific to that endpoint. It then posts the body on the shared client and returns the int
 * member of the deserialized reply, or 0 when busy or on failure. The search methods build a GET
 * query from their arguments, read XML out of the JSON reply with DTDs prohibited, and return a
 * DataSet or null. Each method owns one busy flag, which it sets before its first await and clears
 * on every return path.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Threading.Tasks;
using System.Xml;
using Newtonsoft.Json;

using CrystalDecisions.Shared;
using RestSharp;

namespace AlnoRexWMS.Functions
{
    public partial class RestRequests
    {
        /// <summary>
        /// Posts the DataSet JSON to SaveWSER under the key SetWSEReceiptHeader and returns the int
        /// in SaveWSERResult.
        /// </summary>
        public async Task<int> SaveWSER(DataSet dataSet)
        {
            if (!IsSaveWSERBusy)
            {
                IsSaveWSERBusy = true;

                try
                {
                    // Indented formatting only adds whitespace inside the string value. It makes
                    // the body larger without changing the data.
                    var data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveWSERRequest = new RestRequest("SaveWSER", Method.POST);
                    SaveWSERRequest.Resource = "SaveWSER";
                    SaveWSERRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The anonymous property name becomes the JSON key the service reads, giving
                    // {"SetWSEReceiptHeader":"{...}"}. Renaming it changes the request the server
                    // receives.
                    SaveWSERRequest.AddJsonBody(new { SetWSEReceiptHeader = (data) });
                    SaveWSERRequest.Timeout = 100000;

                    // The flag stays true for the whole await. That is what turns away any call
                    // that arrives while this request is still pending.
                    var getResult = await client.ExecuteAsync(SaveWSERRequest);

                    var response = getResult;

                    // The non-generic-looking parse runs as an awaited task. A body that is empty
                    // or not the expected JSON leaves result null or throws, and either way the
                    // general catch returns 0.
                    SaveWSERRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveWSERRequestResult>(response.Content));

                    IsSaveWSERBusy = false;
                    return result.SaveWSERResult;
                }
                catch (WebException ex)
                {
                    // Statuses other than these three are neither printed nor passed to SetError.
                    // The method still clears its flag and returns 0.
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

                    IsSaveWSERBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    // The Sync suffix in the label matches the other save methods, so failures
                    // from all of them can be found by that pattern.
                    SetError.NewError("SaveWSERSync", ex?.ToString(), ex.Message);

                    IsSaveWSERBusy = false;
                    return 0;
                }
            }
            else
            {
                // This branch is reached only while a call is already in flight. Nothing is sent
                // and 0 is returned.
                return 0;
            }
        }


     

        /// <summary>
        /// Posts the DataSet JSON to SaveWSED under the key SetWSEReceiptDetail and returns
        /// SaveWSEDResult. It returns 0 when busy or on failure.
        /// </summary>
        public async Task<int> SaveWSED(DataSet dataSet)
        {
            if (!IsSaveWSEDBusy)
            {
                IsSaveWSEDBusy = true;

                try
                {
                    var data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveWSEDRequest = new RestRequest("SaveWSED", Method.POST);
                    SaveWSEDRequest.Resource = "SaveWSED";
                    SaveWSEDRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The key SetWSEReceiptDetail separates this body from SaveWSER's
                    // SetWSEReceiptHeader. Apart from the endpoint, it is the only difference
                    // between the two requests.
                    SaveWSEDRequest.AddJsonBody(new { SetWSEReceiptDetail = (data) });
                    SaveWSEDRequest.Timeout = 100000;

                    var getResult = await client.ExecuteAsync(SaveWSEDRequest);

                    var response = getResult;

                    SaveWSEDRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveWSEDRequestResult>(response.Content));

                    IsSaveWSEDBusy = false;
                    return result.SaveWSEDResult;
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
                        // This method, SaveWarehouse and SaveArea spell the text "Server" with a
                        // capital S. Log searches for the connection failure should ignore case.
                        Console.WriteLine("Can't connect to Server");
                        SetError.NewError("Can't connect to Server", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString(), ex.Message);
                    }

                    IsSaveWSEDBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    SetError.NewError("SaveWSEDSync", ex?.ToString(), ex.Message);

                    IsSaveWSEDBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }


      
        /// <summary>
        /// Posts the DataSet JSON to SaveWarehouse under the key SetWarehouse and returns
        /// SaveWarehouseResult. It returns 0 when busy or on failure.
        /// </summary>
        public async Task<int> SaveWarehouse(DataSet dataSet)
        {
            if (!IsSaveWarehouseBusy)
            {
                IsSaveWarehouseBusy = true;

                try
                {
                    var data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveWarehouseRequest = new RestRequest("SaveWarehouse", Method.POST);
                    SaveWarehouseRequest.Resource = "SaveWarehouse";
                    SaveWarehouseRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveWarehouseRequest.AddJsonBody(new { SetWarehouse = (data) });
                    SaveWarehouseRequest.Timeout = 100000;

                    var getResult = await client.ExecuteAsync(SaveWarehouseRequest);

                    var response = getResult;

                    SaveWarehouseRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveWarehouseRequestResult>(response.Content));

                    IsSaveWarehouseBusy = false;
                    // Reached only after a reply that parses. The flag has already been cleared,
                    // so the next save can start as soon as this value returns.
                    return result.SaveWarehouseResult;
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

                    IsSaveWarehouseBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    SetError.NewError("SaveWarehouseSync", ex?.ToString(), ex.Message);

                    IsSaveWarehouseBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
    
    /// <summary>
    /// Posts the DataSet JSON to SaveArea under the key SetArea and returns SaveAreaResult. Its own
    /// flag and request field follow the same pattern as the other save methods.
    /// </summary>
    public async Task<int> SaveArea(DataSet dataSet)
    {
        if (!IsSaveAreaBusy)
        {
            IsSaveAreaBusy = true;

            try
            {
                var data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                SaveAreaRequest = new RestRequest("SaveArea", Method.POST);
                SaveAreaRequest.Resource = "SaveArea";
                SaveAreaRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                SaveAreaRequest.AddJsonBody(new { SetArea = (data) });
                SaveAreaRequest.Timeout = 100000;

                var getResult = await client.ExecuteAsync(SaveAreaRequest);

                var response = getResult;

                // A reply without the expected object leaves result null. The access to
                // SaveAreaResult two lines down then throws and ends in the general catch.
                SaveAreaRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveAreaRequestResult>(response.Content));

                IsSaveAreaBusy = false;
                return result.SaveAreaResult;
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

                IsSaveAreaBusy = false;
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex?.ToString());
                SetError.NewError("SaveAreaSync", ex?.ToString(), ex.Message);

                IsSaveAreaBusy = false;
                return 0;
            }
        }
        else
        {
            return 0;
        }
    }


        /// <summary>
        /// Posts the DataSet JSON to SaveTTSSettings under the key SetTTSSettings and returns
        /// SaveTTSSettingsResult. It returns 0 when busy or on failure.
        /// </summary>
        public async Task<int> SaveTTSSettings(DataSet dataSet)
        {
            if (!IsSaveTTSSettingsBusy)
            {
                IsSaveTTSSettingsBusy = true;

                try
                {
                    var data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveTTSSettingsRequest = new RestRequest("SaveTTSSettings", Method.POST);
                    SaveTTSSettingsRequest.Resource = "SaveTTSSettings";
                    SaveTTSSettingsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveTTSSettingsRequest.AddJsonBody(new { SetTTSSettings = (data) });
                    SaveTTSSettingsRequest.Timeout = 100000;

                    var getResult = await client.ExecuteAsync(SaveTTSSettingsRequest);

                    var response = getResult;

                    SaveTTSSettingsRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveTTSSettingsRequestResult>(response.Content));

                    IsSaveTTSSettingsBusy = false;
                    return result.SaveTTSSettingsResult;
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

                    // The flag is cleared only after logging, so while SetError.NewError runs, a
                    // new call to this method still sees it as busy.
                    IsSaveTTSSettingsBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    SetError.NewError("SaveTTSSettingsSync", ex?.ToString(), ex.Message);

                    IsSaveTTSSettingsBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }


 

        /// <summary>
        /// Posts the DataSet JSON to SaveWMSVariables and is guarded by IsWMSVariablesBusy. The
        /// JSON key SetWmsVariables uses a lower-case "ms", unlike the method name.
        /// </summary>
        public async Task<int> SaveWMSVariables(DataSet dataSet)
        {
            if (!IsWMSVariablesBusy)
            {
                IsWMSVariablesBusy = true;

                try
                {
                    var data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveWMSVariablesRequest = new RestRequest("SaveWMSVariables", Method.POST);
                    SaveWMSVariablesRequest.Resource = "SaveWMSVariables";
                    SaveWMSVariablesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveWMSVariablesRequest.AddJsonBody(new { SetWmsVariables = (data) });
                    SaveWMSVariablesRequest.Timeout = 100000;

                    var getResult = await client.ExecuteAsync(SaveWMSVariablesRequest);

                    var response = getResult;

                    SaveWMSVariablesRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveWMSVariablesRequestResult>(response.Content));

                    IsWMSVariablesBusy = false;
                    // Returns the service's int unchanged. Only the failure and busy paths produce
                    // the 0 that callers cannot tell apart from a real 0.
                    return result.SaveWMSVariablesResult;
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

                    IsWMSVariablesBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    SetError.NewError("SaveWMSVariablesSync", ex?.ToString(), ex.Message);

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
        /// Posts the DataSet JSON to SaveWMSRules under the key SetWmsRules and is guarded by
        /// IsWMSRulesBusy. It returns SaveWMSRulesResult, or 0 when busy or on failure.
        /// </summary>
        public async Task<int> SaveWMSRules(DataSet dataSet)
        {
            if (!IsWMSRulesBusy)
            {
                IsWMSRulesBusy = true;

                try
                {
                    var data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveWMSRulesRequest = new RestRequest("SaveWMSRules", Method.POST);
                    SaveWMSRulesRequest.Resource = "SaveWMSRules";
                    SaveWMSRulesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveWMSRulesRequest.AddJsonBody(new { SetWmsRules = (data) });
                    SaveWMSRulesRequest.Timeout = 100000;

                    var getResult = await client.ExecuteAsync(SaveWMSRulesRequest);

                    var response = getResult;

                    SaveWMSRulesRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveWMSRulesRequestResult>(response.Content));

                    IsWMSRulesBusy = false;
                    return result.SaveWMSRulesResult;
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

                    IsWMSRulesBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    SetError.NewError("SaveWMSRulesSync", ex?.ToString(), ex.Message);

                    IsWMSRulesBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }


      

        /// <summary>
        /// Posts the DataSet JSON to SaveBO2WMS under the key SetBO2WMSItemData and is guarded by
        /// IsBO2WMSBusy. It returns SaveBO2WMSResult, or 0 when busy or on failure.
        /// </summary>
        public async Task<int> SaveBO2WMS(DataSet dataSet)
        {
            if (!IsBO2WMSBusy)
            {
                IsBO2WMSBusy = true;

                try
                {
                    var data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveBO2WMSRequest = new RestRequest("SaveBO2WMS", Method.POST);
                    SaveBO2WMSRequest.Resource = "SaveBO2WMS";
                    SaveBO2WMSRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // For example, a DataSet with table T and row A=1 is sent as
                    // {"SetBO2WMSItemData":"{ \"T\": [ { \"A\": 1 } ] }"} with line breaks inside
                    // the string.
                    SaveBO2WMSRequest.AddJsonBody(new { SetBO2WMSItemData = (data) });
                    SaveBO2WMSRequest.Timeout = 100000;

                    var getResult = await client.ExecuteAsync(SaveBO2WMSRequest);

                    var response = getResult;

                    SaveBO2WMSRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveBO2WMSRequestResult>(response.Content));

                    IsBO2WMSBusy = false;
                    return result.SaveBO2WMSResult;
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

                    IsBO2WMSBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    SetError.NewError("SaveBO2WMSSync", ex?.ToString(), ex.Message);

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
        /// Mirror of SaveBO2WMS for the SaveWMS2BO endpoint. It sends the key SetWMS2BOItemData, is
        /// guarded by IsWMS2BOBusy, and returns SaveWMS2BOResult or 0.
        /// </summary>
        public async Task<int> SaveWMS2BO(DataSet dataSet)
        {
            if (!IsWMS2BOBusy)
            {
                IsWMS2BOBusy = true;

                try
                {
                    var data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveWMS2BORequest = new RestRequest("SaveWMS2BO", Method.POST);
                    SaveWMS2BORequest.Resource = "SaveWMS2BO";
                    SaveWMS2BORequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveWMS2BORequest.AddJsonBody(new { SetWMS2BOItemData = (data) });
                    SaveWMS2BORequest.Timeout = 100000;

                    var getResult = await client.ExecuteAsync(SaveWMS2BORequest);

                    var response = getResult;

                    SaveWMS2BORequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveWMS2BORequestResult>(response.Content));

                    IsWMS2BOBusy = false;
                    return result.SaveWMS2BOResult;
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

                    IsWMS2BOBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    SetError.NewError("SaveWMS2BOSync", ex?.ToString(), ex.Message);

                    IsWMS2BOBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }


       
        /// <summary>
        /// Queries SearchItemsAlnoRex and returns, as a DataSet, the XML that the service
        /// wraps in its JSON reply. It returns null when a search is already running or on any
        /// failure, so callers must check for null. PAGE and LOT default to empty strings and are
        /// still sent as empty query values.
        /// </summary>
        public async Task<DataSet> SearchItems(string CODE, string DESCR, string BRWID, string USERNAME, string PAGE = "", string LOT = "")
        {
            if (!IsSearchItemsBusy)
            {
                IsSearchItemsBusy = true;

                try
                {
                    // The endpoint name SearchItemsAlnoRex differs from the method name, and the
                    // reply member read below, SearchItemsAlnoRexResult, follows the endpoint.
                    SearchItemsRequest = new RestRequest("SearchItemsAlnoRex", Method.GET);
                    // This template replaces the constructor's bare path. Each {NAME} placeholder
                    // is filled only by an AddUrlSegment call with the same name. For example,
                    // CODE "A1", BRWID "2", USERNAME "u" and the rest empty gives
                    // SearchItemsAlnoRex?CODE=A1&DESCR=&BRWID=2&USERNAME=u&PAGE=&LOT=.
                    SearchItemsRequest.Resource = "SearchItemsAlnoRex?CODE={CODE}&DESCR={DESCR}&BRWID={BRWID}&USERNAME={USERNAME}&PAGE={PAGE}&LOT={LOT}";
                    SearchItemsRequest.AddUrlSegment("CODE", CODE);
                    SearchItemsRequest.AddUrlSegment("DESCR", DESCR);
                    SearchItemsRequest.AddUrlSegment("BRWID", BRWID);
                    SearchItemsRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchItemsRequest.AddUrlSegment("PAGE", PAGE);
                    SearchItemsRequest.AddUrlSegment("LOT", LOT);
                    
                    SearchItemsRequest.Timeout = 100000;

                    var getResult = await client.ExecuteAsync(SearchItemsRequest);

                    var response = getResult;

                    // The object-returning DeserializeObject overload is cast back to the wrapper
                    // type. A null result passes the cast and only fails at the member access
                    // below.
                    GetSearchItemsResult result = (GetSearchItemsResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchItemsResult)));

                    // Cleared before the XML load. A reply that fails to parse still ends with the
                    // flag false, because the general catch clears it again.
                    IsSearchItemsBusy = false;

                    // ToString on the result member yields the XML text. A missing member throws
                    // here, and the general catch returns null.
                    StringReader reader = new StringReader(result.SearchItemsAlnoRexResult.ToString());
                    DataSet dsItems = new DataSet();

                    // Prohibit makes any DOCTYPE in the reply throw an XmlException, and the null
                    // resolver stops external references from being fetched. Such a failure ends
                    // in the general catch as null.
                    dsItems.ReadXml(XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));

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

                    IsSearchItemsBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    IsSearchItemsBusy = false;
                    SetError.NewError("SearchItems", ex?.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                // This branch is reached only while a search is in flight. Nothing is sent and
                // null is returned.
                return null;
            }
        }


    
        /// <summary>
        /// Searches customers by CODE, NAME and AFM and returns the rows as a DataSet, or null when
        /// busy or on failure. NAME "N1" with the other two empty gives
        /// SearchCustomers?CODE=&amp;NAME=N1&amp;AFM=.
        /// </summary>
        public async Task<DataSet> SearchCustomers(string CODE, string NAME, string AFM)
        {
            if (!IsSearchCustomersBusy)
            {
                IsSearchCustomersBusy = true;

                try
                {
                    SearchCustomersRequest = new RestRequest("SearchCustomers", Method.GET);
                    // Every placeholder is always sent, even when its value is empty, so the
                    // service receives all three keys on each call.
                    SearchCustomersRequest.Resource = "SearchCustomers?CODE={CODE}&NAME={NAME}&AFM={AFM}";
                    SearchCustomersRequest.AddUrlSegment("CODE", CODE);
                    SearchCustomersRequest.AddUrlSegment("NAME", NAME);
                    SearchCustomersRequest.AddUrlSegment("AFM", AFM);
                    SearchCustomersRequest.Timeout = 100000;

                    var getResult = await client.ExecuteAsync(SearchCustomersRequest);

                    var response = getResult;

                    // Same cast pattern as SearchItems. The wrapper's SearchCustomersResult member
                    // must hold the XML text for the load below to succeed.
                    GetSearchCustomersResult result = (GetSearchCustomersResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchCustomersResult)));

                    IsSearchCustomersBusy = false;

                    StringReader reader = new StringReader(result.SearchCustomersResult.ToString());
                    DataSet dsCustomers = new DataSet();

                    // Uses the same reader settings as SearchItems, so a DOCTYPE in the customer
                    // reply also throws and returns null.
                    dsCustomers.ReadXml(XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));

                    return dsCustomers;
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

                    // Reached for any WebException status, including the ones not printed above.
                    // The flag is cleared and the caller gets the same null as when busy.
                    IsSearchCustomersBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    // Here the flag is cleared before SetError.NewError, so a call made while
                    // logging is in progress can already start a new search.
                    IsSearchCustomersBusy = false;
                    SetError.NewError("SearchCustomers", ex?.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                // Reached only while a customer search is in flight. Nothing is sent and null is
                // returned.
                return null;
            }
        }
    }
}
