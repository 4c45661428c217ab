/*
 * Copies back-office documents marked as sent into the WMS database, turning each header row into
 * a WDOC record and its lines into WDOD records. SyncBO2WMS reads the pending headers once. For
 * each header it checks whether WMS already holds it, looks up the BO2WMS flow for its document
 * type, and reads the series number and WDOT flags. It then loads the lines, optionally expands
 * set items and resolves default shelves, validates, writes the header and lines, calls UpdateWST,
 * records the document in ZW_TEMPDOC_INWMS and may print it. The static isBO2WMSBusy flag keeps a
 * second call from starting a pass while one is running, and failures are logged per document
 * through SetError.NewError so one bad document does not stop the rest.
 */
using DevExpress.XtraReports.UI;
using TalriRel.Connections;
using TalriRel.Settings;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Linq;
using System.Management;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Web;

namespace TalriRel.Functions
{
    partial class PylonSynchronisation
    {
        /// <summary>
        /// Declared async void, so a caller cannot await the pass or observe its exceptions;
        /// control returns to the caller at the await below while the work runs on the thread pool.
        /// Both outer catch blocks log through SetError.NewError and reset isBO2WMSBusy.
        /// </summary>
        public static async void SyncBO2WMS()
        {
            try
            {
                // When a pass is already in progress the call does nothing at all. The flag is set
                // before Task.Run queues the work, so a call arriving while the loop below runs
                // sees true and returns. The flag is cleared at the end of the loop or in either
                // outer catch block.
                if (isBO2WMSBusy == false)
                {
                    isBO2WMSBusy = true;
                    // The blocking ADO.NET calls, report loading and printing all run inside this
                    // delegate on a thread pool thread. The await completes only when the whole
                    // pass over every pending document has finished.
                    await Task.Run(() =>
                    {
                        try
                        {
                            // dtWDOC is filled from the back-office database with every zw_tempdoc
                            // header whose sent column is 1. SqlDataAdapter.Fill opens a closed
                            // connection and closes it again itself, which is why this block and
                            // the other Fill blocks never call Open. The ExecuteScalar and
                            // ExecuteNonQuery blocks must open the connection first.
                            DataTable dtWDOC = new DataTable();
                            using (SqlConnection sqlmobile = new Connection().BackOfficeConnection())
                            {
                                SqlCommand cmd = new SqlCommand();
                                cmd.Connection = sqlmobile;
                                cmd.CommandText = "Select * from zw_tempdoc where sent=1";
                                using (SqlDataAdapter sqldt = new SqlDataAdapter(cmd))
                                {
                                    sqldt.Fill(dtWDOC);
                                }
                            }
                            // Each pending header gets its own try block. An exception for one
                            // document is logged with its BOID by the catch at the end of the
                            // loop, and the loop moves on to the next row. Columns are read by
                            // name from the zw_tempdoc result, so a name missing from that result
                            // makes the indexer throw for that document.
                            foreach (DataRow rowwdoc in dtWDOC.Rows)
                            {
                                try
                                {
                                    // Counts WDOC rows in the mobile database whose boid equals
                                    // this header's BOID. A count of zero means the document has
                                    // not reached WMS yet, and the import runs. Any other count
                                    // sends the document to the else branch near the end, which
                                    // deletes its zw_tempdoc2 row instead of importing it again.
                                    int countWDOCExist = 0;
                                    using (SqlConnection sqlmobile = new Connection().MobileConnection())
                                    {
                                        using (SqlCommand cmd = new SqlCommand())
                                        {
                                            cmd.Connection = sqlmobile;
                                            cmd.CommandText = "Select count(1) from wdoc where boid=@boid";
                                            cmd.Parameters.Add(new SqlParameter("@boid", rowwdoc["BOID"].ToString()));
                                            // ExecuteScalar needs an open connection, unlike Fill,
                                            // so the connection is opened just before the call and
                                            // closed right after.
                                            sqlmobile.Open();
                                            // ExecuteScalar returns the count(1) value boxed; it
                                            // is turned into text and parsed back to an int.
                                            countWDOCExist = int.Parse(cmd.ExecuteScalar().ToString());
                                            sqlmobile.Close();
                                        }
                                    }
                                    if (countWDOCExist == 0)
                                    {
                                        DataTable dtwdot = new DataTable();
                                        using (SqlConnection sqlmobile = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = sqlmobile;
                                            // The same command object is wrapped in a using under
                                            // a second name, so it is disposed when the block
                                            // ends.
                                            using (SqlCommand sqlcommand = cmd)
                                            {
                                                // Collects the active BO2WMS flow rows for the
                                                // back-office document type taken from the header's
                                                // DOTID. The left join to printersnicknames adds the
                                                // Printer column; when no nickname matches, Printer
                                                // is DBNull and its text is empty, which later turns
                                                // printing off. Only Rows[0] is read below, for
                                                // WDOTID, WSERID, PrintForm and Printer, so with
                                                // several active rows the first one returned
                                                // decides.
                                                sqlcommand.CommandText = "Select BO2WMS.*,a.Printer from BO2WMS left join printersnicknames a on a.id = BO2WMS.PrinterNickNameID where bo2wms.BODOTID=@BODOTID and bo2wms.ACTIVE = 1";
                                                sqlcommand.Parameters.Add(new SqlParameter("@BODOTID", rowwdoc["DOTID"].ToString()));
                                                using (SqlDataAdapter sqldt = new SqlDataAdapter(sqlcommand))
                                                {
                                                    sqldt.Fill(dtwdot);
                                                }
                                            }
                                        }
                                        // With no active flow the document is not imported. The
                                        // else branch far below resets sent on the zw_tempdoc2 row
                                        // and logs an error for this BOID.
                                        if (dtwdot != null && dtwdot.Rows.Count > 0)
                                        {
                                            int doc_serial_no = 0;

                                            using (SqlConnection sqlmobile = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = sqlmobile;
                                                using (SqlCommand sqlcommand = cmd)
                                                {
                                                    // Reads the next number of the WMS series configured
                                                    // on the flow. If WSER.NUMBER is 41, the query
                                                    // returns 42, and 42 is stored as the header's
                                                    // WSERNUMBER.
                                                    sqlcommand.CommandText = "Select NUMBER+1 from WSER where ID=@WSERID";
                                                    sqlcommand.Parameters.Add(new SqlParameter("@WSERID", dtwdot.Rows[0]["WSERID"].ToString()));
                                                    sqlmobile.Open();
                                                    // When no WSER row has that ID, ExecuteScalar
                                                    // returns null and the number falls back to 1. A row
                                                    // whose NUMBER is NULL returns DBNull instead, whose
                                                    // text is empty, so int.Parse throws and the
                                                    // per-document catch logs the document.
                                                    doc_serial_no = (sqlcommand.ExecuteScalar() == null) ? (1) : int.Parse(sqlcommand.ExecuteScalar().ToString());
                                                    sqlmobile.Close();
                                                }
                                            }

                                            // The three WDOT switches default to false and stay
                                            // false when the flow's WDOTID matches no WDOT row.
                                            bool mergelines = false;
                                            bool isDefaultShelfAllowed = false;
                                            bool AnylizeSetItemsFromBO = false;
                                            using (SqlConnection sqlmobile = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = sqlmobile;
                                                using (SqlCommand sqlcommand = cmd)
                                                {
                                                    sqlcommand.CommandText = "Select MergeLines,isDefaultShelfAllowed,AnylizeSetItemsFromBO from WDOT where ID=@WDOTID";
                                                    sqlcommand.Parameters.Add(new SqlParameter("@WDOTID", dtwdot.Rows[0]["WDOTID"].ToString()));
                                                    DataTable dtWdot = new DataTable();
                                                    using (SqlDataAdapter sqldt = new SqlDataAdapter(sqlcommand))
                                                    {
                                                        sqldt.Fill(dtWdot);
                                                    }
                                                    if (dtWdot.Rows.Count > 0)
                                                    {
                                                        // Each flag is read by column position: 0 is
                                                        // MergeLines, 1 is isDefaultShelfAllowed and 2 is
                                                        // AnylizeSetItemsFromBO, matching the select list. A
                                                        // NULL column gives an empty string and
                                                        // short-circuits to false. A bit column gives "True"
                                                        // or "False", which bool.Parse accepts, so NULL and
                                                        // 0 both leave the feature off and 1 turns it on.
                                                        mergelines = (!string.IsNullOrEmpty(dtWdot.Rows[0][0].ToString()) && bool.Parse(dtWdot.Rows[0][0].ToString()));
                                                        isDefaultShelfAllowed = (!string.IsNullOrEmpty(dtWdot.Rows[0][1].ToString()) && bool.Parse(dtWdot.Rows[0][1].ToString()));
                                                        AnylizeSetItemsFromBO = (!string.IsNullOrEmpty(dtWdot.Rows[0][2].ToString()) && bool.Parse(dtWdot.Rows[0][2].ToString()));
                                                    }
                                                }
                                            }
                                            // dtWDOD holds the document lines from the back-office
                                            // view, selected by the header's ID column rather than
                                            // its BOID. It is the working set for the rest of the
                                            // import. Set expansion and the shelf lookup change it
                                            // in memory, and the final version is both written to
                                            // WDOD and passed to UpdateWST.
                                            DataTable dtWDOD = new DataTable();
                                            using (SqlConnection sqlmobile = new Connection().BackOfficeConnection()){

                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = sqlmobile;
                                                cmd.CommandText = "Select * from ZW_VW_TEMPDOD where ZW_TEMPDOCID=@ZW_TEMPDOCID";
                                                cmd.Parameters.Add(new SqlParameter("@ZW_TEMPDOCID", rowwdoc["ID"].ToString()));
                                                using (SqlDataAdapter sqldt = new SqlDataAdapter(cmd))
                                                {
                                                    sqldt.Fill(dtWDOD);
                                                }
                                            }
                                            // These three columns exist only in memory and start
                                            // as DBNull on every row. WSTOID and WSTOID2 receive
                                            // the default shelf ids for WARID and WARID2, and
                                            // SETID marks rows produced by set expansion. Rows
                                            // left empty are written as NULL.
                                            dtWDOD.Columns.Add("WSTOID");
                                            dtWDOD.Columns.Add("WSTOID2");
                                            dtWDOD.Columns.Add("SETID");
                                            // strerror collects every validation message for this
                                            // document. Any non-empty text at the check below
                                            // stops the import of the whole document, so all
                                            // problems of one document are reported together in
                                            // one log entry.
                                            var strerror = "";
                                            if (AnylizeSetItemsFromBO == true)
                                            {
                                                // Iterates over a copy of the lines because the body
                                                // removes rows from dtWDOD and adds rows to it;
                                                // enumerating dtWDOD.Rows directly while changing it
                                                // would throw. Rows added by the expansion are not
                                                // in the copy, so component rows are not expanded
                                                // again in this pass.
                                                foreach (DataRow row in dtWDOD.Copy().Rows)
                                                {
                                                    DataTable dt = new DataTable();
                                                    using (SqlConnection sqlmobile = new Connection().MobileConnection())
                                                    {
                                                        SqlCommand cmd = new SqlCommand();
                                                        cmd.Connection = sqlmobile;
                                                        using (SqlCommand sqlcommand = cmd)
                                                        {
                                                            sqlcommand.Connection = sqlmobile;
                                                            sqlcommand.CommandText = "select setsto.*,sto.BOID from setsto inner join sto on sto.id=setsto.stoid where SETID=@SETID and setsto.active=1";
                                                            // The line's back-office STOID is turned into the
                                                            // mobile item id with getMOBID, and setsto is
                                                            // searched for active components of a set with that
                                                            // id. A blank STOID is sent as DBNull, and SETID =
                                                            // NULL matches nothing under default ANSI_NULLS, so
                                                            // that line is kept unchanged.
                                                            sqlcommand.Parameters.Add(new SqlParameter("@SETID", (string.IsNullOrWhiteSpace(row["STOID"].ToString())) ? (object)System.DBNull.Value : CommonFunctions.getMOBID("STO", row["STOID"].ToString())));
                                                            using (SqlDataAdapter sqldt = new SqlDataAdapter(sqlcommand))
                                                            {
                                                                sqldt.Fill(dt);
                                                            }
                                                        }
                                                    }
                                                    // A line whose item has no active set components
                                                    // stays as it is. For a set, the original line is
                                                    // removed by its ID and replaced by one row per
                                                    // component.
                                                    if (dt.Rows.Count > 0)
                                                    {
                                                        dtWDOD.Rows.Remove(dtWDOD.AsEnumerable().Where(x => x["ID"].ToString() == row["ID"].ToString()).First());
                                                        foreach (DataRow rowset in dt.Rows)
                                                        {
                                                            DataRow rownew = dtWDOD.NewRow();
                                                            // Each component row starts as a copy of every value
                                                            // of the set line, including price, notes, lot and
                                                            // the custom columns, and then gets the fields below
                                                            // overwritten. ITEMSB and ITEMSSPECIAL keep the set
                                                            // line's values without scaling.
                                                            rownew.ItemArray = row.ItemArray.Clone() as object[];
                                                            // A fresh Guid gives each component row its own ID
                                                            // instead of repeating the set line's ID.
                                                            rownew["ID"] = Guid.NewGuid();
                                                            // STOID takes the component's BOID from sto, so the
                                                            // component row again carries a back-office item id
                                                            // like every other line and goes through the same
                                                            // getMOBID translation when written.
                                                            rownew["STOID"] = rowset["BOID"].ToString();
                                                            // The component quantity is multiplied by the
                                                            // set-line quantity: a set line of 3 with a
                                                            // component QUANTITY of 2 becomes a row with ITEMS
                                                            // 6. Both values are parsed from text as double, so
                                                            // a blank value on either throws and aborts this
                                                            // document.
                                                            rownew["ITEMS"] = double.Parse(rowset["QUANTITY"].ToString()) * double.Parse(row["ITEMS"].ToString());
                                                            // SETID keeps the set id from setsto. It is stored
                                                            // on the WDOD line and is also part of the merge
                                                            // key.
                                                            rownew["SETID"] = rowset["SETID"].ToString();
                                                            dtWDOD.Rows.Add(rownew);

                                                        }
                                                    }
                                                }
                                            }
                                            // The default shelf lookup runs only when the flow's
                                            // WDOT enables it. It runs after set expansion, so
                                            // component rows get their own shelves.
                                            if (isDefaultShelfAllowed == true)
                                            {
                                                foreach (DataRow row in dtWDOD.Rows)
                                                {
                                                    using (SqlConnection sqlmobile = new Connection().MobileConnection())
                                                    {
                                                        SqlCommand cmd = new SqlCommand();
                                                        cmd.Connection = sqlmobile;
                                                        using (SqlCommand sqlcommand = cmd)
                                                        {
                                                            // Looks for the wsto record of the item that is
                                                            // flagged isdefault on a shelf of the warehouse
                                                            // whose boid equals the header's WARID; the first
                                                            // match's id is stored in WSTOID. The warehouse is
                                                            // matched by its back-office id through war.boid,
                                                            // while the item id goes through getMOBID.
                                                            sqlcommand.CommandText = "select wsto.id,sto.code,sto.notes from wsto inner join shelf  on wsto.shelfid=shelf.id inner join sto on wsto.stoid=sto.id inner join war on war.id=shelf.warid where wsto.stoid=@STOID and wsto.isdefault=1 and war.boid=@warboid";
                                                            sqlcommand.Parameters.Add(new SqlParameter("@STOID", (string.IsNullOrWhiteSpace(row["STOID"].ToString())) ? (object)System.DBNull.Value : CommonFunctions.getMOBID("STO", row["STOID"].ToString())));
                                                            // A blank WARID is sent as DBNull, which matches no
                                                            // war row, so every line then takes the
                                                            // missing-shelf path.
                                                            sqlcommand.Parameters.Add(new SqlParameter("@warboid", (!string.IsNullOrWhiteSpace(rowwdoc["WARID"].ToString())) ? (object)rowwdoc["WARID"].ToString() : System.DBNull.Value));
                                                            DataTable dt = new DataTable();
                                                            using (SqlDataAdapter sqldt = new SqlDataAdapter(sqlcommand))
                                                            {
                                                                sqldt.Fill(dt);
                                                            }
                                                            // With no default shelf, the same command is reused
                                                            // with new text that reads the item's code and notes
                                                            // through the @STOID parameter already attached.
                                                            // Fill appends that row to the still-empty dt. The
                                                            // message added to strerror names the item by code
                                                            // and notes and blocks the import.
                                                            if (dt.Rows.Count == 0)
                                                            {
                                                                sqlcommand.CommandText = "select sto.code,sto.notes from sto where id=@STOID";
                                                                using (SqlDataAdapter sqldt = new SqlDataAdapter(sqlcommand))
                                                                {
                                                                    sqldt.Fill(dt);
                                                                }
                                                                strerror += "Το είδος " + dt.Rows[0]["code"].ToString() + "-" + dt.Rows[0]["notes"].ToString() + " δεν έχει προκαθορισμένο ράφι!" + Environment.NewLine;
                                                            }
                                                            else
                                                                row["WSTOID"] = dt.Rows[0][0].ToString();
                                                        }
                                                    }
                                                    // When the header also has a second warehouse
                                                    // WARID2, the same lookup is repeated against it and
                                                    // the result goes to WSTOID2. A missing default
                                                    // shelf there is reported the same way and also
                                                    // blocks the document.
                                                    if (!string.IsNullOrEmpty(rowwdoc["WARID2"].ToString()))
                                                    {
                                                        using (SqlConnection sqlmobile = new Connection().MobileConnection())
                                                        {
                                                            SqlCommand cmd = new SqlCommand();
                                                            cmd.Connection = sqlmobile;
                                                            using (SqlCommand sqlcommand = cmd)
                                                            {
                                                                sqlcommand.CommandText = "select wsto.id,sto.code,sto.notes from wsto inner join shelf  on wsto.shelfid=shelf.id inner join sto on wsto.stoid=sto.id inner join war on war.id=shelf.warid where wsto.stoid=@STOID and wsto.isdefault=1 and war.boid=@warboid";
                                                                sqlcommand.Parameters.Add(new SqlParameter("@STOID", (string.IsNullOrWhiteSpace(row["STOID"].ToString())) ? (object)System.DBNull.Value : CommonFunctions.getMOBID("STO", row["STOID"].ToString())));
                                                                sqlcommand.Parameters.Add(new SqlParameter("@warboid", (!string.IsNullOrWhiteSpace(rowwdoc["WARID2"].ToString())) ? (object)rowwdoc["WARID2"].ToString() : System.DBNull.Value));
                                                                DataTable dt = new DataTable();
                                                                using (SqlDataAdapter sqldt = new SqlDataAdapter(sqlcommand))
                                                                {
                                                                    sqldt.Fill(dt);
                                                                }
                                                                if (dt.Rows.Count == 0)
                                                                {
                                                                    sqlcommand.CommandText = "select sto.code,sto.notes from sto where id=@STOID";
                                                                    using (SqlDataAdapter sqldt = new SqlDataAdapter(sqlcommand))
                                                                    {
                                                                        sqldt.Fill(dt);
                                                                    }
                                                                    strerror += "Το είδος " + dt.Rows[0]["code"].ToString() + "-" + dt.Rows[0]["notes"].ToString() + " δεν έχει προκαθορισμένο ράφι!" + Environment.NewLine;
                                                                }
                                                                else
                                                                    row["WSTOID2"] = dt.Rows[0][0].ToString();
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // A header that names a customer must have a WMS
                                            // counterpart: getMOBID returning DBNull for the CUS
                                            // id adds a message. Comparing with
                                            // (object)DBNull.Value is a reference comparison,
                                            // which works because DBNull.Value is the single
                                            // DBNull instance. A blank CUSID skips the check, and
                                            // the header is written without a customer.
                                            if (!string.IsNullOrWhiteSpace(rowwdoc["CUSID"].ToString()) && CommonFunctions.getMOBID("CUS", rowwdoc["CUSID"].ToString()) == (object)DBNull.Value)
                                            {
                                                strerror += "Δεν΄υπάρχει ο πελάτης στην βάση WMS";
                                            }
                                            // Any collected message stops this document before
                                            // anything is written to WMS. Nothing in the back
                                            // office changes on this path, so the header still has
                                            // sent=1 and has no WDOC with its BOID, and the next
                                            // pass picks it up again.
                                            if (!string.IsNullOrEmpty(strerror))
                                            {
                                                SetError.NewError("SyncBO2WMS", "WDOCID:" + rowwdoc["BOID"].ToString() + ":" + strerror, strerror);
                                                continue;
                                            }

                                            // newINSERTID holds the new WDOC id as text. It is
                                            // parsed to long for every line and is passed as the
                                            // report parameter when printing.
                                            string newINSERTID;
                                            using (SqlConnection sqlmobile = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = sqlmobile;
                                                using (SqlCommand sqlcommand = cmd)
                                                {
                                                    // OUTPUT INSERTED.ID makes ExecuteScalar return the
                                                    // identity of the new header. DELETED, STATUS,
                                                    // IsEpikairopoiimeno, isCancelRules and isInProgress
                                                    // are written as 0, SENT as 1 and CDATE as the
                                                    // server time. This insert, each line insert and the
                                                    // later back-office write run on separate
                                                    // connections with no enclosing transaction, so rows
                                                    // written before an exception stay in place.
                                                    sqlcommand.CommandText = "INSERT INTO [dbo].[WDOC] (WDOTID,CUSID,MBSupplierID,SLMID,ADRID,MBSupplierSiteID,WARID,WARID2,MBShippingMethodID,PAYID,NOTES,TOTALVALUE,TOTALDISCOUNT,MBDiscountPercentage,BODATE,BOEXECDATE,BOSHIPDATE,WSERID,WSERNUMBER,DELETED,SENT,STATUS,DESCRIPTION,COUNTNUM,STRING0,STRING1,STRING2,STRING3,STRING4,STRING5,STRING6,NUMBER0,NUMBER1,NUMBER2,NUMBER3,NUMBER4,NUMBER5,NUMBER6,DATE0,DATE1,DATE2,BOOL0,BOOL1,BOOL2,BOOL3,BOOL4,BOOL5,BOID,BOCODE,IsEpikairopoiimeno,isCancelRules,isInProgress,CreatedUsername,Origin,CDATE) OUTPUT INSERTED.ID  VALUES (@WDOTID,@CUSID,@MBSupplierID,@SLMID,@ADRID,@MBSupplierSiteID,@WARID,@WARID2,@MBShippingMethodID,@PAYID,@NOTES,@TOTALVALUE,@TOTALDISCOUNT,@MBDiscountPercentage,@BODATE,@BOEXECDATE,@BOSHIPDATE,@WSERID,@WSERNUMBER,0,1,0,@DESCRIPTION,@COUNTNUM,@STRING0,@STRING1,@STRING2,@STRING3,@STRING4,@STRING5,@STRING6,@NUMBER0,@NUMBER1,@NUMBER2,@NUMBER3,@NUMBER4,@NUMBER5,@NUMBER6,@DATE0,@DATE1,@DATE2,@BOOL0,@BOOL1,@BOOL2,@BOOL3,@BOOL4,@BOOL5,@BOID,@BOCODE,0,0,0,@CreatedUsername,@Origin,GETDATE());";
                                                    sqlcommand.Parameters.Add(new SqlParameter("@WDotID", dtwdot.Rows[0]["WDOTID"].ToString()));
                                                    // The foreign keys follow one pattern: a blank
                                                    // back-office value becomes DBNull, and any other
                                                    // value is passed to getMOBID with the name of the
                                                    // table to map. Whatever getMOBID returns, including
                                                    // DBNull, is stored as the column value.
                                                    sqlcommand.Parameters.Add(new SqlParameter("@CusID", (string.IsNullOrWhiteSpace(rowwdoc["CUSID"].ToString())) ? (object)System.DBNull.Value : CommonFunctions.getMOBID("CUS", rowwdoc["CUSID"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@MBSupplierID", (string.IsNullOrWhiteSpace(rowwdoc["SupplierID"].ToString())) ? (object)System.DBNull.Value : CommonFunctions.getMOBID("mbsupplier", rowwdoc["SupplierID"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@SLMID", (string.IsNullOrWhiteSpace(rowwdoc["slmid"].ToString())) ? (object)System.DBNull.Value : CommonFunctions.getMOBID("slm", rowwdoc["slmid"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@ADRID", (string.IsNullOrWhiteSpace(rowwdoc["ADRID"].ToString())) ? (object)System.DBNull.Value : CommonFunctions.getMOBID("adr", rowwdoc["ADRID"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@MBSupplierSiteID", (string.IsNullOrWhiteSpace(rowwdoc["MBSupplierSiteID"].ToString())) ? (object)System.DBNull.Value : CommonFunctions.getMOBID("MBSupplierSite", rowwdoc["MBSupplierSiteID"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@WARID", (string.IsNullOrWhiteSpace(rowwdoc["WARID"].ToString())) ? (object)System.DBNull.Value : CommonFunctions.getMOBID("WAR", rowwdoc["WARID"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@WARID2", (string.IsNullOrWhiteSpace(rowwdoc["WARID2"].ToString())) ? (object)System.DBNull.Value : CommonFunctions.getMOBID("WAR", rowwdoc["WARID2"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@MBShippingMethodID", (string.IsNullOrWhiteSpace(rowwdoc["MBShippingMethodID"].ToString())) ? (object)System.DBNull.Value : CommonFunctions.getMOBID("MBShippingMethod", rowwdoc["MBShippingMethodID"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@PAYID", (string.IsNullOrWhiteSpace(rowwdoc["PAYID"].ToString())) ? (object)System.DBNull.Value : CommonFunctions.getMOBID("PAY", rowwdoc["PAYID"].ToString())));
                                                    // A text column keeps its value when it has any
                                                    // non-whitespace character and becomes NULL
                                                    // otherwise, so a value made only of spaces is
                                                    // stored as NULL.
                                                    sqlcommand.Parameters.Add(new SqlParameter("@NOTES", (!string.IsNullOrWhiteSpace(rowwdoc["NOTES"].ToString())) ? (object)rowwdoc["NOTES"].ToString() : System.DBNull.Value));
                                                    // Numeric columns are rebuilt with decimal.Parse
                                                    // from the value's text in the current culture. That
                                                    // text came from ToString in the same culture, so
                                                    // typed values round-trip, and a blank value becomes
                                                    // NULL.
                                                    sqlcommand.Parameters.Add(new SqlParameter("@TOTALVALUE", (string.IsNullOrWhiteSpace(rowwdoc["TOTALVALUE"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(rowwdoc["TOTALVALUE"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@TOTALDISCOUNT", (string.IsNullOrWhiteSpace(rowwdoc["TOTALDISCOUNT"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(rowwdoc["TOTALDISCOUNT"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@MBDiscountPercentage", (string.IsNullOrWhiteSpace(rowwdoc["MBDiscountPercentage"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(rowwdoc["MBDiscountPercentage"].ToString())));
                                                    // The series id comes from the flow row and the
                                                    // number from the WSER lookup above, not from the
                                                    // back-office header.
                                                    sqlcommand.Parameters.Add(new SqlParameter("@WSERID", dtwdot.Rows[0]["WSERID"].ToString()));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@WSERNUMBER", doc_serial_no));
                                                    // Dates are rebuilt with DateTime.Parse from the
                                                    // DataRow's own text form under the current culture;
                                                    // blanks become NULL.
                                                    sqlcommand.Parameters.Add(new SqlParameter("@BODATE", (string.IsNullOrWhiteSpace(rowwdoc["BODATE"].ToString())) ? (object)System.DBNull.Value : DateTime.Parse(rowwdoc["BODATE"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@BOEXECDATE", (string.IsNullOrWhiteSpace(rowwdoc["BOEXECDATE"].ToString())) ? (object)System.DBNull.Value : DateTime.Parse(rowwdoc["BOEXECDATE"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@BOSHIPDATE", (string.IsNullOrWhiteSpace(rowwdoc["BOSHIPDATE"].ToString())) ? (object)System.DBNull.Value : DateTime.Parse(rowwdoc["BOSHIPDATE"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@DESCRIPTION", (!string.IsNullOrWhiteSpace(rowwdoc["DESCRIPTION"].ToString())) ? (object)rowwdoc["DESCRIPTION"].ToString() : System.DBNull.Value));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@COUNTNUM", (!string.IsNullOrWhiteSpace(rowwdoc["COUNTNUM"].ToString())) ? (object)rowwdoc["COUNTNUM"].ToString() : System.DBNull.Value));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@String0", (!string.IsNullOrWhiteSpace(rowwdoc["String0"].ToString())) ? (object)rowwdoc["String0"].ToString() : System.DBNull.Value));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@String1", (!string.IsNullOrWhiteSpace(rowwdoc["String1"].ToString())) ? (object)rowwdoc["String1"].ToString() : System.DBNull.Value));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@String2", (!string.IsNullOrWhiteSpace(rowwdoc["String2"].ToString())) ? (object)rowwdoc["String2"].ToString() : System.DBNull.Value));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@String3", (!string.IsNullOrWhiteSpace(rowwdoc["String3"].ToString())) ? (object)rowwdoc["String3"].ToString() : System.DBNull.Value));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@String4", (!string.IsNullOrWhiteSpace(rowwdoc["String4"].ToString())) ? (object)rowwdoc["String4"].ToString() : System.DBNull.Value));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@String5", (!string.IsNullOrWhiteSpace(rowwdoc["String5"].ToString())) ? (object)rowwdoc["String5"].ToString() : System.DBNull.Value));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@String6", (!string.IsNullOrWhiteSpace(rowwdoc["String6"].ToString())) ? (object)rowwdoc["String6"].ToString() : System.DBNull.Value));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@Number0", (string.IsNullOrWhiteSpace(rowwdoc["Number0"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(rowwdoc["Number0"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@Number1", (string.IsNullOrWhiteSpace(rowwdoc["Number1"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(rowwdoc["Number1"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@Number2", (string.IsNullOrWhiteSpace(rowwdoc["Number2"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(rowwdoc["Number2"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@Number3", (string.IsNullOrWhiteSpace(rowwdoc["Number3"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(rowwdoc["Number3"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@Number4", (string.IsNullOrWhiteSpace(rowwdoc["Number4"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(rowwdoc["Number4"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@Number5", (string.IsNullOrWhiteSpace(rowwdoc["Number5"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(rowwdoc["Number5"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@Number6", (string.IsNullOrWhiteSpace(rowwdoc["Number6"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(rowwdoc["Number6"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@Date0", (string.IsNullOrWhiteSpace(rowwdoc["Date0"].ToString())) ? (object)System.DBNull.Value : DateTime.Parse(rowwdoc["Date0"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@Date1", (string.IsNullOrWhiteSpace(rowwdoc["Date1"].ToString())) ? (object)System.DBNull.Value : DateTime.Parse(rowwdoc["Date1"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@Date2", (string.IsNullOrWhiteSpace(rowwdoc["Date2"].ToString())) ? (object)System.DBNull.Value : DateTime.Parse(rowwdoc["Date2"].ToString())));
                                                    // Boolean columns accept the text forms "True" and
                                                    // "False" that a bit column produces. Any other text
                                                    // throws, and the per-document catch logs the
                                                    // document.
                                                    sqlcommand.Parameters.Add(new SqlParameter("@Bool0", (string.IsNullOrWhiteSpace(rowwdoc["bool0"].ToString())) ? (object)System.DBNull.Value : bool.Parse(rowwdoc["bool0"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@Bool1", (string.IsNullOrWhiteSpace(rowwdoc["bool1"].ToString())) ? (object)System.DBNull.Value : bool.Parse(rowwdoc["bool1"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@Bool2", (string.IsNullOrWhiteSpace(rowwdoc["bool2"].ToString())) ? (object)System.DBNull.Value : bool.Parse(rowwdoc["bool2"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@Bool3", (string.IsNullOrWhiteSpace(rowwdoc["Bool3"].ToString())) ? (object)System.DBNull.Value : bool.Parse(rowwdoc["Bool3"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@Bool4", (string.IsNullOrWhiteSpace(rowwdoc["Bool4"].ToString())) ? (object)System.DBNull.Value : bool.Parse(rowwdoc["Bool4"].ToString())));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@Bool5", (string.IsNullOrWhiteSpace(rowwdoc["Bool5"].ToString())) ? (object)System.DBNull.Value : bool.Parse(rowwdoc["Bool5"].ToString())));
                                                    // BOID and BOCODE link the WMS header back to the
                                                    // back-office document. BOID is the value the
                                                    // existence check at the top of the loop searches
                                                    // for.
                                                    sqlcommand.Parameters.Add(new SqlParameter("@BOID", (!string.IsNullOrWhiteSpace(rowwdoc["BOID"].ToString())) ? (object)rowwdoc["BOID"].ToString() : System.DBNull.Value));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@BOCODE", (!string.IsNullOrWhiteSpace(rowwdoc["BOCODE"].ToString())) ? (object)rowwdoc["BOCODE"].ToString() : System.DBNull.Value));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@CreatedUsername", (!string.IsNullOrWhiteSpace(rowwdoc["CreatedUsername"].ToString())) ? (object)rowwdoc["CreatedUsername"].ToString() : System.DBNull.Value));
                                                    sqlcommand.Parameters.Add(new SqlParameter("@Origin", (!string.IsNullOrWhiteSpace(rowwdoc["Origin"].ToString())) ? (object)rowwdoc["Origin"].ToString() : System.DBNull.Value));
                                                    sqlmobile.Open();
                                                    // The returned identity is kept as text in
                                                    // newINSERTID.
                                                    newINSERTID = sqlcommand.ExecuteScalar().ToString();
                                                    sqlmobile.Close();
                                                }
                                            }

                                            // Writes every row of the final dtWDOD, including
                                            // component rows from set expansion, under the new
                                            // header. countwdod stays 0 unless line merging is on,
                                            // so without merging each row becomes its own WDOD
                                            // line.
                                            foreach (DataRow row in dtWDOD.Rows)
                                            {
                                                int countwdod = 0;
                                                // With merging on, the line is first looked up by
                                                // header, item, set, lot and serial number. A match
                                                // sends the row to the update branch, which adds its
                                                // quantities to the existing line. Two rows of one
                                                // item without lot or serial, with ITEMS 2 and 3,
                                                // end as one WDOD line with ITEMS 5.
                                                if (mergelines == true)
                                                {
                                                    using (SqlConnection sqlmobile = new Connection().MobileConnection())
                                                    {
                                                        SqlCommand cmd = new SqlCommand();
                                                        cmd.Connection = sqlmobile;
                                                        using (SqlCommand sqlcommand = cmd)
                                                        {
                                                            sqlcommand.Connection = sqlmobile;
                                                            sqlcommand.CommandText = "select count(*) from wdod where wdocid=@wdocid and stoid=@stoid ";
                                                            // Each optional key is matched with IS NULL when
                                                            // empty, because an equality test against NULL never
                                                            // matches, and with a parameter otherwise.
                                                            // Parameters are added only for the clauses that use
                                                            // them.
                                                            if (string.IsNullOrEmpty(row["SETID"].ToString()))
                                                                sqlcommand.CommandText += " and setid is null";
                                                            else
                                                            {
                                                                sqlcommand.CommandText += " and SETID=@SETID";
                                                                sqlcommand.Parameters.Add(new SqlParameter("@SETID", row["SETID"].ToString()));
                                                            }
                                                            if (string.IsNullOrEmpty(row["LOTID"].ToString()))
                                                                sqlcommand.CommandText += " and lotid is null";
                                                            else
                                                            {
                                                                sqlcommand.CommandText += " and LOTID=@LOTID";
                                                                sqlcommand.Parameters.Add(new SqlParameter("@LOTID", row["LOTID"].ToString()));
                                                            }
                                                            if (string.IsNullOrEmpty(row["SNID"].ToString()))
                                                                sqlcommand.CommandText += " and SNID is null";
                                                            else
                                                            {
                                                                sqlcommand.CommandText += " and SNID=@SNID";
                                                                sqlcommand.Parameters.Add(new SqlParameter("@SNID", row["SNID"].ToString()));
                                                            }
                                                            // @WDOCID and @STOID are added after the dynamic
                                                            // clauses; SqlClient binds parameters by name, so
                                                            // their position in the collection does not matter.
                                                            sqlcommand.Parameters.Add(new SqlParameter("@WDOCID", long.Parse(newINSERTID)));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@STOID", (string.IsNullOrWhiteSpace(row["STOID"].ToString())) ? (object)System.DBNull.Value : CommonFunctions.getMOBID("STO", row["STOID"].ToString())));
                                                            sqlmobile.Open();
                                                            countwdod = int.Parse(sqlcommand.ExecuteScalar().ToString());
                                                            sqlmobile.Close();
                                                        }
                                                    }
                                                }
                                                if (countwdod == 0)
                                                {
                                                    using (SqlConnection sqlmobile = new Connection().MobileConnection())
                                                    {
                                                        SqlCommand cmd = new SqlCommand();
                                                        cmd.Connection = sqlmobile;
                                                        using (SqlCommand sqlcommand = cmd)
                                                        {
                                                            sqlcommand.Connection = sqlmobile;
                                                            // Inserts a new line under the new header. DELETED
                                                            // is 0, TTSID is the fixed value 1 and CDATE is the
                                                            // server time. Item, warehouse, lot and serial ids
                                                            // are translated with getMOBID, while SETID and the
                                                            // shelf ids are already WMS ids and go in as they
                                                            // are.
                                                            sqlcommand.CommandText = " INSERT INTO [dbo].[WDOD]([WDOCID],[STOID],[WSTOID],[WSTOID2],[ITEMS],[ITEMSB],[ITEMSSPECIAL],[PRICE],[DELETED],[WARID],[DISCOUNT_A],[DISCOUNT],[FPA],[TTSID],[NOTES],[NOTES2],[PNOTES],[LOTID],[SNID],[SETID],[CDATE],STRING0,STRING1,STRING2,NUMBER0,NUMBER1,NUMBER2,DATE0,DATE1,DATE2,BOOL0,BOOL1,BOOL2,BOID)  VALUES (@WDOCID,@STOID,@WSTOID,@WSTOID2,@ITEMS,@ITEMSB,@ITEMSSPECIAL,@PRICE,0,@WarID,@DiscountA,@Discount,@FPA,1, @NOTES,@NOTES2,@PNOTES,@LOTID,@SNID,@SETID,GETDATE(),@STRING0,@STRING1,@STRING2,@NUMBER0,@NUMBER1,@NUMBER2,@DATE0,@DATE1,@DATE2,@BOOL0,@BOOL1,@BOOL2,@BOID);";
                                                            sqlcommand.Parameters.Add(new SqlParameter("@WDOCID", long.Parse(newINSERTID)));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@STOID", (string.IsNullOrWhiteSpace(row["STOID"].ToString())) ? (object)System.DBNull.Value : CommonFunctions.getMOBID("STO", row["STOID"].ToString())));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@ITEMS", (string.IsNullOrWhiteSpace(row["ITEMS"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(row["ITEMS"].ToString())));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@ITEMSB", (string.IsNullOrWhiteSpace(row["ITEMSB"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(row["ITEMSB"].ToString())));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@ITEMSSPECIAL", (string.IsNullOrWhiteSpace(row["ITEMSSPECIAL"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(row["ITEMSSPECIAL"].ToString())));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@PRICE", (string.IsNullOrWhiteSpace(row["PRICE"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(row["PRICE"].ToString())));
                                                            // Each line carries its own warehouse, translated
                                                            // from the line's WarID, separately from the
                                                            // header's WARID.
                                                            sqlcommand.Parameters.Add(new SqlParameter("@WarID", (string.IsNullOrWhiteSpace(row["WarID"].ToString())) ? (object)System.DBNull.Value : CommonFunctions.getMOBID("War", row["WarID"].ToString())));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@Discount", (string.IsNullOrWhiteSpace(row["Discount"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(row["Discount"].ToString())));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@DiscountA", (string.IsNullOrWhiteSpace(row["Discount_A"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(row["Discount_A"].ToString())));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@FPA", (string.IsNullOrWhiteSpace(row["FPA"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(row["FPA"].ToString())));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@NOTES", (!string.IsNullOrWhiteSpace(row["NOTES"].ToString())) ? (object)row["NOTES"].ToString() : System.DBNull.Value));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@NOTES2", (!string.IsNullOrWhiteSpace(row["NOTES2"].ToString())) ? (object)row["NOTES2"].ToString() : System.DBNull.Value));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@PNOTES", (!string.IsNullOrWhiteSpace(row["PNOTES"].ToString())) ? (object)row["PNOTES"].ToString() : System.DBNull.Value));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@LOTID", (string.IsNullOrWhiteSpace(row["LOTID"].ToString())) ? (object)System.DBNull.Value : CommonFunctions.getMOBID("LOT", row["LOTID"].ToString())));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@SNID", (string.IsNullOrWhiteSpace(row["SNID"].ToString())) ? (object)System.DBNull.Value : CommonFunctions.getMOBID("SerialNumber", row["SNID"].ToString())));
                                                            // Shelf ids are sent only when the flow enables
                                                            // default shelves. When it does not, the columns
                                                            // were never filled, and NULL is written either way.
                                                            sqlcommand.Parameters.Add(new SqlParameter("@WSTOID", (isDefaultShelfAllowed == true && !string.IsNullOrWhiteSpace(row["WSTOID"].ToString())) ? (object)row["WSTOID"].ToString() : System.DBNull.Value));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@WSTOID2", (isDefaultShelfAllowed == true && !string.IsNullOrWhiteSpace(row["WSTOID2"].ToString())) ? (object)row["WSTOID2"].ToString() : System.DBNull.Value));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@SETID", (!string.IsNullOrWhiteSpace(row["SETID"].ToString())) ? (object)row["SETID"].ToString() : System.DBNull.Value));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@STRING0", (!string.IsNullOrWhiteSpace(row["STRING0"].ToString())) ? (object)row["STRING0"].ToString() : System.DBNull.Value));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@STRING1", (!string.IsNullOrWhiteSpace(row["STRING1"].ToString())) ? (object)row["STRING1"].ToString() : System.DBNull.Value));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@STRING2", (!string.IsNullOrWhiteSpace(row["STRING2"].ToString())) ? (object)row["STRING2"].ToString() : System.DBNull.Value));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@NUMBER0", (string.IsNullOrWhiteSpace(row["NUMBER0"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(row["NUMBER0"].ToString())));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@NUMBER1", (string.IsNullOrWhiteSpace(row["NUMBER1"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(row["NUMBER1"].ToString())));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@NUMBER2", (string.IsNullOrWhiteSpace(row["NUMBER2"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(row["NUMBER2"].ToString())));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@DATE0", (string.IsNullOrWhiteSpace(row["DATE0"].ToString())) ? (object)System.DBNull.Value : DateTime.Parse(row["DATE0"].ToString())));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@DATE1", (string.IsNullOrWhiteSpace(row["DATE1"].ToString())) ? (object)System.DBNull.Value : DateTime.Parse(row["DATE1"].ToString())));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@DATE2", (string.IsNullOrWhiteSpace(row["DATE2"].ToString())) ? (object)System.DBNull.Value : DateTime.Parse(row["DATE2"].ToString())));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@BOOL0", (string.IsNullOrWhiteSpace(row["BOOL0"].ToString())) ? (object)System.DBNull.Value : bool.Parse(row["BOOL0"].ToString())));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@BOOL1", (string.IsNullOrWhiteSpace(row["BOOL1"].ToString())) ? (object)System.DBNull.Value : bool.Parse(row["BOOL1"].ToString())));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@BOOL2", (string.IsNullOrWhiteSpace(row["BOOL2"].ToString())) ? (object)System.DBNull.Value : bool.Parse(row["BOOL2"].ToString())));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@BOID", (!string.IsNullOrWhiteSpace(row["BOID"].ToString())) ? (object)row["BOID"].ToString() : System.DBNull.Value));
                                                            sqlmobile.Open();
                                                            sqlcommand.ExecuteNonQuery();
                                                            sqlmobile.Close();
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    using (SqlConnection sqlmobile = new Connection().MobileConnection())
                                                    {
                                                        SqlCommand cmd = new SqlCommand();
                                                        cmd.Connection = sqlmobile;
                                                        using (SqlCommand sqlcommand = cmd)
                                                        {
                                                            sqlcommand.Connection = sqlmobile;
                                                            // Adds this row's quantities to the matching line,
                                                            // using the same key that the count query built. In
                                                            // SQL a column plus NULL gives NULL, so a blank
                                                            // ITEMSB or ITEMSSPECIAL, sent as DBNull, leaves
                                                            // that total NULL. The price, discounts and notes of
                                                            // the later row are not carried over.
                                                            sqlcommand.CommandText = " update [dbo].[WDOD] set [ITEMS]=[ITEMS]+@ITEMS,[ITEMSB]=[ITEMSB]+@ITEMSB,[ITEMSSPECIAL]=[ITEMSSPECIAL]+@ITEMSSPECIAL where [WDOCID]=@WDOCID and [STOID]=@STOID";
                                                            if (string.IsNullOrEmpty(row["SETID"].ToString()))
                                                                sqlcommand.CommandText += " and setid is null";
                                                            else
                                                            {
                                                                sqlcommand.CommandText += " and SETID=@SETID";
                                                                sqlcommand.Parameters.Add(new SqlParameter("@SETID", row["SETID"].ToString()));
                                                            }
                                                            if (string.IsNullOrEmpty(row["LOTID"].ToString()))
                                                                sqlcommand.CommandText += " and lotid is null";
                                                            else
                                                            {
                                                                sqlcommand.CommandText += " and LOTID=@LOTID";
                                                                sqlcommand.Parameters.Add(new SqlParameter("@LOTID", row["LOTID"].ToString()));
                                                            }
                                                            if (string.IsNullOrEmpty(row["SNID"].ToString()))
                                                                sqlcommand.CommandText += " and SNID is null";
                                                            else
                                                            {
                                                                sqlcommand.CommandText += " and SNID=@SNID";
                                                                sqlcommand.Parameters.Add(new SqlParameter("@SNID", row["SNID"].ToString()));
                                                            }
                                                            sqlcommand.Parameters.Add(new SqlParameter("@WDOCID", long.Parse(newINSERTID)));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@STOID", (string.IsNullOrWhiteSpace(row["STOID"].ToString())) ? (object)System.DBNull.Value : CommonFunctions.getMOBID("STO", row["STOID"].ToString())));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@ITEMS", (string.IsNullOrWhiteSpace(row["ITEMS"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(row["ITEMS"].ToString())));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@ITEMSB", (string.IsNullOrWhiteSpace(row["ITEMSB"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(row["ITEMSB"].ToString())));
                                                            sqlcommand.Parameters.Add(new SqlParameter("@ITEMSSPECIAL", (string.IsNullOrWhiteSpace(row["ITEMSSPECIAL"].ToString())) ? (object)System.DBNull.Value : decimal.Parse(row["ITEMSSPECIAL"].ToString())));
                                                            sqlmobile.Open();
                                                            sqlcommand.ExecuteNonQuery();
                                                            sqlmobile.Close();
                                                        }
                                                    }
                                                }
                                            }
                                            // UpdateWST runs once, after every line is written. It
                                            // receives the final dtWDOD, the mobile id of the
                                            // header's WARID as text, and the flow's WDOTID. An
                                            // exception here skips the back-office record and the
                                            // printing below, while the WDOC and WDOD rows already
                                            // written remain.
                                            UpdateWST(dtWDOD, CommonFunctions.getMOBID("WAR", rowwdoc["WARID"].ToString()).ToString(), dtwdot.Rows[0]["WDOTID"].ToString());
                                            using (SqlConnection sqlmobile = new Connection().BackOfficeConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = sqlmobile;
                                                // Marks the document in the back office by inserting
                                                // its BOID into ZW_TEMPDOC_INWMS with a new
                                                // server-generated id and the current time. This is
                                                // reached only when the header, every line and
                                                // UpdateWST succeeded.
                                                cmd.CommandText = "insert into ZW_TEMPDOC_INWMS (ID,DOCID,InsertDate) values (newid(),@DOCID,getdate())";
                                                cmd.Parameters.Add(new SqlParameter("@DOCID", rowwdoc["BOID"].ToString()));
                                                sqlmobile.Open();
                                                cmd.ExecuteNonQuery();
                                                sqlmobile.Close();
                                            }
                                            // Printing happens only when the flow row names both a
                                            // form and a printer. The form file is taken from the
                                            // CrystalReports folder under the application's base
                                            // directory whatever its kind. A name ending in .rpt
                                            // goes to Crystal Reports, and any other name goes to
                                            // PrintDevexpress.
                                            if (!string.IsNullOrEmpty(dtwdot.Rows[0]["PrintForm"].ToString()) && !string.IsNullOrEmpty(dtwdot.Rows[0]["Printer"].ToString()))
                                            {
                                                if (dtwdot.Rows[0]["PrintForm"].ToString().EndsWith(".rpt"))
                                                {
                                                    CrystalDecisions.Shared.HTMLFormatOptions htmlformatoptions = new CrystalDecisions.Shared.HTMLFormatOptions();
                                                    CrystalDecisions.CrystalReports.Engine.ReportDocument report = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                                                    // ReportDocument.Load reads the .rpt file from disk.
                                                    // A missing file throws, and the per-document catch
                                                    // logs it after the import itself has already
                                                    // completed.
                                                    report.Load(AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\" + dtwdot.Rows[0]["PrintForm"].ToString());

                                                    // The report logs on with the user id and password
                                                    // of the first MobileConnection row in the
                                                    // connection settings held by ReadXml, trimmed of
                                                    // surrounding spaces.
                                                    DataRow mobileconnectionrow = ReadXml.Connection.Tables["MobileConnection"].Rows[0];
                                                    report.SetDatabaseLogon(mobileconnectionrow["UserID"].ToString().Trim(), mobileconnectionrow["Password"].ToString().Trim());

                                                    // The first report parameter receives the new WDOC
                                                    // id, so the report prints the document just
                                                    // created.
                                                    report.SetParameterValue(0, newINSERTID);
                                                    CrystalDecisions.Shared.ExportOptions expopt = report.ExportOptions;

                                                    expopt.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;

                                                    expopt.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;

                                                    expopt.FormatOptions = htmlformatoptions;
                                                    report.PrintOptions.PrinterName = dtwdot.Rows[0]["Printer"].ToString();

                                                    // PrintToPrinter sends one collated copy to the
                                                    // flow's printer; a start page and end page of 0
                                                    // select all pages.
                                                    report.PrintToPrinter(1, true, 0, 0);
                                                    // Close releases the loaded report document.
                                                    report.Close();
                                                }
                                                else
                                                {
                                                    // Non-Crystal forms are handed to PrintDevexpress
                                                    // with the full path, the flow's printer, the new
                                                    // WDOC id and a copy count of 1.
                                                    PrintDevexpress(AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\" + dtwdot.Rows[0]["PrintForm"].ToString(), dtwdot.Rows[0]["Printer"].ToString(), newINSERTID, 1);
                                                }

                                            }
                                        }
                                        else
                                        {
                                            // With no flow, the document's zw_tempdoc2 row,
                                            // matched by BOID, gets sent=0, and a missing-flow
                                            // message is logged under this BOID. Nothing is
                                            // written to WMS on this path.
                                            using (SqlConnection sqlmobile = new Connection().BackOfficeConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = sqlmobile;
                                                using (SqlCommand sqlcommand = cmd)
                                                {
                                                    sqlcommand.CommandText = "UPDATE zw_tempdoc2 set sent=0 where boid=@boid";
                                                    sqlcommand.Parameters.Add(new SqlParameter("@boid", rowwdoc["BOID"].ToString()));
                                                    sqlmobile.Open();
                                                    sqlcommand.ExecuteNonQuery();
                                                    sqlmobile.Close();
                                                }
                                            }

                                            SetError.NewError("SyncBO2WMS", "WDOCID:" + rowwdoc["BOID"].ToString() + ":" + "Δεν έχει δηλωθεί ροή για αυτόν τον τύπο παραστατικού με αυτή την σειρά!",
                                                "Δεν έχει δηλωθεί ροή για αυτόν τον τύπο παραστατικού με αυτή την σειρά!");

                                        }

                                    }
                                    else
                                    {
                                        // The document already exists in WMS: its zw_tempdoc2 row
                                        // is deleted by BOID, and nothing else is written.
                                        using (SqlConnection sqlmobile = new Connection().BackOfficeConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = sqlmobile;
                                            using (SqlCommand sqlcommand = cmd)
                                            {
                                                sqlcommand.CommandText = "delete from zw_tempdoc2 where boid=@boid";
                                                sqlcommand.Parameters.Add(new SqlParameter("@boid", rowwdoc["BOID"].ToString()));
                                                sqlmobile.Open();
                                                sqlcommand.ExecuteNonQuery();
                                                sqlmobile.Close();
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Logs the full exception text, including the stack trace,
                                    // together with the document's BOID, and echoes the message
                                    // and stack to the console. The loop then continues with the
                                    // next header.
                                    SetError.NewError("SyncBO2WMS", "WDOCID:" + rowwdoc["BOID"].ToString() + ":" + ex, ex.Message);
                                    Console.WriteLine(ex.Message);
                                    Console.WriteLine(ex.StackTrace);
                                }

                            }
                            // Reached after the last header whether or not its documents
                            // succeeded, so the next call can start a new pass.
                            isBO2WMSBusy = false;
                        }
                        catch (Exception ex)
                        {
                            // This catch sees only failures outside the per-document handler,
                            // chiefly while loading dtWDOC. It logs the failure and frees the
                            // guard so later calls are not blocked.
                            Console.WriteLine(ex);

                            SetError.NewError("SyncBO2WMS", ex, ex.Message);
                            isBO2WMSBusy = false;
                        }


                    });
                }
            }
            catch (Exception ex)
            {
                // The outer catch covers anything raised while checking the guard or starting the
                // task, and it also resets the flag so later calls can run.
                Console.WriteLine(ex);
                SetError.NewError("SyncBO2WMS", ex, ex.Message);
                isBO2WMSBusy = false;
            }
        }
    }
}
