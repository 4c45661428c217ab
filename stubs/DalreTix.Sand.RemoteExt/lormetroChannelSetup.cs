// Stand-in for DalreTix.Sand.RemoteExt.Transport.lormetroChannelSetup: the settings of a channel to the Galaxy
// RemoteExt server (the extension server's address, and the Galaxy application server with its domain, database
// alias, schema assemblies, timeouts and credentials).
using System;

namespace DalreTix.Sand.RemoteExt.Transport
{
    public class lormetroServerSetup
    {
        public Uri Address { get; set; }
        public string DomainName { get; set; }
        public string DatabaseAlias { get; set; }
        public string SchemaAssemblies { get; set; }
        /// <summary>Seconds.</summary>
        public int ClientTimeout { get; set; }
        /// <summary>Seconds.</summary>
        public int CommandTimeout { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public class lormetroChannelSetup
    {
        public TimeSpan TimeOut { get; set; } = TimeSpan.FromMinutes(2);
        public Uri ServerAddress { get; set; }
        public lormetroServerSetup Server { get; } = new lormetroServerSetup();
    }
}
