/*
 * Declares the 3PL client's save operations, which take entity types from TalriRel.Entities as
 * arguments. All four use Wrapped, so each body is an object keyed by the parameter name:
 * contract, services, scales or daDto. MessageParameter renames each reply key so that it drops
 * the TPL_ prefix of the method name.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using TalriRel.Entities;

namespace TalriRel.Contracts
{
    /// <summary>The 3PL client's (005) contracts, their services and price scales, and deposit allotments.</summary>
    public partial interface IMobStoreService
    {
        /// <summary>
        /// Reply is {"UpdateContractResult": n} with n a long, rather than
        /// TPL_UpdateContractResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "TPL_UpdateContract", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "UpdateContractResult")]
        long TPL_UpdateContract(Contract contract);

        /// <summary>
        /// Body is {"services": [...]}, a JSON array bound to the list; the bool comes back under
        /// SaveContractServicesResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "TPL_SaveContractServices", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "SaveContractServicesResult")]
        bool TPL_SaveContractServices(List<LinkContractService> services);

        /// <summary>
        /// Body field is scales, matching the parameter name.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "TPL_SaveScaleCollections", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "SaveScaleCollectionsResult")]
        bool TPL_SaveScaleCollections(List<ScaleCollection> scales);

        /// <summary>
        /// daDto is the exact JSON field name clients must send; the long comes back under
        /// UpdateDepositAllotmentResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "TPL_UpdateDepositAllotment", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "UpdateDepositAllotmentResult")]
        long TPL_UpdateDepositAllotment(DepositAllotmentDTO daDto);
    }
}
