/*
 * Pushes pending purchase documents from the mobile SQL Server database into the back-office
 * Oracle system. One background run reads the Active flag of the configured back-office user and
 * sets it to 1. It then sends each pending header with its detail lines through
 * Documents().SendPurchase, and finally writes the saved Active value back. For each document the
 * back office accepts, the matching DOC row in the mobile database is marked sent and given the
 * back-office id and a code read from the prd table. A static busy flag keeps a second call from
 * starting while a run is still working.
 */
using Oracle.ManagedDataAccess.Client;
using SelreRa;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using SQLParameter = System.Data.SqlClient.SqlParameter;

namespace TalriRel.Functions
{
    internal partial class SENSynchronisation
    {

        /// <summary>
        /// Being async void, it returns to its caller once the background task is started; errors
        /// surface only through SetError.NewError under the SyncPurInvoice2, 3 and 4 labels.
        /// </summary>
        public static async void SyncPurInvoice()
        {
            try
            {
                // A call that arrives while a run is in progress does nothing and is not queued;
                // the flag is cleared only after the awaited task ends or in the outer catch.
                if (!isPurInvoiceBusy)
                {
                    isPurInvoiceBusy = true;
                    // The database work runs on a thread-pool thread; the inner catch handles
                    // exceptions thrown inside it, so the await normally completes and the busy
                    // flag is cleared below.
                    await Task.Run(() =>
                    {
                        try
                        {
                            var ds = new DataSet();
                            // Only the first row of the SENConnection settings table is used; its
                            // Username names the back-office account whose Active flag is changed,
                            // and with Password it is passed to SendPurchase.
                            var rowconnection = Settings.ReadXml.Connection.Tables["SENConnection"].Rows[0];
                            // Holds the user's original Active value so the finally block can put
                            // it back.
                            var active = 0;
                            using (var conn =
                                       new Connections.Connection().BackOfficeOraConnection())
                            {
                                var userCommand = new OracleCommand
                                {
                                    Connection = conn,
                                    CommandText = "select Active from S01000.secusr  Where Name = :name"
                                };
                                userCommand.Parameters.Add(new OracleParameter("name", rowconnection["Username"].ToString()));
                                conn.Open();
                                // ExecuteScalar returns the Active column of the first matching
                                // row; if no user has this name the result is null and ToString
                                // throws, ending the run in the SyncPurInvoice3 catch before the
                                // flag is changed.
                                active = int.Parse(userCommand.ExecuteScalar().ToString());
                                conn.Close();
                            }

                            using (var conn =
                                       new Connections.Connection().BackOfficeOraConnection())
                            {
                                // The account is marked active before any document is sent.
                                var userCommand = new OracleCommand
                                {
                                    Connection = conn,
                                    CommandText = "Update S01000.secusr Set Active = 1 Where Name = :name"
                                };
                                userCommand.Parameters.Add(new OracleParameter("name", rowconnection["Username"].ToString()));
                                conn.Open();
                                userCommand.ExecuteNonQuery();
                                conn.Close();
                            }

                            // This try begins only after the flag has been read and set, so an
                            // exception in those two steps leaves through the outer catch without
                            // reaching the restore in the finally block.
                            try
                            {
                            using (var conn = new Connections.Connection().MobileConnection())
                            {
                                using (var command = new SqlCommand())
                                {
                                    command.Connection = conn;
                                    // Picks pending documents of types 3 and 4 that have a
                                    // supplier id, and adds aliased columns: DOCOTHERNUMBER joins
                                    // series code and number (code "AB" with number 12 gives "AB -
                                    // 12"), while DOSBOID and SUPBOID copy SERBOID and SUPPBOID
                                    // under new names.
                                    command.CommandText = "Select *,SERCODE +' - '+  CAST (SERNUMBER as NVARCHAR(50)) DOCOTHERNUMBER,SERBOID as DOSBOID,SUPPBOID as SUPBOID from SYSTEM_DOC_TO_SEND where type in(3,4) and SUPPBOID is not null";
                                    using (var da = new SqlDataAdapter(command))
                                    {
                                        var dt = new DataTable();
                                        dt.TableName = "DOC";
                                        da.Fill(dt);
                                        // The key is set after Fill, so duplicate ID values would
                                        // make this assignment throw, and the run would end in the
                                        // SyncPurInvoice3 catch after the finally block restores
                                        // the flag.
                                        dt.PrimaryKey = new DataColumn[] { dt.Columns["ID"] };
                                        ds.Tables.Add(dt);
                                    }
                                }

                                var dtDOD = new DataTable();
                                var dsfind = new DataTable();
                                // Each document is handled in its own try, and the same mobile
                                // connection is reused for its detail query and its DOC update.
                                foreach (DataRow row in ds.Tables["DOC"].Rows)
                                {
                                    try
                                    {
                                        dtDOD = new DataTable();
                                        // When the document has no DOSBOID, one is looked up from
                                        // the back office by document type and branch; the first
                                        // matching row is taken, and if none matches, Rows[0]
                                        // throws and this document is logged and skipped.
                                        if (row["DOSBOID"].ToString() == "")
                                        {
                                            using (var connB = new Connections.Connection().BackOfficeOraConnection())
                                            {
                                                var oracleCommand = new OracleCommand
                                                {
                                                    Connection = connB,
                                                    CommandText = "select pts.dosid from pts inner join dos on pts.dosid=dos.dosid where dotid = :dotid and braid = :braid"
                                                };
                                                oracleCommand.Parameters.Add(new OracleParameter("dotid", row["DOTBOID"]));
                                                oracleCommand.Parameters.Add(new OracleParameter("braid", row["BRABOID"]));
                                                dsfind = new DataTable();
                                                var seriesAdapter = new OracleDataAdapter(oracleCommand);
                                                seriesAdapter.Fill(dsfind);
                                                // The value is written into the row of the DOC list,
                                                // so the copy made below for sending carries it.
                                                row["DOSBOID"] = dsfind.Rows[0]["DOSID"];
                                            }
                                        }
                                        // Detail lines come from SYSTEM_DOD_TO_SEND by the
                                        // document's ID; a document with no lines still gets an
                                        // empty DOD table.
                                        using (var command = new SqlCommand())
                                        {
                                            command.Connection = conn;
                                            command.CommandText = "select * from SYSTEM_DOD_TO_SEND where DOCID=@DOCID";
                                            command.Parameters.Add(new SQLParameter("@DOCID", row["ID"]));
                                            using (var da = new SqlDataAdapter(command))
                                            {
                                                dtDOD.TableName = "DOD";
                                                da.Fill(dtDOD);
                                            }
                                        }
                                        dtDOD.PrimaryKey = new DataColumn[] { dtDOD.Columns["ID"] };
                                        var dsData = new DataSet();
                                        // Clone copies only the DOC schema, so the set sent holds
                                        // just this one header row plus its DOD lines.
                                        var dt = ds.Tables["DOC"].Clone();
                                        dt.Rows.Add(row.ItemArray);
                                        dsData.Tables.Add(dt);
                                        dsData.Tables.Add(dtDOD);
                                        // When the Galaxy settings give a SalesUserID, it replaces
                                        // SLMBOID on the copied header only; the row in the DOC
                                        // list is left unchanged.
                                        var User = Settings.ReadXml.Galaxy;
                                        if (!string.IsNullOrEmpty(User.Rows[0]["SalesUserID"].ToString()))
                                        {
                                            dt.Rows[0]["SLMBOID"] = User.Rows[0]["SalesUserID"].ToString();
                                        }
                                        // SendPurchase receives the two-table set and the account
                                        // credentials; a non-zero result is used as the new
                                        // back-office document id, and zero leaves the DOC row
                                        // untouched.
                                        var resultaat = new Documents().SendPurchase(dsData, rowconnection["Username"].ToString(), rowconnection["Password"].ToString());
                                        if (resultaat != 0)
                                        {
                                            var BOCODE = "";
                                            using (var constr = new Connections.Connection().BackOfficeOraConnection())
                                            {
                                                using (var cmd = new OracleCommand())
                                                {
                                                    cmd.Connection = constr;
                                                    // Reads a display code joining doscode and docnumber
                                                    // with a dash, so "PI" and 45 give "PI-45".
                                                    cmd.CommandText = "select doscode || '-' || docnumber from prd where DOCID=:docid";
                                                    cmd.Parameters.Add(new OracleParameter("@docid", resultaat));
                                                    constr.Open();
                                                    BOCODE = cmd.ExecuteScalar().ToString();
                                                    constr.Close();
                                                }
                                            }
                                            using (var command = new SqlCommand())
                                            {
                                                command.Connection = conn;
                                                command.CommandText = @"Update DOC set SENT=1,BOID=@BOID,BOCODE=@BOCODE where ID=@ID;";
                                                command.Parameters.Add(new SQLParameter("@ID", row["ID"]));
                                                command.Parameters.Add(new SQLParameter("@BOID", resultaat));
                                                // An empty code is stored as NULL rather than as an
                                                // empty string.
                                                command.Parameters.Add(new SQLParameter("@BOCODE", (!string.IsNullOrEmpty(BOCODE) ? (object)BOCODE : DBNull.Value)));
                                                // Fill is used only to run the UPDATE statement; the
                                                // table it produces is discarded.
                                                using (var da = new SqlDataAdapter(command))
                                                {
                                                    var order = new DataTable();
                                                    da.Fill(order);
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Logged under SyncPurInvoice2 with the document ID
                                        // appended, after which the loop moves on to the next
                                        // document.
                                        Console.WriteLine(ex);
                                        SetError.NewError("SyncPurInvoice2", ex + "\nDOCID: " + row["ID"], ex.Message);
                                    }
                                }
                            }
                            }
                            finally
                            {
                            // This restores the Active value saved earlier. Errors for a single
                            // document are caught inside the loop, so one bad document does not
                            // skip this step. It runs in a finally, so an exception while loading or
                            // walking the document list does not skip it either.
                            using (var conn =
                                       new Connections.Connection().BackOfficeOraConnection())
                            {
                                var userCommand = new OracleCommand
                                {
                                    Connection = conn
                                };
                                // Writes back the value read at the start, so a user that was
                                // inactive (0) before the run is set to 0 again.
                                userCommand.CommandText = "Update S01000.secusr Set Active = :active Where Name = :name";
                                userCommand.Parameters.Add(new OracleParameter("active", active));
                                userCommand.Parameters.Add(new OracleParameter("name", rowconnection["Username"].ToString()));
                                conn.Open();
                                userCommand.ExecuteNonQuery();
                                conn.Close();
                            }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Catches failures outside the document loop, such as the user lookup
                            // or loading the DOC list.
                            Console.WriteLine(ex);
                            SetError.NewError("SyncPurInvoice3", ex, ex.Message);
                        }
                    });
                    // Reached once the task completes, so the next call can start a new run.
                    isPurInvoiceBusy = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                SetError.NewError("SyncPurInvoice4", ex, ex.Message);
                // Clears the flag when something outside the task throws, so later calls are not
                // blocked.
                isPurInvoiceBusy = false;
            }
        }
    }
}
