using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using TalriRel.Entities;
using TalriRel.Functions;

namespace NSBackOfficeService
{
    /// <summary>
    /// The workflows client's (007) operations: its departments (WFDepartment, with their users
    /// WFLinkUsersDeparments and document types WFLinkWDOTDeparments), the department browsers of
    /// orders (WDOC: DPTID1 the department it comes from, DPTID2 the one it goes to) and the work on
    /// an order's lines (WDOD): locks, merges, serial numbers and the documents derived from it.
    /// </summary>
    public partial class MobStoreManager
    {
        #region Department browsers (WmsBrowse over WDOC)

        /// <summary>Orders and commands that the user's department issues or receives.</summary>
        public string SearchCommandsBrowser(string DateFrom, string DateTo, string WDOCID, string BOCODE, string BRWID, string USERNAME, string DepartmentID)
        {
            return WorkflowBrowse("SearchCommandsBrowser", "(WDOC.DPTID1=@DepartmentID or WDOC.DPTID2=@DepartmentID)", DateFrom, DateTo, WDOCID, BOCODE, BRWID, USERNAME, DepartmentID);
        }

        /// <summary>Orders sent to the user's department.</summary>
        public string SearchOrderDepartmentBrowser(string DateFrom, string DateTo, string WDOCID, string BOCODE, string BRWID, string USERNAME, string DepartmentID)
        {
            return WorkflowBrowse("SearchOrderDepartmentBrowser", "WDOC.DPTID2=@DepartmentID", DateFrom, DateTo, WDOCID, BOCODE, BRWID, USERNAME, DepartmentID);
        }

        /// <summary>Orders the user's department sent.</summary>
        public string SearchOrderFromDepartmentBrowser(string DateFrom, string DateTo, string WDOCID, string BOCODE, string BRWID, string USERNAME, string DepartmentID)
        {
            return WorkflowBrowse("SearchOrderFromDepartmentBrowser", "WDOC.DPTID1=@DepartmentID", DateFrom, DateTo, WDOCID, BOCODE, BRWID, USERNAME, DepartmentID);
        }

        /// <summary>Receipts that the user's department issues or receives.</summary>
        public string SearchReceiptsBrowser(string DateFrom, string DateTo, string WDOCID, string BOCODE, string BRWID, string USERNAME, string DepartmentID)
        {
            return WorkflowBrowse("SearchReceiptsBrowser", "(WDOC.DPTID1=@DepartmentID or WDOC.DPTID2=@DepartmentID)", DateFrom, DateTo, WDOCID, BOCODE, BRWID, USERNAME, DepartmentID);
        }

        private static string WorkflowBrowse(string route, string department, string DateFrom, string DateTo, string WDOCID, string BOCODE, string BRWID, string USERNAME, string DepartmentID)
        {
            long number;
            return WmsBrowse(route, BRWID, USERNAME, "select * from WDOC",
                "select WDOC.ID from WDOC where isnull(WDOC.DELETED,0)=0 and (@DepartmentID is null or " + department + ")" +
                " and (@DateFrom is null or WDOC.CDATE>=@DateFrom) and (@DateTo is null or WDOC.CDATE<=@DateTo)" +
                " and (@WDOCID is null or WDOC.ID=@WDOCID) and (@BOCODE is null or WDOC.BOCODE like '%'+@BOCODE+'%')",
                new List<SqlParameter> { WmsParam("@DepartmentID", DepartmentID), WmsParam("@DateFrom", BackOfficeDate(DateFrom)), WmsParam("@DateTo", BackOfficeDate(DateTo, true)),
                    WmsParam("@WDOCID", long.TryParse(WDOCID, out number) ? (object)number : null), WmsParam("@BOCODE", BOCODE) });
        }

        #endregion

        #region Departments

        /// <summary>Saves the department row (ID, CODE, DESCRIPTION, WARID...; a new one is active): its ID, 0 on failure.</summary>
        public int SaveDepartment(WorkflowDepartmentRequest request)
        {
            return SharedSave("SaveDepartment", request.Parameter, (transaction, set) => Convert.ToInt32(WmsSaveRow(transaction, "WFDepartment", set.Tables[0].Rows[0],
                new Dictionary<string, object> { { "ACTIVE", true }, { "ISCONTROLDP", false }, { "ISFINALDEST", false }, { "ISRECEIVESDP", false } })));
        }

        /// <summary>Gives the department the users (comma list of MBUser IDs): "1", or "0" on failure.</summary>
        public string PostAddUserToDepartment(WorkflowDepartmentRequest request)
        {
            return WorkflowLink("PostAddUserToDepartment", "WFLinkUsersDeparments", "MBUserID", request.DepartmentID, request.UserIDs);
        }

        /// <summary>Gives the department the document types (comma list of WDOT IDs): "1", or "0" on failure.</summary>
        public string PostAddInvoiceTypeToDepartment(WorkflowDepartmentRequest request)
        {
            return WorkflowLink("PostAddInvoiceTypeToDepartment", "WFLinkWDOTDeparments", "WDOTID", request.DepartmentID, request.InvoiceTypeIDs);
        }

        public int PostRemoveUserFromDepartment(WorkflowDepartmentRequest request)
        {
            return SharedUpdate("PostRemoveUserFromDepartment", "update WFLinkUsersDeparments set ACTIVE=0 where WFDepartmentID=@DepartmentID and MBUserID=@ID",
                WmsParam("@DepartmentID", request.DepartmentID), WmsParam("@ID", request.UserID));
        }

        public int PostRemoveInvoiceTypeFromDepartment(WorkflowDepartmentRequest request)
        {
            return SharedUpdate("PostRemoveInvoiceTypeFromDepartment", "update WFLinkWDOTDeparments set ACTIVE=0 where WFDepartmentID=@DepartmentID and WDOTID=@ID",
                WmsParam("@DepartmentID", request.DepartmentID), WmsParam("@ID", request.InvoiceTypeID));
        }

        /// <summary>Activates the department's links to the IDs, adding those it does not have.</summary>
        private static string WorkflowLink(string route, string table, string column, string departmentId, string ids)
        {
            try
            {
                return WmsTransaction(transaction =>
                {
                    foreach (string id in WmsIds(ids))
                        WmsExecute(transaction, "update " + table + " set ACTIVE=1 where WFDepartmentID=@DepartmentID and " + column + "=@ID; " +
                            "if @@ROWCOUNT=0 insert into " + table + " (WFDepartmentID, " + column + ", ACTIVE) values (@DepartmentID, @ID, 1)",
                            WmsParam("@DepartmentID", departmentId), WmsParam("@ID", id));
                    return "1";
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError(route, ex, ex.Message);
                return "0";
            }
        }

        #endregion

        #region Order lines

        /// <summary>Locks (method 1) or unlocks (2) order lines for one more or one less user (LOCKUSERCOUNT).</summary>
        public int LockUnlockWMSLines(WorkflowLinesRequest request)
        {
            List<SqlParameter> parameters = new List<SqlParameter> { WmsParam("@Lock", request.method == 1) };
            return SharedUpdate("LockUnlockWMSLines", "update WDOD set LOCKUSERCOUNT=case when @Lock=1 then isnull(LOCKUSERCOUNT,0)+1 " +
                "when isnull(LOCKUSERCOUNT,0)>0 then LOCKUSERCOUNT-1 else 0 end where ID in (" + WmsInList(parameters, "line", request.IDs) + ")", parameters.ToArray());
        }

        /// <summary>Sets an order's open flag and the message shown to whoever opens it (by ID, else by its ERP code).</summary>
        public int LockWMSInvoice(WorkflowInvoiceFieldsRequest request)
        {
            return SharedUpdate("LockWMSInvoice", "update WDOC set OPENFLAG=@OpenFlag, OPENMESSAGE=@OpenMessage where " + WorkflowDocument,
                WmsParam("@OpenFlag", request.OpenFlag), WmsParam("@OpenMessage", request.OpenMessage), WmsParam("@ID", request.ID), WmsParam("@BOCODE", request.BOCODE));
        }

        public int UpdateWMSInvoiceTrackingNumber(WorkflowInvoiceFieldsRequest request)
        {
            return SharedUpdate("UpdateWMSInvoiceTrackingNumber", "update WDOC set TrackingNumber=@TrackingNumber where " + WorkflowDocument,
                WmsParam("@TrackingNumber", request.TrackingNumber), WmsParam("@ID", request.ID), WmsParam("@BOCODE", request.BOCODE));
        }

        /// <summary>The order the client names by ID, or, without one, by its ERP code.</summary>
        private const string WorkflowDocument = "((@ID is not null and ID=@ID) or (@ID is null and @BOCODE is not null and BOCODE=@BOCODE))";

        /// <summary>Moves the chosen lines (the DataSet's ID column) of the order's sibling documents into the order.</summary>
        public int MergeWorkflowsInvoiceLines(WorkflowLinesRequest request)
        {
            return SharedSave("MergeWorkflowsInvoiceLines", request.Parameter, (transaction, set) =>
            {
                List<SqlParameter> parameters = new List<SqlParameter> { WmsParam("@WDOCID", request.WDOCID) };
                string lines = WmsInList(parameters, "line", string.Join(",", set.Tables[0].Rows.Cast<DataRow>().Select(row => row["ID"].ToString())));
                return WmsExecute(transaction, "update WDOD set WDOCID=@WDOCID where ID in (" + lines + ")", parameters.ToArray()) > 0 ? 1 : 0;
            });
        }

        /// <summary>
        /// The lines of other documents of the same WMS type in the warehouse that hold the item with
        /// another serial number (WDODID each), to swap serial numbers with (ReplaceSerialNumbers).
        /// </summary>
        public string GetWdocsToReplace(string WARID, string WDOCID, string STOID, string SNID, string WMSTypeCode)
        {
            return WmsQuery("GetWdocsToReplace", "select wdod.ID as WDODID, wdoc.ID as WDOCID, wdoc.CDATE as 'Ημερομηνία', wdot.CODE + ' ' + wdot.NOTES as 'Παραστατικό', " +
                "wdoc.WSERNUMBER as 'Αριθμός', sto.CODE as 'Κωδικός Είδους', sto.NOTES as 'Περιγραφή Είδους', sn.CODE as 'S/N' from WDOD wdod " +
                "inner join WDOC wdoc on wdoc.ID=wdod.WDOCID inner join WDOT wdot on wdot.ID=wdoc.WDOTID inner join WMSDotType t on t.ID=wdot.WMSTYPE " +
                "inner join STO sto on sto.ID=wdod.STOID inner join SerialNumber sn on sn.ID=wdod.SNID " +
                "where wdod.STOID=@STOID and (@SNID is null or wdod.SNID<>@SNID) and (@WDOCID is null or wdoc.ID<>@WDOCID) and isnull(wdod.DELETED,0)=0 and isnull(wdoc.DELETED,0)=0 " +
                "and (@WARID is null or wdoc.WARID=@WARID or wdoc.WARID2=@WARID) and (@WMSTypeCode is null or t.CODE=@WMSTypeCode) order by wdoc.ID",
                NoTableNames, WmsParam("@STOID", STOID), WmsParam("@SNID", SNID), WmsParam("@WDOCID", WDOCID), WmsParam("@WARID", WARID), WmsParam("@WMSTypeCode", WMSTypeCode));
        }

        /// <summary>Swaps the serial numbers of two lines.</summary>
        public int ReplaceSerialNumbers(WorkflowLinesRequest request)
        {
            return SharedUpdate("ReplaceSerialNumbers", "update WDOD set SNID=case ID when @FROM then (select SNID from WDOD where ID=@TO) else (select SNID from WDOD where ID=@FROM) end " +
                "where ID in (@FROM, @TO)", WmsParam("@FROM", request.WDODIDFROM), WmsParam("@TO", request.WDODIDTO));
        }

        /// <summary>
        /// Splits order lines into one-unit lines with serial numbers: the removed lines (RemovedLines)
        /// are deleted and the new ones (WMSInvoice's lines) added to the same order. 1, or 0 on failure.
        /// </summary>
        public int SaveInsertSNToWdod(WorkflowInvoicesRequest request)
        {
            try
            {
                WMSInvoice invoice = request.WMSInvoice.ToInvoice(), removed = request.RemovedLines.ToInvoice();
                return WmsTransaction(transaction =>
                {
                    foreach (WMSInvoiceLine line in removed.Lines ?? new List<WMSInvoiceLine>())
                        WmsExecute(transaction, "update WDOD set DELETED=1 where ID=@ID", WmsParam("@ID", line.ID));
                    foreach (WMSInvoiceLine line in invoice.Lines ?? new List<WMSInvoiceLine>())
                        WorkflowAddLine(transaction, line, invoice.ID);
                    return 1;
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError("SaveInsertSNToWdod", ex, ex.Message);
                return 0;
            }
        }

        #endregion

        #region Documents derived from an order

        /// <summary>A production (paragwgi) with the consumption (analwsi) of the order's lines it uses: the production's ID, 0 on failure.</summary>
        public int SaveParagwgiAndAnalwsi(WorkflowInvoicesRequest request)
        {
            return WorkflowDerive("SaveParagwgiAndAnalwsi", line => line.PQuantity, request.paragwgi, request.analwsi);
        }

        /// <summary>A sorting (dialogi) with the consumption (analwsi) of the order's lines it uses: the sorting's ID, 0 on failure.</summary>
        public int SaveDialogiAndAnalwsi(WorkflowInvoicesRequest request)
        {
            return WorkflowDerive("SaveDialogiAndAnalwsi", line => line.PQuantity, request.paragwgi, request.analwsi);
        }

        /// <summary>A change document taking order lines (and their serial numbers) elsewhere: its ID, 0 on failure.</summary>
        public int SaveRemoveSerialNumbers(WorkflowInvoicesRequest request)
        {
            return WorkflowDerive("SaveRemoveSerialNumbers", line => line.Quantity, request.changeInvoice);
        }

        /// <summary>A change document taking order lines back, with the new order of their replacements: the change's ID, 0 on failure.</summary>
        public int SaveReplaceLines(WorkflowInvoicesRequest request)
        {
            return WorkflowDerive("SaveReplaceLines", line => line.Quantity, request.changeInvoice, request.orderInvoice);
        }

        /// <summary>
        /// Saves new documents made from an order (PDOCID: FirstInvoiceID) in one transaction, each
        /// numbered in its type's series (WmsNewDoc). A line taken from a line of the order (an
        /// existing WDOD ID) points back to it (PARENTDODID), and that order line counts the quantity
        /// moved into the new document (PITEMS). Returns the first document's ID.
        /// </summary>
        private static int WorkflowDerive(string route, Func<WMSInvoiceLine, double> moved, params WorkflowInvoice[] documents)
        {
            try
            {
                List<WMSInvoice> invoices = documents.Where(d => d != null).Select(d => d.ToInvoice()).ToList();
                return WmsTransaction(transaction =>
                {
                    List<object> ids = new List<object>();
                    foreach (WMSInvoice invoice in invoices)
                    {
                        object id = WmsNewDoc(transaction, invoice.Type, invoice.WarehouseID, invoice.Notes, invoice.CreatedUsername, invoice.SystemNotes, invoice.FirstInvoiceID);
                        Dictionary<string, object> header = SharedHeaderColumns(invoice);
                        header.Remove("WSERID");
                        header.Remove("WSERNUMBER");
                        SharedUpdateRow(transaction, "WDOC", id, header);
                        foreach (WMSInvoiceLine line in invoice.Lines ?? new List<WMSInvoiceLine>())
                        {
                            WorkflowAddLine(transaction, line, id);
                            if (long.TryParse(line.ID, out long orderLine))
                                WmsExecute(transaction, "update WDOD set PITEMS=isnull(PITEMS,0)+@Moved where ID=@ID", WmsParam("@Moved", moved(line)), WmsParam("@ID", orderLine));
                        }
                        ids.Add(id);
                    }
                    return Convert.ToInt32(ids[0]);
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError(route, ex, ex.Message);
                return 0;
            }
        }

        /// <summary>A new line of the document (SharedLineColumns); one made from an existing line points back to it.</summary>
        private static void WorkflowAddLine(SqlTransaction transaction, WMSInvoiceLine line, object documentId)
        {
            Dictionary<string, object> columns = SharedLineColumns(line, documentId);
            if (WmsNoId(columns["PARENTDODID"]) && long.TryParse(line.ID, out long orderLine))
                columns["PARENTDODID"] = orderLine;
            columns["DELETED"] = false;
            SharedInsert(transaction, "WDOD", columns, "CDATE");
        }

        #endregion
    }

    /// <summary>
    /// An order (WMSInvoice) as the workflows and WMS clients send it. Its members arrive as text, because
    /// the clients send bool0-5, isCancelRules, isInProgress, fromMerge and Status as null, which
    /// 009's WMSInvoice (bool/int members) cannot take; ToInvoice makes the WMSInvoice of them.
    /// </summary>
    [DataContract]
    public class WorkflowInvoice
    {
        [DataMember] public string ID, Device, Type, Payment, ShippingMethodID, CustomerID, AddressID, SupplierID, SupAddressID, Date, Time, SerID, SerNumber,
            SellerID, UserID, isMail, isPrint, Notes, Discount, DiscountPercentage, CounterID, CountNum, Description, WarehouseID, DeliveryWarehouseID, DepartmentID,
            DeliveryDepartmentID, String0, String1, String2, String3, String4, String5, String6, Number0, Number1, Number2, Number3, Number4, Number5, Number6,
            bool0, bool1, bool2, bool3, bool4, bool5, Date0, Date1, Date2, isCancelRules, isInProgress, CreatedUsername, UpdatedUsername, LastDevice, isSystem,
            SystemNotes, Status, Source, FirstInvoiceID, fromMerge, TrackingNumber;
        [DataMember] public List<WMSInvoiceLine> Lines;

        public WMSInvoice ToInvoice()
        {
            JsonSerializerSettings settings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
            return JsonConvert.DeserializeObject<WMSInvoice>(JsonConvert.SerializeObject(this, settings), settings);
        }
    }

    /// <summary>The bodies of the derived-document saves (each sends two or three of these members).</summary>
    [DataContract]
    public class WorkflowInvoicesRequest
    {
        [DataMember] public WorkflowInvoice paragwgi, analwsi, changeInvoice, orderInvoice, WMSInvoice, RemovedLines;
        [DataMember] public int mode;
    }

    /// <summary>The bodies of the line operations: lock (IDs, method), merge (Parameter, WDOCID), serial swap (WDODIDFROM, WDODIDTO).</summary>
    [DataContract]
    public class WorkflowLinesRequest
    {
        [DataMember] public string IDs, Parameter, WDOCID, WDODIDFROM, WDODIDTO;
        [DataMember] public int method;
    }

    /// <summary>The bodies that set an order's open flag (OpenFlag, OpenMessage) or tracking number, by ID or ERP code.</summary>
    [DataContract]
    public class WorkflowInvoiceFieldsRequest
    {
        [DataMember] public string OpenMessage, TrackingNumber, ID, BOCODE;
        [DataMember] public int OpenFlag;
    }

    /// <summary>The department bodies: the department (DepartmentID, or the row as a DataSet in Parameter) and the users or document types.</summary>
    [DataContract]
    public class WorkflowDepartmentRequest
    {
        [DataMember] public string DepartmentID, UserIDs, UserID, InvoiceTypeIDs, InvoiceTypeID, Parameter;
    }
}
