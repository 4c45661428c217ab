/*
 * Creates, upgrades and loads the XML configuration files kept in an Xmls folder under the
 * application base directory. A static constructor first makes sure that directory ends with a
 * separator, because every path here is built by appending "Xmls\..." to it. IsXmlsExist runs at
 * start. It writes each missing file with an inline schema and one blank row per table, then
 * re-reads Connection.xml and BackOffice.xml and adds the tables or the column they lack. The Read
 * methods then load each file into a static DataSet (or, for BackOffice.xml, a DataTable), which a
 * static property of the same name exposes. They open the files without checking that they exist,
 * so IsXmlsExist must have run first.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Data;
using System.IO;

namespace TalriRel.Settings
{
    /// <summary>
    /// Every member is static. The loaded data is one shared copy per file for the whole
    /// application domain, and no instance is ever needed.
    /// </summary>
    public class ReadXml
    {
        /// <summary>
        /// mono-service (and the Mono test host) give the domain a base directory without the trailing separator
        /// that every BaseDirectory + "Xmls\..." path expects (the .NET Framework always ends it with one): add it.
        /// </summary>
        static ReadXml()
        {
            // The runtime runs this once, before the first use of any ReadXml member, so every
            // path built below sees the adjusted base directory.
            var baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // On Windows the separator is a backslash. A base directory that already ends with one
            // is left as it is, and no reflection runs.
            if (!baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                // The non-public property is looked up by name. If this runtime has no such
                // property, the null-conditional skips GetValue and setup stays null. The as cast
                // also yields null for a value that is not an AppDomainSetup.
                var setup = typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(AppDomain.CurrentDomain) as AppDomainSetup;
                // With null, nothing changes. A base of "app" plus "Xmls\Connection.xml" would
                // then give "appXmls\Connection.xml", a sibling of the intended folder.
                if (setup != null)
                    setup.ApplicationBase = baseDirectory + Path.DirectorySeparatorChar;
            }
        }

        #region Files
        /// <summary>
        /// This runs at start. It creates each missing configuration file with one blank row per
        /// table, so every later read finds the tables and columns it expects. Connection.xml (its
        /// tables) and BackOffice.xml (its financial hierarchy column) are upgraded in place, new or
        /// old. The other files are left untouched once present.
        /// </summary>
        public static void IsXmlsExist()
        {
            // One try covers every file. An exception at any step ends the method there, so the
            // files after that step are neither checked nor created in this call.
            try
            {
                // Only a missing Connection.xml gets the default set built here. The
                // read-and-upgrade block further down runs whether or not this branch did.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\Connection.xml"))
                {
                    // Each file repeats this folder check, so any one file's branch can run alone
                    // and still find the folder in place.
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls"))
                    {
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"Xmls");
                    }

                    // The DataSet name becomes the root element of the written XML.
                    DataSet dsNewConnection = new DataSet("Connections");

                    DataTable dtBackOfficeType = new DataTable("BackOfficeType");
                    // Columns.Add with only a name makes a string column, so every value in this
                    // file is stored as text.
                    dtBackOfficeType.Columns.Add("BackOffice");

                    DataRow dr0 = dtBackOfficeType.NewRow();
                    // The single BackOfficeType row starts with the string "-1" rather than an
                    // empty value.
                    dr0["BackOffice"] = "-1";
                    dtBackOfficeType.Rows.Add(dr0);

                    DataTable dtService = new DataTable("Service");
                    dtService.Columns.Add("ServiceName");
                    dtService.Columns.Add("ServerIP");
                    DataRow dr = dtService.NewRow();
                    // ServiceBase rejects an empty service name, so a fresh install starts under the assembly's name.
                    dr["ServiceName"] = "TalriRel";
                    // Each column gets an explicit empty string rather than staying DBNull.
                    // WriteXml omits DBNull columns from a row's element but writes an empty
                    // element for "".
                    dr["ServerIP"] = "";
                    dtService.Rows.Add(dr);

                    DataTable dtMobileConnection = new DataTable("MobileConnection");
                    dtMobileConnection.Columns.Add("DataSource");
                    dtMobileConnection.Columns.Add("InitialCatalog");
                    dtMobileConnection.Columns.Add("UserID");
                    dtMobileConnection.Columns.Add("Password");
                    // Every connection table gets exactly one row, so code that reads the first
                    // row of a table finds one, even with blank values.
                    DataRow dr1 = dtMobileConnection.NewRow();
                    dr1["DataSource"] = "";
                    dr1["InitialCatalog"] = "";
                    dr1["UserID"] = "";
                    dr1["Password"] = "";
                    dtMobileConnection.Rows.Add(dr1);

                    DataTable dtGalaxyConnection = new DataTable("GalaxyConnection");
                    dtGalaxyConnection.Columns.Add("DataSource");
                    dtGalaxyConnection.Columns.Add("InitialCatalog");
                    dtGalaxyConnection.Columns.Add("UserID");
                    dtGalaxyConnection.Columns.Add("Password");
                    DataRow dr2 = dtGalaxyConnection.NewRow();
                    dr2["DataSource"] = "";
                    dr2["InitialCatalog"] = "";
                    dr2["UserID"] = "";
                    dr2["Password"] = "";
                    dtGalaxyConnection.Rows.Add(dr2);

                    DataTable dtRemoteExtConnection = new DataTable("RemoteExtConnection");
                    dtRemoteExtConnection.Columns.Add("ExtServer");
                    dtRemoteExtConnection.Columns.Add("GalaxyServer");
                    dtRemoteExtConnection.Columns.Add("DomainName");
                    dtRemoteExtConnection.Columns.Add("Alias");
                    dtRemoteExtConnection.Columns.Add("Username");
                    dtRemoteExtConnection.Columns.Add("Password");
                    DataRow dr3 = dtRemoteExtConnection.NewRow();
                    dr3["ExtServer"] = "";
                    dr3["GalaxyServer"] = "";
                    dr3["DomainName"] = "";
                    dr3["Alias"] = "";
                    dr3["Username"] = "";
                    dr3["Password"] = "";
                    dtRemoteExtConnection.Rows.Add(dr3);

                    DataTable dtSENConnection = new DataTable("SENConnection");
                    dtSENConnection.Columns.Add("Host");
                    dtSENConnection.Columns.Add("Port");
                    dtSENConnection.Columns.Add("Alias");
                    dtSENConnection.Columns.Add("Company");
                    dtSENConnection.Columns.Add("Warehouse");
                    dtSENConnection.Columns.Add("Username");
                    dtSENConnection.Columns.Add("Password");
                    DataRow dr4 = dtSENConnection.NewRow();
                    dr4["Host"] = "";
                    dr4["Port"] = "";
                    dr4["Alias"] = "";
                    dr4["Company"] = "";
                    dr4["Warehouse"] = "";
                    dr4["Username"] = "";
                    dr4["Password"] = "";
                    dtSENConnection.Rows.Add(dr4);

                    // The order of Tables.Add is the order in which the tables appear in the file.
                    dsNewConnection.Tables.Add(dtBackOfficeType);
                    dsNewConnection.Tables.Add(dtService);
                    dsNewConnection.Tables.Add(dtMobileConnection);
                    dsNewConnection.Tables.Add(dtGalaxyConnection);
                    dsNewConnection.Tables.Add(dtRemoteExtConnection);
                    dsNewConnection.Tables.Add(dtSENConnection);

                    // The false argument overwrites rather than appends. WriteSchema embeds the
                    // table and column definitions, so a later ReadXml rebuilds them from the file
                    // alone.
                    using (System.IO.StreamWriter Stream = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\Connection.xml", false))
                    {
                        dsNewConnection.WriteXml(Stream, XmlWriteMode.WriteSchema);
                    }
                }
                // A file just written is read and upgraded as an existing one, so it gains the tables below too.
                {
                    // dsConnection is the shared field behind the Connection property. Clear drops
                    // its rows but keeps its tables, so calling this method twice does not double
                    // the rows. After this block the in-memory Connection set already holds the
                    // file's contents, including any tables added below.
                    dsConnection.Clear();
                    // This read throws if the file could not be written above, and the catch at
                    // the end then skips every later file.
                    dsConnection.ReadXml(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\Connection.xml");

                    #region Connections
                    // Only a missing table triggers the addition. A table that exists under this
                    // name is kept as it is, even if its columns differ from the ones below.
                    if (dsConnection.Tables.Contains("PylonExtConnection") == false)
                    {
                        DataTable dtPylonExtConnection = new DataTable("PylonExtConnection");
                        dtPylonExtConnection.Columns.Add("baseUrl");
                        dtPylonExtConnection.Columns.Add("username");
                        dtPylonExtConnection.Columns.Add("password");
                        dtPylonExtConnection.Columns.Add("apicode");
                        dtPylonExtConnection.Columns.Add("applicationname");
                        dtPylonExtConnection.Columns.Add("databasealias");
                        // One blank row, like the tables written at first creation, so a read of
                        // row 0 succeeds.
                        DataRow dr5 = dtPylonExtConnection.NewRow();
                        dr5["baseUrl"] = "";
                        dr5["username"] = "";
                        dr5["password"] = "";
                        dr5["apicode"] = "";
                        dr5["applicationname"] = "";
                        dr5["databasealias"] = "";
                        dtPylonExtConnection.Rows.Add(dr5);
                        // Adding to the shared set also updates the in-memory Connection data, not
                        // only the file about to be written.
                        dsConnection.Tables.Add(dtPylonExtConnection);
                    }

                    // The same missing-table rule applies as for the table above. A file lacking
                    // both tables gains both in this one pass.
                    if (dsConnection.Tables.Contains("Soft1ExtConnection") == false)
                    {
                        DataTable dtSoft1ExtConnection = new DataTable("Soft1ExtConnection");
                        dtSoft1ExtConnection.Columns.Add("baseUrl");
                        dtSoft1ExtConnection.Columns.Add("username");
                        dtSoft1ExtConnection.Columns.Add("password");
                        dtSoft1ExtConnection.Columns.Add("appID");
                        DataRow dr6 = dtSoft1ExtConnection.NewRow();
                        dr6["baseUrl"] = "";
                        dr6["username"] = "";
                        dr6["password"] = "";
                        dr6["appID"] = "";
                        dtSoft1ExtConnection.Rows.Add(dr6);
                        dsConnection.Tables.Add(dtSoft1ExtConnection);
                    }

                    // The file is overwritten with the merged set on every start, not only when a
                    // table was added. Any hand edits are kept only if they survived the read above.
                    using (System.IO.StreamWriter Stream = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\Connection.xml", false))
                    {
                        // The schema is embedded again, so added tables keep their column
                        // definitions for the next read.
                        dsConnection.WriteXml(Stream, XmlWriteMode.WriteSchema);
                    }
                    #endregion
                }

                #region BackOffice
                // BackOffice.xml holds a single DataTable rather than a DataSet, and it is created
                // only when absent.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\BackOffice.xml"))
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls"))
                    {
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"Xmls");
                    }

                    // This local hides the static dtGalaxy field of the same name. Writing the
                    // default file therefore leaves the field behind the Galaxy property untouched
                    // and empty until ReadGalaxy runs.
                    DataTable dtGalaxy = new DataTable("Galaxy");
                    dtGalaxy.Columns.Add("CompanyID");
                    dtGalaxy.Columns.Add("SiteID");
                    dtGalaxy.Columns.Add("CurrencyID");
                    dtGalaxy.Columns.Add("BarcodeTypeID");
                    dtGalaxy.Columns.Add("SaleAlterCodeTypeID");
                    dtGalaxy.Columns.Add("InvoiceTypeID");
                    dtGalaxy.Columns.Add("SalesPayTermID");
                    dtGalaxy.Columns.Add("SalesUserID");
                    dtGalaxy.Columns.Add("CategoryID");
                    dtGalaxy.Columns.Add("OnlyCategory");
                    dtGalaxy.Columns.Add("SupplierItems");
                    dtGalaxy.Columns.Add("CusCategoryID");
                    dtGalaxy.Columns.Add("PrinterName");
                    dtGalaxy.Columns.Add("CompanySite");
                    dtGalaxy.Columns.Add("AlwaysPrint");
                    dtGalaxy.Columns.Add("InnerTransferPrint");

                    DataRow dr7 = dtGalaxy.NewRow();
                    dr7["CompanyID"] = "";
                    dr7["SiteID"] = "";
                    dr7["CurrencyID"] = "";
                    dr7["BarcodeTypeID"] = "";
                    dr7["SaleAlterCodeTypeID"] = "";
                    dr7["InvoiceTypeID"] = "";
                    dr7["SalesPayTermID"] = "";
                    dr7["SalesUserID"] = "";
                    dr7["CategoryID"] = "";
                    // Four flag columns (OnlyCategory, SupplierItems, AlwaysPrint,
                    // InnerTransferPrint) start as the text "0". All other fields start as empty
                    // strings.
                    dr7["OnlyCategory"] = "0";
                    dr7["SupplierItems"] = "0";
                    dr7["CusCategoryID"] = "";
                    dr7["PrinterName"] = "";
                    dr7["CompanySite"] = "";
                    dr7["AlwaysPrint"] = "0";
                    dr7["InnerTransferPrint"] = "0";
                    dtGalaxy.Rows.Add(dr7);

                    using (System.IO.StreamWriter Stream = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\BackOffice.xml", false))
                    {
                        // The third argument turns off writeHierarchy, so only this table is
                        // written, with no related child tables.
                        dtGalaxy.WriteXml(Stream, XmlWriteMode.WriteSchema, false);
                    }
                }

                // The SEN syncs read the financial hierarchy that 003's back-office settings save: a file without its
                // column (an older one, or one just written) gains it empty, as Connection.xml gains its tables.
                DataTable dtBackOffice = new DataTable();
                // The unnamed table takes its columns from the schema embedded in the file,
                // whether the file is new or older.
                dtBackOffice.ReadXml(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\BackOffice.xml");
                if (!dtBackOffice.Columns.Contains("OikonomikiIerarxiaID"))
                {
                    // The added column is an untyped string column placed after the existing ones.
                    dtBackOffice.Columns.Add("OikonomikiIerarxiaID");
                    // Every existing row gets "" rather than DBNull. In a file just created that
                    // means its one blank row.
                    foreach (DataRow row in dtBackOffice.Rows)
                        row["OikonomikiIerarxiaID"] = "";
                    // Unlike Connection.xml, this file is rewritten only when the column had to be
                    // added. A file that already has it is left byte for byte as it was.
                    using (System.IO.StreamWriter Stream = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\BackOffice.xml", false))
                    {
                        dtBackOffice.WriteXml(Stream, XmlWriteMode.WriteSchema, false);
                    }
                }
                #endregion

                #region Settings
                // Settings.xml is created only when absent. Later starts never add tables or
                // columns to an existing one.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\Settings.xml"))
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls"))
                    {
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"Xmls");
                    }

                    DataSet dsNewSettings = new DataSet("Settings");

                    DataTable dtTimers = new DataTable("Timers");
                    // These columns are typed, unlike the rest of the file set. Because the schema
                    // is written with the data, reading the file back gives ints and a bool rather
                    // than strings.
                    dtTimers.Columns.Add("Customers", typeof(int));
                    dtTimers.Columns.Add("Items", typeof(int));
                    dtTimers.Columns.Add("Suppliers", typeof(int));
                    dtTimers.Columns.Add("ItemWares", typeof(int));
                    dtTimers.Columns.Add("ComInvoices", typeof(int));
                    dtTimers.Columns.Add("ItemInvoices", typeof(int));
                    dtTimers.Columns.Add("FinInvoices", typeof(int));
                    dtTimers.Columns.Add("SalInvoices", typeof(int));
                    dtTimers.Columns.Add("BO2WMS", typeof(int));
                    dtTimers.Columns.Add("WMSComInvoices", typeof(int));
                    dtTimers.Columns.Add("WMSItemInvoices", typeof(int));
                    dtTimers.Columns.Add("SyncBOtoPsDoc", typeof(int));
                    dtTimers.Columns.Add("PermanentUser", typeof(bool));
                    DataRow dr8 = dtTimers.NewRow();
                    // Customers, Suppliers and Items start at 300. The other nine int columns,
                    // ItemWares through SyncBOtoPsDoc, start at 10.
                    dr8["Suppliers"] = 300;
                    dr8["Customers"] = 300;
                    dr8["Items"] = 300;
                    dr8["ItemWares"] = 10;
                    dr8["ComInvoices"] = 10;
                    dr8["ItemInvoices"] = 10;
                    dr8["FinInvoices"] = 10;
                    dr8["SalInvoices"] = 10;
                    dr8["BO2WMS"] = 10;
                    dr8["WMSComInvoices"] = 10;
                    dr8["WMSItemInvoices"] = 10;
                    dr8["SyncBOtoPsDoc"] = 10;
                    // PermanentUser starts as true in the one Timers row.
                    dr8["PermanentUser"] = true;

                    dtTimers.Rows.Add(dr8);

                    DataTable dtMail = new DataTable("Mail");
                    dtMail.Columns.Add("SmtpClient");
                    dtMail.Columns.Add("SmtpPort", typeof(int));
                    dtMail.Columns.Add("SSL", typeof(bool));
                    dtMail.Columns.Add("From");
                    dtMail.Columns.Add("Username");
                    dtMail.Columns.Add("Password");
                    DataRow dr9 = dtMail.NewRow();
                    dr9["SmtpClient"] = "";
                    // Typed columns get 0 and false here rather than "", since an empty string
                    // cannot be stored in an int or bool column.
                    dr9["SmtpPort"] = 0;
                    dr9["SSL"] = false;
                    dr9["From"] = "";
                    dr9["Username"] = "";
                    dr9["Password"] = "";
                    dtMail.Rows.Add(dr9);

                    // Extra has three email columns, all starting empty.
                    DataTable dtExtra = new DataTable("Extra");
                    dtExtra.Columns.Add("Email1");
                    dtExtra.Columns.Add("Email2");
                    dtExtra.Columns.Add("Email3");
                    DataRow dr10 = dtExtra.NewRow();
                    dr10["Email1"] = "";
                    dr10["Email2"] = "";
                    dr10["Email3"] = "";
                    dtExtra.Rows.Add(dr10);

                    // FormTypes starts with one row whose BOID, Code and Kind are all blank.
                    DataTable dtFormTypes = new DataTable("FormTypes");
                    dtFormTypes.Columns.Add("BOID");
                    dtFormTypes.Columns.Add("Code");
                    dtFormTypes.Columns.Add("Kind");
                    DataRow dr11 = dtFormTypes.NewRow();
                    dr11["BOID"] = "";
                    dr11["Code"] = "";
                    dr11["Kind"] = "";
                    dtFormTypes.Rows.Add(dr11);

                    // IMAP mailbox that GetEmail.GetDalvovoEmail reads the online orders from.
                    DataTable dtDalvovoEmail = new DataTable("DalvovoEmail");
                    dtDalvovoEmail.Columns.Add("IMAPServer");
                    dtDalvovoEmail.Columns.Add("Port", typeof(int));
                    dtDalvovoEmail.Columns.Add("Email");
                    dtDalvovoEmail.Columns.Add("Password");
                    DataRow drDalvovoEmail = dtDalvovoEmail.NewRow();
                    drDalvovoEmail["IMAPServer"] = "";
                    // The typed Port column starts at 0, the same as SmtpPort in the Mail table.
                    drDalvovoEmail["Port"] = 0;
                    drDalvovoEmail["Email"] = "";
                    drDalvovoEmail["Password"] = "";
                    dtDalvovoEmail.Rows.Add(drDalvovoEmail);

                    // The file holds five tables, written in this order.
                    dsNewSettings.Tables.Add(dtTimers);
                    dsNewSettings.Tables.Add(dtMail);
                    dsNewSettings.Tables.Add(dtExtra); //για 3 emails
                    dsNewSettings.Tables.Add(dtFormTypes);
                    dsNewSettings.Tables.Add(dtDalvovoEmail);

                    using (System.IO.StreamWriter Stream = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\Settings.xml", false))
                    {
                        dsNewSettings.WriteXml(Stream, XmlWriteMode.WriteSchema);
                    }
                }
                #endregion

                #region Queries
                // Queries.xml is created only when absent, with one blank row in each of its three
                // tables.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\Queries.xml"))
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls"))
                    {
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"Xmls");
                    }

                    DataSet dsNewQueries = new DataSet("Queries");

                    // Query and LookUp share the same three columns: CODE, DESCRIPTION and VALUE.
                    DataTable dtQuery = new DataTable("Query");
                    dtQuery.Columns.Add("CODE");
                    dtQuery.Columns.Add("DESCRIPTION");
                    dtQuery.Columns.Add("VALUE");
                    DataRow dr12 = dtQuery.NewRow();
                    dr12["CODE"] = "";
                    dr12["DESCRIPTION"] = "";
                    dr12["VALUE"] = "";
                    dtQuery.Rows.Add(dr12);

                    DataTable dtLookUp = new DataTable("LookUp");
                    dtLookUp.Columns.Add("CODE");
                    dtLookUp.Columns.Add("DESCRIPTION");
                    dtLookUp.Columns.Add("VALUE");
                    DataRow dr13 = dtLookUp.NewRow();
                    dr13["CODE"] = "";
                    dr13["DESCRIPTION"] = "";
                    dr13["VALUE"] = "";
                    dtLookUp.Rows.Add(dr13);

                    DataTable dtOtherTables = new DataTable("OtherTables");
                    dtOtherTables.Columns.Add("Content");
                    dtOtherTables.Columns.Add("Query");
                    dtOtherTables.Columns.Add("Type");
                    // This dr is a new local in its own block and has no link to the dr of the
                    // Service table above.
                    DataRow dr = dtOtherTables.NewRow();
                    // The indexer is called with upper-case names while the columns were added as
                    // "Content", "Query" and "Type". The column lookup falls back to a
                    // case-insensitive match when no exact one exists, so these assignments land
                    // in those columns, and the file keeps the spelling given to Columns.Add.
                    dr["CONTENT"] = "";
                    dr["QUERY"] = "";
                    dr["TYPE"] = "";
                    dtOtherTables.Rows.Add(dr);


                    // The three tables are added with no relation between them, so the written
                    // schema links none of them.
                    dsNewQueries.Tables.Add(dtQuery);
                    dsNewQueries.Tables.Add(dtLookUp);
                    dsNewQueries.Tables.Add(dtOtherTables);

                    using (System.IO.StreamWriter Stream = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\Queries.xml", false))
                    {
                        dsNewQueries.WriteXml(Stream, XmlWriteMode.WriteSchema);
                    }
                }
                #endregion

                #region Orders
                // The orders file lives one level deeper, in a FailedOrders subfolder of Xmls.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\FailedOrders\Orders.xml"))
                {
                    // Directory.CreateDirectory creates every missing parent, so Xmls itself is
                    // made here too if it does not exist yet.
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\FailedOrders"))
                    {
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\FailedOrders");
                    }

                    DataSet dsNewOrders = new DataSet("Orders");

                    // OrderH has ten string columns. Date and Time are kept as plain text, not as
                    // typed values.
                    DataTable dtOrderH = new DataTable("OrderH");
                    dtOrderH.Columns.Add("ID");
                    dtOrderH.Columns.Add("Type");
                    dtOrderH.Columns.Add("Device");
                    dtOrderH.Columns.Add("Payment");
                    dtOrderH.Columns.Add("ShippingMethodID");
                    dtOrderH.Columns.Add("CustomerID");
                    dtOrderH.Columns.Add("AddressID");
                    dtOrderH.Columns.Add("Date");
                    dtOrderH.Columns.Add("Time");
                    dtOrderH.Columns.Add("Notes");
                    DataRow dr14 = dtOrderH.NewRow();
                    dr14["ID"] = "";
                    dr14["Type"] = "";
                    dr14["Device"] = "";
                    dr14["Payment"] = "";
                    dr14["ShippingMethodID"] = "";
                    dr14["CustomerID"] = "";
                    dr14["AddressID"] = "";
                    dr14["Date"] = "";
                    dr14["Time"] = "";
                    dr14["Notes"] = "";
                    dtOrderH.Rows.Add(dr14);

                    // OrderLines also has an ID column, but no DataRelation ties it to OrderH, so
                    // the schema does not link header and lines.
                    DataTable dtOrderLines = new DataTable("OrderLines");
                    dtOrderLines.Columns.Add("ID");
                    dtOrderLines.Columns.Add("Description");
                    dtOrderLines.Columns.Add("MBID");
                    dtOrderLines.Columns.Add("Code");
                    dtOrderLines.Columns.Add("Discount");
                    dtOrderLines.Columns.Add("DiscountA");
                    dtOrderLines.Columns.Add("Price");
                    dtOrderLines.Columns.Add("Quantity");
                    dtOrderLines.Columns.Add("Company");
                    dtOrderLines.Columns.Add("CompanyItem");
                    // Like every table here, it starts with one row in which all ten columns are
                    // empty strings.
                    DataRow dr15 = dtOrderLines.NewRow();
                    dr15["ID"] = "";
                    dr15["Description"] = "";
                    dr15["MBID"] = "";
                    dr15["Code"] = "";
                    dr15["Discount"] = "";
                    dr15["DiscountA"] = "";
                    dr15["Price"] = "";
                    dr15["Quantity"] = "";
                    dr15["Company"] = "";
                    dr15["CompanyItem"] = "";
                    dtOrderLines.Rows.Add(dr15);

                    dsNewOrders.Tables.Add(dtOrderH);
                    dsNewOrders.Tables.Add(dtOrderLines);

                    using (System.IO.StreamWriter Stream = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\FailedOrders\Orders.xml", false))
                    {
                        dsNewOrders.WriteXml(Stream, XmlWriteMode.WriteSchema);
                    }
                }
                #endregion

                #region ExternalFunctions
                // ExternalFunctions.xml is created only when absent, with a single Procedures
                // table.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\ExternalFunctions.xml"))
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls"))
                    {
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"Xmls");
                    }
                    DataSet dsNewExternalFunctions = new DataSet("ExternalFunctions");
                    DataTable dtProcedures = new DataTable("Procedures");
                    // The columns are NAME, DESCRIPTION and VALUE, with one blank row.
                    dtProcedures.Columns.Add("NAME");
                    dtProcedures.Columns.Add("DESCRIPTION");
                    dtProcedures.Columns.Add("VALUE");
                    DataRow dr16 = dtProcedures.NewRow();
                    dr16["NAME"] = "";
                    dr16["DESCRIPTION"] = "";
                    dr16["VALUE"] = "";
                    dtProcedures.Rows.Add(dr16);

                    dsNewExternalFunctions.Tables.Add(dtProcedures);

                    using (System.IO.StreamWriter Stream = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\ExternalFunctions.xml", false))
                    {
                        dsNewExternalFunctions.WriteXml(Stream, XmlWriteMode.WriteSchema);
                    }
                }
                #endregion

                #region BackOfficeTablesSync
                // BackOfficeTablesSync.xml is created only when absent, with three tables.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\BackOfficeTablesSync.xml"))
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls"))
                    {
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"Xmls");
                    }

                    DataSet dsNewBackOfficeTablesSync = new DataSet("BackOfficeTablesSync");

                    // The table is literally named "Table", which becomes the element name of its
                    // rows in the XML.
                    DataTable dtTable = new DataTable("Table");
                    dtTable.Columns.Add("LABEL");
                    dtTable.Columns.Add("BACKOFFICETYPE");
                    dtTable.Columns.Add("DESCRIPTION");
                    // SELECT, SAVE and, further down, INSERT and UPDATE are only column names
                    // here. Every value starts as "".
                    dtTable.Columns.Add("SELECT");
                    dtTable.Columns.Add("VISIBLE_COLUMNS");
                    dtTable.Columns.Add("SELECT_FROM_MOBILE");
                    dtTable.Columns.Add("SAVE");
                    dtTable.Columns.Add("TYPE");
                    DataRow dr17 = dtTable.NewRow();
                    dr17["LABEL"] = "";
                    dr17["BACKOFFICETYPE"] = "";
                    dr17["DESCRIPTION"] = "";
                    dr17["SELECT"] = "";
                    dr17["VISIBLE_COLUMNS"] = "";
                    dr17["SELECT_FROM_MOBILE"] = "";
                    dr17["SAVE"] = "";
                    dr17["TYPE"] = "";
                    dtTable.Rows.Add(dr17);

                    // Views and Buckets both start with a BACKOFFICE_TYPE column, each with one
                    // blank row.
                    DataTable dtViews = new DataTable("Views");
                    dtViews.Columns.Add("BACKOFFICE_TYPE");
                    dtViews.Columns.Add("CODE");
                    dtViews.Columns.Add("DESCRIPTION");
                    dtViews.Columns.Add("VALUE");
                    DataRow dr18 = dtViews.NewRow();
                    dr18["BACKOFFICE_TYPE"] = "";
                    dr18["CODE"] = "";
                    dr18["DESCRIPTION"] = "";
                    dr18["VALUE"] = "";
                    dtViews.Rows.Add(dr18);

                    // Buckets has six columns: BACKOFFICE_TYPE, CODE, DESCRIPTION, SELECT, INSERT
                    // and UPDATE.
                    DataTable dtBuckets = new DataTable("Buckets");
                    dtBuckets.Columns.Add("BACKOFFICE_TYPE");
                    dtBuckets.Columns.Add("CODE");
                    dtBuckets.Columns.Add("DESCRIPTION");
                    dtBuckets.Columns.Add("SELECT");
                    dtBuckets.Columns.Add("INSERT");
                    dtBuckets.Columns.Add("UPDATE");
                    DataRow dr19 = dtBuckets.NewRow();
                    dr19["BACKOFFICE_TYPE"] = "";
                    dr19["CODE"] = "";
                    dr19["DESCRIPTION"] = "";
                    dr19["SELECT"] = "";
                    dr19["INSERT"] = "";
                    dr19["UPDATE"] = "";
                    dtBuckets.Rows.Add(dr19);

                    dsNewBackOfficeTablesSync.Tables.Add(dtTable);
                    dsNewBackOfficeTablesSync.Tables.Add(dtViews);
                    dsNewBackOfficeTablesSync.Tables.Add(dtBuckets);

                    using (System.IO.StreamWriter Stream = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\BackOfficeTablesSync.xml", false))
                    {
                        dsNewBackOfficeTablesSync.WriteXml(Stream, XmlWriteMode.WriteSchema);
                    }
                }
                #endregion

                #region BrowserFormats
                // BrowserFormats.xml is created only when absent, with the tables Format and
                // ItemsBrowser.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\BrowserFormats.xml"))
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls"))
                    {
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"Xmls");
                    }

                    DataSet dsNewBrowserFormats = new DataSet("BrowserFormats");

                    // Format has eight string columns, all blank in its single starting row.
                    DataTable dtFormat = new DataTable("Format");
                    dtFormat.Columns.Add("BrowserCode");
                    dtFormat.Columns.Add("Description");
                    dtFormat.Columns.Add("ValueRule");
                    dtFormat.Columns.Add("ApplyToRow");
                    dtFormat.Columns.Add("Value1");
                    dtFormat.Columns.Add("Value2");
                    dtFormat.Columns.Add("FieldName");
                    dtFormat.Columns.Add("PredefinedFormatName");

                    DataRow dr20 = dtFormat.NewRow();
                    dr20["BrowserCode"] = "";
                    dr20["Description"] = "";
                    dr20["ValueRule"] = "";
                    dr20["ApplyToRow"] = "";
                    dr20["Value1"] = "";
                    dr20["Value2"] = "";
                    dr20["FieldName"] = "";
                    dr20["PredefinedFormatName"] = "";
                    dtFormat.Rows.Add(dr20);

                    // ItemsBrowser has the columns Code, Description and Select, with one blank
                    // row.
                    DataTable dtItemsBrowser = new DataTable("ItemsBrowser");
                    dtItemsBrowser.Columns.Add("Code");
                    dtItemsBrowser.Columns.Add("Description");
                    dtItemsBrowser.Columns.Add("Select");
                    DataRow dr21 = dtItemsBrowser.NewRow();
                    dr21["Code"] = "";
                    dr21["Description"] = "";
                    dr21["Select"] = "";
                    dtItemsBrowser.Rows.Add(dr21);

                    dsNewBrowserFormats.Tables.Add(dtFormat);
                    dsNewBrowserFormats.Tables.Add(dtItemsBrowser);

                    using (System.IO.StreamWriter Stream = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\BrowserFormats.xml", false))
                    {
                        dsNewBrowserFormats.WriteXml(Stream, XmlWriteMode.WriteSchema);
                    }
                }
                #endregion

                #region Parameters
                // Parameters.xml is created only when absent. It is the last file this method
                // checks.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\Parameters.xml"))
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls"))
                    {
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"Xmls");
                    }

                    DataSet dsNewParameters = new DataSet("Parameters");

                    // Parameter carries a TABLE column alongside CODE, DESCRIPTION and VALUE. The
                    // separate Tables table has only the latter three.
                    DataTable dtParameter = new DataTable("Parameter");
                    dtParameter.Columns.Add("CODE");
                    dtParameter.Columns.Add("DESCRIPTION");
                    dtParameter.Columns.Add("TABLE");
                    dtParameter.Columns.Add("VALUE");
                    DataRow dr22 = dtParameter.NewRow();
                    dr22["CODE"] = "";
                    dr22["DESCRIPTION"] = "";
                    dr22["TABLE"] = "";
                    dr22["VALUE"] = "";
                    dtParameter.Rows.Add(dr22);

                    DataTable dtTables = new DataTable("Tables");
                    dtTables.Columns.Add("CODE");
                    dtTables.Columns.Add("DESCRIPTION");
                    dtTables.Columns.Add("VALUE");
                    DataRow dr23 = dtTables.NewRow();
                    dr23["CODE"] = "";
                    dr23["DESCRIPTION"] = "";
                    dr23["VALUE"] = "";
                    dtTables.Rows.Add(dr23);

                    // Both tables are written with their schema and one blank row each.
                    dsNewParameters.Tables.Add(dtParameter);
                    dsNewParameters.Tables.Add(dtTables);

                    using (System.IO.StreamWriter Stream = new System.IO.StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\Parameters.xml", false))
                    {
                        dsNewParameters.WriteXml(Stream, XmlWriteMode.WriteSchema);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // The exception is printed and swallowed, so the caller gets no sign that a file
                // was skipped or left unwritten.
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// The field starts as an empty DataSet, so Connection returns null only if null is
        /// assigned through the setter.
        /// </summary>
        private static DataSet dsConnection = new DataSet();
        /// <summary>
        /// The setter swaps the shared instance. Later calls to IsXmlsExist and ReadConnections
        /// fill whatever instance is current, while code still holding the old reference keeps the
        /// old data.
        /// </summary>
        public static DataSet Connection
        {
            get
            {
                return dsConnection;
            }
            set
            {
                dsConnection = value;
            }
        }
        /// <summary>
        /// This method has no try, so a missing or unreadable Connection.xml makes ReadXml throw to
        /// the caller.
        /// </summary>
        public static void ReadConnections()
        {
            // Clear empties every table's rows but keeps the tables and columns. The read that
            // follows therefore replaces the data instead of adding to it.
            dsConnection.Clear();
            dsConnection.ReadXml(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\Connection.xml");
        }

        /// <summary>
        /// This table starts empty and unnamed. It is filled only by ReadGalaxy, never by
        /// IsXmlsExist.
        /// </summary>
        private static DataTable dtGalaxy = new DataTable();
        /// <summary>
        /// The setter replaces the shared table, and ReadGalaxy then reads into the new one.
        /// </summary>
        public static DataTable Galaxy
        {
            get
            {
                return dtGalaxy;
            }
            set
            {
                dtGalaxy = value;
            }
        }
        /// <summary>
        /// Unlike ReadConnections, nothing is cleared first. Two calls on a one-row BackOffice.xml
        /// leave the table holding two rows.
        /// </summary>
        public static void ReadGalaxy()
        {
            // The first read takes the columns, including OikonomikiIerarxiaID once IsXmlsExist
            // has added it, from the schema embedded in the file.
            dtGalaxy.ReadXml(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\BackOffice.xml");
        }

        /// <summary>
        /// This field starts as an empty DataSet and is filled by ReadSettings.
        /// </summary>
        private static DataSet dsSettings = new DataSet();
        public static DataSet Settings
        {
            get
            {
                return dsSettings;
            }
            set
            {
                dsSettings = value;
            }
        }
        /// <summary>
        /// ReadSettings clears before reading, like ReadConnections, so calling it again reloads
        /// the file without duplicating rows.
        /// </summary>
        public static void ReadSettings()
        {
            dsSettings.Clear();
            // Settings.xml was written with its schema, so the Timers and Mail columns come back
            // as int and bool.
            dsSettings.ReadXml(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\Settings.xml");
        }

        /// <summary>
        /// This field starts as an empty DataSet and is filled by ReadQueries.
        /// </summary>
        private static DataSet dsQueries = new DataSet();
        public static DataSet Queries
        {
            get
            {
                return dsQueries;
            }
            set
            {
                dsQueries = value;
            }
        }
        /// <summary>
        /// No Clear runs before this read, so each call adds the file's rows to those already held,
        /// including the blank starting row.
        /// </summary>
        public static void ReadQueries()
        {
            dsQueries.ReadXml(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\Queries.xml");
        }

        /// <summary>
        /// This field starts as an empty DataSet and is filled by ReadParameters.
        /// </summary>
        private static DataSet dsParameters = new DataSet();
        public static DataSet Parameters
        {
            get
            {
                return dsParameters;
            }
            set
            {
                dsParameters = value;
            }
        }
        /// <summary>
        /// As with ReadQueries, nothing is cleared first, so repeated calls add the rows again.
        /// </summary>
        public static void ReadParameters()
        {
            dsParameters.ReadXml(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\Parameters.xml");
        }

        /// <summary>
        /// This field starts as an empty DataSet. Only ReadOrders fills it.
        /// </summary>
        private static DataSet dsOrders = new DataSet();
        public static DataSet Orders
        {
            get
            {
                return dsOrders;
            }
            set
            {
                dsOrders = value;
            }
        }
        /// <summary>
        /// This reads Xmls\FailedOrders\Orders.xml, the same folder IsXmlsExist
        /// creates for this file.
        /// </summary>
        public static void ReadOrders()
        {
            // Nothing is cleared first, so a second call adds the file's order rows beside those
            // already loaded.
            dsOrders.ReadXml(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\FailedOrders\Orders.xml");
        }

        /// <summary>
        /// This field starts as an empty DataSet. Only ReadExternalFunctions fills it.
        /// </summary>
        private static DataSet dsExternalFunctions = new DataSet();
        public static DataSet ExternalFunctions
        {
            get
            {
                return dsExternalFunctions;
            }
            set
            {
                dsExternalFunctions = value;
            }
        }
        /// <summary>
        /// The read adds to existing rows without a Clear, the same as ReadQueries.
        /// </summary>
        public static void ReadExternalFunctions()
        {
            dsExternalFunctions.ReadXml(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\ExternalFunctions.xml");
        }

        /// <summary>
        /// This field starts as an empty DataSet. Only ReadBackOfficeTablesSync fills it.
        /// </summary>
        private static DataSet dsBackOfficeTablesSync = new DataSet();
        public static DataSet BackOfficeTablesSync
        {
            get
            {
                return dsBackOfficeTablesSync;
            }
            set
            {
                dsBackOfficeTablesSync = value;
            }
        }
        /// <summary>
        /// No Clear runs here either, so each call appends the Table, Views and Buckets rows once
        /// more.
        /// </summary>
        public static void ReadBackOfficeTablesSync()
        {
            dsBackOfficeTablesSync.ReadXml(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\BackOfficeTablesSync.xml");
        }

        /// <summary>
        /// This field starts as an empty DataSet. Only ReadBrowserFormats fills it.
        /// </summary>
        private static DataSet dsBrowserFormats = new DataSet();
        public static DataSet BrowserFormats
        {
            get
            {
                return dsBrowserFormats;
            }
            set
            {
                dsBrowserFormats = value;
            }
        }
        /// <summary>
        /// Besides ReadConnections and ReadSettings, this is the only read that clears first, so
        /// calling it again reloads the file rather than adding to it.
        /// </summary>
        public static void ReadBrowserFormats()
        {
            // Clear keeps the Format and ItemsBrowser tables and their columns, and drops only the
            // rows.
            dsBrowserFormats.Clear();
            dsBrowserFormats.ReadXml(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\BrowserFormats.xml");
        }
        #endregion
    }
}
