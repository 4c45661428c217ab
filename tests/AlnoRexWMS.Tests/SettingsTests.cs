using System;
using System.Data;
using System.IO;
using AlnoRexWMS.Settings;
using Xunit;

// The settings are static sets read from the one Xmls folder beside the tests, which the REST tests' ReadXml.Connection shares.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlnoRexWMS.Tests
{
    /// <summary>
    /// Settings written fresh by the service's reader (009's ReadXml, which the setup wizard joins to the clients' writer,
    /// as here; 006's own IsXmlsExist shows a WPF message box on failure, so it does not run under Mono), read by the
    /// clients' reader and saved by their writer (WriteXml) as their screens save them.
    /// </summary>
    public class SettingsTests
    {
        private static readonly string Xmls = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Xmls");

        private static void Fresh()
        {
            if (Directory.Exists(Xmls))
                Directory.Delete(Xmls, true);
            // As at a program's start: the service's sets hold nothing yet.
            TalriRel.Settings.ReadXml.Connection = new DataSet();
            TalriRel.Settings.ReadXml.IsXmlsExist();
            ReadXml.Connection = new DataSet();
            ReadXml.Galaxy = new DataTable();
            ReadXml.ReadConnections();
            ReadXml.ReadGalaxy();
        }

        [Fact]
        public void FreshConnectionXmlHoldsThePylonAndSoftOneLogInsThatTheConnectionsScreenSaves()
        {
            Fresh();
            ReadXml.Connection.Tables["PylonExtConnection"].Rows[0]["baseUrl"] = "http://127.0.0.1:1/pylon";
            ReadXml.Connection.Tables["Soft1ExtConnection"].Rows[0]["appID"] = "7";
            WriteXml.WriteConnections(ReadXml.Connection);

            DataSet saved = new DataSet();
            saved.ReadXml(Path.Combine(Xmls, "Connection.xml"));
            Assert.Equal("http://127.0.0.1:1/pylon", saved.Tables["PylonExtConnection"].Rows[0]["baseUrl"]);
            Assert.Equal("7", saved.Tables["Soft1ExtConnection"].Rows[0]["appID"]);
        }

        [Fact]
        public void TheFinancialHierarchyThatBackOfficeSettingsSaveReachesTheServicesGalaxyTable()
        {
            Fresh();
            DataTable galaxy = ReadXml.Galaxy;
            // As 003's BackOfficeSettings save: the mask column is added to the table, the hierarchy set.
            galaxy.Columns.Add("CodeMaskNewCustomer");
            galaxy.Rows[0]["OikonomikiIerarxiaID"] = "12";
            WriteXml.WriteGalaxy(galaxy);

            TalriRel.Settings.ReadXml.Galaxy = new DataTable();
            TalriRel.Settings.ReadXml.ReadGalaxy();
            Assert.Equal("12", TalriRel.Settings.ReadXml.Galaxy.Rows[0]["OikonomikiIerarxiaID"]);
        }
    }
}
