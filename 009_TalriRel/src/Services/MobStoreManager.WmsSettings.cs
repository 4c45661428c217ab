using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel.Web;
using TalriRel;
using TalriRel.Connections;
using TalriRel.Functions;
using TalriRel.Settings;

namespace NSBackOfficeService
{
    /// <summary>Body of CheckforUpdates: the device's program version and machine address.</summary>
    [DataContract]
    public class CheckforUpdatesRequest
    {
        [DataMember] public string Version { get; set; }
        [DataMember] public string macAddress { get; set; }
    }

    /// <summary>The WMS client's settings screens: each saves the rows of its grid into its mobile table.</summary>
    public partial class MobStoreManager
    {
        public int SaveWSER(string SetWSEReceiptHeader) => WmsSave("SaveWSER", SetWSEReceiptHeader, "WSER");

        public int SaveWSED(string SetWSEReceiptDetail) => WmsSave("SaveWSED", SetWSEReceiptDetail, "WSED");

        public int SaveWDotRules(string savedataset) => WmsSave("SaveWDotRules", savedataset, "WDOTRULES");

        public int SaveWMSRules(string SetWmsRules) => WmsSave("SaveWMSRules", SetWmsRules, "WDOTRULES");

        public int SaveWMSVariables(string SetWmsVariables) => WmsSave("SaveWMSVariables", SetWmsVariables, "TallenoVariables");

        public int SaveTTSSettings(string SetTTSSettings) => WmsSave("SaveTTSSettings", SetTTSSettings, "TTS");

        /// <summary>The back-office document flows that SyncBO2WMS and SyncBO2WMSExtra read (BO2WMS).</summary>
        public int SaveBO2WMS(string SetBO2WMSItemData) => WmsSave("SaveBO2WMS", SetBO2WMSItemData, "BO2WMS");

        public int SaveBO2WMSExtra(string data) => WmsSave("SaveBO2WMSExtra", data, "BO2WMS");

        /// <summary>The WMS-to-back-office flows of the document types (WMS2BO).</summary>
        public int SaveWMS2BO(string SetWMS2BOItemData) => WmsSave("SaveWMS2BO", SetWMS2BOItemData, "WMS2BO");

        public int SaveWMSTypes(string data) => WmsSave("SaveWMSTypes", data, "WMSDotType");

        public int SaveBarcodePatterns(string data) => WmsSave("SaveBarcodePatterns", data, "BarcodePatterns");

        /// <summary>The users grid: its FullName is the user's FirstName in MBUser.</summary>
        public int SaveWMSUsers(string data)
        {
            try
            {
                DataSet set = WmsDataSet(data);
                if (set.Tables.Count > 0 && set.Tables[0].Columns.Contains("FullName") && !set.Tables[0].Columns.Contains("FirstName"))
                    set.Tables[0].Columns["FullName"].ColumnName = "FirstName";
                return WmsSave("SaveWMSUsers", Newtonsoft.Json.JsonConvert.SerializeObject(set), "MBUser");
            }
            catch (Exception ex)
            {
                SetLog.NewError("SaveWMSUsers", ex, ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// The document types (WDOT). From a type's details screen the set also holds its series and back-office
        /// flows (WSED), its flows to the back office (WMS2BO) and its rules (WDOTRULES); a new type's ID fills their WDOTID.
        /// </summary>
        public int SaveWDotSettings(string dataSet)
        {
            try
            {
                DataSet set = WmsDataSet(dataSet);
                string[] children = { "WSED", "WMS2BO", "WDOTRULES" };
                return WmsTransaction(transaction =>
                {
                    object wdotId = null;
                    foreach (DataRow row in set.Tables.Count > 0 ? set.Tables[0].Rows.Cast<DataRow>() : Enumerable.Empty<DataRow>())
                        wdotId = WmsSaveRow(transaction, "WDOT", row);
                    for (int i = 1; i < set.Tables.Count && i <= children.Length; i++)
                        foreach (DataRow row in set.Tables[i].Rows)
                            WmsSaveRow(transaction, children[i - 1], row, new Dictionary<string, object> { { "WDOTID", wdotId } });
                    return 1;
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError("SaveWDotSettings", ex, ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// The back-office document types allowed into the WMS (ZW_BO2WMS_ALLOWED_TYPES in the back-office database,
        /// where the screen reads them): updated by ID, else inserted.
        /// </summary>
        public int SaveBO2WMSAllowedTypes(string data)
        {
            try
            {
                DataSet set = WmsDataSet(data);
                bool sen = int.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString()) == (int)SelectedBackOffice.SEN;
                string p = sen ? ":" : "@";
                using (DbConnection connection = sen ? (DbConnection)new Connection().BackOfficeOraConnection() : new Connection().BackOfficeConnection())
                {
                    connection.Open();
                    using (DbTransaction transaction = connection.BeginTransaction())
                    {
                        foreach (DataRow row in set.Tables.Count > 0 ? set.Tables[0].Rows.Cast<DataRow>() : Enumerable.Empty<DataRow>())
                        {
                            bool isNew = WmsNoId(row["ID"]);
                            var values = new Dictionary<string, object>
                            {
                                { "BODOTID", WmsValue(row["BODOTID"]) },
                                { "NOTES", WmsValue(row["NOTES"]) },
                                { "DOTTYPE", WmsValue(row["TYPE"]) },
                                { "ACTIVE", WmsConvert(row["ACTIVE"], typeof(bool)) is bool active && active ? 1 : 0 },
                                { "ID", isNew ? Guid.NewGuid().ToString() : row["ID"].ToString() }
                            };
                            // Oracle binds by position: the parameters go in the order the statement names them.
                            string[] order = isNew ? new[] { "ID", "BODOTID", "NOTES", "DOTTYPE", "ACTIVE" } : new[] { "BODOTID", "NOTES", "DOTTYPE", "ACTIVE", "ID" };
                            using (DbCommand command = connection.CreateCommand())
                            {
                                command.Transaction = transaction;
                                command.CommandText = isNew
                                    ? "INSERT INTO ZW_BO2WMS_ALLOWED_TYPES (ID,BODOTID,NOTES,DOTTYPE,ACTIVE) VALUES (" + string.Join(",", order.Select(k => p + k)) + ")"
                                    : "UPDATE ZW_BO2WMS_ALLOWED_TYPES SET " + string.Join(",", order.Take(4).Select(k => k + "=" + p + k)) + " WHERE ID=" + p + "ID";
                                foreach (string key in order)
                                {
                                    DbParameter parameter = command.CreateParameter();
                                    parameter.ParameterName = p + key;
                                    parameter.Value = values[key];
                                    command.Parameters.Add(parameter);
                                }
                                command.ExecuteNonQuery();
                            }
                        }
                        transaction.Commit();
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                SetLog.NewError("SaveBO2WMSAllowedTypes", ex, ex.Message);
                return 0;
            }
        }

        /// <summary>The program version the devices should run (TallenoVariables CurrentVersion, as the log-in screens read it).</summary>
        public string CheckforUpdates(CheckforUpdatesRequest request)
        {
            try
            {
                DataSet set = WmsFill("SELECT Value FROM TallenoVariables WHERE Code='CurrentVersion'", new[] { "Version" }, new System.Data.SqlClient.SqlParameter[0]);
                return set.Tables[0].Rows.Count > 0 ? set.Tables[0].Rows[0][0].ToString() : null;
            }
            catch (Exception ex)
            {
                SetLog.NewError("CheckforUpdates", ex, ex.Message);
                return null;
            }
        }

        /// <summary>The folders under the service's own folder at that path (as GetServiceFiles gives its files).</summary>
        public string[] GetServiceFolders(string path)
        {
            try
            {
                return Directory.GetDirectories(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path ?? ""));
            }
            catch (Exception ex)
            {
                SetLog.NewError("GetServiceFolders", ex, ex.Message);
                return new string[0];
            }
        }

        /// <summary>
        /// The item's picture from the image folder of the settings (MBDevGenSettings ImagePath): CODE.jpg, else
        /// CODE.*.jpg, as the item search screen looks it up. No code or no picture gives an empty body.
        /// </summary>
        public Stream ItemImage(string CODE)
        {
            try
            {
                if (WebOperationContext.Current != null)
                    WebOperationContext.Current.OutgoingResponse.ContentType = "image/jpeg";
                if (string.IsNullOrEmpty(CODE)) return new MemoryStream();
                DataSet set = WmsFill("SELECT Value1 FROM MBDevGenSettings WHERE Name='ImagePath'", new[] { "ImagePath" }, new System.Data.SqlClient.SqlParameter[0]);
                string folder = set.Tables[0].Rows.Count > 0 ? set.Tables[0].Rows[0][0].ToString() : "";
                string file = Directory.GetFiles(folder, CODE + ".jpg").Concat(Directory.GetFiles(folder, CODE + ".*.jpg")).FirstOrDefault();
                return file == null ? new MemoryStream() : new MemoryStream(File.ReadAllBytes(file));
            }
            catch (Exception ex)
            {
                SetLog.NewError("ItemImage", ex, ex.Message);
                return new MemoryStream();
            }
        }
    }
}
