/*
 * Declares the replenishment and quality-check operations. Most saves post a single string field,
 * data or ds, through Wrapped, so the body field name follows the parameter name.
 * GetReplacementResults, DeleteReplacementPlan and SaveItemsPPE instead read a request object as
 * the whole body.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using NSBackOfficeService;

namespace TalriRel.Contracts
{
    /// <summary>The WMS client's replenishment plans and quality-check templates.</summary>
    public partial interface IMobStoreService
    {
        /// <summary>
        /// A POST that reads: the GetReplacementResultsRequest is the body and the string reply
        /// comes back under GetReplacementResultsResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "GetReplacementResults", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string GetReplacementResults(GetReplacementResultsRequest request);

        /// <summary>
        /// BalanceFrom and BalanceTo arrive as strings, so WCF does no numeric parsing of the
        /// range.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "SearchReplacementItems?CODE={CODE}&DESCR={DESCR}&SupplierCode={SupplierCode}&AreaID={AreaID}&BalanceFrom={BalanceFrom}&BalanceTo={BalanceTo}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string SearchReplacementItems(string CODE, string DESCR, string SupplierCode, string AreaID, string BalanceFrom, string BalanceTo);

        /// <summary>
        /// Body is {"data": "..."}; the int comes back under SaveReplacementMethodsResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveReplacementMethods", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveReplacementMethods(string data);

        /// <summary>
        /// Same body shape as SaveReplacementMethods, but it returns a string rather than an int.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveReplacementPlan", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string SaveReplacementPlan(string data);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "DeleteReplacementPlan", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int DeleteReplacementPlan(WmsIdUserRequest request);

        /// <summary>
        /// The parameter is ds, so the JSON field is ds, not data; SaveQualityAttrDs and
        /// SaveQualityCheckTemplate follow the same rule.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveQualityAttributes", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveQualityAttributes(string ds);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveQualityAttrDs", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveQualityAttrDs(string ds);

        /// <summary>
        /// Returns a string, unlike the two ds saves above it.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveQualityCheckTemplate", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string SaveQualityCheckTemplate(string ds);

        /// <summary>
        /// The SaveItemsPPERequest is the whole body; the int comes back under SaveItemsPPEResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveItemsPPE", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveItemsPPE(SaveItemsPPERequest request);
    }
}
