/*
 * Copies back-office documents that are flagged as sent into the database reached through
 * MobileConnection, as one WDOC header with WDOD lines each, working on a background task one
 * document at a time. For each pending zw_tempdoc row it first checks whether a WDOC with the same
 * BOID already exists, then looks up the active BO2WMS flow for the document's series and type,
 * which gives the target series, the document type and the print settings. The lines are read from
 * ZW_VW_TEMPDOD and edited in memory: they can be expanded into set components and given default
 * shelves. Then the header is inserted, the lines are inserted or merged, UpdateWST is called, a
 * marker row goes back to the back office and the document may be printed. A failure in one
 * document is logged and the loop moves on, and the static isBO2WMSBusy flag stops a second run
 * from starting while one is working.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using TalriRel.Connections;
using TalriRel.Settings;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace TalriRel.Functions
{
    internal partial class GalaxySynchronisation
    {
        /// <summary>
        /// Takes no arguments and returns nothing, so callers cannot await it. They can only see
        /// that a run has finished when isBO2WMSBusy goes back to false. Exceptions are caught at
        /// three levels: for each document, for the whole run inside the task, and around the await
        /// itself. Each level logs through SetError.NewError.
        /// </summary>
        public static async void SyncBO2WMS()
        {
            // Catches anything thrown around starting or awaiting the background task, logs it and
            // clears the busy flag so that the next call can run.
            try
            {
                // A call made while an earlier run is still working does nothing at all; the call
                // is not queued or retried.
                if (!isBO2WMSBusy)
                {

                    // The flag is set before the task starts, so calls that arrive while the task
                    // runs see it and return at once. It is cleared only after the document loop
                    // ends or in one of the catch blocks.
                    isBO2WMSBusy = true;

                    // All database and printing work runs on a thread-pool thread. The caller gets
                    // control back at this await, and the method resumes only to finish.
                    await System.Threading.Tasks.Task.Run(() =>
                    {
                        // Catches failures outside the per-document handler, such as the first
                        // back-office query failing. It logs them and clears the busy flag.
                        try
                        {
                            DataTable boDT = new DataTable();
                            using (SqlConnection cn = new Connection().BackOfficeConnection())
                            {
                                SqlCommand cmd = new SqlCommand();
                                cmd.Connection = cn;
                                // A pending document is a row with sent=1 whose FIRST_BOID is NULL
                                // or empty. Every column is read so that later code can read
                                // CUSID, WARID, WARID2, the STRING, NUMBER, DATE and BOOL slots,
                                // Origin and the other fields by name.
                                cmd.CommandText = "Select * from zw_tempdoc where sent=1 and (FIRST_BOID is null or FIRST_BOID='')";
                                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                {
                                    // Fill opens and closes the connection by itself, so no
                                    // explicit Open is needed here.
                                    da.Fill(boDT);
                                }
                            }

                            // Each document opens its own short connections. Documents handled
                            // earlier in the loop are already written when a later one fails.
                            foreach (DataRow bo in boDT.Rows)
                            {
                                // Number of WDOC rows that already carry this back-office id. A
                                // value of 0 means the document still has to be created.
                                int exists = 0;
                                // Per-document guard: any exception inside is logged with the
                                // document's BOID, and the loop goes on with the next row.
                                try
                                {
                                    using (SqlConnection cn = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = cn;
                                        using (SqlCommand command = cmd)
                                        {
                                            // Duplicate check by BOID on the mobile side, so a
                                            // document copied in an earlier pass is not inserted a
                                            // second time.
                                            command.CommandText = "Select count(1) from wdoc where boid=@boid";
                                            command.Parameters.Add(new SqlParameter("@boid", bo["BOID"].ToString()));
                                            cn.Open();
                                            // COUNT always returns exactly one row, so the scalar
                                            // is present and its text parses as an int.
                                            exists = int.Parse(command.ExecuteScalar().ToString());
                                            cn.Close();
                                        }
                                    }


                                    // There are three outcomes. If the document is not yet copied
                                    // and a flow exists, it is created. If it is not yet copied
                                    // and no flow exists, it is reset and logged. If it is already
                                    // copied, its zw_tempdoc2 row is deleted.
                                    if (exists == 0)
                                    {
                                        // Holds the flow rows that match this series and type.
                                        // Only the first row is used below for the type, the
                                        // series, the form and the printer.
                                        DataTable setDT = new DataTable();
                                        using (SqlConnection cn = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = cn;
                                            using (SqlCommand command = cmd)
                                            {
                                                // The flow is matched by the document's back-office
                                                // series (SERID) and type (DOTID) and must be
                                                // active. The left join adds the printer name, which
                                                // stays NULL when no PrinterNickNameID matches, and
                                                // that later turns printing off.
                                                command.CommandText = "Select BO2WMS.*,a.Printer from BO2WMS left join printersnicknames a on a.id = BO2WMS.PrinterNickNameID where bo2wms.BOSERID=@BOSERID AND bo2wms.BODOTID=@BODOTID and bo2wms.ACTIVE = 1";
                                                command.Parameters.Add(new SqlParameter("@BOSERID", bo["SERID"].ToString()));
                                                command.Parameters.Add(new SqlParameter("@BODOTID", bo["DOTID"].ToString()));
                                                using (SqlDataAdapter da = new SqlDataAdapter(command))
                                                {
                                                    da.Fill(setDT);
                                                }
                                            }
                                        }

                                        // setDT is never null after it is constructed, so only the
                                        // row count decides. An empty result leads to the else
                                        // branch, which resets zw_tempdoc2 and logs a missing
                                        // flow.
                                        if (setDT != null && setDT.Rows.Count > 0)
                                        {
                                            // Next number in the target series, later passed to
                                            // the header as WSERNUMBER.
                                            int serNumber = 0;
                                            using (SqlConnection cn = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd2 = new SqlCommand();
                                                cmd2.Connection = cn;
                                                using (SqlCommand command = cmd2)
                                                {
                                                    // Reads NUMBER+1 for the flow's WSERID. For a stored
                                                    // NUMBER of 41, the new document gets 42.
                                                    command.CommandText = "Select NUMBER+1 from WSER where ID=@WSERID";
                                                    command.Parameters.Add(new SqlParameter("@WSERID", setDT.Rows[0]["WSERID"].ToString()));
                                                    cn.Open();
                                                    // When WSER has no row for that id, ExecuteScalar
                                                    // returns null and the number falls back to 1.
                                                    // Otherwise the query runs a second time to read the
                                                    // value, on the same open connection.
                                                    serNumber = command.ExecuteScalar() == null ? 1 : int.Parse(command.ExecuteScalar().ToString());
                                                    cn.Close();
                                                }
                                            }

                                            // Three per-type options from WDOT, each false unless
                                            // the row says otherwise. MergeRows makes matching
                                            // lines add up instead of being inserted twice.
                                            // isDefaultShelf looks up and stores default shelves.
                                            // AnylizeSetItemsFromBO expands set items into their
                                            // components.
                                            bool MergeRows = false;
                                            bool isDefaultShelf = false;
                                            bool AnylizeSetItemsFromBO = false;

                                            using (SqlConnection cn = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd2 = new SqlCommand();
                                                cmd2.Connection = cn;
                                                using (SqlCommand command = cmd2)
                                                {
                                                    // The three columns are read below by position (0,
                                                    // 1, 2), so the order in this select must match the
                                                    // three assignments.
                                                    command.CommandText = "Select MergeLines,isDefaultShelfAllowed,AnylizeSetItemsFromBO from WDOT where ID=@WDOTID";
                                                    command.Parameters.Add(new SqlParameter("@WDOTID", setDT.Rows[0]["WDOTID"].ToString()));
                                                    DataTable Extra = new DataTable();
                                                    using (SqlDataAdapter da = new SqlDataAdapter(command))
                                                    {
                                                        da.Fill(Extra);
                                                    }

                                                    // If no WDOT row has this id, all three flags keep
                                                    // their default of false.
                                                    if (Extra.Rows.Count > 0)
                                                    {
                                                        // NULL or empty gives false. Any other value goes
                                                        // through bool.Parse, which accepts the True or
                                                        // False text that a bit column gives through
                                                        // ToString. Any other text throws and is logged by
                                                        // the per-document handler.
                                                        MergeRows = !String.IsNullOrEmpty(Extra.Rows[0][0].ToString()) ? bool.Parse(Extra.Rows[0][0].ToString()) : false;
                                                        isDefaultShelf = !String.IsNullOrEmpty(Extra.Rows[0][1].ToString()) ? bool.Parse(Extra.Rows[0][1].ToString()) : false;
                                                        AnylizeSetItemsFromBO = !String.IsNullOrEmpty(Extra.Rows[0][2].ToString()) ? bool.Parse(Extra.Rows[0][2].ToString()) : false;
                                                    }
                                                }
                                            }


                                            // Working copy of the document lines. It is changed in
                                            // memory (set expansion, shelf ids) before anything is
                                            // written to WDOD.
                                            DataTable tempDoD = new DataTable();

                                            using (SqlConnection cn = new Connection().BackOfficeConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = cn;
                                                // Lines are selected by the zw_tempdoc row's own ID,
                                                // not by its BOID.
                                                cmd.CommandText = "Select * from ZW_VW_TEMPDOD where ZW_TEMPDOCID=@ZW_TEMPDOCID";
                                                cmd.Parameters.Add(new SqlParameter("@ZW_TEMPDOCID", bo["ID"].ToString()));
                                                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                                {
                                                    da.Fill(tempDoD);

                                                }
                                            }

                                            // Three in-memory columns that the view does not have.
                                            // WSTOID and WSTOID2 receive the default shelf ids for
                                            // the first and second warehouse, and SETID marks
                                            // lines produced from a set. Because SETID is always
                                            // added, the merge code below can read it even when no
                                            // expansion took place.
                                            tempDoD.Columns.Add("WSTOID");
                                            tempDoD.Columns.Add("WSTOID2");
                                            tempDoD.Columns.Add("SETID");



                                            // Set expansion: each line whose item has active
                                            // SETSTO components is replaced by one line for each
                                            // component.
                                            if (AnylizeSetItemsFromBO)
                                            {
                                                // The loop runs over a copy because rows are removed
                                                // from and added to tempDoD inside it, and changing
                                                // the live collection would break its enumeration.
                                                // Component lines added here are not visited again,
                                                // so only one level of sets is expanded.
                                                foreach (DataRow row in tempDoD.Copy().Rows)
                                                {

                                                    DataTable setDTo = new DataTable();
                                                    using (SqlConnection cn = new Connection().MobileConnection())
                                                    {
                                                        SqlCommand cmd = new SqlCommand();
                                                        cmd.Connection = cn;
                                                        using (SqlCommand command = cmd)
                                                        {
                                                            command.Connection = cn;
                                                            // Finds the active components of the set. Each
                                                            // component brings its own back-office id from
                                                            // STO.BOID, which the new line carries in STOID.
                                                            command.CommandText = "select setsto.*,sto.BOID from setsto inner join sto on sto.id=setsto.stoid where SETID=@SETID and setsto.active=1";
                                                            // The line's back-office STOID is turned into a
                                                            // mobile id through getMOBID and used as SETID. A
                                                            // blank STOID passes NULL, which matches no row, so
                                                            // that line stays as it is.
                                                            command.Parameters.Add(new SqlParameter("@SETID", String.IsNullOrWhiteSpace(row["STOID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("STO", row["STOID"].ToString())));
                                                            using (SqlDataAdapter da = new SqlDataAdapter(command))
                                                            {
                                                                da.Fill(setDTo);
                                                            }
                                                        }
                                                    }

                                                    // No components means the item is not a set, and the
                                                    // line is left unchanged.
                                                    if (setDTo.Rows.Count > 0)
                                                    {
                                                        // Finds the original row by the ID value of its copy
                                                        // and removes it. If no row matches, First throws
                                                        // and the per-document handler logs the document.
                                                        tempDoD.Rows.Remove(tempDoD.AsEnumerable().Where(x => x["ID"].ToString() == row["ID"].ToString()).First());

                                                        foreach (DataRow rowo in setDTo.Rows)
                                                        {
                                                            // Each component line starts as a full copy of the
                                                            // set line. Price, discounts, notes, lot, line
                                                            // warehouse and the custom fields are therefore
                                                            // inherited unchanged.
                                                            DataRow newRow = tempDoD.NewRow();
                                                            newRow.ItemArray = row.ItemArray.Clone() as object[];
                                                            // A fresh Guid gives every component line its own
                                                            // ID, distinct from the removed set line and from
                                                            // the other components.
                                                            newRow["ID"] = Guid.NewGuid();
                                                            // STOID stays in back-office form, because every
                                                            // later step passes it through getMOBID with STO
                                                            // again.
                                                            newRow["STOID"] = rowo["BOID"].ToString();
                                                            // Quantity is the component quantity times the set
                                                            // quantity. A set line of 3 with a component
                                                            // QUANTITY of 2 becomes a line of 6.
                                                            newRow["ITEMS"] = double.Parse(rowo["QUANTITY"].ToString()) * double.Parse(row["ITEMS"].ToString());
                                                            // SETID keeps components of different sets apart
                                                            // when lines are merged, and it is written to
                                                            // WDOD.SETID.
                                                            newRow["SETID"] = rowo["SETID"].ToString();
                                                            tempDoD.Rows.Add(newRow);

                                                        }

                                                    }
                                                }
                                            }

                                            // Collects one message line for each item without a
                                            // default shelf. A non-empty value stops this document
                                            // before anything is written.
                                            string Error = "";

                                            // Default shelf lookup for every line, set components
                                            // included. It checks the document's warehouse and,
                                            // when WARID2 is set, the second warehouse as well.
                                            if (isDefaultShelf)
                                            {
                                                foreach (DataRow row in tempDoD.Rows)
                                                {
                                                    using (SqlConnection cn = new Connection().MobileConnection())
                                                    {
                                                        SqlCommand cmd = new SqlCommand();
                                                        cmd.Connection = cn;
                                                        using (SqlCommand command = cmd)
                                                        {
                                                            // A default shelf is a WSTO row with isdefault=1 for
                                                            // the item, on a shelf whose warehouse has the given
                                                            // back-office id. Because the warehouse is matched
                                                            // on war.boid, the document's WARID is passed
                                                            // without translation.
                                                            command.CommandText = "select wsto.id,sto.code,sto.notes from wsto inner join shelf " +
                                                                               " on wsto.shelfid=shelf.id inner join sto on wsto.stoid=sto.id inner join war on war.id=shelf.warid where wsto.stoid=@STOID and wsto.isdefault=1 and war.boid=@warboid";
                                                            command.Parameters.Add(new SqlParameter("@STOID", String.IsNullOrWhiteSpace(row["STOID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("STO", row["STOID"].ToString())));
                                                            // An empty WARID passes NULL, which matches no
                                                            // warehouse, so every line is then reported as
                                                            // having no default shelf.
                                                            command.Parameters.Add(new SqlParameter("@warboid", !String.IsNullOrWhiteSpace(bo["WARID"].ToString()) ? bo["WARID"].ToString() : DBNull.Value));
                                                            DataTable WSTODT = new DataTable();
                                                            using (SqlDataAdapter da = new SqlDataAdapter(command))
                                                            {
                                                                da.Fill(WSTODT);
                                                            }

                                                            // When no default shelf is found, the same command
                                                            // is run again with an item-only query to get the
                                                            // code and notes for the message. The @warboid
                                                            // parameter stays attached but this text does not
                                                            // use it. If the item itself is not found, Rows[0]
                                                            // throws and the per-document handler logs the
                                                            // document.
                                                            if (WSTODT.Rows.Count == 0)
                                                            {
                                                                command.CommandText = "select sto.code,sto.notes from sto where id=@STOID";
                                                                using (SqlDataAdapter da = new SqlDataAdapter(command))
                                                                {
                                                                    da.Fill(WSTODT);
                                                                }
                                                                // Each missing item adds one line with its code and
                                                                // notes, ended by Environment.NewLine, so the final
                                                                // log text lists all of them.
                                                                Error += "Το είδος " + WSTODT.Rows[0]["code"].ToString() + "-" + WSTODT.Rows[0]["notes"].ToString() + " δεν έχει προκαθορισμένο ράφι!" + Environment.NewLine;
                                                            }
                                                            else
                                                            {
                                                                // The first column of the first match is wsto.id. If
                                                                // several defaults exist, the row the server returns
                                                                // first is used.
                                                                row["WSTOID"] = WSTODT.Rows[0][0].ToString();
                                                            }
                                                        }
                                                    }
                                                    // The second warehouse is checked only when the
                                                    // document has a WARID2. Otherwise WSTOID2 stays
                                                    // empty and is later written as NULL.
                                                    if (!String.IsNullOrEmpty(bo["WARID2"].ToString()))
                                                    {
                                                        using (SqlConnection cn = new Connection().MobileConnection())
                                                        {
                                                            SqlCommand cmd = new SqlCommand();
                                                            cmd.Connection = cn;
                                                            using (SqlCommand command = cmd)
                                                            {
                                                                // Same lookup as for the first warehouse, now
                                                                // matched by WARID2.
                                                                command.CommandText = "select wsto.id,sto.code,sto.notes from wsto inner join shelf " +
                                                                                   " on wsto.shelfid=shelf.id inner join sto on wsto.stoid=sto.id inner join war on war.id=shelf.warid where wsto.stoid=@STOID and wsto.isdefault=1 and war.boid=@warboid";
                                                                command.Parameters.Add(new SqlParameter("@STOID", String.IsNullOrWhiteSpace(row["STOID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("STO", row["STOID"].ToString())));
                                                                command.Parameters.Add(new SqlParameter("@warboid", !String.IsNullOrWhiteSpace(bo["WARID2"].ToString()) ? bo["WARID2"].ToString() : DBNull.Value));
                                                                DataTable WSTODT = new DataTable();
                                                                using (SqlDataAdapter da = new SqlDataAdapter(command))
                                                                {
                                                                    da.Fill(WSTODT);
                                                                }

                                                                if (WSTODT.Rows.Count == 0)
                                                                {
                                                                    command.CommandText = "select sto.code,sto.notes from sto where id=@STOID";
                                                                    using (SqlDataAdapter da = new SqlDataAdapter(command))
                                                                    {
                                                                        da.Fill(WSTODT);
                                                                    }
                                                                    Error += "Το είδος " + WSTODT.Rows[0]["code"].ToString() + "-" + WSTODT.Rows[0]["notes"].ToString() + " δεν έχει προκαθορισμένο ράφι!" + Environment.NewLine;
                                                                }
                                                                else
                                                                {
                                                                    // Stores the second warehouse's default shelf. A
                                                                    // missing one adds to Error in the same way as
                                                                    // above.
                                                                    row["WSTOID2"] = WSTODT.Rows[0][0].ToString();
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                            }

                                            // Any missing shelf skips the document. Nothing is
                                            // written to WDOC, WDOD or ZW_TEMPDOC_INWMS in this
                                            // pass, and the collected messages go to the log
                                            // together with the BOID.
                                            if (!String.IsNullOrEmpty(Error))
                                            {
                                                SetError.NewError("SyncBO2WMS", "WDOCID:" + bo["BOID"].ToString() + ":" + Error, Error);
                                                continue;
                                            }


                                            // One mobile connection serves the header insert and
                                            // all line statements. Each statement opens it and
                                            // closes it again, so it has to be closed before the
                                            // next Open.
                                            using (SqlConnection cn = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = cn;
                                                // Id of the new WDOC row, kept as text. It links
                                                // every line, and it is also passed to the report as
                                                // its parameter.
                                                string wdocid;
                                                using (SqlCommand command = cmd)
                                                {
                                                    // Header insert. OUTPUT INSERTED.ID hands the new
                                                    // row's id back through ExecuteScalar. The SQL
                                                    // itself fixes DELETED=0, SENT=1, STATUS=0,
                                                    // IsEpikairopoiimeno, isCancelRules and isInProgress
                                                    // to 0, and CDATE to GETDATE(). Every other column
                                                    // comes from the parameters below.
                                                    command.CommandText = "INSERT INTO [dbo].[WDOC] (WDOTID,CUSID,MBSupplierID,SLMID,ADRID,MBSupplierSiteID,WARID,WARID2,MBShippingMethodID,PAYID,NOTES,TOTALVALUE," +
                                                        "TOTALDISCOUNT,MBDiscountPercentage,BODATE,BOEXECDATE,BOSHIPDATE,WSERID,WSERNUMBER,DELETED,SENT,STATUS,DESCRIPTION,COUNTNUM," +
                                                        "STRING0,STRING1,STRING2,STRING3,STRING4,STRING5,STRING6,NUMBER0,NUMBER1,NUMBER2,NUMBER3,NUMBER4," +
                                                        "NUMBER5,NUMBER6,DATE0,DATE1,DATE2,BOOL0,BOOL1,BOOL2,BOOL3,BOOL4,BOOL5,BOID,BOCODE,IsEpikairopoiimeno,isCancelRules,isInProgress,CreatedUsername,Origin,CDATE) " +
                                                        "OUTPUT INSERTED.ID  VALUES (@WDOTID,@CUSID,@MBSupplierID,@SLMID,@ADRID,@MBSupplierSiteID,@WARID,@WARID2,@MBShippingMethodID,@PAYID,@NOTES,@TOTALVALUE,@TOTALDISCOUNT," +
                                                        "@MBDiscountPercentage,@BODATE,@BOEXECDATE,@BOSHIPDATE,@WSERID,@WSERNUMBER,0,1,0,@DESCRIPTION,@COUNTNUM," +
                                                        "@STRING0,@STRING1,@STRING2,@STRING3,@STRING4,@STRING5,@STRING6,@NUMBER0,@NUMBER1,@NUMBER2,@NUMBER3,@NUMBER4,@NUMBER5,@NUMBER6,@DATE0,@DATE1,@DATE2," +
                                                        "@BOOL0,@BOOL1,@BOOL2,@BOOL3,@BOOL4,@BOOL5,@BOID,@BOCODE,0,0,0,@CreatedUsername,@Origin,GETDATE());";

                                                    // The document type and the series come from the
                                                    // flow row, not from the back-office document.
                                                    command.Parameters.Add(new SqlParameter("@WDotID", setDT.Rows[0]["WDOTID"].ToString()));
                                                    // Foreign keys arrive in back-office form and are
                                                    // translated with getMOBID, using the mobile table
                                                    // name. A blank value becomes NULL and is not looked
                                                    // up.
                                                    command.Parameters.Add(new SqlParameter("@CusID", String.IsNullOrWhiteSpace(bo["CUSID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("CUS", bo["CUSID"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@MBSupplierID", String.IsNullOrWhiteSpace(bo["SupplierID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("mbsupplier", bo["SupplierID"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@SLMID", String.IsNullOrWhiteSpace(bo["slmid"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("slm", bo["slmid"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@ADRID", String.IsNullOrWhiteSpace(bo["ADRID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("adr", bo["ADRID"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@MBSupplierSiteID", String.IsNullOrWhiteSpace(bo["MBSupplierSiteID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("MBSupplierSite", bo["MBSupplierSiteID"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@WARID", String.IsNullOrWhiteSpace(bo["WARID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("WAR", bo["WARID"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@WARID2", String.IsNullOrWhiteSpace(bo["WARID2"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("WAR", bo["WARID2"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@MBShippingMethodID", String.IsNullOrWhiteSpace(bo["MBShippingMethodID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("MBShippingMethod", bo["MBShippingMethodID"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@PAYID", String.IsNullOrWhiteSpace(bo["PAYID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("PAY", bo["PAYID"].ToString())));
                                                    // Text fields are passed as they are, except that
                                                    // empty or whitespace-only text becomes NULL.
                                                    command.Parameters.Add(new SqlParameter("@NOTES", !String.IsNullOrWhiteSpace(bo["NOTES"].ToString()) ? bo["NOTES"].ToString() : DBNull.Value));
                                                    // Amounts are parsed with decimal.Parse under the
                                                    // current culture, and a blank value becomes NULL.
                                                    // Text that does not parse throws, so the
                                                    // per-document handler skips the document.
                                                    command.Parameters.Add(new SqlParameter("@TOTALVALUE", String.IsNullOrWhiteSpace(bo["TOTALVALUE"].ToString()) ? DBNull.Value : (object)decimal.Parse(bo["TOTALVALUE"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@TOTALDISCOUNT", String.IsNullOrWhiteSpace(bo["TOTALDISCOUNT"].ToString()) ? DBNull.Value : (object)decimal.Parse(bo["TOTALDISCOUNT"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@MBDiscountPercentage", String.IsNullOrWhiteSpace(bo["MBDiscountPercentage"].ToString()) ? DBNull.Value : (object)decimal.Parse(bo["MBDiscountPercentage"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@WSERID", setDT.Rows[0]["WSERID"].ToString()));
                                                    // Series number read at the start of this document.
                                                    // For a WSER NUMBER of 41, this is 42.
                                                    command.Parameters.Add(new SqlParameter("@WSERNUMBER", serNumber));
                                                    // Dates go through DateTime.Parse of the column's
                                                    // text form, which also depends on the current
                                                    // culture. A blank value means NULL.
                                                    command.Parameters.Add(new SqlParameter("@BODATE", String.IsNullOrWhiteSpace(bo["BODATE"].ToString()) ? DBNull.Value : (object)DateTime.Parse(bo["BODATE"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@BOEXECDATE", String.IsNullOrWhiteSpace(bo["BOEXECDATE"].ToString()) ? DBNull.Value : (object)DateTime.Parse(bo["BOEXECDATE"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@BOSHIPDATE", String.IsNullOrWhiteSpace(bo["BOSHIPDATE"].ToString()) ? DBNull.Value : (object)DateTime.Parse(bo["BOSHIPDATE"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@DESCRIPTION", !String.IsNullOrWhiteSpace(bo["DESCRIPTION"].ToString()) ? bo["DESCRIPTION"].ToString() : DBNull.Value));
                                                    command.Parameters.Add(new SqlParameter("@COUNTNUM", !String.IsNullOrWhiteSpace(bo["COUNTNUM"].ToString()) ? bo["COUNTNUM"].ToString() : DBNull.Value));
                                                    command.Parameters.Add(new SqlParameter("@String0", !String.IsNullOrWhiteSpace(bo["String0"].ToString()) ? bo["String0"].ToString() : DBNull.Value));
                                                    command.Parameters.Add(new SqlParameter("@String1", !String.IsNullOrWhiteSpace(bo["String1"].ToString()) ? bo["String1"].ToString() : DBNull.Value));
                                                    command.Parameters.Add(new SqlParameter("@String2", !String.IsNullOrWhiteSpace(bo["String2"].ToString()) ? bo["String2"].ToString() : DBNull.Value));
                                                    command.Parameters.Add(new SqlParameter("@String3", !String.IsNullOrWhiteSpace(bo["String3"].ToString()) ? bo["String3"].ToString() : DBNull.Value));
                                                    command.Parameters.Add(new SqlParameter("@String4", !String.IsNullOrWhiteSpace(bo["String4"].ToString()) ? bo["String4"].ToString() : DBNull.Value));
                                                    command.Parameters.Add(new SqlParameter("@String5", !String.IsNullOrWhiteSpace(bo["String5"].ToString()) ? bo["String5"].ToString() : DBNull.Value));
                                                    command.Parameters.Add(new SqlParameter("@String6", !String.IsNullOrWhiteSpace(bo["String6"].ToString()) ? bo["String6"].ToString() : DBNull.Value));
                                                    command.Parameters.Add(new SqlParameter("@Number0", String.IsNullOrWhiteSpace(bo["Number0"].ToString()) ? DBNull.Value : (object)decimal.Parse(bo["Number0"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@Number1", String.IsNullOrWhiteSpace(bo["Number1"].ToString()) ? DBNull.Value : (object)decimal.Parse(bo["Number1"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@Number2", String.IsNullOrWhiteSpace(bo["Number2"].ToString()) ? DBNull.Value : (object)decimal.Parse(bo["Number2"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@Number3", String.IsNullOrWhiteSpace(bo["Number3"].ToString()) ? DBNull.Value : (object)decimal.Parse(bo["Number3"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@Number4", String.IsNullOrWhiteSpace(bo["Number4"].ToString()) ? DBNull.Value : (object)decimal.Parse(bo["Number4"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@Number5", String.IsNullOrWhiteSpace(bo["Number5"].ToString()) ? DBNull.Value : (object)decimal.Parse(bo["Number5"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@Number6", String.IsNullOrWhiteSpace(bo["Number6"].ToString()) ? DBNull.Value : (object)decimal.Parse(bo["Number6"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@Date0", String.IsNullOrWhiteSpace(bo["Date0"].ToString()) ? DBNull.Value : (object)DateTime.Parse(bo["Date0"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@Date1", String.IsNullOrWhiteSpace(bo["Date1"].ToString()) ? DBNull.Value : (object)DateTime.Parse(bo["Date1"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@Date2", String.IsNullOrWhiteSpace(bo["Date2"].ToString()) ? DBNull.Value : (object)DateTime.Parse(bo["Date2"].ToString())));
                                                    // Boolean slots use bool.Parse on the text form, so
                                                    // only values that print as True or False are
                                                    // accepted. A blank value becomes NULL.
                                                    command.Parameters.Add(new SqlParameter("@Bool0", String.IsNullOrWhiteSpace(bo["bool0"].ToString()) ? DBNull.Value : (object)bool.Parse(bo["bool0"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@Bool1", String.IsNullOrWhiteSpace(bo["bool1"].ToString()) ? DBNull.Value : (object)bool.Parse(bo["bool1"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@Bool2", String.IsNullOrWhiteSpace(bo["bool2"].ToString()) ? DBNull.Value : (object)bool.Parse(bo["bool2"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@Bool3", String.IsNullOrWhiteSpace(bo["Bool3"].ToString()) ? DBNull.Value : (object)bool.Parse(bo["Bool3"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@Bool4", String.IsNullOrWhiteSpace(bo["Bool4"].ToString()) ? DBNull.Value : (object)bool.Parse(bo["Bool4"].ToString())));
                                                    command.Parameters.Add(new SqlParameter("@Bool5", String.IsNullOrWhiteSpace(bo["Bool5"].ToString()) ? DBNull.Value : (object)bool.Parse(bo["Bool5"].ToString())));
                                                    // BOID is the value that the duplicate check on WDOC
                                                    // compares against in later passes.
                                                    command.Parameters.Add(new SqlParameter("@BOID", !String.IsNullOrWhiteSpace(bo["BOID"].ToString()) ? bo["BOID"].ToString() : DBNull.Value));
                                                    command.Parameters.Add(new SqlParameter("@BOCODE", !String.IsNullOrWhiteSpace(bo["BOCODE"].ToString()) ? bo["BOCODE"].ToString() : DBNull.Value));
                                                    command.Parameters.Add(new SqlParameter("@CreatedUsername", !String.IsNullOrWhiteSpace(bo["CreatedUsername"].ToString()) ? bo["CreatedUsername"].ToString() : DBNull.Value));
                                                    command.Parameters.Add(new SqlParameter("@Origin", !String.IsNullOrWhiteSpace(bo["Origin"].ToString()) ? bo["Origin"].ToString() : DBNull.Value));
                                                    cn.Open();
                                                    // ExecuteScalar returns the OUTPUT id. From here on
                                                    // the header exists, even if a later line statement
                                                    // fails.
                                                    wdocid = command.ExecuteScalar().ToString();
                                                    cn.Close();
                                                }

                                                // Each working line becomes either a new WDOD row or
                                                // an addition to an existing one.
                                                foreach (DataRow tempBOD in tempDoD.Rows)
                                                {
                                                    // Count of WDOD rows in this document that match the
                                                    // line. It stays 0 when MergeRows is off, so every
                                                    // line is then inserted.
                                                    int rowExists = 0;

                                                    // The merge key is the document, the item, the set,
                                                    // the lot and the serial number. For example, two
                                                    // lines of the same item with no set, lot or serial
                                                    // and quantities 2 and 5 end up as one row of 7.
                                                    if (MergeRows)
                                                    {
                                                        SqlCommand cmd2 = new SqlCommand();
                                                        cmd2.Connection = cn;
                                                        using (SqlCommand command = cmd2)
                                                        {
                                                            command.Connection = cn;
                                                            command.CommandText = "select count(*) from wdod where wdocid=@wdocid and stoid=@stoid ";
                                                            // An empty SETID, LOTID or SNID must match NULL in
                                                            // WDOD, because an equals comparison with a
                                                            // parameter never matches NULL in SQL. Otherwise the
                                                            // clause compares with the value itself.
                                                            if (String.IsNullOrEmpty(tempBOD["SETID"].ToString()))
                                                                command.CommandText += " and setid is null";
                                                            else
                                                            {
                                                                command.CommandText += " and SETID=@SETID";
                                                                command.Parameters.Add(new SqlParameter("@SETID", tempBOD["SETID"].ToString()));
                                                            }
                                                            if (String.IsNullOrEmpty(tempBOD["LOTID"].ToString()))
                                                                command.CommandText += " and lotid is null";
                                                            else
                                                            {
                                                                command.CommandText += " and LOTID=@LOTID";
                                                                // LOTID and SNID are translated to mobile ids here
                                                                // just as in the insert, so the comparison uses the
                                                                // same values that were stored.
                                                                command.Parameters.Add(new SqlParameter("@LOTID", CommonFunctions.getMOBID("LOT", tempBOD["LOTID"].ToString())));
                                                            }
                                                            if (String.IsNullOrEmpty(tempBOD["SNID"].ToString()))
                                                                command.CommandText += " and SNID is null";
                                                            else
                                                            {
                                                                command.CommandText += " and SNID=@SNID";
                                                                command.Parameters.Add(new SqlParameter("@SNID", CommonFunctions.getMOBID("SerialNumber", tempBOD["SNID"].ToString())));
                                                            }
                                                            command.Parameters.Add(new SqlParameter("@WDOCID", long.Parse(wdocid)));
                                                            command.Parameters.Add(new SqlParameter("@STOID", String.IsNullOrWhiteSpace(tempBOD["STOID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("STO", tempBOD["STOID"].ToString())));
                                                            cn.Open();
                                                            // COUNT always yields one row, so the scalar parses
                                                            // as an int.
                                                            rowExists = int.Parse(command.ExecuteScalar().ToString());
                                                            cn.Close();
                                                        }
                                                    }

                                                    // Insert path: the line has no matching WDOD row
                                                    // yet, or merging is off.
                                                    if (rowExists == 0)
                                                    {
                                                        SqlCommand cmd2 = new SqlCommand();
                                                        cmd2.Connection = cn;
                                                        using (SqlCommand command = cmd2)
                                                        {
                                                            command.Connection = cn;
                                                            // The SQL fixes DELETED=0, TTSID=1 and
                                                            // CDATE=GETDATE(). All other values come from the
                                                            // working line.
                                                            command.CommandText = " INSERT INTO [dbo].[WDOD]([WDOCID],[STOID],[WSTOID],[WSTOID2],[ITEMS],[ITEMSB],[ITEMSSPECIAL],[PRICE],[DELETED],[WARID],[DISCOUNT_A],[DISCOUNT],[FPA],[TTSID]," +
                                                                                "[NOTES],[NOTES2],[PNOTES],[LOTID],[SNID],[SETID],[CDATE],STRING0,STRING1,STRING2,NUMBER0,NUMBER1,NUMBER2,DATE0,DATE1,DATE2,BOOL0,BOOL1,BOOL2,BOID) " +
                                                                                " VALUES (@WDOCID,@STOID,@WSTOID,@WSTOID2,@ITEMS,@ITEMSB,@ITEMSSPECIAL,@PRICE,0,@WarID,@DiscountA,@Discount,@FPA,1, @NOTES,@NOTES2,@PNOTES," +
                                                                                "@LOTID,@SNID,@SETID,GETDATE(),@STRING0,@STRING1,@STRING2,@NUMBER0,@NUMBER1,@NUMBER2,@DATE0,@DATE1,@DATE2,@BOOL0,@BOOL1,@BOOL2,@BOID);";
                                                            command.Parameters.Add(new SqlParameter("@WDOCID", long.Parse(wdocid)));
                                                            command.Parameters.Add(new SqlParameter("@STOID", String.IsNullOrWhiteSpace(tempBOD["STOID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("STO", tempBOD["STOID"].ToString())));
                                                            // Quantities are parsed from the text form of the
                                                            // column, whatever its type. This also covers the
                                                            // products written by set expansion.
                                                            command.Parameters.Add(new SqlParameter("@ITEMS", String.IsNullOrWhiteSpace(tempBOD["ITEMS"].ToString()) ? DBNull.Value : (object)decimal.Parse(tempBOD["ITEMS"].ToString())));
                                                            command.Parameters.Add(new SqlParameter("@ITEMSB", String.IsNullOrWhiteSpace(tempBOD["ITEMSB"].ToString()) ? DBNull.Value : (object)decimal.Parse(tempBOD["ITEMSB"].ToString())));
                                                            command.Parameters.Add(new SqlParameter("@ITEMSSPECIAL", String.IsNullOrWhiteSpace(tempBOD["ITEMSSPECIAL"].ToString()) ? DBNull.Value : (object)decimal.Parse(tempBOD["ITEMSSPECIAL"].ToString())));
                                                            command.Parameters.Add(new SqlParameter("@PRICE", String.IsNullOrWhiteSpace(tempBOD["PRICE"].ToString()) ? DBNull.Value : (object)decimal.Parse(tempBOD["PRICE"].ToString())));
                                                            // Each line has its own warehouse in WarID,
                                                            // translated like the header's and independent of
                                                            // the header WARID.
                                                            command.Parameters.Add(new SqlParameter("@WarID", String.IsNullOrWhiteSpace(tempBOD["WarID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("War", tempBOD["WarID"].ToString())));
                                                            command.Parameters.Add(new SqlParameter("@Discount", String.IsNullOrWhiteSpace(tempBOD["Discount"].ToString()) ? DBNull.Value : (object)decimal.Parse(tempBOD["Discount"].ToString())));
                                                            command.Parameters.Add(new SqlParameter("@DiscountA", String.IsNullOrWhiteSpace(tempBOD["Discount_A"].ToString()) ? DBNull.Value : (object)decimal.Parse(tempBOD["Discount_A"].ToString())));
                                                            command.Parameters.Add(new SqlParameter("@FPA", String.IsNullOrWhiteSpace(tempBOD["FPA"].ToString()) ? DBNull.Value : (object)decimal.Parse(tempBOD["FPA"].ToString())));
                                                            command.Parameters.Add(new SqlParameter("@NOTES", !String.IsNullOrWhiteSpace(tempBOD["NOTES"].ToString()) ? tempBOD["NOTES"].ToString() : DBNull.Value));
                                                            command.Parameters.Add(new SqlParameter("@NOTES2", !String.IsNullOrWhiteSpace(tempBOD["NOTES2"].ToString()) ? tempBOD["NOTES2"].ToString() : DBNull.Value));
                                                            command.Parameters.Add(new SqlParameter("@PNOTES", !String.IsNullOrWhiteSpace(tempBOD["PNOTES"].ToString()) ? tempBOD["PNOTES"].ToString() : DBNull.Value));
                                                            command.Parameters.Add(new SqlParameter("@LOTID", String.IsNullOrWhiteSpace(tempBOD["LOTID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("LOT", tempBOD["LOTID"].ToString())));
                                                            command.Parameters.Add(new SqlParameter("@SNID", String.IsNullOrWhiteSpace(tempBOD["SNID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("SerialNumber", tempBOD["SNID"].ToString())));
                                                            // Shelf ids are written only when the default-shelf
                                                            // option is on; otherwise both columns are NULL.
                                                            command.Parameters.Add(new SqlParameter("@WSTOID", isDefaultShelf && !String.IsNullOrWhiteSpace(tempBOD["WSTOID"].ToString()) ? tempBOD["WSTOID"].ToString() : DBNull.Value));
                                                            command.Parameters.Add(new SqlParameter("@WSTOID2", isDefaultShelf && !String.IsNullOrWhiteSpace(tempBOD["WSTOID2"].ToString()) ? tempBOD["WSTOID2"].ToString() : DBNull.Value));
                                                            // SETID is already a mobile id from set expansion,
                                                            // so it is stored without translation.
                                                            command.Parameters.Add(new SqlParameter("@SETID", !String.IsNullOrWhiteSpace(tempBOD["SETID"].ToString()) ? tempBOD["SETID"].ToString() : DBNull.Value));
                                                            command.Parameters.Add(new SqlParameter("@STRING0", !String.IsNullOrWhiteSpace(tempBOD["STRING0"].ToString()) ? tempBOD["STRING0"].ToString() : DBNull.Value));
                                                            command.Parameters.Add(new SqlParameter("@STRING1", !String.IsNullOrWhiteSpace(tempBOD["STRING1"].ToString()) ? tempBOD["STRING1"].ToString() : DBNull.Value));
                                                            command.Parameters.Add(new SqlParameter("@STRING2", !String.IsNullOrWhiteSpace(tempBOD["STRING2"].ToString()) ? tempBOD["STRING2"].ToString() : DBNull.Value));
                                                            command.Parameters.Add(new SqlParameter("@NUMBER0", String.IsNullOrWhiteSpace(tempBOD["NUMBER0"].ToString()) ? DBNull.Value : (object)decimal.Parse(tempBOD["NUMBER0"].ToString())));
                                                            command.Parameters.Add(new SqlParameter("@NUMBER1", String.IsNullOrWhiteSpace(tempBOD["NUMBER1"].ToString()) ? DBNull.Value : (object)decimal.Parse(tempBOD["NUMBER1"].ToString())));
                                                            command.Parameters.Add(new SqlParameter("@NUMBER2", String.IsNullOrWhiteSpace(tempBOD["NUMBER2"].ToString()) ? DBNull.Value : (object)decimal.Parse(tempBOD["NUMBER2"].ToString())));
                                                            command.Parameters.Add(new SqlParameter("@DATE0", String.IsNullOrWhiteSpace(tempBOD["DATE0"].ToString()) ? DBNull.Value : (object)DateTime.Parse(tempBOD["DATE0"].ToString())));
                                                            command.Parameters.Add(new SqlParameter("@DATE1", String.IsNullOrWhiteSpace(tempBOD["DATE1"].ToString()) ? DBNull.Value : (object)DateTime.Parse(tempBOD["DATE1"].ToString())));
                                                            command.Parameters.Add(new SqlParameter("@DATE2", String.IsNullOrWhiteSpace(tempBOD["DATE2"].ToString()) ? DBNull.Value : (object)DateTime.Parse(tempBOD["DATE2"].ToString())));
                                                            command.Parameters.Add(new SqlParameter("@BOOL0", String.IsNullOrWhiteSpace(tempBOD["BOOL0"].ToString()) ? DBNull.Value : (object)bool.Parse(tempBOD["BOOL0"].ToString())));
                                                            command.Parameters.Add(new SqlParameter("@BOOL1", String.IsNullOrWhiteSpace(tempBOD["BOOL1"].ToString()) ? DBNull.Value : (object)bool.Parse(tempBOD["BOOL1"].ToString())));
                                                            command.Parameters.Add(new SqlParameter("@BOOL2", String.IsNullOrWhiteSpace(tempBOD["BOOL2"].ToString()) ? DBNull.Value : (object)bool.Parse(tempBOD["BOOL2"].ToString())));
                                                            // The line's own back-office id, carried over into
                                                            // WDOD.BOID.
                                                            command.Parameters.Add(new SqlParameter("@BOID", !String.IsNullOrWhiteSpace(tempBOD["BOID"].ToString()) ? tempBOD["BOID"].ToString() : DBNull.Value));
                                                            cn.Open();
                                                            command.ExecuteNonQuery();
                                                            cn.Close();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Merge path: adds this line's quantities to the row
                                                        // found by the same key. Price, notes and every
                                                        // other field of that row keep the values of the
                                                        // line inserted first.
                                                        SqlCommand cmd2 = new SqlCommand();
                                                        cmd2.Connection = cn;
                                                        using (SqlCommand command = cmd2)
                                                        {
                                                            command.Connection = cn;
                                                            // Quantities are added in SQL. Under SQL arithmetic,
                                                            // a NULL on either side gives NULL, so a blank
                                                            // quantity here leaves that column NULL.
                                                            command.CommandText = " update [dbo].[WDOD] set [ITEMS]=[ITEMS]+@ITEMS,[ITEMSB]=[ITEMSB]+@ITEMSB,[ITEMSSPECIAL]=[ITEMSSPECIAL]+@ITEMSSPECIAL" +
                                                                " where [WDOCID]=@WDOCID and [STOID]=@STOID";

                                                            // The WHERE clause gets the same NULL-aware key as
                                                            // the count query, so the update changes the rows
                                                            // that were counted.
                                                            if (String.IsNullOrEmpty(tempBOD["SETID"].ToString()))
                                                                command.CommandText += " and setid is null";
                                                            else
                                                            {
                                                                command.CommandText += " and SETID=@SETID";
                                                                command.Parameters.Add(new SqlParameter("@SETID", tempBOD["SETID"].ToString()));
                                                            }
                                                            if (String.IsNullOrEmpty(tempBOD["LOTID"].ToString()))
                                                                command.CommandText += " and lotid is null";
                                                            else
                                                            {
                                                                command.CommandText += " and LOTID=@LOTID";
                                                                command.Parameters.Add(new SqlParameter("@LOTID", CommonFunctions.getMOBID("LOT", tempBOD["LOTID"].ToString())));
                                                            }
                                                            if (String.IsNullOrEmpty(tempBOD["SNID"].ToString()))
                                                                command.CommandText += " and SNID is null";
                                                            else
                                                            {
                                                                command.CommandText += " and SNID=@SNID";
                                                                command.Parameters.Add(new SqlParameter("@SNID", CommonFunctions.getMOBID("SerialNumber", tempBOD["SNID"].ToString())));
                                                            }
                                                            command.Parameters.Add(new SqlParameter("@WDOCID", long.Parse(wdocid)));
                                                            command.Parameters.Add(new SqlParameter("@STOID", String.IsNullOrWhiteSpace(tempBOD["STOID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("STO", tempBOD["STOID"].ToString())));
                                                            command.Parameters.Add(new SqlParameter("@ITEMS", String.IsNullOrWhiteSpace(tempBOD["ITEMS"].ToString()) ? DBNull.Value : (object)decimal.Parse(tempBOD["ITEMS"].ToString())));
                                                            command.Parameters.Add(new SqlParameter("@ITEMSB", String.IsNullOrWhiteSpace(tempBOD["ITEMSB"].ToString()) ? DBNull.Value : (object)decimal.Parse(tempBOD["ITEMSB"].ToString())));
                                                            command.Parameters.Add(new SqlParameter("@ITEMSSPECIAL", String.IsNullOrWhiteSpace(tempBOD["ITEMSSPECIAL"].ToString()) ? DBNull.Value : (object)decimal.Parse(tempBOD["ITEMSSPECIAL"].ToString())));
                                                            cn.Open();
                                                            command.ExecuteNonQuery();
                                                            cn.Close();
                                                        }
                                                    }
                                                }

                                                // Called once for each document after all its lines
                                                // are written. It receives the final in-memory
                                                // lines, the mobile id of the document's warehouse
                                                // and the flow's type id.
                                                UpdateWST(tempDoD, CommonFunctions.getMOBID("WAR", bo["WARID"].ToString()).ToString(), setDT.Rows[0]["WDOTID"].ToString());

                                                // Marker row in the back office recording that this
                                                // BOID reached the mobile database. It is written
                                                // after UpdateWST, so a failure before this point
                                                // leaves no marker even though the header may
                                                // already exist.
                                                using (SqlConnection cnBackOffice = new Connection().BackOfficeConnection())
                                                {
                                                    SqlCommand cmd2 = new SqlCommand();
                                                    cmd2.Connection = cnBackOffice;
                                                    cmd2.CommandText = "insert into ZW_TEMPDOC_INWMS (ID,DOCID,InsertDate) values (newid(),@DOCID,getdate())";
                                                    cmd2.Parameters.Add(new SqlParameter("@DOCID", bo["BOID"].ToString()));
                                                    cnBackOffice.Open();
                                                    cmd2.ExecuteNonQuery();
                                                    cnBackOffice.Close();
                                                }

                                                // Printing happens only when the flow has both a
                                                // form file name and a resolved printer name.
                                                if (!String.IsNullOrEmpty(setDT.Rows[0]["PrintForm"].ToString()) && !String.IsNullOrEmpty(setDT.Rows[0]["Printer"].ToString()))
                                                {
                                                    // A .rpt file is printed with Crystal Reports. Any
                                                    // other form file goes to PrintDevexpress, with the
                                                    // same folder, the printer, the document id and one
                                                    // copy.
                                                    if (setDT.Rows[0]["PrintForm"].ToString().EndsWith(".rpt"))
                                                    {
                                                        DataRow generalSettings = ReadXml.Galaxy.Rows[0];
                                                        DiskFileDestinationOptions diskFileDestinationOptions = new DiskFileDestinationOptions();
                                                        HTMLFormatOptions formatOptions = new HTMLFormatOptions();
                                                        ReportDocument crystalReportDocument = new ReportDocument();


                                                        // Form files are loaded from the CrystalReports
                                                        // folder under the application's base directory.
                                                        crystalReportDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\" + setDT.Rows[0]["PrintForm"].ToString());

                                                        DataTable CompanyDT = new DataTable();

                                                        // The report logs on with the user and password of
                                                        // the MobileConnection entry in the settings, with
                                                        // spaces trimmed.
                                                        DataRow conDT = ReadXml.Connection.Tables["MobileConnection"].Rows[0];


                                                        crystalReportDocument.SetDatabaseLogon(conDT["UserID"].ToString().Trim(), conDT["Password"].ToString().Trim());
                                                        // The first report parameter receives the new WDOC
                                                        // id, as text.
                                                        crystalReportDocument.SetParameterValue(0, wdocid);



                                                        ExportOptions CrExportOptions = crystalReportDocument.ExportOptions;
                                                        CrExportOptions.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                                                        CrExportOptions.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
                                                        CrExportOptions.FormatOptions = formatOptions;
                                                        // The printer name comes from printersnicknames
                                                        // through the flow's PrinterNickNameID.
                                                        crystalReportDocument.PrintOptions.PrinterName = setDT.Rows[0]["Printer"].ToString();
                                                        // Sends one collated copy to the printer, with 0 and
                                                        // 0 as the start and end page, which prints all
                                                        // pages.
                                                        crystalReportDocument.PrintToPrinter(1, true, 0, 0);


                                                        // Closing releases the loaded report before the loop
                                                        // moves to the next document.
                                                        crystalReportDocument.Close();
                                                    }
                                                    else
                                                    {
                                                        PrintDevexpress(AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\" + setDT.Rows[0]["PrintForm"].ToString(), setDT.Rows[0]["Printer"].ToString(), wdocid, 1);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // No active flow for this series and type: the
                                            // zw_tempdoc2 row for the BOID is set back to sent=0,
                                            // the document is logged, and no WDOC is created.
                                            using (SqlConnection cn = new Connection().BackOfficeConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = cn;
                                                using (SqlCommand command = cmd)
                                                {
                                                    command.CommandText = "UPDATE zw_tempdoc2 set sent=0 where boid=@boid";
                                                    command.Parameters.Add(new SqlParameter("@boid", bo["BOID"].ToString()));
                                                    cn.Open();
                                                    command.ExecuteNonQuery();
                                                    cn.Close();
                                                }
                                            }

                                            // The same message goes in as the log detail and as
                                            // the short text. In the detail it is prefixed with
                                            // WDOCID and the BOID.
                                            SetError.NewError("SyncBO2WMS", "WDOCID:" + bo["BOID"].ToString() + ":" + "Δεν έχει δηλωθεί ροή για αυτόν τον τύπο παραστατικού με αυτή την σειρά!" + "", "Δεν έχει δηλωθεί ροή για αυτόν τον τύπο παραστατικού με αυτή την σειρά!");
                                        }
                                        // After a created document or a missing flow, the loop
                                        // moves on to the next pending document.
                                        continue;
                                    }
                                    else
                                    {
                                        // The document already exists in WDOC, so its zw_tempdoc2
                                        // row is deleted. The existing WDOC itself is left
                                        // unchanged.
                                        using (SqlConnection cn = new Connection().BackOfficeConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = cn;
                                            using (SqlCommand command = cmd)
                                            {
                                                command.CommandText = "delete from zw_tempdoc2 where boid=@boid";
                                                command.Parameters.Add(new SqlParameter("@boid", bo["BOID"].ToString()));
                                                cn.Open();
                                                command.ExecuteNonQuery();
                                                cn.Close();
                                            }
                                        }
                                        continue;
                                    }

                                }
                                catch (Exception exossoc)
                                {
                                    // The full exception text, stack trace included, is stored
                                    // together with the BOID. The short message is passed
                                    // separately.
                                    SetError.NewError("SyncBO2WMS", "WDOCID:" + bo["BOID"].ToString() + ":" + exossoc, exossoc.Message);
                                    Console.WriteLine(exossoc.Message);
                                    Console.WriteLine(exossoc.StackTrace);
                                    // A failing document never stops the rest of the run.
                                    continue;
                                }
                            }

                            // Reached after every pending document has been tried. From here on, a
                            // new call can start another run.
                            isBO2WMSBusy = false;
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            SetError.NewError("SyncBO2WMS", ex, ex.Message);
                            // Cleared even when the run failed, so that a single failure does not
                            // block synchronisation for good.
                            isBO2WMSBusy = false;
                        }
                    });
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                SetError.NewError("SyncBO2WMS", ex, ex.Message);
                isBO2WMSBusy = false;
            }
        }
    }
}
