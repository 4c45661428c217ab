/*
 * Wraps the item-card service calls in async methods. Each builds a request, hands it to Send and
 * turns the answer into the caller's type. Send runs the request, parses the body as a JSON object
 * and returns the property named after the call's result. Any exception there ends as null, which
 * the wrappers map to 0 for counts and keep as null for strings and data sets, so callers test the
 * return value instead of catching.
 */
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Data;
using System.IO;
using System.Threading.Tasks;

namespace AlnoRexUser.Functions
{
    /// <summary>
    /// The calls of the item card and alternative-code window this client links from 006
    /// (ItemsDetails, AddAlternativeCode), in the forms those screens use: same routes and bodies.
    /// Each returns the service's result, or the failure value (0, null) when the call fails.
    /// </summary>
    public partial class RestRequests
    {
        /// <summary>
        /// Gives each call a 100000 ms timeout, and POSTs a JSON content type. A body that is empty
        /// or not a JSON object makes Parse throw, and the catch turns that into null. A missing
        /// result property also yields null, so callers see one failure value.
        /// </summary>
        private async Task<JToken> Send(RestRequest request, string resultName)
        {
            try
            {
                request.Timeout = 100000;
                if (request.Method == Method.POST) request.AddHeader("Content-type", "application/json; charset=utf-8");
                IRestResponse response = await client.ExecuteTaskAsync(request);
                return JObject.Parse(response.Content)[resultName];
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Anonymous-object property names become the JSON keys, so the parameter names in the
        /// wrappers below are the names sent on the wire; renaming one changes the body the service
        /// receives.
        /// </summary>
        private static RestRequest Post(string route, object body)
        {
            RestRequest request = new RestRequest(route, Method.POST);
            request.AddJsonBody(body);
            return request;
        }

        public async Task<int> UpdateItemCodeAndDescr(string StoID, string Code, string Descr)
        {
            JToken result = await Send(Post("PostUpdateItemCodeAndDescr", new { StoID, Code, Descr }), "UpdateItemCodeAndDescrResult");
            // A reply such as {"UpdateItemCodeAndDescrResult":1} gives 1; a failed call gives 0.
            return result == null ? 0 : result.Value<int>();
        }

        public async Task<string> RemoveShelfItem(string WStoID)
        {
            // ?.ToString() keeps null for a failed call; otherwise it gives the text of the
            // returned token.
            return (await Send(Post("PostRemoveShelfItem", new { WStoID }), "RemoveShelfItemResult"))?.ToString();
        }

        public async Task<string> DefaultShelfItem(string WarID, string StoID, string ShelfID, int mode)
        {
            return (await Send(Post("PostDefaultShelfItem", new { WarID, StoID, ShelfID, mode }), "DefaultShelfItemResult"))?.ToString();
        }

        public async Task<int> UpdateItemDimensionsDetails(string StoID, decimal Width, decimal Length, decimal Height, decimal Weight, decimal Volume, decimal MinSintelestisOrofou, decimal MaxSintelestisOrofou, string NatureID, bool AllowOverQuantityInWMS)
        {
            JToken result = await Send(Post("PostUpdateItemDimensionsDetails", new { StoID, Width, Length, Height, Weight, Volume, MinSintelestisOrofou, MaxSintelestisOrofou, NatureID, AllowOverQuantityInWMS }), "UpdateItemDimensionsDetailsResult");
            return result == null ? 0 : result.Value<int>();
        }

        public async Task<string> PostAddBarcode(string itemID, string Barcode, string Package, string length, string width, string height, string weight, string MinSintelestisOrofou, string MaxSintelestisOrofou)
        {
            // The decimal fields are parsed with the current culture's number format before
            // anything is sent. Text that is not a number throws FormatException, which ends here
            // as null, the same value a failed call returns.
            try
            {
                RestRequest request = Post("PostMobInsertBarcode", new
                {
                    insertbarcode = new
                    {
                        BARCODE = Barcode,
                        PACKAGE = decimal.Parse(Package),
                        LENGTH = decimal.Parse(length),
                        WIDTH = decimal.Parse(width),
                        HEIGHT = decimal.Parse(height),
                        WEIGHT = decimal.Parse(weight),
                        MINSINTELESTIS_OROFOU = decimal.Parse(MinSintelestisOrofou),
                        MAXSINTELESTIS_OROFOU = decimal.Parse(MaxSintelestisOrofou),
                        item = new { item_ID = itemID }
                    }
                });
                return (await Send(request, "InsertBarcodeResult"))?.ToString();
            }
            catch (FormatException ex)
            {
                Console.WriteLine(ex.ToString());
                return null;
            }
        }

        public async Task<DataSet> SearchHistoryItem(string BRWID, string USERNAME, string ItemID, string DateFrom, string DateTo)
        {
            // AddUrlSegment fills each {name} placeholder of the route with the value given under
            // the same key, so each placeholder and its key must match.
            RestRequest request = new RestRequest("SearchHistoryItem?BRWID={BRWID}&USERNAME={USERNAME}&ItemID={ItemID}&DateFrom={DateFrom}&DateTo={DateTo}", Method.GET);
            request.AddUrlSegment("BRWID", BRWID);
            request.AddUrlSegment("USERNAME", USERNAME);
            request.AddUrlSegment("ItemID", ItemID);
            request.AddUrlSegment("DateFrom", DateFrom);
            request.AddUrlSegment("DateTo", DateTo);
            JToken result = await Send(request, "SearchHistoryItemResult");
            if (result == null) return null;
            DataSet ds = new DataSet();
            // The result is an XML string, and ReadXml builds the data set's tables from it.
            ds.ReadXml(new StringReader(result.ToString()));
            return ds;
        }
    }
}
