/*
 * Wraps a set of server lookups and two invoice uploads, each sent as a RestSharp call through the
 * shared `client` and guarded by its own busy flag. The lookup methods share one path: send a GET
 * with query values filled in from the arguments, deserialize the JSON reply into a wrapper type,
 * and load the XML text held in one wrapper member into a new `DataSet`. The two post methods send
 * an invoice as a JSON body and return the integer the server puts in the reply. Every method
 * clears its busy flag on success and in each catch. Lookups return null and posts return 0 both
 * when the flag is already set and when the call fails, so callers cannot tell the two cases apart
 * from the return value.
 */
using AlnoRexUser.Entities;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace AlnoRexUser.Functions
{
    public partial class RestRequests
    {
        /// <summary>
        /// Looks up lots by code, alternate code, `BRWID` and user name, and returns the server's
        /// XML reply loaded into a `DataSet`; null means the lookup was already running or failed.
        /// </summary>
        public async Task<DataSet> SearchLot(string CODE, string ALTERCODE, string BRWID, string USERNAME)
        {
            // While a previous `SearchLot` call is still awaiting the server, this flag is true
            // and the new call skips straight to the final `else` without sending anything.
            if (!IsSearchLotBusy)
            {
                // The flag is set before the first `await`, so a second call that starts while
                // this one waits sees true and returns null at once.
                IsSearchLotBusy = true;

                try
                {

                    // A new request object is built on every call and stored in the
                    // `SearchLotRequest` field, replacing the one from the previous call.
                    SearchLotRequest = new RestRequest("SearchLot", Method.GET);
                    // The resource is replaced by a template whose `{NAME}` placeholders are
                    // filled in by the `AddUrlSegment` calls below; each placeholder name must
                    // match its segment name exactly or that value is not substituted.
                    SearchLotRequest.Resource = "SearchLot?CODE={CODE}&ALTERCODE={ALTERCODE}&BRWID={BRWID}&USERNAME={USERNAME}";
                    // For example, with `CODE` "A1", `ALTERCODE` "", `BRWID` "3" and `USERNAME`
                    // "user1", the resource becomes
                    // `SearchLot?CODE=A1&ALTERCODE=&BRWID=3&USERNAME=user1`; an empty argument
                    // still leaves its key in the query with no value.
                    SearchLotRequest.AddUrlSegment("CODE", CODE);
                    SearchLotRequest.AddUrlSegment("ALTERCODE", ALTERCODE);
                    SearchLotRequest.AddUrlSegment("BRWID", BRWID);
                    SearchLotRequest.AddUrlSegment("USERNAME", USERNAME);
                    // RestSharp reads `Timeout` in milliseconds, so 100000 allows the request up
                    // to 100 seconds.
                    SearchLotRequest.Timeout = 100000;
                    // Sends the GET through the shared `client`, whose base address is configured
                    // outside this method.
                    IRestResponse response = await client.ExecuteAsync(SearchLotRequest);
                    // The JSON parse is started as its own task and awaited. If the content is not
                    // valid JSON for `GetSearchLotResult`, the exception reaches the general catch
                    // below.
                    GetSearchLotResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetSearchLotResult>(response.Content));

                    // The flag is cleared as soon as the reply is parsed, before the XML step; if
                    // the XML step throws, the catch clears it again, which does no harm.
                    IsSearchLotBusy = false;

                    // `ToString()` on the wrapper member yields the XML text the server embedded
                    // in the JSON. `ReadXml` infers tables and columns from that XML, so the
                    // `DataSet` layout follows whatever elements the server sends.
                    StringReader reader = new StringReader(result.SearchLotResult.ToString());
                    DataSet dsItems = new DataSet();
                    dsItems.ReadXml(reader);
                    return dsItems;

                }
                catch (WebException ex)
                {
                    // Only these three `WebException` statuses are printed and passed to
                    // `SetError.NewError`; any other status falls through with nothing recorded
                    // and still returns null.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex.ToString(), ex.Message);
                    }

                    // Clearing the flag here lets the next `SearchLot` call go through after a
                    // network failure.
                    IsSearchLotBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    // Catches everything else, including a null wrapper or member, which throws on
                    // `ToString()`, and malformed XML thrown by `ReadXml`.
                    Console.WriteLine(ex.ToString());
                    IsSearchLotBusy = false;

                    // The first argument is a fixed label naming the operation, followed by the
                    // full exception text and its message.
                    SetError.NewError("SearchLot", ex.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                // Busy path: no request is made and null is returned, the same value a failure
                // produces.
                return null;
            }
        }
        /// <summary>
        /// Fetches the sites of one customer by `CUSID` and follows the same send, parse and load
        /// steps as `SearchLot`, with its own busy flag and request field.
        /// </summary>
        public async Task<DataSet> GetCustomerSites(string CUSID)
        {
            if (!IsCustomerSitesBusy)
            {
                IsCustomerSitesBusy = true;

                try
                {
                    CustomerSitesRequest = new RestRequest("GetCustomerSites", Method.GET);
                    CustomerSitesRequest.Resource = "GetCustomerSites?CUSID={CUSID}";
                    // A `CUSID` of "12" produces `GetCustomerSites?CUSID=12`.
                    CustomerSitesRequest.AddUrlSegment("CUSID", CUSID);
                    CustomerSitesRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(CustomerSitesRequest);
                    CustomerSitesResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<CustomerSitesResult>(response.Content));

                    IsCustomerSitesBusy = false;

                    // The XML comes from the `GetCustomerSitesResult` member of
                    // `CustomerSitesResult`. If that member is null, `ToString()` throws and the
                    // general catch returns null.
                    StringReader reader = new StringReader(result.GetCustomerSitesResult.ToString());
                    DataSet dsCustomerSites = new DataSet();
                    dsCustomerSites.ReadXml(reader);
                    return dsCustomerSites;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex.ToString(), ex.Message);
                    }

                    // The flag is reset here for every `WebException` status, including those not
                    // reported above.
                    IsCustomerSitesBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsCustomerSitesBusy = false;
                    // The failure is reported under the label "GetCustomerSites".
                    SetError.NewError("GetCustomerSites", ex.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                // Returned without a request while an earlier `GetCustomerSites` call is still
                // pending.
                return null;
            }
        }
        /// <summary>
        /// Fetches the sites of one supplier. The argument and the placeholder are both spelled
        /// `supID` in lower camel case, unlike the upper-case keys in the other lookups, and the
        /// segment name must keep that exact spelling.
        /// </summary>
        public async Task<DataSet> GetSupplierSites(string supID)
        {
            if (!IsSupplierSitesBusy)
            {
                IsSupplierSitesBusy = true;

                try
                {
                    SupplierSitesRequest = new RestRequest("GetSupplierSites", Method.GET);
                    SupplierSitesRequest.Resource = "GetSupplierSites?supID={supID}";
                    // A `supID` of "7" produces `GetSupplierSites?supID=7`.
                    SupplierSitesRequest.AddUrlSegment("supID", supID);
                    SupplierSitesRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(SupplierSitesRequest);
                    SupplierSitesResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SupplierSitesResult>(response.Content));

                    IsSupplierSitesBusy = false;

                    // Reads the XML from `GetSupplierSitesResult` and loads it with the same table
                    // inference as the other lookups.
                    StringReader reader = new StringReader(result.GetSupplierSitesResult.ToString());
                    DataSet dsSupplierSites = new DataSet();
                    dsSupplierSites.ReadXml(reader);
                    return dsSupplierSites;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex.ToString(), ex.Message);
                    }

                    IsSupplierSitesBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsSupplierSitesBusy = false;

                    // The failure is recorded under the label "GetSupplierSites".
                    SetError.NewError("GetSupplierSites", ex.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                // Busy path for supplier sites, with no request and a null result.
                return null;
            }
        }
        /// <summary>
        /// Fetches invoice types filtered by `dottype`, following the same send, parse and load
        /// steps, guarded by `IsComInvoiceTypesBusy`.
        /// </summary>
        public async Task<DataSet> GetComInvoiceTypes(string dottype)
        {
            if (!IsComInvoiceTypesBusy)
            {
                IsComInvoiceTypesBusy = true;

                try
                {
                    ComInvoiceTypesRequest = new RestRequest("GetComInvoiceTypes", Method.GET);
                    ComInvoiceTypesRequest.Resource = "GetComInvoiceTypes?dottype={dottype}";
                    // A `dottype` of "S" produces `GetComInvoiceTypes?dottype=S`.
                    ComInvoiceTypesRequest.AddUrlSegment("dottype", dottype);
                    ComInvoiceTypesRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(ComInvoiceTypesRequest);
                    ComInvoiceTypesResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<ComInvoiceTypesResult>(response.Content));

                    IsComInvoiceTypesBusy = false;

                    // The XML member is `GetComInvoiceTypesResult` on the `ComInvoiceTypesResult`
                    // wrapper.
                    StringReader reader = new StringReader(result.GetComInvoiceTypesResult.ToString());
                    DataSet dsComInvoiceTypes = new DataSet();
                    dsComInvoiceTypes.ReadXml(reader);
                    return dsComInvoiceTypes;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex.ToString(), ex.Message);
                    }

                    IsComInvoiceTypesBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsComInvoiceTypesBusy = false;

                    // This method reports under the label "ComInvoiceTypes" rather than its own
                    // method name, so logs for it should be searched under that label.
                    SetError.NewError("ComInvoiceTypes", ex.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Fetches item invoice types and takes no arguments, so the resource carries no query
        /// string. The endpoint is spelled `GetItemInvoicetypes`, with a lower-case t.
        /// </summary>
        public async Task<DataSet> GetItemInvoicetypes()
        {
            if (!IsItemInvoiceTypesBusy)
            {
                IsItemInvoiceTypesBusy = true;

                try
                {
                    ItemInvoiceTypesRequest = new RestRequest("GetItemInvoicetypes", Method.GET);
                    // Same value as the constructor's resource; there are no placeholders to fill.
                    ItemInvoiceTypesRequest.Resource = "GetItemInvoicetypes";
                    ItemInvoiceTypesRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(ItemInvoiceTypesRequest);
                    ItemInvoiceTypesResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<ItemInvoiceTypesResult>(response.Content));

                    IsItemInvoiceTypesBusy = false;

                    // The reply member is spelled `GetItemInvoiceTypesResult`, with an upper-case
                    // T, unlike the endpoint name.
                    StringReader reader = new StringReader(result.GetItemInvoiceTypesResult.ToString());
                    DataSet dsItemInvoiceTypes = new DataSet();
                    dsItemInvoiceTypes.ReadXml(reader);
                    return dsItemInvoiceTypes;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex.ToString(), ex.Message);
                    }

                    IsItemInvoiceTypesBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsItemInvoiceTypesBusy = false;

                    // Reported under the method's own name, including its lower-case t.
                    SetError.NewError("GetItemInvoicetypes", ex.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Fetches the warehouse list with a bare GET and no arguments, loading the XML into a
        /// `DataSet` the same way as the other lookups.
        /// </summary>
        public async Task<DataSet> GetWarehouse()
        {
            if (!IsGetWarehouseBusy)
            {
                IsGetWarehouseBusy = true;

                try
                {
                    GetWarehouseRequest = new RestRequest("GetWarehouse", Method.GET);
                    GetWarehouseRequest.Resource = "GetWarehouse";
                    GetWarehouseRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(GetWarehouseRequest);
                    WarehouseResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<WarehouseResult>(response.Content));

                    IsGetWarehouseBusy = false;

                    // The XML text comes from `WarehouseResult.GetWarehouseResult`.
                    StringReader reader = new StringReader(result.GetWarehouseResult.ToString());
                    DataSet dsWarehouses = new DataSet();
                    dsWarehouses.ReadXml(reader);
                    return dsWarehouses;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex.ToString(), ex.Message);
                    }

                    IsGetWarehouseBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsGetWarehouseBusy = false;

                    // Reported under the label "GetWarehouse".
                    SetError.NewError("GetWarehouse", ex.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Fetches the shipping methods with a bare GET, guarded by `IsGetShippingMethodBusy`.
        /// </summary>
        public async Task<DataSet> GetShippingMethod()
        {
            if (!IsGetShippingMethodBusy)
            {
                IsGetShippingMethodBusy = true;

                try
                {
                    GetShippingMethodRequest = new RestRequest("GetShippingMethod", Method.GET);
                    GetShippingMethodRequest.Resource = "GetShippingMethod";
                    GetShippingMethodRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(GetShippingMethodRequest);
                    ShippingMethodResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<ShippingMethodResult>(response.Content));

                    IsGetShippingMethodBusy = false;

                    // The XML text comes from `ShippingMethodResult.GetShippingMethodResult`.
                    StringReader reader = new StringReader(result.GetShippingMethodResult.ToString());
                    DataSet dsShippingMethods = new DataSet();
                    dsShippingMethods.ReadXml(reader);
                    return dsShippingMethods;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex.ToString(), ex.Message);
                    }

                    IsGetShippingMethodBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsGetShippingMethodBusy = false;

                    // Reported under the label "GetShippingMethod".
                    SetError.NewError("GetShippingMethod", ex.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Fetches the salesmen list with a bare GET and no arguments.
        /// </summary>
        public async Task<DataSet> GetSalesmen()
        {
            if (!IsGetSalesmenBusy)
            {
                IsGetSalesmenBusy = true;

                try
                {
                    GetSalesmenRequest = new RestRequest("GetSalesmen", Method.GET);
                    GetSalesmenRequest.Resource = "GetSalesmen";
                    GetSalesmenRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(GetSalesmenRequest);
                    SalesmenResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SalesmenResult>(response.Content));

                    IsGetSalesmenBusy = false;

                    // The XML text comes from `SalesmenResult.GetSalesmenResult`.
                    StringReader reader = new StringReader(result.GetSalesmenResult.ToString());
                    DataSet dsSalesmen = new DataSet();
                    dsSalesmen.ReadXml(reader);
                    return dsSalesmen;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex.ToString(), ex.Message);
                    }

                    IsGetSalesmenBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsGetSalesmenBusy = false;

                    // Reported under the label "GetSalesmen".
                    SetError.NewError("GetSalesmen", ex.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Fetches the payment methods with a bare GET and no arguments.
        /// </summary>
        public async Task<DataSet> GetPaymentMethods()
        {
            if (!IsGetPaymentMethodsBusy)
            {
                IsGetPaymentMethodsBusy = true;

                try
                {
                    GetPaymentMethodsRequest = new RestRequest("GetPaymentMethods", Method.GET);
                    GetPaymentMethodsRequest.Resource = "GetPaymentMethods";
                    GetPaymentMethodsRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(GetPaymentMethodsRequest);
                    PaymentMethodsResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<PaymentMethodsResult>(response.Content));

                    IsGetPaymentMethodsBusy = false;

                    // The XML text comes from `PaymentMethodsResult.GetPaymentMethodsResult`.
                    StringReader reader = new StringReader(result.GetPaymentMethodsResult.ToString());
                    DataSet dsPaymentMethods = new DataSet();
                    dsPaymentMethods.ReadXml(reader);
                    return dsPaymentMethods;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex.ToString(), ex.Message);
                    }

                    IsGetPaymentMethodsBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsGetPaymentMethodsBusy = false;

                    // Reported under the label "GetPaymentMethods".
                    SetError.NewError("GetPaymentMethods", ex.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Searches items by code, description, `BRWID` and user name, with an optional page.
        /// `PAGE` defaults to an empty string, so callers that leave it out still send the key.
        /// </summary>
        public async Task<DataSet> SearchItems(string CODE, string DESCR, string BRWID, string USERNAME, string PAGE = "")
        {
            if (!IsSearchItemsBusy)
            {
                IsSearchItemsBusy = true;

                try
                {

                    // The server endpoint is SearchItemsAlnoRex. Its reply member
                    // SearchItemsAlnoRexResult is read below.
                    SearchItemsRequest = new RestRequest("SearchItemsAlnoRex", Method.GET);
                    // Five placeholders are filled below; each one needs a matching
                    // `AddUrlSegment` call, or that value is not substituted.
                    SearchItemsRequest.Resource = "SearchItemsAlnoRex?CODE={CODE}&DESCR={DESCR}&BRWID={BRWID}&USERNAME={USERNAME}&PAGE={PAGE}";
                    SearchItemsRequest.AddUrlSegment("CODE", CODE);
                    SearchItemsRequest.AddUrlSegment("DESCR", DESCR);
                    SearchItemsRequest.AddUrlSegment("BRWID", BRWID);
                    SearchItemsRequest.AddUrlSegment("USERNAME", USERNAME);
                    // When `PAGE` is left at its default, the query ends in `&PAGE=` with an empty
                    // value.
                    SearchItemsRequest.AddUrlSegment("PAGE", PAGE);
                    SearchItemsRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(SearchItemsRequest);
                    GetSearchItemsResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetSearchItemsResult>(response.Content));

                    IsSearchItemsBusy = false;

                    // The reply is deserialized as `GetSearchItemsResult`, but the XML is read
                    // from its `SearchItemsAlnoRexResult` member.
                    StringReader reader = new StringReader(result.SearchItemsAlnoRexResult.ToString());
                    DataSet dsItems = new DataSet();
                    dsItems.ReadXml(reader);
                    return dsItems;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex.ToString(), ex.Message);
                    }

                    IsSearchItemsBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsSearchItemsBusy = false;

                    // Reported under the label "SearchItems", not the endpoint name.
                    SetError.NewError("SearchItems", ex.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                // Busy path: a search already in flight makes this call return null without
                // sending anything.
                return null;
            }
        }
        /// <summary>
        /// Uploads a `ComInvoice` as JSON and returns the integer from the reply's
        /// `InsertComInvoiceResult`. It returns 0 when busy or on any exception, and unlike the
        /// lookups it never calls `SetError.NewError`.
        /// </summary>
        public async Task<int> PostComInvoice(ComInvoice cominvoice)
        {
            if (!IsPostComInvoiceBusy)
            {
                // Set before the request is built, so a second upload started while this one
                // awaits returns 0 at once.
                IsPostComInvoiceBusy = true;

                try
                {
                    PostComInvoiceRequest = new RestRequest("PostMobInsertComInvoice", Method.POST);
                    PostComInvoiceRequest.Resource = "PostMobInsertComInvoice";
                    PostComInvoiceRequest.Timeout = 100000;
                    // Declares the body as UTF-8 JSON to match the body added by `AddJsonBody`.
                    PostComInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");


                    // The body is an object with a single `cominvoice` key holding a copy of the
                    // listed fields, so only these 23 properties are sent. `Lines` is passed
                    // through as it is and serialized along with the rest.
                    PostComInvoiceRequest.AddJsonBody(new
                    {
                        cominvoice = new
                        {
                            ID = cominvoice.ID,
                            Device = cominvoice.Device,
                            Type = cominvoice.Type,
                            Payment = cominvoice.Payment,
                            ShippingMethodID = cominvoice.ShippingMethodID,
                            TransportPurposeID = cominvoice.TransportPurposeID,
                            CustomerID = cominvoice.CustomerID,
                            AddressID = cominvoice.AddressID,
                            SupplierID = cominvoice.SupplierID,
                            SupAddressID = cominvoice.SupAddressID,
                            Date = cominvoice.Date,
                            Time = cominvoice.Time,
                            ExecutionDate = cominvoice.ExecutionDate,
                            SerID = cominvoice.SerID,
                            SerNumber = cominvoice.SerNumber,
                            SellerID = cominvoice.SellerID,
                            isMail = cominvoice.isMail,
                            isPrint = cominvoice.isPrint,
                            Notes = cominvoice.Notes,
                            Discount = cominvoice.Discount,
                            DiscountPercentage = cominvoice.DiscountPercentage,
                            WarID = cominvoice.WarID,
                            Lines = cominvoice.Lines
                        }
                    });

                    // Uses `ExecuteTaskAsync`, while the lookups use `ExecuteAsync`; both return
                    // the response once the POST completes.
                    IRestResponse response = await client.ExecuteTaskAsync(PostComInvoiceRequest);

                    // The reply JSON is parsed into `GetPostComInvoiceResult`; unparsable content
                    // throws into the general catch, which returns 0.
                    GetPostComInvoiceResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostComInvoiceResult>(response.Content));
                    IsPostComInvoiceBusy = false;

                    // The server's integer result is passed back unchanged. The reply carries
                    // nothing else that this method reads.
                    return result.InsertComInvoiceResult;

                }
                catch (WebException ex)
                {
                    // In the post methods, network statuses are only written to the console and
                    // nothing goes to `SetError`.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsPostComInvoiceBusy = false;

                    // Zero doubles as the failure value, so a server result of 0 looks the same to
                    // callers as a failed upload.
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsPostComInvoiceBusy = false;

                    return 0;
                }
            }
            else
            {
                // Returned without a request while an earlier `PostComInvoice` call is still
                // pending.
                return 0;
            }
        }
        /// <summary>
        /// Uploads an `ItemInvoice` the same way as `PostComInvoice`, to
        /// `PostMobInsertItemInvoice`, and returns `InsertItemInvoiceResult`, or 0 when busy or on
        /// failure.
        /// </summary>
        public async Task<int> PostItemInvoice(ItemInvoice iteminvoice)
        {
            if (!IsPostItemInvoiceBusy)
            {
                IsPostItemInvoiceBusy = true;

                try
                {
                    PostItemInvoiceRequest = new RestRequest("PostMobInsertItemInvoice", Method.POST);
                    PostItemInvoiceRequest.Resource = "PostMobInsertItemInvoice";
                    PostItemInvoiceRequest.Timeout = 100000;
                    PostItemInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");


                    // The body wraps 11 copied fields under an `iteminvoice` key; the wrapper name
                    // differs from the one `PostComInvoice` uses.
                    PostItemInvoiceRequest.AddJsonBody(new
                    {
                        iteminvoice = new
                        {
                            ID = iteminvoice.ID,
                            Device = iteminvoice.Device,
                            CounterID = iteminvoice.CounterID,
                            CountNum = iteminvoice.CountNum,
                            WarehouseID = iteminvoice.WarehouseID,
                            DeliveryWarehouseID = iteminvoice.DeliveryWarehouseID,
                            TransportPurposeID = iteminvoice.TransportPurposeID,
                            Type = iteminvoice.Type,
                            Date = iteminvoice.Date,
                            Notes = iteminvoice.Notes,
                            Lines = iteminvoice.Lines
                        }
                    });

                    IRestResponse response = await client.ExecuteTaskAsync(PostItemInvoiceRequest);

                    // Parsed into `GetPostItemInvoiceResult`; a null result here throws and the
                    // general catch returns 0.
                    GetPostItemInvoiceResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostItemInvoiceResult>(response.Content));
                    IsPostItemInvoiceBusy = false;

                    // The server's integer is returned as it is. Callers cannot tell a real 0
                    // apart from a failure.
                    return result.InsertItemInvoiceResult;

                }
                catch (WebException ex)
                {
                    // Network failures are only written to the console and are not recorded
                    // through `SetError`.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsPostItemInvoiceBusy = false;

                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    // Any other error, including a JSON parse failure, is printed and the flag is
                    // cleared before 0 is returned.
                    IsPostItemInvoiceBusy = false;

                    return 0;
                }
            }
            else
            {
                // Busy path: another item invoice upload is still pending, so nothing is sent and
                // 0 is returned.
                return 0;
            }
        }

    }

}
