/*
 * Keeps item master data in step between a mobile SQL Server database and a back-office one, in
 * three stages run one after another on a pool thread. Stage one sends mobile STO rows flagged NEW
 * to a REST endpoint, or links them to an item the back office already has. Stage two does the
 * same for new BRC barcode rows. Stage three drains the back-office queue ORGTB_ITEM: rows with a
 * nonzero Event pull category, unit, VAT, item, alter-code, LOT and SN data into the mobile
 * tables, and rows with Event 0 flag mobile items or barcodes as deleted. The shared flag
 * isItemBuzy keeps a second call from starting while one is running.
 */
using HtmlAgilityPack;
using MimeKit;
using MoreLinq;
using TalriRel.Connections;
using TalriRel.Entities;
using TalriRel.Settings;
using Oracle.ManagedDataAccess.Client;
using QRCoder;
using RestSharp;
using SelreRa;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Linq;
using System.Management;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Timers;

namespace TalriRel.Functions
{
    internal partial class PylonSynchronisation
    {

        /// <summary>
        /// Entry point for the whole synchronisation. It is async void, so a caller cannot await it
        /// or observe an exception from it; every failure is instead caught and passed to
        /// SetError.NewError. The work runs inside Task.Run, so the database and HTTP calls block a
        /// pool thread rather than the caller. A call made while isItemBuzy is true returns at once
        /// and does nothing; it does not queue a later run, so the next scheduled call is the next
        /// chance to sync.
        /// </summary>
        public static async void SyncItem()
        {
            try
            {
                // The flag is cleared in two places: after the awaited task completes, or in the
                // outer catch when something escapes the task. Either way, a run that ends in
                // failure does not leave the method permanently locked out.
                if (!isItemBuzy)
                {
                    isItemBuzy = true;
                    // Awaiting the task keeps isItemBuzy true until all three stages have ended.
                    // An exception thrown inside the lambda but outside its own try blocks, such
                    // as a failed settings read or a bad boolean value, comes back out at this
                    // await and lands in the outer catch, where it is logged under SyncItem and
                    // the flag is reset.
                    await Task.Run(
                    () =>
                    {
                        // natures stays empty unless the NewItemsNatureSync setting row exists and
                        // holds a value. When it is empty, neither the item query nor the barcode
                        // query below adds a nature filter, so every NEW row is a candidate.
                        string natures = "";
                        // Defaults to false, so when the SyncOnlyChangedItemsCode setting is
                        // absent no code-based exclusion is added to the item query.
                        bool syncOnlyNewItems = false;

                        // Each settings lookup opens its own short-lived connection from
                        // Connection().MobileConnection(); the using block disposes it even if the
                        // query throws, and the explicit Close is redundant with that disposal.
                        using (SqlConnection mobileCon = new Connection().MobileConnection())
                        {
                            SqlCommand com = new SqlCommand();
                            com.Connection = mobileCon;

                            // TOP(1) with no ORDER BY: if several rows share this name, whichever
                            // row the server returns first is used. ExecuteScalar yields null when
                            // no row matches, which leaves natures at its empty default.
                            com.CommandText = @"select top(1)value1 from MBDEVGENSETTINGS where name='NewItemsNatureSync'";
                            mobileCon.Open();
                            var obj = com.ExecuteScalar();
                            if (obj != null)
                            {
                                natures = obj.ToString();
                            }
                            mobileCon.Close();
                        }
                        using (SqlConnection mobileCon = new Connection().MobileConnection())
                        {
                            SqlCommand com = new SqlCommand();
                            com.Connection = mobileCon;

                            // Same lookup pattern as above against the SyncOnlyChangedItemsCode
                            // setting. Its value decides whether items whose code still starts
                            // with NEW_CODE are held back from stage one.
                            com.CommandText = @"select top(1)value1 from MBDEVGENSETTINGS where name='SyncOnlyChangedItemsCode'";
                            mobileCon.Open();
                            var obj = com.ExecuteScalar();
                            if (obj != null)
                            {
                                // bool.Parse accepts only true or false, in any letter case and
                                // with surrounding whitespace allowed. Any other text throws
                                // FormatException here, outside the stage try blocks, so the whole
                                // run stops before stage one and is logged by the outer catch. For
                                // example a value of 1 or yes aborts every stage until the setting
                                // is corrected.
                                syncOnlyNewItems = bool.Parse(obj.ToString());
                            }
                            mobileCon.Close();
                        }
                        try
                        {
                            // Stage one pushes items created on the mobile side. Each STO row with
                            // NEW=1 is inner-joined to its UNI and FPA rows so that their
                            // back-office ids, the BOID columns aliased UNIBOID and FPABOID, can
                            // go into the request. An item whose unit or VAT row is missing on the
                            // mobile side drops out of the join and is never sent, and it keeps
                            // NEW=1 on every run.
                            DataTable dtNewStos = new DataTable("NewSto");

                            using (SqlConnection mobileCon = new Connection().MobileConnection())
                            {
                                SqlCommand mobileCommand = new SqlCommand() { Connection = mobileCon };
                                mobileCommand.CommandText = "Select sto.*,fpa.boid as FPABOID,uni.boid as UNIBOID from STO " +
                                    "inner join uni on uni.id=sto.uniid " +
                                    "inner join fpa on fpa.id=sto.fpaid " +
                                    "Where NEW=1";
                                // The setting text is placed verbatim inside the IN (...) list, so
                                // it has to form a valid SQL list at that spot, for example
                                // 'A','B' when Identifier is text. A value that breaks the
                                // statement makes Fill throw, which is logged under CreateItem and
                                // skips all of stage one. Items whose ItemNatureID matches none of
                                // the listed identifiers are left with NEW=1 and are not touched.
                                if (!string.IsNullOrEmpty(natures))
                                {
                                    mobileCommand.CommandText += " and ItemNatureID in (select ID from ItemNature where Identifier in (" + natures + ")) ";
                                }
                                // When the setting is true, items whose code begins with NEW_CODE
                                // are held back. They keep NEW=1 and are reconsidered on every
                                // later run, so they are picked up as soon as their code is
                                // changed or the setting is turned off.
                                if (syncOnlyNewItems)
                                {
                                    mobileCommand.CommandText += " and sto.code not like 'NEW_CODE%' ";
                                }

                                // SqlDataAdapter.Fill opens the closed connection itself and
                                // closes it again afterwards, which is why no explicit Open call
                                // is needed before it.
                                SqlDataAdapter mobileAdapter = new SqlDataAdapter(mobileCommand);
                                mobileAdapter.Fill(dtNewStos);
                            }

                            // ReadXml.Connection and ReadXml.Galaxy are settings already loaded
                            // elsewhere; this stage only needs the PylonExtConnection table from
                            // the first.
                            DataSet conn = ReadXml.Connection;
                            DataTable vAR = ReadXml.Galaxy;

                            DataTable connectionValues = conn.Tables["PylonExtConnection"];

                            // The REST base URL and the API code are taken from the first row of
                            // PylonExtConnection. If that table has no rows, Rows[0] throws
                            // IndexOutOfRangeException, which is caught below under CreateItem and
                            // skips all of stage one.
                            string baseurl = connectionValues.Rows[0]["baseurl"].ToString();
                            string apicode = connectionValues.Rows[0]["apicode"].ToString();

                            // Items are handled one at a time, each with its own connections and
                            // no transaction around them. If the run stops midway, rows already
                            // handled have NEW cleared and a BOID stored, while the rest keep
                            // NEW=1 and are picked up on the next run.
                            foreach (DataRow newSto in dtNewStos.Rows)
                            {
                                string boItemID = string.Empty;


                                bool controlForItem = false;

                                using (SqlConnection backCon = new Connection().BackOfficeConnection())
                                {
                                    SqlCommand com = new SqlCommand();
                                    com.Connection = backCon;

                                    // The item code is the match key between the two systems. A
                                    // nonzero count in heitems means the back office already has
                                    // an item with this code, so the mobile row is linked to it
                                    // instead of being posted again. This check sits outside the
                                    // per-item try, so a database error here ends stage one for
                                    // all remaining items and is logged by the stage catch.
                                    com.CommandText = "Select Count(1) From heitems Where HECODE=@Code;";
                                    com.Parameters.Add(new SqlParameter("@Code", newSto["CODE"]));

                                    backCon.Open();
                                    // COUNT returns an int in SQL Server, which is what the direct
                                    // (int) cast expects; for example a count of 1 gives true and
                                    // takes the linking branch below.
                                    controlForItem = (int)com.ExecuteScalar() > 0;
                                    backCon.Close();
                                }

                                if (!controlForItem)
                                {
                                    try
                                    {
                                        string AuthToken = string.Empty;
                                        string AuthTokenCode = string.Empty;
                                        // restAPI içi atılacak paralar
                                        var api_method_item = "TallenoItem";
                                        // A new RestClient is built per item against the
                                        // configured base URL, and every call goes to the single
                                        // postdata resource with POST. The operation the server
                                        // performs is chosen by the apiMethod field of the body,
                                        // here TallenoItem.
                                        var client_item = new RestClient(baseurl);
                                        var request_item = new RestRequest("postdata", Method.POST);
                                        // The item is serialised to a JSON string first and then
                                        // embedded as the apiParameters string inside the outer
                                        // body, so the receiver gets a string field holding JSON
                                        // rather than a nested object. Unit and VAT ids are
                                        // lower-cased before sending. PRICE goes through ToString
                                        // and decimal.Parse in the same culture, so 12.50 comes
                                        // back as 12.50m; a text that does not parse throws, which
                                        // is logged with the item code and leaves the row at NEW=1
                                        // for the next run.
                                        var body_item = Newtonsoft.Json.JsonConvert.SerializeObject(
                                            new PylonItem()
                                            {

                                                ItemCode = newSto["CODE"].ToString(),
                                                ItemName = newSto["NOTES"].ToString(),
                                                ItemUniID = newSto["UNIBOID"].ToString().ToLower(),
                                                ItemFpaID = newSto["FPABOID"].ToString().ToLower(),
                                                ItemPrice = decimal.Parse(newSto["PRICE"].ToString()),

                                            }
                                        );
                                        string cookie = String.Empty;

                                        // Login is called once per item and the cookie is read
                                        // from the Result of what it returns, so every post
                                        // carries a cookie obtained just before it. An ERROR reply
                                        // containing No cookie provided is not logged below.
                                        var ApiMethodResultLogin = Login();
                                        cookie = ApiMethodResultLogin.Result.cookie;

                                        // The anonymous object's property names become the JSON
                                        // field names cookie, authToken, apiMethod and
                                        // apiParameters. The apicode value from the settings is
                                        // sent in the authToken field.
                                        request_item.AddJsonBody(new { cookie = cookie, authToken = apicode, apiMethod = api_method_item, apiParameters = body_item });
                                        var response_item = client_item.Execute<PylonSynchronisation.Response>(request_item);

                                        // Execute<T> also tries to deserialise the reply into
                                        // Response, but that result is not used. The code parses
                                        // Content itself twice: once into Response for Status and
                                        // Error, and once through JObject to pull out the Result
                                        // property. Result is then replaced by an untyped
                                        // DeserializeObject of that text, so Result.EntityId is
                                        // resolved at run time. A reply that is not a JSON object
                                        // makes JObject.Parse throw, which is logged for this item
                                        // only.
                                        var content_item = response_item.Content;
                                        var result_item = Newtonsoft.Json.JsonConvert.DeserializeObject<PylonSynchronisation.Response>(response_item.Content);
                                        string jsonresult_item = Convert.ToString(Newtonsoft.Json.Linq.JObject.Parse(content_item)["Result"]);
                                        result_item.Result = Newtonsoft.Json.JsonConvert.DeserializeObject(jsonresult_item);

                                        if (result_item != null)
                                        {
                                            // On OK, the returned EntityId becomes the mobile
                                            // row's BOID and NEW is cleared in one statement. The
                                            // row is therefore not sent again, and stage two,
                                            // which runs later in the same call, can already read
                                            // this BOID when it sends the item's barcodes. Any
                                            // status other than OK leaves the row unchanged, so it
                                            // is retried on the next run.
                                            if (result_item.Status == "OK")
                                            {
                                                using (SqlConnection mobileCon = new Connection().MobileConnection())
                                                {
                                                    SqlCommand com = new SqlCommand();
                                                    com.Connection = mobileCon;

                                                    com.CommandText = "update sto set new=0,BOID=@BOID where id=@STOID;";
                                                    com.Parameters.Add(new SqlParameter("@STOID", newSto["ID"]));
                                                    com.Parameters.Add(new SqlParameter("@BOID", result_item.Result.EntityId.ToString()));

                                                    mobileCon.Open();
                                                    com.ExecuteNonQuery();
                                                    mobileCon.Close();
                                                }
                                            }
                                            if (result_item.Status == "ERROR")
                                            {
                                                // Errors whose text contains No cookie provided are
                                                // dropped without a log entry; every other ERROR is
                                                // logged under SyncItemAlterCode, with the server's
                                                // message used as both detail and summary. In both
                                                // cases the row keeps NEW=1.
                                                if (!result_item.Error.Contains("No cookie provided"))
                                                    SetError.NewError("SyncItemAlterCode", result_item.Error, result_item.Error);
                                            }
                                        }
                                        // continue here and in both catch blocks moves on to the
                                        // next item; it is the last statement of the iteration in
                                        // each case, so it only marks the end of handling.
                                        continue;
                                    }
                                    catch (SqlException exx)
                                    {
                                        // Both handlers do the same thing: print the exception,
                                        // then log it under CreateItem with Code= and the item
                                        // code prefixed to the full exception text. One failing
                                        // item therefore never stops the remaining items in the
                                        // loop.
                                        Console.WriteLine(exx);
                                        SetError.NewError("CreateItem", "Code=" + newSto["CODE"].ToString() + " " + exx.ToString(), exx.Message);
                                        continue;
                                    }
                                    catch (Exception exx)
                                    {
                                        Console.WriteLine(exx);
                                        SetError.NewError("CreateItem", "Code=" + newSto["CODE"].ToString() + " " + exx.ToString(), exx.Message);
                                        continue;
                                    }
                                }
                                else
                                {
                                    // The back office already has this code, so no REST call is
                                    // made. Its HEID is fetched by code and stored as the mobile
                                    // BOID, and NEW is cleared. TOP(1) with no ordering picks one
                                    // row if the code appears more than once in heitems.
                                    string heID = "";

                                    using (SqlConnection backCon = new Connection().BackOfficeConnection())
                                    {
                                        SqlCommand com = new SqlCommand();
                                        com.Connection = backCon;

                                        com.CommandText = "Select top(1)HEID From heitems Where HECODE=@Code;";
                                        com.Parameters.Add(new SqlParameter("@Code", newSto["CODE"]));

                                        backCon.Open();
                                        // The count just above was nonzero, so a row is expected
                                        // here and ExecuteScalar returns its HEID; the value is
                                        // kept as text and bound as a string parameter in the
                                        // update that follows.
                                        heID = com.ExecuteScalar().ToString();
                                        backCon.Close();
                                    }


                                    using (SqlConnection mobileCon = new Connection().MobileConnection())
                                    {
                                        SqlCommand com = new SqlCommand();
                                        com.Connection = mobileCon;

                                        com.CommandText = "update sto set new=0,BOID=@BOID where id=@STOID;";
                                        com.Parameters.Add(new SqlParameter("@STOID", newSto["ID"]));
                                        com.Parameters.Add(new SqlParameter("@BOID", heID));

                                        mobileCon.Open();
                                        com.ExecuteNonQuery();
                                        mobileCon.Close();
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Catches anything that escaped the per-item handlers, such as a
                            // failed item query, missing settings rows or a failed duplicate
                            // check, and logs it under CreateItem. Stage two still runs
                            // afterwards.
                            SetError.NewError("CreateItem", ex, ex.Message);
                        }
                        //BARKOD
                        try
                        {
                            // Stage two pushes new barcode rows. Only BRC rows with NEW=1 and
                            // DELETED=0 are read, joined to their STO row for the item code and
                            // the item's BOID, aliased ItemID. Because this query runs after stage
                            // one, an item posted a moment ago already carries its new BOID here,
                            // so a new item and its barcodes can go out in the same run.
                            DataTable dtNewBrcs = new DataTable("BRC");

                            using (SqlConnection mobileCon = new Connection().MobileConnection())
                            {
                                SqlCommand mobileCommand = new SqlCommand() { Connection = mobileCon };
                                mobileCommand.CommandText = "Select a.ID as ID,b.CODE as ItemCODE, StoID, BarCode, Items, a.BOID as BRCID, b.BOID as ItemID From BRC a Inner Join STO b on a.STOID=b.ID Where a.NEW=1 and a.DELETED=0 ";
                                if (!string.IsNullOrEmpty(natures))
                                {
                                    // The same nature filter is applied, here on the joined STO
                                    // row. The NEW_CODE exclusion from stage one is not added to
                                    // this query.
                                    mobileCommand.CommandText += " and b.ItemNatureID in (select ID from ItemNature where Identifier in (" + natures + "))";
                                }
                                SqlDataAdapter mobileAdapter = new SqlDataAdapter(mobileCommand);
                                mobileAdapter.Fill(dtNewBrcs);
                            }

                            DataSet conn = ReadXml.Connection;
                            DataTable vAR = ReadXml.Galaxy;

                            DataTable connectionValues = conn.Tables["PylonExtConnection"];

                            // Connection settings are read again from the same PylonExtConnection
                            // row as in stage one; an empty table again throws and is logged by
                            // this stage's catch.
                            string baseurl = connectionValues.Rows[0]["baseurl"].ToString();
                            string apicode = connectionValues.Rows[0]["apicode"].ToString();

                            // Each barcode is handled independently; there are two levels of try
                            // so that a failure anywhere in one barcode is logged and the loop
                            // goes on with the next.
                            foreach (DataRow newBrc in dtNewBrcs.Rows)
                            {
                                string heAlterID = string.Empty;
                                try
                                {
                                    bool controlForItemAlterCode = false;

                                    using (SqlConnection backCon = new Connection().BackOfficeConnection())
                                    {
                                        SqlCommand com = new SqlCommand();
                                        com.Connection = backCon;

                                        // The barcode text itself is the match key in
                                        // heitemaltercodes. When it already exists, nothing is
                                        // written to the mobile row, so it keeps NEW=1 and this
                                        // check is repeated on every later run.
                                        com.CommandText = "Select Count(1) From heitemaltercodes Where HECODE=@Code;";
                                        com.Parameters.Add(new SqlParameter("@Code", newBrc["BarCode"]));

                                        backCon.Open();
                                        controlForItemAlterCode = (int)com.ExecuteScalar() > 0;
                                        backCon.Close();
                                    }

                                    if (!controlForItemAlterCode)
                                    {
                                        try
                                        {
                                            // Same request pattern as stage one, with apiMethod
                                            // set to TallenoBarcode; a new client and request are
                                            // built for every barcode.
                                            var api_method_alterCode = "TallenoBarcode";
                                            var client_alterCode = new RestClient(baseurl);
                                            var request_alterCode = new RestRequest("postdata", Method.POST);
                                            // The body carries the barcode, the parent item's
                                            // back-office id, the alter-code type from
                                            // BarcodeTypeID in the first row of ReadXml.Galaxy,
                                            // the item code, and the quantity parsed from Items.
                                            // The barcode is read as Barcode although the query
                                            // returns BarCode; DataRow lookup by name falls back
                                            // to ignoring case when only one column matches, so it
                                            // resolves. ItemID holds whatever the joined STO row's
                                            // BOID contains at this point.
                                            var body_alterCode = Newtonsoft.Json.JsonConvert.SerializeObject(
                                                new PylonAlterCode
                                                {
                                                    ItemAlterCode = newBrc["Barcode"].ToString(),
                                                    ItemID = newBrc["ItemID"].ToString(),
                                                    AlterCodeTypeCode = vAR.Rows[0]["BarcodeTypeID"].ToString(),
                                                    ItemCode = newBrc["ItemCODE"].ToString(),
                                                    AQuantity = decimal.Parse(newBrc["Items"].ToString()),
                                                }
                                            );
                                            string cookie = String.Empty;
                                            // Login is called again for each barcode and its
                                            // cookie is read from Result, exactly as in stage one.
                                            var ApiMethodResultLogin = Login();
                                            cookie = ApiMethodResultLogin.Result.cookie;

                                            request_alterCode.AddJsonBody(new { cookie = cookie, authToken = apicode, apiMethod = api_method_alterCode, apiParameters = body_alterCode });
                                            var response_alterCode = client_alterCode.Execute<PylonSynchronisation.Response>(request_alterCode);

                                            var content_alterCode = response_alterCode.Content;
                                            // The reply is parsed the same way as in stage one:
                                            // Status and Error from the typed Response, and Result
                                            // replaced by an untyped object so EntityId is read at
                                            // run time.
                                            var result_alterCode = Newtonsoft.Json.JsonConvert.DeserializeObject<PylonSynchronisation.Response>(response_alterCode.Content);
                                            string jsonresult_alterCode = Convert.ToString(Newtonsoft.Json.Linq.JObject.Parse(content_alterCode)["Result"]);
                                            result_alterCode.Result = Newtonsoft.Json.JsonConvert.DeserializeObject(jsonresult_alterCode);

                                            if (result_alterCode != null)
                                            {
                                                // On OK, the returned EntityId becomes the BRC row's
                                                // BOID and NEW is cleared, so the barcode is not
                                                // sent again. Any status other than OK leaves the
                                                // row at NEW=1 for the next run.
                                                if (result_alterCode.Status == "OK")
                                                {
                                                    using (SqlConnection mobileCon = new Connection().MobileConnection())
                                                    {
                                                        using (SqlCommand com = new SqlCommand())
                                                        {
                                                            com.Connection = mobileCon;

                                                            com.CommandText = "update brc set new=0,boid=@BOID where ID=@ID";
                                                            com.Parameters.Add(new SqlParameter("@ID", newBrc["ID"].ToString()));
                                                            com.Parameters.Add(new SqlParameter("@BOID", result_alterCode.Result.EntityId.ToString()));

                                                            mobileCon.Open();
                                                            com.ExecuteNonQuery();
                                                            mobileCon.Close();
                                                        }
                                                    }
                                                }
                                                if (result_alterCode.Status == "ERROR")
                                                {
                                                    // Same filter as for items: replies containing No
                                                    // cookie provided are not logged, and every other
                                                    // ERROR is logged under SyncItemAlterCode with the
                                                    // server message.
                                                    if (!result_alterCode.Error.Contains("No cookie provided"))
                                                        SetError.NewError("SyncItemAlterCode", result_alterCode.Error, result_alterCode.Error);
                                                }
                                            }
                                        }
                                        catch (SqlException exx)
                                        {
                                            Console.WriteLine(exx);
                                            // Failures in building the request, the REST call or
                                            // the mobile update are logged under SyncItem, and the
                                            // loop continues with the next barcode.
                                            SetError.NewError("SyncItem", exx, exx.Message);
                                        }
                                        catch (Exception exx)
                                        {
                                            Console.WriteLine(exx);
                                            SetError.NewError("SyncItem", exx, exx.Message);
                                        }
                                    }
                                }
                                catch (SqlException exx)
                                {
                                    Console.WriteLine(exx);
                                    // Catches failures of the existence check against
                                    // heitemaltercodes, which sits outside the inner try; this
                                    // barcode is skipped for the run and stays NEW=1.
                                    SetError.NewError("SyncItem", exx, exx.Message);
                                }
                                catch (Exception exx)
                                {
                                    Console.WriteLine(exx);
                                    SetError.NewError("SyncItem", exx, exx.Message);
                                }
                            }
                        }
                        catch (SqlException exx)
                        {
                            Console.WriteLine(exx);
                            // Catches problems before the loop, such as a failing BRC query or
                            // missing settings rows. Stage three still runs after this.
                            SetError.NewError("SyncItem", exx, exx.Message);
                        }
                        catch (Exception exx)
                        {
                            Console.WriteLine(exx);
                            SetError.NewError("SyncItem", exx, exx.Message);
                        }

                        //SYNC
                        try
                        {
                            // Stage three pulls changes from the back office. It first copies
                            // every category, then works through the ORGTB_ITEM change queue, then
                            // fills in the category tree links, and finally handles deletions.
                            // count is never assigned after this line, so it stays 0 wherever it
                            // is used below.
                            DataTable dtHeItems = new DataTable();
                            Int32 count = 0;
                            DataTable dtSca = new DataTable();
                            using (SqlConnection backCon = new Connection().BackOfficeConnection())
                            {
                                SqlCommand com = new SqlCommand();
                                com.Connection = backCon;

                                // Every category in ORGVW_ITEMCATEGORY is read, not only those
                                // linked to queued items, so category names and notes are
                                // refreshed on each run even when the queue is empty.
                                com.CommandText = "select ic.* from ORGVW_ITEMCATEGORY ic ";

                                using (SqlDataAdapter updateAdapter = new SqlDataAdapter(com))
                                {
                                    updateAdapter.Fill(dtSca);
                                }
                            }
                            // controlForScas is reused as a scratch flag by several later loops.
                            // Each loop resets it before use; in the deletion pass near the end it
                            // means the looked-up row is missing rather than present.
                            bool controlForScas = false;
                            // Categories are upserted by BOID: a matching mobile SCA row gets Name
                            // and Notes overwritten, otherwise a new row is inserted with Name,
                            // Notes and BOID only. Tree columns are set later by a separate pass,
                            // once all categories exist on the mobile side.
                            foreach (DataRow dr in dtSca.Rows)
                            {
                                controlForScas = false;
                                using (SqlConnection mobileCon = new Connection().MobileConnection())
                                {
                                    SqlCommand com = new SqlCommand();
                                    com.Connection = mobileCon;

                                    com.CommandText = "Select count(1) from SCA where BOID = @BOID;";

                                    com.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));

                                    mobileCon.Open();
                                    controlForScas = (int)com.ExecuteScalar() > 0;
                                    mobileCon.Close();
                                }
                                if (controlForScas)
                                {
                                    using (SqlConnection mobileCon = new Connection().MobileConnection())
                                    {
                                        SqlCommand com = new SqlCommand();
                                        com.Connection = mobileCon;

                                        com.CommandText = "Update SCA Set Name=@Name, Notes=@Notes where BOID = @BOID;";

                                        com.Parameters.Add(new SqlParameter("@Name", dr["NAME"]));
                                        com.Parameters.Add(new SqlParameter("@Notes", dr["NOTES"]));
                                        com.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));

                                        mobileCon.Open();
                                        com.ExecuteNonQuery();
                                        mobileCon.Close();
                                    }
                                    // continue skips the insert below, so each category gets
                                    // exactly one of update or insert on every run.
                                    continue;
                                }
                                using (SqlConnection mobileCon = new Connection().MobileConnection())
                                {
                                    SqlCommand com = new SqlCommand();
                                    com.Connection = mobileCon;

                                    com.CommandText = "Insert Into SCA (NAME, NOTES,BOID) Values (@Name, @Notes, @BOID);";

                                    com.Parameters.Add(new SqlParameter("@Name", dr["NAME"]));
                                    com.Parameters.Add(new SqlParameter("@Notes", dr["NOTES"]));
                                    com.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));

                                    mobileCon.Open();
                                    com.ExecuteNonQuery();
                                    mobileCon.Close();
                                }
                            }

                            using (SqlConnection backCon = new Connection().BackOfficeConnection())
                            {
                                // Queue rows whose Event is not 0 are changes to apply; rows with
                                // Event 0 are treated as deletions at the end of this stage. Each
                                // row's ItemID holds the back-office item id that is used as BOID
                                // in the queries below, and its ID identifies the queue row
                                // itself.
                                SqlDataAdapter backAdapter = new SqlDataAdapter(new SqlCommand() { Connection = backCon, CommandText = "Select * From ORGTB_ITEM Where Event !=0" });
                                backAdapter.Fill(dtHeItems);
                            }
                            Console.WriteLine("ORGTB_ITEM count: " + dtHeItems.Rows.Count);

                            // Each queue row is applied in full and then deleted from ORGTB_ITEM.
                            // Any exception before that delete leaves the queue row in place, so
                            // the same item is fetched and applied again on the next run.
                            foreach (DataRow dr in dtHeItems.Rows)
                            {
                                try
                                {
                                    // boData gathers everything about one item in eight named
                                    // tables: STO, SCA, FPA, UNI, UNIB, BRC, LOT and SN. They are
                                    // all filled through one command whose @BOID parameter stays
                                    // bound while only CommandText changes. The loops below look
                                    // the tables up by these exact names, so renaming one here
                                    // means renaming it there too.
                                    DataSet boData = new DataSet();

                                    using (SqlConnection backCon = new Connection().BackOfficeConnection())
                                    {
                                        SqlCommand mSQLCommand = new SqlCommand() { Connection = backCon };

                                        // ORGVW_ITEM supplies the item row itself. If the item is
                                        // not found, STO and the joined tables come back empty,
                                        // nothing is written for it, and the queue row is still
                                        // deleted.
                                        mSQLCommand.CommandText = "Select * From ORGVW_ITEM Where BOID=@BOID";
                                        mSQLCommand.Parameters.Add(new SqlParameter("@BOID", dr["ItemID"]));

                                        using (SqlDataAdapter boAdapter = new SqlDataAdapter(mSQLCommand))
                                        {
                                            DataTable boTable = new DataTable();
                                            boTable.TableName = "STO";
                                            boAdapter.Fill(boTable);
                                            boData.Tables.Add(boTable);
                                        }

                                        // Category, VAT and both unit tables are fetched by
                                        // joining back from the item through its SCAID, FPAID,
                                        // UNIID and UNIBID columns, so each holds only the rows
                                        // linked to this item.
                                        mSQLCommand.CommandText = @"select ic.* from ORGVW_ITEMCATEGORY ic " +
                                                                             "inner Join ORGVW_ITEM i on i.SCAID=ic.BOID where i.BOID=@BOID";
                                        using (SqlDataAdapter boAdapter = new SqlDataAdapter(mSQLCommand))
                                        {
                                            DataTable boTable = new DataTable();
                                            boTable.TableName = "SCA";
                                            boAdapter.Fill(boTable);
                                            boData.Tables.Add(boTable);
                                        }
                                        mSQLCommand.CommandText = "select v.* from ORGVW_VAT v " +
                                                                             "inner Join ORGVW_ITEM i on i.FPAID=v.BOID where i.BOID=@BOID";
                                        using (SqlDataAdapter boAdapter = new SqlDataAdapter(mSQLCommand))
                                        {
                                            DataTable boTable = new DataTable();
                                            boTable.TableName = "FPA";
                                            boAdapter.Fill(boTable);
                                            boData.Tables.Add(boTable);
                                        }

                                        mSQLCommand.CommandText = "select mu.* from ORGVW_MEASUREMENTUNIT mu " +
                                                                                           "inner join ORGVW_ITEM i on i.UNIID=mu.BOID where i.BOID=@BOID";
                                        using (SqlDataAdapter boAdapter = new SqlDataAdapter(mSQLCommand))
                                        {
                                            DataTable boTable = new DataTable();
                                            boTable.TableName = "UNI";
                                            boAdapter.Fill(boTable);
                                            boData.Tables.Add(boTable);
                                        }

                                        // UNIB uses the item's second unit column; rows from both
                                        // UNI and UNIB are later written into the same mobile UNI
                                        // table.
                                        mSQLCommand.CommandText = "select mu.* from ORGVW_MEASUREMENTUNIT mu " +
                                                                             "inner join ORGVW_ITEM i on i.UNIBID=mu.BOID where i.BOID=@BOID";
                                        using (SqlDataAdapter boAdapter = new SqlDataAdapter(mSQLCommand))
                                        {
                                            DataTable boTable = new DataTable();
                                            boTable.TableName = "UNIB";
                                            boAdapter.Fill(boTable);
                                            boData.Tables.Add(boTable);
                                        }

                                        // Alter codes, LOT rows and the ORGVW_SN rows are matched
                                        // on their STOID column against the item's back-office id.
                                        mSQLCommand.CommandText = "Select ac.* From ORGVW_AlterCode ac Where ac.STOID=@BOID";
                                        using (SqlDataAdapter boAdapter = new SqlDataAdapter(mSQLCommand))
                                        {
                                            DataTable boTable = new DataTable();
                                            boTable.TableName = "BRC";
                                            boAdapter.Fill(boTable);
                                            boData.Tables.Add(boTable);
                                        }

                                        mSQLCommand.CommandText = "Select ac.* From ORGVW_Lot ac Where ac.STOID=@BOID";
                                        using (SqlDataAdapter boAdapter = new SqlDataAdapter(mSQLCommand))
                                        {
                                            DataTable boTable = new DataTable();
                                            boTable.TableName = "LOT";
                                            boAdapter.Fill(boTable);
                                            boData.Tables.Add(boTable);
                                        }

                                        mSQLCommand.CommandText = "Select ac.* From ORGVW_SN ac Where ac.STOID=@BOID";
                                        using (SqlDataAdapter boAdapter = new SqlDataAdapter(mSQLCommand))
                                        {
                                            DataTable boTable = new DataTable();
                                            boTable.TableName = "SN";
                                            boAdapter.Fill(boTable);
                                            boData.Tables.Add(boTable);
                                        }
                                    }

                                    // Reference rows are upserted before the item. The getMOBID
                                    // calls for SCAID, FPAID, UNIID and UNIBID in the STO
                                    // statements are given the same back-office ids, and by then
                                    // those rows have been written to the mobile side.
                                    foreach (DataRow item in boData.Tables["SCA"].Rows)
                                    {
                                        controlForScas = false;
                                        using (SqlConnection mobileCon = new Connection().MobileConnection())
                                        {
                                            SqlCommand com = new SqlCommand();
                                            com.Connection = mobileCon;

                                            com.CommandText = "Select count(1) from SCA where BOID = @BOID;";

                                            com.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));

                                            mobileCon.Open();
                                            controlForScas = (int)com.ExecuteScalar() > 0;
                                            mobileCon.Close();
                                        }
                                        if (controlForScas)
                                        {
                                            using (SqlConnection mobileCon = new Connection().MobileConnection())
                                            {
                                                SqlCommand com = new SqlCommand();
                                                com.Connection = mobileCon;

                                                com.CommandText = "Update SCA Set Name=@Name, Notes=@Notes where BOID = @BOID;";

                                                com.Parameters.Add(new SqlParameter("@Name", item["NAME"]));
                                                com.Parameters.Add(new SqlParameter("@Notes", item["NOTES"]));
                                                com.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));

                                                mobileCon.Open();
                                                com.ExecuteNonQuery();
                                                mobileCon.Close();
                                            }
                                            continue;
                                        }
                                        using (SqlConnection mobileCon = new Connection().MobileConnection())
                                        {
                                            SqlCommand com = new SqlCommand();
                                            com.Connection = mobileCon;

                                            com.CommandText = "Insert Into SCA (NAME, NOTES,BOID) Values (@Name, @Notes, @BOID);";

                                            com.Parameters.Add(new SqlParameter("@Name", item["NAME"]));
                                            com.Parameters.Add(new SqlParameter("@Notes", item["NOTES"]));
                                            com.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));

                                            mobileCon.Open();
                                            com.ExecuteNonQuery();
                                            mobileCon.Close();
                                        }
                                    }
                                    // Units are upserted by BOID with Name, ABBR and AADECODE. The
                                    // same logic is repeated for UNIB below, so a unit used as
                                    // both first and second unit of an item is simply updated
                                    // twice.
                                    foreach (DataRow item in boData.Tables["UNI"].Rows)
                                    {
                                        bool controlForUnits = false;

                                        using (SqlConnection mobileCon = new Connection().MobileConnection())
                                        {
                                            SqlCommand com = new SqlCommand();
                                            com.Connection = mobileCon;

                                            com.CommandText = "Select count(1) from UNI where BOID = @BOID;";
                                            com.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));

                                            mobileCon.Open();
                                            controlForUnits = (int)com.ExecuteScalar() > 0;
                                            mobileCon.Close();
                                        }

                                        if (controlForUnits)
                                        {
                                            using (SqlConnection mobileCon = new Connection().MobileConnection())
                                            {
                                                SqlCommand com = new SqlCommand();
                                                com.Connection = mobileCon;

                                                com.CommandText = "Update UNI Set Name=@Name, ABBR=@Abbr,AADECODE=@AADECODE Where BOID = @BOID;";

                                                com.Parameters.Add(new SqlParameter("@Name", item["NAME"]));
                                                com.Parameters.Add(new SqlParameter("@Abbr", item["ABBR"]));
                                                com.Parameters.Add(new SqlParameter("@AADECODE", item["AADECODE"]));
                                                com.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));

                                                mobileCon.Open();
                                                com.ExecuteNonQuery();
                                                mobileCon.Close();
                                            }
                                            continue;
                                        }

                                        using (SqlConnection mobileCon = new Connection().MobileConnection())
                                        {
                                            SqlCommand com = new SqlCommand();
                                            com.Connection = mobileCon;

                                            com.CommandText = "Insert Into UNI (NAME, ABBR,AADECODE, BOID) values (@Name, @Abbr,@AADECODE, @BOID);";

                                            com.Parameters.Add(new SqlParameter("@Name", item["NAME"]));
                                            com.Parameters.Add(new SqlParameter("@Abbr", item["ABBR"]));
                                            com.Parameters.Add(new SqlParameter("@AADECODE", item["AADECODE"]));
                                            com.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));

                                            mobileCon.Open();
                                            com.ExecuteNonQuery();
                                            mobileCon.Close();
                                        }
                                    }
                                    // Second-unit rows go through the identical count, update or
                                    // insert sequence against the mobile UNI table.
                                    foreach (DataRow item in boData.Tables["UNIB"].Rows)
                                    {
                                        bool controlForUnits = false;

                                        using (SqlConnection mobileCon = new Connection().MobileConnection())
                                        {
                                            SqlCommand com = new SqlCommand();
                                            com.Connection = mobileCon;

                                            com.CommandText = "Select count(1) from UNI where BOID = @BOID;";
                                            com.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));

                                            mobileCon.Open();
                                            controlForUnits = (int)com.ExecuteScalar() > 0;
                                            mobileCon.Close();
                                        }

                                        if (controlForUnits)
                                        {
                                            using (SqlConnection mobileCon = new Connection().MobileConnection())
                                            {
                                                SqlCommand com = new SqlCommand();
                                                com.Connection = mobileCon;

                                                com.CommandText = "Update UNI Set Name=@Name, ABBR=@Abbr,AADECODE=@AADECODE Where BOID = @BOID;";

                                                com.Parameters.Add(new SqlParameter("@Name", item["NAME"]));
                                                com.Parameters.Add(new SqlParameter("@Abbr", item["ABBR"]));
                                                com.Parameters.Add(new SqlParameter("@AADECODE", item["AADECODE"]));
                                                com.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));

                                                mobileCon.Open();
                                                com.ExecuteNonQuery();
                                                mobileCon.Close();
                                            }
                                            continue;
                                        }

                                        using (SqlConnection mobileCon = new Connection().MobileConnection())
                                        {
                                            SqlCommand com = new SqlCommand();
                                            com.Connection = mobileCon;

                                            com.CommandText = "Insert Into UNI (NAME, ABBR,AADECODE, BOID) values (@Name, @Abbr,@AADECODE,@BOID);";

                                            com.Parameters.Add(new SqlParameter("@Name", item["NAME"]));
                                            com.Parameters.Add(new SqlParameter("@Abbr", item["ABBR"]));
                                            com.Parameters.Add(new SqlParameter("@AADECODE", item["AADECODE"]));
                                            com.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));

                                            mobileCon.Open();
                                            com.ExecuteNonQuery();
                                            mobileCon.Close();
                                        }
                                    }
                                    // VAT rows from ORGVW_VAT go into mobile FPA. A matching BOID
                                    // gets Name, BASIC, LOW and FREE overwritten; otherwise the
                                    // row is inserted.
                                    foreach (DataRow item in boData.Tables["FPA"].Rows)
                                    {
                                        bool controlForItem = false;

                                        using (SqlConnection mobileCon = new Connection().MobileConnection())
                                        {
                                            SqlCommand com = new SqlCommand();
                                            com.Connection = mobileCon;

                                            com.CommandText = "Select count(1) from FPA where BOID = @BOID;";
                                            com.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));

                                            mobileCon.Open();
                                            controlForItem = (int)com.ExecuteScalar() > 0;
                                            mobileCon.Close();
                                        }

                                        if (controlForItem)
                                        {
                                            using (SqlConnection mobileCon = new Connection().MobileConnection())
                                            {
                                                SqlCommand com = new SqlCommand();
                                                com.Connection = mobileCon;

                                                com.CommandText = "Update FPA Set Name=@Name, BASIC=@Basic, LOW=@Low, FREE=@Free Where BOID = @BOID;";

                                                com.Parameters.Add(new SqlParameter("@Name", item["NAME"]));
                                                com.Parameters.Add(new SqlParameter("@Basic", item["BASIC"]));
                                                com.Parameters.Add(new SqlParameter("@Low", item["LOW"]));
                                                com.Parameters.Add(new SqlParameter("@Free", item["FREE"]));
                                                com.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));

                                                mobileCon.Open();
                                                com.ExecuteNonQuery();
                                                mobileCon.Close();
                                            }
                                            continue;
                                        }
                                        using (SqlConnection mobileCon = new Connection().MobileConnection())
                                        {
                                            SqlCommand com = new SqlCommand();
                                            com.Connection = mobileCon;
                                            // This insert has no column list, so the values bind
                                            // by position. The mobile FPA table's insertable
                                            // columns must be exactly Name, Basic, Low, Free and
                                            // BOID in that order; a table with a different layout
                                            // makes the statement fail or fills the wrong columns.
                                            com.CommandText = "Insert Into FPA Values (@Name, @Basic, @Low, @Free, @BOID);";

                                            com.Parameters.Add(new SqlParameter("@Name", item["NAME"]));
                                            com.Parameters.Add(new SqlParameter("@Basic", item["BASIC"]));
                                            com.Parameters.Add(new SqlParameter("@Low", item["LOW"]));
                                            com.Parameters.Add(new SqlParameter("@Free", item["FREE"]));
                                            com.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));

                                            mobileCon.Open();
                                            com.ExecuteNonQuery();
                                            mobileCon.Close();
                                        }
                                    }
                                    // This inner try covers the item, its alter codes, LOT and SN
                                    // rows and the queue delete. Its catch logs under Sync Item
                                    // Mobile and skips the delete, so the queue row is retried
                                    // next run.
                                    try
                                    {
                                        // The item is upserted by BOID, after its category, VAT
                                        // and units.
                                        foreach (DataRow item in boData.Tables["STO"].Rows)
                                        {
                                            bool controlForItem = false;


                                            using (SqlConnection mobileCon = new Connection().MobileConnection())
                                            {
                                                SqlCommand com = new SqlCommand();
                                                com.Connection = mobileCon;

                                                com.CommandText = "Select count(1) from STO where BOID = @BOID;";
                                                com.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));

                                                mobileCon.Open();
                                                controlForItem = (int)com.ExecuteScalar() > 0;
                                                mobileCon.Close();
                                            }

                                            if (controlForItem)
                                            {
                                                using (SqlConnection mobileCon = new Connection().MobileConnection())
                                                {
                                                    // The update overwrites every listed column from the
                                                    // back-office row, including NEW and DELETED, so
                                                    // mobile-side values in these columns are replaced
                                                    // on each queued change. Foreign keys are passed
                                                    // through getMOBID with the table name and the
                                                    // back-office id, and both unit columns are resolved
                                                    // against UNI.
                                                    SqlCommand com = new SqlCommand() { Connection = mobileCon, CommandText = "Update STO set CODE=@Code, NOTES=@Notes, SCAID=@ScaID, FPAID=@FpaID, UNIID=@UniID, UNIBID=@UniBID, ABRATIO=@ABRatio, HASSPECIALUNIT=@HASSPECIALUNIT, SPECIALUNITRATIO = @SPECIALUNITRATIO ,ACTIVE=@Active, PRICE=@Price, STARTINGPRICE=@SPrice, COSTPRICE=@CPrice, DISCA=@DiscA, DISCB=@DiscB, SETKIT=@SetKit, PROT=@Prot, PCODE1=@PCode1, PCODE2=@PCode2, PART=@Part, NEW=@New,  ISREFPACKAGING=@ISREFPACKAGING, EXTRACHARGE=@EXTRACHARGE, ITMSALESREMARK=@ITMSALESREMARK, BLOCKSALES=@BLOCKSALES, BLOCKPURCHASE=@BLOCKPURCHASE, DELETED=@Deleted,itemweight=@itemweight,itemvolume=@itemvolume,STRING0=@STRING0,STRING1=@STRING1,STRING2=@STRING2,NUMBER0=@NUMBER0,NUMBER1=@NUMBER1,NUMBER2=@NUMBER2,BOOL0=@BOOL0,BOOL1=@BOOL1,BOOL2=@BOOL2,ISLOTTRACKING=@ISLOTTRACKING,MAINSUPPLIERCODE=@MAINSUPPLIERCODE,ISSNTRACKING=@ISSNTRACKING Where BOID = @BOID;"
                                                        , Parameters = {
                                                    new SqlParameter("@Code",item["CODE"]),
                                                    new SqlParameter("@Notes",item["NOTES"]),
                                                    new SqlParameter("@ScaID",CommonFunctions.getMOBID("SCA", item["SCAID"])),
                                                    new SqlParameter("@FpaID",CommonFunctions.getMOBID("FPA", item["FPAID"])),
                                                    new SqlParameter("@UniID",CommonFunctions.getMOBID("UNI", item["UNIID"])),
                                                    new SqlParameter("@UniBID",CommonFunctions.getMOBID("UNI", item["UNIBID"])),
                                                    new SqlParameter("@ABRatio",item["ABRATIO"]),
                                                    new SqlParameter("@HASSPECIALUNIT",item["HASSPECIALUNIT"]),
                                                    new SqlParameter("@SPECIALUNITRATIO",item["SPECIALUNITRATIO"]),
                                                    new SqlParameter("@Active",item["ACTIVE"]),
                                                    new SqlParameter("@Price",item["PRICE"]),
                                                    new SqlParameter("@SPrice",item["STARTINGPRICE"]),
                                                    new SqlParameter("@CPrice",item["COSTPRICE"]),
                                                    new SqlParameter("@DiscA",item["DISCA"]),
                                                    new SqlParameter("@DiscB",item["DISCB"]),
                                                    new SqlParameter("@SetKit",item["SETKIT"]),
                                                    new SqlParameter("@Prot",item["PROT"]),
                                                    new SqlParameter("@PCode1",item["PCODE1"]),
                                                    new SqlParameter("@Pcode2",item["PCODE2"]),
                                                    new SqlParameter("@Part",item["PART"]),
                                                     new SqlParameter("@ISREFPACKAGING",item["ISREFPACKAGING"]),
                                                     new SqlParameter("@EXTRACHARGE",item["EXTRACHARGE"]),
                                                     new SqlParameter("@ITMSALESREMARK",item["ITMSALESREMARK"]),
                                                     new SqlParameter("@BLOCKSALES",item["BLOCKSALES"]),
                                                     new SqlParameter("@BLOCKPURCHASE",item["BLOCKPURCHASE"]),
                                                     new SqlParameter("@New",item["NEW"]),
                                                     new SqlParameter("@Deleted",item["DELETED"]),
                                                     new SqlParameter("@BOID",item["BOID"]),
                                                    }};

                                                    // Weight and volume are normalised: a value whose
                                                    // text is empty is sent as DBNull, anything else is
                                                    // parsed back as decimal in the same culture that
                                                    // produced the text, so 1.25 stays 1.25. The view's
                                                    // SNTRACKING and MAINSUPCODE columns feed the mobile
                                                    // ISSNTRACKING and MAINSUPPLIERCODE columns, whose
                                                    // names differ.
                                                    com.Parameters.Add(new SqlParameter("@itemweight", (string.IsNullOrEmpty(item["itemweight"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["itemweight"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@itemvolume", (string.IsNullOrEmpty(item["itemvolume"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["itemvolume"].ToString()))));

                                                    com.Parameters.Add(new SqlParameter("@STRING0", item["STRING0"]));
                                                    com.Parameters.Add(new SqlParameter("@STRING1", item["STRING1"]));
                                                    com.Parameters.Add(new SqlParameter("@STRING2", item["STRING2"]));
                                                    com.Parameters.Add(new SqlParameter("@NUMBER0", item["NUMBER0"]));
                                                    com.Parameters.Add(new SqlParameter("@NUMBER1", item["NUMBER1"]));
                                                    com.Parameters.Add(new SqlParameter("@NUMBER2", item["NUMBER2"]));
                                                    com.Parameters.Add(new SqlParameter("@BOOL0", item["BOOL0"]));
                                                    com.Parameters.Add(new SqlParameter("@BOOL1", item["BOOL1"]));
                                                    com.Parameters.Add(new SqlParameter("@BOOL2", item["BOOL2"]));
                                                    com.Parameters.Add(new SqlParameter("@ISLOTTRACKING", item["ISLOTTRACKING"]));
                                                    com.Parameters.Add(new SqlParameter("@ISSNTRACKING", item["SNTRACKING"]));
                                                    com.Parameters.Add(new SqlParameter("@MAINSUPPLIERCODE", item["MAINSUPCODE"]));

                                                    mobileCon.Open();
                                                    com.ExecuteNonQuery();
                                                    mobileCon.Close();
                                                }
                                                // continue skips the insert below, so an item that
                                                // already exists on the mobile side is only updated.
                                                continue;
                                            }
                                            using (SqlConnection mobileCon = new Connection().MobileConnection())
                                            {
                                                // The insert covers the same column set as the
                                                // update. NEW and DELETED are taken from the
                                                // back-office row rather than fixed, and BOID is
                                                // bound further down with the later parameters.
                                                SqlCommand com = new SqlCommand() { Connection = mobileCon, CommandText = "Insert Into STO (CODE, NOTES, SCAID, FPAID, UNIID, UNIBID, ABRATIO, HASSPECIALUNIT, SPECIALUNITRATIO, ACTIVE, PRICE, STARTINGPRICE, COSTPRICE, DISCA, DISCB, SETKIT, PROT, PCODE1, PCODE2, PART, ISREFPACKAGING, EXTRACHARGE, ITMSALESREMARK, BLOCKSALES, BLOCKPURCHASE, NEW, DELETED, BOID,itemweight,itemvolume,STRING0,STRING1,STRING2,NUMBER0,NUMBER1,NUMBER2,BOOL0,BOOL1,BOOL2,ISLOTTRACKING,ISSNTRACKING,MAINSUPPLIERCODE) Values (@Code, @Notes, @ScaID, @FpaID, @UniID, @UniBID, @ABRatio, @HASSPECIALUNIT, @SPECIALUNITRATIO, @Active, @Price, @SPrice, @CPrice, @DiscA, @DiscB, @SetKit, @Prot, @PCode1, @Pcode2, @Part, @ISREFPACKAGING, @EXTRACHARGE, @ITMSALESREMARK, @BLOCKSALES, @BLOCKPURCHASE, @New, @Deleted, @BOID,@itemweight,@itemvolume,@STRING0,@STRING1,@STRING2,@NUMBER0,@NUMBER1,@NUMBER2,@BOOL0,@BOOL1,@BOOL2,@ISLOTTRACKING,@ISSNTRACKING,@MAINSUPPLIERCODE);"
                                                    , Parameters = {
                                                    new SqlParameter("@Code",item["CODE"]),
                                                    new SqlParameter("@Notes",item["NOTES"]),
                                                    new SqlParameter("@ScaID",CommonFunctions.getMOBID("SCA", item["SCAID"])),
                                                    new SqlParameter("@FpaID",CommonFunctions.getMOBID("FPA", item["FPAID"])),
                                                    new SqlParameter("@UniID",CommonFunctions.getMOBID("UNI", item["UNIID"])),
                                                    new SqlParameter("@UniBID",CommonFunctions.getMOBID("UNI", item["UNIBID"])),
                                                    new SqlParameter("@ABRatio",item["ABRATIO"]),
                                                    new SqlParameter("@HASSPECIALUNIT",item["HASSPECIALUNIT"]),
                                                    new SqlParameter("@SPECIALUNITRATIO",item["SPECIALUNITRATIO"]),
                                                    new SqlParameter("@Active",item["ACTIVE"]),
                                                    new SqlParameter("@Price",item["PRICE"]),
                                                    new SqlParameter("@SPrice",item["STARTINGPRICE"]),
                                                    new SqlParameter("@CPrice",item["COSTPRICE"]),
                                                    new SqlParameter("@DiscA",item["DISCA"]),
                                                    new SqlParameter("@DiscB",item["DISCB"]),
                                                    new SqlParameter("@SetKit",item["SETKIT"]),
                                                    new SqlParameter("@Prot",item["PROT"]),
                                                    new SqlParameter("@PCode1",item["PCODE1"]),
                                                    new SqlParameter("@Pcode2",item["PCODE2"]),
                                                    new SqlParameter("@Part",item["PART"]),
                                                     new SqlParameter("@ISREFPACKAGING",item["ISREFPACKAGING"]),
                                                     new SqlParameter("@EXTRACHARGE",item["EXTRACHARGE"]),
                                                     new SqlParameter("@ITMSALESREMARK",item["ITMSALESREMARK"]),
                                                     new SqlParameter("@BLOCKSALES",item["BLOCKSALES"]),
                                                     new SqlParameter("@BLOCKPURCHASE",item["BLOCKPURCHASE"]),
                                                     new SqlParameter("@New",item["NEW"]),
                                                     new SqlParameter("@Deleted",item["DELETED"]),
                                                    }};
                                                // Same empty-to-DBNull handling for weight and
                                                // volume as in the update, and the same mapping of
                                                // SNTRACKING and MAINSUPCODE to the mobile column
                                                // names.
                                                com.Parameters.Add(new SqlParameter("@itemweight", (string.IsNullOrEmpty(item["itemweight"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["itemweight"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@itemvolume", (string.IsNullOrEmpty(item["itemvolume"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["itemvolume"].ToString()))));

                                                com.Parameters.Add(new SqlParameter("@STRING0", item["STRING0"]));
                                                com.Parameters.Add(new SqlParameter("@STRING1", item["STRING1"]));
                                                com.Parameters.Add(new SqlParameter("@STRING2", item["STRING2"]));
                                                com.Parameters.Add(new SqlParameter("@NUMBER0", item["NUMBER0"]));
                                                com.Parameters.Add(new SqlParameter("@NUMBER1", item["NUMBER1"]));
                                                com.Parameters.Add(new SqlParameter("@NUMBER2", item["NUMBER2"]));
                                                com.Parameters.Add(new SqlParameter("@BOOL0", item["BOOL0"]));
                                                com.Parameters.Add(new SqlParameter("@BOOL1", item["BOOL1"]));
                                                com.Parameters.Add(new SqlParameter("@BOOL2", item["BOOL2"]));
                                                com.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));
                                                com.Parameters.Add(new SqlParameter("@ISLOTTRACKING", item["ISLOTTRACKING"]));
                                                com.Parameters.Add(new SqlParameter("@ISSNTRACKING", item["SNTRACKING"]));
                                                com.Parameters.Add(new SqlParameter("@MAINSUPPLIERCODE", item["MAINSUPCODE"]));

                                                mobileCon.Open();
                                                com.ExecuteNonQuery();
                                                mobileCon.Close();
                                            }
                                        }
                                        // Alter codes are upserted by BOID, with STOID resolved
                                        // through getMOBID from the item id. The item row was
                                        // written just above, so the lookup runs after it exists
                                        // on the mobile side. New rows always start with Deleted
                                        // set to 0.
                                        foreach (DataRow item in boData.Tables["BRC"].Rows)
                                        {
                                            bool controlForItemAlterCode = false;

                                            using (SqlConnection mobileCon = new Connection().MobileConnection())
                                            {
                                                SqlCommand com = new SqlCommand();
                                                com.Connection = mobileCon;

                                                com.CommandText = "Select count(1) from BRC where BOID = @BOID;";
                                                com.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));

                                                mobileCon.Open();
                                                controlForItemAlterCode = (int)com.ExecuteScalar() > 0;
                                                mobileCon.Close();
                                            }
                                            // Unlike the other loops, each alter-code write has
                                            // its own try. A failure is logged as Sync BRC Mobile
                                            // ERROR and the loop goes on, and the queue row is
                                            // still deleted afterwards, so that code is not
                                            // written again from this queue entry.
                                            try
                                            {
                                                if (controlForItemAlterCode)
                                                {
                                                    using (SqlConnection mobileCon = new Connection().MobileConnection())
                                                    {
                                                        SqlCommand com = new SqlCommand();
                                                        com.Connection = mobileCon;

                                                        com.CommandText = "Update BRC Set STOID=@StoID, BARCODE=@BarCode, ITEMS=@Items, PVALUE1=@PValue1, PVALUE2=@PValue2, NEW=@New Where BOID = @BOID;";

                                                        com.Parameters.Add(new SqlParameter("@StoID", CommonFunctions.getMOBID("STO", item["STOID"])));
                                                        com.Parameters.Add(new SqlParameter("@BarCode", item["BARCODE"]));
                                                        com.Parameters.Add(new SqlParameter("@Items", item["ITEMS"]));
                                                        com.Parameters.Add(new SqlParameter("@PValue1", item["PVALUE1"]));
                                                        com.Parameters.Add(new SqlParameter("@PValue2", item["PVALUE2"]));
                                                        com.Parameters.Add(new SqlParameter("@New", item["NEW"]));
                                                        com.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));

                                                        mobileCon.Open();
                                                        com.ExecuteNonQuery();
                                                        mobileCon.Close();
                                                    }
                                                }
                                                else
                                                {
                                                    using (SqlConnection mobileCon = new Connection().MobileConnection())
                                                    {
                                                        SqlCommand com = new SqlCommand();
                                                        com.Connection = mobileCon;

                                                        com.CommandText = "Insert Into BRC (STOID,BARCODE,ITEMS,PVALUE1,PVALUE2,NEW,BOID,Deleted) " +
                                                                                          "VALUES (@StoID, @BarCode, @Items, @PValue1, @PValue2, @New, @BOID,0);";

                                                        com.Parameters.Add(new SqlParameter("@StoID", CommonFunctions.getMOBID("STO", item["STOID"])));
                                                        com.Parameters.Add(new SqlParameter("@BarCode", item["BARCODE"]));
                                                        com.Parameters.Add(new SqlParameter("@Items", item["ITEMS"]));
                                                        com.Parameters.Add(new SqlParameter("@PValue1", item["PVALUE1"]));
                                                        com.Parameters.Add(new SqlParameter("@PValue2", item["PVALUE2"]));
                                                        com.Parameters.Add(new SqlParameter("@New", item["NEW"]));
                                                        com.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));

                                                        mobileCon.Open();
                                                        com.ExecuteNonQuery();
                                                        mobileCon.Close();
                                                    }
                                                }
                                            }
                                            catch (Exception exx)
                                            {
                                                SetError.NewError("Sync BRC Mobile ERROR", exx, exx.Message);
                                            }
                                        }
                                        // LOT rows are upserted by BOID, and isNew is set to 0 in
                                        // both the update and the insert.
                                        foreach (DataRow item in boData.Tables["LOT"].Rows)
                                        {
                                            bool controlForItemflag = false;
                                            using (SqlConnection mobileCon = new Connection().MobileConnection())
                                            {
                                                SqlCommand com = new SqlCommand();
                                                com.Connection = mobileCon;

                                                com.CommandText = "Select count(1) from LOT where BOID = @BOID;";
                                                com.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));

                                                mobileCon.Open();
                                                controlForItemflag = (int)com.ExecuteScalar() > 0;
                                                mobileCon.Close();
                                            }

                                            if (controlForItemflag)
                                            {
                                                using (SqlConnection mobileCon = new Connection().MobileConnection())
                                                {
                                                    SqlCommand com = new SqlCommand()
                                                    {
                                                        Connection = mobileCon,
                                                        CommandText = "Update LOT Set STOID=@STOID," +
                                                                                      "CODE=@CODE,ALTERCODE=@ALTERCODE,PRODUCTIONDATE=@PRODUCTIONDATE,EXPIRATIONDATE=@EXPIRATIONDATE, " +
                                                                                      "DAYSBEFOREEXPIRE=@DAYSBEFOREEXPIRE, DAYSAFTEREXPIRED=@DAYSAFTEREXPIRED," +
                                                                                      "BLOCKSALES=@BLOCKSALES,COMMENTS=@COMMENTS,ACTIVE=@ACTIVE, " +
                                                                                      "STRING0=@STRING0,STRING1=@STRING1,STRING2=@STRING2,STRING3=@STRING3,STRING4=@STRING4,STRING5=@STRING5,STRING6=@STRING6," +
                                                                                      "NUMBER0=@NUMBER0,NUMBER1=@NUMBER1,NUMBER2=@NUMBER2,NUMBER3=@NUMBER3,NUMBER4=@NUMBER4,NUMBER5=@NUMBER5,NUMBER6=@NUMBER6," +
                                                                                      "DATE0=@DATE0,DATE1=@DATE1,DATE2=@DATE2," +
                                                                                      "BOOL0=@BOOL0,BOOL1=@BOOL1,BOOL2=@BOOL2,BOOL3=@BOOL3,BOOL4=@BOOL4,BOOL5=@BOOL5,isNew=0 Where BOID = @BOID;",
                                                        Parameters = {
                                                            new SqlParameter("@StoID", CommonFunctions.getMOBID("STO", item["STOID"]))
                                                        }
                                                    };


                                                    // Text columns whose value is empty or whitespace
                                                    // are stored as NULL; otherwise their string form is
                                                    // sent. DAYSBEFOREEXPIRE, DAYSAFTEREXPIRED,
                                                    // BLOCKSALES and ACTIVE are also sent as strings,
                                                    // which SQL Server converts to the column type.
                                                    com.Parameters.Add(new SqlParameter("@CODE", ((!string.IsNullOrWhiteSpace(item["CODE"].ToString())) ? (object)item["CODE"].ToString() : DBNull.Value)));
                                                    com.Parameters.Add(new SqlParameter("@ALTERCODE", ((!string.IsNullOrWhiteSpace(item["ALTERCODE"].ToString())) ? (object)item["ALTERCODE"].ToString() : DBNull.Value)));

                                                    // Dates are turned into text and back with
                                                    // Convert.ToDateTime in the same culture, and a
                                                    // blank value becomes NULL. A text that does not
                                                    // parse throws, which aborts this whole queue entry
                                                    // for the run.
                                                    com.Parameters.Add(new SqlParameter("@PRODUCTIONDATE", (string.IsNullOrWhiteSpace(item["PRODUCTIONDATE"].ToString()) ? DBNull.Value : (object)Convert.ToDateTime(item["PRODUCTIONDATE"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@EXPIRATIONDATE", (string.IsNullOrWhiteSpace(item["EXPIRATIONDATE"].ToString()) ? DBNull.Value : (object)Convert.ToDateTime(item["EXPIRATIONDATE"].ToString()))));

                                                    com.Parameters.Add(new SqlParameter("@DAYSBEFOREEXPIRE", ((!string.IsNullOrWhiteSpace(item["DAYSBEFOREEXPIRE"].ToString())) ? (object)item["DAYSBEFOREEXPIRE"].ToString() : DBNull.Value)));
                                                    com.Parameters.Add(new SqlParameter("@DAYSAFTEREXPIRED", ((!string.IsNullOrWhiteSpace(item["DAYSAFTEREXPIRED"].ToString())) ? (object)item["DAYSAFTEREXPIRED"].ToString() : DBNull.Value)));

                                                    com.Parameters.Add(new SqlParameter("@BLOCKSALES", ((!string.IsNullOrWhiteSpace(item["BLOCKSALES"].ToString())) ? (object)item["BLOCKSALES"].ToString() : DBNull.Value)));
                                                    com.Parameters.Add(new SqlParameter("@COMMENTS", ((!string.IsNullOrWhiteSpace(item["COMMENTS"].ToString())) ? (object)item["COMMENTS"].ToString() : DBNull.Value)));
                                                    com.Parameters.Add(new SqlParameter("@ACTIVE", ((!string.IsNullOrWhiteSpace(item["ACTIVE"].ToString())) ? (object)item["ACTIVE"].ToString() : DBNull.Value)));
                                                    com.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));

                                                    com.Parameters.Add(new SqlParameter("@STRING0", ((!string.IsNullOrWhiteSpace(item["STRING0"].ToString())) ? (object)item["STRING0"].ToString() : DBNull.Value)));
                                                    com.Parameters.Add(new SqlParameter("@STRING1", ((!string.IsNullOrWhiteSpace(item["STRING1"].ToString())) ? (object)item["STRING1"].ToString() : DBNull.Value)));
                                                    com.Parameters.Add(new SqlParameter("@STRING2", ((!string.IsNullOrWhiteSpace(item["STRING2"].ToString())) ? (object)item["STRING2"].ToString() : DBNull.Value)));
                                                    com.Parameters.Add(new SqlParameter("@STRING3", ((!string.IsNullOrWhiteSpace(item["STRING3"].ToString())) ? (object)item["STRING3"].ToString() : DBNull.Value)));
                                                    com.Parameters.Add(new SqlParameter("@STRING4", ((!string.IsNullOrWhiteSpace(item["STRING4"].ToString())) ? (object)item["STRING4"].ToString() : DBNull.Value)));
                                                    com.Parameters.Add(new SqlParameter("@STRING5", ((!string.IsNullOrWhiteSpace(item["STRING5"].ToString())) ? (object)item["STRING5"].ToString() : DBNull.Value)));
                                                    com.Parameters.Add(new SqlParameter("@STRING6", ((!string.IsNullOrWhiteSpace(item["STRING6"].ToString())) ? (object)item["STRING6"].ToString() : DBNull.Value)));

                                                    // Numbers use decimal.Parse on the text of the
                                                    // value: for example NUMBER0 holding 2.5 is sent as
                                                    // decimal 2.5, and an empty NUMBER0 as DBNull.
                                                    com.Parameters.Add(new SqlParameter("@NUMBER0", (string.IsNullOrWhiteSpace(item["NUMBER0"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER0"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@NUMBER1", (string.IsNullOrWhiteSpace(item["NUMBER1"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER1"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@NUMBER2", (string.IsNullOrWhiteSpace(item["NUMBER2"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER2"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@NUMBER3", (string.IsNullOrWhiteSpace(item["NUMBER3"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER3"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@NUMBER4", (string.IsNullOrWhiteSpace(item["NUMBER4"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER4"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@NUMBER5", (string.IsNullOrWhiteSpace(item["NUMBER5"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER5"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@NUMBER6", (string.IsNullOrWhiteSpace(item["NUMBER6"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER6"].ToString()))));

                                                    com.Parameters.Add(new SqlParameter("@DATE0", (string.IsNullOrWhiteSpace(item["DATE0"].ToString()) ? DBNull.Value : (object)Convert.ToDateTime(item["DATE0"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@DATE1", (string.IsNullOrWhiteSpace(item["DATE1"].ToString()) ? DBNull.Value : (object)Convert.ToDateTime(item["DATE1"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@DATE2", (string.IsNullOrWhiteSpace(item["DATE2"].ToString()) ? DBNull.Value : (object)Convert.ToDateTime(item["DATE2"].ToString()))));

                                                    // Booleans use Convert.ToBoolean on the text, which
                                                    // accepts the True or False text a bit column
                                                    // produces; a blank value becomes NULL.
                                                    com.Parameters.Add(new SqlParameter("@BOOL0", (string.IsNullOrWhiteSpace(item["BOOL0"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL0"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@BOOL1", (string.IsNullOrWhiteSpace(item["BOOL1"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL1"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@BOOL2", (string.IsNullOrWhiteSpace(item["BOOL2"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL2"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@BOOL3", (string.IsNullOrWhiteSpace(item["BOOL3"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL3"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@BOOL4", (string.IsNullOrWhiteSpace(item["BOOL4"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL4"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@BOOL5", (string.IsNullOrWhiteSpace(item["BOOL5"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL5"].ToString()))));

                                                    mobileCon.Open();
                                                    com.ExecuteNonQuery();
                                                    mobileCon.Close();
                                                }
                                                // continue skips the insert below, so an existing
                                                // LOT row is only updated.
                                                continue;
                                            }
                                            using (SqlConnection mobileCon = new Connection().MobileConnection())
                                            {
                                                // The insert writes the literal 0 for isNew and sets
                                                // every column the update sets, plus BOID.
                                                SqlCommand com = new SqlCommand()
                                                {
                                                    Connection = mobileCon,
                                                    CommandText = "Insert Into LOT(STOID," +
                                                                                  "CODE,ALTERCODE,PRODUCTIONDATE,EXPIRATIONDATE,DAYSBEFOREEXPIRE,DAYSAFTEREXPIRED,BLOCKSALES,COMMENTS,ACTIVE," +
                                                                                  "STRING0,STRING1,STRING2,STRING3,STRING4,STRING5,STRING6," +
                                                                                  "NUMBER0,NUMBER1,NUMBER2,NUMBER3,NUMBER4,NUMBER5,NUMBER6," +
                                                                                  "DATE0,DATE1,DATE2," +
                                                                                  "BOOL0,BOOL1,BOOL2,BOOL3,BOOL4,BOOL5,isNew,BOID) " +
                                                                                  "Values (@STOID," +
                                                                                  "@CODE,@ALTERCODE,@PRODUCTIONDATE,@EXPIRATIONDATE,@DAYSBEFOREEXPIRE,@DAYSAFTEREXPIRED,@BLOCKSALES,@COMMENTS,@ACTIVE," +
                                                                                  "@STRING0,@STRING1,@STRING2,@STRING3,@STRING4,@STRING5,@STRING6," +
                                                                                  "@NUMBER0,@NUMBER1,@NUMBER2,@NUMBER3,@NUMBER4,@NUMBER5,@NUMBER6," +
                                                                                  "@DATE0,@DATE1,@DATE2," +
                                                                                  "@BOOL0,@BOOL1,@BOOL2,@BOOL3,@BOOL4,@BOOL5,0,@BOID);",
                                                    Parameters = {
                                                        new SqlParameter("@StoID", CommonFunctions.getMOBID("STO", item["STOID"]))
                                                    }
                                                };
                                                // Same conversions as in the LOT update: blank text
                                                // to NULL, dates through Convert.ToDateTime, numbers
                                                // through decimal.Parse and flags through
                                                // Convert.ToBoolean.
                                                com.Parameters.Add(new SqlParameter("@CODE", (!string.IsNullOrWhiteSpace(item["CODE"].ToString())) ? (object)item["CODE"].ToString() : DBNull.Value));
                                                com.Parameters.Add(new SqlParameter("@ALTERCODE", (!string.IsNullOrWhiteSpace(item["ALTERCODE"].ToString())) ? (object)item["ALTERCODE"].ToString() : DBNull.Value));

                                                com.Parameters.Add(new SqlParameter("@PRODUCTIONDATE", (string.IsNullOrWhiteSpace(item["PRODUCTIONDATE"].ToString()) ? DBNull.Value : (object)Convert.ToDateTime(item["PRODUCTIONDATE"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@EXPIRATIONDATE", (string.IsNullOrWhiteSpace(item["EXPIRATIONDATE"].ToString()) ? DBNull.Value : (object)Convert.ToDateTime(item["EXPIRATIONDATE"].ToString()))));

                                                com.Parameters.Add(new SqlParameter("@DAYSBEFOREEXPIRE", (!string.IsNullOrWhiteSpace(item["DAYSBEFOREEXPIRE"].ToString())) ? (object)item["DAYSBEFOREEXPIRE"].ToString() : DBNull.Value));
                                                com.Parameters.Add(new SqlParameter("@DAYSAFTEREXPIRED", (!string.IsNullOrWhiteSpace(item["DAYSAFTEREXPIRED"].ToString())) ? (object)item["DAYSAFTEREXPIRED"].ToString() : DBNull.Value));

                                                com.Parameters.Add(new SqlParameter("@BLOCKSALES", (!string.IsNullOrWhiteSpace(item["BLOCKSALES"].ToString())) ? (object)item["BLOCKSALES"].ToString() : DBNull.Value));
                                                com.Parameters.Add(new SqlParameter("@COMMENTS", (!string.IsNullOrWhiteSpace(item["COMMENTS"].ToString())) ? (object)item["COMMENTS"].ToString() : DBNull.Value));
                                                com.Parameters.Add(new SqlParameter("@ACTIVE", (!string.IsNullOrWhiteSpace(item["ACTIVE"].ToString())) ? (object)item["ACTIVE"].ToString() : DBNull.Value));
                                                com.Parameters.Add(new SqlParameter("@BOID", item["BOID"]));

                                                com.Parameters.Add(new SqlParameter("@STRING0", (!string.IsNullOrWhiteSpace(item["STRING0"].ToString())) ? (object)item["STRING0"].ToString() : DBNull.Value));
                                                com.Parameters.Add(new SqlParameter("@STRING1", (!string.IsNullOrWhiteSpace(item["STRING1"].ToString())) ? (object)item["STRING1"].ToString() : DBNull.Value));
                                                com.Parameters.Add(new SqlParameter("@STRING2", (!string.IsNullOrWhiteSpace(item["STRING2"].ToString())) ? (object)item["STRING2"].ToString() : DBNull.Value));
                                                com.Parameters.Add(new SqlParameter("@STRING3", (!string.IsNullOrWhiteSpace(item["STRING3"].ToString())) ? (object)item["STRING3"].ToString() : DBNull.Value));
                                                com.Parameters.Add(new SqlParameter("@STRING4", (!string.IsNullOrWhiteSpace(item["STRING4"].ToString())) ? (object)item["STRING4"].ToString() : DBNull.Value));
                                                com.Parameters.Add(new SqlParameter("@STRING5", (!string.IsNullOrWhiteSpace(item["STRING5"].ToString())) ? (object)item["STRING5"].ToString() : DBNull.Value));
                                                com.Parameters.Add(new SqlParameter("@STRING6", (!string.IsNullOrWhiteSpace(item["STRING6"].ToString())) ? (object)item["STRING6"].ToString() : DBNull.Value));

                                                com.Parameters.Add(new SqlParameter("@NUMBER0", (string.IsNullOrWhiteSpace(item["NUMBER0"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER0"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@NUMBER1", (string.IsNullOrWhiteSpace(item["NUMBER1"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER1"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@NUMBER2", (string.IsNullOrWhiteSpace(item["NUMBER2"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER2"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@NUMBER3", (string.IsNullOrWhiteSpace(item["NUMBER3"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER3"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@NUMBER4", (string.IsNullOrWhiteSpace(item["NUMBER4"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER4"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@NUMBER5", (string.IsNullOrWhiteSpace(item["NUMBER5"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER5"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@NUMBER6", (string.IsNullOrWhiteSpace(item["NUMBER6"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER6"].ToString()))));

                                                com.Parameters.Add(new SqlParameter("@DATE0", (string.IsNullOrWhiteSpace(item["DATE0"].ToString()) ? DBNull.Value : (object)Convert.ToDateTime(item["DATE0"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@DATE1", (string.IsNullOrWhiteSpace(item["DATE1"].ToString()) ? DBNull.Value : (object)Convert.ToDateTime(item["DATE1"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@DATE2", (string.IsNullOrWhiteSpace(item["DATE2"].ToString()) ? DBNull.Value : (object)Convert.ToDateTime(item["DATE2"].ToString()))));

                                                com.Parameters.Add(new SqlParameter("@BOOL0", (string.IsNullOrWhiteSpace(item["BOOL0"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL0"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@BOOL1", (string.IsNullOrWhiteSpace(item["BOOL1"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL1"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@BOOL2", (string.IsNullOrWhiteSpace(item["BOOL2"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL2"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@BOOL3", (string.IsNullOrWhiteSpace(item["BOOL3"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL3"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@BOOL4", (string.IsNullOrWhiteSpace(item["BOOL4"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL4"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@BOOL5", (string.IsNullOrWhiteSpace(item["BOOL5"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL5"].ToString()))));

                                                mobileCon.Open();
                                                com.ExecuteNonQuery();
                                                mobileCon.Close();
                                            }
                                        }
                                        // Rows from the SN table go to mobile SerialNumber with
                                        // the same conversions as LOT, without the
                                        // DAYSBEFOREEXPIRE, DAYSAFTEREXPIRED and BLOCKSALES
                                        // columns. BOID is bound as its string form in the count
                                        // and in both writes.
                                        foreach (DataRow item in boData.Tables["SN"].Rows)
                                        {
                                            bool controlForItemAlterCode = false;
                                            using (SqlConnection mobileCon = new Connection().MobileConnection())
                                            {
                                                SqlCommand com = new SqlCommand();
                                                com.Connection = mobileCon;

                                                com.CommandText = "Select count(1) from SerialNumber where BOID = @BOID;";
                                                com.Parameters.Add(new SqlParameter("@BOID", item["BOID"].ToString()));

                                                mobileCon.Open();
                                                controlForItemAlterCode = (int)com.ExecuteScalar() > 0;
                                                mobileCon.Close();
                                            }

                                            if (controlForItemAlterCode)
                                            {
                                                using (SqlConnection mobileCon = new Connection().MobileConnection())
                                                {
                                                    SqlCommand com = new SqlCommand()
                                                    {
                                                        Connection = mobileCon,
                                                        CommandText = "Update SerialNumber Set STOID=@STOID," +
                                                                                      "CODE=@CODE,ALTERCODE=@ALTERCODE,PRODUCTIONDATE=@PRODUCTIONDATE,EXPIRATIONDATE=@EXPIRATIONDATE," +
                                                                                      "COMMENTS=@COMMENTS,ACTIVE=@ACTIVE, " +
                                                                                      "STRING0=@STRING0,STRING1=@STRING1,STRING2=@STRING2,STRING3=@STRING3,STRING4=@STRING4,STRING5=@STRING5,STRING6=@STRING6," +
                                                                                      "NUMBER0=@NUMBER0,NUMBER1=@NUMBER1,NUMBER2=@NUMBER2,NUMBER3=@NUMBER3,NUMBER4=@NUMBER4,NUMBER5=@NUMBER5,NUMBER6=@NUMBER6," +
                                                                                      "DATE0=@DATE0,DATE1=@DATE1,DATE2=@DATE2," +
                                                                                      "BOOL0=@BOOL0,BOOL1=@BOOL1,BOOL2=@BOOL2,BOOL3=@BOOL3,BOOL4=@BOOL4,BOOL5=@BOOL5,isNew=0 Where BOID = @BOID;",
                                                        Parameters = {
                                                            new SqlParameter("@StoID", CommonFunctions.getMOBID("STO", item["STOID"]))
                                                        }
                                                    };


                                                    com.Parameters.Add(new SqlParameter("@CODE", ((!string.IsNullOrWhiteSpace(item["CODE"].ToString())) ? (object)item["CODE"].ToString() : DBNull.Value)));
                                                    com.Parameters.Add(new SqlParameter("@ALTERCODE", ((!string.IsNullOrWhiteSpace(item["ALTERCODE"].ToString())) ? (object)item["ALTERCODE"].ToString() : DBNull.Value)));

                                                    com.Parameters.Add(new SqlParameter("@PRODUCTIONDATE", (string.IsNullOrWhiteSpace(item["PRODUCTIONDATE"].ToString()) ? DBNull.Value : (object)Convert.ToDateTime(item["PRODUCTIONDATE"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@EXPIRATIONDATE", (string.IsNullOrWhiteSpace(item["EXPIRATIONDATE"].ToString()) ? DBNull.Value : (object)Convert.ToDateTime(item["EXPIRATIONDATE"].ToString()))));

                                                    com.Parameters.Add(new SqlParameter("@COMMENTS", ((!string.IsNullOrWhiteSpace(item["COMMENTS"].ToString())) ? (object)item["COMMENTS"].ToString() : DBNull.Value)));
                                                    com.Parameters.Add(new SqlParameter("@ACTIVE", ((!string.IsNullOrWhiteSpace(item["ACTIVE"].ToString())) ? (object)item["ACTIVE"].ToString() : DBNull.Value)));
                                                    com.Parameters.Add(new SqlParameter("@BOID", item["BOID"].ToString()));

                                                    com.Parameters.Add(new SqlParameter("@STRING0", ((!string.IsNullOrWhiteSpace(item["STRING0"].ToString())) ? (object)item["STRING0"].ToString() : DBNull.Value)));
                                                    com.Parameters.Add(new SqlParameter("@STRING1", ((!string.IsNullOrWhiteSpace(item["STRING1"].ToString())) ? (object)item["STRING1"].ToString() : DBNull.Value)));
                                                    com.Parameters.Add(new SqlParameter("@STRING2", ((!string.IsNullOrWhiteSpace(item["STRING2"].ToString())) ? (object)item["STRING2"].ToString() : DBNull.Value)));
                                                    com.Parameters.Add(new SqlParameter("@STRING3", ((!string.IsNullOrWhiteSpace(item["STRING3"].ToString())) ? (object)item["STRING3"].ToString() : DBNull.Value)));
                                                    com.Parameters.Add(new SqlParameter("@STRING4", ((!string.IsNullOrWhiteSpace(item["STRING4"].ToString())) ? (object)item["STRING4"].ToString() : DBNull.Value)));
                                                    com.Parameters.Add(new SqlParameter("@STRING5", ((!string.IsNullOrWhiteSpace(item["STRING5"].ToString())) ? (object)item["STRING5"].ToString() : DBNull.Value)));
                                                    com.Parameters.Add(new SqlParameter("@STRING6", ((!string.IsNullOrWhiteSpace(item["STRING6"].ToString())) ? (object)item["STRING6"].ToString() : DBNull.Value)));

                                                    com.Parameters.Add(new SqlParameter("@NUMBER0", (string.IsNullOrWhiteSpace(item["NUMBER0"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER0"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@NUMBER1", (string.IsNullOrWhiteSpace(item["NUMBER1"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER1"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@NUMBER2", (string.IsNullOrWhiteSpace(item["NUMBER2"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER2"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@NUMBER3", (string.IsNullOrWhiteSpace(item["NUMBER3"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER3"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@NUMBER4", (string.IsNullOrWhiteSpace(item["NUMBER4"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER4"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@NUMBER5", (string.IsNullOrWhiteSpace(item["NUMBER5"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER5"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@NUMBER6", (string.IsNullOrWhiteSpace(item["NUMBER6"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER6"].ToString()))));

                                                    com.Parameters.Add(new SqlParameter("@DATE0", (string.IsNullOrWhiteSpace(item["DATE0"].ToString()) ? DBNull.Value : (object)Convert.ToDateTime(item["DATE0"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@DATE1", (string.IsNullOrWhiteSpace(item["DATE1"].ToString()) ? DBNull.Value : (object)Convert.ToDateTime(item["DATE1"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@DATE2", (string.IsNullOrWhiteSpace(item["DATE2"].ToString()) ? DBNull.Value : (object)Convert.ToDateTime(item["DATE2"].ToString()))));

                                                    com.Parameters.Add(new SqlParameter("@BOOL0", (string.IsNullOrWhiteSpace(item["BOOL0"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL0"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@BOOL1", (string.IsNullOrWhiteSpace(item["BOOL1"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL1"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@BOOL2", (string.IsNullOrWhiteSpace(item["BOOL2"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL2"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@BOOL3", (string.IsNullOrWhiteSpace(item["BOOL3"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL3"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@BOOL4", (string.IsNullOrWhiteSpace(item["BOOL4"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL4"].ToString()))));
                                                    com.Parameters.Add(new SqlParameter("@BOOL5", (string.IsNullOrWhiteSpace(item["BOOL5"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL5"].ToString()))));

                                                    mobileCon.Open();
                                                    com.ExecuteNonQuery();
                                                    mobileCon.Close();
                                                }
                                                // continue skips the insert below, so an existing
                                                // SerialNumber row is only updated.
                                                continue;
                                            }
                                            using (SqlConnection mobileCon = new Connection().MobileConnection())
                                            {
                                                // The insert sets isNew to the literal 0, like the
                                                // LOT insert.
                                                SqlCommand com = new SqlCommand()
                                                {
                                                    Connection = mobileCon,
                                                    CommandText = "Insert Into SerialNumber(STOID," +
                                                                                  "CODE,ALTERCODE,PRODUCTIONDATE,EXPIRATIONDATE,COMMENTS,ACTIVE," +
                                                                                  "STRING0,STRING1,STRING2,STRING3,STRING4,STRING5,STRING6," +
                                                                                  "NUMBER0,NUMBER1,NUMBER2,NUMBER3,NUMBER4,NUMBER5,NUMBER6," +
                                                                                  "DATE0,DATE1,DATE2," +
                                                                                  "BOOL0,BOOL1,BOOL2,BOOL3,BOOL4,BOOL5,isNew,BOID) " +
                                                                                  "Values (@STOID," +
                                                                                  "@CODE,@ALTERCODE,@PRODUCTIONDATE,@EXPIRATIONDATE,@COMMENTS,@ACTIVE," +
                                                                                  "@STRING0,@STRING1,@STRING2,@STRING3,@STRING4,@STRING5,@STRING6," +
                                                                                  "@NUMBER0,@NUMBER1,@NUMBER2,@NUMBER3,@NUMBER4,@NUMBER5,@NUMBER6," +
                                                                                  "@DATE0,@DATE1,@DATE2," +
                                                                                  "@BOOL0,@BOOL1,@BOOL2,@BOOL3,@BOOL4,@BOOL5,0,@BOID);",
                                                    Parameters = {
                                                        new SqlParameter("@StoID", CommonFunctions.getMOBID("STO", item["STOID"]))
                                                    }
                                                };
                                                com.Parameters.Add(new SqlParameter("@CODE", (!string.IsNullOrWhiteSpace(item["CODE"].ToString())) ? (object)item["CODE"].ToString() : DBNull.Value));
                                                com.Parameters.Add(new SqlParameter("@ALTERCODE", (!string.IsNullOrWhiteSpace(item["ALTERCODE"].ToString())) ? (object)item["ALTERCODE"].ToString() : DBNull.Value));

                                                com.Parameters.Add(new SqlParameter("@PRODUCTIONDATE", (string.IsNullOrWhiteSpace(item["PRODUCTIONDATE"].ToString()) ? DBNull.Value : (object)Convert.ToDateTime(item["PRODUCTIONDATE"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@EXPIRATIONDATE", (string.IsNullOrWhiteSpace(item["EXPIRATIONDATE"].ToString()) ? DBNull.Value : (object)Convert.ToDateTime(item["EXPIRATIONDATE"].ToString()))));

                                                com.Parameters.Add(new SqlParameter("@COMMENTS", (!string.IsNullOrWhiteSpace(item["COMMENTS"].ToString())) ? (object)item["COMMENTS"].ToString() : DBNull.Value));
                                                com.Parameters.Add(new SqlParameter("@ACTIVE", (!string.IsNullOrWhiteSpace(item["ACTIVE"].ToString())) ? (object)item["ACTIVE"].ToString() : DBNull.Value));
                                                com.Parameters.Add(new SqlParameter("@BOID", item["BOID"].ToString()));

                                                com.Parameters.Add(new SqlParameter("@STRING0", (!string.IsNullOrWhiteSpace(item["STRING0"].ToString())) ? (object)item["STRING0"].ToString() : DBNull.Value));
                                                com.Parameters.Add(new SqlParameter("@STRING1", (!string.IsNullOrWhiteSpace(item["STRING1"].ToString())) ? (object)item["STRING1"].ToString() : DBNull.Value));
                                                com.Parameters.Add(new SqlParameter("@STRING2", (!string.IsNullOrWhiteSpace(item["STRING2"].ToString())) ? (object)item["STRING2"].ToString() : DBNull.Value));
                                                com.Parameters.Add(new SqlParameter("@STRING3", (!string.IsNullOrWhiteSpace(item["STRING3"].ToString())) ? (object)item["STRING3"].ToString() : DBNull.Value));
                                                com.Parameters.Add(new SqlParameter("@STRING4", (!string.IsNullOrWhiteSpace(item["STRING4"].ToString())) ? (object)item["STRING4"].ToString() : DBNull.Value));
                                                com.Parameters.Add(new SqlParameter("@STRING5", (!string.IsNullOrWhiteSpace(item["STRING5"].ToString())) ? (object)item["STRING5"].ToString() : DBNull.Value));
                                                com.Parameters.Add(new SqlParameter("@STRING6", (!string.IsNullOrWhiteSpace(item["STRING6"].ToString())) ? (object)item["STRING6"].ToString() : DBNull.Value));

                                                com.Parameters.Add(new SqlParameter("@NUMBER0", (string.IsNullOrWhiteSpace(item["NUMBER0"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER0"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@NUMBER1", (string.IsNullOrWhiteSpace(item["NUMBER1"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER1"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@NUMBER2", (string.IsNullOrWhiteSpace(item["NUMBER2"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER2"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@NUMBER3", (string.IsNullOrWhiteSpace(item["NUMBER3"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER3"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@NUMBER4", (string.IsNullOrWhiteSpace(item["NUMBER4"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER4"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@NUMBER5", (string.IsNullOrWhiteSpace(item["NUMBER5"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER5"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@NUMBER6", (string.IsNullOrWhiteSpace(item["NUMBER6"].ToString()) ? DBNull.Value : (object)decimal.Parse(item["NUMBER6"].ToString()))));

                                                com.Parameters.Add(new SqlParameter("@DATE0", (string.IsNullOrWhiteSpace(item["DATE0"].ToString()) ? DBNull.Value : (object)Convert.ToDateTime(item["DATE0"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@DATE1", (string.IsNullOrWhiteSpace(item["DATE1"].ToString()) ? DBNull.Value : (object)Convert.ToDateTime(item["DATE1"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@DATE2", (string.IsNullOrWhiteSpace(item["DATE2"].ToString()) ? DBNull.Value : (object)Convert.ToDateTime(item["DATE2"].ToString()))));

                                                com.Parameters.Add(new SqlParameter("@BOOL0", (string.IsNullOrWhiteSpace(item["BOOL0"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL0"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@BOOL1", (string.IsNullOrWhiteSpace(item["BOOL1"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL1"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@BOOL2", (string.IsNullOrWhiteSpace(item["BOOL2"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL2"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@BOOL3", (string.IsNullOrWhiteSpace(item["BOOL3"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL3"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@BOOL4", (string.IsNullOrWhiteSpace(item["BOOL4"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL4"].ToString()))));
                                                com.Parameters.Add(new SqlParameter("@BOOL5", (string.IsNullOrWhiteSpace(item["BOOL5"].ToString()) ? DBNull.Value : (object)Convert.ToBoolean(item["BOOL5"].ToString()))));

                                                mobileCon.Open();
                                                com.ExecuteNonQuery();
                                                mobileCon.Close();
                                            }
                                        }

                                        // The queue row is removed by its ID only after every
                                        // write above has succeeded. The DELETE is run through
                                        // SqlDataAdapter.Fill, which opens the connection,
                                        // executes the command and returns no rows, so adTable
                                        // stays empty.
                                        using (SqlConnection backCon = new Connection().BackOfficeConnection())
                                        {
                                            using (SqlCommand com = new SqlCommand())
                                            {
                                                com.Connection = backCon;
                                                com.CommandText = "Delete From ORGTB_ITEM where ID=@ID;";

                                                com.Parameters.Add(new SqlParameter("@ID", dr["ID"]));

                                                using (SqlDataAdapter adAdapter = new SqlDataAdapter(com))
                                                {
                                                    DataTable adTable = new DataTable();
                                                    adAdapter.Fill(adTable);
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // Any failure in the item, LOT or SN writes, including a
                                        // value that does not parse, lands here; the queue row is
                                        // kept for the next run.
                                        SetError.NewError("Sync Item Mobile", ex, ex.Message);
                                    }
                                }
                                catch (SqlException ex)
                                {
                                    // Catches errors in the category, unit and VAT upserts and in
                                    // the boData fetch, which lie outside the inner try. The queue
                                    // row is kept, and the loop continues with the next queue row.
                                    Console.WriteLine(ex);
                                    SetError.NewError("Sync Item Mobile", ex, ex.Message);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex);
                                    SetError.NewError("Sync Item Mobile", ex, ex.Message);
                                }
                            }

                            // Tree pass: every mobile SCA row is reloaded, and its ROOTID,
                            // PARENTID and PARENTINDEX are copied from the back-office category
                            // with the same BOID. Because it runs after all inserts, a parent
                            // written later than its child in the loops above already has its
                            // mobile row by now.
                            dtSca = new DataTable();
                            using (SqlConnection mobileCon = new Connection().MobileConnection())
                            {
                                SqlCommand com = new SqlCommand();
                                com.Connection = mobileCon;

                                com.CommandText = "Select * from SCA ;";

                                using (SqlDataAdapter updateAdapter = new SqlDataAdapter(com))
                                {
                                    updateAdapter.Fill(dtSca);
                                }
                            }
                            Console.WriteLine("ItemCategoriesCount: " + dtSca.Rows.Count);

                            foreach (DataRow dr in dtSca.Rows)
                            {
                                // count is 0 here, so only a row whose ID is 0 is skipped. A row
                                // whose ID is not a whole number makes int.Parse throw, which ends
                                // the rest of stage three through the stage catch.
                                if (int.Parse(dr["ID"].ToString()) != count)
                                {
                                    DataTable mDataTable = new DataTable();

                                    using (SqlConnection backCon = new Connection().BackOfficeConnection())
                                    {
                                        SqlCommand mSQLCommand = new SqlCommand() { Connection = backCon };

                                        mSQLCommand.CommandText = "Select * From ORGVW_ITEMCATEGORY WHERE BOID=@BOID";
                                        mSQLCommand.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));

                                        using (SqlDataAdapter mAdapter = new SqlDataAdapter(mSQLCommand))
                                        {
                                            mAdapter.Fill(mDataTable);
                                        }
                                    }

                                    // Mobile categories with no back-office row of the same BOID
                                    // are left as they are.
                                    if (mDataTable != null && mDataTable.Rows.Count > 0)
                                    {
                                        using (SqlConnection mobileCon = new Connection().MobileConnection())
                                        {
                                            SqlCommand com = new SqlCommand { Connection = mobileCon };
                                            com.CommandText = "Update SCA Set ROOTID =  @RootID , PARENTID = @ParentID, PARENTINDEX = @ParentIndex where ID = @ID";
                                            string id = dr["ID"].ToString();

                                            string rootID = CommonFunctions.getMOBID("SCA", mDataTable.Rows[0]["ROOTID"]).ToString();

                                            string parentID = CommonFunctions.getMOBID("SCA", mDataTable.Rows[0]["PARENTID"]).ToString();
                                            string parentIndex = mDataTable.Rows[0]["PARENTINDEX"].ToString();

                                            Console.WriteLine("ID= " + id + " RootID= " + rootID + " ParentID= " + parentID + " ParentIndex= " + parentIndex);

                                            com.Parameters.Add(new SqlParameter("@ID", id));
                                            // The root is written as the mapped mobile id, or as the
                                            // value of count, 0, when the ERP has no root. The rootID
                                            // and parentID strings are only used in the console line.
                                            com.Parameters.Add(new SqlParameter("@RootID", (mDataTable.Rows[0]["ROOTID"] == DBNull.Value) ? count : CommonFunctions.getMOBID("SCA", mDataTable.Rows[0]["ROOTID"])));
                                            com.Parameters.Add(new SqlParameter("@ParentID", (mDataTable.Rows[0]["PARENTID"] == DBNull.Value) ? count : CommonFunctions.getMOBID("SCA", mDataTable.Rows[0]["PARENTID"])));
                                            // PARENTINDEX is copied unchanged, including a NULL.
                                            // For example a top-level category whose back-office
                                            // ROOTID and PARENTID are NULL is written with RootID
                                            // 0 and ParentID 0.
                                            com.Parameters.Add(new SqlParameter("@ParentIndex", mDataTable.Rows[0]["PARENTINDEX"]));

                                            mobileCon.Open();
                                            com.ExecuteNonQuery();
                                            mobileCon.Close();
                                        }
                                    }
                                }
                            }

                            // Deletion pass over queue rows with Event 0. For each, the item is
                            // looked up in ORGVW_ITEM by its back-office id. When the count is 0
                            // the item is gone, and its mobile barcodes and the item itself are
                            // flagged deleted=1 rather than removed.
                            DataTable dt_deleted = new DataTable();
                            using (SqlConnection backCon = new Connection().BackOfficeConnection())
                            {
                                SqlDataAdapter backAdapter = new SqlDataAdapter(new SqlCommand() { Connection = backCon, CommandText = "Select * From ORGTB_ITEM Where Event = 0" });
                                backAdapter.Fill(dt_deleted);
                            }
                            Console.WriteLine("ORGTB_ITEM deleted count: " + dt_deleted.Rows.Count);

                            foreach (DataRow dr in dt_deleted.Rows)
                            {
                                controlForScas = false;
                                using (SqlConnection backCon = new Connection().BackOfficeConnection())
                                {
                                    SqlCommand com = new SqlCommand();
                                    com.Connection = backCon;

                                    com.CommandText = "Select Count(1) From ORGVW_ITEM Where BOID=@BOID";
                                    com.Parameters.Add(new SqlParameter("@BOID", dr["ItemID"]));

                                    backCon.Open();
                                    // Here the flag is true when the back-office count is 0, the
                                    // reverse of its meaning in the upsert loops. int.Parse of the
                                    // scalar's text accepts whatever integer type COUNT comes back
                                    // as.
                                    controlForScas = int.Parse(com.ExecuteScalar().ToString()) == 0;
                                    backCon.Close();
                                }
                                if (controlForScas)
                                {
                                    using (SqlConnection mobileCon = new Connection().MobileConnection())
                                    {
                                        SqlCommand com = new SqlCommand();
                                        com.Connection = mobileCon;

                                        // Barcodes are flagged first, selected by the STOID that
                                        // getMOBID returns for the item's back-office id. The STO
                                        // row is then flagged by its BOID.
                                        com.CommandText = "update BRC set deleted=1 Where STOID=@STOID";
                                        com.Parameters.Add(new SqlParameter("@STOID", CommonFunctions.getMOBID("STO", dr["ItemID"])));

                                        mobileCon.Open();
                                        com.ExecuteNonQuery();
                                        mobileCon.Close();
                                    }

                                    using (SqlConnection mobileCon = new Connection().MobileConnection())
                                    {
                                        SqlCommand com = new SqlCommand();
                                        com.Connection = mobileCon;

                                        com.CommandText = "update sto set deleted=1 Where BOID=@BOID";
                                        com.Parameters.Add(new SqlParameter("@BOID", dr["ItemID"]));

                                        mobileCon.Open();
                                        com.ExecuteNonQuery();
                                        mobileCon.Close();
                                    }
                                }
                                else
                                {
                                    // The item still exists, so only its individual alter codes
                                    // are checked. Each mobile BRC row of that item whose BOID no
                                    // longer appears in ORGVW_AlterCode is flagged deleted=1.
                                    DataTable mDtMobileItemAltercode = new DataTable();

                                    using (SqlConnection mobileCon = new Connection().MobileConnection())
                                    {
                                        SqlDataAdapter mobileAdapter = new SqlDataAdapter(new SqlCommand()
                                        {
                                            Connection = mobileCon,
                                            CommandText = "select * from BRC where STOID =  @STOID",
                                            Parameters = { new SqlParameter("@STOID", CommonFunctions.getMOBID("STO", dr["ItemID"])) }
                                        });
                                        mobileAdapter.Fill(mDtMobileItemAltercode);
                                    }

                                    foreach (DataRow row in mDtMobileItemAltercode.Rows)
                                    {
                                        controlForScas = false;
                                        using (SqlConnection backCon = new Connection().BackOfficeConnection())
                                        {
                                            SqlCommand com = new SqlCommand();
                                            com.Connection = backCon;

                                            com.CommandText = "Select Count(1) from ORGVW_AlterCode where BOID=@BOID";
                                            com.Parameters.Add(new SqlParameter("@BOID", row["BOID"]));

                                            backCon.Open();
                                            controlForScas = int.Parse(com.ExecuteScalar().ToString()) == 0;
                                            backCon.Close();
                                        }
                                        if (controlForScas)
                                        {
                                            using (SqlConnection mobileCon = new Connection().MobileConnection())
                                            {
                                                SqlCommand com = new SqlCommand();
                                                com.Connection = mobileCon;

                                                com.CommandText = "update BRC set deleted=1 Where ID=@ID";
                                                com.Parameters.Add(new SqlParameter("@ID", row["ID"]));

                                                mobileCon.Open();
                                                com.ExecuteNonQuery();
                                                mobileCon.Close();
                                            }
                                        }
                                    }
                                }

                                // The queue row is removed in both branches, here with a plain
                                // ExecuteNonQuery. This loop has no per-row try, so an exception
                                // stops the remaining deletions for this run, and those rows stay
                                // queued.
                                using (SqlConnection backCon = new Connection().BackOfficeConnection())
                                {
                                    using (SqlCommand com = new SqlCommand())
                                    {
                                        com.Connection = backCon;
                                        com.CommandText = "Delete From ORGTB_ITEM where ID=@ID;";

                                        com.Parameters.Add(new SqlParameter("@ID", dr["ID"]));

                                        backCon.Open();
                                        com.ExecuteNonQuery();
                                        backCon.Close();
                                    }
                                }
                            }
                        }
                        catch (SqlException ex)
                        {
                            // Last handler for stage three: logs under SyncItem, after which the
                            // task ends normally.
                            Console.WriteLine(ex);
                            SetError.NewError("SyncItem", ex, ex.Message);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            SetError.NewError("SyncItem", ex, ex.Message);
                        }
                    });
                    // Reached when the awaited task finishes, which includes runs where the
                    // lambda's own catches handled errors. An exception escaping the lambda skips
                    // this line, and the catch below clears the flag instead.
                    isItemBuzy = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // Logs anything that escaped the task, such as the boolean setting failing to
                // parse, and then resets isItemBuzy so the next call can start a fresh run.
                SetError.NewError("SyncItem", ex, ex.Message);
                isItemBuzy = false;
            }
        }
    }
}
