/*
 * Copies per-warehouse stock balances for each non-deleted STO item from the back office into the
 * MBWarehouseBalance table of the mobile database. For every item it reads the active BRA
 * warehouses in code order and looks up the item's back-office id through GXITEMCOMPANYPROP. It
 * then asks the back-office function z_org_GETITEM_balance_site for the item's balance at each
 * warehouse as of now. The collected balances are written back one by one, keyed by the item's
 * BOID and the warehouse's 1-based position in that ordered list, updating an existing row or
 * inserting a new one. The shared isWareHouseBalanceBusy flag makes a call return at once while an
 * earlier run has not yet cleared it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using TalriRel.Connections;
using TalriRel.Entities;
using TalriRel.Settings;

namespace TalriRel.Functions
{
    partial class GalaxySynchronisation
    {

        /// <summary>
        /// Being async void, it cannot be awaited by callers. Control returns to the caller at the
        /// await below while the work runs on a thread-pool thread, and failures are only logged
        /// through SetError and the console.
        /// </summary>
        public static async void SyncItemWarehouse()
        {
            try
            {
                // A run already in progress makes this call do nothing; the flag is cleared only
                // at the end of the background work or in one of the catch blocks.
                if (!isWareHouseBalanceBusy)
                {

                    isWareHouseBalanceBusy = true;
                    await Task.Run(() =>
                    {
                        try
                        {
                            DataTable myItem = new DataTable();

                            List<WarehouseBalance> warehouseBalanceList = new List<WarehouseBalance>();

                            // Fill opens and closes the connection itself, so no explicit Open is
                            // needed here or for the other read queries below.
                            using (var conn = new Connection().MobileConnection())
                            {
                                SqlCommand sc = new SqlCommand();
                                sc.Connection = conn;
                                sc.CommandText = "Select ID,BOID from STO where deleted=0";
                                using (SqlDataAdapter da = new SqlDataAdapter(sc))
                                {
                                    da.Fill(myItem);
                                }
                            }

                            // Each STO row gives the item's mobile ID, written as STOID, and its
                            // BOID, which is both the GXID looked up in the back office and the
                            // key of the MBWarehouseBalance rows.
                            foreach (DataRow row in myItem.Rows)
                            {
                                bool isUpdate = false;

                                try
                                {
                                    // Cleared per item so balances from the previous item are
                                    // never written against this one. If a query below throws, the
                                    // list keeps only the warehouses read before the failure, and
                                    // those are still written.
                                    warehouseBalanceList.Clear();
                                    DataTable myWarehouse = new DataTable();

                                    DataTable dtable = new DataTable();

                                    using (var conn = new Connection().MobileConnection())
                                    {
                                        SqlCommand sc = new SqlCommand();
                                        sc.Connection = conn;
                                        using (SqlCommand comm = sc)
                                        {
                                            // The order by code fixes each warehouse's position,
                                            // which later becomes WAREHOUSENUMBER; adding,
                                            // removing or deactivating a branch shifts the
                                            // positions of the branches after it.
                                            comm.CommandText = "Select DESCRIPTION,BOID from BRA where active=1 order by code";
                                            SqlDataAdapter da = new SqlDataAdapter(comm);

                                            da.Fill(myWarehouse);
                                        }

                                    }

                                    using (var conn = new Connection().BackOfficeConnection())
                                    {
                                        SqlCommand sc = new SqlCommand();
                                        sc.Connection = conn;
                                        using (SqlCommand comm = sc)
                                        {
                                            // Only the first returned GXITEMID is used below. When
                                            // the item has no row here, reading Rows[0] at the
                                            // first warehouse throws, the item is logged and
                                            // skipped, and nothing is written for it because the
                                            // list is still empty.
                                            comm.CommandText = "Select GXITEMID from GXITEMCOMPANYPROP where GXID = @GXID";
                                            comm.Parameters.Add(new SqlParameter("@GXID", row["BOID"].ToString()));
                                            SqlDataAdapter da = new SqlDataAdapter(comm);


                                            dtable.Clear();
                                            da.Fill(dtable);

                                        }

                                        // The company id passed to the balance function comes from
                                        // the first row of the Galaxy settings table.
                                        var readXml = ReadXml.Galaxy;

                                        warehouseBalanceList.Clear();

                                        // The one back-office connection is reused for every
                                        // warehouse, with each Fill opening and closing it again.
                                        foreach (DataRow filaW in myWarehouse.Rows)
                                        {
                                            SqlCommand sc2 = new SqlCommand();
                                            sc2.Connection = conn;
                                            using (SqlCommand comm = sc2)
                                            {
                                                comm.CommandText =
                                                    " select [dbo].[z_org_GETITEM_balance_site](@ItemID,@CompID,@WarID,GetDate()); ";
                                                comm.Parameters.Add(new SqlParameter("@ItemID", dtable.Rows[0][0].ToString()));
                                                comm.Parameters.Add(new SqlParameter("@CompID", readXml.Rows[0]["CompanyID"].ToString()));
                                                // filaW[1] is the branch's BOID, passed as the
                                                // warehouse id, while filaW[0], its description, is
                                                // what gets stored.
                                                comm.Parameters.Add(new SqlParameter("@WarID", filaW[1]));

                                                SqlDataAdapter da = new SqlDataAdapter(comm);

                                                DataTable dtable2 = new DataTable();
                                                da.Fill(dtable2);

                                                // The function returns a single scalar. A NULL
                                                // result becomes an empty string and double.Parse
                                                // then throws, ending the balance reading for this
                                                // item with only the earlier warehouses kept.
                                                // Parsing follows the current culture.
                                                warehouseBalanceList.Add(new WarehouseBalance()
                                                {
                                                    Warehouse = filaW[0].ToString(),
                                                    Balance = double.Parse(dtable2.Rows[0][0].ToString()),
                                                });

                                            }

                                        }
                                    }

                                }
                                catch (Exception e)
                                {
                                    // Errors for one item are logged and execution moves on to
                                    // writing whatever balances were collected.
                                    SetError.NewError("SyncWarehouseStock", e.ToString(), e.Message);
                                    Console.WriteLine(e.Message);
                                    Console.WriteLine(e.StackTrace);
                                }

                                // An empty list, from a missing item id, no active warehouses or a
                                // failure at the first warehouse, leaves the item's existing
                                // MBWarehouseBalance rows untouched.
                                if (warehouseBalanceList.Count > 0)
                                {
                                    // n is the 1-based position of the balance in the list,
                                    // matching the warehouse's place in the code-ordered BRA
                                    // result; for branches A, B, C it gives 1, 2, 3.
                                    int n = 0;
                                    // Unlike the reads above, a failure while writing is not
                                    // caught per item. It ends the whole run in the catch below,
                                    // leaving later items unsynced until the next call.
                                    foreach (var war in warehouseBalanceList)
                                    {
                                        n++;
                                        DataTable wBalance = new DataTable();

                                        using (var conn = new Connection().MobileConnection())
                                        {
                                            SqlCommand sc = new SqlCommand
                                            {
                                                Connection = conn,
                                                CommandText =
                                                    "Select ID AS MBWAREITEMID from MBWarehouseBalance Where BOID=@BOID And Warehousenumber=@wrh"
                                            };
                                            // Each balance opens its own connections for the
                                            // lookup and the write, so an item with three
                                            // warehouses costs six round trips here.
                                            sc.Parameters.Add(new SqlParameter("@BOID", !string.IsNullOrWhiteSpace(row["BOID"].ToString()) ? row["BOID"].ToString() : (object)DBNull.Value));

                                            // n is at least 1, so its text is never blank and @wrh
                                            // always receives the position as text, e.g. "2".
                                            sc.Parameters.Add(new SqlParameter("@wrh", !string.IsNullOrWhiteSpace(n.ToString()) ? n.ToString() : (object)DBNull.Value));

                                            using (SqlDataAdapter da = new SqlDataAdapter(sc))
                                            {
                                                da.Fill(wBalance);
                                            }

                                        }

                                        // An existing row for this BOID and position turns the
                                        // write into an update. For example, with rows numbered 1
                                        // and 2 already present and three warehouses, positions 1
                                        // and 2 are updated and 3 is inserted.
                                        if (wBalance.Rows.Count > 0)
                                        {
                                            isUpdate = true;
                                        }
                                        else
                                        {
                                            isUpdate = false;
                                        }


                                        // The update rewrites the warehouse name and balance in
                                        // place, so the row at a given position takes the name of
                                        // whichever branch now sits there.
                                        if (isUpdate)
                                        {
                                            using (var conn = new Connection().MobileConnection())
                                            {
                                                SqlCommand sc = new SqlCommand
                                                {
                                                    Connection = conn,
                                                    CommandText =
                                                        "UPDATE MBWarehouseBalance SET [WAREHOUSE] = @WAREHOUSE, [BALANCE] = @BALANCE WHERE [BOID] = @BOID AND [WAREHOUSENUMBER] = @WAREHOUSENUMBER;"
                                                };
                                                sc.Parameters.Add(new SqlParameter("@STOID", !string.IsNullOrWhiteSpace(row["ID"].ToString()) ? row["ID"].ToString() : (object)DBNull.Value));
                                                sc.Parameters.Add(new SqlParameter("@BOID", !string.IsNullOrWhiteSpace(row["BOID"].ToString()) ? row["BOID"].ToString() : (object)DBNull.Value));

                                                sc.Parameters.Add(new SqlParameter("@WAREHOUSE",
                                                    !string.IsNullOrWhiteSpace(war.Warehouse)
                                                        ? war.Warehouse
                                                        : (object)DBNull.Value));

                                                sc.Parameters.Add(new SqlParameter("@BALANCE", war.Balance));
                                                // The position is sent as an int here, while the
                                                // lookup above sent it as text.
                                                sc.Parameters.Add(new SqlParameter("@WAREHOUSENUMBER", n));

                                                conn.Open();
                                                sc.ExecuteNonQuery();
                                                conn.Close();
                                            }

                                        }
                                        else
                                        {
                                            // New rows get a server-generated NEWID() as their ID
                                            // and record the item's mobile ID as STOID.
                                            using (var conn = new Connection().MobileConnection())
                                            {
                                                SqlCommand sc = new SqlCommand
                                                {
                                                    Connection = conn,
                                                    CommandText =
                                                        "INSERT INTO MBWarehouseBalance (ID,STOID,WAREHOUSE,BALANCE,BOID,WAREHOUSENUMBER) VALUES (NEWID(),@STOID, @WAREHOUSE, @BALANCE, @BOID, @WAREHOUSENUMBER);"
                                                };
                                                sc.Parameters.Add(new SqlParameter("@STOID", !string.IsNullOrWhiteSpace(row["ID"].ToString()) ? row["ID"].ToString() : (object)DBNull.Value));
                                                sc.Parameters.Add(new SqlParameter("@WAREHOUSE", !string.IsNullOrWhiteSpace(war.Warehouse) ? war.Warehouse : (object)DBNull.Value));
                                                sc.Parameters.Add(new SqlParameter("@BALANCE", war.Balance));
                                                sc.Parameters.Add(new SqlParameter("@WAREHOUSENUMBER", n));
                                                sc.Parameters.Add(new SqlParameter("@BOID", !string.IsNullOrWhiteSpace(row["BOID"].ToString()) ? row["BOID"].ToString() : (object)DBNull.Value));

                                                conn.Open();
                                                sc.ExecuteNonQuery();
                                                conn.Close();
                                            }
                                        }
                                    }
                                }

                            }

                            // This is reached only after every item is processed; clearing the
                            // flag lets the next call start a new run.
                            isWareHouseBalanceBusy = false;

                        }
                        catch (Exception exception)
                        {
                            // This catches failures from the item query and from the write phase.
                            // It logs them and clears the flag so later calls are not blocked.
                            Console.WriteLine(exception);
                            SetError.NewError("SyncItemWares", exception, exception.Message);
                            isWareHouseBalanceBusy = false;
                        }
                    });
                }
            }
            catch (Exception e)
            {
                // This catches anything that escapes the awaited task or the flag check, logging
                // it and clearing the flag as well.
                Console.WriteLine(e);
                SetError.NewError("SyncItemWares2", e, e.Message);
                isWareHouseBalanceBusy = false;
            }
        }

    }
}
