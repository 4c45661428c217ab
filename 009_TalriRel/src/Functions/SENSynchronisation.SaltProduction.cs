/*
 * Copies documents staged in the back-office Oracle table zw_temppsdoc with sent=1 into the mobile
 * SQL Server database, one document at a time, on a background task. For each staged row it counts
 * doc rows with the same BOID to choose between insert and update, writes the header and takes
 * back its ID, deletes that document's dod lines, then reloads the lines from z_ps_vw_tempdod and
 * inserts them. Last, it deletes the staged row in Oracle. The static flag
 * isSyncDocSaltProductionBusy, shared across the partial class, keeps a second call from starting
 * while a run is active. Each step uses its own connection, and errors are logged through
 * SetError.NewError.
 */
using System;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using System.Data.SqlClient;
using Oracle.ManagedDataAccess.Client;
using System.Threading.Tasks;

namespace TalriRel.Functions
{
    partial class SENSynchronisation
    {

        /// <summary>
        /// Callers cannot await this method because it returns void. Control goes back to the
        /// caller at the first await, and the work continues on a thread-pool task. A call made
        /// while the busy flag is set does nothing.
        /// </summary>
        public static async void SyncDocSaltProduction()
        {
            try
            {


                // The flag is cleared only inside the task, either after all staged rows are
                // processed or when reading the staging table fails. A call arriving in between is
                // skipped rather than queued.
                if (!isSyncDocSaltProductionBusy)
                {
                    isSyncDocSaltProductionBusy = true;

                    // Task.Run moves the blocking database calls off the calling thread.
                    // Exceptions raised inside the lambda are caught by its own handlers, so this
                    // await normally completes without throwing.
                    await System.Threading.Tasks.Task.Run(() =>
                    {
                        try
                        {
                            // The staged headers are read into memory in one fill before any
                            // writes. Rows added to zw_temppsdoc during this run are picked up
                            // only by a later call.
                            DataTable dt = new DataTable();

                            using (Oracle.ManagedDataAccess.Client.OracleConnection Oraconn = new Connections.Connection().BackOfficeOraConnection())
                            {
                                Oracle.ManagedDataAccess.Client.OracleCommand cmd = new Oracle.ManagedDataAccess.Client.OracleCommand();

                                cmd.Connection = Oraconn;
                                // Only rows flagged sent=1 are taken. A row stays here until its
                                // final delete succeeds, which is what brings a failed document
                                // back on the next run.
                                cmd.CommandText = @"Select * from zw_temppsdoc where sent=1";

                                using (OracleDataAdapter da = new OracleDataAdapter(cmd))
                                {
                                    // DataAdapter.Fill opens a closed connection itself and closes
                                    // it again afterwards, which is why no explicit Open appears
                                    // here.
                                    da.Fill(dt);
                                }
                            }


                            // Each staged header is handled inside its own try, so an exception on
                            // one document is logged and the loop moves on to the next instead of
                            // ending the run.
                            foreach (DataRow dr in dt.Rows)
                            {
                                int drcount = 0;
                                String DOCID = "";
                                string q = "";

                                try
                                {
                                    using (SqlConnection conn = new Connections.Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();

                                        cmd.Connection = conn;
                                        using (SqlCommand findcmd = cmd)
                                        {
                                            // BOID links a mobile doc row to its staged
                                            // back-office row. A count of 0 means the document has
                                            // not been synced yet; any other count means it exists
                                            // and will be updated.
                                            findcmd.CommandText = @"Select count(1) from doc where boid=@boid";
                                            findcmd.Parameters.Add(new SqlParameter("@boid", dr["BOID"].ToString()));



                                            conn.Open();
                                            // ExecuteScalar returns the count as a boxed int,
                                            // which is turned into a string and parsed back, so
                                            // drcount is 0 or a positive number.
                                            drcount = int.Parse(findcmd.ExecuteScalar().ToString());
                                            conn.Close();
                                        }

                                    }

                                    // Both statements return the mobile ID through OUTPUT
                                    // INSERTED.ID, so DOCID is filled the same way in either case.
                                    // The update's SET list leaves out STATUS and BOID, so a
                                    // resync keeps the existing status, and @STATUS takes effect
                                    // only on insert.
                                    if (drcount == 0)
                                        q = @"Insert into doc (DOTID,CUSID,MBSupplierID,TAXLEVEL,SLMID,ADRID,MBSupplierSiteID,WARID,WARID2,SHIID,MBShippingMethodID,PAYID,NOTES,TOTALVALUE,TOTALDISCOUNT,CDATE,SERID,SERNUMBER,DELETED,BSERIAL,BSERNUMBER,BDATE,SHIPMENTDATE,SENT,STATUS,BDOCTYPE,PDOCID,DESCRIPTION,COUNTNUM,STRING0,STRING1,STRING2,NUMBER0,NUMBER1,NUMBER2,DATE0,DATE1,DATE2,BOOL0,BOOL1,BOOL2,LOOKUP0,LOOKUP1,LOOKUP2,ISPRINT,ISEMAIL,BOID,MBDiscountPercentage,BOCODE) OUTPUT INSERTED.ID values(@DOTID,@CUSID,@MBSupplierID,@TAXLEVEL,@SLMID,@ADRID,@MBSupplierSiteID,@WARID,@WARID2,@SHIID,@MBShippingMethodID,@PAYID,@NOTES,@TOTALVALUE,@TOTALDISCOUNT,@CDATE,@SERID,@SERNUMBER,@DELETED,@BSERIAL,@BSERNUMBER,@BDATE,@SHIPMENTDATE,@SENT,@STATUS,@BDOCTYPE,@PDOCID,@DESCRIPTION,@COUNTNUM,@STRING0,@STRING1,@STRING2,@NUMBER0,@NUMBER1,@NUMBER2,@DATE0,@DATE1,@DATE2,@BOOL0,@BOOL1,@BOOL2,@LOOKUP0,@LOOKUP1,@LOOKUP2,@ISPRINT,@ISEMAIL,@BOID,@MBDiscountPercentage,@BOCODE) ";
                                    else
                                        q = @"Update doc set DOTID=@DOTID,CUSID=@CUSID,MBSupplierID=@MBSupplierID,TAXLEVEL=@TAXLEVEL,SLMID=@SLMID,ADRID=@ADRID,MBSupplierSiteID=@MBSupplierSiteID,WARID=@WARID,WARID2=@WARID2,SHIID=@SHIID,MBShippingMethodID=@MBShippingMethodID,PAYID=@PAYID,NOTES=@NOTES,TOTALVALUE=@TOTALVALUE,TOTALDISCOUNT=@TOTALDISCOUNT,CDATE=@CDATE,SERID=@SERID,SERNUMBER=@SERNUMBER,DELETED=@DELETED,BSERIAL=@BSERIAL,BSERNUMBER=@BSERNUMBER,BDATE=@BDATE,SHIPMENTDATE=@SHIPMENTDATE,SENT=@SENT,BDOCTYPE=@BDOCTYPE,PDOCID=@PDOCID,DESCRIPTION=@DESCRIPTION,COUNTNUM=@COUNTNUM,STRING0=@STRING0,STRING1=@STRING1,STRING2=@STRING2,NUMBER0=@NUMBER0,NUMBER1=@NUMBER1,NUMBER2=@NUMBER2,DATE0=@DATE0,DATE1=@DATE1,DATE2=@DATE2,BOOL0=@BOOL0,BOOL1=@BOOL1,BOOL2=@BOOL2,LOOKUP0=@LOOKUP0,LOOKUP1=@LOOKUP1,LOOKUP2=@LOOKUP2,ISPRINT=@ISPRINT,ISEMAIL=@ISEMAIL,MBDiscountPercentage=@MBDiscountPercentage,BOCODE=@BOCODE OUTPUT INSERTED.ID where BOID=@BOID";



                                    using (SqlConnection conn = new Connections.Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();

                                        cmd.Connection = conn;
                                        using (SqlCommand addcmd = cmd)
                                        {
                                            addcmd.CommandText = q;

                                            // Every foreign key follows the same pattern. A blank
                                            // or whitespace-only back-office value becomes SQL
                                            // NULL; otherwise the value is passed to
                                            // CommonFunctions.getMOBID with a table key such as
                                            // "DOT" or "CUS", and its result is stored. WARID and
                                            // WARID2 both use the "WAR" key.
                                            addcmd.Parameters.Add(new SqlParameter("@DOTID", string.IsNullOrWhiteSpace(dr["DOTID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("DOT", dr["DOTID"].ToString())));
                                            addcmd.Parameters.Add(new SqlParameter("@CUSID", string.IsNullOrWhiteSpace(dr["CUSID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("CUS", dr["CUSID"].ToString())));
                                            addcmd.Parameters.Add(new SqlParameter("@MBSupplierID", string.IsNullOrWhiteSpace(dr["SupplierID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("mbsupplier", dr["SupplierID"].ToString())));
                                            // Numeric columns are turned into strings and then
                                            // parsed back under the current culture. For example,
                                            // a taxlevel of 2 becomes "2" and then the long 2,
                                            // while a blank value becomes NULL. A value that does
                                            // not parse throws, and the document is logged and
                                            // left staged.
                                            addcmd.Parameters.Add(new SqlParameter("@TAXLEVEL", string.IsNullOrWhiteSpace(dr["taxlevel"].ToString()) ? DBNull.Value : (object)long.Parse(dr["taxlevel"].ToString())));
                                            addcmd.Parameters.Add(new SqlParameter("@SLMID", string.IsNullOrWhiteSpace(dr["slmid"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("slm", dr["slmid"].ToString())));
                                            addcmd.Parameters.Add(new SqlParameter("@ADRID", string.IsNullOrWhiteSpace(dr["ADRID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("adr", dr["ADRID"].ToString())));
                                            addcmd.Parameters.Add(new SqlParameter("@MBSupplierSiteID", string.IsNullOrWhiteSpace(dr["MBSupplierSiteID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("MBSupplierSite", dr["MBSupplierSiteID"].ToString())));
                                            addcmd.Parameters.Add(new SqlParameter("@WARID", string.IsNullOrWhiteSpace(dr["WARID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("WAR", dr["WARID"].ToString())));
                                            addcmd.Parameters.Add(new SqlParameter("@WARID2", string.IsNullOrWhiteSpace(dr["WARID2"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("WAR", dr["WARID2"].ToString())));
                                            addcmd.Parameters.Add(new SqlParameter("@MBShippingMethodID", string.IsNullOrWhiteSpace(dr["MBShippingMethodID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("MBShippingMethod", dr["MBShippingMethodID"].ToString())));
                                            addcmd.Parameters.Add(new SqlParameter("@PAYID", string.IsNullOrWhiteSpace(dr["PAYID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("PAY", dr["PAYID"].ToString())));
                                            // A text column keeps its original string when it has
                                            // any non-space character. A value made only of spaces
                                            // is stored as NULL, not as the spaces.
                                            addcmd.Parameters.Add(new SqlParameter("@NOTES", (!string.IsNullOrWhiteSpace(dr["NOTES"].ToString()) ? (object)dr["NOTES"].ToString() : DBNull.Value)));
                                            addcmd.Parameters.Add(new SqlParameter("@TOTALVALUE", string.IsNullOrWhiteSpace(dr["TOTALVALUE"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr["TOTALVALUE"].ToString())));
                                            addcmd.Parameters.Add(new SqlParameter("@TOTALDISCOUNT", string.IsNullOrWhiteSpace(dr["TOTALDISCOUNT"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr["TOTALDISCOUNT"].ToString())));

                                            addcmd.Parameters.Add(new SqlParameter("@BDOCTYPE", (!string.IsNullOrWhiteSpace(dr["bdoctype"].ToString()) ? (object)dr["bdoctype"].ToString() : DBNull.Value)));
                                            // pdocid is stored as parsed, without going through
                                            // getMOBID, unlike the other ID columns.
                                            addcmd.Parameters.Add(new SqlParameter("@PDOCID", string.IsNullOrWhiteSpace(dr["pdocid"].ToString()) ? DBNull.Value : (object)long.Parse(dr["pdocid"].ToString())));

                                            // These header fields have fixed values instead of
                                            // values from the staged row: SERID, SERNUMBER, SHIID
                                            // and BDATE are NULL, DELETED is false, STATUS is "0"
                                            // and SENT is true.
                                            addcmd.Parameters.Add(new SqlParameter("@SERID", DBNull.Value));
                                            addcmd.Parameters.Add(new SqlParameter("@DELETED", false));
                                            addcmd.Parameters.Add(new SqlParameter("@STATUS", "0"));
                                            addcmd.Parameters.Add(new SqlParameter("@SENT", true));
                                            addcmd.Parameters.Add(new SqlParameter("@SERNUMBER", DBNull.Value));
                                            addcmd.Parameters.Add(new SqlParameter("@SHIID", DBNull.Value));
                                            addcmd.Parameters.Add(new SqlParameter("@BSERIAL", (!string.IsNullOrWhiteSpace(dr["BSERIAL"].ToString()) ? (object)dr["BSERIAL"].ToString() : DBNull.Value)));
                                            addcmd.Parameters.Add(new SqlParameter("@BSERNUMBER", (!string.IsNullOrWhiteSpace(dr["BSERNUMBER"].ToString()) ? (object)dr["BSERNUMBER"].ToString() : DBNull.Value)));
                                            // CDATE and SHIPMENTDATE come from the BODATE and
                                            // BOSHIPDATE columns. DateTime.Parse reads the string
                                            // form of the Oracle value under the current culture.
                                            addcmd.Parameters.Add(new SqlParameter("@CDATE", string.IsNullOrWhiteSpace(dr["BODATE"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr["BODATE"].ToString())));
                                            addcmd.Parameters.Add(new SqlParameter("@BDATE", DBNull.Value));
                                            addcmd.Parameters.Add(new SqlParameter("@SHIPMENTDATE", string.IsNullOrWhiteSpace(dr["BOSHIPDATE"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr["BOSHIPDATE"].ToString())));
                                            addcmd.Parameters.Add(new SqlParameter("@DESCRIPTION", (!string.IsNullOrWhiteSpace(dr["DESCRIPTION"].ToString()) ? (object)dr["DESCRIPTION"].ToString() : DBNull.Value)));
                                            addcmd.Parameters.Add(new SqlParameter("@COUNTNUM", (!string.IsNullOrWhiteSpace(dr["COUNTNUM"].ToString()) ? (object)dr["COUNTNUM"].ToString() : DBNull.Value)));
                                            addcmd.Parameters.Add(new SqlParameter("@STRING0", (!string.IsNullOrWhiteSpace(dr["String0"].ToString()) ? (object)dr["String0"].ToString() : DBNull.Value)));
                                            addcmd.Parameters.Add(new SqlParameter("@STRING1", (!string.IsNullOrWhiteSpace(dr["String1"].ToString()) ? (object)dr["String1"].ToString() : DBNull.Value)));
                                            addcmd.Parameters.Add(new SqlParameter("@STRING2", (!string.IsNullOrWhiteSpace(dr["String2"].ToString()) ? (object)dr["String2"].ToString() : DBNull.Value)));
                                            addcmd.Parameters.Add(new SqlParameter("@NUMBER0", string.IsNullOrWhiteSpace(dr["Number0"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr["Number0"].ToString())));
                                            addcmd.Parameters.Add(new SqlParameter("@NUMBER1", string.IsNullOrWhiteSpace(dr["Number1"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr["Number1"].ToString())));
                                            addcmd.Parameters.Add(new SqlParameter("@NUMBER2", string.IsNullOrWhiteSpace(dr["Number2"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr["Number2"].ToString())));
                                            addcmd.Parameters.Add(new SqlParameter("@DATE0", string.IsNullOrWhiteSpace(dr["Date0"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr["Date0"].ToString())));
                                            addcmd.Parameters.Add(new SqlParameter("@DATE1", string.IsNullOrWhiteSpace(dr["Date1"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr["Date1"].ToString())));
                                            addcmd.Parameters.Add(new SqlParameter("@DATE2", string.IsNullOrWhiteSpace(dr["Date2"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr["Date2"].ToString())));
                                            // BOOL0 is always written as true, while BOOL1, BOOL2,
                                            // ISPRINT and ISEMAIL are read from the staged row.
                                            addcmd.Parameters.Add(new SqlParameter("@BOOL0", true));
                                            // bool.Parse accepts only "True" or "False", in any
                                            // letter case and with optional spaces. A column whose
                                            // string form is "1" or "0" throws, and the document
                                            // stays staged for the next run.
                                            addcmd.Parameters.Add(new SqlParameter("@BOOL1", string.IsNullOrWhiteSpace(dr["bool1"].ToString()) ? DBNull.Value : (object)bool.Parse(dr["bool1"].ToString())));
                                            addcmd.Parameters.Add(new SqlParameter("@BOOL2", string.IsNullOrWhiteSpace(dr["bool2"].ToString()) ? DBNull.Value : (object)bool.Parse(dr["bool2"].ToString())));
                                            addcmd.Parameters.Add(new SqlParameter("@LOOKUP0", (!string.IsNullOrWhiteSpace(dr["lookup0"].ToString()) ? (object)dr["lookup0"].ToString() : DBNull.Value)));
                                            addcmd.Parameters.Add(new SqlParameter("@LOOKUP1", (!string.IsNullOrWhiteSpace(dr["lookup1"].ToString()) ? (object)dr["lookup1"].ToString() : DBNull.Value)));
                                            addcmd.Parameters.Add(new SqlParameter("@LOOKUP2", (!string.IsNullOrWhiteSpace(dr["lookup2"].ToString()) ? (object)dr["lookup2"].ToString() : DBNull.Value)));
                                            addcmd.Parameters.Add(new SqlParameter("@ISPRINT", string.IsNullOrWhiteSpace(dr["isprint"].ToString()) ? DBNull.Value : (object)bool.Parse(dr["isprint"].ToString())));
                                            addcmd.Parameters.Add(new SqlParameter("@ISEMAIL", string.IsNullOrWhiteSpace(dr["isemail"].ToString()) ? DBNull.Value : (object)bool.Parse(dr["isemail"].ToString())));
                                            // BOID is the inserted value and also the update's
                                            // WHERE key, so it must match the value counted
                                            // earlier.
                                            addcmd.Parameters.Add(new SqlParameter("@BOID", (!string.IsNullOrWhiteSpace(dr["BOID"].ToString()) ? (object)dr["BOID"].ToString() : DBNull.Value)));
                                            addcmd.Parameters.Add(new SqlParameter("@BOCODE", (!string.IsNullOrWhiteSpace(dr["BOCODE"].ToString()) ? (object)dr["BOCODE"].ToString() : DBNull.Value)));
                                            addcmd.Parameters.Add(new SqlParameter("@MBDiscountPercentage", string.IsNullOrWhiteSpace(dr["MBDiscountPercentage"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr["MBDiscountPercentage"].ToString())));






                                            conn.Open();
                                            // If the update matches no row, ExecuteScalar returns
                                            // null and the ToString call throws, sending this
                                            // document to the catch below. Otherwise DOCID holds
                                            // the mobile doc ID as text.
                                            DOCID = addcmd.ExecuteScalar().ToString();
                                            conn.Close();
                                        }
                                    }

                                    // The document's existing lines are removed before the staged
                                    // lines are inserted. Syncing the same document twice
                                    // therefore replaces its lines instead of adding a second
                                    // copy.
                                    using (SqlConnection conn = new Connections.Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();

                                        cmd.Connection = conn;
                                        using (SqlCommand delcmd = cmd)
                                        {

                                            delcmd.Connection = conn;
                                            delcmd.CommandText = "delete from dod where DOCID=@docid";

                                            // DOCID came back as text from the header step and is
                                            // parsed to a long for every statement keyed on it.
                                            delcmd.Parameters.Add(new SqlParameter("@docid", long.Parse(DOCID)));



                                            conn.Open();
                                            delcmd.ExecuteNonQuery();
                                            conn.Close();
                                        }
                                    }


                                    // The lines for this one document are read by its BOID only
                                    // after the mobile header exists, because each inserted line
                                    // needs the DOCID obtained above.
                                    DataTable dtsub = new DataTable();
                                    using (Oracle.ManagedDataAccess.Client.OracleConnection Oraconn = new Connections.Connection().BackOfficeOraConnection())
                                    {
                                        Oracle.ManagedDataAccess.Client.OracleCommand cmd = new Oracle.ManagedDataAccess.Client.OracleCommand();

                                        cmd.Connection = Oraconn;
                                        cmd.CommandText = @"Select * from z_ps_vw_tempdod where ZW_TEMPDOCID=:ZW_TEMPDOCID";
                                        // ODP.NET binds parameters by position unless BindByName
                                        // is set. This single parameter therefore fills the single
                                        // :ZW_TEMPDOCID placeholder, even though its name is
                                        // written differently.
                                        cmd.Parameters.Add(new OracleParameter("@ZW_TEMPDOCID", dr["BOID"].ToString()));
                                        using (OracleDataAdapter da = new OracleDataAdapter(cmd))
                                        {
                                            da.Fill(dtsub);
                                        }
                                    }

                                    // Each line is inserted on its own connection, with no shared
                                    // transaction. A failure partway leaves the earlier lines in
                                    // dod, and the next run deletes them again before reinserting.
                                    foreach (DataRow drsub in dtsub.Rows)
                                    {
                                        using (SqlConnection conn = new Connections.Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();

                                            cmd.Connection = conn;
                                            using (SqlCommand addinvlcmd = cmd)
                                            {
                                                addinvlcmd.Connection = conn;
                                                // DELETED is fixed at 0 and TTSID at 1 in the
                                                // statement itself. The staged Discount_A column
                                                // feeds the @DiscountA parameter.
                                                addinvlcmd.CommandText = @" INSERT INTO [dbo].[DOD]([DOCID],[STOID],[ITEMS],[ITEMSB],[ITEMSSPECIAL],[PRICE],[DELETED],[WARID],[DISCOUNT_A],[DISCOUNT],[FPA],[TTSID],[NOTES],[NOTES2])  VALUES (@DOCID,@STOID,@ITEMS,@ITEMSB,@ITEMSSPECIAL,@PRICE,0,@WarID,@DiscountA,@Discount,@FPA,1, @NOTES,@NOTES2);";
                                                addinvlcmd.Parameters.Add(new SqlParameter("@DOCID", long.Parse(DOCID)));
                                                // STOID and WarID go through getMOBID with the "STO"
                                                // and "War" keys, as the header IDs do. Quantities,
                                                // price, discounts and FPA are parsed as decimals.
                                                addinvlcmd.Parameters.Add(new SqlParameter("@STOID", string.IsNullOrWhiteSpace(drsub["STOID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("STO", drsub["STOID"].ToString())));
                                                addinvlcmd.Parameters.Add(new SqlParameter("@ITEMS", string.IsNullOrWhiteSpace(drsub["ITEMS"].ToString()) ? DBNull.Value : (object)decimal.Parse(drsub["ITEMS"].ToString())));
                                                addinvlcmd.Parameters.Add(new SqlParameter("@ITEMSB", string.IsNullOrWhiteSpace(drsub["ITEMSB"].ToString()) ? DBNull.Value : (object)decimal.Parse(drsub["ITEMSB"].ToString())));
                                                addinvlcmd.Parameters.Add(new SqlParameter("@ITEMSSPECIAL", string.IsNullOrWhiteSpace(drsub["ITEMSSPECIAL"].ToString()) ? DBNull.Value : (object)decimal.Parse(drsub["ITEMSSPECIAL"].ToString())));
                                                addinvlcmd.Parameters.Add(new SqlParameter("@PRICE", string.IsNullOrWhiteSpace(drsub["PRICE"].ToString()) ? DBNull.Value : (object)decimal.Parse(drsub["PRICE"].ToString())));
                                                addinvlcmd.Parameters.Add(new SqlParameter("@WarID", (string.IsNullOrWhiteSpace(drsub["WarID"].ToString()) ? DBNull.Value : (object)CommonFunctions.getMOBID("War", drsub["WarID"].ToString()))));
                                                addinvlcmd.Parameters.Add(new SqlParameter("@Discount", (string.IsNullOrWhiteSpace(drsub["Discount"].ToString()) ? DBNull.Value : (object)decimal.Parse(drsub["Discount"].ToString()))));
                                                addinvlcmd.Parameters.Add(new SqlParameter("@DiscountA", (string.IsNullOrWhiteSpace(drsub["Discount_A"].ToString()) ? DBNull.Value : (object)decimal.Parse(drsub["Discount_A"].ToString()))));
                                                addinvlcmd.Parameters.Add(new SqlParameter("@FPA", (string.IsNullOrWhiteSpace(drsub["FPA"].ToString()) ? DBNull.Value : (object)decimal.Parse(drsub["FPA"].ToString()))));
                                                addinvlcmd.Parameters.Add(new SqlParameter("@NOTES", (!string.IsNullOrWhiteSpace(drsub["NOTES"].ToString()) ? (object)drsub["NOTES"].ToString() : DBNull.Value)));
                                                addinvlcmd.Parameters.Add(new SqlParameter("@NOTES2", (!string.IsNullOrWhiteSpace(drsub["NOTES2"].ToString()) ? (object)drsub["NOTES2"].ToString() : DBNull.Value)));

                                                conn.Open();
                                                addinvlcmd.ExecuteNonQuery();
                                                conn.Close();
                                            }
                                        }

                                    }

                                    // The staged row is deleted only after the header and all its
                                    // lines have been written. Any earlier exception skips this
                                    // step, so the row keeps sent=1 and the whole document is
                                    // processed again next time.
                                    using (Oracle.ManagedDataAccess.Client.OracleConnection Oraconn = new Connections.Connection().BackOfficeOraConnection())
                                    {
                                        Oracle.ManagedDataAccess.Client.OracleCommand cmd = new Oracle.ManagedDataAccess.Client.OracleCommand();

                                        cmd.Connection = Oraconn;
                                        using (Oracle.ManagedDataAccess.Client.OracleCommand lastcmd = cmd)
                                        {
                                            lastcmd.CommandText = @"delete from zw_temppsdoc where BOID=:boid";
                                            // As with the line query, positional binding lets this
                                            // parameter fill :boid despite its different name.
                                            lastcmd.Parameters.Add(new OracleParameter("@boid", dr["BOID"].ToString()));
                                            Oraconn.Open();

                                            lastcmd.ExecuteNonQuery();
                                            Oraconn.Close();
                                        }

                                    }
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex);
                                    // The error is recorded under the method name with the
                                    // exception and its message, and the loop goes on to the next
                                    // staged row.
                                    SetError.NewError("SyncDocSaltProduction", ex, ex.Message);
                                    // The flag stays set here because the loop goes on to the
                                    // next document. The final clear below resets it.
                                    isSyncDocSaltProductionBusy = true;
                                }

                            }

                            // This line is reached once every staged row has been tried, whether
                            // or not each one succeeded. Clearing the flag lets the next call run.
                            isSyncDocSaltProductionBusy = false;
                        }
                        catch (Exception ex)
                        {
                            // This handler covers failures outside the per-document try, such as
                            // the first read of zw_temppsdoc. It clears the flag so a later call
                            // can try again.
                            Console.WriteLine(ex);
                            SetError.NewError("SyncDocSaltProduction", ex, ex.Message);
                            isSyncDocSaltProductionBusy = false;
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                // Only code outside the task reaches this handler, since the task's work catches
                // its own exceptions. It logs, clears the flag and rethrows. Because the method is
                // async void, the exception is not returned to the caller; it is raised on the
                // synchronization context that was active when the method began.
                Console.WriteLine(ex);
                SetError.NewError("SyncDocSaltProduction", ex, ex.Message);
                isSyncDocSaltProductionBusy = false;
                throw;
            }
        }

    }
}
