/*
 * Wraps web service calls for barcodes, shelves, invoice searches and lines, settings, error
 * reports and connection checks. Each call sends one RestSharp request through the shared client
 * and turns the reply into a string, an int or a DataSet. Every method follows one pattern: test
 * its own busy flag, set it, build a fresh request kept in a field, await the response,
 * deserialize the JSON body with Json.NET on a task-pool thread, clear the flag and return the
 * unwrapped value. Failures are caught, logged and turned into null or 0, and a call made while
 * its flag is still set returns that default without contacting the server.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;
using System.Net;
using System.IO;
using System.Data.SqlClient;
using DevExpress.Mvvm.Native;
using System.ServiceProcess;
using System.Windows;

namespace AlnoRexWMS.Functions
{
    public partial class RestRequests
    {
        /// <summary>
        /// Posts a new barcode, with its package and dimension figures, for the item identified by
        /// itemID and returns the server's InsertBarcodeResult text. It returns null when the call
        /// is already busy, when any numeric argument fails to parse, or when the request fails.
        /// The numeric arguments arrive as strings and are parsed here rather than by the caller.
        /// </summary>
        public async Task<string> PostAddBarcode(string itemID, string Barcode, string Package, string length, string width, string height, string weight, string MinSintelestisOrofou, string MaxSintelestisOrofou)
        {
            // The flag belongs to this method on this instance. While one call is awaiting the
            // server, a second call goes straight to the else branch and gets null without sending
            // anything.
            if (!IsPostAddBarcodeBusy)
            {
                IsPostAddBarcodeBusy = true;
                try
                {
                    // Item is sent as a nested object holding only ID, so the body carries
                    // barcode.Item.ID rather than a flat item field.
                    var myItem = new { ID = itemID };
                    // The constructor's resource is set again on the next line with the same
                    // value; the request is built fresh on each call and kept in a field.
                    PostAddBarcodeRequest = new RestRequest("PostMobInsertBarcode", Method.POST);
                    PostAddBarcodeRequest.Resource = "PostMobInsertBarcode";
                    // RestSharp timeouts are in milliseconds, so this allows 100 seconds.
                    PostAddBarcodeRequest.Timeout = 100000;
                    PostAddBarcodeRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Each decimal.Parse uses the current culture, so under a culture whose
                    // decimal separator is a comma, "1,5" parses as 1.5 while "1.5" can be read as
                    // 15. A FormatException, or an ArgumentNullException for a null string, lands
                    // in the general catch and returns null. The body takes the shape
                    // {"barcode":{"Barcode":"ABC","Package":1,...,"Item":{"ID":"17"}}}.
                    PostAddBarcodeRequest.AddJsonBody(new
                    {
                        barcode = new
                        {
                            Barcode,
                            Package = decimal.Parse(Package),
                            Length = decimal.Parse(length),
                            Width = decimal.Parse(width),
                            Height = decimal.Parse(height),
                            Weight = decimal.Parse(weight),
                            MinSintelestisOrofou = decimal.Parse(MinSintelestisOrofou),
                            MaxSintelestisOrofou = decimal.Parse(MaxSintelestisOrofou),
                            Item = myItem
                        }
                    });

                    // The response is awaited before parsing; its Content is the raw JSON text of
                    // the reply.
                    IRestResponse response = await client.ExecuteTaskAsync(PostAddBarcodeRequest);
                    // Deserialization runs on a task-pool thread via Task.Factory.StartNew. An
                    // empty body yields null and malformed JSON throws; either way the general
                    // catch below returns null.
                    GetPostAddBarcodeResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostAddBarcodeResult>(response.Content));

                    // The flag is cleared before returning so the next call can proceed; each exit
                    // path below clears it as well.
                    IsPostAddBarcodeBusy = false;
                    return result.InsertBarcodeResult;
                }
                catch (WebException ex)
                {
                    // Only these three transport statuses get a specific console message; any
                    // other WebException status falls through silently to the reset and the null
                    // return.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");

                    IsPostAddBarcodeBusy = false;
                    // Null here is the same value returned when busy, so the caller cannot tell
                    // the two cases apart from the result.
                    return null;
                }
                catch (Exception ex)
                {
                    // Any other exception, including parse failures of the numeric arguments and
                    // of the reply, is written to the console only; this method does not call
                    // SetError.NewError.
                    Console.WriteLine(ex?.ToString());
                    IsPostAddBarcodeBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sends a whole DataSet of shelf data to the SaveShelves endpoint and returns the integer
        /// SaveShelvesResult from the reply. It returns 0 when busy or on any failure.
        /// </summary>
        public async Task<int> SaveShelves(DataSet dataSet)
        {
            // As in the other methods, a call made while this flag is set returns 0 at once and
            // sends nothing.
            if (!IsSaveShelvesBusy)
            {
                IsSaveShelvesBusy = true;
                try
                {
                    // Json.NET writes a DataSet as an object keyed by table name, holding an array
                    // of row objects per table, indented here. For example, a DataSet with one
                    // table Shelves holding one row becomes {"Shelves":[{...}]} spread across
                    // several lines.
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);
                    SaveShelvesRequest = new RestRequest("SaveShelves", Method.POST);
                    SaveShelvesRequest.Resource = "SaveShelves";
                    SaveShelvesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The JSON text is sent as a string property, so the body is {"data":"..."}
                    // with the DataSet's JSON escaped inside it. The receiving side gets it as
                    // text, not as a nested object.
                    SaveShelvesRequest.AddJsonBody(new { data });
                    SaveShelvesRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(SaveShelvesRequest);
                    SaveShelvesRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveShelvesRequestResult>(response.Content));

                    IsSaveShelvesBusy = false;
                    // A reply that deserializes to null makes this line throw, which the general
                    // catch turns into 0.
                    return result.SaveShelvesResult;
                }
                catch (WebException ex)
                {
                    // Unlike PostAddBarcode, each recognised status is also recorded through
                    // SetError.NewError, with a short title, the full exception text and its
                    // message.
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

                    IsSaveShelvesBusy = false;
                    // The value 0 is shared by the busy case, the failure case and a server result
                    // of 0.
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    // Other exceptions are recorded with the method name as the title.
                    SetError.NewError("SaveShelves", ex?.ToString(), ex.Message);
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
        /// Runs an invoice search with every filter passed as a query string value and returns the
        /// server's XML result loaded into a new DataSet. It returns null when busy or on failure.
        /// Every argument is forwarded unchanged, including empty strings.
        /// </summary>
        public async Task<DataSet> SearchInvoices(string DotIDs, string CusName, string CusCode, string SupName, string SupCode, string DateFrom, string DateTo, string WarIDs, string War2IDs, string BRWID, string USERNAME)
        {
            if (!IsSearchInvoicesBusy)
            {
                // The flag guards only this search; the other methods keep their own flags, so a
                // shelf search can run while this one is pending.
                IsSearchInvoicesBusy = true;
                try
                {
                    SearchInvoicesRequest = new RestRequest("SearchInvoices", Method.GET);
                    // This template replaces the constructor's resource. Each {Name} token is
                    // filled by the AddUrlSegment call with the same name below; for example,
                    // BRWID "3" turns {BRWID} into BRWID=3 within the query.
                    SearchInvoicesRequest.Resource = "SearchInvoices?DotIDs={DotIDs}&CusName={CusName}&CusCode={CusCode}&SupName={SupName}&SupCode={SupCode}&DateFrom={DateFrom}&DateTo={DateTo}&WarIDs={WarIDs}&War2IDs={War2IDs}&BRWID={BRWID}&USERNAME={USERNAME}";
                    // Each segment name must match its token in the template for the value to be
                    // substituted.
                    SearchInvoicesRequest.AddUrlSegment("DotIDs", DotIDs);
                    SearchInvoicesRequest.AddUrlSegment("CusName", CusName);
                    SearchInvoicesRequest.AddUrlSegment("CusCode", CusCode);
                    SearchInvoicesRequest.AddUrlSegment("SupName", SupName);
                    SearchInvoicesRequest.AddUrlSegment("SupCode", SupCode);
                    SearchInvoicesRequest.AddUrlSegment("DateFrom", DateFrom);
                    SearchInvoicesRequest.AddUrlSegment("DateTo", DateTo);
                    SearchInvoicesRequest.AddUrlSegment("WarIDs", WarIDs);
                    SearchInvoicesRequest.AddUrlSegment("War2IDs", War2IDs);
                    SearchInvoicesRequest.AddUrlSegment("BRWID", BRWID);
                    // USERNAME travels in the query like the filters; it is not set as a header on
                    // this request.
                    SearchInvoicesRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchInvoicesRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(SearchInvoicesRequest);
                    // The non-generic DeserializeObject overload returns object, hence the cast.
                    // An empty reply body yields null, and the dereference below then throws into
                    // the general catch.
                    GetSearchInvoicesResult result = (GetSearchInvoicesResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchInvoicesResult)));

                    // The flag is cleared before the XML is read, so a failure while loading the
                    // DataSet still leaves through the catch, which clears it again.
                    IsSearchInvoicesBusy = false;

                    // SearchInvoicesResult holds XML text, which ToString hands to ReadXml.
                    // ReadXml infers tables and columns from the elements because no schema is
                    // loaded first. An empty string has no root element, so ReadXml throws and the
                    // method returns null.
                    StringReader reader = new StringReader(result.SearchInvoicesResult.ToString());
                    DataSet reqSearchResults = new DataSet();
                    reqSearchResults.ReadXml(reader);
                    return reqSearchResults;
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
                    IsSearchInvoicesBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    SetError.NewError("SearchInvoices", ex?.ToString(), ex.Message);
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
        /// Searches shelves by code and notes text, along with the BRWID and USERNAME values, and
        /// returns the XML reply loaded into a DataSet. It returns null when busy or on failure. It
        /// mirrors SearchInvoices with a shorter query.
        /// </summary>
        public async Task<DataSet> SearchShelves(string Code, string Notes, string BRWID, string USERNAME)
        {
            if (!IsSearchShelvesBusy)
            {
                IsSearchShelvesBusy = true;
                try
                {
                    SearchShelvesRequest = new RestRequest("SearchShelves", Method.GET);
                    // For example, Code "A1", Notes "", BRWID "2" and USERNAME "u" produce
                    // SearchShelves?Code=A1&Notes=&BRWID=2&USERNAME=u, relative to the client's
                    // base URL.
                    SearchShelvesRequest.Resource = "SearchShelves?Code={Code}&Notes={Notes}&BRWID={BRWID}&USERNAME={USERNAME}";
                    SearchShelvesRequest.AddUrlSegment("Code", Code);
                    SearchShelvesRequest.AddUrlSegment("Notes", Notes);
                    SearchShelvesRequest.AddUrlSegment("BRWID", BRWID);
                    SearchShelvesRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchShelvesRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(SearchShelvesRequest);
                    GetSearchShelvesResult result = (GetSearchShelvesResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchShelvesResult)));

                    IsSearchShelvesBusy = false;

                    // The reply field is read as XML text into a fresh DataSet whose schema is
                    // inferred from the content.
                    StringReader reader = new StringReader(result.SearchShelvesResult.ToString());
                    DataSet reqSearchResults = new DataSet();
                    reqSearchResults.ReadXml(reader);
                    return reqSearchResults;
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

                    IsSearchShelvesBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    SetError.NewError("SearchShelves", ex?.ToString(), ex.Message);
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
        /// Fetches the lines of one document identified by DOCID and returns them as a DataSet
        /// loaded from the XML in the reply. It returns null when busy or on failure.
        /// </summary>
        public async Task<DataSet> GetWMSInvoiceLines(string DOCID)
        {
            if (!IsWMSInvoiceLinesBusy)
            {
                // This flag is separate from the search flags, so fetching lines does not block a
                // pending search.
                IsWMSInvoiceLinesBusy = true;
                try
                {
                    WMSInvoiceLinesRequest = new RestRequest("GetWMSInvoiceLines", Method.GET);
                    WMSInvoiceLinesRequest.Resource = "GetWMSInvoiceLines?DOCID={DOCID}";
                    // DOCID is the only parameter; for DOCID "42" the request goes to
                    // GetWMSInvoiceLines?DOCID=42.
                    WMSInvoiceLinesRequest.AddUrlSegment("DOCID", DOCID);
                    WMSInvoiceLinesRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(WMSInvoiceLinesRequest);
                    WMSInvoiceLinesResult result = (WMSInvoiceLinesResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(WMSInvoiceLinesResult)));
                    
                    IsWMSInvoiceLinesBusy = false;

                    // GetWMSInvoiceLinesResult carries the lines as XML text, and ReadXml builds
                    // tables and columns from the element structure of that text.
                    StringReader reader = new StringReader(result.GetWMSInvoiceLinesResult.ToString());
                    DataSet dsWMSInvoiceLines = new DataSet();
                    dsWMSInvoiceLines.ReadXml(reader);
                    return dsWMSInvoiceLines;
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
                    
                    IsWMSInvoiceLinesBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    IsWMSInvoiceLinesBusy = false;
                    // Here the flag is cleared before the error is recorded, the reverse of the
                    // order in the other handlers; both still run before the return.
                    SetError.NewError("GetWMSInvoiceLines", ex?.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sends a WMSInvoice entity, with its header fields and its Lines collection, to the
        /// PostMobInsertWMSInvoiceFromPC endpoint. It returns the integer
        /// InsertWMSInvoiceFromPCResult, or 0 when busy or on failure.
        /// </summary>
        public async Task<int> PostWMSInvoice(Entities.WMSInvoice wmsinvoice)
        {
            if (!IsPostWMSInvoiceBusy)
            {
                // While this flag is set, a second post returns 0 immediately, so a repeated call
                // during a slow response sends nothing.
                IsPostWMSInvoiceBusy = true;
                try
                {
                    PostWMSInvoiceRequest = new RestRequest("PostMobInsertWMSInvoiceFromPC", Method.POST);
                    PostWMSInvoiceRequest.Resource = "PostMobInsertWMSInvoiceFromPC";
                    PostWMSInvoiceRequest.Timeout = 100000;
                    PostWMSInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The entity is copied into an anonymous object under the key wmsinvoice, so
                    // only the properties listed here are sent, each under its own name. A
                    // property added to WMSInvoice is not posted until it is also listed here.
                    // Lines is passed as is and serialized with the structure of its element type.
                    PostWMSInvoiceRequest.AddJsonBody(new
                    {
                        wmsinvoice = new
                        {
                            wmsinvoice.ID,
                            wmsinvoice.Device,
                            wmsinvoice.Type,
                            wmsinvoice.Payment,
                            wmsinvoice.ShippingMethodID,
                            wmsinvoice.CustomerID,
                            wmsinvoice.AddressID,
                            wmsinvoice.SupplierID,
                            wmsinvoice.SupAddressID,
                            wmsinvoice.Date,
                            wmsinvoice.Time,
                            wmsinvoice.SerID,
                            wmsinvoice.SerNumber,
                            wmsinvoice.SellerID,
                            wmsinvoice.isMail,
                            wmsinvoice.isPrint,
                            wmsinvoice.Notes,
                            wmsinvoice.Discount,
                            wmsinvoice.DiscountPercentage,
                            wmsinvoice.CounterID,
                            wmsinvoice.CountNum,
                            wmsinvoice.Description,
                            wmsinvoice.WarehouseID,
                            wmsinvoice.DeliveryWarehouseID,
                            wmsinvoice.String0,
                            wmsinvoice.String1,
                            wmsinvoice.String2,
                            wmsinvoice.String3,
                            wmsinvoice.String4,
                            wmsinvoice.String5,
                            wmsinvoice.String6,
                            wmsinvoice.Number0,
                            wmsinvoice.Number1,
                            wmsinvoice.Number2,
                            wmsinvoice.Number3,
                            wmsinvoice.Number4,
                            wmsinvoice.Number5,
                            wmsinvoice.Number6,
                            wmsinvoice.bool0,
                            wmsinvoice.bool1,
                            wmsinvoice.bool2,
                            wmsinvoice.bool3,
                            wmsinvoice.bool4,
                            wmsinvoice.bool5,
                            wmsinvoice.Date0,
                            wmsinvoice.Date1,
                            wmsinvoice.Date2,
                            wmsinvoice.isCancelRules,
                            wmsinvoice.isInProgress,
                            wmsinvoice.CreatedUsername,
                            wmsinvoice.UpdatedUsername,
                            wmsinvoice.LastDevice,
                            wmsinvoice.isSystem,
                            wmsinvoice.SystemNotes,
                            wmsinvoice.Status,
                            wmsinvoice.Source,
                            wmsinvoice.FirstInvoiceID,
                            wmsinvoice.fromMerge,
                            wmsinvoice.Lines,
                            wmsinvoice.DepartmentID,
                            wmsinvoice.DeliveryDepartmentID
                        }
                    });

                    IRestResponse response = await client.ExecuteTaskAsync(PostWMSInvoiceRequest);
                    GetPostWMSInvoiceResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostWMSInvoiceResult>(response.Content));

                    IsPostWMSInvoiceBusy = false;
                    // A null or unreadable reply makes this line throw, which the general catch
                    // turns into 0.
                    return result.InsertWMSInvoiceFromPCResult;
                }
                catch (WebException ex)
                {
                    // Transport errors are only printed to the console here, and other statuses
                    // print nothing; nothing is passed to SetError.NewError.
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
                    Console.WriteLine(ex?.ToString());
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
        /// Serializes a DataSet of settings to JSON text and posts it as the data string to
        /// SaveMBSettings. It returns the integer SaveMBSettingsResult, or 0 when busy or on
        /// failure. The request shape matches SaveShelves.
        /// </summary>
        public async Task<int> SaveMBSettings(DataSet dataSet)
        {
            if (!IsSaveMBSettingsBusy)
            {
                IsSaveMBSettingsBusy = true;
                try
                {
                    // As in SaveShelves, the DataSet becomes indented JSON text keyed by table
                    // name, which is then embedded as a string value rather than a nested object.
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);
                    SaveMBSettingsRequest = new RestRequest("SaveMBSettings", Method.POST);
                    SaveMBSettingsRequest.Resource = "SaveMBSettings";
                    SaveMBSettingsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveMBSettingsRequest.AddJsonBody(new { data });
                    SaveMBSettingsRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(SaveMBSettingsRequest);
                    SaveMBSettingsRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveMBSettingsRequestResult>(response.Content));

                    IsSaveMBSettingsBusy = false;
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
                    SetError.NewError("SaveTablesSync", ex?.ToString(), ex.Message);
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
        /// Reports an error to the server through a GET whose query carries the type, the error
        /// text and a message. It returns 1 when the reply status is 200 OK, and 0 otherwise, when
        /// busy, or on any exception. The reply body is never read.
        /// </summary>
        public async Task<int> SetMobileError(string Type, string Error, string message)
        {
            if (!IsSetErrorBusy)
            {
                IsSetErrorBusy = true;
                try
                {
                    SetErrorRequest = new RestRequest("GetMobSetError", Method.GET);
                    // The third token is named Message while the parameter is message; the segment
                    // call below maps the one to the other.
                    SetErrorRequest.Resource = "GetMobSetError?Type={Type}&Error={Error}&Message={Message}";
                    SetErrorRequest.AddUrlSegment("Type", Type);
                    SetErrorRequest.AddUrlSegment("Error", Error);
                    SetErrorRequest.AddUrlSegment("Message", message);
                    SetErrorRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(SetErrorRequest);
                    // The flag is cleared as soon as the response arrives, before the status is
                    // checked.
                    IsSetErrorBusy = false;
                    // Only HttpStatusCode.OK counts as success. Any other status, including other
                    // 2xx codes such as 204, and a response with no HTTP status at all, returns 0.
                    if (response.StatusCode == HttpStatusCode.OK)
                        return 1;
                    else
                        return 0;
                }
                catch (WebException ex)
                {
                    // Errors in this method are printed to the console only; none is passed to
                    // SetError.NewError.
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
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Calls the CheckMobileConnection endpoint and returns the integer it sends back, or 0
        /// when busy or on failure. A server reply of 0 and a failed call therefore give the same
        /// result.
        /// </summary>
        public async Task<int> CheckMobileConnection()
        {
            if (!IsCheckMobileConnectionBusy)
            {
                // The flag keeps repeated checks from stacking up; a check started while one is
                // pending returns 0 without a request.
                IsCheckMobileConnectionBusy = true;
                try
                {
                    CheckMobileConnectionRequest = new RestRequest("CheckMobileConnection", Method.GET);
                    CheckMobileConnectionRequest.Resource = "CheckMobileConnection";
                    CheckMobileConnectionRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(CheckMobileConnectionRequest);
                    // The reply is read as JSON with a single result field. A body without that
                    // field deserializes with the field left at its default, which also comes back
                    // as 0.
                    GetCheckMobileConnectionResult result = (GetCheckMobileConnectionResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetCheckMobileConnectionResult)));

                    IsCheckMobileConnectionBusy = false;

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
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Follows the same request pattern as CheckMobileConnection, against the
        /// CheckBackOfficeConnection endpoint, returning the server's integer or 0.
        /// </summary>
        public async Task<int> CheckBackOfficeConnection()
        {
            if (!IsCheckBackOfficeConnectionBusy)
            {
                IsCheckBackOfficeConnectionBusy = true;
                try
                {
                    CheckBackOfficeConnectionRequest = new RestRequest("CheckBackOfficeConnection", Method.GET);
                    CheckBackOfficeConnectionRequest.Resource = "CheckBackOfficeConnection";
                    CheckBackOfficeConnectionRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(CheckBackOfficeConnectionRequest);
                    GetCheckBackOfficeConnectionResult result = (GetCheckBackOfficeConnectionResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetCheckBackOfficeConnectionResult)));

                    IsCheckBackOfficeConnectionBusy = false;

                    // The integer is returned exactly as the server sent it; no mapping to true or
                    // false happens here.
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
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Calls the RExTest endpoint with no parameters and returns the integer from its
        /// RExTestResult field, or 0 when busy or on failure.
        /// </summary>
        public async Task<int> RExTest()
        {
            if (!IsRExTestBusy)
            {
                IsRExTestBusy = true;
                try
                {
                    RExTestRequest = new RestRequest("RExTest", Method.GET);
                    RExTestRequest.Resource = "RExTest";
                    RExTestRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(RExTestRequest);
                    GetRexTestResult result = (GetRexTestResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetRexTestResult)));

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
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Calls the SENTest endpoint with no parameters and returns the integer SENTestResult, or
        /// 0 when busy or on failure. Its busy flag, request field and error handling are separate
        /// from RExTest, so both tests can be in flight at once.
        /// </summary>
        public async Task<int> SENTest()
        {
            if (!IsSENTestBusy)
            {
                IsSENTestBusy = true;
                try
                {
                    SENTestRequest = new RestRequest("SENTest", Method.GET);
                    SENTestRequest.Resource = "SENTest";
                    SENTestRequest.Timeout = 100000;
                    IRestResponse response = await client.ExecuteAsync(SENTestRequest);
                    GetSENTestResult result = (GetSENTestResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSENTestResult)));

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
            else
            {
                return 0;
            }
        }
    }
}
