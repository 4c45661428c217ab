/*
 * Builds connections from settings loaded by ReadXml: SQL Server connections for the mobile and
 * back-office databases, an Oracle connection to the back office, and a channel setup for the
 * remote-extension server. Each method reads the first row of a named table in ReadXml.Connection
 * and concatenates DataSource, InitialCatalog, UserID and Password into a connection string.
 * Connections are returned unopened. Every member catches its own exceptions, logs them (most
 * through SetError.NewError) and returns null, so callers must check the result.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using AlnoRex.Functions;
using AlnoRexWMS.Settings;
using Oracle.DataAccess.Client;
using DalreTix.Sand.RemoteExt.Transport;

namespace AlnoRex.Connections
{
    public class Connection
    {
        /// <summary>
        /// Shared by MobileConnection and BackOfficeConnection: each call overwrites it with a new
        /// connection, and a failure resets it to null.
        /// </summary>
        SqlConnection SqlConn = null;
        /// <summary>
        /// Holds the last channel setup built by InitSLChannel.
        /// </summary>
        lormetroChannelSetup chanSet = null;

        /// <summary>
        /// A missing MobileConnection table makes dt null, and an empty row set makes Rows[0]
        /// throw. Either error is caught and becomes a null return.
        /// </summary>
        public SqlConnection MobileConnection()
        {
            try
            {
                SqlConn = new SqlConnection();

                var dt = new DataTable();
                dt = ReadXml.Connection.Tables["MobileConnection"];
                var dr = dt.Rows[0];

                // Each value is trimmed before joining, so DataSource ' srv ' with InitialCatalog
                // 'db' gives a string starting 'Data Source=srv;Initial Catalog=db;'.
                SqlConn.ConnectionString = @"Data Source=" + dr["DataSource"].ToString().Trim() + ";Initial Catalog=" + dr["InitialCatalog"].ToString().Trim() + ";User ID=" + dr["UserID"].ToString().Trim() + ";Password=" + dr["Password"].ToString().Trim() + ";";

                return SqlConn;

            }
            catch (Exception ex)
            {
                SetError.NewError("MobileConnection",ex.ToString()??"" ,ex.Message);
                Console.WriteLine(ex.Message);
                SqlConn = null;
                return null;
            }
        }

        /// <summary>
        /// Works like MobileConnection but reads the back-office connection table instead.
        /// </summary>
        public SqlConnection BackOfficeConnection()
        {
            try
            {
                SqlConn = new SqlConnection();

                var dt = new DataTable();
                dt = ReadXml.Connection.Tables["GalaxyConnection"];
                var dr = dt.Rows[0];



                SqlConn.ConnectionString = @"Data Source=" + dr["DataSource"].ToString().Trim() + ";Initial Catalog=" + dr["InitialCatalog"].ToString().Trim() + ";User ID=" + dr["UserID"].ToString().Trim() + ";Password=" + dr["Password"].ToString().Trim() + ";";


                return SqlConn;

            }
            catch (Exception ex)
            {
                SetError.NewError("GalaxyConnection", ex.ToString() ?? "", ex.Message);
                Console.WriteLine(ex.Message);
                SqlConn = null;
                return null;
            }
        }

        /// <summary>
        /// Reads the same back-office row as BackOfficeConnection but leaves out InitialCatalog;
        /// this Oracle string carries only data source, user and password. It uses a local variable
        /// and does not touch the SqlConn field.
        /// </summary>
        public OracleConnection BackOfficeOraConnection()
        {
            try
            {
                var Connection = new OracleConnection();

                var dt = new DataTable();
                dt = ReadXml.Connection.Tables["GalaxyConnection"];
                var dr = dt.Rows[0];

                Connection.ConnectionString = @"Data Source=" + dr["DataSource"].ToString().Trim() + "; User Id=" +
                                              dr["UserID"].ToString().Trim() + "; Password=" +
                                              dr["Password"].ToString().Trim() + ";";

                return Connection;

            }
            catch (Exception ex)
            {
                SetError.NewError("OracleConnection", ex.ToString() ?? "", ex.Message);
                Console.WriteLine(ex.Message);

                return null;
            }
        }

        /// <summary>
        /// Fills a channel setup from the first row of RemoteExtConnection and the first row of the
        /// Timers settings table. A missing row, an unparsable PermanentUser flag or a malformed
        /// URI throws, and the method returns null.
        /// </summary>
        public lormetroChannelSetup InitSLChannel()
        {
            try
            {
                var connectionRex = new DataTable();
                connectionRex = ReadXml.Connection.Tables["RemoteExtConnection"];
                var dr = connectionRex.Rows[0];

                var settings = ReadXml.Settings.Tables["Timers"];
                chanSet = new lormetroChannelSetup();
                // bool.Parse accepts only true or false, in any letter case. True gives the
                // channel the largest possible TimeSpan as its timeout; otherwise the timeout is
                // two minutes.
                if (bool.Parse(settings.Rows[0]["PermanentUser"].ToString()))
                {
                    chanSet.TimeOut = TimeSpan.MaxValue;
                }
                else
                {
                    chanSet.TimeOut = TimeSpan.FromMinutes(2);
                }

                // ServerAddress comes from ExtServer, while Server.Address comes from a separate
                // column, so the two can name different hosts.
                chanSet.ServerAddress = new Uri(dr["ExtServer"].ToString().Trim());
                chanSet.Server.Address = new Uri(dr["GalaxyServer"].ToString().Trim());
                chanSet.Server.DomainName = dr["DomainName"].ToString().Trim();
                chanSet.Server.DatabaseAlias = dr["Alias"].ToString().Trim();
                chanSet.Server.SchemaAssemblies = "Glx.Schema";
                chanSet.Server.ClientTimeout = 1200;
                chanSet.Server.CommandTimeout = 1200;
                chanSet.Server.UserName = dr["Username"].ToString().Trim();
                chanSet.Server.Password = dr["Password"].ToString().Trim();

                return chanSet;
            }
            catch (Exception ex)
            {
                SetError.NewError("RExConnectionCheck", ex.ToString() ?? "", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Static counterpart of MobileConnection that returns only the string. On failure it
        /// returns null and writes to the console only, without calling SetError.
        /// </summary>
        public static string MobileConnectionString
        {
            get
            {
                try
                {
                    string cnn = string.Empty;

                    var dt = new DataTable();
                    dt = ReadXml.Connection.Tables["MobileConnection"];
                    var dr = dt.Rows[0];

                    cnn = @"Data Source=" + dr["DataSource"].ToString().Trim() + ";Initial Catalog=" + dr["InitialCatalog"].ToString().Trim() + ";User ID=" + dr["UserID"].ToString().Trim() + ";Password=" + dr["Password"].ToString().Trim() + ";";


                    return cnn;

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Static string form of the back-office SQL settings, built exactly as in
        /// BackOfficeConnection.
        /// </summary>
        public static string BackOfficeConnectionString
        {
            get
            {
                try
                {
                    string cnn = string.Empty;


                    var dt = new DataTable();
                    dt = ReadXml.Connection.Tables["GalaxyConnection"];
                    var dr = dt.Rows[0];



                    cnn = @"Data Source=" + dr["DataSource"].ToString().Trim() + ";Initial Catalog=" + dr["InitialCatalog"].ToString().Trim() + ";User ID=" + dr["UserID"].ToString().Trim() + ";Password=" + dr["Password"].ToString().Trim() + ";";


                    return cnn;

                }
                catch (Exception ex)
                {
                    SetError.NewError("MobileConnectionString", ex, ex.Message);
                    Console.WriteLine(ex.Message);
                    return null;
                }
            }
        }
    }
}
