using System.ServiceModel;
using System.ServiceModel.Web;

namespace TalriRel.Contracts
{
    public partial interface IMobStoreService
    {
        /// <summary>The server's machine identifier that the clients' licences are bound to.</summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetMacAddress", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetMacAddress();

        /// <summary>One of the service's settings files (Queries, BackOfficeTablesSync, Parameters...) as DataSet XML with its schema.</summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetServiceXml?XmlName={XmlName}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetServiceXml(string XmlName);
    }
}
