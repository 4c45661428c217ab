/*
 * Sends queued mobile documents of type 2 into the Galaxy back office and then writes the results
 * back to both databases. Each queued header and its lines are read from the mobile database. A
 * header with no BOID is built into an item entry dataset, filled with defaults and posted through
 * a lormetroClient. A header that already has a BOID reuses its stored IDs. After a clean post,
 * the back-office trade code is copied to the mobile DOC, documents linked through String0 or
 * String2 are updated in both databases for picking and inner-transfer types, the DOC is marked
 * sent, and a print may be requested. The static isItemInvoiceBusy flag is shared between calls so
 * that only one run of this loop is active at a time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using System.Dynamic;
using DalreTix.Sand.RemoteExt;
using static TalriRel.Program;
using TalriRel.Connections;
using HtmlAgilityPack;
using QuariVik;
using System.Collections.Concurrent;
using System.Web.Security;
using System.Net.Mail;

namespace TalriRel.Functions
{  
    internal partial class GalaxySynchronisation
    {                        
        /// <summary>
        /// Συγχρονισμός των πωλήσεων
        /// </summary>        
        public static async void SyncItemInvoice()
        {            
            // This outer handler covers what happens around the await rather than inside the
            // background work. It logs as SyncItemInvoice4 and clears the busy flag, so a failure
            // here does not leave later calls locked out.
            try
            {
                // When a run is already in progress, the call returns at once and does nothing.
                // The request is not queued, so documents that arrive meanwhile are picked up by
                // the next call made after the flag clears.
                if (!isItemInvoiceBusy)
                {
                    // The flag is set before the work is handed to the thread pool. A call that
                    // arrives while the background loop is still running therefore sees the flag
                    // and returns.
                    isItemInvoiceBusy = true;
                    // The loop runs on a thread-pool thread. Because the method is async void, the
                    // caller regains control at this await and cannot wait for completion or see
                    // an exception. The busy flag is the only outside sign that a run is still
                    // going on.
                    await Task.Run(() =>
                    {
                        // This handler catches anything thrown outside the per-document handler,
                        // such as a failure while reading the queue. It logs the error as
                        // SyncItemInvoice3, and any documents not yet reached are skipped in this
                        // run. Because the exception is caught here, the awaited task still
                        // completes normally.
                        try
                        {
                            // The Galaxy setting is read and its value is thrown away. The only
                            // effect is that its getter runs before any database work. If the
                            // getter throws, the run ends in the SyncItemInvoice3 handler and no
                            // document is touched.
                            _ = global::TalriRel.Settings.ReadXml.Galaxy;
                            // dt holds every queued header for this run. It is filled once, so
                            // documents queued after this point wait for a later call.
                            DataTable dt = new DataTable();
                            using (SqlConnection conn = new Connection().MobileConnection())
                            {

                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = conn;
                                    // All columns are loaded and read later by name, including ID,
                                    // BOID, DotBOID, DOTID, String0, String1, String2, bool0,
                                    // ISPRINT, NOTES and SlmName. A column missing from the result
                                    // throws when it is first read, inside that document's
                                    // handler.
                                    cmd.CommandText = "Select * from SYSTEM_DOC_TO_SEND where type=2";
                                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                                    {
                                        // SqlDataAdapter.Fill opens a closed connection and closes
                                        // it again afterwards, so no explicit Open is needed.
                                        // Several UPDATE statements below also rely on this,
                                        // running through Fill instead of ExecuteNonQuery.
                                        adapter.Fill(dt);
                                    }                                 
                                }                              
                            }

                            // Each header is handled inside its own try. When one document fails,
                            // it is logged with its DOCID and the loop goes on to the next header.
                            foreach (DataRow r in dt.Rows)
                            {
                                try
                                {
                                    // dtlines holds this header's lines only, because the query
                                    // filters by DOCID. The DOCID equality checks inside the later
                                    // loops therefore match every row the query returns.
                                    DataTable dtlines = new DataTable();
                                    using (SqlConnection conn = new Connection().MobileConnection())
                                    {
                                        using (SqlCommand cmd = new SqlCommand())
                                        {
                                            cmd.Connection = conn;
                                            cmd.CommandText = "select * from SYSTEM_DOD_TO_SEND where DOCID=@DOCID";
                                            cmd.Parameters.Add(new SqlParameter("@DOCID", r["ID"]));
                                            using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                                            {
                                                adapter.Fill(dtlines);
                                            }
                                        }                                    
                                    }
                                    // A new client is created for each document from the cookie of
                                    // a freshly opened channel. It is disposed only after posting,
                                    // the write-backs and the optional print, so every remote call
                                    // for one document goes through the same client.
                                    using (lormetroClient lormetro = lormetroClient.GetInstance(lormetroClient.GetCookie(new Connection().InitSLChannel())))
                                    {
                                        // Check runs on the new client before any remote master
                                        // lookup, default fill, post or print uses it.
                                        lormetro.Check();
                                        string itemEntryBOID;
                                        string tradeEntryBOID;
                                        string fl_Error;
                                        // The two IDs are generated before anything is posted.
                                        // They tie the header, the trade entry, the lines and the
                                        // lot rows together inside the posted dataset. When the
                                        // document already has a BOID, both are replaced by the
                                        // stored values further down.
                                        itemEntryBOID = Guid.NewGuid().ToString();
                                        tradeEntryBOID = Guid.NewGuid().ToString();
                                        // An empty fl_Error means success. On the existing-BOID
                                        // path nothing assigns it again, so that path always goes
                                        // on to the success branch.
                                        fl_Error = string.Empty;

                                        //Check if record is new else is it update
                                        if (string.IsNullOrWhiteSpace(r["BOID"].ToString()))
                                        {
                                            // These three datasets hold, in turn, the new item
                                            // entry being built, the item master for the current
                                            // line, and the item entry type master selected by the
                                            // header's DotBOID.
                                            DataSet myItemEntryMasterDataSet;
                                            DataSet dsItem;
                                            DataSet dsItemEntryType;
                                            Console.WriteLine("DotBOID:" + r["DotBOID"].ToString().ToUpper());
                                            //************************* create the masterdata row of the ItemEntry table.***************************************** 
                                            dsItemEntryType = lormetro.DbGetMasterByID("Galaxy.ITEMENTRYTYPE", r["DotBOID"].ToString().ToUpper());
                                            // The table names and the table count of the item
                                            // entry type dataset are only printed to the console.
                                            // They have no effect on the data that is posted.
                                            foreach (DataTable v in dsItemEntryType.Tables)
                                            {
                                                Console.WriteLine(v.TableName);
                                            }
                                            Console.WriteLine("ItemEntryTables= " + dsItemEntryType.Tables.Count.ToString());
                                            // DbNewMaster returns the dataset that is filled in
                                            // below. Tables[0] receives the item entry header. The
                                            // trade entry, line and lot tables are then reached by
                                            // name within the same dataset.
                                            myItemEntryMasterDataSet = lormetro.DbNewMaster("Galaxy.ItemEntry");
                                            DataRow myItemEntryMasterDataRow = myItemEntryMasterDataSet.Tables[0].NewRow();
                                            myItemEntryMasterDataRow["gxID"] = itemEntryBOID;
                                            myItemEntryMasterDataRow["gxTentID"] = tradeEntryBOID;
                                            // The item entry type ID comes from the first row of
                                            // gxItemEntryType. If that table is empty, this line
                                            // throws. The document is then logged by the
                                            // per-document handler, and nothing is posted, because
                                            // posting happens only after all rows are built.
                                            myItemEntryMasterDataRow["gxItetID"] = dsItemEntryType.Tables["gxItemEntryType"].Rows[0]["gxID"].ToString().ToLower();
                                            // The same rule applies to each of the four branch and
                                            // warehouse pairs. A blank or whitespace value becomes
                                            // DBNull, and any other value is lowercased. IDs
                                            // placed in the remote dataset are lowercased here,
                                            // while IDs passed to direct SQL further down are
                                            // uppercased.
                                            myItemEntryMasterDataRow["GXCMPSID1"] = !string.IsNullOrWhiteSpace(r["BraBOID"].ToString()) ? r["BraBOID"].ToString().ToLower() : System.DBNull.Value as object;
                                            myItemEntryMasterDataRow["GXWRHSID1"] = !string.IsNullOrWhiteSpace(r["WarBOID"].ToString()) ? r["WarBOID"].ToString().ToLower() : System.DBNull.Value as object;
                                            myItemEntryMasterDataRow["GXCMPSID2"] = !string.IsNullOrWhiteSpace(r["BraBOID2"].ToString()) ? r["BraBOID2"].ToString().ToLower() : System.DBNull.Value as object;
                                            myItemEntryMasterDataRow["GXWRHSID2"] = !string.IsNullOrWhiteSpace(r["WarBOID2"].ToString()) ? r["WarBOID2"].ToString().ToLower() : System.DBNull.Value as object;
                                            if (!string.IsNullOrEmpty(r["TransportPurposeBOID"].ToString())) myItemEntryMasterDataRow["gxTrpuID"] = r["TransportPurposeBOID"].ToString().ToLower();
                                            // The header row must be added before the variable is
                                            // reused. The next statement points the same variable
                                            // at a new trade entry row.
                                            myItemEntryMasterDataSet.Tables[0].Rows.Add(myItemEntryMasterDataRow);
                                            //************************* create the masterdata row of the TradeEntry table.***************************************** 
                                            myItemEntryMasterDataRow = myItemEntryMasterDataSet.Tables["gxTradeEntry"].NewRow();
                                            // The trade entry's gxID equals the gxTentID written
                                            // on the header, which is what joins the two rows in
                                            // the posted dataset.
                                            myItemEntryMasterDataRow["gxID"] = tradeEntryBOID.ToLower();
                                            myItemEntryMasterDataRow["gxComments"] = string.IsNullOrEmpty(r["NOTES"].ToString()) ? System.DBNull.Value : r["NOTES"];
                                            myItemEntryMasterDataRow["gxTradeDate"] = r["CDATE"];
                                            myItemEntryMasterDataRow["gxStringField3"] = r["DESCRIPTION"];
                                            myItemEntryMasterDataRow["gxStringField4"] = r["SlmName"];
                                            myItemEntryMasterDataRow["gxStringField5"] = r["COUNTNUM"];
                                            // The mobile ID is stored as text so the posted entry
                                            // can be traced back. For example, ID 1532 becomes
                                            // "DOCID: 1532".
                                            myItemEntryMasterDataRow["gxStringField7"] = "DOCID: "+r["ID"].ToString();
                                            myItemEntryMasterDataRow["GXFLOATFIELD1"] = string.IsNullOrWhiteSpace(r["NUMBER1"].ToString()) ? System.DBNull.Value : r["NUMBER1"];
                                            // After this Add, the series ID is assigned through
                                            // the same variable. It still reaches the table,
                                            // because the variable refers to the very DataRow that
                                            // was just added.
                                            myItemEntryMasterDataSet.Tables["gxTradeEntry"].Rows.Add(myItemEntryMasterDataRow);
                                            //---------------Create Series-------------
                                            if (!string.IsNullOrEmpty(r["SERBOID"].ToString())) myItemEntryMasterDataRow["GXDNUMID"] = r["SERBOID"].ToString().ToLower();
                                            //------------------------------------
                                            int i = 0;
                                            // i counts only the matched lines, which gives 1-based
                                            // line numbers in the order the rows were returned.
                                            foreach (DataRow dr in dtlines.Rows)
                                            {
                                                if (dr["DOCID"].Equals(r["ID"]))
                                                {
                                                    i++;
                                                    DataTable dt2 = new DataTable();
                                                    // The line's BOID, uppercased, is looked up as a
                                                    // GXITEMCOMPANYPROP gxid to find the GXITEMID of the
                                                    // item master to load.
                                                    using (SqlConnection conn = new Connection().BackOfficeConnection())
                                                    {
                                                        using (SqlCommand cmd = new SqlCommand())
                                                        {
                                                            cmd.Connection = conn;
                                                            cmd.CommandText = "select GXITEMID from GXITEMCOMPANYPROP where gxid=@gxid;";
                                                            cmd.Parameters.Add(new SqlParameter("@gxid", dr["BOID"].ToString().ToUpper()));
                                                            using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                                                            {
                                                                adapter.Fill(dt2);
                                                            }
                                                        }                                                
                                                    }
                                                    // If the lookup found no row, Rows[0] throws and the
                                                    // whole document is abandoned before it is posted.
                                                    // Otherwise the item master is loaded by the
                                                    // uppercased GXITEMID.
                                                    dsItem = lormetro.DbGetMasterByID("Galaxy.Item", dt2.Rows[0][0].ToString().ToUpper());                                                    
                                                    // lineBOID is kept in a variable because the lot row
                                                    // built below refers to this line through gxIenlID.
                                                    string lineBOID = Guid.NewGuid().ToString();
                                                    myItemEntryMasterDataRow = myItemEntryMasterDataSet.Tables["gxItemEntryLines"].NewRow();
                                                    myItemEntryMasterDataRow["gxID"] = lineBOID;
                                                    myItemEntryMasterDataRow["gxTentID"] = tradeEntryBOID;
                                                    myItemEntryMasterDataRow["gxIentID"] = itemEntryBOID;
                                                    // Both item references, as well as the code and the
                                                    // description, are copied from the first row of the
                                                    // loaded item master tables.
                                                    myItemEntryMasterDataRow["gxItcpID"] = dsItem.Tables["gxItemCompanyProp"].Rows[0]["gxid"].ToString().ToLower();
                                                    myItemEntryMasterDataRow["gxItemID"] = dsItem.Tables["gxItem"].Rows[0]["gxid"].ToString().ToLower();
                                                    // Both quantity and price go through double.Parse
                                                    // with the current culture. A blank or non-numeric
                                                    // value throws and abandons the document. ITEMSB is
                                                    // copied as stored, DBNull included.
                                                    myItemEntryMasterDataRow["gxAQty"] = double.Parse(dr["ITEMS"].ToString());
                                                    myItemEntryMasterDataRow["gxBQty"] = dr["ITEMSB"];
                                                    myItemEntryMasterDataRow["gxPrice"] = double.Parse(dr["Price"].ToString());                                                    
                                                    myItemEntryMasterDataRow["gxItemCode"] = dsItem.Tables["gxItemCompanyProp"].Rows[0]["gxcode"].ToString();
                                                    myItemEntryMasterDataRow["gxItemDescr"] = dsItem.Tables["gxItemCompanyProp"].Rows[0]["gxDescription"].ToString();
                                                    myItemEntryMasterDataRow["gxLineType"] = 1;
                                                    // With three matching lines, the lines are numbered
                                                    // 1, 2 and 3.
                                                    myItemEntryMasterDataRow["gxLineNum"] = i;
                                                    myItemEntryMasterDataRow["gxComments"] = string.IsNullOrEmpty(dr["NOTES"].ToString()) ? System.DBNull.Value : dr["NOTES"];
                                                    myItemEntryMasterDataSet.Tables["gxItemEntryLines"].Rows.Add(myItemEntryMasterDataRow);
                                                    //----------------Create DataRow Lot-------------------------------
                                                    if (int.Parse(dsItem.Tables["gxItemCompanyProp"].Rows[0]["GXLOTMANAGE"].ToString()) == 2 || int.Parse(dsItem.Tables["gxItemCompanyProp"].Rows[0]["GXLOTMANAGE"].ToString()) == 3)
                                                    {
                                                        // A lot row is added only when the enclosing check
                                                        // finds the item's GXLOTMANAGE to be 2 or 3, and
                                                        // this check then finds a non-empty LotID and a
                                                        // non-empty gxLotTracking other than 1 on the item
                                                        // entry type.
                                                        if (!string.IsNullOrEmpty(dr["LotID"].ToString()) && !string.IsNullOrEmpty(dsItemEntryType.Tables["GXITETCOMPPROPERTIES"].Rows[0]["gxLotTracking"].ToString()) && int.Parse(dsItemEntryType.Tables["GXITETCOMPPROPERTIES"].Rows[0]["gxLotTracking"].ToString()) != 1)
                                                        {
                                                            // The lot row carries the trade entry, item entry
                                                            // and line IDs, so the post can attach it to the
                                                            // line just added.
                                                            myItemEntryMasterDataRow = myItemEntryMasterDataSet.Tables["GXLOTSATTRTRADELINES"].NewRow();
                                                            myItemEntryMasterDataRow["gxID"] = Guid.NewGuid().ToString();
                                                            myItemEntryMasterDataRow["gxTentID"] = tradeEntryBOID;
                                                            myItemEntryMasterDataRow["gxIentID"] = itemEntryBOID;
                                                            myItemEntryMasterDataRow["gxIenlID"] = lineBOID;
                                                            myItemEntryMasterDataRow["gxItemID"] = dsItem.Tables["gxItem"].Rows[0]["gxid"].ToString().ToLower();
                                                            // The lot reference is the result of getBOID for the
                                                            // line's LotID, lowercased in the same way as the
                                                            // other IDs in the dataset.
                                                            myItemEntryMasterDataRow["gxLotnID"] = getBOID("Lot", dr["LotID"]).ToString().ToLower();
                                                            // The lot quantity is parsed from ITEMS just like
                                                            // the line's gxAQty, so the two always agree.
                                                            myItemEntryMasterDataRow["GXAQTY"] = double.Parse(dr["ITEMS"].ToString());
                                                            // A stored gxLotTracking of 4 is written as 3, and
                                                            // every other value passes through unchanged. So 2
                                                            // stays 2 and 3 stays 3, and 1 never gets this far
                                                            // because of the check above.
                                                            myItemEntryMasterDataRow["GXLOTTRACKING"] = int.Parse(dsItemEntryType.Tables["GXITETCOMPPROPERTIES"].Rows[0]["gxLotTracking"].ToString()) == 4 ? 3 : int.Parse(dsItemEntryType.Tables["GXITETCOMPPROPERTIES"].Rows[0]["gxLotTracking"].ToString());
                                                            myItemEntryMasterDataSet.Tables["GXLOTSATTRTRADELINES"].Rows.Add(myItemEntryMasterDataRow);
                                                        }
                                                    }
                                                    //------------------------------------------------------------------------------------
                                                }
                                            }
                                            // The dataset returned by FixDefaultValues replaces
                                            // the locally built one. The post below and everything
                                            // after it use the returned dataset, not the original.
                                            myItemEntryMasterDataSet = (DataSet)lormetro.ExecuteOperation("Galaxy:RemoteExtConnectivity", "FixDefaultValues", new object[] { myItemEntryMasterDataSet });
                                            // The list holds 0 and 5 and is passed to
                                            // PostItemEntry as its second argument without any
                                            // further use in this method.
                                            List<int> newcodenums = new List<int>();
                                            newcodenums.Add(0);
                                            newcodenums.Add(5);
                                            // PostItemEntry returns an object array. Element 0 is
                                            // read as error text, where an empty string means
                                            // success, and element 1 is cast to a DataSet.
                                            object[] obj = (object[])lormetro.ExecuteOperation("Galaxy:RemoteExtConnectivity", "PostItemEntry", new object[] {myItemEntryMasterDataSet,newcodenums, true});
                                            fl_Error = obj[0].ToString();
                                            dsItem = (DataSet)obj[1];
                                        }
                                        else
                                        {
                                            // For a document that has already been posted, the
                                            // stored BOID is the item entry ID and String1 is the
                                            // trade entry ID. Nothing is sent to the remote
                                            // service, and these IDs feed the DOC update and the
                                            // print below.
                                            itemEntryBOID = r["BOID"].ToString();
                                            tradeEntryBOID = r["String1"].ToString();

                                        }
                                        // This and the next line only write to the console. The
                                        // second one prints the length of the error text, which is
                                        // 0 when the post succeeded.
                                        Console.WriteLine("Τέλος");
                                        Console.WriteLine(fl_Error.Length);
                                        //Found Error
                                        if (fl_Error.Length > 0)
                                        {
                                            // On an error, the DOCID is appended to both texts
                                            // passed to SetError. The DOC row is not updated, so
                                            // BOID and SENT stay as they were before the post.
                                            Console.WriteLine(fl_Error);
                                            SetError.NewError("SyncItemInvoice1", fl_Error +"\nDOCID: "+r["ID"].ToString(), fl_Error + "\nDOCID: " + r["ID"].ToString());
                                        }
                                        else
                                        {
                                            // othertradecode is the new entry's trade code.
                                            // othertradeentryboid is the BOID of a linked mobile
                                            // document, and othertradeentryboid2 is that
                                            // document's customer name.
                                            string othertradecode = "";
                                            string othertradeentryboid ="";
                                            string othertradeentryboid2 = "";
                                            string PickingDot = "";
                                            string ReceiveInnerTransferDot = "";
                                            string SendInnerTransferFromPickingDot = "";
                                            // The trade code of the posted trade entry is read by
                                            // its ID. If no row matches, ExecuteScalar returns
                                            // null and ToString throws. The per-document handler
                                            // then logs this, even though the post itself has
                                            // already succeeded.
                                            using (SqlConnection conn = new Connection().BackOfficeConnection())
                                            {
                                                using (SqlCommand cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = conn;
                                                    cmd.CommandText = "SELECT GXTRADECODE FROM GXTRADEENTRY WHERE gxid=@gxid";
                                                    cmd.Parameters.Add(new SqlParameter("@gxid", tradeEntryBOID));
                                                    conn.Open();
                                                    othertradecode = cmd.ExecuteScalar().ToString();
                                                    conn.Close();
                                                }                                                
                                            }
                                            // This single mobile connection is shared by every
                                            // command up to the SENT update. Each command opens
                                            // and closes it around its own call. That keeps it
                                            // closed between commands, which is what lets the
                                            // Fill-based updates open it themselves.
                                            using (SqlConnection conn = new Connection().MobileConnection())
                                            {
                                                using (SqlCommand cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = conn;
                                                    // The posted IDs and the trade code are written back
                                                    // to DOC. On the existing-BOID path, this stores the
                                                    // same IDs that were read from the header.
                                                    cmd.CommandText = "Update DOC set String1=@String1,BOID=@BOID,BOCODE=@BOCODE where ID=@ItemInvoiceID;";
                                                    cmd.Parameters.Add(new SqlParameter("@ItemInvoiceID", r["ID"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOID", itemEntryBOID));
                                                    cmd.Parameters.Add(new SqlParameter("@String1", tradeEntryBOID));
                                                    cmd.Parameters.Add(new SqlParameter("@BOCODE", othertradecode));
                                                    // Fill is used only to run the UPDATE. dt3 ends up
                                                    // with no rows and is not read.
                                                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                                                    {
                                                        DataTable dt3 = new DataTable();
                                                        adapter.Fill(dt3);
                                                    }                                                   
                                                }
                                                using (SqlCommand cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = conn;
                                                    // The three settings identify document types by
                                                    // their Value1, which is compared as text with DOTID
                                                    // below. If a setting row is missing, ExecuteScalar
                                                    // returns null and ToString throws.
                                                    cmd.CommandText = "select Value1 from MBDevGenSettings where name='PickingDot'";
                                                    conn.Open();
                                                    PickingDot = cmd.ExecuteScalar().ToString();
                                                    conn.Close();
                                                }
                                                using (SqlCommand cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = conn;
                                                    cmd.CommandText = "select Value1 from MBDevGenSettings where name='SendInnerTransferFromPickingDot'";
                                                    conn.Open();
                                                    SendInnerTransferFromPickingDot = cmd.ExecuteScalar().ToString();
                                                    conn.Close();
                                                }
                                                using (SqlCommand cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = conn;
                                                    cmd.CommandText = "select Value1 from MBDevGenSettings where name='ReceiveInnerTransferDot'";
                                                    conn.Open();
                                                    ReceiveInnerTransferDot = cmd.ExecuteScalar().ToString();
                                                    conn.Close();
                                                }
                                                // Only documents posted in this run take this
                                                // branch, because r still holds the blank BOID read
                                                // at the start and is not refreshed by the DOC
                                                // update above. The DOTID must equal either the
                                                // picking type or the send-from-picking type.
                                                if (string.IsNullOrWhiteSpace(r["BOID"].ToString()) && (r["DOTID"].ToString() == PickingDot || r["DOTID"].ToString() == SendInnerTransferFromPickingDot))
                                                {
                                                    // String2 holds the ID of a linked mobile DOC. When
                                                    // it is blank, none of the linked updates run and
                                                    // the document goes straight on to being marked
                                                    // sent.
                                                    if (!string.IsNullOrWhiteSpace(r["String2"].ToString()))
                                                    {
                                                        using (SqlCommand cmd = new SqlCommand())
                                                        {
                                                            cmd.Connection = conn;
                                                            // The linked DOC's BOID is used in the queries below
                                                            // as the gxid of a GXCOMMERCIALENTRY, which leads to
                                                            // its trade entry and its lines.
                                                            cmd.CommandText = "select BOID from DOC where ID=@DOCID";
                                                            cmd.Parameters.Add(new SqlParameter("@DOCID", r["String2"]));
                                                            conn.Open();
                                                            othertradeentryboid = cmd.ExecuteScalar().ToString();
                                                            conn.Close();
                                                        }
                                                        using (SqlCommand cmd = new SqlCommand())
                                                        {
                                                            cmd.Connection = conn;
                                                            // The customer name comes from joining the linked
                                                            // DOC to cus. If the DOC has no matching customer,
                                                            // ExecuteScalar returns null and ToString throws.
                                                            cmd.CommandText = @"select cus.name from doc inner join cus on cus.id = doc.cusid where doc.id =@doc";
                                                            cmd.Parameters.Add(new SqlParameter("@doc", r["String2"]));
                                                            conn.Open();
                                                            othertradeentryboid2 = cmd.ExecuteScalar().ToString();
                                                            conn.Close();
                                                        }
                                                        using (SqlCommand cmd = new SqlCommand())
                                                        {
                                                            cmd.Connection = conn;
                                                            // The linked DOC's BDATE is set to the current local
                                                            // time, sent as text in the pattern yyyy-MM-dd
                                                            // HH:mm:ss. Its Notes are replaced by this
                                                            // document's NOTES.
                                                            cmd.CommandText = "update Doc set BDATE=@BDate,Notes=@Notes where id=@DOCID2;";
                                                            cmd.Parameters.Add(new SqlParameter("@BDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                                                            cmd.Parameters.Add(new SqlParameter("@Notes", r["NOTES"]));                                                            
                                                            cmd.Parameters.Add(new SqlParameter("@DOCID2", r["String2"]));
                                                            conn.Open();
                                                            cmd.ExecuteNonQuery();
                                                            conn.Close();
                                                        }
                                                        // Each line of this document updates the matching
                                                        // item line of the linked order, once in the back
                                                        // office and once in the mobile dod table.
                                                        foreach (DataRow dr in dtlines.Rows)
                                                        {
                                                            if (dr["DOCID"].Equals(r["ID"]))
                                                            {
                                                                string invoiceHistory = "";
                                                                string pickedTotal;
                                                                object gxitem;
                                                                using (SqlConnection konn = new Connection().BackOfficeConnection())
                                                                {
                                                                    using (SqlCommand cmd = new SqlCommand())
                                                                    {
                                                                        cmd.Connection = konn;
                                                                        // The trade code is read again for every line.
                                                                        // tradeEntryBOID does not change inside the loop, so
                                                                        // each read returns the same value as the first one.
                                                                        cmd.CommandText = "SELECT GXTRADECODE FROM GXTRADEENTRY WHERE gxid=@gxid";
                                                                        cmd.Parameters.Add(new SqlParameter("@gxid", tradeEntryBOID));
                                                                        konn.Open();
                                                                        othertradecode = cmd.ExecuteScalar().ToString();
                                                                        konn.Close();
                                                                    }
                                                                    // The result of getBOID for the line's STOID is
                                                                    // compared, uppercased, with GXITCPID to find the
                                                                    // order line for the same item.
                                                                    gxitem = getBOID("STO", dr["STOID"]);
                                                                    using (SqlCommand cmd = new SqlCommand())
                                                                    {
                                                                        cmd.Connection = konn;
                                                                        cmd.CommandText = "SELECT GXSTRINGFIELD2 FROM GXCOMMERCENTRYLINES where GXTENTID=(select gxtentid from GXCOMMERCIALENTRY where gxid=@GXTENTID) and GXITCPID=@GXITEMID;";
                                                                        cmd.Parameters.Add(new SqlParameter("@GXTENTID", othertradeentryboid.ToUpper()));
                                                                        cmd.Parameters.Add(new SqlParameter("@GXITEMID", gxitem.ToString().ToUpper()));                                                                        
                                                                        // Convert.ToString turns both null and DBNull into
                                                                        // an empty string, so a missing line or a missing
                                                                        // value starts the history from empty.
                                                                        konn.Open();
                                                                        // When the order has no line for the item, the
                                                                        // history is taken as empty.
                                                                        invoiceHistory = Convert.ToString(cmd.ExecuteScalar());
                                                                        konn.Close();
                                                                    }
                                                                    // The new trade code is appended after a slash, and
                                                                    // only the last 100 characters are kept. For
                                                                    // example, an empty history plus code A0001 gives
                                                                    // "/A0001". A 97-character history plus "/" and a
                                                                    // 6-character code makes 104 characters, and
                                                                    // Substring(4) keeps the last 100.
                                                                    invoiceHistory = invoiceHistory + "/" + othertradecode;
                                                                    invoiceHistory = invoiceHistory.Substring(Math.Max(0, invoiceHistory.Length - 100));

                                                                                                                                       
                                                                    
                                                                    using (SqlCommand cmd = new SqlCommand())
                                                                    {
                                                                        cmd.Connection = konn;
                                                                        // If there is no order line, ExecuteScalar returns
                                                                        // null and the total starts at "0". A line whose
                                                                        // GXFLOATFIELD3 is DBNull yields an empty string
                                                                        // instead.
                                                                        cmd.CommandText = "SELECT GXFLOATFIELD3 FROM GXCOMMERCENTRYLINES where GXTENTID=(select gxtentid from GXCOMMERCIALENTRY where gxid=@GXTENTID) and GXITCPID=@GXITEMID;";
                                                                        cmd.Parameters.Add(new SqlParameter("@GXTENTID", othertradeentryboid.ToUpper()));
                                                                        cmd.Parameters.Add(new SqlParameter("@GXITEMID", gxitem.ToString().ToUpper())); 
                                                                        konn.Open();
                                                                        var obj = cmd.ExecuteScalar();                                                                        
                                                                        pickedTotal = obj == null ? "0":obj.ToString();
                                                                        konn.Close();
                                                                    }
                                                                    // An empty total falls back to the ITEMS text.
                                                                    // Otherwise the stored total and ITEMS are added as
                                                                    // decimals with the current culture. For example,
                                                                    // 4.5 and 2 give "6.5", and a missing line gives 0
                                                                    // plus 2, which is "2".
                                                                    pickedTotal = string.IsNullOrEmpty(pickedTotal) ? dr["ITEMS"].ToString() : (decimal.Parse(pickedTotal) + decimal.Parse(dr["ITEMS"].ToString())).ToString();                                                                    

                                                                    // The command text depends on the document type,
                                                                    // while the parameters added below are the same for
                                                                    // both texts.
                                                                    SqlCommand cmd1 = new SqlCommand { Connection = konn };
                                                                    //******************************************
                                                                    if (r["DOTID"].ToString() == PickingDot)
                                                                    {
                                                                        cmd1.CommandText = "update GXCOMMERCENTRYLINES set GXFLOATFIELD2=GXFLOATFIELD2+@PickedQuantity,GXFLOATFIELD3=@GXFLOATFIELD3,GXCOMMENTS=@NOTES,GXSTRINGFIELD2=@InvoiceHistory where GXTENTID=(select gxtentid from GXCOMMERCIALENTRY where gxid=@GXTENTID) and GXITCPID=@GXITEMID;";
                                                                        cmd1.Parameters.Add(new SqlParameter("@GXFLOATFIELD3", decimal.Parse(pickedTotal)));
                                                                    }
                                                                    else
                                                                    {
                                                                        cmd1.CommandText = "update GXCOMMERCENTRYLINES set GXFLOATFIELD2=GXFLOATFIELD2+@PickedQuantity,GXCOMMENTS=@NOTES,GXSTRINGFIELD2=@InvoiceHistory where GXTENTID=(select gxtentid from GXCOMMERCIALENTRY where gxid=@GXTENTID) and GXITCPID=@GXITEMID;";
                                                                    }
                                                                    cmd1.Parameters.Add(new SqlParameter("@GXTENTID", othertradeentryboid.ToUpper()));
                                                                    cmd1.Parameters.Add(new SqlParameter("@GXITEMID", gxitem.ToString().ToUpper()));                                                                    
                                                                    cmd1.Parameters.Add(new SqlParameter("@NOTES", string.IsNullOrEmpty(dr["NOTES"].ToString()) ? System.DBNull.Value : dr["NOTES"]));
                                                                    // A blank ITEMS is sent as DBNull, and a blank NOTES
                                                                    // is treated the same way.
                                                                    cmd1.Parameters.Add(new SqlParameter("@PickedQuantity", string.IsNullOrEmpty(dr["ITEMS"].ToString()) ? System.DBNull.Value : dr["ITEMS"]));
                                                                    cmd1.Parameters.Add(new SqlParameter("@InvoiceHistory", invoiceHistory));
                                                                    konn.Open();
                                                                    cmd1.ExecuteNonQuery();
                                                                    konn.Close();
                                                                }
                                                                //******************************************
                                                                using (SqlCommand cmd = new SqlCommand())
                                                                {
                                                                    cmd.Connection = conn;
                                                                    // The linked mobile DOC's line for the same STOID
                                                                    // gets ITEMSB increased by ITEMS, and its notes and
                                                                    // history set to the values just written in the back
                                                                    // office.
                                                                    cmd.CommandText = "update dod set ITEMSB=ITEMSB+@ITEMSB,Notes=@NOTES,Notes2=@InvoiceHistory where docid=@ID and stoid=@STOID";
                                                                    cmd.Parameters.Add(new SqlParameter("@ID", r["string2"].ToString()));
                                                                    cmd.Parameters.Add(new SqlParameter("@ITEMSB", string.IsNullOrEmpty(dr["ITEMS"].ToString())? System.DBNull.Value : dr["ITEMS"]));
                                                                    cmd.Parameters.Add(new SqlParameter("@NOTES", string.IsNullOrEmpty(dr["NOTES"].ToString()) ? System.DBNull.Value : dr["NOTES"]));
                                                                    cmd.Parameters.Add(new SqlParameter("@InvoiceHistory", invoiceHistory));
                                                                    cmd.Parameters.Add(new SqlParameter("@STOID", dr["STOID"]));
                                                                    conn.Open();
                                                                    cmd.ExecuteNonQuery(); 
                                                                    conn.Close();
                                                                }
                                                            }                                                            
                                                        }
                                                        using (SqlConnection kon = new Connection().BackOfficeConnection())
                                                        {
                                                            using (SqlCommand cmd = new SqlCommand())
                                                            {
                                                                cmd.Connection = kon;
                                                                // The order's trade entry, found through its
                                                                // commercial entry, gets this header's notes as
                                                                // comments and has GXBOOLEANFIELD1 reset to 0 once
                                                                // all the lines are done.
                                                                cmd.CommandText = "update GXTRADEENTRY set GXCOMMENTS=@NOTES,GXBOOLEANFIELD1=0 where gxid=(select gxtentid from GXCOMMERCIALENTRY where gxid=@gxid);";
                                                                cmd.Parameters.Add(new SqlParameter("@gxid", othertradeentryboid));                                                                
                                                                cmd.Parameters.Add(new SqlParameter("@NOTES", r["Notes"] == null ? System.DBNull.Value : r["Notes"]));
                                                                kon.Open();
                                                                cmd.ExecuteNonQuery();
                                                                kon.Close();
                                                            }
                                                        }
                                                        using (SqlConnection kon = new Connection().BackOfficeConnection())
                                                        {
                                                            using (SqlCommand cmd = new SqlCommand())
                                                            {
                                                                cmd.Connection = kon;
                                                                // The new trade entry is tagged with the linked
                                                                // order's customer name after a fixed prefix. For
                                                                // example, a customer name X gives "Πελάτης X".
                                                                cmd.CommandText = "update GXTRADEENTRY set GXSTRINGFIELD6=@GXSTRINGFIELD6 where gxid=@GXTENDID;";
                                                                cmd.Parameters.Add(new SqlParameter("@GXTENDID", tradeEntryBOID));
                                                                cmd.Parameters.Add(new SqlParameter("@GXSTRINGFIELD6", "Πελάτης " + othertradeentryboid2));
                                                                kon.Open();
                                                                cmd.ExecuteNonQuery();
                                                                kon.Close();
                                                            }
                                                        }

                                                    }
                                                }
                                                else if (string.IsNullOrWhiteSpace(r["BOID"].ToString()) && r["DOTID"].ToString() == ReceiveInnerTransferDot)
                                                {
                                                    // A receive document can carry two independent
                                                    // links. String0 leads to a commercial entry, and
                                                    // String2 leads to an item entry, the inner
                                                    // transfer. Each link is handled when it is not
                                                    // blank, so either one, both or neither may run.
                                                    if (!string.IsNullOrWhiteSpace(r["String0"].ToString()))
                                                    {
                                                        using (SqlCommand cmd = new SqlCommand())
                                                        {
                                                            cmd.Connection = conn;
                                                            cmd.CommandText = "select BOID from DOC where ID=@DOCID";
                                                            cmd.Parameters.Add(new SqlParameter("@DOCID", r["String0"]));
                                                            conn.Open();
                                                            // The BOID read here plays the same part as in the
                                                            // picking branch: it is the GXCOMMERCIALENTRY gxid
                                                            // of the linked document.
                                                            othertradeentryboid = cmd.ExecuteScalar().ToString();
                                                            conn.Close();
                                                        }
                                                        using (SqlCommand cmd = new SqlCommand())
                                                        {
                                                            cmd.Connection = conn;
                                                            // The same stamping as in the picking branch is
                                                            // applied, this time to the DOC linked through
                                                            // String0.
                                                            cmd.CommandText = "update Doc set BDATE=@BDate,Notes=@Notes where id=@DOCID2;";
                                                            cmd.Parameters.Add(new SqlParameter("@BDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                                                            cmd.Parameters.Add(new SqlParameter("@Notes", r["NOTES"]));                                                            
                                                            cmd.Parameters.Add(new SqlParameter("@DOCID2", r["String0"]));
                                                            conn.Open();
                                                            cmd.ExecuteNonQuery();
                                                            conn.Close();
                                                        }
                                                        // Unlike the picking branch, this loop neither adds
                                                        // to GXFLOATFIELD2 in the back office nor adds to
                                                        // ITEMSB in the mobile lines. It updates only the
                                                        // running total, the comments and the history.
                                                        foreach (DataRow dr in dtlines.Rows)
                                                        {
                                                            if (dr["DOCID"].Equals(r["ID"]))
                                                            {
                                                                string invoiceHistory = "";
                                                                object gxitem;
                                                                string pickedTotal;
                                                                using (SqlConnection konn = new Connection().BackOfficeConnection())
                                                                {
                                                                    using (SqlCommand cmd = new SqlCommand())
                                                                    {
                                                                        cmd.Connection = konn;
                                                                        cmd.CommandText = "SELECT GXTRADECODE FROM GXTRADEENTRY WHERE gxid=@gxid";
                                                                        cmd.Parameters.Add(new SqlParameter("@gxid", tradeEntryBOID));
                                                                        konn.Open();
                                                                        othertradecode = cmd.ExecuteScalar().ToString();
                                                                        konn.Close();                                                                        
                                                                    }
                                                                    gxitem = getBOID("STO", dr["STOID"]);
                                                                    using (SqlCommand cmd = new SqlCommand())
                                                                    {
                                                                        cmd.Connection = konn;
                                                                        cmd.CommandText = "SELECT GXSTRINGFIELD2 FROM GXCOMMERCENTRYLINES where GXTENTID=(select gxtentid from GXCOMMERCIALENTRY where gxid=@GXTENTID) and GXITCPID=@GXITEMID;";
                                                                        cmd.Parameters.Add(new SqlParameter("@GXTENTID", othertradeentryboid.ToUpper()));
                                                                        cmd.Parameters.Add(new SqlParameter("@GXITEMID", gxitem.ToString().ToUpper()));
                                                                        konn.Open();
                                                                        var obj =cmd.ExecuteScalar();
                                                                        // A missing order line gives an empty history here,
                                                                        // while DBNull becomes an empty string through
                                                                        // ToString.
                                                                        invoiceHistory = obj==null?"":obj.ToString();
                                                                        konn.Close();
                                                                    }
                                                                    using (SqlCommand cmd = new SqlCommand())
                                                                    {
                                                                        cmd.Connection = konn;
                                                                        cmd.CommandText = "SELECT GXFLOATFIELD3 FROM GXCOMMERCENTRYLINES where GXTENTID=(select gxtentid from GXCOMMERCIALENTRY where gxid=@GXTENTID) and GXITCPID=@GXITEMID;";
                                                                        cmd.Parameters.Add(new SqlParameter("@GXTENTID", othertradeentryboid.ToUpper()));
                                                                        cmd.Parameters.Add(new SqlParameter("@GXITEMID", gxitem.ToString().ToUpper()));
                                                                        konn.Open();
                                                                        var obj = cmd.ExecuteScalar();
                                                                        // The null and DBNull cases for the running total
                                                                        // are handled just as in the picking branch.
                                                                        pickedTotal = obj == null ? "0" : obj.ToString();
                                                                        konn.Close();
                                                                    }
                                                                    // The same append-and-trim rule keeps the history to
                                                                    // its last 100 characters.
                                                                    invoiceHistory = invoiceHistory + "/" + othertradecode;
                                                                    invoiceHistory = invoiceHistory.Substring(Math.Max(0, invoiceHistory.Length - 100));
                                                                    

                                                                    // The running total is recomputed from the stored
                                                                    // value and this line's ITEMS, following the same
                                                                    // rules as in the picking branch.
                                                                    pickedTotal = string.IsNullOrEmpty(pickedTotal) ? dr["ITEMS"].ToString() : (decimal.Parse(pickedTotal) + decimal.Parse(dr["ITEMS"].ToString())).ToString();
                                                                    // The order line's comments, running total and
                                                                    // history are set here. Two parameters are given in
                                                                    // the initializer, and the other three are added
                                                                    // below.
                                                                    SqlCommand cmd1 = new SqlCommand {
                                                                        Connection = konn,
                                                                        CommandText = "update GXCOMMERCENTRYLINES set GXCOMMENTS=@NOTES,GXFLOATFIELD3=@GXFLOATFIELD3,GXSTRINGFIELD2=@InvoiceHistory where GXTENTID=(select gxtentid from GXCOMMERCIALENTRY where gxid=@GXTENTID) and GXITCPID=@GXITEMID;",
                                                                        Parameters = { new SqlParameter("@GXTENTID", othertradeentryboid.ToUpper()),new SqlParameter("@GXITEMID", gxitem.ToString().ToUpper())}
                                                                    };
                                                                    cmd1.Parameters.Add(new SqlParameter("@NOTES", string.IsNullOrEmpty(dr["NOTES"].ToString()) ? System.DBNull.Value : dr["NOTES"]));
                                                                    cmd1.Parameters.Add(new SqlParameter("@InvoiceHistory", invoiceHistory));
                                                                    cmd1.Parameters.Add(new SqlParameter("@GXFLOATFIELD3", decimal.Parse(pickedTotal)));                                                                    
                                                                    konn.Open();
                                                                    cmd1.ExecuteNonQuery();
                                                                    konn.Close();
                                                                }
                                                                // On the mobile side, only Notes and Notes2 change
                                                                // for the linked DOC's line with the same STOID.
                                                                // ITEMSB is left as it is.
                                                                using (SqlCommand cmd = new SqlCommand())
                                                                {
                                                                    cmd.Connection = conn;
                                                                    cmd.CommandText = "update dod set Notes=@NOTES,Notes2=@InvoiceHistory where docid=@ID and stoid=@STOID";
                                                                    cmd.Parameters.Add(new SqlParameter("@ID", r["string0"].ToString()));
                                                                    cmd.Parameters.Add(new SqlParameter("@NOTES", dr["NOTES"] == null? System.DBNull.Value : dr["NOTES"]));
                                                                    cmd.Parameters.Add(new SqlParameter("@InvoiceHistory", invoiceHistory));
                                                                    cmd.Parameters.Add(new SqlParameter("@STOID", dr["STOID"]));
                                                                    conn.Open();
                                                                    cmd.ExecuteNonQuery();
                                                                    conn.Close();
                                                                }
                                                            }
                                                        }
                                                        using (SqlConnection kon = new Connection().BackOfficeConnection())
                                                        {
                                                            using (SqlCommand cmd = new SqlCommand())
                                                            {
                                                                cmd.Connection = kon;
                                                                // The linked order's trade entry gets this header's
                                                                // notes as comments, and GXBOOLEANFIELD1 is reset to
                                                                // 0.
                                                                cmd.CommandText = "update GXTRADEENTRY set GXCOMMENTS=@NOTES,GXBOOLEANFIELD1=0 where gxid=(select gxtentid from GXCOMMERCIALENTRY where gxid=@gxid);";
                                                                cmd.Parameters.Add(new SqlParameter("@gxid", othertradeentryboid));                                                                
                                                                cmd.Parameters.Add(new SqlParameter("@NOTES", r["Notes"] == null ? System.DBNull.Value : r["Notes"]));
                                                                kon.Open();
                                                                cmd.ExecuteNonQuery();
                                                                kon.Close();
                                                            }
                                                        }
                                                    }
                                                    // String2 on a receive document identifies the
                                                    // transfer document. Its item entry lines and trade
                                                    // entry are updated from this receipt.
                                                    if (!string.IsNullOrWhiteSpace(r["String2"].ToString()))
                                                    {
                                                        string othertradeboid;
                                                        string othertradecode1;
                                                        string othertradeentrys;
                                                        using (SqlCommand cmd = new SqlCommand())
                                                        {
                                                            cmd.Connection = conn;
                                                            cmd.CommandText = "select BOID from DOC where ID=@DOCID";
                                                            cmd.Parameters.Add(new SqlParameter("@DOCID", r["String2"]));
                                                            conn.Open();
                                                            // othertradeboid is the linked DOC's BOID. The
                                                            // queries below use it as a GXITEMENTRY gxid and
                                                            // also as a GXTRADEENTRY gxid.
                                                            othertradeboid = cmd.ExecuteScalar().ToString();
                                                            conn.Close();
                                                        }
                                                        using (SqlCommand cmd = new SqlCommand())
                                                        {
                                                            cmd.Connection = conn;
                                                            cmd.CommandText = "update Doc set BDATE=@BDate,Notes=@Notes where id=@DOCID2;";
                                                            cmd.Parameters.Add(new SqlParameter("@BDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                                                            cmd.Parameters.Add(new SqlParameter("@Notes", r["NOTES"]));                                                            
                                                            cmd.Parameters.Add(new SqlParameter("@DOCID2", r["String2"]));
                                                            conn.Open();
                                                            cmd.ExecuteNonQuery();
                                                            conn.Close();
                                                        }
                                                        using (SqlConnection kon = new Connection().BackOfficeConnection())
                                                        {
                                                            using (SqlCommand cmd = new SqlCommand()) {
                                                                cmd.Connection = kon;
                                                                // The new entry's trade code is read again into its
                                                                // own variable, othertradecode1, for use in the
                                                                // transfer history strings.
                                                                cmd.CommandText = "SELECT GXTRADECODE FROM GXTRADEENTRY WHERE gxid=@gxid";
                                                                cmd.Parameters.Add(new SqlParameter("@gxid", tradeEntryBOID));
                                                                kon.Open();
                                                                othertradecode1 = cmd.ExecuteScalar().ToString();
                                                                kon.Close();
                                                            }
                                                            using (SqlCommand cmd = new SqlCommand())
                                                            {
                                                                cmd.Connection = kon;
                                                                // The transfer's accumulated receipt text is read.
                                                                // When there is no row it becomes an empty string,
                                                                // and a DBNull value also becomes empty through
                                                                // ToString.
                                                                cmd.CommandText = "SELECT GXSTRINGFIELD5 FROM GXTRADEENTRY WHERE gxid=@InnerTransferID";
                                                                cmd.Parameters.Add(new SqlParameter("@InnerTransferID", othertradeboid));
                                                                kon.Open();
                                                                othertradeentrys = cmd.ExecuteScalar() == null? "" :cmd.ExecuteScalar().ToString();
                                                                kon.Close();
                                                            }
                                                        }
                                                        // The code and the salesman name are appended with
                                                        // no separator between entries, and only the last
                                                        // 100 characters are kept. For example, "T100:S1"
                                                        // followed by a later receipt becomes
                                                        // "T100:S1T101:S2".
                                                        othertradeentrys = othertradeentrys + othertradecode1 + ":" + r["SlmName"].ToString();
                                                        othertradeentrys = othertradeentrys.Substring(Math.Max(0, othertradeentrys.Length - 100));
                                                        
                                                        
                                                        // For each line, the transfer's matching item line
                                                        // and the linked mobile line are updated, but only
                                                        // where such lines exist. No new line is ever
                                                        // inserted.
                                                        foreach (DataRow dr in dtlines.Rows)
                                                        {
                                                            if (dr["DOCID"].Equals(r["ID"]))
                                                            {
                                                                string invoiceHistory = "";                                                               
                                                                object gxitem;
                                                                using (SqlConnection kon = new Connection().BackOfficeConnection()) {
                                                                    //**********************************************************
                                                                    gxitem = getBOID("STO", dr["STOID"]);
                                                                    // The same command object is used for the count and
                                                                    // then, if a line is found, for the update.
                                                                    SqlCommand cmd = new SqlCommand { Connection = kon };
                                                                    // Lines are counted for the transfer's trade entry
                                                                    // and this item. When the count is 0, both the
                                                                    // history read and the update are skipped, and
                                                                    // invoiceHistory stays empty for the mobile update
                                                                    // further down.
                                                                    cmd.CommandText = "select count(1) from GXITEMENTRYLINES where GXTENTID=(select gxtentid from GXITEMENTRY where gxid=@InnerTransferIDToupper) and GXITCPID=@ItemID;";
                                                                    cmd.Parameters.Add(new SqlParameter("@InnerTransferIDToupper", othertradeboid.ToUpper()));
                                                                    cmd.Parameters.Add(new SqlParameter("@ItemID", gxitem.ToString().ToUpper()));
                                                                    kon.Open();
                                                                    int count = int.Parse(cmd.ExecuteScalar().ToString());
                                                                    kon.Close();
                                                                    if (count > 0)
                                                                    {
                                                                        using (SqlCommand cmd1 = new SqlCommand())
                                                                        {
                                                                            cmd1.Connection = kon;
                                                                            cmd1.CommandText = "SELECT GXSTRINGFIELD2 FROM GXITEMENTRYLINES where GXTENTID=(select gxtentid from GXITEMENTRY where gxid=@GXTENTID) and GXITCPID=@GXITEMID;";
                                                                            cmd1.Parameters.Add(new SqlParameter("@GXTENTID", othertradeboid.ToUpper()));
                                                                            cmd1.Parameters.Add(new SqlParameter("@GXITEMID", gxitem.ToString().ToUpper()));
                                                                            kon.Open();
                                                                            // ExecuteScalar returns a value here because the
                                                                            // count found a line. A DBNull history becomes an
                                                                            // empty string through ToString.
                                                                            invoiceHistory = cmd1.ExecuteScalar().ToString();
                                                                            kon.Close();
                                                                        }

                                                                        // The same slash-and-trim rule as in the other
                                                                        // branches keeps the history to its last 100
                                                                        // characters.
                                                                        invoiceHistory = invoiceHistory + "/" + othertradecode1;
                                                                        invoiceHistory = invoiceHistory.Substring(Math.Max(0, invoiceHistory.Length - 100));
                                                                        
                                                                        
                                                                        
                                                                        // The command text is replaced and new parameters
                                                                        // are added, while the two parameters from the count
                                                                        // stay in the collection. The update adds ITEMS to
                                                                        // GXFLOATFIELD2 and replaces the comments and the
                                                                        // history.
                                                                        cmd.CommandText = "update GXITEMENTRYLINES set GXFLOATFIELD2=GXFLOATFIELD2+@PickedQuantity,GXCOMMENTS=@NOTES,GXSTRINGFIELD2=@InvoiceHistory where GXTENTID=(select gxtentid from GXITEMENTRY where gxid=@GXTENTID) and GXITCPID=@GXITEMID;";
                                                                        cmd.Parameters.Add(new SqlParameter("@GXTENTID", othertradeboid.ToUpper()));
                                                                        cmd.Parameters.Add(new SqlParameter("@GXITEMID", gxitem.ToString().ToUpper()));
                                                                        cmd.Parameters.Add(new SqlParameter("@NOTES", string.IsNullOrEmpty(dr["NOTES"].ToString()) ? System.DBNull.Value : dr["NOTES"]));
                                                                        cmd.Parameters.Add(new SqlParameter("@PickedQuantity", string.IsNullOrEmpty(dr["ITEMS"].ToString()) ? System.DBNull.Value : dr["ITEMS"]));
                                                                        cmd.Parameters.Add(new SqlParameter("@InvoiceHistory", invoiceHistory));
                                                                        kon.Open();
                                                                        cmd.ExecuteNonQuery();
                                                                        kon.Close();
                                                                    }
                                                                    //**********************************************************
                                                                }
                                                                // The linked mobile DOC is first checked for a line
                                                                // with this STOID. Only when one exists does the
                                                                // same command receive the update text and its
                                                                // parameters.
                                                                using (SqlCommand cmd = new SqlCommand()) {
                                                                    cmd.Connection = conn;
                                                                    cmd.CommandText = "select count(1) from dod where docid=@docid and stoid=@itemid";
                                                                    cmd.Parameters.Add(new SqlParameter("@docid", r["string2"].ToString()));
                                                                    cmd.Parameters.Add(new SqlParameter("@itemid", dr["STOID"]));
                                                                    conn.Open();
                                                                    int count = int.Parse(cmd.ExecuteScalar().ToString());
                                                                    conn.Close();
                                                                    if (count > 0)
                                                                    {
                                                                        //**********************************************************
                                                                        cmd.Connection = conn;
                                                                        // ITEMSB goes up by ITEMS, and Notes2 takes the
                                                                        // history. The history is an empty string when the
                                                                        // back-office transfer had no line for this item.
                                                                        cmd.CommandText = "update dod set ITEMSB=ITEMSB+@ITEMSB,Notes=@NOTES,Notes2=@InvoiceHistory where docid=@ID and stoid=@STOID";
                                                                        cmd.Parameters.Add(new SqlParameter("@ID", r["string2"].ToString()));
                                                                        cmd.Parameters.Add(new SqlParameter("@ITEMSB", dr["ITEMS"] == null? System.DBNull.Value : dr["ITEMS"]));
                                                                        cmd.Parameters.Add(new SqlParameter("@NOTES", dr["NOTES"] == null ? System.DBNull.Value : dr["NOTES"]));
                                                                        cmd.Parameters.Add(new SqlParameter("@InvoiceHistory", invoiceHistory));
                                                                        cmd.Parameters.Add(new SqlParameter("@STOID", dr["STOID"]));
                                                                        conn.Open();
                                                                        cmd.ExecuteNonQuery();
                                                                        conn.Close();
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        //Χαρακοτηρίζω τις διακινήσεις σαν μεταφερθέντα
                                                        GalaxyMetasximatismos(dtlines, othertradeboid, itemEntryBOID, 1, 1);
                                                        // aspop holds the label written to GXSTRINGFIELD1 of
                                                        // the transfer's trade entry below.
                                                        string aspop;                                                        
                                                        // A DBNull or empty bool0 gives ΣΥΜΦΩΝΙΑ. Any
                                                        // non-empty text, including "False", gives
                                                        // ΑΣΥΜΦΩΝΙΑ.
                                                        aspop = string.IsNullOrEmpty(r["bool0"].ToString())? "ΣΥΜΦΩΝΙΑ" : "ΑΣΥΜΦΩΝΙΑ" ;
                                                        using (SqlConnection kon = new Connection().BackOfficeConnection())
                                                        {
                                                            using (SqlCommand cmd = new SqlCommand())
                                                            {
                                                                cmd.Connection = kon;
                                                                // The transfer's trade entry, found through its item
                                                                // entry, receives the label, the accumulated receipt
                                                                // text and the new trade entry ID. It also gets this
                                                                // header's notes, and GXBOOLEANFIELD1 is reset to 0.
                                                                cmd.CommandText = "update GXTRADEENTRY set GXSTRINGFIELD1=@GXSTRINGFIELD1,GXSTRINGFIELD5=@GXSTRINGFIELD5,GXSTRINGFIELD2=@GXSTRINGFIELD2,GXCOMMENTS=@NOTES,GXBOOLEANFIELD1=0 where gxid=(select gxtentid from GXITEMENTRY where gxid=@gxid);";
                                                                cmd.Parameters.Add(new SqlParameter("@gxid", othertradeboid));
                                                                cmd.Parameters.Add(new SqlParameter("@GXSTRINGFIELD1", aspop));
                                                                cmd.Parameters.Add(new SqlParameter("@GXSTRINGFIELD2", tradeEntryBOID));
                                                                cmd.Parameters.Add(new SqlParameter("@NOTES", r["Notes"] == null ? System.DBNull.Value : r["Notes"]));
                                                                cmd.Parameters.Add(new SqlParameter("@GXSTRINGFIELD5", othertradeentrys));
                                                                kon.Open();
                                                                cmd.ExecuteNonQuery();
                                                                kon.Close();
                                                            }
                                                        }
                                                    }                                                    

                                                }
                                                // This runs for every document whose post succeeded
                                                // or which already had a BOID, whichever branch was
                                                // taken above. It sets SENT to 1 and clears String1,
                                                // which the DOC update earlier in this branch had
                                                // set to the trade entry ID.
                                                using (SqlCommand cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = conn;
                                                    cmd.CommandText = "Update DOC set SENT=1,String1=NULL where ID=@ID;";
                                                    cmd.Parameters.Add(new SqlParameter("@ID", r["ID"]));
                                                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                                                    {
                                                        DataTable dt4 = new DataTable();
                                                        adapter.Fill(dt4);
                                                    }                                                    
                                                }
                                            }
                                            // printit starts as false, so the print below depends
                                            // on ISPRINT unless the document type's AlwaysPrint
                                            // parses as true.
                                            bool printit = false;
                                            using (SqlConnection conn = new Connection().MobileConnection())
                                            {
                                                using (SqlCommand cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = conn;
                                                    // AlwaysPrint is read from the dot row with this
                                                    // DotBOID. If no row matches, Rows[0] throws after
                                                    // the document has already been marked sent, and the
                                                    // print is skipped.
                                                    cmd.CommandText = "select AlwaysPrint from dot where BOID=@DotBOID;";
                                                    cmd.Parameters.Add(new SqlParameter("@DotBOID", r["DotBOID"]));
                                                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                                                    {
                                                        DataTable dt5 = new DataTable();
                                                        adapter.Fill(dt5);
                                                        // TryParse accepts True or False in any letter case.
                                                        // Any other text, including an empty string from
                                                        // DBNull, leaves printit false.
                                                        bool.TryParse(dt5.Rows[0][0].ToString(), out printit);

                                                    }                                                    
                                                }
                                            }
                                            // A blank ISPRINT counts as false. Any other value
                                            // goes through bool.Parse, which throws on text that
                                            // is not a boolean. A print happens when either
                                            // ISPRINT or AlwaysPrint is true, and only on the
                                            // success path.
                                            if ((!string.IsNullOrWhiteSpace(r["ISPRINT"].ToString()) && bool.Parse(r["ISPRINT"].ToString())) || printit)
                                            {
                                                // The print request is sent through the same client
                                                // that posted the entry, with the trade entry ID in
                                                // lowercase.
                                                lormetro.ExecuteOperation("slgServices:orgaaPrintItOut", "PrintOrder", new object[] { tradeEntryBOID.ToLower() });
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The full exception text, with the DOCID appended, is logged
                                    // under SyncItemInvoice2. The loop then goes on to the next
                                    // document.
                                    Console.WriteLine(ex);
                                    SetError.NewError("SyncItemInvoice2", ex.ToString() + "\nDOCID: " + r["ID"].ToString(), ex.Message);
                                }                              
                            }
                        }
                        catch (Exception  ex)
                        {
                            // This logs the exception object under SyncItemInvoice3. Any documents
                            // after the failing point are left for a later run.
                            Console.WriteLine(ex);
                            SetError.NewError("SyncItemInvoice3", ex, ex.Message);
                        }                         
                        // This return only ends the lambda. The task produces no value and
                        // completes normally, because the inner handlers catch every exception
                        // thrown in its body.
                        return;
                    });
                    // The busy flag is cleared once the background loop has finished. This is the
                    // normal way a run ends, and it allows the next call to start work again.
                    isItemInvoiceBusy = false;
                }               
            }
            catch (Exception  ex)
            {
                // This catch is reached only when an exception escapes the awaited task or the
                // code around it. The inner handlers catch everything thrown inside the task body.
                Console.WriteLine(ex);
                SetError.NewError("SyncItemInvoice4", ex, ex.Message);
                // Clearing the flag here means that a failed run does not block later calls from
                // starting.
                isItemInvoiceBusy = false;                
            }
        }
    }
}
