// Stand-in for DalreTix.Sand.RemoteExt.lormetroClient: a session with the Galaxy ERP's RemoteExt server, made from a
// cookie that GetCookie builds from a channel setup. Every remote call (Check, DbNewMaster, DbGetMasterByID,
// DbPostMaster, DbDeleteByID, ExecuteOperation) first reaches the extension server's address over TCP; this stand-in
// speaks no RemoteExt protocol, so each call ends in a lormetroException (server unreachable, or reached but no
// session), which is what the callers log when the ERP cannot be had.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net.Sockets;
using DalreTix.Sand.RemoteExt.Transport;

namespace DalreTix.Sand.RemoteExt
{
    public class lormetroException : Exception
    {
        public lormetroException(string message, Exception inner = null) : base(message, inner) { }
    }

    public class lormetroClient : IDisposable
    {
        private readonly lormetroChannelSetup setup;
        private bool disposed;

        private lormetroClient(lormetroChannelSetup setup)
        {
            this.setup = setup;
        }

        public lormetroChannelSetup Setup => setup;

        /// <summary>Packs the channel setup into the cookie that GetInstance opens a session from.</summary>
        public static byte[] GetCookie(lormetroChannelSetup setup)
        {
            if (setup == null) throw new ArgumentNullException(nameof(setup));
            using (var ms = new MemoryStream())
            using (var w = new BinaryWriter(ms))
            {
                w.Write(setup.TimeOut.Ticks);
                w.Write(setup.ServerAddress?.ToString() ?? "");
                w.Write(setup.Server.Address?.ToString() ?? "");
                w.Write(setup.Server.DomainName ?? "");
                w.Write(setup.Server.DatabaseAlias ?? "");
                w.Write(setup.Server.SchemaAssemblies ?? "");
                w.Write(setup.Server.ClientTimeout);
                w.Write(setup.Server.CommandTimeout);
                w.Write(setup.Server.UserName ?? "");
                w.Write(setup.Server.Password ?? "");
                w.Flush();
                return ms.ToArray();
            }
        }

        public static lormetroClient GetInstance(byte[] cookie)
        {
            if (cookie == null) throw new ArgumentNullException(nameof(cookie));
            using (var r = new BinaryReader(new MemoryStream(cookie)))
            {
                var setup = new lormetroChannelSetup { TimeOut = TimeSpan.FromTicks(r.ReadInt64()) };
                var ext = r.ReadString();
                var server = r.ReadString();
                setup.ServerAddress = ext.Length > 0 ? new Uri(ext) : null;
                setup.Server.Address = server.Length > 0 ? new Uri(server) : null;
                setup.Server.DomainName = r.ReadString();
                setup.Server.DatabaseAlias = r.ReadString();
                setup.Server.SchemaAssemblies = r.ReadString();
                setup.Server.ClientTimeout = r.ReadInt32();
                setup.Server.CommandTimeout = r.ReadInt32();
                setup.Server.UserName = r.ReadString();
                setup.Server.Password = r.ReadString();
                return new lormetroClient(setup);
            }
        }

        /// <summary>Reaches the extension server; throws when it cannot open a session there.</summary>
        private void Session()
        {
            if (disposed) throw new ObjectDisposedException(nameof(lormetroClient));
            var address = setup.ServerAddress;
            if (address == null || string.IsNullOrEmpty(address.Host))
                throw new lormetroException("RemoteExt: no server address is set.");
            try
            {
                using (var client = new TcpClient())
                {
                    var connect = client.BeginConnect(address.Host, address.Port, null, null);
                    if (!connect.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(5)))
                        throw new lormetroException("RemoteExt: connection to " + address + " timed out.");
                    client.EndConnect(connect);
                }
            }
            catch (SocketException ex)
            {
                throw new lormetroException("RemoteExt: cannot reach the server at " + address + ".", ex);
            }
            throw new lormetroException("RemoteExt: the server at " + address + " opened no session for "
                + setup.Server.UserName + "@" + setup.Server.DatabaseAlias + ".");
        }

        public void Check() => Session();

        public DataSet DbNewMaster(string objectName)
        {
            Session();
            return null;
        }

        public DataSet DbGetMasterByID(string objectName, string id)
        {
            Session();
            return null;
        }

        public void DbPostMaster(DataSet master)
        {
            if (master == null) throw new ArgumentNullException(nameof(master));
            Session();
        }

        public void DbDeleteByID(string objectName, string id)
        {
            Session();
        }

        public object ExecuteOperation(string service, string operation, params object[] args)
        {
            Session();
            return null;
        }

        public void Dispose()
        {
            disposed = true;
        }
    }
}
