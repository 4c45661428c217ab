/*
 * Declares routes of a WCF REST contract. Each member pairs [OperationContract] with a WebGet or
 * WebInvoke attribute whose UriTemplate fixes the route, and WCF binds each {placeholder} in the
 * query string to the parameter of the same name. Every response is JSON: most reads return a
 * string that the caller parses itself, while checks and removals return an int. MobileLogin is
 * the only POST and the only operation that takes a typed body, and it uses WrappedResponse so
 * that only its reply is wrapped.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using NSBackOfficeService;
using TalriRel.Entities;

namespace TalriRel.Contracts
{
    /// <summary>
    /// The routes that two or more clients call (reads, connection tests, login). The other POST routes and the saves are in
    /// IMobStoreService.Shared2.cs.
    /// </summary>
    public partial interface IMobStoreService
    {
        /// <summary>Every client's login; 007 adds the department the user must belong to.</summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "MobileLogin", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        User MobileLogin(SharedLoginRequest request);

        /// <summary>
        /// Takes no arguments, so a client can probe the service with a plain GET and no body. With
        /// Wrapped style the int arrives inside a JSON object keyed CheckMobileConnectionResult,
        /// not as a bare number.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "CheckMobileConnection", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        int CheckMobileConnection();

        /// <summary>
        /// Same shape as the mobile check: GET, no parameters, one wrapped int.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "CheckBackOfficeConnection", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        int CheckBackOfficeConnection();

        /// <summary>
        /// This and the next three test routes share one shape: GET, no parameters, one wrapped
        /// int, so a caller can treat them alike.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "RExTest", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        int RExTest();

        [OperationContract]
        [WebGet(UriTemplate = "SENTest", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        int SENTest();

        [OperationContract]
        [WebGet(UriTemplate = "PylonTest", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        int PylonTest();

        [OperationContract]
        [WebGet(UriTemplate = "Soft1Test", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        int Soft1Test();

        /// <summary>
        /// Both values come straight from the query string. Callers that send a filtered table
        /// expression must URL-encode its spaces, quotes and '=' signs. The reply is a string
        /// rather than a typed set, so parsing is left to the client.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "FillMobileCombobox?columns={columns}&table={table}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string FillMobileCombobox(string columns, string table);

        /// <summary>
        /// Takes the same two query parameters and returns a string like the mobile version; only
        /// the route name differs here.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "FillBackOfficeCombobox?columns={columns}&table={table}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string FillBackOfficeCombobox(string columns, string table);

        [OperationContract]
        [WebGet(UriTemplate = "GetBackOfficeSettingsComboboxes", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetBackOfficeSettingsComboboxes();

        /// <summary>
        /// CODE is the only key; the details route below adds ID to the same template.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetBrowser?CODE={CODE}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetBrowser(string CODE);

        [OperationContract]
        [WebGet(UriTemplate = "GetDetailsBrowser?CODE={CODE}&ID={ID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetDetailsBrowser(string CODE, string ID);

        /// <summary>
        /// Unlike the neighbouring reads, this returns an int rather than a string.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "UpdateQuery?CODE={CODE}&ID={ID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        int UpdateQuery(string CODE, string ID);

        [OperationContract]
        [WebGet(UriTemplate = "GetItemDetails?itemID={itemID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetItemDetails(string itemID);

        [OperationContract]
        [WebGet(UriTemplate = "GetLotDetails?LotID={LotID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetLotDetails(string LotID);

        /// <summary>
        /// Each of the four recursive routes takes a single ID query value; the Picked variants
        /// keep the same parameter names as their plain pairs.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetRecursiveWDOC?WDOCID={WDOCID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetRecursiveWDOC(string WDOCID);

        [OperationContract]
        [WebGet(UriTemplate = "GetRecursiveWDOD?WDODID={WDODID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetRecursiveWDOD(string WDODID);

        [OperationContract]
        [WebGet(UriTemplate = "GetPickedRecursiveWDOC?WDOCID={WDOCID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetPickedRecursiveWDOC(string WDOCID);

        [OperationContract]
        [WebGet(UriTemplate = "GetPickedRecursiveWDOD?WDODID={WDODID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetPickedRecursiveWDOD(string WDODID);

        /// <summary>
        /// Returns an int rather than data, so the caller learns the outcome only from that number.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "RemoveItemFromWDod?WDODID={WDODID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        int RemoveItemFromWDod(string WDODID);

        /// <summary>
        /// Each filter is a separate query parameter, and WCF passes a parameter missing from the
        /// URL as null. BRWID and USERNAME recur across all four search routes.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "SearchCustomers?CODE={CODE}&NAME={NAME}&AFM={AFM}&BRWID={BRWID}&USERNAME={USERNAME}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string SearchCustomers(string CODE, string NAME, string AFM, string BRWID, string USERNAME);

        [OperationContract]
        [WebGet(UriTemplate = "SearchSuppliers?CODE={CODE}&NAME={NAME}&AFM={AFM}&BRWID={BRWID}&USERNAME={USERNAME}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string SearchSuppliers(string CODE, string NAME, string AFM, string BRWID, string USERNAME);

        /// <summary>
        /// PAGE is declared as a string, so the page number arrives unparsed and has to be
        /// converted by the implementation.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "SearchItemsAlnoRex?CODE={CODE}&DESCR={DESCR}&BRWID={BRWID}&USERNAME={USERNAME}&PAGE={PAGE}&LOT={LOT}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string SearchItemsAlnoRex(string CODE, string DESCR, string BRWID, string USERNAME, string PAGE, string LOT);

        /// <summary>
        /// Lot and serial searches share one template: CODE, ALTERCODE, BRWID and USERNAME.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "SearchLot?CODE={CODE}&ALTERCODE={ALTERCODE}&BRWID={BRWID}&USERNAME={USERNAME}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string SearchLot(string CODE, string ALTERCODE, string BRWID, string USERNAME);

        [OperationContract]
        [WebGet(UriTemplate = "SearchSerialNumbers?CODE={CODE}&ALTERCODE={ALTERCODE}&BRWID={BRWID}&USERNAME={USERNAME}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string SearchSerialNumbers(string CODE, string ALTERCODE, string BRWID, string USERNAME);

        /// <summary>The clients' error report: the client reads only the HTTP status.</summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetMobSetError?Type={Type}&Error={Error}&Message={Message}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        int GetMobSetError(string Type, string Error, string Message);

        /// <summary>
        /// This is the only route here that returns an array; path is read from the query string
        /// like the other parameters.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetServiceFiles?path={path}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string[] GetServiceFiles(string path);
    }
}
