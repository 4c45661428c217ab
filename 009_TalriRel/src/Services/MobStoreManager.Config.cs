using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using TalriRel;
using TalriRel.Connections;
using TalriRel.Functions;
using TalriRel.Settings;

namespace NSBackOfficeService
{
    /// <summary>InsertClickedItems' body: the bucket's CODE and the BOIDs of the checked rows, each in single quotes.</summary>
    [DataContract]
    public class InsertClickedItemsRequest
    {
        [DataMember] public string CODE { get; set; }
        [DataMember] public List<string> IDLIST { get; set; }
    }

    /// <summary>
    /// The routes that only the configuration client (003_AlnoRex) calls: the back-office tables it syncs by hand
    /// (BackOfficeTablesSync.xml), views and buckets, manual syncs and the settings screens' saves.
    /// </summary>
    public partial class MobStoreManager
    {
        /// <summary>
        /// The Table row LABEL=CODE of BackOfficeTablesSync.xml: its SELECT on the back office ("Backoffice") and its
        /// SELECT_FROM_MOBILE on the mobile database ("Mobile", keyed by BOID as the screen looks rows up).
        /// </summary>
        public string GetSyncBackofficeBrowser(string CODE)
        {
            try
            {
                DataRow sync = ConfigSyncTable(CODE);
                DataSet set = SharedBackOfficeFill(new DataSet("NewDataSet"), "Backoffice", sync["SELECT"].ToString());
                DataTable mobile = WmsFill(sync["SELECT_FROM_MOBILE"].ToString(), new[] { "Mobile" }, new SqlParameter[0]).Tables[0];
                if (mobile.Columns.Contains("BOID"))
                    mobile.PrimaryKey = new[] { mobile.Columns["BOID"] };
                set.Tables.Add(mobile.Copy());
                return WmsXml(set);
            }
            catch (Exception ex)
            {
                SetLog.NewError("GetSyncBackofficeBrowser", ex, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Saves the screen's back-office rows into the mobile table that the Table row's SAVE names: rows already there
        /// (isInMob) are updated and made active or inactive by their check box, checked new rows are added. The salesmen
        /// screen's mobile name goes to FirstName. 1, or 0.
        /// </summary>
        public int SaveTablesSync(SharedDataRequest request)
        {
            return SharedSave("SaveTablesSync", request.Json, (transaction, set) =>
            {
                string table = ConfigSyncTable(request.CODE)["SAVE"].ToString();
                DataTable rows = set.Tables["Backoffice"] ?? set.Tables[0];
                if (!rows.Columns.Contains("ACTIVE"))
                    rows.Columns.Add("ACTIVE", typeof(bool));
                if (rows.Columns.Contains("MobileName") && !rows.Columns.Contains("FirstName"))
                    rows.Columns.Add("FirstName", typeof(string), "MobileName");
                foreach (DataRow row in rows.Rows)
                {
                    bool isChecked = row["isChecked"] is bool check && check;
                    if (!isChecked && !(row["isInMob"] is bool inMobile && inMobile))
                        continue;
                    row["ACTIVE"] = isChecked;
                    WmsSaveRow(transaction, table, row);
                }
                return 1;
            });
        }

        /// <summary>A back-office view (Views VALUE) or the contents of a bucket (Buckets SELECT), run on the back office.</summary>
        public string GetView(string CODE, string Type)
        {
            try
            {
                DataRow view = ConfigBackOfficeRow(Type, CODE);
                return WmsXml(SharedBackOfficeFill(new DataSet("NewDataSet"), CODE, view[Type == "Buckets" ? "SELECT" : "VALUE"].ToString()));
            }
            catch (Exception ex)
            {
                SetLog.NewError("GetView", ex, ex.Message);
                return null;
            }
        }

        /// <summary>Fills a bucket (QueryType 1: its INSERT) or empties it (QueryType 2: its UPDATE) on the back office: 1, or 0.</summary>
        public int UpdateBackOffice(string CODE, string Type, string QueryType)
        {
            return SharedTest("UpdateBackOffice", () => ConfigBackOfficeExecute(ConfigBackOfficeRow(Type, CODE)[QueryType == "1" ? "INSERT" : "UPDATE"].ToString(), null));
        }

        /// <summary>
        /// Puts the rows checked in a back-office view (IDLIST: their BOIDs, each in quotes) into the bucket CODE: the
        /// bucket's INSERT, which queues the rows of its back-office view, for those BOIDs only. 1, or 0.
        /// </summary>
        public int InsertClickedItems(InsertClickedItemsRequest request)
        {
            return SharedTest("InsertClickedItems", () => ConfigBackOfficeExecute(ConfigBackOfficeRow("Buckets", request.CODE)["INSERT"].ToString(),
                request.IDLIST ?? new List<string>()));
        }

        /// <summary>Runs the statement on the back office; given BOIDs, only on those rows (BOID IN the list, each a parameter).</summary>
        private static bool ConfigBackOfficeExecute(string sql, List<string> boids)
        {
            using (DbConnection connection = SharedBackOfficeConnection())
            using (DbCommand command = connection.CreateCommand())
            {
                if (boids != null)
                {
                    bool sqlServer = command is SqlCommand;
                    var marks = new List<string>();
                    foreach (string boid in boids)
                    {
                        DbParameter parameter = command.CreateParameter();
                        parameter.ParameterName = (sqlServer ? "@" : "") + "BOID" + marks.Count;
                        parameter.Value = boid.Trim().Trim('\'');
                        command.Parameters.Add(parameter);
                        marks.Add((sqlServer ? "@" : ":") + "BOID" + marks.Count);
                    }
                    sql += (Regex.IsMatch(sql, @"\bwhere\b", RegexOptions.IgnoreCase) ? " AND " : " WHERE ") + "BOID IN (" + (marks.Count == 0 ? "NULL" : string.Join(", ", marks)) + ")";
                }
                command.CommandText = sql;
                connection.Open();
                command.ExecuteNonQuery();
            }
            return true;
        }

        /// <summary>Starts the item sync of the back office, from the category the screen chose (the Galaxy settings' CategoryID).</summary>
        public int ManualItemSync(string CatID)
        {
            return SharedTest("ManualItemSync", () =>
            {
                if (!string.IsNullOrEmpty(CatID))
                    ReadXml.Galaxy.Rows[0]["CategoryID"] = CatID;
                switch (SharedBackOffice())
                {
                    case SelectedBackOffice.Galaxy: GalaxySynchronisation.SyncItem(); return true;
                    case SelectedBackOffice.Pylon: PylonSynchronisation.SyncItem(); return true;
                    case SelectedBackOffice.SEN: SENSynchronisation.SyncItem(); return true;
                    case SelectedBackOffice.OneClick: OneClickSynchronisation.SyncItem(); return true;
                    case SelectedBackOffice.Softone: SoftoneSynchronisation.SyncItem(); return true;
                    default: return false;
                }
            });
        }

        /// <summary>Starts the customer sync of the back office (as its timer does), from the customer category chosen (CusCategoryID).</summary>
        public int ManualCustomerSync(string CatID)
        {
            return SharedTest("ManualCustomerSync", () =>
            {
                if (!string.IsNullOrEmpty(CatID))
                    ReadXml.Galaxy.Rows[0]["CusCategoryID"] = CatID;
                switch (SharedBackOffice())
                {
                    case SelectedBackOffice.Galaxy:
                    case SelectedBackOffice.OneClick: GalaxySynchronisation.SendCustomers(); return true;
                    case SelectedBackOffice.Pylon: PylonSynchronisation.SyncCus(); return true;
                    case SelectedBackOffice.SEN: SENSynchronisation.SyncCustomer(); return true;
                    case SelectedBackOffice.Softone: SoftoneSynchronisation.SyncCus(); return true;
                    default: return false;
                }
            });
        }

        /// <summary>
        /// Starts a send to the back office: 0 the new customers, 1 the new items, 2 the commercial and 3 the item
        /// documents (as their timers do), 4 SEN's purchase documents. 0 when the back office has no such send.
        /// </summary>
        public int ManualSendSync(int mode)
        {
            return SharedTest("ManualSendSync", () =>
            {
                SelectedBackOffice backOffice = SharedBackOffice();
                bool galaxy = backOffice == SelectedBackOffice.Galaxy || backOffice == SelectedBackOffice.OneClick;
                switch (mode * 10 + (galaxy ? 0 : (int)backOffice))
                {
                    case 0: GalaxySynchronisation.SendCustomers(); return true;
                    case 1: PylonSynchronisation.SendCustomers(); return true;
                    case 2: SENSynchronisation.SendCustomers(); return true;
                    case 4: SoftoneSynchronisation.SendCustomers(); return true;
                    case 10: GalaxySynchronisation.SendItems(); return true;
                    case 12: SENSynchronisation.SendItems(); return true;
                    case 14: SoftoneSynchronisation.SendItems(); return true;
                    case 20: GalaxySynchronisation.SyncComInvoice(); return true;
                    case 21: PylonSynchronisation.SyncComInvoice(); return true;
                    case 22: SENSynchronisation.SyncComInvoice(); return true;
                    case 24: SoftoneSynchronisation.SyncComInvoice(); return true;
                    case 30: GalaxySynchronisation.SyncItemInvoice(); return true;
                    case 31: PylonSynchronisation.SyncItemInvoice(); return true;
                    case 32: SENSynchronisation.SyncItemInvoice(); return true;
                    case 34: SoftoneSynchronisation.SyncItemInvoice(); return true;
                    case 42: SENSynchronisation.SyncPurInvoice(); return true;
                    default: return false;
                }
            });
        }

        /// <summary>A document type (DOT) and its series per device (LinkDeviceBOSer): the type's ID, or 0.</summary>
        public int SaveDot(string data)
        {
            return SharedSave("SaveDot", data, (transaction, set) =>
            {
                object id = WmsSaveRow(transaction, "DOT", set.Tables[0].Rows[0]);
                if (set.Tables.Count > 1)
                    foreach (DataRow link in set.Tables[1].Rows)
                        WmsSaveRow(transaction, "LinkDeviceBOSer", link, new System.Collections.Generic.Dictionary<string, object> { ["DOTID"] = id });
                return Convert.ToInt32(id);
            });
        }

        public int SaveDotToSer(string data) => ConfigSaveRows("SaveDotToSer", data, "LinkDeviceBOSer");

        public int SaveErrorTranslations(string data) => ConfigSaveRows("SaveErrorTranslations", data, "MBSyncErrorTranslator");

        /// <summary>The myDATA (AADE) settings of the document types; DESCRIPTION is the screen's code and name.</summary>
        public int SaveMyDataSettings(string data) => ConfigSaveRows("SaveMyDataSettings", data, "DOT", "DESCRIPTION");

        public int SavePrintingSettings(string data) => ConfigSaveRows("SavePrintingSettings", data, "PrintersNicknames");

        /// <summary>The series' next numbers (SER.NUMBER); CODE is the screen's prefix and code.</summary>
        public int SaveSerNumbering(string data) => ConfigSaveRows("SaveSerNumbering", data, "SER", "CODE");

        /// <summary>The branches' service branch (BRA.ServiceBra); Description is the screen's code and name.</summary>
        public int SaveServiceBra(string data) => ConfigSaveRows("SaveServiceBra", data, "BRA", "Description");

        /// <summary>Saves the rows of the screen's table into the mobile table, leaving out the columns it only shows: 1, or 0.</summary>
        private static int ConfigSaveRows(string route, string json, string table, params string[] shownOnly)
        {
            return SharedSave(route, json, (transaction, set) =>
            {
                foreach (string column in shownOnly.Where(set.Tables[0].Columns.Contains))
                    set.Tables[0].Columns.Remove(column);
                return SharedSaveRows(transaction, set.Tables[0], table);
            });
        }

        /// <summary>The BackOfficeTablesSync.xml Table row labelled code.</summary>
        private static DataRow ConfigSyncTable(string code)
        {
            return ReadXml.BackOfficeTablesSync.Tables["Table"].Rows.Cast<DataRow>().FirstOrDefault(r => r["LABEL"].ToString() == code)
                ?? throw new ArgumentException("BackOfficeTablesSync.xml holds no table " + code);
        }

        /// <summary>The BackOfficeTablesSync.xml Views or Buckets row with this CODE.</summary>
        private static DataRow ConfigBackOfficeRow(string type, string code)
        {
            return ReadXml.BackOfficeTablesSync.Tables[type == "Buckets" ? "Buckets" : "Views"].Rows.Cast<DataRow>().FirstOrDefault(r => r["CODE"].ToString() == code)
                ?? throw new ArgumentException("BackOfficeTablesSync.xml holds no " + type + " " + code);
        }
    }
}
