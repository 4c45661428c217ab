// Stand-in for Oracle.ManagedDataAccess.Client (ODP.NET managed driver): ADO.NET classes on System.Data.Common.
// OracleConnection parses the connection string (descriptor or host[:port][/service]) and, on Open(), tries the
// listener's TCP port; this stand-in speaks no Oracle network protocol, so Open() always ends in an OracleException
// (ORA-12154 no data source, ORA-12541 no listener, ORA-12537 listener reached but no session). Commands need an
// open connection, so every query fails at the connection as it would without a database.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Net.Sockets;
using System.Text.RegularExpressions;

namespace Oracle.ManagedDataAccess.Client
{
    public class OracleException : DbException
    {
        public OracleException(int number, string message) : base("ORA-" + number.ToString("00000") + ": " + message)
        {
            Number = number;
        }

        public int Number { get; }
    }

    public class OracleConnection : DbConnection
    {
        private string connectionString = "";
        private ConnectionState state = ConnectionState.Closed;

        public OracleConnection() { }

        public OracleConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value ?? ""; }
        }

        public override string Database => ServiceName;
        public override string DataSource => Value("Data Source");
        public override string ServerVersion => throw new InvalidOperationException("Connection must be open for this operation");
        public override ConnectionState State => state;

        /// <summary>The HOST of the descriptor, or the host part of host[:port][/service].</summary>
        public string Host
        {
            get
            {
                var ds = DataSource;
                var m = Regex.Match(ds, @"HOST\s*=\s*([^)\s]*)", RegexOptions.IgnoreCase);
                if (ds.Contains("(")) return m.Success ? m.Groups[1].Value : "";
                // A bare name is read as a host, not looked up as a TNS alias as ODP.NET does. An
                // unknown alias therefore ends in ORA-12545 rather than ORA-12154.
                return ds.Split('/')[0].Split(':')[0].Trim();
            }
        }

        public int Port
        {
            get
            {
                var ds = DataSource;
                var m = ds.Contains("(") ? Regex.Match(ds, @"PORT\s*=\s*(\d+)", RegexOptions.IgnoreCase)
                                         : Regex.Match(ds.Split('/')[0], @":(\d+)");
                return m.Success ? int.Parse(m.Groups[1].Value) : 1521;
            }
        }

        public string ServiceName
        {
            get
            {
                var ds = DataSource;
                if (ds.Contains("("))
                {
                    var m = Regex.Match(ds, @"SERVICE_NAME\s*=\s*([^)\s]*)", RegexOptions.IgnoreCase);
                    return m.Success ? m.Groups[1].Value : "";
                }
                var i = ds.IndexOf('/');
                return i < 0 ? "" : ds.Substring(i + 1).Trim();
            }
        }

        private string Value(string key)
        {
            try
            {
                var b = new DbConnectionStringBuilder { ConnectionString = connectionString };
                return b.TryGetValue(key, out var v) ? v?.ToString() ?? "" : "";
            }
            catch (ArgumentException)
            {
                return "";
            }
        }

        public override void Open()
        {
            if (state == ConnectionState.Open)
                throw new InvalidOperationException("Connection is already open");
            if (string.IsNullOrWhiteSpace(Host))
                throw new OracleException(12154, "TNS:could not resolve the connect identifier specified");
            try
            {
                using (var client = new TcpClient())
                {
                    var connect = client.BeginConnect(Host, Port, null, null);
                    // The wait is a fixed 5 seconds. The connection string's Connection Timeout,
                    // which ODP.NET honours (default 15 s), is ignored.
                    if (!connect.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(5)))
                        throw new OracleException(12170, "TNS:Connect timeout occurred");
                    client.EndConnect(connect);
                }
            }
            catch (SocketException ex) when (ex.SocketErrorCode == SocketError.HostNotFound || ex.SocketErrorCode == SocketError.NoData)
            {
                throw new OracleException(12545, "Connect failed because target host or object does not exist: " + Host);
            }
            catch (SocketException ex)
            {
                throw new OracleException(12541, "TNS:no listener at " + Host + ":" + Port + " (" + ex.Message + ")");
            }
            throw new OracleException(12537, "TNS:connection closed: no Oracle session can be opened at " + Host + ":" + Port);
        }

        public override void Close()
        {
            state = ConnectionState.Closed;
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new InvalidOperationException("Connection must be open for this operation");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new InvalidOperationException("Connection must be open for this operation");
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OracleCommand { Connection = this };
        }
    }

    public class OracleParameter : DbParameter
    {
        public OracleParameter() { }

        public OracleParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public override DbType DbType { get; set; } = DbType.String;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; } = "";
        public override string SourceColumn { get; set; } = "";
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override bool SourceColumnNullMapping { get; set; }
        public override int Size { get; set; }
        public override object Value { get; set; }

        public override void ResetDbType()
        {
            DbType = DbType.String;
        }
    }

    public class OracleParameterCollection : DbParameterCollection
    {
        private readonly List<OracleParameter> items = new List<OracleParameter>();

        public OracleParameter Add(OracleParameter parameter)
        {
            items.Add(parameter);
            return parameter;
        }

        public OracleParameter Add(string parameterName, object value)
        {
            return Add(new OracleParameter(parameterName, value));
        }

        public override int Add(object value)
        {
            items.Add((OracleParameter)value);
            return items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (var v in values) Add(v);
        }

        public override void Clear() => items.Clear();
        public override bool Contains(object value) => items.Contains(value as OracleParameter);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
        public override int Count => items.Count;
        public override IEnumerator GetEnumerator() => items.GetEnumerator();
        public override int IndexOf(object value) => items.IndexOf(value as OracleParameter);
        public override int IndexOf(string parameterName) => items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        public override void Insert(int index, object value) => items.Insert(index, (OracleParameter)value);
        public override bool IsFixedSize => false;
        public override bool IsReadOnly => false;
        public override bool IsSynchronized => false;
        public override void Remove(object value) => items.Remove(value as OracleParameter);
        public override void RemoveAt(int index) => items.RemoveAt(index);
        public override void RemoveAt(string parameterName) => items.RemoveAt(IndexOf(parameterName));
        public override object SyncRoot => ((ICollection)items).SyncRoot;
        protected override DbParameter GetParameter(int index) => items[index];
        protected override DbParameter GetParameter(string parameterName) => items[IndexOf(parameterName)];
        protected override void SetParameter(int index, DbParameter value) => items[index] = (OracleParameter)value;
        protected override void SetParameter(string parameterName, DbParameter value) => items[IndexOf(parameterName)] = (OracleParameter)value;
        public new OracleParameter this[int index] => items[index];
        public new OracleParameter this[string parameterName] => items[IndexOf(parameterName)];
    }

    public class OracleCommand : DbCommand
    {
        private readonly OracleParameterCollection parameters = new OracleParameterCollection();

        public OracleCommand() { }

        public OracleCommand(string commandText)
        {
            CommandText = commandText;
        }

        public OracleCommand(string commandText, OracleConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public override string CommandText { get; set; } = "";
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public bool BindByName { get; set; }
        public int InitialLONGFetchSize { get; set; }

        public new OracleConnection Connection { get; set; }
        public new OracleParameterCollection Parameters => parameters;

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (OracleConnection)value; }
        }

        protected override DbParameterCollection DbParameterCollection => parameters;
        protected override DbTransaction DbTransaction { get; set; }

        private void RequireOpen()
        {
            if (Connection == null || Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("Connection must be open for this operation");
        }

        public override void Cancel() { }

        public override int ExecuteNonQuery()
        {
            RequireOpen();
            return 0;
        }

        public override object ExecuteScalar()
        {
            RequireOpen();
            return null;
        }

        public override void Prepare()
        {
            RequireOpen();
        }

        protected override DbParameter CreateDbParameter() => new OracleParameter();

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            RequireOpen();
            return new DataTable().CreateDataReader();
        }
    }

    public class OracleDataAdapter : DbDataAdapter
    {
        public OracleDataAdapter() { }

        public OracleDataAdapter(OracleCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public OracleDataAdapter(string selectCommandText, OracleConnection connection)
        {
            SelectCommand = new OracleCommand(selectCommandText, connection);
        }

        public new OracleCommand SelectCommand
        {
            get { return (OracleCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }
    }
}
