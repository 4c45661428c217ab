/*
 * Declares the WMS settings saves and service-file reads. Each save is a Wrapped POST with one
 * string parameter, and that parameter's name is the JSON field clients send. These names vary, so
 * renaming one changes the body clients must post. CheckforUpdates reads its request object as the
 * body. GetServiceFolders returns a string array. ItemImage sets no body style or format, so its
 * Stream is sent as the raw response body.
 */
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
using NSBackOfficeService;

namespace TalriRel.Contracts
{
    /// <summary>The WMS client's settings screens (document types, series, flows, users, types) and service files.</summary>
    public partial interface IMobStoreService
    {
        /// <summary>
        /// Body is {"SetWSEReceiptHeader": "..."}; clients must use this exact field name rather
        /// than a generic one like data.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveWSER", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveWSER(string SetWSEReceiptHeader);

        /// <summary>
        /// Field name is SetWSEReceiptDetail, one word away from SaveWSER's field.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveWSED", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveWSED(string SetWSEReceiptDetail);

        /// <summary>
        /// The field is dataSet here but savedataset for SaveWDotRules. JSON field names bind
        /// case-sensitively, so the two spellings are not interchangeable.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveWDotSettings", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveWDotSettings(string dataSet);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveWDotRules", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveWDotRules(string savedataset);

        /// <summary>
        /// Field names here and below mostly mirror the method, e.g. SetWmsRules, SetWmsVariables
        /// and SetTTSSettings.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveWMSRules", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveWMSRules(string SetWmsRules);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveWMSVariables", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveWMSVariables(string SetWmsVariables);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveTTSSettings", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveTTSSettings(string SetTTSSettings);

        /// <summary>
        /// Field is SetBO2WMSItemData, while SaveBO2WMSExtra and SaveBO2WMSAllowedTypes just below
        /// use data.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveBO2WMS", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveBO2WMS(string SetBO2WMSItemData);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveBO2WMSExtra", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveBO2WMSExtra(string data);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveBO2WMSAllowedTypes", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveBO2WMSAllowedTypes(string data);

        /// <summary>
        /// Field is SetWMS2BOItemData, the mirror of SaveBO2WMS's field.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveWMS2BO", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveWMS2BO(string SetWMS2BOItemData);

        /// <summary>
        /// SaveWMSTypes, SaveWMSUsers and SaveBarcodePatterns all take {"data": "..."}.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveWMSTypes", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveWMSTypes(string data);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveWMSUsers", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveWMSUsers(string data);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveBarcodePatterns", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveBarcodePatterns(string data);

        /// <summary>
        /// The body is the CheckforUpdatesRequest, and the reply key is CheckforUpdatesResult,
        /// keeping the lowercase f from the method name.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "CheckforUpdates", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string CheckforUpdates(CheckforUpdatesRequest request);

        /// <summary>
        /// The string array is serialized as a JSON array inside {"GetServiceFoldersResult":
        /// [...]}; path comes URL-encoded in the query string.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetServiceFolders?path={path}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string[] GetServiceFolders(string path);

        /// <summary>The picture of an item as raw bytes (the client downloads the body as it is).</summary>
        [OperationContract]
        [WebGet(UriTemplate = "ItemImage?CODE={CODE}")]
        Stream ItemImage(string CODE);
    }
}
