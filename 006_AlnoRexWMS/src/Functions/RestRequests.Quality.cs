/*
 * Sends warehouse requests over a shared RestSharp client. Two methods search and return the
 * server's XML reply as a DataSet; the rest post a DataSet, an invoice or plain fields as JSON.
 * Each method follows the same path: check its own busy flag, set it, build a new RestRequest into
 * an instance field, await the call, deserialize the body into a wrapper type off the calling
 * thread, clear the flag and return the wrapped value. While a flag is set, a second call to that
 * method returns a sentinel at once without sending anything. Failures are caught, written to the
 * console and, in most methods, passed to SetError.NewError, then turned into the same kind of
 * sentinel.
 */
using AlnoRexWMS.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
namespace AlnoRexWMS.Functions
{
	public partial class RestRequests
	{
		/// <summary>
		/// Fetches serial-number history for the given filters and returns it as a DataSet. It
		/// returns null both when a previous call is still running and when anything fails, so a
		/// caller cannot tell busy from error by the return value alone.
		/// </summary>
		public async Task<DataSet> SearchHistorySerialNumberWMS(string BRWID, string USERNAME, string SerialNumberID, string DateFrom, string DateTo)
		{
			if (!IsSearchHistorySerialNumberBusy)
			{
				// Set before the try, so every exit below must clear it: the success path and both
				// catches. A path that returned without clearing it would block this method for
				// the rest of the object's life.
				IsSearchHistorySerialNumberBusy = true;
				try
				{
					// Each {NAME} placeholder in Resource is filled by the AddUrlSegment call with
					// the same name. A name added here must match a placeholder exactly, or the
					// placeholder stays in the URL as literal text.
					SearchHistorySerialNumberRequest = new RestRequest("SearchHistorySerialNumberWMS", Method.GET) { Resource = "SearchHistorySerialNumberWMS?BRWID={BRWID}&USERNAME={USERNAME}&SNID={SNID}&DateFrom={DateFrom}&DateTo={DateTo}" };
					SearchHistorySerialNumberRequest.AddUrlSegment("BRWID", BRWID);
					SearchHistorySerialNumberRequest.AddUrlSegment("USERNAME", USERNAME);
					SearchHistorySerialNumberRequest.AddUrlSegment("SNID", SerialNumberID);
					SearchHistorySerialNumberRequest.AddUrlSegment("DateFrom", DateFrom);
					SearchHistorySerialNumberRequest.AddUrlSegment("DateTo", DateTo);
					// RestSharp timeouts are in milliseconds, so this allows 100 seconds.
					SearchHistorySerialNumberRequest.Timeout = 100000;

					// The await hands control back to the caller until the server replies or the
					// timeout passes; the busy flag stays set for that whole time.
					IRestResponse response = await client.ExecuteAsync(SearchHistorySerialNumberRequest);
					// Deserialization runs on a thread-pool task, so a large body is not parsed on
					// the caller's thread. If the body yields no object, the property access below
					// throws and the general catch returns null.
					GetSearchHistorySerialNumbersResult result = (GetSearchHistorySerialNumbersResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchHistorySerialNumbersResult)));


					// Cleared before the XML parse. A parse failure still lands in the general
					// catch, which clears the flag again.
					IsSearchHistorySerialNumberBusy = false;
					// The JSON wrapper carries XML text as its payload. ReadXml infers tables and
					// columns from that XML, so the shape of the DataSet follows whatever the
					// server sends rather than a fixed schema.
					StringReader reader = new StringReader(result.SearchHistorySerialNumberWMSResult.ToString());
					DataSet dsSerialNumbers = new DataSet();
					dsSerialNumbers.ReadXml(reader);
					return dsSerialNumbers;
				}
				catch (WebException webEx)
				{
					// Only these three statuses get a console line and an error record; any other
					// status falls through silently to the flag reset and the null return.
					if (webEx.Status == WebExceptionStatus.RequestCanceled)
					{
						Console.WriteLine("Connection canceled (timeout)");
						// NewError receives a short title, the full exception text (empty if null)
						// and the message.
						SetError.NewError("Connection canceled (timeout)", webEx?.ToString() ?? "", webEx.Message);
					}
					else if (webEx.Status == WebExceptionStatus.ConnectFailure)
					{
						Console.WriteLine("Can't connect to server");
						SetError.NewError("Can't connect to server", webEx?.ToString() ?? "", webEx.Message);
					}
					else if (webEx.Status == WebExceptionStatus.Timeout)
					{
						Console.WriteLine("Timeout");
						SetError.NewError("Timeout", webEx?.ToString() ?? "", webEx.Message);
					}
					IsSearchHistorySerialNumberBusy = false;
					return null;
				}
				catch (Exception ex)
				{
					// Any other failure ends here and is recorded under the method's name,
					// including a null body, a missing result property or unreadable XML.
					Console.WriteLine(ex?.ToString());
					IsSearchHistorySerialNumberBusy = false;
					SetError.NewError("SearchHistorySerialNumberWMS", ex?.ToString() ?? "", ex.Message);
					return null;
				}

			}
			else
			{
				// Busy case: nothing is sent, and the flag is left as the running call set it.
				return null;
			}
		}

		/// <summary>
		/// Posts a DataSet of quality attributes and returns the server's integer result. It
		/// returns 0 when busy or on any failure, so a server that itself returns 0 looks the same
		/// as a failure to the caller.
		/// </summary>
		public async Task<int> SaveQualityAttributes(DataSet dataSet)
		{
			if (!IsSaveQualityAttributesBusy)
			{
				IsSaveQualityAttributesBusy = true;
				try
				{
					// The DataSet is first serialized to a JSON string, with each table written as
					// an array of row objects under its table name. That string is then sent as
					// the value of a single "ds" property, so the body is JSON holding JSON text
					// that the server has to parse a second time.
					string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);
					SaveQualityAttributesRequest = new RestRequest("SaveQualityAttributes", Method.POST);
					SaveQualityAttributesRequest.Resource = "SaveQualityAttributes";
					SaveQualityAttributesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
					SaveQualityAttributesRequest.AddJsonBody(new { ds = data });
					SaveQualityAttributesRequest.Timeout = 100000;
					IRestResponse response = await client.ExecuteAsync(SaveQualityAttributesRequest);
					// Deserialization runs off the calling thread. A body that does not yield a
					// wrapper object makes the return line throw, which the general catch turns
					// into 0.
					SaveQualityAttributesRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<RestRequests.SaveQualityAttributesRequestResult>(response.Content));
					IsSaveQualityAttributesBusy = false;
					return result.SaveQualityAttributesResult;
				}
				catch (WebException webEx)
				{
					if (webEx.Status == WebExceptionStatus.RequestCanceled)
					{
						Console.WriteLine("Connection canceled (timeout)");
						SetError.NewError("Connection canceled (timeout)", webEx?.ToString() ?? "", webEx.Message);
					}
					else if (webEx.Status == WebExceptionStatus.ConnectFailure)
					{
						Console.WriteLine("Can't connect to Server");
						SetError.NewError("Can't connect to Server", webEx?.ToString() ?? "", webEx.Message);
					}
					else if (webEx.Status == WebExceptionStatus.Timeout)
					{
						Console.WriteLine("Timeout");
						SetError.NewError("Timeout", webEx?.ToString() ?? "", webEx.Message);

					}
					IsSaveQualityAttributesBusy = false;
					return 0;
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex?.ToString());
					// The title passed here differs from the method name, so error records for
					// this call are filed under "SaveQualityAttributesSync".
					SetError.NewError("SaveQualityAttributesSync", ex?.ToString() ?? "", ex.Message);
					IsSaveQualityAttributesBusy = false;
					return 0;
				}
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Builds the request the same way as SaveQualityAttributes but returns a string: the
		/// server's text on success, or "2#" followed by a reason on failure, e.g. "2#Busy" when a
		/// call is already running. Callers can split on '#' to read a status code and a message.
		/// </summary>
		public async Task<string> SaveQualityCheckTemplate(DataSet dataSet)
		{
			if (!IsSaveQualityCheckTemplateBusy)
			{
				IsSaveQualityCheckTemplateBusy = true;
				try
				{
					string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);
					int aa = data.Length;
					SaveQualityCheckTemplateRequest = new RestRequest("SaveQualityCheckTemplate", Method.POST);
					SaveQualityCheckTemplateRequest.Resource = "SaveQualityCheckTemplate";
					SaveQualityCheckTemplateRequest.AddHeader("Content-type", "application/json; charset=utf-8");
					SaveQualityCheckTemplateRequest.AddJsonBody(new { ds = data });
					SaveQualityCheckTemplateRequest.Timeout = 100000;
					IRestResponse response = await client.ExecuteAsync(SaveQualityCheckTemplateRequest);
					SaveQualityCheckTemplateRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<RestRequests.SaveQualityCheckTemplateRequestResult>(response.Content));
					IsSaveQualityCheckTemplateBusy = false;
					// Returns whatever text the server put in the wrapper, which need not carry
					// the "2#" prefix used for local failures.
					return result.SaveQualityCheckTemplateResult;
				}
				catch (WebException webEx)
				{
					if (webEx.Status == WebExceptionStatus.RequestCanceled)
					{
						Console.WriteLine("Connection canceled (timeout)");
						SetError.NewError("Connection canceled (timeout)", webEx?.ToString() ?? "", webEx.Message);
					}
					else if (webEx.Status == WebExceptionStatus.ConnectFailure)
					{
						Console.WriteLine("Can't connect to server");
						SetError.NewError("Can't connect to server", webEx?.ToString() ?? "", webEx.Message);
					}
					else if (webEx.Status == WebExceptionStatus.Timeout)
					{
						Console.WriteLine("Timeout");
						SetError.NewError("Timeout", webEx?.ToString() ?? "", webEx.Message);
					}
					IsSaveQualityCheckTemplateBusy = false;
					// The exception message follows the prefix, e.g. a timeout yields "2#" plus
					// the WebException text.
					return "2#"+ webEx.Message;
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex?.ToString());
					SetError.NewError("SaveQualityCheckTemplateSync", ex?.ToString() ?? "", ex.Message);
					IsSaveQualityCheckTemplateBusy = false;
					// Any other failure also yields "2#" plus the message, including a body that
					// does not deserialize.
					return "2#" + ex.Message;
				}
			}
			else
			{
				return "2#Busy";
			}
		}

		/// <summary>
		/// Posts a PPEHID and an IDs string as two top-level JSON properties and returns the
		/// server's integer result, or 0 when busy or failing. Unlike most methods here, failures
		/// are only written to the console and never passed to SetError.
		/// </summary>
		public async Task<int> SaveItemsPPE(string PPEHID, String IDs)
		{
			if (!SaveItemsPPEBusy)
			{
				SaveItemsPPEBusy = true;
				try
				{
					SaveItemsPPERequest = new RestRequest("SaveItemsPPE", Method.POST) { Resource = "SaveItemsPPE" };
					SaveItemsPPERequest.Timeout = 100000;
					SaveItemsPPERequest.AddHeader("Content-type", "application/json; charset=utf-8");
					SaveItemsPPERequest.AddJsonBody(new { PPEHID = PPEHID, IDs = IDs, });
					IRestResponse response = await client.ExecuteTaskAsync(SaveItemsPPERequest);
					// Parsing runs on a thread-pool task. A body that yields no object makes the
					// next line throw and ends in the general catch.
					GetSaveItemsPPEResult result = (await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetSaveItemsPPEResult>(response.Content)));
					SaveItemsPPEBusy = false;
					return result.SaveItemsPPEResult;
				}
				catch (WebException webEx)
				{
					// Messages are printed only for these three statuses; other statuses return 0
					// without any output.
					if (webEx.Status == WebExceptionStatus.RequestCanceled)
						Console.WriteLine("Connection canceled (timeout)");
					else if (webEx.Status == WebExceptionStatus.ConnectFailure)
						Console.WriteLine("Can't connect to server");
					else if (webEx.Status == WebExceptionStatus.Timeout)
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
		
		/// <summary>
		/// Posts a DataSet to the SaveQualityAttrDs endpoint, using the same double JSON encoding
		/// as SaveQualityAttributes. It returns the server's integer result, or 0 when busy or
		/// failing. Its flag and request field are separate from SaveQualityAttributes, so both can
		/// be in flight at once.
		/// </summary>
		public async Task<int> SaveQualityAttrDs(DataSet dataSet)
		{
			if (!IsSaveQualityAttrDsBusy)
			{
				IsSaveQualityAttrDsBusy = true;
				try
				{
					// As in the other DataSet saves, this string becomes the value of "ds", not
					// the body itself.
					string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);
					SaveQualityAttrDsRequest = new RestRequest("SaveQualityAttrDs", Method.POST);
					SaveQualityAttrDsRequest.Resource = "SaveQualityAttrDs";
					SaveQualityAttrDsRequest.AddHeader("Content-type", "application/json; charset=utf-8");
					SaveQualityAttrDsRequest.AddJsonBody(new { ds = data });
					SaveQualityAttrDsRequest.Timeout = 100000;
					IRestResponse response = await client.ExecuteAsync(SaveQualityAttrDsRequest);
					SaveQualityAttrDsRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<RestRequests.SaveQualityAttrDsRequestResult>(response.Content));
					IsSaveQualityAttrDsBusy = false;
					return result.SaveQualityAttrDsResult;
				}
				catch (WebException webEx)
				{
					if (webEx.Status == WebExceptionStatus.RequestCanceled)
					{
						Console.WriteLine("Connection canceled (timeout)");
						SetError.NewError("Connection canceled (timeout)", webEx?.ToString() ?? "", webEx.Message);
					}
					else if (webEx.Status == WebExceptionStatus.ConnectFailure)
					{
						Console.WriteLine("Can't connect to Server");
						SetError.NewError("Can't connect to Server", webEx?.ToString() ?? "", webEx.Message);
					}
					else if (webEx.Status == WebExceptionStatus.Timeout)
					{
						Console.WriteLine("Timeout");
						SetError.NewError("Timeout", webEx?.ToString() ?? "", webEx.Message);

					}
					IsSaveQualityAttrDsBusy = false;
					return 0;
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex?.ToString());
					SetError.NewError("SaveQualityAttrDsSync", ex?.ToString() ?? "", ex.Message);
					IsSaveQualityAttrDsBusy = false;
					return 0;
				}
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Posts a DataSet, wrapped as a JSON string under "ds", to SaveLot and returns the
		/// server's integer result. A 0 means busy, a failed call, or a server result of 0.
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
					SaveLotRequest.AddJsonBody(new { ds = data });
					SaveLotRequest.Timeout = 100000;
					IRestResponse response = await client.ExecuteAsync(SaveLotRequest);
					SaveLotRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<RestRequests.SaveLotRequestResult>(response.Content));
					IsSaveLotBusy = false;
					return result.SaveLotResult;
				}
				catch (WebException webEx)
				{
					if (webEx.Status == WebExceptionStatus.RequestCanceled)
					{
						Console.WriteLine("Connection canceled (timeout)");
						SetError.NewError("Connection canceled (timeout)", webEx?.ToString() ?? "", webEx.Message);
					}
					else if (webEx.Status == WebExceptionStatus.ConnectFailure)
					{
						Console.WriteLine("Can't connect to server");
						SetError.NewError("Can't connect to server", webEx?.ToString() ?? "", webEx.Message);
					}
					else if (webEx.Status == WebExceptionStatus.Timeout)
					{
						Console.WriteLine("Timeout");
						SetError.NewError("Timeout", webEx?.ToString() ?? "", webEx.Message);
					}
					IsSaveLotBusy = false;
					return 0;
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex?.ToString());
					SetError.NewError("SaveLot", ex?.ToString() ?? "", ex.Message);
					IsSaveLotBusy = false;
					return 0;
				}
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Posts a DataSet, wrapped as a JSON string under "ds", to SaveSN and returns the server's
		/// integer result. It has its own busy flag, and it returns 0 when busy or on failure.
		/// </summary>
		public async Task<int> SaveSN(DataSet dataSet)
		{
			if (!IsSaveSNBusy)
			{
				IsSaveSNBusy = true;
				try
				{
					string data = JsonConvert.SerializeObject(dataSet, Newtonsoft.Json.Formatting.Indented);
					SaveSNRequest = new RestRequest("SaveSN", Method.POST);
					SaveSNRequest.Resource = "SaveSN";
					SaveSNRequest.AddHeader("Content-type", "application/json; charset=utf-8");
					SaveSNRequest.AddJsonBody(new { ds = data });
					SaveSNRequest.Timeout = 100000;
					IRestResponse response = await client.ExecuteAsync(SaveSNRequest);
					SaveSNRequestResult result = await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<RestRequests.SaveSNRequestResult>(response.Content));
					IsSaveSNBusy = false;
					return result.SaveSNResult;
				}
				catch (WebException webEx)
				{
					if (webEx.Status == WebExceptionStatus.RequestCanceled)
					{
						Console.WriteLine("Connection canceled (timeout)");
						SetError.NewError("Connection canceled (timeout)", webEx?.ToString() ?? "", webEx.Message);
					}
					else if (webEx.Status == WebExceptionStatus.ConnectFailure)
					{
						Console.WriteLine("Can't connect to server");
						SetError.NewError("Can't connect to server", webEx?.ToString() ?? "", webEx.Message);
					}
					else if (webEx.Status == WebExceptionStatus.Timeout)
					{
						Console.WriteLine("Timeout");
						SetError.NewError("Timeout", webEx?.ToString() ?? "", webEx.Message);
					}
					IsSaveSNBusy = false;
					return 0;
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex?.ToString());
					SetError.NewError("SaveSN", ex?.ToString() ?? "", ex.Message);
					IsSaveSNBusy = false;
					return 0;
				}
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Posts one invoice and returns the server's integer result, or 0 when busy or failing.
		/// Like SaveItemsPPE, it writes failures only to the console.
		/// </summary>
		public async Task<int> SaveSerialNumbers(WMSInvoice wmsinvoice)
		{
			if (!IsSaveSerialNumbersBusy)
			{
				IsSaveSerialNumbersBusy = true;
				try
				{
					SaveSerialNumbersRequest = new RestRequest("SaveSerialNumbers", Method.POST) { Resource = "SaveSerialNumbers" };
					SaveSerialNumbersRequest.Timeout = 100000;
					SaveSerialNumbersRequest.AddHeader("Content-type", "application/json; charset=utf-8");
					// The invoice is copied field by field into an anonymous object sent under
					// "_invoice", so the JSON holds exactly these names. A property added to
					// WMSInvoice is not sent until it is listed here too. Lines is serialized with
					// everything else in the object.
					SaveSerialNumbersRequest.AddJsonBody(new { _invoice = new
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
                        TrackingNumber = wmsinvoice.TrackingNumber
                    }
                    });
					IRestResponse response = await client.ExecuteTaskAsync(SaveSerialNumbersRequest);
					// A body that yields no wrapper makes the return line throw, and the general
					// catch returns 0.
					GetSaveSerialNumbersResult result = (await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetSaveSerialNumbersResult>(response.Content)));
					IsSaveSerialNumbersBusy = false;
					return result.SaveSerialNumbersResult;
				}
				catch (WebException webEx)
				{
					if (webEx.Status == WebExceptionStatus.RequestCanceled)
						Console.WriteLine("Connection canceled (timeout)");
					else if (webEx.Status == WebExceptionStatus.ConnectFailure)
						Console.WriteLine("Can't connect to server");
					else if (webEx.Status == WebExceptionStatus.Timeout)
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

		/// <summary>
		/// Posts a warehouse id, five from/to/length triples and a separator string, all unchanged,
		/// and returns the server's string result. "0" stands for busy and for every failure, so a
		/// server reply of "0" cannot be told apart from them.
		/// </summary>
		public async Task<string> CreateShelves(string WarID, string FirstValueFrom, string FirstValueTo, int FirstLength, string SecondValueFrom, string SecondValueTo, int SecondLength, string ThirdValueFrom, string ThirdValueTo, int ThirdLength, string FourthValueFrom, string FourthValueTo, int FourthLength, string FifthValueFrom, string FifthValueTo, int FifthLength, string Seperator)
		{
			if (!IsCreateShelvesBusy)
			{
				IsCreateShelvesBusy = true;
				try
				{
					CreateShelvesRequest = new RestRequest("CreateShelves", Method.POST) { Resource = "CreateShelves" };
					CreateShelvesRequest.Timeout = 100000;
					CreateShelvesRequest.AddHeader("Content-type", "application/json; charset=utf-8");
					// Each JSON property name is set explicitly in this initializer, including the
					// spelling "Seperator". Renaming a method parameter does not change the body,
					// but renaming a property here does.
					CreateShelvesRequest.AddJsonBody(new { WarID = WarID, FirstValueFrom = FirstValueFrom, FirstValueTo = FirstValueTo, FirstLength = FirstLength, SecondValueFrom = SecondValueFrom, SecondValueTo = SecondValueTo, SecondLength = SecondLength, ThirdValueFrom = ThirdValueFrom, ThirdValueTo = ThirdValueTo, ThirdLength = ThirdLength, FourthValueFrom = FourthValueFrom, FourthValueTo = FourthValueTo, FourthLength = FourthLength, FifthValueFrom = FifthValueFrom, FifthValueTo = FifthValueTo, FifthLength = FifthLength, Seperator = Seperator });
					IRestResponse response = await client.ExecuteTaskAsync(CreateShelvesRequest);
					GetCreateShelvesResult result = (await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetCreateShelvesResult>(response.Content)));
					IsCreateShelvesBusy = false;
					// Returns the server's string as is; only local failures and the busy case
					// produce "0".
					return result.CreateShelvesResult;
				}
				catch (WebException webEx)
				{
					if (webEx.Status == WebExceptionStatus.RequestCanceled)
						Console.WriteLine("Connection canceled (timeout)");
					else if (webEx.Status == WebExceptionStatus.ConnectFailure)
						Console.WriteLine("Can't connect to server");
					else if (webEx.Status == WebExceptionStatus.Timeout)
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

		/// <summary>
		/// Posts a pallet code, notes, a WStoID and a user name to the PostMobInsertPalletFromPC
		/// endpoint and returns the server's string. Failures return "0#" plus the exception
		/// message and a busy call returns "0#Busy", so a caller can check the part before '#'.
		/// </summary>
		public async Task<string> PostCreatePallet(string Code, string Notes, string WStoID, string UserName)
		{
			if (!IsPostCreatePalletBusy)
			{
				IsPostCreatePalletBusy = true;
				try
				{
					PostCreatePalletRequest = new RestRequest("PostMobInsertPalletFromPC", Method.POST) { Resource = "PostMobInsertPalletFromPC" };
					PostCreatePalletRequest.Timeout = 100000;
					PostCreatePalletRequest.AddHeader("Content-type", "application/json; charset=utf-8");
					PostCreatePalletRequest.AddJsonBody(new { Code = Code, Notes = Notes, WStoID = WStoID, UserName = UserName });
					IRestResponse response = await client.ExecuteTaskAsync(PostCreatePalletRequest);
					GetPostCreatePalletResult result = (await Task.Factory.StartNew(() => JsonConvert.DeserializeObject<GetPostCreatePalletResult>(response.Content)));
					IsPostCreatePalletBusy = false;
					// The wrapper's property is named InsertPalletFromPCResult, matching the
					// endpoint rather than this method's name.
					return result.InsertPalletFromPCResult;
				}
				catch (WebException webEx)
				{
					if (webEx.Status == WebExceptionStatus.RequestCanceled)
						Console.WriteLine("Connection canceled (timeout)");
					else if (webEx.Status == WebExceptionStatus.ConnectFailure)
						Console.WriteLine("Can't connect to server");
					else if (webEx.Status == WebExceptionStatus.Timeout)
						Console.WriteLine("Timeout");

					IsPostCreatePalletBusy = false;
					return "0#"+ webEx.Message;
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

		/// <summary>
		/// Searches by CODE, BRWID and USERNAME and returns the server's XML reply as a DataSet, or
		/// null when busy or failing. It follows the same steps as SearchHistorySerialNumberWMS.
		/// </summary>
		public async Task<DataSet> SearchPallets(string CODE, string BRWID, string USERNAME)
		{
			if (!IsSearchPalletBusy)
			{
				IsSearchPalletBusy = true;
				try
				{
					// Placeholders in Resource are filled by the matching AddUrlSegment calls
					// below; the names must match exactly.
					SearchPalletRequest = new RestRequest("SearchPallets", Method.GET) { Resource = "SearchPallets?CODE={CODE}&BRWID={BRWID}&USERNAME={USERNAME}" };
					SearchPalletRequest.AddUrlSegment("CODE", CODE);
					SearchPalletRequest.AddUrlSegment("BRWID", BRWID);
					SearchPalletRequest.AddUrlSegment("USERNAME", USERNAME);
					SearchPalletRequest.Timeout = 100000;
					IRestResponse response = await client.ExecuteAsync(SearchPalletRequest);
					GetSearchPalletResult result = (GetSearchPalletResult)await Task.Factory.StartNew(() => JsonConvert.DeserializeObject(response.Content, typeof(GetSearchPalletResult)));
					
					IsSearchPalletBusy = false;
					// The payload is XML text, and ReadXml infers the tables from it. XML that
					// cannot be parsed throws into the general catch, which returns null.
					StringReader reader = new StringReader(result.SearchPalletsResult.ToString());
					DataSet dsItems = new DataSet();
					dsItems.ReadXml(reader);
					return dsItems;
				}
				catch (WebException webEx)
				{
					if (webEx.Status == WebExceptionStatus.RequestCanceled)
					{
						Console.WriteLine("Connection canceled (timeout)");
						SetError.NewError("Connection canceled (timeout)", webEx?.ToString() ?? "", webEx.Message);

					}
					else if (webEx.Status == WebExceptionStatus.ConnectFailure)
					{
						Console.WriteLine("Can't connect to server");
						SetError.NewError("Can't connect to server", webEx?.ToString() ?? "", webEx.Message);

					}

					else if (webEx.Status == WebExceptionStatus.Timeout)
					{
						Console.WriteLine("Timeout");
						SetError.NewError("Timeout", webEx?.ToString() ?? "", webEx.Message);

					}
						
					// Every WebException path clears the flag here, whatever its status was.
					IsSearchPalletBusy = false;
					return null;
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex?.ToString());
					IsSearchPalletBusy = false;
					SetError.NewError("SearchPallet", ex?.ToString() ?? "", ex.Message);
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
