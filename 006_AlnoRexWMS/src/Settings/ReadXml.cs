/*
 * Builds default XML settings files under an Xmls folder beside the executable, then loads them
 * into shared static data holders for the rest of the program. IsXmlsExist writes each file only
 * when it is missing, and each file gets its tables plus one placeholder row, saved with an inline
 * schema. Each Read method then loads one file into its static DataSet, or into a DataTable for
 * BackOffice.xml, and the matching property hands that object out. The Read methods do not create
 * files or catch errors, so IsXmlsExist has to run before them. An existing file is left exactly
 * as it is, even if it has fewer tables or columns than the ones built here.
 */
using System;
using System.Data;
using System.IO;

namespace AlnoRexWMS.Settings
{
    public class ReadXml
    {
        /// <summary>
        /// Shared, process-wide holders for the loaded files, one per file. They start empty and
        /// are filled only by the Read methods, or replaced through the property setters. Any code
        /// that kept a reference from a getter keeps the old object after a setter swaps it out.
        /// </summary>
        private static DataSet dsConnection = new DataSet();
        /// <summary>
        /// A DataTable rather than a DataSet, because BackOffice.xml is written from a single table
        /// and read back by DataTable.ReadXml.
        /// </summary>
        private static DataTable dtGalaxy = new System.Data.DataTable();
        private static DataSet dsSettings = new DataSet();
        private static DataSet dsQueries = new DataSet();
        private static DataSet dsParameters = new DataSet();
        private static DataSet dsOrders = new DataSet();
        private static DataSet dsExternalFunctions = new DataSet();
        private static DataSet dsBackOfficeTablesSync = new DataSet();
        private static DataSet dsBrowserFormats = new DataSet();
        
        /// <summary>
        /// Creates every missing settings file in turn: Connection, BackOffice, Settings, Queries,
        /// FailedOrders\Orders, ExternalFunctions, BackOfficeTablesSync, BrowserFormats and
        /// Parameters. Each block repeats the same steps: check the file, make the folder, build
        /// the tables, add one row of defaults, and write the file with its schema.
        /// </summary>
        public static void IsXmlsExist()
        {
            // One try wraps every block, so the first exception skips all later files. Files
            // already written by earlier blocks stay on disk.
            try
            {
                // The check covers only whether the file exists, not what it holds. A file from an
                // older layout is never given the tables or columns added below.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\Connection.xml"))
                {
                    // Each block repeats this folder check on its own, so it does not depend on an
                    // earlier block having run.
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "Xmls"))
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Xmls");

                    // The DataSet name becomes the root element of the written XML, and each
                    // DataTable name becomes the element name of its rows.
                    DataSet ds1 = new DataSet("Connections");

                    #region Tables
                    // Columns added without a type are strings, so every value in this file is
                    // stored and read back as text.
                    DataTable ds11 = new DataTable("BackOfficeType");
                    ds11.Columns.Add("BackOffice");

                    // Stores "-1" as a string, not a number, in the BackOffice column of the
                    // single placeholder row.
                    DataRow ds1R11 = ds11.NewRow();
                    ds1R11["BackOffice"] = "-1";
                    ds11.Rows.Add(ds1R11);

                    DataTable ds12 = new DataTable("Service");
                    ds12.Columns.Add("ServiceName");
                    ds12.Columns.Add("ServerIP");

                    DataRow ds1R12 = ds12.NewRow();
                    ds1R12["ServiceName"] = "";
                    ds1R12["ServerIP"] = "";
                    ds12.Rows.Add(ds1R12);

                    // The MobileConnection and GalaxyConnection tables share the same four column
                    // names. They are told apart only by table name when the file is read.
                    DataTable ds13 = new DataTable("MobileConnection");
                    ds13.Columns.Add("DataSource");
                    ds13.Columns.Add("InitialCatalog");
                    ds13.Columns.Add("UserID");
                    ds13.Columns.Add("Password");

                    DataRow ds1R13 = ds13.NewRow();
                    ds1R13["DataSource"] = "";
                    ds1R13["InitialCatalog"] = "";
                    ds1R13["UserID"] = "";
                    ds1R13["Password"] = "";
                    ds13.Rows.Add(ds1R13);

                    DataTable ds2 = new DataTable("GalaxyConnection");
                    ds2.Columns.Add("DataSource");
                    ds2.Columns.Add("InitialCatalog");
                    ds2.Columns.Add("UserID");
                    ds2.Columns.Add("Password");

                    DataRow dr = ds2.NewRow();
                    dr["DataSource"] = "";
                    dr["InitialCatalog"] = "";
                    dr["UserID"] = "";
                    dr["Password"] = "";
                    ds2.Rows.Add(dr);

                    // Like every other table here, this one gets exactly one row, filled with
                    // empty strings, so readers find a row to edit rather than an empty table.
                    DataTable ds3 = new DataTable("RemoteExtConnection");
                    ds3.Columns.Add("ExtServer");
                    ds3.Columns.Add("GalaxyServer");
                    ds3.Columns.Add("DomainName");
                    ds3.Columns.Add("Alias");
                    ds3.Columns.Add("Username");
                    ds3.Columns.Add("Password");

                    DataRow ds3R = ds3.NewRow();
                    ds3R["ExtServer"] = "";
                    ds3R["GalaxyServer"] = "";
                    ds3R["DomainName"] = "";
                    ds3R["Alias"] = "";
                    ds3R["Username"] = "";
                    ds3R["Password"] = "";
                    ds3.Rows.Add(ds3R);
                    
                    DataTable ds4 = new DataTable("SENConnection");
                    ds4.Columns.Add("Host");
                    ds4.Columns.Add("Port");
                    ds4.Columns.Add("Alias");
                    ds4.Columns.Add("Company");
                    ds4.Columns.Add("Warehouse");
                    ds4.Columns.Add("Username");
                    ds4.Columns.Add("Password");

                    DataRow ds4R = ds4.NewRow();
                    ds4R["Host"] = "";
                    ds4R["Port"] = "";
                    ds4R["Alias"] = "";
                    ds4R["Company"] = "";
                    ds4R["Warehouse"] = "";
                    ds4R["Username"] = "";
                    ds4R["Password"] = "";
                    ds4.Rows.Add(ds4R);

                    // The Pylon and SoftOne API log-ins: the Connections screen and WriteConnections read both tables.
                    DataTable ds5 = new DataTable("PylonExtConnection");
                    ds5.Columns.Add("baseUrl");
                    ds5.Columns.Add("username");
                    ds5.Columns.Add("password");
                    ds5.Columns.Add("apicode");
                    ds5.Columns.Add("applicationname");
                    ds5.Columns.Add("databasealias");
                    // Rows.Add with values fills the columns by position in the order they were
                    // added: baseUrl, username, password, apicode, applicationname, databasealias.
                    ds5.Rows.Add("", "", "", "", "", "");

                    DataTable ds6 = new DataTable("Soft1ExtConnection");
                    ds6.Columns.Add("baseUrl");
                    ds6.Columns.Add("username");
                    ds6.Columns.Add("password");
                    ds6.Columns.Add("appID");
                    ds6.Rows.Add("", "", "", "");
                    #endregion

                    // Tables are written in the order they are added here, which is also the order
                    // in which they appear in the file and its inline schema.
                    ds1.Tables.Add(ds11);
                    ds1.Tables.Add(ds12);
                    ds1.Tables.Add(ds13);
                    ds1.Tables.Add(ds2);
                    ds1.Tables.Add(ds3);
                    ds1.Tables.Add(ds4);
                    ds1.Tables.Add(ds5);
                    ds1.Tables.Add(ds6);

                    // Passing false to StreamWriter truncates any existing file. WriteSchema puts
                    // the table and column definitions into the file, so ReadXml can rebuild the
                    // same structure without a separate schema.
                    using (StreamWriter swr1 = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\Connection.xml", false)) { ds1.WriteXml(swr1, XmlWriteMode.WriteSchema); }
                }

                // Unlike the other files, BackOffice.xml holds a single table with no DataSet
                // wrapper around it.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\BackOffice.xml"))
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "Xmls"))
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Xmls");

                    #region Tables
                    // The table name "Galaxy" ties the written rows to the DataTable that
                    // ReadGalaxy later fills.
                    DataTable dsG = new DataTable("Galaxy");
                    dsG.Columns.Add("CompanyID");
                    dsG.Columns.Add("SiteID");
                    dsG.Columns.Add("CurrencyID");
                    dsG.Columns.Add("BarcodeTypeID");
                    dsG.Columns.Add("SaleAlterCodeTypeID");
                    dsG.Columns.Add("InvoiceTypeID");
                    dsG.Columns.Add("SalesPayTermID");
                    dsG.Columns.Add("SalesUserID");
                    dsG.Columns.Add("CategoryID");
                    dsG.Columns.Add("OnlyCategory");
                    dsG.Columns.Add("SupplierItems");
                    dsG.Columns.Add("CusCategoryID");
                    dsG.Columns.Add("PrinterName");
                    dsG.Columns.Add("CompanySite");
                    dsG.Columns.Add("AlwaysPrint");
                    dsG.Columns.Add("InnerTransferPrint");
                    // The financial hierarchy that 003's back-office settings screen reads and saves.
                    dsG.Columns.Add("OikonomikiIerarxiaID");

                    // Every column is a string, so the switches below store "0" as text, while the
                    // remaining fields start as empty strings.
                    DataRow dsGR = dsG.NewRow();
                    dsGR["CompanyID"] = "";
                    dsGR["SiteID"] = "";
                    dsGR["CurrencyID"] = "";
                    dsGR["BarcodeTypeID"] = "";
                    dsGR["SaleAlterCodeTypeID"] = "";
                    dsGR["InvoiceTypeID"] = "";
                    dsGR["SalesPayTermID"] = "";
                    dsGR["SalesUserID"] = "";
                    dsGR["CategoryID"] = "";
                    // Four flag-like columns, OnlyCategory, SupplierItems, AlwaysPrint and
                    // InnerTransferPrint, default to the text "0". The ID and name columns default
                    // to empty strings.
                    dsGR["OnlyCategory"] = "0";
                    dsGR["SupplierItems"] = "0";
                    dsGR["CusCategoryID"] = "";
                    dsGR["PrinterName"] = "";
                    dsGR["CompanySite"] = "";
                    dsGR["AlwaysPrint"] = "0";
                    dsGR["InnerTransferPrint"] = "0";
                    dsGR["OikonomikiIerarxiaID"] = "";
                    dsG.Rows.Add(dsGR);
                    #endregion

                    // DataTable.WriteXml with writeHierarchy false writes this table alone,
                    // together with its schema, because it was never added to a DataSet.
                    using (StreamWriter swr2 = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\BackOffice.xml", false)) { dsG.WriteXml(swr2, XmlWriteMode.WriteSchema, false); }
                }

                // Settings.xml is the only file here whose columns are given types, int and
                // Boolean, as well as text. The inline schema keeps those types when the file is
                // read back.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\Settings.xml"))
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "Xmls"))
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Xmls");

                    DataSet ds1 = new DataSet("Settings");

                    #region Tables 
                    DataTable dsTI = new DataTable("Timers");
                    // These columns are int, so values assigned to them must convert to whole
                    // numbers. A non-numeric string would throw when it is assigned, ending the
                    // whole try block.
                    dsTI.Columns.Add("Customers", typeof(int));
                    dsTI.Columns.Add("Items", typeof(int));
                    dsTI.Columns.Add("Suppliers", typeof(int));
                    dsTI.Columns.Add("ItemWares", typeof(int));
                    dsTI.Columns.Add("ComInvoices", typeof(int));
                    dsTI.Columns.Add("ItemInvoices", typeof(int));
                    dsTI.Columns.Add("FinInvoices", typeof(int));
                    dsTI.Columns.Add("SalInvoices", typeof(int));
                    dsTI.Columns.Add("BO2WMS", typeof(int));
                    dsTI.Columns.Add("PermanentUser", typeof(Boolean));

                    DataRow dsTIR1 = dsTI.NewRow();
                    // The strings are converted to int as each column is set: Suppliers, Customers
                    // and Items become 300, and the other five timer columns become 10.
                    dsTIR1["Suppliers"] = "300";
                    dsTIR1["Customers"] = "300";
                    dsTIR1["Items"] = "300";
                    dsTIR1["ItemWares"] = "10";
                    dsTIR1["ComInvoices"] = "10";
                    dsTIR1["ItemInvoices"] = "10";
                    dsTIR1["FinInvoices"] = "10";
                    dsTIR1["SalInvoices"] = "10";
                    dsTIR1["BO2WMS"] = "10";
                    // PermanentUser is the Boolean column of the Timers row and defaults to true.
                    dsTIR1["PermanentUser"] = true;
                    dsTI.Rows.Add(dsTIR1);

                    // Mail holds the outgoing-mail settings. SmtpPort is an int and SSL is a
                    // Boolean, while the other columns are text.
                    DataTable dsMl = new DataTable("Mail");
                    dsMl.Columns.Add("SmtpClient");
                    dsMl.Columns.Add("SmtpPort", typeof(int));
                    dsMl.Columns.Add("SSL", typeof(Boolean));
                    dsMl.Columns.Add("From");
                    dsMl.Columns.Add("Username");
                    dsMl.Columns.Add("Password");

                    DataRow dsMl1 = dsMl.NewRow();
                    dsMl1["SmtpClient"] = "";
                    // The port defaults to 0 and SSL defaults to off. All text fields start empty,
                    // so mail has no usable server until these are edited.
                    dsMl1["SmtpPort"] = 0;
                    dsMl1["SSL"] = false;
                    dsMl1["From"] = "";
                    dsMl1["Username"] = "";
                    dsMl1["Password"] = "";
                    dsMl.Rows.Add(dsMl1);

                    DataTable dsXtr = new DataTable("Extra");
                    dsXtr.Columns.Add("Email1");
                    dsXtr.Columns.Add("Email2");
                    dsXtr.Columns.Add("Email3");

                    DataRow dsXtrR = dsXtr.NewRow();
                    dsXtrR["Email1"] = "";
                    dsXtrR["Email2"] = "";
                    dsXtrR["Email3"] = "";
                    dsXtr.Rows.Add(dsXtrR);

                    // FormTypes starts with one blank BOID, Code and Kind row, like the other
                    // text-only tables.
                    DataTable ds1t = new DataTable("FormTypes");
                    ds1t.Columns.Add("BOID");
                    ds1t.Columns.Add("Code");
                    ds1t.Columns.Add("Kind");

                    DataRow ds1tR = ds1t.NewRow();
                    ds1tR["BOID"] = "";
                    ds1tR["Code"] = "";
                    ds1tR["Kind"] = "";
                    ds1t.Rows.Add(ds1tR);
                    #endregion

                    ds1.Tables.Add(dsTI);
                    ds1.Tables.Add(dsMl);
                    ds1.Tables.Add(dsXtr);
                    ds1.Tables.Add(ds1t);

                    // With the schema written inline, ReadSettings gets back int and Boolean
                    // columns rather than strings.
                    using (StreamWriter swr1 = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\Settings.xml", false)) { ds1.WriteXml(swr1, XmlWriteMode.WriteSchema); }
                }

                // Queries.xml holds three tables, Query, LookUp and OtherTables. The first two
                // share the CODE, DESCRIPTION and VALUE column set.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\Queries.xml"))
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "Xmls"))
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Xmls");

                    DataSet ds1 = new DataSet("Queries");

                    #region Tables
                    DataTable ds1q = new DataTable("Query");
                    ds1q.Columns.Add("CODE");
                    ds1q.Columns.Add("DESCRIPTION");
                    ds1q.Columns.Add("VALUE");

                    DataRow ds1R1 = ds1q.NewRow();
                    ds1R1["CODE"] = "";
                    ds1R1["DESCRIPTION"] = "";
                    ds1R1["VALUE"] = "";
                    ds1q.Rows.Add(ds1R1);

                    DataTable ds2 = new DataTable("LookUp");
                    ds2.Columns.Add("CODE");
                    ds2.Columns.Add("DESCRIPTION");
                    ds2.Columns.Add("VALUE");

                    DataRow dsR1 = ds2.NewRow();
                    dsR1["CODE"] = "";
                    dsR1["DESCRIPTION"] = "";
                    dsR1["VALUE"] = "";
                    ds2.Rows.Add(dsR1);

                    // The columns are declared in mixed case: Content, Query and Type.
                    DataTable ds3 = new DataTable("OtherTables");
                    ds3.Columns.Add("Content");
                    ds3.Columns.Add("Query");
                    ds3.Columns.Add("Type");

                    DataRow ds3R1 = ds3.NewRow();
                    // The upper-case names still find those columns, because DataRow lookup by
                    // name falls back to a case-insensitive match when no exact match exists. The
                    // file keeps the mixed-case names declared above.
                    ds3R1["CONTENT"] = "";
                    ds3R1["QUERY"] = "";
                    ds3R1["TYPE"] = "";
                    ds3.Rows.Add(ds3R1);
                    #endregion

                    ds1.Tables.Add(ds1q);
                    ds1.Tables.Add(ds2);
                    ds1.Tables.Add(ds3);

                    using (StreamWriter swr1 = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\Queries.xml", false)) { ds1.WriteXml(swr1, XmlWriteMode.WriteSchema); }
                }

                // This file lives in the FailedOrders subfolder, so the folder check below targets
                // that subfolder rather than Xmls.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\FailedOrders\Orders.xml"))
                {
                    // Directory.CreateDirectory also creates any missing parent folder, so Xmls is
                    // made here if it does not exist yet.
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\FailedOrders"))
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\FailedOrders");

                    DataSet ds = new DataSet("Orders");

                    #region Tables
                    // OrderH is the order-header table. All of its columns are text, including
                    // Date and Time, which start as empty strings.
                    DataTable dt1 = new DataTable("OrderH");
                    dt1.Columns.Add("ID");
                    dt1.Columns.Add("Type");
                    dt1.Columns.Add("Device");
                    dt1.Columns.Add("Payment");
                    dt1.Columns.Add("ShippingMethodID");
                    dt1.Columns.Add("CustomerID");
                    dt1.Columns.Add("AddressID");
                    dt1.Columns.Add("Date");
                    dt1.Columns.Add("Time");
                    dt1.Columns.Add("Notes");

                    DataRow ds1r = dt1.NewRow();
                    ds1r["ID"] = "";
                    ds1r["Type"] = "";
                    ds1r["Device"] = "";
                    ds1r["Payment"] = "";
                    ds1r["ShippingMethodID"] = "";
                    ds1r["CustomerID"] = "";
                    ds1r["AddressID"] = "";
                    ds1r["Date"] = "";
                    ds1r["Time"] = "";
                    ds1r["Notes"] = "";
                    dt1.Rows.Add(ds1r);

                    // OrderLines holds the line items. There is no relation or key to OrderH, so
                    // the two tables are linked only by whatever values the rows carry.
                    DataTable dt2 = new DataTable("OrderLines");
                    dt2.Columns.Add("ID");
                    dt2.Columns.Add("Description");
                    dt2.Columns.Add("MBID");
                    dt2.Columns.Add("Code");
                    dt2.Columns.Add("Discount");
                    dt2.Columns.Add("DiscountA");
                    dt2.Columns.Add("Price");
                    dt2.Columns.Add("Quantity");
                    dt2.Columns.Add("Company");
                    dt2.Columns.Add("CompanyItem");

                    DataRow ds1r2 = dt2.NewRow();
                    ds1r2["ID"] = "";
                    ds1r2["Description"] = "";
                    ds1r2["MBID"] = "";
                    ds1r2["Code"] = "";
                    ds1r2["Discount"] = "";
                    ds1r2["DiscountA"] = "";
                    ds1r2["Price"] = "";
                    ds1r2["Quantity"] = "";
                    ds1r2["Company"] = "";
                    ds1r2["CompanyItem"] = "";
                    dt2.Rows.Add(ds1r2);
                    #endregion

                    ds.Tables.Add(dt1);
                    ds.Tables.Add(dt2);

                    using (StreamWriter swr = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\FailedOrders\Orders.xml", false)) { ds.WriteXml(swr, XmlWriteMode.WriteSchema); }
                }

                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\ExternalFunctions.xml"))
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "Xmls"))
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Xmls");

                    DataSet ds = new DataSet("ExternalFunctions");

                    #region Tables
                    // ExternalFunctions.xml has a single Procedures table with NAME, DESCRIPTION
                    // and VALUE text columns.
                    DataTable dt1 = new DataTable("Procedures");
                    dt1.Columns.Add("NAME");
                    dt1.Columns.Add("DESCRIPTION");
                    dt1.Columns.Add("VALUE");

                    DataRow dr = dt1.NewRow();
                    dr["NAME"] = "";
                    dr["DESCRIPTION"] = "";
                    dr["VALUE"] = "";
                    dt1.Rows.Add(dr);
                    #endregion

                    ds.Tables.Add(dt1);

                    using (StreamWriter swr = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\ExternalFunctions.xml", false)) { ds.WriteXml(swr, XmlWriteMode.WriteSchema); }
                }

                // BackOfficeTablesSync.xml holds three tables. Table uses the column
                // BACKOFFICETYPE, while Views and Buckets use BACKOFFICE_TYPE, with an underscore.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\BackOfficeTablesSync.xml"))
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "Xmls"))
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Xmls");

                    DataSet ds = new DataSet("BackOfficeTablesSync");

                    #region Tables
                    DataTable dt1 = new DataTable("Table");
                    dt1.Columns.Add("LABEL");
                    dt1.Columns.Add("BACKOFFICETYPE");
                    dt1.Columns.Add("DESCRIPTION");
                    dt1.Columns.Add("SELECT");
                    dt1.Columns.Add("VISIBLE_COLUMNS");
                    dt1.Columns.Add("SELECT_FROM_MOBILE");
                    dt1.Columns.Add("SAVE");
                    dt1.Columns.Add("TYPE");

                    DataRow dr1 = dt1.NewRow();
                    dr1["LABEL"] = "";
                    dr1["BACKOFFICETYPE"] = "";
                    dr1["DESCRIPTION"] = "";
                    dr1["SELECT"] = "";
                    dr1["VISIBLE_COLUMNS"] = "";
                    dr1["SELECT_FROM_MOBILE"] = "";
                    dr1["SAVE"] = "";
                    dr1["TYPE"] = "";
                    dt1.Rows.Add(dr1);

                    DataTable dt2 = new DataTable("Views");
                    dt2.Columns.Add("BACKOFFICE_TYPE");
                    dt2.Columns.Add("CODE");
                    dt2.Columns.Add("DESCRIPTION");
                    dt2.Columns.Add("VALUE");

                    DataRow dr2 = dt2.NewRow();
                    dr2["BACKOFFICE_TYPE"] = "";
                    dr2["CODE"] = "";
                    dr2["DESCRIPTION"] = "";
                    dr2["VALUE"] = "";
                    dt2.Rows.Add(dr2);

                    DataTable dt3 = new DataTable("Buckets");
                    dt3.Columns.Add("BACKOFFICE_TYPE");
                    dt3.Columns.Add("CODE");
                    dt3.Columns.Add("DESCRIPTION");
                    dt3.Columns.Add("SELECT");
                    dt3.Columns.Add("INSERT");
                    dt3.Columns.Add("UPDATE");

                    DataRow dr3 = dt3.NewRow();
                    dr3["BACKOFFICE_TYPE"] = "";
                    dr3["CODE"] = "";
                    dr3["DESCRIPTION"] = "";
                    dr3["SELECT"] = "";
                    dr3["INSERT"] = "";
                    dr3["UPDATE"] = "";
                    dt3.Rows.Add(dr3);
                    #endregion

                    ds.Tables.Add(dt1);
                    ds.Tables.Add(dt2);
                    ds.Tables.Add(dt3);

                    using (StreamWriter swr = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\BackOfficeTablesSync.xml", false)) { ds.WriteXml(swr, XmlWriteMode.WriteSchema); }
                }

                // BrowserFormats.xml holds a Format table of display rules and an ItemsBrowser
                // table.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\BrowserFormats.xml"))
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "Xmls"))
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Xmls");

                    DataSet ds1 = new DataSet("BrowserFormats");

                    #region Tables 
                    DataTable dt = new DataTable("Format");
                    dt.Columns.Add("BrowserCode");
                    dt.Columns.Add("Description");
                    dt.Columns.Add("ValueRule");
                    dt.Columns.Add("ApplyToRow");
                    dt.Columns.Add("Value1");
                    dt.Columns.Add("Value2");
                    dt.Columns.Add("FieldName");
                    dt.Columns.Add("PredefinedFormatName");

                    DataRow dtR = dt.NewRow();
                    dtR["BrowserCode"] = "";
                    dtR["Description"] = "";
                    dtR["ValueRule"] = "";
                    dtR["ApplyToRow"] = "";
                    dtR["Value1"] = "";
                    dtR["Value2"] = "";
                    dtR["FieldName"] = "";
                    dtR["PredefinedFormatName"] = "";
                    dt.Rows.Add(dtR);

                    DataTable dt2 = new DataTable("ItemsBrowser");
                    dt2.Columns.Add("Code");
                    dt2.Columns.Add("Description");
                    dt2.Columns.Add("Select"); 

                    DataRow dt2R = dt2.NewRow();
                    dt2R["Code"] = "";
                    dt2R["Description"] = "";
                    dt2R["Select"] = ""; 
                    dt2.Rows.Add(dt2R);
                    #endregion

                    ds1.Tables.Add(dt);
                    ds1.Tables.Add(dt2);

                    using (StreamWriter swr1 = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\BrowserFormats.xml", false)) { ds1.WriteXml(swr1, XmlWriteMode.WriteSchema); }
                }

                // Parameters.xml is the last file built. Its Parameter table has a TABLE column
                // that the Tables table does not.
                if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\Parameters.xml"))
                {
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "Xmls"))
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "Xmls");

                    DataSet ds = new DataSet("Parameters");

                    #region Tables
                    DataTable ds1 = new DataTable("Parameter");
                    ds1.Columns.Add("CODE");
                    ds1.Columns.Add("DESCRIPTION");
                    ds1.Columns.Add("TABLE");
                    ds1.Columns.Add("VALUE");

                    DataRow ds1R1 = ds1.NewRow();
                    ds1R1["CODE"] = "";
                    ds1R1["DESCRIPTION"] = "";
                    ds1R1["TABLE"] = "";
                    ds1R1["VALUE"] = "";
                    ds1.Rows.Add(ds1R1);

                    DataTable ds2 = new DataTable("Tables");
                    ds2.Columns.Add("CODE");
                    ds2.Columns.Add("DESCRIPTION");
                    ds2.Columns.Add("VALUE");

                    DataRow dsR1 = ds2.NewRow();
                    dsR1["CODE"] = "";
                    dsR1["DESCRIPTION"] = "";
                    dsR1["VALUE"] = "";
                    ds2.Rows.Add(dsR1);
                    #endregion

                    ds.Tables.Add(ds1);
                    ds.Tables.Add(ds2);

                    using (StreamWriter swr1 = new StreamWriter(AppDomain.CurrentDomain.BaseDirectory + @"\Xmls\Parameters.xml", false)) { ds.WriteXml(swr1, XmlWriteMode.WriteSchema); }
                }
            }
            catch (Exception e)
            {
                // Errors go to the console and to a DevExpress message box. The method then
                // returns normally, so a caller cannot tell that some files may not have been
                // written.
                Console.WriteLine(e);
                DevExpress.Xpf.Core.DXMessageBox.Show(e.Message, "Αποτυχία Αποθήκευσης Ρυθμίσεων", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Hands out the shared connection DataSet. Through the setter, the next ReadConnections
        /// call loads into the new object.
        /// </summary>
        public static DataSet Connection
        {
            get { return dsConnection; }
            set { dsConnection = value; }
        }

        /// <summary>
        /// Throws if Connection.xml is missing, so IsXmlsExist must have run first.
        /// </summary>
        public static void ReadConnections()
        {
            // There is no Clear before the read. A second call adds the file's rows again to the
            // same tables, for example giving two BackOfficeType rows.
            dsConnection.ReadXml(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\Connection.xml");
        }

        public static System.Data.DataTable Galaxy
        {
            get { return dtGalaxy; }
            set { dtGalaxy = value; }
        }

        /// <summary>
        /// Loads BackOffice.xml into the shared DataTable. The inline schema written by IsXmlsExist
        /// gives the table its name and columns on first load.
        /// </summary>
        public static void ReadGalaxy()
        {
            // Like ReadConnections, this does not clear first, so repeat calls add the row again
            // rather than replacing it.
            dtGalaxy.ReadXml(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\BackOffice.xml");
        }

        public static DataSet Settings
        {
            get { return dsSettings; }
            set { dsSettings = value; }
        }

        /// <summary>
        /// One of only two readers that clear before loading. Calling it again after the file
        /// changes therefore replaces the rows rather than adding to them.
        /// </summary>
        public static void ReadSettings()
        {
            // DataSet.Clear removes the rows from every table but keeps the tables and their
            // columns. ReadXml then merges the file's schema into them and refills the rows.
            dsSettings.Clear();
            dsSettings.ReadXml(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\Settings.xml");
        }

        public static DataSet Queries
        {
            get { return dsQueries; }
            set { dsQueries = value; }
        }

        /// <summary>
        /// Loads Queries.xml into the shared set. It does not clear first, so each call adds the
        /// file's rows to any already held.
        /// </summary>
        public static void ReadQueries()
        {
            dsQueries.ReadXml(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\Queries.xml");
        }

        public static DataSet Parameters
        {
            get { return dsParameters; }
            set { dsParameters = value; }
        }

        /// <summary>
        /// Same pattern as ReadQueries, applied to Parameters.xml: no Clear, and repeat calls add
        /// rows.
        /// </summary>
        public static void ReadParameters()
        {
            dsParameters.ReadXml(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\Parameters.xml");
        }

        public static DataSet Orders
        {
            get { return dsOrders; }
            set { dsOrders = value; }
        }

        /// <summary>
        /// Like the other non-clearing readers, it adds rows to any already held in the shared
        /// Orders set.
        /// </summary>
        public static void ReadOrders()
        {
            // This reads Xmls\FailedOrders\Orders.xml. ReadXml(string) throws if no file exists at that
            // path.
            dsOrders.ReadXml(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\FailedOrders\Orders.xml");
        }

        public static DataSet ExternalFunctions
        {
            get { return dsExternalFunctions; }
            set { dsExternalFunctions = value; }
        }

        /// <summary>
        /// Loads ExternalFunctions.xml. It does not clear first and throws if the file is missing.
        /// </summary>
        public static void ReadExternalFunctions()
        {
            dsExternalFunctions.ReadXml(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\ExternalFunctions.xml");
        }

        public static DataSet BackOfficeTablesSync
        {
            get { return dsBackOfficeTablesSync; }
            set { dsBackOfficeTablesSync = value; }
        }

        /// <summary>
        /// Loads BackOfficeTablesSync.xml into the shared set. There is no Clear, so rows from
        /// earlier calls remain.
        /// </summary>
        public static void ReadBackOfficeTablesSync()
        {
            dsBackOfficeTablesSync.ReadXml(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\BackOfficeTablesSync.xml");
        }

        public static DataSet BrowserFormats
        {
            get { return dsBrowserFormats; }
            set { dsBrowserFormats = value; }
        }

        /// <summary>
        /// Clears and reloads in the same way as ReadSettings, so it can be called again to pick up
        /// changes made to BrowserFormats.xml.
        /// </summary>
        public static void ReadBrowserFormats()
        {
            // Clearing keeps the Format and ItemsBrowser tables while emptying them, so code
            // holding a table reference sees the reloaded rows.
            dsBrowserFormats.Clear();
            dsBrowserFormats.ReadXml(AppDomain.CurrentDomain.BaseDirectory + @"Xmls\BrowserFormats.xml");
        }
    }
}
