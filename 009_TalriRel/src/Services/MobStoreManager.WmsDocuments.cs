/*
 * Serves the WMS document screens: it searches WDOC documents and reads their lines, assigns,
 * cancels, deletes and marks documents, saves inventory commands and runs their steps. Most
 * methods build parameterised SQL and hand it to the shared Wms helpers. Writes that touch several
 * rows run inside WmsTransaction, and the method answers whatever the lambda returns. Cancel,
 * delete and the inventory booking steps gather the affected stock lines inside the transaction
 * and pass them to WmsUpdateStock only after it returns. CheckForCancelWMSInvoice and
 * CheckForDeleteWMSInvoice are read-only gates that share WmsDocument with the actions they
 * precede.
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
    /// <summary>
    /// Body of EpikairopoiisiWMSInvoice. The method compares Mode with 1, so any value other than
    /// 1, not only 0, clears the mark.
    /// </summary>
    [DataContract]
    public class EpikairopoiisiWMSInvoiceRequest
    {
        [DataMember] public string ID { get; set; }
        /// <summary>1 marks the document as updated (επικαιροποιημένο), 0 takes the mark off.</summary>
        [DataMember] public int Mode { get; set; }
    }

    /// <summary>Body of ActionInventoryCommand; the dates are the client's MM/dd/yy text.</summary>
    [DataContract]
    public class ActionInventoryCommandRequest
    {
        /// <summary>
        /// Selects the step in ActionInventoryCommand. Values 0 to 5 are handled, and any other
        /// value answers an unknown-action message.
        /// </summary>
        [DataMember] public int mode { get; set; }
        /// <summary>
        /// Parsed with long.Parse, so text that is not a number throws and the caller gets the
        /// exception message. The number also forms part of the snapshot table name.
        /// </summary>
        [DataMember] public string WARID { get; set; }
        /// <summary>
        /// Also names the snapshot table, so every step of one command must send the same start
        /// date to reach the table that step 0 created.
        /// </summary>
        [DataMember] public string datefrom { get; set; }
        [DataMember] public string dateto { get; set; }
        /// <summary>
        /// Identifies the InvCom row. "WDOCID:" plus this value tags the documents that step 3
        /// books and step 4 looks for.
        /// </summary>
        [DataMember] public string InvID { get; set; }
        /// <summary>
        /// Recorded as the creating or updating user, and receives the notification from step 1.
        /// </summary>
        [DataMember] public string UserName { get; set; }
    }

    /// <summary>WMS documents (WDOC, WDOD) and inventory commands (InvCom).</summary>
    public partial class MobStoreManager
    {
        /// <summary>The documents the filters select (each empty filter ignored; the ID lists comma-separated).</summary>
        public string SearchInvoices(string DotIDs, string CusName, string CusCode, string CusAFM, string SupName, string SupCode, string SupAFM, string DateFrom, string DateTo, string WarIDs, string War2IDs, string WDOCID, string BOCODE, string BRWID, string USERNAME)
        {
            try
            {
                // The WHERE text tests each of these parameters with "IS NULL OR", so a filter
                // whose parameter is NULL drops out of the search. The dates pass through WmsDate
                // before they become parameters.
                var parameters = new List<SqlParameter>
                {
                    WmsParam("@CusName", CusName), WmsParam("@CusCode", CusCode), WmsParam("@CusAFM", CusAFM), WmsParam("@SupName", SupName),
                    WmsParam("@SupCode", SupCode), WmsParam("@SupAFM", SupAFM), new SqlParameter("@DateFrom", WmsDate(DateFrom)), new SqlParameter("@DateTo", WmsDate(DateTo)),
                    WmsParam("@WDOCID", WDOCID), WmsParam("@BOCODE", BOCODE)
                };
                // Selects only IDs of documents that are not deleted. Text filters match anywhere
                // in the field, so CusName "ab" matches "Zabc". Date bounds are inclusive, and
                // WDOCID is compared as text for an exact match.
                string filter = "SELECT wdoc.ID FROM WDOC wdoc LEFT JOIN CUS cus ON cus.ID = wdoc.CUSID LEFT JOIN MBSupplier sup ON sup.ID = wdoc.MBSupplierID WHERE wdoc.DELETED = 0 "
                    + "AND (@CusName IS NULL OR cus.NAME LIKE '%' + @CusName + '%') AND (@CusCode IS NULL OR cus.CODE LIKE '%' + @CusCode + '%') "
                    + "AND (@CusAFM IS NULL OR cus.TAXCODE LIKE '%' + @CusAFM + '%') AND (@SupName IS NULL OR sup.NAME LIKE '%' + @SupName + '%') "
                    + "AND (@SupCode IS NULL OR sup.CODE LIKE '%' + @SupCode + '%') AND (@SupAFM IS NULL OR sup.TaxCode LIKE '%' + @SupAFM + '%') "
                    + "AND (@DateFrom IS NULL OR wdoc.CDATE >= @DateFrom) AND (@DateTo IS NULL OR wdoc.CDATE <= @DateTo) "
                    + "AND (@WDOCID IS NULL OR CONVERT(nvarchar(50), wdoc.ID) = @WDOCID) AND (@BOCODE IS NULL OR wdoc.BOCODE LIKE '%' + @BOCODE + '%')";
                // The ID lists are optional. WmsInList receives the same parameter list that the
                // fixed filters use, and the three lists get different prefixes ("Dot", "War",
                // "WarB").
                if (!string.IsNullOrWhiteSpace(DotIDs)) filter += " AND wdoc.WDOTID IN (" + WmsInList(parameters, "Dot", DotIDs) + ")";
                if (!string.IsNullOrWhiteSpace(WarIDs)) filter += " AND wdoc.WARID IN (" + WmsInList(parameters, "War", WarIDs) + ")";
                if (!string.IsNullOrWhiteSpace(War2IDs)) filter += " AND wdoc.WARID2 IN (" + WmsInList(parameters, "WarB", War2IDs) + ")";
                // WmsBrowse gets the display query and the ID filter separately, together with
                // BRWID and USERNAME. The Greek aliases are the screen's column headers, and LEFT
                // JOINs keep documents that lack a customer, supplier or second warehouse.
                return WmsBrowse("SearchInvoices", BRWID, USERNAME,
                    "SELECT wdoc.ID, wdoc.WDOTID, wdot.CODE AS 'Κωδικός Παραστατικού', wdot.NOTES AS 'Παραστατικό', wser.CODE AS 'Σειρά', wdoc.WSERNUMBER AS 'Αριθμός', "
                    + "wdoc.CDATE AS 'Ημερομηνία Παραστατικού', cus.CODE AS 'Κωδικός Πελάτη', cus.NAME AS 'Όνομα Πελάτη', sup.CODE AS 'Κωδικός Προμηθευτή', sup.NAME AS 'Όνομα Προμηθευτή', "
                    + "w.CODE AS 'Κωδικός Αποθήκης', w.NOTES AS 'Αποθήκη', w2.CODE AS 'Κωδικός Αποθήκης 2', w2.NOTES AS 'Αποθήκη 2', wdoc.BOCODE AS 'Παραστατικό ERP', "
                    + "wdoc.STATUS, wdoc.SENT, wdoc.NOTES, wdoc.CreatedUsername AS 'Δημιουργήθηκε Από' FROM WDOC wdoc LEFT JOIN WDOT wdot ON wdot.ID = wdoc.WDOTID "
                    + "LEFT JOIN WSER wser ON wser.ID = wdoc.WSERID LEFT JOIN CUS cus ON cus.ID = wdoc.CUSID LEFT JOIN MBSupplier sup ON sup.ID = wdoc.MBSupplierID "
                    + "LEFT JOIN WAR w ON w.ID = wdoc.WARID LEFT JOIN WAR w2 ON w2.ID = wdoc.WARID2",
                    filter, parameters);
            }
            catch (Exception ex)
            {
                // Failures are logged and answered with null, which the caller can tell apart from
                // a result.
                SetLog.NewError("SearchInvoices", ex, ex.Message);
                return null;
            }
        }

        /// <summary>The document's lines with their item, shelves, lot, serial number and set, as the document screens read them.</summary>
        public string GetWMSInvoiceLines(string DOCID)
        {
            // Balance is the sum of IDEBIT minus ICREDIT over WST for the line's WSTOID, and 0
            // when there are no movements. For example, movements 10/0 and 0/3 give 7. The INNER
            // JOIN to STO drops lines whose item is missing; shelf, lot, serial number and set
            // joins leave NULLs. Rows come ordered by line ID in a table named WMSInvoiceLines.
            return WmsQuery("GetWMSInvoiceLines",
                "SELECT wdod.ID, wdod.ParentDODID, wdod.WSTOID, wdod.WSTOID2, (SELECT ISNULL(SUM(wst.IDEBIT - wst.ICREDIT), 0) FROM WST wst WHERE wst.WSTOID = wdod.WSTOID) AS Balance, "
                + "uni.NAME AS UNINAME, uni2.NAME AS UNINAME2, sto.ID AS ID_ΕΙΔΟΥΣ, sto.CODE AS ΚΩΔΙΚΟΣ_ΕΙΔΟΥΣ, sto.NOTES AS ΕΙΔΟΣ, "
                + "sto.ACTIVE AS ΕΝΕΡΓΟΣ_ΚΩΔΙΚΟΣ, shelf.ID AS ID_ΡΑΦΙΟΥ, shelf.CODE AS ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ, "
                + "shelf2.ID AS ID_ΡΑΦΙΟΥ2, shelf2.CODE AS ΚΩΔΙΚΟΣ_ΡΑΦΙΟΥ2, wsto.PALLETID, wsto2.PALLETID AS PALLETID2, wdod.ITEMS AS ΠΟΣΟΤΗΤΑ, wdod.ITEMSB AS ΠΟΣΟΤΗΤΑ_B, "
                + "wdod.PITEMS, wdod.PITEMSB, wdod.PRICE AS ΤΙΜΗ, wdod.DISCOUNT_A AS ΕΚΠΤΩΣΗ_Α, wdod.DISCOUNT AS ΕΚΠΤΩΣΗ, wdod.NOTES, wdod.NOTES2, wdod.CDATE, "
                + "wdod.LOTID AS LotID, lot.CODE AS LotCode, wdod.SNID, sn.CODE AS SNCode, wdod.SETID AS SetID, st.CODE AS SetCode, st.NOTES AS SetNotes, "
                + "wdod.STRING0 AS String0, wdod.STRING1 AS String1, wdod.STRING2 AS String2, wdod.NUMBER0 AS Number0, wdod.NUMBER1 AS Number1, wdod.NUMBER2 AS Number2, "
                + "wdod.DATE0 AS Date0, wdod.DATE1 AS Date1, wdod.DATE2 AS Date2, wdod.BOOL0 AS bool0, wdod.BOOL1 AS bool1, wdod.BOOL2 AS bool2, wdod.isRejected, "
                + "ISNULL(wdod.LOCKUSERCOUNT, 0) AS LOCKUSERCOUNT, sto.ISLOTTRACKING AS isLotTracking, sto.ISSNTracking AS isSNTracking, sto.PPEHID, nature.Identifier AS ItemNature "
                + "FROM WDOD wdod INNER JOIN STO sto ON sto.ID = wdod.STOID LEFT JOIN UNI uni ON uni.ID = sto.UNIID LEFT JOIN UNI uni2 ON uni2.ID = sto.UNIBID "
                + "LEFT JOIN WSTO wsto ON wsto.ID = wdod.WSTOID LEFT JOIN SHELF shelf ON shelf.ID = wsto.SHELFID LEFT JOIN WSTO wsto2 ON wsto2.ID = wdod.WSTOID2 "
                + "LEFT JOIN SHELF shelf2 ON shelf2.ID = wsto2.SHELFID LEFT JOIN LOT lot ON lot.ID = wdod.LOTID LEFT JOIN SerialNumber sn ON sn.ID = wdod.SNID "
                + "LEFT JOIN STO st ON st.ID = wdod.SETID LEFT JOIN ItemNature nature ON nature.ID = sto.ItemNatureID WHERE wdod.WDOCID=@ID AND wdod.DELETED = 0 ORDER BY wdod.ID",
                new[] { "WMSInvoiceLines" }, WmsParam("@ID", DOCID));
        }

        /// <summary>Assigns the documents to the user (WDOC.MBUSERID): 1, else 0.</summary>
        public int AssignInvoicesToUser(string IDs, string UserID)
        {
            // @UserID goes into the list first, and WmsInList then adds the ID parameters to the
            // same list.
            var parameters = new List<SqlParameter> { WmsParam("@UserID", UserID) };
            string ids = WmsInList(parameters, "ID", IDs);
            return SharedUpdate("AssignInvoicesToUser", "UPDATE WDOC SET MBUSERID=@UserID WHERE ID IN (" + ids + ")", parameters.ToArray());
        }

        /// <summary>The document and its type's cancel settings, or null when it is missing or deleted.</summary>
        private static DataRow WmsDocument(string id)
        {
            // Children counts the living documents whose PDOCID points at this one. The LEFT JOIN
            // leaves the cancel settings NULL when the type row is missing.
            DataTable doc = WmsFill("SELECT wdoc.ID, wdoc.WDOTID, wdoc.WARID, wdoc.NOTES, wdoc.SENT, wdoc.BOID, wdoc.Origin, wdot.isCancelAllowed, wdot.CancelWDOTID, "
                + "(SELECT COUNT(*) FROM WDOC c WHERE c.PDOCID = wdoc.ID AND c.DELETED = 0) AS Children FROM WDOC wdoc LEFT JOIN WDOT wdot ON wdot.ID = wdoc.WDOTID "
                + "WHERE wdoc.ID=@ID AND wdoc.DELETED = 0", new[] { "WDOC" }, new[] { WmsParam("@ID", id) }).Tables[0];
            // The WHERE clause already excludes deleted documents, so null covers both missing and
            // deleted ones, and every caller tests for it first.
            return doc.Rows.Count == 0 ? null : doc.Rows[0];
        }

        /// <summary>"OK" when the document's type allows cancelling, names its cancel type and nothing follows from the document.</summary>
        public string CheckForCancelWMSInvoice(string ID)
        {
            try
            {
                DataRow doc = WmsDocument(ID);
                if (doc == null) return "Το παραστατικό δεν βρέθηκε!";
                // The checks run in order and the first failure's message is answered. Anything
                // but a true bool, including NULL from a missing type, refuses cancelling.
                if (!(WmsConvert(doc["isCancelAllowed"], typeof(bool)) is bool allowed && allowed)) return "Ο τύπος του παραστατικού δεν επιτρέπει ακύρωση!";
                if (WmsNoId(doc["CancelWDOTID"])) return "Δεν έχει οριστεί τύπος ακύρωσης για τον τύπο του παραστατικού!";
                // Any living child refuses, whatever its type.
                if (Convert.ToInt32(doc["Children"]) > 0) return "Υπάρχουν παραστατικά που προέρχονται από αυτό (ή έχει ήδη ακυρωθεί)!";
                return "OK";
            }
            catch (Exception ex)
            {
                SetLog.NewError("CheckForCancelWMSInvoice", ex, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Cancels the document with a document of its type's cancel type that follows from it, with the same header
        /// and lines, booked into stock by the cancel type: 1, else 0.
        /// </summary>
        public int CancelWMSInvoice(WmsIdUserRequest request)
        {
            try
            {
                DataRow doc = WmsDocument(request.ID);
                // Only a missing document or missing cancel type stops this method. The allowed
                // flag and the children count are tested by CheckForCancelWMSInvoice.
                if (doc == null || WmsNoId(doc["CancelWDOTID"])) return 0;
                DataTable lines = null;
                // The lambda returns the new ID. The new lines reach the code after the
                // transaction through the captured variable.
                WmsTransaction(transaction =>
                {
                    // The new document takes the cancel type, the original warehouse and notes,
                    // and the original ID as its last argument.
                    object id = WmsNewDoc(transaction, doc["CancelWDOTID"], doc["WARID"], doc["NOTES"] as string, request.UserName, null, request.ID);
                    // The header fields are copied through a self-join on WDOC. Only living source
                    // lines are copied, with a new CDATE, DELETED 0 and the same quantities. The
                    // stock direction comes from the cancel type passed to WmsUpdateStock.
                    WmsExecute(transaction, "UPDATE n SET CUSID = o.CUSID, ADRID = o.ADRID, MBSupplierID = o.MBSupplierID, MBSupplierSiteID = o.MBSupplierSiteID, SLMID = o.SLMID, "
                        + "WARID2 = o.WARID2 FROM WDOC n INNER JOIN WDOC o ON o.ID = @ID WHERE n.ID = @NEW;"
                        + "INSERT INTO WDOD (WDOCID, STOID, WSTOID, WSTOID2, ITEMS, ITEMSB, PRICE, DISCOUNT_A, DISCOUNT, FPA, LOTID, SNID, SETID, WARID, NOTES, DELETED, CDATE) "
                        + "SELECT @NEW, STOID, WSTOID, WSTOID2, ITEMS, ITEMSB, PRICE, DISCOUNT_A, DISCOUNT, FPA, LOTID, SNID, SETID, WARID, NOTES, 0, GETDATE() FROM WDOD WHERE WDOCID = @ID AND DELETED = 0",
                        WmsParam("@ID", request.ID), WmsParam("@NEW", id));
                    // Reads the new lines back in the column shape WmsUpdateStock takes: WSTOID,
                    // WSTOID2, ITEMS, LOTID, SNID.
                    lines = WmsTable(transaction, "SELECT WSTOID, WSTOID2, ITEMS, LOTID, SNID FROM WDOD WHERE WDOCID = @NEW", WmsParam("@NEW", id));
                    return id;
                });
                // Stock is updated after the transaction returns, with the original warehouse and
                // the cancel type.
                WmsUpdateStock(lines, doc["WARID"], doc["CancelWDOTID"]);
                return 1;
            }
            catch (Exception ex)
            {
                // Exceptions from any step, including WmsUpdateStock after the transaction, land
                // here and answer 0.
                SetLog.NewError("CancelWMSInvoice", ex, ex.Message);
                return 0;
            }
        }

        /// <summary>"OK" unless nothing follows from the document and the WMS has not sent it to the back office.</summary>
        public string CheckForDeleteWMSInvoice(string ID)
        {
            try
            {
                DataRow doc = WmsDocument(ID);
                if (doc == null) return "Το παραστατικό δεν βρέθηκε!";
                if (Convert.ToInt32(doc["Children"]) > 0) return "Υπάρχουν παραστατικά που προέρχονται από αυτό!";
                // Refuses only when SENT is true, BOID is set and Origin is empty. A sent document
                // with an Origin can still be deleted.
                if (WmsConvert(doc["SENT"], typeof(bool)) is bool sent && sent && !WmsNoId(doc["BOID"]) && WmsNoId(doc["Origin"]))
                    return "Το παραστατικό έχει σταλεί στο ERP!";
                return "OK";
            }
            catch (Exception ex)
            {
                SetLog.NewError("CheckForDeleteWMSInvoice", ex, ex.Message);
                return null;
            }
        }

        /// <summary>Deletes the document and its lines and takes its lines back out of stock: 1, else 0.</summary>
        public int DeleteWMSInvoice(WmsIdUserRequest request)
        {
            try
            {
                DataRow doc = WmsDocument(request.ID);
                // The checks of CheckForDeleteWMSInvoice are not repeated here; only a missing
                // document stops the delete.
                if (doc == null) return 0;
                DataTable lines = WmsTransaction(transaction =>
                {
                    // The lines are read before they are marked deleted, because this query skips
                    // deleted lines. ITEMS is negated, so a line of 5 gives -5 and WmsUpdateStock
                    // with the document's own type undoes its booking.
                    DataTable reverse = WmsTable(transaction, "SELECT WSTOID, WSTOID2, -ITEMS AS ITEMS, LOTID, SNID FROM WDOD WHERE WDOCID = @ID AND DELETED = 0", WmsParam("@ID", request.ID));
                    WmsExecute(transaction, "UPDATE WDOC SET DELETED = 1, UpdatedUsername = @User WHERE ID = @ID; UPDATE WDOD SET DELETED = 1 WHERE WDOCID = @ID",
                        WmsParam("@User", request.UserName), WmsParam("@ID", request.ID));
                    return reverse;
                });
                // Runs after the transaction, with the document's own warehouse and type.
                WmsUpdateStock(lines, doc["WARID"], doc["WDOTID"]);
                return 1;
            }
            catch (Exception ex)
            {
                SetLog.NewError("DeleteWMSInvoice", ex, ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Mode 1 becomes true and any other value false. The answer is whatever SharedUpdate
        /// returns.
        /// </summary>
        public int EpikairopoiisiWMSInvoice(EpikairopoiisiWMSInvoiceRequest request)
            => SharedUpdate("EpikairopoiisiWMSInvoice", "UPDATE WDOC SET IsEpikairopoiimeno = @Mode WHERE ID = @ID", new SqlParameter("@Mode", request.Mode == 1), WmsParam("@ID", request.ID));

        /// <summary>Saves the inventory command (InvCom) and answers its ID, 0 on failure.</summary>
        public int SaveInventoryCommand(string data)
        {
            try
            {
                // An empty data set answers 0 without touching the database. Only the first row of
                // the first table is saved, and WmsSaveRow's result is converted to the ID.
                DataSet set = WmsDataSet(data);
                return set.Tables.Count == 0 || set.Tables[0].Rows.Count == 0 ? 0
                    : Convert.ToInt32(WmsTransaction(transaction => WmsSaveRow(transaction, "InvCom", set.Tables[0].Rows[0])));
            }
            catch (Exception ex)
            {
                SetLog.NewError("SaveInventoryCommand", ex, ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// The steps of an inventory command on its warehouse: 0 takes the stock snapshot (table EA_&lt;warehouse&gt;_&lt;MMddyy&gt;
        /// as the screen reads it), 1 commits the counts (in the background, the user is notified), 2 takes that back,
        /// 3 books the differences of the counts from the snapshot in a positive and a negative inventory document,
        /// 4 deletes those documents, 5 deletes the command and its snapshot. "#OK", else the reason.
        /// </summary>
        public string ActionInventoryCommand(ActionInventoryCommandRequest request)
        {
            try
            {
                // warId and start form the snapshot name. For example, warehouse 12 gives
                // dbo.EA_12_ followed by six digits of month, day and year.
                long warId = long.Parse(request.WARID);
                // Unboxing throws unless WmsDate yields a DateTime, and the exception message is
                // then answered.
                var start = (DateTime)WmsDate(request.datefrom);
                string snapshot = "dbo.EA_" + warId + "_" + start.ToString("MMddyy");
                // p builds a new parameter array on each call, because an SqlParameter cannot
                // belong to two commands' parameter collections at once.
                Func<SqlParameter[]> p = () => new[] { new SqlParameter("@WARID", warId), new SqlParameter("@From", start), new SqlParameter("@To", WmsDate(request.dateto)),
                    WmsParam("@InvID", request.InvID), WmsParam("@User", request.UserName), WmsParam("@Notes", "WDOCID:" + request.InvID) };
                // Counted quantity per stock position, lot and serial number, summed over the
                // warehouse's living documents of the CircularInventoryDot type between @From and
                // @To inclusive. Step 3 uses it as a derived table.
                const string counts = "(SELECT wdod.WSTOID, wdod.LOTID, wdod.SNID, SUM(wdod.ITEMS) AS Counted FROM WDOD wdod INNER JOIN WDOC wdoc ON wdoc.ID = wdod.WDOCID "
                    + "WHERE wdoc.DELETED = 0 AND wdod.DELETED = 0 AND wdoc.WARID = @WARID AND wdoc.CDATE >= @From AND wdoc.CDATE <= @To "
                    + "AND wdoc.WDOTID = (SELECT TOP 1 Value1 FROM MBDevGenSettings WHERE Name = 'CircularInventoryDot') GROUP BY wdod.WSTOID, wdod.LOTID, wdod.SNID)";
                // The shared UPDATE target of steps 1 and 2, which set or clear the mark on the
                // same counting documents.
                const string inventories = "WDOC SET IsEpikairopoiimeno = @Mark WHERE DELETED = 0 AND WARID = @WARID AND CDATE >= @From AND CDATE <= @To "
                    + "AND WDOTID = (SELECT TOP 1 Value1 FROM MBDevGenSettings WHERE Name = 'CircularInventoryDot')";
                switch (request.mode)
                {
                    case 0:
                        return WmsTransaction(t =>
                        {
                            // A non-null OBJECT_ID means the snapshot already exists, and step 0
                            // then refuses to run again.
                            if (WmsScalar(t, "SELECT OBJECT_ID(@Name)", new SqlParameter("@Name", snapshot)) != DBNull.Value) return "Η εντολή έχει ήδη αρχικοποιηθεί!";
                            // SELECT INTO creates the snapshot from every WST row on the
                            // warehouse's shelves, adding zeroed DEBIT_BF and CREDIT_BF columns
                            // that step 3 adds to the balance.
                            WmsExecute(t, "SELECT wst.WSTOID, wst.LOTID, wst.SNID, wst.IDEBIT, wst.ICREDIT, CAST(0 AS decimal(18,5)) AS DEBIT_BF, CAST(0 AS decimal(18,5)) AS CREDIT_BF "
                                + "INTO " + snapshot + " FROM WST wst INNER JOIN WSTO wsto ON wsto.ID = wst.WSTOID INNER JOIN SHELF shelf ON shelf.ID = wsto.SHELFID WHERE shelf.WARID = @WARID", p());
                            return "#OK";
                        });
                    case 1:
                        // Runs on a background task and answers "#OK" at once. The user learns the
                        // outcome only from the notification, and failures are also logged.
                        Task.Run(() =>
                        {
                            try
                            {
                                WmsTransaction(t => WmsExecute(t, "UPDATE " + inventories + "; UPDATE InvCom SET COMMIT_INVENTORIES = 1 WHERE ID = @InvID",
                                    p().Concat(new[] { new SqlParameter("@Mark", true) }).ToArray()));
                                SetNotification.NewNotificationForUser("WMS", request.UserName, "Οι καταγραφές της εντολής απογραφής " + request.InvID + " οριστικοποιήθηκαν.", request.InvID);
                            }
                            catch (Exception ex)
                            {
                                SetLog.NewError("ActionInventoryCommand", ex, ex.Message);
                                SetNotification.NewNotificationForUser("WMS", request.UserName, "Οι καταγραφές της εντολής απογραφής " + request.InvID + " δεν οριστικοποιήθηκαν: " + ex.Message, request.InvID);
                            }
                        });
                        return "#OK";
                    case 2:
                        // Runs synchronously and answers "#OK" when WmsExecute returns 0 or more,
                        // else an empty string.
                        return WmsTransaction(t => WmsExecute(t, "UPDATE " + inventories + "; UPDATE InvCom SET COMMIT_INVENTORIES = 0 WHERE ID = @InvID",
                            p().Concat(new[] { new SqlParameter("@Mark", false) }).ToArray()) >= 0 ? "#OK" : "");
                    case 3:
                        // Collects pairs of line table and document type, so stock is updated only
                        // after the transaction returns.
                        var booked = new List<object[]>();
                        WmsTransaction(t =>
                        {
                            // Missing flags count as 0. A missing InvCom row makes Rows[0] throw,
                            // and the message is answered.
                            DataRow settings = WmsTable(t, "SELECT ISNULL(NULL_BAL, 0) AS NULL_BAL, ISNULL(NULL_SHELF_BAL, 0) AS NULL_SHELF_BAL FROM InvCom WHERE ID = @InvID", p()).Rows[0];
                            // Diff is the counted quantity minus the snapshot balance (IDEBIT -
                            // ICREDIT + DEBIT_BF - CREDIT_BF). NULL lots and serial numbers match
                            // through -1. A balance of 7 counted as 5 gives -2. A count of 4 with
                            // no snapshot row gives +4. An uncounted position counts as 0 only
                            // when NULL_BAL is 1, or NULL_SHELF_BAL is 1 and its shelf has some
                            // count; otherwise Diff stays NULL.
                            DataTable diffs = WmsTable(t, "SELECT ISNULL(a.WSTOID, b.WSTOID) AS WSTOID, ISNULL(a.LOTID, b.LOTID) AS LOTID, ISNULL(a.SNID, b.SNID) AS SNID, wsto.STOID, "
                                + "COALESCE(b.Counted, CASE WHEN @NullBal = 1 OR (@NullShelfBal = 1 AND EXISTS (SELECT 1 FROM " + counts + " c INNER JOIN WSTO cw ON cw.ID = c.WSTOID "
                                + "WHERE cw.SHELFID = wsto.SHELFID)) THEN 0 END) - ISNULL(a.IDEBIT - a.ICREDIT + ISNULL(a.DEBIT_BF, 0) - ISNULL(a.CREDIT_BF, 0), 0) AS Diff "
                                + "FROM " + snapshot + " a FULL OUTER JOIN " + counts + " b ON b.WSTOID = a.WSTOID AND ISNULL(b.LOTID, -1) = ISNULL(a.LOTID, -1) AND ISNULL(b.SNID, -1) = ISNULL(a.SNID, -1) "
                                + "INNER JOIN WSTO wsto ON wsto.ID = ISNULL(a.WSTOID, b.WSTOID)",
                                p().Concat(new[] { new SqlParameter("@NullBal", settings["NULL_BAL"]), new SqlParameter("@NullShelfBal", settings["NULL_SHELF_BAL"]) }).ToArray());
                            foreach (string type in new[] { "CircularPositiveInventoryDot", "CircularNegativeInventoryDot" })
                            {
                                // The positive pass runs first and takes Diff > 0; the negative
                                // pass takes Diff < 0.
                                int sign = type.Contains("Positive") ? 1 : -1;
                                // Zero and NULL differences match neither sign, so they are never
                                // booked.
                                var rows = diffs.Rows.Cast<DataRow>().Where(r => r["Diff"] != DBNull.Value && Math.Sign(Convert.ToDecimal(r["Diff"])) == sign).ToList();
                                // No document is created for a sign that has no rows.
                                if (rows.Count == 0) continue;
                                object wdotId = WmsScalar(t, "SELECT TOP 1 Value1 FROM MBDevGenSettings WHERE Name = @Name", new SqlParameter("@Name", type));
                                // The "WDOCID:" + InvID text is the same value step 4 matches in
                                // SystemNotes.
                                object docId = WmsNewDoc(t, wdotId, warId, null, request.UserName, "WDOCID:" + request.InvID, null);
                                var lines = WmsStockLines();
                                foreach (DataRow row in rows)
                                {
                                    // Quantities are stored positive, so -2 books 2 on the
                                    // negative document; the type sets the direction.
                                    decimal items = Math.Abs(Convert.ToDecimal(row["Diff"]));
                                    WmsExecute(t, "INSERT INTO WDOD (WDOCID, STOID, WSTOID, ITEMS, ITEMSB, LOTID, SNID, WARID, DELETED, CDATE) VALUES (@DOC, @STOID, @WSTOID, @ITEMS, 0, @LOTID, @SNID, @WAR, 0, GETDATE())",
                                        WmsParam("@DOC", docId), WmsParam("@STOID", row["STOID"]), WmsParam("@WSTOID", row["WSTOID"]), new SqlParameter("@ITEMS", items),
                                        WmsParam("@LOTID", row["LOTID"]), WmsParam("@SNID", row["SNID"]), new SqlParameter("@WAR", warId));
                                    // Adds a row in the WmsStockLines shape, with WSTOID2 left
                                    // null.
                                    lines.Rows.Add(row["WSTOID"], null, items, row["LOTID"], row["SNID"]);
                                }
                                booked.Add(new object[] { lines, wdotId });
                            }
                            // COMMIT_COMMAND is what step 5 checks and step 4 clears.
                            return WmsExecute(t, "UPDATE InvCom SET COMMIT_COMMAND = 1 WHERE ID = @InvID", p());
                        });
                        foreach (object[] doc in booked)
                            WmsUpdateStock((DataTable)doc[0], warId, doc[1]);
                        return "#OK";
                    case 4:
                        var reversed = WmsTransaction(t =>
                        {
                            DataTable docs = WmsTable(t, "SELECT ID, WDOTID FROM WDOC WHERE SystemNotes = @Notes AND DELETED = 0", p());
                            // Each found document's lines are read with ITEMS negated before
                            // deletion, kept with that document's type.
                            var reverse = docs.Rows.Cast<DataRow>().Select(d => new object[] { WmsTable(t, "SELECT WSTOID, WSTOID2, -ITEMS AS ITEMS, LOTID, SNID FROM WDOD WHERE WDOCID = @ID AND DELETED = 0",
                                WmsParam("@ID", d["ID"])), d["WDOTID"] }).ToList();
                            // The lines are marked first, because their subquery only finds
                            // documents still undeleted.
                            WmsExecute(t, "UPDATE WDOD SET DELETED = 1 WHERE WDOCID IN (SELECT ID FROM WDOC WHERE SystemNotes = @Notes AND DELETED = 0); "
                                + "UPDATE WDOC SET DELETED = 1, UpdatedUsername = @User WHERE SystemNotes = @Notes AND DELETED = 0; UPDATE InvCom SET COMMIT_COMMAND = 0 WHERE ID = @InvID", p());
                            return reverse;
                        });
                        foreach (object[] doc in reversed)
                            WmsUpdateStock((DataTable)doc[0], warId, doc[1]);
                        return "#OK";
                    case 5:
                        return WmsTransaction(t =>
                        {
                            // Refuses while COMMIT_COMMAND is 1, that is, between step 3 and step
                            // 4.
                            if (Convert.ToInt32(WmsScalar(t, "SELECT COUNT(*) FROM InvCom WHERE ID = @InvID AND ISNULL(COMMIT_COMMAND, 0) = 1", p())) > 0)
                                return "Η εντολή έχει οριστικοποιηθεί!";
                            // Drops the snapshot only if it exists, then deletes the command.
                            WmsExecute(t, "IF OBJECT_ID(@Name) IS NOT NULL DROP TABLE " + snapshot + "; DELETE FROM InvCom WHERE ID = @InvID",
                                p().Concat(new[] { new SqlParameter("@Name", snapshot) }).ToArray());
                            return "#OK";
                        });
                    default:
                        return "Άγνωστη ενέργεια " + request.mode;
                }
            }
            catch (Exception ex)
            {
                SetLog.NewError("ActionInventoryCommand", ex, ex.Message);
                // Unlike the other methods, this one answers the exception message as the reason.
                return ex.Message;
            }
        }
    }
}
