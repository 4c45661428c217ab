/*
 * Sends create, save, delete and inventory calls to a REST service through the RestSharp client
 * that the partial RestRequests class holds. Each public method follows the same steps: it checks
 * and raises its own busy flag, builds a POST request with a JSON body, and awaits the response.
 * It then parses the body into a result type on a background task, clears the flag and returns one
 * field of that result. The DataSet-based saves first turn the whole set into indented JSON text
 * and send it as a single string property. Whether the call is skipped because the flag is already
 * set or fails with an exception, the method returns 0 or null; some methods also report errors
 * through SetError.NewError, and the others only write to the console.
 */
using LicenceTalleno;
using Newtonsoft.Json;
using RestSharp;
using System.Data;
using System.Net;
using System.Threading.Tasks; 

namespace AlnoRexWMS.Functions
{
    public partial class RestRequests
    {
        /// <summary>
        /// Posts the DataSet to SaveBO2WMSAllowedTypes and returns the integer the service puts in
        /// SaveBO2WMSAllowedTypesResult. It returns 0 when the call is skipped because an earlier
        /// call is still pending, and also on any caught exception, so a caller cannot tell a
        /// server result of 0 from a failure or a skip.
        /// </summary>
        public async Task<int> SaveBO2WMSAllowedTypes(DataSet dataSet)
        {
            
            // IsBO2WMSAllowedTypesBusy is what keeps two sends of this request from overlapping;
            // while it is true, the method returns 0 at once without contacting the server.
            if (IsBO2WMSAllowedTypesBusy == false)
            {
                // The flag is raised before the try so that the success path and both catch blocks
                // can clear it again; a path that left it true would turn every later call of this
                // method into an immediate 0.
                IsBO2WMSAllowedTypesBusy = true;

                try
                {                    
                    // The whole DataSet, with all its tables and rows, becomes one indented JSON
                    // string that is then sent as a string value, so the body carries JSON text
                    // inside a JSON string and the server must parse the inner text itself.
                    string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    // The new request replaces whatever the shared field held from an earlier
                    // call; the field keeps only the most recent request.
                    SaveBO2WMSAllowedTypesRequest = new RestRequest("SaveBO2WMSAllowedTypes", Method.POST);
                    // Sets the same resource path already passed to the constructor.
                    SaveBO2WMSAllowedTypesRequest.Resource = "SaveBO2WMSAllowedTypes";
                    SaveBO2WMSAllowedTypesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The anonymous object serializes to a body with one property named data, for
                    // example {"data":"{\r\n  \"Table\": [ ... ]\r\n}"}.
                    SaveBO2WMSAllowedTypesRequest.AddJsonBody(new { data });
                    // RestSharp takes the timeout in milliseconds, so 100000 is 100 seconds.
                    SaveBO2WMSAllowedTypesRequest.Timeout = 100000;

                    // Awaits the HTTP exchange on the shared client; only the response's Content
                    // text is used below.
                    var response = await client.ExecuteAsync(SaveBO2WMSAllowedTypesRequest);
                    // Parsing runs on a thread-pool task so a large response is not parsed on the
                    // calling thread. If the parse fails or yields no object, this line or the
                    // property read below throws, and control goes to the general catch, which
                    // returns 0.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveBO2WMSAllowedTypesRequestResult>(response.Content));
                    // The flag is cleared only after parsing, so it covers the whole round trip.
                    IsBO2WMSAllowedTypesBusy = false;
                    return result.SaveBO2WMSAllowedTypesResult;
                }
                catch (WebException ex)
                {
                    // Only three WebException statuses are logged; any other status passes all
                    // three branches without output and still resets the flag and returns 0.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        System.Console.WriteLine("Connection canceled (timeout)");
                        // Alongside the console line, the short message, the full exception text
                        // and its Message are passed to SetError.NewError.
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
                    IsBO2WMSAllowedTypesBusy = false;
                    // 0 is the failure value for every catch path of the integer-returning
                    // methods.
                    return 0;
                }
                catch (System.Exception ex)
                {
                    // Anything that is not a WebException ends here, including parse errors and a
                    // null result.
                    System.Console.WriteLine(ex?.ToString());
                    // The error is recorded under the label SaveBO2WMSAllowedTypesSync.
                    SetError.NewError("SaveBO2WMSAllowedTypesSync", ex?.ToString(), ex.Message);
                    IsBO2WMSAllowedTypesBusy = false;
                    return 0;
                }
            }
            else
            {
                // On the busy path, no request is built and nothing is logged.
                return 0;
            }
        }

        /// <summary>
        /// Follows the same steps as SaveBO2WMSAllowedTypes against the SaveWMSUsers resource, with
        /// its own IsSaveWMSUsersBusy flag. A users save and an allowed-types save can run at the
        /// same time, but two users saves cannot. Returns SaveWMSUsersResult, or 0 when skipped or
        /// failed.
        /// </summary>
        public async Task<int> SaveWMSUsers(DataSet dataSet)
        {
            
            if (IsSaveWMSUsersBusy == false)
            {
                // The flag is raised before the try, so both catch blocks and the success path
                // must clear it.
                IsSaveWMSUsersBusy = true;

                try
                {                    
                    // The DataSet becomes indented JSON text and is sent as the string value of
                    // data, as in the other DataSet saves.
                    string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveWMSUsersRequest = new RestRequest("SaveWMSUsers", Method.POST);
                    SaveWMSUsersRequest.Resource = "SaveWMSUsers";
                    SaveWMSUsersRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveWMSUsersRequest.AddJsonBody(new { data });
                    SaveWMSUsersRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SaveWMSUsersRequest);
                    // A missing or unparsable body throws here or at the next property read, and
                    // ends in the general catch with 0.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveWMSUsersRequestResult>(response.Content));
                    IsSaveWMSUsersBusy = false;
                    return result.SaveWMSUsersResult;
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
                    IsSaveWMSUsersBusy = false;
                    return 0;
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    // The error is recorded under the method's own name, SaveWMSUsers.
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
        /// Creates an item through PostMobInsertItem and returns the service's InsertItemResult
        /// string. A null return can mean the call was skipped while busy, the call failed, or the
        /// server sent no value in that field. Errors here only go to the console and are never
        /// passed to SetError.
        /// </summary>
        public async Task<string> PostCreateItem(string Code, string Description, decimal Price, string VatID, string UniID, string Barcode, decimal Quantity, string NatureID)
        {
            
            if (IsPostCreateItemBusy == false)
            {
                IsPostCreateItemBusy = true;

                try
                {
                    // The object initializer sets Resource to the same path given to the
                    // constructor.
                    PostCreateItemRequest = new RestRequest("PostMobInsertItem", Method.POST) { Resource = "PostMobInsertItem" };
                    PostCreateItemRequest.Timeout = 100000;
                    PostCreateItemRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Every field is nested under data, and VatID and UniID are each wrapped as an
                    // object with a value property. A null or empty Code is sent as an empty
                    // string, while Description, Barcode and NatureID are sent as given, null
                    // included. For example, Code null with VatID "5" gives
                    // {"data":{"Code":"","VatID":{"value":"5"},...}}.
                    PostCreateItemRequest.AddJsonBody(new { data = new { Code = string.IsNullOrEmpty(Code)?"": Code, Description = Description, Price = Price, VatID = new { value = VatID }, UniID = new { value = UniID }, Barcode = Barcode, Quantity = Quantity, NatureID = NatureID } });
                    var response = await client.ExecuteTaskAsync(PostCreateItemRequest);
                    // The body is parsed into GetPostCreateItemResult on a background task; a
                    // failed parse or an empty body ends in the general catch, which returns null.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostCreateItemResult>(response.Content));
                    IsPostCreateItemBusy = false;
                    return result.InsertItemResult;
                }
                catch (WebException ex)
                {
                    // Logging here is console-only; statuses other than the three listed produce
                    // no output before null is returned.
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
                    IsPostCreateItemBusy = false;
                    // null is the failure value for the string-returning methods.
                    return null;
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    IsPostCreateItemBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Creates a shelf through PostCreateNewShelf and returns CreateNewShelfResult, or null
        /// when busy or on any exception.
        /// </summary>
        public async Task<string> PostCreateShelf(string Code, string Description, string WarID) // CreateNewShelf
        {
            
            if (IsPostCreateShelfBusy == false)
            {
                // The flag is raised before the try and cleared on every path that entered it.
                IsPostCreateShelfBusy = true;

                try
                {
                    PostCreateShelfRequest = new RestRequest("PostCreateNewShelf", Method.POST) { Resource = "PostCreateNewShelf" };
                    PostCreateShelfRequest.Timeout = 100000;
                    PostCreateShelfRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Unlike PostCreateItem, the fields sit at the top level of the body with no
                    // data wrapper: {"Code":...,"Description":...,"WarID":...}.
                    PostCreateShelfRequest.AddJsonBody(new { Code = Code, Description = Description, WarID = WarID });
                    var response = await client.ExecuteTaskAsync(PostCreateShelfRequest);
                    // A missing or unparsable body goes to the general catch, which returns null.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostCreateShelfResult>(response.Content));
                    IsPostCreateShelfBusy = false;
                    return result.CreateNewShelfResult;
                }
                catch (WebException ex)
                {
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
                    IsPostCreateShelfBusy = false;
                    return null;
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    IsPostCreateShelfBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }  
        }

        /// <summary>
        /// Creates an area through PostCreateNewArea and returns CreateNewAreaResult, or null when
        /// busy or on error. WarIDs is passed through as one string, unchanged.
        /// </summary>
        public async Task<string> PostCreateArea(string Code, string Description, string WarIDs)
        {
            
            if (IsPostCreateAreaBusy == false)
            {
                IsPostCreateAreaBusy = true;

                try
                {
                    PostCreateAreaRequest = new RestRequest("PostCreateNewArea", Method.POST) { Resource = "PostCreateNewArea" };
                    PostCreateAreaRequest.Timeout = 100000;
                    PostCreateAreaRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The body has flat fields named after the parameters:
                    // {"Code":...,"Description":...,"WarIDs":...}.
                    PostCreateAreaRequest.AddJsonBody(new { Code = Code, Description = Description, WarIDs = WarIDs });
                    var response = await client.ExecuteTaskAsync(PostCreateAreaRequest);
                    // A parse failure or a null result goes to the general catch, which returns
                    // null.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostCreateAreaResult>(response.Content));
                    IsPostCreateAreaBusy = false;
                    return result.CreateNewAreaResult;
                }
                catch (WebException ex)
                {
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
                    IsPostCreateAreaBusy = false;
                    return null;
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    IsPostCreateAreaBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }  
        }

        /// <summary>
        /// Sends only the ID to CheckForDeleteWMSInvoice and returns the service's string from
        /// CheckForDeleteWMSInvoiceResult. This method and DeleteWMSInvoice use separate busy
        /// flags, so a pending check does not hold back a delete, or the reverse.
        /// </summary>
        public async Task<string> CheckForDeleteWMSInvoice(string ID) 
        {
            
            if (IsPostCheckDeleteWMSInvoiceBusy == false)
            {
                // This method's own flag is raised before the try so that concurrent checks are
                // skipped until it is cleared.
                IsPostCheckDeleteWMSInvoiceBusy = true;

                try
                {
                    PostCheckDeleteWMSInvoiceRequest = new RestRequest("CheckForDeleteWMSInvoice", Method.POST) { Resource = "CheckForDeleteWMSInvoice" };
                    PostCheckDeleteWMSInvoiceRequest.Timeout = 100000;
                    PostCheckDeleteWMSInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The property name comes from the variable, so the body is {"ID":"..."}.
                    PostCheckDeleteWMSInvoiceRequest.AddJsonBody(new { ID });
                    var response = await client.ExecuteTaskAsync(PostCheckDeleteWMSInvoiceRequest);
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetCheckDeletePostWMSInvoiceResult>(response.Content));
                    IsPostCheckDeleteWMSInvoiceBusy = false;
                    // The returned string goes back unchanged; null can come from the server field
                    // as well as from the skip and error paths.
                    return result.CheckForDeleteWMSInvoiceResult;
                }
                catch (WebException ex)
                {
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
                    IsPostCheckDeleteWMSInvoiceBusy = false;
                    return null;
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    IsPostCheckDeleteWMSInvoiceBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sends ID and UserName to DeleteWMSInvoice and returns the integer
        /// DeleteWMSInvoiceResult. It returns 0 when busy or on any exception, so a server reply of
        /// 0 looks the same as a failure.
        /// </summary>
        public async Task<int> DeleteWMSInvoice(string ID, string UserName) 
        {
            
            if (IsDeleteWMSInvoiceBusy == false)
            {
                IsDeleteWMSInvoiceBusy = true;

                try
                {
                    DeleteWMSInvoiceRequest = new RestRequest("DeleteWMSInvoice", Method.POST) { Resource = "DeleteWMSInvoice" };
                    DeleteWMSInvoiceRequest.Timeout = 100000;
                    DeleteWMSInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The body is {"ID":"...","UserName":"..."}, with names taken from the
                    // parameters.
                    DeleteWMSInvoiceRequest.AddJsonBody(new { ID, UserName });
                    var response = await client.ExecuteTaskAsync(DeleteWMSInvoiceRequest);
                    // A missing or unparsable body ends in the general catch with 0.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetDeleteWMSInvoiceResult>(response.Content));
                    IsDeleteWMSInvoiceBusy = false;
                    return result.DeleteWMSInvoiceResult;
                }
                catch (WebException ex)
                {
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
                    IsDeleteWMSInvoiceBusy = false;
                    return 0;
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    IsDeleteWMSInvoiceBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Posts ID and Mode to EpikairopoiisiWMSInvoice and returns the integer
        /// EpikairopoiisiWMSInvoiceResult, or 0 when busy or on error; Mode is passed through
        /// unchanged.
        /// </summary>
        public async Task<int> EpikairopoiisiWMSInvoice(string ID, int Mode)
        {
            if (IsEpikairopoiisiWMSInvoiceBusy == false)
            {
                IsEpikairopoiisiWMSInvoiceBusy = true;

                try
                {
                    EpikairopoiisiWMSInvoiceRequest = new RestRequest("EpikairopoiisiWMSInvoice", Method.POST) { Resource = "EpikairopoiisiWMSInvoice" };
                    EpikairopoiisiWMSInvoiceRequest.Timeout = 100000;
                    EpikairopoiisiWMSInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Mode is sent as a JSON number, so Mode 2 gives {"ID":"...","Mode":2}.
                    EpikairopoiisiWMSInvoiceRequest.AddJsonBody(new { ID, Mode });
                    var response = await client.ExecuteTaskAsync(EpikairopoiisiWMSInvoiceRequest);
                    // A parse failure or a null result goes to the general catch, which returns 0.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetEpikairopoiisiWMSInvoiceResult>(response.Content));
                    IsEpikairopoiisiWMSInvoiceBusy = false;
                    return result.EpikairopoiisiWMSInvoiceResult;
                }
                catch (WebException ex)
                {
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
                    IsEpikairopoiisiWMSInvoiceBusy = false;
                    return 0;
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    IsEpikairopoiisiWMSInvoiceBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }


        /// <summary>
        /// Saves a DataSet through SaveBrowsers with its own busy flag and returns
        /// SaveBrowsersResult, or 0. Errors go both to the console and to SetError.
        /// </summary>
        public async Task<int> SaveBrowsers(DataSet dataSet)
        {
            
            if (IsSaveBrowsersBusy == false)
            {
                IsSaveBrowsersBusy = true;

                try
                {
                    
                    // As in the other DataSet saves, the set's JSON text becomes the string value
                    // of data.
                    string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveBrowsersRequest = new RestRequest("SaveBrowsers", Method.POST);
                    SaveBrowsersRequest.Resource = "SaveBrowsers";
                    SaveBrowsersRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveBrowsersRequest.AddJsonBody(new { data });
                    SaveBrowsersRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SaveBrowsersRequest);
                    // A parse failure or a null result goes to the general catch and returns 0.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveBrowsersRequestResult>(response.Content));
                    IsSaveBrowsersBusy = false;
                    return result.SaveBrowsersResult;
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
                    IsSaveBrowsersBusy = false;
                    return 0;
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    // The error is recorded under the label SaveBrowsers.
                    SetError.NewError("SaveBrowsers", ex?.ToString(), ex.Message);
                    IsSaveBrowsersBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Works like SaveBrowsers but against the SaveBrowsersLayout resource, with the flag
        /// IsSaveBrowsersLayoutBusy. Because the two flags differ, a browsers save and a layout
        /// save can be in flight together.
        /// </summary>
        public async Task<int> SaveBrowsersLayout(DataSet dataSet)
        {
            
            if (IsSaveBrowsersLayoutBusy == false)
            {
                IsSaveBrowsersLayoutBusy = true;

                try
                {                    
                    string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveBrowsersLayoutRequest = new RestRequest("SaveBrowsersLayout", Method.POST);
                    SaveBrowsersLayoutRequest.Resource = "SaveBrowsersLayout";
                    SaveBrowsersLayoutRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveBrowsersLayoutRequest.AddJsonBody(new { data });
                    SaveBrowsersLayoutRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SaveBrowsersLayoutRequest);
                    // A parse failure or a null result goes to the general catch and returns 0.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveBrowsersLayoutRequestResult>(response.Content));
                    IsSaveBrowsersLayoutBusy = false;
                    return result.SaveBrowsersLayoutResult;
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
                    IsSaveBrowsersLayoutBusy = false;
                    return 0;
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    // The error is recorded under the label SaveBrowsersLayout.
                    SetError.NewError("SaveBrowsersLayout", ex?.ToString(), ex.Message);
                    IsSaveBrowsersLayoutBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Adds an item to a set through PostMobInsertSetItem and returns InsertSetItemResult, or
        /// null when busy or failed. Quantity arrives as a string and is sent as a JSON string, not
        /// a number, so its formatting, decimal separator included, is left to the caller.
        /// </summary>
        public async Task<string> PostAddSetItem(string setID, string itemID, string Quantity, int mode)
        {
            
            if (IsPostAddSetItemBusy == false)
            {
                IsPostAddSetItemBusy = true;

                try
                {
                    PostAddSetItemRequest = new RestRequest("PostMobInsertSetItem", Method.POST) { Resource = "PostMobInsertSetItem" };
                    PostAddSetItemRequest.Timeout = 100000;
                    PostAddSetItemRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Property names follow the parameter names exactly, with lower-case setID,
                    // itemID and mode and a capital Q in Quantity; for example
                    // {"setID":"..","itemID":"..","Quantity":"2","mode":1}.
                    PostAddSetItemRequest.AddJsonBody(new { setID, itemID, Quantity, mode });
                    var response = await client.ExecuteTaskAsync(PostAddSetItemRequest);
                    // A parse failure or a null result goes to the general catch and returns null.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostAddSetItemResult>(response.Content));
                    IsPostAddSetItemBusy = false;
                    return result.InsertSetItemResult;
                }
                catch (WebException ex)
                {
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
                    IsPostAddSetItemBusy = false;
                    return null;
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    IsPostAddSetItemBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Saves a DataSet through SaveInventoryCommand in the same way as SaveBO2WMSAllowedTypes
        /// and returns SaveInventoryCommandResult, or 0 when busy or on error.
        /// </summary>
        public async Task<int> SaveInventoryCommand(DataSet dataSet)
        {
            
            if (IsSaveInventoryCommandBusy == false)
            {
                IsSaveInventoryCommandBusy = true;

                try
                {
                    
                    string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveInventoryCommandRequest = new RestRequest("SaveInventoryCommand", Method.POST);
                    SaveInventoryCommandRequest.Resource = "SaveInventoryCommand";
                    SaveInventoryCommandRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveInventoryCommandRequest.AddJsonBody(new { data });
                    SaveInventoryCommandRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SaveInventoryCommandRequest);
                    // A missing or unparsable body goes to the general catch and returns 0.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveInventoryCommandRequestResult>(response.Content));
                    IsSaveInventoryCommandBusy = false;
                    return result.SaveInventoryCommandResult;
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
                    IsSaveInventoryCommandBusy = false;
                    return 0;
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    // The error is recorded under the label SaveInventoryCommandSync.
                    SetError.NewError("SaveInventoryCommandSync", ex?.ToString(), ex.Message);
                    IsSaveInventoryCommandBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Runs ActionInventoryCommand with mode, WARID, a date range, InvID and UserName, and
        /// returns the string ActionInventoryCommandResult, or null when busy or on error. The
        /// dates are plain strings, so whatever format the caller passes is sent unchanged.
        /// </summary>
        public async Task<string> ActionInventoryCommand(int mode, string WARID, string datefrom, string dateto, string InvID, string UserName)
        {
            
            if (IsActionInventoryCommandBusy == false)
            {
                IsActionInventoryCommandBusy = true;

                try
                {                     
                    ActionInventoryCommandRequest = new RestRequest("ActionInventoryCommand", Method.POST);
                    ActionInventoryCommandRequest.Resource = "ActionInventoryCommand";
                    ActionInventoryCommandRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The body has flat fields named after the parameters, for example
                    // {"mode":1,"WARID":"..","datefrom":"..","dateto":"..","InvID":"..","UserName":".."}.
                    ActionInventoryCommandRequest.AddJsonBody(new { mode, WARID, datefrom, dateto, InvID, UserName });
                    // 600000 ms is ten minutes, six times the 100-second timeout the other
                    // requests in this class use.
                    ActionInventoryCommandRequest.Timeout = 600000;

                    var response = await client.ExecuteAsync(ActionInventoryCommandRequest);
                    // A parse failure or a null result goes to the general catch and returns null.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<ActionInventoryCommandRequestResult>(response.Content));
                    IsActionInventoryCommandBusy = false;
                    return result.ActionInventoryCommandResult;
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
                    IsActionInventoryCommandBusy = false;
                    // Unlike the other string-returning methods, this one also reports its
                    // WebException cases through SetError before returning null.
                    return null;
                }
                catch (System.Exception ex)
                {
                    System.Console.WriteLine(ex?.ToString());
                    // The error is recorded under the label ActionInventoryCommandSync.
                    SetError.NewError("ActionInventoryCommandSync", ex?.ToString(), ex.Message);
                    IsActionInventoryCommandBusy = false;
                    return null;
                }
            }
            else
            {
                // On the busy path, null is returned without building or sending a request.
                return null;
            }
        }



    }
}
