/*
 * Applies edited back-office documents to the WMS database. Each zw_tempdoc row that names a
 * FIRST_BOID is matched to the WDOC with that BOID. That WDOC's lines and header are then
 * rewritten to the new quantities and values. Quantities already picked beyond the new amounts,
 * and picked lines that are gone from the new edition, are gathered into a separate return WDOC.
 * The return WDOC is linked to the first one through PDOCID and PARENTDODID. SyncBO2WMSExtra runs
 * the whole pass on a thread-pool task, guarded by the static isBO2WMSExtraBusy flag. The BO2WMS
 * row for the document's back-office series and type supplies the target series, types and print
 * forms, and each document is handled in its own try block so one failure is logged and the loop
 * moves on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using System.Threading.Tasks;

namespace TalriRel.Functions
{
    partial class GalaxySynchronisation
    {
        /// <summary>
        /// Being async void, the method returns to its caller at the first await and hands back no
        /// task. Completion can only be seen through isBO2WMSExtraBusy going back to false and
        /// through what SetError.NewError records. The work itself runs on a thread-pool thread
        /// through Task.Run, so a long pass over many documents does not hold the calling thread.
        /// </summary>
        public static async void SyncBO2WMSExtra()
        {
            try
            {
                // A call that arrives while a previous pass is still running does nothing. The
                // flag is static state shared across the partial class. It is cleared only at the
                // end of the task body or in the task's catch, so it stays set for the whole time
                // the foreach below is working.
                if (!isBO2WMSExtraBusy)
                {
                    // The flag is set before Task.Run is scheduled, so a call that arrives while
                    // the task is still being queued already sees the pass as busy.
                    isBO2WMSExtraBusy = true;
                    await Task.Run(() =>
                    {
                        try
                        {
                            //Όλα τα παραστατικά που γράφτηκαν από τον βοηθό κτλ
                            DataTable Docs = new DataTable();
                            // Only the list of edited documents and the final bookkeeping use the
                            // back-office database. All WDOC, WDOD, WSER, WDOT and package work
                            // goes through MobileConnection. None of these statements share a
                            // transaction, so each one commits on its own as soon as it runs.
                            using (SqlConnection con = new Connections.Connection().BackOfficeConnection())//χρησιμοποει backoffice γιατι χρησιμοποιε ZW_TEMPDOC που γραφει ο GalaxyTrafficController
                            {
                                SqlCommand cmd = new SqlCommand();
                                cmd.Connection = con;
                                // Only rows marked sent=1 with a non-empty FIRST_BOID qualify.
                                // FIRST_BOID is the BOID of the WDOC that this row's edition
                                // replaces; that WDOC is looked up in the mobile database further
                                // down and then edited in place.
                                cmd.CommandText = "Select * from zw_tempdoc where sent=1 and FIRST_BOID is not null and FIRST_BOID<>''";//boid not null gt kanei return
                                using (SqlDataAdapter da = new SqlDataAdapter(cmd)) { da.Fill(Docs); }
                            }
                            // Each row gets its own try block, so a parse error, a missing WDOC or
                            // a failed statement for one document is logged and the loop moves on
                            // to the next row. Rows skipped by an early continue stay in
                            // zw_tempdoc and are read again on the next call.
                            foreach (DataRow i in Docs.Rows)
                            {
                                // ReturnsAllowed counts WDOC rows whose BOID already equals this
                                // row's BOID. The return document created further down is given
                                // that same BOID. Once such a WDOC exists, the count is above zero
                                // and the row takes the final else branch instead of being edited
                                // again.
                                int ReturnsAllowed = 0;
                                DataTable _First = new DataTable();
                                try
                                {
                                    using (SqlConnection con = new Connections.Connection().MobileConnection())
                                    {
                                        using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                        {
                                            cmd.CommandText = "Select count(1) from wdoc where boid=@boid";
                                            cmd.Parameters.Add(new SqlParameter("@boid", i["BOID"].ToString()));
                                            con.Open();
                                            // count(1) always yields one row with an integer, such
                                            // as 0 or 1, so the value passed to int.Parse is never
                                            // null here.
                                            ReturnsAllowed = int.Parse(cmd.ExecuteScalar().ToString());
                                            con.Close();
                                        }
                                    }
                                    // Zero means no WDOC carries this BOID yet, so the edit is
                                    // applied. Any other count leads to the final else branch,
                                    // which deletes the zw_tempdoc2 row with this BOID.
                                    if (ReturnsAllowed == 0)
                                    {

                                        // PELATID takes the first WDOC's BOCODE and later forms
                                        // the tail of the return document's BOCODE.
                                        DataTable _Return2 = new DataTable();
                                        string PELATID = "";
                                        using (SqlConnection con = new Connections.Connection().MobileConnection())
                                        {
                                            using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                            {
                                                // Loads the WDOC being edited. Every later step
                                                // reads _First.Rows[0]. If no undeleted WDOC has
                                                // this FIRST_BOID, that index throws, the per-row
                                                // catch logs it, and the zw_tempdoc row remains for
                                                // the next call.
                                                cmd.CommandText = "select * from wdoc where BOID=@FIRST_BOID and deleted=0";
                                                cmd.Parameters.Add(new SqlParameter("@FIRST_BOID", i["FIRST_BOID"].ToString()));
                                                using (SqlDataAdapter da = new SqlDataAdapter(cmd)) { da.Fill(_First); }
                                            }
                                            // Collects child WDOCs whose PDOCID points at the
                                            // first document, whose type has isCancelType=1, and
                                            // which are not marked IsEpikairopoiimeno. While any
                                            // such row exists, the edit is postponed by the check
                                            // a few lines below.
                                            using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                            {
                                                //Επιστρεπτέα παραστατικά για το έγγραφο
                                                cmd.CommandText = "select * from wdoc inner join wdot on wdot.ID=WDOTID where PDOCID=@FIRSTID and wdoc.deleted=0 and wdoc.IsEpikairopoiimeno<>1 and wdot.isCancelType=1";
                                                cmd.Parameters.Add(new SqlParameter("@FIRSTID", _First.Rows[0]["ID"].ToString()));
                                                using (SqlDataAdapter da = new SqlDataAdapter(cmd)) { da.Fill(_Return2); }
                                            }
                                        }
                                        PELATID = _First.Rows[0]["BOCODE"].ToString();

                                        // bool.Parse needs the text "True" or "False", which is
                                        // what a SQL bit value gives through ToString. A NULL
                                        // isInProgress gives an empty string, so Parse throws into
                                        // the per-row catch.
                                        if (bool.Parse(_First.Rows[0]["isInProgress"].ToString()))
                                        {
                                            //ήδη σκανάρετε απο το πρώτο παραστατικό
                                            SetError.NewError("SyncBO2WMS", "WDOCID:" + i["BOID"].ToString() + ":Το προηγούμενο παραστατικό είναι ανοιχτό σε κάποια συσκευή", "Το προηγούμενο παραστατικό είναι ανοιχτό σε κάποια συσκευή");
                                            // continue leaves the zw_tempdoc row untouched. The
                                            // same edit is tried again on the next call, and goes
                                            // through once the first document is no longer marked
                                            // isInProgress.
                                            continue;
                                        }
                                        if (_Return2.Rows.Count > 0)
                                        {
                                            SetError.NewError("SyncBO2WMS", "WDOCID:" + i["BOID"].ToString() + ":Υπάρχουν μη επικαιροποιημένα παραστατικά επιστροφής", "Υπάρχουν μη επικαιροποιημένα παραστατικά επιστροφής");
                                            // The same retry rule applies here. The row waits in
                                            // zw_tempdoc until no unsettled cancel-type child WDOC
                                            // of the first document remains.
                                            continue;
                                        }
                                        DataTable _FirstPackage = new DataTable();
                                        // Only documents flagged isInPackage look up a package.
                                        // Otherwise _FirstPackage stays an empty table, which the
                                        // package step near the end reads as "no package".
                                        if (bool.Parse(_First.Rows[0]["isInPackage"].ToString()))
                                        {
                                            using (SqlConnection con = new Connections.Connection().MobileConnection())
                                            {
                                                using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                                {
                                                    // top(1) takes a single undeleted package linked to
                                                    // the first WDOC. PACKAGEID aliases pkgdoc.ID so it
                                                    // stays apart from the ID of LinkPkgWDOC in the
                                                    // combined row.
                                                    cmd.CommandText = "select top(1)*,pkgdoc.ID as PACKAGEID from LinkPkgWDOC inner join pkgdoc on pkgdoc.ID=PkgDOCID where WDOCID=@FIRSTID and pkgdoc.deleted=0";
                                                    cmd.Parameters.Add(new SqlParameter("@FIRSTID", _First.Rows[0]["ID"].ToString()));
                                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd)) { da.Fill(_FirstPackage); }
                                                }
                                            }
                                        }
                                        DataTable BO2WMS = new DataTable();

                                        using (SqlConnection con = new Connections.Connection().MobileConnection())
                                        {
                                            using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                            {
                                                // Finds the active flow for this back-office series
                                                // (SERID) and type (DOTID). The row supplies WSERID
                                                // and WDOTID for the edited document, WSERIDRETURN
                                                // and WDOTIDRETURN for the return document, and the
                                                // form names. The two left joins turn printer
                                                // nickname IDs into printer names; Printer or
                                                // PrinterReturn is NULL when no nickname matches.
                                                // Only Rows[0] is read later.
                                                cmd.CommandText = "Select BO2WMS.*,a.Printer,b.Printer PrinterReturn from BO2WMS left join printersnicknames a on a.id = BO2WMS.PrinterNickNameID left join printersnicknames b on b.id = BO2WMS.PrinterNickNameIDReturn where BO2WMS.BOSERID=@BOSERID AND BO2WMS.BODOTID=@BODOTID and BO2WMS.ACTIVE = 1";
                                                cmd.Parameters.Add(new SqlParameter("@BOSERID", i["SERID"].ToString()));
                                                cmd.Parameters.Add(new SqlParameter("@BODOTID", i["DOTID"].ToString()));
                                                using (SqlDataAdapter da = new SqlDataAdapter(cmd)) { da.Fill(BO2WMS); }
                                            }
                                        }

                                        // Without an active flow row, nothing is edited. The else
                                        // branch at the end resets sent in zw_tempdoc2 for this
                                        // BOID and logs the missing flow instead.
                                        if (BO2WMS != null && BO2WMS.Rows.Count > 0)
                                        {
                                            int nextid = 0;
                                            int nextid2 = 0;
                                            using (SqlConnection con = new Connections.Connection().MobileConnection())
                                            {
                                                using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                                {
                                                    // Reads the next number of the target series, which
                                                    // becomes WSERNUMBER of the edited WDOC. With no
                                                    // WSER row, ExecuteScalar returns null and the
                                                    // number starts at 1. A row whose NUMBER is NULL
                                                    // gives DBNull; its empty text makes int.Parse throw
                                                    // into the per-row catch.
                                                    cmd.CommandText = "Select NUMBER+1 from WSER where ID=@WSERID";
                                                    cmd.Parameters.Add(new SqlParameter("@WSERID", BO2WMS.Rows[0]["WSERID"].ToString()));
                                                    con.Open();
                                                    nextid = cmd.ExecuteScalar() == null ? 1 : int.Parse(cmd.ExecuteScalar().ToString());
                                                    con.Close();
                                                }
                                            }
                                            using (SqlConnection con = new Connections.Connection().MobileConnection())
                                            {
                                                using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                                {
                                                    // The same lookup runs for the return series in
                                                    // WSERIDRETURN, giving nextid2 for the return WDOC.
                                                    // For example, NUMBER 41 gives nextid2 = 42.
                                                    cmd.CommandText = "Select NUMBER+1 from WSER where ID=@WSERID";
                                                    cmd.Parameters.Add(new SqlParameter("@WSERID", BO2WMS.Rows[0]["WSERIDRETURN"].ToString()));
                                                    con.Open();
                                                    nextid2 = cmd.ExecuteScalar() == null ? 1 : int.Parse(cmd.ExecuteScalar().ToString());
                                                    con.Close();
                                                }
                                            }
                                            // All three switches default to false. They keep that
                                            // value when WDOT has no row for the flow's WDOTID.
                                            bool anylizeMergeLines = false;
                                            bool isDefaultShelfAllowed = false;
                                            bool AnylizeSetItemsFromBO = false;
                                            using (SqlConnection con = new Connections.Connection().MobileConnection())
                                            {
                                                using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                                {
                                                    // Three per-type switches come from the target WDOT.
                                                    // MergeLines lets return rows for the same item and
                                                    // set add into one line. isDefaultShelfAllowed turns
                                                    // on the default-shelf lookup and its rejection
                                                    // check. AnylizeSetItemsFromBO turns on splitting
                                                    // set items into their components.
                                                    cmd.CommandText = "Select MergeLines,isDefaultShelfAllowed,AnylizeSetItemsFromBO from WDOT where ID=@WDOTID";
                                                    cmd.Parameters.Add(new SqlParameter("@WDOTID", BO2WMS.Rows[0]["WDOTID"].ToString()));
                                                    DataTable dt = new DataTable();
                                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd)) { da.Fill(dt); }
                                                    if (dt.Rows.Count > 0)
                                                    {
                                                        // A NULL or empty column gives an empty string and
                                                        // is taken as false. Only real bit values reach
                                                        // bool.Parse.
                                                        anylizeMergeLines = String.IsNullOrEmpty(dt.Rows[0][0].ToString()) ? false : bool.Parse(dt.Rows[0][0].ToString());
                                                        isDefaultShelfAllowed = String.IsNullOrEmpty(dt.Rows[0][1].ToString()) ? false : bool.Parse(dt.Rows[0][1].ToString());
                                                        AnylizeSetItemsFromBO = String.IsNullOrEmpty(dt.Rows[0][2].ToString()) ? false : bool.Parse(dt.Rows[0][2].ToString());
                                                    }
                                                }
                                            }
                                            DataTable _First4 = new DataTable();
                                            using (SqlConnection con = new Connections.Connection().BackOfficeConnection())
                                            {
                                                using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                                {//to zw_tempdod exei to boid toy parent doc pdoc
                                                    // Lines of the new edition come from ZW_VW_TEMPDOD,
                                                    // keyed by this zw_tempdoc row's ID rather than its
                                                    // BOID. Their STOID values are later compared with
                                                    // STO.BOID and passed through getMOBID.
                                                    cmd.CommandText = "Select * from ZW_VW_TEMPDOD where ZW_TEMPDOCID=@ZW_TEMPDOCID";
                                                    cmd.Parameters.Add(new SqlParameter("@ZW_TEMPDOCID", i["ID"].ToString()));
                                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd)) { da.Fill(_First4); }
                                                }
                                            }
                                            // Three extra text columns hold values found in this
                                            // method: the default shelf entries for WARID and
                                            // WARID2, and the set a component row came from. They
                                            // are added before firstdocitems2 is cloned from this
                                            // table, so return rows carry the same columns.
                                            _First4.Columns.Add("WSTOID");
                                            _First4.Columns.Add("WSTOID2");
                                            _First4.Columns.Add("SETID");
                                            // When set splitting is on, each line whose item has
                                            // active setsto components is replaced by one line per
                                            // component. Lines without components stay as they
                                            // are.
                                            if (AnylizeSetItemsFromBO)
                                            {
                                                // Looping over a Copy allows rows to be removed from
                                                // and added to _First4 inside the loop without
                                                // breaking the enumeration. Because the copy is
                                                // taken once, component rows added here are not
                                                // visited and so are not split again.
                                                foreach (DataRow row in _First4.Copy().Rows)
                                                {
                                                    DataTable setsto = new DataTable();
                                                    using (SqlConnection con = new Connections.Connection().MobileConnection())
                                                    {
                                                        using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                                        {
                                                            cmd.Connection = con;
                                                            // SETID is matched against the value getMOBID
                                                            // returns for the line's STOID. Each component
                                                            // brings sto.BOID, so the new row's STOID holds the
                                                            // same kind of value as the other lines of _First4.
                                                            cmd.CommandText = "select setsto.*,sto.BOID from setsto inner join sto on sto.id=setsto.stoid where SETID=@SETID and setsto.active=1";
                                                            cmd.Parameters.Add(new SqlParameter("@SETID", String.IsNullOrWhiteSpace(row["STOID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("STO", row["STOID"].ToString())));
                                                            using (SqlDataAdapter da = new SqlDataAdapter(cmd)) { da.Fill(setsto); }
                                                        }
                                                    }
                                                    if (setsto.Rows.Count > 0)
                                                    {
                                                        // The row is found again in _First4 by ID because
                                                        // the loop variable belongs to the copy. Remove
                                                        // needs a row owned by _First4 itself.
                                                        _First4.Rows.Remove(_First4.AsEnumerable().Where(x => x["ID"].ToString() == row["ID"].ToString()).First());
                                                        foreach (DataRow i2 in setsto.Rows)
                                                        {
                                                            DataRow newrow = _First4.NewRow();
                                                            // Each component row starts as a clone of the set
                                                            // line, so warehouse, price, discounts, VAT and
                                                            // notes carry over. Only ID, STOID, ITEMS and SETID
                                                            // change.
                                                            newrow.ItemArray = row.ItemArray.Clone() as object[];
                                                            newrow["ID"] = Guid.NewGuid();
                                                            newrow["STOID"] = i2["BOID"].ToString();
                                                            // The component quantity is multiplied by the set
                                                            // quantity. For example, a set line with ITEMS 3 and
                                                            // components of QUANTITY 2 and 1 becomes two lines
                                                            // of 6 and 3.
                                                            newrow["ITEMS"] = double.Parse(i2["QUANTITY"].ToString()) * double.Parse(row["ITEMS"].ToString());
                                                            newrow["SETID"] = i2["SETID"].ToString();
                                                            _First4.Rows.Add(newrow);
                                                        }
                                                    }
                                                }
                                            }
                                            // NotErrors gathers one message per missing default
                                            // shelf. When default shelves are off, it stays empty
                                            // and the check below lets the document through.
                                            string NotErrors = "";
                                            // With default shelves on, every line must have a
                                            // default WSTO in the warehouse of WARID, and also in
                                            // the warehouse of WARID2 when that is set. Every line
                                            // is checked before the document is rejected.
                                            if (isDefaultShelfAllowed)
                                            {
                                                foreach (DataRow i2 in _First4.Rows)
                                                {
                                                    using (SqlConnection con = new Connections.Connection().MobileConnection())
                                                    {
                                                        using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                                        {//Εάν υπάρχει στους χώρους που είναι δηλωμένος αυτή την στιγμή
                                                            // Matches a default (isdefault=1) WSTO for the item
                                                            // on a shelf whose warehouse has war.boid equal to
                                                            // the document's WARID. For that reason WARID is
                                                            // passed as it stands, while the item goes through
                                                            // getMOBID.
                                                            cmd.CommandText = "select wsto.id,sto.code,sto.notes from wsto inner join shelf  on wsto.shelfid=shelf.id inner join sto on wsto.stoid=sto.id inner join war on war.id=shelf.warid where wsto.stoid=@STOID and wsto.isdefault=1 and war.boid=@warboid";
                                                            cmd.Parameters.Add(new SqlParameter("@STOID", String.IsNullOrWhiteSpace(i2["STOID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("STO", i2["STOID"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@warboid", String.IsNullOrWhiteSpace(i["WARID"].ToString()) ? (object)DBNull.Value : i["WARID"].ToString()));
                                                            DataTable tmpGetShlInfo = new DataTable();
                                                            using (SqlDataAdapter da = new SqlDataAdapter(cmd)) { da.Fill(tmpGetShlInfo); }
                                                            // When no default shelf exists, the same command
                                                            // with its parameters still attached is reused to
                                                            // read the item's code and notes. The result goes
                                                            // into the still-empty table, so Rows[0] there is
                                                            // the item row.
                                                            if (tmpGetShlInfo.Rows.Count == 0)
                                                            {//Εάν δεν υπάρχει
                                                                cmd.CommandText = "select sto.code,sto.notes from sto where id=@STOID";
                                                                using (SqlDataAdapter da = new SqlDataAdapter(cmd)) { da.Fill(tmpGetShlInfo); }
                                                                // The message is appended instead of logged at once.
                                                                // A document with three items lacking shelves
                                                                // therefore yields a single log entry listing all
                                                                // three.
                                                                NotErrors += "Το είδος " + tmpGetShlInfo.Rows[0]["code"].ToString() + "-" + tmpGetShlInfo.Rows[0]["notes"].ToString() + " δεν έχει προκαθορισμένο ράφι!" + Environment.NewLine;
                                                            }
                                                            else
                                                            {
                                                                // The first matching WSTO ID is kept. It is written
                                                                // into WSTOID when this line is inserted into the
                                                                // first document or into the return document.
                                                                i2["WSTOID"] = tmpGetShlInfo.Rows[0][0].ToString();
                                                            }
                                                        }
                                                    }
                                                    // The second warehouse is checked only when WARID2
                                                    // is given. A match there goes into WSTOID2, and a
                                                    // miss adds a message just like the first warehouse.
                                                    if (!String.IsNullOrEmpty(i["WARID2"].ToString()))
                                                    {
                                                        using (SqlConnection con = new Connections.Connection().MobileConnection())
                                                        {
                                                            using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                                            {//Εάν υπάρχει στους χώρους που είναι δηλωμένος αυτή την στιγμή
                                                                cmd.CommandText = "select wsto.id,sto.code,sto.notes from wsto inner join shelf  on wsto.shelfid=shelf.id inner join sto on wsto.stoid=sto.id inner join war on war.id=shelf.warid where wsto.stoid=@STOID and wsto.isdefault=1 and war.boid=@warboid";
                                                                cmd.Parameters.Add(new SqlParameter("@STOID", String.IsNullOrWhiteSpace(i2["STOID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("STO", i2["STOID"].ToString())));
                                                                cmd.Parameters.Add(new SqlParameter("@warboid", String.IsNullOrWhiteSpace(i["WARID2"].ToString()) ? (object)DBNull.Value : i["WARID2"].ToString()));
                                                                DataTable tmpGetShlInfo = new DataTable();
                                                                using (SqlDataAdapter da = new SqlDataAdapter(cmd)) { da.Fill(tmpGetShlInfo); }
                                                                if (tmpGetShlInfo.Rows.Count == 0)
                                                                {//Εάν δεν υπάρχει
                                                                    cmd.CommandText = "select sto.code,sto.notes from sto where id=@STOID";
                                                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd)) { da.Fill(tmpGetShlInfo); }
                                                                    NotErrors += "Το είδος " + tmpGetShlInfo.Rows[0]["code"].ToString() + "-" + tmpGetShlInfo.Rows[0]["notes"].ToString() + " δεν έχει προκαθορισμένο ράφι!" + Environment.NewLine;
                                                                }
                                                                else
                                                                {
                                                                    i2["WSTOID2"] = tmpGetShlInfo.Rows[0][0].ToString();
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // Any missing shelf stops the document before anything
                                            // has been written in the mobile database. The
                                            // zw_tempdoc row stays to be retried once the shelves
                                            // exist.
                                            if (!String.IsNullOrEmpty(NotErrors))
                                            {
                                                SetError.NewError("SyncBO2WMSExtra", "WDOCID:" + i["BOID"].ToString() + ":" + NotErrors, NotErrors);
                                                continue;
                                            }
                                            // firstdocitems holds the current undeleted lines of
                                            // the first WDOC with each item's STO.BOID. This
                                            // allows comparison with the new lines, whose STOID
                                            // holds values of that kind.
                                            DataTable firstdocitems = new DataTable();

                                            DataTable sumofitems = new DataTable();
                                            // firstdocitems2 starts as an empty table with all of
                                            // _First4's columns, including the three added ones.
                                            // It gathers the quantities that go on the return
                                            // document.
                                            DataTable firstdocitems2 = _First4.Clone();
                                            using (SqlConnection con = new Connections.Connection().MobileConnection())
                                            {
                                                using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                                {

                                                    cmd.CommandText = "select WDOD.ID,STOID,STO.BOID STOBOID,isnull(ITEMS,0) ITEMS,isnull(PITEMS,0) PITEMS from wdod inner join sto on sto.id=stoid where WDOCID=@FIRSTID and wdod.deleted=0";
                                                    cmd.Parameters.Add(new SqlParameter("@FIRSTID", _First.Rows[0]["ID"].ToString()));
                                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd)) { da.Fill(firstdocitems); }
                                                }
                                                using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                                {

                                                    // Sums ITEMS and PITEMS per item across every
                                                    // undeleted line of every undeleted WDOC whose
                                                    // PDOCID is the first document. Missing sums become
                                                    // 0.
                                                    cmd.CommandText = "select STOID,STO.BOID,isnull(sum(ITEMS),0) ITEMS,isnull(sum(PITEMS),0) PITEMS from wdod inner join sto on sto.id=stoid where WDOCID in (select ID from wdoc where PDOCID=@FIRSTID and deleted=0) and wdod.deleted=0 group by STOID,STO.BOID";
                                                    cmd.Parameters.Add(new SqlParameter("@FIRSTID", _First.Rows[0]["ID"].ToString()));
                                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd)) { da.Fill(sumofitems); }
                                                }
                                            }
                                            //gia έλεγχο εάν υπάρχει είδος στο νέο παραστατινό και στο πρώτο
                                            foreach (DataRow row in _First4.Rows)
                                            {
                                                // Lines are matched by item only, comparing
                                                // back-office IDs case-insensitively. If the first
                                                // document holds two lines of the same item,
                                                // FirstOrDefault takes one of them.
                                                DataRow founditem = firstdocitems.AsEnumerable().Where(x => x["STOBOID"].ToString().ToLower() == row["STOID"].ToString().ToLower()).FirstOrDefault();
                                                if (founditem != null)
                                                {
                                                    // PITEMS is the quantity already picked on the first
                                                    // document's line. A negative difference means more
                                                    // was picked than the new edition asks for.
                                                    decimal totalitems = decimal.Parse(row["ITEMS"].ToString()) - decimal.Parse(founditem["PITEMS"].ToString());
                                                    // The excess goes to the return list. For example,
                                                    // new ITEMS 4 against PITEMS 6 gives -2, so a return
                                                    // row of 2 is queued, and the line itself is still
                                                    // set to 4 below.
                                                    if (totalitems < 0)
                                                    {
                                                        DataRow newrow = firstdocitems2.NewRow();
                                                        newrow.ItemArray = row.ItemArray.Clone() as object[];
                                                        newrow["ITEMS"] = totalitems * -1;
                                                        firstdocitems2.Rows.Add(newrow);
                                                    }
                                                    using (SqlConnection con = new Connections.Connection().MobileConnection())
                                                    {
                                                        using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                                        {
                                                            // The existing line takes the new quantity and price
                                                            // and is marked EDITED. PITEMS is not touched, so
                                                            // picking progress on the line survives the edit.
                                                            cmd.CommandText = "UPDATE WDOD SET ITEMS=@ITEMS,PRICE=@PRICE,SystemNotes='EDITED' where ID=@ID";
                                                            cmd.Parameters.Add(new SqlParameter("@ID", founditem["ID"].ToString()));
                                                            cmd.Parameters.Add(new SqlParameter("@ITEMS", String.IsNullOrWhiteSpace(row["ITEMS"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["ITEMS"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@PRICE", String.IsNullOrWhiteSpace(row["PRICE"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["PRICE"].ToString())));
                                                            con.Open();
                                                            cmd.ExecuteNonQuery();
                                                            con.Close();
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // An item the first document did not have is added
                                                    // to it as a new line with nothing picked.
                                                    using (SqlConnection con = new Connections.Connection().MobileConnection())
                                                    {
                                                        using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                                        {
                                                            cmd.Connection = con;
                                                            // DELETED is fixed at 0, TTSID at 1 and SYSTEMNOTES
                                                            // at EDITED. WSTOID and WSTOID2 are filled only when
                                                            // default shelves are on and a shelf was found;
                                                            // otherwise they are NULL.
                                                            cmd.CommandText = " INSERT INTO [dbo].[WDOD]" +
                                                               "([WDOCID],[STOID],[WSTOID],[WSTOID2],[ITEMS],[PITEMS],[ITEMSB],[ITEMSSPECIAL],[PRICE],[DELETED],[WARID],[DISCOUNT_A],[DISCOUNT],[FPA],[TTSID],[NOTES],[NOTES2],[PNOTES],[LOTID],[SETID],[CDATE],[SYSTEMNOTES]) " +
                                                               " VALUES (@WDOCID,@STOID,@WSTOID,@WSTOID2,@ITEMS,@PITEMS,@ITEMSB,@ITEMSSPECIAL,@PRICE,0,@WarID,@DiscountA,@Discount,@FPA,1, @NOTES,@NOTES2,@PNOTES,@LOTID,@SETID,GETDATE(),'EDITED');";
                                                            cmd.Parameters.Add(new SqlParameter("@WDOCID", _First.Rows[0]["ID"].ToString()));
                                                            // PITEMS is passed as the text "0.0", which leaves
                                                            // the conversion to the column's type to the server.
                                                            cmd.Parameters.Add(new SqlParameter("@PITEMS", "0.0"));
                                                            cmd.Parameters.Add(new SqlParameter("@STOID", String.IsNullOrWhiteSpace(row["STOID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("STO", row["STOID"].ToString())));

                                                            cmd.Parameters.Add(new SqlParameter("@ITEMS", String.IsNullOrWhiteSpace(row["ITEMS"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["ITEMS"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@ITEMSB", String.IsNullOrWhiteSpace(row["ITEMSB"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["ITEMSB"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@ITEMSSPECIAL", String.IsNullOrWhiteSpace(row["ITEMSSPECIAL"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["ITEMSSPECIAL"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@PRICE", String.IsNullOrWhiteSpace(row["PRICE"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["PRICE"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@WarID", String.IsNullOrWhiteSpace(row["WarID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("War", row["WarID"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@Discount", String.IsNullOrWhiteSpace(row["Discount"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["Discount"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@DiscountA", String.IsNullOrWhiteSpace(row["Discount_A"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["Discount_A"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@FPA", String.IsNullOrWhiteSpace(row["FPA"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["FPA"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@NOTES", string.IsNullOrWhiteSpace(row["NOTES"].ToString()) ? (object)DBNull.Value : row["NOTES"].ToString()));
                                                            cmd.Parameters.Add(new SqlParameter("@NOTES2", string.IsNullOrWhiteSpace(row["NOTES2"].ToString()) ? (object)DBNull.Value : row["NOTES2"].ToString()));
                                                            cmd.Parameters.Add(new SqlParameter("@PNOTES", string.IsNullOrWhiteSpace(row["PNOTES"].ToString()) ? (object)DBNull.Value : row["PNOTES"].ToString()));
                                                            cmd.Parameters.Add(new SqlParameter("@LOTID", String.IsNullOrWhiteSpace(row["LOTID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("LOT", row["LOTID"].ToString())));
                                                            cmd.Parameters.Add(new SqlParameter("@WSTOID", isDefaultShelfAllowed && !String.IsNullOrWhiteSpace(row["WSTOID"].ToString()) ? (object)row["WSTOID"].ToString() : (object)DBNull.Value));
                                                            cmd.Parameters.Add(new SqlParameter("@WSTOID2", isDefaultShelfAllowed && !String.IsNullOrWhiteSpace(row["WSTOID2"].ToString()) ? (object)row["WSTOID2"].ToString() : (object)DBNull.Value));
                                                            cmd.Parameters.Add(new SqlParameter("@SETID", string.IsNullOrWhiteSpace(row["SETID"].ToString()) ? (object)DBNull.Value : row["SETID"].ToString()));
                                                            con.Open();
                                                            cmd.ExecuteNonQuery();
                                                            con.Close();
                                                        }
                                                    }
                                                }
                                            }
                                            // The second pass works the other way round. It looks
                                            // for lines of the first document whose item no longer
                                            // appears in the new edition.
                                            foreach (DataRow row in firstdocitems.Rows)
                                            {
                                                // The comparison is the same as in the first pass,
                                                // from the other side: STO.BOID of the old line
                                                // against STOID of the new lines,
                                                // case-insensitively.
                                                DataRow founditem = _First4.AsEnumerable().Where(x => x["STOID"].ToString().ToLower() == row["STOBOID"].ToString().ToLower()).FirstOrDefault();
                                                if (founditem == null)
                                                {
                                                    // If any of the line was already picked, its ITEMS
                                                    // drop to 0 but the line stays. The picked quantity
                                                    // is then queued for return.
                                                    if (decimal.Parse(row["PITEMS"].ToString()) > 0)
                                                    {
                                                        using (SqlConnection con = new Connections.Connection().MobileConnection())
                                                        {
                                                            using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                                            {
                                                                cmd.CommandText = "UPDATE WDOD SET ITEMS=0,SystemNotes='EDITED' where ID=@ID";
                                                                cmd.Parameters.Add(new SqlParameter("@ID", row["ID"].ToString()));
                                                                con.Open();
                                                                cmd.ExecuteNonQuery();
                                                                con.Close();
                                                            }
                                                        }
                                                        DataRow newrow = firstdocitems2.NewRow();
                                                        // The return row copies its other columns, such as
                                                        // price and warehouse, from the first new line. It
                                                        // starts empty when the new edition has no lines,
                                                        // and then gets its quantity and item.
                                                        if (_First4.Rows.Count > 0)
                                                        {
                                                            newrow.ItemArray = _First4.Rows[0].ItemArray.Clone() as object[];
                                                        }
                                                        else
                                                        {
                                                            newrow.ItemArray = new object[_First4.Columns.Count];
                                                        }
                                                        // The whole picked amount is returned. For example,
                                                        // PITEMS 5 on a dropped item becomes a return row
                                                        // with ITEMS 5.
                                                        newrow["ITEMS"] = row["PITEMS"];
                                                        newrow["STOID"] = row["STOBOID"].ToString();
                                                        firstdocitems2.Rows.Add(newrow);
                                                    }
                                                    else if (decimal.Parse(row["PITEMS"].ToString()) == 0)
                                                    {
                                                        using (SqlConnection con = new Connections.Connection().MobileConnection())
                                                        {
                                                            using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                                            {
                                                                // Nothing was picked, so the line is soft-deleted. A
                                                                // negative PITEMS matches neither branch, and that
                                                                // line is left as it is.
                                                                cmd.CommandText = "UPDATE WDOD SET DELETED=1,SystemNotes='EDITED' where ID=@ID";
                                                                cmd.Parameters.Add(new SqlParameter("@ID", row["ID"].ToString()));
                                                                con.Open();
                                                                cmd.ExecuteNonQuery();
                                                                con.Close();
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // One connection object serves the return header, its
                                            // lines and the lookups between them. Each command
                                            // opens and closes it in turn.
                                            using (SqlConnection con = new Connections.Connection().MobileConnection())
                                            {
                                                // A return document is created only when at least
                                                // one return row was gathered. The bookkeeping
                                                // further down runs either way.
                                                if (firstdocitems2.Rows.Count > 0)
                                                {
                                                    //Create return document  
                                                    string ReturnDocID;
                                                    using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                                    {
                                                        // OUTPUT INSERTED.ID makes ExecuteScalar return the
                                                        // new WDOC's ID. DELETED, STATUS,
                                                        // IsEpikairopoiimeno, isCancelRules and isInProgress
                                                        // are fixed at 0 and SENT at 1. Header values come
                                                        // from the zw_tempdoc row, and PDOCID links the
                                                        // return to the first document.
                                                        cmd.CommandText =
                                                           "INSERT INTO [dbo].[WDOC] (WDOTID,CUSID,MBSupplierID,SLMID,ADRID,MBSupplierSiteID,WARID,WARID2,MBShippingMethodID,PAYID,NOTES,TOTALVALUE,TOTALDISCOUNT,MBDiscountPercentage,BODATE,BOEXECDATE,BOSHIPDATE,WSERID,WSERNUMBER,DELETED,SENT,STATUS,DESCRIPTION,COUNTNUM," +
                                                           "STRING0,STRING1,STRING2,STRING3,STRING4,STRING5,STRING6,NUMBER0,NUMBER1,NUMBER2,NUMBER3,NUMBER4,NUMBER5,NUMBER6,DATE0,DATE1,DATE2,BOOL0,BOOL1,BOOL2,BOOL3,BOOL4,BOOL5,BOID,BOCODE,IsEpikairopoiimeno,isCancelRules,isInProgress,CreatedUsername,Origin,CDATE,PDOCID)" +
                                                           " OUTPUT INSERTED.ID " +
                                                           " VALUES (@WDOTID,@CUSID,@MBSupplierID,@SLMID,@ADRID,@MBSupplierSiteID,@WARID,@WARID2,@MBShippingMethodID,@PAYID,@NOTES,@TOTALVALUE,@TOTALDISCOUNT,@MBDiscountPercentage,@BODATE,@BOEXECDATE,@BOSHIPDATE,@WSERID,@WSERNUMBER,0,1,0,@DESCRIPTION,@COUNTNUM," +
                                                           "@STRING0,@STRING1,@STRING2,@STRING3,@STRING4,@STRING5,@STRING6,@NUMBER0,@NUMBER1,@NUMBER2,@NUMBER3,@NUMBER4,@NUMBER5,@NUMBER6,@DATE0,@DATE1,@DATE2,@BOOL0,@BOOL1,@BOOL2,@BOOL3,@BOOL4,@BOOL5,@BOID,@BOCODE,0,0,0,@CreatedUsername,@Origin,GETDATE(),@PDOCID);";
                                                        // The return document takes its type and series from
                                                        // the flow row's return columns, and nextid2 as its
                                                        // number.
                                                        cmd.Parameters.Add(new SqlParameter("@WDotID", BO2WMS.Rows[0]["WDOTIDRETURN"].ToString()));
                                                        cmd.Parameters.Add(new SqlParameter("@PDOCID", _First.Rows[0]["ID"].ToString()));
                                                        cmd.Parameters.Add(new SqlParameter("@CusID", string.IsNullOrWhiteSpace(i["CUSID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("CUS", i["CUSID"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@MBSupplierID", String.IsNullOrWhiteSpace(i["SupplierID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("mbsupplier", i["SupplierID"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@SLMID", string.IsNullOrWhiteSpace(i["slmid"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("slm", i["slmid"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@ADRID", string.IsNullOrWhiteSpace(i["ADRID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("adr", i["ADRID"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@MBSupplierSiteID", string.IsNullOrWhiteSpace(i["MBSupplierSiteID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("MBSupplierSite", i["MBSupplierSiteID"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@WARID", String.IsNullOrWhiteSpace(i["WARID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("WAR", i["WARID"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@WARID2", String.IsNullOrWhiteSpace(i["WARID2"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("WAR", i["WARID2"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@MBShippingMethodID", string.IsNullOrWhiteSpace(i["MBShippingMethodID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("MBShippingMethod", i["MBShippingMethodID"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@PAYID", String.IsNullOrWhiteSpace(i["PAYID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("PAY", i["PAYID"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@NOTES", String.IsNullOrWhiteSpace(i["NOTES"].ToString()) ? (object)DBNull.Value : i["NOTES"].ToString()));

                                                        cmd.Parameters.Add(new SqlParameter("@TOTALVALUE", String.IsNullOrWhiteSpace(i["TOTALVALUE"].ToString()) ? (object)DBNull.Value : decimal.Parse(i["TOTALVALUE"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@TOTALDISCOUNT", string.IsNullOrWhiteSpace(i["TOTALDISCOUNT"].ToString()) ? (object)DBNull.Value : decimal.Parse(i["TOTALDISCOUNT"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@MBDiscountPercentage", string.IsNullOrWhiteSpace(i["MBDiscountPercentage"].ToString()) ? (object)DBNull.Value : decimal.Parse(i["MBDiscountPercentage"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@WSERID", BO2WMS.Rows[0]["WSERIDRETURN"].ToString()));
                                                        cmd.Parameters.Add(new SqlParameter("@WSERNUMBER", nextid2));
                                                        cmd.Parameters.Add(new SqlParameter("@BODATE", string.IsNullOrWhiteSpace(i["BODATE"].ToString()) ? (object)DBNull.Value : DateTime.Parse(i["BODATE"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@BOEXECDATE", string.IsNullOrWhiteSpace(i["BOEXECDATE"].ToString()) ? (object)DBNull.Value : DateTime.Parse(i["BOEXECDATE"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@BOSHIPDATE", String.IsNullOrWhiteSpace(i["BOSHIPDATE"].ToString()) ? (object)DBNull.Value : DateTime.Parse(i["BOSHIPDATE"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@DESCRIPTION", String.IsNullOrWhiteSpace(i["DESCRIPTION"].ToString()) ? (object)DBNull.Value : i["DESCRIPTION"].ToString()));
                                                        cmd.Parameters.Add(new SqlParameter("@COUNTNUM", String.IsNullOrWhiteSpace(i["COUNTNUM"].ToString()) ? (object)DBNull.Value : i["COUNTNUM"].ToString()));

                                                        cmd.Parameters.Add(new SqlParameter("@String0", string.IsNullOrWhiteSpace(i["String0"].ToString()) ? (object)DBNull.Value : i["String0"].ToString()));
                                                        cmd.Parameters.Add(new SqlParameter("@String1", string.IsNullOrWhiteSpace(i["String1"].ToString()) ? (object)DBNull.Value : i["String1"].ToString()));
                                                        cmd.Parameters.Add(new SqlParameter("@String2", string.IsNullOrWhiteSpace(i["String2"].ToString()) ? (object)DBNull.Value : i["String2"].ToString()));
                                                        cmd.Parameters.Add(new SqlParameter("@String3", string.IsNullOrWhiteSpace(i["String3"].ToString()) ? (object)DBNull.Value : i["String3"].ToString()));
                                                        cmd.Parameters.Add(new SqlParameter("@String4", string.IsNullOrWhiteSpace(i["String4"].ToString()) ? (object)DBNull.Value : i["String4"].ToString()));
                                                        cmd.Parameters.Add(new SqlParameter("@String5", string.IsNullOrWhiteSpace(i["String5"].ToString()) ? (object)DBNull.Value : i["String5"].ToString()));
                                                        cmd.Parameters.Add(new SqlParameter("@String6", string.IsNullOrWhiteSpace(i["String6"].ToString()) ? (object)DBNull.Value : i["String6"].ToString()));
                                                        cmd.Parameters.Add(new SqlParameter("@Number0", string.IsNullOrWhiteSpace(i["Number0"].ToString()) ? (object)DBNull.Value : decimal.Parse(i["Number0"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@Number1", string.IsNullOrWhiteSpace(i["Number1"].ToString()) ? (object)DBNull.Value : decimal.Parse(i["Number1"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@Number2", string.IsNullOrWhiteSpace(i["Number2"].ToString()) ? (object)DBNull.Value : decimal.Parse(i["Number2"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@Number3", string.IsNullOrWhiteSpace(i["Number3"].ToString()) ? (object)DBNull.Value : decimal.Parse(i["Number3"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@Number4", string.IsNullOrWhiteSpace(i["Number4"].ToString()) ? (object)DBNull.Value : decimal.Parse(i["Number4"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@Number5", string.IsNullOrWhiteSpace(i["Number5"].ToString()) ? (object)DBNull.Value : decimal.Parse(i["Number5"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@Number6", string.IsNullOrWhiteSpace(i["Number6"].ToString()) ? (object)DBNull.Value : decimal.Parse(i["Number6"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@Date0", string.IsNullOrWhiteSpace(i["Date0"].ToString()) ? (object)DBNull.Value : DateTime.Parse(i["Date0"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@Date1", string.IsNullOrWhiteSpace(i["Date1"].ToString()) ? (object)DBNull.Value : DateTime.Parse(i["Date1"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@Date2", string.IsNullOrWhiteSpace(i["Date2"].ToString()) ? (object)DBNull.Value : DateTime.Parse(i["Date2"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@Bool0", string.IsNullOrWhiteSpace(i["bool0"].ToString()) ? (object)DBNull.Value : bool.Parse(i["bool0"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@Bool1", string.IsNullOrWhiteSpace(i["bool1"].ToString()) ? (object)DBNull.Value : bool.Parse(i["bool1"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@Bool2", string.IsNullOrWhiteSpace(i["bool2"].ToString()) ? (object)DBNull.Value : bool.Parse(i["bool2"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@Bool3", string.IsNullOrWhiteSpace(i["Bool3"].ToString()) ? (object)DBNull.Value : bool.Parse(i["Bool3"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@Bool4", string.IsNullOrWhiteSpace(i["Bool4"].ToString()) ? (object)DBNull.Value : bool.Parse(i["Bool4"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@Bool5", string.IsNullOrWhiteSpace(i["Bool5"].ToString()) ? (object)DBNull.Value : bool.Parse(i["Bool5"].ToString())));
                                                        // The return document gets this zw_tempdoc row's
                                                        // BOID. That is the value the count at the top of
                                                        // the loop looks for.
                                                        cmd.Parameters.Add(new SqlParameter("@BOID", string.IsNullOrWhiteSpace(i["BOID"].ToString()) ? (object)DBNull.Value : i["BOID"].ToString()));
                                                        // BOCODE is a fixed prefix followed by the first
                                                        // document's BOCODE, or NULL when that BOCODE is
                                                        // blank.
                                                        cmd.Parameters.Add(new SqlParameter("@BOCODE", string.IsNullOrWhiteSpace(PELATID) ? (object)DBNull.Value : "Επιστροφές για " + PELATID));
                                                        cmd.Parameters.Add(new SqlParameter("@CreatedUsername", String.IsNullOrWhiteSpace(i["CreatedUsername"].ToString()) ? (object)DBNull.Value : i["CreatedUsername"].ToString()));
                                                        cmd.Parameters.Add(new SqlParameter("@Origin", String.IsNullOrWhiteSpace(i["Origin"].ToString()) ? (object)DBNull.Value : i["Origin"].ToString()));
                                                        con.Open();
                                                        // The new ID comes back as text. It is parsed with
                                                        // long.Parse wherever it is used as @WDOCID below.
                                                        ReturnDocID = cmd.ExecuteScalar().ToString();
                                                        con.Close();
                                                    }
                                                    //Insert Data
                                                    foreach (DataRow row in firstdocitems2.Rows)
                                                    {
                                                        int ITEMSCOUNT = 0;
                                                        // With MergeLines on, a return row whose item and
                                                        // SETID already have a line on the return document
                                                        // adds its quantities to that line. When both SETIDs
                                                        // are empty, that also counts as a match. With
                                                        // MergeLines off, ITEMSCOUNT stays 0 and every row
                                                        // is inserted as its own line.
                                                        if (anylizeMergeLines)
                                                        {
                                                            using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                                            {
                                                                cmd.Connection = con;
                                                                cmd.CommandText = "select count(*) from wdod where wdocid=@wdocid and stoid=@stoid ";
                                                                // A comparison with NULL does not match in SQL, so a
                                                                // row without a set needs the explicit "is null"
                                                                // test.
                                                                if (string.IsNullOrEmpty(row["SETID"].ToString()))
                                                                {
                                                                    cmd.CommandText += " and setid is null";
                                                                }
                                                                else
                                                                {
                                                                    cmd.CommandText += " and SETID=@SETID";
                                                                    cmd.Parameters.Add(new SqlParameter("@SETID", row["SETID"].ToString()));
                                                                }
                                                                cmd.Parameters.Add(new SqlParameter("@WDOCID", long.Parse(ReturnDocID)));
                                                                cmd.Parameters.Add(new SqlParameter("@STOID", String.IsNullOrWhiteSpace(row["STOID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("STO", row["STOID"].ToString())));
                                                                con.Open();
                                                                ITEMSCOUNT = int.Parse(cmd.ExecuteScalar().ToString());
                                                                con.Close();
                                                            }
                                                        }

                                                        // Return lines start with nothing picked.
                                                        decimal pitems = 0;

                                                        string parentdodid = "";
                                                        using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                                        {
                                                            cmd.Connection = con;
                                                            // Finds a line of the first document with the same
                                                            // item, to store as PARENTDODID. ExecuteScalar takes
                                                            // the first ID returned, and a null result leaves
                                                            // parentdodid empty, which is written as NULL.
                                                            // Deleted lines are not filtered out here.
                                                            cmd.CommandText = "select ID from wdod where wdocid=@wdocid and stoid=@stoid ";
                                                            cmd.Parameters.Add(new SqlParameter("@WDOCID", _First.Rows[0]["ID"].ToString()));
                                                            cmd.Parameters.Add(new SqlParameter("@STOID", String.IsNullOrWhiteSpace(row["STOID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("STO", row["STOID"].ToString())));
                                                            con.Open();
                                                            var send = cmd.ExecuteScalar();
                                                            con.Close();
                                                            if (send != null)
                                                            {
                                                                parentdodid = send.ToString();
                                                            }
                                                        }
                                                        // Merge example: two return rows for item A without
                                                        // a set, of 2 and 3. The first finds no line and is
                                                        // inserted as 2; the second finds it and raises it
                                                        // to 5.
                                                        if (ITEMSCOUNT == 0)
                                                        {
                                                            using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                                            {
                                                                cmd.Connection = con;
                                                                cmd.CommandText = " INSERT INTO [dbo].[WDOD]" +
                                                                   "([WDOCID],[STOID],[WSTOID],[WSTOID2],[ITEMS],[PITEMS],[ITEMSB],[ITEMSSPECIAL],[PRICE],[DELETED],[WARID],[DISCOUNT_A],[DISCOUNT],[FPA],[TTSID],[NOTES],[NOTES2],[PNOTES],[LOTID],[SETID],[CDATE],[PARENTDODID]) " +
                                                                   " VALUES (@WDOCID,@STOID,@WSTOID,@WSTOID2,@ITEMS,@PITEMS,@ITEMSB,@ITEMSSPECIAL,@PRICE,0,@WarID,@DiscountA,@Discount,@FPA,1, @NOTES,@NOTES2,@PNOTES,@LOTID,@SETID,GETDATE(),@PARENTDODID);";
                                                                cmd.Parameters.Add(new SqlParameter("@WDOCID", long.Parse(ReturnDocID)));
                                                                cmd.Parameters.Add(new SqlParameter("@PITEMS", pitems));
                                                                cmd.Parameters.Add(new SqlParameter("@STOID", String.IsNullOrWhiteSpace(row["STOID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("STO", row["STOID"].ToString())));

                                                                cmd.Parameters.Add(new SqlParameter("@ITEMS", String.IsNullOrWhiteSpace(row["ITEMS"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["ITEMS"].ToString())));
                                                                cmd.Parameters.Add(new SqlParameter("@ITEMSB", String.IsNullOrWhiteSpace(row["ITEMSB"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["ITEMSB"].ToString())));
                                                                cmd.Parameters.Add(new SqlParameter("@ITEMSSPECIAL", String.IsNullOrWhiteSpace(row["ITEMSSPECIAL"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["ITEMSSPECIAL"].ToString())));
                                                                cmd.Parameters.Add(new SqlParameter("@PRICE", String.IsNullOrWhiteSpace(row["PRICE"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["PRICE"].ToString())));
                                                                cmd.Parameters.Add(new SqlParameter("@WarID", String.IsNullOrWhiteSpace(row["WarID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("War", row["WarID"].ToString())));
                                                                cmd.Parameters.Add(new SqlParameter("@Discount", String.IsNullOrWhiteSpace(row["Discount"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["Discount"].ToString())));
                                                                cmd.Parameters.Add(new SqlParameter("@DiscountA", string.IsNullOrWhiteSpace(row["Discount_A"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["Discount_A"].ToString())));
                                                                cmd.Parameters.Add(new SqlParameter("@FPA", string.IsNullOrWhiteSpace(row["FPA"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["FPA"].ToString())));
                                                                cmd.Parameters.Add(new SqlParameter("@NOTES", string.IsNullOrWhiteSpace(row["NOTES"].ToString()) ? (object)DBNull.Value : row["NOTES"].ToString()));
                                                                cmd.Parameters.Add(new SqlParameter("@NOTES2", string.IsNullOrWhiteSpace(row["NOTES2"].ToString()) ? (object)DBNull.Value : row["NOTES2"].ToString()));
                                                                cmd.Parameters.Add(new SqlParameter("@PNOTES", string.IsNullOrWhiteSpace(row["PNOTES"].ToString()) ? (object)DBNull.Value : row["PNOTES"].ToString()));
                                                                cmd.Parameters.Add(new SqlParameter("@LOTID", String.IsNullOrWhiteSpace(row["LOTID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("LOT", row["LOTID"].ToString())));
                                                                cmd.Parameters.Add(new SqlParameter("@WSTOID", isDefaultShelfAllowed && !String.IsNullOrWhiteSpace(row["WSTOID"].ToString()) ? (object)row["WSTOID"].ToString() : (object)DBNull.Value));
                                                                cmd.Parameters.Add(new SqlParameter("@WSTOID2", isDefaultShelfAllowed && !String.IsNullOrWhiteSpace(row["WSTOID2"].ToString()) ? (object)row["WSTOID2"].ToString() : (object)DBNull.Value));
                                                                cmd.Parameters.Add(new SqlParameter("@SETID", String.IsNullOrWhiteSpace(row["SETID"].ToString()) ? (object)DBNull.Value : row["SETID"].ToString()));
                                                                cmd.Parameters.Add(new SqlParameter("@PARENTDODID", String.IsNullOrWhiteSpace(parentdodid) ? (object)DBNull.Value : parentdodid));
                                                                con.Open();
                                                                cmd.ExecuteNonQuery();
                                                                con.Close();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                                            {
                                                                //check SETID
                                                                cmd.Connection = con;
                                                                // Quantities are added in SQL to the stored values.
                                                                // The WHERE clause narrows to this return document,
                                                                // item and set exactly as the count query did.
                                                                cmd.CommandText = " update [dbo].[WDOD] set [ITEMS]=[ITEMS]+@ITEMS,[ITEMSB]=[ITEMSB]+@ITEMSB,[ITEMSSPECIAL]=[ITEMSSPECIAL]+@ITEMSSPECIAL where [WDOCID]=@WDOCID and [STOID]=@STOID";
                                                                if (string.IsNullOrEmpty(row["SETID"].ToString()))
                                                                {
                                                                    cmd.CommandText += " and setid is null";
                                                                }
                                                                else
                                                                {
                                                                    cmd.CommandText += " and SETID=@SETID";
                                                                    cmd.Parameters.Add(new SqlParameter("@SETID", row["SETID"].ToString()));
                                                                }
                                                                cmd.Parameters.Add(new SqlParameter("@WDOCID", long.Parse(ReturnDocID)));
                                                                cmd.Parameters.Add(new SqlParameter("@STOID", String.IsNullOrWhiteSpace(row["STOID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("STO", row["STOID"].ToString())));
                                                                cmd.Parameters.Add(new SqlParameter("@ITEMS", String.IsNullOrWhiteSpace(row["ITEMS"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["ITEMS"].ToString())));
                                                                cmd.Parameters.Add(new SqlParameter("@ITEMSB", String.IsNullOrWhiteSpace(row["ITEMSB"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["ITEMSB"].ToString())));
                                                                cmd.Parameters.Add(new SqlParameter("@ITEMSSPECIAL", String.IsNullOrWhiteSpace(row["ITEMSSPECIAL"].ToString()) ? (object)DBNull.Value : decimal.Parse(row["ITEMSSPECIAL"].ToString())));
                                                                con.Open();
                                                                cmd.ExecuteNonQuery();
                                                                con.Close();
                                                            }
                                                        }
                                                    }
                                                    //Print
                                                    try
                                                    {
                                                        // The return form is printed only when both a form
                                                        // name and a printer name are set. Any exception is
                                                        // caught below, so a print failure does not stop the
                                                        // steps that follow.
                                                        if (!String.IsNullOrEmpty(BO2WMS.Rows[0]["PrintFormReturn"].ToString()) && !String.IsNullOrEmpty(BO2WMS.Rows[0]["PrinterReturn"].ToString()))
                                                        {
                                                            // Form names ending in .rpt go to Crystal Reports.
                                                            // Any other name is passed to PrintDevexpress with
                                                            // the same path, the printer, the first WDOC's ID
                                                            // and 1.
                                                            if (BO2WMS.Rows[0]["PrintFormReturn"].ToString().EndsWith(".rpt"))
                                                            {
                                                                var thisAssembly = Settings.ReadXml.Galaxy.Rows[0];
                                                                CrystalDecisions.Shared.DiskFileDestinationOptions destOptions = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                                                                CrystalDecisions.Shared.HTMLFormatOptions formatOpts = new CrystalDecisions.Shared.HTMLFormatOptions();
                                                                CrystalDecisions.CrystalReports.Engine.ReportDocument rd = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                                                                // Forms are loaded from the CrystalReports folder
                                                                // under the application's base directory, for both
                                                                // kinds of form.
                                                                rd.Load(AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\" + BO2WMS.Rows[0]["PrintFormReturn"].ToString());
                                                                DataTable myDT = new DataTable();
                                                                DataRow ConnRow = Settings.ReadXml.Connection.Tables["MobileConnection"].Rows[0];
                                                                // The report logs on with the UserID and Password of
                                                                // the MobileConnection settings entry, trimmed.
                                                                rd.SetDatabaseLogon(ConnRow["UserID"].ToString().Trim(), ConnRow["Password"].ToString().Trim());
                                                                // The report's first parameter receives the first
                                                                // WDOC's ID.
                                                                rd.SetParameterValue(0, _First.Rows[0]["ID"].ToString());

                                                                CrystalDecisions.Shared.ExportOptions CrExportOptions = rd.ExportOptions;
                                                                {
                                                                    CrExportOptions.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                                                                    CrExportOptions.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
                                                                    CrExportOptions.FormatOptions = formatOpts;
                                                                }
                                                                rd.PrintOptions.PrinterName = BO2WMS.Rows[0]["PrinterReturn"].ToString();
                                                                // Prints one collated copy. With start and end page
                                                                // both 0, Crystal Reports prints every page.
                                                                rd.PrintToPrinter(1, true, 0, 0);
                                                                rd.Close();
                                                            }
                                                            else
                                                            {
                                                                PrintDevexpress(AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\" + BO2WMS.Rows[0]["PrintFormReturn"].ToString(), BO2WMS.Rows[0]["PrinterReturn"].ToString(), _First.Rows[0]["ID"].ToString(), 1);

                                                            }
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // A print failure is only logged. The tempdoc
                                                        // bookkeeping, the package update and the header
                                                        // update still run.
                                                        SetError.NewError("SyncBO2WMSExtra", "WDOCID:" + i["BOID"].ToString() + ":" + ex, ex.Message);
                                                    }
                                                }
                                                // This runs whether or not a return document was
                                                // made. The BOID is recorded in ZW_TEMPDOC_INWMS and
                                                // the zw_tempdoc row is deleted, so the next call no
                                                // longer sees it. Failures after this point are
                                                // logged by the per-row catch, but the row is not
                                                // read again.
                                                using (SqlConnection con2 = new Connections.Connection().BackOfficeConnection())
                                                {
                                                    using (SqlCommand cmd = new SqlCommand() { Connection = con2 })
                                                    {
                                                        cmd.CommandText = "insert into ZW_TEMPDOC_INWMS (ID,DOCID,InsertDate) values (newid(),@DOCID,getdate())";
                                                        cmd.Parameters.Add(new SqlParameter("@DOCID", i["BOID"].ToString()));
                                                        con2.Open();
                                                        cmd.ExecuteNonQuery();
                                                        con2.Close();
                                                    }
                                                    using (SqlCommand cmd = new SqlCommand() { Connection = con2 })
                                                    {
                                                        cmd.CommandText = "delete from zw_tempdoc where boid=@boid";
                                                        cmd.Parameters.Add(new SqlParameter("@boid", i["BOID"].ToString()));
                                                        con2.Open();
                                                        cmd.ExecuteNonQuery();
                                                        con2.Close();
                                                    }
                                                }
                                                //print2
                                                try
                                                {
                                                    // The second print sends the main flow form to
                                                    // Printer. A .rpt form needs both form and printer
                                                    // to be set. Any other value goes straight to
                                                    // PrintDevexpress, including an empty form name,
                                                    // since "" does not end with .rpt.
                                                    if (BO2WMS.Rows[0]["PrintForm"].ToString().EndsWith(".rpt"))
                                                    {
                                                        if (!String.IsNullOrEmpty(BO2WMS.Rows[0]["PrintForm"].ToString()) && !String.IsNullOrEmpty(BO2WMS.Rows[0]["Printer"].ToString()))
                                                        {
                                                            var thisAssembly = Settings.ReadXml.Galaxy.Rows[0];
                                                            CrystalDecisions.Shared.DiskFileDestinationOptions destOptions = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                                                            CrystalDecisions.Shared.HTMLFormatOptions formatOpts = new CrystalDecisions.Shared.HTMLFormatOptions();
                                                            CrystalDecisions.CrystalReports.Engine.ReportDocument rd = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                                                            rd.Load(AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\" + BO2WMS.Rows[0]["PrintForm"].ToString());
                                                            DataTable myDT = new DataTable();
                                                            DataRow ConnRow = Settings.ReadXml.Connection.Tables["MobileConnection"].Rows[0];
                                                            rd.SetDatabaseLogon(ConnRow["UserID"].ToString().Trim(), ConnRow["Password"].ToString().Trim());
                                                            rd.SetParameterValue(0, _First.Rows[0]["ID"].ToString());

                                                            CrystalDecisions.Shared.ExportOptions CrExportOptions = rd.ExportOptions;
                                                            {
                                                                CrExportOptions.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                                                                CrExportOptions.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
                                                                CrExportOptions.FormatOptions = formatOpts;
                                                            }
                                                            rd.PrintOptions.PrinterName = BO2WMS.Rows[0]["Printer"].ToString();
                                                            rd.PrintToPrinter(1, true, 0, 0);
                                                            rd.Close();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        PrintDevexpress(AppDomain.CurrentDomain.BaseDirectory + "CrystalReports\\" + BO2WMS.Rows[0]["PrintForm"].ToString(), BO2WMS.Rows[0]["Printer"].ToString(), _First.Rows[0]["ID"].ToString(), 1);

                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // As with the return print, a failure here is logged
                                                    // and the package and header updates still run.
                                                    SetError.NewError("SyncBO2WMSExtra", "WDOCID:" + i["BOID"].ToString() + ":" + ex, ex.Message);
                                                }

                                            }
                                            //If have firstdocnr package
                                            if (_FirstPackage != null && _FirstPackage.Rows.Count > 0)
                                            {
                                                // When the first document belongs to a package, the
                                                // package's linked WDOC IDs are read into wdocids
                                                // and the package is flagged isSystemPaused.
                                                string wdocids = "";
                                                using (SqlConnection con = new Connections.Connection().MobileConnection())
                                                {
                                                    using (SqlCommand cmd = new SqlCommand())
                                                    {
                                                        cmd.Connection = con;
                                                        // FOR XML PATH('') joins the ",id" fragments into
                                                        // one string, and STUFF drops the leading comma, so
                                                        // ",12,15" becomes "12,15". With no links the scalar
                                                        // is DBNull, whose text is empty, so wdocids stays
                                                        // empty.
                                                        cmd.CommandText = " select  stuff(list,1,1,'') from (select  ',' + cast(LinkPkgWDOC.WDOCID as varchar(16)) as [text()] from LinkPkgWDOC where PkgDOCID=@PkgDOCID for xml path('')) as Sub(list)";
                                                        cmd.Parameters.Add(new SqlParameter("@PkgDOCID", _FirstPackage.Rows[0]["PACKAGEID"].ToString()));
                                                        con.Open();
                                                        object objcts = cmd.ExecuteScalar();
                                                        if (objcts != null) { wdocids += objcts.ToString(); }
                                                        con.Close();
                                                    }
                                                    using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                                    {
                                                        // isSystemPaused=1 is set on the package found
                                                        // earlier by top(1).
                                                        cmd.CommandText = "update pkgdoc set isSystemPaused=1 where id=@ID";
                                                        cmd.Parameters.Add(new SqlParameter("@ID", _FirstPackage.Rows[0]["PACKAGEID"].ToString()));
                                                        con.Open();
                                                        cmd.ExecuteNonQuery();
                                                        con.Close();
                                                    }

                                                }
                                            }
                                            //Update WDOC Head Fileds
                                            using (SqlConnection con = new Connections.Connection().MobileConnection())
                                            {
                                                using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                                {
                                                    // Rewrites the first WDOC's header from the
                                                    // zw_tempdoc row: type and series come from the
                                                    // flow, the number is nextid, IsEpikairopoiimeno is
                                                    // cleared and SystemNotes is set to EDITED. This
                                                    // runs after the line changes, so a failure here
                                                    // leaves the lines edited and the header as it was.
                                                    cmd.CommandText =
                                                        " update WDOC set CUSID=@CUSID,WDOTID=@WDOTID,MBSupplierID=@MBSupplierID,SLMID=@SLMID,ADRID=@ADRID,MBSupplierSiteID=@MBSupplierSiteID,MBShippingMethodID=@MBShippingMethodID,PAYID=@PAYID,NOTES=@NOTES,WSERID=@WSERID,WSERNUMBER=@WSERNUMBER,WARID=@WARID,WARID2=@WARID2,IsEpikairopoiimeno=0," +
                                                        "TOTALVALUE=@TOTALVALUE,SystemNotes='EDITED',BODATE=@BODATE,BOEXECDATE=@BOEXECDATE, BOSHIPDATE=@BOSHIPDATE,"+
                                                        "STRING0=@STRING0,STRING1=@STRING1,STRING2=@STRING2,STRING3=@STRING3,STRING4=@STRING4,STRING5=@STRING5,STRING6=@STRING6,NUMBER0=@NUMBER0,NUMBER1=@NUMBER1,NUMBER2=@NUMBER2,NUMBER3=@NUMBER3,NUMBER4=@NUMBER4,NUMBER5=@NUMBER5,NUMBER6=@NUMBER6,DATE0=@DATE0,DATE1=@DATE1,DATE2=@DATE2,BOOL0=@BOOL0,BOOL1=@BOOL1,BOOL2=@BOOL2,BOOL3=@BOOL3,BOOL4=@BOOL4,BOOL5=@BOOL5,BOID=@BOID,BOCODE=@BOCODE" +
                                                        " where ID=@ID";
                                                    cmd.Parameters.Add(new SqlParameter("@ID", _First.Rows[0]["ID"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@WDOTID", BO2WMS.Rows[0]["WDOTID"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@CUSID", string.IsNullOrWhiteSpace(i["CUSID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("CUS", i["CUSID"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@MBSupplierID", String.IsNullOrWhiteSpace(i["SupplierID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("mbsupplier", i["SupplierID"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@SLMID", string.IsNullOrWhiteSpace(i["slmid"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("slm", i["slmid"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@ADRID", string.IsNullOrWhiteSpace(i["ADRID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("adr", i["ADRID"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@MBSupplierSiteID", string.IsNullOrWhiteSpace(i["MBSupplierSiteID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("MBSupplierSite", i["MBSupplierSiteID"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@WARID", String.IsNullOrWhiteSpace(i["WARID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("WAR", i["WARID"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@WARID2", String.IsNullOrWhiteSpace(i["WARID2"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("WAR", i["WARID2"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@MBShippingMethodID", string.IsNullOrWhiteSpace(i["MBShippingMethodID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("MBShippingMethod", i["MBShippingMethodID"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@PAYID", String.IsNullOrWhiteSpace(i["PAYID"].ToString()) ? (object)DBNull.Value : CommonFunctions.getMOBID("PAY", i["PAYID"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@NOTES", String.IsNullOrWhiteSpace(i["NOTES"].ToString()) ? (object)DBNull.Value : i["NOTES"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@WSERID", BO2WMS.Rows[0]["WSERID"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@WSERNUMBER", nextid));
                                                    cmd.Parameters.Add(new SqlParameter("@BODATE", string.IsNullOrWhiteSpace(i["BODATE"].ToString()) ? (object)DBNull.Value : DateTime.Parse(i["BODATE"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOEXECDATE", String.IsNullOrWhiteSpace(i["BOEXECDATE"].ToString()) ? (object)DBNull.Value : DateTime.Parse(i["BOEXECDATE"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOSHIPDATE", String.IsNullOrWhiteSpace(i["BOSHIPDATE"].ToString()) ? (object)DBNull.Value : DateTime.Parse(i["BOSHIPDATE"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@TOTALVALUE", String.IsNullOrWhiteSpace(i["TOTALVALUE"].ToString()) ? (object)DBNull.Value : decimal.Parse(i["TOTALVALUE"].ToString())));

                                                    cmd.Parameters.Add(new SqlParameter("@STRING0", string.IsNullOrWhiteSpace(i["String0"].ToString()) ? (object)DBNull.Value : i["String0"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING1", string.IsNullOrWhiteSpace(i["String1"].ToString()) ? (object)DBNull.Value : i["String1"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING2", string.IsNullOrWhiteSpace(i["String2"].ToString()) ? (object)DBNull.Value : i["String2"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING3", string.IsNullOrWhiteSpace(i["String3"].ToString()) ? (object)DBNull.Value : i["String3"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING4", string.IsNullOrWhiteSpace(i["String4"].ToString()) ? (object)DBNull.Value : i["String4"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING5", string.IsNullOrWhiteSpace(i["String5"].ToString()) ? (object)DBNull.Value : i["String5"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING6", string.IsNullOrWhiteSpace(i["String6"].ToString()) ? (object)DBNull.Value : i["String6"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER0", string.IsNullOrWhiteSpace(i["Number0"].ToString()) ? (object)DBNull.Value : decimal.Parse(i["Number0"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER1", string.IsNullOrWhiteSpace(i["Number1"].ToString()) ? (object)DBNull.Value : decimal.Parse(i["Number1"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER2", string.IsNullOrWhiteSpace(i["Number2"].ToString()) ? (object)DBNull.Value : decimal.Parse(i["Number2"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER3", string.IsNullOrWhiteSpace(i["Number3"].ToString()) ? (object)DBNull.Value : decimal.Parse(i["Number3"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER4", string.IsNullOrWhiteSpace(i["Number4"].ToString()) ? (object)DBNull.Value : decimal.Parse(i["Number4"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER5", string.IsNullOrWhiteSpace(i["Number5"].ToString()) ? (object)DBNull.Value : decimal.Parse(i["Number5"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER6", string.IsNullOrWhiteSpace(i["Number6"].ToString()) ? (object)DBNull.Value : decimal.Parse(i["Number6"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@DATE0", string.IsNullOrWhiteSpace(i["Date0"].ToString()) ? (object)DBNull.Value : DateTime.Parse(i["Date0"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@DATE1", string.IsNullOrWhiteSpace(i["Date1"].ToString()) ? (object)DBNull.Value : DateTime.Parse(i["Date1"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@DATE2", string.IsNullOrWhiteSpace(i["Date2"].ToString()) ? (object)DBNull.Value : DateTime.Parse(i["Date2"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL0", string.IsNullOrWhiteSpace(i["bool0"].ToString()) ? (object)DBNull.Value : bool.Parse(i["bool0"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL1", string.IsNullOrWhiteSpace(i["bool1"].ToString()) ? (object)DBNull.Value : bool.Parse(i["bool1"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL2", string.IsNullOrWhiteSpace(i["bool2"].ToString()) ? (object)DBNull.Value : bool.Parse(i["bool2"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL3", string.IsNullOrWhiteSpace(i["Bool3"].ToString()) ? (object)DBNull.Value : bool.Parse(i["Bool3"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL4", string.IsNullOrWhiteSpace(i["Bool4"].ToString()) ? (object)DBNull.Value : bool.Parse(i["Bool4"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL5", string.IsNullOrWhiteSpace(i["Bool5"].ToString()) ? (object)DBNull.Value : bool.Parse(i["Bool5"].ToString())));
                                                    // BOCODE and BOID are written back from the first
                                                    // WDOC itself. The document keeps the identity that
                                                    // FIRST_BOID matched, while its other header fields
                                                    // change.
                                                    cmd.Parameters.Add(new SqlParameter("@BOCODE", _First.Rows[0]["BOCODE"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@BOID", _First.Rows[0]["BOID"].ToString()));
                                                    con.Open();
                                                    cmd.ExecuteNonQuery();
                                                    con.Close();
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // No active flow exists for this series and type. The
                                            // zw_tempdoc2 row for this BOID gets sent=0 and the
                                            // problem is logged; the zw_tempdoc row is not touched
                                            // here.
                                            using (SqlConnection con = new Connections.Connection().BackOfficeConnection())
                                            {
                                                using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                                {
                                                    cmd.CommandText = "UPDATE zw_tempdoc2 set sent=0 where boid=@boid";
                                                    cmd.Parameters.Add(new SqlParameter("@boid", i["BOID"].ToString()));
                                                    con.Open();
                                                    cmd.ExecuteNonQuery();
                                                    con.Close();
                                                }
                                            }
                                            SetError.NewError("SyncBO2WMSExtra", "WDOCID:" + i["BOID"].ToString() + ":Δεν έχει δηλωθεί ροή για αυτόν τον τύπο παραστατικού με αυτή την σειρά!", "Δεν έχει δηλωθεί ροή για αυτόν τον τύπο παραστατικού με αυτή την σειρά!");
                                        }
                                    }
                                    else
                                    {
                                        // A WDOC already carries this BOID. The zw_tempdoc2 row
                                        // for it is deleted, and the zw_tempdoc row is not touched
                                        // here.
                                        using (SqlConnection con = new Connections.Connection().BackOfficeConnection())
                                        {
                                            using (SqlCommand cmd = new SqlCommand() { Connection = con })
                                            {
                                                cmd.CommandText = "delete from zw_tempdoc2 where boid=@boid";
                                                cmd.Parameters.Add(new SqlParameter("@boid", i["BOID"].ToString()));
                                                con.Open();
                                                cmd.ExecuteNonQuery();
                                                con.Close();
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Logs the full exception text with the BOID and also writes
                                    // the message and stack trace to the console. The foreach then
                                    // continues with the next row.
                                    SetError.NewError("SyncBO2WMSExtra", "WDOCID:" + i["BOID"].ToString() + ":" + ex, ex.Message);
                                    Console.WriteLine(ex.Message);
                                    Console.WriteLine(ex.StackTrace);
                                }
                            }
                            // The flag is cleared only after every row has been tried. This is
                            // what lets the next call start a new pass.
                            isBO2WMSExtraBusy = false;
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e);
                            SetError.NewError("SyncBO2WMSExtra", e, e.Message);
                            // Covers failures outside the per-row try, such as reading zw_tempdoc,
                            // so a failed pass does not leave the busy flag set.
                            isBO2WMSExtraBusy = false;
                        }
                        return;
                    });
                }
            }
            catch (Exception e)
            {
                // Catches failures around the await itself. It logs them and clears isBO2WMSBusy.
                Console.WriteLine(e);
                SetError.NewError("SyncBO2WMSExtra", e, e.Message);
                isBO2WMSBusy = false;
            }
        }
    }
}
