/*
 * Warehouse, area and shelf endpoints, with the item placements on shelves. Request classes carry
 * the bodies, and each public method does one of four things: browses, reads detail sets, saves a
 * grid through WmsSave, or runs its writes inside one WmsTransaction whose lambda result becomes
 * the reply. Shelf codes are built by WmsCodeRange and combined part by part, and WmsAddShelf then
 * inserts each one the warehouse lacks. Every area-warehouse link goes through WmsLinkAreaWar, so
 * an existing pair is reactivated rather than added again. Failures are logged through SetLog and
 * answered with "0" or, for the item-shelf actions, the exception text; LinkItemsToAreas alone
 * runs in the background and reports through a user notification.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using TalriRel.Functions;

namespace NSBackOfficeService
{
    /// <summary>Body of CreateShelves: up to five code parts (from, to, width) of the shelves to create, joined by Seperator.</summary>
    [DataContract]
    public class CreateShelvesRequest
    {
        [DataMember] public string WarID { get; set; }
        /// <summary>
        /// Each part is a From/To range plus a Length that is its zero-pad width; a part with an
        /// empty From or a Length of 0 or less is left out of the code.
        /// </summary>
        [DataMember] public string FirstValueFrom { get; set; }
        [DataMember] public string FirstValueTo { get; set; }
        [DataMember] public int FirstLength { get; set; }
        [DataMember] public string SecondValueFrom { get; set; }
        [DataMember] public string SecondValueTo { get; set; }
        [DataMember] public int SecondLength { get; set; }
        [DataMember] public string ThirdValueFrom { get; set; }
        [DataMember] public string ThirdValueTo { get; set; }
        [DataMember] public int ThirdLength { get; set; }
        [DataMember] public string FourthValueFrom { get; set; }
        [DataMember] public string FourthValueTo { get; set; }
        [DataMember] public int FourthLength { get; set; }
        [DataMember] public string FifthValueFrom { get; set; }
        [DataMember] public string FifthValueTo { get; set; }
        [DataMember] public int FifthLength { get; set; }
        /// <summary>
        /// Goes between the parts of each code; null joins them with nothing between.
        /// </summary>
        [DataMember] public string Seperator { get; set; }
    }

    [DataContract]
    public class PostCreateNewShelfRequest
    {
        [DataMember] public string Code { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public string WarID { get; set; }
    }

    [DataContract]
    public class PostCreateNewAreaRequest
    {
        [DataMember] public string Code { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public string WarIDs { get; set; }
    }

    [DataContract]
    public class PostAddAreaToWarehouseRequest
    {
        [DataMember] public string WarID { get; set; }
        [DataMember] public string AreaIDs { get; set; }
    }

    [DataContract]
    public class PostAddWarehouseToAreaRequest
    {
        [DataMember] public string AreaID { get; set; }
        [DataMember] public string WarIDs { get; set; }
    }

    [DataContract]
    public class PostDefaultShelfItemRequest
    {
        [DataMember] public string WarID { get; set; }
        [DataMember] public string StoID { get; set; }
        [DataMember] public string ShelfID { get; set; }
        /// <summary>
        /// 1 makes ShelfID the item's default shelf; any other value only clears the item's
        /// defaults in the warehouse.
        /// </summary>
        [DataMember] public int mode { get; set; }
    }

    [DataContract]
    public class PostUpdateItemCodeAndDescrRequest
    {
        [DataMember] public string StoID { get; set; }
        [DataMember] public string Code { get; set; }
        [DataMember] public string Descr { get; set; }
    }

    /// <summary>Warehouses (WAR), areas (AREA, LinkAreaWar), shelves (SHELF) and the items placed on them (WSTO, WST).</summary>
    public partial class MobStoreManager
    {
        public string SearchShelves(string Code, string Notes, string BRWID, string USERNAME)
        {
            // WmsBrowse gets the display query and, separately, an ID filter; a filter that
            // arrives as NULL lets every row through, and a text one matches anywhere in CODE or
            // NOTES.
            return WmsBrowse("SearchShelves", BRWID, USERNAME,
                "SELECT shelf.ID, shelf.CODE, shelf.NOTES, shelf.WARID, war.CODE + ' - ' + war.NOTES AS 'Αποθήκη', shelf.AREAID, area.CODE AS 'Περιοχή', shelf.ACTIVE "
                + "FROM SHELF shelf LEFT JOIN WAR war ON war.ID = shelf.WARID LEFT JOIN AREA area ON area.ID = shelf.AREAID",
                "SELECT ID FROM SHELF WHERE (@Code IS NULL OR CODE LIKE '%' + @Code + '%') AND (@Notes IS NULL OR NOTES LIKE '%' + @Notes + '%')",
                new List<SqlParameter> { WmsParam("@Code", Code), WmsParam("@Notes", Notes) });
        }

        public int SaveShelves(string ds) => WmsSave("SaveShelves", ds, "SHELF");

        /// <summary>Creates in the warehouse every shelf code the parts give that it lacks; answers how many (text), "0" on failure.</summary>
        public string CreateShelves(CreateShelvesRequest request)
        {
            try
            {
                // Unused parts drop out here, so the remaining ones close up in order; a part
                // whose To comes before its From gives an empty list, not null, and that empties
                // the whole product below.
                var parts = new[]
                {
                    WmsCodeRange(request.FirstValueFrom, request.FirstValueTo, request.FirstLength),
                    WmsCodeRange(request.SecondValueFrom, request.SecondValueTo, request.SecondLength),
                    WmsCodeRange(request.ThirdValueFrom, request.ThirdValueTo, request.ThirdLength),
                    WmsCodeRange(request.FourthValueFrom, request.FourthValueTo, request.FourthLength),
                    WmsCodeRange(request.FifthValueFrom, request.FifthValueTo, request.FifthLength)
                }.Where(p => p != null).ToList();
                // With no usable part there is nothing to create, and the reply is the same "0" as
                // on failure.
                if (parts.Count == 0) return "0";
                IEnumerable<string> codes = parts[0];
                // Each pass crosses every code built so far with every value of the next part.
                // Example: parts 01,02 and A,B with Seperator "-" give 01-A, 01-B, 02-A, 02-B.
                foreach (var part in parts.Skip(1))
                    codes = codes.SelectMany(code => part.Select(value => code + (request.Seperator ?? "") + value)).ToList();
                // Each code is also passed as the shelf's notes; the sum counts only shelves
                // actually inserted, so codes the warehouse already has add nothing to the reply.
                return WmsTransaction(transaction => codes.Sum(code => WmsAddShelf(transaction, code, code, request.WarID))).ToString();
            }
            catch (Exception ex)
            {
                SetLog.NewError("CreateShelves", ex, ex.Message);
                return "0";
            }
        }

        /// <summary>The values of one code part (numbers or letters, from-to), left-padded with zeros to its width; null when unused.</summary>
        private static List<string> WmsCodeRange(string from, string to, int length)
        {
            // Example: "1" to "12" with length 2 gives 01 through 12; "A" to "C" with length 1
            // gives A, B, C; an empty To gives the single value of From.
            if (string.IsNullOrEmpty(from) || length <= 0) return null;
            if (string.IsNullOrEmpty(to)) to = from;
            // The range is numeric only when both ends parse as integers; otherwise just the first
            // character of each end counts, so "AB" to "AD" gives only "A".
            IEnumerable<string> values = int.TryParse(from, out int first) && int.TryParse(to, out int last)
                ? Enumerable.Range(first, Math.Max(0, last - first + 1)).Select(n => n.ToString())
                : Enumerable.Range(from[0], Math.Max(0, to[0] - from[0] + 1)).Select(c => ((char)c).ToString());
            // PadLeft never shortens: a value longer than the width, such as 123 with width 2,
            // stays as it is.
            return values.Select(v => v.PadLeft(length, '0')).ToList();
        }

        /// <summary>Adds an active shelf to the warehouse unless the warehouse has that code: 1 when added, else 0.</summary>
        private static int WmsAddShelf(SqlTransaction transaction, string code, string notes, string warId)
        {
            // Uniqueness is per warehouse, so the same code may exist under another WARID; when
            // the code is already there nothing is inserted and a result not above zero counts as
            // 0.
            return WmsExecute(transaction, "IF NOT EXISTS (SELECT 1 FROM SHELF WHERE CODE=@CODE AND WARID=@WARID) "
                + "INSERT INTO SHELF (CODE, NOTES, WARID, ACTIVE) VALUES (@CODE, @NOTES, @WARID, 1)",
                WmsParam("@CODE", code), WmsParam("@NOTES", notes), WmsParam("@WARID", warId)) > 0 ? 1 : 0;
        }

        public string PostCreateNewShelf(PostCreateNewShelfRequest request)
        {
            try
            {
                // Here "0" also covers a code the warehouse already has, not only a failure.
                return WmsTransaction(transaction => WmsAddShelf(transaction, request.Code, request.Description, request.WarID)).ToString();
            }
            catch (Exception ex)
            {
                SetLog.NewError("PostCreateNewShelf", ex, ex.Message);
                return "0";
            }
        }

        public string SearchAreas(string Code, string Notes, string BRWID, string USERNAME)
        {
            // The Notes filter searches DESCRIPTION, the text column of AREA.
            return WmsBrowse("SearchAreas", BRWID, USERNAME,
                "SELECT ID, CODE AS 'Κωδικός', DESCRIPTION AS 'Περιγραφή', ShelfPattern AS 'Μοτίβο Ραφιών', ACTIVE AS 'Ενεργή' FROM AREA",
                "SELECT ID FROM AREA WHERE (@Code IS NULL OR CODE LIKE '%' + @Code + '%') AND (@Notes IS NULL OR DESCRIPTION LIKE '%' + @Notes + '%')",
                new List<SqlParameter> { WmsParam("@Code", Code), WmsParam("@Notes", Notes) });
        }

        /// <summary>The area, its warehouses, its shelves (grouped by warehouse on the screen) and the stock on them.</summary>
        public string GetAreaDetails(string AreaID)
        {
            // Four result sets, named in the order of the array; links are listed only while
            // ACTIVE=1, and the last set is the stock on the area's shelves.
            return WmsQuery("GetAreaDetails", "SELECT * FROM AREA WHERE ID=@ID;"
                + "SELECT link.ID, war.ID AS WARID, war.CODE AS 'Κωδικός Αποθήκης', war.NOTES AS 'Αποθήκη' FROM LinkAreaWar link INNER JOIN WAR war ON war.ID = link.WARID WHERE link.AREAID=@ID AND link.ACTIVE=1;"
                + "SELECT shelf.ID, shelf.CODE AS 'Κωδικός Ραφιού', shelf.NOTES AS 'Περιγραφή Ραφιού', war.NOTES AS 'Αποθήκη' FROM SHELF shelf INNER JOIN WAR war ON war.ID = shelf.WARID WHERE shelf.AREAID=@ID;"
                + WmsStockSql("shelf.AREAID=@ID"),
                new[] { "AreaDetails", "Wars", "Shelves", "WST" }, WmsParam("@ID", AreaID));
        }

        public int SaveArea(string SetArea) => WmsSave("SaveArea", SetArea, "AREA");

        /// <summary>Creates the area and links it to the warehouses: "1", else "0".</summary>
        public string PostCreateNewArea(PostCreateNewAreaRequest request)
        {
            try
            {
                return WmsTransaction(transaction =>
                {
                    // OUTPUT INSERTED.ID hands back the new area's ID so the links below can use
                    // it within the same transaction.
                    object areaId = WmsScalar(transaction, "INSERT INTO AREA (CODE, DESCRIPTION, ACTIVE) OUTPUT INSERTED.ID VALUES (@CODE, @DESCRIPTION, 1)",
                        WmsParam("@CODE", request.Code), WmsParam("@DESCRIPTION", request.Description));
                    // Warehouse IDs come comma-separated; a null or empty list creates the area
                    // with no links.
                    foreach (string warId in WmsIds(request.WarIDs))
                        WmsLinkAreaWar(transaction, areaId, warId);
                    return "1";
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError("PostCreateNewArea", ex, ex.Message);
                return "0";
            }
        }

        public string PostAddAreaToWarehouse(PostAddAreaToWarehouseRequest request)
        {
            // Each area ID is paired with the one warehouse as [area, warehouse], the order
            // WmsLinkAreas reads.
            return WmsLinkAreas("PostAddAreaToWarehouse", WmsIds(request.AreaIDs).Select(area => new[] { area, request.WarID }));
        }

        public string PostAddWarehouseToArea(PostAddWarehouseToAreaRequest request)
        {
            // Same pairing as above, with the one area first and each warehouse second.
            return WmsLinkAreas("PostAddWarehouseToArea", WmsIds(request.WarIDs).Select(war => new[] { request.AreaID, war }));
        }

        private static IEnumerable<string> WmsIds(string ids)
        {
            // Example: " 3, ,7 " gives 3 and 7; null gives an empty list, so the linking callers
            // do nothing and still answer "1".
            return (ids ?? "").Split(',').Select(x => x.Trim()).Where(x => x.Length > 0).ToList();
        }

        /// <summary>Links each (area, warehouse) pair: "1", else "0".</summary>
        private static string WmsLinkAreas(string route, IEnumerable<string[]> pairs)
        {
            try
            {
                return WmsTransaction(transaction =>
                {
                    // pairs is enumerated here, so every link of one call uses this one
                    // transaction.
                    foreach (string[] pair in pairs)
                        WmsLinkAreaWar(transaction, pair[0], pair[1]);
                    return "1";
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError(route, ex, ex.Message);
                return "0";
            }
        }

        /// <summary>An active LinkAreaWar row for the area and warehouse (an inactive one is made active again).</summary>
        private static void WmsLinkAreaWar(SqlTransaction transaction, object areaId, string warId)
        {
            // @@ROWCOUNT reads the UPDATE just before it, so the INSERT runs only when the pair
            // has no link row at all, active or not; an existing row is switched back on instead
            // of a second one being added.
            WmsExecute(transaction, "UPDATE LinkAreaWar SET ACTIVE=1 WHERE AREAID=@AREAID AND WARID=@WARID; "
                + "IF @@ROWCOUNT = 0 INSERT INTO LinkAreaWar (AREAID, WARID, ACTIVE) VALUES (@AREAID, @WARID, 1)",
                WmsParam("@AREAID", areaId), WmsParam("@WARID", warId));
        }

        /// <summary>The warehouse, its areas and its shelves.</summary>
        public string GetWarDetails(string WarID)
        {
            // Shelves join AREA with a LEFT JOIN, so shelves without an area still appear, with an
            // empty area code.
            return WmsQuery("GetWarDetails", "SELECT * FROM WAR WHERE ID=@ID;"
                + "SELECT link.ID, area.ID AS AREAID, area.CODE AS 'Κωδικός Περιοχής', area.DESCRIPTION AS 'Περιοχή' FROM LinkAreaWar link INNER JOIN AREA area ON area.ID = link.AREAID WHERE link.WARID=@ID AND link.ACTIVE=1;"
                + "SELECT shelf.ID, shelf.CODE AS 'Κωδικός Ραφιού', shelf.NOTES AS 'Περιγραφή Ραφιού', area.CODE AS 'Περιοχή', shelf.ACTIVE AS 'Ενεργό' FROM SHELF shelf LEFT JOIN AREA area ON area.ID = shelf.AREAID WHERE shelf.WARID=@ID",
                new[] { "WarDetails", "Areas", "Shelves" }, WmsParam("@ID", WarID));
        }

        public int SaveWarehouse(string SetWarehouse) => WmsSave("SaveWarehouse", SetWarehouse, "WAR");

        /// <summary>
        /// Starts linking every item to the area of its default shelf (else of the shelf holding most of it) and tells
        /// the user when done; 1 when started.
        /// </summary>
        public int LinkItemsToAreas(string UserName)
        {
            // The work runs on a background task, so the reply 1 only means it was started; the
            // outcome reaches the user as a notification, and an error is also logged.
            Task.Run(() =>
            {
                try
                {
                    // CROSS APPLY picks one area per item, preferring its default placement and
                    // then the placement with the largest balance. Items with no placement on a
                    // shelf that has an area get no row and keep their AREAID. linked is what
                    // WmsExecute returns for the whole update.
                    int linked = WmsTransaction(transaction => WmsExecute(transaction,
                        "UPDATE sto SET AREAID = x.AREAID FROM STO sto CROSS APPLY (SELECT TOP 1 shelf.AREAID FROM WSTO wsto INNER JOIN SHELF shelf ON shelf.ID = wsto.SHELFID "
                        + "WHERE wsto.STOID = sto.ID AND shelf.AREAID IS NOT NULL ORDER BY ISNULL(wsto.ISDEFAULT, 0) DESC, "
                        + "(SELECT ISNULL(SUM(wst.IDEBIT - wst.ICREDIT), 0) FROM WST wst WHERE wst.WSTOID = wsto.ID) DESC) x"));
                    SetNotification.NewNotificationForUser("WMS", UserName, "Η αντιστοίχιση ειδών σε περιοχές ολοκληρώθηκε (" + linked + " είδη).", null);
                }
                catch (Exception ex)
                {
                    SetLog.NewError("LinkItemsToAreas", ex, ex.Message);
                    SetNotification.NewNotificationForUser("WMS", UserName, "Η αντιστοίχιση ειδών σε περιοχές απέτυχε: " + ex.Message, null);
                }
            });
            return 1;
        }

        /// <summary>
        /// mode 1: the shelf becomes the item's default shelf in the warehouse (placing the item there if needed);
        /// mode 0: the item has no default shelf there. "OK", else the reason.
        /// </summary>
        public string PostDefaultShelfItem(PostDefaultShelfItemRequest request)
        {
            try
            {
                return WmsTransaction(transaction =>
                {
                    // Clearing first, over every placement of the item on this warehouse's
                    // shelves, means mode 1 moves the default rather than adding a second one.
                    WmsExecute(transaction, "UPDATE wsto SET ISDEFAULT=0 FROM WSTO wsto INNER JOIN SHELF shelf ON shelf.ID = wsto.SHELFID WHERE wsto.STOID=@STOID AND shelf.WARID=@WARID",
                        WmsParam("@STOID", request.StoID), WmsParam("@WARID", request.WarID));
                    // Only the loose placement (PALLETID IS NULL) is marked; when there is none a
                    // new WSTO row is inserted, so setting a default can also place the item on
                    // the shelf.
                    if (request.mode == 1)
                        WmsExecute(transaction, "UPDATE WSTO SET ISDEFAULT=1 WHERE STOID=@STOID AND SHELFID=@SHELFID AND PALLETID IS NULL; "
                            + "IF @@ROWCOUNT = 0 INSERT INTO WSTO (STOID, SHELFID, ISDEFAULT) VALUES (@STOID, @SHELFID, 1)",
                            WmsParam("@STOID", request.StoID), WmsParam("@SHELFID", request.ShelfID));
                    return "OK";
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError("PostDefaultShelfItem", ex, ex.Message);
                // The caller gets the exception text rather than "0", so any reply other than "OK"
                // is a message to show.
                return ex.Message;
            }
        }

        /// <summary>Takes the item off the shelf (WSTO and its empty stock rows) when it has no stock there and no document uses it.</summary>
        public string PostRemoveShelfItem(string WStoID)
        {
            try
            {
                return WmsTransaction(transaction =>
                {
                    var id = WmsParam("@ID", WStoID);
                    // Any non-zero balance, positive or negative, blocks removal and is quoted in
                    // the reply.
                    decimal balance = Convert.ToDecimal(WmsScalar(transaction, "SELECT ISNULL(SUM(IDEBIT - ICREDIT), 0) FROM WST WHERE WSTOID=@ID", id));
                    if (balance != 0) return "Το είδος έχει υπόλοιπο " + balance + " στο ράφι!";
                    // A placement used by any document line through WSTOID or WSTOID2 is kept.
                    if (Convert.ToInt32(WmsScalar(transaction, "SELECT COUNT(*) FROM WDOD WHERE WSTOID=@ID OR WSTOID2=@ID", WmsParam("@ID", WStoID))) > 0)
                        return "Το ράφι του είδους υπάρχει σε παραστατικά!";
                    // Stock rows are deleted before the placement so no WST row is left pointing
                    // at a removed WSTO; by the check above their balance sums to zero.
                    WmsExecute(transaction, "DELETE FROM WST WHERE WSTOID=@ID; DELETE FROM WSTO WHERE ID=@ID", WmsParam("@ID", WStoID));
                    return "OK";
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError("PostRemoveShelfItem", ex, ex.Message);
                return ex.Message;
            }
        }

        /// <summary>
        /// Replies with whatever SharedUpdate returns; only the item's CODE and NOTES change.
        /// </summary>
        public int PostUpdateItemCodeAndDescr(PostUpdateItemCodeAndDescrRequest request)
            => SharedUpdate("PostUpdateItemCodeAndDescr", "UPDATE STO SET CODE=@CODE, NOTES=@NOTES WHERE ID=@ID",
                WmsParam("@CODE", request.Code), WmsParam("@NOTES", request.Descr), WmsParam("@ID", request.StoID));

        public string SearchHistoryItem(string BRWID, string USERNAME, string ItemID, string DateFrom, string DateTo)
        {
            // The filter on document lines is the only part that differs from the lot, serial
            // number and pallet history endpoints.
            return WmsHistory("SearchHistoryItem", BRWID, USERNAME, "wdod.STOID=@ID", ItemID, DateFrom, DateTo);
        }

        /// <summary>
        /// The sets (SETSTO) with how many of each the warehouse's stock of the components makes, and the components
        /// with their quantity per set and stock, as the set arrangement screen reads them.
        /// </summary>
        public string GetSetKitArragment(string WarID)
        {
            // Stock per item, summed over all its placements on shelves of the given warehouse.
            const string stock = "(SELECT wsto.STOID, SUM(wst.IDEBIT - wst.ICREDIT) AS Balance FROM WST wst INNER JOIN WSTO wsto ON wsto.ID = wst.WSTOID "
                + "INNER JOIN SHELF shelf ON shelf.ID = wsto.SHELFID WHERE shelf.WARID=@WARID GROUP BY wsto.STOID)";
            // Sets that can be built are the smallest floor(balance / quantity) over the active
            // components. Example: components needing 2 and 3 with balances 7 and 9 give 3 and 3,
            // so 3; a balance of 2 on the second gives 0. NULLIF turns a zero quantity into NULL,
            // which MIN skips, and a zero, negative or NULL result becomes 0.
            const string sets = "CAST(CASE WHEN MIN(FLOOR(ISNULL(b.Balance, 0) / NULLIF(ss.QUANTITY, 0))) > 0 THEN MIN(FLOOR(ISNULL(b.Balance, 0) / NULLIF(ss.QUANTITY, 0))) ELSE 0 END AS int)";
            // MaxBalance and FinalBalance start out equal; the second result set lists each
            // component with its quantity per set and the same warehouse balance.
            return WmsQuery("GetSetKitArragment",
                "SELECT s.ID AS SETID, s.CODE AS SETCODE, s.NOTES AS SETNOTES, " + sets + " AS MaxBalance, " + sets + " AS FinalBalance "
                + "FROM SETSTO ss INNER JOIN STO s ON s.ID = ss.SETID LEFT JOIN " + stock + " b ON b.STOID = ss.STOID WHERE ss.ACTIVE=1 GROUP BY s.ID, s.CODE, s.NOTES;"
                + "SELECT ss.SETID, ss.STOID, c.CODE AS STOCODE, c.NOTES AS STONOTES, ss.QUANTITY AS Quantity, ISNULL(b.Balance, 0) AS Balance "
                + "FROM SETSTO ss INNER JOIN STO c ON c.ID = ss.STOID LEFT JOIN " + stock + " b ON b.STOID = ss.STOID WHERE ss.ACTIVE=1",
                new[] { "Sets", "Components" }, WmsParam("@WARID", WarID));
        }
    }
}
