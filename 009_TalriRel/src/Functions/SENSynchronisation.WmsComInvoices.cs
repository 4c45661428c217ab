/*
 * Posts documents queued in the mobile SQL Server database to the back office, one pass per call,
 * and stores the returned back-office id and code on the posted rows. A pass reads the Type 0
 * headers and decides for each one whether to skip it: no series, package not ready, merge group
 * not ready or already sent. It then gathers the header's lines, checks set parts and folds them
 * into one line per set, and hands a three-table DataSet to SendDocuments. Before the loop the
 * configured user's Active value in secusr is forced to 1, and a finally block writes the saved
 * value back. The isWMSComInvoiceBusy field keeps passes from overlapping, and posted documents
 * with a printer set are printed afterwards.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using Oracle.ManagedDataAccess.Client;
using TalriRel.Settings;
using System.Linq;
using System.Threading.Tasks;
using System.Net.NetworkInformation;
using System.Management;
using System.Data.Sql;
using TalriRel.Connections;
using System.Drawing.Printing;
using DalreTix.Sand.RemoteExt;
using System.Reflection.Emit;

namespace TalriRel.Functions
{
    internal partial class SENSynchronisation
    {

        /// <summary>
        /// Runs one synchronisation pass on a worker thread. Being async void, it returns to the
        /// caller at the await, so callers cannot wait for or observe the pass; errors are only
        /// logged through SetError.NewError. A call made while isWMSComInvoiceBusy is true does
        /// nothing.
        /// </summary>
        public async static void SyncWMSComInvoice()
        {
            try
            {
                if (!isWMSComInvoiceBusy)
                {
                    // The flag is set before the work starts and cleared at the end of the worker
                    // lambda or in either catch block, so a pass that throws still frees the next
                    // call.
                    isWMSComInvoiceBusy = true;
                    await Task.Run(() =>
                    {
                        try
                        {
                            // Doc is filled once per pass. Changes made in the database during the
                            // pass reach the loop only through the per-row queries below.
                            DataTable Doc = new DataTable();
                            // This is the first row of the SENConnection table. Its Username picks
                            // the secusr row changed below, and with Password it is passed to
                            // SendDocuments.
                            DataRow uservalues = ReadXml.Connection.Tables["SENConnection"].Rows[0];
                            int active = 0;
                            using (OracleConnection oracleConnection = new Connection().BackOfficeOraConnection())
                            {
                                OracleCommand cmd;
                                cmd = new OracleCommand();
                                cmd.Connection = oracleConnection;
                                cmd.CommandText = "select Active from S01000.secusr  Where Name = :username";
                                cmd.Parameters.Add(new OracleParameter("username", uservalues["Username"]?.ToString()));
                                oracleConnection.Open();
                                // The current Active value is saved so the finally block further
                                // down can put it back. If no user row exists, ExecuteScalar
                                // returns null and ToString throws, which ends the pass in the
                                // bottom catch before anything has been changed.
                                active = int.Parse(cmd.ExecuteScalar().ToString());
                                oracleConnection.Close();
                            }
                            using (OracleConnection oracleConnection = new Connection().BackOfficeOraConnection())
                            {
                                OracleCommand cmd;
                                cmd = new OracleCommand();
                                cmd.Connection = oracleConnection;
                                // This update forces the user to Active = 1 for the length of the
                                // pass. It runs before the try whose finally restores the value,
                                // so a failure here skips the restore.
                                cmd.CommandText = "Update S01000.secusr Set Active = 1 Where Name = :username";
                                cmd.Parameters.Add(new OracleParameter("username", uservalues["Username"]?.ToString()));
                                oracleConnection.Open();
                                cmd.ExecuteNonQuery();
                                oracleConnection.Close();
                            }
                            using (SqlConnection mobileConnection = new Connection().MobileConnection())
                            {
                                try
                                {
                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = mobileConnection;
                                    // Only Type 0 rows are read. The select keeps every original
                                    // column and adds copies of three id columns under the names
                                    // DOSBOID, CUSBOID and SUPBOID, which the later code and the
                                    // posted header table use.
                                    cmd.CommandText = "Select *,SERBOID as DOSBOID,CustBOID as CUSBOID,SUPPBOID as SUPBOID from SYSTEM_WDOC_TOSEND where Type=0";
                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                    {
                                        Doc.TableName = "DOC";
                                        da.Fill(Doc);
                                        // ID is made the key, so each header row is unique within
                                        // Doc.
                                        Doc.PrimaryKey = new DataColumn[] { Doc.Columns["ID"] };
                                    }
                                }

                                // Each header is handled in turn. A continue skips only that
                                // header. An exception outside the per-document try blocks leaves
                                // the loop, runs the finally and ends the whole pass.
                                foreach (DataRow item in Doc.Rows)
                                {
                                    var wodc = new DataTable();
                                    // MergeWDocs must read as True or False. Any other text,
                                    // including an empty value, makes bool.Parse throw and ends
                                    // the pass.
                                    bool Merge = bool.Parse(item["MergeWDocs"].ToString());
                                    string wdocstatus = "0";
                                    // An empty WaitPkg is read as false, so such a row never waits
                                    // for a package.
                                    bool waitPkg = string.IsNullOrEmpty(item["WaitPkg"].ToString()) ? false : bool.Parse(item["WaitPkg"].ToString());
                                    string pkgactive = "0";
                                    // synced is read from the database only for merged rows. For
                                    // other rows it stays false and never causes a skip.
                                    bool synced = false;
                                    // When no document series is set on the row, it is looked up
                                    // by document type and branch. The first matching series is
                                    // used. If nothing matches, this document is logged and skipped.
                                    if (item["DOSBOID"].ToString() == "")
                                    {
                                        using (OracleConnection oracleConnection = new Connection().BackOfficeOraConnection())
                                        {
                                            OracleCommand cmd;
                                            cmd = new OracleCommand();
                                            cmd.Connection = oracleConnection;
                                            // The two parameters are added in the same order as
                                            // the placeholders in the query text.
                                            cmd.CommandText = "select sts.dosid from sts inner join dos on sts.dosid=dos.dosid where dotid = :dotid and braid = :braid";
                                            cmd.Parameters.Add(new OracleParameter("dotid", item["DotBOID"]?.ToString()));
                                            cmd.Parameters.Add(new OracleParameter("braid", item["BRABOID"]?.ToString()));
                                            var dos = new DataTable();
                                            using (OracleDataAdapter da = new OracleDataAdapter(cmd))
                                            {
                                                da.Fill(dos);
                                            }
                                            if (dos.Rows.Count == 0)
                                            {
                                                SetError.NewError("SyncWMSComInvoice", "No series for the document type and branch\nWDOCID: " + item["ID"]?.ToString(), "No series for the document type and branch");
                                                continue;
                                            }
                                            // The series found is written into the in-memory
                                            // header row only. It travels with the header when
                                            // item is copied into the posted table later; the
                                            // database row is not changed.
                                            item["DOSBOID"] = dos.Rows[0]["DOSID"];
                                        }
                                    }
                                    // For a merged row, wdocstatus holds the parent's status and
                                    // synced holds the row's own sent flag. Once any sibling has
                                    // posted the group, every sibling is marked sent, so later
                                    // siblings read true here and are skipped by the test below.
                                    if (Merge)
                                    {
                                        using (SqlCommand cmd = new SqlCommand())
                                        {
                                            cmd.Connection = mobileConnection;
                                            cmd.CommandText = "select status from wdoc where id=@PDOCID";
                                            cmd.Parameters.Add(new SqlParameter("@PDOCID", item["PDOCID"]));
                                            mobileConnection.Open();
                                            wdocstatus = cmd.ExecuteScalar().ToString();
                                            mobileConnection.Close();
                                        }
                                        using (SqlCommand cmd = new SqlCommand())
                                        {
                                            cmd.Connection = mobileConnection;
                                            cmd.CommandText = "select sent from wdoc where id=@ID";
                                            cmd.Parameters.Add(new SqlParameter("@ID", item["ID"]));
                                            mobileConnection.Open();
                                            // sent must parse as True or False. A null result from
                                            // a missing row throws here and ends the pass.
                                            synced = bool.Parse(cmd.ExecuteScalar().ToString());
                                            mobileConnection.Close();
                                        }
                                    }

                                    // A waiting row takes its package status from its own package
                                    // link when its own document type has ToPkg set. Otherwise it
                                    // uses its parent's link when the parent's type has ToPkg set.
                                    // If neither applies, pkgactive stays "0" and the row is
                                    // skipped.
                                    if (waitPkg)
                                    {
                                        bool addToPkg = false;
                                        bool PdocToPkg = false;
                                        using (SqlCommand cmd = new SqlCommand())
                                        {
                                            cmd.Connection = mobileConnection;
                                            // ToPkg of this row's own document type decides
                                            // whether the row's own package link is checked.
                                            cmd.CommandText = "select ToPkg from wdot where id=@WDOTID";
                                            cmd.Parameters.Add(new SqlParameter("@WDOTID", item["WDOTID"]));
                                            mobileConnection.Open();
                                            addToPkg = bool.Parse(cmd.ExecuteScalar().ToString());
                                            mobileConnection.Close();
                                        }

                                        // Without a parent id the parent check is skipped, and
                                        // PdocToPkg stays false.
                                        if (!string.IsNullOrEmpty(item["PDOCID"].ToString()))
                                        {
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = mobileConnection;
                                                cmd.CommandText = "select ToPkg from wdot where id=(select WDOTID FROM WDOC WHERE ID=@PDOCID)";
                                                cmd.Parameters.Add(new SqlParameter("@PDOCID", item["PDOCID"]));
                                                mobileConnection.Open();
                                                PdocToPkg = bool.Parse(cmd.ExecuteScalar().ToString());
                                                mobileConnection.Close();
                                            }
                                        }
                                        if (addToPkg)
                                        {
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = mobileConnection;
                                                cmd.CommandText = "select top(1)status from pkgdoc a inner join LinkPkgWDOC b on a.ID=b.PkgDocID where b.WDOCID=@ID";
                                                cmd.Parameters.Add(new SqlParameter("@ID", item["ID"]));
                                                mobileConnection.Open();
                                                object pkg = cmd.ExecuteScalar();
                                                // When no package is linked the result is null,
                                                // which is kept as "0", so the skip test treats the
                                                // package as not ready.
                                                pkgactive = pkg == null ? "0" : pkg.ToString();
                                                mobileConnection.Close();
                                            }
                                        }
                                        else if (PdocToPkg)
                                        {
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = mobileConnection;
                                                cmd.CommandText = "select top(1)status from pkgdoc a inner join LinkPkgWDOC b on a.ID=b.PkgDocID where b.WDOCID=@PDOCID";
                                                cmd.Parameters.Add(new SqlParameter("@PDOCID", item["PDOCID"]));
                                                mobileConnection.Open();
                                                object pkg = cmd.ExecuteScalar();
                                                pkgactive = pkg == null ? "0" : pkg.ToString();
                                                mobileConnection.Close();
                                            }
                                        }
                                    }
                                    // The document is skipped until its package has status "2",
                                    // and it is always skipped when a merged group has already
                                    // been sent or its parent has not reached status 2.
                                    if ((waitPkg && pkgactive != "2") || synced || (Merge && wdocstatus != "2"))
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        // An unmerged document sends only its own lines, in id
                                        // order. Lines with IsSet 1 are left out.
                                        if (!Merge)
                                        {
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = mobileConnection;
                                                cmd.CommandText = "select *,STOBOID as MCIID from SYSTEM_WDOD_TOSEND Where WDOCID=@WDOCID and (IsSet is null or isSet=0) order by id";
                                                cmd.Parameters.Add(new SqlParameter("@WDOCID", item["ID"]));
                                                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                                {
                                                    wodc.TableName = "DOD";
                                                    da.Fill(wodc);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // A merged document gets here only once the parent
                                            // has reached status 2.
                                            if (wdocstatus == "2")
                                            {
                                                using (SqlCommand cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = mobileConnection;
                                                    // For a merged document the lines of every
                                                    // non-deleted child of the same parent go into one
                                                    // table. One back-office document is then built for
                                                    // the whole group.
                                                    cmd.CommandText = "select *,STOBOID as MCIID from SYSTEM_WDOD_TOSEND Where WDOCID in (select id from wdoc where pdocid=@PDOCID and wdoc.deleted=0)  and (IsSet is null or isSet=0) order by id";
                                                    cmd.Parameters.Add(new SqlParameter("@PDOCID", item["PDOCID"]));
                                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                                    {
                                                        wodc.TableName = "DOD";

                                                        da.Fill(wodc);
                                                    }
                                                }
                                            }
                                        }
                                        // NewTable copies only the column layout of the lines. It
                                        // receives the lines that are actually posted.
                                        DataTable NewTable = wodc.Clone();
                                        // setrows holds the lines with an empty SETID, which pass
                                        // through unchanged. rows holds the lines that belong to a
                                        // set and are folded below.
                                        var setrows = (wodc.AsEnumerable().Where(x =>
                                     (x["SETID"].ToString() == ""))).ToList();
                                        var rows = (wodc.AsEnumerable().Where(x =>
                                          (x["SETID"].ToString() != ""))).ToList();
                                        string errors = "";
                                        // By the end of the next loop, partsOfSet holds one row
                                        // for each pair of SETID and STOID.
                                        DataTable partsOfSet = wodc.Clone();
                                        // For the first line of each set part, ITEMS becomes the
                                        // sum over all lines of that part. ITEMSSPECIAL becomes
                                        // the number of whole sets that sum makes. Example: lines
                                        // of part A with 3 and 1 items, at 2 A per set, give ITEMS
                                        // 4 and ITEMSSPECIAL 2. Later lines of the same pair fail
                                        // the check below and are skipped.
                                        foreach (var setrow in rows)
                                        {
                                            if ((partsOfSet.AsEnumerable().Where(x =>
                                        x["SETID"].ToString() == setrow["SETID"].ToString()
                                        && x["STOID"].ToString() == setrow["STOID"].ToString()
                                        ).Count()) == 0)
                                            {
                                                double qtySet = 1;
                                                string setID = "";
                                                // The sum is written into the wodc row itself before
                                                // that row is copied into partsOfSet. A non-numeric
                                                // ITEMS value makes decimal.Parse throw.
                                                setrow["ITEMS"] = (wodc.AsEnumerable().Where(x =>
                                        x["SETID"].ToString() == setrow["SETID"].ToString()
                                        && x["STOID"].ToString() == setrow["STOID"].ToString()
                                        )).Sum(x => decimal.Parse(x["ITEMS"].ToString()));
                                                // A separate connection is used for this lookup; the
                                                // data adapter opens and closes it around the fill.
                                                using (SqlConnection mobileConnection1 = new Connection().MobileConnection())
                                                {
                                                    SqlCommand cmd = new SqlCommand();
                                                    cmd.Connection = mobileConnection1;                                                    

                                                    // The query returns the part's quantity within the
                                                    // set and the boid of the set item itself. When no
                                                    // row matches, qtySet stays 1 and MCIID becomes an
                                                    // empty string.
                                                    cmd.CommandText = "Select quantity, boid from setsto inner join sto on sto.id = setsto.setid where setid=@setid and stoid=@stoid";
                                                    cmd.Parameters.Add(new SqlParameter("@setid", setrow["SETID"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@stoid", setrow["STOID"].ToString()));
                                                    var setQty = new DataTable();
                                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                                    {
                                                        da.Fill(setQty);
                                                    }
                                                    if (setQty != null && setQty.Rows.Count > 0)
                                                    {
                                                        qtySet = double.Parse(setQty.Rows[0][0].ToString());
                                                        setID = setQty.Rows[0][1].ToString();
                                                    }
                                                    mobileConnection1.Close();
                                                }
                                                setrow["ITEMSSPECIAL"] = double.Parse(setrow["ITEMS"].ToString()) / qtySet;
                                                // MCIID is replaced by the set item's boid, so the
                                                // folded line points to the set rather than the
                                                // part.
                                                setrow["MCIID"] = setID;
                                                partsOfSet.ImportRow(setrow);
                                            }
                                        }
                                        // Each part of a set is checked twice. The set must have
                                        // as many distinct parts on the document as it has active
                                        // parts in setsto, and every part must give the same
                                        // number of sets as the first part found. Messages are
                                        // added once per part, so a set needing 3 parts with 2
                                        // present gets the missing-parts message twice.
                                        foreach (DataRow part in partsOfSet.Rows)
                                        {
                                            double thsThelei = 0;
                                            // thsThelei is the ITEMSSPECIAL of the first
                                            // partsOfSet row with this SETID. Every part of the
                                            // set is compared against it.
                                            thsThelei = double.Parse(partsOfSet.AsEnumerable().Where(x =>
                                        x["SETID"].ToString() == part["SETID"].ToString()
                                        ).First()["ITEMSSPECIAL"].ToString());
                                            
                                            using (SqlConnection mobileConnection1 = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = mobileConnection1;
                                                cmd.CommandText = "Select count(*) from setsto where setid=@setid and active=1";
                                                cmd.Parameters.Add(new SqlParameter("@setid", part["SETID"].ToString()));
                                                mobileConnection1.Open();
                                                // Only active parts of the set are counted.
                                                int howManyPartsHasSet = int.Parse(cmd.ExecuteScalar().ToString());
                                                mobileConnection1.Close();
                                                int howManyPartsSent = partsOfSet.AsEnumerable().Where(x =>
                                               x["SETID"].ToString() == part["SETID"].ToString()
                                                ).Count();
                                                if (howManyPartsHasSet != howManyPartsSent)
                                                {
                                                    // The command keeps its @setid parameter, so this
                                                    // reuse reads the set item's code and notes for the
                                                    // message.
                                                    cmd.CommandText = "Select code + ' - ' + notes as DESCR from sto where id=@setid";
                                                    mobileConnection1.Open();
                                                    string descr = cmd.ExecuteScalar().ToString();
                                                    mobileConnection1.Close();
                                                    errors = errors + "Λείπουν κομμάτια από το σετ-είδος " + descr + Environment.NewLine;
                                                }
                                                // The values are compared exactly as doubles. A part
                                                // giving 2.5 sets against a first part giving 2 adds
                                                // the quantity message.
                                                if (thsThelei != double.Parse(part["ITEMSSPECIAL"].ToString()))
                                                {
                                                    cmd.CommandText = "Select code + ' - ' + notes as DESCR from sto where id=@setid";
                                                    mobileConnection1.Open();
                                                    string descr = cmd.ExecuteScalar().ToString();
                                                    mobileConnection1.Close();
                                                    errors = errors + "Δεν είναι σωστές οι ποσότητες στα κομμάτια του είδους-σετ " + descr + Environment.NewLine;
                                                }
                                            }
                                        }
                                        // A document is posted only when no set check failed.
                                        // Otherwise it is logged below and is not marked sent.
                                        if (string.IsNullOrEmpty(errors))
                                        {
                                            
                                            // Plain lines go in first, then one line per set.
                                            foreach (var itemRow in setrows)
                                            {
                                                NewTable.ImportRow(itemRow);
                                            }
                                            foreach (DataRow part in partsOfSet.Rows)
                                            {
                                                // Only the first part of each set becomes the set
                                                // line: ITEMS takes the set count, ITEMSSPECIAL is
                                                // cleared and STOID takes the SETID. Later parts
                                                // find that SETID already in NewTable and are
                                                // dropped. The part row is changed in partsOfSet
                                                // before ImportRow copies it.
                                                if ((NewTable.AsEnumerable().Where(x =>
                                     x["SETID"].ToString() == part["SETID"].ToString()
                                     ).Count()) == 0)
                                                {
                                                    part["ITEMS"] = part["ITEMSSPECIAL"];
                                                    part["ITEMSSPECIAL"] = 0;
                                                    part["STOID"] = part["SETID"];
                                                    NewTable.ImportRow(part);
                                                }
                                            }
                                            DataSet ds = new DataSet();
                                            try
                                            {
                                                wodc.PrimaryKey = new DataColumn[] {
                                        wodc.Columns["ID"]
                                };
                                                DataTable surcharge = new DataTable();

                                                // MergedDoc is a one-row copy of the current header
                                                // with Doc's columns. The row is added before the
                                                // DMIID column, so the ItemArray values line up with
                                                // Doc's columns. DMIID is then filled from the first
                                                // row of ReadXml.Galaxy.
                                                DataTable MergedDoc = Doc.Clone();
                                                MergedDoc.Rows.Add(item.ItemArray);
                                                MergedDoc.Columns.Add("DMIID");
                                                DataTable Galaxy = ReadXml.Galaxy;
                                                MergedDoc.Rows[0]["DMIID"] = Galaxy.Rows[0]["OikonomikiIerarxiaID"];
                                                // The posted DataSet carries three tables: the
                                                // header named DOC (the name is copied by Clone),
                                                // the lines named DOD and an empty SurCharge table.
                                                surcharge.TableName = "SurCharge";

                                                ds.Tables.Add(MergedDoc);
                                                ds.Tables.Add(NewTable);
                                                ds.Tables.Add(surcharge);


                                            }
                                            catch (Exception erre)
                                            {
                                                Console.WriteLine(erre);
                                                SetError.NewError("SyncWMSComInvoice Table", erre + "\nWDOCID: " + item["ID"]?.ToString(), erre.Message);
                                                // If building the tables fails, posting still goes
                                                // ahead with whatever tables were added to ds.

                                            }

                                            try
                                            {
                                                // SendDocuments receives the DataSet and the
                                                // SENConnection credentials and returns a document
                                                // id. A result of 0 skips both the marking and the
                                                // printing, so the row is not flagged as sent.
                                                long doccode = new SelreRa.Documents().SendDocuments(ds, uservalues["Username"].ToString(), uservalues["Password"].ToString());
                                                if (doccode != 0)
                                                {

                                                    string code = "";
                                                    using (OracleConnection oracleConnection = new Connection().BackOfficeOraConnection())
                                                    {
                                                        using (OracleCommand cmd = new OracleCommand())
                                                        {
                                                            cmd.Connection = oracleConnection;
                                                            // The back-office code joins the series code and
                                                            // document number of the new document with a dash.
                                                            // The parameter name differs from the :docid
                                                            // placeholder. ODP.NET binds by position unless
                                                            // BindByName is set, so the single parameter still
                                                            // fills it.
                                                            cmd.CommandText = "select doscode || '-' || docnumber from sld where DOCID=:docid";
                                                            cmd.Parameters.Add(new OracleParameter("@docid", doccode));
                                                            oracleConnection.Open();
                                                            code = cmd.ExecuteScalar().ToString();
                                                            oracleConnection.Close();
                                                        }
                                                    }
                                                    if (!Merge)
                                                    {
                                                        using (SqlCommand cmd = new SqlCommand())
                                                        {
                                                            cmd.Connection = mobileConnection;
                                                            // Fill is used to run the update. The adapter opens
                                                            // the closed connection for the command, and the
                                                            // result table stays empty.
                                                            cmd.CommandText = "Update WDOC set SENT=1,boid=@boid,BOCODE=@BOCODE where ID=@ID;";
                                                            cmd.Parameters.Add(new SqlParameter("@ID", item["ID"]));
                                                            cmd.Parameters.Add(new SqlParameter("@boid", doccode));
                                                            cmd.Parameters.Add(new SqlParameter("@BOCODE", code));
                                                            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                                            {
                                                                var resultSet = new DataTable();
                                                                da.Fill(resultSet);
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        using (SqlCommand cmd = new SqlCommand())
                                                        {
                                                            cmd.Connection = mobileConnection;
                                                            // For a merged document every child of the parent
                                                            // gets the same back-office id and code, since all
                                                            // their lines were posted together.
                                                            cmd.CommandText = "Update WDOC set SENT=1,boid=@boid,BOCODE=@BOCODE where PDOCID=@PDOCID;";
                                                            cmd.Parameters.Add(new SqlParameter("@PDOCID", item["PDOCID"]));
                                                            cmd.Parameters.Add(new SqlParameter("@boid", doccode));
                                                            cmd.Parameters.Add(new SqlParameter("@BOCODE", code));
                                                            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                                            {
                                                                var resultSet = new DataTable();
                                                                da.Fill(resultSet);
                                                            }
                                                        }
                                                    }
                                                    // Printing happens only after a nonzero id has been
                                                    // stored, so a print failure never undoes the sent
                                                    // mark. Forms ending in .rpt are printed here; any
                                                    // other form goes to PrintDevexpress with the same
                                                    // folder path.
                                                    if (!String.IsNullOrEmpty(item["Printer"].ToString()))
                                                    {
                                                        if (item["PrintForm"].ToString().EndsWith(".rpt"))
                                                        {
                                                            try
                                                            {
                                                                var htmloptions = new CrystalDecisions.Shared.HTMLFormatOptions();
                                                                var invoice = new CrystalDecisions.CrystalReports.Engine.ReportDocument();

                                                                // Forms are loaded from the CrystalReports folder
                                                                // under the application base directory.
                                                                invoice.Load(AppDomain.CurrentDomain.BaseDirectory
                                                                    + "CrystalReports\\"
                                                                    + item["PrintForm"].ToString());
                                                                var userVals = ReadXml.Connection.Tables["GalaxyConnection"]
                                                                    .Rows[0];

                                                                // The report logs on with the trimmed
                                                                // GalaxyConnection user and password. Its first
                                                                // parameter is the new document id.
                                                                invoice.SetDatabaseLogon(userVals["UserID"].ToString().Trim(),
                                                                    userVals["Password"].ToString().Trim());
                                                                invoice.SetParameterValue(0, doccode);

                                                                var exportOpts = invoice.ExportOptions;

                                                                exportOpts.ExportDestinationType = CrystalDecisions.Shared
                                                                    .ExportDestinationType.DiskFile;

                                                                exportOpts.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
                                                                exportOpts.FormatOptions = htmloptions;

                                                                invoice.PrintOptions.PrinterName = item["Printer"].ToString();
                                                                // PrintCopies must parse as an integer. This call
                                                                // sends that many collated copies to the printer
                                                                // named on the row.
                                                                invoice.PrintToPrinter(int.Parse(item["PrintCopies"].ToString()), true, 0, 0);

                                                                invoice.Close();
                                                            }
                                                            catch (Exception errr)
                                                            {
                                                                // Print errors are logged under their own name and
                                                                // do not reach the outer catch, so the document
                                                                // stays marked as sent.
                                                                SetError.NewError("PrintWMSComInvoice", errr + "\nWDOCID: " + item["ID"]?.ToString(), errr.Message);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // A bad PrintCopies value here throws outside any
                                                            // print try and lands in the catch below, after the
                                                            // document was already marked sent.
                                                            PrintDevexpress(AppDomain.CurrentDomain.BaseDirectory
                                                                + "CrystalReports\\"
                                                                + item["PrintForm"].ToString()
                                                                , item["Printer"].ToString(),
                                                                doccode.ToString(),
                                                                int.Parse(item["PrintCopies"].ToString()));
                                                        }
                                                       
                                                    }
                                                }
                                            }
                                            catch (Exception err)
                                            {
                                                Console.WriteLine(err);
                                                SetError.NewError("SyncWMSComInvoice2", err + "\nWDOCID: " + item["ID"]?.ToString(), err.Message);
                                                // The flag stays set here; the pass goes on with
                                                // the remaining documents.
                                            }
                                        }
                                        else
                                        {
                                            // The collected set messages, one per line, are logged
                                            // with the document id.
                                            SetError.NewError("SyncWMSComInvoice", errors + "\nWDOCID: " + item["ID"]?.ToString(), errors);
                                        }
                                    }
                                }
                                }
                                finally
                                {
                                // This puts back the Active value saved at the start. The value is
                                // an integer read from the database, so concatenating it does not
                                // inject anything. The step runs in a finally block, so it also
                                // runs when an exception escapes the loop.
                                using (OracleConnection oracleConnection = new Connection().BackOfficeOraConnection())
                                {
                                    OracleCommand cmd;
                                    cmd = new OracleCommand();
                                    cmd.Connection = oracleConnection;
                                    // If this restore throws, the next line is skipped and the
                                    // catch below clears the flag instead.
                                    cmd.CommandText = "Update S01000.secusr Set Active = " + active + " Where Name = :username";
                                    cmd.Parameters.Add(new OracleParameter("username", uservalues["Username"]?.ToString()));
                                    oracleConnection.Open();
                                    cmd.ExecuteNonQuery();
                                    oracleConnection.Close();
                                }
                                }
                                // This line is reached only when the loop and the restore both
                                // finish without an exception.
                                isWMSComInvoiceBusy = false;
                            }
                        }
                        catch (Exception err)
                        {
                            Console.WriteLine(err);
                            // This catch takes anything that escapes the pass, including failures
                            // before the loop and in the restore itself. It logs the error and
                            // frees the flag.
                            SetError.NewError("SyncWMSComInvoice3", err, err.Message);
                            isWMSComInvoiceBusy = false;
                        }
                    });

                }
            }
            catch (Exception err)
            {
                // This catch takes exceptions that surface at the await. Those thrown inside the
                // worker are already handled by the catch within the lambda.
                Console.WriteLine(err);
                SetError.NewError("SyncWMSComInvoice3", err, err.Message);
                isWMSComInvoiceBusy = false;

            }
        }

    }
}
