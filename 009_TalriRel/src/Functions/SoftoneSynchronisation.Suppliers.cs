/*
 * Copies reference data and queued suppliers from the back-office database into the mobile
 * database in one background pass. Tax offices, professions, banks, countries and prefectures are
 * read in that order from back-office views and upserted row by row into MB tables keyed by BOID.
 * For each row, a count query picks between an UPDATE and an INSERT that creates a new ID with
 * NEWID(). Suppliers come last because they, like prefectures, refer to rows written earlier in
 * the pass, resolved through CommonFunctions.getMOBID. Each supplier's sites are upserted right
 * after it, and the supplier leaves the Z_ORGTB_SUPPLIER queue only when all of that succeeded. A
 * static busy flag keeps a second call from starting a pass while one is running.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using TalriRel.Connections;

namespace TalriRel.Functions
{
    partial class SoftoneSynchronisation
    {
        /// <summary>
        /// Runs one full synchronisation pass. Being async void, it gives callers no Task, so they
        /// can't await it or see its exceptions. Every failure is caught and reported through
        /// SetError.NewError with a category label, and the end of a pass shows only as isSupBuzy
        /// going back to false. A call made while the flag is true returns at once and does
        /// nothing, so overlapping calls are dropped, not queued.
        /// </summary>
        public static async void SyncSup()
        {
            try
            {
                if (!isSupBuzy)
                {
                    // Set before the await so that a call arriving while the background work runs
                    // sees the flag and skips. It is cleared after the await returns and again in
                    // the outer catch.
                    isSupBuzy = true;


                    // Task.Run moves the blocking ADO.NET calls onto a thread-pool thread.
                    // Awaiting it hands control back to the caller, and the flag is reset only
                    // after the whole lambda has finished.
                    await Task.Run(() =>
                    {
                        // This catch covers the whole pass. An exception that no per-row catch
                        // handles, such as a failed read from a back-office view or a failed queue
                        // delete, ends the pass here, and every later section is skipped. For
                        // example, if the TaxOffice view read throws, no profession, bank,
                        // country, prefecture or supplier is touched in this pass.
                        try
                        {
                            #region TaxOffice

                            // Each section follows one pattern: fill a DataTable from a
                            // back-office view, then upsert each row into the mobile table with
                            // the same BOID. The whole view is read into memory first, so the
                            // back-office connection is disposed before any mobile write begins.
                            DataTable dtTaxOffice = new DataTable("TaxOffice");
                            using (SqlConnection sqlConnection = new Connection().BackOfficeConnection())
                            {
                                // SqlDataAdapter.Fill opens the closed connection itself and
                                // closes it again afterwards, which is why no Open call appears
                                // here. The view is read without a filter, so each pass rewrites
                                // all tax offices, not only changed ones.
                                SqlDataAdapter sqlAdp = new SqlDataAdapter(new SqlCommand() { Connection = sqlConnection, CommandText = "Select Code, Description, BOID From Z_ORGVW_TaxOffice" });
                                sqlAdp.Fill(dtTaxOffice);
                            }
                            int taxOfficeCount = dtTaxOffice.Rows.Count;

                            // An empty view means the loop body never runs and nothing is written
                            // to MBTaxOffice. Rows that exist only on the mobile side are never
                            // removed by this code.
                            foreach (DataRow dr in dtTaxOffice.Rows)
                            {
                                // Per-row try: a failing row is logged under "TaxOffices" and the
                                // loop moves on to the next row, so one bad row doesn't stop the
                                // others.
                                try
                                {
                                    // True when MBTaxOffice already holds a row with this BOID.
                                    // The count query and the write that follows run on separate
                                    // connections, and no transaction spans them.
                                    bool inTableInssertUpdate = false;
                                    // Each mobile step gets its own connection from new
                                    // Connection().MobileConnection(), so one row opens two
                                    // connections: one for the check and one for the write.
                                    using (SqlConnection sqlConnection = new Connection().MobileConnection())
                                    {
                                        SqlCommand sqlCmd = new SqlCommand();
                                        sqlCmd.Connection = sqlConnection;
                                        sqlCmd.CommandText = "Select count(1) From MBTaxOffice Where BOID=@BOID";
                                        // The BOID is passed exactly as the view returned it. A
                                        // DBNull value is sent as NULL, BOID=NULL matches no row,
                                        // the count is 0, and the row is inserted.
                                        sqlCmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));

                                        sqlConnection.Open();

                                        // count(1) comes back as a boxed int, hence the cast. For
                                        // a BOID already present once, the count is 1 and the
                                        // update path runs. For a new BOID it is 0 and a row is
                                        // inserted. A count above 1 also takes the update path,
                                        // and the update then changes every matching row.
                                        inTableInssertUpdate = (int)sqlCmd.ExecuteScalar() > 0 ? true : false;
                                        // Close releases this connection before the write opens a
                                        // fresh one; the using block would also close it on exit.
                                        sqlConnection.Close();
                                    }

                                    // Both branches write Code and Description from the same view
                                    // row; only the statement differs.
                                    if (inTableInssertUpdate)
                                    {
                                        //update
                                        using (SqlConnection sqlConnection = new Connection().MobileConnection())
                                        {
                                            SqlCommand sqlCmd = new SqlCommand();
                                            sqlCmd.Connection = sqlConnection;
                                            // Matching on BOID leaves the mobile-side ID column
                                            // alone, so the ID created at insert stays the same
                                            // across passes.
                                            sqlCmd.CommandText = "Update MBTaxOffice Set Code=@Code, Description=@Desc Where BOID=@BOID;";
                                            sqlCmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Desc", dr["Description"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));

                                            sqlConnection.Open();
                                            sqlCmd.ExecuteNonQuery();
                                            sqlConnection.Close();
                                        }
                                    }
                                    else
                                    {
                                        //insert
                                        using (SqlConnection sqlConnection = new Connection().MobileConnection())
                                        {
                                            SqlCommand sqlCmd = new SqlCommand();
                                            sqlCmd.Connection = sqlConnection;
                                            // There is no column list, so values go in by
                                            // position: a new ID from NEWID(), then Code,
                                            // Description and BOID. MBTaxOffice's columns must be
                                            // in exactly that order and number, or the statement
                                            // fails or fills the wrong columns.
                                            sqlCmd.CommandText = "Insert Into MBTaxOffice Values (NEWID(), @Code, @Desc, @BOID);";
                                            sqlCmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Desc", dr["Description"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));

                                            sqlConnection.Open();
                                            sqlCmd.ExecuteNonQuery();
                                            sqlConnection.Close();
                                        }

                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The exception goes both to the console and to
                                    // SetError.NewError. The first argument names the section, so
                                    // logged errors can be told apart by entity.
                                    Console.WriteLine(ex);
                                    SetError.NewError("TaxOffices", ex, ex.Message);
                                }
                            }

                            #endregion

                            #region Profession

                            // Professions are read and upserted the same way as tax offices, with
                            // errors labelled "Professions". They are in MBProfession before the
                            // supplier section runs, and supplier rows pass MBProfession to
                            // getMOBID.
                            DataTable dtProfession = new DataTable("Profession");
                            using (SqlConnection sqlConnection = new Connection().BackOfficeConnection())
                            {
                                SqlDataAdapter sqlAdp = new SqlDataAdapter(new SqlCommand() { Connection = sqlConnection, CommandText = "Select Code, Description, BOID From Z_ORGVW_Profession" });
                                sqlAdp.Fill(dtProfession);
                            }
                            int professionCount = dtProfession.Rows.Count;

                            // Same per-row upsert as above, against MBProfession.
                            foreach (DataRow dr in dtProfession.Rows)
                            {
                                try
                                {
                                    bool inTableInssertUpdate = false;
                                    using (SqlConnection sqlConnection = new Connection().MobileConnection())
                                    {
                                        SqlCommand sqlCmd = new SqlCommand();
                                        sqlCmd.Connection = sqlConnection;
                                        sqlCmd.CommandText = "Select count(1) From MBProfession Where BOID=@BOID";
                                        sqlCmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                        sqlConnection.Open();

                                        inTableInssertUpdate = (int)sqlCmd.ExecuteScalar() > 0 ? true : false;
                                        sqlConnection.Close();
                                    }
                                    if (inTableInssertUpdate)
                                    {
                                        //update

                                        using (SqlConnection sqlConnection = new Connection().MobileConnection())
                                        {
                                            SqlCommand sqlCmd = new SqlCommand();
                                            sqlCmd.Connection = sqlConnection;
                                            sqlCmd.CommandText = "Update MBProfession Set Code=@Code, Description=@Desc Where BOID=@BOID;";
                                            sqlCmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Desc", dr["Description"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));

                                            sqlConnection.Open();
                                            sqlCmd.ExecuteNonQuery();
                                            sqlConnection.Close();
                                        }
                                    }
                                    else
                                    {
                                        //isert                                                                   

                                        using (SqlConnection sqlConnection = new Connection().MobileConnection())
                                        {
                                            SqlCommand sqlCmd = new SqlCommand();
                                            sqlCmd.Connection = sqlConnection;
                                            // Positional insert like the tax office one: ID, Code,
                                            // Description, BOID.
                                            sqlCmd.CommandText = "Insert Into MBProfession Values (NEWID(), @Code, @Desc, @BOID);";
                                            sqlCmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Desc", dr["Description"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));

                                            sqlConnection.Open();
                                            sqlCmd.ExecuteNonQuery();
                                            sqlConnection.Close();
                                        }
                                    }

                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex);
                                    SetError.NewError("Professions", ex, ex.Message);
                                }
                            }

                            #endregion

                            #region Bank

                            // Banks follow the same upsert pattern, with errors logged as "Banks".
                            DataTable dtBank = new DataTable("Bank");
                            using (SqlConnection sqlConnection = new Connection().BackOfficeConnection())
                            {
                                SqlDataAdapter sqlAdp = new SqlDataAdapter(new SqlCommand() { Connection = sqlConnection, CommandText = "Select Code, Description, BOID From Z_ORGVW_BANK" });
                                sqlAdp.Fill(dtBank);
                            }
                            int bankCount = dtBank.Rows.Count;

                            // Each bank row is checked, then updated or inserted in MBBank by
                            // BOID.
                            foreach (DataRow dr in dtBank.Rows)
                            {
                                try
                                {
                                    bool inTableInssertUpdate = false;
                                    using (SqlConnection sqlConnection = new Connection().MobileConnection())
                                    {
                                        SqlCommand sqlCmd = new SqlCommand();
                                        sqlCmd.Connection = sqlConnection;
                                        sqlCmd.CommandText = "Select count(1) From MBBank Where BOID=@BOID";
                                        sqlCmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                        sqlConnection.Open();

                                        inTableInssertUpdate = (int)sqlCmd.ExecuteScalar() > 0 ? true : false;
                                        sqlConnection.Close();
                                    }
                                    if (inTableInssertUpdate)
                                    {
                                        //update
                                        using (SqlConnection sqlConnection = new Connection().MobileConnection())
                                        {
                                            SqlCommand sqlCmd = new SqlCommand();
                                            sqlCmd.Connection = sqlConnection;
                                            sqlCmd.CommandText = "Update MBBank Set Code=@Code, Description=@Desc Where BOID=@BOID;";
                                            sqlCmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Desc", dr["Description"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));

                                            sqlConnection.Open();
                                            sqlCmd.ExecuteNonQuery();
                                            sqlConnection.Close();
                                        }
                                    }
                                    else
                                    {
                                        //isert
                                        using (SqlConnection sqlConnection = new Connection().MobileConnection())
                                        {
                                            SqlCommand sqlCmd = new SqlCommand();
                                            sqlCmd.Connection = sqlConnection;
                                            // Unlike the other reference inserts, this one puts a
                                            // literal 0 between Description and BOID, so a new
                                            // MBBank row gets 0 in its fourth column. The update
                                            // never names that column, so later passes leave
                                            // whatever value it holds as it is.
                                            sqlCmd.CommandText = "Insert Into MBBank Values (NEWID(), @Code, @Desc, 0, @BOID);";
                                            sqlCmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Desc", dr["Description"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));

                                            sqlConnection.Open();
                                            sqlCmd.ExecuteNonQuery();
                                            sqlConnection.Close();
                                        }
                                    }

                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex);
                                    SetError.NewError("Banks", ex, ex.Message);
                                }
                            }

                            #endregion

                            #region Country

                            // Countries are written before the prefecture section runs, so a
                            // prefecture whose country first appears in this same pass can already
                            // find it in MBCountry.
                            DataTable dtCountry = new DataTable("Country");
                            using (SqlConnection sqlConnection = new Connection().BackOfficeConnection())
                            {
                                SqlDataAdapter sqlAdp = new SqlDataAdapter(new SqlCommand() { Connection = sqlConnection, CommandText = "Select Code, Description, BOID From Z_ORGVW_COUNTRY" });
                                sqlAdp.Fill(dtCountry);
                            }
                            int countryCount = dtCountry.Rows.Count;

                            // Same upsert pattern as the sections above, labelled "Countries" on
                            // error.
                            foreach (DataRow dr in dtCountry.Rows)
                            {
                                try
                                {
                                    bool inTableInssertUpdate = false;
                                    using (SqlConnection sqlConnection = new Connection().MobileConnection())
                                    {
                                        SqlCommand sqlCmd = new SqlCommand();
                                        sqlCmd.Connection = sqlConnection;
                                        sqlCmd.CommandText = "Select count(1) From MBCountry Where BOID=@BOID";
                                        sqlCmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                        sqlConnection.Open();

                                        inTableInssertUpdate = (int)sqlCmd.ExecuteScalar() > 0 ? true : false;
                                        sqlConnection.Close();
                                    }
                                    if (inTableInssertUpdate)
                                    {
                                        //update

                                        using (SqlConnection sqlConnection = new Connection().MobileConnection())
                                        {
                                            SqlCommand sqlCmd = new SqlCommand();
                                            sqlCmd.Connection = sqlConnection;
                                            sqlCmd.CommandText = "Update MBCountry Set Code=@Code, Description=@Desc Where BOID=@BOID;";
                                            sqlCmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Desc", dr["Description"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));

                                            sqlConnection.Open();
                                            sqlCmd.ExecuteNonQuery();
                                            sqlConnection.Close();
                                        }

                                    }

                                    else
                                    {
                                        //isert
                                        using (SqlConnection sqlConnection = new Connection().MobileConnection())
                                        {
                                            SqlCommand sqlCmd = new SqlCommand();
                                            sqlCmd.Connection = sqlConnection;
                                            // Positional insert: ID, Code, Description, BOID.
                                            sqlCmd.CommandText = "Insert Into MBCountry Values (NEWID(), @Code, @Desc, @BOID);";
                                            sqlCmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Desc", dr["Description"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));

                                            sqlConnection.Open();
                                            sqlCmd.ExecuteNonQuery();
                                            sqlConnection.Close();
                                        }

                                    }

                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex);
                                    SetError.NewError("Countries", ex, ex.Message);
                                }
                            }

                            #endregion

                            #region Prefecture

                            DataTable dtPrefecture = new DataTable("Prefecture");
                            using (SqlConnection sqlConnection = new Connection().BackOfficeConnection())
                            {
                                // Besides Code, Description and BOID, prefectures carry CntrID,
                                // the back-office id of their country.
                                SqlDataAdapter sqlAdp = new SqlDataAdapter(new SqlCommand() { Connection = sqlConnection, CommandText = "Select Code, Description, CntrID, BOID From Z_ORGVW_PREFECTURE" });
                                sqlAdp.Fill(dtPrefecture);
                            }
                            int prefectureCount = dtPrefecture.Rows.Count;

                            // Each prefecture row is upserted by BOID like the rows above, with
                            // one extra translated column.
                            foreach (DataRow dr in dtPrefecture.Rows)
                            {
                                try
                                {
                                    bool inTableInssertUpdate = false;
                                    using (SqlConnection sqlConnection = new Connection().MobileConnection())
                                    {
                                        SqlCommand sqlCmd = new SqlCommand();
                                        sqlCmd.Connection = sqlConnection;
                                        sqlCmd.CommandText = "Select count(1) From MBPrefecture Where BOID=@BOID";
                                        sqlCmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                        sqlConnection.Open();

                                        inTableInssertUpdate = (int)sqlCmd.ExecuteScalar() > 0 ? true : false;
                                        sqlConnection.Close();
                                    }

                                    if (inTableInssertUpdate)
                                    {
                                        //update

                                        using (SqlConnection sqlConnection = new Connection().MobileConnection())
                                        {
                                            SqlCommand sqlCmd = new SqlCommand();
                                            sqlCmd.Connection = sqlConnection;
                                            // Unlike the earlier sections, this update also
                                            // rewrites CntrID, so a prefecture moved to another
                                            // country in the back office follows on the mobile
                                            // side.
                                            sqlCmd.CommandText = "Update MBPrefecture Set Code=@Code, Description=@Desc, CntrID=@CntrID Where BOID=@BOID;";
                                            sqlCmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Desc", dr["Description"]));
                                            // CntrID is not copied raw. CommonFunctions.getMOBID
                                            // gets the table MBCountry and the back-office country
                                            // id, and its result is what is stored. If it throws,
                                            // this row is logged under "Prefectures" and the loop
                                            // continues.
                                            sqlCmd.Parameters.Add(new SqlParameter("@CntrID", CommonFunctions.getMOBID("MBCountry", dr["CntrID"])));
                                            sqlCmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));

                                            sqlConnection.Open();
                                            sqlCmd.ExecuteNonQuery();
                                            sqlConnection.Close();
                                        }

                                    }

                                    else
                                    {
                                        //isert
                                        using (SqlConnection sqlConnection = new Connection().MobileConnection())
                                        {
                                            SqlCommand sqlCmd = new SqlCommand();
                                            sqlCmd.Connection = sqlConnection;
                                            // Positional insert: ID, Code, Description, the
                                            // translated CntrID, BOID.
                                            sqlCmd.CommandText = "Insert Into MBPrefecture Values (NEWID(), @Code, @Desc, @CntrID, @BOID);";
                                            sqlCmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Desc", dr["Description"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@CntrID", CommonFunctions.getMOBID("MBCountry", dr["CntrID"])));
                                            sqlCmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));

                                            sqlConnection.Open();
                                            sqlCmd.ExecuteNonQuery();
                                            sqlConnection.Close();
                                        }

                                    }

                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex);
                                    SetError.NewError("Prefectures", ex, ex.Message);
                                }
                            }

                            #endregion

                            #region Supplier

                            // Only suppliers that also appear in Z_ORGTB_SUPPLIER are synced. That
                            // table acts as a queue, and an entry is removed after its supplier
                            // has been copied.
                            DataTable dtSupplier = new DataTable("Supplier");
                            using (SqlConnection sqlConnection = new Connection().BackOfficeConnection())
                            {
                                // The inner join on BOID = SupID limits the read to queued
                                // suppliers. If the queue holds the same SupID twice, the supplier
                                // appears twice here. Its first turn deletes both queue rows. Its
                                // second turn finds the MBSupplier row, updates it and its sites
                                // again, and prints a delete count of 0.
                                SqlDataAdapter sqlAdp = new SqlDataAdapter(new SqlCommand() { Connection = sqlConnection, CommandText = "Select Code, Name, Title, TaxCode, TaxOffice, TaxOfficeID, TaxLevel, Active, Notes, Type, Code1, Country, Trade, ProfessionID, New, BODeleted, BOID From Z_ORGVW_SUPPLIER inner join Z_ORGTB_SUPPLIER on Z_ORGVW_SUPPLIER.BOID = Z_ORGTB_SUPPLIER.SupID " });
                                sqlAdp.Fill(dtSupplier);
                            }
                            int supplierCount = dtSupplier.Rows.Count;

                            // Per supplier: upsert the supplier, then its sites, then dequeue it.
                            // A failure in the first two steps skips the dequeue, so the supplier
                            // is retried in a later pass.
                            foreach (DataRow dr in dtSupplier.Rows)
                            {
                                try
                                {
                                    // Same BOID existence check as the reference sections, against
                                    // MBSupplier.
                                    bool inTableInssertUpdate = false;
                                    using (SqlConnection sqlConnection = new Connection().MobileConnection())
                                    {
                                        SqlCommand sqlCmd = new SqlCommand();
                                        sqlCmd.Connection = sqlConnection;
                                        sqlCmd.CommandText = "Select count(1) From MBSupplier Where BOID=@BOID";
                                        sqlCmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                        sqlConnection.Open();

                                        inTableInssertUpdate = (int)sqlCmd.ExecuteScalar() > 0 ? true : false;
                                        sqlConnection.Close();
                                    }

                                    // Whichever branch runs, the sites below are processed next,
                                    // and they depend on the MBSupplier row written here.
                                    if (inTableInssertUpdate)
                                    {
                                        //update
                                        using (SqlConnection sqlConnection = new Connection().MobileConnection())
                                        {
                                            SqlCommand sqlCmd = new SqlCommand();
                                            sqlCmd.Connection = sqlConnection;
                                            // The update names each column, so their order is
                                            // free. It rewrites every copied field, including
                                            // Active, New and BODeleted, so a flag changed in the
                                            // back office changes on the mobile side too.
                                            sqlCmd.CommandText = "Update MBSupplier Set Code=@Code, Name=@Name, Title=@Title, TaxCode=@TaxCode, TaxOffice=@TaxOffice, MBTaxOfficeID=@MBTaxOfficeID, TaxLevel=@TaxLevel, Active=@Active, Notes=@Notes, Type=@Type, Code1=@Code1, Country=@Country, MBProfessionID=@MBProfessionID, Trade=@Trade, New=@New, BODeleted=@BODeleted Where BOID=@BOID;";
                                            sqlCmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Name", dr["Name"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Title", dr["Title"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@TaxCode", dr["TaxCode"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@TaxOffice", dr["TaxOffice"]));
                                            // TaxOfficeID and ProfessionID are translated through
                                            // CommonFunctions.getMOBID against MBTaxOffice and
                                            // MBProfession, which the earlier sections of this
                                            // same pass have just brought up to date.
                                            sqlCmd.Parameters.Add(new SqlParameter("@MBTaxOfficeID", CommonFunctions.getMOBID("MBTaxOffice", dr["TaxOfficeID"])));
                                            sqlCmd.Parameters.Add(new SqlParameter("@MBProfessionID", CommonFunctions.getMOBID("MBProfession", dr["ProfessionID"])));
                                            sqlCmd.Parameters.Add(new SqlParameter("@TaxLevel", dr["TaxLevel"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Active", dr["Active"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Notes", dr["Notes"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Type", dr["Type"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Code1", dr["Code1"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Country", dr["Country"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Trade", dr["Trade"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@New", dr["New"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@BODeleted", dr["BODeleted"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));

                                            sqlConnection.Open();
                                            sqlCmd.ExecuteNonQuery();
                                            sqlConnection.Close();
                                        }
                                    }

                                    else
                                    {
                                        //isert
                                        using (SqlConnection sqlConnection = new Connection().MobileConnection())
                                        {
                                            SqlCommand sqlCmd = new SqlCommand();
                                            sqlCmd.Connection = sqlConnection;
                                            // Positional insert, so this order must match
                                            // MBSupplier's columns. Note that @Trade comes before
                                            // @MBProfessionID here. The order of the
                                            // Parameters.Add calls below doesn't matter, because
                                            // SqlClient binds them by name.
                                            sqlCmd.CommandText = "Insert Into MBSupplier Values (NEWID(), @Code, @Name, @Title, @TaxCode, @TaxOffice, @MBTaxOfficeID, @TaxLevel, @Active, @Notes, @Type, @Code1, @Country, @Trade, @MBProfessionID, @New, @BODeleted, @BOID);";
                                            sqlCmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Name", dr["Name"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Title", dr["Title"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@TaxCode", dr["TaxCode"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@TaxOffice", dr["TaxOffice"]));
                                            // The same two lookups as in the update, so new and
                                            // existing suppliers store translated mobile IDs, not
                                            // back-office ones.
                                            sqlCmd.Parameters.Add(new SqlParameter("@MBTaxOfficeID", CommonFunctions.getMOBID("MBTaxOffice", dr["TaxOfficeID"])));
                                            sqlCmd.Parameters.Add(new SqlParameter("@MBProfessionID", CommonFunctions.getMOBID("MBProfession", dr["ProfessionID"])));
                                            sqlCmd.Parameters.Add(new SqlParameter("@TaxLevel", dr["TaxLevel"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Active", dr["Active"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Notes", dr["Notes"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Type", dr["Type"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Code1", dr["Code1"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Country", dr["Country"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@Trade", dr["Trade"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@New", dr["New"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@BODeleted", dr["BODeleted"]));
                                            sqlCmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));

                                            sqlConnection.Open();
                                            sqlCmd.ExecuteNonQuery();
                                            sqlConnection.Close();

                                        }
                                    }

                                    #region SupplierSite

                                    // Sites are read per supplier, keeping only those whose SupID
                                    // equals this supplier's BOID. A supplier with no sites gives
                                    // an empty table, the loop below doesn't run, and the supplier
                                    // is still dequeued.
                                    DataTable dt1 = new DataTable("Address");
                                    using (SqlConnection sqlConnection = new Connection().BackOfficeConnection())
                                    {
                                        // The select returns a literal null as ElectrPayCode. That
                                        // column is therefore always DBNull here, and both the
                                        // update and the insert write NULL into
                                        // MBSupplierSite.ElectrPayCode.
                                        SqlDataAdapter sqlAdp = new SqlDataAdapter(new SqlCommand()
                                        {
                                            Connection = sqlConnection,
                                            CommandText = "Select SupID, Code, Notes, Address, Zip, City, MBCity, Tel, Tel1, Mob, Fax, Email, Web, Active, MainAddress, Area, null ElectrPayCode, BOID From Z_OrgVW_SUPPLIERSITE where SupID=@SupID",
                                            Parameters = { new SqlParameter("@SupID", dr["BOID"]) }
                                        });
                                        sqlAdp.Fill(dt1);
                                    }
                                    int tblCount1 = dt1.Rows.Count;
                                    // Set by any site that fails. The remaining sites are still
                                    // attempted, but the flag keeps the supplier in the queue.
                                    bool siteFailed = false;

                                    foreach (DataRow dr1 in dt1.Rows)
                                    {
                                        try
                                        {
                                            // The existence check uses only the site's BOID, while
                                            // the update below also requires MBSupplierID to
                                            // match.
                                            bool inAddTableInssertUpdate = false;
                                            using (SqlConnection sqlConnection = new Connection().MobileConnection())
                                            {
                                                SqlCommand sqlCmd = new SqlCommand();
                                                sqlCmd.Connection = sqlConnection;
                                                sqlCmd.CommandText = "Select count(1) From MBSupplierSite Where BOID=@BOID";
                                                sqlCmd.Parameters.Add(new SqlParameter("@BOID", dr1["BOID"]));
                                                sqlConnection.Open();

                                                inAddTableInssertUpdate = (int)sqlCmd.ExecuteScalar() > 0 ? true : false;
                                                sqlConnection.Close();
                                            }

                                            if (inAddTableInssertUpdate)
                                            {
                                                //update
                                                using (SqlConnection sqlConnection = new Connection().MobileConnection())
                                                {
                                                    SqlCommand sqlCmd = new SqlCommand();
                                                    sqlCmd.Connection = sqlConnection;
                                                    // Because the WHERE also tests MBSupplierID, a site
                                                    // whose BOID already sits under a different mobile
                                                    // supplier matches no row. Nothing changes, no error
                                                    // is raised, and since the check found the BOID, no
                                                    // insert happens either.
                                                    sqlCmd.CommandText = "Update MBSupplierSite Set Code=@Code, Notes=@Notes, Address=@Address, Zip=@Zip, City=@City, MBCityID=@MBCityID, Tel=@Tel, Tel1=@Tel1, Mob=@Mob, Fax=@Fax, Email=@Email, Web=@Web, Active=@Active, MainAddress=@MainAddress, Area=@Area, ElectrPayCode=@ElectrPayCode Where BOID=@BOID and MBSupplierID=@MBSupplierID;";
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Code", dr1["Code"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Notes", dr1["Notes"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Address", dr1["Address"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Zip", dr1["Zip"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@City", dr1["City"]));
                                                    // The view's MBCity value is translated through
                                                    // getMOBID against MBCity, while the City text is
                                                    // copied unchanged alongside it.
                                                    sqlCmd.Parameters.Add(new SqlParameter("@MBCityID", CommonFunctions.getMOBID("MBCity", dr1["MBCity"])));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Tel", dr1["Tel"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Tel1", dr1["Tel1"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Mob", dr1["Mob"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Fax", dr1["Fax"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Email", dr1["Email"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Web", dr1["Web"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Active", dr1["Active"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@MainAddress", dr1["MainAddress"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Area", dr1["Area"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@BOID", dr1["BOID"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@ElectrPayCode", dr1["ElectrPayCode"]));
                                                    // The parent key is worked out again from SupID with
                                                    // getMOBID against MBSupplier. The supplier upsert
                                                    // above has already run, so for a supplier inserted
                                                    // moments ago the parent row exists by now.
                                                    sqlCmd.Parameters.Add(new SqlParameter("@MBSupplierID", CommonFunctions.getMOBID("MBSupplier", dr1["SupID"])));

                                                    sqlConnection.Open();
                                                    sqlCmd.ExecuteNonQuery();
                                                    sqlConnection.Close();
                                                }
                                            }

                                            else
                                            {

                                                //isert
                                                using (SqlConnection sqlConnection = new Connection().MobileConnection())
                                                {
                                                    SqlCommand sqlCmd = new SqlCommand();
                                                    sqlCmd.Connection = sqlConnection;
                                                    // This insert names its columns, so the values only
                                                    // have to follow that list. The city parameter is
                                                    // called @MBCity but fills column MBCityID.
                                                    sqlCmd.CommandText = "Insert Into MBSupplierSite (ID, MBSupplierID, CODE, NOTES, ADDRESS, ZIP, CITY, MBCityID, TEL, TEL1, MOB, FAX, EMAIL, WEB, ELECTRPAYCODE, ACTIVE, MAINADDRESS, AREA, BOID) values (NewID(),@MBSupplierID, @Code, @Notes, @Address, @Zip, @City, @MBCity, @Tel, @Tel1, @Mob, @Fax, @Email, @Web, @ElectrPayCode, @Active, @MainAddress, @Area, @BOID);";
                                                    // The same parent lookup as in the update, so a new
                                                    // site is attached to the mobile supplier row for
                                                    // SupID.
                                                    sqlCmd.Parameters.Add(new SqlParameter("@MBSupplierID", CommonFunctions.getMOBID("MBSupplier", dr1["SupID"])));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Code", dr1["Code"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Notes", dr1["Notes"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Address", dr1["Address"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Zip", dr1["Zip"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@City", dr1["City"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@MBCity", CommonFunctions.getMOBID("MBCity", dr1["MBCity"])));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Tel", dr1["Tel"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Tel1", dr1["Tel1"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Mob", dr1["Mob"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Fax", dr1["Fax"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Email", dr1["Email"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Web", dr1["Web"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Active", dr1["Active"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@MainAddress", dr1["MainAddress"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@Area", dr1["Area"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@ElectrPayCode", dr1["ElectrPayCode"]));
                                                    sqlCmd.Parameters.Add(new SqlParameter("@BOID", dr1["BOID"]));

                                                    sqlConnection.Open();
                                                    sqlCmd.ExecuteNonQuery();
                                                    sqlConnection.Close();
                                                }

                                            }

                                        }
                                        catch (Exception ex)
                                        {
                                            Console.WriteLine(ex);
                                            // Logged under "Addresses" so site failures are told
                                            // apart from supplier failures.
                                            SetError.NewError("Addresses", ex, ex.Message);
                                            // Only the flag is set here. A failed site doesn't
                                            // stop the later sites of the same supplier.
                                            siteFailed = true;
                                        }
                                    }
                                    // Goes to the next supplier and skips the delete after the
                                    // try, so a supplier with any failed site is read and upserted
                                    // again in a later pass. For example, with three sites where
                                    // the second throws, sites one and three are written, but the
                                    // queue entry stays.
                                    if (siteFailed)
                                        continue;

                                    #endregion

                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex);
                                    // This logs failures in the supplier upsert or in the site
                                    // read. The supplier then stays queued for the next pass.
                                    SetError.NewError("Suppliers", ex, ex.Message);
                                    // continue skips the queue delete below. Without it, a
                                    // supplier whose upsert failed would be dequeued and never
                                    // retried.
                                    continue;
                                }

                                // The supplier is removed from Z_ORGTB_SUPPLIER only when it and
                                // all its sites were copied. If this delete throws, the exception
                                // is not caught per row, and the remaining suppliers are skipped.
                                using (SqlConnection sqlConnection = new Connection().BackOfficeConnection())
                                {
                                    using (SqlCommand sqlCmd = new SqlCommand())
                                    {
                                        sqlCmd.Connection = sqlConnection;
                                        // Removes every queue row with this SupID, not just one.
                                        sqlCmd.CommandText = "Delete From Z_ORGTB_SUPPLIER where SUPID=@SUPID;";
                                        sqlCmd.Parameters.Add(new SqlParameter("@SUPID", dr["BOID"]));

                                        sqlConnection.Open();
                                        // Prints the BOID followed directly by the affected row
                                        // count, with no separator. For BOID 42 and one deleted
                                        // row, the line reads "Delete 421".
                                        Console.WriteLine("Delete " + dr["BOID"].ToString() + sqlCmd.ExecuteNonQuery().ToString());
                                        sqlConnection.Close();
                                    }

                                }

                            }

                            #endregion
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            // The label "Get Supplier" is used for any failure that escapes the
                            // per-row catches, whichever section it came from.
                            SetError.NewError("Get Supplier", ex, ex.Message);
                        }
                        return;
                    });


                    // Reached once the awaited task completes. The lambda catches its own
                    // exceptions, so this is where the pass normally ends, even when rows or whole
                    // sections failed.
                    isSupBuzy = false;
                }
            }
            catch (Exception ex)
            {
                // Reached only if an exception escapes the inner catches, for example one thrown
                // while logging.
                Console.WriteLine(ex);
                SetError.NewError("SyncSupplier", ex, ex.Message);
                // Resetting the flag here too keeps such a failure from leaving isSupBuzy true,
                // which would make every later call return without syncing.
                isSupBuzy = false;
            }
        }

    }
}
