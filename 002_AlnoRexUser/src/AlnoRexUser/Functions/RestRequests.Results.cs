/*
 * Declares the private result envelopes that RestRequests reads back from its HTTP calls. Apart
 * from the empty ItemInvoicesResult, each nested class holds a single property named for the
 * response key that carries the payload. The property type decides how the payload is taken: int
 * for numeric outcomes, string for text or identifiers, string[] for a list of names, and object
 * where the payload is left as an untyped JSON structure for the calling method to convert.
 * Because the classes are nested and private, only code inside RestRequests can name them.
 */
using DevExpress.Xpf.Bars;
using AlnoRexUser.Connections;
using AlnoRexUser.Entities;
using AlnoRexUser.Functions;
using AlnoRexWMS.Settings;
using Newtonsoft.Json.Linq;
using System.Data.SqlClient;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Windows;


namespace AlnoRexUser.Functions
{
    public partial class RestRequests
    {

        #region GetSearchComInvoices
        private partial class ItemInvoicesResult
        {
        }
        #endregion

        #region GetFinInvoices
        /// <summary>
        /// An object payload stays untyped. When filled by Json.NET it holds a JObject, JArray or
        /// JValue, which the caller must still convert before use. It is null when the key is
        /// absent.
        /// </summary>
        private class FinInvoicesResult
        {
            public object GetFinInvoicesResult { get; set; }
        }
        #endregion

        #region GetInvoiceLines
        /// <summary>
        /// Same untyped shape as FinInvoicesResult. The lines come back as one JSON value and are
        /// not split into Item objects here.
        /// </summary>
        private class InvoiceLinesResult
        {
            public object GetInvoiceLinesResult { get; set; }
        }
        #endregion

        #region GetSearchCustomers
        /// <summary>
        /// The class name has a Get prefix that the property lacks. The name that has to match the
        /// response key is the property name, SearchCustomersResult.
        /// </summary>
        private class GetSearchCustomersResult
        {
            public object SearchCustomersResult { get; set; }
        }

        #endregion

        #region GetSearchSuppliers 
        /// <summary>
        /// Same shape as the customer search envelope, keyed by SearchSuppliersResult.
        /// </summary>
        private class GetSearchSuppliersResult
        {
            public object SearchSuppliersResult { get; set; }
        }
        #endregion

        #region GetSearchLot
        /// <summary>
        /// Lot search payload, also left untyped under SearchLotResult.
        /// </summary>
        private class GetSearchLotResult
        {
            public object SearchLotResult { get; set; }
        }
        #endregion

        #region GetCustomerSites
        /// <summary>
        /// Customer and supplier sites use separate envelopes because each result is read under its
        /// own key.
        /// </summary>
        private class CustomerSitesResult
        {
            public object GetCustomerSitesResult { get; set; }
        }
        #endregion

        #region GetSupplierSites
        /// <summary>
        /// Supplier counterpart of CustomerSitesResult, keyed by GetSupplierSitesResult.
        /// </summary>
        private class SupplierSitesResult
        {
            public object GetSupplierSitesResult { get; set; }
        }
        #endregion

        #region GetComInvoiceTypes
        /// <summary>
        /// Commercial and item invoice types each come back under their own key, so they need two
        /// distinct envelopes.
        /// </summary>
        private class ComInvoiceTypesResult
        {
            public object GetComInvoiceTypesResult { get; set; }
        }
        #endregion

        #region GetItemInvoiceTypes
        private class ItemInvoiceTypesResult
        {
            public object GetItemInvoiceTypesResult { get; set; }
        }
        #endregion

        #region GetWarehouse
        /// <summary>
        /// Warehouse list payload, kept as an untyped JSON value.
        /// </summary>
        private class WarehouseResult
        {
            public object GetWarehouseResult { get; set; }
        }
        #endregion

        #region GetShippingMethod
        private class ShippingMethodResult
        {
            public object GetShippingMethodResult { get; set; }
        }
        #endregion

        #region GetSalesmen
        private class SalesmenResult
        {
            public object GetSalesmenResult { get; set; }
        }
        #endregion

        #region GetPaymentMethods 
        private class PaymentMethodsResult
        {
            public object GetPaymentMethodsResult { get; set; }
        }
        #endregion

        #region GetSearchItems
        /// <summary>
        /// The property is SearchItemsAlnoRexResult, which matches neither the class nor the region
        /// name. The response key has to match the property, not the class.
        /// </summary>
        private class GetSearchItemsResult
        {
            public object SearchItemsAlnoRexResult { get; set; }
        }
        #endregion

        #region PostComInvoice
        /// <summary>
        /// int result. If the key is absent, the value stays 0. With Json.NET, a numeric string
        /// such as "5" still converts, but a non-numeric value or null raises a conversion error
        /// rather than giving a default.
        /// </summary>
        private class GetPostComInvoiceResult
        {
            public int InsertComInvoiceResult { get; set; }
        }
        #endregion

        #region PostItemInvoice
        /// <summary>
        /// Same int contract as GetPostComInvoiceResult, under InsertItemInvoiceResult.
        /// </summary>
        private class GetPostItemInvoiceResult
        {
            public int InsertItemInvoiceResult { get; set; }
        }
        #endregion

        #region GetItemDetails
        private class ItemDetailsResult
        {
            public object GetItemDetailsResult { get; set; }
        }
        #endregion

        #region PostAddBarcode
        /// <summary>
        /// InsertBarcodeResult is a string, while the matching remove call returns an int. A
        /// missing key therefore yields null here, not 0.
        /// </summary>
        private class GetPostAddBarcodeResult
        {
            public string InsertBarcodeResult { get; set; }
        }


        #endregion

        #region PostRemoveBarcode
        /// <summary>
        /// int result, read as 0 when the key is missing.
        /// </summary>
        private class GetPostRemoveBarcodeResult
        {
            public int RemoveBarcodeResult { get; set; }


        }
        #endregion

        #region PostUpdateItemAlterCodes
        /// <summary>
        /// Text result. A missing key leaves it null.
        /// </summary>
        private class GetUpdateItemAlterCodesResult
        {
            public string UpdateItemAlterCodesResult { get; set; }


        }
        #endregion

        #region GetCustomerDetails
        /// <summary>
        /// The key is GetMobCustomerDetailsResult, which differs from the class name. The details
        /// payload is left untyped.
        /// </summary>
        private class CustomerDetailsResult
        {
            public object GetMobCustomerDetailsResult { get; set; }
        }
        #endregion

        #region PostCreateCustomer
        /// <summary>
        /// Customer creation returns a structured payload (object), not a numeric code like the
        /// other inserts.
        /// </summary>
        private class PostCreateCustomerResult
        {
            public object CreateCustomerResult { get; set; }
        }
        #endregion


        #region PostGetCustomerByAADE
        /// <summary>
        /// The AADE lookup payload is kept untyped under GetCustomerByAADEResult.
        /// </summary>
        private class PostGetCustomerByAADEResult
        {
            public object GetCustomerByAADEResult { get; set; }
        }
        #endregion

        #region GetFillMobileCombobox
        /// <summary>
        /// The mobile and back-office combobox fills are read under separate keys,
        /// FillMobileComboboxResult and FillBackOfficeComboboxResult.
        /// </summary>
        private class GetFillMobileComboboxResult
        {
            public object FillMobileComboboxResult { get; set; }
        }
        #endregion

        #region GetFillBackOfficeCombobox
        private class GetFillBackOfficeComboboxResult
        {
            public object FillBackOfficeComboboxResult { get; set; }
        }
        #endregion

        #region PostSaveMBSettings
        /// <summary>
        /// The Save* envelopes from here through SaveDevicesResult all carry int results, so each
        /// one reads as 0 when its key is absent.
        /// </summary>
        private class SaveMBSettingsRequestResult
        {
            public int SaveMBSettingsResult { get; set; }


        }
        #endregion

        #region GetBackOfficeSettingsComboboxes
        /// <summary>
        /// Combobox data for the back-office settings, left as an untyped JSON value.
        /// </summary>
        private class BackOfficeSettingsComboboxesRequestResult
        {
            public object GetBackOfficeSettingsComboboxesResult { get; set; }
        }
        #endregion

        #region PostSaveLinkShippingPayment
        private class SaveLinkShippingPaymentRequestResult
        {
            public int SaveLinkShippingPaymentResult { get; set; }


        }
        #endregion

        #region PostSaveLinkDotPicking
        private class SaveLinkDotPickingRequestResult
        {
            public int SaveLinkDotPickingResult { get; set; }
        }
        #endregion

        #region GetBrowser
        /// <summary>
        /// The browser and its details browser are fetched under separate keys, each left untyped.
        /// </summary>
        private class BrowserResult
        {
            public object GetBrowserResult { get; set; }
        }
        #endregion

        #region GetDetailsBrowser
        private class DetailsBrowserResult
        {
            public object GetDetailsBrowserResult { get; set; }
        }
        #endregion
        #region PostUpdateQuery
        /// <summary>
        /// int outcome of the update query call.
        /// </summary>
        private class GetUpdateQueryResult
        {
            public int UpdateQueryResult { get; set; }
        }
        #endregion


        #region PostRemoveItemFromDoc
        private class GetRemoveItemFromDocResult
        {
            public int RemoveItemFromDocResult { get; set; }
        }
        #endregion

        #region PostSaveDevices
        private class SaveDevicesRequestResult
        {
            public int SaveDevicesResult { get; set; }
        }
        #endregion

        #region GetDeleteInvoice
        /// <summary>
        /// The commercial-invoice delete and the financial-invoice delete have separate int
        /// envelopes under different keys.
        /// </summary>
        private class GetDeleteInvoiceResult
        {
            public int DeleteInvoiceResult { get; set; }
        }
        #endregion

        #region GetDeleteFinInvoice
        private class GetDeleteFinInvoiceResult
        {
            public int DeleteFinInvoiceResult { get; set; }
        }
        #endregion

        #region PostUpdatePrintFormName
        private class GetUpdatePrintFormNameResult
        {
            public int UpdatePrintFormNameResult { get; set; }
        }
        #endregion

        #region GetPrinterNameRequest
        /// <summary>
        /// The printer name arrives as a plain string. It is null if the key is missing.
        /// </summary>
        private class GetPrinterNameRequestResult
        {
            public string GetPrinterNameResult { get; set; }
        }
        #endregion


        #region CheckMobileConnection
        /// <summary>
        /// The mobile and back-office connection checks each return an int under their own key.
        /// </summary>
        private class GetCheckMobileConnectionResult
        {
            public int CheckMobileConnectionResult { get; set; }
        }
        #endregion

        #region CheckBackOfficeConnection
        private class GetCheckBackOfficeConnectionResult
        {
            public int CheckBackOfficeConnectionResult { get; set; }
        }
        #endregion

        #region RexTest
        /// <summary>
        /// The property is spelled RExTestResult. A case-insensitive name matcher, which is
        /// Json.NET's default, treats it the same as RexTestResult.
        /// </summary>
        private class GetRexTestResult
        {
            public int RExTestResult { get; set; }
        }
        #endregion

        #region SENTest
        /// <summary>
        /// SENTest, PylonTest and Soft1Test share this int-only shape, each with its own key.
        /// </summary>
        private class GetSENTestResult
        {
            public int SENTestResult { get; set; }
        }
        #endregion

        #region PylonTest
        private class GetPylonTestResult
        {
            public int PylonTestResult { get; set; }
        }
        #endregion

        #region Soft1Test
        private class GetSoft1TestResult
        {
            public int Soft1TestResult { get; set; }
        }
        #endregion

        #region GetServiceXml
        /// <summary>
        /// The service XML comes back untyped under GetServiceXmlResult, not as a string.
        /// </summary>
        private class GetServiceXmlRequestResult
        {
            public object GetServiceXmlResult { get; set; }
        }
        #endregion

        #region PostCreateItem
        /// <summary>
        /// Item creation returns text (InsertItemResult). Lot creation below does the same, under a
        /// key that differs from its class name.
        /// </summary>
        private class GetPostCreateItemResult
        {
            public string InsertItemResult { get; set; }
        }
        #endregion

        #region ActionNotification
        /// <summary>
        /// The notification outcome is a string, not an int code.
        /// </summary>
        private class ActionNotificationRequestResult
        {
            public string ActionNotificationResult { get; set; }


        }
        #endregion

        #region PostBrowsers
        /// <summary>
        /// The browser list save and the browser layout save return separate int results.
        /// </summary>
        private class SaveBrowsersRequestResult
        {
            public int SaveBrowsersResult { get; set; }
        }
        #endregion

        #region PostBrowsersLayout
        private class SaveBrowsersLayoutRequestResult
        {
            public int SaveBrowsersLayoutResult { get; set; }
        }
        #endregion

        #region PostCreateLot
        /// <summary>
        /// The key is InsertLotFromPCResult, not a name derived from the class.
        /// </summary>
        private class GetPostCreateLotResult
        {
            public string InsertLotFromPCResult { get; set; }
        }
        #endregion

        #region GetLotDetails
        /// <summary>
        /// Lot details payload, left untyped.
        /// </summary>
        private class LotDetailsResult
        {
            public object GetLotDetailsResult { get; set; }
        }
        #endregion


        #region GetHistoryLots
        /// <summary>
        /// The property names read HistoryLotStore and HistoryItemStore rather than the class
        /// names, and the response keys follow those property names.
        /// </summary>
        private class GetSearchHistoryLotsResult
        {
            public object SearchHistoryLotStoreResult { get; set; }
        }
        #endregion

        #region GetHistoryItemStores
        private class GetSearchHistoryItemStoresResult
        {
            public object SearchHistoryItemStoreResult { get; set; }
        }
        #endregion

        #region PostUpdateItemBalanceDetails
        /// <summary>
        /// The item balance, dimension, price and AADE detail updates below each return an int
        /// under their own Update*DetailsResult key.
        /// </summary>
        private class GetPostUpdateItemBalanceDetailsResult
        {
            public int UpdateItemBalanceDetailsResult { get; set; }
        }
        #endregion


        #region PostUpdateItemDimensionsDetails
        private class GetPostUpdateItemDimensionsDetailsResult
        {
            public int UpdateItemDimensionsDetailsResult { get; set; }
        }
        #endregion


        #region GetSummaryReport
        /// <summary>
        /// The property is GetSummaryReportsResult (plural), which differs from the class name
        /// SummaryReportResult.
        /// </summary>
        private class SummaryReportResult
        {
            public object GetSummaryReportsResult { get; set; }
        }
        #endregion

        #region GetSummaryReportLines
        /// <summary>
        /// Summary report lines are left untyped under GetSummaryReportLinesResult.
        /// </summary>
        private class SummaryReportLinesResult
        {
            public object GetSummaryReportLinesResult { get; set; }
        }
        #endregion

        #region PostSummaryReport
        /// <summary>
        /// Summary report insert returns an int, read as 0 if absent.
        /// </summary>
        private class GetPostSummaryReportResult
        {
            public int InsertSummaryReportResult { get; set; }
        }
        #endregion

        #region PostCheckDeleteSummaryReport
        /// <summary>
        /// The delete check returns text under CheckForDeleteSummaryReportResult, while the actual
        /// delete below returns an int.
        /// </summary>
        private class GetCheckDeletePostSummaryReportResult
        {
            public string CheckForDeleteSummaryReportResult { get; set; }
        }
        #endregion

        #region PostDeleteSummaryReport
        private class GetDeleteSummaryReportResult
        {
            public int DeleteSummaryReportResult { get; set; }
        }
        #endregion


        #region PostRemoveItemFromSummaryReport
        private class GetRemoveItemFromSummaryReportResult
        {
            public int RemoveItemFromSummaryReportResult { get; set; }
        }
        #endregion

        #region PostSaveXPrintFormVariables
        private class SaveXPrintFormVariablesRequestResult
        {
            public int SaveXPrintFormVariablesResult { get; set; }
        }
        #endregion

        #region PostUpdateItemPriceDetails
        private class GetPostUpdateItemPriceDetailsResult
        {
            public int UpdateItemPriceDetailsResult { get; set; }
        }
        #endregion

        #region PostUpdateItemAADEDetails
        private class GetPostUpdateItemAADEDetailsResult
        {
            public int UpdateItemAADEDetailsResult { get; set; }
        }
        #endregion

        #region GetLicence
        /// <summary>
        /// The licence and MAC address lookups both return plain strings.
        /// </summary>
        private class GetLicenceRequestResult
        {
            public string GetLicenceResult { get; set; }
        }
        #endregion

        #region GetMacAddress
        private class GetMacAddressRequestResult
        {
            public string GetMacAddressResult { get; set; }
        }
        #endregion

        #region PostAddSetItem
        /// <summary>
        /// Set-item insert returns text, like the item and lot inserts.
        /// </summary>
        private class GetPostAddSetItemResult
        {
            public string InsertSetItemResult { get; set; }
        }
        #endregion

        #region GetServiceFiles
        /// <summary>
        /// The only array result here. With Json.NET, a JSON array of strings maps directly onto
        /// it. A missing key gives null, not an empty array.
        /// </summary>
        private class GetServiceFilesRequestResult
        {
            public string[] GetServiceFilesResult { get; set; }
        }
        #endregion

        #region PostSaveXPrintCollectionsFormVariables

        /// <summary>
        /// int result of saving the collections form variables.
        /// </summary>
        private class SaveXPrintCollectionsFormVariablesRequestResult
        {
            public int SaveXPrintCollectionsFormVariablesResult { get; set; }
        }
        #endregion

        #region PostEnableOrDisableItemCustomerRequest
        private class GetEnableOrDisableItemCustomerResult
        {
            public int EnableOrDisableItemCustomerResult { get; set; }
        }
        #endregion


        #region PostClearMbSyncErrorTypes
        /// <summary>
        /// int result of clearing the sync error types.
        /// </summary>
        private class GetClearMbSyncErrorTypesResult
        {
            public int ClearMbSyncErrorTypesResult { get; set; }
        }
        #endregion

        #region GetSendDocToAADE
        /// <summary>
        /// Sending a document to AADE returns a string under SendDocToAADEResult.
        /// </summary>
        private class GetSendDocToAADEResult
        {
            public string SendDocToAADEResult { get; set; }
        }
        #endregion

        #region PostSaveQuickPlan
        /// <summary>
        /// SaveQuickPlanResult is a string, unlike the int results of the other Save* calls.
        /// </summary>
        private class GetSaveQuickPlanResult
        {
            public string SaveQuickPlanResult { get; set; }
        }
        #endregion

        #region GetQuickDocs
        /// <summary>
        /// Quick document and appointment search payloads are both left untyped.
        /// </summary>
        private class QuickDocsResult
        {
            public object GetQuickDocsResult { get; set; }
        }
        #endregion

        #region GetSearchAppointments
        private class GetSearchAppointmentsResult
        {
            public object SearchAppointmentsResult { get; set; }
        }
        #endregion

        #region PostRenderReport

        /// <summary>
        /// The rendered report comes back as a single string under RenderReportResult.
        /// </summary>
        private class RenderReportRequestResult
        {
            public string RenderReportResult { get; set; }
        }
        #endregion

        #region PostSavePrintParameters
        private class SavePrintParametersRequestResult
        {
            public int SavePrintParametersResult { get; set; }
        }
        #endregion

        #region PostInsertInventoryToERPResult
        /// <summary>
        /// int result of the inventory-to-ERP insert.
        /// </summary>
        private class GetInsertInventoryToERPResult
        {
            public int InsertInventoryToERPResult { get; set; }
        }
        #endregion
    }
}
