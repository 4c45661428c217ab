/*
 * Copies supplier data from the back-office Oracle database into the mobile SQL Server database on
 * a background task. Four reference lists (tax offices, professions, cities, countries) are read
 * whole into DataTables and merged into their mobile tables through a table-valued parameter whose
 * SQL type is created before, and dropped after, each merge. Then each supplier ID flagged in
 * Z_ORGTB_SUPPLIER is handled one at a time: its supplier row is updated or inserted in
 * MBSupplier, its addresses are upserted into MBSupplierSite, and the flag row is deleted once
 * every address succeeded. The shared static isSupBusy flag keeps a second call from starting a
 * pass while one is running.
 */
using TalriRel.Connections;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace TalriRel.Functions
{
    partial class SENSynchronisation
    {

        /// <summary>
        /// Runs one sync pass. Because the method is async void, callers cannot await it or observe
        /// its exceptions, so every failure is caught and logged inside. A call made while
        /// isSupBusy is set does nothing and returns, so a call arriving during a running pass is
        /// skipped rather than queued behind it.
        /// </summary>
        public static async void SyncSupplier()
        {
            // This outermost catch only sees failures outside the background body, since that body
            // catches everything itself; it logs them and clears isSupBusy so a later call is not
            // blocked forever.
            try
            {
                // The flag is tested and set on the calling thread before the await, and being
                // static it is shared by every caller of this method.
                if (!isSupBusy)
                {
                    isSupBusy = true;

                    // The whole sync runs on a thread-pool thread; the method returns to its
                    // caller at this await and resumes only after the pass has finished, to clear
                    // the flag.
                    await Task.Run(() =>
                    {
                        // Two nested catch-all blocks wrap the work and both log under the same
                        // tag, so the task itself always completes without a fault and the flag
                        // reset after the await is reached.
                        try
                        {
                        try
                        {
                            #region Sync - Tax Offices

                            // Each reference-list region has its own try, so a failure in one, for
                            // example the tax offices, is logged and the professions, cities and
                            // countries still run in the same pass.
                            try
                            {
                                // The DataTable takes its columns from the select list in order
                                // (Code, Description, BOID), and that order must match
                                // dbo.SupTaxOfficeTableType below, because a DataTable sent as a
                                // structured parameter is mapped to the table type by column
                                // position.
                                var dtTaxOffice = new DataTable("TaxOffice");
                                // Fill opens and closes the Oracle connection itself when it is
                                // handed a closed one, so no explicit Open is needed here; the
                                // using block still disposes it.
                                using (var oCon = new Connection().BackOfficeOraConnection())
                                {
                                    var da = new Oracle.ManagedDataAccess.Client.OracleDataAdapter(new Oracle.ManagedDataAccess.Client.OracleCommand()
                                    {
                                        Connection = oCon,
                                        CommandText = "Select Code, Description, BOID From Z_ORGVW_TaxOffice"
                                    });
                                    da.Fill(dtTaxOffice);
                                }

                                /* Create Custom TableType if does not exist */
                                using (var MobileCon = new Connection().MobileConnection())
                                {
                                    var MobileCmd = new SqlCommand {Connection = MobileCon};
                                    // CREATE TYPE fails when the type already exists, for example
                                    // after an earlier pass threw before reaching its drop; the
                                    // catch swallows that error and closes the connection, so the
                                    // existing type is reused and the merge below still runs.
                                    try
                                    {
                                        MobileCmd.CommandText =
                                            "CREATE TYPE dbo.SupTaxOfficeTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),BOID NVARCHAR(50));";
                                        MobileCon.Open();
                                        MobileCmd.ExecuteNonQuery();
                                        MobileCon.Close();
                                    }
                                    catch (Exception e)
                                    {
                                        MobileCon.Close();
                                    }
                                }

                                /* Merge the records into the mobile table */
                                using (var MobileCon = new Connection().MobileConnection())
                                {
                                    // The merge and the drop share this one open connection, so
                                    // the type is dropped straight after the only command that
                                    // uses it.
                                    MobileCon.Open();
                                    using (var MobileCmd = new SqlCommand())
                                    {
                                        MobileCmd.Connection = MobileCon;
                                        // Rows are matched on BOID: a matching mobile row gets the
                                        // source Code and Description, and an unmatched source row
                                        // is inserted with a fresh NEWID() as its ID. Mobile rows
                                        // that no longer appear in the source are left untouched,
                                        // so this merge never deletes anything.
                                        MobileCmd.CommandText = 
                                            "MERGE INTO MBTaxOffice AS Target" +
                                            " USING @TaxOfficeTable AS Source" +
                                            " ON Target.BOID = Source.BOID" +
                                            " WHEN MATCHED THEN UPDATE SET Code = Source.Code,Description = Source.Description" + 
                                            " WHEN NOT MATCHED THEN INSERT (ID,Code, Description, BOID) VALUES (NEWID(),Source.Code, Source.Description, Source.BOID);";
                                        // AddWithValue infers a parameter type from the DataTable,
                                        // so SqlDbType and TypeName are set afterwards to send it
                                        // as a table-valued parameter of the type created just
                                        // above.
                                        SqlParameter param = MobileCmd.Parameters.AddWithValue("@TaxOfficeTable", dtTaxOffice);
                                        param.SqlDbType = System.Data.SqlDbType.Structured;
                                        param.TypeName = "dbo.SupTaxOfficeTableType";
                                        MobileCmd.ExecuteNonQuery();
                                    }
                                    using (var MobileCmd = new SqlCommand())
                                    {
                                        MobileCmd.Connection = MobileCon;
                                        // Dropping the type means the next pass's CREATE TYPE
                                        // succeeds normally; if the merge throws, this drop is
                                        // skipped and the type stays in place until a later pass
                                        // reuses and then drops it.
                                        MobileCmd.CommandText = "drop type SupTaxOfficeTableType";
                                        MobileCmd.ExecuteNonQuery();
                                    }    
                                    MobileCon.Close();
                                }
                            }
                            catch (Exception e)
                            {
                                // e + "" logs the full exception text, including its type and
                                // stack trace, alongside the bare message, under a tag naming the
                                // list that failed.
                                SetError.NewError("Tax Offices", e + "", e.Message);
                            }
                            #endregion

                            #region Profession

                            // Same read, create-type, merge and drop sequence as the tax offices,
                            // against z_ORGVW_Profession, MBProfession and
                            // dbo.SupProfessionTableType; the three selected columns must again
                            // line up with the type's column order.
                            try
                            {
                                var dt = new DataTable("Profession");
                                using (var oCon = new Connection().BackOfficeOraConnection())
                                {
                                    var da = new Oracle.ManagedDataAccess.Client.OracleDataAdapter(new Oracle.ManagedDataAccess.Client.OracleCommand()
                                            {
                                                Connection = oCon,
                                                CommandText = "Select Code, Description, BOID From z_ORGVW_Profession"
                                            });
                                    da.Fill(dt);
                                }

                                /* Create Custom TableType if does not exist */
                                using (var MobileCon = new Connection().MobileConnection())
                                {
                                    var MobileCmd = new SqlCommand {Connection = MobileCon };
                                    try
                                    {
                                        MobileCmd.CommandText =
                                            "CREATE TYPE dbo.SupProfessionTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),BOID NVARCHAR(50));";
                                        MobileCon.Open();
                                        MobileCmd.ExecuteNonQuery();
                                        MobileCon.Close();
                                    }
                                    catch (Exception e)
                                    {
                                        MobileCon.Close();
                                    }
                                }

                                /* Merge the records into the mobile table */
                                using (var MobileCon = new Connection().MobileConnection())
                                {
                                    MobileCon.Open();
                                    using (var MobileCmd = new SqlCommand())
                                    {
                                        MobileCmd.Connection = MobileCon;
                                        // Keyed on BOID like the tax-office merge: matched rows
                                        // have Code and Description overwritten, new BOIDs are
                                        // inserted with NEWID(), and nothing is removed.
                                        MobileCmd.CommandText =
                                            "MERGE INTO MBProfession AS Target USING @ProfessionTable AS Source ON Target.BOID = Source.BOID" + 
                                            "    WHEN MATCHED THEN UPDATE SET Code = Source.Code,Description = Source.Description" +
                                            " WHEN NOT MATCHED THEN INSERT (ID,Code, Description, BOID) VALUES (NEWID(),Source.Code, Source.Description, Source.BOID);";
                                        SqlParameter param = MobileCmd.Parameters.AddWithValue("@ProfessionTable", dt);
                                        param.SqlDbType = System.Data.SqlDbType.Structured;
                                        param.TypeName = "dbo.SupProfessionTableType";
                                        MobileCmd.ExecuteNonQuery();
                                    }
                                    using (var MobileCmd = new SqlCommand())
                                    {
                                        MobileCmd.Connection = MobileCon;
                                        // Only this list's type is dropped, so the tax-office,
                                        // city and country types are not affected by this step.
                                        MobileCmd.CommandText = "drop type SupProfessionTableType";
                                        MobileCmd.ExecuteNonQuery();
                                    }
                                    MobileCon.Close();
                                }
                            }
                            catch (Exception e)
                            {
                                SetError.NewError("Professions", e + "", e.Message);
                            }
                            #endregion

                            #region city

                            // Cities have no back-office table of their own: distinct non-null
                            // city names are collected from the address view, with Code, PrefID
                            // and BOID filled as constants so each row fits the four-column
                            // dbo.CityTableType.
                            try
                            {
                                var dt = new DataTable("City");
                                using (var oCon = new Connection().BackOfficeOraConnection())
                                {
                                    // GROUP BY city yields one row per distinct name; for example,
                                    // three addresses in one city and one address in another give
                                    // two rows, and addresses with a NULL city contribute none.
                                    var da = new Oracle.ManagedDataAccess.Client.OracleDataAdapter(new Oracle.ManagedDataAccess.Client.OracleCommand()
                                    {
                                        Connection = oCon,
                                        CommandText = @"Select '' as Code,city as Description,Null as PrefID,Null as BOID From z_orgvw_address where city is not null group by city"
                                    });
                                    da.Fill(dt);
                                }
                                /* Create Custom TableType if does not exist */
                                using (var MobileCon = new Connection().MobileConnection())
                                {
                                    var MobileCmd = new SqlCommand {Connection = MobileCon };
                                    try
                                    {
                                        // This type has four columns, unlike the three of the
                                        // other lists, to match the four columns selected from the
                                        // address view above.
                                        MobileCmd.CommandText =
                                            "CREATE TYPE dbo.CityTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),PrefID nvarchar(50),BOID nvarchar(50));";
                                        MobileCon.Open();
                                        MobileCmd.ExecuteNonQuery();
                                        MobileCon.Close();
                                    }
                                    catch (Exception e)
                                    {
                                        MobileCon.Close();
                                    }
                                }

                                /* Insert the missing records into the mobile table */
                                using (var MobileCon = new Connection().MobileConnection())
                                {
                                    MobileCon.Open();
                                    using (var MobileCmd = new SqlCommand())
                                    {
                                        MobileCmd.Connection = MobileCon;
										// Cities are matched on Description, the name itself, and
										// only names missing from MBCity are inserted; existing
										// rows are never updated. Each inserted row gets the name
										// as its BOID too, an empty Code and a NULL PrefID,
										// whatever the source columns hold.
										MobileCmd.CommandText =
											"MERGE INTO MBCity AS Target" +
											" USING @CityTable  AS Source" +
											" ON Target.Description = Source.Description" +
											" WHEN NOT MATCHED THEN INSERT (ID,Code, Description,PrefID, BOID) VALUES (NEWID(),'', Source.Description, NULL, Source.Description);";
										// The DataTable filled from the address view arrives with
										// PrefID and BOID as NULL in every row; the merge reads
										// only its Description column.
										SqlParameter param = MobileCmd.Parameters.AddWithValue("@CityTable ", dt);
                                        param.SqlDbType = System.Data.SqlDbType.Structured;
                                        param.TypeName = "dbo.CityTableType";
                                        MobileCmd.ExecuteNonQuery();
                                    }
                                    using (var MobileCmd = new SqlCommand())
                                    {
                                        MobileCmd.Connection = MobileCon;
                                        // Drops the city type after use, as is done for the other
                                        // lists.
                                        MobileCmd.CommandText = "drop type CityTableType";
                                        MobileCmd.ExecuteNonQuery();
                                    }
                                    MobileCon.Close();
                                }
                            }
                            catch (Exception e)
                            {
                                SetError.NewError("Cities", e + "", e.Message);
                            }
                            #endregion

                            #region country

                            // Countries follow the tax-office pattern exactly, keyed on BOID, with
                            // Z_ORGVW_COUNTRY as source, MBCountry as target and
                            // dbo.SupCountryTableType as the parameter type.
                            try
                            {
                                var dt = new DataTable("Country");
                                using (var oCon = new Connection().BackOfficeOraConnection())
                                {
                                    var da = new Oracle.ManagedDataAccess.Client.OracleDataAdapter(new Oracle.ManagedDataAccess.Client.OracleCommand()
                                    {
                                        Connection = oCon,
                                        CommandText = "Select Code, Description, BOID From Z_ORGVW_COUNTRY"
                                    });
                                    da.Fill(dt);
                                }

                                /* Create Custom TableType if does not exist */
                                using (var MobileCon = new Connection().MobileConnection())
                                {
                                    var MobileCmd = new SqlCommand { Connection = MobileCon };
                                    try
                                    {
                                        MobileCmd.CommandText =
                                            "CREATE TYPE dbo.SupCountryTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),BOID NVARCHAR(50));";
                                        MobileCon.Open();
                                        MobileCmd.ExecuteNonQuery();
                                        MobileCon.Close();
                                    }
                                    catch (Exception e)
                                    {
                                        MobileCon.Close();
                                    }
                                }

                                /* Merge the records into the mobile table */
                                using (var MobileCon = new Connection().MobileConnection())
                                {
                                    MobileCon.Open();
                                    using (var MobileCmd = new SqlCommand())
                                    {
                                        MobileCmd.Connection = MobileCon;
										// Matched countries have Code and Description overwritten;
										// new BOIDs are inserted with a fresh NEWID(), and
										// countries absent from the source stay in MBCountry.
										MobileCmd.CommandText =
											"MERGE INTO MBCountry AS Target" +
											" USING @CountryTable AS Source" +
											" ON Target.BOID = Source.BOID" +
											" WHEN MATCHED THEN UPDATE SET Code = Source.Code,Description = Source.Description" +
											" WHEN NOT MATCHED THEN INSERT (ID,Code, Description, BOID) VALUES (NEWID(),Source.Code, Source.Description, Source.BOID);";
										SqlParameter param = MobileCmd.Parameters.AddWithValue("@CountryTable", dt);
                                        param.SqlDbType = System.Data.SqlDbType.Structured;
                                        param.TypeName = "dbo.SupCountryTableType";
                                        MobileCmd.ExecuteNonQuery();
                                    }
                                    using (var MobileCmd = new SqlCommand())
                                    {
                                        MobileCmd.Connection = MobileCon;
                                        MobileCmd.CommandText = "drop type SupCountryTableType";
                                        MobileCmd.ExecuteNonQuery();
                                    }
                                    MobileCon.Close();
                                }
                            }
                            catch (Exception e)
                            {
                                // Logged under its own tag; the supplier region below still runs
                                // even when this country merge failed.
                                SetError.NewError("Countries", e + "", e.Message);
                            }
                            #endregion

                            #region Supplier

                            // Unlike the lists above, the supplier region has no try of its own:
                            // an exception outside the per-address try ends the loop, is logged by
                            // the enclosing catch, and leaves the remaining flagged suppliers in
                            // Z_ORGTB_SUPPLIER for a later pass.
                            var dtSupplier = new DataTable();
                            using (var oCon = new Connection().BackOfficeOraConnection())
                            {
                                var da = new Oracle.ManagedDataAccess.Client.OracleDataAdapter(new Oracle.ManagedDataAccess.Client.OracleCommand()
                                {
                                    Connection = oCon,
                                    CommandText = "select ID from Z_ORGTB_SUPPLIER where event = 1"
                                });
                                // Only rows whose event column is 1 are read; each ID is used as
                                // the supplier's BOID in the mobile database and in the Oracle
                                // views, and its row is deleted after a successful sync.
                                da.Fill(dtSupplier);
                            }

                            // Counts every flagged row visited, including those later skipped
                            // because an address failed; it is only printed at the end of the
                            // pass.
                            var i = 0;
                            foreach (DataRow supplierRow in dtSupplier.Rows)
                            {
                                i++;
                                // isExist chooses between update and insert for the supplier;
                                // isExistSite is reassigned for every address inside the address
                                // loop.
                                var isExist = false;
                                var isExistSite = false;

                                // Existence is checked on the mobile side by BOID before the
                                // supplier data is fetched; COUNT(1) comes back from SQL Server as
                                // an int, hence the cast on the scalar result.
                                using (var conn = new Connection().MobileConnection())
                                {
                                    var sqlCheck = new SqlCommand();
                                    sqlCheck.Connection = conn;
                                    sqlCheck.CommandText = @"Select count(1) from MBSupplier where BOID = @BOID;";
                                    sqlCheck.Parameters.Add(new SqlParameter("@BOID", supplierRow["ID"]));

                                    conn.Open();
                                    isExist = (int)sqlCheck.ExecuteScalar() > 0;
                                    conn.Close();
                                }

                                // The DataSet holds the supplier table now and the address table
                                // later, each fetched back by its table name.
                                var supplierDataSet = new DataSet();
                                using (var oCon = new Connection().BackOfficeOraConnection())
                                {
                                    // Reads the full supplier record for this BOID. Every returned
                                    // row is written separately, and an empty result writes
                                    // nothing to MBSupplier while the flow still moves on to the
                                    // addresses.
                                    var da = new Oracle.ManagedDataAccess.Client.OracleDataAdapter(new Oracle.ManagedDataAccess.Client.OracleCommand()
                                    {
                                        Connection = oCon,
                                        CommandText = "Select * from z_orgvw_supplier where BOID = :BOID",
                                        Parameters = {new Oracle.ManagedDataAccess.Client.OracleParameter("BOID", supplierRow["ID"])}
                                    });

                                    var suplier = new DataTable {TableName = "Supplier"};
                                    da.Fill(suplier);
                                    supplierDataSet.Tables.Add(suplier);
                                }

                                // isExist was computed once for the supplier, so every row
                                // returned by the view takes the same branch.
                                if (isExist)
                                {

                                    foreach (DataRow dr in supplierDataSet.Tables["Supplier"].Rows)
                                    {
                                        using (var conn = new Connection().MobileConnection())
                                        {
                                            var sqlUpdateCommand = new SqlCommand();
                                            sqlUpdateCommand.Connection = conn;
                                            // Updates every column except ID, matched on BOID. The
                                            // tax-office and profession columns get the result of
                                            // CommonFunctions.getMOBID for the mobile table name
                                            // and the back-office ID, not the raw ID; the lists
                                            // feeding those tables run earlier in the same pass.
                                            sqlUpdateCommand.CommandText =
                                                "UPDATE [MBSupplier] SET [CODE] = @CODE, [NAME] = @NAME, [TITLE] = @TITLE, [TAXCODE] = @TAXCODE, [TAXOFFICE] = @TAXOFFICE, [MBTAXOFFICEID] = @TAXOFFICEID, [TAXLEVEL] = @TAXLEVEL, [ACTIVE] = @ACTIVE, [NOTES] = @NOTES, [TYPE] = @TYPE, [CODE1] = @CODE1, [COUNTRY] = @COUNTRY, [TRADE] = @TRADE, [MBPROFESSIONID] = @PROFESSIONID, [NEW] = @NEW, [BODELETED] = @BODELETED WHERE [BOID] = @BOID;";
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@CODE", dr["CODE"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@NAME", dr["NAME"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@TITLE", dr["TITLE"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@TAXCODE", dr["TAXCODE"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@TAXOFFICE", dr["TAXOFFICE"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@TAXOFFICEID", CommonFunctions.getMOBID("MBTaxOffice", dr["TAXOFFICEID"])));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@TAXLEVEL", dr["TAXLEVEL"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@ACTIVE", dr["ACTIVE"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@NOTES", dr["NOTES"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@MESSAGE", dr["MESSAGE"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@TYPE", dr["TYPE"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@PROFESSIONID", CommonFunctions.getMOBID("MBProfession", dr["PROFESSIONID"])));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@CODE1", dr["CODE1"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@COUNTRY", dr["COUNTRY"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@TRADE", dr["TRADE"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@NEW", dr["NEW"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@BODELETED", dr["BODELETED"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                            conn.Open();
                                            // The affected-row count is written to the console; 0
                                            // means no MBSupplier row had this BOID when the
                                            // update ran.
                                            Console.WriteLine(sqlUpdateCommand.ExecuteNonQuery());
                                            conn.Close();
                                        }
                                    }
                                }
                                else
                                {
                                    //insert to sql
                                    foreach (DataRow dr in supplierDataSet.Tables["Supplier"].Rows)
                                    {

                                        using (var conn = new Connection().MobileConnection())
                                        {
                                            var sqlUpdateCommand = new SqlCommand();
                                            sqlUpdateCommand.Connection = conn;
                                            // This INSERT gives no column list, so its values are
                                            // positional: NEWID() as ID, then the parameters in
                                            // the order written, ending with BOID. Adding or
                                            // reordering a column in MBSupplier must be mirrored
                                            // in this value list.
                                            sqlUpdateCommand.CommandText =
                                                "INSERT INTO [MBSupplier] VALUES (NEWID(), @CODE, @NAME, @TITLE, @TAXCODE, @TAXOFFICE, @TAXOFFICEID, @TAXLEVEL, @ACTIVE, @NOTES, @TYPE, @CODE1, @COUNTRY, @TRADE, @PROFESSIONID, @NEW, @BODELETED, @BOID );";
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@CODE", dr["CODE"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@NAME", dr["NAME"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@TITLE", dr["TITLE"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@TAXCODE", dr["TAXCODE"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@TAXOFFICE", dr["TAXOFFICE"]));
                                            // Both foreign keys are resolved through getMOBID in
                                            // the same way as in the update branch, so inserted
                                            // and updated suppliers store the same kind of ID.
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@TAXOFFICEID", CommonFunctions.getMOBID("MBTaxOffice", dr["TAXOFFICEID"])));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@TAXLEVEL", dr["TAXLEVEL"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@ACTIVE", dr["ACTIVE"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@NOTES", dr["NOTES"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@TYPE", dr["TYPE"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@CODE1", dr["CODE1"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@COUNTRY", dr["COUNTRY"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@TRADE", dr["TRADE"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@PROFESSIONID", CommonFunctions.getMOBID("MBProfession", dr["PROFESSIONID"])));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@NEW", dr["NEW"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@BODELETED", dr["BODELETED"]));
                                            sqlUpdateCommand.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                            conn.Open();
                                            // Prints the affected-row count, 1 for each supplier
                                            // row inserted.
                                            Console.WriteLine(sqlUpdateCommand.ExecuteNonQuery());
                                            conn.Close();
                                        }

                                    }
                                }


                                // Addresses are fetched by SUPBOID only after the supplier rows
                                // have been written, so each site lookup below asks getMOBID for
                                // an MBSupplier row that this pass has already updated or
                                // inserted.
                                using (var oCon = new Connection().BackOfficeOraConnection())
                                {
                                    var staDa = new Oracle.ManagedDataAccess.Client.OracleDataAdapter(new Oracle.ManagedDataAccess.Client.OracleCommand()
                                    {
                                        Connection = oCon,
                                        CommandText = "Select * from z_orgvw_address where SUPBOID = :SUPBOID",
                                        Parameters = { new Oracle.ManagedDataAccess.Client.OracleParameter("SUPBOID", supplierRow["ID"]) }
                                    });

                                    var address = new DataTable { TableName = "Address" };
                                    staDa.Fill(address);
                                    supplierDataSet.Tables.Add(address);
                                }

                                // Set by any failing address; it keeps the supplier's flag row, so
                                // the whole supplier, addresses included, is redone on a later
                                // pass.
                                bool siteFailed = false;
                                foreach (DataRow dr in supplierDataSet.Tables["Address"].Rows)
                                {
                                    // A failing address is logged with its supplier ID and
                                    // skipped; the remaining addresses still go ahead, and the
                                    // flag row is kept.
                                    try
                                    {
                                        using (var conn = new Connection().MobileConnection())
                                        {
                                            var sqlCheck = new SqlCommand();
                                            sqlCheck.Connection = conn;
                                            // A site counts as existing only when both its BOID
                                            // and its mobile supplier ID match.
                                            sqlCheck.CommandText = @"Select count(1) from MBSupplierSite where BOID = @BOID and MBSupplierID=@MBSupplierID";
                                            sqlCheck.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                            sqlCheck.Parameters.Add(new SqlParameter("@MBSupplierID", CommonFunctions.getMOBID("MBSupplier", dr["SUPBOID"])));

                                            conn.Open();
                                            isExistSite = (int)sqlCheck.ExecuteScalar() > 0;
                                            conn.Close();
                                        }


                                        // The update below matches on BOID alone, while the check
                                        // above also used the supplier; MBSupplierID is rewritten
                                        // from the address's current SUPBOID.
                                        if (isExistSite)
                                        {
                                            using (var conn = new Connection().MobileConnection())
                                            {
                                                var sqlUpdateCommand = new SqlCommand();
                                                sqlUpdateCommand.Connection = conn;
                                                // MBCityID is written as NULL on every update, and
                                                // only the CITY text is copied. MBCountryID comes
                                                // from getMOBID for MBCountry on the address's
                                                // COUNTRY value.
                                                sqlUpdateCommand.CommandText =
                                                    "UPDATE [MBSupplierSite] SET [MBSupplierID] = @MBSupplierID, [CODE] = @CODE, [NOTES] = @NOTES, [ADDRESS] = @ADDRESS, [ZIP] = @ZIP, [CITY] = @CITY, [MBCityID] = @MBCity, [TEL] = @TEL, [TEL1] = @TEL1, [MOB] = @MOB, [FAX] = @FAX, [EMAIL] = @EMAIL, [WEB] = @WEB, [ACTIVE] = @ACTIVE, [MAINADDRESS] = @MAINADDRESS, [AREA] = @AREA,[StreetNumber]=@StreetNumber,[BranchNumber]=@BranchNumber,[MBCountryID]=@MBCountryID WHERE [BOID] = @BOID;";
                                                // SUPBOID is passed as its string form here, while
                                                // the existence check above passed the raw column
                                                // value.
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@MBSupplierID", CommonFunctions.getMOBID("MBSupplier", dr["SUPBOID"].ToString())));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@CODE", dr["CODE"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@NOTES", dr["NOTES"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@ADDRESS", dr["ADDRESS"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@ZIP", dr["ZIP"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@CITY", dr["CITY"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@MBCity", DBNull.Value));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@TEL", dr["TEL"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@TEL1", dr["TEL1"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@MOB", dr["MOB"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@FAX", dr["FAX"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@EMAIL", dr["EMAIL"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@WEB", dr["WEB"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@ACTIVE", dr["ACTIVE"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@MAINADDRESS", dr["MAINADDRESS"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@AREA", dr["AREA"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@StreetNumber", dr["StreetNumber"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@BranchNumber", dr["BranchNumber"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@MBCountryID", CommonFunctions.getMOBID("MBCountry", dr["COUNTRY"])));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                                conn.Open();
                                                sqlUpdateCommand.ExecuteNonQuery();
                                                conn.Close();
                                            }
                                        }
                                        else
                                        {
                                            using (var conn = new Connection().MobileConnection())
                                            {
                                                // Unlike the supplier insert, this one names its
                                                // columns, so values line up with that list rather
                                                // than with the table's physical column order.
                                                // ELECTRPAYCODE and MBCityID are both inserted as
                                                // NULL.
                                                var sqlUpdateCommand = new SqlCommand
                                                {
                                                    Connection = conn,
                                                    CommandText =
                                                        "INSERT INTO [MBSupplierSite] (ID, MBSupplierID, CODE, NOTES, ADDRESS, ZIP, CITY, MBCityID, TEL, TEL1, MOB, FAX, EMAIL, WEB, ELECTRPAYCODE, ACTIVE, MAINADDRESS, AREA, BOID,StreetNumber,BranchNumber,MBCountryID) VALUES (NEWID(), @MBSupplierID, @CODE, @NOTES, @ADDRESS, @ZIP, @CITY, @MBCity, @TEL, @TEL1, @MOB, @FAX, @EMAIL, @WEB, @ELECTRPAYCODE, @ACTIVE, @MAINADDRESS, @AREA, @BOID,@StreetNumber, @BranchNumber,@MBCountryID);"
                                                };
                                                // Prints the mobile supplier ID this insert will
                                                // use; getMOBID is called again for the parameter on
                                                // the next line.
                                                Console.WriteLine(CommonFunctions.getMOBID("MBSupplier", dr["SUPBOID"].ToString()));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@MBSupplierID", CommonFunctions.getMOBID("MBSupplier", dr["SUPBOID"].ToString())));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@CODE", dr["CODE"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@NOTES", dr["NOTES"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@ADDRESS", dr["ADDRESS"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@ZIP", dr["ZIP"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@CITY", dr["CITY"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@MBCity", DBNull.Value));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@TEL", dr["TEL"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@TEL1", dr["TEL1"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@MOB", dr["MOB"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@FAX", dr["FAX"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@EMAIL", dr["EMAIL"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@WEB", dr["WEB"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@ELECTRPAYCODE", DBNull.Value));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@ACTIVE", dr["ACTIVE"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@MAINADDRESS", dr["MAINADDRESS"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@AREA", dr["AREA"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@StreetNumber", dr["StreetNumber"]));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@BranchNumber", dr["BranchNumber"]));
                                                // Country resolution matches the update branch, so a
                                                // site gets the same MBCountryID whichever branch
                                                // writes it.
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@MBCountryID", CommonFunctions.getMOBID("MBCountry", dr["COUNTRY"])));
                                                sqlUpdateCommand.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                                conn.Open();
                                                sqlUpdateCommand.ExecuteNonQuery();
                                                conn.Close();
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        // The log entry appends the supplier's BOID to the
                                        // exception text so the failing supplier can be
                                        // identified; the loop then continues with the next
                                        // address.
                                        SetError.NewError("Get Sync SupplierSite", e + " SupID: " + dr["SUPBOID"].ToString(), e.Message);
                                        siteFailed = true;
                                    }
                                }
                                // With three flagged suppliers where the second has one failing
                                // address, all three are visited (i ends at 3) but only the first
                                // and third flag rows are deleted; the second is retried with all
                                // its addresses on a later pass.
                                if (siteFailed)
                                    continue;

                                // Removing the row from Z_ORGTB_SUPPLIER marks this supplier as
                                // done, so later passes do not pick it up again. This happens even
                                // if the supplier view returned nothing, but not when an address
                                // failed.
                                using (var oCon = new Connection().BackOfficeOraConnection())
                                {
                                    var deleteCommand = new Oracle.ManagedDataAccess.Client.OracleCommand();
                                    deleteCommand.Connection = oCon;
                                    deleteCommand.CommandText = "Delete from Z_ORGTB_SUPPLIER where ID = :ID";
                                    deleteCommand.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("ID", supplierRow["ID"]));
                                    // Unlike Fill, a plain OracleCommand needs its connection
                                    // opened explicitly before executing.
                                    oCon.Open();
                                    deleteCommand.ExecuteNonQuery();
                                    oCon.Close();
                                }
                            }
                            // Prints the number of flagged suppliers visited in this pass, whether
                            // or not their flag rows were deleted.
                            Console.WriteLine(i);
                            #endregion
                        }
                        catch (Exception e)
                        {
                            // Reached for failures in the supplier region or any step without its
                            // own try; the flagged suppliers not yet reached stay queued for a
                            // later pass.
                            Console.WriteLine(e);
                            SetError.NewError("Get Sync Supplier", e + "", e.Message);
                        }
                        }
                        catch (Exception e)
                        {
                            // Second catch-all with the same log tag; either way the task ends
                            // normally and control returns to the flag reset.
                            Console.WriteLine(e);
                            SetError.NewError("Get Sync Supplier", e + "", e.Message);
                        }
                    });

                    // Runs once the background task has completed, so the next call can start a
                    // new pass.
                    isSupBusy = false;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                SetError.NewError("SyncSupplier", e, e.Message);
                // Clearing the flag here as well means one error on this path cannot block every
                // later call.
                isSupBusy = false;
            }
        }
    }
}
