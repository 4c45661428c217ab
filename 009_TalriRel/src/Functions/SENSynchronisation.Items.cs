/*
 * Runs one two-way item synchronisation pass between a mobile SQL Server database and a
 * back-office Oracle database, and uses the shared isItemBusy flag so that a call arriving during
 * a pass does no work. The pass first pushes items, barcodes and, when enabled, lots created on
 * the mobile side up to the back office. It then pulls VAT rates, units, categories, queued item
 * changes and removals, surcharges and item-surcharge links down into the mobile tables. Three
 * MBDEVGENSETTINGS values read at the start steer the filters and the lot step. Each record uses
 * its own short-lived connection, and many per-record failures are logged through
 * SetError.NewError while the loop moves on.
 */
using TalriRel.Connections;
using TalriRel.Settings;
using Oracle.ManagedDataAccess.Client;
using SelreRa;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Management;
using System.Threading.Tasks;

namespace TalriRel.Functions
{
    partial class SENSynchronisation
    {
        /// <summary>
        /// Callers cannot await this async void method or observe its exceptions. It returns to its
        /// caller at the first await, and the background task finishes the pass on its own. The
        /// outer catch at the end is therefore the last place a failure is logged and the busy flag
        /// is cleared. An exception leaving an async void method is not handed back to the caller
        /// as a faulted task.
        /// </summary>
        public static async void SyncItem()
        {
            // This try encloses the busy check, the await and the flag reset. Anything the awaited
            // task rethrows, such as a settings parse failure that no inner catch handles, ends up
            // in the catch at the bottom of the method.
            try
            {

                // isItemBusy is the only guard against overlapping passes. A call that finds the
                // flag already set skips the whole block. It reaches only the busy message further
                // down and returns without touching either database.
                if (!isItemBusy)
                {
                    // The flag is set before the await, so a second call that arrives while the
                    // background work runs sees it and skips. It is cleared again after the await
                    // completes, or in the outer catch if the task faults.
                    isItemBusy = true;
                    // Everything inside the lambda runs on a thread-pool thread. An exception that
                    // escapes the lambda faults the task, and the await rethrows it into the outer
                    // catch. The three settings reads below have no try of their own, so a failure
                    // there escapes in this way.
                    await Task.Run(() =>
                    {
                        // These defaults apply when the matching setting row is missing. They mean
                        // no item-nature filter, every new item is considered whatever its code,
                        // and the lot upload is skipped.
                        string ItemNature = "";
                        bool SyncOnlyChangedItemsCode = false;
                        bool SyncLotToERP = false;

                        // Each setting is read with its own connection and query. ExecuteScalar
                        // returns null when no row matches, and the default is then kept. A row
                        // whose value1 is NULL returns DBNull instead. DBNull passes the null
                        // check and its text is empty, which here has the same effect as the empty
                        // default.
                        using (var Con = new Connection().MobileConnection())
                        {

                            var Cmd = new SqlCommand
                            {
                                Connection = Con,
                                CommandText = "select top(1)value1 from MBDEVGENSETTINGS where name='NewItemsNatureSync'"
                            };
                            Con.Open();
                            var value = Cmd.ExecuteScalar();
                            if (value != null)
                            {
                                // The text is later pasted unchanged inside an SQL IN list against
                                // ItemNature.Identifier. It must therefore already be written as
                                // SQL list items. For example, a value of 1,2 produces Identifier
                                // in (1,2) in all three upload queries.
                                ItemNature = value.ToString();
                            }
                            Con.Close();
                        }

                        using (var Con = new Connection().MobileConnection())
                        {

                            var Cmd = new SqlCommand
                            {
                                Connection = Con,
                                CommandText = "select top(1)value1 from MBDEVGENSETTINGS where name='SyncOnlyChangedItemsCode'"
                            };
                            Con.Open();
                            var value = Cmd.ExecuteScalar();
                            if (value != null)
                            {
                                // bool.Parse accepts only true or false, ignoring case and
                                // surrounding white space. Any other text throws FormatException,
                                // and that includes the empty text produced from a NULL value1.
                                // The exception ends the whole pass through the outer catch before
                                // any data moves.
                                SyncOnlyChangedItemsCode = bool.Parse(value.ToString());
                            }
                            Con.Close();
                        }

                        using (var Con = new Connection().MobileConnection())
                        {

                            var Cmd = new SqlCommand
                            {
                                Connection = Con,
                                CommandText = "select top(1)value1 from MBDEVGENSETTINGS where name='SyncLotToERP'"
                            };
                            Con.Open();
                            var value = Cmd.ExecuteScalar();
                            if (value != null)
                            {
                                // Only this flag decides whether the lot upload further down runs.
                                // Items and barcodes are not affected by it, and the same parse
                                // rule applies as for the previous setting.
                                SyncLotToERP = bool.Parse(value.ToString());
                            }
                            Con.Close();
                        }

                        // This is the upload step for items created on the mobile side and flagged
                        // NEW=1. A failure while reading the list or the currency is logged under
                        // CreateItem and skips the whole step. Failures on single rows are caught
                        // inside the loop, so the remaining rows are still processed.
                        try
                        {
                            DataTable NewSto = new DataTable("NewSto");
                            using (var Con = new Connection().MobileConnection())
                            {
                                var cmd = new SqlCommand()
                                {
                                    Connection = Con
                                };
                                // The inner joins select a STO row only when both its unit and its
                                // VAT rows exist. FPABOID and UNIBOID carry the back-office ids of
                                // those rows. They become the VATID and UNIIDA values sent when
                                // the item is created.
                                cmd.CommandText = "Select sto.*,fpa.boid as FPABOID,uni.boid as UNIBOID from STO inner join uni on uni.id=sto.uniid inner join fpa on fpa.id=sto.fpaid Where NEW=1";
                                if (!string.IsNullOrEmpty(ItemNature))
                                {
                                    // When ItemNature is empty the filter is left off and every
                                    // NEW=1 row is taken. Otherwise the setting text is
                                    // concatenated as it stands. For example, 1,2 appends and
                                    // ItemNatureID in (select ID from ItemNature where Identifier
                                    // in (1,2)).
                                    cmd.CommandText += " and ItemNatureID in (select ID from ItemNature where Identifier in (" + ItemNature + ")) ";
                                }
                                if (SyncOnlyChangedItemsCode)
                                {
                                    // While this setting is true, rows whose code still starts
                                    // with NEW_CODE are held back and stay NEW=1 for a later pass.
                                    // In a LIKE pattern the underscore matches any single
                                    // character, so a code such as NEWXCODE5 is held back as well.
                                    cmd.CommandText += " and sto.code not like 'NEW_CODE%' ";

                                }
                                var da = new SqlDataAdapter(cmd);
                                // When the connection is closed, Fill opens it and closes it again
                                // itself. That is why no explicit Open appears around this read.
                                da.Fill(NewSto);
                            }

                            // The currency is read once per pass from the loaded configuration and
                            // is used only in the price update for items the back office already
                            // has. If the Galaxy table has no rows, Rows[0] throws here inside the
                            // step's try, and the whole item upload is logged and skipped.
                            string currencyboid = ReadXml.Galaxy.Rows[0]["CurrencyID"].ToString();
                            foreach (DataRow row in NewSto.Rows)
                            {
                                try
                                {
                                    #region
                                    // The item code is looked up in STI. That decides whether the
                                    // item is created upstream or only has its gross price pushed.
                                    bool exists = false;
                                    using (var Con = new Connection().BackOfficeOraConnection())
                                    using (var Cmd = new OracleCommand
                                    {
                                        Connection = Con
                                    })
                                    {
                                        Cmd.CommandText = "Select Count(1) From STI Where CODCODE=:CODE";
                                        Cmd.Parameters.Add(new OracleParameter("CODE", row["CODE"]));
                                        // This prints the statement text with its :CODE
                                        // placeholder, not the bound value, so the console shows
                                        // the same line for every row. The barcode and lot checks
                                        // below print in the same way.
                                        Console.WriteLine("Is: " + Cmd.CommandText);
                                        Con.Open();
                                        // COUNT comes back from Oracle as a NUMBER, which the
                                        // managed provider returns as decimal. The value is
                                        // therefore parsed from its text rather than cast to int.
                                        // The SQL Server counts further down can be cast directly
                                        // because SQL Server returns COUNT as int.
                                        exists = int.Parse(Cmd.ExecuteScalar().ToString()) > 0;
                                        Con.Close();
                                    }
                                    if (!exists)
                                    {
                                        // The credentials for the SelreRa Entities calls come from
                                        // the Username and Password columns of the first
                                        // SENConnection row in the loaded configuration. If that
                                        // table or row is missing, the read throws and only this
                                        // item is logged and skipped.
                                        var cnAr = ReadXml.Connection.Tables["SENConnection"].Rows[0];
                                        var entities = new SelreRa.Entities();
                                        DataSet ds = new DataSet();
                                        // This one-row table named Item is the whole payload
                                        // handed to CreateItem inside a DataSet. No value is ever
                                        // assigned to CBNCODE, so it goes out as DBNull, which a
                                        // new DataRow holds by default.
                                        var itemTable = new DataTable
                                        {
                                            TableName = "Item"
                                        };
                                        itemTable.Columns.Add("Codecode");
                                        itemTable.Columns.Add("Description");
                                        // Price is the only typed column. Assigning the source
                                        // value converts it to decimal, and a value that cannot be
                                        // converted throws, so the item is logged and skipped.
                                        itemTable.Columns.Add("Price", typeof(decimal));
                                        itemTable.Columns.Add("ACACODESALES");
                                        itemTable.Columns.Add("VATID");
                                        itemTable.Columns.Add("UNIIDA");
                                        itemTable.Columns.Add("CBNCODE");
                                        var ir = itemTable.NewRow();
                                        // The row is added to the table before its values are
                                        // filled in. Every write that follows therefore goes to
                                        // Rows[0], which is the only row.
                                        itemTable.Rows.Add(ir);
                                        itemTable.Rows[0]["Description"] = row["Notes"];
                                        itemTable.Rows[0]["Price"] = row["Price"];
                                        itemTable.Rows[0]["ACACODESALES"] = "71";
                                        itemTable.Rows[0]["VATID"] = row["FPABOID"];
                                        itemTable.Rows[0]["UNIIDA"] = row["UNIBOID"];
                                        itemTable.Rows[0]["Codecode"] = row["CODE"];
                                        ds.Tables.Add(itemTable);
                                        // A non-zero result is taken as the item's new back-office
                                        // id. A result of zero changes nothing, so the mobile row
                                        // keeps NEW=1 and is offered again on the next pass.
                                        long x = entities.CreateItem(ds, cnAr["Username"].ToString(), cnAr["Password"].ToString());
                                        if (x != 0)
                                        {
                                            using (var Con = new Connection().MobileConnection())
                                            using (var Cmd = new SqlCommand())
                                            {
                                                Cmd.Connection = Con;
                                                // NEW is cleared and the returned id is stored in
                                                // the same statement. The row is then not created
                                                // twice, and the download part can later match the
                                                // item by BOID and update it instead of inserting it
                                                // again.
                                                Cmd.CommandText = "Update sto set NEW=0,boid=@boid where ID=@ID;";
                                                Cmd.Parameters.Add(new SqlParameter("@ID", row["ID"]));
                                                Cmd.Parameters.Add(new SqlParameter("@boid", x.ToString()));
                                                // SqlDataAdapter.Fill is used only to execute the
                                                // update. It opens and closes the connection itself,
                                                // and the empty DataTable is there because Fill
                                                // needs a target.
                                                var da = new SqlDataAdapter(Cmd);
                                                var dt = new DataTable();
                                                da.Fill(dt);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The code already exists upstream, so only the gross
                                        // price is written. The row is chosen by the item's stored
                                        // BOID and the configured currency, plus the fixed
                                        // conditions in the WHERE clause. If no row matches,
                                        // ExecuteNonQuery changes nothing and raises no error.
                                        using (var Con = new Connection().BackOfficeOraConnection())
                                        using (var Cmd = new OracleCommand())
                                        {
                                            Cmd.Connection = Con;
                                            Cmd.CommandText = "update stp set itpgrossprice=:PRICE,sys_lupd=sysdate where ptpid=-1 and curid=:CURID and wrhid=-1 and itpactive=1 and mciid=:MCIID";
                                            Cmd.Parameters.Add(new OracleParameter("@PRICE", row["PRICE"]));
                                            Cmd.Parameters.Add(new OracleParameter("@CURID", currencyboid));
                                            Cmd.Parameters.Add(new OracleParameter("@MCIID", row["BOID"]));
                                            Con.Open();
                                            Cmd.ExecuteNonQuery();
                                            Con.Close();
                                        }
                                        using (var Con = new Connection().MobileConnection())
                                        using (var Cmd = new SqlCommand())
                                        {
                                            Cmd.Connection = Con;
                                            // The row is marked done without checking how many
                                            // price rows changed. If the price update throws, this
                                            // line is skipped and the row keeps NEW=1 for a retry.
                                            Cmd.CommandText = "update Sto set new=0 where ID=@ID";
                                            Cmd.Parameters.Add(new SqlParameter("@ID", row["ID"]));
                                            Con.Open();
                                            Cmd.ExecuteNonQuery();
                                            Con.Close();
                                        }

                                    }
                                    #endregion
                                }
                                catch (SqlException sqlex)
                                {
                                    Console.WriteLine(sqlex);
                                    // Each failed row is logged with its code in front of the
                                    // exception text, and the loop goes on to the next row. Both
                                    // catch blocks do the same thing.
                                    SetError.NewError("CreateItem", "Code=" + row["CODE"].ToString() + " " + sqlex, sqlex.Message);
                                }
                                catch (Exception sqlex)
                                {
                                    Console.WriteLine(sqlex);
                                    SetError.NewError("CreateItem", "Code=" + row["CODE"].ToString() + " " + sqlex, sqlex.Message);
                                }
                            }
                        }
                        catch (SqlException ex)
                        {
                            Console.WriteLine(ex);
                            // This is reached only when the list read or the currency lookup
                            // fails, since each row has its own catch. The barcode step below
                            // still runs afterwards.
                            SetError.NewError("CreateItem", ex, ex.Message);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            SetError.NewError("CreateItem", ex, ex.Message);
                        }

                        // This step sends mobile barcodes flagged NEW=1 to the back office when
                        // they are not there yet. It runs even when the item step failed, because
                        // that failure was caught above.
                        try
                        {
                            DataTable BRC = new DataTable("BRC");
                            using (var MobileConnection = new Connection().MobileConnection())
                            {
                                var cmd = new SqlCommand()
                                {
                                    Connection = MobileConnection
                                };
                                // ItemID is the owning item's back-office id, taken from STO.BOID.
                                // For an item not yet created upstream it is NULL. The STI lookup
                                // below then finds no row, and the barcode waits for a later pass.
                                cmd.CommandText = "Select a.ID as ID, StoID, BarCode, Items, a.BOID as BRCID, b.BOID as ItemID From BRC a Inner Join STO b on a.STOID=b.ID Where a.NEW=1";
                                if (!string.IsNullOrEmpty(ItemNature))
                                {
                                    // This is the same nature filter as in the item step, applied
                                    // through the joined STO row. SyncOnlyChangedItemsCode is not
                                    // applied to barcodes.
                                    cmd.CommandText += " and b.ItemNatureID in (select ID from ItemNature where Identifier in (" + ItemNature + "))";
                                }
                                var da = new SqlDataAdapter(cmd);
                                da.Fill(BRC);
                            }

                            foreach (DataRow item in BRC.Rows)
                            {
                                try
                                {
                                    #region
                                    bool exists = false;
                                    using (var Con = new Connection().BackOfficeOraConnection())
                                    using (var Cmd = new OracleCommand
                                    {
                                        Connection = Con
                                    })
                                    {
                                        // The barcode text is looked up in STC.CODCODE. When it is
                                        // already there nothing else happens: the mobile row keeps
                                        // NEW=1 and is checked again on every pass.
                                        Cmd.CommandText = "Select Count(1) From STC Where CODCODE=:BARCODE";
                                        Cmd.Parameters.Add(new OracleParameter("BARCODE", item["BarCode"]));
                                        Console.WriteLine("Is: " + Cmd.CommandText);
                                        Con.Open();
                                        exists = int.Parse(Cmd.ExecuteScalar().ToString()) > 0;
                                        Con.Close();
                                    }
                                    if (!exists)
                                    {
                                        try
                                        {
                                            var cnAr = ReadXml.Connection.Tables["SENConnection"].Rows[0];
                                            using (var Con = new Connection().BackOfficeOraConnection())
                                            using (var Cmd = new OracleCommand
                                            {
                                                Connection = Con
                                            })
                                            {
                                                // This confirms that the item exists in STI. The
                                                // result overwrites ItemID in the in-memory row, and
                                                // that row is what SendBarcode receives. When no row
                                                // matches, ExecuteScalar returns null and ToString
                                                // throws NullReferenceException, which the catch
                                                // around this block logs under SyncItem.
                                                Cmd.CommandText = "select MCIID from STI where MCIID =:ItemID";
                                                Cmd.Parameters.Add(new OracleParameter(":ItemID", item["ItemID"]));
                                                Con.Open();
                                                item["ItemID"] = Cmd.ExecuteScalar().ToString();
                                                Con.Close();
                                            }
                                            Console.WriteLine("MCIID= " + item["ItemID"].ToString());
                                            try
                                            {
                                                SelreRa.Entities entity = new SelreRa.Entities();
                                                // SendBarcode receives the whole DataRow with the
                                                // columns selected above: ID, StoID, BarCode, Items,
                                                // BRCID and ItemID. Only a true result clears NEW. A
                                                // false result leaves the barcode for the next pass
                                                // without logging anything.
                                                if (entity.SendBarcode(item, cnAr["Username"].ToString(), cnAr["Password"].ToString()))
                                                {
                                                    using (var Con = new Connection().MobileConnection())
                                                    using (var Cmd = new SqlCommand())
                                                    {
                                                        Cmd.Connection = Con;
                                                        // NEW is cleared, and BOID receives ItemID, the
                                                        // owning item's back-office id confirmed by the
                                                        // lookup above.
                                                        Cmd.CommandText = "Update BRC set NEW=0, BOID = @BOID where ID=@ID;";
                                                        Cmd.Parameters.Add(new SqlParameter("@ID", item["ID"]));
                                                        Cmd.Parameters.Add(new SqlParameter("@BOID", item["ItemID"]));
                                                        var da = new SqlDataAdapter(Cmd);
                                                        var dt = new DataTable();
                                                        da.Fill(dt);
                                                    }
                                                }
                                            }
                                            catch (Exception SENEX)
                                            {
                                                Console.WriteLine(SENEX);
                                                SetError.NewError("SyncBarcode", SENEX + "\nItemID: " + item["ItemID"], SENEX.Message);
                                                // isItemBusy stays set here and in the catch blocks
                                                // that follow, because the run is still in progress.
                                            }
                                        }
                                        catch (SqlException sqlex)
                                        {
                                            Console.WriteLine(sqlex);
                                            // Failures reading the credentials or during the STI
                                            // lookup land here, including the missing-item case.
                                            // The barcode keeps NEW=1 and the loop continues.
                                            SetError.NewError("SyncItem", sqlex, sqlex.Message);
                                        }
                                        catch (Exception sqlex)
                                        {
                                            Console.WriteLine(sqlex);
                                            SetError.NewError("SyncItem", sqlex, sqlex.Message);
                                        }

                                    }
                                    #endregion
                                }
                                catch (SqlException sqlex)
                                {
                                    Console.WriteLine(sqlex);
                                    SetError.NewError("SyncItem", sqlex, sqlex.Message);
                                }
                                catch (Exception sqlex)
                                {
                                    Console.WriteLine(sqlex);
                                    SetError.NewError("SyncItem", sqlex, sqlex.Message);
                                }
                            }
                        }
                        catch (SqlException ex)
                        {
                            Console.WriteLine(ex);
                            SetError.NewError("SyncItem", ex, ex.Message);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            SetError.NewError("SyncItem", ex, ex.Message);
                        }

                        Console.WriteLine("SEN AlterCodes Finished");

                        // The lot upload runs only when SyncLotToERP was read as true. Otherwise
                        // the pass goes straight on to the download part.
                        if (SyncLotToERP)
                        {
                            try
                            {
                                DataTable Lot = new DataTable("Lot");
                                using (var MobileConnection = new Connection().MobileConnection())
                                {
                                    var cmd = new SqlCommand()
                                    {
                                        Connection = MobileConnection
                                    };
                                    // This selects mobile lots flagged ISNEW=1 together with their
                                    // item's back-office id. It applies the same nature filter as
                                    // the item and barcode steps.
                                    cmd.CommandText = "Select a.*, b.BOID as ItemID From Lot a Inner Join STO b on a.STOID=b.ID Where a.ISNEW=1";
                                    if (!string.IsNullOrEmpty(ItemNature))
                                    {
                                        cmd.CommandText += " and b.ItemNatureID in (select ID from ItemNature where Identifier in (" + ItemNature + "))";
                                    }
                                    var da = new SqlDataAdapter(cmd);
                                    da.Fill(Lot);
                                }
                                foreach (DataRow item in Lot.Rows)
                                {
                                    try
                                    {
                                        #region
                                        bool exists = false;
                                        using (var Con = new Connection().BackOfficeOraConnection())
                                        using (var Cmd = new OracleCommand
                                        {
                                            Connection = Con
                                        })
                                        {
                                            // Lots are matched upstream by code alone.
                                            // item["Code"] and item["CODE"] reach the same column,
                                            // because a DataRow column lookup falls back to a
                                            // case-insensitive match.
                                            Cmd.CommandText = "Select Count(1) From Lot Where LotCode=:LOTCODE";
                                            Cmd.Parameters.Add(new OracleParameter("LOTCODE", item["Code"]));
                                            Console.WriteLine("Is: " + Cmd.CommandText);
                                            Con.Open();
                                            exists = int.Parse(Cmd.ExecuteScalar().ToString()) > 0;
                                            Con.Close();
                                        }
                                        if (!exists)
                                        {
                                            try
                                            {
                                                var cnAr = ReadXml.Connection.Tables["SENConnection"].Rows[0];
                                                string LOTID = "";
                                                using (var Con = new Connection().BackOfficeOraConnection())
                                                using (var Cmd = new OracleCommand
                                                {
                                                    Connection = Con
                                                })
                                                {
                                                    // The new lot takes its id from lot_SQ.nextval and
                                                    // its start and insert times from the database
                                                    // clock, and lotnotforsale is fixed at 0. The end
                                                    // and initial dates come from the mobile
                                                    // EXPIRATIONDATE and PRODUCTIONDATE.
                                                    Cmd.CommandText = "insert into lot (lotid,lotcode,lotcodeother,lotstartdate,lotenddate,sys_ins,lotinitialdate,lotremarks,lotnotforsale) values (lot_SQ.nextval,:lotcode,:lotcodeother,SYSDATE,:lotenddate,SYSDATE,:lotinitialdate,:lotremarks,0)";
                                                    Cmd.Parameters.Add(new OracleParameter(":lotcode", item["CODE"]));
                                                    Cmd.Parameters.Add(new OracleParameter(":lotcodeother", item["ALTERCODE"]));
                                                    Cmd.Parameters.Add(new OracleParameter(":lotenddate", item["EXPIRATIONDATE"]));

                                                    Cmd.Parameters.Add(new OracleParameter(":lotinitialdate", item["PRODUCTIONDATE"]));
                                                    Cmd.Parameters.Add(new OracleParameter(":lotremarks", item["COMMENTS"]));
                                                    Con.Open();
                                                    Cmd.ExecuteNonQuery();
                                                    Con.Close();
                                                }
                                                using (var Con = new Connection().BackOfficeOraConnection())
                                                using (var Cmd = new OracleCommand
                                                {
                                                    Connection = Con
                                                })
                                                {
                                                    // The insert does not return the id the sequence
                                                    // chose, so it is read back by lot code. If several
                                                    // lots share that code, ExecuteScalar returns the
                                                    // LOTID of the first row the query yields.
                                                    Cmd.CommandText = "Select LOTID From Lot Where LotCode=:LOTCODE";
                                                    Cmd.Parameters.Add(new OracleParameter("LOTCODE", item["Code"]));
                                                    Con.Open();
                                                    LOTID = Cmd.ExecuteScalar().ToString();
                                                    Con.Close();
                                                }
                                                try
                                                {
                                                    // By this point the upstream insert has already been
                                                    // executed. If the mobile update below fails, the
                                                    // lot keeps ISNEW=1 locally, and the next pass finds
                                                    // the code upstream and skips it.
                                                    if (!string.IsNullOrEmpty(LOTID))
                                                    {
                                                        using (var Con = new Connection().MobileConnection())
                                                        using (var Cmd = new SqlCommand())
                                                        {
                                                            Cmd.Connection = Con;
                                                            Cmd.CommandText = "Update Lot set isNEW=0, BOID = @BOID where ID=@ID;";
                                                            Cmd.Parameters.Add(new SqlParameter("@ID", item["ID"]));
                                                            Cmd.Parameters.Add(new SqlParameter("@BOID", LOTID));
                                                            var da = new SqlDataAdapter(Cmd);
                                                            var dt = new DataTable();
                                                            da.Fill(dt);
                                                        }
                                                    }
                                                }
                                                catch (Exception SENEX)
                                                {
                                                    Console.WriteLine(SENEX);
                                                    // A failure in the mobile update is logged with the
                                                    // lot code. The next lot is processed normally.
                                                    SetError.NewError("SyncLot", SENEX + "\nLotCode: " + item["CODE"], SENEX.Message);
                                                }
                                            }
                                            catch (SqlException sqlex)
                                            {
                                                Console.WriteLine(sqlex);
                                                SetError.NewError("SyncItem", sqlex, sqlex.Message);
                                            }
                                            catch (Exception sqlex)
                                            {
                                                Console.WriteLine(sqlex);
                                                SetError.NewError("SyncItem", sqlex, sqlex.Message);
                                            }

                                        }
                                        #endregion
                                    }
                                    catch (SqlException sqlex)
                                    {
                                        Console.WriteLine(sqlex);
                                        SetError.NewError("SyncItem", sqlex, sqlex.Message);
                                    }
                                    catch (Exception sqlex)
                                    {
                                        Console.WriteLine(sqlex);
                                        SetError.NewError("SyncItem", sqlex, sqlex.Message);
                                    }
                                }
                            }
                            catch (SqlException ex)
                            {
                                Console.WriteLine(ex);
                                SetError.NewError("SyncItem", ex, ex.Message);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex);
                                SetError.NewError("SyncItem", ex, ex.Message);
                            }

                        }

                        Console.WriteLine("SEN Lot Finished");

                        // This is the download part. It is wrapped in one outer try, so an
                        // exception in any unguarded step ends the rest of the download,
                        // surcharges included, and is logged under SyncItem. Unguarded steps are
                        // the table reads, the category loops, the category reassignment and the
                        // removal loop.
                        try
                        {

                            var dtItems = new DataTable("Item");
                            Console.WriteLine("Start");
                            DataTable dtSttings = new DataTable();
                            using (var MobileConnection = new Connection().MobileConnection())
                            using (var cmd = new SqlCommand())
                            {
                                cmd.Connection = MobileConnection;
                                // All general settings are loaded into memory here. They are used
                                // by the SupplierItems lookup made after the item loop.
                                cmd.CommandText = "select * from MBDEVGENSETTINGS ";
                                using (SqlDataAdapter dsItems = new SqlDataAdapter(cmd))
                                    dsItems.Fill(dtSttings);
                            }
                            // z_orgtb_item works as a queue of back-office item events. Event 1
                            // rows are changes to apply here, and Event 0 rows are removals
                            // handled further down. Each row is deleted from the queue once it has
                            // been handled.
                            using (var dwConnection = new Connection().BackOfficeOraConnection())
                            using (var dwSelect = new OracleCommand
                            {
                                Connection = dwConnection,
                                CommandText = "select ID from z_orgtb_item Where Event = 1"
                            }) new OracleDataAdapter(dwSelect).Fill(dtItems);

                            // VAT rates, units and categories are refreshed only when at least one
                            // change is queued. They are refreshed before the items themselves, so
                            // the FPA, UNI and SCA rows that the item's getMOBID lookups name
                            // already exist.
                            if (dtItems.Rows.Count > 0)
                            {
                                DataTable dtVAT = new DataTable("VAT");
                                using (var dwConnection = new Connection().BackOfficeOraConnection())
                                using (var dwSelect = new OracleCommand
                                {
                                    Connection = dwConnection,
                                    CommandText = "select * from z_orgvw_vat "
                                }) new OracleDataAdapter(dwSelect).Fill(dtVAT);
                                // Each VAT row is matched by BOID. It is updated when present and
                                // inserted otherwise. A failure is logged under MB FPA and the
                                // loop continues with the next rate.
                                foreach (DataRow dr in dtVAT.Rows)
                                {
                                    try
                                    {
                                        bool exists = false;
                                        using (var MobileConnection = new Connection().MobileConnection())
                                        using (var cmd = new SqlCommand())
                                        {
                                            cmd.Connection = MobileConnection;
                                            cmd.CommandText = "Select count(1) From FPA Where BOID=@BOID";
                                            cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                            MobileConnection.Open();
                                            // SQL Server returns COUNT as int, so the boxed result
                                            // can be unboxed with a plain cast.
                                            exists = (int)cmd.ExecuteScalar() > 0;
                                            MobileConnection.Close();
                                        }
                                        if (exists)
                                        {
                                            using (var MobileConnection = new Connection().MobileConnection())
                                            using (var cmd = new SqlCommand())
                                            {
                                                cmd.Connection = MobileConnection;
                                                cmd.CommandText = "Update FPA Set NAME=@NAME, BASIC=@BASIC, LOW=@LOW, FREE=@FREE Where BOID=@BOID;";
                                                cmd.Parameters.Add(new SqlParameter("@NAME", dr["NAME"]));
                                                cmd.Parameters.Add(new SqlParameter("@BASIC", dr["BASIC"]));
                                                cmd.Parameters.Add(new SqlParameter("@LOW", dr["LOW"]));
                                                cmd.Parameters.Add(new SqlParameter("@FREE", dr["FREE"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                                MobileConnection.Open();
                                                cmd.ExecuteNonQuery();
                                                MobileConnection.Close();
                                            }
                                            continue;

                                        }
                                        else
                                        {
                                            using (var MobileConnection = new Connection().MobileConnection())
                                            using (var cmd = new SqlCommand())
                                            {
                                                cmd.Connection = MobileConnection;
                                                cmd.CommandText = "INSERT INTO [FPA] (NAME, BASIC, LOW, FREE, BOID) VALUES (@NAME, @BASIC, @LOW, @FREE, @BOID)";
                                                cmd.Parameters.Add(new SqlParameter("@NAME", dr["NAME"]));
                                                cmd.Parameters.Add(new SqlParameter("@BASIC", dr["BASIC"]));
                                                cmd.Parameters.Add(new SqlParameter("@LOW", dr["LOW"]));
                                                cmd.Parameters.Add(new SqlParameter("@FREE", dr["FREE"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                                MobileConnection.Open();
                                                cmd.ExecuteNonQuery();
                                                MobileConnection.Close();
                                            }
                                        }
                                    }
                                    catch (Exception SqlEX)
                                    {
                                        Console.WriteLine(SqlEX);
                                        SetError.NewError("MB FPA", SqlEX, SqlEX.Message);
                                    }

                                }

                                #region

                                DataTable dtUni = new DataTable("UNI");
                                // Units are read in descending basicuniid order. Before each row
                                // is stored, its BASICUNIID is passed through getMOBID against
                                // UNI, so it refers to another row of the same mobile table.
                                // Otherwise the upsert by BOID follows the same pattern as the VAT
                                // loop.
                                using (var dwConnection = new Connection().BackOfficeOraConnection())
                                using (var dwSelect = new OracleCommand
                                {
                                    Connection = dwConnection,
                                    CommandText = "select * from z_orgvw_uni order by basicuniid desc"
                                }) new OracleDataAdapter(dwSelect).Fill(dtUni);
                                foreach (DataRow dr in dtUni.Rows)
                                {
                                    try
                                    {
                                        bool exists = false;
                                        using (var MobileConnection = new Connection().MobileConnection())
                                        using (var cmd = new SqlCommand())
                                        {
                                            cmd.Connection = MobileConnection;
                                            cmd.CommandText = "Select count(1) From UNI Where BOID=@BOID";
                                            cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                            MobileConnection.Open();
                                            exists = (int)cmd.ExecuteScalar() > 0;
                                            MobileConnection.Close();
                                        }
                                        if (exists)
                                        {
                                            using (var MobileConnection = new Connection().MobileConnection())
                                            using (var cmd = new SqlCommand())
                                            {
                                                cmd.Connection = MobileConnection;
                                                cmd.CommandText = "Update UNI Set BASICUNIID=@BASICUNIID, NAME=@NAME, ABBR=@ABBR, RATIO=@RATIO,AADECODE=@AADECODE Where BOID=@BOID;";
                                                // The update and insert branches translate
                                                // BASICUNIID identically. All other unit fields are
                                                // copied unchanged from the view.
                                                cmd.Parameters.Add(new SqlParameter("@BASICUNIID", CommonFunctions.getMOBID("UNI", dr["BASICUNIID"])));
                                                cmd.Parameters.Add(new SqlParameter("@NAME", dr["NAME"]));
                                                cmd.Parameters.Add(new SqlParameter("@ABBR", dr["ABBR"]));
                                                cmd.Parameters.Add(new SqlParameter("@RATIO", dr["RATIO"]));
                                                cmd.Parameters.Add(new SqlParameter("@AADECODE", dr["AADECODE"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                                MobileConnection.Open();
                                                cmd.ExecuteNonQuery();
                                                MobileConnection.Close();
                                            }
                                            continue;

                                        }
                                        else
                                        {
                                            using (var MobileConnection = new Connection().MobileConnection())
                                            using (var cmd = new SqlCommand())
                                            {
                                                cmd.Connection = MobileConnection;
                                                cmd.CommandText = "INSERT INTO [UNI] (BASICUNIID, NAME, ABBR, RATIO, BOID,AADECODE) VALUES (@BASICUNIID, @NAME, @ABBR, @RATIO, @BOID,@AADECODE)";
                                                cmd.Parameters.Add(new SqlParameter("@BASICUNIID", CommonFunctions.getMOBID("UNI", dr["BASICUNIID"])));
                                                cmd.Parameters.Add(new SqlParameter("@NAME", dr["NAME"]));
                                                cmd.Parameters.Add(new SqlParameter("@ABBR", dr["ABBR"]));
                                                cmd.Parameters.Add(new SqlParameter("@RATIO", dr["RATIO"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                                cmd.Parameters.Add(new SqlParameter("@AADECODE", dr["AADECODE"]));
                                                MobileConnection.Open();
                                                cmd.ExecuteNonQuery();
                                                MobileConnection.Close();
                                            }

                                        }
                                    }
                                    catch (Exception SqlEX)
                                    {
                                        Console.WriteLine(SqlEX);
                                        SetError.NewError("MB UNI", SqlEX, SqlEX.Message);
                                    }

                                }
                                #endregion

                                // Categories are synchronised in two passes. This pass upserts
                                // names and notes by BOID. The next pass fills in the root and
                                // parent links, so every referenced category already has a mobile
                                // row when getMOBID is asked for it.
                                DataTable ItemCategories = new DataTable();
                                using (var dwConnection = new Connection().BackOfficeOraConnection())
                                using (var dwSelect = new OracleCommand
                                {
                                    Connection = dwConnection,
                                    CommandText = "select ic.* from Z_ORGVW_ITEMCATEGORY ic order by Name "
                                }) new OracleDataAdapter(dwSelect).Fill(ItemCategories);



                                foreach (DataRow drICs in ItemCategories.Rows)
                                {
                                    var Exists = false;
                                    using (SqlConnection MobileConnection = new Connection().MobileConnection())
                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = MobileConnection;
                                        // The category is matched by BOID. When it exists, only
                                        // Name and Notes are updated and continue skips the insert
                                        // below.
                                        cmd.CommandText = "Select count(1) from SCA where BOID = @BOID;";
                                        cmd.Parameters.Add(new SqlParameter("@BOID", drICs["BOID"]));
                                        MobileConnection.Open();
                                        Exists = (int)cmd.ExecuteScalar() > 0;
                                        MobileConnection.Close();
                                    }

                                    if (Exists)
                                    {
                                        using (SqlConnection MobileConnection = new Connection().MobileConnection())
                                        using (SqlCommand cmd = new SqlCommand())

                                        {
                                            cmd.Connection = MobileConnection;
                                            cmd.CommandText = "Update SCA Set Name=@Name, Notes=@Notes  where BOID = @BOID;";
                                            cmd.Parameters.Add(new SqlParameter("@Name", drICs["NAME"]));
                                            cmd.Parameters.Add(new SqlParameter("@Notes", drICs["NOTES"]));
                                            cmd.Parameters.Add(new SqlParameter("@BOID", drICs["BOID"]));
                                            MobileConnection.Open();
                                            cmd.ExecuteNonQuery();
                                            MobileConnection.Close();
                                        }
                                        continue;
                                    }


                                    using (SqlConnection MobileConnection = new Connection().MobileConnection())
                                    using (SqlCommand cmd = new SqlCommand())

                                    {
                                        cmd.Connection = MobileConnection;
                                        cmd.CommandText = "Insert Into SCA (NAME, NOTES, BOID) Values (@Name, @Notes, @BOID);";
                                        cmd.Parameters.Add(new SqlParameter("@Name", drICs["NAME"]));
                                        cmd.Parameters.Add(new SqlParameter("@Notes", drICs["NOTES"]));
                                        cmd.Parameters.Add(new SqlParameter("@BOID", drICs["BOID"]));
                                        MobileConnection.Open();
                                        cmd.ExecuteNonQuery();
                                        MobileConnection.Close();
                                    }
                                }

                                // This second pass walks every mobile category, including ones the
                                // back-office view no longer lists.
                                DataTable dtItemCategories = new DataTable();

                                using (SqlConnection MobileConnection = new Connection().MobileConnection())
                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = MobileConnection;
                                    cmd.CommandText = "Select * from SCA ;";
                                    using (SqlDataAdapter dsItems = new SqlDataAdapter(cmd))
                                        dsItems.Fill(dtItemCategories);

                                }
                                Console.WriteLine("ItemCategoriesCount: " + dtItemCategories.Rows.Count);
                                foreach (DataRow drItemCategorie in dtItemCategories.Rows)
                                {
                                    DataTable dtICS = new DataTable();
                                    // Each mobile category is looked up again by its BOID to fetch
                                    // ROOTID, PARENTID and PARENTINDEX. The read yields zero or
                                    // more rows, and only the first one is used below.
                                    using (var dwConnection = new Connection().BackOfficeOraConnection())
                                    using (var dwSelect = new OracleCommand
                                    {
                                        Connection = dwConnection,
                                        CommandText = "select * from z_ORGVW_ITEMCATEGORY WHERE BOID=:BOID ",

                                    })
                                    {
                                        dwSelect.Parameters.Add(new OracleParameter("@BOID", drItemCategorie["BOID"]));
                                        new OracleDataAdapter(dwSelect).Fill(dtICS);
                                    }

                                    if (dtICS.Rows.Count > 0)
                                    {
                                        using (SqlConnection MobileConnection = new Connection().MobileConnection())
                                        using (SqlCommand cmd = new SqlCommand
                                        {
                                            Connection = MobileConnection,
                                            CommandText = "Update SCA Set ROOTID =  @RootID , PARENTID = @ParentID, PARENTINDEX = @ParentIndex where ID = @ID"
                                        })
                                        {
                                            string ID = drItemCategorie["ID"].ToString();

                                            string RootID = CommonFunctions.getMOBID("SCA", dtICS.Rows[0]["ROOTID"]).ToString();
                                            string ParentID = CommonFunctions.getMOBID("SCA", dtICS.Rows[0]["PARENTID"]).ToString();
                                            string ParentIndex = dtICS.Rows[0]["PARENTINDEX"].ToString();
                                            cmd.Parameters.Add(new SqlParameter("@ID", ID));
                                            // ROOTID and PARENTID are stored as the mobile keys
                                            // that getMOBID returns for SCA, and PARENTINDEX is
                                            // copied unchanged. For example, a back-office
                                            // PARENTID of 40 is stored as the value getMOBID
                                            // returns for SCA and 40.
                                            cmd.Parameters.Add(new SqlParameter("@RootID", CommonFunctions.getMOBID("SCA", dtICS.Rows[0]["ROOTID"])));
                                            cmd.Parameters.Add(new SqlParameter("@ParentID", CommonFunctions.getMOBID("SCA", dtICS.Rows[0]["PARENTID"])));
                                            cmd.Parameters.Add(new SqlParameter("@ParentIndex", dtICS.Rows[0]["PARENTINDEX"]));
                                            MobileConnection.Open();
                                            cmd.ExecuteNonQuery();
                                            MobileConnection.Close();
                                        }
                                        continue;
                                    }

                                    // A mobile category missing from the view is not deleted. Its
                                    // root, parent and index are set to null, so it stays in SCA
                                    // with no parent.
                                    using (SqlConnection MobileConnection = new Connection().MobileConnection())
                                    using (SqlCommand cmd = new SqlCommand
                                    {
                                        Connection = MobileConnection,
                                        CommandText = "Update SCA Set ROOTID =  null , PARENTID = null, PARENTINDEX = null where ID = @ID"
                                    })
                                    {
                                        string ID = drItemCategorie["ID"].ToString();

                                        cmd.Parameters.Add(new SqlParameter("@ID", ID));
                                        MobileConnection.Open();
                                        cmd.ExecuteNonQuery();
                                        MobileConnection.Close();
                                    }
                                }
                            }
                            try
                            {
                                // Each queued change is applied in its own try. A failure skips
                                // the queue delete at the end of the try, so the item is retried
                                // on the next pass while the loop carries on with the others.
                                foreach (DataRow drSenItesm in dtItems.Rows)
                                {
                                    try
                                    {
                                        bool exists = false;
                                        var dwWSTOItemsLastCode = new DataTable("Item");
                                        DataTable dtItemAlterCodes;
                                        // The view is queried by BOID equal to the queue ID. When
                                        // no row comes back, the STO step does nothing, but alter
                                        // codes and customer-supplier items are still processed
                                        // and the queue row is still deleted.
                                        using (var dwConnection = new Connection().BackOfficeOraConnection())
                                        using (var dwSelect = new OracleDataAdapter(new OracleCommand
                                        {
                                            Connection = dwConnection,
                                            CommandText = "Select * from z_orgvw_item  where BOID=:BOID",
                                            Parameters = { new OracleParameter("BOID", drSenItesm["ID"]) }
                                        })) dwSelect.Fill(dwWSTOItemsLastCode);
                                        foreach (DataRow drsenLastItem in dwWSTOItemsLastCode.Rows)
                                        {
                                            using (var MobileConnection = new Connection().MobileConnection())
                                            using (var cmd = new SqlCommand())
                                            {
                                                cmd.Connection = MobileConnection;
                                                cmd.CommandText = "Select count(1) from STO where BOID = @BOID;";
                                                cmd.Parameters.Add(new SqlParameter("@BOID", drsenLastItem["BOID"]));
                                                MobileConnection.Open();
                                                exists = (int)cmd.ExecuteScalar() > 0;
                                                MobileConnection.Close();
                                            }
                                            // STO is matched by BOID. An item created upstream by
                                            // the upload step above already holds the returned id
                                            // in BOID, so it is updated here rather than inserted
                                            // a second time.
                                            if (exists)
                                            {
                                                // SCAID, VATID, UNIID and UNIBID are translated to
                                                // mobile keys through getMOBID, and VATID lands in
                                                // FPAID. GROSSPRICE goes to PRICE and RETAILPRICE to
                                                // STARTINGPRICE. ITMNOTFORSALE and STINOTFORPURCHASE
                                                // go to BLOCKSALES and BLOCKPURCHASE, and
                                                // MAINSUPCODE to MAINSUPPLIERCODE. NEW is copied
                                                // from the view.
                                                using (var MobileConnection = new Connection().MobileConnection())
                                                using (var cmd = new SqlCommand
                                                {
                                                    Connection = MobileConnection,
                                                    CommandText = "Update [STO] Set CODE=@CODE, NOTES=@NOTES, SCAID=@SCAID, FPAID=@FPAID, UNIID=@UNIID,UNIBID=@UNIBID,ABRATIO=@ABRATIO,  ACTIVE=@ACTIVE, PRICE=@GROSSPRICE, STARTINGPRICE=@RETAILPRICE, COSTPRICE=@COSTPRICE, SETKIT=@SETKIT, PROT=@PROT, PCODE1=@PCODE1, PCODE2=@PCODE2, AccountingCodeAnalytic=@AccountingCodeAnalytic, PART=@PART, NEW=@NEW, DELETED=@DELETED, BLOCKSALES=@BLOCKSALES, BLOCKPURCHASE=@BLOCKPURCHASE, ITMSALESREMARK=@ITMSALESREMARK,itemweight=@itemweight,itemvolume=@itemvolume,STRING0=@STRING0,STRING1=@STRING1,STRING2=@STRING2,NUMBER0=@NUMBER0,NUMBER1=@NUMBER1,NUMBER2=@NUMBER2 , BOOL0 = @BOOL0 , BOOL1 = @BOOL1 , BOOL2 = @BOOL2 ,ISLOTTRACKING=@ISLOTTRACKING,MAINSUPPLIERCODE=@MAINSUPPLIERCODE Where BOID=@BOID;",
                                                    Parameters = {
                                                                 new SqlParameter("@CODE", drsenLastItem["CODE"]),
                                                                 new SqlParameter("@NOTES", drsenLastItem["NOTES"]),
                                                                 new SqlParameter("@SCAID", CommonFunctions.getMOBID("SCA", drsenLastItem["SCAID"])),
                                                                 new SqlParameter("@FPAID",CommonFunctions.getMOBID("FPA",drsenLastItem["VATID"].ToString())),
                                                                 new SqlParameter("@UNIID", CommonFunctions.getMOBID("UNI", drsenLastItem["UNIID"].ToString())),
                                                                 new SqlParameter("@UNIBID", CommonFunctions.getMOBID("UNI", drsenLastItem["UNIBID"].ToString())),
                                                                 new SqlParameter("@ABRATIO", drsenLastItem["ABRATIO"]),
                                                                 new SqlParameter("@ACTIVE", drsenLastItem["ACTIVE"]),
                                                                 new SqlParameter("@GROSSPRICE", drsenLastItem["GROSSPRICE"]),
                                                                 new SqlParameter("@RETAILPRICE", drsenLastItem["RETAILPRICE"]),
                                                                 new SqlParameter("@COSTPRICE", drsenLastItem["COSTPRICE"]),
                                                                 new SqlParameter("@SETKIT", drsenLastItem["SETKIT"]),
                                                                 new SqlParameter("@PROT", drsenLastItem["PROT"]),
                                                                 new SqlParameter("@PCODE1", drsenLastItem["PCODE1"]),
                                                                 new SqlParameter("@PCODE2", drsenLastItem["PCODE2"]),
                                                                 new SqlParameter("@AccountingCodeAnalytic", drsenLastItem["ACCOUNTINGCODEANALYTIC"]),
                                                                 new SqlParameter("@PART", drsenLastItem["PART"]),
                                                                 new SqlParameter("@NEW", drsenLastItem["NEW"]),
                                                                 new SqlParameter("@DELETED", drsenLastItem["DELETED"]),
                                                                 new SqlParameter("@BLOCKSALES",  drsenLastItem["ITMNOTFORSALE"]),
                                                                 new SqlParameter("@BLOCKPURCHASE",  drsenLastItem["STINOTFORPURCHASE"]),
                                                            new SqlParameter("@ITMSALESREMARK", drsenLastItem["ITMSALESREMARK"]),
                                                }
                                                })
                                                {
                                                    // Weight and volume pass through their text. An
                                                    // empty value, including DBNull, is stored as
                                                    // DBNull. Any other text must parse as decimal under
                                                    // the current culture; otherwise FormatException
                                                    // ends this item and its queue row is kept.
                                                    cmd.Parameters.Add(new SqlParameter("@itemweight", string.IsNullOrEmpty(drsenLastItem["itemweight"].ToString()) ? DBNull.Value : (object)decimal.Parse(drsenLastItem["itemweight"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@itemvolume", string.IsNullOrEmpty(drsenLastItem["itemvolume"].ToString()) ? DBNull.Value : (object)decimal.Parse(drsenLastItem["itemvolume"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING0", drsenLastItem["STRING0"]));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING1", drsenLastItem["STRING1"]));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING2", drsenLastItem["STRING2"]));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER0", drsenLastItem["NUMBER0"]));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER1", drsenLastItem["NUMBER1"]));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER2", drsenLastItem["NUMBER2"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL0", drsenLastItem["BOOL0"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL1", drsenLastItem["BOOL1"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL2", drsenLastItem["BOOL2"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOID", drsenLastItem["BOID"]));
                                                    cmd.Parameters.Add(new SqlParameter("@ISLOTTRACKING", drsenLastItem["ISLOTTRACKING"]));
                                                    cmd.Parameters.Add(new SqlParameter("@MAINSUPPLIERCODE", drsenLastItem["MAINSUPCODE"]));
                                                    MobileConnection.Open();
                                                    cmd.ExecuteNonQuery();
                                                    MobileConnection.Close();
                                                }
                                                continue;
                                            }

                                            // This inserts an item not yet present on the mobile
                                            // side. It uses the same mappings as the update, and
                                            // ACCOUNTINGCODEANALYTIC is added after the
                                            // initializer together with the other late parameters.
                                            using (var MobileConnection = new Connection().MobileConnection())
                                            using (var cmd = new SqlCommand
                                            {
                                                Connection = MobileConnection,
                                                CommandText = "INSERT INTO [STO] (CODE, NOTES, SCAID, FPAID, UNIID,UNIBID,ABRATIO, ACTIVE, PRICE, STARTINGPRICE, COSTPRICE, SETKIT, PROT, PCODE1, PCODE2, PART, NEW, DELETED, BLOCKSALES, BLOCKPURCHASE, ITMSALESREMARK, BOID,itemweight,itemvolume,STRING0,STRING1,STRING2,NUMBER0,NUMBER1,NUMBER2 , BOOL0 , BOOL1 , BOOL2,ISLOTTRACKING,ACCOUNTINGCODEANALYTIC,MAINSUPPLIERCODE) VALUES (@CODE, @NOTES, @SCAID, @FPAID, @UNIID,@UNIBID,@ABRATIO,@ACTIVE, @GROSSPRICE, @RETAILPRICE, @COSTPRICE, @SETKIT, @PROT, @PCODE1, @PCODE2, @PART, @NEW, @DELETED, @BLOCKSALES, @BLOCKPURCHASE, @ITMSALESREMARK, @BOID,@itemweight,@itemvolume,@STRING0,@STRING1,@STRING2,@NUMBER0,@NUMBER1,@NUMBER2, @BOOL0 , @BOOL1 , @BOOL2,@ISLOTTRACKING,@ACCOUNTINGCODEANALYTIC,@MAINSUPPLIERCODE);",
                                                Parameters = {
                                                                 new SqlParameter("@CODE", drsenLastItem["CODE"]),
                                                                 new SqlParameter("@NOTES", drsenLastItem["NOTES"]),
                                                                 new SqlParameter("@SCAID", CommonFunctions.getMOBID("SCA", drsenLastItem["SCAID"])),
                                                                 new SqlParameter("@FPAID",CommonFunctions.getMOBID("FPA",drsenLastItem["VATID"].ToString())),
                                                                 new SqlParameter("@UNIID", CommonFunctions.getMOBID("UNI", drsenLastItem["UNIID"].ToString())),
                                                                 new SqlParameter("@UNIBID", CommonFunctions.getMOBID("UNI", drsenLastItem["UNIBID"].ToString())),
                                                                 new SqlParameter("@ABRATIO", drsenLastItem["ABRATIO"]),
                                                                 new SqlParameter("@ACTIVE", drsenLastItem["ACTIVE"]),
                                                                 new SqlParameter("@GROSSPRICE", drsenLastItem["GROSSPRICE"]),
                                                                 new SqlParameter("@RETAILPRICE", drsenLastItem["RETAILPRICE"]),
                                                                 new SqlParameter("@COSTPRICE", drsenLastItem["COSTPRICE"]),
                                                                 new SqlParameter("@SETKIT", drsenLastItem["SETKIT"]),
                                                                 new SqlParameter("@PROT", drsenLastItem["PROT"]),
                                                                 new SqlParameter("@PCODE1", drsenLastItem["PCODE1"]),
                                                                 new SqlParameter("@PCODE2", drsenLastItem["PCODE2"]),
                                                                 new SqlParameter("@PART", drsenLastItem["PART"]),
                                                                 new SqlParameter("@NEW", drsenLastItem["NEW"]),
                                                                 new SqlParameter("@DELETED", drsenLastItem["DELETED"]),
                                                                 new SqlParameter("@BLOCKSALES",  drsenLastItem["ITMNOTFORSALE"]),
                                                                 new SqlParameter("@BLOCKPURCHASE",  drsenLastItem["STINOTFORPURCHASE"]),
                                                            new SqlParameter("@ITMSALESREMARK", drsenLastItem["ITMSALESREMARK"]),
                                                }
                                            })
                                            {
                                                cmd.Parameters.Add(new SqlParameter("@itemweight", string.IsNullOrEmpty(drsenLastItem["itemweight"].ToString()) ? DBNull.Value : (object)decimal.Parse(drsenLastItem["itemweight"].ToString())));
                                                cmd.Parameters.Add(new SqlParameter("@itemvolume", string.IsNullOrEmpty(drsenLastItem["itemvolume"].ToString()) ? DBNull.Value : (object)decimal.Parse(drsenLastItem["itemvolume"].ToString())));
                                                cmd.Parameters.Add(new SqlParameter("@STRING0", drsenLastItem["STRING0"]));
                                                cmd.Parameters.Add(new SqlParameter("@STRING1", drsenLastItem["STRING1"]));
                                                cmd.Parameters.Add(new SqlParameter("@STRING2", drsenLastItem["STRING2"]));
                                                cmd.Parameters.Add(new SqlParameter("@NUMBER0", drsenLastItem["NUMBER0"]));
                                                cmd.Parameters.Add(new SqlParameter("@NUMBER1", drsenLastItem["NUMBER1"]));
                                                cmd.Parameters.Add(new SqlParameter("@NUMBER2", drsenLastItem["NUMBER2"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOOL0", drsenLastItem["BOOL0"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOOL1", drsenLastItem["BOOL1"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOOL2", drsenLastItem["BOOL2"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", drsenLastItem["BOID"]));
                                                cmd.Parameters.Add(new SqlParameter("@ACCOUNTINGCODEANALYTIC", drsenLastItem["ACCOUNTINGCODEANALYTIC"]));
                                                cmd.Parameters.Add(new SqlParameter("@ISLOTTRACKING", drsenLastItem["ISLOTTRACKING"]));
                                                cmd.Parameters.Add(new SqlParameter("@MAINSUPPLIERCODE", drsenLastItem["MAINSUPCODE"]));
                                                MobileConnection.Open();
                                                cmd.ExecuteNonQuery();
                                                MobileConnection.Close();
                                            }

                                        }
                                        // Alter codes are read only after the STO write, so the
                                        // getMOBID lookups for STO can find a row that was just
                                        // inserted.
                                        dtItemAlterCodes = new DataTable("AlterCode");
                                        using (var dwConnection = new Connection().BackOfficeOraConnection())
                                        using (var dwSelect = new OracleDataAdapter(new OracleCommand
                                        {
                                            Connection = dwConnection,
                                            CommandText = "Select * from z_orgvw_altercode  where STOID = :BOID",
                                            Parameters = { new OracleParameter("BOID", drSenItesm["ID"]) }
                                        })) dwSelect.Fill(dtItemAlterCodes);

                                        Console.WriteLine(dtItemAlterCodes.Rows.Count);

                                        foreach (DataRow drAlterCodes in dtItemAlterCodes.Rows)
                                        {
                                            bool alterCodeExists = false;
                                            using (var MobileConnection = new Connection().MobileConnection())
                                            using (var cmd = new SqlCommand())
                                            {
                                                cmd.Connection = MobileConnection;
                                                // Barcodes are matched by mobile item key plus
                                                // barcode text, not by BOID. A barcode first created
                                                // on the mobile side and later uploaded is therefore
                                                // updated in place, and its BOID is replaced by the
                                                // value from the view. This check is outside the
                                                // inner try, so an error here ends the whole item.
                                                cmd.CommandText = "Select count(1) from BRC where STOID = @STOID AND BARCODE=@BARCODE;";
                                                cmd.Parameters.Add(new SqlParameter("@STOID", CommonFunctions.getMOBID("STO", drAlterCodes["STOID"].ToString())));
                                                cmd.Parameters.Add(new SqlParameter("@BARCODE", drAlterCodes["BARCODE"]));
                                                MobileConnection.Open();
                                                alterCodeExists = (int)cmd.ExecuteScalar() > 0;
                                                MobileConnection.Close();
                                            }
                                            try
                                            {
                                                if (alterCodeExists)
                                                {
                                                    using (var MobileConnection = new Connection().MobileConnection())
                                                    using (var cmd = new SqlCommand())
                                                    {
                                                        cmd.Connection = MobileConnection;
                                                        cmd.CommandText = "UPDATE [BRC] SET [BOID] = @BOID,[ITEMS] = @ITEMS, [PVALUE1] = @PVALUE1, [PVALUE2] = @PVALUE2, [NEW]=@NEW WHERE  [STOID] = @STOID AND [BARCODE] = @BARCODE;";
                                                        cmd.Parameters.Add(new SqlParameter("@BOID", drAlterCodes["BOID"]));
                                                        cmd.Parameters.Add(new SqlParameter("@ITEMS", drAlterCodes["ITEMS"]));
                                                        cmd.Parameters.Add(new SqlParameter("@PVALUE1", drAlterCodes["PVALUE1"]));
                                                        cmd.Parameters.Add(new SqlParameter("@PVALUE2", drAlterCodes["PVALUE2"]));
                                                        // NEW is copied from the view. A value of 1 would
                                                        // make the barcode upload step at the start of the
                                                        // next pass pick this barcode up again.
                                                        cmd.Parameters.Add(new SqlParameter("@NEW", drAlterCodes["NEW"]));
                                                        cmd.Parameters.Add(new SqlParameter("@STOID", CommonFunctions.getMOBID("STO", drAlterCodes["STOID"].ToString())));
                                                        cmd.Parameters.Add(new SqlParameter("@BARCODE", drAlterCodes["BARCODE"]));
                                                        MobileConnection.Open();
                                                        cmd.ExecuteNonQuery();
                                                        MobileConnection.Close();
                                                    }
                                                    continue;
                                                }

                                                // A barcode that is new to the mobile side is
                                                // inserted with Deleted set to 0.
                                                using (var MobileConnection = new Connection().MobileConnection())
                                                using (var cmd = new SqlCommand
                                                {
                                                    Connection = MobileConnection,
                                                    CommandText = "Insert Into BRC (STOID,BARCODE,ITEMS,PVALUE1,PVALUE2,NEW,BOID,Deleted) VALUES (@STOID, @BARCODE, @ITEMS, @PVALUE1, @PVALUE2, @NEW, @BOID,0);"
                                                })
                                                {
                                                    cmd.Parameters.Add(new SqlParameter("@STOID", CommonFunctions.getMOBID("STO", drAlterCodes["STOID"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BARCODE", drAlterCodes["BARCODE"]));
                                                    cmd.Parameters.Add(new SqlParameter("@ITEMS", drAlterCodes["ITEMS"]));
                                                    cmd.Parameters.Add(new SqlParameter("@PVALUE1", drAlterCodes["PVALUE1"]));
                                                    cmd.Parameters.Add(new SqlParameter("@PVALUE2", drAlterCodes["PVALUE2"]));
                                                    cmd.Parameters.Add(new SqlParameter("@NEW", drAlterCodes["NEW"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOID", drAlterCodes["BOID"]));
                                                    MobileConnection.Open();
                                                    cmd.ExecuteNonQuery();
                                                    MobileConnection.Close();
                                                }

                                            }
                                            catch (Exception ex)
                                            {
                                                // Barcode write errors are logged and the next
                                                // barcode is tried. They do not prevent the queue
                                                // row from being deleted.
                                                SetError.NewError("Sync BRC Mobile ERROR", ex, ex.Message);
                                            }

                                        }
                                        // The customer and supplier item codes for this item are
                                        // upserted by BOID. Their unit, item, customer and
                                        // supplier ids are each translated through getMOBID.
                                        DataTable dtItemCustomersSuppliers = new DataTable("CustomerSupplierItem");
                                        using (var dwConnection = new Connection().BackOfficeOraConnection())
                                        using (var dwSelect = new OracleDataAdapter(new OracleCommand
                                        {
                                            Connection = dwConnection,
                                            CommandText = "Select CODE, DESCRIPTION, BOID, UNIID, STOID, CUSID, MBSUPPLIERID, REFQTY From z_orgvw_customersupplieritem WHERE STOID=:MCIID",
                                            Parameters = { new OracleParameter("MCIID", drSenItesm["ID"]) }
                                        })) dwSelect.Fill(dtItemCustomersSuppliers);

                                        foreach (DataRow dr in dtItemCustomersSuppliers.Rows)
                                        {
                                            try
                                            {
                                                // exists is shared with the STO check above and is
                                                // reset here for each row before the count.
                                                exists = false;
                                                using (var MobileConnection = new Connection().MobileConnection())
                                                using (var cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = MobileConnection;
                                                    cmd.CommandText = "Select count(1) From MBCustomerSupplierItem Where BOID=@BOID";
                                                    cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                                    MobileConnection.Open();
                                                    exists = (int)cmd.ExecuteScalar() > 0;
                                                    MobileConnection.Close();
                                                }
                                                try
                                                {
                                                    if (exists)
                                                    {
                                                        using (var MobileConnection = new Connection().MobileConnection())
                                                        using (var cmd = new SqlCommand())
                                                        {
                                                            cmd.Connection = MobileConnection;
                                                            cmd.CommandText = "Update MBCustomerSupplierItem Set Code=@Code, DESCR=@DESCR, UNIID=@UNIID, STOID=@STOID, CUSID=@CUSID, SUPPLIERID=@SUPPLIERID, REFQTY=@REFQTY Where BOID=@BOID;";
                                                            cmd.Parameters.Add(new SqlParameter("@CODE", dr["CODE"]));
                                                            cmd.Parameters.Add(new SqlParameter("@DESCR", dr["DESCRIPTION"]));
                                                            cmd.Parameters.Add(new SqlParameter("@UNIID", CommonFunctions.getMOBID("UNI", dr["UNIID"])));
                                                            cmd.Parameters.Add(new SqlParameter("@STOID", CommonFunctions.getMOBID("STO", dr["STOID"])));
                                                            cmd.Parameters.Add(new SqlParameter("@CUSID", CommonFunctions.getMOBID("CUS", dr["CUSID"])));
                                                            cmd.Parameters.Add(new SqlParameter("@SUPPLIERID", CommonFunctions.getMOBID("MBSupplier", dr["MBSUPPLIERID"])));
                                                            cmd.Parameters.Add(new SqlParameter("@REFQTY", dr["REFQTY"]));
                                                            cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                                            MobileConnection.Open();
                                                            cmd.ExecuteNonQuery();
                                                            MobileConnection.Close();
                                                        }
                                                        continue;
                                                    }

                                                    using (var MobileConnection = new Connection().MobileConnection())
                                                    using (var cmd = new SqlCommand())
                                                    {
                                                        cmd.Connection = MobileConnection;
                                                        cmd.CommandText = "INSERT INTO [MBCustomerSupplierItem] (CODE, DESCR, UNIID, STOID, CUSID,SUPPLIERID, REFQTY, BOID) VALUES (@CODE, @DESCR, @UNIID, @STOID, @CUSID,@SUPPLIERID, @REFQTY, @BOID)";
                                                        cmd.Parameters.Add(new SqlParameter("@CODE", dr["CODE"]));
                                                        cmd.Parameters.Add(new SqlParameter("@DESCR", dr["DESCRIPTION"]));
                                                        cmd.Parameters.Add(new SqlParameter("@UNIID", CommonFunctions.getMOBID("UNI", dr["UNIID"])));
                                                        cmd.Parameters.Add(new SqlParameter("@STOID", CommonFunctions.getMOBID("STO", dr["STOID"])));
                                                        cmd.Parameters.Add(new SqlParameter("@CUSID", CommonFunctions.getMOBID("CUS", dr["CUSID"])));
                                                        cmd.Parameters.Add(new SqlParameter("@SUPPLIERID", CommonFunctions.getMOBID("MBSupplier", dr["MBSUPPLIERID"])));
                                                        cmd.Parameters.Add(new SqlParameter("@REFQTY", dr["REFQTY"]));
                                                        cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                                        MobileConnection.Open();
                                                        cmd.ExecuteNonQuery();
                                                        MobileConnection.Close();
                                                    }
                                                }
                                                catch (Exception SqlEX)
                                                {
                                                    // The inner catch covers the update and insert, and
                                                    // the outer catch below covers the count. Both log
                                                    // the error and let the loop continue with the next
                                                    // row.
                                                    SetError.NewError("MBCustomerSupplierItem", SqlEX, SqlEX.Message);
                                                }
                                            }
                                            catch (Exception SqlEX)
                                            {
                                                Console.WriteLine(SqlEX);
                                                SetError.NewError("MBCustomerSupplierItem", SqlEX, SqlEX.Message);
                                            }
                                        }
                                        // Removing the queue row is the last step for an item. It
                                        // is reached only when nothing above threw outside an
                                        // inner catch, and it stops the same change from being
                                        // applied again on the next pass.
                                        using (var dwConnection = new Connection().BackOfficeOraConnection())
                                        using (var dwDelete = new OracleCommand
                                        {
                                            Connection = dwConnection,
                                            CommandText = "Delete from z_orgtb_item where ID = :ID"
                                        })
                                        {
                                            dwDelete.Parameters.Add(new OracleParameter("CODE", drSenItesm["ID"]));
                                            dwConnection.Open();
                                            dwDelete.ExecuteNonQuery();
                                            dwConnection.Close();
                                        }
                                    }
                                    catch (Exception SqlEX)
                                    {
                                        // The item is logged and its queue row stays, so the
                                        // change is retried on the next pass.
                                        SetError.NewError("Expeption forE drSenItesm ", SqlEX, SqlEX.Message);
                                    }
                                }
                                // This is printed even when single items failed, since each item
                                // failure is caught inside the loop.
                                Console.WriteLine("Items Finished");
                            }
                            catch (Exception MEX)
                            {
                                Console.WriteLine(MEX);
                                SetError.NewError("Expeption forE drSenItesm ", MEX, MEX.Message);
                            }

                            if (dtItems.Rows.Count > 0)
                            {
                                bool.Parse(CommonFunctions.GetSettingValue(dtSttings, "SupplierItems") == null ? "false" : CommonFunctions.GetSettingValue(dtSttings, "SupplierItems"));

                                string SCaID = ReadXml.Galaxy.Rows[0]["CategoryID"].ToString();
                                DataTable dtItems_SCA = new DataTable();
                                // Every item in the view whose category lies under the configured
                                // root from Galaxy CategoryID, matched through sig, gets its
                                // mobile SCAID written again. This covers all such items, not only
                                // the queued ones, and runs only when the queue had changes.
                                using (var dwConnection = new Connection().BackOfficeOraConnection())
                                using (var dwSelect = new OracleCommand
                                {
                                    Connection = dwConnection,
                                    CommandText = "Select BOID, SCAID From Z_ORGVW_ITEM a inner join sig b on a.SCAID = b.ctgid and a.boid = b.mciid and b.ctgidroot =:Root ",
                                    Parameters = { new OracleParameter("Root", ReadXml.Galaxy.Rows[0]["CategoryID"]) }
                                }) new OracleDataAdapter(dwSelect).Fill(dtItems_SCA);

                                foreach (DataRow dr_Item_SCA in dtItems_SCA.Rows)
                                {
                                    using (var MobileConnection = new Connection().MobileConnection())
                                    using (var cmd = new SqlCommand())
                                    {
                                        cmd.Connection = MobileConnection;
                                        cmd.CommandText = "Update STO set SCAID = @ScaID where BOID = @BOID  ";
                                        cmd.Parameters.Add(new SqlParameter("@ScaID", CommonFunctions.getMOBID("SCA", dr_Item_SCA["SCAID"].ToString())));
                                        cmd.Parameters.Add(new SqlParameter("@BOID", dr_Item_SCA["BOID"].ToString()));
                                        MobileConnection.Open();
                                        cmd.ExecuteNonQuery();
                                        MobileConnection.Close();
                                    }
                                }
                            }



                            #region
                            // This is the removal queue of Event 0 rows. There is no per-row try,
                            // so one failure ends this loop and the surcharge sections after it,
                            // and the remaining queue rows wait for a later pass.
                            DataTable dtItemDeleted = new DataTable();
                            using (var dwConnection = new Connection().BackOfficeOraConnection())
                            using (var dwSelect = new OracleCommand
                            {
                                Connection = dwConnection,
                                CommandText = "Select * From Z_ORGTB_ITEM Where Event = 0"
                            }) new OracleDataAdapter(dwSelect).Fill(dtItemDeleted);

                            Console.WriteLine("ORGTB_ITEM deleted count: " + dtItemDeleted.Rows.Count);
                            foreach (DataRow item in dtItemDeleted.Rows)
                            {
                                bool exists = false;
                                using (var dwConnection = new Connection().BackOfficeOraConnection())
                                using (var cmd = new OracleCommand
                                {
                                    Connection = dwConnection,
                                    CommandText = "Select Count(1) From Z_ORGVW_ITEM Where BOID=:BOID",
                                    Parameters = { new OracleParameter("BOID", item["ID"]) }
                                })
                                {
                                    dwConnection.Open();
                                    // Here exists becomes true when the count is 0, that is, when
                                    // the item is no longer in the back-office view. That case
                                    // flags the item and all its barcodes as deleted.
                                    exists = int.Parse(cmd.ExecuteScalar().ToString()) == 0;
                                    dwConnection.Close();
                                }
                                if (exists)
                                {
                                    // Barcodes are flagged first, by mobile item key, and then the
                                    // item itself by BOID. Both are soft deletes through a deleted
                                    // column, so the rows stay in the tables.
                                    using (var MobileConnection = new Connection().MobileConnection())
                                    using (var cmd = new SqlCommand
                                    {
                                        Connection = MobileConnection,
                                        CommandText = "update BRC set deleted=1 Where STOID=@STOID",
                                    })
                                    {
                                        cmd.Parameters.Add(new SqlParameter("@STOID", CommonFunctions.getMOBID("STO", item["ID"])));
                                        MobileConnection.Open();
                                        cmd.ExecuteNonQuery();
                                        MobileConnection.Close();
                                    }
                                    using (var MobileConnection = new Connection().MobileConnection())
                                    using (var cmd = new SqlCommand
                                    {
                                        Connection = MobileConnection,
                                        CommandText = "update sto set deleted=1 Where BOID=@BOID",
                                    })
                                    {
                                        cmd.Parameters.Add(new SqlParameter("@BOID", item["ID"]));
                                        MobileConnection.Open();
                                        cmd.ExecuteNonQuery();
                                        MobileConnection.Close();
                                    }
                                }
                                else
                                {
                                    // The item still exists upstream, so only its mobile barcodes
                                    // missing from the alter-code view are flagged. For example,
                                    // if the mobile side holds barcodes with BOID 7 and 8 and the
                                    // view lists only 7 for this item, 8 is flagged. A barcode
                                    // whose BOID is NULL never matches, so it is flagged too.
                                    DataTable dtBarcodes = new DataTable();
                                    using (var MobileConnection = new Connection().MobileConnection())
                                    using (var da = new SqlDataAdapter(new SqlCommand
                                    {
                                        Connection = MobileConnection,
                                        CommandText = "select * from BRC where STOID =  @STOID",
                                        Parameters = { new SqlParameter("@STOID", CommonFunctions.getMOBID("STO", item["ID"])) }
                                    })) da.Fill(dtBarcodes);

                                    foreach (DataRow brc in dtBarcodes.Rows)
                                    {
                                        bool barcodeToCheck = true;

                                        using (var dwConnection = new Connection().BackOfficeOraConnection())
                                        using (var cmd = new OracleCommand
                                        {
                                            Connection = dwConnection,
                                            CommandText = "Select Count(1) from Z_ORGVW_AlterCode where BOID=:BOID and STOID =  :STOID",
                                            Parameters = {
                                                new OracleParameter("BOID", brc["BOID"]),
                                                new OracleParameter("STOID", item["ID"])
                                            }
                                        })
                                        {
                                            dwConnection.Open();
                                            barcodeToCheck = int.Parse(cmd.ExecuteScalar().ToString()) == 0;
                                            dwConnection.Close();
                                        }
                                        if (barcodeToCheck)
                                        {
                                            using (var MobileConnection = new Connection().MobileConnection())
                                            using (var cmd = new SqlCommand
                                            {
                                                Connection = MobileConnection,
                                                CommandText = "update BRC set deleted=1 Where ID=@ID"
                                            })
                                            {
                                                cmd.Parameters.Add(new SqlParameter("@ID", brc["ID"]));
                                                MobileConnection.Open();
                                                cmd.ExecuteNonQuery();
                                                MobileConnection.Close();
                                            }
                                        }
                                    }
                                }

                                // The queue row is removed in both branches once its barcodes or
                                // item have been handled.
                                using (var dwConnection = new Connection().BackOfficeOraConnection())
                                using (var dwDelete = new OracleCommand
                                {
                                    Connection = dwConnection,
                                    CommandText = "Delete from z_orgtb_item where ID = :ID"
                                })
                                {
                                    dwDelete.Parameters.Add(new OracleParameter("CODE", item["ID"]));
                                    dwConnection.Open();
                                    dwDelete.ExecuteNonQuery();
                                    dwConnection.Close();
                                }
                            }


                            #endregion

                            #region Surcharges

                            // Surcharges are refreshed on every pass, whether or not changes were
                            // queued. A single MERGE keyed on BOID updates an existing row or
                            // inserts a new one.
                            DataTable dtSurcharges = new DataTable();
                            using (var dwConnection = new Connection().BackOfficeOraConnection())
                            using (var dwSelect = new OracleCommand
                            {
                                Connection = dwConnection,
                                CommandText = "select * from z_orgvw_surcharge"
                            }) new OracleDataAdapter(dwSelect).Fill(dtSurcharges);

                            foreach (DataRow item in dtSurcharges.Rows)
                            {
                                try
                                {
                                    using (var Con = new Connection().MobileConnection())
                                    using (var Cmd = new SqlCommand
                                    {
                                        Connection = Con,
                                        CommandText = "MERGE INTO SURCHARGE AS target USING (VALUES (@BOID,@VATID ,@CODE,@DESCRIPTION,@METHOD,@SURVALUE,@ACTIVE,@AADECODE,@AADECLASSIFICATIONID)) " +
                            "AS source (BOID,VATID ,CODE,DESCRIPTION,METHOD,SURVALUE,ACTIVE,AADECODE,AADECLASSIFICATIONID) ON target.BOID = source.BOID" +
                            " WHEN MATCHED THEN UPDATE SET FPAID = source.VATID, CODE = source.CODE, DESCRIPTION = source.DESCRIPTION,METHOD = source.METHOD,VALUE=source.SURVALUE,ACTIVE=source.ACTIVE, " +
                            "AADECODE=source.AADECODE,AADECLASSIFICATIONID=source.AADECLASSIFICATIONID WHEN NOT MATCHED THEN INSERT (FPAID, CODE, DESCRIPTION,METHOD,VALUE,ACTIVE,AADECODE,AADECLASSIFICATIONID,BOID) VALUES " +
                            "(source.VATID, source.CODE, source.DESCRIPTION,source.METHOD,source.SURVALUE,source.ACTIVE,source.AADECODE,source.AADECLASSIFICATIONID,source.BOID);"
                                    })
                                    {
                                        // Empty text columns are sent as DBNull, so an empty code,
                                        // description or method is stored as NULL rather than as
                                        // an empty string.
                                        Cmd.Parameters.Add(new SqlParameter("@CODE", (!string.IsNullOrEmpty(item["CODE"].ToString()) ? (object)item["CODE"].ToString() : DBNull.Value)));
                                        Cmd.Parameters.Add(new SqlParameter("@DESCRIPTION", (!string.IsNullOrEmpty(item["DESCRIPTION"].ToString()) ? (object)item["DESCRIPTION"].ToString() : DBNull.Value)));
                                        Cmd.Parameters.Add(new SqlParameter("@METHOD", (!string.IsNullOrEmpty(item["METHOD"].ToString()) ? (object)item["METHOD"].ToString() : DBNull.Value)));
                                        // SURVALUE is parsed as decimal under the current culture.
                                        // Text that does not parse throws, and only this surcharge
                                        // is logged and skipped.
                                        Cmd.Parameters.Add(new SqlParameter("@SURVALUE", string.IsNullOrEmpty(item["SURVALUE"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["SURVALUE"].ToString())));
                                        // If BOID were empty it would be sent as NULL. NULL = NULL
                                        // is not true in the ON clause, so such a row would be
                                        // inserted each time.
                                        Cmd.Parameters.Add(new SqlParameter("@BOID", (!string.IsNullOrEmpty(item["BOID"].ToString()) ? (object)item["BOID"].ToString() : DBNull.Value)));
                                        // VATID and AADECLASSIFICATIONID are translated to mobile
                                        // keys before the MERGE. The source VATID is written to
                                        // the target FPAID, and SURVALUE to VALUE.
                                        Cmd.Parameters.Add(new SqlParameter("@VATID", CommonFunctions.getMOBID("FPA", item["VATID"])));
                                        Cmd.Parameters.Add(new SqlParameter("@AADECLASSIFICATIONID", CommonFunctions.getMOBID("AADECLASSIFICATION", item["AADECLASSIFICATIONID"])));
                                        Cmd.Parameters.Add(new SqlParameter("@AADECODE", (!string.IsNullOrEmpty(item["AADECODE"].ToString()) ? (object)item["AADECODE"].ToString() : DBNull.Value)));
                                        // ACTIVE is sent as a boolean that is true only for the
                                        // exact text 1. A value of 0, NULL or any other text gives
                                        // false.
                                        Cmd.Parameters.Add(new SqlParameter("@ACTIVE", item["ACTIVE"].ToString() == "1"));
                                        Con.Open();
                                        Cmd.ExecuteNonQuery();
                                        Con.Close();
                                    }
                                }
                                catch (Exception SqlEX)
                                {
                                    SetError.NewError("SyncSurcharge", SqlEX, SqlEX.Message);
                                }
                            }
                            #endregion

                            #region Item Surcharges
                            // Item-surcharge links are rebuilt from scratch. The view is read
                            // first, then every mobile link is deleted, then links are inserted
                            // one at a time. Because the read comes before the delete, a failed
                            // read leaves the old links alone. A failure after the delete leaves
                            // only the links inserted so far.
                            DataTable dtItemSurcharges = new DataTable();
                            using (var dwConnection = new Connection().BackOfficeOraConnection())
                            using (var dwSelect = new OracleCommand
                            {
                                Connection = dwConnection,
                                CommandText = "select * from z_orgvw_item_surcharges"
                            }) new OracleDataAdapter(dwSelect).Fill(dtItemSurcharges);

                            using (var Con = new Connection().MobileConnection())
                            using (var Cmd = new SqlCommand
                            {
                                Connection = Con,
                                CommandText = "Delete from ItemSurcharges"
                            })
                            {
                                Con.Open();
                                Cmd.ExecuteNonQuery();
                                Con.Close();
                            }

                            foreach (DataRow item in dtItemSurcharges.Rows)
                            {

                                try
                                {
                                    var oStoID = CommonFunctions.getMOBID("STO", item["STOBOID"]);
                                    // A link whose item has no mobile counterpart, meaning
                                    // getMOBID returned null or DBNull, is skipped instead of
                                    // being inserted.
                                    if (oStoID != null && oStoID != DBNull.Value)
                                    {
                                        using (var Con = new Connection().MobileConnection())
                                        using (var Cmd = new SqlCommand
                                        {
                                            Connection = Con,
                                            CommandText = "insert into itemsurcharges(STOID,SURCHARGEID) VALUES (@STOID,@SURCHARGEID)"
                                        })
                                        {
                                            Cmd.Parameters.Add(new SqlParameter("@STOID", oStoID));
                                            Cmd.Parameters.Add(new SqlParameter("@SURCHARGEID", CommonFunctions.getMOBID("SURCHARGE", item["SURBOID"])));

                                            Con.Open();
                                            Cmd.ExecuteNonQuery();
                                            Con.Close();
                                        }

                                    }
                                }
                                catch (Exception SqlEX)
                                {
                                    // A failed link is logged and the remaining links are still
                                    // inserted.
                                    SetError.NewError("SyncItemSurcharge", SqlEX, SqlEX.Message);
                                }
                            }
                            #endregion
                        }
                        catch (SqlException ex)
                        {
                            Console.WriteLine(ex);
                            SetError.NewError("SyncItem", ex, ex.Message);
                            // This catch handles the exception, so the task still completes
                            // normally and the await below continues to the line that clears the
                            // flag again.
                            isItemBusy = false;
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            SetError.NewError("SyncItem", ex, ex.Message);
                            isItemBusy = false;
                        }
                        return;
                    });
                    // This runs once the background pass has finished, whether or not its steps
                    // failed, so the next call can start a new pass.
                    isItemBusy = false;
                }
                // After a completed pass the flag is already false. It is true here only when this
                // call found a pass in progress and skipped the work.
                if (isItemBusy)
                {
                    Console.WriteLine("Sync Items is Busy");
                }
            }
            catch (Exception ex)
            {
                // This catches what the await rethrows, such as a settings parse failure. The flag
                // is cleared so a later call is not locked out.
                Console.WriteLine(ex);
                SetError.NewError("SyncItem", ex, ex.Message);
                isItemBusy = false;
            }
        }
    }
}
