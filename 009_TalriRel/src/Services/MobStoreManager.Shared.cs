using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Oracle.ManagedDataAccess.Client;
using TalriRel;
using TalriRel.Connections;
using TalriRel.Entities;
using TalriRel.Functions;
using TalriRel.Settings;

namespace NSBackOfficeService
{
    /// <summary>Body { Username, Password, DepartmentID } of every client's login; only 007 sends DepartmentID.</summary>
    [DataContract]
    public class SharedLoginRequest
    {
        [DataMember] public string Username, Password, DepartmentID;
    }

    /// <summary>
    /// The routes that two or more clients call: login, connection tests, reads of the mobile and back-office
    /// databases (answered as DataSet XML, through the Wms* helpers of MobStoreManager.Wms.cs) and searches.
    /// </summary>
    public partial class MobStoreManager
    {
        /// <summary>
        /// The active MBUser with this user name and password (and, when the Workflows client names one, an active
        /// link to that department); null when none matches or the database can't be reached.
        /// </summary>
        public User MobileLogin(SharedLoginRequest request)
        {
            try
            {
                DataTable users = WmsFill("SELECT u.ID, u.Username, u.Password, u.FirstName, u.Email, u.MBUserTypeID, t.Descr FROM MBUser u "
                    + "LEFT JOIN MBUserType t ON t.ID = u.MBUserTypeID WHERE u.Username = @Username AND u.Password = @Password AND u.Active = 1 "
                    + "AND (@DepartmentID IS NULL OR EXISTS (SELECT 1 FROM WFLinkUsersDeparments a WHERE a.MBUserID = u.ID AND a.WFDepartmentID = @DepartmentID AND a.Active = 1))",
                    new[] { "MBUser" }, new[] { WmsParam("@Username", request.Username), WmsParam("@Password", request.Password), WmsParam("@DepartmentID", request.DepartmentID) }).Tables[0];
                if (users.Rows.Count == 0)
                    return null;
                DataRow user = users.Rows[0];
                return new User
                {
                    ID = user["ID"].ToString(),
                    Username = user["Username"].ToString(),
                    Password = user["Password"].ToString(),
                    FullName = user["FirstName"].ToString(),
                    Email = user["Email"].ToString(),
                    usertype = new UserType { ID = user["MBUserTypeID"].ToString(), Description = user["Descr"].ToString() }
                };
            }
            catch (Exception ex)
            {
                SetLog.NewError("MobileLogin", ex, ex.Message);
                return null;
            }
        }

        public int CheckMobileConnection() => SharedOpens("CheckMobileConnection", () => new Connection().MobileConnection());

        /// <summary>The back office's database: SEN's Oracle, else the SQL Server of GalaxyConnection.</summary>
        public int CheckBackOfficeConnection() => SharedOpens("CheckBackOfficeConnection", SharedBackOfficeConnection);

        /// <summary>Galaxy's remote server (RemoteExtConnection), checked as the hourly connection check does.</summary>
        public int RExTest() => SharedTest("RExTest", () =>
        {
            using (var client = DalreTix.Sand.RemoteExt.lormetroClient.GetInstance(DalreTix.Sand.RemoteExt.lormetroClient.GetCookie(new Connection().InitSLChannel())))
                client.Check();
            return true;
        });

        /// <summary>SEN's application server (SENConnection): its log-in and the look-up of the configured user.</summary>
        public int SENTest() => SharedTest("SENTest", () =>
        {
            DataRow sen = ReadXml.Connection.Tables["SENConnection"].Rows[0];
            DataSet user = new SelreRa.SenUserLogin().UserLogIn(sen["Username"].ToString(), sen["Password"].ToString());
            return user != null && user.Tables.Count > 0 && user.Tables[0].Rows.Count > 0;
        });

        /// <summary>Pylon's API log-in (PylonExtConnection), as the Pylon syncs sign in.</summary>
        public int PylonTest() => SharedTest("PylonTest", () => PylonSynchronisation.Login().Status == "OK");

        /// <summary>SoftOne's API log-in (Soft1ExtConnection), as the SoftOne syncs sign in.</summary>
        public int Soft1Test() => SharedTest("Soft1Test", () => SoftoneSynchronisation.Login()?.success == true);

        /// <summary>The client's SELECT (columns and FROM part as it sends them) on the mobile database.</summary>
        public string FillMobileCombobox(string columns, string table)
        {
            return WmsQuery("FillMobileCombobox", "SELECT " + columns + " FROM " + table, new string[0]);
        }

        /// <summary>The client's SELECT (columns and FROM part as it sends them) on the back office's database.</summary>
        public string FillBackOfficeCombobox(string columns, string table)
        {
            try
            {
                return WmsXml(SharedBackOfficeFill(new DataSet(), "Table", "SELECT " + columns + " FROM " + table));
            }
            catch (Exception ex)
            {
                SetLog.NewError("FillBackOfficeCombobox", ex, ex.Message);
                return null;
            }
        }

        /// <summary>The back-office look-ups of the back office settings screen: each Queries.xml LookUp row (CODE = table name, VALUE = SELECT).</summary>
        public string GetBackOfficeSettingsComboboxes()
        {
            try
            {
                var set = new DataSet("NewDataSet");
                foreach (DataRow lookUp in ReadXml.Queries.Tables["LookUp"].Rows)
                    if (!string.IsNullOrWhiteSpace(lookUp["CODE"].ToString()) && !string.IsNullOrWhiteSpace(lookUp["VALUE"].ToString()))
                        SharedBackOfficeFill(set, lookUp["CODE"].ToString(), lookUp["VALUE"].ToString());
                return WmsXml(set);
            }
            catch (Exception ex)
            {
                SetLog.NewError("GetBackOfficeSettingsComboboxes", ex, ex.Message);
                return null;
            }
        }

        /// <summary>The Queries.xml query named CODE, run on the mobile database.</summary>
        public string GetBrowser(string CODE)
        {
            return SharedQueryXml("GetBrowser", CODE, null);
        }

        /// <summary>The Queries.xml query named CODE for the row ID (its @ID parameter).</summary>
        public string GetDetailsBrowser(string CODE, string ID)
        {
            return SharedQueryXml("GetDetailsBrowser", CODE, ID);
        }

        /// <summary>Runs the Queries.xml statement named CODE (e.g. UpdateUnsentWDoc, RetryWDoc) for the row ID: 1, or 0.</summary>
        public int UpdateQuery(string CODE, string ID)
        {
            try
            {
                string sql = SharedStoredQuery(CODE);
                return WmsTransaction(transaction => { WmsExecute(transaction, sql, WmsParam("@ID", ID)); return 1; });
            }
            catch (Exception ex)
            {
                SetLog.NewError("UpdateQuery", ex, ex.Message);
                return 0;
            }
        }

        /// <summary>The item card: the item, its codes, balances, set, shelves, lots, serial numbers and the sets it is part of.</summary>
        public string GetItemDetails(string itemID)
        {
            const string stock = "SUM(ISNULL(wst.IDEBIT, 0) - ISNULL(wst.ICREDIT, 0))";
            const string warehouseStock = "OUTER APPLY (SELECT SUM(wst.IDEBIT - wst.ICREDIT) AS Balance FROM WST wst INNER JOIN WSTO wsto ON wsto.ID = wst.WSTOID "
                + "INNER JOIN SHELF shelf ON shelf.ID = wsto.SHELFID WHERE wsto.STOID = setsto.STOID AND shelf.WARID = war.ID) b ";
            return WmsQuery("GetItemDetails",
                "SELECT sto.*, sto.CODE AS [ΚΩΔΙΚΟΣ], sto.NOTES AS [ΕΙΔΟΣ], sca.NAME AS [ΚΩΔΙΚΟΣ_ΚΑΤΗΟΓΡΙΑΣ], sca.NOTES AS [ΚΑΤΗΓΟΡΙΑ], fpa.NAME AS [ΦΠΑ], "
                + "uni.NAME AS [ΜΟΝΑΔΑ_ΜΕΤΡΗΣΗΣ], unib.NAME AS [ΜΟΝΑΔΑ_ΜΕΤΡΗΣΗΣ_Β] FROM STO sto LEFT JOIN SCA sca ON sca.ID = sto.SCAID "
                + "LEFT JOIN FPA fpa ON fpa.ID = sto.FPAID LEFT JOIN UNI uni ON uni.ID = sto.UNIID LEFT JOIN UNI unib ON unib.ID = sto.UNIBID WHERE sto.ID = @ID;"
                + "SELECT * FROM BRC WHERE STOID = @ID AND ISNULL(DELETED, 0) = 0;"
                + "SELECT WAREHOUSENUMBER AS [Κωδικός Αποθήκης], WAREHOUSE AS [Αποθήκη], BALANCE AS [Υπόλοιπο] FROM MBWarehouseBalance WHERE STOID = @ID;"
                + "SELECT setsto.STOID AS ID, sto.CODE AS [Κωδικός], sto.NOTES AS [Περιγραφή], setsto.QUANTITY AS [Ποσότητα] FROM SETSTO setsto "
                + "INNER JOIN STO sto ON sto.ID = setsto.STOID WHERE setsto.SETID = @ID AND setsto.ACTIVE = 1;"
                + "SELECT wsto.ID AS WSTOID, shelf.ID AS ShelfID, war.CODE AS [ΑΠΟΘΗΚΗ], shelf.CODE AS [ΡΑΦΙ], " + stock + " AS [ΥΠΟΛΟΙΠΟ] FROM WSTO wsto "
                + "INNER JOIN SHELF shelf ON shelf.ID = wsto.SHELFID INNER JOIN WAR war ON war.ID = shelf.WARID LEFT JOIN WST wst ON wst.WSTOID = wsto.ID "
                + "WHERE wsto.STOID = @ID GROUP BY wsto.ID, shelf.ID, war.CODE, shelf.CODE;"
                + "SELECT lot.ID, lot.CODE AS [ΠΑΡΤΙΔΑ], lot.ALTERCODE AS [ΕΝΑΛΛΑΚΤΙΚΟΣ ΚΩΔΙΚΟΣ], lot.EXPIRATIONDATE AS [ΛΗΞΗ], " + stock + " AS [ΥΠΟΛΟΙΠΟ] "
                + "FROM LOT lot LEFT JOIN WST wst ON wst.LOTID = lot.ID WHERE lot.STOID = @ID GROUP BY lot.ID, lot.CODE, lot.ALTERCODE, lot.EXPIRATIONDATE;"
                + "SELECT sn.ID, sn.CODE AS [SERIAL NUMBER], sn.ALTERCODE AS [ΕΝΑΛΛΑΚΤΙΚΟΣ ΚΩΔΙΚΟΣ], " + stock + " AS [ΥΠΟΛΟΙΠΟ] "
                + "FROM SerialNumber sn LEFT JOIN WST wst ON wst.SNID = sn.ID WHERE sn.STOID = @ID GROUP BY sn.ID, sn.CODE, sn.ALTERCODE;"
                + "SELECT war.ID AS WarID, war.CODE + ' - ' + war.NOTES AS [Αποθήκη], (SELECT TOP 1 wsto.SHELFID FROM WSTO wsto INNER JOIN SHELF shelf "
                + "ON shelf.ID = wsto.SHELFID WHERE wsto.STOID = @ID AND wsto.ISDEFAULT = 1 AND shelf.WARID = war.ID) AS ShelfID FROM WAR war WHERE war.ACTIVE = 1 ORDER BY war.CODE;"
                + "SELECT ID, CODE AS Description, WARID FROM SHELF ORDER BY CODE;"
                + "SELECT setsto.STOID, sto.CODE AS [Κωδικός], sto.NOTES AS [Περιγραφή], setsto.QUANTITY AS [Ποσότητα], war.CODE + ' - ' + war.NOTES AS [Αποθήκη], "
                + "ISNULL(b.Balance, 0) AS [Υπόλοιπο] FROM SETSTO setsto INNER JOIN STO sto ON sto.ID = setsto.STOID CROSS JOIN WAR war " + warehouseStock
                + "WHERE setsto.SETID = @ID AND setsto.ACTIVE = 1 AND war.ACTIVE = 1;"
                + "SELECT war.CODE + ' - ' + war.NOTES AS [Αποθήκη], MIN(FLOOR(ISNULL(b.Balance, 0) / NULLIF(setsto.QUANTITY, 0))) AS [Μέγιστα Σετ] FROM SETSTO setsto "
                + "CROSS JOIN WAR war " + warehouseStock + "WHERE setsto.SETID = @ID AND setsto.ACTIVE = 1 AND war.ACTIVE = 1 GROUP BY war.CODE, war.NOTES;"
                + "SELECT setsto.SETID AS STOID, sset.CODE + ' - ' + sset.NOTES AS [Σετ/Συλλογή], setsto.QUANTITY AS [Ποσότητα] FROM SETSTO setsto "
                + "INNER JOIN STO sset ON sset.ID = setsto.SETID WHERE setsto.STOID = @ID AND setsto.ACTIVE = 1;",
                new[] { "ItemDetails", "AlternativeCodes", "WarehouseBalance", "SET", "WST", "Lot", "SN", "DefaultShelves", "Shelves", "Ingredients", "MaxBalancesSet", "SetsThatBelongs" },
                WmsParam("@ID", itemID));
        }

        /// <summary>The lot card: the lot with its item ("LotDetails") and its stock per shelf ("WST").</summary>
        public string GetLotDetails(string LotID)
        {
            return WmsQuery("GetLotDetails", "SELECT lot.*, lot.STOID AS ItemID, sto.CODE AS ITEMCODE, sto.NOTES AS ITEMDESCR FROM LOT lot "
                + "LEFT JOIN STO sto ON sto.ID = lot.STOID WHERE lot.ID = @ID;" + WmsStockSql("wst.LOTID = @ID"),
                new[] { "LotDetails", "WST" }, WmsParam("@ID", LotID));
        }

        /// <summary>The documents made from this one (WDOC.PDOCID), as the document diagram shows them.</summary>
        public string GetRecursiveWDOC(string WDOCID)
        {
            return SharedDiagram("GetRecursiveWDOC", "WDOC.ID", "WDOC", "WDOC.PDOCID = @ID AND WDOC.ID <> @ID", WDOCID);
        }

        /// <summary>The lines made from this line (WDOD.PARENTDODID).</summary>
        public string GetRecursiveWDOD(string WDODID)
        {
            return SharedDiagram("GetRecursiveWDOD", "WDOD.ID", "WDOD INNER JOIN WDOC ON WDOC.ID = WDOD.WDOCID", "WDOD.PARENTDODID = @ID AND WDOD.DELETED = 0", WDODID);
        }

        /// <summary>The documents whose lines this document's lines were picked from.</summary>
        public string GetPickedRecursiveWDOC(string WDOCID)
        {
            return SharedDiagram("GetPickedRecursiveWDOC", "DISTINCT WDOC.ID", "WDOD INNER JOIN WDOC ON WDOC.ID = WDOD.WDOCID",
                "WDOD.ID IN (SELECT PARENTDODID FROM WDOD WHERE WDOCID = @ID AND DELETED = 0) AND WDOC.ID <> @ID", WDOCID);
        }

        /// <summary>The line this line was picked from.</summary>
        public string GetPickedRecursiveWDOD(string WDODID)
        {
            return SharedDiagram("GetPickedRecursiveWDOD", "WDOD.ID", "WDOD INNER JOIN WDOC ON WDOC.ID = WDOD.WDOCID",
                "WDOD.ID = (SELECT PARENTDODID FROM WDOD WHERE ID = @ID)", WDODID);
        }

        /// <summary>Removes a line from its document (DELETED, as the syncs remove lines): 1, or 0.</summary>
        public int RemoveItemFromWDod(string WDODID)
        {
            try
            {
                return WmsTransaction(transaction => WmsExecute(transaction, "UPDATE WDOD SET DELETED = 1 WHERE ID = @ID", WmsParam("@ID", WDODID)) > 0 ? 1 : 0);
            }
            catch (Exception ex)
            {
                SetLog.NewError("RemoveItemFromWDod", ex, ex.Message);
                return 0;
            }
        }

        public string SearchCustomers(string CODE, string NAME, string AFM, string BRWID, string USERNAME)
        {
            return WmsBrowse("SearchCustomers", BRWID, USERNAME,
                "SELECT cus.ID, cus.CODE AS [ΚΩΔΙΚΟΣ], cus.NAME AS [ΟΝΟΜΑ], cus.TAXCODE AS [ΑΦΜ], cus.TAXOFFICE AS [ΔΟΥ], cus.DEBIT AS [ΧΡΕΩΣΗ], "
                + "cus.CREDIT AS [ΠΙΣΤΩΣΗ], cus.BALANCE AS [ΥΠΟΛΟΙΠΟ], cus.ISMEMBER AS [MEMBER], cus.DISCOUNT AS [ΕΚΠΤΩΣΗ] FROM CUS cus",
                "SELECT ID FROM CUS WHERE " + SharedLike("CODE", "@CODE") + " AND " + SharedLike("NAME", "@NAME") + " AND " + SharedLike("TAXCODE", "@AFM"),
                new List<SqlParameter> { WmsParam("@CODE", CODE), WmsParam("@NAME", NAME), WmsParam("@AFM", AFM) });
        }

        public string SearchSuppliers(string CODE, string NAME, string AFM, string BRWID, string USERNAME)
        {
            return WmsBrowse("SearchSuppliers", BRWID, USERNAME,
                "SELECT sup.ID, sup.CODE AS [ΚΩΔΙΚΟΣ], sup.NAME AS [ΟΝΟΜΑ], sup.TAXCODE AS [ΑΦΜ], sup.TAXOFFICE AS [ΔΟΥ] FROM MBSupplier sup",
                "SELECT ID FROM MBSupplier WHERE " + SharedLike("CODE", "@CODE") + " AND " + SharedLike("NAME", "@NAME") + " AND " + SharedLike("TAXCODE", "@AFM"),
                new List<SqlParameter> { WmsParam("@CODE", CODE), WmsParam("@NAME", NAME), WmsParam("@AFM", AFM) });
        }

        /// <summary>
        /// Items by code (or barcode), description, page (the STO column that the ItemPagingField setting names) and
        /// lot code.
        /// </summary>
        public string SearchItemsAlnoRex(string CODE, string DESCR, string BRWID, string USERNAME, string PAGE, string LOT)
        {
            string page = "1 = 1";
            try
            {
                if (!string.IsNullOrEmpty(PAGE))
                {
                    DataTable setting = WmsFill("SELECT Value1 FROM MBDEVGENSETTINGS WHERE Name = 'ItemPagingField'", new[] { "Setting" }, new SqlParameter[0]).Tables[0];
                    string field = setting.Rows.Count > 0 && !string.IsNullOrWhiteSpace(setting.Rows[0][0].ToString()) ? setting.Rows[0][0].ToString().Trim() : "ACCOUNTINGCODEANALYTIC";
                    page = "[" + field.Replace("]", "]]") + "] = @PAGE";
                }
            }
            catch (Exception ex)
            {
                SetLog.NewError("SearchItemsAlnoRex", ex, ex.Message);
                return null;
            }
            return WmsBrowse("SearchItemsAlnoRex", BRWID, USERNAME,
                "SELECT sto.ID, sto.CODE AS [Κωδικός], sto.NOTES AS [Περιγραφή], sto.PRICE AS [Τιμή], sto.ACTIVE AS [Ενεργό] FROM STO sto",
                "SELECT ID FROM STO WHERE ISNULL(DELETED, 0) = 0 AND (" + SharedLike("CODE", "@CODE") + " OR ID IN (SELECT STOID FROM BRC WHERE BARCODE = @CODE)) AND "
                + SharedLike("NOTES", "@DESCR") + " AND (@PAGE IS NULL OR " + page + ") AND (@LOT IS NULL OR ID IN (SELECT STOID FROM LOT WHERE " + SharedLike("CODE", "@LOT") + "))",
                new List<SqlParameter> { WmsParam("@CODE", CODE), WmsParam("@DESCR", DESCR), WmsParam("@PAGE", PAGE), WmsParam("@LOT", LOT) });
        }

        public string SearchLot(string CODE, string ALTERCODE, string BRWID, string USERNAME)
        {
            return SharedSearchCodes("SearchLot", "LOT", CODE, ALTERCODE, BRWID, USERNAME);
        }

        public string SearchSerialNumbers(string CODE, string ALTERCODE, string BRWID, string USERNAME)
        {
            return SharedSearchCodes("SearchSerialNumbers", "SerialNumber", CODE, ALTERCODE, BRWID, USERNAME);
        }

        /// <summary>Writes the client's error into MBSyncError (SetLog); the client reads only the HTTP status.</summary>
        public int GetMobSetError(string Type, string Error, string Message)
        {
            SetLog.NewError(Type, Error, Message);
            return 1;
        }

        /// <summary>The files of a folder under the service's folder (e.g. CrystalReports\, the print forms); empty when there is none.</summary>
        public string[] GetServiceFiles(string path)
        {
            try
            {
                string folder = AppDomain.CurrentDomain.BaseDirectory + (path ?? "").Replace('\\', Path.DirectorySeparatorChar);
                return Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
            }
            catch (Exception ex)
            {
                SetLog.NewError("GetServiceFiles", ex, ex.Message);
                return new string[0];
            }
        }

        private static SelectedBackOffice SharedBackOffice()
        {
            return (SelectedBackOffice)int.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());
        }

        /// <summary>An unopened connection to the back office's database: SEN's Oracle, else the SQL Server of GalaxyConnection.</summary>
        private static DbConnection SharedBackOfficeConnection()
        {
            return SharedBackOffice() == SelectedBackOffice.SEN ? (DbConnection)new Connection().BackOfficeOraConnection() : new Connection().BackOfficeConnection();
        }

        /// <summary>1 when the connection opens, else 0 (logged).</summary>
        private static int SharedOpens(string route, Func<DbConnection> connect)
        {
            return SharedTest(route, () =>
            {
                using (DbConnection connection = connect())
                    connection.Open();
                return true;
            });
        }

        /// <summary>1 when the test passes, 0 when it fails or throws (logged).</summary>
        private static int SharedTest(string route, Func<bool> test)
        {
            try
            {
                return test() ? 1 : 0;
            }
            catch (Exception ex)
            {
                SetLog.NewError(route, ex, ex.Message);
                return 0;
            }
        }

        /// <summary>Fills the table of the set from a SELECT on the back office's database (SEN: Oracle, else SQL Server).</summary>
        private static DataSet SharedBackOfficeFill(DataSet set, string tableName, string sql)
        {
            if (SharedBackOffice() == SelectedBackOffice.SEN)
            {
                using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                using (var adapter = new OracleDataAdapter(new OracleCommand(sql, connection)))
                    adapter.Fill(set, tableName);
            }
            else
            {
                using (SqlConnection connection = new Connection().BackOfficeConnection())
                using (var adapter = new SqlDataAdapter(new SqlCommand(sql, connection)))
                    adapter.Fill(set, tableName);
            }
            return set;
        }

        /// <summary>The VALUE of the Queries.xml Query row named code.</summary>
        private static string SharedStoredQuery(string code)
        {
            DataRow query = ReadXml.Queries.Tables["Query"].Rows.Cast<DataRow>().FirstOrDefault(r => r["CODE"].ToString() == code);
            if (query == null || string.IsNullOrWhiteSpace(query["VALUE"].ToString()))
                throw new ArgumentException("Queries.xml holds no query " + code);
            return query["VALUE"].ToString();
        }

        private static string SharedQueryXml(string route, string code, string id)
        {
            try
            {
                return WmsXml(WmsFill(SharedStoredQuery(code), new[] { code }, new[] { WmsParam("@ID", id) }));
            }
            catch (Exception ex)
            {
                SetLog.NewError(route, ex, ex.Message);
                return null;
            }
        }

        /// <summary>Rows of the document diagram: ID and the box text (document ID, ERP code, type, departments).</summary>
        private static string SharedDiagram(string route, string id, string from, string where, string parentId)
        {
            return WmsQuery(route, "SELECT " + id + " AS ID, CONVERT(nvarchar(10), WDOC.ID) + CHAR(13) + CHAR(10) + ISNULL(WDOC.BOCODE, '') + CHAR(13) + CHAR(10) "
                + "+ WDOT.NOTES + CHAR(13) + CHAR(10) + ISNULL(D1.DESCRIPTION, '') + CASE WHEN D2.DESCRIPTION IS NOT NULL THEN ' -> ' + D2.DESCRIPTION ELSE '' END AS DESCRIPTION "
                + "FROM " + from + " INNER JOIN WDOT ON WDOT.ID = WDOC.WDOTID LEFT JOIN WFDEPARTMENT D1 ON D1.ID = WDOC.DPTID1 "
                + "LEFT JOIN WFDEPARTMENT D2 ON D2.ID = WDOC.DPTID2 WHERE WDOC.DELETED = 0 AND " + where, new[] { route }, WmsParam("@ID", parentId));
        }

        /// <summary>"column LIKE %value%", true when the parameter is NULL (an empty search field).</summary>
        private static string SharedLike(string column, string parameter)
        {
            return "(" + parameter + " IS NULL OR " + column + " LIKE '%' + " + parameter + " + '%')";
        }

        /// <summary>Lots or serial numbers (same columns) by code and alternative code.</summary>
        private static string SharedSearchCodes(string route, string table, string code, string alterCode, string brwid, string username)
        {
            return WmsBrowse(route, brwid, username,
                "SELECT x.ID, x.CODE AS [Κωδικός], x.ALTERCODE AS [Εναλλακτικός Κωδικός], sto.CODE AS [Κωδικός Είδους], sto.NOTES AS [Περιγραφή Είδους], "
                + "x.PRODUCTIONDATE AS [Ημ. Παραγωγής], x.EXPIRATIONDATE AS [Ημ. Λήξης], x.ACTIVE AS [Ενεργό] FROM " + table + " x LEFT JOIN STO sto ON sto.ID = x.STOID",
                "SELECT ID FROM " + table + " WHERE " + SharedLike("CODE", "@CODE") + " AND " + SharedLike("ALTERCODE", "@ALTERCODE"),
                new List<SqlParameter> { WmsParam("@CODE", code), WmsParam("@ALTERCODE", alterCode) });
        }
    }
}
