/*
 * Turns pending warehouse documents into back-office commercial entries in a single pass over the
 * SYSTEM_WDOC_TOSEND view. For each row the method first decides whether the document is ready,
 * using the merge flags, the parent's status, the packing status and a fresh read of WDOC.sent. It
 * then collects lines from SYSTEM_WDOD_TOSEND into dtm and reshapes set items into dtDOD. Next it
 * builds a header, a trade entry, lines and their discount, lot and serial rows in a dataset from
 * the remote client, all tied together by the two new GUIDs df and df1. After FixDefaultValues and
 * the post call, a post with an empty error text leads to WDOC updates, links to earlier entries,
 * the optional zw_aftersales procedure and printing. The mobile connection conn is shared by every
 * WDOC query, so its Open and Close calls must stay paired.
 */
using System;

using System.Collections.Generic;

using System.Data;

using System.Data.SqlClient;

using System.Linq;

namespace TalriRel.Functions

{

    partial class GalaxySynchronisation

    {

        /// <summary>
        /// Posts every warehouse document waiting in SYSTEM_WDOC_TOSEND (types 0, 3 and 4) to the
        /// back office as one commercial entry. A document is posted as a sale when CustBOID is
        /// set, otherwise as a purchase. Each document is handled on its own: an error is logged
        /// and the loop goes on to the next row, and only a failure outside that loop stops the
        /// whole run.
        /// </summary>
        internal static void SendWMSComInvoices()

        {

            // Everything from the first query down to the set checks and the key on dtm sits
            // outside the per-document try at the posting step. An exception there, such as a
            // failed bool.Parse on a flag, lands in this catch, is logged as SyncWMSComInvoice3
            // and stops the processing of every remaining row.
            try

            {



                // ds only holds the WDOC table. The loop reads its rows back through the table
                // name, so the name given to dtwdoc and the name used in the foreach must stay
                // equal.
                DataSet ds = new DataSet();

                // dt is the Galaxy settings table. Only the SalesUserID of its first row is read,
                // when the user field of the header is filled. The table therefore needs at least
                // one row by then, or Rows[0] throws inside the per-document try.
                DataTable dt = Settings.ReadXml.Galaxy;

                // One mobile connection is shared by all the commands in this method. It is opened
                // and closed around each scalar query, and the data adapters open and close it
                // themselves. Every Open must therefore be matched by a Close before the next Fill
                // or Open, or that call throws because the connection is already open.
                using (SqlConnection conn = new Connections.Connection().MobileConnection())

                {

                // com is used only for this first read of pending documents. Every later query
                // gets a command of its own, so parameters never carry over from one query to the
                // next.
                SqlCommand com = new SqlCommand();

                com.Connection = conn;

                // Select * brings every column of the view, and the loop reads many of them by
                // name: the merge and wait flags, PDOCID, WDOTID, DOTBOID, CustBOID, SuppBOID, the
                // print fields and the STRING, NUMBER, DATE and BOOL header fields. If one of
                // these columns is missing from the view, the row indexer throws at its first use.
                // TrackingNumber is the only one checked first.
                com.CommandText = "Select * from SYSTEM_WDOC_TOSEND where Type in (0, 3, 4) ";

                SqlDataAdapter ad = new SqlDataAdapter(com);

                DataTable dtwdoc = new DataTable();

                // The loop finds the table in ds by this name, so the two must match.
                dtwdoc.TableName = "WDOC";

                // conn is still closed here, so Fill opens it for the query and closes it again
                // before the first explicit Open in the loop.
                ad.Fill(dtwdoc);

                // The key on ID lets rows be found by document ID. The rows are still visited in
                // the order the query returns them.
                dtwdoc.PrimaryKey = new DataColumn[] { dtwdoc.Columns["ID"] };

                ds.Tables.Add(dtwdoc);

                Console.WriteLine();

                // Each pending row gets a full pass of its own. Fresh tables, flags and IDs are
                // created inside the loop body, and only conn and the settings tables carry over
                // from one row to the next.
                foreach (DataRow row in ds.Tables["WDOC"].Rows)

                {



                    // dtm collects the raw lines from SYSTEM_WDOD_TOSEND for this document. At
                    // most one of the four line queries below fills it, depending on the merge
                    // flags. The set handling then reads it and edits some of its rows in place.
                    DataTable dtm = new DataTable();

                    // bool.Parse throws on DBNull, so these three merge flags must never be null
                    // in the view. WaitPkg below is the only flag that treats an empty value as
                    // false.
                    bool MergeWDocs = bool.Parse(row["MergeWDocs"].ToString());

                    // The three merge flags are later tested in a fixed order: MergeWDocs comes
                    // before MergeByBranch, and MergeByBranch comes before MergeByWorkflow. A row
                    // with several flags set follows only the first one that is true.
                    bool MergeByBranch = bool.Parse(row["MergeByBranch"].ToString());

                    bool MergeByWorkflow = bool.Parse(row["MergeByWorkflow"].ToString());



                    // For example, a NULL WaitPkg becomes "" and gives false, and "True" gives
                    // true. Any other non-empty text still throws in bool.Parse.
                    bool WaitPkg = !string.IsNullOrEmpty(row["WaitPkg"].ToString()) && bool.Parse(row["WaitPkg"].ToString());

                    // status keeps "0" when MergeWDocs is false. The readiness test then ignores
                    // it, because the second half of that test is true whenever MergeWDocs is
                    // false.
                    string status = "0";

                    // PkgDocStatus stays "0" when WaitPkg is set but neither this type nor the
                    // parent's type has ToPkg. Such a document fails the readiness test on every
                    // run until one of those settings or links changes.
                    string PkgDocStatus = "0";

                    // issent starts false, but the WDOC read below overwrites it on every
                    // iteration before it is used.
                    bool issent = false;

                    // Only MergeWDocs needs the parent's status. It is fetched here, and later the
                    // merged lines are read only when that status is "2".
                    if (MergeWDocs || MergeByBranch || MergeByWorkflow)

                    {

                        // Only the MergeWDocs case runs a query inside this block. With
                        // MergeByBranch or MergeByWorkflow alone nothing is read here, and status
                        // stays "0".
                        if (MergeWDocs)

                        {

                            SqlCommand com1 = new SqlCommand();

                            com1.Connection = conn;

                            // For MergeWDocs, the status of the parent's own WDOC row decides
                            // whether its children may be posted together.
                            com1.CommandText = "select status from wdoc where id=@PDOCID";

                            com1.Parameters.Add(new SqlParameter("@PDOCID", row["PDOCID"]));



                            // ExecuteScalar needs an open connection, unlike the adapters. Every
                            // scalar query on conn is therefore wrapped in its own Open and Close.
                            conn.Open();

                            // ExecuteScalar returns null when no parent WDOC row exists, and
                            // ToString then throws. That throw is caught by the outer catch and
                            // ends the whole run, not just this document.
                            status = com1.ExecuteScalar().ToString();

                            conn.Close();

                        }

                    }



                    // Each query gets a new command, so every parameter list binds only its own
                    // @ID or @PDOCID.
                    SqlCommand com2 = new SqlCommand();

                    com2.Connection = conn;

                    com2.CommandText = "select sent from wdoc where id=@ID";

                    com2.Parameters.Add(new SqlParameter("@ID", row["ID"]));

                    // The sent flag is read again from WDOC instead of being taken from the view
                    // row. An earlier document in this same run may have been merged into one
                    // entry that already marked this document as sent.
                    conn.Open();

                    // bool.Parse accepts the "True" or "False" text of the bit value. A NULL sent
                    // value becomes an empty string and throws, and a missing WDOC row gives a
                    // null result whose ToString throws. Both land in the outer catch.
                    issent = bool.Parse(com2.ExecuteScalar().ToString());

                    conn.Close();



                    // When WaitPkg is set, the document waits until its packing document reaches
                    // status 2. The package is looked up through this document's own type (ToPkg)
                    // first, and otherwise through the parent document's type.
                    if (WaitPkg)

                    {

                        // TopPkg is true when this document's own type has ToPkg set, and ThisPkg
                        // when the parent document's type has it. They are read separately so that
                        // the status lookup can choose whose package to check.
                        bool TopPkg = false;

                        bool ThisPkg = false;



                        SqlCommand comPkg = new SqlCommand();

                        comPkg.Connection = conn;

                        comPkg.CommandText = "select ToPkg from wdot where id=@WDOTID";

                        comPkg.Parameters.Add(new SqlParameter("@WDOTID", row["WDOTID"]));

                        conn.Open();

                        // A NULL ToPkg on the type throws in bool.Parse, so the WDOT column must
                        // hold 0 or 1 for every type used with WaitPkg.
                        TopPkg = bool.Parse(comPkg.ExecuteScalar().ToString());

                        conn.Close();



                        // With no parent, ThisPkg stays false and only this document's own package
                        // can release it.
                        if (!string.IsNullOrEmpty(row["PDOCID"].ToString()))

                        {

                            SqlCommand comw = new SqlCommand();

                            comw.Connection = conn;

                            // The subquery finds the parent's type through WDOC and reads that
                            // type's ToPkg. If the parent row is missing, ExecuteScalar returns
                            // null and ToString throws.
                            comw.CommandText = "select ToPkg from wdot where id=(select WDOTID FROM WDOC WHERE ID=@PDOCID)";

                            comw.Parameters.Add(new SqlParameter("@PDOCID", row["PDOCID"]));

                            conn.Open();

                            ThisPkg = bool.Parse(comw.ExecuteScalar().ToString());

                            conn.Close();

                        }



                        // When both TopPkg and ThisPkg are true, only this document's own package
                        // is checked. The parent's package is used only when this document's own
                        // type has no ToPkg.
                        if (TopPkg)

                        {

                            SqlCommand comStatPkg = new SqlCommand();

                            comStatPkg.Connection = conn;

                            // The join goes from the package through LinkPkgWDOC to this document.
                            // top(1) keeps a single status even when several packages are linked,
                            // and a value of 2 from that one row releases the document.
                            comStatPkg.CommandText = "select top(1)status from pkgdoc a inner join LinkPkgWDOC b on a.ID=b.PkgDocID where b.WDOCID=@ID";

                            comStatPkg.Parameters.Add(new SqlParameter("@ID", row["ID"]));

                            conn.Open();

                            var x = comStatPkg.ExecuteScalar();

                            // No linked package gives "0", so the document is skipped until a
                            // later run finds the package at status 2.
                            PkgDocStatus = (x == null) ? "0" : x.ToString();

                            conn.Close();



                        }

                        else if	(ThisPkg)

                        {

                            SqlCommand comStatPkg = new SqlCommand();

                            comStatPkg.Connection = conn;

                            // Here the link is looked up by the parent's ID, so the parent's
                            // packing document decides whether this child may be posted. A missing
                            // link gives "0", as in the branch above.
                            comStatPkg.CommandText = "select top(1)status from pkgdoc a inner join LinkPkgWDOC b on a.ID=b.PkgDocID where b.WDOCID=@PDOCID";

                            comStatPkg.Parameters.Add(new SqlParameter("@PDOCID", row["PDOCID"]));

                            conn.Open();

                            var x = comStatPkg.ExecuteScalar();

                            PkgDocStatus = (x == null) ? "0" : x.ToString();

                            conn.Close();

                        }

                    }

                    // A document that is not sent yet is built here, a merged one only once its
                    // parent's status is "2". Sent documents fall through and nothing happens to them.
                    if ((!WaitPkg || PkgDocStatus == "2") && (!MergeWDocs || status == "2"))

                    {

                        // A document already marked as sent skips everything below, including the
                        // set checks, and the loop moves on. It may have been marked by its own
                        // earlier post or by a merged post of a sibling.
                        if (issent == false)

                        {

                            if (MergeWDocs == false)

                            {

                                // MergeByBranch collects the lines of every sibling document that
                                // shares this PDOCID and back-office document type, so all of them
                                // post as a single entry.
                                if (MergeByBranch == true)

                                {

                                    using (var cmd = new SqlCommand())

                                    {

                                        cmd.Connection = conn;

                                        // The subquery picks sibling documents that have the same
                                        // PDOCID, a type with MergeByBranch, no deleted flag, an
                                        // active series and type pair in wsed, and a back-office
                                        // type equal to this row's DOTBOID. The join to WDOC adds
                                        // the header columns, and WDOCBOID carries the current
                                        // entry ID of each line. There is no sent filter, so the
                                        // lines of siblings that were already posted are read
                                        // again.
                                        cmd.CommandText = "select *,STOBOID as BOID,WDOC.BOID as WDOCBOID from SYSTEM_WDOD_TOSEND " +

                                                          " inner join WDOC on WDOC.ID= WDOCID " +

                                                          "Where WDOCID in (select wdoc.id from wdoc " +

                                                          "inner join WDOT on wdoc.WDOTID = WDOT.ID " +

                                                          "inner join WSER on wdoc.WSERID = WSER.ID " +

                                                          "inner join wsed on wsed.WSERID = wser.id " +

                                                          "and wsed.wdotid = wdoc.wdotid and wsed.active=1 where pdocid=@PDOCID AND WDOT.MergeByBranch=1 and wdoc.deleted=0" +

                                                          " and wsed.BODOTID=@BODOTID) " +

                                                          " and (IsSet is null or isSet=0) order by SYSTEM_WDOD_TOSEND.id";

                                        // row["DOTBOID"] binds this document's back-office type,
                                        // and every sibling included must have the same type on
                                        // its wsed link.
                                        cmd.Parameters.Add(new SqlParameter("@PDOCID", row["PDOCID"]));

                                        cmd.Parameters.Add(new SqlParameter("@BODOTID", row["DOTBOID"]));

                                        using (var da = new SqlDataAdapter(cmd))

                                        {

                                            // The name WDOD is set before Fill, and the later
                                            // clones of dtm copy it.
                                            dtm.TableName = "WDOD";

                                            // The lines of all siblings land in one dtm, ordered
                                            // by line ID across documents.
                                            da.Fill(dtm);

                                        }

                                    }



                                    // Siblings that were already sent point to an entry posted
                                    // earlier. That entry is deleted in the back office, so the
                                    // new combined entry replaces it rather than duplicating its
                                    // lines.
                                    DataTable dtsent = new DataTable();

                                    using (var cmd = new SqlCommand())

                                    {

                                        cmd.Connection = conn;

                                        // This query repeats the sibling filter but keeps only
                                        // siblings with sent=1. It returns their old entry ID in
                                        // column 0 and their WDOC ID in column 1, and the loop
                                        // below reads both by position.
                                        cmd.CommandText = "select wdoc.BOID,wdoc.ID from wdoc " +

                                                          "inner join WDOT on wdoc.WDOTID = WDOT.ID " +

                                                          "inner join WSER on wdoc.WSERID = WSER.ID " +

                                                          "inner join wsed on wsed.WSERID = wser.id " +

                                                          "and wsed.wdotid = wdoc.wdotid and wsed.active=1 where pdocid=@PDOCID AND WDOT.MergeByBranch=1 and wdoc.deleted=0 and wdoc.sent=1 and wsed.BODOTID=@BODOTID";

                                        cmd.Parameters.Add(new SqlParameter("@BODOTID", row["DOTBOID"]));

                                        cmd.Parameters.Add(new SqlParameter("@PDOCID", row["PDOCID"]));

                                        using (var da = new SqlDataAdapter(cmd))

                                        {

                                            da.Fill(dtsent);

                                        }

                                    }

                                    // Each sent sibling is handled alone, so a failure to delete
                                    // one entry does not stop the deletion of the others.
                                    foreach (DataRow rowsent in dtsent.Rows)

                                    {

                                        // An empty BOID means the sibling never reached the back
                                        // office, so there is nothing to delete for it.
                                        if (!string.IsNullOrEmpty(rowsent[0].ToString()))

                                        {

                                            int count = 0;

                                            // The existence check runs on a separate back-office
                                            // connection, opened and closed around the single
                                            // count query.
                                            using (var connection = new Connections.Connection().BackOfficeConnection())

                                            {

                                                using (var command = new SqlCommand())

                                                {

                                                    command.Connection = connection;

                                                    // The count runs against the back office's own entry
                                                    // table, matching the old entry ID as text.
                                                    command.CommandText = "select count(*) from GXCOMMERCIALENTRY where gxid=@gxid;";

                                                    command.Parameters.Add(new SqlParameter("@gxid", rowsent[0].ToString()));



                                                    connection.Open();

                                                    // count(*) always returns one row, so ExecuteScalar
                                                    // gives a number here for int.Parse.
                                                    count = int.Parse(command.ExecuteScalar().ToString());

                                                    connection.Close();

                                                }

                                            }

                                            // The delete runs only when the entry still exists in
                                            // GXCOMMERCIALENTRY, so an entry that was already
                                            // removed is not deleted a second time.
                                            if (count > 0)

                                            {

                                                try

                                                {

                                                    // A new remote client is created for each deletion
                                                    // from a fresh channel and cookie. The using block
                                                    // disposes it before the next sibling is handled.
                                                    using (DalreTix.Sand.RemoteExt.lormetroClient client = DalreTix.Sand.RemoteExt.lormetroClient.GetInstance(DalreTix.Sand.RemoteExt.lormetroClient.GetCookie(new Connections.Connection().InitSLChannel())))

                                                    {

                                                        client.Check();

                                                        // IdentityFields is filled here but never passed to
                                                        // DbDeleteByID.
                                                        List<int> IdentityFields = new List<int>();

                                                        IdentityFields.Add(0);

                                                        IdentityFields.Add(5);

                                                        // The delete targets the old entry by its ID exactly
                                                        // as it is stored in that sibling's WDOC.BOID.
                                                        client.DbDeleteByID("Galaxy.CommercialEntry", rowsent[0].ToString());

                                                    }

                                                }

                                                catch (Exception ex)

                                                {

                                                    // The log names the sibling's WDOC ID from column 1,
                                                    // not the current row's ID, so the failing sibling
                                                    // can be traced.
                                                    SetError.NewError("Failed To Delete WDOC", ex.ToString() + "\nWDOCID: " + rowsent[1].ToString(), ex.Message + "\nWDOCID: " + rowsent[1].ToString());

                                                    // If the old entry cannot be deleted, that sibling's
                                                    // lines are dropped from the new entry so its items
                                                    // are not posted twice. WDOCID is read as decimal,
                                                    // so the column must be numeric.
                                                    foreach (var rowr in dtm.AsEnumerable().Where(x => x.Field<decimal>("WDOCID").ToString() == rowsent[1].ToString()).ToList())

                                                    {

                                                        rowr.Delete();

                                                    }

                                                    // AcceptChanges removes the rows marked by Delete
                                                    // from dtm for good. Without it they would stay as
                                                    // deleted rows, and the later Field reads over dtm
                                                    // would throw on them.
                                                    dtm.AcceptChanges();

                                                }

                                            }

                                        }

                                    }



                                }

                                else if (MergeByWorkflow == true)

                                {

                                    // MergeByWorkflow groups documents by the first document of
                                    // their workflow chain. GetFirstWDOCIDFromWDOC returns that
                                    // first ID, and 0 or null means there is no chain.
                                    string FirstID = "";

                                    using (var cmd1 = new SqlCommand())

                                    {

                                        cmd1.Connection = conn;

                                        // The scalar function gets this document's ID and returns
                                        // the ID of the first document in its chain. That value
                                        // becomes the key both for the line query and for the list
                                        // of sent documents.
                                        cmd1.CommandText = "select [dbo].[GetFirstWDOCIDFromWDOC](@FirstID)";

                                        cmd1.Parameters.Add(new SqlParameter("@FirstID", row["ID"]));

                                        conn.Open();

                                        object x = null;

                                        x = cmd1.ExecuteScalar();

                                        // A SQL NULL comes back as DBNull, which passes the null
                                        // test but becomes an empty string, so FirstID stays
                                        // empty. A result of 0 is excluded by the inner test. For
                                        // example, 0 and NULL both leave FirstID empty, while 1234
                                        // sets it to "1234".
                                        if (x != null)

                                            if (x.ToString() != "0")

                                                FirstID = x.ToString();

                                        // conn is closed before the skip below, so the next
                                        // document starts with the shared connection closed.
                                        conn.Close();

                                    }

                                    // With no chain root, the document is skipped for this run
                                    // without logging an error.
                                    if (string.IsNullOrEmpty(FirstID))

                                        continue;



                                    // cmd2 gets its own parameters. FirstID is the same string
                                    // that the list of sent documents below uses.
                                    using (var cmd2 = new SqlCommand())

                                    {

                                        cmd2.Connection = conn;

                                        // The group is every document whose chain root equals
                                        // FirstID, whose type has MergeByWorkflow, that is not
                                        // deleted, and whose active wsed link has this row's
                                        // back-office type. The function is evaluated for each
                                        // candidate WDOC row inside the subquery.
                                        cmd2.CommandText = "select *,STOBOID as BOID,WDOC.BOID as WDOCBOID from SYSTEM_WDOD_TOSEND " +

                                                           " inner join WDOC on WDOC.ID= WDOCID " +

                                                          "Where WDOCID in (select wdoc.id from wdoc " +

                                                          "inner join WDOT on wdoc.WDOTID = WDOT.ID " +

                                                          "inner join WSER on wdoc.WSERID = WSER.ID " +

                                                          "inner join wsed on wsed.WSERID = wser.id " +

                                                          "and wsed.wdotid = wdoc.wdotid and wsed.active=1 where [dbo].[GetFirstWDOCIDFromWDOC](wdoc.ID)=@EntoliID AND WDOT.MergeByWorkflow=1 and wdoc.deleted=0 and wsed.BODOTID=@BODOTID" +

                                                          ") " +

                                                          " and (IsSet is null or isSet=0) order by SYSTEM_WDOD_TOSEND.id";

                                        cmd2.Parameters.Add(new SqlParameter("@EntoliID", FirstID));

                                        cmd2.Parameters.Add(new SqlParameter("@BODOTID", row["DOTBOID"]));

                                        using (var da = new SqlDataAdapter(cmd2))

                                        {

                                            dtm.TableName = "WDOD";

                                            da.Fill(dtm);

                                        }

                                    }



                                   

                                        // This mirrors the MergeByBranch cleanup: entries already
                                        // posted for the same workflow root are deleted so the new
                                        // combined entry can replace them.
                                        DataTable dtsent = new DataTable();

                                        using (var cmd = new SqlCommand())

                                        {

                                            cmd.Connection = conn;

                                        // Unlike the line query, this one keeps only documents
                                        // with sent=1, so it yields the entries to remove before
                                        // the new combined entry is posted.
                                        cmd.CommandText = "select wdoc.BOID,wdoc.ID from wdoc " +

                   "inner join WDOT on wdoc.WDOTID = WDOT.ID " +

                   "inner join WSER on wdoc.WSERID = WSER.ID " +

                   "inner join wsed on wsed.WSERID = wser.id " +

                   "and wsed.wdotid = wdoc.wdotid and wsed.active=1 where [dbo].[GetFirstWDOCIDFromWDOC](wdoc.ID)=@EntoliID AND WDOT.MergeByWorkflow=1 and wdoc.sent=1 and wdoc.deleted=0 and wsed.BODOTID=@BODOTID";



                                        cmd.Parameters.Add(new SqlParameter("@BODOTID", row["DOTBOID"]));



                                        cmd.Parameters.Add(new SqlParameter("@EntoliID", FirstID));

                                            using (var da = new SqlDataAdapter(cmd))

                                            {

                                                da.Fill(dtsent);

                                            }

                                        }

                                        foreach (DataRow rowsent in dtsent.Rows)

                                        {

                                            if (!string.IsNullOrEmpty(rowsent[0].ToString()))

                                            {

                                                int count = 0;

                                                using (var connection = new Connections.Connection().BackOfficeConnection())

                                                {

                                                    using (var command = new SqlCommand())

                                                    {

                                                        command.Connection = connection;

                                                        command.CommandText = "select count(*) from GXCOMMERCIALENTRY where gxid=@gxid;";

                                                        command.Parameters.Add(new SqlParameter("@gxid", rowsent[0].ToString()));



                                                        connection.Open();

                                                        count = int.Parse(command.ExecuteScalar().ToString());

                                                        connection.Close();

                                                    }

                                                }

                                                if (count > 0)

                                                {

                                                    try

                                                    {

                                                        using (DalreTix.Sand.RemoteExt.lormetroClient client = DalreTix.Sand.RemoteExt.lormetroClient.GetInstance(DalreTix.Sand.RemoteExt.lormetroClient.GetCookie(new Connections.Connection().InitSLChannel())))

                                                        {

                                                            client.Check();

                                                            List<int> IdentityFields = new List<int>();

                                                            IdentityFields.Add(0);

                                                            IdentityFields.Add(5);

                                                            client.DbDeleteByID("Galaxy.CommercialEntry", rowsent[0].ToString());

                                                        }

                                                    }

                                                    catch (Exception ex)

                                                    {

                                                        SetError.NewError("Failed To Delete WDOC", ex.ToString() + "\nWDOCID: " + rowsent[1].ToString(), ex.Message + "\nWDOCID: " + rowsent[1].ToString());

                                                        foreach (var rowr in dtm.AsEnumerable().Where(x => x.Field<decimal>("WDOCID").ToString() == rowsent[1].ToString()).ToList())

                                                        {

                                                            rowr.Delete();

                                                        }

                                                        dtm.AcceptChanges();

                                                    }

                                                }

                                            }

                                        }

                                    



                                }

                                else

                                {

                                // When no merge flag applies, only this document's own lines are
                                // read. Rows with IsSet set are left out here and in every other
                                // branch.
                                using (var cmd = new SqlCommand())

                                {

                                    cmd.Connection = conn;

                                    // Only this document's lines are read here. STOBOID is also
                                    // exposed as BOID, which the item lookup in the unmerged path
                                    // reads.
                                    cmd.CommandText = "select *,STOBOID as BOID from SYSTEM_WDOD_TOSEND Where WDOCID=@WDOCID and (IsSet is null or isSet=0) order by id";

                                    cmd.Parameters.Add(new SqlParameter("@WDOCID", row["ID"]));

                                    using (var da = new SqlDataAdapter(cmd))

                                    {

                                        dtm.TableName = "WDOD";

                                        da.Fill(dtm);

                                    }

                                }

                                }

                            }

                            else

                            {

                                // MergeWDocs posts all lines under the parent only once the
                                // parent's status is "2". With any other status dtm stays empty
                                // and no lines are added.
                                if (status == "2")

                                {

                                    using (var cmd = new SqlCommand())

                                    {

                                        cmd.Connection = conn;

                                        // Every non-deleted child of the parent contributes its
                                        // lines, whatever its own merge flags, sent state or
                                        // back-office type.
                                        cmd.CommandText = "select *,STOBOID as BOID from SYSTEM_WDOD_TOSEND Where WDOCID in (select id from wdoc where pdocid=@PDOCID and wdoc.deleted=0) "+

                                            " and (IsSet is null or isSet=0) order by id";

                                        cmd.Parameters.Add(new SqlParameter("@PDOCID", row["PDOCID"]));

                                        using (var da = new SqlDataAdapter(cmd))

                                        {

                                            dtm.TableName = "WDOD";

                                            da.Fill(dtm);

                                        }

                                    }

                                }

                            }

                        // dtDOD receives the final lines to post. The rows that have a PARENTID
                        // are set components and are kept as they are. The rows with no SETID are
                        // the candidates for set headers.
                        DataTable dtDOD = dtm.Clone();

                        // dtMore holds references to the rows of dtm, not copies. A row that is
                        // also in dtMain therefore carries the edited ITEMS, ITEMSSPECIAL and BOID
                        // when it is imported into dtDOD.
                        List<DataRow> dtMore = dtm.AsEnumerable().Where(x => x.Field<Int64?>("PARENTID") != null).ToList();

                        // Field<decimal?> requires SETID to be a decimal column. A row with any
                        // SETID value, including 0, is left out of dtMain.
                        List<DataRow> dtMain = dtm.AsEnumerable().Where(x => x.Field<decimal?>("SETID") == null).ToList();



                        // errorset gathers one line of text for each failed set check on the whole
                        // document. The document reaches posting only if it is still empty after
                        // the checks.
                        string errorset = "";

                        // drMain has the same columns as dtm. It receives copies of the dtMain
                        // rows with their edited values, and the part checks and set lines below
                        // read from it, not from dtm.
                        DataTable drMain = dtm.Clone();

                        // The dtMain rows are processed in dtm order. setrow is a reference into
                        // dtm, so the edits below change the dtm row itself.
                        foreach (DataRow setrow in dtMain)

                        {

                            // The ID test imports each ID into drMain at most once, even if it
                            // appears in several dtm rows. ID must be a non-null bigint, because
                            // Field<Int64> reads it.
                            if (drMain.AsEnumerable().Where(x => x.Field<Int64>("ID") == long.Parse(setrow["ID"].ToString())).Count() == 0)

                            {

                                // With the default quantity of 1, ITEMSSPECIAL ends up equal to
                                // ITEMS. For example, ITEMS 12 gives 12.
                                double quantity = 1;

                                string stoboid = "";

                                // A row's ITEMS becomes the sum of the ITEMS of its child rows.
                                // PARENTID is read as a nullable Int64 (null on a line with no parent)
                                // while ITEMS is read as decimal, so the column types must match
                                // exactly or Field<T> throws.
                                setrow["ITEMS"] = dtm.AsEnumerable().Where(x => x.Field<Int64?>("PARENTID") == long.Parse(setrow["ID"].ToString())).Sum(x => x.Field<decimal>("ITEMS"));

                                // Each row opens its own mobile connection for the setsto lookup,
                                // so conn is not touched during the set checks.
                                using (var conn1 = new Connections.Connection().MobileConnection())

                                {

                                    var cmd1 = new SqlCommand();

                                    cmd1.Connection = conn1;

                                    // The join with sto on the set ID returns the number of units
                                    // of this component in the set and the set item's own BOID,
                                    // read by position as columns 0 and 1.
                                    cmd1.CommandText = "Select quantity, boid from setsto inner join sto on sto.id = setsto.setid where setid=@setid and stoid=@stoid";

                                    // SETID and STOID are passed as strings. An empty SETID finds
                                    // no setsto row.
                                    cmd1.Parameters.Add(new SqlParameter("@setid", setrow["SETID"].ToString()));

                                    cmd1.Parameters.Add(new SqlParameter("@stoid", setrow["STOID"].ToString()));

                                    DataTable dtqty = new DataTable();

                                    using (SqlDataAdapter ad1 = new SqlDataAdapter(cmd1))

                                    {

                                        ad1.Fill(dtqty);

                                    }

                                    // Only the first setsto row is used when several rows match
                                    // the pair.
                                    if (dtqty != null && dtqty.Rows.Count > 0)

                                    {

                                        // setsto.quantity is how many units of this component one
                                        // set contains. If no setsto row is found, the defaults
                                        // are quantity 1 and an empty BOID.
                                        quantity = double.Parse(dtqty.Rows[0][0].ToString());

                                        stoboid = dtqty.Rows[0][1].ToString();

                                    }

                                    

                                    conn1.Close();

                                }

                                // The number of whole sets is the component quantity divided by
                                // units per set. For example, 12 units with 4 per set gives 3
                                // sets.
                                setrow["ITEMSSPECIAL"] = double.Parse(setrow["ITEMS"].ToString()) / quantity;

                                setrow["BOID"]= stoboid;

                                // ImportRow copies the row with its edited ITEMS, ITEMSSPECIAL and
                                // BOID into drMain. Later changes to the drMain copy do not touch
                                // dtm.
                                drMain.ImportRow(setrow);

                                

                            }

                        }

                        // Each row in drMain is checked twice. The set must have as many active
                        // pieces as the row has children in drMain, and the row's set count must
                        // equal that of the row its PARENTID names.
                        foreach (DataRow part in drMain.Rows)

                        {

                            double original = 0;

                            // Each part is checked against the set count of its parent. First
                            // throws when the parent row is not in drMain.
                            original = double.Parse(drMain.AsEnumerable().Where(x => x.Field<Int64>("ID") == (long)part["PARENTID"]).First()["ITEMSSPECIAL"].ToString());



                            using (var conn1 = new Connections.Connection().MobileConnection())

                            {

                                var cmd1 = new SqlCommand();

                                cmd1.Connection = conn1;

                                // Only active setsto rows count, so an inactive piece is neither
                                // expected nor required on the document.
                                cmd1.CommandText = "Select count(*) from setsto where setid=@setid and active=1";

                                cmd1.Parameters.Add(new SqlParameter("@setid", part["SETID"].ToString()));



                                conn1.Open();

                                int count = int.Parse(cmd1.ExecuteScalar().ToString());

                                conn1.Close();



                                // Children are counted in drMain, so only rows that were copied
                                // there count. The cast to long requires ID to hold a bigint
                                // value.
                                int subcount = drMain.AsEnumerable().Where(x => x.Field<Int64>("PARENTID") == (long)part["ID"]).Count();



                                // The set must list exactly as many active pieces as this document
                                // has children. Any missing piece is added to errorset.
                                if (count != subcount)

                                {

                                    // The command text is swapped but the @setid parameter stays
                                    // attached, so the description comes from the set item's own
                                    // sto row.
                                    cmd1.CommandText = "Select code + ' - ' + notes as DESCR from sto where id=@setid";

                                    conn1.Open();

                                    // With the SQL Server default settings, a NULL code or notes
                                    // makes the concatenation NULL. DBNull then becomes an empty
                                    // string and the message ends after its fixed text.
                                    string c = (cmd1.ExecuteScalar().ToString());

                                    conn1.Close();

                                    // The message text is fixed, and only the set item's code and
                                    // notes are appended, one line for each failed check.
                                    errorset += "Λείπουν κομμάτια από το σετ-είδος " + c + Environment.NewLine;

                                }

                                // Every piece must give the same number of sets as its parent. For
                                // example, pieces giving 3 and 2.5 sets fail this check.
                                if (original != (double.Parse(part["ITEMSSPECIAL"].ToString())))

                                {

                                    cmd1.CommandText = "Select code + ' - ' + notes as DESCR from sto where id=@setid";

                                    conn1.Open();

                                    string c = (cmd1.ExecuteScalar().ToString());

                                    conn1.Close();

                                    // One set item can add both messages: one for a missing piece
                                    // and one for a wrong quantity.
                                    errorset += "Δεν είναι σωστές οι ποσότητες στα κομμάτια του είδους-σετ " + c + Environment.NewLine;

                                }

                            }

                        }

                        // Posting happens only when all set checks pass. Otherwise the errors are
                        // logged and the document waits for the next run.
                        if (string.IsNullOrEmpty(errorset))

                        {

                            // Component rows go into dtDOD first. The ID test below then keeps a
                            // row that is both a component and in drMain from being added twice.
                            foreach (DataRow x in dtMore)

                                dtDOD.ImportRow(x);

                            foreach (DataRow part in drMain.Rows)

                            {

                                // A part becomes a line only if it is not already in dtDOD. Such a
                                // part is posted as its set item, with its quantity set to the
                                // number of sets.
                                if (dtDOD.AsEnumerable().Where(x => x.Field<Int64>("ID") == (long)part["ID"]).Count() == 0)

                                {

                                    // The line is rewritten as the set item itself. For a row with
                                    // ITEMSSPECIAL 3, ITEMS becomes 3, ITEMSSPECIAL becomes 0 and
                                    // STOID becomes the SETID, and the copy added to dtDOD carries
                                    // these values.
                                    part["ITEMS"] = part["ITEMSSPECIAL"];

                                    part["ITEMSSPECIAL"] = 0;

                                    part["STOID"] = part["SETID"];

                                    dtDOD.ImportRow(part);

                                }

                            }

                        }

                        else

                        {

                            // The log carries all the collected messages plus the WDOC ID.
                            // continue skips posting without marking anything, so the same
                            // document is checked again on the next run.
                            SetError.NewError("SyncWMSComInvoice", errorset + "\nWDOCID: " + row["ID"].ToString(), errorset);

                            continue;

                        }



                        // The key on ID requires unique IDs in dtm. A repeated ID throws here, and
                        // this line is still outside the per-document try.
                        dtm.PrimaryKey = new DataColumn[] { dtm.Columns["ID"] };

                        // The try begins only after the lines have been gathered and checked. It
                        // covers the remote calls, the back-office lookups, the post and every
                        // step that follows it.
                        try

                        {

                            // One remote client serves every back-office call for this document,
                            // from the master reads through the post to the print order. The using
                            // block disposes it at the end.
                            using (DalreTix.Sand.RemoteExt.lormetroClient client = DalreTix.Sand.RemoteExt.lormetroClient.GetInstance(DalreTix.Sand.RemoteExt.lormetroClient.GetCookie(new Connections.Connection().InitSLChannel())))

                            {

                                // Check is called before any other use of the client, as in the
                                // deletion blocks above.
                                client.Check();

                                // reference is assigned in both branches below, so the trader read
                                // can always use it.
                                string reference;

                                // df becomes the new commercial entry ID and df1 its trade entry
                                // ID. These same IDs are later written back to WDOC and used for
                                // linking and printing.
                                string df = System.Guid.NewGuid().ToString();

                                string df1 = System.Guid.NewGuid().ToString();

                                // dm1 holds the HTML table for the e-mail layout. It starts empty
                                // and grows only when ISEMAIL is true.
                                string dm1 = string.Empty;



                                // FormTypes is keyed by BOID so that Rows.Contains can test
                                // whether this document type uses the alternative e-mail table
                                // layout.
                                DataTable formtypesct = Settings.ReadXml.Settings.Tables["FormTypes"];

                                // The key is set again for each document. It requires unique BOID
                                // values in FormTypes, or the assignment throws.
                                formtypesct.PrimaryKey = new DataColumn[] { formtypesct.Columns["BOID"] };



                                DataSet tdata1 = new DataSet(); //create ds for the commercial entry

                                DataSet gxdefi = new DataSet(); //create ds for master item

                                DataSet tdata = new DataSet(); //create ds for master commentry type

                                // gxdef receives the trader master, read with the trader ID of the
                                // customer or supplier. Its gxTrader, gxCustomer and gxSupplier
                                // tables feed the header.
                                DataSet gxdef = new DataSet();



                                // newrow is reused for every row built below. Each NewRow call
                                // replaces it after the previous row has been added to its table.
                                DataRow newrow;



                                // A non-empty CustBOID selects the customer path here and
                                // PostSales at the end. The same test is repeated there, so the
                                // two stay in step.
                                if (!string.IsNullOrEmpty(row["CustBOID"].ToString()))

                                {

                                    using (var connection = new Connections.Connection().BackOfficeConnection())

                                    {

                                        using (var command = new SqlCommand())

                                        {

                                            command.Connection = connection;

                                            // GXTRDRID links a customer record to its trader
                                            // record. reference holds it for the trader master
                                            // read that follows.
                                            command.CommandText = "select GXTRDRID from GXCUSTOMER where gxid=@gxid;";

                                            command.Parameters.Add(new SqlParameter("@gxid", row["CustBOID"].ToString().ToUpper()));



                                            connection.Open();

                                            // A null result, meaning no matching customer or
                                            // supplier, makes ToString throw. That is caught per
                                            // document and logged as SyncWMSComInvoice2.
                                            reference = command.ExecuteScalar().ToString().ToUpper();

                                            connection.Close();

                                        }

                                    }

                                }

                                else

                                {

                                    using (var connection = new Connections.Connection().BackOfficeConnection())

                                    {

                                        using (var command = new SqlCommand())

                                        {

                                            command.Connection = connection;

                                            // Without a CustBOID the supplier is used. An empty
                                            // SuppBOID finds no supplier row, and ToString on the
                                            // null result throws; the error is logged as
                                            // SyncWMSComInvoice2.
                                            command.CommandText = "select GXTRDRID from GXSUPPLIER where gxid=@gxid;";

                                            command.Parameters.Add(new SqlParameter("@gxid", row["SuppBOID"].ToString().ToUpper()));



                                            connection.Open();

                                            reference = command.ExecuteScalar().ToString().ToUpper();

                                            connection.Close();

                                        }

                                    }

                                }

                                // The trader master is read with the upper-cased trader ID, and
                                // the header takes its IDs from the tables returned.
                                gxdef = client.DbGetMasterByID("Galaxy.Trader", reference);





                                // The entry-type master for this document's back-office type
                                // supplies the gxCommentrytype row for the header. It also
                                // supplies gxCoetCompProperties, whose lot and serial tracking
                                // values decide which lot and serial rows are made.
                                tdata = client.DbGetMasterByID("Galaxy.COMMENTRYTYPE", row["DotBOID"].ToString().ToUpper());



                                // DbNewMaster returns an empty commercial entry dataset. Table 0
                                // takes the header, and the tables gxTradeEntry,
                                // gxCommercEntryLines, GXCOMMERCDISCLINES, GXLOTSATTRTRADELINES
                                // and GXSNTRADELINES take the rows built below.
                                tdata1 = client.DbNewMaster("Galaxy.CommercialEntry");

                                newrow = tdata1.Tables[0].NewRow();



                                newrow["gxID"] = df;

                                // gxTentID links the header to the trade entry row, whose gxID is
                                // df1.ToLower(). Guid.ToString already gives lower-case hex, so
                                // both hold the same value.
                                newrow["gxTentID"] = df1;

                                // Back-office IDs are written in lower case, while the lookup
                                // queries here use upper case.
                                newrow["gxCoetID"] = tdata.Tables["gxCommentrytype"].Rows[0]["gxID"].ToString().ToLower();

                                if (!string.IsNullOrEmpty(row["CustBOID"].ToString()))

                                {

                                    // Only sales set gxCustID. For a purchase the customer column
                                    // is left unset.
                                    newrow["gxCustID"] = gxdef.Tables["gxCustomer"].Rows[0]["gxID"].ToString().ToLower();

                                }

                                // gxTrdrID comes from gxTrader for sales and purchases alike.
                                newrow["gxTrdrID"] = gxdef.Tables["gxTrader"].Rows[0]["gxID"].ToString().ToLower();

                                // PayBOID is copied without a blank check, so an empty value is
                                // stored as an empty string, not DBNull.
                                newrow["gxPytmID"] = row["PayBOID"].ToString().ToLower();

                                // A blank ShippingBOID becomes DBNull instead of an empty ID. The
                                // optional fields that follow use the same blank-to-DBNull
                                // pattern.
                                newrow["gxShipID"] = (!string.IsNullOrWhiteSpace(row["ShippingBOID"].ToString()) ? row["ShippingBOID"].ToString().ToLower() : (object)DBNull.Value);



                                string addboid = null;

                                string adrgxid = null;

                                // When ADRID is set, the delivery address is resolved in two
                                // steps: first the ADR row's BOID on the mobile side, then its
                                // trader site ID in GXCUSTOMERSITE. A missing row at either step
                                // makes ToString throw, and the error is caught for this document.
                                if (!string.IsNullOrWhiteSpace(row["ADRID"].ToString()))

                                {

                                    using (var connection = new Connections.Connection().MobileConnection())

                                    {

                                        using (var cmd = new SqlCommand())

                                        {

                                            cmd.Connection = connection;

                                            cmd.CommandText = "select BOID from ADR where ID=@addid;";

                                            cmd.Parameters.Add(new SqlParameter("@addid", row["ADRID"].ToString().ToUpper()));

                                            connection.Open();

                                            addboid = cmd.ExecuteScalar().ToString().ToUpper();

                                            connection.Close();

                                        }

                                    }

                                    using (var connection = new Connections.Connection().BackOfficeConnection())

                                    {

                                        using (var cmd = new SqlCommand())

                                        {

                                            cmd.Connection = connection;

                                            cmd.CommandText = "select GXTRDSID from GXCUSTOMERSITE where GXID=@gxtrdsid;";

                                            cmd.Parameters.Add(new SqlParameter("@gxtrdsid", addboid.ToUpper()));

                                            connection.Open();

                                            adrgxid = cmd.ExecuteScalar().ToString().ToUpper();

                                            connection.Close();

                                        }

                                    }

                                    // gxCussID takes the address BOID and gxTRDSID takes the
                                    // site's trader site ID, both in lower case.
                                    newrow["gxCussID"] = addboid.ToLower();

                                    newrow["gxTRDSID"] = adrgxid.ToLower();

                                }

                                

                                // Columns.Contains makes this field optional. A view without
                                // TrackingNumber leaves gxVoucherCode unset instead of throwing.
                                if (row.Table.Columns.Contains("TrackingNumber") && !string.IsNullOrEmpty(row["TrackingNumber"].ToString()))

                                    newrow["gxVoucherCode"] = row["TrackingNumber"].ToString();



                                // gxSuppID is read from the gxSupplier table of the trader master,
                                // which must hold a row when SuppBOID is set.
                                if (!string.IsNullOrEmpty(row["SuppBOID"].ToString()))

                                {

                                    Console.WriteLine("traderID:" + gxdef.Tables["gxSupplier"].Rows[0]["gxID"].ToString().ToLower());

                                    newrow["gxSuppID"] = gxdef.Tables["gxSupplier"].Rows[0]["gxID"].ToString().ToLower();

                                    // For purchases the user comes from the Galaxy settings. Sales
                                    // use the document's SlmBOID first and fall back to the
                                    // settings user.
                                    newrow["gxMeroID"] = (!string.IsNullOrWhiteSpace(dt.Rows[0]["SalesUserID"].ToString()) ? dt.Rows[0]["SalesUserID"].ToString() : (object)DBNull.Value);

                                }

                                else

                                {

                                    // When SlmBOID and SalesUserID are both blank, gxMeroID
                                    // becomes DBNull. SalesUserID is passed as stored, without
                                    // lower-casing.
                                    newrow["gxMeroID"] = (!string.IsNullOrWhiteSpace(row["SlmBOID"].ToString().ToLower()) ?

                                                         row["SlmBOID"].ToString().ToLower() :

                                                         (!string.IsNullOrWhiteSpace(dt.Rows[0]["SalesUserID"].ToString())) ?

                                                         dt.Rows[0]["SalesUserID"].ToString() :

                                                         (object)DBNull.Value);

                                }



                                // Branch and warehouse IDs are copied in lower case without
                                // checks. An empty BraBOID or WarBOID is stored as an empty
                                // string, not DBNull.
                                newrow["GXCMPSID"] = row["BraBOID"].ToString().ToLower();

                                newrow["GXWRHSID"] = row["WarBOID"].ToString().ToLower();



                                // A non-empty TankerPlate sets the oil transport fields: the mean
                                // flag becomes 1 and its description becomes the plate text.
                                if (!string.IsNullOrEmpty(row["TankerPlate"].ToString()))

                                {

                                    newrow["GXOILTRANSPORTMEAN"] = 1;

                                    newrow["GXOILTRANSMEANDESCR"] = row["TankerPlate"].ToString();

                                }

                                // ELECTRPAYCODE and SHIPMENTDATE are copied as the view's own
                                // typed values when they are not blank, not as strings.
                                newrow["GXELECTRCOMPPAYCODE"] = string.IsNullOrWhiteSpace(row["ELECTRPAYCODE"].ToString()) ? DBNull.Value : row["ELECTRPAYCODE"];

                                newrow["GXEXECUTIONDATE"] = string.IsNullOrWhiteSpace(row["SHIPMENTDATE"].ToString()) ? DBNull.Value : row["SHIPMENTDATE"];

                                // The header row is added before the trade entry and line rows,
                                // which refer to it through df.
                                tdata1.Tables[0].Rows.Add(newrow);



                                // The trade entry row takes df1 as its own ID. The header and the
                                // lines refer to it through gxTentID.
                                newrow = tdata1.Tables["gxTradeEntry"].NewRow();

                                newrow["gxID"] = df1.ToLower();

                                // CDATE is copied as it is, with no blank check.
                                newrow["gxTradeDate"] = row["CDATE"];

                                newrow["gxComments"] = string.IsNullOrEmpty(row["NOTES"].ToString()) ? DBNull.Value : row["NOTES"];



                                // SerBOID fills the numbering series only when present. Otherwise
                                // GXDNUMID is left unset.
                                if (!string.IsNullOrEmpty(row["SerBOID"].ToString()))

                                    newrow["GXDNUMID"] = row["SerBOID"].ToString().ToLower();



                                // The header's STRING0 to STRING6 map to gxStringField1 to
                                // gxStringField7, one index higher; for example, STRING3 lands in
                                // gxStringField4. The NUMBER, DATE and BOOL fields follow the same
                                // shift.
                                newrow["gxStringField1"] = string.IsNullOrWhiteSpace(row["STRING0"].ToString()) ? DBNull.Value : row["STRING0"];

                                newrow["gxStringField2"] = string.IsNullOrWhiteSpace(row["STRING1"].ToString()) ? DBNull.Value : row["STRING1"];

                                newrow["gxStringField3"] = string.IsNullOrWhiteSpace(row["STRING2"].ToString()) ? DBNull.Value : row["STRING2"];

                                newrow["gxStringField4"] = string.IsNullOrWhiteSpace(row["STRING3"].ToString()) ? DBNull.Value : row["STRING3"];

                                newrow["gxStringField5"] = string.IsNullOrWhiteSpace(row["STRING4"].ToString()) ? DBNull.Value : row["STRING4"];

                                newrow["gxStringField6"] = string.IsNullOrWhiteSpace(row["STRING5"].ToString()) ? DBNull.Value : row["STRING5"];

                                newrow["gxStringField7"] = string.IsNullOrWhiteSpace(row["STRING6"].ToString()) ? DBNull.Value : row["STRING6"];

                                newrow["GXFLOATFIELD1"] = string.IsNullOrWhiteSpace(row["NUMBER0"].ToString()) ? DBNull.Value : row["NUMBER0"];

                                newrow["GXFLOATFIELD2"] = string.IsNullOrWhiteSpace(row["NUMBER1"].ToString()) ? DBNull.Value : row["NUMBER1"];

                                newrow["GXFLOATFIELD3"] = string.IsNullOrWhiteSpace(row["NUMBER2"].ToString()) ? DBNull.Value : row["NUMBER2"];

                                newrow["GXFLOATFIELD4"] = string.IsNullOrWhiteSpace(row["NUMBER3"].ToString()) ? DBNull.Value : row["NUMBER3"];

                                newrow["GXFLOATFIELD5"] = string.IsNullOrWhiteSpace(row["NUMBER4"].ToString()) ? DBNull.Value : row["NUMBER4"];

                                newrow["GXFLOATFIELD6"] = string.IsNullOrWhiteSpace(row["NUMBER5"].ToString()) ? DBNull.Value : row["NUMBER5"];

                                newrow["GXFLOATFIELD7"] = string.IsNullOrWhiteSpace(row["NUMBER6"].ToString()) ? DBNull.Value : row["NUMBER6"];

                                // errorset is always empty at this point, because a non-empty
                                // errorset has already skipped the document, so this field is
                                // always set to DBNull.
                                newrow["GXLOOKUPFIELD2"] = (!string.IsNullOrWhiteSpace(errorset) ? errorset : (object)DBNull.Value);



                                newrow["gxDateField1"] = string.IsNullOrWhiteSpace(row["DATE0"].ToString()) ? DBNull.Value : row["DATE0"];

                                newrow["gxDateField2"] = string.IsNullOrWhiteSpace(row["DATE1"].ToString()) ? DBNull.Value : row["DATE1"];

                                newrow["gxDateField3"] = string.IsNullOrWhiteSpace(row["DATE2"].ToString()) ? DBNull.Value : row["DATE2"];



                                newrow["gxBooleanField1"] = string.IsNullOrWhiteSpace(row["BOOL0"].ToString()) ? DBNull.Value : row["BOOL0"];

                                newrow["gxBooleanField2"] = string.IsNullOrWhiteSpace(row["BOOL1"].ToString()) ? DBNull.Value : row["BOOL1"];

                                newrow["gxBooleanField3"] = string.IsNullOrWhiteSpace(row["BOOL2"].ToString()) ? DBNull.Value : row["BOOL2"];

                                newrow["gxBooleanField4"] = string.IsNullOrWhiteSpace(row["BOOL3"].ToString()) ? DBNull.Value : row["BOOL3"];

                                tdata1.Tables["gxTradeEntry"].Rows.Add(newrow);



                                // The document-level discount uses MBDiscountPercentage and is
                                // added only when TOTALDISCOUNT is greater than 0. Its execution
                                // order of 9999 places it after the line discounts, which use 500
                                // and 900.
                                if (!string.IsNullOrWhiteSpace(row["TOTALDISCOUNT"].ToString()) && double.Parse(row["TOTALDISCOUNT"].ToString()) > 0)

                                {

                                    // This discount row belongs to the whole entry. It carries df
                                    // but no line ID.
                                    newrow = tdata1.Tables["GXCOMMERCDISCLINES"].NewRow();

                                    newrow["gxID"] = System.Guid.NewGuid().ToString();

                                    newrow["gxCentID"] = df;

                                    newrow["GXCENLID"] = DBNull.Value;

                                    // TOTALDISCOUNT only decides whether the row exists. For
                                    // example, TOTALDISCOUNT 15 with MBDiscountPercentage 5 gives
                                    // a row with 5 percent. A blank MBDiscountPercentage then
                                    // throws in double.Parse.
                                    newrow["GXDISCPERC"] = double.Parse(row["MBDiscountPercentage"].ToString());

                                    newrow["GXDISCTYPE"] = 102;

                                    newrow["GXDISCKIND"] = 1;

                                    newrow["GXEXECORDER"] = 9999;

                                    newrow["GXDISCCALC"] = 1;



                                    tdata1.Tables["GXCOMMERCDISCLINES"].Rows.Add(newrow);



                                }



                                // The HTML table in dm1 is built only when e-mail is requested. It
                                // is printed to the console and is not sent from this method.
                                if (!string.IsNullOrEmpty(row["ISEMAIL"].ToString()) && (bool)row["ISEMAIL"] == true)

                                {





                                    // Rows.Contains searches by the primary key set on FormTypes
                                    // above, so it tests whether DotBOID is one of the BOID values
                                    // listed there.
                                    var dtform = formtypesct.Rows.Contains(row["DotBOID"]);



                                    // The two header rows differ only in their last columns. The
                                    // cells appended for each line below follow the same split on
                                    // the FormTypes test.
                                    if (dtform == true)

                                        dm1 = "<p><table style=\"border: 1px solid\"><tr><th style=\"border-bottom: 1px solid\">Κωδικός</th><th style=\"border-bottom: 1px solid\">Περιγραφή</th><th style=\"border-bottom: 1px solid\">Ποσότητα</th><th style=\"border-bottom: 1px solid\">Τιμή</th><th style=\"border-bottom: 1px solid\">Τιμή Kiddo</th><th style=\"border-bottom: 1px solid\">Τιμή Member</th></tr>";

                                    else

                                        dm1 = "<p><table style=\"border: 1px solid\"><tr><th style=\"border-bottom: 1px solid\">Κωδικός</th><th style=\"border-bottom: 1px solid\">Περιγραφή</th><th style=\"border-bottom: 1px solid\">Ποσότητα</th><th style=\"border-bottom: 1px solid\">Αξία</th><th style=\"border-bottom: 1px solid\">Έκπτωση</th><th style=\"border-bottom: 1px solid\">Σύνολο</th></tr>";

                                        

                                }

                                // dm1 is printed whether or not it was built, so an empty line
                                // appears when ISEMAIL is off.
                                Console.WriteLine(dm1);







                                // i numbers the entry lines from 1. It is raised before each line
                                // is written: once per group in the merged path and once per row
                                // in the other path.
                                int i = 0;



                                // MergeLines on the document type joins lines that share the same
                                // item, price and discount into one entry line.
                                bool MergeLines = false;

                                // MergeLines is read from the document's own WDOT type on the
                                // shared conn. A NULL or missing value is read as false.
                                using (var cmd = new SqlCommand())

                                {

                                    cmd.Connection = conn;

                                    cmd.CommandText = "select MergeLines from WDOT where ID=@WDOTID";

                                    cmd.Parameters.Add(new SqlParameter("@WDOTID", row["WDOTID"].ToString()));



                                    conn.Open();

                                    object x = cmd.ExecuteScalar();

                                    MergeLines = x != null && x != DBNull.Value && bool.Parse(x.ToString());

                                    conn.Close();

                                }

                                if (MergeLines == true)

                                {

                                    // Lines are grouped by STOBOID, PRICE and DISCOUNT. For
                                    // example, two lines of 5 and 3 units at the same price and
                                    // discount become one line of 8 units.
                                    foreach (var p in dtDOD.AsEnumerable().GroupBy(g => new

                                    {

                                        STOBOID = g.Field<string>("STOBOID"),

                                        PRICE = g.Field<decimal>("PRICE"),

                                        DISCOUNT = g.Field<decimal>("DISCOUNT")

                                    }).ToList())

                                    {

                                        // Each group becomes one entry line. Grouping reads PRICE
                                        // and DISCOUNT with Field<decimal>, so both must be
                                        // non-null decimals in every row of dtDOD.
                                        decimal price = p.Key.PRICE;

                                        decimal disc = p.Key.DISCOUNT;

                                        i += 1;

                                        string fpa = "";

                                        DataTable gxfpa = new DataTable();

                                        // CopyToDataTable turns the group's rows into a table for
                                        // the quantity sums and for the lot and serial loops over
                                        // each row.
                                        DataTable dtprice = p.CopyToDataTable();

                                        // The first row of the group stands for the whole group in
                                        // every field that is not summed: STOBOID for the item,
                                        // FPA, ABRATIO, notes, the extra fields, SETKIT and
                                        // DISCOUNT_A.
                                        DataRow dtitem = p.First();

                                        using (var connection = new Connections.Connection().BackOfficeConnection())

                                        {

                                            using (var command = new SqlCommand())

                                            {

                                                command.Connection = connection;

                                                // The merged path looks the item up by STOBOID. The
                                                // unmerged path uses BOID, which the set handling
                                                // replaced with the set item's BOID on set rows.
                                                command.CommandText = "select GXITEMID from GXITEMCOMPANYPROP where gxid=@gxid;";

                                                command.Parameters.Add(new SqlParameter("@gxid", dtitem["STOBOID"].ToString().ToUpper()));



                                                using (var da = new SqlDataAdapter(command))

                                                {

                                                    // The adapter opens and closes the back-office
                                                    // connection itself, so the Open for the VAT query
                                                    // below finds it closed.
                                                    da.Fill(gxfpa);

                                                }

                                            }

                                            // Without an FPA on the first row, the VAT lookup is
                                            // skipped and fpa stays empty.
                                            if (!string.IsNullOrEmpty(dtitem["FPA"].ToString()))

                                            {

                                                using (var command = new SqlCommand())

                                                {

                                                    command.Connection = connection;

                                                    // The VAT category is matched by its percentage, and
                                                    // top(1) takes one category when several share it.
                                                    // No match leaves fpa empty and the line's VAT
                                                    // fields unset.
                                                    command.CommandText = "select top(1)GXID from GXVATCATEGORY where GXPERCENTAGE=@FPA;";

                                                    // FPA is parsed to double before it is bound. For
                                                    // example, the text "24" then matches a GXPERCENTAGE
                                                    // of 24.
                                                    command.Parameters.Add(new SqlParameter("@FPA", double.Parse(dtitem["FPA"].ToString())));

                                                    connection.Open();

                                                    var x = command.ExecuteScalar();

                                                    fpa = (x == null) ? "" : x.ToString();

                                                    connection.Close();

                                                }

                                            }

                                        }



                                        // Rows[0] throws when the item has no GXITEMCOMPANYPROP
                                        // row, which makes the whole document fail.
                                        gxdefi = client.DbGetMasterByID("Galaxy.Item", gxfpa.Rows[0][0].ToString().ToUpper());

                                        // The line ID comes from NEWBOID on the first row of the
                                        // group. Lot, serial and discount rows refer back to it
                                        // through GXCENLID.
                                        var wdodid = dtitem["NEWBOID"].ToString();



                                        newrow = tdata1.Tables["gxCommercEntryLines"].NewRow();

                                        // The line's gxID is taken from NEWBOID instead of a fresh
                                        // GUID, so the line ID is known on the warehouse side
                                        // before the post.
                                        newrow["gxID"] = wdodid;

                                        newrow["gxTentID"] = df1;

                                        newrow["gxCentID"] = df;

                                        // The line refers both to the item company properties and
                                        // to the item, each read from the item master dataset in
                                        // lower case.
                                        newrow["gxItcpID"] = gxdefi.Tables["gxItemCompanyProp"].Rows[0]["gxid"].ToString().ToLower();

                                        newrow["gxItemID"] = gxdefi.Tables["gxItem"].Rows[0]["gxid"].ToString().ToLower();

                                        newrow["gxAQty"] = dtprice.AsEnumerable().Sum(x => x.Field<decimal>("ITEMS"));

                                        // When the first row has an ABRATIO, the B quantity is the
                                        // total A quantity divided by it; for example, 8 units
                                        // with ratio 4 give 2. Without one, the ITEMSB values are
                                        // summed, but only if the first row's ITEMSB is non-null
                                        // and non-zero.
                                        if (!string.IsNullOrEmpty(dtitem["ABRATIO"].ToString()))

                                            newrow["gxBQty"] = dtprice.AsEnumerable().Sum(x => x.Field<decimal>("ITEMS")) / decimal.Parse(dtitem["ABRATIO"].ToString());

                                        else

                                            newrow["gxBQty"] = dtitem.Field<Nullable<decimal>>("ITEMSB") != null && dtitem.Field<Nullable<decimal>>("ITEMSB") != 0 ?

                                                         dtprice.AsEnumerable().Sum(x => x.Field<decimal>("ITEMSB")) : (object)DBNull.Value;

                                        newrow["gxLineNum"] = i;

                                        // NUMBER0 and NUMBER1 go first, so that an item with a special unit
                                        // keeps its quantity and ratio in gxFloatField1 and 2.
                                        newrow["gxFloatField1"] = (!string.IsNullOrEmpty(dtitem["NUMBER0"].ToString()) ? double.Parse(dtitem["NUMBER0"].ToString()) : (object)DBNull.Value);
                                        newrow["gxFloatField2"] = (!string.IsNullOrEmpty(dtitem["NUMBER1"].ToString()) ? double.Parse(dtitem["NUMBER1"].ToString()) : (object)DBNull.Value);
                                        // HASSPECIALUNIT is parsed as a bool, with a blank read as
                                        // false. The override also needs the first row to have
                                        // both ITEMSSPECIAL and SPECIALUNITRATIO.
                                        if (bool.Parse(string.IsNullOrWhiteSpace(dtitem["HASSPECIALUNIT"].ToString()) ? "false" : dtitem["HASSPECIALUNIT"].ToString())

                                           && !string.IsNullOrEmpty(dtitem["ITEMSSPECIAL"].ToString())

                                           && !string.IsNullOrEmpty(dtitem["SPECIALUNITRATIO"].ToString()))

                                        {

                                            // The special quantity is summed over the group, while
                                            // the ratio comes from the first row. For example,
                                            // ITEMSSPECIAL values of 1.5 and 2 give 3.5.
                                            newrow["gxFloatField1"] = dtprice.AsEnumerable().Sum(x => x.Field<decimal>("ITEMSSPECIAL"));

                                            newrow["gxFloatField2"] = double.Parse(dtitem["SPECIALUNITRATIO"].ToString());

                                        }

                                        // The price is the group key, cast from decimal to double
                                        // for the entry row.
                                        newrow["gxPrice"] = (double)price;

                                        newrow["gxItemCode"] = gxdefi.Tables["gxItemCompanyProp"].Rows[0]["gxcode"].ToString();

                                        newrow["gxItemDescr"] = gxdefi.Tables["gxItemCompanyProp"].Rows[0]["gxDescription"].ToString();

                                        // Notes longer than 255 characters are cut to their first
                                        // 255; for example, a 300-character note keeps 255
                                        // characters. Blank notes become DBNull.
                                        newrow["gxComments"] = (!string.IsNullOrEmpty(dtitem["NOTES"].ToString()) ? dtitem["NOTES"].ToString().Length <= 255 ? dtitem["NOTES"].ToString() : dtitem["NOTES"].ToString().Substring(0, 255) : (object)DBNull.Value);

                                        // fpa and FPA are set together: the category ID and the
                                        // percentage it was found by.
                                        if (!string.IsNullOrEmpty(fpa))

                                        {

                                            newrow["gxVatcID"] = fpa.ToLower();

                                            newrow["GXVATPERC"] = double.Parse(dtitem["FPA"].ToString());

                                        }





                                        // STRING0 to STRING2, NUMBER2 and BOOL0 to BOOL2 are read
                                        // without a column check, so the line views must have
                                        // them. The later fields are checked with Columns.Contains
                                        // first.
                                        newrow["gxStringField1"] = (!string.IsNullOrEmpty(dtitem["STRING0"].ToString()) ? dtitem["STRING0"].ToString() : (object)DBNull.Value);



                                        newrow["gxStringField2"] = (!string.IsNullOrEmpty(dtitem["STRING1"].ToString()) ? dtitem["STRING1"].ToString() : (object)DBNull.Value);



                                        newrow["gxStringField3"] = (!string.IsNullOrEmpty(dtitem["STRING2"].ToString()) ? dtitem["STRING2"].ToString() : (object)DBNull.Value);

                                        newrow["gxFloatField3"] = (!string.IsNullOrEmpty(dtitem["NUMBER2"].ToString()) ? double.Parse(dtitem["NUMBER2"].ToString()) : (object)DBNull.Value);

                                        newrow["gxBooleanField1"] = (!string.IsNullOrEmpty(dtitem["BOOL0"].ToString()) ? (object)bool.Parse(dtitem["BOOL0"].ToString()) : (object)DBNull.Value);

                                        newrow["gxBooleanField2"] = (!string.IsNullOrEmpty(dtitem["BOOL1"].ToString()) ? (object)bool.Parse(dtitem["BOOL1"].ToString()) : (object)DBNull.Value);

                                        newrow["gxBooleanField3"] = (!string.IsNullOrEmpty(dtitem["BOOL2"].ToString()) ? (object)bool.Parse(dtitem["BOOL2"].ToString()) : (object)DBNull.Value);

                                        if (dtitem.Table.Columns.Contains("STRING3"))

                                            newrow["gxStringField4"] = (!string.IsNullOrEmpty(dtitem["STRING3"].ToString()) ? dtitem["STRING3"].ToString() : (object)DBNull.Value);

                                        if (dtitem.Table.Columns.Contains("STRING4"))

                                            newrow["gxStringField5"] = (!string.IsNullOrEmpty(dtitem["STRING4"].ToString()) ? dtitem["STRING4"].ToString() : (object)DBNull.Value);

                                        if (dtitem.Table.Columns.Contains("STRING5"))

                                            newrow["gxStringField6"] = (!string.IsNullOrEmpty(dtitem["STRING5"].ToString()) ? dtitem["STRING5"].ToString() : (object)DBNull.Value);

                                        if (dtitem.Table.Columns.Contains("STRING6"))

                                            newrow["gxStringField7"] = (!string.IsNullOrEmpty(dtitem["STRING6"].ToString()) ? dtitem["STRING6"].ToString() : (object)DBNull.Value);

                                        if (dtitem.Table.Columns.Contains("NUMBER3"))

                                            newrow["gxFloatField4"] = (!string.IsNullOrEmpty(dtitem["NUMBER3"].ToString()) ? double.Parse(dtitem["NUMBER3"].ToString()) : (object)DBNull.Value);

                                        if (dtitem.Table.Columns.Contains("NUMBER4"))

                                            newrow["gxFloatField5"] = (!string.IsNullOrEmpty(dtitem["NUMBER4"].ToString()) ? double.Parse(dtitem["NUMBER4"].ToString()) : (object)DBNull.Value);

                                        if (dtitem.Table.Columns.Contains("NUMBER5"))

                                            newrow["gxFloatField6"] = (!string.IsNullOrEmpty(dtitem["NUMBER5"].ToString()) ? double.Parse(dtitem["NUMBER5"].ToString()) : (object)DBNull.Value);

                                        if (dtitem.Table.Columns.Contains("NUMBER6"))

                                            newrow["gxFloatField7"] = (!string.IsNullOrEmpty(dtitem["NUMBER6"].ToString()) ? double.Parse(dtitem["NUMBER6"].ToString()) : (object)DBNull.Value);

                                        if (dtitem.Table.Columns.Contains("BOOL3"))

                                            newrow["gxBooleanField4"] = (!string.IsNullOrEmpty(dtitem["BOOL3"].ToString()) ? (object)bool.Parse(dtitem["BOOL3"].ToString()) : (object)DBNull.Value);

                                        // GXLINETYPE is SETKIT parsed as an int, so a blank SETKIT
                                        // throws.
                                        newrow["GXLINETYPE"] = int.Parse(dtitem["SETKIT"].ToString());



                                        // The line is added before its discount, lot and serial
                                        // rows, which point back to it through wdodid.
                                        tdata1.Tables["gxCommercEntryLines"].Rows.Add(newrow);



                                        // Only the first row's DISCOUNT_A is used for the whole
                                        // group.
                                        if (!string.IsNullOrEmpty(dtitem["DISCOUNT_A"].ToString()))

                                        {

                                            newrow = tdata1.Tables["GXCOMMERCDISCLINES"].NewRow();

                                            newrow["gxID"] = Guid.NewGuid().ToString();

                                            newrow["gxCentID"] = df;

                                            newrow["GXCENLID"] = wdodid;

                                            newrow["GXDISCPERC"] = double.Parse(dtitem["DISCOUNT_A"].ToString());

                                            newrow["GXDISCTYPE"] = 2;

                                            newrow["GXDISCKIND"] = 1;

                                            newrow["GXEXECORDER"] = 500;

                                            newrow["GXDISCCALC"] = 1;



                                            tdata1.Tables["GXCOMMERCDISCLINES"].Rows.Add(newrow);

                                        }



                                        // Lot rows are created only for items with lot management
                                        // 2 or 4, and only when the entry type's lot tracking is
                                        // not 1. A tracking value of 4 is sent as 3.
                                        if (int.Parse(gxdefi.Tables["gxItemCompanyProp"].Rows[0]["GXLOTMANAGE"].ToString()) == 2

                                           || int.Parse(gxdefi.Tables["gxItemCompanyProp"].Rows[0]["GXLOTMANAGE"].ToString()) == 4)

                                        {

                                            // Each source row in the group that has a lot gets its
                                            // own lot row, and all of them are tied to the one
                                            // merged line through wdodid. For example, rows of 5
                                            // and 3 units in different lots give two lot rows, of
                                            // 5 and 3.
                                            foreach (DataRow dm in dtprice.Rows)

                                            {

                                                // lineno is reset on every row, so every lot row in
                                                // a group gets line number 1.
                                                var lineno = 0;

                                                // A lot row needs a LotID on the source row and an
                                                // entry type whose lot tracking is set and is not 1.
                                                // Rows without a LotID add nothing.
                                                if (!string.IsNullOrEmpty(dm["LotID"].ToString()) &&

                                                !string.IsNullOrEmpty(tdata.Tables["gxCoetCompProperties"].Rows[0]["gxLotTracking"].ToString()) &&

                                                int.Parse(tdata.Tables["gxCoetCompProperties"].Rows[0]["gxLotTracking"].ToString()) != 1)

                                                {

                                                    lineno = lineno + 1;

                                                    newrow = tdata1.Tables["GXLOTSATTRTRADELINES"].NewRow();

                                                    newrow["gxID"] = Guid.NewGuid().ToString();

                                                    newrow["gxLineNum"] = lineno;

                                                    newrow["gxTentID"] = df1;

                                                    newrow["gxCentID"] = df;

                                                    newrow["GXCENLID"] = wdodid;

                                                    newrow["gxItemID"] = gxdefi.Tables["gxItem"].Rows[0]["gxid"].ToString().ToLower();

                                                    // getBOID is given the lot ID, and its result in
                                                    // lower case is stored as the lot reference.
                                                    newrow["gxLotnID"] = getBOID("Lot", dm["LotID"]).ToString().ToLower();

                                                    // Quantities here come from each source row, not
                                                    // from the group sum, so the lot rows split the
                                                    // line's quantity by lot.
                                                    newrow["GXAQTY"] = double.Parse(dm["ITEMS"].ToString());

                                                    if (!string.IsNullOrEmpty(dm["ABRATIO"].ToString()))

                                                    {

                                                        // With ABRATIO the B quantity is worked out for each
                                                        // row. For example, 6 units with ratio 3 give 2.
                                                        newrow["gxBQty"] = double.Parse(dm["ITEMS"].ToString()) / double.Parse(dm["ABRATIO"].ToString());

                                                    }

                                                    else

                                                    {

                                                        // ITEMSB is used only when it parses to a non-zero
                                                        // number, and 0 or blank gives DBNull. For example,
                                                        // ITEMSB 0 with no ABRATIO leaves gxBQty empty.
                                                        newrow["gxBQty"] = dm["ITEMSB"] != null && !string.IsNullOrEmpty(dm["ITEMSB"].ToString()) && double.Parse(dm["ITEMSB"].ToString()) != 0 ? dm["ITEMSB"] : (object)DBNull.Value;



                                                    }

                                                    newrow["GXLOTTRACKING"] = (int.Parse(tdata.Tables["gxCoetCompProperties"].Rows[0]["gxLotTracking"].ToString()) == 4) ? 3 : int.Parse(tdata.Tables["gxCoetCompProperties"].Rows[0]["gxLotTracking"].ToString());

                                                    tdata1.Tables["GXLOTSATTRTRADELINES"].Rows.Add(newrow);

                                                }



                                            }

                                        }



                                        // Serial rows follow the same pattern as lot rows, for
                                        // items whose serial management is 2 or 4.
                                        if (int.Parse(gxdefi.Tables["gxItemCompanyProp"].Rows[0]["GXSNMANAGE"].ToString()) == 2

                                           || int.Parse(gxdefi.Tables["gxItemCompanyProp"].Rows[0]["GXSNMANAGE"].ToString()) == 4)

                                        {

                                            // Unlike in the lot loop, lineno is declared outside
                                            // the loop, so the serial rows of one group are
                                            // numbered 1, 2, 3 and so on.
                                            int lineno = 0;

                                            foreach (DataRow dm in dtprice.Rows)

                                            {

                                                // A serial row needs an SNID on the source row and
                                                // an entry type whose serial tracking is set and is
                                                // not 1.
                                                if (!string.IsNullOrEmpty(dm["SNID"].ToString()) &&

                                                    !string.IsNullOrEmpty(tdata.Tables["gxCoetCompProperties"].Rows[0]["gxSNTracking"].ToString()) &&

                                                    int.Parse(tdata.Tables["gxCoetCompProperties"].Rows[0]["gxSNTracking"].ToString()) != 1)

                                                {

                                                    lineno = lineno + 1;



                                                    // The serial BOID is kept in snboid because it is
                                                    // needed twice: on the serial row and as the @SNID
                                                    // argument of the state function.
                                                    string snboid = getBOID("SerialNumber", dm["SNID"]).ToString().ToLower();

                                                    newrow = tdata1.Tables["GXSNTRADELINES"].NewRow();

                                                    newrow["gxID"] = Guid.NewGuid().ToString();

                                                    newrow["gxLineNum"] = lineno;

                                                    newrow["gxTentID"] = df1;

                                                    newrow["gxCentID"] = df;

                                                    newrow["GXCENLID"] = wdodid;

                                                    newrow["gxItemID"] = gxdefi.Tables["gxItem"].Rows[0]["gxid"].ToString().ToLower();

                                                    newrow["gxSRLNID"] = snboid;

                                                    newrow["GXAQTY"] = double.Parse(dm["ITEMS"].ToString());



                                                    if (!string.IsNullOrEmpty(dm["ABRATIO"].ToString()))

                                                    {

                                                        newrow["gxBQty"] = double.Parse(dm["ITEMS"].ToString()) / double.Parse(dm["ABRATIO"].ToString());

                                                    }

                                                    else

                                                    {

                                                        newrow["gxBQty"] = dm["ITEMSB"] != null && !string.IsNullOrEmpty(dm["ITEMSB"].ToString()) && double.Parse(dm["ITEMSB"].ToString()) != 0 ? dm["ITEMSB"] : (object)DBNull.Value;

                                                    }



                                                    // When the state function returns null, the serial
                                                    // state defaults to 3.
                                                    int snstate = 3;



                                                    using (var connection = new Connections.Connection().BackOfficeConnection())

                                                    {

                                                        using (var command = new SqlCommand())

                                                        {

                                                            command.Connection = connection;

                                                            // The state function is given the item, the serial
                                                            // and the entry type, with null as its fourth
                                                            // argument. It runs on a separate back-office
                                                            // connection for each serial.
                                                            command.CommandText = "select [dbo].[z_TALLENO_GETSNSTATE](@ITEMID,@SNID,@COETID,null)";

                                                            command.Parameters.Add(new SqlParameter("@ITEMID", gxdefi.Tables["gxItem"].Rows[0]["gxid"].ToString().ToLower()));

                                                            command.Parameters.Add(new SqlParameter("@SNID", snboid));

                                                            command.Parameters.Add(new SqlParameter("@COETID", tdata.Tables["gxCommentrytype"].Rows[0]["gxID"].ToString().ToLower()));

                                                            connection.Open();

                                                            object state = command.ExecuteScalar();

                                                            snstate = state == null ? 3 : int.Parse(state.ToString());

                                                            connection.Close();

                                                        }

                                                    }

                                                    newrow["GXSNTRACKING"] = snstate;

                                                    tdata1.Tables["GXSNTRADELINES"].Rows.Add(newrow);

                                                }

                                            }

                                        }

                                        // Every line always gets a type-10 discount row at order
                                        // 900, even when the discount is 0.
                                        newrow = tdata1.Tables["GXCOMMERCDISCLINES"].NewRow();

                                        newrow["gxID"] = Guid.NewGuid().ToString();

                                        newrow["gxCentID"] = df;

                                        newrow["GXCENLID"] = wdodid;

                                        // The discount is part of the group key, so the merged
                                        // line carries the discount that all its rows share.
                                        newrow["GXDISCPERC"] = (double)disc;

                                        newrow["GXDISCTYPE"] = 10;

                                        newrow["GXDISCKIND"] = 1;

                                        newrow["GXEXECORDER"] = 900;

                                        newrow["GXDISCCALC"] = 1;



                                        tdata1.Tables["GXCOMMERCDISCLINES"].Rows.Add(newrow);

                                    }

                                }

                                else

                                {

                                    // Without MergeLines, each dtDOD row becomes its own entry
                                    // line, with its own lot and serial rows, discount rows and
                                    // e-mail cells.
                                    foreach (DataRow dtitem in dtDOD.Rows)

                                    {

                                        // dtx is the opening cell tag reused for every cell of
                                        // this line in dm1.
                                        string dtx = "";

                                        // The row shading alternates by line index, so even lines
                                        // get a grey background and odd lines a white one.
                                        if (i % 2 == 0)

                                            dtx = "<td style=\"background: #c0c0c0\">";

                                        else

                                            dtx = "<td style=\"background: #fff\">";

                                        i += 1;

                                        string fpa = "";

                                        DataTable gxfpa = new DataTable();

                                        using (var connection = new Connections.Connection().BackOfficeConnection())

                                        {

                                            using (var command = new SqlCommand())

                                            {

                                                command.Connection = connection;

                                                command.CommandText = "select GXITEMID from GXITEMCOMPANYPROP where gxid=@gxid;";

                                                // BOID here is STOBOID for ordinary lines and the
                                                // set item's BOID for set lines, as assigned during
                                                // the set checks.
                                                command.Parameters.Add(new SqlParameter("@gxid", dtitem["BOID"].ToString().ToUpper()));



                                                using (var da = new SqlDataAdapter(command))

                                                {

                                                    da.Fill(gxfpa);

                                                }



                                            }



                                            if (!string.IsNullOrEmpty(dtitem["FPA"].ToString()))

                                            {

                                                using (var command = new SqlCommand())

                                                {

                                                    command.Connection = connection;

                                                    command.CommandText = "select top(1)GXID from GXVATCATEGORY where GXPERCENTAGE=@FPA;";

                                                    command.Parameters.Add(new SqlParameter("@FPA", double.Parse(dtitem["FPA"].ToString())));

                                                    connection.Open();

                                                    var x = command.ExecuteScalar();

                                                    fpa = (x == null) ? "" : x.ToString();

                                                    connection.Close();

                                                }

                                            }

                                        }

                                        // The item master is read by GXITEMID. If the BOID matched
                                        // no GXITEMCOMPANYPROP row, Rows[0] throws and the whole
                                        // document is logged as SyncWMSComInvoice2.
                                        gxdefi = client.DbGetMasterByID("Galaxy.Item", gxfpa.Rows[0][0].ToString().ToUpper());

                                        var wdodid = dtitem["NEWBOID"].ToString();



                                        newrow = tdata1.Tables["gxCommercEntryLines"].NewRow();

                                        newrow["gxID"] = wdodid;

                                        newrow["gxTentID"] = df1;

                                        newrow["gxCentID"] = df;

                                        newrow["gxItcpID"] = gxdefi.Tables["gxItemCompanyProp"].Rows[0]["gxid"].ToString().ToLower();

                                        newrow["gxItemID"] = gxdefi.Tables["gxItem"].Rows[0]["gxid"].ToString().ToLower();

                                        // Quantities are parsed as double from each row, so a
                                        // blank ITEMS throws.
                                        newrow["gxAQty"] = double.Parse(dtitem["ITEMS"].ToString());

                                        // The B quantity follows the same rule as in the merged
                                        // path, applied to this single row.
                                        if (!string.IsNullOrEmpty(dtitem["ABRATIO"].ToString()))

                                            newrow["gxBQty"] = double.Parse(dtitem["ITEMS"].ToString()) / double.Parse(dtitem["ABRATIO"].ToString());

                                        else

                                            newrow["gxBQty"] = dtitem["ITEMSB"] != null && !string.IsNullOrEmpty(dtitem["ITEMSB"].ToString()) && double.Parse(dtitem["ITEMSB"].ToString()) != 0 ? dtitem["ITEMSB"] : (object)DBNull.Value;

                                        newrow["gxLineNum"] = i;



                                        // NUMBER0 and NUMBER1 go first, so that an item with a special unit
                                        // keeps its quantity and ratio in gxFloatField1 and 2.
                                        newrow["gxFloatField1"] = (!string.IsNullOrEmpty(dtitem["NUMBER0"].ToString()) ? double.Parse(dtitem["NUMBER0"].ToString()) : (object)DBNull.Value);
                                        newrow["gxFloatField2"] = (!string.IsNullOrEmpty(dtitem["NUMBER1"].ToString()) ? double.Parse(dtitem["NUMBER1"].ToString()) : (object)DBNull.Value);
                                        if (bool.Parse(string.IsNullOrWhiteSpace(dtitem["HASSPECIALUNIT"].ToString()) ? "false" : dtitem["HASSPECIALUNIT"].ToString())

                                            && !string.IsNullOrEmpty(dtitem["ITEMSSPECIAL"].ToString())

                                            && !string.IsNullOrEmpty(dtitem["SPECIALUNITRATIO"].ToString()))

                                        {

                                            // Here the special quantity is the row's own
                                            // ITEMSSPECIAL, which was set to 0 on a set line when
                                            // it became the set item.
                                            newrow["gxFloatField1"] = double.Parse(dtitem["ITEMSSPECIAL"].ToString());

                                            newrow["gxFloatField2"] = double.Parse(dtitem["SPECIALUNITRATIO"].ToString());

                                        }





                                        // The price comes from the row's Price column as a double,
                                        // since no grouping key applies here.
                                        newrow["gxPrice"] = double.Parse(dtitem["Price"].ToString());

                                        newrow["gxItemCode"] = gxdefi.Tables["gxItemCompanyProp"].Rows[0]["gxcode"].ToString();

                                        newrow["gxItemDescr"] = gxdefi.Tables["gxItemCompanyProp"].Rows[0]["gxDescription"].ToString();

                                        newrow["gxComments"] = (!string.IsNullOrEmpty(dtitem["NOTES"].ToString()) ? dtitem["NOTES"].ToString().Length <= 255 ? dtitem["NOTES"].ToString() : dtitem["NOTES"].ToString().Substring(0, 255) : (object)DBNull.Value);

                                        if (!string.IsNullOrEmpty(fpa))

                                        {

                                            newrow["gxVatcID"] = fpa.ToLower();

                                            newrow["GXVATPERC"] = double.Parse(dtitem["FPA"].ToString());

                                        }



                                        newrow["gxStringField1"] = (!string.IsNullOrEmpty(dtitem["STRING0"].ToString()) ? dtitem["STRING0"].ToString() : (object)DBNull.Value);



                                        newrow["gxStringField2"] = (!string.IsNullOrEmpty(dtitem["STRING1"].ToString()) ? dtitem["STRING1"].ToString() : (object)DBNull.Value);



                                        newrow["gxStringField3"] = (!string.IsNullOrEmpty(dtitem["STRING2"].ToString()) ? dtitem["STRING2"].ToString() : (object)DBNull.Value);

                                        newrow["gxFloatField3"] = (!string.IsNullOrEmpty(dtitem["NUMBER2"].ToString()) ? double.Parse(dtitem["NUMBER2"].ToString()) : (object)DBNull.Value);

                                        newrow["gxBooleanField1"] = (!string.IsNullOrEmpty(dtitem["BOOL0"].ToString()) ? (object)bool.Parse(dtitem["BOOL0"].ToString()) : (object)DBNull.Value);

                                        newrow["gxBooleanField2"] = (!string.IsNullOrEmpty(dtitem["BOOL1"].ToString()) ? (object)bool.Parse(dtitem["BOOL1"].ToString()) : (object)DBNull.Value);

                                        newrow["gxBooleanField3"] = (!string.IsNullOrEmpty(dtitem["BOOL2"].ToString()) ? (object)bool.Parse(dtitem["BOOL2"].ToString()) : (object)DBNull.Value);

                                        if (dtitem.Table.Columns.Contains("STRING3"))

                                            newrow["gxStringField4"] = (!string.IsNullOrEmpty(dtitem["STRING3"].ToString()) ? dtitem["STRING3"].ToString() : (object)DBNull.Value);

                                        if (dtitem.Table.Columns.Contains("STRING4"))

                                            newrow["gxStringField5"] = (!string.IsNullOrEmpty(dtitem["STRING4"].ToString()) ? dtitem["STRING4"].ToString() : (object)DBNull.Value);

                                        if (dtitem.Table.Columns.Contains("STRING5"))

                                            newrow["gxStringField6"] = (!string.IsNullOrEmpty(dtitem["STRING5"].ToString()) ? dtitem["STRING5"].ToString() : (object)DBNull.Value);

                                        if (dtitem.Table.Columns.Contains("STRING6"))

                                            newrow["gxStringField7"] = (!string.IsNullOrEmpty(dtitem["STRING6"].ToString()) ? dtitem["STRING6"].ToString() : (object)DBNull.Value);

                                        if (dtitem.Table.Columns.Contains("NUMBER3"))

                                            newrow["gxFloatField4"] = (!string.IsNullOrEmpty(dtitem["NUMBER3"].ToString()) ? double.Parse(dtitem["NUMBER3"].ToString()) : (object)DBNull.Value);

                                        if (dtitem.Table.Columns.Contains("NUMBER4"))

                                            newrow["gxFloatField5"] = (!string.IsNullOrEmpty(dtitem["NUMBER4"].ToString()) ? double.Parse(dtitem["NUMBER4"].ToString()) : (object)DBNull.Value);

                                        if (dtitem.Table.Columns.Contains("NUMBER5"))

                                            newrow["gxFloatField6"] = (!string.IsNullOrEmpty(dtitem["NUMBER5"].ToString()) ? double.Parse(dtitem["NUMBER5"].ToString()) : (object)DBNull.Value);

                                        if (dtitem.Table.Columns.Contains("NUMBER6"))

                                            newrow["gxFloatField7"] = (!string.IsNullOrEmpty(dtitem["NUMBER6"].ToString()) ? double.Parse(dtitem["NUMBER6"].ToString()) : (object)DBNull.Value);

                                        if (dtitem.Table.Columns.Contains("BOOL3"))

                                            newrow["gxBooleanField4"] = (!string.IsNullOrEmpty(dtitem["BOOL3"].ToString()) ? (object)bool.Parse(dtitem["BOOL3"].ToString()) : (object)DBNull.Value);

                                        newrow["GXLINETYPE"] = int.Parse(dtitem["SETKIT"].ToString());



                                        tdata1.Tables["gxCommercEntryLines"].Rows.Add(newrow);



                                        // DISCOUNT_A adds a type-2 discount row at order 500,
                                        // ahead of the order-900 row that every line gets.
                                        if (!string.IsNullOrEmpty(dtitem["DISCOUNT_A"].ToString()))

                                        {

                                            newrow = tdata1.Tables["GXCOMMERCDISCLINES"].NewRow();

                                            newrow["gxID"] = Guid.NewGuid().ToString();

                                            newrow["gxCentID"] = df;

                                            newrow["GXCENLID"] = wdodid;

                                            newrow["GXDISCPERC"] = double.Parse(dtitem["DISCOUNT_A"].ToString());

                                            newrow["GXDISCTYPE"] = 2;

                                            newrow["GXDISCKIND"] = 1;

                                            newrow["GXEXECORDER"] = 500;

                                            newrow["GXDISCCALC"] = 1;



                                            tdata1.Tables["GXCOMMERCDISCLINES"].Rows.Add(newrow);

                                        }



                                        // The lot row takes the whole line quantity, because each
                                        // unmerged line carries at most one LotID. gxLineNum is
                                        // not set on this row.
                                        if (int.Parse(gxdefi.Tables["gxItemCompanyProp"].Rows[0]["GXLOTMANAGE"].ToString()) == 2

                                           || int.Parse(gxdefi.Tables["gxItemCompanyProp"].Rows[0]["GXLOTMANAGE"].ToString()) == 4)

                                        {

                                            if (!string.IsNullOrEmpty(dtitem["LotID"].ToString()) &&

                                                    !string.IsNullOrEmpty(tdata.Tables["gxCoetCompProperties"].Rows[0]["gxLotTracking"].ToString()) &&

                                                    int.Parse(tdata.Tables["gxCoetCompProperties"].Rows[0]["gxLotTracking"].ToString()) != 1)

                                            {

                                                newrow = tdata1.Tables["GXLOTSATTRTRADELINES"].NewRow();

                                                newrow["gxID"] = Guid.NewGuid().ToString();

                                                newrow["gxTentID"] = df1;

                                                newrow["gxCentID"] = df;

                                                newrow["GXCENLID"] = wdodid;

                                                newrow["gxItemID"] = gxdefi.Tables["gxItem"].Rows[0]["gxid"].ToString().ToLower();

                                                newrow["gxLotnID"] = getBOID("Lot", dtitem["LotID"]).ToString().ToLower();

                                                newrow["GXAQTY"] = double.Parse(dtitem["ITEMS"].ToString());

                                                if (!string.IsNullOrEmpty(dtitem["ABRATIO"].ToString()))

                                                {

                                                    newrow["gxBQty"] = double.Parse(dtitem["ITEMS"].ToString()) / double.Parse(dtitem["ABRATIO"].ToString());

                                                }

                                                else

                                                {

                                                    newrow["gxBQty"] = dtitem["ITEMSB"] != null && !string.IsNullOrEmpty(dtitem["ITEMSB"].ToString()) && double.Parse(dtitem["ITEMSB"].ToString()) != 0 ? dtitem["ITEMSB"] : (object)DBNull.Value;

                                                }

                                                newrow["GXLOTTRACKING"] = (int.Parse(tdata.Tables["gxCoetCompProperties"].Rows[0]["gxLotTracking"].ToString()) == 4) ? 3 : int.Parse(tdata.Tables["gxCoetCompProperties"].Rows[0]["gxLotTracking"].ToString());

                                                tdata1.Tables["GXLOTSATTRTRADELINES"].Rows.Add(newrow);

                                            }



                                        }



                                        if (int.Parse(gxdefi.Tables["gxItemCompanyProp"].Rows[0]["GXSNMANAGE"].ToString()) == 2

                                           || int.Parse(gxdefi.Tables["gxItemCompanyProp"].Rows[0]["GXSNMANAGE"].ToString()) == 4)

                                        {

                                            if (!string.IsNullOrEmpty(dtitem["SNID"].ToString()) &&

                                                    !string.IsNullOrEmpty(tdata.Tables["gxCoetCompProperties"].Rows[0]["gxSNTracking"].ToString()) &&

                                                    int.Parse(tdata.Tables["gxCoetCompProperties"].Rows[0]["gxSNTracking"].ToString()) != 1)

                                            {

                                                string snboid = getBOID("SerialNumber", dtitem["SNID"]).ToString().ToLower();

                                                newrow = tdata1.Tables["GXSNTRADELINES"].NewRow();

                                                newrow["gxID"] = Guid.NewGuid().ToString();

                                                // In the unmerged path each line carries at most one
                                                // serial number, so its serial row always has line
                                                // number 1.
                                                newrow["gxLineNum"] = 1;

                                                newrow["gxTentID"] = df1;

                                                newrow["gxCentID"] = df;

                                                newrow["GXCENLID"] = wdodid;

                                                newrow["gxItemID"] = gxdefi.Tables["gxItem"].Rows[0]["gxid"].ToString().ToLower();

                                                newrow["gxSRLNID"] = snboid;

                                                newrow["GXAQTY"] = double.Parse(dtitem["ITEMS"].ToString());



                                                if (!string.IsNullOrEmpty(dtitem["ABRATIO"].ToString()))

                                                {

                                                    newrow["gxBQty"] = double.Parse(dtitem["ITEMS"].ToString()) / double.Parse(dtitem["ABRATIO"].ToString());

                                                }

                                                else

                                                {

                                                    newrow["gxBQty"] = dtitem["ITEMSB"] != null && !string.IsNullOrEmpty(dtitem["ITEMSB"].ToString()) && double.Parse(dtitem["ITEMSB"].ToString()) != 0 ? dtitem["ITEMSB"] : (object)DBNull.Value;

                                                }

                                                int snstate = 3;



                                                using (var connection = new Connections.Connection().BackOfficeConnection())

                                                {

                                                    using (var command = new SqlCommand())

                                                    {

                                                        command.Connection = connection;

                                                        command.CommandText = "select [dbo].[z_TALLENO_GETSNSTATE](@ITEMID,@SNID,@COETID,null)";

                                                        command.Parameters.Add(new SqlParameter("@ITEMID", gxdefi.Tables["gxItem"].Rows[0]["gxid"].ToString().ToLower()));

                                                        command.Parameters.Add(new SqlParameter("@SNID", snboid));

                                                        command.Parameters.Add(new SqlParameter("@COETID", tdata.Tables["gxCommentrytype"].Rows[0]["gxID"].ToString().ToLower()));

                                                        connection.Open();

                                                        object p = command.ExecuteScalar();

                                                        snstate = p == null ? 3 : int.Parse(p.ToString());

                                                        connection.Close();

                                                    }

                                                }

                                                newrow["GXSNTRACKING"] = snstate;

                                                tdata1.Tables["GXSNTRADELINES"].Rows.Add(newrow);

                                            }



                                        }



                                        newrow = tdata1.Tables["GXCOMMERCDISCLINES"].NewRow();

                                        newrow["gxID"] = Guid.NewGuid().ToString();

                                        newrow["gxCentID"] = df;

                                        newrow["GXCENLID"] = wdodid;

                                        // The line discount comes from DISCOUNT, which must parse.
                                        // A blank value throws, and the document is logged.
                                        newrow["GXDISCPERC"] = double.Parse(dtitem["DISCOUNT"].ToString());

                                        newrow["GXDISCTYPE"] = 10;

                                        newrow["GXDISCKIND"] = 1;

                                        newrow["GXEXECORDER"] = 900;

                                        newrow["GXDISCCALC"] = 1;



                                        tdata1.Tables["GXCOMMERCDISCLINES"].Rows.Add(newrow);



                                        // E-mail cells are appended for each line only when
                                        // ISEMAIL is true. The cast requires ISEMAIL to be a bit
                                        // value.
                                        if (!string.IsNullOrEmpty(row["ISEMAIL"].ToString()) && (bool)row["ISEMAIL"] == true)

                                        {

                                            bool dtform = formtypesct.Rows.Contains(row["DotBOID"]);



                                            if (dtform == true)

                                                dm1 += "<tr>" + dtx + gxdefi.Tables["gxItemCompanyProp"].Rows[0]["GXCODE"]?.ToString() + "</td>" + dtx + gxdefi.Tables["gxItemCompanyProp"].Rows[0]["GXDESCRIPTION"]?.ToString() + "</td>";

                                            else

                                                dm1 += "<tr>" + dtx + gxdefi.Tables["gxItemCompanyProp"].Rows[0]["GXCODE"]?.ToString() + "</td>" + dtx + gxdefi.Tables["gxItemCompanyProp"].Rows[0]["GXDESCRIPTION"]?.ToString() + "</td>";



                                            // The quantity is rounded to a whole number and the
                                            // price to two decimals. Math.Round rounds halves to
                                            // even, so 2.5 shows as 2 and 3.5 as 4.
                                            dm1 += dtx + Math.Round(double.Parse(dtitem["ITEMS"].ToString())) + "</td>" + dtx + Math.Round(double.Parse(dtitem["Price"].ToString()), 2) + "</td>";



                                            if (dtform == true)

                                            {

                                                // For the first layout, the item's list price and
                                                // its DISCA and DISCB percentages are read from STO
                                                // by the line's BOID.
                                                DataTable prices = new DataTable();

                                                using (var connection = new Connections.Connection().MobileConnection())

                                                {

                                                    using (var command = new SqlCommand())

                                                    {

                                                        command.Connection = connection;

                                                        command.CommandText = "select PRICE, DISCA, DISCB from STO where BOID = @BOID;";

                                                        command.Parameters.Add(new SqlParameter("@BOID", dtitem["BOID"].ToString().ToUpper()));

                                                        using (var da = new SqlDataAdapter(command))

                                                        {

                                                            da.Fill(prices);

                                                        }

                                                    }

                                                }

                                                // The two extra price columns are the item's list
                                                // price reduced by DISCA or DISCB percent. For
                                                // example, 10.00 with DISCA 20 gives 8.00.
                                                dm1 += dtx + Math.Round(double.Parse(prices.Rows[0]["PRICE"].ToString()) * (1 - (double.Parse(prices.Rows[0]["DISCA"].ToString())) / 100), 2) + "</td>";

                                                // For example, 10.00 with DISCB 5 gives 9.50.
                                                // Rows[0] requires an STO row with this BOID.
                                                dm1 += dtx + Math.Round(double.Parse(prices.Rows[0]["PRICE"].ToString()) * (1 - (double.Parse(prices.Rows[0]["DISCB"].ToString())) / 100), 2) + "</td></tr>";

                                            }

                                            else

                                            {

                                                dm1 += dtx + Math.Round(double.Parse(dtitem["DISCOUNT"].ToString()), 2) + "</td>";

                                                // The line total is quantity times price, less the
                                                // discount percent. For example, 3 at 10.00 with a
                                                // 10 percent discount gives 27.00.
                                                dm1 += dtx + Math.Round((double.Parse(dtitem["ITEMS"].ToString()) * double.Parse(dtitem["Price"].ToString())) * (1 - (double.Parse(dtitem["DISCOUNT"].ToString())) / 100), 2) + "</td></tr>";

                                                // Each line is followed by a second table row with
                                                // an empty first cell and the line's notes, shaded
                                                // like the line.
                                                dm1 += "<tr><td/>" + dtx;

                                                dm1 += (!string.IsNullOrEmpty(dtitem["NOTES"].ToString()) ? dtitem["NOTES"].ToString() : "");

                                                dm1 += "</td></tr>";

                                            }

                                        }

                                    }





                                }



                                // Default values are filled in by the server before posting, so
                                // every column left unset here gets its back-office default.
                                tdata1 = (DataSet)client.ExecuteOperation("Galaxy:RemoteExtConnectivity", "FixDefaultValues", new object[] { tdata1 });

                                // The identity field list for the post call holds 0, 1 and 5,
                                // passed as they are together with the dataset and true.
                                List<int> IdentityFields = new List<int>();

                                IdentityFields.Add(0);

                                IdentityFields.Add(1);

                                IdentityFields.Add(5);

                                object[] xx;

                                // The post type follows the same CustBOID test as the trader
                                // lookup. A sale is therefore posted with the customer's trader
                                // and a purchase with the supplier's.
                                if (!string.IsNullOrEmpty(row["CustBOID"].ToString()))

                                    xx = (object[])client.ExecuteOperation("Galaxy:RemoteExtConnectivity", "PostSales", new object[] { tdata1, IdentityFields, true });

                                else

                                    xx = (object[])client.ExecuteOperation("Galaxy:RemoteExtConnectivity", "PostPurchase", new object[] { tdata1, IdentityFields, true });



                                Console.WriteLine("hi3");

                                // The first result is an error text, which is empty on success.
                                // WDOC is marked as sent only when it is empty, so a failed post
                                // is retried on the next run.
                                string errorRes = xx[0].ToString();

                                DataSet t = (DataSet)xx[1];



                                Console.WriteLine("Τέλος WMSComInvoice");

                                Console.WriteLine(errorRes.Length);

                                if (errorRes.Length > 0)

                                {

                                    Console.WriteLine(errorRes + "\nWMSDOCID: " + row["ID"].ToString());

                                    SetError.NewError("SyncWMSComInvoice1", errorRes + "\nWDOCID: " + row["ID"].ToString(), errorRes + "\nWDOCID: " + row["ID"].ToString());

                                }

                                else

                                {



                                    string gxtradecode = "";

                                    using (var connection = new Connections.Connection().BackOfficeConnection())

                                    {

                                        using (var command = new SqlCommand())

                                        {

                                            command.Connection = connection;

                                            command.CommandText = "SELECT GXTRADECODE FROM GXTRADEENTRY WHERE gxid=@gxid";

                                            // The trade code is looked up by df1, the ID given to
                                            // the trade entry row before posting.
                                            command.Parameters.Add(new SqlParameter("@gxid", df1));

                                            connection.Open();

                                            // The new entry's trade code is stored in WDOC as
                                            // BOCODE alongside the BOID.
                                            gxtradecode = command.ExecuteScalar().ToString();

                                            connection.Close();

                                        }

                                    }



                                    string prevboid = string.Empty;

                                    // prevboid becomes the parent's entry ID and finalboid the
                                    // first entry of the chain that came from the back office.
                                    // Either may stay empty, and an empty one skips its linking
                                    // step.
                                    string finalboid = string.Empty;





                                    // This mobile connection runs the WDOC updates and the link
                                    // lookups. The adapters open and close it themselves, and the
                                    // scalar queries open and close it explicitly.
                                    using (var connection = new Connections.Connection().MobileConnection())

                                    {

                                        // The rows marked as sent must match the set whose lines
                                        // were posted, whether that is the siblings, the workflow
                                        // group, this document or all children of the parent.
                                        // Otherwise documents would be posted again or lost.
                                        if (MergeWDocs == false)

                                        {

                                            if (MergeByBranch == true)

                                            {

                                                DataTable dplan1 = new DataTable();

                                                using (var cmd = new SqlCommand())

                                                {



                                                    // The ID list is read on the shared conn, while the
                                                    // updates go through the separate connection below.
                                                    cmd.Connection = conn;

                                                    // There is no sent filter here, so every sibling in
                                                    // the group, including those posted before, gets the
                                                    // new BOID and BOCODE.
                                                    cmd.CommandText = "select wdoc.ID from wdoc " +

                                                          "inner join WDOT on wdoc.WDOTID = WDOT.ID " +

                                                          "inner join WSER on wdoc.WSERID = WSER.ID " +

                                                          "inner join wsed on wsed.WSERID = wser.id " +

                                                          "and wsed.wdotid = wdoc.wdotid and wsed.active=1 where pdocid=@PDOCID AND WDOT.MergeByBranch=1 and wdoc.deleted=0" +

                                                          " and wsed.BODOTID=@BODOTID";

                                                    cmd.Parameters.Add(new SqlParameter("@BODOTID", row["DOTBOID"]));

                                                    cmd.Parameters.Add(new SqlParameter("@PDOCID", row["PDOCID"]));

                                                    using (var da = new SqlDataAdapter(cmd))

                                                    {

                                                        da.Fill(dplan1);

                                                    }

                                                }

                                                foreach (DataRow rowdp1 in dplan1.Rows)

                                                {

                                                    using (var cmd1 = new SqlCommand())

                                                    {

                                                        cmd1.Connection = connection;

                                                        // Each document is updated by its own command. SENT,
                                                        // BOID and BOCODE change together, so every document
                                                        // in the group points at the new entry.
                                                        cmd1.CommandText = "Update WDOC set SENT=1,BOID=@BOID,BOCODE=@BOCODE where ID=@ID;";

                                                        cmd1.Parameters.Add(new SqlParameter("@ID", rowdp1["ID"]));

                                                        // BOID takes df, the new entry's ID. A later branch
                                                        // or workflow merge finds this entry through
                                                        // WDOC.BOID and deletes it before posting.
                                                        cmd1.Parameters.Add(new SqlParameter("@BOID", df));

                                                        cmd1.Parameters.Add(new SqlParameter("@BOCODE", gxtradecode));

                                                        // Fill is used to run the UPDATE. It opens and
                                                        // closes the connection itself.
                                                        using (var da = new SqlDataAdapter(cmd1))

                                                        {

                                                            DataTable dp1 = new DataTable();

                                                            da.Fill(dp1);

                                                        }

                                                    }

                                                }





                                            }

                                            else if (MergeByWorkflow == true)

                                            {

                                                DataTable dplan = new DataTable();

                                                using (var cmd = new SqlCommand())

                                                {

                                                    cmd.Connection = conn;

                                                    // Here the chain root is computed from @ID inside
                                                    // SQL instead of being passed as FirstID. Like the
                                                    // branch query, it has no sent filter.
                                                    cmd.CommandText = "select wdoc.id from wdoc " +

                                                          "inner join WDOT on wdoc.WDOTID = WDOT.ID " +

                                                          "inner join WSER on wdoc.WSERID = WSER.ID " +

                                                          "inner join wsed on wsed.WSERID = wser.id " +

                                                          "and wsed.wdotid = wdoc.wdotid and wsed.active=1 where [dbo].[GetFirstWDOCIDFromWDOC](wdoc.ID)=[dbo].[GetFirstWDOCIDFromWDOC](@ID) AND WDOT.MergeByWorkflow=1 and wdoc.deleted=0" +

                                                          " and wsed.BODOTID=@BODOTID";

                                                    cmd.Parameters.Add(new SqlParameter("@BODOTID", row["DOTBOID"]));

                                                    cmd.Parameters.Add(new SqlParameter("@ID", row["ID"]));



                                                    using (var da = new SqlDataAdapter(cmd))

                                                    {

                                                        da.Fill(dplan);

                                                    }

                                                }

                                                foreach (DataRow rowplan in dplan.Rows)

                                                {

                                                    using (var cmd1 = new SqlCommand())

                                                    {

                                                        cmd1.Connection = connection;

                                                        cmd1.CommandText = "Update WDOC set SENT=1,BOID=@BOID,BOCODE=@BOCODE where ID=@ID;";

                                                        cmd1.Parameters.Add(new SqlParameter("@ID", rowplan["ID"]));

                                                        cmd1.Parameters.Add(new SqlParameter("@BOID", df));

                                                        cmd1.Parameters.Add(new SqlParameter("@BOCODE", gxtradecode));

                                                        using (var da = new SqlDataAdapter(cmd1))

                                                        {

                                                            DataTable dp1 = new DataTable();

                                                            da.Fill(dp1);



                                                        }

                                                    }

                                                }



                                            }

                                            else

                                            {

                                                // Without a merge flag, only this document is
                                                // marked.
                                                using (var cmd1 = new SqlCommand())

                                                {

                                                    cmd1.Connection = connection;

                                                    cmd1.CommandText = "Update WDOC set SENT=1,BOID=@BOID,BOCODE=@BOCODE where ID=@ID;";

                                                    cmd1.Parameters.Add(new SqlParameter("@ID", row["ID"]));

                                                    cmd1.Parameters.Add(new SqlParameter("@BOID", df));

                                                    cmd1.Parameters.Add(new SqlParameter("@BOCODE", gxtradecode));

                                                    using (var da = new SqlDataAdapter(cmd1))

                                                    {

                                                        DataTable dp = new DataTable();

                                                        da.Fill(dp);



                                                    }

                                                }

                                            }

                                        }

                                        else

                                        {

                                            using (var cmd1 = new SqlCommand())

                                            {

                                                cmd1.Connection = connection;

                                                // All documents under the parent are updated in one
                                                // statement keyed by PDOCID.
                                                cmd1.CommandText = "Update WDOC set SENT=1,BOID=@BOID,BOCODE=@BOCODE where PDOCID=@PDOCID;";

                                                cmd1.Parameters.Add(new SqlParameter("@PDOCID", row["PDOCID"]));

                                                cmd1.Parameters.Add(new SqlParameter("@BOID", df));

                                                cmd1.Parameters.Add(new SqlParameter("@BOCODE", gxtradecode));

                                                using (var da = new SqlDataAdapter(cmd1))

                                                {

                                                    DataTable dp = new DataTable();

                                                    da.Fill(dp);



                                                }

                                            }

                                        }



                                        // The parent document's entry, and the first Galaxy entry
                                        // of the chain, are the sources this new entry is linked
                                        // to.
                                        using (var cmd1 = new SqlCommand())

                                        {

                                            cmd1.Connection = connection;

                                            cmd1.CommandText = @"select boid from wdoc where id=@FirstID;";

                                            // The parent's own WDOC row gives prevboid. When
                                            // PDOCID is empty, the query finds no row and prevboid
                                            // stays empty.
                                            cmd1.Parameters.Add(new SqlParameter("@FirstID", row["PDOCID"]));

                                            connection.Open();

                                            object x = null;

                                            x = cmd1.ExecuteScalar();

                                            // A NULL BOID comes back as DBNull and becomes an
                                            // empty string, which also leaves prevboid empty.
                                            if (x != null)

                                                prevboid = x.ToString();

                                            connection.Close();

                                        }

                                        using (var cmd1 = new SqlCommand())

                                        {

                                            cmd1.Connection = connection;

                                            // finalboid is first looked for among documents whose
                                            // finalwdocid is the parent and whose origin is
                                            // Galaxy.
                                            cmd1.CommandText = @"select boid from wdoc where finalwdocid=@FirstID and origin='Galaxy'";

                                            cmd1.Parameters.Add(new SqlParameter("@FirstID", row["PDOCID"]));

                                            connection.Open();

                                            object x = null;

                                            x = cmd1.ExecuteScalar();

                                            if (x != null)

                                                finalboid = x.ToString();

                                            connection.Close();

                                        }

                                        // If that finds nothing, the first document of this
                                        // document's chain is used, again only if its origin is
                                        // Galaxy.
                                        if (string.IsNullOrEmpty(finalboid))

                                        {

                                            using (var command = new SqlCommand())

                                            {

                                                command.Connection = connection;

                                                command.CommandText = @" select BOID from wdoc where id=dbo.GetFirstWDOCIDFromWDOC(@ID) and origin='Galaxy'";

                                                command.Parameters.Add(new SqlParameter("@ID", row["ID"]));



                                                connection.Open();

                                                object x = null;

                                                x = command.ExecuteScalar();

                                                if (x != null)

                                                    finalboid = x.ToString();

                                                connection.Close();

                                            }

                                        }

                                    }



                                    // Linking from the parent runs only when a parent entry ID
                                    // exists, and only GalaxyMetasximatismos with the posted lines
                                    // is called for it.
                                    if (!string.IsNullOrEmpty(prevboid))

                                    {

                                        bool ismetasx = false;

                                        using (var connection = new Connections.Connection().MobileConnection())

                                        {

                                            using (var command = new SqlCommand())

                                            {

                                                command.Connection = connection;

                                                // GetAllowWMSMetasximatismo is asked whether the
                                                // pair from the source entry to the new entry df may
                                                // be linked. NULL counts as no.
                                                command.CommandText = @" select [dbo].[GetAllowWMSMetasximatismo](@FromBOID,@ToBOID)";

                                                command.Parameters.Add(new SqlParameter("@FromBOID", prevboid));

                                                command.Parameters.Add(new SqlParameter("@ToBOID", df));



                                                connection.Open();

                                                object x = null;

                                                x = command.ExecuteScalar();

                                                if (x != null && x != DBNull.Value)

                                                    ismetasx = bool.Parse(x.ToString());

                                                connection.Close();

                                            }

                                        }

                                        // The lines are linked to the source entry only when
                                        // GetAllowWMSMetasximatismo allows that pair.
                                        if (ismetasx)

                                            GalaxyMetasximatismos(dtDOD, prevboid, df, 0, 0);

                                    }



                                    if (!string.IsNullOrEmpty(finalboid))

                                    {

                                        bool ismetasx = false;

                                        using (var connection = new Connections.Connection().MobileConnection())

                                        {

                                            using (var command = new SqlCommand())

                                            {

                                                command.Connection = connection;

                                                command.CommandText = @" select [dbo].[GetAllowWMSMetasximatismo](@FromBOID,@ToBOID)";

                                                command.Parameters.Add(new SqlParameter("@FromBOID", finalboid));

                                                command.Parameters.Add(new SqlParameter("@ToBOID", df));



                                                connection.Open();

                                                object x = null;

                                                x = command.ExecuteScalar();

                                                if (x != null && x != DBNull.Value)

                                                    ismetasx = bool.Parse(x.ToString());

                                                connection.Close();

                                            }

                                        }

                                        // For the chain's first entry, both link calls run under
                                        // the same flag: GalaxyMetasximatismos with the posted
                                        // lines, then GalaxyMetasximatismosXwrisGrammes with the
                                        // new entry and trade entry IDs.
                                        if (ismetasx)

                                            GalaxyMetasximatismos(dtDOD, finalboid, df, 0, 0);

                                        if (ismetasx)

                                            GalaxyMetasximatismosXwrisGrammes(finalboid, df, df1, 0, 0);

                                    }

                                    // The zw_aftersales procedure runs only if it exists in the
                                    // back-office database. Its failure is logged but does not
                                    // undo the posting.
                                    try

                                    {

                                        // The procedure check and the procedure call share one
                                        // back-office connection, opened and closed around each
                                        // command.
                                        using (SqlConnection conn1 = new Connections.Connection().BackOfficeConnection())

                                        {

                                            string exist = "0";

                                            SqlCommand command = new SqlCommand();

                                            command.Connection = conn1;

                                            using (SqlCommand comm = command)

                                            {

                                                // OBJECT_ID gives NULL when no object of that name
                                                // exists, and isnull turns it into 0, which the test
                                                // below reads as missing.
                                                comm.CommandText = @"select isnull(OBJECT_ID('zw_aftersales'),0) ";

                                                conn1.Open();

                                                exist = comm.ExecuteScalar().ToString();

                                                conn1.Close();

                                            }

                                            if (exist != "0")

                                            {

                                                SqlCommand command1 = new SqlCommand();

                                                command1.Connection = conn1;

                                                using (SqlCommand comm = command1)

                                                {

                                                    comm.CommandText = "zw_aftersales";

                                                    comm.CommandType = CommandType.StoredProcedure;

                                                    // An empty finalboid is passed as an empty string,
                                                    // not NULL. The new entry ID and its trade entry ID
                                                    // follow.
                                                    comm.Parameters.Add(new SqlParameter("@FirstGXID", string.IsNullOrEmpty(finalboid) ? "" : finalboid));

                                                    comm.Parameters.Add(new SqlParameter("@FinalGXID", df));

                                                    comm.Parameters.Add(new SqlParameter("@FinalGXTentID", df1));

                                                    // The timeout is raised to 150 seconds for this call
                                                    // only.
                                                    comm.CommandTimeout = 150;

                                                    conn1.Open();

                                                    comm.ExecuteNonQuery();

                                                    conn1.Close();

                                                }

                                            }



                                        }

                                    }

                                    catch (Exception ex)

                                    {

                                        SetError.NewError("zw_aftersales", ex.ToString() + "\nWDOCID: " + row["ID"].ToString(), ex.Message);

                                    }



                                    // A failure while printing comes after the document has been
                                    // posted and marked as sent, so printing is never retried.
                                    if (!string.IsNullOrEmpty(row["ISPRINT"].ToString()) && (bool)row["ISPRINT"] == true)

                                    {

                                        // The print order goes through the remote client with the
                                        // trade entry ID df1, while the report printing below is
                                        // given the entry ID df.
                                        client.ExecuteOperation("slgServices:orgaaPrintItOut", "PrintOrder", df1.ToLower());

                                    }



                                    // A non-empty Printer starts report printing whatever ISPRINT
                                    // says, so both kinds of printing can run for one document.
                                    if (!string.IsNullOrEmpty(row["Printer"].ToString()))

                                    {

                                        // Report files ending in .rpt go to Crystal Reports with
                                        // the entry ID as their first parameter. Any other file is
                                        // printed with DevExpress.
                                        if (row["PrintForm"].ToString().EndsWith(".rpt"))

                                        {

                                            try

                                            {

                                                CrystalDecisions.Shared.HTMLFormatOptions formatOpts = new CrystalDecisions.Shared.HTMLFormatOptions();

                                                CrystalDecisions.CrystalReports.Engine.ReportDocument rpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();

                                                // The report file, named by PrintForm, is loaded
                                                // from the CrystalReports folder under the
                                                // application's base directory.
                                                rpt.Load(AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\" + row["PrintForm"].ToString());



                                                // The logon user and password come from the first
                                                // GalaxyConnection row of the connection settings,
                                                // with spaces trimmed.
                                                DataRow drc = Settings.ReadXml.Connection.Tables["GalaxyConnection"].Rows[0];

                                                rpt.SetDatabaseLogon(drc["UserID"].ToString().Trim(), drc["Password"].ToString().Trim());



                                                rpt.SetParameterValue(0, df);



                                                CrystalDecisions.Shared.ExportOptions CrExportOptions = rpt.ExportOptions;



                                                CrExportOptions.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;

                                                CrExportOptions.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;

                                                CrExportOptions.FormatOptions = formatOpts;



                                                // The printer named in the row replaces the report's
                                                // own printer before printing.
                                                rpt.PrintOptions.PrinterName = row["Printer"].ToString();

                                                // PrintCopies must parse as an int. The call prints
                                                // that many copies with collation on and 0 for both
                                                // the start page and the end page.
                                                rpt.PrintToPrinter(int.Parse(row["PrintCopies"].ToString()), true, 0, 0);

                                                rpt.Close();

                                            }

                                            catch (Exception ex)

                                            {

                                                // A failure in the report engine is logged as
                                                // PrintWMSComInvoice. The other print path in the
                                                // else branch has no local catch, so its failure
                                                // falls to the per-document catch.
                                                SetError.NewError("PrintWMSComInvoice", ex.ToString() + "\nWDOCID: " + row["ID"].ToString(), ex.Message);

                                            }

                                        }

                                        else

                                            PrintDevexpress(AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\" + row["PrintForm"].ToString(), row["Printer"].ToString(), df, int.Parse(row["PrintCopies"].ToString()));

                                    }

                                }



                            }

                        }

                        catch (Exception ex)

                        {

                            string s = ex.ToString();

                            if (s == null)

                                s = "";

                            Console.WriteLine(s);

                            // Any failure while building or posting one document is logged and the
                            // loop moves on to the next document.
                            SetError.NewError("SyncWMSComInvoice2", ex.ToString() + "\nWDOCID: " + row["ID"].ToString(), ex.Message);

                            continue;

                        }

                        }



                    }

                }

                }

            }

            catch (Exception ex)

            {

                string s = ex.ToString();

                if (s == null)

                    s = "";

                Console.WriteLine(s);

                // This catch logs the exception object itself under SyncWMSComInvoice3. Rows not
                // yet reached stay unmarked and are read again on the next run.
                SetError.NewError("SyncWMSComInvoice3", ex, ex.Message);

            }

        }

    }

}
