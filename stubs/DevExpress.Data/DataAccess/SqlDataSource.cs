// Stands in for DevExpress.DataAccess.Sql (DevExpress 21.2): a report's SQL data source, its connection and the
// ConfigureDataConnection event that lets the caller replace the stored connection before data is fetched.
using System;
using DevExpress.DataAccess.ConnectionParameters;

namespace DevExpress.DataAccess.Sql
{
    public class ConfigureDataConnectionEventArgs : EventArgs
    {
        public ConfigureDataConnectionEventArgs(string connectionName, DataConnectionParametersBase connectionParameters)
        {
            ConnectionName = connectionName;
            ConnectionParameters = connectionParameters;
        }

        public string ConnectionName { get; }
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

        public string Name { get; set; }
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

        public string Name { get; set; }
        public string ConnectionName { get; set; }
        public SqlDataConnection Connection { get; set; }

        public event ConfigureDataConnectionEventHandler ConfigureDataConnection;

        /// <summary>
        /// Raises ConfigureDataConnection so the caller may replace the connection, then opens it to check it
        /// (the report's data is fetched on this connection).
        /// </summary>
        public void Fill()
        {
            var args = new ConfigureDataConnectionEventArgs(ConnectionName, Connection?.ConnectionParameters);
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
