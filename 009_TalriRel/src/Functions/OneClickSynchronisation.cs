/*
 * Copies master data from a back-office SQL Server database into a mobile-side one and pushes
 * finished mobile documents back. The work runs as three jobs, each on a thread-pool task behind
 * its own static busy flag. SyncItem upserts categories, items, units, VAT rows, barcodes and
 * lots, matching on BOID or CODE, and consumes ORGTB_ITEM queue rows as it goes. SyncWMSComInvoice
 * turns unsent WDOC documents into z_org_DOC and z_org_DOD rows, sometimes adding a backorder,
 * then marks them sent; SyncWMSItemInvoice posts item entries through a remote client.
 * PrintDevexpress hands its connection values to its event handler through static fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using TalriRel.Connections;
using TalriRel.Settings;
using DalreTix.Sand.RemoteExt;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.ConnectionParameters;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using DevExpress.XtraReports.UI;

namespace TalriRel.Functions
{
    /// <summary>
    /// Static-only holder for the three sync jobs. There is no instance state, so all coordination
    /// between calls goes through the static flags and connection fields below. Each database step
    /// opens its own short-lived SqlConnection from Connection, and nothing here wraps those steps
    /// in a transaction. A failure partway through an item or a document therefore leaves the
    /// statements already executed in place.
    /// </summary>
    class OneClickSynchronisation
    {
        /// <summary>
        /// Busy flag for SyncWMSComInvoice. It is set before the task starts and cleared after the
        /// task finishes or throws, so a call arriving while the flag is set returns at once
        /// without doing anything.
        /// </summary>
        static bool isWMSComInvoiceBusy = false;
        /// <summary>
        /// Same role for SyncWMSItemInvoice. Each job has its own flag, so the three jobs can run
        /// alongside one another, while a second call to the same job is turned away as long as its
        /// flag is set.
        /// </summary>
        static bool isWMSItemInvoiceBusy = false;

        /// <summary>
        /// Busy flag for SyncItem, following the same set-before, clear-after pattern as the two
        /// flags above.
        /// </summary>
        static bool isItemBuzy = false;

        /// <summary>
        /// Connection values copied from the MobileConnection settings row by PrintDevexpress and
        /// read by Form1_ConfigureDataConnection when the report asks for its connection. They hold
        /// whatever the most recent PrintDevexpress call stored.
        /// </summary>
        private static string ServerName;
        private static string DatabaseName;
        private static string UserID;
        private static string Password;

        /// <summary>
        /// Runs the whole item sync in a fixed order, because later phases depend on rows written
        /// by earlier ones: categories, then their parent links, then queued changed items with
        /// their units, VAT, barcodes and lots, then package references, then category links for
        /// items under the configured root, and finally the deletion queue. Because the method is
        /// async void, callers cannot await it or observe its exceptions. Failures go to
        /// SetError.NewError and the console instead.
        /// </summary>
        public static async void SyncItem()
        {
            try
            {
                // Skips the run entirely while a previous SyncItem is still working. The flag is
                // cleared only after the awaited task ends, either right after the lambda or in
                // the catch below.
                if (!isItemBuzy)
                {
                    isItemBuzy = true;
                    // All database work runs on a thread-pool thread, so the caller's thread is
                    // released at the await. The code after the await resumes once the lambda
                    // returns.
                    await Task.Run(() => 
                    {
                        Console.WriteLine("AlterCodes Finished");
                        try
                        {


                            // Holds every row of the back-office category view. The table is
                            // filled in full rather than incrementally, so each run re-sends all
                            // categories, changed or not.
                            DataTable dt_allCategories = new DataTable();
                            #region AllCategories
                            // SqlDataAdapter.Fill opens a closed connection and closes it again
                            // afterwards, which is why no Open call appears around Fill here or in
                            // the other fill blocks of this file.
                            using (SqlConnection sqlConnBO = new Connection().BackOfficeConnection())
                            {
                                SqlCommand command = new SqlCommand();
                                command.Connection = sqlConnBO;
                                command.CommandText = "select ic.* from ORGVW_ITEMCATEGORY ic ";
                                using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                {
                                    // The view's full column set is loaded, but the first pass
                                    // below reads only NAME, NOTES and BOID from it.
                                    adapter.Fill(dt_allCategories);
                                }
                            }

                            // First category pass: upserts each back-office category by BOID,
                            // copying only NAME and NOTES. Parent and root links wait for the
                            // second pass, because getMOBID can map a parent BOID to a mobile ID
                            // only once that parent row exists on the mobile side.
                            foreach (DataRow category in dt_allCategories.Rows)
                            {
                                bool cat_exist = false;
                                // Every check and every write in this method opens a new
                                // connection from Connection and disposes it at the end of its
                                // using block, so each statement stands on its own.
                                using (SqlConnection sqlConn = new Connection().MobileConnection())
                                {
                                    SqlCommand cmd = new SqlCommand();
                                    cmd.Connection = sqlConn;
                                    // count(1) returns an int, so the (Int32) cast below is exact.
                                    // Any count above zero selects the update path; if several
                                    // mobile rows share this BOID, the update below rewrites all
                                    // of them.
                                    cmd.CommandText = "Select count(1) from SCA where BOID = @BOID;";
                                    cmd.Parameters.Add(new SqlParameter("@BOID", category["BOID"]));
                                    sqlConn.Open();
                                    cat_exist = (Int32)cmd.ExecuteScalar() > 0;
                                    sqlConn.Close();
                                }
                                if (cat_exist)
                                {
                                    using (SqlConnection sqlConn = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = sqlConn;
                                        cmd.CommandText = "Update SCA Set Name=@Name, Notes=@Notes where BOID = @BOID;";
                                        cmd.Parameters.Add(new SqlParameter("@Name", category["NAME"]));
                                        cmd.Parameters.Add(new SqlParameter("@Notes", category["NOTES"]));
                                        cmd.Parameters.Add(new SqlParameter("@BOID", category["BOID"]));
                                        sqlConn.Open();
                                        cmd.ExecuteNonQuery();
                                        sqlConn.Close();
                                    }
                                }
                                else
                                {
                                    // No mobile row carries this BOID, so one is inserted with
                                    // just NAME, NOTES and BOID. The hierarchy columns are filled
                                    // by the second pass below.
                                    using (SqlConnection sqlConn = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = sqlConn;
                                        cmd.CommandText = "Insert Into SCA (NAME, NOTES,BOID) Values (@Name, @Notes, @BOID);";
                                        cmd.Parameters.Add(new SqlParameter("@Name", category["NAME"]));
                                        cmd.Parameters.Add(new SqlParameter("@Notes", category["NOTES"]));
                                        cmd.Parameters.Add(new SqlParameter("@BOID", category["BOID"]));
                                        sqlConn.Open();
                                        cmd.ExecuteNonQuery();
                                        sqlConn.Close();
                                    }
                                }
                            }

                            //Get Categories From Mobile Device
                            DataTable dt_mobileCategories = new DataTable();
                            // The second category pass works from the mobile side. It therefore
                            // also visits mobile categories whose BOID no longer exists in the
                            // back office.
                            using (SqlConnection sqlConn = new Connection().MobileConnection())
                            {
                                SqlCommand cmd = new SqlCommand();
                                cmd.Connection = sqlConn;
                                cmd.CommandText = "Select * from SCA ;";
                                using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                                {
                                    adapter.Fill(dt_mobileCategories);
                                }
                            }
                            Console.WriteLine($"ItemCategoriesCount: {dt_mobileCategories.Rows.Count.ToString()}");
                            // Each mobile category's BOID is looked up in the back office. A match
                            // copies root, parent and parent index, translated to mobile IDs where
                            // needed; no match clears all three.
                            foreach (DataRow category in dt_mobileCategories.Rows)
                            {
                                DataTable dt_temp = new DataTable();
                                using (SqlConnection sqlConnBO = new Connection().BackOfficeConnection())
                                {
                                    SqlCommand command = new SqlCommand();
                                    command.Connection = sqlConnBO;
                                    command.CommandText = "Select * From ORGVW_ITEMCATEGORY WHERE BOID=@BOID";
                                    // A mobile row whose BOID is null binds DBNull here. DBNull
                                    // equals nothing in SQL, so such a row falls into the clearing
                                    // branch below.
                                    command.Parameters.Add(new SqlParameter("@BOID", category["BOID"]));
                                    using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                    {
                                        adapter.Fill(dt_temp);
                                    }
                                }
                                // If the view returns several rows for one BOID, only the first is
                                // used.
                                if (dt_temp.Rows.Count > 0)
                                {
                                    using (SqlConnection sqlConn = new Connection().MobileConnection())
                                    {
                                        //Update Category With Child Data
                                        SqlCommand cmd = new SqlCommand
                                        {
                                            Connection = sqlConn,
                                            CommandText=   "Update SCA Set ROOTID =  @RootID , PARENTID = @ParentID, PARENTINDEX = @ParentIndex where ID = @ID"
                                        };

                                        //Get data from Backoffice
                                        var categoryMOBID =  category["ID"].ToString() ;
                                        var rootMOBID =  CommonFunctions.getMOBID("SCA", dt_temp.Rows[0]["ROOTID"]).ToString();
                                        var parentIDMOBID =  CommonFunctions.getMOBID("SCA", dt_temp.Rows[0]["PARENTID"]).ToString();
                                        var parentIndex =  dt_temp.Rows[0]["PARENTINDEX"].ToString();

                                        //Fill SqlCommand
                                        cmd.Parameters.Add(new SqlParameter("@ID",  categoryMOBID));
                                        // ROOTID and PARENTID are back-office IDs. getMOBID with
                                        // table SCA turns each into the ID of the matching mobile
                                        // category row, which exists by now thanks to the first
                                        // pass. PARENTINDEX is copied as it is.
                                        cmd.Parameters.Add(new SqlParameter("@RootID", CommonFunctions.getMOBID("SCA", dt_temp.Rows[0]["ROOTID"])));
                                        cmd.Parameters.Add(new SqlParameter("@ParentID", CommonFunctions.getMOBID("SCA", dt_temp.Rows[0]["PARENTID"])));
                                        cmd.Parameters.Add(new SqlParameter("@ParentIndex", dt_temp.Rows[0]["PARENTINDEX"]));
                                        sqlConn.Open();
                                        cmd.ExecuteNonQuery();
                                        sqlConn.Close();
                                    }
                                }
                                else
                                {
                                    // A category missing from the back office keeps its mobile row
                                    // but loses its place in the tree: ROOTID, PARENTID and
                                    // PARENTINDEX are all set to null.
                                    using (SqlConnection sqlConn = new Connection().MobileConnection())
                                    {
                                        //Update Category
                                        SqlCommand cmd = new SqlCommand
                                        {
                                            Connection = sqlConn,
                                            CommandText = "Update SCA Set ROOTID =  null , PARENTID = null, PARENTINDEX = null where ID = @ID"
                                        };
                                        // The update is keyed on the mobile ID column, not on
                                        // BOID, so a mobile row with a null BOID is still reached.
                                        string catid = category["ID"].ToString();
                                        cmd.Parameters.Add(new SqlParameter("@ID",  catid));
                                        sqlConn.Open();
                                        cmd.ExecuteNonQuery();
                                        sqlConn.Close();
                                    }
                                }
                            }
                            #endregion
                            //Get Event=True (Modified) from BackOffice
                            DataTable dt_trueEvent = new DataTable();
                            #region Event = true ItemSync
                            // Queue rows with a non-zero Event mark items added or changed in the
                            // back office. Rows with Event = 0 are handled by the deletion phase
                            // further down.
                            using (SqlConnection sqlConnBO = new Connection().BackOfficeConnection())
                            {
                                SqlCommand command = new SqlCommand
                                {
                                    Connection = sqlConnBO,
                                    CommandText = "Select * From ORGTB_ITEM Where Event !=0"
                                };
                                SqlDataAdapter adapter = new SqlDataAdapter(command);
                                adapter.Fill(dt_trueEvent);
                            }
                            Console.WriteLine($"ORGTB_ITEM count: {dt_trueEvent.Rows.Count.ToString()}");
                            // Queue rows kept by the first pass for the package pass.
                            HashSet<string> packageQueueIDs = new HashSet<string>();
                            // Each queue row is handled inside its own try. A failure on one item
                            // is logged and the loop moves on; that queue row then stays in
                            // ORGTB_ITEM, because its delete is never reached, and the next run
                            // picks it up again.
                            foreach (DataRow dr in dt_trueEvent.Rows)
                            {
                                try
                                {
                                    // Collects seven tables for one queued item, all keyed by the
                                    // queue row's ItemID: the item itself (STO), its category
                                    // (SCA), VAT (FPA), main and second unit (UNI, UNIB), alter
                                    // codes (BRC) and lots (LOT). The same command and @BOID
                                    // parameter serve every query; only CommandText changes
                                    // between them.
                                    DataSet ds_temp = new DataSet();
                                    using (SqlConnection sqlConnBO = new Connection().BackOfficeConnection())
                                    {
                                        SqlCommand command = new SqlCommand();
                                        command.Connection = sqlConnBO;
                                        // The STO table is the full item row from the view,
                                        // normally one per BOID. The upsert loop below handles
                                        // however many rows come back, including none.
                                        command.CommandText = "Select * From ORGVW_ITEM Where BOID=@BOID";
                                        // ItemID holds the item's back-office BOID. It is the only
                                        // parameter, and every later query in this block binds to
                                        // it.
                                        command.Parameters.Add(new SqlParameter("@BOID", dr["ItemID"]));
                                        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                        {
                                            var dt = new DataTable
                                            {
                                                TableName = "STO"
                                            };
                                            adapter.Fill(dt);
                                            ds_temp.Tables.Add(dt);
                                        }

                                        // The join runs through the item, so the result is the
                                        // single category the item points to through SCAID, not
                                        // the whole category list.
                                        command.CommandText =
                                            "select ic.* from ORGVW_ITEMCATEGORY ic inner Join ORGVW_ITEM i on i.SCAID=ic.BOID where i.BOID=@BOID";
                                        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                        {
                                            var dt = new DataTable
                                            {
                                                TableName = "SCA"
                                            };
                                            adapter.Fill(dt);
                                            ds_temp.Tables.Add(dt);
                                        }

                                        // The item's VAT row, reached through FPAID.
                                        command.CommandText =
                                            "select v.* from ORGVW_VAT v inner Join ORGVW_ITEM i on i.FPAID=v.BOID where i.BOID=@BOID";
                                        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                        {
                                            var dt = new DataTable
                                            {
                                                TableName = "FPA"
                                            };
                                            adapter.Fill(dt);
                                            ds_temp.Tables.Add(dt);
                                        }

                                        // The item's main unit, reached through UNIID.
                                        command.CommandText =
                                            "select mu.* from ORGVW_MEASUREMENTUNIT mu inner join ORGVW_ITEM i on i.UNIID=mu.BOID where i.BOID=@BOID";
                                        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                        {
                                            var dt = new DataTable
                                            {
                                                TableName = "UNI"
                                            };
                                            adapter.Fill(dt);
                                            ds_temp.Tables.Add(dt);
                                        }

                                        // The second unit, reached through UNIBID. It gets its own
                                        // table name but is upserted into the same mobile UNI
                                        // table as the main unit.
                                        command.CommandText =
                                            "select mu.* from ORGVW_MEASUREMENTUNIT mu inner join ORGVW_ITEM i on i.UNIBID=mu.BOID where i.BOID=@BOID";
                                        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                        {
                                            var dt = new DataTable
                                            {
                                                TableName = "UNIB"
                                            };
                                            adapter.Fill(dt);
                                            ds_temp.Tables.Add(dt);
                                        }

                                        // Alter codes are selected by STOID, that is, by the
                                        // item's back-office BOID. Any number of rows can come
                                        // back, including none.
                                        command.CommandText = "Select ac.* From ORGVW_AlterCode ac Where ac.STOID=@BOID";
                                        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                        {
                                            var dt = new DataTable
                                            {
                                                TableName = "BRC"
                                            };
                                            adapter.Fill(dt);
                                            ds_temp.Tables.Add(dt);
                                        }

                                        // The item's lots, selected by STOID in the same way as
                                        // the alter codes.
                                        command.CommandText = "Select ac.* From ORGVW_Lot ac Where ac.STOID=@BOID";
                                        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                        {
                                            var dt = new DataTable
                                            {
                                                TableName = "LOT"
                                            };
                                            adapter.Fill(dt);
                                            ds_temp.Tables.Add(dt);
                                        }
                                    }

                                    // Reference rows are upserted before the item itself. The STO
                                    // insert and update map FPAID, UNIID and UNIBID to mobile IDs
                                    // through getMOBID, which needs those rows to exist on the
                                    // mobile side first.
                                    foreach (DataRow row in ds_temp.Tables["SCA"].Rows)
                                    {
                                        bool exist = false;
                                        using (SqlConnection sqlConn = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = sqlConn;
                                            cmd.CommandText = "Select count(1) from SCA where BOID = @BOID;";
                                            cmd.Parameters.Add(new SqlParameter("@BOID", row["BOID"]));
                                            sqlConn.Open();
                                            exist = (Int32)cmd.ExecuteScalar() > 0;
                                            sqlConn.Close();
                                        }
                                        if (exist)
                                        {
                                            using (SqlConnection sqlConn = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = sqlConn;
                                                cmd.CommandText =
                                                    "Update SCA Set Name=@Name, Notes=@Notes where BOID = @BOID;";
                                                cmd.Parameters.Add(new SqlParameter("@Name", row["NAME"]));
                                                cmd.Parameters.Add(new SqlParameter("@Notes", row["NOTES"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", row["BOID"]));
                                                sqlConn.Open();
                                                cmd.ExecuteNonQuery();
                                                sqlConn.Close();
                                            }
                                        }
                                        else
                                        {
                                            using (SqlConnection sqlConn = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = sqlConn;
                                                cmd.CommandText =
                                                    "Insert Into SCA (NAME, NOTES,BOID) Values (@Name, @Notes, @BOID);";
                                                cmd.Parameters.Add(new SqlParameter("@Name", row["NAME"]));
                                                cmd.Parameters.Add(new SqlParameter("@Notes", row["NOTES"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", row["BOID"]));
                                                sqlConn.Open();
                                                cmd.ExecuteNonQuery();
                                                sqlConn.Close();
                                            }
                                        }
                                    }

                                    // Upserts the main unit by BOID, copying NAME and ABBR.
                                    foreach (DataRow row in ds_temp.Tables["UNI"].Rows)
                                    {
                                        bool exist = false;
                                        using (SqlConnection sqlConn = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = sqlConn;
                                            cmd.CommandText = "Select count(1) from UNI where BOID = @BOID;";
                                            cmd.Parameters.Add(new SqlParameter("@BOID", row["BOID"]));
                                            sqlConn.Open();
                                            exist = (Int32)cmd.ExecuteScalar() > 0;
                                            sqlConn.Close();
                                        }
                                        if (exist)
                                        {
                                            using (SqlConnection sqlConn = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = sqlConn;
                                                cmd.CommandText =
                                                    "Update UNI Set Name=@Name, ABBR=@Abbr Where BOID = @BOID;";
                                                cmd.Parameters.Add(new SqlParameter("@Name", row["NAME"]));
                                                cmd.Parameters.Add(new SqlParameter("@Abbr", row["ABBR"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", row["BOID"]));
                                                sqlConn.Open();
                                                cmd.ExecuteNonQuery();
                                                sqlConn.Close();
                                            }
                                        }
                                        else
                                        {
                                            using (SqlConnection sqlConn = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = sqlConn;
                                                cmd.CommandText =
                                                    "Insert Into UNI (NAME, ABBR, BOID) values (@Name, @Abbr, @BOID);";
                                                cmd.Parameters.Add(new SqlParameter("@Name", row["NAME"]));
                                                cmd.Parameters.Add(new SqlParameter("@Abbr", row["ABBR"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", row["BOID"]));
                                                sqlConn.Open();
                                                cmd.ExecuteNonQuery();
                                                sqlConn.Close();
                                            }
                                        }
                                    }

                                    // Upserts the second unit with the same logic as the main
                                    // unit. When both units share one BOID, that row is simply
                                    // updated twice.
                                    foreach (DataRow row in ds_temp.Tables["UNIB"].Rows)
                                    {
                                        bool exist = false;
                                        using (SqlConnection sqlConn = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = sqlConn;
                                            cmd.CommandText = "Select count(1) from UNI where BOID = @BOID;";
                                            cmd.Parameters.Add(new SqlParameter("@BOID", row["BOID"]));
                                            sqlConn.Open();
                                            exist = (Int32)cmd.ExecuteScalar() > 0;
                                            sqlConn.Close();
                                        }

                                        if (exist)
                                        {
                                            using (SqlConnection sqlConn = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = sqlConn;
                                                cmd.CommandText =
                                                    "Update UNI Set Name=@Name, ABBR=@Abbr Where BOID = @BOID;";
                                                cmd.Parameters.Add(new SqlParameter("@Name", row["NAME"]));
                                                cmd.Parameters.Add(new SqlParameter("@Abbr", row["ABBR"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", row["BOID"]));
                                                sqlConn.Open();
                                                cmd.ExecuteNonQuery();
                                                sqlConn.Close();
                                            }
                                        }
                                        else
                                        {
                                            using (SqlConnection sqlConn = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = sqlConn;
                                                cmd.CommandText =
                                                    "Insert Into UNI(Name,Abbr,BOID) Values (@Name, @Abbr, @BOID);";
                                                cmd.Parameters.Add(new SqlParameter("@Name", row["NAME"]));
                                                cmd.Parameters.Add(new SqlParameter("@Abbr", row["ABBR"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", row["BOID"]));
                                                sqlConn.Open();
                                                cmd.ExecuteNonQuery();
                                                sqlConn.Close();
                                            }
                                        }
                                    }

                                    // Upserts the VAT category by BOID, copying the name and the
                                    // three rate columns BASIC, LOW and FREE.
                                    foreach (DataRow row in ds_temp.Tables["FPA"].Rows)
                                    {
                                        bool exist = false;
                                        using (SqlConnection sqlConn = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = sqlConn;
                                            cmd.CommandText = "Select count(1) from FPA where BOID = @BOID;";
                                            cmd.Parameters.Add(new SqlParameter("@BOID", row["BOID"]));
                                            sqlConn.Open();
                                            exist = (Int32)cmd.ExecuteScalar() > 0;
                                            sqlConn.Close();
                                        }
                                        if (exist)
                                        {
                                            using (SqlConnection sqlConn = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = sqlConn;
                                                cmd.CommandText =
                                                    "Update FPA Set Name=@Name, BASIC=@Basic, LOW=@Low, FREE=@Free Where BOID = @BOID;";
                                                cmd.Parameters.Add(new SqlParameter("@Name", row["NAME"]));
                                                cmd.Parameters.Add(new SqlParameter("@Basic", row["BASIC"]));
                                                cmd.Parameters.Add(new SqlParameter("@Low", row["LOW"]));
                                                cmd.Parameters.Add(new SqlParameter("@Free", row["FREE"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", row["BOID"]));
                                                sqlConn.Open();
                                                cmd.ExecuteNonQuery();
                                                sqlConn.Close();
                                            }
                                        }
                                        else
                                        {
                                            using (SqlConnection sqlConn = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = sqlConn;
                                                // This insert names no columns. Its values must
                                                // therefore line up, in exactly this order, with
                                                // every insertable column of the mobile FPA table:
                                                // Name, Basic, Low, Free, BOID.
                                                cmd.CommandText =
                                                    "Insert Into FPA Values (@Name, @Basic, @Low, @Free, @BOID);";
                                                cmd.Parameters.Add(new SqlParameter("@Name", row["NAME"]));
                                                cmd.Parameters.Add(new SqlParameter("@Basic", row["BASIC"]));
                                                cmd.Parameters.Add(new SqlParameter("@Low", row["LOW"]));
                                                cmd.Parameters.Add(new SqlParameter("@Free", row["FREE"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", row["BOID"]));
                                                sqlConn.Open();
                                                cmd.ExecuteNonQuery();
                                                sqlConn.Close();
                                            }
                                        }
                                    }

                                    // The item upsert has its own try. A failure on this item,
                                    // including its barcodes and lots, is logged as a Sync Item
                                    // Mobile ERROR without reaching the outer catch. If ORGVW_ITEM
                                    // returned no row for ItemID, this loop body never runs.
                                    foreach (DataRow row in ds_temp.Tables["STO"].Rows)
                                    {
                                        try
                                        {
                                            bool exist = false;
                                            using (SqlConnection sqlConn = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = sqlConn;
                                                // Items are matched on CODE, unlike the reference
                                                // tables, which match on BOID. A mobile item with
                                                // the same code is therefore taken over, and the
                                                // update below overwrites its BOID.
                                                cmd.CommandText = "Select count(1) from STO where CODE = @CODE;";
                                                cmd.Parameters.Add(new SqlParameter("@CODE", row["CODE"]));
                                                sqlConn.Open();
                                                // A code present more than once on the mobile side
                                                // still counts as existing, and the update below
                                                // then rewrites every row with that code.
                                                exist = (Int32)cmd.ExecuteScalar() > 0;
                                                sqlConn.Close();
                                            }
                                            if (exist)
                                            {
                                                using (SqlConnection sqlConn = new Connection().MobileConnection())
                                                {
                                                    // Rewrites nearly every column from the back-office
                                                    // row, including BOID. SCAID is set to null on every
                                                    // update here and is filled in afterwards, but only
                                                    // for items found by the category-root query further
                                                    // down.
                                                    SqlCommand cmd = new SqlCommand
                                                    {
                                                        Connection = sqlConn,
                                                        CommandText =
                                                            "Update STO Set NOTES=@Notes, SCAID=@ScaID, FPAID=@FpaID, UNIID=@UniID, UNIBID=@UniBID, ABRATIO=@ABRatio, HASSPECIALUNIT=@HASSPECIALUNIT, SPECIALUNITRATIO = @SPECIALUNITRATIO ,ACTIVE=@Active, PRICE=@Price, STARTINGPRICE=@SPrice, COSTPRICE=@CPrice, DISCA=@DiscA, DISCB=@DiscB, SETKIT=@SetKit, PROT=@Prot, PCODE1=@PCode1, PCODE2=@PCode2, PART=@Part, NEW=@New,  ISREFPACKAGING=@ISREFPACKAGING, EXTRACHARGE=@EXTRACHARGE, ITMSALESREMARK=@ITMSALESREMARK, BLOCKSALES=@BLOCKSALES, BLOCKPURCHASE=@BLOCKPURCHASE, DELETED=@Deleted, BOID=@BOID,itemweight=@itemweight,itemvolume=@itemvolume,STRING0=@STRING0,STRING1=@STRING1,STRING2=@STRING2,NUMBER0=@NUMBER0,NUMBER1=@NUMBER1,NUMBER2=@NUMBER2,BOOL0=@BOOL0,BOOL1=@BOOL1,BOOL2=@BOOL2,ISLOTTRACKING=@ISLOTTRACKING,MAINSUPPLIERCODE=@MAINSUPPLIERCODE Where CODE = @Code;",
                                                        Parameters =
                                                        {
                                                            new SqlParameter("@Code", row["CODE"]),
                                                            new SqlParameter("@Notes", row["NOTES"]),
                                                            new SqlParameter("@ScaID", DBNull.Value),
                                                            new SqlParameter("@FpaID", CommonFunctions.getMOBID("FPA", row["FPAID"])),
                                                            new SqlParameter("@UniID", CommonFunctions.getMOBID("UNI", row["UNIID"])),
                                                            new SqlParameter("@UniBID", CommonFunctions.getMOBID("UNI", row["UNIBID"])),
                                                            new SqlParameter("@ABRatio", row["ABRATIO"]),
                                                            new SqlParameter("@HASSPECIALUNIT", row["HASSPECIALUNIT"]),
                                                            new SqlParameter("@SPECIALUNITRATIO", row["SPECIALUNITRATIO"]),
                                                            new SqlParameter("@Active", row["ACTIVE"]),
                                                            new SqlParameter("@Price", row["PRICE"]),
                                                            new SqlParameter("@SPrice", row["STARTINGPRICE"]),
                                                            new SqlParameter("@CPrice", row["COSTPRICE"]),
                                                            new SqlParameter("@DiscA", row["DISCA"]),
                                                            new SqlParameter("@DiscB", row["DISCB"]),
                                                            new SqlParameter("@SetKit", row["SETKIT"]),
                                                            new SqlParameter("@Prot", row["PROT"]),
                                                            new SqlParameter("@PCode1", row["PCODE1"]),
                                                            new SqlParameter("@Pcode2", row["PCODE2"]),
                                                            new SqlParameter("@Part", row["PART"]),
                                                            new SqlParameter("@ISREFPACKAGING",
                                                                row["ISREFPACKAGING"]),
                                                            new SqlParameter("@EXTRACHARGE", row["EXTRACHARGE"]),
                                                            new SqlParameter("@ITMSALESREMARK", row["ITMSALESREMARK"]),
                                                            new SqlParameter("@BLOCKSALES", row["BLOCKSALES"]),
                                                            new SqlParameter("@BLOCKPURCHASE", row["BLOCKPURCHASE"]),
                                                            new SqlParameter("@New", row["NEW"]),
                                                            new SqlParameter("@Deleted", row["DELETED"])
                                                        }
                                                    };
                                                    // An empty or DBNull weight becomes SQL NULL
                                                    // (DBNull.ToString gives an empty string). Any other
                                                    // value is parsed back to decimal. ToString and
                                                    // decimal.Parse both use the current culture, so a
                                                    // decimal column round-trips: 12.5 stays 12.5.
                                                    cmd.Parameters.Add(new SqlParameter("@itemweight",
                                                        string.IsNullOrEmpty(row["itemweight"].ToString())
                                                            ? DBNull.Value
                                                            : (object) decimal.Parse(row["itemweight"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@itemvolume",
                                                        string.IsNullOrEmpty(row["itemvolume"].ToString())
                                                            ? DBNull.Value
                                                            : (object) decimal.Parse(row["itemvolume"].ToString())));
                                                    // The custom STRING, NUMBER and BOOL columns are
                                                    // copied exactly as read, with DBNull passed through
                                                    // unchanged. Weight and volume, by contrast, are
                                                    // re-parsed above.
                                                    cmd.Parameters.Add(new SqlParameter("@STRING0", row["STRING0"]));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING1", row["STRING1"]));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING2", row["STRING2"]));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER0", row["NUMBER0"]));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER1", row["NUMBER1"]));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER2", row["NUMBER2"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL0", row["BOOL0"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL1", row["BOOL1"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL2", row["BOOL2"]));
                                                    // Binding BOID in the update is what links a
                                                    // code-matched mobile row to this back-office item.
                                                    // getMOBID('STO', ...) relies on that link later,
                                                    // for barcodes, lots and package references.
                                                    cmd.Parameters.Add(new SqlParameter("@BOID", row["BOID"]));
                                                    cmd.Parameters.Add(new SqlParameter("@ISLOTTRACKING",
                                                        row["ISLOTTRACKING"]));
                                                    // The mobile column MAINSUPPLIERCODE is filled from
                                                    // the view's MAINSUPCODE column; the column names
                                                    // differ between the two sides.
                                                    cmd.Parameters.Add(new SqlParameter("@MAINSUPPLIERCODE",
                                                        row["MAINSUPCODE"]));
                                                    sqlConn.Open();
                                                    cmd.ExecuteNonQuery();
                                                    sqlConn.Close();
                                                }
                                            }
                                            else
                                            {
                                                using (SqlConnection sqlConn = new Connection().MobileConnection())
                                                {
                                                    // Insert path for an item whose CODE is not yet on
                                                    // the mobile side. It binds the same parameter set
                                                    // as the update, so a column added to one statement
                                                    // has to be added to the other as well.
                                                    SqlCommand cmd = new SqlCommand
                                                    {
                                                        Connection = sqlConn,
                                                        CommandText =
                                                            "Insert Into STO (CODE, NOTES, SCAID, FPAID, UNIID, UNIBID, ABRATIO, HASSPECIALUNIT, SPECIALUNITRATIO, ACTIVE, PRICE, STARTINGPRICE, COSTPRICE, DISCA, DISCB, SETKIT, PROT, PCODE1, PCODE2, PART, ISREFPACKAGING, EXTRACHARGE, ITMSALESREMARK, BLOCKSALES, BLOCKPURCHASE, NEW, DELETED, BOID,itemweight,itemvolume,STRING0,STRING1,STRING2,NUMBER0,NUMBER1,NUMBER2,BOOL0,BOOL1,BOOL2,ISLOTTRACKING,MAINSUPPLIERCODE) Values (@Code, @Notes, @ScaID, @FpaID, @UniID, @UniBID, @ABRatio, @HASSPECIALUNIT, @SPECIALUNITRATIO, @Active, @Price, @SPrice, @CPrice, @DiscA, @DiscB, @SetKit, @Prot, @PCode1, @Pcode2, @Part, @ISREFPACKAGING, @EXTRACHARGE, @ITMSALESREMARK, @BLOCKSALES, @BLOCKPURCHASE,@New, @Deleted, @BOID,@itemweight,@itemvolume,@STRING0,@STRING1,@STRING2,@NUMBER0,@NUMBER1,@NUMBER2,@BOOL0,@BOOL1,@BOOL2,@ISLOTTRACKING,@MAINSUPPLIERCODE);",
                                                        Parameters =
                                                        {
                                                            new SqlParameter("@Code", row["CODE"]),
                                                            new SqlParameter("@Notes", row["NOTES"]),
                                                            new SqlParameter("@ScaID", DBNull.Value),
                                                            new SqlParameter("@FpaID", CommonFunctions.getMOBID("FPA", row["FPAID"])),
                                                            new SqlParameter("@UniID", CommonFunctions.getMOBID("UNI", row["UNIID"])),
                                                            new SqlParameter("@UniBID", CommonFunctions.getMOBID("UNI", row["UNIBID"])),
                                                            new SqlParameter("@ABRatio", row["ABRATIO"]),
                                                            new SqlParameter("@HASSPECIALUNIT", row["HASSPECIALUNIT"]),
                                                            new SqlParameter("@SPECIALUNITRATIO", row["SPECIALUNITRATIO"]),
                                                            new SqlParameter("@Active", row["ACTIVE"]),
                                                            new SqlParameter("@Price", row["PRICE"]),
                                                            new SqlParameter("@SPrice", row["STARTINGPRICE"]),
                                                            new SqlParameter("@CPrice", row["COSTPRICE"]),
                                                            new SqlParameter("@DiscA", row["DISCA"]),
                                                            new SqlParameter("@DiscB", row["DISCB"]),
                                                            new SqlParameter("@SetKit", row["SETKIT"]),
                                                            new SqlParameter("@Prot", row["PROT"]),
                                                            new SqlParameter("@PCode1", row["PCODE1"]),
                                                            new SqlParameter("@Pcode2", row["PCODE2"]),
                                                            new SqlParameter("@Part", row["PART"]),
                                                            new SqlParameter("@ISREFPACKAGING", row["ISREFPACKAGING"]),
                                                            new SqlParameter("@EXTRACHARGE", row["EXTRACHARGE"]),
                                                            new SqlParameter("@ITMSALESREMARK", row["ITMSALESREMARK"]),
                                                            new SqlParameter("@BLOCKSALES", row["BLOCKSALES"]),
                                                            new SqlParameter("@BLOCKPURCHASE", row["BLOCKPURCHASE"]),
                                                            new SqlParameter("@New", row["NEW"]),
                                                            new SqlParameter("@Deleted", row["DELETED"])
                                                        }
                                                    };
                                                    // Weight and volume are handled the same way as in
                                                    // the update path: blank becomes NULL, anything else
                                                    // is parsed to decimal.
                                                    cmd.Parameters.Add(new SqlParameter("@itemweight",
                                                        string.IsNullOrEmpty(row["itemweight"].ToString())
                                                            ? DBNull.Value
                                                            : (object) decimal.Parse(row["itemweight"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@itemvolume",
                                                        string.IsNullOrEmpty(row["itemvolume"].ToString())
                                                            ? DBNull.Value
                                                            : (object) decimal.Parse(row["itemvolume"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING0", row["STRING0"]));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING1", row["STRING1"]));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING2", row["STRING2"]));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER0", row["NUMBER0"]));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER1", row["NUMBER1"]));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER2", row["NUMBER2"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL0", row["BOOL0"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL1", row["BOOL1"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL2", row["BOOL2"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOID", row["BOID"]));
                                                    cmd.Parameters.Add(new SqlParameter("@ISLOTTRACKING",
                                                        row["ISLOTTRACKING"]));
                                                    cmd.Parameters.Add(new SqlParameter("@MAINSUPPLIERCODE",
                                                        row["MAINSUPCODE"]));
                                                    sqlConn.Open();
                                                    cmd.ExecuteNonQuery();
                                                    sqlConn.Close();
                                                }
                                            }

                                            // Barcodes are upserted after the item row so that
                                            // getMOBID('STO', STOID) can find the mobile item by
                                            // its BOID. Each barcode has its own try: a failing
                                            // one is logged as Sync BRC Mobile ERROR and the
                                            // remaining barcodes still run.
                                            foreach (DataRow barcode in ds_temp.Tables["BRC"].Rows)
                                            {
                                                bool barcodeExist = false;
                                                try
                                                {
                                                    using (SqlConnection sqlConn = new Connection().MobileConnection())
                                                    {
                                                        SqlCommand cmd = new SqlCommand();
                                                        cmd.Connection = sqlConn;
                                                        cmd.CommandText = "Select count(1) from BRC where BOID = @BOID;";
                                                        cmd.Parameters.Add(new SqlParameter("@BOID", barcode["BOID"]));
                                                        sqlConn.Open();
                                                        barcodeExist = (Int32)cmd.ExecuteScalar() > 0;
                                                        sqlConn.Close();
                                                    }
                                                    if (barcodeExist)
                                                    {
                                                        using (SqlConnection sqlConn = new Connection().MobileConnection())
                                                        {
                                                            SqlCommand cmd = new SqlCommand();
                                                            cmd.Connection = sqlConn;
                                                            cmd.CommandText =
                                                                "Update BRC Set STOID=@StoID, BARCODE=@BarCode, ITEMS=@Items, PVALUE1=@PValue1, PVALUE2=@PValue2, NEW=@New Where BOID = @BOID;";
                                                            // STOID from the alter-code view is the item's
                                                            // back-office BOID. Here it is translated to the ID
                                                            // of the mobile item row just written above.
                                                            cmd.Parameters.Add(new SqlParameter("@StoID",
                                                                CommonFunctions.getMOBID("STO", barcode["STOID"])));
                                                            cmd.Parameters.Add(new SqlParameter("@BarCode",
                                                                barcode["BARCODE"]));
                                                            cmd.Parameters.Add(new SqlParameter("@Items",
                                                                barcode["ITEMS"]));
                                                            cmd.Parameters.Add(new SqlParameter("@PValue1",
                                                                barcode["PVALUE1"]));
                                                            cmd.Parameters.Add(new SqlParameter("@PValue2",
                                                                barcode["PVALUE2"]));
                                                            // NEW is copied from the back office. Deleted is not
                                                            // part of this update, so it keeps its current
                                                            // mobile value.
                                                            cmd.Parameters.Add(new SqlParameter("@New", barcode["NEW"]));
                                                            cmd.Parameters.Add(new SqlParameter("@BOID", barcode["BOID"]));
                                                            sqlConn.Open();
                                                            cmd.ExecuteNonQuery();
                                                            sqlConn.Close();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        using (SqlConnection sqlConn = new Connection().MobileConnection())
                                                        {
                                                            SqlCommand cmd = new SqlCommand();
                                                            cmd.Connection = sqlConn;
                                                            // New barcodes are always inserted with Deleted = 0,
                                                            // while the update path leaves Deleted untouched. A
                                                            // barcode soft-deleted earlier therefore stays
                                                            // deleted when it reappears in the back office.
                                                            cmd.CommandText =
                                                                "Insert Into BRC (STOID,BARCODE,ITEMS,PVALUE1,PVALUE2,NEW,BOID,Deleted) VALUES (@StoID, @BarCode, @Items, @PValue1, @PValue2, @New, @BOID,0);";
                                                            cmd.Parameters.Add(new SqlParameter("@StoID",
                                                                CommonFunctions.getMOBID("STO", barcode["STOID"])));
                                                            cmd.Parameters.Add(new SqlParameter("@BarCode",
                                                                barcode["BARCODE"]));
                                                            cmd.Parameters.Add(new SqlParameter("@Items",
                                                                barcode["ITEMS"]));
                                                            cmd.Parameters.Add(new SqlParameter("@PValue1",
                                                                barcode["PVALUE1"]));
                                                            cmd.Parameters.Add(new SqlParameter("@PValue2",
                                                                barcode["PVALUE2"]));
                                                            cmd.Parameters.Add(new SqlParameter("@New", barcode["NEW"]));
                                                            cmd.Parameters.Add(new SqlParameter("@BOID",
                                                                barcode["BOID"]));
                                                            sqlConn.Open();
                                                            cmd.ExecuteNonQuery();
                                                            sqlConn.Close();
                                                        }
                                                    }
                                                }
                                                catch (Exception exception)
                                                {
                                                    SetError.NewError("Sync BRC Mobile ERROR", exception, exception.Message);
                                                }
                                            }

                                            // Lots are upserted by BOID. Unlike barcodes, lots
                                            // have no per-lot try, so an exception here ends this
                                            // item's processing in the catch below and leaves its
                                            // queue row for the next run.
                                            foreach (DataRow lot in ds_temp.Tables["LOT"].Rows)
                                            {
                                                bool lotExist = false;
                                                using (SqlConnection sqlConn = new Connection().MobileConnection())
                                                {
                                                    SqlCommand cmd = new SqlCommand();
                                                    cmd.Connection = sqlConn;
                                                    // Lots are matched by their BOID, not by their code.
                                                    cmd.CommandText = "Select count(1) from LOT where BOID = @BOID;";
                                                    cmd.Parameters.Add(new SqlParameter("@BOID", lot["BOID"]));
                                                    sqlConn.Open();
                                                    lotExist = (Int32)cmd.ExecuteScalar() > 0;
                                                    sqlConn.Close();
                                                }
                                                if (lotExist)
                                                {
                                                    using (SqlConnection sqlConn = new Connection().MobileConnection())
                                                    {
                                                        // The update resets isNew to 0 and maps STOID to the
                                                        // mobile item ID. Every other column is bound one by
                                                        // one below.
                                                        SqlCommand cmd = new SqlCommand
                                                        {
                                                            Connection = sqlConn,
                                                            CommandText =
                                                                "Update LOT Set STOID=@STOID,CODE=@CODE,ALTERCODE=@ALTERCODE,PRODUCTIONDATE=@PRODUCTIONDATE,EXPIRATIONDATE=@EXPIRATIONDATE, DAYSBEFOREEXPIRE=@DAYSBEFOREEXPIRE, DAYSAFTEREXPIRED=@DAYSAFTEREXPIRED,BLOCKSALES=@BLOCKSALES,COMMENTS=@COMMENTS,ACTIVE=@ACTIVE, STRING0=@STRING0,STRING1=@STRING1,STRING2=@STRING2,STRING3=@STRING3,STRING4=@STRING4,STRING5=@STRING5,STRING6=@STRING6,NUMBER0=@NUMBER0,NUMBER1=@NUMBER1,NUMBER2=@NUMBER2,NUMBER3=@NUMBER3,NUMBER4=@NUMBER4,NUMBER5=@NUMBER5,NUMBER6=@NUMBER6,DATE0=@DATE0,DATE1=@DATE1,DATE2=@DATE2,BOOL0=@BOOL0,BOOL1=@BOOL1,BOOL2=@BOOL2,BOOL3=@BOOL3,BOOL4=@BOOL4,BOOL5=@BOOL5,isNew=0 Where BOID = @BOID;",
                                                            Parameters =
                                                            {
                                                                new SqlParameter("@StoID", CommonFunctions.getMOBID("STO", lot["STOID"]))
                                                            }
                                                        };
                                                        // Text columns: empty, whitespace-only and DBNull
                                                        // values are written as SQL NULL. Anything else is
                                                        // sent as its string form, untrimmed.
                                                        cmd.Parameters.Add(new SqlParameter("@CODE",
                                                            !string.IsNullOrWhiteSpace(lot["CODE"].ToString())
                                                                ? (object)lot["CODE"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@ALTERCODE",
                                                            !string.IsNullOrWhiteSpace(lot["ALTERCODE"].ToString())
                                                                ? (object)lot["ALTERCODE"].ToString()
                                                                : DBNull.Value));
                                                        // Date columns go through ToString and
                                                        // DateTime.Parse in the current culture. An empty
                                                        // value means NULL, and a value that does not parse
                                                        // throws into the item's catch, skipping the rest of
                                                        // its lots and its queue delete.
                                                        cmd.Parameters.Add(new SqlParameter("@PRODUCTIONDATE",
                                                            string.IsNullOrWhiteSpace(lot["PRODUCTIONDATE"].ToString())
                                                                ? DBNull.Value
                                                                : (object)DateTime.Parse(
                                                                    lot["PRODUCTIONDATE"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@EXPIRATIONDATE",
                                                            string.IsNullOrWhiteSpace(lot["EXPIRATIONDATE"].ToString())
                                                                ? DBNull.Value
                                                                : (object)DateTime.Parse(
                                                                    lot["EXPIRATIONDATE"].ToString())));
                                                        // Day counts, BLOCKSALES and ACTIVE are passed as
                                                        // strings, and SQL Server converts them to the
                                                        // column types; a count of 30, for example, is sent
                                                        // as the text 30. A blank value becomes NULL.
                                                        cmd.Parameters.Add(new SqlParameter("@DAYSBEFOREEXPIRE",
                                                            !string.IsNullOrWhiteSpace(lot["DAYSBEFOREEXPIRE"].ToString())
                                                                ? (object)lot["DAYSBEFOREEXPIRE"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@DAYSAFTEREXPIRED",
                                                            !string.IsNullOrWhiteSpace(lot["DAYSAFTEREXPIRED"].ToString())
                                                                ? (object)lot["DAYSAFTEREXPIRED"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@BLOCKSALES",
                                                            !string.IsNullOrWhiteSpace(lot["BLOCKSALES"].ToString())
                                                                ? (object)lot["BLOCKSALES"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@COMMENTS",
                                                            !string.IsNullOrWhiteSpace(lot["COMMENTS"].ToString())
                                                                ? (object)lot["COMMENTS"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@ACTIVE",
                                                            !string.IsNullOrWhiteSpace(lot["ACTIVE"].ToString())
                                                                ? (object)lot["ACTIVE"].ToString()
                                                                : DBNull.Value));
                                                        // BOID is the key of this update's WHERE clause and
                                                        // is passed exactly as read.
                                                        cmd.Parameters.Add(new SqlParameter("@BOID", lot["BOID"]));

                                                        cmd.Parameters.Add(new SqlParameter("@STRING0",
                                                            !string.IsNullOrWhiteSpace(lot["STRING0"].ToString())
                                                                ? (object)lot["STRING0"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@STRING1",
                                                            !string.IsNullOrWhiteSpace(lot["STRING1"].ToString())
                                                                ? (object)lot["STRING1"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@STRING2",
                                                            !string.IsNullOrWhiteSpace(lot["STRING2"].ToString())
                                                                ? (object)lot["STRING2"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@STRING3",
                                                            !string.IsNullOrWhiteSpace(lot["STRING3"].ToString())
                                                                ? (object)lot["STRING3"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@STRING4",
                                                            !string.IsNullOrWhiteSpace(lot["STRING4"].ToString())
                                                                ? (object)lot["STRING4"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@STRING5",
                                                            !string.IsNullOrWhiteSpace(lot["STRING5"].ToString())
                                                                ? (object)lot["STRING5"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@STRING6",
                                                            !string.IsNullOrWhiteSpace(lot["STRING6"].ToString())
                                                                ? (object)lot["STRING6"].ToString()
                                                                : DBNull.Value));
                                                        // Numeric columns are parsed back to decimal, and an
                                                        // empty value becomes NULL. ToString and Parse share
                                                        // the current culture, so the round trip keeps the
                                                        // value.
                                                        cmd.Parameters.Add(new SqlParameter("@NUMBER0",
                                                            string.IsNullOrWhiteSpace(lot["NUMBER0"].ToString())
                                                                ? DBNull.Value
                                                                : (object)decimal.Parse(lot["NUMBER0"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@NUMBER1",
                                                            string.IsNullOrWhiteSpace(lot["NUMBER1"].ToString())
                                                                ? DBNull.Value
                                                                : (object)decimal.Parse(lot["NUMBER1"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@NUMBER2",
                                                            string.IsNullOrWhiteSpace(lot["NUMBER2"].ToString())
                                                                ? DBNull.Value
                                                                : (object)decimal.Parse(lot["NUMBER2"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@NUMBER3",
                                                            string.IsNullOrWhiteSpace(lot["NUMBER3"].ToString())
                                                                ? DBNull.Value
                                                                : (object)decimal.Parse(lot["NUMBER3"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@NUMBER4",
                                                            string.IsNullOrWhiteSpace(lot["NUMBER4"].ToString())
                                                                ? DBNull.Value
                                                                : (object)decimal.Parse(lot["NUMBER4"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@NUMBER5",
                                                            string.IsNullOrWhiteSpace(lot["NUMBER5"].ToString())
                                                                ? DBNull.Value
                                                                : (object)decimal.Parse(lot["NUMBER5"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@NUMBER6",
                                                            string.IsNullOrWhiteSpace(lot["NUMBER6"].ToString())
                                                                ? DBNull.Value
                                                                : (object)decimal.Parse(lot["NUMBER6"].ToString())));
                                                        // DATE0 to DATE2 follow the same parse-or-NULL rule
                                                        // as the production and expiration dates above.
                                                        cmd.Parameters.Add(new SqlParameter("@DATE0",
                                                            string.IsNullOrWhiteSpace(lot["DATE0"].ToString())
                                                                ? DBNull.Value
                                                                : (object)DateTime.Parse(lot["DATE0"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@DATE1",
                                                            string.IsNullOrWhiteSpace(lot["DATE1"].ToString())
                                                                ? DBNull.Value
                                                                : (object)DateTime.Parse(lot["DATE1"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@DATE2",
                                                            string.IsNullOrWhiteSpace(lot["DATE2"].ToString())
                                                                ? DBNull.Value
                                                                : (object)DateTime.Parse(lot["DATE2"].ToString())));
                                                        // Flags go through bool.Parse, which accepts True or
                                                        // False in any letter case. A bit column reads back
                                                        // as a bool and formats as True or False, so it
                                                        // parses; numeric text such as 1 would throw into
                                                        // the item's catch.
                                                        cmd.Parameters.Add(new SqlParameter("@BOOL0",
                                                            string.IsNullOrWhiteSpace(lot["BOOL0"].ToString())
                                                                ? DBNull.Value
                                                                : (object)bool.Parse(lot["BOOL0"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@BOOL1",
                                                            string.IsNullOrWhiteSpace(lot["BOOL1"].ToString())
                                                                ? DBNull.Value
                                                                : (object)bool.Parse(lot["BOOL1"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@BOOL2",
                                                            string.IsNullOrWhiteSpace(lot["BOOL2"].ToString())
                                                                ? DBNull.Value
                                                                : (object)bool.Parse(lot["BOOL2"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@BOOL3",
                                                            string.IsNullOrWhiteSpace(lot["BOOL3"].ToString())
                                                                ? DBNull.Value
                                                                : (object)bool.Parse(lot["BOOL3"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@BOOL4",
                                                            string.IsNullOrWhiteSpace(lot["BOOL4"].ToString())
                                                                ? DBNull.Value
                                                                : (object)bool.Parse(lot["BOOL4"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@BOOL5",
                                                            string.IsNullOrWhiteSpace(lot["BOOL5"].ToString())
                                                                ? DBNull.Value
                                                                : (object)bool.Parse(lot["BOOL5"].ToString())));

                                                        sqlConn.Open();
                                                        cmd.ExecuteNonQuery();
                                                        sqlConn.Close();
                                                    }
                                                }
                                                else
                                                {
                                                    // Insert path for a lot whose BOID is not yet known
                                                    // on the mobile side. It binds the same parameters
                                                    // as the update and writes isNew as 0.
                                                    using (SqlConnection sqlConn = new Connection().MobileConnection())
                                                    {
                                                        SqlCommand cmd = new SqlCommand
                                                        {
                                                            Connection = sqlConn,
                                                            CommandText =
                                                                "Insert Into LOT(STOID,CODE,ALTERCODE,PRODUCTIONDATE,EXPIRATIONDATE,DAYSBEFOREEXPIRE,DAYSAFTEREXPIRED,BLOCKSALES,COMMENTS,ACTIVE,STRING0,STRING1,STRING2,STRING3,STRING4,STRING5,STRING6,NUMBER0,NUMBER1,NUMBER2,NUMBER3,NUMBER4,NUMBER5,NUMBER6,DATE0,DATE1,DATE2,BOOL0,BOOL1,BOOL2,BOOL3,BOOL4,BOOL5,isNew,BOID) Values (@STOID,@CODE,@ALTERCODE,@PRODUCTIONDATE,@EXPIRATIONDATE,@DAYSBEFOREEXPIRE,@DAYSAFTEREXPIRED,@BLOCKSALES,@COMMENTS,@ACTIVE,@STRING0,@STRING1,@STRING2,@STRING3,@STRING4,@STRING5,@STRING6,@NUMBER0,@NUMBER1,@NUMBER2,@NUMBER3,@NUMBER4,@NUMBER5,@NUMBER6,@DATE0,@DATE1,@DATE2,@BOOL0,@BOOL1,@BOOL2,@BOOL3,@BOOL4,@BOOL5,0,@BOID);",
                                                            Parameters =
                                                            {
                                                                new SqlParameter("@StoID", CommonFunctions.getMOBID("STO", lot["STOID"]))
                                                            }
                                                        };
                                                        cmd.Parameters.Add(new SqlParameter("@CODE",
                                                            !string.IsNullOrWhiteSpace(lot["CODE"].ToString())
                                                                ? (object)lot["CODE"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@ALTERCODE",
                                                            !string.IsNullOrWhiteSpace(lot["ALTERCODE"].ToString())
                                                                ? (object)lot["ALTERCODE"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@PRODUCTIONDATE",
                                                            string.IsNullOrWhiteSpace(lot["PRODUCTIONDATE"].ToString())
                                                                ? DBNull.Value
                                                                : (object)DateTime.Parse(
                                                                    lot["PRODUCTIONDATE"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@EXPIRATIONDATE",
                                                            string.IsNullOrWhiteSpace(lot["EXPIRATIONDATE"].ToString())
                                                                ? DBNull.Value
                                                                : (object)DateTime.Parse(
                                                                    lot["EXPIRATIONDATE"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@DAYSBEFOREEXPIRE",
                                                            !string.IsNullOrWhiteSpace(lot["DAYSBEFOREEXPIRE"].ToString())
                                                                ? (object)lot["DAYSBEFOREEXPIRE"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@DAYSAFTEREXPIRED",
                                                            !string.IsNullOrWhiteSpace(lot["DAYSAFTEREXPIRED"].ToString())
                                                                ? (object)lot["DAYSAFTEREXPIRED"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@BLOCKSALES",
                                                            !string.IsNullOrWhiteSpace(lot["BLOCKSALES"].ToString())
                                                                ? (object)lot["BLOCKSALES"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@COMMENTS",
                                                            !string.IsNullOrWhiteSpace(lot["COMMENTS"].ToString())
                                                                ? (object)lot["COMMENTS"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@ACTIVE",
                                                            !string.IsNullOrWhiteSpace(lot["ACTIVE"].ToString())
                                                                ? (object)lot["ACTIVE"].ToString()
                                                                : DBNull.Value));
                                                        // BOID is stored on the new lot row, so later runs
                                                        // take the update path for it.
                                                        cmd.Parameters.Add(new SqlParameter("@BOID", lot["BOID"]));

                                                        cmd.Parameters.Add(new SqlParameter("@STRING0",
                                                            !string.IsNullOrWhiteSpace(lot["STRING0"].ToString())
                                                                ? (object)lot["STRING0"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@STRING1",
                                                            !string.IsNullOrWhiteSpace(lot["STRING1"].ToString())
                                                                ? (object)lot["STRING1"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@STRING2",
                                                            !string.IsNullOrWhiteSpace(lot["STRING2"].ToString())
                                                                ? (object)lot["STRING2"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@STRING3",
                                                            !string.IsNullOrWhiteSpace(lot["STRING3"].ToString())
                                                                ? (object)lot["STRING3"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@STRING4",
                                                            !string.IsNullOrWhiteSpace(lot["STRING4"].ToString())
                                                                ? (object)lot["STRING4"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@STRING5",
                                                            !string.IsNullOrWhiteSpace(lot["STRING5"].ToString())
                                                                ? (object)lot["STRING5"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@STRING6",
                                                            !string.IsNullOrWhiteSpace(lot["STRING6"].ToString())
                                                                ? (object)lot["STRING6"].ToString()
                                                                : DBNull.Value));
                                                        cmd.Parameters.Add(new SqlParameter("@NUMBER0",
                                                            string.IsNullOrWhiteSpace(lot["NUMBER0"].ToString())
                                                                ? DBNull.Value
                                                                : (object)decimal.Parse(lot["NUMBER0"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@NUMBER1",
                                                            string.IsNullOrWhiteSpace(lot["NUMBER1"].ToString())
                                                                ? DBNull.Value
                                                                : (object)decimal.Parse(lot["NUMBER1"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@NUMBER2",
                                                            string.IsNullOrWhiteSpace(lot["NUMBER2"].ToString())
                                                                ? DBNull.Value
                                                                : (object)decimal.Parse(lot["NUMBER2"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@NUMBER3",
                                                            string.IsNullOrWhiteSpace(lot["NUMBER3"].ToString())
                                                                ? DBNull.Value
                                                                : (object)decimal.Parse(lot["NUMBER3"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@NUMBER4",
                                                            string.IsNullOrWhiteSpace(lot["NUMBER4"].ToString())
                                                                ? DBNull.Value
                                                                : (object)decimal.Parse(lot["NUMBER4"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@NUMBER5",
                                                            string.IsNullOrWhiteSpace(lot["NUMBER5"].ToString())
                                                                ? DBNull.Value
                                                                : (object)decimal.Parse(lot["NUMBER5"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@NUMBER6",
                                                            string.IsNullOrWhiteSpace(lot["NUMBER6"].ToString())
                                                                ? DBNull.Value
                                                                : (object)decimal.Parse(lot["NUMBER6"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@DATE0",
                                                            string.IsNullOrWhiteSpace(lot["DATE0"].ToString())
                                                                ? DBNull.Value
                                                                : (object)DateTime.Parse(lot["DATE0"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@DATE1",
                                                            string.IsNullOrWhiteSpace(lot["DATE1"].ToString())
                                                                ? DBNull.Value
                                                                : (object)DateTime.Parse(lot["DATE1"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@DATE2",
                                                            string.IsNullOrWhiteSpace(lot["DATE2"].ToString())
                                                                ? DBNull.Value
                                                                : (object)DateTime.Parse(lot["DATE2"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@BOOL0",
                                                            string.IsNullOrWhiteSpace(lot["BOOL0"].ToString())
                                                                ? DBNull.Value
                                                                : (object)bool.Parse(lot["BOOL0"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@BOOL1",
                                                            string.IsNullOrWhiteSpace(lot["BOOL1"].ToString())
                                                                ? DBNull.Value
                                                                : (object)bool.Parse(lot["BOOL1"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@BOOL2",
                                                            string.IsNullOrWhiteSpace(lot["BOOL2"].ToString())
                                                                ? DBNull.Value
                                                                : (object)bool.Parse(lot["BOOL2"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@BOOL3",
                                                            string.IsNullOrWhiteSpace(lot["BOOL3"].ToString())
                                                                ? DBNull.Value
                                                                : (object)bool.Parse(lot["BOOL3"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@BOOL4",
                                                            string.IsNullOrWhiteSpace(lot["BOOL4"].ToString())
                                                                ? DBNull.Value
                                                                : (object)bool.Parse(lot["BOOL4"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@BOOL5",
                                                            string.IsNullOrWhiteSpace(lot["BOOL5"].ToString())
                                                                ? DBNull.Value
                                                                : (object)bool.Parse(lot["BOOL5"].ToString())));

                                                        sqlConn.Open();
                                                        cmd.ExecuteNonQuery();
                                                        sqlConn.Close();
                                                    }
                                                }
                                            }

                                            // Items that point at a refundable package keep their
                                            // queue row for now. The package reference is written
                                            // in a later pass, once every queued item exists on
                                            // the mobile side, and the queue row is deleted there.
                                            if (!string.IsNullOrWhiteSpace(row["REFPACKAGEID"].ToString()))
                                                packageQueueIDs.Add(dr["ID"].ToString());
                                            // Items without a package reference are finished, so
                                            // their queue row is deleted right away.
                                            if (string.IsNullOrWhiteSpace(row["REFPACKAGEID"].ToString()))
                                            {
                                                using (SqlConnection sqlConnBO = new Connection().BackOfficeConnection())
                                                {
                                                    using (SqlCommand command = new SqlCommand())
                                                    {
                                                        command.Connection = sqlConnBO;
                                                        // The queue row is removed by its own ID, not by
                                                        // ItemID. Other queue rows for the same item are
                                                        // left for their own iteration of this loop.
                                                        command.CommandText = "Delete From ORGTB_ITEM where ID=@ID;";
                                                        command.Parameters.Add(new SqlParameter("@ID", dr["ID"]));
                                                        sqlConnBO.Open();
                                                        command.ExecuteNonQuery();
                                                        sqlConnBO.Close();
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception exception)
                                        {
                                            SetError.NewError("Sync Item Mobile ERROR", exception, exception.Message);
                                        }
                                    }
                                }
                                catch (SqlException ex)
                                {
                                    // These catches cover failures outside the per-item try, such
                                    // as the seven back-office queries or the SCA, UNI and FPA
                                    // upserts. In those cases the queue row is left in place for
                                    // the next run.
                                    Console.WriteLine(ex);
                                    SetError.NewError("Sync Item Mobile", ex, ex.Message);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex);
                                    SetError.NewError("Sync Item Mobile", ex, ex.Message);
                                }
                            }

                            #endregion
                            //################Update RefundablePackageID on Mobile
                            #region Update RefundablePackageID on Mobile
                            dt_trueEvent = new DataTable();
                            // Re-reads the queue after the first pass. Rows deleted there are
                            // gone, so what remains are rows kept for a package reference, rows
                            // that failed, and any rows queued in the meantime.
                            using (SqlConnection sqlConnBO = new Connection().BackOfficeConnection())
                            {
                                SqlCommand command = new SqlCommand
                                {
                                    Connection = sqlConnBO,
                                    CommandText = "Select * From ORGTB_ITEM Where Event !=0"
                                };
                                SqlDataAdapter adapter = new SqlDataAdapter(command);
                                adapter.Fill(dt_trueEvent);
                                Console.WriteLine($"Rows dtItem for Refundable package ID: {dt_trueEvent.Rows.Count.ToString()}");
                            }

                            // Writes REFPACKAGEID for each remaining item. A separate pass is
                            // needed because getMOBID('STO', REFPACKAGEID) can resolve the package
                            // only after the package item itself has been upserted, and in the
                            // first pass that may happen after the item that refers to it.
                            foreach (DataRow dr in dt_trueEvent.Rows)
                            {
                                try
                                {
                                    DataSet ds_temp = new DataSet();
                                    using (SqlConnection sqlConnBO = new Connection().BackOfficeConnection())
                                    {
                                        SqlCommand command = new SqlCommand();
                                        command.Connection = sqlConnBO;
                                        command.CommandText = "Select * From ORGVW_ITEM Where BOID=@BOID";
                                        // Only the STO table is reloaded in this pass; categories,
                                        // units, barcodes and lots were already handled in the
                                        // first pass.
                                        command.Parameters.Add(new SqlParameter("@BOID", dr["ItemID"]));
                                        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                        {
                                            var dt = new DataTable
                                            {
                                                TableName = "STO"
                                            };
                                            adapter.Fill(dt);
                                            ds_temp.Tables.Add(dt);
                                        }
                                    }

                                    foreach (DataRow row in ds_temp.Tables["STO"].Rows)
                                    {
                                        using (SqlConnection sqlConn = new Connection().MobileConnection())
                                        {
                                            Console.WriteLine($"BOID:{row["BOID"]?.ToString()},REFPACKAGEID:{row["REFPACKAGEID"]?.ToString()}");
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = sqlConn;
                                            // The mobile row is found by BOID here. The first pass
                                            // wrote BOID onto the item it matched by CODE, and
                                            // that is what lets this lookup reach it.
                                            cmd.CommandText = "Update STO Set REFPACKAGEID=@REFPACKAGEID Where BOID = @BOID;";
                                            cmd.Parameters.Add(new SqlParameter("@REFPACKAGEID", CommonFunctions.getMOBID("STO", row["REFPACKAGEID"])));
                                            cmd.Parameters.Add(new SqlParameter("@BOID", row["BOID"]));
                                            sqlConn.Open();
                                            cmd.ExecuteNonQuery();
                                            sqlConn.Close();
                                        }
                                    }
                                }
                                catch (SqlException ex)
                                {
                                    Console.WriteLine(ex);
                                    SetError.NewError("Sync Item Mobile", ex, ex.Message);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex);
                                    SetError.NewError("Sync Item Mobile", ex, ex.Message);
                                }
                                // This if has no braces and governs the whole using block below
                                // it. Only queue rows recorded in packageQueueIDs during the first
                                // pass are deleted, so rows that failed there, or arrived after
                                // it, stay queued. IDs are compared as strings because the set
                                // stores them that way.
                                if (packageQueueIDs.Contains(dr["ID"].ToString()))
                                using (SqlConnection sqlConnBO = new Connection().BackOfficeConnection())
                                {
                                    using (SqlCommand command = new SqlCommand())
                                    {
                                        command.Connection = sqlConnBO;
                                        command.CommandText = "Delete From ORGTB_ITEM where ID=@ID;";
                                        command.Parameters.Add(new SqlParameter("@ID", dr["ID"]));
                                        sqlConnBO.Open();
                                        command.ExecuteNonQuery();
                                        sqlConnBO.Close();
                                    }
                                }
                            }

                            #endregion

                            // Reads the category root from the ReadXml.Galaxy settings table.
                            // Rows[0] throws if that table is empty; the exception lands in the
                            // outer catch and skips the deletion phase for this run. An empty
                            // CategoryID skips only this block.
                            DataTable dt_ItemCategories = ReadXml.Galaxy;
                            if (!string.IsNullOrEmpty(dt_ItemCategories.Rows[0]["CategoryID"].ToString()))
                            {
                                DataTable dt_Items = new DataTable();
                                using (SqlConnection sqlConnBO = new Connection().BackOfficeConnection())
                                {
                                    SqlCommand command = new SqlCommand();
                                    command.Connection = sqlConnBO;
                                    // Selects every back-office item whose category sits under the
                                    // configured root in GXMASTERCAT, not only the queued ones.
                                    command.CommandText = @"Select BOID, SCAID From ORGVW_ITEM a inner join GXMASTERCAT b on a.SCAID = b.GXID Where b.GXROOTID=@Root ";
                                    // The root category ID from the settings row is bound exactly
                                    // as read.
                                    command.Parameters.Add(new SqlParameter("@Root", dt_ItemCategories.Rows[0]["CategoryID"]));
                                    using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                    {
                                        adapter.Fill(dt_Items);
                                    }
                                }
                                // Writes the mobile category ID into STO.SCAID for each item found
                                // above, matched by BOID. The item upsert always writes SCAID as
                                // null, so items passing through it that lie outside the root are
                                // left without a category.
                                foreach (DataRow dr in dt_Items.Rows)
                                {
                                    using (SqlConnection sqlConn = new Connection().MobileConnection())
                                    {
                                        using (SqlCommand cmd = new SqlCommand())
                                        {
                                            cmd.Connection = sqlConn;
                                            cmd.CommandText = "Update STO set SCAID = @ScaID where BOID = @BOID  ";
                                            // SCAID and BOID are passed as strings. getMOBID maps
                                            // the back-office category to its mobile ID, which
                                            // exists after the category passes at the top.
                                            cmd.Parameters.Add(new SqlParameter("@ScaID", CommonFunctions.getMOBID("SCA", dr["SCAID"].ToString())));
                                            cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"].ToString()));
                                            sqlConn.Open();
                                            cmd.ExecuteNonQuery();
                                            sqlConn.Close();
                                        }
                                    }
                                }
                            }
                            //Delete done from BackOffice
                            //################# ΔΙΑΓΡΑΦΕΣ 
                            //Event=0

                            DataTable dt_falseEvent = new DataTable();
                            #region Deleted From Backoffice
                            // Deletion phase for queue rows with Event = 0. Each one is checked
                            // against ORGVW_ITEM to tell a removed item from one that still exists
                            // but may have lost barcodes.
                            using (SqlConnection sqlConnBO = new Connection().BackOfficeConnection())
                            {
                                SqlCommand command = new SqlCommand
                                {
                                    Connection = sqlConnBO,
                                    CommandText = "Select * From ORGTB_ITEM Where Event = 0"
                                };
                                SqlDataAdapter adapter = new SqlDataAdapter(command);
                                adapter.Fill(dt_falseEvent);
                            }
                            Console.WriteLine($"ORGTB_ITEM deleted count: {dt_falseEvent.Rows.Count.ToString()}");
                            foreach (DataRow dr in dt_falseEvent.Rows)
                            {
                                Boolean exist;
                                using (SqlConnection sqlConnBO = new Connection().BackOfficeConnection())
                                {
                                    SqlCommand command = new SqlCommand();
                                    command.Connection = sqlConnBO;
                                    command.CommandText = "Select Count(1) From ORGVW_ITEM Where BOID=@BOID";
                                    command.Parameters.Add(new SqlParameter("@BOID", dr["ItemID"]));
                                    sqlConnBO.Open();
                                    // exist becomes true when the count is zero, that is, when the
                                    // item is no longer in ORGVW_ITEM.
                                    exist = int.Parse(command.ExecuteScalar().ToString()) == 0;
                                    sqlConnBO.Close();
                                }
                                // For a removed item, barcodes are soft-deleted first, while the
                                // mobile STO row can still be resolved through getMOBID, and then
                                // the item itself. Rows are flagged, not removed.
                                if (exist)
                                {
                                    using (SqlConnection sqlConn = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = sqlConn;
                                        cmd.CommandText = "update BRC set deleted=1 Where STOID=@STOID";
                                        // getMOBID('STO', ItemID) maps the back-office item to its
                                        // mobile ID, which is the STOID the mobile barcodes carry.
                                        cmd.Parameters.Add(new SqlParameter("@STOID", CommonFunctions.getMOBID("STO", dr["ItemID"])));
                                        sqlConn.Open();
                                        cmd.ExecuteNonQuery();
                                        sqlConn.Close();
                                    }

                                    using (SqlConnection sqlConn = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = sqlConn;
                                        // The item is flagged deleted by BOID, so a mobile item
                                        // without that BOID is left alone.
                                        cmd.CommandText = "update sto set deleted=1 Where BOID=@BOID";
                                        cmd.Parameters.Add(new SqlParameter("@BOID", dr["ItemID"]));
                                        sqlConn.Open();
                                        cmd.ExecuteNonQuery();
                                        sqlConn.Close();
                                    }
                                }
                                else
                                {
                                    // Item still present: load its mobile barcodes and check each
                                    // one against ORGVW_AlterCode by BOID.
                                    DataTable dt_barcodes = new DataTable();
                                    using (SqlConnection sqlConn = new Connection().MobileConnection())
                                    {
                                        // Loads the item's mobile barcodes, including any already
                                        // flagged deleted.
                                        SqlDataAdapter adapter = new SqlDataAdapter(new SqlCommand
                                        {
                                            Connection = sqlConn,
                                            CommandText = "select * from BRC where STOID =  @STOID",
                                            Parameters =
                                            {
                                                new SqlParameter("@STOID", CommonFunctions.getMOBID("STO", dr["ItemID"]))
                                            }
                                        });
                                        adapter.Fill(dt_barcodes);
                                    }

                                    foreach (DataRow row in dt_barcodes.Rows)
                                    {
                                        Boolean exists;
                                        using (SqlConnection sqlConn = new Connection().BackOfficeConnection())
                                        {
                                            SqlCommand command = new SqlCommand();
                                            command.Connection = sqlConn;
                                            command.CommandText = "Select Count(1) from ORGVW_AlterCode where BOID=@BOID";
                                            command.Parameters.Add(new SqlParameter("@BOID", row["BOID"]));
                                            sqlConn.Open();
                                            // Same sense as above: exists is true when the
                                            // alter-code count is zero, and only that barcode is
                                            // flagged deleted.
                                            exists = int.Parse(command.ExecuteScalar().ToString()) == 0;
                                            sqlConn.Close();
                                        }
                                        if (exists)
                                        {
                                            using (SqlConnection sqlConn = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = sqlConn;
                                                // Flags this single barcode, located by its mobile
                                                // ID.
                                                cmd.CommandText = "update BRC set deleted=1 Where ID=@ID";
                                                cmd.Parameters.Add(new SqlParameter("@ID", row["ID"]));
                                                sqlConn.Open();
                                                cmd.ExecuteNonQuery();
                                                sqlConn.Close();
                                            }
                                        }
                                    }
                                }
                                // The queue row is deleted in both branches. There is no try
                                // inside this loop, so an exception here ends the whole phase
                                // through the outer catch, and the remaining Event = 0 rows wait
                                // for the next run.
                                using (SqlConnection sqlConnBO = new Connection().BackOfficeConnection())
                                {
                                    using (SqlCommand command = new SqlCommand())
                                    {
                                        command.Connection = sqlConnBO;
                                        // The queue row is deleted by its own ID, whether or not
                                        // anything was flagged.
                                        command.CommandText = "Delete From ORGTB_ITEM where ID=@ID;";
                                        command.Parameters.Add(new SqlParameter("@ID", dr["ID"]));
                                        sqlConnBO.Open();
                                        command.ExecuteNonQuery();
                                        sqlConnBO.Close();
                                    }
                                }
                            }

                            #endregion
                        }
                        catch (SqlException ex)
                        {
                            // An error in any phase that is not caught more locally ends the whole
                            // run here, and the phases after the failing one do not run this time.
                            Console.WriteLine(ex);
                            SetError.NewError("SyncItem", ex, ex.Message);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            SetError.NewError("SyncItem", ex, ex.Message);
                        }

                        return;
                    });
                    // Reached only after the task completes. The lambda catches everything, so the
                    // flag is normally cleared here rather than in the catch below.
                    isItemBuzy = false;
                }
            }
            catch (Exception e)
            {
                // Catches anything thrown outside the lambda's own handlers and still clears the
                // flag, so one failure does not block every later run.
                Console.WriteLine(e);
                SetError.NewError("SyncItem", e, e.Message);
                isItemBuzy = false;
            }
        }

        
        /// <summary>
        /// Sends finished customer or supplier documents from the mobile WDOC table to the back
        /// office. For each unsent document whose packaging state allows it, the lines are gathered
        /// (merged from sibling documents when MergeWDocs is set), set parts are folded into set
        /// rows, and a new z_org_DOC order with lines is written. A parent already in the back
        /// office is marked converted and gets a backorder for open quantities. Documents with no
        /// open parent lines get only their flags updated; sent documents can then be printed.
        /// </summary>
        public static async void SyncWMSComInvoice()
        {
            try
            {
                if (!isWMSComInvoiceBusy)
                {
                    isWMSComInvoiceBusy = true;
                    await Task.Run(() => 
                    {
                        try
                        {
                            DataSet dt_wdocs = new DataSet();
                            DataTable galaxyConn = ReadXml.Galaxy;
                            Console.WriteLine("isWMSComInvoiceBusy");

                            // Loads unsent, non-deleted documents of types 0, 3 and 4 whose type
                            // is marked SyncToBO. The query also brings the back-office IDs of
                            // customer, supplier, salesman, branch, payment term and shipping
                            // method, plus the active series setting that supplies print form,
                            // printer and copies. The inner joins drop documents missing a
                            // warehouse, branch, type, series or active series row.
                            using (SqlConnection sqlConn = new Connection().MobileConnection())
                            {
                                DataTable dt_WDOC;
                                using (SqlDataAdapter adapter = new SqlDataAdapter(new SqlCommand
                                {
                                    Connection = sqlConn,
                                    CommandText = "Select wd.*,wdo.MergeWDocs,wdo.WaitPkg, " +
                                                  "wsed.BODOTID as DotBOID ,wsed.BOSERID as SerBOID ,wsed.PrintForm,wsed.PrinterNicknameID,WSED.PrintCopies,pn.Printer, "+
                                                  "c.BOID as CustBOID,  sup.BOID as SuppBOID,s.BOID as SlmBOID, b.BOID as WarBOID, p.BOID as PayBOID,shi.BOID as ShippingBOID, " +
                                                  "s.Code + ' - ' + s.Name as SLMNAME, p.Notes as PAYTERMS, "+
                                                  "a.ELECTRPAYCODE, a.email as EMAIL, mb.TankerPlate " +
                                                  "From WDOC wd " +
                                                  "left join CUS c on wd.CUSID = c.ID "+
                                                  "left join MBSupplier sup on sup.id = wd.MBSupplierID "+
                                                  "left Join SLM s on s.ID = wd.SLMID "+
                                                  "inner join WAR w on w.ID = wd.WARID "+
                                                  "inner join BRA b on w.BRAID = b.ID "+
                                                  "left join PAY p on p.ID = wd.PAYID "+
                                                  "inner join WDOT wdo on wdo.ID = wd.WDOTID " +
                                                  "left join adr a on a.id = wd.adrid "+
                                                  "left join MBSupplierSite ss on ss.ID = wd.MBSupplierSiteID "+ 
                                                  "inner join WSER on wd.WSERID = wser.ID "+ 
                                                  "inner join wsed on wsed.WSERID = wser.id and wsed.wdotid = wdo.id and wsed.active=1 " + 
                                                  "left join PrintersNicknames pn on pn.ID = wsed.PrinterNicknameID " + 
                                                  "left join MBDevice mb on mb.MOBID = wd.MOBID " +
                                                  "left join MBShippingMethod shi on shi.ID = wd.MBShippingMethodID " +
                                                  "where Sent = 0 and wd.deleted=0 and wdo.Type in (0, 3, 4) and wdo.SyncToBO = 1"                                           
                                }))
                                {
                                    dt_WDOC = new DataTable
                                    {
                                        TableName = "WDOC"
                                    };
                                    adapter.Fill(dt_WDOC);
                                    // Setting ID as the primary key requires unique IDs. If the
                                    // series join yields two active rows for one document, this
                                    // line throws and the outer catch ends the run before any
                                    // document is processed.
                                    dt_WDOC.PrimaryKey = new DataColumn[] { dt_WDOC.Columns["ID"] };
                                    dt_wdocs.Tables.Add(dt_WDOC);
                                }
                            }

                            Console.WriteLine();

                            // Each document has its own try. A failure is logged and the next
                            // document is handled; the failing document stays unsent unless the
                            // failure came after its SENT update.
                            foreach (DataRow dr in dt_wdocs.Tables["WDOC"].Rows)
                            {
                                try
                                {
                                    // Boolean.Parse throws on an empty value, so MergeWDocs must
                                    // be non-null on the document type.
                                    Boolean MergeWDocs = Boolean.Parse(dr["MergeWDocs"].ToString());
                                    string doc_status = "0";
                                    // Unlike MergeWDocs, WaitPkg treats an empty value as false.
                                    Boolean WaitPkg = !string.IsNullOrEmpty(dr["WaitPkg"].ToString()) &&
                                                      Boolean.Parse(dr["WaitPkg"].ToString());
                                    string mydocstatus = "0";
                                    Boolean isSent = false;

                                    DataTable dt_lines = new DataTable();

                                    // For merged documents, the parent's status and this
                                    // document's sent flag are re-read from the database instead
                                    // of taken from the loaded row. An earlier sibling in this
                                    // same loop may already have marked every child of the parent
                                    // as sent, through the PDOCID update further down.
                                    if (MergeWDocs)
                                    {
                                        using (SqlConnection sqlConn = new Connection().MobileConnection())
                                        {
                                            SqlCommand command = new SqlCommand();
                                            command.Connection = sqlConn;
                                            command.CommandText = "select status from wdoc where id=@PDOCID";
                                            command.Parameters.Add(new SqlParameter("@PDOCID", dr["PDOCID"]));
                                            sqlConn.Open();
                                            // ExecuteScalar returns null when no parent row
                                            // matches, including when PDOCID is null, and ToString
                                            // on that null throws. The document is then skipped
                                            // through its catch.
                                            mydocstatus = command.ExecuteScalar().ToString();
                                            sqlConn.Close();
                                        }

                                        using (SqlConnection sqlConn = new Connection().MobileConnection())
                                        {
                                            SqlCommand command = new SqlCommand();
                                            command.Connection = sqlConn;
                                            command.CommandText = "select sent from wdoc where id=@ID";
                                            command.Parameters.Add(new SqlParameter("@ID", dr["ID"]));
                                            sqlConn.Open();
                                            // Boolean.Parse reads the sent column's text, which is
                                            // True or False for a bit column.
                                            isSent = Boolean.Parse(command.ExecuteScalar().ToString());
                                            sqlConn.Close();
                                        }
                                    }

                                    // When the type waits for packaging, the packaging status
                                    // comes from this document if its own type sends to packaging
                                    // (isDDT). Otherwise it comes from the parent, if the parent's
                                    // type does (isORDER).
                                    if (WaitPkg)
                                    {
                                        Boolean isDDT = false;
                                        Boolean isORDER = false;

                                        using (SqlConnection sqlConn = new Connection().MobileConnection())
                                        {
                                            SqlCommand command = new SqlCommand();
                                            command.Connection = sqlConn;
                                            // Reads ToPkg from this document's own type;
                                            // Boolean.Parse throws if that value is NULL.
                                            command.CommandText = "select ToPkg from wdot where id=@WDOTID";
                                            command.Parameters.Add(new SqlParameter("@WDOTID", dr["WDOTID"]));
                                            sqlConn.Open();
                                            isDDT = Boolean.Parse(command.ExecuteScalar().ToString());
                                            sqlConn.Close();
                                        }

                                        // Only documents with a parent can take their status from
                                        // it; without a PDOCID, isORDER stays false.
                                        if (!string.IsNullOrEmpty(dr["PDOCID"].ToString()))
                                        {
                                            using (SqlConnection sqlConn = new Connection().MobileConnection())
                                            {
                                                SqlCommand command = new SqlCommand();
                                                command.Connection = sqlConn;
                                                command.CommandText =
                                                    "select ToPkg from wdot where id=(select WDOTID FROM WDOC WHERE ID=@PDOCID)";
                                                command.Parameters.Add(new SqlParameter("@PDOCID", dr["PDOCID"]));
                                                sqlConn.Open();
                                                isORDER = Boolean.Parse(command.ExecuteScalar().ToString());
                                                sqlConn.Close();
                                            }
                                        }


                                        if (isDDT)
                                        {
                                            using (SqlConnection sqlConn = new Connection().MobileConnection())
                                            {
                                                SqlCommand command = new SqlCommand();
                                                command.Connection = sqlConn;
                                                // top(1) takes a single linked packaging document.
                                                // With no ORDER BY, which one is chosen among
                                                // several is left to SQL Server.
                                                command.CommandText =
                                                    "select top(1)status from pkgdoc a inner join LinkPkgWDOC b on a.ID=b.PkgDocID where b.WDOCID=@ID";
                                                command.Parameters.Add(new SqlParameter("@ID", dr["ID"]));
                                                sqlConn.Open();
                                                object status = command.ExecuteScalar();
                                                // No linked packaging document gives null and so 0.
                                                // A linked one whose status is NULL gives DBNull,
                                                // whose text is empty. Neither equals 2, so both
                                                // keep the document waiting.
                                                doc_status = (status == null) ? "0" : status.ToString();
                                                sqlConn.Close();
                                            }
                                        }
                                        else if (isORDER)
                                        {
                                            using (SqlConnection sqlConn = new Connection().MobileConnection())
                                            {
                                                SqlCommand command = new SqlCommand();
                                                command.Connection = sqlConn;
                                                // The same lookup, but through the parent document's
                                                // packaging link.
                                                command.CommandText =
                                                    "select top(1)status from pkgdoc a inner join LinkPkgWDOC b on a.ID=b.PkgDocID where b.WDOCID=@PDOCID";
                                                command.Parameters.Add(new SqlParameter("@PDOCID", dr["PDOCID"]));
                                                sqlConn.Open();
                                                object status = command.ExecuteScalar();
                                                doc_status = (status == null) ? "0" : status.ToString();
                                                sqlConn.Close();
                                            }
                                        }
                                    }

                                    // Proceeds only when the document does not wait for packaging,
                                    // or its packaging status is 2. For example, WaitPkg true with
                                    // status 1 skips the document now; it is retried on a later
                                    // run because it is still unsent.
                                    if (!(!WaitPkg || doc_status == "2")) continue;
                                    // isSent can be true here only for merged documents, through
                                    // the re-read above.
                                    if (isSent) continue;
                                    #region NO PDOCID
                                    // Unmerged document: takes its own live lines with positive
                                    // quantities, skipping rows flagged as set headers (IsSet
                                    // neither null nor 0), in ID order.
                                    if (!MergeWDocs)
                                    {
                                        using (SqlConnection sqlConn = new Connection().MobileConnection())
                                        {
                                            SqlCommand command = new SqlCommand();
                                            command.Connection = sqlConn;
                                            // Besides the line columns, the query takes the item's
                                            // BOID, special-unit data and set-kit flag from the
                                            // mobile STO row.
                                            command.CommandText =
                                                "select d.*,s.BOID, s.HASSPECIALUNIT, s.SPECIALUNITRATIO, s.SETKIT from WDOD as d inner join sto as s on d.STOID = s.ID Where WDOCID=@WDOCID and d.deleted=0 and d.items>0 and (d.IsSet is null or d.isSet=0) order by d.ID";
                                            command.Parameters.Add(new SqlParameter("@WDOCID", dr["ID"]));
                                            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                            {
                                                dt_lines.TableName = "WDOD";
                                                adapter.Fill(dt_lines);
                                            }
                                        }
                                    }
                                    #endregion

                                    #region PDOCID
                                    else
                                    {
                                        // Merged document: proceeds only when the parent's status
                                        // is 2, and then gathers the lines of every non-deleted
                                        // child of the parent. Otherwise dt_lines stays empty and
                                        // the check below skips the document.
                                        if (mydocstatus == "2")
                                        {
                                            using (SqlConnection sqlConn = new Connection().MobileConnection())
                                            {
                                                SqlCommand command = new SqlCommand();
                                                command.Connection = sqlConn;
                                                // The subquery widens the line set to all children
                                                // of the parent, this document included.
                                                command.CommandText =
                                                    "select d.*,s.BOID, s.HASSPECIALUNIT, s.SPECIALUNITRATIO, s.SETKIT from WDOD as d inner join sto as s on d.STOID = s.ID Where WDOCID in (select id from wdoc where pdocid=@PDOCID and wdoc.deleted=0) and d.items>0 and d.deleted=0 and (d.IsSet is null or d.isSet=0) order by d.ID";
                                                command.Parameters.Add(new SqlParameter("@PDOCID", dr["PDOCID"]));
                                                using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                                {
                                                    dt_lines.TableName = "WDOD";
                                                    adapter.Fill(dt_lines);
                                                }
                                            }
                                        }
                                    }
                                    #endregion
                                    // With nothing to send, the document is skipped without being
                                    // marked sent, so it is looked at again on the next run.
                                    if (dt_lines.Rows.Count == 0) continue;

                                    //Find number of bundle parts
                                    int parts = 0;
                                    // parts counts the parent's live lines whose picked quantity
                                    // (PITEMS, null treated as 0) is still below the ordered
                                    // ITEMS. The parameter is PDOCID, so a document without a
                                    // parent binds NULL, matches nothing and counts 0.
                                    using (SqlConnection sqlConn = new Connection().MobileConnection())
                                    {
                                        SqlCommand command = new SqlCommand();
                                        command.Connection = sqlConn;
                                        command.CommandText =
                                            "Select count(*) from WDOD inner join sto on sto.id=wdod.stoid where isnull(pitems,0)<items and wdocid=@wdocid and wdod.deleted=0;";
                                        command.Parameters.Add(new SqlParameter("@wdocid", dr["PDOCID"]));
                                        sqlConn.Open();
                                        parts = int.Parse(command.ExecuteScalar().ToString());
                                        sqlConn.Close();
                                    }

                                    // If open parent lines exist, a new back-office order is built
                                    // and sent. Otherwise the else branch further down only marks
                                    // this document sent and updates the parent's back-office
                                    // flags.
                                    if (parts > 0)
                                    {
                                        #region Bundle Logic

                                        // Clone copies only the schema. dt_part_lines receives the
                                        // final lines to send, and new_lines holds one row per
                                        // pair of set and part.
                                        DataTable dt_part_lines = dt_lines.Clone();
                                        // Lines without a SETID are plain items (DBNull prints as
                                        // an empty string); all other lines are parts of a set
                                        // item.
                                        List<DataRow> list_normalitems = dt_lines.AsEnumerable().Where(x => x["SETID"].ToString() == "").ToList();
                                        List<DataRow> list_setitems = dt_lines.AsEnumerable().Where(x => x["SETID"].ToString() != "").ToList();
                                        string validation = "";
                                        DataTable new_lines = dt_lines.Clone();

                                        // Folds set parts. For the first line of each (SETID,
                                        // STOID) pair, ITEMS becomes the sum over all lines of
                                        // that pair; two lots of the same part with 4 and 2 pieces
                                        // give 6. Later lines of the pair are skipped, since the
                                        // pair is already in new_lines.
                                        foreach (var setrow in list_setitems)
                                        {
                                            //add the items only for the first lot of the same set-item
                                            if (new_lines.AsEnumerable()
                                                    .Count(x => x["SETID"].ToString() == setrow["SETID"].ToString() &&
                                                                x["STOID"].ToString() == setrow["STOID"].ToString()) ==
                                                0)
                                            {
                                                // Defaults for when setsto has no row for this set
                                                // and part: one piece per set and no BOID.
                                                var quantityofset = 1d;
                                                var partBOID = "";
                                                // This writes the sum into the dt_lines row itself,
                                                // not into a copy. ImportRow below then copies the
                                                // changed row into new_lines.
                                                setrow["ITEMS"] = dt_lines.AsEnumerable()
                                                    .Where(x => x["SETID"].ToString() == setrow["SETID"].ToString() &&
                                                                x["STOID"].ToString() == setrow["STOID"].ToString())
                                                    .Sum(x => decimal.Parse(x["ITEMS"].ToString()));

                                                using (SqlConnection sqlConn = new Connection().MobileConnection())
                                                {
                                                    SqlCommand command = new SqlCommand();
                                                    command.Connection = sqlConn;
                                                    // Reads how many of this part one set holds,
                                                    // together with the BOID of the item joined on
                                                    // setsto.setid, which is the set item's own row.
                                                    command.CommandText =
                                                        "Select quantity, boid from setsto inner join sto on sto.id = setsto.setid where setid=@setid and stoid=@stoid";
                                                    command.Parameters.Add(new SqlParameter("@setid", setrow["SETID"].ToString()));
                                                    command.Parameters.Add(new SqlParameter("@stoid", setrow["STOID"].ToString()));
                                                    DataTable dt_quantity = new DataTable();
                                                    using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                                    {
                                                        adapter.Fill(dt_quantity);
                                                    }

                                                    // Without a setsto row the defaults stand. Only the
                                                    // first row is read if there are several.
                                                    if (dt_quantity != null && dt_quantity.Rows.Count > 0)
                                                    {
                                                        quantityofset = double.Parse(dt_quantity.Rows[0][0].ToString());
                                                        partBOID = dt_quantity.Rows[0][1].ToString();
                                                    }

                                                    sqlConn.Close();
                                                }

                                                // ITEMSSPECIAL is the number of whole sets the part
                                                // quantity makes up: 6 pieces at 2 per set gives 3.
                                                // The row's BOID is replaced by the one from setsto,
                                                // and that BOID is what gets sent as the item ID.
                                                setrow["ITEMSSPECIAL"] = (double.Parse(setrow["ITEMS"].ToString()) / quantityofset);
                                                setrow["BOID"] = partBOID;
                                                // ImportRow copies the modified row, so new_lines
                                                // holds its own copy carrying the summed ITEMS.
                                                new_lines.ImportRow(setrow);

                                            }
                                            else
                                            {
                                                continue;
                                            }
                                        }

                                        //converting parts (sets) lines normal to lines special
                                        foreach (var part in new_lines.Rows)
                                        {
                                            // Compares each part's set count with that of the
                                            // first part row of the same set, since all parts of
                                            // one set must agree. Example: a set of 2 A and 1 B
                                            // with lines A = 6 and B = 3 gives 3 and 3; B = 2
                                            // would give 2 and add a quantity message.
                                            double itemsspecialADD = 0;
                                            itemsspecialADD = double.Parse(new_lines.AsEnumerable().Where(x =>
                                                x["SETID"].ToString() == ((DataRow)part)["SETID"].ToString()).First()["ITEMSSPECIAL"].ToString());

                                            using (SqlConnection sqlConn = new Connection().MobileConnection())
                                            {
                                                SqlCommand command = new SqlCommand();
                                                command.Connection = sqlConn;
                                                // Counts the set's active parts in setsto and
                                                // compares that with the part rows present. A
                                                // missing part adds a message naming the set.
                                                command.CommandText = "Select count(*) from setsto where setid=@setid and active=1";
                                                command.Parameters.Add(new SqlParameter("@setid",
                                                    ((DataRow)part)["SETID"].ToString()));
                                                sqlConn.Open();
                                                // Number of active parts the set has on the mobile
                                                // side.
                                                var parts_count = int.Parse(command.ExecuteScalar().ToString());
                                                sqlConn.Close();

                                                // Part rows of the same set in new_lines; folding
                                                // leaves one row per distinct part.
                                                var parts_in_ret_lines = new_lines.Rows.OfType<DataRow>().Count(x =>
                                                    x["SETID"].ToString() == ((DataRow)part)["SETID"].ToString());
                                                if (parts_count != parts_in_ret_lines)
                                                {
                                                    // The same command, still holding @setid, is reused
                                                    // to read the set's code and notes for the message.
                                                    // It reopens the connection closed just above.
                                                    command.CommandText = "Select code + ' - ' + notes as DESCR from sto where id=@setid";
                                                    sqlConn.Open();
                                                    string sdescr = command.ExecuteScalar().ToString();
                                                    sqlConn.Close();
                                                    validation = validation + "Λείπουν κομμάτια από το σετ-είδος " + sdescr +
                                                               Environment.NewLine;
                                                }

                                                // The two set counts are compared as doubles, so 3
                                                // and 3.0 count as equal.
                                                if (itemsspecialADD != double.Parse(((DataRow)part)["ITEMSSPECIAL"].ToString()))
                                                {
                                                    command.CommandText = "Select code + ' - ' + notes as DESCR from sto where id=@setid";
                                                    sqlConn.Open();
                                                    string sdescr = command.ExecuteScalar().ToString();
                                                    sqlConn.Close();
                                                    validation = validation + "Δεν είναι σωστές οι ποσότητες στα κομμάτια του είδους-σετ " +
                                                                 sdescr +
                                                               Environment.NewLine;
                                                }
                                            }
                                        }

                                        // When all sets are valid, plain lines are copied first
                                        // and then one row per set, built from its first part row:
                                        // ITEMS becomes the set count, ITEMSSPECIAL becomes 0, and
                                        // STOID becomes the set item. Later part rows of the same
                                        // set are dropped, because a row with that SETID is
                                        // already present.
                                        if (string.IsNullOrEmpty(validation))
                                        {
                                            foreach (DataRow line in list_normalitems)
                                            {
                                                dt_part_lines.ImportRow(line);
                                            }

                                            foreach (var part in new_lines.Rows)
                                            {
                                                if (dt_part_lines.AsEnumerable().Count(x => x["SETID"].ToString() == ((DataRow)part)["SETID"].ToString()) == 0)
                                                {

                                                    ((DataRow)part)["ITEMS"] = ((DataRow)part)["ITEMSSPECIAL"];
                                                    ((DataRow)part)["ITEMSSPECIAL"] = 0;
                                                    ((DataRow)part)["STOID"] = ((DataRow)part)["SETID"];
                                                    // Changes the row in new_lines and imports a copy of
                                                    // it into dt_part_lines.
                                                    dt_part_lines.ImportRow(((DataRow)part));
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Any set problem drops the whole document for this
                                            // run. The messages are logged together with the WDOC
                                            // ID, and the document stays unsent.
                                            SetError.NewError("SyncWMSComInvoice", validation + "\nWDOCID: " + dr["ID"]?.ToString(), validation);
                                            continue;
                                        }


                                        dt_lines.PrimaryKey = new DataColumn[] { dt_lines.Columns["ID"] };
                                        DataTable ret_wdod = new DataTable();
                                        ret_wdod = dt_part_lines;

                                        #endregion

                                        try
                                        {

                                            // newOrderID becomes the gxID of the new back-office
                                            // order, the gxDocID of its lines, the BOID stored
                                            // back on WDOC, and the report parameter when
                                            // printing.
                                            string newOrderID = Guid.NewGuid().ToString();
                                            string bocode = string.Empty;

                                            DataTable dt_FormTypes = ReadXml.Settings.Tables["FormTypes"];
                                            dt_FormTypes.PrimaryKey = new DataColumn[] { dt_FormTypes.Columns["BOID"] };

                                            DataSet d_Order = new DataSet();
                                            DataSet dt_pdoc = new DataSet();
                                            DataSet dt_linesPDOD = new DataSet();
                                            DataSet d_org_pym = new DataSet();
                                            DataTable dt_pdocGalaxy = new DataTable();
                                            DataTable dt_linesPDODGalaxy = new DataTable();

                                            string gxTrdrID = string.Empty;
                                            string gxDoctypeId = string.Empty;

                                            // The trade party comes from the customer when the
                                            // document has one, otherwise from the supplier.
                                            // ExecuteScalar returns null when no match exists, and
                                            // ToString then throws, skipping the document through
                                            // the catch.
                                            if (!string.IsNullOrEmpty(dr["CustBOID"].ToString()))
                                            {
                                                using (SqlConnection sqlConnBO = new Connection().BackOfficeConnection())
                                                {
                                                    using (SqlCommand command = new SqlCommand())
                                                    {
                                                        command.Connection = sqlConnBO;
                                                        command.CommandText = "select GXTRDRID from GXCUSTOMER where gxid=@gxid;";
                                                        // The customer's BOID is uppercased for the
                                                        // GXCUSTOMER lookup. The resulting trade party ID is
                                                        // uppercased as well, and lowercased again when
                                                        // written.
                                                        command.Parameters.Add(new SqlParameter("@gxid", dr["CustBOID"].ToString().ToUpper()));
                                                        sqlConnBO.Open();
                                                        gxTrdrID = command.ExecuteScalar().ToString().ToUpper();
                                                        sqlConnBO.Close();

                                                    }
                                                }
                                            }
                                            else
                                            {
                                                using (SqlConnection sqlConnBO = new Connection().BackOfficeConnection())
                                                {
                                                    using (SqlCommand command = new SqlCommand())
                                                    {
                                                        command.Connection = sqlConnBO;
                                                        command.CommandText =
                                                            "select GXTRDRID from GXSUPPLIER where gxid=@gxid;";
                                                        command.Parameters.Add(new SqlParameter("@gxid", dr["SuppBOID"].ToString().ToUpper()));
                                                        sqlConnBO.Open();
                                                        gxTrdrID = command.ExecuteScalar().ToString().ToUpper();
                                                        sqlConnBO.Close();
                                                    }
                                                }
                                            }

                                            // For a document with a parent, the parent's
                                            // back-office header and lines are loaded through the
                                            // parent's BOID. They supply users, payment, shipping,
                                            // comments, the flag and per-line discounts. Without a
                                            // parent BOID both tables stay empty and the defaults
                                            // below apply.
                                            if (!string.IsNullOrEmpty(dr["PDOCID"].ToString()))
                                            {
                                                string pboid = String.Empty;
                                                using (SqlConnection mobileConnection = new Connection().MobileConnection())
                                                {
                                                    using (SqlCommand command = new SqlCommand())
                                                    {
                                                        command.Connection = mobileConnection;
                                                        command.CommandText = "select BOID from WDOC where ID=@PDOCID;";
                                                        command.Parameters.Add(new SqlParameter("@PDOCID", dr["PDOCID"].ToString()));
                                                        mobileConnection.Open();
                                                        var result = command.ExecuteScalar();
                                                        // A missing parent row gives null, and a null BOID
                                                        // gives DBNull, whose text is empty. In either case
                                                        // the parent's back-office data is not loaded.
                                                        pboid = result?.ToString().ToUpper();
                                                        mobileConnection.Close();

                                                    }
                                                }

                                                if (!string.IsNullOrEmpty(pboid))
                                                {
                                                    using (SqlConnection sqlConnBO = new Connection().BackOfficeConnection())
                                                    {
                                                        using (SqlCommand command = new SqlCommand())
                                                        {
                                                            command.Connection = sqlConnBO;
                                                            command.CommandText = "select * from z_org_doc where GXID=@PBOID;";
                                                            command.Parameters.Add(new SqlParameter("@PBOID", pboid));
                                                            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                                            {
                                                                dt_pdocGalaxy.TableName = "PDOC";

                                                                adapter.Fill(dt_pdocGalaxy);
                                                            }
                                                        }

                                                        using (SqlCommand command = new SqlCommand())
                                                        {
                                                            command.Connection = sqlConnBO;
                                                            command.CommandText =
                                                                "select * from z_org_dod where gxDocID=@PBOID;";
                                                            command.Parameters.Add(
                                                                new SqlParameter("@PBOID", pboid));
                                                            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                                            {
                                                                dt_linesPDODGalaxy.TableName = "PDOD";

                                                                adapter.Fill(dt_linesPDODGalaxy);
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            #region Galaxy_Ins serorders


                                            // Writes the new order header. This connection is
                                            // closed after the header insert and then reused for
                                            // the line inserts below; those run through
                                            // SqlDataAdapter.Fill, which opens and closes a closed
                                            // connection on its own.
                                            using (SqlConnection sqlConnBO = new Connection().BackOfficeConnection())
                                            {
                                                using (SqlCommand command = new SqlCommand())
                                                {
                                                    command.Connection = sqlConnBO;
                                                    command.CommandText =
                                                        @"INSERT INTO z_org_DOC ([gxID], [gxCustID], [gxCreateUserid], [gxUpdateUserid], [gxCreditUserid], [gxStatus], [gxInsertDate], [gxLastUpdateDate], [gxtotalvalue], [gxPytmID], [gxMeroID], [gxShipID], [gxWorkerID], [gxComments], [gxInvComments], [gxVoucher], [gxFlag1], [gxFlag2], [isCCPrinted], [isSTUPrinted], [isDeleted],[IsFromMetasximatismo])  values (@gxID, @gxCustID, @gxCreateUserid, @gxUpdateUserid, @gxCreditUserid, @gxStatus, @gxInsertDate, @gxLastUpdateDate, @gxtotalvalue, @gxPytmID, @gxMeroID, @gxShipID, @gxWorkerID, @gxComments, @gxInvComments, @gxVoucher, @gxFlag1, @gxFlag2, @isCCPrinted, @isSTUPrinted, @isDeleted,1)";
                                                    // IDs are written lowercased in the header.
                                                    command.Parameters.Add(new SqlParameter("@gxID", newOrderID.ToLower()));
                                                    command.Parameters.Add(new SqlParameter("@gxCustID", gxTrdrID.ToLower()));

                                                    // The update user stays NULL on a newly created
                                                    // header.
                                                    command.Parameters.Add(new SqlParameter("@gxUpdateUserid", DBNull.Value));
                                                    // Credit and creator users come from the parent when
                                                    // it has them. Otherwise the credit user is NULL and
                                                    // the creator falls back to a fixed GUID, lowercased
                                                    // like every other ID written here.
                                                    if (dt_pdocGalaxy != null && dt_pdocGalaxy.Rows.Count > 0 && !string.IsNullOrEmpty(dt_pdocGalaxy.Rows[0]["gxCreditUserid"].ToString()))
                                                    {
                                                        command.Parameters.Add(new SqlParameter("@gxCreditUserid", dt_pdocGalaxy.Rows[0]["gxCreditUserid"].ToString().ToLower()));
                                                    }
                                                    else
                                                    {
                                                        command.Parameters.Add(new SqlParameter("@gxCreditUserid", DBNull.Value));
                                                    }

                                                    if (dt_pdocGalaxy != null && dt_pdocGalaxy.Rows.Count > 0 && !string.IsNullOrEmpty(dt_pdocGalaxy.Rows[0]["gxCreateUserid"].ToString()))
                                                    {
                                                        command.Parameters.Add(new SqlParameter("@gxCreateUserid", dt_pdocGalaxy.Rows[0]["gxCreateUserid"].ToString().ToLower()));
                                                    }
                                                    else
                                                    {
                                                        command.Parameters.Add(new SqlParameter("@gxCreateUserid", "A3D8FAEF-D90A-4F9D-B79E-548E2857800B".ToLower()));
                                                    }
                                                    // flag1 maps the parent's gxFlag1: 0 gives 3, 1
                                                    // gives 4, and 2 gives 5. Any other value, or no
                                                    // parent row at all, gives 3.
                                                    string flag1 = "3";
                                                    if (dt_pdocGalaxy != null && dt_pdocGalaxy.Rows.Count > 0)
                                                    {
                                                        if (dt_pdocGalaxy.Rows[0]["gxFlag1"].ToString() == "0")
                                                        {
                                                            flag1 = "3";
                                                        }
                                                        else if (dt_pdocGalaxy.Rows[0]["gxFlag1"].ToString() == "1")
                                                        {
                                                            flag1 = "4";
                                                        }
                                                        else if (dt_pdocGalaxy.Rows[0]["gxFlag1"].ToString() == "2")
                                                        {
                                                            flag1 = "5";
                                                        }
                                                    }

                                                    // The new order is written with status 2; a
                                                    // backorder further down gets status 1 instead.
                                                    command.Parameters.Add(new SqlParameter("@gxStatus", "2"));
                                                    command.Parameters.Add(new SqlParameter("@gxInsertDate", DateTime.Now));
                                                    command.Parameters.Add(new SqlParameter("@gxLastUpdateDate", DateTime.Now));
                                                    // The total comes from the WDOC row as a whole, not
                                                    // from a sum of the lines sent. decimal.Parse throws
                                                    // if TOTALVALUE is empty.
                                                    command.Parameters.Add(new SqlParameter("@gxtotalvalue", decimal.Parse(dr["TOTALVALUE"].ToString())));
                                                    // Payment term, shipping method and gxMeroID are
                                                    // copied lowercased from the parent when present,
                                                    // and are NULL otherwise.
                                                    command.Parameters.Add(new SqlParameter("@gxPytmID", dt_pdocGalaxy != null && dt_pdocGalaxy.Rows.Count != 0 && !string.IsNullOrEmpty(dt_pdocGalaxy.Rows[0]["gxPytmID"].ToString()) ? dt_pdocGalaxy.Rows[0]["gxPytmID"].ToString().ToLower() : (object)DBNull.Value));
                                                    command.Parameters.Add(new SqlParameter("@gxMeroID", dt_pdocGalaxy != null && dt_pdocGalaxy.Rows.Count != 0 && !string.IsNullOrEmpty(dt_pdocGalaxy.Rows[0]["gxMeroID"].ToString()) ? dt_pdocGalaxy.Rows[0]["gxMeroID"].ToString().ToLower() : (object)DBNull.Value));
                                                    command.Parameters.Add(new SqlParameter("@gxShipID", dt_pdocGalaxy != null && dt_pdocGalaxy.Rows.Count != 0 && !string.IsNullOrEmpty(dt_pdocGalaxy.Rows[0]["gxShipID"].ToString()) ? dt_pdocGalaxy.Rows[0]["gxShipID"].ToString().ToLower() : (object)DBNull.Value));
                                                    // The salesman's BOID becomes the worker, or NULL
                                                    // when the document has no salesman.
                                                    command.Parameters.Add(new SqlParameter("@gxWorkerID", !string.IsNullOrEmpty(dr["SLMBOID"].ToString()) ? dr["SLMBOID"].ToString().ToLower() : (object)DBNull.Value));
                                                    // The document notes become the header comments;
                                                    // whitespace-only notes are written as NULL.
                                                    command.Parameters.Add(new SqlParameter("@gxComments", !string.IsNullOrWhiteSpace(dr["NOTES"].ToString()) ? dr["NOTES"].ToString() : (object)DBNull.Value));
                                                    // gxInvComments and gxVoucher are copied lowercased
                                                    // from the parent. A NULL there is written as empty
                                                    // text, and with no parent row they are NULL.
                                                    command.Parameters.Add(new SqlParameter("@gxInvComments", dt_pdocGalaxy != null && dt_pdocGalaxy.Rows.Count != 0 ? dt_pdocGalaxy.Rows[0]["gxInvComments"].ToString().ToLower() : (object)DBNull.Value));
                                                    command.Parameters.Add(new SqlParameter("@gxVoucher", dt_pdocGalaxy != null && dt_pdocGalaxy.Rows.Count != 0 ? dt_pdocGalaxy.Rows[0]["gxVoucher"].ToString().ToLower() : (object)DBNull.Value));
                                                    //ΤΙΜΕΣ FLAG
                                                    command.Parameters.Add(new SqlParameter("@gxFlag1", !string.IsNullOrEmpty(flag1) ? flag1  :(object)DBNull.Value));
                                                    command.Parameters.Add(new SqlParameter("@gxFlag2", "0"));
                                                    // The printed and deleted flags start out false.
                                                    command.Parameters.Add(new SqlParameter("@isCCPrinted", false));
                                                    command.Parameters.Add(new SqlParameter("@isSTUPrinted", false));
                                                    command.Parameters.Add(new SqlParameter("@isDeleted", false));
                                                    sqlConnBO.Open();
                                                    command.ExecuteNonQuery();
                                                    sqlConnBO.Close();
                                                }

                                                // RowIndex counts the lines sent, starting at 1, in
                                                // the order of dt_part_lines: plain lines first,
                                                // then set rows.
                                                int iRowIndex = 0;
                                                #region SERORDER_LINES

                                                // Each line is inserted by its own command on the
                                                // shared back-office connection.
                                                foreach (DataRow rowLines in ret_wdod.Rows)
                                                {
                                                    iRowIndex += 1;
                                                    Boolean hasDiscountApplied = false;
                                                    decimal mdd = default(decimal);

                                                    #region GET MDD AND SETS 

                                                    // A line takes its discount percentage and discount
                                                    // flag from the parent line whose GXID equals the
                                                    // line's NOTES2, compared case-insensitively.
                                                    // Without a match it gets 0 and false.
                                                    if (dt_linesPDODGalaxy != null && dt_linesPDODGalaxy.Rows.Count > 0)
                                                    {
                                                        DataRow row = dt_linesPDODGalaxy.AsEnumerable().FirstOrDefault(item => item["GXID"].ToString().ToLower().Equals(rowLines["NOTES2"].ToString().ToLower()));
                                                        if (row != null)
                                                        {
                                                            // Both values are parsed from the parent line;
                                                            // either one being NULL there throws and skips the
                                                            // document.
                                                            mdd = decimal.Parse(row["GXDISCPERC"].ToString());
                                                            hasDiscountApplied = Boolean.Parse(row["hasDiscountApplied"].ToString());
                                                        }
                                                    }

                                                    #endregion
                                                    using (SqlCommand command = new SqlCommand())
                                                    {
                                                        command.Connection = sqlConnBO;
                                                        // Each line gets a server-generated newID(), and the
                                                        // three numeric fields are fixed at 0.
                                                        command.CommandText =
                                                            "INSERT INTO z_org_DOD ([gxID], [gxDocID], [gxNotes], [gxItcpID], [gxAQty], [gxPrice], [GXDISCPERC], [gxnumeric1], [gxnumeric2], [gxnumeric3], [RowIndex], [isDeleted], [hasDiscountApplied])  values(newID(), @gxDocID, @gxNotes, @gxItcpID, @gxAQty, @gxPrice, @GXDISCPERC, 0, 0, 0, @RowIndex, @isDeleted, @hasDiscountApplied);";
                                                        command.Parameters.Add(new SqlParameter("@gxDocID", newOrderID));
                                                        // Line notes are copied exactly as read.
                                                        command.Parameters.Add(new SqlParameter("@gxNotes", rowLines["NOTES"]));
                                                        // gxItcpID is the line's BOID: the item's BOID for
                                                        // plain lines, and the set's BOID from setsto for
                                                        // set rows.
                                                        command.Parameters.Add(new SqlParameter("@gxItcpID", rowLines["BOID"]));
                                                        // For set rows, ITEMS now holds the number of sets,
                                                        // so their quantity is sent in sets.
                                                        command.Parameters.Add(new SqlParameter("@gxAQty", decimal.Parse(rowLines["ITEMS"].ToString())));
                                                        // A blank price becomes NULL; otherwise the price is
                                                        // parsed to decimal.
                                                        command.Parameters.Add(new SqlParameter("@gxPrice", string.IsNullOrWhiteSpace(rowLines["PRICE"].ToString()) ? (object)DBNull.Value : decimal.Parse(rowLines["PRICE"].ToString())));
                                                        command.Parameters.Add(new SqlParameter("@GXDISCPERC", mdd));
                                                        command.Parameters.Add(new SqlParameter("@RowIndex", iRowIndex));
                                                        command.Parameters.Add(new SqlParameter("@isDeleted", false));
                                                        command.Parameters.Add(new SqlParameter("@hasDiscountApplied", hasDiscountApplied));
                                                        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                                        {
                                                            DataTable dt_temp = new DataTable();
                                                            adapter.Fill(dt_temp);
                                                        }
                                                    }
                                                }
                                                #endregion

                                            }

                                            Console.WriteLine("hi3");
                                        
                                            #endregion
                                            Console.WriteLine("Τέλος WMSComInvoice");

                                            #region GET BOCODE
                                            // Reads back the order number the new header carries.
                                            // If this or any step before the SENT update throws,
                                            // the catch below logs it and the document stays
                                            // unsent, so the next run takes it up again while the
                                            // rows already written remain in the back office.
                                            string newDocBOCODE = "";
                                            using (SqlConnection sqlConn = new Connection().BackOfficeConnection())
                                            {
                                                SqlCommand command = new SqlCommand();
                                                command.Connection = sqlConn;
                                                // The header just inserted is found by its gxID.
                                                command.CommandText = "SELECT GXORDERNUMBER FROM z_org_doc WHERE gxid=@gxid";
                                                command.Parameters.Add(new SqlParameter("@gxid", newOrderID));
                                                sqlConn.Open();
                                                newDocBOCODE = command.ExecuteScalar().ToString();
                                                sqlConn.Close();
                                            }

                                            #endregion

                                            #region CONVERT TO PDOC
                                            string convertID = string.Empty;
                                            // Marks the document sent and stores the new order's
                                            // ID and number: only this document when unmerged, and
                                            // every child of the parent when merged.
                                            using (SqlConnection sqlConn = new Connection().MobileConnection())
                                            {
                                                if (!MergeWDocs)
                                                {
                                                    using (SqlCommand command = new SqlCommand())
                                                    {
                                                        command.Connection = sqlConn;
                                                        // From here on the document counts as sent, so later
                                                        // failures, in the backorder or in printing, do not
                                                        // make it run again.
                                                        command.CommandText = "Update WDOC set SENT=1,BOID=@BOID,BOCODE=@BOCODE where ID=@ID;";
                                                        command.Parameters.Add(new SqlParameter("@ID", dr["ID"]));
                                                        command.Parameters.Add(new SqlParameter("@BOID", newOrderID));
                                                        command.Parameters.Add(new SqlParameter("@BOCODE", newDocBOCODE));
                                                        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                                        {
                                                            DataTable dt_temp = new DataTable();
                                                            adapter.Fill(dt_temp);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    using (SqlCommand command = new SqlCommand())
                                                    {
                                                        command.Connection = sqlConn;
                                                        // Every child of the parent gets the same BOID and
                                                        // number. This is why the sent re-read at the top
                                                        // skips the siblings still waiting later in this
                                                        // loop.
                                                        command.CommandText = "Update WDOC set SENT=1,BOID=@BOID,BOCODE=@BOCODE where PDOCID=@PDOCID;";
                                                        command.Parameters.Add(new SqlParameter("@PDOCID", dr["PDOCID"]));
                                                        command.Parameters.Add(new SqlParameter("@BOID", newOrderID));
                                                        command.Parameters.Add(new SqlParameter("@BOCODE", newDocBOCODE));
                                                        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                                        {
                                                            DataTable dt_temp = new DataTable();
                                                            adapter.Fill(dt_temp);
                                                        }
                                                    }
                                                }

                                                // convertID is the parent document's BOID, if it has
                                                // one. ExecuteScalar gives null when no parent row
                                                // exists, and DBNull when BOID is null, whose text
                                                // is empty; both cases leave convertID empty.
                                                using (SqlCommand command = new SqlCommand())
                                                {
                                                    command.Connection = sqlConn;
                                                    command.CommandText = "select boid from wdoc where id=@FirstID;";
                                                    command.Parameters.Add(new SqlParameter("@FirstID", dr["PDOCID"]));
                                                    sqlConn.Open();
                                                    object result = null;
                                                    result = command.ExecuteScalar();
                                                    if (result != null)
                                                    {
                                                        convertID = result.ToString();
                                                    }
                                                
                                                    sqlConn.Close();
                                                }
                                            }

                                            // A parent that is in the back office is marked as
                                            // converted into the new order, and a backorder is
                                            // prepared for whatever is still open on it.
                                            if (!string.IsNullOrEmpty(convertID))
                                            {
                                                using (SqlConnection sqlConnBO = new Connection().BackOfficeConnection())
                                                {
                                                    using (SqlCommand command = new SqlCommand())
                                                    {
                                                        command.Connection = sqlConnBO;
                                                        // Sets Metasximatistike and ToMetasxID on the parent
                                                        // back-office document, pointing it at the new
                                                        // order.
                                                        command.CommandText =
                                                            "Update z_org_doc set Metasximatistike=1,ToMetasxID=@MetasxID where GXID=@PBOID;";
                                                        command.Parameters.Add(new SqlParameter("@MetasxID", newOrderID));
                                                        command.Parameters.Add(new SqlParameter("@PBOID", convertID));
                                                        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                                        {
                                                            DataTable dt_temp = new DataTable();
                                                            adapter.Fill(dt_temp);
                                                        }
                                                    }
                                                }

                                                //Backorders
                                                DataTable dt_actual_lines = new DataTable();
                                                // Re-reads the parent's open lines, those with
                                                // PITEMS below ITEMS, as the source of the
                                                // backorder.
                                                using (SqlConnection sqlConn = new Connection().MobileConnection())
                                                {
                                                    SqlCommand command = new SqlCommand
                                                    {
                                                        Connection = sqlConn,
                                                        CommandText =
                                                            "Select * from WDOD inner join sto on sto.id=wdod.stoid where isnull(pitems,0)<items and wdocid=@wdocid and wdod.deleted=0;",
                                                        Parameters =
                                                        {
                                                            new SqlParameter("@wdocid", dr["PDOCID"])
                                                        }
                                                    };
                                                    using (SqlDataAdapter dataAdapter = new SqlDataAdapter(command))
                                                    {
                                                        dataAdapter.Fill(dt_actual_lines);
                                                    }
                                                }

                                                // Applies the same set folding and validation as for
                                                // the order above, this time to the parent's open
                                                // lines; bo_part_lines plays the role new_lines
                                                // played there.
                                                DataTable bo_lines = dt_actual_lines.Clone();
                                                var bo_normalitems = dt_actual_lines.AsEnumerable().Where(x => x["SETID"].ToString() == "").ToList();
                                                var bo_setitems = dt_actual_lines.AsEnumerable().Where(x => x["SETID"].ToString() != "").ToList();
                                                string bo_validation = "";
                                                DataTable bo_part_lines = dt_actual_lines.Clone();

                                                // The first line of each (SETID, STOID) pair gets
                                                // the summed ITEMS, the set count in ITEMSSPECIAL
                                                // and the set's BOID. Later lines of the same pair
                                                // are skipped.
                                                foreach (var setrow in bo_setitems)
                                                {
                                                    //add the items only for the first lot of the same set-item
                                                    if (bo_part_lines.AsEnumerable().Count(x => x["SETID"].ToString() == setrow["SETID"].ToString() && x["STOID"].ToString() == setrow["STOID"].ToString()) == 0)
                                                    {
                                                        var quantityofset = 1d;
                                                        var partBOID = "";
                                                        setrow["ITEMS"] = dt_actual_lines.AsEnumerable()
                                                            .Where(x => x["SETID"].ToString() == setrow["SETID"].ToString() && x["STOID"].ToString() == setrow["STOID"].ToString())
                                                            .Sum(x => decimal.Parse(x["ITEMS"].ToString()));
                                                        using (SqlConnection sqlConn = new Connection().MobileConnection())
                                                        {
                                                            SqlCommand command = new SqlCommand();
                                                            command.Connection = sqlConn;
                                                            command.CommandText =
                                                                "Select quantity, boid from setsto inner join sto on sto.id = setsto.setid where setid=@setid and stoid=@stoid";
                                                            command.Parameters.Add(new SqlParameter("@setid", setrow["SETID"].ToString()));
                                                            command.Parameters.Add(new SqlParameter("@stoid", setrow["STOID"].ToString()));
                                                            DataTable dt_quantity = new DataTable();
                                                            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                                            {
                                                                adapter.Fill(dt_quantity);
                                                            }

                                                            if (dt_quantity != null && dt_quantity.Rows.Count > 0)
                                                            {
                                                                quantityofset = double.Parse(dt_quantity.Rows[0][0].ToString());
                                                                partBOID = dt_quantity.Rows[0][1].ToString();
                                                            }

                                                            sqlConn.Close();
                                                        }

                                                        setrow["ITEMSSPECIAL"] = (double.Parse(setrow["ITEMS"].ToString()) / quantityofset);
                                                        setrow["BOID"] = partBOID;
                                                        bo_part_lines.ImportRow(setrow);
                                                    }
                                                    else
                                                    {
                                                        continue;
                                                    }
                                                }
                                                //converting parts (sets) lines normal to lines special
                                                foreach (var part in bo_part_lines.Rows)
                                                {
                                                    double itemsspecialADD = 0;
                                                    // Each part's set count must equal that of the first
                                                    // part row of its set, following the same worked
                                                    // example as above.
                                                    itemsspecialADD = double.Parse(bo_part_lines.AsEnumerable().Where(x => x["SETID"].ToString() == ((DataRow)part)["SETID"].ToString()).First()["ITEMSSPECIAL"].ToString());
                                                    using (SqlConnection sqlConn = new Connection().MobileConnection())
                                                    {
                                                        SqlCommand command = new SqlCommand();
                                                        command.Connection = sqlConn;
                                                        command.CommandText = "Select count(*) from setsto where setid=@setid and active=1";
                                                        command.Parameters.Add(new SqlParameter("@setid",
                                                            ((DataRow)part)["SETID"].ToString()));
                                                        sqlConn.Open();
                                                        var parts_count = int.Parse(command.ExecuteScalar().ToString());
                                                        sqlConn.Close();

                                                        var parts_in_ret_lines = bo_part_lines.Rows.OfType<DataRow>()
                                                            .Count(x => x["SETID"].ToString() ==
                                                                        ((DataRow)part)["SETID"].ToString());
                                                        // Missing active parts in the open lines add a
                                                        // backorder message naming the set.
                                                        if (parts_count != parts_in_ret_lines)
                                                        {
                                                            command.CommandText =
                                                                "Select code + ' - ' + notes as DESCR from sto where id=@setid";
                                                            sqlConn.Open();
                                                            string sdescr = command.ExecuteScalar().ToString();
                                                            sqlConn.Close();
                                                            bo_validation = bo_validation + "(BackOrder)Λείπουν κομμάτια από το σετ-είδος " +
                                                                         sdescr +
                                                                         Environment.NewLine;
                                                        }

                                                        if (itemsspecialADD !=
                                                            double.Parse(((DataRow)part)["ITEMSSPECIAL"].ToString()))
                                                        {
                                                            command.CommandText =
                                                                "Select code + ' - ' + notes as DESCR from sto where id=@setid";
                                                            sqlConn.Open();
                                                            string sdescr = command.ExecuteScalar().ToString();
                                                            sqlConn.Close();
                                                            bo_validation = bo_validation +
                                                                         "(BackOrder)Δεν είναι σωστές οι ποσότητες στα κομμάτια του είδους-σετ " +
                                                                         sdescr +
                                                                         Environment.NewLine;
                                                        }
                                                    }
                                                }

                                                // When valid, the plain open lines are taken first,
                                                // then one row per set with ITEMS holding the set
                                                // count and STOID holding the set item.
                                                if (string.IsNullOrEmpty(bo_validation))
                                                {
                                                    foreach (DataRow line in bo_normalitems)
                                                    {
                                                        bo_lines.ImportRow(line);
                                                    }

                                                    foreach (var part in bo_part_lines.Rows)
                                                    {
                                                        if (bo_lines.AsEnumerable().Count(x =>
                                                                x["SETID"].ToString() ==
                                                                ((DataRow)part)["SETID"].ToString()) == 0)
                                                        {
                                                            ((DataRow)part)["ITEMS"] = ((DataRow)part)["ITEMSSPECIAL"];
                                                            ((DataRow)part)["ITEMSSPECIAL"] = 0;
                                                            ((DataRow)part)["STOID"] = ((DataRow)part)["SETID"];
                                                            bo_lines.ImportRow(((DataRow)part));
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // A backorder validation error skips the document
                                                    // with continue. The order, its lines and the SENT
                                                    // update written above remain, and this document is
                                                    // not printed.
                                                    SetError.NewError("SyncWMSComInvoice", bo_validation + "\nWDOCID: " + dr["ID"]?.ToString(), bo_validation);
                                                    continue;
                                                }


                                                // A backorder is written only when at least one open
                                                // line remains after folding.
                                                if (bo_lines.Rows.Count > 0)
                                                {
                                                    // backOrderGUID identifies the backorder header, its
                                                    // lines, and the link written onto the parent below.
                                                    string backOrderGUID = Guid.NewGuid().ToString();

                                                    #region INSERT BACKORDER

                                                    using (SqlConnection sqlConnBO = new Connection().BackOfficeConnection())
                                                    {
                                                        using (SqlCommand command = new SqlCommand())
                                                        {
                                                            command.Connection = sqlConnBO;
                                                            // The backorder header carries the same fields as
                                                            // the order header, plus BackOrder = 1, and is
                                                            // written with status 1.
                                                            command.CommandText =
                                                                @"INSERT INTO z_org_DOC ([gxID], [gxCustID], [gxCreateUserid], [gxUpdateUserid], [gxCreditUserid], [gxStatus], [gxInsertDate], [gxLastUpdateDate], [gxtotalvalue], [gxPytmID], [gxMeroID], [gxShipID], [gxWorkerID], [gxComments], [gxInvComments], [gxVoucher], [gxFlag1], [gxFlag2], [isCCPrinted], [isSTUPrinted], [isDeleted],[IsFromMetasximatismo],[BackOrder])  values (@gxID, @gxCustID, @gxCreateUserid, @gxUpdateUserid, @gxCreditUserid, @gxStatus, @gxInsertDate, @gxLastUpdateDate, @gxtotalvalue, @gxPytmID, @gxMeroID, @gxShipID, @gxWorkerID, @gxComments, @gxInvComments, @gxVoucher, @gxFlag1, @gxFlag2, @isCCPrinted, @isSTUPrinted, @isDeleted,1,1)";
                                                            command.Parameters.Add(new SqlParameter("@gxID", backOrderGUID.ToLower()));
                                                            command.Parameters.Add(new SqlParameter("@gxCustID", gxTrdrID.ToLower()));

                                                            command.Parameters.Add(new SqlParameter("@gxUpdateUserid", DBNull.Value));
                                                            if (dt_pdocGalaxy != null && dt_pdocGalaxy.Rows.Count > 0 && !string.IsNullOrEmpty(dt_pdocGalaxy.Rows[0]["gxCreditUserid"].ToString()))
                                                            {
                                                                command.Parameters.Add(new SqlParameter("@gxCreditUserid", dt_pdocGalaxy.Rows[0]["gxCreditUserid"].ToString().ToLower()));
                                                            }
                                                            else
                                                            {
                                                                command.Parameters.Add(new SqlParameter("@gxCreditUserid", DBNull.Value));
                                                            }

                                                            if (dt_pdocGalaxy != null && dt_pdocGalaxy.Rows.Count > 0 && !string.IsNullOrEmpty(dt_pdocGalaxy.Rows[0]["gxCreateUserid"].ToString()))
                                                            {
                                                                command.Parameters.Add(new SqlParameter("@gxCreateUserid", dt_pdocGalaxy.Rows[0]["gxCreateUserid"].ToString().ToLower()));
                                                            }
                                                            else
                                                            {
                                                                // Uses the same fixed creator GUID fallback as the
                                                                // order header.
                                                                command.Parameters.Add(new SqlParameter("@gxCreateUserid", "A3D8FAEF-D90A-4F9D-B79E-548E2857800B".ToLower()));
                                                            }

                                                            command.Parameters.Add(new SqlParameter("@gxStatus", "1"));
                                                            command.Parameters.Add(new SqlParameter("@gxInsertDate", DateTime.Now));
                                                            command.Parameters.Add(new SqlParameter("@gxLastUpdateDate", DateTime.Now));
                                                            // Uses the same WDOC total as the order, not a total
                                                            // of the backorder's own lines.
                                                            command.Parameters.Add(new SqlParameter("@gxtotalvalue", decimal.Parse(dr["TOTALVALUE"].ToString())));
                                                            command.Parameters.Add(new SqlParameter("@gxPytmID", dt_pdocGalaxy != null && dt_pdocGalaxy.Rows.Count != 0 && !string.IsNullOrEmpty(dt_pdocGalaxy.Rows[0]["gxPytmID"].ToString()) ? dt_pdocGalaxy.Rows[0]["gxPytmID"].ToString().ToLower() : (object)DBNull.Value));
                                                            command.Parameters.Add(new SqlParameter("@gxMeroID", dt_pdocGalaxy != null && dt_pdocGalaxy.Rows.Count != 0 && !string.IsNullOrEmpty(dt_pdocGalaxy.Rows[0]["gxMeroID"].ToString()) ? dt_pdocGalaxy.Rows[0]["gxMeroID"].ToString().ToLower() : (object)DBNull.Value));
                                                            command.Parameters.Add(new SqlParameter("@gxShipID", dt_pdocGalaxy != null && dt_pdocGalaxy.Rows.Count != 0 && !string.IsNullOrEmpty(dt_pdocGalaxy.Rows[0]["gxShipID"].ToString()) ? dt_pdocGalaxy.Rows[0]["gxShipID"].ToString().ToLower() : (object)DBNull.Value));
                                                            command.Parameters.Add(new SqlParameter("@gxWorkerID", !string.IsNullOrEmpty(dr["SLMBOID"].ToString()) ? dr["SLMBOID"].ToString().ToLower() : (object)DBNull.Value));
                                                            command.Parameters.Add(new SqlParameter("@gxComments", !string.IsNullOrWhiteSpace(dr["NOTES"].ToString()) ? dr["NOTES"].ToString() : (object)DBNull.Value));
                                                            command.Parameters.Add(new SqlParameter("@gxInvComments", dt_pdocGalaxy != null && dt_pdocGalaxy.Rows.Count != 0 ? dt_pdocGalaxy.Rows[0]["gxInvComments"].ToString().ToLower() : (object)DBNull.Value));
                                                            command.Parameters.Add(new SqlParameter("@gxVoucher", dt_pdocGalaxy != null && dt_pdocGalaxy.Rows.Count != 0 ? dt_pdocGalaxy.Rows[0]["gxVoucher"].ToString().ToLower() : (object)DBNull.Value));
                                                            // Unlike the order header, gxFlag1 is copied from
                                                            // the parent without mapping, or set to 0 when there
                                                            // is no parent row.
                                                            command.Parameters.Add(new SqlParameter("@gxFlag1", dt_pdocGalaxy != null && dt_pdocGalaxy.Rows.Count != 0 ? dt_pdocGalaxy.Rows[0]["gxFlag1"].ToString() : "0"));
                                                            command.Parameters.Add(new SqlParameter("@gxFlag2", "0"));
                                                            command.Parameters.Add(new SqlParameter("@isCCPrinted", false));
                                                            command.Parameters.Add(new SqlParameter("@isSTUPrinted", false));
                                                            command.Parameters.Add(new SqlParameter("@isDeleted", false));
                                                            sqlConnBO.Open();
                                                            command.ExecuteNonQuery();
                                                            sqlConnBO.Close();
                                                        }

                                                        #region SERORDER_LINES

                                                        // Backorder line numbering starts again at 1.
                                                        int iRowIndex = 0;
                                                        foreach (DataRow rowLines in bo_lines.Rows)
                                                        {
                                                            iRowIndex += 1;
                                                            Boolean hasDiscountApplied = false;
                                                            decimal mdd = default(decimal);


                                                            #region GET MDD AND SETS 

                                                            // Backorder lines match a parent line by item ID and
                                                            // equal price rather than by NOTES2. decimal.Parse
                                                            // throws on an empty price on either side.
                                                            if (dt_linesPDODGalaxy != null && dt_linesPDODGalaxy.Rows.Count > 0)
                                                            {
                                                                DataRow row = dt_linesPDODGalaxy.AsEnumerable()
                                                                    .FirstOrDefault(item =>
                                                                        item["gxItcpID"].ToString().ToLower()
                                                                            .Equals(rowLines["BOID"].ToString().ToLower()) && decimal.Parse(item["gxPrice"].ToString()) == decimal.Parse(rowLines["PRICE"].ToString()));
                                                                if (row != null)
                                                                {
                                                                    mdd = decimal.Parse(row["GXDISCPERC"].ToString());
                                                                    hasDiscountApplied = Boolean.Parse(row["hasDiscountApplied"].ToString());
                                                                }
                                                            }
                                                            #endregion

                                                            // The backorder quantity is what is still unpicked:
                                                            // ITEMS minus PITEMS, with an empty PITEMS counted
                                                            // as 0. For example, 10 ordered and 7 picked gives
                                                            // 3.
                                                            decimal PITEMS = string.IsNullOrEmpty(rowLines["PITEMS"].ToString()) ? 0 : decimal.Parse(rowLines["PITEMS"].ToString());
                                                            decimal VarTosendItems = decimal.Parse(rowLines["ITEMS"].ToString()) - PITEMS;


                                                            using (SqlCommand command = new SqlCommand())
                                                            {
                                                                command.Connection = sqlConnBO;
                                                                command.CommandText =
                                                                    "INSERT INTO z_org_DOD ([gxID], [gxDocID], [gxNotes], [gxItcpID], [gxAQty], [gxPrice], [GXDISCPERC], [gxnumeric1], [gxnumeric2], [gxnumeric3], [RowIndex], [isDeleted], [hasDiscountApplied])  values(newID(), @gxDocID, @gxNotes, @gxItcpID, @gxAQty, @gxPrice, @GXDISCPERC, 0, 0, 0, @RowIndex, @isDeleted, @hasDiscountApplied);";
                                                                command.Parameters.Add(new SqlParameter("@gxDocID", backOrderGUID));
                                                                command.Parameters.Add(new SqlParameter("@gxNotes", rowLines["NOTES"]));
                                                                command.Parameters.Add(new SqlParameter("@gxItcpID", rowLines["BOID"]));
                                                                // gxAQty carries the open quantity, not ITEMS.
                                                                command.Parameters.Add(new SqlParameter("@gxAQty", VarTosendItems));
                                                                // A blank price becomes NULL, just as for the order
                                                                // lines.
                                                                command.Parameters.Add(new SqlParameter("@gxPrice", string.IsNullOrWhiteSpace(rowLines["PRICE"].ToString()) ? (object)DBNull.Value : decimal.Parse(rowLines["PRICE"].ToString())));
                                                                command.Parameters.Add(new SqlParameter("@GXDISCPERC", mdd));
                                                                command.Parameters.Add(new SqlParameter("@RowIndex", iRowIndex));
                                                                command.Parameters.Add(new SqlParameter("@isDeleted", false));
                                                                command.Parameters.Add(new SqlParameter("@hasDiscountApplied", hasDiscountApplied));
                                                                using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                                                {
                                                                    DataTable dt_temp = new DataTable();
                                                                    adapter.Fill(dt_temp);
                                                                }
                                                            }
                                                        }
                                                        #endregion
                                                    }

                                                    #endregion

                                                    // Links the parent back-office document to its
                                                    // backorder through ToBackOrderID.
                                                    using (SqlConnection sqlConnBO = new Connection().BackOfficeConnection())
                                                    {
                                                        using (SqlCommand command = new SqlCommand())
                                                        {
                                                            command.Connection = sqlConnBO;
                                                            command.CommandText =
                                                                "Update z_org_doc set ToBackOrderID=@ToBackOrderID where GXID=@PBOID;";
                                                            command.Parameters.Add(new SqlParameter("@ToBackOrderID", backOrderGUID));
                                                            command.Parameters.Add(new SqlParameter("@PBOID", convertID));
                                                            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                                            {
                                                                DataTable dt_temp = new DataTable();
                                                                adapter.Fill(dt_temp);
                                                            }
                                                        }
                                                    }
                                                }

                                            }
                                            #endregion

                                            // Prints only when the series setting names a printer.
                                            // A form ending in .rpt goes through Crystal Reports;
                                            // any other file is treated as a DevExpress layout
                                            // from the same folder.
                                            if (!string.IsNullOrEmpty(dr["Printer"].ToString()))
                                            {
                                                if (dr["PrintForm"].ToString().EndsWith(".rpt"))
                                                {
                                                    try
                                                    {
                                                        DiskFileDestinationOptions dfd = new DiskFileDestinationOptions();
                                                        HTMLFormatOptions htmlFormatoptions = new HTMLFormatOptions();
                                                        ReportDocument doc_report = new ReportDocument();

                                                        // The form path is the application base directory,
                                                        // then CrystalReports, then the configured file
                                                        // name.
                                                        doc_report.Load(AppDomain.CurrentDomain.BaseDirectory + @"CrystalReports\" + dr["PrintForm"].ToString());
                                                        DataTable dt_ConnectionGalaxy = new DataTable();

                                                        // Uses the first row of the GalaxyConnection
                                                        // settings table.
                                                        DataRow row_ConnectionGalaxy = ReadXml.Connection.Tables["GalaxyConnection"].Rows[0];
                                                        // The report logs on with the trimmed user and
                                                        // password from that settings row.
                                                        doc_report.SetDatabaseLogon(row_ConnectionGalaxy["UserID"].ToString().Trim(), row_ConnectionGalaxy["Password"].ToString().Trim());
                                                        // The first report parameter receives the new
                                                        // order's ID.
                                                        doc_report.SetParameterValue(0, newOrderID);
                                                        ExportOptions docExpOpt = doc_report.ExportOptions;
                                                        docExpOpt.ExportDestinationType = ExportDestinationType.DiskFile;
                                                        docExpOpt.ExportFormatType = ExportFormatType.PortableDocFormat;
                                                        docExpOpt.FormatOptions = htmlFormatoptions;
                                                        // The printer name comes from the PrintersNicknames
                                                        // entry of the series setting.
                                                        doc_report.PrintOptions.PrinterName = dr["Printer"].ToString();
                                                        // Prints PrintCopies copies, collated; the page
                                                        // range 0 to 0 prints all pages. int.Parse throws on
                                                        // an empty PrintCopies, and the catch below handles
                                                        // it.
                                                        doc_report.PrintToPrinter(Int32.Parse(dr["PrintCopies"].ToString()), true, 0, 0);

                                                        doc_report.Close();
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        // A print failure is logged with the WDOC ID. The
                                                        // document is already marked sent, so it is not
                                                        // printed again on a later run.
                                                        SetError.NewError("PrintWMSComInvoice", ex + "\nWDOCID: " + dr["ID"]?.ToString(), ex.Message);

                                                    }
                                                }
                                                else
                                                {
                                                    // int.Parse runs here, before PrintDevexpress's own
                                                    // try, so an empty PrintCopies ends up in this
                                                    // document's outer catch.
                                                    PrintDevexpress(AppDomain.CurrentDomain.BaseDirectory + @"CrystalReports\" + dr["PrintForm"].ToString(), dr["Printer"].ToString(), newOrderID, int.Parse(dr["PrintCopies"].ToString()));
                                                }
                                            }

                                        }
                                        catch (Exception exc)
                                        {
                                            // Logs the failure with the WDOC ID. Whether the
                                            // document is retried depends on whether its SENT
                                            // update had already run.
                                            Console.WriteLine(exc);
                                            SetError.NewError("SyncWMSComInvoice2", exc + "\nWDOCID: " + dr["ID"]?.ToString(), exc.Message);
                                        }
                                    }
                                    else
                                    {
                                        // No open parent lines, so no new order is created. The
                                        // document is marked sent with the parent's BOCODE copied
                                        // onto it, and the parent's back-office flag and worker
                                        // are updated.
                                        try
                                        {
                                            string firstDocGalaxyID = string.Empty;
                                            string firstDocGalaxyStatus = string.Empty;

                                            using (SqlConnection sqlConnMobile = new Connection().MobileConnection())
                                            {
                                                if (!MergeWDocs)
                                                {
                                                    using (SqlCommand command = new SqlCommand())
                                                    {
                                                        command.Connection = sqlConnMobile;
                                                        // BOCODE is copied from the parent through a
                                                        // subquery; without a parent, the subquery yields
                                                        // NULL.
                                                        command.CommandText =
                                                            "Update WDOC set SENT=1,BOCODE=(select bocode from wdoc where id=@pdocid) where ID=@ID;";
                                                        command.Parameters.Add(new SqlParameter("@ID", dr["ID"]));
                                                        command.Parameters.Add(new SqlParameter("@pdocid", dr["PDOCID"]));
                                                        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                                        {
                                                            DataTable dt_temp = new DataTable();
                                                            adapter.Fill(dt_temp);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    using (SqlCommand command = new SqlCommand())
                                                    {
                                                        command.Connection = sqlConnMobile;
                                                        // Merged case: every child of the parent is marked
                                                        // sent in a single statement.
                                                        command.CommandText =
                                                            "Update WDOC set SENT=1,BOCODE=(select bocode from wdoc where id=@pdocid) where pdocid=@pdocid;";
                                                        command.Parameters.Add(new SqlParameter("@pdocid", dr["PDOCID"]));
                                                        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                                        {
                                                            DataTable dt_temp = new DataTable();
                                                            adapter.Fill(dt_temp);
                                                        }
                                                    }
                                                }
                                                using (SqlCommand command = new SqlCommand())
                                                {
                                                    command.Connection = sqlConnMobile;
                                                    // firstDocGalaxyID is the parent's BOID, or empty
                                                    // when there is none.
                                                    command.CommandText = "select boid from wdoc where id=@FirstID;";
                                                    command.Parameters.Add(new SqlParameter("@FirstID", dr["PDOCID"]));
                                                    sqlConnMobile.Open();
                                                    object result = null;
                                                    result = command.ExecuteScalar();
                                                    if (result != null)
                                                    {
                                                        firstDocGalaxyID = result.ToString();
                                                    }
                                                    sqlConnMobile.Close();
                                                }
                                            }

                                            if (!string.IsNullOrEmpty(firstDocGalaxyID))
                                            {
                                                using (SqlConnection sqlConnBO = new Connection().BackOfficeConnection())
                                                {
                                                    using (SqlCommand command = new SqlCommand())
                                                    {
                                                        command.Connection = sqlConnBO;
                                                        // Reads the parent's current gxFlag1 so that it can
                                                        // be mapped below.
                                                        command.CommandText =
                                                            "select gxFlag1 from z_org_doc where GXID=@PBOID;";
                                                        command.Parameters.Add(new SqlParameter("@PBOID",
                                                            firstDocGalaxyID));
                                                        sqlConnBO.Open();
                                                        object result = null;
                                                        result = command.ExecuteScalar();
                                                        if (result != null)
                                                        {
                                                            firstDocGalaxyStatus = result.ToString();
                                                        }

                                                        sqlConnBO.Close();

                                                    }
                                                }
                                            }

                                            // Same mapping as for new orders: 0 to 3, 1 to 4, 2 to
                                            // 5. Other values are kept, and an empty value is
                                            // written as 3.
                                            if (firstDocGalaxyStatus == "0")
                                            {
                                                firstDocGalaxyStatus = "3";
                                            }
                                            else if (firstDocGalaxyStatus == "1")
                                            {
                                                firstDocGalaxyStatus = "4";
                                            }
                                            else if (firstDocGalaxyStatus == "2")
                                            {
                                                firstDocGalaxyStatus = "5";
                                            }

                                            // This update runs even when firstDocGalaxyID is
                                            // empty, in which case it binds an empty string as the
                                            // GXID to match.
                                            using (SqlConnection sqlConnBO = new Connection().BackOfficeConnection())
                                            {
                                                using (SqlCommand command = new SqlCommand())
                                                {
                                                    command.Connection = sqlConnBO;
                                                    command.CommandText =
                                                        @"Update z_org_doc set gxflag1=@gxflag1,gxWorkerID=@gxWorkerID where GXID=@PBOID;";
                                                    command.Parameters.Add(new SqlParameter("@gxflag1", !string.IsNullOrEmpty(firstDocGalaxyStatus) ? firstDocGalaxyStatus : "3"));
                                                    command.Parameters.Add(new SqlParameter("@PBOID", firstDocGalaxyID));
                                                    // The worker is updated from this document's
                                                    // salesman, or set to NULL when there is none.
                                                    command.Parameters.Add(new SqlParameter("@gxWorkerID", !string.IsNullOrEmpty(dr["SLMBOID"].ToString()) ? dr["SLMBOID"].ToString().ToLower() : (object)DBNull.Value));
                                                    using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                                    {
                                                        DataTable dt_temp = new DataTable();
                                                        adapter.Fill(dt_temp);
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception exc)
                                        {
                                            Console.WriteLine(exc);
                                            SetError.NewError("SyncWMSComInvoice2", exc + "\nWDOCID: " + dr["ID"]?.ToString(), exc.Message);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Per-document catch for anything outside the two inner tries,
                                    // such as line loading or the packaging checks.
                                    Console.WriteLine(ex);
                                    SetError.NewError("SyncWMSComInvoice", ex, ex.Message);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            SetError.NewError("SyncWMSComInvoice3", ex, ex.Message);
                        }

                        return;
                    });
                    // Cleared after the task ends, so the next call can run.
                    isWMSComInvoiceBusy = false;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                SetError.NewError("SyncWMSComInvoice4", e, e.Message);
                isWMSComInvoiceBusy = false;
            }
        }

        /// <summary>
        /// Posts unsent documents of type 2 as item entries through the remote client, then marks
        /// each one sent and can print it. Lines of all documents are first loaded into one table.
        /// Each document is then built into a dataset of header, trade entry and lines, posted, and
        /// its back-office code written back. A document whose BOID is already set is not posted
        /// again, and its stored IDs are reused for the remaining steps.
        /// </summary>
        public static async void SyncWMSItemInvoice()
        {
            try
            {
                if (!isWMSItemInvoiceBusy)
                {
                    isWMSItemInvoiceBusy = true;
                    await Task.Run(() => {
                        try
                        {
                            DataSet dt_itemInvoices = new DataSet();
                            DataTable galaxyConn = ReadXml.Galaxy;
                            using (SqlConnection sqlConn = new Connection().MobileConnection())
                            {
                                using (SqlCommand command = new SqlCommand())
                                {
                                    command.Connection = sqlConn;
                                    // Loads unsent, non-deleted type-2 documents whose type is
                                    // marked SyncToBO. The query also brings the back-office IDs
                                    // of the salesman, source and target warehouse and their
                                    // branches, plus the print settings of the active series. The
                                    // second warehouse is optional through left joins, while the
                                    // salesman and first warehouse are required.
                                    command.CommandText = "Select wd.*, wsed.BODOTID as DotBOID ,wsed.BOSERID as SerBOID , s.NAME as SlmName,wsed.PrintForm,wsed.PrinterNicknameID,WSED.PrintCopies,pn.Printer, s.BOID as SlmBOID, w.BOID as WarBOID, w2.BOID as WarBOID2, b.BOID as BraBOID, b2.BOID as BraBOID2 From WDOC wd inner Join SLM s on s.ID = wd.SLMID inner join WAR w on w.ID = wd.WARID left join WAR w2 on w2.ID = wd.WARID2 inner join WDOT on WDOT.ID = wd.WDOTID inner join WSER on wd.WSERID = WSER.ID inner join wsed on wsed.WSERID = wser.id and wsed.wdotid = wdot.id and wsed.active=1 left join PrintersNicknames pn on pn.ID = wsed.PrinterNicknameID inner join Bra b on b.id = w.braid  left join Bra b2 on b2.id = w2.braid where wd.Sent = 0 and wdot.Type = 2 and wd.deleted=0 and wdot.SyncToBO = 1";
                                    using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                    {
                                        DataTable dt_WDOC = new DataTable
                                        {
                                            TableName = "WDOC"
                                        };
                                        adapter.Fill(dt_WDOC);
                                        // As above, a duplicated document ID from the series join
                                        // makes this key assignment throw, ending the run in the
                                        // outer catch.
                                        dt_WDOC.PrimaryKey = new DataColumn[] { dt_WDOC.Columns["ID"] };
                                        dt_itemInvoices.Tables.Add(dt_WDOC);
                                    }
                                }

                                // One table collects the lines of every loaded document, because
                                // Fill appends to a table that already has rows. The lines are
                                // split back out per document later, by WDOCID.
                                DataTable dt_WDOD = new DataTable();
                                foreach (DataRow dr_wdoc in dt_itemInvoices.Tables["WDOC"].Rows)
                                {
                                    // Reuses the outer connection, which is never opened
                                    // explicitly; each Fill opens and closes it.
                                    using (SqlCommand command = new SqlCommand())
                                    {
                                        command.Connection = sqlConn;
                                        command.CommandText =
                                            "select d.*,s.BOID from WDOD as d inner join sto as s on d.STOID = s.ID Where WDOCID=@WDOCID order by d.id";
                                        // Unlike customer documents, no deleted or quantity filter
                                        // is applied, so every line of the document is sent.
                                        command.Parameters.Add(new SqlParameter("@WDOCID", dr_wdoc["ID"]));
                                        using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                        {
                                            dt_WDOD.TableName = "WDOD";
                                            adapter.Fill(dt_WDOD);
                                        }
                                    }
                                }
                                dt_WDOD.PrimaryKey = new DataColumn[] { dt_WDOD.Columns["ID"] };
                                dt_itemInvoices.Tables.Add(dt_WDOD);
                            }
                            DataTable dt_wdoc = new DataTable();
                            DataTable dt_wdod = new DataTable();
                            dt_wdoc = dt_itemInvoices.Tables["WDOC"];
                            dt_wdod = dt_itemInvoices.Tables["WDOD"];
                            // Each document has its own try, so a failure is logged with its WDOC
                            // ID and the remaining documents go on.
                            foreach (DataRow dr in dt_wdoc.Rows)
                            {
                                try
                                {
                                    // Creates a fresh remote client per document, built from a
                                    // cookie of a new channel and disposed when the document is
                                    // done. Check is called before any other use.
                                    using (lormetroClient myClient = lormetroClient.GetInstance(lormetroClient.GetCookie(new Connection().InitSLChannel())))
                                    {
                                        myClient.Check();
                                        int index = dt_wdoc.Rows.IndexOf(dr);
                                        // mobileUID identifies the item entry, and newInvoiceID
                                        // identifies the trade entry it hangs off. Both are new
                                        // GUIDs unless the document already carries a BOID.
                                        string mobileUID = Guid.NewGuid().ToString();
                                        string newInvoiceID = Guid.NewGuid().ToString();
                                        string strMessage = string.Empty;
                                        // An empty BOID means the document has not been posted
                                        // yet, so it is built and posted. BOID is written only
                                        // after a successful post, so a failed post leaves the
                                        // document to be built again, with new GUIDs, on the next
                                        // run.
                                        if (string.IsNullOrWhiteSpace(dr["BOID"].ToString()))
                                        {
                                            DataSet ds_ItemEntryType = new DataSet();
                                            DataSet DS_ItemEntry = new DataSet();
                                            DataSet DataSet1 = new DataSet();
                                            DataSet getInvoice = new DataSet();
                                            DataTable dt1 = new DataTable();

                                            Console.WriteLine("DotBOID:" + dr["DotBOID"].ToString().ToUpper());
                                            // Fetches the back-office entry type for the series'
                                            // DotBOID. Its first gxItemEntryType row supplies
                                            // gxItetID.
                                            ds_ItemEntryType = myClient.DbGetMasterByID("Galaxy.ITEMENTRYTYPE", dr["DotBOID"].ToString().ToUpper());
                                            foreach (var table in ds_ItemEntryType.Tables)
                                            {
                                                Console.WriteLine(((DataTable)table).TableName);
                                            }
                                            Console.WriteLine("ItemEntryTables= " + ds_ItemEntryType.Tables.Count.ToString());
                                            // DbNewMaster returns an empty dataset shaped for an
                                            // item entry. Tables[0] is used as the entry header,
                                            // and gxTradeEntry and gxItemEntryLines are filled by
                                            // name.
                                            DS_ItemEntry = myClient.DbNewMaster("Galaxy.ItemEntry");

                                            DataRow row;
                                            row = DS_ItemEntry.Tables[0].NewRow();
                                            // The entry header's gxID is mobileUID, and gxTentID
                                            // points it at the trade entry.
                                            row["gxID"] = mobileUID;
                                            row["gxTentID"] = newInvoiceID;
                                            row["gxItetID"] = ds_ItemEntryType.Tables["gxItemEntryType"].Rows[0]["gxID"].ToString().ToLower();
                                            // Source and target company and warehouse; blank
                                            // values become DBNull.
                                            row["GXCMPSID1"] = !string.IsNullOrWhiteSpace(dr["BraBOID"].ToString()) ? dr["BraBOID"].ToString().ToLower() : (object)DBNull.Value;
                                            row["GXWRHSID1"] = !string.IsNullOrWhiteSpace(dr["WarBOID"].ToString()) ? dr["WarBOID"].ToString().ToLower() : (object)DBNull.Value;
                                            row["GXCMPSID2"] = !string.IsNullOrWhiteSpace(dr["BraBOID2"].ToString()) ? dr["BraBOID2"].ToString().ToLower() : (object)DBNull.Value;
                                            row["GXWRHSID2"] = !string.IsNullOrWhiteSpace(dr["WarBOID2"].ToString()) ? dr["WarBOID2"].ToString().ToLower() : (object)DBNull.Value;
                                            // The header row is added before the trade entry and
                                            // the lines, which refer to it by ID.
                                            DS_ItemEntry.Tables[0].Rows.Add(row);


                                            row = DS_ItemEntry.Tables["gxTradeEntry"].NewRow();
                                            // The trade entry's own ID is newInvoiceID,
                                            // lowercased.
                                            row["gxID"] = newInvoiceID.ToLower();
                                            // The trade entry carries the document date plus the
                                            // custom string, number, date and flag fields, with
                                            // each blank one written as DBNull.
                                            row["gxTradeDate"] = dr["CDATE"];
                                            row["gxStringField1"] = string.IsNullOrWhiteSpace(dr["STRING0"].ToString()) ? DBNull.Value : dr["STRING0"];
                                            row["gxStringField2"] = string.IsNullOrWhiteSpace(dr["STRING1"].ToString()) ? DBNull.Value : dr["STRING1"];
                                            row["gxStringField3"] = string.IsNullOrWhiteSpace(dr["STRING2"].ToString()) ? DBNull.Value : dr["STRING2"];
                                            row["gxStringField4"] = string.IsNullOrWhiteSpace(dr["STRING3"].ToString()) ? DBNull.Value : dr["STRING3"];
                                            row["gxStringField5"] = string.IsNullOrWhiteSpace(dr["STRING4"].ToString()) ? DBNull.Value : dr["STRING4"];
                                            row["gxStringField6"] = string.IsNullOrWhiteSpace(dr["STRING5"].ToString()) ? DBNull.Value : dr["STRING5"];
                                            row["gxStringField7"] = string.IsNullOrWhiteSpace(dr["STRING6"].ToString()) ? DBNull.Value : dr["STRING6"];
                                            row["GXFLOATFIELD1"] = string.IsNullOrWhiteSpace(dr["NUMBER0"].ToString()) ? DBNull.Value : dr["NUMBER0"];
                                            row["GXFLOATFIELD2"] = string.IsNullOrWhiteSpace(dr["NUMBER1"].ToString()) ? DBNull.Value : dr["NUMBER1"];
                                            row["GXFLOATFIELD3"] = string.IsNullOrWhiteSpace(dr["NUMBER2"].ToString()) ? DBNull.Value : dr["NUMBER2"];
                                            row["GXFLOATFIELD4"] = string.IsNullOrWhiteSpace(dr["NUMBER3"].ToString()) ? DBNull.Value : dr["NUMBER3"];
                                            row["GXFLOATFIELD5"] = string.IsNullOrWhiteSpace(dr["NUMBER4"].ToString()) ? DBNull.Value : dr["NUMBER4"];
                                            row["GXFLOATFIELD6"] = string.IsNullOrWhiteSpace(dr["NUMBER5"].ToString()) ? DBNull.Value : dr["NUMBER5"];
                                            row["GXFLOATFIELD7"] = string.IsNullOrWhiteSpace(dr["NUMBER6"].ToString()) ? DBNull.Value : dr["NUMBER6"];
                                            row["gxDateField1"] = string.IsNullOrWhiteSpace(dr["DATE0"].ToString()) ? DBNull.Value : dr["DATE0"];
                                            row["gxDateField2"] = string.IsNullOrWhiteSpace(dr["DATE1"].ToString()) ? DBNull.Value : dr["DATE1"];
                                            row["gxDateField3"] = string.IsNullOrWhiteSpace(dr["DATE2"].ToString()) ? DBNull.Value : dr["DATE2"];
                                            row["gxBooleanField1"] = string.IsNullOrWhiteSpace(dr["BOOL0"].ToString()) ? DBNull.Value : dr["BOOL0"];
                                            row["gxBooleanField2"] = string.IsNullOrWhiteSpace(dr["BOOL1"].ToString()) ? DBNull.Value : dr["BOOL1"];
                                            row["gxBooleanField3"] = string.IsNullOrWhiteSpace(dr["BOOL2"].ToString()) ? DBNull.Value : dr["BOOL2"];
                                            row["gxBooleanField4"] = string.IsNullOrWhiteSpace(dr["BOOL3"].ToString()) ? DBNull.Value : dr["BOOL3"];
                                            // Comments use IsNullOrEmpty here, so whitespace-only
                                            // notes are kept.
                                            row["gxComments"] = string.IsNullOrEmpty(dr["NOTES"].ToString()) ? DBNull.Value : dr["NOTES"];




                                            DS_ItemEntry.Tables["gxTradeEntry"].Rows.Add(row);

                                            // Scans every collected line and keeps those whose
                                            // WDOCID equals this document's ID.
                                            foreach (DataRow row_wdod in dt_wdod.Rows)
                                            {
                                                if (row_wdod["WDOCID"].Equals(dr["ID"]))
                                                {
                                                    DataTable dt_item = new DataTable();
                                                    using (SqlConnection sqlConnBO = new Connection().BackOfficeConnection())
                                                    {
                                                        using (SqlCommand command = new SqlCommand())
                                                        {
                                                            command.Connection = sqlConnBO;
                                                            // Maps the line's item BOID to a back-office item
                                                            // ID. Rows[0] throws when nothing matches, dropping
                                                            // the whole document into its catch.
                                                            command.CommandText = "select GXITEMID from GXITEMCOMPANYPROP where gxid=@gxid;";
                                                            command.Parameters.Add(new SqlParameter("@gxid", row_wdod["BOID"].ToString().ToUpper()));
                                                            using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                                            {
                                                                adapter.Fill(dt_item);
                                                            }
                                                        }
                                                    }

                                                    // Loads the item master, whose company-property and
                                                    // item tables provide the IDs, code and description
                                                    // for the line.
                                                    getInvoice = myClient.DbGetMasterByID("Galaxy.Item", dt_item.Rows[0][0].ToString().ToUpper());

                                                    string ltGUID = Guid.NewGuid().ToString();

                                                    row = DS_ItemEntry.Tables["gxItemEntryLines"].NewRow();
                                                    // Each line gets its own GUID and refers to both the
                                                    // trade entry and the item entry.
                                                    row["gxID"] = ltGUID;
                                                    row["gxTentID"] = newInvoiceID;
                                                    row["gxIentID"] = mobileUID;
                                                    row["gxItcpID"] = getInvoice.Tables["gxItemCompanyProp"].Rows[0]["gxid"].ToString().ToLower();
                                                    row["gxItemID"] = getInvoice.Tables["gxItem"].Rows[0]["gxid"].ToString().ToLower();
                                                    // Quantity and price are parsed to double; gxBQty is
                                                    // copied as read, DBNull included.
                                                    row["gxAQty"] = double.Parse(row_wdod["ITEMS"].ToString());
                                                    row["gxBQty"] = row_wdod["ITEMSB"];
                                                    row["gxPrice"] = double.Parse(row_wdod["Price"].ToString());
                                                    // Code and description come from the back-office
                                                    // item, not from the mobile line.
                                                    row["gxItemCode"] = getInvoice.Tables["gxItemCompanyProp"].Rows[0]["gxcode"].ToString();
                                                    row["gxItemDescr"] = getInvoice.Tables["gxItemCompanyProp"].Rows[0]["gxDescription"].ToString();
                                                    // Every line is written as line type 1.
                                                    row["gxLineType"] = 1;
                                                    // Line numbers are positions in the shared line
                                                    // table plus one, so they continue across documents:
                                                    // if the first document had 3 lines, the next
                                                    // document's first line is numbered 4.
                                                    row["gxLineNum"] = dt_wdod.Rows.IndexOf(row_wdod) + 1;
                                                    // Empty line notes become DBNull.
                                                    row["gxComments"] = string.IsNullOrEmpty(row_wdod["NOTES"].ToString()) ? (object)DBNull.Value : row_wdod["NOTES"];

                                                    DS_ItemEntry.Tables["gxItemEntryLines"].Rows.Add(row);
                                                }
                                            }
                                            // Asks the remote side to fill default values into the
                                            // dataset before posting; the returned dataset
                                            // replaces the local one.
                                            DS_ItemEntry = (DataSet)myClient.ExecuteOperation("Galaxy:RemoteExtConnectivity", "FixDefaultValues", new object[] { DS_ItemEntry });

                                            List<int> otherExecPars = new List<int>();
                                            otherExecPars.Add(0);
                                            otherExecPars.Add(5);
                                            // PostItemEntry returns an array whose first item is a
                                            // message and whose second is a dataset. A non-empty
                                            // message is treated as failure below.
                                            object[] results = (object[])myClient.ExecuteOperation("Galaxy:RemoteExtConnectivity", "PostItemEntry", new object[] {
                                                DS_ItemEntry, otherExecPars, true
                                            });
                                            // An empty message means the post succeeded.
                                            strMessage = results[0].ToString();
                                            DataSet ret = (DataSet)results[1];
                                        }
                                        else
                                        {
                                            // Already posted: the stored BOID is reused as the
                                            // item entry ID, and String1 as the trade entry ID.
                                            mobileUID = dr["BOID"].ToString();
                                            newInvoiceID = dr["String1"].ToString();
                                        }

                                        Console.WriteLine("Τέλος");

                                        Console.WriteLine(strMessage.Length);
                                        // A non-empty message is logged and the document is left
                                        // unsent. The ISPRINT and printer steps below still run
                                        // for it.
                                        if (strMessage.Length > 0)
                                        {
                                            Console.WriteLine(strMessage);
                                            SetError.NewError("SyncWMSItemInvoice1", strMessage + "\nWDOCID: " + dr["ID"]?.ToString(), strMessage + "\nWDOCID: " + dr["ID"]?.ToString());
                                        }
                                        else
                                        {
                                            string convertID = "";

                                            #region GET BOCODE
                                            string newDocBOCODE = "";
                                            using (SqlConnection sqlConn = new Connection().BackOfficeConnection())
                                            {
                                                SqlCommand command = new SqlCommand();
                                                command.Connection = sqlConn;
                                                // Reads the trade code of the posted trade entry,
                                                // which becomes the document's BOCODE.
                                                command.CommandText = "SELECT GXTRADECODE FROM GXTRADEENTRY WHERE gxid=@gxid";
                                                command.Parameters.Add(new SqlParameter("@gxid", newInvoiceID));
                                                sqlConn.Open();
                                                // Throws if the trade entry is not found, sending
                                                // the document to its catch before it is marked
                                                // sent.
                                                newDocBOCODE = command.ExecuteScalar().ToString();
                                                sqlConn.Close();
                                            }

                                            #endregion

                                            #region CONVERT TO MOBILEVIEW IS PRINT
                                            using (SqlConnection sqlConn = new Connection().MobileConnection())
                                            {

                                                using (SqlCommand command = new SqlCommand())
                                                {
                                                    command.Connection = sqlConn;
                                                    // Marks the document sent and stores the item entry
                                                    // ID as BOID and the trade code as BOCODE.
                                                    command.CommandText = "Update WDOC set Sent=1,BOCODE=@BOCODE,BOID=@BOID where ID=@ItemInvoiceID;";
                                                    command.Parameters.Add(new SqlParameter("@ItemInvoiceID", dr["ID"]));
                                                    // BOID stores mobileUID, the item entry ID, which
                                                    // the report below also uses as its parameter.
                                                    command.Parameters.Add(new SqlParameter("@BOID", mobileUID));
                                                    command.Parameters.Add(new SqlParameter("@BOCODE", newDocBOCODE));
                                                    using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                                                    {
                                                        DataTable dt_temp = new DataTable();
                                                        adapter.Fill(dt_temp);
                                                    }
                                                }

                                                using (SqlCommand command = new SqlCommand())
                                                {
                                                    command.Connection = sqlConn;
                                                    command.CommandText = "select boid from wdoc where id=@FirstID;";
                                                    command.Parameters.Add(new SqlParameter("@FirstID", dr["PDOCID"]));
                                                    sqlConn.Open();
                                                    object result = null;
                                                    result = command.ExecuteScalar();
                                                    if (result != null)
                                                    {
                                                        convertID = result.ToString();
                                                    }
                                                    
                                                    sqlConn.Close();
                                                }
                                            }
                                            #endregion
                                        }

                                        bool isPrint = false;
                                        // An ISPRINT value of true asks the remote client to print
                                        // the trade entry; a blank value counts as false.
                                        if ((!string.IsNullOrWhiteSpace(dr["ISPRINT"].ToString()) && Boolean.Parse(dr["ISPRINT"].ToString())) || isPrint)
                                        {
                                            myClient.ExecuteOperation("slgServices:orgaaPrintItOut", "PrintOrder", new object[] { newInvoiceID.ToLower() });
                                        }

                                        // Uses the same printer choice as customer documents, with
                                        // the item entry ID as the report parameter.
                                        if (!string.IsNullOrEmpty(dr["Printer"].ToString()))
                                        {
                                            if (dr["PrintForm"].ToString().EndsWith(".rpt"))
                                            {
                                                try
                                                {
                                                    DiskFileDestinationOptions dfd = new DiskFileDestinationOptions();
                                                    HTMLFormatOptions htmlFormatoptions = new HTMLFormatOptions();
                                                    ReportDocument doc_report = new ReportDocument();

                                                    doc_report.Load(AppDomain.CurrentDomain.BaseDirectory + @"CrystalReports\" + dr["PrintForm"].ToString());
                                                    DataTable dt_ConnectionGalaxy = new DataTable();

                                                    DataRow row_ConnectionGalaxy = ReadXml.Connection.Tables["GalaxyConnection"].Rows[0];
                                                    doc_report.SetDatabaseLogon(row_ConnectionGalaxy["UserID"].ToString().Trim(), row_ConnectionGalaxy["Password"].ToString().Trim());
                                                    // The report parameter is the item entry ID, whereas
                                                    // customer documents pass the order ID.
                                                    doc_report.SetParameterValue(0, mobileUID);
                                                    ExportOptions docExpOpt = doc_report.ExportOptions;
                                                    docExpOpt.ExportDestinationType = ExportDestinationType.DiskFile;
                                                    docExpOpt.ExportFormatType = ExportFormatType.PortableDocFormat;
                                                    docExpOpt.FormatOptions = htmlFormatoptions;
                                                    doc_report.PrintOptions.PrinterName = dr["Printer"].ToString();
                                                    doc_report.PrintToPrinter(Int32.Parse(dr["PrintCopies"].ToString()), true, 0, 0);

                                                    doc_report.Close();
                                                }
                                                catch (Exception ex)
                                                {
                                                    SetError.NewError("PrintWMSItemInvoice", ex + "\nWDOCID: " + dr["ID"]?.ToString(), ex.Message);
                                                }
                                            }
                                            else
                                            {

                                                // int.Parse of PrintCopies runs outside
                                                // PrintDevexpress's try, so an empty value lands in
                                                // the document's catch.
                                                PrintDevexpress(AppDomain.CurrentDomain.BaseDirectory + @"CrystalReports\" + dr["PrintForm"].ToString(), dr["Printer"].ToString(), mobileUID, int.Parse(dr["PrintCopies"].ToString()));
                                            }
                                        }

                                    }
                                }
                                catch  (Exception ex)
                                {
                                    // Logs the failure with the WDOC ID. The document stays unsent
                                    // unless its SENT update had already run.
                                    Console.WriteLine(ex);
                                    SetError.NewError("SyncWMSItemInvoice2", ex + "\nWDOCID: " + dr["ID"]?.ToString(), ex.Message);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e);
                            SetError.NewError("SyncWMSItemInvoice3", e, e.Message);
                        }

                        return;
                    });
                    isWMSItemInvoiceBusy = false;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                SetError.NewError("SyncWMSItemInvoice4", e, e.Message);
                isWMSItemInvoiceBusy = false;
            }
        }

        /// <summary>
        /// Returns the BOID of the row with the given ID in the named mobile table. It returns
        /// DBNull when there is no such row or the lookup fails, so the result can go straight into
        /// a SqlParameter.
        /// </summary>
        private static object getBOID(string Table, object ID)
        {
            try
            {
                using (SqlConnection sqlConn = new Connection().MobileConnection())
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = sqlConn;
                    // A table name cannot be passed as a parameter, so it is wrapped in brackets
                    // with any closing bracket doubled, making it a single quoted identifier; STO,
                    // for example, becomes [STO].
                    cmd.CommandText = "Select BOID From [" + Table.Replace("]", "]]") + "] Where ID=@ID;";
                    cmd.Parameters.Add(new SqlParameter("@ID", ID));
                    sqlConn.Open();
                    object BOID = null;
                    BOID = cmd.ExecuteScalar();
                    // No row gives null from ExecuteScalar, which is turned into DBNull here. A
                    // row whose BOID is NULL already comes back as DBNull.
                    if (BOID == null)
                    {
                        BOID = DBNull.Value;
                    }

                    sqlConn.Close();
                    return BOID;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with the table and ID and reported as DBNull, so callers
                // cannot tell a failure apart from a missing row.
                Console.WriteLine(ex);
                SetError.NewError("getBOID", ex, ex.Message + " Table:" + Table + " ID:" + ID);
                return DBNull.Value;
            }
        }

        /// <summary>
        /// Prints a DevExpress report layout to a named printer. The layout's SQL data source is
        /// pointed at the mobile database: the catalog is set directly, while server, user and
        /// password reach Form1_ConfigureDataConnection through the static fields. ID fills the
        /// first report parameter and Copies sets how many copies are printed. Any failure is
        /// logged, not thrown.
        /// </summary>
        public static void PrintDevexpress(string formpath, string printerName, string ID,int Copies)
        {
            try
            {
                DataTable dt_ConnectionMobile = new DataTable();
                // Connection values come from the first row of the MobileConnection settings
                // table.
                DataRow row_ConnectionMobile = ReadXml.Connection.Tables["MobileConnection"].Rows[0];
                XtraReport report = new XtraReport();
                // LoadLayout reads the saved report definition from the given file path.
                report.LoadLayout(formpath);
                // Assumes the layout's data source is a SqlDataSource with SQL Server connection
                // parameters. Any other kind of source or parameters throws here or on the next
                // line and ends in the catch.
                SqlServerConnectionParametersBase parameters = ((SqlDataSource)report.DataSource).Connection.ConnectionParameters as MsSqlConnectionParameters;
                (parameters = ((MsSqlConnectionParameters)parameters)).DatabaseName = row_ConnectionMobile["InitialCatalog"].ToString();
                // These values are stored in static fields because the handler attached below
                // reads them when the report asks for its connection, which happens after this
                // method has set them.
                ServerName = row_ConnectionMobile["DataSource"].ToString();
                DatabaseName = row_ConnectionMobile["InitialCatalog"].ToString();
                // User and password are trimmed, while server and catalog are not.
                UserID = row_ConnectionMobile["UserID"].ToString().Trim();
                Password = row_ConnectionMobile["Password"].ToString().Trim();
                //The report parameters should be set after the DataSourceConnectionParameters configuration. The DataSource is replaced in the ConfigureDataConnection event handler.
                ((SqlDataSource)report.DataSource).ConfigureDataConnection += Form1_ConfigureDataConnection;

                // The report's first parameter receives the document ID.
                report.Parameters[0].Value = ID;
                // Fills the report from its data source, which raises ConfigureDataConnection with
                // the fields set above.
                report.CreateDocument();
                // No print status dialog is shown.
                report.PrintingSystem.ShowPrintStatusDialog = false;
                // Sets the target printer on the report.
                report.PrinterName = printerName;
                // The copy count is applied as printing starts, cast to short.
                report.PrintingSystem.StartPrint += (object s, DevExpress.XtraPrinting.PrintDocumentEventArgs e) =>
                {
                    e.PrintDocument.PrinterSettings.Copies = (short)Copies;
                };

                report.Print("");
            }catch (Exception ex)
            {
                SetError.NewError("PrintDevexpress", ex, ex.Message);
            }
        }

        /// <summary>
        /// Replaces whatever connection the layout carries with SQL Server authentication built
        /// from the static fields, so the saved layout's own connection settings are not used.
        /// </summary>
        static void Form1_ConfigureDataConnection(object sender, ConfigureDataConnectionEventArgs e)
        {
            // Here we changed the 'Integrated Security' parameter of the report data source. 
            e.ConnectionParameters = new MsSqlConnectionParameters(ServerName, DatabaseName, UserID, Password,
                                                                   MsSqlAuthorizationType.SqlServer);
        }
    }
}
