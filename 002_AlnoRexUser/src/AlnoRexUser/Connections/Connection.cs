/*
 * Builds connection objects for two SQL Server databases, an Oracle database and a remote channel,
 * all from settings loaded by ReadXml. Each member takes row 0 of a named table in
 * ReadXml.Connection, trims each column and joins the values into a connection string or channel
 * settings. The Mobile and Galaxy pairs build the same string twice: once as a static property and
 * once on a new SqlConnection kept in a field. Nothing here opens a connection. Every member
 * catches any exception and returns null, so ReadXml must already hold the tables.
 */
using System;
using System.Data;
using AlnoRexUser.Functions;
using AlnoRexWMS.Settings;
using System.Data.SqlClient;
using Oracle.DataAccess.Client;

namespace AlnoRexUser.Connections
{
    public class Connection
    {
        #region - Private Variables -

        /// <summary>
        /// Holds the SqlConnection from the latest MobileConnection or BackOfficeConnection call on
        /// this instance. Each call replaces it, and a failed call sets it to null.
        /// </summary>
        private SqlConnection SqlConn = null;
        /// <summary>
        /// Set by InitSLChannel to the setup object it builds. Each call replaces the previous
        /// object as soon as it starts.
        /// </summary>
        private DalreTix.Sand.RemoteExt.Transport.lormetroChannelSetup chanSet = null;

        #endregion

        #region - MOBILE SERVER CONNECTION -

        /// <summary>
        /// Ράβει ξανά το ConnectionString του Mobile.
        /// </summary>

        public static string MobileConnectionString
        {
            // Joins the four trimmed columns of row 0: DataSource " srv1 " and InitialCatalog
            // "Mob" give "Data Source=srv1;Initial Catalog=Mob;User ID=…;Password=…;". A missing
            // table, an empty table or a missing column throws inside the try, and the getter
            // returns null.
            get
            {
                try
                {
                    string ConnStr = string.Empty;

                    DataTable ConnectionConfiguration = new DataTable();
                    ConnectionConfiguration = ReadXml.Connection.Tables["MobileConnection"];
                    DataRow DRow = ConnectionConfiguration.Rows[0];

                    ConnStr = "Data Source=" + DRow["DataSource"].ToString().Trim() +
                                ";Initial Catalog=" + DRow["InitialCatalog"].ToString().Trim() +
                                ";User ID=" + DRow["UserID"].ToString().Trim() +
                                ";Password=" + DRow["Password"].ToString().Trim() + ";";
                    return ConnStr;
                }
                catch (Exception err)
                {
                    // This path only writes to the console. It does not call SetError as the other
                    // members do.
                    Console.WriteLine(err.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Ανοίγει Σύνδεση με τον Mobile Server.
        /// </summary>
        public SqlConnection MobileConnection()
        {
            // Builds the same string as MobileConnectionString and hands back the SqlConnection
            // unopened, so the caller opens and disposes it. If the setter cannot parse the
            // string, for instance because a column value holds a semicolon, the call also ends in
            // the catch.
            try
            {
                // Κλάσση Mobile
                SqlConn = new SqlConnection();
                // Παίρνουμε το config με την βοήθεια του ReadConfig. Βάζουμε τα values σε ένα SqlConnection ConnectionString
                DataTable ConnectionConfiguration = new DataTable();
                ConnectionConfiguration = ReadXml.Connection.Tables["MobileConnection"];
                DataRow DRow = ConnectionConfiguration.Rows[0];

                SqlConn.ConnectionString = "Data Source=" + DRow["DataSource"].ToString().Trim() +
                            ";Initial Catalog=" + DRow["InitialCatalog"].ToString().Trim() +
                            ";User ID=" + DRow["UserID"].ToString().Trim() +
                            ";Password=" + DRow["Password"].ToString().Trim() + ";";

                return SqlConn;
            }
            catch (Exception err)
            {
                // Records the full exception text under "MobileConnection". SqlConn is then
                // cleared so the field does not keep a connection whose setup failed.
                SetError.NewError("MobileConnection", err.ToString() ?? "", err.Message);
                Console.WriteLine(err.Message);
                SqlConn = null;
                return null;
            }
        }

        #endregion

        #region - GALAXY SERVER CONNECTION -

        /// <summary>
        /// Ράβει ξανά το ConnectionString του Galaxy.
        /// </summary>
        public static string BackOfficeConnectionString
        {
            // Same steps as MobileConnectionString, but reads the GalaxyConnection table, and
            // errors also go to SetError before null is returned.
            get
            {
                try
                {
                    string ConnStr = string.Empty;

                    DataTable ConnectionConfiguration = new DataTable();
                    ConnectionConfiguration = ReadXml.Connection.Tables["GalaxyConnection"];
                    DataRow DRow = ConnectionConfiguration.Rows[0];

                    ConnStr = "Data Source=" + DRow["DataSource"].ToString().Trim() +
                                ";Initial Catalog=" + DRow["InitialCatalog"].ToString().Trim() +
                                ";User ID=" + DRow["UserID"].ToString().Trim() +
                                ";Password=" + DRow["Password"].ToString().Trim() + ";";
                    return ConnStr;
                }
                catch (Exception err)
                {
                    SetError.NewError("MobileConnectionString", err, err.Message);
                    Console.WriteLine(err.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Ανοίγει Σύνδεση με τον Galaxy Server.
        /// </summary>
        public SqlConnection BackOfficeConnection()
        {
            // Stores its result in the same SqlConn field, so on one instance it replaces any
            // Mobile connection held there.
            try
            {
                SqlConn = new SqlConnection();
                // Παίρνουμε το config με την βοήθεια του ReadConfig. Βάζουμε τα values σε ένα SqlConnection ConnectionString
                DataTable ConnectionConfiguration = new DataTable();
                ConnectionConfiguration = ReadXml.Connection.Tables["GalaxyConnection"];
                DataRow DRow = ConnectionConfiguration.Rows[0];

                SqlConn.ConnectionString = "Data Source=" + DRow["DataSource"].ToString().Trim() +
                            ";Initial Catalog=" + DRow["InitialCatalog"].ToString().Trim() +
                            ";User ID=" + DRow["UserID"].ToString().Trim() +
                            ";Password=" + DRow["Password"].ToString().Trim() + ";";

                return SqlConn;
            }
            catch (Exception err)
            {
                SetError.NewError("GalaxyConnection", err.ToString() ?? "", err.Message);
                Console.WriteLine(err.Message);
                SqlConn = null;
                return null;
            }
        }

        #endregion

        #region - ORACLE GALAXY CONNECTION - !!!2.0!!!

        /// <summary>
        /// Ανοίγει Σύνδεση με την Oracle βάση.
        /// </summary>
        public OracleConnection BackOfficeOraConnection()
        {
            // Reuses the GalaxyConnection row but reads only DataSource, UserID and Password;
            // InitialCatalog is ignored. The connection stays local and is not kept in SqlConn.
            try
            {
                OracleConnection OraConn = new OracleConnection();
                // Παίρνουμε το config με την βοήθεια του ReadConfig. Βάζουμε τα values σε ένα OracleConnection ConnectionString
                DataTable ConnectionConfiguration = new DataTable();
                ConnectionConfiguration = ReadXml.Connection.Tables["GalaxyConnection"];
                DataRow DRow = ConnectionConfiguration.Rows[0];

                OraConn.ConnectionString = "Data Source=" + DRow["DataSource"].ToString().Trim() + "; User Id=" + DRow["UserID"].ToString().Trim() + "; Password=" + DRow["Password"].ToString().Trim() + ";";

                return OraConn;
            }
            catch (Exception err)
            {
                SetError.NewError("OracleConnection", err.ToString() ?? "", err.Message);
                Console.WriteLine(err.Message);
                return null;
            }
        }

        #endregion

        #region - RemoteExt/Permanent User Connection -

        /// <summary>
        /// Ανοίγει Channel στο RemoteExt Web Server.
        /// </summary>
        public DalreTix.Sand.RemoteExt.Transport.lormetroChannelSetup InitSLChannel()
        {
            // Reads row 0 of RemoteExtConnection and of the Timers table in ReadXml.Settings, then
            // fills a new setup object. Any failure goes to SetError and returns null, with no
            // console message.
            try
            {
                // Παίρνουμε τα Configuration για την RemoteExt Σύνδεση.
                DataTable dtRemExtConn = new DataTable();
                dtRemExtConn = ReadXml.Connection.Tables["RemoteExtConnection"];
                DataRow drRemExt = dtRemExtConn.Rows[0];

                // Παίρνουμε την ώρα του Permanent User.
                DataTable dtSettings = ReadXml.Settings.Tables["Timers"];

                chanSet = new DalreTix.Sand.RemoteExt.Transport.lormetroChannelSetup();

                // bool.Parse accepts only "True" or "False" in any letter case. A value such as
                // "1", or an empty cell, throws FormatException and the method returns null.
                if (bool.Parse(dtSettings.Rows[0]["PermanentUser"].ToString()))
                {
                    // TimeSpan.MaxValue leaves the permanent user's channel with no practical
                    // timeout. Every other user gets the two minutes set below.
                    chanSet.TimeOut = TimeSpan.MaxValue;
                }
                else
                {
                    chanSet.TimeOut = TimeSpan.FromMinutes(2);
                }
               
                // new Uri throws for an empty or relative value. chanSet then keeps the partly
                // filled setup while the method returns null.
                chanSet.ServerAddress = new Uri(drRemExt["ExtServer"].ToString().Trim());
                chanSet.Server.Address = new Uri(drRemExt["GalaxyServer"].ToString().Trim());
                chanSet.Server.DomainName = drRemExt["DomainName"].ToString().Trim();
                chanSet.Server.DatabaseAlias = drRemExt["Alias"].ToString().Trim();
                // The schema assembly name and both 1200 values are fixed here and are not read
                // from the configuration.
                chanSet.Server.SchemaAssemblies = "Glx.Schema";
                chanSet.Server.ClientTimeout = 1200;
                chanSet.Server.CommandTimeout = 1200;
                chanSet.Server.UserName = drRemExt["Username"].ToString().Trim();
                chanSet.Server.Password = drRemExt["Password"].ToString().Trim();

                return chanSet;
            }
            catch (Exception err)
            {
                SetError.NewError("RExConnectionCheck", err.ToString() ?? "", err.Message);
                return null;
            }
        }
        #endregion
    }
}
