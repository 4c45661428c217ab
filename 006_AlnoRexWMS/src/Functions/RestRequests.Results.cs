/*
 * Fetches the picked recursive rows for one WDOD identifier from the REST service and returns them
 * as a DataSet. It also declares the private wrapper types that receive service replies. The fetch
 * builds a GET request, awaits the class's client, deserializes the JSON body into the matching
 * wrapper, and then reads the wrapped value as XML. The busy flag is raised for the whole call and
 * lowered on every exit path. Failures are reported through SetError and end in a null return.
 * Each wrapper has exactly one property, and Json.NET binds it only when its name matches the key
 * in the JSON reply.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using DevExpress.Data.Filtering;
using System.Windows;
using AlnoRexWMS.Entities;
using System.IO;
using System.Data;
using Newtonsoft.Json.Linq;
using System.Data.SqlClient;

namespace AlnoRexWMS.Functions
{
    public partial class RestRequests
    {
        /// <summary>
        /// Never throws to the caller: on any failure it logs, reports and returns null, so callers
        /// must check for null before using the DataSet.
        /// </summary>
        public async Task<DataSet> GetPickedRecursiveWDOD(String WDODID)
        {
            // Raised before any network work so observers of the flag see the call as in progress;
            // the success path and both catch blocks each clear it again.
            IsGetPickedRecursiveWDODBusy = true;

            try
            {
                // The resource given here is overwritten on the next line by a template holding
                // the {WDODID} placeholder, which AddUrlSegment then fills; for example WDODID
                // "42" gives GetPickedRecursiveWDOD?WDODID=42.
                GetPickedRecursiveWDODRequest = new RestRequest("GetPickedRecursiveWDOD", Method.GET);
                GetPickedRecursiveWDODRequest.Resource = "GetPickedRecursiveWDOD?WDODID={WDODID}";
                GetPickedRecursiveWDODRequest.AddUrlSegment("WDODID", WDODID);
                // RestSharp takes this timeout in milliseconds, so 100000 allows about 100 seconds
                // before the request is abandoned.
                GetPickedRecursiveWDODRequest.Timeout = 100000;


                // The request lives in an instance field rather than a local, so it is state
                // shared with the rest of the class and is replaced on every call.
                IRestResponse response = await client.ExecuteAsync(GetPickedRecursiveWDODRequest);

                // Task.Factory.StartNew moves the JSON parsing onto a thread-pool thread. If the
                // body is empty or is not JSON, either this call throws or the result comes back
                // null and the dereference below throws. Both cases end in the general catch and a
                // null return.
                GetGetPickedRecursiveWDODResult result = await Task.Factory.StartNew(() => (GetGetPickedRecursiveWDODResult)JsonConvert.DeserializeObject(response.Content, typeof(GetGetPickedRecursiveWDODResult)));

                // Cleared before the XML is parsed. If ReadXml throws, the general catch clears
                // the flag a second time, which does no harm.
                IsGetPickedRecursiveWDODBusy = false;

                // The wrapped value is typed object, so a JSON string arrives as a .NET string and
                // ToString yields the XML text itself. If the key is missing, the value is null
                // and ToString throws. If it is a JSON object, ToString yields JSON, and ReadXml
                // then fails.
                StringReader reader = new StringReader(result.GetPickedRecursiveWDODResult.ToString());

                DataSet reqGetPickedRecursiveWDOD = new DataSet();

                // Without an inline schema in the XML, ReadXml infers the tables and columns from
                // the elements, and inferred columns are typed as string.
                reqGetPickedRecursiveWDOD.ReadXml(reader);

                return reqGetPickedRecursiveWDOD;
            }
            catch (WebException we)
            {
                // Only these three statuses are printed and reported. Any other WebException
                // status skips straight to clearing the flag and returning null, with nothing
                // logged.
                if (we.Status == WebExceptionStatus.RequestCanceled)
                {
                    Console.WriteLine("Connection canceled (timeout)");

                    // SetError.NewError is async void, so the report is not awaited. This method
                    // goes on and returns null while the report may still be in flight.
                    SetError.NewError("Connection canceled (timeout)", we?.ToString(), we.Message);
                }
                else if (we.Status == WebExceptionStatus.ConnectFailure)
                {
                    Console.WriteLine("Can't connect to server");

                    SetError.NewError("Can't connect to server", we?.ToString(), we.Message);
                }
                else if (we.Status == WebExceptionStatus.Timeout)
                {
                    Console.WriteLine("Timeout");

                    SetError.NewError("Timeout", we?.ToString(), we.Message);
                }

                IsGetPickedRecursiveWDODBusy = false;
                return null;
            }
            catch (Exception ex)
            {
                // Catches everything else, including a null or malformed reply, a missing wrapper
                // key and XML parsing errors, and reports it under the method's own name as its
                // type.
                Console.WriteLine($"{ex?.ToString()}");

                SetError.NewError("GetPickedRecursiveWDOD", ex?.ToString(), ex.Message);

                IsGetPickedRecursiveWDODBusy = false;
                return null;
            }
        }

        /// <summary>
        /// The reply is deserialized straight into the User entity, so the JSON under
        /// MobileLoginResult must use User's property names. Under Json.NET's default settings,
        /// unmatched keys are ignored.
        /// </summary>
        private class LoginResult
        {
            public User MobileLoginResult { get; set; }
        }

        /// <summary>
        /// Properties typed object take whatever token the key holds: a JSON string becomes a .NET
        /// string, and an object or array becomes a JToken. The caller must interpret the value, as
        /// GetPickedRecursiveWDOD does by treating it as XML text.
        /// </summary>
        private class BrowserResult
        {
            public object GetBrowserResult { get; set; }
        }

        private class DetailsBrowserResult
        {
            public object GetDetailsBrowserResult { get; set; }
        }

        private class GetFillMobileComboboxResult
        {
            public object FillMobileComboboxResult { get; set; }
        }

        private class GetFillBackOfficeComboboxResult
        {
            public object FillBackOfficeComboboxResult { get; set; }
        }

        /// <summary>
        /// Replies typed int bind numeric JSON and numeric strings such as "1". A null or
        /// non-numeric value makes the whole deserialization throw rather than default to zero.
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

        private class SaveAreaRequestResult
        {
            public int SaveAreaResult { get; set; }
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

        private class GetSearchItemsResult
        {
            public object SearchItemsAlnoRexResult { get; set; }
        }

        private class GetSearchCustomersResult
        {
            public object SearchCustomersResult { get; set; }
        }

        private class GetSearchSuppliersResult
        {
            public object SearchSuppliersResult { get; set; }
        }

        private class ItemDetailsResult
        {
            public object GetItemDetailsResult { get; set; }
        }

        /// <summary>
        /// Replies typed String keep the value as text. A JSON number here is stored in its string
        /// form, and a JSON null leaves the property null.
        /// </summary>
        private class GetPostAddBarcodeResult
        {
            public String InsertBarcodeResult { get; set; }
        }

        private class SaveShelvesRequestResult
        {
            public int SaveShelvesResult { get; set; }
        }

        private class GetSearchInvoicesResult
        {
            public object SearchInvoicesResult { get; set; }
        }

        private class GetSearchShelvesResult
        {
            public object SearchShelvesResult { get; set; }
        }

        private class WMSInvoiceLinesResult
        {
            public object GetWMSInvoiceLinesResult { get; set; }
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
        /// The property's casing differs from the class name. Json.NET matches property names
        /// case-insensitively by default, so a key spelled with any casing of these letters still
        /// binds.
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
            public String CheckWMSInvoiceResult { get; set; }
        }

        private class SaveWDotRulesRequestResult
        {
            public int SaveWDotRulesResult { get; set; }
        }

        private class GetServiceXmlRequestResult
        {
            public object GetServiceXmlResult { get; set; }
        }

        private class GetUpdateQueryResult
        {
            public int UpdateQueryResult { get; set; }
        }

        /// <summary>
        /// String arrays bind to a JSON array of strings. A null or missing key leaves the property
        /// null rather than an empty array, so callers must handle both.
        /// </summary>
        private class GetServiceFilesRequestResult
        {
            public String[] GetServiceFilesResult { get; set; }
        }

        private class GetServiceFoldersRequestResult
        {
            public String[] GetServiceFoldersResult { get; set; }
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
            public String InsertItemResult { get; set; }
        }

        private class GetPostCreateShelfResult
        {
            public String CreateNewShelfResult { get; set; }
        }

        private class GetPostCreateAreaResult
        {
            public String CreateNewAreaResult { get; set; }
        }

        private class GetCheckDeletePostWMSInvoiceResult
        {
            public String CheckForDeleteWMSInvoiceResult { get; set; }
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
            public String InsertSetItemResult { get; set; }
        }

        private class SaveInventoryCommandRequestResult
        {
            public int SaveInventoryCommandResult { get; set; }
        }

        private class ActionInventoryCommandRequestResult
        {
            public String ActionInventoryCommandResult { get; set; }
        }

        /// <summary>
        /// Like the other object-typed wrappers, this one holds an untyped token. Its shape is
        /// decided by the service reply, not by this type.
        /// </summary>
        private class GetSetKitArragmentRequestResult
        {
            public object GetSetKitArragmentResult { get; set; }
        }

        private class GetSearchHistoryItemsResult
        {
            public object SearchHistoryItemResult { get; set; }
        }

        private class GetPostRemoveShelfItemResult
        {
            public String RemoveShelfItemResult { get; set; }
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
            public String ActionNotificationResult { get; set; }
        }

        private class GetCheckCancelPostWMSInvoiceResult
        {
            public String CheckForCancelWMSInvoiceResult { get; set; }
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
            public object SearchPackagingResult { get; set; }
        }

        private class GetSearchLotResult
        {
            public object SearchLotResult { get; set; }
        }

        /// <summary>
        /// The property name, not the class name, is what must match the reply's JSON key. The
        /// wrapper class can be renamed freely as long as its property keeps the key's name.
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
            public object GetWMSPackageLinesResult { get; set; }
        }

        private class SavePackagingRequestResult
        {
            public string SavePackagingResult { get; set; }
        }

        private class GetCheckDeletePostPackageInvoiceResult
        {
            public String CheckForDeletePackageInvoiceResult { get; set; }
        }

        private class GetDeletePackageInvoiceResult
        {
            public int DeletePackageInvoiceResult { get; set; }
        }

        private class GetSkipPackageInvoiceResult
        {
            public String SkipPackageInvoiceResult { get; set; }
        }

        private class GetInNotInProgressPackageInvoiceResult
        {
            public int InNotInProgressPackageInvoiceResult { get; set; }
        }

        private class GetPostCreateLotResult
        {
            public String InsertLotFromPCResult { get; set; }
        }

        private class LotDetailsResult
        {
            public object GetLotDetailsResult { get; set; }
        }

        private class GetSearchHistoryLotsResult
        {
            public object SearchHistoryLotWMSResult { get; set; }
        }

        private class GetPostDefaultShelfItemResult
        {
            public String DefaultShelfItemResult { get; set; }
        }

        private class GetLicenceRequestResult
        {
            public string GetLicenceResult { get; set; }
        }

        private class GetMacAddressRequestResult
        {
            public string GetMacAddressResult { get; set; }
        }

        private class GetPostRemoveBarcodeResult
        {
            public int RemoveBarcodeResult { get; set; }
        }

        private class GetSearchAreasResult
        {
            public object SearchAreasResult { get; set; }
        }

        private class AreaDetailsResult
        {
            public object GetAreaDetailsResult { get; set; }
        }

        private class GetPostAddWarehouseToAreaResult
        {
            public String AddWarehouseToAreaResult { get; set; }
        }

        private class WarDetailsResult
        {
            public object GetWarDetailsResult { get; set; }
        }

        private class GetPostAddAreaToWarehouseResult
        {
            public String AddAreaToWarehouseResult { get; set; }
        }

        private class GetUpdateItemAlterCodesResult
        {
            public String UpdateItemAlterCodesResult { get; set; }
        }

        private class LinkItemsToAreasRequestResult
        {
            public int LinkItemsToAreasResult { get; set; }
        }

        private class GetReplacementResultsRequestResult
        {
            public object GetReplacementResultsResult { get; set; }
        }

        private class SaveReplacementMethodsRequestResult
        {
            public int SaveReplacementMethodsResult { get; set; }
        }

        private class GetSearchReplacementItemsResult
        {
            public object SearchReplacementItemsResult { get; set; }
        }

        /// <summary>
        /// This save reply is typed string while most save replies are typed int. Changing it to
        /// int would make any non-numeric text in the reply fail to deserialize.
        /// </summary>
        private class SaveReplacementPlanRequestResult
        {
            public string SaveReplacementPlanResult { get; set; }
        }

        private class GetDeleteReplacementPlanResult
        {
            public int DeleteReplacementPlanResult { get; set; }
        }

        private class SaveReplacementCustomVarRequestResult
        {
            public int SaveReplacementCustomVarResult { get; set; }
        }

        private class GetPostUpdateItemCodeResult
        {
            public int UpdateItemCodeAndDescrResult { get; set; }
        }

        private class GetInsertInventoryToERPResult
        {
            public int InsertInventoryToERPResult { get; set; }
        }

        private class GetClearMbSyncErrorTypesResult
        {
            public int ClearMbSyncErrorTypesResult { get; set; }
        }

        private class SaveBO2WMSExtraRequestResult
        {
            public int SaveBO2WMSExtraResult { get; set; }
        }

        private class SaveDevicesRequestResult
        {
            public int SaveDevicesResult { get; set; }
        }

        private class SaveBarcodePatternsRequestResult
        {
            public int SaveBarcodePatternsResult { get; set; }
        }

        private class GetSearchSerialNumbersResult
        {
            public object SearchSerialNumbersResult { get; set; }
        }

        private class SerialNumberDetailsResult
        {
            public object GetSerialNumberDetailsResult { get; set; }
        }

        private class GetPostCreateSerialNumberResult
        {
            public String InsertSerialNumberFromPCResult { get; set; }
        }

        private class GetSearchHistorySerialNumbersResult
        {
            public object SearchHistorySerialNumberWMSResult { get; set; }
        }

        private class SaveQualityAttributesRequestResult
        {
            public int SaveQualityAttributesResult { get; set; }
        }

        private class SaveQualityCheckTemplateRequestResult
        {
            public String SaveQualityCheckTemplateResult { get; set; }
        }

        private class GetSaveItemsPPEResult
        {
            public int SaveItemsPPEResult { get; set; }
        }

        private class SaveQualityAttrDsRequestResult
        {
            public int SaveQualityAttrDsResult { get; set; }
        }

        private class SaveLotRequestResult
        {
            public int SaveLotResult { get; set; }
        }

        private class SaveSNRequestResult
        {
            public int SaveSNResult { get; set; }
        }

        private class GetSaveSerialNumbersResult
        {
            public int SaveSerialNumbersResult { get; set; }
        }

        private class GetCreateShelvesResult
        {
            public String CreateShelvesResult { get; set; }
        }

        private class GetPostCreatePalletResult
        {
            public String InsertPalletFromPCResult { get; set; }
        }

        private class GetSearchPalletResult
        {
            public object SearchPalletsResult { get; set; }
        }

        private class SavePalletsRequestResult
        {
            public int SavePalletsResult { get; set; }
        }

        private class SavePalletLookUpRequestResult
        {
            public int SavePalletLookUpResult { get; set; }
        }

        private class GetSearchHistoryPalletsResult
        {
            public object SearchHistoryPalletResult { get; set; }
        }

        private class RenderReportRequestResult
        {
            public string RenderReportResult { get; set; }
        }

        private class GetPostCreatePalletsResult
        {
            public String InsertPalletsFromPCResult { get; set; }
        }

        private class SavePrintParametersRequestResult
        {
            public int SavePrintParametersResult { get; set; }
        }

        private class GetAssignInvoicesToUserResult
        {
            public int AssignInvoicesToUserResult { get; set; }
        }

        private class GetCheckInactivePalletResult
        {
            public String CheckForInactivePalletResult { get; set; }
        }

        private class GetInactivePalletResult
        {
            public int InactivePalletResult { get; set; }
        }

        /// <summary>
        /// The four recursive wrappers come in WDOC and WDOD pairs, split into plain and picked
        /// variants, and each holds a raw token.
        /// </summary>
        private class GetGetRecursiveWDOCResult
        {
            public object GetRecursiveWDOCResult { get; set; }
        }

        private class GetGetRecursiveWDODResult
        {
            public object GetRecursiveWDODResult { get; set; }
        }

        private class GetGetPickedRecursiveWDOCResult
        {
            public object GetPickedRecursiveWDOCResult { get; set; }
        }

        /// <summary>
        /// Target type of GetPickedRecursiveWDOD's deserialization. If the property name differs
        /// from the reply's key, the property stays null and the XML step throws, so that method
        /// returns null.
        /// </summary>
        private class GetGetPickedRecursiveWDODResult
        {
            public object GetPickedRecursiveWDODResult { get; set; }
        }
    }
}
