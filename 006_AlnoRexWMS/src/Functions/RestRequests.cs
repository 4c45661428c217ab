/*
 * Wraps calls to a remote warehouse service over HTTP with RestSharp, turning JSON replies into
 * .NET values for the rest of the application. The constructor builds two clients from the service
 * address held in the loaded connection settings, and each call method then creates its request,
 * sends it through the main client, and unpacks the reply. Every call has its own busy flag, set
 * while it runs and cleared on each exit path; most calls test it first and return null or 0 at
 * once if the same call is already running. Browser and combobox calls receive XML text inside a
 * JSON wrapper and load it into a DataSet. Failures are written to the console and, except for
 * login, passed to SetError.NewError before null or 0 is returned.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Data;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using static AlnoRexWMS.Functions.RestRequests;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Settings;
using AlnoRexWMS.Windows;

namespace AlnoRexWMS.Functions
{
    public partial class RestRequests
    {

        /// <summary>
        /// Base clients shared by every call in the class; both stay null if the constructor fails
        /// to read the service address, and then each call throws inside its own try block and
        /// returns null or 0.
        /// </summary>
        RestClient client, OrganotikiClient;

        /// <summary>
        /// One re-entry flag per remote call, all starting false. A method sets its flag before
        /// sending and must clear it on every return path, including each catch; a path that left
        /// it true would make every later guarded call to that method return null or 0 without
        /// sending anything.
        /// </summary>
        bool IsLoginBusy = false,
                IsBrowserBusy = false,
                IsDetailsBrowserBusy = false,
                IsFillMobileComboboxBusy = false,
                IsFillBackOfficeComboboxBusy = false,
                IsSaveWDotSettingsBusy = false,
                IsSaveWSERBusy = false,
                IsSaveWSEDBusy = false,
                IsSaveWarehouseBusy = false,
                IsSaveTTSSettingsBusy = false,
                IsWMSVariablesBusy = false,
                IsWMSRulesBusy = false,
                IsBO2WMSBusy = false,
                IsWMS2BOBusy = false,
                IsSearchItemsBusy = false,
                IsGetItemDetailsBusy = false,
                IsPostAddBarcodeBusy = false,
                IsSaveShelvesBusy = false,
                IsSearchInvoicesBusy = false,
                IsSearchShelvesBusy = false,
                IsWMSInvoiceLinesBusy = false,
                IsSearchCustomersBusy = false,
                IsSearchSuppliersBusy = false,
                IsPostWMSInvoiceBusy = false,
                IsSaveMBSettingsBusy = false,
                IsSetErrorBusy = false,
                IsCheckMobileConnectionBusy = false,
                IsCheckBackOfficeConnectionBusy = false,
                IsRExTestBusy = false,
                IsSENTestBusy = false,
                IsPylonTestBusy = false,
                IsSoft1TestBusy = false,
                IsRemoveItemFromWDodBusy = false,
                IsPostCheckWMSInvoiceBusy = false,
                IsWDotRuleBusy = false,
                IsGetServiceXmlBusy = false,
                IsUpdateQueryBusy = false,
                IsGetServiceFilesBusy = false,
                IsGetServiceFoldersBusy = false,
                IsBO2WMSAllowedTypesBusy = false,
                IsSaveWMSUsersBusy = false,
                IsPostCreateItemBusy = false,
                IsPostCreateShelfBusy = false,
                IsPostCheckDeleteWMSInvoiceBusy = false,
                IsDeleteWMSInvoiceBusy = false,
                IsEpikairopoiisiWMSInvoiceBusy = false,
                IsSaveBrowsersBusy = false,
                IsSaveBrowsersLayoutBusy = false,
                IsPostAddSetItemBusy = false,
                IsSaveInventoryCommandBusy = false,
                IsActionInventoryCommandBusy = false,
                IsSearchHistoryItemBusy = false,
                IsRemoveItemShelfBusy = false,
                IsUpdateItemBalanceDetailsBusy = false,
                IsUpdateItemDimensionsDetailsBusy = false,
                IsActionNotificationBusy = false,
                IsPostCheckCancelWMSInvoiceBusy = false,
                IsCancelWMSInvoiceBusy = false,
                IsSaveWMSTypesBusy = false,
                IsCheckDeviceBusy = false,
                IsGetImageBusy = false,
                IsSearchPackagingBusy = false,
                IsSearchLotBusy = false,
                IsOpenPackagingBusy = false,
                IsWMSPackageLinesBusy = false,
                IsSavePackagingBusy = false,
                IsPostCheckDeletePackageInvoiceBusy = false,
                IsDeletePackageInvoiceBusy = false,
                IsSkipPackageInvoiceBusy = false,
                IsCheckForOpenPackagingBusy = false,
                IsInNotInProgressPackageInvoiceBusy = false,
                IsPostCreateLotBusy = false,
                IsGetLotDetailsBusy = false,
                IsSearchHistoryLotBusy = false,
                IsDefaultItemShelfBusy = false,
                IsGetLicenceBusy = false,
                IsGetMacAddressBusy = false,
                IsPostRemoveBarcodeBusy = false,
                IsSearchAreasBusy = false,
                IsPostCreateAreaBusy = false,
                IsGetAreaDetailsBusy = false,
                IsPostAddWarehouseToAreaBusy = false,
                IsGetWarDetailsBusy = false,
                IsPostAddAreaToWarehouseBusy = false,
                IsUpdateItemAlterCodesBusy = false,
                IsLinkItemsToAreasBusy = false,
                IsReplacementResultsBusy = false,
                IsSaveReplacementMethodsBusy = false,
                IsSearchReplacementItemsBusy = false,
                IsSaveReplacementPlanBusy = false,
                IsDeleteReplacementPlanBusy = false,
                IsSaveReplacementCustomVarBusy = false,
                IsGetSetKitArragmentBusy = false,
                IsUpdateItemCodeAndDescrBusy = false,
                IsInsertInventoryToERPBusy = false,
                IsClearMbSyncErrorTypesBusy = false,
                IsBO2WMSExtraBusy = false,
                IsSaveAreaBusy = false,
                IsSaveDevicesBusy = false,
                IsSaveBarcodePatternsBusy = false,
                IsSearchSerialNumbersBusy = false,
                IsGetSerialNumberDetailsBusy = false,
                IsPostCreateSerialNumberBusy = false,
                IsSearchHistorySerialNumberBusy = false,
                IsSaveQualityAttributesBusy = false,
                IsSaveQualityCheckTemplateBusy = false,
                SaveItemsPPEBusy = false,
                IsSaveQualityAttrDsBusy = false,
                IsSaveLotBusy = false,
                IsSaveSNBusy = false,
                IsSaveSerialNumbersBusy = false,
                IsCreateShelvesBusy = false,
                IsPostCreatePalletBusy = false,
                IsSearchPalletBusy = false,
                IsSavePalletsBusy = false,
                IsSavePalletLookUpBusy = false,
                IsSearchHistoryPalletBusy = false,
                IsRenderReportBusy = false,
                IsPostCreatePalletsBusy = false,
                IsSavePrintParametersBusy = false,
                IsAssignInvoicesToUserBusy = false,
                IsPostCheckInactivePalletBusy = false,
                IsInactivePalletBusy = false,
                IsGetRecursiveWDOCBusy = false,
                IsGetRecursiveWDODBusy = false,
                IsGetPickedRecursiveWDOCBusy = false,
                IsGetPickedRecursiveWDODBusy = false;


        /// <summary>
        /// Holders for the last request built by each call. Each method assigns a fresh RestRequest
        /// before use, so no header, body or URL segment carries over from one call to the next.
        /// </summary>
        RestRequest GetServiceXmlRequest, 
                                RemoveItemFromWDodRequest,

                                IsLoggedInRequest, 
                                LogoutRequest, 
                                LoginRequest,
                                BrowserRequest,
                                DetailsBrowserRequest, 

                                FillMobileComboboxRequest, 
                                FillBackOfficeComboboxRequest, 
                                SaveWDotSettingsRequest, 
                                SaveWSERRequest, 
                                SaveWSEDRequest, 
                                SaveWarehouseRequest, 
                                SaveTTSSettingsRequest, 
                                SaveWMSVariablesRequest,
                                SaveWMSRulesRequest,
                                SaveBO2WMSRequest,
                                SaveWMS2BORequest,
                                SearchItemsRequest, 
                                ItemDetailsRequest, 
                                PostAddBarcodeRequest,
                                SaveShelvesRequest,
                                SearchInvoicesRequest,
                                SearchShelvesRequest,
                                WMSInvoiceLinesRequest,
                                SearchCustomersRequest,
                                SearchSuppliersRequest,
                                PostWMSInvoiceRequest,
                                SaveMBSettingsRequest,
                                SetErrorRequest,
                                CheckMobileConnectionRequest,
                                CheckBackOfficeConnectionRequest,
                                RExTestRequest,
                                SENTestRequest,
                                PylonTestRequest,
                                Soft1TestRequest,
                                PostCheckWMSInvoiceRequest,
                                SaveWDotRuleRequest, 
                                UpdateQueryRequest,
                                GetServiceFilesRequest,
                                GetServiceFoldersRequest,
                                SaveBO2WMSAllowedTypesRequest,
                                SaveWMSUsersRequest,
                                PostCreateItemRequest,
                                PostCreateShelfRequest,
                                PostCheckDeleteWMSInvoiceRequest,
                                DeleteWMSInvoiceRequest,
                                EpikairopoiisiWMSInvoiceRequest,
                                SaveBrowsersRequest,
                                SaveBrowsersLayoutRequest,
                                PostAddSetItemRequest,
                                SaveInventoryCommandRequest,
                                ActionInventoryCommandRequest,
                                SearchHistoryItemRequest,
                                RemoveItemShelfRequest,
                                UpdateItemBalanceDetailsRequest,
                                UpdateItemDimensionsDetailsRequest,
                                ActionNotificationRequest,
                                PostCheckCancelWMSInvoiceRequest,
                                CancelWMSInvoiceRequest,
                                SaveWMSTypesRequest,
                                CheckDeviceRequest, 
                                GetImageRequest,
                                SearchPackagingRequest,
                                SearchLotRequest,
                                OpenPackagingRequest,
                                WMSPackageLinesRequest,
                                SavePackagingRequest,
                                PostCheckDeletePackageInvoiceRequest,
                                DeletePackageInvoiceRequest,
                                SkipPackageInvoiceRequest,
                                CheckForOpenPackagingRequest,
                                InNotInProgressPackageInvoiceRequest,
                                PostCreateLotRequest,
                                LotDetailsRequest,
                                SearchHistoryLotRequest,
                                DefaultItemShelfRequest,
                                GetLicenceRequest,
                                GetMacAddressRequest,
                                PostRemoveBarcodeRequest,
                                SearchAreasRequest,
                                PostCreateAreaRequest,
                                AreaDetailsRequest,
                                PostAddWarehouseToAreaRequest,
                                WarDetailsRequest,
                                PostAddAreaToWarehouseRequest,
                                UpdateItemAlterCodesRequest,
                                LinkItemsToAreasRequest,
                                ReplacementResultsRequest,
                                SaveReplacementMethodsRequest,
                                SearchReplacementItemsRequest,
                                SaveReplacementPlanRequest,
                                DeleteReplacementPlanRequest,
                                SaveReplacementCustomVarRequest,
                                GetSetKitArragmentRequest,
                                UpdateItemCodeAndDescrRequest,
                                InsertInventoryToERPRequest,
                                ClearMbSyncErrorTypesRequest,
                                SaveBO2WMSExtraRequest,
                                SaveAreaRequest,
                                SaveDevicesRequest,
                                SaveBarcodePatternsRequest,
                                SearchSerialNumbersRequest,
                                SerialNumberDetailsRequest,
                                PostCreateSerialNumberRequest,
                                SearchHistorySerialNumberRequest,
                                SaveQualityAttributesRequest,
                                SaveQualityCheckTemplateRequest,
                                SaveItemsPPERequest,
                                SaveQualityAttrDsRequest,
                                SaveLotRequest,
                                SaveSNRequest,
                                SaveSerialNumbersRequest,
                                CreateShelvesRequest,
                                PostCreatePalletRequest,
                                SearchPalletRequest,
                                SavePalletsRequest,
                                SavePalletLookUpRequest,
                                SearchHistoryPalletRequest,
                                RenderReportRequest,
                                PostCreatePalletsRequest,
                                SavePrintParametersRequest,
                                AssignInvoicesToUserRequest,
                                PostCheckInactivePalletRequest,
                                InactivePalletRequest,
                                GetRecursiveWDOCRequest,
                                GetRecursiveWDODRequest,
                                GetPickedRecursiveWDOCRequest,
                                GetPickedRecursiveWDODRequest;

        /// <summary>
        /// Reads the service address and builds the clients; any failure here is printed and
        /// swallowed, leaving the clients null rather than stopping construction.
        /// </summary>
        public RestRequests()
        {
            try
            {
                // Throws if the loaded connection data has no "Service" table, which the catch
                // below turns into a console message.
                DataTable serviceTable = ReadXml.Connection.Tables["Service"];

                // Only the first row is read; further rows in the Service table are ignored, and
                // an empty table throws here.
                DataRow serviceRow = serviceTable.Rows[0];

                // The ServerIP value is used as the complete base URL of the main client, so it
                // must include the scheme and any port or path prefix the service needs.
                string ip = serviceRow["ServerIP"].ToString();

                this.client = new RestClient(ip);


                // The CommunicationsManager address is a setting; left empty it is the service's own address.
                string organotikiUrl = Properties.Settings.Default.OrganotikiClientUrl;
                OrganotikiClient = new RestClient(string.IsNullOrEmpty(organotikiUrl) ? ip : organotikiUrl);
                // UTF-8 is set on this client only; the main client keeps RestSharp's default
                // encoding.
                OrganotikiClient.Encoding = System.Text.Encoding.UTF8;
            }
            catch (Exception e)
            {
                // Only the message reaches the console; the stack trace is dropped and nothing
                // goes to SetError.
                Console.WriteLine(e.Message);
            }

        }

        // LOGIN

        #region MobileLogin

        public async Task<User> MobileLogin(string Username, string Password)
        {

            // Guard against overlapping logins: while one login is in flight, a second call
            // returns null without contacting the server.
            if (IsLoginBusy == false)
            {
                IsLoginBusy = true;
                try
                {
                    // POST to the "MobileLogin" resource, relative to the ServerIP base URL.
                    LoginRequest = new RestRequest(Method.POST);

                    LoginRequest.Resource = "MobileLogin";

                    LoginRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The anonymous object serializes with keys taken from the parameter names,
                    // giving {"Username":...,"Password":...}; renaming either parameter changes
                    // the JSON key the server receives.
                    LoginRequest.AddJsonBody(new { Username, Password });

                    // Timeout is in milliseconds, so 100000 allows 100 seconds before RestSharp
                    // gives up; the same value is used by every call here.
                    LoginRequest.Timeout = 100000;
                    var response = await client.ExecuteTaskAsync(LoginRequest);

                    // Deserialization runs on a thread-pool task; the reply is expected to wrap
                    // the user in a MobileLoginResult property. If the content is not that shape
                    // and the wrapper comes back null, reading the property throws and the general
                    // catch returns null.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<LoginResult>(response.Content));

                    IsLoginBusy = false;
                    return result.MobileLoginResult;
                }
                catch (System.Net.WebException ex)
                {
                    // Only three statuses print a message; any other WebException status prints
                    // nothing but still clears the flag and returns null. Unlike the other calls,
                    // login failures are never passed to SetError.
                    if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");

                    else if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");

                    else if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsLoginBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    IsLoginBusy = false;
                    return null;
                }
            }
            else
            {
                // Busy and failed logins both come back as null, so callers cannot tell a rejected
                // duplicate call from a server or network failure.
                return null;
            }
            
        }
        #endregion


        // Datasets
        #region Browser
        public async Task<DataSet> GetBrowser(string CODE)
        {
            // Guard per method, not per CODE: while one browser is loading, a request for any
            // other CODE also returns null.
            if (IsBrowserBusy == false)
            {
                IsBrowserBusy = true;
                try
                {
                    BrowserRequest = new RestRequest(Method.GET);

                    // The {CODE} placeholder is replaced by AddUrlSegment; with CODE "ABC" the
                    // request goes to "GetBrowser?CODE=ABC".
                    BrowserRequest.Resource = "GetBrowser?CODE={CODE}";

                    BrowserRequest.AddUrlSegment("CODE", CODE);

                    BrowserRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(BrowserRequest);


                    // Non-generic deserialization followed by a cast; the reply is a JSON object
                    // whose GetBrowserResult property carries the browser data as XML text.
                    var result = (BrowserResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(BrowserResult)));

                    // The flag is cleared before the XML is parsed; if parsing then throws, the
                    // general catch clears it again and returns null.
                    IsBrowserBusy = false;

                    // ToString on the wrapped value yields the XML text; if the property is null
                    // this throws and the call returns null through the general catch.
                    StringReader reader = new StringReader(result.GetBrowserResult.ToString());

                    DataSet reqBrowser = new DataSet();
                    // DataSet.ReadXml builds the tables from the XML text; when the text carries
                    // no inline schema the table and column structure is inferred from the
                    // elements.
                    reqBrowser.ReadXml(reader);

                    return reqBrowser;
                }
                catch (System.Net.WebException ex)
                {
                    // Each recognised status gets a console line and an error record with a short
                    // label, the full exception text and the message.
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
                    // Reached for every WebException, whatever its status, so the flag is always
                    // released on this path.
                    IsBrowserBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    // The method name is used as the label, so general failures of this call can
                    // be found in the error records by "GetBrowser".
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
        #endregion

        #region DetailsBrowser
        /// <summary>
        /// Same flow as GetBrowser, but the server also needs the row ID to return the details for
        /// one record.
        /// </summary>
        public async Task<DataSet> GetDetailsBrowser(string CODE, string ID)
        {
            // A second details request while one is loading returns null, even if it asks for a
            // different CODE or ID.
            if (IsDetailsBrowserBusy == false)
            {
                IsDetailsBrowserBusy = true;
                try
                {
                    DetailsBrowserRequest = new RestRequest(Method.GET);

                    // Two placeholders filled below; with CODE "ABC" and ID "7" the request goes
                    // to "GetDetailsBrowser?CODE=ABC&ID=7".
                    DetailsBrowserRequest.Resource = "GetDetailsBrowser?CODE={CODE}&ID={ID}";

                    DetailsBrowserRequest.AddUrlSegment("CODE", CODE);

                    DetailsBrowserRequest.AddUrlSegment("ID", ID);

                    DetailsBrowserRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(DetailsBrowserRequest);


                    // The XML lives in the GetDetailsBrowserResult property of the JSON reply.
                    var result = (DetailsBrowserResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(DetailsBrowserResult)));

                    // Cleared before parsing for the same reason as in GetBrowser: a parse failure
                    // still ends in the general catch, which clears it again.
                    IsDetailsBrowserBusy = false;

                    StringReader reader = new StringReader(result.GetDetailsBrowserResult.ToString());

                    DataSet reqDetailsBrowser = new DataSet();
                    reqDetailsBrowser.ReadXml(reader);

                    return reqDetailsBrowser;
                }
                catch (System.Net.WebException ex)
                {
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
                    // Released for every WebException status, including ones that produced no
                    // message above.
                    IsDetailsBrowserBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    IsDetailsBrowserBusy = false;
                    // General failures are recorded under the label "GetDetailsBrowser".
                    SetError.NewError("GetDetailsBrowser", ex?.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
            
        }
        #endregion


        #region FillMobileCombobox

        /// <summary>
        /// Loads the rows for a dropdown from the mobile side: the caller names the columns and the
        /// table, and the reply comes back as a DataSet.
        /// </summary>
        public async Task<DataSet> FillMobileCombobox(string columns, string table)
        {
            // The flag is set here but not tested first, so every call sends its own request, and
            // the flag reads true while any of them is still running.
            IsFillMobileComboboxBusy = true;
            try
            {
                FillMobileComboboxRequest = new RestRequest(Method.GET);

                // Column list and table name go as query values; with columns "ID,NAME" and table
                // "T" the request goes to "FillMobileCombobox?columns=ID,NAME&table=T".
                FillMobileComboboxRequest.Resource = "FillMobileCombobox?columns={columns}&table={table}";

                FillMobileComboboxRequest.AddUrlSegment("columns", columns);

                FillMobileComboboxRequest.AddUrlSegment("table", table);

                FillMobileComboboxRequest.Timeout = 100000;
                var response = await client.ExecuteAsync(FillMobileComboboxRequest);


                // The XML is wrapped in the FillMobileComboboxResult property of the JSON reply.
                var result = (GetFillMobileComboboxResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetFillMobileComboboxResult)));

                IsFillMobileComboboxBusy = false;

                // The XML text is turned into a DataSet the same way as in the browser calls.
                StringReader reader = new StringReader(result.FillMobileComboboxResult.ToString());

                DataSet reqFillMobileCombobox = new DataSet();
                reqFillMobileCombobox.ReadXml(reader);

                return reqFillMobileCombobox;
            }
            catch (System.Net.WebException ex)
            {
                if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                {
                    Console.WriteLine("Connection canceled (timeout)");
                    // The columns and table are appended to the logged message so the record shows
                    // which lookup failed.
                    SetError.NewError("Connection canceled (timeout)", ex?.ToString(), ex.Message + " Columns :" + columns + " Table :" + table);
                }
                else if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                {
                    Console.WriteLine("Can't connect to server");
                    SetError.NewError("Can't connect to server", ex?.ToString(), ex.Message + " Columns :" + columns + " Table :" + table);
                }
                else if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                {
                    Console.WriteLine("Timeout");
                    SetError.NewError("Timeout", ex?.ToString(), ex.Message + " Columns :" + columns + " Table :" + table);
                }
                // Cleared for every WebException status before returning null.
                IsFillMobileComboboxBusy = false;
                return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex?.ToString());
                // General failures are logged under the method name together with the columns and
                // table that were asked for.
                SetError.NewError("FillMobileCombobox", ex?.ToString(), ex.Message + " Columns :" + columns + " Table :" + table);
                IsFillMobileComboboxBusy = false;
                return null;
            }
        }
        #endregion

        #region FillBackOfficeCombobox
        /// <summary>
        /// Same request and parsing as FillMobileCombobox but against the back-office endpoint, and
        /// this one is guarded by its flag.
        /// </summary>
        public async Task<DataSet> FillBackOfficeCombobox(string columns, string table)
        {
            // While a back-office fill is running, any further call returns null, even for a
            // different table, so a caller loading several dropdowns in parallel gets null for all
            // but the first.
            if (IsFillBackOfficeComboboxBusy == false)
            {
                IsFillBackOfficeComboboxBusy = true;
                try
                {
                    FillBackOfficeComboboxRequest = new RestRequest(Method.GET);

                    // With columns "ID,NAME" and table "T" the request goes to
                    // "FillBackOfficeCombobox?columns=ID,NAME&table=T".
                    FillBackOfficeComboboxRequest.Resource = "FillBackOfficeCombobox?columns={columns}&table={table}";

                    FillBackOfficeComboboxRequest.AddUrlSegment("columns", columns);

                    FillBackOfficeComboboxRequest.AddUrlSegment("table", table);

                    FillBackOfficeComboboxRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(FillBackOfficeComboboxRequest);


                    // The XML text arrives in the FillBackOfficeComboboxResult property of the
                    // JSON reply.
                    var result = (GetFillBackOfficeComboboxResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetFillBackOfficeComboboxResult)));

                    // Cleared before parsing; a parse failure is still caught below and clears it
                    // again.
                    IsFillBackOfficeComboboxBusy = false;

                    StringReader reader = new StringReader(result.FillBackOfficeComboboxResult.ToString());

                    DataSet reqFillBackOfficeCombobox = new DataSet();
                    reqFillBackOfficeCombobox.ReadXml(reader);

                    return reqFillBackOfficeCombobox;
                }
                catch (System.Net.WebException ex)
                {
                    if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        // The columns and table are added to the logged message so the failing
                        // lookup can be identified.
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString(), ex.Message + " Columns :" + columns + " Table :" + table);
                    }
                    else if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString(), ex.Message + " Columns :" + columns + " Table :" + table);
                    }
                    else if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString(), ex.Message + " Columns :" + columns + " Table :" + table);
                    }
                    // Released for every WebException status before returning null.
                    IsFillBackOfficeComboboxBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    // General failures are logged under the method name with the columns and table
                    // included.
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
        #endregion

        #region SaveWDotSettings

        /// <summary>
        /// Sends a whole DataSet of settings to the server and returns the integer the server
        /// reports; 0 is returned when the call is busy or fails.
        /// </summary>
        public async Task<int> SaveWDotSettings(DataSet dataSet)
        {
            // While a save is in flight, further saves return 0 without sending, so changes made
            // in the meantime are not posted by that call.
            if (IsSaveWDotSettingsBusy == false)
            {
                IsSaveWDotSettingsBusy = true;
                try
                {
                    // Newtonsoft writes a DataSet as a JSON object keyed by table name, each
                    // holding an array of row objects; indentation only adds whitespace to the
                    // text.
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);

                    SaveWDotSettingsRequest = new RestRequest(Method.POST);
                    SaveWDotSettingsRequest.Resource = "SaveWDotSettings";
                    SaveWDotSettingsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The JSON text is sent as a string inside SendBody, so the server receives
                    // the settings as JSON nested in a string value rather than as a nested
                    // object.
                    SaveWDotSettingsRequest.AddJsonBody(new SendBody<string>(data));

                    SaveWDotSettingsRequest.Timeout = 100000;
                    // Sent through the main client, the same one used by the other calls in this
                    // class.
                    var response = await client.ExecuteAsync(SaveWDotSettingsRequest);

                    // The reply is expected to carry the outcome as an integer in
                    // SaveWDotSettingsResult.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveWDotSettingsRequestResult>(response.Content));

                    IsSaveWDotSettingsBusy = false;

                    // The server's value is passed through unchanged; any meaning of specific
                    // numbers is decided by the server.
                    return result.SaveWDotSettingsResult;

                }
                catch (System.Net.WebException ex)
                {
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
                    IsSaveWDotSettingsBusy = false;
                    // Failure returns 0, the same value as a busy call, so callers cannot tell the
                    // two apart.
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    // General failures are recorded under the label "SaveWDotSettingsSync", which
                    // is what to search for in the error records for this call.
                    SetError.NewError("SaveWDotSettingsSync", ex?.ToString(), ex.Message);
                    IsSaveWDotSettingsBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path: nothing is sent and 0 is returned.
                return 0;
            }

        }

        #endregion



    }
}
