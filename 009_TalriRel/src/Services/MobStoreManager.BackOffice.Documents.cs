using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Runtime.Serialization;
using TalriRel.Entities;
using TalriRel.Functions;

namespace NSBackOfficeService
{
    /// <summary>
    /// The back-office client's (002) documents: commercial and stock documents (DOC/DOD), financial
    /// documents (HDOC), XVAN summary reports (XSR/XSRD), their browser searches, and its customer
    /// and item edits.
    /// </summary>
    public partial class MobStoreManager
    {
        #region Browser searches (WmsBrowse: the chosen view's rows, or the table's, with the IDs the filter selects)

        /// <summary>Commercial documents of one document kind (DOT.TYPE: 0 sales, 4 purchases...).</summary>
        public string GetComInvoices(string dottype, string DotIDs, string CusName, string CusCode, string SupName, string SupCode,
            string DateFrom, string DateTo, string WarIDs, string War2IDs, string BRWID, string USERNAME)
        {
            // BackOfficeIn appends its own parameters to this list, so the list must exist before
            // the query text is built. Each call takes a distinct prefix.
            List<SqlParameter> parameters = new List<SqlParameter> { WmsParam("@dottype", dottype), WmsParam("@CusName", CusName), WmsParam("@CusCode", CusCode),
                WmsParam("@SupName", SupName), WmsParam("@SupCode", SupCode), WmsParam("@DateFrom", BackOfficeDate(DateFrom)), WmsParam("@DateTo", BackOfficeDate(DateTo, true)) };
            // CUS and MBSupplier are left joins, so documents without a customer or supplier still
            // match. A non-null name or code filter drops them, because a null column never
            // matches like.
            return WmsBrowse("GetComInvoices", BRWID, USERNAME, "select * from DOC",
                "select DOC.ID from DOC inner join DOT on DOT.ID=DOC.DOTID left join CUS on CUS.ID=DOC.CUSID left join MBSupplier SUP on SUP.ID=DOC.MBSupplierID " +
                "where isnull(DOC.DELETED,0)=0 and DOT.TYPE=@dottype and " + BackOfficeIn(parameters, "dot", DotIDs, "DOC.DOTID") +
                " and " + BackOfficeIn(parameters, "war", WarIDs, "DOC.WARID") + " and " + BackOfficeIn(parameters, "wartwo", War2IDs, "DOC.WARID2") +
                " and (@CusName is null or CUS.NAME like '%'+@CusName+'%') and (@CusCode is null or CUS.CODE like '%'+@CusCode+'%')" +
                " and (@SupName is null or SUP.NAME like '%'+@SupName+'%') and (@SupCode is null or SUP.CODE like '%'+@SupCode+'%')" +
                " and (@DateFrom is null or DOC.CDATE>=@DateFrom) and (@DateTo is null or DOC.CDATE<=@DateTo)", parameters);
        }

        /// <summary>Stock documents: the documents of kind 2 (DOT.TYPE), searched as the commercial ones.</summary>
        public string GetItemInvoices(string DotIDs, string CusName, string CusCode, string SupName, string SupCode,
            string DateFrom, string DateTo, string WarIDs, string War2IDs, string BRWID, string USERNAME)
        {
            // The kind is passed as the text "2", as the client sends dottype.
            return GetComInvoices("2", DotIDs, CusName, CusCode, SupName, SupCode, DateFrom, DateTo, WarIDs, War2IDs, BRWID, USERNAME);
        }

        public string GetFinInvoices(string DotIDs, string CusName, string CusCode, string DateFrom, string DateTo, string BRWID, string USERNAME)
        {
            List<SqlParameter> parameters = new List<SqlParameter> { WmsParam("@CusName", CusName), WmsParam("@CusCode", CusCode),
                WmsParam("@DateFrom", BackOfficeDate(DateFrom)), WmsParam("@DateTo", BackOfficeDate(DateTo, true)) };
            // Financial documents have no DOT.TYPE filter; only the chosen DOT IDs narrow them.
            return WmsBrowse("GetFinInvoices", BRWID, USERNAME, "select * from HDOC",
                "select HDOC.ID from HDOC left join CUS on CUS.ID=HDOC.CUSID where isnull(HDOC.DELETED,0)=0 and " + BackOfficeIn(parameters, "dot", DotIDs, "HDOC.DOTID") +
                " and (@CusName is null or CUS.NAME like '%'+@CusName+'%') and (@CusCode is null or CUS.CODE like '%'+@CusCode+'%')" +
                " and (@DateFrom is null or HDOC.CDATE>=@DateFrom) and (@DateTo is null or HDOC.CDATE<=@DateTo)", parameters);
        }

        /// <summary>The documents made from the quick plan (QuickPlanDoc) in a date range.</summary>
        public string GetQuickDocs(string datefrom, string dateto, string BRWID, string USERNAME)
        {
            return WmsBrowse("GetQuickDocs", BRWID, USERNAME, "select * from QuickPlanDoc",
                "select ID from QuickPlanDoc where (@datefrom is null or [Date]>=@datefrom) and (@dateto is null or [Date]<=@dateto)",
                new List<SqlParameter> { WmsParam("@datefrom", BackOfficeDate(datefrom)), WmsParam("@dateto", BackOfficeDate(dateto, true)) });
        }

        public string GetSummaryReports(string DateFrom, string BRWID, string USERNAME)
        {
            // Reports have only a lower date bound.
            return WmsBrowse("GetSummaryReports", BRWID, USERNAME, "select * from XSR",
                "select ID from XSR where isnull(DELETED,0)=0 and (@DateFrom is null or SUMMARYDATE>=@DateFrom)",
                new List<SqlParameter> { WmsParam("@DateFrom", BackOfficeDate(DateFrom)) });
        }

        /// <summary>Customer visits (Appointments) by customer code, name or ID and start date.</summary>
        public string SearchAppointments(string CODE, string NAME, string DATEFROM, string DATETO, string CUSID, string BRWID, string USERNAME)
        {
            // The left join keeps appointments with no customer, unless a code or name filter is
            // given.
            return WmsBrowse("SearchAppointments", BRWID, USERNAME, "select * from Appointments",
                "select A.ID from Appointments A left join CUS on CUS.ID=A.CustomerID where (@CODE is null or CUS.CODE like '%'+@CODE+'%')" +
                " and (@NAME is null or CUS.NAME like '%'+@NAME+'%') and (@CUSID is null or A.CustomerID=@CUSID)" +
                " and (@DATEFROM is null or A.StartTime>=@DATEFROM) and (@DATETO is null or A.StartTime<=@DATETO)",
                new List<SqlParameter> { WmsParam("@CODE", CODE), WmsParam("@NAME", NAME), WmsParam("@CUSID", CUSID),
                    WmsParam("@DATEFROM", BackOfficeDate(DATEFROM)), WmsParam("@DATETO", BackOfficeDate(DATETO, true)) });
        }

        /// <summary>An item's history in the store: the document lines (DOD) of live documents with that item.</summary>
        public string SearchHistoryItemStore(string BRWID, string USERNAME, string ItemID, string DateFrom, string DateTo)
        {
            return BackOfficeHistory("SearchHistoryItemStore", BRWID, USERNAME, "DOD.STOID=@ID", ItemID, DateFrom, DateTo);
        }

        /// <summary>A lot's history in the store: the document lines (DOD) with that lot.</summary>
        public string SearchHistoryLotStore(string BRWID, string USERNAME, string LotID, string DateFrom, string DateTo)
        {
            return BackOfficeHistory("SearchHistoryLotStore", BRWID, USERNAME, "DOD.LOTID=@ID", LotID, DateFrom, DateTo);
        }

        private static string BackOfficeHistory(string route, string BRWID, string USERNAME, string condition, string id, string DateFrom, string DateTo)
        {
            // The inner join drops lines without a document. The date range is checked against the
            // document's CDATE, not the line's.
            return WmsBrowse(route, BRWID, USERNAME, "select * from DOD",
                "select DOD.ID from DOD inner join DOC on DOC.ID=DOD.DOCID where " + condition + " and isnull(DOD.DELETED,0)=0 and isnull(DOC.DELETED,0)=0" +
                " and (@DateFrom is null or DOC.CDATE>=@DateFrom) and (@DateTo is null or DOC.CDATE<=@DateTo)",
                new List<SqlParameter> { WmsParam("@ID", id), WmsParam("@DateFrom", BackOfficeDate(DateFrom)), WmsParam("@DateTo", BackOfficeDate(DateTo, true)) });
        }

        #endregion

        #region Documents

        /// <summary>A document's live lines: ID (the line), STOID, CODE, DESCRIPTION, ITEMS, ITEMSB, PRICE, DISC, DISCOUNT_A, LOTID, LOTCODE, as the document screens read them.</summary>
        public string GetInvoiceLines(string DOCID)
        {
            // The inner join on STO drops lines whose item is missing. LOTCODE is null for a line
            // without a lot. Lines come back in ID order.
            return WmsQuery("GetInvoiceLines", "select DOD.ID, DOD.STOID, STO.CODE, STO.NOTES as DESCRIPTION, DOD.ITEMS, DOD.ITEMSB, DOD.PRICE, DOD.DISCOUNT as DISC, DOD.DISCOUNT_A, DOD.LOTID, LOT.CODE as LOTCODE " +
                "from DOD inner join STO on STO.ID=DOD.STOID left join LOT on LOT.ID=DOD.LOTID where DOD.DOCID=@DOCID and isnull(DOD.DELETED,0)=0 order by DOD.ID", NoTableNames, WmsParam("@DOCID", DOCID));
        }

        /// <summary>Saves a commercial document (a new one when ID is empty) with its lines; 1 on success.</summary>
        public int PostMobInsertComInvoice(ComInvoice cominvoice)
        {
            return BackOfficeSaveDocument("PostMobInsertComInvoice", cominvoice.ID, cominvoice.WarID, cominvoice.Lines, new Dictionary<string, object>
            {
                { "DOTID", cominvoice.Type }, { "CUSID", cominvoice.CustomerID }, { "ADRID", cominvoice.AddressID }, { "MBSupplierID", cominvoice.SupplierID },
                { "MBSupplierSiteID", cominvoice.SupAddressID }, { "WARID", cominvoice.WarID }, { "SLMID", cominvoice.SellerID }, { "PAYID", cominvoice.Payment },
                { "MBShippingMethodID", cominvoice.ShippingMethodID }, { "SERID", cominvoice.SerID }, { "SERNUMBER", cominvoice.SerNumber },
                { "NOTES", cominvoice.Notes }, { "DESCRIPTION", cominvoice.Description }, { "TOTALDISCOUNT", cominvoice.Discount },
                { "MBDiscountPercentage", cominvoice.DiscountPercentage }, { "ISPRINT", "true".Equals(cominvoice.isPrint, StringComparison.OrdinalIgnoreCase) },
                { "ISEMAIL", "true".Equals(cominvoice.isMail, StringComparison.OrdinalIgnoreCase) }, { "CDATE", BackOfficeDocumentDate(cominvoice.Date) }
            });
        }

        /// <summary>Saves a stock document (warehouse to delivery warehouse) with its lines; 1 on success.</summary>
        public int PostMobInsertItemInvoice(ItemInvoice iteminvoice)
        {
            return BackOfficeSaveDocument("PostMobInsertItemInvoice", iteminvoice.ID, iteminvoice.WarehouseID, iteminvoice.Lines, new Dictionary<string, object>
            {
                { "DOTID", iteminvoice.Type }, { "WARID", iteminvoice.WarehouseID }, { "WARID2", iteminvoice.DeliveryWarehouseID },
                { "NOTES", iteminvoice.Notes }, { "DESCRIPTION", iteminvoice.Description }, { "COUNTNUM", iteminvoice.CountNum }, { "CDATE", BackOfficeDocumentDate(iteminvoice.Date) }
            });
        }

        private static object BackOfficeDocumentDate(string text)
        {
            object date = BackOfficeDate(text);
            // Anything BackOfficeDate does not return as a DateTime, such as a missing or
            // unreadable date, becomes the server's current time, so CDATE is never empty.
            return date is DateTime ? date : DateTime.Now;
        }

        /// <summary>DOC row (new: not sent, not deleted) and its DOD lines in one transaction; 1, or 0 on failure.</summary>
        private static int BackOfficeSaveDocument(string route, string id, string warid, List<Item> lines, Dictionary<string, object> header)
        {
            try
            {
                // An exception from the header or any line leaves the lambda and is caught below,
                // so the caller gets 0 and the error is logged.
                return WmsTransaction(transaction =>
                {
                    // The first set is written on every save. The second set is written only when
                    // a new row is created, so a resave never resets SENT or STATUS.
                    object docId = BackOfficeSave(transaction, "DOC", id, header, new Dictionary<string, object> { { "DELETED", 0 }, { "SENT", 0 }, { "STATUS", 0 } });
                    // A null Lines saves the header alone. Lines missing from the list are not
                    // removed here; removal goes through RemoveItemFromDoc.
                    foreach (Item line in lines ?? new List<Item>())
                        BackOfficeSave(transaction, "DOD", line.MBID, new Dictionary<string, object>
                        {
                            { "DOCID", docId }, { "STOID", line.ID }, { "ITEMS", line.Quantity }, { "ITEMSB", line.QuantityB }, { "PRICE", line.Price },
                            { "DISCOUNT", line.Discount }, { "DISCOUNT_A", line.DiscountA }, { "LOTID", line.LotID }, { "WARID", warid }, { "DELETED", 0 }
                        });
                    return 1;
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError(route, ex, ex.Message);
                return 0;
            }
        }

        public int RemoveItemFromDoc(string DODID)
        {
            // Document lines are only marked. GetInvoiceLines and the history searches skip marked
            // lines.
            return SharedUpdate("RemoveItemFromDoc", "update DOD set DELETED=1 where ID=@ID", WmsParam("@ID", DODID));
        }

        /// <summary>Deletes a document that has not been sent to the ERP yet (1), with its lines.</summary>
        public int PostDeleteInvoice(string docid)
        {
            // The lines are marked first, and only while the document is still unsent. The same
            // SENT guard on DOC means a document already sent to the ERP keeps both its header and
            // its lines.
            return SharedUpdate("PostDeleteInvoice", "update DOD set DELETED=1 where DOCID=@ID and exists(select 1 from DOC where ID=@ID and isnull(SENT,0)=0); " +
                "update DOC set DELETED=1 where ID=@ID and isnull(SENT,0)=0", WmsParam("@ID", docid));
        }

        /// <summary>Deletes a financial document that has not been sent to the ERP yet (1), with its lines.</summary>
        public int PostDeleteFinInvoice(string hdocid)
        {
            // Follows the same rule as PostDeleteInvoice for HDOC/HDOD: a sent financial document
            // is left untouched.
            return SharedUpdate("PostDeleteFinInvoice", "update HDOD set DELETED=1 where HDOCID=@ID and exists(select 1 from HDOC where ID=@ID and isnull(SENT,0)=0); " +
                "update HDOC set DELETED=1 where ID=@ID and isnull(SENT,0)=0", WmsParam("@ID", hdocid));
        }

        #endregion

        #region XVAN summary reports (XSR, lines XSRD)

        public string GetSummaryReportLines(string XSRID)
        {
            return WmsQuery("GetSummaryReportLines", "select XSRD.ID, XSRD.STOID, STO.CODE, STO.NOTES as DESCRIPTION, XSRD.ITEMS, XSRD.ITEMSB, XSRD.PRICE, XSRD.DISCOUNT as DISC, XSRD.DISCOUNT_A " +
                "from XSRD inner join STO on STO.ID=XSRD.STOID where XSRD.XSRID=@XSRID order by XSRD.ID", NoTableNames, WmsParam("@XSRID", XSRID));
        }

        /// <summary>Saves a summary report (a new one when ID is empty) with its lines; 1 on success.</summary>
        public int PostInsertSummaryReport(SummaryReportRequest summaryreport)
        {
            try
            {
                return WmsTransaction(transaction =>
                {
                    SummaryReportRequest r = summaryreport;
                    // CDATE, CreatedUsername and DELETED are in the second set, so a resave keeps
                    // the creation data and UpdatedUsername changes on every save.
                    object id = BackOfficeSave(transaction, "XSR", r.ID, new Dictionary<string, object>
                    {
                        { "WARID", r.WarehouseID }, { "TYPE", r.Type }, { "MOBID", r.MobID }, { "SUMMARYDATE", BackOfficeSummaryDate(r.SummaryDate) },
                        { "BDATE", BackOfficeDate(r.BDate) }, { "SERID", r.SerID }, { "SERNUMBER", r.SerNumber }, { "NOTES", r.Notes }, { "TOTALVALUE", r.TotalValue },
                        { "DESCRIPTION", r.Description }, { "STATUS", r.Status }, { "BOCODE", r.BOCODE }, { "UpdatedUsername", r.UpdatedUsername }
                    }, new Dictionary<string, object> { { "CDATE", BackOfficeDocumentDate(r.CDate) }, { "CreatedUsername", r.CreatedUsername }, { "DELETED", 0 } });
                    foreach (SummaryReportLine line in r.Lines ?? new List<SummaryReportLine>())
                        BackOfficeSave(transaction, "XSRD", line.MBID, new Dictionary<string, object>
                        {
                            { "XSRID", id }, { "STOID", line.ID }, { "ITEMS", line.Quantity }, { "ITEMSB", line.QuantityB }, { "PRICE", line.Price },
                            { "DISCOUNT", line.Discount }, { "DISCOUNT_A", line.DiscountA }, { "NOTES", line.Notes }
                        });
                    return 1;
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError("PostInsertSummaryReport", ex, ex.Message);
                return 0;
            }
        }

        /// <summary>The summary date, which 002's SummaryReport sends as dd/MM/yy.</summary>
        private static object BackOfficeSummaryDate(string text)
        {
            DateTime date;
            // dd/MM/yy is tried first, so "05/03/24" is 5 March, not 3 May. Any other text falls
            // back to BackOfficeDate.
            return DateTime.TryParseExact(text, "dd/MM/yy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : BackOfficeDate(text);
        }

        public int RemoveItemFromSummaryReport(string XSRDID)
        {
            // Summary report lines are deleted outright, since XSRD has no DELETED flag here, and
            // GetSummaryReportLines reads every XSRD row of the report.
            return SharedUpdate("RemoveItemFromSummaryReport", "delete from XSRD where ID=@ID", WmsParam("@ID", XSRDID));
        }

        /// <summary>"1" when the report may be deleted, else "0#" and the reason: missing, or already sent to the ERP.</summary>
        public string CheckForDeleteSummaryReport(string ID)
        {
            try
            {
                DataTable report = WmsFill("select BOCODE from XSR where ID=@ID and isnull(DELETED,0)=0", NoTableNames, new[] { WmsParam("@ID", ID) }).Tables[0];
                if (report.Rows.Count == 0)
                    return "0#Το δελτίο δεν βρέθηκε!";
                // A null or empty BOCODE means the ERP has not taken the report. Any other value
                // blocks the delete. The result is "1" or "0#" followed by the message shown to
                // the user.
                return report.Rows[0][0] == DBNull.Value || report.Rows[0][0].ToString() == "" ? "1" : "0#Το δελτίο έχει σταλεί στο ERP!";
            }
            catch (Exception ex)
            {
                SetLog.NewError("CheckForDeleteSummaryReport", ex, ex.Message);
                // On a query failure the result is null, which is distinct from both "1" and "0#".
                return null;
            }
        }

        public int DeleteSummaryReport(SummaryReportDeleteRequest request)
        {
            // Marks the row deleted whatever its BOCODE; the ERP check is the separate
            // CheckForDeleteSummaryReport.
            return SharedUpdate("DeleteSummaryReport", "update XSR set DELETED=1, UpdatedUsername=@UserName where ID=@ID", WmsParam("@ID", request.ID), WmsParam("@UserName", request.UserName));
        }

        #endregion

        #region Customers and items

        /// <summary>A new customer (NEW=1, sent to the ERP by the customer sync) with its main address: its ID, null on failure.</summary>
        public string PostMobCreateCustomer(NewCustomer myCustomer)
        {
            try
            {
                return WmsTransaction(transaction =>
                {
                    NewCustomer c = myCustomer;
                    // The new CUS ID becomes the address's CUSID. A missing profession or tax
                    // office stores null.
                    object id = SharedInsert(transaction, "CUS", new Dictionary<string, object>
                    {
                        { "NAME", c.cusName }, { "TAXCODE", c.cusAFM }, { "TAXLEVEL", c.cusFPA }, { "MBProfessionID", c.cusProfession?.CmLAcc },
                        { "MBTaxOfficeID", c.cusTaxOffice?.CmLAcc }, { "ISMEMBER", c.cusIsMember }, { "ACTIVE", 1 }, { "NEW", 1 }
                    });
                    SharedInsert(transaction, "ADR", new Dictionary<string, object>
                    {
                        { "CUSID", id }, { "ADDRESS", c.cusAddress }, { "ZIP", c.cusZip }, { "CITY", c.cusCity }, { "TEL", c.cusDDTel }, { "TEL1", c.cusOtherTel },
                        { "MOB", c.cusMobTel }, { "EMAIL", c.cusEmail }, { "StreetNumber", c.StreetNumber }, { "BranchNumber", c.BranchNumber }, { "ACTIVE", 1 }, { "MAINADDRESS", 1 }
                    });
                    // The customer ID is returned as text. On failure the result is null.
                    return id.ToString();
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError("PostMobCreateCustomer", ex, ex.Message);
                return null;
            }
        }

        /// <summary>Turns an item's line for a customer (ItemCustomer) on (ACTIVE 1) or off (0).</summary>
        public int EnableOrDisableItemCustomer(string STOID, string CUSID, string ACTIVE)
        {
            return SharedUpdate("EnableOrDisableItemCustomer", "update ItemCustomer set ACTIVE=@ACTIVE where STOID=@STOID and CUSID=@CUSID",
                WmsParam("@ACTIVE", ACTIVE == "1" || "true".Equals(ACTIVE, StringComparison.OrdinalIgnoreCase)), WmsParam("@STOID", STOID), WmsParam("@CUSID", CUSID));
        }

        public int PostUpdateItemPriceDetails(ItemPriceDetailsRequest request)
        {
            // All five columns are written every time. A member left out of the request
            // deserializes as 0 and overwrites the stored value.
            return SharedUpdate("PostUpdateItemPriceDetails", "update STO set PRICE=@Price, COSTPRICE=@CostPrice, STARTINGPRICE=@StartingPrice, DISCA=@DiscA, DISCB=@DiscB where ID=@StoID",
                WmsParam("@Price", request.Price), WmsParam("@CostPrice", request.CostPrice), WmsParam("@StartingPrice", request.StartingPrice),
                WmsParam("@DiscA", request.DiscA), WmsParam("@DiscB", request.DiscB), WmsParam("@StoID", request.StoID));
        }

        public int PostUpdateItemAADEDetails(ItemAADEDetailsRequest request)
        {
            // All five columns are written every time. A member left out of the request is null
            // and clears the column.
            return SharedUpdate("PostUpdateItemAADEDetails", "update STO set CPVID=@CPVID, SALESAADECLASSID=@SALESAADECLASSID, PURCHASESAADECLASSID=@PURCHASESAADECLASSID, " +
                "AADECLASSIFICATIONTYPEID=@AADECLASSIFICATIONTYPEID, AADECLASSIFICATIONVATID=@AADECLASSIFICATIONVATID where ID=@StoID",
                WmsParam("@CPVID", request.CPVID), WmsParam("@SALESAADECLASSID", request.SALESAADECLASSID), WmsParam("@PURCHASESAADECLASSID", request.PURCHASESAADECLASSID),
                WmsParam("@AADECLASSIFICATIONTYPEID", request.AADECLASSIFICATIONTYPEID), WmsParam("@AADECLASSIFICATIONVATID", request.AADECLASSIFICATIONVATID), WmsParam("@StoID", request.StoID));
        }

        #endregion
    }

    /// <summary>
    /// PostInsertSummaryReport's body: the members of 002's SummaryReport that are stored. Not 009's
    /// SummaryReport entity: the client sends its bool0-2 as null, which a bool member cannot take.
    /// </summary>
    [DataContract]
    public class SummaryReportRequest
    {
        [DataMember] public string ID { get; set; }
        [DataMember] public string MobID { get; set; }
        [DataMember] public string WarehouseID { get; set; }
        [DataMember] public string Type { get; set; }
        [DataMember] public string CDate { get; set; }
        [DataMember] public string SummaryDate { get; set; }
        [DataMember] public string BDate { get; set; }
        [DataMember] public string SerID { get; set; }
        [DataMember] public string SerNumber { get; set; }
        [DataMember] public string Notes { get; set; }
        /// <summary>
        /// A TotalValue left out of the request arrives as 0.
        /// </summary>
        [DataMember] public decimal TotalValue { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public string Status { get; set; }
        [DataMember] public string BOCODE { get; set; }
        [DataMember] public string CreatedUsername { get; set; }
        [DataMember] public string UpdatedUsername { get; set; }
        /// <summary>002's document lines: ID is the item, MBID the stored line.</summary>
        [DataMember] public List<SummaryReportLine> Lines { get; set; }
    }

    [DataContract]
    public class SummaryReportDeleteRequest
    {
        [DataMember] public string ID { get; set; }
        [DataMember] public string UserName { get; set; }
    }

    /// <summary>PostMobCreateCustomer's myCustomer, as 002 sends it.</summary>
    [DataContract]
    public class NewCustomer
    {
        [DataMember] public string cusID { get; set; }
        [DataMember] public string cusName { get; set; }
        [DataMember] public string cusFPA { get; set; }
        [DataMember] public string cusAFM { get; set; }
        [DataMember] public AccountRef cusProfession { get; set; }
        [DataMember] public AccountRef cusTaxOffice { get; set; }
        [DataMember] public string cusAddress { get; set; }
        [DataMember] public string cusZip { get; set; }
        [DataMember] public string cusCity { get; set; }
        [DataMember] public string cusDDTel { get; set; }
        [DataMember] public string cusOtherTel { get; set; }
        [DataMember] public string cusMobTel { get; set; }
        [DataMember] public string cusEmail { get; set; }
        [DataMember] public bool cusIsMember { get; set; }
        [DataMember] public string StreetNumber { get; set; }
        [DataMember] public string BranchNumber { get; set; }
    }

    /// <summary>A reference by ID ({ CmLAcc = id }): the customer's profession or tax office.</summary>
    [DataContract]
    public class AccountRef
    {
        [DataMember] public string CmLAcc { get; set; }
    }

    [DataContract]
    public class ItemPriceDetailsRequest
    {
        [DataMember] public string StoID { get; set; }
        [DataMember] public decimal Price { get; set; }
        [DataMember] public decimal CostPrice { get; set; }
        [DataMember] public decimal StartingPrice { get; set; }
        [DataMember] public decimal DiscA { get; set; }
        [DataMember] public decimal DiscB { get; set; }
    }

    [DataContract]
    public class ItemAADEDetailsRequest
    {
        [DataMember] public string StoID { get; set; }
        [DataMember] public string CPVID { get; set; }
        [DataMember] public string SALESAADECLASSID { get; set; }
        [DataMember] public string PURCHASESAADECLASSID { get; set; }
        [DataMember] public string AADECLASSIFICATIONTYPEID { get; set; }
        [DataMember] public string AADECLASSIFICATIONVATID { get; set; }
    }
}
