using TalriRel.Contracts;

namespace NSBackOfficeService
{
    /// <summary>
    /// The service's REST operations (IMobStoreService), hosted by the WebServiceHost that TalriRel.OnStart opens.
    /// Each group of operations stands in its own Services/MobStoreManager.&lt;Group&gt;.cs file.
    /// </summary>
    public partial class MobStoreManager : IMobStoreService
    {
    }
}
