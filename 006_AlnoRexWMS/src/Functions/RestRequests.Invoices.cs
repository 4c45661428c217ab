/*
 * Wraps the warehouse web service's search, lookup and save endpoints as async methods on the
 * shared RestSharp client. Each method follows the same path. It checks and sets its own busy
 * flag, then builds a request whose query tokens or JSON body come from the arguments. It awaits
 * the response and deserializes the JSON envelope on a pool task. Finally it either turns the XML
 * string that envelope carries into a DataSet or returns its integer or string result. The busy
 * flags let each endpoint run one call at a time: a call made while the previous one is still
 * awaiting returns null or 0 at once. Every catch clears the flag and returns null or 0, and most
 * methods also pass general failures to SetError.NewError.
 */
using AlnoRexWMS.Entities;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace AlnoRexWMS.Functions
{
    public partial class RestRequests
    {
        /// <summary>
        /// Queries SearchSuppliers with the three filter strings and returns a DataSet parsed from
        /// the XML text in the reply. It returns null when an earlier call is still running or when
        /// any step fails, so callers must null-check the result.
        /// </summary>
        public async Task<DataSet> SearchSuppliers(string CODE, string NAME, string AFM)
        {
            // The check and the set below both run before the first await, so a second call
            // started while this one awaits the server sees the flag and falls to the else branch.
            // That call is not queued or retried.
            if (!IsSearchSuppliersBusy)
            {
                IsSearchSuppliersBusy = true;
                try
                {
                    // A new request object is built on each call and kept in the field. The
                    // resource passed to the constructor is replaced on the next line by the query
                    // template, so only the template decides the URL.
                    SearchSuppliersRequest = new RestSharp.RestRequest("SearchSuppliers", Method.GET);
                    // Each {NAME} token in this template is filled by the AddUrlSegment call with
                    // the same name. If a token is renamed here without renaming its AddUrlSegment
                    // call, that token is no longer filled from the argument.
                    SearchSuppliersRequest.Resource = "SearchSuppliers?CODE={CODE}&NAME={NAME}&AFM={AFM}";
                    SearchSuppliersRequest.AddUrlSegment("CODE", CODE);
                    SearchSuppliersRequest.AddUrlSegment("NAME", NAME);
                    SearchSuppliersRequest.AddUrlSegment("AFM", AFM);
                    // RestSharp timeouts are in milliseconds, so 100000 allows 100 seconds per
                    // request; every request in this file uses the same value.
                    SearchSuppliersRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(SearchSuppliersRequest); 

                     // Deserialization runs as a separate task so a large reply is parsed off the
                     // awaiting context. If the body is not JSON of this shape, DeserializeObject
                     // throws, or it returns null for an empty body and the property read below
                     // throws. Either way the general catch logs the failure and returns null.
                     GetSearchSuppliersResult result = (GetSearchSuppliersResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchSuppliersResult)));
  

                    // The flag is cleared before the XML is parsed. A failure in ReadXml still
                    // lands in a catch, which clears the flag again, and clearing it twice is
                    // harmless.
                    IsSearchSuppliersBusy = false;
                    // The envelope's result member holds the XML text of a DataSet, which ToString
                    // passes to the reader. When that XML carries no schema, ReadXml infers the
                    // tables and columns from the element names.
                    StringReader reader = new StringReader(result.SearchSuppliersResult.ToString());
                    DataSet dsSuppliers = new DataSet();

                    dsSuppliers.ReadXml(reader);
                    return dsSuppliers;
                }
                catch (WebException WebEx)
                {
                    // Only three WebException statuses get a message. Any other status skips all
                    // three branches and records nothing, but still clears the flag and returns
                    // null.
                    if (WebEx.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        // The arguments are a short label, then the full exception text, then its
                        // message; the same order is used for every SetError.NewError call in this
                        // file.
                        SetError.NewError("Connection canceled (timeout)", WebEx.ToString(), WebEx.Message);
                    }
                    else if (WebEx.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", WebEx.ToString(), WebEx.Message);
                    }
                    else if (WebEx.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", WebEx.ToString(), WebEx.Message);
                    }
                    IsSearchSuppliersBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    // Any other failure, including malformed JSON or XML, is written out in full
                    // and recorded under the method's name before null is returned.
                    Console.WriteLine(ex.ToString());
                    IsSearchSuppliersBusy = false;
                    SetError.NewError("SearchSuppliers", ex.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                // Reached only while an earlier call holds the flag. It returns the same null as a
                // failure, so callers cannot tell a skipped call from an error.
                return null;
            }
        }

        /// <summary>
        /// Fetches one item's details by its identifier and returns them as a DataSet parsed from
        /// the reply's XML. It follows the same busy, parse and failure path as SearchSuppliers, so
        /// null means the call was skipped or failed.
        /// </summary>
        public async Task<DataSet> GetItemDetails(string itemID)
        {
            // This endpoint has its own flag, so it can run alongside calls to the other endpoints
            // but not alongside a second GetItemDetails call.
            if (!IsGetItemDetailsBusy)
            {
                IsGetItemDetailsBusy = true;
                try
                {
                    ItemDetailsRequest = new RestSharp.RestRequest("GetItemDetails", Method.GET);
                    ItemDetailsRequest.Resource = "GetItemDetails?itemID={itemID}";
                    // The identifier goes into the query string as given; no check is made here
                    // that it is non-empty.
                    ItemDetailsRequest.AddUrlSegment("itemID", itemID);
                    ItemDetailsRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(ItemDetailsRequest);
  
                    // The GetItemDetailsResult member of the envelope carries the XML string that
                    // becomes the returned DataSet.
                    ItemDetailsResult result = (ItemDetailsResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(ItemDetailsResult)));
                  

                    IsGetItemDetailsBusy = false;
                    StringReader reader = new StringReader(result.GetItemDetailsResult.ToString());
                    DataSet dsItemDetails = new DataSet();

                    dsItemDetails.ReadXml(reader);
                    return dsItemDetails;
                }
                catch (WebException WebEx)
                {
                    if (WebEx.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", WebEx.ToString(), WebEx.Message);
                    }
                    else if (WebEx.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", WebEx.ToString(), WebEx.Message);
                    }
                    else if (WebEx.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", WebEx.ToString(), WebEx.Message);
                    }
                    // The three WebException branches above differ only in their label; all of
                    // them end here by clearing the flag and returning null.
                    IsGetItemDetailsBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsGetItemDetailsBusy = false;
                    SetError.NewError("GetItemDetails", ex.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Posts a new barcode for an item, together with its package, dimensions, weight and the
        /// MinSintelestisOrofou and MaxSintelestisOrofou values, all passed as strings. It returns
        /// the server's InsertBarcodeResult string, and null means the call was skipped or failed.
        /// </summary>
        public async Task<string> PostAddBarcode(string itemID, string Barcode, string Package, string length, string width, string height, string weight, string MinSintelestisOrofou, string MaxSintelestisOrofou)
        {
            if (!IsPostAddBarcodeBusy)
            {
                IsPostAddBarcodeBusy = true;
                try
                {

                    // The item is sent as a nested object holding only item_ID, placed under the
                    // barcode's item member below.
                    var myItem = new { item_ID = itemID };

                    PostAddBarcodeRequest = new RestSharp.RestRequest("PostMobInsertBarcode", Method.POST);
                    PostAddBarcodeRequest.Resource = "PostMobInsertBarcode";
                    PostAddBarcodeRequest.Timeout = 100000;
                    PostAddBarcodeRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The body takes the form {insertbarcode:{BARCODE, PACKAGE, LENGTH, WIDTH,
                    // HEIGHT, WEIGHT, MINSINTELESTIS_OROFOU, MAXSINTELESTIS_OROFOU,
                    // item:{item_ID}}}. The seven numeric strings are parsed with decimal.Parse
                    // under the current culture before anything is sent. An empty or non-numeric
                    // string such as "abc" throws FormatException, and a null throws
                    // ArgumentNullException; either way no request is made and null is returned.
                    // How "1,5" is read depends on that culture: as 1.5 or as 15.
                    PostAddBarcodeRequest.AddJsonBody(new
                    {
                        insertbarcode = new
                        {
                            BARCODE = Barcode,
                            PACKAGE = decimal.Parse(Package),
                            LENGTH = decimal.Parse(length),
                            WIDTH = decimal.Parse(width),
                            HEIGHT = decimal.Parse(height),
                            WEIGHT = decimal.Parse(weight),
                            MINSINTELESTIS_OROFOU = decimal.Parse(MinSintelestisOrofou),
                            MAXSINTELESTIS_OROFOU = decimal.Parse(MaxSintelestisOrofou),
                            item = myItem
                        }
                    });

                    IRestResponse response = await client.ExecuteTaskAsync(PostAddBarcodeRequest);
                    // The reply is read for the InsertBarcodeResult string only, which is returned
                    // as is; its content is not checked here.
                    RestRequests.GetPostAddBarcodeResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<RestRequests.GetPostAddBarcodeResult>(response.Content));
                    

                    IsPostAddBarcodeBusy = false;
                    return result.InsertBarcodeResult;
                }
                catch (WebException WebEx)
                {
                    // Unlike the search methods, both catches in this method only write to the
                    // console and make no SetError.NewError call, so a failed barcode post leaves
                    // no record beyond console output.
                    if (WebEx.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (WebEx.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (WebEx.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsPostAddBarcodeBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsPostAddBarcodeBusy = false;
                    return null;
                }
            }
            else
            {
                // Busy skip, returning the same null as a failure.
                return null;
            }
        }

        /// <summary>
        /// Sends a whole DataSet of shelf data to SaveShelves and returns the integer
        /// SaveShelvesResult from the reply. It returns 0 when busy or on any failure, so callers
        /// cannot tell those cases apart from a server result of 0.
        /// </summary>
        public async Task<int> SaveShelves(DataSet dataSet)
        {
            if (!IsSaveShelvesBusy)
            {
                IsSaveShelvesBusy = true;
                try
                {
                    // Json.NET writes a DataSet as an object keyed by table name, with each table
                    // as an array of row objects, e.g. {"Table":[{"Code":"A1"}]}. Indented
                    // formatting only adds whitespace to that text.
                    var data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveShelvesRequest = new RestSharp.RestRequest("SaveShelves", Method.POST);
                    SaveShelvesRequest.Resource = "SaveShelves";
                    SaveShelvesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The JSON text is sent as the string value of ds, so the body is JSON with a
                    // second JSON document escaped inside it. The receiving side has to parse ds
                    // again to get the tables.
                    SaveShelvesRequest.AddJsonBody(new { ds = data });
                    SaveShelvesRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(SaveShelvesRequest);
               
                    // Only the integer SaveShelvesResult is taken from the reply.
                    RestRequests.SaveShelvesRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<RestRequests.SaveShelvesRequestResult>(response.Content));
                

                    IsSaveShelvesBusy = false;
                    return result.SaveShelvesResult;
                }
                catch (WebException WebEx)
                {
                    if (WebEx.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", WebEx.ToString(), WebEx.Message);
                    }
                    else if (WebEx.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", WebEx.ToString(), WebEx.Message);
                    }
                    else if (WebEx.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", WebEx.ToString(), WebEx.Message);
                    }

                    IsSaveShelvesBusy = false;
                    // 0 is the failure value for the int-returning methods, just as null is for
                    // the DataSet ones.
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    SetError.NewError("SaveShelves", ex.ToString(), ex.Message);
                    IsSaveShelvesBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Searches invoices with fifteen text filters passed straight through as query values, and
        /// returns the matching rows as a DataSet parsed from the XML in the reply. Null means the
        /// call was skipped or failed.
        /// </summary>
        public async Task<DataSet> SearchInvoices(string DotIDs, string CusName, string CusCode, string CusAFM, string SupName, string SupCode, string SupAFM, string DateFrom, string DateTo, string WarIDs, string War2IDs, string WDOCID, string BOCODE, string BRWID, string USERNAME)
        {
            if (!IsSearchInvoicesBusy)
            {
                IsSearchInvoicesBusy = true;
                try
                {
                    SearchInvoicesRequest = new RestSharp.RestRequest("SearchInvoices", Method.GET);
                     // The fifteen tokens here pair one-to-one, by exact name, with the
                     // AddUrlSegment calls below. Adding a filter needs both a token here and a
                     // matching call.
                     SearchInvoicesRequest.Resource = "SearchInvoices?DotIDs={DotIDs}&CusName={CusName}&CusCode={CusCode}&CusAFM={CusAFM}&SupName={SupName}&SupCode={SupCode}&SupAFM={SupAFM}&DateFrom={DateFrom}&DateTo={DateTo}&WarIDs={WarIDs}&War2IDs={War2IDs}&WDOCID={WDOCID}&BOCODE={BOCODE}&BRWID={BRWID}&USERNAME={USERNAME}";
                    SearchInvoicesRequest.AddUrlSegment("DotIDs", DotIDs);
                    SearchInvoicesRequest.AddUrlSegment("CusName", CusName);
                    SearchInvoicesRequest.AddUrlSegment("CusCode", CusCode);
                    SearchInvoicesRequest.AddUrlSegment("CusAFM", CusAFM);
                    SearchInvoicesRequest.AddUrlSegment("SupName", SupName);
                    SearchInvoicesRequest.AddUrlSegment("SupCode", SupCode);
                    SearchInvoicesRequest.AddUrlSegment("SupAFM", SupAFM);
                    // Dates are sent as the caller's strings with no parsing or format check here,
                    // so the caller must supply the format the server expects.
                    SearchInvoicesRequest.AddUrlSegment("DateFrom", DateFrom);
                    SearchInvoicesRequest.AddUrlSegment("DateTo", DateTo);
                    SearchInvoicesRequest.AddUrlSegment("WarIDs", WarIDs);
                    SearchInvoicesRequest.AddUrlSegment("War2IDs", War2IDs);
                    SearchInvoicesRequest.AddUrlSegment("WDOCID", WDOCID);
                    SearchInvoicesRequest.AddUrlSegment("BOCODE", BOCODE);
                    SearchInvoicesRequest.AddUrlSegment("BRWID", BRWID);
                    SearchInvoicesRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchInvoicesRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(SearchInvoicesRequest);

                    // The SearchInvoicesResult member of the envelope carries the XML for the
                    // result tables.
                    GetSearchInvoicesResult result = (GetSearchInvoicesResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchInvoicesResult)));
                   

                    IsSearchInvoicesBusy = false;
                    StringReader reader = new StringReader(result.SearchInvoicesResult.ToString());
                    DataSet reqSearchResults = new DataSet();
                    // When the XML carries no schema, the tables and columns of the returned
                    // DataSet are inferred from its elements.
                    reqSearchResults.ReadXml(reader);
                    return reqSearchResults;
                }
                catch (WebException WebEx)
                {
                    if (WebEx.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", WebEx.ToString(), WebEx.Message);
                    }
                    else if (WebEx.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", WebEx.ToString(), WebEx.Message);
                    }
                    else if (WebEx.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", WebEx.ToString(), WebEx.Message);
                    }

                    IsSearchInvoicesBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    // General failures are recorded under the label SearchInvoices before null is
                    // returned.
                    SetError.NewError("SearchInvoices", ex.ToString(), ex.Message);
                    IsSearchInvoicesBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Searches shelves by code and notes text, together with BRWID and USERNAME, and returns
        /// the result as a DataSet parsed from the reply's XML. It follows the same busy and
        /// failure rules as the other searches.
        /// </summary>
        public async Task<DataSet> SearchShelves(string Code, string Notes, string BRWID, string USERNAME)
        {
            if (!IsSearchShelvesBusy)
            {
                IsSearchShelvesBusy = true;
                try
                {
                    SearchShelvesRequest = new RestSharp.RestRequest("SearchShelves", Method.GET);
                    SearchShelvesRequest.Resource = "SearchShelves?Code={Code}&Notes={Notes}&BRWID={BRWID}&USERNAME={USERNAME}";
                    SearchShelvesRequest.AddUrlSegment("Code", Code);
                    SearchShelvesRequest.AddUrlSegment("Notes", Notes);
                    SearchShelvesRequest.AddUrlSegment("BRWID", BRWID);
                    SearchShelvesRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchShelvesRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(SearchShelvesRequest);
        

                     // The SearchShelvesResult member of the envelope carries the XML that becomes
                     // the returned DataSet.
                     GetSearchShelvesResult result = (GetSearchShelvesResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchShelvesResult)));
                    

                    IsSearchShelvesBusy = false;
                    StringReader reader = new StringReader(result.SearchShelvesResult.ToString());
                    DataSet reqSearchResults = new DataSet();
                    reqSearchResults.ReadXml(reader);
                    return reqSearchResults;
                }
                catch (WebException WebEx)
                {
                    if (WebEx.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", WebEx.ToString(), WebEx.Message);
                    }
                    else if (WebEx.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", WebEx.ToString(), WebEx.Message);
                    }
                    else if (WebEx.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", WebEx.ToString(), WebEx.Message);
                    }

                    // Every failure path clears the flag before returning, so a failed search does
                    // not block the next one.
                    IsSearchShelvesBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    SetError.NewError("SearchShelves", ex.ToString(), ex.Message);
                    IsSearchShelvesBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Fetches the lines of one document by DOCID and returns them as a DataSet built from the
        /// XML in the reply. Null means the call was skipped or failed.
        /// </summary>
        public async Task<DataSet> GetWMSInvoiceLines(string DOCID)
        {
            if (!IsWMSInvoiceLinesBusy)
            {
                IsWMSInvoiceLinesBusy = true;
                try
                {
                    WMSInvoiceLinesRequest = new RestSharp.RestRequest("GetWMSInvoiceLines", Method.GET);
                    WMSInvoiceLinesRequest.Resource = "GetWMSInvoiceLines?DOCID={DOCID}";
                    WMSInvoiceLinesRequest.AddUrlSegment("DOCID", DOCID);
                    WMSInvoiceLinesRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(WMSInvoiceLinesRequest);

                    WMSInvoiceLinesResult result = (WMSInvoiceLinesResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(WMSInvoiceLinesResult)));
                 

                    IsWMSInvoiceLinesBusy = false;
                    // The GetWMSInvoiceLinesResult member of the envelope carries the line XML.
                    StringReader reader = new StringReader(result.GetWMSInvoiceLinesResult.ToString());
                    DataSet dsWMSInvoiceLines = new DataSet();
                    dsWMSInvoiceLines.ReadXml(reader);
                    return dsWMSInvoiceLines;
                }
                catch (WebException WebEx)
                {
                    if (WebEx.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", WebEx.ToString(), WebEx.Message);
                    }
                    else if (WebEx.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", WebEx.ToString(), WebEx.Message);
                    }
                    else if (WebEx.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", WebEx.ToString(), WebEx.Message);
                    }
                    IsWMSInvoiceLinesBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    IsWMSInvoiceLinesBusy = false;
                    SetError.NewError("GetWMSInvoiceLines", ex.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Posts a WMSInvoice, lines included, to PostMobInsertWMSInvoiceFromPC and returns the
        /// integer InsertWMSInvoiceFromPCResult. A return of 0 means the call was skipped, it
        /// failed, or the server itself returned 0.
        /// </summary>
        public async Task<int> PostWMSInvoice(WMSInvoice wmsinvoice)
        {
            if (!IsPostWMSInvoiceBusy)
            {
                IsPostWMSInvoiceBusy = true;
                try
                {
                    PostWMSInvoiceRequest = new RestSharp.RestRequest("PostMobInsertWMSInvoiceFromPC", Method.POST);
                    PostWMSInvoiceRequest.Resource = "PostMobInsertWMSInvoiceFromPC";
                    PostWMSInvoiceRequest.Timeout = 100000;
                    PostWMSInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The invoice is copied field by field into an anonymous objInvoice object, so
                    // only the members listed here are sent. A member added to WMSInvoice reaches
                    // the server only if it is also added to this list. Lines is passed as the
                    // invoice's own value and serialized along with it.
                    PostWMSInvoiceRequest.AddJsonBody(new
                    {
                        objInvoice = new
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
                            UserID = wmsinvoice.UserID,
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
                            CreatedUsername = wmsinvoice.CreatedUsername,
                            UpdatedUsername = wmsinvoice.UpdatedUsername,
                            LastDevice = wmsinvoice.LastDevice,
                            isSystem = wmsinvoice.isSystem,
                            SystemNotes = wmsinvoice.SystemNotes,
                            Status = wmsinvoice.Status,
                            Source = wmsinvoice.Source,
                            FirstInvoiceID = wmsinvoice.FirstInvoiceID,
                            fromMerge = wmsinvoice.fromMerge,
                            Lines = wmsinvoice.Lines,
                            DepartmentID = wmsinvoice.DepartmentID,
                            DeliveryDepartmentID = wmsinvoice.DeliveryDepartmentID,
                            TrackingNumber=wmsinvoice.TrackingNumber
                        }
                    });

                    IRestResponse response = await client.ExecuteTaskAsync(PostWMSInvoiceRequest);
                    RestRequests.GetPostWMSInvoiceResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<RestRequests.GetPostWMSInvoiceResult>(response.Content));

                    IsPostWMSInvoiceBusy = false;
                    // The integer result is returned as the server sent it; this method does not
                    // interpret it.
                    return result.InsertWMSInvoiceFromPCResult;
                }
                catch (WebException WebEx)
                {
                    // As in PostAddBarcode, these failures are only written to the console, with
                    // no SetError.NewError record.
                    if (WebEx.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (WebEx.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (WebEx.Status == WebExceptionStatus.Timeout)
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
                return 0;
            }
        }

        /// <summary>
        /// Sends a DataSet of settings to SaveMBSettings the same way SaveShelves sends shelves:
        /// the DataSet goes as indented JSON text in the ds string member, and the integer
        /// SaveMBSettingsResult comes back. It returns 0 when busy or on failure.
        /// </summary>
        public async Task<int> SaveMBSettings(DataSet dataSet)
        {
            if (!IsSaveMBSettingsBusy)
            {
                IsSaveMBSettingsBusy = true;
                try
                {
                   var data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);
                    SaveMBSettingsRequest = new RestSharp.RestRequest("SaveMBSettings", Method.POST);
                     SaveMBSettingsRequest.Resource = "SaveMBSettings";
                    SaveMBSettingsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // As with SaveShelves, the server receives the tables as a JSON string nested
                    // inside the JSON body.
                    SaveMBSettingsRequest.AddJsonBody(new { ds = data });
                    SaveMBSettingsRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(SaveMBSettingsRequest);
                  
                    RestRequests.SaveMBSettingsRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<RestRequests.SaveMBSettingsRequestResult>(response.Content));
              

                    IsSaveMBSettingsBusy = false;
                    // Only the integer SaveMBSettingsResult is taken from the reply.
                    return result.SaveMBSettingsResult;
                }
                catch (WebException WebEx)
                {
                    if (WebEx.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", WebEx.ToString(), WebEx.Message);
                    }
                    else if (WebEx.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", WebEx.ToString(), WebEx.Message);
                    }
                    else if (WebEx.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", WebEx.ToString(), WebEx.Message);
                    }

                    IsSaveMBSettingsBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    SetError.NewError("SaveTablesSync", ex.ToString(), ex.Message);
                    IsSaveMBSettingsBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Reports an error to the server with a GET to GetMobSetError, carrying the type, error
        /// text and message as query values. It returns 1 when the server answers HTTP 200 and 0
        /// otherwise; the reply body is never read.
        /// </summary>
        public async Task<int> SetMobileError(string Type, string Error, string message)
        {
            if (!IsSetErrorBusy)
            {
                // While one report is in flight, later reports are dropped and return 0, so errors
                // raised in a burst may not all reach the server.
                IsSetErrorBusy = true;

                try
                {
                    SetErrorRequest = new RestSharp.RestRequest("GetMobSetError", Method.GET);
                    SetErrorRequest.Resource = "GetMobSetError?Type={Type}&Error={Error}&Message={Message}";
                    SetErrorRequest.AddUrlSegment("Type", Type);
                    SetErrorRequest.AddUrlSegment("Error", Error);
                    // The message argument fills the Message token; tokens are matched by exact
                    // name, so this name must stay in step with the template.
                    SetErrorRequest.AddUrlSegment("Message", message);
                    SetErrorRequest.Timeout = 100000;

                    IRestResponse response = await client.ExecuteAsync(SetErrorRequest);

                    IsSetErrorBusy = false;
                    // Any status other than 200, including other 2xx codes such as 204, counts as
                    // failure and returns 0.
                    if (response.StatusCode == HttpStatusCode.OK) return 1; else return 0;
                }
                catch (WebException WebEx)
                {
                    // The catches in this method write only to the console and never call
                    // SetError.NewError.
                    if (WebEx.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                    }
                    else if (WebEx.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                    }
                    else if (WebEx.Status == WebExceptionStatus.Timeout)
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
                // A dropped report returns the same 0 as a failed one.
                return 0;
            }
        }


    }
}
