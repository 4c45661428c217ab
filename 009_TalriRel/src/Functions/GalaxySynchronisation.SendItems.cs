/*
 * Pushes records flagged as new in the mobile database to back-office master tables in four
 * passes, run one after another on a thread-pool thread: items, alternate (bar) codes, lots (only
 * when a setting turns them on) and serial numbers. Three settings rows are read first and shape
 * the passes: an item-nature filter added to each of the four selection queries, a switch that
 * drops item codes starting with NEW_CODE, and the lot switch. Each pass selects its new rows and
 * checks the back-office tables for a match. When there is none, it builds a master dataset
 * through the remote client, runs a default-filling remote operation on it and posts the result.
 * The static isItemBuzy flag stops a second call from doing work while a run is in progress, and
 * failures are caught and logged through SetError, mostly one row at a time so that later rows
 * still run.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using DalreTix.Sand.RemoteExt;
using System.Windows.Documents;
using System.Threading.Tasks;

using TalriRel.Connections;
using TalriRel.Settings;
using System.Security.Cryptography.X509Certificates;

namespace TalriRel.Functions
{
    partial class GalaxySynchronisation
    {


        /// <summary>
        /// Fire-and-forget entry point. Because it is async void, callers cannot await it or see
        /// its exceptions, and the only sign of a run in progress is isItemBuzy. All database and
        /// remote work happens inside the Task.Run lambda. The outer try catches anything that
        /// escapes the lambda, including settings-parsing failures, and clears the flag so the next
        /// call can run.
        /// </summary>
        public static async void SendItems()
        {

            #region Masters

            try
            {                
                // A call made while an earlier run has not yet cleared isItemBuzy returns at once
                // and does no work.
                if (!isItemBuzy)
                {

                    // Set before the work starts and cleared either after the await completes or
                    // in the outer catch; if it were left true, every later call would be skipped.
                    isItemBuzy = true;
                    // The blocking ADO.NET and remote calls run on a thread-pool thread. An
                    // exception thrown inside the lambda that no section's own try block catches
                    // is rethrown at this await and lands in the outer catch.
                    await Task.Run(() =>
                    {



                        #region access read settings
                        // Comma-separated list of item-nature identifiers. An empty string
                        // disables the nature filter in all four selection queries. A database
                        // null comes back as DBNull, whose ToString is empty, so it also disables
                        // the filter.
                        string itemsNatureSync = "";
                        using (SqlConnection conn = new Connection().MobileConnection())
                        {
                            SqlCommand sCMD = new SqlCommand();
                            sCMD.Connection = conn;
                            // Each setting is read on its own connection, opened and closed around
                            // a single scalar query. TOP(1) without ORDER BY means that if a name
                            // is stored more than once, any one of its rows may be returned.
                            sCMD.CommandText = "select top(1)value1 from MBDEVGENSETTINGS where name='NewItemsNatureSync'";
                            conn.Open();
                            object res = sCMD.ExecuteScalar();
                            // ExecuteScalar returns null only when no settings row matches; a
                            // matching row with a null value yields DBNull instead.
                            if (res != null)
                            {
                                itemsNatureSync = res.ToString();
                            }
                            conn.Close();
                        }


                        #region ΠΡΟΕΠΙΣΚΟΠΗΣΗ ΚΩΔΙΚΟΥ ΕΙΔΩΝ
                        // When true, the item query skips rows whose code starts with NEW_CODE. It
                        // affects only the items pass, not alternate codes, lots or serial
                        // numbers.
                        var SyncOnlyChangedItemsCode = false;
                        using (SqlConnection conn = new Connection().MobileConnection())
                        {
                            SqlCommand sCMD = new SqlCommand();
                            sCMD.Connection = conn;
                            sCMD.CommandText = "select top(1)value1 from MBDEVGENSETTINGS where name='SyncOnlyChangedItemsCode'";
                            conn.Open();
                            object res = sCMD.ExecuteScalar();
                            if (res != null)
                            {
                                // bool.Parse accepts only true or false, in any letter case and
                                // with surrounding whitespace allowed. Any other stored text,
                                // including the empty string from a database null, throws
                                // FormatException. That throw sits outside every section's try
                                // block, so it ends the whole run through the outer catch.
                                SyncOnlyChangedItemsCode = bool.Parse(res.ToString());
                            }
                            conn.Close();
                        }
                        #endregion

                        #region ΑΠΟΣΤΟΛΗ ΛΟΤ
                        // Gates the whole lot pass; when false, lots are not even queried. It is
                        // parsed by the same rule as SyncOnlyChangedItemsCode, so bad text here
                        // also ends the run.
                        var SyncLotToERP = false;
                        using (SqlConnection conn = new Connection().MobileConnection())
                        {
                            SqlCommand sCMD = new SqlCommand();
                            sCMD.Connection = conn;
                            sCMD.CommandText = "select top(1)value1 from MBDEVGENSETTINGS where name='SyncLotToERP'";
                            conn.Open();
                            object res = sCMD.ExecuteScalar();
                            if (res != null)
                            {
                                SyncLotToERP = bool.Parse(res.ToString());
                            }
                            conn.Close();
                        }
                        #endregion
                        #endregion

                        #region Items Synchronisation Section
                        // A failure that reaches this catch stops the rest of the items pass but
                        // not the later passes. This covers the initial query and also the
                        // existence check for any row, because that check sits outside the
                        // per-item try.
                        try
                        {
                            // Holds mobile items flagged NEW=1 together with the back-office ids
                            // of their unit (UNIBOID) and of their fpa row (FPABOID). The inner
                            // joins drop any item whose unit or fpa row is missing, so such items
                            // are never sent.
                            DataTable dtItems = new DataTable("NewSto");
                            using (SqlConnection conn = new Connection().MobileConnection())
                            {
                                SqlCommand sCMD = new SqlCommand
                                {
                                    Connection = conn,
                                    CommandText = "Select sto.*,fpa.boid as FPABOID,uni.boid as UNIBOID from STO inner join uni on uni.id=sto.uniid inner join fpa on fpa.id=sto.fpaid Where NEW=1"
                                };
                                if (!String.IsNullOrEmpty(itemsNatureSync))
                                {
                                    // Appends an IN list of generated parameter names rather than
                                    // the raw setting text. For a setting of 'A','B' the clause
                                    // becomes Identifier in (@ItemNature0,@ItemNature1).
                                    // ItemNatureParameters adds the values to this same command,
                                    // so it must be called once per command.
                                    sCMD.CommandText = sCMD.CommandText + " and ItemNatureID in (select ID from ItemNature where Identifier in (" + ItemNatureParameters(sCMD, itemsNatureSync) + ")) ";
                                }
                                if (SyncOnlyChangedItemsCode)
                                {
                                    // Appended after the nature filter, so the WHERE clause stays
                                    // a chain of AND conditions. In LIKE the underscore matches
                                    // any single character, so a code such as NEWxCODE1 is
                                    // excluded as well.
                                    sCMD.CommandText += " and sto.code not like 'NEW_CODE%' ";
                                }
                                SqlDataAdapter sDAdapt = new SqlDataAdapter(sCMD);
                                // Fill opens and closes a closed connection by itself, which is
                                // why there is no explicit Open in this block.
                                sDAdapt.Fill(dtItems);
                            }

                            // Configuration table held by ReadXml. Its first row supplies the
                            // company id here and, in the alternate-code pass, the barcode type
                            // id. If the table is empty, Rows[0] throws for each item and each
                            // failure is logged per item.
                            DataTable dtGalaxy = ReadXml.Galaxy;

                            foreach (DataRow r in dtItems.Rows)
                            {

                                // Duplicate guard: an item whose code already appears in
                                // GXItemCompanyProp is skipped, and its NEW flag is not cleared on
                                // this path.
                                bool exists = false;
                                using (SqlConnection conn = new Connection().BackOfficeConnection())
                                {
                                    SqlCommand sCMD = new SqlCommand();
                                    sCMD.Connection = conn;
                                    sCMD.CommandText = "Select Count(1) From GXItemCompanyProp Where GXCODE=@Code;";
                                    // The parameter is bound to the raw cell value. A DBNull code
                                    // compares equal to no row, so the count is 0 and a create is
                                    // attempted.
                                    sCMD.Parameters.Add(new SqlParameter("@Code", r["CODE"]));
                                    conn.Open();
                                    // COUNT returns an int, so the cast holds; any count above
                                    // zero means the code is already present.
                                    exists = ((Int32)sCMD.ExecuteScalar() > 0);
                                    conn.Close();
                                }
                                if (!exists)
                                {

                                    // Per-item try: a failure anywhere from creating the remote
                                    // client to clearing the NEW flag is logged with the item
                                    // code, and the loop moves on to the next item.
                                    try
                                    {
                                        // A new remote client is built for each item from
                                        // GetCookie over a freshly initialised channel, and it is
                                        // disposed when the using block ends.
                                        using (lormetroClient instance = lormetroClient.GetInstance(lormetroClient.GetCookie(new Connection().InitSLChannel())))
                                        {

                                            #region Χρήση ΞΜ από το BO
                                            // Unit group id of the item's unit in the back office.
                                            // If the unit id has no GXMEASUREMENTUNIT row,
                                            // ExecuteScalar returns null and ToString throws,
                                            // which the per-item catch logs. A row whose group id
                                            // is null gives an empty string instead.
                                            string measumentID = string.Empty;
                                            using (SqlConnection conn = new Connection().BackOfficeConnection())
                                            {
                                                SqlCommand sCMD = new SqlCommand();
                                                sCMD.Connection = conn;
                                                sCMD.CommandText = "Select GXMEUGID From GXMEASUREMENTUNIT Where GXID=@GXMEUID;";
                                                sCMD.Parameters.Add(new SqlParameter("@GXMEUID", r["UNIBOID"]));
                                                conn.Open();
                                                measumentID = sCMD.ExecuteScalar().ToString();
                                                conn.Close();
                                            }
                                            #endregion

                                            DataSet dstran = new DataSet();

                                            // Supplies the GXItem, GXItemCompanyProp and
                                            // gxStockItem tables used below; NewRow takes its
                                            // columns from each table's schema.
                                            dstran = instance.DbNewMaster("Galaxy.Item");


                                            var dr = dstran.Tables["GXItem"].NewRow();
                                            // The item master id is a fresh GUID on every run, so
                                            // the same item posted twice would get two different
                                            // ids. The code-based existence check above is what
                                            // prevents that.
                                            var guid = Guid.NewGuid();

                                            var itemid = guid.ToString();
                                            dr["GXID"] = itemid;
                                            dr["GXALLCOMPANIES"] = 0;
                                            dr["GXMEUGID1"] = measumentID.ToLower();
                                            dr["GXITEMNATURE"] = 1;
                                            dr["GXCODE"] = r["CODE"].ToString();
                                            // The mobile NOTES column becomes the description on
                                            // both the item row and its company-property row.
                                            dr["GXDESCRIPTION"] = r["NOTES"].ToString();
                                            var dr3 = dstran.Tables["GXItemCompanyProp"].NewRow();

                                            // The company-property row takes the mobile item's
                                            // BOID as its id. The alternate-code, lot and
                                            // serial-number passes later look up GXITEMCOMPANYPROP
                                            // by that same mobile BOID to find the item id, so
                                            // those lookups resolve only after this item has been
                                            // posted.
                                            var itemCompanyPropId = r["BOID"].ToString();
                                            dr3["GXID"] = itemCompanyPropId;
                                            // Ids copied from the mobile row and from the config
                                            // table are lower-cased before they are stored. The
                                            // ids generated in this method come from
                                            // Guid.ToString, which already produces lower-case
                                            // text.
                                            dr3["GXCOMPID"] = dtGalaxy.Rows[0]["CompanyID"].ToString().ToLower();
                                            dr3["gxAMeunID"] = r["UNIBOID"].ToString().ToLower();
                                            dr3["gxIvtpID"] = r["FPABOID"].ToString().ToLower();
                                            dr3["GXITEMID"] = itemid;
                                            // Price is copied as the raw cell value, so a database
                                            // null stays DBNull rather than becoming zero.
                                            dr3["GXRETAILPRICE"] = r["PRICE"];
                                            dr3["GXCODE"] = r["CODE"].ToString();
                                            dr3["GXDESCRIPTION"] = r["NOTES"].ToString();

                                            // The stock row links the generated item id, the
                                            // company-property id and the company; its own id is
                                            // another fresh GUID.
                                            var dr6 = dstran.Tables["gxStockItem"].NewRow();
                                            dr6["gxID"] = Guid.NewGuid().ToString();
                                            dr6["gxItemID"] = itemid;
                                            dr6["gxItcpID"] = itemCompanyPropId;
                                            dr6["gxCompID"] = dtGalaxy.Rows[0]["CompanyID"].ToString().ToLower();

                                            // A row made by NewRow is not part of its table until
                                            // it is added here. All three rows must be added
                                            // before the dataset is sent, or they would not be
                                            // posted.
                                            dstran.Tables["GXItem"].Rows.Add(dr);
                                            dstran.Tables["GXItemCompanyProp"].Rows.Add(dr3);
                                            dstran.Tables["gxStockItem"].Rows.Add(dr6);

                                            // The dataset returned by the remote operation
                                            // replaces the local one, and that returned dataset is
                                            // what gets posted.
                                            dstran = (DataSet)instance.ExecuteOperation("Galaxy:RemoteExtConnectivity", "FixDefaultValues", new object[] { dstran });
                                            instance.DbPostMaster(dstran);

                                            // The NEW flag is cleared only after DbPostMaster
                                            // returns, so an item whose post throws keeps NEW=1
                                            // and is tried again on the next run. If this update
                                            // itself fails, the item stays flagged but already
                                            // exists remotely, and the code check above skips it
                                            // from then on.
                                            using (SqlConnection conn = new Connection().MobileConnection())
                                            {
                                                SqlCommand sCMD = new SqlCommand();
                                                sCMD.Connection = conn;
                                                sCMD.CommandText = "update sto set new=0 where id=@STOID;";
                                                sCMD.Parameters.Add(new SqlParameter("@STOID", r["ID"]));
                                                conn.Open();
                                                sCMD.ExecuteNonQuery();
                                                conn.Close();
                                            }
                                        }
                                    }
                                    catch (SqlException sqlE)
                                    {
                                        // SqlException is caught before the general case. Both
                                        // branches log under CreateItem, with the item code put in
                                        // front of the full exception text.
                                        Console.WriteLine(sqlE);
                                        SetError.NewError("CreateItem", "Code=" + r["CODE"].ToString() + " " + sqlE?.ToString(), sqlE.Message);
                                    }
                                    catch (Exception e)
                                    {
                                        Console.WriteLine(e);
                                        SetError.NewError("CreateItem", "Code=" + r["CODE"].ToString() + " " + e?.ToString(), e.Message);
                                    }
                                }
                            }
                        }
                        catch (Exception Ex)
                        {
                            // Reached when the item query, the config table or an existence check
                            // fails. It logs the exception object itself rather than text, and the
                            // alternate-code pass still runs afterwards.
                            SetError.NewError("CreateItem", Ex, Ex.Message);
                        }



                        #endregion

                        #region Alter Codes Synchronisation Section
                        try
                        {
                            // Mobile barcode rows flagged NEW=1, each with its own back-office id
                            // (BRCID), its quantity (Items) and the item's BOID as ItemID. The
                            // NEW_CODE exclusion from the items pass is not applied here.
                            DataTable dtAltCodes = new DataTable("BRC");
                            using (SqlConnection conn = new Connection().MobileConnection())
                            {
                                SqlCommand sCMD = new SqlCommand
                                {
                                    Connection = conn,
                                    CommandText = "Select a.ID as ID, StoID, BarCode, Items, a.BOID as BRCID, b.BOID as ItemID From BRC a Inner Join STO b on a.STOID=b.ID Where a.NEW=1"
                                };

                                if (!String.IsNullOrEmpty(itemsNatureSync))
                                {
                                    // Qualified with b. because the nature filter applies to the
                                    // joined STO row, not to the barcode row.
                                    sCMD.CommandText = sCMD.CommandText + " and b.ItemNatureID in (select ID from ItemNature where Identifier in (" + ItemNatureParameters(sCMD, itemsNatureSync) + "))";
                                }

                                SqlDataAdapter sDAdapt = new SqlDataAdapter(sCMD);
                                sDAdapt.Fill(dtAltCodes);
                            }

                            DataTable dtGalaxy = ReadXml.Galaxy;

                            // Each barcode is wrapped in three try levels. The outer one catches
                            // the existence check, the middle one catches creating or disposing
                            // the remote client, and the inner one catches the lookups, dataset
                            // building and posting. Each level logs the error and lets the loop
                            // continue.
                            foreach (DataRow r in dtAltCodes.Rows)
                            {
                                string itCODE = String.Empty;
                                try
                                {

                                    // A barcode already present in GXITEMALTERCODE is skipped. The
                                    // check uses the code alone, so a match under any item counts.
                                    bool exists = false;
                                    using (SqlConnection conn = new Connection().BackOfficeConnection())
                                    {
                                        SqlCommand sCMD = new SqlCommand();
                                        sCMD.Connection = conn;
                                        sCMD.CommandText = "Select Count(1) From GXITEMALTERCODE Where GXCODE=@Code;";
                                        sCMD.Parameters.Add(new SqlParameter("@Code", r["BarCode"]));
                                        conn.Open();
                                        exists = ((Int32)sCMD.ExecuteScalar() > 0);
                                        conn.Close();
                                    }

                                    if (!exists)
                                    {

                                        try
                                        {
                                            using (lormetroClient instance = lormetroClient.GetInstance(lormetroClient.GetCookie(new Connection().InitSLChannel())))
                                            {

                                                try
                                                {


                                                    // The barcode's own mobile BOID becomes the id of
                                                    // the remote alternate-code row.
                                                    string BOIID = r["BRCID"].ToString();
                                                    string GXAMEUNID = string.Empty;
                                                    DataSet dstran = new DataSet();
                                                    Console.WriteLine("GXITCPID" + r["ItemID"]?.ToString());
                                                    using (SqlConnection conn = new Connection().BackOfficeConnection())
                                                    {
                                                        SqlCommand sCMD = new SqlCommand();
                                                        sCMD.Connection = conn;
                                                        // Unit id stored on the item's company-property row,
                                                        // which the items pass created with the item's BOID
                                                        // as its id. With no such row ExecuteScalar returns
                                                        // null and ToString throws, logged by the inner
                                                        // catch under Sync Alter Code. Only a row whose unit
                                                        // is null yields the empty string tested below.
                                                        sCMD.CommandText = "Select GXAMEUNID From GXITEMCOMPANYPROP Where GXID=@ItemID;";
                                                        sCMD.Parameters.Add(new SqlParameter("@ItemID", r["ItemID"]));
                                                        conn.Open();
                                                        GXAMEUNID = sCMD.ExecuteScalar().ToString();
                                                        conn.Close();
                                                    }
                                                    #region Item Code from Galaxy
                                                    using (SqlConnection conn = new Connection().BackOfficeConnection())
                                                    {
                                                        SqlCommand sqlCommand = new SqlCommand();
                                                        sqlCommand.Connection = conn;
                                                        // A second query on the same company-property row
                                                        // fetches the item master id, because the alternate
                                                        // code references the item rather than the
                                                        // company-property row.
                                                        sqlCommand.CommandText = "select GXITEMID from GXITEMCOMPANYPROP where GXID =@ItemID;";
                                                        sqlCommand.Parameters.Add(new SqlParameter("@ItemID", r["ItemID"]));
                                                        conn.Open();
                                                        itCODE = sqlCommand.ExecuteScalar().ToString();
                                                        conn.Close();
                                                    }
                                                    Console.WriteLine("GXITEMID= " + itCODE);
                                                    #endregion
                                                    // An empty unit means the company-property row
                                                    // exists but has no unit. The barcode is then only
                                                    // logged as not found, and nothing is posted.
                                                    if ((!String.IsNullOrEmpty(GXAMEUNID)))
                                                    {
                                                        dstran = instance.DbNewMaster("Galaxy.ItemAlterCode");
                                                        var dr = dstran.Tables["GXItemAlterCode"].NewRow();
                                                        dr["GXID"] = BOIID;
                                                        dr["GXITEMID"] = itCODE;
                                                        // BarcodeTypeID and CompanyID come from the first
                                                        // row of ReadXml.Galaxy and are lower-cased like the
                                                        // other ids.
                                                        dr["GXIACTID"] = dtGalaxy.Rows[0]["BarcodeTypeID"].ToString().ToLower();
                                                        dr["GXCOMPID"] = dtGalaxy.Rows[0]["CompanyID"].ToString().ToLower();
                                                        dr["GXCODE"] = r["BarCode"];
                                                        dr["GXMEUNID"] = GXAMEUNID.ToString().ToLower();
                                                        // The barcode text and its quantity are copied as
                                                        // raw cell values.
                                                        dr["GXQUANTITY"] = r["Items"];
                                                        dstran.Tables["GXItemAlterCode"].Rows.Add(dr);

                                                        // Same two-step send as for items: defaults are
                                                        // filled by the remote operation, and the dataset it
                                                        // returns is the one posted.
                                                        dstran = (DataSet)instance.ExecuteOperation("Galaxy:RemoteExtConnectivity", "FixDefaultValues", new object[] { dstran });
                                                        instance.DbPostMaster(dstran);
                                                    }
                                                    else
                                                    {
                                                        // The message names the mobile item BOID, not the
                                                        // barcode, so several barcodes of one item produce
                                                        // identical messages.
                                                        Console.WriteLine("Δεν βρέθηκε είδος με ID: " + r["ItemID"]?.ToString());
                                                        SetError.NewError("Sync Alter Code", "Δεν βρέθηκε είδος με ID: " + r["ItemID"]?.ToString(), "Δεν βρέθηκε είδος με ID: " + r["ItemID"]?.ToString());
                                                    }
                                                }
                                                catch (SqlException sqlE)
                                                {
                                                    Console.WriteLine(sqlE);
                                                    SetError.NewError("Sync Alter Code", sqlE, sqlE.Message);
                                                }
                                                catch (Exception e)
                                                {
                                                    Console.WriteLine(e);
                                                    SetError.NewError("Sync Alter Code", e, e.Message);
                                                }
                                            }
                                        }
                                        catch (SqlException sqlE)
                                        {
                                            // Catches only errors raised outside the inner try,
                                            // that is from InitSLChannel, GetCookie, GetInstance
                                            // or the client's Dispose.
                                            Console.WriteLine(sqlE);
                                            SetError.NewError("SendItems", sqlE, sqlE.Message);
                                        }
                                        catch (Exception e)
                                        {
                                            Console.WriteLine(e);
                                            SetError.NewError("SendItems", e, e.Message);
                                        }
                                    }
                                }
                                catch (SqlException sqlE)
                                {
                                    // Catches failures of this barcode's existence check; the loop
                                    // continues with the next row.
                                    Console.WriteLine(sqlE);
                                    SetError.NewError("SendItems", sqlE, sqlE.Message);
                                }
                                catch (Exception e)
                                {
                                    Console.WriteLine(e);
                                    SetError.NewError("SendItems", e, e.Message);
                                }
                            }
                        }
                        catch (SqlException sqlE)
                        {
                            // Catches a failure of the selection query or of reading
                            // ReadXml.Galaxy, which ends the alternate-code pass before any row is
                            // handled.
                            Console.WriteLine(sqlE);
                            SetError.NewError("SendItems", sqlE, sqlE.Message);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e);
                            SetError.NewError("SendItems", e, e.Message);
                        }
                        #endregion
                        // Printed whether the alternate-code pass succeeded or not.
                        Console.WriteLine("AlterCodes Finished");
                        #region LOT Synchronisation Section
                        // Lot pass: when SyncLotToERP is false, the whole pass, including its
                        // query, is skipped.
                        if (SyncLotToERP)
                        {
                            try
                            {
                                // Mobile lots flagged isNEW=1, each with its item's BOID as
                                // ITEMBOID.
                                DataTable dtAltCodes = new DataTable("Lot");
                                using (SqlConnection conn = new Connection().MobileConnection())
                                {
                                    SqlCommand sCMD = new SqlCommand
                                    {
                                        Connection = conn,
                                        CommandText = "Select Lot.*,sto.BOID as ITEMBOID from Lot inner join sto on sto.id=lot.stoid Where lot.isNEW=1"
                                    };

                                    if (!String.IsNullOrEmpty(itemsNatureSync))
                                    {
                                        sCMD.CommandText = sCMD.CommandText + " and sto.ItemNatureID in (select ID from ItemNature where Identifier in (" + ItemNatureParameters(sCMD, itemsNatureSync) + "))";
                                    }

                                    SqlDataAdapter sDAdapt = new SqlDataAdapter(sCMD);
                                    sDAdapt.Fill(dtAltCodes);

                                }

                                DataTable dtGalaxy = ReadXml.Galaxy;

                                foreach (DataRow r in dtAltCodes.Rows)
                                {
                                    string itCODE = String.Empty;
                                    try
                                    {

                                        // Existence is decided by id, not by code. A lot whose
                                        // BOID already exists as a GXLOT id goes to the update
                                        // branch below instead of being created.
                                        bool exists = false;
                                        using (SqlConnection conn = new Connection().BackOfficeConnection())
                                        {
                                            SqlCommand sCMD = new SqlCommand();
                                            sCMD.Connection = conn;
                                            sCMD.CommandText = "Select Count(1) From GXLOT Where GXID=@BOID;";
                                            sCMD.Parameters.Add(new SqlParameter("@BOID", r["BOID"]));
                                            conn.Open();
                                            exists = ((Int32)sCMD.ExecuteScalar() > 0);
                                            conn.Close();
                                        }

                                        if (!exists)
                                        {

                                            try
                                            {
                                                using (lormetroClient instance = lormetroClient.GetInstance(lormetroClient.GetCookie(new Connection().InitSLChannel())))
                                                {

                                                    try
                                                    {
                                                        #region Item Code from Galaxy
                                                        // The mobile lot's BOID is used as the GXLOT id,
                                                        // which is what lets the id-based check above match
                                                        // this lot on later runs.
                                                        string boid = r["BOID"].ToString();
                                                        DataSet dstran = new DataSet();
                                                        using (SqlConnection conn = new Connection().BackOfficeConnection())
                                                        {
                                                            SqlCommand sqlCommand = new SqlCommand();
                                                            sqlCommand.Connection = conn;
                                                            sqlCommand.CommandText = "select GXITEMID from GXITEMCOMPANYPROP where GXID =@ItemID;";
                                                            sqlCommand.Parameters.Add(new SqlParameter("@ItemID", r["ITEMBOID"]));
                                                            conn.Open();
                                                            // Item master id through the company-property row
                                                            // whose id is the item's BOID. A missing row makes
                                                            // ToString on null throw, which is caught as Sync
                                                            // Lot; a null GXITEMID gives an empty string and
                                                            // takes the not-found branch.
                                                            itCODE = sqlCommand.ExecuteScalar().ToString();
                                                            conn.Close();
                                                        }
                                                        Console.WriteLine("GXITEMID= " + itCODE);
                                                        #endregion
                                                        if (!String.IsNullOrEmpty(itCODE))
                                                        {
                                                            // Create path: a new GXLot row is filled from the
                                                            // mobile lot and added to its table before the
                                                            // dataset is sent.
                                                            dstran = instance.DbNewMaster("Galaxy.Lot");
                                                            var dr = dstran.Tables["GXLot"].NewRow();
                                                            dr["GXID"] = boid;
                                                            dr["GXITEMID"] = itCODE;
                                                            dr["GXCODE"] = r["CODE"];
                                                            dr["GXALTERCODE"] = r["ALTERCODE"];
                                                            dr["GXPRODUCTIONDATE"] = r["PRODUCTIONDATE"];
                                                            dr["GXEXPIRATIONDATE"] = r["EXPIRATIONDATE"];
                                                            // Date and day-count columns are copied as raw cell
                                                            // values, so nulls pass through as DBNull.
                                                            dr["GXDAYSBEFOREEXPIRE"] = r["DAYSBEFOREEXPIRE"];
                                                            dr["GXDAYSAFTEREXPIRED"] = r["DAYSAFTEREXPIRED"];
                                                            dstran.Tables["GXLot"].Rows.Add(dr);

                                                            dstran = (DataSet)instance.ExecuteOperation("Galaxy:RemoteExtConnectivity", "FixDefaultValues", new object[] { dstran });
                                                            instance.DbPostMaster(dstran);
                                                        }
                                                        else
                                                        {
                                                            Console.WriteLine("Δεν βρέθηκε είδος με ID: " + r["ITEMBOID"]?.ToString());
                                                            SetError.NewError("Sync Lot", "Δεν βρέθηκε είδος με ID: " + r["ITEMBOID"]?.ToString(), "Δεν βρέθηκε είδος με ID: " + r["ITEMBOID"]?.ToString());
                                                        }
                                                    }
                                                    catch (SqlException sqlE)
                                                    {
                                                        Console.WriteLine(sqlE);
                                                        SetError.NewError("Sync Lot", sqlE, sqlE.Message);
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        Console.WriteLine(e);
                                                        SetError.NewError("Sync Lot", e, e.Message);
                                                    }
                                                }
                                            }
                                            catch (SqlException sqlE)
                                            {
                                                Console.WriteLine(sqlE);
                                                SetError.NewError("SendItems", sqlE, sqlE.Message);
                                            }
                                            catch (Exception e)
                                            {
                                                Console.WriteLine(e);
                                                SetError.NewError("SendItems", e, e.Message);
                                            }
                                        }
                                        else
                                        {

                                            // Update path: the lookups match the create path, but
                                            // the existing remote lot is loaded and overwritten
                                            // instead of a new one being created.
                                            try
                                            {
                                                using (lormetroClient instance = lormetroClient.GetInstance(lormetroClient.GetCookie(new Connection().InitSLChannel())))
                                                {

                                                    try
                                                    {
                                                        #region Item Code from Galaxy
                                                        string boid = r["BOID"].ToString();
                                                        DataSet dstran = new DataSet();
                                                        using (SqlConnection conn = new Connection().BackOfficeConnection())
                                                        {
                                                            SqlCommand sqlCommand = new SqlCommand();
                                                            sqlCommand.Connection = conn;
                                                            sqlCommand.CommandText = "select GXITEMID from GXITEMCOMPANYPROP where GXID =@ItemID;";
                                                            sqlCommand.Parameters.Add(new SqlParameter("@ItemID", r["ITEMBOID"]));
                                                            conn.Open();
                                                            itCODE = sqlCommand.ExecuteScalar().ToString();
                                                            conn.Close();
                                                        }
                                                        Console.WriteLine("GXITEMID= " + itCODE);
                                                        #endregion
                                                        if (!String.IsNullOrEmpty(itCODE))
                                                        {
                                                            // Loads the existing lot by its id and edits the
                                                            // first GXLot row in place. No Rows.Add is needed
                                                            // because the row already belongs to the table. An
                                                            // empty GXLot table here would make Rows[0] throw,
                                                            // which is logged as Sync Lot.
                                                            dstran = instance.DbGetMasterByID("Galaxy.Lot", boid);
                                                            var dr = dstran.Tables["GXLot"].Rows[0];
                                                            // GXID is written back with the same value the lot
                                                            // was loaded by.
                                                            dr["GXID"] = boid;
                                                            dr["GXITEMID"] = itCODE;
                                                            dr["GXCODE"] = r["CODE"];
                                                            dr["GXALTERCODE"] = r["ALTERCODE"];
                                                            dr["GXPRODUCTIONDATE"] = r["PRODUCTIONDATE"];
                                                            dr["GXEXPIRATIONDATE"] = r["EXPIRATIONDATE"];
                                                            dr["GXDAYSBEFOREEXPIRE"] = r["DAYSBEFOREEXPIRE"];
                                                            dr["GXDAYSAFTEREXPIRED"] = r["DAYSAFTEREXPIRED"];

                                                            dstran = (DataSet)instance.ExecuteOperation("Galaxy:RemoteExtConnectivity", "FixDefaultValues", new object[] { dstran });
                                                            instance.DbPostMaster(dstran);
                                                        }
                                                        else
                                                        {
                                                            Console.WriteLine("Δεν βρέθηκε είδος με ID: " + r["ITEMBOID"]?.ToString());
                                                            SetError.NewError("Sync Lot", "Δεν βρέθηκε είδος με ID: " + r["ITEMBOID"]?.ToString(), "Δεν βρέθηκε είδος με ID: " + r["ITEMBOID"]?.ToString());
                                                        }
                                                    }
                                                    catch (SqlException sqlE)
                                                    {
                                                        Console.WriteLine(sqlE);
                                                        SetError.NewError("Sync Lot", sqlE, sqlE.Message);
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        Console.WriteLine(e);
                                                        SetError.NewError("Sync Lot", e, e.Message);
                                                    }
                                                }
                                            }
                                            catch (SqlException sqlE)
                                            {
                                                Console.WriteLine(sqlE);
                                                // This path logs under SyncItem, while the matching
                                                // catch on the create path logs under SendItems.
                                                SetError.NewError("SyncItem", sqlE, sqlE.Message);
                                            }
                                            catch (Exception e)
                                            {
                                                Console.WriteLine(e);
                                                SetError.NewError("SyncItem", e, e.Message);
                                            }


                                        }
                                    }
                                    catch (SqlException sqlE)
                                    {
                                        // Catches failures of this lot's id check; the loop goes
                                        // on with the next lot.
                                        Console.WriteLine(sqlE);
                                        SetError.NewError("SendItems", sqlE, sqlE.Message);
                                    }
                                    catch (Exception e)
                                    {
                                        Console.WriteLine(e);
                                        SetError.NewError("SendItems", e, e.Message);
                                    }
                                }
                            }
                            catch (SqlException sqlE)
                            {
                                Console.WriteLine(sqlE);
                                SetError.NewError("SendItems", sqlE, sqlE.Message);
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine(e);
                                SetError.NewError("SendItems", e, e.Message);
                            }
                        }
                        #endregion
                        #region SN Synchronisation Section
                        // Serial-number pass: it always runs, after the lot pass or, when lots are
                        // disabled, straight after the alternate codes.
                        try
                        {
                            // Only serial numbers that are new and active, and whose item is
                            // active and not deleted, are selected; each carries its item's BOID
                            // as ITEMBOID.
                            DataTable dtAltCodes = new DataTable("SN");
                            using (SqlConnection conn = new Connection().MobileConnection())
                            {
                                SqlCommand sCMD = new SqlCommand
                                {
                                    Connection = conn,
                                    CommandText = "Select SerialNumber.*,sto.BOID as ITEMBOID from SerialNumber inner join sto on sto.id=SerialNumber.stoid Where SerialNumber.isNEW=1 and SerialNumber.active=1 and sto.Active=1 and sto.deleted=0"
                                };

                                if (!String.IsNullOrEmpty(itemsNatureSync))
                                {
                                    sCMD.CommandText = sCMD.CommandText + " and sto.ItemNatureID in (select ID from ItemNature where Identifier in (" + ItemNatureParameters(sCMD, itemsNatureSync) + "))";
                                }

                                SqlDataAdapter sDAdapt = new SqlDataAdapter(sCMD);
                                sDAdapt.Fill(dtAltCodes);

                            }

                            DataTable dtGalaxy = ReadXml.Galaxy;

                            foreach (DataRow r in dtAltCodes.Rows)
                            {
                                string itCODE = String.Empty;
                                try
                                {

                                    // A serial number counts as existing when the same code is
                                    // already recorded for the same item, with the item found
                                    // through the company-property row whose id is the mobile item
                                    // BOID. The scalar subquery must return at most one row or SQL
                                    // Server raises an error, caught below. If it returns none,
                                    // the comparison with NULL matches nothing and the count is 0.
                                    bool exists = false;
                                    using (SqlConnection conn = new Connection().BackOfficeConnection())
                                    {
                                        SqlCommand sCMD = new SqlCommand();
                                        sCMD.Connection = conn;
                                        sCMD.CommandText = "Select Count(1) From GXSERIALNUMBER Where GXCODE=@CODE and GXITEMID= (select GXITEMID from GXITEMCOMPANYPROP WHERE GXID=@GXID);";
                                        sCMD.Parameters.Add(new SqlParameter("@CODE", r["CODE"]));
                                        sCMD.Parameters.Add(new SqlParameter("@GXID", r["ITEMBOID"]));
                                        conn.Open();
                                        exists = ((Int32)sCMD.ExecuteScalar() > 0);
                                        conn.Close();
                                    }

                                    if (!exists)
                                    {

                                        try
                                        {
                                            using (lormetroClient instance = lormetroClient.GetInstance(lormetroClient.GetCookie(new Connection().InitSLChannel())))
                                            {

                                                try
                                                {
                                                    #region Item Code from Galaxy
                                                    // On the create path the mobile serial number's BOID
                                                    // becomes the remote id.
                                                    string boid = r["BOID"].ToString();
                                                    DataSet dstran = new DataSet();
                                                    using (SqlConnection conn = new Connection().BackOfficeConnection())
                                                    {
                                                        SqlCommand sqlCommand = new SqlCommand();
                                                        sqlCommand.Connection = conn;
                                                        sqlCommand.CommandText = "select GXITEMID from GXITEMCOMPANYPROP where GXID =@ItemID;";
                                                        sqlCommand.Parameters.Add(new SqlParameter("@ItemID", r["ITEMBOID"]));
                                                        conn.Open();
                                                        itCODE = sqlCommand.ExecuteScalar().ToString();
                                                        conn.Close();
                                                    }
                                                    Console.WriteLine("GXITEMID= " + itCODE);
                                                    #endregion
                                                    if (!String.IsNullOrEmpty(itCODE))
                                                    {
                                                        // Only the codes and dates are sent for a serial
                                                        // number; unlike lots, there are no day-count
                                                        // columns.
                                                        dstran = instance.DbNewMaster("Galaxy.SERIALNUMBER");
                                                        var dr = dstran.Tables["GXSERIALNUMBER"].NewRow();
                                                        dr["GXID"] = boid;
                                                        dr["GXITEMID"] = itCODE;
                                                        dr["GXCODE"] = r["CODE"];
                                                        dr["GXALTERCODE"] = r["ALTERCODE"];
                                                        dr["GXPRODUCTIONDATE"] = r["PRODUCTIONDATE"];
                                                        dr["GXEXPIRATIONDATE"] = r["EXPIRATIONDATE"];

                                                        dstran.Tables["GXSERIALNUMBER"].Rows.Add(dr);

                                                        dstran = (DataSet)instance.ExecuteOperation("Galaxy:RemoteExtConnectivity", "FixDefaultValues", new object[] { dstran });
                                                        instance.DbPostMaster(dstran);
                                                    }
                                                    else
                                                    {
                                                        Console.WriteLine("Δεν βρέθηκε είδος με ID: " + r["ITEMBOID"]?.ToString());
                                                        SetError.NewError("Sync SN", "Δεν βρέθηκε είδος με ID: " + r["ITEMBOID"]?.ToString(), "Δεν βρέθηκε είδος με ID: " + r["ITEMBOID"]?.ToString());
                                                    }
                                                }
                                                catch (SqlException sqlE)
                                                {
                                                    Console.WriteLine(sqlE);
                                                    SetError.NewError("Sync SN", sqlE, sqlE.Message);
                                                }
                                                catch (Exception e)
                                                {
                                                    Console.WriteLine(e);
                                                    SetError.NewError("Sync SN", e, e.Message);
                                                }
                                            }
                                        }
                                        catch (SqlException sqlE)
                                        {
                                            Console.WriteLine(sqlE);
                                            SetError.NewError("SyncItem", sqlE, sqlE.Message);
                                        }
                                        catch (Exception e)
                                        {
                                            Console.WriteLine(e);
                                            SetError.NewError("SyncItem", e, e.Message);
                                        }
                                    }
                                    else
                                    {
                                        // Existing-serial path: nothing is posted. Instead the
                                        // mobile row is aligned with the remote one.
                                        string gxidtobeupdated = "";
                                        using (SqlConnection conn = new Connection().BackOfficeConnection())
                                        {
                                            SqlCommand sCMD = new SqlCommand();
                                            sCMD.Connection = conn;
                                            // Uses the same filter as the existence check, so at
                                            // least one row was just counted. If several match,
                                            // ExecuteScalar returns the GXID of the first row
                                            // returned.
                                            sCMD.CommandText = "Select GXID From GXSERIALNUMBER Where GXCODE=@CODE and GXITEMID= (select GXITEMID from GXITEMCOMPANYPROP WHERE GXID=@GXID);";
                                            sCMD.Parameters.Add(new SqlParameter("@CODE", r["CODE"]));
                                            sCMD.Parameters.Add(new SqlParameter("@GXID", r["ITEMBOID"]));
                                            conn.Open();
                                            gxidtobeupdated = sCMD.ExecuteScalar().ToString();
                                            conn.Close();
                                        }
                                        using (SqlConnection conn = new Connection().MobileConnection())
                                        {
                                            SqlCommand sCMD = new SqlCommand();
                                            sCMD.Connection = conn;
                                            // Clears isnew and replaces the mobile BOID with the
                                            // remote GXID, matching on the old BOID, so every
                                            // mobile serial row sharing that old BOID is updated.
                                            // Because the row is no longer new, later runs no
                                            // longer select it.
                                            sCMD.CommandText = "update SerialNumber set isnew=0,BOID=@SNBOID where BOID=@BOID";
                                            sCMD.Parameters.Add(new SqlParameter("@BOID", r["BOID"]));
                                            sCMD.Parameters.Add(new SqlParameter("@SNBOID", gxidtobeupdated));
                                            conn.Open();
                                            sCMD.ExecuteNonQuery();
                                            conn.Close();
                                        }
                                    }
                                }
                                catch (SqlException sqlE)
                                {
                                    // Catches failures of this serial number's existence check or
                                    // alignment; the loop continues with the next serial number.
                                    Console.WriteLine(sqlE);
                                    SetError.NewError("SyncItem", sqlE, sqlE.Message);
                                }
                                catch (Exception e)
                                {
                                    Console.WriteLine(e);
                                    SetError.NewError("SyncItem", e, e.Message);
                                }

                            }
                        }
                        catch (SqlException sqlE)
                        {
                            // Catches a failure of the selection query or of reading
                            // ReadXml.Galaxy, which ends the serial-number pass.
                            Console.WriteLine(sqlE);
                            SetError.NewError("SyncItem", sqlE, sqlE.Message);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e);
                            SetError.NewError("SyncItem", e, e.Message);
                        }
                        #endregion
                    });
                    // Reached only when the lambda finished without an exception; on the other
                    // path the catch below clears the flag.
                    isItemBuzy = false;
                }
            }
            catch (Exception e)
            {
                // An exception from the settings reads, or anything else escaping the lambda, ends
                // the run here, and none of the remaining passes are attempted.
                Console.WriteLine(e);
                SetError.NewError("SendItems", e, e.Message);
                isItemBuzy = false;
            }
             
            #endregion





        }

        private static string ItemNatureParameters(SqlCommand command, string identifiers)
        {
            var names = new List<string>();
            foreach (var part in identifiers.Split(','))
            {
                // Whitespace is trimmed before quotes, so a quote preceded by a space is still
                // removed. An empty part, as in A,,B, still produces a parameter holding an empty
                // string.
                var value = part.Trim().Trim('\'');
                // Names are numbered from the count already added in this call and restart at 0 on
                // every call. Calling this twice on one command would therefore add duplicate
                // names; each caller calls it once on a fresh command.
                var name = "@ItemNature" + names.Count;
                command.Parameters.Add(new SqlParameter(name, value));
                names.Add(name);
            }
            return string.Join(",", names);
        }
    }
}
