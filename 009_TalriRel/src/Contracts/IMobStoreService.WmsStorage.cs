/*
 * Declares the warehouse, area, shelf and item-placement operations. Searches and detail reads are
 * GETs bound from the query string. Saves that take a single string (ds, SetArea, SetWarehouse,
 * UserName) are Wrapped POSTs. Most Post* operations take a request object as the body and use
 * MessageParameter to drop the Post prefix from the reply key, e.g. PostCreateNewShelf answers
 * with CreateNewShelfResult.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using NSBackOfficeService;

namespace TalriRel.Contracts
{
    /// <summary>The WMS client's warehouses, areas, shelves and item placement.</summary>
    public partial interface IMobStoreService
    {
        /// <summary>
        /// SearchShelves and SearchAreas share the same Code, Notes, BRWID and USERNAME query
        /// shape.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "SearchShelves?Code={Code}&Notes={Notes}&BRWID={BRWID}&USERNAME={USERNAME}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string SearchShelves(string Code, string Notes, string BRWID, string USERNAME);

        /// <summary>
        /// Body is {"ds": "..."}; the int comes back under SaveShelvesResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveShelves", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveShelves(string ds);

        /// <summary>
        /// Takes a request-object body like the Post* operations but has no MessageParameter, so
        /// the reply key stays CreateShelvesResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "CreateShelves", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string CreateShelves(CreateShelvesRequest request);

        /// <summary>
        /// Without the MessageParameter the reply key would be PostCreateNewShelfResult; with it,
        /// clients read CreateNewShelfResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostCreateNewShelf", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "CreateNewShelfResult")]
        string PostCreateNewShelf(PostCreateNewShelfRequest request);

        [OperationContract]
        [WebGet(UriTemplate = "SearchAreas?Code={Code}&Notes={Notes}&BRWID={BRWID}&USERNAME={USERNAME}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string SearchAreas(string Code, string Notes, string BRWID, string USERNAME);

        /// <summary>
        /// Called as GetAreaDetails?AreaID=..., with the ID passed as text.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetAreaDetails?AreaID={AreaID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetAreaDetails(string AreaID);

        /// <summary>
        /// The field name is SetArea, as SaveWarehouse uses SetWarehouse.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveArea", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveArea(string SetArea);

        /// <summary>
        /// Reply key is renamed to CreateNewAreaResult, in the same way as PostCreateNewShelf.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostCreateNewArea", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "CreateNewAreaResult")]
        string PostCreateNewArea(PostCreateNewAreaRequest request);

        /// <summary>
        /// There is one route for each direction of the area-warehouse link, and each has its own
        /// request type and reply key, here AddAreaToWarehouseResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostAddAreaToWarehouse", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "AddAreaToWarehouseResult")]
        string PostAddAreaToWarehouse(PostAddAreaToWarehouseRequest request);

        /// <summary>
        /// The mirror of PostAddAreaToWarehouse; its reply key is AddWarehouseToAreaResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostAddWarehouseToArea", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "AddWarehouseToAreaResult")]
        string PostAddWarehouseToArea(PostAddWarehouseToAreaRequest request);

        [OperationContract]
        [WebGet(UriTemplate = "GetWarDetails?WarID={WarID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetWarDetails(string WarID);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "SaveWarehouse", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int SaveWarehouse(string SetWarehouse);

        /// <summary>
        /// Its only input is a user name, posted as {"UserName": "..."}.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "LinkItemsToAreas", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        int LinkItemsToAreas(string UserName);

        /// <summary>
        /// The request object is the body; the string reply is renamed to DefaultShelfItemResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostDefaultShelfItem", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "DefaultShelfItemResult")]
        string PostDefaultShelfItem(PostDefaultShelfItemRequest request);

        /// <summary>
        /// Unlike the other Post* operations here, this one is Wrapped: the body is {"WStoID":
        /// "..."}, and the reply key is still renamed, to RemoveShelfItemResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostRemoveShelfItem", BodyStyle = WebMessageBodyStyle.Wrapped, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "RemoveShelfItemResult")]
        string PostRemoveShelfItem(string WStoID);

        /// <summary>
        /// Returns an int under the renamed key UpdateItemCodeAndDescrResult.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostUpdateItemCodeAndDescr", BodyStyle = WebMessageBodyStyle.WrappedResponse, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [return: MessageParameter(Name = "UpdateItemCodeAndDescrResult")]
        int PostUpdateItemCodeAndDescr(PostUpdateItemCodeAndDescrRequest request);

        /// <summary>
        /// Dates arrive as query-string text, e.g. ...&amp;DateFrom=...&amp;DateTo=..., and WCF
        /// does not parse them.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "SearchHistoryItem?BRWID={BRWID}&USERNAME={USERNAME}&ItemID={ItemID}&DateFrom={DateFrom}&DateTo={DateTo}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string SearchHistoryItem(string BRWID, string USERNAME, string ItemID, string DateFrom, string DateTo);

        /// <summary>
        /// The spelling Arragment is part of both the route and the reply key
        /// GetSetKitArragmentResult, so clients must use it exactly as written.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "GetSetKitArragment?WarID={WarID}", BodyStyle = WebMessageBodyStyle.Wrapped, ResponseFormat = WebMessageFormat.Json)]
        string GetSetKitArragment(string WarID);
    }
}
