/*
 * Copies lookup rows into the MBLookUp table of the mobile database, resolves IDs and BOIDs from
 * it and from other tables, and adds item quantities to WST balances. Every statement opens its
 * own connection from Connections.Connection().MobileConnection(), and nothing runs inside a
 * transaction, so statements that have already run stay committed if a later one fails. UpdateWST
 * reads credit/debit flags from the tts rows linked to one wdot row, then uses those flags to
 * decide which WST counters each item row increments. The two getters log failures through
 * SetError.NewError and return DBNull.Value; UpdateWST logs and rethrows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;

namespace TalriRel.Functions
{
    partial class SENSynchronisation
    {
        /// <summary>
        /// Upserts each row of dtLookUp into MBLookUp, keyed by SOURCETABLE, TABLEORDER and BOID.
        /// It counts matches first, then runs either an UPDATE or an INSERT for that row. The rows
        /// need every column read below, or the indexer throws. There is no catch, so an exception
        /// stops the loop and leaves earlier rows already written.
        /// </summary>
        public static void SyncLookUpTable(DataTable dtLookUp)
        {
            foreach (DataRow drLookUp in dtLookUp.Rows)
            {
                bool sourceExist = false;
                using (SqlConnection conn = new Connections.Connection().MobileConnection())
                {
                    SqlCommand command = new SqlCommand()
                    {
                        Connection = conn,
                        CommandText = "Select count(1) from MBLookUp where  SOURCETABLE= @SOURCETABLE AND TABLEORDER=@TABLEORDER AND BOID=@BOID;"
                    };
                    command.Parameters.Add(new SqlParameter("@SOURCETABLE", drLookUp["SOURCETABLE"]));
                    command.Parameters.Add(new SqlParameter("@TABLEORDER", drLookUp["TABLEORDER"]));
                    command.Parameters.Add(new SqlParameter("@BOID", drLookUp["BOID"]));
                    conn.Open();
                    // count(1) returns an int, so the direct cast holds; any count above zero
                    // selects the update branch.
                    sourceExist = (int)command.ExecuteScalar() > 0;
                    conn.Close();
                }
                if (sourceExist)
                {
                    using (SqlConnection conn = new Connections.Connection().MobileConnection())
                    {
                        SqlCommand command = new SqlCommand()
                        {
                            Connection = conn,
                            CommandText = "UPDATE MBLookUp SET [CODE] = @CODE, [DESCRIPTION] = @DESCRIPTION, [CODE1] = @CODE1, [DESCRIPTION1] = @DESCRIPTION1, [NUMBER0] = @NUMBER0, [NUMBER1]=@NUMBER1, [DATE0]=@DATE0, [DATE1]=@DATE1, [BOOL]=@BOOL WHERE [SOURCETABLE]= @SOURCETABLE AND [TABLEORDER]=@TABLEORDER AND [BOID] = @BOID;"
                        };
                        // Blank text becomes SQL NULL: "" or "   " is sent as DBNull. A DBNull in
                        // the source also becomes "" through ToString(), so NULLs stay NULL.
                        command.Parameters.Add(new SqlParameter("@CODE", string.IsNullOrWhiteSpace(drLookUp["CODE"].ToString()) ? (object)DBNull.Value : drLookUp["CODE"].ToString()));
                        command.Parameters.Add(new SqlParameter("@DESCRIPTION", string.IsNullOrWhiteSpace(drLookUp["DESCRIPTION"].ToString()) ? (object)DBNull.Value : drLookUp["DESCRIPTION"].ToString()));
                        command.Parameters.Add(new SqlParameter("@CODE1", string.IsNullOrWhiteSpace(drLookUp["CODE1"].ToString()) ? (object)DBNull.Value : drLookUp["CODE1"].ToString()));
                        command.Parameters.Add(new SqlParameter("@DESCRIPTION1", string.IsNullOrWhiteSpace(drLookUp["DESCRIPTION1"].ToString()) ? (object)DBNull.Value : drLookUp["DESCRIPTION1"].ToString()));
                        // In the update branch, numbers and dates are sent as text, and SQL Server
                        // converts them to the column types. The insert branch parses numbers on
                        // the client instead.
                        command.Parameters.Add(new SqlParameter("@NUMBER0", string.IsNullOrWhiteSpace(drLookUp["NUMBER0"].ToString()) ? (object)DBNull.Value : drLookUp["NUMBER0"].ToString()));
                        command.Parameters.Add(new SqlParameter("@NUMBER1", string.IsNullOrWhiteSpace(drLookUp["NUMBER1"].ToString()) ? (object)DBNull.Value : drLookUp["NUMBER1"].ToString()));
                        command.Parameters.Add(new SqlParameter("@DATE0", string.IsNullOrWhiteSpace(drLookUp["DATE0"].ToString()) ? (object)DBNull.Value : drLookUp["DATE0"].ToString()));
                        command.Parameters.Add(new SqlParameter("@DATE1", string.IsNullOrWhiteSpace(drLookUp["DATE1"].ToString()) ? (object)DBNull.Value : drLookUp["DATE1"].ToString()));
                        // BOOL is passed through unchanged, including DBNull, with no
                        // blank-to-NULL step.
                        command.Parameters.Add(new SqlParameter("@BOOL", drLookUp["BOOL"]));
                        command.Parameters.Add(new SqlParameter("@SOURCETABLE", drLookUp["SOURCETABLE"]));
                        command.Parameters.Add(new SqlParameter("@TABLEORDER", drLookUp["TABLEORDER"]));
                        command.Parameters.Add(new SqlParameter("@BOID", drLookUp["BOID"]));
                        conn.Open();
                        command.ExecuteNonQuery();
                        conn.Close();
                        // Skips the INSERT below for rows that already exist. The using block
                        // still disposes the connection when continue leaves it.
                        continue;
                    }
                }
                // Reached only when the count found no row with this key.
                using (SqlConnection conn = new Connections.Connection().MobileConnection())
                {
                    // The INSERT has no column list, so it depends on MBLookUp's physical column
                    // order: a new ID from NEWID(), then SOURCETABLE through BOID as listed. The
                    // parameters are added in a different order than the text, which is fine
                    // because SqlClient binds them by name.
                    SqlCommand command = new SqlCommand()
                    {
                        Connection = conn,
                        CommandText = "INSERT INTO MBLookUp  VALUES (NEWID(), @SOURCETABLE, @TABLEORDER, @CODE, @DESCRIPTION, @CODE1, @DESCRIPTION1, @NUMBER0, @NUMBER1, @DATE0, @DATE1, @BOOL, @BOID);"
                    };
                    command.Parameters.Add(new SqlParameter("@CODE", string.IsNullOrWhiteSpace(drLookUp["CODE"].ToString()) ? (object)DBNull.Value : drLookUp["CODE"].ToString()));
                    command.Parameters.Add(new SqlParameter("@DESCRIPTION", string.IsNullOrWhiteSpace(drLookUp["DESCRIPTION"].ToString()) ? (object)DBNull.Value : drLookUp["DESCRIPTION"].ToString()));
                    command.Parameters.Add(new SqlParameter("@CODE1", string.IsNullOrWhiteSpace(drLookUp["CODE1"].ToString()) ? (object)DBNull.Value : drLookUp["CODE1"].ToString()));
                    command.Parameters.Add(new SqlParameter("@DESCRIPTION1", string.IsNullOrWhiteSpace(drLookUp["DESCRIPTION1"].ToString()) ? (object)DBNull.Value : drLookUp["DESCRIPTION1"].ToString()));
                    // double.Parse uses the current culture, so a value such as "1,5" may parse
                    // differently by locale. Text that does not parse throws FormatException and
                    // ends the whole sync.
                    command.Parameters.Add(new SqlParameter("@NUMBER0", string.IsNullOrWhiteSpace(drLookUp["NUMBER0"].ToString()) ? (object)DBNull.Value : (object)double.Parse(drLookUp["NUMBER0"].ToString())));
                    command.Parameters.Add(new SqlParameter("@NUMBER1", string.IsNullOrWhiteSpace(drLookUp["NUMBER1"].ToString()) ? (object)DBNull.Value : (object)double.Parse(drLookUp["NUMBER1"].ToString())));
                    command.Parameters.Add(new SqlParameter("@DATE0", string.IsNullOrWhiteSpace(drLookUp["DATE0"].ToString()) ? (object)DBNull.Value : drLookUp["DATE0"].ToString()));
                    command.Parameters.Add(new SqlParameter("@DATE1", string.IsNullOrWhiteSpace(drLookUp["DATE1"].ToString()) ? (object)DBNull.Value : drLookUp["DATE1"].ToString()));
                    command.Parameters.Add(new SqlParameter("@BOOL", drLookUp["BOOL"]));
                    command.Parameters.Add(new SqlParameter("@SOURCETABLE", drLookUp["SOURCETABLE"]));
                    command.Parameters.Add(new SqlParameter("@TABLEORDER", drLookUp["TABLEORDER"]));
                    command.Parameters.Add(new SqlParameter("@BOID", drLookUp["BOID"]));
                    conn.Open();
                    command.ExecuteNonQuery();
                    conn.Close();
                }
            }
        }
        /// <summary>
        /// Returns the ID of the MBLookUp row with the given key. ExecuteScalar gives the first
        /// column of the first row, so if several rows match, one is picked without any defined
        /// order.
        /// </summary>
        public static object GetLooUpID(string Table, int Order, string BOID)
        {
            try
            {
                using (SqlConnection conn = new Connections.Connection().MobileConnection())
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = conn;
                    command.CommandText = "Select ID From MBLOOKUP Where SOURCETABLE =@SOURCETABLE and TABLEORDER = @TABLEORDER and BOID=@BOID;";
                    command.Parameters.Add(new SqlParameter("@SOURCETABLE", Table));
                    command.Parameters.Add(new SqlParameter("@TABLEORDER", Order));
                    command.Parameters.Add(new SqlParameter("@BOID", BOID));
                    conn.Open();
                    object ObjResult = null;
                    ObjResult = command.ExecuteScalar();
                    // With no matching row, ExecuteScalar returns null. It is mapped to
                    // DBNull.Value so that "not found" and "error" look the same to callers.
                    if (ObjResult == null)
                        ObjResult = DBNull.Value;
                    conn.Close();
                    return ObjResult;
                }
            }
            catch (Exception ex)
            {
                // Failures are written both to the console and through SetError, and the caller
                // gets DBNull.Value instead of an exception.
                Console.WriteLine(ex);
                SetError.NewError("GetLooUpID", ex, ex.Message);
                return DBNull.Value;
            }
        }
        /// <summary>
        /// Returns the BOID of the row whose ID matches, from a table named at run time. Not found
        /// and failure both yield DBNull.Value.
        /// </summary>
        public static object getBOID(string Table, object ID)
        {
            try
            {
                // A table name cannot be a SQL parameter, so it is checked before being
                // concatenated. The pattern allows one identifier or schema.identifier:
                // "dbo.Items" passes, "Items;--" and "" fail. A null name is tested as "" and
                // fails. The ArgumentException is caught below, so callers still just get
                // DBNull.Value.
                if (!Regex.IsMatch(Table ?? string.Empty, @"^[A-Za-z_][A-Za-z0-9_]*(\.[A-Za-z_][A-Za-z0-9_]*)?$"))
                    throw new ArgumentException("Invalid table name");
                using (SqlConnection conn = new Connections.Connection().MobileConnection())
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = conn;
                    // Only the table name is built into the text; the ID value stays a parameter.
                    command.CommandText = "Select BOID From " + Table + " Where ID=@ID;";
                    command.Parameters.Add(new SqlParameter("@ID", ID));
                    conn.Open();
                    object ObjResult = null;
                    ObjResult = command.ExecuteScalar();
                    if (ObjResult == null)
                        ObjResult = DBNull.Value;
                    conn.Close();
                    return ObjResult;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // The log message carries the table and ID so a failed lookup can be traced to its
                // input.
                SetError.NewError("getBOID", ex, ex.Message + " " + Table + " " + ID);
                return DBNull.Value;
            }
        }
        /// <summary>
        /// For each item row, ensures a WST row exists for WSTOID and adds ITEMS to its ICredit
        /// and/or IDebit, as chosen by the flags of the tts row linked through wdot.ttsid. It
        /// repeats this for WSTOID2 using the tts row linked through wdot.ttsid2.
        /// </summary>
        public static void UpdateWST(DataTable items,string WarID,string WDotID)
        {
            try
            {
                DataTable DtWartsCredits = new DataTable();
                DataTable DtWartsDebits = new DataTable();
                DataTable DtWtc = new DataTable();
                using (SqlConnection SqlConn = new Connections.Connection().MobileConnection())
                {
                    SqlCommand SqlCom = new SqlCommand();
                    SqlCom.Connection = SqlConn;
                    // If WDotID matches no wdot row, or ttsid points at no tts row, the subquery
                    // yields NULL and DtWartsCredits stays empty. The first item with a WSTOID
                    // then throws when it reads Rows[0].
                    SqlCom.CommandText = "Select CREDIT,DEBIT,VCREDIT,VDEBIT,COSTPRICE " +
                        "From tts where id=(Select ttsid from wdot where id=@wdotid)";
                    SqlCom.Parameters.Add(new SqlParameter("@wdotid", WDotID));
                    using (SqlDataAdapter sqlDA = new SqlDataAdapter(SqlCom))
                    {
                        // Fill opens and closes the connection itself, so no Open call is needed
                        // here.
                        sqlDA.Fill(DtWartsCredits);
                    }
                }
               
                using (SqlConnection SqlConn = new Connections.Connection().MobileConnection())
                {
                    SqlCommand SqlCom = new SqlCommand();
                    SqlCom.Connection = SqlConn;
                    // Same query through ttsid2. An empty result here is allowed and only turns
                    // off the second leg further down.
                    SqlCom.CommandText = "Select CREDIT,DEBIT,VCREDIT,VDEBIT,COSTPRICE " +
                        "From tts where id=(Select ttsid2 from wdot where id=@wdotid)";
                    SqlCom.Parameters.Add(new SqlParameter("@wdotid", WDotID));
                    using (SqlDataAdapter sqlDA = new SqlDataAdapter(SqlCom))
                    {
                        sqlDA.Fill(DtWartsDebits);
                    }
                }

                using (SqlConnection SqlConn = new Connections.Connection().MobileConnection())
                {
                    SqlCommand SqlCom = new SqlCommand();
                    SqlCom.Connection = SqlConn;
                    SqlCom.CommandText = "Select  CREDIT,DEBIT " +
                        "From ttc where id=(Select ttcid from wdot where id=@wdotid)";
                    SqlCom.Parameters.Add(new SqlParameter("@wdotid", WDotID));
                    using (SqlDataAdapter sqlDA = new SqlDataAdapter(SqlCom))
                    {
                        sqlDA.Fill(DtWtc);
                    }
                }
                
                foreach (DataRow item in items.Rows)
                {
                    // Items whose WSTOID is empty or DBNull are skipped completely, including
                    // their WSTOID2.
                    if (!string.IsNullOrEmpty(item["WSTOID"].ToString()))
                    {
                        int count = 0;
                        using (SqlConnection SqlConn = new Connections.Connection().MobileConnection())
                        {
                            SqlCommand SqlCom = new SqlCommand();
                            SqlCom.Connection = SqlConn;
                            SqlCom.CommandText = "Select count(1) from WST where wstoid=@wstoid";
                            SqlCom.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID"].ToString()));
                            SqlConn.Open();
                            // The scalar goes through ToString and int.Parse, so any numeric type
                            // the driver returns is accepted.
                            count = int.Parse(SqlCom.ExecuteScalar().ToString());
                            SqlConn.Close();
                        }
                        // Creates a zero-balance row first, because the UPDATEs below would change
                        // nothing if no row existed.
                        if (count == 0)
                        {
                            using (SqlConnection SqlConn = new Connections.Connection().MobileConnection())
                            {
                                SqlCommand SqlCom = new SqlCommand();
                                SqlCom.Connection = SqlConn;
                                SqlCom.CommandText = "insert into WST (WStoid,ICredit,IDebit,VCredit,VDebit) values (@wstoid,0,0,0,0)";
                                SqlCom.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID"].ToString()));
                                SqlConn.Open();
                                SqlCom.ExecuteNonQuery();
                                count++;
                                SqlConn.Close();
                            }
                        }
                        // The flag is parsed from text, so a bit column gives "True" or "False". A
                        // NULL flag gives "", and bool.Parse then throws FormatException. Only the
                        // first row of the result is used.
                        if(bool.Parse(DtWartsCredits.Rows[0]["CREDIT"].ToString()))
                        {
                            using (SqlConnection SqlConn = new Connections.Connection().MobileConnection())
                            {
                                SqlCommand SqlCom = new SqlCommand();
                                SqlCom.Connection = SqlConn;
                                SqlCom.CommandText = "update WST set ICredit=ICredit+@icredit where wstoid=@wstoid";
                                SqlCom.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID"].ToString()));
                                // ITEMS is sent as text and added to the stored counter on the
                                // server.
                                SqlCom.Parameters.Add(new SqlParameter("@icredit", item["ITEMS"].ToString()));
                                SqlConn.Open();
                                SqlCom.ExecuteNonQuery();
                                SqlConn.Close();
                            }
                        }
                        // CREDIT and DEBIT are checked separately. If both are true, the same
                        // ITEMS value goes into ICredit and IDebit; if neither is true, only the
                        // empty row from above remains.
                        if (bool.Parse(DtWartsCredits.Rows[0]["DEBIT"].ToString()))
                        {
                            using (SqlConnection SqlConn = new Connections.Connection().MobileConnection())
                            {
                                SqlCommand SqlCom = new SqlCommand();
                                SqlCom.Connection = SqlConn;
                                SqlCom.CommandText = "update WST set IDebit=IDebit+@idebit where wstoid=@wstoid";
                                SqlCom.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID"].ToString()));
                                SqlCom.Parameters.Add(new SqlParameter("@idebit", item["ITEMS"].ToString()));
                                SqlConn.Open();
                                SqlCom.ExecuteNonQuery();
                                SqlConn.Close();
                            }
                        }
                        // The second leg runs only when ttsid2 resolved to a tts row and the item
                        // has a WSTOID2.
                        if (DtWartsDebits.Rows.Count > 0)
                        {
                            int count2 = 0;
                            if (!string.IsNullOrEmpty(item["WSTOID2"].ToString()))
                            {
                                using (SqlConnection SqlConn = new Connections.Connection().MobileConnection())
                                {
                                    SqlCommand SqlCom = new SqlCommand();
                                    SqlCom.Connection = SqlConn;
                                    SqlCom.CommandText = "Select count(1) from WST where wstoid=@wstoid";
                                    SqlCom.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID2"].ToString()));
                                    SqlConn.Open();
                                    // Same existence check as for WSTOID, applied to the second
                                    // stock id.
                                    count2 = int.Parse(SqlCom.ExecuteScalar().ToString());
                                    SqlConn.Close();
                                }
                                if (count2 == 0)
                                {
                                    using (SqlConnection SqlConn = new Connections.Connection().MobileConnection())
                                    {
                                        SqlCommand SqlCom = new SqlCommand();
                                        SqlCom.Connection = SqlConn;
                                        SqlCom.CommandText = "insert into WST (WStoid,ICredit,IDebit,VCredit,VDebit) values (@wstoid,0,0,0,0)";
                                        SqlCom.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID2"].ToString()));
                                        SqlConn.Open();
                                        SqlCom.ExecuteNonQuery();
                                        count2++;
                                        SqlConn.Close();
                                    }
                                }
                                // Here DEBIT is checked before CREDIT, the reverse of the first
                                // leg. The two updates do not depend on each other, so the order
                                // does not change the result.
                                if (bool.Parse(DtWartsDebits.Rows[0]["DEBIT"].ToString()))
                                {
                                    using (SqlConnection SqlConn = new Connections.Connection().MobileConnection())
                                    {
                                        SqlCommand SqlCom = new SqlCommand();
                                        SqlCom.Connection = SqlConn;
                                        SqlCom.CommandText = "update WST set IDebit=IDebit+@idebit where wstoid=@wstoid";
                                        SqlCom.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID2"].ToString()));
                                        SqlCom.Parameters.Add(new SqlParameter("@idebit", item["ITEMS"].ToString()));
                                        SqlConn.Open();
                                        SqlCom.ExecuteNonQuery();
                                        SqlConn.Close();
                                    }
                                }
                                if (bool.Parse(DtWartsDebits.Rows[0]["CREDIT"].ToString()))
                                {
                                    using (SqlConnection SqlConn = new Connections.Connection().MobileConnection())
                                    {
                                        SqlCommand SqlCom = new SqlCommand();
                                        SqlCom.Connection = SqlConn;
                                        SqlCom.CommandText = "update WST set ICredit=ICredit+@icredit where wstoid=@wstoid";
                                        SqlCom.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID2"].ToString()));
                                        SqlCom.Parameters.Add(new SqlParameter("@icredit", item["ITEMS"].ToString()));
                                        SqlConn.Open();
                                        SqlCom.ExecuteNonQuery();
                                        SqlConn.Close();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // Logs the error and then rethrows with the original stack. Any WST changes made
                // before the failure stay, because each statement committed on its own connection.
                Console.WriteLine(ex);
                SetError.NewError("UpdateWST", ex, ex.Message);
                throw;
            }
        }
    }
}
