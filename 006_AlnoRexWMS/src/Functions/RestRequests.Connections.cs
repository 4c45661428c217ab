/*
 * Wraps a set of service endpoints in async methods. Each method sends one RestSharp request
 * through the shared client and unwraps a single field from the JSON reply. Every method follows
 * the same path: check its own busy flag and set it, build a fresh request into its own request
 * field, and execute it. It then deserializes the body on a thread-pool task, clears the flag and
 * returns the inner value. A call made while its flag is still set returns 0 or null at once
 * without sending anything. Every failure is caught and printed, and the later methods also pass
 * it to SetError.NewError, so all of them return 0 or null instead of throwing.
 */
using AlnoRexWMS.Entities;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using us = AlnoRexWMS.Properties.Settings;

namespace AlnoRexWMS.Functions
{
    public partial class RestRequests
    {
		/// <summary>
		/// Asks the service for the CheckMobileConnection value and returns it. It returns 0 when a
		/// previous call is still pending or when anything fails, so a 0 cannot be told apart from
		/// a real 0 sent by the server.
		/// </summary>
		public async Task<int> CheckMobileConnection()
        {
            // The busy flag makes overlapping calls to this method return 0 instead of sending a
            // second request while the first is awaited.
            if (!IsCheckMobileConnectionBusy)
            {
                IsCheckMobileConnectionBusy = true;
                try
                {                    
					// The resource is given to the constructor and then assigned again with the
					// same value, so the request URL is just the client's base plus
					// "CheckMobileConnection".
					CheckMobileConnectionRequest = new RestRequest("CheckMobileConnection", Method.GET);
                    CheckMobileConnectionRequest.Resource = "CheckMobileConnection";
                    // RestSharp reads Timeout in milliseconds, so 10 * 10000 = 100000 ms, about
                    // 100 seconds; the same value is used by every method here.
                    CheckMobileConnectionRequest.Timeout = 10 * 10000;

                    // The request object is kept in a field, so it is replaced on every call and
                    // only the latest one is reachable afterwards.
                    IRestResponse response = await client.ExecuteAsync(CheckMobileConnectionRequest);

                    // The JSON is parsed on a thread-pool task. Json.NET returns null for empty
                    // content, and then reading the result field below throws
                    // NullReferenceException. That exception lands in the general catch and the
                    // method returns 0.
                    GetCheckMobileConnectionResult result = (GetCheckMobileConnectionResult)await Task.Factory.StartNew(() =>
                        JsonConvert.DeserializeObject(response.Content, typeof(GetCheckMobileConnectionResult)));

                    // The flag must be cleared on every exit path; if it stayed true, every later
                    // call would return 0 without contacting the service.
                    IsCheckMobileConnectionBusy = false;
                    return result.CheckMobileConnectionResult;
                }
                catch (WebException ex)
                {
                    // Only these three statuses print a message; any other WebException status
                    // falls through silently but still clears the flag and returns 0.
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
                    // Catches everything else, such as malformed JSON or a null result, prints the
                    // full exception and reports 0.
                    Console.WriteLine(ex);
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
		/// Same pattern as CheckMobileConnection, with its own flag, request field and result type
		/// for the "CheckBackOfficeConnection" endpoint. It returns 0 on failure or while busy.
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
					CheckBackOfficeConnectionRequest.Timeout = 10 * 10000;

					IRestResponse response = await client.ExecuteAsync(CheckBackOfficeConnectionRequest);
					GetCheckBackOfficeConnectionResult result = (GetCheckBackOfficeConnectionResult)await Task.Factory.StartNew(() =>
						   JsonConvert.DeserializeObject(response.Content, typeof(GetCheckBackOfficeConnectionResult)));
					IsCheckBackOfficeConnectionBusy = false;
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
					Console.WriteLine(ex);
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
		/// Calls the "RExTest" endpoint and returns the int in RExTestResult. It returns 0 while a
		/// previous call is still pending or after any error, and it does not report errors to
		/// SetError.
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
					RExTestRequest.Timeout = 10 * 10000;

					IRestResponse response = await client.ExecuteAsync(RExTestRequest);
					GetRexTestResult result = (GetRexTestResult)await Task.Factory.StartNew(() =>
						   JsonConvert.DeserializeObject(response.Content, typeof(GetRexTestResult)));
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
					Console.WriteLine(ex);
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
		/// Calls the "SENTest" endpoint with the same guard, timeout and error handling as the
		/// other test calls. It returns SENTestResult, or 0.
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
					SENTestRequest.Timeout = 10 * 10000;

					IRestResponse response = await client.ExecuteAsync(SENTestRequest);
					GetSENTestResult result = (GetSENTestResult)await Task.Factory.StartNew(() =>
						   JsonConvert.DeserializeObject(response.Content, typeof(GetSENTestResult)));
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
					Console.WriteLine(ex);
					IsSENTestBusy = false;
					return 0;
				}
			}
			else
			{
				return 0;
			}
		}
		/// <summary>
		/// Calls the "PylonTest" endpoint and returns PylonTestResult. It returns 0 if the flag is
		/// already set or if sending or parsing fails.
		/// </summary>
		public async Task<int> PylonTest()
		{
			if (!IsPylonTestBusy)
			{
				IsPylonTestBusy = true;
				try
				{					
					PylonTestRequest = new RestRequest("PylonTest", Method.GET);
					PylonTestRequest.Resource = "PylonTest";
					PylonTestRequest.Timeout = 10 * 10000;

					IRestResponse response = await client.ExecuteAsync(PylonTestRequest);
					GetPylonTestResult result = (GetPylonTestResult)await Task.Factory.StartNew(() =>
						   JsonConvert.DeserializeObject(response.Content, typeof(GetPylonTestResult)));
					IsPylonTestBusy = false;
					return result.PylonTestResult;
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
		/// Calls the "Soft1Test" endpoint and returns Soft1TestResult, or 0 when busy or on error.
		/// Like the other test calls above, failures are only written to the console.
		/// </summary>
		public async Task<int> Soft1Test()
		{
			if (!IsSoft1TestBusy)
			{
				IsSoft1TestBusy = true;
				try
				{					
					Soft1TestRequest = new RestRequest("Soft1Test", Method.GET);
					Soft1TestRequest.Resource = "Soft1Test";
					Soft1TestRequest.Timeout = 10 * 10000;

					IRestResponse response = await client.ExecuteAsync(Soft1TestRequest);
					GetSoft1TestResult result = (GetSoft1TestResult)await Task.Factory.StartNew(() =>
						   JsonConvert.DeserializeObject(response.Content, typeof(GetSoft1TestResult)));
					IsSoft1TestBusy = false;
					return result.Soft1TestResult;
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
        /// Sends WDODID to "RemoveItemFromWDod" and returns the int the service reports. This is
        /// the first method here that also records each failure through SetError.NewError.
        /// </summary>
        public async Task<int> RemoveItemFromWDod(string WDODID)
        {
            if (!IsRemoveItemFromWDodBusy)
            {
                IsRemoveItemFromWDodBusy = true;
                try
                {
                    RemoveItemFromWDodRequest = new RestRequest("RemoveItemFromWDod", Method.GET);
                    // The Resource placeholder is filled by AddUrlSegment. For example, WDODID
                    // "15" yields "RemoveItemFromWDod?WDODID=15". The name given to AddUrlSegment
                    // must match the text inside the braces exactly, or the placeholder stays in
                    // the URL.
                    RemoveItemFromWDodRequest.Resource = "RemoveItemFromWDod?WDODID={WDODID}";
                    RemoveItemFromWDodRequest.AddUrlSegment("WDODID", WDODID);
                    RemoveItemFromWDodRequest.Timeout = 10 * 10000;

                    IRestResponse response = await client.ExecuteAsync(RemoveItemFromWDodRequest);
                    GetRemoveItemFromWDodResult result = (GetRemoveItemFromWDodResult)await Task.Factory.StartNew(() =>
                        JsonConvert.DeserializeObject(response.Content, typeof(GetRemoveItemFromWDodResult)));

                    IsRemoveItemFromWDodBusy = false;
                    return result.RemoveItemFromWDodResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        // ex + "" turns the exception into its full ToString text, stack trace
                        // included, which is passed alongside the short message.
                        SetError.NewError("Connection canceled (timeout)", ex + "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex + "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex + "", ex.Message);
                    }
                    IsRemoveItemFromWDodBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    // The first argument names the method, so the logged entry shows which call
                    // failed when the cause is not a network status.
                    SetError.NewError("RemoveItemFromWDod", ex + "", ex.Message);
                    IsRemoveItemFromWDodBusy = false;
                    return 0;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Posts an invoice to "PostMobCheckWMSInvoice" and returns the string in
        /// CheckWMSInvoiceResult. It returns null when busy or on any error, and it does not call
        /// SetError.
        /// </summary>
        public async Task<string> CheckWMSInvoice(WMSInvoice wmsinvoice)
        {
            if (!IsPostCheckWMSInvoiceBusy)
            {
                IsPostCheckWMSInvoiceBusy = true;
                try
                {
                    PostCheckWMSInvoiceRequest = new RestRequest("PostMobCheckWMSInvoice", Method.POST);
                    PostCheckWMSInvoiceRequest.Resource = "PostMobCheckWMSInvoice";
                    PostCheckWMSInvoiceRequest.Timeout = 10 * 10000;
                    // Sets the JSON content type explicitly next to AddJsonBody so the service
                    // reads the body as UTF-8 JSON.
                    PostCheckWMSInvoiceRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // The body is an object with one property "wmsinvoice". Its members take their
                    // names from the invoice properties, so renaming a property on WMSInvoice
                    // renames the JSON field the service receives. Only the listed members are
                    // sent, and Lines goes as a nested value.
                    PostCheckWMSInvoiceRequest.AddJsonBody(new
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
                            wmsinvoice.UserID,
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
                            wmsinvoice.LastDevice,
                            wmsinvoice.CreatedUsername,
                            wmsinvoice.UpdatedUsername,
                            wmsinvoice.isSystem,
                            wmsinvoice.SystemNotes,
                            wmsinvoice.Status,
                            wmsinvoice.Source,
                            wmsinvoice.FirstInvoiceID,
                            wmsinvoice.fromMerge,
                            wmsinvoice.Lines,
                            wmsinvoice.DepartmentID,
                            wmsinvoice.DeliveryDepartmentID,
                            wmsinvoice.TrackingNumber
                        }
                    });

                    // This method uses ExecuteTaskAsync while the others use ExecuteAsync; both
                    // await the full response before the body is parsed.
                    IRestResponse response = await client.ExecuteTaskAsync(PostCheckWMSInvoiceRequest);
                    // The generic DeserializeObject<T> avoids the cast used elsewhere. A null or
                    // empty reply still ends in the general catch when the result field is read.
                    GetCheckPostWMSInvoiceResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetCheckPostWMSInvoiceResult>(response.Content));

                    IsPostCheckWMSInvoiceBusy = false;

                    return result.CheckWMSInvoiceResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                        Console.WriteLine("Connection canceled (timeout)");
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                        Console.WriteLine("Can't connect to server");
                    else if (ex.Status == WebExceptionStatus.Timeout)
                        Console.WriteLine("Timeout");
                    IsPostCheckWMSInvoiceBusy = false;
                    // Null is the failure value here because the method returns a string. Callers
                    // must check for null before using the result.
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsPostCheckWMSInvoiceBusy = false;
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Sends a DataSet to "SaveWDotRules" and returns the int reply, or 0 when busy or on
        /// error.
        /// </summary>
        public async Task<int> SaveWDotRules(DataSet dataSet)
        {
            if (!IsWDotRuleBusy)
            {
                IsWDotRuleBusy = true;

                try
                {
                    // The DataSet is first turned into an indented JSON string, with one array per
                    // table, and that string is then sent as a value. The service therefore
                    // receives JSON text inside a JSON string and must parse it a second time.
                    string data = JsonConvert.SerializeObject(dataSet, Formatting.Indented);

                    SaveWDotRuleRequest = new RestRequest("SaveWDotRules", Method.POST);
                    SaveWDotRuleRequest.Resource = "SaveWDotRules";
                    SaveWDotRuleRequest.AddHeader("Content-type", "application/json; charset=utf-8");
                    // Produces a body like {"savedataset":"{\n  \"Table\": [...] }"}, with the
                    // inner JSON quoted and escaped.
                    SaveWDotRuleRequest.AddJsonBody(new { savedataset = data });
                    SaveWDotRuleRequest.Timeout = 10 * 10000;
                    IRestResponse response = await client.ExecuteAsync(SaveWDotRuleRequest);
                    // If the service reply does not match SaveWDotRulesRequestResult, the int
                    // field is left at 0 and that 0 is returned as if it were the answer.
                    SaveWDotRulesRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<SaveWDotRulesRequestResult>(response.Content));
                    IsWDotRuleBusy = false;

                    return result.SaveWDotRulesResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex + "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex + "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex + "", ex.Message);
                    }
                    IsWDotRuleBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    SetError.NewError("SaveWDotRules", ex + "", ex.Message);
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
        /// Fetches an XML document named by XmlName from "GetServiceXml" and loads it into a new
        /// DataSet. It returns null when busy or on any error.
        /// </summary>
        public async Task<DataSet> GetServiceXml(string XmlName)
        {
            if (!IsGetServiceXmlBusy)
            {
                IsGetServiceXmlBusy = true;

                try
                {
                    GetServiceXmlRequest = new RestRequest("GetServiceXml", Method.GET);
                    GetServiceXmlRequest.Resource = "GetServiceXml?XmlName={XmlName}";
                    GetServiceXmlRequest.AddUrlSegment("XmlName", XmlName);
                    GetServiceXmlRequest.Timeout = 10 * 10000;

                    IRestResponse response = await client.ExecuteAsync(GetServiceXmlRequest);

                    GetServiceXmlRequestResult result = (GetServiceXmlRequestResult)await Task.Factory.StartNew(() =>
                        JsonConvert.DeserializeObject(response.Content, typeof(GetServiceXmlRequestResult)));

                    // The flag is cleared before the XML is parsed. A parse failure below still
                    // reaches the general catch, which clears it again and returns null.
                    IsGetServiceXmlBusy = false;

                    // The result field is converted with ToString, so the service must send the
                    // XML as text. If that field is null, the call throws and the method returns
                    // null.
                    StringReader reader = new StringReader(result.GetServiceXmlResult.ToString());
                    DataSet dsXml = new DataSet();
                    // ReadXml infers tables and columns from the XML itself, so the shape of the
                    // returned DataSet depends entirely on the document sent.
                    dsXml.ReadXml(reader);

                    return dsXml;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex + "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex + "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex + "", ex.Message);
                    }
                    IsGetServiceXmlBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsGetServiceXmlBusy = false;
                    SetError.NewError("GetServiceXml", ex + "", ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Calls "UpdateQuery" with CODE and ID as query values and returns the int reply, or 0
        /// when busy or on error.
        /// </summary>
        public async Task<int> UpdateQuery(string CODE, string ID)
        {
            if (!IsUpdateQueryBusy)
            {
                IsUpdateQueryBusy = true;

                try
                {
                    UpdateQueryRequest = new RestRequest("UpdateQuery", Method.GET);
                    // With CODE "A1" and ID "7", the two segments below turn this into
                    // "UpdateQuery?CODE=A1&ID=7".
                    UpdateQueryRequest.Resource = "UpdateQuery?CODE={CODE}&ID={ID}";
                    UpdateQueryRequest.AddUrlSegment("CODE", CODE);
                    UpdateQueryRequest.AddUrlSegment("ID", ID);
                    UpdateQueryRequest.Timeout = 10 * 10000;

                    IRestResponse response = await client.ExecuteAsync(UpdateQueryRequest);

                    GetUpdateQueryResult result = (GetUpdateQueryResult)await Task.Factory.StartNew(() =>
                        JsonConvert.DeserializeObject(response.Content, typeof(GetUpdateQueryResult)));

                    IsUpdateQueryBusy = false;
                    return result.UpdateQueryResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex + "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex + "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex + "", ex.Message);
                    }
                    IsUpdateQueryBusy = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    SetError.NewError("UpdateQuery", ex + "", ex.Message);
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
        /// Asks "GetServiceFiles" for the file names under path and returns the string array from
        /// the reply. It returns null when busy or on any error.
        /// </summary>
        public async Task<string[]> GetServiceFiles(string path)
        {
            if (!IsGetServiceFilesBusy)
            {
                IsGetServiceFilesBusy = true;

                try
                {
                    GetServiceFilesRequest = new RestRequest("GetServiceFiles", Method.GET);
                    // The path is passed as a query value through the segment below, so separators
                    // and other characters in it go into the URL as text.
                    GetServiceFilesRequest.Resource = "GetServiceFiles?path={path}";
                    GetServiceFilesRequest.AddUrlSegment("path", path);
                    GetServiceFilesRequest.Timeout = 10 * 10000;

                    IRestResponse response = await client.ExecuteAsync(GetServiceFilesRequest);

                    GetServiceFilesRequestResult result = (GetServiceFilesRequestResult)await Task.Factory.StartNew(() =>
                                                                    JsonConvert.DeserializeObject(response.Content, typeof(GetServiceFilesRequestResult)));

                    IsGetServiceFilesBusy = false;

                    // An empty directory and a failure differ here: the first should give an empty
                    // array, while a failure gives null.
                    return result.GetServiceFilesResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex + "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex + "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex + "", ex.Message);
                    }
                    IsGetServiceFilesBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsGetServiceFilesBusy = false;
                    SetError.NewError("GetServiceFiles", ex + "", ex.Message);
                    return null;
                }
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Same as GetServiceFiles but calls "GetServiceFolders" and returns folder names. It has
        /// its own busy flag, so the two can run at the same time.
        /// </summary>
        public async Task<string[]> GetServiceFolders(string path)
        {
            if (!IsGetServiceFoldersBusy)
            {
                IsGetServiceFoldersBusy = true;

                try
                {
                    GetServiceFoldersRequest = new RestRequest("GetServiceFolders", Method.GET);
                    GetServiceFoldersRequest.Resource = "GetServiceFolders?path={path}";
                    GetServiceFoldersRequest.AddUrlSegment("path", path);
                    GetServiceFoldersRequest.Timeout = 10 * 10000;

                    IRestResponse response = await client.ExecuteAsync(GetServiceFoldersRequest);

                    // A reply without GetServiceFoldersResult leaves the field null, and that null
                    // is returned as if it were a result.
                    GetServiceFoldersRequestResult result = (GetServiceFoldersRequestResult)await Task.Factory.StartNew(() =>
                                                                    JsonConvert.DeserializeObject(response.Content, typeof(GetServiceFoldersRequestResult)));

                    IsGetServiceFoldersBusy = false;

                    return result.GetServiceFoldersResult;
                }
                catch (WebException ex)
                {
                    if (ex.Status == WebExceptionStatus.RequestCanceled)
                    {
                        Console.WriteLine("Connection canceled (timeout)");
                        SetError.NewError("Connection canceled (timeout)", ex + "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.ConnectFailure)
                    {
                        Console.WriteLine("Can't connect to server");
                        SetError.NewError("Can't connect to server", ex + "", ex.Message);
                    }
                    else if (ex.Status == WebExceptionStatus.Timeout)
                    {
                        Console.WriteLine("Timeout");
                        SetError.NewError("Timeout", ex + "", ex.Message);
                    }
                    IsGetServiceFoldersBusy = false;
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    IsGetServiceFoldersBusy = false;
                    // The flag is cleared before logging, so a throw inside SetError.NewError
                    // would still leave the method callable again.
                    SetError.NewError("GetServiceFolders", ex + "", ex.Message);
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
