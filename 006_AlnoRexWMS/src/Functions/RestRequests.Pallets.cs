/*
 * Client-side wrappers that send pallet, print-parameter, invoice-assignment, report-rendering and
 * document-tree calls to a REST service through a shared RestSharp client and turn the JSON
 * replies into ints, strings, DataSets or reports. Each method builds a new RestRequest, stores it
 * in a class field, awaits the client, deserializes the reply on a pool thread with Json.NET and
 * reads one property of a result type. Most methods check a busy flag of their own first; while it
 * is set, a repeat call returns 0, null or "0#Busy" at once without sending anything. The success
 * path and each catch clear the flag again. Failures are caught and turned into those same default
 * values, with console output and, in most methods, a call to SetError.NewError.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using RestSharp;
using System.Data.SqlClient;
using System.IO;
using AlnoRexWMS.Functions;
using System.Data;
using RestSharp.Extensions;
using Newtonsoft.Json;
using System.Net;
using System.Windows;
using DevExpress.XtraReports.UI;
using System.Net.NetworkInformation;
using System.Collections.Concurrent;

namespace AlnoRexWMS.Functions
{
    public partial class RestRequests
    {
        #region SavePallets
        /// <summary>
        /// Posts a whole DataSet to the SavePallets endpoint and returns the integer the server
        /// puts in SavePalletsResult. A failure, an unreadable reply and a call made while the
        /// previous one is still pending all return 0, so a caller cannot tell them apart from a
        /// server result of 0.
        /// </summary>
        public async Task<int> SavePallets(DataSet dataSet)
        {
            // The flag is a plain field check, so it turns away a second call that starts while
            // the first is still awaiting the server; the else branch returns 0 with no request
            // sent.
            if (IsSavePalletsBusy == false)
            {

                IsSavePalletsBusy = true;
                try
                {
                    // Json.NET writes the DataSet as one object whose keys are table names and
                    // whose values are arrays of row objects; for example, a table Pallets with
                    // one row ID=1 becomes {"Pallets":[{"ID":1}]}. Indented formatting only adds
                    // whitespace.
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);
                    SavePalletsRequest = new RestRequest("SavePallets", Method.POST);
                    SavePalletsRequest.Resource = "SavePallets";
                    SavePalletsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The serialized DataSet travels as a string inside another JSON object, so
                    // the body is double-encoded, e.g. {"jsonTest":"{\"Pallets\":[...]}"}, and the
                    // receiving side gets a string it has to parse again.
                    SavePalletsRequest.AddJsonBody(new { jsonTest = data });
                    // RestSharp's Timeout is in milliseconds, so this request may run for 100
                    // seconds before it is given up.
                    SavePalletsRequest.Timeout = 100000;
                    // The request object is kept in a class field and replaced on every call; the
                    // client itself is shared by all methods of the class.
                    var response = await client.ExecuteAsync(SavePalletsRequest);
                    // Deserialization runs on a thread-pool task. If the content cannot be parsed
                    // the parse throws, and if it parses to null, reading SavePalletsResult below
                    // throws; both end in the general catch and the method returns 0.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SavePalletsRequestResult>(response.Content));
                    // Clearing the flag before returning lets the next call through; each catch
                    // below clears it as well.
                    IsSavePalletsBusy = false;
                    return result.SavePalletsResult;
                }
                catch (WebException webException)
                {
                    // Only these three statuses get their own message; a WebException with any
                    // other status skips logging but still clears the flag and returns 0.
                    if (webException.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webException?.ToString(), webException.Message);
                    }
                    else if (webException.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webException?.ToString(), webException.Message);
                    }
                    else if (webException.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webException?.ToString(), webException.Message);
                    }
                    IsSavePalletsBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    // Catches everything else, including parse errors and a null result, and logs
                    // it under the method name.
                    Console.WriteLine(ex?.ToString());
                    SetError.NewError("SavePallets", ex?.ToString(), ex.Message);
                    IsSavePalletsBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        #endregion
        #region SavePalletLookUp
        /// <summary>
        /// Same flow as SavePallets, posting the DataSet to SavePalletLookUp. It has its own busy
        /// flag and request field, so it can run while SavePallets is in progress. It returns
        /// SavePalletLookUpResult, or 0 for a failure, an unreadable reply or a pending call.
        /// </summary>
        public async Task<int> SavePalletLookUp(DataSet dataSet)
        {
            if (IsSavePalletLookUpBusy == false)
            {

                IsSavePalletLookUpBusy = true;
                try
                {
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);
                    SavePalletLookUpRequest = new RestRequest("SavePalletLookUp", Method.POST);
                    SavePalletLookUpRequest.Resource = "SavePalletLookUp";
                    SavePalletLookUpRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Same double-encoded body as SavePallets: the DataSet JSON is the string
                    // value of jsonTest.
                    SavePalletLookUpRequest.AddJsonBody(new { jsonTest = data });
                    SavePalletLookUpRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(SavePalletLookUpRequest);
                    // A null or unparsable reply throws here or at the property read below and
                    // ends in the general catch with a result of 0.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SavePalletLookUpRequestResult>(response.Content));
                    IsSavePalletLookUpBusy = false;
                    return result.SavePalletLookUpResult;
                }
                catch (WebException webException)
                {
                    // WebException statuses other than these three return 0 without a SetError
                    // entry.
                    if (webException.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webException?.ToString(), webException.Message);
                    }
                    else if (webException.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webException?.ToString(), webException.Message);
                    }
                    else if (webException.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webException?.ToString(), webException.Message);
                    }
                    IsSavePalletLookUpBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    // Logged under the title SavePalletLookUpSync rather than the method name,
                    // which is the label to look for when tracing failures of this method.
                    SetError.NewError("SavePalletLookUpSync", ex?.ToString(), ex.Message);
                    IsSavePalletLookUpBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        #endregion
        #region SearchHistoryPallet
        /// <summary>
        /// Queries pallet history with a GET carrying five query values and returns the reply as a
        /// DataSet read from XML. It returns null on failure or when a previous call is still
        /// running. The date arguments are passed on as strings exactly as given; no formatting is
        /// applied here.
        /// </summary>
        public async Task<DataSet> SearchHistoryPallet(string BRWID, string USERNAME, string PalletID, string DateFrom, string DateTo)
        {
            if (IsSearchHistoryPalletBusy == false)
            {

                IsSearchHistoryPalletBusy = true;
                try
                {
                    // The Resource in the initializer replaces the one given to the constructor
                    // and carries {name} placeholders. Each AddUrlSegment below fills the
                    // placeholder of the same name, e.g. BRWID "3" and PalletID "P1" put BRWID=3
                    // and PalletID=P1 into the query.
                    SearchHistoryPalletRequest = new RestRequest("SearchHistoryPallet", Method.GET) { Resource = "SearchHistoryPallet?BRWID={BRWID}&USERNAME={USERNAME}&PalletID={PalletID}&DateFrom={DateFrom}&DateTo={DateTo}" };
                    SearchHistoryPalletRequest.AddUrlSegment("BRWID", BRWID);
                    SearchHistoryPalletRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchHistoryPalletRequest.AddUrlSegment("PalletID", PalletID);
                    SearchHistoryPalletRequest.AddUrlSegment("DateFrom", DateFrom);
                    SearchHistoryPalletRequest.AddUrlSegment("DateTo", DateTo);
                    SearchHistoryPalletRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(SearchHistoryPalletRequest);
                    // The non-generic DeserializeObject overload returns object, hence the cast;
                    // the parse itself runs on a pool thread.
                    GetSearchHistoryPalletsResult result = (GetSearchHistoryPalletsResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchHistoryPalletsResult)));
                    // The flag is cleared before the XML is read, so a failure in ReadXml still
                    // reaches the catch, which clears it a second time without harm.
                    IsSearchHistoryPalletBusy = false;
                    // The result property holds XML text that ToString hands to the reader; a null
                    // property throws here and the general catch returns null.
                    var reader = new System.IO.StringReader(result.SearchHistoryPalletResult.ToString());
                    DataSet dsPallets = new DataSet();
                    // ReadXml builds the tables from the XML, using an inline schema if one is
                    // present and inferring one otherwise, so the table and column layout depends
                    // on what the server sends.
                    dsPallets.ReadXml(reader);
                    return dsPallets;
                }
                catch (WebException webException)
                {
                    if (webException.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webException?.ToString(), webException.Message);
                    }
                    else if (webException.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webException?.ToString(), webException.Message);
                    }
                    else if (webException.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webException?.ToString(), webException.Message);
                    }
                    IsSearchHistoryPalletBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    IsSearchHistoryPalletBusy = false;
                    SetError.NewError("SearchHistoryPallet", ex?.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        #endregion
        #region RenderReport
        /// <summary>
        /// Sends a report layout to the server for rendering and returns a new XtraReport holding
        /// the finished document. It returns null on any failure or while a previous render is
        /// pending. The returned report carries pages loaded into its PrintingSystem, not the
        /// layout of the input report.
        /// </summary>
        public async Task<XtraReport> RenderReport(XtraReport report)
        {
            if (IsRenderReportBusy == false)
            {

                IsRenderReportBusy = true;
                try
                {
                    byte[] reportBytes;
                    using (var ms = new MemoryStream())
                    {
                        // Saves the report definition as XML into memory and copies it out as a
                        // byte array for encoding.
                        report.SaveLayoutToXml(ms);
                        reportBytes = ms.ToArray();
                    }
                    // Base64 lets the binary layout travel as a JSON string; every 3 bytes become
                    // 4 characters, so a 30,000-byte layout is sent as 40,000 characters.
                    string reportBase64 = Convert.ToBase64String(reportBytes);
                    RenderReportRequest = new RestRequest("RenderReport", Method.POST);
                    RenderReportRequest.Resource = "RenderReport";
                    RenderReportRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Unlike the save calls, the body is a single-level object {"Base64":"..."}
                    // with no inner JSON string.
                    RenderReportRequest.AddJsonBody(new { Base64 = reportBase64 });
                    RenderReportRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(RenderReportRequest);
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<RenderReportRequestResult>(response.Content));

                    // The reply is a Base64 string of the rendered document; a null or malformed
                    // string makes FromBase64String throw, which the general catch turns into
                    // null.
                    string documentBase64 = result.RenderReportResult;
                    byte[] documentBytes = Convert.FromBase64String(documentBase64);

                    // A fresh report serves as a container; LoadDocument fills its printing system
                    // from the returned bytes, so the server must send a document format the
                    // PrintingSystem can load.
                    XtraReport resultReport = new XtraReport();
                    using (var ms = new MemoryStream(documentBytes))
                    {
                        resultReport.PrintingSystem.LoadDocument(ms);
                    }
                    // Cleared only after the document has loaded; an exception during loading
                    // clears it in a catch instead.
                    IsRenderReportBusy = false;
                    return resultReport;
                }
                catch (WebException webException)
                {
                    // Unlike most methods, nothing is written to the console here; failures are
                    // passed only to SetError.
                    if (webException.Status == WebExceptionStatus.RequestCanceled)
                    {
                        SetError.NewError("Connection canceled (timeout)", webException?.ToString(), webException.Message);
                    }
                    else if (webException.Status == WebExceptionStatus.ConnectFailure)
                    {
                        SetError.NewError("Can't connect to server", webException?.ToString(), webException.Message);
                    }
                    else if (webException.Status == WebExceptionStatus.Timeout)
                    {
                        SetError.NewError("Timeout", webException?.ToString(), webException.Message);
                    }
                    IsRenderReportBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    SetError.NewError("RenderReport", ex?.ToString(), ex.Message);
                    IsRenderReportBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        #endregion
        #region [PostCreatePallets]
        /// <summary>
        /// Asks the server to create pallets from the given range parameters and returns its
        /// InsertPalletsFromPCResult string. Errors come back as "0#" followed by the exception
        /// message, and a call made while another is pending gets "0#Busy", so failure is signalled
        /// inside the string rather than by null.
        /// </summary>
        public async Task<string> PostCreatePallets(string Code, string Description, string WStoID, string UserName, string ValueFrom, string ValueTo, int Length)
        {
            if (IsPostCreatePalletsBusy == false)
            {

                IsPostCreatePalletsBusy = true;
                try
                {
                    // The endpoint requested is PostMobInsertPalletsFromPC, set both in the
                    // constructor and in the initializer's Resource.
                    PostCreatePalletsRequest = new RestRequest("PostMobInsertPalletsFromPC", Method.POST) { Resource = "PostMobInsertPalletsFromPC" };
                    PostCreatePalletsRequest.Timeout = 100000;
                    PostCreatePalletsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Anonymous-type property names become the JSON keys, e.g.
                    // {"Code":"A","Description":"B","WStoID":"1","UserName":"u","ValueFrom":"1","ValueTo":"10","Length":5};
                    // Length is sent as a number and the rest as strings, and renaming a parameter
                    // changes its key.
                    PostCreatePalletsRequest.AddJsonBody(new { Code, Description, WStoID, UserName, ValueFrom, ValueTo, Length });

                    var response = await client.ExecuteTaskAsync(PostCreatePalletsRequest);
                    // A null or unparsable reply ends in the general catch, so the caller receives
                    // "0#" plus that exception's message.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostCreatePalletsResult>(response.Content));
                    IsPostCreatePalletsBusy = false;
                    return result.InsertPalletsFromPCResult;
                }
                catch (WebException webException)
                {
                    // These branches only write to the console; nothing goes to SetError, so the
                    // returned "0#..." string is the only record the caller gets.
                    if (webException.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (webException.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (webException.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsPostCreatePalletsBusy = false;
                    // Returned for any WebException status, including those not matched above.
                    return "0#" + webException.Message;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    IsPostCreatePalletsBusy = false;
                    return "0#" + ex.Message;
                }
            }
            else
            {
                return "0#Busy";
            }
        }
        #endregion
        #region SavePrintParameters
        /// <summary>
        /// Same save pattern as SavePallets for print parameters: the DataSet is posted as a JSON
        /// string under jsonTest and SavePrintParametersResult is returned, with 0 for a failure,
        /// an unreadable reply or a pending call.
        /// </summary>
        public async Task<int> SavePrintParameters(DataSet dataSet)
        {
            if (IsSavePrintParametersBusy == false)
            {

                IsSavePrintParametersBusy = true;
                try
                {
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);
                    SavePrintParametersRequest = new RestRequest("SavePrintParameters", Method.POST);
                    SavePrintParametersRequest.Resource = "SavePrintParameters";
                    SavePrintParametersRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The body is double-encoded as in SavePallets, with the DataSet JSON as the
                    // string value of jsonTest.
                    SavePrintParametersRequest.AddJsonBody(new { jsonTest = data });
                    SavePrintParametersRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(SavePrintParametersRequest);
                    // Null or malformed content throws here or at the property read below, and the
                    // general catch returns 0.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SavePrintParametersRequestResult>(response.Content));
                    IsSavePrintParametersBusy = false;
                    return result.SavePrintParametersResult;
                }
                catch (WebException webException)
                {
                    // Statuses other than these three are not logged but still clear the flag and
                    // return 0.
                    if (webException.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webException?.ToString(), webException.Message);
                    }
                    else if (webException.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webException?.ToString(), webException.Message);
                    }
                    else if (webException.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webException?.ToString(), webException.Message);
                    }
                    IsSavePrintParametersBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    SetError.NewError("SavePrintParameters", ex?.ToString(), ex.Message);
                    IsSavePrintParametersBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        #endregion
        #region AssignInvoicesToUser
        /// <summary>
        /// Assigns invoices to a user through a GET whose two query values are filled into the
        /// resource template. It returns the server's integer result, or 0 on failure or while a
        /// previous call is pending. IDs is sent as one string exactly as the caller formats it;
        /// the method neither splits nor checks it.
        /// </summary>
        public async Task<int> AssignInvoicesToUser(string IDs, string UserID)
        {
            if (IsAssignInvoicesToUserBusy == false)
            {

                IsAssignInvoicesToUserBusy = true;
                try
                {
                    // {IDs} and {UserID} in the template are replaced by AddUrlSegment, e.g. IDs
                    // "1,2" and UserID "7" give the query IDs=1,2 and UserID=7, before any
                    // encoding the client applies.
                    AssignInvoicesToUserRequest = new RestRequest("AssignInvoicesToUser", Method.GET) { Resource = "AssignInvoicesToUser?IDs={IDs}&UserID={UserID}" };
                    AssignInvoicesToUserRequest.AddUrlSegment("IDs", IDs);
                    AssignInvoicesToUserRequest.AddUrlSegment("UserID", UserID);
                    AssignInvoicesToUserRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(AssignInvoicesToUserRequest);
                    // The cast is needed because the non-generic overload returns object; a null
                    // result throws at the property read and yields 0.
                    GetAssignInvoicesToUserResult result = (GetAssignInvoicesToUserResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetAssignInvoicesToUserResult)));
                    IsAssignInvoicesToUserBusy = false;
                    return result.AssignInvoicesToUserResult;
                }
                catch (WebException webException)
                {
                    if (webException.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webException?.ToString(), webException.Message);
                    }
                    else if (webException.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webException?.ToString(), webException.Message);
                    }
                    else if (webException.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webException?.ToString(), webException.Message);
                    }
                    IsAssignInvoicesToUserBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    // Here the flag is cleared before SetError is called, the reverse of the save
                    // methods, so it is already free even if logging throws.
                    Console.WriteLine(ex?.ToString());
                    IsAssignInvoicesToUserBusy = false;
                    SetError.NewError("AssignInvoicesToUser", ex?.ToString(), ex.Message);
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        #endregion
        #region [CheckForInactivePallet]

        /// <summary>
        /// Posts a pallet ID to CheckForInactivePallet and returns the server's string, or null on
        /// failure, on an unreadable reply, or while a previous check is pending. Failures are
        /// written to the console only, with no SetError entry.
        /// </summary>
        public async Task<string> CheckForInactivePallet(string ID)
        {
            if (IsPostCheckInactivePalletBusy == false)
            {

                IsPostCheckInactivePalletBusy = true;
                try
                {
                    PostCheckInactivePalletRequest = new RestRequest("CheckForInactivePallet", Method.POST) { Resource = "CheckForInactivePallet" };
                    PostCheckInactivePalletRequest.Timeout = 100000;
                    PostCheckInactivePalletRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The body is {"ID":"..."}; the key comes from the parameter name, so renaming
                    // the parameter changes the JSON the server receives.
                    PostCheckInactivePalletRequest.AddJsonBody(new { ID });

                    var response = await client.ExecuteTaskAsync(PostCheckInactivePalletRequest);
                    // A null or unparsable reply throws here or at the property read and ends in
                    // the general catch with null.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetCheckInactivePalletResult>(response.Content));
                    IsPostCheckInactivePalletBusy = false;
                    return result.CheckForInactivePalletResult;
                }
                catch (WebException webException)
                {
                    if (webException.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (webException.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (webException.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsPostCheckInactivePalletBusy = false;
                    // Null is returned for every WebException status, the same value as for other
                    // errors and for a busy call.
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    IsPostCheckInactivePalletBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        #endregion
        #region [InactivePallet]
        /// <summary>
        /// Posts an ID and user name to InactivePallet and returns the integer result. A value of 0
        /// covers failures, an unreadable reply and a call made while one is pending. Errors go to
        /// the console only.
        /// </summary>
        public async Task<int> InactivePallet(string ID, string UserName)
        {
            if (IsInactivePalletBusy == false)
            {

                IsInactivePalletBusy = true;
                try
                {
                    InactivePalletRequest = new RestRequest("InactivePallet", Method.POST) { Resource = "InactivePallet" };
                    InactivePalletRequest.Timeout = 100000;
                    InactivePalletRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Sends {"ID":...,"UserName":...}; as in CheckForInactivePallet, the keys
                    // follow the parameter names.
                    InactivePalletRequest.AddJsonBody(new { ID, UserName });

                    var response = await client.ExecuteTaskAsync(InactivePalletRequest);
                    // A null or unparsable reply ends in the general catch and yields 0.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetInactivePalletResult>(response.Content));
                    IsInactivePalletBusy = false;
                    return result.InactivePalletResult;
                }
                catch (WebException webException)
                {
                    if (webException.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (webException.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (webException.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsInactivePalletBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    IsInactivePalletBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        #endregion
        #region [GetRecursiveWDOC]
        /// <summary>
        /// Fetches the XML for a WDOC ID and returns it as a DataSet, or null on failure. It sets
        /// and clears IsGetRecursiveWDOCBusy but never checks it first, so every call sends a
        /// request regardless of the flag.
        /// </summary>
        public async Task<DataSet> GetRecursiveWDOC(string WDOCID)
        {
            IsGetRecursiveWDOCBusy = true;
            try
            {
                // The template is filled by AddUrlSegment, e.g. WDOCID "42" requests
                // GetRecursiveWDOC?WDOCID=42.
                GetRecursiveWDOCRequest = new RestRequest("GetRecursiveWDOC", Method.GET) { Resource = "GetRecursiveWDOC?WDOCID={WDOCID}" };
                GetRecursiveWDOCRequest.AddUrlSegment("WDOCID", WDOCID);
                GetRecursiveWDOCRequest.Timeout = 100000;
                var response = await client.ExecuteAsync(GetRecursiveWDOCRequest);
                GetGetRecursiveWDOCResult result = (GetGetRecursiveWDOCResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetGetRecursiveWDOCResult)));
                IsGetRecursiveWDOCBusy = false;
                // The reply property is XML text; a null property throws here and the general
                // catch returns null.
                var reader = new System.IO.StringReader(result.GetRecursiveWDOCResult.ToString());
                DataSet reqGetRecursiveWDOC = new DataSet();
                // ReadXml infers the tables from the XML unless it carries an inline schema, so
                // the layout follows the server's reply.
                reqGetRecursiveWDOC.ReadXml(reader);
                return reqGetRecursiveWDOC;
            }
            catch (WebException webException)
            {
                if (webException.Status == WebExceptionStatus.RequestCanceled)
                {
                    Console.WriteLine("Connection canceled (timeout)");
                    SetError.NewError("Connection canceled (timeout)", webException?.ToString(), webException.Message);
                }
                else if (webException.Status == WebExceptionStatus.ConnectFailure)
                {
                    Console.WriteLine("Can't connect to server");
                    SetError.NewError("Can't connect to server", webException?.ToString(), webException.Message);
                }
                else if (webException.Status == WebExceptionStatus.Timeout)
                {
                    Console.WriteLine("Timeout");
                    SetError.NewError("Timeout", webException?.ToString(), webException.Message);
                }
                // Any WebException status, matched above or not, clears the flag and returns null.
                IsGetRecursiveWDOCBusy = false; return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex?.ToString());
                SetError.NewError("GetRecursiveWDOC", ex?.ToString(), ex.Message);
                IsGetRecursiveWDOCBusy = false; return null;
            }
        }
        #endregion
        #region [GetRecursiveWDOD]
        /// <summary>
        /// Same as GetRecursiveWDOC but for a WDOD ID against GetRecursiveWDOD, with its own flag
        /// and request field. The flag is set and cleared but not checked, so calls are never
        /// refused.
        /// </summary>
        public async Task<DataSet> GetRecursiveWDOD(string WDODID)
        {
            IsGetRecursiveWDODBusy = true;
            try
            {
                // WDODID fills the {WDODID} placeholder, e.g. "9" requests
                // GetRecursiveWDOD?WDODID=9.
                GetRecursiveWDODRequest = new RestRequest("GetRecursiveWDOD", Method.GET) { Resource = "GetRecursiveWDOD?WDODID={WDODID}" };
                GetRecursiveWDODRequest.AddUrlSegment("WDODID", WDODID);
                GetRecursiveWDODRequest.Timeout = 100000;
                var response = await client.ExecuteAsync(GetRecursiveWDODRequest);
                GetGetRecursiveWDODResult result = (GetGetRecursiveWDODResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetGetRecursiveWDODResult)));
                IsGetRecursiveWDODBusy = false;
                // A null result property throws here and ends in the general catch with null.
                var reader = new System.IO.StringReader(result.GetRecursiveWDODResult.ToString());
                DataSet reqGetRecursiveWDOD = new DataSet();
                reqGetRecursiveWDOD.ReadXml(reader);
                return reqGetRecursiveWDOD;
            }
            catch (WebException webException)
            {
                if (webException.Status == WebExceptionStatus.RequestCanceled)
                {
                    Console.WriteLine("Connection canceled (timeout)");
                    SetError.NewError("Connection canceled (timeout)", webException?.ToString(), webException.Message);
                }
                else if (webException.Status == WebExceptionStatus.ConnectFailure)
                {
                    Console.WriteLine("Can't connect to server");
                    SetError.NewError("Can't connect to server", webException?.ToString(), webException.Message);
                }
                else if (webException.Status == WebExceptionStatus.Timeout)
                {
                    Console.WriteLine("Timeout");
                    SetError.NewError("Timeout", webException?.ToString(), webException.Message);
                }
                // Any WebException status clears the flag and returns null.
                IsGetRecursiveWDODBusy = false; return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex?.ToString());
                SetError.NewError("GetRecursiveWDOD", ex?.ToString(), ex.Message);
                IsGetRecursiveWDODBusy = false; return null;
            }
        }
        #endregion
        #region [GetPickedRecursiveWDOC]
        /// <summary>
        /// Same pattern as GetRecursiveWDOC against GetPickedRecursiveWDOC, taking a WDOC ID and
        /// returning the reply's XML as a DataSet, or null on failure. Its flag is not checked
        /// before the request.
        /// </summary>
        public async Task<DataSet> GetPickedRecursiveWDOC(string WDOCID)
        {
            IsGetPickedRecursiveWDOCBusy = true;
            try
            {
                GetPickedRecursiveWDOCRequest = new RestRequest("GetPickedRecursiveWDOC", Method.GET) { Resource = "GetPickedRecursiveWDOC?WDOCID={WDOCID}" };
                GetPickedRecursiveWDOCRequest.AddUrlSegment("WDOCID", WDOCID);
                GetPickedRecursiveWDOCRequest.Timeout = 100000;
                var response = await client.ExecuteAsync(GetPickedRecursiveWDOCRequest);
                GetGetPickedRecursiveWDOCResult result = (GetGetPickedRecursiveWDOCResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetGetPickedRecursiveWDOCResult)));
                IsGetPickedRecursiveWDOCBusy = false;
                // The XML string from the reply is read into a new DataSet; a null property throws
                // here and the method returns null.
                var reader = new System.IO.StringReader(result.GetPickedRecursiveWDOCResult.ToString());
                DataSet reqGetPickedRecursiveWDOC = new DataSet();
                reqGetPickedRecursiveWDOC.ReadXml(reader);
                return reqGetPickedRecursiveWDOC;
            }
            catch (WebException webException)
            {
                if (webException.Status == WebExceptionStatus.RequestCanceled)
                {
                    Console.WriteLine("Connection canceled (timeout)");
                    SetError.NewError("Connection canceled (timeout)", webException?.ToString(), webException.Message);
                }
                else if (webException.Status == WebExceptionStatus.ConnectFailure)
                {
                    Console.WriteLine("Can't connect to server");
                    SetError.NewError("Can't connect to server", webException?.ToString(), webException.Message);
                }
                else if (webException.Status == WebExceptionStatus.Timeout)
                {
                    Console.WriteLine("Timeout");
                    SetError.NewError("Timeout", webException?.ToString(), webException.Message);
                }
                // Every WebException status ends here with the flag cleared and null returned.
                IsGetPickedRecursiveWDOCBusy = false; return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex?.ToString());
                SetError.NewError("GetPickedRecursiveWDOC", ex?.ToString(), ex.Message);
                IsGetPickedRecursiveWDOCBusy = false; return null;
            }
        }
        #endregion
    }
}
