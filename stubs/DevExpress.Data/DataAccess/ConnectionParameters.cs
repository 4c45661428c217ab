// Stands in for DevExpress.DataAccess.ConnectionParameters (DevExpress 21.2): the connection settings a report's
// SQL data source carries.
namespace DevExpress.DataAccess.ConnectionParameters
{
    public enum MsSqlAuthorizationType
    {
        Windows,
        SqlServer
    }

    public abstract class DataConnectionParametersBase
    {
    }

    public abstract class SqlServerConnectionParametersBase : DataConnectionParametersBase
    {
        public string ServerName { get; set; }
        public string DatabaseName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// AuthorizationType is internal in this stub, whereas DevExpress exposes it as a public
        /// property; it can only be set through the five-argument constructor.
        /// </summary>
        internal MsSqlAuthorizationType AuthorizationType { get; set; }
    }

    public class MsSqlConnectionParameters : SqlServerConnectionParametersBase
    {
        public MsSqlConnectionParameters()
        {
        }

        public MsSqlConnectionParameters(string serverName, string databaseName, string userName, string password, MsSqlAuthorizationType authorizationType)
        {
            ServerName = serverName;
            DatabaseName = databaseName;
            UserName = userName;
            Password = password;
            AuthorizationType = authorizationType;
        }

        /// <summary>The SQL Server connection string these settings describe.</summary>
        internal string ToConnectionString()
        {
            var builder = new System.Data.SqlClient.SqlConnectionStringBuilder();
            builder.DataSource = ServerName ?? "";
            builder.InitialCatalog = DatabaseName ?? "";
            if (AuthorizationType == MsSqlAuthorizationType.Windows)
                builder.IntegratedSecurity = true;
            else
            {
                builder.UserID = UserName ?? "";
                builder.Password = Password ?? "";
            }
            return builder.ConnectionString;
        }
    }
}
