/*
 * These partial RestRequests class members call a REST service through the shared client. Each
 * public method builds a RestRequest, awaits the call, turns the JSON reply into a typed result
 * object on a pool thread and returns one value from it. Each method has its own busy flag and
 * request field; the flag is set on entry and cleared on every exit path, and a call made while it
 * is set returns 0 or null at once without contacting the server. GET methods fill {name}
 * placeholders with AddUrlSegment, and POST methods send a JSON body. Failures are caught, logged
 * and mapped to 0 or null.
 */
namespace AlnoRexUser.Functions {
    using System;
    using Oracle.DataAccess.Client;
    using Newtonsoft.Json;
    using System.Data;
    using AlnoRexUser.Properties;
    using DevExpress.Xpf.Core;
    using AlnoRexUser.Views;
    using LicenceTalleno;
    using DevExpress.Mvvm.UI;
    using DevExpress.Xpf.Printing;
    using DevExpress.XtraReports.UI;
    using DevExpress.XtraReports.Parameters;
    using System.Drawing.Printing;
    using GMap.NET.WindowsPresentation;
    using System.Xml;
    using System.IO;
    using System.Net;
    using System.Threading;
    using System.Threading.Tasks;
    using RestSharp;

    public partial class RestRequests
    {
        /// <summary>
        /// Sends a DataSet to SaveLinkDotPicking as a POST and returns the integer the service puts
        /// in SaveLinkDotPickingResult. It returns 0 when the method is busy or when anything
        /// fails.
        /// </summary>
        public async System.Threading.Tasks.Task<int> SaveLinkDotPicking(DataSet dataSet)
        {
            // A second call made while the first is still awaiting the server skips the whole
            // request and falls through to the final return 0. Nothing is queued or retried.
            if (!IsSaveLinkDotPickingBusy)
            {
                // Set before any work so that the awaits below cannot let another call in. Every
                // return inside the try and both catches clear it again.
                IsSaveLinkDotPickingBusy = true;

                try
                {
                    // The DataSet becomes a JSON string first. Json.NET writes each table as a
                    // property holding an array of row objects. Indented formatting only adds
                    // whitespace and line breaks.
                    string data = Newtonsoft.Json.JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    // The request is kept in the class field and replaced with a new instance on
                    // every call, so no headers or parameters carry over from an earlier call.
                    SaveLinkDotPickingRequest = new RestRequest("SaveLinkDotPicking", Method.POST);
                    // Setting Resource overwrites the path given to the constructor. Here both are
                    // the same, so the request still goes to SaveLinkDotPicking.
                    SaveLinkDotPickingRequest.Resource = "SaveLinkDotPicking";

                    SaveLinkDotPickingRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The body is an object with one property, dataString, whose value is the JSON
                    // text built above. The DataSet therefore travels as a JSON string inside
                    // JSON, and the receiving side must parse that string a second time.
                    SaveLinkDotPickingRequest.AddJsonBody(new
                    {
                        dataString = data
                    });

                    // RestSharp timeouts are in milliseconds, so 100000 means 100 seconds per
                    // request. The same value is used by every method here.
                    SaveLinkDotPickingRequest.Timeout = 100000;

                    // async call
                    IRestResponse response = await client.ExecuteAsync(SaveLinkDotPickingRequest);

                    // parse the response body for the results you need
                    var result = await Task.Factory.StartNew(() =>
                    {
                        // Deserialization runs on a thread-pool task instead of the calling
                        // thread. If the body is empty, Json.NET returns null, and the member
                        // access below throws NullReferenceException, which the general catch
                        // turns into 0.
                        return JsonConvert.DeserializeObject<SaveLinkDotPickingRequestResult>(response.Content);
                    });

                    // Cleared before returning so the next call can go through. If a path skipped
                    // this reset, every later call would take the busy branch and return 0.
                    IsSaveLinkDotPickingBusy = false;
                    return result.SaveLinkDotPickingResult;
                }
                catch (WebException webex)
                {
                    // Only these three WebException statuses are logged and passed to
                    // SetError.NewError. Any other status still clears the flag and returns 0, but
                    // nothing is written for it.
                    if (webex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webex?.ToString() ?? "", webex.Message);
                    }
                    else if (webex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webex?.ToString() ?? "", webex.Message);
                    }
                    else if (webex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webex?.ToString() ?? "", webex.Message);
                    }
                    // The flag reset comes after the status checks, so it runs whatever the status
                    // was.
                    IsSaveLinkDotPickingBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    SetError.NewError("SaveTablesSync", ex?.ToString() ?? "", ex.Message);
                    IsSaveLinkDotPickingBusy = false;
                    return 0;
                }
            }
            // Reached only when the busy flag was already set on entry.
            return 0;
        }


        /// <summary>
        /// Fetches the data for CODE and returns it as a DataSet built from XML text that the
        /// service sends inside its JSON reply. It returns null when busy or on any error.
        /// </summary>
        public async System.Threading.Tasks.Task<DataSet> GetBrowser(string CODE)
        {
            if (!IsBrowserBusy)
            {
                IsBrowserBusy = true;

                try
                {
                    BrowserRequest = new RestRequest("GetBrowser", Method.GET);
                    // The {CODE} placeholder is filled by AddUrlSegment below. For example, CODE
                    // "A1" gives the path GetBrowser?CODE=A1.
                    BrowserRequest.Resource = "GetBrowser?CODE={CODE}";

                    BrowserRequest.AddUrlSegment("CODE", CODE);
                    BrowserRequest.Timeout = 100000;

                    // async call
                    IRestResponse response = await client.ExecuteAsync(BrowserRequest);

                    // The non-generic DeserializeObject with a type argument returns object, hence
                    // the cast. A null from an empty body survives the cast and only fails at the
                    // GetBrowserResult access below.
                    var result = (BrowserResult)await Task.Factory.StartNew(() =>
                    {
                        return JsonConvert.DeserializeObject(response.Content, typeof(BrowserResult));
                    });

                    // The flag is cleared before the XML is parsed. If the StringReader or ReadXml
                    // step throws, the catch clears it again and returns null.
                    IsBrowserBusy = false;

                    // GetBrowserResult carries the XML text, and ToString hands it to the
                    // StringReader. A null value throws here and ends in the general catch, which
                    // returns null.
                    StringReader reader = new StringReader(result.GetBrowserResult.ToString());
                    DataSet reqBrowser = new DataSet();
                    // Without an inline schema in the XML, ReadXml infers the tables and columns
                    // from the elements, and inferred columns are string-typed. An empty or
                    // non-XML string throws, and the method returns null.
                    reqBrowser.ReadXml(reader);

                    return reqBrowser;
                }
                catch (WebException webex)
                {
                    if (webex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webex?.ToString() ?? "", webex.Message);
                    }
                    else if (webex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webex?.ToString() ?? "", webex.Message);
                    }
                    else if (webex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webex?.ToString() ?? "", webex.Message);
                    }
                    IsBrowserBusy = false;
                    // For the DataSet-returning methods, null is the failure and busy signal, so
                    // callers must check for it before reading tables.
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    SetError.NewError("GetBrowser", ex?.ToString() ?? "", ex.Message);
                    IsBrowserBusy = false;
                    return null;
                }
            }
            // Busy path: returns null without contacting the service.
            return null;
        }

        /// <summary>
        /// Follows the same steps as GetBrowser with a second key. It fetches data for CODE and ID
        /// and parses the XML text from the reply into a DataSet, or returns null when busy or on
        /// error.
        /// </summary>
        public async System.Threading.Tasks.Task<DataSet> GetDetailsBrowser(string CODE, string ID)
        {
            if (!IsDetailsBrowserBusy)
            {
                IsDetailsBrowserBusy = true;

                try
                {
                    DetailsBrowserRequest = new RestRequest("GetDetailsBrowser", Method.GET);
                    // Both placeholders are filled by the two AddUrlSegment calls. For example,
                    // CODE "A1" and ID "7" give GetDetailsBrowser?CODE=A1&ID=7.
                    DetailsBrowserRequest.Resource = "GetDetailsBrowser?CODE={CODE}&ID={ID}";

                    DetailsBrowserRequest.AddUrlSegment("CODE", CODE);
                    DetailsBrowserRequest.AddUrlSegment("ID", ID);
                    DetailsBrowserRequest.Timeout = 100000;

                    // async call
                    IRestResponse response = await client.ExecuteAsync(DetailsBrowserRequest);

                    var result = (DetailsBrowserResult)await Task.Factory.StartNew(() =>
                    {
                        return JsonConvert.DeserializeObject(response.Content, typeof(DetailsBrowserResult));
                    });

                    IsDetailsBrowserBusy = false;
                    // This is the same XML-to-DataSet step as in GetBrowser. A null or unparsable
                    // GetDetailsBrowserResult throws here or in ReadXml, and the catch returns
                    // null.
                    StringReader reader = new StringReader(result.GetDetailsBrowserResult.ToString());
                    DataSet reqDetailsBrowser = new DataSet();
                    reqDetailsBrowser.ReadXml(reader);
                    return reqDetailsBrowser;
                }
                catch (WebException webex)
                {
                    if (webex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webex?.ToString() ?? "", webex.Message);
                    }
                    else if (webex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webex?.ToString() ?? "", webex.Message);
                    }
                    else if (webex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webex?.ToString() ?? "", webex.Message);
                    }
                    IsDetailsBrowserBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    // The flag is cleared before the error is reported, so a new call is possible
                    // even while SetError.NewError runs.
                    IsDetailsBrowserBusy = false;
                    SetError.NewError("GetDetailsBrowser", ex?.ToString() ?? "", ex.Message);
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Sends CODE and ID to UpdateQuery as a GET request with both values in the query string,
        /// and returns the integer in UpdateQueryResult.
        /// </summary>
        public async System.Threading.Tasks.Task<int> UpdateQuery(string CODE, string ID)
        {
            if (!IsUpdateQueryBusy)
            {
                IsUpdateQueryBusy = true;

                try
                {
                    UpdateQueryRequest = new RestRequest("UpdateQuery", Method.GET);
                    // With CODE "A1" and ID "7", the path sent is UpdateQuery?CODE=A1&ID=7.
                    UpdateQueryRequest.Resource = "UpdateQuery?CODE={CODE}&ID={ID}";

                    UpdateQueryRequest.AddUrlSegment("CODE", CODE);
                    UpdateQueryRequest.AddUrlSegment("ID", ID);
                    UpdateQueryRequest.Timeout = 100000;

                    // async call
                    IRestResponse response = await client.ExecuteAsync(UpdateQueryRequest);

                    var result = (GetUpdateQueryResult)await Task.Factory.StartNew(() =>
                    {
                        return JsonConvert.DeserializeObject(response.Content, typeof(GetUpdateQueryResult));
                    });

                    IsUpdateQueryBusy = false;
                    // The integer is passed through unchanged. Because this method returns 0 for
                    // its own failures and when busy, a server value of 0 looks the same to the
                    // caller.
                    return result.UpdateQueryResult;
                }
                catch (WebException webex)
                {
                    if (webex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webex?.ToString() ?? "", webex.Message);
                    }
                    else if (webex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webex?.ToString() ?? "", webex.Message);
                    }
                    else if (webex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webex?.ToString() ?? "", webex.Message);
                    }
                    IsUpdateQueryBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    SetError.NewError("UpdateQuery", ex?.ToString() ?? "", ex.Message);
                    IsUpdateQueryBusy = false;
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Passes DODID to RemoveItemFromDoc in the query string and returns the integer the
        /// service reports in RemoveItemFromDocResult, or 0 when busy or on error.
        /// </summary>
        public async System.Threading.Tasks.Task<int> RemoveItemFromDoc(string DODID)
        {
            if (!IsRemoveItemFromDocBusy)
            {
                IsRemoveItemFromDocBusy = true;

                try
                {
                    RemoveItemFromDocRequest = new RestRequest("RemoveItemFromDoc", Method.GET);
                    // The single {DODID} placeholder is filled below; for example, DODID "15"
                    // gives RemoveItemFromDoc?DODID=15.
                    RemoveItemFromDocRequest.Resource = "RemoveItemFromDoc?DODID={DODID}";

                    RemoveItemFromDocRequest.AddUrlSegment("DODID", DODID);
                    RemoveItemFromDocRequest.Timeout = 100000;

                    // async call
                    IRestResponse response = await client.ExecuteAsync(RemoveItemFromDocRequest);

                    var result = (GetRemoveItemFromDocResult)await Task.Factory.StartNew(() =>
                    {
                        return JsonConvert.DeserializeObject(response.Content, typeof(GetRemoveItemFromDocResult));
                    });

                    IsRemoveItemFromDocBusy = false;
                    // An empty reply body makes result null, so this access throws and the general
                    // catch returns 0.
                    return result.RemoveItemFromDocResult;
                }
                catch (WebException webex)
                {
                    if (webex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webex?.ToString() ?? "", webex.Message);
                    }
                    else if (webex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webex?.ToString() ?? "", webex.Message);
                    }
                    else if (webex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webex?.ToString() ?? "", webex.Message);
                    }
                    IsRemoveItemFromDocBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    SetError.NewError("RemoveItemFromDoc", ex?.ToString() ?? "", ex.Message);
                    IsRemoveItemFromDocBusy = false;
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Uses the same POST shape as SaveLinkDotPicking. The DataSet goes as a JSON string in the
        /// dataString property to SaveDevices, and SaveDevicesResult is returned.
        /// </summary>
        public async System.Threading.Tasks.Task<int> SaveDevices(DataSet dataSet)
        {
            if (!IsSaveDevicesBusy)
            {
                // This flag is separate from IsSaveLinkDotPickingBusy, so a device save and a link
                // save can be in flight at the same time.
                IsSaveDevicesBusy = true;

                try
                {

                    // Serialization happens inside the try, so an exception from Json.NET is
                    // caught by the general catch and yields 0.
                    string data = Newtonsoft.Json.JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);

                    SaveDevicesRequest = new RestRequest("SaveDevices", Method.POST);
                    SaveDevicesRequest.Resource = "SaveDevices";

                    SaveDevicesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    SaveDevicesRequest.AddJsonBody(new
                    {
                        dataString = data
                    });

                    SaveDevicesRequest.Timeout = 100000;

                    // async call
                    IRestResponse response = await client.ExecuteAsync(SaveDevicesRequest);

                    // parse the response body for the results you need

                    var result = await Task.Factory.StartNew(() =>
                    {
                        return JsonConvert.DeserializeObject<SaveDevicesRequestResult>(response.Content);
                    });

                    IsSaveDevicesBusy = false;
                    // Returns the integer from the reply; 0 is also what the busy and failure
                    // paths return.
                    return result.SaveDevicesResult;
                }
                catch (WebException webex)
                {
                    if (webex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webex?.ToString() ?? "", webex.Message);
                    }
                    else if (webex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webex?.ToString() ?? "", webex.Message);
                    }
                    else if (webex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webex?.ToString() ?? "", webex.Message);
                    }
                    IsSaveDevicesBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    SetError.NewError("SaveTablesSync", ex?.ToString() ?? "", ex.Message);
                    IsSaveDevicesBusy = false;
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Posts to PostDeleteInvoice. Unlike the GET methods, the id travels in the JSON body as a
        /// docid property rather than in the URL.
        /// </summary>
        public async System.Threading.Tasks.Task<int> DeleteInvoice(string docid)
        {
            if (!IsDeleteInvoiceBusy)
            {
                IsDeleteInvoiceBusy = true;

                try
                {
                    DeleteInvoiceRequest = new RestRequest("PostDeleteInvoice", Method.POST);
                    DeleteInvoiceRequest.Resource = "PostDeleteInvoice";

                    // The timeout, header and body can be set in any order, as long as all are set
                    // before the execute call.
                    DeleteInvoiceRequest.Timeout = 100000;

                    DeleteInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    // The property name docid is the key the service receives; renaming the
                    // anonymous member changes the request body.
                    DeleteInvoiceRequest.AddJsonBody(new
                    {
                        docid = docid
                    });

                    // async call
                    IRestResponse response = await client.ExecuteTaskAsync(DeleteInvoiceRequest);

                    // parse the response body for the results you need
                    var result = await Task.Factory.StartNew(() =>
                    {
                        return JsonConvert.DeserializeObject<GetDeleteInvoiceResult>(response.Content);
                    });

                    IsDeleteInvoiceBusy = false;
                    return result.DeleteInvoiceResult;
                }
                catch (WebException webex)
                {
                    // Here the failure is only written to the console, and SetError.NewError is
                    // not called. The same holds for DeleteFinInvoice and UpdatePrintFormName.
                    if (webex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                    else if (webex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                    else if (webex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                    // Cleared for every WebException status, including the ones not logged above.
                    IsDeleteInvoiceBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsDeleteInvoiceBusy = false;
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Works like DeleteInvoice but posts an hdocid property to PostDeleteFinInvoice, and
        /// returns DeleteFinInvoiceResult or 0.
        /// </summary>
        public async System.Threading.Tasks.Task<int> DeleteFinInvoice(string hdocid)
        {
            if (!IsDeleteFinInvoiceBusy)
            {
                IsDeleteFinInvoiceBusy = true;

                try
                {
                    DeleteFinInvoiceRequest = new RestRequest("PostDeleteFinInvoice", Method.POST);
                    DeleteFinInvoiceRequest.Resource = "PostDeleteFinInvoice";

                    DeleteFinInvoiceRequest.Timeout = 100000;

                    DeleteFinInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    // The body is a single hdocid property, for example {"hdocid":"42"} for hdocid
                    // "42".
                    DeleteFinInvoiceRequest.AddJsonBody(new
                    {
                        hdocid = hdocid
                    });

                    // async call
                    IRestResponse response = await client.ExecuteTaskAsync(DeleteFinInvoiceRequest);

                    // parse the response body for the results you need
                    var result = await Task.Factory.StartNew(() =>
                    {
                        return JsonConvert.DeserializeObject<GetDeleteFinInvoiceResult>(response.Content);
                    });

                    IsDeleteFinInvoiceBusy = false;
                    return result.DeleteFinInvoiceResult;
                }
                catch (WebException webex)
                {
                    if (webex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                    else if (webex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                    else if (webex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                    IsDeleteFinInvoiceBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsDeleteFinInvoiceBusy = false;
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Posts a dotid and a form name to PostUpdatePrintFormName and returns the integer result.
        /// It uses its own flag, IsUpdateFormNameBusy, so it does not block or get blocked by the
        /// other calls.
        /// </summary>
        public async System.Threading.Tasks.Task<int> UpdatePrintFormName(string dotid, string formname)
        {
            if (!IsUpdateFormNameBusy)
            {
                IsUpdateFormNameBusy = true;

                try
                {
                    UpdateFormNameRequest = new RestRequest("PostUpdatePrintFormName", Method.POST);
                    UpdateFormNameRequest.Resource = "PostUpdatePrintFormName";
                    UpdateFormNameRequest.Timeout = 100000;

                    UpdateFormNameRequest.AddHeader("Content-type", "application/json; charset=utf-8");

                    // Both values go as JSON properties named dotid and formname; those names are
                    // the keys the service reads.
                    UpdateFormNameRequest.AddJsonBody(new
                    {
                        dotid = dotid,
                        formname = formname,
                    });

                    // async call
                    IRestResponse response = await client.ExecuteTaskAsync(UpdateFormNameRequest);

                    // parse the response body for the results you need
                    var result = await Task.Factory.StartNew(() =>
                    {
                        return JsonConvert.DeserializeObject<GetUpdatePrintFormNameResult>(response.Content);
                    });

                    IsUpdateFormNameBusy = false;
                    return result.UpdatePrintFormNameResult;
                }
                catch (WebException webex)
                {
                    if (webex.Status == WebExceptionStatus.RequestCanceled) Console.WriteLine("Connection canceled (timeout)");
                    else if (webex.Status == WebExceptionStatus.ConnectFailure) Console.WriteLine("Can't connect to server");
                    else if (webex.Status == WebExceptionStatus.Timeout) Console.WriteLine("Timeout");
                    IsUpdateFormNameBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsUpdateFormNameBusy = false;
                    return 0;
                }
            }
            return 0;
        }

        /// <summary>
        /// Looks up a printer name for dotid, braid and warid and returns it as a string. It
        /// returns null when busy or on any error.
        /// </summary>
        public async System.Threading.Tasks.Task<String> GetPrinterName(string dotid, string braid, string warid)
        {
            if (!IsGetPrinterNameBusy)
            {
                IsGetPrinterNameBusy = true;

                try
                {
                    // The constructor's "GetPrinterNameRequest" is discarded, because the Resource
                    // assigned on the next line is what gets sent.
                    GetPrinterNameRequest = new RestRequest("GetPrinterNameRequest", Method.GET);
                    GetPrinterNameRequest.Resource = "GetPrinterName?dotid={dotid}&braid={braid}&warid={warid}";

                    // For example, dotid "3", braid "1" and warid "2" give
                    // GetPrinterName?dotid=3&braid=1&warid=2.
                    GetPrinterNameRequest.AddUrlSegment("dotid", dotid);
                    GetPrinterNameRequest.AddUrlSegment("braid", braid);
                    GetPrinterNameRequest.AddUrlSegment("warid", warid);
                    GetPrinterNameRequest.Timeout = 100000;

                    // async call
                    IRestResponse response = await client.ExecuteAsync(GetPrinterNameRequest);

                    var result = (GetPrinterNameRequestResult)await Task.Factory.StartNew(() =>
                    {
                        return JsonConvert.DeserializeObject(response.Content, typeof(GetPrinterNameRequestResult));
                    });

                    IsGetPrinterNameBusy = false;
                    // This can also be null when the reply carries no value for
                    // GetPrinterNameResult, so a null does not by itself mean the call failed.
                    return result.GetPrinterNameResult;
                }
                catch (WebException webex)
                {
                    if (webex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", webex?.ToString() ?? "", webex.Message);
                    }
                    else if (webex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", webex?.ToString() ?? "", webex.Message);
                    }
                    else if (webex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", webex?.ToString() ?? "", webex.Message);
                    }
                    IsGetPrinterNameBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsGetPrinterNameBusy = false;
                    SetError.NewError("GetPrinterNameRequest", ex?.ToString() ?? "", ex.Message);
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Sends an error record to GetMobSetError, with Type, Error and message in the query
        /// string. It returns 1 when the HTTP status is 200 OK and 0 otherwise, including when
        /// busy.
        /// </summary>
        public async System.Threading.Tasks.Task<int> SetMobileError(string Type, string Error, string message)
        {
            if (!IsSetErrorBusy)
            {
                IsSetErrorBusy = true;

                try
                {
                    SetErrorRequest = new RestRequest("GetMobSetError", Method.GET);
                    // The error text is placed in the URL, so long messages make long request
                    // URLs. The Message placeholder is filled from the lower-case message
                    // parameter.
                    SetErrorRequest.Resource = "GetMobSetError?Type={Type}&Error={Error}&Message={Message}";

                    SetErrorRequest.AddUrlSegment("Type", Type);
                    SetErrorRequest.AddUrlSegment("Error", Error);
                    SetErrorRequest.AddUrlSegment("Message", message);
                    SetErrorRequest.Timeout = 100000;

                    // async call
                    IRestResponse response = await client.ExecuteAsync(SetErrorRequest);

                    // Unlike the other methods, no reply body is parsed here; only the status code
                    // decides the result.
                    IsSetErrorBusy = false;

                    // Any status other than 200 gives 0, including other 2xx codes such as 204.
                    if (response.StatusCode == System.Net.HttpStatusCode.OK)
                        return 1;
                    else return 0;

                }
                catch (WebException webex)
                {
                    // Failures in this method are written to the console only, and
                    // SetError.NewError is not called from here.
                    if (webex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                    }
                    else if (webex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                    }
                    else if (webex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                    }
                    IsSetErrorBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsSetErrorBusy = false;
                    return 0;
                }
            }
            return 0;
        }
        /// <summary>
        /// Calls CheckMobileConnection without parameters and returns the integer from
        /// CheckMobileConnectionResult. It returns 0 on busy, on an empty reply and on any
        /// exception, all logged to the console only.
        /// </summary>
        public async System.Threading.Tasks.Task<int> CheckMobileConnection()
        {
            if (!IsCheckMobileConnectionBusy)
            {
                IsCheckMobileConnectionBusy = true;

                try
                {
                    CheckMobileConnectionRequest = new RestRequest("CheckMobileConnection", Method.GET);
                    CheckMobileConnectionRequest.Resource = "CheckMobileConnection";
                    CheckMobileConnectionRequest.Timeout = 100000;

                    // async call
                    IRestResponse response = await client.ExecuteAsync(CheckMobileConnectionRequest);

                    var result = (GetCheckMobileConnectionResult)await Task.Factory.StartNew(() =>
                    {
                        return JsonConvert.DeserializeObject(response.Content, typeof(GetCheckMobileConnectionResult));
                    });

                    IsCheckMobileConnectionBusy = false;
                    // Callers cannot tell a reported 0 from a failed request, because both give 0.
                    return result.CheckMobileConnectionResult;

                }
                catch (WebException webex)
                {
                    if (webex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                    }
                    else if (webex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                    }
                    else if (webex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                    }
                    IsCheckMobileConnectionBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsCheckMobileConnectionBusy = false;
                    return 0;
                }
            }
            return 0;
        }
        /// <summary>
        /// Does the same as CheckMobileConnection against CheckBackOfficeConnection. Its own flag
        /// lets the two checks run at the same time.
        /// </summary>
        public async System.Threading.Tasks.Task<int> CheckBackOfficeConnection()
        {
            if (!IsCheckBackOfficeConnectionBusy)
            {
                IsCheckBackOfficeConnectionBusy = true;

                try
                {
                    CheckBackOfficeConnectionRequest = new RestRequest("CheckBackOfficeConnection", Method.GET);
                    CheckBackOfficeConnectionRequest.Resource = "CheckBackOfficeConnection";
                    CheckBackOfficeConnectionRequest.Timeout = 100000;

                    // async call
                    IRestResponse response = await client.ExecuteAsync(CheckBackOfficeConnectionRequest);

                    var result = (GetCheckBackOfficeConnectionResult)await Task.Factory.StartNew(() =>
                    {
                        return JsonConvert.DeserializeObject(response.Content, typeof(GetCheckBackOfficeConnectionResult));
                    });

                    IsCheckBackOfficeConnectionBusy = false;
                    // Returns the reported integer, or throws into the general catch if the reply
                    // could not be parsed into an object.
                    return result.CheckBackOfficeConnectionResult;
                }
                catch (WebException webex)
                {
                    if (webex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                    }
                    else if (webex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                    }
                    else if (webex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                    }
                    IsCheckBackOfficeConnectionBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsCheckBackOfficeConnectionBusy = false;
                    return 0;
                }
            }
            return 0;
        }
        /// <summary>
        /// Calls RExTest without parameters and returns RExTestResult from the GetRexTestResult
        /// reply. Busy calls and errors give 0 and are logged to the console only.
        /// </summary>
        public async System.Threading.Tasks.Task<int> RExTest()
        {
            if (!IsRExTestBusy)
            {
                IsRExTestBusy = true;

                try
                {
                    RExTestRequest = new RestRequest("RExTest", Method.GET);
                    RExTestRequest.Resource = "RExTest";
                    RExTestRequest.Timeout = 100000;

                    // async call
                    IRestResponse response = await client.ExecuteAsync(RExTestRequest);

                    var result = (GetRexTestResult)await Task.Factory.StartNew(() =>
                    {
                        return JsonConvert.DeserializeObject(response.Content, typeof(GetRexTestResult));
                    });

                    IsRExTestBusy = false;
                    // A null result from an empty body throws here, and the general catch maps it
                    // to 0.
                    return result.RExTestResult;
                }
                catch (WebException webex)
                {
                    if (webex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                    }
                    else if (webex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                    }
                    else if (webex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                    }
                    IsRExTestBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex?.ToString() ?? "");
                    IsRExTestBusy = false;
                    return 0;
                }
            }
            return 0;
        }

    }
}
