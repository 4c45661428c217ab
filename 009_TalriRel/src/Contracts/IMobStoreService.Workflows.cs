/*
 * Declares the workflows client's routes. They cover a lookup of documents to replace, four
 * date-ranged document browsers filtered by department, and POST operations that lock, merge or
 * replace lines, update tracking numbers, manage departments' users and invoice types, and save
 * document groups. The four browsers share one query shape, so a client builds any of them by
 * changing only the route name. Every POST here uses WrappedResponse: the body is the request
 * object itself, and the result comes back as {"<key>": value}.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using NSBackOfficeService;

namespace TalriRel.Contracts
{
    /// <summary>The workflows client's (007) routes: departments, their document browsers and the order work on WDOC/WDOD.</summary>
    public partial interface IMobStoreService
    {
        /// <summary>
        /// WebGet routes have no body, so every input, WMSTypeCode included, must be in the query
        /// string under these exact names; the reply is a string under GetWdocsToReplaceResult.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetWdocsToReplace?WARID={WARID}&WDOCID={WDOCID}&STOID={STOID}&SNID={SNID}&WMSTypeCode={WMSTypeCode}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetWdocsToReplace(string WARID, string WDOCID, string STOID, string SNID, string WMSTypeCode);

        /// <summary>
        /// The four browser routes take the same seven query variables. DateFrom and DateTo reach
        /// the method as raw strings, so no date format is checked at this layer.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "SearchCommandsBrowser?DateFrom={DateFrom}&DateTo={DateTo}&WDOCID={WDOCID}&BOCODE={BOCODE}&BRWID={BRWID}&USERNAME={USERNAME}&DepartmentID={DepartmentID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string SearchCommandsBrowser(string DateFrom, string DateTo, string WDOCID, string BOCODE, string BRWID, string USERNAME, string DepartmentID);

        [OperationContract]
        [WebGet(UriTemplate = "SearchOrderDepartmentBrowser?DateFrom={DateFrom}&DateTo={DateTo}&WDOCID={WDOCID}&BOCODE={BOCODE}&BRWID={BRWID}&USERNAME={USERNAME}&DepartmentID={DepartmentID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string SearchOrderDepartmentBrowser(string DateFrom, string DateTo, string WDOCID, string BOCODE, string BRWID, string USERNAME, string DepartmentID);

        /// <summary>
        /// At this layer this route differs from SearchOrderDepartmentBrowser only in its route and
        /// method name; both take the same department and user filters.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "SearchOrderFromDepartmentBrowser?DateFrom={DateFrom}&DateTo={DateTo}&WDOCID={WDOCID}&BOCODE={BOCODE}&BRWID={BRWID}&USERNAME={USERNAME}&DepartmentID={DepartmentID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string SearchOrderFromDepartmentBrowser(string DateFrom, string DateTo, string WDOCID, string BOCODE, string BRWID, string USERNAME, string DepartmentID);

        [OperationContract]
        [WebGet(UriTemplate = "SearchReceiptsBrowser?DateFrom={DateFrom}&DateTo={DateTo}&WDOCID={WDOCID}&BOCODE={BOCODE}&BRWID={BRWID}&USERNAME={USERNAME}&DepartmentID={DepartmentID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string SearchReceiptsBrowser(string DateFrom, string DateTo, string WDOCID, string BOCODE, string BRWID, string USERNAME, string DepartmentID);

        /// <summary>
        /// The body is the WorkflowLinesRequest object, unwrapped, and the int result comes back
        /// under LockUnlockWMSLinesResult because no MessageParameter renames it.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "LockUnlockWMSLines", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int LockUnlockWMSLines(WorkflowLinesRequest request);

        /// <summary>
        /// LockWMSInvoice and UpdateWMSInvoiceTrackingNumber share WorkflowInvoiceFieldsRequest, so
        /// a field added to that type becomes readable by both operations.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "LockWMSInvoice", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int LockWMSInvoice(WorkflowInvoiceFieldsRequest request);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "UpdateWMSInvoiceTrackingNumber", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int UpdateWMSInvoiceTrackingNumber(WorkflowInvoiceFieldsRequest request);

        /// <summary>
        /// MergeWorkflowsInvoiceLines and ReplaceSerialNumbers take the same bare
        /// WorkflowLinesRequest body as LockUnlockWMSLines.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "MergeWorkflowsInvoiceLines", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int MergeWorkflowsInvoiceLines(WorkflowLinesRequest request);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "ReplaceSerialNumbers", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int ReplaceSerialNumbers(WorkflowLinesRequest request);

        /// <summary>
        /// The MessageParameter renames the reply key to AddUserToDepartmentResult, dropping the
        /// Post prefix. This add route returns a string, while its remove twin returns an int.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostAddUserToDepartment", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "AddUserToDepartmentResult")]
        string PostAddUserToDepartment(WorkflowDepartmentRequest request);

        /// <summary>
        /// The reply key is RemoveUserFromDepartmentResult, so a client reading the default
        /// PostRemoveUserFromDepartmentResult would find nothing.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostRemoveUserFromDepartment", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "RemoveUserFromDepartmentResult")]
        int PostRemoveUserFromDepartment(WorkflowDepartmentRequest request);

        /// <summary>
        /// Follows the user routes' pattern: the add route returns a string under
        /// AddInvoiceTypeToDepartmentResult, and the remove route returns an int under
        /// RemoveInvoiceTypeFromDepartmentResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostAddInvoiceTypeToDepartment", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "AddInvoiceTypeToDepartmentResult")]
        string PostAddInvoiceTypeToDepartment(WorkflowDepartmentRequest request);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostRemoveInvoiceTypeFromDepartment", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "RemoveInvoiceTypeFromDepartmentResult")]
        int PostRemoveInvoiceTypeFromDepartment(WorkflowDepartmentRequest request);

        /// <summary>
        /// SaveDepartment has no MessageParameter, so unlike the four department routes above, its
        /// reply key stays SaveDepartmentResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveDepartment", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveDepartment(WorkflowDepartmentRequest request);

        /// <summary>
        /// The five Save routes from here down take WorkflowInvoicesRequest as the bare body and
        /// return an int under their default key, such as SaveParagwgiAndAnalwsiResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveParagwgiAndAnalwsi", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveParagwgiAndAnalwsi(WorkflowInvoicesRequest request);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveDialogiAndAnalwsi", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveDialogiAndAnalwsi(WorkflowInvoicesRequest request);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveRemoveSerialNumbers", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveRemoveSerialNumbers(WorkflowInvoicesRequest request);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveReplaceLines", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveReplaceLines(WorkflowInvoicesRequest request);

        /// <summary>
        /// Takes the same bare WorkflowInvoicesRequest body as the other four Save routes, so one
        /// client-side serializer serves all five.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveInsertSNToWdod", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveInsertSNToWdod(WorkflowInvoicesRequest request);
    }
}
