/*
 * Declares the WMS packaging operations. PackagingRequest is the body of the check-for-open, open,
 * save and check-for-delete calls, and all four return strings. The delete and skip calls take
 * WmsIdUserRequest. SearchPackaging and GetWMSPackageLines are GET reads keyed by the query
 * string.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using NSBackOfficeService;

namespace TalriRel.Contracts
{
    /// <summary>The WMS client's packaging of documents (PKGDOC).</summary>
    public partial interface IMobStoreService
    {
        /// <summary>
        /// Both filters come from the URL, e.g. SearchPackaging?BRWID=...&amp;USERNAME=...
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "SearchPackaging?BRWID={BRWID}&USERNAME={USERNAME}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string SearchPackaging(string BRWID, string USERNAME);

        /// <summary>
        /// The request object is the whole body; the string reply is read from
        /// CheckForOpenPackagingResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "CheckForOpenPackaging", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string CheckForOpenPackaging(PackagingRequest request);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "OpenPackaging", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string OpenPackaging(PackagingRequest request);

        /// <summary>
        /// Same DOCID query shape as GetWMSInvoiceLines, e.g. GetWMSPackageLines?DOCID=...
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetWMSPackageLines?DOCID={DOCID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetWMSPackageLines(string DOCID);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SavePackaging", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string SavePackaging(PackagingRequest request);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "CheckForDeletePackageInvoice", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string CheckForDeletePackageInvoice(PackagingRequest request);

        /// <summary>
        /// Returns an int, while SkipPackageInvoice, with the same request type, returns a string.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "DeletePackageInvoice", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int DeletePackageInvoice(WmsIdUserRequest request);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SkipPackageInvoice", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string SkipPackageInvoice(WmsIdUserRequest request);

        /// <summary>
        /// The only Wrapped POST here: the body is {"ID": "..."} and the int comes back under
        /// InNotInProgressPackageInvoiceResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "InNotInProgressPackageInvoice", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int InNotInProgressPackageInvoice(string ID);
    }
}
