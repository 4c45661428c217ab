/*
 * Checks the 3PL entities and client. It covers how DepositAllotment maps to its service DTO, how
 * detail and contract-service lines react to property changes, and how an invoice date survives
 * being written back in its display form. It also checks which TPL_ or other endpoint each save
 * call posts to, and in what shape. The client tests aim the static ReadXml.Connection at a local
 * FakeService through ClientFor before every call, then inspect the recorded request and the
 * parsed result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using AlnoRex3PL.Entities;
using AlnoRex3PL.Functions;
using AlnoRexWMS.Settings;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AlnoRex3PL.Tests
{
    public class EntityTests
    {
        [Fact]
        public void DepositAllotmentBecomesTheServiceDto()
        {
            // The creation date has a time part so the DTO string can be checked to the second.
            // ToDate and LastCalcDate are left unset.
            DepositAllotment da = new DepositAllotment
            {
                ID = 7, Code = "DA1", Description = "Αποθήκευση", Active = true, CusID = 3, ContractID = 4, State = 1,
                Cdate = new DateTime(2024, 5, 6, 7, 8, 9),
                FromDate = new DateTime(2024, 1, 1)
            };

            var dto = DepositAllotment.ToDTO(da);

            Assert.Equal(7, dto.ID);
            Assert.Equal(4, dto.ContractID);
            // DTO dates are strings in sortable ISO form without a zone, and a midnight date still
            // carries its zero time.
            Assert.Equal("2024-05-06T07:08:09", dto.Cdate);
            Assert.Equal("2024-01-01T00:00:00", dto.FromDate);
            // Unset dates become empty strings rather than null, and Details starts as an empty
            // list rather than null.
            Assert.Equal("", dto.ToDate);
            Assert.Equal("", dto.LastCalcDate);
            Assert.Empty(dto.Details);
            // A null entity maps to a null DTO instead of throwing.
            Assert.Null(DepositAllotment.ToDTO(null));
        }

        [Fact]
        public void ChangedInsuranceCostMarksAStoredDetailChanged()
        {
            // One detail starts at State 2 with an ID, the other at State 0. Changing
            // InsuranceCost moves the first to 1 and leaves the second at 0.
            DepositAllotmentDetail stored = new DepositAllotmentDetail { ID = 5, State = 2 };
            DepositAllotmentDetail added = new DepositAllotmentDetail { State = 0 };

            stored.InsuranceCost = 12.5m;
            added.InsuranceCost = 3m;

            Assert.Equal(1, stored.State);
            Assert.Equal(0, added.State);
        }

        [Fact]
        public void ServiceDescriptionFollowsTheServiceId()
        {
            DataTable services = new DataTable();
            services.Columns.Add("ID", typeof(long));
            services.Columns.Add("Description");
            services.Rows.Add(1L, "Φύλαξη");
            services.Rows.Add(2L, "Φόρτωση");
            // ServicesView is static and shared by every LinkContractService, so the description
            // lookup reads whichever view was set last.
            LinkContractService.ServicesView = services.DefaultView;
            LinkContractService line = new LinkContractService();
            List<string> changed = new List<string>();
            // Recording the names checks that setting ServiceID raises ServiceDescription too, and
            // in that order.
            line.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            line.ServiceID = 2;

            Assert.Equal("Φόρτωση", line.ServiceDescription);
            Assert.Equal(new[] { "ServiceID", "ServiceDescription" }, changed);
            // An ID absent from the view gives an empty description rather than null or an
            // exception.
            line.ServiceID = 9;
            Assert.Equal("", line.ServiceDescription);
        }

        [Fact]
        public void InvoiceDateWrittenBackAsShownKeepsItsDay()
        {
            WMSInvoice invoice = new WMSInvoice { Date0 = "03/04/2024" };

            // The month-first input is shown day-first with a two-digit year. Writing that shown
            // string back must keep the same day instead of swapping day and month again.
            invoice.Date0 = invoice.Date0;

            Assert.Equal("04/03/24", invoice.Date0);
        }
    }

    /// <summary>
    /// The price-list, contract, settings and login calls against a stand-in of the service on
    /// this machine (ReadXml's Service row points at it, as Connection.xml does).
    /// </summary>
    public class RestRequestsTests
    {
        /// <summary>
        /// Points the static ReadXml.Connection at this FakeService URL before creating the client.
        /// </summary>
        private static RestRequests ClientFor(FakeService service)
        {
            DataSet connection = new DataSet();
            DataTable table = connection.Tables.Add("Service");
            table.Columns.Add("ServerIP");
            table.Columns.Add("ServiceName");
            table.Rows.Add(service.Url, "TalriRel");
            ReadXml.Connection = connection;
            return new RestRequests();
        }

        [Fact]
        public async Task MobileLoginReturnsTheServiceUser()
        {
            // The nested usertype object checks that the client maps sub-objects as well as flat
            // fields.
            using (FakeService service = new FakeService("{\"MobileLoginResult\":{\"ID\":\"4\",\"Username\":\"maria\",\"FullName\":\"Maria P\",\"usertype\":{\"ID\":\"1\",\"Description\":\"User\"}}}"))
            {
                var user = await ClientFor(service).MobileLogin("maria", "secret");

                Assert.Equal("POST", service.Method);
                Assert.Equal("/MobStoreService/MobileLogin", service.PathAndQuery);
                Assert.Equal("secret", (string)JObject.Parse(service.Body)["Password"]);
                Assert.Equal("Maria P", user.FullName);
                Assert.Equal("User", user.usertype.Description);
            }
        }

        [Fact]
        public async Task DepositAllotmentIsPostedWithItsDetails()
        {
            using (FakeService service = new FakeService("{\"UpdateDepositAllotmentResult\":15}"))
            {
                // ToDTO of a new entity gives an empty Details list. One TalriRel detail is added
                // to check that details travel inside daDto.
                var dto = DepositAllotment.ToDTO(new DepositAllotment { Code = "DA2", CusID = 3, ContractID = 4 });
                dto.Details.Add(new TalriRel.Entities.DepositAllotmentDetail { STOID = 8, InsuranceCost = 2.5m, Active = true });

                long id = await ClientFor(service).UpdateDepositAllotment(dto);

                // The endpoint answers with the saved ID, here 15, and the method returns it as a
                // long.
                Assert.Equal(15, id);
                Assert.Equal("POST", service.Method);
                Assert.Equal("/MobStoreService/TPL_UpdateDepositAllotment", service.PathAndQuery);
                JObject body = JObject.Parse(service.Body);
                Assert.Equal("DA2", (string)body["daDto"]["Code"]);
                Assert.Equal(8, (long)body["daDto"]["Details"][0]["STOID"]);
            }
        }

        [Fact]
        public async Task ContractServicesArePostedWithRoundingAndScale()
        {
            using (FakeService service = new FakeService("{\"SaveContractServicesResult\":true}"))
            {
                // Round and ScaleType are enums that must be serialized as numbers, so Πάνω goes
                // out as 2 and ΕπίΣυνόλου as 1, not as names.
                var line = new LinkContractService { ContractID = 4, ServiceID = 2, UnitPrice = 1.5m, Round = TalriRel.Entities.Rounding.Πάνω, ScaleType = TalriRel.Entities.ScaleType.ΕπίΣυνόλου, State = 0 };

                bool saved = await ClientFor(service).UpdateContractServices(new List<LinkContractService> { line });

                Assert.True(saved);
                Assert.Equal("/MobStoreService/TPL_SaveContractServices", service.PathAndQuery);
                JToken sent = JObject.Parse(service.Body)["services"][0];
                Assert.Equal(2, (int)sent["Round"]);
                Assert.Equal(1, (int)sent["ScaleType"]);
            }
        }

        [Fact]
        public async Task ServicesDotSettingsReadTheSaveReplacementCustomVarResult()
        {
            // SaveServicesDotSettings posts to SaveReplacementCustomVar and reads that method's
            // result key; the test pins this mapping.
            using (FakeService service = new FakeService("{\"SaveReplacementCustomVarResult\":1}"))
            {
                DataSet ds = new DataSet();
                ds.Tables.Add("Services").Columns.Add("ID");

                int result = await ClientFor(service).SaveServicesDotSettings(ds);

                Assert.Equal(1, result);
                Assert.Equal("/MobStoreService/SaveReplacementCustomVar", service.PathAndQuery);
                // data is the DataSet as JSON text, so the table name Services appears inside that
                // string.
                Assert.Contains("Services", (string)JObject.Parse(service.Body)["data"]);
            }
        }

        [Fact]
        public async Task AnEmptyServiceAnswerSavesNothing()
        {
            // The empty JSON object has no result key, and the client then returns 0 instead of
            // throwing, while the contract is still posted under contract.
            using (FakeService service = new FakeService("{}"))
            {
                long id = await ClientFor(service).UpdateContract(new Contract { Code = "PL1" });

                Assert.Equal(0, id);
                Assert.Equal("/MobStoreService/TPL_UpdateContract", service.PathAndQuery);
                Assert.Equal("PL1", (string)JObject.Parse(service.Body)["contract"]["Code"]);
            }
        }
    }
}
