/*
 * Wraps a single RestSharp client, aimed at the ServerIP configured in the Service table, and
 * exposes one async method per server endpoint. Each method builds a fresh request, either a GET
 * whose query string is filled through URL segments or a POST carrying a JSON body, awaits the
 * reply, and unwraps the one "<Name>Result" property of the JSON answer. Results that carry XML
 * text are loaded into a DataSet. Most methods guard themselves with their own busy flag. All of
 * them turn exceptions into a failure value such as null, 0 or a "0#" string instead of throwing,
 * so callers must check what comes back.
 */
using AlnoRexWorkflows.Entities;
using RestSharp;
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net;
using Newtonsoft.Json;
using System.Windows;
using System.IO;
using System.Net.NetworkInformation;
using System.Data.SqlClient;

namespace AlnoRexWorkflows.Functions
{
    /// <summary>
    /// Each instance owns its client, request fields and busy flags, and none of them is static.
    /// Two instances therefore never see each other's flags and can send the same request at the
    /// same time. The constructor has to set client before any method can reach the server. Every
    /// public method follows one pattern: test and set its flag, build the request, await the
    /// response, and deserialize a private wrapper class from the region at the end. It then clears
    /// the flag and returns either the unwrapped value or its failure value.
    /// </summary>
    public class RestRequests
    {
        /// <summary>
        /// Created once in the constructor from ServerIP, and every request's Resource is appended
        /// to this base address. It stays null when the configuration lookup fails. In that case
        /// each method's call on it throws inside its try block, which sends that method down its
        /// general catch to its failure value.
        /// </summary>
        private RestClient client;
        /// <summary>
        /// Each request field is replaced with a new RestRequest every time its method runs and is
        /// used only within that call. It therefore holds nothing more than the most recent
        /// request. No method reuses segments or a body left from an earlier call, because the
        /// object is rebuilt before anything is added to it.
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
        private RestRequest PostCreateLotRequest;
        private RestRequest PostCreateSerialNumberRequest;
        private RestRequest SaveDepartmentRequest;
        private RestRequest PostAddUserToDepartmentRequest;
        private RestRequest PostRemoveUserFromDepartmentRequest;
        private RestRequest SearchCommandsBrowserRequest;
        private RestRequest SearchOrderDepartmentBrowserRequest;
        private RestRequest SearchOrderFromDepartmentBrowserRequest;
        private RestRequest PostAddInvoiceTypeToDepartmentRequest;
        private RestRequest PostRemoveInvoiceTypeFromDepartmentRequest;
        private RestRequest PostCheckWMSInvoiceRequest;
        private RestRequest PostWMSInvoiceRequest;
        private RestRequest GetRecursiveWDOCRequest;
        private RestRequest GetRecursiveWDODRequest;
        private RestRequest GetPickedRecursiveWDOCRequest;
        private RestRequest GetPickedRecursiveWDODRequest;
        private RestRequest RemoveItemFromWDodRequest;
        private RestRequest SaveInsertSNToWdodRequest;
        private RestRequest SaveParagwgiAndAnalwsiRequest;
        private RestRequest SaveDialogiAndAnalwsiRequest;
        private RestRequest ReplaceSerialNumbersRequest;
        private RestRequest SaveReplaceLinesRequest;
        private RestRequest GetWdocsToReplaceRequest;
        private RestRequest SearchReceiptsBrowserRequest;
        private RestRequest MergeInvoiceLinesRequest;
        private RestRequest LockWMSInvoiceRequest;
        private RestRequest SaveRemoveSerialNumbersRequest;
        private RestRequest RenderReportRequest;
        private RestRequest UpdateWMSInvoiceTrackingNumberRequest;
        private RestRequest LockUnlockWMSLinesRequest;
        #region IsBusy
        /// <summary>
        /// One flag per endpoint. A method sets its flag before sending and clears it on every
        /// exit: success, both catch blocks and the busy branch. The test and the set are separate
        /// plain statements with no lock. The guard only turns away a second call that arrives on
        /// the same instance while the first is still awaiting; it is not a cross-thread lock. A
        /// few methods set their flag without ever testing it.
        /// </summary>
        private bool IsLoginBusy = false;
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
        private bool IsPostCreateLotBusy = false;
        private bool IsPostCreateSerialNumberBusy = false;
        private bool IsSaveDepartmentBusy = false;
        private bool IsPostAddUserToDepartmentBusy = false;
        private bool IsPostRemoveUserFromDepartmentBusy = false;
        private bool IsSearchCommandsBrowserBusy = false;
        private bool IsSearchOrderDepartmentBrowserBusy = false;
        private bool IsSearchOrderFromDepartmentBrowserBusy = false;
        private bool IsPostAddInvoiceTypeToDepartmentBusy = false;
        private bool IsPostRemoveInvoiceTypeFromDepartmentBusy = false;
        private bool IsPostCheckWMSInvoiceBusy = false;
        private bool IsPostWMSInvoiceBusy = false;
        private bool IsGetRecursiveWDOCBusy = false;
        private bool IsGetRecursiveWDODBusy = false;
        private bool IsGetPickedRecursiveWDOCBusy = false;
        private bool IsGetPickedRecursiveWDODBusy = false;
        private bool IsRemoveItemFromWDodBusy = false;
        private bool IsSaveInsertSNToWdodBusy = false;
        private bool IsSaveParagwgiAndAnalwsiBusy = false;
        private bool IsSaveDialogiAndAnalwsiBusy = false;
        private bool IsReplaceSerialNumbersBusy = false;
        private bool IsSaveReplaceLinesBusy = false;
        private bool IsGetWdocsToReplaceBusy = false;
        private bool IsSearchReceiptsBrowserBusy = false;
        private bool IsMergeInvoiceLinesBusy = false;
        private bool IsLockWMSInvoiceBusy = false;
        private bool IsSaveRemoveSerialNumbersBusy = false;
        private bool IsRenderReportBusy = false;
        private bool IsUpdateWMSInvoiceTrackingNumberBusy = false;
        private bool IsLockUnlockWMSLinesBusy = false;
        #endregion
        #region Constructs
        /// <summary>
        /// Reads the base address from the first row of the Service table in ReadXml.Connection and
        /// builds the client from it. Any failure there, such as a missing table, no rows or no
        /// ServerIP column, is printed and swallowed, so construction always completes. The result
        /// can be an object whose client is null, and whose every method later returns its failure
        /// value without contacting a server.
        /// </summary>
        public RestRequests()
        {
            try
            {
                // The table is looked up by name. If no "Service" table exists, the collection
                // indexer returns null and the next line throws NullReferenceException into the
                // catch below.
                DataTable Dt = ReadXml.Connection.Tables["Service"];
                // Only row 0 is read, so any further rows in the Service table are ignored. An
                // empty table makes this indexer throw IndexOutOfRangeException, which the catch
                // below handles.
                DataRow row = Dt.Rows[0];
                // ToString turns a DBNull cell into an empty string, and that string then reaches
                // the RestClient constructor as the base address.
                string ServerIP = row["ServerIP"].ToString();
                client = new RestClient(ServerIP);
            }
            catch (Exception ex)
            {
                // Only the message is printed. Nothing is rethrown or passed to SetError, so a
                // configuration problem surfaces later as calls that quietly return null or 0.
                Console.WriteLine(ex.Message);
            }
        }
        #endregion
        #region MobileLogin 
        /// <summary>
        /// Posts Username, Password and DepartmentID to MobileLogin and returns the User found
        /// under MobileLoginResult in the reply. A null return has several causes: another login is
        /// still in flight on this instance, the request or the parsing threw, or the server itself
        /// sent null for the user. Callers cannot tell these cases apart.
        /// </summary>
        public async Task<User> MobileLogin(string Username,string Password,string DepartmentID)
        {
            // The busy test comes before anything else, so a rejected call builds no request and
            // does not touch the network.
            if (IsLoginBusy == false)
            {
                IsLoginBusy = true;
                try
                {
                    // The constructor argument WorkflowLogin is overwritten by the Resource
                    // assignment on the next line, so the request really goes to MobileLogin.
                    // Every method in the class follows the same pattern of a name in the
                    // constructor followed by a Resource assignment, and Resource is the value
                    // that counts.
                    LoginRequest = new RestRequest("WorkflowLogin", Method.POST);
                    LoginRequest.Resource = "MobileLogin";
                    LoginRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The anonymous object's member names become the JSON keys, so Username,
                    // Password and DepartmentID must match the names the server reads. Renaming a
                    // member here changes the request on the wire even though the C# still
                    // compiles.
                    var bodyObject = new { Username = Username, Password = Password, DepartmentID = DepartmentID };
                    LoginRequest.AddJsonBody(bodyObject);
                    // Timeout is in milliseconds, so 100000 means 100 seconds. Every request in
                    // this class uses this same value, so an unanswered call can keep its busy
                    // flag set for that long before the failure path clears it.
                    LoginRequest.Timeout = 100000;

                    // RestSharp returns a response object for HTTP error codes instead of
                    // throwing, and the status code is not checked here. An error page in the body
                    // is handed to the JSON deserializer and fails there if it is not JSON.
                    var response = await client.ExecuteTaskAsync(LoginRequest);
                    // The parse runs on a thread-pool task started with Task.Factory.StartNew, and
                    // the await picks up its result, which keeps the JSON work off the calling
                    // thread. An empty or null body ends in the general catch, either from the
                    // deserializer or from reading MobileLoginResult off a null wrapper.
                    LoginResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<LoginResult>(response.Content)));
                    // Cleared before returning so the next login can proceed; every exit path
                    // below clears it as well.
                    IsLoginBusy = false;
                    return result.MobileLoginResult;

                }
                catch (WebException ex)
                {
                    // Only these three statuses get a console line. A WebException with any other
                    // status falls through silently to the reset and the null return, and nothing
                    // in this block is passed to SetError.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsLoginBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    // Covers everything else, including JSON parse errors, a null wrapper and a
                    // null client. The full exception text with stack trace is printed, and the
                    // caller only sees null.
                    Console.WriteLine(ex.ToString());
                    IsLoginBusy = false;
                    return null;
                }
                               
            }
            else
            {
                // Reached when a login is still in flight. It returns null at once and also sets
                // the flag back to false, so the next call is let through even though the first
                // request has not finished. With three quick calls, the first sends, the second
                // gets null, and the third sends as well.
                IsLoginBusy = false;
                return null;
            }
        }



        /// <summary>
        /// Wrapper for a reply shaped {"MobileLoginResult": {...}}. Newtonsoft fills the property
        /// by matching its name to the JSON key, ignoring case by default. If the key is missing,
        /// the property stays null and MobileLogin returns null exactly as a failed call does.
        /// </summary>
        private class LoginResult
        {
            public User MobileLoginResult { get; set; }
        }
        #endregion
        #region SetMobileError
        /// <summary>
        /// Reports an error to the server by a GET on GetMobSetError, with Type, Error and Message
        /// in the query string. It returns 1 only when the HTTP status is 200 OK and ignores the
        /// body. Any other status, any exception, and a call made while another report is still
        /// running all return 0.
        /// </summary>
        public async Task<int> SetMobileError(string Type , string Error , string message)
        {
            if (IsSetErrorBusy == false)
            {
                IsSetErrorBusy = true;
                try
                {
                    // The braced placeholders are filled by AddUrlSegment below. For example, Type
                    // "Sync", Error "E1" and message "x" give
                    // GetMobSetError?Type=Sync&Error=E1&Message=x. The segment is named Message
                    // even though the parameter is the lowercase message; the name inside the
                    // braces and the name passed to AddUrlSegment have to agree exactly.
                    SetErrorRequest = new RestRequest("GetMobSetError", Method.GET)
                    {
                        Resource = "GetMobSetError?Type={Type}&Error={Error}&Message={Message}"
                    };
                    SetErrorRequest.AddUrlSegment("Type", Type);
                    SetErrorRequest.AddUrlSegment("Error", Error);
                    SetErrorRequest.AddUrlSegment("Message", message);
                    
                    SetErrorRequest.Timeout = 100000;

                    // Success is judged from the status code rather than from a parsed Result
                    // property, so this method works even when the reply body is empty. A 200 with
                    // any content counts as 1.
                    var response = await client.ExecuteAsync(SetErrorRequest);
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        IsSetErrorBusy = false;
                        return 1;
                    }
                    else
                    {
                        // Any other status, for example 404 or 500, lands here and gives 0 without
                        // a console line or a log entry.
                        IsSetErrorBusy = false;
                        return 0;
                    }

                    

                }
                catch (WebException ex)
                {
                    // Failures here are printed only; this method never calls SetError.NewError.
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
                    Console.WriteLine(ex.ToString());
                    IsSetErrorBusy = false;
                    return 0;
                }
                               
            }
            else
            {
                // A report made while another is in flight returns 0 without being sent and clears
                // the flag. The report is dropped, not queued, so a caller that must deliver it
                // has to call again.
                IsSetErrorBusy = false;
                return 0;
            }
        }
        #endregion
        #region FillMobileCombobox 
        /// <summary>
        /// Asks FillMobileCombobox for the given columns of a table and returns the XML reply
        /// loaded into a DataSet, or null on any failure. This method sets its busy flag but never
        /// tests it, so overlapping calls all go to the server. Of the two combobox methods, only
        /// FillBackOfficeCombobox has the guard.
        /// </summary>
        public async Task<DataSet> FillMobileCombobox(string columns,string table)
        {
            IsFillMobileComboboxBusy = true;
            try
            {            
                FillMobileComboboxRequest = new RestRequest("FillMobileCombobox", Method.GET)
                {
                    Resource = "FillMobileCombobox?columns={columns}&table={table}"
                };
                // Both values go into the query string as given. For example, columns "ID,DESCR"
                // and table "ITEMS" give FillMobileCombobox?columns=ID,DESCR&table=ITEMS, before
                // any encoding RestSharp applies.
                FillMobileComboboxRequest.AddUrlSegment("columns", columns);
                FillMobileComboboxRequest.AddUrlSegment("table", table);
                FillMobileComboboxRequest.Timeout = 100000;

                var response = await client.ExecuteAsync(FillMobileComboboxRequest);
                // The Result property is typed object, so a JSON string value arrives as a plain
                // string and the ToString below returns the XML text unchanged. A JSON null or a
                // missing key makes that ToString throw, and the method returns null through the
                // general catch.
                GetFillMobileComboboxResult check = (GetFillMobileComboboxResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetFillMobileComboboxResult))));
                // Cleared before the XML is parsed, so the flag is already false if ReadXml
                // throws; the catch clears it again anyway.
                IsFillMobileComboboxBusy = false;
                StringReader strReader = new StringReader(check.FillMobileComboboxResult.ToString());
                DataSet reqFillMobileCombobox = new DataSet();
                // The DataSet has no schema beforehand, so ReadXml infers the tables and columns
                // from the XML. Inferred columns are strings unless the text carries an inline
                // schema, so callers that need numbers or dates must convert the cells themselves.
                reqFillMobileCombobox.ReadXml(strReader);
                return reqFillMobileCombobox;

            }
            catch (WebException ex)
            {
                if (ex.Status == WebExceptionStatus.RequestCanceled)
                {
                    Console.WriteLine("Connection canceled (timeout)");
                    // Connection failures are both printed and passed to SetError.NewError with
                    // the columns and table appended to the message, for example "... Columns
                    // :ID,DESCR Table :ITEMS". This shows in the log which lookup failed.
                    SetError.NewError("Connection canceled (timeout)", ex.ToString(),ex.Message +" Columns :"+columns +" Table :"+table);
                }
                else if (ex.Status == WebExceptionStatus.ConnectFailure)
                {
                    Console.WriteLine("Can't connect to server");
                    SetError.NewError("Can't connect to server", ex.ToString(), ex.Message + " Columns :" + columns + " Table :" + table);
                }
                else if (ex.Status == WebExceptionStatus.Timeout)
                {
                    Console.WriteLine("Timeout");
                    SetError.NewError("Timeout", ex.ToString(), ex.Message + " Columns :" + columns + " Table :" + table);
                }
                // Reached for every WebException. Statuses other than the three above skip both
                // the console and SetError and go straight to the reset and the null return.
                IsFillMobileComboboxBusy = false;
                return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                // The general catch passes the method name as the first argument to
                // SetError.NewError, whereas the branches above pass the failure text. Both append
                // the columns and table.
                SetError.NewError("FillMobileCombobox", ex.ToString(), ex.Message + " Columns :" + columns + " Table :" + table);
                IsFillMobileComboboxBusy = false;
                return null;
            }                     
        }
        #endregion
        #region FillBackOfficeCombobox 
        /// <summary>
        /// Same request, parsing and logging as FillMobileCombobox, but aimed at
        /// FillBackOfficeCombobox. Unlike that method, this one tests its flag, so a call made
        /// while another is still running returns null without sending.
        /// </summary>
        public async Task<DataSet> FillBackOfficeCombobox(string columns, string table)
        {
            if (IsFillBackOfficeComboboxBusy == false)
            {
                IsFillBackOfficeComboboxBusy = true;
                try
                {
                    FillBackOfficeComboboxRequest = new RestRequest("FillBackOfficeCombobox", Method.GET)
                    {
                        Resource = "FillBackOfficeCombobox?columns={columns}&table={table}"
                    };
                    FillBackOfficeComboboxRequest.AddUrlSegment("columns", columns);
                    FillBackOfficeComboboxRequest.AddUrlSegment("table", table);
                    FillBackOfficeComboboxRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(FillBackOfficeComboboxRequest);
                    // The wrapper's single property must match the server's key
                    // FillBackOfficeComboboxResult. A mismatch leaves it null, and the ToString
                    // two lines down then throws into the general catch.
                    GetFillBackOfficeComboboxResult check = (GetFillBackOfficeComboboxResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetFillBackOfficeComboboxResult))));
                    IsFillBackOfficeComboboxBusy = false;
                    StringReader strReader = new StringReader(check.FillBackOfficeComboboxResult.ToString());
                    DataSet reqFillBackOfficeCombobox = new DataSet();
                    reqFillBackOfficeCombobox.ReadXml(strReader);
                    return reqFillBackOfficeCombobox;
              
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex.ToString(), ex.Message + " Columns :" + columns + " Table :" + table);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex.ToString(), ex.Message + " Columns :" + columns + " Table :" + table);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex.ToString(), ex.Message + " Columns :" + columns + " Table :" + table);
                    }

                    IsFillBackOfficeComboboxBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    SetError.NewError("FillBackOfficeCombobox", ex.ToString(), ex.Message + " Columns :" + columns + " Table :" + table);
                    IsFillBackOfficeComboboxBusy = false;
                    return null;
                }
                               
              
            }
            else
            {
                // Returns null without contacting the server and clears the flag. A combobox
                // filled from this call stays empty until the caller tries again, and that retry
                // will go through.
                IsFillBackOfficeComboboxBusy = false;
                return null;
            }
                        
        }
        #endregion
        #region GetBrowser 
        /// <summary>
        /// Sends CODE to GetBrowser and loads the XML reply into a DataSet, returning null when
        /// busy or on failure. Its log entries carry only the exception text, not the CODE that was
        /// asked for.
        /// </summary>
        public async Task<DataSet> GetBrowser(string CODE)
        {
            if (IsBrowserBusy == false)
            {
                IsBrowserBusy = true;
                try
                {
                    BrowserRequest = new RestRequest("GetBrowser", Method.GET)
                    {
                        Resource = "GetBrowser?CODE={CODE}"
                    };
                    BrowserRequest.AddUrlSegment("CODE", CODE);
                    BrowserRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(BrowserRequest);
                    // The non-generic DeserializeObject overload returns object, hence the cast.
                    // It fills the wrapper the same way as the generic form used by the POST
                    // methods.
                    BrowserResult check = (BrowserResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(BrowserResult))));
                    IsBrowserBusy = false;
                    // If GetBrowserResult is a JSON string holding XML, ToString returns it as is.
                    // Anything else, such as a nested JSON object, reaches ReadXml as JSON text,
                    // throws there, and ends in a null return.
                    StringReader strReader = new StringReader(check.GetBrowserResult.ToString());
                    DataSet reqBrowser = new DataSet();
                    reqBrowser.ReadXml(strReader);
                    return reqBrowser;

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
                    IsBrowserBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    SetError.NewError("GetBrowser", ex.ToString(), ex.Message);
                    IsBrowserBusy = false;
                    return null;
                }
                               
            }
            else
            {
                // A second GetBrowser call while the first is still awaiting gets null straight
                // away. The reset here lets the call after it through.
                IsBrowserBusy = false;
                return null;
            }
                        
        }
        #endregion
        #region GetDetailsBrowser 
        /// <summary>
        /// Sends CODE and the row ID to GetDetailsBrowser and returns the XML reply as a DataSet,
        /// or null. It follows GetBrowser step for step, differing only in the extra ID segment and
        /// in having its own flag, so a browser load and a details load can run side by side.
        /// </summary>
        public async Task<DataSet> GetDetailsBrowser(string CODE, string ID)
        {
            if (IsDetailsBrowserBusy == false)
            {
                IsDetailsBrowserBusy = true;
                try
                {
                    DetailsBrowserRequest = new RestRequest("GetDetailsBrowser", Method.GET)
                    {
                        Resource = "GetDetailsBrowser?CODE={CODE}&ID={ID}"
                    };
                    DetailsBrowserRequest.AddUrlSegment("CODE", CODE);
                    // ID is a string, so a numeric key is converted by the caller. For example,
                    // CODE "X1" and ID 42 passed as "42" give GetDetailsBrowser?CODE=X1&ID=42.
                    DetailsBrowserRequest.AddUrlSegment("ID", ID);
                    DetailsBrowserRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(DetailsBrowserRequest);
                    DetailsBrowserResult check = (DetailsBrowserResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(DetailsBrowserResult))));
                    IsDetailsBrowserBusy = false;
                    StringReader strReader = new StringReader(check.GetDetailsBrowserResult.ToString());
                    DataSet reqDetailsBrowser = new DataSet();
                    reqDetailsBrowser.ReadXml(strReader);
                    return reqDetailsBrowser;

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
                    IsDetailsBrowserBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsDetailsBrowserBusy = false;
                    SetError.NewError("GetDetailsBrowser", ex.ToString(), ex.Message);
                    return null;
                }
                               
            }
            else
            {
                IsDetailsBrowserBusy = false;
                return null;
            }
                        
        }
        #endregion
        #region ClearMbSyncErrorTypes
        /// <summary>
        /// Posts a single Types string to ClearMbSyncErrorTypes and returns the int under
        /// ClearMbSyncErrorTypesResult. A busy call, any exception and a server result of 0 all
        /// return 0, so zero alone does not show that the call failed.
        /// </summary>
        public async Task<int> ClearMbSyncErrorTypes(string Types)
        {
            if (IsClearMbSyncErrorTypesBusy == false)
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
                    // Types travels as one JSON string. Any list of types must already be joined
                    // by the caller in the form the server expects, because nothing here splits or
                    // checks it.
                    var bodyObject = new { Types = Types };
                    ClearMbSyncErrorTypesRequest.AddJsonBody(bodyObject);

                    var response = await client.ExecuteTaskAsync(ClearMbSyncErrorTypesRequest);

                    GetClearMbSyncErrorTypesResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<GetClearMbSyncErrorTypesResult>(response.Content)));
                    IsClearMbSyncErrorTypesBusy = false;
                    // An int property missing from the reply stays 0, the same value the failure
                    // paths return.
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
                    Console.WriteLine(ex.ToString());
                    IsClearMbSyncErrorTypesBusy = false;
                    return 0;
                }

            }
            else
            {
                IsClearMbSyncErrorTypesBusy = false;
                return 0;
            }
        }
        #endregion
        #region UpdateQuery
        /// <summary>
        /// Runs the service's stored query CODE for the row ID (the stuck-documents screen, the
        /// linked DoubleGridBrowser, cancels and retries documents through it); 0 on failure.
        /// </summary>
        public async Task<int> UpdateQuery(string CODE, string ID)
        {
            try
            {
                // A local request and no busy flag, unlike the methods around it. Overlapping
                // calls each build their own request, all of them reach the server, and there is
                // no shared field for them to overwrite.
                RestRequest UpdateQueryRequest = new RestRequest("UpdateQuery", Method.GET)
                {
                    Resource = "UpdateQuery?CODE={CODE}&ID={ID}"
                };
                UpdateQueryRequest.AddUrlSegment("CODE", CODE);
                UpdateQueryRequest.AddUrlSegment("ID", ID);
                UpdateQueryRequest.Timeout = 100000;

                var response = await client.ExecuteAsync(UpdateQueryRequest);
                // The reply's int comes from UpdateQueryResult. Because the catch also returns 0,
                // a server result of 0 cannot be told from a failure.
                GetUpdateQueryResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<GetUpdateQueryResult>(response.Content)));
                return result.UpdateQueryResult;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                // One catch covers every failure, WebException included. It always logs through
                // SetError with the tag UpdateQuery and has no status-specific message.
                SetError.NewError("UpdateQuery", ex.ToString(), ex.Message);
                return 0;
            }
        }
        /// <summary>
        /// Wrapper for {"UpdateQueryResult": n}; a missing key leaves the int at its default, 0.
        /// </summary>
        private class GetUpdateQueryResult
        {
            public int UpdateQueryResult { get; set; }
        }
        #endregion
        #region GetMacAddress
        /// <summary>
        /// GETs GetMacAddress with no parameters and returns the string under GetMacAddressResult,
        /// or null when busy or on failure. The value is whatever the server reports; this method
        /// reads nothing from the local machine.
        /// </summary>
        public async Task<string> GetMacAddress()
        {
            if (IsGetMacAddressBusy == false)
            {
                IsGetMacAddressBusy = true;
                try
                {
                    GetMacAddressRequest = new RestRequest("GetMacAddress", Method.GET)
                    {
                        Resource = "GetMacAddress"
                    };
                    GetMacAddressRequest.Timeout = 100000;
                    // The header is set on a GET that has no body and no query values, so the
                    // header itself is the only thing it adds to what the server receives.
                    GetMacAddressRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    var response = await client.ExecuteTaskAsync(GetMacAddressRequest);

                    GetMacAddressRequestResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<GetMacAddressRequestResult>(response.Content)));
                    IsGetMacAddressBusy = false;
                    // A reply missing the key gives null here, the same value as the failure
                    // paths.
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
                    Console.WriteLine(ex.ToString());
                    IsGetMacAddressBusy = false;
                    return null;
                }

            }
            else
            {
                IsGetMacAddressBusy = false;
                return null;
            }
        }
        #endregion
        #region GetLicence
        /// <summary>
        /// Posts Machine, Version, SerialNumber, CusName, CusTin and CusPhone to GetLicence and
        /// returns the string from GetLicenceResult. It returns null when busy or on failure. The
        /// string is handed back untouched, so any check of it is up to the caller.
        /// </summary>
        public async Task<string> GetLicence(string Machine,string Version,string SerialNumber ,string CusName,string CusTin,string CusPhone)
        {
            if (IsGetLicenceBusy == false)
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
                    // All six values go out as JSON strings under exactly these keys, so the
                    // server sees these member names, not the parameter order.
                    var bodyObject = new { Machine = Machine , Version = Version , SerialNumber = SerialNumber , CusName = CusName , CusTin = CusTin , CusPhone = CusPhone  };
                    GetLicenceRequest.AddJsonBody(bodyObject);

                    var response = await client.ExecuteTaskAsync(GetLicenceRequest);

                    // The reply must look like {"GetLicenceResult":"..."}. A body that is not JSON
                    // throws in the deserializer and gives null.
                    GetLicenceRequestResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<GetLicenceRequestResult>(response.Content)));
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
                    // Failures here are printed only and never passed to SetError, so the null a
                    // caller receives is the only sign of them.
                    IsGetLicenceBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsGetLicenceBusy = false;
                    return null;
                }

            }
            else
            {
                IsGetLicenceBusy = false;
                return null;
            }
        }
        #endregion
        #region ActionNotification
        /// <summary>
        /// Posts mode, username and NotID to ActionNotification and returns the string result, or
        /// null when busy or on failure. Unlike GetLicence, this method also passes connection
        /// failures to SetError.NewError.
        /// </summary>
        public async Task<string> ActionNotification(int mode,string username,string NotID)
        {
            if (IsActionNotificationBusy == false)
            {
                IsActionNotificationBusy = true;
                try
                {
                    ActionNotificationRequest = new RestRequest("ActionNotification", Method.POST);
                    ActionNotificationRequest.Resource = "ActionNotification";
                    ActionNotificationRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // mode is an int and goes out as a JSON number; username and NotID go out as
                    // strings.
                    var bodyObject = new { mode = mode, username = username, NotID = NotID };
                    ActionNotificationRequest.AddJsonBody(bodyObject);
                    ActionNotificationRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(ActionNotificationRequest);

                    ActionNotificationRequestResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<ActionNotificationRequestResult>(response.Content)));
                    IsActionNotificationBusy = false;
                    return result.ActionNotificationResult;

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
                    
                    IsActionNotificationBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    SetError.NewError("ActionNotification", ex.ToString(), ex.Message);
                    IsActionNotificationBusy = false;
                    return null;
                }

            }
            else
            {
                IsActionNotificationBusy = false;
                return null;
            }
        }
        #endregion
        #region GetServiceXml 
        /// <summary>
        /// Asks GetServiceXml for the XML named XmlName and returns it loaded into a DataSet, or
        /// null when busy or on failure.
        /// </summary>
        public async Task<DataSet> GetServiceXml(string XmlName)
        {
            if (IsGetServiceXmlBusy == false)
            {
                IsGetServiceXmlBusy = true;
                try
                {
                    GetServiceXmlRequest = new RestRequest("GetServiceXml", Method.GET)
                    {
                        Resource = "GetServiceXml?XmlName={XmlName}"
                    };
                    // For example, XmlName "Settings" gives GetServiceXml?XmlName=Settings.
                    GetServiceXmlRequest.AddUrlSegment("XmlName", XmlName);
                    GetServiceXmlRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(GetServiceXmlRequest);
                    GetServiceXmlRequestResult check = (GetServiceXmlRequestResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetServiceXmlRequestResult))));
                    IsGetServiceXmlBusy = false;
                    // As in the other XML methods, the Result object must hold the XML as a
                    // string. A null or missing value ends in the general catch and a null return.
                    StringReader strReader = new StringReader(check.GetServiceXmlResult.ToString());
                    DataSet dsXml = new DataSet();
                    dsXml.ReadXml(strReader);
                    return dsXml;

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
                    
                    IsGetServiceXmlBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsGetServiceXmlBusy = false;
                    SetError.NewError("GetServiceXml", ex.ToString(), ex.Message);
                    return null;
                }

            }
            else
            {
                IsGetServiceXmlBusy = false;
                return null;
            }
                        
        }
        #endregion
        #region SearchItems 
        /// <summary>
        /// Searches through SearchItemsAlnoRex with CODE, DESCR, BRWID and USERNAME, plus optional
        /// PAGE and LOT. It returns the XML reply as a DataSet, or null when busy or on failure.
        /// </summary>
        public async Task<DataSet> SearchItems(string CODE, string DESCR, string BRWID, string USERNAME, string PAGE = "", string LOT = "")
        {
            if (IsSearchItemsBusy == false)
            {
                IsSearchItemsBusy = true;
                try
                {
                    // Both the endpoint and the reply key are SearchItemsAlnoRex, not SearchItems,
                    // which is why the wrapper property is SearchItemsAlnoRexResult.
                    SearchItemsRequest = new RestRequest("SearchItemsAlnoRex", Method.GET)
                    {
                        Resource = "SearchItemsAlnoRex?CODE={CODE}&DESCR={DESCR}&BRWID={BRWID}&USERNAME={USERNAME}&PAGE={PAGE}&LOT={LOT}"
                    };
                    SearchItemsRequest.AddUrlSegment("CODE", CODE);
                    SearchItemsRequest.AddUrlSegment("DESCR", DESCR);
                    SearchItemsRequest.AddUrlSegment("BRWID", BRWID);
                    SearchItemsRequest.AddUrlSegment("USERNAME", USERNAME);
                    // PAGE and LOT default to empty strings, so a call that omits them still fills
                    // every placeholder, for example ...&USERNAME=u&PAGE=&LOT=. What an empty
                    // value means is left to the server.
                    SearchItemsRequest.AddUrlSegment("PAGE", PAGE);
                    SearchItemsRequest.AddUrlSegment("LOT", LOT);
                    SearchItemsRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SearchItemsRequest);
                    GetSearchItemsResult check = (GetSearchItemsResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetSearchItemsResult))));
                    IsSearchItemsBusy = false;
                    StringReader strReader = new StringReader(check.SearchItemsAlnoRexResult.ToString());
                    DataSet dsItems = new DataSet();
                    dsItems.ReadXml(strReader);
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
                    SetError.NewError("SearchItems", ex.ToString(), ex.Message);
                    return null;
                }

            }
            else
            {
                IsSearchItemsBusy = false;
                return null;
            }
                        
        }
        #endregion
        #region SearchCustomers 
        /// <summary>
        /// Searches SearchCustomers by CODE, NAME and AFM and returns the XML reply as a DataSet,
        /// or null when busy or on failure. It has its own flag, so a customer search never blocks
        /// a supplier search.
        /// </summary>
        public async Task<DataSet> SearchCustomers(string CODE, string NAME, string AFM)
        {
            if (IsSearchCustomersBusy == false)
            {
                IsSearchCustomersBusy = true;
                try
                {
                    SearchCustomersRequest = new RestRequest("SearchCustomers", Method.GET)
                    {
                        Resource = "SearchCustomers?CODE={CODE}&NAME={NAME}&AFM={AFM}"
                    };
                    // All three filters are always sent, even when empty, for example
                    // SearchCustomers?CODE=&NAME=abc&AFM=.
                    SearchCustomersRequest.AddUrlSegment("CODE", CODE);
                    SearchCustomersRequest.AddUrlSegment("NAME", NAME);
                    SearchCustomersRequest.AddUrlSegment("AFM", AFM);
                    SearchCustomersRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SearchCustomersRequest);
                    GetSearchCustomersResult check = (GetSearchCustomersResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetSearchCustomersResult))));
                    IsSearchCustomersBusy = false;
                    StringReader strReader = new StringReader(check.SearchCustomersResult.ToString());
                    DataSet dsCustomers = new DataSet();
                    dsCustomers.ReadXml(strReader);
                    return dsCustomers;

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
                    IsSearchCustomersBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsSearchCustomersBusy = false;
                    SetError.NewError("SearchCustomers", ex.ToString(), ex.Message);
                    return null;
                }

            }
            else
            {
                IsSearchCustomersBusy = false;
                return null;
            }
                        
        }
        #endregion
        #region SearchSuppliers 
        /// <summary>
        /// The supplier counterpart of SearchCustomers: the same three filters and the same
        /// parsing, with its own endpoint, flag and wrapper class.
        /// </summary>
        public async Task<DataSet> SearchSuppliers(string CODE, string NAME, string AFM)
        {
            if (IsSearchSuppliersBusy == false)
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

                    var response = await client.ExecuteAsync(SearchSuppliersRequest);
                    GetSearchSuppliersResult check = (GetSearchSuppliersResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetSearchSuppliersResult))));
                    IsSearchSuppliersBusy = false;
                    StringReader strReader = new StringReader(check.SearchSuppliersResult.ToString());
                    DataSet dsSuppliers = new DataSet();
                    dsSuppliers.ReadXml(strReader);
                    return dsSuppliers;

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
                    IsSearchSuppliersBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsSearchSuppliersBusy = false;
                    SetError.NewError("SearchSuppliers", ex.ToString(), ex.Message);
                    return null;
                }

            }
            else
            {
                IsSearchSuppliersBusy = false;
                return null;
            }
                        
        }
        #endregion
        #region SaveMBSettings
        /// <summary>
        /// Sends the whole DataSet to SaveMBSettings and returns the int from SaveMBSettingsResult.
        /// It returns 0 when busy or on failure, which cannot be told apart from a server result of
        /// 0.
        /// </summary>
        public async Task<int> SaveMBSettings(DataSet dataSet)
        {
            if (IsSaveMBSettingsBusy == false)
            {
                IsSaveMBSettingsBusy = true;
                try
                {
                    // Newtonsoft writes a DataSet as an object keyed by table name, each key
                    // holding an array of row objects, for example
                    // {"Settings":[{"ID":1,"Value":"x"}]}. Indented adds line breaks and spaces,
                    // which only enlarge the text sent.
                    var output = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveMBSettingsRequest = new RestRequest("SaveMBSettings", Method.POST);
                    SaveMBSettingsRequest.Resource = "SaveMBSettings";
                    SaveMBSettingsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The JSON text is wrapped as a string value, so the body is JSON inside a
                    // JSON string, with its quotes and line breaks escaped:
                    // {"Parameter":"{\"Settings\":[...]}"}. The server has to parse Parameter a
                    // second time. SaveBrowsers, SaveBrowsersLayout, SaveDepartment and
                    // MergeInvoiceLines send their DataSet the same way.
                    var bodyObject = new { Parameter = output };
                    SaveMBSettingsRequest.AddJsonBody(bodyObject);
                    SaveMBSettingsRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SaveMBSettingsRequest);

                    // The reply key is SaveMBSettingsResult, and its int is returned as is.
                    SaveMBSettingsRequestResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<SaveMBSettingsRequestResult>(response.Content)));
                    IsSaveMBSettingsBusy = false;
                    return result.SaveMBSettingsResult;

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
                    IsSaveMBSettingsBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    // The general catch logs under the label SaveTablesSync, so a search of the
                    // error log for this call should use that label.
                    SetError.NewError("SaveTablesSync", ex.ToString(), ex.Message);
                    IsSaveMBSettingsBusy = false;
                    return 0;
                }

            }
            else
            {
                IsSaveMBSettingsBusy = false;
                return 0;
            }
        }
        #endregion
        #region CheckMobileConnection 
        /// <summary>
        /// GETs CheckMobileConnection and returns the int the server reports. A busy call, any
        /// failure and a server 0 all return 0. Failures are printed but never passed to
        /// SetError.NewError.
        /// </summary>
        public async Task<int> CheckMobileConnection()
        {
            if (IsCheckMobileConnectionBusy == false)
            {
                IsCheckMobileConnectionBusy = true;
                try
                {
                    CheckMobileConnectionRequest = new RestRequest("CheckMobileConnection", Method.GET)
                    {
                        Resource = "CheckMobileConnection"
                    };
                    CheckMobileConnectionRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(CheckMobileConnectionRequest);
                    GetCheckMobileConnectionResult check = (GetCheckMobileConnectionResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetCheckMobileConnectionResult))));
                    IsCheckMobileConnectionBusy = false;
                    // Returned as is, so any value the server sends counts as the answer; the
                    // meaning of each number is set by the server.
                    return check.CheckMobileConnectionResult;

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
                    // A check that cannot reach the server ends here or in the general catch and
                    // reports 0, the same as a server that answers 0.
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsCheckMobileConnectionBusy = false;
                    return 0;
                }

            }
            else
            {
                IsCheckMobileConnectionBusy = false;
                return 0;
            }
                        
        }
        #endregion
        #region CheckBackOfficeConnection 
        /// <summary>
        /// Same as CheckMobileConnection, but against CheckBackOfficeConnection and with its own
        /// flag and wrapper, so both checks can run at once.
        /// </summary>
        public async Task<int> CheckBackOfficeConnection()
        {
            if (IsCheckBackOfficeConnectionBusy == false)
            {
                IsCheckBackOfficeConnectionBusy = true;
                try
                {
                    CheckBackOfficeConnectionRequest = new RestRequest("CheckBackOfficeConnection", Method.GET)
                    {
                        Resource = "CheckBackOfficeConnection"
                    };
                    CheckBackOfficeConnectionRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(CheckBackOfficeConnectionRequest);
                    GetCheckBackOfficeConnectionResult check = (GetCheckBackOfficeConnectionResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetCheckBackOfficeConnectionResult))));
                    IsCheckBackOfficeConnectionBusy = false;
                    return check.CheckBackOfficeConnectionResult;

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
                    Console.WriteLine(ex.ToString());
                    IsCheckBackOfficeConnectionBusy = false;
                    return 0;
                }

            }
            else
            {
                IsCheckBackOfficeConnectionBusy = false;
                return 0;
            }
                        
        }
        #endregion
        #region RExTest 
        /// <summary>
        /// GETs RExTest and returns the int from RExTestResult, or 0 when busy or on failure. Like
        /// the other test calls, it logs only to the console.
        /// </summary>
        public async Task<int> RExTest()
        {
            if (IsRExTestBusy == false)
            {
                IsRExTestBusy = true;
                try
                {
                    RExTestRequest = new RestRequest("RExTest", Method.GET)
                    {
                        Resource = "RExTest"
                    };
                    RExTestRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(RExTestRequest);
                    // The wrapper class is spelled GetRexTestResult, but its property
                    // RExTestResult is what gets matched against the reply key, with case ignored
                    // by default.
                    GetRexTestResult check = (GetRexTestResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetRexTestResult))));
                    IsRExTestBusy = false;
                    return check.RExTestResult;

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
                    Console.WriteLine(ex.ToString());
                    IsRExTestBusy = false;
                    return 0;
                }

            }
            else
            {
                IsRExTestBusy = false;
                return 0;
            }
                        
        }
        #endregion
        #region SENTest 
        /// <summary>
        /// GETs SENTest and returns the int from SENTestResult. It returns 0 when busy, on failure,
        /// or when the server reports 0.
        /// </summary>
        public async Task<int> SENTest()
        {
            if (IsSENTestBusy == false)
            {
                IsSENTestBusy = true;
                try
                {
                    SENTestRequest = new RestRequest("SENTest", Method.GET)
                    {
                        Resource = "SENTest"
                    };
                    SENTestRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SENTestRequest);
                    GetSENTestResult check = (GetSENTestResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetSENTestResult))));
                    IsSENTestBusy = false;
                    return check.SENTestResult;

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
                    Console.WriteLine(ex.ToString());
                    IsSENTestBusy = false;
                    return 0;
                }

            }
            else
            {
                IsSENTestBusy = false;
                return 0;
            }
                        
        }
        #endregion
        #region PylonTest 
        /// <summary>
        /// GETs PylonTest and returns the int from PylonTestResult. It returns 0 when busy, on
        /// failure, or when the server reports 0, and it writes failures to the console only.
        /// </summary>
        public async Task<int> PylonTest()
        {
            if (IsPylonTestBusy == false)
            {
                IsPylonTestBusy = true;
                try
                {
                    PylonTestRequest = new RestRequest("PylonTest", Method.GET)
                    {
                        Resource = "PylonTest"
                    };
                    PylonTestRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(PylonTestRequest);
                    GetPylonTestResult check = (GetPylonTestResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetPylonTestResult))));
                    IsPylonTestBusy = false;
                    return check.PylonTestResult;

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
                    Console.WriteLine(ex.ToString());
                    IsPylonTestBusy = false;
                    return 0;
                }

            }
            else
            {
                IsPylonTestBusy = false;
                return 0;
            }
                        
        }
        #endregion
        #region Soft1Test 
        /// <summary>
        /// GETs Soft1Test and returns the int from Soft1TestResult, with the same failure rules as
        /// the other test calls.
        /// </summary>
        public async Task<int> Soft1Test()
        {
            if (IsSoft1TestBusy == false)
            {
                IsSoft1TestBusy = true;
                try
                {
                    Soft1TestRequest = new RestRequest("Soft1Test", Method.GET)
                    {
                        Resource = "Soft1Test"
                    };
                    Soft1TestRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(Soft1TestRequest);
                    GetSoft1TestResult check = (GetSoft1TestResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetSoft1TestResult))));
                    IsSoft1TestBusy = false;
                    return check.Soft1TestResult;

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
                    Console.WriteLine(ex.ToString());
                    IsSoft1TestBusy = false;
                    return 0;
                }

            }
            else
            {
                IsSoft1TestBusy = false;
                return 0;
            }
                        
        }
        #endregion
        #region SaveBrowsers
        /// <summary>
        /// Sends the DataSet to SaveBrowsers, double-encoded under Parameter exactly as
        /// SaveMBSettings does, and returns the int from SaveBrowsersResult. It returns 0 when busy
        /// or on failure.
        /// </summary>
        public async Task<int> SaveBrowsers(DataSet dataSet)
        {
            if (IsSaveBrowsersBusy == false)
            {
                IsSaveBrowsersBusy = true;
                try
                {
                    var output = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveBrowsersRequest = new RestRequest("SaveBrowsers", Method.POST);
                    SaveBrowsersRequest.Resource = "SaveBrowsers";
                    SaveBrowsersRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    var bodyObject = new { Parameter = output };
                    SaveBrowsersRequest.AddJsonBody(bodyObject);
                    SaveBrowsersRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SaveBrowsersRequest);

                    // The reply must carry SaveBrowsersResult. A missing key yields 0 rather than
                    // an exception, so the caller sees it as a failed save.
                    SaveBrowsersRequestResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<SaveBrowsersRequestResult>(response.Content)));
                    IsSaveBrowsersBusy = false;
                    return result.SaveBrowsersResult;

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
                    IsSaveBrowsersBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    // Logged under its own name, SaveBrowsers, with the full exception text as the
                    // second argument.
                    SetError.NewError("SaveBrowsers", ex.ToString(), ex.Message);
                    IsSaveBrowsersBusy = false;
                    return 0;
                }

            }
            else
            {
                IsSaveBrowsersBusy = false;
                return 0;
            }
        }
        #endregion
        #region SaveBrowsersLayout
        /// <summary>
        /// Same as SaveBrowsers but against SaveBrowsersLayout, with its own flag so a layout save
        /// never waits on a browser save.
        /// </summary>
        public async Task<int> SaveBrowsersLayout(DataSet dataSet)
        {
            if (IsSaveBrowsersLayoutBusy == false)
            {
                IsSaveBrowsersLayoutBusy = true;
                try
                {
                    var output = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveBrowsersLayoutRequest = new RestRequest("SaveBrowsersLayout", Method.POST);
                    SaveBrowsersLayoutRequest.Resource = "SaveBrowsersLayout";
                    SaveBrowsersLayoutRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    var bodyObject = new { Parameter = output };
                    SaveBrowsersLayoutRequest.AddJsonBody(bodyObject);
                    SaveBrowsersLayoutRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SaveBrowsersLayoutRequest);

                    SaveBrowsersLayoutRequestResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<SaveBrowsersLayoutRequestResult>(response.Content)));
                    IsSaveBrowsersLayoutBusy = false;
                    return result.SaveBrowsersLayoutResult;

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
                    IsSaveBrowsersLayoutBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    SetError.NewError("SaveBrowsersLayout", ex.ToString(), ex.Message);
                    IsSaveBrowsersLayoutBusy = false;
                    return 0;
                }

            }
            else
            {
                IsSaveBrowsersLayoutBusy = false;
                return 0;
            }
        }
        #endregion
        #region SearchLot 
        /// <summary>
        /// Searches SearchLot by CODE and ALTERCODE for browser BRWID and user USERNAME. It returns
        /// the XML reply as a DataSet, or null when busy or on failure.
        /// </summary>
        public async Task<DataSet> SearchLot(string CODE, string ALTERCODE, string BRWID, string USERNAME)
        {
            if (IsSearchLotBusy == false)
            {
                IsSearchLotBusy = true;
                try
                {
                    SearchLotRequest = new RestRequest("SearchLot", Method.GET)
                    {
                        Resource = "SearchLot?CODE={CODE}&ALTERCODE={ALTERCODE}&BRWID={BRWID}&USERNAME={USERNAME}"
                    };
                    // For example, CODE "A1", ALTERCODE "", BRWID "5" and USERNAME "u" give
                    // SearchLot?CODE=A1&ALTERCODE=&BRWID=5&USERNAME=u.
                    SearchLotRequest.AddUrlSegment("CODE", CODE);
                    SearchLotRequest.AddUrlSegment("ALTERCODE", ALTERCODE);
                    SearchLotRequest.AddUrlSegment("BRWID", BRWID);
                    SearchLotRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchLotRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SearchLotRequest);
                    GetSearchLotResult check = (GetSearchLotResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetSearchLotResult))));
                    IsSearchLotBusy = false;
                    StringReader strReader = new StringReader(check.SearchLotResult.ToString());
                    DataSet dsItems = new DataSet();
                    dsItems.ReadXml(strReader);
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
                    IsSearchLotBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsSearchLotBusy = false;
                    SetError.NewError("SearchLot", ex.ToString(), ex.Message);
                    return null;
                }

            }
            else
            {
                IsSearchLotBusy = false;
                return null;
            }
                        
        }
        #endregion
        #region SearchSerialNumbers 
        /// <summary>
        /// Same four filters as SearchLot, sent to SearchSerialNumbers, parsed the same way, and
        /// guarded by its own flag.
        /// </summary>
        public async Task<DataSet> SearchSerialNumbers(string CODE, string ALTERCODE, string BRWID, string USERNAME)
        {
            if (IsSearchSerialNumbersBusy == false)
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

                    var response = await client.ExecuteAsync(SearchSerialNumbersRequest);
                    GetSearchSerialNumbersResult check = (GetSearchSerialNumbersResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetSearchSerialNumbersResult))));
                    IsSearchSerialNumbersBusy = false;
                    StringReader strReader = new StringReader(check.SearchSerialNumbersResult.ToString());
                    DataSet dsItems = new DataSet();
                    dsItems.ReadXml(strReader);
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
                    IsSearchSerialNumbersBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsSearchSerialNumbersBusy = false;
                    SetError.NewError("SearchSerialNumbers", ex.ToString(), ex.Message);
                    return null;
                }

            }
            else
            {
                IsSearchSerialNumbersBusy = false;
                return null;
            }
                        
        }
        #endregion
        #region PostCreateLot
        /// <summary>
        /// Posts the lot fields to PostMobInsertLotFromPC and returns the string from
        /// InsertLotFromPCResult. Failures come back in-band as "0#" plus the exception message, or
        /// as "0#Busy" while another create is running. Callers can split on '#' and test the part
        /// before it.
        /// </summary>
        public async Task<string> PostCreateLot(string Code, string AlterCode, string StoID, string ProductionDate, string ExpireDate, string DaysBeforeExpire , string DaysAfterExpire, string Notes)
        {
            if (IsPostCreateLotBusy == false)
            {
                IsPostCreateLotBusy = true;
                try
                {
                    PostCreateLotRequest = new RestRequest("PostMobInsertLotFromPC", Method.POST)
                    {
                        Resource = "PostMobInsertLotFromPC"
                    };
                    PostCreateLotRequest.Timeout = 100000;
                    PostCreateLotRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Dates and day counts are strings, so the caller fixes their format. Nothing
                    // here parses or validates them before they are sent.
                    var bodyObject = new
                    {
                        Code = Code,
                        AlterCode = AlterCode,
                        StoID = StoID,
                        ProductionDate = ProductionDate,
                        ExpireDate = ExpireDate,
                        DaysBeforeExpire = DaysBeforeExpire,
                        DaysAfterExpire = DaysAfterExpire,
                        Notes = Notes
                    };
                    PostCreateLotRequest.AddJsonBody(bodyObject);

                    var response = await client.ExecuteTaskAsync(PostCreateLotRequest);

                    GetPostCreateLotResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<GetPostCreateLotResult>(response.Content)));
                    IsPostCreateLotBusy = false;
                    // A reply missing the key returns null, which is neither a server answer nor a
                    // "0#" failure, so callers that split on '#' should allow for it.
                    return result.InsertLotFromPCResult;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsPostCreateLotBusy = false;
                    // For example, an exception whose message is "Timeout" returns "0#Timeout". A
                    // server answer that itself began with "0#" would look the same to the caller.
                    return "0#" + ex.Message;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsPostCreateLotBusy = false;
                    return "0#" + ex.Message;
                }

            }
            else
            {
                IsPostCreateLotBusy = false;
                // Unlike most busy branches, this one returns a recognizable value, "0#Busy". It
                // still clears the flag, so the next call goes through.
                return "0#Busy";
            }
        }
        #endregion
        #region PostCreateSerialNumber
        /// <summary>
        /// Same as PostCreateLot without the day counts. It posts to
        /// PostMobInsertSerialNumberFromPC and returns InsertSerialNumberFromPCResult, "0#" plus
        /// the message on failure, or "0#Busy".
        /// </summary>
        public async Task<string> PostCreateSerialNumber(string Code, string AlterCode, string StoID, string ProductionDate, string ExpireDate, string Notes)
        {
            if (IsPostCreateSerialNumberBusy == false)
            {
                IsPostCreateSerialNumberBusy = true;
                try
                {
                    PostCreateSerialNumberRequest = new RestRequest("PostMobInsertSerialNumberFromPC", Method.POST)
                    {
                        Resource = "PostMobInsertSerialNumberFromPC"
                    };
                    PostCreateSerialNumberRequest.Timeout = 100000;
                    PostCreateSerialNumberRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    var bodyObject = new { Code = Code , AlterCode = AlterCode , StoID = StoID , ProductionDate = ProductionDate , ExpireDate = ExpireDate , Notes = Notes };
                    PostCreateSerialNumberRequest.AddJsonBody(bodyObject);

                    var response = await client.ExecuteTaskAsync(PostCreateSerialNumberRequest);

                    GetPostCreateSerialNumberResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<GetPostCreateSerialNumberResult>(response.Content)));
                    IsPostCreateSerialNumberBusy = false;
                    return result.InsertSerialNumberFromPCResult;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsPostCreateSerialNumberBusy = false;
                    // Uses the same "0#" prefix as PostCreateLot, so both create calls can share
                    // the caller's parsing.
                    return "0#" + ex.Message;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsPostCreateSerialNumberBusy = false;
                    return "0#" + ex.Message;
                }

            }
            else
            {
                IsPostCreateSerialNumberBusy = false;
                return "0#Busy";
            }
        }
        #endregion
        #region SaveDepartment
        /// <summary>
        /// Sends the DataSet to SaveDepartment, double-encoded under Parameter as in
        /// SaveMBSettings, and returns the int from SaveDepartmentResult. It returns 0 when busy or
        /// on failure.
        /// </summary>
        public async Task<int> SaveDepartment(DataSet dataSet)
        {
            if (IsSaveDepartmentBusy == false)
            {
                IsSaveDepartmentBusy = true;
                try
                {
                    var output = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveDepartmentRequest = new RestRequest("SaveDepartment", Method.POST);
                    SaveDepartmentRequest.Resource = "SaveDepartment";
                    SaveDepartmentRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    var bodyObject = new { Parameter = output };
                    SaveDepartmentRequest.AddJsonBody(bodyObject);
                    SaveDepartmentRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SaveDepartmentRequest);

                    SaveDepartmentRequestResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<SaveDepartmentRequestResult>(response.Content)));
                    IsSaveDepartmentBusy = false;
                    return result.SaveDepartmentResult;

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
                        Console.WriteLine("Can't connect to Server");
                        SetError.NewError("Can't connect to Server", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex.ToString(), ex.Message);
                    }
                    IsSaveDepartmentBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    // The general catch logs under SaveDepartmentSync, and the connect-failure
                    // branch above writes its text as "Can't connect to Server". Log searches for
                    // this call must use these exact strings.
                    SetError.NewError("SaveDepartmentSync", ex.ToString(), ex.Message);
                    IsSaveDepartmentBusy = false;
                    return 0;
                }
            }
            else
            {
                IsSaveDepartmentBusy = false;
                return 0;
            }
        }
        #endregion
        #region PostAddUserToDepartment
        /// <summary>
        /// Posts DepartmentID and UserIDs to PostAddUserToDepartment and returns the server's
        /// string from AddUserToDepartmentResult, or null when busy or on failure. UserIDs is one
        /// string, so several users go out already joined in whatever form the server expects.
        /// </summary>
        public async Task<string> PostAddUserToDepartment(string DepartmentID, string UserIDs)
        {
            if (IsPostAddUserToDepartmentBusy == false)
            {
                IsPostAddUserToDepartmentBusy = true;
                try
                {
                    PostAddUserToDepartmentRequest = new RestRequest("PostAddUserToDepartment", Method.POST)
                    {
                        Resource = "PostAddUserToDepartment"
                    };
                    PostAddUserToDepartmentRequest.Timeout = 100000;
                    PostAddUserToDepartmentRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    var bodyObject = new { UserIDs = UserIDs, DepartmentID = DepartmentID };
                    PostAddUserToDepartmentRequest.AddJsonBody(bodyObject);

                    var response = await client.ExecuteTaskAsync(PostAddUserToDepartmentRequest);

                    GetPostAddUserToDepartmentResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<GetPostAddUserToDepartmentResult>(response.Content)));
                    IsPostAddUserToDepartmentBusy = false;
                    // Null when the reply lacks the key, which is the same value as the failure
                    // paths below.
                    return result.AddUserToDepartmentResult;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsPostAddUserToDepartmentBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsPostAddUserToDepartmentBusy = false;
                    return null;
                }

            }
            else
            {
                IsPostAddUserToDepartmentBusy = false;
                return null;
            }
        }
        #endregion
        #region PostRemoveUserFromDepartment
        /// <summary>
        /// Posts one user and a department to PostRemoveUserFromDepartment and returns the int from
        /// RemoveUserFromDepartmentResult. It returns 0 when busy or on failure. Adding takes a
        /// joined string of IDs, but removing takes a single ID.
        /// </summary>
        public async Task<int> PostRemoveUserFromDepartment(string DepartmentID, string userID)
        {
            if (IsPostRemoveUserFromDepartmentBusy == false)
            {
                IsPostRemoveUserFromDepartmentBusy = true;
                try
                {
                    PostRemoveUserFromDepartmentRequest = new RestRequest("PostRemoveUserFromDepartment", Method.POST)
                    {
                        Resource = "PostRemoveUserFromDepartment"
                    };
                    PostRemoveUserFromDepartmentRequest.Timeout = 100000;
                    PostRemoveUserFromDepartmentRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The parameter userID is sent under the key UserID; the key, not the C# name,
                    // is what the server sees.
                    var bodyObject = new { UserID = userID, DepartmentID = DepartmentID };
                    PostRemoveUserFromDepartmentRequest.AddJsonBody(bodyObject);

                    var response = await client.ExecuteTaskAsync(PostRemoveUserFromDepartmentRequest);

                    GetPostRemoveUserFromDepartmentResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<GetPostRemoveUserFromDepartmentResult>(response.Content)));
                    IsPostRemoveUserFromDepartmentBusy = false;
                    return result.RemoveUserFromDepartmentResult;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsPostRemoveUserFromDepartmentBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsPostRemoveUserFromDepartmentBusy = false;
                    return 0;
                }

            }
            else
            {
                IsPostRemoveUserFromDepartmentBusy = false;
                return 0;
            }
        }
        #endregion
        #region SearchCommandsBrowser 
        /// <summary>
        /// Searches SearchCommandsBrowser by date range, WDOCID, BOCODE, BRWID, USERNAME and
        /// DepartmentID. It returns the XML reply as a DataSet, or null when busy or on failure.
        /// SearchOrderDepartmentBrowser, SearchOrderFromDepartmentBrowser and SearchReceiptsBrowser
        /// take the same seven values in the same order.
        /// </summary>
        public async Task<DataSet> SearchCommandsBrowser(string DateFrom, string DateTo, string WDOCID, string BOCODE, string BRWID, string USERNAME, string DepartmentID)
        {
            if (IsSearchCommandsBrowserBusy == false)
            {
                IsSearchCommandsBrowserBusy = true;
                try
                {
                    SearchCommandsBrowserRequest = new RestRequest("SearchCommandsBrowser", Method.GET)
                    {
                        Resource = "SearchCommandsBrowser?DateFrom={DateFrom}&DateTo={DateTo}&WDOCID={WDOCID}&BOCODE={BOCODE}&BRWID={BRWID}&USERNAME={USERNAME}&DepartmentID={DepartmentID}"
                    };
                    // The dates go into the URL exactly as the caller formatted them, and nothing
                    // here converts them, so the string must already be in a form the server
                    // parses.
                    SearchCommandsBrowserRequest.AddUrlSegment("DateFrom", DateFrom);
                    SearchCommandsBrowserRequest.AddUrlSegment("DateTo", DateTo);
                    SearchCommandsBrowserRequest.AddUrlSegment("WDOCID", WDOCID);
                    SearchCommandsBrowserRequest.AddUrlSegment("BOCODE", BOCODE);
                    SearchCommandsBrowserRequest.AddUrlSegment("BRWID", BRWID);
                    SearchCommandsBrowserRequest.AddUrlSegment("USERNAME", USERNAME);                    
                    SearchCommandsBrowserRequest.AddUrlSegment("DepartmentID", DepartmentID);
                    SearchCommandsBrowserRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SearchCommandsBrowserRequest);
                    GetSearchCommandsBrowserResult check = (GetSearchCommandsBrowserResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetSearchCommandsBrowserResult))));
                    IsSearchCommandsBrowserBusy = false;
                    StringReader strReader = new StringReader(check.SearchCommandsBrowserResult.ToString());
                    DataSet reqSearchResults = new DataSet();
                    reqSearchResults.ReadXml(strReader);
                    return reqSearchResults;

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
                    IsSearchCommandsBrowserBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    SetError.NewError("SearchCommandsBrowser", ex.ToString(), ex.Message);
                    IsSearchCommandsBrowserBusy = false;
                    return null;
                }

            }
            else
            {
                IsSearchCommandsBrowserBusy = false;
                return null;
            }
                        
        }
        #endregion
        #region SearchOrderDepartmentBrowser 
        /// <summary>
        /// Same seven filters as SearchCommandsBrowser, sent to SearchOrderDepartmentBrowser with
        /// its own flag and wrapper.
        /// </summary>
        public async Task<DataSet> SearchOrderDepartmentBrowser(string DateFrom, string DateTo, string WDOCID, string BOCODE, string BRWID, string USERNAME, string DepartmentID)
        {
            if (IsSearchOrderDepartmentBrowserBusy == false)
            {
                IsSearchOrderDepartmentBrowserBusy = true;
                try
                {
                    SearchOrderDepartmentBrowserRequest = new RestRequest("SearchOrderDepartmentBrowser", Method.GET)
                    {
                        Resource = "SearchOrderDepartmentBrowser?DateFrom={DateFrom}&DateTo={DateTo}&WDOCID={WDOCID}&BOCODE={BOCODE}&BRWID={BRWID}&USERNAME={USERNAME}&DepartmentID={DepartmentID}"
                    };
                    SearchOrderDepartmentBrowserRequest.AddUrlSegment("DateFrom", DateFrom);
                    SearchOrderDepartmentBrowserRequest.AddUrlSegment("DateTo", DateTo);
                    SearchOrderDepartmentBrowserRequest.AddUrlSegment("WDOCID", WDOCID);
                    SearchOrderDepartmentBrowserRequest.AddUrlSegment("BOCODE", BOCODE);
                    SearchOrderDepartmentBrowserRequest.AddUrlSegment("BRWID", BRWID);
                    SearchOrderDepartmentBrowserRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchOrderDepartmentBrowserRequest.AddUrlSegment("DepartmentID", DepartmentID);
                    SearchOrderDepartmentBrowserRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SearchOrderDepartmentBrowserRequest);
                    GetSearchOrderDepartmentBrowserResult check = (GetSearchOrderDepartmentBrowserResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetSearchOrderDepartmentBrowserResult))));
                    IsSearchOrderDepartmentBrowserBusy = false;
                    StringReader strReader = new StringReader(check.SearchOrderDepartmentBrowserResult.ToString());
                    DataSet reqSearchResults = new DataSet();
                    reqSearchResults.ReadXml(strReader);
                    return reqSearchResults;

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
                    IsSearchOrderDepartmentBrowserBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    SetError.NewError("SearchOrderDepartmentBrowser", ex.ToString(), ex.Message);
                    IsSearchOrderDepartmentBrowserBusy = false;
                    return null;
                }

            }
            else
            {
                IsSearchOrderDepartmentBrowserBusy = false;
                return null;
            }
                        
        }
        #endregion
        #region SearchOrderFromDepartmentBrowser 
        /// <summary>
        /// Same seven filters, sent to SearchOrderFromDepartmentBrowser. The reply key is
        /// SearchOrderFromDepartmentBrowserResult.
        /// </summary>
        public async Task<DataSet> SearchOrderFromDepartmentBrowser(string DateFrom, string DateTo, string WDOCID, string BOCODE, string BRWID, string USERNAME, string DepartmentID)
        {
            if (IsSearchOrderFromDepartmentBrowserBusy == false)
            {
                IsSearchOrderFromDepartmentBrowserBusy = true;
                try
                {
                    SearchOrderFromDepartmentBrowserRequest = new RestRequest("SearchOrderFromDepartmentBrowser", Method.GET)
                    {
                        Resource = "SearchOrderFromDepartmentBrowser?DateFrom={DateFrom}&DateTo={DateTo}&WDOCID={WDOCID}&BOCODE={BOCODE}&BRWID={BRWID}&USERNAME={USERNAME}&DepartmentID={DepartmentID}"
                    };
                    SearchOrderFromDepartmentBrowserRequest.AddUrlSegment("DateFrom", DateFrom);
                    SearchOrderFromDepartmentBrowserRequest.AddUrlSegment("DateTo", DateTo);
                    SearchOrderFromDepartmentBrowserRequest.AddUrlSegment("WDOCID", WDOCID);
                    SearchOrderFromDepartmentBrowserRequest.AddUrlSegment("BOCODE", BOCODE);
                    SearchOrderFromDepartmentBrowserRequest.AddUrlSegment("BRWID", BRWID);
                    SearchOrderFromDepartmentBrowserRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchOrderFromDepartmentBrowserRequest.AddUrlSegment("DepartmentID", DepartmentID);
                    SearchOrderFromDepartmentBrowserRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SearchOrderFromDepartmentBrowserRequest);
                    GetSearchOrderFromDepartmentBrowserResult check = (GetSearchOrderFromDepartmentBrowserResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetSearchOrderFromDepartmentBrowserResult))));
                    IsSearchOrderFromDepartmentBrowserBusy = false;
                    StringReader strReader = new StringReader(check.SearchOrderFromDepartmentBrowserResult.ToString());
                    DataSet reqSearchResults = new DataSet();
                    reqSearchResults.ReadXml(strReader);
                    return reqSearchResults;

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
                    IsSearchOrderFromDepartmentBrowserBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    SetError.NewError("SearchOrderFromDepartmentBrowser", ex.ToString(), ex.Message);
                    IsSearchOrderFromDepartmentBrowserBusy = false;
                    return null;
                }

            }
            else
            {
                IsSearchOrderFromDepartmentBrowserBusy = false;
                return null;
            }
                        
        }
        #endregion
        #region PostAddInvoiceTypeToDepartment
        /// <summary>
        /// Posts DepartmentID and InvoiceTypeIDs to PostAddInvoiceTypeToDepartment and returns the
        /// string from AddInvoiceTypeToDepartmentResult, or null when busy or on failure. It
        /// mirrors PostAddUserToDepartment: a joined list goes in, and a string comes back.
        /// </summary>
        public async Task<string> PostAddInvoiceTypeToDepartment(string DepartmentID, string InvoiceTypeIDs)
        {
            if (IsPostAddInvoiceTypeToDepartmentBusy == false)
            {
                IsPostAddInvoiceTypeToDepartmentBusy = true;
                try
                {
                    PostAddInvoiceTypeToDepartmentRequest = new RestRequest("PostAddInvoiceTypeToDepartment", Method.POST)
                    {
                        Resource = "PostAddInvoiceTypeToDepartment"
                    };
                    PostAddInvoiceTypeToDepartmentRequest.Timeout = 100000;
                    PostAddInvoiceTypeToDepartmentRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    var bodyObject = new { InvoiceTypeIDs = InvoiceTypeIDs, DepartmentID = DepartmentID };
                    PostAddInvoiceTypeToDepartmentRequest.AddJsonBody(bodyObject);

                    var response = await client.ExecuteTaskAsync(PostAddInvoiceTypeToDepartmentRequest);

                    GetPostAddInvoiceTypeToDepartmentResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<GetPostAddInvoiceTypeToDepartmentResult>(response.Content)));
                    IsPostAddInvoiceTypeToDepartmentBusy = false;
                    return result.AddInvoiceTypeToDepartmentResult;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsPostAddInvoiceTypeToDepartmentBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsPostAddInvoiceTypeToDepartmentBusy = false;
                    return null;
                }

            }
            else
            {
                IsPostAddInvoiceTypeToDepartmentBusy = false;
                return null;
            }
        }
        #endregion
        #region PostRemoveInvoiceTypeFromDepartment
        /// <summary>
        /// Sends one InvoiceTypeID and a DepartmentID to PostRemoveInvoiceTypeFromDepartment and
        /// returns the int result. It returns 0 when busy or on failure.
        /// </summary>
        public async Task<int> PostRemoveInvoiceTypeFromDepartment(string DepartmentID, string InvoiceTypeID)
        {
            if (IsPostRemoveInvoiceTypeFromDepartmentBusy == false)
            {
                IsPostRemoveInvoiceTypeFromDepartmentBusy = true;
                try
                {
                    PostRemoveInvoiceTypeFromDepartmentRequest = new RestRequest("PostRemoveInvoiceTypeFromDepartment", Method.POST)
                    {
                        Resource = "PostRemoveInvoiceTypeFromDepartment"
                    };
                    PostRemoveInvoiceTypeFromDepartmentRequest.Timeout = 100000;
                    PostRemoveInvoiceTypeFromDepartmentRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    var bodyObject = new { InvoiceTypeID = InvoiceTypeID , DepartmentID = DepartmentID };
                    PostRemoveInvoiceTypeFromDepartmentRequest.AddJsonBody(bodyObject);

                    var response = await client.ExecuteTaskAsync(PostRemoveInvoiceTypeFromDepartmentRequest);

                    GetPostRemoveInvoiceTypeFromDepartmentResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<GetPostRemoveInvoiceTypeFromDepartmentResult>(response.Content)));
                    IsPostRemoveInvoiceTypeFromDepartmentBusy = false;
                    return result.RemoveInvoiceTypeFromDepartmentResult;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsPostRemoveInvoiceTypeFromDepartmentBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsPostRemoveInvoiceTypeFromDepartmentBusy = false;
                    return 0;
                }

            }
            else
            {
                IsPostRemoveInvoiceTypeFromDepartmentBusy = false;
                return 0;
            }
        }
        #endregion
        #region CheckWMSInvoice
        /// <summary>
        /// Posts a full copy of wmsinvoice, nested under the key WMSInvoice, to
        /// PostMobCheckWMSInvoice and returns the string from CheckWMSInvoiceResult. It returns
        /// null when busy or on failure.
        /// </summary>
        public async Task<string> CheckWMSInvoice(WMSInvoice wmsinvoice)
        {
            if (IsPostCheckWMSInvoiceBusy == false)
            {
                IsPostCheckWMSInvoiceBusy = true;
                try
                {
                    PostCheckWMSInvoiceRequest = new RestRequest("PostMobCheckWMSInvoice", Method.POST)
                    {
                        Resource = "PostMobCheckWMSInvoice"
                    };
                    PostCheckWMSInvoiceRequest.Timeout = 100000;
                    PostCheckWMSInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    // The anonymous copy fixes exactly which fields are sent. A property added to
                    // WMSInvoice is not sent until it is added here and in every other copy in
                    // this class: PostWMSInvoice, SaveInsertSNToWdod, SaveParagwgiAndAnalwsi,
                    // SaveDialogiAndAnalwsi, SaveReplaceLines and SaveRemoveSerialNumbers. A null
                    // wmsinvoice throws on the first member read inside the try, and the method
                    // returns null.
                    var bodyObject = new
                    {
                        WMSInvoice = new
                        {
                            ID = wmsinvoice.ID,
                            Device = wmsinvoice.Device,
                            Type = wmsinvoice.Type,
                            Payment = wmsinvoice.Payment,
                            ShippingMethodID = wmsinvoice.ShippingMethodID,
                            CustomerID = wmsinvoice.CustomerID,
                            AddressID = wmsinvoice.AddressID,
                            SupplierID = wmsinvoice.SupplierID,
                            SupAddressID = wmsinvoice.SupAddressID,
                            Date = wmsinvoice.Date,
                            Time = wmsinvoice.Time,
                            SerID = wmsinvoice.SerID,
                            SerNumber = wmsinvoice.SerNumber,
                            SellerID = wmsinvoice.SellerID,
                            isMail = wmsinvoice.isMail,
                            isPrint = wmsinvoice.isPrint,
                            Notes = wmsinvoice.Notes,
                            Discount = wmsinvoice.Discount,
                            DiscountPercentage = wmsinvoice.DiscountPercentage,
                            CounterID = wmsinvoice.CounterID,
                            CountNum = wmsinvoice.CountNum,
                            Description = wmsinvoice.Description,
                            WarehouseID = wmsinvoice.WarehouseID,
                            DeliveryWarehouseID = wmsinvoice.DeliveryWarehouseID,
                            DepartmentID = wmsinvoice.DepartmentID,
                            DeliveryDepartmentID = wmsinvoice.DeliveryDepartmentID,
                            String0 = wmsinvoice.String0,
                            String1 = wmsinvoice.String1,
                            String2 = wmsinvoice.String2,
                            String3 = wmsinvoice.String3,
                            String4 = wmsinvoice.String4,
                            String5 = wmsinvoice.String5,
                            String6 = wmsinvoice.String6,
                            Number0 = wmsinvoice.Number0,
                            Number1 = wmsinvoice.Number1,
                            Number2 = wmsinvoice.Number2,
                            Number3 = wmsinvoice.Number3,
                            Number4 = wmsinvoice.Number4,
                            Number5 = wmsinvoice.Number5,
                            Number6 = wmsinvoice.Number6,
                            bool0 = wmsinvoice.bool0,
                            bool1 = wmsinvoice.bool1,
                            bool2 = wmsinvoice.bool2,
                            bool3 = wmsinvoice.bool3,
                            bool4 = wmsinvoice.bool4,
                            bool5 = wmsinvoice.bool5,
                            Date0 = wmsinvoice.Date0,
                            Date1 = wmsinvoice.Date1,
                            Date2 = wmsinvoice.Date2,
                            isCancelRules = wmsinvoice.isCancelRules,
                            isInProgress = wmsinvoice.isInProgress,
                            LastDevice = wmsinvoice.LastDevice,
                            CreatedUsername = wmsinvoice.CreatedUsername,
                            UpdatedUsername = wmsinvoice.UpdatedUsername,
                            isSystem = wmsinvoice.isSystem,
                            SystemNotes = wmsinvoice.SystemNotes,
                            Status = wmsinvoice.Status,
                            Source = wmsinvoice.Source,
                            FirstInvoiceID = wmsinvoice.FirstInvoiceID,
                            fromMerge = wmsinvoice.fromMerge,
                            TrackingNumber = wmsinvoice.TrackingNumber,
                            Lines = wmsinvoice.Lines,
                        }
                    };
                    // Lines is handed over as it is, so the line objects are serialized with
                    // whatever public properties their own type has, rather than through a fixed
                    // copy like the header fields.
                    PostCheckWMSInvoiceRequest.AddJsonBody(bodyObject);
                    
                    var response = await client.ExecuteTaskAsync(PostCheckWMSInvoiceRequest);

                    GetCheckPostWMSInvoiceResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<GetCheckPostWMSInvoiceResult>(response.Content)));
                    IsPostCheckWMSInvoiceBusy = false;
                    // The check result is a string whose content is whatever the server writes.
                    // Null covers a busy call, a failure and a missing key alike.
                    return result.CheckWMSInvoiceResult;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsPostCheckWMSInvoiceBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsPostCheckWMSInvoiceBusy = false;
                    return null;
                }

            }
            else
            {
                IsPostCheckWMSInvoiceBusy = false;
                return null;
            }
        }
        #endregion
        #region PostWMSInvoice
        /// <summary>
        /// Posts the same copy of wmsinvoice, under the key WMSInvoice, to
        /// PostMobInsertWMSInvoiceFromPC and returns the int from InsertWMSInvoiceFromPCResult. It
        /// returns 0 when busy or on failure. Its flag is separate from CheckWMSInvoice's, so the
        /// two calls can overlap.
        /// </summary>
        public async Task<int> PostWMSInvoice(WMSInvoice wmsinvoice)
        {
            if (IsPostWMSInvoiceBusy == false)
            {
                IsPostWMSInvoiceBusy = true;
                try
                {
                    PostWMSInvoiceRequest = new RestRequest("PostMobInsertWMSInvoiceFromPC", Method.POST)
                    {
                        Resource = "PostMobInsertWMSInvoiceFromPC"
                    };
                    PostWMSInvoiceRequest.Timeout = 100000;
                    PostWMSInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    // The field list matches CheckWMSInvoice, except that CreatedUsername and
                    // UpdatedUsername come before LastDevice. Key order in the JSON object does
                    // not change which fields are sent.
                    var bodyObject = new
                    {
                        WMSInvoice = new
                        {
                            ID = wmsinvoice.ID,
                            Device = wmsinvoice.Device,
                            Type = wmsinvoice.Type,
                            Payment = wmsinvoice.Payment,
                            ShippingMethodID = wmsinvoice.ShippingMethodID,
                            CustomerID = wmsinvoice.CustomerID,
                            AddressID = wmsinvoice.AddressID,
                            SupplierID = wmsinvoice.SupplierID,
                            SupAddressID = wmsinvoice.SupAddressID,
                            Date = wmsinvoice.Date,
                            Time = wmsinvoice.Time,
                            SerID = wmsinvoice.SerID,
                            SerNumber = wmsinvoice.SerNumber,
                            SellerID = wmsinvoice.SellerID,
                            isMail = wmsinvoice.isMail,
                            isPrint = wmsinvoice.isPrint,
                            Notes = wmsinvoice.Notes,
                            Discount = wmsinvoice.Discount,
                            DiscountPercentage = wmsinvoice.DiscountPercentage,
                            CounterID = wmsinvoice.CounterID,
                            CountNum = wmsinvoice.CountNum,
                            Description = wmsinvoice.Description,
                            WarehouseID = wmsinvoice.WarehouseID,
                            DeliveryWarehouseID = wmsinvoice.DeliveryWarehouseID,
                            DepartmentID = wmsinvoice.DepartmentID,
                            DeliveryDepartmentID = wmsinvoice.DeliveryDepartmentID,
                            String0 = wmsinvoice.String0,
                            String1 = wmsinvoice.String1,
                            String2 = wmsinvoice.String2,
                            String3 = wmsinvoice.String3,
                            String4 = wmsinvoice.String4,
                            String5 = wmsinvoice.String5,
                            String6 = wmsinvoice.String6,
                            Number0 = wmsinvoice.Number0,
                            Number1 = wmsinvoice.Number1,
                            Number2 = wmsinvoice.Number2,
                            Number3 = wmsinvoice.Number3,
                            Number4 = wmsinvoice.Number4,
                            Number5 = wmsinvoice.Number5,
                            Number6 = wmsinvoice.Number6,
                            bool0 = wmsinvoice.bool0,
                            bool1 = wmsinvoice.bool1,
                            bool2 = wmsinvoice.bool2,
                            bool3 = wmsinvoice.bool3,
                            bool4 = wmsinvoice.bool4,
                            bool5 = wmsinvoice.bool5,
                            Date0 = wmsinvoice.Date0,
                            Date1 = wmsinvoice.Date1,
                            Date2 = wmsinvoice.Date2,
                            isCancelRules = wmsinvoice.isCancelRules,
                            isInProgress = wmsinvoice.isInProgress,
                            CreatedUsername = wmsinvoice.CreatedUsername,
                            UpdatedUsername = wmsinvoice.UpdatedUsername,
                            LastDevice = wmsinvoice.LastDevice,
                            isSystem = wmsinvoice.isSystem,
                            SystemNotes = wmsinvoice.SystemNotes,
                            Status = wmsinvoice.Status,
                            Source = wmsinvoice.Source,
                            FirstInvoiceID = wmsinvoice.FirstInvoiceID,
                            fromMerge = wmsinvoice.fromMerge,
                            TrackingNumber = wmsinvoice.TrackingNumber,
                            Lines = wmsinvoice.Lines,
                        }
                    };
                    PostWMSInvoiceRequest.AddJsonBody(bodyObject);
                    var response = await client.ExecuteTaskAsync(PostWMSInvoiceRequest);

                    GetPostWMSInvoiceResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<GetPostWMSInvoiceResult>(response.Content)));
                    IsPostWMSInvoiceBusy = false;
                    return result.InsertWMSInvoiceFromPCResult;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsPostWMSInvoiceBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsPostWMSInvoiceBusy = false;
                    return 0;
                }

            }
            else
            {
                IsPostWMSInvoiceBusy = false;
                return 0;
            }
        }
        #endregion
        #region GetRecursiveWDOC 
        /// <summary>
        /// GETs GetRecursiveWDOC for one WDOCID and returns the XML reply as a DataSet, or null on
        /// failure. Like FillMobileCombobox, it sets its flag without testing it, so every call is
        /// sent, even overlapping ones.
        /// </summary>
        public async Task<DataSet> GetRecursiveWDOC(string WDOCID)
        {
            IsGetRecursiveWDOCBusy = true;
            try
            {
                GetRecursiveWDOCRequest = new RestRequest("GetRecursiveWDOC", Method.GET)
                {
                    Resource = "GetRecursiveWDOC?WDOCID={WDOCID}"
                };
                // For example, WDOCID "100" gives GetRecursiveWDOC?WDOCID=100.
                GetRecursiveWDOCRequest.AddUrlSegment("WDOCID", WDOCID);
                GetRecursiveWDOCRequest.Timeout = 100000;

                var response = await client.ExecuteAsync(GetRecursiveWDOCRequest);
                GetGetRecursiveWDOCResult check = (GetGetRecursiveWDOCResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetGetRecursiveWDOCResult))));
                IsGetRecursiveWDOCBusy = false;
                StringReader strReader = new StringReader(check.GetRecursiveWDOCResult.ToString());
                DataSet reqGetRecursiveWDOC = new DataSet();
                reqGetRecursiveWDOC.ReadXml(strReader);
                return reqGetRecursiveWDOC;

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
                IsGetRecursiveWDOCBusy = false;
                return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                SetError.NewError("GetRecursiveWDOC", ex.ToString(), ex.Message);
                IsGetRecursiveWDOCBusy = false;
                return null;
            }                     
        }
        #endregion
        #region GetRecursiveWDOD 
        /// <summary>
        /// Same as GetRecursiveWDOC, but keyed by WDODID and sent to GetRecursiveWDOD; it is
        /// likewise unguarded.
        /// </summary>
        public async Task<DataSet> GetRecursiveWDOD(string WDODID)
        {
            IsGetRecursiveWDODBusy = true;
            try
            {
                GetRecursiveWDODRequest = new RestRequest("GetRecursiveWDOD", Method.GET)
                {
                    Resource = "GetRecursiveWDOD?WDODID={WDODID}"
                };
                GetRecursiveWDODRequest.AddUrlSegment("WDODID", WDODID);
                GetRecursiveWDODRequest.Timeout = 100000;

                var response = await client.ExecuteAsync(GetRecursiveWDODRequest);
                GetGetRecursiveWDODResult check = (GetGetRecursiveWDODResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetGetRecursiveWDODResult))));
                IsGetRecursiveWDODBusy = false;
                StringReader strReader = new StringReader(check.GetRecursiveWDODResult.ToString());
                DataSet reqGetRecursiveWDOD = new DataSet();
                reqGetRecursiveWDOD.ReadXml(strReader);
                return reqGetRecursiveWDOD;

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
                IsGetRecursiveWDODBusy = false;
                return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                SetError.NewError("GetRecursiveWDOD", ex.ToString(), ex.Message);
                IsGetRecursiveWDODBusy = false;
                return null;
            }
        }
        #endregion
        #region GetPickedRecursiveWDOC 
        /// <summary>
        /// Same shape, sent to GetPickedRecursiveWDOC with a WDOCID. Like the other three recursive
        /// reads, it has no guard.
        /// </summary>
        public async Task<DataSet> GetPickedRecursiveWDOC(string WDOCID)
        {
            IsGetPickedRecursiveWDOCBusy = true;
            try
            {
                GetPickedRecursiveWDOCRequest = new RestRequest("GetPickedRecursiveWDOC", Method.GET)
                {
                    Resource = "GetPickedRecursiveWDOC?WDOCID={WDOCID}"
                };
                GetPickedRecursiveWDOCRequest.AddUrlSegment("WDOCID", WDOCID);
                GetPickedRecursiveWDOCRequest.Timeout = 100000;

                var response = await client.ExecuteAsync(GetPickedRecursiveWDOCRequest);
                GetGetPickedRecursiveWDOCResult check = (GetGetPickedRecursiveWDOCResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetGetPickedRecursiveWDOCResult))));
                IsGetPickedRecursiveWDOCBusy = false;
                StringReader strReader = new StringReader(check.GetPickedRecursiveWDOCResult.ToString());
                DataSet reqGetPickedRecursiveWDOC = new DataSet();
                reqGetPickedRecursiveWDOC.ReadXml(strReader);
                return reqGetPickedRecursiveWDOC;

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
                IsGetPickedRecursiveWDOCBusy = false;
                return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                SetError.NewError("GetPickedRecursiveWDOC", ex.ToString(), ex.Message);
                IsGetPickedRecursiveWDOCBusy = false;
                return null;
            }
        }
        #endregion
        #region GetPickedRecursiveWDOD 
        /// <summary>
        /// Same shape, sent to GetPickedRecursiveWDOD with a WDODID, and unguarded.
        /// </summary>
        public async Task<DataSet> GetPickedRecursiveWDOD(string WDODID)
        {
            IsGetPickedRecursiveWDODBusy = true;
            try
            {
                GetPickedRecursiveWDODRequest = new RestRequest("GetPickedRecursiveWDOD", Method.GET)
                {
                    Resource = "GetPickedRecursiveWDOD?WDODID={WDODID}"
                };
                GetPickedRecursiveWDODRequest.AddUrlSegment("WDODID", WDODID);
                GetPickedRecursiveWDODRequest.Timeout = 100000;

                var response = await client.ExecuteAsync(GetPickedRecursiveWDODRequest);
                GetGetPickedRecursiveWDODResult check = (GetGetPickedRecursiveWDODResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetGetPickedRecursiveWDODResult))));
                IsGetPickedRecursiveWDODBusy = false;
                StringReader strReader = new StringReader(check.GetPickedRecursiveWDODResult.ToString());
                DataSet reqGetPickedRecursiveWDOD = new DataSet();
                reqGetPickedRecursiveWDOD.ReadXml(strReader);
                return reqGetPickedRecursiveWDOD;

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
                IsGetPickedRecursiveWDODBusy = false;
                return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                SetError.NewError("GetPickedRecursiveWDOD", ex.ToString(), ex.Message);
                IsGetPickedRecursiveWDODBusy = false;
                return null;
            }
        }
        #endregion
        #region RemoveItemFromWDod
        /// <summary>
        /// Sends WDODID in the query string of a GET to RemoveItemFromWDod and returns the int from
        /// RemoveItemFromWDodResult. It returns 0 when busy or on failure.
        /// </summary>
        public async Task<int> RemoveItemFromWDod(string WDODID)
        {

            if (IsRemoveItemFromWDodBusy == false)
            {
                IsRemoveItemFromWDodBusy = true;
                try
                {
                    RemoveItemFromWDodRequest = new RestRequest("RemoveItemFromWDod", Method.GET)
                    {
                        Resource = "RemoveItemFromWDod?WDODID={WDODID}"
                    };
                    // For example, WDODID "7" gives RemoveItemFromWDod?WDODID=7.
                    RemoveItemFromWDodRequest.AddUrlSegment("WDODID", WDODID);
                    RemoveItemFromWDodRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(RemoveItemFromWDodRequest);
                    GetRemoveItemFromWDodResult check = (GetRemoveItemFromWDodResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetRemoveItemFromWDodResult))));
                    IsRemoveItemFromWDodBusy = false;
                    // Returned without interpretation, so a server 0 and every failure path give
                    // the same value.
                    return check.RemoveItemFromWDodResult;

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
                    IsRemoveItemFromWDodBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    SetError.NewError("RemoveItemFromWDod", ex.ToString(), ex.Message);
                    IsRemoveItemFromWDodBusy = false;
                    return 0;
                }

            }
            else
            {
                IsRemoveItemFromWDodBusy = false;
                return 0;
            }
        }
        #endregion
        #region SaveInsertSNToWdod
        /// <summary>
        /// Posts two full WMSInvoice copies to SaveInsertSNToWdod, wmsinvoice under WMSInvoice and
        /// removedLines under RemovedLines, and returns the int result. It returns 0 when busy or
        /// on failure. Both arguments must be non-null, because a null one throws while the body is
        /// built and the method returns 0.
        /// </summary>
        public async Task<int> SaveInsertSNToWdod(WMSInvoice wmsinvoice, WMSInvoice removedLines)
        {
            if (IsSaveInsertSNToWdodBusy == false)
            {
                IsSaveInsertSNToWdodBusy = true;
                try
                {
                    SaveInsertSNToWdodRequest = new RestRequest("SaveInsertSNToWdod", Method.POST)
                    {
                        Resource = "SaveInsertSNToWdod"
                    };
                    SaveInsertSNToWdodRequest.Timeout = 100000;
                    SaveInsertSNToWdodRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    var bodyObject = new
                    {
                        WMSInvoice = new
                        {
                            ID = wmsinvoice.ID,
                            Device = wmsinvoice.Device,
                            Type = wmsinvoice.Type,
                            Payment = wmsinvoice.Payment,
                            ShippingMethodID = wmsinvoice.ShippingMethodID,
                            CustomerID = wmsinvoice.CustomerID,
                            AddressID = wmsinvoice.AddressID,
                            SupplierID = wmsinvoice.SupplierID,
                            SupAddressID = wmsinvoice.SupAddressID,
                            Date = wmsinvoice.Date,
                            Time = wmsinvoice.Time,
                            SerID = wmsinvoice.SerID,
                            SerNumber = wmsinvoice.SerNumber,
                            SellerID = wmsinvoice.SellerID,
                            isMail = wmsinvoice.isMail,
                            isPrint = wmsinvoice.isPrint,
                            Notes = wmsinvoice.Notes,
                            Discount = wmsinvoice.Discount,
                            DiscountPercentage = wmsinvoice.DiscountPercentage,
                            CounterID = wmsinvoice.CounterID,
                            CountNum = wmsinvoice.CountNum,
                            Description = wmsinvoice.Description,
                            WarehouseID = wmsinvoice.WarehouseID,
                            DeliveryWarehouseID = wmsinvoice.DeliveryWarehouseID,
                            DepartmentID = wmsinvoice.DepartmentID,
                            DeliveryDepartmentID = wmsinvoice.DeliveryDepartmentID,
                            String0 = wmsinvoice.String0,
                            String1 = wmsinvoice.String1,
                            String2 = wmsinvoice.String2,
                            String3 = wmsinvoice.String3,
                            String4 = wmsinvoice.String4,
                            String5 = wmsinvoice.String5,
                            String6 = wmsinvoice.String6,
                            Number0 = wmsinvoice.Number0,
                            Number1 = wmsinvoice.Number1,
                            Number2 = wmsinvoice.Number2,
                            Number3 = wmsinvoice.Number3,
                            Number4 = wmsinvoice.Number4,
                            Number5 = wmsinvoice.Number5,
                            Number6 = wmsinvoice.Number6,
                            bool0 = wmsinvoice.bool0,
                            bool1 = wmsinvoice.bool1,
                            bool2 = wmsinvoice.bool2,
                            bool3 = wmsinvoice.bool3,
                            bool4 = wmsinvoice.bool4,
                            bool5 = wmsinvoice.bool5,
                            Date0 = wmsinvoice.Date0,
                            Date1 = wmsinvoice.Date1,
                            Date2 = wmsinvoice.Date2,
                            isCancelRules = wmsinvoice.isCancelRules,
                            isInProgress = wmsinvoice.isInProgress,
                            CreatedUsername = wmsinvoice.CreatedUsername,
                            UpdatedUsername = wmsinvoice.UpdatedUsername,
                            LastDevice = wmsinvoice.LastDevice,
                            isSystem = wmsinvoice.isSystem,
                            SystemNotes = wmsinvoice.SystemNotes,
                            Status = wmsinvoice.Status,
                            Source = wmsinvoice.Source,
                            FirstInvoiceID = wmsinvoice.FirstInvoiceID,
                            fromMerge = wmsinvoice.fromMerge,
                            TrackingNumber = wmsinvoice.TrackingNumber,
                            Lines = wmsinvoice.Lines,
                        },
                        RemovedLines = new
                        {
                            ID = removedLines.ID,
                            Device = removedLines.Device,
                            Type = removedLines.Type,
                            Payment = removedLines.Payment,
                            ShippingMethodID = removedLines.ShippingMethodID,
                            CustomerID = removedLines.CustomerID,
                            AddressID = removedLines.AddressID,
                            SupplierID = removedLines.SupplierID,
                            SupAddressID = removedLines.SupAddressID,
                            Date = removedLines.Date,
                            Time = removedLines.Time,
                            SerID = removedLines.SerID,
                            SerNumber = removedLines.SerNumber,
                            SellerID = removedLines.SellerID,
                            isMail = removedLines.isMail,
                            isPrint = removedLines.isPrint,
                            Notes = removedLines.Notes,
                            Discount = removedLines.Discount,
                            DiscountPercentage = removedLines.DiscountPercentage,
                            CounterID = removedLines.CounterID,
                            CountNum = removedLines.CountNum,
                            Description = removedLines.Description,
                            WarehouseID = removedLines.WarehouseID,
                            DeliveryWarehouseID = removedLines.DeliveryWarehouseID,
                            DepartmentID = removedLines.DepartmentID,
                            DeliveryDepartmentID = removedLines.DeliveryDepartmentID,
                            String0 = removedLines.String0,
                            String1 = removedLines.String1,
                            String2 = removedLines.String2,
                            String3 = removedLines.String3,
                            String4 = removedLines.String4,
                            String5 = removedLines.String5,
                            String6 = removedLines.String6,
                            Number0 = removedLines.Number0,
                            Number1 = removedLines.Number1,
                            Number2 = removedLines.Number2,
                            Number3 = removedLines.Number3,
                            Number4 = removedLines.Number4,
                            Number5 = removedLines.Number5,
                            Number6 = removedLines.Number6,
                            bool0 = removedLines.bool0,
                            bool1 = removedLines.bool1,
                            bool2 = removedLines.bool2,
                            bool3 = removedLines.bool3,
                            bool4 = removedLines.bool4,
                            bool5 = removedLines.bool5,
                            Date0 = removedLines.Date0,
                            Date1 = removedLines.Date1,
                            Date2 = removedLines.Date2,
                            isCancelRules = removedLines.isCancelRules,
                            isInProgress = removedLines.isInProgress,
                            CreatedUsername = removedLines.CreatedUsername,
                            UpdatedUsername = removedLines.UpdatedUsername,
                            LastDevice = removedLines.LastDevice,
                            isSystem = removedLines.isSystem,
                            SystemNotes = removedLines.SystemNotes,
                            Status = removedLines.Status,
                            Source = removedLines.Source,
                            FirstInvoiceID = removedLines.FirstInvoiceID,
                            fromMerge = removedLines.fromMerge,
                            TrackingNumber = removedLines.TrackingNumber,
                            Lines = removedLines.Lines,
                        }
                    };
                    SaveInsertSNToWdodRequest.AddJsonBody(bodyObject);

                    var response = await client.ExecuteTaskAsync(SaveInsertSNToWdodRequest);

                    // The reply key is SaveInsertSNToWdodResult, and a missing key reads as 0,
                    // like a failure.
                    GetSaveInsertSNToWdodResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<GetSaveInsertSNToWdodResult>(response.Content)));
                    IsSaveInsertSNToWdodBusy = false;
                    return result.SaveInsertSNToWdodResult;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsSaveInsertSNToWdodBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsSaveInsertSNToWdodBusy = false;
                    return 0;
                }

            }
            else
            {
                IsSaveInsertSNToWdodBusy = false;
                return 0;
            }
        }
        #endregion
        #region SaveParagwgiAndAnalwsi
        /// <summary>
        /// Posts paragwgi and analwsi as two full WMSInvoice copies, plus the int mode, to
        /// SaveParagwgiAndAnalwsi and returns the int result. It returns 0 when busy or on failure.
        /// The JSON keys are the lowercase names paragwgi, analwsi and mode, so those are the names
        /// the server receives.
        /// </summary>
        public async Task<int> SaveParagwgiAndAnalwsi(WMSInvoice paragwgi, WMSInvoice analwsi , int mode)
        {
            if (IsSaveParagwgiAndAnalwsiBusy == false)
            {
                IsSaveParagwgiAndAnalwsiBusy = true;
                try
                {
                    SaveParagwgiAndAnalwsiRequest = new RestRequest("SaveParagwgiAndAnalwsi", Method.POST)
                    {
                        Resource = "SaveParagwgiAndAnalwsi"
                    };
                    SaveParagwgiAndAnalwsiRequest.Timeout = 100000;
                    SaveParagwgiAndAnalwsiRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    var bodyObject = new
                    {
                        paragwgi = new
                        {
                            ID = paragwgi.ID,
                            Device = paragwgi.Device,
                            Type = paragwgi.Type,
                            Payment = paragwgi.Payment,
                            ShippingMethodID = paragwgi.ShippingMethodID,
                            CustomerID = paragwgi.CustomerID,
                            AddressID = paragwgi.AddressID,
                            SupplierID = paragwgi.SupplierID,
                            SupAddressID = paragwgi.SupAddressID,
                            Date = paragwgi.Date,
                            Time = paragwgi.Time,
                            SerID = paragwgi.SerID,
                            SerNumber = paragwgi.SerNumber,
                            SellerID = paragwgi.SellerID,
                            isMail = paragwgi.isMail,
                            isPrint = paragwgi.isPrint,
                            Notes = paragwgi.Notes,
                            Discount = paragwgi.Discount,
                            DiscountPercentage = paragwgi.DiscountPercentage,
                            CounterID = paragwgi.CounterID,
                            CountNum = paragwgi.CountNum,
                            Description = paragwgi.Description,
                            WarehouseID = paragwgi.WarehouseID,
                            DeliveryWarehouseID = paragwgi.DeliveryWarehouseID,
                            DepartmentID = paragwgi.DepartmentID,
                            DeliveryDepartmentID = paragwgi.DeliveryDepartmentID,
                            String0 = paragwgi.String0,
                            String1 = paragwgi.String1,
                            String2 = paragwgi.String2,
                            String3 = paragwgi.String3,
                            String4 = paragwgi.String4,
                            String5 = paragwgi.String5,
                            String6 = paragwgi.String6,
                            Number0 = paragwgi.Number0,
                            Number1 = paragwgi.Number1,
                            Number2 = paragwgi.Number2,
                            Number3 = paragwgi.Number3,
                            Number4 = paragwgi.Number4,
                            Number5 = paragwgi.Number5,
                            Number6 = paragwgi.Number6,
                            bool0 = paragwgi.bool0,
                            bool1 = paragwgi.bool1,
                            bool2 = paragwgi.bool2,
                            bool3 = paragwgi.bool3,
                            bool4 = paragwgi.bool4,
                            bool5 = paragwgi.bool5,
                            Date0 = paragwgi.Date0,
                            Date1 = paragwgi.Date1,
                            Date2 = paragwgi.Date2,
                            isCancelRules = paragwgi.isCancelRules,
                            isInProgress = paragwgi.isInProgress,
                            CreatedUsername = paragwgi.CreatedUsername,
                            UpdatedUsername = paragwgi.UpdatedUsername,
                            LastDevice = paragwgi.LastDevice,
                            isSystem = paragwgi.isSystem,
                            SystemNotes = paragwgi.SystemNotes,
                            Status = paragwgi.Status,
                            Source = paragwgi.Source,
                            FirstInvoiceID = paragwgi.FirstInvoiceID,
                            fromMerge = paragwgi.fromMerge,
                            TrackingNumber = paragwgi.TrackingNumber,
                            Lines = paragwgi.Lines,
                        },
                        analwsi = new
                        {
                            ID = analwsi.ID,
                            Device = analwsi.Device,
                            Type = analwsi.Type,
                            Payment = analwsi.Payment,
                            ShippingMethodID = analwsi.ShippingMethodID,
                            CustomerID = analwsi.CustomerID,
                            AddressID = analwsi.AddressID,
                            SupplierID = analwsi.SupplierID,
                            SupAddressID = analwsi.SupAddressID,
                            Date = analwsi.Date,
                            Time = analwsi.Time,
                            SerID = analwsi.SerID,
                            SerNumber = analwsi.SerNumber,
                            SellerID = analwsi.SellerID,
                            isMail = analwsi.isMail,
                            isPrint = analwsi.isPrint,
                            Notes = analwsi.Notes,
                            Discount = analwsi.Discount,
                            DiscountPercentage = analwsi.DiscountPercentage,
                            CounterID = analwsi.CounterID,
                            CountNum = analwsi.CountNum,
                            Description = analwsi.Description,
                            WarehouseID = analwsi.WarehouseID,
                            DeliveryWarehouseID = analwsi.DeliveryWarehouseID,
                            DepartmentID = analwsi.DepartmentID,
                            DeliveryDepartmentID = analwsi.DeliveryDepartmentID,
                            String0 = analwsi.String0,
                            String1 = analwsi.String1,
                            String2 = analwsi.String2,
                            String3 = analwsi.String3,
                            String4 = analwsi.String4,
                            String5 = analwsi.String5,
                            String6 = analwsi.String6,
                            Number0 = analwsi.Number0,
                            Number1 = analwsi.Number1,
                            Number2 = analwsi.Number2,
                            Number3 = analwsi.Number3,
                            Number4 = analwsi.Number4,
                            Number5 = analwsi.Number5,
                            Number6 = analwsi.Number6,
                            bool0 = analwsi.bool0,
                            bool1 = analwsi.bool1,
                            bool2 = analwsi.bool2,
                            bool3 = analwsi.bool3,
                            bool4 = analwsi.bool4,
                            bool5 = analwsi.bool5,
                            Date0 = analwsi.Date0,
                            Date1 = analwsi.Date1,
                            Date2 = analwsi.Date2,
                            isCancelRules = analwsi.isCancelRules,
                            isInProgress = analwsi.isInProgress,
                            CreatedUsername = analwsi.CreatedUsername,
                            UpdatedUsername = analwsi.UpdatedUsername,
                            LastDevice = analwsi.LastDevice,
                            isSystem = analwsi.isSystem,
                            SystemNotes = analwsi.SystemNotes,
                            Status = analwsi.Status,
                            Source = analwsi.Source,
                            FirstInvoiceID = analwsi.FirstInvoiceID,
                            fromMerge = analwsi.fromMerge,
                            TrackingNumber = analwsi.TrackingNumber,
                            Lines = analwsi.Lines,
                        },
                        mode = mode
                    };
                    // mode goes out as a JSON number next to the two objects, and its allowed
                    // values are decided by the server.
                    SaveParagwgiAndAnalwsiRequest.AddJsonBody(bodyObject);

                    var response = await client.ExecuteTaskAsync(SaveParagwgiAndAnalwsiRequest);

                    GetSaveParagwgiAndAnalwsiResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<GetSaveParagwgiAndAnalwsiResult>(response.Content)));
                    IsSaveParagwgiAndAnalwsiBusy = false;
                    return result.SaveParagwgiAndAnalwsiResult;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsSaveParagwgiAndAnalwsiBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsSaveParagwgiAndAnalwsiBusy = false;
                    return 0;
                }

            }
            else
            {
                IsSaveParagwgiAndAnalwsiBusy = false;
                return 0;
            }
        }
        #endregion
        #region SaveDialogiAndAnalwsi
        /// <summary>
        /// Same as SaveParagwgiAndAnalwsi without mode, sent to SaveDialogiAndAnalwsi. The first
        /// parameter is still named paragwgi and goes out under the key paragwgi, so both endpoints
        /// receive the same key names.
        /// </summary>
        public async Task<int> SaveDialogiAndAnalwsi(WMSInvoice paragwgi, WMSInvoice analwsi)
        {
            if (IsSaveDialogiAndAnalwsiBusy == false)
            {
                IsSaveDialogiAndAnalwsiBusy = true;
                try
                {
                    SaveDialogiAndAnalwsiRequest = new RestRequest("SaveDialogiAndAnalwsi", Method.POST)
                    {
                        Resource = "SaveDialogiAndAnalwsi"
                    };
                    SaveDialogiAndAnalwsiRequest.Timeout = 100000;
                    SaveDialogiAndAnalwsiRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    var bodyObject = new
                    {
                        paragwgi = new
                        {
                            ID = paragwgi.ID,
                            Device = paragwgi.Device,
                            Type = paragwgi.Type,
                            Payment = paragwgi.Payment,
                            ShippingMethodID = paragwgi.ShippingMethodID,
                            CustomerID = paragwgi.CustomerID,
                            AddressID = paragwgi.AddressID,
                            SupplierID = paragwgi.SupplierID,
                            SupAddressID = paragwgi.SupAddressID,
                            Date = paragwgi.Date,
                            Time = paragwgi.Time,
                            SerID = paragwgi.SerID,
                            SerNumber = paragwgi.SerNumber,
                            SellerID = paragwgi.SellerID,
                            isMail = paragwgi.isMail,
                            isPrint = paragwgi.isPrint,
                            Notes = paragwgi.Notes,
                            Discount = paragwgi.Discount,
                            DiscountPercentage = paragwgi.DiscountPercentage,
                            CounterID = paragwgi.CounterID,
                            CountNum = paragwgi.CountNum,
                            Description = paragwgi.Description,
                            WarehouseID = paragwgi.WarehouseID,
                            DeliveryWarehouseID = paragwgi.DeliveryWarehouseID,
                            DepartmentID = paragwgi.DepartmentID,
                            DeliveryDepartmentID = paragwgi.DeliveryDepartmentID,
                            String0 = paragwgi.String0,
                            String1 = paragwgi.String1,
                            String2 = paragwgi.String2,
                            String3 = paragwgi.String3,
                            String4 = paragwgi.String4,
                            String5 = paragwgi.String5,
                            String6 = paragwgi.String6,
                            Number0 = paragwgi.Number0,
                            Number1 = paragwgi.Number1,
                            Number2 = paragwgi.Number2,
                            Number3 = paragwgi.Number3,
                            Number4 = paragwgi.Number4,
                            Number5 = paragwgi.Number5,
                            Number6 = paragwgi.Number6,
                            bool0 = paragwgi.bool0,
                            bool1 = paragwgi.bool1,
                            bool2 = paragwgi.bool2,
                            bool3 = paragwgi.bool3,
                            bool4 = paragwgi.bool4,
                            bool5 = paragwgi.bool5,
                            Date0 = paragwgi.Date0,
                            Date1 = paragwgi.Date1,
                            Date2 = paragwgi.Date2,
                            isCancelRules = paragwgi.isCancelRules,
                            isInProgress = paragwgi.isInProgress,
                            CreatedUsername = paragwgi.CreatedUsername,
                            UpdatedUsername = paragwgi.UpdatedUsername,
                            LastDevice = paragwgi.LastDevice,
                            isSystem = paragwgi.isSystem,
                            SystemNotes = paragwgi.SystemNotes,
                            Status = paragwgi.Status,
                            Source = paragwgi.Source,
                            FirstInvoiceID = paragwgi.FirstInvoiceID,
                            fromMerge = paragwgi.fromMerge,
                            TrackingNumber = paragwgi.TrackingNumber,
                            Lines = paragwgi.Lines,
                        },
                        analwsi = new
                        {
                            ID = analwsi.ID,
                            Device = analwsi.Device,
                            Type = analwsi.Type,
                            Payment = analwsi.Payment,
                            ShippingMethodID = analwsi.ShippingMethodID,
                            CustomerID = analwsi.CustomerID,
                            AddressID = analwsi.AddressID,
                            SupplierID = analwsi.SupplierID,
                            SupAddressID = analwsi.SupAddressID,
                            Date = analwsi.Date,
                            Time = analwsi.Time,
                            SerID = analwsi.SerID,
                            SerNumber = analwsi.SerNumber,
                            SellerID = analwsi.SellerID,
                            isMail = analwsi.isMail,
                            isPrint = analwsi.isPrint,
                            Notes = analwsi.Notes,
                            Discount = analwsi.Discount,
                            DiscountPercentage = analwsi.DiscountPercentage,
                            CounterID = analwsi.CounterID,
                            CountNum = analwsi.CountNum,
                            Description = analwsi.Description,
                            WarehouseID = analwsi.WarehouseID,
                            DeliveryWarehouseID = analwsi.DeliveryWarehouseID,
                            DepartmentID = analwsi.DepartmentID,
                            DeliveryDepartmentID = analwsi.DeliveryDepartmentID,
                            String0 = analwsi.String0,
                            String1 = analwsi.String1,
                            String2 = analwsi.String2,
                            String3 = analwsi.String3,
                            String4 = analwsi.String4,
                            String5 = analwsi.String5,
                            String6 = analwsi.String6,
                            Number0 = analwsi.Number0,
                            Number1 = analwsi.Number1,
                            Number2 = analwsi.Number2,
                            Number3 = analwsi.Number3,
                            Number4 = analwsi.Number4,
                            Number5 = analwsi.Number5,
                            Number6 = analwsi.Number6,
                            bool0 = analwsi.bool0,
                            bool1 = analwsi.bool1,
                            bool2 = analwsi.bool2,
                            bool3 = analwsi.bool3,
                            bool4 = analwsi.bool4,
                            bool5 = analwsi.bool5,
                            Date0 = analwsi.Date0,
                            Date1 = analwsi.Date1,
                            Date2 = analwsi.Date2,
                            isCancelRules = analwsi.isCancelRules,
                            isInProgress = analwsi.isInProgress,
                            CreatedUsername = analwsi.CreatedUsername,
                            UpdatedUsername = analwsi.UpdatedUsername,
                            LastDevice = analwsi.LastDevice,
                            isSystem = analwsi.isSystem,
                            SystemNotes = analwsi.SystemNotes,
                            Status = analwsi.Status,
                            Source = analwsi.Source,
                            FirstInvoiceID = analwsi.FirstInvoiceID,
                            fromMerge = analwsi.fromMerge,
                            TrackingNumber = analwsi.TrackingNumber,
                            Lines = analwsi.Lines,
                        }
                    };
                    SaveDialogiAndAnalwsiRequest.AddJsonBody(bodyObject);

                    var response = await client.ExecuteTaskAsync(SaveDialogiAndAnalwsiRequest);

                    GetSaveDialogiAndAnalwsiResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<GetSaveDialogiAndAnalwsiResult>(response.Content)));
                    IsSaveDialogiAndAnalwsiBusy = false;
                    return result.SaveDialogiAndAnalwsiResult;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsSaveDialogiAndAnalwsiBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsSaveDialogiAndAnalwsiBusy = false;
                    return 0;
                }

            }
            else
            {
                IsSaveDialogiAndAnalwsiBusy = false;
                return 0;
            }
        }
        #endregion
        #region ReplaceSerialNumbers
        /// <summary>
        /// Posts WDODIDFROM and WDODIDTO to ReplaceSerialNumbers and returns the int result. It
        /// returns 0 when busy or on failure. The two keys differ only in their suffix, so passing
        /// the arguments in the wrong order sends each ID under the other's key.
        /// </summary>
        public async Task<int> ReplaceSerialNumbers(string WDODIDFROM, string WDODIDTO)
        {
            if (IsReplaceSerialNumbersBusy == false)
            {
                IsReplaceSerialNumbersBusy = true;
                try
                {
                    ReplaceSerialNumbersRequest = new RestRequest("ReplaceSerialNumbers", Method.POST)
                    {
                        Resource = "ReplaceSerialNumbers"
                    };
                    ReplaceSerialNumbersRequest.Timeout = 100000;
                    ReplaceSerialNumbersRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    var bodyObject = new { WDODIDFROM = WDODIDFROM, WDODIDTO = WDODIDTO };
                    ReplaceSerialNumbersRequest.AddJsonBody(bodyObject);

                    var response = await client.ExecuteTaskAsync(ReplaceSerialNumbersRequest);

                    GetReplaceSerialNumbersResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<GetReplaceSerialNumbersResult>(response.Content)));
                    IsReplaceSerialNumbersBusy = false;
                    return result.ReplaceSerialNumbersResult;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsReplaceSerialNumbersBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsReplaceSerialNumbersBusy = false;
                    return 0;
                }

            }
            else
            {
                IsReplaceSerialNumbersBusy = false;
                return 0;
            }
        }
        #endregion
        #region SaveReplaceLines
        /// <summary>
        /// Posts changeInvoice and orderInvoice as two full WMSInvoice copies to SaveReplaceLines
        /// and returns the int result. It returns 0 when busy or on failure. Either argument being
        /// null throws while the body is built and yields 0.
        /// </summary>
        public async Task<int> SaveReplaceLines(WMSInvoice changeInvoice , WMSInvoice orderInvoice)
        {
            if (IsSaveReplaceLinesBusy == false)
            {
                IsSaveReplaceLinesBusy = true;
                try
                {
                    SaveReplaceLinesRequest = new RestRequest("SaveReplaceLines", Method.POST)
                    {
                        Resource = "SaveReplaceLines"
                    };
                    SaveReplaceLinesRequest.Timeout = 100000;
                    SaveReplaceLinesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    var bodyObject = new
                    {
                        changeInvoice = new
                        {
                            ID = changeInvoice.ID,
                            Device = changeInvoice.Device,
                            Type = changeInvoice.Type,
                            Payment = changeInvoice.Payment,
                            ShippingMethodID = changeInvoice.ShippingMethodID,
                            CustomerID = changeInvoice.CustomerID,
                            AddressID = changeInvoice.AddressID,
                            SupplierID = changeInvoice.SupplierID,
                            SupAddressID = changeInvoice.SupAddressID,
                            Date = changeInvoice.Date,
                            Time = changeInvoice.Time,
                            SerID = changeInvoice.SerID,
                            SerNumber = changeInvoice.SerNumber,
                            SellerID = changeInvoice.SellerID,
                            isMail = changeInvoice.isMail,
                            isPrint = changeInvoice.isPrint,
                            Notes = changeInvoice.Notes,
                            Discount = changeInvoice.Discount,
                            DiscountPercentage = changeInvoice.DiscountPercentage,
                            CounterID = changeInvoice.CounterID,
                            CountNum = changeInvoice.CountNum,
                            Description = changeInvoice.Description,
                            WarehouseID = changeInvoice.WarehouseID,
                            DeliveryWarehouseID = changeInvoice.DeliveryWarehouseID,
                            DepartmentID = changeInvoice.DepartmentID,
                            DeliveryDepartmentID = changeInvoice.DeliveryDepartmentID,
                            String0 = changeInvoice.String0,
                            String1 = changeInvoice.String1,
                            String2 = changeInvoice.String2,
                            String3 = changeInvoice.String3,
                            String4 = changeInvoice.String4,
                            String5 = changeInvoice.String5,
                            String6 = changeInvoice.String6,
                            Number0 = changeInvoice.Number0,
                            Number1 = changeInvoice.Number1,
                            Number2 = changeInvoice.Number2,
                            Number3 = changeInvoice.Number3,
                            Number4 = changeInvoice.Number4,
                            Number5 = changeInvoice.Number5,
                            Number6 = changeInvoice.Number6,
                            bool0 = changeInvoice.bool0,
                            bool1 = changeInvoice.bool1,
                            bool2 = changeInvoice.bool2,
                            bool3 = changeInvoice.bool3,
                            bool4 = changeInvoice.bool4,
                            bool5 = changeInvoice.bool5,
                            Date0 = changeInvoice.Date0,
                            Date1 = changeInvoice.Date1,
                            Date2 = changeInvoice.Date2,
                            isCancelRules = changeInvoice.isCancelRules,
                            isInProgress = changeInvoice.isInProgress,
                            CreatedUsername = changeInvoice.CreatedUsername,
                            UpdatedUsername = changeInvoice.UpdatedUsername,
                            LastDevice = changeInvoice.LastDevice,
                            isSystem = changeInvoice.isSystem,
                            SystemNotes = changeInvoice.SystemNotes,
                            Status = changeInvoice.Status,
                            Source = changeInvoice.Source,
                            FirstInvoiceID = changeInvoice.FirstInvoiceID,
                            fromMerge = changeInvoice.fromMerge,
                            TrackingNumber = changeInvoice.TrackingNumber,
                            Lines = changeInvoice.Lines,
                        },
                        orderInvoice = new
                        {
                            ID = orderInvoice.ID,
                            Device = orderInvoice.Device,
                            Type = orderInvoice.Type,
                            Payment = orderInvoice.Payment,
                            ShippingMethodID = orderInvoice.ShippingMethodID,
                            CustomerID = orderInvoice.CustomerID,
                            AddressID = orderInvoice.AddressID,
                            SupplierID = orderInvoice.SupplierID,
                            SupAddressID = orderInvoice.SupAddressID,
                            Date = orderInvoice.Date,
                            Time = orderInvoice.Time,
                            SerID = orderInvoice.SerID,
                            SerNumber = orderInvoice.SerNumber,
                            SellerID = orderInvoice.SellerID,
                            isMail = orderInvoice.isMail,
                            isPrint = orderInvoice.isPrint,
                            Notes = orderInvoice.Notes,
                            Discount = orderInvoice.Discount,
                            DiscountPercentage = orderInvoice.DiscountPercentage,
                            CounterID = orderInvoice.CounterID,
                            CountNum = orderInvoice.CountNum,
                            Description = orderInvoice.Description,
                            WarehouseID = orderInvoice.WarehouseID,
                            DeliveryWarehouseID = orderInvoice.DeliveryWarehouseID,
                            DepartmentID = orderInvoice.DepartmentID,
                            DeliveryDepartmentID = orderInvoice.DeliveryDepartmentID,
                            String0 = orderInvoice.String0,
                            String1 = orderInvoice.String1,
                            String2 = orderInvoice.String2,
                            String3 = orderInvoice.String3,
                            String4 = orderInvoice.String4,
                            String5 = orderInvoice.String5,
                            String6 = orderInvoice.String6,
                            Number0 = orderInvoice.Number0,
                            Number1 = orderInvoice.Number1,
                            Number2 = orderInvoice.Number2,
                            Number3 = orderInvoice.Number3,
                            Number4 = orderInvoice.Number4,
                            Number5 = orderInvoice.Number5,
                            Number6 = orderInvoice.Number6,
                            bool0 = orderInvoice.bool0,
                            bool1 = orderInvoice.bool1,
                            bool2 = orderInvoice.bool2,
                            bool3 = orderInvoice.bool3,
                            bool4 = orderInvoice.bool4,
                            bool5 = orderInvoice.bool5,
                            Date0 = orderInvoice.Date0,
                            Date1 = orderInvoice.Date1,
                            Date2 = orderInvoice.Date2,
                            isCancelRules = orderInvoice.isCancelRules,
                            isInProgress = orderInvoice.isInProgress,
                            CreatedUsername = orderInvoice.CreatedUsername,
                            UpdatedUsername = orderInvoice.UpdatedUsername,
                            LastDevice = orderInvoice.LastDevice,
                            isSystem = orderInvoice.isSystem,
                            SystemNotes = orderInvoice.SystemNotes,
                            Status = orderInvoice.Status,
                            Source = orderInvoice.Source,
                            FirstInvoiceID = orderInvoice.FirstInvoiceID,
                            fromMerge = orderInvoice.fromMerge,
                            TrackingNumber = orderInvoice.TrackingNumber,
                            Lines = orderInvoice.Lines,
                        }
                    };
                    SaveReplaceLinesRequest.AddJsonBody(bodyObject);

                    var response = await client.ExecuteTaskAsync(SaveReplaceLinesRequest);

                    GetSaveReplaceLinesResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<GetSaveReplaceLinesResult>(response.Content)));
                    IsSaveReplaceLinesBusy = false;
                    return result.SaveReplaceLinesResult;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsSaveReplaceLinesBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsSaveReplaceLinesBusy = false;
                    return 0;
                }

            }
            else
            {
                IsSaveReplaceLinesBusy = false;
                return 0;
            }
        }
        #endregion
        #region GetWdocsToReplace
        /// <summary>
        /// GETs GetWdocsToReplace with WARID, WDOCID, STOID, SNID and WMSTypeCode and returns the
        /// XML reply as a DataSet, or null when busy or on failure.
        /// </summary>
        public async Task<DataSet> GetWdocsToReplace(string WARID, string WDOCID, string STOID, string SNID, string WMSTypeCode)
        {

            if (IsGetWdocsToReplaceBusy == false)
            {
                IsGetWdocsToReplaceBusy = true;
                try
                {
                    GetWdocsToReplaceRequest = new RestRequest("GetWdocsToReplace", Method.GET)
                    {
                        Resource = "GetWdocsToReplace?WARID={WARID}&WDOCID={WDOCID}&STOID={STOID}&SNID={SNID}&WMSTypeCode={WMSTypeCode}"
                    };
                    // All five placeholders are always filled. For example, WARID "1", WDOCID "2",
                    // STOID "3", SNID "4" and WMSTypeCode "T" give
                    // GetWdocsToReplace?WARID=1&WDOCID=2&STOID=3&SNID=4&WMSTypeCode=T.
                    GetWdocsToReplaceRequest.AddUrlSegment("WARID", WARID);
                    GetWdocsToReplaceRequest.AddUrlSegment("WDOCID", WDOCID);
                    GetWdocsToReplaceRequest.AddUrlSegment("STOID", STOID);
                    GetWdocsToReplaceRequest.AddUrlSegment("SNID", SNID);
                    GetWdocsToReplaceRequest.AddUrlSegment("WMSTypeCode", WMSTypeCode);
                    GetWdocsToReplaceRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(GetWdocsToReplaceRequest);
                    GetGetWdocsToReplaceResult check = (GetGetWdocsToReplaceResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetGetWdocsToReplaceResult))));
                    IsGetWdocsToReplaceBusy = false;
                    StringReader strReader = new StringReader(check.GetWdocsToReplaceResult.ToString());
                    DataSet reqGetWdocsToReplace = new DataSet();
                    reqGetWdocsToReplace.ReadXml(strReader);
                    return reqGetWdocsToReplace;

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
                    IsGetWdocsToReplaceBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    SetError.NewError("GetWdocsToReplace", ex.ToString(), ex.Message);
                    IsGetWdocsToReplaceBusy = false;
                    return null;
                }

            }
            else
            {
                IsGetWdocsToReplaceBusy = false;
                return null;
            }
        }
        #endregion
        #region SearchReceiptsBrowser 
        /// <summary>
        /// Same seven filters as SearchCommandsBrowser, sent to SearchReceiptsBrowser with its own
        /// flag. The XML reply comes back as a DataSet, or null.
        /// </summary>
        public async Task<DataSet> SearchReceiptsBrowser(string DateFrom, string DateTo, string WDOCID, string BOCODE, string BRWID, string USERNAME, string DepartmentID)
        {
            if (IsSearchReceiptsBrowserBusy == false)
            {
                IsSearchReceiptsBrowserBusy = true;
                try
                {
                    SearchReceiptsBrowserRequest = new RestRequest("SearchReceiptsBrowser", Method.GET)
                    {
                        Resource = "SearchReceiptsBrowser?DateFrom={DateFrom}&DateTo={DateTo}&WDOCID={WDOCID}&BOCODE={BOCODE}&BRWID={BRWID}&USERNAME={USERNAME}&DepartmentID={DepartmentID}"
                    };
                    SearchReceiptsBrowserRequest.AddUrlSegment("DateFrom", DateFrom);
                    SearchReceiptsBrowserRequest.AddUrlSegment("DateTo", DateTo);
                    SearchReceiptsBrowserRequest.AddUrlSegment("WDOCID", WDOCID);
                    SearchReceiptsBrowserRequest.AddUrlSegment("BOCODE", BOCODE);
                    SearchReceiptsBrowserRequest.AddUrlSegment("BRWID", BRWID);
                    SearchReceiptsBrowserRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchReceiptsBrowserRequest.AddUrlSegment("DepartmentID", DepartmentID);
                    SearchReceiptsBrowserRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SearchReceiptsBrowserRequest);
                    GetSearchReceiptsBrowserResult check = (GetSearchReceiptsBrowserResult)await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject(response.Content, typeof(GetSearchReceiptsBrowserResult))));
                    IsSearchReceiptsBrowserBusy = false;
                    StringReader strReader = new StringReader(check.SearchReceiptsBrowserResult.ToString());
                    DataSet reqSearchResults = new DataSet();
                    reqSearchResults.ReadXml(strReader);
                    return reqSearchResults;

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
                    IsSearchReceiptsBrowserBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    SetError.NewError("SearchReceiptsBrowser", ex.ToString(), ex.Message);
                    IsSearchReceiptsBrowserBusy = false;
                    return null;
                }

            }
            else
            {
                IsSearchReceiptsBrowserBusy = false;
                return null;
            }
                        
        }
        #endregion
        #region MergeInvoiceLines
        /// <summary>
        /// Sends the DataSet double-encoded under Parameter, as SaveMBSettings does, together with
        /// WDOCID, to MergeWorkflowsInvoiceLines. It returns the int from
        /// MergeWorkflowsInvoiceLinesResult, or 0 when busy or on failure.
        /// </summary>
        public async Task<int> MergeInvoiceLines(DataSet dataSet , string WDOCID)
        {
            if (IsMergeInvoiceLinesBusy == false)
            {
                IsMergeInvoiceLinesBusy = true;
                try
                {
                    var output = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    // The server name is MergeWorkflowsInvoiceLines, not MergeInvoiceLines, and
                    // the wrapper property follows the server name.
                    MergeInvoiceLinesRequest = new RestRequest("MergeWorkflowsInvoiceLines", Method.POST);
                    MergeInvoiceLinesRequest.Resource = "MergeWorkflowsInvoiceLines";
                    MergeInvoiceLinesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Parameter holds the JSON text of the DataSet, and WDOCID sits beside it as a
                    // plain string, for example {"Parameter":"{\"Table\":[...]}","WDOCID":"12"}.
                    var bodyObject = new { Parameter = output , WDOCID = WDOCID };
                    MergeInvoiceLinesRequest.AddJsonBody(bodyObject);
                    MergeInvoiceLinesRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(MergeInvoiceLinesRequest);

                    MergeInvoiceLinesRequestResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<MergeInvoiceLinesRequestResult>(response.Content)));
                    IsMergeInvoiceLinesBusy = false;
                    return result.MergeWorkflowsInvoiceLinesResult;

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
                    IsMergeInvoiceLinesBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    // Logged under SaveTablesSync, the same label SaveMBSettings uses, so the two
                    // are told apart in the log by their exception text rather than by label.
                    SetError.NewError("SaveTablesSync", ex.ToString(), ex.Message);
                    IsMergeInvoiceLinesBusy = false;
                    return 0;
                }

            }
            else
            {
                IsMergeInvoiceLinesBusy = false;
                return 0;
            }
        }
        #endregion
       
        #region LockWMSInvoice
        /// <summary>
        /// Posts OpenFlag, OpenMessage and an invoice identifier to LockWMSInvoice and returns the
        /// int result. It returns 0 when busy or on failure. ID and BOCODE both default to null, so
        /// a caller may pass only one of them, and the server decides how a missing one is treated.
        /// </summary>
        public async Task<int> LockWMSInvoice(int OpenFlag, string OpenMessage , string ID = null , string BOCODE = null)
        {
            if (IsLockWMSInvoiceBusy == false)
            {
                IsLockWMSInvoiceBusy = true;
                try
                {
                    LockWMSInvoiceRequest = new RestRequest("LockWMSInvoice", Method.POST)
                    {
                        Resource = "LockWMSInvoice"
                    };
                    LockWMSInvoiceRequest.Timeout = 100000;
                    LockWMSInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // OpenFlag goes out as a JSON number and the other three as strings, under
                    // exactly these keys.
                    var bodyObject = new { OpenFlag = OpenFlag, OpenMessage = OpenMessage , ID = ID , BOCODE = BOCODE };
                    LockWMSInvoiceRequest.AddJsonBody(bodyObject);

                    var response = await client.ExecuteTaskAsync(LockWMSInvoiceRequest);

                    GetLockWMSInvoiceResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<GetLockWMSInvoiceResult>(response.Content)));
                    IsLockWMSInvoiceBusy = false;
                    return result.LockWMSInvoiceResult;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled) 
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsLockWMSInvoiceBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsLockWMSInvoiceBusy = false;
                    return 0;
                }

            }
            else
            {
                IsLockWMSInvoiceBusy = false;
                return 0;
            }
        }
        #endregion
        #region SaveRemoveSerialNumbers
        /// <summary>
        /// Posts a single full copy of changeInvoice, under the key changeInvoice, to
        /// SaveRemoveSerialNumbers and returns the int result. It returns 0 when busy or on
        /// failure, including when changeInvoice is null.
        /// </summary>
        public async Task<int> SaveRemoveSerialNumbers(WMSInvoice changeInvoice )
        {
            if (IsSaveRemoveSerialNumbersBusy == false)
            {
                IsSaveRemoveSerialNumbersBusy = true;
                try
                {
                    SaveRemoveSerialNumbersRequest = new RestRequest("SaveRemoveSerialNumbers", Method.POST)
                    {
                        Resource = "SaveRemoveSerialNumbers"
                    };
                    SaveRemoveSerialNumbersRequest.Timeout = 100000;
                    SaveRemoveSerialNumbersRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    var bodyObject = new
                    {
                        changeInvoice = new
                        {
                            ID = changeInvoice.ID,
                            Device = changeInvoice.Device,
                            Type = changeInvoice.Type,
                            Payment = changeInvoice.Payment,
                            ShippingMethodID = changeInvoice.ShippingMethodID,
                            CustomerID = changeInvoice.CustomerID,
                            AddressID = changeInvoice.AddressID,
                            SupplierID = changeInvoice.SupplierID,
                            SupAddressID = changeInvoice.SupAddressID,
                            Date = changeInvoice.Date,
                            Time = changeInvoice.Time,
                            SerID = changeInvoice.SerID,
                            SerNumber = changeInvoice.SerNumber,
                            SellerID = changeInvoice.SellerID,
                            isMail = changeInvoice.isMail,
                            isPrint = changeInvoice.isPrint,
                            Notes = changeInvoice.Notes,
                            Discount = changeInvoice.Discount,
                            DiscountPercentage = changeInvoice.DiscountPercentage,
                            CounterID = changeInvoice.CounterID,
                            CountNum = changeInvoice.CountNum,
                            Description = changeInvoice.Description,
                            WarehouseID = changeInvoice.WarehouseID,
                            DeliveryWarehouseID = changeInvoice.DeliveryWarehouseID,
                            DepartmentID = changeInvoice.DepartmentID,
                            DeliveryDepartmentID = changeInvoice.DeliveryDepartmentID,
                            String0 = changeInvoice.String0,
                            String1 = changeInvoice.String1,
                            String2 = changeInvoice.String2,
                            String3 = changeInvoice.String3,
                            String4 = changeInvoice.String4,
                            String5 = changeInvoice.String5,
                            String6 = changeInvoice.String6,
                            Number0 = changeInvoice.Number0,
                            Number1 = changeInvoice.Number1,
                            Number2 = changeInvoice.Number2,
                            Number3 = changeInvoice.Number3,
                            Number4 = changeInvoice.Number4,
                            Number5 = changeInvoice.Number5,
                            Number6 = changeInvoice.Number6,
                            bool0 = changeInvoice.bool0,
                            bool1 = changeInvoice.bool1,
                            bool2 = changeInvoice.bool2,
                            bool3 = changeInvoice.bool3,
                            bool4 = changeInvoice.bool4,
                            bool5 = changeInvoice.bool5,
                            Date0 = changeInvoice.Date0,
                            Date1 = changeInvoice.Date1,
                            Date2 = changeInvoice.Date2,
                            isCancelRules = changeInvoice.isCancelRules,
                            isInProgress = changeInvoice.isInProgress,
                            CreatedUsername = changeInvoice.CreatedUsername,
                            UpdatedUsername = changeInvoice.UpdatedUsername,
                            LastDevice = changeInvoice.LastDevice,
                            isSystem = changeInvoice.isSystem,
                            SystemNotes = changeInvoice.SystemNotes,
                            Status = changeInvoice.Status,
                            Source = changeInvoice.Source,
                            FirstInvoiceID = changeInvoice.FirstInvoiceID,
                            fromMerge = changeInvoice.fromMerge,
                            TrackingNumber = changeInvoice.TrackingNumber,
                            Lines = changeInvoice.Lines,
                        }
                    };
                    SaveRemoveSerialNumbersRequest.AddJsonBody(bodyObject);

                    var response = await client.ExecuteTaskAsync(SaveRemoveSerialNumbersRequest);

                    GetSaveRemoveSerialNumbersResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<GetSaveRemoveSerialNumbersResult>(response.Content)));
                    IsSaveRemoveSerialNumbersBusy = false;
                    return result.SaveRemoveSerialNumbersResult;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsSaveRemoveSerialNumbersBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsSaveRemoveSerialNumbersBusy = false;
                    return 0;
                }

            }
            else
            {
                IsSaveRemoveSerialNumbersBusy = false;
                return 0;
            }
        }
        #endregion
        #region RenderReport
        /// <summary>
        /// Sends the report's layout to RenderReport and returns a new XtraReport holding the
        /// document the server rendered, or null when busy or on failure. The report passed in is
        /// not replaced, because the result is a separate object.
        /// </summary>
        public async Task<DevExpress.XtraReports.UI.XtraReport> RenderReport(DevExpress.XtraReports.UI.XtraReport report)
        {
            if (IsRenderReportBusy == false)
            {
                IsRenderReportBusy = true;
                try
                {
                    byte[] reportBytes;
                    // SaveLayoutToXml writes the report definition into memory. The using block
                    // disposes the stream once ToArray has copied the bytes out.
                    using (var ms = new MemoryStream())
                    {
                        report.SaveLayoutToXml(ms);
                        reportBytes = ms.ToArray();
                    }
                    // Base64 makes the bytes safe inside a JSON string at a cost of four
                    // characters per three bytes. For example, a 30,000-byte layout becomes 40,000
                    // characters.
                    var reportBase64 = Convert.ToBase64String(reportBytes);
                    
                    RenderReportRequest = new RestRequest("RenderReport", Method.POST);
                    RenderReportRequest.Resource = "RenderReport";
                    RenderReportRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    var bodyObject = new { report = reportBase64 };
                    RenderReportRequest.AddJsonBody(bodyObject);
                    RenderReportRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(RenderReportRequest);
                    // The reply is expected as a Base64 string under RenderReportResult.
                    RenderReportRequestResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<RenderReportRequestResult>(response.Content)));

                    var documentBase64 = result.RenderReportResult;
                    // A null or malformed RenderReportResult throws here, as ArgumentNullException
                    // or FormatException, and the general catch returns null.
                    var documentBytes = Convert.FromBase64String(documentBase64);
                    // A blank report serves only as a carrier. LoadDocument fills its
                    // PrintingSystem with the saved document the server produced, so the caller
                    // gets finished output rather than a layout to run again.
                    var resultReport = new DevExpress.XtraReports.UI.XtraReport();
                    using (var ms = new MemoryStream(documentBytes))
                    {
                        resultReport.PrintingSystem.LoadDocument(ms);
                    }

                    // The flag stays set through the whole decode and load, unlike the XML
                    // methods, which clear it before parsing.
                    IsRenderReportBusy = false;
                    return resultReport;

                }
                catch (WebException ex)
                {
                    // This method writes nothing to the console, and its failures go to
                    // SetError.NewError only.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        SetError.NewError("Connection canceled (timeout)", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        SetError.NewError("Can't connect to server", ex.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        SetError.NewError("Timeout", ex.ToString(), ex.Message);
                    }
                    IsRenderReportBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    SetError.NewError("RenderReport", ex.ToString(), ex.Message);
                    IsRenderReportBusy = false;
                    return null;
                }

            }
            else
            {
                IsRenderReportBusy = false;
                return null;
            }
        }
        #endregion
        #region UpdateWMSInvoiceTrackingNumber
        /// <summary>
        /// Posts TrackingNumber with an optional ID or BOCODE to UpdateWMSInvoiceTrackingNumber and
        /// returns the int result. It returns 0 when busy or on failure. The identifiers follow the
        /// same optional pattern as LockWMSInvoice.
        /// </summary>
        public async Task<int> UpdateWMSInvoiceTrackingNumber(string TrackingNumber, string ID = null, string BOCODE = null)
        {
            if (IsUpdateWMSInvoiceTrackingNumberBusy == false)
            {
                IsUpdateWMSInvoiceTrackingNumberBusy = true;
                try
                {
                    UpdateWMSInvoiceTrackingNumberRequest = new RestRequest("UpdateWMSInvoiceTrackingNumber", Method.POST)
                    {
                        Resource = "UpdateWMSInvoiceTrackingNumber"
                    };
                    UpdateWMSInvoiceTrackingNumberRequest.Timeout = 100000;
                    UpdateWMSInvoiceTrackingNumberRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    var bodyObject = new { TrackingNumber = TrackingNumber, ID = ID, BOCODE = BOCODE };
                    UpdateWMSInvoiceTrackingNumberRequest.AddJsonBody(bodyObject);

                    var response = await client.ExecuteTaskAsync(UpdateWMSInvoiceTrackingNumberRequest);

                    GetUpdateWMSInvoiceTrackingNumberResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<GetUpdateWMSInvoiceTrackingNumberResult>(response.Content)));
                    IsUpdateWMSInvoiceTrackingNumberBusy = false;
                    return result.UpdateWMSInvoiceTrackingNumberResult;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsUpdateWMSInvoiceTrackingNumberBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsUpdateWMSInvoiceTrackingNumberBusy = false;
                    return 0;
                }

            }
            else
            {
                IsUpdateWMSInvoiceTrackingNumberBusy = false;
                return 0;
            }
        }
        #endregion
        #region LockUnlockWMSLines 
        /// <summary>
        /// Posts IDs and the int method to LockUnlockWMSLines and returns the int result, or 0 when
        /// busy or on failure. IDs is one string, so several lines go out already joined, and
        /// method goes out as a JSON number whose values the server defines.
        /// </summary>
        public async Task<int> LockUnlockWMSLines(string IDs,int method )
        {
            if (IsLockUnlockWMSLinesBusy == false)
            {
                IsLockUnlockWMSLinesBusy = true;
                try
                {
                    LockUnlockWMSLinesRequest = new RestRequest("LockUnlockWMSLines", Method.POST)
                    {
                        Resource = "LockUnlockWMSLines"
                    };
                    LockUnlockWMSLinesRequest.Timeout = 100000;
                    LockUnlockWMSLinesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    var bodyObject = new { IDs = IDs, method = method };
                    LockUnlockWMSLinesRequest.AddJsonBody(bodyObject);

                    var response = await client.ExecuteTaskAsync(LockUnlockWMSLinesRequest);

                    GetLockUnlockWMSLinesResult result = await Task.Factory.StartNew(() => (JsonConvert.DeserializeObject<GetLockUnlockWMSLinesResult>(response.Content)));
                    IsLockUnlockWMSLinesBusy = false;
                    return result.LockUnlockWMSLinesResult;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsLockUnlockWMSLinesBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsLockUnlockWMSLinesBusy = false;
                    return 0;
                }

            }
            else
            {
                IsLockUnlockWMSLinesBusy = false;
                return 0;
            }
        }
        #endregion
        #region Result Classes

        /// <summary>
        /// This wrapper and the other object-typed ones receive XML text sent as a JSON string. A
        /// JSON null or a missing key leaves the property null, and the caller's ToString then
        /// throws into its general catch.
        /// </summary>
        private class GetFillMobileComboboxResult
        {
            public object FillMobileComboboxResult { get; set; }
        }

        private class GetFillBackOfficeComboboxResult
        {
            public object FillBackOfficeComboboxResult { get; set; }
        }

        private class GetSearchReceiptsBrowserResult
        {
            public object SearchReceiptsBrowserResult { get; set; }
        }

        private class GetGetWdocsToReplaceResult
        {
            public object GetWdocsToReplaceResult { get; set; }
        }
        /// <summary>
        /// The int-typed wrappers such as this one default to 0 when their key is absent, which
        /// matches the failure value of the methods that read them.
        /// </summary>
        private class GetSaveReplaceLinesResult
        {
            public int SaveReplaceLinesResult { get; set; }
        }

        private class GetReplaceSerialNumbersResult
        {
            public int ReplaceSerialNumbersResult { get; set; }
        }

        private class GetSaveDialogiAndAnalwsiResult
        {
            public int SaveDialogiAndAnalwsiResult { get; set; }
        }

        private class GetSaveParagwgiAndAnalwsiResult
        {
            public int SaveParagwgiAndAnalwsiResult { get; set; }
        }
        private class GetSaveInsertSNToWdodResult
        {
            public int SaveInsertSNToWdodResult { get; set; }
        }

        private class GetRemoveItemFromWDodResult
        {
            public int RemoveItemFromWDodResult { get; set; }
        }

        private class GetGetPickedRecursiveWDODResult
        {
            public object GetPickedRecursiveWDODResult { get; set; }
        }
        private class GetGetPickedRecursiveWDOCResult
        {
            public object GetPickedRecursiveWDOCResult { get; set; }
        }
        private class GetGetRecursiveWDODResult
        {
            public object GetRecursiveWDODResult { get; set; }
        }

        private class GetGetRecursiveWDOCResult
        {
            public object GetRecursiveWDOCResult { get; set; }
        }

        /// <summary>
        /// The server's key for PostWMSInvoice is InsertWMSInvoiceFromPCResult, so the method name,
        /// endpoint and key all differ and have to be changed together.
        /// </summary>
        private class GetPostWMSInvoiceResult
        {
            public int InsertWMSInvoiceFromPCResult { get; set; }
        }

        /// <summary>
        /// One of the few string results. It is null when the key is missing, the same as
        /// CheckWMSInvoice's failure value.
        /// </summary>
        private class GetCheckPostWMSInvoiceResult
        {
            public string CheckWMSInvoiceResult { get; set; }
        }

        private class GetPostAddInvoiceTypeToDepartmentResult
        {
            public string AddInvoiceTypeToDepartmentResult { get; set; }
        }

        private class GetPostRemoveInvoiceTypeFromDepartmentResult
        {
            public int RemoveInvoiceTypeFromDepartmentResult { get; set; }
        }

        private class GetSearchOrderDepartmentBrowserResult
        {
            public object SearchOrderDepartmentBrowserResult { get; set; }
        }

        private class GetSearchOrderFromDepartmentBrowserResult
        {
            public object SearchOrderFromDepartmentBrowserResult { get; set; }
        }

        private class GetSearchCommandsBrowserResult
        {
            public object SearchCommandsBrowserResult { get; set; }
        }

        private class GetPostRemoveUserFromDepartmentResult
        {
            public int RemoveUserFromDepartmentResult { get; set; }
        }

        private class GetPostAddUserToDepartmentResult
        {
            public string AddUserToDepartmentResult { get; set; }
        }
        
        /// <summary>
        /// InsertLotFromPCResult is the key the server uses for PostMobInsertLotFromPC. A reply
        /// with another key leaves it null, and PostCreateLot then returns null rather than a "0#"
        /// string.
        /// </summary>
        private class GetPostCreateLotResult
        {
            public string InsertLotFromPCResult { get; set; }
        }

        /// <summary>
        /// Same for the serial-number create: InsertSerialNumberFromPCResult, null when absent.
        /// </summary>
        private class GetPostCreateSerialNumberResult
        {
            public string InsertSerialNumberFromPCResult { get; set; }
        }

        private class SaveDepartmentRequestResult
        {
            public int SaveDepartmentResult { get; set; }
        }

        private class GetSearchSerialNumbersResult
        {
            public object SearchSerialNumbersResult { get; set; }
        }

        private class GetSearchLotResult
        {
            public object SearchLotResult { get; set; }
        }

        private class SaveBrowsersLayoutRequestResult
        {
            public int SaveBrowsersLayoutResult { get; set; }
        }

        private class SaveBrowsersRequestResult
        {
            public int SaveBrowsersResult { get; set; }
        }
        private class GetSoft1TestResult
        {
            public int Soft1TestResult { get; set; }
        }
        private class GetPylonTestResult
        {
            public int PylonTestResult { get; set; }
        }
        private class GetSENTestResult
        {
            public int SENTestResult { get; set; }
        }
        private class GetRexTestResult
        {
            public int RExTestResult { get; set; }
        }
        private class GetCheckBackOfficeConnectionResult
        {
            public int CheckBackOfficeConnectionResult { get; set; }
        }
        private class GetCheckMobileConnectionResult
        {
            public int CheckMobileConnectionResult { get; set; }
        }
        private class SaveMBSettingsRequestResult
        {
            public int SaveMBSettingsResult { get; set; }
        }
        
        /// <summary>
        /// Named after the SearchItemsAlnoRex endpoint rather than the SearchItems method that
        /// reads it.
        /// </summary>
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
        private class GetServiceXmlRequestResult
        {
            public object GetServiceXmlResult { get; set; }
        }
        private class ActionNotificationRequestResult
        {
            public string ActionNotificationResult { get; set; }
        }

        private class GetLicenceRequestResult
        {
            public string GetLicenceResult { get; set; }
        }
        private class GetMacAddressRequestResult
        {
            public string GetMacAddressResult { get; set; }
        }
        /// <summary>
        /// An int result, so a missing key and a failed call both come back as 0.
        /// </summary>
        private class GetClearMbSyncErrorTypesResult
        {
            public int ClearMbSyncErrorTypesResult { get; set; }
        }

        private class MergeInvoiceLinesRequestResult
        {
            public int MergeWorkflowsInvoiceLinesResult { get; set; }
        }
        
        /// <summary>
        /// Holds GetBrowserResult, the key GetBrowser reads before handing the XML to ReadXml.
        /// </summary>
        private class BrowserResult
        {
            public object GetBrowserResult { get; set; }
        }
        private class DetailsBrowserResult
        {
            public object GetDetailsBrowserResult { get; set; }
        }
        
        private class GetLockWMSInvoiceResult
        {
            public int LockWMSInvoiceResult { get; set; }
        }
        private class GetSaveRemoveSerialNumbersResult
        {
            public int SaveRemoveSerialNumbersResult { get; set; }
        }
        /// <summary>
        /// Holds the Base64 text of the rendered document that RenderReport decodes.
        /// </summary>
        private class RenderReportRequestResult
        {
            public string RenderReportResult { get; set; }
        }

        private class GetUpdateWMSInvoiceTrackingNumberResult
        {
            public int UpdateWMSInvoiceTrackingNumberResult { get; set; }
        }
        private class GetLockUnlockWMSLinesResult
        {
            public int LockUnlockWMSLinesResult { get; set; }
        }

        #endregion
    }
}
