/*
 * Builds database connections and a remote channel setup from connection settings held in
 * Settings.ReadXml. Each target is a named table whose first row supplies its values. The two SQL
 * Server methods and the Oracle method return unopened connection objects, and two static
 * properties return the same SQL Server strings without needing an instance. InitSLChannel
 * combines the remote-connection row with the Timers row of the settings data to fill a channel
 * setup. Every method and property re-reads the settings on each call and answers any failure with
 * null rather than throwing.
 */
using Oracle.ManagedDataAccess.Client;
using DalreTix.Sand.RemoteExt.Transport;
using System;
using System.Data;
using System.Data.SqlClient;
using Settings = TalriRel.Settings;

namespace AlnoRex.Config.Connections
{
    public class Connection
    {
        /// <summary>
        /// Holds the connection most recently built by MobileConnection or BackOfficeConnection;
        /// each call replaces it, and a failed call sets it to null.
        /// </summary>
        private SqlConnection SqlConn = null;
        /// <summary>
        /// Holds the setup from the latest InitSLChannel call; a failure after the object is
        /// created leaves it here partly filled, even though null is returned.
        /// </summary>
        private lormetroChannelSetup chanSet = null;

        /// <summary>
        /// Returns a SqlConnection for the first row of the MobileConnection table, which the
        /// caller must open and dispose. Each field is trimmed, so a DataSource of " srv " yields
        /// "Data Source=srv;".
        /// </summary>
        public SqlConnection MobileConnection()
        {
            try
            {
                SqlConn = new SqlConnection();

                DataTable dtbl = new DataTable();
                dtbl = Settings.ReadXml.Connection.Tables["MobileConnection"];

                // A missing table makes dtbl null and an empty table has no row 0; either case
                // throws and lands in the catch below, which logs the message and returns null.
                DataRow dr = dtbl.Rows[0];

                SqlConn.ConnectionString = "Data Source=" + dr["DataSource"].ToString().Trim() + ";Initial Catalog=" + dr["InitialCatalog"].ToString().Trim() + ";User ID=" + dr["UserID"].ToString().Trim() + ";Password=" + dr["Password"].ToString().Trim() + ";";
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
        /// Works like MobileConnection but reads the GalaxyConnection table, and it shares the
        /// SqlConn field with that method.
        /// </summary>
        public SqlConnection BackOfficeConnection()
        {
            try
            {
                SqlConn = new SqlConnection();

                DataTable dtbl = new DataTable();
                dtbl = Settings.ReadXml.Connection.Tables["GalaxyConnection"];

                DataRow dr = dtbl.Rows[0];

                SqlConn.ConnectionString = "Data Source=" + dr["DataSource"].ToString().Trim() + ";Initial Catalog=" + dr["InitialCatalog"].ToString().Trim() + ";User ID=" + dr["UserID"].ToString().Trim() + ";Password=" + dr["Password"].ToString().Trim() + ";";
                return SqlConn;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                SqlConn = null;
                return null;
            }
        }

        public OracleConnection BackOfficeOraConnection()
        {
            try
            {
                OracleConnection connection = new OracleConnection();

                DataTable dtbl = new DataTable();
                dtbl = Settings.ReadXml.Connection.Tables["GalaxyConnection"];

                DataRow dr = dtbl.Rows[0];

                // The row's DataSource becomes the host and InitialCatalog the service name in a
                // full TCP descriptor on fixed port 1521, so no tnsnames entry is needed.
                connection.ConnectionString = "Data Source=(DESCRIPTION =(ADDRESS = (PROTOCOL = TCP)(HOST =" + dr["DataSource"].ToString().Trim() + ")(PORT = 1521))(CONNECT_DATA = (SERVER = DEDICATED)(SERVICE_NAME = " + dr["InitialCatalog"].ToString().Trim() + ")));Password=" + dr["Password"].ToString().Trim() + "; User ID=" + dr["UserID"].ToString().Trim() + ";";

                return connection;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Unlike the SQL Server methods, no field is reset here because the connection
                // lives only in a local variable.
                return null;
            }
        }

        public lormetroChannelSetup InitSLChannel()
        {
            try
            {
                DataTable dtbl = new DataTable();
                dtbl = Settings.ReadXml.Connection.Tables["RemoteExtConnection"];
                DataRow dr = dtbl.Rows[0];

                // Get Time Out Values from Timers
                DataTable dtbl1 = Settings.ReadXml.Settings.Tables["Timers"];

                chanSet = new lormetroChannelSetup();

                // bool.Parse accepts only "True" or "False" in any case; any other value throws,
                // and the method returns null. A permanent user gets an unlimited timeout, and
                // anyone else gets two minutes.
                if (bool.Parse(dtbl1.Rows[0]["PermanentUser"].ToString()))
                {
                    chanSet.TimeOut = TimeSpan.MaxValue;
                }
                else
                {
                    chanSet.TimeOut = TimeSpan.FromMinutes(2);
                }
                // Each Uri must be absolute and well formed, otherwise the constructor throws and
                // the catch returns null.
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
            catch
            {
                // Failures here are swallowed without logging, unlike the other members, so a null
                // result gives no hint of the cause.
                return null;
            }
        }

        /// <summary>
        /// Static form of MobileConnection that returns just the string, so it needs no instance
        /// and touches no field; a failure logs the message and yields null.
        /// </summary>
        public static string MobileConnectionString
        {
            get
            {
                try
                {
                    string SqlConnString = string.Empty;

                    DataTable dtbl = new DataTable();
                    dtbl = Settings.ReadXml.Connection.Tables["MobileConnection"];

                    DataRow dr = dtbl.Rows[0];

                    SqlConnString = "Data Source=" + dr["DataSource"].ToString().Trim() + ";Initial Catalog=" + dr["InitialCatalog"].ToString().Trim() + ";User ID=" + dr["UserID"].ToString().Trim() + ";Password=" + dr["Password"].ToString().Trim() + ";";

                    return SqlConnString;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Builds the GalaxyConnection row into the SQL Server string format, not the Oracle
        /// descriptor used by BackOfficeOraConnection.
        /// </summary>
        public static string BackOfficeConnectionString
        {
            get
            {
                try
                {
                    string _BackOfficeConnection = string.Empty;

                    DataTable dtbl = new DataTable();
                    dtbl = Settings.ReadXml.Connection.Tables["GalaxyConnection"];

                    DataRow dr = dtbl.Rows[0];

                    _BackOfficeConnection = "Data Source=" + dr["DataSource"].ToString().Trim() + ";Initial Catalog=" + dr["InitialCatalog"].ToString().Trim() + ";User ID=" + dr["UserID"].ToString().Trim() + ";Password=" + dr["Password"].ToString().Trim() + ";";

                    return _BackOfficeConnection;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    return null;
                }
            }
        }
    }
}
