/*
 * Pushes unsent payment documents from the mobile database to a remote service over REST, and
 * copies per-item warehouse balances from the back-office database into the mobile database.
 * SyncFinInvoice reads the pending document headers, loads each header's payment lines, and
 * resolves the financial account for each line. It then posts one JSON SetData request per
 * document through the shared clientLogin client and marks the header as sent using the ID that
 * comes back. SyncItemWarehouse walks the stock items, asks the back office for each item's
 * balance at every active warehouse, and updates or inserts one MBWarehouseBalance row per item
 * and warehouse. Each method runs its work on a pool thread and skips the call entirely while its
 * own static busy flag is set.
 */
using TalriRel.Functions;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Threading.Tasks;
using Method = RestSharp.Method;
using Newtonsoft.Json;
using TalriRel.Connections;
using TalriRel.Settings;
using TalriRel.Entities;

namespace TalriRel.Functions
{
    partial class SoftoneSynchronisation
    {
        /// <summary>
        /// Being async void, the call returns to its caller at the first await and cannot be
        /// awaited or observed, so failures are caught and logged inside rather than thrown to the
        /// caller.
        /// </summary>
        public static async void SyncFinInvoice()
        {
            try
            {
                // A call made while an earlier run is still working returns at once and does
                // nothing.
                if (!isFinInvoiceBusy)
                {
                    // The flag is set before the work is handed to the pool thread, so a second
                    // call arriving during the background run already sees it set.
                    isFinInvoiceBusy = true;
                    // The database and HTTP work runs on a thread-pool thread; execution resumes
                    // after the await and clears the flag when the task finishes.
                    await Task.Run(() =>
                       {
                           try
                           {
                               // The dataset holds a single table named DOC, keyed on the header
                               // ID once it has been filled.
                               DataSet MobileDataSet = new DataSet();
                               using (SqlConnection sqmloc = new Connection().MobileConnection())
                               {
                                   using (SqlCommand cmdinvoices = new SqlCommand())
                                   {
                                       cmdinvoices.Connection = sqmloc;
                                       // Only headers with Sent=0 whose document type has
                                       // SyncToBo=1 are picked. Because every join is inner, a
                                       // header lacking any joined row is not selected: customer,
                                       // salesman, branch, type, address, series, or a
                                       // LinkDeviceBOSer row matching both series and device. The
                                       // link row supplies the cash, check and card account IDs
                                       // used for the payment lines.
                                       cmdinvoices.CommandText = "Select d.*, do.BOID as DotBOID,do.CODE as DOTCODE, " +
                                           " c.BOID as CustBOID,a.CODE as ADRCODE,a.BOID as ADRBOID,c.NAME as CUSNAME,s.BOID as SlmBOID, " +
                                           " b.BOID as BraBOID, se.BOID as SerBOID,s.Code as SLMCODE,s.Name as SLMNAME, " +
                                           " a.email as EMAIL, lnk.FAccIDCash as CashAcc, lnk.FAccIDCheck as CheckAcc,  " +
                                           " lnk.FAccIDCard as CardAcc From HDOC d " +
                                           " inner join CUS c on d.CUSID=c.ID inner Join SLM s on s.ID=d.SLMID " +
                                           " inner join BRA b on d.BRAID = b.ID " +
                                           " inner join DOT do on do.ID=d.DOTID inner join adr a on a.id=d.adrid inner join SER se on d.SERID=se.ID" +
                                           " inner join LinkDeviceBOSer lnk on d.SERID = lnk.SERID and lnk.MOBID=d.MOBID" +
                                           " where Sent=0 and do.SyncToBo=1;";
                                       using (SqlDataAdapter adpinvoices = new SqlDataAdapter(cmdinvoices))
                                       {
                                           DataTable hdocs = new DataTable();
                                           hdocs.TableName = "DOC";
                                           // The adapter opens and closes the connection itself,
                                           // so no explicit Open is needed.
                                           adpinvoices.Fill(hdocs);
                                           hdocs.PrimaryKey = new DataColumn[] { hdocs.Columns["ID"] };
                                           MobileDataSet.Tables.Add(hdocs);
                                       }
                                   }
                               }
                               DataTable dt = new DataTable();
                               // Each header is handled inside its own try, so a failure on one
                               // document is logged and the loop moves on to the next.
                               foreach (DataRow row in MobileDataSet.Tables["DOC"].Rows)
                               {
                                   try
                                   {
                                       DataTable PaymentLines = new DataTable();
                                       using (SqlConnection sqmloc = new Connection().MobileConnection())
                                       {
                                           using (SqlCommand cmdpayments = new SqlCommand())
                                           {
                                               cmdpayments.Connection = sqmloc;
                                               // Loads this header's non-deleted payment lines. The
                                               // left join keeps lines that have no bank.
                                               cmdpayments.CommandText = "select d.*,mbbank.BOID as BANKBOID from HDOD as d " +
                                                   "  left join mbbank on mbbank.id=d.BANKID " +
                                                   " Where HDOCID=@HDOCID and d.deleted=0";
                                               cmdpayments.Parameters.Add(new SqlParameter("@HDOCID", row["ID"]));
                                               using (SqlDataAdapter adppayments = new SqlDataAdapter(cmdpayments))
                                               {
                                                   PaymentLines.TableName = "DOD";
                                                   adppayments.Fill(PaymentLines);
                                               }
                                           }
                                       }
                                       string servicetype = "CFNCUSDOC";
                                       // Login and Authenticate are called once for each document.
                                       // The client ID comes from the authentication result and
                                       // the app ID from the login result, parsed as an integer,
                                       // which throws for non-numeric text and skips the document.
                                       var lgr = Login(null);
                                       var auth = Authenticate(lgr);
                                       SoftOneInvoice clsInvoice = new SoftOneInvoice();
                                       clsInvoice.CLIENTID = auth.clientID;
                                       clsInvoice.APPID = int.Parse(lgr.appid);
                                       clsInvoice.SERVICE = "SetData";
                                       clsInvoice.OBJECT = servicetype;
                                       clsInvoice.FORM = "";
                                       // All six lists are created, but only the CFNCUSDOC and
                                       // CASHLINES lists are placed in the request body below.
                                       SoftOneInvoice.Data DataGroup = new SoftOneInvoice.Data();
                                       DataGroup.SALDOC = new List<SoftOneInvoice.SALDOC>();
                                       DataGroup.PURDOC = new List<SoftOneInvoice.PURDOC>();
                                       DataGroup.CFNCUSDOC = new List<SoftOneInvoice.CFNCUSDOC>();
                                       DataGroup.MTRDOC = new List<SoftOneInvoice.MTRDOC>();
                                       DataGroup.ITELINES = new List<SoftOneInvoice.ITELINE>();
                                       DataGroup.CASHLINES = new List<SoftOneInvoice.CASHLINE>();
                                       // Maps the header row to the document. Series and salesman
                                       // code become an empty string when their text is empty.
                                       // CDATE is parsed with the current culture and rewritten as
                                       // year-month-day with 24-hour time, so an afternoon time
                                       // keeps an hour above 12.
                                       SoftOneInvoice.CFNCUSDOC CFNCUSDOC = new SoftOneInvoice.CFNCUSDOC()
                                       {
                                           FPRMS = row["DOTCODE"].ToString(),
                                           SERIES = string.IsNullOrEmpty(row["SERBOID"].ToString()) ? "" : row["SERBOID"].ToString(),
                                           BRANCH = row["BRABOID"].ToString(),
                                           PRSN = string.IsNullOrEmpty(row["SLMCODE"].ToString()) ? "" : row["SLMCODE"].ToString(),
                                           TRDR = row["CustBOID"].ToString(),
                                           TRDBRANCH = row["ADRBOID"].ToString(),
                                           REMARKS = row["Notes"].ToString(),
                                           TRNDATE = DateTime.Parse(row["CDATE"].ToString()).ToString("yyyy-MM-dd HH:mm:ss"),
                                       };
                                       // Each request carries exactly one header document.
                                       DataGroup.CFNCUSDOC.Add(CFNCUSDOC);
                                       // Line numbers start above this base. Because `item += 1`
                                       // increments before the value is assigned, the first cash
                                       // line gets 9000001, the second 9000002, and so on.
                                       int item = 9000000;
                                       foreach (DataRow row2 in PaymentLines.Rows)
                                       {
                                           // Each payment line opens its own connection and reads
                                           // one MBFinAccount row for the account linked to the
                                           // header.
                                           DataTable FinTbl = new DataTable();
                                           using (SqlConnection sqmloc = new Connection().MobileConnection())
                                           {
                                               SqlCommand cmdmbfinaccount = new SqlCommand();
                                               cmdmbfinaccount.Connection = sqmloc;
                                               cmdmbfinaccount.CommandText = "Select Type, BOID From MBFinAccount Where ID=@ID;";
                                               // The payment's own Type picks which of the header's
                                               // linked accounts to look up: 0 selects the cash
                                               // account, 1 the check account and 3 the card
                                               // account.
                                               string TYPE = row2["Type"].ToString();
                                               switch (TYPE)
                                               {
                                                   case "0":
                                                       cmdmbfinaccount.Parameters.Add(new SqlParameter("@ID", row["CashAcc"]));
                                                       break;
                                                   case "1":
                                                       cmdmbfinaccount.Parameters.Add(new SqlParameter("@ID", row["CheckAcc"]));
                                                       break;
                                                   case "2":
                                                       cmdmbfinaccount.Parameters.Add(new SqlParameter("@ID", row["CheckAcc"]));
                                                       break;
                                                   case "3":
                                                       cmdmbfinaccount.Parameters.Add(new SqlParameter("@ID", row["CardAcc"]));
                                                       break;
                                                   default:
                                                       break;
                                               }
                                               using (SqlDataAdapter adpx = new SqlDataAdapter(cmdmbfinaccount))
                                               {
                                                   adpx.Fill(FinTbl);
                                               }
                                           }
                                           // The account row's Type, not the payment's, decides
                                           // whether a line is added. Reading Rows[0] throws when
                                           // no account row was found; the per-document catch then
                                           // logs the error and the document is not sent in this
                                           // run.
                                           string FINTYPE = FinTbl.Rows[0]["Type"].ToString();
                                           // Account types 0, 1 and 2 produce identical cash
                                           // lines. Any other account type adds nothing, so that
                                           // payment is left out of the request.
                                           switch (FINTYPE)
                                           {
                                               case "0":
                                                   // TRDR is the account's BOID parsed as an int, and
                                                   // LINEVAL is the payment's VALUE parsed as a decimal
                                                   // using the current culture.
                                                   DataGroup.CASHLINES.Add(new SoftOneInvoice.CASHLINE()
                                                   {
                                                       LINENUM = item += 1,
                                                       TRDR = int.Parse(FinTbl.Rows[0]["BOID"].ToString()),
                                                       LINEVAL = decimal.Parse(row2["VALUE"].ToString())
                                                   });
                                                   break;
                                               case "1":
                                                   DataGroup.CASHLINES.Add(new SoftOneInvoice.CASHLINE()
                                                   {
                                                       LINENUM = item += 1,
                                                       TRDR = int.Parse(FinTbl.Rows[0]["BOID"].ToString()),
                                                       LINEVAL = decimal.Parse(row2["VALUE"].ToString())
                                                   });
                                                   break;
                                               case "2":
                                                   DataGroup.CASHLINES.Add(new SoftOneInvoice.CASHLINE()
                                                   {
                                                       LINENUM = item += 1,
                                                       TRDR = int.Parse(FinTbl.Rows[0]["BOID"].ToString()),
                                                       LINEVAL = decimal.Parse(row2["VALUE"].ToString())
                                                   });
                                                   break;
                                               default:
                                                   break;
                                           }
                                       }
                                       clsInvoice.DATA = DataGroup;
                                       // An empty resource path sends the POST to whatever base
                                       // address clientLogin was built with.
                                       RestRequest RequestInvoice = new RestRequest("", Method.POST);
                                       // The anonymous object controls the JSON property names and
                                       // sends only the header list and the cash lines under data.
                                       RequestInvoice.AddJsonBody(new { clientID = clsInvoice.CLIENTID, appId = clsInvoice.APPID, service = clsInvoice.SERVICE, OBJECT = clsInvoice.OBJECT, form = clsInvoice.FORM, data = new { CFNCUSDOC = clsInvoice.DATA.CFNCUSDOC, CASHLINES = clsInvoice.DATA.CASHLINES } });
                                       var resp1 = clientLogin.Execute(RequestInvoice);
                                       var rawResponse = resp1.Content;
                                       // The body is decoded from the raw response bytes as
                                       // Windows-1253 before it is deserialized.
                                       var content = Encoding.GetEncoding("windows-1253").GetString(resp1.RawBytes);
                                       Response myDeserializedClass = JsonConvert.DeserializeObject<Response>(content);
                                       // When deserialization yields null, nothing is written or
                                       // logged. The header keeps Sent=0 and is picked up again on
                                       // the next run.
                                       if (myDeserializedClass != null)
                                       {
                                           // A non-empty id is treated as acceptance. It is stored
                                           // as the header's BOID, and SENT=1 keeps the header out
                                           // of the selection on later runs.
                                           if (!string.IsNullOrEmpty(myDeserializedClass.id))
                                           {
                                               using (SqlConnection sqmloc = new Connection().MobileConnection())
                                               {
                                                   using (SqlCommand cmduphdoc = new SqlCommand())
                                                   {
                                                       cmduphdoc.Connection = sqmloc;
                                                       cmduphdoc.CommandText = "Update HDOC set SENT=1,BOID=@BOID where ID=@ID;";
                                                       cmduphdoc.Parameters.Add(new SqlParameter("@ID", row["ID"]));
                                                       cmduphdoc.Parameters.Add(new SqlParameter("@BOID", myDeserializedClass.id));
                                                       // The update is run through the adapter's Fill,
                                                       // which opens the connection, executes the statement
                                                       // and closes the connection again.
                                                       using (SqlDataAdapter adpuphdoc = new SqlDataAdapter(cmduphdoc))
                                                       {
                                                           DataTable tbluphdoc = new DataTable();
                                                           adpuphdoc.Fill(tbluphdoc);
                                                       }
                                                   }
                                               }
                                           }
                                           else
                                           {
                                               // The remote error text is logged together with the
                                               // document ID. The header stays unsent, so it is
                                               // retried on the next run.
                                               SetError.NewError("SyncFinInvoice1", $"{myDeserializedClass.Error}\nDOCID: {row["ID"]?.ToString()}", $"{myDeserializedClass.Error}\nDOCID: {row["ID"]?.ToString()}");
                                           }
                                       }
                                   }
                                   catch (Exception x)
                                   {
                                       System.Console.WriteLine(x);
                                       // Logs the full exception with the document ID under its
                                       // own tag, then the loop continues with the next header.
                                       SetError.NewError("SyncFinInvoice2", $"{x}\nDOCID: {row["ID"]?.ToString()}", $"{x.Message}");
                                   }
                               }
                           }
                           catch (Exception ex)
                           {
                               System.Console.WriteLine(ex);
                               // Reached when reading the headers fails, which ends the whole run
                               // for this call.
                               SetError.NewError("SyncFinInvoice3", ex, ex.Message);
                           }
                       });
                    // The inner task catches its own exceptions, so this line runs after every
                    // completed background pass and lets the next call start work.
                    isFinInvoiceBusy = false;
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
                SetError.NewError("SyncFinInvoice4", ex, ex.Message);
                // Clears the flag in case anything escapes outside the task, so later calls are
                // not locked out.
                isFinInvoiceBusy = false;
            }
        }

        /// <summary>
        /// Follows the same guarded background pattern as SyncFinInvoice, but with its own
        /// isWareHouseBalanceBusy flag, which is cleared inside the task body.
        /// </summary>
        public static async void SyncItemWarehouse()
        {

            try
            {
                if (!isWareHouseBalanceBusy)
                {
                    isWareHouseBalanceBusy = true;
                    await Task.Run(() =>
                    {
                        try
                        {
                            // ID is the mobile item key and BOID is the matching back-office item
                            // key. Both are used when writing the balance rows.
                            DataTable ItemDataTable = new DataTable();
                            List<WarehouseBalance> WareHouseBalances = new List<WarehouseBalance>();
                            using (SqlConnection sqmloc = new Connection().MobileConnection())
                            {
                                SqlCommand cmd = new SqlCommand();
                                cmd.Connection = sqmloc;
                                cmd.CommandText = "Select ID,BOID from STO";
                                using (SqlDataAdapter adp = new SqlDataAdapter(cmd))
                                {
                                    adp.Fill(ItemDataTable);
                                }
                            }
                            // Items are processed one at a time. For each item, balances are
                            // gathered first and then written to the mobile database.
                            foreach (DataRow dr in ItemDataTable.Rows)
                            {
                                // Declared per item; its value is set for each warehouse below
                                // from whether a balance row already exists.
                                bool CanUpdate = false;
                                try
                                {
                                    // The active warehouse list is read again for every item,
                                    // ordered by code. That order decides which warehouse number
                                    // is stored on insert.
                                    DataTable WearehouseDataTable = new DataTable();
                                    using (SqlConnection sqmloc = new Connection().MobileConnection())
                                    {
                                        using (SqlCommand cmd = new SqlCommand
                                        {
                                            Connection = sqmloc,
                                            CommandText = "Select ID,NOTES as DESCRIPTION,BOID from WAR where active=1 order by code"
                                        })
                                        {
                                            using (SqlDataAdapter adp = new SqlDataAdapter(cmd))
                                            {
                                                adp.Fill(WearehouseDataTable);
                                            }
                                        }
                                    }
                                    using (SqlConnection sqlboCon = new Connection().BackOfficeConnection())
                                    {
                                        // The first row of the Galaxy table supplies the company
                                        // ID passed to the balance function.
                                        DataTable galaxy = ReadXml.Galaxy;
                                        // Cleared for each item so the writes below cover only
                                        // this item's warehouses. If an exception is thrown
                                        // partway through the warehouses, the balances gathered
                                        // before it are still written.
                                        WareHouseBalances.Clear();
                                        foreach (DataRow item in WearehouseDataTable.Rows)
                                        {
                                            using (SqlCommand cmdstockbalancelgrp = new SqlCommand
                                            {
                                                Connection = sqlboCon,
                                                CommandText = " select [dbo].[z_org_GETITEM_balance_site](@ItemID,@CompID,@WarID,GetDate()); "
                                            })
                                            {
                                                // Calls the scalar balance function with the item's
                                                // back-office ID, the company ID, the warehouse's
                                                // back-office ID and the server's current time.
                                                cmdstockbalancelgrp.Parameters.Add(new SqlParameter("@ItemID", dr["BOID"].ToString()));
                                                cmdstockbalancelgrp.Parameters.Add(new SqlParameter("@CompID", galaxy.Rows[0]["CompanyID"].ToString()));
                                                cmdstockbalancelgrp.Parameters.Add(new SqlParameter("@WarID", item["BOID"].ToString()));
                                                SqlDataAdapter adpstockbalance = new SqlDataAdapter(cmdstockbalancelgrp);
                                                DataTable dtstockbalance = new DataTable();
                                                adpstockbalance.Fill(dtstockbalance);
                                                // Stores the mobile warehouse ID, its NOTES text as
                                                // the name, and the first cell of the function
                                                // result parsed as a double.
                                                WareHouseBalances.Add(new WarehouseBalance
                                                {
                                                    ID = item["ID"].ToString(),
                                                    Warehouse = item["DESCRIPTION"].ToString(),
                                                    Balance = double.Parse(dtstockbalance.Rows[0][0].ToString())
                                                });
                                            }
                                        }
                                    }
                                }
                                catch (Exception exception)
                                {
                                    // A failure while gathering balances is logged and printed.
                                    // Processing then carries on to the writing step and the next
                                    // item.
                                    string comment = "SyncWarehouseStock";
                                    string longd = $"{exception}";
                                    SetError.NewError(comment, longd + "", exception.Message);

                                    System.Console.WriteLine(exception.Message);
                                    System.Console.WriteLine(exception.StackTrace);
                                }

                                // Nothing is written for an item with no gathered balances.
                                if (WareHouseBalances.Count > 0)
                                {
                                    // warehousenumber is the 1-based position in the list, so the
                                    // first active warehouse by code gets 1 and the second gets 2.
                                    // It is stored only when a new row is inserted.
                                    int warehousenumber = 0;
                                    foreach (var item in WareHouseBalances)
                                    {
                                        warehousenumber += 1;
                                        DataTable dwareitems = new DataTable();
                                        using (SqlConnection sqmloc = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmdwareitems = new SqlCommand
                                            {
                                                Connection = sqmloc,
                                                CommandText = "Select ID AS MBWAREITEMID from MBWarehouseBalance Where STOID=@STOID And WARID=@WARID"
                                            };
                                            // A blank ID is sent as DBNull. In SQL an equality
                                            // test against NULL matches no row, so that case falls
                                            // through to the insert.
                                            cmdwareitems.Parameters.Add(new SqlParameter("@STOID", !string.IsNullOrWhiteSpace(dr["ID"].ToString()) ? (object)dr["ID"].ToString() : DBNull.Value));
                                            cmdwareitems.Parameters.Add(new SqlParameter("@WARID", !string.IsNullOrWhiteSpace(item.ID) ? (object)item.ID : DBNull.Value));
                                            using (SqlDataAdapter adpwareitems = new SqlDataAdapter(cmdwareitems))
                                            {
                                                adpwareitems.Fill(dwareitems);
                                            }
                                        }
                                        // An existing row for this item and warehouse is updated;
                                        // otherwise a new row is inserted.
                                        CanUpdate = dwareitems.Rows.Count > 0 ? true : false;
                                        if (CanUpdate)
                                        {
                                            using (SqlConnection sqmloc = new Connection().MobileConnection())
                                            {
                                                // The update rewrites only the warehouse name and
                                                // balance. The stored BOID and WAREHOUSENUMBER of an
                                                // existing row are left unchanged.
                                                SqlCommand cmdupitem = new SqlCommand
                                                {
                                                    Connection = sqmloc,
                                                    CommandText = "UPDATE MBWarehouseBalance SET " +
                                                        "[WAREHOUSE] = " +
                                                        "@WAREHOUSE" +
                                                        ", [BALANCE] = " +
                                                        "@BALANCE " +
                                                        "WHERE [STOID] = " +
                                                        "@STOID " +
                                                        "AND [WARID] = " +
                                                        "@WARID;"
                                                };
                                                cmdupitem.Parameters.Add(new SqlParameter("@STOID", !string.IsNullOrWhiteSpace(dr["ID"].ToString()) ? (object)dr["ID"].ToString() : DBNull.Value));
                                                cmdupitem.Parameters.Add(new SqlParameter("@WAREHOUSE", !string.IsNullOrWhiteSpace(item.Warehouse) ? (object)item.Warehouse : DBNull.Value));
                                                cmdupitem.Parameters.Add(new SqlParameter("@BALANCE", item.Balance));
                                                cmdupitem.Parameters.Add(new SqlParameter("@WARID", item.ID));
                                                // ExecuteNonQuery needs an open connection, unlike
                                                // the adapter Fill used for the reads, so the
                                                // connection is opened and closed explicitly here.
                                                sqmloc.Open();
                                                cmdupitem.ExecuteNonQuery();
                                                sqmloc.Close();
                                            }
                                        }
                                        else
                                        {
                                            using (SqlConnection sqmloc = new Connection().MobileConnection())
                                            {
                                                // NEWID() generates the row key on the server, and
                                                // BOID holds the item's back-office ID.
                                                SqlCommand cmdinsertItem = new SqlCommand
                                                {
                                                    Connection = sqmloc,
                                                    CommandText = "INSERT INTO MBWarehouseBalance " +
                                                        "(ID,STOID,WAREHOUSE,BALANCE,BOID,WAREHOUSENUMBER,WARID) " +
                                                        "VALUES " +
                                                        "(NEWID(),@STOID," +
                                                        " @WAREHOUSE, " +
                                                        "@BALANCE, " +
                                                        "@BOID, " +
                                                        "@WAREHOUSENUMBER ," +
                                                        "@WARID);"
                                                };
                                                cmdinsertItem.Parameters.Add(new SqlParameter("@STOID", !string.IsNullOrWhiteSpace(dr["ID"].ToString()) ? (object)dr["ID"].ToString() : DBNull.Value));
                                                cmdinsertItem.Parameters.Add(new SqlParameter("@WAREHOUSE", !string.IsNullOrWhiteSpace(item.Warehouse) ? (object)item.Warehouse : DBNull.Value));
                                                cmdinsertItem.Parameters.Add(new SqlParameter("@BALANCE", item.Balance));
                                                cmdinsertItem.Parameters.Add(new SqlParameter("@WAREHOUSENUMBER", warehousenumber));
                                                cmdinsertItem.Parameters.Add(new SqlParameter("@BOID", !string.IsNullOrWhiteSpace(dr["BOID"].ToString()) ? (object)dr["BOID"].ToString() : DBNull.Value));
                                                cmdinsertItem.Parameters.Add(new SqlParameter("@WARID", !string.IsNullOrWhiteSpace(item.ID) ? (object)item.ID : DBNull.Value));
                                                sqmloc.Open();
                                                cmdinsertItem.ExecuteNonQuery();
                                                sqmloc.Close();
                                            }
                                        }
                                    }
                                }
                            }
                            // Cleared on normal completion inside the task, so the next call can
                            // start a new pass.
                            isWareHouseBalanceBusy = false;
                        }
                        catch (Exception ex)
                        {
                            System.Console.WriteLine(ex);
                            SetError.NewError("SyncItemWares", ex, ex.Message);
                            // Reached when reading the item list fails, or on any error not caught
                            // per item. The flag is cleared so later calls are not blocked.
                            isWareHouseBalanceBusy = false;
                        }
                    });


                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
                SetError.NewError("SyncItemWares2", ex, ex.Message);
                // Clears the flag if anything escapes outside the task, so later calls are not
                // locked out.
                isWareHouseBalanceBusy = false;
            }
        }
    }
}
