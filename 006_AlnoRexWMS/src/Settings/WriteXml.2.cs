/*
 * Saves edited settings from DataSets and DataTables into XML files under the application's Xmls
 * folder, then calls the matching ReadXml method once each file is written. Connection and Galaxy
 * values are patched into an existing document in place, so elements not touched here keep their
 * contents. Settings, queries, parameters and orders are instead written whole with
 * DataSet.WriteXml, which replaces the file's previous contents. Every method is static and holds
 * no state, and none catches exceptions, so a missing file, element, table, column or row surfaces
 * to the caller.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace AlnoRexWMS.Settings
{
    public class WriteXml
    {
        #region Connections
        /// <summary>
        /// Copies the first row of each of eight named tables into the section of Connection.xml
        /// that has the same name. The DataSet must hold all eight tables with at least one row
        /// each: Tables[name] gives null for a missing table, and Rows[0] throws on an empty one.
        /// </summary>
        public static void WriteConnections(DataSet Connections)
        {
            // Loads the existing file rather than building a new one, so any elements or
            // attributes this method does not set are kept.
            XDocument doc = XDocument.Load(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\Connection.xml");

            // First() throws InvalidOperationException if a section is absent. That happens before
            // Save, so a malformed file is left unchanged on disk.
            XElement BackOfficeElement = doc.Descendants("BackOfficeType").First();
            XElement ServiceElement = doc.Descendants("Service").First();
            XElement MobileConnectionElement = doc.Descendants("MobileConnection").First();
            XElement GalaxyConnectionElement = doc.Descendants("GalaxyConnection").First();
            XElement RemoteExtConnectionElement = doc.Descendants("RemoteExtConnection").First();
            XElement SENConnectionElement = doc.Descendants("SENConnection").First();
            XElement PylonExtConnectionElement = doc.Descendants("PylonExtConnection").First();
            XElement Soft1ExtConnectionElement = doc.Descendants("Soft1ExtConnection").First();


            DataSet Connnectionds = Connections;
            DataTable BackOfficeTable = Connnectionds.Tables["BackOfficeType"];
            DataTable ServiceTable = Connnectionds.Tables["Service"];
            DataTable MobileConnectionTable = Connnectionds.Tables["MobileConnection"];
            DataTable GalaxyConnectionTable = Connnectionds.Tables["GalaxyConnection"];
            DataTable RemoteExtConnectionTable = Connnectionds.Tables["RemoteExtConnection"];
            DataTable SENConnectionTable = Connnectionds.Tables["SENConnection"];
            DataTable PylonExtConnectionTable = Connnectionds.Tables["PylonExtConnection"];
            DataTable Soft1ExtConnectionTable = Connnectionds.Tables["Soft1ExtConnection"];



            // Only row 0 is read, and further rows in any table are ignored. SetElementValue
            // replaces the value of the named child, adds that child if it does not exist yet, and
            // removes it if the value is null.
            var Connectnwella = BackOfficeTable.Rows[0];
            BackOfficeElement.SetElementValue("BackOffice", Connectnwella["BackOffice"]);

            var Sconds = ServiceTable.Rows[0];
            ServiceElement.SetElementValue("ServiceName", Sconds["ServiceName"]);
            ServiceElement.SetElementValue("ServerIP", Sconds["ServerIP"]);

            var MobileCons = MobileConnectionTable.Rows[0];
            MobileConnectionElement.SetElementValue("DataSource", MobileCons["DataSource"]);
            MobileConnectionElement.SetElementValue("InitialCatalog", MobileCons["InitialCatalog"]);
            MobileConnectionElement.SetElementValue("UserID", MobileCons["UserID"]);
            MobileConnectionElement.SetElementValue("Password", MobileCons["Password"]);

            var GalaxyCons = GalaxyConnectionTable.Rows[0];
            GalaxyConnectionElement.SetElementValue("DataSource", GalaxyCons["DataSource"]);
            GalaxyConnectionElement.SetElementValue("InitialCatalog", GalaxyCons["InitialCatalog"]);
            GalaxyConnectionElement.SetElementValue("UserID", GalaxyCons["UserID"]);
            GalaxyConnectionElement.SetElementValue("Password", GalaxyCons["Password"]);

            var RemoteExtCon = RemoteExtConnectionTable.Rows[0];
            RemoteExtConnectionElement.SetElementValue("ExtServer", RemoteExtCon["ExtServer"]);
            RemoteExtConnectionElement.SetElementValue("GalaxyServer", RemoteExtCon["GalaxyServer"]);
            RemoteExtConnectionElement.SetElementValue("DomainName", RemoteExtCon["DomainName"]);
            RemoteExtConnectionElement.SetElementValue("Alias", RemoteExtCon["Alias"]);
            RemoteExtConnectionElement.SetElementValue("Username", RemoteExtCon["Username"]);
            RemoteExtConnectionElement.SetElementValue("Password", RemoteExtCon["Password"]);

            var SENCon = SENConnectionTable.Rows[0];
            SENConnectionElement.SetElementValue("Host", SENCon["Host"]);
            SENConnectionElement.SetElementValue("Port", SENCon["Port"]);
            SENConnectionElement.SetElementValue("Alias", SENCon["Alias"]);
            SENConnectionElement.SetElementValue("Company", SENCon["Company"]);
            SENConnectionElement.SetElementValue("Warehouse", SENCon["Warehouse"]);
            SENConnectionElement.SetElementValue("Username", SENCon["Username"]);
            SENConnectionElement.SetElementValue("Password", SENCon["Password"]);


            // XML element names are case-sensitive, so these lowercase child names must match the
            // existing elements exactly, or new elements are added beside the old ones.
            var PylonExtCon = PylonExtConnectionTable.Rows[0];
            PylonExtConnectionElement.SetElementValue("baseUrl", PylonExtCon["baseUrl"]);
            PylonExtConnectionElement.SetElementValue("username", PylonExtCon["username"]);
            PylonExtConnectionElement.SetElementValue("password", PylonExtCon["password"]);
            PylonExtConnectionElement.SetElementValue("apicode", PylonExtCon["apicode"]);
            PylonExtConnectionElement.SetElementValue("applicationname", PylonExtCon["applicationname"]);
            PylonExtConnectionElement.SetElementValue("databasealias", PylonExtCon["databasealias"]);


            var Soft1ExtCon = Soft1ExtConnectionTable.Rows[0];
            Soft1ExtConnectionElement.SetElementValue("baseUrl", Soft1ExtCon["baseUrl"]);
            Soft1ExtConnectionElement.SetElementValue("username", Soft1ExtCon["username"]);
            Soft1ExtConnectionElement.SetElementValue("password", Soft1ExtCon["password"]);
            Soft1ExtConnectionElement.SetElementValue("appID", Soft1ExtCon["appID"]);

            // Saves to the same path the file was loaded from. The ReadXml call comes after this,
            // so any reread of Connection.xml sees the new values.
            doc.Save(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\Connection.xml");

            ReadXml.ReadConnections();
        }
        #endregion

        /// <summary>
        /// Writes row 0 of the given table into the Galaxy element of BackOffice.xml and leaves the
        /// file's other sections as they were. The table needs all sixteen columns used below,
        /// because the row indexer throws on a missing column name.
        /// </summary>
        public static void WriteGalaxy(DataTable Galaxy)
        {
            XDocument doc = XDocument.Load(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\BackOffice.xml");

            XElement GalaxyElement = doc.Descendants("Galaxy").First();

            DataTable GalechnkTable = Galaxy;
            GalaxyElement.SetElementValue("CompanyID", GalechnkTable.Rows[0]["CompanyID"]);
            GalaxyElement.SetElementValue("SiteID", GalechnkTable.Rows[0]["SiteID"]);
            GalaxyElement.SetElementValue("CurrencyID", GalechnkTable.Rows[0]["CurrencyID"]);
            GalaxyElement.SetElementValue("BarcodeTypeID", GalechnkTable.Rows[0]["BarcodeTypeID"]);
            GalaxyElement.SetElementValue("SaleAlterCodeTypeID", GalechnkTable.Rows[0]["SaleAlterCodeTypeID"]);
            GalaxyElement.SetElementValue("InvoiceTypeID", GalechnkTable.Rows[0]["InvoiceTypeID"]);
            GalaxyElement.SetElementValue("SalesPayTermID", GalechnkTable.Rows[0]["SalesPayTermID"]);
            GalaxyElement.SetElementValue("SalesUserID", GalechnkTable.Rows[0]["SalesUserID"]);
            GalaxyElement.SetElementValue("CategoryID", GalechnkTable.Rows[0]["CategoryID"]);
            GalaxyElement.SetElementValue("OnlyCategory", GalechnkTable.Rows[0]["OnlyCategory"]);
            GalaxyElement.SetElementValue("SupplierItems", GalechnkTable.Rows[0]["SupplierItems"]);
            GalaxyElement.SetElementValue("CusCategoryID", GalechnkTable.Rows[0]["CusCategoryID"]);
            GalaxyElement.SetElementValue("PrinterName", GalechnkTable.Rows[0]["PrinterName"]);
            GalaxyElement.SetElementValue("CompanySite", GalechnkTable.Rows[0]["CompanySite"]);
            GalaxyElement.SetElementValue("AlwaysPrint", GalechnkTable.Rows[0]["AlwaysPrint"]);
            GalaxyElement.SetElementValue("CodeMaskNewCustomer", GalechnkTable.Rows[0]["CodeMaskNewCustomer"]);


            // The save must finish before ReadGalaxy runs, so that a reread of BackOffice.xml
            // picks up the values just set.
            doc.Save(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\BackOffice.xml");

            ReadXml.ReadGalaxy();
        }

        /// <summary>
        /// Replaces Settings.xml with the whole DataSet rather than patching it. The old file is
        /// deleted first, and the writer then creates a fresh one.
        /// </summary>
        public static void WriteSettings(DataSet Settings)
        {
            string settingspath = AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\Settings.xml";
            if (File.Exists(settingspath))
            {
                File.Delete(settingspath);
            }
            using ( var sw = new StreamWriter(settingspath,false))
            {
                // WriteSchema puts the inline XSD ahead of the data. A DataSet reading the file
                // back can then rebuild the tables, columns and column types, not just untyped
                // strings.
                Settings.WriteXml(sw,XmlWriteMode.WriteSchema);   
            }
            // Runs after the using block has disposed the writer, so the file is flushed and
            // closed before it is read again.
            ReadXml.ReadSettings();
        }

        /// <summary>
        /// Writes the whole Queries DataSet with its schema. With append set to false, the
        /// StreamWriter truncates an existing Queries.xml, so no old content survives.
        /// </summary>
        public static void WriteQueries(DataSet Queries)
        {
            using (var sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\Queries.xml", false))
            {
                Queries.WriteXml(sw, XmlWriteMode.WriteSchema);
            }

            ReadXml.ReadQueries();
        }

        /// <summary>
        /// Same pattern for Parameters.xml: the full DataSet and its schema overwrite the file,
        /// then ReadParameters is called after the writer is closed.
        /// </summary>
        public static void WriteParameters(DataSet Parameters)
        {
            using (var sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\Parameters.xml", false))
            {
                Parameters.WriteXml(sw, XmlWriteMode.WriteSchema);
            }

            ReadXml.ReadParameters();
        }
        /// <summary>
        /// Writes the Orders DataSet to Orders.xml inside the FailedOrders subfolder, replacing any
        /// earlier contents. StreamWriter creates only the file, not the folder, so a missing
        /// FailedOrders folder raises DirectoryNotFoundException.
        /// </summary>
        public static void WriteOrder(DataSet Orders)
        {
            using (var sw = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\FailedOrders" + @"\Orders.xml", false))
            {
                Orders.WriteXml(sw, XmlWriteMode.WriteSchema);
            }

            // Called after the using block, so the orders file is fully written and released
            // before ReadOrders runs.
            ReadXml.ReadOrders();
        }
    }
}
