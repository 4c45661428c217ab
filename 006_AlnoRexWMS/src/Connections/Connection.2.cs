/*
 * Builds connection objects and connection strings for two SQL Server databases, an Oracle
 * database and a remote channel, all from the first row of tables in ReadXml.Connection. Each
 * member reads its named table and joins trimmed fields into a connection string or setup object,
 * which it returns unopened, so callers must open it themselves. On failure the members return
 * null, so callers must check for null. All but MobileConnectionString also record the error
 * through SetError.NewError. MobileConnection and BackOfficeConnection both overwrite the shared
 * SqlConn field, so it holds only the most recently built connection. InitSLChannel also reads the
 * Timers settings table to choose the channel timeout.
 */
using System;
using System.Net.Sockets;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using AlnoRexWMS.Settings;
using AlnoRexWMS.Functions;
using Oracle.ManagedDataAccess.Client;
using DalreTix.Sand.RemoteExt.Transport;
using System.Net.NetworkInformation;

namespace AlnoRexWMS.Connections
{
    public class Connection
    {
        /// <summary>
        /// Holds the last connection built by MobileConnection or BackOfficeConnection, and is
        /// reset to null when either of them fails.
        /// </summary>
        private SqlConnection SqlConn = null;
        /// <summary>
        /// Keeps the setup from the latest InitSLChannel call; a failure partway through leaves
        /// whatever was already assigned here.
        /// </summary>
        private lormetroChannelSetup chanSet = null;

        #region Connexión de base de datos.
        // Estas propiedades están por si se piensa mantener la conexión para
        // secuencias que hagan falla si no se cierra cuando las esté ejecutando
        public static string MobileConnectionString
        {
            // Reads row 0 of MobileConnection; for DataSource " srv " and InitialCatalog "db" the
            // result starts "Data Source=srv;Initial Catalog=db;". A missing table, an empty table
            // or a missing column throws, and the catch returns null after writing only to the
            // console.
            get
            {
                try
                {
                    string sConnect = string.Empty;
                    DataTable tableConn = new DataTable();
                    tableConn = ReadXml.Connection.Tables["MobileConnection"];
                    DataRow drWrh = tableConn.Rows[0];
                    sConnect = "Data Source=" + drWrh["DataSource"].ToString().Trim() +
                               ";Initial Catalog=" + drWrh["InitialCatalog"].ToString().Trim() +
                               ";User ID=" + drWrh["UserID"].ToString().Trim() +
                               ";Password=" + drWrh["Password"].ToString().Trim() + ";";
                    return sConnect;
                }
                catch (Exception er)
                {
                    Console.WriteLine(er.Message);
                    return null;
                }
            }
        }
        /// <summary>
        /// Same format as MobileConnectionString, but built from row 0 of the GalaxyConnection
        /// table, and failures are also passed to SetError.NewError.
        /// </summary>
        public static string BackOfficeConnectionString
        {
            get
            {
                try
                {
                    string sConnect = string.Empty;
                    DataTable tableConn = new DataTable();
                    tableConn = ReadXml.Connection.Tables["GalaxyConnection"];
                    DataRow drGlx = tableConn.Rows[0];
                    sConnect = "Data Source=" + drGlx["DataSource"].ToString().Trim() +
                               ";Initial Catalog=" + drGlx["InitialCatalog"].ToString().Trim() +
                               ";User ID=" + drGlx["UserID"].ToString().Trim() +
                               ";Password=" + drGlx["Password"].ToString().Trim() + ";";
                    return sConnect;
                }
                catch (Exception er)
                {
                    SetError.NewError("MobileConnectionString", (object)er, er.Message);
                    Console.WriteLine(er.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Sets only ConnectionString and returns the connection closed; opening and disposing it
        /// is the caller's job.
        /// </summary>
        public SqlConnection MobileConnection()
        {
            try
            {
                SqlConn = new SqlConnection();
                DataTable tableMob = new DataTable();
                tableMob = ReadXml.Connection.Tables["MobileConnection"];
                DataRow drMob = tableMob.Rows[0];

                // Values are joined as read, so a value containing a semicolon would change the
                // meaning of the string.
                SqlConn.ConnectionString = "Data Source=" + drMob["DataSource"].ToString().Trim() +
                                           ";Initial Catalog=" + drMob["InitialCatalog"].ToString().Trim() +
                                           ";User ID=" + drMob["UserID"].ToString().Trim() +
                                           ";Password=" + drMob["Password"].ToString().Trim() + ";";
                return SqlConn;
            }
            catch (Exception er)
            {
                SetError.NewError("MobileConnection", er.ToString(), er.Message);
                Console.WriteLine(er.Message);
                SqlConn = null;
                return null;
            }

        }

        /// <summary>
        /// Works like MobileConnection but reads GalaxyConnection, and it replaces whatever SqlConn
        /// held from an earlier call.
        /// </summary>
        public SqlConnection BackOfficeConnection()
        {
            try
            {
                SqlConn = new SqlConnection();
                DataTable tableGlx = new DataTable();
                tableGlx = ReadXml.Connection.Tables["GalaxyConnection"];
                DataRow drGlx = tableGlx.Rows[0];

                SqlConn.ConnectionString = "Data Source=" + drGlx["DataSource"].ToString().Trim() +
                                           ";Initial Catalog=" + drGlx["InitialCatalog"].ToString().Trim() +
                                           ";User ID=" + drGlx["UserID"].ToString().Trim() +
                                           ";Password=" + drGlx["Password"].ToString().Trim() + ";";

                return SqlConn;
            }
            catch (Exception er)
            {
                SetError.NewError("GalaxyConnection", er.ToString(), er.Message);
                Console.WriteLine(er.Message);
                SqlConn = null;
                return null;
            }
        }

        /// <summary>
        /// Uses the same GalaxyConnection row, but the Oracle string has no Initial Catalog because
        /// the Data Source names the database. The connection lives in a local variable, so SqlConn
        /// is left unchanged.
        /// </summary>
        public OracleConnection BackOfficeOraConnection()
        {
            try
            {
                OracleConnection OraConn = new OracleConnection();
                DataTable tableGlx = new DataTable();
                tableGlx = ReadXml.Connection.Tables["GalaxyConnection"];
                DataRow drGlx = tableGlx.Rows[0];

                OraConn.ConnectionString = "Data Source=" + drGlx["DataSource"].ToString().Trim() +
                                           "; User Id=" + drGlx["UserID"].ToString().Trim() +
                                           "; Password=" + drGlx["Password"].ToString().Trim() + ";";
                return OraConn;
            }
            catch (Exception er)
            {
                SetError.NewError("OracleConnection", er.ToString(), er.Message);
                Console.WriteLine(er.Message);
                return null;
            }
        }

        #region Conexion de REx //
        /// <summary>
        /// Método encargado de la conexión con la API de SAND
        /// </summary>
        public lormetroChannelSetup InitSLChannel()
        {
            try
            {
                DataTable tableConn = new DataTable();
                tableConn = ReadXml.Connection.Tables["RemoteExtConnection"];
                DataRow drRex = tableConn.Rows[0];
                // The Timers settings table is read here, so a missing Timers table fails the
                // whole setup as well.
                DataTable tableSets = ReadXml.Settings.Tables["Timers"];

                chanSet = new lormetroChannelSetup();
                // bool.Parse accepts "True" or "false" in any case; any other text throws, and the
                // catch returns null.
                if (bool.Parse(tableSets.Rows[0]["PermanentUser"].ToString()))
                    chanSet.TimeOut = TimeSpan.MaxValue;
                else
                    chanSet.TimeOut = TimeSpan.FromMinutes(2);
                // The Uri constructor throws on an empty or relative address, which ends in the
                // catch below.
                chanSet.ServerAddress = new Uri(drRex["ExtServer"].ToString().Trim());
                chanSet.Server.Address = new Uri(drRex["GalaxyServer"].ToString().Trim());
                chanSet.Server.DomainName = drRex["DomainName"].ToString().Trim();
                chanSet.Server.DatabaseAlias = drRex["Alias"].ToString().Trim();
                // These values are fixed in code and are not read from the configuration row.
                chanSet.Server.SchemaAssemblies = "Glx.Schema";
                chanSet.Server.ClientTimeout = 1200;
                chanSet.Server.CommandTimeout = 1200;
                chanSet.Server.UserName = drRex["Username"].ToString().Trim();
                chanSet.Server.Password = drRex["Password"].ToString().Trim();

                return chanSet;
            }
            catch (Exception er)
            {

                // Unlike the SQL methods, this failure is not written to the console.
                SetError.NewError("RExConnectionCheck", er.ToString(), er.Message);
                return null;
            }
        }

        #endregion Conexion de REx //
        #endregion Conexión de base de datos.
    }
}
