using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.XtraReports.UI;
using TalriRel.Entities;
using TalriRel.Functions;
using TalriRel.Settings;

namespace NSBackOfficeService
{
    /// <summary>ActionNotification: mode 0 reads one notification, 1 reads all, 2 deletes one, 3 deletes all of the user's.</summary>
    [DataContract]
    public class ActionNotificationRequest
    {
        [DataMember] public int mode { get; set; }
        [DataMember] public string username { get; set; }
        /// <summary>The user name as the back-office client (002) names it.</summary>
        [DataMember] public string uname { get; set; }
        [DataMember] public string NotID { get; set; }
    }

    [DataContract]
    public class GetLicenceRequest
    {
        [DataMember] public string Machine { get; set; }
        [DataMember] public string Version { get; set; }
        [DataMember] public string SerialNumber { get; set; }
        [DataMember] public string CusName { get; set; }
        [DataMember] public string CusTin { get; set; }
        [DataMember] public string CusPhone { get; set; }
    }

    /// <summary>A report layout (XML) in base64; 002 names it report, the others Base64.</summary>
    [DataContract]
    public class RenderReportRequest
    {
        [DataMember] public string Base64 { get; set; }
        [DataMember] public string report { get; set; }
    }

    /// <summary>
    /// A DataSet the client sent as JSON text (JsonConvert.SerializeObject), under whichever name the client gives
    /// it, with SaveTablesSync's CODE and type.
    /// </summary>
    [DataContract]
    public class SharedDataRequest
    {
        [DataMember] public string data { get; set; }
        [DataMember] public string ds { get; set; }
        [DataMember] public string arrayToStringResult { get; set; }
        [DataMember] public string DataSetAsString { get; set; }
        [DataMember] public string dataString { get; set; }
        [DataMember] public string jsonTest { get; set; }
        [DataMember] public string Parameter { get; set; }
        [DataMember] public string CODE { get; set; }
        [DataMember] public string type { get; set; }

        internal string Json => data ?? ds ?? arrayToStringResult ?? DataSetAsString ?? dataString ?? jsonTest ?? Parameter;
    }

    [DataContract]
    public class ItemIdField
    {
        [DataMember] public string item_ID { get; set; }
    }

    /// <summary>A barcode with its package quantity and dimensions (WMS client).</summary>
    [DataContract]
    public class BarcodeFields
    {
        [DataMember] public string BARCODE { get; set; }
        [DataMember] public decimal PACKAGE { get; set; }
        [DataMember] public decimal LENGTH { get; set; }
        [DataMember] public decimal WIDTH { get; set; }
        [DataMember] public decimal HEIGHT { get; set; }
        [DataMember] public decimal WEIGHT { get; set; }
        [DataMember] public decimal MINSINTELESTIS_OROFOU { get; set; }
        [DataMember] public decimal MAXSINTELESTIS_OROFOU { get; set; }
        [DataMember] public ItemIdField item { get; set; }
    }

    /// <summary>A barcode and its package quantity as the back-office client (002) names them.</summary>
    [DataContract]
    public class BarcodeShortFields
    {
        [DataMember] public string cusAFM { get; set; }
        [DataMember] public decimal cusPackage { get; set; }
        [DataMember] public ItemIdField myItem { get; set; }
    }

    [DataContract]
    public class InsertBarcodeRequest
    {
        [DataMember] public BarcodeFields insertbarcode { get; set; }
        [DataMember] public BarcodeShortFields myRequest { get; set; }
    }

    [DataContract]
    public class RemoveBarcodeRequest
    {
        [DataMember] public string ITEMID { get; set; }
        [DataMember] public string itemID { get; set; }
        [DataMember] public string Barcode { get; set; }
    }

    [DataContract]
    public class ItemFields
    {
        [DataMember] public string Code { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public decimal Price { get; set; }
        [DataMember] public string Barcode { get; set; }
        [DataMember] public decimal Quantity { get; set; }
        [DataMember] public string NatureID { get; set; }
    }

    /// <summary>The new item as the back-office client (002) sends it: VAT and unit as plain IDs.</summary>
    [DataContract]
    public class ItemIdFields : ItemFields
    {
        [DataMember] public string VatID { get; set; }
        [DataMember] public string UniID { get; set; }
    }

    [DataContract]
    public class ValueField
    {
        [DataMember] public string value { get; set; }
    }

    /// <summary>The new item as the WMS client sends it: VAT and unit as {"value": id}.</summary>
    [DataContract]
    public class ItemValueFields : ItemFields
    {
        [DataMember] public ValueField VatID { get; set; }
        [DataMember] public ValueField UniID { get; set; }
    }

    [DataContract]
    public class InsertItemRequest
    {
        [DataMember] public ItemValueFields data { get; set; }
        [DataMember] public ItemIdFields request { get; set; }
    }

    /// <summary>Adds (mode 0) or removes (mode 1) an item of a set; Quantity is the client's text ("1,5").</summary>
    [DataContract]
    public class SetItemRequest
    {
        [DataMember] public string setID { get; set; }
        [DataMember] public string itemID { get; set; }
        [DataMember] public string Quantity { get; set; }
        [DataMember] public int mode { get; set; }
    }

    /// <summary>A new lot or serial number as the clients' create windows send it (dates and days as typed).</summary>
    [DataContract]
    public class LotFromPCRequest
    {
        [DataMember] public string Code { get; set; }
        [DataMember] public string AlterCode { get; set; }
        [DataMember] public string StoID { get; set; }
        [DataMember] public string ProductionDate { get; set; }
        [DataMember] public string ExpireDate { get; set; }
        [DataMember] public string DaysBeforeExpire { get; set; }
        [DataMember] public string DaysAfterExpire { get; set; }
        [DataMember] public string Notes { get; set; }
    }

    [DataContract]
    public class ItemBalanceRequest
    {
        [DataMember] public string StoID { get; set; }
        [DataMember] public decimal MAXQTY { get; set; }
        [DataMember] public decimal RepLVL { get; set; }
        [DataMember] public decimal SafeBlnc { get; set; }
        [DataMember] public decimal DesiredBlnc { get; set; }
    }

    [DataContract]
    public class ItemDimensionsRequest
    {
        [DataMember] public string StoID { get; set; }
        [DataMember] public decimal Width { get; set; }
        [DataMember] public decimal Length { get; set; }
        [DataMember] public decimal Height { get; set; }
        [DataMember] public decimal Weight { get; set; }
        [DataMember] public decimal Volume { get; set; }
        [DataMember] public decimal MinSintelestisOrofou { get; set; }
        [DataMember] public decimal MaxSintelestisOrofou { get; set; }
        [DataMember] public string NatureID { get; set; }
        /// <summary>Sent by the WMS client only; the back-office client leaves the stored value as it is.</summary>
        [DataMember] public bool? AllowOverQuantityInWMS { get; set; }
    }

    [DataContract]
    public class PrintFormNameRequest
    {
        [DataMember] public string dotid { get; set; }
        [DataMember] public string formname { get; set; }
    }

    /// <summary>
    /// A WMS document: the WMS client names it objInvoice (save) or wmsinvoice (check), Workflows WMSInvoice. Both send
    /// its flags as bool? and Status as text, so it is read as a WorkflowInvoice (members as text) and made a WMSInvoice.
    /// </summary>
    [DataContract]
    public class WMSInvoiceRequest
    {
        [DataMember] public WorkflowInvoice objInvoice, wmsinvoice;
        [DataMember(Name = "WMSInvoice")] public WorkflowInvoice workflowsInvoice;

        internal WMSInvoice Invoice => (objInvoice ?? wmsinvoice ?? workflowsInvoice).ToInvoice();
    }

    /// <summary>The POST routes that two or more clients call: saves of their DataSets, items, lots and WMS documents.</summary>
    public partial class MobStoreManager
    {
        /// <summary>Reads, or deletes, one or all of the user's notifications: "#OK", or null when it fails.</summary>
        public string ActionNotification(ActionNotificationRequest request)
        {
            string[] actions =
            {
                "UPDATE Notifications SET isRead = 1 WHERE ID = @ID AND ForUser = @User",
                "UPDATE Notifications SET isRead = 1 WHERE ForUser = @User AND isDeleted = 0",
                "UPDATE Notifications SET isDeleted = 1 WHERE ID = @ID AND ForUser = @User",
                "UPDATE Notifications SET isDeleted = 1 WHERE ForUser = @User"
            };
            try
            {
                string sql = actions[request.mode];
                WmsTransaction(transaction => WmsExecute(transaction, sql, WmsParam("@ID", request.NotID), WmsParam("@User", request.username ?? request.uname)));
                return "#OK";
            }
            catch (Exception ex)
            {
                SetLog.NewError("ActionNotification", ex, ex.Message);
                return null;
            }
        }

        /// <summary>Deletes the sync errors of the types the client lists (its quoted IN list, each bound as a parameter): 1, or 0.</summary>
        public int ClearMbSyncErrorTypes(string Types)
        {
            try
            {
                var parameters = new List<SqlParameter>();
                string types = SharedQuotedList(parameters, "Type", Types);
                return WmsTransaction(transaction => { WmsExecute(transaction, "DELETE FROM MBSyncError WHERE Type IN (" + types + ")", parameters.ToArray()); return 1; });
            }
            catch (Exception ex)
            {
                SetLog.NewError("ClearMbSyncErrorTypes", ex, ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// An activation key from the licence server. That server can't be reached from here, so the answer is always
        /// its refusal ("2#reason", which the clients show instead of writing a licence file).
        /// </summary>
        public string GetLicence(GetLicenceRequest request)
        {
            return "2#Ο διακομιστής αδειών δεν είναι διαθέσιμος: η ενεργοποίηση δεν έγινε.";
        }

        /// <summary>
        /// Renders a report layout against the mobile database (its SQL data source pointed at MobileConnection, as
        /// the print jobs do) and returns the rendered document in base64; null when it fails.
        /// </summary>
        public string RenderReport(RenderReportRequest request)
        {
            try
            {
                var report = new XtraReport();
                using (var layout = new MemoryStream(Convert.FromBase64String(request.Base64 ?? request.report)))
                    report.LoadLayoutFromXml(layout);
                if (report.DataSource is SqlDataSource source)
                {
                    DataRow mobile = ReadXml.Connection.Tables["MobileConnection"].Rows[0];
                    source.ConfigureDataConnection += (sender, e) => e.ConnectionParameters = new MsSqlConnectionParameters(mobile["DataSource"].ToString().Trim(),
                        mobile["InitialCatalog"].ToString().Trim(), mobile["UserID"].ToString().Trim(), mobile["Password"].ToString().Trim(), MsSqlAuthorizationType.SqlServer);
                }
                report.CreateDocument();
                using (var document = new MemoryStream())
                {
                    report.PrintingSystem.SaveDocument(document);
                    return Convert.ToBase64String(document.ToArray());
                }
            }
            catch (Exception ex)
            {
                SetLog.NewError("RenderReport", ex, ex.Message);
                return null;
            }
        }

        /// <summary>A browser (BRW) and the users it is given to (BRWToUser): the browser's ID, or 0.</summary>
        public int SaveBrowsers(SharedDataRequest request)
        {
            return SharedSave("SaveBrowsers", request.Json, (transaction, set) =>
            {
                object id = WmsSaveRow(transaction, "BRW", set.Tables[0].Rows[0]);
                WmsExecute(transaction, "UPDATE BRWToUser SET ACTIVE = 0 WHERE BRWID = @BRWID", new SqlParameter("@BRWID", id));
                if (set.Tables.Count > 1)
                    foreach (DataRow user in set.Tables[1].Rows)
                        WmsExecute(transaction, "UPDATE BRWToUser SET ACTIVE = 1 WHERE BRWID = @BRWID AND USERNAME = @USERNAME; "
                            + "IF @@ROWCOUNT = 0 INSERT INTO BRWToUser (BRWID, USERNAME, ACTIVE) VALUES (@BRWID, @USERNAME, 1)",
                            new SqlParameter("@BRWID", id), WmsParam("@USERNAME", user["USERNAME"]));
                return Convert.ToInt32(id);
            });
        }

        /// <summary>The grid layout of a browser (BRWID rows) or of a document type (WDOTID rows) for each user of the rows (BRWLayout): 1, or 0.</summary>
        public int SaveBrowsersLayout(SharedDataRequest request)
        {
            return SharedSave("SaveBrowsersLayout", request.Json, (transaction, set) =>
            {
                string key = set.Tables[0].Columns.Contains("WDOTID") ? "WDOTID" : "BRWID";
                foreach (DataRow row in set.Tables[0].Rows)
                    WmsExecute(transaction, "UPDATE BRWLayout SET LAYOUT = @LAYOUT WHERE " + key + " = @KEY AND USERNAME = @USERNAME; "
                        + "IF @@ROWCOUNT = 0 INSERT INTO BRWLayout (" + key + ", USERNAME, LAYOUT) VALUES (@KEY, @USERNAME, @LAYOUT)",
                        WmsParam("@KEY", row[key]), WmsParam("@USERNAME", row["USERNAME"]), WmsParam("@LAYOUT", row["LAYOUT"]));
                return 1;
            });
        }

        /// <summary>The devices (MBDevice): the empty GUID is a new device, MOBID -1 takes the next free number. 1, or 0.</summary>
        public int SaveDevices(SharedDataRequest request)
        {
            return SharedSave("SaveDevices", request.Json, (transaction, set) =>
            {
                foreach (DataRow device in set.Tables[0].Rows)
                {
                    if (Guid.TryParse(device["ID"].ToString(), out Guid id) && id == Guid.Empty)
                        device["ID"] = DBNull.Value;
                    if (device["MOBID"].ToString() == "-1")
                        device["MOBID"] = WmsScalar(transaction, "SELECT ISNULL(MAX(MOBID), 0) + 1 FROM MBDevice");
                    WmsSaveRow(transaction, "MBDevice", device, new Dictionary<string, object> { ["Deleted"] = false });
                }
                return 1;
            });
        }

        /// <summary>The settings (MBDEVGENSETTINGS Name/Value1) of a settings screen: 1, or 0.</summary>
        public int SaveMBSettings(SharedDataRequest request)
        {
            return SharedSave("SaveMBSettings", request.Json, (transaction, set) =>
            {
                foreach (DataRow setting in set.Tables[0].Rows)
                    WmsExecute(transaction, "UPDATE MBDEVGENSETTINGS SET Value1 = @Value1 WHERE Name = @Name; "
                        + "IF @@ROWCOUNT = 0 INSERT INTO MBDEVGENSETTINGS (Name, Value1) VALUES (@Name, @Value1)",
                        WmsParam("@Name", setting["Name"]), new SqlParameter("@Value1", setting["Value1"]));
                return 1;
            });
        }

        /// <summary>A print parameter (PrintParameters): its ID, or 0.</summary>
        public int SavePrintParameters(SharedDataRequest request)
        {
            return SharedSave("SavePrintParameters", request.Json, (transaction, set) => Convert.ToInt32(WmsSaveRow(transaction, "PrintParameters", set.Tables[0].Rows[0])));
        }

        /// <summary>The replacement variables (ReplacementCustomVar): 1, or 0.</summary>
        public int SaveReplacementCustomVar(SharedDataRequest request)
        {
            return SharedSave("SaveReplacementCustomVar", request.Json, (transaction, set) => SharedSaveRows(transaction, set.Tables[0], "ReplacementCustomVar"));
        }

        /// <summary>The item's alternative codes as edited on the item card (BRC rows by ID): "1", or null.</summary>
        public string UpdateItemAlterCodes(SharedDataRequest request)
        {
            int saved = SharedSave("UpdateItemAlterCodes", request.Json, (transaction, set) =>
            {
                if (set.Tables[0].Columns.Contains("STOID"))
                    set.Tables[0].Columns.Remove("STOID");
                return SharedSaveRows(transaction, set.Tables[0], "BRC");
            });
            return saved == 1 ? "1" : null;
        }

        /// <summary>A new barcode of an item (BRC): its ID, or null.</summary>
        public string InsertBarcode(InsertBarcodeRequest request)
        {
            try
            {
                var code = request.insertbarcode;
                var values = new Dictionary<string, object>
                {
                    ["STOID"] = code?.item?.item_ID ?? request.myRequest?.myItem?.item_ID,
                    ["BARCODE"] = code?.BARCODE ?? request.myRequest?.cusAFM,
                    ["ITEMS"] = code?.PACKAGE ?? request.myRequest?.cusPackage,
                    ["NEW"] = true,
                    ["DELETED"] = false
                };
                if (code != null)
                {
                    values["LENGTH"] = code.LENGTH;
                    values["WIDTH"] = code.WIDTH;
                    values["HEIGHT"] = code.HEIGHT;
                    values["WEIGHT"] = code.WEIGHT;
                    values["MINSINTELESTIS_OROFOU"] = code.MINSINTELESTIS_OROFOU;
                    values["MAXSINTELESTIS_OROFOU"] = code.MAXSINTELESTIS_OROFOU;
                }
                return WmsTransaction(transaction => SharedInsert(transaction, "BRC", values)).ToString();
            }
            catch (Exception ex)
            {
                SetLog.NewError("PostMobInsertBarcode", ex, ex.Message);
                return null;
            }
        }

        /// <summary>Removes a barcode of an item (DELETED, as the syncs remove barcodes): 1, or 0.</summary>
        public int RemoveBarcode(RemoveBarcodeRequest request)
        {
            return SharedUpdate("PostMobRemoveBarcode", "UPDATE BRC SET DELETED = 1 WHERE STOID = @STOID AND BARCODE = @BARCODE",
                WmsParam("@STOID", request.ITEMID ?? request.itemID), WmsParam("@BARCODE", request.Barcode));
        }

        /// <summary>A new item (STO, marked NEW for the send to the back office) with its barcode: the item's ID, or null.</summary>
        public string InsertItem(InsertItemRequest request)
        {
            try
            {
                ItemFields item = (ItemFields)request.data ?? request.request;
                object vat = request.data != null ? request.data.VatID?.value : request.request.VatID;
                object unit = request.data != null ? request.data.UniID?.value : request.request.UniID;
                return WmsTransaction(transaction =>
                {
                    object id = SharedInsert(transaction, "STO", new Dictionary<string, object>
                    {
                        ["CODE"] = item.Code, ["NOTES"] = item.Description, ["PRICE"] = item.Price, ["FPAID"] = vat, ["UNIID"] = unit,
                        ["ItemNatureID"] = item.NatureID, ["ACTIVE"] = true, ["NEW"] = true, ["DELETED"] = false
                    });
                    if (string.IsNullOrEmpty(item.Code))
                        WmsExecute(transaction, "UPDATE STO SET CODE = CONVERT(nvarchar(50), ID) WHERE ID = @ID", new SqlParameter("@ID", id));
                    if (!string.IsNullOrEmpty(item.Barcode))
                        SharedInsert(transaction, "BRC", new Dictionary<string, object>
                        {
                            ["STOID"] = id, ["BARCODE"] = item.Barcode, ["ITEMS"] = item.Quantity == 0 ? 1 : item.Quantity, ["NEW"] = true, ["DELETED"] = false
                        });
                    return id.ToString();
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError("PostMobInsertItem", ex, ex.Message);
                return null;
            }
        }

        /// <summary>Adds an item to a set (SETSTO), or with mode 1 removes it: "1", or null.</summary>
        public string InsertSetItem(SetItemRequest request)
        {
            string sql = request.mode == 1
                ? "UPDATE SETSTO SET ACTIVE = 0 WHERE SETID = @SETID AND STOID = @STOID"
                : "UPDATE SETSTO SET ACTIVE = 1, QUANTITY = @QUANTITY WHERE SETID = @SETID AND STOID = @STOID; "
                  + "IF @@ROWCOUNT = 0 INSERT INTO SETSTO (SETID, STOID, QUANTITY, ACTIVE) VALUES (@SETID, @STOID, @QUANTITY, 1)";
            try
            {
                object quantity = string.IsNullOrWhiteSpace(request.Quantity) ? 1m
                    : decimal.Parse(request.Quantity.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
                int saved = SharedUpdate("PostMobInsertSetItem", sql, WmsParam("@SETID", request.setID), WmsParam("@STOID", request.itemID), new SqlParameter("@QUANTITY", quantity));
                return saved == 1 ? "1" : null;
            }
            catch (Exception ex)
            {
                SetLog.NewError("PostMobInsertSetItem", ex, ex.Message);
                return null;
            }
        }

        /// <summary>A new lot of an item (LOT, marked isNew): "2#ID", "1#..." when the item has that lot already, "0#error".</summary>
        public string InsertLotFromPC(LotFromPCRequest request)
        {
            return SharedInsertCode("PostMobInsertLotFromPC", "LOT", request, new Dictionary<string, object>
            {
                ["DAYSBEFOREEXPIRE"] = string.IsNullOrWhiteSpace(request.DaysBeforeExpire) ? null : (object)int.Parse(request.DaysBeforeExpire),
                ["DAYSAFTEREXPIRED"] = string.IsNullOrWhiteSpace(request.DaysAfterExpire) ? null : (object)int.Parse(request.DaysAfterExpire)
            });
        }

        /// <summary>A new serial number of an item (SerialNumber), answered as InsertLotFromPC.</summary>
        public string InsertSerialNumberFromPC(LotFromPCRequest request)
        {
            return SharedInsertCode("PostMobInsertSerialNumberFromPC", "SerialNumber", request, new Dictionary<string, object>());
        }

        public int UpdateItemBalanceDetails(ItemBalanceRequest request)
        {
            return SharedUpdate("PostUpdateItemBalanceDetails", "UPDATE STO SET MAXQTY = @MAXQTY, RepLVL = @RepLVL, SafeBlnc = @SafeBlnc, DesiredBlnc = @DesiredBlnc WHERE ID = @ID",
                WmsParam("@ID", request.StoID), new SqlParameter("@MAXQTY", request.MAXQTY), new SqlParameter("@RepLVL", request.RepLVL),
                new SqlParameter("@SafeBlnc", request.SafeBlnc), new SqlParameter("@DesiredBlnc", request.DesiredBlnc));
        }

        public int UpdateItemDimensionsDetails(ItemDimensionsRequest request)
        {
            return SharedUpdate("PostUpdateItemDimensionsDetails", "UPDATE STO SET ItemWidth = @Width, ItemLength = @Length, ItemHeight = @Height, ItemWeight = @Weight, "
                + "ItemVolume = @Volume, MinSintelestisOrofou = @Min, MaxSintelestisOrofou = @Max, ItemNatureID = @NatureID, "
                + "AllowOverQuantityInWMS = ISNULL(@AllowOver, AllowOverQuantityInWMS) WHERE ID = @ID",
                WmsParam("@ID", request.StoID), new SqlParameter("@Width", request.Width), new SqlParameter("@Length", request.Length),
                new SqlParameter("@Height", request.Height), new SqlParameter("@Weight", request.Weight), new SqlParameter("@Volume", request.Volume),
                new SqlParameter("@Min", request.MinSintelestisOrofou), new SqlParameter("@Max", request.MaxSintelestisOrofou), WmsParam("@NatureID", request.NatureID),
                new SqlParameter("@AllowOver", SqlDbType.Bit) { Value = (object)request.AllowOverQuantityInWMS ?? DBNull.Value });
        }

        /// <summary>The print form of a document type (DOT.PRINTFORMNAME; null clears it): 1, or 0.</summary>
        public int UpdatePrintFormName(PrintFormNameRequest request)
        {
            return SharedUpdate("PostUpdatePrintFormName", "UPDATE DOT SET PRINTFORMNAME = @FORM WHERE ID = @ID", WmsParam("@ID", request.dotid), WmsParam("@FORM", request.formname));
        }

        /// <summary>
        /// The active rules of the document's type (WDOTRULES, HEADER_LINES 1 on the document, 2 on each line): a rule is
        /// a SQL condition over the document's @ variables; where it holds, its "MESSAGE_TYPE#MESSAGE#" is answered
        /// (0 forbids, 1 warns). "2#OK" when none holds; null when the check fails.
        /// </summary>
        public string CheckWMSInvoice(WMSInvoiceRequest request)
        {
            try
            {
                WMSInvoice invoice = request.Invoice;
                return WmsTransaction(transaction =>
                {
                    string answer = "";
                    DataTable rules = WmsTable(transaction, "SELECT WMSRULE, MESSAGE, MESSAGE_TYPE, HEADER_LINES FROM WDOTRULES WHERE WDOTID = @WDOTID AND ACTIVE = 1 AND ISNULL(WMSRULE, '') <> ''",
                        WmsParam("@WDOTID", invoice.Type));
                    foreach (DataRow rule in rules.Rows)
                    {
                        var subjects = rule["HEADER_LINES"].ToString() == "2"
                            ? (invoice.Lines ?? new List<WMSInvoiceLine>()).Select(SharedLineVariables)
                            : new[] { SharedHeaderVariables(invoice) };
                        if (subjects.Any(variables => Convert.ToInt32(WmsScalar(transaction, "SELECT CASE WHEN (" + rule["WMSRULE"] + ") THEN 1 ELSE 0 END",
                            variables.Select(v => WmsParam(v.Key, v.Value)).ToArray())) == 1))
                            answer += rule["MESSAGE_TYPE"] + "#" + rule["MESSAGE"] + "#";
                    }
                    return answer.Length == 0 ? "2#OK" : answer;
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError("PostMobCheckWMSInvoice", ex, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Saves a WMS document made on the PC: a new WDOC (or the one of its ID) with its lines (WDOD: lines with an ID
        /// are updated, the rest added), left unsent for the WMS-to-back-office sync. The document's ID, or 0.
        /// </summary>
        public int InsertWMSInvoiceFromPC(WMSInvoiceRequest request)
        {
            try
            {
                WMSInvoice invoice = request.Invoice;
                return WmsTransaction(transaction =>
                {
                    var header = SharedHeaderColumns(invoice);
                    // A new document (or line) comes with no ID, or with the GUID the client gave it (007).
                    object id = long.TryParse(invoice.ID, out long number) && number > 0 ? (object)number : null;
                    if (id == null || !SharedUpdateRow(transaction, "WDOC", id, header))
                    {
                        header["DELETED"] = false;
                        header["SENT"] = false;
                        id = SharedInsert(transaction, "WDOC", header, "CDATE");
                    }
                    foreach (WMSInvoiceLine line in invoice.Lines ?? new List<WMSInvoiceLine>())
                    {
                        var columns = SharedLineColumns(line, id);
                        if (!long.TryParse(line.ID, out long lineId) || lineId <= 0 || !SharedUpdateRow(transaction, "WDOD", lineId, columns))
                        {
                            columns["DELETED"] = false;
                            SharedInsert(transaction, "WDOD", columns, "CDATE");
                        }
                    }
                    return Convert.ToInt32(id);
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError("PostMobInsertWMSInvoiceFromPC", ex, ex.Message);
                return 0;
            }
        }

        /// <summary>Runs the save in one transaction on the mobile database over the DataSet the client sent; its result, or 0 (logged).</summary>
        private static int SharedSave(string route, string json, Func<SqlTransaction, DataSet, int> save)
        {
            try
            {
                DataSet set = WmsDataSet(json);
                return WmsTransaction(transaction => save(transaction, set));
            }
            catch (Exception ex)
            {
                SetLog.NewError(route, ex, ex.Message);
                return 0;
            }
        }

        /// <summary>The parameters of a client's list of quoted SQL texts ('a','it''s'), each bound as text: "@prefix0,...", "NULL" when empty.</summary>
        private static string SharedQuotedList(List<SqlParameter> parameters, string prefix, string list)
        {
            foreach (Match text in Regex.Matches(list ?? "", "'((?:[^']|'')*)'"))
                parameters.Add(new SqlParameter("@" + prefix + parameters.Count, text.Groups[1].Value.Replace("''", "'")));
            return parameters.Count == 0 ? "NULL" : string.Join(",", parameters.Select(p => p.ParameterName));
        }

        /// <summary>Saves every row into the table (WmsSaveRow: the table's columns the rows hold, by ID): 1.</summary>
        private static int SharedSaveRows(SqlTransaction transaction, DataTable rows, string table)
        {
            foreach (DataRow row in rows.Rows)
                WmsSaveRow(transaction, table, row);
            return 1;
        }

        /// <summary>One statement on the mobile database: 1 when it changed a row, else 0 (failures logged).</summary>
        private static int SharedUpdate(string route, string sql, params SqlParameter[] parameters)
        {
            try
            {
                return WmsTransaction(transaction => WmsExecute(transaction, sql, parameters) > 0 ? 1 : 0);
            }
            catch (Exception ex)
            {
                SetLog.NewError(route, ex, ex.Message);
                return 0;
            }
        }

        /// <summary>INSERT of the named values (and GETDATE() for the date columns named); the new row's ID.</summary>
        private static object SharedInsert(SqlTransaction transaction, string table, IDictionary<string, object> values, params string[] nowColumns)
        {
            var names = values.Keys.ToList();
            return WmsScalar(transaction, "INSERT INTO " + table + " (" + string.Join(", ", names.Concat(nowColumns)) + ") OUTPUT INSERTED.ID VALUES ("
                + string.Join(", ", names.Select((n, i) => "@p" + i).Concat(nowColumns.Select(c => "GETDATE()"))) + ")",
                names.Select((n, i) => WmsParam("@p" + i, values[n])).ToArray());
        }

        /// <summary>UPDATE of the named values of the row with this ID; false when there is no such row.</summary>
        private static bool SharedUpdateRow(SqlTransaction transaction, string table, object id, IDictionary<string, object> values)
        {
            var names = values.Keys.ToList();
            return WmsExecute(transaction, "UPDATE " + table + " SET " + string.Join(", ", names.Select((n, i) => n + " = @p" + i)) + " WHERE ID = @ID",
                names.Select((n, i) => WmsParam("@p" + i, values[n])).Concat(new[] { new SqlParameter("@ID", id) }).ToArray()) > 0;
        }

        /// <summary>A new LOT or SerialNumber row: "2#ID", "1#message" when the item has that code already, "0#error".</summary>
        private static string SharedInsertCode(string route, string table, LotFromPCRequest request, Dictionary<string, object> values)
        {
            try
            {
                values["STOID"] = request.StoID;
                values["CODE"] = request.Code;
                values["ALTERCODE"] = request.AlterCode;
                values["PRODUCTIONDATE"] = WmsDate(request.ProductionDate);
                values["EXPIRATIONDATE"] = WmsDate(request.ExpireDate);
                values["COMMENTS"] = request.Notes;
                values["ACTIVE"] = true;
                values["isNew"] = true;
                return WmsTransaction(transaction =>
                {
                    if (Convert.ToInt32(WmsScalar(transaction, "SELECT COUNT(*) FROM " + table + " WHERE STOID = @STOID AND CODE = @CODE",
                        WmsParam("@STOID", request.StoID), WmsParam("@CODE", request.Code))) > 0)
                        return "1#Ο κωδικός " + request.Code + " υπάρχει ήδη για αυτό το είδος.";
                    return "2#" + SharedInsert(transaction, table, values);
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError(route, ex, ex.Message);
                return "0#" + ex.Message;
            }
        }

        /// <summary>The WDOC columns of a document.</summary>
        private static Dictionary<string, object> SharedHeaderColumns(WMSInvoice invoice)
        {
            var columns = new Dictionary<string, object>
            {
                ["WDOTID"] = invoice.Type, ["CUSID"] = invoice.CustomerID, ["ADRID"] = invoice.AddressID, ["MBSupplierID"] = invoice.SupplierID,
                ["MBSupplierSiteID"] = invoice.SupAddressID, ["SLMID"] = invoice.SellerID, ["WARID"] = invoice.WarehouseID, ["WARID2"] = invoice.DeliveryWarehouseID,
                ["MBShippingMethodID"] = invoice.ShippingMethodID, ["PAYID"] = invoice.Payment, ["NOTES"] = invoice.Notes, ["TOTALVALUE"] = invoice.TotalValue,
                ["TOTALDISCOUNT"] = invoice.Discount, ["MBDiscountPercentage"] = invoice.DiscountPercentage, ["WSERID"] = invoice.SerID, ["WSERNUMBER"] = invoice.SerNumber,
                ["STATUS"] = invoice.Status, ["DESCRIPTION"] = invoice.Description, ["COUNTNUM"] = invoice.CountNum, ["ISPRINT"] = SharedFlag(invoice.isPrint),
                ["ISEMAIL"] = SharedFlag(invoice.isMail), ["isCancelRules"] = invoice.isCancelRules, ["isInProgress"] = invoice.isInProgress,
                ["CreatedUsername"] = invoice.CreatedUsername, ["UpdatedUsername"] = invoice.UpdatedUsername, ["LastDevice"] = invoice.LastDevice ?? invoice.Device,
                ["SystemNotes"] = invoice.SystemNotes, ["PDOCID"] = invoice.FirstInvoiceID, ["DPTID1"] = invoice.DepartmentID,
                ["DPTID2"] = invoice.DeliveryDepartmentID, ["BDATE"] = WmsDate(invoice.Date)
            };
            string[] strings = { invoice.String0, invoice.String1, invoice.String2, invoice.String3, invoice.String4, invoice.String5, invoice.String6 };
            decimal[] numbers = { invoice.Number0, invoice.Number1, invoice.Number2, invoice.Number3, invoice.Number4, invoice.Number5, invoice.Number6 };
            bool[] flags = { invoice.bool0, invoice.bool1, invoice.bool2, invoice.bool3, invoice.bool4, invoice.bool5 };
            string[] dates = { invoice.Date0, invoice.Date1, invoice.Date2 };
            for (int i = 0; i < 7; i++) { columns["STRING" + i] = strings[i]; columns["NUMBER" + i] = numbers[i]; }
            for (int i = 0; i < 6; i++) columns["BOOL" + i] = flags[i];
            for (int i = 0; i < 3; i++) columns["DATE" + i] = WmsDate(dates[i]);
            return columns;
        }

        /// <summary>The WDOD columns of a document line.</summary>
        private static Dictionary<string, object> SharedLineColumns(WMSInvoiceLine line, object documentId)
        {
            var columns = new Dictionary<string, object>
            {
                ["WDOCID"] = documentId, ["STOID"] = line.ItemID ?? line.myItem?.ID, ["WSTOID"] = line.WSTOID, ["WSTOID2"] = line.WSTOID2, ["ITEMS"] = line.Quantity,
                ["ITEMSB"] = line.QuantityB, ["PITEMS"] = line.PQuantity, ["PRICE"] = line.Price, ["DISCOUNT"] = line.Discount, ["NOTES"] = line.Notes,
                ["NOTES2"] = line.Notes2, ["LOTID"] = line.LotID, ["SNID"] = line.SNID, ["SETID"] = line.SetItemID, ["PARENTDODID"] = line.PickingWDODID,
                ["BRCID"] = line.BRCID, ["ISREJECTED"] = SharedFlag(line.ISREJECTED), ["SystemNotes"] = line.SystemNotes
            };
            string[] strings = { line.String0, line.String1, line.String2 };
            decimal[] numbers = { line.Number0, line.Number1, line.Number2 };
            bool?[] flags = { line.bool0, line.bool1, line.bool2 };
            string[] dates = { line.Date0, line.Date1, line.Date2 };
            for (int i = 0; i < 3; i++)
            {
                columns["STRING" + i] = strings[i];
                columns["NUMBER" + i] = numbers[i];
                columns["BOOL" + i] = flags[i];
                columns["DATE" + i] = WmsDate(dates[i]);
            }
            return columns;
        }

        /// <summary>The document's @ variables that the rule editor offers for header rules.</summary>
        private static Dictionary<string, object> SharedHeaderVariables(WMSInvoice invoice)
        {
            var variables = new Dictionary<string, object>
            {
                ["@ID"] = invoice.ID, ["@Type"] = invoice.Type, ["@Device"] = invoice.Device, ["@Payment"] = invoice.Payment, ["@ShippingMethodID"] = invoice.ShippingMethodID,
                ["@CustomerID"] = invoice.CustomerID, ["@AddressID"] = invoice.AddressID, ["@SupplierID"] = invoice.SupplierID, ["@SupAddressID"] = invoice.SupAddressID,
                ["@Date"] = invoice.Date, ["@ExecutionDate"] = invoice.ExecutionDate, ["@Time"] = invoice.Time, ["@SellerID"] = invoice.SellerID, ["@SerID"] = invoice.SerID,
                ["@SerNumber"] = invoice.SerNumber, ["@Notes"] = invoice.Notes, ["@TotalValue"] = invoice.TotalValue, ["@Discount"] = invoice.Discount,
                ["@DiscountPercentage"] = invoice.DiscountPercentage, ["@Description"] = invoice.Description, ["@Source"] = invoice.Source,
                ["@FirstInvoiceID"] = invoice.FirstInvoiceID, ["@CounterID"] = invoice.CounterID, ["@WarehouseID"] = invoice.WarehouseID,
                ["@DeliveryWarehouseID"] = invoice.DeliveryWarehouseID, ["@CountNum"] = invoice.CountNum, ["@Status"] = invoice.Status, ["@BOCODE"] = invoice.BOCODE,
                ["@CreatedUsername"] = invoice.CreatedUsername, ["@Date0"] = invoice.Date0, ["@Date1"] = invoice.Date1, ["@Date2"] = invoice.Date2
            };
            string[] strings = { invoice.String0, invoice.String1, invoice.String2, invoice.String3, invoice.String4, invoice.String5, invoice.String6 };
            decimal[] numbers = { invoice.Number0, invoice.Number1, invoice.Number2, invoice.Number3, invoice.Number4, invoice.Number5, invoice.Number6 };
            bool[] flags = { invoice.bool0, invoice.bool1, invoice.bool2, invoice.bool3, invoice.bool4, invoice.bool5 };
            for (int i = 0; i < 7; i++) { variables["@String" + i] = strings[i]; variables["@Number" + i] = numbers[i]; }
            for (int i = 0; i < 6; i++) variables["@bool" + i] = flags[i];
            return variables;
        }

        /// <summary>A line's @ variables that the rule editor offers for line rules.</summary>
        private static Dictionary<string, object> SharedLineVariables(WMSInvoiceLine line)
        {
            return new Dictionary<string, object>
            {
                ["@Quantity"] = line.Quantity, ["@QuantityB"] = line.QuantityB, ["@PQuantity"] = line.PQuantity, ["@PQuantityB"] = line.PQuantityB,
                ["@PreviousQuantity"] = line.PreviousQuantity, ["@PreviousQuantityB"] = line.PreviousQuantityB, ["@Price"] = line.Price, ["@Discount"] = line.Discount,
                ["@BRCID"] = line.BRCID, ["@WSTOID"] = line.WSTOID, ["@WSTOID2"] = line.WSTOID2, ["@SetItemID"] = line.SetItemID, ["@Date"] = line.Date,
                ["@Time"] = line.Time, ["@ItemID"] = line.ItemID ?? line.myItem?.ID, ["@ShelfID"] = line.ShelfID ?? line.myShelf?.ID, ["@ISREJECTED"] = SharedFlag(line.ISREJECTED)
            };
        }

        /// <summary>A yes/no the clients send as text ("True", "1"); empty gives NULL.</summary>
        private static object SharedFlag(string text)
        {
            return string.IsNullOrWhiteSpace(text) ? null : (object)(text.Trim() == "1" || text.Trim().Equals("true", StringComparison.OrdinalIgnoreCase));
        }
    }
}
