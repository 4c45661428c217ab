/*
 * Declares the POST operations that several clients share. With WrappedResponse, the body is
 * deserialized straight into the request type and the result is wrapped as
 * {"<OperationName>Result": value}. The C# method name, not the UriTemplate, therefore fixes the
 * key clients read. ClearMbSyncErrorTypes is the only Wrapped operation in this group, so it alone
 * expects its argument as a named field rather than as the whole body.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using NSBackOfficeService;

namespace TalriRel.Contracts
{
    /// <summary>
    /// The POST routes that two or more clients call. Each takes one request object (the clients' JSON body; where
    /// clients name a field differently the request holds both names). The PostMob*/PostUpdate* operations are named
    /// after the result the clients read (e.g. InsertBarcodeResult), their UriTemplate is the route.
    /// </summary>
    public partial interface IMobStoreService
    {
        /// <summary>
        /// The ActionNotificationRequest is the whole body; the string reply comes back under
        /// ActionNotificationResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ActionNotification", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string ActionNotification(ActionNotificationRequest request);

        /// <summary>
        /// Body is {"Types": "..."}: because this route uses Wrapped rather than WrappedResponse,
        /// the field name is the parameter name, case included.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ClearMbSyncErrorTypes", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int ClearMbSyncErrorTypes(string Types);

        /// <summary>
        /// Reply is {"GetLicenceResult": "..."}, so any structure inside the returned string
        /// arrives as an escaped, nested payload that the client has to parse again.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "GetLicence", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string GetLicence(GetLicenceRequest request);

        /// <summary>
        /// Same shape as GetLicence: the request object is the body and a single string comes back
        /// under RenderReportResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "RenderReport", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string RenderReport(RenderReportRequest request);

        /// <summary>
        /// SaveBrowsers and the six operations after it, down to UpdateItemAlterCodes, all take the
        /// same SharedDataRequest. A field added to that type is therefore accepted on each of
        /// these routes.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveBrowsers", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveBrowsers(SharedDataRequest request);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveBrowsersLayout", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveBrowsersLayout(SharedDataRequest request);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveDevices", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveDevices(SharedDataRequest request);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveMBSettings", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveMBSettings(SharedDataRequest request);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SavePrintParameters", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SavePrintParameters(SharedDataRequest request);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveReplacementCustomVar", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveReplacementCustomVar(SharedDataRequest request);

        /// <summary>
        /// Unlike the SharedDataRequest saves above it, this one returns a string, read from
        /// UpdateItemAlterCodesResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "UpdateItemAlterCodes", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string UpdateItemAlterCodes(SharedDataRequest request);

        /// <summary>
        /// The route is PostMobInsertBarcode but the reply key is InsertBarcodeResult. Renaming the
        /// method to match the route would move the key to PostMobInsertBarcodeResult and change
        /// what clients must read.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostMobInsertBarcode", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string InsertBarcode(InsertBarcodeRequest request);

        /// <summary>
        /// Returns an int under RemoveBarcodeResult, whereas InsertBarcode returns a string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostMobRemoveBarcode", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int RemoveBarcode(RemoveBarcodeRequest request);

        /// <summary>
        /// The route has the PostMob prefix; the reply key is InsertItemResult, taken from the
        /// method name.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostMobInsertItem", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string InsertItem(InsertItemRequest request);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostMobInsertSetItem", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string InsertSetItem(SetItemRequest request);

        /// <summary>
        /// Shares LotFromPCRequest with InsertSerialNumberFromPC below; in this contract the two
        /// differ only in route and operation name.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostMobInsertLotFromPC", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string InsertLotFromPC(LotFromPCRequest request);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostMobInsertSerialNumberFromPC", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string InsertSerialNumberFromPC(LotFromPCRequest request);

        /// <summary>
        /// The route carries the PostUpdate prefix and the method name drops it, so the int comes
        /// back under UpdateItemBalanceDetailsResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostUpdateItemBalanceDetails", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int UpdateItemBalanceDetails(ItemBalanceRequest request);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostUpdateItemDimensionsDetails", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int UpdateItemDimensionsDetails(ItemDimensionsRequest request);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostUpdatePrintFormName", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int UpdatePrintFormName(PrintFormNameRequest request);

        /// <summary>The document rules (WDOTRULES) of the document's type, as "code#message#" pairs.</summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostMobCheckWMSInvoice", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string CheckWMSInvoice(WMSInvoiceRequest request);

        /// <summary>Saves a WMS document (WDOC and its WDOD lines); the new document's ID.</summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostMobInsertWMSInvoiceFromPC", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int InsertWMSInvoiceFromPC(WMSInvoiceRequest request);
    }
}
