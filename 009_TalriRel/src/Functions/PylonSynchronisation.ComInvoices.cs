/*
 * Sends queued documents from the mobile database to a REST endpoint and, when the endpoint
 * accepts one, writes the result back to both the mobile and back-office databases. The pending
 * headers come from SYSTEM_DOC_TO_SEND and their lines from SYSTEM_DOD_TO_SEND. Each header is
 * turned into a PylonInvoice and posted with a fresh login cookie. On an OK reply the document is
 * marked sent with the returned entity id and its back-office code. If the document's DotID is
 * listed in the PickingComInvoices setting, the picked quantities and invoice history are also
 * added to the source document named by Number2, and then PylonMetasximatismos runs. The static
 * flag isComInvoiceBusy keeps runs from overlapping, and each failing document is logged while the
 * loop moves on to the next.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using RestSharp;
using Newtonsoft.Json;
using TalriRel.Settings;
using TalriRel.Entities;

namespace TalriRel.Functions
{
    partial class PylonSynchronisation
    {
        /// <summary>
        /// Being async void, this hands control back to the caller at the first await, and the
        /// caller cannot wait for it or see its exceptions. Every failure is therefore caught and
        /// logged inside the method instead of being passed up.
        /// </summary>
        public static async void SyncComInvoice()
        {
            try
            {
                // A call that arrives while an earlier pass is still running does nothing, so two
                // passes never post the same pending rows at once.
                if (!isComInvoiceBusy)
                {
                    // The flag is set before the await, so any call made while the background work
                    // runs already sees it as busy.
                    isComInvoiceBusy = true;
                    // The SQL and HTTP calls below are all synchronous, so the whole pass runs on
                    // a thread-pool thread.
                    await Task.Run(() =>
                    {
                        try
                        {
                            var ds = new DataSet();
                            var configuration = ReadXml.Galaxy;
                            // SqlDataAdapter.Fill opens a closed connection itself and closes it
                            // again afterwards, which is why this connection is never opened by
                            // hand.
                            using var con = new Connections.Connection().MobileConnection();
                            // Only rows whose type is 0, 3 or 4 are picked up. The code later
                            // tells type 4 apart from the other two.
                            using var cmd = new SqlCommand
                            {
                                Connection = con,
                                CommandText = "select * from SYSTEM_DOC_TO_SEND where type in (0,3,4)"
                            };
                            using var da = new SqlDataAdapter(cmd);
                            var tableDoc = new DataTable
                            {
                                TableName = "DOC"
                            };
                            da.Fill(tableDoc);
                            // ID is declared as the table's key. The loop below still walks the
                            // rows in order and never looks one up by key.
                            tableDoc.PrimaryKey = new[] { tableDoc.Columns["ID"] };
                            ds.Tables.Add(tableDoc);
                            DataTable tableDod = new DataTable();
                            var tableDoc2 = ds.Tables["DOC"];
                            // The endpoint address and API key come from the first row of
                            // PylonExtConnection. If that table has no rows, Rows[0] throws, the
                            // outer catch logs SyncComInvoice3, and no document is sent in this
                            // pass.
                            var tableconnections = ReadXml.Connection.Tables["PylonExtConnection"];
                            var url = tableconnections.Rows[0]["baseurl"].ToString();
                            var apikey = tableconnections.Rows[0]["apicode"].ToString();
                            // Each document gets its own try block. A failure logs the document's
                            // ID and moves on to the next row, and this code does not mark the
                            // failed document as sent.
                            foreach (DataRow row in tableDoc2.Rows)
                            {
                                try
                                {
                                    // Type 4 is posted with the integration type TallenoPurInv,
                                    // and types 0 and 3 with TallenoSales. Trim lets a padded
                                    // value such as "4 " still match.
                                    var inttype = "TallenoSales";
                                    if (row["TYPE"].ToString().Trim() == "4")
                                    {
                                        inttype = "TallenoPurInv";
                                    }
                                    // A new client and a new POST request to the postdata resource
                                    // are built for every document.
                                    var client = new RestClient(url);
                                    var request = new RestRequest("postdata", Method.POST);
                                    var pinvoice = new PylonInvoice();
                                    pinvoice.SupplierID = row["SuppBOID"].ToString();
                                    pinvoice.SupplierSiteID = row["SuppSiteBOID"].ToString();
                                    // CustBOID and WarBOID are lower-cased before sending, while
                                    // SupplierID, SupplierSiteID and the agent id are sent as
                                    // stored.
                                    pinvoice.CstmID = row["CustBOID"].ToString().ToLower();
                                    pinvoice.CstmName = row["CUSNAME"].ToString();
                                    pinvoice.CstmTIN = row["CUSTAXCODE"].ToString();
                                    pinvoice.CstmEmail = row["EMAIL"].ToString();
                                    pinvoice.SeriesCode = row["DOTCODE"].ToString();
                                    pinvoice.CsbrName = row["ADRCODE"].ToString();
                                    pinvoice.PmmtCode = row["PAYCODE"].ToString();
                                    pinvoice.Street = row["ADDRESS"].ToString();
                                    pinvoice.WarID = row["WarBOID"].ToString().ToLower();
                                    pinvoice.PostalCode = row["ZIP"].ToString();
                                    pinvoice.City = row["CITY"].ToString();
                                    pinvoice.Phone1 = row["TEL"].ToString();
                                    pinvoice.Notes = row["Notes"].ToString();
                                    pinvoice.shipCode = row["SHIPCODE"].ToString();
                                    pinvoice.TransportPurposeID = row["TransportPurposeBOID"].ToString();
                                    pinvoice.FirstBOID = "";
                                    pinvoice.agent = row["SlmBOID"].ToString();
                                    // tableDod is replaced for each document. Only the lines of
                                    // the current header are kept, and the picking updates further
                                    // down read them again.
                                    tableDod = new DataTable();
                                    using (var con2 = new Connections.Connection().MobileConnection())
                                    {
                                        using (var cmd2 = new SqlCommand())
                                        {
                                            cmd2.Connection = con2;
                                            cmd2.CommandText = "select * from SYSTEM_DOD_TO_SEND where DOCID=@DOCID";
                                            // The lines are loaded with a parameter on the
                                            // header's ID, so every row in tableDod belongs to
                                            // this document.
                                            cmd2.Parameters.Add(new SqlParameter("@DOCID", row["ID"]));
                                            using var da2 = new SqlDataAdapter(cmd2);
                                            tableDod.TableName = "DOD";
                                            da2.Fill(tableDod);
                                        }
                                    }
                                    var lines = new List<PylonLine>();
                                    foreach (DataRow row2 in tableDod.Rows)
                                    {
                                        // Price and ITEMS are converted to text and parsed as
                                        // decimals in the current culture. An empty or DBNull
                                        // value becomes "", which makes decimal.Parse throw, and
                                        // the per-document catch then logs the document without
                                        // posting it.
                                        lines.Add(new PylonLine()
                                        {
                                            CenlItemCode = row2["CODE"].ToString(),
                                            CenlPrice = decimal.Parse(row2["Price"].ToString()),
                                            CenlAMeasurementQty = decimal.Parse(row2["ITEMS"].ToString())
                                        });
                                    }
                                    pinvoice.pylonLines = lines;
                                    // The invoice is serialised to a JSON string, and every
                                    // occurrence of the text "pylonLines" is replaced with
                                    // "Lines", so the endpoint receives the lines under that key.
                                    // The string is then put into the outer body as a string
                                    // value, not as a nested object.
                                    var body = JsonConvert.SerializeObject(pinvoice).Replace("pylonLines", "Lines");
                                    var ccookie = string.Empty;
                                    // Login() returns a task, and reading Result blocks this
                                    // worker thread until it finishes. A new login is done for
                                    // every document, and its cookie goes into the request.
                                    var loginResponse = Login();
                                    ccookie = loginResponse.Result.cookie;
                                    // The anonymous object's property names (cookie, apikey,
                                    // inttype, body) become the JSON keys of the POST body.
                                    request.AddJsonBody(new
                                    {
                                        cookie = ccookie,
                                        apikey,
                                        inttype,
                                        body
                                    });
                                    // The response content is parsed by hand below. If the content
                                    // is not valid JSON, the parse throws and the per-document
                                    // catch logs it.
                                    IRestResponse<Response> response = client.Execute<Response>(request);
                                    string tempResult = response.Content;
                                    Response result =
                                        JsonConvert.DeserializeObject<Response>(response.Content);
                                    // The "Result" property is taken out as raw JSON text and
                                    // deserialised again as a plain object. Member lookups such as
                                    // EntityId on result.Result are therefore resolved at run
                                    // time, and a reply without EntityId throws into the
                                    // per-document catch.
                                    var sss = Convert.ToString(Newtonsoft.Json.Linq.JObject.Parse(tempResult)["Result"]);
                                    result.Result = JsonConvert.DeserializeObject<object>(sss);

                                    if (result != null)
                                    {
                                        if (result.Status == "OK")
                                        {
                                            var cinvoiceno = "";
                                            using (var con2 = new Connections.Connection().BackOfficeConnection())
                                            {
                                                using var cmd2 = new SqlCommand();
                                                cmd2.Connection = con2;
                                                cmd2.CommandText = "Select HEDOCCODE From HEDOCENTRIES where heid=@HEID";
                                                // The entity id returned by the endpoint is turned
                                                // into a string and used as the back-office HEID to
                                                // find the document code.
                                                cmd2.Parameters.Add(new SqlParameter("@HEID", result.Result.EntityId.ToString()));
                                                con2.Open();
                                                // The document code is read from the back office
                                                // using the entity id returned by the API. If no
                                                // entry is found, ExecuteScalar returns null and
                                                // the code is left empty.
                                                cinvoiceno = Convert.ToString(cmd2.ExecuteScalar());
                                                con2.Close();
                                            }
                                            using (var con2 = new Connections.Connection().MobileConnection())
                                            {
                                                using var cmd2 = new SqlCommand();
                                                cmd2.Connection = con2;
                                                // This update marks the mobile document sent and
                                                // stores the back-office id and code. It runs before
                                                // the picking updates below, so if one of those
                                                // throws, the document is already recorded as sent
                                                // and the catch only logs the error.
                                                cmd2.CommandText = "update doc set sent=1,boid=@BOID,BOCODE=@BOCODE where ID=@ID";
                                                cmd2.Parameters.Add(new SqlParameter("@ID", row["ID"].ToString()));
                                                cmd2.Parameters.Add(new SqlParameter("@BOID", result.Result.EntityId.ToString()));
                                                cmd2.Parameters.Add(new SqlParameter("@BOCODE", cinvoiceno));
                                                con2.Open();
                                                cmd2.ExecuteNonQuery();
                                                con2.Close();
                                            }
                                            var pn = "";
                                            // The PickingComInvoices setting holds a
                                            // comma-separated list of DotID values. If no setting
                                            // row exists, ExecuteScalar returns null and pn stays
                                            // empty.
                                            using (var sqlConnection = new SqlConnection(Connections.Connection.MobileConnectionString))
                                            {
                                                SqlCommand sqlCommand = new SqlCommand();
                                                sqlCommand.Connection = sqlConnection;
                                                sqlCommand.CommandText = "Select Value1 From MBDevGenSettings where Name=@name;";
                                                sqlCommand.Parameters.Add(new SqlParameter("@name", "PickingComInvoices"));
                                                sqlConnection.Open();
                                                var result1 = sqlCommand.ExecuteScalar();
                                                sqlConnection.Close();
                                                if (result1 != null)
                                                {
                                                    pn = result1.ToString();
                                                }
                                            }
                                            // The values are compared exactly, with no trimming.
                                            // For example, the setting "12,15" matches a DotID of
                                            // 15, but "12, 15" does not, because the second item
                                            // is " 15". An empty setting gives one empty item,
                                            // which matches only an empty DotID.
                                            var pns = pn.Split(',');
                                            bool bdo = false;
                                            for (int i = 0; i < pns.Length; i++)
                                            {
                                                if (pns[i] == row["DotID"].ToString())
                                                {
                                                    bdo = true;
                                                    break;
                                                }
                                            }
                                            object docentryid = null;
                                            int doccustid = 0;
                                            // Number2 holds the ID of the source document and is
                                            // parsed as a double, then cut to an int, so "1234.0"
                                            // gives 1234. An empty value leaves doccustid at 0.
                                            if (!string.IsNullOrEmpty(row["Number2"].ToString()))
                                            {
                                                doccustid = (int)double.Parse(row["Number2"].ToString());
                                            }

                                            if (bdo)
                                            {
                                                using (var sqlConnection = new Connections.Connection().MobileConnection())
                                                {
                                                    using var sqlCommand = new SqlCommand();
                                                    doccustid = (int)double.Parse(row["Number2"].ToString());
                                                    sqlCommand.Connection = sqlConnection;
                                                    // This fetches the back-office id of the source
                                                    // document. If there is no row with that ID,
                                                    // docentryid stays null, the ToString calls further
                                                    // down throw, and the per-document catch logs the
                                                    // error.
                                                    sqlCommand.CommandText =
                                                        "select BOID from DOC where ID=@ID;";
                                                    sqlCommand.Parameters.Add(new SqlParameter("@ID",
                                                        doccustid));
                                                    sqlConnection.Open();
                                                    docentryid = sqlCommand.ExecuteScalar();
                                                    sqlConnection.Close();
                                                }
                                                // The source document and its lines are updated only
                                                // when a nonzero source id was found.
                                                if (doccustid != 0)
                                                {
                                                    using (var con2 = new Connections.Connection().MobileConnection())
                                                    {
                                                        using (var cmd2 = new SqlCommand())
                                                        {
                                                            cmd2.Connection = con2;
                                                            cmd2.CommandText = "update Doc set BDATE=@BDate,Notes=@Notes where id=@DOCID2;";
                                                            // BDATE is set to the current local time, passed as
                                                            // text in the form yyyy-MM-dd HH:mm:ss, and the
                                                            // header's notes are copied onto the source
                                                            // document.
                                                            cmd2.Parameters.Add(new SqlParameter("@BDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                                                            cmd2.Parameters.Add(new SqlParameter("@Notes", row["NOTES"]));
                                                            cmd2.Parameters.Add(new SqlParameter("@DOCID2", doccustid));
                                                            con2.Open();
                                                            cmd2.ExecuteNonQuery();
                                                            con2.Close();
                                                        }
                                                        foreach (DataRow dodrow in tableDod.Rows)
                                                        {
                                                            // This keeps only the lines of the current header.
                                                            // The per-document query already loaded just this
                                                            // DOCID, so the check is expected to pass for every
                                                            // line.
                                                            if (dodrow["DOCID"].Equals(row["ID"]))
                                                            {
                                                                string HEUserDefText02 = "";
                                                                // getBOID resolves the back-office item id for the
                                                                // line's STOID. Together with the source entry id,
                                                                // it selects the matching row in heCentLines.
                                                                var _HEITEMID = getBOID("STO", dodrow["STOID"]);
                                                                string info = cinvoiceno;
                                                                using (var con3 = new Connections.Connection().BackOfficeConnection())
                                                                {
                                                                    using (var cmd3 = new SqlCommand())
                                                                    {
                                                                        cmd3.Connection = con3;
                                                                        cmd3.CommandText =
                                                                            "SELECT isnull(HEUserDefText02,'') FROM heCentLines where hedentid=@hedentid and HEITEMID=@HEITEMID;";
                                                                        cmd3.Parameters.Add(new SqlParameter("@hedentid",
                                                                             docentryid.ToString().ToUpper()));
                                                                        cmd3.Parameters.Add(new SqlParameter("@HEITEMID",
                                                                            _HEITEMID.ToString().ToUpper()));
                                                                        con3.Open();
                                                                        // When no matching line exists, ExecuteScalar
                                                                        // returns null and Convert.ToString turns it into an
                                                                        // empty string, so the history starts out empty.
                                                                        HEUserDefText02 = Convert.ToString(cmd3.ExecuteScalar());
                                                                        con3.Close();
                                                                    }
                                                                    // The new invoice code is added after a slash, and
                                                                    // only the last 100 characters are kept. For
                                                                    // example, history "/A1" with code "B2" becomes
                                                                    // "/A1/B2". A 105-character result loses its first 5
                                                                    // characters, and an empty history becomes "/B2".
                                                                    HEUserDefText02 = HEUserDefText02 + "/" + info;
                                                                    HEUserDefText02 = HEUserDefText02.Substring(Math.Max(0, HEUserDefText02.Length - 100));
                                                                    // cmd4 reuses con3, which was closed after the read
                                                                    // and is opened again just before the update. The
                                                                    // picked quantity is added to HEUserDefNum02, and
                                                                    // the line comment and history are overwritten.
                                                                    using var cmd4 = new SqlCommand
                                                                    {
                                                                        Connection = con3,
                                                                        CommandText =
                                                                            "update heCentLines set HEUserDefNum02=HEUserDefNum02+@PickedQuantity,HEComment=@NOTES,HEUserDefText02=@InvoiceHistory where hedentid=@hedentid and HEITEMID=@HEITEMID;",
                                                                        Parameters =
                                                                        {
                                                                            new SqlParameter("@hedentid",
                                                                                docentryid.ToString().ToUpper()),
                                                                            new SqlParameter("@HEITEMID", _HEITEMID.ToString().ToUpper()),
                                                                        }
                                                                    };
                                                                    cmd4.Parameters.Add(new SqlParameter("@NOTES",
                                                                        string.IsNullOrEmpty(dodrow["NOTES"].ToString())
                                                                            ? DBNull.Value
                                                                            : dodrow["NOTES"]));
                                                                    // An empty ITEMS value is sent as DBNull. In SQL,
                                                                    // adding NULL gives NULL, so HEUserDefNum02 would
                                                                    // become NULL for that line.
                                                                    cmd4.Parameters.Add(new SqlParameter("@PickedQuantity",
                                                                        string.IsNullOrEmpty(
                                                                            dodrow["ITEMS"].ToString())
                                                                            ? DBNull.Value
                                                                            : dodrow["ITEMS"]));
                                                                    cmd4.Parameters.Add(new SqlParameter("@InvoiceHistory", HEUserDefText02));
                                                                    con3.Open();
                                                                    cmd4.ExecuteNonQuery();
                                                                    con3.Close();
                                                                }
                                                                // The mobile copy of the same line is updated the
                                                                // same way: matched by the source document id and
                                                                // STOID, with ITEMSB increased by the picked
                                                                // quantity and Notes2 given the same history string.
                                                                using (var con3 = new Connections.Connection().MobileConnection())
                                                                {
                                                                    using (var cmd4 = new SqlCommand())
                                                                    {
                                                                        cmd4.Connection = con3;
                                                                        cmd4.CommandText =
                                                                            "update dod set ITEMSB=ITEMSB+@ITEMSB,Notes=@NOTES,Notes2=@InvoiceHistory where docid=@ID and stoid=@STOID";
                                                                        cmd4.Parameters.Add(new SqlParameter("@ID",
                                                                            doccustid));
                                                                        cmd4.Parameters.Add(new SqlParameter("@ITEMSB",
                                                                            string.IsNullOrEmpty(dodrow["ITEMS"].ToString())
                                                                                ? DBNull.Value
                                                                                : dodrow["ITEMS"]));
                                                                        cmd4.Parameters.Add(new SqlParameter("@NOTES",
                                                                            string.IsNullOrEmpty(dodrow["NOTES"].ToString())
                                                                                ? DBNull.Value
                                                                                : dodrow["NOTES"]));
                                                                        cmd4.Parameters.Add(new SqlParameter("@InvoiceHistory", HEUserDefText02));
                                                                        cmd4.Parameters.Add(new SqlParameter("@STOID", dodrow["StoID"]));
                                                                        con3.Open();
                                                                        cmd4.ExecuteNonQuery();
                                                                        con3.Close();
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // This runs once per document, after all its lines
                                                        // have been updated. It receives the lines, the
                                                        // source back-office id, the new entity id and two
                                                        // zero arguments.
                                                        int transformationResult = PylonMetasximatismos(tableDod, docentryid.ToString(), result.Result.EntityId.ToString(), 0, 0);
                                                        using (var sqlConnection = new Connections.Connection().BackOfficeConnection())
                                                        {
                                                            using (var cmd3 = new SqlCommand
                                                            {
                                                                Connection = sqlConnection,
                                                                CommandText = "update hedocentries set HEREMARKS=@NOTES,HEUSERDEFBOOL01=0 where HEID=@HEID;"
                                                            })
                                                            {
                                                                // The source back-office header gets the current
                                                                // document's notes as remarks, and HEUSERDEFBOOL01
                                                                // is cleared.
                                                                cmd3.Parameters.Add(new SqlParameter("@HEID", docentryid));
                                                                cmd3.Parameters.Add(new SqlParameter("@NOTES", row["Notes"] == null ? DBNull.Value : row["Notes"]));
                                                                sqlConnection.Open();
                                                                cmd3.ExecuteNonQuery();
                                                                sqlConnection.Close();
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (result.Status == "ERROR" && !result.Error.Contains("No cookie provided"))
                                        {
                                            // Other ERROR replies are logged with the document ID.
                                            // Replies that complain of a missing cookie, and
                                            // statuses other than OK and ERROR, are passed over
                                            // without a log entry.
                                            SetError.NewError("SyncComInvoice1", "DOCID: " + row["ID"] + " " + result.Error, "DOCID: " + row["ID"] + " " + result.Error);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Both the full exception text and its message are logged with
                                    // the document ID, and the loop then goes on to the next
                                    // document.
                                    SetError.NewError("SyncComInvoice2", "DOCID: " + row["ID"] + " " + ex, "DOCID: " + row["ID"] + " " + ex.Message);
                                    Console.WriteLine(ex);
                                }
                            }
                        }
                        catch (Exception ex2)
                        {
                            // Failures here come from loading the queue or the connection
                            // settings, and they end the whole pass without sending anything more.
                            Console.WriteLine(ex2);
                            SetError.NewError("SyncComInvoice3", ex2, ex2.Message);
                        }
                    });
                    // The inner catches absorb the errors from the background work, so the flag is
                    // cleared here once it finishes. This lets the next call start a new pass.
                    isComInvoiceBusy = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                SetError.NewError("SyncComInvoice4", ex, ex.Message);
                // The flag is also cleared when an exception gets past the inner handlers, so the
                // busy state does not stay stuck and block every later run.
                isComInvoiceBusy = false;
            }

        }
    }
}
