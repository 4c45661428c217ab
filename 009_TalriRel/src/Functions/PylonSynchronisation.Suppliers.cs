/*
 * Copies reference data and queued suppliers from the back office database to the mobile database
 * in one background pass. SyncSup first mirrors six lookup tables (tax offices, professions,
 * banks, countries, prefectures and cities). For each one it fills a DataTable from a back office
 * view and merges it into the matching MB table on BOID, through a table type that it creates and
 * then drops. It then reads the suppliers that have a row in ORGTB_SUPPLIER, upserts each one and
 * its sites into MBSupplier and MBSupplierSite, and deletes the ORGTB_SUPPLIER row once the
 * supplier and all its sites have succeeded. The isSupBuzy flag keeps a second call from starting
 * while a run is in progress.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using TalriRel.Connections;

namespace TalriRel.Functions
{
    internal partial class PylonSynchronisation
    {

        /// <summary>
        /// Returns void rather than a Task, so callers cannot await it or observe its exceptions.
        /// Every failure is caught and logged here, and the only sign that a run has ended is
        /// isSupBuzy going back to false. Each database step opens its own connection from new
        /// Connection(). BackOfficeConnection is used for reading the source views and for the
        /// queue delete, and MobileConnection for everything written to the mobile side.
        /// </summary>
        public static async void SyncSup()
        {
            try
            {
                // A call made while a run is still in progress returns at once and does no work.
                // It is not queued or retried, so the first call after the flag clears does a full
                // pass.
                if (!isSupBuzy)
                {
                    // Set before the await so that calls arriving while the background task runs
                    // see the flag and skip.
                    isSupBuzy = true;
                    // The whole synchronisation runs on a thread pool thread. Control comes back
                    // here, and the flag is cleared, only after the task body has finished,
                    // whether it succeeded or logged an error.
                    await Task.Run(() =>
                    {
                    // Catches anything that escapes the per-table and per-supplier handlers, such
                    // as a failure to read the supplier list, and logs it as Get Supplier.
                    try
                    {
                        // Each lookup table has its own try block, so a failure on one table is
                        // logged under its own label and the following tables are still attempted.
                        try
                        {
                            // Holds the back office rows. Its columns come from the SELECT list
                            // and must line up in order and type with the table type created
                            // below, because a structured parameter built from a DataTable is
                            // bound by column position.
                            var taxOfficeCommon = new DataTable("TaxOffice");
                            // Fill opens and closes the connection itself, so no explicit Open is
                            // needed for the read.
                            using (SqlConnection conn = new Connection().BackOfficeConnection())
                            {
                                using (SqlDataAdapter adapter = new SqlDataAdapter(new SqlCommand() { Connection = conn, CommandText = "Select Code, Description, BOID From ORGVW_TaxOffice" }))
                                {
                                    adapter.Fill(taxOfficeCommon);
                                }
                            }
                            // The table type is created on its own short-lived connection, kept
                            // apart from the connection used for the merge and the drop.
                            using (SqlConnection conn = new Connection().MobileConnection())
                            {
                                var NT_SupTaxOffice = new SqlCommand() { Connection = conn };
                                try
                                {
                                    // CREATE TYPE fails when the type already exists, for instance
                                    // if an earlier run stopped between the MERGE and the DROP
                                    // TYPE. The empty catch swallows that error, so the existing
                                    // type is used and the merge still runs.
                                    NT_SupTaxOffice.CommandText = "CREATE TYPE dbo.SupTaxOfficeTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),BOID UNIQUEIDENTIFIER);";
                                    conn.Open();
                                    NT_SupTaxOffice.ExecuteNonQuery();
                                    conn.Close();
                                }
                                catch (Exception)
                                {
                                    // Closes the connection after a failed create. Disposal at the
                                    // end of the using block would also release it.
                                    conn.Close();
                                }
                            }
                            // A fresh connection is opened for the merge and the drop, and both
                            // commands share it in that order.
                            using (SqlConnection conn = new Connection().MobileConnection())
                            {
                                conn.Open();
                                using (SqlCommand command = new SqlCommand())
                                {
                                    command.Connection = conn;
                                    // Rows are matched on BOID. A matching row gets its Code and
                                    // Description overwritten, and an unmatched one is inserted
                                    // with a new GUID from NEWID(). Mobile rows whose BOID is
                                    // absent from the source are left untouched, because there is
                                    // no NOT MATCHED BY SOURCE clause. Example: source BOIDs A and
                                    // B against target BOIDs A and C gives A updated, B inserted
                                    // and C kept.
                                    command.CommandText = "MERGE INTO MBTaxOffice AS Target USING @TaxOfficeTable AS Source ON Target.BOID = Source.BOID WHEN MATCHED THEN UPDATE SET Code = Source.Code,Description = Source.Description WHEN NOT MATCHED THEN INSERT (ID,Code, Description, BOID) VALUES (NEWID(),Source.Code, Source.Description, Source.BOID);";
                                    SqlParameter param = command.Parameters.AddWithValue("@TaxOfficeTable", taxOfficeCommon);
                                    // Structured plus TypeName makes the DataTable travel as a
                                    // table-valued parameter of the type created above. The server
                                    // needs the type name to bind @TaxOfficeTable in a plain text
                                    // command.
                                    param.SqlDbType = SqlDbType.Structured;
                                    param.TypeName = "dbo.SupTaxOfficeTableType";
                                    command.ExecuteNonQuery();
                                }
                                using (SqlCommand command = new SqlCommand())
                                {
                                    command.Connection = conn;
                                    // The type is dropped only after a successful MERGE. If the
                                    // MERGE throws, this step is skipped and the type stays in the
                                    // mobile database, where the next run's CREATE fails quietly
                                    // and reuses it.
                                    command.CommandText = "drop type SupTaxOfficeTableType";
                                    command.ExecuteNonQuery();
                                }
                                conn.Close();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Logged under the label Tax Offices with the full exception text and
                            // its message, after which the method carries on with professions.
                            SetError.NewError("Tax Offices", ex.ToString() ?? "", ex.Message);
                        }
                        try
                        {
                            // Professions go through the same read, create, merge and drop
                            // sequence, using ORGVW_Profession, SupProfessionTableType and
                            // MBProfession.
                            var professionCommon = new DataTable("Profession");
                            using (SqlConnection conn = new Connection().BackOfficeConnection())
                            {
                                using (SqlDataAdapter adapter = new SqlDataAdapter(new SqlCommand() { Connection = conn, CommandText = "Select Code, Description, BOID From ORGVW_Profession" }))
                                {
                                    adapter.Fill(professionCommon);
                                }
                            }
                            using (SqlConnection conn = new Connection().MobileConnection())
                            {
                                var NT_SupProfession = new SqlCommand() { Connection = conn };
                                try
                                {
                                    // Each lookup table uses its own type name, so a type left
                                    // behind by one table never collides with the type another
                                    // table creates.
                                    NT_SupProfession.CommandText = "CREATE TYPE dbo.SupProfessionTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),BOID UNIQUEIDENTIFIER);";
                                    conn.Open();
                                    NT_SupProfession.ExecuteNonQuery();
                                    conn.Close();
                                }
                                catch (Exception)
                                {
                                    conn.Close();
                                }
                            }
                            using (SqlConnection conn = new Connection().MobileConnection())
                            {
                                conn.Open();
                                using (SqlCommand command = new SqlCommand())
                                {
                                    command.Connection = conn;
                                    command.CommandText = "MERGE INTO MBProfession AS Target USING @ProfessionTable AS Source ON Target.BOID = Source.BOID" +
                                        "    WHEN MATCHED THEN UPDATE SET Code = Source.Code,Description = Source.Description " +
                                        "WHEN NOT MATCHED THEN INSERT (ID,Code, Description, BOID) VALUES (NEWID(),Source.Code, Source.Description, Source.BOID);";
                                    SqlParameter param = command.Parameters.AddWithValue("@ProfessionTable", professionCommon);
                                    param.SqlDbType = SqlDbType.Structured;
                                    param.TypeName = "dbo.SupProfessionTableType";
                                    command.ExecuteNonQuery();
                                }
                                using (SqlCommand command = new SqlCommand())
                                {
                                    command.Connection = conn;
                                    command.CommandText = "drop type SupProfessionTableType";
                                    command.ExecuteNonQuery();
                                }
                                conn.Close();
                            }
                        }
                        catch (Exception ex)
                        {
                            // A profession failure is logged and banks are still attempted.
                            SetError.NewError("Professions", ex.ToString() ?? "", ex.Message);
                        }
                        try
                        {
                            // Banks follow the same pattern. Their type is named
                            // SupMBBankTableType, and that name must be the same in CREATE TYPE,
                            // TypeName and DROP TYPE.
                            var bankCommon = new DataTable("Bank");
                            using (SqlConnection conn = new Connection().BackOfficeConnection())
                            {
                                using (SqlDataAdapter adapter = new SqlDataAdapter(new SqlCommand() { Connection = conn, CommandText = "Select Code, Description, BOID From ORGVW_BANK" }))
                                {
                                    adapter.Fill(bankCommon);
                                }
                            }
                            using (SqlConnection conn = new Connection().MobileConnection())
                            {
                                var NT_SupBank = new SqlCommand() { Connection = conn };
                                try
                                {
                                    NT_SupBank.CommandText = "CREATE TYPE dbo.SupMBBankTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),BOID UNIQUEIDENTIFIER);";
                                    conn.Open();
                                    NT_SupBank.ExecuteNonQuery();
                                    conn.Close();
                                }
                                catch (Exception)
                                {
                                    conn.Close();
                                }
                            }
                            using (SqlConnection conn = new Connection().MobileConnection())
                            {
                                conn.Open();
                                using (SqlCommand command = new SqlCommand())
                                {
                                    command.Connection = conn;
                                    // Matches and inserts MBBank rows exactly as for tax offices,
                                    // keyed on BOID, updating Code and Description.
                                    command.CommandText = "MERGE INTO MBBank AS Target USING @BankTable AS Source ON Target.BOID = Source.BOID WHEN MATCHED THEN UPDATE SET Code = Source.Code,Description = Source.Description WHEN NOT MATCHED THEN INSERT (ID,Code, Description, BOID) VALUES (NEWID(),Source.Code, Source.Description, Source.BOID);";
                                    SqlParameter param = command.Parameters.AddWithValue("@BankTable", bankCommon);
                                    param.SqlDbType = SqlDbType.Structured;
                                    param.TypeName = "dbo.SupMBBankTableType";
                                    command.ExecuteNonQuery();
                                }
                                using (SqlCommand command = new SqlCommand())
                                {
                                    command.Connection = conn;
                                    command.CommandText = "drop type SupMBBankTableType";
                                    command.ExecuteNonQuery();
                                }
                                conn.Close();
                            }
                        }
                        catch (Exception ex)
                        {
                            SetError.NewError("Banks", ex.ToString() ?? "", ex.Message);
                        }
                        try
                        {
                            // Countries are merged before prefectures because the prefecture MERGE
                            // below looks up MBCountry rows by BOID to fill its CntrID.
                            var countryCommon = new DataTable("Country");
                            using (SqlConnection conn = new Connection().BackOfficeConnection())
                            {
                                using (SqlDataAdapter adapter = new SqlDataAdapter(new SqlCommand() { Connection = conn, CommandText = "Select Code, Description, BOID From ORGVW_COUNTRY" }))
                                {
                                    adapter.Fill(countryCommon);
                                }
                            }
                            using (SqlConnection conn = new Connection().MobileConnection())
                            {
                                var NT_SupCountry = new SqlCommand() { Connection = conn };
                                try
                                {
                                    NT_SupCountry.CommandText = "CREATE TYPE dbo.SupCountryTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),BOID UNIQUEIDENTIFIER);";
                                    conn.Open();
                                    NT_SupCountry.ExecuteNonQuery();
                                    conn.Close();
                                }
                                catch (Exception)
                                {
                                    conn.Close();
                                }
                            }
                            using (SqlConnection conn = new Connection().MobileConnection())
                            {
                                conn.Open();
                                using (SqlCommand command = new SqlCommand())
                                {
                                    command.Connection = conn;
                                    command.CommandText = "MERGE INTO MBCountry AS Target " +
                                        "USING @CountryTable AS Source ON Target.BOID = Source.BOID " +
                                        "WHEN MATCHED THEN UPDATE SET Code = Source.Code,Description = Source.Description " +
                                        "WHEN NOT MATCHED THEN INSERT (ID,Code, Description, BOID) " +
                                        "VALUES (NEWID(),Source.Code, Source.Description, Source.BOID);";
                                    SqlParameter param = command.Parameters.AddWithValue("@CountryTable", countryCommon);
                                    param.SqlDbType = SqlDbType.Structured;
                                    param.TypeName = "dbo.SupCountryTableType";
                                    command.ExecuteNonQuery();
                                }
                                using (SqlCommand command = new SqlCommand())
                                {
                                    command.Connection = conn;
                                    command.CommandText = "drop type SupCountryTableType";
                                    command.ExecuteNonQuery();
                                }
                                conn.Close();
                            }
                        }
                        catch (Exception ex)
                        {
                            // A country failure is logged. Prefectures still run, but they cannot
                            // link to countries that did not reach MBCountry.
                            SetError.NewError("Countries", ex.ToString() ?? "", ex.Message);
                        }
                        try
                        {
                            var prefectureCommon = new DataTable("Prefecture");
                            using (SqlConnection conn = new Connection().BackOfficeConnection())
                            {
                                // Unlike the earlier tables, prefectures carry CntrID, the back
                                // office id of their country, which becomes a fourth column in the
                                // DataTable.
                                using (SqlDataAdapter adapter = new SqlDataAdapter(new SqlCommand() { Connection = conn, CommandText = "Select Code, Description, CntrID, BOID From ORGVW_PREFECTURE" }))
                                {
                                    adapter.Fill(prefectureCommon);
                                }
                            }
                            using (SqlConnection conn = new Connection().MobileConnection())
                            {
                                var NT_SupPrefecture = new SqlCommand() { Connection = conn };
                                try
                                {
                                    // The CntrID column sits third of four, between Description
                                    // and BOID, matching the SELECT order above. Reordering either
                                    // side shifts values into the wrong columns.
                                    NT_SupPrefecture.CommandText = "CREATE TYPE dbo.SupPrefectureTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),CntrID NVARCHAR(50),BOID UNIQUEIDENTIFIER);";
                                    conn.Open();
                                    NT_SupPrefecture.ExecuteNonQuery();
                                    conn.Close();
                                }
                                catch (Exception)
                                {
                                    conn.Close();
                                }
                            }
                            using (SqlConnection conn = new Connection().MobileConnection())
                            {
                                conn.Open();
                                using (SqlCommand command = new SqlCommand())
                                {
                                    command.Connection = conn;
                                    // CntrID is resolved to the ID of the MBCountry row whose BOID
                                    // equals the source CntrID. On update, COALESCE keeps the
                                    // current Target.CntrID when no country matches, and on insert
                                    // the column becomes NULL. Example: a prefecture whose country
                                    // is not yet in MBCountry is inserted with CntrID NULL, and a
                                    // later run's update fills it once the country exists. The
                                    // subquery must return at most one row, so each BOID may
                                    // appear only once in MBCountry.
                                    command.CommandText = "MERGE INTO MBPrefecture AS Target USING @PrefectureTable " +
                                        " AS Source ON Target.BOID = Source.BOID WHEN MATCHED THEN UPDATE SET Code = Source.Code,Description = Source.Description," +
                                        "CntrID =  COALESCE((SELECT ID FROM MBCountry WHERE BOID = Source.CntrID), Target.CntrID) " +
                                        "WHEN NOT MATCHED THEN INSERT (ID,Code, Description,CntrID, BOID) " +
                                        "VALUES (NEWID(),Source.Code, Source.Description,COALESCE((SELECT ID FROM MBCountry WHERE BOID = Source.CntrID), NULL), Source.BOID);";
                                    SqlParameter param = command.Parameters.AddWithValue("@PrefectureTable ", prefectureCommon);
                                    param.SqlDbType = SqlDbType.Structured;
                                    param.TypeName = "dbo.SupPrefectureTableType";
                                    command.ExecuteNonQuery();
                                }
                                using (SqlCommand command = new SqlCommand())
                                {
                                    command.Connection = conn;
                                    command.CommandText = "drop type SupPrefectureTableType";
                                    command.ExecuteNonQuery();
                                }
                                conn.Close();
                            }
                        }
                        catch (Exception ex)
                        {
                            // A prefecture failure is logged. Cities still run, but they find no
                            // match for prefectures that were not merged.
                            SetError.NewError("Prefectures", ex.ToString() ?? "", ex.Message);
                        }
                        try
                        {
                            var cityCommon = new DataTable("City");
                            using (SqlConnection conn = new Connection().BackOfficeConnection())
                            {
                                // Cities carry PrefID, the back office id of their prefecture, so
                                // this block depends on the prefecture merge above having run
                                // first.
                                using (SqlDataAdapter adapter = new SqlDataAdapter(new SqlCommand() { Connection = conn, CommandText = "Select Code, Description, PrefID, BOID From ORGVW_CITY" }))
                                {
                                    adapter.Fill(cityCommon);
                                }
                            }
                            using (SqlConnection conn = new Connection().MobileConnection())
                            {
                                var NT_SupCity = new SqlCommand() { Connection = conn };
                                try
                                {
                                    // PrefID takes the same third-of-four position that CntrID
                                    // took for prefectures, matching the SELECT list.
                                    NT_SupCity.CommandText = "CREATE TYPE dbo.SupCityTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),PrefID nvarchar(50),BOID UNIQUEIDENTIFIER);";
                                    conn.Open();
                                    NT_SupCity.ExecuteNonQuery();
                                    conn.Close();
                                }
                                catch (Exception)
                                {
                                    conn.Close();
                                }
                            }
                            using (SqlConnection conn = new Connection().MobileConnection())
                            {
                                conn.Open();
                                using (SqlCommand command = new SqlCommand())
                                {
                                    command.Connection = conn;
                                    // Uses the same lookup scheme as prefectures, one level down.
                                    // PrefID becomes the ID of the MBPrefecture row with the
                                    // matching BOID. When none matches, an update keeps the old
                                    // value and an insert stores NULL.
                                    command.CommandText = "MERGE INTO MBCity AS Target USING @CityTable " +
                                        " AS Source ON Target.BOID = Source.BOID WHEN MATCHED THEN UPDATE SET Code = Source.Code,Description = Source.Description," +
                                        "PrefID =  COALESCE((SELECT ID FROM MBPrefecture WHERE BOID = Source.PrefID), Target.PrefID) " +
                                        " WHEN NOT MATCHED THEN INSERT (ID,Code, Description,PrefID, BOID) " +
                                        "VALUES (NEWID(),Source.Code, Source.Description, COALESCE((SELECT ID FROM MBPrefecture WHERE BOID = Source.PrefID), NULL), Source.BOID);";
                                    SqlParameter param = command.Parameters.AddWithValue("@CityTable ", cityCommon);
                                    param.SqlDbType = SqlDbType.Structured;
                                    param.TypeName = "dbo.SupCityTableType";
                                    command.ExecuteNonQuery();
                                }
                                using (SqlCommand command = new SqlCommand())
                                {
                                    command.Connection = conn;
                                    command.CommandText = "drop type SupCityTableType";
                                    command.ExecuteNonQuery();
                                }
                                conn.Close();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Last lookup handler. From here on, a failure to read the supplier
                            // list is not caught per table but goes to the Get Supplier handler.
                            SetError.NewError("Cities", ex.ToString() ?? "", ex.Message);
                        }
                        // Suppliers are synced after all lookups because their tax office and
                        // profession ids are mapped onto MBTaxOffice and MBProfession rows merged
                        // above.
                        DataTable mobile_Supplier = new DataTable("Supplier");
                        using (SqlConnection cnn = new Connection().BackOfficeConnection())
                        {
                            // The inner join limits the read to suppliers that have a row in
                            // ORGTB_SUPPLIER, which acts as a queue. A supplier leaves the next
                            // read only when its ORGTB_SUPPLIER row is deleted at the end of a
                            // successful sync. A supplier with two queue rows is read twice: the
                            // second pass updates it again, and its delete affects zero rows.
                            using (SqlDataAdapter adapter = new SqlDataAdapter(new SqlCommand() { Connection = cnn, CommandText = "Select Code, Name, Title, TaxCode, TaxOffice, TaxOfficeID, TaxLevel, Active, Notes, Type, Code1, Country, Trade, ProfessionID, New, BODeleted, BOID From ORGVW_SUPPLIER inner join ORGTB_SUPPLIER on ORGVW_SUPPLIER.BOID = ORGTB_SUPPLIER.SupID " }))
                            {
                                adapter.Fill(mobile_Supplier);
                            }
                        }
                        // Suppliers are handled one at a time, each step on its own connection and
                        // with no transaction. A supplier that fails midway keeps whatever was
                        // already written for it.
                        foreach (DataRow row in mobile_Supplier.Rows)
                        {
                            try
                            {
                                // The upsert is a count check followed by a separate UPDATE or
                                // INSERT, each on its own connection, rather than a single
                                // statement.
                                bool exist = false;
                                using (SqlConnection cnn = new Connection().MobileConnection())
                                {
                                    SqlCommand cmnn = new SqlCommand();
                                    cmnn.Connection = cnn;
                                    cmnn.CommandText = "Select count(1) From MBSupplier Where BOID=@BOID";
                                    cmnn.Parameters.Add(new SqlParameter("@BOID", row["BOID"]));
                                    cnn.Open();
                                    // COUNT returns an int, so the cast holds. Any count above
                                    // zero means the BOID already exists in MBSupplier.
                                    exist = (int)cmnn.ExecuteScalar() > 0;
                                    cnn.Close();
                                }
                                if (exist)
                                {
                                    using (SqlConnection cnn = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmnn = new SqlCommand();
                                        cmnn.Connection = cnn;
                                        // Overwrites every synced column of the existing
                                        // MBSupplier row with the back office values, including
                                        // Active, New and BODeleted. A supplier flagged as deleted
                                        // in the back office is therefore updated here, not
                                        // removed.
                                        cmnn.CommandText = "Update MBSupplier Set Code=@Code, Name=@Name, Title=@Title, TaxCode=@TaxCode, TaxOffice=@TaxOffice, MBTaxOfficeID=@MBTaxOfficeID, TaxLevel=@TaxLevel, Active=@Active, Notes=@Notes, Type=@Type, Code1=@Code1, Country=@Country, MBProfessionID=@MBProfessionID, Trade=@Trade, New=@New, BODeleted=@BODeleted Where BOID=@BOID;";
                                        cmnn.Parameters.Add(new SqlParameter("@Code", row["Code"]));
                                        cmnn.Parameters.Add(new SqlParameter("@Name", row["Name"]));
                                        cmnn.Parameters.Add(new SqlParameter("@Title", row["Title"]));
                                        cmnn.Parameters.Add(new SqlParameter("@TaxCode", row["TaxCode"]));
                                        cmnn.Parameters.Add(new SqlParameter("@TaxOffice", row["TaxOffice"]));
                                        // The tax office and profession columns hold values
                                        // returned by CommonFunctions.getMOBID, which is given the
                                        // mobile table name and the back office id from the row.
                                        // These lookups rely on the merges earlier in this run.
                                        cmnn.Parameters.Add(new SqlParameter("@MBTaxOfficeID", Functions.CommonFunctions.getMOBID("MBTaxOffice", row["TaxOfficeID"])));
                                        cmnn.Parameters.Add(new SqlParameter("@MBProfessionID", Functions.CommonFunctions.getMOBID("MBProfession", row["ProfessionID"])));

                                        cmnn.Parameters.Add(new SqlParameter("@TaxLevel", row["TaxLevel"]));
                                        cmnn.Parameters.Add(new SqlParameter("@Active", row["Active"]));
                                        cmnn.Parameters.Add(new SqlParameter("@Notes", row["Notes"]));
                                        cmnn.Parameters.Add(new SqlParameter("@Type", row["Type"]));
                                        cmnn.Parameters.Add(new SqlParameter("@Code1", row["Code1"]));
                                        cmnn.Parameters.Add(new SqlParameter("@Country", row["Country"]));
                                        cmnn.Parameters.Add(new SqlParameter("@Trade", row["Trade"]));
                                        cmnn.Parameters.Add(new SqlParameter("@New", row["New"]));
                                        cmnn.Parameters.Add(new SqlParameter("@BODeleted", row["BODeleted"]));
                                        cmnn.Parameters.Add(new SqlParameter("@BOID", row["BOID"]));
                                        cnn.Open();
                                        cmnn.ExecuteNonQuery();
                                        cnn.Close();
                                    }
                                }
                                else
                                {
                                    using (SqlConnection cnn = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmnn = new SqlCommand();
                                        cmnn.Connection = cnn;
                                        // This INSERT lists no columns, so values are bound by
                                        // position. MBSupplier's columns must be in exactly this
                                        // order, with ID first and BOID last, and adding a column
                                        // to the table breaks this statement until it is changed
                                        // too. Trade comes before MBProfessionID here, unlike in
                                        // the UPDATE's SET list.
                                        cmnn.CommandText = "Insert Into MBSupplier Values (NEWID(), @Code, @Name, @Title, @TaxCode, @TaxOffice, @MBTaxOfficeID, @TaxLevel, @Active, @Notes, @Type, @Code1, @Country, @Trade, @MBProfessionID, @New, @BODeleted, @BOID);";
                                        cmnn.Parameters.Add(new SqlParameter("@Code", row["Code"]));
                                        cmnn.Parameters.Add(new SqlParameter("@Name", row["Name"]));
                                        cmnn.Parameters.Add(new SqlParameter("@Title", row["Title"]));
                                        cmnn.Parameters.Add(new SqlParameter("@TaxCode", row["TaxCode"]));
                                        cmnn.Parameters.Add(new SqlParameter("@TaxOffice", row["TaxOffice"]));
                                        // Mapped the same way as in the update branch, so both
                                        // branches store the same kind of tax office and
                                        // profession value.
                                        cmnn.Parameters.Add(new SqlParameter("@MBTaxOfficeID", Functions.CommonFunctions.getMOBID("MBTaxOffice", row["TaxOfficeID"])));
                                        cmnn.Parameters.Add(new SqlParameter("@MBProfessionID", Functions.CommonFunctions.getMOBID("MBProfession", row["ProfessionID"])));
                                        cmnn.Parameters.Add(new SqlParameter("@TaxLevel", row["TaxLevel"]));
                                        cmnn.Parameters.Add(new SqlParameter("@Active", row["Active"]));
                                        cmnn.Parameters.Add(new SqlParameter("@Notes", row["Notes"]));
                                        cmnn.Parameters.Add(new SqlParameter("@Type", row["Type"]));
                                        cmnn.Parameters.Add(new SqlParameter("@Code1", row["Code1"]));
                                        cmnn.Parameters.Add(new SqlParameter("@Country", row["Country"]));
                                        cmnn.Parameters.Add(new SqlParameter("@Trade", row["Trade"]));
                                        cmnn.Parameters.Add(new SqlParameter("@New", row["New"]));
                                        cmnn.Parameters.Add(new SqlParameter("@BODeleted", row["BODeleted"]));
                                        cmnn.Parameters.Add(new SqlParameter("@BOID", row["BOID"]));
                                        cnn.Open();
                                        cmnn.ExecuteNonQuery();
                                        cnn.Close();
                                    }
                                }

                                // The supplier's sites are read from the back office by its BOID.
                                // Each site gets its own try block, so one bad site does not stop
                                // the others; a failed site keeps the supplier queued.
                                DataTable mobile_Address = new DataTable("Address");
                                using (SqlConnection cnn = new Connection().BackOfficeConnection())
                                {
                                    // Reads every site whose SupID equals this supplier's BOID,
                                    // with all view columns. The code below reads named columns
                                    // such as MBCity, COUNTRY and SupID from each row, so those
                                    // columns must exist in OrgVW_SUPPLIERSITE.
                                    using (SqlDataAdapter adapter = new SqlDataAdapter(new SqlCommand() { Connection = cnn, CommandText = "Select * From OrgVW_SUPPLIERSITE where SupID=@SupID", Parameters = { new SqlParameter("@SupID", row["BOID"]) } }))
                                    {
                                        adapter.Fill(mobile_Address);
                                    }
                                }
                                // Stays false when the supplier has no sites, so a supplier with
                                // an empty site list still reaches the queue delete.
                                bool siteFailed = false;
                                foreach (DataRow address in mobile_Address.Rows)
                                {
                                    try
                                    {
                                        bool exist_Address = false;
                                        using (SqlConnection cnn = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmnn = new SqlCommand();
                                            cmnn.Connection = cnn;
                                            // Uses the same count-then-write upsert as for
                                            // suppliers, keyed on the site's BOID alone.
                                            cmnn.CommandText = "Select count(1) From MBSupplierSite Where BOID=@BOID";
                                            cmnn.Parameters.Add(new SqlParameter("@BOID", address["BOID"]));
                                            cnn.Open();
                                            exist_Address = (int)cmnn.ExecuteScalar() > 0;
                                            cnn.Close();
                                        }
                                        if (exist_Address)
                                        {
                                            using (SqlConnection cnn = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmnn = new SqlCommand();
                                                cmnn.Connection = cnn;
                                                // The WHERE clause also requires MBSupplierID to
                                                // match the mobile id of the site's supplier. If a
                                                // site with this BOID exists under a different
                                                // MBSupplierID, zero rows are updated, nothing is
                                                // inserted instead and no error is raised.
                                                cmnn.CommandText = "Update MBSupplierSite Set Code=@Code, Notes=@Notes, Address=@Address, Zip=@Zip, City=@City, MBCityID=@MBCityID, Tel=@Tel, Tel1=@Tel1, Mob=@Mob, Fax=@Fax, Email=@Email, Web=@Web, Active=@Active, MainAddress=@MainAddress, Area=@Area, ElectrPayCode=@ElectrPayCode,StreetNumber=@StreetNumber,BranchNumber=@BranchNumber,MBCountryID=@MBCountryID Where BOID=@BOID and MBSupplierID=@MBSupplierID;";
                                                cmnn.Parameters.Add(new SqlParameter("@Code", address["Code"]));
                                                cmnn.Parameters.Add(new SqlParameter("@Notes", address["Notes"]));
                                                cmnn.Parameters.Add(new SqlParameter("@Address", address["Address"]));
                                                cmnn.Parameters.Add(new SqlParameter("@Zip", address["Zip"]));
                                                cmnn.Parameters.Add(new SqlParameter("@City", address["City"]));
                                                // The site's MBCity value is a back office city id.
                                                // It is mapped onto MBCity in the same way the
                                                // supplier's tax office is mapped.
                                                cmnn.Parameters.Add(new SqlParameter("@MBCityID", CommonFunctions.getMOBID("MBCity", address["MBCity"])));
                                                cmnn.Parameters.Add(new SqlParameter("@Tel", address["Tel"]));
                                                cmnn.Parameters.Add(new SqlParameter("@Tel1", address["Tel1"]));
                                                cmnn.Parameters.Add(new SqlParameter("@Mob", address["Mob"]));
                                                cmnn.Parameters.Add(new SqlParameter("@Fax", address["Fax"]));
                                                cmnn.Parameters.Add(new SqlParameter("@Email", address["Email"]));                                                
                                                cmnn.Parameters.Add(new SqlParameter("@Web", address["Web"]));
                                                cmnn.Parameters.Add(new SqlParameter("@Active", address["Active"]));
                                                cmnn.Parameters.Add(new SqlParameter("@MainAddress", address["MainAddress"]));
                                                cmnn.Parameters.Add(new SqlParameter("@Area", address["Area"]));
                                                cmnn.Parameters.Add(new SqlParameter("@BOID", address["BOID"]));
                                                cmnn.Parameters.Add(new SqlParameter("@ElectrPayCode", address["ElectrPayCode"]));
                                                cmnn.Parameters.Add(new SqlParameter("@StreetNumber", address["StreetNumber"]));
                                                cmnn.Parameters.Add(new SqlParameter("@BranchNumber", address["BranchNumber"]));
                                                // The country comes from the COUNTRY column and is
                                                // mapped against MBCountry, which was merged earlier
                                                // in this run.
                                                cmnn.Parameters.Add(new SqlParameter("@MBCountryID", CommonFunctions.getMOBID("MBCountry", address["COUNTRY"])));
                                                // The supplier's mobile id is looked up from the
                                                // site's SupID, which equals the supplier's BOID.
                                                // The supplier row was written just above, so a
                                                // supplier inserted in this same pass is found.
                                                cmnn.Parameters.Add(new SqlParameter("@MBSupplierID", Functions.CommonFunctions.getMOBID("MBSupplier", address["SupID"])));
                                                cnn.Open();
                                                cmnn.ExecuteNonQuery();
                                                cnn.Close();
                                            }
                                        }
                                        else
                                        {
                                            using (SqlConnection cnn = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmnn = new SqlCommand();
                                                cmnn.Connection = cnn;
                                                // Unlike the supplier INSERT, this one names its
                                                // columns, so the values only have to match this
                                                // list and not the table order. The city id is bound
                                                // as @MBCity here, while the UPDATE calls it
                                                // @MBCityID.
                                                cmnn.CommandText = "Insert Into MBSupplierSite (ID, MBSupplierID, CODE, NOTES, ADDRESS, ZIP, CITY, MBCityID, TEL, TEL1, MOB, FAX, EMAIL, WEB, ELECTRPAYCODE, ACTIVE, MAINADDRESS, AREA, BOID,StreetNumber,BranchNumber,MBCountryID) Values (NewID(),@MBSupplierID, @Code, @Notes, @Address, @Zip, @City, @MBCity, @Tel, @Tel1, @Mob, @Fax, @Email, @Web, @ElectrPayCode, @Active, @MainAddress, @Area, @BOID,@StreetNumber,@BranchNumber,@MBCountryID)";
                                                cmnn.Parameters.Add(new SqlParameter("@MBSupplierID", Functions.CommonFunctions.getMOBID("MBSupplier", address["SupID"])));
                                                cmnn.Parameters.Add(new SqlParameter("@Code", address["Code"]));
                                                cmnn.Parameters.Add(new SqlParameter("@Notes", address["Notes"]));
                                                cmnn.Parameters.Add(new SqlParameter("@Address", address["Address"]));
                                                cmnn.Parameters.Add(new SqlParameter("@Zip", address["Zip"]));
                                                cmnn.Parameters.Add(new SqlParameter("@City", address["City"]));
                                                cmnn.Parameters.Add(new SqlParameter("@MBCity", CommonFunctions.getMOBID("MBCity", address["MBCity"])));
                                                cmnn.Parameters.Add(new SqlParameter("@Tel", address["Tel"]));
                                                cmnn.Parameters.Add(new SqlParameter("@Tel1", address["Tel1"]));
                                                cmnn.Parameters.Add(new SqlParameter("@Mob", address["Mob"]));
                                                cmnn.Parameters.Add(new SqlParameter("@Fax", address["Fax"]));
                                                cmnn.Parameters.Add(new SqlParameter("@Email", address["Email"]));
                                                cmnn.Parameters.Add(new SqlParameter("@Web", address["Web"]));
                                                cmnn.Parameters.Add(new SqlParameter("@Active", address["Active"]));
                                                cmnn.Parameters.Add(new SqlParameter("@MainAddress", address["MainAddress"]));
                                                cmnn.Parameters.Add(new SqlParameter("@Area", address["Area"]));                                               
                                                cmnn.Parameters.Add(new SqlParameter("@ElectrPayCode", address["ElectrPayCode"]));
                                                cmnn.Parameters.Add(new SqlParameter("@StreetNumber", address["StreetNumber"]));
                                                cmnn.Parameters.Add(new SqlParameter("@BranchNumber", address["BranchNumber"]));
                                                cmnn.Parameters.Add(new SqlParameter("@MBCountryID", CommonFunctions.getMOBID("MBCountry", address["COUNTRY"])));
                                                cmnn.Parameters.Add(new SqlParameter("@BOID", address["BOID"]));
                                                cnn.Open();
                                                cmnn.ExecuteNonQuery();
                                                cnn.Close();
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // A site failure is logged and the loop goes on with the
                                        // next site. The supplier then stays queued.
                                        Console.WriteLine(ex);
                                        SetError.NewError("Addresses", ex, ex.Message);
                                        siteFailed = true;
                                    }
                                }
                                // Skips the queue delete for this supplier only. The supplier row
                                // and any sites that succeeded stay written, and on the next run
                                // all of them are processed again as updates.
                                if (siteFailed)
                                    continue;
                            }
                            catch (Exception ex)
                            {
                                // The supplier error is logged, and the queue entry is kept so the
                                // supplier is picked up again on the next run.
                                Console.WriteLine(ex);
                                SetError.NewError("Suppliers", ex, ex.Message);
                                continue;
                            }
                            // Runs only when the supplier and all its sites synced. If this delete throws, the outer
                            // handler ends the whole loop, and the remaining suppliers stay queued
                            // for the next run.
                            using (SqlConnection cnn = new Connection().BackOfficeConnection())
                            {
                                using (SqlCommand cmnn = new SqlCommand())
                                {
                                    cmnn.Connection = cnn;
                                    // Deletes every queue row for this supplier's BOID, which
                                    // removes the supplier from the next run's join.
                                    cmnn.CommandText = "Delete From ORGTB_SUPPLIER where SUPID=@SUPID;";
                                    cmnn.Parameters.Add(new SqlParameter("@SUPID", row["BOID"]));                                    
                                    cnn.Open();
                                    // ExecuteNonQuery runs inside the log line, and its
                                    // affected-row count is appended directly after the BOID with
                                    // no separator. A trailing 1 means one queue row was removed,
                                    // and a trailing 0 means the row was already gone, as for a
                                    // supplier read twice.
                                    Console.WriteLine("Delete "+ row["BOID"]?.ToString()+cmnn.ExecuteNonQuery().ToString());
                                    cnn.Close();
                                }
                            }
                        }
                    }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            // Also reached when filling the supplier list itself fails, in which
                            // case no supplier is processed and the whole queue stays for the next
                            // run.
                            SetError.NewError("Get Supplier", ex, ex.Message);
                        }
                    });
                    // Runs after the awaited task completes. The task body catches its own
                    // exceptions, so this line clears the flag even when a step inside the task
                    // failed.
                    isSupBuzy = false;
                }
            }
            catch (Exception ex)
            {
				// Catches failures outside the task body and clears the flag, so that such a
				// failure does not leave every later call skipping.
				Console.WriteLine(ex);
				SetError.NewError("SyncSupplier", ex, ex.Message);
                isSupBuzy = false;
            }
        }
    }
}
