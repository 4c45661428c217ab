/*
 * Copies queued documents from the BackOfficeConnection database into the WDOC and WDOD tables of
 * the MobileConnection database, one document at a time on a background task. The queue is every
 * zw_tempdoc row with sent=1. For each document that has no WDOC row with its BOID, the active
 * BO2WMS row for its DOTID supplies the series, the WDOT settings and the print form. The
 * document's lines are read from ZW_VW_TEMPDOD, can be expanded into set components and given
 * default shelves, and are then written under a newly inserted WDOC header. After that, UpdateWST
 * receives the final lines, the BOID is logged in ZW_TEMPDOC_INWMS, and the new document may be
 * printed. The static isBO2WMSBusy flag keeps runs from overlapping, and failures are reported
 * through SetError.NewError; a per-document catch lets the loop go on with the remaining
 * documents.
 */
using TalriRel.Connections;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using TalleNoReadXml = global::TalriRel.Settings.ReadXml;

namespace TalriRel.Functions
{
    internal partial class SoftoneSynchronisation
    {
        /// <summary>
        /// Starts one transfer run. Because the method is async void, it returns to its caller at
        /// the first await and gives back no task to wait on. The work runs on a thread-pool task.
        /// A call made while isBO2WMSBusy is true does nothing, so a call that arrives during a
        /// long run is dropped rather than queued.
        /// </summary>
        public async static void SyncBO2WMS()
        {
            try
            {
                // isBO2WMSBusy is cleared again after the document loop or in one of the catch
                // blocks. Any new exit path added inside the task must also reset it, or every
                // later call returns without doing any work.
                if (!isBO2WMSBusy)
                {
                    isBO2WMSBusy = true;
                    // Task.Run moves the blocking ADO.NET calls, report loading and printing off
                    // the calling thread. Awaiting it lets the outer catch see anything that
                    // escapes the inner one.
                    await Task.Run(() =>
                    {
                        try
                        {
                            // Loads the whole queue first: every zw_tempdoc row with sent=1 from
                            // the BackOfficeConnection database. SqlDataAdapter.Fill opens and
                            // closes a closed connection by itself, which is why no Open call
                            // appears here. The connection is released before the slower
                            // per-document work starts.
                            DataTable tablenew_documents = new DataTable();
                            using (SqlConnection conn = new Connection().BackOfficeConnection())
                            {
                                SqlCommand cmd = new SqlCommand();
                                cmd.Connection = conn;
                                cmd.CommandText = "Select * from zw_tempdoc where sent=1";
                                using (SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd))
                                    dataAdapter.Fill(tablenew_documents);
                            }
                            // Each document is handled inside its own try block. An exception for
                            // one row is logged with that row's BOID, and the loop goes on with
                            // the next row instead of ending the run.
                            foreach (DataRow rowdoc in tablenew_documents.Rows)
                            {
                                int exists = 0;
                                try
                                {
                                    // Counts WDOC rows in the MobileConnection database whose boid
                                    // equals this document's BOID. COUNT always returns one row,
                                    // so ExecuteScalar gives a value here. A result above zero
                                    // means the document was already transferred and leads to the
                                    // delete branch at the end instead of a second header.
                                    using (SqlConnection conn = new Connection().MobileConnection())
                                    {
                                        using (SqlCommand cmd = new SqlCommand() { Connection = conn, CommandText = "Select count(1) from wdoc where boid=@boid" })
                                        {
                                            // BOID is passed as text. The same value is later
                                            // written as WDOC.BOID, which is what makes this count
                                            // work as a repeat check on later runs.
                                            cmd.Parameters.Add(new SqlParameter("@boid", rowdoc["BOID"].ToString()));
                                            cmd.Connection.Open();
                                            exists = int.Parse(cmd.ExecuteScalar().ToString());
                                            cmd.Connection.Close();
                                        }

                                    }
                                    // Only documents with no WDOC row go through the transfer.
                                    // Everything from here to the matching else works on that one
                                    // new document.
                                    if (exists == 0)
                                    {
                                        // Finds the transfer flow: the BO2WMS rows for the
                                        // document's DOTID with ACTIVE = 1, plus the Printer text
                                        // from printersnicknames. The left join keeps a BO2WMS row
                                        // that has no matching nickname. In that case Printer is
                                        // NULL, later reads as an empty string, and printing is
                                        // skipped.
                                        DataTable DataTable = new DataTable();
                                        using (SqlConnection conn = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = conn;
                                            using (cmd = new SqlCommand() { Connection = conn, CommandText = "Select BO2WMS.*,a.Printer from BO2WMS left join printersnicknames a on a.id = BO2WMS.PrinterNickNameID where bo2wms.BODOTID=@BODOTID and bo2wms.ACTIVE = 1" })
                                            {
                                                // The flow is keyed by the temp document's DOTID,
                                                // which is compared with BO2WMS.BODOTID.
                                                cmd.Parameters.Add(new SqlParameter("@BODOTID", rowdoc["DOTID"].ToString()));
                                                using (SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd))
                                                    dataAdapter.Fill(DataTable);
                                            }




                                        }
                                        // Only the first matching BO2WMS row is used for WSERID,
                                        // WDOTID, PrintForm and Printer, even if several active
                                        // rows exist for the DOTID. When none match, the else
                                        // branch resets the temp document and logs that no flow
                                        // exists.
                                        if (DataTable != null && DataTable.Rows.Count > 0)
                                        {
                                            // docnumber becomes the series' NUMBER plus one, read
                                            // from WSER by the flow's WSERID, and is stored as
                                            // WSERNUMBER on the new header. For example, NUMBER 41
                                            // gives 42.
                                            int docnumber = 0;
                                            using (SqlConnection conn = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = conn;
                                                using (cmd = new SqlCommand() { Connection = conn, CommandText = "Select NUMBER+1 from WSER where ID=@WSERID" })
                                                {
                                                    cmd.Parameters.Add(new SqlParameter("@WSERID", DataTable.Rows[0]["WSERID"].ToString()));
                                                    cmd.Connection.Open();
                                                    // ExecuteScalar runs twice on this line: once for
                                                    // the null test and once to read the value. With no
                                                    // WSER row for the id, the result is null and
                                                    // docnumber is 1. A row whose NUMBER is NULL returns
                                                    // DBNull instead; its empty text makes int.Parse
                                                    // throw, and the document goes to the per-document
                                                    // catch.
                                                    docnumber = cmd.ExecuteScalar() == null ? 1 : int.Parse(cmd.ExecuteScalar().ToString());
                                                    cmd.Connection.Close();
                                                }

                                            }
                                            // Per-type settings from WDOT, all false unless its
                                            // row says otherwise. Merge folds repeated items of
                                            // one header into one WDOD line, isDefaultShelfAllowed
                                            // turns on the default-shelf lookup, and
                                            // AnylizeSetItemsFromBO turns on set expansion.
                                            bool Merge = false;
                                            bool isDefaultShelfAllowed = false;
                                            bool AnylizeSetItemsFromBO = false;
                                            using (SqlConnection mcon = new Connection().MobileConnection())
                                            {
                                                SqlCommand mcmd = new SqlCommand();
                                                mcmd.Connection = mcon;
                                                // The WDOT row is found by the flow's WDOTID, which
                                                // is also the type written on the new header.
                                                using (mcmd = new SqlCommand() { Connection = mcon, CommandText = "Select MergeLines,isDefaultShelfAllowed,AnylizeSetItemsFromBO from WDOT where ID=@WDOTID" })
                                                {
                                                    mcmd.Parameters.Add(new SqlParameter("@WDOTID", DataTable.Rows[0]["WDOTID"].ToString()));
                                                    DataTable tableLines = new DataTable();
                                                    using (SqlDataAdapter dataAdapter = new SqlDataAdapter(mcmd))
                                                        dataAdapter.Fill(tableLines);
                                                    // With no WDOT row, all three flags stay false.
                                                    // Columns are read by position, so the select list
                                                    // order (MergeLines, isDefaultShelfAllowed,
                                                    // AnylizeSetItemsFromBO) must match the three
                                                    // assignments below.
                                                    if (tableLines.Rows.Count > 0)
                                                    {
                                                        // A NULL column gives an empty string and therefore
                                                        // false. Otherwise bool.Parse needs the text True or
                                                        // False, which is how a bit column's value prints;
                                                        // any other text throws into the per-document catch.
                                                        Merge = !string.IsNullOrEmpty(tableLines.Rows[0][0].ToString()) ? bool.Parse(tableLines.Rows[0][0].ToString()) : false;
                                                        isDefaultShelfAllowed = !string.IsNullOrEmpty(tableLines.Rows[0][1].ToString()) ? bool.Parse(tableLines.Rows[0][1].ToString()) : false;
                                                        AnylizeSetItemsFromBO = !string.IsNullOrEmpty(tableLines.Rows[0][2].ToString()) ? bool.Parse(tableLines.Rows[0][2].ToString()) : false;
                                                    }

                                                }

                                            }
                                            // Reads the document's lines from ZW_VW_TEMPDOD by
                                            // ZW_TEMPDOCID, matched to the temp document's own ID
                                            // rather than its BOID. The ID is passed as text.
                                            DataTable newLines = new DataTable();
                                            using (SqlConnection conn = new Connection().BackOfficeConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = conn;
                                                cmd.CommandText = "Select * from ZW_VW_TEMPDOD where ZW_TEMPDOCID=@ZW_TEMPDOCID";
                                                cmd.Parameters.Add(new SqlParameter("@ZW_TEMPDOCID", rowdoc["ID"].ToString()));
                                                using (SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd))
                                                    dataAdapter.Fill(newLines);
                                            }
                                            // Adds three columns for values that only this method
                                            // fills. WSTOID and WSTOID2 receive shelf ids from the
                                            // default-shelf lookup, and SETID receives the set id
                                            // of lines produced by set expansion. Rows read from
                                            // the view start with these columns empty, and the
                                            // parameter code later turns empty values into NULL.
                                            newLines.Columns.Add("WSTOID");
                                            newLines.Columns.Add("WSTOID2");
                                            newLines.Columns.Add("SETID");
                                            // Collects one message per item without a default
                                            // shelf. This way a single error report can list every
                                            // missing shelf of the document before the document is
                                            // skipped.
                                            string msgerr = "";
                                            // Set expansion: any line whose item has active SETSTO
                                            // components is replaced by one line per component.
                                            if (AnylizeSetItemsFromBO)
                                            {
                                                // The loop walks a copy of the table because rows
                                                // are removed from and added to newLines inside it.
                                                // The added component rows are not in the copy, so
                                                // they are never expanded a second time.
                                                foreach (DataRow rowline in newLines.Copy().Rows)
                                                {
                                                    DataTable Lines = new DataTable();
                                                    using (SqlConnection mcon = new Connection().MobileConnection())
                                                    {
                                                        SqlCommand mcmd = new SqlCommand();
                                                        mcmd.Connection = mcon;
                                                        // Components come from active SETSTO rows joined to
                                                        // STO. The join supplies each component's BOID,
                                                        // which becomes the new line's STOID, in the same
                                                        // form as the view's STOID values.
                                                        using (mcmd = new SqlCommand() { Connection = mcon, CommandText = "select setsto.*,sto.BOID from setsto inner join sto on sto.id=setsto.stoid where SETID=@SETID and setsto.active=1" })
                                                        {
                                                            mcmd.Connection = mcon;
                                                            // The line's STOID is converted with
                                                            // CommonFunctions.getMOBID for STO and used as
                                                            // SETID, so the query returns the components of the
                                                            // set whose id matches this line's item. A blank
                                                            // STOID sends NULL, which matches no row, so the
                                                            // line stays as it is.
                                                            mcmd.Parameters.Add(new SqlParameter("@SETID", string.IsNullOrWhiteSpace(rowline["STOID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("STO", rowline["STOID"].ToString())));
                                                            using (SqlDataAdapter dataAdapter = new SqlDataAdapter(mcmd))
                                                                dataAdapter.Fill(Lines);
                                                        }

                                                    }
                                                    if (Lines.Rows.Count > 0)
                                                    {
                                                        // The copy's row is a separate object, so the
                                                        // matching row in newLines is found by its ID and
                                                        // removed. First throws if no row has that ID, and
                                                        // the per-document catch would then report it.
                                                        newLines.Rows.Remove(newLines.AsEnumerable().Where(x => x["ID"].ToString() == rowline["ID"].ToString()).First());

                                                        // A set with N active components turns one line into
                                                        // N lines. The new rows go to the end of newLines,
                                                        // so expanded lines follow the lines that were not
                                                        // expanded.
                                                        foreach (DataRow rowlines in Lines.Rows)
                                                        {
                                                            // Each component row starts as a clone of the set
                                                            // line's values. It then gets a new GUID as ID, the
                                                            // component's BOID as STOID, and the SETID from
                                                            // SETSTO. Every other column, such as PRICE, ITEMSB
                                                            // or BOID, keeps the set line's value.
                                                            DataRow newrow = newLines.NewRow();
                                                            newrow.ItemArray = rowline.ItemArray.Clone() as object[];
                                                            newrow["ID"] = Guid.NewGuid();
                                                            newrow["STOID"] = rowlines["BOID"].ToString();
                                                            // The component quantity is the per-set QUANTITY
                                                            // times the set line's ITEMS: a set ordered 3 times
                                                            // with a component QUANTITY of 2 gives ITEMS 6. Both
                                                            // values are parsed as double under the current
                                                            // culture, and a blank or unparsable value throws
                                                            // into the per-document catch.
                                                            newrow["ITEMS"] = double.Parse(rowlines["QUANTITY"].ToString()) * double.Parse(rowline["ITEMS"].ToString());
                                                            newrow["SETID"] = rowlines["SETID"].ToString();
                                                            newLines.Rows.Add(newrow);
                                                        }
                                                    }
                                                }
                                            }
                                            // Default-shelf lookup. For each line, the id of the
                                            // WSTO row flagged isdefault for the item, on a shelf
                                            // in the warehouse whose boid equals the document's
                                            // WARID, is stored in WSTOID. When the document has a
                                            // second warehouse, the same is done for WARID2 into
                                            // WSTOID2.
                                            if (isDefaultShelfAllowed)
                                            {
                                                foreach (DataRow rowline in newLines.Rows)
                                                {
                                                    using (SqlConnection conn = new Connection().MobileConnection())
                                                    {
                                                        SqlCommand cmd = new SqlCommand();
                                                        cmd.Connection = conn;
                                                        using (cmd = new SqlCommand() { Connection = conn, CommandText = "select wsto.id,sto.code,sto.notes from wsto inner join shelf  on wsto.shelfid=shelf.id inner join sto on wsto.stoid=sto.id inner join war on war.id=shelf.warid where wsto.stoid=@STOID and wsto.isdefault=1 and war.boid=@warboid" })
                                                        {
                                                            // The item is matched by its converted id from
                                                            // getMOBID, but the warehouse is matched by the
                                                            // document's WARID text as it stands, because the
                                                            // query compares it with war.boid.
                                                            cmd.Parameters.Add(new SqlParameter("@STOID", string.IsNullOrWhiteSpace(rowline["STOID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("STO", rowline["STOID"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@warboid", !string.IsNullOrWhiteSpace(rowdoc["WARID"].ToString()) ? rowdoc["WARID"].ToString() : (object)DBNull.Value));
                                                            DataTable datatable = new DataTable();
                                                            using (SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd))
                                                                dataAdapter.Fill(datatable);
                                                            // With no default shelf found, the same command is
                                                            // reused with a new text that selects the item's
                                                            // code and notes; the @warboid parameter stays
                                                            // attached but is not referenced. Fill appends into
                                                            // the still-empty table, whose code and notes
                                                            // columns match by name, so Rows[0] is that item. If
                                                            // STO has no such row, Rows[0] throws into the
                                                            // per-document catch.
                                                            if (datatable.Rows.Count == 0)
                                                            {
                                                                cmd.CommandText = "select sto.code,sto.notes from sto where id=@STOID";

                                                                using (SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd))
                                                                    dataAdapter.Fill(datatable);
                                                                // The Greek message says that the item, shown as
                                                                // code-notes, has no default shelf. It ends with a
                                                                // new line so that several items stack up in one
                                                                // report.
                                                                msgerr += "Το είδος " + datatable.Rows[0]["code"].ToString() + "-" + datatable.Rows[0]["notes"].ToString() + " δεν έχει προκαθορισμένο ράφι!" + Environment.NewLine;
                                                            }
                                                            else
                                                            {
                                                                // Only the first row is taken when several WSTO rows
                                                                // are flagged as default for the same item and
                                                                // warehouse.
                                                                rowline["WSTOID"] = datatable.Rows[0][0].ToString();
                                                            }
                                                        }

                                                    }
                                                    // The second-warehouse lookup runs only when the
                                                    // document has a WARID2. It repeats the query above
                                                    // with WARID2, and a missing shelf there is added to
                                                    // the same message list.
                                                    if (!string.IsNullOrEmpty(rowdoc["WARID2"].ToString()))
                                                    {
                                                        using (SqlConnection conn = new Connection().MobileConnection())
                                                        {
                                                            SqlCommand cmd = new SqlCommand();
                                                            cmd.Connection = conn;
                                                            using (cmd = new SqlCommand() { Connection = conn, CommandText = "select wsto.id,sto.code,sto.notes from wsto inner join shelf  on wsto.shelfid=shelf.id inner join sto on wsto.stoid=sto.id inner join war on war.id=shelf.warid where wsto.stoid=@STOID and wsto.isdefault=1 and war.boid=@warboid" })
                                                            {
                                                                cmd.Parameters.Add(new SqlParameter("@STOID", string.IsNullOrWhiteSpace(rowline["STOID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("STO", rowline["STOID"].ToString())));
                                                                cmd.Parameters.Add(new SqlParameter("@warboid", !string.IsNullOrWhiteSpace(rowdoc["WARID2"].ToString()) ? rowdoc["WARID2"].ToString() : (object)DBNull.Value));
                                                                DataTable datatable = new DataTable();
                                                                using (SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd))
                                                                    dataAdapter.Fill(datatable);
                                                                // Same fallback as for the first warehouse: the
                                                                // item's code and notes are read so the message can
                                                                // name the item.
                                                                if (datatable.Rows.Count == 0)
                                                                {
                                                                    cmd.CommandText = "select sto.code,sto.notes from sto where id=@STOID";

                                                                    using (SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd))
                                                                        dataAdapter.Fill(datatable);
                                                                    msgerr += "Το είδος " + datatable.Rows[0]["code"].ToString() + "-" + datatable.Rows[0]["notes"].ToString() + " δεν έχει προκαθορισμένο ράφι!" + Environment.NewLine;
                                                                }
                                                                else
                                                                {
                                                                    // WSTOID2 holds the default shelf in the second
                                                                    // warehouse and is later written to WDOD.WSTOID2.
                                                                    rowline["WSTOID2"] = datatable.Rows[0][0].ToString();
                                                                }
                                                            }

                                                        }
                                                    }

                                                }
                                            }
                                            // Any missing default shelf stops the whole document
                                            // before anything is written to WDOC: the error is
                                            // logged with the BOID and the loop moves on. Nothing
                                            // here changes the zw_tempdoc row, so the next run
                                            // selects it again and repeats the check.
                                            if (!string.IsNullOrEmpty(msgerr))
                                            {
                                                // The collected messages go both into the detail
                                                // text, after the BOID, and into the short text.
                                                SetError.NewError("SyncBO2WMS", "WDOCID:" + rowdoc["BOID"].ToString() + ":" + msgerr, msgerr);
                                                continue;
                                            }
                                            // number receives the new WDOC ID returned by OUTPUT
                                            // INSERTED.ID. The WDOD rows, the report parameter and
                                            // the print call all use it.
                                            string number = "";
                                            using (SqlConnection conn = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = conn;
                                                // Inserts the header and returns its new ID in the
                                                // same round trip. DELETED is set to 0, SENT to 1,
                                                // STATUS to 0, IsEpikairopoiimeno, isCancelRules and
                                                // isInProgress to 0, and CDATE to the server clock.
                                                // Id columns go through CommonFunctions.getMOBID
                                                // with a table code. Text, number, date and bool
                                                // columns are copied, and blank values are sent as
                                                // NULL.
                                                using (cmd = new SqlCommand()
                                                {
                                                    Connection = conn,
                                                    CommandText = @"INSERT INTO [dbo].[WDOC] (WDOTID,CUSID,MBSupplierID,SLMID,ADRID,MBSupplierSiteID,WARID,WARID2,MBShippingMethodID,PAYID,NOTES,TOTALVALUE,TOTALDISCOUNT,MBDiscountPercentage,
                            BODATE,BOEXECDATE,BOSHIPDATE,WSERID,WSERNUMBER,DELETED,SENT,STATUS,DESCRIPTION,COUNTNUM,STRING0,STRING1,STRING2,STRING3,STRING4,STRING5,STRING6,NUMBER0,NUMBER1,NUMBER2,NUMBER3,NUMBER4,NUMBER5,NUMBER6,DATE0,DATE1,DATE2,
                            BOOL0,BOOL1,BOOL2,BOOL3,BOOL4,BOOL5,BOID,BOCODE,IsEpikairopoiimeno,isCancelRules,isInProgress,CreatedUsername,Origin,CDATE) OUTPUT INSERTED.ID 
                            VALUES (@WDOTID,@CUSID,@MBSupplierID,@SLMID,@ADRID,@MBSupplierSiteID,@WARID,@WARID2,@MBShippingMethodID,@PAYID,@NOTES,@TOTALVALUE,@TOTALDISCOUNT,@MBDiscountPercentage,@BODATE,@BOEXECDATE,@BOSHIPDATE,@WSERID,@WSERNUMBER,
                            0,1,0,@DESCRIPTION,@COUNTNUM,@STRING0,@STRING1,@STRING2,@STRING3,@STRING4,@STRING5,@STRING6,@NUMBER0,@NUMBER1,@NUMBER2,@NUMBER3,@NUMBER4,@NUMBER5,@NUMBER6,@DATE0,@DATE1,
                            @DATE2,@BOOL0,@BOOL1,@BOOL2,@BOOL3,@BOOL4,@BOOL5,@BOID,@BOCODE,0,0,0,@CreatedUsername,@Origin,GETDATE());"
                                                })
                                                {
                                                    // WDOTID and WSERID come from the chosen BO2WMS row,
                                                    // not from the temp document. WSERNUMBER is the
                                                    // docnumber computed above.
                                                    cmd.Parameters.Add(new SqlParameter("@WDotID", DataTable.Rows[0]["WDOTID"].ToString()));
                                                    // A blank source id is stored as NULL instead of
                                                    // being passed to getMOBID.
                                                    cmd.Parameters.Add(new SqlParameter("@CusID", string.IsNullOrWhiteSpace(rowdoc["CUSID"].ToString()) ? System.DBNull.Value : CommonFunctions.getMOBID("CUS", rowdoc["CUSID"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@MBSupplierID", string.IsNullOrWhiteSpace(rowdoc["SupplierID"].ToString()) ? System.DBNull.Value : CommonFunctions.getMOBID("mbsupplier", rowdoc["SupplierID"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@SLMID", string.IsNullOrWhiteSpace(rowdoc["slmid"].ToString()) ? System.DBNull.Value : CommonFunctions.getMOBID("slm", rowdoc["slmid"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@ADRID", string.IsNullOrWhiteSpace(rowdoc["ADRID"].ToString()) ? System.DBNull.Value : CommonFunctions.getMOBID("adr", rowdoc["ADRID"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@MBSupplierSiteID", string.IsNullOrWhiteSpace(rowdoc["MBSupplierSiteID"].ToString()) ? System.DBNull.Value : CommonFunctions.getMOBID("MBSupplierSite", rowdoc["MBSupplierSiteID"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@WARID", string.IsNullOrWhiteSpace(rowdoc["WARID"].ToString()) ? System.DBNull.Value : CommonFunctions.getMOBID("WAR", rowdoc["WARID"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@WARID2", string.IsNullOrWhiteSpace(rowdoc["WARID2"].ToString()) ? System.DBNull.Value : CommonFunctions.getMOBID("WAR", rowdoc["WARID2"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@MBShippingMethodID", string.IsNullOrWhiteSpace(rowdoc["MBShippingMethodID"].ToString()) ? System.DBNull.Value : CommonFunctions.getMOBID("MBShippingMethod", rowdoc["MBShippingMethodID"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@PAYID", string.IsNullOrWhiteSpace(rowdoc["PAYID"].ToString()) ? System.DBNull.Value : CommonFunctions.getMOBID("PAY", rowdoc["PAYID"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@NOTES", string.IsNullOrWhiteSpace(rowdoc["NOTES"].ToString()) ? System.DBNull.Value : (object)rowdoc["NOTES"].ToString()));
                                                    // Numbers, dates and bools are parsed from their
                                                    // text under the current culture. A value that does
                                                    // not parse throws before ExecuteScalar runs, so no
                                                    // header is written for that document.
                                                    cmd.Parameters.Add(new SqlParameter("@TOTALVALUE", string.IsNullOrWhiteSpace(rowdoc["TOTALVALUE"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowdoc["TOTALVALUE"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@TOTALDISCOUNT", string.IsNullOrWhiteSpace(rowdoc["TOTALDISCOUNT"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowdoc["TOTALDISCOUNT"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@MBDiscountPercentage", string.IsNullOrWhiteSpace(rowdoc["MBDiscountPercentage"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowdoc["MBDiscountPercentage"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@WSERID", DataTable.Rows[0]["WSERID"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@WSERNUMBER", docnumber));
                                                    cmd.Parameters.Add(new SqlParameter("@BODATE", string.IsNullOrWhiteSpace(rowdoc["BODATE"].ToString()) ? System.DBNull.Value : (object)DateTime.Parse(rowdoc["BODATE"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOEXECDATE", string.IsNullOrWhiteSpace(rowdoc["BOEXECDATE"].ToString()) ? System.DBNull.Value : (object)DateTime.Parse(rowdoc["BOEXECDATE"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOSHIPDATE", string.IsNullOrWhiteSpace(rowdoc["BOSHIPDATE"].ToString()) ? System.DBNull.Value : (object)DateTime.Parse(rowdoc["BOSHIPDATE"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@DESCRIPTION", string.IsNullOrWhiteSpace(rowdoc["DESCRIPTION"].ToString()) ? System.DBNull.Value : (object)rowdoc["DESCRIPTION"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@COUNTNUM", string.IsNullOrWhiteSpace(rowdoc["COUNTNUM"].ToString()) ? System.DBNull.Value : (object)rowdoc["COUNTNUM"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@String0", string.IsNullOrWhiteSpace(rowdoc["String0"].ToString()) ? System.DBNull.Value : (object)rowdoc["String0"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@String1", string.IsNullOrWhiteSpace(rowdoc["String1"].ToString()) ? System.DBNull.Value : (object)rowdoc["String1"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@String2", string.IsNullOrWhiteSpace(rowdoc["String2"].ToString()) ? System.DBNull.Value : (object)rowdoc["String2"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@String3", string.IsNullOrWhiteSpace(rowdoc["String3"].ToString()) ? System.DBNull.Value : (object)rowdoc["String3"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@String4", string.IsNullOrWhiteSpace(rowdoc["String4"].ToString()) ? System.DBNull.Value : (object)rowdoc["String4"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@String5", string.IsNullOrWhiteSpace(rowdoc["String5"].ToString()) ? System.DBNull.Value : (object)rowdoc["String5"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@String6", string.IsNullOrWhiteSpace(rowdoc["String6"].ToString()) ? System.DBNull.Value : (object)rowdoc["String6"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@Number0", string.IsNullOrWhiteSpace(rowdoc["Number0"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowdoc["Number0"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Number1", string.IsNullOrWhiteSpace(rowdoc["Number1"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowdoc["Number1"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Number2", string.IsNullOrWhiteSpace(rowdoc["Number2"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowdoc["Number2"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Number3", string.IsNullOrWhiteSpace(rowdoc["Number3"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowdoc["Number3"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Number4", string.IsNullOrWhiteSpace(rowdoc["Number4"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowdoc["Number4"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Number5", string.IsNullOrWhiteSpace(rowdoc["Number5"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowdoc["Number5"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Number6", string.IsNullOrWhiteSpace(rowdoc["Number6"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowdoc["Number6"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Date0", string.IsNullOrWhiteSpace(rowdoc["Date0"].ToString()) ? System.DBNull.Value : (object)DateTime.Parse(rowdoc["Date0"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Date1", string.IsNullOrWhiteSpace(rowdoc["Date1"].ToString()) ? System.DBNull.Value : (object)DateTime.Parse(rowdoc["Date1"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Date2", string.IsNullOrWhiteSpace(rowdoc["Date2"].ToString()) ? System.DBNull.Value : (object)DateTime.Parse(rowdoc["Date2"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Bool0", string.IsNullOrWhiteSpace(rowdoc["bool0"].ToString()) ? System.DBNull.Value : (object)bool.Parse(rowdoc["bool0"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Bool1", string.IsNullOrWhiteSpace(rowdoc["bool1"].ToString()) ? System.DBNull.Value : (object)bool.Parse(rowdoc["bool1"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Bool2", string.IsNullOrWhiteSpace(rowdoc["bool2"].ToString()) ? System.DBNull.Value : (object)bool.Parse(rowdoc["bool2"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Bool3", string.IsNullOrWhiteSpace(rowdoc["Bool3"].ToString()) ? System.DBNull.Value : (object)bool.Parse(rowdoc["Bool3"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Bool4", string.IsNullOrWhiteSpace(rowdoc["Bool4"].ToString()) ? System.DBNull.Value : (object)bool.Parse(rowdoc["Bool4"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@Bool5", string.IsNullOrWhiteSpace(rowdoc["Bool5"].ToString()) ? System.DBNull.Value : (object)bool.Parse(rowdoc["Bool5"].ToString())));
                                                    // BOID is copied unchanged, and the repeat check at
                                                    // the top of the loop relies on finding it on later
                                                    // runs.
                                                    cmd.Parameters.Add(new SqlParameter("@BOID", string.IsNullOrWhiteSpace(rowdoc["BOID"].ToString()) ? System.DBNull.Value : (object)rowdoc["BOID"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@BOCODE", string.IsNullOrWhiteSpace(rowdoc["BOCODE"].ToString()) ? System.DBNull.Value : (object)rowdoc["BOCODE"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@CreatedUsername", string.IsNullOrWhiteSpace(rowdoc["CreatedUsername"].ToString()) ? System.DBNull.Value : (object)rowdoc["CreatedUsername"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@Origin", string.IsNullOrWhiteSpace(rowdoc["Origin"].ToString()) ? System.DBNull.Value : (object)rowdoc["Origin"].ToString()));

                                                    // This statement commits on its own connection. The
                                                    // lines below use further connections with no shared
                                                    // transaction, so once this succeeds, a later
                                                    // failure leaves the header in place. The next run
                                                    // then finds the header by BOID and takes the delete
                                                    // branch.
                                                    cmd.Connection.Open();
                                                    number = cmd.ExecuteScalar().ToString();
                                                    cmd.Connection.Close();
                                                }


                                            }
                                            // Writes every line of the final list, including
                                            // expanded set components, under the new header.
                                            foreach (DataRow rowline in newLines.Rows)
                                            {
                                                // exists2 stays 0 when Merge is off, so each line is
                                                // inserted as its own WDOD row.
                                                int exists2 = 0;
                                                if (Merge)
                                                {

                                                    using (SqlConnection conn = new Connection().MobileConnection())
                                                    {
                                                        SqlCommand cmd = new SqlCommand();
                                                        cmd.Connection = conn;
                                                        // With Merge on, this counts WDOD rows of this
                                                        // header that have the same item and the same SETID.
                                                        // SQL treats NULL compared with = as unknown, so a
                                                        // line without a set needs the IS NULL form to match
                                                        // earlier lines without a set.
                                                        using (cmd = new SqlCommand() { Connection = conn, CommandText = "select count(*) from wdod where wdocid=@wdocid and stoid=@stoid " })
                                                        {
                                                            cmd.Connection = conn;
                                                            if (string.IsNullOrEmpty(rowline["SETID"].ToString()))
                                                            {
                                                                cmd.CommandText += " and setid is null";
                                                            }
                                                            else
                                                            {
                                                                cmd.CommandText += " and SETID=@SETID";
                                                                cmd.Parameters.Add(new SqlParameter("@SETID", rowline["SETID"].ToString()));
                                                            }
                                                            // number holds the OUTPUT id as text, and long.Parse
                                                            // turns it back into a number for the WDOCID column.
                                                            cmd.Parameters.Add(new SqlParameter("@WDOCID", long.Parse(number)));
                                                            cmd.Parameters.Add(new SqlParameter("@STOID", string.IsNullOrWhiteSpace(rowline["STOID"].ToString()) ? System.DBNull.Value : CommonFunctions.getMOBID("STO", rowline["STOID"].ToString())));
                                                            cmd.Connection.Open();
                                                            exists2 = int.Parse(cmd.ExecuteScalar().ToString());
                                                            cmd.Connection.Close();
                                                        }

                                                    }

                                                }
                                                // Either no earlier line matches or Merge is off, so
                                                // a new WDOD row is inserted. TTSID is fixed at 1,
                                                // DELETED at 0, and CDATE at the server time.
                                                if (exists2 == 0)
                                                {

                                                    using (SqlConnection conn = new Connection().MobileConnection())
                                                    {
                                                        SqlCommand cmd = new SqlCommand();
                                                        cmd.Connection = conn;
                                                        using (cmd = new SqlCommand() { Connection = conn, CommandText = @" INSERT INTO [dbo].[WDOD]([WDOCID],[STOID],[WSTOID],[WSTOID2],[ITEMS],[ITEMSB],[ITEMSSPECIAL],[PRICE],
[DELETED],[WARID],[DISCOUNT_A],[DISCOUNT],[FPA],[TTSID],[NOTES],[NOTES2],[PNOTES],[LOTID],[SETID],[CDATE],STRING0,STRING1,STRING2,NUMBER0,NUMBER1,NUMBER2,DATE0,DATE1,DATE2,BOOL0,BOOL1,BOOL2,BOID) 
 VALUES (@WDOCID,@STOID, @WSTOID,@WSTOID2,@ITEMS,@ITEMSB,@ITEMSSPECIAL,@PRICE,0,@WarID,@DiscountA,@Discount,@FPA,1, @NOTES,@NOTES2,@PNOTES,@LOTID,@SETID,GETDATE(),@STRING0,@STRING1,@STRING2,@NUMBER0,@NUMBER1,@NUMBER2,@DATE0,@DATE1,@DATE2,@BOOL0,@BOOL1,@BOOL2,@BOID);"
                                                        })
                                                        {
                                                            cmd.Connection = conn;
                                                            cmd.Parameters.Add(new SqlParameter("@WDOCID", long.Parse(number)));
                                                            // For a component row, STOID already holds the
                                                            // component's BOID, so every line, expanded or not,
                                                            // is converted the same way.
                                                            cmd.Parameters.Add(new SqlParameter("@STOID", string.IsNullOrWhiteSpace(rowline["STOID"].ToString()) ? System.DBNull.Value : CommonFunctions.getMOBID("STO", rowline["STOID"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@ITEMS", string.IsNullOrWhiteSpace(rowline["ITEMS"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowline["ITEMS"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@ITEMSB", string.IsNullOrWhiteSpace(rowline["ITEMSB"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowline["ITEMSB"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@ITEMSSPECIAL", string.IsNullOrWhiteSpace(rowline["ITEMSSPECIAL"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowline["ITEMSSPECIAL"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@PRICE", string.IsNullOrWhiteSpace(rowline["PRICE"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowline["PRICE"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@WarID", string.IsNullOrWhiteSpace(rowline["WarID"].ToString()) ? System.DBNull.Value : CommonFunctions.getMOBID("War", rowline["WarID"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@Discount", string.IsNullOrWhiteSpace(rowline["Discount"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowline["Discount"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@DiscountA", string.IsNullOrWhiteSpace(rowline["Discount_A"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowline["Discount_A"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@FPA", string.IsNullOrWhiteSpace(rowline["FPA"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowline["FPA"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@NOTES", string.IsNullOrWhiteSpace(rowline["NOTES"].ToString()) ? System.DBNull.Value : (object)rowline["NOTES"].ToString()));
                                                            cmd.Parameters.Add(new SqlParameter("@NOTES2", string.IsNullOrWhiteSpace(rowline["NOTES2"].ToString()) ? System.DBNull.Value : (object)rowline["NOTES2"].ToString()));
                                                            cmd.Parameters.Add(new SqlParameter("@PNOTES", string.IsNullOrWhiteSpace(rowline["PNOTES"].ToString()) ? System.DBNull.Value : (object)rowline["PNOTES"].ToString()));
                                                            cmd.Parameters.Add(new SqlParameter("@LOTID", string.IsNullOrWhiteSpace(rowline["LOTID"].ToString()) ? System.DBNull.Value : CommonFunctions.getMOBID("LOT ", rowline["LOTID"].ToString())));
                                                            // Shelf ids are sent only when isDefaultShelfAllowed
                                                            // is on; otherwise both shelf columns are NULL.
                                                            cmd.Parameters.Add(new SqlParameter("@WSTOID", (string.IsNullOrWhiteSpace(rowline["WSTOID"].ToString()) || !isDefaultShelfAllowed) ? System.DBNull.Value : (object)rowline["WSTOID"].ToString()));
                                                            cmd.Parameters.Add(new SqlParameter("@WSTOID2", (string.IsNullOrWhiteSpace(rowline["WSTOID2"].ToString()) || !isDefaultShelfAllowed) ? System.DBNull.Value : (object)rowline["WSTOID2"].ToString()));
                                                            // SETID is set only on expanded component rows. Rows
                                                            // from the view have it empty, so they store NULL.
                                                            cmd.Parameters.Add(new SqlParameter("@SETID", string.IsNullOrWhiteSpace(rowline["SETID"].ToString()) ? System.DBNull.Value : (object)rowline["SETID"].ToString()));


                                                            cmd.Parameters.Add(new SqlParameter("@STRING0", string.IsNullOrWhiteSpace(rowline["STRING0"].ToString()) ? System.DBNull.Value : (object)rowline["STRING0"].ToString()));
                                                            cmd.Parameters.Add(new SqlParameter("@STRING1", string.IsNullOrWhiteSpace(rowline["STRING1"].ToString()) ? System.DBNull.Value : (object)rowline["STRING1"].ToString()));
                                                            cmd.Parameters.Add(new SqlParameter("@STRING2", string.IsNullOrWhiteSpace(rowline["STRING2"].ToString()) ? System.DBNull.Value : (object)rowline["STRING2"].ToString()));
                                                            cmd.Parameters.Add(new SqlParameter("@NUMBER0", string.IsNullOrWhiteSpace(rowline["NUMBER0"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowline["NUMBER0"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@NUMBER1", string.IsNullOrWhiteSpace(rowline["NUMBER1"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowline["NUMBER1"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@NUMBER2", string.IsNullOrWhiteSpace(rowline["NUMBER2"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowline["NUMBER2"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@DATE0", string.IsNullOrWhiteSpace(rowline["DATE0"].ToString()) ? System.DBNull.Value : (object)DateTime.Parse(rowline["DATE0"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@DATE1", string.IsNullOrWhiteSpace(rowline["DATE1"].ToString()) ? System.DBNull.Value : (object)DateTime.Parse(rowline["DATE1"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@DATE2", string.IsNullOrWhiteSpace(rowline["DATE2"].ToString()) ? System.DBNull.Value : (object)DateTime.Parse(rowline["DATE2"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@BOOL0", string.IsNullOrWhiteSpace(rowline["BOOL0"].ToString()) ? System.DBNull.Value : (object)bool.Parse(rowline["BOOL0"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@BOOL1", string.IsNullOrWhiteSpace(rowline["BOOL1"].ToString()) ? System.DBNull.Value : (object)bool.Parse(rowline["BOOL1"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@BOOL2", string.IsNullOrWhiteSpace(rowline["BOOL2"].ToString()) ? System.DBNull.Value : (object)bool.Parse(rowline["BOOL2"].ToString())));
                                                            // The view row's BOID is copied to WDOD.BOID.
                                                            // Component rows carry their set line's BOID because
                                                            // they were cloned from it.
                                                            cmd.Parameters.Add(new SqlParameter("@BOID", string.IsNullOrWhiteSpace(rowline["BOID"].ToString()) ? System.DBNull.Value : (object)rowline["BOID"].ToString()));
                                                            cmd.Connection.Open();
                                                            cmd.ExecuteNonQuery();
                                                            cmd.Connection.Close();
                                                        }

                                                    }

                                                }
                                                else
                                                {
                                                    // Merge case: the item is already on this header
                                                    // with the same SETID, so its quantities are added
                                                    // to the existing row instead of inserting a new
                                                    // one. Example: two lines of one item with ITEMS 2
                                                    // and 3 give one WDOD row with ITEMS 5. A blank
                                                    // quantity is sent as NULL, and adding NULL in SQL
                                                    // makes that column NULL.
                                                    using (SqlConnection conn = new Connection().MobileConnection())
                                                    {
                                                        SqlCommand cmd = new SqlCommand();
                                                        cmd.Connection = conn;
                                                        using (cmd = new SqlCommand() { Connection = conn, CommandText = " update [dbo].[WDOD] set [ITEMS]=[ITEMS]+@ITEMS,[ITEMSB]=[ITEMSB]+@ITEMSB,[ITEMSSPECIAL]=[ITEMSSPECIAL]+@ITEMSSPECIAL where [WDOCID]=@WDOCID and [STOID]=@STOID" })
                                                        {
                                                            cmd.Connection = conn;
                                                            if (string.IsNullOrEmpty(rowline["SETID"].ToString()))
                                                            {
                                                                cmd.CommandText += " and setid is null";
                                                            }
                                                            else
                                                            {
                                                                cmd.CommandText += " and SETID=@SETID";
                                                                cmd.Parameters.Add(new SqlParameter("@SETID", rowline["SETID"].ToString()));
                                                            }
                                                            // The update uses the same key as the Merge count:
                                                            // the header id, the converted item id, and the
                                                            // SETID or its absence.
                                                            cmd.Parameters.Add(new SqlParameter("@WDOCID", long.Parse(number)));
                                                            cmd.Parameters.Add(new SqlParameter("@STOID", string.IsNullOrWhiteSpace(rowline["STOID"].ToString()) ? System.DBNull.Value : CommonFunctions.getMOBID("STO", rowline["STOID"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@ITEMS", string.IsNullOrWhiteSpace(rowline["ITEMS"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowline["ITEMS"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@ITEMSB", string.IsNullOrWhiteSpace(rowline["ITEMSB"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowline["ITEMSB"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@ITEMSSPECIAL", string.IsNullOrWhiteSpace(rowline["ITEMSSPECIAL"].ToString()) ? System.DBNull.Value : (object)decimal.Parse(rowline["ITEMSSPECIAL"].ToString())));
                                                            cmd.Connection.Open();
                                                            cmd.ExecuteNonQuery();
                                                            cmd.Connection.Close();
                                                        }

                                                    }

                                                }


                                            }
                                            // After all lines are written, UpdateWST receives the
                                            // final line table, the converted id of the document's
                                            // WARID as text, and the flow's WDOTID.
                                            UpdateWST(newLines, CommonFunctions.getMOBID("WAR", rowdoc["WARID"].ToString()).ToString(), DataTable.Rows[0]["WDOTID"].ToString());

                                            // Records the BOID in ZW_TEMPDOC_INWMS of the
                                            // BackOfficeConnection database, once the header and
                                            // lines are in.
                                            using (SqlConnection conn = new Connection().BackOfficeConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = conn;
                                                // newid() and getdate() are evaluated by SQL Server,
                                                // so the log row's id and time come from the server.
                                                cmd.CommandText = "insert into ZW_TEMPDOC_INWMS (ID,DOCID,InsertDate) values (newid(),@DOCID,getdate())";
                                                cmd.Parameters.Add(new SqlParameter("@DOCID", rowdoc["BOID"].ToString()));
                                                cmd.Connection.Open();
                                                cmd.ExecuteNonQuery();
                                                cmd.Connection.Close();
                                            }

                                            // Printing happens only when the flow names both a
                                            // PrintForm and a Printer. Forms are loaded from the
                                            // CrystalReports folder under the application base
                                            // directory.
                                            if (!string.IsNullOrEmpty(DataTable.Rows[0]["PrintForm"].ToString()) && !string.IsNullOrEmpty(DataTable.Rows[0]["Printer"].ToString()))
                                            {
                                                // A file name ending in .rpt is printed with Crystal
                                                // Reports. Any other form goes to PrintDevexpress.
                                                if (DataTable.Rows[0]["PrintForm"].ToString().EndsWith(".rpt"))
                                                {
                                                    DataRow xmlrow = TalleNoReadXml.Galaxy.Rows[0];

                                                    CrystalDecisions.Shared.HTMLFormatOptions htmlFormatOptions = new CrystalDecisions.Shared.HTMLFormatOptions();


                                                    //Create the report document.
                                                    CrystalDecisions.CrystalReports.Engine.ReportDocument myReportDocument = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                                                    //Load the report document.
                                                    myReportDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\" + DataTable.Rows[0]["PrintForm"].ToString());


                                                    // The report logs on to its database with the UserID
                                                    // and Password of the MobileConnection entry in the
                                                    // settings read through TalleNoReadXml, with spaces
                                                    // trimmed.
                                                    DataRow rowxml = TalleNoReadXml.Connection.Tables["MobileConnection"].Rows[0];
                                                    myReportDocument.SetDatabaseLogon(rowxml["UserID"].ToString().Trim(), rowxml["Password"].ToString().Trim());
                                                    // The report's first parameter, by index, receives
                                                    // the new WDOC id as text, so the report form must
                                                    // take that id as parameter 0.
                                                    myReportDocument.SetParameterValue(0, number);
                                                    CrystalDecisions.Shared.ExportOptions exportOptions = myReportDocument.ExportOptions;
                                                    exportOptions.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;

                                                    exportOptions.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
                                                    exportOptions.FormatOptions = htmlFormatOptions;
                                                    // Prints to the printer name from printersnicknames:
                                                    // one collated copy, with start and end page 0
                                                    // meaning all pages.
                                                    myReportDocument.PrintOptions.PrinterName = DataTable.Rows[0]["Printer"].ToString();
                                                    myReportDocument.PrintToPrinter(1, true, 0, 0);

                                                    // Close releases the loaded report before the loop
                                                    // moves on to the next document.
                                                    myReportDocument.Close();



                                                }
                                                else
                                                {
                                                    // The full file path, the printer name, the new WDOC
                                                    // id and the value 1 are handed to PrintDevexpress.
                                                    PrintDevexpress(AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\" + DataTable.Rows[0]["PrintForm"].ToString(), DataTable.Rows[0]["Printer"].ToString(), number, 1);
                                                }
                                                
                                            }
                                        }
                                        else
                                        {
                                            // No active flow exists for this document's DOTID.
                                            // sent is set to 0 in zw_tempdoc2 for its BOID, and
                                            // the Greek error text is logged; it says no flow is
                                            // declared for this document type with this series.
                                            using (SqlConnection conn = new Connection().BackOfficeConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = conn;
                                                using (cmd = new SqlCommand() { Connection = conn, CommandText = "UPDATE zw_tempdoc2 set sent=0 where boid=@boid" })
                                                {
                                                    cmd.Parameters.Add(new SqlParameter("@boid", rowdoc["BOID"].ToString()));
                                                    cmd.Connection.Open();
                                                    cmd.ExecuteNonQuery();
                                                    cmd.Connection.Close();
                                                }

                                            }
                                            SetError.NewError("SyncBO2WMS", "WDOCID:" + rowdoc["BOID"].ToString() + ":Δεν έχει δηλωθεί ροή για αυτόν τον τύπο παραστατικού με αυτή την σειρά!", "Δεν έχει δηλωθεί ροή για αυτόν τον τύπο παραστατικού με αυτή την σειρά!");


                                        }
                                    }
                                    else
                                    {
                                        // The document already has a WDOC row, so its entry in
                                        // zw_tempdoc2 of the BackOfficeConnection database is
                                        // deleted by BOID and nothing is inserted.
                                        using (SqlConnection conn = new Connection().BackOfficeConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = conn;
                                            using (cmd = new SqlCommand() { Connection = conn, CommandText = "delete from zw_tempdoc2 where boid=@boid" })
                                            {
                                                cmd.Parameters.Add(new SqlParameter("@boid", rowdoc["BOID"].ToString()));
                                                cmd.Connection.Open();
                                                cmd.ExecuteNonQuery();
                                                cmd.Connection.Close();
                                            }

                                        }
                                    }

                                }
                                catch (Exception ex)
                                {
                                    // Logs the BOID with the full exception text, plus the message
                                    // separately, then writes the message and stack trace to the
                                    // console. The foreach then continues with the next document.
                                    SetError.NewError("SyncBO2WMS", "WDOCID:" + rowdoc["BOID"].ToString() + ":" + ex, ex.Message);
                                    Console.WriteLine(ex.Message);
                                    Console.WriteLine(ex.StackTrace);
                                }
                            }

                            // The flag is cleared only after every queued document has been tried,
                            // so the next call can start a new run.
                            isBO2WMSBusy = false;
                        }
                        catch (Exception ex)
                        {
                            // Reached by exceptions outside the per-document try, such as a
                            // failure reading the queue. The flag is cleared so that later calls
                            // are not blocked.
                            Console.WriteLine(ex);
                            SetError.NewError("SyncBO2WMS", ex, ex.Message);
                            isBO2WMSBusy = false;
                        }


                    });
                }

            }
            catch (Exception ex)
            {
                // Last guard for an async void method, whose exceptions cannot be observed by the
                // caller. The exception is logged and the flag is cleared.
                Console.WriteLine(ex);
                SetError.NewError("SyncBO2WMS", ex, ex.Message);
                isBO2WMSBusy = false;
            }
        }
    }
}
