/*
 * Sends summary-report, item-update, licence and MAC-address calls to a REST service through the
 * shared RestSharp client, and turns each JSON reply into a plain value or a DataSet. Each method
 * follows one path: it checks a busy flag and sets it, builds a new RestRequest with a 100-second
 * timeout, executes it, deserializes the reply body into a small wrapper type, and returns one
 * property of it (the report getters first read that property as XML into a DataSet). Apart from
 * GetSummaryReports, whose flag is local, each method's flag is set before the first await and
 * cleared on every path that passed the guard. As a result, a repeat call made while the first is
 * still awaiting gets a fixed fallback value instead of sending a second request. Exceptions
 * raised inside the try blocks do not propagate: they are written to the console, some are also
 * passed to SetError.NewError, and the method returns 0, null or a string starting with "0#".
 */
using System;
using RestSharp;
using System.Threading.Tasks;
using RestSharp.Authenticators;
using System.Data;
using System.IO;
using System.Net;
using AlnoRexUser.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace AlnoRexUser.Functions
{
    public partial class RestRequests
    {
        /// <summary>
        /// Posts one item's dimensions and its two SintelestisOrofou bounds, then returns
        /// UpdateItemDimensionsDetailsResult from the reply. It returns 0 when busy or on any
        /// failure, so 0 covers both a server reply of 0 and a local failure.
        /// </summary>
        public async Task<int> UpdateItemDimensionsDetails(string StoID, decimal Width, decimal Length, decimal Height, decimal Weight, decimal Volume, decimal MinSintelestisOrofou, decimal MaxSintelestisOrofou, string NatureID)
        {
            // The flag is checked and set with no await between them. A reentrant call made while
            // this one awaits the server therefore finds it set and goes straight to the else
            // branch.
            if (IsUpdateItemDimensionsDetailsBusy == false)
            {
                IsUpdateItemDimensionsDetailsBusy = true;

                try
                {

                    // A new request object is built on each call and replaces the one held in the
                    // field. The constructor's resource and the Resource assignment below name the
                    // same endpoint.
                    UpdateItemDimensionsDetailsRequest = new RestRequest("PostUpdateItemDimensionsDetails", Method.POST);

                    UpdateItemDimensionsDetailsRequest.Resource = "PostUpdateItemDimensionsDetails";
                    // RestSharp reads Timeout in milliseconds, so 100000 lets the call run for up
                    // to 100 seconds.
                    UpdateItemDimensionsDetailsRequest.Timeout = 100000;
                    UpdateItemDimensionsDetailsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // An anonymous object takes its property names from the variables, so the JSON
                    // keys are exactly these parameter names. Renaming a parameter renames the key
                    // the server receives.
                    UpdateItemDimensionsDetailsRequest.AddJsonBody(new { StoID, Width, Length, Height, Weight, Volume, MinSintelestisOrofou, MaxSintelestisOrofou, NatureID });

                    // The returned response carries the raw reply text in Content, which is the
                    // only part used below.
                    var res = await client.ExecuteTaskAsync(UpdateItemDimensionsDetailsRequest);
                    var response = res;

                    // Parsing is queued as its own task and awaited. If Content is not valid JSON,
                    // or parses to no object so the property read below fails, control ends in the
                    // general catch and 0 is returned.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostUpdateItemDimensionsDetailsResult>(response.Content));

                    // The flag is cleared before the property read. If that read throws, the catch
                    // clears it again, so the flag is not left set.
                    IsUpdateItemDimensionsDetailsBusy = false;
                    return result.UpdateItemDimensionsDetailsResult;

                }

                catch (WebException ex)
                {
                    // Only three WebException statuses print a message. Any other status prints
                    // nothing but still clears the flag and returns 0.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsUpdateItemDimensionsDetailsBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    // Parse errors and all other exceptions are printed in full. This method does
                    // not call SetError.NewError.
                    Console.WriteLine(ex);
                    IsUpdateItemDimensionsDetailsBusy = false;
                    return 0;

                }
            }
            else
            {
                // Busy path: no request is sent, and 0 is returned, the same value as a failure.
                return 0;
            }
        }

        /// <summary>
        /// Fetches the summary reports for a date, a BRWID and a user name, and returns them as a
        /// DataSet built from the XML text in the reply, or null on failure.
        /// </summary>
        public async Task<DataSet> GetSummaryReports(string DateFrom, string BRWID, string USERNAME)
        {
            // Because the flag is declared locally, it starts false on every call. The guard below
            // always passes, so overlapping calls each send their own request.
            bool IsSummaryReportsBusy = false;
            RestRequest SummaryReportsRequest;

            if (IsSummaryReportsBusy == false)
            {
                IsSummaryReportsBusy = true;

                try
                {
                    // The initializer's Resource replaces the constructor's plain path with a
                    // template. Its {DateFrom}, {BRWID} and {USERNAME} tokens are filled by the
                    // AddUrlSegment calls below, which turns the request into a GET with a query
                    // string.
                    SummaryReportsRequest = new RestRequest("GetSummaryReports", Method.GET)
                    {

                        Resource = "GetSummaryReports?DateFrom={DateFrom}&BRWID={BRWID}&USERNAME={USERNAME}"

                    };

                    // Each call fills one token. For example, DateFrom "D1", BRWID "7" and
                    // USERNAME "u" give GetSummaryReports?DateFrom=D1&BRWID=7&USERNAME=u.
                    SummaryReportsRequest.AddUrlSegment("DateFrom", DateFrom);
                    SummaryReportsRequest.AddUrlSegment("BRWID", BRWID);
                    SummaryReportsRequest.AddUrlSegment("USERNAME", USERNAME);
                    SummaryReportsRequest.Timeout = 100000;

                    var res = await client.ExecuteAsync(SummaryReportsRequest);
                    var response = res;

                    // The non-generic DeserializeObject overload returns object, so the awaited
                    // value is cast to SummaryReportResult. A reply that parses to null passes the
                    // cast, then fails at the ToString call below, and the method returns null.
                    var result = (SummaryReportResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(SummaryReportResult)));

                    // The flag is cleared before the XML is read, so an XML error cannot leave it
                    // set.
                    IsSummaryReportsBusy = false;

                    // The ToString text of GetSummaryReportsResult is read as XML, and ReadXml
                    // infers tables and columns from it. The DataSet's shape therefore follows
                    // whatever XML the server sends, and text that is not well-formed XML throws,
                    // making the method return null.
                    StringReader reader = new StringReader(result.GetSummaryReportsResult.ToString());
                    DataSet dsSummaryReports = new DataSet();
                    dsSummaryReports.ReadXml(reader);
                    return dsSummaryReports;

                }
                catch (WebException ex)
                {
                    // Each of the three known statuses is printed and recorded through
                    // SetError.NewError with a short label, the full exception text and its
                    // message. Other WebException statuses are not recorded.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)" , ex.ToString() , ex.Message);
                    }
                        
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server" , ex.ToString() , ex.Message);
                    }
                        
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout" , ex.ToString() , ex.Message);
                    }

                    IsSummaryReportsBusy = false;
                    // Null is the failure signal, so callers must check for it before using the
                    // DataSet.
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    // Parse errors, XML errors and everything else are recorded with the method
                    // name as the label.
                    SetError.NewError("GetSummaryReports", ex.ToString(), ex.Message);
                    IsSummaryReportsBusy = false;
                    return null;

                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Fetches the lines of one summary report by XSRID and returns them as a DataSet read from
        /// XML, or null when busy or on failure. Unlike GetSummaryReports, its busy flag is not
        /// local, so a second call made while one is awaiting returns null at once.
        /// </summary>
        public async Task<DataSet> GetSummaryReportLines(string XSRID)
        {
            if (IsSummaryReportLinesBusy == false)
            {
                IsSummaryReportLinesBusy = true;
                
                try
                {

                    // The initializer's Resource puts XSRID into the query string as a token,
                    // which is filled just below.
                    SummaryReportLinesRequest = new RestRequest("GetSummaryReportLines", Method.GET)
                    {
                        Resource = "GetSummaryReportLines?XSRID={XSRID}"
                    };

                    SummaryReportLinesRequest.AddUrlSegment("XSRID", XSRID);
                    SummaryReportLinesRequest.Timeout = 100000;

                    var res = await client.ExecuteAsync(SummaryReportLinesRequest);
                    var response = res;

                    // The object result is cast as in GetSummaryReports. A reply that parses to
                    // null fails at ToString below and leads to a null return.
                    var result = (SummaryReportLinesResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(SummaryReportLinesResult)));

                    // Cleared before ReadXml, so an XML error still leaves the flag false.
                    IsSummaryReportLinesBusy = false;

                    // ReadXml infers the tables from this text, so the columns a caller finds
                    // depend on the server's XML.
                    StringReader reader = new StringReader(result.GetSummaryReportLinesResult.ToString());
                    DataSet dsSummaryReportLines = new DataSet();
                    dsSummaryReportLines.ReadXml(reader);
                    return dsSummaryReportLines;

                }
                catch (WebException ex)
                {
                    // Known statuses are both printed and recorded through SetError.NewError. Any
                    // other status is only followed by the flag reset and the null return.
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

                    IsSummaryReportLinesBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsSummaryReportLinesBusy = false;
                    // Recorded with the label GetSummaryReportLines after the flag is cleared. The
                    // order has no effect on the null result.
                    SetError.NewError("GetSummaryReportLines", ex.ToString(), ex.Message);
                    return null;

                }
            }
            else
            {
                // Busy: null is returned without sending anything, the same as a failure.
                return null;
            }
        }

        /// <summary>
        /// Posts a SummaryReport together with its Lines and returns InsertSummaryReportResult, or
        /// 0 when busy or on failure.
        /// </summary>
        public async Task<int> PostSummaryReport(SummaryReport summaryreport)
        {
            if (IsPostSummaryReportBusy == false)
            {
                IsPostSummaryReportBusy = true;

                try
                {

                    PostSummaryReportRequest = new RestRequest("PostInsertSummaryReport", Method.POST);

                    PostSummaryReportRequest.Resource = "PostInsertSummaryReport";
                    PostSummaryReportRequest.Timeout = 100000;
                    PostSummaryReportRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The anonymous object copies each listed member under its own name, so the
                    // JSON keys run from ID to Lines. A SummaryReport member that is not listed
                    // here is not sent, and Lines is serialized as a nested value.
                    PostSummaryReportRequest.AddJsonBody(new { summaryreport.ID, summaryreport.MobID, summaryreport.WarehouseID, summaryreport.Type, summaryreport.CDate, summaryreport.SummaryDate, summaryreport.BDate, summaryreport.SerID, summaryreport.SerNumber, summaryreport.Notes, summaryreport.TotalValue,
                        summaryreport.Description,summaryreport.Status,
                        summaryreport.String0, summaryreport.String1, summaryreport.String2,
                        summaryreport.Number0, summaryreport.Number1, summaryreport.Number2, summaryreport.Date0, summaryreport.Date1, summaryreport.Date2,
                        summaryreport.bool0, summaryreport.bool1, summaryreport.bool2,
                        summaryreport.BOCODE, summaryreport.CreatedUsername, summaryreport.UpdatedUsername,summaryreport.hasBeenOpened,
                    summaryreport.Lines});

                    var res = await client.ExecuteTaskAsync(PostSummaryReportRequest);
                    var response = res;

                    // If the reply parses but lacks InsertSummaryReportResult, the deserializer
                    // leaves that int at its default of 0, the same as the failure value.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostSummaryReportResult>(response.Content));

                    IsPostSummaryReportBusy = false;
                    return result.InsertSummaryReportResult;

                }

                catch (WebException ex)
                {
                    // WebExceptions are only printed here. Nothing is passed to SetError.NewError.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsPostSummaryReportBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsPostSummaryReportBusy = false;
                    return 0;

                }
            }
            else
            {
                // Busy: returns 0 without posting, so a second save made during a pending one is
                // dropped.
                return 0;
            }
        }

        /// <summary>
        /// Asks the server whether report ID may be deleted, and returns the server's string
        /// unchanged. Local outcomes use a "0#" prefix followed by a reason: a busy call returns
        /// "0#Busy", and an exception whose Message is "M" returns "0#M".
        /// </summary>
        public async Task<string> CheckForDeleteSummaryReport(string ID)
        {
            if (IsPostCheckDeleteSummaryReportBusy == false)
            {
                IsPostCheckDeleteSummaryReportBusy = true;

                try
                {

                    PostCheckDeleteSummaryReportRequest = new RestRequest("CheckForDeleteSummaryReport", Method.POST);

                    PostCheckDeleteSummaryReportRequest.Resource = "CheckForDeleteSummaryReport";
                    PostCheckDeleteSummaryReportRequest.Timeout = 100000;
                    PostCheckDeleteSummaryReportRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The body is a single-key object whose key, ID, comes from the parameter
                    // name.
                    PostCheckDeleteSummaryReportRequest.AddJsonBody(new { ID });

                    var res = await client.ExecuteTaskAsync(PostCheckDeleteSummaryReportRequest);
                    var response = res;

                    // The reply must parse into GetCheckDeletePostSummaryReportResult. A missing
                    // CheckForDeleteSummaryReportResult property gives null, which is returned as
                    // is.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetCheckDeletePostSummaryReportResult>(response.Content));

                    IsPostCheckDeleteSummaryReportBusy = false;
                    return result.CheckForDeleteSummaryReportResult;

                }

                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsPostCheckDeleteSummaryReportBusy = false;
                    // The exception message is kept after the "0#" prefix, whereas the
                    // int-returning methods discard it.
                    return "0#" + ex.Message;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsPostCheckDeleteSummaryReportBusy = false;
                    return "0#" + ex.Message;

                }
            }
            else
            {
                return "0#Busy";
            }
        }

        /// <summary>
        /// Posts ID and UserName to DeleteSummaryReport and returns DeleteSummaryReportResult, or 0
        /// when busy or on failure. It does not call CheckForDeleteSummaryReport itself, so any
        /// pre-check is up to the caller.
        /// </summary>
        public async Task<int> DeleteSummaryReport(string ID, string UserName)
        {
            if (IsDeleteSummaryReportBusy == false)
            {
                IsDeleteSummaryReportBusy = true;

                try
                {

                    DeleteSummaryReportRequest = new RestRequest("DeleteSummaryReport", Method.POST);

                    DeleteSummaryReportRequest.Resource = "DeleteSummaryReport";
                    DeleteSummaryReportRequest.Timeout = 100000;
                    DeleteSummaryReportRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The JSON keys are ID and UserName, taken from the parameter names.
                    DeleteSummaryReportRequest.AddJsonBody(new { ID , UserName });

                    var res = await client.ExecuteTaskAsync(DeleteSummaryReportRequest);
                    var response = res;

                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetDeleteSummaryReportResult>(response.Content));

                    IsDeleteSummaryReportBusy = false;
                    return result.DeleteSummaryReportResult;

                }

                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    // Only printing happens for WebExceptions here. The caller sees just 0.
                    IsDeleteSummaryReportBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsDeleteSummaryReportBusy = false;
                    return 0;

                }
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Removes one summary-report line by XSRDID through a GET request, and returns
        /// RemoveItemFromSummaryReportResult, or 0 when busy or on failure.
        /// </summary>
        public async Task<int> RemoveItemFromSummaryReport(string XSRDID)

        {
            if (IsRemoveItemFromSummaryReportBusy == false)
            {
                IsRemoveItemFromSummaryReportBusy = true;


                try
                {
                    RemoveItemFromSummaryReportRequest = new RestRequest("RemoveItemFromSummaryReport", Method.GET)
                    {
                        Resource = "RemoveItemFromSummaryReport?XSRDID={XSRDID}"
                    };

                    // Fills the {XSRDID} token, giving RemoveItemFromSummaryReport?XSRDID=<value>.
                    RemoveItemFromSummaryReportRequest.AddUrlSegment("XSRDID", XSRDID);
                    RemoveItemFromSummaryReportRequest.Timeout = 100000;

                    var res = await client.ExecuteAsync(RemoveItemFromSummaryReportRequest);
                    var response = res;

                    // The object result is cast to the wrapper type. If the reply lacks
                    // RemoveItemFromSummaryReportResult, the int keeps its default 0. If the reply
                    // parses to null, the property read throws and the method returns 0.
                    var result = (GetRemoveItemFromSummaryReportResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetRemoveItemFromSummaryReportResult)));

                    IsRemoveItemFromSummaryReportBusy = false;
                    return result.RemoveItemFromSummaryReportResult;

                }

                catch (WebException ex)
                {
                    // Known statuses are printed and recorded through SetError.NewError. Other
                    // statuses only reset the flag.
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
                        

                    IsRemoveItemFromSummaryReportBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    // Recorded with the method name as the label before the flag is cleared.
                    SetError.NewError("RemoveItemFromSummaryReport", ex.ToString(), ex.Message);
                    IsRemoveItemFromSummaryReportBusy = false;
                    return 0;

                }
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Serializes a DataSet to JSON text, posts it to SaveXPrintFormVariables, and returns
        /// SaveXPrintFormVariablesResult, or 0 when busy or on failure.
        /// </summary>
        public async Task<int> SaveXPrintFormVariables(DataSet dataSet)
        {
            if (IsSaveXPrintFormVariablesBusy == false)
            {
                IsSaveXPrintFormVariablesBusy = true;
                
                try
                {

                    // Json.NET writes a DataSet as an object keyed by table name, each holding an
                    // array of row objects. For example, a table T with one row where A is 1
                    // becomes {"T":[{"A":1}]}, spread over several lines by Formatting.Indented.
                    var data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);

                    SaveXPrintFormVariablesRequest = new RestRequest("SaveXPrintFormVariables", Method.POST);

                    SaveXPrintFormVariablesRequest.Resource = "SaveXPrintFormVariables";

                    SaveXPrintFormVariablesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The JSON text becomes the string value of a data property, so the body is
                    // JSON containing escaped JSON, such as {"data":"{\r\n  \"T\": ..."}. The
                    // receiver gets the table data as a string, not as nested objects.
                    SaveXPrintFormVariablesRequest.AddJsonBody(new { data });

                    // Timeout is set after the body is added. Any point before execution has the
                    // same effect.
                    SaveXPrintFormVariablesRequest.Timeout = 100000;

                    var res = await client.ExecuteAsync(SaveXPrintFormVariablesRequest);
                    var response = res;

                    // Parsed on its own task. A reply without SaveXPrintFormVariablesResult yields
                    // 0, the same as a failure.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveXPrintFormVariablesRequestResult>(response.Content));

                    IsSaveXPrintFormVariablesBusy = false;
                    return result.SaveXPrintFormVariablesResult;
                }

                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)" , ex.ToString() , ex.Message);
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

                    IsSaveXPrintFormVariablesBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    // Recorded under the label SaveXPrintFormVariablesSync, which is the text that
                    // identifies this method in the error records.
                    SetError.NewError("SaveXPrintFormVariablesSync", ex.ToString(), ex.Message);
                    IsSaveXPrintFormVariablesBusy = false;
                    return 0;

                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Posts an item's price, cost price, starting price and the two discounts, and returns
        /// UpdateItemPriceDetailsResult, or 0 when busy or on failure.
        /// </summary>
        public async Task<int> UpdateItemPriceDetails(string StoID, decimal Price, decimal CostPrice, decimal StartingPrice, decimal DiscA, decimal DiscB)
        {
            if (IsUpdateItemPriceDetailsBusy == false)
            {
                IsUpdateItemPriceDetailsBusy = true;
                try
                {
                    
                    UpdateItemPriceDetailsRequest = new RestRequest("PostUpdateItemPriceDetails", Method.POST);

                    UpdateItemPriceDetailsRequest.Resource = "PostUpdateItemPriceDetails";
                    UpdateItemPriceDetailsRequest.Timeout = 100000;
                    UpdateItemPriceDetailsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The JSON keys are the parameter names StoID, Price, CostPrice,
                    // StartingPrice, DiscA and DiscB, and the decimal values are written as JSON
                    // numbers.
                    UpdateItemPriceDetailsRequest.AddJsonBody(new { StoID, Price, CostPrice, StartingPrice, DiscA, DiscB });

                    var res = await client.ExecuteTaskAsync(UpdateItemPriceDetailsRequest);
                    var response = res;

                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostUpdateItemPriceDetailsResult>(response.Content));

                    IsUpdateItemPriceDetailsBusy = false;
                    return result.UpdateItemPriceDetailsResult;

                }

                catch (WebException ex)
                {
                    // WebExceptions are only printed. Unlike the report getters, this method
                    // records nothing through SetError.NewError.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsUpdateItemPriceDetailsBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsUpdateItemPriceDetailsBusy = false;
                    return 0;

                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Posts the CPVID and classification ids for item StoID, and returns
        /// UpdateItemAADEDetailsResult, or 0 when busy or on failure.
        /// </summary>
        public async Task<int> UpdateItemAADEDetails(string StoID, string CPVID, string SALESAADECLASSID, string PURCHASESAADECLASSID, string AADECLASSIFICATIONTYPEID, string AADECLASSIFICATIONVATID)
        {
            if (IsUpdateItemAADEDetailsBusy == false)
            {
                IsUpdateItemAADEDetailsBusy = true;

                try
                {

                    UpdateItemAADEDetailsRequest = new RestRequest("PostUpdateItemAADEDetails", Method.POST);

                    UpdateItemAADEDetailsRequest.Resource = "PostUpdateItemAADEDetails";
                    UpdateItemAADEDetailsRequest.Timeout = 100000;
                    UpdateItemAADEDetailsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The JSON keys match the parameter names exactly as written, including their
                    // upper case, so the server must bind these spellings.
                    UpdateItemAADEDetailsRequest.AddJsonBody(new { StoID, CPVID, SALESAADECLASSID, PURCHASESAADECLASSID, AADECLASSIFICATIONTYPEID, AADECLASSIFICATIONVATID });

                    var res = await client.ExecuteTaskAsync(UpdateItemAADEDetailsRequest);
                    var response = res;

                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostUpdateItemAADEDetailsResult>(response.Content));

                    IsUpdateItemAADEDetailsBusy = false;
                    return result.UpdateItemAADEDetailsResult;

                }

                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    // Reset here so a later call is not blocked by this failure.
                    IsUpdateItemAADEDetailsBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsUpdateItemAADEDetailsBusy = false;
                    return 0;

                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Posts the machine, version, serial number and customer details to GetLicence, and
        /// returns the server's string, or null when busy or on failure. Despite the name, the
        /// request is a POST with a JSON body.
        /// </summary>
        public async Task<string> GetLicence(string Machine, string Version, string SerialNumber, string CusName , string CusTin, string CusPhone)
        {
            if (IsGetLicenceBusy == false)
            {
                IsGetLicenceBusy = true;

                try
                {

                    GetLicenceRequest = new RestRequest("GetLicence", Method.POST);

                    GetLicenceRequest.Resource = "GetLicence";
                    GetLicenceRequest.Timeout = 100000;
                    GetLicenceRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The keys are the six parameter names, taken from the variables by the
                    // anonymous object.
                    GetLicenceRequest.AddJsonBody(new { Machine,Version,SerialNumber , CusName , CusTin , CusPhone });

                    var res = await client.ExecuteTaskAsync(GetLicenceRequest);
                    var response = res;

                    // A reply without GetLicenceResult parses to a null string, which is returned
                    // unchanged and is indistinguishable from a failure.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetLicenceRequestResult>(response.Content));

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
                    // Null is returned on any WebException, with only a console message for the
                    // three known statuses.
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsGetLicenceBusy = false;
                    return null;

                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Requests the GetMacAddress value from the server and returns that string, or null when
        /// busy or on failure. The value comes from the reply, not from this machine's network
        /// interfaces.
        /// </summary>
        public async Task<string> GetMacAddress()
        {
            if (IsGetMacAddressBusy == false)
            {
                IsGetMacAddressBusy = true;

                try
                {

                    // A plain GET with no query tokens; the initializer's Resource equals the
                    // constructor's path.
                    GetMacAddressRequest = new RestRequest("GetMacAddress", Method.GET)
                    {
                        Resource = "GetMacAddress"
                    };
                    GetMacAddressRequest.Timeout = 100000;
                    GetMacAddressRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    var res = await client.ExecuteTaskAsync(GetMacAddressRequest);
                    var response = res;

                    // The reply must parse into GetMacAddressRequestResult, and its
                    // GetMacAddressResult property is returned as is.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetMacAddressRequestResult>(response.Content));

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

                    // The flag is reset on this path too, so the next call can run.
                    IsGetMacAddressBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsGetMacAddressBusy = false;
                    return null;

                }
            }
            else
            {
                return null;
            }
        }
    }
}
