/*
 * Copies unsent invoice documents from the mobile database into the back office as financial
 * entries, one remote posting per document. SyncFinInvoice reads the pending headers and all their
 * non-deleted lines into one DataSet, then works through each header on its own. For each header
 * it looks up back-office IDs, builds the entry's header, trade-entry and line rows, and may post
 * a bill first. It then posts the entry and marks the document sent only if the posting returns no
 * error text. CheckGalaxyConnection opens a remote client and calls Check on it, logging any
 * failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using TalriRel.Connections;
using TalriRel.Settings;
using DalreTix.Sand.RemoteExt;

namespace TalriRel.Functions
{
    internal partial class GalaxySynchronisation
    {
        /// <summary>
        /// Runs as async void, so callers cannot await it and a new call returns at once.
        /// isFinInvoiceBusy makes a call skip all work while an earlier run has not yet cleared it.
        /// All database and remote work runs inside Task.Run. The flag is cleared after that task
        /// ends, or in the outer catch.
        /// </summary>
        public static async void SyncFinInvoice()
        {
            try
            {
                // Skips the whole run while an earlier run still has the flag set.
                if (!isFinInvoiceBusy)
                {
                    isFinInvoiceBusy = true;
                    await Task.Run(() =>
                    {
                        try
                        {
                            // Holds two tables: DOC for pending headers and DOD for their lines.
                            // Both are read before any remote call is made.
                            DataSet dsDOCandDOD = new DataSet();
                            // The connection is never opened by hand. SqlDataAdapter.Fill opens a
                            // closed connection for each fill and closes it again.
                            using (SqlConnection con = new Connection().MobileConnection())
                            {
                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = con;
                                    // Picks headers with Sent=0 whose document type has
                                    // SyncToBo=1. The inner joins drop any header that lacks a
                                    // customer, salesman, branch, document type, address or
                                    // series. They also drop one with no LinkDeviceBOSer row for
                                    // its series and device. The joins add the back-office IDs and
                                    // the cash, check and card account IDs that later steps read
                                    // by column alias.
                                    cmd.CommandText = "Select d.*, do.BOID as DotBOID , c.BOID as CustBOID,s.BOID as SlmBOID, b.BOID as BraBOID, se.BOID as SerBOID, s.Code +' - '+ s.Name as SLMNAME, a.email as EMAIL, lnk.FAccIDCash as CashAcc, lnk.FAccIDCheck as CheckAcc,   lnk.FAccIDCard as CardAcc From HDOC d inner join CUS c on d.CUSID=c.ID inner Join SLM s on s.ID=d.SLMID  inner join BRA b on d.BRAID = b.ID  inner join DOT do on do.ID=d.DOTID inner join adr a on a.id=d.adrid inner join SER se on d.SERID=se.ID inner join LinkDeviceBOSer lnk on d.SERID = lnk.SERID and lnk.MOBID=d.MOBID where Sent=0 and do.SyncToBo=1;";

                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                    {
                                        DataTable Doc = new DataTable();
                                        Doc.TableName = "DOC";
                                        da.Fill(Doc);
                                        // Sets ID as the key of the DOC table. A duplicate ID from
                                        // the query would make this fail and end the whole run.
                                        Doc.PrimaryKey = new DataColumn[]
                                            { Doc.Columns["ID"] };
                                        dsDOCandDOD.Tables.Add(Doc);
                                    }
                                }
                                // One DOD table is shared by every header's fill. Fill appends
                                // rows, so after the loop it holds the lines of all pending
                                // documents together.
                                DataTable Dod = new DataTable();
                                foreach (DataRow drDoc in dsDOCandDOD.Tables["DOC"].Rows)
                                {
                                    using (SqlCommand cmdDOD = new SqlCommand())
                                    {
                                        cmdDOD.Connection = con;
                                        // Only lines with deleted=0 are read, so deleted lines
                                        // never become financial entry lines.
                                        cmdDOD.CommandText = "select d.* from HDOD as d  Where HDOCID=@HDOCID and deleted=0";
                                        cmdDOD.Parameters.Add(new SqlParameter("@HDOCID", drDoc["ID"]));
                                        using (SqlDataAdapter da = new SqlDataAdapter(cmdDOD))
                                        {
                                            Dod.TableName = "DOD";
                                            da.Fill(Dod);
                                        }
                                    }
                                }
                                // The key is set only after all fills are done. A line ID repeated
                                // across documents would make this throw and stop the run.
                                Dod.PrimaryKey = new DataColumn[] { Dod.Columns["ID"] };
                                dsDOCandDOD.Tables.Add(Dod);
                            }
                            DataTable Doc1 = new DataTable();
                            DataTable Dod1 = new DataTable();
                            Doc1 = dsDOCandDOD.Tables["DOC"];
                            Dod1 = dsDOCandDOD.Tables["DOD"];
                            // Each document has its own try block, so one failing document is
                            // logged and the loop moves on to the next.
                            foreach (DataRow drDoc in Doc1.Rows)
                            {
                                try
                                {
                                    // A new remote client is created from the channel cookie for
                                    // each document and disposed when that document is done.
                                    using (DalreTix.Sand.RemoteExt.lormetroClient lormetro = DalreTix.Sand.RemoteExt.lormetroClient.GetInstance(DalreTix.Sand.RemoteExt.lormetroClient.GetCookie(new Connection().InitSLChannel())))
                                    {
                                        // Check is called before any other call on the client. If
                                        // it throws, the document is skipped through the catch
                                        // below.
                                        lormetro.Check();

                                        #region New Master Entity
                                        // newGUID becomes the financial entry ID and newGuid the
                                        // trade entry ID. The two names differ only in letter
                                        // case, so mixing them up would link the lines to the
                                        // wrong parent.
                                        string newGUID = Guid.NewGuid().ToString();
                                        string newGuid = Guid.NewGuid().ToString();
                                        string TSSCID = String.Empty;
                                        string TSSSID = String.Empty;
                                        DataSet finEntry = new DataSet();
                                        DataSet dsFinEntryType = new DataSet();
                                        DataSet dsCust = new DataSet();
                                        DataTable dtPoapAccBOID = new DataTable();
                                        Console.WriteLine("DotBOID:" + drDoc["DotBOID"].ToString().ToUpper());
                                        using (SqlConnection conBo = new Connection().BackOfficeConnection())
                                        {
                                            using (SqlCommand cmdBo = new SqlCommand())
                                            {
                                                DataTable dtTssc = new DataTable();
                                                cmdBo.Connection = conBo;
                                                // Takes the scenario and step IDs for the document
                                                // type from the row with the highest GXSTEP. If no
                                                // row matches, TSSCID and TSSSID stay empty strings
                                                // and are written that way.
                                                cmdBo.CommandText =
                                                    "select top 1 c.GXID TSSCID, d.GXID TSSSID  " +
                                                    "from GXFINENTRYTYPE a " +
                                                    "inner join GXFETPCOMPPROPERTIES b on a.GXID = b.GXFETPID " +
                                                    "inner join GXTRADESTATESCENARIO c on b.GXTSSCID = c.GXID " +
                                                    "inner join GXTRDSTSCENARIOSTEP d on c.GXID = d.GXTSSCID " +
                                                    "where a.GXID = @ID " +
                                                    "order by GXSTEP desc";
                                                cmdBo.Parameters.Add(new SqlParameter("@ID", drDoc["DotBOID"].ToString().ToUpper()));
                                                using (SqlDataAdapter da = new SqlDataAdapter(cmdBo))
                                                {
                                                    da.Fill(dtTssc);
                                                }
                                                if (dtTssc.Rows.Count > 0)
                                                {
                                                    TSSCID = dtTssc.Rows[0]["TSSCID"].ToString();
                                                    TSSSID = dtTssc.Rows[0]["TSSSID"].ToString();
                                                }
                                            }
                                        }
                                        #endregion
                                        // The document type's back-office ID is upper-cased for
                                        // lookups here. The IDs written into new rows are
                                        // lower-cased instead.
                                        dsFinEntryType = lormetro.DbGetMasterByID("Galaxy.FINENTRYTYPE", drDoc["DotBOID"].ToString().ToUpper());
                                        // The first row of this table supplies CompanyID and
                                        // CurrencyID for every row built below.
                                        DataTable dtComps = ReadXml.Galaxy;

                                        using (SqlConnection conBo = new Connection().BackOfficeConnection())
                                        {
                                            using (SqlCommand cmdBo = new SqlCommand())
                                            {
                                                cmdBo.Connection = conBo;
                                                // Maps the customer's back-office ID to its trader
                                                // ID. If no customer row exists, Rows[0] below
                                                // throws and the document is skipped.
                                                cmdBo.CommandText = "select GXTRDRID from GXCUSTOMER where gxid=@gxid;";
                                                cmdBo.Parameters.Add(new SqlParameter("@gxid", drDoc["CustBOID"].ToString().ToUpper()));
                                                using (SqlDataAdapter da = new SqlDataAdapter(cmdBo))
                                                {
                                                    da.Fill(dtPoapAccBOID);
                                                }
                                            }
                                        }
                                        // The Trader master fetched here must contain gxCustomer
                                        // and gxTrader tables, because the header line reads the
                                        // first row of both.
                                        dsCust = lormetro.DbGetMasterByID("Galaxy.Trader", dtPoapAccBOID.Rows[0][0].ToString().ToUpper());

                                        finEntry = lormetro.DbNewMaster("Galaxy.FinEntry");
                                        // The row is created from the first table of the new
                                        // master but added to gxFinEntry. Those must be the same
                                        // table.
                                        var dNewRow = finEntry.Tables[0].NewRow();
                                        dNewRow["gxID"] = newGUID;
                                        dNewRow["gxTentID"] = newGuid;
                                        dNewRow["gxFETPID"] = dsFinEntryType.Tables["gxFinEntryType"].Rows[0]["gxID"].ToString().ToLower();
                                        dNewRow["GXCURRIDTRANS"] = dtComps.Rows[0]["CurrencyID"].ToString().ToLower();
                                        finEntry.Tables["gxFinEntry"].Rows.Add(dNewRow);

                                        // Data Trade Entrys
                                        dNewRow = finEntry.Tables["gxTradeEntry"].NewRow();
                                        dNewRow["gxID"] = newGuid.ToLower();
                                        dNewRow["gxTradeDate"] = drDoc["CDATE"];
                                        // Empty notes are stored as DBNull rather than as an empty
                                        // string.
                                        dNewRow["gxComments"] = string.IsNullOrEmpty(drDoc["NOTES"].ToString()) ? DBNull.Value : drDoc["NOTES"];
                                        dNewRow["GXCOMPID"] = dtComps.Rows[0]["CompanyID"].ToString().ToLower();
                                        dNewRow["GXCMPSID"] = drDoc["BraBOID"].ToString().ToLower();
                                        dNewRow["GXTSSCID"] = TSSCID;
                                        dNewRow["GXTSSSID"] = TSSSID;
                                        // Series fields are filled only when the joined series has
                                        // a back-office ID. Otherwise they keep whatever the new
                                        // master gives them.
                                        if (!string.IsNullOrEmpty(drDoc["SerBOID"].ToString()))
                                        {
                                            dNewRow["GXDNUMID"] = drDoc["SerBOID"].ToString().ToLower();
                                            dNewRow["GXTRADENUM"] = drDoc["SERNUMBER"];
                                        }
                                        // Keeps a link back to the source document. For a document
                                        // with ID 42 this holds "HDOCID: 42".
                                        dNewRow["gxStringField7"] = "HDOCID: " + drDoc["ID"];

                                        finEntry.Tables["gxTradeEntry"].Rows.Add(dNewRow);

                                        // Scans the shared line table and keeps only the lines
                                        // whose HDOCID equals this header's ID. Equals compares
                                        // the boxed values, so both columns must give the same
                                        // .NET type.
                                        foreach (DataRow drDod in Dod1.Rows)
                                        {
                                            if (drDod["HDOCID"].Equals(drDoc["ID"]))
                                            {
                                                DataTable Finacc = new DataTable();
                                                string FINID;
                                                using (SqlConnection con = new Connection().MobileConnection())
                                                {
                                                    SqlCommand cmd = new SqlCommand
                                                    {
                                                        Connection = con,
                                                        CommandText = "Select Type, BOID From MBFinAccount Where ID=@ID;"
                                                    };
                                                    // The line's Type picks which account column of the
                                                    // header to look up. 0 uses cash, 1 and 2 use check,
                                                    // and 3 uses card. Any other value adds no @ID
                                                    // parameter, so the query fails and the document is
                                                    // skipped.
                                                    FINID = drDod["Type"].ToString();
                                                    switch (FINID)
                                                    {
                                                        case "0":
                                                            cmd.Parameters.Add(new SqlParameter("@ID", drDoc["CashAcc"]));
                                                            break;
                                                        case "1":
                                                            cmd.Parameters.Add(new SqlParameter("@ID", drDoc["CheckAcc"]));
                                                            break;
                                                        case "2":
                                                            cmd.Parameters.Add(new SqlParameter("@ID", drDoc["CheckAcc"]));
                                                            break;
                                                        case "3":
                                                            cmd.Parameters.Add(new SqlParameter("@ID", drDoc["CardAcc"]));
                                                            break;
                                                    }
                                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                                    {
                                                        // If no account matches, Finacc has no rows and
                                                        // Rows[0] below throws, which skips the document.
                                                        da.Fill(Finacc);
                                                    }
                                                }

                                                string BILLNEWID = Guid.NewGuid().ToString();
                                                dNewRow = finEntry.Tables["gxFinEntryLines"].NewRow();
                                                dNewRow["gxID"] = BILLNEWID;
                                                // The line number comes from the line's position in
                                                // the shared table of all documents, not within this
                                                // document. If the first document has 2 lines, the
                                                // second document's 3 lines get numbers 3, 4 and 5.
                                                dNewRow["gxLineNum"] = Dod1.Rows.IndexOf(drDod) + 1;
                                                dNewRow["gxIsHeader"] = 0;
                                                dNewRow["gxHeaderEntity"] = 2;
                                                dNewRow["GXCOMPID"] = dtComps.Rows[0]["CompanyID"].ToString().ToLower();
                                                dNewRow["GXCMPSID"] = drDoc["BraBOID"].ToString().ToLower();
                                                dNewRow["gxFuAcID"] = Finacc.Rows[0]["BOID"].ToString().ToLower();
                                                // This switch uses the Type of the MBFinAccount row,
                                                // not the document line's Type. 1, 2 and 4 give
                                                // entity types 5, 6 and 8. 5 creates a bill and
                                                // gives 9. Any other value sets no entity type here.
                                                FINID = Finacc.Rows[0]["Type"].ToString();
                                                switch (FINID)
                                                {
                                                    case "1":
                                                        Console.WriteLine("Entity Type = 5");
                                                        dNewRow["gxEntityType"] = 5;
                                                        break;
                                                    case "2":
                                                        Console.WriteLine("Entity Type = 6");
                                                        dNewRow["gxEntityType"] = 6;
                                                        break;
                                                    case "4":
                                                        Console.WriteLine("Entity Type = 8");
                                                        dNewRow["gxEntityType"] = 8;
                                                        break;
                                                    case "5":
                                                        // For bill accounts, a separate Bill master is built
                                                        // and posted before the financial entry itself is
                                                        // posted. The entry line then points to it through
                                                        // gxBillID.
                                                        string newBILLID = Guid.NewGuid().ToString();
                                                        DataSet billNew = new DataSet();
                                                        billNew = lormetro.DbNewMaster("Galaxy.Bill");
                                                        // Writes the new master's table names to the
                                                        // console, which shows the name gxBill is looked up
                                                        // under below.
                                                        foreach (System.Data.DataTable item in billNew.Tables)
                                                            Console.WriteLine(item.TableName);
                                                        var dNewRow1 = billNew.Tables["gxBill"].NewRow();
                                                        dNewRow1["GXID"] = newBILLID;
                                                        dNewRow1["GXCOMPID"] = dtComps.Rows[0]["CompanyID"].ToString().ToLower();
                                                        dNewRow1["GXCMPSID"] = drDoc["BraBOID"].ToString().ToLower();
                                                        dNewRow1["GXBANKID"] = getBOID("MBBank", drDod["BANKID"]);
                                                        dNewRow1["GXBILLCATID"] = 1;
                                                        dNewRow1["GXNUM"] = drDod["NUMBER"];
                                                        // The issue date is today's date as a yyyy-MM-dd
                                                        // string. The due date is copied from the line.
                                                        dNewRow1["GXISSDATE"] = DateTime.Now.ToString("yyyy-MM-dd");
                                                        dNewRow1["GXDUEDATE"] = drDod["EXDATE"];
                                                        // ToString and double.Parse both use the current
                                                        // culture, so the line value reads back the same on
                                                        // any one machine.
                                                        dNewRow1["GXFACEVALUE"] = double.Parse(drDod["VALUE"].ToString());
                                                        dNewRow1["GXCURRID"] = dtComps.Rows[0]["CurrencyID"].ToString().ToLower();

                                                        // A fixed ID is written to GXBKINID for line Type 1
                                                        // or 2. Any other line Type leaves that field as the
                                                        // new master set it.
                                                        switch (drDod["Type"].ToString())
                                                        {
                                                            case "1":
                                                                dNewRow1["GXBKINID"] = "6BA7011B-E374-4C68-937A-8A9500FD44DA".ToLower();
                                                                break;
                                                            case "2":
                                                                dNewRow1["GXBKINID"] = "F4525232-E4E7-4B30-ACB2-393C80EC2467".ToLower();
                                                                break;
                                                        }

                                                        billNew.Tables["gxBill"].Rows.Add(dNewRow1);
                                                        // The remote FixDefaultValues operation returns a
                                                        // new DataSet, and that result replaces billNew
                                                        // before posting.
                                                        billNew = (System.Data.DataSet)lormetro.ExecuteOperation("Galaxy:RemoteExtConnectivity", "FixDefaultValues", new object[] { billNew });
                                                        lormetro.DbPostMaster(billNew);

                                                        Console.WriteLine("Entity Type = 9");
                                                        dNewRow["gxEntityType"] = 9;
                                                        dNewRow["gxBillID"] = newBILLID;
                                                        break;
                                                }
                                                // Every entry line points to both the trade entry
                                                // and the financial entry. It uses the company
                                                // currency for both sides with an exchange rate of
                                                // 1.
                                                dNewRow["gxTentID"] = newGuid;
                                                dNewRow["gxFentID"] = newGUID;
                                                dNewRow["GXCURRIDTRAN"] = dtComps.Rows[0]["CurrencyID"].ToString().ToLower();
                                                dNewRow["GXCURRIDENTITY"] = dtComps.Rows[0]["CurrencyID"].ToString().ToLower();
                                                dNewRow["gxExrate"] = 1;
                                                dNewRow["gxTrnValue"] = double.Parse(drDod["VALUE"].ToString());

                                                finEntry.Tables["gxFinEntryLines"].Rows.Add(dNewRow);
                                            }
                                        }
                                        string CUSTOMERNEWID = Guid.NewGuid().ToString();
                                        // Adds the customer header line after all account lines.
                                        // It uses line number -1, header flags 1 and entity type
                                        // 1, and its value is the document's TVALUE.
                                        dNewRow = finEntry.Tables["gxFinEntryLines"].NewRow();
                                        dNewRow["gxID"] = CUSTOMERNEWID;
                                        dNewRow["gxLineNum"] = -1;
                                        dNewRow["gxIsHeader"] = 1;
                                        dNewRow["gxHeaderEntity"] = 1;
                                        dNewRow["gxEntityType"] = 1;
                                        dNewRow["gxTentID"] = newGuid;
                                        dNewRow["gxFentID"] = newGUID;
                                        dNewRow["GXCOMPID"] = dtComps.Rows[0]["CompanyID"].ToString().ToLower();
                                        dNewRow["GXCMPSID"] = drDoc["BraBOID"].ToString().ToLower();
                                        // Both IDs come from the first rows of the Trader master
                                        // fetched earlier. A master missing either table makes
                                        // this throw and skips the document.
                                        dNewRow["gxCustID"] = dsCust.Tables["gxCustomer"].Rows[0]["gxID"].ToString().ToLower();
                                        dNewRow["gxTrdrID"] = dsCust.Tables["gxTrader"].Rows[0]["gxID"].ToString().ToLower();
                                        dNewRow["GXCURRIDTRAN"] = dtComps.Rows[0]["CurrencyID"].ToString().ToLower();
                                        dNewRow["GXCURRIDENTITY"] = dtComps.Rows[0]["CurrencyID"].ToString().ToLower();
                                        dNewRow["gxExrate"] = 1;
                                        dNewRow["gxTrnValue"] = double.Parse(drDoc["TVALUE"].ToString());

                                        finEntry.Tables["gxFinEntryLines"].Rows.Add(dNewRow);

                                        // Fills default values remotely on the whole entry before
                                        // posting. The returned DataSet replaces the one that was
                                        // built.
                                        finEntry = (System.Data.DataSet)lormetro.ExecuteOperation("Galaxy:RemoteExtConnectivity", "FixDefaultValues", new object[] { finEntry });


                                        // The list holds 0 and 5 and is passed unchanged to
                                        // PostFinEntry together with true.
                                        List<int> PoapBlocks = new List<int>();
                                        PoapBlocks.Add(0);
                                        PoapBlocks.Add(5);
                                        Console.WriteLine("finEntryTables= " + finEntry.Tables.Count.ToString());
                                        // The result is an object array. Item 0 holds error text,
                                        // which is empty on success, and item 1 holds the saved
                                        // DataSet.
                                        object[] finentryRet = (object[])lormetro.ExecuteOperation("Galaxy:RemoteExtConnectivity", "PostFinEntry", new object[] { finEntry, PoapBlocks, true });
                                        string ret = finentryRet[0].ToString();
                                        System.Data.DataSet finEntrySaved = (System.Data.DataSet)finentryRet[1];
                                        Console.WriteLine("Τέλος");
                                        Console.WriteLine(ret.Length);

                                        // Non-empty error text is logged with the document ID, and
                                        // the document is left with Sent=0 so a later run tries it
                                        // again.
                                        if (ret.Length > 0)
                                        {
                                            Console.WriteLine(ret);
                                            SetError.NewError("SyncFinInvoice1", ret + "\nDOCID: " + drDoc["ID"], ret + "\nDOCID: " + drDoc["ID"]);
                                        }
                                        else
                                        {
                                            using (SqlConnection con = new Connection().MobileConnection())
                                            {
                                                using (SqlCommand cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = con;
                                                    // On success the document is marked sent and given
                                                    // the new financial entry ID. This stops the header
                                                    // query from picking it up again.
                                                    cmd.CommandText = "Update HDOC set SENT=1,BOID=@BOID where ID=@ID;";
                                                    cmd.Parameters.Add(new SqlParameter("@ID", drDoc["ID"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOID", newGUID));

                                                    using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                                    {
                                                        DataTable dtUpdate = new DataTable();
                                                        // Fill runs the UPDATE statement. The table it fills
                                                        // is only a placeholder result and is not read.
                                                        da.Fill(dtUpdate);
                                                    }
                                                }
                                            }
                                        }
                                    }//using slSand
                                }
                                catch (Exception ex)
                                {
                                    // Any failure for this document is logged with its ID. The
                                    // loop then goes on to the next document, and this one stays
                                    // unsent.
                                    Console.WriteLine(ex);
                                    SetError.NewError("SyncFinInvoice2", ex + "\nDOCID: " + drDoc["ID"], ex.Message);
                                    continue;
                                }
                            }
                        }
                        catch (Exception ex) { Console.WriteLine(ex); SetError.NewError("SyncFinInvoice3", ex, ex.Message); }
                    });
                    // Clears the flag once the background task has finished, whether documents
                    // succeeded or not. This lets the next call start a new run.
                    isFinInvoiceBusy = false;
                }
            }
            catch (Exception ex)
            {
                // Catches failures raised outside the background task and clears the flag so later
                // calls are not blocked.
                Console.WriteLine(ex);
                SetError.NewError("SyncFinInvoice4", ex, ex.Message);
                isFinInvoiceBusy = false;
            }
        }
        /// <summary>
        /// Runs on a background task and is also async void, so callers cannot await it. It opens a
        /// remote client in the same way as the sync, calls Check, and disposes the client.
        /// Failures are logged but not thrown back to the caller.
        /// </summary>
        public static async void CheckGalaxyConnection()
        {
            await Task.Run(() =>
            {
                try
                {
                    using (DalreTix.Sand.RemoteExt.lormetroClient lormetro = DalreTix.Sand.RemoteExt.lormetroClient.GetInstance(DalreTix.Sand.RemoteExt.lormetroClient.GetCookie(new Connection().InitSLChannel())))
                    {
                        lormetro.Check();
                    }
                }
                catch (Exception ex) { Console.WriteLine(ex); SetError.NewError("CheckGalaxyConnection", ex, ex.Message); }
            });
        }
    }
}
