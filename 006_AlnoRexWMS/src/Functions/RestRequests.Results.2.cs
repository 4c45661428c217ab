/*
 * Response wrappers for the REST client, nested as private classes in the partial RestRequests
 * class. Each class has exactly one property, typed string, int or object, whose name is the JSON
 * key that holds the service's result. When Newtonsoft.Json deserializes into these classes, it
 * binds keys to properties by name, so the property name, not the class name, decides what is
 * read. A missing or renamed key leaves the property at its default value. Properties typed object
 * receive whatever JSON the key holds, as a Newtonsoft token such as JObject or JArray, rather
 * than a typed entity.
 */
using AlnoRexWMS.Entities;
using Newtonsoft.Json;
using RestSharp;
using System.Data.SqlClient;

namespace AlnoRexWMS.Functions
{
    public partial class RestRequests
    {
        private class GetSkipPackageInvoiceResult
        {
            /// <summary>
            /// If the key is absent, this stays null, so null cannot be told apart from a reply
            /// that has no result.
            /// </summary>
            public string SkipPackageInvoiceResult { get; set; }
        }

        private class GetInNotInProgressPackageInvoiceResult
        {
            public int InNotInProgressPackageInvoiceResult { get; set; }
        }

        private class GetPostCreateLotResult
        {
            /// <summary>
            /// The key InsertLotFromPCResult differs from the class name and must stay spelled
            /// exactly as the service sends it.
            /// </summary>
            public string InsertLotFromPCResult { get; set; }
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
            public string DefaultShelfItemResult { get; set; }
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
            /// <summary>
            /// For int results a missing key leaves 0, which looks the same as a returned zero.
            /// </summary>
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
            /// <summary>
            /// This and AddAreaToWarehouseResult are separate keys for the two directions of
            /// linking, and both come back as strings.
            /// </summary>
            public string AddWarehouseToAreaResult { get; set; }
        }

        private class WarDetailsResult
        {
            public object GetWarDetailsResult { get; set; }
        }

        private class GetPostAddAreaToWarehouseResult
        {
            public string AddAreaToWarehouseResult { get; set; }
        }

        private class GetUpdateItemAlterCodesResult
        {
            public string UpdateItemAlterCodesResult { get; set; }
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

        private class SaveReplacementPlanRequestResult
        {
            /// <summary>
            /// This save result is a string, while most save results here are int, so callers must
            /// treat it as text and not as a count.
            /// </summary>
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
            /// <summary>
            /// The key is UpdateItemCodeAndDescrResult, longer than the class name suggests;
            /// matching uses this exact name.
            /// </summary>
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
            /// <summary>
            /// The key carries the FromPC suffix, like InsertLotFromPCResult and
            /// InsertPalletFromPCResult, and is matched exactly as written.
            /// </summary>
            public string InsertSerialNumberFromPCResult { get; set; }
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
            /// <summary>
            /// This is a string, unlike the int-typed quality attribute saves around it.
            /// </summary>
            public string SaveQualityCheckTemplateResult { get; set; }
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

        private class GetSaveSerialNumbersResult
        {
            public int SaveSerialNumbersResult { get; set; }
        }

        private class GetCreateShelvesResult
        {
            public string CreateShelvesResult { get; set; }
        }

        private class GetPostCreatePalletResult
        {
            public string InsertPalletFromPCResult { get; set; }
        }
    }
}
