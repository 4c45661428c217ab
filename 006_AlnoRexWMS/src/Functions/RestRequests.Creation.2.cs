/*
 * Wraps server operations on shelves, areas, invoices, set items, saved browsers and inventory
 * commands as async REST calls through the shared client, each returning a plain value to the
 * caller. Every method follows one pattern: check its own busy flag, build a RestRequest into a
 * class field, send it, deserialize the JSON reply into a result wrapper type, and return one
 * member of that wrapper. The busy flags and request fields are state shared across this partial
 * class, and each method clears its flag on every exit path after setting it. Failures never
 * propagate: they are printed to the console (and, in the DataSet and inventory methods, passed to
 * SetError.NewError) and turned into null or 0. Three save methods upload a whole DataSet as JSON
 * text, and two GET methods receive XML text that they load into a DataSet.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Classes;
using AlnoRexWMS.DatabaseFunctions;
using Newtonsoft.Json;
using RestSharp;
using DalreTixSandRemote;

namespace AlnoRexWMS.Functions
{
    public partial class RestRequests
    {
        /// <summary>
        /// Asks the server to create a shelf from a code, description and warehouse ID, and returns
        /// the server's string reply, or null when the call is refused or fails. Example: while one
        /// call awaits the server, a second call finds the flag set and returns null at once
        /// without sending anything.
        /// </summary>
        public async Task<string> PostCreateShelf(string Code, string Description, string WarID)
        {
            // The flag guards only this method; the other methods here have their own flags, so
            // different operations can be in flight at the same time.
            if (!IsPostCreateShelfBusy)
            {
                // Set before the first await, so a call made while this request is still pending
                // is refused rather than sent twice.
                IsPostCreateShelfBusy = true;
                try
                {
                    // A new request is built on every call and stored in a class field; the
                    // initializer assigns the same resource path that the constructor already
                    // received.
                    PostCreateShelfRequest = new RestRequest("PostCreateNewShelf", Method.POST)
                    {
                        Resource = "PostCreateNewShelf"
                    };
                    // RestSharp timeouts are in milliseconds, so this allows 100 seconds.
                    PostCreateShelfRequest.Timeout = 100000;
                    PostCreateShelfRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The anonymous object's property names become the JSON keys, so the body has
                    // the shape {"Code":…,"Description":…,"WarID":…}, and renaming a parameter
                    // changes the key the server receives.
                    PostCreateShelfRequest.AddJsonBody(new { Code, Description, WarID });

                    // Control returns to the caller here; the busy flag stays set until one of the
                    // exits below clears it.
                    var response = await client.ExecuteTaskAsync(PostCreateShelfRequest);

                    // The JSON parse runs as a separate awaited task. An empty or non-JSON body
                    // ends in an exception, either here or when the member is read on the return
                    // line, and the general catch turns it into null.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostCreateShelfResult>(response.Content));

                    IsPostCreateShelfBusy = false;
                    // Clearing the flag before returning keeps the method usable for the next
                    // call; each catch below does the same.
                    return result.CreateNewShelfResult;
                }
                catch (WebException ex)
                {
                    // Only these three statuses print a message; a WebException with any other
                    // status prints nothing but still clears the flag and returns null.
                    if (ex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");

                    IsPostCreateShelfBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsPostCreateShelfBusy = false;
                    return null;
                }
            }
            else
            {
                // Busy case: no request is sent, and the caller gets the same null it would get on
                // a failure.
                return null;
            }
        }


        /// <summary>
        /// Same flow as PostCreateShelf against the area endpoint, with its own flag and request
        /// field, returning the server's string or null.
        /// </summary>
        public async Task<string> PostCreateArea(string Code, string Description, string WarIDs)
        {
            if (!IsPostCreateAreaBusy)
            {
                IsPostCreateAreaBusy = true;
                try
                {
                    PostCreateAreaRequest = new RestRequest("PostCreateNewArea", Method.POST)
                    {
                        Resource = "PostCreateNewArea"
                    };
                    PostCreateAreaRequest.Timeout = 100000;
                    PostCreateAreaRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The third value travels under the key WarIDs, not WarID as in the shelf
                    // call, because the key comes from the parameter name.
                    PostCreateAreaRequest.AddJsonBody(new { Code, Description, WarIDs });

                    var response = await client.ExecuteTaskAsync(PostCreateAreaRequest);

                    // Parsed into the area result type; its CreateNewAreaResult member is the
                    // method's return value.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostCreateAreaResult>(response.Content));

                    IsPostCreateAreaBusy = false;
                    return result.CreateNewAreaResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");

                    IsPostCreateAreaBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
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
        /// Posts an invoice ID to the check endpoint and returns the server's string reply, or
        /// null. Its flag is separate from DeleteWMSInvoice's, so a check and a delete can overlap.
        /// </summary>
        public async Task<string> CheckForDeleteWMSInvoice(string ID)
        {
            if (!IsPostCheckDeleteWMSInvoiceBusy)
            {
                IsPostCheckDeleteWMSInvoiceBusy = true;
                try
                {
                    PostCheckDeleteWMSInvoiceRequest = new RestRequest("CheckForDeleteWMSInvoice", Method.POST)
                    {
                        Resource = "CheckForDeleteWMSInvoice"
                    };
                    PostCheckDeleteWMSInvoiceRequest.Timeout = 100000;
                    PostCheckDeleteWMSInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The body is {"ID":…}; ID is passed as the caller supplied it.
                    PostCheckDeleteWMSInvoiceRequest.AddJsonBody(new { ID });
                    var response = await client.ExecuteTaskAsync(PostCheckDeleteWMSInvoiceRequest);

                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetCheckDeletePostWMSInvoiceResult>(response.Content));

                    IsPostCheckDeleteWMSInvoiceBusy = false;
                    return result.CheckForDeleteWMSInvoiceResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");

                    IsPostCheckDeleteWMSInvoiceBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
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
        /// Posts an invoice ID together with a user name to the delete endpoint and returns the
        /// server's integer. Busy and failed calls also return 0, so a 0 does not show whether the
        /// server was reached.
        /// </summary>
        public async Task<int> DeleteWMSInvoice(string ID, string UserName)
        {
            if (!IsDeleteWMSInvoiceBusy)
            {
                IsDeleteWMSInvoiceBusy = true;
                try
                {
                    DeleteWMSInvoiceRequest = new RestRequest("DeleteWMSInvoice", Method.POST)
                    {
                        Resource = "DeleteWMSInvoice"
                    };
                    DeleteWMSInvoiceRequest.Timeout = 100000;
                    DeleteWMSInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    DeleteWMSInvoiceRequest.AddJsonBody(new { ID, UserName });
                    var response = await client.ExecuteTaskAsync(DeleteWMSInvoiceRequest);

                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetDeleteWMSInvoiceResult>(response.Content));

                    IsDeleteWMSInvoiceBusy = false;
                    // The integer comes straight from the deserialized DeleteWMSInvoiceResult
                    // member.
                    return result.DeleteWMSInvoiceResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");

                    IsDeleteWMSInvoiceBusy = false;
                    // The failure result is 0 rather than null because the method's return type is
                    // int.
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsDeleteWMSInvoiceBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy case: nothing is sent and 0 is returned.
                return 0;
            }
        }



        /// <summary>
        /// Sends only the ID, like CheckForDeleteWMSInvoice, but reads the reply as an integer; 0
        /// is returned for busy or failed calls as well.
        /// </summary>
        public async Task<int> EpikairopoiisiWMSInvoice(string ID)
        {
            if (!IsEpikairopoiisiWMSInvoiceBusy)
            {
                IsEpikairopoiisiWMSInvoiceBusy = true;
                try
                {
                    EpikairopoiisiWMSInvoiceRequest = new RestRequest("EpikairopoiisiWMSInvoice", Method.POST)
                    {
                        Resource = "EpikairopoiisiWMSInvoice"
                    };
                    EpikairopoiisiWMSInvoiceRequest.Timeout = 100000;
                    EpikairopoiisiWMSInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The body is {"ID":…}.
                    EpikairopoiisiWMSInvoiceRequest.AddJsonBody(new { ID });
                    var response = await client.ExecuteTaskAsync(EpikairopoiisiWMSInvoiceRequest);

                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetEpikairopoiisiWMSInvoiceResult>(response.Content));

                    IsEpikairopoiisiWMSInvoiceBusy = false;
                    return result.EpikairopoiisiWMSInvoiceResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");

                    IsEpikairopoiisiWMSInvoiceBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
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
        /// Uploads a whole DataSet and returns the server's integer reply, or 0 when the call is
        /// busy or fails. Unlike the calls above, failures here are also passed to
        /// SetError.NewError.
        /// </summary>
        public async Task<int> SaveBrowsers(DataSet dataSet)
        {
            if (!IsSaveBrowsersBusy)
            {
                IsSaveBrowsersBusy = true;
                // The DataSet is first turned into indented JSON text; Json.NET writes each table
                // as a property holding an array of row objects, for example
                // {"Table1":[{"Col":1}]}.
                try
                {
                    //Serialize dataset to json string
                    string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    //Create request and serialize it POST request
                    SaveBrowsersRequest = new RestRequest("SaveBrowsers", Method.POST);

                    SaveBrowsersRequest.Resource = "SaveBrowsers";
                    SaveBrowsersRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // That JSON text is then placed as a string under Data, so the body carries
                    // the DataSet escaped inside a string value, and the server must parse it a
                    // second time.
                    SaveBrowsersRequest.AddJsonBody(new { Data = data });
                    // Setting the timeout after the body is harmless, because nothing is sent
                    // until the request is executed below.
                    SaveBrowsersRequest.Timeout = 100000;

                    //Execute the request to the client
                    var response = await client.ExecuteAsync(SaveBrowsersRequest);

                    //Receive the response and deserialize it in our format
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveBrowsersRequestResult>(response.Content));

                    IsSaveBrowsersBusy = false;
                    // The reply is read from SaveBrowsersResult; a missing or non-JSON body
                    // instead ends in the general catch and returns 0.
                    return result.SaveBrowsersResult;
                }
                catch (WebException ex)
                {
                    // For these three statuses the message goes to the console and to
                    // SetError.NewError, together with the full exception text and its message;
                    // other statuses record nothing.
                    if (ex.Status == WebExceptionStatus.RequestCanceled) 
                    { Console.WriteLine("Connection canceled (timeout)"); SetError.NewError("Connection canceled (timeout)", ex.ToString(), ex.Message); }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure) 
                    { Console.WriteLine("Can't connect to server"); SetError.NewError("Can't connect to server", ex.ToString(), ex.Message); }
                    else if (ex.Status == WebExceptionStatus.Timeout) 
                    { Console.WriteLine("Timeout"); SetError.NewError("Timeout", ex.ToString(), ex.Message); }

                    IsSaveBrowsersBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    // Any other failure, including serialization of the DataSet or a parse error
                    // on the reply, is recorded under the operation's label.
                    SetError.NewError("SaveBrowsers", ex.ToString(), ex.Message);
                    IsSaveBrowsersBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy case: nothing is sent and 0 is returned.
                return 0;
            }
        }


        /// <summary>
        /// Same flow as SaveBrowsers: the DataSet is sent as JSON text under Data to the layout
        /// endpoint, with its own flag, request field and result type.
        /// </summary>
        public async Task<int> SaveBrowsersLayout(DataSet dataSet)
        {
            if (!IsSaveBrowsersLayoutBusy)
            {
                IsSaveBrowsersLayoutBusy = true;
                try
                {
                    //Serialize dataset to json string
                    string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    //Create request and serialize it POST request
                    SaveBrowsersLayoutRequest = new RestRequest("SaveBrowsersLayout", Method.POST);

                    SaveBrowsersLayoutRequest.Resource = "SaveBrowsersLayout";
                    SaveBrowsersLayoutRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveBrowsersLayoutRequest.AddJsonBody(new { Data = data });
                    SaveBrowsersLayoutRequest.Timeout = 100000;

                    //Execute the request to the client
                    var response = await client.ExecuteAsync(SaveBrowsersLayoutRequest);

                    //Receive the response and deserialize it in our format
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveBrowsersLayoutRequestResult>(response.Content));

                    IsSaveBrowsersLayoutBusy = false;
                    return result.SaveBrowsersLayoutResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled) 
                    { Console.WriteLine("Connection canceled (timeout)"); SetError.NewError("Connection canceled (timeout)", ex.ToString(), ex.Message); }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure) 
                    { Console.WriteLine("Can't connect to server"); SetError.NewError("Can't connect to server", ex.ToString(), ex.Message); }
                    else if (ex.Status == WebExceptionStatus.Timeout) 
                    { Console.WriteLine("Timeout"); SetError.NewError("Timeout", ex.ToString(), ex.Message); }

                    IsSaveBrowsersLayoutBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    // The recorded label names this operation, so these errors can be told apart
                    // from SaveBrowsers errors.
                    SetError.NewError("SaveBrowsersLayout", ex.ToString(), ex.Message);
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
        /// Posts a set ID, item ID, quantity and mode to PostMobInsertSetItem and returns the
        /// server's string, or null. The endpoint name differs from the method name, and quantity
        /// travels as a string while mode is an integer.
        /// </summary>
        public async Task<string> PostAddSetItem(string setID, string itemID, string Quantity, int mode)
        {
            if (!IsPostAddSetItemBusy)
            {
                IsPostAddSetItemBusy = true;
                try
                {
                    PostAddSetItemRequest = new RestRequest("PostMobInsertSetItem", Method.POST)
                    {
                        Resource = "PostMobInsertSetItem"
                    };
                    PostAddSetItemRequest.Timeout = 100000;
                    PostAddSetItemRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The keys are setID, itemID, Quantity and mode, with their casing taken from
                    // the parameter names.
                    PostAddSetItemRequest.AddJsonBody(new { setID, itemID, Quantity, mode });

                    var response = await client.ExecuteTaskAsync(PostAddSetItemRequest);

                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostAddSetItemResult>(response.Content));

                    IsPostAddSetItemBusy = false;
                    // The reply member read here is InsertSetItemResult.
                    return result.InsertSetItemResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");

                    IsPostAddSetItemBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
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
        /// Uploads an inventory command DataSet exactly as SaveBrowsers does: JSON text under Data,
        /// an integer reply, and 0 on busy or failure.
        /// </summary>
        public async Task<int> SaveInventoryCommand(DataSet dataSet)
        {
            if (!IsSaveInventoryCommandBusy)
            {
                IsSaveInventoryCommandBusy = true;
                try
                {
                    //Serialize dataset to json string
                    string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    //Create request and serialize it POST request
                    SaveInventoryCommandRequest = new RestRequest("SaveInventoryCommand", Method.POST);

                    SaveInventoryCommandRequest.Resource = "SaveInventoryCommand";
                    SaveInventoryCommandRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveInventoryCommandRequest.AddJsonBody(new { Data = data });
                    SaveInventoryCommandRequest.Timeout = 100000;

                    //Execute the request to the client
                    var response = await client.ExecuteAsync(SaveInventoryCommandRequest);

                    //Receive the response and deserialize it in our format
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveInventoryCommandRequestResult>(response.Content));

                    IsSaveInventoryCommandBusy = false;
                    return result.SaveInventoryCommandResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled) 
                    { Console.WriteLine("Connection canceled (timeout)"); SetError.NewError("Connection canceled (timeout)", ex.ToString(), ex.Message); }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure) 
                    { Console.WriteLine("Can't connect to server"); SetError.NewError("Can't connect to server", ex.ToString(), ex.Message); }
                    else if (ex.Status == WebExceptionStatus.Timeout) 
                    { Console.WriteLine("Timeout"); SetError.NewError("Timeout", ex.ToString(), ex.Message); }

                    IsSaveInventoryCommandBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    // The label recorded for this method is SaveInventoryCommandSync, which
                    // differs from the endpoint name.
                    SetError.NewError("SaveInventoryCommandSync", ex.ToString(), ex.Message);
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
        /// Posts a mode, warehouse ID, date range, inventory ID and user name to the inventory
        /// command endpoint and returns the server's string, or null. It is the only call here with
        /// a ten-minute timeout.
        /// </summary>
        public async Task<string> ActionInventoryCommand(int mode, string WARID, string datefrom, string dateto, string InvID, string UserName)
        {
            if (!IsActionInventoryCommandBusy)
            {
                IsActionInventoryCommandBusy = true;
                try
                {

                    //Create request and serialize it POST request
                    ActionInventoryCommandRequest = new RestRequest("ActionInventoryCommand", Method.POST);

                    ActionInventoryCommandRequest.Resource = "ActionInventoryCommand";
                    ActionInventoryCommandRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The dates are strings sent exactly as the caller formatted them; nothing
                    // here parses or checks them.
                    ActionInventoryCommandRequest.AddJsonBody(new
                    {
                        mode,
                        WARID,
                        datefrom,
                        dateto,
                        InvID,
                        UserName
                    });
                    // 600000 ms is ten minutes, six times the 100 seconds the other calls allow.
                    ActionInventoryCommandRequest.Timeout = 600000;

                    //Execute the request to the client
                    var response = await client.ExecuteAsync(ActionInventoryCommandRequest);

                    //Receive the response and deserialize it in our format
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<ActionInventoryCommandRequestResult>(response.Content));

                    IsActionInventoryCommandBusy = false;
                    return result.ActionInventoryCommandResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled) 
                    { Console.WriteLine("Connection canceled (timeout)"); SetError.NewError("Connection canceled (timeout)", ex.ToString(), ex.Message); }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure) 
                    { Console.WriteLine("Can't connect to server"); SetError.NewError("Can't connect to server", ex.ToString(), ex.Message); }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    { Console.WriteLine("Timeout"); SetError.NewError("Timeout", ex.ToString(), ex.Message); }

                    IsActionInventoryCommandBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    SetError.NewError("ActionInventoryCommandSync", ex.ToString(), ex.Message);
                    IsActionInventoryCommandBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }



        /// <summary>
        /// Fetches data for one warehouse ID with GET and loads the XML text from the reply into a
        /// new DataSet; returns null when busy or on any failure.
        /// </summary>
        public async Task<DataSet> GetSetKitArragment(string WarID)
        {
            if (!IsGetSetKitArragmentBusy)
            {
                IsGetSetKitArragmentBusy = true;
                try
                {
                    // The {WarID} placeholder sits in the query part of the resource and is filled
                    // in by AddUrlSegment, so WarID "3" produces GetSetKitArragment?WarID=3.
                    GetSetKitArragmentRequest = new RestRequest("GetSetKitArragment", Method.GET)
                    {
                        Resource = "GetSetKitArragment?WarID={WarID}"
                    };
                    GetSetKitArragmentRequest.AddUrlSegment("WarID", WarID);
                    // No JSON body or content-type header is set, because a GET sends its value
                    // only in the URL.
                    GetSetKitArragmentRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(GetSetKitArragmentRequest);


                    // Uses the non-generic overload, so the result is an object that is cast to
                    // the wrapper type further down.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSetKitArragmentRequestResult)));
                    // The flag is cleared before the XML is loaded, so a parse failure below
                    // reaches a catch with the flag already false; the catch clears it again
                    // anyway.
                    IsGetSetKitArragmentBusy = false;


                    // The wrapper member holds XML text carried inside the JSON reply. ToString
                    // yields that text for a StringReader; a null member throws here, and the
                    // general catch returns null.
                    StringReader reader = new StringReader(((GetSetKitArragmentRequestResult)result).GetSetKitArragmentResult.ToString());
                    DataSet results = new DataSet();
                    // ReadXml builds the tables and columns from the XML itself, using an inline
                    // schema if one is present and inferring one otherwise, so the shape of the
                    // returned DataSet depends on what the server sends.
                    results.ReadXml(reader);
                    return results;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled) 
                    { Console.WriteLine("Connection canceled (timeout)"); SetError.NewError("Connection canceled (timeout)", ex.ToString(), ex.Message); }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure) 
                    { Console.WriteLine("Can't connect to server"); SetError.NewError("Can't connect to server", ex.ToString(), ex.Message); }
                    else if (ex.Status == WebExceptionStatus.Timeout) 
                    { Console.WriteLine("Timeout"); SetError.NewError("Timeout", ex.ToString(), ex.Message); }


                    IsGetSetKitArragmentBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    // The label passed here is the name of the result member rather than the
                    // method name.
                    SetError.NewError("GetSetKitArragmentResult", ex.ToString(), ex.Message);
                    IsGetSetKitArragmentBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Fetches item history by browser ID, user name, item ID and date range with GET and
        /// returns it as a DataSet, or null when busy or on failure.
        /// </summary>
        public async Task<DataSet> SearchHistoryItem(string BRWID, string USERNAME, string ItemID, string DateFrom, string DateTo)
        {
            if (!IsSearchHistoryItemBusy)
            {
                IsSearchHistoryItemBusy = true;
                try
                {

                    // Each brace placeholder in the query string is replaced by the AddUrlSegment
                    // call with the same name, so all five names must match exactly or the literal
                    // placeholder stays in the URL.
                    SearchHistoryItemRequest = new RestRequest("SearchHistoryItem", Method.GET)
                    {
                        Resource = "SearchHistoryItem?BRWID={BRWID}&USERNAME={USERNAME}&ItemID={ItemID}&DateFrom={DateFrom}&DateTo={DateTo}"
                    };

                    SearchHistoryItemRequest.AddUrlSegment("BRWID", BRWID);
                    SearchHistoryItemRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchHistoryItemRequest.AddUrlSegment("ItemID", ItemID);
                    // The dates go into the URL as the caller formatted them.
                    SearchHistoryItemRequest.AddUrlSegment("DateFrom", DateFrom);
                    SearchHistoryItemRequest.AddUrlSegment("DateTo", DateTo);

                    SearchHistoryItemRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(SearchHistoryItemRequest);


                    // Parsed into GetSearchHistoryItemsResult, whose SearchHistoryItemResult
                    // member carries the XML text.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchHistoryItemsResult)));

                    // As in GetSetKitArragment, the flag is cleared before the XML is loaded into
                    // the DataSet.
                    IsSearchHistoryItemBusy = false;

                    StringReader reader = new StringReader(((GetSearchHistoryItemsResult)result).SearchHistoryItemResult.ToString());
                    DataSet dsItems = new DataSet();
                    // The DataSet schema is taken from the XML, so an empty reply gives an empty
                    // DataSet rather than null, provided the XML itself can be read.
                    dsItems.ReadXml(reader);
                    return dsItems;

                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled) 
                    { Console.WriteLine("Connection canceled (timeout)"); SetError.NewError("Connection canceled (timeout)", ex.ToString(), ex.Message); }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure) 
                    { Console.WriteLine("Can't connect to server"); SetError.NewError("Can't connect to server", ex.ToString(), ex.Message); }
                    else if (ex.Status == WebExceptionStatus.Timeout) 
                    { Console.WriteLine("Timeout"); SetError.NewError("Timeout", ex.ToString(), ex.Message); }


                    IsSearchHistoryItemBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsSearchHistoryItemBusy = false;
                    // Here the flag is cleared before the error is recorded; both steps run in
                    // either order.
                    SetError.NewError("SearchHistoryItem", ex.ToString(), ex.Message);
                    return null;
                }

            }
            else
            {
                return null;
            }
        }



        /// <summary>
        /// Posts a WStoID to PostRemoveShelfItem and returns the server's string reply, or null.
        /// The flag and request field use the ItemShelf word order, and failures go only to the
        /// console.
        /// </summary>
        public async Task<string> RemoveShelfItem(string WStoID)
        {
            if (!IsRemoveItemShelfBusy)
            {
                IsRemoveItemShelfBusy = true;
                try
                {
                    RemoveItemShelfRequest = new RestRequest("PostRemoveShelfItem", Method.POST)
                    {
                        Resource = "PostRemoveShelfItem"
                    };
                    RemoveItemShelfRequest.Timeout = 100000;
                    RemoveItemShelfRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The body is {"WStoID":…}.
                    RemoveItemShelfRequest.AddJsonBody(new { WStoID });

                    var response = await client.ExecuteTaskAsync(RemoveItemShelfRequest);

                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostRemoveShelfItemResult>(response.Content));

                    IsRemoveItemShelfBusy = false;
                    // The reply is read from RemoveShelfItemResult; an empty body ends in the
                    // general catch, which returns null.
                    return result.RemoveShelfItemResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");

                    IsRemoveItemShelfBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsRemoveItemShelfBusy = false;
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
