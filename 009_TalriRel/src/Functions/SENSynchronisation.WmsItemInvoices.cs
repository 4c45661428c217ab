/*
 * Runs one pass that moves pending type-2 warehouse documents from the mobile SQL Server database
 * into the Oracle back office, then prints them. The configured back-office account is set to
 * Active = 1 for the pass, and its old value is put back in a finally block. Each pending header
 * is checked in turn: a missing series is looked up, merged documents wait for their parent's
 * status, package-bound documents wait for their package status, and the parts of a set are
 * checked and folded into one line. The header and its lines go to SendItemDocuments as a DataSet;
 * a nonzero id marks the WDOC rows sent and prints the document. A call that finds the static busy
 * flag set does nothing.
 */
using DevExpress.XtraReports.Parameters;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
namespace TalriRel.Functions
{
    partial class SENSynchronisation
    {
        /// <summary>
        /// Callers cannot await this method: it returns at the first await, and the work runs on a
        /// pool thread. Errors are recorded through SetError.NewError, and this method does not
        /// throw them back to the caller.
        /// </summary>
        public static async void SyncWMSItemInvoice()
        {
            try
            {
                // The flag is read and then set in two separate steps. A call made while a pass is
                // running sees true and returns without doing anything.
                if (!isWMSItemInvoiceBusy)
                {
                    // The flag is set before Task.Run starts and cleared only after the awaited
                    // work ends, so it covers the whole pass, including the restore in the finally
                    // block.
                    isWMSItemInvoiceBusy = true;
                    await System.Threading.Tasks.Task.Run(() =>
                    {
                        try
                        {
                            // The first row of the SENConnection settings table gives two things:
                            // the account name whose Active flag is switched, and the user name
                            // and password passed to SendItemDocuments.
                            var SENConnection = Settings.ReadXml.Connection.Tables["SENConnection"].Rows[0];
                            // Holds the account's Active value read before the pass, so the
                            // finally block can write the same value back.
                            int previousActive = 0;


                            // Holds every pending header read at the start of the pass. The loop
                            // below edits these rows in place, for example by filling in DOSBOID,
                            // before copying them into the data set it submits.
                            DataTable DOC = new DataTable();

                            using (var conn = new Connections.Connection().BackOfficeOraConnection())
                            {
                                OracleCommand cmd = new OracleCommand();
                                cmd.Connection = conn;
                                cmd.CommandText = "select Active from S01000.secusr  Where Name = :name";
                                cmd.Parameters.Add(new OracleParameter("name", SENConnection["Username"]?.ToString()));
                                conn.Open();
                                // If no account matches, ExecuteScalar returns null and ToString
                                // throws. That happens before the try/finally, so Active is never
                                // changed, and the exception reaches the outer catch of the task.
                                previousActive = int.Parse(cmd.ExecuteScalar().ToString());
                                conn.Close();
                            }
                            // The account is forced to Active = 1 for the length of the pass, and
                            // the value read above is written back after the loop, also when an
                            // exception escapes the loop.
                            using (var conn = new Connections.Connection().BackOfficeOraConnection())
                            {
                                OracleCommand cmd = new OracleCommand();
                                cmd.Connection = conn;
                                cmd.CommandText = "Update S01000.secusr Set Active = 1 Where Name = :name";
                                cmd.Parameters.Add(new OracleParameter("name", SENConnection["Username"]?.ToString()));
                                conn.Open();
                                cmd.ExecuteNonQuery();
                                conn.Close();
                            }
                            try
                            {

                            using (var conn = new Connections.Connection().MobileConnection())
                            {
                                using (SqlCommand cmd = new SqlCommand())
                                {

                                    cmd.Connection = conn;
                                    // Only headers with Type 2 are read. SERBOID, CustBOID and
                                    // SUPPBOID are repeated under the names DOSBOID, CUSBOID and
                                    // SUPBOID, which are the column names the later code and the
                                    // submitted data set use.
                                    cmd.CommandText = "Select *,SERBOID as DOSBOID,CustBOID as CUSBOID,SUPPBOID as SUPBOID from SYSTEM_WDOC_TOSEND where Type=2";
                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                    {
                                        DOC.TableName = "DOC";
                                        // SqlDataAdapter.Fill opens and closes a closed connection
                                        // by itself, so no Open call is needed here.
                                        da.Fill(DOC);
                                        DOC.PrimaryKey = new DataColumn[] { DOC.Columns["ID"] };
                                    }
                                }
                            }
                            // Documents are handled one at a time. The continue statements skip
                            // only the current document, and a skipped document stays in
                            // SYSTEM_WDOC_TOSEND for the next pass. An exception thrown outside
                            // the submit try block below ends the whole loop instead. It runs the
                            // finally block and is recorded by the task's catch, so the remaining
                            // documents wait for the next call.
                            foreach (DataRow row in DOC.Rows)
                            {
                                // Status of the parent document, read only for merged documents.
                                // The merged branch below goes ahead only when this is "2".
                                string statusexists = ("0");
                                // An empty or null WaitPkg counts as false. Any other text must
                                // parse as a boolean, or bool.Parse throws.
                                bool waitpkg = !string.IsNullOrEmpty(row["WaitPkg"].ToString()) && bool.Parse(row["WaitPkg"].ToString());
                                // Status of the package linked to the document. It stays "0" when
                                // no package applies or none is found, which holds back any
                                // document that waits for its package.
                                string statuspkg = ("0");
                                // Stays false for documents that are not merged, so their send
                                // check below always passes. For merged documents it holds the
                                // document's own SENT flag, so a row already sent with its group
                                // is not sent again.
                                bool wdocsent = false;
                                // When no back-office series is stored, it is looked up from the
                                // document type and the branch. If that lookup finds nothing, this
                                // document is logged and skipped.
                                if (row["DOSBOID"].ToString() == "")
                                {
                                    using (var conn = new Connections.Connection().BackOfficeOraConnection())
                                    {
                                        OracleCommand cmd = new OracleCommand();
                                        cmd.Connection = conn;
                                        // Finds the series by joining xts to dos on dosid,
                                        // filtered by the document type (DotBOID) and the branch
                                        // (BRABOID). If several series match, the first row
                                        // returned is used.
                                        cmd.CommandText = "select xts.dosid from xts inner join dos on xts.dosid=dos.dosid where dotid = :dotid and braid = :braid";
                                        cmd.Parameters.Add(new OracleParameter("dotid", row["DotBOID"]));
                                        cmd.Parameters.Add(new OracleParameter("braid", row["BRABOID"]));
                                        DataTable dt = new DataTable();
                                        OracleDataAdapter da = new OracleDataAdapter(cmd);
                                        da.Fill(dt);
                                        if (dt.Rows.Count == 0)
                                        {
                                            SetError.NewError("SyncWMSItemInvoice", "No series for the document type and branch\nWDOCID: " + row["ID"]?.ToString(), "No series for the document type and branch");
                                            continue;
                                        }
                                        // The series is written into the DOC row itself, so the
                                        // copy submitted later through row.ItemArray carries it.
                                        row["DOSBOID"] = dt.Rows[0]["DOSID"];
                                    }
                                   
                                }
                                DataTable DOD = new DataTable();
                                // MergeWDocs must hold text that bool.Parse accepts. An empty
                                // value throws, which ends the loop as described above.
                                if (bool.Parse(row["MergeWDocs"].ToString()))
                                {
                                    //τσεκαρισμα αν πρεπει να στελνω συγχωνευμενο παραστατικο
                                    using (var conn = new Connections.Connection().MobileConnection())
                                    {
                                        using (SqlCommand cmd = new SqlCommand())
                                        {
                                            cmd.Connection = conn;
                                            // Reads the status of the parent document named by
                                            // PDOCID. A missing parent makes ExecuteScalar return
                                            // null, and ToString then throws.
                                            cmd.CommandText = "select status from wdoc where id=@PDOCID";
                                            cmd.Parameters.Add(new SqlParameter("@PDOCID", row["PDOCID"]));
                                            conn.Open();
                                            statusexists = (cmd.ExecuteScalar().ToString());
                                            conn.Close();
                                        }
                                        using (SqlCommand cmd = new SqlCommand())
                                        {
                                            cmd.Connection = conn;
                                            // Reads this document's own SENT flag, which decides
                                            // below whether a merged document is sent again.
                                            cmd.CommandText = "select sent from wdoc where id=@ID";
                                            cmd.Parameters.Add(new SqlParameter("@ID", row["ID"]));
                                            conn.Open();
                                            wdocsent = bool.Parse(cmd.ExecuteScalar().ToString());
                                            conn.Close();
                                        }
                                    }

                                }
                                #region ελεγχοι υποχρεωτικοτητας παρτιδων ανα τεμαχιο
                                // For a document that waits for packages, the package status is
                                // taken from this document's links when its own WDOT has ToPkg
                                // set. Otherwise it is taken from the parent's links when the
                                // parent's WDOT has ToPkg set. When neither is set, statuspkg
                                // stays "0", and the document is not sent.
                                if (waitpkg)
                                {
                                    bool wdotpkg = false;
                                    bool pdocpkg = false;
                                    using (var conn = new Connections.Connection().MobileConnection())
                                    {
                                        using (SqlCommand cmd = new SqlCommand())
                                        {
                                            cmd.Connection = conn;
                                            //Ελεγχει αν υπάρχει συσχετισμός με παραστατικό με παρτίδα ανα τεμάχιο στο wdot
                                            cmd.CommandText = "select ToPkg from wdot where id=@WDOTID";
                                            cmd.Parameters.Add(new SqlParameter("@WDOTID", row["WDOTID"]));
                                            conn.Open();
                                            // ToPkg must not be NULL, because bool.Parse of an
                                            // empty string throws.
                                            wdotpkg = bool.Parse(cmd.ExecuteScalar().ToString());
                                            conn.Close();
                                        }
                                        //Ελεγχει αν υπάρχει συσχετισμός με παραστατικό με παρτίδα ανα τεμάχιο στο pdoc
                                        if (!string.IsNullOrEmpty(row["PDOCID"].ToString()))
                                        {
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = conn;
                                                // Finds the WDOT of the parent document through
                                                // WDOC, then reads that WDOT's ToPkg flag.
                                                cmd.CommandText = "select ToPkg from wdot where id=(select WDOTID FROM WDOC WHERE ID=@PDOCID)";
                                                cmd.Parameters.Add(new SqlParameter("@PDOCID", row["PDOCID"]));
                                                conn.Open();
                                                pdocpkg = bool.Parse(cmd.ExecuteScalar().ToString());
                                                conn.Close();
                                            }
                                        }
                                        if (wdotpkg)
                                        {
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = conn;
                                                // Only one linked package status is read (top(1)
                                                // with no order), even if the document is linked to
                                                // several packages.
                                                cmd.CommandText = "select top(1)status from pkgdoc a inner join LinkPkgWDOC b on a.ID=b.PkgDocID where b.WDOCID=@ID";
                                                cmd.Parameters.Add(new SqlParameter("@ID", row["ID"]));
                                                conn.Open();
                                                var result = cmd.ExecuteScalar();
                                                // No linked package gives "0", the same value as a
                                                // package whose status is not "2", so the document
                                                // waits.
                                                statuspkg = result == null ? "0" : result.ToString();
                                                conn.Close();
                                            }
                                        }
                                        else if (pdocpkg)
                                        {
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = conn;
                                                cmd.CommandText = "select top(1)status from pkgdoc a inner join LinkPkgWDOC b on a.ID=b.PkgDocID where b.WDOCID=@PDOCID";
                                                cmd.Parameters.Add(new SqlParameter("@PDOCID", row["PDOCID"]));
                                                conn.Open();
                                                var result = cmd.ExecuteScalar();
                                                statuspkg = result == null ? "0" : result.ToString();
                                                conn.Close();
                                            }
                                        }
                                    }
                                }
                                #endregion
                                // Example: WaitPkg true and a package status of "1" skips the
                                // document for now. WaitPkg false sends it whatever the package
                                // status is.
                                if (!waitpkg || statuspkg == "2")
                                {



                                    if (!wdocsent)
                                    {
                                        // A plain document sends its own unsent lines. A merged
                                        // document sends the unsent lines of every non-deleted
                                        // WDOC that shares its PDOCID, so one back-office document
                                        // covers the whole group.
                                        if (!bool.Parse(row["MergeWDocs"].ToString()))
                                        {
                                            using (var conn = new Connections.Connection().MobileConnection())
                                            {
                                                using (SqlCommand cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = conn;
                                                    // Lines already marked IsSet are left out. STOBOID
                                                    // is repeated as BOID, the item key the submitted
                                                    // lines carry.
                                                    cmd.CommandText = "select *,STOBOID as BOID from SYSTEM_WDOD_TOSEND Where WDOCID=@WDOCID and (IsSet is null or isSet=0) order by id";
                                                    cmd.Parameters.Add(new SqlParameter("@WDOCID", row["ID"]));
                                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                                    {
                                                        DOD.TableName = "DOD";
                                                        da.Fill(DOD);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Lines of a merged document are loaded only when the
                                            // parent has status "2". Otherwise the document is
                                            // skipped until a later pass.
                                            if (statusexists == "2")
                                            {
                                                using (var conn = new Connections.Connection().MobileConnection())
                                                {
                                                    using (SqlCommand cmd = new SqlCommand())
                                                    {
                                                        cmd.Connection = conn;
                                                        // Collects lines across all non-deleted siblings of
                                                        // the same parent, ordered by line id.
                                                        cmd.CommandText = "select *,STOBOID as BOID from SYSTEM_WDOD_TOSEND Where WDOCID in (select id from wdoc where pdocid=@PDOCID and wdoc.deleted=0)  and (IsSet is null or isSet=0) order by id";
                                                        cmd.Parameters.Add(new SqlParameter("@PDOCID", row["PDOCID"]));
                                                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                                        {
                                                            DOD.TableName = "DOD";
                                                            da.Fill(DOD);
                                                        }
                                                    }
                                                }

                                            }
                                            else
                                                continue;
                                        }


                                        // Clone copies only the columns, with no rows. DODrows
                                        // becomes the final line table: ordinary lines first, then
                                        // one line per set.
                                        var DODrows = DOD.Clone();
                                        // Lines with an empty SETID are ordinary items and are
                                        // passed through unchanged.
                                        var fullitems = DOD.AsEnumerable().Where(x => x["SETID"].ToString() == "").ToList();
                                        // Lines with a SETID are parts of a set. They are summed
                                        // per part, checked, and replaced by a single line for the
                                        // set.
                                        var setitems = DOD.AsEnumerable().Where(x => x["SETID"].ToString() != "").ToList();
                                        // Collects one message for each failed set check. If any
                                        // check fails, the document is recorded as an error and
                                        // not sent.
                                        var errors = "";
                                        // Gets one row for each distinct pair of SETID and STOID,
                                        // so a part that appears on several lines is handled once.
                                        var setitemsrows = DOD.Clone();
                                        // Example: set S with part P1 on two lines of 3 and 3, and
                                        // part P2 on one line of 12. setsto gives P1 a quantity of
                                        // 2 and P2 a quantity of 4. P1 then gets ITEMS 6 and
                                        // ITEMSSPECIAL 3, and P2 gets ITEMS 12 and ITEMSSPECIAL 3,
                                        // so both parts stand for 3 sets.
                                        foreach (var setrow in setitems)
                                        {
                                            //this set hasn't been added yet both in items and parts part
                                            if (setitemsrows.AsEnumerable().Where(x => x["SETID"].ToString() == setrow["SETID"].ToString() && x["STOID"].ToString() == setrow["STOID"].ToString()).Count() == 0)
                                            {
                                                // If setsto has no row for this part, setquantity
                                                // stays 1 and setboid stays "". The set count is
                                                // then the summed part quantity, and the BOID is
                                                // empty.
                                                double setquantity = 1;
                                                string setboid = "";
                                                // Writes the summed quantity of this part back into
                                                // the first DOD row found for it. That row is the
                                                // one imported into setitemsrows below.
                                                setrow["ITEMS"] = DOD.AsEnumerable().Where(x => x["SETID"].ToString() == setrow["SETID"].ToString() && x["STOID"].ToString() == setrow["STOID"].ToString()).Sum(x => decimal.Parse(x["ITEMS"].ToString()));

                                                using (var conn = new Connections.Connection().MobileConnection())
                                                {
                                                    SqlCommand cmd = new SqlCommand();
                                                    cmd.Connection = conn;
                                                    // quantity is how many of this part one set holds.
                                                    // boid comes from the sto row of the set itself
                                                    // (sto.id = setid), not from the part.
                                                    cmd.CommandText = "Select quantity, boid from setsto inner join sto on sto.id = setsto.setid where setid=@setid and stoid=@stoid";
                                                    cmd.Parameters.Add(new SqlParameter("@setid", setrow["SETID"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@stoid", setrow["STOID"].ToString()));
                                                    DataTable dtquantity = new DataTable();
                                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                                    {
                                                        da.Fill(dtquantity);
                                                    }
                                                    if (dtquantity != null && dtquantity.Rows.Count > 0)
                                                    {
                                                        setquantity = double.Parse(dtquantity.Rows[0][0].ToString());
                                                        setboid = dtquantity.Rows[0][1].ToString();
                                                    }
                                                    conn.Close();
                                                }
                                                // The number of whole sets this part covers: the
                                                // summed part quantity divided by the part quantity
                                                // per set, as a double. Example: 6 / 2 = 3.
                                                setrow["ITEMSSPECIAL"] = double.Parse(setrow["ITEMS"].ToString()) / setquantity;
                                                // Each part row takes the set's BOID, so the single
                                                // line kept later for the set carries the set's key.
                                                setrow["BOID"] = setboid;
                                                setitemsrows.ImportRow(setrow);
                                            }
                                        }
                                        // Two checks run for each part row. The number of distinct
                                        // parts present must equal the number of active setsto
                                        // rows for the set. The part's set count must equal the
                                        // set count of the first part row of the same set.
                                        foreach (DataRow part in setitemsrows.Rows)
                                        {
                                            double oldsetqty = 0;
                                            // The set count of the first part row found for this
                                            // SETID is the reference that every other part of the
                                            // set is compared with.
                                            oldsetqty = double.Parse(setitemsrows.AsEnumerable().Where(x => x["SETID"].ToString() == part["SETID"].ToString()).First()["ITEMSSPECIAL"].ToString());
                                            //έλεγχος αν το set έχει όλα τα είδη σετ που πρέπει
                                            using (var conn = new Connections.Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = conn;
                                                // Counts only active setsto rows, so an inactive
                                                // part is not expected on the document.
                                                cmd.CommandText = "Select count(*) from setsto where setid=@setid and active=1";
                                                cmd.Parameters.Add(new SqlParameter("@setid", part["SETID"].ToString()));
                                                conn.Open();
                                                int result = int.Parse(cmd.ExecuteScalar().ToString());
                                                conn.Close();

                                                // Example: three active setsto rows but only P1 and
                                                // P2 on the lines gives 3 != 2, so a missing-parts
                                                // message is added.
                                                int setpartcount = setitemsrows.AsEnumerable().Where(x => x["SETID"].ToString() == part["SETID"].ToString()).Count();
                                                if (result != setpartcount)
                                                {
                                                    //σφάλμα-Δεν υπάρχουν όλα τα κομμάτια από το σετ-είδος {Παρουσιάστε και την περιγραφή)
                                                    cmd.CommandText = "Select code + ' - ' + notes as DESCR from sto where id=@setid";
                                                    // The same command, still bound to @setid, is reused
                                                    // with new text to read the code and notes of the
                                                    // set for the message.
                                                    conn.Open();
                                                    var descr = cmd.ExecuteScalar().ToString();
                                                    conn.Close();
                                                    errors += "Λείπουν κομμάτια από το σετ-είδος " + descr + Environment.NewLine;
                                                }
                                                // Example: P1 covering 3 sets and P2 covering 2.5
                                                // sets gives a quantity message, because the parts
                                                // do not add up to the same number of sets.
                                                if (oldsetqty != double.Parse(part["ITEMSSPECIAL"].ToString()))
                                                {
                                                    //σφάλμα-Το σετ-είδος {παρουσιάστε και την περιγραφή} δεν έχει τα ίδια κομμάτια στα παραστατικά
                                                    cmd.CommandText = "Select code + ' - ' + notes as DESCR from sto where id=@setid";
                                                    conn.Open();
                                                    var descr = cmd.ExecuteScalar().ToString();

                                                    conn.Close();
                                                    errors += "Δεν είναι σωστές οι ποσότητες στα κομμάτια του είδους-σετ " + descr + Environment.NewLine;
                                                }
                                            }
                                        }
                                        // The message is added once for each part row that fails,
                                        // so one set can add several lines to the message.
                                        if (!string.IsNullOrEmpty(errors))
                                        {
                                            // One error record per document holds all the
                                            // collected messages. The document is not sent and
                                            // stays pending.
                                            SetError.NewError("SyncWMSItemInvoice", errors + "\nWDOCID: " + row["ID"]?.ToString(), errors);
                                            continue;
                                        }
                                        // ImportRow copies each row into DODrows. The ordinary
                                        // lines keep their original values.
                                        foreach (var onerow in fullitems)
                                        {
                                            DODrows.ImportRow(onerow);
                                        }
                                        // For each set, only the first part row found is kept, and
                                        // it is turned into a line for the set item.
                                        foreach (DataRow part in setitemsrows.Rows)
                                        {
                                           //add only if not exists
                                            if (DODrows.AsEnumerable().Where(x => x["SETID"].ToString() == part["SETID"].ToString()).Count() == 0)
                                            {
                                                // The line's quantity becomes the number of sets,
                                                // for example 3, instead of the part quantity.
                                                part["ITEMS"] = part["ITEMSSPECIAL"];
                                                // ITEMSSPECIAL is reset to 0 once its set count has
                                                // moved into ITEMS.
                                                part["ITEMSSPECIAL"] = 0;
                                                // The line now points at the set item instead of at
                                                // the part.
                                                part["STOID"] = part["SETID"];
                                                DODrows.ImportRow(part);
                                            }
                                        }

                                        DOD.PrimaryKey = new DataColumn[] { DOD.Columns["ID"] };

                                        DataSet ds = new DataSet();
                                        // A one-row header table with DOC's columns. Together with
                                        // DODrows it forms a data set that holds exactly one
                                        // document and its lines.
                                        DataTable DOCtable = DOC.Clone();
                                        DOCtable.Rows.Add(row.ItemArray);
                                        ds.Tables.Add(DOCtable);
                                        // The data set passed on holds the tables named "DOC" and
                                        // "DOD". DOD's name was set before the Clone, so DODrows
                                        // inherits it.
                                        ds.Tables.Add(DODrows);

                                        // Try to submit first and then print for internal usage

                                        try
                                        {

                                            // The user name and password from the SENConnection
                                            // settings are passed through with the data set. A
                                            // return value of 0 leaves the WDOC rows unmarked, so
                                            // the document is tried again in a later pass.
                                            var docid = new SelreRa.Documents().SendItemDocuments(ds, SENConnection["Username"].ToString(), SENConnection["Password"].ToString());

                                            if (docid != 0)
                                            {
                                                string Sdocnumber = "";
                                                using (var conn = new Connections.Connection().BackOfficeOraConnection())
                                                {
                                                    using (OracleCommand cmd = new OracleCommand())
                                                    {
                                                        cmd.Connection = conn;
                                                        // Builds the back-office code shown for the document
                                                        // as doscode, a dash and docnumber, for example
                                                        // "INV-1052". It is stored below as BOCODE.
                                                        cmd.CommandText = "select doscode || '-' || docnumber from xid where DOCID=:docid";
                                                        cmd.Parameters.Add(new OracleParameter("@docid", docid));
                                                        conn.Open();
                                                        // If xid has no row for the returned id,
                                                        // ExecuteScalar returns null and ToString throws.
                                                        // The submit catch below records that, and the WDOC
                                                        // rows are left unmarked.
                                                        Sdocnumber = (cmd.ExecuteScalar().ToString());
                                                        conn.Close();
                                                    }
                                                }
                                                using (var conn = new Connections.Connection().MobileConnection())
                                                {
                                                    if (!bool.Parse(row["MergeWDocs"].ToString()))
                                                    {
                                                        using (SqlCommand cmd = new SqlCommand())
                                                        {
                                                            cmd.Connection = conn;
                                                            // Marks this one document as sent and stores the
                                                            // back-office id and code on it, so it no longer
                                                            // counts as unsent.
                                                            cmd.CommandText = "Update WDOC set SENT=1,boid=@boid,BOCODE=@BOCODE where ID=@ID;";
                                                            cmd.Parameters.Add(new SqlParameter("@ID", row["ID"]));
                                                            cmd.Parameters.Add(new SqlParameter("@boid", docid));
                                                            cmd.Parameters.Add(new SqlParameter("@BOCODE", Sdocnumber));
                                                            // Fill runs the UPDATE statement. The statement
                                                            // returns no rows, so dt stays empty.
                                                            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                                            {
                                                                DataTable dt = new DataTable();
                                                                da.Fill(dt);
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        using (SqlCommand cmd = new SqlCommand())
                                                        {
                                                            cmd.Connection = conn;
                                                            // For a merged document, every WDOC row with the
                                                            // same PDOCID is marked sent with the same id and
                                                            // code. This is why the siblings are skipped later
                                                            // through their SENT flag.
                                                            cmd.CommandText = "Update WDOC set SENT=1,boid=@boid,BOCODE=@BOCODE where PDOCID=@PDOCID;";
                                                            cmd.Parameters.Add(new SqlParameter("@PDOCID", row["PDOCID"]));
                                                            cmd.Parameters.Add(new SqlParameter("@boid", docid));
                                                            cmd.Parameters.Add(new SqlParameter("@BOCODE", Sdocnumber));
                                                            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                                            {
                                                                DataTable dt = new DataTable();
                                                                da.Fill(dt);
                                                            }
                                                        }
                                                    }
                                                }


                                                // Printing happens only after the WDOC rows are
                                                // marked sent, so a failed print does not undo the
                                                // sent state. An empty Printer setting skips
                                                // printing.
                                                if (!string.IsNullOrEmpty(row["Printer"].ToString()))
                                                {

                                                    // A form whose name ends in ".rpt" is printed with
                                                    // Crystal Reports. Any other form name goes to
                                                    // PrintDevexpress. In both cases the form is loaded
                                                    // from the CrystalReports folder under the
                                                    // application's base directory.
                                                    if (row["PrintForm"].ToString().EndsWith(".rpt"))
                                                    {
                                                        try
                                                        {
                                                            CrystalDecisions.Shared.DiskFileDestinationOptions diskOpts = new CrystalDecisions.Shared.DiskFileDestinationOptions();

                                                            CrystalDecisions.Shared.HTMLFormatOptions htmlOpts = new CrystalDecisions.Shared.HTMLFormatOptions();

                                                            CrystalDecisions.CrystalReports.Engine.ReportDocument oRpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();

                                                            // The value of PrintForm is added directly to the
                                                            // folder path, so it must be a file name relative to
                                                            // that folder.
                                                            oRpt.Load(AppDomain.CurrentDomain.BaseDirectory + @"CrystalReports\" + row["PrintForm"].ToString());

                                                            DataTable dtPrint = new DataTable();
                                                            var GalaxyConnection = Settings.ReadXml.Connection.Tables["GalaxyConnection"].Rows[0];
                                                            // The report logs on with the user and password from
                                                            // the first GalaxyConnection settings row, with
                                                            // surrounding spaces removed.
                                                            oRpt.SetDatabaseLogon(GalaxyConnection["UserID"].ToString().Trim(), GalaxyConnection["Password"].ToString().Trim());
                                                            // The report's first parameter receives the
                                                            // back-office document id returned by the submit.
                                                            oRpt.SetParameterValue(0, docid);

                                                            CrystalDecisions.Shared.ExportOptions oExpOpt = oRpt.ExportOptions;
                                                            oExpOpt.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                                                            oExpOpt.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
                                                            oExpOpt.FormatOptions = htmlOpts;
                                                            oRpt.PrintOptions.PrinterName = row["Printer"].ToString();
                                                            // PrintCopies must be an integer, or int.Parse
                                                            // throws. The arguments collate the copies, and 0, 0
                                                            // as the page range prints all pages.
                                                            oRpt.PrintToPrinter(int.Parse(row["PrintCopies"].ToString()), true, 0, 0);
                                                            oRpt.Close();

                                                        }
                                                        catch (Exception exc)
                                                        {
                                                            // Crystal print errors are recorded under their own
                                                            // name. They do not reach the submit catch, and the
                                                            // document stays marked sent.
                                                            SetError.NewError("PrintWMSItemInvoice", exc.ToString() + "\nWDOCID: " + row["ID"]?.ToString(), exc.Message);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // PrintDevexpress receives the full form path, the
                                                        // printer name, the document id as text and the
                                                        // number of copies.
                                                        PrintDevexpress(AppDomain.CurrentDomain.BaseDirectory + @"CrystalReports\" + row["PrintForm"].ToString(), row["Printer"].ToString(), docid.ToString(), int.Parse(row["PrintCopies"].ToString()));
                                                    }

                                                }

                                            }
                                        }
                                        catch (Exception exc)
                                        {
                                            Console.WriteLine(exc);
                                            // Any failure from the submit up to the end of
                                            // printing is recorded with the WDOC id, and the loop
                                            // goes on to the next document.
                                            SetError.NewError("SyncWMSItemInvoice2", exc.ToString() + "\nWDOCID: " + row["ID"]?.ToString(), exc.Message);
                                        }
                                    }
                                }
                            }
                            }
                            finally
                            {
                            using (var conn = new Connections.Connection().BackOfficeOraConnection())
                            {
                                OracleCommand cmd = new OracleCommand();
                                cmd.Connection = conn;
                                // Writes back the Active value read at the start, so the account
                                // returns to its earlier state even if the loop threw. That value
                                // is an int, so it goes into the SQL text as digits.
                                cmd.CommandText = "Update S01000.secusr Set Active = " + previousActive.ToString() + " Where Name = :name";
                                cmd.Parameters.Add(new OracleParameter("name", SENConnection["Username"]?.ToString()));
                                conn.Open();
                                cmd.ExecuteNonQuery();
                                conn.Close();
                            }
                            }



                        }
                        catch (Exception exc)
                        {
                            Console.WriteLine(exc);
                            // Catches failures from reading settings, from the account queries,
                            // and from any exception that ended the document loop. Because of
                            // this, the awaited task always completes normally.
                            SetError.NewError("SyncWMSItemInvoice3", exc, exc.Message);
                        }
                    });
                    // The flag is cleared only after the background work has ended, so a new pass
                    // can start on the next call.
                    isWMSItemInvoiceBusy = false;
                }
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc);
                SetError.NewError("SyncWMSItemInvoice4", exc, exc.Message);
                // The flag is cleared here as well, so an exception thrown outside the task cannot
                // leave it set and block all later passes.
                isWMSItemInvoiceBusy = false;
            }
        }
    }
}
