using System;
using System.Data;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using Xunit;

namespace TalriRel.Tests
{
    /// <summary>
    /// Routes only the WMS client (006) calls, sent as its RestRequests sends them (RestSharp 106, same resources,
    /// segments and JSON bodies) to a host on 127.0.0.1, with the mobile database on a closed port.
    /// </summary>
    [Collection("TalriRel service")]
    public class RestWmsTests : RestHostTests
    {
        [Fact]
        public void FoldersAndPicturesNeedNoDatabase()
        {
            Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports", "Packaging"));
            var folders = Result("GetServiceFolders?path={path}", Method.GET, "GetServiceFoldersResult", null, "path", @"Reports\");
            Assert.Contains(folders, f => Path.GetFileName((string)f) == "Packaging");

            // GetImage asks ItemImage with no item: an empty picture.
            Assert.Empty(client.DownloadData(new RestRequest("ItemImage", Method.GET)));
        }

        [Fact]
        public void OperationsAnswerTheClientsFailureValuesWhenTheDatabaseCannotBeReached()
        {
            var set = new DataSet();
            set.Tables.Add(new DataTable());
            set.Tables[0].Columns.Add("ID");
            set.Tables[0].Columns.Add("CODE");
            set.Tables[0].Rows.Add(null, "ΠΑΡ");
            string data = JsonConvert.SerializeObject(set, Formatting.Indented);

            // SaveWDotSettings sends SendBody<string>: {"dataSet": ...}.
            Assert.Equal(0, (int)Result("SaveWDotSettings", Method.POST, "SaveWDotSettingsResult", new { dataSet = data }));
            Assert.Equal("0", (string)Result("PostAddAreaToWarehouse", Method.POST, "AddAreaToWarehouseResult", new { AreaIDs = "1,2", WarID = "3" }));
            Assert.StartsWith("0#", (string)Result("SavePackaging", Method.POST, "SavePackagingResult", new { dataset = data, Username = "u", status = "2" }));
            Assert.Equal(JTokenType.Null, Result("SearchInvoices?DotIDs={DotIDs}&CusName={CusName}&CusCode={CusCode}&CusAFM={CusAFM}&SupName={SupName}&SupCode={SupCode}&SupAFM={SupAFM}&DateFrom={DateFrom}&DateTo={DateTo}&WarIDs={WarIDs}&War2IDs={War2IDs}&WDOCID={WDOCID}&BOCODE={BOCODE}&BRWID={BRWID}&USERNAME={USERNAME}",
                Method.GET, "SearchInvoicesResult", null, "DotIDs", "1,2", "CusName", "", "CusCode", "", "CusAFM", "", "SupName", "", "SupCode", "", "SupAFM", "",
                "DateFrom", "05-01-2024", "DateTo", "", "WarIDs", "", "War2IDs", "", "WDOCID", "", "BOCODE", "", "BRWID", "4", "USERNAME", "u").Type);

            // The serial-number screen's document, with the client's own member types (Status as text, flags as bool?, null here).
            var invoice = new
            {
                ID = Guid.NewGuid().ToString(), Device = "PCUserDevice", Type = "7", Status = (string)null, isMail = false, isPrint = false, bool0 = (bool?)null, fromMerge = (bool?)null,
                WarehouseID = "1", CreatedUsername = "u", Discount = 0m, Number0 = 0m, Source = 0,
                Lines = new[] { new { myItem = new { ID = "17" }, myShelf = new { ID = "5", Code = (string)null }, SNCode = "SN-1", Quantity = 1f, ISREJECTED = false, bool0 = (bool?)null } }
            };
            Assert.Equal(0, (int)Result("SaveSerialNumbers", Method.POST, "SaveSerialNumbersResult", new { _invoice = invoice }));
        }
    }
}
