using System;
using System.Reflection;
using Newtonsoft.Json.Linq;
using RestSharp;
using Xunit;

namespace TalriRel.Tests
{
    /// <summary>
    /// Routes that only the back-office (002), 3PL (005) or workflows (007) client calls, sent as their
    /// RestRequests send them (RestSharp 106, their JSON bodies) to a host on 127.0.0.1 whose mobile
    /// database is a closed port: each answers under the key the client reads, with its failure value.
    /// </summary>
    [Collection("TalriRel service")]
    public class RestClientRoutesTests : RestHostTests
    {
        private JToken Post(string route, object body, string resultKey) => Result(route, Method.POST, resultKey, body);

        [Fact]
        public void BackOfficeRoutesAnswerUnderTheKeysTheClientReads()
        {
            // 002 reads GetItemInvoicetypes' answer as GetItemInvoiceTypesResult: null, no database.
            Assert.Equal(JTokenType.Null, Result("GetItemInvoicetypes", Method.GET, "GetItemInvoiceTypesResult").Type);

            // The XVAN report screen's flat body, with bool0 left null as 002's SummaryReport sends it.
            var report = new { ID = "", WarehouseID = "1", CDate = "13/05/2024 10:00", SummaryDate = "13/05/24", TotalValue = 0m, bool0 = (bool?)null,
                Number0 = 0m, hasBeenOpened = false, Lines = new[] { new { ID = "17", MBID = "", Quantity = 2f, Price = 1.5f } } };
            Assert.Equal(0, (int)Post("PostInsertSummaryReport", report, "InsertSummaryReportResult"));
        }

        [Fact]
        public void TheXvanSummaryDateIsStoredAsTheDayFirstDateTheClientSends()
        {
            // 002's SummaryReport sends 4 May 2024 as "04/05/24"; PostInsertSummaryReport stores SUMMARYDATE through this.
            var date = typeof(NSBackOfficeService.MobStoreManager).GetMethod("BackOfficeSummaryDate", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.Equal(new DateTime(2024, 5, 4), date.Invoke(null, new object[] { "04/05/24" }));
        }

        [Fact]
        public void ThreePLContractSaveAnswersZeroWithoutTheDatabase()
        {
            var contract = new { ID = 0L, Code = "C1", Description = "Συμβόλαιο", Active = true, Notes = "", CDO = false, CodeDescription = "C1 Συμβόλαιο" };
            Assert.Equal(0L, (long)Post("TPL_UpdateContract", new { contract }, "UpdateContractResult"));
        }

        [Fact]
        public void WorkflowsDocumentsWithNullFlagsAreReadAndAnswered()
        {
            // 007 sends its orders' flags as bool? and Status as text; null ones must not stop the service.
            var order = new { ID = Guid.NewGuid().ToString(), Type = "3", Status = "0", bool0 = (bool?)null, isCancelRules = (bool?)null, fromMerge = (bool?)null,
                Source = 9, Discount = 0m, isMail = false, FirstInvoiceID = "40",
                Lines = new[] { new { ID = "41", myItem = new { ID = "17" }, Quantity = 2f, PQuantity = 1f, ISREJECTED = false, bool0 = (bool?)null } } };
            Assert.Equal(0, (int)Post("SaveParagwgiAndAnalwsi", new { paragwgi = order, analwsi = order, mode = 0 }, "SaveParagwgiAndAnalwsiResult"));
            Assert.Equal("0", (string)Post("PostAddUserToDepartment", new { UserIDs = "1,2", DepartmentID = "3" }, "AddUserToDepartmentResult"));
        }
    }
}
