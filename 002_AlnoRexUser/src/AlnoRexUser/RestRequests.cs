/*
 * Wraps a set of server endpoints as async methods that each build a RestSharp request on the
 * shared client, send it, deserialize the JSON reply with Newtonsoft.Json and return a DataSet, a
 * string or an int. Read calls take one string field out of the reply and parse it as XML into a
 * new DataSet. Write calls put their arguments, or a DataSet turned into JSON text, into a JSON
 * body. Most methods have their own busy flag: a call made while it is set returns null or 0 at
 * once, and every path that ran the request clears the flag again. Failures never reach the caller
 * as exceptions; they go to the console, some also to SetError.NewError, and the method returns
 * the same null or 0 that a busy call gets.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Data;
using System.IO;
using System.Threading.Tasks;

namespace AlnoRexUser
{
    namespace Functions
    {
        public partial class RestRequests
        {
            #region GET
            #region ITEM DETAILS
            /// <summary>
            /// Fetches one item's details as a DataSet. The itemID goes into the query string, and
            /// the reply's GetItemDetailsResult field is read as XML, with tables and columns
            /// inferred by DataSet.ReadXml from whatever elements the server sends. Null comes back
            /// when an earlier call is still running and on any network or parse failure, so null
            /// alone does not tell the caller which of these happened.
            /// </summary>
            public async Task<DataSet> GetItemDetails(string itemID)
            {
                // A call made while the flag is true sends nothing and falls to the final else,
                // returning null with nothing logged.
                if (IsGetItemDetailsBusy == false)
                {
                    IsGetItemDetailsBusy = true;
                    try
                    {
                        // The request is kept in a shared field and rebuilt on every call. The
                        // Resource set next replaces the name given to the constructor, so only
                        // the template form is sent.
                        ItemDetailsRequest = new RestRequest("GetItemDetails", Method.GET);
                        // The {itemID} placeholder is filled by the AddUrlSegment call with the
                        // same name, so the two names must match for the value to be substituted.
                        ItemDetailsRequest.Resource = "GetItemDetails?itemID={itemID}";
                        ItemDetailsRequest.AddUrlSegment("itemID", itemID);
                        // RestSharp reads Timeout in milliseconds, so this request may wait up to
                        // 100 seconds.
                        ItemDetailsRequest.Timeout = 100000;
                        var response = await client.ExecuteAsync(ItemDetailsRequest);
                        // Parsing runs as a separate task and the awaited object is cast with as.
                        // If parsing yields no object, or the field is absent, the ToString call
                        // below throws and the general catch returns null.
                        var result = await Task.Factory.StartNew(() => { return JsonConvert.DeserializeObject(response.Content, typeof(ItemDetailsResult)); }) as ItemDetailsResult;
                        // The flag is cleared before the XML parse. If ReadXml then throws, the
                        // general catch clears it again, so the flag is never left set.
                        IsGetItemDetailsBusy = false;
                        // The field must hold an XML document as text, and its ToString output is
                        // what ReadXml reads.
                        StringReader reader = new StringReader(result.GetItemDetailsResult.ToString());
                        DataSet dsItemDetails = new DataSet();
                        // The schema is inferred from the XML itself, so callers should check that
                        // the tables they expect exist before indexing them.
                        dsItemDetails.ReadXml(reader);
                        return dsItemDetails;
                    }
                    catch (System.Net.WebException ex)
                    {
                        // Only these three WebException statuses are logged and reported through
                        // SetError, each with a fixed title. Any other status goes straight to the
                        // flag reset and the null return.
                        if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                        {
                            Console.WriteLine("Connection canceled (timeout)");
                            // NewError receives a title, the full exception text and the short
                            // message, in that order.
                            SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                        }
                        else
                        if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                        {
                            Console.WriteLine("Can't connect to server");
                            SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                        }
                        else
                        if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                        {
                            Console.WriteLine("Timeout");
                            SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                        }
                        // Every WebException ends here with the flag cleared and null returned,
                        // whether it was reported or not.
                        IsGetItemDetailsBusy = false;
                        return null;
                    }
                    catch (Exception ex)
                    {
                        // Every other failure is logged with its full text, including a null
                        // result, a missing field and malformed XML.
                        Console.WriteLine(ex?.ToString() ?? "");

                        IsGetItemDetailsBusy = false;
                        
                        // Reported under the endpoint name, with the full text and the message.
                        SetError.NewError("GetItemDetails", ex?.ToString() ?? "", ex.Message);

                        return null;
                    }
                }
                else { return null; }
            }
            #endregion
            #region CUSTOMER DETAILS
            /// <summary>
            /// Same flow as GetItemDetails against the GetMobCustomerDetails endpoint, keyed by
            /// cusID and reading the GetMobCustomerDetailsResult field as XML. Because it has its
            /// own busy flag, it can run alongside an item lookup but not alongside another
            /// customer lookup.
            /// </summary>
            public async Task<DataSet> GetCustomerDetails(string cusID)
            {
                if (IsGetCustomerDetailsBusy == false)
                {
                    IsGetCustomerDetailsBusy = true;
                    try
                    {
                        CustomersDetailsRequest = new RestRequest("GetMobCustomerDetails", Method.GET);
                        CustomersDetailsRequest.Resource = "GetMobCustomerDetails?cusID={cusID}";
                        // The segment name cusID matches the {cusID} placeholder in the template
                        // above.
                        CustomersDetailsRequest.AddUrlSegment("cusID", cusID);
                        CustomersDetailsRequest.Timeout = 100000;

                        var response = await client.ExecuteAsync(CustomersDetailsRequest);
                        var result = await Task.Factory.StartNew(() => { return JsonConvert.DeserializeObject(response.Content, typeof(CustomerDetailsResult)); }) as CustomerDetailsResult; ;
                        // Cleared before the XML parse, as in GetItemDetails. Both catches clear
                        // it as well.
                        IsGetCustomerDetailsBusy = false;
                        StringReader reader = new StringReader(result.GetMobCustomerDetailsResult.ToString());
                        DataSet dsCusDetails = new DataSet();
                        dsCusDetails.ReadXml(reader);
                        return dsCusDetails;
                    }
                    catch (System.Net.WebException ex)
                    {
                        if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                        {
                            Console.WriteLine("Connection canceled (timeout)");
                            SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                        }
                        else
                        if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                        {
                            Console.WriteLine("Can't connect to server");
                            SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                        }
                        else
                        if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                        {
                            Console.WriteLine("Timeout");
                            SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                        }
                        // Statuses other than the three above also return null here, with no
                        // SetError report.
                        IsGetCustomerDetailsBusy = false;
                        return null;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex?.ToString() ?? "");

                        IsGetCustomerDetailsBusy = false;
                        
                        // Filed under the endpoint name GetMobCustomerDetails, not under the
                        // method name.
                        SetError.NewError("GetMobCustomerDetails", ex?.ToString() ?? "", ex.Message);

                        return null;
                    }
                }
                else { return null; }
            }
            #endregion
            #region FILLMOBILECOMBOBOX
            /// <summary>
            /// Asks the FillMobileCombobox endpoint for the given columns of the given table and
            /// returns the XML reply as a DataSet. Unlike the methods around it, it sets its busy
            /// flag but never tests it. Overlapping calls therefore all send requests, and each one
            /// clears the flag when it finishes, even while another is still in flight.
            /// </summary>
            public async Task<DataSet> FillMobileCombobox(string columns, string table)
            {
                // Set without a check first, so it does not block a second call to this method.
                IsFillMobileComboboxBusy = true;
                try
                {
                    // Each call rebuilds this shared field before sending it.
                    FillMobileComboboxRequest = new RestRequest("FillMobileCombobox", Method.GET);
                    // Both placeholders are filled by name, so only the names have to match the
                    // AddUrlSegment calls below, not their order.
                    FillMobileComboboxRequest.Resource = "FillMobileCombobox?columns={columns}&table={table}";
                    FillMobileComboboxRequest.AddUrlSegment("columns", columns);
                    FillMobileComboboxRequest.AddUrlSegment("table", table);
                    FillMobileComboboxRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(FillMobileComboboxRequest);
                    // The typed result must carry a FillMobileComboboxResult field holding XML
                    // text. Without that field, the read below throws into the general catch.
                    var result = await Task.Factory.StartNew(() => { return JsonConvert.DeserializeObject(response.Content, typeof(GetFillMobileComboboxResult)); }) as GetFillMobileComboboxResult;
                    IsFillMobileComboboxBusy = false;
                    StringReader reader = new StringReader(result.FillMobileComboboxResult.ToString());
                    DataSet reqFillMobileCombobox = new DataSet();
                    reqFillMobileCombobox.ReadXml(reader);
                    return reqFillMobileCombobox;
                }
                catch (System.Net.WebException ex)
                {
                    if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        // The columns and table values are added to the message so a failed
                        // request can be traced to its exact arguments.
                        SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message + " Columns :" + columns + " Table :" + table);
                    }
                    else
                    if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message + " Columns :" + columns + " Table :" + table);
                    }
                    else
                    if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message + " Columns :" + columns + " Table :" + table);
                    }
                    // Statuses other than the three above reach here without a report.
                    IsFillMobileComboboxBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");

                    // Reported under the method name, with the columns and table added to the
                    // message.
                    SetError.NewError("FillMobileCombobox", ex?.ToString() ?? "", ex.Message + " Columns :" + columns + " Table :" + table);
                    
                    IsFillMobileComboboxBusy = false;
                    return null;
                }
            }
            #endregion
            #region FILLBACKOFFICECOMBOBOX
            /// <summary>
            /// Same request shape as FillMobileCombobox, sent to the FillBackOfficeCombobox
            /// endpoint, but guarded: a call made while the flag is set returns null without
            /// sending anything.
            /// </summary>
            public async Task<DataSet> FillBackOfficeCombobox(string columns, string table)
            {
                if (IsFillBackOfficeComboboxBusy == false)
                {
                    IsFillBackOfficeComboboxBusy = true;
                    try
                    {
                        FillBackOfficeComboboxRequest = new RestRequest("FillBackOfficeCombobox", Method.GET);
                        FillBackOfficeComboboxRequest.Resource = "FillBackOfficeCombobox?columns={columns}&table={table}";
                        FillBackOfficeComboboxRequest.AddUrlSegment("columns", columns);
                        FillBackOfficeComboboxRequest.AddUrlSegment("table", table);
                        FillBackOfficeComboboxRequest.Timeout = 100000;

                        var response = await client.ExecuteAsync(FillBackOfficeComboboxRequest);
                        // The reply is read into its own result type. Its
                        // FillBackOfficeComboboxResult field must hold XML text.
                        var result = await Task.Factory.StartNew(() => { return JsonConvert.DeserializeObject(response.Content, typeof(GetFillBackOfficeComboboxResult)); }) as GetFillBackOfficeComboboxResult;
                        IsFillBackOfficeComboboxBusy = false;
                        StringReader reader = new StringReader(result.FillBackOfficeComboboxResult.ToString());
                        DataSet reqFillBackOfficeCombobox = new DataSet();
                        reqFillBackOfficeCombobox.ReadXml(reader);
                        return reqFillBackOfficeCombobox;
                    }
                    catch (System.Net.WebException ex)
                    {
                        if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                        {
                            Console.WriteLine("Connection canceled (timeout)");
                            SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message + " Columns :" + columns + " Table :" + table);
                        }
                        else
                        if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                        {
                            Console.WriteLine("Can't connect to server");
                            SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message + " Columns :" + columns + " Table :" + table);
                        }
                        else
                        if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                        {
                            Console.WriteLine("Timeout");
                            SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message + " Columns :" + columns + " Table :" + table);
                        }
                        // Every WebException, reported or not, clears the flag and returns null.
                        IsFillBackOfficeComboboxBusy = false;
                        return null;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex?.ToString() ?? "");

                        SetError.NewError("FillBackOfficeCombobox", ex?.ToString() ?? "", ex.Message + " Columns :" + columns + " Table :" + table);

                        IsFillBackOfficeComboboxBusy = false;
                        return null;
                    }
                }
                else { return null; }

            }
            #endregion
            #region GET BACK OFFICE SETTINGS COMBOBOXES
            /// <summary>
            /// Fetches the GetBackOfficeSettingsComboboxes endpoint with no parameters and returns
            /// its XML reply as a DataSet whose tables are whatever the XML describes. Failures and
            /// busy calls return null.
            /// </summary>
            public async Task<DataSet> GetBackOfficeSettingsComboboxes()
            {
                if (IsGetBackOfficeSettingsComboboxes == false)
                {
                    IsGetBackOfficeSettingsComboboxes = true;
                    try
                    {
                        GetBackOfficeSettingsComboboxesRequest = new RestRequest("GetBackOfficeSettingsComboboxes", Method.GET);
                        // The resource has no placeholder, so no AddUrlSegment call is needed.
                        GetBackOfficeSettingsComboboxesRequest.Resource = "GetBackOfficeSettingsComboboxes";
                        GetBackOfficeSettingsComboboxesRequest.Timeout = 100000;

                        var response = await client.ExecuteAsync(GetBackOfficeSettingsComboboxesRequest);
                        var result = await Task.Factory.StartNew(() => { return JsonConvert.DeserializeObject(response.Content, typeof(BackOfficeSettingsComboboxesRequestResult)); }) as BackOfficeSettingsComboboxesRequestResult;
                        // Cleared before the XML parse; both catches clear it as well.
                        IsGetBackOfficeSettingsComboboxes = false;
                        StringReader reader = new StringReader(result.GetBackOfficeSettingsComboboxesResult.ToString());
                        DataSet reqBackOfficeSettingsComboboxesRequestResult = new DataSet();
                        reqBackOfficeSettingsComboboxesRequestResult.ReadXml(reader);
                        return reqBackOfficeSettingsComboboxesRequestResult;
                    }
                    catch (System.Net.WebException ex)
                    {
                        if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                        {
                            Console.WriteLine("Connection canceled (timeout)");
                            SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                        }
                        else
                        if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                        {
                            Console.WriteLine("Can't connect to server");
                            SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                        }
                        else
                        if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                        {
                            Console.WriteLine("Timeout");
                            SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                        }
                        IsGetBackOfficeSettingsComboboxes = false;
                        return null;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex?.ToString() ?? "");
                        // Reported under the label GetBrowser, not under this method's name, so
                        // logs for this failure have to be searched by that label.
                        SetError.NewError("GetBrowser", ex?.ToString() ?? "", ex.Message);

                        IsGetBackOfficeSettingsComboboxes = false;
                        return null;
                    }
                }
                else { IsGetBackOfficeSettingsComboboxes = false; return null; }

            }
            #endregion
            #region ADD BARCODE
            /// <summary>
            /// Posts a new barcode for an item to PostMobInsertBarcode and returns the reply's
            /// InsertBarcodeResult string. The JSON body nests the values under myRequest: Barcode
            /// goes out as cusAFM, Package as the decimal cusPackage, and itemID inside myItem as
            /// CmLAcc. Null comes back when busy or on any failure, and these failures are written
            /// only to the console, not to SetError.
            /// </summary>
            public async Task<string> PostAddBarcode(string itemID, string Barcode, string Package)
            {
                if (IsPostAddBarcodeBusy == false)
                {
                    IsPostAddBarcodeBusy = true;
                    try
                    {
                        // The item is wrapped in an object with a single CmLAcc field so that it
                        // serializes as a nested JSON object; itemID "42" gives {"CmLAcc":"42"}.
                        var myItem = new { CmLAcc = itemID };
                        PostAddBarcodeRequest = new RestRequest("PostMobInsertBarcode", Method.POST);
                        PostAddBarcodeRequest.Resource = "PostMobInsertBarcode";
                        PostAddBarcodeRequest.Timeout = 100000;
                        // Declares a JSON content type. AddJsonBody below turns the anonymous
                        // object into the request body.
                        PostAddBarcodeRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                        // decimal.Parse follows the current culture and throws on null or
                        // non-numeric text. That sends control to the general catch, which returns
                        // null before any request is made. For example, Package "3" with itemID
                        // "42" gives
                        // {"myRequest":{"cusAFM":...,"cusPackage":3,"myItem":{"CmLAcc":"42"}}}.
                        PostAddBarcodeRequest.AddJsonBody(new { myRequest = new { cusAFM = Barcode, cusPackage = decimal.Parse(Package), myItem = myItem } });
                        
                        var response = await client.ExecuteTaskAsync(PostAddBarcodeRequest);
                        // Generic deserialization returns the typed result, so no cast is needed.
                        // A null result makes the field read below throw into the general catch.
                        var result = await Task.Factory.StartNew(() =>  JsonConvert.DeserializeObject<GetPostAddBarcodeResult>(response.Content));
                        IsPostAddBarcodeBusy = false;
                        return result.InsertBarcodeResult;
                    }
                    catch (System.Net.WebException ex)
                    {
                        // These statuses are only written to the console. Nothing in this method
                        // reports through SetError.
                        if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                        else
                        if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                        else
                        if (ex.Status == System.Net.WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                        IsPostAddBarcodeBusy = false;
                        return null;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex?.ToString() ?? "");
                        IsPostAddBarcodeBusy = false;
                        return null;
                    }
                }
                else { return null; }
            }
            #endregion
            #region CREATE NEW CUSTOMER
            /// <summary>
            /// Sends a new customer record to PostMobCreateCustomer and reduces the reply to a
            /// flag: "1" when the reply carries a CreateCustomerResult, "0" when it does not, and
            /// null when busy or on any failure. Profession and tax office go out as nested objects
            /// with a CmLAcc field; the remaining values are flat fields of myCustomer.
            /// </summary>
            public async Task<string> PostCreateCustomer(string name, string afm, string fpa, string profession, string taxoffice, string address, string city, string zip, string phone1, string phone2, string mobile, string email, bool ismember, string StreetNumber, string BranchNumber)
            {
                if (IsPostCreateCustomerBusy == false)
                {
                    IsPostCreateCustomerBusy = true;
                    try
                    {
                        var myProfession = new { CmLAcc = profession };
                        var myTaxOffice = new { CmLAcc = taxoffice };
                        // Built as a local rather than a shared field, so the request is not
                        // visible outside this call.
                        RestRequest PostCreateCustomerRequest = new RestRequest("PostMobCreateCustomer", Method.POST);
                        PostCreateCustomerRequest.Resource = "PostMobCreateCustomer";
                        PostCreateCustomerRequest.Timeout = 100000;
                        PostCreateCustomerRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                        // cusID is always sent as the fixed text "new null". Some parameter names
                        // differ from their JSON names: phone1 goes out as cusDDTel, phone2 as
                        // cusOtherTel, mobile as cusMobTel and ismember as the boolean
                        // cusIsMember.
                        PostCreateCustomerRequest.AddJsonBody(new { myCustomer = new { cusID = "new null", cusName = name, cusFPA = fpa, cusAFM = afm, cusProfession = myProfession, cusTaxOffice = myTaxOffice, cusAddress = address, cusZip = zip, cusCity = city, cusDDTel = phone1, cusOtherTel = phone2, cusMobTel = mobile, cusEmail = email, cusIsMember = ismember, StreetNumber = StreetNumber, BranchNumber = BranchNumber } });
                        var response = await client.ExecuteTaskAsync(PostCreateCustomerRequest);
                        var result = await Task.Factory.StartNew(() => { return JsonConvert.DeserializeObject<PostCreateCustomerResult>(response.Content); });
                        IsPostCreateCustomerBusy = false;
                        // Only the presence of CreateCustomerResult is tested and its content is
                        // dropped. Null and "0" mean different things: null is a busy call or a
                        // failed exchange, while "0" is a parsed reply without the field.
                        return result.CreateCustomerResult == null ? "0" : "1";
                    }
                    catch (System.Net.WebException ex)
                    {
                        if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                        else
                        if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                        else
                        if (ex.Status == System.Net.WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                        IsPostCreateCustomerBusy = false;
                        return null;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex?.ToString() ?? "");
                        IsPostCreateCustomerBusy = false;
                        return null;
                    }
                }
                else { return null; }
            }
            #endregion
            #region GET CUSTOMER BY AADE
            /// <summary>
            /// Looks up a customer by the AFM value through a GET query and returns the ToString
            /// text of the reply's GetCustomerByAADEResult field, whose type decides what that text
            /// looks like. Null comes back when busy or on any failure, including a reply without
            /// the field.
            /// </summary>
            public async Task<string> GetCustomerByAADE(string AFM)
            {
                if (IsPostGetCustomerByAADEBusy == false)
                {
                    IsPostGetCustomerByAADEBusy = true;
                    try
                    {
                        // A local request; despite the Post prefix in its name, it is sent as a
                        // GET.
                        RestRequest PostGetCustomerByAADERequest = new RestRequest("GetCustomerByAADE", Method.GET);
                        PostGetCustomerByAADERequest.Resource = "GetCustomerByAADE?AFM={AFM}";
                        // The segment name AFM matches the {AFM} placeholder in the resource
                        // template.
                        PostGetCustomerByAADERequest.AddUrlSegment("AFM", AFM);
                        PostGetCustomerByAADERequest.Timeout = 100000;

                        var response = await client.ExecuteTaskAsync(PostGetCustomerByAADERequest);
                        var result = await Task.Factory.StartNew(() => { return JsonConvert.DeserializeObject<PostGetCustomerByAADEResult>(response.Content); });
                        IsPostGetCustomerByAADEBusy = false;
                        // Calling ToString on a null field throws, and the general catch turns
                        // that into null.
                        return result.GetCustomerByAADEResult.ToString();
                    }
                    catch (System.Net.WebException ex)
                    {
                        if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                        else
                        if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                        else
                        if (ex.Status == System.Net.WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                        IsPostGetCustomerByAADEBusy = false;
                        return null;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex?.ToString() ?? "");
                        IsPostGetCustomerByAADEBusy = false;
                        return null;
                    }
                }
                else { return null; }
            }
            #endregion 
            #endregion
            #region POST
            #region SaveLinkShippingPayment
            /// <summary>
            /// Turns the whole DataSet into JSON text, posts it as the single string field
            /// arrayToStringResult, and returns the integer SaveLinkShippingPaymentResult from the
            /// reply. Zero comes back when busy or on any failure, so a server reply of 0 cannot be
            /// told apart from those cases.
            /// </summary>
            public async Task<int> SaveLinkShippingPayment(DataSet dataSet)
            {
                if (IsSaveLinkShippingPaymentBusy == false)
                {
                    IsSaveLinkShippingPaymentBusy = true;
                    try
                    {
                        // Json.NET writes a DataSet as an object keyed by table name, with each
                        // table as an array of row objects. A table T with one row A=1 becomes
                        // {"T":[{"A":1}]}, spread over several lines by Formatting.Indented.
                        string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);
                        SaveLinkShippingPaymentRequest = new RestRequest("SaveLinkShippingPayment", Method.POST);
                        SaveLinkShippingPaymentRequest.Resource = "SaveLinkShippingPayment";
                        SaveLinkShippingPaymentRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                        // The JSON text is sent as a string value, so it is encoded a second time
                        // inside the body. Its quotes arrive escaped, and the receiver must parse
                        // arrayToStringResult again to get the tables back.
                        SaveLinkShippingPaymentRequest.AddJsonBody(new { arrayToStringResult = data });
                        SaveLinkShippingPaymentRequest.Timeout = 100000;
                        var response = await client.ExecuteAsync(SaveLinkShippingPaymentRequest);
                        var result = await Task.Factory.StartNew(() => { return JsonConvert.DeserializeObject<SaveLinkShippingPaymentRequestResult>(response.Content); });
                        IsSaveLinkShippingPaymentBusy = false;
                        // The int field is read directly. A null result object throws here, and
                        // the general catch returns 0.
                        return result.SaveLinkShippingPaymentResult;
                    }
                    catch (System.Net.WebException ex)
                    {
                        if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                        {
                            Console.WriteLine("Connection canceled (timeout)");
                            SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                        }
                        else
                        if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                        {
                            Console.WriteLine("Can't connect to server");
                            SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                        }
                        else
                        if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                        {
                            Console.WriteLine("Timeout");
                            SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                        }
                        // Statuses other than the three above also return 0, with no report.
                        IsSaveLinkShippingPaymentBusy = false;
                        return 0;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex?.ToString() ?? "");

                        // Reported under the label SaveTablesSync, which SaveMBSettings also uses,
                        // so the label alone does not show which save failed.
                        SetError.NewError("SaveTablesSync", ex?.ToString() ?? "", ex.Message);
                        
                        IsSaveLinkShippingPaymentBusy = false;
                        return 0;
                    }
                }
                else { return 0; }
            }
            #endregion
            #region SaveMBSettings
            /// <summary>
            /// Same flow as SaveLinkShippingPayment against the SaveMBSettings endpoint. The
            /// DataSet travels as indented JSON text in arrayToStringResult, and the reply's
            /// SaveMBSettingsResult integer is returned, or 0 when busy or on failure.
            /// </summary>
            public async Task<int> SaveMBSettings(DataSet dataSet)
            {
                if (IsSaveMBSettingsBusy == false)
                {
                    IsSaveMBSettingsBusy = true;
                    try
                    {
                        string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);
                        SaveMBSettingsRequest = new RestRequest("SaveMBSettings", Method.POST);
                        SaveMBSettingsRequest.Resource = "SaveMBSettings";
                        SaveMBSettingsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                        SaveMBSettingsRequest.AddJsonBody(new { arrayToStringResult = data });
                        SaveMBSettingsRequest.Timeout = 100000;
                        var response = await client.ExecuteAsync(SaveMBSettingsRequest);
                        var result = await Task.Factory.StartNew(() => { return JsonConvert.DeserializeObject<SaveMBSettingsRequestResult>(response.Content); });
                        IsSaveMBSettingsBusy = false;
                        // A null result object throws here, and the general catch returns 0.
                        return result.SaveMBSettingsResult;
                    }
                    catch (System.Net.WebException ex)
                    {
                        if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled)
                        {
                            Console.WriteLine("Connection canceled (timeout)");
                            SetError.NewError("Connection canceled (timeout)", ex?.ToString() ?? "", ex.Message);
                        }
                        else
                        if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                        {
                            Console.WriteLine("Can't connect to server");
                            SetError.NewError("Can't connect to server", ex?.ToString() ?? "", ex.Message);
                        }
                        else
                        if (ex.Status == System.Net.WebExceptionStatus.Timeout)
                        {
                            Console.WriteLine("Timeout");
                            SetError.NewError("Timeout", ex?.ToString() ?? "", ex.Message);
                        }
                        IsSaveMBSettingsBusy = false;
                        return 0;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex?.ToString() ?? "");

                        // Shares the SaveTablesSync label with SaveLinkShippingPayment.
                        SetError.NewError("SaveTablesSync", ex?.ToString() ?? "", ex.Message);
                        
                        IsSaveMBSettingsBusy = false;
                        return 0;
                    }
                }
                else { return 0; }
            }
            #endregion
            #region POST REMOVE BARCODE
            /// <summary>
            /// Posts an item and barcode pair to PostMobRemoveBarcode and returns the integer
            /// RemoveBarcodeResult. The parameters take Barcode first, the reverse of
            /// PostAddBarcode, so callers must pass arguments in this order. Zero comes back when
            /// busy or on failure, and failures are only written to the console.
            /// </summary>
            public async Task<int> PostRemoveBarcode(string Barcode, string itemID)
            {
                if (IsPostRemoveBarcodeBusy == false)
                {
                    IsPostRemoveBarcodeBusy = true;
                    try
                    {
                        PostRemoveBarcodeRequest = new RestRequest("PostMobRemoveBarcode", Method.POST);
                        PostRemoveBarcodeRequest.Resource = "PostMobRemoveBarcode";
                        PostRemoveBarcodeRequest.Timeout = 100000;
                        PostRemoveBarcodeRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                        // The body is flat, {"itemID":...,"Barcode":...}, unlike the nested
                        // myRequest body of PostAddBarcode.
                        PostRemoveBarcodeRequest.AddJsonBody(new { itemID = itemID, Barcode = Barcode });
                        var response = await client.ExecuteTaskAsync(PostRemoveBarcodeRequest);
                        var result = await Task.Factory.StartNew(() => { return JsonConvert.DeserializeObject<GetPostRemoveBarcodeResult>(response.Content); });
                        IsPostRemoveBarcodeBusy = false;
                        // A null result object throws here, and the general catch returns 0.
                        return result.RemoveBarcodeResult;
                    }
                    catch (System.Net.WebException ex)
                    {
                        if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                        else
                        if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                        else
                        if (ex.Status == System.Net.WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                        IsPostRemoveBarcodeBusy = false;
                        return 0;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex?.ToString() ?? "");
                        IsPostRemoveBarcodeBusy = false;
                        return 0;
                    }
                }
                else { return 0; }
            }
            #endregion
            #region UPDATE ITEM ALTER CODES
            /// <summary>
            /// Posts a table of alternative codes, wrapped in a DataSet and sent as JSON text in
            /// arrayToStringResult, and returns the reply's UpdateItemAlterCodesResult string. Null
            /// comes back when busy or on failure.
            /// </summary>
            public async Task<string> UpdateItemAlterCodes(DataTable AlterCodes)
            {
                if (IsUpdateItemAlterCodesBusy == false)
                {
                    IsUpdateItemAlterCodesBusy = true;
                    try
                    {
                        DataSet dataSet = new DataSet();
                        // A copy is added because a DataTable can belong to only one DataSet;
                        // adding the caller's table directly throws if it already belongs to one.
                        // The copy also leaves the caller's table untouched.
                        dataSet.Tables.Add(AlterCodes.Copy());

                        // The copied table keeps its TableName, which becomes the key of its row
                        // array in the JSON text.
                        string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);
                        UpdateItemAlterCodesRequest = new RestRequest("UpdateItemAlterCodes", Method.POST);
                        UpdateItemAlterCodesRequest.Resource = "UpdateItemAlterCodes";
                        UpdateItemAlterCodesRequest.Timeout = 100000;
                        UpdateItemAlterCodesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                        UpdateItemAlterCodesRequest.AddJsonBody(new { arrayToStringResult = data });
                        var response = await client.ExecuteTaskAsync(UpdateItemAlterCodesRequest);
                        var result = await Task.Factory.StartNew(() => { return JsonConvert.DeserializeObject<GetUpdateItemAlterCodesResult>(response.Content); });
                        IsUpdateItemAlterCodesBusy = false;
                        // A null result object throws here, and the general catch returns null.
                        return result.UpdateItemAlterCodesResult;
                    }
                    catch (System.Net.WebException ex)
                    {
                        if (ex.Status == System.Net.WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                        else
                        if (ex.Status == System.Net.WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                        else
                        if (ex.Status == System.Net.WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                        IsUpdateItemAlterCodesBusy = false;
                        return null;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex?.ToString() ?? "");
                        IsUpdateItemAlterCodesBusy = false;
                        return null;
                    }
                }
                else { return null; }
            }

            #endregion
            #endregion
        }
    }
}
