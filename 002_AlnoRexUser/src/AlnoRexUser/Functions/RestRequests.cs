/*
 * Wraps calls to a REST service whose base address is read from the ServerIP column of the first
 * row of the Service table in ReadXml.Connection, and one RestClient is shared by all the methods.
 * Each method builds a new RestRequest, either fills query placeholders with AddUrlSegment or, for
 * login, puts a JSON body on it, sends it with a 100-second timeout, and deserializes the JSON
 * reply into a wrapper type. The list and search methods then take the wrapped value's text, parse
 * it as XML into a new DataSet and return that, while login returns the User held in its wrapper.
 * Each method is guarded by its own busy flag, so an overlapping call to the same method returns
 * null at once instead of sending a second request. Both catch blocks of each method clear that
 * flag and return null.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using RestSharp;
using System.Windows;
using Newtonsoft.Json;
using AlnoRexUser.Entities;
using AlnoRexWMS.Settings;

namespace AlnoRexUser.Functions
{
    public partial class RestRequests
    {
        /// <summary>
        /// Shared by every request method below. It stays null when the constructor's settings
        /// lookup fails, and then each method's call on it throws inside its try, ends in the
        /// general catch and returns null.
        /// </summary>
        private RestClient client;

        /// <summary>
        /// One request field per endpoint. The methods shown here assign a new RestRequest to their
        /// field on every call, so no query value or timeout from an earlier call is sent again.
        /// </summary>
        private RestRequest ComInvoiceRequest;
        private RestRequest ItemInvoiceRequest;
        private RestRequest FinInvoiceRequest;
        private RestRequest InvoiceLinesRequest;
        private RestRequest SearchCustomersRequest;
        private RestRequest CustomerSitesRequest;
        private RestRequest SearchSuppliersRequest;
        private RestRequest SupplierSitesRequest;
        private RestRequest ComInvoiceTypesRequest;
        private RestRequest ItemInvoiceTypesRequest;
        private RestRequest GetWarehouseRequest;
        private RestRequest GetShippingMethodRequest;
        private RestRequest GetSalesmenRequest;
        private RestRequest GetPaymentMethodsRequest;
        private RestRequest SearchItemsRequest;
        private RestRequest SearchLotRequest;
        private RestRequest PostComInvoiceRequest;
        private RestRequest PostItemInvoiceRequest;
        private RestRequest ItemDetailsRequest;
        private RestRequest PostAddBarcodeRequest;
        private RestRequest CustomersDetailsRequest;
        private RestRequest PostCreateCustomerRequest;
        private RestRequest FillMobileComboboxRequest;
        private RestRequest SaveMBSettingsRequest;
        private RestRequest GetBackOfficeSettingsComboboxesRequest;
        private RestRequest SaveLinkShippingPaymentRequest;
        private RestRequest SaveLinkDotPickingRequest;
        private RestRequest BrowserRequest;
        private RestRequest DetailsBrowserRequest;
        private RestRequest UpdateQueryRequest;
        private RestRequest RemoveItemFromDocRequest;
        private RestRequest SaveDevicesRequest;
        private RestRequest DeleteInvoiceRequest;
        private RestRequest DeleteFinInvoiceRequest;
        private RestRequest UpdateFormNameRequest;
        private RestRequest GetPrinterNameRequest;
        private RestRequest SetErrorRequest;
        private RestRequest CheckMobileConnectionRequest;
        private RestRequest CheckBackOfficeConnectionRequest;
        private RestRequest RExTestRequest;
        private RestRequest SENTestRequest;
        private RestRequest PylonTestRequest;
        private RestRequest Soft1TestRequest;
        private RestRequest LoginRequest;
        private RestRequest GetServiceXmlRequest;
        private RestRequest PostCreateItemRequest;
        private RestRequest ActionNotificationRequest;
        private RestRequest SaveBrowsersRequest;
        private RestRequest SaveBrowsersLayoutRequest;
        private RestRequest PostCreateLotRequest;
        private RestRequest LotDetailsRequest;
        private RestRequest SearchHistoryLotRequest;
        private RestRequest UpdateItemBalanceDetailsRequest;
        private RestRequest UpdateItemDimensionsDetailsRequest;
        private RestRequest SearchHistoryItemStoreRequest;
        private RestRequest SummaryReportsRequest;
        private RestRequest SummaryReportLinesRequest;
        private RestRequest PostSummaryReportRequest;
        private RestRequest PostCheckDeleteSummaryReportRequest;
        private RestRequest DeleteSummaryReportRequest;
        private RestRequest RemoveItemFromSummaryReportRequest;
        private RestRequest SaveXPrintFormVariablesRequest;
        private RestRequest UpdateItemPriceDetailsRequest;
        private RestRequest UpdateItemAADEDetailsRequest;
        private RestRequest GetLicenceRequest;
        private RestRequest GetMacAddressRequest;
        private RestRequest PostRemoveBarcodeRequest;
        private RestRequest PostAddSetItemRequest;
        private RestRequest UpdateItemAlterCodesRequest;
        private RestRequest GetServiceFilesRequest;
        private RestRequest SaveXPrintCollectionsFormVariablesRequest;
        private RestRequest EnableOrDisableItemCustomerRequest;
        private RestRequest ClearMbSyncErrorTypesRequest;
        private RestRequest SendDocToAADERequest;
        private RestRequest SaveQuickPlanRequest;
        private RestRequest QuickDocRequest;
        private RestRequest PostGetCustomerByAADERequest;
        private RestRequest FillBackOfficeComboboxRequest;
        private RestRequest SearchAppointmentsRequest;
        private RestRequest RenderReportRequest;
        private RestRequest SavePrintParametersRequest;
        private RestRequest InsertInventoryToERPRequest;

        /// <summary>
        /// Busy flags, one per request. A method sets its flag before sending and clears it when it
        /// finishes, and while the flag is set, another call to that same method returns null
        /// without contacting the server. Example: two GetComInvoices calls started back to back
        /// without awaiting give the second one null, and a call made after the first has finished
        /// proceeds normally. Flags of different methods are independent, so GetComInvoices and
        /// GetItemInvoices can be in flight together.
        /// </summary>
        private bool IsComInvoiceBusy = false;
        private bool IsItemInvoiceBusy = false;
        private bool IsFinInvoiceBusy = false;
        private bool IsInvoiceLinesBusy = false;
        private bool IsSearchCustomersBusy = false;
        private bool IsCustomerSitesBusy = false;
        private bool IsSearchSuppliersBusy = false;
        private bool IsSupplierSitesBusy = false;
        private bool IsComInvoiceTypesBusy = false;
        private bool IsItemInvoiceTypesBusy = false;
        private bool IsGetWarehouseBusy = false;
        private bool IsGetShippingMethodBusy = false;
        private bool IsGetSalesmenBusy = false;
        private bool IsGetPaymentMethodsBusy = false;
        private bool IsSearchItemsBusy = false;
        private bool IsSearchLotBusy = false;
        private bool IsPostComInvoiceBusy = false;
        private bool IsPostItemInvoiceBusy = false;
        private bool IsGetItemDetailsBusy = false;
        private bool IsPostAddBarcodeBusy = false;
        private bool IsGetCustomerDetailsBusy = false;
        private bool IsPostCreateCustomerBusy = false;
        private bool IsFillMobileComboboxBusy = false;
        private bool IsSaveMBSettingsBusy = false;
        private bool IsGetBackOfficeSettingsComboboxes = false;
        private bool IsSaveLinkShippingPaymentBusy = false;
        private bool IsSaveLinkDotPickingBusy = false;
        private bool IsBrowserBusy = false;
        private bool IsDetailsBrowserBusy = false;
        private bool IsUpdateQueryBusy = false;
        private bool IsRemoveItemFromDocBusy = false;
        private bool IsSaveDevicesBusy = false;
        private bool IsDeleteInvoiceBusy = false;
        private bool IsDeleteFinInvoiceBusy = false;
        private bool IsUpdateFormNameBusy = false;
        private bool IsGetPrinterNameBusy = false;
        private bool IsSetErrorBusy = false;
        private bool IsCheckMobileConnectionBusy = false;
        private bool IsCheckBackOfficeConnectionBusy = false;
        private bool IsRExTestBusy = false;
        private bool IsSENTestBusy = false;
        private bool IsPylonTestBusy = false;
        private bool IsSoft1TestBusy = false;
        private bool IsLoginBusy = false;
        private bool IsGetServiceXmlBusy = false;
        private bool IsPostCreateItemBusy = false;
        private bool IsActionNotificationBusy = false;
        private bool IsSaveBrowsersBusy = false;
        private bool IsSaveBrowsersLayoutBusy = false;
        private bool IsPostCreateLotBusy = false;
        private bool IsGetLotDetailsBusy = false;
        private bool IsSearchHistoryLotBusy = false;
        private bool IsUpdateItemBalanceDetailsBusy = false;
        private bool IsUpdateItemDimensionsDetailsBusy = false;
        private bool IsSearchHistoryItemStoreBusy = false;
        private bool IsSummaryReportsBusy = false;
        private bool IsSummaryReportLinesBusy = false;
        private bool IsPostSummaryReportBusy = false;
        private bool IsPostCheckDeleteSummaryReportBusy = false;
        private bool IsDeleteSummaryReportBusy = false;
        private bool IsRemoveItemFromSummaryReportBusy = false;
        private bool IsSaveXPrintFormVariablesBusy = false;
        private bool IsUpdateItemPriceDetailsBusy = false;
        private bool IsUpdateItemAADEDetailsBusy = false;
        private bool IsGetLicenceBusy = false;
        private bool IsGetMacAddressBusy = false;
        private bool IsPostRemoveBarcodeBusy = false;
        private bool IsPostAddSetItemBusy = false;
        private bool IsUpdateItemAlterCodesBusy = false;
        private bool IsGetServiceFilesBusy = false;
        private bool IsSaveXPrintCollectionsFormVariablesBusy = false;
        private bool IsEnableOrDisableItemCustomerBusy = false;
        private bool IsClearMbSyncErrorTypesBusy = false;
        private bool IsSendDocToAADEBusy = false;
        private bool IsSaveQuickPlanBusy = false;
        private bool IsQuickDocBusy = false;
        private bool IsPostGetCustomerByAADEBusy = false;
        private bool IsFillBackOfficeComboboxBusy = false;
        private bool IsSearchAppointmentsBusy = false;
        private bool IsRenderReportBusy = false;
        private bool IsSavePrintParametersBusy = false;
        private bool IsInsertInventoryToERPBusy = false;

        
        /// <summary>
        /// Builds the shared client from the stored service settings. No request is sent here.
        /// </summary>
        public RestRequests()
        {
            try
            {
                // Only the first row of the Service table is read. A missing table or an empty one
                // makes this step or Rows[0] throw, and the catch below handles it.
                DataTable dt = ReadXml.Connection.Tables["Service"];
                DataRow dr = dt.Rows[0];
                string ip = dr["ServerIP"].ToString();

                // The ServerIP value becomes the base URL, and each request's Resource string is
                // appended to it.
                client = new RestClient(ip);
            }
            catch (Exception ex)
            {
                // The failure is only written to the console. The object is still constructed,
                // with client left null.
                Console.WriteLine(ex.Message);
            }
        }


        /// <summary>
        /// Posts the credentials and returns the User from the reply's MobileLoginResult. It
        /// returns null when a login is already running, when the request throws, or when the reply
        /// can't be read. Unlike the list methods, failures here are only printed and are not
        /// passed to SetError.NewError.
        /// </summary>
        public async Task<User> MobileLogin(string Username, string Password)
        {

            if (IsLoginBusy == false)
            {
                IsLoginBusy = true;
                try
                {
                    // Each call builds a new request object. The body and the timeout from an
                    // earlier call therefore never carry over.
                    LoginRequest = new RestRequest("MobileLogin", Method.POST);
                    // The user name and password travel in the JSON body, not in the URL.
                    LoginRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    LoginRequest.AddJsonBody(new { Username, Password });
                    // The RestSharp timeout is in milliseconds, so this is 100 seconds, the same
                    // limit every method in this file sets.
                    LoginRequest.Timeout = 100000;

                    // ExecuteTaskAsync sends the POST and completes with the response object,
                    // whose Content string is parsed on the next line.
                    var response = await client.ExecuteTaskAsync(LoginRequest);

                    // Deserialization runs as a separate task started with Task.Factory.StartNew
                    // and is awaited. If the body deserializes to null, reading MobileLoginResult
                    // below throws and the general catch returns null. If only that member is
                    // absent, null is returned directly.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<LoginResult>(response.Content));

                    // The flag is cleared before returning so that the next login attempt is not
                    // refused.
                    IsLoginBusy = false;
                    return result.MobileLoginResult;
                }
                catch (WebException ex)
                {
                    // Only three statuses get their own message. A WebException with any other
                    // status prints nothing but still clears the flag and returns null.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        System.Console.WriteLine("Connection canceled (timeout)");
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        System.Console.WriteLine("Can't connect to server");
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        System.Console.WriteLine("Timeout");
                    }
                    IsLoginBusy = false;
                    return null;

                }
                catch (Exception ex)
                {
                    // All other failures end here, including unreadable JSON and a null client.
                    System.Console.WriteLine(ex?.ToString());
                    IsLoginBusy = false;
                    return null;
                }
            }
            else
            { 
                // Reached without any request while a login is in flight. By its return value
                // alone, the caller can't tell this apart from a failed login.
                return null;
            }
        }



        /// <summary>
        /// Queries GetComInvoices with twelve filter values and returns the reply as a DataSet, or
        /// null when busy or on failure. dottype is the first query value, and the other eleven are
        /// the same ones GetItemInvoices sends.
        /// </summary>
        public async Task<DataSet> GetComInvoices(string dottype, string DotIDs, string CusName, string CusCode,
            string SupName, string SupCode, string DateFrom, string DateTo, string WarIDs, string War2IDs, string BRWID, string USERNAME)
        {
            if (IsComInvoiceBusy == false)
            {

                IsComInvoiceBusy = true;
                try
                {
                    // The resource given to the constructor is replaced on the next line by a
                    // template whose query string holds {name} placeholders, and each
                    // AddUrlSegment call fills the placeholder of the same name.
                    ComInvoiceRequest = new RestRequest("GetComInvoices", Method.GET);
                    // Placeholder names must match the AddUrlSegment names exactly, so renaming
                    // one side alone leaves that placeholder unfilled. Example: dottype "1" and
                    // DotIDs "5" give GetComInvoices?dottype=1&DotIDs=5&… appended to the ServerIP
                    // base.
                    ComInvoiceRequest.Resource = "GetComInvoices?dottype={dottype}&DotIDs={DotIDs}&CusName={CusName}&CusCode={CusCode}&SupName={SupName}&SupCode={SupCode}&DateFrom={DateFrom}&DateTo={DateTo}&WarIDs={WarIDs}&War2IDs={War2IDs}&BRWID={BRWID}&USERNAME={USERNAME}";
                    ComInvoiceRequest.AddUrlSegment("dottype", dottype);
                    ComInvoiceRequest.AddUrlSegment("DotIDs", DotIDs);
                    ComInvoiceRequest.AddUrlSegment("CusName", CusName);
                    ComInvoiceRequest.AddUrlSegment("CusCode", CusCode);
                    ComInvoiceRequest.AddUrlSegment("SupName", SupName);
                    ComInvoiceRequest.AddUrlSegment("SupCode", SupCode);
                    ComInvoiceRequest.AddUrlSegment("DateFrom", DateFrom);
                    ComInvoiceRequest.AddUrlSegment("DateTo", DateTo);
                    ComInvoiceRequest.AddUrlSegment("WarIDs", WarIDs);
                    ComInvoiceRequest.AddUrlSegment("War2IDs", War2IDs);
                    ComInvoiceRequest.AddUrlSegment("BRWID", BRWID);
                    ComInvoiceRequest.AddUrlSegment("USERNAME", USERNAME);
                    ComInvoiceRequest.Timeout = 100000;

                    // ExecuteAsync completes with the response object, and its Content string is
                    // what the next line deserializes.
                    var response = await client.ExecuteAsync(ComInvoiceRequest);

                    // The non-generic DeserializeObject overload returns object, hence the cast to
                    // ComInvoicesResult.
                    var result = (ComInvoicesResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(ComInvoicesResult)));

                    // The flag is cleared before the XML is read. If reading throws, the general
                    // catch clears it again and returns null.
                    IsComInvoiceBusy = false;

                    // GetComInvoicesResult carries XML text, which ToString yields.
                    // DataSet.ReadXml builds tables and columns from it, inferring them unless the
                    // XML holds an inline schema. A null GetComInvoicesResult makes ToString
                    // throw, and that ends in the general catch.
                    StringReader reader = new StringReader(result.GetComInvoicesResult.ToString());
                    DataSet dsComInvoices = new DataSet();
                    dsComInvoices.ReadXml(reader);

                    return dsComInvoices;

                }
                catch (WebException ex)
                {
                    // For each of the three recognised statuses, a short label, the full exception
                    // text and the message are printed and passed to SetError.NewError.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        System.Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        System.Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        System.Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString(), ex.Message);
                    }

                    IsComInvoiceBusy = false;
                    return null;

                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    // The method name is the label for every other failure, such as a null client,
                    // unreadable JSON or malformed XML.
                    SetError.NewError("GetComInvoices", ex?.ToString(), ex.Message);
                    IsComInvoiceBusy = false;
                    return null;
                }
            }
            else 
            {
                // Returned without any request while a previous GetComInvoices call is still
                // running.
                return null;
            }
        }



        /// <summary>
        /// Same flow as GetComInvoices against the GetItemInvoices endpoint, without dottype. The
        /// reply's GetItemInvoicesResult text becomes the returned DataSet.
        /// </summary>
        public async Task<DataSet> GetItemInvoices(string DotIDs, string CusName, string CusCode, string SupName, string SupCode, string DateFrom, string DateTo, string WarIDs, string War2IDs, string BRWID, string USERNAME)
        {
            if (IsItemInvoiceBusy == false)
            {

                IsItemInvoiceBusy = true;
                try
                {
                    ItemInvoiceRequest = new RestRequest("GetItemInvoices", Method.GET);
                    // Eleven placeholders, each filled by one AddUrlSegment call below in the same
                    // order as the template.
                    ItemInvoiceRequest.Resource = "GetItemInvoices?DotIDs={DotIDs}&CusName={CusName}&CusCode={CusCode}&SupName={SupName}&SupCode={SupCode}&DateFrom={DateFrom}&DateTo={DateTo}&WarIDs={WarIDs}&War2IDs={War2IDs}&BRWID={BRWID}&USERNAME={USERNAME}";
                    ItemInvoiceRequest.AddUrlSegment("DotIDs", DotIDs);
                    ItemInvoiceRequest.AddUrlSegment("CusName", CusName);
                    ItemInvoiceRequest.AddUrlSegment("CusCode", CusCode);
                    ItemInvoiceRequest.AddUrlSegment("SupName", SupName);
                    ItemInvoiceRequest.AddUrlSegment("SupCode", SupCode);
                    ItemInvoiceRequest.AddUrlSegment("DateFrom", DateFrom);
                    ItemInvoiceRequest.AddUrlSegment("DateTo", DateTo);
                    ItemInvoiceRequest.AddUrlSegment("WarIDs", WarIDs);
                    ItemInvoiceRequest.AddUrlSegment("War2IDs", War2IDs);
                    ItemInvoiceRequest.AddUrlSegment("BRWID", BRWID);
                    ItemInvoiceRequest.AddUrlSegment("USERNAME", USERNAME);
                    ItemInvoiceRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(ItemInvoiceRequest);

                    // The cast matches the wrapper to this endpoint. A reply shaped for another
                    // wrapper leaves GetItemInvoicesResult null, and the ToString call below then
                    // throws.
                    var result = (ItemInvoicesResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(ItemInvoicesResult)));

                    IsItemInvoiceBusy = false;

                    // The XML text is parsed into a new DataSet, so each call returns its own
                    // instance and never one shared with an earlier call.
                    StringReader reader = new StringReader(result.GetItemInvoicesResult.ToString());
                    DataSet dsItemInvoices = new DataSet();
                    dsItemInvoices.ReadXml(reader);

                    return dsItemInvoices;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        System.Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        System.Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        System.Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString(), ex.Message);
                    }

                    // Cleared for every WebException status, including those the branches above
                    // don't log.
                    IsItemInvoiceBusy = false;
                    return null;

                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    // This label tells these failures apart from those of the other methods that
                    // report through SetError.NewError.
                    SetError.NewError("GetItemInvoices", ex?.ToString(), ex.Message);
                    IsItemInvoiceBusy = false;
                    return null;
                }
            }
            else
            {
                // Busy case: no request is made.
                return null;
            }
        }



        /// <summary>
        /// Queries GetFinInvoices with seven filters. Unlike the two methods above, it sends no
        /// supplier or warehouse values, and it returns the reply's GetFinInvoicesResult text
        /// parsed as a DataSet.
        /// </summary>
        public async Task<DataSet> GetFinInvoices(string DotIDs, string CusName, string CusCode, string DateFrom, string DateTo , string BRWID, string USERNAME)
        {
            if (IsFinInvoiceBusy == false)
            {

                IsFinInvoiceBusy = true;
                try
                {
                    FinInvoiceRequest = new RestRequest("GetFinInvoices", Method.GET);
                    // Example: DotIDs "7" and CusCode "C10" give
                    // GetFinInvoices?DotIDs=7&CusName=…&CusCode=C10&… with the remaining
                    // placeholders filled by the calls below.
                    FinInvoiceRequest.Resource = "GetFinInvoices?DotIDs={DotIDs}&CusName={CusName}&CusCode={CusCode}&DateFrom={DateFrom}&DateTo={DateTo}&BRWID={BRWID}&USERNAME={USERNAME}";
                    FinInvoiceRequest.AddUrlSegment("DotIDs", DotIDs);
                    FinInvoiceRequest.AddUrlSegment("CusName", CusName);
                    FinInvoiceRequest.AddUrlSegment("CusCode", CusCode);
                    FinInvoiceRequest.AddUrlSegment("DateFrom", DateFrom);
                    FinInvoiceRequest.AddUrlSegment("DateTo", DateTo);
                    FinInvoiceRequest.AddUrlSegment("BRWID", BRWID);
                    FinInvoiceRequest.AddUrlSegment("USERNAME", USERNAME);
                    FinInvoiceRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(FinInvoiceRequest);

                    // The deserialization runs as its own task and is awaited before the flag is
                    // cleared.
                    var result = (FinInvoicesResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(FinInvoicesResult)));

                    IsFinInvoiceBusy = false;

                    // The value is read as XML text. Anything that is not well-formed XML makes
                    // ReadXml throw, and the general catch handles it.
                    StringReader reader = new StringReader(result.GetFinInvoicesResult.ToString());
                    DataSet dsFinInvoices = new DataSet();
                    dsFinInvoices.ReadXml(reader);

                    return dsFinInvoices;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        System.Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        System.Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        System.Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString(), ex.Message);
                    }

                    // The flag is reset on this path as well, so a failed call does not block
                    // later ones.
                    IsFinInvoiceBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    // Reported under the method name, with the full exception text and its
                    // message.
                    SetError.NewError("GetFinInvoices", ex?.ToString(), ex.Message);
                    IsFinInvoiceBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }



        /// <summary>
        /// Takes a single document id and returns that document's lines as a DataSet, or null when
        /// busy or on failure.
        /// </summary>
        public async Task<DataSet> GetInvoiceLines(string DOCID)
        {
            if (IsInvoiceLinesBusy == false)
            {

                IsInvoiceLinesBusy = true;
                try
                {
                    InvoiceLinesRequest = new RestRequest("GetInvoiceLines", Method.GET);
                    InvoiceLinesRequest.Resource = "GetInvoiceLines?DOCID={DOCID}";
                    // Example: DOCID "42" yields GetInvoiceLines?DOCID=42 relative to the server
                    // base.
                    InvoiceLinesRequest.AddUrlSegment("DOCID", DOCID);
                    InvoiceLinesRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(InvoiceLinesRequest);

                    // Expects a JSON object with a GetInvoiceLinesResult member holding the XML
                    // text.
                    var result = (InvoiceLinesResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(InvoiceLinesResult)));

                    IsInvoiceLinesBusy = false;

                    // The returned DataSet's tables come entirely from the XML, so their names and
                    // columns follow whatever the server sends.
                    StringReader reader = new StringReader(result.GetInvoiceLinesResult.ToString());
                    DataSet dsInvoiceLines = new DataSet();
                    dsInvoiceLines.ReadXml(reader);

                    return dsInvoiceLines;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        System.Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        System.Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        System.Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString(), ex.Message);
                    }

                    IsInvoiceLinesBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    // In this method, and in the two searches below, the flag is cleared before
                    // SetError.NewError is called.
                    IsInvoiceLinesBusy = false;
                    SetError.NewError("GetInvoiceLines", ex?.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }



        /// <summary>
        /// Searches customers by CODE, NAME and AFM, scoped by BRWID and USERNAME, and returns the
        /// matches as a DataSet, or null when busy or on failure.
        /// </summary>
        public async Task<DataSet> SearchCustomers(string CODE, string NAME, string AFM, string BRWID, string USERNAME)
        {
            if (IsSearchCustomersBusy == false)
            {

                IsSearchCustomersBusy = true;
                try
                {
                    SearchCustomersRequest = new RestRequest("SearchCustomers", Method.GET);
                    // All five values are placed in the query string through placeholders. No
                    // request body is sent.
                    SearchCustomersRequest.Resource = "SearchCustomers?CODE={CODE}&NAME={NAME}&AFM={AFM}&BRWID={BRWID}&USERNAME={USERNAME}";
                    SearchCustomersRequest.AddUrlSegment("CODE", CODE);
                    SearchCustomersRequest.AddUrlSegment("NAME", NAME);
                    SearchCustomersRequest.AddUrlSegment("AFM", AFM);
                    SearchCustomersRequest.AddUrlSegment("BRWID", BRWID);
                    SearchCustomersRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchCustomersRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SearchCustomersRequest);

                    // Here the wrapper type is GetSearchCustomersResult and its member is
                    // SearchCustomersResult, the reverse of the naming pattern used by the invoice
                    // methods.
                    var result = (GetSearchCustomersResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchCustomersResult)));

                    IsSearchCustomersBusy = false;

                    // The member's XML text is parsed into a new DataSet. A null member makes
                    // ToString throw, and the general catch returns null.
                    StringReader reader = new StringReader(result.SearchCustomersResult.ToString());
                    DataSet dsCustomers = new DataSet();
                    dsCustomers.ReadXml(reader);

                    return dsCustomers;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        System.Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        System.Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        System.Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString(), ex.Message);
                    }

                    // Cleared on every WebException, whatever its status.
                    IsSearchCustomersBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    IsSearchCustomersBusy = false;
                    // Reported under the method name after the flag has been cleared.
                    SetError.NewError("SearchCustomers", ex?.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }



        /// <summary>
        /// Same flow as SearchCustomers for the SearchSuppliers endpoint, with the same five query
        /// values. Its own busy flag lets a customer search and a supplier search run at the same
        /// time.
        /// </summary>
        public async Task<DataSet> SearchSuppliers(string CODE, string NAME, string AFM, string BRWID, string USERNAME)
        {
            if (IsSearchSuppliersBusy == false)
            {

                IsSearchSuppliersBusy = true;
                try
                {
                    SearchSuppliersRequest = new RestRequest("SearchSuppliers", Method.GET);
                    // Placeholder names match the five AddUrlSegment calls below one for one.
                    SearchSuppliersRequest.Resource = "SearchSuppliers?CODE={CODE}&NAME={NAME}&AFM={AFM}&BRWID={BRWID}&USERNAME={USERNAME}";
                    SearchSuppliersRequest.AddUrlSegment("CODE", CODE);
                    SearchSuppliersRequest.AddUrlSegment("NAME", NAME);
                    SearchSuppliersRequest.AddUrlSegment("AFM", AFM);
                    SearchSuppliersRequest.AddUrlSegment("BRWID", BRWID);
                    SearchSuppliersRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchSuppliersRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SearchSuppliersRequest);

                    // The wrapper type is GetSearchSuppliersResult, and its SearchSuppliersResult
                    // member carries the XML text.
                    var result = (GetSearchSuppliersResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchSuppliersResult)));

                    IsSearchSuppliersBusy = false;

                    // The XML text is parsed into a new DataSet that the caller receives.
                    StringReader reader = new StringReader(result.SearchSuppliersResult.ToString());
                    DataSet dsSuppliers = new DataSet();
                    dsSuppliers.ReadXml(reader);

                    return dsSuppliers;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        System.Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        System.Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        System.Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString(), ex.Message);
                    }

                    // The flag is reset before returning null, so a later search is not refused.
                    IsSearchSuppliersBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    IsSearchSuppliersBusy = false;
                    // The method name is the label for failures other than WebException.
                    SetError.NewError("SearchSuppliers", ex?.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                // Busy case: returns null without contacting the server.
                return null;
            }
        }


    }
}
