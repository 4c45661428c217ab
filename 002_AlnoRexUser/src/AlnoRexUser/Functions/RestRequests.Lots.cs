/*
 * Wraps a set of server endpoints behind async methods. They cover connectivity tests, XML lookups
 * returned as DataSets, item and lot creation, notification actions, browser settings saves,
 * history searches and stock level updates. Every method follows the same path. It checks and sets
 * its own busy flag, builds a RestRequest stored in a field and sends it through the shared
 * `client` field. It then deserializes the JSON envelope on a thread-pool task and reads one
 * property from it. Every failure becomes a sentinel value instead of an exception: 0 for int
 * methods, null for DataSet and most string methods, and a "0#" text for PostCreateLot.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;

namespace AlnoRexUser.Functions
{
    public partial class RestRequests
    {
        #region rest client

        /// <summary>
        /// Sends a GET to the SENTest endpoint and returns the integer the server puts in
        /// SENTestResult. The method returns 0 while an earlier SENTest call is still awaiting,
        /// when the request throws, and when the body cannot be read. A caller therefore cannot
        /// tell those cases from a real server answer of 0.
        /// </summary>
        public async Task<int> SENTest()
        {
            // The flag is tested and set before the first await. So while one call is waiting on
            // the server, a second call made from the same thread sees true and returns 0 at once
            // without sending anything.
            if (!IsSENTestBusy)
            {
                IsSENTestBusy = true;
                try
                {
                    // The initializer's Resource replaces the resource passed to the constructor.
                    // Both hold the same string here, so the path stays "SENTest" relative to the
                    // client's base address.
                    SENTestRequest = new RestRequest("SENTest", Method.GET)
                    {
                        Resource = "SENTest"
                    };
                    // RestSharp reads Timeout in milliseconds, so 100000 allows up to 100 seconds
                    // per request. Every method in this class uses the same value.
                    SENTestRequest.Timeout = 100000;
                    
                    var response = await client.ExecuteAsync(SENTestRequest);
                    // Parsing runs as a separate thread-pool task that the method awaits. If the
                    // body is empty, JsonConvert yields null, and reading result.SENTestResult two
                    // lines down throws. The general catch then turns that exception into 0.
                    GetSENTestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSENTestResult)) as GetSENTestResult);
                    // The flag is cleared before returning so the next call can go ahead. Every
                    // exit that set the flag also clears it. The busy branch leaves the flag alone
                    // because that branch never set it.
                    IsSENTestBusy = false;
                    return result.SENTestResult;
                }
                catch (WebException ex)
                {
                    // Only these three statuses write a console message, and any other status
                    // writes nothing. The test methods, unlike the XML methods, never call
                    // SetError.NewError.
                    if (ex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)"); else if (ex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server"); else if (ex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");

                    IsSENTestBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    // Catches every other exception, including the null-reference case from an
                    // empty or unparsable body, and writes the full exception text to the console.
                    Console.WriteLine(ex);
                    IsSENTestBusy = false;
                    return 0;
                }
            }
            else
            {
                // Busy path: returns 0 without building a request or changing the flag.
                return 0;
            }

        }
        /// <summary>
        /// Follows the same flow as SENTest, but against the PylonTest endpoint, with its own flag
        /// and request field. A Pylon test can therefore overlap a SEN test, but a second Pylon
        /// test is refused until the first has returned.
        /// </summary>
        public async Task<int> PylonTest()
        {
            if (!IsPylonTestBusy)
            {
                IsPylonTestBusy = true;
                try
                {
                    PylonTestRequest = new RestRequest("PylonTest", Method.GET)
                    {
                        Resource = "PylonTest"
                    };
                    PylonTestRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(PylonTestRequest);
                    // The envelope type must carry a PylonTestResult member. A body without that
                    // key leaves it at its default value, so the method returns 0 with no
                    // exception thrown.
                    GetPylonTestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetPylonTestResult)) as GetPylonTestResult);
                    IsPylonTestBusy = false;
                    return result.PylonTestResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)"); else if (ex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server"); else if (ex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");

                    IsPylonTestBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsPylonTestBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }

        }
        /// <summary>
        /// Follows the same flow as SENTest and PylonTest for the Soft1Test endpoint, with a
        /// separate flag. So the three tests can be in flight together, but each one only once.
        /// </summary>
        public async Task<int> Soft1Test()
        {
            if (!IsSoft1TestBusy)
            {
                IsSoft1TestBusy = true;
                try
                {
                    Soft1TestRequest = new RestRequest("Soft1Test", Method.GET)
                    {
                        Resource = "Soft1Test"
                    };
                    Soft1TestRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(Soft1TestRequest);
                    // As in the other tests, an empty body makes result null, and the member read
                    // below sends control to the general catch.
                    GetSoft1TestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSoft1TestResult)) as GetSoft1TestResult);
                    IsSoft1TestBusy = false;
                    return result.Soft1TestResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                    IsSoft1TestBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsSoft1TestBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }


        }

        /// <summary>
        /// Fetches a named XML document from the server and loads it into a new DataSet. The JSON
        /// envelope carries the XML as text in GetServiceXmlResult, and DataSet.ReadXml builds
        /// tables and columns from that text. The method returns null when busy or on any failure.
        /// It also reports every failure it catches to SetError.NewError.
        /// </summary>
        public async Task<System.Data.DataSet> GetServiceXml(string XmlName)
        {
            if (!IsGetServiceXmlBusy)
            {
                IsGetServiceXmlBusy = true;
                try
                {
                    GetServiceXmlRequest = new RestRequest("GetServiceXml", Method.GET)
                    {
                        Resource = "GetServiceXml?XmlName={XmlName}"
                    };
                    // Fills the {XmlName} placeholder in the Resource template. For XmlName "Menu"
                    // the request goes to GetServiceXml?XmlName=Menu.
                    GetServiceXmlRequest.AddUrlSegment("XmlName", XmlName);
                    GetServiceXmlRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(GetServiceXmlRequest);
                    GetServiceXmlRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetServiceXmlRequestResult)) as GetServiceXmlRequestResult);
                    // The flag is cleared before the XML is parsed. A ReadXml failure below
                    // therefore reaches the general catch with the flag already false, and
                    // clearing it there again changes nothing.
                    IsGetServiceXmlBusy = false;

                    // ToString turns the envelope member into text for the reader. A null member
                    // throws here, and an empty string makes ReadXml throw. Both cases end in the
                    // general catch and a null result.
                    var reader = new StringReader(result.GetServiceXmlResult.ToString());
                    var dsXml = new System.Data.DataSet();
                    // With no schema given, ReadXml infers one from the elements. For
                    // <Root><Row><A>1</A></Row><Row><A>2</A></Row></Root>, it gives a table named
                    // Row with a column A and two rows.
                    dsXml.ReadXml(reader);
                    return dsXml;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        // Passes three values to the error sink: a short label, the full exception
                        // text, and the message. The three branches differ only in the label.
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
                    // Reached after any status, including ones that matched no branch and so
                    // logged nothing.
                    IsGetServiceXmlBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsGetServiceXmlBusy = false;
                    // For non-network failures, such as a bad envelope or bad XML, the label is
                    // the method name.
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
        /// Posts a new item to the PostMobInsertItem endpoint and returns the server's
        /// InsertItemResult string. It returns null when busy or on failure. The fields are wrapped
        /// in an inner "request" object, giving a body like
        /// {"request":{"Code":"","Description":...}}. PostCreateLot, by contrast, sends its fields
        /// at the top level.
        /// </summary>
        public async Task<string> PostCreateItem(
            string Code,
            string Description,
            decimal Price,
            string VatID,
            string UniID,
            string Barcode,
            decimal Quantity,
            string NatureID)
        {
            if (!IsPostCreateItemBusy)
            {
                IsPostCreateItemBusy = true;

                try
                {
                    // The endpoint name differs from the method name. The server sees
                    // PostMobInsertItem, and the result key read below is InsertItemResult.
                    PostCreateItemRequest = new RestRequest("PostMobInsertItem", Method.POST) { Resource = "PostMobInsertItem" };
                    PostCreateItemRequest.Timeout = 100000;
                    // The content type is set explicitly on each POST in this class, alongside the
                    // JSON body.
                    PostCreateItemRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // AddJsonBody serializes the anonymous object, and its property names become
                    // the JSON keys. Only Code is normalised, so a null or empty Code goes out as
                    // "". Every other value is sent exactly as passed.
                    PostCreateItemRequest.AddJsonBody(new
                    {
                        request = new
                        {
                            Code = string.IsNullOrEmpty(Code) ? "" : Code,
                            Description = Description,
                            Price = Price,
                            VatID = VatID,
                            UniID = UniID,
                            Barcode = Barcode,
                            Quantity = Quantity,
                            NatureID = NatureID
                        }
                    });

                    // This method, PostCreateLot and UpdateItemBalanceDetails call
                    // ExecuteTaskAsync, while the rest call ExecuteAsync. In both cases the
                    // awaited response is handled the same way.
                    var response = await client.ExecuteTaskAsync(PostCreateItemRequest);

                    GetPostCreateItemResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetPostCreateItemResult)) as GetPostCreateItemResult);
                    IsPostCreateItemBusy = false;
                    // Whatever string the server puts under InsertItemResult is passed through
                    // unchanged.
                    return result.InsertItemResult;
                }
                catch (WebException ex)
                {
                    // Like the test methods, this catch only writes to the console and reports
                    // nothing to SetError.NewError.
                    if (ex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)"); else if (ex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server"); else if (ex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                    IsPostCreateItemBusy = false;
                    return null;
                }
                catch (Exception ex) { Console.WriteLine(ex); IsPostCreateItemBusy = false; return null; }
            }
            else { return null; }

        }
        /// <summary>
        /// Posts a notification action for a user and returns the server's ActionNotificationResult
        /// string. It returns null when busy or on failure, and reports failures to
        /// SetError.NewError. The mode value is sent as a plain integer and is not interpreted
        /// here.
        /// </summary>
        public async Task<string> ActionNotification(int mode, string username, string NotID)
        {
            if (!IsActionNotificationBusy)
            {
                IsActionNotificationBusy = true;
                try
                {
                    ActionNotificationRequest = new RestRequest("ActionNotification", Method.POST);
                    ActionNotificationRequest.Resource = "ActionNotification";
                    ActionNotificationRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The username parameter goes out under the key "uname". The other two keys
                    // match their parameter names.
                    ActionNotificationRequest.AddJsonBody(new
                    {
                        mode = mode,
                        uname = username,
                        NotID = NotID
                    });
                    // The timeout is set after the body. That order is fine, because it only has
                    // to be in place before the request is executed.
                    ActionNotificationRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(ActionNotificationRequest);
                    // The generic overload does the same job as the typed overload plus cast used
                    // in the methods above. Again, an empty body gives null, and the member read
                    // throws into the general catch.
                    ActionNotificationRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<ActionNotificationRequestResult>(response.Content));
                    IsActionNotificationBusy = false;
                    return result.ActionNotificationResult;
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
                    IsActionNotificationBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    SetError.NewError("ActionNotification", ex?.ToString(), ex.Message);
                    IsActionNotificationBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Serializes a DataSet with Json.NET and posts it to SaveBrowsers. It returns the server's
        /// integer SaveBrowsersResult, or 0 when busy or on failure. Failures are also reported to
        /// SetError.NewError.
        /// </summary>
        public async Task<int> SaveBrowsers(System.Data.DataSet dataSet)
        {
            if (!IsSaveBrowsersBusy)
            {
                IsSaveBrowsersBusy = true;
                try
                {
                    // Json.NET writes a DataSet as an object keyed by table name, each key holding
                    // an array of row objects. For one table "T" with one row A=1, the text is
                    // {"T":[{"A":1}]} spread over indented lines. Because this step runs inside
                    // the try, a serialization error still clears the flag through a catch.
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);

                    SaveBrowsersRequest = new RestRequest("SaveBrowsers", Method.POST);
                    SaveBrowsersRequest.Resource = "SaveBrowsers";
                    SaveBrowsersRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The JSON text is sent as a string value, so it is encoded twice. The body
                    // looks like {"DataSetAsString":"{\r\n  \"T\": ..."}, with the whole DataSet
                    // as one escaped string.
                    SaveBrowsersRequest.AddJsonBody(new
                    {
                        DataSetAsString = data
                    });
                    SaveBrowsersRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(SaveBrowsersRequest);
                    SaveBrowsersRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveBrowsersRequestResult>(response.Content));
                    IsSaveBrowsersBusy = false;
                    // The integer under SaveBrowsersResult is returned as is. A body without that
                    // key yields 0, the same value used for failures.
                    return result.SaveBrowsersResult;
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
                    IsSaveBrowsersBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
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
        /// Follows the same flow as SaveBrowsers: double-encoded DataSet JSON under
        /// DataSetAsString. It targets the SaveBrowsersLayout endpoint and reads
        /// SaveBrowsersLayoutResult. It has its own flag, so a browsers save and a layout save can
        /// overlap.
        /// </summary>
        public async Task<int> SaveBrowsersLayout(System.Data.DataSet dataSet)
        {
            if (!IsSaveBrowsersLayoutBusy)
            {
                IsSaveBrowsersLayoutBusy = true;
                try
                {
                    // Same serialization as SaveBrowsers: tables keyed by name, rows as objects,
                    // indented.
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);

                    SaveBrowsersLayoutRequest = new RestRequest("SaveBrowsersLayout", Method.POST);
                    SaveBrowsersLayoutRequest.Resource = "SaveBrowsersLayout";
                    SaveBrowsersLayoutRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveBrowsersLayoutRequest.AddJsonBody(new
                    {
                        DataSetAsString = data
                    });
                    SaveBrowsersLayoutRequest.Timeout = 100000;
                    var response = await client.ExecuteAsync(SaveBrowsersLayoutRequest);
                    SaveBrowsersLayoutRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveBrowsersLayoutRequestResult>(response.Content));
                    IsSaveBrowsersLayoutBusy = false;
                    return result.SaveBrowsersLayoutResult;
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
                    IsSaveBrowsersLayoutBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    // The general catch labels its report with the method name, while the network
                    // branches above use the status text.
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
        /// Posts a new lot to PostMobInsertLotFromPC and returns InsertLotFromPCResult. Unlike the
        /// other string methods, failures return text starting with "0#" and a reason. It returns
        /// "0#Busy" when a call is already in flight, and "0#" plus the exception message
        /// otherwise. Splitting on the first '#' gives "0" and the reason. The server's own string
        /// passes through unchanged.
        /// </summary>
        public async Task<string> PostCreateLot(
            string Code,
            string AlterCode,
            string StoID,
            string ProductionDate,
            string ExpireDate,
            string DaysBeforeExpire,
            string DaysAfterExpire,
            string Notes)
        {
            if (!IsPostCreateLotBusy)
            {
                IsPostCreateLotBusy = true;

                try
                {
                    // The server endpoint is PostMobInsertLotFromPC, and the result key read below
                    // is InsertLotFromPCResult.
                    PostCreateLotRequest = new RestRequest("PostMobInsertLotFromPC", Method.POST) { Resource = "PostMobInsertLotFromPC" };
                    PostCreateLotRequest.Timeout = 100000;
                    PostCreateLotRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Every value, including the dates and day counts, is a string sent at the top
                    // level of the body without checks or conversion. The format is whatever the
                    // caller passes.
                    PostCreateLotRequest.AddJsonBody(new
                    {
                        Code = Code,
                        AlterCode = AlterCode,
                        StoID = StoID,
                        ProductionDate = ProductionDate,
                        ExpireDate = ExpireDate,
                        DaysBeforeExpire = DaysBeforeExpire,
                        DaysAfterExpire = DaysAfterExpire,
                        Notes = Notes,
                    });

                    var response = await client.ExecuteTaskAsync(PostCreateLotRequest);

                    // An empty body gives null here. The member read then throws a
                    // NullReferenceException, and the method returns "0#" followed by that
                    // exception's message.
                    GetPostCreateLotResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostCreateLotResult>(response.Content));
                    IsPostCreateLotBusy = false;
                    return result.InsertLotFromPCResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)"); else if (ex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server"); else if (ex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                    IsPostCreateLotBusy = false;
                    // The WebException message follows the "0#" prefix, so the caller gets the
                    // reason even when no console branch matched.
                    return "0#" + ex.Message;
                }
                catch (Exception ex) { Console.WriteLine(ex); IsPostCreateLotBusy = false; return "0#" + ex.Message; }
            }
            else { return "0#Busy"; }

        }
        /// <summary>
        /// Fetches the details of one lot as XML and loads them into a DataSet. It follows the same
        /// path as GetServiceXml: a URL placeholder, a JSON envelope, XML text, then ReadXml. It
        /// returns null when busy or on failure.
        /// </summary>
        public async Task<System.Data.DataSet> GetLotDetails(string LotID)
        {
            if (!IsGetLotDetailsBusy)
            {
                IsGetLotDetailsBusy = true;
                try
                {
                    LotDetailsRequest = new RestRequest("GetLotDetails", Method.GET)
                    {
                        Resource = "GetLotDetails?LotID={LotID}"
                    };
                    // Fills the {LotID} placeholder. For LotID "12" the request goes to
                    // GetLotDetails?LotID=12.
                    LotDetailsRequest.AddUrlSegment("LotID", LotID);
                    LotDetailsRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(LotDetailsRequest);
                    LotDetailsResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(LotDetailsResult)) as LotDetailsResult);
                    // Cleared before parsing, so bad XML below still leaves the flag false when
                    // the general catch returns null.
                    IsGetLotDetailsBusy = false;


                    // The XML text travels in GetLotDetailsResult. A missing member throws here,
                    // and empty text makes ReadXml throw; both end in a null result.
                    var reader = new StringReader(result.GetLotDetailsResult.ToString());
                    var dsLotDetails = new System.Data.DataSet();
                    dsLotDetails.ReadXml(reader);
                    return dsLotDetails;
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
                    IsGetLotDetailsBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsGetLotDetailsBusy = false;
                    SetError.NewError("GetLotDetails", ex?.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Queries the stored history of one lot for a BRWID and user within a date range, and
        /// returns the rows as a DataSet. Both dates are plain strings sent unchanged. The flag is
        /// IsSearchHistoryLotBusy and the error label is "SearchHistoryLot", both shorter than the
        /// method name.
        /// </summary>
        public async Task<System.Data.DataSet> SearchHistoryLotStore(
            string BRWID,
            string USERNAME,
            string LotID,
            string DateFrom,
            string DateTo)
        {
            if (!IsSearchHistoryLotBusy)
            {
                IsSearchHistoryLotBusy = true;

                try
                {
                    SearchHistoryLotRequest = new RestRequest("SearchHistoryLotStore", Method.GET)
                    {
                        Resource = "SearchHistoryLotStore?BRWID={BRWID}&USERNAME={USERNAME}&LotID={LotID}&DateFrom={DateFrom}&DateTo={DateTo}"
                    };
                    // The five segment names match the placeholders in the template above. For
                    // BRWID "3", USERNAME "u1", LotID "12", DateFrom "a" and DateTo "b", the
                    // request goes to
                    // SearchHistoryLotStore?BRWID=3&USERNAME=u1&LotID=12&DateFrom=a&DateTo=b.
                    SearchHistoryLotRequest.AddUrlSegment("BRWID", BRWID);
                    SearchHistoryLotRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchHistoryLotRequest.AddUrlSegment("LotID", LotID);
                    SearchHistoryLotRequest.AddUrlSegment("DateFrom", DateFrom);
                    SearchHistoryLotRequest.AddUrlSegment("DateTo", DateTo);
                    SearchHistoryLotRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SearchHistoryLotRequest);
                    // The envelope type is GetSearchHistoryLotsResult, and the XML text sits in
                    // its SearchHistoryLotStoreResult member.
                    GetSearchHistoryLotsResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchHistoryLotsResult)) as GetSearchHistoryLotsResult);
                    IsSearchHistoryLotBusy = false;


                    // Loaded the same way as the other XML results, with tables inferred from the
                    // returned elements.
                    var reader = new StringReader(result.SearchHistoryLotStoreResult.ToString());
                    var dsLots = new System.Data.DataSet();
                    dsLots.ReadXml(reader);
                    return dsLots;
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
                    IsSearchHistoryLotBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsSearchHistoryLotBusy = false;
                    SetError.NewError("SearchHistoryLot", ex?.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Follows the same query as SearchHistoryLotStore, with ItemID in place of LotID, against
        /// the SearchHistoryItemStore endpoint. It has its own flag, so a lot history search and an
        /// item history search can run together.
        /// </summary>
        public async Task<System.Data.DataSet> SearchHistoryItemStore(
            string BRWID,
            string USERNAME,
            string ItemID,
            string DateFrom,
            string DateTo)
        {
            if (!IsSearchHistoryItemStoreBusy)
            {
                IsSearchHistoryItemStoreBusy = true;

                try
                {
                    SearchHistoryItemStoreRequest = new RestRequest("SearchHistoryItemStore", Method.GET)
                    {
                        Resource = "SearchHistoryItemStore?BRWID={BRWID}&USERNAME={USERNAME}&ItemID={ItemID}&DateFrom={DateFrom}&DateTo={DateTo}"
                    };
                    // Same five-placeholder fill as the lot search, with ItemID as the third
                    // segment.
                    SearchHistoryItemStoreRequest.AddUrlSegment("BRWID", BRWID);
                    SearchHistoryItemStoreRequest.AddUrlSegment("USERNAME", USERNAME);
                    SearchHistoryItemStoreRequest.AddUrlSegment("ItemID", ItemID);
                    SearchHistoryItemStoreRequest.AddUrlSegment("DateFrom", DateFrom);
                    SearchHistoryItemStoreRequest.AddUrlSegment("DateTo", DateTo);
                    SearchHistoryItemStoreRequest.Timeout = 100000;

                    var response = await client.ExecuteAsync(SearchHistoryItemStoreRequest);
                    // The envelope type is GetSearchHistoryItemStoresResult, and the XML text sits
                    // in SearchHistoryItemStoreResult.
                    GetSearchHistoryItemStoresResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchHistoryItemStoresResult)) as GetSearchHistoryItemStoresResult);
                    IsSearchHistoryItemStoreBusy = false;


                    var reader = new StringReader(result.SearchHistoryItemStoreResult.ToString());
                    var dsItems = new System.Data.DataSet();
                    dsItems.ReadXml(reader);
                    return dsItems;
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
                    IsSearchHistoryItemStoreBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsSearchHistoryItemStoreBusy = false;
                    // The error label here is the full method name, unlike the lot search.
                    SetError.NewError("SearchHistoryItemStore", ex?.ToString(), ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Posts four decimal stock levels for StoID and returns the server's integer
        /// UpdateItemBalanceDetailsResult. It returns 0 when busy or on failure. Like the test
        /// methods, it only writes failures to the console.
        /// </summary>
        public async Task<int> UpdateItemBalanceDetails(
            string StoID,
            decimal MAXQTY,
            decimal RepLVL,
            decimal SafeBlnc,
            decimal DesiredBlnc)
        {
            if (!IsUpdateItemBalanceDetailsBusy)
            {
                IsUpdateItemBalanceDetailsBusy = true;

                try
                {
                    UpdateItemBalanceDetailsRequest = new RestRequest("PostUpdateItemBalanceDetails", Method.POST) { Resource = "PostUpdateItemBalanceDetails" };
                    UpdateItemBalanceDetailsRequest.Timeout = 100000;
                    UpdateItemBalanceDetailsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The decimals go out as JSON numbers under their parameter names. StoID goes
                    // out as a string, exactly as passed.
                    UpdateItemBalanceDetailsRequest.AddJsonBody(new
                    {
                        StoID = StoID,
                        MAXQTY = MAXQTY,
                        RepLVL = RepLVL,
                        SafeBlnc = SafeBlnc,
                        DesiredBlnc = DesiredBlnc
                    });

                    var response = await client.ExecuteTaskAsync(UpdateItemBalanceDetailsRequest);

                    // An empty body gives null here, and the member read throws into the general
                    // catch, which returns 0.
                    GetPostUpdateItemBalanceDetailsResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostUpdateItemBalanceDetailsResult>(response.Content));
                    IsUpdateItemBalanceDetailsBusy = false;
                    return result.UpdateItemBalanceDetailsResult;
                }
                catch (WebException ex)
                {
                    // Only these three statuses write to the console. Every WebException still
                    // resets the flag and returns 0.
                    if (ex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)"); else if (ex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server"); else if (ex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                    IsUpdateItemBalanceDetailsBusy = false;
                    return 0;
                }
                catch (Exception ex) { Console.WriteLine(ex); IsUpdateItemBalanceDetailsBusy = false; return 0; }
            }
            else { return 0; }
        }

        #endregion
    }
}
