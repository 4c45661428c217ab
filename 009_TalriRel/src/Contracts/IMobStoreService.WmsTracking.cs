/*
 * Declares the JSON REST routes the WMS client uses for lots, serial numbers and pallets: saves,
 * history searches by BRWID, USERNAME and a date range, pallet inserts, and deactivation. Each GET
 * route binds its UriTemplate query variables to the parameters of the same name. Each POST route
 * reads a JSON body. Every reply comes back wrapped in a JSON object.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using NSBackOfficeService;
using TalriRel.Entities;

namespace TalriRel.Contracts
{
    /// <summary>The WMS client's lots, serial numbers and pallets.</summary>
    public partial interface IMobStoreService
    {
        /// <summary>
        /// With Wrapped on a POST, the body must be a JSON object whose key matches the parameter
        /// name, here {"ds": "..."}, so renaming the parameter changes what clients must send.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveLot", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveLot(string ds);

        /// <summary>
        /// The query variable names in the template must match the parameter names. The result is a
        /// string value, so any JSON it carries arrives escaped inside the wrapper.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "SearchHistoryLotWMS?BRWID={BRWID}&USERNAME={USERNAME}&LotID={LotID}&DateFrom={DateFrom}&DateTo={DateTo}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string SearchHistoryLotWMS(string BRWID, string USERNAME, string LotID, string DateFrom, string DateTo);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveSN", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveSN(string ds);

        [OperationContract]
        [WebGet(UriTemplate = "GetSerialNumberDetails?SNID={SNID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetSerialNumberDetails(string SNID);

        [OperationContract]
        [WebGet(UriTemplate = "SearchHistorySerialNumberWMS?BRWID={BRWID}&USERNAME={USERNAME}&SNID={SNID}&DateFrom={DateFrom}&DateTo={DateTo}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string SearchHistorySerialNumberWMS(string BRWID, string USERNAME, string SNID, string DateFrom, string DateTo);

        /// <summary>
        /// The wrapped body key is "_invoice", the parameter name with its underscore, and it holds
        /// the WorkflowInvoice object.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveSerialNumbers", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveSerialNumbers(WorkflowInvoice _invoice);

        [OperationContract]
        [WebGet(UriTemplate = "SearchPallets?CODE={CODE}&BRWID={BRWID}&USERNAME={USERNAME}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string SearchPallets(string CODE, string BRWID, string USERNAME);

        /// <summary>
        /// The body key here is "jsonTest", the parameter name, as it is for SavePalletLookUp
        /// below.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SavePallets", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SavePallets(string jsonTest);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SavePalletLookUp", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SavePalletLookUp(string jsonTest);

        [OperationContract]
        [WebGet(UriTemplate = "SearchHistoryPallet?BRWID={BRWID}&USERNAME={USERNAME}&PalletID={PalletID}&DateFrom={DateFrom}&DateTo={DateTo}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string SearchHistoryPallet(string BRWID, string USERNAME, string PalletID, string DateFrom, string DateTo);

        /// <summary>
        /// WrappedResponse leaves the request unwrapped, so the body is the
        /// PostMobInsertPalletFromPCRequest object itself; the MessageParameter makes the reply key
        /// InsertPalletFromPCResult instead of the default PostMobInsertPalletFromPCResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostMobInsertPalletFromPC", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "InsertPalletFromPCResult")]
        string PostMobInsertPalletFromPC(PostMobInsertPalletFromPCRequest request);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostMobInsertPalletsFromPC", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "InsertPalletsFromPCResult")]
        string PostMobInsertPalletsFromPC(PostMobInsertPalletsFromPCRequest request);

        /// <summary>
        /// Unlike InactivePallet, this POST wraps its request, so the body is {"ID": "..."}.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "CheckForInactivePallet", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string CheckForInactivePallet(string ID);

        /// <summary>
        /// The body is the WmsIdUserRequest object itself, and with no MessageParameter the reply
        /// key stays InactivePalletResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "InactivePallet", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int InactivePallet(WmsIdUserRequest request);
    }
}
