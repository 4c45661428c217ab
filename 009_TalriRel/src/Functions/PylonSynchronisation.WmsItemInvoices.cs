/*
 * Sends queued warehouse invoice documents to an external REST service and writes the resulting
 * back-office ids back to the warehouse database. SyncWMSItemInvoice uses the shared
 * isWMSItemInvoiceBusy flag so that only one pass runs at a time, and it does all its blocking
 * database and HTTP work on a pool thread. For each queued header it reads a series code from the
 * back-office database and applies merge and packing status gates. It then loads the pending
 * detail lines, folds set components into single set lines after checking part counts and
 * quantities, and posts the invoice with a cookie from Login. On success it marks the documents
 * sent, may call PylonMetasximatismos for a parent document, and may print the new document.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json.Linq;
using MoreLinq;
using TalriRel.Connections;
using TalriRel.Entities;
using TalriRel.Settings;
using Newtonsoft.Json;
using System.Data.Odbc;
using Oracle.ManagedDataAccess.Client;
using QuariVik;

namespace TalriRel.Functions
{
    partial class PylonSynchronisation
    {

        /// <summary>
        /// Being async void, the caller gets control back at the first await and cannot observe
        /// completion or failure. Every exception is logged inside through SetError.NewError
        /// instead. A call made while a pass is still running sees the busy flag set and returns
        /// without doing anything.
        /// </summary>
        public static async void SyncWMSItemInvoice()
        {
            try
            {
                // The flag is cleared at the end of the awaited task, or in the outer catch, so a
                // failed pass does not block later calls.
                if (!isWMSItemInvoiceBusy)
                {
                    isWMSItemInvoiceBusy = true;
                    // The whole pass, including ADO.NET fills, scalar queries, REST calls and
                    // printing, runs on a pool thread. Its own catch handles failures, so the
                    // await normally completes and the flag reset below is reached.
                    await Task.Run(() =>
                    {
                        try
                        {
                            DataSet wmsDataSet = new DataSet();
                            var connSettings = ReadXml.Galaxy;
                            // This connection stays closed while the queue is filled, because
                            // SqlDataAdapter.Fill opens and closes a closed connection on its own.
                            // The scalar queries further down share it and must Open and Close it
                            // explicitly around each ExecuteScalar.
                            using (SqlConnection wmsConnection = new Connection().MobileConnection())
                            {
                                using (SqlCommand wmsItemInvoiceCommand = new SqlCommand())
                                {
                                    wmsItemInvoiceCommand.Connection = wmsConnection;
                                    // The queue is every Type=2 row of SYSTEM_WDOC_TOSEND. Each
                                    // row carries the header columns read below, such as DotBOID,
                                    // the warehouse and branch ids, MergeWDocs, WaitPkg, PDOCID,
                                    // WDOTID, Printer, PrintForm and PrintCopies.
                                    wmsItemInvoiceCommand.CommandText = "Select * from SYSTEM_WDOC_TOSEND where Type=2";
                                    using (SqlDataAdapter wmInvoiceAdapter = new SqlDataAdapter(wmsItemInvoiceCommand))
                                    {
                                        DataTable wmsItemInvoiceTable = new DataTable();
                                        wmsItemInvoiceTable.TableName = "WDOC";
                                        wmInvoiceAdapter.Fill(wmsItemInvoiceTable);
                                        // Keying the snapshot on ID makes a duplicate ID in the
                                        // queue throw here, which the outer catch logs before any
                                        // row is processed.
                                        wmsItemInvoiceTable.PrimaryKey = new DataColumn[] { wmsItemInvoiceTable.Columns["ID"] };
                                        wmsDataSet.Tables.Add(wmsItemInvoiceTable);
                                    }
                                }

                                // The base URL and api code come from the first row of the
                                // PylonExtConnection configuration table. A missing table or row
                                // throws before the loop starts and is caught by the outer catch.
                                DataTable pylonInvoiceTable = ReadXml.Connection.Tables["PylonExtConnection"];
                                string baseurl = pylonInvoiceTable.Rows[0]["baseurl"].ToString();
                                string apicode = pylonInvoiceTable.Rows[0]["apicode"].ToString();
                                // The queue is a snapshot taken once per pass. A merged sibling
                                // that another row marks as sent during the same pass is still
                                // visited, and the sent check further down skips it.
                                foreach (DataRow wmsItemInvoice in wmsDataSet.Tables["WDOC"].Rows)
                                {
                                    // Each document has its own try, so a failure in parsing, a
                                    // query, the post or printing is logged with its WDOCID and
                                    // the loop continues with the next document.
                                    try
                                    {
                                        #region DotBO
                                        string appName = "TallenoItemInv";
                                        RestClient wmsItemClient = new RestClient(baseurl);
                                        // The request posts to the postdata resource under the
                                        // configured base URL. A fresh client and request are
                                        // built for every document.
                                        var requestWmsItem = new RestRequest("postdata", Method.POST);
                                        string integrationCode = "";
                                        using (SqlConnection connection = new Connection().BackOfficeConnection())
                                        {
                                            using (SqlCommand command = new SqlCommand())
                                            {
                                                command.Connection = connection;
                                                // The series code is looked up by the row's DotBOID.
                                                // If there is no matching series, ExecuteScalar
                                                // returns null and ToString throws, so the document
                                                // is logged and skipped by the per-row catch.
                                                command.CommandText = "select HECODE from HEDOCSERIES where heid=@ID";
                                                command.Parameters.Add(new SqlParameter("@ID", wmsItemInvoice["DotBOID"].ToString()));
                                                connection.Open();
                                                integrationCode = command.ExecuteScalar().ToString();
                                                connection.Close();
                                            }
                                        }
                                        // The header is built before any status gate runs. The two
                                        // warehouse ids are lower-cased, every other field is
                                        // copied as text, and the lines are attached later as
                                        // pylonLines.
                                        var pylonPurchase = new PylonInvoice
                                        {
                                            SeriesCode = integrationCode,
                                            WarID = wmsItemInvoice["WARBOID"].ToString().ToLower(),
                                            WarID2 = wmsItemInvoice["WARBOID2"].ToString().ToLower(),
                                            BraID = wmsItemInvoice["BRABOID"].ToString(),
                                            BraID2 = wmsItemInvoice["BRABOID2"].ToString(),
                                            Notes = wmsItemInvoice["Notes"].ToString(),
                                            agent = wmsItemInvoice["SlmBOID"].ToString(),
                                            FirstBOID = wmsItemInvoice["FirstBOID"].ToString(),
                                            CreatedUsername = wmsItemInvoice["CreatedUsername"].ToString()
                                        };
                                        #endregion DotBO

                                        #region Wdoc

                                        DataTable wmsItemInvoiceDetailTable = new DataTable();


                                        // MergeWDocs must hold a parseable boolean. An empty value
                                        // makes bool.Parse throw, so the row goes to the per-row
                                        // catch, unlike WaitPkg just below, which treats empty as
                                        // false.
                                        bool mergeWDocs = bool.Parse(wmsItemInvoice["MergeWDocs"].ToString());
                                        // The starting value "0" only takes part in the gate for
                                        // merged documents, so for an unmerged document the master
                                        // status never holds it back.
                                        string masterWMSDocStatus = "0";

                                        bool hasPkgDoc = !string.IsNullOrEmpty(wmsItemInvoice["WaitPkg"].ToString()) && bool.Parse(wmsItemInvoice["WaitPkg"].ToString());
                                        string wmsPkgStatus = "0";
                                        // This is read from the document's own ID, not from its
                                        // parent. When one merged sibling is posted, every sibling
                                        // under the same PDOCID is set to SENT=1, so later
                                        // siblings see true here and are skipped.
                                        bool wMasterDocSent = false;

                                        // A merged document needs the status of its parent,
                                        // PDOCID, and its own sent flag. Both are read as scalars
                                        // over the shared connection.
                                        if (mergeWDocs)
                                        {
                                            using (SqlCommand wmsDocStatusCommand = new SqlCommand())
                                            {
                                                wmsDocStatusCommand.Connection = wmsConnection;
                                                wmsDocStatusCommand.CommandText = "select status from wdoc where id=@PDOCID";
                                                wmsDocStatusCommand.Parameters.Add(new SqlParameter("@PDOCID", wmsItemInvoice["PDOCID"]));
                                                // The connection is opened just for this scalar and
                                                // closed right after, because Open on an already
                                                // open SqlConnection throws and the next query opens
                                                // it again.
                                                wmsConnection.Open();
                                                masterWMSDocStatus = wmsDocStatusCommand.ExecuteScalar().ToString();
                                                wmsConnection.Close();
                                            }
                                            using (SqlCommand wmsDocSentCommand = new SqlCommand())
                                            {
                                                wmsDocSentCommand.Connection = wmsConnection;
                                                wmsDocSentCommand.CommandText = "select sent from wdoc where id=@ID";
                                                wmsDocSentCommand.Parameters.Add(new SqlParameter("@ID", wmsItemInvoice["ID"]));
                                                wmsConnection.Open();
                                                // The sent column must come back as a parseable
                                                // boolean. A NULL value gives an empty string,
                                                // bool.Parse throws, and the per-row catch logs the
                                                // document.
                                                wMasterDocSent = bool.Parse(wmsDocSentCommand.ExecuteScalar().ToString());
                                                wmsConnection.Close();
                                            }

                                        }

                                        // Packing gating: the ToPkg flag of the document's own
                                        // type (WDOTID) is read first, and the parent's type is
                                        // read only when a PDOCID exists. The package status comes
                                        // from this document's links when its own type packs,
                                        // otherwise from the parent's links. When neither type
                                        // packs, the status stays "0", so a document with WaitPkg
                                        // set stays held back.
                                        if (hasPkgDoc)
                                        {
                                            bool wmsPkgToPkg = false,
                                                wmsMasterPkgToPkg = false;
                                            using (SqlCommand wmsDocStatusCommand = new SqlCommand())
                                            {
                                                wmsDocStatusCommand.Connection = wmsConnection;
                                                wmsDocStatusCommand.CommandText = "select ToPkg from wdot where id=@WDOTID";
                                                wmsDocStatusCommand.Parameters.Add(new SqlParameter("@WDOTID", wmsItemInvoice["WDOTID"]));
                                                wmsConnection.Open();
                                                wmsPkgToPkg = bool.Parse(wmsDocStatusCommand.ExecuteScalar().ToString());
                                                wmsConnection.Close();
                                            }
                                            if (!string.IsNullOrEmpty(wmsItemInvoice["PDOCID"].ToString()))
                                            {
                                                using (SqlCommand wmsDocStatusCommand = new SqlCommand())
                                                {
                                                    wmsDocStatusCommand.Connection = wmsConnection;
                                                    // The subquery resolves the parent document's type,
                                                    // so a child can wait on packing that is configured
                                                    // only on its parent's type.
                                                    wmsDocStatusCommand.CommandText = "select ToPkg from wdot where id=(select WDOTID FROM WDOC WHERE ID=@PDOCID)";
                                                    wmsDocStatusCommand.Parameters.Add(new SqlParameter("@PDOCID", wmsItemInvoice["PDOCID"]));
                                                    wmsConnection.Open();
                                                    wmsMasterPkgToPkg = bool.Parse(wmsDocStatusCommand.ExecuteScalar().ToString());
                                                    wmsConnection.Close();
                                                }
                                            }
                                            if (wmsPkgToPkg)
                                            {
                                                using (SqlCommand wmsPkgStatusCommand = new SqlCommand())
                                                {
                                                    wmsPkgStatusCommand.Connection = wmsConnection;
                                                    // This takes the status of one package linked to the
                                                    // document through LinkPkgWDOC.
                                                    wmsPkgStatusCommand.CommandText = "select top(1)status from pkgdoc a inner join LinkPkgWDOC b on a.ID=b.PkgDocID where b.WDOCID=@ID";
                                                    wmsPkgStatusCommand.Parameters.Add(new SqlParameter("@ID", wmsItemInvoice["ID"]));
                                                    wmsConnection.Open();
                                                    // When no package is linked, ExecuteScalar returns
                                                    // null and the fallback 0 gives "0". For example, an
                                                    // unlinked document with WaitPkg true fails the
                                                    // status "2" test and is skipped for this pass.
                                                    wmsPkgStatus = (wmsPkgStatusCommand.ExecuteScalar() ?? 0).ToString();
                                                    wmsConnection.Close();
                                                }
                                            }
                                            else if (wmsMasterPkgToPkg)
                                            {
                                                using (SqlCommand wmsPkgStatusCommand = new SqlCommand())
                                                {
                                                    wmsPkgStatusCommand.Connection = wmsConnection;
                                                    // This uses the same query as above, but keyed on
                                                    // the parent document, because here only the
                                                    // parent's type sends documents to packing.
                                                    wmsPkgStatusCommand.CommandText = "select top(1)status from pkgdoc a inner join LinkPkgWDOC b on a.ID=b.PkgDocID where b.WDOCID=@PDOCID";
                                                    wmsPkgStatusCommand.Parameters.Add(new SqlParameter("@PDOCID", wmsItemInvoice["PDOCID"]));
                                                    wmsConnection.Open();
                                                    wmsPkgStatus = (wmsPkgStatusCommand.ExecuteScalar() ?? 0).ToString();
                                                    wmsConnection.Close();
                                                }
                                            }
                                        }
                                        // Only status "2" releases a document that waits for
                                        // packing, or a merged one whose master is not yet at
                                        // status "2". Anything else leaves it in the queue for a
                                        // later pass.
                                        if ((hasPkgDoc && wmsPkgStatus != "2") || (mergeWDocs && masterWMSDocStatus != "2"))
                                        {
                                            continue;
                                        }

                                        // Once a merged sibling has been posted, the whole group
                                        // is already marked sent, so posting again would create a
                                        // duplicate invoice.
                                        if (wMasterDocSent)
                                        {
                                            continue;
                                        }

                                        if (!mergeWDocs)
                                        {
                                            using (SqlCommand wmslineItemOfInvoicesCommand = new SqlCommand())
                                            {
                                                wmslineItemOfInvoicesCommand.Connection = wmsConnection;
                                                // An unmerged document sends only its own pending
                                                // lines. The rows come from SYSTEM_WDOD_TOSEND with
                                                // IsSet null or 0, in id order. STOBOID and STOCODE
                                                // are aliased to BOID and CODE so that set rows can
                                                // overwrite those two fields later.
                                                wmslineItemOfInvoicesCommand.CommandText = "select *,STOBOID as BOID,STOCODE as CODE from SYSTEM_WDOD_TOSEND Where WDOCID=@WDOCID and (IsSet is null or isSet=0) order by id";
                                                wmslineItemOfInvoicesCommand.Parameters.Add(new SqlParameter("@WDOCID", wmsItemInvoice["ID"]));
                                                using (SqlDataAdapter wmsItemInvoiceDetailAdapter = new SqlDataAdapter(wmslineItemOfInvoicesCommand))
                                                {
                                                    wmsItemInvoiceDetailTable.TableName = "WDOD";
                                                    wmsItemInvoiceDetailAdapter.Fill(wmsItemInvoiceDetailTable);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The gate above has already skipped merged documents
                                            // whose parent status is not "2", so this branch
                                            // always loads lines for a merged document that
                                            // reaches it.
                                            if (masterWMSDocStatus == "2")
                                            {
                                                using (SqlCommand wmslineItemOfInvoicesCommand = new SqlCommand())
                                                {
                                                    wmslineItemOfInvoicesCommand.Connection = wmsConnection;
                                                    // A merged document collects the pending lines of
                                                    // every non-deleted child of the same parent. One
                                                    // invoice therefore carries the whole group.
                                                    wmslineItemOfInvoicesCommand.CommandText = "select *,STOBOID as BOID,STOCODE as CODE from SYSTEM_WDOD_TOSEND Where WDOCID in (select id from wdoc where pdocid=@PDOCID and wdoc.deleted=0)  and (IsSet is null or isSet=0) order by id";
                                                    wmslineItemOfInvoicesCommand.Parameters.Add(new SqlParameter("@PDOCID", wmsItemInvoice["PDOCID"]));
                                                    using (SqlDataAdapter wmsItemInvoiceDetailAdapter = new SqlDataAdapter(wmslineItemOfInvoicesCommand))
                                                    {
                                                        wmsItemInvoiceDetailTable.TableName = "WDOD";
                                                        wmsItemInvoiceDetailAdapter.Fill(wmsItemInvoiceDetailTable);
                                                    }
                                                }
                                            }
                                        }



                                        // This schema-only copy collects one row per distinct set
                                        // and component pair (SETID, STOID). Each of those rows
                                        // carries the summed items and the number of sets they
                                        // make up.
                                        var wmsTAItemInvoiceDetailTable = wmsItemInvoiceDetailTable.Clone();

                                        // Lines whose SETID is empty or NULL (DBNull prints as an
                                        // empty string) are ordinary products that are sent as
                                        // they are. Lines with a SETID are components of a set and
                                        // are folded below.
                                        var regularProducts = wmsItemInvoiceDetailTable.AsEnumerable()
                                            .Where(x => x["SETID"].ToString() == "")
                                            .ToList();
                                        var unparsedParts = wmsItemInvoiceDetailTable.AsEnumerable()
                                            .Where(x => x["SETID"].ToString() != "")
                                            .ToList();

                                        string errorString = "";

                                        var setsToSum = wmsItemInvoiceDetailTable.Clone();
                                        // Only the first row of each set and component pair is
                                        // processed, and any later rows for the same pair are
                                        // skipped by the Count check.
                                        foreach (var setrow in unparsedParts)
                                        {
                                            if (wmsTAItemInvoiceDetailTable.AsEnumerable()
                                                .Where(x => x["SETID"].ToString() == setrow["SETID"].ToString() && x["STOID"].ToString() == setrow["STOID"].ToString())
                                                .Count() == 0)
                                            {
                                                double quantity = 1;
                                                string foundbo = "";
                                                string foundcode = "";
                                                // The ITEMS of every row with the same pair are
                                                // summed. For example, rows of 4 and 2 for component
                                                // X of set A give 6. The sum is written into the row
                                                // before it is copied.
                                                setrow["ITEMS"] = wmsItemInvoiceDetailTable.AsEnumerable()
                                                          .Where(x => x["SETID"].ToString() == setrow["SETID"].ToString() && x["STOID"].ToString() == setrow["STOID"].ToString())
                                                          .Sum(x => decimal.Parse(x["ITEMS"].ToString()));
                                                using (SqlConnection connection = new Connection().MobileConnection())
                                                {
                                                    SqlCommand quantityBOIDCommand = new SqlCommand();
                                                    quantityBOIDCommand.Connection = connection;
                                                    // The join on sto.id = setsto.setid returns the
                                                    // component's quantity per set together with the
                                                    // set's own boid and code. Only the first matching
                                                    // row is used.
                                                    quantityBOIDCommand.CommandText = "Select quantity, boid,code from setsto inner join sto on sto.id = setsto.setid where setid=@setid and stoid=@stoid";
                                                    quantityBOIDCommand.Parameters.Add(new SqlParameter("@setid", setrow["SETID"].ToString()));
                                                    quantityBOIDCommand.Parameters.Add(new SqlParameter("@stoid", setrow["STOID"].ToString()));

                                                    DataTable SetQuantityBOIDTable = new DataTable();
                                                    using (SqlDataAdapter quantityadapter = new SqlDataAdapter(quantityBOIDCommand))
                                                    {
                                                        quantityadapter.Fill(SetQuantityBOIDTable);
                                                    }
                                                    // When no setsto row matches, quantity stays 1 and
                                                    // BOID and CODE become empty strings.
                                                    if (SetQuantityBOIDTable != null && SetQuantityBOIDTable.Rows.Count > 0)
                                                    {
                                                        quantity = double.Parse(SetQuantityBOIDTable.Rows[0][0].ToString());
                                                        foundbo = SetQuantityBOIDTable.Rows[0][1].ToString();
                                                        foundcode = SetQuantityBOIDTable.Rows[0][2].ToString();
                                                    }
                                                    connection.Close();
                                                }
                                                // ITEMSSPECIAL is the number of whole sets the
                                                // picked components make up. With 6 picked and 2 per
                                                // set it is 3. A stored quantity of 0 gives infinity
                                                // or NaN under double division rather than an
                                                // exception. BOID and CODE are replaced by the set's
                                                // values so that the row can later stand for the set
                                                // itself.
                                                setrow["ITEMSSPECIAL"] = double.Parse(setrow["ITEMS"].ToString()) / quantity;
                                                setrow["BOID"] = foundbo;
                                                setrow["CODE"] = foundcode;
                                                // ImportRow copies the modified row into the
                                                // per-pair table, while the source row in the detail
                                                // table keeps the overwritten ITEMS.
                                                wmsTAItemInvoiceDetailTable.ImportRow(setrow);
                                            }
                                        }
                                        // Validation runs once per collected component row, so the
                                        // same message can be added once for each component of a
                                        // faulty set.
                                        foreach (DataRow part in wmsTAItemInvoiceDetailTable.Rows)
                                        {
                                            double itemsSood = 0;
                                            // This is the set count of the first component found
                                            // for the same set, and every other component is
                                            // compared with it. First() cannot fail, because the
                                            // current row itself always matches.
                                            itemsSood = double.Parse(wmsTAItemInvoiceDetailTable.AsEnumerable()
                                                        .Where(x => x["SETID"].ToString() == part["SETID"].ToString()).First()["ITEMSSPECIAL"].ToString());

                                            using (SqlConnection connection = new Connection().MobileConnection())
                                            {
                                                SqlCommand quantityBOIDCommand = new SqlCommand()
                                                {
                                                    Connection = connection,
                                                    CommandText = "Select count(*) from setsto where setid=@setid and active=1"
                                                };
                                                quantityBOIDCommand.Parameters.Add(new SqlParameter("@setid", part["SETID"].ToString()));
                                                connection.Open();
                                                // This counts the active component definitions of
                                                // the set in setsto.
                                                int givenPartsCount = int.Parse(quantityBOIDCommand.ExecuteScalar().ToString());
                                                connection.Close();
                                                // This counts the distinct components actually
                                                // picked for the set. For example, 3 active parts
                                                // with only 2 picked gives 3 against 2 and adds the
                                                // first message.
                                                int expectedSetParts = wmsTAItemInvoiceDetailTable.AsEnumerable()
                                                          .Where(x => x["SETID"].ToString() == part["SETID"].ToString()).Count();
                                                if (givenPartsCount != expectedSetParts)
                                                {
                                                    // The same command is reused with its @setid
                                                    // parameter still attached, to fetch the set's code
                                                    // and notes for the message.
                                                    quantityBOIDCommand.CommandText = "Select code + ' - ' + notes as DESCR from sto where id=@setid";
                                                    connection.Open();
                                                    string setname = quantityBOIDCommand.ExecuteScalar().ToString();
                                                    connection.Close();
                                                    errorString += "Λείπουν κομμάτια από το σετ-είδος " + setname + Environment.NewLine;
                                                }
                                                // This uses an exact double comparison of set
                                                // counts. For example, components giving 3 and 2.5
                                                // sets of the same set add the quantity message.
                                                if (itemsSood != double.Parse(part["ITEMSSPECIAL"].ToString()))
                                                {
                                                    quantityBOIDCommand.CommandText = "Select code + ' - ' + notes as DESCR from sto where id=@setid";
                                                    connection.Open();
                                                    string setname = quantityBOIDCommand.ExecuteScalar().ToString();
                                                    connection.Close();
                                                    errorString += "Δεν είναι σωστές οι ποσότητες στα κομμάτια του είδους-σετ " + setname + Environment.NewLine;
                                                }
                                            }
                                        }
                                        // An empty error string means every set passed both
                                        // checks. Only then is the final line table built, with
                                        // ordinary products first and set lines after them.
                                        if (string.IsNullOrEmpty(errorString))
                                        {
                                            foreach (DataRow row in regularProducts)
                                                setsToSum.ImportRow(row);

                                            // Because setsToSum holds only ordinary rows (empty
                                            // SETID) and the set rows added so far, just the first
                                            // component of each set is imported. It becomes a
                                            // single line for the set, with ITEMS set to the
                                            // number of sets, STOID set to the set id and
                                            // ITEMSSPECIAL cleared.
                                            foreach (DataRow part in wmsTAItemInvoiceDetailTable.Rows)
                                                if (setsToSum.AsEnumerable()
                                                    .Where(x => x["SETID"].ToString() == part["SETID"].ToString()).Count() == 0)
                                                {
                                                    part["ITEMS"] = part["ITEMSSPECIAL"];
                                                    part["ITEMSSPECIAL"] = 0;
                                                    part["STOID"] = part["SETID"];
                                                    setsToSum.ImportRow(part);
                                                }
                                        }
                                        else
                                        {
                                            // On any set error, the full message and the WDOCID
                                            // are logged and nothing is posted or marked sent for
                                            // this document.
                                            SetError.NewError("SyncWMSItemInvoice", errorString + "\nWDOCID: " + wmsItemInvoice["ID"], errorString);
                                            continue;
                                        }
                                        wmsItemInvoiceDetailTable.PrimaryKey = new DataColumn[] { wmsItemInvoiceDetailTable.Columns["ID"] };


                                        DataTable wmsItemInvoiceDetailTabletoClone = new DataTable();

                                        var lineItemOfInvoicesTable = new DataTable();
                                        var wmsItemInvoiceHeadersTable = wmsDataSet.Tables["WDOC"];

                                        // From here on, the variable refers to the same table as
                                        // setsToSum. That table is also passed to
                                        // PylonMetasximatismos after a successful post.
                                        lineItemOfInvoicesTable = setsToSum;

                                        var lineItemOfInvoicesList = new List<PylonLine>();
                                        // Each line's Price, ITEMS and Number0 to Number2 must
                                        // parse as decimals, or the document goes to the per-row
                                        // catch. The bool columns count as false when empty. If no
                                        // pending lines were loaded, the invoice is still posted
                                        // with an empty line list.
                                        foreach (DataRow wmslineItemOfInvoices in lineItemOfInvoicesTable.Rows)
                                        {
                                            lineItemOfInvoicesList.Add(new PylonLine
                                            {
                                                CenlItemCode = wmslineItemOfInvoices["CODE"].ToString(),
                                                CenlPrice = decimal.Parse(wmslineItemOfInvoices["Price"].ToString()),
                                                CenlAMeasurementQty = decimal.Parse(wmslineItemOfInvoices["ITEMS"].ToString()),
                                                String0 = wmslineItemOfInvoices["String0"].ToString(),
                                                String1 = wmslineItemOfInvoices["String"].ToString(),
                                                String2 = wmslineItemOfInvoices["String2"].ToString(),
                                                Number0 = decimal.Parse(wmslineItemOfInvoices["Number0"].ToString()),
                                                Number1 = decimal.Parse(wmslineItemOfInvoices["Number1"].ToString()),
                                                Number2 = decimal.Parse(wmslineItemOfInvoices["Number2"].ToString()),
                                                bool0 = !string.IsNullOrEmpty(wmslineItemOfInvoices["bool0"].ToString()) && bool.Parse(wmslineItemOfInvoices["bool0"].ToString()),
                                                bool1 = !string.IsNullOrEmpty(wmslineItemOfInvoices["bool1"].ToString()) && bool.Parse(wmslineItemOfInvoices["bool1"].ToString()),
                                                bool2 = !string.IsNullOrEmpty(wmslineItemOfInvoices["bool2"].ToString()) && bool.Parse(wmslineItemOfInvoices["bool2"].ToString()),
                                                FIRSTBOID = wmslineItemOfInvoices["FIRSTBOID"].ToString(),
                                                NEWBOID = wmslineItemOfInvoices["NEWBOID"].ToString()
                                            });
                                        }
                                        pylonPurchase.pylonLines = lineItemOfInvoicesList;


                                        // The invoice is sent as a JSON string inside the request
                                        // body. The text replace renames the pylonLines key to
                                        // Lines throughout the serialized text.
                                        string serviceParameters = JsonConvert.SerializeObject(pylonPurchase).Replace("pylonLines", "Lines");

                                        string cookie = string.Empty;
                                        string loginResponse = string.Empty;
                                        // A new login is made for every document, and its cookie
                                        // authenticates this one post.
                                        PylonSynchronisation.Response login = Login();
                                        cookie = login.Result.cookie;
                                        // The body is an anonymous object, so its property names
                                        // (cookie, apicode, appname, serviceparameters) are the
                                        // JSON keys the service receives.
                                        requestWmsItem.AddJsonBody(new
                                        {
                                            cookie,
                                            apicode,
                                            appname = appName,
                                            serviceparameters = serviceParameters
                                        });

                                        // This is a synchronous POST. The raw content is parsed
                                        // twice: once into the Response type, and once so that its
                                        // Result node can be replaced by a dynamic object, which
                                        // gives access to EntityId below. Content that is not JSON
                                        // throws here and goes to the per-row catch.
                                        var invoiceWmsResult = wmsItemClient.Execute<PylonSynchronisation.Response>(requestWmsItem);
                                        loginResponse = invoiceWmsResult.Content;
                                        PylonSynchronisation.Response loginResult = JsonConvert.DeserializeObject<PylonSynchronisation.Response>(invoiceWmsResult.Content);
                                        string jsonProformaResult = Convert.ToString(JObject.Parse(loginResponse)["Result"]);
                                        loginResult.Result = JsonConvert.DeserializeObject<dynamic>(jsonProformaResult);
                                        if (loginResult != null)
                                        {
                                            if (loginResult.Status == "OK")
                                            {

                                                string masterPylonCode = "";
                                                string boid = "";
                                                using (SqlConnection connection = new Connection().BackOfficeConnection())
                                                {
                                                    using (SqlCommand command = new SqlCommand())
                                                    {
                                                        command.Connection = connection;
                                                        // The new entity's document code is read from the
                                                        // back-office database. Convert.ToString turns a
                                                        // missing row into an empty string, so BOCODE is
                                                        // cleared rather than the update failing.
                                                        command.CommandText = "Select HEDOCCODE From HEDOCENTRIES where heid=@HEID";
                                                        command.Parameters.Add(new SqlParameter("@HEID", loginResult.Result.EntityId.ToString()));
                                                        connection.Open();
                                                        boid = Convert.ToString(command.ExecuteScalar());
                                                        connection.Close();
                                                    }
                                                }

                                                // The write-back uses its own connection, so the
                                                // shared queue connection's state is unaffected.
                                                // Fill runs each UPDATE and opens and closes this
                                                // connection itself.
                                                using (SqlConnection wmsConnection1 = new Connection().MobileConnection())
                                                {
                                                    if (!mergeWDocs)
                                                    {
                                                        using (SqlCommand wmsUpdateCommand = new SqlCommand())
                                                        {
                                                            wmsUpdateCommand.Connection = wmsConnection1;
                                                            // An unmerged document marks only itself as sent and
                                                            // stores the new entity id and code.
                                                            wmsUpdateCommand.CommandText = "Update WDOC set SENT=1,BOID=@BOID,BOCODE=@BOCODE where ID=@ID;";
                                                            wmsUpdateCommand.Parameters.Add(new SqlParameter("@ID", wmsItemInvoice["ID"]));
                                                            wmsUpdateCommand.Parameters.Add(new SqlParameter("@BOID", loginResult.Result.EntityId.ToString()));
                                                            wmsUpdateCommand.Parameters.Add(new SqlParameter("@BOCODE", boid));
                                                            using (SqlDataAdapter wmsUpateAdapter = new SqlDataAdapter(wmsUpdateCommand))
                                                            {
                                                                DataTable wmsThirdPartyedocTabledatatable = new DataTable();
                                                                wmsUpateAdapter.Fill(wmsThirdPartyedocTabledatatable);
                                                            }
                                                        }



                                                    }
                                                    else
                                                    {
                                                        using (SqlCommand wmsUpdateCommand = new SqlCommand())
                                                        {
                                                            wmsUpdateCommand.Connection = wmsConnection1;
                                                            // A merged document marks every sibling under the
                                                            // same parent as sent with the same entity id. This
                                                            // is what makes the sent check skip the other
                                                            // siblings later in the pass.
                                                            wmsUpdateCommand.CommandText = "Update WDOC set SENT=1,BOID=@BOID,BOCODE=@BOCODE where PDOCID=@PDOCID;";
                                                            wmsUpdateCommand.Parameters.Add(new SqlParameter("@PDOCID", wmsItemInvoice["PDOCID"]));
                                                            wmsUpdateCommand.Parameters.Add(new SqlParameter("@BOID", loginResult.Result.EntityId.ToString()));
                                                            wmsUpdateCommand.Parameters.Add(new SqlParameter("@BOCODE", boid));
                                                            using (SqlDataAdapter wmsUpateAdapter = new SqlDataAdapter(wmsUpdateCommand))
                                                            {
                                                                DataTable wmsThirdPartyedocTabledatatable = new DataTable();
                                                                wmsUpateAdapter.Fill(wmsThirdPartyedocTabledatatable);
                                                            }
                                                        }
                                                    }



                                                    using (SqlCommand createdInvoiceIDCommand = new SqlCommand())
                                                    {
                                                        createdInvoiceIDCommand.Connection = wmsConnection1;
                                                        // This reads the back-office id already stored on
                                                        // the parent document. If PDOCID is NULL, or the
                                                        // parent has no boid, the result is null or DBNull
                                                        // and masterPylonCode stays empty.
                                                        createdInvoiceIDCommand.CommandText = "select boid from wdoc where id=@FirstID;";
                                                        createdInvoiceIDCommand.Parameters.Add(new SqlParameter("@FirstID", wmsItemInvoice["PDOCID"]));
                                                        wmsConnection1.Open();
                                                        var returnID = createdInvoiceIDCommand.ExecuteScalar();
                                                        if (returnID != null)
                                                        {
                                                            masterPylonCode = returnID.ToString();
                                                        }
                                                        wmsConnection1.Close();
                                                    }

                                                }

                                                // PylonMetasximatismos is called only when the
                                                // parent document already has a back-office id. It
                                                // receives the sent lines, that id and the new
                                                // entity id.
                                                if (!String.IsNullOrEmpty(masterPylonCode))
                                                {
                                                    PylonMetasximatismos(lineItemOfInvoicesTable, masterPylonCode, loginResult.Result.EntityId.ToString(), 1, 1);
                                                }


                                                #region Printer


                                                // Printing happens only when a printer is named, and
                                                // only after the document is already marked sent, so
                                                // a print failure never causes the invoice to be
                                                // posted again.
                                                if (!string.IsNullOrEmpty(wmsItemInvoice["Printer"].ToString()))
                                                {

                                                    // Forms ending in .rpt are printed here through
                                                    // Crystal Reports. Any other form name goes to
                                                    // PrintDevexpress, and both resolve the form under
                                                    // the CrystalReports folder of the application
                                                    // directory.
                                                    if (wmsItemInvoice["PrintForm"].ToString().EndsWith(".rpt"))
                                                    {

                                                        try
                                                        {
                                                            CrystalDecisions.Shared.DiskFileDestinationOptions DestOptions = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                                                            CrystalDecisions.Shared.HTMLFormatOptions myFormatOptions = new CrystalDecisions.Shared.HTMLFormatOptions();

                                                            CrystalDecisions.CrystalReports.Engine.ReportDocument rDoc = new CrystalDecisions.CrystalReports.Engine.ReportDocument();

                                                            rDoc.Load(AppDomain.CurrentDomain.BaseDirectory + @"CrystalReports\" + wmsItemInvoice["PrintForm"].ToString());

                                                            DataTable dbconnection = new DataTable();

                                                            DataRow galaxyConnection = ReadXml.Connection.Tables["GalaxyConnection"].Rows[0];

                                                            // The report logs on with the user and password of
                                                            // the first GalaxyConnection configuration row, with
                                                            // surrounding spaces trimmed.
                                                            rDoc.SetDatabaseLogon(galaxyConnection["UserID"].ToString().Trim(), galaxyConnection["Password"].ToString().Trim());

                                                            // The first report parameter receives the new entity
                                                            // id, so the form prints the document that was just
                                                            // created.
                                                            rDoc.SetParameterValue(0, loginResult.Result.EntityId.ToString());

                                                            CrystalDecisions.Shared.ExportOptions CrExportOptions = rDoc.ExportOptions;
                                                            CrExportOptions.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                                                            CrExportOptions.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
                                                            CrExportOptions.FormatOptions = myFormatOptions;

                                                            rDoc.PrintOptions.PrinterName = wmsItemInvoice["Printer"].ToString();
                                                            // PrintCopies must parse as an integer. Its copy
                                                            // count is sent to the printer named in the queue
                                                            // row.
                                                            rDoc.PrintToPrinter(int.Parse(wmsItemInvoice["PrintCopies"].ToString()), true, 0, 0);
                                                            rDoc.Close();

                                                        }
                                                        catch (Exception printEx)
                                                        {
                                                            // Crystal print failures are logged under their own
                                                            // name and do not leave this document's loop. The
                                                            // DevExpress branch has no such try, so its failures
                                                            // reach the per-row catch instead.
                                                            SetError.NewError("PrintWMSItemInvoice", printEx + "\nWDOCID: " + wmsItemInvoice["ID"], printEx.Message);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        PrintDevexpress(AppDomain.CurrentDomain.BaseDirectory + @"CrystalReports\" + wmsItemInvoice["PrintForm"].ToString(), wmsItemInvoice["Printer"].ToString(), loginResult.Result.EntityId.ToString(), int.Parse(wmsItemInvoice["PrintCopies"].ToString()));

                                                    }

                                                }
                                                #endregion
                                            }
                                            // An ERROR status is logged with the WDOCID unless its
                                            // text contains "No cookie provided". In that case the
                                            // document is left unsent without any log entry.
                                            if (loginResult.Status == "ERROR" && !loginResult.Error.Contains("No cookie provided"))
                                                SetError.NewError("SyncWMSItemInvoice1", loginResult.Error + "\nWDOCID: " + wmsItemInvoice["ID"], loginResult.Error + "\nWDOCID: " + wmsItemInvoice["ID"]);
                                        }
                                        #endregion Wdoc

                                    }
                                    catch (Exception ex2)
                                    {
                                        // The full exception text and the document id are logged,
                                        // and then the loop moves on to the next document.
                                        SetError.NewError("SyncWMSItemInvoice", ex2 + "\nWDOCID: " + wmsItemInvoice["ID"], ex2.Message);
                                        // Closing here matters when a failure happens between an
                                        // Open and its Close on the shared connection, because
                                        // otherwise the next document's Open would throw on an
                                        // already open connection.
                                        wmsConnection.Close();
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Failures outside the per-document loop, such as loading the queue or
                            // reading configuration, end the whole pass and are written to the
                            // console and to the log.
                            Console.WriteLine(ex);
                            SetError.NewError("SyncWMSItemInvoice3", ex, ex.Message);
                        }
                    });
                    // Clearing the flag after the awaited work lets the next call start a new
                    // pass.
                    isWMSItemInvoiceBusy = false;
                }
            }
            catch (Exception ex)
            {
                // Anything escaping the awaited task surfaces here. The flag is reset as well, so
                // a failure cannot lock out all later passes.
                Console.WriteLine(ex);
                SetError.NewError("SyncWMSItemInvoice4", ex, ex.Message);
                isWMSItemInvoiceBusy = false;
            }
        }
    }
}
