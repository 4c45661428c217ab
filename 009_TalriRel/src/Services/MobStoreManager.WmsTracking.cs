/*
 * Lot, serial-number and pallet endpoints. Saves go through WmsSave, and history goes through
 * WmsHistory with a filter on document lines. SaveSerialNumbers turns a workflow invoice into a
 * document with its lines and any missing serial numbers, then books the collected lines into
 * stock after the transaction returns. WmsAddPallet creates each pallet and puts the item of a
 * given shelf record on it, and the pallet endpoints answer with a status code before "#".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Serialization;
using TalriRel.Entities;
using TalriRel.Functions;

namespace NSBackOfficeService
{
    [DataContract]
    public class PostMobInsertPalletFromPCRequest
    {
        [DataMember] public string Code { get; set; }
        [DataMember] public string Notes { get; set; }
        [DataMember] public string WStoID { get; set; }
        [DataMember] public string UserName { get; set; }
    }

    [DataContract]
    public class PostMobInsertPalletsFromPCRequest
    {
        [DataMember] public string Code { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public string WStoID { get; set; }
        [DataMember] public string UserName { get; set; }
        /// <summary>
        /// Range and zero-pad width for the code suffixes, read by WmsCodeRange as for shelf parts.
        /// </summary>
        [DataMember] public string ValueFrom { get; set; }
        [DataMember] public string ValueTo { get; set; }
        [DataMember] public int Length { get; set; }
    }

    /// <summary>Lots (LOT), serial numbers (SerialNumber) and pallets (PALLET, with the item records on them in WSTO).</summary>
    public partial class MobStoreManager
    {
        /// <summary>The lot's details screen sends its set back: its first table is the LOT row.</summary>
        public int SaveLot(string ds) => WmsSave("SaveLot", ds, "LOT");

        public string SearchHistoryLotWMS(string BRWID, string USERNAME, string LotID, string DateFrom, string DateTo)
        {
            return WmsHistory("SearchHistoryLotWMS", BRWID, USERNAME, "wdod.LOTID=@ID", LotID, DateFrom, DateTo);
        }

        public int SaveSN(string ds) => WmsSave("SaveSN", ds, "SerialNumber");

        /// <summary>The serial number with its item, and its stock on the shelves (WST).</summary>
        public string GetSerialNumberDetails(string SNID)
        {
            // Second result set: the shelf stock rows that carry this serial number.
            return WmsQuery("GetSerialNumberDetails", "SELECT sn.*, sto.ID AS ItemID, sto.CODE AS ITEMCODE, sto.NOTES AS ITEMDESCR FROM SerialNumber sn "
                + "INNER JOIN STO sto ON sto.ID = sn.STOID WHERE sn.ID=@ID;" + WmsStockSql("wst.SNID=@ID"),
                new[] { "SerialNumberDetails", "WST" }, WmsParam("@ID", SNID));
        }

        public string SearchHistorySerialNumberWMS(string BRWID, string USERNAME, string SNID, string DateFrom, string DateTo)
        {
            return WmsHistory("SearchHistorySerialNumberWMS", BRWID, USERNAME, "wdod.SNID=@ID", SNID, DateFrom, DateTo);
        }

        /// <summary>
        /// The serial-number entry screen's document: a document of its type (the positive inventory type) in its
        /// warehouse, one line per item and serial number on the chosen shelf, each serial number made when the item
        /// lacks it (new, for the back office); the lines are booked into stock. Returns the document's ID, 0 on failure.
        /// </summary>
        public int SaveSerialNumbers(WorkflowInvoice request)
        {
            try
            {
                WMSInvoice _invoice = request.ToInvoice();
                // Stock rows are gathered here during the transaction, but WmsUpdateStock books
                // them only after it returns, outside that transaction.
                DataTable stock = WmsStockLines();
                object wdocId = WmsTransaction(transaction =>
                {
                    object id = WmsNewDoc(transaction, _invoice.Type, _invoice.WarehouseID, _invoice.Notes, _invoice.CreatedUsername, null, null);
                    // A null line list still creates the document, with no lines.
                    foreach (WMSInvoiceLine line in _invoice.Lines ?? new List<WMSInvoiceLine>())
                    {
                        object stoId = line.myItem?.ID;
                        // WmsWsto gets the item, the shelf and a null pallet, and yields the
                        // placement ID that both the line and its stock row use.
                        object wstoId = WmsWsto(transaction, stoId, line.myShelf?.ID, null);
                        // The serial number is looked up by item and code; only when absent is one
                        // inserted with isNew=1, so a code repeated for the same item reuses its
                        // ID.
                        object snId = WmsScalar(transaction, "SELECT ID FROM SerialNumber WHERE STOID=@STOID AND CODE=@CODE", WmsParam("@STOID", stoId), WmsParam("@CODE", line.SNCode))
                            ?? WmsScalar(transaction, "INSERT INTO SerialNumber (STOID, CODE, ACTIVE, isNew) OUTPUT INSERTED.ID VALUES (@STOID, @CODE, 1, 1)",
                                WmsParam("@STOID", stoId), WmsParam("@CODE", line.SNCode));
                        // Each line is written with ITEMSB 0 and DELETED 0 and carries the serial
                        // number and the document's warehouse.
                        WmsExecute(transaction, "INSERT INTO WDOD (WDOCID, STOID, WSTOID, ITEMS, ITEMSB, SNID, WARID, NOTES, DELETED, CDATE) "
                            + "VALUES (@WDOCID, @STOID, @WSTOID, @ITEMS, 0, @SNID, @WARID, @NOTES, 0, GETDATE())",
                            WmsParam("@WDOCID", id), WmsParam("@STOID", stoId), WmsParam("@WSTOID", wstoId), WmsParam("@ITEMS", (decimal)line.Quantity),
                            WmsParam("@SNID", snId), WmsParam("@WARID", _invoice.WarehouseID), WmsParam("@NOTES", line.Notes));
                        // Values go in by position, so they must follow the column order of the
                        // table WmsStockLines builds.
                        stock.Rows.Add(wstoId, null, line.Quantity, null, snId);
                    }
                    return id;
                });
                WmsUpdateStock(stock, _invoice.WarehouseID, _invoice.Type);
                // The document ID must fit an int to be returned.
                return Convert.ToInt32(wdocId);
            }
            catch (Exception ex)
            {
                SetLog.NewError("SaveSerialNumbers", ex, ex.Message);
                return 0;
            }
        }

        public string SearchPallets(string CODE, string BRWID, string USERNAME)
        {
            return WmsBrowse("SearchPallets", BRWID, USERNAME,
                "SELECT ID, CODE AS 'Κωδικός', NOTES AS 'Περιγραφή', WIDTH, DEPTH, HEIGHT, WEIGHT, VOLUME, ACTIVE AS 'Ενεργή' FROM PALLET",
                "SELECT ID FROM PALLET WHERE (@CODE IS NULL OR CODE LIKE '%' + @CODE + '%')",
                new List<SqlParameter> { WmsParam("@CODE", CODE) });
        }

        public int SavePallets(string jsonTest) => WmsSave("SavePallets", jsonTest, "PALLET");

        public int SavePalletLookUp(string jsonTest) => WmsSave("SavePalletLookUp", jsonTest, "PalletLookUp");

        public string SearchHistoryPallet(string BRWID, string USERNAME, string PalletID, string DateFrom, string DateTo)
        {
            // A pallet's history is every document line whose WSTOID or WSTOID2 is a placement on
            // that pallet.
            return WmsHistory("SearchHistoryPallet", BRWID, USERNAME,
                "(wdod.WSTOID IN (SELECT ID FROM WSTO WHERE PALLETID=@ID) OR wdod.WSTOID2 IN (SELECT ID FROM WSTO WHERE PALLETID=@ID))", PalletID, DateFrom, DateTo);
        }

        /// <summary>A new pallet with the item of that shelf record on it: "2#ID", "1#reason" when the code exists, "0#error".</summary>
        public string PostMobInsertPalletFromPC(PostMobInsertPalletFromPCRequest request)
        {
            try
            {
                return WmsTransaction(transaction =>
                {
                    // null means the code is taken and the reply starts with 1; a new pallet gives
                    // 2 and its ID, and an exception gives 0.
                    object id = WmsAddPallet(transaction, request.Code, request.Notes, request.WStoID);
                    return id == null ? "1#Ο κωδικός " + request.Code + " υπάρχει ήδη!" : "2#" + id;
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError("PostMobInsertPalletFromPC", ex, ex.Message);
                return "0#" + ex.Message;
            }
        }

        /// <summary>Pallets Code+value for each value of the range (zero-padded to Length), codes already used skipped: "2#count", "0#error".</summary>
        public string PostMobInsertPalletsFromPC(PostMobInsertPalletsFromPCRequest request)
        {
            try
            {
                // Example: Code "P", range 1 to 3, Length 3 gives P001, P002, P003; an unusable
                // range gives no pallets and the reply "2#0".
                List<string> values = WmsCodeRange(request.ValueFrom, request.ValueTo, request.Length) ?? new List<string>();
                // Count calls WmsAddPallet once per value inside the transaction and counts only
                // the pallets created, so taken codes are skipped without a message.
                return "2#" + WmsTransaction(transaction => values.Count(value => WmsAddPallet(transaction, request.Code + value, request.Description, request.WStoID) != null));
            }
            catch (Exception ex)
            {
                SetLog.NewError("PostMobInsertPalletsFromPC", ex, ex.Message);
                return "0#" + ex.Message;
            }
        }

        /// <summary>An active pallet with the item of the shelf record placed on it on the same shelf; null when the code is taken.</summary>
        private static object WmsAddPallet(SqlTransaction transaction, string code, string notes, string wstoId)
        {
            // Codes are checked against every pallet, not per warehouse or shelf.
            if (WmsScalar(transaction, "SELECT ID FROM PALLET WHERE CODE=@CODE", WmsParam("@CODE", code)) != null) return null;
            object palletId = WmsScalar(transaction, "INSERT INTO PALLET (CODE, NOTES, ACTIVE) OUTPUT INSERTED.ID VALUES (@CODE, @NOTES, 1)",
                WmsParam("@CODE", code), WmsParam("@NOTES", notes));
            // The item and shelf come from the given placement; when that ID matches nothing the
            // pallet is still created, with nothing on it.
            DataTable source = WmsTable(transaction, "SELECT STOID, SHELFID FROM WSTO WHERE ID=@ID", WmsParam("@ID", wstoId));
            if (source.Rows.Count > 0)
                WmsWsto(transaction, source.Rows[0]["STOID"], source.Rows[0]["SHELFID"], palletId);
            return palletId;
        }

        /// <summary>"OK" when nothing is left in stock on the pallet, else the reason.</summary>
        public string CheckForInactivePallet(string ID)
        {
            try
            {
                // Sums the balance over every placement on the pallet, whatever the item or shelf.
                DataSet set = WmsFill("SELECT ISNULL(SUM(wst.IDEBIT - wst.ICREDIT), 0) FROM WST wst INNER JOIN WSTO wsto ON wsto.ID = wst.WSTOID WHERE wsto.PALLETID=@ID",
                    new[] { "Balance" }, new[] { WmsParam("@ID", ID) });
                decimal balance = Convert.ToDecimal(set.Tables[0].Rows[0][0]);
                return balance == 0 ? "OK" : "Υπάρχει υπόλοιπο " + balance + " στην παλέτα!";
            }
            catch (Exception ex)
            {
                SetLog.NewError("CheckForInactivePallet", ex, ex.Message);
                // A failure answers null, which callers can tell apart from "OK" and from a reason
                // text.
                return null;
            }
        }

        /// <summary>
        /// Only request.ID is used, and this update does not look at stock; CheckForInactivePallet
        /// reports that separately.
        /// </summary>
        public int InactivePallet(WmsIdUserRequest request)
            => SharedUpdate("InactivePallet", "UPDATE PALLET SET ACTIVE=0 WHERE ID=@ID", WmsParam("@ID", request.ID));
    }
}
