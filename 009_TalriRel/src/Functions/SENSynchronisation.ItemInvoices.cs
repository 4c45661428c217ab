/*
 * Pushes pending mobile item documents to the back-office Oracle database and writes the results
 * back to the mobile SQL Server database. The work runs on a background task guarded by the shared
 * isItemInvoiceBusy flag. The configured user is set Active in S01000.secusr for the run, and its
 * earlier value is written back in a finally block. Each pending DOC row is packed with its DOD
 * lines into a DataSet and passed to SendItemDocuments; a nonzero returned id is stored on the
 * mobile row. Depending on DOTID, picking or received inner-transfer quantities, notes and history
 * are then carried onto the origin document in both databases. Failures are logged through
 * SetError.NewError per document, per run and for the whole call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using TalriRel.Connections;
using Oracle.ManagedDataAccess.Client;
using SelreRa;
using System.Threading.Tasks;
using TalriRel.Functions;
using TalriRel.Settings;

namespace TalriRel.Functions
{
    partial class SENSynchronisation
    {

        /// <summary>
        /// Because the method is async void, it hands control back to its caller at the await
        /// below, so callers cannot await it or observe its exceptions. Exceptions are caught and
        /// logged inside instead. A call made while isItemInvoiceBusy is set does nothing; it is
        /// not queued.
        /// </summary>
        public static async void SyncItemInvoice()
        {

            
            try
            {
                // The flag is set before the await and cleared only after the task finishes or in
                // the outer catch. Calls arriving while a run is active therefore skip the work.
                if(!isItemInvoiceBusy)
                { 
                    isItemInvoiceBusy = true;
            
                    // The database work runs on a thread-pool thread through Task.Run. The await
                    // makes the flag reset after it wait until that work is over.
                    await Task.Run(() =>
                    {
                        try
                        {

                            // Only the first row of the SENConnection table is used. Its Username
                            // picks the secusr row toggled below, and, with Password, it is passed
                            // to SendItemDocuments for each document. A missing table or row
                            // throws here and is logged as SyncItemInvoice3.
                            DataRow SenConnectionValues = ReadXml.Connection.Tables["SENConnection"].Rows[0];

                            //UpdateS01000
                            int active = 0;

                            // Receives every pending document header. Its rows drive the main
                            // loop, and it is the schema source for the one-row copies built per
                            // document.
                            DataTable UpdateUserDt = new DataTable();
                            // Reads the current Active value first. The scalar goes through
                            // ToString and int.Parse, so a missing user row or an empty Active
                            // throws and ends the run before anything is changed.
                            using (OracleConnection BackOfficeConnection = new Connection().BackOfficeOraConnection())
                            {
                                OracleCommand readCommand = new OracleCommand();
                                readCommand.Connection = BackOfficeConnection;
                                readCommand.CommandText = "select Active from S01000.secusr  Where Name = :name";
                                readCommand.Parameters.Add(new OracleParameter("@name", SenConnectionValues["Username"].ToString()));
                                BackOfficeConnection.Open();
                                active = int.Parse(readCommand.ExecuteScalar().ToString());
                                BackOfficeConnection.Close();
                            }
                            // Then forces Active to 1 for the same user. These two steps sit
                            // outside the try/finally below, so the restore runs only once both
                            // have succeeded.
                            using (OracleConnection BackOfficeConnection = new Connection().BackOfficeOraConnection())
                            {
                                OracleCommand readCommand = new OracleCommand();
                                readCommand.Connection = BackOfficeConnection;
                                readCommand.CommandText = "Update S01000.secusr Set Active = 1 Where Name = :name";
                                readCommand.Parameters.Add(new OracleParameter("@name", SenConnectionValues["Username"].ToString()));
                                BackOfficeConnection.Open();
                                readCommand.ExecuteNonQuery();
                                BackOfficeConnection.Close();
                            }
                            // Everything from here on is wrapped so that the finally block puts
                            // the Active value back, whatever happens to the documents.
                            try
                            {
                            // The adapter opens and closes the connection itself, because the
                            // connection is handed to it closed.
                            using (SqlConnection MobileConnection = new Connection().MobileConnection())
                            {
                                using (SqlCommand readCommand = new SqlCommand())
                                {
                                    readCommand.Connection = MobileConnection;
                                    // SELECT * keeps every column of SYSTEM_DOC_TO_SEND and adds
                                    // two. DOCOTHERNUMBER is SERCODE, a spaced hyphen and
                                    // SERNUMBER as text, so A and 5 give "A - 5". DOSBOID is a
                                    // copy of SERBOID. Only rows with type 2 are loaded.
                                    readCommand.CommandText = "Select *,SERCODE +' - '+  CAST (SERNUMBER as NVARCHAR(50)) DOCOTHERNUMBER,SERBOID as DOSBOID from SYSTEM_DOC_TO_SEND where type=2";
                                    using (SqlDataAdapter readAdapter = new SqlDataAdapter(readCommand))
                                    {
                                        // The name DOC travels with the schema into the
                                        // per-document copy made by Clone, so the DataSet sent
                                        // below carries tables named DOC and DOD.
                                        UpdateUserDt.TableName = "DOC";
                                        readAdapter.Fill(UpdateUserDt);
                                        // Making ID the primary key requires unique, non-null ID
                                        // values. Duplicate IDs make this assignment throw, which
                                        // ends the run in the SyncItemInvoice3 catch after the
                                        // finally block restores Active.
                                        UpdateUserDt.PrimaryKey = new DataColumn[] {UpdateUserDt.Columns["ID"] };
                                    }
                                }
                            }
                            // The send and every write-back after it sit in a per-document try, so
                            // a failure there is logged with the DOCID and the loop moves on. The
                            // series lookup and line load before that try are not covered by it,
                            // and a failure in them ends the whole run.
                            foreach (DataRow row in UpdateUserDt.Rows)
                            {
                                // A null SERBOID arrives as DBNull, whose ToString is empty, so
                                // this fills in the series id from the back office. The lookup
                                // uses the row's DOTBOID and BRABOID and takes only the first
                                // matching xts row. With no match, DOSBOID stays empty.
                                if (row["DOSBOID"].ToString() == "")
                                {
                                    using (OracleConnection BackOfficeConnection = new Connection().BackOfficeOraConnection())
                                    {
                                        OracleCommand readCommand = new OracleCommand();
                                        readCommand.Connection = BackOfficeConnection;
                                        readCommand.CommandText = "select xts.dosid from xts inner join dos on xts.dosid=dos.dosid where dotid =:dotid and braid =:braid";
                                        readCommand.Parameters.Add(new OracleParameter("@dotid", row["DOTBOID"]));
                                        readCommand.Parameters.Add(new OracleParameter("@braid", row["BRABOID"]));
                                        DataTable dt = new DataTable();
                                        // Fill opens and closes the still-closed connection on its
                                        // own, so no explicit Open is needed here.
                                        OracleDataAdapter readAdapter = new OracleDataAdapter(readCommand);
                                        readAdapter.Fill(dt);
                                        if (dt != null && dt.Rows.Count > 0)
                                        {
                                            // The value is written into the row itself, so the
                                            // one-row copy made below carries it to
                                            // SendItemDocuments.
                                            row["DOSBOID"] = dt.Rows[0]["DOSID"];
                                        }
                                    }
                                }
                                // Loads only this document's lines, matched by DOCID equal to the
                                // header's ID.
                                DataTable itemDt = new DataTable();
                                using (SqlConnection MobileConnection = new Connection().MobileConnection())
                                {
                                    using (SqlCommand readCommand = new SqlCommand())
                                    {
                                        readCommand.Connection = MobileConnection;
                                        readCommand.CommandText = "select * from SYSTEM_DOD_TO_SEND where DOCID=@DOCID";
                                        readCommand.Parameters.Add(new SqlParameter("@DOCID", row["ID"]));
                                        using (SqlDataAdapter readAdapter = new SqlDataAdapter(readCommand))
                                        {
                                            itemDt.TableName = "DOD";
                                            readAdapter.Fill(itemDt);
                                        }
                                    }
                                }
                                // Line IDs must be unique. A duplicate makes this throw outside
                                // the per-document catch, ending the run.
                                itemDt.PrimaryKey = new DataColumn[] { itemDt.Columns["ID"] };
                                var docSet = new DataSet();
                                // Clone copies the columns, table name and key but no rows. A
                                // DataRow can belong to only one table, so the header is added by
                                // value through ItemArray. The result is a DataSet with one DOC
                                // row and all its DOD rows.
                                var upUpdateDt = UpdateUserDt.Clone();
                                upUpdateDt.Rows.Add(row.ItemArray);
                                docSet.Tables.Add(upUpdateDt);
                                docSet.Tables.Add(itemDt);
                                try
                                {
                                    // SendItemDocuments receives the DataSet and the configured
                                    // credentials and returns a number. Zero skips every
                                    // write-back for this document; any other value is used below
                                    // as the new back-office document id.
                                    var boId = new Documents().SendItemDocuments(docSet, SenConnectionValues["Username"].ToString(), SenConnectionValues["Password"].ToString());
                                    if (boId != 0)
                                    {
                                        string tradeCode = "";
                                        using (OracleConnection BackOfficeConnection = new Connection().BackOfficeOraConnection())
                                        {
                                            using (OracleCommand readCommand = new OracleCommand())
                                            {
                                                readCommand.Connection = BackOfficeConnection;
                                                // The trade code is doscode and docnumber joined by
                                                // a hyphen, so A and 5 give A-5. If no xid row has
                                                // this DOCID, the scalar is null and ToString
                                                // throws, which the per-document catch logs.
                                                readCommand.CommandText = "select doscode || '-' || docnumber from xid where DOCID=:docid";
                                                readCommand.Parameters.Add(new OracleParameter("@docid", boId));
                                                BackOfficeConnection.Open();
                                                tradeCode = readCommand.ExecuteScalar().ToString();
                                                BackOfficeConnection.Close();
                                            }
                                        }
                                        using (SqlConnection MobileConnection = new Connection().MobileConnection())
                                        {
                                            using (SqlCommand readCommand = new SqlCommand())
                                            {
                                                readCommand.Connection = MobileConnection;
                                                // Records the back-office id and trade code on the
                                                // mobile DOC row and marks it sent. This happens
                                                // before the picking and transfer steps, so a later
                                                // failure still leaves the row with SENT=1 and its
                                                // BOID.
                                                readCommand.CommandText = "Update DOC set SENT=1,BOID=@boid,BOCODE=@BOCODE where ID=@ID;";
                                                readCommand.Parameters.Add(new SqlParameter("@ID", row["ID"]));
                                                readCommand.Parameters.Add(new SqlParameter("@boid", boId));
                                                // An empty trade code is stored as NULL rather than
                                                // as an empty string.
                                                readCommand.Parameters.Add(new SqlParameter("@BOCODE", !string.IsNullOrEmpty(tradeCode) ? (object)tradeCode : DBNull.Value));
                                                // Fill only serves to execute the UPDATE. The
                                                // statement returns no result set, so the table
                                                // stays empty and is discarded.
                                                using (SqlDataAdapter readAdapter = new SqlDataAdapter(readCommand))
                                                {
                                                    DataTable UpdatedUserDt = new DataTable();
                                                    readAdapter.Fill(UpdatedUserDt);
                                                }
                                            }
                                        }
                                        // originDocId is set only in the two branches below. It
                                        // holds the back-office BOID of the mobile document named
                                        // in String2, and that is the document whose lines get
                                        // updated.
                                        string originDocId = "";
                                        string Picking_Dot_Id = "";
                                        string ReceiveInnerTransferDotId = "";
                                        string InnerTransferFromPickingDot = "";

                                        // One mobile connection serves the settings reads, both
                                        // branches and the final SENT update. Each command opens
                                        // and closes it around its own call, and the using
                                        // disposes it if an exception leaves it open.
                                        using (SqlConnection MobileConnection = new Connection().MobileConnection())
                                        {
                                            using (SqlCommand readCommand = new SqlCommand())
                                            {
                                                readCommand.Connection = MobileConnection;
                                                // The three settings hold document type ids that are
                                                // compared with DOTID below. Each Value1 goes
                                                // through ToString, so a missing setting row throws
                                                // and skips the rest of this document.
                                                readCommand.CommandText = "select Value1 from MBDevGenSettings where name='PickingDot'";
                                                MobileConnection.Open();
                                                Picking_Dot_Id = readCommand.ExecuteScalar().ToString();
                                                MobileConnection.Close();
                                            }
                                            using (SqlCommand readCommand = new SqlCommand())
                                            {
                                                readCommand.Connection = MobileConnection;
                                                readCommand.CommandText = "select Value1 from MBDevGenSettings where name='SendInnerTransferFromPickingDot'";
                                                MobileConnection.Open();
                                                InnerTransferFromPickingDot = readCommand.ExecuteScalar().ToString();
                                                MobileConnection.Close();
                                            }
                                            using (SqlCommand readCommand = new SqlCommand())
                                            {
                                                readCommand.Connection = MobileConnection;
                                                readCommand.CommandText = "select Value1 from MBDevGenSettings where name='ReceiveInnerTransferDot'";
                                                MobileConnection.Open();
                                                ReceiveInnerTransferDotId = readCommand.ExecuteScalar().ToString();
                                                MobileConnection.Close();
                                            }
                                            // DOTID is compared as text, so a DOTID of 7 matches a
                                            // Value1 of "7". A type equal to PickingDot or
                                            // SendInnerTransferFromPickingDot takes the picking
                                            // branch. A type equal to ReceiveInnerTransferDot
                                            // takes the receive branch. Any other type goes
                                            // straight to the final SENT update.
                                            if (row["DOTID"].ToString() == Picking_Dot_Id || row["DOTID"].ToString() == InnerTransferFromPickingDot)
                                            {
                                                // String2 holds the ID of the mobile document this
                                                // one derives from. When it is blank, no origin is
                                                // updated and only the final SENT update runs.
                                                if (!string.IsNullOrWhiteSpace(row["String2"].ToString()))
                                                {
                                                    using (SqlCommand readCommand = new SqlCommand())
                                                    {
                                                        readCommand.Connection = MobileConnection;
                                                        readCommand.CommandText = "select BOID from DOC where ID=@DOCID";
                                                        readCommand.Parameters.Add(new SqlParameter("@DOCID", row["String2"]));
                                                        MobileConnection.Open();
                                                        // originDocId becomes the origin document's
                                                        // back-office id, and every back-office statement in
                                                        // this branch targets that document.
                                                        originDocId = readCommand.ExecuteScalar().ToString();
                                                        MobileConnection.Close();
                                                    }
                                                    using (SqlCommand readCommand = new SqlCommand())
                                                    {
                                                        readCommand.Connection = MobileConnection;
                                                        readCommand.CommandText = "select cus.name from doc inner join cus on cus.id = doc.cusid where doc.id =@doc";
                                                        readCommand.Parameters.Add(new SqlParameter("@doc", row["String2"]));
                                                        MobileConnection.Open();
                                                        string Customername = readCommand.ExecuteScalar().ToString();
                                                        MobileConnection.Close();
                                                    }
                                                    using (SqlCommand readCommand = new SqlCommand())
                                                    {
                                                        readCommand.Connection = MobileConnection;
                                                        // The origin mobile document gets a new BDATE, which
                                                        // is the current local time as text in yyyy-MM-dd
                                                        // HH:mm:ss form, and it also gets this document's
                                                        // NOTES.
                                                        readCommand.CommandText = "update Doc set BDATE=@BDate,Notes=@Notes where id=@DOCID2;";
                                                        readCommand.Parameters.Add(new SqlParameter("@BDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                                                        readCommand.Parameters.Add(new SqlParameter("@Notes", row["NOTES"]));
                                                        readCommand.Parameters.Add(new SqlParameter("@DOCID2", row["String2"]));
                                                        MobileConnection.Open();
                                                        readCommand.ExecuteNonQuery();
                                                        MobileConnection.Close();
                                                    }
                                                    // itemDt holds only lines with this DOCID, so the
                                                    // check passes for each of them when the two columns
                                                    // share a type. object.Equals on boxed values
                                                    // returns false when the types differ, for example
                                                    // int against long.
                                                    foreach (DataRow item in itemDt.Rows)
                                                    {
                                                        if (item["DOCID"].Equals(row["ID"]))
                                                        {
                                                            string invoicingHistory = "";
                                                            object Stockdvi;
                                                            string xid;
                                                            // A fresh back-office connection is made for each
                                                            // line and disposed in the finally block. Every
                                                            // command in the try opens and closes it around its
                                                            // own call.
                                                            OracleConnection BackOfficeConnection = new Connection().BackOfficeOraConnection();
                                                            try
                                                            {
                                                                using (OracleCommand readCommand = new OracleCommand())
                                                                {
                                                                    readCommand.Connection = BackOfficeConnection;
                                                                    // xid is the origin document's code in three parts
                                                                    // joined by hyphens, so A, 5 and 7 give A-5-7. It is
                                                                    // appended to the line's history below.
                                                                    readCommand.CommandText = "select doscode ||'-'|| docnumber ||'-'|| DOCOTHERNUMBER as tradecode from XID WHERE docid=:docid";
                                                                    readCommand.Parameters.Add(new OracleParameter("@docid", originDocId));
                                                                    BackOfficeConnection.Open();
                                                                    xid = readCommand.ExecuteScalar().ToString();
                                                                    BackOfficeConnection.Close();
                                                                }
                                                                // Stockdvi is getBOID's result for "STO" and the
                                                                // line's STOID. Together with originDocId, it picks
                                                                // the ssd line to read and update.
                                                                Stockdvi = getBOID("STO", item["STOID"]);
                                                                using (OracleCommand readCommand = new OracleCommand())
                                                                {
                                                                    readCommand.Connection = BackOfficeConnection;
                                                                    readCommand.CommandText = "SELECT GXSTRINGFIELD2 FROM ssd where docid=:docid and mciid=:mciid";
                                                                    // The statement uses :docid and :mciid, bound in
                                                                    // that order.
                                                                    readCommand.Parameters.Add(new OracleParameter("@docid", originDocId.ToString().ToUpper()));
                                                                    readCommand.Parameters.Add(new OracleParameter("@mciid", Stockdvi.ToString().ToUpper()));
                                                                    BackOfficeConnection.Open();
                                                                    // Convert.ToString turns a null or DBNull result
                                                                    // into an empty string, so a missing ssd line does
                                                                    // not throw here, unlike the reads before it.
                                                                    invoicingHistory = Convert.ToString(readCommand.ExecuteScalar());
                                                                    BackOfficeConnection.Close();
                                                                }

                                                                // The history grows by a slash and the origin code,
                                                                // then keeps only its last 100 characters. An empty
                                                                // history and A-5-7 give /A-5-7. A 130-character
                                                                // result is cut from index 30, keeping the final
                                                                // 100.
                                                                invoicingHistory = invoicingHistory + "/" + xid;
                                                                invoicingHistory = invoicingHistory.Substring(Math.Max(0, invoicingHistory.Length - 100));
                                                                OracleCommand readCommand2 = new OracleCommand();
                                                                readCommand2.Connection = BackOfficeConnection;
                                                                // GXFLOATFIELD2 accumulates the quantity from each
                                                                // send, while the comment and history are
                                                                // overwritten. Parameters are added in placeholder
                                                                // order, which matters because OracleCommand binds
                                                                // by position unless BindByName is set.
                                                                readCommand2.CommandText = "update ssd set GXFLOATFIELD2=GXFLOATFIELD2+:PickedQuantity,stdcomments=:NOTES,GXSTRINGFIELD2=:InvoiceHistory where docid=:docid and mciid=:mciid";
                                                                // An empty ITEMS or NOTES is sent as DBNull rather
                                                                // than as an empty string.
                                                                readCommand2.Parameters.Add(new OracleParameter("@PickedQuantity", string.IsNullOrEmpty(item["ITEMS"].ToString()) ? DBNull.Value : item["ITEMS"]));
                                                                readCommand2.Parameters.Add(new OracleParameter("@NOTES", string.IsNullOrEmpty(item["NOTES"].ToString()) ? DBNull.Value : item["NOTES"]));
                                                                readCommand2.Parameters.Add(new OracleParameter("@InvoiceHistory", invoicingHistory));
                                                                readCommand2.Parameters.Add(new OracleParameter("@docid", originDocId.ToString().ToUpper()));
                                                                readCommand2.Parameters.Add(new OracleParameter("@mciid", Stockdvi.ToString().ToUpper()));
                                                                BackOfficeConnection.Open();
                                                                readCommand2.ExecuteNonQuery();
                                                                BackOfficeConnection.Close();
                                                            }
                                                            finally
                                                            {
                                                                // The connection is created outside any using, so
                                                                // this finally block is what releases it when a
                                                                // statement throws. The exception then leaves the
                                                                // loop for the per-document catch, and the mobile
                                                                // update below is skipped.
                                                                if (BackOfficeConnection != null)
                                                                {
                                                                    BackOfficeConnection.Dispose();
                                                                }
                                                            }

                                                            using (SqlCommand readCommand = new SqlCommand())
                                                            {
                                                                readCommand.Connection = MobileConnection;
                                                                // Mirrors the back-office update on the origin
                                                                // mobile lines. ITEMSB is increased by ITEMS, and
                                                                // Notes2 receives the same trimmed history written
                                                                // to GXSTRINGFIELD2. Lines are matched by the origin
                                                                // ID in string2 and by STOID, so every origin line
                                                                // with that STOID changes.
                                                                readCommand.CommandText = "update dod set ITEMSB=ITEMSB+@ITEMSB,Notes=@NOTES,Notes2=@InvoiceHistory where docid=@ID and stoid=@STOID";
                                                                readCommand.Parameters.Add(new SqlParameter("@ID", row["string2"].ToString()));
                                                                readCommand.Parameters.Add(new SqlParameter("@ITEMSB", !string.IsNullOrEmpty(item["ITEMS"].ToString()) ? item["ITEMS"] : (object)DBNull.Value));
                                                                readCommand.Parameters.Add(new SqlParameter("@NOTES", !string.IsNullOrEmpty(item["NOTES"].ToString()) ? item["NOTES"] : (object)DBNull.Value));
                                                                readCommand.Parameters.Add(new SqlParameter("@InvoiceHistory", invoicingHistory));
                                                                readCommand.Parameters.Add(new SqlParameter("@STOID", item["STOID"]));
                                                                MobileConnection.Open();
                                                                readCommand.ExecuteNonQuery();
                                                                MobileConnection.Close();
                                                            }

                                                        }
                                                    }

                                                    // After the lines, the origin document's sld record
                                                    // takes this document's notes, and GXBOOLEANFIELD1
                                                    // is cleared to 0.
                                                    using (OracleConnection BackOfficeConnection = new Connection().BackOfficeOraConnection())
                                                    {
                                                        using (OracleCommand readCommand = new OracleCommand())
                                                        {
                                                            readCommand.Connection = BackOfficeConnection;
                                                            readCommand.CommandText = "update sld set doccomment=:NOTES,GXBOOLEANFIELD1=0 where docid=:docid";
                                                            // A DataRow field is never null; a missing value is
                                                            // DBNull. So this check is always false and the
                                                            // value passes straight through. The statement uses
                                                            // :NOTES beside :docid.
                                                            readCommand.Parameters.Add(new OracleParameter("@NOTES", row["Notes"] == null ?  DBNull.Value : row["Notes"]));
                                                            readCommand.Parameters.Add(new OracleParameter("@docid", originDocId));
                                                            BackOfficeConnection.Open();
                                                            readCommand.ExecuteNonQuery();
                                                            BackOfficeConnection.Close();
                                                        }
                                                    }
                                                }
                                            }
                                            else if (row["DOTID"].ToString() == ReceiveInnerTransferDotId)
                                            {
                                                // Same rule as the picking branch: without a String2
                                                // origin, only the final SENT update happens.
                                                if (!string.IsNullOrWhiteSpace(row["String2"].ToString()))
                                                {
                                                    //Get the Originated doc id
                                                    using (SqlCommand readCommand = new SqlCommand())
                                                    {
                                                        readCommand.Connection = MobileConnection;
                                                        readCommand.CommandText = "select BOID from DOC where ID=@DOCID";
                                                        readCommand.Parameters.Add(new SqlParameter("@DOCID", row["String2"]));
                                                        MobileConnection.Open();
                                                        originDocId = readCommand.ExecuteScalar().ToString();
                                                        MobileConnection.Close();
                                                    }
                                                    using (SqlCommand readCommand = new SqlCommand())
                                                    {
                                                        readCommand.Connection = MobileConnection;
                                                        // As in the picking branch, the origin mobile
                                                        // document gets the current time as BDATE and this
                                                        // document's NOTES.
                                                        readCommand.CommandText = "update Doc set BDATE=@BDate,Notes=@Notes where id=@DOCID2;";
                                                        readCommand.Parameters.Add(new SqlParameter("@BDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                                                        readCommand.Parameters.Add(new SqlParameter("@Notes", row["NOTES"]));
                                                        readCommand.Parameters.Add(new SqlParameter("@DOCID2", row["String2"]));
                                                        MobileConnection.Open();
                                                        readCommand.ExecuteNonQuery();
                                                        MobileConnection.Close();
                                                    }
                                                    string tradCode = "";
                                                    using (OracleConnection BackOfficeConnection = new Connection().BackOfficeOraConnection())
                                                    {
                                                        using (OracleCommand readCommand = new OracleCommand())
                                                        {
                                                            readCommand.Connection = BackOfficeConnection;
                                                            // Unlike in the picking branch, this code belongs to
                                                            // the newly sent document (boId), not the origin. It
                                                            // is used in both the line history and the header
                                                            // history.
                                                            readCommand.CommandText = "select doscode ||'-'|| docnumber ||'-'|| DOCOTHERNUMBER as tradecode from xid WHERE docid=:docid";
                                                            readCommand.Parameters.Add(new OracleParameter("@docid", boId));
                                                            BackOfficeConnection.Open();
                                                            tradCode = readCommand.ExecuteScalar().ToString();
                                                            BackOfficeConnection.Close();
                                                        }
                                                    }
                                                    foreach (DataRow item in itemDt.Rows)
                                                    {

                                                        if (item["DOCID"].Equals(row["ID"]))
                                                        {
                                                            string invoicingHistory = "";
                                                            double pickedQuantity = 0;
                                                            object Stockdvi;
                                                            // As above, a connection is made per line and
                                                            // disposed in the finally block.
                                                            OracleConnection BackOfficeConnection = new Connection().BackOfficeOraConnection();
                                                            try
                                                            {
                                                                Stockdvi = getBOID("STO", item["STOID"]);
                                                                // count guards the line reads, which run only when
                                                                // xdd holds a line of the origin document for this
                                                                // stock id. With no such line, invoicingHistory
                                                                // stays empty, and the mobile update below writes an
                                                                // empty Notes2.
                                                                int count = 0;
                                                                using (OracleCommand readCommand = new OracleCommand())
                                                                {
                                                                    readCommand.Connection = BackOfficeConnection;
                                                                    readCommand.CommandText = "select count(*) from xdd where mciid=:mciid and docid= :docid";
                                                                    readCommand.Parameters.Add(new OracleParameter("@mciid", Stockdvi.ToString()));
                                                                    readCommand.Parameters.Add(new OracleParameter("@docid", originDocId));
                                                                    BackOfficeConnection.Open();
                                                                    count = int.Parse(readCommand.ExecuteScalar().ToString());
                                                                    BackOfficeConnection.Close();
                                                                }
                                                                if (count > 0)
                                                                {
                                                                    string Lineno;
                                                                    using (OracleCommand readCommand = new OracleCommand())
                                                                    {
                                                                        readCommand.Connection = BackOfficeConnection;
                                                                        // ExecuteScalar returns the first column of the
                                                                        // first row. If several xdd lines share the stock
                                                                        // id, one lineno is picked and only that line is
                                                                        // updated.
                                                                        readCommand.CommandText = "SELECT lineno FROM xdd where docid =:docid and mciid =:mciid";
                                                                        readCommand.Parameters.Add(new OracleParameter("@docid", originDocId));
                                                                        readCommand.Parameters.Add(new OracleParameter("@mciid", Stockdvi.ToString()));
                                                                        BackOfficeConnection.Open();
                                                                        Lineno = readCommand.ExecuteScalar().ToString();
                                                                        BackOfficeConnection.Close();
                                                                        // The same command is reused for three queries.
                                                                        // Clearing the parameters keeps the earlier ones
                                                                        // from staying bound, since binding is by position.
                                                                        readCommand.Parameters.Clear();
                                                                        readCommand.CommandText = "SELECT stringfield1 FROM udt_xdd_mobile where docid =:docid and  lineno=:lineno";
                                                                        readCommand.Parameters.Add(new OracleParameter("@docid", originDocId));
                                                                        readCommand.Parameters.Add(new OracleParameter("@lineno", Lineno));
                                                                        BackOfficeConnection.Open();
                                                                        invoicingHistory = readCommand.ExecuteScalar().ToString();
                                                                        BackOfficeConnection.Close();

                                                                        readCommand.Parameters.Clear();
                                                                        readCommand.CommandText = "SELECT floatfield1 FROM udt_xdd_mobile where docid =:docid and  lineno=:lineno";
                                                                        readCommand.Parameters.Add(new OracleParameter("@docid", originDocId));
                                                                        readCommand.Parameters.Add(new OracleParameter("@lineno", Lineno));
                                                                        BackOfficeConnection.Open();
                                                                        // A null or non-numeric floatfield1 makes
                                                                        // double.Parse throw. The finally block then
                                                                        // disposes the connection, and the per-document
                                                                        // catch logs the failure.
                                                                        pickedQuantity = double.Parse(readCommand.ExecuteScalar().ToString());
                                                                        BackOfficeConnection.Close();
                                                                    }

                                                                    // History is extended with a slash and the new
                                                                    // document's code, then kept to its last 150
                                                                    // characters. The quantity is summed here and
                                                                    // written as an absolute value: a stored 3 plus
                                                                    // ITEMS 2 writes 5. An empty ITEMS makes
                                                                    // double.Parse throw.
                                                                    invoicingHistory = invoicingHistory + "/" + tradCode;
                                                                    invoicingHistory = invoicingHistory.Substring(Math.Max(0, invoicingHistory.Length - 150));
                                                                    pickedQuantity = pickedQuantity + double.Parse(item["ITEMS"].ToString());
                                                                    OracleCommand readCommand2 = new OracleCommand();
                                                                    readCommand2.Connection = BackOfficeConnection;
                                                                    // Placeholders and Add calls are in the same order,
                                                                    // as positional binding requires.
                                                                    readCommand2.CommandText = "update udt_xdd_mobile set floatfield1=:quantity,stringfield1 =:history where docid=:docid and lineno=:lineno";
                                                                    readCommand2.Parameters.Add(new OracleParameter("@quantity", pickedQuantity));
                                                                    readCommand2.Parameters.Add(new OracleParameter("@history", invoicingHistory));
                                                                    readCommand2.Parameters.Add(new OracleParameter("@docid", originDocId));
                                                                    readCommand2.Parameters.Add(new OracleParameter("@lineno", Lineno));
                                                                    BackOfficeConnection.Open();
                                                                    readCommand2.ExecuteNonQuery();
                                                                    BackOfficeConnection.Close();


                                                                    OracleCommand readCommand3 = new OracleCommand();
                                                                    readCommand3.Connection = BackOfficeConnection;
                                                                    // An empty NOTES is sent as an empty string, which
                                                                    // Oracle stores as NULL.
                                                                    string notes = string.IsNullOrEmpty(item["NOTES"].ToString()) ? "" : item["NOTES"].ToString();
                                                                    readCommand3.CommandText = "update xdd set stdcomment =:notes where docid=:docid and lineno=:lineno";
                                                                    readCommand3.Parameters.Add(new OracleParameter("@notes", notes));
                                                                    readCommand3.Parameters.Add(new OracleParameter("@docid", originDocId));
                                                                    readCommand3.Parameters.Add(new OracleParameter("@lineno", Lineno));
                                                                    BackOfficeConnection.Open();
                                                                    readCommand3.ExecuteNonQuery();
                                                                    BackOfficeConnection.Close();
                                                                }
                                                            }
                                                            finally

                                                            {
                                                                if (BackOfficeConnection != null)
                                                                {
                                                                    BackOfficeConnection.Dispose();
                                                                }
                                                            }
                                                            using (SqlCommand readCommand = new SqlCommand())
                                                            {
                                                                readCommand.Connection = MobileConnection;
                                                                // Unlike in the picking branch, ITEMSB is not
                                                                // changed here. Only the notes and the
                                                                // udt_xdd_mobile history are copied onto the origin
                                                                // mobile lines.
                                                                readCommand.CommandText = "update dod set Notes=@NOTES,Notes2=@InvoiceHistory where docid=@ID and stoid=@STOID";
                                                                // This branch matches mobile lines by string2, as
                                                                // the picking branch does.
                                                                readCommand.Parameters.Add(new SqlParameter("@ID", row["string2"].ToString()));
                                                                readCommand.Parameters.Add(new SqlParameter("@NOTES", item["NOTES"] == null ? DBNull.Value : item["NOTES"]));
                                                                readCommand.Parameters.Add(new SqlParameter("@InvoiceHistory", invoicingHistory));
                                                                readCommand.Parameters.Add(new SqlParameter("@STOID", item["STOID"]));
                                                                MobileConnection.Open();
                                                                readCommand.ExecuteNonQuery();
                                                                MobileConnection.Close();
                                                            }

                                                        }

                                                    }
                                                    // After the lines, the origin document's header
                                                    // history in udt_xid_mobile is extended, and its xid
                                                    // comment is replaced.
                                                    using (OracleConnection BackOfficeConnection = new Connection().BackOfficeOraConnection())
                                                    {
                                                        string excutionHistory = "";
                                                        using (OracleCommand readCommand = new OracleCommand())
                                                        {
                                                            readCommand.Connection = BackOfficeConnection;
                                                            readCommand.CommandText = "SELECT stringfield3 from udt_xid_mobile where docid=:docid";
                                                            readCommand.Parameters.Add(new OracleParameter("@docid", originDocId));
                                                            BackOfficeConnection.Open();

                                                            // A missing udt_xid_mobile row gives a null scalar,
                                                            // which is treated as an empty history. A DBNull
                                                            // value also gives an empty string through ToString.
                                                            excutionHistory = readCommand.ExecuteScalar()== null ? "" : readCommand.ExecuteScalar().ToString();
                                                            BackOfficeConnection.Close();

                                                        }


                                                        // Each entry is the new document's code, a colon,
                                                        // the row's SlmName and a slash, for example
                                                        // A-5-7:S1/. Apostrophes become spaces, and only the
                                                        // last 150 characters are kept.
                                                        excutionHistory = excutionHistory + tradCode + ":" + row["SlmName"] + "/";
                                                        excutionHistory = excutionHistory.Replace("'", " ");
                                                        excutionHistory = excutionHistory.Substring(Math.Max(0, excutionHistory.Length - 150));

                                                        using (OracleCommand readCommand = new OracleCommand())
                                                        {
                                                            readCommand.Connection = BackOfficeConnection;
                                                            // boolfield1 is cleared to 0 in the same statement
                                                            // that stores the new history.
                                                            readCommand.CommandText = "update udt_xid_mobile set boolfield1=0,stringfield3=:history where docid=:docid";
                                                            readCommand.Parameters.Add(new OracleParameter("@history", excutionHistory));
                                                            readCommand.Parameters.Add(new OracleParameter("@docid", originDocId));
                                                            BackOfficeConnection.Open();
                                                            readCommand.ExecuteNonQuery();
                                                            BackOfficeConnection.Close();
                                                        }
                                                        using (OracleCommand readCommand = new OracleCommand())
                                                        {
                                                            readCommand.Connection = BackOfficeConnection;
                                                            // An empty note becomes a single space, which Oracle
                                                            // keeps as a value, whereas an empty string would be
                                                            // stored as NULL.
                                                            string Notes = string.IsNullOrEmpty(row["Notes"].ToString()) ? " " : row["Notes"].ToString();
                                                            readCommand.CommandText = "update xid set  doccomment=:notes where docid=:docid";
                                                            readCommand.Parameters.Add(new OracleParameter("@notes", Notes));
                                                            readCommand.Parameters.Add(new OracleParameter("@docid", originDocId));
                                                            BackOfficeConnection.Open();
                                                            readCommand.ExecuteNonQuery();
                                                            BackOfficeConnection.Close();
                                                        }
                                                    }
                                                }

                                            }
                                            // Runs for every type, including documents whose
                                            // branch was skipped, marking the row sent again and
                                            // clearing String1. It is reached only if the branch
                                            // steps succeed.
                                            using (SqlCommand readCommand = new SqlCommand())
                                            {
                                                readCommand.Connection = MobileConnection;
                                                readCommand.CommandText = "Update DOC set SENT=1,String1=NULL where ID=@ID;";
                                                readCommand.Parameters.Add(new SqlParameter("@ID", row["ID"]));
                                                using (SqlDataAdapter readAdapter = new SqlDataAdapter(readCommand))
                                                {
                                                    DataTable UpdatedUserDt = new DataTable();
                                                    readAdapter.Fill(UpdatedUserDt);
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    // Failures from the send onward are logged under
                                    // SyncItemInvoice2 with the document ID. The loop then
                                    // continues, so one failing document does not stop the others.
                                    Console.WriteLine(e);
                                    SetError.NewError("SyncItemInvoice2", e.ToString() + "\nDOCID: " + row["ID"], e.Message);
                                }
                            }
                            }
                            finally
                            {
                            // If this restore throws, the exception goes to the catch below, and
                            // Active keeps the value 1.
                            using (OracleConnection BackOfficeConnection = new Connection().BackOfficeOraConnection())
                            {
                                OracleCommand readCommand = new OracleCommand();
                                OracleCommand readCommand2 = new OracleCommand();
                                readCommand2.Connection = BackOfficeConnection;
                                readCommand.Connection = BackOfficeConnection;
                                // Puts back the Active value read at the start. This runs even if
                                // a step outside the per-document catch fails.
                                readCommand.CommandText = "Update S01000.secusr Set Active = :active Where Name = :name";
                                readCommand.Parameters.Add(new OracleParameter("@active", active));
                                readCommand.Parameters.Add(new OracleParameter("@name", SenConnectionValues["Username"].ToString()));
                                BackOfficeConnection.Open();
                                readCommand.ExecuteNonQuery();
                                BackOfficeConnection.Close();
                            }
                            }
                        }
                        catch (Exception e)
                        {
                            // Catches failures that escape the per-document catch, such as the
                            // initial Active read, header loading and line loading. The task then
                            // completes normally, so the flag reset after the await is reached.
                            Console.WriteLine(e);
                            SetError.NewError("SyncItemInvoice3", e, e.Message);
                        }
                    });
                    // Cleared only after the background work has finished, so new calls do nothing
                    // for the whole run.
                    isItemInvoiceBusy = false;
                }
            }
            catch(Exception e)
            {
                // Logs anything escaping the awaited task under SyncItemInvoice4 and clears the
                // flag, so a later call is not turned away.
                Console.WriteLine(e);
                SetError.NewError("SyncItemInvoice4",e, e.Message);
                isItemInvoiceBusy = false;
            }
        }
    }
}
