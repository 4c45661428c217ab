/*
 * Sends save and create requests to a REST service for quality-check templates, PPE items, quality
 * attributes, lots, serial numbers, shelves and pallets, and declares the small private classes
 * that unwrap the service's JSON replies. Every method follows one path: test its own busy flag,
 * set it, build a POST RestRequest stored in a class field, attach a JSON body, execute it on the
 * shared client, deserialize the reply on a worker task into a one-property result class, clear
 * the flag and return that property. Caught failures become a sentinel return value and may also
 * be printed or passed to SetError.NewError. The busy flags and request fields are shared state of
 * the partial class, so a second call to the same method while the first is awaiting is turned
 * away, not queued.
 */
using System;
using System.Data;
using System.Net;
using System.Threading.Tasks;
using AlnoRexWMS.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RestSharp;
using Method = RestSharp.Method;
namespace AlnoRexWMS.Functions
{
    public partial class RestRequests
    {
        #region Save QualityCheck Template
        /// <summary>
        /// Posts a DataSet to the SaveQualityCheckTemplate endpoint and returns the string the
        /// service puts under SaveQualityCheckTemplateResult. Unlike the int-returning savers
        /// below, failures also come back as text: "2#" followed by the exception message, or
        /// "2#Busy" when a call is already running, so callers must look at the prefix rather than
        /// test for zero.
        /// </summary>
        public async Task<string> SaveQualityCheckTemplate(DataSet dataSet)
        {
            // IsSaveQualityCheckTemplateBusy is set before the first await and cleared on every
            // exit from the try block, so a call that arrives while the request is in flight goes
            // straight to the else branch.
            if (!IsSaveQualityCheckTemplateBusy)
            {
                IsSaveQualityCheckTemplateBusy = true;
                try
                {
                    // The whole DataSet becomes one indented JSON string. For example, a DataSet
                    // with a table T holding one row whose column A is 1 becomes an object whose
                    // key T maps to an array with one object {"A": 1}, spread over several
                    // indented lines.
                    string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);
                    SaveQualityCheckTemplateRequest = new RestRequest("SaveQualityCheckTemplate", Method.POST);
                    SaveQualityCheckTemplateRequest.Resource = "SaveQualityCheckTemplate";
                    SaveQualityCheckTemplateRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The JSON text is sent as the value of a single JsonOrderData property, so
                    // the body holds JSON escaped inside a JSON string, and the receiving side
                    // must parse that value a second time to get the tables back.
                    SaveQualityCheckTemplateRequest.AddJsonBody(new { JsonOrderData = data });
                    // RestSharp timeouts are in milliseconds, so 100000 gives the request 100
                    // seconds.
                    SaveQualityCheckTemplateRequest.Timeout = 100000;
                    // The request lives in a class field and is replaced on every call; the busy
                    // flag keeps a second call from replacing it while this one awaits.
                    var restResponse = await client.ExecuteAsync(SaveQualityCheckTemplateRequest);

                    IRestResponse response = restResponse;
                    // Deserialization runs on a thread-pool task and is awaited. The reply must be
                    // an object whose key matches the result property, e.g.
                    // {"SaveQualityCheckTemplateResult":"1"} yields "1". An empty or missing body
                    // makes this line or the next read throw, which the general catch turns into
                    // the "2#" string.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveQualityCheckTemplateRequestResult>(response.Content));

                    IsSaveQualityCheckTemplateBusy = false;

                    return result.SaveQualityCheckTemplateResult;
                }
                catch (WebException ex)
                {
                    // Only three WebException statuses get a message of their own; any other
                    // status is neither printed nor reported, but still clears the flag and
                    // returns the error string.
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
                    IsSaveQualityCheckTemplateBusy = false;
                    // Callers can split on the first # to separate the prefix from the raw
                    // exception message that follows it.
                    return "2#" + ex.Message;
                }
                catch (Exception ex)
                {
                    // Any other exception, including a failed deserialization or a null result, is
                    // printed in full and reported under the fixed label
                    // SaveQualityCheckTemplateSync.
                    Console.WriteLine(ex?.ToString());
                    SetError.NewError("SaveQualityCheckTemplateSync", ex?.ToString(), ex.Message);
                    IsSaveQualityCheckTemplateBusy = false;
                    return "2#" + ex.Message;
                }
            }
            else
            {
                // The busy path leaves the flag untouched, because the running call still holds it
                // and clears it on its own exit.
                return "2#Busy";
            }

        }
        #endregion

        #region Save  async  PPE
        /// <summary>
        /// Posts PPEHID and IDs to SaveItemsPPE and returns the int under SaveItemsPPEResult. Every
        /// failure and the busy case return 0, so a caller cannot tell them apart from a zero sent
        /// by the service. Nothing here goes to SetError; problems only reach the console.
        /// </summary>
        public async Task<int> SaveItemsPPE(string PPEHID, string IDs)
        {
            if (!SaveItemsPPEBusy)
            {
                SaveItemsPPEBusy = true;
                try
                {
                    SaveItemsPPERequest = new RestRequest("SaveItemsPPE", Method.POST);            
                    SaveItemsPPERequest.Resource = "SaveItemsPPE";
                    SaveItemsPPERequest.Timeout = 100000;
                    SaveItemsPPERequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Anonymous-type member names become the JSON keys, so the body is {"PPEHID":
                    // ..., "IDs": ...}; IDs goes over as one string exactly as given, with no
                    // splitting or checks here.
                    SaveItemsPPERequest.AddJsonBody(new { PPEHID, IDs });
                    var restResponse = await client.ExecuteTaskAsync(SaveItemsPPERequest);

                    IRestResponse response = restResponse;
                    GetSaveItemsPPEResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetSaveItemsPPEResult>(response.Content));

                    SaveItemsPPEBusy = false;

                    return result.SaveItemsPPEResult;
                }
                catch (WebException ex)
                {
                    // The WebException branch only prints one of three messages; for any status it
                    // then clears the flag and returns 0.
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    SaveItemsPPEBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    SaveItemsPPEBusy = false;
                    return 0;
                }
            }
            else
            {
                SaveItemsPPEBusy = false;
                return 0;
            }

        }
        #endregion

        #region Save QualityAttrDs 
        /// <summary>
        /// Same request shape as SaveQualityCheckTemplate, with the DataSet sent as indented JSON
        /// text inside JsonOrderData, but posted to SaveQualityAttrDs and returning the int under
        /// SaveQualityAttrDsResult. Failures and the busy case all map to 0 instead of a prefixed
        /// string, so the error text only reaches the console and SetError.
        /// </summary>
        public async Task<int> SaveQualityAttrDs(DataSet dataSet)
        {
            if (!IsSaveQualityAttrDsBusy)
            {
                IsSaveQualityAttrDsBusy = true;
                try
                {
                    string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);
                    SaveQualityAttrDsRequest = new RestRequest("SaveQualityAttrDs", Method.POST);
                    SaveQualityAttrDsRequest.Resource = "SaveQualityAttrDs";
                    SaveQualityAttrDsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveQualityAttrDsRequest.AddJsonBody(new { JsonOrderData = data });
                    SaveQualityAttrDsRequest.Timeout = 100000;
                    var restResponse = await client.ExecuteAsync(SaveQualityAttrDsRequest);

                    IRestResponse response = restResponse;
                    SaveQualityAttrDsRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveQualityAttrDsRequestResult>(response.Content));

                    IsSaveQualityAttrDsBusy = false;

                    return result.SaveQualityAttrDsResult;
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
                        Console.WriteLine("Can't connect to Server");
                        SetError.NewError("Can't connect to Server", ex?.ToString(), ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex?.ToString(), ex.Message);
                    }
                    // Every WebException status, logged or not, ends with the flag cleared and 0
                    // returned.
                    IsSaveQualityAttrDsBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    // Reported under the fixed label SaveQualityAttrDsSync, which tells these
                    // failures apart from those of the other savers.
                    SetError.NewError("SaveQualityAttrDsSync", ex?.ToString(), ex.Message);
                    IsSaveQualityAttrDsBusy = false;
                    return 0;
                }
            }
            else
            {
                // No flag change and no logging when busy; the caller simply gets 0.
                return 0;
            }

        }
        #endregion

        #region Save Lot 
        /// <summary>
        /// Posts a DataSet, serialized and wrapped in JsonOrderData as in the two DataSet savers
        /// above, to SaveLot and returns the int under SaveLotResult; 0 stands for every failure
        /// and for a call turned away as busy.
        /// </summary>
        public async Task<int> SaveLot(DataSet dataSet)
        {
            if (!IsSaveLotBusy)
            {
                IsSaveLotBusy = true;
                try
                {
                    string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);
                    SaveLotRequest = new RestRequest("SaveLot", Method.POST);
                    SaveLotRequest.Resource = "SaveLot";
                    SaveLotRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveLotRequest.AddJsonBody(new { JsonOrderData = data });
                    SaveLotRequest.Timeout = 100000;
                    var restResponse = await client.ExecuteAsync(SaveLotRequest);

                    IRestResponse response = restResponse;
                    // For a reply {"SaveLotResult": 5} this yields 5; a reply without that key
                    // leaves the property at its default 0, the same value the catch blocks
                    // return.
                    var result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveLotRequestResult>(response.Content));

                    IsSaveLotBusy = false;

                    return result.SaveLotResult;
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
                    IsSaveLotBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    // Here the SetError label is just the method name, SaveLot.
                    SetError.NewError("SaveLot", ex?.ToString(), ex.Message);
                    IsSaveLotBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }

        }
        #endregion

        #region Save Serial Numbers
        /// <summary>
        /// Posts one WMSInvoice to SaveSerialNumbers and returns the int under
        /// SaveSerialNumbersResult, with 0 for every failure and for the busy case. Errors are
        /// printed to the console only; SetError is not called.
        /// </summary>
        public async Task<int> SaveSerialNumbers(WMSInvoice wmsinvoice)
        {
            if (!IsSaveSerialNumbersBusy)
            {
                IsSaveSerialNumbersBusy = true;
                try
                {
                    SaveSerialNumbersRequest = new RestRequest("SaveSerialNumbers", Method.POST);
                    SaveSerialNumbersRequest.Resource = "SaveSerialNumbers";                    
                    SaveSerialNumbersRequest.Timeout = 100000;
                    SaveSerialNumbersRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Only the members listed here are copied into an anonymous object nested
                    // under the key wmsinvoice, so the body is {"wmsinvoice": {"ID": ..., ...,
                    // "Lines": ...}}. A member added to WMSInvoice is not sent until it is also
                    // added to this list. If wmsinvoice is null, the first member read throws,
                    // which ends in the general catch and returns 0.
                    SaveSerialNumbersRequest.AddJsonBody(new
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
                            wmsinvoice.Lines
                        }
                    });
                    
                    var restResponse = await client.ExecuteTaskAsync(SaveSerialNumbersRequest);

                    IRestResponse response = restResponse;
                    // Read from the SaveSerialNumbersResult key; an empty or non-JSON body throws
                    // here or on the next read and returns 0 through the general catch.
                    GetSaveSerialNumbersResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetSaveSerialNumbersResult>(response.Content));

                    IsSaveSerialNumbersBusy = false;

                    return result.SaveSerialNumbersResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsSaveSerialNumbersBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    IsSaveSerialNumbersBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }

        }
        #endregion
        
        #region Save Create Shelves
        /// <summary>
        /// Sends a warehouse id, five from/to/length groups and a separator to CreateShelves and
        /// returns the service's reply string from CreateShelvesResult. All values pass through
        /// unchanged; no range or length is checked on this side. Failures and the busy case return
        /// the bare string "0", with no message attached.
        /// </summary>
        public async Task<string> CreateShelves(string WarID, string FirstValueFrom, string FirstValueTo, int FirstLength, string SecondValueFrom, string SecondValueTo, int SecondLength, string ThirdValueFrom, string ThirdValueTo, int ThirdLength, string FourthValueFrom, string FourthValueTo, int FourthLength, string FifthValueFrom, string FifthValueTo, int FifthLength, string Seperator)
        {
            if (!IsCreateShelvesBusy)
            {
                IsCreateShelvesBusy = true;
                try
                {
                    CreateShelvesRequest = new RestRequest("CreateShelves", Method.POST);
                    CreateShelvesRequest.Resource = "CreateShelves";
                    CreateShelvesRequest.Timeout = 100000;
                    CreateShelvesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // JSON keys are the parameter names exactly as written, including Seperator,
                    // so renaming a parameter changes the key the service receives. The int
                    // lengths go out as JSON numbers and the range bounds as strings.
                    CreateShelvesRequest.AddJsonBody(new { WarID, FirstValueFrom, FirstValueTo, FirstLength, SecondValueFrom, SecondValueTo, SecondLength, ThirdValueFrom, ThirdValueTo, ThirdLength, FourthValueFrom, FourthValueTo, FourthLength, FifthValueFrom, FifthValueTo, FifthLength, Seperator });

                    var restResponse = await client.ExecuteTaskAsync(CreateShelvesRequest);

                    IRestResponse response = restResponse;
                    GetCreateShelvesResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetCreateShelvesResult>(response.Content));

                    IsCreateShelvesBusy = false;

                    // The reply is kept as a string, so a service answer of "0" looks the same as
                    // the local failure value.
                    return result.CreateShelvesResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsCreateShelvesBusy = false;
                    return "0";
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    IsCreateShelvesBusy = false;
                    return "0";
                }
            }
            else
            {
                return "0";
            }

        }
        #endregion

        #region Create Pallet
        /// <summary>
        /// Creates a pallet by sending Code, Notes, WStoID and UserName as a flat JSON object keyed
        /// by the parameter names, and returns the string under InsertPalletFromPCResult. The
        /// method name, the endpoint and the result key all differ, so changing one leaves the
        /// others as they are.
        /// </summary>
        public async Task<string> PostCreatePallet(string Code, string Notes, string WStoID, string UserName)
        {
            if (!IsPostCreatePalletBusy)
            {
                IsPostCreatePalletBusy = true;
                try
                {
                    // The path posted to is PostMobInsertPalletFromPC, set both in the constructor
                    // and on Resource.
                    PostCreatePalletRequest = new RestRequest("PostMobInsertPalletFromPC", Method.POST);
                    PostCreatePalletRequest.Resource = "PostMobInsertPalletFromPC";
                    PostCreatePalletRequest.Timeout = 100000;
                    PostCreatePalletRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    PostCreatePalletRequest.AddJsonBody(new { Code, Notes, WStoID, UserName });

                    var restResponse = await client.ExecuteTaskAsync(PostCreatePalletRequest);

                    IRestResponse response = restResponse;
                    GetPostCreatePalletResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostCreatePalletResult>(response.Content));

                    IsPostCreatePalletBusy = false;

                    // The reply key must be InsertPalletFromPCResult, e.g.
                    // {"InsertPalletFromPCResult":"12"} returns "12".
                    return result.InsertPalletFromPCResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsPostCreatePalletBusy = false;
                    // Failures return "0#" plus the exception message and the busy case returns
                    // "0#Busy", so a caller can split on the first # to tell a local failure from
                    // a service reply, as long as service replies do not start with "0#".
                    return "0#" + ex.Message;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString());
                    IsPostCreatePalletBusy = false;
                    return "0#" + ex.Message;
                }
            }
            else
            {
                return "0#Busy";
            }

        }
        #endregion

        #region Result Class

        /// <summary>
        /// Each private class below wraps one key of a service reply: Json.NET fills the property
        /// whose name matches the key, and the class name plays no part. Here the reply's
        /// MobileLoginResult object is mapped onto the User entity.
        /// </summary>
        private class LoginResult
        {
            public User MobileLoginResult { get; set; }
        }

        private class BrowserResult
        {
            /// <summary>
            /// Typed dynamic, so Json.NET stores whatever JSON came back, whether object, array or
            /// value, as a token tree that callers read member by member at run time.
            /// </summary>
            public dynamic GetBrowserResult { get; set; }
        }

        private class DetailsBrowserResult
        {
            public dynamic GetDetailsBrowserResult { get; set; }
        }

        private class GetFillMobileComboboxResult
        {
            public dynamic FillMobileComboboxResult { get; set; }
        }

        private class GetFillBackOfficeComboboxResult
        {
            public dynamic FillBackOfficeComboboxResult { get; set; }
        }

        /// <summary>
        /// Classes with an int property read a numeric status; a reply missing the key leaves 0,
        /// the same value the int-returning savers use for failure.
        /// </summary>
        private class SaveWDotSettingsRequestResult
        {
            public int SaveWDotSettingsResult { get; set; }
        }

        private class SaveWSERRequestResult
        {
            public int SaveWSERResult { get; set; }
        }

        private class SaveWSEDRequestResult
        {
            public int SaveWSEDResult { get; set; }
        }

        private class SaveWarehouseRequestResult
        {
            public int SaveWarehouseResult { get; set; }
        }

        private class SaveTTSSettingsRequestResult
        {
            public int SaveTTSSettingsResult { get; set; }
        }

        private class SaveWMSVariablesRequestResult
        {
            public int SaveWMSVariablesResult { get; set; }
        }
        private class SaveWMSRulesRequestResult
        {
            public int SaveWMSRulesResult { get; set; }
        }
        private class SaveBO2WMSRequestResult
        {
            public int SaveBO2WMSResult { get; set; }
        }
        private class SaveWMS2BORequestResult
        {
            public int SaveWMS2BOResult { get; set; }
        }

        /// <summary>
        /// The class and property names differ here; the reply key must be SearchItemsAlnoRexResult
        /// for the value to be filled.
        /// </summary>
        private class GetSearchItemsResult
        {
            public dynamic SearchItemsAlnoRexResult { get; set; }
        }

        private class GetSearchCustomersResult
        {
            public dynamic SearchCustomersResult { get; set; }
        }

        private class GetSearchSuppliersResult
        {
            public dynamic SearchSuppliersResult { get; set; }
        }

        private class ItemDetailsResult
        {
            public dynamic GetItemDetailsResult { get; set; }
        }

        /// <summary>
        /// String-typed results such as InsertBarcodeResult keep the reply text as-is, so any
        /// prefix or separator in it is left for the caller to parse.
        /// </summary>
        private class GetPostAddBarcodeResult
        {
            public string InsertBarcodeResult { get; set; }
        }
        private class SaveShelvesRequestResult
        {
            public int SaveShelvesResult { get; set; }
        }
        private class GetSearchInvoicesResult
        {
            public dynamic SearchInvoicesResult { get; set; }
        }
        private class GetSearchShelvesResult
        {
            public dynamic SearchShelvesResult { get; set; }
        }
        private class WMSInvoiceLinesResult
        {
            public dynamic GetWMSInvoiceLinesResult { get; set; }
        }
        private class GetPostWMSInvoiceResult
        {
            public int InsertWMSInvoiceFromPCResult { get; set; }
        }
        private class SaveMBSettingsRequestResult
        {
            public int SaveMBSettingsResult { get; set; }
        }

        private class GetCheckMobileConnectionResult
        {
            public int CheckMobileConnectionResult { get; set; }
        }

        private class GetCheckBackOfficeConnectionResult
        {
            public int CheckBackOfficeConnectionResult { get; set; }
        }

        /// <summary>
        /// The property is spelled RExTestResult; Json.NET falls back to case-insensitive matching,
        /// so a reply key that differs only in letter case still fills it.
        /// </summary>
        private class GetRexTestResult
        {
            public int RExTestResult { get; set; }
        }

        private class GetSENTestResult
        {
            public int SENTestResult { get; set; }
        }

        private class GetPylonTestResult
        {
            public int PylonTestResult { get; set; }
        }
        private class GetSoft1TestResult
        {
            public int Soft1TestResult { get; set; }
        }
        private class GetRemoveItemFromWDodResult
        {
            public int RemoveItemFromWDodResult { get; set; }
        }
        private class GetCheckPostWMSInvoiceResult
        {
            public string CheckWMSInvoiceResult { get; set; }
        }
        private class SaveWDotRulesRequestResult
        {
            public int SaveWDotRulesResult { get; set; }
        }
        private class GetServiceXmlRequestResult
        {
            public dynamic GetServiceXmlResult { get; set; }
        }

        private class GetUpdateQueryResult
        {
            public int UpdateQueryResult { get; set; }
        }
        /// <summary>
        /// GetServiceFilesResult and GetServiceFoldersResult expect a JSON array of strings; a null
        /// or missing value leaves the array null rather than empty.
        /// </summary>
        private class GetServiceFilesRequestResult
        {
            public string[] GetServiceFilesResult { get; set; }
        }
        private class GetServiceFoldersRequestResult
        {
            public string[] GetServiceFoldersResult { get; set; }
        }
        private class SaveBO2WMSAllowedTypesRequestResult
        {
            public int SaveBO2WMSAllowedTypesResult { get; set; }
        }
        private class SaveWMSUsersRequestResult
        {
            public int SaveWMSUsersResult { get; set; }
        }
        private class GetPostCreateItemResult
        {
            public string InsertItemResult { get; set; }
        }
        private class GetPostCreateShelfResult
        {
            public string CreateNewShelfResult { get; set; }
        }
        private class GetPostCreateAreaResult
        {
            public string CreateNewAreaResult { get; set; }
        }
        private class GetCheckDeletePostWMSInvoiceResult
        {
            public string CheckForDeleteWMSInvoiceResult { get; set; }
        }
        private class GetDeleteWMSInvoiceResult
        {
            public int DeleteWMSInvoiceResult { get; set; }
        }
        private class GetEpikairopoiisiWMSInvoiceResult
        {
            public int EpikairopoiisiWMSInvoiceResult { get; set; }
        }
        private class SaveBrowsersRequestResult
        {
            public int SaveBrowsersResult { get; set; }
        }
        private class SaveBrowsersLayoutRequestResult
        {
            public int SaveBrowsersLayoutResult { get; set; }
        }
        private class GetPostAddSetItemResult
        {
            public string InsertSetItemResult { get; set; }
        }
        private class SaveInventoryCommandRequestResult
        {
            public int SaveInventoryCommandResult { get; set; }
        }
        private class ActionInventoryCommandRequestResult
        {
            public string ActionInventoryCommandResult { get; set; }
        }
        private class GetSetKitArragmentRequestResult
        {
            public dynamic GetSetKitArragmentResult { get; set; }
        }
        private class GetSearchHistoryItemsResult
        {
            public dynamic SearchHistoryItemResult { get; set; }
        }
        private class GetPostRemoveShelfItemResult
        {
            public string RemoveShelfItemResult { get; set; }
        }
        private class GetPostUpdateItemBalanceDetailsResult
        {
            public int UpdateItemBalanceDetailsResult { get; set; }
        }
        private class GetPostUpdateItemDimensionsDetailsResult
        {
            public int UpdateItemDimensionsDetailsResult { get; set; }
        }
        private class ActionNotificationRequestResult
        {
            public string ActionNotificationResult { get; set; }
        }
        private class GetCheckCancelPostWMSInvoiceResult
        {
            public string CheckForCancelWMSInvoiceResult { get; set; }
        }
        private class GetCancelWMSInvoiceResult
        {
            public int CancelWMSInvoiceResult { get; set; }
        }
        private class SaveWMSTypesRequestResult
        {
            public int SaveWMSTypesResult { get; set; }
        }
        private class GetCheckforUpdatesResult
        {
            public string CheckforUpdatesResult { get; set; }
        }
        private class GetSearchPackagingResult
        {
            public dynamic SearchPackagingResult { get; set; }
        }
        private class GetSearchLotResult
        {
            public dynamic SearchLotResult { get; set; }
        }
        /// <summary>
        /// Only the property name CheckForOpenPackagingResult has to match the reply; the spelling
        /// of the class name has no effect on parsing.
        /// </summary>
        private class CheckForOpenPackagingRequesttResult
        {
            public string CheckForOpenPackagingResult { get; set; }
        }
        private class OpenPackagingRequesttResult
        {
            public string OpenPackagingResult { get; set; }
        }
        private class WMSPackageLinesResult
        {
            public dynamic GetWMSPackageLinesResult { get; set; }
        }
        private class SavePackagingRequestResult
        {
            public string SavePackagingResult { get; set; }
        }
        private class GetCheckDeletePostPackageInvoiceResult
        {
            public string CheckForDeletePackageInvoiceResult { get; set; }
        }
        private class GetDeletePackageInvoiceResult
        {
            /// <summary>
            /// DeletePackageInvoiceResult is read as an int, while the matching check class above
            /// holds a string, so check and delete replies need different handling by the caller.
            /// </summary>
            public int DeletePackageInvoiceResult { get; set; }
        }
        #endregion
    }
}
