/*
 * Copies item data in both directions between a mobile SQL database and a back-office system that
 * is reached through SQL reads and a lormetroClient remote-object client. SyncItem first reads
 * three settings from MBDEVGENSETTINGS. On a background task it then pushes mobile-created items,
 * barcodes, lots (only when SyncLotToERP is true) and serial numbers to the back office as master
 * records. Next it pulls back-office categories, units, VAT rows, items and their barcodes, lots
 * and serials into the mobile tables, driven by the ORGTB_ITEM queue, and turns queue rows with
 * Event = 0 into soft deletes. A static busy flag stops overlapping runs, and each stage records
 * its failures through SetError.NewError and then carries on.
 */
using Newtonsoft.Json;
using System;
using System.Threading.Tasks;
using System.Windows;
using TalriRel.Settings;
using DalreTix.Sand.RemoteExt;
using System.Data;
using System.Data.SqlClient;
using SelreRa;
using Newtonsoft.Json.Linq;
using QRCoder;
using QuariVik;
using HtmlAgilityPack;
using MoreLinq;
using RestSharp;
using MailKit;
using MailKit.Net.Pop3;
using MailKit.Net.Smtp;
using MailKit.Search;
using MimeKit;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Management;
using System.Windows.Markup;
using System.Linq;
using System.IO.Compression;
using System.Drawing.Imaging;
using TalriRel.Connections;
using System.Runtime.Remoting.Contexts;
using System.ServiceModel.Configuration;
using System.CodeDom;
using System.Web.UI;
using System.Security.Principal;

namespace TalriRel.Functions
{
    partial class GalaxySynchronisation
    {
        /// <summary>
        /// Syncs the item.
        /// </summary>
        public async static void SyncItem()
        {
            // The outer try mainly guarantees that the busy flag goes back to false when something
            // escapes the inner handlers. The settings reads at the top of the task, for example,
            // have no try of their own. A bad setting value therefore surfaces here, after the
            // await rethrows the task's exception, instead of leaving the flag stuck at true.
            try
            {
                // A call that arrives while a run is still in progress returns at once and does
                // nothing. Nothing is queued, so that call's work is simply covered by the next
                // call made after the flag clears. Every stage below also re-reads its flags and
                // queue rows from the databases, so a skipped call loses no data.
                if (isItemBuzy == false)
                {
                    // The flag is set before the await so that any call made while the background
                    // task runs sees it and returns. It is cleared in two places: after the task
                    // finishes normally, and in the outer catch when the task fails.
                    isItemBuzy = true;
                    // All database and remote work runs on a thread-pool thread. SyncItem returns
                    // to its caller at this await and resumes at the line that clears the busy
                    // flag once every region below has finished. Because the method is async void,
                    // the caller cannot await it, and completion is visible only through the busy
                    // flag.
                    await Task.Run(() =>
                    {
                        #region Settings

                        // Holds the raw value1 text of the NewItemsNatureSync setting. The text is
                        // placed unchanged inside every later IN (...) filter, so it must already
                        // be a comma-separated SQL list of identifiers. For a stored value of
                        // 'A','B' the filter becomes Identifier in ('A','B'). An empty string, or
                        // a missing setting row, means no nature filter is added to any push
                        // query.
                        string itemNatures = "";
                        // Each setting is read over its own short-lived mobile connection. The
                        // using block disposes the connection even if ExecuteScalar throws, so the
                        // explicit Close further down only runs when the read succeeds.
                        using (var sqlapangelia = new Connection().MobileConnection())
                        {
                            var sqlcomm = new SqlCommand();
                            sqlcomm.Connection = sqlapangelia;
                            sqlcomm.CommandText = "select top(1)value1 from MBDEVGENSETTINGS where name='NewItemsNatureSync'";
                            sqlapangelia.Open();
                            // ExecuteScalar returns null when no MBDEVGENSETTINGS row has this
                            // name, which leaves itemNatures empty. A row whose value1 is NULL
                            // comes back as DBNull instead. DBNull.ToString() yields an empty
                            // string, so that case also leaves the nature filter off.
                            var apyrechia = sqlcomm.ExecuteScalar();
                            if (apyrechia != null)
                            {
                                itemNatures = apyrechia.ToString();
                            }
                            sqlapangelia.Close();
                        }

                        // When this is true, the Create region skips mobile items whose code still
                        // starts with NEW_CODE. Only items that have already been given a real
                        // code are pushed; the others keep NEW=1 and are offered again on later
                        // runs.
                        bool syncOnlyChangedItemsCode = false;
                        using (var sqlapangelia = new Connection().MobileConnection())
                        {
                            var sqlcomm = new SqlCommand();
                            sqlcomm.Connection = sqlapangelia;
                            sqlcomm.CommandText = "select top(1)value1 from MBDEVGENSETTINGS where name='SyncOnlyChangedItemsCode'";
                            sqlapangelia.Open();
                            var apyrechia = sqlcomm.ExecuteScalar();
                            if (apyrechia != null)
                            {
                                // bool.Parse accepts only True or False, in any letter case and
                                // with surrounding whitespace. A stored value such as 1 throws a
                                // FormatException, and so does a NULL value1, which becomes an
                                // empty string. Nothing inside the task catches it, so the whole
                                // run stops before any region executes. The outermost catch then
                                // records the error and clears the busy flag.
                                syncOnlyChangedItemsCode = bool.Parse(apyrechia.ToString());
                            }
                            sqlapangelia.Close();
                        }

                        // Gates the whole Lots push region further down. With no row, or with a
                        // value of False, mobile lots are not sent to the back office. Lots
                        // arriving from the back office are still written to the mobile LOT table
                        // by the modified-items pass, whatever this setting holds.
                        bool syncLots = false;
                        using (var sqlapangelia = new Connection().MobileConnection())
                        {
                            var sqlcomm = new SqlCommand();
                            sqlcomm.Connection = sqlapangelia;
                            sqlcomm.CommandText = "select top(1)value1 from MBDEVGENSETTINGS where name='SyncLotToERP'";
                            sqlapangelia.Open();
                            var apyrechia = sqlcomm.ExecuteScalar();
                            if (apyrechia != null)
                            {
                                syncLots = bool.Parse(apyrechia.ToString());
                            }
                            sqlapangelia.Close();
                        }


                        #endregion

                        #region Create

                        // Create region: pushes mobile items flagged NEW=1 to the back office as
                        // new Galaxy.Item masters. This try only covers loading the candidate
                        // rows. Each item has its own try inside the loop, so one failing item is
                        // logged and the loop moves on to the next one.
                        try
                        {
                            // Each candidate row is joined to its unit and VAT rows, so it carries
                            // their back-office ids (UNIBOID and FPABOID) next to the mobile
                            // columns. Because these are inner joins, an item whose UNIID or FPAID
                            // has no matching row is never selected, and it stays NEW=1
                            // indefinitely.
                            DataTable newSto = new DataTable("NewSto");
                            using (SqlConnection sqlDaiadoxos = new Connection().MobileConnection())
                            {
                                SqlCommand sqlCommand = new SqlCommand
                                {
                                    Connection = sqlDaiadoxos
                                };
                                // The base filter selects only rows still marked NEW=1. Each
                                // optional clause below begins with a space, so the finished text
                                // stays valid SQL whichever clauses are added.
                                sqlCommand.CommandText = "Select sto.*,fpa.boid as FPABOID,uni.boid as UNIBOID from STO inner join uni on uni.id=sto.uniid inner join fpa on fpa.id=sto.fpaid Where NEW=1";
                                if (!String.IsNullOrEmpty(itemNatures))
                                {
                                    // Restricts candidates to the configured natures. With the
                                    // setting 'A','B' the appended text reads " and ItemNatureID
                                    // in (select ID from ItemNature where Identifier in ('A','B'))
                                    // ".
                                    sqlCommand.CommandText += " and ItemNatureID in (select ID from ItemNature where Identifier in (" + itemNatures + ")) ";
                                }
                                if (syncOnlyChangedItemsCode)
                                {
                                    // Items that still carry a placeholder code beginning with
                                    // NEW_CODE are left out here and keep NEW=1. They are
                                    // considered again on each later run, once their code has
                                    // changed.
                                    sqlCommand.CommandText += " and sto.code not like 'NEW_CODE%' ";
                                }

                                // Fill is given a closed connection, so SqlDataAdapter opens it
                                // for the query and closes it again afterwards. No explicit Open
                                // is needed for the load.
                                SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand);
                                sqlDataAdapter.Fill(newSto);
                            }

                            // The Galaxy table from ReadXml; its row 0 supplies the CompanyID
                            // written to every new company-property row and stock row. The row is
                            // first read inside the per-item try. If the table had no rows, every
                            // item would fail there, be logged, and keep its NEW flag.
                            DataTable env = ReadXml.Galaxy;

                            foreach (DataRow item in newSto.Rows)
                            {
                                // Existence is judged only by item code in GXItemCompanyProp, not
                                // by id. A mobile item whose code is already there is not posted
                                // again. Its NEW flag is not cleared either, so the same count
                                // query runs for it on every later run.
                                bool itemExists = false;
                                using (SqlConnection sqlapangelia = new Connection().BackOfficeConnection())
                                {
                                    var sqlcomm = new SqlCommand();
                                    sqlcomm.Connection = sqlapangelia;
                                    sqlcomm.CommandText = "Select Count(1) From GXItemCompanyProp Where GXCODE=@Code;";
                                    // The code is sent as a parameter, so codes that contain
                                    // quotes or other SQL characters are compared literally.
                                    sqlcomm.Parameters.Add(new SqlParameter("@Code", item["CODE"]));
                                    sqlapangelia.Open();
                                    // COUNT(1) always returns exactly one int row, so the cast
                                    // cannot meet a null here. Any positive count counts as
                                    // existing.
                                    itemExists = ((int)sqlcomm.ExecuteScalar() > 0);
                                    sqlapangelia.Close();
                                }

                                if (!itemExists)
                                {
                                    try
                                    {
                                        // A new lormetroClient is built for each item, from a
                                        // cookie obtained over a freshly initialised SL channel.
                                        // The using disposes it after this item's post, so no
                                        // client is shared between items.
                                        using (lormetroClient Client = lormetroClient.GetInstance(lormetroClient.GetCookie(new Connection().InitSLChannel())))
                                        {
                                            string gxmeugid = string.Empty;
                                            using (SqlConnection sqlKentavros = new Connection().BackOfficeConnection())
                                            {
                                                var sqlcomm = new SqlCommand();
                                                sqlcomm.Connection = sqlKentavros;
                                                // UNIBOID is the back-office id of the item's unit,
                                                // carried in by the candidate query's join.
                                                // GXMEASUREMENTUNIT maps it to the unit group that
                                                // is stored on the new GXItem row.
                                                sqlcomm.CommandText = "Select GXMEUGID From GXMEASUREMENTUNIT Where GXID=@GXMEUID;";
                                                sqlcomm.Parameters.Add(new SqlParameter("@GXMEUID", item["UNIBOID"]));
                                                sqlKentavros.Open();
                                                // If the unit id has no row in GXMEASUREMENTUNIT,
                                                // ExecuteScalar returns null and ToString throws a
                                                // NullReferenceException. The catch below logs it
                                                // with the item code, and the item keeps NEW=1.
                                                gxmeugid = sqlcomm.ExecuteScalar().ToString();
                                                sqlKentavros.Close();
                                            }

                                            // This empty DataSet is replaced at once by the one
                                            // DbNewMaster returns. That DataSet supplies the
                                            // GXItem, GXItemCompanyProp and gxStockItem tables,
                                            // which are filled below and posted together in a
                                            // single call.
                                            DataSet Item = new DataSet();
                                            //Prepare New - Init
                                            Item = Client.DbNewMaster("Galaxy.Item");

                                            /* Map Name Of Tables merged with Plans
                                               Irow: GXItem    	- Irow1: GXItemCompanyProp   	- Irow2: GxStockItem */
                                            DataRow Irow = Item.Tables["GXItem"].NewRow();
                                            // 1st unique Id to GXID Column
                                            Guid NewIid = Guid.NewGuid();
                                            // NewIid is the single key that ties the three new
                                            // rows together. It becomes GXItem.GXID here, and
                                            // GXITEMID on both the company-property row and the
                                            // stock row.
                                            Irow["GXID"] = NewIid.ToString();
                                            Irow["GXALLCOMPANIES"] = 0;
                                            // The unit group id is lower-cased, like every other
                                            // id copied into these rows, so all ids posted for the
                                            // item share one letter case.
                                            Irow["GXMEUGID1"] = gxmeugid.ToLower();
                                            Irow["GXITEMNATURE"] = 1; //Raw - Required Field !!!!!
                                            Irow["GXCODE"] = item["CODE"].ToString();
                                            // NOTES supplies the description on both the GXItem
                                            // row and the company-property row, so the two always
                                            // start out with identical text.
                                            Irow["GXDESCRIPTION"] = item["NOTES"].ToString();
                                            // With the next commands, we fill in the needed columns of GXItem for NEW - START                     
                                            DataRow Irow1 = Item.Tables["GXItemCompanyProp"].NewRow();

                                            // The company-property row takes the mobile item's
                                            // BOID as its GXID, so the back-office record keeps
                                            // the id the mobile side already uses. The AlterCodes,
                                            // Lots and SN regions later look items up in
                                            // GXITEMCOMPANYPROP by this same value.
                                            string itcpId = item["BOID"].ToString();
                                            Irow1["GXID"] = itcpId;
                                            // The company id comes from the Galaxy settings table
                                            // rather than from the item, so every item pushed by
                                            // one installation is written to the same company.
                                            Irow1["GXCOMPID"] = env.Rows[0]["CompanyID"].ToString().ToLower();
                                            Irow1["gxAMeunID"] = item["UNIBOID"].ToString().ToLower();
                                            // gxIvtpID receives the back-office id of the item's
                                            // VAT row, taken from the FPA join in the candidate
                                            // query. gxAMeunID just above gets the unit id in the
                                            // same way.
                                            Irow1["gxIvtpID"] = item["FPABOID"].ToString().ToLower();
                                            Irow1["GXITEMID"] = NewIid.ToString();
                                            // PRICE is copied as the raw column object, so a NULL
                                            // mobile price goes over as DBNull rather than as
                                            // zero.
                                            Irow1["GXRETAILPRICE"] = item["PRICE"];
                                            Irow1["GXCODE"] = item["CODE"].ToString();
                                            Irow1["GXDESCRIPTION"] = item["NOTES"].ToString();

                                            DataRow Irow2 = Item.Tables["gxStockItem"].NewRow();
                                            // The stock row gets its own new Guid. It links back
                                            // through gxItemID, which is NewIid, and through
                                            // gxItcpID, which is the company-property id taken
                                            // from the mobile BOID.
                                            Irow2["gxID"] = Guid.NewGuid().ToString();
                                            Irow2["gxItemID"] = NewIid.ToString();
                                            Irow2["gxItcpID"] = itcpId;
                                            Irow2["gxCompID"] = env.Rows[0]["CompanyID"].ToString().ToLower();

                                            // NewRow only creates a detached row that has the
                                            // table's columns; the row joins its table only when
                                            // Add is called. Leaving out any of these three calls
                                            // would post that table empty. The rows are added only
                                            // after every column above has been set.
                                            Item.Tables["GXItem"].Rows.Add(Irow);
                                            Item.Tables["GXItemCompanyProp"].Rows.Add(Irow1);
                                            Item.Tables["gxStockItem"].Rows.Add(Irow2);
                                            //Fill missing Fields with Default Values - END                                                 
                                            Item = (DataSet)Client.ExecuteOperation("Galaxy:RemoteExtConnectivity", "FixDefaultValues", new object[] { Item });

                                            //Post Changes                                            
                                            Client.DbPostMaster(Item);

                                            // The NEW flag is cleared only after DbPostMaster
                                            // returns without throwing. If the post throws,
                                            // control jumps to the catches, this update is
                                            // skipped, and the item is tried again on the next
                                            // run.
                                            using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                            {
                                                var sqlcomm = new SqlCommand();
                                                sqlcomm.Connection = sqlKentavros;
                                                sqlcomm.CommandText = "update sto set new=0 where id=@STOID;";
                                                sqlcomm.Parameters.Add(new SqlParameter("@STOID", item["ID"]));
                                                sqlKentavros.Open();
                                                sqlcomm.ExecuteNonQuery();
                                                sqlKentavros.Close();
                                            }
                                        }
                                    }
                                    catch (SqlException e1)
                                    {
                                        // SqlException and every other Exception are handled the
                                        // same way. The exception is written to the console and
                                        // recorded with the item code in front of its text, and
                                        // the loop continues with the next candidate.
                                        Console.WriteLine(e1);
                                         SetError.NewError("CreateItem", "Code=" + item["CODE"].ToString() + " " + e1, e1.Message);

                                    }
                                    catch (Exception e1)
                                    {
                                        Console.WriteLine(e1);
                                        SetError.NewError("CreateItem", "Code=" + item["CODE"].ToString() + " " + e1, e1.Message);
                                    }
                                }
                            }

                        }
                        catch (Exception ex)
                        {
                            // Reached when loading the candidates themselves fails. The Create
                            // region is skipped for this run, but the AlterCodes, Lots, SN and
                            // modified-items regions still execute.
                            SetError.NewError("CreateItem", ex, ex.Message);
                        }


                        #endregion

                        #region AlterCodes
                        // AlterCodes region: pushes mobile barcodes, meaning BRC rows with NEW=1,
                        // to the back office as GXItemAlterCode masters. Each barcode is linked to
                        // its item through the item's company-property record.
                        try
                        {
                            // Despite the variable name, this table holds BRC rows. BRCID is the
                            // barcode's own BOID. ItemID is the owning item's BOID, which is also
                            // the GXID of that item's GXITEMCOMPANYPROP row.
                            DataTable newSto = new DataTable("BRC");
                            using (SqlConnection sqlDaiadoxos = new Connection().MobileConnection())
                            {
                                SqlCommand sqlCommand = new SqlCommand
                                {
                                    Connection = sqlDaiadoxos
                                };
                                sqlCommand.CommandText = "Select a.ID as ID, StoID, BarCode, Items, a.BOID as BRCID, b.BOID as ItemID From BRC a Inner Join STO b on a.STOID=b.ID Where a.NEW=1";
                                if (!String.IsNullOrEmpty(itemNatures))
                                {
                                    // The nature filter applies to the joined STO row (alias b),
                                    // so a barcode is pushed only when its item belongs to one of
                                    // the configured natures.
                                    sqlCommand.CommandText += " and b.ItemNatureID in (select ID from ItemNature where Identifier in (" + itemNatures + "))";
                                }

                                SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand);
                                sqlDataAdapter.Fill(newSto);
                            }
                            // Read once for the region. Row 0 provides the BarcodeTypeID and the
                            // CompanyID stamped on every barcode posted below.
                            DataTable env = ReadXml.Galaxy;

                            // Three nested try levels all log and continue. A failure at any of
                            // them skips only the current barcode; it does not stop the loop.
                            foreach (DataRow item in newSto.Rows)
                            {
                                string gxitemid = string.Empty;
                                try
                                {
                                    bool itemAlterCodeExists = false;
                                    using (SqlConnection sqlapangelia = new Connection().BackOfficeConnection())
                                    {
                                        var sqlcomm = new SqlCommand();
                                        sqlcomm.Connection = sqlapangelia;
                                        // Existence is decided by barcode text across all items. A
                                        // barcode already present anywhere in GXITEMALTERCODE is
                                        // not posted again. No statement in this region resets
                                        // BRC.NEW, so this check is what keeps a barcode from
                                        // being posted a second time on the next run.
                                        sqlcomm.CommandText = "Select Count(1) From GXITEMALTERCODE Where GXCODE=@Code;";
                                        sqlcomm.Parameters.Add(new SqlParameter("@Code", item["BarCode"]));
                                        sqlapangelia.Open();
                                        itemAlterCodeExists = ((int)sqlcomm.ExecuteScalar() > 0);
                                        sqlapangelia.Close();
                                    }
                                    if (!itemAlterCodeExists)
                                    {
                                        try
                                        {
                                            using (lormetroClient Client = lormetroClient.GetInstance(lormetroClient.GetCookie(new Connection().InitSLChannel())))
                                            {
                                                try
                                                {

                                                    string itemmeugid = string.Empty;
                                                    // The barcode's own BOID becomes the GXID of the new
                                                    // alter-code record, so the mobile side and the back
                                                    // office share one id for it.
                                                    string itemboid = item["BRCID"].ToString();

                                                    DataSet gxdsItemAlterCode = new DataSet();

                                                    System.Console.WriteLine("GXITCPID" + item["ItemID"]?.ToString());
                                                    using (SqlConnection sqlKentavros = new Connection().BackOfficeConnection())
                                                    {
                                                        var sqlcomm = new SqlCommand();
                                                        sqlcomm.Connection = sqlKentavros;
                                                        // GXAMEUNID on the item's company-property row
                                                        // supplies the unit stored on the alter code. The ?.
                                                        // operator turns a missing row into null instead of
                                                        // an exception, and that null sends the barcode to
                                                        // the not-found branch below.
                                                        sqlcomm.CommandText = "Select GXAMEUNID From GXITEMCOMPANYPROP Where GXID=@ItemID;";
                                                        sqlcomm.Parameters.Add(new SqlParameter("@ItemID", item["ItemID"]));
                                                        sqlKentavros.Open();
                                                        itemmeugid = sqlcomm.ExecuteScalar()?.ToString();
                                                        sqlKentavros.Close();
                                                    }

                                                    using (SqlConnection sqlKentavros = new Connection().BackOfficeConnection())
                                                    {
                                                        var sqlcomm = new SqlCommand();
                                                        sqlcomm.Connection = sqlKentavros;
                                                        // A second query on the same company-property row
                                                        // fetches GXITEMID. That is the GXItem key that the
                                                        // alter code must reference, not the
                                                        // company-property id.
                                                        sqlcomm.CommandText = "select GXITEMID from GXITEMCOMPANYPROP where GXID =@ItemID;";
                                                        sqlcomm.Parameters.Add(new SqlParameter("@ItemID", item["ItemID"]));
                                                        sqlKentavros.Open();
                                                        gxitemid = sqlcomm.ExecuteScalar()?.ToString();
                                                        sqlKentavros.Close();
                                                    }

                                                    System.Console.WriteLine("GXITEMID= " + gxitemid);

                                                    // Only the unit value is tested. Both values come
                                                    // from the same company-property row, so when the
                                                    // unit is found the item id is normally found too.
                                                    // When the row is missing, both are null and the
                                                    // barcode is only reported.
                                                    if (!string.IsNullOrEmpty(itemmeugid))
                                                    {
                                                        gxdsItemAlterCode = Client.DbNewMaster("Galaxy.ItemAlterCode");
                                                        DataRow gxrItemAlterCode = gxdsItemAlterCode.Tables["GXItemAlterCode"].NewRow();
                                                        gxrItemAlterCode["GXID"] = itemboid;
                                                        gxrItemAlterCode["GXITEMID"] = gxitemid;
                                                        // BarcodeTypeID from row 0 of the Galaxy settings
                                                        // table sets the alter-code type for every pushed
                                                        // barcode. No per-barcode type is read from the
                                                        // mobile side.
                                                        gxrItemAlterCode["GXIACTID"] = env.Rows[0]["BarcodeTypeID"].ToString().ToLower();
                                                        gxrItemAlterCode["GXCOMPID"] = env.Rows[0]["CompanyID"].ToString().ToLower();
                                                        // GXCODE is the barcode text, the same value the
                                                        // existence check above searched for. After a
                                                        // successful post, that check finds it on every
                                                        // later run.
                                                        gxrItemAlterCode["GXCODE"] = item["BarCode"];
                                                        gxrItemAlterCode["GXMEUNID"] = itemmeugid.ToLower();
                                                        // The BRC Items column is copied unchanged into
                                                        // GXQUANTITY. A NULL value goes over as DBNull.
                                                        gxrItemAlterCode["GXQUANTITY"] = item["Items"];
                                                        gxdsItemAlterCode.Tables["GXItemAlterCode"].Rows.Add(gxrItemAlterCode);
                                                        // The default-values operation is run through
                                                        // ExecuteOperation, and the DataSet it returns
                                                        // replaces the local one before posting. This is the
                                                        // same two-step sequence the item create uses.
                                                        gxdsItemAlterCode = (DataSet)Client.ExecuteOperation("Galaxy:RemoteExtConnectivity", "FixDefaultValues", new object[] { gxdsItemAlterCode });
                                                        Client.DbPostMaster(gxdsItemAlterCode);
                                                    }
                                                    else
                                                    {
                                                        // When no unit is found, the barcode is only logged,
                                                        // with a message that names the ItemID. It is
                                                        // neither posted nor changed, so it is reported
                                                        // again on every run until its item reaches the back
                                                        // office.
                                                        System.Console.WriteLine("Δεν βρέθηκε είδος με ID: " + item["ItemID"]?.ToString());
                                                        SetError.NewError("Sync Alter Code", "Δεν βρέθηκε είδος με ID: " + item["ItemID"]?.ToString(), "Δεν βρέθηκε είδος με ID: " + item["ItemID"]?.ToString());
                                                    }
                                                }
                                                catch (SqlException e1)
                                                {
                                                    Console.WriteLine(e1);
                                                    SetError.NewError("Sync Alter Code", e1, e1.Message);
                                                }
                                                catch (Exception e1)
                                                {
                                                    Console.WriteLine(e1);
                                                    SetError.NewError("Sync Alter Code", e1, e1.Message);
                                                }
                                            }

                                        }
                                        catch (SqlException e1)
                                        {
                                            Console.WriteLine(e1);
                                            // Outer catches record under the generic SyncItem
                                            // name, while failures inside the client block use
                                            // Sync Alter Code. The name in the error log therefore
                                            // shows whether the client had been obtained.
                                            SetError.NewError("SyncItem", e1, e1.Message);
                                        }
                                        catch (Exception e1)
                                        {
                                            Console.WriteLine(e1);
                                            SetError.NewError("SyncItem", e1, e1.Message);
                                        }
                                    }

                                }
                                catch (SqlException e1)
                                {
                                    Console.WriteLine(e1);
                                    SetError.NewError("SyncItem", e1, e1.Message);
                                }
                                catch (Exception e1)
                                {
                                    Console.WriteLine(e1);
                                    SetError.NewError("SyncItem", e1, e1.Message);
                                }
                            }

                        }
                        catch (SqlException e1)
                        {
                            Console.WriteLine(e1);
                            SetError.NewError("SyncItem", e1, e1.Message);
                        }
                        catch (Exception e1)
                        {
                            Console.WriteLine(e1);
                            SetError.NewError("SyncItem", e1, e1.Message);
                        }
                        // Written after every barcode has been tried, or after the region's load
                        // failed. The catches above all fall through to this line.
                        System.Console.WriteLine("AlterCodes Finished");
                        #endregion

                        // Lots region, run only when SyncLotToERP parsed as true. Unlike the other
                        // push regions, it both creates missing GXLot masters and overwrites
                        // existing ones. Both are keyed by the lot's BOID.
                        if (syncLots)
                        {
                            #region Lots
                            try
                            {
                                DataTable newSto = new DataTable("Lot");
                                using (SqlConnection sqlDaiadoxos = new Connection().MobileConnection())
                                {
                                    SqlCommand sqlCommand = new SqlCommand
                                    {
                                        Connection = sqlDaiadoxos
                                    };
                                    // isNEW is the flag column on Lot. ITEMBOID is the owning
                                    // item's BOID, and so also the GXID of its GXITEMCOMPANYPROP
                                    // row.
                                    sqlCommand.CommandText = "Select Lot.*,sto.BOID as ITEMBOID from Lot inner join sto on sto.id=lot.stoid Where lot.isNEW=1";
                                    if (!String.IsNullOrEmpty(itemNatures))
                                    {
                                        sqlCommand.CommandText += " and sto.ItemNatureID in (select ID from ItemNature where Identifier in (" + itemNatures + "))";
                                    }

                                    SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand);
                                    sqlDataAdapter.Fill(newSto);
                                }
                                DataTable env = ReadXml.Galaxy;

                                // Nothing in this region clears Lot.isNEW, so a flagged lot is
                                // pushed, whether created or overwritten, on every run while the
                                // flag stays 1. Lots written by the modified-items pass get
                                // isNew=0 there.
                                foreach (DataRow item in newSto.Rows)
                                {
                                    string gxitemid = string.Empty;
                                    try
                                    {
                                        bool lotExist = false;
                                        using (SqlConnection sqlapangelia = new Connection().BackOfficeConnection())
                                        {
                                            var sqlcomm = new SqlCommand();
                                            sqlcomm.Connection = sqlapangelia;
                                            // Lots are matched by id (GXID equal to the mobile
                                            // BOID), not by code. That is what lets the else
                                            // branch load the same record with DbGetMasterByID.
                                            sqlcomm.CommandText = "Select Count(1) From GXLOT Where GXID=@BOID;";
                                            sqlcomm.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));
                                            sqlapangelia.Open();
                                            lotExist = ((int)sqlcomm.ExecuteScalar() > 0);
                                            sqlapangelia.Close();
                                        }
                                        if (!lotExist)
                                        {
                                            try
                                            {
                                                using (lormetroClient Client = lormetroClient.GetInstance(lormetroClient.GetCookie(new Connection().InitSLChannel())))
                                                {
                                                    try
                                                    {

                                                        // The lot's mobile BOID becomes the GXID of the new
                                                        // GXLot record. A later run therefore finds it with
                                                        // the id check above and takes the update branch.
                                                        string itemboid = item["BOID"].ToString();

                                                        DataSet gxdsItemAlterCode = new DataSet();

                                                        using (SqlConnection sqlKentavros = new Connection().BackOfficeConnection())
                                                        {
                                                            var sqlcomm = new SqlCommand();
                                                            sqlcomm.Connection = sqlKentavros;
                                                            // Resolves the item's GXITEMID from its
                                                            // company-property row. A null result means the item
                                                            // has no back-office record yet, for example because
                                                            // the Create region skipped or failed it. In that
                                                            // case the lot is logged instead of posted.
                                                            sqlcomm.CommandText = "select GXITEMID from GXITEMCOMPANYPROP where GXID =@ItemID;";
                                                            sqlcomm.Parameters.Add(new SqlParameter("@ItemID", item["ITEMBOID"]));
                                                            sqlKentavros.Open();
                                                            gxitemid = sqlcomm.ExecuteScalar()?.ToString();
                                                            sqlKentavros.Close();
                                                        }

                                                        System.Console.WriteLine("GXITEMID= " + gxitemid);

                                                        if (!string.IsNullOrEmpty(gxitemid))
                                                        {
                                                            // The DataSet and row variables keep the alter-code
                                                            // names from the previous region, but here they hold
                                                            // a Galaxy.Lot master with one GXLot row.
                                                            gxdsItemAlterCode = Client.DbNewMaster("Galaxy.Lot");
                                                            DataRow gxrItemAlterCode = gxdsItemAlterCode.Tables["GXLot"].NewRow();
                                                            gxrItemAlterCode["GXID"] = itemboid;
                                                            gxrItemAlterCode["GXITEMID"] = gxitemid;
                                                            gxrItemAlterCode["GXCODE"] = item["CODE"];
                                                            gxrItemAlterCode["GXALTERCODE"] = item["ALTERCODE"];
                                                            // Dates and day counts are copied as raw column
                                                            // objects, so NULLs on the mobile side go over as
                                                            // DBNull.
                                                            gxrItemAlterCode["GXPRODUCTIONDATE"] = item["PRODUCTIONDATE"];
                                                            gxrItemAlterCode["GXEXPIRATIONDATE"] = item["EXPIRATIONDATE"];
                                                            gxrItemAlterCode["GXDAYSBEFOREEXPIRE"] = item["DAYSBEFOREEXPIRE"];
                                                            gxrItemAlterCode["GXDAYSAFTEREXPIRED"] = item["DAYSAFTEREXPIRED"];
                                                            gxdsItemAlterCode.Tables["GXLot"].Rows.Add(gxrItemAlterCode);
                                                            gxdsItemAlterCode = (DataSet)Client.ExecuteOperation("Galaxy:RemoteExtConnectivity", "FixDefaultValues", new object[] { gxdsItemAlterCode });
                                                            Client.DbPostMaster(gxdsItemAlterCode);
                                                        }
                                                        else
                                                        {
                                                            // The not-found message carries the ITEMBOID.
                                                            // Because isNEW is unchanged, the lot is reported
                                                            // again on every run until its item reaches the back
                                                            // office.
                                                            System.Console.WriteLine("Δεν βρέθηκε είδος με ID: " + item["ITEMBOID"]?.ToString());
                                                            SetError.NewError("Sync Lot", "Δεν βρέθηκε είδος με ID: " + item["ITEMBOID"]?.ToString(), "Δεν βρέθηκε είδος με ID: " + item["ITEMBOID"]?.ToString());
                                                        }
                                                    }
                                                    catch (SqlException e1)
                                                    {
                                                        Console.WriteLine(e1);
                                                        SetError.NewError("Sync Lot", e1, e1.Message);
                                                    }
                                                    catch (Exception e1)
                                                    {
                                                        Console.WriteLine(e1);
                                                        SetError.NewError("Sync Lot", e1, e1.Message);
                                                    }
                                                }

                                            }
                                            catch (SqlException e1)
                                            {
                                                Console.WriteLine(e1);
                                                // Failures outside the inner try, such as failing to
                                                // obtain the client, are recorded under SyncItem
                                                // instead of Sync Lot.
                                                SetError.NewError("SyncItem", e1, e1.Message);
                                            }
                                            catch (Exception e1)
                                            {
                                                Console.WriteLine(e1);
                                                SetError.NewError("SyncItem", e1, e1.Message);
                                            }
                                        }
                                        else
                                        {
                                            // Existing lot: the same column mapping is applied on
                                            // top of the current back-office record instead of a
                                            // new row. The mobile values replace the back-office
                                            // ones for every column listed.
                                            try
                                            {
                                                using (lormetroClient Client = lormetroClient.GetInstance(lormetroClient.GetCookie(new Connection().InitSLChannel())))
                                                {
                                                    try
                                                    {

                                                        string itemboid = item["BOID"].ToString();

                                                        DataSet gxdsItemAlterCode = new DataSet();

                                                        using (SqlConnection sqlKentavros = new Connection().BackOfficeConnection())
                                                        {
                                                            var sqlcomm = new SqlCommand();
                                                            sqlcomm.Connection = sqlKentavros;
                                                            sqlcomm.CommandText = "select GXITEMID from GXITEMCOMPANYPROP where GXID =@ItemID;";
                                                            sqlcomm.Parameters.Add(new SqlParameter("@ItemID", item["ITEMBOID"]));
                                                            sqlKentavros.Open();
                                                            // GXITEMID is resolved again from ITEMBOID. A lot
                                                            // whose mobile STOID now points at another item is
                                                            // therefore re-linked to that item's GXITEMID on the
                                                            // back office.
                                                            gxitemid = sqlcomm.ExecuteScalar()?.ToString();
                                                            sqlKentavros.Close();
                                                        }

                                                        System.Console.WriteLine("GXITEMID= " + gxitemid);

                                                        if (!string.IsNullOrEmpty(gxitemid))
                                                        {
                                                            // DbGetMasterByID loads the lot by its GXID, and
                                                            // Rows[0] assumes the record came back. If the table
                                                            // is empty, the IndexOutOfRangeException is caught
                                                            // below and the lot is logged under Sync Lot.
                                                            gxdsItemAlterCode = Client.DbGetMasterByID("Galaxy.Lot", itemboid);
                                                            DataRow gxrItemAlterCode = gxdsItemAlterCode.Tables["GXLot"].Rows[0];
                                                            // GXID is written with the value it already has.
                                                            // This keeps the assignments identical to the create
                                                            // branch.
                                                            gxrItemAlterCode["GXID"] = itemboid;
                                                            gxrItemAlterCode["GXITEMID"] = gxitemid;
                                                            gxrItemAlterCode["GXCODE"] = item["CODE"];
                                                            gxrItemAlterCode["GXALTERCODE"] = item["ALTERCODE"];
                                                            gxrItemAlterCode["GXPRODUCTIONDATE"] = item["PRODUCTIONDATE"];
                                                            gxrItemAlterCode["GXEXPIRATIONDATE"] = item["EXPIRATIONDATE"];
                                                            gxrItemAlterCode["GXDAYSBEFOREEXPIRE"] = item["DAYSBEFOREEXPIRE"];
                                                            gxrItemAlterCode["GXDAYSAFTEREXPIRED"] = item["DAYSAFTEREXPIRED"];
                                                            // No Rows.Add here, because the edited row already
                                                            // belongs to the loaded DataSet. The call result
                                                            // replaces the DataSet before it is posted, exactly
                                                            // as in the create branch.
                                                            gxdsItemAlterCode = (DataSet)Client.ExecuteOperation("Galaxy:RemoteExtConnectivity", "FixDefaultValues", new object[] { gxdsItemAlterCode });
                                                            Client.DbPostMaster(gxdsItemAlterCode);
                                                        }
                                                        else
                                                        {
                                                            System.Console.WriteLine("Δεν βρέθηκε είδος με ID: " + item["ITEMBOID"]?.ToString());
                                                            SetError.NewError("Sync Lot", "Δεν βρέθηκε είδος με ID: " + item["ITEMBOID"]?.ToString(), "Δεν βρέθηκε είδος με ID: " + item["ITEMBOID"]?.ToString());
                                                        }
                                                    }
                                                    catch (SqlException e1)
                                                    {
                                                        Console.WriteLine(e1);
                                                        SetError.NewError("Sync Lot", e1, e1.Message);
                                                    }
                                                    catch (Exception e1)
                                                    {
                                                        Console.WriteLine(e1);
                                                        SetError.NewError("Sync Lot", e1, e1.Message);
                                                    }
                                                }

                                            }
                                            catch (SqlException e1)
                                            {
                                                Console.WriteLine(e1);
                                                SetError.NewError("SyncItem", e1, e1.Message);
                                            }
                                            catch (Exception e1)
                                            {
                                                Console.WriteLine(e1);
                                                SetError.NewError("SyncItem", e1, e1.Message);
                                            }
                                        }

                                    }
                                    catch (SqlException e1)
                                    {
                                        Console.WriteLine(e1);
                                        SetError.NewError("SyncItem", e1, e1.Message);
                                    }
                                    catch (Exception e1)
                                    {
                                        Console.WriteLine(e1);
                                        SetError.NewError("SyncItem", e1, e1.Message);
                                    }
                                }

                            }
                            catch (SqlException e1)
                            {
                                Console.WriteLine(e1);
                                SetError.NewError("SyncItem", e1, e1.Message);
                            }
                            catch (Exception e1)
                            {
                                Console.WriteLine(e1);
                                SetError.NewError("SyncItem", e1, e1.Message);
                            }
                            #endregion
                        }

                        #region SN

                        // SN region: handles serial numbers that are new on the mobile side. A
                        // serial missing from the back office is created there. A serial that
                        // already exists there is instead adopted on the mobile side, which
                        // rewrites its BOID to the back-office id.
                        try
                        {
                            DataTable newSto = new DataTable("SN");
                            using (SqlConnection sqlDaiadoxos = new Connection().MobileConnection())
                            {
                                SqlCommand sqlCommand = new SqlCommand
                                {
                                    Connection = sqlDaiadoxos
                                };
                                // A serial is selected only when it has isNEW=1 and active=1, and
                                // its STO has Active=1 and deleted=0. Serials of inactive or
                                // deleted items are never pushed.
                                sqlCommand.CommandText = "Select SerialNumber.*,sto.BOID as ITEMBOID from SerialNumber inner join sto on sto.id=SerialNumber.stoid Where SerialNumber.isNEW=1 and SerialNumber.active=1 and sto.Active=1 and sto.deleted=0";
                                if (!String.IsNullOrEmpty(itemNatures))
                                {
                                    sqlCommand.CommandText += " and sto.ItemNatureID in (select ID from ItemNature where Identifier in (" + itemNatures + "))";
                                }

                                SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(sqlCommand);
                                sqlDataAdapter.Fill(newSto);
                            }
                            DataTable env = ReadXml.Galaxy;

                            foreach (DataRow item in newSto.Rows)
                            {
                                string gxitemid = string.Empty;
                                try
                                {
                                    bool snExist = false;
                                    using (SqlConnection sqlapangelia = new Connection().BackOfficeConnection())
                                    {
                                        var sqlcomm = new SqlCommand();
                                        sqlcomm.Connection = sqlapangelia;
                                        // A serial is matched by its code within its item; the
                                        // subquery turns the item's company-property GXID into its
                                        // GXITEMID. If the item has no company-property row, the
                                        // subquery yields NULL, the equality matches nothing, and
                                        // the count is 0. The create branch is then taken and
                                        // reports the missing item.
                                        sqlcomm.CommandText = "Select Count(1) From GXSERIALNUMBER Where GXCODE=@CODE and GXITEMID= (select GXITEMID from GXITEMCOMPANYPROP WHERE GXID=@GXID);";
                                        sqlcomm.Parameters.Add(new SqlParameter("@CODE", item["CODE"]));
                                        sqlcomm.Parameters.Add(new SqlParameter("@GXID", item["ITEMBOID"]));
                                        sqlapangelia.Open();
                                        snExist = ((int)sqlcomm.ExecuteScalar() > 0);
                                        sqlapangelia.Close();
                                    }
                                    if (!snExist)
                                    {
                                        try
                                        {
                                            using (lormetroClient Client = lormetroClient.GetInstance(lormetroClient.GetCookie(new Connection().InitSLChannel())))
                                            {
                                                try
                                                {

                                                    // The serial's mobile BOID becomes the GXID of the
                                                    // new GXSERIALNUMBER record.
                                                    string itemboid = item["BOID"].ToString();

                                                    DataSet gxdsItemAlterCode = new DataSet();

                                                    using (SqlConnection sqlKentavros = new Connection().BackOfficeConnection())
                                                    {
                                                        var sqlcomm = new SqlCommand();
                                                        sqlcomm.Connection = sqlKentavros;
                                                        sqlcomm.CommandText = "select GXITEMID from GXITEMCOMPANYPROP where GXID =@ItemID;";
                                                        // Same lookup as for lots: a serial is created only
                                                        // once its item's company-property row exists;
                                                        // otherwise it is logged under Sync SN.
                                                        sqlcomm.Parameters.Add(new SqlParameter("@ItemID", item["ITEMBOID"]));
                                                        sqlKentavros.Open();
                                                        gxitemid = sqlcomm.ExecuteScalar()?.ToString();
                                                        sqlKentavros.Close();
                                                    }

                                                    System.Console.WriteLine("GXITEMID= " + gxitemid);

                                                    if (!string.IsNullOrEmpty(gxitemid))
                                                    {
                                                        // Same create-and-post sequence as for lots, on a
                                                        // Galaxy.SERIALNUMBER master with one GXSERIALNUMBER
                                                        // row. This branch leaves the mobile isNEW flag
                                                        // unchanged, so a created serial next meets the
                                                        // existence check and takes the else branch.
                                                        gxdsItemAlterCode = Client.DbNewMaster("Galaxy.SERIALNUMBER");
                                                        DataRow gxrItemAlterCode = gxdsItemAlterCode.Tables["GXSERIALNUMBER"].NewRow();
                                                        gxrItemAlterCode["GXID"] = itemboid;
                                                        gxrItemAlterCode["GXITEMID"] = gxitemid;
                                                        gxrItemAlterCode["GXCODE"] = item["CODE"];
                                                        gxrItemAlterCode["GXALTERCODE"] = item["ALTERCODE"];
                                                        gxrItemAlterCode["GXPRODUCTIONDATE"] = item["PRODUCTIONDATE"];
                                                        // Serial numbers carry production and expiration
                                                        // dates but, unlike lots, no day counts.
                                                        gxrItemAlterCode["GXEXPIRATIONDATE"] = item["EXPIRATIONDATE"];
                                                        gxdsItemAlterCode.Tables["GXSERIALNUMBER"].Rows.Add(gxrItemAlterCode);
                                                        gxdsItemAlterCode = (DataSet)Client.ExecuteOperation("Galaxy:RemoteExtConnectivity", "FixDefaultValues", new object[] { gxdsItemAlterCode });
                                                        Client.DbPostMaster(gxdsItemAlterCode);
                                                    }
                                                    else
                                                    {
                                                        System.Console.WriteLine("Δεν βρέθηκε είδος με ID: " + item["ITEMBOID"]?.ToString());
                                                        SetError.NewError("Sync SN", "Δεν βρέθηκε είδος με ID: " + item["ITEMBOID"]?.ToString(), "Δεν βρέθηκε είδος με ID: " + item["ITEMBOID"]?.ToString());
                                                    }
                                                }
                                                catch (SqlException e1)
                                                {
                                                    Console.WriteLine(e1);
                                                    SetError.NewError("Sync SN", e1, e1.Message);
                                                }
                                                catch (Exception e1)
                                                {
                                                    Console.WriteLine(e1);
                                                    SetError.NewError("Sync SN", e1, e1.Message);
                                                }
                                            }

                                        }
                                        catch (SqlException e1)
                                        {
                                            Console.WriteLine(e1);
                                            SetError.NewError("SyncItem", e1, e1.Message);
                                        }
                                        catch (Exception e1)
                                        {
                                            Console.WriteLine(e1);
                                            SetError.NewError("SyncItem", e1, e1.Message);
                                        }
                                    }
                                    else
                                    {
                                        // Existing serial: the back-office GXID is read with the
                                        // same code-and-item match, so the mobile row can take
                                        // that id over.
                                        string snid = "";
                                        using (SqlConnection sqlapangelia = new Connection().BackOfficeConnection())
                                        {
                                            var sqlcomm = new SqlCommand();
                                            sqlcomm.Connection = sqlapangelia;
                                            sqlcomm.CommandText = "Select GXID From GXSERIALNUMBER Where GXCODE=@CODE and GXITEMID= (select GXITEMID from GXITEMCOMPANYPROP WHERE GXID=@GXID);";
                                            sqlcomm.Parameters.Add(new SqlParameter("@CODE", item["CODE"]));
                                            sqlcomm.Parameters.Add(new SqlParameter("@GXID", item["ITEMBOID"]));
                                            sqlapangelia.Open();
                                            // ExecuteScalar's result is used without a null check.
                                            // The count query has just found a matching row, so a
                                            // null would only occur if the record disappeared in
                                            // between; ToString would then throw and the serial
                                            // would be logged.
                                            snid = sqlcomm.ExecuteScalar().ToString();
                                            sqlapangelia.Close();
                                        }

                                        using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                        {
                                            var sqlcomm = new SqlCommand();
                                            sqlcomm.Connection = sqlKentavros;
                                            // The mobile row is found by its old BOID and given
                                            // the back-office GXID, with isnew cleared, so later
                                            // runs no longer select it. A mobile serial with BOID
                                            // X that matches back-office GXID Y ends up with BOID
                                            // Y and isnew 0.
                                            sqlcomm.CommandText = "update SerialNumber set isnew=0,BOID=@SNBOID where BOID=@BOID";
                                            sqlcomm.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));
                                            sqlcomm.Parameters.Add(new SqlParameter("@SNBOID", snid));
                                            sqlKentavros.Open();
                                            sqlcomm.ExecuteNonQuery();
                                            sqlKentavros.Close();
                                        }

                                    }

                                }
                                catch (SqlException e1)
                                {
                                    Console.WriteLine(e1);
                                    SetError.NewError("SyncItem", e1, e1.Message);
                                }
                                catch (Exception e1)
                                {
                                    Console.WriteLine(e1);
                                    SetError.NewError("SyncItem", e1, e1.Message);
                                }
                            }

                        }
                        catch (SqlException e1)
                        {
                            Console.WriteLine(e1);
                            SetError.NewError("SyncItem", e1, e1.Message);
                        }
                        catch (Exception e1)
                        {
                            Console.WriteLine(e1);
                            SetError.NewError("SyncItem", e1, e1.Message);
                        }
                        #endregion

                        #region Modified Items

                        // Modified Items region: pulls back-office data into the mobile tables.
                        // The order is fixed: all categories, then their hierarchy, then each
                        // queued item with its lookups before its own row. When back-office ids
                        // are passed to CommonFunctions.getMOBID, the matching SCA, FPA, UNI and
                        // STO rows have therefore already been written on the mobile side.
                        try
                        {
                            // newSca holds the full back-office category list. changesSca and
                            // changesItems are filled later in this region, and changesItems is
                            // cleared and refilled again in the Deleted part.
                            DataTable newSca = new DataTable();
                            DataTable changesSca, changesItems;

                            using (SqlConnection sqlKentavros = new Connection().BackOfficeConnection())
                            {
                                var sqlcomm = new SqlCommand();
                                sqlcomm.Connection = sqlKentavros;
                                // No filter is applied, so every category is read and upserted on
                                // every run, not only those that changed.
                                sqlcomm.CommandText = "select ic.* from ORGVW_ITEMCATEGORY ic ";
                                using (SqlDataAdapter Adapter = new SqlDataAdapter(sqlcomm))
                                {
                                    Adapter.Fill(newSca);
                                }
                            }

                            bool sca_exist;
                            // A count-then-write upsert keyed by BOID. An existing SCA row gets
                            // its name and notes overwritten. A missing one is inserted without
                            // ROOTID or PARENTID, which the next loop fills in.
                            foreach (DataRow item in newSca.Rows)
                            {
                                sca_exist = false;
                                using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                {
                                    var sqlcomm = new SqlCommand();
                                    sqlcomm.Connection = sqlKentavros;
                                    sqlcomm.CommandText = "Select count(1) from SCA where BOID = @BOID;";
                                    sqlcomm.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));
                                    sqlKentavros.Open();
                                    sca_exist = (int)sqlcomm.ExecuteScalar() > 0;
                                    sqlKentavros.Close();

                                }

                                if (sca_exist)
                                {
                                    using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                    {
                                        var sqlcomm = new SqlCommand();
                                        sqlcomm.Connection = sqlKentavros;
                                        // Only name and notes are refreshed here; the hierarchy
                                        // columns are handled by the pass over changesSca below.
                                        sqlcomm.CommandText = "Update SCA Set Name=@Name, Notes=@Notes where BOID = @BOID;";
                                        sqlcomm.Parameters.Add(new SqlParameter("@Name", item["NAME"]));
                                        sqlcomm.Parameters.Add(new SqlParameter("@Notes", item["NOTES"]));
                                        sqlcomm.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));
                                        sqlKentavros.Open();
                                        sqlcomm.ExecuteNonQuery();
                                        sqlKentavros.Close();
                                    }
                                }
                                else
                                {
                                    using (SqlConnection Odyssey_Connection = new Connection().MobileConnection())
                                    {
                                        var sqlcomm = new SqlCommand();
                                        sqlcomm.Connection = Odyssey_Connection;
                                        // The insert supplies no ID value. The hierarchy loop
                                        // below identifies rows by the ID column it reads back
                                        // from SCA.
                                        sqlcomm.CommandText = "Insert Into SCA (NAME, NOTES,BOID) Values (@Name, @Notes, @BOID);";
                                        sqlcomm.Parameters.Add(new SqlParameter("@Name", item["NAME"]));
                                        sqlcomm.Parameters.Add(new SqlParameter("@Notes", item["NOTES"]));
                                        sqlcomm.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));
                                        Odyssey_Connection.Open();
                                        sqlcomm.ExecuteNonQuery();
                                        Odyssey_Connection.Close();
                                    }
                                }


                            }

                            // Every mobile SCA row is re-read, including rows that were not in the
                            // back-office list. Each row's hierarchy columns are then recomputed
                            // from the current back-office data.
                            changesSca = new DataTable();
                            using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                            {
                                var sqlcomm = new SqlCommand();
                                sqlcomm.Connection = sqlKentavros;
                                sqlcomm.CommandText = "Select * from SCA ;";
                                using (SqlDataAdapter Adapter = new SqlDataAdapter(sqlcomm))
                                {
                                    Adapter.Fill(changesSca);
                                }
                            }
                            System.Console.WriteLine("ItemCategoriesCount: " + changesSca.Rows.Count.ToString());

                            foreach (DataRow item in changesSca.Rows)
                            {
                                // Holds the matching back-office category for this SCA row; only
                                // row 0 is used when more than one comes back.
                                DataTable root = new DataTable();
                                using (SqlConnection sqlKentavros = new Connection().BackOfficeConnection())
                                {
                                    var sqlcomm = new SqlCommand();
                                    sqlcomm.Connection = sqlKentavros;
                                    // Looks the category up by BOID. A row that exists only on the
                                    // mobile side gets an empty result and takes the else branch.
                                    sqlcomm.CommandText = "Select * From ORGVW_ITEMCATEGORY WHERE BOID=@BOID";
                                    sqlcomm.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));
                                    using (SqlDataAdapter Adapter = new SqlDataAdapter(sqlcomm))
                                    {
                                        Adapter.Fill(root);
                                    }
                                }
                                if (root.Rows.Count > 0)
                                {
                                    using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                    {
                                        var sqlcomm = new SqlCommand();
                                        sqlcomm.Connection = sqlKentavros;
                                        // ROOTID and PARENTID are stored as the values
                                        // CommonFunctions.getMOBID returns for the back-office
                                        // root and parent ids with table name SCA. PARENTINDEX is
                                        // copied unchanged.
                                        sqlcomm.CommandText = "Update SCA Set ROOTID =  @RootID , PARENTID = @ParentID, PARENTINDEX = @ParentIndex where ID = @ID";
                                        var id = item["ID"].ToString();
                                        var rootid = CommonFunctions.getMOBID("SCA", root.Rows[0]["ROOTID"]).ToString();
                                        var parentid = CommonFunctions.getMOBID("SCA", root.Rows[0]["PARENTID"]).ToString();
                                        var parentIndex = root.Rows[0]["PARENTINDEX"].ToString();
                                        sqlcomm.Parameters.Add(new SqlParameter("@ID", id));
                                        sqlcomm.Parameters.Add(new SqlParameter("@RootID", CommonFunctions.getMOBID("SCA", root.Rows[0]["ROOTID"])));
                                        sqlcomm.Parameters.Add(new SqlParameter("@ParentID", CommonFunctions.getMOBID("SCA", root.Rows[0]["PARENTID"])));
                                        sqlcomm.Parameters.Add(new SqlParameter("@ParentIndex", root.Rows[0]["PARENTINDEX"]));
                                        sqlKentavros.Open();
                                        sqlcomm.ExecuteNonQuery();
                                        sqlKentavros.Close();
                                    }
                                }
                                else
                                {
                                    using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                    {
                                        var sqlcomm = new SqlCommand();
                                        sqlcomm.Connection = sqlKentavros;
                                        // A category no longer returned by ORGVW_ITEMCATEGORY
                                        // loses its place in the tree, but its SCA row is kept.
                                        sqlcomm.CommandText = "Update SCA Set ROOTID =  null , PARENTID = null, PARENTINDEX = null where ID = @ID";
                                        var id = item["ID"].ToString();
                                        sqlcomm.Parameters.Add(new SqlParameter("@ID", id));
                                        sqlKentavros.Open();
                                        sqlcomm.ExecuteNonQuery();
                                        sqlKentavros.Close();
                                    }
                                }
                            }

                            // ORGTB_ITEM works as a change queue. Rows with a non-zero Event are
                            // processed here, and rows with Event = 0 in the Deleted part. A queue
                            // row is removed only after its item has been written to the mobile
                            // database, so a failed item is retried on the next run.
                            changesItems = new DataTable();
                            using (SqlConnection sqlKentavros = new Connection().BackOfficeConnection())
                            {
                                // The queue's ItemID column holds the item's back-office BOID. It
                                // is used below to read the item and its related rows from the
                                // ORGVW views.
                                SqlDataAdapter Adapter = new SqlDataAdapter(new SqlCommand() { Connection = sqlKentavros, CommandText = "Select * From ORGTB_ITEM Where Event !=0" });
                                Adapter.Fill(changesItems);
                            }
                            System.Console.WriteLine("ORGTB_ITEM count: " + changesItems.Rows.Count.ToString());
                            foreach (DataRow item in changesItems.Rows)
                            {
                                try
                                {
                                    // One DataSet per queued item, holding the item row and its
                                    // related rows. Each table is named after the mobile table it
                                    // feeds: STO, SCA, FPA, UNI, UNIB, BRC, LOT and SN.
                                    var changedItem = new DataSet();

                                    using (SqlConnection sqlKentavros = new Connection().BackOfficeConnection())
                                    {
                                        var sqlcomm = new SqlCommand();
                                        sqlcomm.Connection = sqlKentavros;
                                        sqlcomm.CommandText = "Select * From ORGVW_ITEM Where BOID=@BOID";
                                        // The single @BOID parameter, set to the queue row's
                                        // ItemID, is reused for all eight queries below. Only
                                        // CommandText changes between fills, so every one of those
                                        // queries must refer to the item id as @BOID.
                                        sqlcomm.Parameters.Add(new SqlParameter("@BOID", item["ItemID"]));
                                        using (SqlDataAdapter Adapter = new SqlDataAdapter(sqlcomm))
                                        {
                                            // Each Fill opens and closes the still-closed
                                            // connection by itself, so all eight reads share one
                                            // connection object without an explicit Open.
                                            DataTable tbl = new DataTable();
                                            tbl.TableName = "STO";
                                            Adapter.Fill(tbl);
                                            // Adding the filled table to the DataSet under this
                                            // name is what lets the loops below find it through
                                            // changedItem.Tables[...]; a misspelt name would make
                                            // that lookup return null.
                                            changedItem.Tables.Add(tbl);
                                        }

                                        // The joins through ORGVW_ITEM return the single category,
                                        // VAT row or unit that the item points at. A null foreign
                                        // key gives an empty table, and the matching loop below
                                        // then does nothing.
                                        sqlcomm.CommandText = "select ic.* from ORGVW_ITEMCATEGORY ic inner Join ORGVW_ITEM i on i.SCAID=ic.BOID where i.BOID=@BOID";
                                        using (SqlDataAdapter Adapter = new SqlDataAdapter(sqlcomm))
                                        {
                                            DataTable tbl = new DataTable();
                                            tbl.TableName = "SCA";
                                            Adapter.Fill(tbl);
                                            changedItem.Tables.Add(tbl);
                                        }

                                        sqlcomm.CommandText = "select v.* from ORGVW_VAT v inner Join ORGVW_ITEM i on i.FPAID=v.BOID where i.BOID=@BOID";
                                        using (SqlDataAdapter Adapter = new SqlDataAdapter(sqlcomm))
                                        {
                                            DataTable tbl = new DataTable();
                                            tbl.TableName = "FPA";
                                            Adapter.Fill(tbl);
                                            changedItem.Tables.Add(tbl);
                                        }

                                        // UNI is the item's main unit, reached through UNIID.
                                        sqlcomm.CommandText = "select mu.* from ORGVW_MEASUREMENTUNIT mu inner join ORGVW_ITEM i on i.UNIID=mu.BOID where i.BOID=@BOID";
                                        using (SqlDataAdapter Adapter = new SqlDataAdapter(sqlcomm))
                                        {
                                            DataTable tbl = new DataTable();
                                            tbl.TableName = "UNI";
                                            Adapter.Fill(tbl);
                                            changedItem.Tables.Add(tbl);
                                        }

                                        // UNIB is the item's second unit, reached through UNIBID.
                                        // It is read from the same measurement-unit view and
                                        // written to the same mobile UNI table as UNI.
                                        sqlcomm.CommandText = "select mu.* from ORGVW_MEASUREMENTUNIT mu inner join ORGVW_ITEM i on i.UNIBID=mu.BOID where i.BOID=@BOID";
                                        using (SqlDataAdapter Adapter = new SqlDataAdapter(sqlcomm))
                                        {
                                            DataTable tbl = new DataTable();
                                            tbl.TableName = "UNIB";
                                            Adapter.Fill(tbl);
                                            changedItem.Tables.Add(tbl);
                                        }

                                        // BRC, LOT and SN rows are selected by their STOID column,
                                        // which in these views holds the item's BOID.
                                        sqlcomm.CommandText = "Select ac.* From ORGVW_AlterCode ac Where ac.STOID=@BOID";
                                        using (SqlDataAdapter Adapter = new SqlDataAdapter(sqlcomm))
                                        {
                                            DataTable tbl = new DataTable();
                                            tbl.TableName = "BRC";
                                            Adapter.Fill(tbl);
                                            changedItem.Tables.Add(tbl);
                                        }

                                        sqlcomm.CommandText = "Select ac.* From ORGVW_Lot ac Where ac.STOID=@BOID";
                                        using (SqlDataAdapter Adapter = new SqlDataAdapter(sqlcomm))
                                        {
                                            DataTable tbl = new DataTable();
                                            tbl.TableName = "LOT";
                                            Adapter.Fill(tbl);
                                            changedItem.Tables.Add(tbl);
                                        }

                                        sqlcomm.CommandText = "Select ac.* From ORGVW_SN ac Where ac.STOID=@BOID";
                                        using (SqlDataAdapter Adapter = new SqlDataAdapter(sqlcomm))
                                        {
                                            DataTable tbl = new DataTable();
                                            tbl.TableName = "SN";
                                            Adapter.Fill(tbl);
                                            changedItem.Tables.Add(tbl);
                                        }

                                    }

                                    #region Sync Item Categories

                                    //Sync Item Category
                                    foreach (DataRow dr_itemcategory in changedItem.Tables["SCA"].Rows)
                                    {
                                        // The same BOID-keyed upsert as the full category pass
                                        // above, applied again to this item's own category. Its
                                        // ROOTID and PARENTID stay as the earlier hierarchy pass
                                        // set them.
                                        bool sca_exist2 = false;
                                        using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                        {
                                            var sqlcomm = new SqlCommand();
                                            sqlcomm.Connection = sqlKentavros;
                                            sqlcomm.CommandText = "Select count(1) from SCA where BOID = @BOID;";
                                            sqlcomm.Parameters.Add(new SqlParameter("@BOID", dr_itemcategory["BOID"]));
                                            sqlKentavros.Open();
                                            sca_exist2 = (int)sqlcomm.ExecuteScalar() > 0;
                                            sqlKentavros.Close();

                                        }

                                        if (sca_exist2)
                                        {
                                            using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                            {
                                                var sqlcomm = new SqlCommand();
                                                sqlcomm.Connection = sqlKentavros;
                                                sqlcomm.CommandText = "Update SCA Set Name=@Name, Notes=@Notes where BOID = @BOID;";
                                                sqlcomm.Parameters.Add(new SqlParameter("@Name", dr_itemcategory["NAME"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@Notes", dr_itemcategory["NOTES"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@BOID", dr_itemcategory["BOID"]));
                                                sqlKentavros.Open();
                                                sqlcomm.ExecuteNonQuery();
                                                sqlKentavros.Close();
                                            }
                                        }
                                        else
                                        {
                                            using (SqlConnection Odyssey_Connection = new Connection().MobileConnection())
                                            {
                                                var sqlcomm = new SqlCommand();
                                                sqlcomm.Connection = Odyssey_Connection;
                                                sqlcomm.CommandText = "Insert Into SCA (NAME, NOTES,BOID) Values (@Name, @Notes, @BOID);";
                                                sqlcomm.Parameters.Add(new SqlParameter("@Name", dr_itemcategory["NAME"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@Notes", dr_itemcategory["NOTES"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@BOID", dr_itemcategory["BOID"]));
                                                Odyssey_Connection.Open();
                                                sqlcomm.ExecuteNonQuery();
                                                Odyssey_Connection.Close();
                                            }
                                        }
                                    }

                                    #endregion

                                    #region Sync UNI

                                    //Sync UNI
                                    foreach (DataRow dr_muid in changedItem.Tables["UNI"].Rows)
                                    {
                                        // Units are upserted by BOID, carrying name, abbreviation
                                        // and AADECODE.
                                        bool muid_exist = false;
                                        using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                        {
                                            var sqlcomm = new SqlCommand();
                                            sqlcomm.Connection = sqlKentavros;
                                            sqlcomm.CommandText = "Select count(1) from UNI where BOID = @BOID;";
                                            sqlcomm.Parameters.Add(new SqlParameter("@BOID", dr_muid["BOID"]));
                                            sqlKentavros.Open();
                                            muid_exist = (int)sqlcomm.ExecuteScalar() > 0;
                                            sqlKentavros.Close();

                                        }

                                        if (muid_exist)
                                        {
                                            using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                            {
                                                var sqlcomm = new SqlCommand();
                                                sqlcomm.Connection = sqlKentavros;
                                                // All three descriptive columns are overwritten on
                                                // every update, so the mobile unit always mirrors
                                                // the back-office values.
                                                sqlcomm.CommandText = "Update UNI Set Name=@Name, ABBR=@Abbr,AADECODE=@AADECODE Where BOID = @BOID;";
                                                sqlcomm.Parameters.Add(new SqlParameter("@Name", dr_muid["NAME"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@Abbr", dr_muid["ABBR"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@AADECODE", dr_muid["AADECODE"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@BOID", dr_muid["BOID"]));
                                                sqlKentavros.Open();
                                                sqlcomm.ExecuteNonQuery();
                                                sqlKentavros.Close();
                                            }
                                        }
                                        else
                                        {
                                            using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                            {
                                                var sqlcomm = new SqlCommand();
                                                sqlcomm.Connection = sqlKentavros;
                                                sqlcomm.CommandText = "Insert Into UNI (NAME, ABBR,AADECODE, BOID) values (@Name, @Abbr,@AADECODE, @BOID);";
                                                sqlcomm.Parameters.Add(new SqlParameter("@Name", dr_muid["NAME"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@Abbr", dr_muid["ABBR"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@AADECODE", dr_muid["AADECODE"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@BOID", dr_muid["BOID"]));
                                                sqlKentavros.Open();
                                                sqlcomm.ExecuteNonQuery();
                                                sqlKentavros.Close();
                                            }
                                        }
                                    }

                                    #endregion

                                    #region Sync UNIB

                                    //Sync UNIB
                                    foreach (DataRow dr_unibid in changedItem.Tables["UNIB"].Rows)
                                    {
                                        // This loop checks and writes the UNI table, not a
                                        // separate one. When the item's two units are the same,
                                        // the second loop just updates the row the first loop
                                        // wrote.
                                        bool unib_exist = false;
                                        using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                        {
                                            var sqlcomm = new SqlCommand();
                                            sqlcomm.Connection = sqlKentavros;
                                            sqlcomm.CommandText = "Select count(1) from UNI where BOID = @BOID;";
                                            sqlcomm.Parameters.Add(new SqlParameter("@BOID", dr_unibid["BOID"]));
                                            sqlKentavros.Open();
                                            unib_exist = (int)sqlcomm.ExecuteScalar() > 0;
                                            sqlKentavros.Close();

                                        }

                                        if (unib_exist)
                                        {
                                            using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                            {
                                                var sqlcomm = new SqlCommand();
                                                sqlcomm.Connection = sqlKentavros;
                                                sqlcomm.CommandText = "Update UNI Set Name=@Name, ABBR=@Abbr,AADECODE=@AADECODE Where BOID = @BOID;";
                                                sqlcomm.Parameters.Add(new SqlParameter("@Name", dr_unibid["NAME"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@Abbr", dr_unibid["ABBR"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@AADECODE", dr_unibid["AADECODE"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@BOID", dr_unibid["BOID"]));
                                                sqlKentavros.Open();
                                                sqlcomm.ExecuteNonQuery();
                                                sqlKentavros.Close();
                                            }
                                        }
                                        else
                                        {
                                            using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                            {
                                                var sqlcomm = new SqlCommand();
                                                sqlcomm.Connection = sqlKentavros;
                                                sqlcomm.CommandText = "Insert Into UNI(Name,Abbr,AADECODE,BOID) Values (@Name, @Abbr,@AADECODE,@BOID);";
                                                sqlcomm.Parameters.Add(new SqlParameter("@Name", dr_unibid["NAME"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@Abbr", dr_unibid["ABBR"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@AADECODE", dr_unibid["AADECODE"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@BOID", dr_unibid["BOID"]));
                                                sqlKentavros.Open();
                                                sqlcomm.ExecuteNonQuery();
                                                sqlKentavros.Close();
                                            }
                                        }
                                    }

                                    #endregion

                                    #region Sync FPA

                                    //Sync FPA
                                    foreach (DataRow dr_vatid in changedItem.Tables["FPA"].Rows)
                                    {
                                        // A VAT row carries the three columns BASIC, LOW and FREE
                                        // alongside its name, and all four are refreshed on
                                        // update.
                                        bool fpa_exist = false;
                                        using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                        {
                                            var sqlcomm = new SqlCommand();
                                            sqlcomm.Connection = sqlKentavros;
                                            sqlcomm.CommandText = "Select count(1) from FPA where BOID = @BOID;";
                                            sqlcomm.Parameters.Add(new SqlParameter("@BOID", dr_vatid["BOID"]));
                                            sqlKentavros.Open();
                                            fpa_exist = (int)sqlcomm.ExecuteScalar() > 0;
                                            sqlKentavros.Close();

                                        }

                                        if (fpa_exist)
                                        {
                                            using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                            {
                                                var sqlcomm = new SqlCommand();
                                                sqlcomm.Connection = sqlKentavros;
                                                sqlcomm.CommandText = "Update FPA Set Name=@Name, BASIC=@Basic, LOW=@Low, FREE=@Free Where BOID = @BOID;";
                                                sqlcomm.Parameters.Add(new SqlParameter("@Name", dr_vatid["NAME"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@Basic", dr_vatid["BASIC"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@Low", dr_vatid["LOW"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@Free", dr_vatid["FREE"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@BOID", dr_vatid["BOID"]));
                                                sqlKentavros.Open();
                                                sqlcomm.ExecuteNonQuery();
                                                sqlKentavros.Close();
                                            }
                                        }
                                        else
                                        {
                                            using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                            {
                                                var sqlcomm = new SqlCommand();
                                                sqlcomm.Connection = sqlKentavros;
                                                // The insert has no column list, so it depends on
                                                // the FPA table having exactly these five writable
                                                // columns, in the order Name, Basic, Low, Free,
                                                // BOID.
                                                sqlcomm.CommandText = "Insert Into FPA Values (@Name, @Basic, @Low, @Free, @BOID);";
                                                sqlcomm.Parameters.Add(new SqlParameter("@Name", dr_vatid["NAME"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@Basic", dr_vatid["BASIC"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@Low", dr_vatid["LOW"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@Free", dr_vatid["FREE"]));
                                                sqlcomm.Parameters.Add(new SqlParameter("@BOID", dr_vatid["BOID"]));
                                                sqlKentavros.Open();
                                                sqlcomm.ExecuteNonQuery();
                                                sqlKentavros.Close();
                                            }
                                        }
                                    }

                                    #endregion

                                    #region Sync STO

                                    //Sync STO
                                    foreach (DataRow dr_sto in changedItem.Tables["STO"].Rows)
                                    {
                                        // Each STO row has its own try, whose catch is the Mobile
                                        // Errors block below. The queue-row delete at the end of
                                        // this try is skipped whenever the item, its lots, or
                                        // anything else not caught separately fails.
                                        try
                                        {
                                            bool sto_exist = false;
                                            using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                            {
                                                var sqlcomm = new SqlCommand();
                                                sqlcomm.Connection = sqlKentavros;
                                                sqlcomm.CommandText = "Select count(1) from STO where BOID = @BOID;";
                                                // BOID is passed as a string, and the count decides
                                                // between the update and insert statements below.
                                                sqlcomm.Parameters.Add(new SqlParameter("@BOID", dr_sto["BOID"].ToString()));
                                                sqlKentavros.Open();
                                                sto_exist = (int)sqlcomm.ExecuteScalar() > 0;
                                                sqlKentavros.Close();

                                            }

                                            if (sto_exist)
                                            {
                                                using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                                {
                                                    var sqlcomm = new SqlCommand();
                                                    sqlcomm.Connection = sqlKentavros;
                                                    // A full overwrite of the mobile item from the view:
                                                    // every listed column takes the back-office value,
                                                    // including NEW and DELETED. The foreign keys SCAID,
                                                    // FPAID, UNIID and UNIBID are passed to
                                                    // CommonFunctions.getMOBID together with their table
                                                    // name, and its results are stored.
                                                    sqlcomm.CommandText = "Update STO Set CODE=@Code, NOTES=@Notes, SCAID=@ScaID, FPAID=@FpaID, UNIID=@UniID, UNIBID=@UniBID, ABRATIO=@ABRatio, HASSPECIALUNIT=@HASSPECIALUNIT, SPECIALUNITRATIO = @SPECIALUNITRATIO ,ACTIVE=@Active, PRICE=@Price, STARTINGPRICE=@SPrice, COSTPRICE=@CPrice, DISCA=@DiscA, DISCB=@DiscB, SETKIT=@SetKit, PROT=@Prot, PCODE1=@PCode1, PCODE2=@PCode2, PART=@Part, NEW=@New,  ISREFPACKAGING=@ISREFPACKAGING, EXTRACHARGE=@EXTRACHARGE, ITMSALESREMARK=@ITMSALESREMARK, BLOCKSALES=@BLOCKSALES, BLOCKPURCHASE=@BLOCKPURCHASE, DELETED=@Deleted,itemweight=@itemweight,itemvolume=@itemvolume,STRING0=@STRING0,STRING1=@STRING1,STRING2=@STRING2,NUMBER0=@NUMBER0,NUMBER1=@NUMBER1,NUMBER2=@NUMBER2,BOOL0=@BOOL0,BOOL1=@BOOL1,BOOL2=@BOOL2,ISLOTTRACKING=@ISLOTTRACKING,MAINSUPPLIERCODE=@MAINSUPPLIERCODE,ISSNTracking=@ISSNTracking Where BOID = @BOID;";
                                                    sqlcomm.Parameters.Add(new SqlParameter("@Code", dr_sto["CODE"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@Notes", dr_sto["NOTES"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@ScaID", CommonFunctions.getMOBID("SCA", dr_sto["SCAID"])));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@FpaID", CommonFunctions.getMOBID("FPA", dr_sto["FPAID"])));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@UniID", CommonFunctions.getMOBID("UNI", dr_sto["UNIID"])));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@UniBID", CommonFunctions.getMOBID("UNI", dr_sto["UNIBID"])));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@ABRatio", dr_sto["ABRATIO"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@HASSPECIALUNIT", dr_sto["HASSPECIALUNIT"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@SPECIALUNITRATIO", dr_sto["SPECIALUNITRATIO"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@Active", dr_sto["ACTIVE"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@Price", dr_sto["PRICE"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@SPrice", dr_sto["STARTINGPRICE"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@CPrice", dr_sto["COSTPRICE"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@DiscA", dr_sto["DISCA"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@DiscB", dr_sto["DISCB"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@SetKit", dr_sto["SETKIT"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@Prot", dr_sto["PROT"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@PCode1", dr_sto["PCODE1"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@Pcode2", dr_sto["PCODE2"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@Part", dr_sto["PART"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@ISREFPACKAGING", dr_sto["ISREFPACKAGING"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@EXTRACHARGE", dr_sto["EXTRACHARGE"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@ITMSALESREMARK", dr_sto["ITMSALESREMARK"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@BLOCKSALES", dr_sto["BLOCKSALES"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@BLOCKPURCHASE", dr_sto["BLOCKPURCHASE"]));
                                                    // NEW is taken from the view, so the value the back
                                                    // office reports decides whether the Create region
                                                    // selects this item on a later run.
                                                    sqlcomm.Parameters.Add(new SqlParameter("@New", dr_sto["NEW"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@Deleted", dr_sto["DELETED"]));
                                                    // An empty weight is sent as DBNull. This includes a
                                                    // NULL column, because DBNull.ToString() is an empty
                                                    // string. Any other value is parsed back to decimal
                                                    // with the current culture. For example, 1.5 prints
                                                    // as "1,5" under a culture that uses comma decimals,
                                                    // and parses back to 1.5 under that same culture.
                                                    sqlcomm.Parameters.Add(new SqlParameter("@itemweight", string.IsNullOrEmpty(dr_sto["itemweight"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_sto["itemweight"].ToString())));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@itemvolume", string.IsNullOrEmpty(dr_sto["itemvolume"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_sto["itemvolume"].ToString())));
                                                    // BOID is passed as a string, matching the form used
                                                    // in the existence check above.
                                                    sqlcomm.Parameters.Add(new SqlParameter("@BOID", dr_sto["BOID"].ToString()));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@STRING0", dr_sto["STRING0"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@STRING1", dr_sto["STRING1"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@STRING2", dr_sto["STRING2"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@NUMBER0", dr_sto["NUMBER0"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@NUMBER1", dr_sto["NUMBER1"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@NUMBER2", dr_sto["NUMBER2"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@BOOL0", dr_sto["BOOL0"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@BOOL1", dr_sto["BOOL1"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@BOOL2", dr_sto["BOOL2"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@ISLOTTRACKING", dr_sto["ISLOTTRACKING"]));
                                                    // The view's MAINSUPCODE and SNTracking columns feed
                                                    // the differently named mobile columns
                                                    // MAINSUPPLIERCODE and ISSNTracking.
                                                    sqlcomm.Parameters.Add(new SqlParameter("@MAINSUPPLIERCODE", dr_sto["MAINSUPCODE"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@ISSNTracking", dr_sto["SNTracking"]));
                                                    sqlKentavros.Open();
                                                    sqlcomm.ExecuteNonQuery();
                                                    sqlKentavros.Close();
                                                }
                                            }
                                            else
                                            {
                                                using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                                {
                                                    var sqlcomm = new SqlCommand();
                                                    sqlcomm.Connection = sqlKentavros;
                                                    // The insert lists the same columns as the update.
                                                    // Adding a column means changing both statements and
                                                    // both parameter lists.
                                                    sqlcomm.CommandText = "Insert Into STO (CODE, NOTES, SCAID, FPAID, UNIID, UNIBID, ABRATIO, HASSPECIALUNIT, SPECIALUNITRATIO, ACTIVE, PRICE, STARTINGPRICE, COSTPRICE, DISCA, DISCB, SETKIT, PROT, PCODE1, PCODE2, PART, ISREFPACKAGING, EXTRACHARGE, ITMSALESREMARK, BLOCKSALES, BLOCKPURCHASE, NEW, DELETED, BOID,itemweight,itemvolume,STRING0,STRING1,STRING2,NUMBER0,NUMBER1,NUMBER2,BOOL0,BOOL1,BOOL2,ISLOTTRACKING,MAINSUPPLIERCODE,ISSNTracking) Values (@Code, @Notes, @ScaID, @FpaID, @UniID, @UniBID, @ABRatio, @HASSPECIALUNIT, @SPECIALUNITRATIO, @Active, @Price, @SPrice, @CPrice, @DiscA, @DiscB, @SetKit, @Prot, @PCode1, @Pcode2, @Part, @ISREFPACKAGING, @EXTRACHARGE, @ITMSALESREMARK, @BLOCKSALES, @BLOCKPURCHASE, @New, @Deleted, @BOID,@itemweight,@itemvolume,@STRING0,@STRING1,@STRING2,@NUMBER0,@NUMBER1,@NUMBER2,@BOOL0,@BOOL1,@BOOL2,@ISLOTTRACKING,@MAINSUPPLIERCODE,@ISSNTracking);";
                                                    sqlcomm.Parameters.Add(new SqlParameter("@Code", dr_sto["CODE"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@Notes", dr_sto["NOTES"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@ScaID", CommonFunctions.getMOBID("SCA", dr_sto["SCAID"])));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@FpaID", CommonFunctions.getMOBID("FPA", dr_sto["FPAID"])));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@UniID", CommonFunctions.getMOBID("UNI", dr_sto["UNIID"])));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@UniBID", CommonFunctions.getMOBID("UNI", dr_sto["UNIBID"])));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@ABRatio", dr_sto["ABRATIO"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@HASSPECIALUNIT", dr_sto["HASSPECIALUNIT"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@SPECIALUNITRATIO", dr_sto["SPECIALUNITRATIO"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@Active", dr_sto["ACTIVE"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@Price", dr_sto["PRICE"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@SPrice", dr_sto["STARTINGPRICE"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@CPrice", dr_sto["COSTPRICE"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@DiscA", dr_sto["DISCA"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@DiscB", dr_sto["DISCB"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@SetKit", dr_sto["SETKIT"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@Prot", dr_sto["PROT"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@PCode1", dr_sto["PCODE1"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@Pcode2", dr_sto["PCODE2"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@Part", dr_sto["PART"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@ISREFPACKAGING", dr_sto["ISREFPACKAGING"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@EXTRACHARGE", dr_sto["EXTRACHARGE"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@ITMSALESREMARK", dr_sto["ITMSALESREMARK"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@BLOCKSALES", dr_sto["BLOCKSALES"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@BLOCKPURCHASE", dr_sto["BLOCKPURCHASE"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@New", dr_sto["NEW"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@Deleted", dr_sto["DELETED"]));
                                                    // The same empty-to-DBNull and culture-dependent
                                                    // decimal round trip as in the update branch.
                                                    sqlcomm.Parameters.Add(new SqlParameter("@itemweight", string.IsNullOrEmpty(dr_sto["itemweight"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_sto["itemweight"].ToString())));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@itemvolume", string.IsNullOrEmpty(dr_sto["itemvolume"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_sto["itemvolume"].ToString())));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@STRING0", dr_sto["STRING0"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@STRING1", dr_sto["STRING1"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@STRING2", dr_sto["STRING2"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@NUMBER0", dr_sto["NUMBER0"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@NUMBER1", dr_sto["NUMBER1"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@NUMBER2", dr_sto["NUMBER2"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@BOOL0", dr_sto["BOOL0"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@BOOL1", dr_sto["BOOL1"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@BOOL2", dr_sto["BOOL2"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@BOID", dr_sto["BOID"].ToString()));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@ISLOTTRACKING", dr_sto["ISLOTTRACKING"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@MAINSUPPLIERCODE", dr_sto["MAINSUPCODE"]));
                                                    sqlcomm.Parameters.Add(new SqlParameter("@ISSNTracking", dr_sto["SNTracking"]));

                                                    sqlKentavros.Open();
                                                    sqlcomm.ExecuteNonQuery();
                                                    sqlKentavros.Close();
                                                }

                                            }

                                            #region Sync BRC

                                            //Sync BRC
                                            foreach (DataRow dr_brc in changedItem.Tables["BRC"].Rows)
                                            {
                                                // The item's barcodes are upserted by BOID. This
                                                // loop runs after the STO row above has been
                                                // written, so the STOID lookup below can find the
                                                // mobile item.
                                                bool brc_exist = false;
                                                using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                                {
                                                    var sqlcomm = new SqlCommand();
                                                    sqlcomm.Connection = sqlKentavros;
                                                    sqlcomm.CommandText = "Select count(1) from BRC where BOID = @BOID;";
                                                    sqlcomm.Parameters.Add(new SqlParameter("@BOID", dr_brc["BOID"].ToString()));
                                                    sqlKentavros.Open();
                                                    brc_exist = (int)sqlcomm.ExecuteScalar() > 0;
                                                    sqlKentavros.Close();

                                                }

                                                // Each barcode has its own try. A bad barcode is
                                                // logged under Sync BRC Mobile ERROR, and the rest
                                                // of the item still goes ahead, including the queue
                                                // delete.
                                                try
                                                {
                                                    if (brc_exist)
                                                    {
                                                        using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                                        {
                                                            var sqlcomm = new SqlCommand();
                                                            sqlcomm.Connection = sqlKentavros;
                                                            // NEW is copied from the back-office row. That
                                                            // copied value decides whether the AlterCodes region
                                                            // treats the barcode as new on a later run.
                                                            sqlcomm.CommandText = "Update BRC Set STOID=@StoID, BARCODE=@BarCode, ITEMS=@Items, PVALUE1=@PValue1, PVALUE2=@PValue2, NEW=@New Where BOID = @BOID;";
                                                            // The view's STOID is the back-office item id.
                                                            // getMOBID with STO turns it into the mobile STO id
                                                            // that BRC.STOID holds, as the join in the
                                                            // AlterCodes query shows.
                                                            sqlcomm.Parameters.Add(new SqlParameter("@StoID", CommonFunctions.getMOBID("STO", dr_brc["STOID"])));
                                                            sqlcomm.Parameters.Add(new SqlParameter("@BarCode", dr_brc["BARCODE"]));
                                                            sqlcomm.Parameters.Add(new SqlParameter("@Items", dr_brc["ITEMS"]));
                                                            sqlcomm.Parameters.Add(new SqlParameter("@PValue1", dr_brc["PVALUE1"]));
                                                            sqlcomm.Parameters.Add(new SqlParameter("@PValue2", dr_brc["PVALUE2"]));
                                                            sqlcomm.Parameters.Add(new SqlParameter("@New", dr_brc["NEW"]));
                                                            sqlcomm.Parameters.Add(new SqlParameter("@BOID", dr_brc["BOID"].ToString()));
                                                            sqlKentavros.Open();
                                                            sqlcomm.ExecuteNonQuery();
                                                            sqlKentavros.Close();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                                        {
                                                            var sqlcomm = new SqlCommand();
                                                            sqlcomm.Connection = sqlKentavros;
                                                            // New barcodes start with Deleted=0. The update
                                                            // branch above does not set Deleted, so an existing
                                                            // barcode keeps whatever deleted flag it already
                                                            // has.
                                                            sqlcomm.CommandText = "Insert Into BRC (STOID,BARCODE,ITEMS,PVALUE1,PVALUE2,NEW,BOID,Deleted) VALUES (@StoID, @BarCode, @Items, @PValue1, @PValue2, @New, @BOID,0);";
                                                            sqlcomm.Parameters.Add(new SqlParameter("@StoID", CommonFunctions.getMOBID("STO", dr_brc["STOID"])));
                                                            sqlcomm.Parameters.Add(new SqlParameter("@BarCode", dr_brc["BARCODE"]));
                                                            sqlcomm.Parameters.Add(new SqlParameter("@Items", dr_brc["ITEMS"]));
                                                            sqlcomm.Parameters.Add(new SqlParameter("@PValue1", dr_brc["PVALUE1"]));
                                                            sqlcomm.Parameters.Add(new SqlParameter("@PValue2", dr_brc["PVALUE2"]));
                                                            sqlcomm.Parameters.Add(new SqlParameter("@New", dr_brc["NEW"]));
                                                            sqlcomm.Parameters.Add(new SqlParameter("@BOID", dr_brc["BOID"].ToString()));
                                                            sqlKentavros.Open();
                                                            sqlcomm.ExecuteNonQuery();
                                                            sqlKentavros.Close();
                                                        }

                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    SetError.NewError("Sync BRC Mobile ERROR", ex, ex.Message);
                                                }
                                            }

                                            #endregion

                                            #region Sync Lots

                                            //Sync Lots
                                            foreach (DataRow dr_lot in changedItem.Tables["LOT"].Rows)
                                            {
                                                // Lots have no try of their own. A failure on any
                                                // lot, such as a parse error, jumps to the Mobile
                                                // Errors catch. That skips the remaining lots, the
                                                // serial numbers and the queue delete for this item.
                                                bool lot_exist = false;
                                                using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                                {
                                                    var sqlcomm = new SqlCommand();
                                                    sqlcomm.Connection = sqlKentavros;
                                                    // Lots use the count-then-write upsert keyed by
                                                    // BOID, like the other mobile tables above.
                                                    sqlcomm.CommandText = "Select count(1) from LOT where BOID = @BOID;";
                                                    sqlcomm.Parameters.Add(new SqlParameter("@BOID", dr_lot["BOID"].ToString()));
                                                    sqlKentavros.Open();
                                                    lot_exist = (int)sqlcomm.ExecuteScalar() > 0;
                                                    sqlKentavros.Close();

                                                }


                                                if (lot_exist)
                                                {
                                                    using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                                    {
                                                        var sqlcomm = new SqlCommand
                                                        {
                                                            Connection = sqlKentavros,
                                                            CommandText = "Update LOT Set STOID=@STOID,CODE=@CODE,ALTERCODE=@ALTERCODE,PRODUCTIONDATE=@PRODUCTIONDATE,EXPIRATIONDATE=@EXPIRATIONDATE, DAYSBEFOREEXPIRE=@DAYSBEFOREEXPIRE, DAYSAFTEREXPIRED=@DAYSAFTEREXPIRED,BLOCKSALES=@BLOCKSALES,COMMENTS=@COMMENTS,ACTIVE=@ACTIVE, STRING0=@STRING0,STRING1=@STRING1,STRING2=@STRING2,STRING3=@STRING3,STRING4=@STRING4,STRING5=@STRING5,STRING6=@STRING6,NUMBER0=@NUMBER0,NUMBER1=@NUMBER1,NUMBER2=@NUMBER2,NUMBER3=@NUMBER3,NUMBER4=@NUMBER4,NUMBER5=@NUMBER5,NUMBER6=@NUMBER6,DATE0=@DATE0,DATE1=@DATE1,DATE2=@DATE2,BOOL0=@BOOL0,BOOL1=@BOOL1,BOOL2=@BOOL2,BOOL3=@BOOL3,BOOL4=@BOOL4,BOOL5=@BOOL5,isNew=0 Where BOID = @BOID;",
                                                            Parameters = { new SqlParameter("@StoID", CommonFunctions.getMOBID("STO", dr_lot["STOID"])) }
                                                        };
                                                        // Text that is null, empty or only whitespace is
                                                        // written as DBNull, so a CODE of "  " is stored as
                                                        // NULL rather than as spaces.
                                                        sqlcomm.Parameters.Add(new SqlParameter("@CODE", (!string.IsNullOrWhiteSpace(dr_lot["CODE"].ToString()) ? dr_lot["CODE"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@ALTERCODE", (!string.IsNullOrWhiteSpace(dr_lot["ALTERCODE"].ToString()) ? dr_lot["ALTERCODE"].ToString() : (object)DBNull.Value)));
                                                        // Dates make a round trip through text.
                                                        // DateTime.ToString and DateTime.Parse both use the
                                                        // current culture, so within one culture a value
                                                        // parses back to the same date and time. An empty or
                                                        // NULL value becomes DBNull.
                                                        sqlcomm.Parameters.Add(new SqlParameter("@PRODUCTIONDATE", (string.IsNullOrWhiteSpace(dr_lot["PRODUCTIONDATE"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr_lot["PRODUCTIONDATE"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@EXPIRATIONDATE", (string.IsNullOrWhiteSpace(dr_lot["EXPIRATIONDATE"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr_lot["EXPIRATIONDATE"].ToString()))));
                                                        // Day counts, and BLOCKSALES and ACTIVE below, are
                                                        // passed as their text form, for example 30 or True,
                                                        // and SQL Server converts them to the column types.
                                                        sqlcomm.Parameters.Add(new SqlParameter("@DAYSBEFOREEXPIRE", (!string.IsNullOrWhiteSpace(dr_lot["DAYSBEFOREEXPIRE"].ToString()) ? dr_lot["DAYSBEFOREEXPIRE"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@DAYSAFTEREXPIRED", (!string.IsNullOrWhiteSpace(dr_lot["DAYSAFTEREXPIRED"].ToString()) ? dr_lot["DAYSAFTEREXPIRED"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BLOCKSALES", (!string.IsNullOrWhiteSpace(dr_lot["BLOCKSALES"].ToString()) ? dr_lot["BLOCKSALES"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@COMMENTS", (!string.IsNullOrWhiteSpace(dr_lot["COMMENTS"].ToString()) ? dr_lot["COMMENTS"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@ACTIVE", (!string.IsNullOrWhiteSpace(dr_lot["ACTIVE"].ToString()) ? dr_lot["ACTIVE"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BOID", dr_lot["BOID"].ToString()));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@STRING0", (!string.IsNullOrWhiteSpace(dr_lot["STRING0"].ToString()) ? dr_lot["STRING0"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@STRING1", (!string.IsNullOrWhiteSpace(dr_lot["STRING1"].ToString()) ? dr_lot["STRING1"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@STRING2", (!string.IsNullOrWhiteSpace(dr_lot["STRING2"].ToString()) ? dr_lot["STRING2"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@STRING3", (!string.IsNullOrWhiteSpace(dr_lot["STRING3"].ToString()) ? dr_lot["STRING3"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@STRING4", (!string.IsNullOrWhiteSpace(dr_lot["STRING4"].ToString()) ? dr_lot["STRING4"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@STRING5", (!string.IsNullOrWhiteSpace(dr_lot["STRING5"].ToString()) ? dr_lot["STRING5"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@STRING6", (!string.IsNullOrWhiteSpace(dr_lot["STRING6"].ToString()) ? dr_lot["STRING6"].ToString() : (object)DBNull.Value)));
                                                        // NUMBER columns are parsed with decimal.Parse under
                                                        // the current culture, which reads back the text
                                                        // ToString produced on the same thread.
                                                        sqlcomm.Parameters.Add(new SqlParameter("@NUMBER0", (string.IsNullOrWhiteSpace(dr_lot["NUMBER0"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_lot["NUMBER0"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@NUMBER1", (string.IsNullOrWhiteSpace(dr_lot["NUMBER1"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_lot["NUMBER1"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@NUMBER2", (string.IsNullOrWhiteSpace(dr_lot["NUMBER2"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_lot["NUMBER2"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@NUMBER3", (string.IsNullOrWhiteSpace(dr_lot["NUMBER3"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_lot["NUMBER3"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@NUMBER4", (string.IsNullOrWhiteSpace(dr_lot["NUMBER4"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_lot["NUMBER4"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@NUMBER5", (string.IsNullOrWhiteSpace(dr_lot["NUMBER5"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_lot["NUMBER5"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@NUMBER6", (string.IsNullOrWhiteSpace(dr_lot["NUMBER6"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_lot["NUMBER6"].ToString()))));
                                                        // The DATE columns follow the same text round trip
                                                        // as the production and expiration dates.
                                                        sqlcomm.Parameters.Add(new SqlParameter("@DATE0", (string.IsNullOrWhiteSpace(dr_lot["DATE0"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr_lot["DATE0"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@DATE1", (string.IsNullOrWhiteSpace(dr_lot["DATE1"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr_lot["DATE1"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@DATE2", (string.IsNullOrWhiteSpace(dr_lot["DATE2"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr_lot["DATE2"].ToString()))));
                                                        // A DataRow bool prints as True or False, which
                                                        // bool.Parse reads back. A NULL prints as empty and
                                                        // becomes DBNull.
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BOOL0", (string.IsNullOrWhiteSpace(dr_lot["BOOL0"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_lot["BOOL0"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BOOL1", (string.IsNullOrWhiteSpace(dr_lot["BOOL1"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_lot["BOOL1"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BOOL2", (string.IsNullOrWhiteSpace(dr_lot["BOOL2"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_lot["BOOL2"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BOOL3", (string.IsNullOrWhiteSpace(dr_lot["BOOL3"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_lot["BOOL3"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BOOL4", (string.IsNullOrWhiteSpace(dr_lot["BOOL4"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_lot["BOOL4"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BOOL5", (string.IsNullOrWhiteSpace(dr_lot["BOOL5"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_lot["BOOL5"].ToString()))));

                                                        sqlKentavros.Open();
                                                        sqlcomm.ExecuteNonQuery();
                                                        sqlKentavros.Close();
                                                    }
                                                }
                                                else
                                                {
                                                    using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                                    {
                                                        // The insert writes isNew=0 directly, so a lot
                                                        // arriving from the back office is never selected by
                                                        // the Lots push region.
                                                        var sqlcomm = new SqlCommand
                                                        {
                                                            Connection = sqlKentavros,
                                                            CommandText = "Insert Into LOT(STOID,CODE,ALTERCODE,PRODUCTIONDATE,EXPIRATIONDATE,DAYSBEFOREEXPIRE,DAYSAFTEREXPIRED,BLOCKSALES,COMMENTS,ACTIVE,STRING0,STRING1,STRING2,STRING3,STRING4,STRING5,STRING6,NUMBER0,NUMBER1,NUMBER2,NUMBER3,NUMBER4,NUMBER5,NUMBER6,DATE0,DATE1,DATE2,BOOL0,BOOL1,BOOL2,BOOL3,BOOL4,BOOL5,isNew,BOID) Values (@STOID,@CODE,@ALTERCODE,@PRODUCTIONDATE,@EXPIRATIONDATE,@DAYSBEFOREEXPIRE,@DAYSAFTEREXPIRED,@BLOCKSALES,@COMMENTS,@ACTIVE,@STRING0,@STRING1,@STRING2,@STRING3,@STRING4,@STRING5,@STRING6,@NUMBER0,@NUMBER1,@NUMBER2,@NUMBER3,@NUMBER4,@NUMBER5,@NUMBER6,@DATE0,@DATE1,@DATE2,@BOOL0,@BOOL1,@BOOL2,@BOOL3,@BOOL4,@BOOL5,0,@BOID);",
                                                            Parameters = { new SqlParameter("@StoID", CommonFunctions.getMOBID("STO", dr_lot["STOID"])) }
                                                        };
                                                        // The parameter values are built exactly as in the
                                                        // update branch; only the statement differs.
                                                        sqlcomm.Parameters.Add(new SqlParameter("@CODE", (!string.IsNullOrWhiteSpace(dr_lot["CODE"].ToString()) ? dr_lot["CODE"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@ALTERCODE", (!string.IsNullOrWhiteSpace(dr_lot["ALTERCODE"].ToString()) ? dr_lot["ALTERCODE"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@PRODUCTIONDATE", (string.IsNullOrWhiteSpace(dr_lot["PRODUCTIONDATE"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr_lot["PRODUCTIONDATE"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@EXPIRATIONDATE", (string.IsNullOrWhiteSpace(dr_lot["EXPIRATIONDATE"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr_lot["EXPIRATIONDATE"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@DAYSBEFOREEXPIRE", (!string.IsNullOrWhiteSpace(dr_lot["DAYSBEFOREEXPIRE"].ToString()) ? dr_lot["DAYSBEFOREEXPIRE"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@DAYSAFTEREXPIRED", (!string.IsNullOrWhiteSpace(dr_lot["DAYSAFTEREXPIRED"].ToString()) ? dr_lot["DAYSAFTEREXPIRED"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BLOCKSALES", (!string.IsNullOrWhiteSpace(dr_lot["BLOCKSALES"].ToString()) ? dr_lot["BLOCKSALES"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@COMMENTS", (!string.IsNullOrWhiteSpace(dr_lot["COMMENTS"].ToString()) ? dr_lot["COMMENTS"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@ACTIVE", (!string.IsNullOrWhiteSpace(dr_lot["ACTIVE"].ToString()) ? dr_lot["ACTIVE"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BOID", dr_lot["BOID"].ToString()));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@STRING0", (!string.IsNullOrWhiteSpace(dr_lot["STRING0"].ToString()) ? dr_lot["STRING0"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@STRING1", (!string.IsNullOrWhiteSpace(dr_lot["STRING1"].ToString()) ? dr_lot["STRING1"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@STRING2", (!string.IsNullOrWhiteSpace(dr_lot["STRING2"].ToString()) ? dr_lot["STRING2"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@STRING3", (!string.IsNullOrWhiteSpace(dr_lot["STRING3"].ToString()) ? dr_lot["STRING3"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@STRING4", (!string.IsNullOrWhiteSpace(dr_lot["STRING4"].ToString()) ? dr_lot["STRING4"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@STRING5", (!string.IsNullOrWhiteSpace(dr_lot["STRING5"].ToString()) ? dr_lot["STRING5"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@STRING6", (!string.IsNullOrWhiteSpace(dr_lot["STRING6"].ToString()) ? dr_lot["STRING6"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@NUMBER0", (string.IsNullOrWhiteSpace(dr_lot["NUMBER0"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_lot["NUMBER0"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@NUMBER1", (string.IsNullOrWhiteSpace(dr_lot["NUMBER1"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_lot["NUMBER1"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@NUMBER2", (string.IsNullOrWhiteSpace(dr_lot["NUMBER2"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_lot["NUMBER2"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@NUMBER3", (string.IsNullOrWhiteSpace(dr_lot["NUMBER3"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_lot["NUMBER3"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@NUMBER4", (string.IsNullOrWhiteSpace(dr_lot["NUMBER4"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_lot["NUMBER4"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@NUMBER5", (string.IsNullOrWhiteSpace(dr_lot["NUMBER5"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_lot["NUMBER5"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@NUMBER6", (string.IsNullOrWhiteSpace(dr_lot["NUMBER6"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_lot["NUMBER6"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@DATE0", (string.IsNullOrWhiteSpace(dr_lot["DATE0"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr_lot["DATE0"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@DATE1", (string.IsNullOrWhiteSpace(dr_lot["DATE1"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr_lot["DATE1"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@DATE2", (string.IsNullOrWhiteSpace(dr_lot["DATE2"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr_lot["DATE2"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BOOL0", (string.IsNullOrWhiteSpace(dr_lot["BOOL0"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_lot["BOOL0"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BOOL1", (string.IsNullOrWhiteSpace(dr_lot["BOOL1"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_lot["BOOL1"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BOOL2", (string.IsNullOrWhiteSpace(dr_lot["BOOL2"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_lot["BOOL2"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BOOL3", (string.IsNullOrWhiteSpace(dr_lot["BOOL3"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_lot["BOOL3"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BOOL4", (string.IsNullOrWhiteSpace(dr_lot["BOOL4"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_lot["BOOL4"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BOOL5", (string.IsNullOrWhiteSpace(dr_lot["BOOL5"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_lot["BOOL5"].ToString()))));


                                                        sqlKentavros.Open();
                                                        sqlcomm.ExecuteNonQuery();
                                                        sqlKentavros.Close();
                                                    }
                                                }
                                            }

                                            #endregion

                                            #region SN

                                            // Serial numbers use a different upsert from lots. One
                                            // connection serves all of this item's serials, and
                                            // each row is first updated by BOID. It is inserted
                                            // only when that update changed no row.
                                            try
                                            {
                                                using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                                {

                                                    // Opened once, before the loop, because every
                                                    // command for this item's serials runs on it. The
                                                    // using closes it even when a row fails part way
                                                    // through.
                                                    sqlKentavros.Open();
                                                    foreach (DataRow dr_sn in changedItem.Tables["SN"].Rows)
                                                    {
                                                        // The update sets isNew=0, so a serial received from
                                                        // the back office is not picked up again by the SN
                                                        // push region.
                                                        var sqlcomm = new SqlCommand
                                                        {
                                                            Connection = sqlKentavros,
                                                            CommandText = "Update SerialNumber Set STOID=@STOID,CODE=@CODE,ALTERCODE=@ALTERCODE,PRODUCTIONDATE=@PRODUCTIONDATE,EXPIRATIONDATE=@EXPIRATIONDATE,COMMENTS=@COMMENTS,ACTIVE=@ACTIVE, STRING0=@STRING0,STRING1=@STRING1,STRING2=@STRING2,STRING3=@STRING3,STRING4=@STRING4,STRING5=@STRING5,STRING6=@STRING6,NUMBER0=@NUMBER0,NUMBER1=@NUMBER1,NUMBER2=@NUMBER2,NUMBER3=@NUMBER3,NUMBER4=@NUMBER4,NUMBER5=@NUMBER5,NUMBER6=@NUMBER6,DATE0=@DATE0,DATE1=@DATE1,DATE2=@DATE2,BOOL0=@BOOL0,BOOL1=@BOOL1,BOOL2=@BOOL2,BOOL3=@BOOL3,BOOL4=@BOOL4,BOOL5=@BOOL5,isNew=0 Where BOID = @BOID;",
                                                            Parameters = { new SqlParameter("@StoID", CommonFunctions.getMOBID("STO", dr_sn["STOID"])) }
                                                        };
                                                        // The same null-to-DBNull and parse rules as for
                                                        // lots apply to every serial column.
                                                        sqlcomm.Parameters.Add(new SqlParameter("@CODE", (!string.IsNullOrWhiteSpace(dr_sn["CODE"].ToString()) ? dr_sn["CODE"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@ALTERCODE", (!string.IsNullOrWhiteSpace(dr_sn["ALTERCODE"].ToString()) ? dr_sn["ALTERCODE"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@PRODUCTIONDATE", (string.IsNullOrWhiteSpace(dr_sn["PRODUCTIONDATE"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr_sn["PRODUCTIONDATE"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@EXPIRATIONDATE", (string.IsNullOrWhiteSpace(dr_sn["EXPIRATIONDATE"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr_sn["EXPIRATIONDATE"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@COMMENTS", (!string.IsNullOrWhiteSpace(dr_sn["COMMENTS"].ToString()) ? dr_sn["COMMENTS"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@ACTIVE", (!string.IsNullOrWhiteSpace(dr_sn["ACTIVE"].ToString()) ? dr_sn["ACTIVE"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BOID", dr_sn["BOID"].ToString()));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@STRING0", (!string.IsNullOrWhiteSpace(dr_sn["STRING0"].ToString()) ? dr_sn["STRING0"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@STRING1", (!string.IsNullOrWhiteSpace(dr_sn["STRING1"].ToString()) ? dr_sn["STRING1"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@STRING2", (!string.IsNullOrWhiteSpace(dr_sn["STRING2"].ToString()) ? dr_sn["STRING2"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@STRING3", (!string.IsNullOrWhiteSpace(dr_sn["STRING3"].ToString()) ? dr_sn["STRING3"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@STRING4", (!string.IsNullOrWhiteSpace(dr_sn["STRING4"].ToString()) ? dr_sn["STRING4"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@STRING5", (!string.IsNullOrWhiteSpace(dr_sn["STRING5"].ToString()) ? dr_sn["STRING5"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@STRING6", (!string.IsNullOrWhiteSpace(dr_sn["STRING6"].ToString()) ? dr_sn["STRING6"].ToString() : (object)DBNull.Value)));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@NUMBER0", (string.IsNullOrWhiteSpace(dr_sn["NUMBER0"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_sn["NUMBER0"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@NUMBER1", (string.IsNullOrWhiteSpace(dr_sn["NUMBER1"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_sn["NUMBER1"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@NUMBER2", (string.IsNullOrWhiteSpace(dr_sn["NUMBER2"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_sn["NUMBER2"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@NUMBER3", (string.IsNullOrWhiteSpace(dr_sn["NUMBER3"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_sn["NUMBER3"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@NUMBER4", (string.IsNullOrWhiteSpace(dr_sn["NUMBER4"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_sn["NUMBER4"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@NUMBER5", (string.IsNullOrWhiteSpace(dr_sn["NUMBER5"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_sn["NUMBER5"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@NUMBER6", (string.IsNullOrWhiteSpace(dr_sn["NUMBER6"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_sn["NUMBER6"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@DATE0", (string.IsNullOrWhiteSpace(dr_sn["DATE0"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr_sn["DATE0"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@DATE1", (string.IsNullOrWhiteSpace(dr_sn["DATE1"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr_sn["DATE1"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@DATE2", (string.IsNullOrWhiteSpace(dr_sn["DATE2"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr_sn["DATE2"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BOOL0", (string.IsNullOrWhiteSpace(dr_sn["BOOL0"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_sn["BOOL0"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BOOL1", (string.IsNullOrWhiteSpace(dr_sn["BOOL1"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_sn["BOOL1"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BOOL2", (string.IsNullOrWhiteSpace(dr_sn["BOOL2"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_sn["BOOL2"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BOOL3", (string.IsNullOrWhiteSpace(dr_sn["BOOL3"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_sn["BOOL3"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BOOL4", (string.IsNullOrWhiteSpace(dr_sn["BOOL4"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_sn["BOOL4"].ToString()))));
                                                        sqlcomm.Parameters.Add(new SqlParameter("@BOOL5", (string.IsNullOrWhiteSpace(dr_sn["BOOL5"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_sn["BOOL5"].ToString()))));


                                                        // ExecuteNonQuery returns the number of rows
                                                        // changed. Zero means no SerialNumber row has this
                                                        // BOID yet, so the insert below runs with the same
                                                        // values.
                                                        if (sqlcomm.ExecuteNonQuery() == 0)
                                                        {

                                                            // A second command is built because a SqlParameter
                                                            // that already belongs to one command's collection
                                                            // cannot be added to another. The values are
                                                            // therefore rebuilt from the same row.
                                                            var sqlcomm2 = new SqlCommand
                                                            {
                                                                Connection = sqlKentavros,
                                                                CommandText = "Insert Into SerialNumber(STOID,CODE,ALTERCODE,PRODUCTIONDATE,EXPIRATIONDATE,COMMENTS,ACTIVE,STRING0,STRING1,STRING2,STRING3,STRING4,STRING5,STRING6,NUMBER0,NUMBER1,NUMBER2,NUMBER3,NUMBER4,NUMBER5,NUMBER6,DATE0,DATE1,DATE2,BOOL0,BOOL1,BOOL2,BOOL3,BOOL4,BOOL5,isNew,BOID) Values (@STOID,@CODE,@ALTERCODE,@PRODUCTIONDATE,@EXPIRATIONDATE,@COMMENTS,@ACTIVE,@STRING0,@STRING1,@STRING2,@STRING3,@STRING4,@STRING5,@STRING6,@NUMBER0,@NUMBER1,@NUMBER2,@NUMBER3,@NUMBER4,@NUMBER5,@NUMBER6,@DATE0,@DATE1,@DATE2,@BOOL0,@BOOL1,@BOOL2,@BOOL3,@BOOL4,@BOOL5,0,@BOID);",
                                                                Parameters = { new SqlParameter("@StoID", CommonFunctions.getMOBID("STO", dr_sn["STOID"])) }
                                                            };
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@CODE", (!string.IsNullOrWhiteSpace(dr_sn["CODE"].ToString()) ? dr_sn["CODE"].ToString() : (object)DBNull.Value)));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@ALTERCODE", (!string.IsNullOrWhiteSpace(dr_sn["ALTERCODE"].ToString()) ? dr_sn["ALTERCODE"].ToString() : (object)DBNull.Value)));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@PRODUCTIONDATE", (string.IsNullOrWhiteSpace(dr_sn["PRODUCTIONDATE"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr_sn["PRODUCTIONDATE"].ToString()))));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@EXPIRATIONDATE", (string.IsNullOrWhiteSpace(dr_sn["EXPIRATIONDATE"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr_sn["EXPIRATIONDATE"].ToString()))));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@COMMENTS", (!string.IsNullOrWhiteSpace(dr_sn["COMMENTS"].ToString()) ? dr_sn["COMMENTS"].ToString() : (object)DBNull.Value)));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@ACTIVE", (!string.IsNullOrWhiteSpace(dr_sn["ACTIVE"].ToString()) ? dr_sn["ACTIVE"].ToString() : (object)DBNull.Value)));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@BOID", dr_sn["BOID"].ToString()));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@STRING0", (!string.IsNullOrWhiteSpace(dr_sn["STRING0"].ToString()) ? dr_sn["STRING0"].ToString() : (object)DBNull.Value)));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@STRING1", (!string.IsNullOrWhiteSpace(dr_sn["STRING1"].ToString()) ? dr_sn["STRING1"].ToString() : (object)DBNull.Value)));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@STRING2", (!string.IsNullOrWhiteSpace(dr_sn["STRING2"].ToString()) ? dr_sn["STRING2"].ToString() : (object)DBNull.Value)));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@STRING3", (!string.IsNullOrWhiteSpace(dr_sn["STRING3"].ToString()) ? dr_sn["STRING3"].ToString() : (object)DBNull.Value)));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@STRING4", (!string.IsNullOrWhiteSpace(dr_sn["STRING4"].ToString()) ? dr_sn["STRING4"].ToString() : (object)DBNull.Value)));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@STRING5", (!string.IsNullOrWhiteSpace(dr_sn["STRING5"].ToString()) ? dr_sn["STRING5"].ToString() : (object)DBNull.Value)));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@STRING6", (!string.IsNullOrWhiteSpace(dr_sn["STRING6"].ToString()) ? dr_sn["STRING6"].ToString() : (object)DBNull.Value)));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@NUMBER0", (string.IsNullOrWhiteSpace(dr_sn["NUMBER0"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_sn["NUMBER0"].ToString()))));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@NUMBER1", (string.IsNullOrWhiteSpace(dr_sn["NUMBER1"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_sn["NUMBER1"].ToString()))));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@NUMBER2", (string.IsNullOrWhiteSpace(dr_sn["NUMBER2"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_sn["NUMBER2"].ToString()))));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@NUMBER3", (string.IsNullOrWhiteSpace(dr_sn["NUMBER3"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_sn["NUMBER3"].ToString()))));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@NUMBER4", (string.IsNullOrWhiteSpace(dr_sn["NUMBER4"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_sn["NUMBER4"].ToString()))));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@NUMBER5", (string.IsNullOrWhiteSpace(dr_sn["NUMBER5"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_sn["NUMBER5"].ToString()))));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@NUMBER6", (string.IsNullOrWhiteSpace(dr_sn["NUMBER6"].ToString()) ? DBNull.Value : (object)decimal.Parse(dr_sn["NUMBER6"].ToString()))));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@DATE0", (string.IsNullOrWhiteSpace(dr_sn["DATE0"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr_sn["DATE0"].ToString()))));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@DATE1", (string.IsNullOrWhiteSpace(dr_sn["DATE1"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr_sn["DATE1"].ToString()))));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@DATE2", (string.IsNullOrWhiteSpace(dr_sn["DATE2"].ToString()) ? DBNull.Value : (object)DateTime.Parse(dr_sn["DATE2"].ToString()))));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@BOOL0", (string.IsNullOrWhiteSpace(dr_sn["BOOL0"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_sn["BOOL0"].ToString()))));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@BOOL1", (string.IsNullOrWhiteSpace(dr_sn["BOOL1"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_sn["BOOL1"].ToString()))));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@BOOL2", (string.IsNullOrWhiteSpace(dr_sn["BOOL2"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_sn["BOOL2"].ToString()))));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@BOOL3", (string.IsNullOrWhiteSpace(dr_sn["BOOL3"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_sn["BOOL3"].ToString()))));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@BOOL4", (string.IsNullOrWhiteSpace(dr_sn["BOOL4"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_sn["BOOL4"].ToString()))));
                                                            sqlcomm2.Parameters.Add(new SqlParameter("@BOOL5", (string.IsNullOrWhiteSpace(dr_sn["BOOL5"].ToString()) ? DBNull.Value : (object)bool.Parse(dr_sn["BOOL5"].ToString()))));


                                                            // The insert also writes isNew=0, for the same
                                                            // reason as the update.
                                                            sqlcomm2.ExecuteNonQuery();
                                                        }
                                                    }



                                                    sqlKentavros.Close();
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // Any failure in the serial loop is logged under
                                                // Items SN, and the item goes on to the queue
                                                // delete. Serials after the failing one are skipped
                                                // until the queue reports this item again.
                                                SetError.NewError("Items SN", ex?.ToString() ?? "", ex.Message);
                                            }

                                            #endregion

                                            // Removes this queue row only after the item, its
                                            // barcodes, lots and serials have been handled. The
                                            // delete is reached only inside the STO loop. A queued
                                            // ItemID that ORGVW_ITEM no longer returns therefore
                                            // keeps its queue row.
                                            using (SqlConnection sqlKentavros = new Connection().BackOfficeConnection())
                                            {
                                                using (var sqlcomm = new SqlCommand())
                                                {
                                                    sqlcomm.Connection = sqlKentavros;
                                                    sqlcomm.CommandText = "Delete From ORGTB_ITEM where ID=@ID;";
                                                    // ID is the queue row's own key, not the item id.
                                                    // Only this one queue entry is removed, even when
                                                    // the same item is queued several times.
                                                    sqlcomm.Parameters.Add(new SqlParameter("@ID", item["ID"]));
                                                    sqlKentavros.Open();
                                                    sqlcomm.ExecuteNonQuery();
                                                    sqlKentavros.Close();
                                                }
                                            }
                                        }
                                        #region Mobile Errors

                                        catch (Exception e1)
                                        {
                                            // Logged under Sync Item Mobile ERROR. The loop then
                                            // takes the next STO row, or the next queue row, and
                                            // this queue row stays for a retry.
                                            SetError.NewError("Sync Item Mobile ERROR", e1, e1.Message);
                                        }

                                        #endregion
                                    }

                                    #endregion
                                }
                                catch (SqlException e1)
                                {
                                    // Catches failures while reading the item's related rows. The
                                    // queue row is kept, and the loop continues with the next
                                    // queued item.
                                    Console.WriteLine(e1);
                                    SetError.NewError("Sync Item Mobile", e1, e1.Message);
                                }
                                catch (Exception e1)
                                {
                                    Console.WriteLine(e1);
                                    SetError.NewError("Sync Item Mobile", e1, e1.Message);
                                }

                            }

                            #region Deleted

                            // Deleted part. It first re-points STO.SCAID for every back-office
                            // item whose category lies under the CategoryID root from the Galaxy
                            // settings table. It then processes queue rows with Event = 0. None of
                            // this sits in a per-item try, so one failure ends the rest of the
                            // region through the catch below.
                            DataTable env = ReadXml.Galaxy;
                            DataTable itemList = new DataTable();
                            //Get modified items from scat
                            using (SqlConnection sqlKentavros = new Connection().BackOfficeConnection())
                            {
                                var sqlcomm = new SqlCommand();
                                sqlcomm.Connection = sqlKentavros;
                                // The join with GXMASTERCAT keeps only items whose category has a
                                // GXROOTID equal to the configured CategoryID.
                                sqlcomm.CommandText = "Select BOID, SCAID From ORGVW_ITEM a inner join GXMASTERCAT b on a.SCAID = b.GXID Where b.GXROOTID=@Root ";
                                sqlcomm.Parameters.Add(new SqlParameter("@Root", env.Rows[0]["CategoryID"]));
                                using (SqlDataAdapter Adapter = new SqlDataAdapter(sqlcomm))
                                {
                                    Adapter.Fill(itemList);
                                }
                            }

                            foreach (DataRow item in itemList.Rows)
                            {
                                using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                {
                                    using (SqlCommand sqlcomm = new SqlCommand())
                                    {
                                        sqlcomm.Connection = sqlKentavros;
                                        sqlcomm.CommandText = "Update STO set SCAID = @ScaID where BOID = @BOID  ";
                                        // The SCAID of each such item is reset from the back
                                        // office on every run, whether or not the item appears in
                                        // the queue.
                                        sqlcomm.Parameters.Add(new SqlParameter("@ScaID", CommonFunctions.getMOBID("SCA", item["SCAID"].ToString())));
                                        sqlcomm.Parameters.Add(new SqlParameter("@BOID", item["BOID"].ToString()));
                                        sqlKentavros.Open();
                                        sqlcomm.ExecuteNonQuery();
                                        sqlKentavros.Close();
                                    }
                                }
                            }

                            // Clear removes the rows loaded by the Event != 0 fill but keeps the
                            // columns, so the Event = 0 rows load into the same table structure.
                            changesItems.Clear();
                            using (SqlConnection sqlKentavros = new Connection().BackOfficeConnection())
                            {
                                // Event = 0 rows; their ItemID column again holds the item's
                                // back-office BOID.
                                SqlDataAdapter Adapter = new SqlDataAdapter(new SqlCommand() { Connection = sqlKentavros, CommandText = "Select * From ORGTB_ITEM Where Event = 0" });
                                Adapter.Fill(changesItems);
                            }
                            System.Console.WriteLine("ORGTB_ITEM deleted count: " + changesItems.Rows.Count.ToString());
                            foreach (DataRow item in changesItems.Rows)
                            {
                                bool itemExists = false;
                                using (SqlConnection sqlKentavros = new Connection().BackOfficeConnection())
                                {
                                    var sqlcomm = new SqlCommand();
                                    sqlcomm.Connection = sqlKentavros;
                                    sqlcomm.CommandText = "Select Count(1) From ORGVW_ITEM Where BOID=@BOID";
                                    sqlcomm.Parameters.Add(new SqlParameter("@BOID", item["ItemID"].ToString()));
                                    sqlKentavros.Open();
                                    // itemExists is true when the count is zero, that is, when
                                    // ORGVW_ITEM no longer returns the item. The branch below then
                                    // treats the item as removed.
                                    itemExists = int.Parse(sqlcomm.ExecuteScalar().ToString()) == 0;
                                    sqlKentavros.Close();
                                }

                                if (itemExists)
                                {
                                    using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                    {
                                        var sqlcomm = new SqlCommand();
                                        sqlcomm.Connection = sqlKentavros;
                                        // The barcodes are flagged first, found through the mobile
                                        // id from getMOBID, and then the item itself by BOID. Both
                                        // are soft deletes, so the rows stay in the mobile tables.
                                        sqlcomm.CommandText = "update BRC set deleted=1 Where STOID=@STOID";
                                        sqlcomm.Parameters.Add(new SqlParameter("@STOID", CommonFunctions.getMOBID("STO", item["ItemID"])));
                                        sqlKentavros.Open();
                                        sqlcomm.ExecuteNonQuery();
                                        sqlKentavros.Close();
                                    }
                                    using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                    {
                                        var sqlcomm = new SqlCommand();
                                        sqlcomm.Connection = sqlKentavros;
                                        // The item row is matched by BOID and the barcodes by the
                                        // mobile STO id, because BRC.STOID holds the mobile id.
                                        sqlcomm.CommandText = "update sto set deleted=1 Where BOID=@BOID";
                                        sqlcomm.Parameters.Add(new SqlParameter("@BOID", item["ItemID"].ToString()));
                                        sqlKentavros.Open();
                                        sqlcomm.ExecuteNonQuery();
                                        sqlKentavros.Close();
                                    }
                                }
                                else
                                {
                                    // The item still exists, so only its barcodes are checked.
                                    // Each one no longer present in ORGVW_AlterCode is flagged as
                                    // deleted.
                                    DataTable changedItems = new DataTable();
                                    using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                    {
                                        // Reads every mobile barcode of the item, whether or not
                                        // it is already flagged, by the mobile STO id.
                                        SqlDataAdapter Adapter = new SqlDataAdapter(new SqlCommand() { Connection = sqlKentavros, CommandText = "select * from BRC where STOID =  @STOID", Parameters = { new SqlParameter("@STOID", CommonFunctions.getMOBID("STO", item["ItemID"].ToString()))} });
                                        Adapter.Fill(changedItems);
                                    }
                                    foreach (DataRow itemrow in changedItems.Rows)
                                    {
                                        bool itemAlterCodeExists = false;
                                        using (SqlConnection sqlKentavros = new Connection().BackOfficeConnection())
                                        {
                                            var sqlcomm = new SqlCommand();
                                            sqlcomm.Connection = sqlKentavros;
                                            sqlcomm.CommandText = "Select Count(1) from ORGVW_AlterCode where BOID=@BOID";
                                            sqlcomm.Parameters.Add(new SqlParameter("@BOID", itemrow["BOID"].ToString()));
                                            sqlKentavros.Open();
                                            // As with the item check above, the flag is true when
                                            // the count is zero, meaning the barcode's BOID is
                                            // gone from the view.
                                            itemAlterCodeExists = int.Parse(sqlcomm.ExecuteScalar().ToString()) == 0;
                                            sqlKentavros.Close();
                                        }
                                        if (itemAlterCodeExists)
                                        {
                                            using (SqlConnection sqlKentavros = new Connection().MobileConnection())
                                            {
                                                var sqlcomm = new SqlCommand();
                                                sqlcomm.Connection = sqlKentavros;
                                                sqlcomm.CommandText = "update BRC set deleted=1 Where ID=@ID";
                                                // The barcode is flagged by its mobile ID rather
                                                // than by its BOID.
                                                sqlcomm.Parameters.Add(new SqlParameter("@ID", itemrow["ID"]));
                                                sqlKentavros.Open();
                                                sqlcomm.ExecuteNonQuery();
                                                sqlKentavros.Close();
                                            }
                                        }
                                    }


                                }
                                // The queue row is deleted in both cases: when the item was
                                // flagged deleted, and when only its barcodes were checked.
                                using (SqlConnection sqlKentavros = new Connection().BackOfficeConnection())
                                {
                                    using (var sqlcomm = new SqlCommand())
                                    {
                                        sqlcomm.Connection = sqlKentavros;
                                        sqlcomm.CommandText = "Delete From ORGTB_ITEM where ID=@ID;";
                                        sqlcomm.Parameters.Add(new SqlParameter("@ID", item["ID"]));
                                        sqlKentavros.Open();
                                        sqlcomm.ExecuteNonQuery();
                                        sqlKentavros.Close();
                                    }
                                }
                            }


                            #endregion

                        }
                        catch (SqlException SE)
                        {
                            // A failure in the modified-items or deleted handling that was not
                            // caught earlier ends both for this run. Queue rows not yet deleted
                            // are processed again on the next run.
                            Console.WriteLine(SE);
                            SetError.NewError("SyncItem", SE, SE.Message);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            SetError.NewError("SyncItem", ex, ex.Message);
                        }
                        #endregion
                    });
                    // Reached only when the task completed. On failure the outer catch clears the
                    // flag instead, so it never stays set after either outcome.
                    isItemBuzy = false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions that escape the task, such as a failed settings read or parse, arrive
                // here when the await rethrows them. They are logged under SyncItem, and the flag
                // is cleared so the next call can start a new run.
                Console.WriteLine(ex);
                SetError.NewError("SyncItem", ex, ex.Message);
                isItemBuzy = false;
            }
        }
    }
}
