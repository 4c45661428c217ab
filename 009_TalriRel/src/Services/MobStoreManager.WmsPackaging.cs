using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.Serialization;
using TalriRel.Functions;

namespace NSBackOfficeService
{
    /// <summary>
    /// Body of the packaging calls: the selected documents or the package's lines and tree (a DataSet as JSON text),
    /// the user, the status to save with, or the package's ID.
    /// </summary>
    [DataContract]
    public class PackagingRequest
    {
        [DataMember] public string dataset { get; set; }
        [DataMember] public string Username { get; set; }
        [DataMember] public string status { get; set; }
        [DataMember] public string ID { get; set; }
    }

    /// <summary>
    /// Packages (PKGDOC, PKGDOD lines, PKGTREE boxes) of the documents linked to them (LinkPkgWDOC). The sends to the
    /// back office wait for a document's package to reach status 2 when its type says so.
    /// </summary>
    public partial class MobStoreManager
    {
        private const string WmsPackageColumns = "CUSID, ADRID, SLMID, PAYID, MBShippingMethodID, MBSupplierID, WARID, WARID2, NOTES";

        /// <summary>The documents whose type goes to packaging and that no finished package holds.</summary>
        public string SearchPackaging(string BRWID, string USERNAME)
        {
            return WmsBrowse("SearchPackaging", BRWID, USERNAME,
                "SELECT wdoc.ID, wdot.CODE AS 'Κωδικός Παραστατικού', wdot.NOTES AS 'Παραστατικό', wdoc.WSERNUMBER AS 'Αριθμός', wdoc.CDATE AS 'Ημερομηνία', "
                + "wdoc.BOCODE AS 'Παραστατικό ERP', cus.CODE AS 'Κωδικός Πελάτη', cus.NAME AS 'Όνομα Πελάτη', wdoc.NOTES "
                + "FROM WDOC wdoc INNER JOIN WDOT wdot ON wdot.ID = wdoc.WDOTID LEFT JOIN CUS cus ON cus.ID = wdoc.CUSID",
                "SELECT wdoc.ID FROM WDOC wdoc INNER JOIN WDOT wdot ON wdot.ID = wdoc.WDOTID WHERE wdoc.DELETED = 0 AND wdot.ToPkg = 1 AND NOT EXISTS "
                + "(SELECT 1 FROM LinkPkgWDOC link INNER JOIN PKGDOC pkg ON pkg.ID = link.PkgDOCID WHERE link.WDOCID = wdoc.ID AND pkg.DELETED = 0 AND pkg.STATUS = 2)",
                new List<SqlParameter>());
        }

        /// <summary>The IDs of the documents selected on the packaging browser (the rows it sends back).</summary>
        private static List<string> WmsSelectedDocs(string dataset)
        {
            DataSet set = WmsDataSet(dataset);
            return set.Tables.Count == 0 ? new List<string>() : set.Tables[0].Rows.Cast<DataRow>().Select(r => r["ID"].ToString()).Where(id => id.Length > 0).Distinct().ToList();
        }

        /// <summary>
        /// "0#reason" when a selected document is being packed by another user, "1#question" when the documents are of
        /// different customers, else "2#".
        /// </summary>
        public string CheckForOpenPackaging(PackagingRequest request)
        {
            try
            {
                var parameters = new List<SqlParameter> { WmsParam("@User", request.Username) };
                string ids = WmsInList(parameters, "ID", string.Join(",", WmsSelectedDocs(request.dataset)));
                DataSet set = WmsFill("SELECT TOP 1 pkg.ID, pkg.LastUsername FROM LinkPkgWDOC link INNER JOIN PKGDOC pkg ON pkg.ID = link.PkgDOCID "
                    + "WHERE link.WDOCID IN (" + ids + ") AND pkg.DELETED = 0 AND pkg.isInProgress = 1 AND ISNULL(pkg.LastUsername, '') <> ISNULL(@User, '');"
                    + "SELECT COUNT(DISTINCT ISNULL(CONVERT(nvarchar(50), CUSID), '')) FROM WDOC WHERE ID IN (" + ids + ")",
                    new[] { "Busy", "Customers" }, parameters);
                if (set.Tables[0].Rows.Count > 0)
                    return "0#Η συσκευασία " + set.Tables[0].Rows[0]["ID"] + " είναι ανοιχτή από τον χρήστη " + set.Tables[0].Rows[0]["LastUsername"] + "!";
                if (Convert.ToInt32(set.Tables[1].Rows[0][0]) > 1)
                    return "1#Τα παραστατικά είναι διαφορετικών πελατών. Συνέχεια;";
                return "2#";
            }
            catch (Exception ex)
            {
                SetLog.NewError("CheckForOpenPackaging", ex, ex.Message);
                return "0#" + ex.Message;
            }
        }

        /// <summary>
        /// Opens the package of the selected documents for the user: the open package that already holds them, else a
        /// new one with the first document's header, the documents linked and their lines summed per item. Returns its ID.
        /// </summary>
        public string OpenPackaging(PackagingRequest request)
        {
            try
            {
                List<string> docs = WmsSelectedDocs(request.dataset);
                if (docs.Count == 0) return null;
                return WmsTransaction(transaction =>
                {
                    var parameters = new List<SqlParameter>();
                    string ids = WmsInList(parameters, "ID", string.Join(",", docs));
                    object id = WmsScalar(transaction, "SELECT TOP 1 pkg.ID FROM LinkPkgWDOC link INNER JOIN PKGDOC pkg ON pkg.ID = link.PkgDOCID "
                        + "WHERE link.WDOCID IN (" + ids + ") AND pkg.DELETED = 0 AND ISNULL(pkg.STATUS, 0) <> 2", parameters.ToArray());
                    if (id == null)
                    {
                        id = WmsScalar(transaction, "INSERT INTO PKGDOC (" + WmsPackageColumns + ", STATUS, DELETED, SENT, isSystem, CreatedUsername, CDATE) OUTPUT INSERTED.ID "
                            + "SELECT " + WmsPackageColumns + ", 0, 0, 0, 0, @User, GETDATE() FROM WDOC WHERE ID=@First",
                            WmsParam("@User", request.Username), WmsParam("@First", docs[0]));
                        parameters = new List<SqlParameter> { WmsParam("@PKG", id) };
                        ids = WmsInList(parameters, "ID", string.Join(",", docs));
                        WmsExecute(transaction, "INSERT INTO LinkPkgWDOC (PkgDOCID, WDOCID, PWBOCODE) SELECT @PKG, ID, BOCODE FROM WDOC WHERE ID IN (" + ids + ");"
                            + "INSERT INTO PKGDOD (PkgDOCID, STOID, ITEMS, ITEMSB, PITEMS, PITEMSB, CDATE) SELECT @PKG, STOID, SUM(ISNULL(ITEMS, 0)), SUM(ISNULL(ITEMSB, 0)), 0, 0, GETDATE() "
                            + "FROM WDOD WHERE DELETED = 0 AND WDOCID IN (" + ids + ") GROUP BY STOID", parameters.ToArray());
                    }
                    WmsExecute(transaction, "UPDATE PKGDOC SET isInProgress=1, LastUsername=@User WHERE ID=@ID", WmsParam("@User", request.Username), WmsParam("@ID", id));
                    return id.ToString();
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError("OpenPackaging", ex, ex.Message);
                return null;
            }
        }

        /// <summary>The package's lines, the barcodes of their items and its boxes tree.</summary>
        public string GetWMSPackageLines(string DOCID)
        {
            return WmsQuery("GetWMSPackageLines",
                "SELECT d.ID, d.STOID, sto.ID AS ID_ΕΙΔΟΥΣ, sto.CODE AS ΚΩΔΙΚΟΣ_ΕΙΔΟΥΣ, sto.NOTES AS ΕΙΔΟΣ, "
                + "sto.ACTIVE AS ΕΝΕΡΓΟΣ_ΚΩΔΙΚΟΣ, d.ITEMS AS ΠΟΣΟΤΗΤΑ, d.ITEMSB AS ΠΟΣΟΤΗΤΑ_B, "
                + "d.PITEMS, d.PITEMSB, d.NOTES, d.NOTES2, d.CDATE, dbo.getbalancesto(sto.ID) AS Balance FROM PKGDOD d INNER JOIN STO sto ON sto.ID = d.STOID WHERE d.PkgDOCID=@ID;"
                + "SELECT brc.STOID, brc.BARCODE AS Barcode FROM BRC brc WHERE brc.DELETED = 0 AND brc.STOID IN (SELECT STOID FROM PKGDOD WHERE PkgDOCID=@ID);"
                + "SELECT ID, ParentID, Code, Description AS Descr, Type, Quantity AS ITEMS, StoID AS STOID, Notes FROM PKGTREE WHERE PkgDOCID=@ID ORDER BY Outline",
                new[] { "WMSPackageLines", "WMSPackageLinesBarcodes", "PkgTree" }, WmsParam("@ID", DOCID));
        }

        /// <summary>
        /// Saves the packed quantities of the lines and the boxes tree; status "1" pauses and "2" finishes the package,
        /// "" keeps it. "2#OK", else "0#reason".
        /// </summary>
        public string SavePackaging(PackagingRequest request)
        {
            try
            {
                DataSet set = WmsDataSet(request.dataset);
                return WmsTransaction(transaction =>
                {
                    object packageId = null;
                    foreach (DataRow line in set.Tables.Count > 0 ? set.Tables[0].Rows.Cast<DataRow>() : Enumerable.Empty<DataRow>())
                    {
                        packageId = line["PkgDOCID"];
                        WmsExecute(transaction, "UPDATE PKGDOD SET PITEMS=@PITEMS WHERE ID=@ID", WmsParam("@PITEMS", WmsConvert(line["PQUANTITY"], typeof(decimal))), WmsParam("@ID", line["ID"]));
                    }
                    if (packageId == null) return "0#Η συσκευασία δεν έχει γραμμές!";
                    WmsExecute(transaction, "DELETE FROM PKGTREE WHERE PkgDOCID=@ID", WmsParam("@ID", packageId));
                    foreach (DataRow node in set.Tables.Count > 1 ? set.Tables[1].Rows.Cast<DataRow>() : Enumerable.Empty<DataRow>())
                        WmsSaveRow(transaction, "PKGTREE", node, new Dictionary<string, object> { { "PkgDOCID", packageId } });
                    WmsExecute(transaction, "UPDATE PKGDOC SET UpdatedUsername=@User, STATUS=CASE WHEN @Status IS NULL THEN STATUS ELSE @Status END WHERE ID=@ID",
                        WmsParam("@User", request.Username), WmsParam("@Status", request.status), WmsParam("@ID", packageId));
                    return "2#OK";
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError("SavePackaging", ex, ex.Message);
                return "0#" + ex.Message;
            }
        }

        /// <summary>"OK" unless the package is finished or open by another user.</summary>
        public string CheckForDeletePackageInvoice(PackagingRequest request)
        {
            try
            {
                DataTable package = WmsFill("SELECT STATUS, isInProgress, LastUsername FROM PKGDOC WHERE ID=@ID AND DELETED = 0", new[] { "PKGDOC" }, new[] { WmsParam("@ID", request.ID) }).Tables[0];
                if (package.Rows.Count == 0) return "Η συσκευασία δεν βρέθηκε!";
                DataRow row = package.Rows[0];
                if (row["STATUS"].ToString() == "2") return "Η συσκευασία έχει ολοκληρωθεί!";
                if (WmsConvert(row["isInProgress"], typeof(bool)) is bool busy && busy && row["LastUsername"].ToString() != (request.Username ?? ""))
                    return "Η συσκευασία είναι ανοιχτή από τον χρήστη " + row["LastUsername"] + "!";
                return "OK";
            }
            catch (Exception ex)
            {
                SetLog.NewError("CheckForDeletePackageInvoice", ex, ex.Message);
                return null;
            }
        }

        /// <summary>Deletes the package and frees its documents for packaging again.</summary>
        public int DeletePackageInvoice(WmsIdUserRequest request)
            => SharedUpdate("DeletePackageInvoice", "UPDATE PKGDOC SET DELETED=1, isInProgress=0, UpdatedUsername=@User WHERE ID=@ID; DELETE FROM LinkPkgWDOC WHERE PkgDOCID=@ID",
                WmsParam("@User", request.UserName), WmsParam("@ID", request.ID));

        /// <summary>Lets the document go without packing: a finished package made by the system holds it. "OK", else the reason.</summary>
        public string SkipPackageInvoice(WmsIdUserRequest request)
        {
            try
            {
                return WmsTransaction(transaction =>
                {
                    object id = WmsScalar(transaction, "INSERT INTO PKGDOC (" + WmsPackageColumns + ", STATUS, DELETED, SENT, isSystem, isInProgress, CreatedUsername, CDATE) OUTPUT INSERTED.ID "
                        + "SELECT " + WmsPackageColumns + ", 2, 0, 0, 1, 0, @User, GETDATE() FROM WDOC WHERE ID=@WDOCID AND DELETED = 0",
                        WmsParam("@User", request.UserName), WmsParam("@WDOCID", request.ID));
                    if (id == null) return "Το παραστατικό δεν βρέθηκε!";
                    WmsExecute(transaction, "INSERT INTO LinkPkgWDOC (PkgDOCID, WDOCID, PWBOCODE) SELECT @PKG, ID, BOCODE FROM WDOC WHERE ID=@WDOCID",
                        WmsParam("@PKG", id), WmsParam("@WDOCID", request.ID));
                    return "OK";
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError("SkipPackageInvoice", ex, ex.Message);
                return ex.Message;
            }
        }

        public int InNotInProgressPackageInvoice(string ID)
            => SharedUpdate("InNotInProgressPackageInvoice", "UPDATE PKGDOC SET isInProgress=0 WHERE ID=@ID", WmsParam("@ID", ID));
    }
}
