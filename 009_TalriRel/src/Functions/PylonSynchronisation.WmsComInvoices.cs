/*
 * Sends pending documents of types 0, 3 and 4 from the mobile database to a remote REST endpoint
 * and records the outcome. SyncWMSComInvoice reads all pending header rows once. For each row it
 * looks up the series code in the back-office database and checks whether the row may be sent yet,
 * using package status, merge parent status and the sent flag. It then loads the row's lines,
 * folds set-item parts into one set line after checking them, and posts the invoice as JSON
 * together with a login cookie. On an OK reply it writes the returned entity id and document code
 * back to WDOC, calls PylonMetasximatismos when the parent document already has a BOID, and prints
 * when a printer is set. The static isWMSComInvoiceBusy flag stops runs from overlapping, and a
 * failure on one row is logged through SetError while the loop goes on to the next rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.SqlClient;
using TalriRel.Entities;
using Newtonsoft.Json;
using RestSharp;
using System.Threading.Tasks;
using System.Data.OleDb;
using System.Net.NetworkInformation;
using CrystalDecisions.Shared;
using Oracle.ManagedDataAccess.Client;
using CrystalDecisions.CrystalReports.Engine;
using System.Xml.Serialization;
using MimeKit.Encodings;
using Newtonsoft.Json.Linq;
using System.Web;
using TalriRel.Settings;
using DevExpress.XtraReports.UI;
using DevExpress.DataAccess.Sql;
using HtmlAgilityPack;
using MoreLinq;

namespace TalriRel.Functions
{
    partial class PylonSynchronisation
    {
        #region SyncWMSComInvoice
        /// <summary>
        /// Being async void, the method returns to its caller at the first await, so callers cannot
        /// wait for the run to finish or see its exceptions; every outcome is reported through
        /// SetError and the console instead.
        /// </summary>
        public static async void SyncWMSComInvoice()
        {
            try
            {
                // If a run is still in progress, the call does nothing and returns at once, so two
                // runs never work on the same pending rows at the same time.
                if (!PylonSynchronisation.isWMSComInvoiceBusy)
                { 
           
                    // The flag is set before the background work starts and cleared after the
                    // awaited task completes, or in the outer catch, so the next call can start a
                    // new run.
                    PylonSynchronisation.isWMSComInvoiceBusy = true;
                  
                    await Task.Run(() =>
                    {
                        // This catch covers reading the pending list and the connection settings;
                        // failures on single document rows are caught by the inner per-row catch
                        // instead.
                        try
                        {
                             
                            DataSet dsSmpBusinessConnect = new DataSet();
                            var galaxy = ReadXml.Galaxy;

                            using (SqlConnection cnSmpBusinessConnect = new global::TalriRel.Connections.Connection().MobileConnection())
                            {
                                using (SqlCommand cmSmpBusinessConnect = new SqlCommand())
                                {
                                    cmSmpBusinessConnect.Connection = cnSmpBusinessConnect;
                                    // All pending headers are loaded into memory before any row is
                                    // processed, so rows marked sent during this run are still in
                                    // the loop; the per-row checks below decide whether each one
                                    // is actually posted.
                                    cmSmpBusinessConnect.CommandText = "Select * from SYSTEM_WDOC_TOSEND where Type in (0, 3, 4)";

                                    using (SqlDataAdapter daSmpBusinessConnect = new SqlDataAdapter(cmSmpBusinessConnect))
                                    {
                                        DataTable dt = new DataTable();
                                        dt.TableName = "WDOC";
                                        daSmpBusinessConnect.Fill(dt);
                                        // ID is made the key of the in-memory header table, so
                                        // each pending document appears in it once.
                                        dt.PrimaryKey = new DataColumn[] { dt.Columns["ID"] };
                                        dsSmpBusinessConnect.Tables.Add(dt);
                                    };
                                }
                               
                                // The endpoint address and api code come from the first row of the
                                // PylonExtConnection settings table; if that table has no rows,
                                // the whole run ends in the outer catch.
                                var row = ReadXml.Connection.Tables["PylonExtConnection"];

                               
                                string baseUrl = row.Rows[0]["baseurl"].ToString();
                                string apicode = row.Rows[0]["apicode"].ToString();

                                foreach (DataRow rw in dsSmpBusinessConnect.Tables["WDOC"].Rows)
                                {
                                    // Each document row gets its own try, so an exception logs
                                    // that row's ID and the loop moves on to the next row.
                                    try
                                    {
                                        string sCode = "";
                                        // The series code comes from the back-office database,
                                        // keyed by the row's DotBOID. If no series matches,
                                        // ExecuteScalar returns null, ToString throws, and the
                                        // per-row catch logs the row.
                                        using (SqlConnection cnKeyCodes = new global::TalriRel.Connections.Connection().BackOfficeConnection())
                                        {
                                            using (SqlCommand cmKeyCodes = new SqlCommand())
                                            {
                                                cmKeyCodes.Connection = cnKeyCodes;
                                                cmKeyCodes.CommandText = "select HECODE from HEDOCSERIES where heid=@ID";
                                                cmKeyCodes.Parameters.Add(new SqlParameter("@ID", rw["DotBOID"].ToString()));
                                                cnKeyCodes.Open();
                                                sCode = cmKeyCodes.ExecuteScalar().ToString();
                                                cnKeyCodes.Close();
                                            };
                                        }
                                        // saveasname selects how the remote side stores the
                                        // document: Type 4 rows use "TallenoPurInv" and every
                                        // other type uses "TallenoSales".
                                        var saveasname = "TallenoSales";
                                        if (rw["Type"].ToString().Trim() == "4")
                                        {
                                            saveasname = "TallenoPurInv";
                                        }


                                        var client = new RestClient(baseUrl);
                                        var serverrequest = new RestRequest("postdata", Method.POST);

                                        PylonInvoice invoice = new PylonInvoice();

                                        invoice.SupplierID = rw["SuppBOID"].ToString();
                                        invoice.SupplierSiteID = rw["SuppSiteBOID"].ToString();
                                        // Customer and warehouse ids are lowercased before
                                        // sending, while the supplier ids are passed as read.
                                        invoice.CstmID = rw["CustBOID"].ToString().ToLower();
                                        invoice.CstmName = rw["CUSNAME"].ToString();
                                        invoice.CstmTIN = rw["CUSTAXCODE"].ToString();
                                        invoice.CstmEmail = rw["EMAIL"].ToString();
                                        invoice.SeriesCode = sCode;
                                        invoice.CsbrName = rw["ADRCODE"].ToString();
                                        invoice.PmmtCode = rw["PAYCODE"].ToString();
                                        invoice.Street = rw["ADDRESS"].ToString();
                                        invoice.WarID =rw["WarBOID"].ToString().ToLower();
                                        invoice.PostalCode = rw["ZIP"].ToString();
                                        invoice.City = rw["CITY"].ToString();
                                        invoice.Phone1 = rw["TEL"].ToString();
                                        invoice.Notes = rw["Notes"].ToString();
                                        invoice.shipCode = rw["SHIPCODE"].ToString();
                                        invoice.agent = rw["SlmBOID"].ToString();
                                        invoice.FirstBOID = rw["FirstBOID"].ToString();
                                        invoice.CreatedUsername = rw["CreatedUsername"].ToString();
                                        // TrackingNumber is optional: when the column is absent or
                                        // empty, an empty string is sent.
                                        invoice.TrackingNumber = rw.Table.Columns.Contains("TrackingNumber") && !string.IsNullOrEmpty(rw["TrackingNumber"].ToString())
                                                               ? rw["TrackingNumber"].ToString()
                                                               : "";
                                     
                                        // An empty discount percentage becomes 0; any other value
                                        // must parse as a decimal, or the row fails and is logged.
                                        invoice.DiscountPerc = string.IsNullOrEmpty(rw["MBDiscountPercentage"].ToString()) ? 0: decimal.Parse(rw["MBDiscountPercentage"].ToString());

                                        var dt = new DataTable();
                                       
                                        // MergeWDocs must hold a boolean, because an empty value
                                        // makes bool.Parse throw. WaitPkg instead treats empty as
                                        // false.
                                        bool merge = bool.Parse(rw["MergeWDocs"].ToString());
                                        bool wp = (string.IsNullOrEmpty(rw["WaitPkg"].ToString()) ? false : bool.Parse(rw["WaitPkg"].ToString()));
                                        // parentStatus and doneStatus start at "0". A row that
                                        // needs either of them to be "2" therefore stays unsent
                                        // until the matching query actually returns "2".
                                        string parentStatus = "0";
                                        string doneStatus = "0";
                                        bool isSent = false;

                                        // For merged documents, the parent's status decides
                                        // whether the sibling lines can be gathered, and the row's
                                        // own sent flag is read fresh from WDOC. isSent stays
                                        // false for documents that are not merged.
                                        if (merge)
                                        {
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = cnSmpBusinessConnect;
                                                cmd.CommandText = "select status from wdoc where id=@PDOCID";
                                                cmd.Parameters.Add(new SqlParameter("@PDOCID", rw["PDOCID"]));
                                                // This connection is opened and closed around each
                                                // scalar query, because it is also used by data
                                                // adapters, which open and close it themselves.
                                                cnSmpBusinessConnect.Open();
                                                parentStatus = cmd.ExecuteScalar().ToString();
                                                cnSmpBusinessConnect.Close();
                                            };

                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = cnSmpBusinessConnect;
                                                cmd.CommandText = "select sent from wdoc where id=@ID";
                                                cmd.Parameters.Add(new SqlParameter("@ID", rw["ID"]));
                                                cnSmpBusinessConnect.Open();
                                                isSent = bool.Parse(cmd.ExecuteScalar().ToString());
                                                cnSmpBusinessConnect.Close();
                                            };
                                        }

                                        // When the document waits for packaging, the code checks
                                        // whether its own WDOT type goes to packaging and, if a
                                        // parent exists, whether the parent's type does.
                                        if (wp)
                                        {
                                            bool ToPkg = false;
                                            bool ToPkgPerent = false;
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = cnSmpBusinessConnect;
                                                cmd.CommandText = "select ToPkg from wdot where id=@WDOTID";
                                                cmd.Parameters.Add(new SqlParameter("@WDOTID", rw["WDOTID"]));
                                                cnSmpBusinessConnect.Open();
                                                ToPkg = bool.Parse(cmd.ExecuteScalar().ToString());
                                                cnSmpBusinessConnect.Close();
                                            };

                                            if (!string.IsNullOrEmpty(rw["PDOCID"].ToString()))
                                            {
                                                using (SqlCommand cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = cnSmpBusinessConnect;
                                                    cmd.CommandText = "select ToPkg from wdot where id=(select WDOTID FROM WDOC WHERE ID=@PDOCID)";
                                                    cmd.Parameters.Add(new SqlParameter("@PDOCID", rw["PDOCID"]));
                                                    cnSmpBusinessConnect.Open();
                                                    ToPkgPerent = bool.Parse(cmd.ExecuteScalar().ToString());
                                                    cnSmpBusinessConnect.Close();
                                                }
                                                ;
                                            }
                                            // The package status is taken from the package linked
                                            // to this document; only if this document's type is
                                            // not packaged is the parent's linked package used.
                                            // When there is no linked package, ExecuteScalar
                                            // returns null and the status stays "0".
                                            if (ToPkg)//if has pkg
                                            {
                                                using (SqlCommand cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = cnSmpBusinessConnect;
                                                    cmd.CommandText = "select top(1)status from pkgdoc a inner join LinkPkgWDOC b on a.ID=b.PkgDocID where b.WDOCID=@ID";
                                                    cmd.Parameters.Add(new SqlParameter("@ID", rw["ID"]));
                                                    cnSmpBusinessConnect.Open();
                                                    var tmpstatus1 = cmd.ExecuteScalar();
                                                    doneStatus = tmpstatus1 == null ? "0" : tmpstatus1.ToString();
                                                    cnSmpBusinessConnect.Close();
                                                };
                                            }
                                            else if (ToPkgPerent)
                                            {
                                                using (SqlCommand cmd = new SqlCommand())
                                                {
                                                    cmd.Connection = cnSmpBusinessConnect;
                                                    cmd.CommandText = "select top(1)status from pkgdoc a inner join LinkPkgWDOC b on a.ID=b.PkgDocID where b.WDOCID=@PDOCID";
                                                    cmd.Parameters.Add(new SqlParameter("@PDOCID", rw["PDOCID"]));
                                                    cnSmpBusinessConnect.Open();
                                                    var tmpstatus1 = cmd.ExecuteScalar();
                                                    doneStatus = tmpstatus1 == null ? "0" : tmpstatus1.ToString();
                                                    cnSmpBusinessConnect.Close();
                                                }
                                                ;
                                            }
                                        }

                                        // Example: WaitPkg is true but neither this document nor
                                        // its parent goes to packaging, so doneStatus stays "0"
                                        // and the row is skipped on every run until that changes.
                                        if (wp && doneStatus != "2") { continue; }

                                        // A merged group is marked sent all at once after a
                                        // successful post, so later siblings in the same loop read
                                        // SENT=1 here and are skipped; the group is therefore
                                        // posted only once.
                                        if (isSent) { continue; }

                                        if (!merge)
                                        {
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = cnSmpBusinessConnect;
                                                // Only lines not yet set (IsSet null or 0) are
                                                // loaded, in id order. The STOBOID and STOCODE
                                                // columns are aliased to BOID and CODE, so normal
                                                // lines and set lines share the column names read
                                                // when the payload is built.
                                                cmd.CommandText = "select *,STOBOID as BOID,STOCODE as CODE from SYSTEM_WDOD_TOSEND Where WDOCID=@WDOCID and (IsSet is null or isSet=0) order by id"; 
                                                cmd.Parameters.Add(new SqlParameter("@WDOCID", rw["ID"]));
                                                using (SqlDataAdapter daWDOD = new SqlDataAdapter(cmd))
                                                {
                                                    dt.TableName = "WDOD";
                                                    // Fill opens and closes the closed connection by
                                                    // itself, so no explicit Open is needed here.
                                                    daWDOD.Fill(dt);
                                                };
                                            }
                                        }
                                        else if (merge && parentStatus == "2")
                                        {
                                            // When the parent is at status "2", lines from all
                                            // non-deleted sibling documents under the same PDOCID
                                            // are gathered into one invoice. If merge is set but
                                            // the parent is not at "2", dt stays without rows and
                                            // the row is skipped at the empty check below.
                                            using (SqlCommand cmd = new SqlCommand())
                                            {
                                                cmd.Connection = cnSmpBusinessConnect;
                                                cmd.CommandText = "select *,STOBOID as BOID,STOCODE as CODE from SYSTEM_WDOD_TOSEND " +
                                                                  "Where WDOCID in (select id from wdoc where pdocid=@PDOCID and wdoc.deleted=0) " +
                                                                  " and (IsSet is null or isSet=0) order by id";
                                                cmd.Parameters.Add(new SqlParameter("@PDOCID", rw["PDOCID"]));
                                                using (SqlDataAdapter daWDOD = new SqlDataAdapter(cmd))
                                                {
                                                    dt.TableName = "WDOD";
                                                    daWDOD.Fill(dt);
                                                };
                                            };
                                        };


                               

                                        // Clone copies only the column layout. dtWOSets receives
                                        // the lines that are actually exported, and dtAddList
                                        // receives one row per distinct set-and-part pair.
                                        DataTable dtWOSets = dt.Clone();
                                        // A line belongs to a set when SETID is non-empty; a
                                        // database null reads as "" and counts as a normal line.
                                        var normalItems = dt.AsEnumerable().Where(x => x["SETID"].ToString() == "")
                                                                  .ToList<DataRow>();
                                        var setItemsList = dt.AsEnumerable().Where(x => x["SETID"].ToString() != "")
                                                                  .ToList<DataRow>();
                                        string errors = "";
                                        DataTable dtAddList = dt.Clone();

                                        foreach (DataRow setrow in setItemsList)
                                        {
                                            // Only the first line of each set-and-part pair is
                                            // handled; any later duplicates are covered by the sum
                                            // on its ITEMS.
                                            if (dtAddList.AsEnumerable().Where(x => x["SETID"].ToString() == setrow["SETID"].ToString()
                                                                                 && x["STOID"].ToString() == setrow["STOID"].ToString()).Count() == 0)
                                            {
                                           
                                             
                                                    // If the set definition has no row for this part,
                                                    // the quantity per set stays 1 and BOID and CODE
                                                    // stay empty.
                                                    double quantity = 1;
                                                    string boid = "";
                                                    string code = "";



                                                    setrow["ITEMS"] = dt.AsEnumerable().Where(x => x["SETID"].ToString() == setrow["SETID"].ToString() //mazeuei ta parts
                                                                                                && x["STOID"].ToString() == setrow["STOID"].ToString())
                                                                                       .Sum(x => decimal.Parse(x["ITEMS"].ToString()));


                                                    // The join is on sto.id = setsto.setid, so the boid
                                                    // and code read here belong to the set item itself,
                                                    // not the part; they become the code of the set line
                                                    // that is exported.
                                                    using (SqlConnection cnSetsto = new global::TalriRel.Connections.Connection().MobileConnection())
                                                    {
                                                        SqlCommand cmSetSto = new SqlCommand();
                                                        cmSetSto.Connection = cnSetsto;
                                                        cmSetSto.CommandText = "Select quantity, boid,code from setsto " +
                                                                               "inner join sto on sto.id = setsto.setid " +
                                                                               "where setid=@setid and stoid=@stoid";
                                                        cmSetSto.Parameters.Add(new SqlParameter("@setid", setrow["SETID"].ToString()));
                                                        cmSetSto.Parameters.Add(new SqlParameter("@stoid", setrow["STOID"].ToString()));
                                                        DataTable dtParams = new DataTable();
                                                        using (SqlDataAdapter daSetsto = new SqlDataAdapter(cmSetSto))
                                                        {
                                                            daSetsto.Fill(dtParams);
                                                        };

                                                        if (dtParams != null && dtParams.Rows.Count > 0) 
                                                        {
                                                            quantity = double.Parse(dtParams.Rows[0][0].ToString());
                                                            boid = dtParams.Rows[0][1].ToString();
                                                            code = dtParams.Rows[0][2].ToString();
                                                        };
                                                        cnSetsto.Close();

                                                    };
                                                    // ITEMSSPECIAL holds the number of whole sets that
                                                    // this part's total implies. Example: a part used
                                                    // twice per set with ITEMS summed to 6 gives 6 / 2 =
                                                    // 3 sets.
                                                    setrow["ITEMSSPECIAL"] = double.Parse(setrow["ITEMS"].ToString()) / quantity; //itemspecial woulw be used temporary for quantity
                                                    setrow["BOID"] = boid;
                                                    setrow["CODE"] = code;
                                                    dtAddList.ImportRow(setrow);
                                                

                                            }
                                        }

                                        // Every set must be complete and consistent before its
                                        // document can be sent; any problem is added to errors as
                                        // text naming the set item.
                                        foreach (DataRow part in dtAddList.Rows)
                                        {
                                            double quantityPart = 0;

                                            // The reference set count is the one from the first
                                            // part collected for the same SETID; every other part
                                            // of that set must imply the same count.
                                            quantityPart = double.Parse(dtAddList.AsEnumerable().Where(x => x["SETID"].ToString() == part["SETID"].ToString())
                                                                                                .First()["ITEMSSPECIAL"].ToString()); //quantity of parent

                                            using (SqlConnection cnSetsto = new global::TalriRel.Connections.Connection().MobileConnection())
                                            {
                                                SqlCommand cmSetSto = new SqlCommand();
                                                cmSetSto.Connection = cnSetsto;
                                                cmSetSto.CommandText = "Select count(*) from setsto where setid=@setid and active=1";
                                                cmSetSto.Parameters.Add(new SqlParameter("@setid", part["SETID"].ToString()));
                                                cnSetsto.Open();
                                                var countparts = int.Parse(cmSetSto.ExecuteScalar().ToString());
                                                cnSetsto.Close();

                                                int countdtadd = dtAddList.AsEnumerable().Where(x => x["SETID"].ToString() == part["SETID"].ToString()).Count();
                                                // The number of distinct parts found on the document
                                                // must equal the number of active parts in the set
                                                // definition. Example: a set with 3 active parts
                                                // where only 2 appear on the lines adds a
                                                // missing-parts message.
                                                if (countparts != countdtadd)
                                                {
                                                    // The command is reused with its existing @setid
                                                    // parameter to read the set item's code and notes
                                                    // for the message.
                                                    cmSetSto.CommandText = "Select code + ' - ' + notes as DESCR from sto where id=@setid";
                                                    cnSetsto.Open();
                                                    var desrc = cmSetSto.ExecuteScalar().ToString();
                                                    cnSetsto.Close();
                                                    errors += "Λείπουν κομμάτια από το σετ-είδος " + desrc + Environment.NewLine;


                                                }

                                                // Example: part A implies 3 sets and part B implies
                                                // 2, so B's count differs from A's and a quantity
                                                // message is added for the set.
                                                if (quantityPart != double.Parse(part["ITEMSSPECIAL"].ToString()))
                                                {
                                                    cmSetSto.CommandText = "Select code + ' - ' + notes as DESCR from sto where id=@setid";
                                                    cnSetsto.Open();
                                                    var desrc = cmSetSto.ExecuteScalar().ToString();
                                                    cnSetsto.Close();
                                                    errors += "Δεν είναι σωστές οι ποσότητες στα κομμάτια του είδους-σετ " + desrc + Environment.NewLine;

                                                };
                                            };
                                        }

                                        // The lines are exported only when no set has an error;
                                        // otherwise the whole document is logged below and left
                                        // unsent.
                                        if (string.IsNullOrEmpty(errors))
                                        {
                                            foreach (DataRow normalRow in normalItems)
                                            {
                                                dtWOSets.ImportRow(normalRow);
                                            }

                                            foreach (DataRow part in dtAddList.Rows)
                                            {


                                                // Each set is exported once, built from its first
                                                // collected part. The part row becomes the set line,
                                                // with ITEMS set to the number of sets, STOID set to
                                                // the set id, and BOID and CODE taken from the set
                                                // item, while columns such as Price and DISCOUNT
                                                // keep the part row's values.
                                                if (dtWOSets.AsEnumerable().Where(x => x["SETID"].ToString() == part["SETID"].ToString()).Count() == 0)
                                                {
                                                    part["ITEMS"] = part["ITEMSSPECIAL"];
                                                    part["ITEMSSPECIAL"] = 0;
                                                    part["STOID"] = part["SETID"];
                                                    dtWOSets.ImportRow(part);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The error text names every failing set, and the
                                            // document ID is added for the log; nothing is posted
                                            // for this row.
                                            SetError.NewError("SyncWMSComInvoice", errors+"\nWDOCID: " + rw["ID"]?.ToString(), errors);
                                            continue;

                                        }



                                        dt.PrimaryKey = new DataColumn[] { dt.Columns["ID"] };

                                        DataTable dtLines = new DataTable();


                                        var ExportTable = dsSmpBusinessConnect.Tables["WDOC"];
                                        // From here on, ExportTable holds the normal lines plus
                                        // one line per set.
                                        ExportTable = dtWOSets;

                                        List<PylonLine> Pylonslines = new List<PylonLine>();

                                        // A document with no lines to export, including a merged
                                        // one whose parent is not ready, is skipped without
                                        // posting and without an error.
                                        if (ExportTable.Rows.Count == 0) { continue; }

                                        foreach (DataRow rowaa in ExportTable.Rows)
                                        {

                                            // Price, ITEMS, DISCOUNT and Number0 to Number2 must
                                            // hold parseable decimals, while empty bool columns
                                            // default to false. String1 is filled from the column
                                            // named String.
                                            Pylonslines.Add(new PylonLine
                                            {
                                                CenlItemCode = rowaa["CODE"].ToString(),
                                                CenlPrice = decimal.Parse(rowaa["Price"].ToString()),
                                                CenlAMeasurementQty = decimal.Parse(rowaa["ITEMS"].ToString()),
                                                DiscPerc = decimal.Parse(rowaa["DISCOUNT"].ToString()),
                                                String0 = rowaa["String0"].ToString(),
                                                String1 = rowaa["String"].ToString(),
                                                String2 = rowaa["String2"].ToString(),
                                                Number0 = decimal.Parse(rowaa["Number0"].ToString()),
                                                Number1 = decimal.Parse(rowaa["Number1"].ToString()),
                                                Number2 = decimal.Parse(rowaa["Number2"].ToString()),
                                                bool0 = string.IsNullOrEmpty(rowaa["bool0"].ToString()) ? false : bool.Parse(rowaa["bool0"].ToString()),
                                                bool1 = string.IsNullOrEmpty(rowaa["bool1"].ToString()) ? false : bool.Parse(rowaa["bool1"].ToString()),
                                                bool2 = string.IsNullOrEmpty(rowaa["bool2"].ToString()) ? false : bool.Parse(rowaa["bool2"].ToString()),
                                                FIRSTBOID = rowaa["FIRSTBOID"].ToString(),
                                                NEWBOID = rowaa["NEWBOID"].ToString()
                                            });

                                        }

                                        // After serialization, the pylonLines key is renamed to
                                        // Lines in the JSON text, so the payload carries the lines
                                        // under the name Lines.
                                        invoice.pylonLines = Pylonslines;

                                        // VALUE PASSED IS SERIALIZED AND SENT AS PARAMETER
                                        var oPylonInvoice = JsonConvert.SerializeObject(invoice).Replace("pylonLines", "Lines");


                                        var cookie = string.Empty;
                                        // A login happens for every document row, and its task
                                        // result is read synchronously, so this background thread
                                        // blocks until the cookie is available.
                                        var loginResult = Login();
                                        cookie = loginResult.Result.cookie;

                                        // The anonymous object's property names become the JSON
                                        // keys of the body. The invoice travels as a JSON string
                                        // inside the oPylonInvoice field, not as a nested object.
                                        serverrequest.AddJsonBody(new { cookie, apicode, saveasname, oPylonInvoice });
                                        var logInResult = client.Execute<Response>(serverrequest);
                                        var rawResponse = logInResult.Content;
                                        var Invoiceresult = JsonConvert.DeserializeObject<Response>(logInResult.Content);

                                        // Result is read again from the raw reply as its own JSON
                                        // value, so its EntityId can be read below.
                                        string cLines = Convert.ToString(JObject.Parse(rawResponse)["Result"]);
                                        Invoiceresult.Result = JsonConvert.DeserializeObject(cLines);

                                        if (Invoiceresult != null)
                                        {
                                            // An OK reply means the document was created remotely,
                                            // and the next steps write the returned identifiers
                                            // back locally.
                                            if (Invoiceresult.Status == "OK")
                                            {
                                                string BOID = "";
                                                using (SqlConnection cnSmpBusinessConnect3 = new global::TalriRel.Connections.Connection().BackOfficeConnection())
                                                {
                                                    using (SqlCommand cmSmpBusinessConnect3 = new SqlCommand())
                                                    {
                                                        cmSmpBusinessConnect3.Connection = cnSmpBusinessConnect3;
                                                        // The document code for the new entity is read from
                                                        // the back office. The local variable BOID holds
                                                        // this code, which goes into the BOCODE column,
                                                        // while the entity id goes into the BOID column.
                                                        cmSmpBusinessConnect3.CommandText = "Select HEDOCCODE From HEDOCENTRIES where heid=@HEID";
                                                        cmSmpBusinessConnect3.Parameters.Add(
                                                            new SqlParameter("@HEID", Invoiceresult.Result.EntityId.ToString())
                                                        );
                                                        cnSmpBusinessConnect3.Open();
                                                        BOID = Convert.ToString(cmSmpBusinessConnect3.ExecuteScalar());
                                                        cnSmpBusinessConnect3.Close();


                                                    }
                                                    ;
                                                }

                                                string BOCODE = string.Empty;
                                                using (SqlConnection cnSmpBusinessConnect2 = new global::TalriRel.Connections.Connection().MobileConnection())
                                                {
                                                    // A single document is marked sent by its ID; a
                                                    // merged document marks every WDOC sharing its
                                                    // PDOCID, so the whole group is recorded as one
                                                    // remote document.
                                                    if (!merge)
                                                    {
                                                        using (SqlCommand cmWDOC = new SqlCommand())
                                                        {
                                                            cmWDOC.Connection = cnSmpBusinessConnect2;
                                                            cmWDOC.CommandText = "Update WDOC set SENT=1,BOID=@BOID,BOCODE=@BOCODE where ID=@ID;";
                                                            cmWDOC.Parameters.Add(new SqlParameter("@ID", rw["ID"]));
                                                            cmWDOC.Parameters.Add(new SqlParameter("@BOID", Invoiceresult.Result.EntityId.ToString()));
                                                            cmWDOC.Parameters.Add(new SqlParameter("@BOCODE", BOID));
                                                            using (SqlDataAdapter daWDOC = new SqlDataAdapter(cmWDOC))
                                                            {
                                                                DataTable dt1 = new DataTable();

                                                                // Fill is used here only to run the UPDATE; dt1
                                                                // receives no rows.
                                                                daWDOC.Fill(dt1);
                                                            };
                                                        }
                                                    }
                                                    else
                                                    {

                                                        using (SqlCommand cmWDOC = new SqlCommand())
                                                        {
                                                            cmWDOC.Connection = cnSmpBusinessConnect2;
                                                            cmWDOC.CommandText = "Update WDOC set SENT=1,BOID=@BOID,BOCODE=@BOCODE where PDOCID=@PDOCID;";
                                                            cmWDOC.Parameters.Add(new SqlParameter("@PDOCID", rw["PDOCID"]));
                                                            cmWDOC.Parameters.Add(new SqlParameter("@BOID", Invoiceresult.Result.EntityId.ToString()));
                                                            cmWDOC.Parameters.Add(new SqlParameter("@BOCODE", BOID));
                                                            using (SqlDataAdapter daWDOC = new SqlDataAdapter(cmWDOC))
                                                            {
                                                                DataTable dt1 = new DataTable();

                                                                daWDOC.Fill(dt1);
                                                            };
                                                        };
                                                    }

                                                    using (SqlCommand cmWDOC = new SqlCommand())
                                                    {
                                                        cmWDOC.Connection = cnSmpBusinessConnect2;
                                                        // The parent document's BOID is read. A null PDOCID
                                                        // matches no row, and ExecuteScalar returns null; a
                                                        // parent without a BOID returns DBNull, which reads
                                                        // as "". In both cases BOCODE stays empty.
                                                        cmWDOC.CommandText = "select boid from wdoc where id=@FirstID;";
                                                        cmWDOC.Parameters.Add(new SqlParameter("@FirstID", rw["PDOCID"]));
                                                        cnSmpBusinessConnect2.Open();
                                                        object oBOID = null;
                                                        oBOID = cmWDOC.ExecuteScalar();
                                                        if (oBOID != null) 
                                                        {
                                                            BOCODE = oBOID.ToString();
                                                        }
                                                   
                                                        cnSmpBusinessConnect2.Close();
                                                    }
                                                    ;

                                                }

                                                if (!string.IsNullOrEmpty(BOCODE)) //parent order for children exists
                                                {
                                                    // The exported lines, the parent's BOID and the new
                                                    // entity id are passed to PylonMetasximatismos only
                                                    // when the parent already exists remotely.
                                                    int getDocRes = PylonMetasximatismos(ExportTable, BOCODE, Invoiceresult.Result.EntityId.ToString(), 0, 0);
                                                }
                                              

                                                // Printing runs only after a successful post, and
                                                // only when the row names a printer. The form's
                                                // extension picks the engine: .rpt files use Crystal
                                                // Reports, and any other file goes to
                                                // PrintDevexpress from the same CrystalReports
                                                // folder.
                                                if (!string.IsNullOrEmpty(rw["Printer"].ToString()))
                                                {
                                                    if (rw["PrintForm"].ToString().EndsWith(".rpt"))
                                                    {
                                                        try
                                                        {
                                                            DiskFileDestinationOptions crDestinationOptions = new DiskFileDestinationOptions();

                                                            HTMLFormatOptions htmlFormatOptions = new HTMLFormatOptions();
                                                            ReportDocument oReport = new ReportDocument();
                                                            oReport.Load(AppDomain.CurrentDomain.BaseDirectory + @"CrystalReports\" + rw["PrintForm"].ToString());

                                                            DataTable dtData = new DataTable();

                                                            var rowConnection = ReadXml.Connection.Tables[("GalaxyConnection")].Rows[0];

                                                            // The report's database logon uses the UserID and
                                                            // Password of the GalaxyConnection settings row, and
                                                            // its first parameter receives the new entity id.
                                                            oReport.SetDatabaseLogon(rowConnection["UserID"].ToString().Trim(), rowConnection["Password"].ToString().Trim());
                                                            oReport.SetParameterValue(0, Invoiceresult.Result.EntityId.ToString());


                                                            ExportOptions CrExportOptions = oReport.ExportOptions;

                                                            CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                                                            CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                                                            CrExportOptions.FormatOptions = htmlFormatOptions;

                                                            oReport.PrintOptions.PrinterName = rw["Printer"].ToString();
                                                            // The copy count comes from PrintCopies with
                                                            // collation on, and a start and end page of 0 print
                                                            // the whole report.
                                                            oReport.PrintToPrinter(int.Parse(rw["PrintCopies"].ToString()), true, 0, 0);
                                                            oReport.Close();

                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            // Print failures are logged under their own name and
                                                            // do not affect the document, which is already
                                                            // marked sent.
                                                            SetError.NewError("PrintWMSComInvoice", ex.ToString() + "\nWDOCID: " + rw["ID"]?.ToString(), ex.Message);
                                                        }

                                                    }
                                                    else
                                                    {
                                                        // This uses the same form folder, printer, entity id
                                                        // and copy count as the Crystal branch.
                                                        PrintDevexpress(AppDomain.CurrentDomain.BaseDirectory + @"CrystalReports\" + rw["PrintForm"].ToString(),
                                                                              rw["Printer"].ToString(),
                                                                              Invoiceresult.Result.EntityId.ToString(),
                                                                              int.Parse(rw["PrintCopies"].ToString()));
                                                    }
                                                }
                                            }
                                            else if (Invoiceresult.Status == "ERROR" && !Invoiceresult.Error.Contains("No cookie provided"))
                                            {
                                                // ERROR replies are logged with the document ID,
                                                // except those about a missing cookie. In every
                                                // non-OK case SENT is left unchanged.
                                                SetError.NewError("SyncWMSComInvoice1", Invoiceresult.Error + "\nWDOCID: " + rw["ID"]?.ToString(), Invoiceresult.Error + "\nWDOCID: " + rw["ID"]?.ToString());
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // The shared connection is closed so that the next row's
                                        // explicit Open does not throw because the connection is
                                        // still open after a failure in mid-query.
                                        cnSmpBusinessConnect.Close();
                                        SetError.NewError("SyncWMSComInvoice1", ex.ToString() + "\nWDOCID: " + rw["ID"]?.ToString(), ex.Message + "\nWDOCID: " + rw["ID"]?.ToString());
                                    }

                                }
                            };

                        }
                        catch (Exception ex)
                        {
                            // Failures outside the per-row loop end the whole run; they are
                            // written to the console and logged, and the busy flag is cleared
                            // after the awaited task returns.
                            string merr = ex.ToString() ?? "";
                            Console.WriteLine(merr);
                            SetError.NewError("SyncWMSComInvoice3", ex, ex.Message);
                        }
                    });
                    PylonSynchronisation.isWMSComInvoiceBusy = false;

                };
            }
            catch (Exception ex)
            {
                string merr = ex.ToString() ?? "";
                Console.WriteLine(merr);
                // This catch also clears the busy flag, so an exception raised around the
                // background task does not block later runs.
                SetError.NewError("SyncWMSComInvoice4", ex, ex.Message);
                PylonSynchronisation.isWMSComInvoiceBusy = false;
            }
        }


        #endregion









    }


}
