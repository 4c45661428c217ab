/*
 * Sends warehouse documents that are queued in the mobile database to a SoftOne web service as
 * item documents, one request per document, and prints the created document when a printer is set.
 * The queue view is read once into a DataSet. Each row then gets its own login, readiness checks
 * against packaging and parent-document status, a load of its unsent detail lines, set-item
 * collapsing and validation, and optional linking to lines of a first back-office document. A
 * successful response marks the queued document as sent with the back-office id and code, or marks
 * all siblings sharing its parent when documents are merged. Errors are logged per row through
 * SetError and the loop moves on, so one bad document does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using TalriRel.Entities;
using Newtonsoft.Json;
using RestSharp;
using System.Security.RightsManagement;
using DevExpress.XtraReports.Parameters;
using TalriRel.Settings;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using System.Data.SqlTypes;
using System.Text;
using static TalriRel.Functions.SoftoneSynchronisation;
using static TalriRel.Entities.SoftOneInvoice;
using System.Security.Cryptography;

namespace TalriRel.Functions
{
    internal partial class SoftoneSynchronisation
    {
        /// <summary>
        /// Fire-and-forget entry point: it returns to the caller at the first await, and the batch
        /// runs on a thread-pool thread. While isWMSItemInvoiceBusy is true, any further call does
        /// nothing. The flag is cleared after the background work finishes, or in the outer catch
        /// if something outside the lambda fails.
        /// </summary>
        public static async void SyncWMSItemInvoice()
        {
            try
            {
                if (!isWMSItemInvoiceBusy)
                {
                    isWMSItemInvoiceBusy = true;
                    // All database and HTTP work inside this lambda is synchronous; the lambda
                    // only moves it off the calling thread. Exceptions that escape the per-row
                    // handler are logged under SyncWMSItemInvoice3 inside the lambda, so the await
                    // completes normally and the flag reset below still runs.
                    await Task.Run(() =>
                    {
                        try
                        {

                            DataSet ds = new DataSet();
                            DataRow r = ReadXml.Galaxy.Rows[0];


                            // This one mobile connection serves the queue read and every status
                            // query of every row. Each query opens and closes it around a single
                            // scalar, which is why the per-row catch closes it again.
                            using (SqlConnection conn = new Connections.Connection().MobileConnection())
                            {
                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = conn;
                                    // Type=2 selects the queue rows this method handles. The
                                    // view's columns (DotBOID, SERBOID, WARBOID, PDOCID,
                                    // MergeWDocs, WaitPkg, Printer and others) drive everything
                                    // below.
                                    cmd.CommandText = "Select *  from SYSTEM_WDOC_TOSEND where Type=2";
                                    using (SqlDataAdapter adapters = new SqlDataAdapter(cmd))
                                    {
                                        DataTable dt38 = new DataTable();
                                        dt38.TableName = "WDOC";
                                        // Fill opens and closes the still-closed connection by
                                        // itself, so no explicit Open is needed here.
                                        adapters.Fill(dt38);
                                        // ID is made the key so the table holds one row per queued
                                        // document.
                                        dt38.PrimaryKey = new DataColumn[] { dt38.Columns["ID"]! };
                                        ds.Tables.Add(dt38);
                                    }
                                }
                            // The table was added as "WDOC". DataSet name lookup falls back to a
                            // case-insensitive match, so "Wdoc" finds it.
                            var rows = ds.Tables["Wdoc"]!.Rows;
                            foreach (DataRow row in rows)
                            {
                                // Per-row try: any exception for this document is logged with its
                                // WDOCID, and the loop continues with the next document.
                                try
                                {
                                    string invoicetype = "ITEDOC";
                                    // A fresh login and authentication happen for every document.
                                    // The clientID and appid they return go into the request body.
                                    s1LoginResponse r2 = Login(null);
                                    s1AuthResponse auth = Authenticate(r2);
                                    SoftOneInvoice SofoneInvoice = new SoftOneInvoice();
                                    SofoneInvoice.CLIENTID = auth.clientID;
                                    SofoneInvoice.APPID = int.Parse(r2.appid);
                                    SofoneInvoice.SERVICE = "SetData";
                                    // OBJECT ITEDOC with SERVICE SetData asks the service to
                                    // create an item document. Only ITEDOC, MTRDOC and ITELINES
                                    // are serialized below; the SALDOC and PURDOC lists are never
                                    // sent.
                                    SofoneInvoice.OBJECT = invoicetype;
                                    SofoneInvoice.FORM = "";



                                    Data data = new Data();
                                    data.SALDOC = new List<SALDOC>();
                                    data.PURDOC = new List<PURDOC>();
                                    data.ITEDOC = new List<ITEDOC>();
                                    data.MTRDOC = new List<MTRDOC>();
                                    data.ITELINES = new List<ITELINE>();
                                    string seq = string.Empty;




                                    ITEDOC item1 = new ITEDOC();
                                    item1.FPRMS = row["DotBOID"]!.ToString()!;
                                    // A DBNull series or salesperson code becomes an empty string
                                    // through ToString.
                                    item1.SERIES = string.IsNullOrEmpty(row["SERBOID"]!.ToString()) ? "" : row["SERBOID"]!.ToString()!;
                                    item1.WHOUSE = row["WARBOID"]!.ToString()!;
                                    item1.BRANCH = row["BRABOID"]!.ToString()!;
                                    item1.PRSN = string.IsNullOrEmpty(row["SLMCODE"]!.ToString()) ? "" : row["SLMCODE"]!.ToString()!;
                                    item1.REMARKS = row["Notes"]!.ToString()!;
                                    // A non-empty FirstBOID sets CONVMODE 1. The same FirstBOID
                                    // later decides whether detail lines are linked to that
                                    // document's MTRLINES.
                                    if(!string.IsNullOrEmpty(row["FirstBOID"]!.ToString()))
                                    {
                                        item1.CONVMODE = 1;
                                    }

                                    // CDATE is parsed with the current culture and written back
                                    // out in the fixed "yyyy-MM-dd HH:mm:ss" form the request
                                    // uses.
                                    item1.TRNDATE = DateTime.Parse(row["CDATE"]!.ToString()).ToString("yyyy-MM-dd HH:mm:ss");

                                    data.ITEDOC.Add(item1);


                                    // When WARBOID2 is present, one MTRDOC row carries the
                                    // secondary warehouse and branch. Otherwise MTRDOC goes out as
                                    // an empty list.
                                    if (!string.IsNullOrEmpty(row["WARBOID2"]!.ToString()))
                                    {
                                        MTRDOC set = new MTRDOC();
                                        set.WHOUSESEC = row["WARBOID2"]!.ToString();
                                        set.BRANCHSEC = row["BRABOID2"]!.ToString();
                                        data.MTRDOC.Add(set);
                                    }



                                    DataTable wdocss = new DataTable();


                                    // MergeWDocs means all queued documents sharing this row's
                                    // PDOCID are gathered into one item document. bool.Parse
                                    // throws on an empty value, and the per-row catch logs that.
                                    bool MergeWDocs = bool.Parse(row["MergeWDocs"]!.ToString()!);


                                    // These defaults let an unmerged, non-packaging document pass
                                    // the readiness checks below. WMSSTATUSPARENT and issued are
                                    // read only when MergeWDocs is true, and status only when
                                    // WaitPkg is true.
                                    string WMSSTATUSPARENT = "0";
                                    bool issued = false;

                                    // WaitPkg may be empty in the view, and an empty value counts
                                    // as false.
                                    bool WaitPkg = !string.IsNullOrEmpty(row["WaitPkg"].ToString()!) ? bool.Parse(row["WaitPkg"].ToString()!) : false;
                                    string status = "0";
                                    if (MergeWDocs)
                                    {
                                        // The parent status comes from the WDOC whose id is
                                        // PDOCID. If that row is missing, ExecuteScalar returns
                                        // null and the ToString on it throws into the per-row
                                        // catch.
                                        using (SqlCommand cmd = new SqlCommand())
                                        {
                                            cmd.Connection = conn;
                                            cmd.CommandText = "select status from wdoc where id=@PDOCID";
                                            cmd.Parameters.Add(new SqlParameter("@PDOCID", row["PDOCID"]!));
                                            conn.Open();
                                            WMSSTATUSPARENT = cmd.ExecuteScalar()!.ToString()!;
                                            conn.Close();
                                        }
                                        // The sent flag is read live because an earlier sibling in
                                        // this same loop may already have marked every row of this
                                        // PDOCID as sent. Reading it here keeps the merged
                                        // document from being sent twice in one run.
                                        using (SqlCommand cmd = new SqlCommand())
                                        {
                                            cmd.Connection = conn;
                                            cmd.CommandText = "select sent from wdoc where id=@ID";
                                            cmd.Parameters.Add(new SqlParameter("@ID", row["ID"]!));
                                            conn.Open();
                                            issued = bool.Parse(cmd.ExecuteScalar()!.ToString()!);
                                            conn.Close();
                                        }
                                    }

                                    // The package status is taken from this document's own package
                                    // link when its WDOT has ToPkg set. Otherwise it comes from
                                    // the parent document's package link when the parent's WDOT
                                    // has ToPkg set.
                                    if (WaitPkg)
                                    {
                                        // pdocbool receives the ToPkg flag of this document's
                                        // WDOT, and frompkgbool receives the flag of the parent
                                        // document's WDOT.
                                        bool pdocbool = false;
                                        bool frompkgbool = false;
                                        using (SqlCommand cmd = new SqlCommand())
                                        {
                                            cmd.Connection = conn;
                                            cmd.CommandText = "select ToPkg from wdot where id=@WDOTID";
                                            cmd.Parameters.Add(new SqlParameter("@WDOTID", row["WDOTID"]!));
                                            conn.Open();
                                            pdocbool = bool.Parse(cmd.ExecuteScalar()!.ToString()!);
                                            conn.Close();
                                        }


                                        // Without a PDOCID there is no parent to check, so
                                        // frompkgbool stays false.
                                        if (!string.IsNullOrEmpty(row["PDOCID"]!.ToString()))
                                        {
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = conn;
                                                cmd.CommandText = "select ToPkg from wdot where id=(select WDOTID FROM WDOC WHERE ID=@PDOCID)";
                                                cmd.Parameters.Add(new SqlParameter("@PDOCID", row["PDOCID"]!));
                                                conn.Open();
                                                frompkgbool = bool.Parse(cmd.ExecuteScalar()!.ToString()!);
                                                conn.Close();
                                            }
                                        }

                                        if (pdocbool)
                                        {
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = conn;
                                                // With no ORDER BY, top(1) returns whichever linked
                                                // package the server yields first. A document with
                                                // no package link gets "0" and is skipped below.
                                                cmd.CommandText = "select top(1)status from pkgdoc a inner join LinkPkgWDOC b on a.ID=b.PkgDocID where b.WDOCID=@ID";
                                                cmd.Parameters.Add(new SqlParameter("@ID", row["ID"]!));
                                                conn.Open();
                                                object parentstatus = cmd.ExecuteScalar();
                                                // Null means no package is linked yet, and a DBNull
                                                // status becomes "". Either way the value is not
                                                // "2", so the document waits.
                                                status = parentstatus == null ? "0" : parentstatus.ToString()!;
                                                conn.Close();
                                            }
                                        }
                                        else if (frompkgbool)
                                        {
                                            // When WaitPkg is true but neither WDOT uses
                                            // packaging, status stays "0" and the document is
                                            // skipped on every run.
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = conn;
                                                cmd.CommandText = "select top(1)status from pkgdoc a inner join LinkPkgWDOC b on a.ID=b.PkgDocID where b.WDOCID=@PDOCID";
                                                cmd.Parameters.Add(new SqlParameter("@PDOCID", row["PDOCID"]!));
                                                conn.Open();
                                                object parentstatus = cmd.ExecuteScalar();
                                                status = parentstatus == null ? "0" : parentstatus.ToString()!;
                                                conn.Close();
                                            }
                                        }
                                    }



                                    // Documents waiting on packaging go out only once the package
                                    // status is "2", and merged ones only once the parent status is
                                    // "2". Documents already marked sent are skipped.
                                    // Skipped rows are picked up again on a later run.
                                    if (WaitPkg && status != "2") { continue; }
                                    if (MergeWDocs && WMSSTATUSPARENT != "2") { continue; }
                                    if (issued) { continue; }

                                    // Only lines not flagged IsSet are taken. Ordering by id fixes
                                    // the line order and therefore the LINENUM sequence assigned
                                    // below.
                                    if (!MergeWDocs)
                                    {
                                        using (SqlCommand cmd = new SqlCommand())
                                        {
                                            cmd.Connection = conn;
                                            // STOCODE is aliased as CODE so that normal lines and
                                            // collapsed set lines, whose CODE is overwritten
                                            // below, share one column.
                                            cmd.CommandText = "select *,STOCODE as CODE from SYSTEM_WDOD_TOSEND Where WDOCID=@WDOCID and (IsSet is null or isSet=0) order by id";
                                            cmd.Parameters.Add(new SqlParameter("@WDOCID", row["ID"]!));

                                            using (SqlDataAdapter adapters = new SqlDataAdapter(cmd))
                                            {
                                                wdocss.TableName = "WDOD";
                                                adapters.Fill(wdocss);
                                            }
                                        }
                                    }
                                    else if (WMSSTATUSPARENT == "2")
                                    {
                                        // The skip above guarantees WMSSTATUSPARENT is "2" here,
                                        // so every merged document takes this branch. It gathers
                                        // the unsent lines of all non-deleted documents under the
                                        // same PDOCID, not just this row's lines.
                                        using (SqlCommand cmd = new SqlCommand())
                                        {
                                            cmd.Connection = conn;
                                            cmd.CommandText = "select *,STOCODE as CODE from SYSTEM_WDOD_TOSEND Where WDOCID in (select id from wdoc where pdocid=@PDOCID and wdoc.deleted=0)  and (IsSet is null or isSet=0) order by id";
                                            cmd.Parameters.Add(new SqlParameter("@PDOCID", row["PDOCID"]!));

                                            using (SqlDataAdapter adapters = new SqlDataAdapter(cmd))
                                            {
                                                wdocss.TableName = "WDOD";
                                                adapters.Fill(wdocss);
                                            }
                                        }
                                    }

                                    /*
                                     * Sets don't take stock if they are not complete. So in the upper controls we choose
                                     * rows in detail table that are not ISSET. We search the pdocid (so we merge and take the correct rows
                                     * as ISSET as well).
                                     */


                                    DataTable newwdocss = wdocss.Clone();
                                    // A DBNull SETID converts to "", so lines without a set land
                                    // in normalws and go out unchanged. Lines with a SETID are set
                                    // components that get collapsed into a single set line.
                                    List<DataRow> normalws = wdocss.AsEnumerable().Where(x => x["SETID"]!.ToString()! == "").ToList();
                                    List<DataRow> isetws = wdocss.AsEnumerable().Where(x => x["SETID"]!.ToString()! != "").ToList();

                                    // checks collects validation messages for every set in the
                                    // document. Any message blocks sending the whole document.
                                    string checks = "";
                                    // setset receives one row per distinct SETID/STOID pair, which
                                    // is one row per component of each set.
                                    DataTable setset = wdocss.Clone();
                                    foreach (DataRow setrow in isetws)
                                    {

                                        // Only the first line of each SETID/STOID pair is
                                        // processed. Once it is imported into setset, later lines
                                        // of the same pair fail this test, and their quantities
                                        // are already in the sum below.
                                        if (setset.AsEnumerable().Where(x => x["SETID"]!.ToString()! == setrow["SETID"]!.ToString() && x["STOID"]!.ToString() == setrow["STOID"]!.ToString()).Count() == 0)
                                        {
                                            double quantity = 1;
                                            string STOBOID = "";
                                            string code = "";

                                            // This is the total quantity of the component across
                                            // all its lines; for example, lines of 3 and 1 give
                                            // ITEMS 4. The value is written into the wdocss row
                                            // itself before that row is copied.
                                            setrow["ITEMS"] = wdocss.AsEnumerable().Where(x => x["SETID"]!.ToString()! == setrow["SETID"]!.ToString() && x["STOID"]!.ToString() == setrow["STOID"]!.ToString()).Sum(x => decimal.Parse(x["ITEMS"]!.ToString()!));
                                            // A separate connection keeps this lookup apart from
                                            // the shared conn. Fill opens it.
                                            using (SqlConnection conn2 = new Connections.Connection().MobileConnection())
                                            {



                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = conn2;
                                                // This reads how many of the component one set
                                                // contains. The BOID and code come from the sto row
                                                // joined on setid, so they belong to the set item
                                                // itself, not to the component.
                                                cmd.CommandText = "Select quantity, boid STOBOID,code from setsto inner join sto on sto.id = setsto.setid where setid=@setid and stoid=@stoid";
                                                cmd.Parameters.Add(new SqlParameter("@setid", setrow["SETID"]!.ToString()!));
                                                cmd.Parameters.Add(new SqlParameter("@stoid", setrow["STOID"]!.ToString()!));
                                                DataTable dt = new DataTable();

                                                using (SqlDataAdapter adapters = new SqlDataAdapter(cmd))
                                                {
                                                    adapters.Fill(dt);
                                                }

                                                // Without a matching setsto row the defaults stay:
                                                // quantity 1, and empty STOBOID and code.
                                                if (dt != null && dt.Rows.Count > 0)
                                                {
                                                    quantity = double.Parse(dt.Rows[0][0]!.ToString()!);
                                                    STOBOID = dt.Rows[0][1]!.ToString();
                                                    code = dt.Rows[0][2]!.ToString();
                                                }

                                                conn2.Close();
                                            }

                                            // ITEMSSPECIAL is the number of sets this component's
                                            // total makes. For example, with 2 per set and ITEMS 6
                                            // it is 3.
                                            setrow["ITEMSSPECIAL"] = double.Parse(setrow["ITEMS"]!.ToString())! / quantity;
                                            setrow["STOBOID"] = STOBOID;
                                            setrow["CODE"] = code;
                                            // ImportRow copies the updated row, including the set
                                            // item's STOBOID and CODE, into setset.
                                            setset.ImportRow(setrow);

                                        }

                                    }
                                    // Each set is validated twice: every active component must be
                                    // present, and all components must yield the same number of
                                    // sets.
                                    foreach (DataRow part in setset.Rows)
                                    {
                                        double ITEMSSPECIAL = 0;
                                        // The set count of the first component of this SETID is
                                        // the reference that each component is compared with.
                                        ITEMSSPECIAL = double.Parse(setset.AsEnumerable().Where(x => x["SETID"]!.ToString()! == part["SETID"]!.ToString()).First()["ITEMSSPECIAL"]!.ToString()!);

                                        using (SqlConnection conn3 = new Connections.Connection().MobileConnection())
                                        {
                                            SqlCommand cmd2 = new SqlCommand() { Connection = conn3 };
                                            // cmd2 keeps its @setid parameter when its CommandText
                                            // changes, so the description queries below also read
                                            // the set item's sto row.
                                            cmd2.CommandText = "Select count(*) from setsto where setid=@setid and active=1";
                                            cmd2.Parameters.Add(new SqlParameter("@setid", part["SETID"]!.ToString()!));
                                            conn3.Open();
                                            int count = int.Parse(cmd2.ExecuteScalar()!.ToString()!);
                                            conn3.Close();

                                            // count2 is the number of distinct components of this
                                            // set found among the lines. For example, a set of
                                            // three active components with only two scanned gives
                                            // 3 against 2 and adds a message.
                                            int count2 = setset.AsEnumerable().Where(x => x["SETID"]!.ToString() == part["SETID"]!.ToString()).Count();
                                            if (count != count2)
                                            {

                                                cmd2.CommandText = "Select code + ' - ' + notes as DESCR from sto where id=@setid";
                                                conn3.Open();
                                                string code = cmd2.ExecuteScalar()!.ToString()!;
                                                conn3.Close();
                                                // The Greek message reports the set item, shown as
                                                // its code and notes, as missing pieces.
                                                checks += "Λείπουν κομμάτια από το σετ-είδος " + code + Environment.NewLine;
                                            }

                                            // A component that disagrees on the set count adds a
                                            // quantity message. For example, one part per set with
                                            // 3 scanned gives 3 sets, while two parts per set with
                                            // 4 scanned gives 2.
                                            if (ITEMSSPECIAL != double.Parse(part["ITEMSSPECIAL"]!.ToString()!))
                                            {
                                                cmd2.CommandText = "Select code + ' - ' + notes as DESCR from sto where id=@setid";
                                                conn3.Open();
                                                string code = cmd2.ExecuteScalar()!.ToString()!;
                                                conn3.Close();
                                                checks += "Δεν είναι σωστές οι ποσότητες στα κομμάτια του είδους-σετ " + code + Environment.NewLine;
                                            }
                                        }
                                    }

                                    if (!String.IsNullOrEmpty(checks))
                                    {
                                        // The document is logged with its WDOCID and skipped, so
                                        // it stays unsent. It is tried again on every later run
                                        // until its lines pass these checks.
                                        global::TalriRel.Functions.SetError.NewError("SyncWMSItemInvoice", checks + "\nWDOCID: " + row["ID"], checks);
                                        continue;
                                    }

                                    // newwdocss starts with the plain lines, copied unchanged.
                                    foreach (DataRow isetrow in normalws)
                                    {
                                        newwdocss.ImportRow(isetrow);
                                    }
                                    // Each set then adds exactly one line, built from the first
                                    // component row of its SETID.
                                    foreach (DataRow part in setset.Rows)
                                    {
                                        if (newwdocss.AsEnumerable().Where(x => x["SETID"]!.ToString() == part["SETID"]!.ToString()).Count() == 0)
                                        {
                                            // The collapsed line carries the set count as ITEMS
                                            // and the set's own id as STOID. STOBOID and CODE
                                            // already hold the set item's values from the lookup
                                            // above, while Price and DISCOUNT stay as on that
                                            // component's line.
                                            part["ITEMS"] = part["ITEMSSPECIAL"];
                                            part["ITEMSSPECIAL"] = 0;
                                            part["STOID"] = part["SETID"];
                                            newwdocss.ImportRow(part);
                                        }
                                    }

                                    wdocss.PrimaryKey = new DataColumn[] { wdocss.Columns["ID"]!, };


                                    DataTable wdocs = new System.Data.DataTable();
                                    DataTable wdocss2 = ds.Tables["WDOC"]!;
                                    // From here on, wdocs (the plain lines plus one line per set)
                                    // is the line list that gets sent.
                                    wdocs = newwdocss;




                                    DataTable firstInvoice = new DataTable();
                                    // The lines of the first back-office document, MTRLINES of
                                    // FINDOC FirstBOID, are loaded so each sent line can be tied
                                    // to an open line there. Without FirstBOID the table stays
                                    // empty and no line is linked.
                                    if (!string.IsNullOrEmpty(row["FirstBOID"]!.ToString()))
                                    {
                                        using (SqlConnection conn2 = new Connections.Connection().BackOfficeConnection())
                                        {
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = conn2;
                                                cmd.CommandText = "select * from MTRLINES WHERE FINDOC=@FINDOC";
                                                cmd.Parameters.Add(new SqlParameter("@FINDOC", row["FirstBOID"]!));
                                                using (SqlDataAdapter adapters = new SqlDataAdapter(cmd))
                                                {
                                                    adapters.Fill(firstInvoice);
                                                }
                                            }
                                        }
                                    }


                                    List<ITELINE> Parts = new List<ITELINE>();
                                    // Line numbers start just above 9000000, so the first line
                                    // gets 9000001, and rise by one per line in wdocs order.
                                    int linenum = 9000000;
                                    foreach (DataRow item in wdocs.Rows)
                                    {
                                        // This picks the first source line with the same material
                                        // whose coverage is still below its quantity (QTY1COV
                                        // below QTY1). A DBNull quantity makes decimal.Parse throw
                                        // and aborts the document.
                                        DataRow? mtrlines = firstInvoice.AsEnumerable().Where(x => x["MTRL"].ToString() == item["STOBOID"].ToString() && decimal.Parse(x["QTY1COV"].ToString()) < decimal.Parse(x["QTY1"].ToString())).FirstOrDefault();
                                        if (mtrlines != null)
                                        {
                                            // The linked line carries the source document id and
                                            // the source line id, so the new document converts
                                            // that specific line.
                                            data.ITELINES.Add(new SoftOneInvoice.ITELINE()
                                            {
                                                LINENUM = ++linenum!,
                                                MTRL = int.Parse(item["STOBOID"]?.ToString()),
                                                DISC1PRC = decimal.Parse(item["DISCOUNT"]?.ToString()),
                                                PRICE = decimal.Parse(item["Price"]?.ToString()),
                                                QTY1 = decimal.Parse(item["ITEMS"]?.ToString()),
                                                FINDOCS = row["FirstBOID"]!.ToString(),
                                                MTRLINESS = int.Parse(mtrlines["MTRLINES"]!.ToString()!)
                                            });
                                            // Coverage advances only in the in-memory table, so
                                            // later lines of the same material move on once this
                                            // one is full. For example, with QTY1 10 and QTY1COV
                                            // 8, a line of 5 links here and raises QTY1COV to 13,
                                            // and the next line of that material looks for another
                                            // open source line.
                                            mtrlines["QTY1COV"] = decimal.Parse(mtrlines["QTY1COV"]!.ToString()!) + decimal.Parse(item["ITEMS"]?.ToString()!);
                                        }
                                        else
                                        {
                                            // Lines with no open source line are sent without a
                                            // link.
                                            data.ITELINES.Add(new SoftOneInvoice.ITELINE()
                                            {
                                                LINENUM = ++linenum!,
                                                MTRL = int.Parse(item["STOBOID"]?.ToString()),
                                                DISC1PRC = decimal.Parse(item["DISCOUNT"]?.ToString()),
                                                PRICE = decimal.Parse(item["Price"]?.ToString()),
                                                QTY1 = decimal.Parse(item["ITEMS"]?.ToString()),
                                            });
                                        }

                                    }



                                    SofoneInvoice.DATA = data;



                                    var request = new RestSharp.RestRequest("", Method.POST);


                                    // The anonymous object limits the JSON to the header fields
                                    // and the three lists shown.
                                    request.AddJsonBody((new
                                    {
                                        SofoneInvoice.CLIENTID,
                                        SofoneInvoice.APPID,
                                        SofoneInvoice.SERVICE,
                                        SofoneInvoice.OBJECT,
                                        SofoneInvoice.FORM,
                                        DATA = new
                                        {
                                            SofoneInvoice.DATA.ITEDOC,
                                            SofoneInvoice.DATA.MTRDOC,
                                            SofoneInvoice.DATA.ITELINES,

                                        }
                                    }));


                                    // clientLogin is a shared REST client, and the call runs
                                    // synchronously on this worker thread.
                                    IRestResponse response = clientLogin.Execute(request);
                                    string content = response.Content!;
                                    // The raw response bytes are decoded with Windows code page
                                    // 1253 before deserializing. A null RawBytes throws into the
                                    // per-row catch.
                                    var presponse = Encoding.GetEncoding(1253).GetString(response.RawBytes!);
                                    Response res = JsonConvert.DeserializeObject<Response>(presponse)!;

                                    // A null result, such as from an empty body, leaves the
                                    // document unsent with no log entry.
                                    if (res != null)
                                    {
                                        // A non-empty id names the new back-office document. Its
                                        // FINCODE is read back so both id and code can be stored
                                        // on the queue rows.
                                        if (!string.IsNullOrEmpty(res.id))
                                        {
                                            string boCode = "";
                                            using (SqlConnection conn4 = new Connections.Connection().BackOfficeConnection())
                                            {
                                                using (SqlCommand cmd4 = new SqlCommand())
                                                {
                                                    cmd4.Connection = conn4;
                                                    cmd4.CommandText = "Select FINCODE from findoc where findoc=@ID";
                                                    cmd4.Parameters.Add(new SqlParameter("@ID", res.id));
                                                    conn4.Open();
                                                    // If no findoc row matches, ExecuteScalar returns
                                                    // null and this line throws before the document is
                                                    // marked sent.
                                                    boCode = cmd4.ExecuteScalar()!.ToString()!;
                                                    conn4.Close();
                                                }
                                            }
                                            using (SqlConnection conn5 = new Connections.Connection().MobileConnection())
                                            {
                                                // The sent mark mirrors how the lines were gathered:
                                                // one WDOC by ID, or every WDOC sharing the PDOCID
                                                // for a merged document. Marking the siblings is
                                                // what makes the issued check above skip them.
                                                if (!MergeWDocs)
                                                {


                                                    using (SqlCommand cmd5 = new SqlCommand())
                                                    {
                                                        cmd5.Connection = conn5;
                                                        cmd5.CommandText = "Update WDOC set SENT=1,BOID=@BOID,BOCODE=@BOCODE where ID=@ID;";
                                                        cmd5.Parameters.Add(new SqlParameter("@ID", row["ID"]!));
                                                        cmd5.Parameters.Add(new SqlParameter("@BOID", res.id));
                                                        cmd5.Parameters.Add(new SqlParameter("@BOCODE", boCode));

                                                        // The UPDATE runs through an adapter Fill, which
                                                        // opens the closed connection and executes the
                                                        // statement. The filled table stays empty.
                                                        using (SqlDataAdapter adapters = new SqlDataAdapter(cmd5))
                                                        {
                                                            DataTable dt9 = new DataTable();
                                                            adapters.Fill(dt9);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    using (SqlCommand cmd5 = new SqlCommand())
                                                    {
                                                        cmd5.Connection = conn5;


                                                        cmd5.CommandText = "Update WDOC set SENT=1,BOID=@BOID,BOCODE=@BOCODE where PDOCID=@PDOCID;";
                                                        cmd5.Parameters.Add(new SqlParameter("@PDOCID", row["PDOCID"]!));
                                                        cmd5.Parameters.Add(new SqlParameter("@BOID", res.id));
                                                        cmd5.Parameters.Add(new SqlParameter("@BOCODE", boCode));

                                                        using (SqlDataAdapter adapters = new SqlDataAdapter(cmd5))
                                                        {
                                                            DataTable dt9 = new DataTable();
                                                            adapters.Fill(dt9);
                                                        }
                                                    }
                                                }

                                                using (SqlCommand cmd5 = new SqlCommand())
                                                {
                                                    cmd5.Connection = conn5;

                                                    cmd5.CommandText = "select boid from wdoc where id=@FirstID;";
                                                    cmd5.Parameters.Add(new SqlParameter("@FirstID", row["PDOCID"]!));
                                                    conn5.Open();

                                                    object WERDOTBOID = null;

                                                    WERDOTBOID = cmd5.ExecuteScalar();
                                                    conn5.Close();
                                                    if (WERDOTBOID != null)
                                                    {
                                                        string PDOCBOID = WERDOTBOID.ToString()!;
                                                    }

                                                }
                                            }

                                            // Printing happens only after the document is marked
                                            // sent, so a print failure never causes a resend.
                                            if (!string.IsNullOrEmpty(row["Printer"]!.ToString()!))
                                            {
                                                // Layouts ending in .rpt go to Crystal Reports. Any
                                                // other layout is handed to PrintDevexpress with the
                                                // same folder path.
                                                if (row["PrintForm"]!.ToString()!.EndsWith(".rpt"))
                                                {
                                                    try
                                                    {
                                                        DiskFileDestinationOptions diskFileDestinationOptions = new DiskFileDestinationOptions();

                                                        HTMLFormatOptions formatOptions = new HTMLFormatOptions();
                                                        ReportDocument layout = new ReportDocument();
                                                        // Layout files are looked up in a CrystalReports
                                                        // folder under the application's base directory.
                                                        layout.Load(AppDomain.CurrentDomain.BaseDirectory + @"CrystalReports\" + row["PrintForm"]!.ToString());
                                                        DataTable masterset = new DataTable();

                                                        // The report's database logon uses the trimmed
                                                        // UserID and Password of the first GalaxyConnection
                                                        // row.
                                                        DataRow creds = ReadXml.Connection.Tables["GalaxyConnection"]!.Rows[0];
                                                        layout.SetDatabaseLogon(creds["UserID"]!.ToString()!.Trim(), creds["Password"]!.ToString()!.Trim());

                                                        // The first report parameter is the entity id
                                                        // returned by the service.
                                                        layout.SetParameterValue(0, res.Result.EntityId.ToString());
                                                        // The export options are filled in, but the report
                                                        // is printed directly below rather than exported.
                                                        ExportOptions exportOptions = layout.ExportOptions;
                                                        exportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                                                        exportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                                                        exportOptions.FormatOptions = formatOptions;

                                                        layout.PrintOptions.PrinterName = (row["Printer"]!.ToString()!);
                                                        // PrintCopies sets the number of collated copies. An
                                                        // empty or non-numeric value throws into the catch
                                                        // below.
                                                        layout.PrintToPrinter(int.Parse(row["PrintCopies"]!.ToString()!), true, 0, 0);

                                                        layout.Close();
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // Print errors are logged under their own name and
                                                        // leave the sent state untouched.
                                                        global::TalriRel.Functions.SetError.NewError("PrintWMSItemInvoice", ex.ToString() + "\nWDOCID: " + row["ID"], ex.Message);
                                                    }
                                                }
                                                else
                                                {
                                                    PrintDevexpress(AppDomain.CurrentDomain.BaseDirectory + @"CrystalReports\" + row["PrintForm"]!.ToString()!, row["Printer"]!.ToString()!, res.Result.EntityId.ToString(), int.Parse(row["PrintCopies"]!.ToString()!));
                                                }
                                            }


                                        }
                                        else
                                        {
                                            // A response without an id keeps the document unsent,
                                            // so it is tried again on the next run.
                                            global::TalriRel.Functions.SetError.NewError("SyncWMSItemInvoice1", res.Error + "\nWDOCID: " + row["ID"], res.Error + "\nWDOCID: " + row["ID"]);
                                        }

                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Closing the shared connection here matters when the
                                    // exception struck between an Open and its Close. Otherwise
                                    // the next document's Open would fail on a connection that is
                                    // already open.
                                    global::TalriRel.Functions.SetError.NewError("SyncWMSItemInvoice", ex.ToString() + "\nWDOCID: " + row["ID"], ex.Message);
                                    conn.Close();

                                }

                            }
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            global::TalriRel.Functions.SetError.NewError("SyncWMSItemInvoice3", ex, ex.Message);
                        }





                    }
                    );
                    // This is reached after the background work ends, including when it logged an
                    // error, so the next call can start a new batch.
                    isWMSItemInvoiceBusy = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                global::TalriRel.Functions.SetError.NewError("SyncWMSItemInvoice4", ex, ex.Message);

                // This resets the flag when something outside the background lambda failed, so
                // later calls are not blocked.
                isWMSItemInvoiceBusy = false;
            }
        }
    }
}
