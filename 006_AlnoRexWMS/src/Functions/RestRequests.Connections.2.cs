/*
 * Wraps a set of server endpoints as async methods that each turn one call on the shared REST
 * client into a value for the caller. Each method checks and raises its own busy flag, builds a
 * fresh request into a class-level field, sends it with a 100-second timeout, deserializes the
 * JSON reply on a pool thread, clears the flag and returns a value read from the reply wrapper.
 * The busy flags, request fields and client are state shared across the partial class, so a second
 * call to the same method while the first is pending returns the default (0 or null) without
 * sending. Failures are caught inside each method: it writes to the console, in some methods also
 * records the error through SetError.NewError, and then returns that same default, so callers see
 * failure and busy skips alike.
 */
using CSscripts;
using AlnoRexWMS.Data;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Scripts;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Data;
using System.IO;
using System.Threading.Tasks;

namespace AlnoRexWMS.Functions
{
    public partial class RestRequests
    {
        /// <summary>
        /// Asks the PylonTest endpoint for an int and returns it, or 0 when busy, on any caught
        /// exception, or when the reply does not parse.
        /// </summary>
        public async Task<int> PylonTest()
        {
            if (IsPylonTestBusy == false)
            {
                // Raised before the first await, so a call that overlaps this one takes the else
                // branch. Every exit path below lowers it again; if one did not, each later call
                // would return 0 without sending.
                IsPylonTestBusy = true;
                try
                {
                    // The object initializer's Resource replaces the path given to the
                    // constructor; here both are the same endpoint path, resolved against the
                    // client's base URL.
                    PylonTestRequest = new RestRequest("PylonTest", Method.GET)
                    {
                        Resource = "PylonTest"
                    };
                    // RestSharp timeouts are in milliseconds, so 100000 allows up to 100 seconds
                    // for the reply.
                    PylonTestRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(PylonTestRequest);
                    // The parse runs as a thread-pool task and is awaited, and the cast matches
                    // the type passed to DeserializeObject. Empty content parses to null and
                    // invalid JSON throws; either way the general catch returns 0 once the result
                    // property is read.
                    var result = (GetPylonTestResult)await
                                Task.Factory
                                .StartNew(() => JsonConvert
                                .DeserializeObject(response.Content, typeof(GetPylonTestResult)));
                    // The flag is cleared before the property read on the next line; if that read
                    // throws, the catch clears it a second time, which does no harm.
                    IsPylonTestBusy = false;
                    // A server value of 0 looks the same to the caller as a failure or a busy
                    // skip.
                    return result.PylonTestResult;
                }
                
                catch (System.Net.WebException webEx)
                {
                    // Only these three statuses print a message. A WebException with any other
                    // status prints nothing, but the flag is still reset and 0 returned.
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled) { System.Console.WriteLine("Connection canceled (timeout)"); }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure) { System.Console.WriteLine("Can't connect to server"); }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout) { System.Console.WriteLine("Timeout"); }
                    IsPylonTestBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    // Any other exception, including a parse error or a null reply, is printed in
                    // full. This method records nothing through SetError.
                    System.Console.WriteLine(ex?.ToString());
                    IsPylonTestBusy = false;
                    return 0;
                }
            }
            else
            {
                // Returns 0 without sending.
                return 0;
            }
        }

        /// <summary>
        /// Follows the same flow as PylonTest against the Soft1Test endpoint and returns the
        /// Soft1TestResult property of the reply, or 0.
        /// </summary>
        public async Task<int> Soft1Test()
        {
            if (IsSoft1TestBusy == false)
            {
                // Each method has its own flag, so Soft1Test and PylonTest can be in flight
                // together. Only a second Soft1Test call is refused.
                IsSoft1TestBusy = true;
                try
                {
                    Soft1TestRequest = new RestRequest("Soft1Test", Method.GET)
                    {
                        Resource = "Soft1Test"
                    };
                    Soft1TestRequest.Timeout = 100000;
                    // The reply's Content feeds the parse below. A JSON object without a
                    // Soft1TestResult member leaves that property at its default, which is also 0.
                    var response = await client.ExecuteAsync(Soft1TestRequest);
                    var result = (GetSoft1TestResult)await
                                Task.Factory
                                .StartNew(() => JsonConvert
                                .DeserializeObject(response.Content, typeof(GetSoft1TestResult)));
                    IsSoft1TestBusy = false;
                    return result.Soft1TestResult;
                }

                catch (System.Net.WebException webEx)
                {
                    // As in PylonTest, network failures here are printed only and are not recorded
                    // through SetError.
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled) { System.Console.WriteLine("Connection canceled (timeout)"); }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure) { System.Console.WriteLine("Can't connect to server"); }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout) { System.Console.WriteLine("Timeout"); }
                    IsSoft1TestBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    IsSoft1TestBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy skip: nothing is sent and nothing is logged.
                return 0;
            }
        }

        /// <summary>
        /// Sends WDODID to RemoveItemFromWDod as a query parameter and returns the int reply, or 0.
        /// Unlike the two test calls, failures here are also recorded through SetError.NewError.
        /// </summary>
        public async Task<int> RemoveItemFromWDod(string WDODID)
        {
            if (IsRemoveItemFromWDodBusy == false)
            {
                IsRemoveItemFromWDodBusy = true;
                try
                {
                    // The query string is written into the Resource template. Its {WDODID}
                    // placeholder is filled by AddUrlSegment on the next line, so the placeholder
                    // and the segment name must match exactly.
                    RemoveItemFromWDodRequest = new RestRequest("RemoveItemFromWDod", Method.GET)
                    {
                        Resource = "RemoveItemFromWDod?WDODID={WDODID}",
                    };
                    RemoveItemFromWDodRequest.AddUrlSegment("WDODID", WDODID);
                    RemoveItemFromWDodRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(RemoveItemFromWDodRequest);
                    var result = (GetRemoveItemFromWDodResult)await
                                Task.Factory
                                .StartNew(() => JsonConvert
                                .DeserializeObject(response.Content, typeof(GetRemoveItemFromWDodResult)));
                    IsRemoveItemFromWDodBusy = false;
                    // Callers get 0 for a server reply of 0, a busy skip and a failure alike.
                    return result.RemoveItemFromWDodResult;
                }
                catch (System.Net.WebException webEx)
                {
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled) 
                    { 
                        System.Console.WriteLine("Connection canceled (timeout)");
                        // Passes the same title printed to the console, then the full exception
                        // text, then the short message.
                        SetError.NewError("Connection canceled (timeout)", webEx?.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure) 
                    { 
                        System.Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx?.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout) 
                    { 
                        System.Console.WriteLine("Timeout"); 
                        SetError.NewError("Timeout", webEx?.ToString(), webEx.Message);
                    }
                    // Reached for every WebException, including statuses not matched above. Those
                    // get no console line and no SetError record.
                    IsRemoveItemFromWDodBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    // Exceptions other than WebException, such as parse errors or a null reply,
                    // are recorded under the method name as title.
                    SetError.NewError("RemoveItemFromWDod", ex?.ToString(), ex.Message);
                    IsRemoveItemFromWDodBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy skip: no request is sent and no error is recorded.
                return 0;
            }
        }

        /// <summary>
        /// Posts an invoice to PostMobCheckWMSInvoice and returns the CheckWMSInvoiceResult string
        /// from the reply. It returns null when busy or on failure, and the reply property itself
        /// may also be null.
        /// </summary>
        public async Task<string> CheckWMSInvoice(WMSInvoice wmsinvoice)
        {
            if (IsPostCheckWMSInvoiceBusy == false)
            {
                IsPostCheckWMSInvoiceBusy = true;
                try
                {
                    // The request is kept in a class field and replaced on each call. The
                    // initializer's Resource overrides the constructor path, and here both are the
                    // same.
                    PostCheckWMSInvoiceRequest = new RestRequest("PostMobCheckWMSInvoice", Method.POST)
                    {
                        Resource = "PostMobCheckWMSInvoice",
                    };
                    PostCheckWMSInvoiceRequest.Timeout = 100000;
                    PostCheckWMSInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The anonymous object copies WMSInvoice members one at a time, and the JSON
                    // property names come from these member names. A WMSInvoice member not listed
                    // here is never sent, and renaming one changes the name the server receives.
                    // Lines goes out as whatever collection the invoice holds. A null wmsinvoice
                    // throws while this object is built, and the general catch then returns null.
                    PostCheckWMSInvoiceRequest.AddJsonBody(
                        new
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
                            Lines = wmsinvoice.Lines,
                            DepartmentID = wmsinvoice.DepartmentID,
                            DeliveryDepartmentID = wmsinvoice.DeliveryDepartmentID

                        }
                    );

                    // Uses ExecuteTaskAsync where the GET methods use ExecuteAsync. It is awaited
                    // the same way, and its Content is parsed on the next line.
                    var response = await client.ExecuteTaskAsync(PostCheckWMSInvoiceRequest);
                    // Uses the generic DeserializeObject instead of a cast. A null parse result
                    // makes the property read two lines down throw into the general catch.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetCheckPostWMSInvoiceResult>(response.Content));
                    IsPostCheckWMSInvoiceBusy = false;
                    return result.CheckWMSInvoiceResult;
                }
                catch (System.Net.WebException webEx)
                {
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled) { System.Console.WriteLine("Connection canceled (timeout)"); }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure) { System.Console.WriteLine("Can't connect to server"); }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout) { System.Console.WriteLine("Timeout"); }
                    IsPostCheckWMSInvoiceBusy = false;
                    // This method signals failure with null rather than 0, so callers must
                    // null-check the string before using it.
                    return null;
                }
                catch (Exception ex)
                {
                    // Network and other failures of this method go to the console only. Nothing is
                    // recorded through SetError.
                    System.Console.WriteLine(ex?.ToString());
                    IsPostCheckWMSInvoiceBusy = false;
                    return null;
                }
            }
            else
            {
                // Busy skip: returns null without sending, which is the same value as a failure.
                return null;
            }
        }

        /// <summary>
        /// Sends a DataSet to SaveWDotRules and returns the int reply. It returns 0 when busy or on
        /// failure, and failures are also recorded.
        /// </summary>
        public async Task<int> SaveWDotRules(DataSet dataSet)
        {
            if (IsWDotRuleBusy == false)
            {
                IsWDotRuleBusy = true;
                try
                {
                    // The DataSet is serialized to JSON text first, with each table written as a
                    // property holding an array of row objects. For example, one table T with one
                    // row where column A is 1 becomes {"T":[{"A":1}]}, plus line breaks and
                    // indentation. A null dataSet becomes the text "null" and is still sent.
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);

                    SaveWDotRuleRequest = new RestRequest("SaveWDotRules", Method.POST);
                    SaveWDotRuleRequest.Resource = "SaveWDotRules";
                    SaveWDotRuleRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // That text is sent as a string value under "dataSet". The body therefore
                    // carries the DataSet JSON as an escaped string, such as {"dataSet":"{\r\n
                    // \"T\": ..."}, rather than as a nested object.
                    SaveWDotRuleRequest.AddJsonBody(new { dataSet = data });
                    SaveWDotRuleRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(SaveWDotRuleRequest);
                    // A reply that is not valid JSON for this type throws, or parses to null and
                    // throws when read, and both end in the general catch.
                    SaveWDotRulesRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveWDotRulesRequestResult>(response.Content));
                    IsWDotRuleBusy = false;
                    return result.SaveWDotRulesResult;
                }
                catch (System.Net.WebException webEx)
                {
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled) 
                    { 
                        System.Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx?.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure) 
                    { 
                        System.Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx?.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout) 
                    { 
                        System.Console.WriteLine("Timeout"); 
                        SetError.NewError("Timeout", webEx?.ToString(), webEx.Message);
                    }
                    // The flag is reset for every WebException, whether or not its status matched
                    // one of the three branches.
                    IsWDotRuleBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    // Non-network failures are recorded under the title SaveWDotRules.
                    SetError.NewError("SaveWDotRules", ex?.ToString(), ex.Message);
                    IsWDotRuleBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Fetches an XML document by name from GetServiceXml and loads it into a new DataSet. It
        /// returns null when busy or on failure.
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
                    // XmlName fills the {XmlName} placeholder in the query string of the resource
                    // template.
                    GetServiceXmlRequest.AddUrlSegment("XmlName", XmlName);
                    GetServiceXmlRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(GetServiceXmlRequest);
                    var result = (GetServiceXmlRequestResult)await
                                Task.Factory
                                .StartNew(() => JsonConvert
                                .DeserializeObject(response.Content, typeof(GetServiceXmlRequestResult)));
                    IsGetServiceXmlBusy = false;
                    // The reply property is turned into text with ToString before it is read as
                    // XML. If the property or the parsed wrapper is null, this line throws and the
                    // general catch returns null.
                    StringReader reader = new StringReader(result.GetServiceXmlResult.ToString());
                    DataSet dsXml = new DataSet();
                    // With no schema loaded, ReadXml infers tables and columns from the document's
                    // element layout, so the tables returned depend on the XML itself. Malformed
                    // XML throws and is recorded by the general catch.
                    dsXml.ReadXml(reader);
                    return dsXml;
                }
                catch (System.Net.WebException webEx)
                {
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled) 
                    { 
                        System.Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx?.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure) 
                    { 
                        System.Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx?.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout) 
                    { 
                        System.Console.WriteLine("Timeout"); 
                        SetError.NewError("Timeout", webEx?.ToString(), webEx.Message);
                    }
                    IsGetServiceXmlBusy = false;
                    // A caller cannot tell a network failure from a busy skip, since both return
                    // null.
                    return null;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    IsGetServiceXmlBusy = false;
                    // Parse failures of either the JSON wrapper or the inner XML are recorded
                    // under the title GetServiceXml.
                    SetError.NewError("GetServiceXml", ex?.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sends CODE and ID as two query parameters to UpdateQuery and returns the int reply, or 0
        /// on busy or failure.
        /// </summary>
        public async Task<int> UpdateQuery(string CODE, string ID)
        {
            if (IsUpdateQueryBusy == false)
            {
                IsUpdateQueryBusy = true;
                try
                {
                    // The template holds two placeholders, and the two AddUrlSegment calls after
                    // it fill them by name. Each segment name must match its placeholder.
                    UpdateQueryRequest = new RestRequest("UpdateQuery", Method.GET)
                    {
                        Resource = "UpdateQuery?CODE={CODE}&ID={ID}"
                    };
                    UpdateQueryRequest.AddUrlSegment("CODE", CODE);
                    UpdateQueryRequest.AddUrlSegment("ID", ID);
                    UpdateQueryRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(UpdateQueryRequest);
                    var result = (GetUpdateQueryResult)await
                                Task.Factory
                                .StartNew(() => JsonConvert
                                .DeserializeObject(response.Content, typeof(GetUpdateQueryResult)));
                    IsUpdateQueryBusy = false;
                    // As with the other int methods, a reply of 0 is indistinguishable from
                    // failure.
                    return result.UpdateQueryResult;
                }
                catch (System.Net.WebException webEx)
                {
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled) 
                    { 
                        System.Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx?.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure) 
                    { 
                        System.Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx?.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout) 
                    { 
                        System.Console.WriteLine("Timeout"); 
                        SetError.NewError("Timeout", webEx?.ToString(), webEx.Message);
                    }
                    IsUpdateQueryBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    // Non-network failures are recorded under the title UpdateQuery.
                    SetError.NewError("UpdateQuery", ex?.ToString(), ex.Message);
                    IsUpdateQueryBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Asks GetServiceFiles for the file entries under path and returns the string array from
        /// the reply, or null.
        /// </summary>
        public async Task<string[]> GetServiceFiles(string path)
        {
            if (IsGetServiceFilesBusy == false)
            {
                IsGetServiceFilesBusy = true;
                try
                {
                    GetServiceFilesRequest = new RestRequest("GetServiceFiles", Method.GET)
                    {
                        Resource = "GetServiceFiles?path={path}"
                    };
                    // path is placed into the query string through the {path} placeholder in the
                    // resource template.
                    GetServiceFilesRequest.AddUrlSegment("path", path);
                    GetServiceFilesRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(GetServiceFilesRequest);
                    var result = (GetServiceFilesRequestResult)await
                                Task.Factory
                                .StartNew(() => JsonConvert
                                .DeserializeObject(response.Content, typeof(GetServiceFilesRequestResult)));
                    IsGetServiceFilesBusy = false;
                    // Null can mean a busy skip, a caught failure, or a reply with no
                    // GetServiceFilesResult member. An empty array can only come from the reply
                    // itself.
                    return result.GetServiceFilesResult;
                }
                catch (System.Net.WebException webEx)
                {
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled) 
                    { 
                        System.Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx?.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure) 
                    { 
                        System.Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx?.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout) 
                    { 
                        System.Console.WriteLine("Timeout"); 
                        SetError.NewError("Timeout", webEx?.ToString(), webEx.Message);
                    }
                    IsGetServiceFilesBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    IsGetServiceFilesBusy = false;
                    // The flag is reset before recording, so the method is free for new calls even
                    // if SetError.NewError throws.
                    SetError.NewError("GetServiceFiles", ex?.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                // Busy skip: returns null with no request and no record.
                return null;
            }
        }

        /// <summary>
        /// Follows the same flow as GetServiceFiles against GetServiceFolders, and returns the
        /// folder names from the reply or null.
        /// </summary>
        public async Task<string[]> GetServiceFolders(string path)
        {
            if (IsGetServiceFoldersBusy == false)
            {
                IsGetServiceFoldersBusy = true;
                try
                {
                    GetServiceFoldersRequest = new RestRequest("GetServiceFolders", Method.GET)
                    {
                        Resource = "GetServiceFolders?path={path}"
                    };
                    // path fills the {path} placeholder in the query string, just as in
                    // GetServiceFiles.
                    GetServiceFoldersRequest.AddUrlSegment("path", path);
                    GetServiceFoldersRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(GetServiceFoldersRequest);
                    var result = (GetServiceFoldersRequestResult)await
                                Task.Factory
                                .StartNew(() => JsonConvert
                                .DeserializeObject(response.Content, typeof(GetServiceFoldersRequestResult)));
                    IsGetServiceFoldersBusy = false;
                    // Null covers busy, failure, and a reply without a GetServiceFoldersResult
                    // member. Callers must check for it before iterating.
                    return result.GetServiceFoldersResult;
                }
                catch (System.Net.WebException webEx)
                {
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled) 
                    { 
                        System.Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx?.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure) 
                    { 
                        System.Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx?.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout) 
                    { 
                        System.Console.WriteLine("Timeout"); 
                        SetError.NewError("Timeout", webEx?.ToString(), webEx.Message);
                    }
                    IsGetServiceFoldersBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    IsGetServiceFoldersBusy = false;
                    // Non-network failures are recorded under the title GetServiceFolders.
                    SetError.NewError("GetServiceFolders", ex?.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sends a DataSet to SaveBO2WMSAllowedTypes in the same string-wrapped form as
        /// SaveWDotRules, and returns the int reply or 0.
        /// </summary>
        public async Task<int> SaveBO2WMSAllowedTypes(DataSet dataSet)
        {
            if (IsBO2WMSAllowedTypesBusy == false)
            {
                IsBO2WMSAllowedTypesBusy = true;
                try
                {
                    // The DataSet becomes indented JSON text first, and a null dataSet becomes the
                    // text "null".
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);

                    SaveBO2WMSAllowedTypesRequest = new RestRequest("SaveBO2WMSAllowedTypes", Method.POST);
                    SaveBO2WMSAllowedTypesRequest.Resource = "SaveBO2WMSAllowedTypes";
                    SaveBO2WMSAllowedTypesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The JSON text goes under "dataSet" as a string value, not as a nested
                    // object.
                    SaveBO2WMSAllowedTypesRequest.AddJsonBody(new { dataSet = data });
                    SaveBO2WMSAllowedTypesRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(SaveBO2WMSAllowedTypesRequest);
                    SaveBO2WMSAllowedTypesRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveBO2WMSAllowedTypesRequestResult>(response.Content));
                    IsBO2WMSAllowedTypesBusy = false;
                    // Zero from the server, a busy skip and a caught failure all reach the caller
                    // as 0.
                    return result.SaveBO2WMSAllowedTypesResult;
                }
                catch (System.Net.WebException webEx)
                {
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        System.Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx?.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        System.Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx?.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        System.Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx?.ToString(), webEx.Message);
                    }
                    IsBO2WMSAllowedTypesBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    // The title recorded here is SaveBO2WMSAllowedTypesSync, not the method name,
                    // so records from this path carry that title.
                    SetError.NewError("SaveBO2WMSAllowedTypesSync", ex?.ToString(), ex.Message);
                    IsBO2WMSAllowedTypesBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy skip: returns 0 without sending or recording.
                return 0;
            }
        }

        /// <summary>
        /// Sends a DataSet to SaveWMSUsers in the same string-wrapped form as the other Save
        /// methods, and returns the int reply or 0.
        /// </summary>
        public async Task<int> SaveWMSUsers(DataSet dataSet)
        {
            if (IsSaveWMSUsersBusy == false)
            {
                IsSaveWMSUsersBusy = true;
                try
                {
                    // The DataSet is serialized to indented JSON text here, before the request is
                    // built.
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);

                    SaveWMSUsersRequest = new RestRequest("SaveWMSUsers", Method.POST);
                    SaveWMSUsersRequest.Resource = "SaveWMSUsers";
                    SaveWMSUsersRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The text is wrapped as the string value of "dataSet", so the payload carries
                    // the DataSet as escaped JSON inside JSON.
                    SaveWMSUsersRequest.AddJsonBody(new { dataSet = data });
                    SaveWMSUsersRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(SaveWMSUsersRequest);
                    SaveWMSUsersRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveWMSUsersRequestResult>(response.Content));
                    IsSaveWMSUsersBusy = false;
                    // A reply without a SaveWMSUsersResult member leaves it at 0, the same value
                    // as failure.
                    return result.SaveWMSUsersResult;
                }
                catch (System.Net.WebException webEx)
                {
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        System.Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webEx?.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        System.Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webEx?.ToString(), webEx.Message);
                    }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        System.Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webEx?.ToString(), webEx.Message);
                    }
                    IsSaveWMSUsersBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    // Non-network failures are recorded under the title SaveWMSUsers.
                    SetError.NewError("SaveWMSUsers", ex?.ToString(), ex.Message);
                    IsSaveWMSUsersBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Posts a new item to PostMobInsertItem and returns the InsertItemResult string from the
        /// reply, or null when busy or on failure.
        /// </summary>
        public async Task<string> PostCreateItem(string Code, string Description, decimal Price, string VatID, string UniID, string Barcode, decimal Quantity, string NatureID)
        {
            if (IsPostCreateItemBusy == false)
            {
                IsPostCreateItemBusy = true;
                try
                {
                    // The endpoint path differs from the method name. The initializer's Resource
                    // overrides the constructor argument, and both are the same path here.
                    PostCreateItemRequest = new RestRequest("PostMobInsertItem", Method.POST)
                    {
                        Resource = "PostMobInsertItem",
                    };
                    PostCreateItemRequest.Timeout = 100000;
                    PostCreateItemRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The fields are nested under an "xd" object, and VatID and UniID each become
                    // an object with a single "value" member; for example, VatID "1" is sent as
                    // "VatID":{"value":"1"}. Code is normalised so that null goes out as an empty
                    // string, while an empty string or any other value is passed unchanged. The
                    // other strings, including Description, Barcode and NatureID, are passed as
                    // given.
                    PostCreateItemRequest.AddJsonBody(
                        new
                        {
                            xd = new
                            {
                                Code = Code == "" || Code == null ? "" : Code,
                                Description = Description,
                                Price = Price,
                                VatID = new
                                {
                                    value = VatID
                                },
                                UniID = new
                                {
                                    value = UniID
                                },
                                Barcode = Barcode,
                                Quantity = Quantity,
                                NatureID = NatureID
                            }
                        }
                    );

                    // Like CheckWMSInvoice, this uses ExecuteTaskAsync and awaits it before
                    // parsing the Content.
                    var response = await client.ExecuteTaskAsync(PostCreateItemRequest);
                    // A null or non-JSON reply either throws here or makes the property read below
                    // throw, and the general catch then returns null.
                    GetPostCreateItemResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostCreateItemResult>(response.Content));
                    IsPostCreateItemBusy = false;
                    return result.InsertItemResult;
                }
                catch (System.Net.WebException webEx)
                {
                    if (webEx.Status == System.Net.WebExceptionStatus.RequestCanceled) { System.Console.WriteLine("Connection canceled (timeout)"); }
                    else if (webEx.Status == System.Net.WebExceptionStatus.ConnectFailure) { System.Console.WriteLine("Can't connect to server"); }
                    else if (webEx.Status == System.Net.WebExceptionStatus.Timeout) { System.Console.WriteLine("Timeout"); }
                    IsPostCreateItemBusy = false;
                    // Network failures here go to the console only. No SetError record is made in
                    // either catch.
                    return null;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    IsPostCreateItemBusy = false;
                    return null;
                }
            }
            else
            {
                // Busy skip: returns null without sending, which is the same value as a failure.
                return null;
            }
        }
    }
}
