/*
 * Wraps the HTTP calls that the WMS client makes to its back-end service, and turns each reply
 * into a DataSet, a User or an int. The constructor reads the base URL from the first row of the
 * configuration's Service table and builds the shared client. Every request method then goes
 * through the same steps. It checks and sets its own busy flag, builds a fresh RestRequest with a
 * 100-second timeout, awaits it on client, and deserializes the JSON reply into a wrapper type
 * whose single member carries the payload. Failures are printed to the console and, for all but
 * login, passed to SetError.NewError. They end as null or 0, and the busy flag is cleared again on
 * each path.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Settings;
using Newtonsoft.Json;
using RestSharp;

namespace AlnoRexWMS.Functions
{
    public partial class RestRequests
    {
        /// <summary>
        /// Shared client for every request in this class. Its base URL is the ServerIP value read
        /// by the constructor. It stays null if that read fails, and every method then throws on
        /// first use and returns through its general catch.
        /// </summary>
        RestClient client;
        /// <summary>
        /// Second client with a fixed base address that decodes responses as UTF-8. It is created
        /// in the same try block as client, so a failure reading the Service table leaves both
        /// unset.
        /// </summary>
        RestClient OrganotikiClient;

        #region Requests
        /// <summary>
        /// Each request field is replaced by a new RestRequest on every call of its method, so it
        /// holds only the most recent request and carries nothing from one call to the next.
        /// </summary>
        RestRequest LoginRequest;
        RestRequest BrowserRequest;
        RestRequest DetailsBrowserRequest;

        RestRequest FillMobileComboboxRequest;
        RestRequest FillBackOfficeComboboxRequest;

        RestRequest SaveWDotSettingsRequest;
        RestRequest SaveWSERRequest;
        RestRequest SaveWSEDRequest;
        RestRequest SaveWarehouseRequest;
        RestRequest SaveTTSSettingsRequest;
        RestRequest SaveWMSVariablesRequest;
        RestRequest SaveWMSRulesRequest;
        RestRequest SaveBO2WMSRequest;
        RestRequest SaveWMS2BORequest;
        RestRequest SearchItemsRequest;
        RestRequest ItemDetailsRequest;
        RestRequest PostAddBarcodeRequest;
        RestRequest SaveShelvesRequest;
        RestRequest SearchInvoicesRequest;
        RestRequest SearchShelvesRequest;
        RestRequest WMSInvoiceLinesRequest;
        RestRequest SearchCustomersRequest;
        RestRequest SearchSuppliersRequest;
        RestRequest PostWMSInvoiceRequest;
        RestRequest SaveMBSettingsRequest;
        RestRequest SetErrorRequest;
        RestRequest CheckMobileConnectionRequest;
        RestRequest CheckBackOfficeConnectionRequest;
        RestRequest RExTestRequest;
        RestRequest SENTestRequest;
        RestRequest PylonTestRequest;
        RestRequest Soft1TestRequest;
        RestRequest RemoveItemFromWDodRequest;
        RestRequest PostCheckWMSInvoiceRequest;
        RestRequest SaveWDotRuleRequest;
        RestRequest GetServiceXmlRequest;
        RestRequest UpdateQueryRequest;
        RestRequest GetServiceFilesRequest;
        RestRequest GetServiceFoldersRequest;
        RestRequest SaveBO2WMSAllowedTypesRequest;
        RestRequest SaveWMSUsersRequest;
        RestRequest PostCreateItemRequest;
        RestRequest PostCreateShelfRequest;
        RestRequest PostCheckDeleteWMSInvoiceRequest;
        RestRequest DeleteWMSInvoiceRequest;
        RestRequest EpikairopoiisiWMSInvoiceRequest;
        RestRequest SaveBrowsersRequest;
        RestRequest SaveBrowsersLayoutRequest;
        RestRequest PostAddSetItemRequest;
        RestRequest SaveInventoryCommandRequest;
        RestRequest ActionInventoryCommandRequest;
        RestRequest SearchHistoryItemRequest;
        RestRequest RemoveItemShelfRequest;
        RestRequest UpdateItemBalanceDetailsRequest;
        RestRequest UpdateItemDimensionsDetailsRequest;
        RestRequest ActionNotificationRequest;
        RestRequest PostCheckCancelWMSInvoiceRequest;
        RestRequest CancelWMSInvoiceRequest;
        RestRequest SaveWMSTypesRequest;
        RestRequest CheckDeviceRequest;
        RestRequest GetImageRequest;
        RestRequest SearchPackagingRequest;
        RestRequest SearchLotRequest;
        RestRequest OpenPackagingRequest;
        RestRequest WMSPackageLinesRequest;
        RestRequest SavePackagingRequest;
        RestRequest PostCheckDeletePackageInvoiceRequest;
        RestRequest DeletePackageInvoiceRequest;
        RestRequest SkipPackageInvoiceRequest;
        RestRequest CheckForOpenPackagingRequest;
        RestRequest InNotInProgressPackageInvoiceRequest;
        RestRequest PostCreateLotRequest;
        RestRequest LotDetailsRequest;
        RestRequest SearchHistoryLotRequest;
        RestRequest DefaultItemShelfRequest;
        RestRequest GetLicenceRequest;
        RestRequest GetMacAddressRequest;
        RestRequest PostRemoveBarcodeRequest;
        RestRequest SearchAreasRequest;
        RestRequest PostCreateAreaRequest;
        RestRequest AreaDetailsRequest;
        RestRequest PostAddWarehouseToAreaRequest;
        RestRequest WarDetailsRequest;
        RestRequest PostAddAreaToWarehouseRequest;
        RestRequest UpdateItemAlterCodesRequest;
        RestRequest LinkItemsToAreasRequest;
        RestRequest ReplacementResultsRequest;
        RestRequest SaveReplacementMethodsRequest;
        RestRequest SearchReplacementItemsRequest;
        RestRequest SaveReplacementPlanRequest;
        RestRequest DeleteReplacementPlanRequest;
        RestRequest SaveReplacementCustomVarRequest;
        RestRequest GetSetKitArragmentRequest;
        RestRequest UpdateItemCodeAndDescrRequest;
        RestRequest InsertInventoryToERPRequest;
        RestRequest ClearMbSyncErrorTypesRequest;
        RestRequest SaveBO2WMSExtraRequest;
        RestRequest SaveDevicesRequest;
        RestRequest SaveBarcodePatternsRequest;
        RestRequest SearchSerialNumbersRequest;
        RestRequest SerialNumberDetailsRequest;
        RestRequest PostCreateSerialNumberRequest;
        RestRequest SearchHistorySerialNumberRequest;
        RestRequest SaveQualityAttributesRequest;
        RestRequest SaveQualityCheckTemplateRequest;
        RestRequest SaveItemsPPERequest;
        RestRequest SaveQualityAttrDsRequest;
        RestRequest SaveLotRequest;
        RestRequest SaveSerialNumbersRequest;
        RestRequest CreateShelvesRequest;
        RestRequest PostCreatePalletRequest;

        #endregion

        #region Boolean fields
        
        /// <summary>
        /// One flag per method, paired by use in the code rather than always by name; for example,
        /// IsWMSVariablesBusy guards SaveWMSVariables. A method that tests its flag and finds it
        /// true returns null or 0 at once without sending anything. Each of its return and catch
        /// paths sets the flag back to false.
        /// </summary>
        bool IsLoginBusy = false;
        bool IsBrowserBusy = false;
        bool IsDetailsBrowserBusy = false;

        bool IsFillMobileComboboxBusy = false;
        bool IsFillBackOfficeComboboxBusy = false;

        bool IsSaveWDotSettingsBusy = false;
        bool IsSaveWSERBusy = false;
        bool IsSaveWSEDBusy = false;
        bool IsSaveWarehouseBusy = false;
        bool IsSaveTTSSettingsBusy = false;
        bool IsWMSVariablesBusy = false;
        bool IsWMSRulesBusy = false;
        bool IsBO2WMSBusy = false;
        bool IsWMS2BOBusy = false;
        bool IsSearchItemsBusy = false;
        bool IsGetItemDetailsBusy = false;
        bool IsPostAddBarcodeBusy = false;
        bool IsSaveShelvesBusy = false;
        bool IsSearchInvoicesBusy = false;
        bool IsSearchShelvesBusy = false;
        bool IsWMSInvoiceLinesBusy = false;
        bool IsSearchCustomersBusy = false;
        bool IsSearchSuppliersBusy = false;
        bool IsPostWMSInvoiceBusy = false;
        bool IsSaveMBSettingsBusy = false;
        bool IsSetErrorBusy = false;
        bool IsCheckMobileConnectionBusy = false;
        bool IsCheckBackOfficeConnectionBusy = false;
        bool IsRExTestBusy = false;
        bool IsSENTestBusy = false;
        bool IsPylonTestBusy = false;
        bool IsSoft1TestBusy = false;
        bool IsRemoveItemFromWDodBusy = false;
        bool IsPostCheckWMSInvoiceBusy = false;
        bool IsWDotRuleBusy = false;
        bool IsGetServiceXmlBusy = false;
        bool IsUpdateQueryBusy = false;
        bool IsGetServiceFilesBusy = false;
        bool IsGetServiceFoldersBusy = false;
        bool IsBO2WMSAllowedTypesBusy = false;
        bool IsSaveWMSUsersBusy = false;
        bool IsPostCreateItemBusy = false;
        bool IsPostCreateShelfBusy = false;
        bool IsPostCheckDeleteWMSInvoiceBusy = false;
        bool IsDeleteWMSInvoiceBusy = false;
        bool IsEpikairopoiisiWMSInvoiceBusy = false;
        bool IsSaveBrowsersBusy = false;
        bool IsSaveBrowsersLayoutBusy = false;
        bool IsPostAddSetItemBusy = false;
        bool IsSaveInventoryCommandBusy = false;
        bool IsActionInventoryCommandBusy = false;
        bool IsSearchHistoryItemBusy = false;
        bool IsRemoveItemShelfBusy = false;
        bool IsUpdateItemBalanceDetailsBusy = false;
        bool IsUpdateItemDimensionsDetailsBusy = false;
        bool IsActionNotificationBusy = false;
        bool IsPostCheckCancelWMSInvoiceBusy = false;
        bool IsCancelWMSInvoiceBusy = false;
        bool IsSaveWMSTypesBusy = false;
        bool IsCheckDeviceBusy = false;
        bool IsGetImageBusy = false;
        bool IsSearchPackagingBusy = false;
        bool IsSearchLotBusy = false;
        bool IsOpenPackagingBusy = false;
        bool IsWMSPackageLinesBusy = false;
        bool IsSavePackagingBusy = false;
        bool IsPostCheckDeletePackageInvoiceBusy = false;
        bool IsDeletePackageInvoiceBusy = false;
        bool IsSkipPackageInvoiceBusy = false;
        bool IsCheckForOpenPackagingBusy = false;
        bool IsInNotInProgressPackageInvoiceBusy = false;
        bool IsPostCreateLotBusy = false;
        bool IsGetLotDetailsBusy = false;
        bool IsSearchHistoryLotBusy = false;
        bool IsDefaultItemShelfBusy = false;
        bool IsGetLicenceBusy = false;
        bool IsGetMacAddressBusy = false;
        bool IsPostRemoveBarcodeBusy = false;
        bool IsSearchAreasBusy = false;
        bool IsPostCreateAreaBusy = false;
        bool IsGetAreaDetailsBusy = false;
        bool IsPostAddWarehouseToAreaBusy = false;
        bool IsGetWarDetailsBusy = false;
        bool IsPostAddAreaToWarehouseBusy = false;
        bool IsUpdateItemAlterCodesBusy = false;
        bool IsLinkItemsToAreasBusy = false;
        bool IsReplacementResultsBusy = false;
        bool IsSaveReplacementMethodsBusy = false;
        bool IsSearchReplacementItemsBusy = false;
        bool IsSaveReplacementPlanBusy = false;
        bool IsDeleteReplacementPlanBusy = false;
        bool IsSaveReplacementCustomVarBusy = false;
        bool IsGetSetKitArragmentBusy = false;
        bool IsUpdateItemCodeAndDescrBusy = false;
        bool IsInsertInventoryToERPBusy = false;
        bool IsClearMbSyncErrorTypesBusy = false;
        bool IsBO2WMSExtraBusy = false;
        bool IsSaveDevicesBusy = false;
        bool IsSaveBarcodePatternsBusy = false;
        bool IsSearchSerialNumbersBusy = false;
        bool IsGetSerialNumberDetailsBusy = false;
        bool IsPostCreateSerialNumberBusy = false;
        bool IsSearchHistorySerialNumberBusy = false;
        bool IsSaveQualityAttributesBusy = false;
        bool IsSaveQualityCheckTemplateBusy = false;
        bool SaveItemsPPEBusy = false;
        bool IsSaveQualityAttrDsBusy = false;
        bool IsSaveLotBusy = false;
        bool IsSaveSerialNumbersBusy = false;
        bool IsCreateShelvesBusy = false;
        bool IsPostCreatePalletBusy = false;
        #endregion
        
        /// <summary>
        /// Builds the shared client from configuration. It must run before any request method,
        /// because they all send through client.
        /// </summary>
        public RestRequests()
        {
            try
            {
                // The Service table must exist and have at least one row. A missing table makes
                // the next access throw a NullReferenceException, and an empty one makes Rows[0]
                // throw. Both are caught below.
                var Connection = ReadXml.Connection;
                var Table = Connection.Tables["Service"];
                var row = Table.Rows[0]; 
                // ServerIP is used as-is as the base URL, so it must include the scheme and any
                // path prefix. Each method's resource string is appended to it.
                string ServerIP = row["ServerIP"].ToString();
                client = new RestClient(ServerIP);

                OrganotikiClient = new RestClient("http://203.0.113.10:8581/CommunicationsManager");
                OrganotikiClient.Encoding = Encoding.UTF8;
            }
            catch (Exception ex)
            {
                // Only the message is printed and construction still completes, so a configuration
                // problem shows up later as an exception inside each request method rather than
                // here.
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Posts the credentials as JSON and returns the User found in the reply's
        /// MobileLoginResult. It returns null when a login is already running or on any failure.
        /// Unlike the other methods in this file, its failures are written only to the console and
        /// are not passed to SetError.
        /// </summary>
        public async Task<User> MobileLogin(string Username, string Password)
        {
            // The flag is tested and set before the first await, so a second call made while this
            // one waits for the server sees true and returns null.
            if (!IsLoginBusy)
            {
                IsLoginBusy = true;
                try
                {
                    LoginRequest = new RestRequest("MobileLogin", Method.POST);
                    LoginRequest.Resource = "MobileLogin";
                    LoginRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The anonymous type's property names become the JSON keys. Username "u" and
                    // Password "p" give the body {"Username":"u","Password":"p"}.
                    LoginRequest.AddJsonBody(new
                    {
                        Username,
                        Password
                    });
                    // RestSharp measures Timeout in milliseconds, so 100000 is 100 seconds. Every
                    // request in this class uses the same value.
                    LoginRequest.Timeout = 100000;
                    // This call uses ExecuteTaskAsync where the other methods use ExecuteAsync. In
                    // both cases only the response's Content is read afterwards.
                    IRestResponse data = await client.ExecuteTaskAsync(LoginRequest);
                    IRestResponse response = data;
                    // Parsing runs as a separate task that is awaited. If Content is missing or is
                    // not the expected JSON, either deserialization throws or result is null and
                    // the member access below throws. Both cases end in the general catch.
                    LoginResult result = await Task.Factory.StartNew(() =>
                        JsonConvert.DeserializeObject<LoginResult>(response.Content)
                    );
                    IsLoginBusy = false;
                    return result.MobileLoginResult;
                }
                catch (System.Net.WebException exception)
                {
                    // Only three statuses get a console message. Any other WebException status
                    // falls through silently, but it still clears the flag and returns null.
                    if (exception.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                    }
                    else if (exception.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                    }
                    else if (exception.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                    }
                    IsLoginBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    // ToString includes the exception type, message and stack trace, which is more
                    // than the Message printed by the constructor.
                    Console.WriteLine(ex?.ToString());
                    IsLoginBusy = false;
                    return null;
                }
            }
            else
            {
                // Nothing was sent. A null here looks the same to the caller as a failed login.
                return null;
            }
        }

        /// <summary>
        /// Fetches the browser definition named by CODE. The reply's GetBrowserResult is XML text,
        /// which is loaded into a new DataSet. It returns null when busy or on any failure.
        /// </summary>
        public async Task<DataSet> GetBrowser(string CODE)
        {
            if (!IsBrowserBusy)
            {
                IsBrowserBusy = true;
                try
                {
                    BrowserRequest = new RestRequest("GetBrowser", Method.GET);
                    // This template replaces the constructor's bare path, and AddUrlSegment fills
                    // the {CODE} placeholder. CODE "INV" gives GetBrowser?CODE=INV appended to the
                    // ServerIP base URL.
                    BrowserRequest.Resource = "GetBrowser?CODE={CODE}";
                    BrowserRequest.AddUrlSegment("CODE", CODE);
                    BrowserRequest.Timeout = 100000;
                    IRestResponse data = await client.ExecuteAsync(BrowserRequest);
                    IRestResponse response = data;
                    BrowserResult result = await Task.Factory.StartNew(() =>
                        JsonConvert.DeserializeObject<BrowserResult>(response.Content)
                    );


                    // The flag is cleared before the XML is parsed, so a malformed reply throws
                    // with the flag already false. The general catch then clears it again.
                    IsBrowserBusy = false;
                    // ToString on the result member yields the XML text. A missing member makes
                    // this line throw, and the general catch returns null.
                    StringReader reader = new StringReader(result.GetBrowserResult.ToString());
                    DataSet reqBrowser = new DataSet();
                    // When the XML carries no inline schema, ReadXml infers the tables and columns
                    // from the elements. The DataSet's shape therefore follows whatever the
                    // service returned.
                    reqBrowser.ReadXml(reader);
                    return reqBrowser;
                }
                catch (System.Net.WebException exception)
                {
                    if (exception.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        // The arguments to SetError.NewError are a label for the case, the full
                        // exception text and the short message, in that order. The other methods
                        // here use the same order.
                        SetError.NewError("Connection canceled (timeout)", exception?.ToString(), exception.Message);
                    }
                    else if (exception.Status == System.Net.WebExceptionStatus.ConnectFailure) 
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", exception?.ToString(), exception.Message);
                    }
                    else if (exception.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", exception?.ToString(), exception.Message);
                    }
                    IsBrowserBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    // For general failures the label is the method name, so logged errors show
                    // which call produced them.
                    SetError.NewError("GetBrowser", ex?.ToString(), ex.Message);
                    IsBrowserBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Same steps as GetBrowser with a second query value. CODE "X" and ID "7" give
        /// GetDetailsBrowser?CODE=X&amp;ID=7, and the DataSet is built from
        /// GetDetailsBrowserResult.
        /// </summary>
        public async Task<DataSet> GetDetailsBrowser(string CODE, string ID)
        {
            if (!IsDetailsBrowserBusy)
            {
                IsDetailsBrowserBusy = true;
                try
                {
                    DetailsBrowserRequest = new RestRequest("GetDetailsBrowser", Method.GET);
                    DetailsBrowserRequest.Resource = "GetDetailsBrowser?CODE={CODE}&ID={ID}";
                    DetailsBrowserRequest.AddUrlSegment("CODE", CODE);
                    DetailsBrowserRequest.AddUrlSegment("ID", ID);
                    DetailsBrowserRequest.Timeout = 100000;
                    IRestResponse data = await client.ExecuteAsync(DetailsBrowserRequest);
                    IRestResponse response = data;
                    DetailsBrowserResult result = await Task.Factory.StartNew(() =>
                        JsonConvert.DeserializeObject<DetailsBrowserResult>(response.Content)
                    );


                    // Cleared before the XML load. A parse failure after this point still reaches
                    // the general catch, which clears the flag once more.
                    IsDetailsBrowserBusy = false;
                    StringReader reader = new StringReader(result.GetDetailsBrowserResult.ToString());
                    DataSet reqDetailsBrowser = new DataSet();
                    reqDetailsBrowser.ReadXml(reader);
                    return reqDetailsBrowser;
                }
                catch (System.Net.WebException exception)
                {
                    if (exception.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", exception?.ToString(), exception.Message);
                    }
                    else if (exception.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", exception?.ToString(), exception.Message);
                    }
                    else if (exception.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", exception?.ToString(), exception.Message);
                    }
                    IsDetailsBrowserBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    IsDetailsBrowserBusy = false;
                    SetError.NewError("GetDetailsBrowser", ex?.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Requests the given columns from a table and returns the rows as a DataSet built from the
        /// XML in FillMobileComboboxResult. For example, columns "CODE,DESCR" and table "ITEMS"
        /// fill the template as FillMobileCombobox?columns=CODE,DESCR&amp;table=ITEMS before any
        /// encoding RestSharp applies.
        /// </summary>
        public async Task<DataSet> FillMobileCombobox(string columns, string table)
        {
            // This method sets its flag but never tests it. Overlapping calls each send their own
            // request and each get their own DataSet or null.
            IsFillMobileComboboxBusy = true;
            try
            {
                FillMobileComboboxRequest = new RestRequest("FillMobileCombobox", Method.GET);
                FillMobileComboboxRequest.Resource = "FillMobileCombobox?columns={columns}&table={table}";
                FillMobileComboboxRequest.AddUrlSegment("columns", columns);
                FillMobileComboboxRequest.AddUrlSegment("table", table);
                FillMobileComboboxRequest.Timeout = 100000;
                IRestResponse data = await client.ExecuteAsync(FillMobileComboboxRequest);
                IRestResponse response = data;
                GetFillMobileComboboxResult result = await Task.Factory.StartNew(() =>
                    JsonConvert.DeserializeObject<GetFillMobileComboboxResult>(response.Content)
                );


                IsFillMobileComboboxBusy = false;
                StringReader reader = new StringReader(result.FillMobileComboboxResult.ToString());
                DataSet reqFillMobileCombobox = new DataSet();
                reqFillMobileCombobox.ReadXml(reader);
                return reqFillMobileCombobox;
            }
            catch (System.Net.WebException exception)
            {
                if (exception.Status == System.Net.WebExceptionStatus.RequestCanceled)
                {
                    Console.WriteLine("Connection canceled (timeout)");
                    // The columns and table values are appended to the logged message, so a failed
                    // lookup can be matched to the query that produced it. The same suffix is
                    // added in every branch below.
                    SetError.NewError("Connection canceled (timeout)", exception?.ToString(), exception.Message + " Columns :" + columns + " Table :" + table);
                }
                else if (exception.Status == System.Net.WebExceptionStatus.ConnectFailure)
                {
                    Console.WriteLine("Can't connect to server");
                    SetError.NewError("Can't connect to server", exception?.ToString(), exception.Message + " Columns :" + columns + " Table :" + table);
                }
                else if (exception.Status == System.Net.WebExceptionStatus.Timeout)
                {
                    Console.WriteLine("Timeout");
                    SetError.NewError("Timeout", exception?.ToString(), exception.Message + " Columns :" + columns + " Table :" + table);
                }
                IsFillMobileComboboxBusy = false;
                return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex?.ToString());
                SetError.NewError("FillMobileCombobox", ex?.ToString(), ex.Message + " Columns :" + columns + " Table :" + table);
                IsFillMobileComboboxBusy = false;
                return null;
            }
        }

        /// <summary>
        /// Same request shape as FillMobileCombobox against the FillBackOfficeCombobox endpoint.
        /// This one tests its flag first, so a second call made while one is pending gets null
        /// without a request.
        /// </summary>
        public async Task<DataSet> FillBackOfficeCombobox(string columns, string table)
        {
            if (!IsFillBackOfficeComboboxBusy)
            {
                IsFillBackOfficeComboboxBusy = true;
                try
                {
                    FillBackOfficeComboboxRequest = new RestRequest("FillBackOfficeCombobox", Method.GET);
                    FillBackOfficeComboboxRequest.Resource = "FillBackOfficeCombobox?columns={columns}&table={table}";
                    FillBackOfficeComboboxRequest.AddUrlSegment("columns", columns);
                    FillBackOfficeComboboxRequest.AddUrlSegment("table", table);
                    FillBackOfficeComboboxRequest.Timeout = 100000;
                    IRestResponse data = await client.ExecuteAsync(FillBackOfficeComboboxRequest);
                    IRestResponse response = data;
                    GetFillBackOfficeComboboxResult result = await Task.Factory.StartNew(() =>
                        JsonConvert.DeserializeObject<GetFillBackOfficeComboboxResult>(response.Content)
                    );


                    // Cleared before parsing. If FillBackOfficeComboboxResult is absent or not
                    // valid XML, the general catch logs the columns and table and returns null.
                    IsFillBackOfficeComboboxBusy = false;
                    StringReader reader = new StringReader(result.FillBackOfficeComboboxResult.ToString());
                    DataSet reqFillBackOfficeCombobox = new DataSet();
                    reqFillBackOfficeCombobox.ReadXml(reader);
                    return reqFillBackOfficeCombobox;
                }
                catch (System.Net.WebException exception)
                {
                    if (exception.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", exception?.ToString(), exception.Message + " Columns :" + columns + " Table :" + table);
                    }
                    else if (exception.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", exception?.ToString(), exception.Message + " Columns :" + columns + " Table :" + table);
                    }
                    else if (exception.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", exception?.ToString(), exception.Message + " Columns :" + columns + " Table :" + table);
                    }
                    IsFillBackOfficeComboboxBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    SetError.NewError("FillBackOfficeCombobox", ex?.ToString(), ex.Message + " Columns :" + columns + " Table :" + table);
                    IsFillBackOfficeComboboxBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sends a DataSet to SaveWDotSettings and returns the int that the service puts in
        /// SaveWDotSettingsResult. It returns 0 when busy or on failure, so a 0 from the service
        /// cannot be told apart from a skipped or failed call.
        /// </summary>
        public async Task<int> SaveWDotSettings(DataSet dataSet)
        {
            if (!IsSaveWDotSettingsBusy)
            {
                IsSaveWDotSettingsBusy = true;
                try
                {
                    // Newtonsoft writes a DataSet as one property per table, each holding an array
                    // of row objects. A table T with one row A=1 becomes {"T":[{"A":1}]}, here
                    // spread over several lines because of Indented.
                    string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveWDotSettingsRequest = new RestRequest("SaveWDotSettings", Method.POST);
                    SaveWDotSettingsRequest.Resource = "SaveWDotSettings";
                    SaveWDotSettingsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // AddJsonBody serializes this wrapper again, so the body holds the DataSet
                    // JSON as an escaped string value under the key dataSet, like {"dataSet":"{
                    // \"T\": [ ... ] }"}. The receiver has to parse that inner string as a second
                    // step.
                    SaveWDotSettingsRequest.AddJsonBody(new
                    {
                        dataSet = data
                    });
                    SaveWDotSettingsRequest.Timeout = 100000;
                    IRestResponse data1 = await client.ExecuteAsync(SaveWDotSettingsRequest);
                    IRestResponse response = data1;
                    SaveWDotSettingsRequestResult result = await Task.Factory.StartNew(() =>
                        JsonConvert.DeserializeObject<SaveWDotSettingsRequestResult>(response.Content)
                    );
                    IsSaveWDotSettingsBusy = false;
                    // If the reply did not deserialize into an object, result is null and this
                    // access throws. The general catch then returns 0.
                    return result.SaveWDotSettingsResult;
                }
                catch (System.Net.WebException exception)
                {
                    if (exception.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", exception?.ToString(), exception.Message);
                    }
                    else if (exception.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", exception?.ToString(), exception.Message);
                    }
                    else if (exception.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", exception?.ToString(), exception.Message);
                    }
                    IsSaveWDotSettingsBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    // The label carries a Sync suffix that the method name lacks, so log searches
                    // for this failure need that exact text.
                    SetError.NewError("SaveWDotSettingsSync", ex?.ToString(), ex.Message);
                    IsSaveWDotSettingsBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Same steps as SaveWDotSettings, posting to SaveWSER with the inner JSON under the key
        /// dataSet. It returns SaveWSERResult, or 0 when busy or on failure.
        /// </summary>
        public async Task<int> SaveWSER(DataSet dataSet)
        {
            if (!IsSaveWSERBusy)
            {
                IsSaveWSERBusy = true;
                try
                {
                    // The DataSet is serialized before the request is built. A DataSet that
                    // Newtonsoft cannot write throws here and returns 0 through the general catch,
                    // without any request being sent.
                    string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveWSERRequest = new RestRequest("SaveWSER", Method.POST);
                    SaveWSERRequest.Resource = "SaveWSER";
                    SaveWSERRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveWSERRequest.AddJsonBody(new
                    {
                        dataSet = data
                    });
                    SaveWSERRequest.Timeout = 100000;
                    IRestResponse data1 = await client.ExecuteAsync(SaveWSERRequest);
                    IRestResponse response = data1;
                    SaveWSERRequestResult result = await Task.Factory.StartNew(() =>
                        JsonConvert.DeserializeObject<SaveWSERRequestResult>(response.Content)
                    );
                    IsSaveWSERBusy = false;
                    return result.SaveWSERResult;
                }
                catch (System.Net.WebException exception)
                {
                    if (exception.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", exception?.ToString(), exception.Message);
                    }
                    else if (exception.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", exception?.ToString(), exception.Message);
                    }
                    else if (exception.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", exception?.ToString(), exception.Message);
                    }
                    IsSaveWSERBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    SetError.NewError("SaveWSERSync", ex?.ToString(), ex.Message);
                    IsSaveWSERBusy = false;
                    return 0;
                }
            }
            else
            {
                // Nothing was sent, and the caller gets the same 0 as for a failure.
                return 0;
            }
        }
    }
}
