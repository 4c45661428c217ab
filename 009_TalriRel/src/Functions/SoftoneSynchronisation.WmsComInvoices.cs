/*
 * Sends warehouse documents that are waiting in the mobile database to the ERP as sales or
 * purchase documents, and records the ERP id and code back on each one. One pass reads the pending
 * headers and handles each row in turn. It skips a row that is still waiting for packing or is
 * already sent. It collapses set-piece lines into whole-set lines, rejects sets with missing
 * pieces or unequal quantities, and links lines to an open line of a source ERP document. It then
 * posts a SetData request, and on success updates WDOC and optionally prints the result.
 */
using TalriRel.Connections;
using TalriRel.Entities;
using TalriRel.Settings;
using RestSharp;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Controls;
using CrystalDecisions.CrystalReports.Engine;
using DevExpress.XtraReports.UI;
using Oracle.ManagedDataAccess.Client;
using System.Web;
using Encoding = System.Text.Encoding;
using System.Web.UI.WebControls;
using Binding = System.Windows.Data.Binding;
using System.Drawing.Imaging;
using QuariVik;
using Application = System.Windows.Application;
using CrystalDecisions.Shared;
using TalriRel.Functions;
using Newtonsoft.Json;
using MoreLinq;
using HtmlAgilityPack;
using System.Web.Mail;
using DevExpress.DataAccess.Sql;
using TalriRel.Functions;
using MailKit.Net.Smtp;

namespace TalriRel.Functions
{
    partial class SoftoneSynchronisation
    {
        /// <summary>
        /// Callers cannot await this method because it is async void; it returns at its first await
        /// while the work goes on in the background. It reads the mobile database through
        /// Connection().MobileConnection() and the ERP tables through BackOfficeConnection(). It
        /// logs every failure through SetError.NewError under distinct tags, and throws nothing to
        /// its caller.
        /// </summary>
        public async static void SyncWMSComInvoice()
        {
            try
            {
                // The busy flag keeps runs from overlapping: a call made while a previous run is
                // still in progress does nothing at all.
                if (!isWMSComInvoiceBusy)
                {
                    // The flag is set before the await and cleared only after the background task
                    // has finished, or in the outer catch, so it also covers the time spent on the
                    // worker thread.
                    isWMSComInvoiceBusy = true;
                    // All database and HTTP work runs on a thread-pool thread; the inner catch
                    // logs any failure in the loading phase, so the awaited task completes
                    // normally and the flag below is reset.
                    await Task.Run(() =>
                    {
                        try
                        {
                            DataSet dSet = new DataSet();

                            var wmsSettings = ReadXml.Galaxy;
                            using (SqlConnection cn = new Connection().MobileConnection())
                            {
                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = cn;

                                    // Only header rows of types 0, 3 and 4 are picked up; type 4
                                    // becomes a purchase document and the others become sales
                                    // documents.
                                    string sqlSelect = "Select * from SYSTEM_WDOC_TOSEND where Type in (0, 3, 4)"; 
                                    cmd.CommandText = sqlSelect;

                                    using (SqlDataAdapter cmdDa = new SqlDataAdapter(cmd))
                                    {
                                        DataTable dtProgram = new DataTable
                                        {
                                            TableName = "WDOC"
                                        };
                                        cmdDa.Fill(dtProgram);

                                        // Gives the header table a primary key on ID so rows can
                                        // be found by key; the loop below only walks the rows in
                                        // order.
                                        DataColumn[] key3 = new DataColumn[1];
                                        key3[0] = dtProgram.Columns["ID"];
                                        dtProgram.PrimaryKey = key3;
                                        dSet.Tables.Add(dtProgram);
                                    }
                                }

                                // Each header row is handled inside its own try, so one failing
                                // document is logged and the loop goes on with the next.
                                IEnumerator erpWDOC = dSet.Tables["WDOC"].Rows.GetEnumerator();
                                while (erpWDOC.MoveNext())
                                {
                                    DataRow wdocRow = (DataRow)erpWDOC.Current;
                                    try
                                    {
                                        // Chooses the ERP object from TYPE, for example TYPE "4"
                                        // gives PURDOC, while "0" or "3" keep SALDOC; the same
                                        // value also decides which header list is filled below.
                                        string obj = "SALDOC";
                                        if (wdocRow["TYPE"].ToString().Trim() == "4")
                                        {
                                            obj = "PURDOC";
                                        }
                                        // A new login and authentication happen for every
                                        // document; the clientID and appid they return go into the
                                        // request envelope.
                                        s1LoginResponse loginResponse = Login(null);
                                        s1AuthResponse client = Authenticate(loginResponse);

                                        // SERVICE "SetData" with an empty FORM asks the ERP to
                                        // create a record of the chosen OBJECT from the DATA
                                        // block.
                                        SoftOneInvoice softOne = new SoftOneInvoice();
                                        softOne.CLIENTID = client.clientID;
                                        softOne.APPID = int.Parse(loginResponse.appid);
                                        softOne.SERVICE = "SetData";
                                        softOne.OBJECT = obj;
                                        softOne.FORM = "";

                                        // All four lists are created even though only one of
                                        // SALDOC and PURDOC gets a row, so the request always
                                        // carries both keys, one as an empty list.
                                        SoftOneInvoice.Data data = new SoftOneInvoice.Data();
                                        data.SALDOC = new List<SoftOneInvoice.SALDOC>();
                                        data.PURDOC = new List<SoftOneInvoice.PURDOC>();
                                        data.MTRDOC = new List<SoftOneInvoice.MTRDOC>();
                                        data.ITELINES = new List<SoftOneInvoice.ITELINE>();


                                        string sqlTrdr = string.Empty;


                                        // Sales headers take the customer and its address as
                                        // trader and trader branch, and also get a shipping block
                                        // with ZIP, address and city.
                                        if (obj == "SALDOC")
                                        {
                                            SoftOneInvoice.SALDOC saldoc = new SoftOneInvoice.SALDOC();
                                            saldoc.FPRMS = wdocRow["DOTBOID"].ToString();
                                            // A null column gives an empty string from ToString(),
                                            // so SERIES and PRSN end up as "" when the column has
                                            // no value.
                                            saldoc.SERIES = string.IsNullOrEmpty(wdocRow["SERBOID"].ToString()) ? "" : wdocRow["SERBOID"].ToString();
                                            saldoc.PAYMENT = wdocRow["PAYCODE"].ToString();
                                            saldoc.WHOUSE = wdocRow["WARBOID"].ToString();
                                            saldoc.BRANCH = wdocRow["BRABOID"].ToString();
                                            saldoc.PRSN = string.IsNullOrEmpty(wdocRow["SLMCODE"].ToString()) ? "" : wdocRow["SLMCODE"].ToString();
                                            saldoc.TRDR = wdocRow["CustBOID"].ToString();
                                            saldoc.TRDBRANCH = wdocRow["ADRBOID"].ToString();
                                            saldoc.REMARKS = wdocRow["Notes"].ToString();
                                            // A non-empty FirstBOID means this document is
                                            // converted from an existing ERP document, so CONVMODE
                                            // is set to 1; the same FirstBOID is used below to
                                            // link lines to that document's material lines.
                                            if (!string.IsNullOrEmpty(wdocRow["FirstBOID"].ToString()))
                                            {
                                                saldoc.CONVMODE = 1;
                                            }
                                            saldoc.SHIPMENT = wdocRow["SHIPCODE"].ToString();
                                            // CDATE is parsed with the current culture and sent as
                                            // text such as "2024-03-05 14:07:00" in 24-hour form;
                                            // a value that cannot be parsed throws and skips this
                                            // document.
                                            saldoc.TRNDATE = DateTime.Parse(wdocRow["CDATE"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");

                                            data.SALDOC.Add(saldoc);

                                            // The shipping address block is only built for sales
                                            // documents; purchases send an empty MTRDOC list.
                                            SoftOneInvoice.MTRDOC mtrdoc = new SoftOneInvoice.MTRDOC();
                                            mtrdoc.SHPZIP = wdocRow["ZIP"].ToString();
                                            mtrdoc.SHIPPINGADDR = wdocRow["ADDRESS"].ToString();
                                            mtrdoc.SHPCITY = wdocRow["CITY"].ToString();

                                            data.MTRDOC.Add(mtrdoc);

                                        }
                                        else
                                        {
                                            // Purchase headers use the supplier and supplier site
                                            // as trader and trader branch, and set neither PAYMENT
                                            // nor SHIPMENT.
                                            SoftOneInvoice.PURDOC purdoc = new SoftOneInvoice.PURDOC();
                                            purdoc.FPRMS = wdocRow["DOTBOID"].ToString();
                                            purdoc.SERIES = string.IsNullOrEmpty(wdocRow["SERBOID"].ToString()) ? "" : wdocRow["SERBOID"].ToString();
                                            purdoc.WHOUSE = wdocRow["WARBOID"].ToString();
                                            purdoc.BRANCH = wdocRow["BRABOID"].ToString();
                                            purdoc.PRSN = string.IsNullOrEmpty(wdocRow["SLMCODE"].ToString()) ? "" : wdocRow["SLMCODE"].ToString();
                                            // Only the trader columns differ from the sales
                                            // branch: SuppBOID and SuppSiteBOID take the place of
                                            // CustBOID and ADRBOID.
                                            purdoc.TRDR = wdocRow["SuppBOID"].ToString();
                                            purdoc.TRDBRANCH = wdocRow["SuppSiteBOID"].ToString();
                                            purdoc.REMARKS = wdocRow["Notes"].ToString();
                                            if (!string.IsNullOrEmpty(wdocRow["FirstBOID"].ToString()))
                                            {
                                                purdoc.CONVMODE = 1;
                                            }
                                            purdoc.TRNDATE = DateTime.Parse(wdocRow["CDATE"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");

                                            data.PURDOC.Add(purdoc);
                                        }

                                        //WDOD PART
                                        DataTable WDOD = new DataTable();
                                        // MergeWDocs is parsed strictly, so an empty or
                                        // non-boolean value throws and the document is logged and
                                        // skipped by the row catch.
                                        bool MergeWDocs = bool.Parse(wdocRow["MergeWDocs"].ToString());
                                        string wdocstatus = "0";
                                        // WaitPkg counts as false when the column is empty, so
                                        // only an explicit true makes the document wait for
                                        // packing.
                                        var WaitPkg = !string.IsNullOrEmpty(wdocRow["WaitPkg"].ToString()) && bool.Parse(wdocRow["WaitPkg"].ToString());
                                        var PkgDOcStatus = "0";
                                        bool IsSentToErp = false;


                                        // For merged documents the parent's status and this row's
                                        // own SENT flag are read. Documents that are not merged
                                        // keep status "0" and IsSentToErp false.
                                        if (MergeWDocs)
                                        {
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = cn;

                                                // The parent status decides below whether the lines
                                                // of all child documents are loaded; only status "2"
                                                // loads them.
                                                cmd.CommandText = "select status from wdoc where id=@PDOCID";
                                                cmd.Parameters.Add(new SqlParameter("@PDOCID", wdocRow["PDOCID"]));
                                                // The connection is opened and closed around each
                                                // scalar query, because the data adapters used
                                                // elsewhere on the same connection expect to find it
                                                // closed.
                                                cn.Open();
                                                wdocstatus = cmd.ExecuteScalar().ToString();
                                                cn.Close();
                                            }

                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = cn;

                                                // The SENT flag is read from WDOC itself rather than
                                                // from the pending row, so a merged sibling already
                                                // sent in this run is seen as sent.
                                                cmd.CommandText = "select sent from wdoc where id=@ID";
                                                cmd.Parameters.Add(new SqlParameter("@ID", wdocRow["ID"]));
                                                cn.Open();
                                                IsSentToErp = bool.Parse(cmd.ExecuteScalar().ToString());
                                                cn.Close();
                                            }

                                        }

                                        // When the document waits for packing, its own document
                                        // type and the parent's type are checked to learn which of
                                        // them goes through packing, and the matching package
                                        // status is then read.
                                        if (WaitPkg)
                                        {
                                            bool ToPkg = false;
                                            bool PToPkg = false;
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = cn;

                                                // ToPkg of this document's type says whether the
                                                // document itself is packed.
                                                cmd.CommandText = "select ToPkg from wdot where id=@WDOTID";
                                                cmd.Parameters.Add(new SqlParameter("@WDOTID", wdocRow["WDOTID"]));
                                                cn.Open();
                                                ToPkg = bool.Parse(cmd.ExecuteScalar().ToString());
                                                cn.Close();
                                            }

                                            // The parent's ToPkg is only read when a PDOCID is
                                            // present; without one PToPkg stays false.
                                            if (!string.IsNullOrEmpty(wdocRow["PDOCID"].ToString()))
                                            {
                                                using (SqlCommand cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = cn;

                                                    // Looks up ToPkg through the parent's WDOTID, so a
                                                    // child can wait on packing done on its parent
                                                    // document.
                                                    cmd.CommandText = "select ToPkg from wdot where id=(select WDOTID FROM WDOC WHERE ID=@PDOCID)";
                                                    cmd.Parameters.Add(new SqlParameter("@PDOCID", wdocRow["PDOCID"]));
                                                    cn.Open();
                                                    PToPkg = bool.Parse(cmd.ExecuteScalar().ToString());
                                                    cn.Close();
                                                }
                                            }


                                            // This document's own package takes priority; the
                                            // parent's package is used only when this document's
                                            // type is not packed.
                                            if (ToPkg)
                                            {
                                                using (SqlCommand cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = cn;

                                                    cmd.CommandText = "select top(1)status from pkgdoc a inner join LinkPkgWDOC b on a.ID=b.PkgDocID where b.WDOCID=@ID";
                                                    cmd.Parameters.Add(new SqlParameter("@ID", wdocRow["ID"]));
                                                    cn.Open();
                                                    var o = cmd.ExecuteScalar();
                                                    // ExecuteScalar gives null when no package is
                                                    // linked, and that is treated as status "0", which
                                                    // keeps the document waiting.
                                                    PkgDOcStatus = o == null ? "0" : o.ToString();
                                                    cn.Close();
                                                }
                                            }
                                            else if (PToPkg)
                                            {
                                                // Same query as above but keyed on the parent
                                                // document, for children whose packing is done at
                                                // parent level.
                                                using (SqlCommand cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = cn;

                                                    cmd.CommandText = "select top(1)status from pkgdoc a inner join LinkPkgWDOC b on a.ID=b.PkgDocID where b.WDOCID=@PDOCID";
                                                    cmd.Parameters.Add(new SqlParameter("@PDOCID", wdocRow["PDOCID"]));
                                                    cn.Open();
                                                    var o = cmd.ExecuteScalar();
                                                    PkgDOcStatus = o == null ? "0" : o.ToString();
                                                    cn.Close();
                                                }
                                            }
                                        }

                                        // A waiting document goes on only when its package status
                                        // is exactly "2". A missing package, or a type that is
                                        // packed by neither this document nor its parent, leaves
                                        // the status at "0" and skips the document.
                                        if (WaitPkg && (PkgDOcStatus != "2"))
                                        {
                                            continue;
                                        }
                                        else if (IsSentToErp)
                                        {
                                            // Reached only by merged documents whose WDOC row is
                                            // already marked sent, since IsSentToErp is only read
                                            // for merged ones.
                                            continue;
                                        }

                                        // A single document loads its own lines. A merged one
                                        // loads the lines of every non-deleted child of the same
                                        // parent, and only once the parent status is "2";
                                        // otherwise no lines are loaded for it.
                                        if (!MergeWDocs)
                                        {
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = cn;

                                                // Rows whose IsSet is null or 0 are kept and ordered
                                                // by line id. STOCODE is also exposed as CODE so set
                                                // rows can overwrite it with the set code.
                                                string sqlSelect = "select *,STOCODE as CODE from SYSTEM_WDOD_TOSEND Where WDOCID=@WDOCID and (IsSet is null or isSet=0) order by SYSTEM_WDOD_TOSEND.id";
                                                cmd.CommandText = sqlSelect;
                                                cmd.Parameters.Add(new SqlParameter("@WDOCID", wdocRow["ID"]));

                                                using (SqlDataAdapter cmdDa = new SqlDataAdapter(cmd))
                                                {
                                                    WDOD.TableName = "WDOD";
                                                    cmdDa.Fill(WDOD);
                                                }
                                            }
                                        }
                                        else if (wdocstatus == "2")
                                        {
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = cn;

                                                // The same line filter as the single-document query,
                                                // widened to every non-deleted WDOC under the
                                                // parent, so one ERP document carries the lines of
                                                // all siblings.
                                                cmd.CommandText = "select *,STOCODE as CODE from SYSTEM_WDOD_TOSEND Where WDOCID in (select id from wdoc where pdocid=@PDOCID and wdoc.deleted=0)  and (IsSet is null or isSet=0) order by SYSTEM_WDOD_TOSEND.id";
                                                cmd.Parameters.Add(new SqlParameter("@PDOCID", wdocRow["PDOCID"]));

                                                using (SqlDataAdapter cmdDa = new SqlDataAdapter(cmd))
                                                {
                                                    WDOD.TableName = "WDOD";
                                                    cmdDa.Fill(WDOD);
                                                }
                                            }
                                        }

                                        // NotSetItems and setPartRows are empty copies of the line
                                        // table's columns, which later hold the plain lines and
                                        // one summary row per set piece.
                                        var NotSetItems = WDOD.Clone();

                                        // Lines with an empty SETID are plain items; any other
                                        // SETID marks a line as a piece of that set.
                                        var rowsnotsetItem = WDOD.AsEnumerable().Where(x => x["SETID"].ToString() == "").ToList();
                                        var SetItems = WDOD.AsEnumerable().Where(x => x["SETID"].ToString() != "").ToList();

                                        string err = "";
                                        // The Count()==0 test below keeps setPartRows to one row
                                        // for each distinct (SETID, STOID) pair, however many
                                        // lines carry that piece.
                                        var setPartRows = WDOD.Clone();
                                        foreach (DataRow setrow in SetItems)
                                        {
                                            // The first line seen for a piece is the only one
                                            // processed; later lines of the same piece only add to
                                            // the sum stored on this first line.
                                            if (setPartRows.AsEnumerable().Where(x => x["SETID"].ToString() == setrow["SETID"].ToString() && x["STOID"].ToString() == setrow["STOID"].ToString()).Count() == 0)
                                            {
                                                double ItemsSyms = 1.0;
                                                string FpaBoId = "";
                                                string SetBOID = "";
                                                string SetCode = "";
                                                // Sums the quantity of every line of the same set
                                                // and piece into this line. The change is made on
                                                // the row inside WDOD itself, before the row is
                                                // copied into setPartRows.
                                                setrow["ITEMS"] = WDOD.AsEnumerable().Where(x => x["SETID"].ToString() == setrow["SETID"].ToString() && x["STOID"].ToString() == setrow["STOID"].ToString()).Sum(x => decimal.Parse(x["ITEMS"].ToString()));

                                                using (SqlConnection cnnn = new Connection().MobileConnection())
                                                {
                                                    var cmd = new SqlCommand();
                                                    cmd.Connection = cnnn;

                                                    // Reads how many of this piece one set contains, and
                                                    // also the set's own item BOID, code and VAT BOID,
                                                    // by joining the set item through sto and FPA.
                                                    cmd.CommandText = "Select quantity, sto.boid as STOBOID,sto.code,fpa.BOID as FPABOID from setsto inner join sto on sto.id = setsto.setid  inner join FPA on FPA.ID=sto.FPAID where setid=@setid and stoid=@stoid";
                                                    cmd.Parameters.Add(new SqlParameter("@setid", setrow["SETID"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@stoid", setrow["STOID"].ToString()));

                                                    DataTable dt = new DataTable();
                                                    using (SqlDataAdapter cmdDa = new SqlDataAdapter(cmd))
                                                    {
                                                        cmdDa.Fill(dt);
                                                    }

                                                    // When the set has no row for this piece, the
                                                    // divisor stays 1.0 and the set BOID, code and VAT
                                                    // fields stay empty.
                                                    if (dt != null && dt.Rows.Count > 0)
                                                    {
                                                        ItemsSyms = double.Parse(dt.Rows[0][0].ToString());
                                                        SetBOID = dt.Rows[0][1].ToString();
                                                        SetCode = dt.Rows[0][2].ToString();
                                                        FpaBoId = dt.Rows[0][3].ToString();
                                                    }
                                                    cnnn.Close();
                                                }

                                                // ITEMSSPECIAL is the number of whole sets this
                                                // piece accounts for. For example, 6 units of a
                                                // piece that appears twice per set give 6 / 2 = 3
                                                // sets.
                                                setrow["ITEMSSPECIAL"] = double.Parse(setrow["ITEMS"].ToString()) / ItemsSyms;
                                                setrow["BOID"] = SetBOID;
                                                setrow["STOBOID"] = SetBOID;
                                                setrow["CODE"] = SetCode;
                                                setrow["FPABOID"] = FpaBoId;

                                                // The summary row now carries the set's BOID and
                                                // code in place of the piece's. Its copy in
                                                // setPartRows is what is checked and later sent.
                                                setPartRows.ImportRow(setrow);
                                            }
                                        }




                                        // Checks each set for completeness and consistency, and
                                        // collects one message line per failure in err. A set with
                                        // several pieces can add the same message once per piece.
                                        foreach (DataRow part in setPartRows.Rows)
                                        {
                                            double itemsconverted = 0.0;

                                            // The first summary row of the same set is the
                                            // reference that every piece must match. For example,
                                            // pieces giving 3, 3 and 2 sets fail on the third
                                            // piece.
                                            itemsconverted = double.Parse(setPartRows.AsEnumerable().Where(x => x["SETID"].ToString() == part["SETID"].ToString()).First()["ITEMSSPECIAL"].ToString());

                                            using (SqlConnection cnnn = new Connection().MobileConnection())
                                            {

                                                var cmd = new SqlCommand();
                                                cmd.Connection = cnnn;

                                                // Counts only the active pieces defined for the set,
                                                // so inactive pieces are not required to be present.
                                                cmd.CommandText = "Select count(*) from setsto where setid=@setid and active=1";
                                                cmd.Parameters.Add(new SqlParameter("@setid", part["SETID"].ToString()));
                                                cnnn.Open();
                                                int AllItemsInSetCount = int.Parse(cmd.ExecuteScalar().ToString());
                                                cnnn.Close();

                                                // Each summary row stands for one distinct piece, so
                                                // this counts how many different pieces of the set
                                                // were actually picked.
                                                var WDODItemsCount = setPartRows.AsEnumerable().Where(x => x["SETID"].ToString() == part["SETID"].ToString()).Count();

                                                //ΕΛΕΓΧΟΣ ΑΝ ΚΟΜΜΑΤΙΑΣΟΥΝ ΟΛΑ ΤΑ ΚΟΜΜΑΤΙΑ ΤΟΥ ΣΕΤ
                                                if (AllItemsInSetCount != WDODItemsCount)
                                                {
                                                    // Reuses the command with its @setid parameter to
                                                    // read "code - notes" of the set item, for use in
                                                    // the message; the piece count itself stays in the
                                                    // message text.
                                                    cmd.CommandText = "Select code + ' - ' + notes as DESCR from sto where id=@setid";
                                                    cnnn.Open();
                                                    string setcode = cmd.ExecuteScalar().ToString();
                                                    cnnn.Close();

                                                    err += "Λείπουν κομμάτια από το σετ-είδος " + setcode + System.Environment.NewLine;
                                                }


                                                // ITEMSSPECIAL is compared as a double, so a piece
                                                // whose sum does not divide evenly, such as 5 / 2 =
                                                // 2.5 against 3, fails here.
                                                if (itemsconverted != double.Parse(part["ITEMSSPECIAL"].ToString()))
                                                {
                                                    cmd.CommandText = "Select code + ' - ' + notes as DESCR from sto where id=@setid";

                                                    cnnn.Open();
                                                    string setcode = cmd.ExecuteScalar().ToString();
                                                    cnnn.Close();

                                                    err += "Δεν είναι σωστές οι ποσότητες στα κομμάτια του είδους-σετ " + setcode + System.Environment.NewLine;
                                                }
                                            }

                                        }


                                        // The document is only sent when every set passed both
                                        // checks; a single failing set keeps the whole document
                                        // back.
                                        if (string.IsNullOrEmpty(err))
                                        {
                                            // Plain lines are copied first, so they keep their
                                            // order in front of the set lines.
                                            foreach (var nonsetitem in rowsnotsetItem)
                                            {
                                                NotSetItems.ImportRow(nonsetitem);
                                            }

                                            // Turns each set into a single line: the first piece
                                            // summary of a set is added, and any later piece of
                                            // the same set is skipped because its SETID is already
                                            // present.
                                            foreach (DataRow part in setPartRows.Rows)
                                            {
                                                if (NotSetItems.AsEnumerable().Where(x => x["SETID"].ToString() == part["SETID"].ToString()).Count() == 0)
                                                {
                                                    // The line quantity becomes the number of whole
                                                    // sets, and STOID becomes the set item's id. STOBOID
                                                    // and CODE were already switched to the set's values
                                                    // above.
                                                    part["ITEMS"] = part["ITEMSSPECIAL"];
                                                    part["ITEMSSPECIAL"] = 0;
                                                    part["STOID"] = part["SETID"];
                                                    part["FPABOID"] = part["FPABOID"];
                                                    NotSetItems.ImportRow(part);
                                                }

                                            }
                                        }
                                        else
                                        {
                                            // The collected messages are logged together with the
                                            // WDOC id. SENT is left unchanged and the loop moves
                                            // to the next document.
                                            SetError.NewError("SyncWMSComInvoice", err + "\nWDOCID: " + wdocRow["ID"], err);
                                            continue;
                                        }


                                        WDOD.PrimaryKey = new DataColumn[] { WDOD.Columns["ID"] };
                                        DataTable WDOD2 = new DataTable();
                                        var wdd = dSet.Tables["WDOC"];
                                        WDOD2 = NotSetItems;
                                        List<SoftOneInvoice.ITELINE> iTELINEs = new List<SoftOneInvoice.ITELINE>();
                                        // Line numbers start above 9,000,000 because the counter
                                        // is raised before each use, so the first line gets
                                        // 9000001, the next 9000002, and so on.
                                        int iteline = 9000000;

                                        // A document left with no lines is skipped without sending
                                        // and without logging.
                                        if (WDOD2.Rows.Count == 0)
                                            continue;


                                        DataTable mtrlines = new DataTable();
                                        // For a converted document, the source document's material
                                        // lines are read from the back office so each new line can
                                        // be tied to a source line that is not yet fully covered.
                                        if (!string.IsNullOrEmpty(wdocRow["FirstBOID"].ToString()))
                                        {
                                            using (SqlConnection cnnn = new Connection().BackOfficeConnection())
                                            {

                                                var cmd = new SqlCommand();
                                                cmd.Connection = cnnn;

                                                cmd.CommandText = "select * from MTRLINES WHERE FINDOC=@FINDOC";
                                                cmd.Parameters.Add(new SqlParameter("@FINDOC", wdocRow["FirstBOID"]));

                                                using (SqlDataAdapter cmdDa = new SqlDataAdapter(cmd))
                                                {
                                                    cmdDa.Fill(mtrlines);
                                                }
                                            }
                                        }

                                        foreach (DataRow item in WDOD2.Rows)
                                        {
                                            // The VAT code starts as the line's FPABOID, which for
                                            // set lines is the set's VAT BOID filled in above.
                                            string vatCode = item["FPABOID"].ToString();

                                            using (SqlConnection cnnn = new Connection().MobileConnection())
                                            {

                                                var cmd = new SqlCommand();
                                                cmd.Connection = cnnn;

                                                // A VAT rate on the line that matches a basic, low
                                                // or free rate in FPA replaces the default with that
                                                // FPA row's BOID; when nothing matches, the default
                                                // stays.
                                                cmd.CommandText = "select top(1)BOID from FPA where BASIC=@FPA or LOW=@FPA or FREE=@FPA ";
                                                cmd.Parameters.Add(new SqlParameter("@FPA", item["FPA"]));
                                                cnnn.Open();
                                                var vatcodeobj = cmd.ExecuteScalar();
                                                if (vatcodeobj != null)
                                                {
                                                    vatCode = vatcodeobj.ToString();
                                                }
                                                cnnn.Close();
                                            }
                                            // The counter rises for every line, so LINENUM values
                                            // are unique within this request and follow the order
                                            // of NotSetItems.
                                            iteline++;

                                            var itelineexist = data.ITELINES.Where(x => x.CRLOTCODE == item["LOTCODE"].ToString() && x.MTRL == int.Parse(item["STOBOID"].ToString())).Count();
                                            // Picks the first source line of the same material
                                            // whose covered quantity QTY1COV is still below its
                                            // quantity QTY1.
                                            var modifieditelineexist = mtrlines.AsEnumerable().Where(x => x["MTRL"].ToString() == item["STOBOID"].ToString() && decimal.Parse(x["QTY1COV"].ToString()) < decimal.Parse(x["QTY1"].ToString())).FirstOrDefault();
                                            // A matching open source line gets FINDOCS and
                                            // MTRLINESS on the new line, which ties it to that
                                            // source line. Without a match the line is sent
                                            // untied.
                                            if (modifieditelineexist != null)
                                            {
                                                data.ITELINES.Add(new SoftOneInvoice.ITELINE
                                                {
                                                    LINENUM = iteline,
                                                    MTRL = int.Parse(item["STOBOID"].ToString()),
                                                    DISC1PRC = decimal.Parse(item["DISCOUNT"].ToString()),
                                                    PRICE = decimal.Parse(item["Price"].ToString()),
                                                    QTY1 = decimal.Parse(item["ITEMS"].ToString()),
                                                    VAT = vatCode,
                                                    CRLOTCODE = item["LOTCODE"].ToString(),
                                                    CRLOTCODE1 = item["LOTCODE"].ToString(),
                                                    WHOUSE = wdocRow["WARBOID"].ToString(),
                                                    FINDOCS = wdocRow["FirstBOID"].ToString(),
                                                    MTRLINESS = int.Parse(modifieditelineexist["MTRLINES"].ToString())
                                                });

                                                // Adds this line's quantity to QTY1COV in the local
                                                // copy only. For example, with QTY1=10 and
                                                // QTY1COV=8, a line of 5 raises QTY1COV to 13, so
                                                // the next line of the same material looks for
                                                // another open source line. The linked quantity is
                                                // not limited to what is left.
                                                modifieditelineexist["QTY1COV"] = decimal.Parse(modifieditelineexist["QTY1COV"].ToString()) + decimal.Parse(item["ITEMS"].ToString());

                                            }
                                            else
                                            {
                                                // Lines with no open source line, including every
                                                // line of a document without FirstBOID, carry no
                                                // link fields.
                                                data.ITELINES.Add(new SoftOneInvoice.ITELINE
                                                {
                                                    LINENUM = iteline,
                                                    MTRL = int.Parse(item["STOBOID"].ToString()),
                                                    DISC1PRC = decimal.Parse(item["DISCOUNT"].ToString()),
                                                    PRICE = decimal.Parse(item["Price"].ToString()),
                                                    QTY1 = decimal.Parse(item["ITEMS"].ToString()),
                                                    VAT = vatCode,
                                                    CRLOTCODE = item["LOTCODE"].ToString(),
                                                    CRLOTCODE1 = item["LOTCODE"].ToString(),
                                                    WHOUSE = wdocRow["WARBOID"].ToString()
                                                });
                                            }
                                        }

                                        softOne.DATA = data;

                                        // The body is an anonymous object so only the listed
                                        // envelope fields and the four data lists are serialized.
                                        // The request goes to clientLogin's own base address with
                                        // an empty resource.
                                        var otherrequest = new RestRequest("", Method.POST);
                                        otherrequest.AddJsonBody(
                                 new
                                     {
                                         softOne.CLIENTID,
                                         APPID = softOne.APPID,
                                         SERVICE = softOne.SERVICE,
                                         OBJECT = softOne.OBJECT,
                                         FORM = softOne.FORM,
                                         DATA = new
                                         {
                                             softOne.DATA.PURDOC,
                                             softOne.DATA.SALDOC,
                                             softOne.DATA.MTRDOC,
                                             softOne.DATA.ITELINES
                                         }
                                     });

                                        // The call is synchronous on the worker thread; a
                                        // transport failure gives a response whose body does not
                                        // deserialize into an id, so nothing is marked sent.
                                        IRestResponse response = clientLogin.Execute(otherrequest);

                                        var content = response.Content;
                                        // The raw bytes are decoded as windows-1253, the Greek
                                        // code page, before JSON parsing, so Greek text in error
                                        // messages is read correctly.
                                        var validate = JsonConvert.DeserializeObject<Response>(System.Text.Encoding.GetEncoding("windows-1253").GetString(response.RawBytes));
                                        if (validate != null)
                                        {
                                            // A non-empty id is the key of the new ERP document;
                                            // it is stored as BOID on WDOC and used to read the
                                            // document code.
                                            if (!string.IsNullOrEmpty(validate.id))
                                            {
                                                string findoccode = "";
                                                using (SqlConnection cnnn = new Connection().BackOfficeConnection())
                                                {

                                                    var cmd = new SqlCommand();
                                                    cmd.Connection = cnnn;

                                                    // FINCODE is the document code of the created ERP
                                                    // document; a missing row makes ExecuteScalar return
                                                    // null and ToString throw, so the row catch logs it.
                                                    string sqlSelect = "Select FINCODE from findoc where findoc=@ID";
                                                    cmd.CommandText = sqlSelect;
                                                    cmd.Parameters.Add(new SqlParameter("@ID", validate.id));
                                                    cnnn.Open();
                                                    findoccode = cmd.ExecuteScalar().ToString();
                                                    cnnn.Close();
                                                }

                                                string WDOCCODE = string.Empty;

                                                using (SqlConnection cnnn = new Connection().MobileConnection())
                                                {

                                                    // A single document marks only its own row as sent.
                                                    // A merged document marks every WDOC that shares its
                                                    // PDOCID, so all siblings get the same BOID and
                                                    // BOCODE and are skipped later through their SENT
                                                    // flag.
                                                    if (!MergeWDocs)
                                                    {

                                                        using (SqlCommand cmd = new SqlCommand())
                                                        {
                                                            cmd.Connection = cnnn;

                                                            cmd.CommandText = "Update WDOC set SENT=1,BOID=@BOID,BOCODE=@BOCODE where ID=@ID;";
                                                            cmd.Parameters.Add(new SqlParameter("@ID", wdocRow["ID"]));
                                                            cmd.Parameters.Add(new SqlParameter("@BOID", validate.id));
                                                            cmd.Parameters.Add(new SqlParameter("@BOCODE", findoccode));
                                                            // Fill opens the connection itself and runs the
                                                            // UPDATE; the DataTable stays empty.
                                                            using (SqlDataAdapter cmdDa = new SqlDataAdapter(cmd))
                                                            {
                                                                DataTable d = new DataTable();
                                                                cmdDa.Fill(d);
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        using (SqlCommand cmd = new SqlCommand())
                                                        {
                                                            cmd.Connection = cnnn;

                                                            // Marks every sibling under the same parent, which
                                                            // includes rows whose lines were left out as
                                                            // deleted.
                                                            cmd.CommandText = "Update WDOC set SENT=1,BOID=@BOID,BOCODE=@BOCODE where PDOCID=@PDOCID;";
                                                            cmd.Parameters.Add(new SqlParameter("@PDOCID", wdocRow["PDOCID"]));
                                                            cmd.Parameters.Add(new SqlParameter("@BOID", validate.id));
                                                            cmd.Parameters.Add(new SqlParameter("@BOCODE", findoccode));
                                                            using (SqlDataAdapter cmdDa = new SqlDataAdapter(cmd))
                                                            {
                                                                DataTable d = new DataTable();
                                                                cmdDa.Fill(d);
                                                            }
                                                        }
                                                    }

                                                    using (SqlCommand cmd = new SqlCommand())
                                                    {
                                                        cmd.Connection = cnnn;

                                                        // Reads back the BOID stored on the parent WDOC; the
                                                        // value is only held in a local variable.
                                                        cmd.CommandText = "select boid from wdoc where id=@FirstID;";
                                                        cmd.Parameters.Add(new SqlParameter("@FirstID", wdocRow["PDOCID"]));
                                                        cnnn.Open();
                                                        object fWdocBOID = null;
                                                        fWdocBOID = cmd.ExecuteScalar();
                                                        var err4 = fWdocBOID == null ? null : fWdocBOID.ToString();
                                                        cnnn.Close();
                                                    }
                                                }

                                                // Printing only happens after a successful send and
                                                // only when a printer is set. A print failure does
                                                // not undo the sent flag.
                                                if (!string.IsNullOrEmpty(wdocRow["Printer"].ToString()))
                                                {

                                                    // A form ending in ".rpt" is printed with Crystal
                                                    // Reports; any other form name goes to
                                                    // PrintDevexpress. Both are looked up in the
                                                    // CrystalReports folder under the application
                                                    // directory.
                                                    if (wdocRow["PrintForm"].ToString().EndsWith(".rpt"))
                                                    {
                                                        try
                                                        {
                                                            CrystalDecisions.Shared.HTMLFormatOptions htmlFormatOpts = new CrystalDecisions.Shared.HTMLFormatOptions();
                                                            CrystalDecisions.CrystalReports.Engine.ReportDocument myReportDocument = new CrystalDecisions.CrystalReports.Engine.ReportDocument();

                                                            // The report path is the application base directory
                                                            // plus the CrystalReports folder and the PrintForm
                                                            // value as it stands.
                                                            myReportDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\" + wdocRow["PrintForm"].ToString());

                                                            DataTable dtParams = new DataTable();

                                                            // Database logon for the report uses the user and
                                                            // password from the first row of the
                                                            // GalaxyConnection table in the settings read by
                                                            // ReadXml.
                                                            var creds = ReadXml.Connection.Tables["GalaxyConnection"].Rows[0];

                                                            myReportDocument.SetDatabaseLogon(creds["UserID"].ToString().Trim(), creds["Password"].ToString().Trim());

                                                            // The report's first parameter is the ERP entity id
                                                            // from the response, so the report prints the
                                                            // document just created.
                                                            myReportDocument.SetParameterValue(0, validate.Result.EntityId.ToString());
                                                            ExportOptions exportOption = myReportDocument.ExportOptions;
                                                            exportOption.ExportDestinationType = ExportDestinationType.DiskFile;
                                                            exportOption.ExportFormatType = ExportFormatType.PortableDocFormat;
                                                            exportOption.FormatOptions = htmlFormatOpts;
                                                            myReportDocument.PrintOptions.PrinterName = wdocRow["Printer"].ToString();
                                                            // PrintCopies must parse as an integer. The call
                                                            // prints every page, collated, on the printer named
                                                            // on the header row.
                                                            myReportDocument.PrintToPrinter(int.Parse(wdocRow["PrintCopies"].ToString()), true, 0, 0);
                                                            myReportDocument.Close();
                                                        }
                                                        catch (Exception exc)
                                                        {
                                                            // Print errors are logged under their own tag and do
                                                            // not reach the row catch, because the document is
                                                            // already marked sent.
                                                            SetError.NewError("PrintWMSComInvoice", exc.ToString() + "\nWDOCID: " + wdocRow["ID"], exc.Message);
                                                        }


                                                    }
                                                    else
                                                    {
                                                        // Passes the same folder path, printer, entity id
                                                        // and copy count to PrintDevexpress for forms that
                                                        // are not Crystal reports.
                                                        PrintDevexpress(AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\" + wdocRow["PrintForm"].ToString(), wdocRow["Printer"].ToString(), validate.Result.EntityId.ToString(), int.Parse(wdocRow["PrintCopies"].ToString()));
                                                    }

                                                }
                                            }
                                            else if (validate.Status == "ERROR" && !validate.Error.Contains("No cookie provided"))
                                            {
                                                // An error response is logged unless its message
                                                // contains "No cookie provided"; such a document
                                                // stays unsent and is not logged.
                                                SetError.NewError("SyncWMSComInvoice1", validate.Error + "\nWDOCID: " + wdocRow["ID"], validate.Error + "\nWDOCID: " + wdocRow["ID"]);
                                            }
                                            else if (validate.Status == null && !string.IsNullOrEmpty(validate.Error))
                                            {
                                                // A response with no status but an error text is
                                                // logged the same way. Any other response without an
                                                // id is dropped without a log entry.
                                                SetError.NewError("SyncWMSComInvoice1", validate.Error + "\nWDOCID: " + wdocRow["ID"], validate.Error + "\nWDOCID: " + wdocRow["ID"]);
                                            }
                                        }
                                    }
                                    catch (Exception exc)
                                    {
                                        // Logs the failure with the WDOC id and closes the shared
                                        // mobile connection, so the next document starts with it
                                        // closed as its queries expect.
                                        SetError.NewError("SyncWMSComInvoice1", exc.ToString() + "\nWDOCID: " + wdocRow["ID"], exc.Message + "\nWDOCID: " + wdocRow["ID"]);
                                        cn.Close();
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Failures while loading or reading the header list end the whole pass
                            // and are written to the console and to the error log.
                            Console.WriteLine(ex?.ToString() ?? "");
                            SetError.NewError("SyncWMSComInvoice3", ex, ex.Message);
                        }
                    });
                    // Clears the flag once the background pass has completed, so the next call can
                    // start a new run.
                    isWMSComInvoiceBusy = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex?.ToString() ?? "");
                SetError.NewError("SyncWMSComInvoice4", ex, ex.Message);
                // Also clears the flag when the outer code throws, so one failure does not block
                // every later run.
                isWMSComInvoiceBusy = false;
            }
        }
    }
}
