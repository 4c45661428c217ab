// Stands in for DevExpress.DataAccess.Sql (DevExpress 21.2): a report's SQL data source, its connection and the
// ConfigureDataConnection event that lets the caller replace the stored connection before data is fetched.
using System;
using DevExpress.DataAccess.ConnectionParameters;

namespace DevExpress.DataAccess.Sql
{
    public class ConfigureDataConnectionEventArgs : EventArgs
    {
        public ConfigureDataConnectionEventArgs(DataConnectionParametersBase connectionParameters)
        {
            ConnectionParameters = connectionParameters;
        }

        public DataConnectionParametersBase ConnectionParameters { get; set; }
    }

    public delegate void ConfigureDataConnectionEventHandler(object sender, ConfigureDataConnectionEventArgs e);

    public class SqlDataConnection
    {
        public SqlDataConnection(string name, DataConnectionParametersBase connectionParameters)
        {
            Name = name;
            ConnectionParameters = connectionParameters;
        }

        internal string Name { get; set; }
        public DataConnectionParametersBase ConnectionParameters { get; set; }
    }

    public class SqlDataSource
    {
        public SqlDataSource()
        {
        }

        public SqlDataSource(string connectionName, DataConnectionParametersBase connectionParameters)
        {
            ConnectionName = connectionName;
            Connection = new SqlDataConnection(connectionName, connectionParameters);
        }

        internal string Name { get; set; }
        internal string ConnectionName { get; set; }
        public SqlDataConnection Connection { get; set; }

        public event ConfigureDataConnectionEventHandler ConfigureDataConnection;

        /// <summary>
        /// Raises ConfigureDataConnection so the caller may replace the connection, then opens it to check it
        /// (the report's data is fetched on this connection).
        /// </summary>
        internal void Fill()
        {
            var args = new ConfigureDataConnectionEventArgs(Connection?.ConnectionParameters);
            ConfigureDataConnection?.Invoke(this, args);
            if (Connection == null)
                Connection = new SqlDataConnection(ConnectionName, args.ConnectionParameters);
            else
                Connection.ConnectionParameters = args.ConnectionParameters;
            if (Connection.ConnectionParameters is MsSqlConnectionParameters ms)
            {
                using (var connection = new System.Data.SqlClient.SqlConnection(ms.ToConnectionString()))
                    connection.Open();
            }
        }
    }
}
