using System.ServiceModel;

namespace TalriRel.Contracts
{
    /// <summary>
    /// The REST contract the clients call at Service.ServerIP (WebServiceHost with WebHttpBinding, opened in
    /// TalriRel.OnStart): one operation per route name, JSON, results wrapped as {"&lt;Route&gt;Result": ...}.
    /// The operations stand in IMobStoreService.&lt;Group&gt;.cs files, their bodies in
    /// Services/MobStoreManager.&lt;Group&gt;.cs.
    /// </summary>
    [ServiceContract]
    public partial interface IMobStoreService
    {
    }
}
