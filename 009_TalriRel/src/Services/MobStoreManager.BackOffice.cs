using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using TalriRel.Functions;

namespace NSBackOfficeService
{
    /// <summary>
    /// The back-office client's (002) look-ups on the mobile database. The data helpers (Wms*, Shared*)
    /// are the WMS and shared operations' own (MobStoreManager.Wms.cs, .Shared2.cs).
    /// </summary>
    public partial class MobStoreManager
    {
        /// <summary>Result tables keep their default names (Table, Table1...): the client reads them by index.</summary>
        private static readonly string[] NoTableNames = new string[0];

        public string GetComInvoiceTypes(string dottype)
        {
            return WmsQuery("GetComInvoiceTypes", "select ID, CODE + ' - ' + NOTES as Description from DOT where ACTIVE=1 and TYPE=@TYPE order by CODE", NoTableNames, WmsParam("@TYPE", dottype));
        }

        /// <summary>The document types of stock movements (DOT.TYPE 2).</summary>
        public string GetItemInvoicetypes()
        {
            return WmsQuery("GetItemInvoicetypes", "select ID, CODE + ' - ' + NOTES as Description from DOT where ACTIVE=1 and TYPE=2 order by CODE", NoTableNames);
        }

        public string GetWarehouse()
        {
            return WmsQuery("GetWarehouse", "select ID, CODE + ' - ' + NOTES as Description from WAR where ACTIVE=1 order by CODE", NoTableNames);
        }

        public string GetShippingMethod()
        {
            return WmsQuery("GetShippingMethod", "select ID, CODE + ' - ' + Description as Description from MBShippingMethod order by CODE", NoTableNames);
        }

        public string GetSalesmen()
        {
            return WmsQuery("GetSalesmen", "select ID, NAME as firstname from SLM where ACTIVE=1 order by NAME", NoTableNames);
        }

        public string GetPaymentMethods()
        {
            return WmsQuery("GetPaymentMethods", "select ID, CODE + ' - ' + NOTES as Description from PAY where ACTIVE=1 order by CODE", NoTableNames);
        }

        public string GetCustomerSites(string CUSID)
        {
            return WmsQuery("GetCustomerSites", "select ID, CODE as ΚΩΔΙΚΟΣ, ADDRESS as ΔΙΕΥΘΥΝΣΗ from ADR where CUSID=@CUSID", NoTableNames, WmsParam("@CUSID", CUSID));
        }

        public string GetSupplierSites(string supID)
        {
            return WmsQuery("GetSupplierSites", "select ID, CODE as ΚΩΔΙΚΟΣ, ADDRESS as ΔΙΕΥΘΥΝΣΗ from MBSupplierSite where MBSupplierID=@supID", NoTableNames, WmsParam("@supID", supID));
        }

        /// <summary>The customer (CUS) and, as a second table, its addresses (ADR).</summary>
        public string GetMobCustomerDetails(string cusID)
        {
            return WmsQuery("GetMobCustomerDetails", "select * from CUS where ID=@ID; select * from ADR where CUSID=@ID", NoTableNames, WmsParam("@ID", cusID));
        }

        /// <summary>
        /// The printer of a document type in a branch: the printer that the type's nickname
        /// (DOT.PRINTERNICKNAME) names for that branch in PrintersNickNames; null when none.
        /// </summary>
        public string GetPrinterName(string dotid, string braid, string warid)
        {
            try
            {
                DataTable printers = WmsFill("select pn.Printer from DOT inner join PrintersNickNames pn on pn.PrinterNickname=DOT.PRINTERNICKNAME " +
                    "where DOT.ID=@dotid and pn.BRAID=@braid", NoTableNames, new[] { WmsParam("@dotid", dotid), WmsParam("@braid", braid) }).Tables[0];
                return printers.Rows.Count == 0 ? null : printers.Rows[0][0].ToString();
            }
            catch (Exception ex)
            {
                SetLog.NewError("GetPrinterName", ex, ex.Message);
                return null;
            }
        }

        /// <summary>A date the clients send as text (WmsDate), NULL when it is none; dayEnd moves a date without a time to its last second.</summary>
        private static object BackOfficeDate(string text, bool dayEnd = false)
        {
            object date;
            try { date = WmsDate(text); }
            catch (FormatException) { return DBNull.Value; }
            return dayEnd && date is DateTime day && day.TimeOfDay == TimeSpan.Zero ? day.AddDays(1).AddSeconds(-1) : date;
        }

        /// <summary>
        /// Updates the row of the table with this ID, else inserts it (with the ID when the client gave one,
        /// and with the values a new row takes): its ID (SharedUpdateRow, SharedInsert).
        /// </summary>
        private static object BackOfficeSave(SqlTransaction transaction, string table, object id, Dictionary<string, object> values, Dictionary<string, object> newRow = null)
        {
            if (!WmsNoId(id) && SharedUpdateRow(transaction, table, id, values))
                return id;
            foreach (KeyValuePair<string, object> value in newRow ?? new Dictionary<string, object>())
                values[value.Key] = value.Value;
            if (!WmsNoId(id))
                values["ID"] = id;
            object newId = SharedInsert(transaction, table, values);
            return WmsNoId(id) ? newId : id;
        }

        /// <summary>"column IN (the IDs of the comma list)" (WmsInList), or 1=1 when the list is empty.</summary>
        private static string BackOfficeIn(List<SqlParameter> parameters, string prefix, string ids, string column)
        {
            string list = WmsInList(parameters, prefix, ids);
            return list == "NULL" ? "1=1" : column + " IN (" + list + ")";
        }
    }
}
