// Stand-in for Oracle.DataAccess.Client (ODP.NET unmanaged driver): the same classes as the managed stand-in,
// under the names the clients' using lines give.
namespace Oracle.DataAccess.Client
{
    /// <summary>
    /// Derived from the managed class here; in ODP.NET the two drivers' types are unrelated.
    /// </summary>
    public class OracleConnection : Oracle.ManagedDataAccess.Client.OracleConnection
    {
        public OracleConnection() { }
        public OracleConnection(string connectionString) : base(connectionString) { }
    }

    public class OracleCommand : Oracle.ManagedDataAccess.Client.OracleCommand
    {
        public OracleCommand() { }
        public OracleCommand(string commandText) : base(commandText) { }
        public OracleCommand(string commandText, Oracle.ManagedDataAccess.Client.OracleConnection connection) : base(commandText, connection) { }
    }

    public class OracleParameter : Oracle.ManagedDataAccess.Client.OracleParameter
    {
        public OracleParameter() { }
        public OracleParameter(string parameterName, object value) : base(parameterName, value) { }
    }

    public class OracleDataAdapter : Oracle.ManagedDataAccess.Client.OracleDataAdapter
    {
        public OracleDataAdapter() { }
        public OracleDataAdapter(Oracle.ManagedDataAccess.Client.OracleCommand selectCommand) : base(selectCommand) { }
        public OracleDataAdapter(string selectCommandText, Oracle.ManagedDataAccess.Client.OracleConnection connection) : base(selectCommandText, connection) { }
    }
}
