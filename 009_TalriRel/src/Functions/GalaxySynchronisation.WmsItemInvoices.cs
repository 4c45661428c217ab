/*
 * Sends pending handheld documents of Type 2 from the mobile database to the back office as item
 * entries, one pending row per pass of a single loop. Each pass reads the merge, packing and sent
 * flags and skips documents that are not ready. It then collects lines by merge mode, folds set
 * components into one line per set and rejects the document on any set error. It builds the
 * header, trade, line, lot and serial rows, posts them through a lormetroClient session and marks
 * the source documents as sent with the new BOID. Conversions, an optional back-office procedure
 * and printing come last. One mobile connection is shared by the whole run and must be closed
 * after every explicit Open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using TalriRel.Settings;
using DalreTix.Sand.RemoteExt;
using TalriRel.Connections;


namespace TalriRel.Functions
{
    partial class GalaxySynchronisation
    {


        /// <summary>
        /// Sends every pending document of Type 2 from the handheld database to the back office as
        /// an item entry, one document per loop pass. Errors inside a pass's main try are logged
        /// and the loop moves on. Errors outside it, such as a failed parse in the pre-checks,
        /// reach the outer catch and end the whole run.
        /// </summary>
        public void syncWMSitem()
        {
            try
            {
                // ds holds only the pending table, added under the name "WDOC"; the loop reads it
                // by that name, and dtAction2 is later pointed at the same table.
                DataSet ds = new DataSet();
                DataTable read = ReadXml.Galaxy;

                // This connection is shared by the whole run. Scalar queries open and close it
                // around each call, and SqlDataAdapter.Fill opens and closes it by itself only if
                // it is closed. So every Open must be paired with a Close before the next Fill.
                using (var galaxyConnection = new Connections.Connection().MobileConnection())
                {
                    // This command serves only the initial read of pending rows; every later query
                    // in the pass builds its own command on the same connection.
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = galaxyConnection;
                        // Only rows of Type 2 are read; rows of any other type in the pending view
                        // are never touched by this method.
                        cmd.CommandText = "Select * from SYSTEM_WDOC_TOSEND where Type=2";

                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                        {
                            DataTable dtws = new DataTable();
                            dtws.TableName = "WDOC";
                            // The connection is still closed here, so Fill opens it and closes it
                            // again, and galaxyConnection is closed when the loop begins.
                            da.Fill(dtws);
                            // The key on ID lets rows of the pending view be found by ID. The loop
                            // itself walks the rows in fill order.
                            dtws.PrimaryKey = new DataColumn[] { dtws.Columns["ID"] };
                            // Once added to ds, the table is the snapshot the loop walks; rows
                            // that become pending while the run is going wait for the next run.
                            ds.Tables.Add(dtws);
                        }
                    }

                    // The rows come from the snapshot filled once above, so a document marked as
                    // sent earlier in this run is still enumerated; the WDOC re-read of the sent
                    // flag is what stops it.
                    foreach (DataRow dr in ds.Tables["WDOC"].Rows)
                    {
                        // dtAction receives this pass's lines. Every path that gets past the
                        // readiness checks and the workflow lookup fills it, so its columns exist
                        // when the DOTSET split reads them.
                        DataTable dtAction = new DataTable();

                        // bool.Parse throws on an empty or DBNull value. These three merge flags
                        // must therefore always be filled, or the exception leaves the loop and
                        // stops the whole run.
                        bool MergeWDocs = bool.Parse(dr["MergeWDocs"].ToString());
                        // Like MergeWDocs, this flag is parsed without an empty check, so a NULL
                        // value throws here outside the per-document try.
                        bool MergeByBranch = bool.Parse(dr["MergeByBranch"].ToString());
                        bool MergeByWorkflow = bool.Parse(dr["MergeByWorkflow"].ToString());
                        // WaitPkg alone may be empty, and empty counts as false.
                        bool WaitPkg = (!string.IsNullOrEmpty(dr["WaitPkg"].ToString())) && bool.Parse(dr["WaitPkg"].ToString());
                        // "0" is a value the readiness test treats as not ready, but the test
                        // pairs it with its flag, so a document with MergeWDocs off never waits on
                        // PDocStatus.
                        string PDocStatus = "0";
                        // LastPkgStatus stays "0" unless a linked packing status is found below,
                        // so a waiting document with no readable packing link is skipped.
                        string LastPkgStatus = "0";
                        // This default is always overwritten by the WDOC read below, because that
                        // read runs for every row.
                        bool sentPDOC = false;
                        // The parent's status is read only for MergeWDocs. Later, the lines are
                        // collected from all children of the parent only when that status is "2".
                        if (MergeWDocs || MergeByBranch || MergeByWorkflow)
                        {
                            // MergeByBranch and MergeByWorkflow read nothing at this point; the
                            // outer test only guards this inner one.
                            if (MergeWDocs)
                            {
                                using (SqlCommand cmdPDoc = new SqlCommand())
                                {
                                    cmdPDoc.Connection = galaxyConnection;
                                    cmdPDoc.CommandText = "select status from wdoc where id=@PDOCID";
                                    cmdPDoc.Parameters.Add(new SqlParameter("@PDOCID", dr["PDOCID"]));
                                    // ExecuteScalar does not open a closed connection the way Fill
                                    // does, so each scalar call opens it explicitly.
                                    galaxyConnection.Open();
                                    // ExecuteScalar returns null when the parent row does not
                                    // exist, and ToString then throws outside the per-document
                                    // try.
                                    PDocStatus = cmdPDoc.ExecuteScalar().ToString();
                                    // Closing before the next step keeps the pairing rule: calling
                                    // Open on a connection that is already open throws an
                                    // InvalidOperationException.
                                    galaxyConnection.Close();
                                }
                            }
                        }

                        // The sent flag is read again from WDOC instead of trusting the pending
                        // view. An earlier pass in this same run may already have marked this
                        // document as sent while posting a merged sibling, and that must not be
                        // posted twice.
                        using (SqlCommand cmdsentPDOC = new SqlCommand())
                        {
                            cmdsentPDOC.Connection = galaxyConnection;
                            cmdsentPDOC.CommandText = "select sent from wdoc where id=@ID";
                            // The document's own ID is used here, not its parent's, so each merged
                            // sibling is checked on its own sent flag.
                            cmdsentPDOC.Parameters.Add(new SqlParameter("@ID", dr["ID"]));
                            galaxyConnection.Open();
                            // bool.Parse throws when sent is NULL or the row is missing; this is
                            // outside the per-document try, so such a row ends the whole run.
                            sentPDOC = bool.Parse(cmdsentPDOC.ExecuteScalar().ToString());
                            galaxyConnection.Close();
                        }

                        // With WaitPkg set, the document waits for its packing document. The
                        // document's own type is checked first for ToPkg, then the type of its
                        // parent.
                        if (WaitPkg)
                        {
                            // sentPkg records whether this document's own type sends it through
                            // packing; sentPkgg records the same for its parent's type.
                            bool sentPkg=false;
                            bool sentPkgg = false;
                            using (SqlCommand cmdsentPkg = new SqlCommand())
                            {
                                cmdsentPkg.Connection = galaxyConnection;
                                // The ToPkg flag lives on the document type, found through WDOTID,
                                // not on the document itself.
                                cmdsentPkg.CommandText = "select ToPkg from wdot where id=@WDOTID";
                                cmdsentPkg.Parameters.Add(new SqlParameter("@WDOTID", dr["WDOTID"]));
                                galaxyConnection.Open();
                                // A NULL ToPkg makes bool.Parse throw here, again outside the
                                // per-document try.
                                sentPkg = bool.Parse(cmdsentPkg.ExecuteScalar().ToString());
                                galaxyConnection.Close();
                            }
                            // A document without a parent keeps sentPkgg false, so only its own
                            // type decides.
                            if (!string.IsNullOrEmpty(dr["PDOCID"].ToString()))
                            {
                                using (SqlCommand cmdsentPkgg = new SqlCommand())
                                {
                                    cmdsentPkgg.Connection = galaxyConnection;
                                    // The subquery resolves the parent's document type in the same
                                    // round trip, so no separate read of the parent row is needed.
                                    cmdsentPkgg.CommandText = "select ToPkg from wdot where id=(select WDOTID FROM WDOC WHERE ID=@PDOCID)";
                                    cmdsentPkgg.Parameters.Add(new SqlParameter("@PDOCID", dr["PDOCID"]));
                                    galaxyConnection.Open();
                                    sentPkgg = bool.Parse(cmdsentPkgg.ExecuteScalar().ToString());
                                    galaxyConnection.Close();
                                }
                            }

                            // Only the first linked packing status is read. With no link,
                            // ExecuteScalar returns null and the status stays "0", so the document
                            // keeps waiting.
                            if (sentPkg)
                            {
                                // The own type wins: when both types have ToPkg set, only this
                                // document's packing link is read and the parent's is never
                                // consulted.
                                using (SqlCommand cmdPkg = new SqlCommand())
                                {
                                    cmdPkg.Connection = galaxyConnection;
                                    cmdPkg.CommandText = "select top(1)status from pkgdoc a inner join LinkPkgWDOC b on a.ID=b.PkgDocID where b.WDOCID=@ID";
                                    cmdPkg.Parameters.Add(new SqlParameter("@ID", dr["ID"]));
                                    galaxyConnection.Open();
                                    var statusOfPkg = cmdPkg.ExecuteScalar();
                                    // For example, a linked packing status of 1 becomes "1", which
                                    // is not "2", so the readiness test skips the document for
                                    // now.
                                    LastPkgStatus = statusOfPkg==null?"0":statusOfPkg.ToString();
                                    galaxyConnection.Close();
                                }

                            }
                            else if (sentPkgg)
                            {
                                // This branch runs only when the document's own type has ToPkg
                                // false; the packing link is then looked up by the parent's ID, so
                                // the child waits on its parent's packing document.
                                using (SqlCommand cmdPkg = new SqlCommand())
                                {
                                    cmdPkg.Connection = galaxyConnection;
                                    cmdPkg.CommandText = "select top(1)status from pkgdoc a inner join LinkPkgWDOC b on a.ID=b.PkgDocID where b.WDOCID=@PDOCID";
                                    cmdPkg.Parameters.Add(new SqlParameter("@PDOCID", dr["PDOCID"]));
                                    galaxyConnection.Open();
                                    var statusOfPkg = cmdPkg.ExecuteScalar();
                                    LastPkgStatus = statusOfPkg==null?"0":statusOfPkg.ToString();
                                    galaxyConnection.Close();
                                }
                            }
                        }
                        // A waiting document goes on only once its packing status is exactly "2",
                        // and a merged one only once its parent's status is "2". Until then it is
                        // skipped without an error and comes back on the next run.
                        if ((WaitPkg && LastPkgStatus != "2") || (MergeWDocs && PDocStatus != "2"))
                        {
                            // A skipped document is left untouched in WDOC, so it appears in the
                            // pending view again on the next run.
                            continue;
                        }
                        if (sentPDOC)
                        {
                            // This is reached after all readiness queries have run, so an already
                            // sent document still costs those reads before it is dropped.
                            continue;
                        }

                        // Line selection depends on the merge mode. MergeByBranch takes all
                        // children of the same parent that map to the same back-office document
                        // type. MergeByWorkflow takes all documents whose chain starts at the same
                        // first document. Without a merge mode, only this document is taken.
                        // MergeWDocs takes all children of the parent, but only once the parent's
                        // status is "2".
                        if (!MergeWDocs)
                        {
                            // MergeByBranch is tested before MergeByWorkflow, so a document type
                            // with both flags set is merged by branch only.
                            if (MergeByBranch)
                            {
                                using (SqlCommand cmdAction = new SqlCommand())
                                {
                                    cmdAction.Connection = galaxyConnection;
                                    // The BOID column of the line rows is the item's STOBOID, and
                                    // WDOCBOID keeps the document's own BOID apart from it. Rows
                                    // already flagged IsSet are left out.
                                    cmdAction.CommandText = "select *,STOBOID as BOID,WDOC.BOID as WDOCBOID  from SYSTEM_WDOD_TOSEND inner join WDOC on WDOC.ID= WDOCID " +
                                    " Where WDOCID in (select wdoc.id from wdoc" +
                                    " inner join WDOT on wdoc.WDOTID = WDOT.ID" +
                                    " inner join WSER on wdoc.WSERID = WSER.ID" +
                                    " inner join wsed on wsed.WSERID = wser.id and wsed.wdotid = wdoc.wdotid and wsed.active=1 " +
                                    " where pdocid=@PDOCID AND WDOT.MergeByBranch=1 and wdoc.deleted=0 and wsed.BODOTID=@BODOTID) " +
                                    " and (IsSet is null or isSet=0)" +
                                    " order by SYSTEM_WDOD_TOSEND.id";
                                    // A NULL parent ID compares as unknown in the pdocid filter,
                                    // so a parentless document finds no siblings and dtAction
                                    // stays empty.
                                    cmdAction.Parameters.Add(new SqlParameter("@PDOCID", dr["PDOCID"]));
                                    // @BODOTID keeps the group to siblings whose series maps them
                                    // to the same back-office document type as this document.
                                    cmdAction.Parameters.Add(new SqlParameter("@BODOTID", dr["DOTBOID"]));

                                    using (SqlDataAdapter da = new SqlDataAdapter(cmdAction))
                                    {
                                        dtAction.TableName = "WDOD";
                                        da.Fill(dtAction);
                                    }
                                }

                                // These are siblings that an earlier run already posted. Their
                                // back-office entry is deleted below so the new merged entry,
                                // which holds their lines again, replaces it.
                                DataTable dtBOIDs = new DataTable();
                                // Unlike the marking query further down, this one requires sent=1,
                                // so only siblings with an earlier back-office entry are looked
                                // at.
                                using (SqlCommand cmdBOIDs = new SqlCommand())
                                {
                                    cmdBOIDs.Connection = galaxyConnection;
                                    cmdBOIDs.CommandText = "select wdoc.BOID,WDOC.ID from wdoc" +
                                    " inner join WDOT on wdoc.WDOTID = WDOT.ID" +
                                    " inner join WSER on wdoc.WSERID = WSER.ID" +
                                    " inner join wsed on wsed.WSERID = wser.id and wsed.wdotid = wdoc.wdotid and wsed.active=1" +
                                    " where pdocid=@PDOCID AND WDOT.MergeByBranch=1 and wdoc.deleted=0 and wdoc.sent=1 and wsed.BODOTID=@BODOTID";
                                    cmdBOIDs.Parameters.Add(new SqlParameter("@BODOTID", dr["DOTBOID"]));
                                    cmdBOIDs.Parameters.Add(new SqlParameter("@PDOCID", dr["PDOCID"]));
                                    using (SqlDataAdapter da = new SqlDataAdapter(cmdBOIDs))
                                    {
                                        // galaxyConnection is closed at this point, so Fill opens
                                        // and closes it by itself.
                                        da.Fill(dtBOIDs);
                                    }
                                }

                                // Each posted sibling is handled on its own, and a failed delete
                                // of one does not stop the others.
                                foreach (DataRow boid in dtBOIDs.Rows)
                                {
                                    // A sibling without a stored BOID has nothing in the back
                                    // office to remove.
                                    if (!string.IsNullOrEmpty(boid[0].ToString()))
                                    {
                                        int exist = 0;
                                        // The existence check goes to the back-office database, so
                                        // a stored BOID whose entry is already gone there is not
                                        // deleted again.
                                        using (var connection = new Connections.Connection().BackOfficeConnection())
                                        {
                                            using (SqlCommand cdm = new SqlCommand())
                                            {
                                                cdm.Connection = connection;
                                                cdm.CommandText = "select count(*) from GXITEMENTRY where gxid=@gxid;";
                                                cdm.Parameters.Add(new SqlParameter("@gxid", boid[0].ToString()));
                                                connection.Open();
                                                // count(*) without GROUP BY always returns one row,
                                                // so the scalar here is never null.
                                                exist = int.Parse(cdm.ExecuteScalar().ToString());
                                                connection.Close();
                                            }
                                        }
                                        // The delete is tried only when the entry still exists in
                                        // the back office.
                                        if (exist > 0)
                                        {
                                            try
                                            {
                                                // A new session is opened for each delete and
                                                // disposed when its using block ends.
                                                using (lormetroClient session = lormetroClient.GetInstance(lormetroClient.GetCookie(new Connections.Connection().InitSLChannel())))
                                                {
                                                    // Check is called on the new session before it is
                                                    // used, the same order the posting session follows
                                                    // below.
                                                    session.Check();
                                                    List<int> lostatecheck = new List<int>();

                                                    lostatecheck.Add(0);
                                                    lostatecheck.Add(5);

                                                    // The delete uses the sibling's stored BOID, which
                                                    // is the ID of the item entry it was posted as.
                                                    session.DbDeleteByID("Galaxy.ItemEntry", boid[0].ToString());
                                                }
                                            }
                                            catch (Exception s2)
                                            {
                                                // A failed delete is logged with the sibling's ID,
                                                // and the pass goes on.
                                                SetError.NewError("Failed To Delete WDOC", s2.ToString() + "\nWDOCID: " + boid[1].ToString(), s2.Message + "\nWDOCID: " + boid[1].ToString());
                                                // When the old entry could not be removed, that
                                                // sibling's lines are dropped from dtAction through
                                                // WDOCBOID, so they are not posted a second time
                                                // while the old entry still holds them. ToList
                                                // materialises the matches before any row is
                                                // deleted.
                                                foreach (DataRow row in dtAction.AsEnumerable().Where(x => x.Field<string>("WDOCBOID") == boid[0].ToString()).ToList())
                                                {
                                                    row.Delete();
                                                }
                                                // AcceptChanges removes the rows marked Deleted from
                                                // the table. Without it, the later LINQ reads over
                                                // dtAction would meet deleted rows and throw when a
                                                // field is read.
                                                dtAction.AcceptChanges();
                                            }
                                        }
                                    }
                                }

                            }
                            else if (MergeByWorkflow)
                            {
                                // The first document of the workflow chain is the key that groups
                                // all documents of one flow.
                                string entoliID = "";
                                using (SqlCommand cdm = new SqlCommand())
                                {
                                    cdm.Connection = galaxyConnection;
                                    // The database function returns the first document of the
                                    // chain that this document belongs to.
                                    cdm.CommandText = "select [dbo].[GetFirstWDOCIDFromWDOC](@FirstID)";
                                    cdm.Parameters.Add(new SqlParameter("@FirstID", dr["ID"]));
                                    galaxyConnection.Open();
                                    object x = null;

                                    x = cdm.ExecuteScalar();
                                    // "0" and null both mean there is no first document. The pass
                                    // is then skipped quietly, so nothing is posted for this
                                    // document.
                                    if (x != null && x.ToString() != "0")
                                    {
                                        entoliID = x.ToString();
                                    }
                                    galaxyConnection.Close();
                                }
                                if (string.IsNullOrEmpty(entoliID))
                                {
                                    // The pass ends here without any log entry and without
                                    // touching WDOC, so the document is tried again on the next
                                    // run.
                                    continue;
                                }
                                using (SqlCommand cmdAction = new SqlCommand())
                                {
                                    cmdAction.Connection = galaxyConnection;
                                    // Same selection as the branch merge, but grouped by the first
                                    // document of the chain instead of by parent.
                                    cmdAction.CommandText = "select *,STOBOID as BOID,WDOC.BOID as WDOCBOID  from SYSTEM_WDOD_TOSEND inner join WDOC on WDOC.ID= WDOCID " +
                                    " Where WDOCID in (select wdoc.id from wdoc" +
                                    " inner join WDOT on wdoc.WDOTID = WDOT.ID" +
                                    " inner join WSER on wdoc.WSERID = WSER.ID" +
                                    " inner join wsed on wsed.WSERID = wser.id and wsed.wdotid = wdoc.wdotid and wsed.active=1" +
                                    " where [dbo].[GetFirstWDOCIDFromWDOC](wdoc.ID)=@EntoliID AND WDOT.MergeByWorkflow=1 and wdoc.deleted=0 and wsed.BODOTID=@BODOTID) " +
                                    " and (IsSet is null or isSet=0)" +
                                    " order by SYSTEM_WDOD_TOSEND.id";

                                    // entoliID holds the scalar as text; the query compares it
                                    // with the function result for every candidate document.
                                    cmdAction.Parameters.Add(new SqlParameter("@EntoliID", entoliID));

                                    cmdAction.Parameters.Add(new SqlParameter("@BODOTID", dr["DOTBOID"]));

                                    using (SqlDataAdapter da = new SqlDataAdapter(cmdAction))
                                    {
                                        dtAction.TableName = "WDOD";
                                        da.Fill(dtAction);
                                    }
                                }

                                // These rows drive the same existence check, delete and failure
                                // handling as the branch merge, only grouped by chain.
                                DataTable dtBOIDs = new DataTable();
                                using (SqlCommand cmdBOIDs = new SqlCommand())
                                {
                                    cmdBOIDs.Connection = galaxyConnection;
                                    // Documents of the same chain that were already sent have
                                    // their earlier back-office entry removed, as in the branch
                                    // merge.
                                    cmdBOIDs.CommandText = "select wdoc.BOID,WDOC.ID from wdoc" +
                                    " inner join WDOT on wdoc.WDOTID = WDOT.ID" +
                                    " inner join WSER on wdoc.WSERID = WSER.ID" +
                                    " inner join wsed on wsed.WSERID = wser.id and wsed.wdotid = wdoc.wdotid and wsed.active=1" +
                                    " where [dbo].[GetFirstWDOCIDFromWDOC](wdoc.ID)=@EntoliID and wdoc.sent=1 AND WDOT.MergeByWorkflow=1 and wdoc.deleted=0 and wsed.BODOTID=@BODOTID";
                                    cmdBOIDs.Parameters.Add(new SqlParameter("@BODOTID", dr["DOTBOID"]));
                                    cmdBOIDs.Parameters.Add(new SqlParameter("@EntoliID", entoliID));
                                    using (SqlDataAdapter da = new SqlDataAdapter(cmdBOIDs))
                                    {
                                        da.Fill(dtBOIDs);
                                    }
                                }

                                // As in the branch merge, each sibling is counted in the back
                                // office, deleted when present, and on failure its lines are
                                // removed from dtAction.
                                foreach (DataRow boid in dtBOIDs.Rows)
                                {
                                    if (!string.IsNullOrEmpty(boid[0].ToString()))
                                    {
                                        int exist = 0;
                                        using (var connection = new Connections.Connection().BackOfficeConnection())
                                        {
                                            using (SqlCommand cdm = new SqlCommand())
                                            {
                                                cdm.Connection = connection;
                                                cdm.CommandText = "select count(*) from GXITEMENTRY where gxid=@gxid;";
                                                cdm.Parameters.Add(new SqlParameter("@gxid", boid[0].ToString()));
                                                connection.Open();
                                                exist = int.Parse(cdm.ExecuteScalar().ToString());
                                                connection.Close();
                                            }
                                        }
                                        if (exist > 0)
                                        {
                                            try
                                            {
                                                using (lormetroClient session = lormetroClient.GetInstance(lormetroClient.GetCookie(new Connections.Connection().InitSLChannel())))
                                                {
                                                    session.Check();
                                                    List<int> lostatecheck = new List<int>();

                                                    lostatecheck.Add(0);
                                                    lostatecheck.Add(5);

                                                    session.DbDeleteByID("Galaxy.ItemEntry", boid[0].ToString());
                                                }
                                            }
                                            catch (Exception s2)
                                            {
                                                // The failure is logged under the same title as in
                                                // the branch merge, so the log text alone does not
                                                // tell the two modes apart.
                                                SetError.NewError("Failed To Delete WDOC", s2.ToString() + "\nWDOCID: " + boid[1].ToString(), s2.Message + "\nWDOCID: " + boid[1].ToString());
                                                foreach (DataRow row in dtAction.AsEnumerable().Where(x => x.Field<string>("WDOCBOID") == boid[0].ToString()).ToList())
                                                {
                                                    row.Delete();
                                                }
                                                dtAction.AcceptChanges();
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // No merge mode is set, so only this document contributes lines
                                // and nothing earlier is deleted in the back office.
                                using (SqlCommand cmdAction = new SqlCommand())
                                {
                                    cmdAction.Connection = galaxyConnection;
                                    // Only this document's own lines, in line ID order, so line
                                    // numbers follow the handheld order.
                                    cmdAction.CommandText = "select *,STOBOID as BOID from SYSTEM_WDOD_TOSEND Where WDOCID=@WDOCID and (IsSet is null or isSet=0) order by id";
                                    // This query has no WDOC join, so dtAction gets no WDOCBOID
                                    // column; only the merge paths read that column.
                                    cmdAction.Parameters.Add(new SqlParameter("@WDOCID", dr["ID"]));

                                    using (SqlDataAdapter da = new SqlDataAdapter(cmdAction))
                                    {
                                        dtAction.TableName = "WDOD";
                                        da.Fill(dtAction);
                                    }

                                }
                            }
                        }
                        else if (PDocStatus == "2")
                        {
                            // The readiness test already required PDocStatus "2" for MergeWDocs,
                            // so this branch always runs for a MergeWDocs document that gets this
                            // far.
                            using (SqlCommand cmdAction = new SqlCommand())
                            {
                                cmdAction.Connection = galaxyConnection;
                                // Lines of every undeleted child of the parent go into one entry.
                                cmdAction.CommandText = "select *,STOBOID as BOID from SYSTEM_WDOD_TOSEND Where WDOCID in (select id from wdoc where pdocid=@PDOCID and wdoc.deleted=0)  and (IsSet is null or isSet=0) order by id";
                                // Children are found by the parent's ID alone; no series or
                                // back-office type filter applies here, unlike the branch merge.
                                cmdAction.Parameters.Add(new SqlParameter("@PDOCID", dr["PDOCID"]));

                                using (SqlDataAdapter da = new SqlDataAdapter(cmdAction))
                                {
                                    dtAction.TableName = "WDOD";
                                    da.Fill(dtAction);
                                }
                            }
                        }


                        // Clone copies only the schema. This table collects the final lines to
                        // post.
                        DataTable dts1clone = dtAction.Clone();



                        // Lines are split by DOTSET. False means a plain line that is copied as it
                        // is. True means a component of a set item, and those are folded into one
                        // line per set below.
                        List<DataRow> copyWDODTOSEND = dtAction.AsEnumerable().Where(row => row.Field<bool>("DOTSET") == false).ToList();

                        // Field<bool> throws on a NULL DOTSET; this runs outside the per-document
                        // try, so such a line ends the whole run.
                        List<DataRow> checkSetSplits = dtAction.AsEnumerable().Where(row => row.Field<bool>("DOTSET") == true).ToList();

                        // text collects one line per failed set check; it stays empty only when
                        // every set passes.
                        String text = "";




                        // dts1SetSplit holds one representative row per set and is built from the
                        // DOTSET rows only.
                        DataTable dts1SetSplit = dtAction.Clone();
                        // Only the first component met for each SETID goes into dts1SetSplit. It
                        // stands for the whole set.
                        foreach (DataRow setrow in checkSetSplits)
                        {
                            // The test looks at rows already imported, so the first component of
                            // each set passes it and the second and later components are skipped.
                            if (dts1SetSplit.AsEnumerable().Where(x => x.Field<string>("SETID") == setrow["SETID"].ToString()).Count() == 0)
                            {
                                // A divisor of 1 means that a set with no definition row gets
                                // ITEMSSPECIAL equal to its summed ITEMS.
                                double parts = 1;


                                string boid = "";
                                // The set's quantity is the sum of ITEMS over all of its
                                // components. For example, components counted 4 and 6 give ITEMS =
                                // 10.
                                setrow["ITEMS"] = dtAction.AsEnumerable().Where(x => x.Field<string>("SETID") == setrow["SETID"].ToString()).Sum(x => x.Field<decimal>("ITEMS"));
                                // The summed ITEMS is written into the component row itself, which
                                // still belongs to dtAction, before the row is imported. A
                                // separate mobile connection serves the set lookups, and Fill
                                // opens and closes it.
                                using (var connection3 = new Connections.Connection().MobileConnection())
                                {
                                    SqlCommand cmdd = new SqlCommand();
                                    cmdd.Connection = connection3;
                                    // The component's quantity in the set definition and the set
                                    // item's own BOID. The join is on the set, so the BOID is the
                                    // set item's, not the component's.
                                    cmdd.CommandText = "Select quantity, boid from setsto inner join sto on sto.id = setsto.setid where setid=@setid and stoid=@stoid";
                                    // The definition row is found from the set and the item of the
                                    // first component met for that set.
                                    cmdd.Parameters.Add(new SqlParameter("@setid", setrow["SETID"].ToString()));
                                    cmdd.Parameters.Add(new SqlParameter("@stoid", setrow["STOID"].ToString()));


                                    DataTable tt = new DataTable();
                                    using (SqlDataAdapter da = new SqlDataAdapter(cmdd))
                                    {
                                        da.Fill(tt);
                                    }
                                    // With no definition row, the divisor stays 1 and BOID stays
                                    // empty.
                                    if (tt != null && tt.Rows.Count > 0)
                                    {
                                        // The number of sets is the summed quantity divided by the
                                        // component's share. For example, 10 pieces at 2 per set
                                        // give ITEMSSPECIAL = 5.
                                        parts = double.Parse(tt.Rows[0][0].ToString());
                                        boid = tt.Rows[0][1].ToString();
                                    }
                                    connection3.Close();
                                }
                                // Setting BOID to the set's BOID means the set is later posted as
                                // the set item.
                                setrow["ITEMSSPECIAL"] = double.Parse(setrow["ITEMS"].ToString()) / parts;
                                setrow["BOID"] = boid;



                                // ImportRow copies the row with its changed ITEMS, ITEMSSPECIAL
                                // and BOID into dts1SetSplit.
                                dts1SetSplit.ImportRow(setrow);
                            }
                        }
                        // Each set is checked twice. The number of active components in the
                        // definition must match the rows found, and every row's set count must
                        // equal the first one's. Each failure adds a readable line to text.
                        foreach (DataRow part in dts1SetSplit.Rows)
                        {
                            double spectialUnitRatio = 0;
                            // First() throws when no row matches. That exception is not caught
                            // inside the pass and ends the whole run.
                            spectialUnitRatio = double.Parse(dts1SetSplit.AsEnumerable().Where(x => x.Field<string>("ITEMID") == part["SETID"].ToString()).First()["ITEMSSPECIAL"].ToString());
                            using (var connection3 = new Connections.Connection().MobileConnection())
                            {

                                SqlCommand cmdd = new SqlCommand();
                                cmdd.Connection = connection3;
                                // Only active components of the set definition are counted.
                                cmdd.CommandText = "Select count(*) from setsto where setid=@setid and active=1";
                                cmdd.Parameters.Add(new SqlParameter("@setid", part["SETID"].ToString()));
                                // The command is reused for the two name lookups below with the
                                // same @setid parameter, so the name query needs no new parameter.
                                connection3.Open();

                                // partscount is the number of components the definition expects
                                // for this set.
                                int partscount = int.Parse(cmdd.ExecuteScalar().ToString());

                                connection3.Close();
                                int partscountbefore = dts1SetSplit.AsEnumerable().Where(x => x.Field<string>("ITEMID") == part["SETID"].ToString()).Count();
                                // For example, a definition with three active components and only
                                // two component rows found adds one missing-parts line for the
                                // set.
                                if (partscount != partscountbefore)
                                {
                                    cmdd.CommandText = "Select code + ' - ' + notes as DESCR from sto where id=@setid";
                                    connection3.Open();

                                    // The set's code and notes are read only when a check fails,
                                    // so a valid set costs just the count query.
                                    string sctname = cmdd.ExecuteScalar().ToString();

                                    connection3.Close();
                                    // The message text is kept as it stands, followed by the set's
                                    // code and notes and a line break, so several failing sets
                                    // give several lines.
                                    text += "Λείπουν κομμάτια από το σετ-είδος " + sctname + Environment.NewLine;
                                }

                                // The set counts are compared as doubles, so results such as 10/3
                                // must come out exactly the same on every row to pass.
                                if (spectialUnitRatio != double.Parse(part["ITEMSSPECIAL"].ToString()))
                                {
                                    cmdd.CommandText = "Select code + ' - ' + notes as DESCR from sto where id=@setid";
                                    connection3.Open();

                                    string sctname = cmdd.ExecuteScalar().ToString();

                                    connection3.Close();
                                    // A set can fail both checks and then adds two lines to text.
                                    text += "Δεν είναι σωστές οι ποσότητες στα κομμάτια του είδους-σετ " + sctname + Environment.NewLine;
                                }
                            }
                        }



                        // Any set error rejects the whole document. It is logged and not posted,
                        // and it comes back on the next run until the handheld data is corrected.
                        if (!string.IsNullOrEmpty(text))
                        {
                            // The logged detail carries the document ID, while the third argument
                            // holds only the error text.
                            SetError.NewError("SyncWMSItemInvoice", text + "\nWDOCID: " + dr["ID"]?.ToString(), text);
                            continue;
                        }


                        // Plain lines are copied first, so they keep their order ahead of the set
                        // lines.
                        foreach (DataRow row in copyWDODTOSEND)
                        {
                            // ImportRow copies each plain row with its values into dts1clone.
                            dts1clone.ImportRow(row);
                        }



                        // Each set becomes a single line for the set item. STOID is replaced by
                        // SETID, ITEMS becomes the number of sets, and ITEMSSPECIAL is cleared. A
                        // set whose SETID already appears among the plain lines is not added
                        // again.
                        foreach (DataRow part in dts1SetSplit.Rows)
                        {
                            // The lookup runs over dts1clone as it grows, including set rows
                            // imported earlier in this loop, so each SETID is imported at most
                            // once.
                            if (dts1clone.AsEnumerable().Where(x => x.Field<string>("SETID") == part["SETID"].ToString()).Count() == 0)
                            {

                                // For example, a set counted at ITEMSSPECIAL 5 becomes a line of 5
                                // set items.
                                part["ITEMS"] = part["ITEMSSPECIAL"];
                                part["ITEMSSPECIAL"] = 0;
                                // BOID already points at the set item from the definition lookup,
                                // and STOID now does too, so the line no longer names any
                                // component.
                                part["STOID"] = part["SETID"];
                                dts1clone.ImportRow(part);





                            }
                        }




                        dtAction.PrimaryKey = new DataColumn[] { dtAction.Columns["ID"] };
                        DataTable dtAction2 = new DataTable();
                        DataTable sm = new DataTable();

                        // dtAction2 and sm are aliases of the existing tables, not copies. sm
                        // holds the final lines that are passed on to the conversions.
                        dtAction2 = ds.Tables["WDOC"];
                        sm = dts1clone;

                        // This try covers building, posting, marking, conversions and printing; an
                        // error here is logged for this document and the loop goes on.
                        try
                        {
                            // One session is opened per document and disposed when the pass ends,
                            // after printing.
                            using (lormetroClient session = lormetroClient.GetInstance(lormetroClient.GetCookie(new Connections.Connection().InitSLChannel())))
                            {
                                session.Check();

                                int rw = dtAction2.Rows.IndexOf(dr);

                                // Two fresh GUIDs are made: one for the trade header and one for
                                // the item entry. Every line, lot and serial row below points back
                                // to both through gxTentID and gxIentID.
                                string TradeID = Guid.NewGuid().ToString();
                                string ItemEntryTables = Guid.NewGuid().ToString();
                                // createEntry receives the post's error text; it stays empty when
                                // no entry is built in this pass.
                                string createEntry = string.Empty;
                                // A document that already has a BOID is not built again. Its BOID
                                // becomes the entry ID and createEntry stays empty, so the
                                // marking, conversions and printing still run for it.
                                if (string.IsNullOrWhiteSpace(dr["BOID"].ToString()))
                                {
                                    DataSet createITET = new DataSet();
                                    DataSet gettingITET = new DataSet();
                                    DataSet GalaxyServer;
                                    DataSet dtfooo = new DataSet();

                                    // These console lines only report progress; nothing reads them
                                    // back.
                                    Console.WriteLine("DotBOID:" + dr["DotBOID"].ToString().ToUpper());

                                    // The entry type's ID is upper-cased for the lookup. IDs
                                    // written into new rows are lower-cased throughout, so the two
                                    // cases must not be mixed up.
                                    gettingITET = session.DbGetMasterByID("Galaxy.ITEMENTRYTYPE", dr["DotBOID"].ToString().ToUpper());

                                    foreach (DataTable a in gettingITET.Tables)
                                    {
                                        Console.WriteLine(a.TableName);
                                    }

                                    Console.WriteLine("ItemEntryTables= " + gettingITET.Tables.Count.ToString());
                                    // The new-master dataset must contain tables named
                                    // gxTradeEntry, gxItemEntryLines, GXLOTSATTRTRADELINES and
                                    // GXSNTRADELINES, which are filled below; its first table
                                    // takes the header row.
                                    createITET = session.DbNewMaster("Galaxy.ItemEntry");
                                    DataRow drn = createITET.Tables[0].NewRow();

                                    // gxID of the header is the item entry GUID, and the lines,
                                    // lots and serials point back to it through gxIentID.
                                    drn["gxID"] = ItemEntryTables;

                                    drn["gxTentID"] = TradeID;
                                    // The entry type's company properties, such as lot and serial
                                    // tracking, are read from this same dataset further down.
                                    drn["gxItetID"] = gettingITET.Tables["gxItemEntryType"].Rows[0]["gxID"].ToString().ToLower();
                                    // A blank branch or warehouse BOID is written as DBNull, never
                                    // as an empty string.
                                    drn["GXCMPSID1"] = (!string.IsNullOrWhiteSpace(dr["BraBOID"].ToString()) ? dr["BraBOID"].ToString().ToLower() : DBNull.Value);
                                    drn["GXWRHSID1"] = (!string.IsNullOrWhiteSpace(dr["WarBOID"].ToString()) ? dr["WarBOID"].ToString().ToLower() : DBNull.Value);
                                    // The second branch and warehouse are set only when both
                                    // differ from the first. A transfer inside one branch, or
                                    // inside one warehouse, leaves them empty.
                                    if (dr["BraBOID2"].ToString() != dr["BraBOID"].ToString() && dr["WarBOID2"].ToString() != dr["WarBOID"].ToString())
                                    {
                                        drn["GXCMPSID2"] = (!string.IsNullOrWhiteSpace(dr["BraBOID2"].ToString()) ? dr["BraBOID2"].ToString().ToLower() : DBNull.Value);
                                        drn["GXWRHSID2"] = (!string.IsNullOrWhiteSpace(dr["WarBOID2"].ToString()) ? dr["WarBOID2"].ToString().ToLower() : DBNull.Value);
                                    }

                                    // The header row goes in before the trade row; both share
                                    // TradeID, the header through gxTentID and the trade row
                                    // through gxID.
                                    createITET.Tables[0].Rows.Add(drn);


                                    drn = createITET.Tables["gxTradeEntry"].NewRow();

                                    drn["gxID"] = TradeID.ToLower();
                                    // CDATE is copied unchanged as the trade date.
                                    drn["gxTradeDate"] = dr["CDATE"];
                                    // Blank handheld fields are sent as DBNull rather than empty
                                    // strings, so the back office applies its own defaults.
                                    drn["gxStringField1"] = string.IsNullOrWhiteSpace(dr["STRING0"].ToString()) ? DBNull.Value : dr["STRING0"];
                                    drn["gxStringField2"] = string.IsNullOrWhiteSpace(dr["STRING1"].ToString()) ? DBNull.Value : dr["STRING1"];
                                    drn["gxStringField3"] = string.IsNullOrWhiteSpace(dr["STRING2"].ToString()) ? DBNull.Value : dr["STRING2"];
                                    drn["gxStringField4"] = string.IsNullOrWhiteSpace(dr["STRING3"].ToString()) ? DBNull.Value : dr["STRING3"];
                                    drn["gxStringField5"] = string.IsNullOrWhiteSpace(dr["STRING4"].ToString()) ? DBNull.Value : dr["STRING4"];
                                    drn["gxStringField6"] = string.IsNullOrWhiteSpace(dr["STRING5"].ToString()) ? DBNull.Value : dr["STRING5"];
                                    drn["gxStringField7"] = string.IsNullOrWhiteSpace(dr["STRING6"].ToString()) ? DBNull.Value : dr["STRING6"];
                                    // Without a series BOID, GXDNUMID keeps its new-row value.
                                    if (!string.IsNullOrEmpty(dr["SERBOID"].ToString()))
                                    {
                                        // The series BOID is lower-cased like the other IDs
                                        // written into new rows.
                                        drn["GXDNUMID"] = dr["SERBOID"].ToString().ToLower();
                                    }
                                    drn["GXFLOATFIELD1"] = string.IsNullOrWhiteSpace(dr["NUMBER0"].ToString()) ? DBNull.Value : dr["NUMBER0"];
                                    drn["GXFLOATFIELD2"] = string.IsNullOrWhiteSpace(dr["NUMBER1"].ToString()) ? DBNull.Value : dr["NUMBER1"];
                                    drn["GXFLOATFIELD3"] = string.IsNullOrWhiteSpace(dr["NUMBER2"].ToString()) ? DBNull.Value : dr["NUMBER2"];
                                    drn["GXFLOATFIELD4"] = string.IsNullOrWhiteSpace(dr["NUMBER3"].ToString()) ? DBNull.Value : dr["NUMBER3"];
                                    drn["GXFLOATFIELD5"] = string.IsNullOrWhiteSpace(dr["NUMBER4"].ToString()) ? DBNull.Value : dr["NUMBER4"];
                                    drn["GXFLOATFIELD6"] = string.IsNullOrWhiteSpace(dr["NUMBER5"].ToString()) ? DBNull.Value : dr["NUMBER5"];
                                    drn["GXFLOATFIELD7"] = string.IsNullOrWhiteSpace(dr["NUMBER6"].ToString()) ? DBNull.Value : dr["NUMBER6"];
                                    drn["gxDateField1"] = string.IsNullOrWhiteSpace(dr["DATE0"].ToString()) ? DBNull.Value : dr["DATE0"];
                                    drn["gxDateField2"] = string.IsNullOrWhiteSpace(dr["DATE1"].ToString()) ? DBNull.Value : dr["DATE1"];
                                    drn["gxDateField3"] = string.IsNullOrWhiteSpace(dr["DATE2"].ToString()) ? DBNull.Value : dr["DATE2"];
                                    drn["gxBooleanField1"] = string.IsNullOrWhiteSpace(dr["BOOL0"].ToString()) ? DBNull.Value : dr["BOOL0"];
                                    drn["gxBooleanField2"] = string.IsNullOrWhiteSpace(dr["BOOL1"].ToString()) ? DBNull.Value : dr["BOOL1"];
                                    drn["gxBooleanField3"] = string.IsNullOrWhiteSpace(dr["BOOL2"].ToString()) ? DBNull.Value : dr["BOOL2"];
                                    drn["gxBooleanField4"] = string.IsNullOrWhiteSpace(dr["BOOL3"].ToString()) ? DBNull.Value : dr["BOOL3"];
                                    // NOTES is checked with IsNullOrEmpty, so notes made only of
                                    // spaces are kept, unlike the fields above that use
                                    // IsNullOrWhiteSpace.
                                    drn["gxComments"] = string.IsNullOrEmpty(dr["NOTES"].ToString()) ? DBNull.Value : dr["NOTES"];
                                    createITET.Tables["gxTradeEntry"].Rows.Add(drn);

                                    // i is the running line number, 1, 2, 3 and so on, over the
                                    // posted lines.
                                    int i = 0;
                                    // mergelines stays false unless the document type has
                                    // MergeLines set to true.
                                    bool mergelines = false;
                                    using (SqlCommand cdm = new SqlCommand())
                                    {
                                        cdm.Connection = galaxyConnection;
                                        cdm.CommandText = "select MergeLines from WDOT where ID=@WDOTID";
                                        cdm.Parameters.Add(new SqlParameter("@WDOTID", dr["WDOTID"].ToString()));
                                        // galaxyConnection is closed at this point, so it is
                                        // opened for this one scalar and closed right after.
                                        galaxyConnection.Open();
                                        object x = cdm.ExecuteScalar();

                                        // A missing document type or a null value means no line
                                        // merging.
                                        mergelines = x != null && x != DBNull.Value && bool.Parse(x.ToString());

                                        galaxyConnection.Close();
                                    }
                                    if (mergelines)
                                    {
                                        // With merging, lines of the same item are folded into
                                        // one. The quantities are summed, and the first row
                                        // supplies the price, VAT, notes and extra fields. For
                                        // example, three scans of one item with 2, 3 and 1 pieces
                                        // become one line of 6.
                                        foreach (string STOBOID in dts1clone.AsEnumerable().Select(x => x.Field<string>("BOID")).Distinct().ToList())
                                        {
                                            // i grows once per distinct BOID. For example, rows
                                            // for items A, B and A give two lines, numbered 1 for
                                            // A and 2 for B.
                                            i++;
                                            // FPA holds the back-office VAT category ID found for
                                            // the percentage, not the percentage itself.
                                            string FPA = "";
                                            DataTable dtDOA = new DataTable();
                                            // dataRow is the first row for this BOID in dts1clone
                                            // order, which puts plain lines before set lines.
                                            DataRow dataRow = dts1clone.AsEnumerable().Where(x => x.Field<string>("BOID") == STOBOID).First();
                                            // tbl keeps all the merged rows so that their
                                            // quantities can be summed and each row can still get
                                            // its own lot and serial line.
                                            DataTable tbl = dts1clone.AsEnumerable().Where(x => x.Field<string>("BOID") == STOBOID).CopyToDataTable();
                                            // A back-office connection is opened per line for the
                                            // item and VAT lookups and disposed when the block
                                            // ends.
                                            using (SqlConnection conn = new Connections.Connection().BackOfficeConnection())
                                            {
                                                using (SqlCommand cdm = new SqlCommand())
                                                {
                                                    cdm.Connection = conn;
                                                    // The line's BOID is a company-property ID; this
                                                    // query turns it into the item ID that
                                                    // DbGetMasterByID needs.
                                                    cdm.CommandText = "select GXITEMID from GXITEMCOMPANYPROP where gxid=@gxid;";
                                                    cdm.Parameters.Add(new SqlParameter("@gxid", dataRow["BOID"].ToString().ToUpper()));
                                                    // conn is closed here, so Fill opens and closes it;
                                                    // the VAT scalar below then opens it explicitly.
                                                    using (SqlDataAdapter da = new SqlDataAdapter(cdm))
                                                    {
                                                        da.Fill(dtDOA);
                                                    }
                                                }

                                                if (!string.IsNullOrEmpty(dataRow["FPA"].ToString()))
                                                {
                                                    using (SqlCommand cdm = new SqlCommand())
                                                    {
                                                        cdm.Connection = conn;
                                                        // The VAT category is matched by percentage, and the
                                                        // first match is used. With no match, FPA stays
                                                        // empty and the line gets no VAT category.
                                                        cdm.CommandText = "select top(1)GXID from GXVATCATEGORY where GXPERCENTAGE=@FPA;";
                                                        // For example, a handheld FPA of "24" is parsed to
                                                        // 24 and matched against GXPERCENTAGE 24.
                                                        cdm.Parameters.Add(new SqlParameter("@FPA", double.Parse(dataRow["FPA"].ToString())));
                                                        conn.Open();
                                                        object x = cdm.ExecuteScalar();
                                                        FPA = x == null ? "" : x.ToString();
                                                        conn.Close();

                                                    }
                                                }

                                            }

                                            // Rows[0] throws when the item has no company property
                                            // in the back office. The per-document catch then logs
                                            // it and nothing is posted.
                                            GalaxyServer = session.DbGetMasterByID("Galaxy.Item", dtDOA.Rows[0][0].ToString().ToUpper());
                                            // The line ID comes from NEWBOID, which was prepared
                                            // on the handheld side. The lot and serial rows link
                                            // to the line through it.
                                            string gxID = dataRow["NEWBOID"].ToString();
                                            drn = createITET.Tables["gxItemEntryLines"].NewRow();
                                            drn["gxID"] = gxID;
                                            drn["gxTentID"] = TradeID;
                                            drn["gxIentID"] = ItemEntryTables;
                                            // Both IDs come from the item master read above and
                                            // are lower-cased like every other ID written into new
                                            // rows.
                                            drn["gxItcpID"] = GalaxyServer.Tables["gxItemCompanyProp"].Rows[0]["gxid"].ToString().ToLower();
                                            drn["gxItemID"] = GalaxyServer.Tables["gxItem"].Rows[0]["gxid"].ToString().ToLower();

                                            // Field<decimal> throws on a NULL ITEMS; the
                                            // per-document catch then logs the document and
                                            // nothing is posted for it.
                                            drn["gxAQty"] = tbl.AsEnumerable().Sum(x => x.Field<decimal>("ITEMS"));


                                            if (!String.IsNullOrEmpty(dataRow["ABRATIO"].ToString()))
                                            {
                                                // The second-unit quantity is the summed first-unit
                                                // quantity divided by ABRATIO. For example, 12
                                                // pieces at a ratio of 6 give 2.
                                                drn["gxBQty"] = tbl.AsEnumerable().Sum(x => x.Field<decimal>("ITEMS")) / decimal.Parse(dataRow["ABRATIO"].ToString());
                                            }
                                            else
                                            {
                                                // Without a ratio, the summed ITEMSB is used only
                                                // when the first row has a non-zero ITEMSB.
                                                // Otherwise the value is DBNull.
                                                drn["gxBQty"] = dataRow.Field<decimal?>("ITEMSB") != null && dataRow.Field<decimal?>("ITEMSB") != 0 ? tbl.AsEnumerable().Sum(x => x.Field<decimal>("ITEMSB")) : (object)DBNull.Value;
                                            }
                                            // The line number is the distinct-BOID counter, so
                                            // merged lines are numbered without gaps.
                                            drn["gxLineNum"] = i;
                                            // NUMBER0 and NUMBER1 go first, so that an item with a special unit
                                            // keeps its quantity and ratio in gxFloatField1 and 2.
                                            drn["gxFloatField1"] = string.IsNullOrEmpty(dataRow["NUMBER0"].ToString()) ? DBNull.Value : (object)double.Parse(dataRow["NUMBER0"].ToString());
                                            drn["gxFloatField2"] = string.IsNullOrEmpty(dataRow["NUMBER1"].ToString()) ? DBNull.Value : (object)double.Parse(dataRow["NUMBER1"].ToString());
                                            // HASSPECIALUNIT counts as false when it is empty.
                                            // Both the special quantity and the ratio must be
                                            // present before the special-unit fields are written.
                                            if (bool.Parse(String.IsNullOrWhiteSpace(dataRow["HASSPECIALUNIT"].ToString()) ? "false" : dataRow["HASSPECIALUNIT"].ToString()) && !String.IsNullOrEmpty(dataRow["ITEMSSPECIAL"].ToString()) && !String.IsNullOrEmpty(dataRow["SPECIALUNITRATIO"].ToString()))
                                            {
                                                // The sum covers all merged rows, but the condition
                                                // checks only the first row. For example, rows with
                                                // ITEMSSPECIAL 1.5 and 2.5 give 4.
                                                drn["gxFloatField1"] = tbl.AsEnumerable().Sum(x => x.Field<decimal>("ITEMSSPECIAL"));
                                                drn["gxFloatField2"] = double.Parse(dataRow["SPECIALUNITRATIO"].ToString());
                                            }

                                            drn["gxPrice"] = double.Parse(dataRow["Price"].ToString());
                                            // Code and description are taken from the back-office
                                            // item, not from the handheld row.
                                            drn["gxItemCode"] = GalaxyServer.Tables["gxItemCompanyProp"].Rows[0]["gxcode"].ToString();
                                            drn["gxItemDescr"] = GalaxyServer.Tables["gxItemCompanyProp"].Rows[0]["gxDescription"].ToString();
                                            // Line notes are cut to 255 characters.
                                            drn["gxComments"] = !string.IsNullOrEmpty(dataRow["NOTES"].ToString()) ? (dataRow["NOTES"].ToString().Length <= 255 ? dataRow["NOTES"].ToString() : dataRow["NOTES"].ToString().Substring(0, 255)) : DBNull.Value;
                                            if (!string.IsNullOrEmpty(FPA))
                                            {
                                                drn["gxVatcID"] = FPA.ToLower();
                                                // GXVATPERC is the handheld percentage, not a value
                                                // read back from the VAT category.
                                                drn["GXVATPERC"] = double.Parse(dataRow["FPA"].ToString());
                                            }

                                            // These extra fields use IsNullOrEmpty, so text made
                                            // only of spaces is passed on as it is.
                                            drn["gxStringField1"] = (!string.IsNullOrEmpty(dataRow["STRING0"].ToString()) ? dataRow["STRING0"].ToString() : DBNull.Value);
                                            drn["gxStringField2"] = (!string.IsNullOrEmpty(dataRow["STRING1"].ToString()) ? dataRow["STRING1"].ToString() : DBNull.Value);
                                            drn["gxStringField3"] = (!string.IsNullOrEmpty(dataRow["STRING2"].ToString()) ? dataRow["STRING2"].ToString() : DBNull.Value);
                                            drn["gxFloatField3"] = string.IsNullOrEmpty(dataRow["NUMBER2"].ToString()) ? DBNull.Value : (object)double.Parse(dataRow["NUMBER2"].ToString());
                                            // A non-empty BOOL value that bool.Parse cannot read
                                            // throws here and ends this document's pass in the
                                            // per-document catch.
                                            drn["gxBooleanField1"] = string.IsNullOrEmpty(dataRow["BOOL0"].ToString()) ? DBNull.Value : (object)bool.Parse(dataRow["BOOL0"].ToString());
                                            drn["gxBooleanField2"] = string.IsNullOrEmpty(dataRow["BOOL1"].ToString()) ? DBNull.Value : (object)bool.Parse(dataRow["BOOL1"].ToString());
                                            drn["gxBooleanField3"] = string.IsNullOrEmpty(dataRow["BOOL2"].ToString()) ? DBNull.Value : (object)bool.Parse(dataRow["BOOL2"].ToString());

                                            // Some line queries do not return the fourth and later
                                            // extra fields. Those fields are checked for before
                                            // they are read.
                                            if (dataRow.Table.Columns.Contains("STRING3"))
                                            {
                                                drn["gxStringField4"] = (!string.IsNullOrEmpty(dataRow["STRING3"].ToString()) ? dataRow["STRING3"].ToString() : DBNull.Value);
                                            }
                                            if (dataRow.Table.Columns.Contains("STRING4"))
                                            {
                                                drn["gxStringField5"] = (!string.IsNullOrEmpty(dataRow["STRING4"].ToString()) ? dataRow["STRING4"].ToString() : DBNull.Value);
                                            }
                                            if (dataRow.Table.Columns.Contains("STRING5"))
                                            {
                                                drn["gxStringField6"] = (!string.IsNullOrEmpty(dataRow["STRING5"].ToString()) ? dataRow["STRING5"].ToString() : DBNull.Value);
                                            }
                                            if (dataRow.Table.Columns.Contains("STRING6"))
                                            {
                                                drn["gxStringField7"] = (!string.IsNullOrEmpty(dataRow["STRING6"].ToString()) ? dataRow["STRING6"].ToString() : DBNull.Value);
                                            }
                                            if (dataRow.Table.Columns.Contains("NUMBER3"))
                                            {
                                                drn["gxFloatField4"] = (!string.IsNullOrEmpty(dataRow["NUMBER3"].ToString()) ? double.Parse(dataRow["NUMBER3"].ToString()) : DBNull.Value);
                                            }
                                            if (dataRow.Table.Columns.Contains("NUMBER4"))
                                            {
                                                drn["gxFloatField5"] = (!string.IsNullOrEmpty(dataRow["NUMBER4"].ToString()) ? double.Parse(dataRow["NUMBER4"].ToString()) : DBNull.Value);
                                            }
                                            if (dataRow.Table.Columns.Contains("NUMBER5"))
                                            {
                                                drn["gxFloatField6"] = (!string.IsNullOrEmpty(dataRow["NUMBER5"].ToString()) ? double.Parse(dataRow["NUMBER5"].ToString()) : DBNull.Value);
                                            }
                                            if (dataRow.Table.Columns.Contains("NUMBER6"))
                                            {
                                                drn["gxFloatField7"] = (!string.IsNullOrEmpty(dataRow["NUMBER6"].ToString()) ? double.Parse(dataRow["NUMBER6"].ToString()) : DBNull.Value);
                                            }
                                            if (dataRow.Table.Columns.Contains("BOOL3"))
                                            {
                                                drn["gxBooleanField4"] = (!string.IsNullOrEmpty(dataRow["BOOL3"].ToString()) ? bool.Parse(dataRow["BOOL3"].ToString()) : DBNull.Value);
                                            }


                                            // Line type 1 is used for every line built here.
                                            drn["GXLINETYPE"] = 1;


                                            // The line row is added before its lot and serial
                                            // rows, which point to it through gxIenlID set to the
                                            // same gxID.
                                            createITET.Tables["gxItemEntryLines"].Rows.Add(drn);

                                            // Lot rows are written only for items whose lot
                                            // management is 2 or 3. The entry type's lot tracking
                                            // must also be present and not 1, and the handheld row
                                            // must carry a LotID.
                                            if (int.Parse(GalaxyServer.Tables["gxItemCompanyProp"].Rows[0]["GXLOTMANAGE"].ToString()) == 2 || int.Parse(GalaxyServer.Tables["gxItemCompanyProp"].Rows[0]["GXLOTMANAGE"].ToString()) == 3)
                                            {
                                                // lotcountrowid numbers only the rows that actually
                                                // produce a lot row, so numbers stay consecutive
                                                // when some merged rows have no LotID.
                                                int lotcountrowid = 0;
                                                // Each merged source row gives its own lot row with
                                                // its own quantity, numbered from 1 within the line.
                                                foreach (DataRow rowforLotSer in tbl.Rows)
                                                {
                                                    // The entry type's lot tracking is read from the
                                                    // first row of its company properties table for
                                                    // every merged row.
                                                    if (!string.IsNullOrEmpty(rowforLotSer["LotID"].ToString()) && !string.IsNullOrEmpty(gettingITET.Tables["GXITETCOMPPROPERTIES"].Rows[0]["gxLotTracking"].ToString()) && int.Parse(gettingITET.Tables["GXITETCOMPPROPERTIES"].Rows[0]["gxLotTracking"].ToString()) != 1)
                                                    {
                                                        lotcountrowid++;
                                                        drn = createITET.Tables["GXLOTSATTRTRADELINES"].NewRow();
                                                        // Each lot row gets its own new GUID.
                                                        drn["gxID"] = Guid.NewGuid().ToString();
                                                        drn["gxLineNum"] = lotcountrowid;
                                                        drn["gxTentID"] = TradeID;
                                                        drn["gxIentID"] = ItemEntryTables;
                                                        drn["gxIenlID"] = gxID;
                                                        drn["gxItemID"] = GalaxyServer.Tables["gxItem"].Rows[0]["gxid"].ToString().ToLower();
                                                        // The handheld LotID is passed to getBOID with
                                                        // "Lot", and the lower-cased result links the lot
                                                        // row.
                                                        drn["gxLotnID"] = getBOID("Lot", rowforLotSer["LotID"]).ToString().ToLower();
                                                        drn["GXAQTY"] = double.Parse(rowforLotSer["ITEMS"].ToString());
                                                        if (!string.IsNullOrEmpty(rowforLotSer["ABRATIO"].ToString()))
                                                        {
                                                            // For example, 12 items with an ABRATIO of 6 give a
                                                            // second-unit quantity of 2 on this lot row.
                                                            drn["gxBQty"] = double.Parse(rowforLotSer["ITEMS"].ToString()) / double.Parse(rowforLotSer["ABRATIO"].ToString());
                                                        }
                                                        else
                                                        {
                                                            // A NULL, empty or zero ITEMSB becomes DBNull; any
                                                            // other value is copied as it stands.
                                                            drn["gxBQty"] = rowforLotSer["ITEMSB"] == null || string.IsNullOrEmpty(rowforLotSer["ITEMSB"].ToString()) || double.Parse(rowforLotSer["ITEMSB"].ToString()) == 0 ? (object)DBNull.Value : (object)rowforLotSer["ITEMSB"];
                                                        }

                                                        // An entry type tracking value of 4 is written as 3.
                                                        // Any other value is copied as it is.
                                                        drn["GXLOTTRACKING"] = int.Parse(gettingITET.Tables["GXITETCOMPPROPERTIES"].Rows[0]["gxLotTracking"].ToString()) == 4 ? 3 : int.Parse(gettingITET.Tables["GXITETCOMPPROPERTIES"].Rows[0]["gxLotTracking"].ToString());
                                                        createITET.Tables["GXLOTSATTRTRADELINES"].Rows.Add(drn);
                                                    }
                                                }

                                            }
                                            // Serial rows follow the same rule as lots, using the
                                            // item's serial management and the entry type's serial
                                            // tracking.
                                            if (int.Parse(GalaxyServer.Tables["gxItemCompanyProp"].Rows[0]["GXSNMANAGE"].ToString()) == 2 || int.Parse(GalaxyServer.Tables["gxItemCompanyProp"].Rows[0]["GXSNMANAGE"].ToString()) == 3)
                                            {
                                                int serialcountrowid = 0;
                                                foreach (DataRow rowforSer in tbl.Rows)
                                                {
                                                    if (!string.IsNullOrEmpty(rowforSer["SNID"].ToString()) && !string.IsNullOrEmpty(gettingITET.Tables["GXITETCOMPPROPERTIES"].Rows[0]["gxSNTracking"].ToString()) && int.Parse(gettingITET.Tables["GXITETCOMPPROPERTIES"].Rows[0]["gxSNTracking"].ToString()) != 1)
                                                    {
                                                        // serialcountrowid numbers serial rows within this
                                                        // line from 1, skipping rows without a SNID.
                                                        serialcountrowid++;
                                                        // The serial's back-office ID is computed once and
                                                        // used both on the row and in the state query.
                                                        string getbo = getBOID("SerialNumber", rowforSer["SNID"]).ToString().ToLower();
                                                        drn = createITET.Tables["GXSNTRADELINES"].NewRow();
                                                        drn["gxID"] = Guid.NewGuid().ToString();
                                                        drn["gxLineNum"] = serialcountrowid;
                                                        drn["gxTentID"] = TradeID;
                                                        drn["gxIentID"] = ItemEntryTables;
                                                        drn["gxIenlID"] = gxID;
                                                        drn["gxItemID"] = GalaxyServer.Tables["gxItem"].Rows[0]["gxid"].ToString().ToLower();
                                                        drn["gxSRLNID"] = getbo;
                                                        drn["GXAQTY"] = double.Parse(rowforSer["ITEMS"].ToString());
                                                        if (!string.IsNullOrEmpty(rowforSer["ABRATIO"].ToString()))
                                                        {
                                                            drn["gxBQty"] = double.Parse(rowforSer["ITEMS"].ToString()) / double.Parse(rowforSer["ABRATIO"].ToString());
                                                        }
                                                        else
                                                        {
                                                            drn["gxBQty"] = rowforSer["ITEMSB"] == null || string.IsNullOrEmpty(rowforSer["ITEMSB"].ToString()) || double.Parse(rowforSer["ITEMSB"].ToString()) == 0 ? (object)DBNull.Value : (object)rowforSer["ITEMSB"];
                                                        }
                                                        // When the back-office function returns no value,
                                                        // the serial state falls back to 3.
                                                        int stateSN = 3;
                                                        using (var connection = new Connections.Connection().BackOfficeConnection())
                                                        {
                                                            using (SqlCommand cmdd = new SqlCommand())
                                                            {
                                                                cmdd.Connection = connection;
                                                                // The state function receives the item ID, the
                                                                // serial's back-office ID, a null third argument and
                                                                // the entry type ID.
                                                                cmdd.CommandText = "select [dbo].[z_TALLENO_GETSNSTATE](@ITEMID,@SNID,null,@ITETID)";
                                                                cmdd.Parameters.Add(new SqlParameter("@ITEMID", GalaxyServer.Tables["gxItem"].Rows[0]["gxid"].ToString().ToLower()));
                                                                cmdd.Parameters.Add(new SqlParameter("@SNID", getbo));
                                                                cmdd.Parameters.Add(new SqlParameter("@ITETID", gettingITET.Tables["gxItemEntryType"].Rows[0]["gxID"].ToString().ToLower()));
                                                                connection.Open();
                                                                object sn = cmdd.ExecuteScalar();
                                                                stateSN = sn == null ? 3 : int.Parse(sn.ToString());
                                                                connection.Close();
                                                            }
                                                        }
                                                        // The state from the function, or 3 when it returns
                                                        // no value, is written as GXSNTRACKING.
                                                        drn["GXSNTRACKING"] = stateSN;
                                                        createITET.Tables["GXSNTRADELINES"].Rows.Add(drn);

                                                    }
                                                }

                                            }


                                        }


                                    }
                                    else
                                    {
                                        // Without merging, every prepared row becomes its own
                                        // line, with no summing.
                                        foreach (DataRow dataRow in dts1clone.Rows)
                                        {
                                            string FPA = "";
                                            DataTable dtDOA = new DataTable();
                                            using (SqlConnection conn = new Connections.Connection().BackOfficeConnection())
                                            {
                                                using (SqlCommand cdm = new SqlCommand())
                                                {
                                                    cdm.Connection = conn;
                                                    cdm.CommandText = "select GXITEMID from GXITEMCOMPANYPROP where gxid=@gxid;";
                                                    cdm.Parameters.Add(new SqlParameter("@gxid", dataRow["BOID"].ToString().ToUpper()));
                                                    using (SqlDataAdapter da = new SqlDataAdapter(cdm))
                                                    {
                                                        da.Fill(dtDOA);
                                                    }
                                                }

                                                if (!string.IsNullOrEmpty(dataRow["FPA"].ToString()))
                                                {
                                                    using (SqlCommand cdm = new SqlCommand())
                                                    {
                                                        cdm.Connection = conn;
                                                        cdm.CommandText = "select top(1)GXID from GXVATCATEGORY where GXPERCENTAGE=@FPA;";
                                                        cdm.Parameters.Add(new SqlParameter("@FPA", double.Parse(dataRow["FPA"].ToString())));
                                                        conn.Open();
                                                        object x = cdm.ExecuteScalar();
                                                        FPA = x == null ? "" : x.ToString();
                                                        conn.Close();

                                                    }
                                                }

                                            }



                                            // i grows once per prepared row, so the line numbers
                                            // follow dts1clone order.
                                            i++;
                                            // As in the merged path, Rows[0] throws when the item
                                            // has no company property, and the per-document catch
                                            // takes over.
                                            GalaxyServer = session.DbGetMasterByID("Galaxy.Item", dtDOA.Rows[0][0].ToString().ToUpper());
                                            // Each row uses its own NEWBOID as the line ID, so its
                                            // lot and serial rows link to it.
                                            string gxID = dataRow["NEWBOID"].ToString();
                                            drn = createITET.Tables["gxItemEntryLines"].NewRow();
                                            drn["gxID"] = gxID;
                                            drn["gxTentID"] = TradeID;
                                            drn["gxIentID"] = ItemEntryTables;
                                            drn["gxItcpID"] = GalaxyServer.Tables["gxItemCompanyProp"].Rows[0]["gxid"].ToString().ToLower();
                                            drn["gxItemID"] = GalaxyServer.Tables["gxItem"].Rows[0]["gxid"].ToString().ToLower();

                                            // Here the quantity is that single row's ITEMS.
                                            drn["gxAQty"] = double.Parse(dataRow["ITEMS"].ToString());


                                            if (!String.IsNullOrEmpty(dataRow["ABRATIO"].ToString()))
                                            {
                                                // This path divides as double, while the merged path
                                                // divides the summed quantity as decimal.
                                                drn["gxBQty"] = double.Parse(dataRow["ITEMS"].ToString()) / double.Parse(dataRow["ABRATIO"].ToString());
                                            }
                                            else
                                            {
                                                // A non-zero ITEMSB is copied as its original value,
                                                // not as a parsed number.
                                                drn["gxBQty"] = dataRow["ITEMSB"] != null && !String.IsNullOrEmpty(dataRow["ITEMSB"].ToString()) && double.Parse(dataRow["ITEMSB"].ToString()) != 0 ? dataRow["ITEMSB"] : (object)DBNull.Value;
                                            }
                                            if (!string.IsNullOrEmpty(FPA))
                                            {
                                                drn["gxVatcID"] = FPA.ToLower();
                                                drn["GXVATPERC"] = double.Parse(dataRow["FPA"].ToString());
                                            }
                                            drn["gxPrice"] = double.Parse(dataRow["Price"].ToString());
                                            drn["gxItemCode"] = GalaxyServer.Tables["gxItemCompanyProp"].Rows[0]["gxcode"].ToString();
                                            drn["gxItemDescr"] = GalaxyServer.Tables["gxItemCompanyProp"].Rows[0]["gxDescription"].ToString();
                                            // This is the same line type 1 that the merged path
                                            // writes through GXLINETYPE.
                                            drn["gxLineType"] = 1;
                                            drn["gxLineNum"] = i;
                                            drn["gxStringField1"] = (!string.IsNullOrEmpty(dataRow["STRING0"].ToString()) ? dataRow["STRING0"].ToString() : DBNull.Value);
                                            drn["gxStringField2"] = (!string.IsNullOrEmpty(dataRow["STRING1"].ToString()) ? dataRow["STRING1"].ToString() : DBNull.Value);
                                            drn["gxStringField3"] = (!string.IsNullOrEmpty(dataRow["STRING2"].ToString()) ? dataRow["STRING2"].ToString() : DBNull.Value);
                                            drn["gxFloatField1"] = string.IsNullOrEmpty(dataRow["NUMBER0"].ToString()) ? DBNull.Value : (object)double.Parse(dataRow["NUMBER0"].ToString());
                                            drn["gxFloatField2"] = string.IsNullOrEmpty(dataRow["NUMBER1"].ToString()) ? DBNull.Value : (object)double.Parse(dataRow["NUMBER1"].ToString());
                                            drn["gxFloatField3"] = string.IsNullOrEmpty(dataRow["NUMBER2"].ToString()) ? DBNull.Value : (object)double.Parse(dataRow["NUMBER2"].ToString());
                                            drn["gxBooleanField1"] = string.IsNullOrEmpty(dataRow["BOOL0"].ToString()) ? DBNull.Value : (object)bool.Parse(dataRow["BOOL0"].ToString());
                                            drn["gxBooleanField2"] = string.IsNullOrEmpty(dataRow["BOOL1"].ToString()) ? DBNull.Value : (object)bool.Parse(dataRow["BOOL1"].ToString());
                                            drn["gxBooleanField3"] = string.IsNullOrEmpty(dataRow["BOOL2"].ToString()) ? DBNull.Value : (object)bool.Parse(dataRow["BOOL2"].ToString());
                                            if (dataRow.Table.Columns.Contains("STRING3"))
                                            {
                                                drn["gxStringField4"] = (!string.IsNullOrEmpty(dataRow["STRING3"].ToString()) ? dataRow["STRING3"].ToString() : DBNull.Value);
                                            }
                                            if (dataRow.Table.Columns.Contains("STRING4"))
                                            {
                                                drn["gxStringField5"] = (!string.IsNullOrEmpty(dataRow["STRING4"].ToString()) ? dataRow["STRING4"].ToString() : DBNull.Value);
                                            }
                                            if (dataRow.Table.Columns.Contains("STRING5"))
                                            {
                                                drn["gxStringField6"] = (!string.IsNullOrEmpty(dataRow["STRING5"].ToString()) ? dataRow["STRING5"].ToString() : DBNull.Value);
                                            }
                                            if (dataRow.Table.Columns.Contains("STRING6"))
                                            {
                                                drn["gxStringField7"] = (!string.IsNullOrEmpty(dataRow["STRING6"].ToString()) ? dataRow["STRING6"].ToString() : DBNull.Value);
                                            }
                                            if (dataRow.Table.Columns.Contains("NUMBER3"))
                                            {
                                                drn["gxFloatField4"] = (!string.IsNullOrEmpty(dataRow["NUMBER3"].ToString()) ? double.Parse(dataRow["NUMBER3"].ToString()) : DBNull.Value);
                                            }
                                            if (dataRow.Table.Columns.Contains("NUMBER4"))
                                            {
                                                drn["gxFloatField5"] = (!string.IsNullOrEmpty(dataRow["NUMBER4"].ToString()) ? double.Parse(dataRow["NUMBER4"].ToString()) : DBNull.Value);
                                            }
                                            if (dataRow.Table.Columns.Contains("NUMBER5"))
                                            {
                                                drn["gxFloatField6"] = (!string.IsNullOrEmpty(dataRow["NUMBER5"].ToString()) ? double.Parse(dataRow["NUMBER5"].ToString()) : DBNull.Value);
                                            }
                                            if (dataRow.Table.Columns.Contains("NUMBER6"))
                                            {
                                                drn["gxFloatField7"] = (!string.IsNullOrEmpty(dataRow["NUMBER6"].ToString()) ? double.Parse(dataRow["NUMBER6"].ToString()) : DBNull.Value);
                                            }
                                            if (dataRow.Table.Columns.Contains("BOOL3"))
                                            {
                                                drn["gxBooleanField4"] = (!string.IsNullOrEmpty(dataRow["BOOL3"].ToString()) ? bool.Parse(dataRow["BOOL3"].ToString()) : DBNull.Value);
                                            }
                                            drn["gxComments"] = (!string.IsNullOrEmpty(dataRow["NOTES"].ToString()) ? dataRow["NOTES"] : DBNull.Value);
                                            createITET.Tables["gxItemEntryLines"].Rows.Add(drn);

                                            if (int.Parse(GalaxyServer.Tables["gxItemCompanyProp"].Rows[0]["GXLOTMANAGE"].ToString()) == 2 || int.Parse(GalaxyServer.Tables["gxItemCompanyProp"].Rows[0]["GXLOTMANAGE"].ToString()) == 3)
                                            {
                                                // A row yields at most one lot row, and only when it
                                                // carries a LotID and the entry type's lot tracking
                                                // is set and not 1.
                                                if (!string.IsNullOrEmpty(dataRow["LotID"].ToString()) && !string.IsNullOrEmpty(gettingITET.Tables["GXITETCOMPPROPERTIES"].Rows[0]["gxLotTracking"].ToString()) && int.Parse(gettingITET.Tables["GXITETCOMPPROPERTIES"].Rows[0]["gxLotTracking"].ToString()) != 1)
                                                {
                                                    drn = createITET.Tables["GXLOTSATTRTRADELINES"].NewRow();
                                                    drn["gxID"] = Guid.NewGuid().ToString();
                                                    drn["gxTentID"] = TradeID;
                                                    drn["gxIentID"] = ItemEntryTables;
                                                    drn["gxIenlID"] = gxID;
                                                    drn["gxItemID"] = GalaxyServer.Tables["gxItem"].Rows[0]["gxid"].ToString().ToLower();
                                                    drn["gxLotnID"] = getBOID("Lot", dataRow["LotID"]).ToString().ToLower();
                                                    drn["GXAQTY"] = double.Parse(dataRow["ITEMS"].ToString());
                                                    if (!string.IsNullOrEmpty(dataRow["ABRATIO"].ToString()))
                                                    {
                                                        drn["gxBQty"] = double.Parse(dataRow["ITEMS"].ToString()) / double.Parse(dataRow["ABRATIO"].ToString());
                                                    }
                                                    else
                                                    {
                                                        drn["gxBQty"] = dataRow["ITEMSB"] == null || string.IsNullOrEmpty(dataRow["ITEMSB"].ToString()) || double.Parse(dataRow["ITEMSB"].ToString()) == 0 ? (object)DBNull.Value : (object)dataRow["ITEMSB"];
                                                    }

                                                    // As in the merged path, an entry type tracking
                                                    // value of 4 is written as 3.
                                                    drn["GXLOTTRACKING"] = int.Parse(gettingITET.Tables["GXITETCOMPPROPERTIES"].Rows[0]["gxLotTracking"].ToString()) == 4 ? 3 : int.Parse(gettingITET.Tables["GXITETCOMPPROPERTIES"].Rows[0]["gxLotTracking"].ToString());
                                                    createITET.Tables["GXLOTSATTRTRADELINES"].Rows.Add(drn);
                                                }
                                            }
                                            if (int.Parse(GalaxyServer.Tables["gxItemCompanyProp"].Rows[0]["GXSNMANAGE"].ToString()) == 2 || int.Parse(GalaxyServer.Tables["gxItemCompanyProp"].Rows[0]["GXSNMANAGE"].ToString()) == 3)
                                            {
                                                if (!string.IsNullOrEmpty(dataRow["SNID"].ToString()) && !string.IsNullOrEmpty(gettingITET.Tables["GXITETCOMPPROPERTIES"].Rows[0]["gxSNTracking"].ToString()) && int.Parse(gettingITET.Tables["GXITETCOMPPROPERTIES"].Rows[0]["gxSNTracking"].ToString()) != 1)
                                                {
                                                    // The serial's back-office ID is computed once for
                                                    // the row and for the state query below.
                                                    string getbo = getBOID("SerialNumber", dataRow["SNID"]).ToString().ToLower();
                                                    drn = createITET.Tables["GXSNTRADELINES"].NewRow();
                                                    drn["gxID"] = Guid.NewGuid().ToString();
                                                    // Each unmerged line carries at most one serial, so
                                                    // its serial row is always number 1.
                                                    drn["gxLineNum"] = 1;
                                                    drn["gxTentID"] = TradeID;
                                                    drn["gxIentID"] = ItemEntryTables;
                                                    drn["gxIenlID"] = gxID;
                                                    drn["gxItemID"] = GalaxyServer.Tables["gxItem"].Rows[0]["gxid"].ToString().ToLower();
                                                    drn["gxSRLNID"] = getbo;
                                                    drn["GXAQTY"] = double.Parse(dataRow["ITEMS"].ToString());
                                                    if (!string.IsNullOrEmpty(dataRow["ABRATIO"].ToString()))
                                                    {
                                                        drn["gxBQty"] = double.Parse(dataRow["ITEMS"].ToString()) / double.Parse(dataRow["ABRATIO"].ToString());
                                                    }
                                                    else
                                                    {
                                                        drn["gxBQty"] = dataRow["ITEMSB"] == null || string.IsNullOrEmpty(dataRow["ITEMSB"].ToString()) || double.Parse(dataRow["ITEMSB"].ToString()) == 0 ? (object)DBNull.Value : (object)dataRow["ITEMSB"];
                                                    }
                                                    int stateSN = 3;
                                                    using (var connection = new Connections.Connection().BackOfficeConnection())
                                                    {
                                                        using (SqlCommand cmdd = new SqlCommand())
                                                        {
                                                            cmdd.Connection = connection;
                                                            cmdd.CommandText = "select [dbo].[z_TALLENO_GETSNSTATE](@ITEMID,@SNID,null,@ITETID)";
                                                            cmdd.Parameters.Add(new SqlParameter("@ITEMID", GalaxyServer.Tables["gxItem"].Rows[0]["gxid"].ToString().ToLower()));
                                                            cmdd.Parameters.Add(new SqlParameter("@SNID", getbo));
                                                            cmdd.Parameters.Add(new SqlParameter("@ITETID", gettingITET.Tables["gxItemEntryType"].Rows[0]["gxID"].ToString().ToLower()));
                                                            connection.Open();
                                                            object sn = cmdd.ExecuteScalar();
                                                            // A null result falls back to state 3, as in the
                                                            // merged path.
                                                            stateSN = sn == null ? 3 : int.Parse(sn.ToString());
                                                            connection.Close();
                                                        }
                                                    }
                                                    drn["GXSNTRACKING"] = stateSN;
                                                    createITET.Tables["GXSNTRADELINES"].Rows.Add(drn);
                                                }
                                            }
                                        }
                                    }



                                    // FixDefaultValues fills the back-office defaults into the
                                    // dataset before it is posted. The returned dataset replaces
                                    // the one that was built.
                                    createITET = (DataSet)session
                                    .ExecuteOperation("Galaxy:RemoteExtConnectivity", "FixDefaultValues", createITET);
                                    List<int> lostatecheck = new List<int>();

                                    lostatecheck.Add(0);
                                    lostatecheck.Add(5);
                                    // PostItemEntry returns an array. The first item is an error
                                    // text, empty on success, and the second is a dataset. The
                                    // list 0, 5 is passed along with the post.
                                    object[] result2 = (object[])session
                                   .ExecuteOperation("Galaxy:RemoteExtConnectivity", "PostItemEntry"
                                   , createITET, lostatecheck, true);
                                    // createEntry is the error text returned by the post; an empty
                                    // string means success.
                                    createEntry = result2[0].ToString();

                                    dtfooo = (DataSet)result2[1];
                                }
                                else
                                {
                                    ItemEntryTables = dr["BOID"].ToString();
                                }
                                Console.WriteLine("Τέλος");
                                Console.WriteLine(createEntry.Length);
                                // A non-empty result means the post failed. The document is logged
                                // and not marked as sent, so the next run tries it again.
                                if (createEntry.Length > 0)
                                {
                                    Console.WriteLine(createEntry);

                                    // The error text is logged together with the document ID in
                                    // both detail arguments.
                                    SetError.NewError("SyncWMSItemInvoice1", createEntry + "\nWDOCID: " + dr["ID"]?.ToString(), createEntry + "\nWDOCID: " + dr["ID"]?.ToString());



                                }
                                else
                                {
                                    #region Metaxwrhsi
                                    // These BOIDs stay empty unless the lookups below find them,
                                    // and an empty value skips the matching conversion.
                                    string postFirstBOID = "";

                                    string postFinalBOID = "";
                                    string tradecode = "";
                                    // The trade code is read back from the posted trade header and
                                    // stored as BOCODE. When the entry was not built in this pass,
                                    // the lookup finds nothing and BOCODE is written empty.
                                    if (!string.IsNullOrEmpty(TradeID))
                                    {
                                        using (var connection = new Connections.Connection().BackOfficeConnection())
                                        {
                                            using (SqlCommand cmdd = new SqlCommand())
                                            {
                                                cmdd.Connection = connection;
                                                cmdd.CommandText = "SELECT GXTRADECODE FROM GXTRADEENTRY WHERE gxid=@gxid";
                                                cmdd.Parameters.Add(new SqlParameter("@gxid", TradeID));
                                                connection.Open();
                                                object x = cmdd.ExecuteScalar();
                                                // A missing trade row gives an empty code, which is
                                                // then stored as BOCODE.
                                                tradecode = x == null ? "" : x.ToString();
                                                connection.Close();
                                            }
                                        }
                                    }
                                    // connection is a second mobile connection used for the
                                    // updates and the BOID lookups, while the sibling selects
                                    // still go through galaxyConnection.
                                    using (SqlConnection connection = new Connections.Connection().MobileConnection())
                                    {
                                        // The documents marked as sent are chosen with the same
                                        // rules used to collect the lines. Every document whose
                                        // lines went into the entry gets the same BOID and code,
                                        // so the sent re-check skips them later in this run.
                                        if (!MergeWDocs)
                                        {
                                            if (MergeByBranch)
                                            {
                                                DataTable dtboid = new DataTable();

                                                using (SqlCommand cmdboid = new SqlCommand())
                                                {
                                                    // The select runs on galaxyConnection and the
                                                    // updates on connection; both are closed between
                                                    // calls, since Fill opens and closes them.
                                                    cmdboid.Connection = galaxyConnection;
                                                    // Unlike the collection query, this one does not
                                                    // filter on sent. Siblings posted earlier are
                                                    // re-pointed to the new merged entry.
                                                    cmdboid.CommandText = "select wdoc.ID from wdoc" +
                                                    " inner join WDOT on wdoc.WDOTID = WDOT.ID" +
                                                    " inner join WSER on wdoc.WSERID = WSER.ID" +
                                                    " inner join wsed on wsed.WSERID = wser.id and wsed.wdotid = wdoc.wdotid and wsed.active=1 AND WDOT.MergeByBranch=1 where pdocid=@PDOCID and wdoc.deleted=0 and wsed.BODOTID=@BODOTID";
                                                    cmdboid.Parameters.Add(new SqlParameter("@BODOTID", dr["DOTBOID"]));
                                                    cmdboid.Parameters.Add(new SqlParameter("@PDOCID", dr["PDOCID"]));
                                                    using (SqlDataAdapter da = new SqlDataAdapter(cmdboid))
                                                    {
                                                        da.Fill(dtboid);
                                                    }
                                                }
                                                foreach (DataRow boid in dtboid.Rows)
                                                {
                                                    using (SqlCommand cmdboid2 = new SqlCommand())
                                                    {
                                                        cmdboid2.Connection = connection;
                                                        // Every selected sibling gets SENT=1, the new
                                                        // entry's ID and the trade code in one statement.
                                                        cmdboid2.CommandText = "Update WDOC set SENT=1,BOID=@BOID,BOCODE=@BOCODE where ID=@ID;";
                                                        cmdboid2.Parameters.Add(new SqlParameter("@ID", boid["ID"]));
                                                        cmdboid2.Parameters.Add(new SqlParameter("@BOID", ItemEntryTables));
                                                        cmdboid2.Parameters.Add(new SqlParameter("@BOCODE", tradecode));
                                                        // Fill is used only to run the UPDATE. The table
                                                        // stays empty.
                                                        using (SqlDataAdapter da = new SqlDataAdapter(cmdboid2))
                                                        {
                                                            DataTable dtboid2 = new DataTable();
                                                            da.Fill(dtboid2);
                                                        }
                                                    }
                                                }


                                            }
                                            else if (MergeByWorkflow)
                                            {
                                                DataTable dtboid = new DataTable();

                                                using (SqlCommand cmdboid = new SqlCommand())
                                                {
                                                    cmdboid.Connection = galaxyConnection;
                                                    cmdboid.CommandText = "select wdoc.id from wdoc" +
                                                    " inner join WDOT on wdoc.WDOTID = WDOT.ID" +
                                                    " inner join WSER on wdoc.WSERID = WSER.ID" +
                                                    " inner join wsed on wsed.WSERID = wser.id and wsed.wdotid = wdoc.wdotid and wsed.active=1 where [dbo].[GetFirstWDOCIDFromWDOC](wdoc.ID)=[dbo].[GetFirstWDOCIDFromWDOC](@ID) AND WDOT.MergeByWorkflow=1 and wdoc.deleted=0 and wsed.BODOTID=@BODOTID";
                                                    cmdboid.Parameters.Add(new SqlParameter("@BODOTID", dr["DOTBOID"]));
                                                    cmdboid.Parameters.Add(new SqlParameter("@ID", dr["ID"]));
                                                    using (SqlDataAdapter da = new SqlDataAdapter(cmdboid))
                                                    {
                                                        da.Fill(dtboid);
                                                    }
                                                }
                                                foreach (DataRow boid in dtboid.Rows)
                                                {
                                                    using (SqlCommand cmdboid2 = new SqlCommand())
                                                    {
                                                        cmdboid2.Connection = connection;
                                                        cmdboid2.CommandText = "Update WDOC set SENT=1,BOID=@BOID,BOCODE=@BOCODE where ID=@ID;";
                                                        cmdboid2.Parameters.Add(new SqlParameter("@ID", boid["ID"]));
                                                        cmdboid2.Parameters.Add(new SqlParameter("@BOID", ItemEntryTables));
                                                        cmdboid2.Parameters.Add(new SqlParameter("@BOCODE", tradecode));
                                                        using (SqlDataAdapter da = new SqlDataAdapter(cmdboid2))
                                                        {
                                                            DataTable dtboid2 = new DataTable();
                                                            da.Fill(dtboid2);
                                                        }
                                                    }
                                                }


                                            }
                                            else
                                            {
                                                using (SqlCommand cmdboid2 = new SqlCommand())
                                                {
                                                    cmdboid2.Connection = connection;
                                                    cmdboid2.CommandText = "Update WDOC set SENT=1,BOID=@BOID,BOCODE=@BOCODE where ID=@ID;";
                                                    // Only this document's own row is marked.
                                                    cmdboid2.Parameters.Add(new SqlParameter("@ID", dr["ID"]));
                                                    cmdboid2.Parameters.Add(new SqlParameter("@BOID", ItemEntryTables));
                                                    cmdboid2.Parameters.Add(new SqlParameter("@BOCODE", tradecode));
                                                    using (SqlDataAdapter da = new SqlDataAdapter(cmdboid2))
                                                    {
                                                        DataTable dtboid = new DataTable();
                                                        da.Fill(dtboid);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            using (SqlCommand cmdboid = new SqlCommand())
                                            {
                                                cmdboid.Connection = connection;
                                                // With MergeWDocs, every child of the parent is
                                                // marked, including deleted ones, because only
                                                // PDOCID is filtered.
                                                cmdboid.CommandText = "Update WDOC set SENT=1,BOID=@BOID,BOCODE=@BOCODE where PDOCID=@PDOCID;";
                                                cmdboid.Parameters.Add(new SqlParameter("@PDOCID", dr["PDOCID"]));
                                                cmdboid.Parameters.Add(new SqlParameter("@BOID", ItemEntryTables));
                                                cmdboid.Parameters.Add(new SqlParameter("@BOCODE", tradecode));
                                                using (SqlDataAdapter da = new SqlDataAdapter(cmdboid))
                                                {
                                                    DataTable dtboid = new DataTable();
                                                    da.Fill(dtboid);
                                                }
                                            }
                                        }
                                        using (SqlCommand cmdduplicate = new SqlCommand())
                                        {
                                            cmdduplicate.Connection = connection;
                                            // postFirstBOID is the BOID of the parent document. An
                                            // empty value skips the first conversion.
                                            cmdduplicate.CommandText = "select boid from wdoc where id=@FirstID;";
                                            // A parentless document or a missing parent gives no
                                            // row and a null result; a parent with a NULL BOID
                                            // gives DBNull, which ToString turns into an empty
                                            // string. Both skip the first conversion.
                                            cmdduplicate.Parameters.Add(new SqlParameter("@FirstID", dr["PDOCID"]));
                                            connection.Open();
                                            object x = null;

                                            x = cmdduplicate.ExecuteScalar();
                                            if (x != null)
                                            {
                                                postFirstBOID = x.ToString();
                                            }
                                            connection.Close();

                                        }
                                        using (SqlCommand cmdduplicate = new SqlCommand())
                                        {
                                            cmdduplicate.Connection = connection;
                                            // postFinalBOID is the BOID of the first document in
                                            // the workflow chain. It is looked up in two steps,
                                            // through the chain function and then WDOC.
                                            cmdduplicate.CommandText = "select [dbo].[GetFirstWDOCIDFromWDOC](@FirstID)";
                                            // The chain function gets this document's own ID, as
                                            // in the workflow merge.
                                            cmdduplicate.Parameters.Add(new SqlParameter("@FirstID", dr["ID"]));
                                            connection.Open();
                                            object x = null;

                                            x = cmdduplicate.ExecuteScalar();

                                            connection.Close();

                                            if (x != null)
                                            {
                                                cmdduplicate.CommandText = "select BOID from WDOC where ID=@a";
                                                // The parameter is added to the command that is
                                                // already in use, so both @FirstID and @a are sent
                                                // with this query.
                                                cmdduplicate.Parameters.Add(new SqlParameter("@a", x.ToString()));
                                                connection.Open();
                                                object y = null;

                                                // A missing WDOC row leaves postFinalBOID empty, so
                                                // the second pair of conversions is skipped.
                                                y = cmdduplicate.ExecuteScalar();
                                                if (y != null)
                                                {
                                                    postFinalBOID = y.ToString();
                                                }
                                                connection.Close();

                                            }

                                        }


                                    }
                                    // The first conversion runs from the parent's entry to the new
                                    // entry, only when the parent has a BOID.
                                    if (!string.IsNullOrEmpty(postFirstBOID))
                                    {
                                        bool AllowMetaxwrhsi = false;
                                        using (var connection = new Connections.Connection().MobileConnection())
                                        {
                                            using (SqlCommand cmdd = new SqlCommand())
                                            {
                                                cmdd.Connection = connection;
                                                // The database function decides whether a conversion
                                                // from the earlier entry to the new one is allowed.
                                                // A null result keeps it off.
                                                cmdd.CommandText = " select [dbo].[GetAllowWMSMetasximatismo](@FromBOID,@ToBOID)";
                                                cmdd.Parameters.Add(new SqlParameter("@FromBOID", postFirstBOID));
                                                cmdd.Parameters.Add(new SqlParameter("@ToBOID", ItemEntryTables));
                                                connection.Open();
                                                object x = null;
                                                x = cmdd.ExecuteScalar();
                                                if (x != null && x != DBNull.Value)
                                                {
                                                    // A non-null result is parsed as bool, so the
                                                    // function's value must be a readable true or false.
                                                    AllowMetaxwrhsi = bool.Parse(x.ToString());
                                                }
                                                connection.Close();
                                            }
                                        }
                                        if (AllowMetaxwrhsi)
                                        {
                                            // The conversion is given the final lines in sm, so
                                            // set components appear as their set item.
                                            GalaxyMetasximatismos(sm, postFirstBOID, ItemEntryTables, 1, 1);
                                        }
                                    }
                                    if (!string.IsNullOrEmpty(postFinalBOID))
                                    {
                                        bool AllowMetaxwrhsi = false;
                                        using (var connection = new Connections.Connection().MobileConnection())
                                        {
                                            using (SqlCommand cmdd = new SqlCommand())
                                            {
                                                cmdd.Connection = connection;
                                                cmdd.CommandText = " select [dbo].[GetAllowWMSMetasximatismo](@FromBOID,@ToBOID)";
                                                cmdd.Parameters.Add(new SqlParameter("@FromBOID", postFinalBOID));
                                                cmdd.Parameters.Add(new SqlParameter("@ToBOID", ItemEntryTables));
                                                connection.Open();
                                                object x = null;
                                                x = cmdd.ExecuteScalar();
                                                if (x != null && x != DBNull.Value)
                                                {
                                                    AllowMetaxwrhsi = bool.Parse(x.ToString());
                                                }

                                                connection.Close();
                                            }
                                        }
                                        if (AllowMetaxwrhsi)
                                        {
                                            // The same sm lines are passed here as in the first
                                            // conversion, with the chain's first entry as the
                                            // source.
                                            GalaxyMetasximatismos(sm, postFinalBOID, ItemEntryTables, 0, 1);
                                            // The conversion without lines runs after the
                                            // conversion with lines, for the same pair of entries.
                                            GalaxyMetasximatismosXwrisGrammes(postFinalBOID, ItemEntryTables, TradeID, 0, 1);
                                        }
                                    }
                                    // This try is separate from the per-document one, so a failing
                                    // procedure is logged under its own title.
                                    try
                                    {
                                        using (var connection = new Connections.Connection().BackOfficeConnection())
                                        {
                                            string sp = "0";
                                            using (SqlCommand cmdshow = new SqlCommand())
                                            {
                                                cmdshow.Connection = connection;
                                                // The custom procedure is optional. OBJECT_ID gives
                                                // null when it does not exist, which becomes 0 here,
                                                // and the call is skipped.
                                                cmdshow.CommandText = "select isnull(OBJECT_ID('zw_afterItemInv'),0) ";
                                                connection.Open();
                                                // isnull turns a missing procedure into 0, so the
                                                // scalar is never null here and "0" is tested as
                                                // text.
                                                sp = cmdshow.ExecuteScalar().ToString();
                                                connection.Close();
                                            }
                                            if (sp != "0")
                                            {
                                                using (SqlCommand cmdshow = new SqlCommand())
                                                {
                                                    cmdshow.Connection = connection;
                                                    cmdshow.CommandText = "zw_afterItemInv";
                                                    cmdshow.CommandType = CommandType.StoredProcedure;
                                                    // An empty string is passed instead of null, so the
                                                    // procedure always receives the parameter.
                                                    cmdshow.Parameters.Add(new SqlParameter("@FirstGXID", string.IsNullOrEmpty(postFinalBOID) ? "" : postFinalBOID));
                                                    // The procedure receives the new entry's ID and its
                                                    // trade ID along with the chain's first entry.
                                                    cmdshow.Parameters.Add(new SqlParameter("@FinalGXID", ItemEntryTables));
                                                    cmdshow.Parameters.Add(new SqlParameter("@FinalGXTentID", TradeID));
                                                    // The procedure may run up to 150 seconds before the
                                                    // call times out.
                                                    cmdshow.CommandTimeout = 150;
                                                    connection.Open();
                                                    cmdshow.ExecuteNonQuery();
                                                    connection.Close();
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception spex)
                                    {
                                        // A failing procedure is logged only. The entry stays
                                        // posted and the documents stay marked as sent.
                                        SetError.NewError("zw_afterItemInv", spex+"\nWDOCID: " + dr["ID"]?.ToString(), spex.Message);
                                    }

                                }

                                #endregion

                                #region Show
                                bool isVisible = false;
                                // isVisible is always false here, so printing through the service
                                // depends only on ISPRINT. An empty ISPRINT means no print.
                                if ((!string.IsNullOrWhiteSpace(dr["ISPRINT"].ToString()) && bool.Parse(dr["ISPRINT"].ToString())) | isVisible)
                                {
                                    // The print service receives the trade GUID in lower case.
                                    session.ExecuteOperation("slgServices:orgaaPrintItOut", "PrintOrder", new object[] { TradeID.ToLower() });
                                }
                                // Printing to a named printer is separate from the service print
                                // above, and both may happen for one document.
                                if (!string.IsNullOrEmpty(dr["Printer"].ToString()))
                                {
                                    // A PrintForm ending in ".rpt" is printed through Crystal
                                    // Reports; any other name goes to PrintDevexpress.
                                    if (dr["PrintForm"].ToString().EndsWith(".rpt"))
                                    {
                                        try
                                        {
                                            CrystalDecisions.Shared.DiskFileDestinationOptions df = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                                            CrystalDecisions.Shared.HTMLFormatOptions HTMLOption = new CrystalDecisions.Shared.HTMLFormatOptions();
                                            CrystalDecisions.CrystalReports.Engine.ReportDocument rp = new CrystalDecisions.CrystalReports.Engine.ReportDocument();

                                            // Both report kinds are loaded from the CrystalReports
                                            // folder under the application directory. The file
                                            // extension decides which engine prints.
                                            rp.Load(AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\" + dr["PrintForm"].ToString());

                                            // The logon values come from the first row of the
                                            // GalaxyConnection table in the connection settings.
                                            DataRow dr6 = ReadXml.Connection.Tables["GalaxyConnection"].Rows[0];
                                            // The report logs on with the credentials of the
                                            // GalaxyConnection settings.
                                            rp.SetDatabaseLogon(dr6["UserID"].ToString().Trim(), dr6["Password"].ToString().Trim());

                                            // The report's first parameter is the item entry ID,
                                            // the same value stored as BOID in WDOC.
                                            rp.SetParameterValue(0, ItemEntryTables);

                                            CrystalDecisions.Shared.ExportOptions CrExportOptions = rp.ExportOptions;
                                            {
                                                CrExportOptions.ExportDestinationType
                                                = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                                                CrExportOptions.ExportFormatType =
                                                CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
                                                CrExportOptions.FormatOptions = HTMLOption;
                                            }
                                            // The report is sent to the printer named on the
                                            // pending row.
                                            rp.PrintOptions.PrinterName = dr["Printer"].ToString();
                                            // PrintCopies must be a whole number. An empty value
                                            // throws, and here it is caught and logged as a print
                                            // error.
                                            rp.PrintToPrinter(int.Parse(dr["PrintCopies"].ToString()), true, 0, 0);
                                            // Close releases the loaded report after printing.
                                            rp.Close();


                                        }
                                        catch (Exception ex)
                                        {
                                            // A print failure is logged only; the entry stays
                                            // posted and the documents stay marked as sent.
                                            SetError.NewError("PrintWMSItemInvoice", ex +"\nWDOCID: " + dr["ID"]?.ToString(), ex.Message);
                                        }
                                    }
                                    else
                                    {
                                        // A failure on this path, including a bad PrintCopies,
                                        // reaches the per-document catch. Marking as sent has
                                        // already happened by then.
                                        PrintDevexpress(AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\" + dr["PrintForm"].ToString(), dr["Printer"].ToString(), ItemEntryTables, int.Parse(dr["PrintCopies"].ToString()));
                                    }
                                }
                                #endregion
                            }
                        }
                        catch (Exception query)
                        {
                            // The exception is written to the console before it is logged.
                            Console.WriteLine(query);
                            // Errors of one document are logged with its ID, and the loop goes on
                            // with the next document.
                            SetError.NewError("SyncWMSItemInvoice2", query + "\nWDOCID: " + dr["ID"]?.ToString(), query.Message);
                        }

                    }
                }
            }
            catch (Exception query)
            {
                // The outer exception is written to the console before it is logged, and no later
                // document of this run is processed.
                Console.WriteLine(query);
                // Reached when the pending list cannot be read, or when an exception is thrown
                // outside the per-document try. The rest of the run is then abandoned.
                SetError.NewError("SyncWMSItemInvoice3", query, query.Message);
            }
        }

    }
}
