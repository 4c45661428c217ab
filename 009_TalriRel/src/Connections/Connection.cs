/*
 * Builds connections and connection strings for two SQL Server targets and one Oracle target, plus
 * a remote channel setup. Each member reads the first row of a named table in ReadXml.Connection
 * (the channel also reads ReadXml.Settings), trims each field and joins the parts. No member opens
 * a connection, so callers must open and dispose what they receive. Every member catches its own
 * failures and returns null after writing to the console, to SetLog, or both, so callers must
 * check for null.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using Oracle.ManagedDataAccess.Client;
using DalreTix.Sand.RemoteExt.Transport;

using TalriRel.Functions;
using TalriRel.Settings;

namespace TalriRel.Connections
{
    public class Connection
    {
        /// <summary>
        /// Shared by MobileConnection and BackOfficeConnection. Each call replaces it and their
        /// catch paths reset it to null, so it holds only the last connection built by either.
        /// </summary>
        SqlConnection SqlConn;
        /// <summary>
        /// Set by InitSLChannel. If a failure occurs after the new object is created, this field
        /// keeps that partly filled object while the method returns null.
        /// </summary>
        lormetroChannelSetup chanSet;

        /// <summary>
        /// Reads the "MobileConnection" table and returns an unopened SqlConnection with user ID
        /// and password authentication.
        /// </summary>
        public SqlConnection MobileConnection()
        {
            try
            {
                SqlConn = new SqlConnection();
                DataTable t_configcon = new DataTable();
                DataRow configcon;

                //set data source of the connection
                t_configcon = ReadXml.Connection.Tables["MobileConnection"];
                // Only the first row is used. A missing table or an empty one throws here, and the
                // catch then returns null.
                configcon = t_configcon.Rows[0];
                SqlConn.ConnectionString = "Data Source=" + configcon["DataSource"].ToString().Trim() + ";Initial Catalog=" + configcon["InitialCatalog"].ToString().Trim() + ";User ID=" + configcon["UserID"].ToString().Trim() + ";Password=" + configcon["Password"].ToString().Trim() + ";";

                // The connection is configured but not opened; the caller owns it.
                return SqlConn;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);

                SqlConn = null;
                return null;
            }
        }

        /// <summary>
        /// Same steps as MobileConnection, but it reads the "GalaxyConnection" table and also logs
        /// failures through SetLog.
        /// </summary>
        public SqlConnection BackOfficeConnection()
        {
            try
            {
                SqlConn = new SqlConnection();
                DataTable t_configcon = new DataTable();
                DataRow configcon;

                t_configcon = ReadXml.Connection.Tables["GalaxyConnection"];
                configcon = t_configcon.Rows[0];

                SqlConn.ConnectionString = "Data Source=" + configcon["DataSource"].ToString().Trim() + ";Initial Catalog=" + configcon["InitialCatalog"].ToString().Trim() + ";User ID=" + configcon["UserID"].ToString().Trim() + ";Password=" + configcon["Password"].ToString().Trim() + ";";

                return SqlConn;
            }
            catch (Exception ex)
            {
                SetLog.NewError("GalaxyConnection", ex.ToString(), ex.Message);

                Console.WriteLine(ex.Message);

                SqlConn = null;
                return null;
            }
        }
        public OracleConnection BackOfficeOraConnection()
        {
            try
            {
                // This local hides the SqlConn field, so this method leaves the field untouched.
                OracleConnection SqlConn = new OracleConnection();
                DataTable t_configcon = new DataTable();
                DataRow configcon;

                t_configcon = ReadXml.Connection.Tables["GalaxyConnection"];
                configcon = t_configcon.Rows[0];

                // Reuses the "GalaxyConnection" row differently: DataSource becomes the TCP host
                // with the port fixed at 1521, and InitialCatalog becomes the service name.
                SqlConn.ConnectionString = "Data Source=" +
                    "(DESCRIPTION =" +
                    "(ADDRESS = (PROTOCOL = TCP)(HOST =" + configcon["DataSource"].ToString().Trim() + ")(PORT = 1521))" +
                    "(CONNECT_DATA = " +
                    "(SERVER = DEDICATED)" +
                    "(SERVICE_NAME = " + configcon["InitialCatalog"].ToString().Trim() + ")));" +
                    "Password=" + configcon["Password"].ToString().Trim() + ";" +
                    " User ID=" + configcon["UserID"].ToString().Trim() + ";";

                return SqlConn;
            }
            catch (Exception ex)
            {
                SetLog.NewError("OracleConnection", ex.ToString(), ex.Message);

                Console.WriteLine(ex.Message);
                return null;
            }
        }

        public lormetroChannelSetup InitSLChannel()
        {
            try
            {
                DataTable t_configcon = new DataTable();
                DataRow configcon;
                // The channel settings come from the "RemoteExtConnection" table, and the timeout
                // choice comes from the "Timers" table in Settings.
                t_configcon = ReadXml.Connection.Tables["RemoteExtConnection"];
                configcon = t_configcon.Rows[0];

                DataTable t_timer = ReadXml.Settings.Tables["Timers"];

                chanSet = new lormetroChannelSetup();
                // bool.Parse accepts only true or false, ignoring case, and any other text makes
                // the method return null. True gives TimeSpan.MaxValue; otherwise the timeout is
                // two minutes.
                if (bool.Parse(t_timer.Rows[0]["PermanentUser"].ToString()))
                    chanSet.TimeOut = TimeSpan.MaxValue;
                else
                    chanSet.TimeOut = TimeSpan.FromMinutes(2);
                // ExtServer addresses the channel itself, while GalaxyServer goes on the nested
                // Server settings. Each must be an absolute URI, or the Uri constructor throws.
                chanSet.ServerAddress = new Uri(configcon["ExtServer"].ToString().Trim());
                chanSet.Server.Address = new Uri(configcon["GalaxyServer"].ToString().Trim());
                chanSet.Server.DomainName = configcon["DomainName"].ToString().Trim();
                chanSet.Server.DatabaseAlias = configcon["Alias"].ToString().Trim();
                chanSet.Server.SchemaAssemblies = "Glx.Schema";
                // 20 * 60 = 1200, and the same value is used for both the client and command
                // timeouts.
                chanSet.Server.ClientTimeout = 20 * 60;
                chanSet.Server.CommandTimeout = 20 * 60;
                chanSet.Server.UserName = configcon["Username"].ToString().Trim();
                chanSet.Server.Password = configcon["Password"].ToString().Trim();
                return chanSet;

            }
            catch (Exception ex)
            {
                SetLog.NewError("RExConnectionCheck", ex.ToString(), ex.Message);

                return null;
            }
        }

        /// <summary>
        /// Builds the same string as MobileConnection from the same table, without creating a
        /// connection object or touching any field.
        /// </summary>
        public static string MobileConnectionString
        {
            get
            {
                try
                {
                    string constr = string.Empty;
                    DataTable t_configcon = new DataTable();
                    DataRow configcon;

                    //set data source of the connection
                    t_configcon = ReadXml.Connection.Tables["MobileConnection"];
                    configcon = t_configcon.Rows[0];
                    constr = "Data Source=" + configcon["DataSource"].ToString().Trim() + ";Initial Catalog=" + configcon["InitialCatalog"].ToString().Trim() + ";User ID=" + configcon["UserID"].ToString().Trim() + ";Password=" + configcon["Password"].ToString().Trim() + ";";

                    return constr;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    return null;
                }
            }
        }
        /// <summary>
        /// Builds the same string as BackOfficeConnection for callers that need only the text.
        /// </summary>
        public static string BackOfficeConnectionString
        {
            get
            {
                try
                {
                    string constr = string.Empty;
                    DataTable t_configcon = new DataTable();
                    DataRow configcon;

                    t_configcon = ReadXml.Connection.Tables["GalaxyConnection"];
                    configcon = t_configcon.Rows[0];
                    constr = "Data Source=" + configcon["DataSource"].ToString().Trim() + ";Initial Catalog=" + configcon["InitialCatalog"].ToString().Trim() + ";User ID=" + configcon["UserID"].ToString().Trim() + ";Password=" + configcon["Password"].ToString().Trim() + ";";
                    return constr;
                }
                catch (Exception ex)
                {
                    // Unlike the other catches, this one passes the exception object itself to
                    // SetLog rather than its ToString text.
                    SetLog.NewError("MobileConnectionString", ex, ex.Message);

                    Console.WriteLine(ex.Message);
                    return null;
                }
            }
        }
    }
}
