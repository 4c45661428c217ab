/*
 * Wrappers that call server endpoints through the class's shared client. Each public method builds
 * a request, either a GET whose values are substituted into a query template or a POST with a JSON
 * body. It awaits the call, parses the JSON reply on a separate task and unwraps one result
 * member. Each method owns a busy flag that is set before the request and cleared on the success
 * path and in both catch blocks, so a second call while one is in flight gets a sentinel at once
 * and sends nothing. Failures are caught, not thrown; most methods pass them to SetError.NewError
 * and the console and return null, 0 or a "0#"-prefixed message. Data sets travel as JSON text
 * inside the body or come back as XML loaded into a DataSet, and report layouts travel as base64.
 */
using AlnoRexUser.Entities;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows;

namespace AlnoRexUser.Functions
{
    public partial class RestRequests
    {

        #region Mobile Sand
        /// <summary>
        /// Deserialization shape for a reply whose JSON object carries one MobileLoginResult member
        /// holding a User; being private and nested, only code inside RestRequests can use it.
        /// </summary>
        private class LoginResult
        {
            public User MobileLoginResult { get; set; }
        }

        /// <summary>
        /// Same single-member wrapper shape, but the member is typed object, so Newtonsoft keeps
        /// whatever JSON value arrives as an untyped token or primitive for the caller to convert.
        /// </summary>
        private class ComInvoicesResult
        {
            public object GetComInvoicesResult { get; set; }
        }

        private partial class ItemInvoicesResult
        {
            /// <summary>
            /// Typed object like the invoice wrapper above, so the reply value stays in whatever
            /// form Newtonsoft produces for an untyped member.
            /// </summary>
            public object GetItemInvoicesResult { get; set; }
        }


        /// <summary>
        /// Sends a set id, item id, quantity and mode as a JSON POST and returns the server's
        /// InsertSetItemResult string. Null comes back when a previous call is still running and
        /// when any exception occurs, so null alone does not say which. Failures go only to the
        /// console, not to SetError.NewError.
        /// </summary>
        public async Task<string> PostAddSetItem(string setID, string itemID, string Quantity, int mode)
        {
            // While the flag is set, a concurrent call returns null at once without building a
            // request, so the shared request field is not replaced while a call is in flight.
            if (!IsPostAddSetItemBusy)
            {
                // Set before the first await, so once the method yields at the network call, later
                // callers see it busy until a clearing point below runs.
                IsPostAddSetItemBusy = true;

                try
                {

                    PostAddSetItemRequest = new RestRequest("PostMobInsertSetItem", RestSharp.Method.POST);
                    PostAddSetItemRequest.Resource = "PostMobInsertSetItem";
                    // RestSharp timeouts are in milliseconds: 100000 gives the server up to 100
                    // seconds, the same limit that every method in this class sets.
                    PostAddSetItemRequest.Timeout = 100000;
                    PostAddSetItemRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Quantity travels as a string and mode as an integer, so the body looks like
                    // {"setID":"S1","itemID":"I7","Quantity":"2","mode":1}; the server has to
                    // accept Quantity in string form.
                    PostAddSetItemRequest.AddJsonBody(new
                    {
                        setID = setID,
                        itemID = itemID,
                        Quantity = Quantity,
                        mode = mode
                    });



                    // The HTTP status is not checked; whatever content comes back is handed to the
                    // parser next.
                    IRestResponse response = await client.ExecuteTaskAsync(PostAddSetItemRequest);

                    // Parsing runs as a separate task started with Task.Factory.StartNew and
                    // awaited, not inline. An empty body deserializes to null, so the member read
                    // below throws and the general catch returns null.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostAddSetItemResult>(response.Content));

                    // Cleared before the result is read, so if that read throws, the catch clears
                    // it again and the flag still ends false.
                    IsPostAddSetItemBusy = false;

                    return result.InsertSetItemResult;

                }
                catch (WebException ex)
                {
                    // Only these three WebException statuses print a message; any other status is
                    // silent, but the flag is still cleared and null returned.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsPostAddSetItemBusy = false;

                    return null;

                }
                catch (Exception ex)
                {
                    // Any other failure, including bad JSON or a null parse result, is written in
                    // full to the console only.
                    Console.WriteLine(ex.ToString());

                    IsPostAddSetItemBusy = false;

                    return null;
                }
            }
            else
            {
                // The busy sentinel is the same null that failures return.
                return null;
            }
        }


        /// <summary>
        /// Asks the server, by GET, for the string array it puts in GetServiceFilesResult for the
        /// given path. Returns null when busy or on failure, and failures are also passed to
        /// SetError.NewError.
        /// </summary>
        public async Task<string[]> GetServiceFiles(string path)
        {
            if (!IsGetServiceFilesBusy)
            {
                IsGetServiceFilesBusy = true;

                try
                {

                    GetServiceFilesRequest = new RestRequest("GetServiceFiles", RestSharp.Method.GET);
                    // The {path} token in this template is filled by the AddUrlSegment call below,
                    // so path "reports" gives the resource GetServiceFiles?path=reports.
                    GetServiceFilesRequest.Resource = "GetServiceFiles?path={path}";
                    GetServiceFilesRequest.AddUrlSegment("path", path);
                    GetServiceFilesRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(GetServiceFilesRequest);

                    // The non-generic DeserializeObject with a Type returns object, hence the
                    // cast; a null parse result passes the cast and then fails on the member read
                    // below, landing in the general catch.
                    var result = (GetServiceFilesRequestResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetServiceFilesRequestResult)));

                    IsGetServiceFilesBusy = false;

                    // Returned as parsed: an empty JSON array gives an empty array, while a
                    // missing or null member gives null, the same value used for busy and failure.
                    return result.GetServiceFilesResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");

                        // SetError.NewError gets a short label, the full exception text and the
                        // bare message.
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                    }


                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                    }

                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");

                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                    }

                    // Runs for every WebException status, including those not matched above, which
                    // are neither printed nor reported.
                    IsGetServiceFilesBusy = false;

                    return null;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());

                    IsGetServiceFilesBusy = false;
                    // The label is the method name, so the reported entry shows which call failed.
                    SetError.NewError("GetServiceFiles", ex?.ToString() ?? "", ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Posts a whole DataSet and returns the server's integer result. It returns 0 when busy or
        /// on failure, so a genuine server reply of 0 looks the same to the caller as those cases.
        /// </summary>
        public async Task<int> SaveXPrintCollectionsFormVariables(DataSet dataSet)
        {
            if (!IsSaveXPrintCollectionsFormVariablesBusy)
            {
                IsSaveXPrintCollectionsFormVariablesBusy = true;

                try
                {
                    // Newtonsoft writes a DataSet as an object keyed by table name, each holding
                    // an array of row objects; a table "Vars" with one row Name="A", Value=1
                    // becomes {"Vars":[{"Name":"A","Value":1}]}, plus indentation whitespace.
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);

                    SaveXPrintCollectionsFormVariablesRequest = new RestRequest("SaveXPrintCollectionsFormVariables", RestSharp.Method.POST);
                    SaveXPrintCollectionsFormVariablesRequest.Resource = "SaveXPrintCollectionsFormVariables";
                    SaveXPrintCollectionsFormVariablesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The JSON text goes in as a string value, so the body is JSON holding escaped
                    // JSON, and the server has to parse the data field a second time to rebuild
                    // the tables.
                    SaveXPrintCollectionsFormVariablesRequest.AddJsonBody(new
                    {
                        data = data
                    });
                    SaveXPrintCollectionsFormVariablesRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(SaveXPrintCollectionsFormVariablesRequest);

                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveXPrintCollectionsFormVariablesRequestResult>(response.Content));

                    IsSaveXPrintCollectionsFormVariablesBusy = false;

                    // An empty reply gives a null result, so this read throws and the general
                    // catch returns 0.
                    return result.SaveXPrintCollectionsFormVariablesResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                    }

                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");

                        SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                    }

                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");

                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                    }

                    IsSaveXPrintCollectionsFormVariablesBusy = false;

                    // 0 is the failure value for every WebException status.
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());

                    // Reported under this label, which is not the bare method name; match on this
                    // exact text when tracing the error.
                    SetError.NewError("SaveXPrintCollectionsFormVariablesSync", ex?.ToString() ?? "", ex.Message);

                    IsSaveXPrintCollectionsFormVariablesBusy = false;

                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }
        #endregion



        #region RESTSAND API

        /// <summary>
        /// Sends three values as query parameters by GET and returns the server's integer result,
        /// with 0 returned when busy or on failure.
        /// </summary>
        public async Task<int> EnableOrDisableItemCustomer(string STOID,
                                                          string CUSID,
                                                          int ACTIVE)
        {
            if (!IsEnableOrDisableItemCustomerBusy)
            {
                IsEnableOrDisableItemCustomerBusy = true;

                try
                {


                    EnableOrDisableItemCustomerRequest = new RestRequest("EnableOrDisableItemCustomer", RestSharp.Method.GET);
                    // Each {name} token is filled by the AddUrlSegment call with the same name
                    // below, so a renamed token needs a matching renamed segment.
                    EnableOrDisableItemCustomerRequest.Resource = "EnableOrDisableItemCustomer?STOID={STOID}&CUSID={CUSID}&ACTIVE={ACTIVE}";
                    EnableOrDisableItemCustomerRequest.AddUrlSegment("STOID", STOID);
                    EnableOrDisableItemCustomerRequest.AddUrlSegment("CUSID", CUSID);
                    // ACTIVE is an int and is turned into text for the URL, so passing 1 gives
                    // ACTIVE=1 in the query.
                    EnableOrDisableItemCustomerRequest.AddUrlSegment("ACTIVE", ACTIVE);
                    EnableOrDisableItemCustomerRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(EnableOrDisableItemCustomerRequest);

                    var result = (GetEnableOrDisableItemCustomerResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetEnableOrDisableItemCustomerResult)));

                    IsEnableOrDisableItemCustomerBusy = false;

                    return result.EnableOrDisableItemCustomerResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");

                        SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                    }

                    IsEnableOrDisableItemCustomerBusy = false;

                    // 0 is also what a busy call and any other exception return.
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());

                    SetError.NewError("EnableOrDisableItemCustomer", ex?.ToString() ?? "", ex.Message);

                    IsEnableOrDisableItemCustomerBusy = false;

                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Posts one Types string in a JSON body and returns the server's integer result. It
        /// returns 0 when busy or on failure, and failures go only to the console.
        /// </summary>
        public async Task<int> ClearMbSyncErrorTypes(string Types)
        {
            if (!IsClearMbSyncErrorTypesBusy)
            {
                IsClearMbSyncErrorTypesBusy = true;

                try
                {

                    ClearMbSyncErrorTypesRequest = new RestRequest("ClearMbSyncErrorTypes", RestSharp.Method.POST);
                    ClearMbSyncErrorTypesRequest.Resource = "ClearMbSyncErrorTypes";
                    ClearMbSyncErrorTypesRequest.Timeout = 100000;
                    ClearMbSyncErrorTypesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Types is sent as a single string value; any structure inside it is left to
                    // the caller and the server.
                    ClearMbSyncErrorTypesRequest.AddJsonBody(new
                    {
                        Types = Types
                    });



                    IRestResponse response = await client.ExecuteTaskAsync(ClearMbSyncErrorTypesRequest);

                    // An empty body yields a null result, so the member read below throws and the
                    // general catch returns 0.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetClearMbSyncErrorTypesResult>(response.Content));

                    IsClearMbSyncErrorTypesBusy = false;

                    return result.ClearMbSyncErrorTypesResult;

                }
                catch (WebException ex)
                {
                    // Statuses other than these three are not printed, but the flag is still
                    // cleared.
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
                return 0;
            }
        }


        /// <summary>
        /// Sends a document id by GET and returns the server's reply string unchanged. Failures
        /// come back as "0#" followed by the exception message, and a call made while busy gets
        /// "0#Busy".
        /// </summary>
        public async Task<string> SendDocToAADE(string DOCID)
        {
            if (!IsSendDocToAADEBusy)
            {
                IsSendDocToAADEBusy = true;

                try
                {


                    SendDocToAADERequest = new RestRequest("SendDocToAADE", RestSharp.Method.GET);
                    SendDocToAADERequest.Resource = "SendDocToAADE?DOCID={DOCID}";
                    // The id is substituted into the {DOCID} token of the template above.
                    SendDocToAADERequest.AddUrlSegment("DOCID", DOCID);
                    SendDocToAADERequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(SendDocToAADERequest);

                    var result = (GetSendDocToAADEResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSendDocToAADEResult)));

                    IsSendDocToAADEBusy = false;

                    // Passed through as received, so whatever success format the server uses
                    // reaches the caller directly.
                    return result.SendDocToAADEResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");

                        SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                    }

                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");

                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                    }

                    IsSendDocToAADEBusy = false;

                    // A WebException with message "The operation has timed out" becomes "0#The
                    // operation has timed out"; the text after "0#" is the reason.
                    return "0#" + ex.Message;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());

                    SetError.NewError("SendDocToAADE", ex?.ToString() ?? "", ex.Message);

                    IsSendDocToAADEBusy = false;

                    // Same format for any other exception, including the NullReferenceException
                    // raised when the reply was empty.
                    return "0#" + ex.Message;
                }
            }
            else
            {
                // Busy uses the same "0#" prefix, with "Busy" in place of an exception message.
                return "0#Busy";
            }
        }

        /// <summary>
        /// Posts a QuickPlan object and returns the server's reply string, using the same
        /// "0#"-prefixed messages as SendDocToAADE for busy and failure.
        /// </summary>
        public async Task<string> SaveQuickPlan(QuickPlan quickplan)
        {
            if (!IsSaveQuickPlanBusy)
            {
                IsSaveQuickPlanBusy = true;

                try
                {

                    SaveQuickPlanRequest = new RestRequest("SaveQuickPlan", RestSharp.Method.POST);
                    SaveQuickPlanRequest.Resource = "SaveQuickPlan";
                    SaveQuickPlanRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The QuickPlan is nested as an object, so the request serializer writes its
                    // members as a JSON object under quickplan, not as a pre-serialized string
                    // like the DataSet methods.
                    SaveQuickPlanRequest.AddJsonBody(new
                    {
                        quickplan = quickplan
                    });
                    SaveQuickPlanRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(SaveQuickPlanRequest);

                    var result = (GetSaveQuickPlanResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSaveQuickPlanResult)));

                    IsSaveQuickPlanBusy = false;

                    // A null parse result makes this read throw, and the general catch then
                    // returns "0#" and the message.
                    return result.SaveQuickPlanResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                    }

                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                    }

                    IsSaveQuickPlanBusy = false;

                    // The caller gets the exception message after "0#", whatever the status was.
                    return "0#" + ex.Message;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    SetError.NewError("SaveQuickPlan", ex?.ToString() ?? "", ex.Message);
                    IsSaveQuickPlanBusy = false;

                    return "0#" + ex.Message;
                }
            }
            else
            {
                return "0#Busy";
            }
        }

        /// <summary>
        /// Fetches documents by GET using four filter values and returns them as a DataSet built
        /// from XML carried in GetQuickDocsResult. Returns null when busy or on failure.
        /// </summary>
        public async Task<DataSet> GetQuickDocs(string datefrom,
                                                string dateto,
                                                string BRWID,
                                                string USERNAME)
        {
            if (!IsQuickDocBusy)
            {
                IsQuickDocBusy = true;

                try
                {

                    QuickDocRequest = new RestRequest("GetQuickDocs", RestSharp.Method.GET);
                    // Dates pass through as the caller's strings with no formatting here, so the
                    // caller must supply the form the server expects.
                    QuickDocRequest.Resource = "GetQuickDocs?datefrom={datefrom}&dateto={dateto}&BRWID={BRWID}&USERNAME={USERNAME}";
                    QuickDocRequest.AddUrlSegment("datefrom", datefrom);
                    QuickDocRequest.AddUrlSegment("dateto", dateto);
                    QuickDocRequest.AddUrlSegment("BRWID", BRWID);
                    QuickDocRequest.AddUrlSegment("USERNAME", USERNAME);
                    QuickDocRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(QuickDocRequest);

                    var result = (QuickDocsResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(QuickDocsResult)));

                    // Cleared before the XML is parsed; if ReadXml throws, the general catch
                    // clears the flag again and returns null.
                    IsQuickDocBusy = false;

                    // The member is turned into text with ToString and read as XML; a null member
                    // throws here and ends in the general catch.
                    StringReader reader = new StringReader(result.GetQuickDocsResult.ToString());
                    DataSet dsQuickDocs = new DataSet();
                    // With no schema in the XML, ReadXml infers tables from repeated elements, so
                    // many <Doc> rows under one root become rows of a table named Doc with string
                    // columns.
                    dsQuickDocs.ReadXml(reader);

                    return dsQuickDocs;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");

                        SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                    }

                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");

                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                    }

                    IsQuickDocBusy = false;

                    // A null return means busy or failure; an empty but valid XML reply gives an
                    // empty DataSet instead.
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());

                    SetError.NewError("GetQuickDocs", ex?.ToString() ?? "", ex.Message);

                    IsQuickDocBusy = false;

                    return null;
                }
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Searches by GET with seven filter values and returns the results as a DataSet parsed
        /// from XML in SearchAppointmentsResult. Returns null when busy or on failure.
        /// </summary>
        public async Task<DataSet> SearchAppointments(string CODE,
                                                     string NAME,
                                                     string DATEFROM,
                                                     string DATETO,
                                                     string CUSID,
                                                     string BRWID,
                                                     string USERNAME)
        {
            if (!IsSearchAppointmentsBusy)
            {
                IsSearchAppointmentsBusy = true;

                try
                {


                    SearchAppointmentsRequest = new RestRequest("SearchAppointments", RestSharp.Method.GET);
                    // All seven tokens are filled by the calls below; an empty filter leaves its
                    // value blank, as in CODE=&NAME=.
                    SearchAppointmentsRequest.Resource = "SearchAppointments?CODE={CODE}&NAME={NAME}&DATEFROM={DATEFROM}&DATETO={DATETO}&CUSID={CUSID}&BRWID={BRWID}&USERNAME={USERNAME}";
                    SearchAppointmentsRequest.AddUrlSegment("CODE", CODE);
                    SearchAppointmentsRequest.AddUrlSegment("NAME", NAME);
                    SearchAppointmentsRequest.AddUrlSegment("DATEFROM", DATEFROM);
                    SearchAppointmentsRequest.AddUrlSegment("DATETO", DATETO);
                    SearchAppointmentsRequest.AddUrlSegment("CUSID", CUSID);
                    SearchAppointmentsRequest.AddUrlSegment("BRWID", BRWID);
                    SearchAppointmentsRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchAppointmentsRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(SearchAppointmentsRequest);

                    var result = (GetSearchAppointmentsResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchAppointmentsResult)));

                    IsSearchAppointmentsBusy = false;

                    // Same XML-to-DataSet path as GetQuickDocs: a null member throws here, and
                    // malformed XML throws in ReadXml; both end in the general catch.
                    StringReader reader = new StringReader(result.SearchAppointmentsResult.ToString());
                    DataSet dsAppointments = new DataSet();
                    dsAppointments.ReadXml(reader);

                    return dsAppointments;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                    }

                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                    }

                    IsSearchAppointmentsBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());

                    IsSearchAppointmentsBusy = false;
                    // The flag is cleared before the error is reported, so a throw from
                    // SetError.NewError would not leave the method marked busy.
                    SetError.NewError("SearchAppointments", ex?.ToString() ?? "", ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Sends a report layout to the server and returns a new XtraReport whose printing system
        /// holds the returned document. Returns null when busy or on failure; failures go to
        /// SetError.NewError with no console output.
        /// </summary>
        public async Task<DevExpress.XtraReports.UI.XtraReport> RenderReport(DevExpress.XtraReports.UI.XtraReport report)
        {
            if (!IsRenderReportBusy)
            {
                IsRenderReportBusy = true;

                try
                {

                    byte[] reportBytes;

                    using (MemoryStream ms = new MemoryStream())
                    {
                        // The layout is serialized as XML into memory, and the bytes are copied
                        // out before the stream is disposed.
                        report.SaveLayoutToXml(ms);
                        reportBytes = ms.ToArray();
                    }

                    // Base64 carries the bytes as a JSON string and grows them by a third: 3000
                    // bytes become 4000 characters.
                    string reportBase64 = Convert.ToBase64String(reportBytes);

                    RenderReportRequest = new RestRequest("RenderReport", RestSharp.Method.POST);
                    RenderReportRequest.Resource = "RenderReport";
                    RenderReportRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    RenderReportRequest.AddJsonBody(new
                    {
                        report = reportBase64
                    });
                    RenderReportRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(RenderReportRequest);

                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<RenderReportRequestResult>(response.Content));

                    // The reply member is expected to hold base64 text of a saved document.
                    string documentBase64 = result.RenderReportResult;

                    // Invalid base64 throws FormatException and a null member throws
                    // ArgumentNullException; both reach the general catch and give null.
                    byte[] documentBytes = Convert.FromBase64String(documentBase64);

                    // The document is loaded into a fresh report, so the report passed in is not
                    // modified by this method.
                    DevExpress.XtraReports.UI.XtraReport resultReport = new DevExpress.XtraReports.UI.XtraReport();
                    using (MemoryStream ms = new MemoryStream(documentBytes))
                    {
                        // LoadDocument reads the saved document from the stream, which the using
                        // block keeps open for the call.
                        resultReport.PrintingSystem.LoadDocument(ms);
                    }

                    // Cleared only after decoding and loading succeed; a failure in those steps is
                    // cleared by a catch instead.
                    IsRenderReportBusy = false;

                    return resultReport;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);

                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                    }

                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);

                    }

                    IsRenderReportBusy = false;

                    return null;
                }
                catch (Exception ex)
                {
                    SetError.NewError("RenderReport", ex?.ToString() ?? "", ex.Message);
                    IsRenderReportBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// Posts a DataSet of print parameters and returns the server's integer result, with 0
        /// returned when busy or on failure, the same contract as
        /// SaveXPrintCollectionsFormVariables.
        /// </summary>
        public async Task<int> SavePrintParameters(DataSet dataSet)
        {
            if (!IsSavePrintParametersBusy)
            {
                IsSavePrintParametersBusy = true;

                try
                {
                    // The same DataSet-to-JSON-text encoding as above, so the data field again
                    // holds JSON inside a JSON string.
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);

                    SavePrintParametersRequest = new RestRequest("SavePrintParameters", RestSharp.Method.POST);
                    SavePrintParametersRequest.Resource = "SavePrintParameters";
                    SavePrintParametersRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SavePrintParametersRequest.AddJsonBody(new
                    {
                        data = data
                    });
                    SavePrintParametersRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(SavePrintParametersRequest);

                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SavePrintParametersRequestResult>(response.Content));

                    IsSavePrintParametersBusy = false;

                    // An empty reply gives a null result; this read throws and the general catch
                    // returns 0.
                    return result.SavePrintParametersResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                    }

                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");

                        SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                    }

                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");

                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                    }

                    IsSavePrintParametersBusy = false;

                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());

                    SetError.NewError("SavePrintParameters", ex?.ToString() ?? "", ex.Message);

                    IsSavePrintParametersBusy = false;

                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Posts a DataSet of lines with an id string and returns the server's integer result. It
        /// returns 0 when busy or on failure, and failures go only to the console.
        /// </summary>
        public async Task<int> InsertInventoryToERP(DataSet Lines, string InvID)
        {
            if (!IsInsertInventoryToERPBusy)
            {
                IsInsertInventoryToERPBusy = true;

                try
                {

                    // Serialized like the other DataSet posts, so the lines field holds JSON text
                    // that the server has to decode again.
                    string lines = JsonConvert.SerializeObject(Lines, Formatting.Indented);



                    InsertInventoryToERPRequest = new RestRequest("InsertInventoryToERP", RestSharp.Method.POST);
                    InsertInventoryToERPRequest.Resource = "InsertInventoryToERP";
                    InsertInventoryToERPRequest.Timeout = 100000;
                    InsertInventoryToERPRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Both values sit side by side in the body, as
                    // {"lines":"{...}","InvID":"..."}.
                    InsertInventoryToERPRequest.AddJsonBody(new
                    {
                        lines = lines,
                        InvID = InvID
                    });



                    IRestResponse response = await client.ExecuteTaskAsync(InsertInventoryToERPRequest);

                    // An empty reply gives a null result, so the member read below throws and the
                    // general catch returns 0.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetInsertInventoryToERPResult>(response.Content));

                    IsInsertInventoryToERPBusy = false;

                    return result.InsertInventoryToERPResult;

                }
                catch (WebException ex)
                {
                    // Only these three statuses print a message, and nothing is sent to
                    // SetError.NewError.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsInsertInventoryToERPBusy = false;

                    return 0;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());

                    IsInsertInventoryToERPBusy = false;

                    return 0;
                }
            }
            else
            {
                // Busy returns the same 0 as failure, without sending a request.
                return 0;
            }
        }



    }
}
