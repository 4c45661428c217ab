/*
 * Links source document lines to target document lines in the back-office database by inserting
 * rows into GXTRADEENTRYRELATION, and also prints report layouts and runs two WMS sync routines.
 * GalaxyMetasximatismos walks the supplied lines and resolves each STOID to a BOID through getBOID
 * on the mobile connection. It then looks up one unlinked source line and one unlinked target
 * line, and inserts a relation only when both are found. GalaxyMetasximatismosXwrisGrammes inserts
 * a single header-level relation with no line ids. PrintDevexpress passes credentials to its
 * ConfigureDataConnection handler through the static ServerName, DatabaseName, UserID and Password
 * members, so these must be set before the report builds its document. Every method except that
 * handler catches its own errors and reports them through SetError.NewError.
 */
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MoreLinq;
using QuariVik;
using TalriRel.Connections;
using TalriRel.Settings;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;

namespace TalriRel.Functions
{
    partial class GalaxySynchronisation
    {

        #region Metasximatismos

        /// <summary>
        /// Returns Enums.NetResult.Success after processing the rows, or Error if any step throws.
        /// Relations inserted for earlier rows stay in place after a failure, because each insert
        /// runs on its own connection with no transaction. The type arguments choose between the
        /// commercial-line tables (Service) and the item-line tables (Product). A type matching
        /// neither leaves that side's lookup table empty, so no relation is inserted for any row.
        /// </summary>
        public static int GalaxyMetasximatismos(DataTable LinesToInvoice, string FromInvoiceID, string ToInvoiceID, int FromInvoiceType, int ToInvoiceType)
        {
            try
            {
                DataTable FromCurrentInvoice = new DataTable();
                DataTable ToCurrentInvoice = new DataTable();
                object ItemID;
                int lineCount = -1;
                // The mode is chosen from the first row only. When NEWBOID exists and row 0 has a
                // FIRSTBOID, each row names its own source and target line; otherwise lines are
                // matched by item inside the FromInvoiceID and ToInvoiceID entries. If NEWBOID
                // exists but the table is empty, Rows[0] throws and Error is returned; without
                // NEWBOID, an empty table falls to the else branch and returns Success.
                if (LinesToInvoice.Columns.Contains("NEWBOID") && !string.IsNullOrEmpty(LinesToInvoice.Rows[0]["FIRSTBOID"].ToString()))
                {
                    foreach (DataRow dr in LinesToInvoice.Rows)
                    {
                        // Rows missing either id are skipped without error, so rows after the
                        // first may mix linked and unlinked lines.
                        if (!string.IsNullOrEmpty(dr["FIRSTBOID"].ToString()) && !string.IsNullOrEmpty(dr["NEWBOID"].ToString()))
                        {
                            // ItemID is the item's BOID from the mobile STO table; it filters
                            // candidate lines by GXITCPID. getBOID yields DBNull.Value instead of
                            // throwing when the lookup finds nothing.
                            ItemID = getBOID("STO", dr["STOID"]);
                            lineCount++;
                            // Fresh tables for each row keep a previous iteration's match from
                            // being read as this row's match.
                            FromCurrentInvoice = new DataTable();
                            ToCurrentInvoice = new DataTable();



                            // A new back-office connection is made per row. Fill opens and closes
                            // a closed connection itself, so Open is called only right before the
                            // insert and Close right after, leaving the connection closed for the
                            // next command.
                            using (SqlConnection BackofficeConnection = new Connection().BackOfficeConnection())
                            {
                                if (FromInvoiceType == (int)Enums.DocumentEntryType.Service)
                                {
                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = BackofficeConnection;
                                        // Source candidates are lines of the same entry as the
                                        // FIRSTBOID line that carry this item and have no relation
                                        // yet pointing from them into the target invoice's entry.
                                        // Because an inserted relation then excludes its source
                                        // line, a second input row for the same item picks a
                                        // different line. With source lines L1 and L2, the first
                                        // row links whichever is returned first, the second row
                                        // links the other, and a third row finds none and inserts
                                        // nothing.
                                        cmd.CommandText = "select b.* "
                                                        + "from GXCOMMERCENTRYLINES b left join GXTRADEENTRYRELATION a on a.GXFROMCENLID = b.GXID and a.GXTOTENTID = (select gxtentid from GXCOMMERCIALENTRY where gxid=@ToInvoiceID) "
                                                        + "where gxtentid=(select gxtentid from GXCOMMERCENTRYLINES where gxid=@FROMLINEBOID) and b.GXITCPID=@ItemID and a.GXID is null";

                                        cmd.Parameters.Add(new SqlParameter("@FROMLINEBOID", dr["FIRSTBOID"].ToString()));
                                        cmd.Parameters.Add(new SqlParameter("@ToInvoiceID", ToInvoiceID.ToUpper()));
                                        cmd.Parameters.Add(new SqlParameter("@ItemID", ItemID.ToString().ToUpper()));

                                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                        {
                                            da.Fill(FromCurrentInvoice);
                                        }
                                    }
                                }
                                else if (FromInvoiceType == (int)Enums.DocumentEntryType.Product)
                                {
                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = BackofficeConnection;
                                        // Same selection as the Service branch, but over
                                        // item-entry lines and the GXFROMIENLID relation column.
                                        cmd.CommandText = "select b.* "
                                                        + "from GXITEMENTRYLINES b left join GXTRADEENTRYRELATION a on a.GXFROMIENLID = b.GXID and a.GXTOTENTID = (select gxtentid from GXITEMENTRY where gxid=@ToInvoiceID) "
                                                        + "where b.gxtentid = (select gxtentid from GXITEMENTRYLINES where gxid=@FROMLINEBOID) and b.GXITCPID=@ItemID and a.GXID is null";

                                        cmd.Parameters.Add(new SqlParameter("@FROMLINEBOID", dr["FIRSTBOID"].ToString()));
                                        cmd.Parameters.Add(new SqlParameter("@ToInvoiceID", ToInvoiceID.ToUpper()));
                                        cmd.Parameters.Add(new SqlParameter("@ItemID", ItemID.ToString().ToUpper()));

                                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                        {
                                            da.Fill(FromCurrentInvoice);
                                        }
                                    }
                                }

                                if (ToInvoiceType == (int)Enums.DocumentEntryType.Service)
                                {

                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = BackofficeConnection;
                                        // The target candidate is exactly the NEWBOID line, and
                                        // only while no relation within the target entry already
                                        // points to it. Once that line is linked, a repeated
                                        // NEWBOID yields no row and the input row is skipped.
                                        cmd.CommandText = "select b.* "
                                                        + "from GXCOMMERCENTRYLINES b left join GXTRADEENTRYRELATION a on a.GXTOCENLID = b.GXID" 
                                                        + " and a.GXTOTENTID =(select gxtentid from GXCOMMERCIALENTRY where gxid=@ToInvoiceID) where b.GXID=@TOLINEBOID and a.GXID is null";

                                        cmd.Parameters.Add(new SqlParameter("@TOLINEBOID", dr["NEWBOID"].ToString()));
                                        cmd.Parameters.Add(new SqlParameter("@ToInvoiceID", ToInvoiceID.ToUpper()));
                                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                        {
                                            da.Fill(ToCurrentInvoice);
                                        }
                                    }
                                }
                                else if (ToInvoiceType == (int)Enums.DocumentEntryType.Product)
                                {
                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = BackofficeConnection;
                                        // Item-line counterpart of the target check above,
                                        // matching on GXTOIENLID.
                                        cmd.CommandText = "select b.* "
                                                        + "from GXITEMENTRYLINES b left join GXTRADEENTRYRELATION a on a.GXTOIENLID = b.GXID" 
                                                        + " and a.GXTOTENTID =(select gxtentid from GXITEMENTRY where gxid=@ToInvoiceID) "
                                                        + " where b.GXID=@TOLINEBOID and a.GXID is null";

                                        cmd.Parameters.Add(new SqlParameter("@TOLINEBOID", dr["NEWBOID"].ToString()));
                                        cmd.Parameters.Add(new SqlParameter("@ToInvoiceID", ToInvoiceID.ToUpper()));
                                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                        {
                                            da.Fill(ToCurrentInvoice);
                                        }
                                    }
                                }
                                // A relation is written only when both sides were found; otherwise
                                // the row is passed over without error.
                                if (FromCurrentInvoice.Rows.Count > 0 && ToCurrentInvoice.Rows.Count > 0)
                                {
                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = BackofficeConnection;
                                        // Row 0 of each table is used even when several candidates
                                        // match. The relation type is the fixed literal '4', and
                                        // GXID comes from newid() on the server.
                                        cmd.CommandText = "insert into GXTRADEENTRYRELATION (GXID,GXFROMTENTID,GXTOTENTID,GXRELATIONTYPE,GXFROMCENLID,GXTOCENLID,GXFROMIENLID,GXTOIENLID,GXITEMID,GXITCPID,GXSTITID,GXAQTY,GXAMEUNID) "
                                                                        + "values (newid(),@GXFROMTENTID,@GXTOTENTID,'4',@GXFROMCENLID,@GXTOCENLID,@GXFROMIENLID,@GXTOIENLID,@GXITEMID,@GXITCPID,@GXSTITID,@GXAQTY,@GXAMEUNID)";
                                        cmd.Parameters.Add(new SqlParameter("@GXFROMTENTID", FromCurrentInvoice.Rows[0]["GXTENTID"].ToString()));
                                        cmd.Parameters.Add(new SqlParameter("@GXTOTENTID", ToCurrentInvoice.Rows[0]["GXTENTID"].ToString()));
                                        // Exactly one id from each from/to pair is filled, chosen
                                        // by document type. For example, Product to Service sets
                                        // GXFROMIENLID and GXTOCENLID and sends DBNull for
                                        // GXFROMCENLID and GXTOIENLID.
                                        cmd.Parameters.Add(new SqlParameter("@GXFROMCENLID", FromInvoiceType == (int)Enums.DocumentEntryType.Service ? (object)FromCurrentInvoice.Rows[0]["GXID"].ToString() : DBNull.Value));
                                        cmd.Parameters.Add(new SqlParameter("@GXTOCENLID", ToInvoiceType == (int)Enums.DocumentEntryType.Service ? (object)ToCurrentInvoice.Rows[0]["GXID"].ToString() : DBNull.Value));
                                        cmd.Parameters.Add(new SqlParameter("@GXFROMIENLID", FromInvoiceType == (int)Enums.DocumentEntryType.Product ? (object)FromCurrentInvoice.Rows[0]["GXID"].ToString() : DBNull.Value));
                                        cmd.Parameters.Add(new SqlParameter("@GXTOIENLID", ToInvoiceType == (int)Enums.DocumentEntryType.Product ? (object)ToCurrentInvoice.Rows[0]["GXID"].ToString() : DBNull.Value));
                                        // Item, item code, stock item and unit come from the
                                        // source line, while the quantity comes from the target
                                        // line.
                                        cmd.Parameters.Add(new SqlParameter("@GXITEMID", FromCurrentInvoice.Rows[0]["GXITEMID"].ToString()));
                                        cmd.Parameters.Add(new SqlParameter("@GXITCPID", FromCurrentInvoice.Rows[0]["GXITCPID"].ToString()));
                                        cmd.Parameters.Add(new SqlParameter("@GXSTITID", FromCurrentInvoice.Rows[0]["GXSTITID"].ToString()));
                                        cmd.Parameters.Add(new SqlParameter("@GXAQTY", Decimal.Parse(ToCurrentInvoice.Rows[0]["GXAQTY"].ToString())));
                                        cmd.Parameters.Add(new SqlParameter("@GXAMEUNID", FromCurrentInvoice.Rows[0]["GXAMEUNID"].ToString()));

                                        BackofficeConnection.Open();
                                        cmd.ExecuteNonQuery();
                                        BackofficeConnection.Close();
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Item-matching mode processes every row, with no check on FIRSTBOID or
                    // NEWBOID.
                    foreach (DataRow dr in LinesToInvoice.Rows)
                    {
                        ItemID = getBOID("STO", dr["STOID"]);
                        lineCount++;
                        FromCurrentInvoice = new DataTable();
                        ToCurrentInvoice = new DataTable();



                        using (SqlConnection BackofficeConnection = new Connection().BackOfficeConnection())
                        {
                            if (FromInvoiceType == (int)Enums.DocumentEntryType.Service)
                            {
                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = BackofficeConnection;
                                    // Source candidates are lines of the FromInvoiceID entry that
                                    // carry this item and have no relation yet from them into the
                                    // target entry. As in the per-line mode, this exclusion lets
                                    // repeated items use up successive lines.
                                    cmd.CommandText = "select b.* "
                                                    + "from GXCOMMERCENTRYLINES b left join GXTRADEENTRYRELATION a on a.GXFROMCENLID = b.GXID and a.GXTOTENTID = (select gxtentid from GXCOMMERCIALENTRY where gxid=@ToInvoiceID) "
                                                    + "where gxtentid=(select gxtentid from GXCOMMERCIALENTRY where gxid=@InnerTransferIDToupper) and b.GXITCPID=@ItemID and a.GXID is null";

                                    cmd.Parameters.Add(new SqlParameter("@InnerTransferIDToupper", FromInvoiceID.ToUpper()));
                                    cmd.Parameters.Add(new SqlParameter("@ToInvoiceID", ToInvoiceID.ToUpper()));
                                    cmd.Parameters.Add(new SqlParameter("@ItemID", ItemID.ToString().ToUpper()));

                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                    {
                                        da.Fill(FromCurrentInvoice);
                                    }
                                }
                            }
                            else if (FromInvoiceType == (int)Enums.DocumentEntryType.Product)
                            {
                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = BackofficeConnection;
                                    // Item-entry version of the query above, keyed on
                                    // GXFROMIENLID.
                                    cmd.CommandText = "select b.* "
                                                    + "from GXITEMENTRYLINES b left join GXTRADEENTRYRELATION a on a.GXFROMIENLID = b.GXID and a.GXTOTENTID = (select gxtentid from GXITEMENTRY where gxid=@ToInvoiceID) "
                                                    + "where b.gxtentid = (select gxtentid from GXITEMENTRY where gxid=@InnerTransferIDToupper) and b.GXITCPID=@ItemID and a.GXID is null";

                                    cmd.Parameters.Add(new SqlParameter("@InnerTransferIDToupper", FromInvoiceID.ToUpper()));
                                    cmd.Parameters.Add(new SqlParameter("@ToInvoiceID", ToInvoiceID.ToUpper()));
                                    cmd.Parameters.Add(new SqlParameter("@ItemID", ItemID.ToString().ToUpper()));

                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                    {
                                        da.Fill(FromCurrentInvoice);
                                    }
                                }
                            }

                            if (ToInvoiceType == (int)Enums.DocumentEntryType.Service)
                            {

                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = BackofficeConnection;
                                    // Target candidates are chosen the same way: lines of the
                                    // ToInvoiceID entry carrying this item that nothing links to
                                    // yet. Each input row therefore pairs the next unlinked source
                                    // line with the next unlinked target line.
                                    cmd.CommandText = "select b.* "
                                                    + "from GXCOMMERCENTRYLINES b left join GXTRADEENTRYRELATION a on a.GXTOCENLID = b.GXID" 
                                                    + " and a.GXTOTENTID =(select gxtentid from GXCOMMERCIALENTRY where gxid=@ToInvoiceID) "
                                                    + " where b.gxtentid=(select gxtentid from GXCOMMERCIALENTRY where gxid=@ToInvoiceID)"
                                                    + " and b.GXITCPID=@ItemID and a.GXID is null";

                                    cmd.Parameters.Add(new SqlParameter("@ToInvoiceID", ToInvoiceID));
                                    cmd.Parameters.Add(new SqlParameter("@ItemID", ItemID.ToString().ToUpper()));
                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                    {
                                        da.Fill(ToCurrentInvoice);
                                    }
                                }
                            }
                            else if (ToInvoiceType == (int)Enums.DocumentEntryType.Product)
                            {
                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = BackofficeConnection;
                                    cmd.CommandText = "select b.* "
                                                    + "from GXITEMENTRYLINES b left join GXTRADEENTRYRELATION a on a.GXTOIENLID = b.GXID" 
                                                    + " and a.GXTOTENTID =(select gxtentid from GXITEMENTRY where gxid=@ToInvoiceID) "
                                                    + " where b.gxtentid=(select gxtentid from GXITEMENTRY where gxid=@ToInvoiceID) and b.GXITCPID=@ItemID and a.GXID is null";

                                    cmd.Parameters.Add(new SqlParameter("@ToInvoiceID", ToInvoiceID));
                                    cmd.Parameters.Add(new SqlParameter("@ItemID", ItemID.ToString().ToUpper()));
                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                    {
                                        da.Fill(ToCurrentInvoice);
                                    }
                                }
                            }
                            // Example: the source entry has two unlinked lines for the item, but
                            // the target has only one. The first row links both sides; a second
                            // row for that item finds no free target line and inserts nothing.
                            if (FromCurrentInvoice.Rows.Count > 0 && ToCurrentInvoice.Rows.Count > 0)
                            {
                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = BackofficeConnection;
                                    cmd.CommandText = "insert into GXTRADEENTRYRELATION (GXID,GXFROMTENTID,GXTOTENTID,GXRELATIONTYPE,GXFROMCENLID,GXTOCENLID,GXFROMIENLID,GXTOIENLID,GXITEMID,GXITCPID,GXSTITID,GXAQTY,GXAMEUNID) "
                                                                    + "values (newid(),@GXFROMTENTID,@GXTOTENTID,'4',@GXFROMCENLID,@GXTOCENLID,@GXFROMIENLID,@GXTOIENLID,@GXITEMID,@GXITCPID,@GXSTITID,@GXAQTY,@GXAMEUNID)";
                                    cmd.Parameters.Add(new SqlParameter("@GXFROMTENTID", FromCurrentInvoice.Rows[0]["GXTENTID"].ToString()));
                                    cmd.Parameters.Add(new SqlParameter("@GXTOTENTID", ToCurrentInvoice.Rows[0]["GXTENTID"].ToString()));
                                    cmd.Parameters.Add(new SqlParameter("@GXFROMCENLID", FromInvoiceType == (int)Enums.DocumentEntryType.Service ? (object)FromCurrentInvoice.Rows[0]["GXID"].ToString() : DBNull.Value));
                                    cmd.Parameters.Add(new SqlParameter("@GXTOCENLID", ToInvoiceType == (int)Enums.DocumentEntryType.Service ? (object)ToCurrentInvoice.Rows[0]["GXID"].ToString() : DBNull.Value));
                                    cmd.Parameters.Add(new SqlParameter("@GXFROMIENLID", FromInvoiceType == (int)Enums.DocumentEntryType.Product ? (object)FromCurrentInvoice.Rows[0]["GXID"].ToString() : DBNull.Value));
                                    cmd.Parameters.Add(new SqlParameter("@GXTOIENLID", ToInvoiceType == (int)Enums.DocumentEntryType.Product ? (object)ToCurrentInvoice.Rows[0]["GXID"].ToString() : DBNull.Value));
                                    cmd.Parameters.Add(new SqlParameter("@GXITEMID", FromCurrentInvoice.Rows[0]["GXITEMID"].ToString()));
                                    cmd.Parameters.Add(new SqlParameter("@GXITCPID", FromCurrentInvoice.Rows[0]["GXITCPID"].ToString()));
                                    cmd.Parameters.Add(new SqlParameter("@GXSTITID", FromCurrentInvoice.Rows[0]["GXSTITID"].ToString()));
                                    cmd.Parameters.Add(new SqlParameter("@GXAQTY", Decimal.Parse(ToCurrentInvoice.Rows[0]["GXAQTY"].ToString())));
                                    cmd.Parameters.Add(new SqlParameter("@GXAMEUNID", FromCurrentInvoice.Rows[0]["GXAMEUNID"].ToString()));

                                    BackofficeConnection.Open();
                                    cmd.ExecuteNonQuery();
                                    BackofficeConnection.Close();
                                }
                            }
                        }
                    }
                }
                // Success means no exception was thrown, not that any relation was inserted; rows
                // without matches also end here.
                return (int)Enums.NetResult.Success;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // Reports the failure under this method's name; inserts made for earlier rows are
                // not undone.
                SetError.NewError("GalaxyMetasximatismos", ex, ex.Message);
                isItemInvoiceBusy = false;
                return (int)Enums.NetResult.Error;
            }
        }

        /// <summary>
        /// Inserts one header-level relation between two entries, with every line, item and unit
        /// column null and the quantity 0. Unlike the line-based method, the target side arrives as
        /// ToInvoiceTentID, while the source entry's GXTENTID is looked up from FromInvoiceID.
        /// </summary>
        public static int GalaxyMetasximatismosXwrisGrammes(string FromInvoiceID, string ToInvoiceID, string ToInvoiceTentID, int FromInvoiceType, int ToInvoiceType)
        {
            try
            {
                DataTable FromCurrentInvoice = new DataTable();
                DataTable ToCurrentInvoice = new DataTable();
                string FromTentID = "";



                using (SqlConnection BackofficeConnection = new Connection().BackOfficeConnection())
                {
                    // Looks up the source entry's GXTENTID in the header table for the document
                    // type. If no header matches, ExecuteScalar returns null, ToString throws, and
                    // the call returns Error before any insert.
                    if (FromInvoiceType == (int)Enums.DocumentEntryType.Service)
                    {
                        using (SqlCommand cmd = new SqlCommand())
                        {
                            cmd.Connection = BackofficeConnection;
                            cmd.CommandText = "select GXTENTID FROM GXCOMMERCIALENTRY WHERE GXID=@GXID";

                            cmd.Parameters.Add(new SqlParameter("@GXID", FromInvoiceID.ToUpper()));

                            BackofficeConnection.Open();
                            FromTentID = cmd.ExecuteScalar().ToString();
                            BackofficeConnection.Close();
                        }
                    }
                    else if (FromInvoiceType == (int)Enums.DocumentEntryType.Product)
                    {
                        using (SqlCommand cmd = new SqlCommand())
                        {
                            cmd.Connection = BackofficeConnection;
                            cmd.CommandText = "select GXTENTID FROM GXITEMENTRY WHERE GXID=@GXID";

                            cmd.Parameters.Add(new SqlParameter("@GXID", FromInvoiceID.ToUpper()));

                            BackofficeConnection.Open();
                            FromTentID = cmd.ExecuteScalar().ToString();
                            BackofficeConnection.Close();
                        }
                    }
                    // Runs for any FromInvoiceType; when the type is neither Service nor Product,
                    // FromTentID keeps its initial value.
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        cmd.Connection = BackofficeConnection;
                        cmd.CommandText = "insert into GXTRADEENTRYRELATION (GXID,GXFROMTENTID,GXTOTENTID,GXRELATIONTYPE,GXFROMCENLID,GXTOCENLID,GXFROMIENLID,GXTOIENLID,GXITEMID,GXITCPID,GXSTITID,GXAQTY,GXAMEUNID) "
                                        + "values (newid(),@GXFROMTENTID,@GXTOTENTID,'4',null,null,null,null,null,null,null,0,null)";
                        cmd.Parameters.Add(new SqlParameter("@GXFROMTENTID", FromTentID));
                        cmd.Parameters.Add(new SqlParameter("@GXTOTENTID", ToInvoiceTentID));

                        // Open is needed here because ExecuteNonQuery, unlike Fill, does not open
                        // the connection itself; the earlier Close lets this Open succeed.
                        BackofficeConnection.Open();
                        cmd.ExecuteNonQuery();
                        BackofficeConnection.Close();
                    }
                }
                return (int)Enums.NetResult.Success;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                SetError.NewError("GalaxyMetasximatismosXwrisGrammes", ex, ex.Message);
                isItemInvoiceBusy = false;
                return (int)Enums.NetResult.Error;
            }
        }
        #endregion
        /// <summary>
        /// Prints the report layout stored at formpath for record ID, sending Copies copies to
        /// printerName without showing the print status dialog. Failures are only recorded through
        /// SetError.NewError, and nothing is returned to the caller.
        /// </summary>
        public static void PrintDevexpress(string formpath, string printerName, string ID, int Copies)
        {
            try
            {
                DataTable itemsTable = new DataTable();
                // Connection settings come from the first row of the MobileConnection table held
                // by ReadXml.Connection; a missing table or row throws into the catch.
                DataRow row = ReadXml.Connection.Tables["MobileConnection"].Rows[0];
                XtraReport report = new XtraReport();
                report.LoadLayout(formpath);
                // The layout must carry an SqlDataSource with MS SQL connection parameters.
                // Otherwise these as-casts yield null, and the next member access throws into the
                // catch.
                var sqlDataSource1 = report.DataSource as SqlDataSource;
                var parameters = sqlDataSource1.Connection.ConnectionParameters;
                (((parameters as MsSqlConnectionParameters)))
                    .DatabaseName =
                    row["InitialCatalog"].ToString();
                // Static fields pass these values to Form1_ConfigureDataConnection, which has no
                // other way to reach them, so they must be set before CreateDocument causes the
                // connection.
                ServerName = row["DataSource"].ToString();
                DatabaseName = row["InitialCatalog"].ToString();
                // UserID and Password are trimmed; the server and catalog names are not.
                UserID = row["UserID"].ToString().Trim();
                Password = row["Password"].ToString().Trim();
                (report.DataSource as SqlDataSource).ConfigureDataConnection += Form1_ConfigureDataConnection;
                // The first parameter defined in the layout receives ID; a layout with no
                // parameters throws here.
                report.Parameters[0].Value = ID;
                // Builds the pages, which runs the data query with the parameter and credentials
                // set above.
                report.CreateDocument();
                report.PrintingSystem.ShowPrintStatusDialog = false;
                report.PrinterName = printerName;
                // Copies is applied in StartPrint on the outgoing PrintDocument, narrowed to
                // short. The handler must be attached before Print, because printing begins there.
                report.PrintingSystem.StartPrint += (s, e) =>
                {
                    e.PrintDocument.PrinterSettings.Copies = (short)Copies;
                };
                report.Print("");
            }
            catch (Exception ex)
            {
                SetError.NewError("PrintDevexpress", ex, ex.Message);
            }
        }
        /// <summary>
        /// Ignores the connection stored in the layout and supplies SQL Server authentication built
        /// from the static fields set in PrintDevexpress.
        /// </summary>
        private static void Form1_ConfigureDataConnection(object sender, ConfigureDataConnectionEventArgs e)
        {
            e.ConnectionParameters = new MsSqlConnectionParameters(ServerName, DatabaseName, UserID, Password, MsSqlAuthorizationType.SqlServer);
        }

        /// <summary>
        /// Callers cannot await this method, and a call arriving while isWMSComInvoiceBusy is set
        /// returns at once without doing anything. Exceptions from the background work surface at
        /// the await, are logged, and clear the flag so a later call can run.
        /// </summary>
        public async static void SyncWMSComInvoice()
        {
            try
            {
                if (!isWMSComInvoiceBusy)
                {
                    isWMSComInvoiceBusy = true;
                    await Task.Run(new Action(() =>
                    {
                        // The INSERT procedure runs first, before the view is read below.
                        new SqlCommand("tConmarkethOrder_InvoiceView_INSERT").ExecuteStoreProcedure();

                        DataTable results = new DataTable();
                        // DISTINCT yields each MasterId once, aliased as BOID for the loop; Fill
                        // opens and closes the mobile connection itself.
                        using (var cmd = new SqlCommand("SELECT DISTINCT MasterId BOID FROM [SYNC].[tConmarkethOrder_InvoiceView];", new Connection().MobileConnection()))
                        using (var da = new SqlDataAdapter(cmd))
                            da.Fill(results);

                        // Each master id is passed on separately; a failure partway through leaves
                        // earlier ids processed and skips the rest.
                        foreach (DataRow boid in results.Rows)
                        {
                            new SqlCommand("tConmarkethOrder_MasterID_INSERT")
                                { Parameters = { new SqlParameter("@MasterID", boid["BOID"]) } }.ExecuteStoreProcedure();
                        }

                    }));
                    // Reached only after the background work finishes, so the flag stays set for
                    // the whole run.
                    isWMSComInvoiceBusy = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                SetError.NewError("SyncWMSComInvoice4", ex, ex.Message);
                isWMSComInvoiceBusy = false;
            }
        }
        /// <summary>
        /// Same steps as SyncWMSComInvoice, but guarded by isWMSItemInvoiceBusy. Because the two
        /// flags are separate, both methods can run at once, and both execute the same procedures.
        /// </summary>
        public async static void SyncWMSItemInvoice()
        {
            try
            {
                if (!isWMSItemInvoiceBusy)
                {
                    isWMSItemInvoiceBusy = true;
                    await Task.Run(new Action(() =>
                    {
                        new SqlCommand("tConmarkethOrder_InvoiceView_INSERT").ExecuteStoreProcedure();

                        DataTable results = new DataTable();
                        using (var cmd = new SqlCommand("SELECT DISTINCT MasterId BOID FROM [SYNC].[tConmarkethOrder_InvoiceView];", new Connection().MobileConnection()))
                        using (var da = new SqlDataAdapter(cmd))
                            da.Fill(results);

                        foreach (DataRow boid in results.Rows)
                        {
                            new SqlCommand("tConmarkethOrder_MasterID_INSERT")
                                { Parameters = { new SqlParameter("@MasterID", boid["BOID"]) } }.ExecuteStoreProcedure();
                        }

                    }));
                    isWMSItemInvoiceBusy = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                SetError.NewError("SyncWMSItemInvoice4", ex, ex.Message);
                isWMSItemInvoiceBusy = false;
            }
        }
        /// <summary>
        /// Returns the BOID from the mobile-database table named by Table for the row whose ID
        /// matches. It returns DBNull.Value when no row matches or the query fails, so callers
        /// always get a non-null object. Table is placed into the SQL text directly, while ID goes
        /// through a parameter.
        /// </summary>
        private static object getBOID(string Table, object ID)
        {
            try
            {
                using (SqlConnection MobileConnection = new Connection().MobileConnection())
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = MobileConnection;
                    cmd.CommandText = "Select BOID From " + Table + " Where ID=@ID;";

                    cmd.Parameters.Add(new SqlParameter("@ID", ID));

                    MobileConnection.Open();

                    object result = null;
                    // ExecuteScalar gives null when no row matches and DBNull.Value when BOID
                    // itself is null; mapping null to DBNull makes both cases look the same to
                    // callers.
                    result = cmd.ExecuteScalar();
                    if (result == null)
                        result = DBNull.Value;

                    MobileConnection.Close();
                    return result;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // The message records the table and id so the failing lookup can be identified.
                SetError.NewError("getBOID", ex, ex.Message + " Table:" + Table + " ID:" + ID);
                return DBNull.Value;
            }
        }
    }
}
