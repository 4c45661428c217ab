/*
 * Declares the WMS document operations. GET searches and line reads bind every query-string value
 * to a string parameter. POST commands either take one Wrapped field (ID or data) or read a
 * request object as the whole body through WrappedResponse. CheckForCancelWMSInvoice and
 * CheckForDeleteWMSInvoice take a bare ID and return a string. CancelWMSInvoice and
 * DeleteWMSInvoice take a WmsIdUserRequest and return an int.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using NSBackOfficeService;

namespace TalriRel.Contracts
{
    /// <summary>The WMS client's documents (WDOC, WDOD) and inventory commands.</summary>
    public partial interface IMobStoreService
    {
        /// <summary>
        /// All fifteen filters arrive as query-string strings, dates and ID lists included, so how
        /// several DotIDs or WarIDs are joined is agreed between client and implementation, not by
        /// WCF. A filter left out of the URL binds as null.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "SearchInvoices?DotIDs={DotIDs}&CusName={CusName}&CusCode={CusCode}&CusAFM={CusAFM}&SupName={SupName}&SupCode={SupCode}&SupAFM={SupAFM}&DateFrom={DateFrom}&DateTo={DateTo}&WarIDs={WarIDs}&War2IDs={War2IDs}&WDOCID={WDOCID}&BOCODE={BOCODE}&BRWID={BRWID}&USERNAME={USERNAME}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string SearchInvoices(string DotIDs, string CusName, string CusCode, string CusAFM, string SupName, string SupCode, string SupAFM, string DateFrom, string DateTo, string WarIDs, string War2IDs, string WDOCID, string BOCODE, string BRWID, string USERNAME);

        /// <summary>
        /// Called as GetWMSInvoiceLines?DOCID=..., with the ID passed as text.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetWMSInvoiceLines?DOCID={DOCID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetWMSInvoiceLines(string DOCID);

        /// <summary>
        /// Both inputs come from the query string, e.g.
        /// AssignInvoicesToUser?IDs=...&amp;UserID=..., and the int reply comes back under
        /// AssignInvoicesToUserResult.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "AssignInvoicesToUser?IDs={IDs}&UserID={UserID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        int AssignInvoicesToUser(string IDs, string UserID);

        /// <summary>
        /// Wrapped, so the body is {"ID": "..."} and the reply is
        /// {"CheckForCancelWMSInvoiceResult": "..."}.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "CheckForCancelWMSInvoice", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string CheckForCancelWMSInvoice(string ID);

        /// <summary>
        /// The WmsIdUserRequest is the body itself. The same request type is used by
        /// DeleteWMSInvoice, DeletePackageInvoice, SkipPackageInvoice and DeleteReplacementPlan.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "CancelWMSInvoice", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int CancelWMSInvoice(WmsIdUserRequest request);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "CheckForDeleteWMSInvoice", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string CheckForDeleteWMSInvoice(string ID);

        /// <summary>
        /// Same request type and int reply as CancelWMSInvoice, under DeleteWMSInvoiceResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "DeleteWMSInvoice", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int DeleteWMSInvoice(WmsIdUserRequest request);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "EpikairopoiisiWMSInvoice", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int EpikairopoiisiWMSInvoice(EpikairopoiisiWMSInvoiceRequest request);

        /// <summary>
        /// The whole command arrives as one string field, {"data": "..."}.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveInventoryCommand", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveInventoryCommand(string data);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ActionInventoryCommand", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string ActionInventoryCommand(ActionInventoryCommandRequest request);
    }
}
