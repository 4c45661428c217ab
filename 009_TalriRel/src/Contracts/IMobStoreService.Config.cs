/*
 * Declares the WCF operations behind the configuration screens. Reads are GET routes, whose
 * query-string values bind by name to the string parameters. Saves and sync triggers are POST
 * routes taking JSON. With Wrapped, the body is an object whose field names are the C# parameter
 * names, and the reply comes back as {"<Operation>Result": value}. SaveTablesSync and
 * InsertClickedItems use WrappedResponse and read the request object as the whole body instead.
 * GetSyncBackofficeBrowser and GetView return strings; every other operation here returns an int.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using NSBackOfficeService;

namespace TalriRel.Contracts
{
    /// <summary>The routes that only the configuration client (003_AlnoRex) calls.</summary>
    public partial interface IMobStoreService
    {
        /// <summary>BackOfficeTablesSync.xml Table row LABEL=CODE: its back-office rows ("Backoffice") and mobile rows ("Mobile").</summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetSyncBackofficeBrowser?CODE={CODE}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetSyncBackofficeBrowser(string CODE);

        /// <summary>
        /// WrappedResponse means the JSON body is the SharedDataRequest itself, with no outer
        /// "request" field, while the int still comes back as {"SaveTablesSyncResult": n}. Renaming
        /// the parameter therefore leaves the wire format alone, but renaming the method changes
        /// the reply key clients read.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveTablesSync", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveTablesSync(SharedDataRequest request);

        /// <summary>A back-office view (Type "Views") or bucket (Type "Buckets") of BackOfficeTablesSync.xml.</summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetView?CODE={CODE}&Type={Type}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetView(string CODE, string Type);

        /// <summary>Fills (QueryType 1) or empties (QueryType 2) a bucket.</summary>
        [OperationContract]
        [WebGet(UriTemplate = "UpdateBackOffice?CODE={CODE}&Type={Type}&QueryType={QueryType}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        int UpdateBackOffice(string CODE, string Type, string QueryType);

        /// <summary>Puts the checked rows of a back-office view (their BOIDs) into a bucket.</summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "InsertClickedItems", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int InsertClickedItems(InsertClickedItemsRequest request);

        /// <summary>
        /// Wrapped on both sides, so the client posts {"CatID": "..."}. The field name must match
        /// the parameter name exactly, case included.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ManualItemSync", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int ManualItemSync(string CatID);

        /// <summary>
        /// Same body shape as ManualItemSync, a single CatID field; the reply key is
        /// ManualCustomerSyncResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ManualCustomerSync", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int ManualCustomerSync(string CatID);

        /// <summary>Starts a send to the back office: 0 new customers, 1 new items, 2 commercial, 3 item, 4 purchase documents.</summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ManualSendSync", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int ManualSendSync(int mode);

        /// <summary>
        /// Takes its whole payload as one JSON string field named data, e.g. {"data":
        /// "&lt;serialized text&gt;"}. The content therefore travels as an escaped string inside
        /// the JSON, not as nested JSON objects.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveDot", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveDot(string data);

        /// <summary>
        /// Same data-string body as SaveDot, under its own route and with the reply key
        /// SaveDotToSerResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveDotToSer", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveDotToSer(string data);

        /// <summary>
        /// The rest of this file, down to SaveServiceBra, repeats the {"data": "..."} shape; only
        /// the route and reply key differ.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveErrorTranslations", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveErrorTranslations(string data);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveMyDataSettings", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveMyDataSettings(string data);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SavePrintingSettings", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SavePrintingSettings(string data);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveSerNumbering", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveSerNumbering(string data);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveServiceBra", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveServiceBra(string data);
    }
}
