/*
 * Pushes records marked as new in the SQL Server mobile database to the Oracle back office, in two
 * separate passes that callers start without awaiting. SendItems first reads three settings rows,
 * then handles items, barcodes and, when enabled, lots, in that order. In each of these it selects
 * flagged rows and skips any whose code already exists in Oracle. It creates the rest through
 * SelreRa.Entities or by a direct Oracle insert, and on success clears the flag and stores the
 * back-office id in BOID. SendCustomers sends each new customer with its addresses and copies the
 * resulting customer and address ids back. The static flags isItemBusy and isCusBusy stop a pass
 * from starting while its previous run is in progress, and per-row handlers log failures through
 * SetError.NewError and go on to the next row.
 */
using Oracle.ManagedDataAccess.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace TalriRel.Functions
{
    partial class SENSynchronisation
    {

        /// <summary>
        /// Runs the item, barcode and lot passes on a pool thread. Being async void, it returns to
        /// its caller at the first await, and the caller cannot observe when the run ends or
        /// whether it failed. The item pass writes sto.boid before the barcode query runs, so
        /// barcodes of items created earlier in the same run already carry their ItemID.
        /// </summary>
        public static async void SendItems()
        {
            try
            {
                // A call that arrives while a run is in progress does no work and only prints the
                // busy message further down.
                if (!isItemBusy)
                {
                    isItemBusy = true;
                    // All database calls below are blocking, so they run inside Task.Run.
                    // Exceptions that escape the lambda, such as a settings value bool.Parse
                    // rejects, are rethrown by this await and caught by the outermost handler,
                    // which also clears the busy flag.
                    await Task.Run(() =>
                    {
                        #region Insert Items

                        // The setting's text is inserted unchanged into an IN (...) list in the
                        // STO, BRC and Lot queries, so it has to be a ready-made SQL list of
                        // identifiers. An empty value, or a missing setting row, leaves all three
                        // queries unfiltered by item nature.
                        string fltrItmNat = "";
                        bool chkSync = false; //Εφόσον είναι TRUE τότε Κάνουμε Sync μόνο τα αντικείμενα που έχει αλλάξει ο Κωδικός τους
                        bool lotsync = false;
                        // Each setting is read on its own short-lived connection. ExecuteScalar
                        // returns null when no row matches, and the default set above then stays.
                        using (SqlConnection sqlCon = new Connections.Connection().MobileConnection())
                        {
                            SqlCommand cmdInt = new SqlCommand();
                            cmdInt.Connection = sqlCon;
                            cmdInt.CommandText = "select top(1)value1 from MBDEVGENSETTINGS where name='NewItemsNatureSync'";
                            sqlCon.Open();
                            object value = cmdInt.ExecuteScalar();
                            if (value != null)
                                fltrItmNat = value.ToString();
                            sqlCon.Close();
                        }
                        // A stored NULL comes back as DBNull, whose ToString is an empty string.
                        // bool.Parse throws on that, and on any text other than True or False,
                        // which ends the whole run before any data is sent.
                        using (SqlConnection sqlCon = new Connections.Connection().MobileConnection())
                        {
                            SqlCommand cmdInt = new SqlCommand();
                            cmdInt.Connection = sqlCon;
                            cmdInt.CommandText = "select top(1)value1 from MBDEVGENSETTINGS where name='SyncOnlyChangedItemsCode'";
                            sqlCon.Open();
                            object value = cmdInt.ExecuteScalar();
                            if (value != null)
                                chkSync = bool.Parse(value.ToString());
                            sqlCon.Close();
                        }
                        // When this setting is missing or false, the lot pass further down is
                        // skipped entirely.
                        using (SqlConnection sqlCon = new Connections.Connection().MobileConnection())
                        {
                            SqlCommand cmdInt = new SqlCommand();
                            cmdInt.Connection = sqlCon;
                            cmdInt.CommandText = "select top(1)value1 from MBDEVGENSETTINGS where name='SyncLotToERP'";
                            sqlCon.Open();
                            object syncLot = cmdInt.ExecuteScalar();
                            if (syncLot != null)
                                lotsync = bool.Parse(syncLot.ToString());
                            sqlCon.Close();
                        }

                        // A failure while loading the item list ends only the item pass. The
                        // barcode and lot passes still run afterwards.
                        try
                        {
                            #region STO

                            DataTable DtblItems = new DataTable("NewSto");
                            using (SqlConnection conn = new Connections.Connection().MobileConnection())
                            {
                                SqlCommand cmd = new SqlCommand { Connection = conn };
                                // The inner joins to uni and fpa leave out any new item whose unit
                                // or VAT row is missing, and they supply the back-office VAT and
                                // unit ids that the item is sent with.
                                cmd.CommandText =
                                        "Select sto.*,fpa.boid as FPABOID,uni.boid as UNIBOID " +
                                        "from STO " +
                                        "inner join uni on uni.id=sto.uniid " +
                                        "inner join fpa on fpa.id=sto.fpaid " +
                                        "Where NEW=1";
                                if (!string.IsNullOrEmpty(fltrItmNat))
                                    cmd.CommandText += " and ItemNatureID in (select ID from ItemNature where Identifier in (" + fltrItmNat + ")) ";
                                // With SyncOnlyChangedItemsCode set, items whose code still
                                // matches the LIKE pattern 'NEW_CODE%' are held back and stay
                                // NEW=1 until their code changes.
                                if (chkSync)
                                    cmd.CommandText += " and sto.code not like 'NEW_CODE%' ";

                                SqlDataAdapter da = new SqlDataAdapter(cmd);
                                da.Fill(DtblItems);
                            }
                            var DtblSettings = Settings.ReadXml.Galaxy;
                            #region Create New Items To Sen
                            // Each item gets its own try block, so an error on one row is logged
                            // with its code and the loop continues with the next row.
                            foreach (DataRow itemRow in DtblItems.Rows)
                            {
                                try
                                {
                                    #region Search Item

                                    bool SrcItem = false;
                                    // Counts rows in the Oracle STI table with the same code. Any
                                    // count above zero means the item already exists there; it is
                                    // not sent, and because its NEW flag is not cleared, it is
                                    // checked again on every run.
                                    using (OracleConnection connOracle = new Connections.Connection().BackOfficeOraConnection())
                                    {
                                        OracleCommand cmdOracle = new OracleCommand { Connection = connOracle };
                                        cmdOracle.CommandText =
                                               "Select Count(1) From STI Where CODCODE=:CODCODE";
                                        // A DBNull code turns into an empty string through
                                        // ToString, so the lookup then searches for an empty code.
                                        cmdOracle.Parameters.Add(new OracleParameter(":CODCODE", itemRow["CODE"]?.ToString() ?? ""));
                                        Console.WriteLine("Is: " + cmdOracle.CommandText);
                                        connOracle.Open();
                                        // Count(1) always returns one numeric value, so the
                                        // ToString and int.Parse round trip gives, for example,
                                        // "0" → 0 → not found.
                                        SrcItem = int.Parse(cmdOracle.ExecuteScalar().ToString()) > 0;
                                        connOracle.Close();
                                    }

                                    #endregion
                                    if (SrcItem == false)
                                    {
                                        // The first row of SENConnection supplies the credentials
                                        // for every call to SelreRa in this class.
                                        DataRow data = Settings.ReadXml.Connection.Tables["SENConnection"].Rows[0];
                                        // The DataSet built below holds a single table named
                                        // "Item" with exactly one row. Its columns are the fields
                                        // passed to CreateItem.
                                        string Resp = string.Empty, PrimaryID = string.Empty;

                                        #region Ant After mapping
                                        SelreRa.Entities entities = new SelreRa.Entities();
                                        DataSet AddItem = new DataSet();
                                        DataTable Item = new DataTable();
                                        Item.TableName = "Item";
                                        Item.Columns.Add("Codecode");
                                        Item.Columns.Add("Description");
                                        // Price is the only typed column. A DBNull price from STO
                                        // is accepted and sent as empty, while any other
                                        // non-decimal value would throw here and be logged for
                                        // this item.
                                        Item.Columns.Add("Price", typeof(decimal));
                                        Item.Columns.Add("ACACODESALES");
                                        Item.Columns.Add("VATID");
                                        Item.Columns.Add("UNIIDA");
                                        // CBNCODE is declared but never assigned, so it reaches
                                        // CreateItem as DBNull.
                                        Item.Columns.Add("CBNCODE");

                                        DataRow RowV = Item.NewRow();
                                        Item.Rows.Add(RowV);
                                        Item.Rows[0]["Description"] = itemRow["Notes"];
                                        Item.Rows[0]["Price"] = itemRow["Price"];
                                        Item.Rows[0]["ACACODESALES"] = "71";
                                        Item.Rows[0]["VATID"] = itemRow["FPABOID"];
                                        Item.Rows[0]["UNIIDA"] = itemRow["UNIBOID"];
                                        // The mobile code is sent as the back-office code. This is
                                        // the same value the STI existence check above compared
                                        // against.
                                        Item.Rows[0]["Codecode"] = itemRow["CODE"];

                                        AddItem.Tables.Add(Item);

                                        // A non-zero return counts as the new back-office id. Zero
                                        // leaves the STO row untouched, so the item is tried again
                                        // next run.
                                        long SENRet = entities.CreateItem(AddItem, data["Username"].ToString(), data["Password"].ToString());
                                        if (SENRet != 0)
                                        {
                                            using (SqlConnection conn = new Connections.Connection().MobileConnection())
                                            {
                                                using (SqlCommand cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = conn;
                                                    // Clearing NEW and storing the id as text in one
                                                    // statement means the item drops out of later runs
                                                    // only once it has a back-office id.
                                                    cmd.CommandText = "Update sto set NEW=0,boid=@boid where ID=@ID;";
                                                    cmd.Parameters.Add(new SqlParameter("@ID", itemRow["ID"]));
                                                    cmd.Parameters.Add(new SqlParameter("@boid", SENRet.ToString()));
                                                    // SqlDataAdapter.Fill opens the closed connection,
                                                    // runs the UPDATE and closes it again. The table it
                                                    // fills stays empty and is discarded.
                                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                                    {
                                                        DataTable stoFPALu = new DataTable();
                                                        da.Fill(stoFPALu);
                                                    }
                                                }
                                            }
                                        }

                                        #endregion
                                    }

                                    
                                }
                                catch (SqlException Sql)
                                {
                                    Console.WriteLine(Sql);
                                    // The item code is added to the logged text, so the failing
                                    // row can be found from the error log alone.
                                    SetError.NewError("CreateItem", "Code=" + itemRow["CODE"].ToString() + " " + Sql?.ToString(), Sql.Message);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex);
                                    SetError.NewError("CreateItem", "Code=" + itemRow["CODE"].ToString() + " " + ex?.ToString(), ex.Message);
                                }
                            }
                            #endregion
                            #endregion
                        }
                        catch (SqlException Sql)
                        {
                            // Reached only when the list query itself fails, for example because a
                            // malformed nature filter was inserted into the SQL.
                            Console.WriteLine(Sql);
                            SetError.NewError("CreateItem", Sql, Sql.Message);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            SetError.NewError("CreateItem", ex, ex.Message);
                        }
                        #endregion
                        #region Barcode
                        try
                        {
                            #region Barcode

                            DataTable ItemBarcode = new DataTable("BRC");
                            using (SqlConnection conn = new Connections.Connection().MobileConnection())
                            {
                                SqlCommand cmd = new SqlCommand { Connection = conn };
                                // ItemID is the parent item's back-office id from sto.boid. It is
                                // DBNull for items that have not been created yet. Unlike the item
                                // query, this one does not apply the changed-code filter.
                                cmd.CommandText = "Select a.ID as ID, StoID, BarCode, Items, a.BOID as BRCID, b.BOID as ItemID From BRC a Inner Join STO b on a.STOID=b.ID Where a.NEW=1";
                                if (!string.IsNullOrEmpty(fltrItmNat))
                                {
                                    cmd.CommandText += " and b.ItemNatureID in (select ID from ItemNature where Identifier in (" + fltrItmNat + "))";
                                }
                                SqlDataAdapter da = new SqlDataAdapter(cmd);
                                da.Fill(ItemBarcode);
                            }

                            #region Create New Barcode To Sen
                            var DtblSettings = Settings.ReadXml.Galaxy;
                            // Each barcode gets its own try block, so one failure does not stop
                            // the rest.
                            foreach (DataRow itemRowS in ItemBarcode.Rows)
                            {
                                try
                                {
                                    #region Search Barcode

                                    // The barcode text is looked up as a code in the Oracle STC
                                    // table. An existing barcode is skipped and stays NEW=1.
                                    bool SrcBarcode = false;
                                    using (OracleConnection connOracle = new Connections.Connection().BackOfficeOraConnection())
                                    {
                                        OracleCommand cmdOracle = new OracleCommand { Connection = connOracle };
                                        cmdOracle.CommandText =
                                               "Select Count(1) From STC Where CODCODE=:CODCODE";
                                        cmdOracle.Parameters.Add(new OracleParameter(":CODCODE", itemRowS["BarCode"]?.ToString() ?? ""));
                                        Console.WriteLine("Is: " + cmdOracle.CommandText);
                                        connOracle.Open();
                                        SrcBarcode = int.Parse(cmdOracle.ExecuteScalar().ToString()) > 0;
                                        connOracle.Close();
                                    }

                                    #endregion
                                    if (SrcBarcode == false)
                                    {
                                        try
                                        {
                                            DataRow data = Settings.ReadXml.Connection.Tables["SENConnection"].Rows[0];
                                            string value = string.Empty, Resp = string.Empty;
                                            value = itemRowS["BRCID"].ToString();
                                            DataSet NewBarcode = new DataSet();
                                            using (OracleConnection conn = new Connections.Connection().BackOfficeOraConnection())
                                            {
                                                OracleCommand cmd = new OracleCommand { Connection = conn };
                                                // This checks that the parent item exists in STI.
                                                // When no row matches, including when ItemID is
                                                // DBNull, ExecuteScalar returns null and the
                                                // ToString call throws. That is logged under
                                                // SendItems, and the barcode is not sent.
                                                cmd.CommandText = "select MCIID from STI where MCIID =:ItemID";
                                                cmd.Parameters.Add(new OracleParameter(":ItemID", itemRowS["ItemID"]));

                                                conn.Open();
                                                // The value read back replaces ItemID inside the row
                                                // itself, because the whole row is passed to
                                                // SendBarcode next.
                                                itemRowS["ItemID"] = cmd.ExecuteScalar().ToString();
                                                conn.Close();
                                            }
                                            Console.WriteLine("MCIID= " + itemRowS["ItemID"]?.ToString());

                                            try
                                            {
                                                // Only a true result marks the barcode as sent.
                                                // False leaves it NEW=1 for the next run, without
                                                // logging anything.
                                                var stat = new SelreRa.Entities().SendBarcode(itemRowS, data["Username"].ToString(), data["Password"].ToString());
                                                if (stat)
                                                {
                                                    using (SqlConnection conn = new Connections.Connection().MobileConnection())
                                                    {
                                                        using (SqlCommand cmd = new SqlCommand())
                                                        {
                                                            cmd.Connection = conn;
                                                            // The stored BOID is the barcode text itself, not an
                                                            // id returned by SendBarcode.
                                                            cmd.CommandText = "Update BRC set NEW=0, BOID = @BOID where ID=@ID;";
                                                            cmd.Parameters.Add(new SqlParameter("@ID", itemRowS["ID"]));
                                                            // The query names the column BarCode. The DataRow
                                                            // indexer falls back to a case-insensitive column
                                                            // match, so "BARCODE" finds it.
                                                            cmd.Parameters.Add(new SqlParameter("@BOID", itemRowS["BARCODE"]));
                                                            using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                                            {
                                                                DataTable stoFPALu = new DataTable();
                                                                da.Fill(stoFPALu);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                Console.WriteLine(ex);
                                                // Send failures are logged as SyncBarcode together
                                                // with the resolved ItemID. Lookup failures in the
                                                // enclosing block are logged as SendItems.
                                                SetError.NewError("SyncBarcode", ex?.ToString() + "\nItemID: " + itemRowS["ItemID"]?.ToString(), ex.Message);
                                            }
                                        }
                                        catch (SqlException Sql)
                                        {
                                            Console.WriteLine(Sql);
                                            SetError.NewError("SendItems", Sql, Sql.Message);
                                        }
                                        catch (Exception ex)
                                        {
                                            Console.WriteLine(ex);
                                            SetError.NewError("SendItems", ex, ex.Message);
                                        }
                                    }
                                }
                                catch (SqlException Sql)
                                {
                                    Console.WriteLine(Sql);
                                    // Catches failures of the STC existence check for this barcode
                                    // row.
                                    SetError.NewError("SendItems", Sql, Sql.Message);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex);
                                    SetError.NewError("SendItems", ex, ex.Message);
                                }
                            }

                            #endregion
                        }
                        catch (SqlException Sql)
                        {
                            Console.WriteLine(Sql);
                            SetError.NewError("SendItems", Sql, Sql.Message);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            SetError.NewError("SendItems", ex, ex.Message);
                        }
                        #endregion
                        #endregion

                        // Printed once the barcode pass has finished, whether or not it succeeded.
                        Console.WriteLine("SEN AlterCodes Finished");

                        #region Lot
                        // Lots are written straight into Oracle rather than through
                        // SelreRa.Entities, and only when SyncLotToERP was read as true.
                        if (lotsync == true)
                        {
                            try
                            {
                                #region Lot

                                DataTable ItemLot = new DataTable("Lot");
                                using (SqlConnection conn = new Connections.Connection().MobileConnection())
                                {
                                    SqlCommand cmd = new SqlCommand { Connection = conn };
                                    // Lots use their own ISNEW flag rather than NEW. The join to
                                    // STO lets the item-nature filter apply to lots through their
                                    // item.
                                    cmd.CommandText = "Select a.*, b.BOID as ItemID From Lot a " +
                                                "Inner Join STO b on a.STOID=b.ID Where a.ISNEW=1";
                                    if (!string.IsNullOrEmpty(fltrItmNat))
                                        cmd.CommandText += " and b.ItemNatureID in (select ID from ItemNature where Identifier in (" + fltrItmNat + "))";
                                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                                    da.Fill(ItemLot);
                                }

                                #region Create New Variations To Sen

                                // Each lot gets its own try block, so one failure does not stop
                                // the others.
                                foreach (DataRow itemRow in ItemLot.Rows)
                                {
                                    try
                                    {
                                        #region Search Lot

                                        bool SrcLot = false;
                                        using (OracleConnection connOracle = new Connections.Connection().BackOfficeOraConnection())
                                        {
                                            OracleCommand cmdOracle = new OracleCommand { Connection = connOracle };
                                            cmdOracle.CommandText =
                                                   "Select Count(1) From Lot Where LotCode=:LotCode";
                                            cmdOracle.Parameters.Add(new OracleParameter(":LotCode", itemRow["Code"]?.ToString() ?? ""));
                                            Console.WriteLine("Is: " + cmdOracle.CommandText);
                                            connOracle.Open();
                                            SrcLot = int.Parse(cmdOracle.ExecuteScalar().ToString()) > 0;
                                            connOracle.Close();
                                        }

                                        #endregion
                                        if (SrcLot == false)
                                        {
                                            try
                                            {
                                                DataRow dataRow = Settings.ReadXml.Connection.Tables["SENConnection"].Rows[0];
                                                string Resp = string.Empty;

                                                #region After Mapping

                                                string LotID = "";

                                                DataSet AddLote = new DataSet();
                                                #region Insert Lote To Oracle

                                                using (OracleConnection conn1 = new Connections.Connection().BackOfficeOraConnection())
                                                {
                                                    OracleCommand cmd1 = new OracleCommand();
                                                    cmd1.Connection = conn1;
                                                    // lotid comes from the lot_SQ sequence. The start
                                                    // date and sys_ins are set to the database time, and
                                                    // lotnotforsale is always 0. The expiration and
                                                    // production dates, the alternate code and the
                                                    // comments come from the mobile row.
                                                    cmd1.CommandText = "insert into lot (lotid,lotcode,lotcodeother,lotstartdate,lotenddate,sys_ins,lotinitialdate,lotremarks,lotnotforsale) " +
                                                                        "values (lot_SQ.nextval,:lotcode,:lotcodeother,SYSDATE,:lotenddate,SYSDATE,:lotinitialdate,:lotremarks,0)";
                                                    cmd1.Parameters.Add(new OracleParameter(":lotcode", itemRow["CODE"]));
                                                    cmd1.Parameters.Add(new OracleParameter(":lotcodeother", itemRow["ALTERCODE"]));
                                                    cmd1.Parameters.Add(new OracleParameter(":lotenddate", itemRow["EXPIRATIONDATE"]));
                                                    cmd1.Parameters.Add(new OracleParameter(":lotinitialdate", itemRow["PRODUCTIONDATE"]));
                                                    cmd1.Parameters.Add(new OracleParameter(":lotremarks", itemRow["COMMENTS"]));

                                                    conn1.Open();
                                                    cmd1.ExecuteNonQuery();
                                                    conn1.Close();
                                                }

                                                using (OracleConnection conn = new Connections.Connection().BackOfficeOraConnection())
                                                {
                                                    OracleCommand cmd1 = new OracleCommand { Connection = conn };
                                                    // The existence check above found no lot with this
                                                    // code, so the LOTID read back by code is the one
                                                    // just inserted. If the insert fails, an exception
                                                    // is logged and this read does not run.
                                                    cmd1.CommandText = "Select LOTID From Lot Where LotCode=:LotCode";
                                                    cmd1.Parameters.Add(new OracleParameter(":LotCode", itemRow["Code"]?.ToString() ?? ""));

                                                    conn.Open();
                                                    // ExecuteScalar returning null here would throw and
                                                    // be logged under SendItems. In that case the mobile
                                                    // lot keeps ISNEW=1.
                                                    LotID = cmd1.ExecuteScalar().ToString();
                                                    conn.Close();
                                                }

                                                #endregion

                                                try
                                                {

                                                    #region Update Lot ID

                                                    // The mobile lot is marked sent only once it holds
                                                    // an Oracle LOTID, which becomes its BOID.
                                                    if (!String.IsNullOrEmpty(LotID))
                                                    {
                                                        using (SqlConnection conn = new Connections.Connection().MobileConnection())
                                                        {
                                                            using (SqlCommand cmd = new SqlCommand())
                                                            {
                                                                cmd.Connection = conn;
                                                                cmd.CommandText = "Update Lot set isNEW=0, BOID = @BOID where ID=@ID;";

                                                                cmd.Parameters.Add(new SqlParameter("@ID", itemRow["ID"]));
                                                                cmd.Parameters.Add(new SqlParameter("@BOID", LotID));
                                                                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                                                {
                                                                    DataTable dt = new DataTable();
                                                                    da.Fill(dt);
                                                                }
                                                            }
                                                        }
                                                    }

                                                    #endregion
                                                }
                                                catch (Exception ex)
                                                {
                                                    Console.WriteLine(ex);
                                                    // The lot code is added to the log message, so the
                                                    // failing mobile row can be identified.
                                                    SetError.NewError("SyncLot", ex?.ToString() + "\nLotCode: " + itemRow["CODE"]?.ToString(), ex.Message);
                                                }

                                                #endregion
                                            }
                                            catch (SqlException Sql)
                                            {
                                                Console.WriteLine(Sql);
                                                SetError.NewError("SendItems", Sql, Sql.Message);
                                            }
                                            catch (Exception ex)
                                            {
                                                Console.WriteLine(ex);
                                                SetError.NewError("SendItems", ex, ex.Message);
                                            }
                                        }
                                    }
                                    catch (SqlException Sql)
                                    {
                                        Console.WriteLine(Sql);
                                        SetError.NewError("SendItems", Sql, Sql.Message);
                                    }
                                    catch (Exception ex)
                                    {
                                        Console.WriteLine(ex);
                                        SetError.NewError("SendItems", ex, ex.Message);
                                    }
                                }
                                #endregion

                                #endregion
                            }
                            catch (SqlException Sql)
                            {
                                Console.WriteLine(Sql);
                                SetError.NewError("SendItems", Sql, Sql.Message);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex);
                                SetError.NewError("SendItems", ex, ex.Message);
                            }
                        }
                        #endregion

                        // Printed at the end of every run, including runs where lot sync is
                        // disabled.
                        Console.WriteLine("SEN Lot Finished");
                    });
                    // This is reached only after the awaited work has finished, so the flag stays
                    // set for the whole run and any call made in the meantime is refused.
                    isItemBusy = false;
                }
                // After a completed run the flag has just been cleared, so this message only
                // appears when the call found a run already in progress.
                if (isItemBusy == true)
                {
                    Console.WriteLine("Sync Items is Busy");
                }
            }
            catch (Exception ex)
            {
                // The busy flag is reset here as well, otherwise a single failed run would block
                // every later call.
                Console.WriteLine(ex);
                SetError.NewError("SendItems", ex, ex.Message);
                isItemBusy = false;
            }
        }//SendItems

        /// <summary>
        /// Sends every customer marked new, with all of its addresses, and writes back the customer
        /// id and each address's id. Like SendItems it returns at the first await and uses its own
        /// busy flag, but a call that finds the flag set does nothing and prints no message.
        /// </summary>
        public static async void SendCustomers()
        {
            try
            {
                if (!isCusBusy)
                {
                    isCusBusy = true;
                    await Task.Run(() =>
                    {
                        #region Send Customers
                        // A failure while loading the list ends this run. Failures for a single
                        // customer are caught inside the loop.
                        try
                        {
                            #region Get Data
                            DataTable DtblItems = new DataTable();
                            using (SqlConnection conn = new Connections.Connection().MobileConnection())
                            {
                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = conn;
                                    // The left join to Adr yields one row per address, and a
                                    // customer with no address still gives one row with null
                                    // address columns. The loop works from CustID only, once per
                                    // customer, so the other selected columns serve no purpose
                                    // beyond picking the rows.
                                    cmd.CommandText = "Select cus.ID as CustID, cus.CODE as CustCode, cus.NAME as CustName, cus.TITLE as Title, b.BOID as TaxOID, cus.TAXCODE as TaxCode, c.BOID as ProfID, cus.BOID CusBOID, adr.ID as AdrID, adr.CODE as AdrCode, adr.ADDRESS as CustAddress, adr.CITY as City, a.BOID as CityID, e.BOID as CountryID, adr.ZIP as PostalCode, adr.TEL as Phone1, adr.TEL1 as Phone2, adr.MOB as Mobile, adr.EMAIL as Email, adr.ELECTRPAYCODE as ELECTRPAYCODE, adr.BOID AdrBOID from Cus left join Adr on cusid=cus.id left join MBCity a on a.ID = ADR.MBCity left join MBPrefecture d on a.PREFID = d.id left join MBCountry e on e.ID = d.CNTRID left join MBTaxOffice b on cus.MBTaxOfficeID =b.ID left join MBProfession c on cus.MBProfessionID =c.ID where cus.new=1;";
                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                    {
                                        da.Fill(DtblItems);
                                    }
                                }
                            }
                            #endregion
                            #region Create New Items To Sen

                            // HashSet.Add returns false for a CustID that has already been seen. A
                            // customer with three addresses produces three rows but is sent only
                            // once.
                            HashSet<string> sentCustomers = new HashSet<string>();
                            foreach (DataRow itemRow in DtblItems.Rows)
                            {
                                if (!sentCustomers.Add(itemRow["CustID"].ToString()))
                                    continue;
                                DataTable CusTbl = new DataTable();
                                DataTable AdrTbl = new DataTable();

                                #region Get Data

                                // The customer and address queries share one connection. Fill
                                // opens and closes it for each query because it is closed when the
                                // query starts.
                                using (SqlConnection conn = new Connections.Connection().MobileConnection())
                                {
                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = conn;
                                        // The tax level is sent raised by one, so a stored 0 goes
                                        // out as 1. The tax office and profession are sent as
                                        // their back-office ids.
                                        cmd.CommandText = "Select cus.ID as CustID,cus.CODE,cus.CODE1,cus.NAME,cus.TAXCODE,cus.NOTES,cus.TAXLEVEL+1 as TAXLEVEL,MBTaxOffice.BOID as TXOCODE,MBProfession.BOID as PRFID FROM CUS left join mbtaxoffice on mbtaxoffice.ID=MBTaxOfficeID left join MBProfession on MBProfession.ID=MBProfessionID WHERE cus.ID=@ID";
                                        cmd.Parameters.Add(new SqlParameter("@ID", itemRow["CustID"].ToString()));
                                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                        {
                                            da.Fill(CusTbl);
                                        }
                                        // The table names "Customer" and "Address" are the names
                                        // the DataSet carries into CreateCustomer.
                                        CusTbl.TableName = "Customer";
                                    }
                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = conn;
                                        // Every address of the customer is loaded, and each one's
                                        // code is used later to match it to its back-office
                                        // address.
                                        cmd.CommandText = "Select ADR.CODE,ADR.ADDRESS,ADR.NOTES,ADR.ZIP,ADR.AREA,ADR.TEL,ADR.TEL1,ADR.FAX,ADR.EMAIL,ADR.WEB,ADR.MAINADDRESS,ADR.StreetNumber,ADR.BranchNumber,MBCITY.DESCRIPTION as CITY FROM ADR left join MBCITY on adr.MBCity =MBCITY.ID WHERE CUSID=@ID";
                                        cmd.Parameters.Add(new SqlParameter("@ID", itemRow["CustID"].ToString()));
                                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                        {
                                            da.Fill(AdrTbl);

                                        }
                                        AdrTbl.TableName = "Address";
                                    }
                                }
                                #endregion
                                try
                                {
                                    // Once added to CreateCus, both tables belong to that DataSet.
                                    // They are created again for each customer, so they are never
                                    // added to a second one.
                                    DataSet CreateCus = new DataSet();
                                    CreateCus.Tables.Add(CusTbl);
                                    CreateCus.Tables.Add(AdrTbl);

                                    #region After Mapping
                                    SelreRa.Entities entities = new SelreRa.Entities();
                                    DataRow data = Settings.ReadXml.Connection.Tables["SENConnection"].Rows[0];
                                    var res = Settings.ReadXml.Galaxy;
                                    // The currency passed along comes from the first row of the
                                    // Galaxy settings table. A result above zero is the
                                    // back-office customer id.
                                    long stat = entities.CreateCustomer(CreateCus, data["Username"].ToString(), data["Password"].ToString(), res.Rows[0]["CurrencyID"].ToString());
                                    // A zero or negative result leaves the customer NEW=1, so it
                                    // is sent again on the next run.
                                    if (stat > 0)
                                    {
                                        using (SqlConnection conn = new Connections.Connection().MobileConnection())
                                        {
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = conn;
                                                // Writing the id and clearing NEW happen before the
                                                // address ids are fetched. If an address step fails,
                                                // the customer is still marked sent.
                                                cmd.CommandText = "UPDATE CUS set BOID=@BOID,NEW=0 WHERE ID=@ID";

                                                cmd.Parameters.Add(new SqlParameter("@ID", itemRow["CustID"].ToString()));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", stat));
                                                conn.Open();
                                                cmd.ExecuteNonQuery();
                                                conn.Close();
                                            }
                                        }
                                        // Each mobile address is matched separately against the
                                        // back-office addresses of the newly created customer.
                                        foreach (DataRow address in AdrTbl.Rows)
                                        {
                                        string leeid = "";
                                        using (OracleConnection conn = new Connections.Connection().BackOfficeOraConnection())
                                        {
                                            using (OracleCommand cmd = new OracleCommand())
                                            {
                                                cmd.Connection = conn;
                                                // The customer id is matched against CUS.TRAID to
                                                // find its LEEID, and the address with that LEEID and
                                                // this address's code (sent as ADRCODE) supplies
                                                // ADRID; an address with no code takes the first one.
                                                // The code is bound once for each of its two
                                                // placeholders. Despite its name, leeid holds that
                                                // ADRID.
                                                cmd.CommandText = "SELECT ADRID FROM ADR WHERE LEEID=(SELECT LEEID FROM CUS WHERE TRAID=:TRAID) AND (:ADRCODE IS NULL OR ADRCODE=:ADRCODE)";
                                                // ODP.NET binds parameters by position by default,
                                                // so the names used here are ignored. The three
                                                // values fill :TRAID and the two :ADRCODE
                                                // placeholders in order.
                                                cmd.Parameters.Add(new OracleParameter("@TRAID", stat));
                                                // A missing code becomes an empty string. Oracle
                                                // treats an empty string as NULL, which makes the
                                                // ':ADRCODE IS NULL' branch true.
                                                cmd.Parameters.Add(new OracleParameter("@ADRCODE", address["CODE"].ToString()));
                                                cmd.Parameters.Add(new OracleParameter("@ADRCODE", address["CODE"].ToString()));
                                                conn.Open();
                                                object s = cmd.ExecuteScalar();
                                                // With no matching address, ExecuteScalar returns
                                                // null. leeid then stays empty and this mobile
                                                // address keeps its current BOID.
                                                leeid = s == null ? "" : s.ToString();
                                                conn.Close();
                                            }
                                        }
                                        // The mobile update runs only when a back-office address
                                        // id was found.
                                        if (!string.IsNullOrEmpty(leeid))
                                        {
                                            using (SqlConnection conn = new Connections.Connection().MobileConnection())
                                            {
                                                using (SqlCommand cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = conn;
                                                    // Each address of the customer receives the
                                                    // back-office address id found for its code.
                                                    cmd.CommandText = "UPDATE ADR set BOID=@BOID WHERE CUSID=@ID AND ISNULL(CODE,'')=@CODE";
                                                    cmd.Parameters.Add(new SqlParameter("@ID", itemRow["CustID"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@BOID", leeid));
                                                    cmd.Parameters.Add(new SqlParameter("@CODE", address["CODE"].ToString()));
                                                    conn.Open();
                                                    cmd.ExecuteNonQuery();
                                                    conn.Close();
                                                }
                                            }
                                        }
                                        }
                                    }
                                    #endregion
                                }
                                catch (Exception ex)
                                {
                                    // Logged without the customer id. The loop then moves on to
                                    // the next customer.
                                    Console.WriteLine(ex);
                                    SetError.NewError("Send Customer", ex?.ToString() ?? "", ex.Message);
                                }
                            }
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            // Reached when the list query or the loop itself fails outside the
                            // per-customer handler.
                            Console.WriteLine(ex);
                            SetError.NewError("Send Customer", ex?.ToString() ?? "", ex.Message);
                        }

                        #endregion
                    });
                    // Cleared only after the awaited work has finished, so calls made during the
                    // run are refused.
                    isCusBusy = false;
                }
            }
            catch (Exception ex)
            {
                // Resetting the flag here keeps one failed run from blocking every later customer
                // sync.
                Console.WriteLine(ex);
                SetError.NewError("SyncCustomer", ex, ex.Message);
                isCusBusy = false;
            }
        }

    }
}
