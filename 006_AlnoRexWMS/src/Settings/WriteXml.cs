/*
 * Writes DataSet and DataTable contents back to XML files in the Xmls folder under the application
 * base directory, then calls the matching ReadXml method after each write. WriteConnections and
 * WriteGalaxy load an existing file and copy the first row of each table into named child elements
 * of the first matching element. They then save the whole document, so elements they do not touch
 * keep their content. The other four methods replace their file outright with the DataSet
 * serialized by DataSet.WriteXml, including an inline schema. All methods are static and keep no
 * state between calls.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Data;
using System.Xml.Linq;

namespace AlnoRexWMS.Settings
{
    public class WriteXml
    {
        /// <summary>
        /// Nothing is written unless every lookup succeeds. First throws if an element is missing,
        /// a table name absent from the DataSet yields null and fails at Rows, and Rows[0] throws
        /// on an empty table. Until Save, all edits exist only in memory.
        /// </summary>
        public static void WriteConnections(DataSet Connections)
        {
            XDocument Con = XDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\Xmls\\Connection.xml");

            XElement BackOfficesElement = Con.Descendants("BackOfficeType").First();
            XElement ServiceesElement = Con.Descendants("Service").First();
            XElement MobileElement = Con.Descendants("MobileConnection").First();
            XElement GalaxyElement = Con.Descendants("GalaxyConnection").First();
            XElement RemoteExtElement = Con.Descendants("RemoteExtConnection").First();
            XElement SenElement = Con.Descendants("SENConnection").First();
            XElement PylonExtElement = Con.Descendants("PylonExtConnection").First();
            XElement Soft1ExtElement = Con.Descendants("Soft1ExtConnection").First();

            // Table names match the element names; MobileTable here is the BackOfficeType table,
            // and MobileConnectionTable is the one for MobileConnection.
            DataTable MobileTable = Connections.Tables["BackOfficeType"];
            DataTable ServiceTable = Connections.Tables["Service"];
            DataTable MobileConnectionTable = Connections.Tables["MobileConnection"];
            DataTable GalaxyConnectionTable = Connections.Tables["GalaxyConnection"];
            DataTable RemoteExtConnectionTable = Connections.Tables["RemoteExtConnection"];
            DataTable SenConnectionTable = Connections.Tables["SENConnection"];
            DataTable PylonExtConnectionTable = Connections.Tables["PylonExtConnection"];
            DataTable Soft1ExtConnectionTable = Connections.Tables["Soft1ExtConnection"];

            //BackOfficeType
            DataRow BackOfficeTypeRow = MobileTable.Rows[0];
            // SetElementValue replaces the named child's value, or adds the child if it is absent.
            // Only row 0 of each table is used, and any extra rows are ignored.
            BackOfficesElement.SetElementValue("BackOffice", BackOfficeTypeRow["BackOffice"]);

            //ServieType
            DataRow ServiceRow = ServiceTable.Rows[0];
            ServiceesElement.SetElementValue("ServiceName", ServiceRow["ServiceName"]);
            ServiceesElement.SetElementValue("ServerIP", ServiceRow["ServerIP"]);
            //MobileType
            DataRow MobileRow = MobileConnectionTable.Rows[0];
            // Each connection block copies its own fixed set of columns; a column missing from the
            // row's table makes the indexer throw before Save.
            MobileElement.SetElementValue("DataSource", MobileRow["DataSource"]);
            MobileElement.SetElementValue("InitialCatalog", MobileRow["InitialCatalog"]);
            MobileElement.SetElementValue("UserID", MobileRow["UserID"]);
            MobileElement.SetElementValue("Password", MobileRow["Password"]);
            //GalaxyType
            DataRow GalaxyRow = GalaxyConnectionTable.Rows[0];
            GalaxyElement.SetElementValue("DataSource", GalaxyRow["DataSource"]);
            GalaxyElement.SetElementValue("InitialCatalog", GalaxyRow["InitialCatalog"]);
            GalaxyElement.SetElementValue("UserID", GalaxyRow["UserID"]);
            GalaxyElement.SetElementValue("Password", GalaxyRow["Password"]);
            //RemoteExtType
            DataRow RemoteExtRow = RemoteExtConnectionTable.Rows[0];
            RemoteExtElement.SetElementValue("ExtServer", RemoteExtRow["ExtServer"]);
            RemoteExtElement.SetElementValue("GalaxyServer", RemoteExtRow["GalaxyServer"]);
            RemoteExtElement.SetElementValue("DomainName", RemoteExtRow["DomainName"]);
            RemoteExtElement.SetElementValue("Alias", RemoteExtRow["Alias"]);
            RemoteExtElement.SetElementValue("Username", RemoteExtRow["Username"]);
            RemoteExtElement.SetElementValue("Password", RemoteExtRow["Password"]);
            //SenType
            DataRow SenRow = SenConnectionTable.Rows[0];
            SenElement.SetElementValue("Host", SenRow["Host"]);
            SenElement.SetElementValue("Port", SenRow["Port"]);
            SenElement.SetElementValue("Alias", SenRow["Alias"]);
            SenElement.SetElementValue("Company", SenRow["Company"]);
            SenElement.SetElementValue("Warehouse", SenRow["Warehouse"]);
            SenElement.SetElementValue("Username", SenRow["Username"]);
            SenElement.SetElementValue("Password", SenRow["Password"]);
            //PylonExtType
            DataRow PylonExtRow = PylonExtConnectionTable.Rows[0];
            // XML element names are case-sensitive, so these lower-case children are distinct from
            // the capitalized ones in other blocks, e.g. password versus Password.
            PylonExtElement.SetElementValue("baseUrl", PylonExtRow["baseUrl"]);
            PylonExtElement.SetElementValue("username", PylonExtRow["username"]);
            PylonExtElement.SetElementValue("password", PylonExtRow["password"]);
            PylonExtElement.SetElementValue("apicode", PylonExtRow["apicode"]);
            PylonExtElement.SetElementValue("applicationname", PylonExtRow["applicationname"]);
            PylonExtElement.SetElementValue("databasealias", PylonExtRow["databasealias"]);
            //Soft1ExtType
            DataRow Soft1ExtRow = Soft1ExtConnectionTable.Rows[0];
            Soft1ExtElement.SetElementValue("baseUrl", Soft1ExtRow["baseUrl"]);
            Soft1ExtElement.SetElementValue("username", Soft1ExtRow["username"]);
            Soft1ExtElement.SetElementValue("password", Soft1ExtRow["password"]);
            Soft1ExtElement.SetElementValue("appID", Soft1ExtRow["appID"]);


            // Save rewrites the whole document, keeping every element this method did not touch.
            Con.Save(AppDomain.CurrentDomain.BaseDirectory + "\\Xmls\\Connection.xml");
            // Called only after the file has been saved.
            ReadXml.ReadConnections();
        }
        /// <summary>
        /// Uses the same load-edit-save pattern as WriteConnections, for the first Galaxy element
        /// in BackOffice.xml and row 0 of the passed table; an empty table throws before anything
        /// is saved.
        /// </summary>
        public static void WriteGalaxy(DataTable Galaxy)
        {
            XDocument Con = XDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\Xmls\\BackOffice.xml");

            XElement GalaxyElement = Con.Descendants("Galaxy").First();
            DataTable GalaxyTable = Galaxy;

            // Each of these seventeen columns must exist in the table. For example, a table
            // without OikonomikiIerarxiaID throws at the last line, and BackOffice.xml stays
            // unchanged.
            GalaxyElement.SetElementValue("CompanyID", GalaxyTable.Rows[0]["CompanyID"]);
            GalaxyElement.SetElementValue("SiteID", GalaxyTable.Rows[0]["SiteID"]);
            GalaxyElement.SetElementValue("CurrencyID", GalaxyTable.Rows[0]["CurrencyID"]);
            GalaxyElement.SetElementValue("BarcodeTypeID", GalaxyTable.Rows[0]["BarcodeTypeID"]);
            GalaxyElement.SetElementValue("SaleAlterCodeTypeID", GalaxyTable.Rows[0]["SaleAlterCodeTypeID"]);
            GalaxyElement.SetElementValue("InvoiceTypeID", GalaxyTable.Rows[0]["InvoiceTypeID"]);
            GalaxyElement.SetElementValue("SalesPayTermID", GalaxyTable.Rows[0]["SalesPayTermID"]);
            GalaxyElement.SetElementValue("SalesUserID", GalaxyTable.Rows[0]["SalesUserID"]);
            GalaxyElement.SetElementValue("CategoryID", GalaxyTable.Rows[0]["CategoryID"]);
            GalaxyElement.SetElementValue("OnlyCategory", GalaxyTable.Rows[0]["OnlyCategory"]);
            GalaxyElement.SetElementValue("SupplierItems", GalaxyTable.Rows[0]["SupplierItems"]);
            GalaxyElement.SetElementValue("CusCategoryID", GalaxyTable.Rows[0]["CusCategoryID"]);
            GalaxyElement.SetElementValue("PrinterName", GalaxyTable.Rows[0]["PrinterName"]);
            GalaxyElement.SetElementValue("CompanySite", GalaxyTable.Rows[0]["CompanySite"]);
            GalaxyElement.SetElementValue("AlwaysPrint", GalaxyTable.Rows[0]["AlwaysPrint"]);
            GalaxyElement.SetElementValue("CodeMaskNewCustomer", GalaxyTable.Rows[0]["CodeMaskNewCustomer"]);
            GalaxyElement.SetElementValue("OikonomikiIerarxiaID", GalaxyTable.Rows[0]["OikonomikiIerarxiaID"]);

            Con.Save(AppDomain.CurrentDomain.BaseDirectory + "\\Xmls\\BackOffice.xml");
            // Called after Save, as in WriteConnections.
            ReadXml.ReadGalaxy();
        }
        /// <summary>
        /// Replaces Settings.xml with the serialized DataSet; unlike the element-level writers
        /// above, nothing from the old file survives.
        /// </summary>
        public static void WriteSettings(DataSet Settings)
        {
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Xmls\\Settings.xml"))
            {
                File.Delete(AppDomain.CurrentDomain.BaseDirectory + "\\Xmls\\Settings.xml");
            }
            // The using block disposes the writer, flushing and closing the file before
            // ReadXml.ReadSettings is called.
            using (TextWriter WriteFileStream = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "\\Xmls\\Settings.xml"))
            {
                // WriteSchema embeds the XSD with the data, so a later read can rebuild tables and
                // column types without a separate schema.
                Settings.WriteXml(WriteFileStream, XmlWriteMode.WriteSchema);
            }
            ReadXml.ReadSettings();
        }
        /// <summary>
        /// A StreamWriter opened on a path truncates an existing file, so Queries.xml is fully
        /// replaced without an explicit delete; the schema is embedded as in WriteSettings.
        /// </summary>
        public static void WriteQueries(DataSet Queries)
        {
            using (TextWriter WriteFileStream = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "\\Xmls\\Queries.xml"))
            {
                Queries.WriteXml(WriteFileStream, XmlWriteMode.WriteSchema);
            }
            ReadXml.ReadQueries();
        }
        /// <summary>
        /// Follows the same overwrite-then-read sequence, for Parameters.xml.
        /// </summary>
        public static void WriteParameters(DataSet Parameters)
        {
            using (TextWriter WriteFileStream = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "\\Xmls\\Parameters.xml"))
            {
                Parameters.WriteXml(WriteFileStream, XmlWriteMode.WriteSchema);
            }
            ReadXml.ReadParameters();
        }
        /// <summary>
        /// Writes into the FailedOrders subfolder. StreamWriter throws DirectoryNotFoundException
        /// if that folder does not exist, and any earlier Orders.xml is replaced rather than
        /// appended to.
        /// </summary>
        public static void WriteOrder(DataSet Orders)
        {
            using (TextWriter WriteFileStream = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + "\\Xmls\\FailedOrders\\Orders.xml"))
            {
                Orders.WriteXml(WriteFileStream, XmlWriteMode.WriteSchema);
            }
            // Called once the writer is closed, as in the other writers.
            ReadXml.ReadOrders();
        }
    }
}
