/*
 * Declares back-office routes of the IMobStoreService contract as WCF REST operations, each bound
 * by its attribute to an HTTP method and URI template, with JSON in and out. GET routes take every
 * argument from the query string, matched by the template's variable names, and always as strings.
 * POST routes take them from the JSON body. Wrapped style puts the answer under a key,
 * "<Operation>Result" by default. For POST it also requires the body to name each parameter;
 * WrappedResponse takes the body as the bare object. The partial declaration merges with any other
 * declaration of IMobStoreService into one contract.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using NSBackOfficeService;
using TalriRel.Entities;

namespace TalriRel.Contracts
{
    /// <summary>
    /// The back-office client's (002) routes. Where its *Result class reads another key than
    /// "&lt;Route&gt;Result", the result is named so (MessageParameter).
    /// </summary>
    public partial interface IMobStoreService
    {
        /// <summary>
        /// An absent dottype binds as null, and the answer comes back as
        /// {"GetComInvoiceTypesResult": "..."}, the string being a JSON string value inside that
        /// object.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetComInvoiceTypes?dottype={dottype}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetComInvoiceTypes(string dottype);

        /// <summary>
        /// The route is spelled with a lowercase "types", while the result key uses "Types", so a
        /// client must request the one spelling and read the other.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetItemInvoicetypes", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "GetItemInvoiceTypesResult")]
        string GetItemInvoicetypes();

        /// <summary>
        /// Parameterless lookups like this and the three below answer under their default keys,
        /// e.g. {"GetWarehouseResult": "..."}.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetWarehouse", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetWarehouse();

        [OperationContract]
        [WebGet(UriTemplate = "GetShippingMethod", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetShippingMethod();

        [OperationContract]
        [WebGet(UriTemplate = "GetSalesmen", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetSalesmen();

        [OperationContract]
        [WebGet(UriTemplate = "GetPaymentMethods", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetPaymentMethods();

        /// <summary>
        /// The query name must match the template variable, so GetCustomerSites?CUSID=12 passes
        /// "12"; a query without CUSID passes null.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetCustomerSites?CUSID={CUSID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetCustomerSites(string CUSID);

        [OperationContract]
        [WebGet(UriTemplate = "GetSupplierSites?supID={supID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetSupplierSites(string supID);

        [OperationContract]
        [WebGet(UriTemplate = "GetMobCustomerDetails?cusID={cusID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetMobCustomerDetails(string cusID);

        /// <summary>
        /// All three values travel in one URL, e.g. GetPrinterName?dotid=5&amp;braid=1&amp;warid=2,
        /// and any left out binds as null.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetPrinterName?dotid={dotid}&braid={braid}&warid={warid}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetPrinterName(string dotid, string braid, string warid);

        /// <summary>
        /// Twelve filters, all strings; each omitted one binds as null, and dates and the id lists
        /// arrive as plain text whose parsing is left to the implementation.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetComInvoices?dottype={dottype}&DotIDs={DotIDs}&CusName={CusName}&CusCode={CusCode}&SupName={SupName}&SupCode={SupCode}&DateFrom={DateFrom}&DateTo={DateTo}&WarIDs={WarIDs}&War2IDs={War2IDs}&BRWID={BRWID}&USERNAME={USERNAME}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetComInvoices(string dottype, string DotIDs, string CusName, string CusCode, string SupName, string SupCode, string DateFrom, string DateTo, string WarIDs, string War2IDs, string BRWID, string USERNAME);

        /// <summary>
        /// The same filters as GetComInvoices without dottype, eleven in all.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetItemInvoices?DotIDs={DotIDs}&CusName={CusName}&CusCode={CusCode}&SupName={SupName}&SupCode={SupCode}&DateFrom={DateFrom}&DateTo={DateTo}&WarIDs={WarIDs}&War2IDs={War2IDs}&BRWID={BRWID}&USERNAME={USERNAME}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetItemInvoices(string DotIDs, string CusName, string CusCode, string SupName, string SupCode, string DateFrom, string DateTo, string WarIDs, string War2IDs, string BRWID, string USERNAME);

        /// <summary>
        /// Seven filters; unlike the two routes above it has no supplier or warehouse values.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetFinInvoices?DotIDs={DotIDs}&CusName={CusName}&CusCode={CusCode}&DateFrom={DateFrom}&DateTo={DateTo}&BRWID={BRWID}&USERNAME={USERNAME}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetFinInvoices(string DotIDs, string CusName, string CusCode, string DateFrom, string DateTo, string BRWID, string USERNAME);

        [OperationContract]
        [WebGet(UriTemplate = "GetInvoiceLines?DOCID={DOCID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetInvoiceLines(string DOCID);

        /// <summary>
        /// Here the date variables are lowercase (datefrom, dateto), unlike DateFrom and DateTo
        /// elsewhere, and the query must use the template's names.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetQuickDocs?datefrom={datefrom}&dateto={dateto}&BRWID={BRWID}&USERNAME={USERNAME}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetQuickDocs(string datefrom, string dateto, string BRWID, string USERNAME);

        /// <summary>
        /// Only one date bound is taken, DateFrom.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetSummaryReports?DateFrom={DateFrom}&BRWID={BRWID}&USERNAME={USERNAME}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetSummaryReports(string DateFrom, string BRWID, string USERNAME);

        [OperationContract]
        [WebGet(UriTemplate = "GetSummaryReportLines?XSRID={XSRID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetSummaryReportLines(string XSRID);

        [OperationContract]
        [WebGet(UriTemplate = "SearchAppointments?CODE={CODE}&NAME={NAME}&DATEFROM={DATEFROM}&DATETO={DATETO}&CUSID={CUSID}&BRWID={BRWID}&USERNAME={USERNAME}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string SearchAppointments(string CODE, string NAME, string DATEFROM, string DATETO, string CUSID, string BRWID, string USERNAME);

        [OperationContract]
        [WebGet(UriTemplate = "SearchHistoryItemStore?BRWID={BRWID}&USERNAME={USERNAME}&ItemID={ItemID}&DateFrom={DateFrom}&DateTo={DateTo}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string SearchHistoryItemStore(string BRWID, string USERNAME, string ItemID, string DateFrom, string DateTo);

        [OperationContract]
        [WebGet(UriTemplate = "SearchHistoryLotStore?BRWID={BRWID}&USERNAME={USERNAME}&LotID={LotID}&DateFrom={DateFrom}&DateTo={DateTo}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string SearchHistoryLotStore(string BRWID, string USERNAME, string LotID, string DateFrom, string DateTo);

        /// <summary>
        /// ACTIVE arrives as a string, not a bool, and the int answer comes back as
        /// {"EnableOrDisableItemCustomerResult": n}.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "EnableOrDisableItemCustomer?STOID={STOID}&CUSID={CUSID}&ACTIVE={ACTIVE}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        int EnableOrDisableItemCustomer(string STOID, string CUSID, string ACTIVE);

        /// <summary>
        /// A GET route that returns an int count or code under RemoveItemFromDocResult; DODID comes
        /// only from the query string.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "RemoveItemFromDoc?DODID={DODID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        int RemoveItemFromDoc(string DODID);

        [OperationContract]
        [WebGet(UriTemplate = "RemoveItemFromSummaryReport?XSRDID={XSRDID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        int RemoveItemFromSummaryReport(string XSRDID);

        /// <summary>
        /// Wrapped for a POST means the body must be {"ID": "..."}, keyed by the parameter name,
        /// and the answer is {"CheckForDeleteSummaryReportResult": "..."}.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "CheckForDeleteSummaryReport", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string CheckForDeleteSummaryReport(string ID);

        /// <summary>
        /// With WrappedResponse the body is the SummaryReportDeleteRequest object itself, not
        /// nested under "request", while the int answer is still wrapped under
        /// DeleteSummaryReportResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "DeleteSummaryReport", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int DeleteSummaryReport(SummaryReportDeleteRequest request);

        /// <summary>
        /// The body is {"docid": "..."}; renaming the parameter would change the key the client
        /// must send.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostDeleteInvoice", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "DeleteInvoiceResult")]
        int PostDeleteInvoice(string docid);

        /// <summary>
        /// The body key is "hdocid", and the answer key drops the "Post" prefix of the route.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostDeleteFinInvoice", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "DeleteFinInvoiceResult")]
        int PostDeleteFinInvoice(string hdocid);

        /// <summary>
        /// The SummaryReportRequest is posted bare, and the answer comes back as
        /// {"InsertSummaryReportResult": n}.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostInsertSummaryReport", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "InsertSummaryReportResult")]
        int PostInsertSummaryReport(SummaryReportRequest summaryreport);

        /// <summary>
        /// The body is {"myCustomer": {...}}, with the customer nested under the parameter name,
        /// and the string answer comes under CreateCustomerResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostMobCreateCustomer", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "CreateCustomerResult")]
        string PostMobCreateCustomer(NewCustomer myCustomer);

        /// <summary>
        /// The body is {"cominvoice": {...}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostMobInsertComInvoice", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "InsertComInvoiceResult")]
        int PostMobInsertComInvoice(ComInvoice cominvoice);

        /// <summary>
        /// The body is {"iteminvoice": {...}}.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostMobInsertItemInvoice", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "InsertItemInvoiceResult")]
        int PostMobInsertItemInvoice(ItemInvoice iteminvoice);

        /// <summary>
        /// Bare ItemAADEDetailsRequest body, wrapped int answer.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostUpdateItemAADEDetails", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "UpdateItemAADEDetailsResult")]
        int PostUpdateItemAADEDetails(ItemAADEDetailsRequest request);

        /// <summary>
        /// Bare ItemPriceDetailsRequest body, wrapped int answer under the renamed key.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostUpdateItemPriceDetails", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "UpdateItemPriceDetailsResult")]
        int PostUpdateItemPriceDetails(ItemPriceDetailsRequest request);

        /// <summary>
        /// The payload is one string carried as {"dataString": "..."}; its inner format is handled
        /// by the implementation.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveLinkDotPicking", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveLinkDotPicking(string dataString);

        /// <summary>
        /// The body key is the parameter name, "arrayToStringResult", not a result key.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveLinkShippingPayment", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveLinkShippingPayment(string arrayToStringResult);

        /// <summary>
        /// The body is {"quickplan": {...}}, and the string answer comes as {"SaveQuickPlanResult":
        /// "..."}.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveQuickPlan", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string SaveQuickPlan(QuickPlan quickplan);

        /// <summary>
        /// Both print-form routes take their payload as {"data": "..."} and answer with an int
        /// under their default keys.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveXPrintFormVariables", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveXPrintFormVariables(string data);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveXPrintCollectionsFormVariables", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveXPrintCollectionsFormVariables(string data);
    }
}
