/*
 * Builds unopened database connections, their connection strings and a remote channel setup from
 * tables held by Settings.ReadXml, each time from row 0 of a named table with every column value
 * trimmed. MobileConnection and BackOfficeConnection also store their result in the shared SqlConn
 * field, so it points at whichever was made last on this instance. Each member catches its own
 * failures and returns null instead of throwing, so callers must test for null before opening or
 * using the result.
 */
using System;
using System.Data;
using System.Windows;
using System.Data.SqlClient;
using AlnoRexWMS.Functions;
using DalreTix.Sand.RemoteExt.Transport;
using DalreTix.Sand.RemoteExt;
using Oracle.ManagedDataAccess.Client;

namespace AlnoRexWMS.Connections
{
    public class Connection
    {
        ///////////////////////////////// Mobile Connection //////////////////////////////////////////////
        SqlConnection SqlConn = null;
        /// <summary>
        /// Nothing is opened here; the caller opens the returned connection and disposes it.
        /// </summary>
        public SqlConnection MobileConnection()
        {
            try
            {
                SqlConn = new SqlConnection();
                DataTable dt = new DataTable();
                // A missing table gives null here and a NullReferenceException on the next line;
                // an empty table throws IndexOutOfRangeException at Rows[0]; both land in the
                // catch.
                dt = Settings.ReadXml.Connection.Tables["MobileConnection"];
                DataRow r = dt.Rows[0];
                // A column absent from the table throws ArgumentException; a DBNull value becomes
                // an empty string through ToString, so its key is written with no value.
                SqlConn.ConnectionString = "Data Source=" + r["DataSource"].ToString().Trim()
                 + ";Initial Catalog=" + r["InitialCatalog"].ToString().Trim()
                 + ";User ID=" + r["UserID"].ToString().Trim()
                 + ";Password=" + r["Password"].ToString().Trim()
                 + ";";
                return SqlConn;
            }
            catch (Exception s)
            {
                SetError.NewError("MobileConnection", s.ToString(), s.Message);
                Console.WriteLine(s.Message);
                // Resetting the field drops the connection created at the top of the try, so after
                // a failure SqlConn is null rather than half configured.
                SqlConn = null;
                return null;
            }
        }
        ///////////////////////////// BackOffice Preparation /////////////////////////////////////////////
        public SqlConnection BackOfficeConnection()
        {
            try
            {
                SqlConn = new SqlConnection();
                DataTable dt = new DataTable();
                // Same steps as MobileConnection but with the GalaxyConnection row, which
                // BackOfficeOraConnection and BackOfficeConnectionString also read; failures are
                // logged under GalaxyConnection.
                dt = Settings.ReadXml.Connection.Tables["GalaxyConnection"];
                DataRow r = dt.Rows[0];
                SqlConn.ConnectionString = "Data Source=" + r["DataSource"].ToString().Trim()
                  + ";Initial Catalog=" + r["InitialCatalog"].ToString().Trim()
                  + ";User ID=" + r["UserID"].ToString().Trim()
                  + ";Password=" + r["Password"].ToString().Trim()
                  + ";";
                return SqlConn;
            }
            catch (Exception s)
            {
                SetError.NewError("GalaxyConnection", s.ToString(), s.Message);
                Console.WriteLine(s.Message);
                SqlConn = null;

                return null;
            }
        }
        /////////////////////////////// Back Office Ora /////////////////////////////////////////////////////

        public OracleConnection BackOfficeOraConnection()
        {
            try
            {

                // This local shadows the SqlConn field, so the Oracle connection is never stored
                // on the instance and the field keeps its previous value.
                OracleConnection SqlConn = new OracleConnection();
                DataTable dt = new DataTable();
                dt = Settings.ReadXml.Connection.Tables["GalaxyConnection"];
                DataRow r = dt.Rows[0];
                // Only Data Source, User Id and Password are used; the row's InitialCatalog column
                // is ignored for Oracle.
                SqlConn.ConnectionString = "Data Source="
      + r["DataSource"].ToString().Trim()
      + "; User Id="
      + r["UserID"].ToString().Trim()
      + "; Password="
      + r["Password"].ToString().Trim() + ";";
                return SqlConn;
            }
            catch (System.Exception s)
            {
                Functions.SetError.NewError("OracleConnection", s.ToString(), s.Message);
                System.Console.WriteLine(s.Message);
                return null;
            }
        }
        /////////////////////////////// SL24 Connection /////////////////////////////////////////////////////
        lormetroChannelSetup chanSet = null;
        /// <summary>
        /// Creates a fresh channel setup, stores it in chanSet and returns it. A bad PermanentUser
        /// flag or URI is logged under RExConnectionCheck and gives null, but once the setup object
        /// has been created the field keeps the partly filled object.
        /// </summary>
        public lormetroChannelSetup InitSLChannel()
        {
            try
            {
                DataTable dt = new DataTable();
                dt = Settings.ReadXml.Connection.Tables["RemoteExtConnection"];
                DataRow r = dt.Rows[0];
                DataTable sDt = Settings.ReadXml.Settings.Tables["Timers"];
                chanSet = new lormetroChannelSetup();
                // bool.Parse takes only True or False, ignoring case and surrounding spaces;
                // anything else throws FormatException and the whole setup fails. True gives an
                // unlimited channel timeout, False two minutes.
                if (bool.Parse(sDt.Rows[0]["PermanentUser"].ToString()))
                {
                    chanSet.TimeOut = TimeSpan.MaxValue;
                }
                else
                {
                    chanSet.TimeOut = TimeSpan.FromMinutes(2);
                }
                // Set the address of the client
                chanSet.ServerAddress = new Uri(r["ExtServer"].ToString().Trim());
                // TCP address and port of SAND.
                chanSet.Server.Address = new Uri(r["GalaxyServer"].ToString().Trim());
                // Set the server domain
                chanSet.Server.DomainName = r["DomainName"].ToString().Trim();
                // Set the server's alias
                chanSet.Server.DatabaseAlias = r["Alias"].ToString().Trim();
                // Set the DLLs for the schema mapping and discovery.
                chanSet.Server.SchemaAssemblies = "Glx.Schema";
                // These two timeouts stay at 1200 whatever PermanentUser says; only the channel
                // TimeOut above follows the flag.
                chanSet.Server.ClientTimeout = 1200;
                chanSet.Server.CommandTimeout = 1200;
                // Set the username and password to log in GALAXY
                chanSet.Server.UserName = r["Username"].ToString().Trim();
                chanSet.Server.Password = r["Password"].ToString().Trim();
                return chanSet;
            }
            catch (Exception s)
            {
                SetError.NewError("RExConnectionCheck", s.ToString(), s.Message);
                return null;
            }
        }
        ///////////////////////////// BackOffice Preparation /////////////////////////////// *** CONNECTIONS ***
        public static string MobileConnectionString
        {
            // Re-reads the MobileConnection row on every get and yields the same text
            // MobileConnection assigns, without creating a connection. On failure it only writes
            // the message to the console, with no SetError entry, and returns null.
            get
            {
                try
                {
                    string tempConnection = string.Empty;
                    DataTable dt = new DataTable();
                    dt = Settings.ReadXml.Connection.Tables["MobileConnection"];
                    DataRow r = dt.Rows[0];
                    tempConnection = "Data Source=" + r["DataSource"].ToString().Trim()
                     + ";Initial Catalog=" + r["InitialCatalog"].ToString().Trim()
                     + ";User ID=" + r["UserID"].ToString().Trim()
                     + ";Password=" + r["Password"].ToString().Trim()
                     + ";";
                    return tempConnection;
                }
                catch (Exception s)
                {
                    Console.WriteLine(s.Message);

                    return null;
                }
            }

        }
        ///////////////////////////// BackOffice Preparation ///////////////////////////////
        public static string BackOfficeConnectionString
        {
            // Same text as BackOfficeConnection builds from the GalaxyConnection row; failures go
            // to SetError through the overload taking the exception object, then to the console,
            // and null is returned.
            get
            {
                try
                {
                    string tempConnection = string.Empty;
                    DataTable dt = new DataTable();
                    dt = Settings.ReadXml.Connection.Tables["GalaxyConnection"];
                    DataRow r = dt.Rows[0];
                    tempConnection = "Data Source=" + r["DataSource"].ToString().Trim()
                     + ";Initial Catalog=" + r["InitialCatalog"].ToString().Trim()
                     + ";User ID=" + r["UserID"].ToString().Trim()
                     + ";Password=" + r["Password"].ToString().Trim()
                     + ";";
                    return tempConnection;
                }
                catch (Exception s)
                {
                    SetError.NewError("MobileConnectionString", s, s.Message);

                    Console.WriteLine(s.Message);

                    return null;
                }
            }

        }


    }
}
