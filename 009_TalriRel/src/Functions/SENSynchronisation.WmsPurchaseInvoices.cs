using System;
using System.Data;
using System.Data.SqlClient;
using System.IO.Ports;
using System.Linq;
using Oracle.ManagedDataAccess.Client;
using TalriRel.Connections;
using CrystalDecisions.CrystalReports.Engine;
using TalriRel.Settings;
using CrystalDecisions.Shared;
using SelreRa;

namespace TalriRel.Functions
{
    partial class SENSynchronisation
    {
        public static async void SyncWMSPurInvoice()
        {

            try
            {
                // The static flag keeps overlapping timer calls from syncing at the same time. It
                // is cleared after the worker finishes, and also in the outer catch.
                if (isWMSPurInvoiceBusy == false)
                {
                    // The flag is set before awaiting, so a second call that arrives during the
                    // work returns at once.
                    isWMSPurInvoiceBusy = true;
                    await System.Threading.Tasks.Task.Run(() =>
                    {
                        try
                        {
                            var WMSpurChasetable = new DataTable();

                            var SENConnectionrow = ReadXml.Connection.Tables["SENConnection"].Rows[0];

                            //IsActive Initial Value
                            int IsActive = 0;
                            using (var cd1 = new global::TalriRel.Connections.Connection().BackOfficeOraConnection())
                            {

                                using (OracleCommand cmd1 = new OracleCommand())
                                {
                                    //Check IsActive
                                    cmd1.Connection = cd1;
                                    cmd1.CommandText = "select Active from S01000.secusr  Where Name = :name";
                                    cmd1.Parameters.Add(new OracleParameter("name", SENConnectionrow["Username"]?.ToString()));
                                    cd1.Open();
                                    // This throws if the user row is missing. In that case the run
                                    // is aborted before the user is changed.
                                    IsActive = int.Parse(cmd1.ExecuteScalar().ToString());
                                    cd1.Close();
                                }
                            }

                            //Make User Active
                            using (var cd1 = new global::TalriRel.Connections.Connection().BackOfficeOraConnection())
                            {
                                using (OracleCommand cmd = new OracleCommand())
                                {
                                    cmd.Connection = cd1;
                                    cmd.CommandText = "Update S01000.secusr Set Active = 1 Where Name = :name";
                                    cmd.Parameters.Add(new OracleParameter("name", SENConnectionrow["Username"]?.ToString()));
                                    cd1.Open();
                                    cmd.ExecuteNonQuery();
                                    cd1.Close();
                                }
                            }

                            try
                            {
                            using (var cd = new global::TalriRel.Connections.Connection().MobileConnection())
                            {
                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = cd;
                                    cmd.CommandText = "Select *,SERBOID as DOSBOID,CustBOID as CUSBOID,SUPPBOID as SUPBOID from SYSTEM_WDOC_TOSEND where Type=4";

                                    using (var da = new SqlDataAdapter(cmd))
                                    {
                                        WMSpurChasetable = new DataTable();
                                        WMSpurChasetable.TableName = "DOC";
                                        da.Fill(WMSpurChasetable);
                                        WMSpurChasetable.PrimaryKey = new DataColumn[] { WMSpurChasetable.Columns["ID"] };
                                    }
                                    // Each row is one warehouse document with Type=4. A row is
                                    // sent only when it is not waiting on a package, or its
                                    // package status is "2", and it is not already marked sent.
                                    // Later rows still run when an earlier one fails, because the
                                    // per-row sending is wrapped in try/catch.
                                    foreach (DataRow wdocrow in WMSpurChasetable.Rows)
                                    {

                                        //Documents  that are not SETS
                                        DataTable SENDocuments = new DataTable();

                                        DataTable SENSETDocuments = new DataTable();

                                        //Check if WDOC belongs to an PDOCID
                                        bool IsInvoiceReturn = bool.Parse(wdocrow["MergeWDocs"].ToString());
                                        // This is only read when IsInvoiceReturn is true. Lines
                                        // are sent only when the parent document status is "2".
                                        // Otherwise the document is skipped.
                                        string PDOC_Status = "0";

                                        //Check if WDOC is Pending Wait
                                        bool IsPendingWait = !(string.IsNullOrEmpty(wdocrow["WaitPkg"].ToString())) && bool.Parse(wdocrow["WaitPkg"].ToString()) == true;
                                        // "0" is the default when no linked package is found. Only
                                        // "2" lets a pending-wait document through.
                                        string Package_Status = "0";

                                        bool documentalreadysent = false;

                                        //if DOS id is empty
                                        if (wdocrow["DOSBOID"].ToString() == "")
                                        {
                                            using (var cd1 = new global::TalriRel.Connections.Connection().BackOfficeOraConnection())
                                            {

                                                using (OracleCommand cmd1 = new OracleCommand())
                                                {
                                                    //Check series
                                                    cmd1.Connection = cd1;
                                                    cmd1.CommandText = @"select pts.dosid from pts inner join dos on pts.dosid=dos.dosid where dotid = :dotid and braid = :braid";
                                                    cmd1.Parameters.Add(new OracleParameter("dotid", wdocrow["DotBOID"]?.ToString()));
                                                    cmd1.Parameters.Add(new OracleParameter("braid", wdocrow["BRABOID"]?.ToString()));
                                                    SENSETDocuments = new DataTable();
                                                    //Set Memory Table With boid
                                                    OracleDataAdapter seriesAdapter = new OracleDataAdapter(cmd1);
                                                    seriesAdapter.Fill(SENSETDocuments);
                                                    // With no series for the type and branch, only this
                                                    // document is logged and skipped.
                                                    if (SENSETDocuments.Rows.Count == 0)
                                                    {
                                                        SetError.NewError("SyncWMSPurInvoice", "No series for the document type and branch\nWDOCID: " + wdocrow["ID"]?.ToString(), "No series for the document type and branch");
                                                        continue;
                                                    }
                                                    wdocrow["DOSBOID"] = SENSETDocuments.Rows[0]["DOSID"];
                                                }
                                            }
                                        }

                                        if (IsInvoiceReturn)
                                        {
                                            //Get pdoc status
                                            using (SqlCommand cmdwd = new SqlCommand())
                                            {
                                                cmdwd.Connection = cd;
                                                cmdwd.CommandText = "select status from wdoc where id=@PDOCID";
                                                cmdwd.Parameters.Add(new SqlParameter("@PDOCID", wdocrow["PDOCID"]));

                                                // The shared mobile connection cd is opened and
                                                // closed around each scalar query, so the adapter
                                                // fills on the same connection still work, since
                                                // they open it themselves.
                                                cd.Open();
                                                PDOC_Status = cmdwd.ExecuteScalar().ToString();
                                                cd.Close();
                                            }
                                            //Check if document isaready sent
                                            using (SqlCommand cmdwd = new SqlCommand())
                                            {
                                                cmdwd.Connection = cd;
                                                cmdwd.CommandText = "select sent from wdoc where id=@ID";
                                                cmdwd.Parameters.Add(new SqlParameter("@ID", wdocrow["ID"]));

                                                cd.Open();
                                                // This is checked only for merged documents. For
                                                // ordinary documents, the TOSEND view is relied on
                                                // to exclude rows already sent.
                                                documentalreadysent = Boolean.Parse(cmdwd.ExecuteScalar().ToString());
                                                cd.Close();
                                            }
                                        }


                                        //GET PACKAGE STATUS


                                        if (IsPendingWait)
                                        {
                                            bool IsToPkg = false;
                                            bool IsFromPkg = false;

                                            // GET IF IS TOPKG
                                            using (SqlCommand cmdwd = new SqlCommand())
                                            {
                                                cmdwd.Connection = cd;
                                                cmdwd.CommandText = "select ToPkg from wdot where id=@WDOTID";
                                                cmdwd.Parameters.Add(new SqlParameter("@WDOTID", wdocrow["WDOTID"]));

                                                cd.Open();
                                                IsToPkg = bool.Parse(cmdwd.ExecuteScalar().ToString());
                                                cd.Close();
                                            }

                                            //GET IF IS FROM PKG



                                            if (!(string.IsNullOrEmpty(wdocrow["PDOCID"].ToString())))
                                            {
                                                using (SqlCommand cmdwd = new SqlCommand())
                                                {
                                                    cmdwd.Connection = cd;
                                                    cmdwd.CommandText = @"select ToPkg from wdot where id=(select WDOTID FROM WDOC WHERE ID=@PDOCID)";
                                                    cmdwd.Parameters.Add(new SqlParameter("@PDOCID", wdocrow["PDOCID"]));

                                                    cd.Open();
                                                    IsFromPkg = bool.Parse(cmdwd.ExecuteScalar().ToString());
                                                    cd.Close();
                                                }
                                            }
                                            // Package status comes from the document's own package
                                            // link when its type is ToPkg. Otherwise it comes from
                                            // the parent document's link when the parent's type is
                                            // ToPkg.
                                            if (IsToPkg)
                                            {
                                                using (SqlCommand cmdwd = new SqlCommand())
                                                {
                                                    cmdwd.Connection = cd;
                                                    cmdwd.CommandText = "select top(1)status from pkgdoc a inner join LinkPkgWDOC b on a.ID=b.PkgDocID where b.WDOCID=@ID";
                                                    cmdwd.Parameters.Add(new SqlParameter("@ID", wdocrow["ID"]));

                                                    cd.Open();
                                                    var aa = cmdwd.ExecuteScalar();
                                                    Package_Status = aa == null ? "0" : aa.ToString();
                                                    cd.Close();
                                                }
                                            }
                                            else if (IsFromPkg)
                                            {
                                                using (SqlCommand cmdwd = new SqlCommand())
                                                {
                                                    cmdwd.Connection = cd;
                                                    cmdwd.CommandText = "select top(1)status from pkgdoc a inner join LinkPkgWDOC b on a.ID=b.PkgDocID where b.WDOCID=@PDOCID";
                                                    cmdwd.Parameters.Add(new SqlParameter("@PDOCID", wdocrow["PDOCID"]));

                                                    cd.Open();
                                                    var aa = cmdwd.ExecuteScalar();
                                                    Package_Status = aa == null ? "0" : aa.ToString();
                                                    cd.Close();
                                                }
                                            }
                                        }

                                        // Pending-wait documents go through only when the package
                                        // status is "2". A missing package status counts as "0",
                                        // so the document is held back.
                                        if (!IsPendingWait || (IsPendingWait && (Package_Status == "2")))
                                        {
                                            if (!documentalreadysent)
                                            {
                                                //Get normal documents
                                                if (!IsInvoiceReturn)
                                                {
                                                    using (SqlCommand cmdwd = new SqlCommand())
                                                    {
                                                        cmdwd.Connection = cd;
                                                        // Set lines are excluded here. Lines carrying SETID
                                                        // are the parts that make up a set.
                                                        cmdwd.CommandText = "select *,STOBOID as BOID,STOCODE as SKUCODE from SYSTEM_WDOD_TOSEND Where WDOCID=@WDOCID and (IsSet is null or isSet=0) order by id";
                                                        cmdwd.Parameters.Add(new SqlParameter("@WDOCID", wdocrow["ID"]));

                                                        using (var da = new SqlDataAdapter(cmdwd))
                                                        {
                                                            SENDocuments.TableName = "DOD";
                                                            da.Fill(SENDocuments);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (PDOC_Status == "2")
                                                    {
                                                        using (SqlCommand cmdwd = new SqlCommand())
                                                        {
                                                            cmdwd.Connection = cd;
                                                            // Merged documents send the lines of every
                                                            // non-deleted child that shares the same PDOCID, all
                                                            // together as one back-office document.
                                                            cmdwd.CommandText = "select *,STOBOID as BOID,STOCODE as SKUCODE from SYSTEM_WDOD_TOSEND Where WDOCID in (select id from wdoc where pdocid=@PDOCID and wdoc.deleted=0)  and (IsSet is null or isSet=0) order by id";
                                                            cmdwd.Parameters.Add(new SqlParameter("@PDOCID", wdocrow["PDOCID"]));

                                                            using (var da = new SqlDataAdapter(cmdwd))
                                                            {
                                                                SENDocuments.TableName = "DOD";
                                                                da.Fill(SENDocuments);
                                                            }
                                                        }
                                                    }
                                                    else
                                                        continue;


                                                }

                                                DataTable SENAllDocuments = SENDocuments.Clone();

                                                //Rows that belong to a set
                                                var SENDocumentsSets = (from x in SENDocuments.AsEnumerable()
                                                                        where x["SETID"].ToString() != ""
                                                                        select x).ToList();

                                                //Rows that don't belong to a set
                                                var SENDocumentsWithoutSets = (from x in SENDocuments.AsEnumerable()
                                                                               where x["SETID"].ToString() == ""
                                                                               select x).ToList();

                                                //Check for set problems
                                                string SetsError = "";
                                                DataTable SENSETDocumentsForCheck = SENDocuments.Clone();
                                                foreach (var setrow in SENDocumentsSets)
                                                {
                                                    //Check if this is the first SETID to look for or if it already exists in where clause
                                                    if (SENSETDocumentsForCheck.AsEnumerable().Where(x => x["SETID"].ToString() == setrow["SETID"].ToString() && x["STOID"].ToString() == setrow["STOID"].ToString()).Count() == 0)
                                                    {
                                                        //Set Initial Value to quantity - (If set doesn't exist in database)
                                                        double setQuantity = 1;
                                                        string setBOID = "";

                                                        //set ItemsFromWDOCs
                                                        setrow["ITEMS"] = SENDocuments.AsEnumerable().Where(x => x["SETID"].ToString() == setrow["SETID"].ToString() && x["STOID"].ToString() == setrow["STOID"].ToString()).Sum(x => decimal.Parse(x["ITEMS"].ToString()));

                                                        using (var cd1 = new global::TalriRel.Connections.Connection().MobileConnection())
                                                        {
                                                            SqlCommand cmdwd = new SqlCommand();
                                                            cmdwd.Connection = cd1;
                                                            cmdwd.CommandText = "Select quantity, boid from setsto inner join sto on sto.id = setsto.setid where setid=@setid and stoid=@stoid";
                                                            cmdwd.Parameters.Add(new SqlParameter("@setid", setrow["SETID"].ToString()));
                                                            cmdwd.Parameters.Add(new SqlParameter("@stoid", setrow["STOID"].ToString()));

                                                            DataTable SUPP = new DataTable();
                                                            using (var da = new SqlDataAdapter(cmdwd))
                                                            {
                                                                da.Fill(SUPP);
                                                            }
                                                            
                                                            if (SUPP != null && SUPP.Rows.Count > 0) {
                                                                //Check if set exists
                                                                setQuantity = double.Parse(SUPP.Rows[0][0].ToString());
                                                                setBOID = SUPP.Rows[0][1].ToString();
                                                            }
                                                            cd1.Close();
                                                        }


                                                        //Set ItemsToShowInSend
                                                        setrow["ITEMSSPECIAL"] = double.Parse(setrow["ITEMS"].ToString()) / setQuantity;
                                                        setrow["BOID"] = setBOID;

                                                        SENSETDocumentsForCheck.ImportRow(setrow);
                                                    }
                                                }
                                                foreach (DataRow part in SENSETDocumentsForCheck.Rows)
                                                {

                                                    double itemsfromWDOCS = 0;
                                                    // Takes ITEMSSPECIAL from the first row of this
                                                    // SETID. Every part of the same set must yield the
                                                    // same number of sets. For example, parts with
                                                    // quantity 2 and 4 per set and ITEMS 6 and 12 both
                                                    // give 3. If any part gives a different value, the
                                                    // quantity error below is raised.
                                                    itemsfromWDOCS = double.Parse(SENSETDocumentsForCheck.AsEnumerable().Where(x => x["SETID"].ToString() == part["SETID"].ToString()).First()["ITEMSSPECIAL"].ToString());

                                                    using (var cd1 = new global::TalriRel.Connections.Connection().MobileConnection())
                                                    {
                                                        SqlCommand cmdwd = new SqlCommand();
                                                        cmdwd.Connection = cd1;
                                                        cmdwd.CommandText = "Select count(*) from setsto where setid=@setid and active=1";
                                                        cmdwd.Parameters.Add(new SqlParameter("@setid", part["SETID"].ToString()));

                                                        cd1.Open();
                                                        int items = int.Parse(cmdwd.ExecuteScalar().ToString());
                                                        cd1.Close();

                                                        int rows = SENSETDocumentsForCheck.AsEnumerable().Where(x => x["SETID"].ToString() == part["SETID"].ToString()).Count();
                                                        // The number of distinct parts in the document must
                                                        // equal the count of active setsto rows for the set.
                                                        // Otherwise the set is reported as missing pieces
                                                        // and the document is not sent.
                                                        if (items != rows)
                                                        {
                                                            //Get Desctiption
                                                            cmdwd.CommandText = "Select code + ' - ' + notes as DESCR from sto where id=@setid";

                                                            cd1.Open();
                                                            string setdescr = cmdwd.ExecuteScalar().ToString();
                                                            cd1.Close();

                                                            // The error texts are in Greek because they are
                                                            // user-facing. A non-empty SetsError means the
                                                            // document is not sent and is only logged.
                                                            SetsError += "Λείπουν κομμάτια από το σετ-είδος " + setdescr + Environment.NewLine;
                                                        }
                                                        if (itemsfromWDOCS != double.Parse(part["ITEMSSPECIAL"].ToString()))
                                                        {
                                                            //Get Desctiption
                                                            cmdwd.CommandText = "Select code + ' - ' + notes as DESCR from sto where id=@setid";

                                                            cd1.Open();
                                                            string setdescr = cmdwd.ExecuteScalar().ToString();

                                                            cd1.Close();

                                                            SetsError += "Δεν είναι σωστές οι ποσότητες στα κομμάτια του είδους-σετ " + setdescr + Environment.NewLine;
                                                        }
                                                    }

                                                }

                                                if (string.IsNullOrEmpty(SetsError))
                                                {
                                                    //Create Reportable Table

                                                    foreach (DataRow dr in SENDocumentsWithoutSets)
                                                    {
                                                        SENAllDocuments.ImportRow(dr);
                                                    }

                                                    foreach (DataRow part in SENSETDocumentsForCheck.Rows)
                                                    {
                                                        // Only one row per set is added to the sendable
                                                        // table, so the set goes out as a single line rather
                                                        // than as its parts.
                                                        if (SENAllDocuments.AsEnumerable().Where(x => x["SETID"].ToString() == part["SETID"].ToString()).Count() == 0)
                                                        {
                                                            //Datatable won't import with ITEMS different
                                                            part["ITEMS"] = part["ITEMSSPECIAL"];
                                                            part["ITEMSSPECIAL"] = 0;
                                                            //Datatable won't import different under-1-column
                                                            part["STOID"] = part["SETID"];
                                                            SENAllDocuments.ImportRow(part);
                                                        }
                                                    }

                                                    //Update DOD rows with the new valid Data
                                                    DataSet ds = new DataSet();

                                                    try
                                                    {
                                                        SENDocuments.PrimaryKey = new DataColumn[] { SENDocuments.Columns["ID"] };
                                                        DataTable wodctable = WMSpurChasetable.Clone();
                                                        // The document header is copied into a one-row
                                                        // table, so the DataSet carries exactly one header
                                                        // plus its lines.
                                                        wodctable.Rows.Add(wdocrow.ItemArray);
                                                        ds.Tables.Add(wodctable);
                                                        ds.Tables.Add(SENAllDocuments);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        Console.WriteLine(ex);
                                                        SetError.NewError("SyncWMSPurInvoice Table", ex?.ToString() + "\nWDOCID: " + wdocrow["ID"]?.ToString(), ex.Message);
                                                    }
                                                    try
                                                    {
                                                        // A returned id of 0 is taken as nothing created. In
                                                        // that case the document is not marked sent and will
                                                        // be tried again on the next run.
                                                        long lastDocid = new SelreRa.Documents().SendPurchase(ds, SENConnectionrow["Username"].ToString(), SENConnectionrow["Password"].ToString());

                                                        if (lastDocid != 0)
                                                        {
                                                            string lastDocNumber = "";
                                                            //Get Last Docid number

                                                            using (var cd1bo = new global::TalriRel.Connections.Connection().BackOfficeOraConnection())
                                                            {

                                                                using (OracleCommand cmd2 = new OracleCommand())
                                                                {
                                                                    cmd2.Connection = cd1bo;
                                                                    cmd2.CommandText = "select doscode || '-' || docnumber from prd where DOCID=:docid";
                                                                    cmd2.Parameters.Add(new OracleParameter("@docid", lastDocid));
                                                                    cd1bo.Open();
                                                                    lastDocNumber = cmd2.ExecuteScalar().ToString();
                                                                    cd1bo.Close();
                                                                }
                                                            }
                                                            // For merged documents, every child with the same
                                                            // PDOCID is marked sent with the same back-office id
                                                            // and code.
                                                            if (!IsInvoiceReturn)
                                                            {
                                                                //Update WDOC to be Sent
                                                                using (SqlCommand cmdupd = new SqlCommand())
                                                                {
                                                                    cmdupd.Connection = cd;
                                                                    cmdupd.CommandText = "Update WDOC set SENT=1,boid=@boid,BOCODE=@BOCODE where ID=@ID;";
                                                                    cmdupd.Parameters.Add(new SqlParameter("@ID", wdocrow["ID"]));
                                                                    cmdupd.Parameters.Add(new SqlParameter("@boid", lastDocid));
                                                                    cmdupd.Parameters.Add(new SqlParameter("@BOCODE", lastDocNumber));
                                                                    using (var da = new SqlDataAdapter(cmdupd))
                                                                    {
                                                                        DataTable table = new DataTable();
                                                                        da.Fill(table);
                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                using (SqlCommand cmdupd = new SqlCommand())
                                                                {
                                                                    cmdupd.Connection = cd;
                                                                    cmdupd.CommandText = "Update WDOC set SENT=1,boid=@boid,BOCODE=@BOCODE where PDOCID=@PDOCID;";
                                                                    cmdupd.Parameters.Add(new SqlParameter("@PDOCID", wdocrow["PDOCID"]));
                                                                    cmdupd.Parameters.Add(new SqlParameter("@boid", lastDocid));
                                                                    cmdupd.Parameters.Add(new SqlParameter("@BOCODE", lastDocNumber));
                                                                    using (var da = new SqlDataAdapter(cmdupd))
                                                                    {
                                                                        DataTable table = new DataTable();
                                                                        da.Fill(table);
                                                                    }
                                                                }
                                                            }

                                                            if (!string.IsNullOrEmpty(wdocrow["Printer"].ToString()))
                                                            {
                                                                // Crystal forms are picked by the .rpt extension.
                                                                // Any other form path is printed through the
                                                                // DevExpress layout loader.
                                                                if (wdocrow["PrintForm"].ToString().EndsWith(".rpt"))
                                                                {
                                                                    try
                                                                    {
                                                                        DiskFileDestinationOptions diskOpts = new DiskFileDestinationOptions();
                                                                        HTMLFormatOptions htmlOpts = new HTMLFormatOptions();

                                                                        ReportDocument rep = new ReportDocument();
                                                                        rep.Load(AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\" + wdocrow["PrintForm"].ToString());
                                                                        DataTable custable = new DataTable();
                                                                        DataRow GalaxyConnectionrow = ReadXml.Connection.Tables["GalaxyConnection"].Rows[0];
                                                                        rep.SetDatabaseLogon(GalaxyConnectionrow["UserID"].ToString().Trim(), GalaxyConnectionrow["Password"].ToString().Trim());

                                                                        // The first report parameter gets the back-office
                                                                        // document id just created.
                                                                        rep.SetParameterValue(0, lastDocid);

                                                                        ExportOptions export = rep.ExportOptions;
                                                                        export.ExportDestinationType = ExportDestinationType.DiskFile;
                                                                        export.ExportFormatType = ExportFormatType.PortableDocFormat;
                                                                        export.FormatOptions = htmlOpts;


                                                                        rep.PrintOptions.PrinterName = wdocrow["Printer"].ToString();

                                                                        // PrintCopies has to be an integer. A parse failure
                                                                        // is logged under the print error and the row is
                                                                        // skipped.
                                                                        rep.PrintToPrinter(int.Parse(wdocrow["PrintCopies"].ToString()), true, 0, 0);
                                                                        rep.Close();
                                                                        // This goes on to the next document once printing is
                                                                        // finished. It runs after the document has already
                                                                        // been marked sent.
                                                                        continue;
                                                                    }
                                                                    catch (Exception ex)
                                                                    {
                                                                        SetError.NewError("PrintWMSPurchaseInvoice", ex?.ToString() + "\nWDOCID: " + wdocrow["ID"]?.ToString(), ex.Message);
                                                                        continue;
                                                                    }


                                                                }
                                                                else
                                                                    PrintDevexpress(AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\" + wdocrow["PrintForm"].ToString(), wdocrow["Printer"].ToString(),
                                                                        lastDocid.ToString(), int.Parse(wdocrow["PrintCopies"].ToString()));
                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        Console.WriteLine(ex);
                                                        SetError.NewError("SyncWMSPurInvoice2", ex?.ToString() + "\nWDOCID: " + wdocrow["ID"]?.ToString(), ex.Message);
                                                    }
                                                }
                                                else
                                                {
                                                    SetError.NewError("SyncWMSPurInvoice", SetsError + "\nWDOCID: " + wdocrow["ID"]?.ToString(), SetsError);
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            }
                            finally
                            {
                            // The user's Active flag is restored to its value from before the run,
                            // also when an exception escaped the loop.
                            using (var cd1 = new global::TalriRel.Connections.Connection().BackOfficeOraConnection())
                            {

                                using (OracleCommand cmd = new OracleCommand())
                                {
                                    cmd.Connection = cd1;
                                    // IsActive is an int read from the database, so concatenating
                                    // it is limited to numeric text.
                                    cmd.CommandText = "Update S01000.secusr Set Active = " + IsActive.ToString() + " Where Name = :name";
                                    cmd.Parameters.Add(new OracleParameter("name", SENConnectionrow["Username"]?.ToString()));
                                    cd1.Open();
                                    cmd.ExecuteNonQuery();
                                    cd1.Close();
                                }
                            }
                            }

                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            SetError.NewError("SyncWMSPurInvoice3", ex, ex.Message);
                        }
                    });

                    // This is reached after the worker ends, whether it succeeded or failed,
                    // because the worker catches its own exceptions.
                    isWMSPurInvoiceBusy = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                SetError.NewError("SyncWMSPurInvoice4", ex, ex.Message);
                isWMSPurInvoiceBusy = false;
            }
        }


        /// <summary>
        /// This prints a DevExpress report layout for document ID on the named printer, printing
        /// the given number of copies. Errors are logged and never rethrown.
        /// </summary>
        public static void PrintDevexpress(string formpath, string printerName, string ID, int Copies)
        {
            try
            {
                DevExpress.XtraReports.Parameters.Parameter parameter1;
                //Datatable Year and DB connection
                DataTable salesmantable = new DataTable();
                DataRow dr = ReadXml.Connection.Tables["MobileConnection"].Rows[0];
                DevExpress.XtraReports.UI.XtraReport Report = new DevExpress.XtraReports.UI.XtraReport();
                Report.LoadLayout(formpath);
                var test = ((DevExpress.DataAccess.Sql.SqlDataSource)Report.DataSource).Connection.ConnectionParameters;
                ((DevExpress.DataAccess.ConnectionParameters.MsSqlConnectionParameters)(((DevExpress.DataAccess.Sql.SqlDataSource)Report.DataSource).Connection.ConnectionParameters)).DatabaseName = dr["InitialCatalog"].ToString();
                // These values are static, so they are shared by every report and read by the
                // ConfigureDataConnection handler when the data source connects.
                ServerName = dr["DataSource"].ToString();
                DatabaseName = dr["InitialCatalog"].ToString();
                UserID = dr["UserID"].ToString().Trim();
                Password = dr["Password"].ToString().Trim();
                ((DevExpress.DataAccess.Sql.SqlDataSource)Report.DataSource).ConfigureDataConnection += Form1_ConfigureDataConnection;

                // The first report parameter receives the document id as a string.
                parameter1 = ((System.Collections.ObjectModel.Collection<DevExpress.XtraReports.Parameters.Parameter>)Report.Parameters)[0];
                parameter1.Value = ID;

                Report.CreateDocument();
                Report.PrintingSystem.ShowPrintStatusDialog = false;
                Report.PrinterName = printerName;
                Report.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler(delegate (object s, DevExpress.XtraPrinting.PrintDocumentEventArgs e)
                {
                    // Copies is cast to short. Values above 32767 wrap around.
                    e.PrintDocument.PrinterSettings.Copies = (short)(Copies);
                });
                Report.Print("");
            }
            catch (Exception ex)
            {
                SetError.NewError("PrintDevexpress",ex,ex.Message);
            }

        }

        /// <summary>
        /// This replaces the report's stored connection with the mobile SQL Server connection
        /// settings, using SQL Server authentication.
        /// </summary>
        private static void Form1_ConfigureDataConnection(object sender, DevExpress.DataAccess.Sql.ConfigureDataConnectionEventArgs e)
        {
            e.ConnectionParameters = new DevExpress.DataAccess.ConnectionParameters.MsSqlConnectionParameters(ServerName, DatabaseName, UserID,Password, DevExpress.DataAccess.ConnectionParameters.MsSqlAuthorizationType.SqlServer);
        }
    }
}
