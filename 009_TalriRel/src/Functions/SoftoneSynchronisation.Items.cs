/*
 * Runs one background pass that pushes new local items, barcodes and optionally lots to a remote
 * setData service, then mirrors back-office categories, units, VAT rows, items, codes and lots
 * into local tables. Outward rows flagged new are first checked against the back office by code.
 * Unknown ones are posted, and a returned id clears the local flag and stores the back-office key
 * as BOID. Inward work is driven by Z_ORGTB_ITEM rows: a non-zero event upserts an item after its
 * lookup rows, and a zero event marks local rows deleted. The static isItemBuzy flag makes a call
 * during a running pass do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using MailKit.Net.Smtp;
using MailKit.Security;
using MimeKit;
using MoreLinq;
using Newtonsoft.Json;
using RestSharp;
using System.Data;
using System.Data.SqlClient;
using MailKit.Net.Pop3;
using TalriRel.Connections;
using TalriRel.Settings;

namespace TalriRel.Functions
{
    partial class SoftoneSynchronisation
    {
        /// <summary>
        /// Declared async void, so a caller gets no Task back. It regains control at the first
        /// await and can neither wait for the pass nor observe its exceptions. Everything that
        /// escapes the background lambda is therefore handled by the outer catch at the bottom,
        /// which also clears isItemBuzy so later calls are not locked out.
        /// </summary>
        public static async void SyncItem()
        {
            try
            {
                // A call that arrives while a pass is still running returns at once without
                // queuing anything. The pass it skipped is not made up later: the next call after
                // the flag is cleared simply starts a fresh pass that reads every flagged row
                // again.
                if (!isItemBuzy)
                {
                    // Set before the await, so the flag is already true when control goes back to
                    // the caller. It is cleared after the await when the lambda finishes normally,
                    // or in the outer catch when an exception escapes the lambda.
                    isItemBuzy = true;
                    // The whole pass runs on a thread-pool thread. Every database query and HTTP
                    // call inside it is synchronous, so each row is handled strictly one after
                    // another and the pass takes as long as all its round trips together.
                    await Task.Run(() =>
                    {
                        // Three settings are read first, each over its own local connection, and
                        // they shape every later query. ItemNatureSync limits items, barcodes and
                        // lots to certain natures, and an empty value means no such filter.
                        // SyncOnlyChangedItemsCode hides NEW_CODE items from the push.
                        // SyncLotToERP switches the outward lot stage on.
                        string ItemNatureSync = "";
                        bool SyncOnlyChangedItemsCode = false;
                        bool SyncLotToERP = false;
                        using (SqlConnection con = new Connection().MobileConnection())
                        {
                            SqlCommand cmd = new SqlCommand();
                            cmd.Connection = con;
                            // TOP(1) takes a single row even if several settings share the name.
                            // ExecuteScalar returns null when no row matches, which leaves the
                            // empty default. A row whose value1 is NULL comes back as DBNull,
                            // whose ToString is an empty string, so it also means no nature
                            // filter.
                            cmd.CommandText = @"select top(1)value1 from MBDEVGENSETTINGS where name='NewItemsNatureSync'";
                            con.Open();
                            object ItemSettings = cmd.ExecuteScalar();
                            if (ItemSettings != null)
                                ItemNatureSync = ItemSettings.ToString();
                            con.Close();
                        }
                        using (SqlConnection con = new Connection().MobileConnection())
                        {
                            SqlCommand cmd = new SqlCommand();
                            cmd.Connection = con;
                            cmd.CommandText = @"select top(1)value1 from MBDEVGENSETTINGS where name='SyncOnlyChangedItemsCode'";
                            con.Open();
                            object ItemSettings = cmd.ExecuteScalar();
                            // Boolean.Parse accepts only the words true or false, ignoring case
                            // and surrounding spaces. A value such as 1, or a NULL value1 (which
                            // prints as empty text), throws FormatException. No inner handler
                            // surrounds these reads, so the exception ends the whole pass and is
                            // logged by the outer catch.
                            if (ItemSettings != null)
                                SyncOnlyChangedItemsCode = Boolean.Parse(ItemSettings.ToString());
                            con.Close();
                        }
                        using (SqlConnection con = new Connection().MobileConnection())
                        {
                            SqlCommand cmd = new SqlCommand();
                            cmd.Connection = con;
                            cmd.CommandText = @"select top(1)value1 from MBDEVGENSETTINGS where name='SyncLotToERP'";
                            con.Open();
                            object ItemSettings = cmd.ExecuteScalar();
                            // Parsed under the same rule as the setting above. When the setting
                            // row is missing, SyncLotToERP stays false and the outward lot stage
                            // below is skipped entirely.
                            if (ItemSettings != null)
                                SyncLotToERP = Boolean.Parse(ItemSettings.ToString());
                            con.Close();
                        }
                        try
                        {
                            // Outward item stage. Each local STO row with NEW=1 is looked up in
                            // the back office by CODE. It is then either created through the
                            // remote service or linked to the existing back-office MTRL, and in
                            // both cases the local row's BOID is filled in and NEW is cleared.
                            DataTable NewSto = new DataTable("NewSto");
                            using (SqlConnection con = new Connection().MobileConnection())
                            {
                                SqlCommand cmd = new SqlCommand() { Connection = con };
                                // The inner join on fpa drops any item whose fpaid has no matching
                                // fpa row, so such an item is never pushed. The left join on uni
                                // keeps items that have no unit, and for those UNIBOID is empty.
                                cmd.CommandText = "Select sto.*,fpa.boid as FPABOID,uni.boid as UNIBOID from STO left join uni on uni.id=sto.uniid inner join fpa on fpa.id=sto.fpaid Where NEW=1";
                                if (!string.IsNullOrEmpty(ItemNatureSync))
                                {
                                    // ItemNatureSync is pasted verbatim into an IN list. It must
                                    // therefore already be a comma-separated list of Identifier
                                    // literals written the way SQL expects them, for example 1,2
                                    // for numbers or quoted values for text. The same text is
                                    // reused in the barcode and lot queries below.
                                    cmd.CommandText += " and ItemNatureID in (select ID from ItemNature where Identifier in (" + ItemNatureSync + ")) ";
                                }
                                if (SyncOnlyChangedItemsCode)
                                {
                                    // With the setting on, items whose code starts with NEW_CODE
                                    // are left out of the push. Such an item keeps NEW=1 and is
                                    // reconsidered on every pass until its code is changed locally
                                    // to something else.
                                    cmd.CommandText += " and sto.code not like 'NEW_CODE%' ";
                                }
                                SqlDataAdapter da = new SqlDataAdapter(cmd);
                                // Fill opens the connection itself when it is closed and closes it
                                // again afterwards, so no explicit Open is needed here. NewSto
                                // receives every column of sto plus FPABOID and UNIBOID from the
                                // joins.
                                da.Fill(NewSto);
                            }
                            DataSet xmlCon = ReadXml.Connection;
                            DataTable xmlGlx = ReadXml.Galaxy;
                            DataTable pylonConnection = xmlCon.Tables["PylonExtConnection"];
                            string baseurl = pylonConnection.Rows[0]["baseurl"].ToString();
                            string apicode = pylonConnection.Rows[0]["apicode"].ToString();
                            // Items are handled one at a time. A failure inside the create branch
                            // is caught per item, logged with the item code, and the loop moves
                            // on. A failure in the existence check or in the link branch is not
                            // caught per item, so it reaches the stage catch and the remaining
                            // items wait for the next pass.
                            foreach (DataRow item in NewSto.Rows)
                            {
                                string itemRest = string.Empty;
                                bool itemExists = false;
                                using (SqlConnection con = new Connection().BackOfficeConnection())
                                {
                                    SqlCommand cmd = new SqlCommand();
                                    cmd.Connection = con;
                                    cmd.CommandText = "Select Count(1) From MTRL Where CODE=@Code;";
                                    cmd.Parameters.Add(new SqlParameter("@Code", item["CODE"]));
                                    con.Open();
                                    // COUNT returns an int, so the unboxing cast succeeds.
                                    // Existence is decided by CODE alone, so any back-office MTRL
                                    // row carrying the same code counts as the same item, whatever
                                    // its name or price.
                                    itemExists = (int)cmd.ExecuteScalar() > 0;
                                    con.Close();
                                }

                                // Only codes unknown to the back office are sent to the remote
                                // service. A code that already exists is linked in the else branch
                                // without any remote call, so local name or price values are not
                                // pushed for it.
                                if (!itemExists)
                                {
                                    try
                                    {
                                        string response = string.Empty;
                                        // A new login and authentication are performed for every
                                        // item, barcode and lot that is posted. The clientID and
                                        // appid they return are placed in the request body of that
                                        // one call.
                                        s1LoginResponse s1Login = SoftoneSynchronisation.Login(null);
                                        s1AuthResponse s1Auth = SoftoneSynchronisation.Authenticate(s1Login);
                                        // The empty resource with POST targets whatever base
                                        // address clientLogin was built with. The body asks for
                                        // the setData service on the Item object with an empty
                                        // key, while the barcode stage below sends the item's
                                        // back-office key there.
                                        RestRequest request = new RestRequest("", Method.POST);
                                        // NAME is filled from the local NOTES column. UNIT1 and
                                        // VAT come from the joined uni and fpa BOIDs, lower-cased,
                                        // and an item without a unit sends empty text. SALPRICE is
                                        // PRICE printed and reparsed under the current culture; a
                                        // NULL PRICE prints as empty text, so decimal.Parse throws
                                        // and the item is logged under CreateItem.
                                        request.AddJsonBody(new
                                        {
                                            service = "setData",
                                            clientID = s1Auth.clientID,
                                            appId = s1Login.appid,
                                            OBJECT = "Item",
                                            key = "",
                                            data = new
                                            {
                                                MTRITEM = new
                                                {
                                                    CODE = item["CODE"].ToString(),
                                                    NAME = item["NOTES"].ToString(),
                                                    UNIT1 = item["UNIBOID"].ToString().ToLower(),
                                                    VAT = item["FPABOID"].ToString().ToLower(),
                                                    SALPRICE = decimal.Parse(item["PRICE"].ToString()),
                                                }
                                            }
                                        });
                                        // Execute blocks the background thread until the service
                                        // answers or the request fails. A transport failure does
                                        // not throw here; it shows up as a response that has no
                                        // usable body.
                                        IRestResponse results = clientLogin.Execute(request);
                                        response = results.Content;
                                        // The reply is decoded from RawBytes using code page 1253
                                        // instead of through Content, and then parsed as JSON into
                                        // Response. A missing body makes GetString throw, and that
                                        // lands in the per-item catch. An empty body deserialises
                                        // to null, so nothing is logged and the item keeps NEW=1
                                        // for the next pass.
                                        Response responseData = JsonConvert.DeserializeObject<Response>(Encoding.GetEncoding(1253).GetString(results.RawBytes));
                                        if (responseData != null)
                                        {
                                            // A non-empty id is the only success signal. It
                                            // becomes the local BOID and NEW is cleared, so later
                                            // passes skip the row. Otherwise the service's Error
                                            // text is logged and the row keeps NEW=1, so it is
                                            // sent again on the next pass.
                                            if (!string.IsNullOrEmpty(responseData.id))
                                            {
                                                using (SqlConnection con = new Connection().MobileConnection())
                                                {
                                                    SqlCommand cmd = new SqlCommand();
                                                    cmd.Connection = con;
                                                    // This update runs on the local database after the
                                                    // remote create, and the two steps share no
                                                    // transaction. If the update fails, the back-office
                                                    // item exists while the local row still has NEW=1.
                                                    // The next pass then finds the code there and links
                                                    // it through the else branch instead of creating it
                                                    // again.
                                                    cmd.CommandText = "update sto set new=0,BOID=@BOID where id=@STOID;";
                                                    cmd.Parameters.Add(new SqlParameter("@STOID", item["ID"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOID", responseData.id));
                                                    con.Open();
                                                    cmd.ExecuteNonQuery();
                                                    con.Close();
                                                }
                                            }
                                            else
                                            {
                                                Functions.SetError.NewError("SyncItem", responseData.Error, responseData.Error);
                                            }
                                        }
                                    }
                                    catch (SqlException ex)
                                    {
                                        // Both handlers print to the console and log under
                                        // CreateItem, prefixing the item code so the failing row
                                        // can be found. The loop then continues with the next
                                        // item, which is still inside the same stage.
                                        Console.WriteLine(ex);
                                        Functions.SetError.NewError("CreateItem", "Code=" + item["CODE"].ToString() + " " + ex?.ToString(), ex.Message);
                                    }
                                    catch (Exception ex)
                                    {
                                        Console.WriteLine(ex);
                                        Functions.SetError.NewError("CreateItem", "Code=" + item["CODE"].ToString() + " " + ex?.ToString(), ex.Message);
                                    }
                                }
                                else
                                {
                                    // Link branch. The back office already has this CODE, so its
                                    // MTRL key is copied into the local BOID and NEW is cleared.
                                    // No remote call is made for these rows.
                                    string softOneItemCode = "";
                                    using (SqlConnection con = new Connection().BackOfficeConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = con;
                                        // TOP(1) picks one MTRL when several back-office rows
                                        // share the code. The count above makes a row very likely,
                                        // but if it disappears in between, ExecuteScalar returns
                                        // null, ToString throws, and the rest of the item stage is
                                        // abandoned.
                                        cmd.CommandText = "Select top(1)MTRL From MTRL Where CODE=@Code;";
                                        cmd.Parameters.Add(new SqlParameter("@Code", item["CODE"]));
                                        con.Open();
                                        softOneItemCode = cmd.ExecuteScalar().ToString();
                                        con.Close();
                                    }
                                    using (SqlConnection con = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = con;
                                        cmd.CommandText = "update sto set new=0,BOID=@BOID where id=@STOID;";
                                        cmd.Parameters.Add(new SqlParameter("@STOID", item["ID"]));
                                        cmd.Parameters.Add(new SqlParameter("@BOID", softOneItemCode));
                                        con.Open();
                                        cmd.ExecuteNonQuery();
                                        con.Close();
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure that is not caught per item ends the item loop here. The
                            // barcode stage still runs because it has its own try, and the
                            // remaining items are picked up on a later pass since their NEW flag
                            // is unchanged.
                            Functions.SetError.NewError("CreateItem", ex, ex.Message);
                        }
                        try
                        {
                            // Outward barcode stage. Each local BRC row with NEW=1 becomes an
                            // MTRSUBSTITUTE line on its back-office item, unless the back office
                            // already holds that code somewhere.
                            DataTable NewBRC = new DataTable("BRC");
                            using (SqlConnection con = new Connection().MobileConnection())
                            {
                                SqlCommand cmd = new SqlCommand() { Connection = con };
                                // ItemID is the parent item's BOID. If the item has not been
                                // pushed yet, ItemID is empty and the barcode stays NEW=1 until
                                // a later pass.
                                cmd.CommandText = "Select a.ID as ID,b.CODE as ItemCODE, StoID, BarCode, Items, a.BOID as BRCID, b.BOID as ItemID From BRC a Inner Join STO b on a.STOID=b.ID Where a.NEW=1";
                                if (!string.IsNullOrEmpty(ItemNatureSync))
                                {
                                    // The nature filter uses the same verbatim IN-list text as the
                                    // item query. There is no NEW_CODE filter in this query, so
                                    // only the parent item's BOID decides whether a barcode is
                                    // sent.
                                    cmd.CommandText += " and b.ItemNatureID in (select ID from ItemNature where Identifier in (" + ItemNatureSync + "))";
                                }
                                SqlDataAdapter da = new SqlDataAdapter(cmd);
                                da.Fill(NewBRC);
                            }
                            DataSet xmlCon = ReadXml.Connection;
                            DataTable xmlGlx = ReadXml.Galaxy;
                            foreach (DataRow item in NewBRC.Rows)
                            {
                                string response = string.Empty;
                                try
                                {
                                    // ToString of a NULL BOID is empty text, so NULL and empty are
                                    // treated alike here. The row is skipped without logging and
                                    // keeps NEW=1 for a later pass.
                                    if (string.IsNullOrEmpty(item["ItemID"].ToString()))
                                    {
                                        continue;
                                    }
                                    bool barcodeExists = false;
                                    using (SqlConnection con = new Connection().BackOfficeConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = con;
                                        // The check is by code across all back-office items. A
                                        // barcode already stored on any item is not sent again,
                                        // and nothing in this branch clears the local NEW flag, so
                                        // the check is repeated on every pass.
                                        cmd.CommandText = "Select Count(1) From MTRSUBSTITUTE Where Code=@Code;";
                                        cmd.Parameters.Add(new SqlParameter("@Code", item["BarCode"]));
                                        con.Open();
                                        barcodeExists = (int)cmd.ExecuteScalar() > 0;
                                        con.Close();
                                    }
                                    if (!barcodeExists)
                                    {
                                        try
                                        {
                                            // The request lists every existing line of the item by
                                            // LINENUM alone and appends the new code at the end.
                                            // The existing lines are read fresh from MTRSUBSTITUTE
                                            // for each barcode, so two new barcodes of one item
                                            // are sent in two separate requests.
                                            DataTable dt = new DataTable();
                                            using (SqlConnection con = new Connection().BackOfficeConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand()
                                                {
                                                    Connection = con,
                                                    CommandText = "Select LineNum From MTRSUBSTITUTE Where MTRL=@MTRL;",
                                                    Parameters = { new SqlParameter("@MTRL", item["ItemID"]) }
                                                };
                                                SqlDataAdapter da = new SqlDataAdapter(cmd);
                                                da.Fill(dt);
                                            }
                                            List<object> mtrSubArray = new List<object>();
                                            // dr[0] is the selected LineNum. int.Parse of its text
                                            // throws if a row has a NULL line number, and that
                                            // failure is caught and logged under SyncItem below.
                                            foreach (DataRow dr in dt.Rows)
                                            {
                                                mtrSubArray.Add(new
                                                {
                                                    LINENUM = int.Parse(dr[0].ToString())
                                                });
                                            }
                                            mtrSubArray.Add(new
                                            {
                                                LINENUM = 9000001,
                                                CODE = item["Barcode"].ToString(),
                                                CODE2 = item["Barcode"].ToString(),
                                                CODE3 = item["Barcode"].ToString(),
                                                QTY1 = decimal.Parse(item["Items"].ToString())
                                            });
                                            s1LoginResponse s1Login = SoftoneSynchronisation.Login(null);
                                            s1AuthResponse s1Auth = SoftoneSynchronisation.Authenticate(s1Login);
                                            RestRequest request = new RestRequest("", Method.POST);
                                            // Here key carries the item's back-office id, so the
                                            // existing Item record is addressed by it, and data
                                            // holds nothing but the MTRSUBSTITUTE list built
                                            // above.
                                            request.AddJsonBody(new
                                            {
                                                service = "setData",
                                                clientID = s1Auth.clientID,
                                                appId = s1Login.appid,
                                                OBJECT = "Item",
                                                key = item["ItemID"].ToString(),
                                                data = new
                                                {
                                                    MTRSUBSTITUTE = mtrSubArray
                                                }
                                            });

                                            IRestResponse results = clientLogin.Execute(request);
                                            response = results.Content;
                                            // Decoded the same way as the item reply. Again a
                                            // non-empty id is taken as success, and any other
                                            // reply is logged under SyncItemAlterCode.
                                            Response responseData = JsonConvert.DeserializeObject<Response>(Encoding.GetEncoding(1253).GetString(results.RawBytes));
                                            if (responseData != null)
                                            {
                                                if (!string.IsNullOrEmpty(responseData.id))
                                                {
                                                    string brcBOID = "";
                                                    using (SqlConnection con = new Connection().BackOfficeConnection())
                                                    {
                                                        SqlCommand cmd = new SqlCommand();
                                                        cmd.Connection = con;
                                                        // Both parts are converted to nvarchar(10) before
                                                        // concatenation so the plus sign joins text instead
                                                        // of adding numbers. TOP(1) picks one row if the
                                                        // code sits on several items. A missing row makes
                                                        // ToString throw; that is caught below and the
                                                        // barcode keeps NEW=1.
                                                        cmd.CommandText = "Select top(1)convert(nvarchar(10),MTRL)+'/'+ convert(nvarchar(10),LineNum) From MTRSUBSTITUTE Where Code=@Code;";
                                                        cmd.Parameters.Add(new SqlParameter("@Code", item["BarCode"]));
                                                        con.Open();
                                                        brcBOID = cmd.ExecuteScalar().ToString();
                                                        con.Close();
                                                    }
                                                    using (SqlConnection con = new Connection().MobileConnection())
                                                    {
                                                        using (SqlCommand cmdM = new SqlCommand())
                                                        {
                                                            cmdM.Connection = con;
                                                            // The local barcode is cleared and keyed in one
                                                            // statement. ID is passed as text taken from the
                                                            // row, and SQL Server converts it when comparing it
                                                            // with the ID column.
                                                            cmdM.CommandText = "update brc set new=0,boid=@BOID where ID=@ID";
                                                            cmdM.Parameters.Add(new SqlParameter("@ID", item["ID"].ToString()));
                                                            cmdM.Parameters.Add(new SqlParameter("@BOID", brcBOID));
                                                            con.Open();
                                                            cmdM.ExecuteNonQuery();
                                                            con.Close();
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Service errors are logged under SyncItemAlterCode
                                                    // and the barcode keeps NEW=1. It is sent again on
                                                    // the next pass, with the item's line list read
                                                    // afresh.
                                                    Functions.SetError.NewError("SyncItemAlterCode", responseData.Error, responseData.Error);
                                                }
                                            }
                                        }
                                        catch (SqlException ex)
                                        {
                                            // Innermost handlers: they cover the build and post of
                                            // one barcode, so a bad Items value or a failed
                                            // request affects only this row.
                                            Console.WriteLine(ex);
                                            Functions.SetError.NewError("SyncItem", ex, ex.Message);
                                        }
                                        catch (Exception ex)
                                        {
                                            Console.WriteLine(ex);
                                            Functions.SetError.NewError("SyncItem", ex, ex.Message);
                                        }
                                    }
                                }
                                catch (SqlException ex)
                                {
                                    // Middle handlers: they catch failures in the existence check
                                    // and the ItemID test, so one bad barcode is logged and the
                                    // loop continues with the next one.
                                    Console.WriteLine(ex);
                                    Functions.SetError.NewError("SyncItem", ex, ex.Message);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex);
                                    Functions.SetError.NewError("SyncItem", ex, ex.Message);
                                }
                            }
                        }
                        catch (SqlException ex)
                        {
                            // Outer handlers: a failure while loading the new barcodes ends only
                            // this stage. The lot stage and the inward stage still run because
                            // each has its own try.
                            Console.WriteLine(ex);
                            Functions.SetError.NewError("SyncItem", ex, ex.Message);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            Functions.SetError.NewError("SyncItem", ex, ex.Message);
                        }
                        // Lots are pushed only when SyncLotToERP parsed as true. When the setting
                        // row is missing, this whole stage is skipped.
                        if (SyncLotToERP)
                        {
                            try
                            {
                                DataTable NewLot = new DataTable("Lot");
                                using (SqlConnection con = new Connection().MobileConnection())
                                {
                                    SqlCommand cmd = new SqlCommand() { Connection = con };
                                    // The inner join with sto supplies ITEMBOID, the item's
                                    // back-office key, and drops any lot whose item row is
                                    // missing. Lots are selected by isNEW rather than NEW, and the
                                    // nature filter uses the same verbatim IN-list text as above.
                                    cmd.CommandText = "Select Lot.*,sto.BOID as ITEMBOID from Lot inner join sto on sto.id=lot.stoid Where lot.isNEW=1";
                                    if (!string.IsNullOrEmpty(ItemNatureSync))
                                    {
                                        cmd.CommandText += " and sto.ItemNatureID in (select ID from ItemNature where Identifier in (" + ItemNatureSync + "))";
                                    }
                                    SqlDataAdapter da = new SqlDataAdapter(cmd);
                                    da.Fill(NewLot);
                                }
                                foreach (DataRow item in NewLot.Rows)
                                {
                                    string response = string.Empty;
                                    try
                                    {
                                        bool LotExists = false;
                                        using (SqlConnection con = new Connection().BackOfficeConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = con;
                                            // A lot is matched by its CODE together with the
                                            // item's MTRL, so the same lot code may exist on
                                            // different items. When a match exists, nothing
                                            // happens to the local row and isNEW stays 1, so the
                                            // check repeats on later passes.
                                            cmd.CommandText = "Select Count(1) From MTRLOT Where CODE=@CODE and MTRL=@STOBOID";
                                            cmd.Parameters.Add(new SqlParameter("@CODE", item["CODE"]));
                                            cmd.Parameters.Add(new SqlParameter("@STOBOID", item["ITEMBOID"]));
                                            con.Open();
                                            LotExists = (int)cmd.ExecuteScalar() > 0;
                                            con.Close();
                                        }
                                        if (!LotExists)
                                        {
                                            try
                                            {
                                                DataTable dt = new DataTable();
                                                List<object> mtrSubArray = new List<object>();
                                                mtrSubArray.Add(new
                                                {
                                                    LINENUM = 9000001,
                                                    MTRL = item["ITEMBOID"].ToString(),
                                                    CODE = item["Code"].ToString(),
                                                    CODE1 = item["Code"].ToString(),
                                                });
                                                s1LoginResponse s1Login = SoftoneSynchronisation.Login(null);
                                                s1AuthResponse s1Auth = SoftoneSynchronisation.Authenticate(s1Login);
                                                RestRequest request = new RestRequest("", Method.POST);
                                                // The lot is posted as its own MTRLOT object with a
                                                // single line. That line carries LINENUM 9000001,
                                                // the item key in MTRL, the lot code in both CODE
                                                // and CODE1, and QTY2 fixed at 1. No key is sent,
                                                // unlike the barcode request.
                                                request.AddJsonBody(new
                                                {
                                                    service = "setData",
                                                    clientID = s1Auth.clientID,
                                                    appId = s1Login.appid,
                                                    OBJECT = "MTRLOT",
                                                    data = new
                                                    {
                                                        MTRLOT = new[] {
                                                        new
                                                        {
                                                            LINENUM = 9000001,
                                                            MTRL = item["ITEMBOID"].ToString(),
                                                            CODE = item["Code"].ToString(),
                                                            CODE1 =item["Code"].ToString(),
                                                            QTY2=1
                                                        }
                                                    }
                                                    }
                                                });
                                                IRestResponse results = clientLogin.Execute(request);
                                                response = results.Content;
                                                Response responseData = JsonConvert.DeserializeObject<Response>(Encoding.GetEncoding(1253).GetString(results.RawBytes));
                                                if (responseData != null)
                                                {
                                                    // On success the new lot's key is read back from
                                                    // mtrlot using the same CODE and MTRL pair, and is
                                                    // stored in the local BOID with isnew cleared. A
                                                    // missing row makes ToString throw, and the lot then
                                                    // stays new for the next pass.
                                                    if (!string.IsNullOrEmpty(responseData.id))
                                                    {
                                                        string mtrLOT = "";
                                                        using (SqlConnection con = new Connection().BackOfficeConnection())
                                                        {
                                                            SqlCommand cmd = new SqlCommand();
                                                            cmd.Connection = con;
                                                            cmd.CommandText = "Select top(1)mtrlot From mtrlot Where Code=@Code and MTRL=@STOBOID";
                                                            cmd.Parameters.Add(new SqlParameter("@Code", item["Code"]));
                                                            cmd.Parameters.Add(new SqlParameter("@STOBOID", item["ITEMBOID"]));
                                                            con.Open();
                                                            mtrLOT = cmd.ExecuteScalar().ToString();
                                                            con.Close();
                                                        }
                                                        using (SqlConnection con = new Connection().MobileConnection())
                                                        {
                                                            using (SqlCommand cmdM = new SqlCommand())
                                                            {
                                                                cmdM.Connection = con;
                                                                cmdM.CommandText = "update lot set isnew=0,boid=@BOID where ID=@ID";
                                                                cmdM.Parameters.Add(new SqlParameter("@ID", item["ID"].ToString()));
                                                                cmdM.Parameters.Add(new SqlParameter("@BOID", mtrLOT));
                                                                con.Open();
                                                                cmdM.ExecuteNonQuery();
                                                                con.Close();
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Service errors are logged under SyncItemLot. The
                                                        // lot keeps isNEW=1 and is sent again on the next
                                                        // pass.
                                                        Functions.SetError.NewError("SyncItemLot", responseData.Error, responseData.Error);
                                                    }
                                                }
                                            }
                                            catch (SqlException ex)
                                            {
                                                Console.WriteLine(ex);
                                                Functions.SetError.NewError("SyncItemLot", ex, ex.Message);
                                            }
                                            catch (Exception ex)
                                            {
                                                Console.WriteLine(ex);
                                                Functions.SetError.NewError("SyncItemLot", ex, ex.Message);
                                            }
                                        }
                                    }
                                    catch (SqlException ex)
                                    {
                                        // These handlers catch failures in the existence check, so
                                        // one bad lot is logged and the loop goes on with the next
                                        // lot.
                                        Console.WriteLine(ex);
                                        Functions.SetError.NewError("SyncItemLot", ex, ex.Message);
                                    }
                                    catch (Exception ex)
                                    {
                                        Console.WriteLine(ex);
                                        Functions.SetError.NewError("SyncItemLot", ex, ex.Message);
                                    }
                                }
                            }
                            catch (SqlException ex)
                            {
                                // A failure while loading the new lots ends only the lot stage.
                                // The inward stage below still runs.
                                Console.WriteLine(ex);
                                Functions.SetError.NewError("SyncItemLot", ex, ex.Message);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex);
                                Functions.SetError.NewError("SyncItemLot", ex, ex.Message);
                            }
                        }
                        // Inward stage. Everything from here copies back-office views into local
                        // tables. For each row a local existence check keyed on BOID decides
                        // between update and insert; lots are the exception and are matched on
                        // CODE and STOID.
                        try
                        {
                            DataTable dt = new DataTable();
                            int scaRootId = 0;
                            DataTable vwCategories = new DataTable();
                            using (SqlConnection con = new Connection().BackOfficeConnection())
                            {
                                SqlCommand cmd = new SqlCommand();
                                cmd.Connection = con;
                                // Every category in the view is upserted, not only those of
                                // changed items, so each category has a local SCA row by BOID
                                // before any item or tree update refers to it.
                                cmd.CommandText = "select ic.* from Z_ORGVW_ITEMCATEGORY ic ";
                                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                {
                                    da.Fill(vwCategories);
                                }
                            }

                            // Upsert pattern used for every lookup table below: count local rows
                            // by BOID, then update the copied columns or insert a new row. Only
                            // NAME and NOTES are copied here. The tree columns are filled by the
                            // pass over local SCA further down.
                            foreach (DataRow SCA in vwCategories.Rows)
                            {
                                bool scaExists = false;
                                using (SqlConnection con = new Connection().MobileConnection())
                                {
                                    SqlCommand cmd = new SqlCommand();
                                    cmd.Connection = con;
                                    cmd.CommandText = "Select count(1) from SCA where BOID = @BOID;";
                                    cmd.Parameters.Add(new SqlParameter("@BOID", SCA["BOID"]));
                                    con.Open();
                                    scaExists = (int)cmd.ExecuteScalar() > 0;
                                    con.Close();
                                }
                                if (scaExists)
                                {
                                    using (SqlConnection con = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = con;
                                        cmd.CommandText = "Update SCA Set Name=@Name, Notes=@Notes where BOID = @BOID;";
                                        cmd.Parameters.Add(new SqlParameter("@Name", SCA["NAME"]));
                                        cmd.Parameters.Add(new SqlParameter("@Notes", SCA["NOTES"]));
                                        cmd.Parameters.Add(new SqlParameter("@BOID", SCA["BOID"]));
                                        con.Open();
                                        cmd.ExecuteNonQuery();
                                        con.Close();
                                    }
                                }
                                else
                                {
                                    using (SqlConnection con = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = con;
                                        cmd.CommandText = "Insert Into SCA (NAME, NOTES,BOID) Values (@Name, @Notes, @BOID);";
                                        cmd.Parameters.Add(new SqlParameter("@Name", SCA["NAME"]));
                                        cmd.Parameters.Add(new SqlParameter("@Notes", SCA["NOTES"]));
                                        cmd.Parameters.Add(new SqlParameter("@BOID", SCA["BOID"]));
                                        con.Open();
                                        cmd.ExecuteNonQuery();
                                        con.Close();
                                    }
                                }
                            }

                            using (SqlConnection con = new Connection().BackOfficeConnection())
                            {
                                SqlCommand cmd = new SqlCommand();
                                cmd.Connection = con;
                                // Z_ORGTB_ITEM works as a queue of back-office item events. Rows
                                // with a non-zero Event are applied here. Rows with Event 0 are
                                // handled by the removal pass near the end. Each row is deleted
                                // from the queue only after it has been applied.
                                cmd.CommandText = "Select * From Z_ORGTB_ITEM Where Event !=0";
                                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                {
                                    da.Fill(dt);
                                }
                            }
                            Console.WriteLine("ORGTB_ITEM count: " + dt.Rows.Count.ToString());
                            foreach (DataRow itemEvent in dt.Rows)
                            {
                                try
                                {
                                    // All data related to one item is gathered into one DataSet
                                    // with the named tables STO, SCA, FPA, UNI, UNIB, BRC and LOT.
                                    // The same command and its single @BOID parameter are reused
                                    // and only CommandText changes, and each Fill opens and closes
                                    // the connection by itself.
                                    DataSet itemLoad = new DataSet();
                                    using (SqlConnection con = new Connection().BackOfficeConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand() { Connection = con };
                                        cmd.CommandText = "Select * From Z_ORGVW_ITEM Where BOID=@BOID";
                                        // ItemID from the event row is the back-office item key.
                                        // If the item view has no such row, STO comes back empty,
                                        // and SCA, FPA, UNI and UNIB are empty as well because
                                        // they inner-join that view. BRC and LOT read their own
                                        // views directly by STOID.
                                        cmd.Parameters.Add(new SqlParameter("@BOID", itemEvent["ItemID"]));
                                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                        {
                                            DataTable vwItem = new DataTable();
                                            vwItem.TableName = "STO";
                                            da.Fill(vwItem);
                                            itemLoad.Tables.Add(vwItem);
                                        }
                                        cmd.CommandText = "select ic.* from Z_ORGVW_ITEMCATEGORY ic inner Join Z_ORGVW_ITEM i on i.SCAID=ic.BOID where i.BOID=@BOID";
                                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                        {
                                            DataTable vwSCA = new DataTable();
                                            vwSCA.TableName = "SCA";
                                            da.Fill(vwSCA);
                                            itemLoad.Tables.Add(vwSCA);
                                        }
                                        cmd.CommandText = "select v.* from Z_ORGVW_VAT v inner Join Z_ORGVW_ITEM i on i.FPAID=v.BOID where i.BOID=@BOID";
                                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                        {
                                            DataTable vwFPA = new DataTable();
                                            vwFPA.TableName = "FPA";
                                            da.Fill(vwFPA);
                                            itemLoad.Tables.Add(vwFPA);
                                        }
                                        cmd.CommandText = "select mu.* from Z_ORGVW_MEASUREMENTUNIT mu inner join Z_ORGVW_ITEM i on i.UNIID=mu.BOID where i.BOID=@BOID";
                                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                        {
                                            DataTable vwUNI = new DataTable();
                                            vwUNI.TableName = "UNI";
                                            da.Fill(vwUNI);
                                            itemLoad.Tables.Add(vwUNI);
                                        }
                                        // UNIB rows come from the same measurement-unit view,
                                        // joined on UNIBID instead of UNIID, and they are written
                                        // into the same local UNI table. When both ids name the
                                        // same unit, the row is inserted by the UNI loop and then
                                        // simply updated by the UNIB loop.
                                        cmd.CommandText = "select mu.* from Z_ORGVW_MEASUREMENTUNIT mu inner join Z_ORGVW_ITEM i on i.UNIBID=mu.BOID where i.BOID=@BOID";
                                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                        {
                                            DataTable vwUNIB = new DataTable();
                                            vwUNIB.TableName = "UNIB";
                                            da.Fill(vwUNIB);
                                            itemLoad.Tables.Add(vwUNIB);
                                        }
                                        cmd.CommandText = "Select ac.* From Z_ORGVW_AlterCode ac Where ac.STOID=@BOID";
                                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                        {
                                            DataTable vwBrc = new DataTable();
                                            vwBrc.TableName = "BRC";
                                            da.Fill(vwBrc);
                                            itemLoad.Tables.Add(vwBrc);
                                        }
                                        cmd.CommandText = "Select ac.* From Z_ORGVW_Lot ac Where ac.STOID=@BOID";
                                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                        {
                                            DataTable vwLot = new DataTable();
                                            vwLot.TableName = "LOT";
                                            da.Fill(vwLot);
                                            itemLoad.Tables.Add(vwLot);
                                        }
                                    }

                                    // The lookup tables are written before STO so that the rows
                                    // the STO statements reach through getMOBID already exist
                                    // locally under their BOID.
                                    foreach (DataRow sca in itemLoad.Tables["SCA"].Rows)
                                    {
                                        bool scaExists = false;
                                        using (SqlConnection con = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = con;
                                            cmd.CommandText = "Select count(1) from SCA where BOID = @BOID;";
                                            cmd.Parameters.Add(new SqlParameter("@BOID", sca["BOID"]));
                                            con.Open();
                                            scaExists = (int)cmd.ExecuteScalar() > 0;
                                            con.Close();
                                        }
                                        if (scaExists)
                                        {
                                            using (SqlConnection con = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = con;
                                                cmd.CommandText = "Update SCA Set Name=@Name, Notes=@Notes where BOID = @BOID;";
                                                cmd.Parameters.Add(new SqlParameter("@Name", sca["NAME"]));
                                                cmd.Parameters.Add(new SqlParameter("@Notes", sca["NOTES"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", sca["BOID"]));
                                                con.Open();
                                                cmd.ExecuteNonQuery();
                                                con.Close();
                                            }
                                        }
                                        else
                                        {
                                            using (SqlConnection con = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = con;
                                                cmd.CommandText = "Insert Into SCA (NAME, NOTES,BOID) Values (@Name, @Notes, @BOID);";
                                                cmd.Parameters.Add(new SqlParameter("@Name", sca["NAME"]));
                                                cmd.Parameters.Add(new SqlParameter("@Notes", sca["NOTES"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", sca["BOID"]));
                                                con.Open();
                                                cmd.ExecuteNonQuery();
                                                con.Close();
                                            }
                                        }
                                    }
                                    // The same count-then-update-or-insert pattern keyed on BOID,
                                    // copying NAME and ABBR from the unit view.
                                    foreach (DataRow uni in itemLoad.Tables["UNI"].Rows)
                                    {
                                        bool uniExists = false;
                                        using (SqlConnection con = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = con;
                                            cmd.CommandText = "Select count(1) from UNI where BOID = @BOID;";
                                            cmd.Parameters.Add(new SqlParameter("@BOID", uni["BOID"]));
                                            con.Open();
                                            uniExists = (int)cmd.ExecuteScalar() > 0;
                                            con.Close();
                                        }
                                        if (uniExists)
                                        {
                                            using (SqlConnection con = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = con;
                                                cmd.CommandText = "Update UNI Set Name=@Name, ABBR=@Abbr Where BOID = @BOID;";
                                                cmd.Parameters.Add(new SqlParameter("@Name", uni["NAME"]));
                                                cmd.Parameters.Add(new SqlParameter("@Abbr", uni["ABBR"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", uni["BOID"]));
                                                con.Open();
                                                cmd.ExecuteNonQuery();
                                                con.Close();
                                            }
                                        }
                                        else
                                        {
                                            using (SqlConnection con = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = con;
                                                cmd.CommandText = "Insert Into UNI (NAME, ABBR, BOID) values (@Name, @Abbr, @BOID);";
                                                cmd.Parameters.Add(new SqlParameter("@Name", uni["NAME"]));
                                                cmd.Parameters.Add(new SqlParameter("@Abbr", uni["ABBR"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", uni["BOID"]));
                                                con.Open();
                                                cmd.ExecuteNonQuery();
                                                con.Close();
                                            }
                                        }
                                    }
                                    foreach (DataRow unib in itemLoad.Tables["UNIB"].Rows)
                                    {
                                        bool uniExists = false;
                                        using (SqlConnection con = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = con;
                                            cmd.CommandText = "Select count(1) from UNI where BOID = @BOID;";
                                            cmd.Parameters.Add(new SqlParameter("@BOID", unib["BOID"]));
                                            con.Open();
                                            uniExists = (int)cmd.ExecuteScalar() > 0;
                                            con.Close();
                                        }
                                        if (uniExists)
                                        {
                                            using (SqlConnection con = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = con;
                                                cmd.CommandText = "Update UNI Set Name=@Name, ABBR=@Abbr Where BOID = @BOID;";
                                                cmd.Parameters.Add(new SqlParameter("@Name", unib["NAME"]));
                                                cmd.Parameters.Add(new SqlParameter("@Abbr", unib["ABBR"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", unib["BOID"]));
                                                con.Open();
                                                cmd.ExecuteNonQuery();
                                                con.Close();
                                            }
                                        }
                                        else
                                        {
                                            using (SqlConnection con = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = con;
                                                cmd.CommandText = "Insert Into UNI(Name,Abbr,BOID) Values (@Name, @Abbr, @BOID);";
                                                cmd.Parameters.Add(new SqlParameter("@Name", unib["NAME"]));
                                                cmd.Parameters.Add(new SqlParameter("@Abbr", unib["ABBR"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", unib["BOID"]));
                                                con.Open();
                                                cmd.ExecuteNonQuery();
                                                con.Close();
                                            }
                                        }
                                    }
                                    // The same pattern for FPA, copying NAME, BASIC, LOW and FREE.
                                    foreach (DataRow fpa in itemLoad.Tables["FPA"].Rows)
                                    {
                                        bool fpaExists = false;
                                        using (SqlConnection con = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = con;
                                            cmd.CommandText = "Select count(1) from FPA where BOID = @BOID;";
                                            cmd.Parameters.Add(new SqlParameter("@BOID", fpa["BOID"]));
                                            con.Open();
                                            fpaExists = (int)cmd.ExecuteScalar() > 0;
                                            con.Close();
                                        }
                                        if (fpaExists)
                                        {
                                            using (SqlConnection con = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = con;
                                                cmd.CommandText = "Update FPA Set Name=@Name, BASIC=@Basic, LOW=@Low, FREE=@Free Where BOID = @BOID;";
                                                cmd.Parameters.Add(new SqlParameter("@Name", fpa["NAME"]));
                                                cmd.Parameters.Add(new SqlParameter("@Basic", fpa["BASIC"]));
                                                cmd.Parameters.Add(new SqlParameter("@Low", fpa["LOW"]));
                                                cmd.Parameters.Add(new SqlParameter("@Free", fpa["FREE"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", fpa["BOID"]));
                                                con.Open();
                                                cmd.ExecuteNonQuery();
                                                con.Close();
                                            }
                                        }
                                        else
                                        {
                                            using (SqlConnection con = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = con;
                                                // This insert names no columns, so the five values
                                                // must match the local FPA table's column order
                                                // exactly: Name, Basic, Low, Free, BOID. Any change
                                                // to that table's column set or order makes this
                                                // statement fail or put values into the wrong
                                                // columns.
                                                cmd.CommandText = "Insert Into FPA Values (@Name, @Basic, @Low, @Free, @BOID);";
                                                cmd.Parameters.Add(new SqlParameter("@Name", fpa["NAME"]));
                                                cmd.Parameters.Add(new SqlParameter("@Basic", fpa["BASIC"]));
                                                cmd.Parameters.Add(new SqlParameter("@Low", fpa["LOW"]));
                                                cmd.Parameters.Add(new SqlParameter("@Free", fpa["FREE"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", fpa["BOID"]));
                                                con.Open();
                                                cmd.ExecuteNonQuery();
                                                con.Close();
                                            }
                                        }
                                    }
                                    // STO, BRC and LOT share this try, so a failure in the item or
                                    // lot writes skips everything after it, including removal of
                                    // the queue row, and the event is retried on the next pass.
                                    // Barcode writes are the exception because each has its own
                                    // catch.
                                    try
                                    {
                                        foreach (DataRow sto in itemLoad.Tables["STO"].Rows)
                                        {
                                            bool stoExists = false;
                                            using (SqlConnection con = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = con;
                                                cmd.CommandText = "Select count(1) from STO where BOID = @BOID;";
                                                cmd.Parameters.Add(new SqlParameter("@BOID", sto["BOID"]));
                                                con.Open();
                                                stoExists = (int)cmd.ExecuteScalar() > 0;
                                                con.Close();
                                            }
                                            if (stoExists)
                                            {
                                                using (SqlConnection con = new Connection().MobileConnection())
                                                {
                                                    // The update copies the full item row from the view.
                                                    // The four foreign keys go through getMOBID to
                                                    // become local ids, and NEW and DELETED are taken
                                                    // from the view rather than set by this code.
                                                    SqlCommand cmd = new SqlCommand()
                                                    {
                                                        Connection = con,
                                                        CommandText = "Update STO set CODE=@Code, NOTES=@Notes, SCAID=@ScaID, FPAID=@FpaID, UNIID=@UniID, UNIBID=@UniBID, ABRATIO=@ABRatio, HASSPECIALUNIT=@HASSPECIALUNIT, SPECIALUNITRATIO = @SPECIALUNITRATIO ,ACTIVE=@Active, PRICE=@Price, STARTINGPRICE=@SPrice, COSTPRICE=@CPrice, DISCA=@DiscA, DISCB=@DiscB, SETKIT=@SetKit, PROT=@Prot, PCODE1=@PCode1, PCODE2=@PCode2, PART=@Part, NEW=@New,  ISREFPACKAGING=@ISREFPACKAGING, EXTRACHARGE=@EXTRACHARGE, ITMSALESREMARK=@ITMSALESREMARK, BLOCKSALES=@BLOCKSALES, BLOCKPURCHASE=@BLOCKPURCHASE, DELETED=@Deleted,itemweight=@itemweight,itemvolume=@itemvolume,STRING0=@STRING0,STRING1=@STRING1,STRING2=@STRING2,NUMBER0=@NUMBER0,NUMBER1=@NUMBER1,NUMBER2=@NUMBER2,BOOL0=@BOOL0,BOOL1=@BOOL1,BOOL2=@BOOL2,ISLOTTRACKING=@ISLOTTRACKING,MAINSUPPLIERCODE=@MAINSUPPLIERCODE Where BOID = @BOID;",
                                                        Parameters = {
        new SqlParameter("@Code", sto["CODE"]),
        new SqlParameter("@Notes", sto["NOTES"]),
        new SqlParameter("@ScaID", CommonFunctions.getMOBID("SCA", sto["SCAID"])),
        new SqlParameter("@FpaID", CommonFunctions.getMOBID("FPA", sto["FPAID"])),
        new SqlParameter("@UniID", CommonFunctions.getMOBID("UNI", sto["UNIID"])),
        new SqlParameter("@UniBID", CommonFunctions.getMOBID("UNI", sto["UNIBID"])),
        new SqlParameter("@ABRatio", sto["ABRATIO"]),
        new SqlParameter("@HASSPECIALUNIT", sto["HASSPECIALUNIT"]),
        new SqlParameter("@SPECIALUNITRATIO", sto["SPECIALUNITRATIO"]),
        new SqlParameter("@Active", sto["ACTIVE"]),
        new SqlParameter("@Price", sto["PRICE"]),
        new SqlParameter("@SPrice", sto["STARTINGPRICE"]),
        new SqlParameter("@CPrice", sto["COSTPRICE"]),
        new SqlParameter("@DiscA", sto["DISCA"]),
        new SqlParameter("@DiscB", sto["DISCB"]),
        new SqlParameter("@SetKit", sto["SETKIT"]),
        new SqlParameter("@Prot", sto["PROT"]),
        new SqlParameter("@PCode1", sto["PCODE1"]),
        new SqlParameter("@Pcode2", sto["PCODE2"]),
        new SqlParameter("@Part", sto["PART"]),
        new SqlParameter("@ISREFPACKAGING", sto["ISREFPACKAGING"]),
        new SqlParameter("@EXTRACHARGE", sto["EXTRACHARGE"]),
        new SqlParameter("@ITMSALESREMARK", sto["ITMSALESREMARK"]),
        new SqlParameter("@BLOCKSALES", sto["BLOCKSALES"]),
        new SqlParameter("@BLOCKPURCHASE", sto["BLOCKPURCHASE"]),
        new SqlParameter("@New", sto["NEW"]),
        new SqlParameter("@Deleted", sto["DELETED"]),
        new SqlParameter("@BOID", sto["BOID"]),

                                                        }
                                                    };
                                                    // Weight and volume are normalised: empty text,
                                                    // which includes DBNull, becomes NULL, and any other
                                                    // value is parsed by decimal.Parse under the current
                                                    // culture. The same culture printed the value, so
                                                    // the round trip keeps it, for example 2.5 under a
                                                    // comma-decimal culture prints as 2,5 and parses
                                                    // back to 2.5.
                                                    cmd.Parameters.Add(new SqlParameter("@itemweight", string.IsNullOrEmpty(sto["itemweight"].ToString()) ? DBNull.Value : (object)decimal.Parse(sto["itemweight"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@itemvolume", string.IsNullOrEmpty(sto["itemvolume"].ToString()) ? DBNull.Value : (object)decimal.Parse(sto["itemvolume"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING0", sto["STRING0"]));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING1", sto["STRING1"]));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING2", sto["STRING2"]));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER0", sto["NUMBER0"]));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER1", sto["NUMBER1"]));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER2", sto["NUMBER2"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL0", sto["BOOL0"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL1", sto["BOOL1"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL2", sto["BOOL2"]));
                                                    cmd.Parameters.Add(new SqlParameter("@ISLOTTRACKING", sto["ISLOTTRACKING"]));
                                                    // The local MAINSUPPLIERCODE column is filled from
                                                    // the view's MAINSUPCODE column.
                                                    cmd.Parameters.Add(new SqlParameter("@MAINSUPPLIERCODE", sto["MAINSUPCODE"]));
                                                    con.Open();
                                                    cmd.ExecuteNonQuery();
                                                    con.Close();
                                                }
                                            }
                                            else
                                            {
                                                using (SqlConnection con = new Connection().MobileConnection())
                                                {
                                                    // The insert lists the same columns as the update;
                                                    // BOID is added among the later parameters instead
                                                    // of in the initializer. No local ID is supplied, so
                                                    // the new row's ID is assigned by the table, and
                                                    // getMOBID calls for this item's barcodes and lots
                                                    // below run after it exists.
                                                    SqlCommand cmd = new SqlCommand() { Connection = con, CommandText = "Insert Into STO (CODE, NOTES, SCAID, FPAID, UNIID, UNIBID, ABRATIO, HASSPECIALUNIT, SPECIALUNITRATIO, ACTIVE, PRICE, STARTINGPRICE, COSTPRICE, DISCA, DISCB, SETKIT, PROT, PCODE1, PCODE2, PART, ISREFPACKAGING, EXTRACHARGE, ITMSALESREMARK, BLOCKSALES, BLOCKPURCHASE, NEW, DELETED, BOID,itemweight,itemvolume,STRING0,STRING1,STRING2,NUMBER0,NUMBER1,NUMBER2,BOOL0,BOOL1,BOOL2,ISLOTTRACKING,MAINSUPPLIERCODE) Values (@Code, @Notes, @ScaID, @FpaID, @UniID, @UniBID, @ABRatio, @HASSPECIALUNIT, @SPECIALUNITRATIO, @Active, @Price, @SPrice, @CPrice, @DiscA, @DiscB, @SetKit, @Prot, @PCode1, @Pcode2, @Part, @ISREFPACKAGING, @EXTRACHARGE, @ITMSALESREMARK, @BLOCKSALES, @BLOCKPURCHASE, @New, @Deleted, @BOID,@itemweight,@itemvolume,@STRING0,@STRING1,@STRING2,@NUMBER0,@NUMBER1,@NUMBER2,@BOOL0,@BOOL1,@BOOL2,@ISLOTTRACKING,@MAINSUPPLIERCODE);",
                                                        Parameters = {
        new SqlParameter("@Code", sto["CODE"]),
        new SqlParameter("@Notes", sto["NOTES"]),
        new SqlParameter("@ScaID", CommonFunctions.getMOBID("SCA", sto["SCAID"])),
        new SqlParameter("@FpaID", CommonFunctions.getMOBID("FPA", sto["FPAID"])),
        new SqlParameter("@UniID", CommonFunctions.getMOBID("UNI", sto["UNIID"])),
        new SqlParameter("@UniBID", CommonFunctions.getMOBID("UNI", sto["UNIBID"])),
        new SqlParameter("@ABRatio", sto["ABRATIO"]),
        new SqlParameter("@HASSPECIALUNIT", sto["HASSPECIALUNIT"]),
        new SqlParameter("@SPECIALUNITRATIO", sto["SPECIALUNITRATIO"]),
        new SqlParameter("@Active", sto["ACTIVE"]),
        new SqlParameter("@Price", sto["PRICE"]),
        new SqlParameter("@SPrice", sto["STARTINGPRICE"]),
        new SqlParameter("@CPrice", sto["COSTPRICE"]),
        new SqlParameter("@DiscA", sto["DISCA"]),
        new SqlParameter("@DiscB", sto["DISCB"]),
        new SqlParameter("@SetKit", sto["SETKIT"]),
        new SqlParameter("@Prot", sto["PROT"]),
        new SqlParameter("@PCode1", sto["PCODE1"]),
        new SqlParameter("@Pcode2", sto["PCODE2"]),
        new SqlParameter("@Part", sto["PART"]),
        new SqlParameter("@ISREFPACKAGING", sto["ISREFPACKAGING"]),
        new SqlParameter("@EXTRACHARGE", sto["EXTRACHARGE"]),
        new SqlParameter("@ITMSALESREMARK", sto["ITMSALESREMARK"]),
        new SqlParameter("@BLOCKSALES", sto["BLOCKSALES"]),
        new SqlParameter("@BLOCKPURCHASE", sto["BLOCKPURCHASE"]),
        new SqlParameter("@New", sto["NEW"]),
        new SqlParameter("@Deleted", sto["DELETED"])
                                                        }
                                                    };
                                                    cmd.Parameters.Add(new SqlParameter("@itemweight", string.IsNullOrEmpty(sto["itemweight"].ToString()) ? DBNull.Value : (object)decimal.Parse(sto["itemweight"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@itemvolume", string.IsNullOrEmpty(sto["itemvolume"].ToString()) ? DBNull.Value : (object)decimal.Parse(sto["itemvolume"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING0", sto["STRING0"]));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING1", sto["STRING1"]));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING2", sto["STRING2"]));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER0", sto["NUMBER0"]));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER1", sto["NUMBER1"]));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER2", sto["NUMBER2"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL0", sto["BOOL0"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL1", sto["BOOL1"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL2", sto["BOOL2"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOID", sto["BOID"]));
                                                    cmd.Parameters.Add(new SqlParameter("@ISLOTTRACKING", sto["ISLOTTRACKING"]));
                                                    cmd.Parameters.Add(new SqlParameter("@MAINSUPPLIERCODE", sto["MAINSUPCODE"]));
                                                    con.Open();
                                                    cmd.ExecuteNonQuery();
                                                    con.Close();
                                                }
                                            }
                                        }
                                        // Barcodes are processed after the item row, so a newly
                                        // inserted item already has a local row when getMOBID
                                        // translates each barcode's STOID. The match itself is on
                                        // BOID only.
                                        foreach (DataRow brc in itemLoad.Tables["BRC"].Rows)
                                        {
                                            bool brcExists = false;
                                            using (SqlConnection con = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = con;
                                                cmd.CommandText = "Select count(1) from BRC where BOID = @BOID;";
                                                cmd.Parameters.Add(new SqlParameter("@BOID", brc["BOID"]));
                                                con.Open();
                                                brcExists = (int)cmd.ExecuteScalar() > 0;
                                                con.Close();
                                            }
                                            // Only the write is inside this try. A failed update
                                            // or insert is logged as Sync BRC Mobile ERROR and the
                                            // next barcode is tried. A failure in the existence
                                            // check above still abandons the rest of the item.
                                            try
                                            {
                                                if (brcExists)
                                                {
                                                    using (SqlConnection con = new Connection().MobileConnection())
                                                    {
                                                        SqlCommand cmd = new SqlCommand();
                                                        cmd.Connection = con;
                                                        cmd.CommandText = "Update BRC Set STOID=@StoID, BARCODE=@BarCode, ITEMS=@Items, PVALUE1=@PValue1, PVALUE2=@PValue2, NEW=@New Where BOID = @BOID;";
                                                        cmd.Parameters.Add(new SqlParameter("@StoID", CommonFunctions.getMOBID("STO", brc["STOID"])));
                                                        cmd.Parameters.Add(new SqlParameter("@BarCode", brc["BARCODE"]));
                                                        cmd.Parameters.Add(new SqlParameter("@Items", brc["ITEMS"]));
                                                        cmd.Parameters.Add(new SqlParameter("@PValue1", brc["PVALUE1"]));
                                                        cmd.Parameters.Add(new SqlParameter("@PValue2", brc["PVALUE2"]));
                                                        cmd.Parameters.Add(new SqlParameter("@New", brc["NEW"]));
                                                        cmd.Parameters.Add(new SqlParameter("@BOID", brc["BOID"]));
                                                        con.Open();
                                                        cmd.ExecuteNonQuery();
                                                        con.Close();
                                                    }
                                                }
                                                else
                                                {
                                                    using (SqlConnection con = new Connection().MobileConnection())
                                                    {
                                                        SqlCommand cmd = new SqlCommand();
                                                        cmd.Connection = con;
                                                        // New local barcodes always start with Deleted set
                                                        // to 0, while NEW is copied from the view.
                                                        cmd.CommandText = "Insert Into BRC (STOID,BARCODE,ITEMS,PVALUE1,PVALUE2,NEW,BOID,Deleted) VALUES (@StoID, @BarCode, @Items, @PValue1, @PValue2, @New, @BOID,0);";
                                                        cmd.Parameters.Add(new SqlParameter("@StoID", CommonFunctions.getMOBID("STO", brc["STOID"])));
                                                        cmd.Parameters.Add(new SqlParameter("@BarCode", brc["BARCODE"]));
                                                        cmd.Parameters.Add(new SqlParameter("@Items", brc["ITEMS"]));
                                                        cmd.Parameters.Add(new SqlParameter("@PValue1", brc["PVALUE1"]));
                                                        cmd.Parameters.Add(new SqlParameter("@PValue2", brc["PVALUE2"]));
                                                        cmd.Parameters.Add(new SqlParameter("@New", brc["NEW"]));
                                                        cmd.Parameters.Add(new SqlParameter("@BOID", brc["BOID"]));
                                                        con.Open();
                                                        cmd.ExecuteNonQuery();
                                                        con.Close();
                                                    }
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                SetError.NewError("Sync BRC Mobile ERROR", ex, ex.Message);
                                            }
                                        }
                                        // Lots are matched on CODE plus the local STOID instead of
                                        // on BOID. A lot that was created locally and pushed
                                        // earlier is therefore found and updated here instead of
                                        // being inserted a second time.
                                        foreach (DataRow lot in itemLoad.Tables["LOT"].Rows)
                                        {
                                            bool lotExists = false;
                                            using (SqlConnection con = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = con;
                                                cmd.CommandText = "Select count(1) from LOT where CODE=@CODE and STOID=@StoID;";
                                                cmd.Parameters.Add(new SqlParameter("@CODE", lot["CODE"]));
                                                cmd.Parameters.Add(new SqlParameter("@StoID", CommonFunctions.getMOBID("STO", lot["STOID"])));
                                                con.Open();
                                                lotExists = (int)cmd.ExecuteScalar() > 0;
                                                con.Close();
                                            }
                                            if (lotExists)
                                            {
                                                using (SqlConnection con = new Connection().MobileConnection())
                                                {
                                                    // The update also sets isNew to 0 and refreshes
                                                    // BOID. A local lot that the outward stage could not
                                                    // link is therefore marked as synced once it arrives
                                                    // from the back office with the same code.
                                                    SqlCommand cmd = new SqlCommand()
                                                    {
                                                        Connection = con,
                                                        CommandText = "Update LOT Set STOID=@STOID,CODE=@CODE,ALTERCODE=@ALTERCODE,PRODUCTIONDATE=@PRODUCTIONDATE,EXPIRATIONDATE=@EXPIRATIONDATE, DAYSBEFOREEXPIRE=@DAYSBEFOREEXPIRE, DAYSAFTEREXPIRED=@DAYSAFTEREXPIRED,BLOCKSALES=@BLOCKSALES,COMMENTS=@COMMENTS,ACTIVE=@ACTIVE, STRING0=@STRING0,STRING1=@STRING1,STRING2=@STRING2,STRING3=@STRING3,STRING4=@STRING4,STRING5=@STRING5,STRING6=@STRING6,NUMBER0=@NUMBER0,NUMBER1=@NUMBER1,NUMBER2=@NUMBER2,NUMBER3=@NUMBER3,NUMBER4=@NUMBER4,NUMBER5=@NUMBER5,NUMBER6=@NUMBER6,DATE0=@DATE0,DATE1=@DATE1,DATE2=@DATE2,BOOL0=@BOOL0,BOOL1=@BOOL1,BOOL2=@BOOL2,BOOL3=@BOOL3,BOOL4=@BOOL4,BOOL5=@BOOL5,isNew=0,BOID=@BOID Where CODE=@CODE and STOID=@StoID;",
                                                        Parameters = { new SqlParameter("@StoID", CommonFunctions.getMOBID("STO", lot["STOID"])) }
                                                    };
                                                    // Every lot field follows one rule. Blank or
                                                    // whitespace text, including DBNull, becomes NULL.
                                                    // Other values are sent as text, or are parsed with
                                                    // DateTime.Parse, Decimal.Parse or Boolean.Parse
                                                    // under the current culture that also printed them.
                                                    cmd.Parameters.Add(new SqlParameter("@CODE", string.IsNullOrWhiteSpace(lot["CODE"].ToString()) ? DBNull.Value : (object)lot["CODE"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@ALTERCODE", string.IsNullOrWhiteSpace(lot["ALTERCODE"].ToString()) ? DBNull.Value : (object)lot["ALTERCODE"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@PRODUCTIONDATE", string.IsNullOrWhiteSpace(lot["PRODUCTIONDATE"].ToString()) ? DBNull.Value : (object)DateTime.Parse(lot["PRODUCTIONDATE"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@EXPIRATIONDATE", string.IsNullOrWhiteSpace(lot["EXPIRATIONDATE"].ToString()) ? DBNull.Value : (object)DateTime.Parse(lot["EXPIRATIONDATE"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@DAYSBEFOREEXPIRE", string.IsNullOrWhiteSpace(lot["DAYSBEFOREEXPIRE"].ToString()) ? DBNull.Value : (object)lot["DAYSBEFOREEXPIRE"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@DAYSAFTEREXPIRED", string.IsNullOrWhiteSpace(lot["DAYSAFTEREXPIRED"].ToString()) ? DBNull.Value : (object)lot["DAYSAFTEREXPIRED"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@BLOCKSALES", string.IsNullOrWhiteSpace(lot["BLOCKSALES"].ToString()) ? DBNull.Value : (object)lot["BLOCKSALES"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@COMMENTS", string.IsNullOrWhiteSpace(lot["COMMENTS"].ToString()) ? DBNull.Value : (object)lot["COMMENTS"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@ACTIVE", string.IsNullOrWhiteSpace(lot["ACTIVE"].ToString()) ? DBNull.Value : (object)lot["ACTIVE"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@BOID", lot["BOID"]));
                                                    //STRING 0-6
                                                    cmd.Parameters.Add(new SqlParameter("@STRING0", string.IsNullOrWhiteSpace(lot["STRING0"].ToString()) ? DBNull.Value : (object)lot["STRING0"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING1", string.IsNullOrWhiteSpace(lot["STRING1"].ToString()) ? DBNull.Value : (object)lot["STRING1"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING2", string.IsNullOrWhiteSpace(lot["STRING2"].ToString()) ? DBNull.Value : (object)lot["STRING2"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING3", string.IsNullOrWhiteSpace(lot["STRING3"].ToString()) ? DBNull.Value : (object)lot["STRING3"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING4", string.IsNullOrWhiteSpace(lot["STRING4"].ToString()) ? DBNull.Value : (object)lot["STRING4"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING5", string.IsNullOrWhiteSpace(lot["STRING5"].ToString()) ? DBNull.Value : (object)lot["STRING5"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING6", string.IsNullOrWhiteSpace(lot["STRING6"].ToString()) ? DBNull.Value : (object)lot["STRING6"].ToString()));
                                                    //NUMBER 0-6
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER0", string.IsNullOrWhiteSpace(lot["NUMBER0"].ToString()) ? DBNull.Value : (object)Decimal.Parse(lot["NUMBER0"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER1", string.IsNullOrWhiteSpace(lot["NUMBER1"].ToString()) ? DBNull.Value : (object)Decimal.Parse(lot["NUMBER1"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER2", string.IsNullOrWhiteSpace(lot["NUMBER2"].ToString()) ? DBNull.Value : (object)Decimal.Parse(lot["NUMBER2"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER3", string.IsNullOrWhiteSpace(lot["NUMBER3"].ToString()) ? DBNull.Value : (object)Decimal.Parse(lot["NUMBER3"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER4", string.IsNullOrWhiteSpace(lot["NUMBER4"].ToString()) ? DBNull.Value : (object)Decimal.Parse(lot["NUMBER4"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER5", string.IsNullOrWhiteSpace(lot["NUMBER5"].ToString()) ? DBNull.Value : (object)Decimal.Parse(lot["NUMBER5"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER6", string.IsNullOrWhiteSpace(lot["NUMBER6"].ToString()) ? DBNull.Value : (object)Decimal.Parse(lot["NUMBER6"].ToString())));
                                                    //DATE 0-2
                                                    cmd.Parameters.Add(new SqlParameter("@DATE0", string.IsNullOrWhiteSpace(lot["DATE0"].ToString()) ? DBNull.Value : (object)DateTime.Parse(lot["DATE0"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@DATE1", string.IsNullOrWhiteSpace(lot["DATE1"].ToString()) ? DBNull.Value : (object)DateTime.Parse(lot["DATE1"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@DATE2", string.IsNullOrWhiteSpace(lot["DATE2"].ToString()) ? DBNull.Value : (object)DateTime.Parse(lot["DATE2"].ToString())));
                                                    //BOOLEAN 0-5
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL0", string.IsNullOrWhiteSpace(lot["BOOL0"].ToString()) ? DBNull.Value : (object)Boolean.Parse(lot["BOOL0"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL1", string.IsNullOrWhiteSpace(lot["BOOL1"].ToString()) ? DBNull.Value : (object)Boolean.Parse(lot["BOOL1"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL2", string.IsNullOrWhiteSpace(lot["BOOL2"].ToString()) ? DBNull.Value : (object)Boolean.Parse(lot["BOOL2"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL3", string.IsNullOrWhiteSpace(lot["BOOL3"].ToString()) ? DBNull.Value : (object)Boolean.Parse(lot["BOOL3"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL4", string.IsNullOrWhiteSpace(lot["BOOL4"].ToString()) ? DBNull.Value : (object)Boolean.Parse(lot["BOOL4"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL5", string.IsNullOrWhiteSpace(lot["BOOL5"].ToString()) ? DBNull.Value : (object)Boolean.Parse(lot["BOOL5"].ToString())));
                                                    con.Open();
                                                    cmd.ExecuteNonQuery();
                                                    con.Close();
                                                }
                                            }
                                            else
                                            {
                                                using (SqlConnection con = new Connection().MobileConnection())
                                                {
                                                    // The insert writes isNew as 0 directly and takes
                                                    // BOID from the view. All other values use the same
                                                    // blank-to-NULL rule as the update above.
                                                    SqlCommand cmd = new SqlCommand()
                                                    {
                                                        Connection = con,
                                                        CommandText = "Insert Into LOT(STOID,CODE,ALTERCODE,PRODUCTIONDATE,EXPIRATIONDATE,DAYSBEFOREEXPIRE,DAYSAFTEREXPIRED,BLOCKSALES,COMMENTS,ACTIVE,STRING0,STRING1,STRING2,STRING3,STRING4,STRING5,STRING6,NUMBER0,NUMBER1,NUMBER2,NUMBER3,NUMBER4,NUMBER5,NUMBER6,DATE0,DATE1,DATE2,BOOL0,BOOL1,BOOL2,BOOL3,BOOL4,BOOL5,isNew,BOID) Values (@STOID,@CODE,@ALTERCODE,@PRODUCTIONDATE,@EXPIRATIONDATE,@DAYSBEFOREEXPIRE,@DAYSAFTEREXPIRED,@BLOCKSALES,@COMMENTS,@ACTIVE,@STRING0,@STRING1,@STRING2,@STRING3,@STRING4,@STRING5,@STRING6,@NUMBER0,@NUMBER1,@NUMBER2,@NUMBER3,@NUMBER4,@NUMBER5,@NUMBER6,@DATE0,@DATE1,@DATE2,@BOOL0,@BOOL1,@BOOL2,@BOOL3,@BOOL4,@BOOL5,0,@BOID);",
                                                        Parameters = { new SqlParameter("@StoID", CommonFunctions.getMOBID("STO", lot["STOID"])) }
                                                    };
                                                    cmd.Parameters.Add(new SqlParameter("@CODE", string.IsNullOrWhiteSpace(lot["CODE"].ToString()) ? DBNull.Value : (object)lot["CODE"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@ALTERCODE", string.IsNullOrWhiteSpace(lot["ALTERCODE"].ToString()) ? DBNull.Value : (object)lot["ALTERCODE"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@PRODUCTIONDATE", string.IsNullOrWhiteSpace(lot["PRODUCTIONDATE"].ToString()) ? DBNull.Value : (object)DateTime.Parse(lot["PRODUCTIONDATE"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@EXPIRATIONDATE", string.IsNullOrWhiteSpace(lot["EXPIRATIONDATE"].ToString()) ? DBNull.Value : (object)DateTime.Parse(lot["EXPIRATIONDATE"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@DAYSBEFOREEXPIRE", string.IsNullOrWhiteSpace(lot["DAYSBEFOREEXPIRE"].ToString()) ? DBNull.Value : (object)lot["DAYSBEFOREEXPIRE"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@DAYSAFTEREXPIRED", string.IsNullOrWhiteSpace(lot["DAYSAFTEREXPIRED"].ToString()) ? DBNull.Value : (object)lot["DAYSAFTEREXPIRED"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@BLOCKSALES", string.IsNullOrWhiteSpace(lot["BLOCKSALES"].ToString()) ? DBNull.Value : (object)lot["BLOCKSALES"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@COMMENTS", string.IsNullOrWhiteSpace(lot["COMMENTS"].ToString()) ? DBNull.Value : (object)lot["COMMENTS"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@ACTIVE", string.IsNullOrWhiteSpace(lot["ACTIVE"].ToString()) ? DBNull.Value : (object)lot["ACTIVE"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@BOID", lot["BOID"]));
                                                    //STRING 0-6
                                                    cmd.Parameters.Add(new SqlParameter("@STRING0", string.IsNullOrWhiteSpace(lot["STRING0"].ToString()) ? DBNull.Value : (object)lot["STRING0"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING1", string.IsNullOrWhiteSpace(lot["STRING1"].ToString()) ? DBNull.Value : (object)lot["STRING1"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING2", string.IsNullOrWhiteSpace(lot["STRING2"].ToString()) ? DBNull.Value : (object)lot["STRING2"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING3", string.IsNullOrWhiteSpace(lot["STRING3"].ToString()) ? DBNull.Value : (object)lot["STRING3"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING4", string.IsNullOrWhiteSpace(lot["STRING4"].ToString()) ? DBNull.Value : (object)lot["STRING4"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING5", string.IsNullOrWhiteSpace(lot["STRING5"].ToString()) ? DBNull.Value : (object)lot["STRING5"].ToString()));
                                                    cmd.Parameters.Add(new SqlParameter("@STRING6", string.IsNullOrWhiteSpace(lot["STRING6"].ToString()) ? DBNull.Value : (object)lot["STRING6"].ToString()));
                                                    //NUMBER 0-6
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER0", string.IsNullOrWhiteSpace(lot["NUMBER0"].ToString()) ? DBNull.Value : (object)Decimal.Parse(lot["NUMBER0"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER1", string.IsNullOrWhiteSpace(lot["NUMBER1"].ToString()) ? DBNull.Value : (object)Decimal.Parse(lot["NUMBER1"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER2", string.IsNullOrWhiteSpace(lot["NUMBER2"].ToString()) ? DBNull.Value : (object)Decimal.Parse(lot["NUMBER2"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER3", string.IsNullOrWhiteSpace(lot["NUMBER3"].ToString()) ? DBNull.Value : (object)Decimal.Parse(lot["NUMBER3"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER4", string.IsNullOrWhiteSpace(lot["NUMBER4"].ToString()) ? DBNull.Value : (object)Decimal.Parse(lot["NUMBER4"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER5", string.IsNullOrWhiteSpace(lot["NUMBER5"].ToString()) ? DBNull.Value : (object)Decimal.Parse(lot["NUMBER5"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@NUMBER6", string.IsNullOrWhiteSpace(lot["NUMBER6"].ToString()) ? DBNull.Value : (object)Decimal.Parse(lot["NUMBER6"].ToString())));
                                                    //DATE 0-2
                                                    cmd.Parameters.Add(new SqlParameter("@DATE0", string.IsNullOrWhiteSpace(lot["DATE0"].ToString()) ? DBNull.Value : (object)DateTime.Parse(lot["DATE0"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@DATE1", string.IsNullOrWhiteSpace(lot["DATE1"].ToString()) ? DBNull.Value : (object)DateTime.Parse(lot["DATE1"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@DATE2", string.IsNullOrWhiteSpace(lot["DATE2"].ToString()) ? DBNull.Value : (object)DateTime.Parse(lot["DATE2"].ToString())));
                                                    //BOOLEAN 0-5
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL0", string.IsNullOrWhiteSpace(lot["BOOL0"].ToString()) ? DBNull.Value : (object)Boolean.Parse(lot["BOOL0"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL1", string.IsNullOrWhiteSpace(lot["BOOL1"].ToString()) ? DBNull.Value : (object)Boolean.Parse(lot["BOOL1"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL2", string.IsNullOrWhiteSpace(lot["BOOL2"].ToString()) ? DBNull.Value : (object)Boolean.Parse(lot["BOOL2"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL3", string.IsNullOrWhiteSpace(lot["BOOL3"].ToString()) ? DBNull.Value : (object)Boolean.Parse(lot["BOOL3"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL4", string.IsNullOrWhiteSpace(lot["BOOL4"].ToString()) ? DBNull.Value : (object)Boolean.Parse(lot["BOOL4"].ToString())));
                                                    cmd.Parameters.Add(new SqlParameter("@BOOL5", string.IsNullOrWhiteSpace(lot["BOOL5"].ToString()) ? DBNull.Value : (object)Boolean.Parse(lot["BOOL5"].ToString())));
                                                    con.Open();
                                                    cmd.ExecuteNonQuery();
                                                    con.Close();
                                                }
                                            }
                                        }

                                        // The queue row is removed only after STO, BRC and LOT
                                        // have been processed for this item. The DELETE runs
                                        // through SqlDataAdapter.Fill, which opens the connection
                                        // and executes the statement, and the table it fills stays
                                        // empty.
                                        using (SqlConnection con = new Connection().BackOfficeConnection())
                                        {
                                            using (SqlCommand cmdO = new SqlCommand())
                                            {
                                                cmdO.Connection = con;
                                                cmdO.CommandText = "Delete From Z_ORGTB_ITEM where ID=@ID;";
                                                cmdO.Parameters.Add(new SqlParameter("@ID", itemEvent["ID"]));
                                                using (SqlDataAdapter da = new SqlDataAdapter(cmdO))
                                                {
                                                    DataTable bldItem = new DataTable();
                                                    da.Fill(bldItem);
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // This inner catch logs the failure and moves on without
                                        // removing the queue row, so the same event is applied
                                        // again on the next pass.
                                        SetError.NewError("Sync Item Mobile", ex, ex.Message);
                                    }
                                }
                                catch (SqlException ex)
                                {
                                    // These handlers catch failures while loading the item's data
                                    // or writing its lookup rows. The queue row also stays in
                                    // place for the next pass in this case.
                                    Console.WriteLine(ex);
                                    Functions.SetError.NewError("Sync Item Mobile", ex, ex.Message);
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex);
                                    Functions.SetError.NewError("Sync Item Mobile", ex, ex.Message);
                                }
                            }
                            // Category tree pass. Every local SCA row, not only those touched
                            // above, gets ROOTID, PARENTID and PARENTINDEX rebuilt from the
                            // back-office view.
                            DataTable mSCA = new DataTable();
                            //MSSql tables                                            
                            using (SqlConnection con = new Connection().MobileConnection())
                            {
                                SqlCommand cmd = new SqlCommand();
                                cmd.Connection = con;
                                cmd.CommandText = "Select * from SCA ;";
                                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                {
                                    da.Fill(mSCA);
                                }
                            }
                            Console.WriteLine("ItemCategoriesCount: " + mSCA.Rows.Count.ToString());
                            foreach (DataRow sca in mSCA.Rows)
                            {
                                // int.Parse of the ID text throws for a NULL ID, which ends the
                                // rest of the inward stage. Rows whose ID equals scaRootId are
                                // left as they are.
                                if (int.Parse(sca["ID"].ToString()) != scaRootId)
                                {
                                    DataTable vwSCA = new DataTable();
                                    using (SqlConnection con = new Connection().BackOfficeConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = con;
                                        cmd.CommandText = "Select * From Z_ORGVW_ITEMCATEGORY WHERE BOID=@BOID";
                                        cmd.Parameters.Add(new SqlParameter("@BOID", sca["BOID"]));
                                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                        {
                                            da.Fill(vwSCA);
                                        }
                                    }
                                    // A local category whose BOID no longer appears in the view is
                                    // left unchanged.
                                    if (vwSCA != null && vwSCA.Rows.Count > 0)
                                    {
                                        using (SqlConnection con = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand() { Connection = con };
                                            cmd.CommandText = "Update SCA Set ROOTID =  @RootID , PARENTID = @ParentID, PARENTINDEX = @ParentIndex where ID = @ID";
                                            var id = sca["ID"].ToString();
                                            // rootid and parentId feed only the console line. The
                                            // statement binds scaRootId as ROOTID and translates
                                            // PARENTID again on its own.
                                            var rootid = (CommonFunctions.getMOBID("SCA", vwSCA.Rows[0]["ROOTID"])).ToString();
                                            var parentId = (CommonFunctions.getMOBID("SCA", vwSCA.Rows[0]["PARENTID"])).ToString();
                                            var parentIndex = vwSCA.Rows[0]["PARENTINDEX"].ToString();
                                            Console.WriteLine("ID= " + id + " RootID= " + rootid + " ParentID= " + parentId + " ParentIndex= " + parentIndex);

                                            cmd.Parameters.Add(new SqlParameter("@ID", id));
                                            cmd.Parameters.Add(new SqlParameter("@RootID", scaRootId));
                                            // A category without a parent is given scaRootId as
                                            // its parent. Otherwise the back-office PARENTID is
                                            // translated to a local SCA id through getMOBID.
                                            // Example: PARENTID NULL stores scaRootId, while
                                            // PARENTID 17 stores whatever local ID getMOBID
                                            // returns for 17.
                                            cmd.Parameters.Add(new SqlParameter("@ParentID", vwSCA.Rows[0]["PARENTID"] == DBNull.Value ? (object)scaRootId : (CommonFunctions.getMOBID("SCA", vwSCA.Rows[0]["PARENTID"]))));
                                            cmd.Parameters.Add(new SqlParameter("@ParentIndex", vwSCA.Rows[0]["PARENTINDEX"]));
                                            con.Open();
                                            cmd.ExecuteNonQuery();
                                            con.Close();
                                        }
                                    }
                                }
                            }

                            DataTable dtD = new DataTable();
                            using (SqlConnection con = new Connection().BackOfficeConnection())
                            {
                                SqlCommand cmd = new SqlCommand();
                                cmd.Connection = con;
                                // Event 0 rows are removal notices. Each one is checked against
                                // the item view before anything local is marked deleted.
                                cmd.CommandText = "Select * From Z_ORGTB_ITEM Where Event = 0";
                                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                {
                                    da.Fill(dtD);
                                }
                            }
                            Console.WriteLine("Z_ORGTB_ITEM deleted count: " + dtD.Rows.Count.ToString());
                            foreach (DataRow item in dtD.Rows)
                            {
                                bool itemCount = false;
                                using (SqlConnection con = new Connection().BackOfficeConnection())
                                {
                                    SqlCommand cmd = new SqlCommand() { Connection = con };
                                    cmd.CommandText = "Select Count(1) From Z_ORGVW_ITEM Where BOID=@BOID";
                                    cmd.Parameters.Add(new SqlParameter("@BOID", item["ItemID"]));
                                    con.Open();
                                    // The flag is true when the item is gone from the view, that
                                    // is when the count is 0. int.Parse of the printed scalar
                                    // works for any COUNT result.
                                    itemCount = int.Parse(cmd.ExecuteScalar().ToString()) == 0;
                                    con.Close();
                                }
                                if (itemCount)
                                {
                                    // Barcodes are marked deleted first, found through the item's
                                    // local id, and then the item itself by BOID. Rows are only
                                    // flagged, never removed from the local tables.
                                    using (SqlConnection con = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = con;
                                        cmd.CommandText = "update BRC set deleted=1 Where STOID=@STOID";
                                        cmd.Parameters.Add(new SqlParameter("@STOID", CommonFunctions.getMOBID("STO", item["ItemID"])));
                                        con.Open();
                                        cmd.ExecuteNonQuery();
                                        con.Close();
                                    }
                                    using (SqlConnection con = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = con;
                                        cmd.CommandText = "update sto set deleted=1 Where BOID=@BOID";
                                        cmd.Parameters.Add(new SqlParameter("@BOID", item["ItemID"]));
                                        con.Open();
                                        cmd.ExecuteNonQuery();
                                        con.Close();
                                    }
                                }
                                else
                                {
                                    // The item still exists, so it is kept. Each of its local
                                    // barcodes is checked against the back-office code view, and
                                    // only those whose BOID is no longer found are marked deleted.
                                    DataTable brcD = new DataTable();
                                    using (SqlConnection con = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand()
                                        {
                                            Connection = con,
                                            CommandText = "select * from BRC where STOID =  @STOID",
                                            Parameters = { new SqlParameter("@STOID", CommonFunctions.getMOBID("STO", item["ItemID"])) }
                                        };
                                        SqlDataAdapter da = new SqlDataAdapter(cmd);
                                        da.Fill(brcD);
                                    }
                                    foreach (DataRow brc in brcD.Rows)
                                    {
                                        bool brcCount = false;
                                        using (SqlConnection con = new Connection().BackOfficeConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand() { Connection = con };
                                            cmd.CommandText = "Select Count(1) from Z_ORGVW_AlterCode where BOID=@BOID";
                                            cmd.Parameters.Add(new SqlParameter("@BOID", brc["BOID"]));
                                            con.Open();
                                            // True when the barcode's BOID is missing from the
                                            // view. A local barcode with a NULL BOID matches
                                            // nothing, gives a count of 0, and is therefore marked
                                            // deleted too.
                                            brcCount = int.Parse(cmd.ExecuteScalar().ToString()) == 0;
                                            con.Close();
                                        }
                                        if (brcCount)
                                        {
                                            using (SqlConnection con = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = con;
                                                cmd.CommandText = "update BRC set deleted=1 Where ID=@ID";
                                                cmd.Parameters.Add(new SqlParameter("@ID", brc["ID"]));
                                                con.Open();
                                                cmd.ExecuteNonQuery();
                                                con.Close();
                                            }
                                        }
                                    }
                                }
                                // The event row is removed in both branches, even when no barcode
                                // changed. A failure anywhere in this loop goes to the stage catch
                                // and stops the remaining removal events, which stay queued for
                                // the next pass.
                                using (SqlConnection con = new Connection().BackOfficeConnection())
                                {
                                    using (SqlCommand cmdO = new SqlCommand())
                                    {
                                        cmdO.Connection = con;
                                        cmdO.CommandText = "Delete From Z_ORGTB_ITEM where ID=@ID;";
                                        cmdO.Parameters.Add(new SqlParameter("@ID", item["ID"]));
                                        con.Open();
                                        cmdO.ExecuteNonQuery();
                                        con.Close();
                                    }
                                }
                            }

                        }
                        catch (SqlException ex)
                        {
                            // Stage catch for the inward part. It logs the failure and lets the
                            // lambda finish normally, so isItemBuzy is cleared after the await.
                            Console.WriteLine(ex);
                            Functions.SetError.NewError("SyncItem", ex, ex.Message);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            Functions.SetError.NewError("SyncItem", ex, ex.Message);
                        }
                    });
                    // Reached only when the lambda completes without an escaping exception.
                    // Otherwise the outer catch clears the flag.
                    isItemBuzy = false;
                }
            }
            catch (Exception ex)
            {
                // Catches failures that escape the lambda, such as a setting that fails
                // Boolean.Parse. It clears isItemBuzy so that the next call can start a new pass
                // instead of returning at once.
                Console.WriteLine(ex);
                Functions.SetError.NewError("SyncItem", ex, ex.Message);
                isItemBuzy = false;
            }
        }
    }
}
