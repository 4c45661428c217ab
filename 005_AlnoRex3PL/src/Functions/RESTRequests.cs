/*
 * Wraps every call to one HTTP service in an async method that returns a user, a DataSet, a string
 * or a number. The service's base address comes from the Service settings table. Each method
 * builds a RestSharp request for a single endpoint: GETs fill {placeholders} in the query with
 * AddUrlSegment, and POSTs send an anonymous object as a JSON body. The method awaits the request
 * on the shared client, deserializes the reply on a separate task into a small wrapper class whose
 * single property matches the service's result key, and unwraps that property. Replies that become
 * DataSets carry XML text that is loaded with ReadXml. Most methods also hold a busy flag that
 * turns a call made while the previous one is pending into an immediate default. Failures go to
 * the console, and in many methods also to SetError.NewError, and come back as null, 0 or false,
 * the same values a caller would see for an empty or zero answer.
 */
using CrystalDecisions.CrystalReports.Engine;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;

namespace AlnoRex3PL.Functions
{
    /// <summary>
    /// Each instance owns its own client, request fields and busy flags, so the busy guards only
    /// stop overlapping calls made on the same instance; two instances can hit the same endpoint at
    /// once.
    /// </summary>
    public class RestRequests
    {
        #region Login

        //Local Values
        private RestClient client;

        /// <summary>
        /// One field per endpoint that is overwritten with a freshly built request on every call,
        /// so it only ever holds the last request sent; UpdateQuery and RenderReport build theirs
        /// as locals instead.
        /// </summary>
        private RestRequest LoginRequest;
        private RestRequest SetErrorRequest;
        private RestRequest FillMobileComboboxRequest;
        private RestRequest FillBackOfficeComboboxRequest;
        private RestRequest BrowserRequest;
        private RestRequest DetailsBrowserRequest;
        private RestRequest ClearMbSyncErrorTypesRequest;
        private RestRequest GetMacAddressRequest;
        private RestRequest GetLicenceRequest;
        private RestRequest ActionNotificationRequest;
        private RestRequest GetServiceXmlRequest;
        private RestRequest SearchItemsRequest;
        private RestRequest SearchCustomersRequest;
        private RestRequest SearchSuppliersRequest;
        private RestRequest SaveMBSettingsRequest;
        private RestRequest CheckMobileConnectionRequest;
        private RestRequest CheckBackOfficeConnectionRequest;
        private RestRequest RExTestRequest;
        private RestRequest SENTestRequest;
        private RestRequest PylonTestRequest;
        private RestRequest Soft1TestRequest;
        private RestRequest SaveBrowsersRequest;
        private RestRequest SaveBrowsersLayoutRequest;
        private RestRequest SearchLotRequest;
        private RestRequest SearchSerialNumbersRequest;
        private RestRequest UpdateContractRequest;
        private RestRequest UpdateContractServicesRequest;
        private RestRequest UpdateServiceScalesRequest;
        private RestRequest UpdateDepositAllotmentRequest;
        private RestRequest SaveReplacementCustomVarRequest;

        //Local flags
        private bool IsLoginBusy = false;

        /// <summary>
        /// Per-method guards: a method sets its flag before sending and clears it on every exit
        /// path, and while it is true a second call to that method returns its default value at
        /// once without contacting the service.
        /// </summary>
        private bool IsSetErrorBusy = false;
        private bool IsFillMobileComboboxBusy = false;
        private bool IsFillBackOfficeComboboxBusy = false;
        private bool IsBrowserBusy = false;
        private bool IsDetailsBrowserBusy = false;
        private bool IsClearMbSyncErrorTypesBusy = false;
        private bool IsGetMacAddressBusy = false;
        private bool IsGetLicenceBusy = false;
        private bool IsActionNotificationBusy = false;
        private bool IsGetServiceXmlBusy = false;
        private bool IsSearchItemsBusy = false;
        private bool IsSearchCustomersBusy = false;
        private bool IsSearchSuppliersBusy = false;
        private bool IsSaveMBSettingsBusy = false;
        private bool IsCheckMobileConnectionBusy = false;
        private bool IsCheckBackOfficeConnectionBusy = false;
        private bool IsRExTestBusy = false;
        private bool IsSENTestBusy = false;
        private bool IsPylonTestBusy = false;
        private bool IsSoft1TestBusy = false;
        private bool IsSaveBrowsersBusy = false;
        private bool IsSaveBrowsersLayoutBusy = false;
        private bool IsSearchLotBusy = false;
        private bool IsSearchSerialNumbersBusy = false;

        /// <summary>
        /// Builds the shared client once. Any failure here (missing Service table, no rows, no
        /// ServerIP column) is only printed, which leaves client null; every later call then throws
        /// when it reaches client and falls into that method's general catch, returning its
        /// default.
        /// </summary>
        public RestRequests()
        {
            try
            {
                // Only the first row of the Service table is read; further rows are ignored.
                DataTable table = AlnoRexWMS.Settings.ReadXml.Connection.Tables["Service"];
                DataRow row = table.Rows[0];
                string uri = row["ServerIP"].ToString();
                // The URI is the base address; each request's Resource is appended to it, e.g. a
                // ServerIP value of a base URL plus Resource "GetBrowser?CODE=7" yields that base
                // followed by GetBrowser?CODE=7.
                client = new RestClient(uri);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Wrapper matching the JSON the MobileLogin endpoint returns: the user object sits under
        /// the key MobileLoginResult, and Json.NET maps it onto this property by name.
        /// </summary>
        private class LoginResult
        {
            public AlnoRexWMS.Entities.User MobileLoginResult { get; set; }
        }

        /// <summary>
        /// Posts the credentials and returns the user the service sends back, or null when the call
        /// is already running, the request fails, or the reply does not contain a MobileLoginResult
        /// object. Errors are only printed to the console and are not passed to SetError.
        /// </summary>
        public async Task<AlnoRexWMS.Entities.User> MobileLogin(string Username, string Password)
        {
            // A second login while the first is still awaiting skips straight to the trailing
            // reset and returns null.
            if (!IsLoginBusy)
            {
                IsLoginBusy = true;
                try
                {
                    // The initializer's Resource replaces the path given to the constructor; both
                    // are "MobileLogin" here, so the request goes to base address + MobileLogin.
                    LoginRequest = new RestRequest("MobileLogin", Method.POST)
                    {
                        Resource = "MobileLogin"
                    };
                    LoginRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The anonymous object serializes to {"Username": ..., "Password": ...}, so
                    // the property names are the JSON keys the service receives.
                    LoginRequest.AddJsonBody(new { Username, Password });
                    // RestSharp timeouts are in milliseconds: 100000 means the request is
                    // abandoned after 100 seconds.
                    LoginRequest.Timeout = 100000;

                    // The await yields to the caller while the HTTP call runs; IsLoginBusy stays
                    // true for that whole time.
                    IRestResponse response = await client.ExecuteTaskAsync(LoginRequest);
                    // Deserialization runs as its own task so parsing is done off the awaiting
                    // thread. If the content does not parse into an object, result is null and the
                    // next line's property read throws into the general catch.
                    LoginResult result = await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject<LoginResult>(response.Content));

                    IsLoginBusy = false;

                    // The flag is already cleared above, so an exception here still leaves the
                    // guard open for the next call.
                    return result.MobileLoginResult;
                }
                catch (WebException ex)
                {
                    // Only three socket statuses get a console message; any other WebException
                    // status is silent, but the flag is still cleared and null returned.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsLoginBusy = false;

                    return null; ;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsLoginBusy = false;

                    return null; ;
                }
            }

            // Reached only when the flag was already set on entry: nothing is sent, the flag is
            // cleared and null returned, so the following call will run.
            IsLoginBusy = false;

            return null;
        }

        #endregion Login

        #region Oles oi metavlites pou sunartiseis sta MobileRequests.cs

        /// <summary>
        /// Result wrappers: each holds the one property whose name equals the key the matching
        /// endpoint wraps its answer in. Properties typed object accept whatever JSON value
        /// arrives; callers then read its ToString() as XML, so a JSON string of XML is what makes
        /// the DataSet conversions work.
        /// </summary>
        private class GetFillMobileComboboxResult
        {
            public object FillMobileComboboxResult { get; set; }
        }

        private class GetFillBackOfficeComboboxResult
        {
            public object FillBackOfficeComboboxResult { get; set; }
        }

        /// <summary>
        /// GetBrowser's reply key is GetBrowserResult, so the property name carries the Get prefix
        /// even though the class name does not.
        /// </summary>
        private class BrowserResult
        {
            public object GetBrowserResult { get; set; }
        }

        private class DetailsBrowserResult
        {
            public object GetDetailsBrowserResult { get; set; }
        }

        /// <summary>
        /// The int wrappers below also come back as 0 on any failure, because a missing key
        /// deserializes to the default 0.
        /// </summary>
        private class GetClearMbSyncErrorTypesResult
        {
            public int ClearMbSyncErrorTypesResult { get; set; }
        }

        /// <summary>
        /// String wrappers below yield null both when the key is absent and when the call fails, so
        /// callers see the same value in both cases.
        /// </summary>
        private class GetMacAddressRequestResult
        {
            public string GetMacAddressResult { get; set; }
        }

        private class GetLicenceRequestResult
        {
            public string GetLicenceResult { get; set; }
        }

        private class ActionNotificationRequestResult
        {
            public string ActionNotificationResult { get; set; }
        }

        /// <summary>
        /// Holds the XML text that GetServiceXml turns into a DataSet.
        /// </summary>
        private class GetServiceXmlRequestResult
        {
            public object GetServiceXmlResult { get; set; }
        }

        private class GetSearchItemsResult
        {
            public object SearchItemsAlnoRexResult { get; set; }
        }

        private class GetSearchCustomersResult
        {
            public object SearchCustomersResult { get; set; }
        }

        private class GetSearchSuppliersResult
        {
            public object SearchSuppliersResult { get; set; }
        }

        private class SaveMBSettingsRequestResult
        {
            public int SaveMBSettingsResult { get; set; }
        }

        private class GetCheckMobileConnectionResult
        {
            public int CheckMobileConnectionResult { get; set; }
        }

        private class GetCheckBackOfficeConnectionResult
        {
            public int CheckBackOfficeConnectionResult { get; set; }
        }

        private class GetRexTestResult
        {
            public int RExTestResult { get; set; }
        }

        private class GetSENTestResult
        {
            public int SENTestResult { get; set; }
        }

        private class GetPylonTestResult
        {
            public int PylonTestResult { get; set; }
        }

        private class GetSoft1TestResult
        {
            public int Soft1TestResult { get; set; }
        }

        private class SaveBrowsersRequestResult
        {
            public int SaveBrowsersResult { get; set; }
        }

        private class SaveBrowsersLayoutRequestResult
        {
            public int SaveBrowsersLayoutResult { get; set; }
        }

        private class GetSearchLotResult
        {
            public object SearchLotResult { get; set; }
        }

        private class GetSearchSerialNumbersResult
        {
            public object SearchSerialNumbersResult { get; set; }
        }

        /// <summary>
        /// UpdateContract's answer is a long; 0 doubles as the failure value returned from its
        /// catch blocks.
        /// </summary>
        private class GetUpdateContractResult
        {
            public long UpdateContractResult { get; set; }
        }

        /// <summary>
        /// The property name follows the endpoint TPL_SaveContractServices, not the class or method
        /// name, because it must match the JSON key.
        /// </summary>
        private class GetUpdateContractServicesResult
        {
            public bool SaveContractServicesResult { get; set; }
        }

        private class GetSaveScaleCollectionsResult
        {
            public bool SaveScaleCollectionsResult { get; set; }
        }

        private class GetUpdateDepositAllotmentResult
        {
            public long UpdateDepositAllotmentResult { get; set; }
        }

        private class GetUpdateQueryResult
        {
            public int UpdateQueryResult { get; set; }
        }

        /// <summary>
        /// RenderReport's reply: a base64 string that decodes to a document the print engine loads.
        /// </summary>
        private class GetRenderReportResult
        {
            public string RenderReportResult { get; set; }
        }

        /// <summary>
        /// The only public wrapper; its property name matches SaveReplacementCustomVarResult, the
        /// key sent by the endpoint SaveServicesDotSettings actually calls.
        /// </summary>
        public class GetSaveServicesDotSettingsResult
        {
            public int SaveReplacementCustomVarResult { get; set; }
        }

        #endregion Oles oi metavlites pou sunartiseis sta MobileRequests.cs

        #region Sunartiseis sta MobileRequests.cs

        /// <summary>
        /// Reports an error to the service through a GET whose query carries the type, error text
        /// and message. It returns 1 only when the HTTP status is 200 OK and 0 otherwise; the body
        /// is never read. Failures are printed, not routed through SetError.
        /// </summary>
        public async Task<int> SetMobileError(string Type, string Error, string message)
        {
            if (!IsSetErrorBusy)
            {
                IsSetErrorBusy = true;
                try
                {
                    // The three {…} placeholders are replaced by AddUrlSegment below; a
                    // placeholder left unfilled would be sent literally, so the names here must
                    // match the segment names exactly.
                    SetErrorRequest = new RestRequest("GetMobSetError", Method.GET)
                    {
                        Resource = "GetMobSetError?Type={Type}&Error={Error}&Message={Message}",
                    };
                    // Empty strings are accepted and produce empty values, e.g. Type "", Error "E"
                    // gives GetMobSetError?Type=&Error=E&Message=….
                    SetErrorRequest.AddUrlSegment("Type", Type);
                    SetErrorRequest.AddUrlSegment("Error", Error);
                    SetErrorRequest.AddUrlSegment("Message", message);
                    SetErrorRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(SetErrorRequest);

                    IsSetErrorBusy = false;

                    // Any status other than OK, including 404 or 500 with a body, counts as
                    // failure and yields 0.
                    if (response.StatusCode == HttpStatusCode.OK)
                        return 1;

                    return 0;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                    }

                    IsSetErrorBusy = false;

                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsSetErrorBusy = false;

                    return 0;
                }
            }

            // Reached only when a previous SetMobileError was still pending: no request is made,
            // the flag is cleared and 0 returned.
            IsSetErrorBusy = false;

            return 0;
        }

        /// <summary>
        /// Asks the service for the given columns of a table and returns them as a DataSet, or null
        /// on failure. Every call sends a request; there is no early return for a pending call.
        /// SetError messages here append the columns and table to ex.Message so the failing query
        /// can be identified.
        /// </summary>
        public async Task<DataSet> FillMobileCombobox(string columns, string table)
        {
            IsFillMobileComboboxBusy = true;
            try
            {
                FillMobileComboboxRequest = new RestRequest("FillMobileCombobox", Method.GET)
                {
                    Resource = "FillMobileCombobox?columns={columns}&table={table}"
                }; // call web service
                FillMobileComboboxRequest.AddUrlSegment("columns", columns); // replace segment
                FillMobileComboboxRequest.AddUrlSegment("table", table); // replace segment
                FillMobileComboboxRequest.Timeout = 100000;

                IRestResponse response = await client.ExecuteAsync(FillMobileComboboxRequest);
                // The non-generic DeserializeObject returns object, hence the cast; a reply that
                // is not this shape fails the cast or the property read and goes to the general
                // catch.
                GetFillMobileComboboxResult result = (GetFillMobileComboboxResult)await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content, typeof(GetFillMobileComboboxResult)));

                IsFillMobileComboboxBusy = false;

                // FillMobileComboboxResult is expected to hold XML text; a null value throws here
                // and the method returns null through the general catch.
                StringReader reader = new StringReader(result.FillMobileComboboxResult.ToString());
                DataSet reqFillMobileCombobox = new DataSet();
                reqFillMobileCombobox.ReadXml(reader);

                return reqFillMobileCombobox;
            }
            catch (WebException ex)
            {
                if (ex.Status == WebExceptionStatus.RequestCanceled)
                {
                    Console.WriteLine("Connection canceled (timeout)");

                    // Each recognised WebException status is logged under its own title with the
                    // full exception text and the columns/table context; other statuses are
                    // neither printed nor logged.
                    SetError.NewError("Connection canceled (timeout)", ex?.ToString(), ex.Message + " Columns :" + columns + " Table :" + table);
                }
                else if (ex.Status == WebExceptionStatus.ConnectFailure)
                {
                    Console.WriteLine("Can't connect to server");

                    SetError.NewError("Can't connect to server", ex?.ToString(), ex.Message + " Columns :" + columns + " Table :" + table);
                }
                else if (ex.Status == WebExceptionStatus.Timeout)
                {
                    Console.WriteLine("Timeout");

                    SetError.NewError("Timeout", ex?.ToString(), ex.Message + " Columns :" + columns + " Table :" + table);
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
        /// Same request and XML-to-DataSet steps as FillMobileCombobox against the
        /// FillBackOfficeCombobox endpoint, but guarded by IsFillBackOfficeComboboxBusy, so a call
        /// made while one is pending returns null without a request.
        /// </summary>
        public async Task<DataSet> FillBackOfficeCombobox(string columns, string table)
        {
            // When the flag is set, control jumps to the reset at the end and null is returned.
            if (!IsFillBackOfficeComboboxBusy)
            {
                IsFillBackOfficeComboboxBusy = true;
                try
                {
                    FillBackOfficeComboboxRequest = new RestRequest("FillBackOfficeCombobox", Method.GET)
                    {
                        Resource = "FillBackOfficeCombobox?columns={columns}&table={table}"
                    }; // call web service
                    FillBackOfficeComboboxRequest.AddUrlSegment("columns", columns); // replace segment
                    FillBackOfficeComboboxRequest.AddUrlSegment("table", table); // replace segment
                    FillBackOfficeComboboxRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(FillBackOfficeComboboxRequest);
                    // The reply must wrap the XML under FillBackOfficeComboboxResult; any other
                    // key leaves the property null and the XML load throws into the general catch.
                    GetFillBackOfficeComboboxResult result = (GetFillBackOfficeComboboxResult)await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content, typeof(GetFillBackOfficeComboboxResult)));

                    IsFillBackOfficeComboboxBusy = false;

                    StringReader reader = new StringReader(result.FillBackOfficeComboboxResult.ToString());
                    DataSet reqFillBackOfficeCombobox = new DataSet();
                    reqFillBackOfficeCombobox.ReadXml(reader);

                    return reqFillBackOfficeCombobox;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");

                        SetError.NewError("Connection canceled (timeout)", ex?.ToString(), ex.Message + " Columns :" + columns + " Table :" + table);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");

                        SetError.NewError("Can't connect to server", ex?.ToString(), ex.Message + " Columns :" + columns + " Table :" + table);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");

                        SetError.NewError("Timeout", ex?.ToString(), ex.Message + " Columns :" + columns + " Table :" + table);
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

            // Reached only when a call was already pending: no request, flag cleared, null
            // returned.
            IsFillBackOfficeComboboxBusy = false;

            return null;
        }

        /// <summary>
        /// Fetches the definition for the browser CODE as a DataSet built from the XML the service
        /// returns, or null when busy or on failure; every failure is also passed to
        /// SetError.NewError.
        /// </summary>
        public async Task<DataSet> GetBrowser(string CODE)
        {
            if (!IsBrowserBusy)
            {
                IsBrowserBusy = true;
                try
                {
                    BrowserRequest = new RestRequest("GetBrowser", Method.GET)
                    {
                        Resource = "GetBrowser?CODE={CODE}"
                    }; // call web service
                    // CODE fills the single placeholder, e.g. CODE "12" gives the resource
                    // GetBrowser?CODE=12.
                    BrowserRequest.AddUrlSegment("CODE", CODE); // replace segment
                    BrowserRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(BrowserRequest);
                    BrowserResult result = (BrowserResult)await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content, typeof(BrowserResult)));

                    IsBrowserBusy = false;

                    // ReadXml creates the DataSet's tables from the XML itself, so the table and
                    // column layout the caller gets depends entirely on the service's XML.
                    StringReader reader = new StringReader(result.GetBrowserResult.ToString());
                    DataSet reqBrowser = new DataSet();
                    reqBrowser.ReadXml(reader);

                    return reqBrowser;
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

                    IsBrowserBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    SetError.NewError("GetBrowser", ex?.ToString(), ex.Message);

                    IsBrowserBusy = false;

                    return null;
                }
            }

            IsBrowserBusy = false;

            return null;
        }

        /// <summary>
        /// Like GetBrowser but also passes a row ID, returning the detail rows for that browser
        /// entry as a DataSet; null when busy or on failure.
        /// </summary>
        public async Task<DataSet> GetDetailsBrowser(string CODE, string ID)
        {
            if (!IsDetailsBrowserBusy)
            {
                IsDetailsBrowserBusy = true;
                try
                {
                    DetailsBrowserRequest = new RestRequest("GetDetailsBrowser", Method.GET)
                    {
                        Resource = "GetDetailsBrowser?CODE={CODE}&ID={ID}"
                    }; // call web service
                    // CODE "12" and ID "5" give GetDetailsBrowser?CODE=12&ID=5.
                    DetailsBrowserRequest.AddUrlSegment("CODE", CODE); // replace segment
                    DetailsBrowserRequest.AddUrlSegment("ID", ID); // replace segment
                    DetailsBrowserRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(DetailsBrowserRequest);
                    DetailsBrowserResult result = (DetailsBrowserResult)await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content, typeof(DetailsBrowserResult)));

                    IsDetailsBrowserBusy = false;

                    StringReader reader = new StringReader(result.GetDetailsBrowserResult.ToString());
                    DataSet reqDetailsBrowser = new DataSet();
                    reqDetailsBrowser.ReadXml(reader);

                    return reqDetailsBrowser;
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

            IsDetailsBrowserBusy = false;

            return null;
        }

        /// <summary>
        /// Runs the service's stored query CODE for the row ID (the stuck-documents screen cancels
        /// and retries through it) and returns its integer answer; 0 also stands for any failure.
        /// </summary>
        public async Task<int> UpdateQuery(string CODE, string ID)
        {
            // No busy flag: concurrent calls each send their own request. Any exception, including
            // a reply without the expected key, is logged under the title UpdateQuery and turned
            // into 0.
            try
            {
                // A local request rather than a field, so overlapping calls do not share a request
                // object.
                RestRequest UpdateQueryRequest = new RestRequest("UpdateQuery", Method.GET)
                {
                    Resource = "UpdateQuery?CODE={CODE}&ID={ID}"
                };
                UpdateQueryRequest.AddUrlSegment("CODE", CODE);
                UpdateQueryRequest.AddUrlSegment("ID", ID);
                UpdateQueryRequest.Timeout = 100000;

                IRestResponse response = await client.ExecuteAsync(UpdateQueryRequest);
                // A missing UpdateQueryResult key deserializes to 0, the same value the catch
                // returns.
                GetUpdateQueryResult result = await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject<GetUpdateQueryResult>(response.Content));

                return result.UpdateQueryResult;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex?.ToString());

                SetError.NewError("UpdateQuery", ex?.ToString(), ex.Message);

                return 0;
            }
        }

        /// <summary>
        /// Sends a report layout (XML, base64) to the service and returns a report holding the
        /// document it rendered, or null on failure (the print window's DevExpress path).
        /// </summary>
        public async Task<DevExpress.XtraReports.UI.XtraReport> RenderReport(DevExpress.XtraReports.UI.XtraReport report)
        {
            try
            {
                // The layout is serialized before any network work, so a report that cannot save
                // its layout fails here and returns null without contacting the service.
                string reportBase64;
                using (MemoryStream ms = new MemoryStream())
                {
                    // SaveLayoutToXml writes the report definition as XML into the stream; ToArray
                    // then copies all written bytes regardless of the stream's position.
                    report.SaveLayoutToXml(ms);
                    reportBase64 = Convert.ToBase64String(ms.ToArray());
                }
                RestRequest RenderReportRequest = new RestRequest("RenderReport", Method.POST)
                {
                    Resource = "RenderReport"
                };
                RenderReportRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                // The layout travels as a base64 string in the JSON body under the key Base64.
                RenderReportRequest.AddJsonBody(new { Base64 = reportBase64 });
                RenderReportRequest.Timeout = 100000;

                IRestResponse response = await client.ExecuteAsync(RenderReportRequest);
                GetRenderReportResult result = await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject<GetRenderReportResult>(response.Content));

                DevExpress.XtraReports.UI.XtraReport resultReport = new DevExpress.XtraReports.UI.XtraReport();
                // A null or non-base64 RenderReportResult makes FromBase64String throw, which the
                // catch turns into null after logging under RenderReport.
                using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(result.RenderReportResult)))
                {
                    // LoadDocument fills the new report's printing system with the already
                    // rendered document, so the caller can show or print it without running the
                    // report locally.
                    resultReport.PrintingSystem.LoadDocument(ms);
                }
                return resultReport;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex?.ToString());

                SetError.NewError("RenderReport", ex?.ToString(), ex.Message);

                return null;
            }
        }

        /// <summary>
        /// Posts a Types value to the service and returns its integer answer, or 0 when busy or on
        /// failure. Errors are only printed, not sent to SetError.
        /// </summary>
        public async Task<int> ClearMbSyncErrorTypes(string Types)
        {
            if (!IsClearMbSyncErrorTypesBusy)
            {
                IsClearMbSyncErrorTypesBusy = true;
                try
                {
                    ClearMbSyncErrorTypesRequest = new RestRequest("ClearMbSyncErrorTypes", Method.POST)
                    {
                        Resource = "ClearMbSyncErrorTypes"
                    };
                    ClearMbSyncErrorTypesRequest.Timeout = 100000;
                    ClearMbSyncErrorTypesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Sent as {"Types": ...}; the string is passed through unchanged, so any list
                    // format inside it is whatever the caller and service agree on.
                    ClearMbSyncErrorTypesRequest.AddJsonBody(new { Types });

                    IRestResponse response = await client.ExecuteTaskAsync(ClearMbSyncErrorTypesRequest);
                    GetClearMbSyncErrorTypesResult result = await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject<GetClearMbSyncErrorTypesResult>(response.Content));

                    IsClearMbSyncErrorTypesBusy = false;

                    // The int the service returns is passed back as is; 0 is also the failure and
                    // busy value.
                    return result.ClearMbSyncErrorTypesResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsClearMbSyncErrorTypesBusy = false;

                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsClearMbSyncErrorTypesBusy = false;

                    return 0;
                }
            }

            IsClearMbSyncErrorTypesBusy = false;

            return 0;
        }

        /// <summary>
        /// GETs the string the service returns under GetMacAddressResult; null when busy, on
        /// failure, or when the key is missing. Errors are only printed.
        /// </summary>
        public async Task<string> GetMacAddress()
        {
            if (!IsGetMacAddressBusy)
            {
                IsGetMacAddressBusy = true;
                try
                {
                    // The Content-type header is set although the GET carries no body.
                    GetMacAddressRequest = new RestRequest("GetMacAddress", Method.GET)
                    {
                        Resource = "GetMacAddress"
                    };
                    GetMacAddressRequest.Timeout = 100000;
                    GetMacAddressRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    IRestResponse response = await client.ExecuteTaskAsync(GetMacAddressRequest);
                    GetMacAddressRequestResult result = await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject<GetMacAddressRequestResult>(response.Content));

                    IsGetMacAddressBusy = false;

                    return result.GetMacAddressResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsGetMacAddressBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsGetMacAddressBusy = false;

                    return null;
                }
            }

            IsGetMacAddressBusy = false;

            return null;
        }

        /// <summary>
        /// Posts the six machine and customer fields and returns the licence string under
        /// GetLicenceResult, or null when busy, on failure, or when that key is absent. Errors are
        /// only printed.
        /// </summary>
        public async Task<string> GetLicence(string Machine, string Version, string SerialNumber, string CusName, string CusTin, string CusPhone)
        {
            if (!IsGetLicenceBusy)
            {
                IsGetLicenceBusy = true;
                try
                {
                    GetLicenceRequest = new RestRequest("GetLicence", Method.POST)
                    {
                        Resource = "GetLicence"
                    };
                    GetLicenceRequest.Timeout = 100000;
                    GetLicenceRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The JSON keys are the parameter names exactly (Machine, Version,
                    // SerialNumber, CusName, CusTin, CusPhone), since the anonymous object takes
                    // them from the variables.
                    GetLicenceRequest.AddJsonBody(new { Machine, Version, SerialNumber, CusName, CusTin, CusPhone });

                    IRestResponse response = await client.ExecuteTaskAsync(GetLicenceRequest);
                    GetLicenceRequestResult result = await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject<GetLicenceRequestResult>(response.Content));

                    IsGetLicenceBusy = false;

                    return result.GetLicenceResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsGetLicenceBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsGetLicenceBusy = false;

                    return null;
                }
            }

            IsGetLicenceBusy = false;

            return null;
        }

        /// <summary>
        /// Posts a mode number, user name and NotID and returns the service's string answer, or
        /// null when busy or on failure; failures are also logged through SetError.
        /// </summary>
        public async Task<string> ActionNotification(int mode, string username, string NotID)
        {
            if (!IsActionNotificationBusy)
            {
                IsActionNotificationBusy = true;
                try
                {
                    ActionNotificationRequest = new RestRequest("ActionNotification", Method.POST);

                    ActionNotificationRequest.Resource = "ActionNotification";
                    ActionNotificationRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Body example: mode 1, username "u1", NotID "9" becomes
                    // {"mode":1,"username":"u1","NotID":"9"}; mode is sent as a JSON number.
                    ActionNotificationRequest.AddJsonBody(new { mode, username, NotID });
                    ActionNotificationRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(ActionNotificationRequest);
                    ActionNotificationRequestResult result = await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject<ActionNotificationRequestResult>(response.Content));

                    IsActionNotificationBusy = false;

                    return result.ActionNotificationResult;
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

                    IsActionNotificationBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    SetError.NewError("ActionNotification", ex?.ToString(), ex.Message);

                    IsActionNotificationBusy = false;

                    return null;
                }
            }

            IsActionNotificationBusy = false;

            return null;
        }

        /// <summary>
        /// Retrieves a named XML document from the service and returns it as a DataSet, or null
        /// when busy or on failure.
        /// </summary>
        public async Task<DataSet> GetServiceXml(string XmlName)
        {
            if (!IsGetServiceXmlBusy)
            {
                IsGetServiceXmlBusy = true;
                try
                {
                    GetServiceXmlRequest = new RestRequest("GetServiceXml", Method.GET)
                    {
                        Resource = "GetServiceXml?XmlName={XmlName}"
                    };
                    // XmlName fills the single placeholder, e.g. "Settings" gives
                    // GetServiceXml?XmlName=Settings.
                    GetServiceXmlRequest.AddUrlSegment("XmlName", XmlName);
                    GetServiceXmlRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(GetServiceXmlRequest);
                    GetServiceXmlRequestResult result = (GetServiceXmlRequestResult)await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content, typeof(GetServiceXmlRequestResult)));

                    IsGetServiceXmlBusy = false;

                    StringReader reader = new StringReader(result.GetServiceXmlResult.ToString());
                    DataSet dsXml = new DataSet();
                    dsXml.ReadXml(reader);

                    return dsXml;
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

                    IsGetServiceXmlBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsGetServiceXmlBusy = false;

                    SetError.NewError("GetServiceXml", ex?.ToString(), ex.Message);

                    return null;
                }
            }

            IsGetServiceXmlBusy = false;

            return null;
        }

        /// <summary>
        /// Searches items by code, description, browser id and user and returns the rows as a
        /// DataSet, or null when busy or on failure. PAGE and LOT are optional and default to empty
        /// strings.
        /// </summary>
        public async Task<DataSet> SearchItems(string CODE, string DESCR, string BRWID, string USERNAME, string PAGE = "", string LOT = "")
        {
            if (!IsSearchItemsBusy)
            {
                IsSearchItemsBusy = true;
                try
                {
                    SearchItemsRequest = new RestRequest("SearchItemsAlnoRex", Method.GET)
                    {
                        Resource = "SearchItemsAlnoRex?CODE={CODE}&DESCR={DESCR}&BRWID={BRWID}&USERNAME={USERNAME}&PAGE={PAGE}&LOT={LOT}"
                    };
                    SearchItemsRequest.AddUrlSegment("CODE", CODE);
                    SearchItemsRequest.AddUrlSegment("DESCR", DESCR);
                    SearchItemsRequest.AddUrlSegment("BRWID", BRWID);
                    SearchItemsRequest.AddUrlSegment("USERNAME", USERNAME);
                    // With the defaults, PAGE and LOT are sent empty: SearchItems("A1", "", "5",
                    // "u1") builds
                    // SearchItemsAlnoRex?CODE=A1&DESCR=&BRWID=5&USERNAME=u1&PAGE=&LOT=.
                    SearchItemsRequest.AddUrlSegment("PAGE", PAGE);
                    SearchItemsRequest.AddUrlSegment("LOT", LOT);
                    SearchItemsRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(SearchItemsRequest);
                    GetSearchItemsResult result = (GetSearchItemsResult)await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content, typeof(GetSearchItemsResult)));

                    IsSearchItemsBusy = false;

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

            IsSearchItemsBusy = false;

            return null;
        }

        /// <summary>
        /// Searches customers by CODE, NAME and AFM and returns the XML rows as a DataSet, or null
        /// when busy or on failure; empty arguments are sent as empty query values.
        /// </summary>
        public async Task<DataSet> SearchCustomers(string CODE, string NAME, string AFM)
        {
            if (!IsSearchCustomersBusy)
            {
                IsSearchCustomersBusy = true;
                try
                {
                    SearchCustomersRequest = new RestRequest("SearchCustomers", Method.GET)
                    {
                        Resource = "SearchCustomers?CODE={CODE}&NAME={NAME}&AFM={AFM}"
                    };
                    SearchCustomersRequest.AddUrlSegment("CODE", CODE);
                    SearchCustomersRequest.AddUrlSegment("NAME", NAME);
                    SearchCustomersRequest.AddUrlSegment("AFM", AFM);
                    SearchCustomersRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(SearchCustomersRequest);
                    GetSearchCustomersResult result = (GetSearchCustomersResult)await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content, typeof(GetSearchCustomersResult)));

                    IsSearchCustomersBusy = false;

                    StringReader reader = new StringReader(result.SearchCustomersResult.ToString());
                    DataSet dsCustomers = new DataSet();
                    dsCustomers.ReadXml(reader);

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

                    IsSearchCustomersBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsSearchCustomersBusy = false;

                    SetError.NewError("SearchCustomers", ex?.ToString(), ex.Message);

                    return null;
                }
            }

            IsSearchCustomersBusy = false;

            return null;
        }

        /// <summary>
        /// Same shape as SearchCustomers against the SearchSuppliers endpoint, with its own busy
        /// flag, so a customer and a supplier search can run at the same time.
        /// </summary>
        public async Task<DataSet> SearchSuppliers(string CODE, string NAME, string AFM)
        {
            if (!IsSearchSuppliersBusy)
            {
                IsSearchSuppliersBusy = true;
                try
                {
                    SearchSuppliersRequest = new RestRequest("SearchSuppliers", Method.GET)
                    {
                        Resource = "SearchSuppliers?CODE={CODE}&NAME={NAME}&AFM={AFM}"
                    };
                    SearchSuppliersRequest.AddUrlSegment("CODE", CODE);
                    SearchSuppliersRequest.AddUrlSegment("NAME", NAME);
                    SearchSuppliersRequest.AddUrlSegment("AFM", AFM);
                    SearchSuppliersRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(SearchSuppliersRequest);
                    GetSearchSuppliersResult result = (GetSearchSuppliersResult)await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content, typeof(GetSearchSuppliersResult)));

                    IsSearchSuppliersBusy = false;

                    StringReader reader = new StringReader(result.SearchSuppliersResult.ToString());
                    DataSet dsSuppliers = new DataSet();
                    dsSuppliers.ReadXml(reader);

                    return dsSuppliers;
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

                    IsSearchSuppliersBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsSearchSuppliersBusy = false;

                    SetError.NewError("SearchSuppliers", ex?.ToString(), ex.Message);

                    return null;
                }
            }

            IsSearchSuppliersBusy = false;

            return null;
        }

        /// <summary>
        /// Sends a whole DataSet of settings and returns the service's integer answer, or 0 when
        /// busy or on failure.
        /// </summary>
        public async Task<int> SaveMBSettings(DataSet dataSet)
        {
            if (!IsSaveMBSettingsBusy)
            {
                IsSaveMBSettingsBusy = true;
                try
                {
                    // Json.NET serializes a DataSet as an object keyed by table name, each holding
                    // an array of row objects, e.g. {"T":[{"Col":1}]}; Indented only adds
                    // whitespace.
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);

                    SaveMBSettingsRequest = new RestRequest("SaveMBSettings", Method.POST);

                    SaveMBSettingsRequest.Resource = "SaveMBSettings";
                    SaveMBSettingsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The serialized DataSet goes in as a string, so the body is {"data":"<escaped
                    // JSON>"} and the service must parse the inner JSON a second time.
                    SaveMBSettingsRequest.AddJsonBody(new { data });
                    SaveMBSettingsRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(SaveMBSettingsRequest);
                    SaveMBSettingsRequestResult result = await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject<SaveMBSettingsRequestResult>(response.Content));

                    IsSaveMBSettingsBusy = false;

                    // A reply without SaveMBSettingsResult deserializes to 0, indistinguishable
                    // from the failure value.
                    return result.SaveMBSettingsResult;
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

                    IsSaveMBSettingsBusy = false;

                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    // The general-failure title here is SaveTablesSync, not the method name, so
                    // log searches for this method must use that title.
                    SetError.NewError("SaveTablesSync", ex?.ToString(), ex.Message);

                    IsSaveMBSettingsBusy = false;

                    return 0;
                }
            }

            IsSaveMBSettingsBusy = false;

            return 0;
        }

        /// <summary>
        /// Asks the service to check its mobile-side connection and returns the integer it reports;
        /// 0 on failure or when a check is already pending. Errors are only printed.
        /// </summary>
        public async Task<int> CheckMobileConnection()
        {
            if (!IsCheckMobileConnectionBusy)
            {
                IsCheckMobileConnectionBusy = true;
                try
                {
                    CheckMobileConnectionRequest = new RestRequest("CheckMobileConnection", Method.GET)
                    {
                        Resource = "CheckMobileConnection"
                    };
                    CheckMobileConnectionRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(CheckMobileConnectionRequest);
                    GetCheckMobileConnectionResult result = (GetCheckMobileConnectionResult)await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content, typeof(GetCheckMobileConnectionResult)));

                    IsCheckMobileConnectionBusy = false;

                    // The number is returned unchanged; its meaning beyond 0 is defined by the
                    // service.
                    return result.CheckMobileConnectionResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                    }

                    IsCheckMobileConnectionBusy = false;

                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsCheckMobileConnectionBusy = false;

                    return 0;
                }
            }

            IsCheckMobileConnectionBusy = false;

            return 0;
        }

        /// <summary>
        /// Same as CheckMobileConnection for the CheckBackOfficeConnection endpoint, with its own
        /// busy flag, so both checks can run side by side.
        /// </summary>
        public async Task<int> CheckBackOfficeConnection()
        {
            if (!IsCheckBackOfficeConnectionBusy)
            {
                IsCheckBackOfficeConnectionBusy = true;
                try
                {
                    CheckBackOfficeConnectionRequest = new RestRequest("CheckBackOfficeConnection", Method.GET)
                    {
                        Resource = "CheckBackOfficeConnection"
                    };
                    CheckBackOfficeConnectionRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(CheckBackOfficeConnectionRequest);
                    GetCheckBackOfficeConnectionResult result = (GetCheckBackOfficeConnectionResult)await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content, typeof(GetCheckBackOfficeConnectionResult)));

                    IsCheckBackOfficeConnectionBusy = false;

                    return result.CheckBackOfficeConnectionResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                    }

                    IsCheckBackOfficeConnectionBusy = false;

                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsCheckBackOfficeConnectionBusy = false;

                    return 0;
                }
            }

            IsCheckBackOfficeConnectionBusy = false;

            return 0;
        }

        /// <summary>
        /// Connection test against the RExTest endpoint returning its integer answer; 0 on failure
        /// or while a previous test is pending. Errors are only printed.
        /// </summary>
        public async Task<int> RExTest()
        {
            if (!IsRExTestBusy)
            {
                IsRExTestBusy = true;
                try
                {
                    RExTestRequest = new RestRequest("RExTest", Method.GET)
                    {
                        Resource = "RExTest"
                    };
                    RExTestRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(RExTestRequest);
                    GetRexTestResult result = (GetRexTestResult)await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content, typeof(GetRexTestResult)));

                    IsRExTestBusy = false;

                    return result.RExTestResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                    }

                    IsRExTestBusy = false;

                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsRExTestBusy = false;

                    return 0;
                }
            }

            IsRExTestBusy = false;

            return 0;
        }

        /// <summary>
        /// Connection test against the SENTest endpoint; same flow and return rules as RExTest with
        /// its own flag.
        /// </summary>
        public async Task<int> SENTest()
        {
            if (!IsSENTestBusy)
            {
                IsSENTestBusy = true;
                try
                {
                    SENTestRequest = new RestRequest("SENTest", Method.GET)
                    {
                        Resource = "SENTest"
                    };
                    SENTestRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(SENTestRequest);
                    GetSENTestResult result = (GetSENTestResult)await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content, typeof(GetSENTestResult)));

                    IsSENTestBusy = false;

                    return result.SENTestResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                    }

                    IsSENTestBusy = false;

                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsSENTestBusy = false;

                    return 0;
                }
            }

            IsSENTestBusy = false;

            return 0;
        }

        /// <summary>
        /// Connection test against the PylonTest endpoint; same flow and return rules as RExTest
        /// with its own flag.
        /// </summary>
        public async Task<int> PylonTest()
        {
            if (!IsPylonTestBusy)
            {
                IsPylonTestBusy = true;
                try
                {
                    PylonTestRequest = new RestRequest("PylonTest", Method.GET)
                    {
                        Resource = "PylonTest"
                    };
                    PylonTestRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(PylonTestRequest);
                    GetPylonTestResult result = (GetPylonTestResult)await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content, typeof(GetPylonTestResult)));

                    IsPylonTestBusy = false;

                    return result.PylonTestResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                    }

                    IsPylonTestBusy = false;

                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsPylonTestBusy = false;

                    return 0;
                }
            }

            IsPylonTestBusy = false;

            return 0;
        }

        /// <summary>
        /// Connection test against the Soft1Test endpoint; same flow and return rules as RExTest
        /// with its own flag.
        /// </summary>
        public async Task<int> Soft1Test()
        {
            if (!IsSoft1TestBusy)
            {
                IsSoft1TestBusy = true;
                try
                {
                    Soft1TestRequest = new RestRequest("Soft1Test", Method.GET)
                    {
                        Resource = "Soft1Test"
                    };
                    Soft1TestRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(Soft1TestRequest);
                    GetSoft1TestResult result = (GetSoft1TestResult)await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content, typeof(GetSoft1TestResult)));

                    IsSoft1TestBusy = false;

                    return result.Soft1TestResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                    }

                    IsSoft1TestBusy = false;

                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsSoft1TestBusy = false;

                    return 0;
                }
            }

            IsSoft1TestBusy = false;

            return 0;
        }

        /// <summary>
        /// Sends a DataSet of browser definitions as a JSON string inside {"data": ...}, the same
        /// double encoding as SaveMBSettings, and returns the service's integer answer or 0.
        /// </summary>
        public async Task<int> SaveBrowsers(DataSet dataSet)
        {
            if (!IsSaveBrowsersBusy)
            {
                IsSaveBrowsersBusy = true;
                try
                {
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);

                    SaveBrowsersRequest = new RestRequest("SaveBrowsers", Method.POST);

                    SaveBrowsersRequest.Resource = "SaveBrowsers";
                    SaveBrowsersRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveBrowsersRequest.AddJsonBody(new { data });
                    SaveBrowsersRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(SaveBrowsersRequest);
                    SaveBrowsersRequestResult result = await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject<SaveBrowsersRequestResult>(response.Content));

                    IsSaveBrowsersBusy = false;

                    return result.SaveBrowsersResult;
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

                    IsSaveBrowsersBusy = false;

                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    SetError.NewError("SaveBrowsers", ex?.ToString(), ex.Message);

                    IsSaveBrowsersBusy = false;

                    return 0;
                }
            }

            IsSaveBrowsersBusy = false;

            return 0;
        }

        /// <summary>
        /// Same flow as SaveBrowsers for layout data, posted to SaveBrowsersLayout and read back
        /// from SaveBrowsersLayoutResult; its own flag lets a definitions save and a layout save
        /// overlap.
        /// </summary>
        public async Task<int> SaveBrowsersLayout(DataSet dataSet)
        {
            if (!IsSaveBrowsersLayoutBusy)
            {
                IsSaveBrowsersLayoutBusy = true;
                try
                {
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);

                    SaveBrowsersLayoutRequest = new RestRequest("SaveBrowsersLayout", Method.POST);

                    SaveBrowsersLayoutRequest.Resource = "SaveBrowsersLayout";
                    SaveBrowsersLayoutRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveBrowsersLayoutRequest.AddJsonBody(new { data });
                    SaveBrowsersLayoutRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(SaveBrowsersLayoutRequest);
                    SaveBrowsersLayoutRequestResult result = await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject<SaveBrowsersLayoutRequestResult>(response.Content));

                    IsSaveBrowsersLayoutBusy = false;

                    return result.SaveBrowsersLayoutResult;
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

                    IsSaveBrowsersLayoutBusy = false;

                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    SetError.NewError("SaveBrowsersLayout", ex?.ToString(), ex.Message);

                    IsSaveBrowsersLayoutBusy = false;

                    return 0;
                }
            }

            IsSaveBrowsersLayoutBusy = false;

            return 0;
        }

        /// <summary>
        /// Searches lots for an item by CODE or ALTERCODE within a browser and user, returning the
        /// XML rows as a DataSet, or null when busy or on failure.
        /// </summary>
        public async Task<DataSet> SearchLot(string CODE, string ALTERCODE, string BRWID, string USERNAME)
        {
            if (!IsSearchLotBusy)
            {
                IsSearchLotBusy = true;
                try
                {
                    SearchLotRequest = new RestRequest("SearchLot", Method.GET)
                    {
                        Resource = "SearchLot?CODE={CODE}&ALTERCODE={ALTERCODE}&BRWID={BRWID}&USERNAME={USERNAME}"
                    };
                    SearchLotRequest.AddUrlSegment("CODE", CODE);
                    SearchLotRequest.AddUrlSegment("ALTERCODE", ALTERCODE);
                    SearchLotRequest.AddUrlSegment("BRWID", BRWID);
                    SearchLotRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchLotRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(SearchLotRequest);
                    GetSearchLotResult result = (GetSearchLotResult)await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content, typeof(GetSearchLotResult)));

                    IsSearchLotBusy = false;

                    StringReader reader = new StringReader(result.SearchLotResult.ToString());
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

                    IsSearchLotBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsSearchLotBusy = false;

                    SetError.NewError("SearchLot", ex?.ToString(), ex.Message);

                    return null;
                }
            }

            IsSearchLotBusy = false;

            return null;
        }

        /// <summary>
        /// Same query and conversion as SearchLot against the SearchSerialNumbers endpoint, with
        /// its own busy flag.
        /// </summary>
        public async Task<DataSet> SearchSerialNumbers(string CODE, string ALTERCODE, string BRWID, string USERNAME)
        {
            if (!IsSearchSerialNumbersBusy)
            {
                IsSearchSerialNumbersBusy = true;
                try
                {
                    SearchSerialNumbersRequest = new RestRequest("SearchSerialNumbers", Method.GET)
                    {
                        Resource = "SearchSerialNumbers?CODE={CODE}&ALTERCODE={ALTERCODE}&BRWID={BRWID}&USERNAME={USERNAME}"
                    };
                    SearchSerialNumbersRequest.AddUrlSegment("CODE", CODE);
                    SearchSerialNumbersRequest.AddUrlSegment("ALTERCODE", ALTERCODE);
                    SearchSerialNumbersRequest.AddUrlSegment("BRWID", BRWID);
                    SearchSerialNumbersRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchSerialNumbersRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(SearchSerialNumbersRequest);
                    GetSearchSerialNumbersResult result = (GetSearchSerialNumbersResult)await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content, typeof(GetSearchSerialNumbersResult)));

                    IsSearchSerialNumbersBusy = false;

                    StringReader reader = new StringReader(result.SearchSerialNumbersResult.ToString());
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

                    IsSearchSerialNumbersBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());

                    IsSearchSerialNumbersBusy = false;

                    SetError.NewError("SearchSerialNumbers", ex?.ToString(), ex.Message);

                    return null;
                }
            }

            IsSearchSerialNumbersBusy = false;

            return null;
        }

        /// <summary>
        /// Posts a contract and returns the long the service answers; 0 on failure. No busy check,
        /// so every call sends a request.
        /// </summary>
        public async Task<long> UpdateContract(Entities.Contract contract)
        {
            try
            {
                UpdateContractRequest = new RestRequest("TPL_UpdateContract", Method.POST)
                {
                    Resource = "TPL_UpdateContract"
                };
                UpdateContractRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                // The contract is nested under the key contract, giving {"contract":{...}} with
                // the entity's public properties serialized by name.
                UpdateContractRequest.AddJsonBody(new { contract });
                UpdateContractRequest.Timeout = 100000;

                IRestResponse response = await client.ExecuteAsync(UpdateContractRequest);
                GetUpdateContractResult result = (GetUpdateContractResult)await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content, typeof(GetUpdateContractResult)));

                IsSearchItemsBusy = false;

                // A missing UpdateContractResult key deserializes to 0, the same value the catch
                // blocks return.
                return result.UpdateContractResult;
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

                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex?.ToString());

                IsSearchItemsBusy = false;

                SetError.NewError("UpdateContractRequest", ex?.ToString(), ex.Message);

                return 0;
            }
        }

        /// <summary>
        /// Posts a contract's service links and returns the service's boolean answer; false on
        /// failure or when the reply lacks SaveContractServicesResult.
        /// </summary>
        public async Task<bool> UpdateContractServices(List<Entities.LinkContractService> services)
        {
            try
            {
                UpdateContractServicesRequest = new RestRequest("TPL_SaveContractServices", Method.POST)
                {
                    Resource = "TPL_SaveContractServices"
                };
                UpdateContractServicesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                // Sent as {"services":[...]}; an empty list is posted as an empty array and the
                // service decides the outcome.
                UpdateContractServicesRequest.AddJsonBody(new { services });
                UpdateContractServicesRequest.Timeout = 100000;

                IRestResponse response = await client.ExecuteAsync(UpdateContractServicesRequest);
                GetUpdateContractServicesResult result = (GetUpdateContractServicesResult)await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content, typeof(GetUpdateContractServicesResult)));

                IsSearchItemsBusy = false;

                return result.SaveContractServicesResult;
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
                return false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex?.ToString());

                IsSearchItemsBusy = false;

                SetError.NewError("UpdateContractServices", ex?.ToString(), ex.Message);

                return false;
            }
        }

        /// <summary>
        /// Posts a list of scale collections to TPL_SaveScaleCollections and returns its boolean
        /// answer, false on any failure.
        /// </summary>
        public async Task<bool> UpdateServiceScales(List<Entities.ScaleCollection> scales)
        {
            try
            {
                UpdateServiceScalesRequest = new RestRequest("TPL_SaveScaleCollections", Method.POST)
                {
                    Resource = "TPL_SaveScaleCollections"
                };
                UpdateServiceScalesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                // Sent as {"scales":[...]}, the list elements serialized by their public
                // properties.
                UpdateServiceScalesRequest.AddJsonBody(new { scales });
                UpdateServiceScalesRequest.Timeout = 100000;

                IRestResponse response = await client.ExecuteAsync(UpdateServiceScalesRequest);
                GetSaveScaleCollectionsResult result = (GetSaveScaleCollectionsResult)await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content, typeof(GetSaveScaleCollectionsResult)));

                IsSearchItemsBusy = false;

                return result.SaveScaleCollectionsResult;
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
                return false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex?.ToString());

                IsSearchItemsBusy = false;

                SetError.NewError("UpdateServiceScales", ex?.ToString(), ex.Message);

                return false;
            }
        }

        /// <summary>
        /// Posts a deposit allotment DTO and returns the long the service answers, or 0 on failure.
        /// </summary>
        public async Task<long> UpdateDepositAllotment(TalriRel.Entities.DepositAllotmentDTO daDto)
        {
            try
            {
                UpdateDepositAllotmentRequest = new RestRequest("TPL_UpdateDepositAllotment", Method.POST)
                {
                    Resource = "TPL_UpdateDepositAllotment"
                };
                UpdateDepositAllotmentRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                // The DTO is nested under the key daDto, the parameter's own name.
                UpdateDepositAllotmentRequest.AddJsonBody(new { daDto });
                UpdateDepositAllotmentRequest.Timeout = 100000;

                IRestResponse response = await client.ExecuteAsync(UpdateDepositAllotmentRequest);
                GetUpdateDepositAllotmentResult result = (GetUpdateDepositAllotmentResult)await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject(response.Content, typeof(GetUpdateDepositAllotmentResult)));

                IsSearchItemsBusy = false;

                return result.UpdateDepositAllotmentResult;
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

                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex?.ToString());

                IsSearchItemsBusy = false;

                SetError.NewError("UpdateDepositAllotment", ex?.ToString(), ex.Message);

                return 0;
            }
        }

        /// <summary>
        /// Posts a settings DataSet as a JSON string inside {"data": ...} and returns the service's
        /// integer answer, or 0 on failure; no busy flag guards it.
        /// </summary>
        public async Task<int> SaveServicesDotSettings(DataSet dataSet)
        {
            try
            {
                string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);

                SaveReplacementCustomVarRequest = new RestRequest("SaveServicesDotSettings", Method.POST);

                // This assignment replaces the path given to the constructor, so the request
                // actually goes to base address + SaveReplacementCustomVar.
                SaveReplacementCustomVarRequest.Resource = "SaveReplacementCustomVar";
                SaveReplacementCustomVarRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                SaveReplacementCustomVarRequest.AddJsonBody(new { data });
                SaveReplacementCustomVarRequest.Timeout = 100000;

                IRestResponse response = await client.ExecuteAsync(SaveReplacementCustomVarRequest);
                // The answer is read from SaveReplacementCustomVarResult, the key of the endpoint
                // set just above; a missing key gives 0.
                GetSaveServicesDotSettingsResult result = await Task.Factory.StartNew(() => Newtonsoft.Json.JsonConvert.DeserializeObject<GetSaveServicesDotSettingsResult>(response.Content));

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

                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex?.ToString());

                // General failures are logged under the title SaveReplacementCustomVarSync, which
                // is the name to search for in the error log.
                SetError.NewError("SaveReplacementCustomVarSync", ex?.ToString(), ex.Message);

                return 0;
            }
        }

        #endregion Sunartiseis sta MobileRequests.cs
    }
}
