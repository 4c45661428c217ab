/*
 * Copies supplier data from the back-office database into the mobile database in one background
 * pass. SyncSup first refreshes six lookup tables: tax offices, professions, banks, countries,
 * prefectures and cities. For each one it reads a back-office view into a DataTable and merges it
 * into the matching MB table through a table type it creates and then drops. It then walks the
 * suppliers queued in ORGTB_SUPPLIER, upserting each into MBSupplier with its sites in
 * MBSupplierSite, and removes the queue entry for each supplier whose copy succeeded. Countries
 * are merged before prefectures and prefectures before cities, because each later merge looks up
 * its parent ID in the table written just before it. The static isSupBuzy flag marks a run in
 * progress.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Threading.Tasks;

using RestSharp;
using TalriRel.Connections;
using DevExpress.XtraReports.UI;
using System.ServiceModel;
using QuariVik;
using SelreRa;
using System.IO.Compression;

namespace TalriRel.Functions
{
    partial class GalaxySynchronisation
    {
        /// <summary>
        /// Runs the whole supplier sync as fire-and-forget. Because the method is async void, the
        /// caller gets control back at the first await and cannot await it or see its exceptions.
        /// Results and failures show up only in the mobile tables, on the console and through
        /// SetError.NewError.
        /// </summary>
        public static async void SyncSup()
        {
            try
            {
                // A call made while isSupBuzy is still set does nothing and returns at once. The
                // flag is set before the work starts and cleared only after the background task
                // has ended.
                if (!isSupBuzy)
                {
                    isSupBuzy = true;
                    // All database work runs on a thread-pool thread. The inner catch reports any
                    // exception that escapes the sections below as "Get Supplier", so the task
                    // itself completes normally and the flag reset after the await is reached.
                    await Task.Run(() =>
                    {
                        try
                        {

                            // Each lookup section has its own try, so a failing section is logged
                            // under its label and the next section still runs. The supplier loop
                            // further down runs even if every lookup section failed.
                            try
                            {
                                //SUPPLIER Tax Office
                                DataTable dttaxOfficeTable = new DataTable("TaxOffice");

                                // SqlDataAdapter.Fill opens a closed connection itself and closes
                                // it again afterwards, which is why there is no explicit Open
                                // before the Fill.
                                using (SqlConnection con = new Connection().BackOfficeConnection())
                                {
                                    SqlDataAdapter da = new SqlDataAdapter(new SqlCommand
                                    {
                                        Connection = con,
                                        CommandText = "Select Code, Description, BOID From ORGVW_TaxOffice"
                                    });

                                    // The adapter builds the DataTable columns in SELECT order:
                                    // Code, Description, BOID. The table-valued parameter below is
                                    // matched to the table type by column position, so this order
                                    // must stay the same as the column order in the CREATE TYPE
                                    // statement.
                                    da.Fill(dttaxOfficeTable);
                                }

                                    // The table type is created on its own connection so that a
                                    // failure here stays separate from the merge that follows.
                                    using (SqlConnection con = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = con;
                                        // CREATE TYPE fails if dbo.SupTaxOfficeTableType already
                                        // exists. That happens when an earlier run's merge threw
                                        // before its drop step ran.
                                        cmd.CommandText = "CREATE TYPE dbo.SupTaxOfficeTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),BOID UNIQUEIDENTIFIER);";

                                        // Any failure of the CREATE is swallowed, so an existing
                                        // type from an earlier run is simply reused. A connection
                                        // problem is also hidden here, but it surfaces again when
                                        // the merge below opens its own connection.
                                        try
                                        {
                                            con.Open();
                                            cmd.ExecuteNonQuery();
                                            con.Close();
                                        }
                                        catch (Exception)
                                        {
                                            con.Close();
                                        }
                                    }

                                // One connection carries both the merge and the later drop, so the
                                // type is still there while the merge uses it.
                                using (SqlConnection con = new Connection().MobileConnection())
                                {
                                    con.Open();

                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = con;
                                        // Rows are matched on BOID. A matched row gets its Code
                                        // and Description overwritten, and an unmatched row is
                                        // inserted with a new ID from NEWID(). Rows that exist
                                        // only in MBTaxOffice are left untouched because there is
                                        // no NOT MATCHED BY SOURCE clause, so entries removed in
                                        // the back office stay in the mobile table.
                                        cmd.CommandText = "MERGE INTO MBTaxOffice AS Target " +
                                                "USING @TaxOfficeTable AS Source " +
                                                "ON Target.BOID = Source.BOID " +
                                                "WHEN MATCHED THEN " +
                                                "UPDATE SET Code = Source.Code," +
                                                "Description = Source.Description " +
                                                "WHEN NOT MATCHED THEN " +
                                                "INSERT (ID,Code, Description, BOID) " +
                                                "VALUES (NEWID(),Source.Code, Source.Description, Source.BOID);";
                                        // Structured marks the DataTable as a table-valued
                                        // parameter. TypeName must name the same type that the
                                        // CREATE statement above builds and that the drop below
                                        // removes.
                                        SqlParameter tvpParam1 = cmd.Parameters.AddWithValue("@TaxOfficeTable", dttaxOfficeTable);
                                        tvpParam1.SqlDbType = SqlDbType.Structured;
                                        tvpParam1.TypeName = "dbo.SupTaxOfficeTableType";
                                        // An empty source DataTable gives a merge with no rows, so
                                        // nothing changes in MBTaxOffice.
                                        cmd.ExecuteNonQuery();
                                    }

                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = con;
                                        // If the merge above throws, control jumps to the catch
                                        // and this drop never runs. The type then stays until a
                                        // later run completes this section, and the next CREATE
                                        // fails silently.
                                        cmd.CommandText = "drop type SupTaxOfficeTableType";
                                        cmd.ExecuteNonQuery();
                                    }
                                    con.Close();

                                }
                            }
                            catch (Exception ex)
                            {
                                // The label names the section in the error record. The full
                                // exception text and its message are passed as separate arguments.
                                SetError.NewError("Tax Offices", $"{ex}", ex.Message);
                            }

                            // Professions follow the same read, create-type, merge and drop steps
                            // as tax offices, with a separate type name.
                            try
                            {
                                //SUPPLIER Profession
                                DataTable dtprofessionTable = new DataTable("Profession");

                                // Code, Description and BOID must keep this order to match the
                                // columns of dbo.SupProfessionTableType.
                                using (SqlConnection con = new Connection().BackOfficeConnection())
                                {
                                    SqlDataAdapter da = new SqlDataAdapter(new SqlCommand
                                    {
                                        Connection = con,
                                        CommandText = "Select Code, Description, BOID From ORGVW_Profession"
                                    });

                                    da.Fill(dtprofessionTable);
                                }

                                using (SqlConnection con = new Connection().MobileConnection())
                                {
                                    SqlCommand cmd = new SqlCommand();
                                    cmd.Connection = con;
                                    cmd.CommandText = "CREATE TYPE dbo.SupProfessionTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),BOID UNIQUEIDENTIFIER);";

                                    // The error is ignored so that an existing
                                    // SupProfessionTableType left by an interrupted earlier run is
                                    // reused.
                                    try
                                    {
                                        con.Open();
                                        cmd.ExecuteNonQuery();
                                        con.Close();
                                    }
                                    catch (Exception)
                                    {
                                        con.Close();
                                    }
                                }

                                using (SqlConnection con = new Connection().MobileConnection())
                                {
                                    con.Open();

                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = con;
                                        // Upserts MBProfession by BOID the same way as the tax
                                        // offices. Matched rows keep their existing ID, new rows
                                        // get a NEWID(), and rows missing from the source remain
                                        // in place.
                                        cmd.CommandText = "MERGE INTO MBProfession AS Target " +
                                                "USING @ProfessionTable AS Source " +
                                                "ON Target.BOID = Source.BOID" +
                                                "    WHEN MATCHED THEN " +
                                                "UPDATE SET Code = Source.Code," +
                                                "Description = Source.Description " +
                                                "WHEN NOT MATCHED THEN " +
                                                "INSERT (ID,Code, Description, BOID) " +
                                                "VALUES (NEWID(),Source.Code, Source.Description, Source.BOID);";
                                        SqlParameter tvpParam = cmd.Parameters.AddWithValue("@ProfessionTable", dtprofessionTable);
                                        tvpParam.SqlDbType = SqlDbType.Structured;
                                        // The type name must match the one created at the start of
                                        // this section and dropped after the merge.
                                        tvpParam.TypeName = "dbo.SupProfessionTableType";
                                        cmd.ExecuteNonQuery();
                                    }

                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = con;
                                        // The drop is skipped whenever the merge throws, leaving
                                        // the type in place for the next run to reuse.
                                        cmd.CommandText = "drop type SupProfessionTableType";
                                        cmd.ExecuteNonQuery();
                                    }

                                    con.Close();
                                }
                            }
                            catch (Exception ex)
                            {
                                // A profession failure is reported here and does not stop the
                                // bank, country, prefecture or city sections.
                                SetError.NewError("Professions", $"{ex}", ex.Message);
                            }



                            // Banks go through the same read, create-type, merge and drop steps.
                            // Their type is named SupMBBankTableType, and that name must be the
                            // same in the CREATE, in the parameter TypeName and in the drop.
                            try
                            {
                                //SUPPLIER Bank
                                DataTable dtbankTable = new DataTable("Bank");

                                using (SqlConnection con = new Connection().BackOfficeConnection())
                                {
                                    SqlDataAdapter da = new SqlDataAdapter(new SqlCommand
                                    {
                                        Connection = con,
                                        CommandText = "Select Code, Description, BOID From ORGVW_BANK"
                                    });

                                    da.Fill(dtbankTable);
                                }

                                using (SqlConnection con = new Connection().MobileConnection())
                                {
                                    SqlCommand cmd = new SqlCommand();
                                    cmd.Connection = con;
                                    cmd.CommandText = "CREATE TYPE dbo.SupMBBankTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),BOID UNIQUEIDENTIFIER);";

                                    // Failures while creating SupMBBankTableType are swallowed, so
                                    // a type left over from a failed earlier run is reused.
                                    try
                                    {
                                        con.Open();
                                        cmd.ExecuteNonQuery();
                                        con.Close();
                                    }
                                    catch (Exception)
                                    {
                                        con.Close();
                                    }
                                }

                                using (SqlConnection con = new Connection().MobileConnection())
                                {
                                    con.Open();

                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = con;
                                        // Banks are upserted by BOID into MBBank, with Code and
                                        // Description updated on a match and a new row with
                                        // NEWID() inserted otherwise.
                                        cmd.CommandText = "MERGE INTO MBBank AS Target " +
                                                "USING @BankTable AS Source " +
                                                "ON Target.BOID = Source.BOID " +
                                                "WHEN MATCHED THEN " +
                                                "UPDATE SET Code = Source.Code," +
                                                "Description = Source.Description " +
                                                "WHEN NOT MATCHED THEN " +
                                                "INSERT (ID,Code, Description, BOID) " +
                                                "VALUES (NEWID(),Source.Code, Source.Description, Source.BOID);";
                                        SqlParameter tvpParam = cmd.Parameters.AddWithValue("@BankTable", dtbankTable);
                                        tvpParam.SqlDbType = SqlDbType.Structured;
                                        tvpParam.TypeName = "dbo.SupMBBankTableType";
                                        cmd.ExecuteNonQuery();
                                    }

                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = con;
                                        cmd.CommandText = "drop type SupMBBankTableType";
                                        cmd.ExecuteNonQuery();
                                    }
                                    con.Close();
                                }
                            }
                            catch (Exception ex)
                            {
                                // Bank errors are reported under "Banks", and processing carries
                                // on with countries.
                                SetError.NewError("Banks", $"{ex}", ex.Message);
                            }



                            // Countries must be merged before prefectures. The prefecture merge
                            // resolves each CntrID by looking up MBCountry.BOID, so a country that
                            // is new in this run has to be in MBCountry first.
                            try
                            {
                                //SUPPLIER Country
                                DataTable dtcountryTable = new DataTable("Country");
                                using (SqlConnection con = new Connection().BackOfficeConnection())
                                {
                                    SqlDataAdapter da = new SqlDataAdapter(new SqlCommand
                                    {
                                        Connection = con,
                                        CommandText = "Select Code, Description, BOID From ORGVW_COUNTRY"
                                    });

                                    da.Fill(dtcountryTable);
                                }

                                // As in the other sections, a failed CREATE TYPE is ignored so
                                // that an existing SupCountryTableType is reused.
                                using (SqlConnection con = new Connection().MobileConnection())
                                {
                                    SqlCommand cmd = new SqlCommand();
                                    cmd.Connection = con;
                                    cmd.CommandText = "CREATE TYPE dbo.SupCountryTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),BOID UNIQUEIDENTIFIER);";

                                    try
                                    {
                                        con.Open();
                                        cmd.ExecuteNonQuery();
                                        con.Close();
                                    }
                                    catch (Exception)
                                    {
                                        con.Close();
                                    }
                                }

                                using (SqlConnection con = new Connection().MobileConnection())
                                {
                                    con.Open();

                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = con;
                                        // Upserts MBCountry on BOID. Each country keeps its mobile
                                        // ID across runs, and that ID is what prefectures and
                                        // supplier sites refer to.
                                        cmd.CommandText = "MERGE INTO MBCountry AS Target " +
                                                "USING @CountryTable AS Source " +
                                                "ON Target.BOID = Source.BOID " +
                                                "WHEN MATCHED THEN " +
                                                "UPDATE SET Code = Source.Code," +
                                                "Description = Source.Description " +
                                                "WHEN NOT MATCHED THEN " +
                                                "INSERT (ID,Code, Description, BOID) " +
                                                "VALUES (NEWID(),Source.Code, Source.Description, Source.BOID);";
                                        SqlParameter tvpParam = cmd.Parameters.AddWithValue("@CountryTable", dtcountryTable);
                                        tvpParam.SqlDbType = SqlDbType.Structured;
                                        tvpParam.TypeName = "dbo.SupCountryTableType";
                                        cmd.ExecuteNonQuery();
                                    }

                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = con;
                                        cmd.CommandText = "drop type SupCountryTableType";
                                        cmd.ExecuteNonQuery();
                                    }
                                    con.Close();
                                }
                            }
                            catch (Exception ex)
                            {
                                // If this section fails, new countries are missing from MBCountry.
                                // In that case new prefectures get a NULL CntrID and existing ones
                                // keep their old value.
                                SetError.NewError("Countries", $"{ex}", ex.Message);
                            }


                            // The prefecture view also returns CntrID, the back-office key of the
                            // parent country, which the merge translates into a mobile MBCountry
                            // ID.
                            try
                            {
                                //SUPPLIER Prefecture
                                DataTable dtprefectureTable = new DataTable("Prefecture");
                                using (SqlConnection con = new Connection().BackOfficeConnection())
                                {
                                    SqlDataAdapter da = new SqlDataAdapter(new SqlCommand
                                    {
                                        Connection = con,
                                        CommandText = "Select Code, Description, CntrID, BOID From ORGVW_PREFECTURE"
                                    });

                                    // The four columns come back in the order Code, Description,
                                    // CntrID, BOID. That is the same column order as
                                    // SupPrefectureTableType below, which the positional
                                    // table-valued parameter depends on.
                                    da.Fill(dtprefectureTable);
                                }

                                using (SqlConnection con = new Connection().MobileConnection())
                                {
                                    SqlCommand cmd = new SqlCommand();
                                    cmd.Connection = con;
                                    // CntrID is carried as NVARCHAR(50) in the type, so the
                                    // back-office key is passed through as text and compared with
                                    // MBCountry.BOID inside the merge.
                                    cmd.CommandText = "CREATE TYPE dbo.SupPrefectureTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),CntrID NVARCHAR(50),BOID UNIQUEIDENTIFIER);";

                                    try
                                    {
                                        con.Open();
                                        cmd.ExecuteNonQuery();
                                        con.Close();
                                    }
                                    catch (Exception)
                                    {
                                        con.Close();
                                    }
                                }

                                using (SqlConnection con = new Connection().MobileConnection())
                                {
                                    con.Open();

                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = con;
                                        // CntrID is resolved by looking up the MBCountry row whose
                                        // BOID equals Source.CntrID and taking its ID. For
                                        // example, if the lookup finds a row, that ID is stored.
                                        // If it finds nothing, an existing prefecture keeps its
                                        // current CntrID through the COALESCE with Target.CntrID,
                                        // and a new prefecture is inserted with CntrID NULL.
                                        cmd.CommandText = "MERGE INTO MBPrefecture AS Target " +
                                                "USING @PrefectureTable  AS Source " +
                                                "ON Target.BOID = Source.BOID " +
                                                "WHEN MATCHED THEN " +
                                                "UPDATE SET Code = Source.Code," +
                                                "Description = Source.Description," +
                                                 "CntrID =  COALESCE((SELECT ID FROM MBCountry WHERE BOID = Source.CntrID), Target.CntrID) " +
                                                "WHEN NOT MATCHED THEN " +
                                                "INSERT (ID,Code, Description,CntrID, BOID) " +
                                                "VALUES (NEWID(),Source.Code, Source.Description,COALESCE((SELECT ID FROM MBCountry WHERE BOID = Source.CntrID), NULL), Source.BOID);";
                                        // The prefecture table is passed as a structured parameter
                                        // typed dbo.SupPrefectureTableType, matching the type
                                        // created just above.
                                        SqlParameter tvpParam = cmd.Parameters.AddWithValue("@PrefectureTable ", dtprefectureTable);
                                        tvpParam.SqlDbType = SqlDbType.Structured;
                                        tvpParam.TypeName = "dbo.SupPrefectureTableType";
                                        cmd.ExecuteNonQuery();
                                    }

                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = con;
                                        // The type is removed only after a successful merge. A
                                        // throw leaves it for the next run to reuse.
                                        cmd.CommandText = "drop type SupPrefectureTableType";
                                        cmd.ExecuteNonQuery();
                                    }
                                    con.Close();
                                }
                            }
                            catch (Exception ex)
                            {
                                // Prefecture errors are reported under "Prefectures", and the city
                                // section still runs.
                                SetError.NewError("Prefectures", $"{ex}", ex.Message);
                            }


                            // Cities come last among the lookups because their merge resolves
                            // PrefID through MBPrefecture, which the section above has just
                            // updated.
                            try
                            {
                                //SUPPLIER City
                                DataTable dtcityTable = new DataTable("City");
                                using (SqlConnection con = new Connection().BackOfficeConnection())
                                {
                                    SqlDataAdapter da = new SqlDataAdapter(new SqlCommand
                                    {
                                        Connection = con,
                                        CommandText = "Select Code, Description, PrefID, BOID From ORGVW_CITY"
                                    });

                                    // Column order Code, Description, PrefID, BOID must match
                                    // SupCityTableType for the positional table-valued parameter
                                    // mapping.
                                    da.Fill(dtcityTable);
                                }
                                using (SqlConnection con = new Connection().MobileConnection())
                                {
                                    SqlCommand cmd = new SqlCommand();
                                    cmd.Connection = con;
                                    cmd.CommandText = "CREATE TYPE dbo.SupCityTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),PrefID nvarchar(50),BOID UNIQUEIDENTIFIER);";

                                    // A failed CREATE TYPE is swallowed here too, so an existing
                                    // SupCityTableType is reused.
                                    try
                                    {
                                        con.Open();
                                        cmd.ExecuteNonQuery();
                                        con.Close();
                                    }
                                    catch (Exception)
                                    {
                                        con.Close();
                                    }
                                }

                                using (SqlConnection con = new Connection().MobileConnection())
                                {
                                    con.Open();

                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = con;
                                        // PrefID is resolved the same way as the prefecture's
                                        // CntrID. The MBPrefecture row whose BOID equals
                                        // Source.PrefID supplies its ID. When no such row exists,
                                        // an existing city keeps its PrefID and a new city gets
                                        // NULL.
                                        cmd.CommandText = "MERGE INTO MBCity AS Target " +
                                                "USING @CityTable  AS Source " +
                                                "ON Target.BOID = Source.BOID " +
                                                "WHEN MATCHED THEN " +
                                                "UPDATE SET Code = Source.Code," +
                                                "Description = Source.Description," +
                                                    "PrefID =  COALESCE((SELECT ID FROM MBPrefecture WHERE BOID = Source.PrefID), Target.PrefID)  " +
                                                "WHEN NOT MATCHED THEN " +
                                                "INSERT (ID,Code, Description,PrefID, BOID) " +
                                                "VALUES (NEWID(),Source.Code, Source.Description, COALESCE((SELECT ID FROM MBPrefecture WHERE BOID = Source.PrefID), NULL), Source.BOID);";
                                        SqlParameter tvpParam = cmd.Parameters.AddWithValue("@CityTable ", dtcityTable);
                                        tvpParam.SqlDbType = SqlDbType.Structured;
                                        tvpParam.TypeName = "dbo.SupCityTableType";
                                        cmd.ExecuteNonQuery();
                                    }

                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = con;
                                        // The type is dropped after the merge on the same
                                        // connection.
                                        cmd.CommandText = "drop type SupCityTableType";
                                        cmd.ExecuteNonQuery();
                                    }
                                    con.Close();

                                }
                            }
                            catch (Exception ex)
                            {
                                // This is the last lookup catch. Supplier processing below is not
                                // wrapped per section, so a failure reading the supplier list goes
                                // to the "Get Supplier" catch.
                                SetError.NewError("Cities", $"{ex}", ex.Message);
                            }

                            //SUPPLIER
                            DataTable dtSup = new DataTable("Supplier");
                            // The inner join with ORGTB_SUPPLIER limits the read to suppliers that
                            // have an entry in that queue table. Every other supplier in the view
                            // is ignored on this run.
                            using (SqlConnection con = new Connection().BackOfficeConnection())
                            {
                                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand
                                {
                                    Connection = con,
                                    CommandText = "Select Code, Name, Title, TaxCode, TaxOffice, TaxOfficeID, TaxLevel, Active, Notes, Type, Code1, Country, Trade, ProfessionID, New, BODeleted, BOID From ORGVW_SUPPLIER inner join ORGTB_SUPPLIER on ORGVW_SUPPLIER.BOID = ORGTB_SUPPLIER.SupID "
                                });

                                da.Fill(dtSup);
                            }
                            // Suppliers are processed one at a time, each opening several
                            // short-lived mobile connections. A failure for one supplier skips
                            // only that supplier and leaves its queue entry in place.
                            foreach (DataRow rID in dtSup.Rows)
                            {
                                try
                                {
                                    // exW records whether MBSupplier already holds a row with this
                                    // BOID. A count of 0 selects the insert branch, and 1 or more
                                    // selects the update branch.
                                    bool exW = false;
                                    using (SqlConnection con = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = con;
                                        cmd.CommandText = "Select count(1) From MBSupplier Where BOID=@BOID";
                                        cmd.Parameters.Add(new SqlParameter("@BOID", rID["BOID"]));
                                        con.Open();
                                        exW = (int)cmd.ExecuteScalar() > 0;
                                        con.Close();
                                    }

                                    if (exW)
                                    {
                                        using (SqlConnection con = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = con;
                                            // The update is keyed on BOID alone, so every
                                            // MBSupplier row with that BOID gets the same values.
                                            cmd.CommandText = "Update MBSupplier Set Code=@Code, Name=@Name, Title=@Title, TaxCode=@TaxCode, TaxOffice=@TaxOffice, MBTaxOfficeID=@MBTaxOfficeID, TaxLevel=@TaxLevel, Active=@Active, Notes=@Notes, Type=@Type, Code1=@Code1, Country=@Country, MBProfessionID=@MBProfessionID, Trade=@Trade, New=@New, BODeleted=@BODeleted Where BOID=@BOID;";
                                            cmd.Parameters.Add(new SqlParameter("@Code", rID["Code"]));
                                            cmd.Parameters.Add(new SqlParameter("@Name", rID["Name"]));
                                            cmd.Parameters.Add(new SqlParameter("@Title", rID["Title"]));
                                            cmd.Parameters.Add(new SqlParameter("@TaxCode", rID["TaxCode"]));
                                            cmd.Parameters.Add(new SqlParameter("@TaxOffice", rID["TaxOffice"]));
                                            // MBTaxOfficeID and MBProfessionID take whatever
                                            // CommonFunctions.getMOBID returns for the named
                                            // mobile table and the supplier's back-office
                                            // TaxOfficeID and ProfessionID. Those two tables were
                                            // merged earlier in this same run.
                                            cmd.Parameters.Add(new SqlParameter("@MBTaxOfficeID", CommonFunctions.getMOBID("MBTaxOffice", rID["TaxOfficeID"])));
                                            cmd.Parameters.Add(new SqlParameter("@MBProfessionID", CommonFunctions.getMOBID("MBProfession", rID["ProfessionID"])));
                                            cmd.Parameters.Add(new SqlParameter("@TaxLevel", rID["TaxLevel"]));
                                            cmd.Parameters.Add(new SqlParameter("@Active", rID["Active"]));
                                            cmd.Parameters.Add(new SqlParameter("@Notes", rID["Notes"]));
                                            cmd.Parameters.Add(new SqlParameter("@Type", rID["Type"]));
                                            cmd.Parameters.Add(new SqlParameter("@Code1", rID["Code1"]));
                                            cmd.Parameters.Add(new SqlParameter("@Country", rID["Country"]));
                                            cmd.Parameters.Add(new SqlParameter("@Trade", rID["Trade"]));
                                            cmd.Parameters.Add(new SqlParameter("@New", rID["New"]));
                                            cmd.Parameters.Add(new SqlParameter("@BODeleted", rID["BODeleted"]));
                                            cmd.Parameters.Add(new SqlParameter("@BOID", rID["BOID"]));
                                            con.Open();
                                            cmd.ExecuteNonQuery();
                                            con.Close();
                                        }
                                    }
                                    else
                                    {
                                        // For a supplier not yet in MBSupplier, a new row is
                                        // inserted with a fresh NEWID() as its ID.
                                        using (SqlConnection con = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = con;
                                            // The INSERT lists no columns, so the values are
                                            // matched to MBSupplier's columns by position. The
                                            // order here is ID, Code, Name, Title, TaxCode,
                                            // TaxOffice, MBTaxOfficeID, TaxLevel, Active, Notes,
                                            // Type, Code1, Country, Trade, MBProfessionID, New,
                                            // BODeleted, BOID. Adding or reordering columns in
                                            // that table shifts every value after the change.
                                            cmd.CommandText = "Insert Into MBSupplier Values (NEWID(), @Code, @Name, @Title, @TaxCode, @TaxOffice, @MBTaxOfficeID, @TaxLevel, @Active, @Notes, @Type, @Code1, @Country, @Trade, @MBProfessionID, @New, @BODeleted, @BOID);";
                                            cmd.Parameters.Add(new SqlParameter("@Code", rID["Code"]));
                                            cmd.Parameters.Add(new SqlParameter("@Name", rID["Name"]));
                                            cmd.Parameters.Add(new SqlParameter("@Title", rID["Title"]));
                                            cmd.Parameters.Add(new SqlParameter("@TaxCode", rID["TaxCode"]));
                                            cmd.Parameters.Add(new SqlParameter("@TaxOffice", rID["TaxOffice"]));
                                            // These lookups are the same getMOBID calls used in
                                            // the update branch, so an inserted supplier gets the
                                            // same references an updated one would.
                                            cmd.Parameters.Add(new SqlParameter("@MBTaxOfficeID", CommonFunctions.getMOBID("MBTaxOffice", rID["TaxOfficeID"])));
                                            cmd.Parameters.Add(new SqlParameter("@MBProfessionID", CommonFunctions.getMOBID("MBProfession", rID["ProfessionID"])));
                                            cmd.Parameters.Add(new SqlParameter("@TaxLevel", rID["TaxLevel"]));
                                            cmd.Parameters.Add(new SqlParameter("@Active", rID["Active"]));
                                            cmd.Parameters.Add(new SqlParameter("@Notes", rID["Notes"]));
                                            cmd.Parameters.Add(new SqlParameter("@Type", rID["Type"]));
                                            cmd.Parameters.Add(new SqlParameter("@Code1", rID["Code1"]));
                                            cmd.Parameters.Add(new SqlParameter("@Country", rID["Country"]));
                                            cmd.Parameters.Add(new SqlParameter("@Trade", rID["Trade"]));
                                            cmd.Parameters.Add(new SqlParameter("@New", rID["New"]));
                                            cmd.Parameters.Add(new SqlParameter("@BODeleted", rID["BODeleted"]));
                                            cmd.Parameters.Add(new SqlParameter("@BOID", rID["BOID"]));
                                            con.Open();
                                            cmd.ExecuteNonQuery();
                                            con.Close();
                                        }
                                    }

                                    //Supplier Site
                                    DataTable dtSupSite = new DataTable("Address");
                                    // Sites are read per supplier, using the supplier's BOID as
                                    // the SupID filter. They are handled after the supplier row
                                    // has been written so that the MBSupplier lookup for each site
                                    // can find it.
                                    using (SqlConnection con = new Connection().BackOfficeConnection())
                                    {
                                        SqlDataAdapter da = new SqlDataAdapter(new SqlCommand
                                        {
                                            Connection = con,
                                            CommandText = "Select SupID, Code, Notes, Address, Zip, City, MBCity, Tel, Tel1, Mob, Fax, Email, Web, Active, MainAddress, Area, ElectrPayCode,STREETNUMBER,COUNTRY,BRANCHNUMBER,BOID From OrgVW_SUPPLIERSITE where SupID=@SupID",
                                            Parameters = {
                                                            new SqlParameter("@SupID", rID["BOID"])
                                                        }
                                        });

                                        da.Fill(dtSupSite);
                                    }

                                    // siteFailed collects failures across all sites of this
                                    // supplier. One bad site does not stop the others, but it does
                                    // keep the supplier queued.
                                    bool siteFailed = false;
                                    foreach (DataRow rI in dtSupSite.Rows)
                                    {
                                        try
                                        {
                                            // exW1 makes the same existence test as for suppliers,
                                            // but against MBSupplierSite by the site's BOID.
                                            bool exW1 = false;
                                            using (SqlConnection con = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = con;
                                                cmd.CommandText = "Select count(1) From MBSupplierSite Where BOID=@BOID";
                                                cmd.Parameters.Add(new SqlParameter("@BOID", rI["BOID"]));
                                                con.Open();
                                                exW1 = (int)cmd.ExecuteScalar() > 0;
                                                con.Close();
                                            }

                                            if (exW1)
                                            {
                                                using (SqlConnection con = new Connection().MobileConnection())
                                                {
                                                    SqlCommand cmd = new SqlCommand();
                                                    cmd.Connection = con;
                                                    // The WHERE clause also requires the stored
                                                    // MBSupplierID to equal the one resolved for this
                                                    // supplier. If a site with this BOID is stored under
                                                    // another supplier, the update changes zero rows and
                                                    // raises no error.
                                                    cmd.CommandText = "Update MBSupplierSite Set Code=@Code, Notes=@Notes, Address=@Address, Zip=@Zip, City=@City, MBCityID=@MBCityID, Tel=@Tel, Tel1=@Tel1, Mob=@Mob, Fax=@Fax, Email=@Email, Web=@Web, Active=@Active, MainAddress=@MainAddress, Area=@Area, ElectrPayCode=@ElectrPayCode,StreetNumber=@StreetNumber,BranchNumber=@BranchNumber,MBCountryID=@MBCountryID Where BOID=@BOID and MBSupplierID=@MBSupplierID;";
                                                    cmd.Parameters.Add(new SqlParameter("@Code", rI["Code"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Notes", rI["Notes"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Address", rI["Address"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Zip", rI["Zip"]));
                                                    cmd.Parameters.Add(new SqlParameter("@City", rI["City"]));
                                                    // MBCityID and MBCountryID come from
                                                    // CommonFunctions.getMOBID using the site's MBCity
                                                    // and COUNTRY back-office keys, against the city and
                                                    // country tables merged earlier in the run.
                                                    cmd.Parameters.Add(new SqlParameter("@MBCityID", CommonFunctions.getMOBID("MBCity", rI["MBCity"])));
                                                    cmd.Parameters.Add(new SqlParameter("@Tel", rI["Tel"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Tel1", rI["Tel1"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Mob", rI["Mob"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Fax", rI["Fax"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Email", rI["Email"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Web", rI["Web"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Active", rI["Active"]));
                                                    cmd.Parameters.Add(new SqlParameter("@MainAddress", rI["MainAddress"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Area", rI["Area"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOID", rI["BOID"]));
                                                    cmd.Parameters.Add(new SqlParameter("@ElectrPayCode", rI["ElectrPayCode"]));
                                                    // The view returns STREETNUMBER and BRANCHNUMBER in
                                                    // upper case. DataRow lookup by name falls back to a
                                                    // case-insensitive match, so "StreetNumber" and
                                                    // "BranchNumber" still find those columns.
                                                    cmd.Parameters.Add(new SqlParameter("@StreetNumber", rI["StreetNumber"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BranchNumber", rI["BranchNumber"]));
                                                    cmd.Parameters.Add(new SqlParameter("@MBCountryID", CommonFunctions.getMOBID("MBCountry", rI["COUNTRY"])));
                                                    // getMOBID is called for MBSupplier with the site's
                                                    // SupID. That resolves against the MBSupplier row
                                                    // written just above in this loop iteration.
                                                    cmd.Parameters.Add(new SqlParameter("@MBSupplierID", CommonFunctions.getMOBID("MBSupplier", rI["SupID"])));
                                                    con.Open();
                                                    cmd.ExecuteNonQuery();
                                                    con.Close();
                                                }
                                            }
                                            else
                                            {
                                                using (SqlConnection con = new Connection().MobileConnection())
                                                {
                                                    SqlCommand cmd = new SqlCommand();
                                                    cmd.Connection = con;
                                                    // The insert names its columns, so the order of
                                                    // MBSupplierSite's columns does not matter here.
                                                    // Note that the value for MBCityID is passed under
                                                    // the parameter name @MBCity.
                                                    cmd.CommandText = "Insert Into MBSupplierSite (ID, MBSupplierID, CODE, NOTES, ADDRESS, ZIP, CITY, MBCityID, TEL, TEL1, MOB, FAX, EMAIL, WEB, ELECTRPAYCODE, ACTIVE, MAINADDRESS, AREA, BOID,StreetNumber,BranchNumber,MBCountryID) Values (NewID(),@MBSupplierID, @Code, @Notes, @Address, @Zip, @City, @MBCity, @Tel, @Tel1, @Mob, @Fax, @Email, @Web, @ElectrPayCode, @Active, @MainAddress, @Area, @BOID,@StreetNumber,@BranchNumber,@MBCountryID);";
                                                    cmd.Parameters.Add(new SqlParameter("@MBSupplierID", CommonFunctions.getMOBID("MBSupplier", rI["SupID"])));
                                                    cmd.Parameters.Add(new SqlParameter("@Code", rI["Code"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Notes", rI["Notes"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Address", rI["Address"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Zip", rI["Zip"]));
                                                    cmd.Parameters.Add(new SqlParameter("@City", rI["City"]));
                                                    cmd.Parameters.Add(new SqlParameter("@MBCity", CommonFunctions.getMOBID("MBCity", rI["MBCity"])));
                                                    cmd.Parameters.Add(new SqlParameter("@Tel", rI["Tel"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Tel1", rI["Tel1"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Mob", rI["Mob"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Fax", rI["Fax"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Email", rI["Email"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Web", rI["Web"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Active", rI["Active"]));
                                                    cmd.Parameters.Add(new SqlParameter("@MainAddress", rI["MainAddress"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Area", rI["Area"]));
                                                    cmd.Parameters.Add(new SqlParameter("@ElectrPayCode", rI["ElectrPayCode"]));
                                                    cmd.Parameters.Add(new SqlParameter("@StreetNumber", rI["StreetNumber"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BranchNumber", rI["BranchNumber"]));
                                                    cmd.Parameters.Add(new SqlParameter("@MBCountryID", CommonFunctions.getMOBID("MBCountry", rI["COUNTRY"])));
                                                    cmd.Parameters.Add(new SqlParameter("@BOID", rI["BOID"]));
                                                    con.Open();
                                                    cmd.ExecuteNonQuery();
                                                    con.Close();
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // A failed site is logged and flagged, and the loop
                                            // moves on to the supplier's next site.
                                            Console.WriteLine(ex);
                                            SetError.NewError("Addresses", ex, ex.Message);
                                            siteFailed = true;
                                        }
                                    }
                                    // If any site failed, the supplier's queue entry is kept by
                                    // skipping the delete below. The whole supplier and all its
                                    // sites are then copied again on the next run, and the count
                                    // checks turn any rows already written into updates.
                                    if (siteFailed)
                                        continue;

                                }
                                catch (Exception ex)
                                {
                                    // Failures in the supplier's count check, its upsert or the
                                    // site read land here. The supplier is logged under
                                    // "Suppliers" and skipped, and its queue entry remains.
                                    Console.WriteLine(ex);
                                    SetError.NewError("Suppliers", ex, ex.Message);
                                    continue;
                                }

                                // The queue entry is deleted only when the supplier and all its
                                // sites were copied. A failed supplier stays queued and is
                                // retried on the next run.
                                using (SqlConnection con = new Connection().BackOfficeConnection())
                                {
                                    // This delete sits outside the per-supplier try. If it throws,
                                    // the exception reaches the "Get Supplier" catch and ends the
                                    // loop, so the remaining suppliers wait for the next run.
                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = con;
                                        // Every ORGTB_SUPPLIER row with this SUPID is removed,
                                        // which takes the supplier out of the inner join read
                                        // above on later runs.
                                        cmd.CommandText = "Delete From ORGTB_SUPPLIER where SUPID=@SUPID;";
                                        cmd.Parameters.Add(new SqlParameter("@SUPID", rID["BOID"]));
                                        con.Open();
                                        // The console line joins "Delete", the BOID and the number
                                        // of rows removed with no separators between them. For
                                        // example, if two queue rows existed, the line ends with
                                        // 2.
                                        Console.WriteLine("Delete " + rID["BOID"] + cmd.ExecuteNonQuery());
                                        con.Close();
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // This catch covers a failure to read the supplier list and any
                            // failing queue delete. Lookup sections that completed earlier in the
                            // run keep their changes.
                            Console.WriteLine(ex);
                            SetError.NewError("Get Supplier", ex, ex.Message);
                        }

                    });
                    // The flag is cleared only after the background task has finished, so a new
                    // SyncSup call can start a run from here on.
                    isSupBuzy = false;
                }
            }
            catch (Exception ex)
            {
                // This catch handles exceptions raised outside the background task. It logs them
                // and clears the flag so that later calls are not blocked.
                Console.WriteLine(ex);
                SetError.NewError("SyncSupplier", ex, ex.Message);
                isSupBuzy = false;
            }
        }
    }
}
