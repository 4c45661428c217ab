/*
 * Moves documents waiting in the Oracle back-office queue (zw_tempdoc rows with sent=1) into the
 * SQL Server mobile database as a WDOC header with WDOD lines. SyncBO2WMS uses the static
 * isBO2WMSBusy flag so only one run starts at a time, and it does all its work on a thread-pool
 * task. Each queued row has its own try block, so a failure skips only that row and the rest still
 * run. A row whose BOID already has a WDOC is deleted from the queue, and a row with no active
 * BO2WMS rule gets sent=0. Every other row has its set items expanded and its default shelves
 * checked, is written in one transaction, is recorded in ZW_TEMPDOC_INWMS and may be printed.
 */
using TalriRel.Functions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Oracle.ManagedDataAccess.Client;
using System.Data.SqlClient;
using System.Data;
using System.Xml.Linq;
using System.Net.Mail;
using TalriRel.Connections;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Drawing.Printing;
using TalriRel.Settings;
using DevExpress.XtraReports.UI;
using MoreLinq;

namespace TalriRel.Functions
{
    partial class SENSynchronisation
    {
        /// <summary>
        /// Fire-and-forget entry point. Because the method is async void, callers cannot await it
        /// or catch its exceptions, so each failure path logs through SetError.NewError and clears
        /// the busy flag itself. A call made while an earlier run is still working returns at once
        /// and does nothing.
        /// </summary>
        public async static void SyncBO2WMS()
        {
            try
            {
                // The flag is set before the task starts and is cleared only after the whole queue
                // has been walked or the task has failed, so overlapping calls do nothing until
                // then.
                if (!isBO2WMSBusy)
                {
                    isBO2WMSBusy = true;
                    // Every Oracle and SQL Server call below is synchronous. Task.Run moves them
                    // off the caller's thread, and the await only waits for the task to finish.
                    await Task.Run(() =>
                    {
                        try
                        {
                            DataTable DT = new DataTable();

                            // Loads the whole queue at once; Fill opens and closes the connection
                            // itself. Rows queued after this read wait for the next call.
                            using (OracleConnection conn = new Connection().BackOfficeOraConnection())
                            {
                                OracleCommand OCMD = new OracleCommand();
                                OCMD.Connection = conn;
                                OCMD.CommandText = "Select * from zw_tempdoc where sent=1";
                                using (OracleDataAdapter ODA = new OracleDataAdapter(OCMD))
                                {
                                    ODA.Fill(DT);
                                }
                            }

                            // Each queued document is handled on its own. An exception anywhere
                            // inside the per-row try is logged and the loop goes on to the next
                            // row; changes already made for the failed row stay in place.
                            foreach (DataRow row in DT.Rows)
                            {
                                int count = 0;
                                try
                                {
                                    using (SqlConnection connection = new Connection().MobileConnection())
                                    {
                                        using (SqlCommand cmd = new SqlCommand() { Connection = connection })
                                        {
                                            // Duplicate check on the back-office id. A WDOC that
                                            // already carries this BOID means the document was
                                            // transferred before, and the last else branch then
                                            // deletes the queue row instead of inserting it again.
                                            cmd.CommandText = "Select count(1) from wdoc where boid=@boid";
                                            cmd.Parameters.Add(new SqlParameter("@boid", row["BOID"].ToString()));
                                            connection.Open();
                                            // count(1) returns exactly one row, so ExecuteScalar
                                            // yields a number here, and zero means the document is
                                            // new to the mobile database.
                                            count = int.Parse(cmd.ExecuteScalar().ToString());
                                            connection.Close();
                                        }
                                    }
                                    if (count == 0)
                                    {
                                        DataTable dt1 = new DataTable();
                                        using (SqlConnection connection = new Connection().MobileConnection())
                                        {
                                            using (SqlCommand cmd = new SqlCommand() { Connection = connection })
                                            {
                                                // Finds the active transfer rule for the document's
                                                // back-office series and document type. The left
                                                // join keeps a rule that has no printer nickname;
                                                // its Printer is then null, which later just turns
                                                // printing off. Only the first matching rule is used
                                                // below.
                                                cmd.CommandText = "Select BO2WMS.*,a.Printer from BO2WMS left join printersnicknames a on a.id = BO2WMS.PrinterNickNameID where bo2wms.BOSERID=@BOSERID AND bo2wms.BODOTID=@BODOTID and bo2wms.ACTIVE = 1";
                                                cmd.Parameters.Add(new SqlParameter("@BOSERID", row["SERID"].ToString()));
                                                cmd.Parameters.Add(new SqlParameter("@BODOTID", row["DOTID"].ToString()));
                                                using (SqlDataAdapter sqlsqcon = new SqlDataAdapter(cmd))
                                                {
                                                    sqlsqcon.Fill(dt1);
                                                }
                                            }
                                        }
                                        // With no matching rule, control goes to the else branch
                                        // near the end, which sets sent=0 and logs the document.
                                        if (dt1 != null && dt1.Rows.Count > 0)
                                        {
                                            int WSERNUMBER = 0;
                                            using (SqlConnection connection = new Connection().MobileConnection())
                                            {
                                                using (SqlCommand cmd = new SqlCommand() { Connection = connection })
                                                {
                                                    // Reads the next number of the WMS series the rule
                                                    // points to. If no WSER row matches, ExecuteScalar
                                                    // returns null and the number starts at 1. For
                                                    // example, a stored NUMBER of 41 gives 42. Nothing
                                                    // in this method writes the new number back to WSER.
                                                    cmd.CommandText = "Select NUMBER+1 from WSER where ID=@WSERID";
                                                    cmd.Parameters.Add(new SqlParameter("@WSERID", dt1.Rows[0]["WSERID"].ToString()));
                                                    connection.Open();
                                                    WSERNUMBER = cmd.ExecuteScalar() == null ? 1 : int.Parse(cmd.ExecuteScalar().ToString());
                                                    connection.Close();
                                                }
                                            }
                                            // Switches for the rule's document type, taken from
                                            // WDOT. A missing WDOT row or an empty column leaves a
                                            // switch false. Otherwise the column's text goes to
                                            // bool.Parse, so it must read True or False.
                                            bool MergeLines = false, isDefaultShelfAllowed = false, AnylizeSetItemsFromBO = false;
                                            using (SqlConnection connection = new Connection().MobileConnection())
                                            {
                                                using (SqlCommand cmd = new SqlCommand() { Connection = connection })
                                                {
                                                    cmd.CommandText = "Select MergeLines,isDefaultShelfAllowed,AnylizeSetItemsFromBO from WDOT where ID=@WDOTID";
                                                    cmd.Parameters.Add(new SqlParameter("@WDOTID", dt1.Rows[0]["WDOTID"].ToString()));
                                                    DataTable WDOTtable = new DataTable();
                                                    using (SqlDataAdapter sqlsqcon = new SqlDataAdapter(cmd))
                                                    {
                                                        sqlsqcon.Fill(WDOTtable);
                                                    }
                                                    if (WDOTtable.Rows.Count > 0)
                                                    {
                                                        MergeLines = !string.IsNullOrEmpty(WDOTtable.Rows[0][0].ToString()) && bool.Parse(WDOTtable.Rows[0][0].ToString());
                                                        isDefaultShelfAllowed = !string.IsNullOrEmpty(WDOTtable.Rows[0][1].ToString()) && bool.Parse(WDOTtable.Rows[0][1].ToString());
                                                        AnylizeSetItemsFromBO = !string.IsNullOrEmpty(WDOTtable.Rows[0][2].ToString()) && bool.Parse(WDOTtable.Rows[0][2].ToString());
                                                    }
                                                }
                                            }
                                            DataTable DTD = new DataTable();
                                            using (OracleConnection conn = new Connection().BackOfficeOraConnection())
                                            {
                                                OracleCommand OCMD = new OracleCommand();
                                                OCMD.Connection = conn;
                                                // Loads the document's lines from the back-office
                                                // view, keyed by the queue row's BOID.
                                                OCMD.CommandText = "Select * from zw_vw_tempdod where ZW_TEMPDOCID=:ZW_TEMPDOCID";
                                                OCMD.Parameters.Add(new OracleParameter("@ZW_TEMPDOCID", row["BOID"].ToString()));
                                                using (OracleDataAdapter ODA = new OracleDataAdapter(OCMD))
                                                {
                                                    ODA.Fill(DTD);
                                                }
                                            }
                                            // Working columns that the steps below fill in. WSTOID
                                            // and WSTOID2 hold the default shelf for the first and
                                            // second warehouse, and SETID holds the mobile id of
                                            // the set a component line came from. Each stays empty
                                            // when its feature is off for this document type.
                                            DTD.Columns.Add("WSTOID");
                                            DTD.Columns.Add("WSTOID2");
                                            DTD.Columns.Add("SETID");
                                            // Gathers one message for each line that has no
                                            // default shelf. Any text here stops the whole
                                            // document before anything is written.
                                            string Err = "";
                                            if (AnylizeSetItemsFromBO)
                                            {
                                                // Loops over a copy because rows are removed from
                                                // DTD and added to it inside the loop. Component
                                                // rows added here are not in the copy, so they are
                                                // not expanded again, even if they are sets
                                                // themselves.
                                                foreach (DataRow r in DTD.Copy().Rows)
                                                {
                                                    DataTable dt = new DataTable();
                                                    using (SqlConnection connection = new Connection().MobileConnection())
                                                    {
                                                        using (SqlCommand cmd = new SqlCommand() { Connection = connection })
                                                        {
                                                            cmd.Connection = connection;
                                                            cmd.CommandText = "select setsto.*,sto.BOID from setsto inner join sto on sto.id=setsto.stoid where SETID=@SETID and setsto.active=1";
                                                            // The item's mobile id serves as the set id in
                                                            // setsto. A blank STOID sends NULL, and SETID=NULL
                                                            // matches no row, so such a line is left as it is.
                                                            cmd.Parameters.Add(new SqlParameter("@SETID", String.IsNullOrWhiteSpace(r["STOID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("STO", r["STOID"].ToString())));
                                                            using (SqlDataAdapter sqlsqcon = new SqlDataAdapter(cmd))
                                                            {
                                                                sqlsqcon.Fill(dt);
                                                            }
                                                        }
                                                    }
                                                    // A line whose item has active setsto rows counts as
                                                    // a set and is replaced by one line per component.
                                                    if (dt.Rows.Count > 0)
                                                    {
                                                        // r belongs to the copy, not to DTD, so the live row
                                                        // is found by its ID and removed. The copy was taken
                                                        // from DTD, so a match exists.
                                                        DTD.Rows.Remove(DTD.AsEnumerable().Where(x => x["ID"].ToString() == r["ID"].ToString()).First());
                                                        foreach (DataRow roww in dt.Rows)
                                                        {
                                                            DataRow sdr = DTD.NewRow();
                                                            // Each component line starts as a full copy of the
                                                            // set line, so it inherits the price, discounts,
                                                            // warehouse and notes. Only the four fields below
                                                            // are changed.
                                                            sdr.ItemArray = r.ItemArray.Clone() as object[];
                                                            // A fresh ID keeps the rows of DTD distinct, since
                                                            // several components come from the same set line.
                                                            sdr["ID"] = Guid.NewGuid();
                                                            sdr["STOID"] = roww["BOID"].ToString();
                                                            // The setsto quantity is given per set, so it is
                                                            // multiplied by the number of sets on the line. For
                                                            // example, 2 per set on a line of 3 sets gives 6.
                                                            sdr["ITEMS"] = double.Parse(roww["QUANTITY"].ToString()) * double.Parse(r["ITEMS"].ToString());
                                                            // Records the source set, so the merge step later
                                                            // keeps this line apart from a standalone line of
                                                            // the same item.
                                                            sdr["SETID"] = roww["SETID"].ToString();
                                                            DTD.Rows.Add(sdr);
                                                        }
                                                    }
                                                }
                                            }
                                            if (isDefaultShelfAllowed)
                                            {
                                                // For each line, looks for the item's default shelf
                                                // in the document's warehouse. WARID is compared
                                                // with war.boid, so the raw back-office id is used
                                                // here, not a mobile id.
                                                foreach (DataRow r in DTD.Rows)
                                                {
                                                    using (SqlConnection connection = new Connection().MobileConnection())
                                                    {
                                                        using (SqlCommand cmd = new SqlCommand() { Connection = connection })
                                                        {
                                                            cmd.CommandText = "select wsto.id,sto.code,sto.notes from wsto inner join shelf " +
                                                                " on wsto.shelfid=shelf.id inner join sto on wsto.stoid=sto.id inner join war on war.id=shelf.warid where wsto.stoid=@STOID and wsto.isdefault=1 and war.boid=@warboid";
                                                            cmd.Parameters.Add(new SqlParameter("@STOID", String.IsNullOrWhiteSpace(r["STOID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("STO", r["STOID"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@warboid", !string.IsNullOrWhiteSpace(row["WARID"].ToString()) ? row["WARID"].ToString() : (object)DBNull.Value));
                                                            DataTable dt = new DataTable();
                                                            using (SqlDataAdapter sqlsqcon = new SqlDataAdapter(cmd))
                                                            {
                                                                sqlsqcon.Fill(dt);
                                                            }
                                                            // With no default shelf, the same command reads sto
                                                            // by id to get the item's code and notes for the
                                                            // message. The @warboid parameter stays attached but
                                                            // this query does not use it.
                                                            if (dt.Rows.Count == 0)
                                                            {
                                                                cmd.CommandText = "select sto.code,sto.notes from sto where id=@STOID";
                                                                using (SqlDataAdapter sqlsqcon = new SqlDataAdapter(cmd))
                                                                {
                                                                    sqlsqcon.Fill(dt);
                                                                }
                                                                Err += "Το είδος " + dt.Rows[0]["code"].ToString() + "-" + dt.Rows[0]["notes"].ToString() + " δεν έχει προκαθορισμένο ράφι!" + Environment.NewLine;
                                                            }
                                                            else
                                                            {
                                                                // The first column of the first match, the wsto id,
                                                                // becomes the line's shelf for the first warehouse.
                                                                r["WSTOID"] = dt.Rows[0][0].ToString(); ;
                                                            }

                                                        }
                                                    }
                                                    // The second warehouse is checked only when the
                                                    // document has a WARID2. It fills WSTOID2 the same
                                                    // way and adds to the same error text.
                                                    if (!string.IsNullOrEmpty(row["WARID2"].ToString()))
                                                    {
                                                        using (SqlConnection connection = new Connection().MobileConnection())
                                                        {
                                                            using (SqlCommand cmd = new SqlCommand() { Connection = connection })
                                                            {
                                                                cmd.CommandText = "select wsto.id,sto.code,sto.notes from wsto inner join shelf " +
                                                                    " on wsto.shelfid=shelf.id inner join sto on wsto.stoid=sto.id inner join war on war.id=shelf.warid where wsto.stoid=@STOID and wsto.isdefault=1 and war.boid=@warboid";
                                                                cmd.Parameters.Add(new SqlParameter("@STOID", String.IsNullOrWhiteSpace(r["STOID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("STO", r["STOID"].ToString())));
                                                                cmd.Parameters.Add(new SqlParameter("@warboid", !string.IsNullOrWhiteSpace(row["WARID2"].ToString()) ? row["WARID2"].ToString() : (object)DBNull.Value));
                                                                DataTable dt = new DataTable();
                                                                using (SqlDataAdapter sqlsqcon = new SqlDataAdapter(cmd))
                                                                {
                                                                    sqlsqcon.Fill(dt);
                                                                }
                                                                if (dt.Rows.Count == 0)
                                                                {
                                                                    cmd.CommandText = "select sto.code,sto.notes from sto where id=@STOID";
                                                                    using (SqlDataAdapter sqlsqcon = new SqlDataAdapter(cmd))
                                                                    {
                                                                        sqlsqcon.Fill(dt);
                                                                    }
                                                                    Err += "Το είδος " + dt.Rows[0]["code"].ToString() + "-" + dt.Rows[0]["notes"].ToString() + " δεν έχει προκαθορισμένο ράφι!" + Environment.NewLine;
                                                                }
                                                                else
                                                                {
                                                                    r["WSTOID2"] = dt.Rows[0][0].ToString();
                                                                }

                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // Any line without a default shelf skips the whole
                                            // document. Nothing is inserted and the queue row
                                            // keeps sent=1, so later calls pick up the document
                                            // again until its shelves are set.
                                            if (!string.IsNullOrEmpty(Err))
                                            {
                                                SetError.NewError("SyncBO2WMS", row["BOID"].ToString() + ":" + Err, Err);
                                                continue;
                                            }

                                            using (SqlConnection connection = new Connection().MobileConnection())
                                            {
                                                using (SqlCommand cmd = new SqlCommand() { Connection = connection })
                                                {
                                                    // Inserts the header and returns its new identity
                                                    // through OUTPUT INSERTED.ID. DELETED, STATUS,
                                                    // IsEpikairopoiimeno, isCancelRules and isInProgress
                                                    // are fixed at 0, SENT at 1, and CDATE comes from
                                                    // the server clock.
                                                    cmd.CommandText = "INSERT INTO [dbo].[WDOC] (WDOTID,CUSID,MBSupplierID,SLMID,ADRID,MBSupplierSiteID,WARID,WARID2,MBShippingMethodID,PAYID,NOTES,TOTALVALUE,TOTALDISCOUNT,MBDiscountPercentage,BODATE,BOEXECDATE,BOSHIPDATE,WSERID,WSERNUMBER,DELETED,SENT,STATUS,DESCRIPTION,COUNTNUM,STRING0,STRING1,STRING2,STRING3,STRING4,STRING5,STRING6,NUMBER0,NUMBER1,NUMBER2,NUMBER3,NUMBER4,NUMBER5,NUMBER6,DATE0,DATE1,DATE2,BOOL0,BOOL1,BOOL2,BOOL3,BOOL4,BOOL5,BOID,BOCODE,IsEpikairopoiimeno,isCancelRules,isInProgress,CreatedUsername,Origin,CDATE)" +
                                                        " OUTPUT INSERTED.ID " +
                                                        " VALUES (@WDOTID,@CUSID,@MBSupplierID,@SLMID,@ADRID,@MBSupplierSiteID,@WARID,@WARID2,@MBShippingMethodID,@PAYID,@NOTES,@TOTALVALUE,@TOTALDISCOUNT,@MBDiscountPercentage,@BODATE,@BOEXECDATE,@BOSHIPDATE,@WSERID,@WSERNUMBER,0,1,0,@DESCRIPTION,@COUNTNUM,@STRING0,@STRING1,@STRING2,@STRING3,@STRING4,@STRING5,@STRING6,@NUMBER0,@NUMBER1,@NUMBER2,@NUMBER3,@NUMBER4,@NUMBER5,@NUMBER6,@DATE0,@DATE1,@DATE2,@BOOL0,@BOOL1,@BOOL2,@BOOL3,@BOOL4,@BOOL5,@BOID,@BOCODE,0,0,0,@CreatedUsername,@Origin,GETDATE());";

                                                    cmd.Parameters.Add(new SqlParameter("@WDotID", dt1.Rows[0]["WDOTID"].ToString()));
                                                    // Each back-office foreign key is turned into its
                                                    // mobile id by CommonFunctions.getMOBID with the
                                                    // table name. A blank source value becomes NULL
                                                    // without any lookup.
                                                    cmd.Parameters.Add(new SqlParameter("@CusID", String.IsNullOrWhiteSpace(row["CUSID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("CUS", row["CUSID"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@MBSupplierID", String.IsNullOrWhiteSpace(row["SupplierID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("mbsupplier", row["SupplierID"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@SLMID", String.IsNullOrWhiteSpace(row["slmid"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("slm", row["slmid"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@ADRID", String.IsNullOrWhiteSpace(row["ADRID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("adr", row["ADRID"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@MBSupplierSiteID", String.IsNullOrWhiteSpace(row["MBSupplierSiteID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("MBSupplierSite", row["MBSupplierSiteID"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@WARID", String.IsNullOrWhiteSpace(row["WARID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("WAR", row["WARID"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@WARID2", String.IsNullOrWhiteSpace(row["WARID2"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("WAR", row["WARID2"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@MBShippingMethodID", String.IsNullOrWhiteSpace(row["MBShippingMethodID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("MBShippingMethod", row["MBShippingMethodID"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@PAYID", String.IsNullOrWhiteSpace(row["PAYID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("PAY", row["PAYID"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@NOTES", !string.IsNullOrWhiteSpace(row["NOTES"].ToString()) ? row["NOTES"].ToString() : (object)DBNull.Value));
                                                    // Number, date and bool fields are parsed from their
                                                    // text. Blank text is sent as NULL. Text that does
                                                    // not parse throws here, before the connection
                                                    // opens, and the row catch logs it with nothing
                                                    // written.
                                                    cmd.Parameters.Add(new SqlParameter("@TOTALVALUE", String.IsNullOrWhiteSpace(row["TOTALVALUE"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["TOTALVALUE"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@TOTALDISCOUNT", String.IsNullOrWhiteSpace(row["TOTALDISCOUNT"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["TOTALDISCOUNT"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@MBDiscountPercentage", String.IsNullOrWhiteSpace(row["MBDiscountPercentage"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["MBDiscountPercentage"].ToString())));
                                                    // The series id and its next number come from the
                                                    // rule and from the WSER lookup above.
                                                    cmd.Parameters.Add(new SqlParameter("@WSERID", dt1.Rows[0]["WSERID"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@WSERNUMBER", WSERNUMBER));
                                                    cmd.Parameters.Add(new SqlParameter("@BODATE", String.IsNullOrWhiteSpace(row["BODATE"].ToString()) ? (object)DBNull.Value : DateTime.Parse(row["BODATE"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOEXECDATE", String.IsNullOrWhiteSpace(row["BOEXECDATE"].ToString()) ? (object)DBNull.Value : DateTime.Parse(row["BOEXECDATE"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOSHIPDATE", String.IsNullOrWhiteSpace(row["BOSHIPDATE"].ToString()) ? (object)DBNull.Value : DateTime.Parse(row["BOSHIPDATE"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@DESCRIPTION", !string.IsNullOrWhiteSpace(row["DESCRIPTION"].ToString()) ? row["DESCRIPTION"].ToString() : (object)DBNull.Value));
                                                    cmd.Parameters.Add(new SqlParameter("@COUNTNUM", !string.IsNullOrWhiteSpace(row["COUNTNUM"].ToString()) ? row["COUNTNUM"].ToString() : (object)DBNull.Value));
                                                    cmd.Parameters.Add(new SqlParameter("@String0", !string.IsNullOrWhiteSpace(row["String0"].ToString()) ? row["String0"].ToString() : (object)DBNull.Value));
                                                    cmd.Parameters.Add(new SqlParameter("@String1", !string.IsNullOrWhiteSpace(row["String1"].ToString()) ? row["String1"].ToString() : (object)DBNull.Value));
                                                    cmd.Parameters.Add(new SqlParameter("@String2", !string.IsNullOrWhiteSpace(row["String2"].ToString()) ? row["String2"].ToString() : (object)DBNull.Value));
                                                    cmd.Parameters.Add(new SqlParameter("@String3", !string.IsNullOrWhiteSpace(row["String3"].ToString()) ? row["String3"].ToString() : (object)DBNull.Value));
                                                    cmd.Parameters.Add(new SqlParameter("@String4", !string.IsNullOrWhiteSpace(row["String4"].ToString()) ? row["String4"].ToString() : (object)DBNull.Value));
                                                    cmd.Parameters.Add(new SqlParameter("@String5", !string.IsNullOrWhiteSpace(row["String5"].ToString()) ? row["String5"].ToString() : (object)DBNull.Value));
                                                    cmd.Parameters.Add(new SqlParameter("@String6", !string.IsNullOrWhiteSpace(row["String6"].ToString()) ? row["String6"].ToString() : (object)DBNull.Value));
                                                    cmd.Parameters.Add(new SqlParameter("@Number0", String.IsNullOrWhiteSpace(row["Number0"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["Number0"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Number1", String.IsNullOrWhiteSpace(row["Number1"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["Number1"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Number2", String.IsNullOrWhiteSpace(row["Number2"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["Number2"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Number3", String.IsNullOrWhiteSpace(row["Number3"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["Number3"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Number4", String.IsNullOrWhiteSpace(row["Number4"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["Number4"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Number5", String.IsNullOrWhiteSpace(row["Number5"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["Number5"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Number6", String.IsNullOrWhiteSpace(row["Number6"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["Number6"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Date0", String.IsNullOrWhiteSpace(row["Date0"].ToString()) ? (object)DBNull.Value : DateTime.Parse(row["Date0"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Date1", String.IsNullOrWhiteSpace(row["Date1"].ToString()) ? (object)DBNull.Value : DateTime.Parse(row["Date1"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Date2", String.IsNullOrWhiteSpace(row["Date2"].ToString()) ? (object)DBNull.Value : DateTime.Parse(row["Date2"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Bool0", String.IsNullOrWhiteSpace(row["bool0"].ToString()) ? (object)DBNull.Value : bool.Parse(row["bool0"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Bool1", String.IsNullOrWhiteSpace(row["bool1"].ToString()) ? (object)DBNull.Value : bool.Parse(row["bool1"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Bool2", String.IsNullOrWhiteSpace(row["bool2"].ToString()) ? (object)DBNull.Value : bool.Parse(row["bool2"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Bool3", String.IsNullOrWhiteSpace(row["Bool3"].ToString()) ? (object)DBNull.Value : bool.Parse(row["Bool3"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Bool4", String.IsNullOrWhiteSpace(row["Bool4"].ToString()) ? (object)DBNull.Value : bool.Parse(row["Bool4"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Bool5", String.IsNullOrWhiteSpace(row["Bool5"].ToString()) ? (object)DBNull.Value : bool.Parse(row["Bool5"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOID", !string.IsNullOrWhiteSpace(row["BOID"].ToString()) ? row["BOID"].ToString() : (object)DBNull.Value));
                                                    cmd.Parameters.Add(new SqlParameter("@BOCODE", !string.IsNullOrWhiteSpace(row["BOCODE"].ToString()) ? row["BOCODE"].ToString() : (object)DBNull.Value));
                                                    cmd.Parameters.Add(new SqlParameter("@CreatedUsername", !string.IsNullOrWhiteSpace(row["CreatedUsername"].ToString()) ? row["CreatedUsername"].ToString() : (object)DBNull.Value));
                                                    cmd.Parameters.Add(new SqlParameter("@Origin", !string.IsNullOrWhiteSpace(row["Origin"].ToString()) ? row["Origin"].ToString() : (object)DBNull.Value));
                                                    // The transaction starts only after every header
                                                    // parameter is built, so a parse failure above never
                                                    // leaves a transaction open.
                                                    connection.Open();
                                                    SqlTransaction tran = connection.BeginTransaction();
                                                    cmd.Transaction = tran;
                                                    // The new WDOC id, kept as text and parsed to long
                                                    // for each line command.
                                                    string id = cmd.ExecuteScalar().ToString();
                                                    // Lines are written one command at a time on the
                                                    // shared connection, inside the header's transaction,
                                                    // so a failure partway leaves no WDOC behind.
                                                    foreach (DataRow r in DTD.Rows)
                                                    {
                                                        int CountWDOD = 0;
                                                        // With MergeLines on, an existing WDOD for the same
                                                        // item in this document decides between insert and
                                                        // update. The count runs inside the transaction, so
                                                        // it sees lines written earlier in this loop.
                                                        if (MergeLines)
                                                        {
                                                            using (SqlCommand cmddod = new SqlCommand() { Connection = connection })
                                                            {
                                                                cmddod.Connection = connection;
                                                                cmddod.CommandText = "select count(*) from wdod where wdocid=@wdocid and stoid=@stoid ";
                                                                // An empty SETID has to be matched with IS NULL,
                                                                // because SETID=NULL is never true in SQL. This also
                                                                // keeps a standalone item and the same item from a
                                                                // set on separate lines.
                                                                if (string.IsNullOrEmpty(r["SETID"].ToString()))
                                                                    cmddod.CommandText += " and setid is null";
                                                                else
                                                                {
                                                                    cmddod.CommandText += " and SETID=@SETID";
                                                                    cmddod.Parameters.Add(new SqlParameter("@SETID", r["SETID"].ToString()));
                                                                }
                                                                cmddod.Parameters.Add(new SqlParameter("@WDOCID", long.Parse(id)));
                                                                cmddod.Parameters.Add(new SqlParameter("@STOID", String.IsNullOrWhiteSpace(r["STOID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("STO", r["STOID"].ToString())));
                                                                cmddod.Transaction = tran;
                                                                CountWDOD = int.Parse(cmddod.ExecuteScalar().ToString());
                                                            }

                                                        }
                                                        // CountWDOD stays 0 when merging is off, so in that
                                                        // case every line is inserted.
                                                        if (CountWDOD == 0)
                                                        {
                                                            using (SqlCommand cmddod = new SqlCommand() { Connection = connection })
                                                            {
                                                                cmddod.Connection = connection;
                                                                // TTSID is fixed at 1, DELETED at 0, and CDATE comes
                                                                // from the server clock.
                                                                cmddod.CommandText = " INSERT INTO [dbo].[WDOD]([WDOCID],[STOID],[WSTOID],[WSTOID2],[ITEMS],[ITEMSB],[ITEMSSPECIAL],[PRICE],[DELETED],[WARID],[DISCOUNT_A],[DISCOUNT],[FPA],[TTSID],[NOTES],[NOTES2],[PNOTES],[LOTID],[SETID],[CDATE])" +
                                                                " VALUES (@WDOCID,@STOID,@WSTOID,@WSTOID2,@ITEMS,@ITEMSB,@ITEMSSPECIAL,@PRICE,0,@WarID,@DiscountA,@Discount,@FPA,1, @NOTES,@NOTES2,@PNOTES,@LOTID,@SETID,GETDATE());";
                                                                cmddod.Parameters.Add(new SqlParameter("@WDOCID", long.Parse(id)));
                                                                cmddod.Parameters.Add(new SqlParameter("@STOID", String.IsNullOrWhiteSpace(r["STOID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("STO", r["STOID"].ToString())));
                                                                cmddod.Parameters.Add(new SqlParameter("@ITEMS", String.IsNullOrWhiteSpace(r["ITEMS"].ToString()) ? (object)DBNull.Value : decimal.Parse(r["ITEMS"].ToString())));
                                                                cmddod.Parameters.Add(new SqlParameter("@ITEMSB", String.IsNullOrWhiteSpace(r["ITEMSB"].ToString()) ? (object)DBNull.Value : decimal.Parse(r["ITEMSB"].ToString())));
                                                                cmddod.Parameters.Add(new SqlParameter("@ITEMSSPECIAL", String.IsNullOrWhiteSpace(r["ITEMSSPECIAL"].ToString()) ? (object)DBNull.Value : decimal.Parse(r["ITEMSSPECIAL"].ToString())));
                                                                cmddod.Parameters.Add(new SqlParameter("@PRICE", String.IsNullOrWhiteSpace(r["PRICE"].ToString()) ? (object)DBNull.Value : decimal.Parse(r["PRICE"].ToString())));
                                                                // The line's own warehouse is mapped to its mobile
                                                                // id apart from the header's.
                                                                cmddod.Parameters.Add(new SqlParameter("@WarID", String.IsNullOrWhiteSpace(r["WarID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("War", r["WarID"].ToString())));
                                                                cmddod.Parameters.Add(new SqlParameter("@Discount", String.IsNullOrWhiteSpace(r["Discount"].ToString()) ? (object)DBNull.Value : decimal.Parse(r["Discount"].ToString())));
                                                                cmddod.Parameters.Add(new SqlParameter("@DiscountA", String.IsNullOrWhiteSpace(r["Discount_A"].ToString()) ? (object)DBNull.Value : decimal.Parse(r["Discount_A"].ToString())));
                                                                cmddod.Parameters.Add(new SqlParameter("@FPA", String.IsNullOrWhiteSpace(r["FPA"].ToString()) ? (object)DBNull.Value : decimal.Parse(r["FPA"].ToString())));
                                                                cmddod.Parameters.Add(new SqlParameter("@NOTES", !string.IsNullOrWhiteSpace(r["NOTES"].ToString()) ? r["NOTES"].ToString() : (object)DBNull.Value));
                                                                cmddod.Parameters.Add(new SqlParameter("@NOTES2", !string.IsNullOrWhiteSpace(r["NOTES2"].ToString()) ? r["NOTES2"].ToString() : (object)DBNull.Value));
                                                                cmddod.Parameters.Add(new SqlParameter("@PNOTES", !string.IsNullOrWhiteSpace(r["PNOTES"].ToString()) ? r["PNOTES"].ToString() : (object)DBNull.Value));
                                                                cmddod.Parameters.Add(new SqlParameter("@LOTID", String.IsNullOrWhiteSpace(r["LOTID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("LOT", r["LOTID"].ToString())));
                                                                // The shelf ids are already mobile wsto ids from the
                                                                // shelf lookup. They are stored only when default
                                                                // shelves are enabled for the document type.
                                                                cmddod.Parameters.Add(new SqlParameter("@WSTOID", isDefaultShelfAllowed && !string.IsNullOrWhiteSpace(r["WSTOID"].ToString()) ? r["WSTOID"].ToString() : (object)DBNull.Value));
                                                                cmddod.Parameters.Add(new SqlParameter("@WSTOID2", isDefaultShelfAllowed && !string.IsNullOrWhiteSpace(r["WSTOID2"].ToString()) ? r["WSTOID2"].ToString() : (object)DBNull.Value));
                                                                cmddod.Parameters.Add(new SqlParameter("@SETID", !string.IsNullOrWhiteSpace(r["SETID"].ToString()) ? r["SETID"].ToString() : (object)DBNull.Value));

                                                                cmddod.Transaction = tran;
                                                                cmddod.ExecuteNonQuery();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            using (SqlCommand cmddod = new SqlCommand() { Connection = connection })
                                                            {
                                                                cmddod.Connection = connection;
                                                                // Adds this line's quantities to the matching WDOD.
                                                                // For example, a stored ITEMS of 2 plus a new line
                                                                // of 3 gives 5. The later line's price, discounts,
                                                                // shelves and notes are not applied.
                                                                cmddod.CommandText = " update [dbo].[WDOD] set [ITEMS]=[ITEMS]+@ITEMS,[ITEMSB]=[ITEMSB]+@ITEMSB,[ITEMSSPECIAL]=[ITEMSSPECIAL]+@ITEMSSPECIAL where [WDOCID]=@WDOCID and [STOID]=@STOID";
                                                                if (string.IsNullOrEmpty(r["SETID"].ToString()))
                                                                    cmddod.CommandText += " and setid is null";
                                                                else
                                                                {
                                                                    cmddod.CommandText += " and SETID=@SETID";
                                                                    cmddod.Parameters.Add(new SqlParameter("@SETID", r["SETID"].ToString()));
                                                                }
                                                                cmddod.Parameters.Add(new SqlParameter("@WDOCID", long.Parse(id)));
                                                                cmddod.Parameters.Add(new SqlParameter("@STOID", String.IsNullOrWhiteSpace(r["STOID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("STO", r["STOID"].ToString())));
                                                                cmddod.Parameters.Add(new SqlParameter("@ITEMS", String.IsNullOrWhiteSpace(r["ITEMS"].ToString()) ? (object)DBNull.Value : decimal.Parse(r["ITEMS"].ToString())));
                                                                cmddod.Parameters.Add(new SqlParameter("@ITEMSB", String.IsNullOrWhiteSpace(r["ITEMSB"].ToString()) ? (object)DBNull.Value : decimal.Parse(r["ITEMSB"].ToString())));
                                                                cmddod.Parameters.Add(new SqlParameter("@ITEMSSPECIAL", String.IsNullOrWhiteSpace(r["ITEMSSPECIAL"].ToString()) ? (object)DBNull.Value : decimal.Parse(r["ITEMSSPECIAL"].ToString())));

                                                                cmddod.Transaction = tran;
                                                                cmddod.ExecuteNonQuery();
                                                            }
                                                        }
                                                    }
                                                    // The commit comes before the follow-up steps, so a
                                                    // failure in UpdateWST, in the Oracle insert or in
                                                    // printing does not undo the WDOC. The queue row
                                                    // still has sent=1, so the next call finds the WDOC
                                                    // in its duplicate check and deletes the row.
                                                    tran.Commit();
                                                    connection.Close();
                                                    // Called after the commit with the expanded lines,
                                                    // the mobile id of the header's warehouse and the
                                                    // rule's WDOT id.
                                                    UpdateWST(DTD, CommonFunctions.getMOBID("WAR", row["WARID"].ToString()).ToString(), dt1.Rows[0]["WDOTID"].ToString());
                                                    using (OracleConnection conn = new Connection().BackOfficeOraConnection())
                                                    {
                                                        OracleCommand OCMD = new OracleCommand();
                                                        OCMD.Connection = conn;
                                                        // Records in the back office that the document
                                                        // reached the WMS, with an Oracle-generated id and
                                                        // the server date. The queue row itself is left with
                                                        // sent=1, so the next call finds the WDOC and
                                                        // deletes the row.
                                                        OCMD.CommandText = "insert into ZW_TEMPDOC_INWMS (ID,DOCID,InsertDate,doctype) values (sys_guid(),:DOCID,SYSDATE,:doctype)";
                                                        OCMD.Parameters.Add(new OracleParameter("@DOCID", row["BOID"].ToString()));
                                                        OCMD.Parameters.Add(new OracleParameter("@doctype", row["BDOCTYPE"].ToString()));
                                                        conn.Open();
                                                        OCMD.ExecuteNonQuery();
                                                        conn.Close();
                                                    }
                                                    // Printing runs only when the rule names both a form
                                                    // and a printer. The form's extension chooses the
                                                    // report engine.
                                                    if (!string.IsNullOrEmpty(dt1.Rows[0]["PrintForm"].ToString()) && !string.IsNullOrEmpty(dt1.Rows[0]["Printer"].ToString()))
                                                    {
                                                        if (dt1.Rows[0]["PrintForm"].ToString().EndsWith(".rpt"))
                                                        {
                                                            DataRow GalaxyTable = ReadXml.Galaxy.Rows[0];
                                                            HTMLFormatOptions htmlOptions = new HTMLFormatOptions();
                                                            ReportDocument doc = new ReportDocument();
                                                            // Crystal forms are loaded from the CrystalReports
                                                            // folder under the application's base directory.
                                                            // They log on with the user and password of the
                                                            // MobileConnection entry in ReadXml.Connection.
                                                            doc.Load(AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\" + dt1.Rows[0]["PrintForm"].ToString());
                                                            DataRow r = ReadXml.Connection.Tables["MobileConnection"].Rows[0];
                                                            doc.SetDatabaseLogon(r["UserID"].ToString().Trim(), r["Password"].ToString().Trim());
                                                            // The form's first parameter receives the new WDOC
                                                            // id, so the report prints the document that was
                                                            // just inserted.
                                                            doc.SetParameterValue(0, id);
                                                            ExportOptions CrExportOptions = doc.ExportOptions;
                                                            CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                                                            CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                                                            CrExportOptions.FormatOptions = htmlOptions;
                                                            doc.PrintOptions.PrinterName = dt1.Rows[0]["Printer"].ToString();
                                                            // Prints one collated copy straight to the rule's
                                                            // printer. Start and end page 0 mean the whole
                                                            // report.
                                                            doc.PrintToPrinter(1, true, 0, 0);
                                                            doc.Close();
                                                        }
                                                        else
                                                        {
                                                            // Any form that is not .rpt goes to PrintDevexpress,
                                                            // with its path in the same folder, the rule's
                                                            // printer, the new WDOC id and 1.
                                                            PrintDevexpress(AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\" + dt1.Rows[0]["PrintForm"].ToString(), dt1.Rows[0]["Printer"].ToString(), id, 1);
                                                        }
                                                    }
                                                }


                                            }

                                        }
                                        else
                                        {
                                            using (OracleConnection conn = new Connection().BackOfficeOraConnection())
                                            {
                                                using (OracleCommand cmd = new OracleCommand() { Connection = conn })
                                                {
                                                    // No active rule. Setting sent=0 takes the row out
                                                    // of the sent=1 selection, so later calls stop
                                                    // picking it up.
                                                    cmd.CommandText = "UPDATE zw_tempdoc set sent=0 where boid=:boid";
                                                    cmd.Parameters.Add(new OracleParameter("@boid", row["BOID"].ToString()));
                                                    conn.Open();
                                                    cmd.ExecuteNonQuery();
                                                    conn.Close();
                                                }
                                            }
                                            // The message starts with the back-office id and says
                                            // that no flow is defined for this document type and
                                            // series.
                                            SetError.NewError("SyncBO2WMS", "WDOCID:" + row["BOID"].ToString() + ":Δεν έχει δηλωθεί ροή για αυτόν τον τύπο παραστατικού με αυτή την σειρά!", "Δεν έχει δηλωθεί ροή για αυτόν τον τύπο παραστατικού με αυτή την σειρά!");
                                        }

                                    }
                                    else
                                    {
                                        using (OracleConnection conn = new Connection().BackOfficeOraConnection())
                                        {
                                            using (OracleCommand cmd = new OracleCommand() { Connection = conn })
                                            {
                                                // A WDOC already exists for this BOID, either from
                                                // an earlier successful run or from a run that
                                                // failed after its commit. The queue row is
                                                // therefore only removed, and nothing is inserted
                                                // again.
                                                cmd.CommandText = "delete from zw_tempdoc where boid=:boid";
                                                cmd.Parameters.Add(new OracleParameter("@boid", row["BOID"].ToString()));
                                                conn.Open();
                                                cmd.ExecuteNonQuery();
                                                conn.Close();
                                            }
                                        }
                                    }

                                }
                                catch (Exception ex)
                                {
                                    // Per-row failure. It is logged and printed, and the loop goes
                                    // on to the next queued document.
                                    SetError.NewError("SyncBO2WMS", ex.ToString(), ex.Message);
                                    Console.WriteLine(ex.Message);
                                    Console.WriteLine(ex.StackTrace);

                                }
                            }
                            // Reached after every row has been attempted; errors within a row do
                            // not stop the flag from being cleared here.
                            isBO2WMSBusy = false;

                        }
                        catch (Exception ex)
                        {
                            // Catches failures outside the per-row try, such as loading the queue
                            // from Oracle, and clears the flag so the next call can run.
                            Console.WriteLine(ex);
                            SetError.NewError("SyncBO2WMS", ex, ex.Message);
                            isBO2WMSBusy = false;
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                // Last catch for the async void method. It clears the flag so a failure here does
                // not block every later call.
                Console.WriteLine(ex);
                SetError.NewError("SyncBO2WMS", ex, ex.Message);
                isBO2WMSBusy = false;
            }

        }

    }
}
