/*
 * Applies document rows to the mobile WST stock table and refreshes per-warehouse item balances in
 * the mobile MBWarehouseBalance table from the back office. UpdateWST reads the document type's
 * rules once: credit/debit flags for a main and an optional second warehouse, plus lot and serial
 * tracking flags. It then adds each row's ITEMS quantity to the matching WST counters, creating a
 * zeroed WST row first when none exists. SyncItemWarehouse runs in the background and is guarded
 * by the shared isWareHouseBalanceBusy flag, so overlapping calls do nothing. For every STO item
 * it asks a back-office function for the balance in each active WAR warehouse, then updates or
 * inserts one MBWarehouseBalance row per item and warehouse pair.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace TalriRel.Functions
{
    partial class PylonSynchronisation
    {
        /// <summary>
        /// Applies each row of a document to the mobile WST stock table. WarID is never read. The
        /// document type (wdot row WDotID) selects the rules. tts via ttsid drives the main
        /// warehouse, and tts via ttsid2 drives WSTOID2. A row with an empty WSTOID is skipped.
        /// Each row must carry WSTOID, LOTID, SNID, ITEMS and WSTOID2 columns. Any failure stops
        /// the remaining rows and is logged and rethrown, so rows already applied stay applied.
        /// </summary>
        public static void UpdateWST(DataTable items, string WarID, string WDotID)
        {
            try
            {
                // Holds the tts flags that drive the main warehouse. Only CREDIT and DEBIT are
                // read later, always from Rows[0], so any row with a WSTOID needs this table to
                // have at least one row.
                DataTable rule = new DataTable();
                // May stay empty when the document type has no ttsid2 or it matches no tts row.
                // The second-warehouse block below then runs for no row.
                DataTable rule2 = new DataTable();
                DataTable rulec = new DataTable();

                bool Lot = false;
                bool Sn = false;

               
                // Each query gets its own connection. SqlDataAdapter.Fill opens a closed
                // connection itself and closes it again, so no Open call is needed here.
                using (SqlConnection conn = new Connections.Connection().MobileConnection())
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = conn;
                    // The subquery resolves the document type to its tts row. A missing wdot row
                    // or a null ttsid leaves rule with no rows.
                    cmd.CommandText = "Select CREDIT,DEBIT,VCREDIT,VDEBIT,COSTPRICE From tts where id=(Select ttsid from wdot where id=@wdotid)";
                    cmd.Parameters.Add(new SqlParameter("@wdotid", WDotID));

                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {
                        da.Fill(rule);
                    }
                }

                using (SqlConnection conn = new Connections.Connection().MobileConnection())
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = conn;
                    cmd.CommandText = "Select CREDIT,DEBIT,VCREDIT,VDEBIT,COSTPRICE From tts where id=(Select ttsid2 from wdot where id=@wdotid)";
                    cmd.Parameters.Add(new SqlParameter("@wdotid", WDotID));

                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {
                        da.Fill(rule2);
                    }
                }

                using (SqlConnection conn = new Connections.Connection().MobileConnection())
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = conn;
                    cmd.CommandText = "Select  CREDIT,DEBIT From ttc where id=(Select ttcid from wdot where id=@wdotid)";
                    cmd.Parameters.Add(new SqlParameter("@wdotid", WDotID));

                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                    {
                        da.Fill(rulec);
                    }
                }

                using (SqlConnection conn = new Connections.Connection().MobileConnection())
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = conn;
                    cmd.CommandText = "Select  ISLOTTRACKING from wdot where id=@wdotid";
                    cmd.Parameters.Add(new SqlParameter("@wdotid", WDotID));

                    // ExecuteScalar needs an explicitly opened connection, unlike Fill above.
                    conn.Open();
                    object res = cmd.ExecuteScalar();
                    // Null (no wdot row) counts as not tracked. A DBNull value turns into an empty
                    // string, which bool.Parse rejects, so that case ends in the catch below.
                    Lot = res != null && bool.Parse(res.ToString());
                    conn.Close();
                }

                using (SqlConnection conn = new Connections.Connection().MobileConnection())
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = conn;
                    cmd.CommandText = "Select  ISSNTRACKING from wdot where id=@wdotid";
                    cmd.Parameters.Add(new SqlParameter("@wdotid", WDotID));

                    conn.Open();
                    object res = cmd.ExecuteScalar();
                    // Same parsing as the lot flag. When both flags are true, the lot key wins for
                    // any row that carries a LOTID.
                    Sn = res != null && bool.Parse(res.ToString());
                    conn.Close();
                }


                foreach (DataRow item in items.Rows)
                {
                    // Rows without a main stock id are skipped completely, including their
                    // second-warehouse part.
                    if (!string.IsNullOrEmpty(item["WSTOID"].ToString()))
                    {
                        // Holds the number of existing WST rows for this row's key. Only the zero
                        // test below reads it.
                        int c = 0;
                        using (SqlConnection conn = new Connections.Connection().MobileConnection())
                        {
                            SqlCommand cmd = new SqlCommand() { Connection = conn };

                            // The key is picked in this order: lot when lot tracking is on and
                            // LOTID is set, else serial when serial tracking is on and SNID is
                            // set, else the untracked row. The count, insert and update steps
                            // below repeat the same three-way test, so they all address the same
                            // WST row. Example: Lot=true, LOTID empty, Sn=true, SNID "S1" uses
                            // wstoid plus SNID=S1.
                            if (Lot && !string.IsNullOrEmpty(item["LOTID"].ToString()))
                            {
                                cmd.CommandText = "Select count(1) from WST where wstoid=@wstoid and lotid=@LOTID";
                                cmd.Parameters.Add(new SqlParameter("@LOTID", item["LOTID"].ToString()));
                            }
                            else if(Sn && !string.IsNullOrEmpty(item["SNID"].ToString()))
                            {
                                cmd.CommandText = "Select count(1) from WST where wstoid=@wstoid and SNID=@SNID";
                                cmd.Parameters.Add(new SqlParameter("@SNID", item["SNID"].ToString()));
                            }
                            else
                            {
                                // Untracked rows are matched only where both lotid and SNID are
                                // null, so a lot or serial row for the same wstoid is never
                                // counted here.
                                cmd.CommandText = "Select count(1) from WST where wstoid=@wstoid and lotid is null and SNID is null";
                            }

                            cmd.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID"].ToString()));
        
                            conn.Open();
                            // count(1) always returns one value, so the scalar here is never null.
                            c = int.Parse(cmd.ExecuteScalar().ToString());
                            conn.Close();
                        }
                        // A fresh row starts with all four counters at zero, so the updates below
                        // can add to them without a null check.
                        if (c == 0)
                        {
                            using (SqlConnection conn = new Connections.Connection().MobileConnection())
                            {
                                SqlCommand cmd = new SqlCommand() { Connection = conn };

                                if (Lot && !string.IsNullOrEmpty(item["LOTID"].ToString()))
                                {
                                    // Stores the LOTID on the new row so later lookups keyed on
                                    // lotid find it.
                                    cmd.CommandText = "insert into WST (WStoid,ICredit,IDebit,VCredit,VDebit,LOTID) values (@wstoid,0,0,0,0,@LOTID)";
                                    cmd.Parameters.Add(new SqlParameter("@LOTID", item["LOTID"].ToString()));
                                }else if(Sn && !string.IsNullOrEmpty(item["SNID"].ToString()))
                                {
                                    cmd.CommandText = "insert into WST (WStoid,ICredit,IDebit,VCredit,VDebit,SNID) values (@wstoid,0,0,0,0,@SNID)";
                                    cmd.Parameters.Add(new SqlParameter("@SNID", item["SNID"].ToString()));
                                }
                                else
                                {
                                    cmd.CommandText = "insert into WST (WStoid,ICredit,IDebit,VCredit,VDebit) values (@wstoid,0,0,0,0)";
                                }

                                cmd.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID"].ToString()));


                                conn.Open();
                                cmd.ExecuteNonQuery();
                                c++;
                                conn.Close();
                            }
                        }

                        // The rule flags come back as bits, whose ToString gives "True" or "False"
                        // for bool.Parse. An empty rule table throws here, at the first row that
                        // has a WSTOID.
                        if (bool.Parse(rule.Rows[0]["CREDIT"].ToString()))
                        {
                            using (SqlConnection conn = new Connections.Connection().MobileConnection())
                            {
                                SqlCommand cmd = new SqlCommand() { Connection = conn };

                                if (Lot && !string.IsNullOrEmpty(item["LOTID"].ToString()))
                                {
                                    // Adds the quantity to the existing credit. Example: ICredit
                                    // 10 and ITEMS 5 gives 15.
                                    cmd.CommandText = "update WST set ICredit=ICredit+@icredit where wstoid=@wstoid and lotid=@LOTID";
                                    cmd.Parameters.Add(new SqlParameter("@LOTID", item["LOTID"].ToString()));
                                }
                                else if(Sn && !string.IsNullOrEmpty(item["SNID"].ToString()))
                                {
                                    cmd.CommandText = "update WST set ICredit=ICredit+@icredit where wstoid=@wstoid and SNID=@SNID";
                                    cmd.Parameters.Add(new SqlParameter("@SNID", item["SNID"].ToString()));
                                }
                                else
                                {
                                    cmd.CommandText = "update WST set ICredit=ICredit+@icredit where wstoid=@wstoid and lotid is null and SNID is null";
                                }

                                cmd.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID"].ToString()));
                                // ITEMS is passed as the raw column object, so its type comes from
                                // the DataTable. A DBNull value is sent as SQL NULL, and adding
                                // NULL to ICredit yields NULL.
                                cmd.Parameters.Add(new SqlParameter("@icredit", item["ITEMS"]));
                                conn.Open();
                                cmd.ExecuteNonQuery();
                                conn.Close();
                            }
                        }

                        // Runs separately from the credit check. When both flags are true, the
                        // same ITEMS value is added to both ICredit and IDebit.
                        if (bool.Parse(rule.Rows[0]["DEBIT"].ToString()))
                        {
                            using (SqlConnection conn = new Connections.Connection().MobileConnection())
                            {
                                SqlCommand cmd = new SqlCommand() { Connection = conn };

                                if (Lot && !string.IsNullOrEmpty(item["LOTID"].ToString()))
                                {
                                    cmd.CommandText = "update WST set IDebit=IDebit+@idebit where wstoid=@wstoid and lotid=@LOTID";
                                    cmd.Parameters.Add(new SqlParameter("@LOTID", item["LOTID"].ToString()));
                                }
                                else if(Sn && !string.IsNullOrEmpty(item["SNID"].ToString()))
                                {
                                    cmd.CommandText = "update WST set IDebit=IDebit+@idebit where wstoid=@wstoid and SNID=@SNID";
                                    cmd.Parameters.Add(new SqlParameter("@SNID", item["SNID"].ToString()));
                                }
                                else
                                {
                                    cmd.CommandText = "update WST set IDebit=IDebit+@idebit where wstoid=@wstoid and lotid is null and SNID is null";
                                }

                                cmd.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID"].ToString()));
                                cmd.Parameters.Add(new SqlParameter("@idebit", item["ITEMS"]));
                                conn.Open();
                                cmd.ExecuteNonQuery();
                                conn.Close();
                            }
                        }

                        // The second warehouse is handled only when the document type resolved a
                        // ttsid2 rule row.
                        if (rule2.Rows.Count > 0)
                        {
                            int c2 = 0;
                            // An empty WSTOID2 skips only the second warehouse; the main-warehouse
                            // updates for this row have already run. Each statement commits on its
                            // own connection, so nothing here rolls them back.
                            if (!string.IsNullOrEmpty(item["WSTOID2"].ToString()))
                            {
                                using (SqlConnection conn = new Connections.Connection().MobileConnection())
                                {
                                    SqlCommand cmd = new SqlCommand() { Connection = conn };
                                    // The second warehouse uses the same LOTID or SNID as the main
                                    // one, so stock moves between warehouses under the same lot or
                                    // serial key.
                                    if (Lot && !string.IsNullOrEmpty(item["LOTID"].ToString()))
                                    {
                                        cmd.CommandText = "Select count(1) from WST where wstoid=@wstoid and lotid=@LOTID";
                                        cmd.Parameters.Add(new SqlParameter("@LOTID", item["LOTID"].ToString()));
                                    }
                                    else if(Sn && !string.IsNullOrEmpty(item["SNID"].ToString()))
                                    {
                                        cmd.CommandText = "Select count(1) from WST where wstoid=@wstoid and SNID=@SNID";
                                        cmd.Parameters.Add(new SqlParameter("@SNID", item["SNID"].ToString()));
                                    }
                                    else
                                    {
                                        cmd.CommandText = "Select count(1) from WST where wstoid=@wstoid and lotid is null and SNID is null";
                                    }
                                    cmd.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID2"].ToString()));
                                    conn.Open();
                                    // c2 follows the same count-then-insert pattern as c, applied
                                    // to WSTOID2.
                                    c2 = int.Parse(cmd.ExecuteScalar().ToString());
                                    conn.Close();
                                }

                                if (c2 == 0)
                                {
                                    using (SqlConnection conn = new Connections.Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand() { Connection = conn };

                                        if (Lot && !string.IsNullOrEmpty(item["LOTID"].ToString()))
                                        {
                                            cmd.CommandText = "insert into WST (WStoid,ICredit,IDebit,VCredit,VDebit,LOTID) values (@wstoid,0,0,0,0,@LOTID)";
                                            cmd.Parameters.Add(new SqlParameter("@LOTID", item["LOTID"].ToString()));
                                        }
                                        else if(Sn && !string.IsNullOrEmpty(item["SNID"].ToString()))
                                        {
                                            cmd.CommandText = "insert into WST (WStoid,ICredit,IDebit,VCredit,VDebit,SNID) values (@wstoid,0,0,0,0,@SNID)";
                                            cmd.Parameters.Add(new SqlParameter("@SNID", item["SNID"].ToString()));
                                        }
                                        else
                                        {
                                            cmd.CommandText = "insert into WST (WStoid,ICredit,IDebit,VCredit,VDebit) values (@wstoid,0,0,0,0)";
                                        }

                                        cmd.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID2"].ToString()));


                                        conn.Open();
                                        cmd.ExecuteNonQuery();
                                        c2++;
                                        conn.Close();
                                    }
                                }

                                // DEBIT is checked before CREDIT here, the reverse of the main
                                // block. Both updates only add to their counters, so the order
                                // does not change the result.
                                if (bool.Parse(rule2.Rows[0]["DEBIT"].ToString()))
                                {
                                    using (SqlConnection conn = new Connections.Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand() { Connection = conn };

                                        if (Lot && !string.IsNullOrEmpty(item["LOTID"].ToString()))
                                        {
                                            cmd.CommandText = "update WST set IDebit=IDebit+@idebit where wstoid=@wstoid and lotid=@LOTID";
                                            cmd.Parameters.Add(new SqlParameter("@LOTID", item["LOTID"].ToString()));
                                        }
                                        else if(Sn && !string.IsNullOrEmpty(item["SNID"].ToString()))
                                        {
                                            cmd.CommandText = "update WST set IDebit=IDebit+@idebit where wstoid=@wstoid and SNID=@SNID";
                                            cmd.Parameters.Add(new SqlParameter("@SNID", item["SNID"].ToString()));
                                        }
                                        else
                                        {
                                            cmd.CommandText = "update WST set IDebit=IDebit+@idebit where wstoid=@wstoid and lotid is null and SNID is null";
                                        }

                                        cmd.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID2"].ToString()));
                                        cmd.Parameters.Add(new SqlParameter("@idebit", item["ITEMS"]));
                                        conn.Open();
                                        cmd.ExecuteNonQuery();
                                        conn.Close();
                                    }

                                }

                                // With both flags set, the second warehouse gets ITEMS added to
                                // both counters, just like the main one.
                                if (bool.Parse(rule2.Rows[0]["CREDIT"].ToString()))
                                {
                                    using (SqlConnection conn = new Connections.Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand() { Connection = conn };

                                        if (Lot && !string.IsNullOrEmpty(item["LOTID"].ToString()))
                                        {
                                            cmd.CommandText = "update WST set ICredit=ICredit+@icredit where wstoid=@wstoid and lotid=@LOTID";
                                            cmd.Parameters.Add(new SqlParameter("@LOTID", item["LOTID"].ToString()));
                                        }
                                        else if(Sn && !string.IsNullOrEmpty(item["SNID"].ToString()))
                                        {
                                            cmd.CommandText = "update WST set ICredit=ICredit+@icredit where wstoid=@wstoid and SNID=@SNID";
                                            cmd.Parameters.Add(new SqlParameter("@SNID", item["SNID"].ToString()));
                                        }
                                        else
                                        {
                                            cmd.CommandText = "update WST set ICredit=ICredit+@icredit where wstoid=@wstoid and lotid is null and SNID is null";
                                        }

                                        cmd.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID2"].ToString()));
                                        cmd.Parameters.Add(new SqlParameter("@icredit", item["ITEMS"]));
                                        conn.Open();
                                        cmd.ExecuteNonQuery();
                                        conn.Close();
                                    }

                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // The error is written to the console and to SetError before being rethrown, so
                // the caller still sees the failure.
                SetError.NewError("UpdateWST", ex, ex.Message);
                throw;
            }
        }


        /// <summary>
        /// Returns to the caller at the first await, and callers cannot await it. When a run is
        /// already in progress the call does nothing; otherwise the work runs on a thread-pool
        /// task.
        /// </summary>
        public static async void SyncItemWarehouse()
        {
            try
            {
                // The check and the set are two steps, and the flag is cleared on every exit path
                // below so the next call can start a new run.
                if (!isWareHouseBalanceBusy)
                {
                    isWareHouseBalanceBusy = true;

                    // All the database work runs inside this task. Its own catch logs errors and
                    // clears the busy flag.
                    await Task.Run(() =>
                    {
                        try
                        {
                            DataTable tbItems = new DataTable();
                            // wb is reused for every item and cleared before each item's balances
                            // are collected.
                            List<Entities.WarehouseBalance> wb = new List<Entities.WarehouseBalance>();

                            using (SqlConnection conn = new Connections.Connection().MobileConnection())
                            {
                                SqlCommand cmd = new SqlCommand();
                                cmd.Connection = conn;
                                // ID keys the mobile balance rows; BOID is the item id sent to the
                                // back-office balance function.
                                cmd.CommandText = "Select ID,BOID from STO";

                                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                {

                                    da.Fill(tbItems);

                                }
                            }

                            // Each STO item is handled on its own. A failure while reading its
                            // balances is logged and the loop goes on to the write step.
                            foreach (DataRow Item in tbItems.Rows)
                            {
                                // ust is set for each collected balance to choose between update
                                // and insert.
                                bool ust = false;

                                try
                                {
                                    DataTable tbRow = new DataTable();
                                    using (SqlConnection conn = new Connections.Connection().MobileConnection())
                                    {
                                        using (SqlCommand cmd = new SqlCommand())
                                        {
                                            cmd.Connection = conn;
                                            // The warehouse list is re-read for every item.
                                            // Sorting by code fixes the order that drives
                                            // WAREHOUSENUMBER on insert.
                                            cmd.CommandText = "Select ID,NOTES as DESCRIPTION,BOID from WAR where active=1 order by code";

                                            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                            {
                                                da.Fill(tbRow);
                                            }
                                        }
                                    }

                                    #region Update Rows

                                    // The settings table supplies the company id from its first
                                    // row. If it has no rows, the failure is caught by the
                                    // per-item catch.
                                    DataTable tbgalaxy = global::TalriRel.Settings.ReadXml.Galaxy;

                                    // One back-office connection serves all warehouse queries for
                                    // this item. Each Fill opens and closes it.
                                    using (SqlConnection conn = new Connections.Connection().BackOfficeConnection())
                                    {
                                        // If a balance query fails partway, wb keeps the balances
                                        // collected before the failure, and the write section
                                        // still stores them.
                                        wb.Clear();

                                        foreach (DataRow row5 in tbRow.Rows)
                                        {
                                            using (SqlCommand cmd = new SqlCommand())
                                            {

                                                cmd.Connection = conn;
                                                // The scalar function returns the item's balance for
                                                // one site as of the current server time, one call
                                                // per active warehouse.
                                                cmd.CommandText = @" select [dbo].[z_org_GETITEM_balance_site](@ItemID,@CompID,@WarID,GetDate()); ";

                                                cmd.Parameters.Add(new SqlParameter("@ItemID", Item["BOID"].ToString()));
                                                cmd.Parameters.Add(new SqlParameter("@CompID", tbgalaxy.Rows[0]["CompanyID"].ToString()));
                                                // The back-office warehouse id comes from the WAR
                                                // row's BOID. The mobile WAR ID is kept in the
                                                // entity for matching later.
                                                cmd.Parameters.Add(new SqlParameter("@WarID", row5["BOID"].ToString()));


                                                SqlDataAdapter da = new SqlDataAdapter(cmd);
                                                DataTable tbbalance = new DataTable();
                                                da.Fill(tbbalance);

                                                // The balance is parsed from the text of the first
                                                // cell with the current culture. A null result
                                                // becomes an empty string, fails the parse, and ends
                                                // in the per-item catch.
                                                wb.Add(new Entities.WarehouseBalance
                                                {
                                                    ID = row5["ID"].ToString(),
                                                    Warehouse = row5["DESCRIPTION"].ToString(),
                                                    Balance = double.Parse(tbbalance.Rows[0][0].ToString()),

                                                });
                                            }

                                        }




                                    }

                                    #endregion
                                }
                                catch (Exception exx)
                                {
                                    // Records the per-item failure under its own tag. The outer
                                    // loop then continues with the next item.
                                    Galaxy_NewError(exx);
                                    Console.WriteLine(exx.Message);
                                    Console.WriteLine(exx.StackTrace);
                                }

                                #region Mobile Update Queries

                                // With no balances collected, nothing is written for this item.
                                if (wb.Count > 0)
                                {
                                    // count is the 1-based position of the balance in wb and is
                                    // stored as WAREHOUSENUMBER only on insert. Example: active
                                    // warehouses with codes A, B, C get numbers 1, 2 and 3.
                                    int count = 0;

                                    foreach (Entities.WarehouseBalance zpq in wb)
                                    {
                                        count = count + 1;

                                        DataTable tb7 = new DataTable();
                                        using (SqlConnection conn7 = new Connections.Connection().MobileConnection())
                                        {
                                            // The existence check keys on STOID and WARID, the same
                                            // keys as the update below, so both address the same row.
                                            SqlCommand cmd7 = new SqlCommand() { Connection = conn7, CommandText = "Select ID AS MBWAREITEMID from MBWarehouseBalance Where STOID=@STOID And WARID=@WARID" };
                                            // The STO ID is sent as given, matching the update and
                                            // insert statements below.
                                            cmd7.Parameters.Add(new SqlParameter("@STOID", (!string.IsNullOrWhiteSpace(Item["ID"].ToString()) ? Item["ID"].ToString() : (object)DBNull.Value)));
                                            cmd7.Parameters.Add(new SqlParameter("@WARID", (!string.IsNullOrWhiteSpace(zpq.ID) ? zpq.ID : (object)DBNull.Value)));
                                            using (SqlDataAdapter da7 = new SqlDataAdapter(cmd7))
                                            {
                                                da7.Fill(tb7);
                                            }
                                        }

                                        // Any matching row means the pair already exists, so the
                                        // code takes the update path.
                                        if (tb7.Rows.Count > 0)
                                        {
                                            ust = true;
                                        }
                                        else
                                        {
                                            ust = false;
                                        }


                                        if (ust)
                                        {
                                            using (SqlConnection conn = new Connections.Connection().MobileConnection())
                                            {
                                                // Updating changes only the warehouse text and
                                                // balance. BOID and WAREHOUSENUMBER keep the values
                                                // set when the row was inserted.
                                                SqlCommand cmd = new SqlCommand() { Connection = conn, CommandText = "UPDATE MBWarehouseBalance SET [WAREHOUSE] = @WAREHOUSE, [BALANCE] = @BALANCE WHERE [STOID] = @STOID AND [WARID] = @WARID;" };
                                                cmd.Parameters.Add(new SqlParameter("@STOID", (!string.IsNullOrWhiteSpace(Item["ID"].ToString()) ? Item["ID"].ToString() : (object)DBNull.Value)));
                                                cmd.Parameters.Add(new SqlParameter("@WAREHOUSE", (!string.IsNullOrWhiteSpace(zpq.Warehouse) ? zpq.Warehouse : (object)DBNull.Value)));
                                                cmd.Parameters.Add(new SqlParameter("@BALANCE", zpq.Balance));
                                                cmd.Parameters.Add(new SqlParameter("@WARID", zpq.ID));

                                                conn.Open();
                                                cmd.ExecuteNonQuery();
                                                conn.Close();
                                            }
                                        }
                                        else
                                        {
                                            using (SqlConnection conn = new Connections.Connection().MobileConnection())
                                            {
                                                // New rows get a server-generated id from NEWID()
                                                // and also store the item's BOID and its position
                                                // number.
                                                SqlCommand cmd = new SqlCommand() { Connection = conn, CommandText = "INSERT INTO MBWarehouseBalance (ID,STOID,WAREHOUSE,BALANCE,BOID,WAREHOUSENUMBER,WARID) VALUES (NEWID(),@STOID, @WAREHOUSE, @BALANCE, @BOID, @WAREHOUSENUMBER ,@WARID);" };
                                                cmd.Parameters.Add(new SqlParameter("@STOID", (!string.IsNullOrWhiteSpace(Item["ID"].ToString()) ? Item["ID"].ToString() : (object)DBNull.Value)));
                                                cmd.Parameters.Add(new SqlParameter("@WAREHOUSE", (!string.IsNullOrWhiteSpace(zpq.Warehouse) ? zpq.Warehouse : (object)DBNull.Value)));
                                                cmd.Parameters.Add(new SqlParameter("@BALANCE", zpq.Balance));
                                                cmd.Parameters.Add(new SqlParameter("@WAREHOUSENUMBER", count));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", (!string.IsNullOrWhiteSpace(Item["BOID"].ToString()) ? Item["BOID"].ToString() : (object)DBNull.Value)));
                                                cmd.Parameters.Add(new SqlParameter("@WARID", (!string.IsNullOrWhiteSpace(zpq.ID) ? zpq.ID : (object)DBNull.Value)));
                                                conn.Open();
                                                cmd.ExecuteNonQuery();
                                                conn.Close();
                                            }
                                        }
                                    }
                                }

                                #endregion
                            }

                            // Reached only after every item has been processed. It releases the
                            // guard for the next call.
                            isWareHouseBalanceBusy = false;
                        }
                        #region Exception
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);

                            // Failures outside the per-item catch, such as the STO query or a
                            // write statement, stop the whole run and are logged under this tag.
                            SetError.NewError("SyncItemWares", ex, ex.Message);

                            // Clearing the flag here keeps a failed run from blocking every later
                            // call.
                            isWareHouseBalanceBusy = false;
                        }


                        #endregion

                    });
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);

                // Catches anything that escapes the guard or the awaited task and clears the flag
                // as well.
                SetError.NewError("SyncItemWares2", ex, ex.Message);

                isWareHouseBalanceBusy = false;

            }
        }

        /// <summary>
        /// Logs a per-item balance failure under the "SyncWarehouseStock" tag.
        /// </summary>
        private static void Galaxy_NewError(Exception exx)
        {
            // Passes the full exception text, including the stack trace, together with the
            // message.
            SetError.NewError("SyncWarehouseStock", exx?.ToString() ?? "", exx.Message);
        }
    }
}
