/*
 * Copies customer data in both directions between an Oracle back-office database and a SQL Server
 * mobile database, in one background run. It first loads four reference lists (tax offices,
 * professions, cities and countries) into the mobile MB tables. Each list uses a table type that
 * is created for the run, a table-valued parameter, a MERGE and a drop of the type. It then reads
 * the back-office queue of changed customer IDs and inserts or updates each customer and its
 * addresses in the mobile CUS and ADR tables. After that it deletes the customer's queue row.
 * Finally it pushes mobile customers flagged NEW to the back office through SelreRa's
 * CreateCustomer and writes the returned IDs back. The reference lists are merged first so that
 * the getMOBID lookups made for customers and addresses in the same run can find newly added
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using TalriRel.Connections;
using TalriRel.Settings;
using SelreRa;

namespace TalriRel.Functions
{
    internal partial class SENSynchronisation
    {
        #region  SyncCustomer
        /// <summary>
        /// This method is async void, so callers cannot await it or observe its failures. Every
        /// stage therefore catches and logs its own exceptions. Only the outer catch resets the
        /// flag when something escapes.
        /// </summary>
        public static async void SyncCustomer()
        {
            try
            {
                // The busy flag makes overlapping calls return at once. It is set before the
                // await, so a timer tick that arrives while the task is still running skips the
                // whole run. It is cleared after the task ends and again in the outer catch, so a
                // failed run does not block every later one.
                if (isCusBusy == false)
                {
                    isCusBusy = true;
                    // Task.Run moves the blocking ADO.NET and Oracle calls onto a thread-pool
                    // thread. Every call inside is synchronous, so this await completes only after
                    // both the receive stage and the send stage have finished.
                    await Task.Run(() =>
                    {
                        // This try and the one nested in it surround only the receive stage. The
                        // reference lists catch their own failures, so what reaches these catches
                        // comes mostly from the customer queue read, such as a failed Oracle
                        // connection.
                        try
                        {
                            //start sync
                            try
                            {
                                #region Tax Office

                                try
                                {
                                    // The DataTable has no columns until Fill runs. Fill creates
                                    // them from the Oracle select list, so their order is Code,
                                    // Description, BOID, which is the order the table type
                                    // expects.
                                    DataTable BackOfficeTaxOffice = new DataTable("TaxOffice");
                                    // A new Connection object supplies each connection, and the
                                    // using block disposes of it. The adapter opens and closes the
                                    // Oracle connection itself during Fill, so there is no
                                    // explicit Open here.
                                    using (var ora_conn = new Connection().BackOfficeOraConnection())
                                    {
                                        var dataAdapter = new Oracle.ManagedDataAccess.Client.OracleDataAdapter { SelectCommand = new Oracle.ManagedDataAccess.Client.OracleCommand { Connection = ora_conn, CommandText = "Select Code, Description, BOID From Z_ORGVW_TaxOffice" } };
                                        // An empty view fills zero rows. The MERGE then runs with
                                        // an empty source and changes nothing in MBTaxOffice.
                                        dataAdapter.Fill(BackOfficeTaxOffice);
                                    }

                                    // Creating the type uses its own short-lived connection. The
                                    // MERGE and the drop below share a second connection.
                                    using (var sq_conn = new Connection().MobileConnection())
                                    {
                                        SqlCommand sq_cmd = new SqlCommand { Connection = sq_conn };

                                        try
                                        {
                                            // CREATE TYPE throws when the type already exists, for
                                            // example when an earlier run stopped before its drop.
                                            // The empty catch lets the step continue with the
                                            // existing type. The type is dropped again after the
                                            // MERGE, so each run creates it anew.
                                            sq_cmd.CommandText = "CREATE TYPE dbo.TaxOfficeTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),BOID NVARCHAR(50));";
                                            // Open sits inside the try, so a failure to connect is
                                            // swallowed here as well. The next using block then
                                            // fails on its own Open, and the list's catch logs
                                            // that failure.
                                            sq_conn.Open();
                                            sq_cmd.ExecuteNonQuery();
                                            sq_conn.Close();
                                        }
                                        catch (Exception)
                                        {
                                            // Close does nothing on a connection that never
                                            // opened, so this handler works whether the failure
                                            // came from Open or from CREATE TYPE.
                                            sq_conn.Close();
                                        }
                                    }

                                    // The MERGE and the drop run on the same open connection, one
                                    // after the other. The drop therefore always follows a MERGE
                                    // that has finished.
                                    using (var sq_conn1 = new Connection().MobileConnection())
                                    {
                                        sq_conn1.Open();
                                        using (SqlCommand sq_cmd1 = new SqlCommand())
                                        {
                                            sq_cmd1.Connection = sq_conn1;
                                            // Rows are matched on BOID. A match refreshes Code and
                                            // Description, and a new BOID is inserted with a fresh
                                            // NEWID. There is no delete clause, so entries that
                                            // disappear from the back office stay in MBTaxOffice.
                                            sq_cmd1.CommandText = "MERGE INTO MBTaxOffice AS Target USING @TaxOfficeTable AS Source ON Target.BOID = Source.BOID WHEN MATCHED THEN UPDATE SET Code = Source.Code,Description = Source.Description WHEN NOT MATCHED THEN INSERT (ID,Code, Description, BOID) VALUES (NEWID(),Source.Code, Source.Description, Source.BOID);";
                                            // AddWithValue takes the DataTable as the value. The
                                            // two lines below turn it into a table-valued
                                            // parameter by marking it Structured and naming the
                                            // type created above.
                                            SqlParameter tvpParam = sq_cmd1.Parameters.AddWithValue("@TaxOfficeTable", BackOfficeTaxOffice);
                                            tvpParam.SqlDbType = SqlDbType.Structured;
                                            // The table-valued parameter maps DataTable columns to
                                            // the type's columns by position, not by name. The
                                            // Oracle select must therefore return Code,
                                            // Description and BOID in this order.
                                            tvpParam.TypeName = "dbo.TaxOfficeTableType";
                                            // If the MERGE throws, the drop below is skipped and
                                            // the type stays in the database. On the next run
                                            // CREATE TYPE fails, the failure is ignored, and this
                                            // MERGE uses the leftover type.
                                            sq_cmd1.ExecuteNonQuery();
                                        }

                                        using (SqlCommand sq_cmd1 = new SqlCommand())
                                        {
                                            sq_cmd1.Connection = sq_conn1;
                                            // When this drop succeeds, the next run recreates the
                                            // type from the CREATE TYPE text above, so edits to
                                            // the column list take effect on that run.
                                            sq_cmd1.CommandText = "drop type TaxOfficeTableType";
                                            sq_cmd1.ExecuteNonQuery();
                                        }

                                        sq_conn1.Close();
                                    }
                                }
                                catch (Exception e)
                                {
                                    // Each reference list sits in its own try, so one failing list
                                    // is logged and the next list still runs. Customers are synced
                                    // even if all of the lists failed.
                                    SetError.NewError("Tax Offices", e.ToString() ?? "", e.Message);
                                }
                                #endregion

                                #region Profession

                                try
                                {
                                    // Professions feed MBProfession. Each customer's PROFESSIONID
                                    // is later turned into a mobile ID from that table, so a
                                    // profession that first appears in this run resolves only if
                                    // this MERGE succeeded.
                                    DataTable BackOfficeProfessions = new DataTable("Profession");
                                    using (var ora_conn = new Connection().BackOfficeOraConnection())
                                    {
                                        var dataAdapter = new Oracle.ManagedDataAccess.Client.OracleDataAdapter
                                        {
                                            SelectCommand =
                                                new Oracle.ManagedDataAccess.Client.OracleCommand
                                                {
                                                    Connection = ora_conn,
                                                    CommandText = "Select Code, Description, BOID From z_ORGVW_Profession"
                                                }
                                        };
                                        // Fill gives the columns Code, Description, BOID in select
                                        // order, which matches ProfessionTableType by position.
                                        dataAdapter.Fill(BackOfficeProfessions);
                                    }

                                    using (var sq_conn = new Connection().MobileConnection())
                                    {
                                        SqlCommand sq_cmd = new SqlCommand { Connection = sq_conn };

                                        try
                                        {
                                            // As with tax offices, an error here, including one
                                            // because the type already exists, is swallowed. The
                                            // MERGE below then runs against whatever type is in
                                            // place.
                                            sq_cmd.CommandText = "CREATE TYPE dbo.ProfessionTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),BOID NVARCHAR(50));";
                                            sq_conn.Open();
                                            sq_cmd.ExecuteNonQuery();
                                            sq_conn.Close();
                                        }
                                        catch (Exception)
                                        {
                                            sq_conn.Close();
                                        }
                                    }

                                    using (var sq_conn1 = new Connection().MobileConnection())
                                    {
                                        // Opening once and keeping the connection open lets the
                                        // MERGE and the drop run back to back.
                                        sq_conn1.Open();
                                        using (SqlCommand sq_cmd1 = new SqlCommand())
                                        {
                                            sq_cmd1.Connection = sq_conn1;
                                            // The matching rules are the same as for tax offices.
                                            // A row keeps its mobile ID across runs because only
                                            // Code and Description are updated on a BOID match.
                                            sq_cmd1.CommandText = "MERGE INTO MBProfession AS Target USING @ProfessionTable AS Source ON Target.BOID = Source.BOID" +
                                              "    WHEN MATCHED THEN UPDATE SET " +
                                              "Code = Source.Code,Description = Source.Description " +
                                              "WHEN NOT MATCHED THEN INSERT (ID,Code, Description, BOID) VALUES (NEWID(),Source.Code, Source.Description, Source.BOID);";
                                            SqlParameter tvpParam = sq_cmd1.Parameters.AddWithValue("@ProfessionTable", BackOfficeProfessions);
                                            tvpParam.SqlDbType = SqlDbType.Structured;
                                            // The type name must match the CREATE TYPE above and
                                            // the drop below. A mismatch makes the MERGE fail and
                                            // leaves the created type in place.
                                            tvpParam.TypeName = "dbo.ProfessionTableType";
                                            // Existing professions keep their mobile ID because
                                            // only Code and Description change on a BOID match.
                                            // Customers already linked through MBPROFESSIONID stay
                                            // linked.
                                            sq_cmd1.ExecuteNonQuery();
                                        }

                                        using (SqlCommand sq_cmd1 = new SqlCommand())
                                        {
                                            sq_cmd1.Connection = sq_conn1;
                                            // The drop runs only if the MERGE did not throw,
                                            // because both commands are in the same try.
                                            sq_cmd1.CommandText = "drop type ProfessionTableType";
                                            sq_cmd1.ExecuteNonQuery();
                                        }

                                        sq_conn1.Close();
                                    }
                                }
                                catch (Exception e)
                                {
                                    // The label passed to the error log names the list, so a
                                    // failure can be traced to the list it came from.
                                    SetError.NewError("Professions", e.ToString() ?? "", e.Message);
                                }
                                #endregion

                                #region City

                                try
                                {
                                    // The city table receives four columns, which line up by
                                    // position with the four columns of CityTableType.
                                    DataTable BackOfficeCity = new DataTable("City");
                                    using (var ora_conn = new Connection().BackOfficeOraConnection())
                                    {
                                        var dataAdapter = new Oracle.ManagedDataAccess.Client.OracleDataAdapter
                                        {
                                            SelectCommand =
                                                new Oracle.ManagedDataAccess.Client.OracleCommand
                                                {
                                                    Connection = ora_conn,
                                                    CommandText =
                                                        "Select '' as Code,city as Description,Null as PrefID,Null as BOID From z_orgvw_address where city is not null group by city"
                                                }
                                        };
                                        // Only Description carries data from the back office, one
                                        // row for each distinct non-null city name. Code, PrefID
                                        // and BOID are fixed placeholders in the select.
                                        dataAdapter.Fill(BackOfficeCity);
                                    }

                                    using (var sq_conn = new Connection().MobileConnection())
                                    {
                                        SqlCommand sq_cmd = new SqlCommand { Connection = sq_conn };

                                        try
                                        {
                                            // CityTableType has the extra PrefID column so that
                                            // the positional mapping lines up with the four
                                            // selected columns, even though the MERGE reads only
                                            // Description.
                                            sq_cmd.CommandText = "CREATE TYPE dbo.CityTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),PrefID nvarchar(50),BOID nvarchar(50));";
                                            sq_conn.Open();
                                            sq_cmd.ExecuteNonQuery();
                                            sq_conn.Close();
                                        }
                                        catch (Exception)
                                        {
                                            sq_conn.Close();
                                        }
                                    }

                                    using (var sq_conn1 = new Connection().MobileConnection())
                                    {
                                        sq_conn1.Open();
                                        using (SqlCommand sq_cmd1 = new SqlCommand())
                                        {
                                            sq_cmd1.Connection = sq_conn1;
                                            // Cities have no back-office key, so they are matched
                                            // on Description alone and only ever inserted. The
                                            // name is also stored as BOID. A city renamed in the
                                            // back office appears as a new row, and the old one
                                            // remains.
                                            sq_cmd1.CommandText = "MERGE INTO MBCity AS Target USING @CityTable " +
                                              " AS Source ON Target.Description = Source.Description WHEN NOT MATCHED THEN INSERT (ID,Code, Description,PrefID, BOID) VALUES (NEWID(),'', Source.Description, NULL, Source.Description);";
                                            SqlParameter tvpParam = sq_cmd1.Parameters.AddWithValue("@CityTable ", BackOfficeCity);
                                            tvpParam.SqlDbType = SqlDbType.Structured;
                                            tvpParam.TypeName = "dbo.CityTableType";
                                            // Because the Oracle query groups by city, a name
                                            // appears at most once in the source. Without that,
                                            // two source rows for a city not yet in MBCity would
                                            // both be inserted.
                                            sq_cmd1.ExecuteNonQuery();
                                        }

                                        using (SqlCommand sq_cmd1 = new SqlCommand())
                                        {
                                            sq_cmd1.Connection = sq_conn1;
                                            sq_cmd1.CommandText = "drop type CityTableType";
                                            sq_cmd1.ExecuteNonQuery();
                                        }

                                        sq_conn1.Close();
                                    }
                                }
                                catch (Exception e)
                                {
                                    // A failure here only means new city names are not added in
                                    // this run. Back-office addresses store their city as text and
                                    // write MBCity as NULL, so the customer stage does not depend
                                    // on this list.
                                    SetError.NewError("Cities", e.ToString() ?? "", e.Message);
                                }
                                #endregion

                                #region Country

                                try
                                {
                                    // Countries feed MBCountry. The address writes below look up
                                    // MBCountryID there from each address's COUNTRY value.
                                    DataTable BackOfficeCountry = new DataTable("Country");
                                    using (var ora_conn = new Connection().BackOfficeOraConnection())
                                    {
                                        var dataAdapter = new Oracle.ManagedDataAccess.Client.OracleDataAdapter
                                        {
                                            SelectCommand =
                                                new Oracle.ManagedDataAccess.Client.OracleCommand
                                                {
                                                    Connection = ora_conn,
                                                    CommandText = "Select Code, Description, BOID From Z_ORGVW_COUNTRY"
                                                }
                                        };
                                        // The select returns Code, Description, BOID, matching
                                        // SupCountryTableType by position.
                                        dataAdapter.Fill(BackOfficeCountry);
                                    }

                                    using (var sq_conn = new Connection().MobileConnection())
                                    {
                                        SqlCommand sq_cmd = new SqlCommand { Connection = sq_conn };

                                        try
                                        {
                                            // This type is named SupCountryTableType, not
                                            // CountryTableType. The TypeName and the drop below
                                            // use the same name.
                                            sq_cmd.CommandText =
                                                "CREATE TYPE dbo.SupCountryTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),BOID NVARCHAR(50));";
                                            sq_conn.Open();
                                            sq_cmd.ExecuteNonQuery();
                                            sq_conn.Close();
                                        }
                                        catch (Exception)
                                        {
                                            sq_conn.Close();
                                        }
                                    }

                                    using (var sq_conn1 = new Connection().MobileConnection())
                                    {
                                        // The connection stays open for the MERGE and then the
                                        // drop, and is closed at the end of the block.
                                        sq_conn1.Open();
                                        using (SqlCommand sq_cmd1 = new SqlCommand())
                                        {
                                            sq_cmd1.Connection = sq_conn1;
                                            // This follows the same BOID-keyed MERGE as tax
                                            // offices, using the SupCountryTableType name.
                                            sq_cmd1.CommandText = "MERGE INTO MBCountry AS Target USING @CountryTable AS Source ON Target.BOID = Source.BOID" +
                                              " WHEN MATCHED THEN UPDATE SET " +
                                              "Code = Source.Code,Description = Source.Description WHEN NOT MATCHED THEN " +
                                              "INSERT (ID,Code, Description, BOID) VALUES (NEWID(),Source.Code, Source.Description, Source.BOID);";
                                            SqlParameter tvpParam = sq_cmd1.Parameters.AddWithValue("@CountryTable", BackOfficeCountry);
                                            tvpParam.SqlDbType = SqlDbType.Structured;
                                            tvpParam.TypeName = "dbo.SupCountryTableType";
                                            // Existing countries keep their mobile ID and only get
                                            // a new Code and Description. New BOIDs are inserted
                                            // with a NEWID.
                                            sq_cmd1.ExecuteNonQuery();
                                        }

                                        using (SqlCommand sq_cmd1 = new SqlCommand())
                                        {
                                            sq_cmd1.Connection = sq_conn1;
                                            sq_cmd1.CommandText = "drop type SupCountryTableType";
                                            sq_cmd1.ExecuteNonQuery();
                                        }

                                        sq_conn1.Close();
                                    }
                                }
                                catch (Exception e)
                                {
                                    // After this catch the customer stage starts whether or not
                                    // any of the four lists succeeded.
                                    SetError.NewError("Countries", e.ToString() ?? "", e.Message);
                                }
                                #endregion

                                #region Sync  Customer

                                // backupCus holds one row per result of the queue query, each with
                                // the column ID, and drives the loop below. With the category
                                // joins, an ID can appear more than once if the joined views have
                                // several matching rows. A repeated ID is processed again and
                                // takes the update path.
                                DataTable backupCus = new DataTable();
                                using (Oracle.ManagedDataAccess.Client.OracleConnection con = new Connection().BackOfficeOraConnection())
                                {
                                    Oracle.ManagedDataAccess.Client.OracleCommand DataCommand = new Oracle.ManagedDataAccess.Client.OracleCommand();
                                    // Z_ORGTB_CUSTOMER acts as a queue of changed customer IDs,
                                    // and rows are deleted once processed. Only rows with event =
                                    // 1 are picked up.
                                    DataCommand.Connection = con; DataCommand.CommandText = "select Z_ORGTB_CUSTOMER.ID from Z_ORGTB_CUSTOMER ";
                                    // The settings must hold at least one Galaxy row, or indexing
                                    // row 0 throws. That failure is caught by the surrounding try,
                                    // which skips the whole customer receive stage.
                                    DataRow GalaxyRow = ReadXml.Galaxy.Rows[0];
                                    // ToString on a DBNull gives an empty string, so a null, empty
                                    // or blank CusCategoryID takes the unfiltered branch.
                                    if (!string.IsNullOrWhiteSpace(GalaxyRow["CusCategoryID"].ToString()))
                                    {
                                        // When a customer category is configured, only queued
                                        // customers in that category (ctgid) are taken, through
                                        // the joins to the customer view and ccd.
                                        DataCommand.CommandText = DataCommand.CommandText + " inner join z_orgvw_customer on z_orgvw_customer.BOID=z_orgtb_customer.ID inner join ccd on ccd.traid=z_orgvw_customer.boid where ctgid= :CTGID and event=1";
                                        // The category value is bound to :CTGID as a parameter,
                                        // not pasted into the SQL text.
                                        DataCommand.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("CTGID", GalaxyRow["CusCategoryID"].ToString()));
                                    }
                                    else DataCommand.CommandText += " where event = 1";
                                    Oracle.ManagedDataAccess.Client.OracleDataAdapter OraDataAdapter = new Oracle.ManagedDataAccess.Client.OracleDataAdapter(DataCommand);
                                    // Fill opens and closes the connection itself. If the query
                                    // fails, the exception leaves this region before any customer
                                    // is processed.
                                    OraDataAdapter.Fill(backupCus);
                                }

                                var customerCount = 0;
                                // Each queued customer runs inside its own try, so a failure is
                                // logged, that customer's queue row stays, and the loop moves on
                                // to the next ID.
                                foreach (DataRow Row in backupCus.Rows)
                                {
                                    try
                                    {
                                        // The counter is incremented before any work, so it counts
                                        // attempted customers, including those that fail.
                                        customerCount++;
                                        // is_UpdateAddress is declared once per customer but is
                                        // set again for each address before it is read.
                                        bool is_Update = false;
                                        bool is_UpdateAddress = false;
                                        using (SqlConnection afieldCn = new Connection().MobileConnection())
                                        {
                                            SqlCommand sqlCheckCom = new SqlCommand();
                                            sqlCheckCom.Connection = afieldCn;
                                            // count(1) always returns exactly one row, so
                                            // ExecuteScalar yields an int and the cast below never
                                            // sees null.
                                            sqlCheckCom.CommandText = "Select count(1) from CUS where BOID = @BOID;";
                                            sqlCheckCom.Parameters.Add(new SqlParameter("@BOID", Row["ID"]));
                                            afieldCn.Open();
                                            // An existing CUS row with this BOID means update;
                                            // otherwise the customer is inserted. A count greater
                                            // than one still takes the update path, and the update
                                            // then touches every matching row.
                                            is_Update = (int)sqlCheckCom.ExecuteScalar() > 0;
                                            afieldCn.Close();
                                        }

                                        // customerDs receives the Customer table here and the
                                        // Address table later. The loops below look the tables up
                                        // by those names.
                                        DataSet customerDs = new DataSet();
                                        using (Oracle.ManagedDataAccess.Client.OracleConnection con = new Connection().BackOfficeOraConnection())
                                        {
                                            var dataAdapter = new Oracle.ManagedDataAccess.Client.OracleDataAdapter
                                            {
                                                SelectCommand = new Oracle.ManagedDataAccess.Client.OracleCommand
                                                {
                                                    Connection = con,
                                                    CommandText = "Select * from z_orgvw_customer where BOID = :BOID",
                                                    Parameters =
                                                    {
                                                        new Oracle.ManagedDataAccess.Client.OracleParameter(
                                                            "BOID", Row["ID"])
                                                    }
                                                }
                                            };
                                            DataTable CustomerDt = new DataTable
                                            { TableName = "Customer" };
                                            // The view is filtered on the queued ID as BOID. Each
                                            // row it returns is written on its own, so normally
                                            // one row is written.
                                            dataAdapter.Fill(CustomerDt);
                                            customerDs.Tables.Add(CustomerDt);
                                        }

                                        // The update or insert choice is made once per queued ID,
                                        // before the rows are read, and is then used for every
                                        // returned row.
                                        if (is_Update)
                                        {
                                            // The view can return zero rows for a queued ID. In
                                            // that case nothing is written, but the queue row is
                                            // still deleted below.
                                            foreach (DataRow CusRow in customerDs.Tables["Customer"].Rows)
                                            {
                                                // The salesperson's back-office ID is mapped to its
                                                // mobile ID. An empty result is stored as NULL in
                                                // SLMID.
                                                object SLMID = CommonFunctions.getMOBID("SLM", CusRow["SENSLMID"].ToString());
                                                // Each customer row gets its own connection, which
                                                // is opened just before the single UPDATE and closed
                                                // after it.
                                                using (SqlConnection dashCn = new Connection().MobileConnection())
                                                {
                                                    // TAXOFFICEID and PROFESSIONID are translated to
                                                    // mobile IDs through getMOBID against MBTaxOffice
                                                    // and MBProfession, which were merged above. @SLMID
                                                    // and @BOID are added after the initializer because
                                                    // SLMID first needs the empty check.
                                                    SqlCommand updateStock = new SqlCommand
                                                    {
                                                        Connection = dashCn,
                                                        CommandText = "UPDATE [CUS] SET [CODE] = @CODE, [NAME] = @NAME, [TITLE] = @TITLE, [TAXCODE] = @TAXCODE, [TAXOFFICE] = @TAXOFFICE, [MBTAXOFFICEID] = @TAXOFFICEID, [TAXLEVEL] = @TAXLEVEL, [ACTIVE] = @ACTIVE, [NOTES] = @NOTES, [TYPE] = @TYPE, [CODE1] = @CODE1, [COUNTRY] = @COUNTRY, [TRADE] = @TRADE, [DEBIT] = @DEBIT, [CREDIT] = @CREDIT, [BALANCE] = @BALANCE, [MBPROFESSIONID] = @PROFESSIONID, [NEW] = @NEW, [BODELETED] = @BODELETED,[SLMID] = @SLMID ,[BLOCK_TIMOLOGISI]= @BLOCK_TIMOLOGISI  WHERE [BOID] = @BOID;",
                                                        Parameters = {
                                                            new SqlParameter("@CODE", CusRow["CODE"]),
                                                            new SqlParameter("@NAME", CusRow["NAME"]),
                                                            new SqlParameter("@TITLE", CusRow["TITLE"]),
                                                            new SqlParameter("@TAXCODE", CusRow["TAXCODE"]),
                                                            new SqlParameter("@TAXOFFICE", CusRow["TAXOFFICE"]),
                                                            new SqlParameter("@TAXOFFICEID", CommonFunctions.getMOBID("MBTaxOffice",CusRow["TAXOFFICEID"])),
                                                            new SqlParameter("@TAXLEVEL", CusRow["TAXLEVEL"]),
                                                            new SqlParameter("@DEBIT", CusRow["DEBIT"]),
                                                            new SqlParameter("@CREDIT", CusRow["CREDIT"]),
                                                            new SqlParameter("@BALANCE", CusRow["BALANCE"]),
                                                            new SqlParameter("@ACTIVE", CusRow["ACTIVE"]),
                                                            new SqlParameter("@NOTES", CusRow["NOTES"]),
                                                            new SqlParameter("@MESSAGE", CusRow["MESSAGE"]),
                                                            new SqlParameter("@TYPE", CusRow["TYPE"]),
                                                            new SqlParameter("@PROFESSIONID", CommonFunctions.getMOBID("MBProfession",CusRow["PROFESSIONID"])),
                                                            new SqlParameter("@CODE1", CusRow["CODE1"]),
                                                            new SqlParameter("@COUNTRY", CusRow["COUNTRY"]),
                                                            new SqlParameter("@TRADE", CusRow["TRADE"]),
                                                            new SqlParameter("@NEW", CusRow["NEW"]),
                                                            new SqlParameter("@BODELETED", CusRow["BODELETED"]),
                                                            new SqlParameter("@BLOCK_TIMOLOGISI", CusRow["BLOCK_TIMOLOGISI"])
                                                        }
                                                    };
                                                    updateStock.Parameters.Add(new SqlParameter("@SLMID", string.IsNullOrEmpty(SLMID.ToString()) ? (object)DBNull.Value : SLMID));
                                                    // The WHERE clause uses the view's BOID column. The
                                                    // view was filtered on the queued ID, so this is the
                                                    // same value the count check used.
                                                    updateStock.Parameters.Add(new SqlParameter("@BOID", CusRow["BOID"]));
                                                    dashCn.Open();
                                                    // This prints the number of rows affected, which is
                                                    // 1 per matched CUS row.
                                                    Console.WriteLine(updateStock.ExecuteNonQuery());
                                                    // Closing right after the update keeps at most one
                                                    // mobile connection open per customer row while the
                                                    // loop runs.
                                                    dashCn.Close();
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The insert path runs when no CUS row carries this
                                            // BOID. Like the update path, it writes nothing if the
                                            // view returns no row for the ID.
                                            foreach (DataRow CusRow in customerDs.Tables["Customer"].Rows)
                                            {
                                                using (SqlConnection dashCn = new Connection().MobileConnection())
                                                {
                                                    // The salesperson lookup works as on the update
                                                    // path. An empty result is again stored as NULL
                                                    // through the check added below.
                                                    object SLMID = CommonFunctions.getMOBID("SLM", CusRow["SENSLMID"].ToString());
                                                    // ISMEMBER and DISCOUNT do not come from the back
                                                    // office and are inserted as NULL. CUS.ID is not in
                                                    // the column list, so this statement does not supply
                                                    // it.
                                                    SqlCommand updateStock = new SqlCommand
                                                    {
                                                        Connection = dashCn,
                                                        CommandText = " insert into CUS (CODE, NAME, TITLE, ISMEMBER, TAXCODE, TAXOFFICE, MBTaxOfficeID, TAXLEVEL, ACTIVE, NOTES, DISCOUNT, DEBIT, CREDIT, BALANCE, TYPE, SLMID, CODE1,COUNTRY, TRADE, MBProfessionID, NEW, BODELETED,BLOCK_TIMOLOGISI, BOID) values (@CODE, @NAME, @TITLE, @ISMEMBER, @TAXCODE, @TAXOFFICE, @MBTaxOfficeID, @TAXLEVEL, @ACTIVE, @NOTES, @DISCOUNT, @DEBIT, @CREDIT, @BALANCE, @TYPE, @SLMID, @CODE1, @COUNTRY, @TRADE, @MBProfessionID, @NEW, @BODELETED,@BLOCK_TIMOLOGISI, @BOID); ",
                                                        Parameters = {
                                                            new SqlParameter("@CODE", CusRow["CODE"]),
                                                            new SqlParameter("@NAME", CusRow["NAME"]),
                                                            new SqlParameter("@TITLE", CusRow["TITLE"]),
                                                            new SqlParameter("@ISMEMBER", DBNull.Value),
                                                            new SqlParameter("@TAXCODE", CusRow["TAXCODE"]),
                                                            new SqlParameter("@TAXOFFICE",CusRow["TAXOFFICE"]),
                                                            new SqlParameter("@MBTaxOfficeID", CommonFunctions.getMOBID("MBTaxOffice",CusRow["TAXOFFICEID"])),
                                                            new SqlParameter("@TAXLEVEL", CusRow["TAXLEVEL"]),
                                                            new SqlParameter("@ACTIVE", CusRow["ACTIVE"]),
                                                            new SqlParameter("@NOTES", CusRow["NOTES"]),
                                                            new SqlParameter("@DISCOUNT", DBNull.Value),
                                                            new SqlParameter("@DEBIT", CusRow["DEBIT"]),
                                                            new SqlParameter("@CREDIT", CusRow["CREDIT"]),
                                                            new SqlParameter("@BALANCE", CusRow["BALANCE"]),
                                                            new SqlParameter("@TYPE", CusRow["TYPE"])
                                                        }
                                                    };
                                                    updateStock.Parameters.Add(new SqlParameter("@SLMID", string.IsNullOrEmpty(SLMID.ToString()) ? (object)DBNull.Value : SLMID));
                                                    updateStock.Parameters.Add(new SqlParameter("@CODE1", CusRow["CODE1"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@COUNTRY", CusRow["COUNTRY"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@TRADE", CusRow["TRADE"]));
                                                    // The profession is translated to its mobile
                                                    // MBProfession ID, the same lookup the update path
                                                    // uses.
                                                    updateStock.Parameters.Add(new SqlParameter("@MBProfessionID", CommonFunctions.getMOBID("MBProfession",CusRow["PROFESSIONID"])));
                                                    updateStock.Parameters.Add(new SqlParameter("@NEW", CusRow["NEW"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@BODELETED", CusRow["BODELETED"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@BLOCK_TIMOLOGISI", CusRow["BLOCK_TIMOLOGISI"]));
                                                    // Storing the back-office BOID means the next count
                                                    // check for this customer finds the row and takes
                                                    // the update path instead of inserting again.
                                                    updateStock.Parameters.Add(new SqlParameter("@BOID", CusRow["BOID"]));
                                                    dashCn.Open();
                                                    // The printed value is the number of rows inserted,
                                                    // normally 1.
                                                    Console.WriteLine(updateStock.ExecuteNonQuery());
                                                    dashCn.Close();
                                                }
                                            }
                                        }

                                        // The address query filters CUSBOID on the queued ID, so
                                        // it returns every back-office address of this customer.
                                        using (Oracle.ManagedDataAccess.Client.OracleConnection con = new Connection().BackOfficeOraConnection())
                                        {
                                            Oracle.ManagedDataAccess.Client.OracleDataAdapter dataAdapter = new Oracle.ManagedDataAccess.Client.OracleDataAdapter { SelectCommand =
                                                new Oracle.ManagedDataAccess.Client.OracleCommand { Connection = con, CommandText =
                                                    "Select * from z_orgvw_address where CUSBOID = :CUSBOID", Parameters = {
                                                        new Oracle.ManagedDataAccess.Client.OracleParameter("CUSBOID", Row["ID"]) } } };
                                            // Although the variable is named CustomerDt, this
                                            // table is stored under the name Address, which is the
                                            // name the loop below looks up.
                                            DataTable CustomerDt = new DataTable { TableName = "Address" };
                                            dataAdapter.Fill(CustomerDt);
                                            customerDs.Tables.Add(CustomerDt);
                                        }
                                        // A customer with no address rows in the back office skips
                                        // this loop and goes straight to the queue delete.
                                        foreach (DataRow CusRow in customerDs.Tables["Address"].Rows)
                                        {
                                            // Addresses reference the mobile CUS ID, not the
                                            // back-office ID. The customer insert or update above
                                            // must therefore run first, so that this lookup finds
                                            // the row it just wrote.
                                            string cusID = CommonFunctions.getMOBID("CUS", CusRow["CUSBOID"]).ToString();
                                            using (SqlConnection afieldCn = new Connection().MobileConnection())
                                            {
                                                SqlCommand sqlCheckCom = new SqlCommand();
                                                sqlCheckCom.Connection = afieldCn;
                                                // An address is matched on both its back-office BOID
                                                // and the owning mobile customer. The same BOID
                                                // under another customer counts as a new address.
                                                sqlCheckCom.CommandText = "Select count(1) from ADR where BOID = @BOID and CUSID=@CUSID";
                                                sqlCheckCom.Parameters.Add(new SqlParameter("@BOID", CusRow["BOID"]));
                                                // The mobile customer ID goes into both the
                                                // existence check and the write that follows, so the
                                                // check and the write always refer to the same
                                                // customer.
                                                sqlCheckCom.Parameters.Add(new SqlParameter("@CUSID", cusID));
                                                afieldCn.Open();
                                                // A count above zero takes the update path, which
                                                // changes every ADR row with this BOID and customer
                                                // pair.
                                                is_UpdateAddress = (int)sqlCheckCom.ExecuteScalar() > 0;
                                                afieldCn.Close();
                                            }
                                            if (is_UpdateAddress)
                                            {
                                                using (SqlConnection dashCn = new Connection().MobileConnection())
                                                {
                                                    SqlCommand updateStock = new SqlCommand();
                                                    updateStock.Connection = dashCn;
                                                    // The UPDATE writes every address column except
                                                    // ELECTRPAYCODE. That column is set only on insert,
                                                    // and the send stage reads it back.
                                                    updateStock.CommandText = "UPDATE [ADR] SET [CODE] = @CODE, [NOTES] = @NOTES, [ADDRESS] = @ADDRESS, [ZIP] = @ZIP, [CITY] = @CITY, [MBCity] = @MBCity, [TEL] = @TEL, [TEL1] = @TEL1, [MOB] = @MOB, [FAX] = @FAX, [EMAIL] = @EMAIL, [WEB] = @WEB, [ACTIVE] = @ACTIVE, [MAINADDRESS] = @MAINADDRESS, [AREA] = @AREA,StreetNumber=@StreetNumber,BranchNumber=@BranchNumber,MBCountryID=@MBCountryID WHERE [BOID] = @BOID and CUSID=@CUSID;";
                                                    updateStock.Parameters.Add(new SqlParameter("@CUSID", cusID));
                                                    updateStock.Parameters.Add(new SqlParameter("@CODE", CusRow["CODE"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@NOTES", CusRow["NOTES"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@ADDRESS", CusRow["ADDRESS"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@ZIP", CusRow["ZIP"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@CITY", CusRow["CITY"]));
                                                    // MBCity is always written as NULL from the back
                                                    // office; only the city text is kept. The send query
                                                    // below reads the city name through MBCity, so
                                                    // back-office addresses return no name there.
                                                    updateStock.Parameters.Add(new SqlParameter("@MBCity", System.DBNull.Value));
                                                    updateStock.Parameters.Add(new SqlParameter("@TEL", CusRow["TEL"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@TEL1", CusRow["TEL1"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@MOB", CusRow["MOB"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@FAX", CusRow["FAX"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@EMAIL", CusRow["EMAIL"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@WEB", CusRow["WEB"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@ACTIVE", CusRow["ACTIVE"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@MAINADDRESS", CusRow["MAINADDRESS"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@AREA", CusRow["AREA"]));
                                                    // BOID is bound as text here but as the raw value on
                                                    // the insert path. Both compare against the same
                                                    // ADR.BOID column.
                                                    updateStock.Parameters.Add(new SqlParameter("@BOID", CusRow["BOID"].ToString()));
                                                    updateStock.Parameters.Add(new SqlParameter("@StreetNumber", CusRow["StreetNumber"]));
                                                    // BranchNumber is passed as text. A DBNull value
                                                    // becomes an empty string, not NULL.
                                                    updateStock.Parameters.Add(new SqlParameter("@BranchNumber", CusRow["BranchNumber"].ToString()));
                                                    // The country code is mapped to its mobile MBCountry
                                                    // ID, which relies on the country list merged above.
                                                    updateStock.Parameters.Add(new SqlParameter("@MBCountryID", CommonFunctions.getMOBID("MBCountry",CusRow["COUNTRY"])));
                                                    dashCn.Open();
                                                    var result = updateStock.ExecuteNonQuery();
                                                    dashCn.Close();
                                                }
                                            }
                                            else
                                            {
                                                using (SqlConnection dashCn = new Connection().MobileConnection())
                                                {
                                                    SqlCommand updateStock = new SqlCommand();
                                                    updateStock.Connection = dashCn;
                                                    // The insert takes CUSID from the mobile lookup, so
                                                    // the new address belongs to the mobile customer
                                                    // even though its BOID comes from the back office.
                                                    updateStock.CommandText = " insert into ADR (CUSID, CODE, NOTES, ADDRESS, ZIP, CITY, MBCity, TEL, TEL1, MOB, FAX, EMAIL, WEB, ELECTRPAYCODE, ACTIVE, MAINADDRESS, AREA, BOID,StreetNumber,BranchNumber,MBCountryID) " +
                                                        "Values (@CUSID, @CODE, @NOTES, @ADDRESS, @ZIP, @CITY, @MBCity, @TEL, @TEL1, @MOB, @FAX, @EMAIL, @WEB, @ELECTRPAYCODE, @ACTIVE, @MAINADDRESS, @AREA, @BOID,@StreetNumber,@BranchNumber,@MBCountryID); ";
                                                    updateStock.Parameters.Add(new SqlParameter("@CUSID", cusID));
                                                    updateStock.Parameters.Add(new SqlParameter("@CODE", CusRow["CODE"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@NOTES", CusRow["NOTES"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@ADDRESS", CusRow["ADDRESS"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@ZIP", CusRow["ZIP"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@CITY", CusRow["CITY"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@MBCity", System.DBNull.Value));
                                                    updateStock.Parameters.Add(new SqlParameter("@TEL", CusRow["TEL"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@TEL1", CusRow["TEL1"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@MOB", CusRow["MOB"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@FAX", CusRow["FAX"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@EMAIL", CusRow["EMAIL"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@WEB", CusRow["WEB"]));
                                                    // Addresses that come from the back office start
                                                    // with ELECTRPAYCODE set to NULL.
                                                    updateStock.Parameters.Add(new SqlParameter("@ELECTRPAYCODE", DBNull.Value));
                                                    updateStock.Parameters.Add(new SqlParameter("@ACTIVE", CusRow["ACTIVE"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@MAINADDRESS", CusRow["MAINADDRESS"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@AREA", CusRow["AREA"]));
                                                    // Storing the back-office BOID lets the next run's
                                                    // count check find this address and update it
                                                    // instead of inserting a duplicate.
                                                    updateStock.Parameters.Add(new SqlParameter("@BOID", CusRow["BOID"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@StreetNumber", CusRow["StreetNumber"]));
                                                    updateStock.Parameters.Add(new SqlParameter("@BranchNumber", CusRow["BranchNumber"].ToString()));
                                                    updateStock.Parameters.Add(new SqlParameter("@MBCountryID", CommonFunctions.getMOBID("MBCountry",CusRow["COUNTRY"])));
                                                    dashCn.Open();
                                                    var result = updateStock.ExecuteNonQuery();
                                                    dashCn.Close();
                                                }
                                            }
                                        }

                                        // The queue row in the back office is deleted only after
                                        // the customer and all of its addresses were written. If
                                        // any step above throws, the catch below skips this
                                        // delete. The row then stays queued and the customer is
                                        // processed again on the next run.
                                        using (Oracle.ManagedDataAccess.Client.OracleConnection con = new Connection().BackOfficeOraConnection())
                                        {
                                            // The delete is keyed on the queued ID, so every queue
                                            // row with that ID is removed in one statement.
                                            Oracle.ManagedDataAccess.Client.OracleCommand DataCommand = new Oracle.ManagedDataAccess.Client.OracleCommand
                                            {
                                                Connection = con,
                                                CommandText = "Delete from Z_ORGTB_CUSTOMER where ID = :ID",
                                                Parameters =
                                                {
                                                    new Oracle.ManagedDataAccess.Client.OracleParameter("ID", Row["ID"])
                                                }
                                            };
                                            // Unlike the adapters above, this command needs an
                                            // explicit Open, because ExecuteNonQuery does not open
                                            // the connection by itself.
                                            con.Open();
                                            DataCommand.ExecuteNonQuery();
                                            con.Close();
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Console.WriteLine(e);
                                        SetError.NewError("Get Sync Customer", e.ToString() ?? "", e.Message);
                                    }
                                }
                                // The count printed after the loop includes failures. For example,
                                // five queued IDs, one of which throws, print 5.
                                Console.WriteLine(customerCount);
                                #endregion
                            }
                            catch (Exception e)
                            {
                                // The nested catches each log under the same label. Whichever one
                                // catches, execution continues to the send stage.
                                Console.WriteLine(e);
                                // A failure at this level, such as the queue read or a missing
                                // Galaxy row, stops the customer stage before or during the loop.
                                // Customers already processed keep their changes and their queue
                                // rows are already deleted.
                                SetError.NewError("Get Sync Customer", e.ToString() ?? "", e.Message);
                            }
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e);
                            SetError.NewError("Get Sync Customer", e.ToString() ?? "", e.Message);
                        }
                        #region Send Customer

                        // Sending runs even when receiving failed. Its own try keeps a send
                        // failure from escaping to the outer handler.
                        try
                        {
                            // NewCustomer holds one row for each customer and address pair from
                            // the left joins. A customer with no addresses gives a single row
                            // whose address columns are null.
                            DataTable NewCustomer = new DataTable();
                            using (SqlConnection afieldCn = new Connection().MobileConnection())
                            {
                                using (SqlCommand Offercmd = new SqlCommand())
                                {
                                    Offercmd.Connection = afieldCn;
                                    // Mobile customers still flagged NEW = 1 are read, with their
                                    // reference lists resolved back to back-office BOIDs through
                                    // left joins. The joins return one row per address, and the
                                    // loop below handles each customer only once.
                                    Offercmd.CommandText = "Select cus.ID as CustID, cus.CODE as CustCode, cus.NAME as CustName, cus.TITLE as Title, b.BOID as TaxOID, cus.TAXCODE as TaxCode, c.BOID as ProfID, cus.BOID CusBOID, adr.ID as AdrID, adr.CODE as AdrCode, adr.ADDRESS as CustAddress, adr.CITY as City, a.BOID as CityID, e.BOID as CountryID, adr.ZIP as PostalCode, adr.TEL as Phone1, adr.TEL1 as Phone2, adr.MOB as Mobile, adr.EMAIL as Email, adr.ELECTRPAYCODE as ELECTRPAYCODE, adr.BOID AdrBOID from Cus left join Adr on cusid=cus.id left join MBCity a on a.ID = ADR.MBCity left join MBPrefecture d on a.PREFID = d.id left join MBCountry e on e.ID = d.CNTRID left join MBTaxOffice b on cus.MBTaxOfficeID =b.ID left join MBProfession c on cus.MBProfessionID =c.ID where cus.new=1;";
                                    // The adapter opens and closes the mobile connection around
                                    // Fill, so the using blocks only dispose of it.
                                    using (SqlDataAdapter dataAdapter = new SqlDataAdapter(Offercmd))
                                    {
                                        dataAdapter.Fill(NewCustomer);
                                    }
                                }
                            }

                            HashSet<string> sentCustomers = new HashSet<string>();
                            foreach (DataRow customer in NewCustomer.Rows)
                            {
                                // HashSet.Add returns false for an ID already seen, which skips
                                // the later rows of the same customer. For example, a customer
                                // with three addresses gives three rows but is sent once.
                                if (!sentCustomers.Add(customer["CustID"].ToString()))
                                    continue;
                                // Both tables are filled from the mobile database for this one
                                // customer and then wrapped in a DataSet for CreateCustomer.
                                DataTable NewCustRow = new DataTable();
                                DataTable NewAddressRow = new DataTable();
                                // One connection serves both reads, and each adapter opens and
                                // closes it around its own Fill.
                                using (SqlConnection afieldCn = new Connection().MobileConnection())
                                {
                                    using (SqlCommand Offercmd = new SqlCommand())
                                    {
                                        Offercmd.Connection = afieldCn;
                                        // TAXLEVEL is sent one higher than it is stored. For
                                        // example, a stored 0 is sent as 1 and a stored 2 as 3.
                                        Offercmd.CommandText = "Select cus.ID as CustID,cus.CODE,cus.CODE1,cus.NAME,cus.TAXCODE,cus.NOTES,cus.TAXLEVEL+1 as TAXLEVEL,MBTaxOffice.BOID as TXOCODE,MBProfession.BOID as PRFID FROM CUS left join mbtaxoffice on mbtaxoffice.ID=MBTaxOfficeID left join MBProfession on MBProfession.ID=MBProfessionID WHERE cus.ID=@ID";
                                        Offercmd.Parameters.Add(new SqlParameter("@ID", customer["CustID"].ToString()));
                                        using (SqlDataAdapter dataAdapter = new SqlDataAdapter(Offercmd))
                                        {
                                            // The LEFT JOINs return NULL for TXOCODE and PRFID
                                            // when the customer has no tax office or profession,
                                            // so the row is still read.
                                            dataAdapter.Fill(NewCustRow);
                                        }

                                        // The table names Customer and Address are set after
                                        // filling because the dataset passed to CreateCustomer is
                                        // built from tables with these names.
                                        NewCustRow.TableName = "Customer";
                                    }
                                    using (SqlCommand Offercmd = new SqlCommand())
                                    {
                                        Offercmd.Connection = afieldCn;
                                        // This read picks up every ADR row of the customer,
                                        // including addresses that already have a BOID, and all of
                                        // them go to CreateCustomer.
                                        Offercmd.CommandText = "Select ADR.CODE,ADR.ADDRESS,ADR.NOTES,ADR.ZIP,ADR.AREA,ADR.TEL,ADR.TEL1,ADR.FAX,ADR.EMAIL,ADR.WEB,ADR.MAINADDRESS,ADR.StreetNumber,ADR.BranchNumber,MBCITY.DESCRIPTION as CITY FROM ADR left join MBCITY on adr.MBCity =MBCITY.ID WHERE CUSID=@ID";
                                        Offercmd.Parameters.Add(new SqlParameter("@ID", customer["CustID"].ToString()));
                                        using (SqlDataAdapter dataAdapter = new SqlDataAdapter(Offercmd))
                                        {
                                            dataAdapter.Fill(NewAddressRow);
                                        }

                                        NewAddressRow.TableName = "Address";
                                    }
                                }

                                // This inner try covers one customer. A failed create or
                                // write-back is logged, and the loop goes on to the next customer.
                                try
                                {
                                    DataSet NewCustDs = new DataSet();
                                    // Adding the tables sets their DataSet membership, and they
                                    // keep the names Customer and Address given above.
                                    NewCustDs.Tables.Add(NewCustRow);
                                    NewCustDs.Tables.Add(NewAddressRow);
                                    var selreRa = new SelreRa.Entities();
                                    // Rows[0] of SENConnection must exist, or this line throws.
                                    // The customer is then logged as a send failure and, since NEW
                                    // stays 1, is retried on the next run.
                                    DataRow sqlRow = ReadXml.Connection.Tables["SENConnection"].Rows[0];

                                    DataTable GalaxyRow = ReadXml.Galaxy;
                                    // The login and currency come from the first rows of the
                                    // SENConnection and Galaxy settings. A result greater than
                                    // zero is taken as the new back-office customer ID.
                                    long CusBOID = selreRa.CreateCustomer(NewCustDs, sqlRow["Username"].ToString(), sqlRow["Password"].ToString(), GalaxyRow.Rows[0]["CurrencyID"].ToString());
                                    if (CusBOID > 0)
                                    {
                                        // The customer row is updated before its addresses. If an
                                        // address lookup below throws, NEW is already 0, so the
                                        // customer is not sent again and only those address BOIDs
                                        // stay unset.
                                        using (SqlConnection dashCn = new Connection().MobileConnection())
                                        {
                                            using (SqlCommand updateStock = new SqlCommand())
                                            {
                                                updateStock.Connection = dashCn;
                                                // Setting NEW = 0 together with the returned BOID
                                                // stops this customer from being sent again. If
                                                // CreateCustomer returns 0 or less, the flag stays
                                                // set and the customer is retried on the next run.
                                                updateStock.CommandText = "UPDATE CUS set BOID=@BOID,NEW=0 WHERE ID=@ID";
                                                updateStock.Parameters.Add(new SqlParameter("@ID", customer["CustID"].ToString()));
                                                // The returned back-office ID becomes the customer's
                                                // BOID, which the receive stage then uses to match
                                                // this customer on later runs.
                                                updateStock.Parameters.Add(new SqlParameter("@BOID", CusBOID));
                                                dashCn.Open();
                                                updateStock.ExecuteNonQuery();
                                                dashCn.Close();
                                            }
                                        }
                                        // The loop goes over the addresses as they were read
                                        // before CreateCustomer, with one Oracle lookup and one
                                        // possible mobile update for each row.
                                        foreach (DataRow address in NewAddressRow.Rows)
                                        {
                                        var AdrBOID = "";
                                        using (Oracle.ManagedDataAccess.Client.OracleConnection con = new Connection().BackOfficeOraConnection())
                                        {
                                            using (Oracle.ManagedDataAccess.Client.OracleCommand DataCommand = new Oracle.ManagedDataAccess.Client.OracleCommand())
                                            {
                                                // Each address ID is looked up through the customer's
                                                // LEEID and the address code, which CreateCustomer
                                                // sent as ADRCODE. An address with no code takes the
                                                // first ADRID of the customer. The code is bound once
                                                // for each of its two placeholders.
                                                DataCommand.Connection = con; DataCommand.CommandText = "SELECT ADRID FROM ADR WHERE LEEID=(SELECT LEEID FROM CUS WHERE TRAID=:TRAID) AND (:ADRCODE IS NULL OR ADRCODE=:ADRCODE)";
                                                // CusBOID, the ID just returned by CreateCustomer,
                                                // is used as TRAID to find the customer's LEEID in
                                                // the back office.
                                                DataCommand.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@TRAID", CusBOID));
                                                DataCommand.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@ADRCODE", address["CODE"].ToString()));
                                                DataCommand.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@ADRCODE", address["CODE"].ToString()));
                                                con.Open();
                                                // ExecuteScalar returns only the first column of the
                                                // first row, so when several addresses match, only
                                                // one ADRID is taken.
                                                object adrResult = DataCommand.ExecuteScalar();
                                                // No matching address gives null, which becomes an
                                                // empty string. That skips the address update below.
                                                AdrBOID = adrResult == null ? "" : adrResult.ToString();
                                                con.Close();
                                            }
                                        }
                                        // An empty AdrBOID means no back-office address matched,
                                        // so this address keeps its current BOID.
                                        if (!string.IsNullOrEmpty(AdrBOID))
                                        {
                                            using (SqlConnection dashCn = new Connection().MobileConnection())
                                            {
                                                using (SqlCommand updateStock = new SqlCommand())
                                                {
                                                    updateStock.Connection = dashCn;
                                                    // Each ADR row of this customer receives the
                                                    // back-office address ID found for its code.
                                                    updateStock.CommandText = "UPDATE ADR set BOID=@BOID WHERE CUSID=@ID AND ISNULL(CODE,'')=@CODE";
                                                    updateStock.Parameters.Add(new SqlParameter("@ID", customer["CustID"].ToString()));
                                                    updateStock.Parameters.Add(new SqlParameter("@BOID", AdrBOID));
                                                    // The ISNULL in the WHERE clause makes a NULL CODE
                                                    // equal to the empty string that ToString gives for
                                                    // DBNull, so addresses with no code still match. All
                                                    // codeless addresses of the customer then receive
                                                    // the same ADRID.
                                                    updateStock.Parameters.Add(new SqlParameter("@CODE", address["CODE"].ToString()));
                                                    dashCn.Open();
                                                    // One update per address row means that addresses
                                                    // sharing a code receive the same BOID, and later
                                                    // rows overwrite earlier ones.
                                                    updateStock.ExecuteNonQuery();
                                                    dashCn.Close();
                                                }
                                            }
                                        }
                                        }
                                    }

                                }
                                catch (Exception e)
                                {
                                    Console.WriteLine(e);
                                    // The failure is logged under Send Customer, which separates
                                    // it from receive-stage failures logged under Get Sync
                                    // Customer.
                                    SetError.NewError("Send Customer", e.ToString() ?? "", e.Message);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e);
                            // This outer catch handles failures before the per-customer loop, such
                            // as the NewCustomer read. In that case no customer is sent in this
                            // run.
                            SetError.NewError("Send Customer", e.ToString() ?? "", e.Message);
                        }

                        #endregion
                    });

                    // The flag is reset here only after the task has finished, so any run still in
                    // progress keeps blocking new calls.
                    isCusBusy = false;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                // This handler is reached only by exceptions thrown outside the Task.Run body's
                // own catches, or by the code around the await.
                SetError.NewError("SyncCustomer", e, e.Message);
                // The flag is reset here as well, so an exception thrown outside the inner catches
                // does not leave the job permanently marked busy.
                isCusBusy = false;
            }
        }
        #endregion
    }
}
