/*
 * Sends mobile sales documents into the back-office Oracle database in one background pass,
 * guarded by a static busy flag. It sets Active to 1 for the user named in the SENConnection
 * settings and loads unsent headers from the mobile SQL Server view. For each document it fills in
 * a missing series, zeroes line discounts under trade policy, and replaces kit lines with their
 * component lines. It then hands header, lines and surcharges as one DataSet to SelreRa's
 * SendDocuments. A nonzero returned id drives the follow-up writes: an EBS row from docaade, the
 * mobile DOC's SENT flag and code, and, for listed document types, updates to a linked document in
 * both databases. The user's Active value read at the start is written back in a finally block.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalriRel.Connections;
using TalriRel.Settings;
using RestSharp;
using SelreRa;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Linq;
using System.Net.Mail;
using System.Net.Security;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Contexts;
using System.Security.Policy;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;

namespace TalriRel.Functions
{
    partial class SENSynchronisation
    {
        /// <summary>
        /// This is a fire-and-forget entry point. Being async void, callers cannot await it or see
        /// its exceptions, so each failure is logged through SetError.NewError under a tag naming
        /// where it happened, and the busy flag is cleared on each way out of the worker.
        /// </summary>
        public static async void SyncComInvoice()
        {
            try
            {
                // A call made while a pass is still running returns at once and does no work. The
                // flag is set before the worker starts and is cleared at the end of the worker or
                // in one of the catch blocks, so a failed pass does not block later ones.
                if (!isComInvoiceBusy)
                {
                    isComInvoiceBusy = true;
                    // All database work runs on a thread-pool thread. The lambda catches its own
                    // exceptions, so the outer catch only sees a failure of Task.Run itself.
                    await Task.Run(() =>
                    {
                        try
                        {
                            DataTable DOCT = new DataTable();
                            // Only the first row of the SENConnection settings table is used. Its
                            // Username names the back-office user whose Active flag is toggled,
                            // and Username and Password are also passed to SendDocuments.
                            DataRow Request = ReadXml.Connection.Tables["SENConnection"].Rows[0];
                            // Holds the user's Active value from before this pass, so the finally
                            // block can write it back.
                            int isActive = 0;
                            using (var mdbconnection = new Connection().BackOfficeOraConnection())
                            {
                                //Gets Active property from username
                                var getCommand = new Oracle.ManagedDataAccess.Client.OracleCommand()
                                {
                                    Connection = mdbconnection,
                                    CommandText = "select Active from S01000.secusr  Where Name = :name"
                                };
                                // ODP.NET binds parameters by position unless BindByName is set,
                                // and this method never sets it. The "@name" label therefore does
                                // not have to match ":name", but throughout this method the order
                                // of the Add calls must match the order of the placeholders in the
                                // SQL.
                                getCommand.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@name", Request["Username"].ToString()));
                                mdbconnection.Open();
                                // ExecuteScalar returns null when no secusr row has this name, and
                                // ToString then throws. The exception reaches the outer catch
                                // before Active is changed, so the pass stops without touching the
                                // user.
                                isActive = Int32.Parse(getCommand.ExecuteScalar().ToString());
                                mdbconnection.Close();
                            }

                            // From here Active stays 1 until the finally block restores it. That
                            // finally begins only after the mobile connection below is created, so
                            // an exception in this update or in creating that connection skips the
                            // restore.
                            using (var mdbconnection = new Connection().BackOfficeOraConnection())
                            {
                                //Sets Active property to True
                                var getCommand = new Oracle.ManagedDataAccess.Client.OracleCommand()
                                {
                                    Connection = mdbconnection,
                                    CommandText = "Update S01000.secusr Set Active = 1 Where Name = :name"
                                };
                                getCommand.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@name", Request["Username"].ToString()));
                                mdbconnection.Open();
                                getCommand.ExecuteNonQuery();
                                mdbconnection.Close();

                            }
                            // The mobile connection is left closed. SqlDataAdapter.Fill opens and
                            // closes a closed connection by itself, and the ExecuteScalar and
                            // ExecuteNonQuery calls below open and close it explicitly, which only
                            // works because it is closed between steps.
                            using (SqlConnection mdbconnection = new Connection().MobileConnection())
                            {
                                try
                                {
                                using (SqlCommand selectCommand = new SqlCommand())
                                {
                                    //Τιμολόγηση
                                    selectCommand.Connection = mdbconnection;
                                    // Only types 0 and 3 are picked up. The aliases add further
                                    // columns next to the view's own: CUSBOID and DOSBOID copy the
                                    // customer and series ids, and DOCOTHERNUMBER joins series
                                    // code and number, so code A and number 15 give "A - 15".
                                    // CONID starts empty and TDOSUSPENDVAT starts at -1.
                                    selectCommand.CommandText = "select *,CUSTBOID as CUSBOID,SERCODE +' - '+  CAST (SERNUMBER as NVARCHAR(50)) DOCOTHERNUMBER,SERBOID as DOSBOID,'' as CONID,-1 as TDOSUSPENDVAT from SYSTEM_DOC_TO_SEND where type in (0,3)";
                                    using (SqlDataAdapter DocAdapter = new SqlDataAdapter(selectCommand))
                                    {
                                        DOCT.TableName = "DOC";
                                        DocAdapter.Fill(DOCT);
                                        // The ID key gives the header table a primary key, which
                                        // DOCT.Clone later carries into the per-document header
                                        // table.
                                        DOCT.PrimaryKey = new DataColumn[] { DOCT.Columns["ID"] };
                                    }
                                }
                                // These hold two document type ids read from MBDevGenSettings. A
                                // header whose DOTID equals either of them gets Bool2 set to true
                                // before sending, and any other header gets false.
                                string MarchendisingDot = string.Empty;
                                string MarchendisingExpireDot = string.Empty;
                                bool IsTradePolicyEnabled = false;
                                using (SqlCommand selectCommand = new SqlCommand())
                                {
                                    selectCommand.Connection = mdbconnection;
                                    selectCommand.CommandText = "Select Value1 from MBDevGenSettings where Name = 'MerchandisingDot'";
                                    using (SqlDataAdapter innerclasses = new SqlDataAdapter(selectCommand))
                                    {
                                        DataTable classes = new DataTable();
                                        innerclasses.Fill(classes);
                                        // Rows[0] throws when the setting row is missing, and that
                                        // exception ends the pass before any document is sent. A
                                        // DBNull value becomes an empty string.
                                        MarchendisingDot = classes.Rows[0][0].ToString();
                                    }
                                }
                                using (SqlCommand selectCommand = new SqlCommand())
                                {
                                    selectCommand.Connection = mdbconnection;
                                    selectCommand.CommandText = "Select Value1 from MBDevGenSettings where Name = 'MerchandisingExpireDot'";
                                    using (SqlDataAdapter innerclasses = new SqlDataAdapter(selectCommand))
                                    {
                                        DataTable classes = new DataTable();
                                        innerclasses.Fill(classes);
                                        MarchendisingExpireDot = classes.Rows[0][0].ToString();
                                    }
                                }
                                using (SqlCommand selectCommand = new SqlCommand())
                                {
                                    selectCommand.Connection = mdbconnection;
                                    selectCommand.CommandText = "Select Value1 from MBDevGenSettings where Name = 'TradePolicyEnabled'";
                                    // Unlike Fill, ExecuteScalar needs an open connection, hence
                                    // the explicit Open and Close around it.
                                    mdbconnection.Open();
                                    object tradepolicyEnabled = selectCommand.ExecuteScalar();
                                    mdbconnection.Close();
                                    // A missing setting row gives null and means disabled. Any
                                    // value that is present must parse with bool.Parse, such as
                                    // "True" or "false", or the pass stops before the document
                                    // loop.
                                    IsTradePolicyEnabled = (tradepolicyEnabled != null ? bool.Parse(tradepolicyEnabled.ToString()) : false);
                                }

                                // An exception anywhere in this loop but outside the per-document
                                // try below ends the whole pass, not just the current document.
                                // The series lookup and the kit expansion are both in that
                                // position; a missing series only skips its document.
                                foreach (DataRow row in DOCT.Rows)
                                {
                                    // Values are compared as strings, so an empty setting matches
                                    // a header whose DOTID is empty or DBNull. Bool2 is written
                                    // into DOCT's row, which DOC3 later copies.
                                    if(row["DOTID"].ToString() == MarchendisingDot || row["DOTID"].ToString() == MarchendisingExpireDot)
                                    {
                                        row["Bool2"] = true;
                                    }
                                    else
                                    {
                                        row["Bool2"] = false;
                                    }
                                    // These tables are created fresh per document because each is
                                    // added to that document's DataSet, and a DataTable can belong
                                    // to only one DataSet.
                                    DataTable DODT = new DataTable();
                                    DataTable SurCharge = new DataTable();
                                    // When the mobile document carries no series, the series is
                                    // taken from the ERP by document type and branch. Only the
                                    // first match is used, and with no match this document is
                                    // logged and skipped.
                                    if(row["DOSBOID"].ToString() == "")
                                    {
                                        using (var con = new Connection().BackOfficeOraConnection())
                                        {
                                            string getString = "select sts.dosid from sts inner join dos on sts.dosid=dos.dosid " +
                                            "where dotid =:dotid and braid =:braid";
                                            DataTable dt1 = new DataTable();
                                            var dosCommand = new Oracle.ManagedDataAccess.Client.OracleCommand(getString, con);
                                            // The header's DOTBOID and BRABOID pick the series and
                                            // are bound in this order to :dotid and :braid.
                                            dosCommand.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@dotid", row["DOTBOID"]));
                                            dosCommand.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@braid", row["BRABOID"]));
                                            Oracle.ManagedDataAccess.Client.OracleDataAdapter uda1 = new Oracle.ManagedDataAccess.Client.OracleDataAdapter(dosCommand);
                                            uda1.Fill(dt1);
                                            if (dt1.Rows.Count == 0)
                                            {
                                                // The document is logged with its ID and skipped, so
                                                // nothing for it is sent and its DOC row is not
                                                // marked.
                                                SetError.NewError("SyncComInvoice", "No series for the document type and branch\nDOCID: " + row["ID"].ToString(), "No series for the document type and branch");
                                                continue;
                                            }
                                             // The series is written back into the DOCT row so
                                             // that the header copied into DOC3 below carries it.
                                             row["DOSBOID"] = dt1.Rows[0]["DOSID"];
                                        }
                                    }

                                    using (SqlCommand selectCommand = new SqlCommand())
                                    {
                                        selectCommand.Connection = mdbconnection;
                                        // Only this document's lines are loaded. MCIID and STOCODE
                                        // duplicate BOID and CODE. KITCODE, KITCOUNTER and
                                        // UDTKITNEXTVAL start empty or zero so that component
                                        // lines added by the kit expansion can fill them.
                                        selectCommand.CommandText = "select *,BOID as MCIID,CODE as STOCODE,'' as KITCODE,0 as KITCOUNTER,0 as UDTKITNEXTVAL,'' as CONID from SYSTEM_DOD_TO_SEND where DOCID=@DOCID";
                                        selectCommand.Parameters.Add(new SqlParameter("@DOCID", row["ID"]));
                                        using (SqlDataAdapter DodAdapter = new SqlDataAdapter(selectCommand))
                                        {
                                            DODT.TableName = "DOD";
                                            DodAdapter.Fill(DODT);
                                        }
                                    }
                                    // Every line's Discount is zeroed before the copy below, so
                                    // component lines cloned from a kit parent inherit the zero as
                                    // well.
                                    if (IsTradePolicyEnabled)
                                    {
                                        //if trade policy is enabled set DODDISCOUNT as 0
                                        foreach (DataRow dodrow in DODT.Rows)
                                        {
                                            decimal Discount = 0;
                                            dodrow["Discount"] = Discount;
                                        }
                                    }
                                    // The kit loop iterates this snapshot because it adds rows to
                                    // and removes rows from DODT. Enumerating DODT itself while
                                    // changing it would throw.
                                    DataTable DODT2 = DODT.Copy();
                                    // Holds the first id for this document's component lines. It
                                    // is advanced locally per component rather than fetched again
                                    // from the sequence.
                                    int udtkittableNextVal = 0;

                                    // allowCountKit becomes true whenever the count query on
                                    // udt_ssd_kit runs without an exception, whatever the count,
                                    // because dtCountKit is never null. If the query fails, the
                                    // error is only printed and component lines keep the empty kit
                                    // fields.
                                    bool allowCountKit = false;
                                    try
                                    {
                                        using (var con = new Connection().BackOfficeOraConnection())
                                        {
                                            var strCommand = new Oracle.ManagedDataAccess.Client.OracleCommand();
                                            strCommand.Connection = con;
                                            strCommand.CommandText ="select count(*) from udt_ssd_kit";
                                            DataTable dtCountKit = new DataTable();
                                            Oracle.ManagedDataAccess.Client.OracleDataAdapter uda2 = new Oracle.ManagedDataAccess.Client.OracleDataAdapter(strCommand);
                                            uda2.Fill(dtCountKit);
                                            if (dtCountKit != null)
                                            {
                                                allowCountKit = true;
                                            }                                            
                                        }
                                    }
                                    catch(Exception err) { Console.WriteLine(err); }


                                    // One sequence value is fetched per document. With nextval 500
                                    // and three component lines, UDTKITNEXTVAL becomes 500, 501
                                    // and 502.
                                    if (allowCountKit)
                                    {
                                        using (var con = new Connection().BackOfficeOraConnection())
                                        {
                                            var strCommand = new Oracle.ManagedDataAccess.Client.OracleCommand();
                                            strCommand.Connection = con;
                                            strCommand.CommandText = "select udt_ssd_kit_Sq.nextval from dual";
                                            DataTable dt2 = new DataTable();
                                            Oracle.ManagedDataAccess.Client.OracleDataAdapter uda3 = new Oracle.ManagedDataAccess.Client.OracleDataAdapter(strCommand);
                                            uda3.Fill(dt2);
                                            udtkittableNextVal = Int32.Parse(dt2.Rows[0][0].ToString());
                                        }
                                    }


                                    // Allowu6 is true when the SLD table of the connected schema
                                    // has a TDOSUSPENDVAT column, since USER_TAB_COLUMNS lists
                                    // only that schema's tables. A failing query leaves it false,
                                    // and then the header keeps the -1 from the select.
                                    bool Allowu6 = false;

                                    try
                                    {
                                        using (var con = new Connection().BackOfficeOraConnection())
                                        {
                                            //Checks if table sld has column TDOSUSPENDVAT
                                            var getCommand = new Oracle.ManagedDataAccess.Client.OracleCommand()
                                            {
                                                Connection = con,
                                                CommandText = "SELECT COUNT(*) FROM USER_TAB_COLUMNS WHERE TABLE_NAME = 'SLD' AND COLUMN_NAME = 'TDOSUSPENDVAT'"
                                            };
                                            con.Open();
                                            // COUNT(*) always returns one row, so ExecuteScalar
                                            // here yields a number, 0 when the column is absent.
                                            int count = Int32.Parse(getCommand.ExecuteScalar().ToString());
                                            con.Close();
                                            if (count > 0)
                                            {
                                                Allowu6 = true;
                                            }
                                        }
                                    }
                                    catch (Exception err) { Console.WriteLine(err); }


                                    //Converting Kit Lines to the right way
                                    foreach (DataRow dodrow in DODT2.Rows)
                                    {
                                        // ITEMS is parsed for every line, kit or not, so a line
                                        // whose ITEMS is empty or DBNull throws here.
                                        decimal dodrowItems = decimal.Parse(dodrow["ITEMS"].ToString());
                                        //taking the correct parent CODE
                                        if (dodrow["SETKIT"].ToString() == "2" || dodrow["SETKIT"].ToString() == "1")
                                        {
                                            DataTable ItemLines = new DataTable();
                                            // The parent is found by ID in DODT. Component rows
                                            // copy the parent's ID but are appended after it, so
                                            // First still returns the parent while it has not been
                                            // removed. First throws if no row has that ID.
                                            DataRow pLine = DODT.AsEnumerable().Where(x => x["ID"].ToString() == dodrow["ID"].ToString()).First();
                                            //Getting the item lines of that parent item
                                            using (var con = new Connection().BackOfficeOraConnection())
                                            {
                                                var strCommand = new Oracle.ManagedDataAccess.Client.OracleCommand();
                                                strCommand.Connection = con;
                                                // Returns one row per component of the parent item
                                                // from sst, with its quantity per kit and a gross
                                                // price from STP. That price is limited to rows with
                                                // WRHID and PTPID of -1, active, no start or end
                                                // date and not an offer. The price comes back as
                                                // DBNull when no STP row qualifies, and Oracle
                                                // raises an error when the subquery finds more than
                                                // one.
                                                strCommand.CommandText = "Select mciiditem,stmqtya,(SELECT STP.ITPGROSSPRICE FROM STP WHERE STP.MCIID=sst.mciiditem AND STP.WRHID=-1 AND STP.PTPID=-1 AND STP.ITPACTIVE=1 AND STP.ITPSTARTDATE IS NULL AND STP.ITPENDDATE IS NULL AND STP.STPISOFFER =0) AS GROSSPRICE from sst where mciid=:STOBOID";
                                                // The :STOBOID placeholder gets the parent's MCIID,
                                                // which the line select copied from BOID.
                                                strCommand.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@STOBOID", dodrow["MCIID"]));
                                                using (Oracle.ManagedDataAccess.Client.OracleDataAdapter oleDA = new Oracle.ManagedDataAccess.Client.OracleDataAdapter(strCommand))
                                                {
                                                    oleDA.Fill(ItemLines);
                                                }
                                            }

                                            foreach (DataRow itemlinerow in ItemLines.Rows)
                                            {
                                                DataRow newrow = DODT.NewRow();
                                                // Each component starts as a full copy of the
                                                // parent's values, so fields such as DOCID, ID,
                                                // STOID, NOTES and Discount stay the parent's. Only
                                                // MCIID, PRICE, ITEMS and the kit fields are
                                                // replaced below.
                                                newrow.ItemArray = dodrow.ItemArray.Clone() as object[];
                                                newrow["MCIID"] = itemlinerow["mciiditem"];
                                                newrow["PRICE"] = itemlinerow["GROSSPRICE"];
                                                if (allowCountKit)
                                                {
                                                    // KITCODE ties every component to the parent's code,
                                                    // and KITCOUNTER is set to 1. Without allowCountKit
                                                    // these keep the empty and zero defaults from the
                                                    // select.
                                                    newrow["KITCODE"] = dodrow["STOCODE"];
                                                    newrow["KITCOUNTER"] = 1;
                                                    newrow["UDTKITNEXTVAL"] = udtkittableNextVal++;
                                                }
                                                // Component quantity is parent quantity times
                                                // quantity per kit: 3 kits with stmqtya 2 give ITEMS
                                                // 6. An empty stmqtya makes Decimal.Parse throw.
                                                newrow["ITEMS"] = dodrowItems * Decimal.Parse(itemlinerow["stmqtya"].ToString());
                                                DODT.Rows.Add(newrow);
                                            }
                                            // The parent line is dropped even when sst returned no
                                            // components, in which case the kit line disappears
                                            // from the sent document with nothing in its place.
                                            DODT.Rows.Remove(pLine);
                                        }
                                    }


                                    using (SqlCommand selectCommand = new SqlCommand())
                                    {
                                        //SurCharge
                                        selectCommand.Connection = mdbconnection;
                                        // Each surcharge is sent as one amount, so QUANTITY 2 with
                                        // value 1.5 gives value 3.
                                        selectCommand.CommandText = "select (QUANTITY * value) as value, SURCHARGEID from DOCSURCHARGE Where DOCID=@DOCID";
                                        selectCommand.Parameters.Add(new SqlParameter("@DOCID", row["ID"]));
                                        using (SqlDataAdapter SurAdapter = new SqlDataAdapter(selectCommand))
                                        {
                                            SurCharge.TableName = "SurCharge";
                                            SurAdapter.Fill(SurCharge);
                                        }
                                    }

                                    DataSet myComInsert = new DataSet();
                                    try
                                    {
                                        // Clone copies DOCT's columns and key but no rows, so DOC3
                                        // ends up holding only this document's header.
                                        DataTable DOC3 = DOCT.Clone();
                                        DOC3.Rows.Add(row.ItemArray);
                                        // DMIID exists only in the sent copy; DOCT itself never
                                        // gets this column.
                                        DOC3.Columns.Add("DMIID");

                                        // The first row of ReadXml.Galaxy supplies
                                        // OikonomikiIerarxiaID for every document. An empty table
                                        // throws here and is caught below.
                                        DataTable Dat2 = ReadXml.Galaxy;
                                        DOC3.Rows[0]["DMIID"] = Dat2.Rows[0]["OikonomikiIerarxiaID"];

                                        if (Allowu6) //Γιατί αν η βάση δεν έχει τη στήλη αυτή τότε πάει να γράψει τα παραστατικά με dosid=0 και χαλάνε τα παραστατικά
                                            DOC3.Rows[0]["TDOSUSPENDVAT"] = 0; //Αναστολή ΦΠΑ (σε αυτή την περίπτωση να είναι 0 - κενό)

                                        // Tables are added in the order DOC, DOD, SurCharge. DOD
                                        // is the expanded line table, not the snapshot.
                                        myComInsert.Tables.Add(DOC3);
                                        myComInsert.Tables.Add(DODT);
                                        myComInsert.Tables.Add(SurCharge);
                                    }
                                    catch (Exception err)
                                    {
                                        Console.WriteLine(err);
                                        // After this is logged, the send below still runs with
                                        // whatever tables were added before the failure.
                                        SetError.NewError("SyncComInvoice Table", err.ToString() + "\nDOCID: " + row["ID"].ToString(), err.Message);
                                    }

                                    try
                                    {
                                        // The DataSet goes to SendDocuments with the credentials
                                        // from the settings row. A nonzero result is used below as
                                        // DOCID in sld and EBS and as boid of the mobile DOC row.
                                        // Zero skips all follow-up and leaves SENT unchanged.
                                        Int64 SenDocID = new SelreRa.Documents().SendDocuments(myComInsert, Request["Username"].ToString(), Request["Password"].ToString());
                                        if (SenDocID != 0)
                                        {
                                            //Get mydata uids
                                            try
                                            {
                                                DataTable docdt = new DataTable();
                                                using (SqlCommand selectCommand = new SqlCommand())
                                                {
                                                    selectCommand.Connection = mdbconnection;
                                                    // The newest docaade row for this document's
                                                    // TABLETID, ordered by cdate, supplies the AADEUID
                                                    // and AADEMARK values.
                                                    selectCommand.CommandText = "select top(1)* from docaade where MobileUID=@MobileUID order by cdate desc";
                                                    selectCommand.Parameters.Add(new SqlParameter("@MobileUID", row["TABLETID"]));
                                                    using (SqlDataAdapter DocAdapter = new SqlDataAdapter(selectCommand))
                                                    {
                                                        DocAdapter.Fill(docdt);
                                                    }
                                                }
                                                // With no docaade row, nothing is written to EBS.
                                                // Any failure in this block is logged under its own
                                                // tag and does not stop the document from being
                                                // marked sent.
                                                if (docdt != null && docdt.Rows.Count > 0)
                                                {
                                                    using (var con = new Connection().BackOfficeOraConnection())
                                                    {
                                                        using (var myCommand = new Oracle.ManagedDataAccess.Client.OracleCommand())
                                                        {
                                                            myCommand.Connection = con;
                                                            // The literal values in the VALUES list are written
                                                            // unchanged for every document. The header's CDATE
                                                            // fills both date columns, and the five parameters
                                                            // bind by position to :docid, :cdate, :ccdate,
                                                            // :aadeuid and :aademark.
                                                            myCommand.CommandText = "INSERT INTO EBS (SUBSYSID, ID, EBSMARKDATE, EBSSENDDATE, EBSVALIDATESTATUS, EBSSUBMITSTATUS, EBSCLASSIFSUBMIFSTATUS, EBSUID, EBSMARK, EBSSENDSTATUS) VALUES (14, :docid, :cdate, :ccdate, 2, 3, 3, :aadeuid, :aademark, 1)";
                                                            myCommand.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@docid", SenDocID));
                                                            myCommand.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@cdate", row["CDATE"]));
                                                            myCommand.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@ccdate", row["CDATE"]));
                                                            myCommand.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@aadeuid", docdt.Rows[0]["AADEUID"].ToString()));
                                                            myCommand.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@aademark", docdt.Rows[0]["AADEMARK"].ToString()));
                                                            con.Open();
                                                            myCommand.ExecuteNonQuery();
                                                            con.Close();
                                                        }
                                                    }

                                                }

                                            }
                                            catch(Exception err) {
                                                SetError.NewError("SyncComInvoiceMyDATA", err.ToString() + "\nDOCID: " + row["ID"].ToString(), err.Message);
                                            }

                                            // Read back from sld as series code and number joined
                                            // by a dash, so series INV and number 42 give
                                            // "INV-42". When no sld row exists, ExecuteScalar
                                            // returns null and ToString throws, so the document
                                            // goes to the catch below without being marked sent.
                                            string SENDOCID = "";
                                            using (var con = new Connection().BackOfficeOraConnection())
                                            {
                                                using (var myCommand = new Oracle.ManagedDataAccess.Client.OracleCommand())
                                                {
                                                    myCommand.Connection = con;
                                                    myCommand.CommandText = "select doscode || '-' || docnumber from sld where DOCID=:docid";
                                                    myCommand.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@docid", SenDocID));
                                                    con.Open();
                                                    SENDOCID = myCommand.ExecuteScalar().ToString();
                                                    con.Close();
                                                }
                                            }

                                            using (SqlCommand updateCommand = new SqlCommand())
                                            {
                                                updateCommand.Connection = mdbconnection;
                                                // Marks the mobile header sent and stores the
                                                // back-office id and code. An empty code is stored
                                                // as NULL.
                                                updateCommand.CommandText = "Update DOC set SENT=1,boid=@boid,BOCODE=@BOCODE where ID=@ID;";
                                                updateCommand.Parameters.Add(new SqlParameter("@ID", row["ID"]));
                                                updateCommand.Parameters.Add(new SqlParameter("@boid", SenDocID));
                                                updateCommand.Parameters.Add(new SqlParameter("@BOCODE", !string.IsNullOrEmpty(SENDOCID) ? SENDOCID : (object)DBNull.Value));
                                                using (SqlDataAdapter PickAdapter = new SqlDataAdapter(updateCommand))
                                                {
                                                    DataTable updateTable = new DataTable();
                                                    // Fill is used only to execute the update. It opens
                                                    // and closes the closed mobile connection itself,
                                                    // and the table stays empty.
                                                    PickAdapter.Fill(updateTable);
                                                }
                                            }

                                            string PickingComInvoices = string.Empty;
                                            // A separate connection, built from the connection
                                            // string, is used for this one setting read.
                                            using (SqlConnection mdbconnection2 = new SqlConnection(Connection.MobileConnectionString))
                                            {
                                                SqlCommand PickCommand = new SqlCommand();
                                                PickCommand.Connection = mdbconnection2;
                                                PickCommand.CommandText = "Select Value1 From MBDevGenSettings where Name=@name;";
                                                PickCommand.Parameters.Add(new SqlParameter("@name", "PickingComInvoices"));
                                                mdbconnection2.Open();
                                                object PickingComInvoicesObj = PickCommand.ExecuteScalar();
                                                mdbconnection2.Close();
                                                if (PickingComInvoicesObj != null) { PickingComInvoices = PickingComInvoicesObj.ToString(); }
                                            }
                                            // The setting is a comma-separated list of document
                                            // type ids matched exactly, with no trimming: "5,7"
                                            // matches type 7, but "5, 7" yields " 7" and does not.
                                            // A missing setting gives a single empty entry.
                                            string[] PickingComInvoicesArray = PickingComInvoices.Split(',');
                                            bool createPickFromSyncComInvoice = false;
                                            for (int k = 0; k < PickingComInvoicesArray.Length; k++)
                                            {
                                                // DataRow column lookup ignores case, so DotID reads
                                                // the same DOTID column used above.
                                                if (PickingComInvoicesArray[k] == row["DotID"].ToString())
                                                {
                                                    createPickFromSyncComInvoice = true;
                                                    break;
                                                }
                                            }
                                            object PickDOCID = null;
                                            int docidfrommdb = 0;
                                            // Number2 on the header holds the mobile DOC ID of the
                                            // linked document. It is parsed as a double and
                                            // truncated, so "120.0" gives 120. That DOC row's BOID
                                            // becomes PickDOCID, the back-office id that every
                                            // Oracle update below targets.
                                            if (createPickFromSyncComInvoice)
                                            {
                                                //Create Pick from InvoCom
                                               docidfrommdb = (int)Double.Parse(row["Number2"].ToString());

                                                using (SqlConnection mdbconnection2 = new Connection().MobileConnection())
                                                {
                                                    using (SqlCommand myCommand = new SqlCommand())
                                                    {
                                                        myCommand.Connection = mdbconnection2;
                                                        myCommand.CommandText = "select BOID from DOC where ID=@ID;";
                                                        myCommand.Parameters.Add(new SqlParameter("@ID", docidfrommdb));
                                                        mdbconnection2.Open();
                                                        PickDOCID = myCommand.ExecuteScalar();
                                                        mdbconnection2.Close();
                                                    }
                                                }
                                                
                                                using (SqlConnection mdbconnection2 = new Connection().MobileConnection())
                                                {
                                                    // A Number2 of zero skips all updates of the linked
                                                    // document, even when the document type is listed.
                                                    if(docidfrommdb != 0)
                                                    {
                                                        using (SqlCommand myCommand = new SqlCommand())
                                                        {
                                                            myCommand.Connection = mdbconnection2;
                                                            myCommand.CommandText = "select cus.name from doc inner join cus on cus.id = doc.cusid where doc.id =@doc";

                                                            myCommand.Parameters.Add(new SqlParameter("@doc", docidfrommdb));
                                                            mdbconnection2.Open();
                                                            string customer = myCommand.ExecuteScalar().ToString();
                                                            mdbconnection2.Close();
                                                        }
                                                        


                                                        //check for Merchandising doc and PickDOCID
                                                        using (SqlCommand updateCommand = new SqlCommand())
                                                        {
                                                            updateCommand.Connection = mdbconnection;
                                                            updateCommand.CommandText = "update Doc set BDATE=@BDate,Notes=@Notes where id=@DOCID2;";
                                                            // BDATE becomes the local time now, passed as text
                                                            // in year-month-day hour:minute:second form. The
                                                            // header's NOTES replace the linked document's
                                                            // notes.
                                                            updateCommand.Parameters.Add(new SqlParameter("@BDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                                                            updateCommand.Parameters.Add(new SqlParameter("@Notes", row["NOTES"]));
                                                            updateCommand.Parameters.Add(new SqlParameter("@DOCID2", docidfrommdb));
                                                            mdbconnection.Open();
                                                            updateCommand.ExecuteNonQuery();
                                                            mdbconnection.Close();
                                                        }


                                                        //update dod items
                                                        foreach (DataRow myDODRow in DODT.Rows)
                                                        {
                                                            // Component rows copy the parent's DOCID. Equals on
                                                            // the boxed values needs both the same value and the
                                                            // same type in the two columns.
                                                            if (myDODRow["DOCID"].Equals(row["ID"]))
                                                            {

                                                                string clientcomment = "";
                                                                string lineno = "";
                                                                double number2 = 0.0;

                                                                using (Oracle.ManagedDataAccess.Client.OracleConnection con = new Connection().BackOfficeOraConnection())
                                                                {
                                                                    using (var query = new Oracle.ManagedDataAccess.Client.OracleCommand())
                                                                    {
                                                                        query.Connection = con;
                                                                        // Builds the trade code of the new document from
                                                                        // series code, number and TDOOTHERNUMBER joined by
                                                                        // dashes. It is appended to the linked line's
                                                                        // history below.
                                                                        query.CommandText = "select doscode ||'-'|| docnumber ||'-'|| TDOOTHERNUMBER as tradecode from sld WHERE docid=:docid";
                                                                        query.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@docid", SenDocID));
                                                                        con.Open();
                                                                        var tradecode = query.ExecuteScalar().ToString();
                                                                        con.Close();

                                                                        object stoid = getBOID("STO", myDODRow["STOID"]);


                                                                        using (var query2 = new Oracle.ManagedDataAccess.Client.OracleCommand())
                                                                        {
                                                                            query2.Connection = con;
                                                                            // The linked line is the first ssd line of PickDOCID
                                                                            // whose mciid matches the value getBOID returned for
                                                                            // this line's STOID. Component rows kept the
                                                                            // parent's STOID, so each of them lands on the same
                                                                            // line as the parent would. No match makes ToString
                                                                            // throw, which skips the remaining updates of this
                                                                            // document through the catch below.
                                                                            query2.CommandText = "SELECT lineno FROM ssd where docid =:docid and mciid =:mciid";
                                                                            query2.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@docid", PickDOCID));
                                                                            query2.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@mciid", stoid));
                                                                            con.Open();
                                                                            lineno = query2.ExecuteScalar().ToString();
                                                                            con.Close();

                                                                            // The parameters are cleared because placeholders
                                                                            // bind by position. The two added after the clear
                                                                            // stay in place for the floatfield1 query that
                                                                            // follows.
                                                                            query2.Parameters.Clear();
                                                                            query2.CommandText = "SELECT stringfield1 FROM udt_ssd_mobile where docid =:docid and lineno =:lineno";
                                                                            query2.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@docid", PickDOCID));
                                                                            query2.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@lineno", lineno));
                                                                            con.Open();
                                                                            clientcomment = query2.ExecuteScalar().ToString();
                                                                            con.Close();

                                                                            // Reuses the docid and lineno parameters from the
                                                                            // stringfield1 query. A DBNull floatfield1 converts
                                                                            // to an empty string, and double.Parse then throws.
                                                                            query2.CommandText = "SELECT floatfield1 FROM udt_ssd_mobile where docid =:docid and lineno =:lineno";
                                                                            con.Open();
                                                                            number2 = double.Parse(query2.ExecuteScalar().ToString());
                                                                            con.Close();
                                                                        }
                                                                        // The history grows as old text, a slash and the
                                                                        // trade code, and keeps only its last 150
                                                                        // characters. For example, 148 old characters plus
                                                                        // "/" and a 10-character code make 159, so the first
                                                                        // 9 are dropped.
                                                                        clientcomment = clientcomment + "/" + tradecode;
                                                                        clientcomment = clientcomment.Substring(Math.Max(0, clientcomment.Length - 150));

                                                                        // floatfield1 accumulates the quantities of every
                                                                        // line sent against this linked line: 4 already
                                                                        // recorded plus a line of 6 gives 10.
                                                                        number2 += double.Parse(myDODRow["ITEMS"].ToString());
                                                                        var query3 = new Oracle.ManagedDataAccess.Client.OracleCommand()
                                                                        {
                                                                            Connection = con,
                                                                            CommandText = "update udt_ssd_mobile set floatfield1=:floatfield1,stringfield1 =:stringfield1 where docid=:docid and lineno=:lineno"
                                                                        };
                                                                        query3.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@floatfield1", number2));
                                                                        query3.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@stringfield1", clientcomment));
                                                                        query3.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@docid", PickDOCID));
                                                                        query3.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@lineno", lineno));
                                                                        con.Open();
                                                                        query3.ExecuteNonQuery();
                                                                        con.Close();

                                                                        var query4 = new Oracle.ManagedDataAccess.Client.OracleCommand()
                                                                        {
                                                                            Connection = con
                                                                        };
                                                                        // Oracle stores an empty string as NULL, so a line
                                                                        // without notes clears stdcomment. Both branches
                                                                        // give the same text because DBNull converts to an
                                                                        // empty string.
                                                                        var notes = string.IsNullOrEmpty(myDODRow["NOTES"].ToString()) ? "" : myDODRow["NOTES"].ToString();

                                                                        query4.CommandText = "update ssd set stdcomment =:stdcomment where docid=:docid and lineno=:lineno";
                                                                        query4.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@stdcomment", notes));
                                                                        query4.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@docid", PickDOCID));
                                                                        query4.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@lineno", lineno));
                                                                        con.Open();
                                                                        query4.ExecuteNonQuery();
                                                                        con.Close();
                                                                    }
                                                                }

                                                                using (SqlCommand updateCommand = new SqlCommand())
                                                                {
                                                                    updateCommand.Connection = mdbconnection;
                                                                    // The mobile rows are matched by docidfrommdb and
                                                                    // STOID, not by line number. Every matching dod row
                                                                    // gets this line's ITEMS added to ITEMSB, and Notes2
                                                                    // gets the same trimmed history written to
                                                                    // udt_ssd_mobile.
                                                                    updateCommand.CommandText = "update dod set ITEMSB=ITEMSB+@ITEMSB,Notes=@NOTES,Notes2=@InvoiceHistory where docid=@ID and stoid=@STOID";
                                                                    updateCommand.Parameters.Add(new SqlParameter("@ID", docidfrommdb));
                                                                    updateCommand.Parameters.Add(new SqlParameter("@ITEMSB", string.IsNullOrEmpty(myDODRow["ITEMS"].ToString()) ? (object)DBNull.Value : myDODRow["ITEMS"]));
                                                                    updateCommand.Parameters.Add(new SqlParameter("@NOTES", string.IsNullOrEmpty(myDODRow["NOTES"].ToString()) ? (object)DBNull.Value : myDODRow["NOTES"]));
                                                                    updateCommand.Parameters.Add(new SqlParameter("@InvoiceHistory", clientcomment == null ? (object)DBNull.Value : clientcomment));
                                                                    updateCommand.Parameters.Add(new SqlParameter("@STOID", myDODRow["STOID"]));
                                                                    mdbconnection.Open();
                                                                    updateCommand.ExecuteNonQuery();
                                                                    mdbconnection.Close();
                                                                }
                                                            }
                                                        }

                                                        using (Oracle.ManagedDataAccess.Client.OracleConnection con = new Connection().BackOfficeOraConnection())
                                                        {
                                                            using (var query = new Oracle.ManagedDataAccess.Client.OracleCommand())
                                                            {
                                                                query.Connection = con;
                                                                // Once all lines are done, boolfield1 of the linked
                                                                // document's udt_sld_mobile row is set to 0.
                                                                query.CommandText = "update udt_sld_mobile set boolfield1=0 where docid=:docid";
                                                                query.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@docid", PickDOCID));
                                                                con.Open();
                                                                query.ExecuteNonQuery();
                                                                con.Close();
                                                            }

                                                            using (var query = new Oracle.ManagedDataAccess.Client.OracleCommand())
                                                            {
                                                                query.Connection = con;
                                                                // A single space is used instead of an empty string
                                                                // to keep doccomment from becoming NULL, since
                                                                // Oracle stores an empty string as NULL.
                                                                var notes = string.IsNullOrEmpty(row["Notes"].ToString()) ? " " : row["Notes"].ToString();

                                                                query.CommandText = "update sld set doccomment=:doccomment where docid=:docid2";
                                                                query.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@doccomment", notes));
                                                                // This is bound by position, so the value fills
                                                                // :docid2 even though it is labelled @docid.
                                                                query.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@docid", PickDOCID));
                                                                con.Open();
                                                                query.ExecuteNonQuery();
                                                                con.Close();
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception err)
                                    {
                                        Console.WriteLine(err);
                                        // A failure anywhere from the send onward lands here, and
                                        // the loop moves on to the next document. Writes that
                                        // already ran stay in place, so a document can be marked
                                        // sent with the updates of its linked document only partly
                                        // done.
                                        SetError.NewError("SyncComInvoice2", err.ToString() + "\nDOCID: " + row["ID"].ToString(), err.Message);
                                    }
                                }
                                }
                                finally
                                {
                                // This restores the Active value read at the start, also when an
                                // exception escapes the document loop.
                                using (var mdbconnection2 = new Connection().BackOfficeOraConnection())
                                {
                                    //Sets Active property to isActive
                                    var getCommand = new Oracle.ManagedDataAccess.Client.OracleCommand()
                                    {
                                        Connection = mdbconnection2,
                                        CommandText = "Update S01000.secusr Set Active = "+ isActive + " Where Name = :name"
                                    };
                                    // isActive is an int, so concatenating it into the SQL yields
                                    // only digits. The user name is still bound as a parameter.
                                    getCommand.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter("@name", Request["Username"].ToString()));

                                    mdbconnection2.Open();
                                    getCommand.ExecuteNonQuery();
                                    mdbconnection2.Close();

                                }
                                }
                                // This is reached only after a complete pass; on failure the catch
                                // blocks clear the flag instead.
                                isComInvoiceBusy = false;
                            }
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e);
                            // Catches whatever escapes the document loop after the finally has
                            // run. It also catches failures before the mobile connection, such as
                            // reading or setting Active.
                            SetError.NewError("SyncComInvoice3", e, e.Message);
                            isComInvoiceBusy = false;
                        }

                        return;
                    });
                }
            }
            catch (Exception err) { Console.WriteLine(err); SetError.NewError("SyncComInvoice4", err, err.Message); isComInvoiceBusy = false; }
        }
    }
}
