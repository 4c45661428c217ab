/*
 * Pushes pending item-invoice documents from the mobile database to the Pylon web API, then copies
 * the outcome back into the mobile and back-office databases. SyncItemInvoice reads the type 2
 * headers and handles each one in turn. For each, it loads the lines, logs in, posts the document
 * as JSON and, on an OK status, stores the returned entity ID and back-office code on the mobile
 * document. It then matches the header's DOTID against the PickingDot,
 * SendInnerTransferFromPickingDot and ReceiveInnerTransferDot settings to choose which linked
 * documents get accumulated quantities, notes and a rolling invoice history on both sides. Each
 * document has its own try block, and the shared isItemInvoiceBusy flag makes a call that finds it
 * set return without work.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using TalriRel.Settings;
using RestSharp;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalriRel.Entities;
using TalriRel.Connections;

namespace TalriRel.Functions
{
    partial class PylonSynchronisation
    {
        /// <summary>
        /// Runs one synchronisation pass without returning a task, so callers cannot await it or
        /// observe its errors. Control goes back to the caller at the await below, and the rest
        /// finishes on a thread-pool thread. Exceptions are caught at three levels: per document,
        /// around the whole task body, and in the outer catch. All three log through
        /// SetError.NewError.
        /// </summary>
        public async static void SyncItemInvoice()
        {
            try
            {
                // isItemInvoiceBusy is shared with every other call of this method. A call that
                // finds it set returns at once without touching the database. The flag stays set
                // until the awaited task has ended.
                if (!isItemInvoiceBusy)
                {
                    isItemInvoiceBusy = true;

                    // All the database and HTTP work below is synchronous, so it runs inside
                    // Task.Run, off the caller's thread. Awaiting it makes the flag reset further
                    // down wait until the whole batch has finished.
                    await Task.Run(() =>
                    {
                        try
                        {
                            DataSet ds = new DataSet();

                            // SqlDataAdapter.Fill opens a closed connection itself and closes it
                            // again afterwards. That is why this read needs no explicit Open,
                            // unlike the ExecuteScalar and ExecuteNonQuery calls further down.
                            using (SqlConnection MobileDb = new Connection().MobileConnection())
                            {
                                using (SqlCommand MobileCommand = new SqlCommand())
                                {
                                    MobileCommand.Connection = MobileDb;
                                    // Only headers of type 2 are picked up, with every column
                                    // selected. The loop reads many of these columns by name
                                    // (DOTCODE, WARBOID, DOTID, String0, String2, bool0, SlmName
                                    // and more). A column absent from the result makes the DataRow
                                    // indexer throw an ArgumentException for that document.
                                    MobileCommand.CommandText = @"Select * from SYSTEM_DOC_TO_SEND where type=2";

                                    using (SqlDataAdapter MobileDa = new SqlDataAdapter(MobileCommand))
                                    {
                                        DataTable MobileDaTable = new DataTable();
                                        MobileDaTable.TableName = "DOC";
                                        MobileDa.Fill(MobileDaTable);
                                        // Making ID the primary key requires unique, non-null IDs.
                                        // If the query returns a duplicate or null ID, setting the
                                        // key throws before the loop starts. The catch around the
                                        // task body then logs it, and no document is sent in that
                                        // pass.
                                        MobileDaTable.PrimaryKey = new DataColumn[] { MobileDaTable.Columns["ID"] };


                                        ds.Tables.Add(MobileDaTable);
                                    }
                                }
                            }

                            DataTable dtnew = new DataTable();



                            DataTable doc = ds.Tables["DOC"];

                            // The API base URL and api code come from the first row of the
                            // PylonExtConnection table held by ReadXml.Connection. They are read
                            // once per pass and shared by every post below. If that table or its
                            // first row is absent, the pass ends in the task-level catch before
                            // any document is processed.
                            var path = ReadXml.Connection.Tables["PylonExtConnection"];
                            string baseurl = path.Rows[0]["baseurl"].ToString();
                            string apicode = path.Rows[0]["apicode"].ToString();

                            // Each header row is processed in its own try block. A failure on one
                            // document (an unparsable number, an unreachable API, an absent
                            // setting) is logged with that document's ID, and the loop continues
                            // with the next header.
                            foreach (DataRow row in doc.Rows)
                            {
                                try
                                {
                                    // Despite its name, LoginUrl is not part of the address. It is
                                    // sent as the command field of the posted body, while the HTTP
                                    // resource is always postdata.
                                    string LoginUrl = "TallenoItemInv";

                                    // A new RestClient and POST request are built for each
                                    // document against the base URL read from the settings.
                                    var client = new RestClient(baseurl);
                                    var request = new RestRequest("postdata", Method.POST);

                                    Entities.PylonInvoice PylonInvoice = new Entities.PylonInvoice();
                                    PylonInvoice.SeriesCode = row["DOTCODE"].ToString();
                                    // Both warehouse IDs are lower-cased before sending. The
                                    // branch IDs, notes, agent and transport purpose go out
                                    // exactly as stored, and FirstBOID is always sent as an empty
                                    // string.
                                    PylonInvoice.WarID = row["WARBOID"].ToString().ToLower();
                                    PylonInvoice.WarID2 = row["WARBOID2"].ToString().ToLower();
                                    PylonInvoice.BraID = row["BRABOID"].ToString();
                                    PylonInvoice.BraID2 = row["BRABOID2"].ToString();
                                    PylonInvoice.Notes = row["Notes"].ToString();
                                    PylonInvoice.agent = row["SlmBOID"].ToString();
                                    PylonInvoice.TransportPurposeID = row["TransportPurposeBOID"].ToString();
                                    PylonInvoice.FirstBOID = "";

                                    DataTable dt = new DataTable();

                                    using (SqlConnection MobileDb = new Connection().MobileConnection())
                                    {
                                        using (SqlCommand MobileCommand = new SqlCommand())
                                        {
                                            MobileCommand.Connection = MobileDb;
                                            // The lines are read per document, with DOCID bound as
                                            // a parameter to this header's ID. They go into the
                                            // separate table dt, which is reused below for all of
                                            // the linked-document updates.
                                            MobileCommand.CommandText = @"select * from SYSTEM_DOD_TO_SEND where DOCID=@DOCID";

                                            MobileCommand.Parameters.Add(new SqlParameter("@DOCID", row["ID"]));

                                            using (SqlDataAdapter MobileDa = new SqlDataAdapter(MobileCommand))
                                            {
                                                dt.TableName = "DOD";

                                                MobileDa.Fill(dt);
                                            }
                                        }
                                    }


                                    List<PylonLine> PylonLines = new List<PylonLine>();

                                    // Every line needs Price and ITEMS values that decimal.Parse
                                    // accepts under the current culture. A DBNull becomes an empty
                                    // string and throws FormatException, which ends this document
                                    // before anything is posted. A header with no lines is still
                                    // posted, with an empty list.
                                    foreach (DataRow rowdt in dt.Rows)
                                    {
                                        PylonLines.Add(new PylonLine
                                        {
                                            CenlItemCode = rowdt["CODE"].ToString(),
                                            CenlPrice = decimal.Parse(rowdt["Price"].ToString()),
                                            CenlAMeasurementQty = decimal.Parse(rowdt["ITEMS"].ToString())
                                        });
                                    }
                                    PylonInvoice.pylonLines = PylonLines;

                                    // Every occurrence of the text pylonLines in the serialized
                                    // JSON is replaced by Lines, which renames the list property
                                    // key in the posted header. The replacement works on the whole
                                    // string, so the same text inside a field value such as Notes
                                    // is changed as well.
                                    string json = JsonConvert.SerializeObject(PylonInvoice).Replace("pylonLines", "Lines");
                                    string cookie = string.Empty;

                                    // Login is called once for every document, so each post
                                    // carries a cookie taken from the Result of its own fresh
                                    // login response.
                                    Response RespLogin = Login();

                                    cookie = RespLogin.Result.cookie;
                                    // The invoice JSON travels as a string inside the header
                                    // field, not as a nested object. It sits next to the session
                                    // cookie, the api code and the command name.
                                    request.AddJsonBody(new { cookie = cookie, apicode = apicode, command = LoginUrl, header = json});

                                    IRestResponse<Response> response = client.Execute<Response>(request);

                                    var jsonstring = response.Content;
                                    // The response body is parsed twice: once into Response, for
                                    // Status and Error, and once as a JObject, to take its Result
                                    // member. Content that is not a JSON object, such as an empty
                                    // body after a failed connection, makes one of these steps
                                    // throw. The document then goes to the per-document catch.
                                    Response logresp = JsonConvert.DeserializeObject<Response>(response.Content);

                                    var str = Convert.ToString(JObject.Parse(jsonstring)["Result"]);

                                    // Result is replaced by its own JSON re-read into a plain
                                    // Json.NET object, so that its EntityId member can be read by
                                    // name in the OK branch below.
                                    logresp.Result = JsonConvert.DeserializeObject<object>(str);

                                    if (logresp != null)
                                    {
                                        // Only an OK status leads to any writes, and they run in a
                                        // fixed order. First the back-office code is fetched, then
                                        // the mobile document is marked sent, then the three
                                        // series settings are loaded, and finally any linked
                                        // documents are updated.
                                        if (logresp.Status == "OK")
                                        {

                                            string BOCode = "";

                                            using (SqlConnection BOCon = new Connection().BackOfficeConnection())
                                            {
                                                using (SqlCommand BOCom = new SqlCommand())
                                                {
                                                    BOCom.Connection = BOCon;
                                                    // The ERP document code is read straight from the
                                                    // back-office database using the entity ID the API
                                                    // returned. If no row matches, ExecuteScalar returns
                                                    // null and the code is left empty.
                                                    BOCom.CommandText = "Select HEDOCCODE From HEDOCENTRIES where heid=@HEID";
                                                    BOCom.Parameters.Add(new SqlParameter("@HEID", logresp.Result.EntityId.ToString()));

                                                    // Commands do not open their own connection, so each
                                                    // ExecuteScalar and ExecuteNonQuery in this method
                                                    // sits between an explicit Open and Close. The using
                                                    // blocks still dispose the connection if the call
                                                    // throws.
                                                    BOCon.Open();
                                                    BOCode = Convert.ToString(BOCom.ExecuteScalar());
                                                    BOCon.Close();
                                                }
                                            }


                                            using (SqlConnection MobileDb = new Connection().MobileConnection())
                                            {
                                                using (SqlCommand MobileCommand = new SqlCommand())
                                                {
                                                    MobileCommand.Connection = MobileDb;
                                                    // The mobile document is marked sent and given the
                                                    // new back-office ID and code before any
                                                    // linked-document update runs. If a later step
                                                    // throws, the catch logs it, but this update has
                                                    // already been saved.
                                                    MobileCommand.CommandText = @"update doc set sent=1,boid=@BOID,BOCODE=@BOCODE where ID=@ID";
                                                    MobileCommand.Parameters.Add(new SqlParameter("@ID", row["ID"].ToString()));
                                                    MobileCommand.Parameters.Add(new SqlParameter("@BOID", logresp.Result.EntityId.ToString()));
                                                    MobileCommand.Parameters.Add(new SqlParameter("@BOCODE", BOCode));

                                                    MobileDb.Open();
                                                    MobileCommand.ExecuteNonQuery();
                                                    MobileDb.Close();
                                                }
                                            }


                                            // DOTPI, DOTOT and DOTIR receive the series IDs stored
                                            // under PickingDot, SendInnerTransferFromPickingDot
                                            // and ReceiveInnerTransferDot. DOTIT is filled later
                                            // with the back-office ID of whichever linked document
                                            // is being updated.
                                            string DOTPI = "";
                                            string DOTIT = "";
                                            string DOTOT = "";
                                            string DOTIR = "";

                                            // This one connection is shared by every mobile
                                            // command in the linked-document steps, including
                                            // those inside the line loops. Each command opens it
                                            // and closes it again before the next one runs,
                                            // because opening a SqlConnection that is already open
                                            // throws.
                                            using (SqlConnection MobileDb = new Connection().MobileConnection())
                                            {

                                                using (SqlCommand MobileCommand = new SqlCommand())
                                                {
                                                    MobileCommand.Connection = MobileDb;
                                                    MobileCommand.CommandText = @"select Value1 from MBDevGenSettings where name='PickingDot'";
                                                    MobileDb.Open();
                                                    // All three settings must exist. When no row
                                                    // matches, ExecuteScalar returns null and ToString
                                                    // throws NullReferenceException. That ends this
                                                    // document's processing after the sent mark has
                                                    // already been written.
                                                    DOTPI = MobileCommand.ExecuteScalar().ToString();
                                                    MobileDb.Close();
                                                }


                                                using (SqlCommand MobileCommand = new SqlCommand())
                                                {
                                                    MobileCommand.Connection = MobileDb;
                                                    MobileCommand.CommandText = @"select Value1 from MBDevGenSettings where name='SendInnerTransferFromPickingDot'";
                                                    MobileDb.Open();
                                                    DOTOT = MobileCommand.ExecuteScalar().ToString();
                                                    MobileDb.Close();
                                                }




                                                using (SqlCommand MobileCommand = new SqlCommand())
                                                {
                                                    MobileCommand.Connection = MobileDb;
                                                    MobileCommand.CommandText = @"select Value1 from MBDevGenSettings where name='ReceiveInnerTransferDot'";
                                                    MobileDb.Open();
                                                    DOTIR = MobileCommand.ExecuteScalar().ToString();
                                                    MobileDb.Close();
                                                }


                                                // The header's DOTID decides the path. PickingDot or
                                                // SendInnerTransferFromPickingDot updates the
                                                // document named in String2. ReceiveInnerTransferDot
                                                // updates the documents named in String0 and
                                                // String2. Any other series gets no further updates.
                                                // The comparison is on the string form, so DOTID
                                                // must match the Value1 text exactly.
                                                if (row["DOTID"].ToString() == DOTPI || row["DOTID"].ToString() == DOTOT)
                                                {
                                                    // String2 holds the mobile ID of the linked
                                                    // document. When it is blank, nothing more happens
                                                    // for this header in this branch.
                                                    if (!string.IsNullOrWhiteSpace(row["String2"].ToString()))
                                                    {

                                                        using (SqlCommand MobileCommand = new SqlCommand())
                                                        {
                                                            MobileCommand.Connection = MobileDb;
                                                            // The linked document's BOID becomes DOTIT, the
                                                            // back-office entity ID that the heCentLines and
                                                            // hedocentries updates below match on. A String2
                                                            // with no DOC row makes ToString throw, while a NULL
                                                            // BOID gives an empty DOTIT.
                                                            MobileCommand.CommandText = @"select BOID from DOC where ID=@DOCID";
                                                            MobileCommand.Parameters.Add(new SqlParameter("@DOCID", row["String2"]));

                                                            MobileDb.Open();
                                                            DOTIT = MobileCommand.ExecuteScalar().ToString();
                                                            MobileDb.Close();
                                                        }




                                                        using (SqlCommand MobileCommand = new SqlCommand())
                                                        {

                                                            MobileCommand.Connection = MobileDb;
                                                            MobileCommand.CommandText = @"select cus.name from doc inner join cus on cus.id = doc.cusid where doc.id =@doc";
                                                            MobileCommand.Parameters.Add(new SqlParameter("@doc", row["String2"]));

                                                            MobileDb.Open();
                                                            string CusName = MobileCommand.ExecuteScalar().ToString();
                                                            MobileDb.Close();
                                                        }

                                                        using (SqlCommand MobileCommand = new SqlCommand())
                                                        {
                                                            MobileCommand.Connection = MobileDb;
                                                            // The linked document gets the current local time in
                                                            // BDATE, as a yyyy-MM-dd HH:mm:ss string. Its notes
                                                            // are replaced by this header's notes.
                                                            MobileCommand.CommandText = @"update Doc set BDATE=@BDate,Notes=@Notes where id=@DOCID2;";
                                                            MobileCommand.Parameters.Add(new SqlParameter("@BDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                                                            MobileCommand.Parameters.Add(new SqlParameter("@Notes", row["NOTES"]));
                                                            MobileCommand.Parameters.Add(new SqlParameter("@DOCID2", row["String2"]));

                                                            MobileDb.Open();
                                                            MobileCommand.ExecuteNonQuery();
                                                            MobileDb.Close();
                                                        }

                                                        foreach (DataRow rowdt in dt.Rows)
                                                        {
                                                            // dt holds only lines whose DOCID is this header's
                                                            // ID, so this check repeats that filter. Each line
                                                            // is then applied to the line with the same item on
                                                            // the linked document.
                                                            if (rowdt["DOCID"].Equals(row["ID"]))
                                                            {


                                                                string InvoiceHistory = "";
                                                                object ItemId;
                                                                string InvoiceCode;
                                                                using (SqlConnection backOfficeConnection = new Connection().BackOfficeConnection())
                                                                {
                                                                    InvoiceCode = BOCode;

                                                                    // getBOID turns the line's mobile STOID into the
                                                                    // back-office item ID. Both that value and DOTIT are
                                                                    // upper-cased wherever they serve as heCentLines
                                                                    // keys below.
                                                                    ItemId = getBOID("STO",rowdt["STOID"]);

                                                                    using (SqlCommand boCommand = new SqlCommand())
                                                                    {
                                                                        boCommand.Connection = backOfficeConnection;
                                                                        // The previous invoice history of the matching
                                                                        // heCentLines row is read first, because the new
                                                                        // code is appended to it rather than written over
                                                                        // it.
                                                                        boCommand.CommandText = @"SELECT HEUserDefText02 FROM heCentLines where hedentid=@hedentid and HEITEMID=@HEITEMID;";
                                                                        boCommand.Parameters.Add(new SqlParameter("@hedentid", DOTIT.ToUpper()));
                                                                        boCommand.Parameters.Add(new SqlParameter("@HEITEMID", ItemId.ToString().ToUpper()));
                                                                        backOfficeConnection.Open();
                                                                        // A missing heCentLines row gives null, which is
                                                                        // taken as empty history, as in the receive branch.
                                                                        InvoiceHistory = Convert.ToString(boCommand.ExecuteScalar());
                                                                        backOfficeConnection.Close();
                                                                    }

                                                                    // The history grows as codes joined by slashes and
                                                                    // is cut to its last 100 characters, dropping the
                                                                    // oldest text. For example, 97 stored characters
                                                                    // plus /INV1 gives 102, and Substring(2) keeps the
                                                                    // last 100. With no stored history the result is
                                                                    // just /INV1, and nothing is cut. An empty BOCode
                                                                    // still appends a lone slash.
                                                                    InvoiceHistory = InvoiceHistory + "/" + InvoiceCode;
                                                                    InvoiceHistory = InvoiceHistory.Substring(Math.Max(0, InvoiceHistory.Length - 100));
                                                                    //update The CenOrdPicked Quantity

                                                                    string HEUserDefNum03 = "";

                                                                    using (SqlCommand boCommand = new SqlCommand())
                                                                    {
                                                                        boCommand.Connection = backOfficeConnection;
                                                                        // The running total is read from HEUserDefText03
                                                                        // and, for PickingDot documents, written back to
                                                                        // HEUserDefNum03. No matching row gives "0", and a
                                                                        // NULL column gives an empty string through DBNull.
                                                                        boCommand.CommandText = @"SELECT HEUserDefText03 FROM heCentLines where hedentid=@hedentid and HEITEMID=@HEITEMID;";
                                                                        boCommand.Parameters.Add(new SqlParameter("@hedentid", DOTIT.ToUpper()));
                                                                        boCommand.Parameters.Add(new SqlParameter("@HEITEMID", ItemId.ToString().ToUpper()));
                                                                        backOfficeConnection.Open();
                                                                        object ooo = boCommand.ExecuteScalar();
                                                                        HEUserDefNum03 = ooo == null ? "0" : ooo.ToString();
                                                                        backOfficeConnection.Close();
                                                                    }

                                                                    // A stored value is added to the line quantity, and
                                                                    // an empty one is replaced by it. Stored 2.5 with
                                                                    // ITEMS 4 gives 6.5, no row gives 0 + 4 = 4, and a
                                                                    // NULL column gives 4 as the ITEMS text. Every ITEMS
                                                                    // value already passed decimal.Parse when the
                                                                    // request lines were built, so only a non-numeric
                                                                    // stored value can throw here.
                                                                    HEUserDefNum03 = string.IsNullOrEmpty(HEUserDefNum03) ? rowdt["ITEMS"].ToString() : (decimal.Parse(HEUserDefNum03) + decimal.Parse(rowdt["ITEMS"].ToString())).ToString();


                                                                    SqlCommand boCommand1 = new SqlCommand
                                                                    {
                                                                        Connection = backOfficeConnection
                                                                    };
                                                                    // Only PickingDot documents also store the running
                                                                    // total in HEUserDefNum03. For
                                                                    // SendInnerTransferFromPickingDot documents, only
                                                                    // the picked quantity, comment and history change.
                                                                    // In both cases the database itself adds to
                                                                    // HEUserDefNum02 from its current value, while the
                                                                    // total above is read, summed here and written back
                                                                    // whole.
                                                                    if (row["DOTID"].ToString() == DOTPI)
                                                                    {
                                                                        boCommand1.CommandText = @"update heCentLines set HEUserDefNum02=HEUserDefNum02+@PickedQuantity,HEUserDefNum03=@HEUserDefNum03,HEComment=@NOTES,HEUserDefText02=@InvoiceHistory where hedentid=@hedentid and HEITEMID=@HEITEMID;";
                                                                        boCommand1.Parameters.Add(new SqlParameter("@HEUserDefNum03", decimal.Parse(HEUserDefNum03)));
                                                                    }
                                                                    else
                                                                    {
                                                                        boCommand1.CommandText = @"update heCentLines set HEUserDefNum02=HEUserDefNum02+@PickedQuantity,HEComment=@NOTES,HEUserDefText02=@InvoiceHistory where hedentid=@hedentid and HEITEMID=@HEITEMID;";
                                                                    }

                                                                    boCommand1.Parameters.Add(new SqlParameter("@hedentid", DOTIT.ToUpper()));
                                                                    boCommand1.Parameters.Add(new SqlParameter("@HEITEMID", ItemId.ToString().ToUpper()));
                                                                    // A line NOTES value that is DBNull or empty is sent
                                                                    // as SQL NULL, so HEComment is cleared rather than
                                                                    // left as it was.
                                                                    boCommand1.Parameters.Add(new SqlParameter("@NOTES", string.IsNullOrEmpty(rowdt["NOTES"].ToString()) ? DBNull.Value : rowdt["NOTES"]));
                                                                    boCommand1.Parameters.Add(new SqlParameter("@PickedQuantity", string.IsNullOrEmpty(rowdt["ITEMS"].ToString()) ? DBNull.Value : rowdt["ITEMS"]));
                                                                    boCommand1.Parameters.Add(new SqlParameter("@InvoiceHistory", InvoiceHistory));

                                                                    backOfficeConnection.Open();
                                                                    boCommand1.ExecuteNonQuery();
                                                                    backOfficeConnection.Close();
                                                                }


                                                                using (SqlCommand MobileCommand = new SqlCommand())
                                                                {
                                                                    MobileCommand.Connection = MobileDb;
                                                                    // The linked document's mobile line with the same
                                                                    // STOID mirrors the back-office change. ITEMSB grows
                                                                    // by the line quantity, and Notes2 receives the same
                                                                    // trimmed history string that went to
                                                                    // HEUserDefText02.
                                                                    MobileCommand.CommandText = @"update dod set ITEMSB=ITEMSB+@ITEMSB,Notes=@NOTES,Notes2=@InvoiceHistory where docid=@ID and stoid=@STOID";

                                                                    MobileCommand.Parameters.Add(new SqlParameter("@ID", row["string2"].ToString()));
                                                                    MobileCommand.Parameters.Add(new SqlParameter("@ITEMSB", string.IsNullOrEmpty(rowdt["ITEMS"].ToString()) ? DBNull.Value : rowdt["ITEMS"]));
                                                                    MobileCommand.Parameters.Add(new SqlParameter("@NOTES", string.IsNullOrEmpty(rowdt["NOTES"].ToString()) ? DBNull.Value : rowdt["NOTES"]));
                                                                    MobileCommand.Parameters.Add(new SqlParameter("@InvoiceHistory", InvoiceHistory));
                                                                    MobileCommand.Parameters.Add(new SqlParameter("@STOID", rowdt["STOID"]));

                                                                    MobileDb.Open();
                                                                    MobileCommand.ExecuteNonQuery();
                                                                    MobileDb.Close();
                                                                }

                                                            }
                                                        }

                                                        using (SqlConnection backOfficeConnection = new Connection().BackOfficeConnection())
                                                        {
                                                            using (SqlCommand boCommand = new SqlCommand())
                                                            {
                                                                boCommand.Connection = backOfficeConnection;
                                                                // After all lines, the linked back-office header
                                                                // receives this header's notes as remarks, and
                                                                // HEUSERDEFBOOL01 is set to 0. Here DOTIT is used as
                                                                // stored, not upper-cased as in the line updates.
                                                                boCommand.CommandText = @"update hedocentries set HEREMARKS=@NOTES,HEUSERDEFBOOL01=0 where HEID=@HEID;";
                                                                boCommand.Parameters.Add(new SqlParameter("@HEID", DOTIT));
                                                                boCommand.Parameters.Add(new SqlParameter("@NOTES", row["Notes"] == null ? DBNull.Value : row["Notes"]));

                                                                backOfficeConnection.Open();
                                                                boCommand.ExecuteNonQuery();
                                                                backOfficeConnection.Close();
                                                            }
                                                        }

                                                    }
                                                }


                                                else if (row["DOTID"].ToString() == DOTIR)
                                                {
                                                    // In the ReceiveInnerTransferDot branch, String0 and
                                                    // String2 are handled by two separate blocks, and
                                                    // both can run for one header. The String0 block
                                                    // comes first, and the String2 block later
                                                    // overwrites DOTIT.
                                                    if (!string.IsNullOrWhiteSpace(row["String0"].ToString()))
                                                    {
                                                        using (SqlCommand MobileCommand = new SqlCommand())
                                                        {
                                                            MobileCommand.Connection = MobileDb;
                                                            // As in the picking branch, the String0 document's
                                                            // BOID becomes DOTIT for this block's back-office
                                                            // updates, and the same rules apply for a missing
                                                            // row or a NULL BOID.
                                                            MobileCommand.CommandText = @"select BOID from DOC where ID=@DOCID";
                                                            MobileCommand.Parameters.Add(new SqlParameter("@DOCID", row["String0"]));

                                                            MobileDb.Open();
                                                            DOTIT = MobileCommand.ExecuteScalar().ToString();
                                                            MobileDb.Close();
                                                        }

                                                        using (SqlCommand MobileCommand = new SqlCommand())
                                                        {
                                                            MobileCommand.Connection = MobileDb;
                                                            MobileCommand.CommandText = @"update Doc set BDATE=@BDate,Notes=@Notes where id=@DOCID2;";
                                                            MobileCommand.Parameters.Add(new SqlParameter("@BDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                                                            MobileCommand.Parameters.Add(new SqlParameter("@Notes", row["NOTES"]));
                                                            MobileCommand.Parameters.Add(new SqlParameter("@DOCID2", row["String0"]));

                                                            MobileDb.Open();
                                                            MobileCommand.ExecuteNonQuery();
                                                            MobileDb.Close();
                                                        }

                                                        foreach (DataRow rowdt in dt.Rows)
                                                        {
                                                            if (rowdt["DOCID"].Equals(row["ID"]))
                                                            {

                                                                string InvoiceHistory = "";

                                                                object ItemId;

                                                              // Unlike the picking branch, this block leaves
                                                              // HEUserDefNum02 alone. It only appends to the
                                                              // history, adds the quantity to HEUserDefNum03 and
                                                              // replaces the comment.
                                                              string InvoiceCode = BOCode;

                                                            using (SqlConnection backOfficeConnection = new Connection().BackOfficeConnection())
                                                            {
                                                                    ItemId = getBOID("STO",rowdt["STOID"]);

                                                                    using (SqlCommand boCommand = new SqlCommand())
                                                                    {
                                                                        boCommand.Connection = backOfficeConnection;
                                                                        boCommand.CommandText = @"SELECT HEUserDefText02 FROM heCentLines where hedentid=@hedentid and HEITEMID=@HEITEMID;";
                                                                        boCommand.Parameters.Add(new SqlParameter("@hedentid", DOTIT.ToUpper()));
                                                                        boCommand.Parameters.Add(new SqlParameter("@HEITEMID", ItemId.ToString().ToUpper()));
                                                                        backOfficeConnection.Open();
                                                                        object ooo = boCommand.ExecuteScalar();
                                                                        // A missing heCentLines row leaves the history
                                                                        // empty, so the first entry starts with a slash,
                                                                        // such as /INV1.
                                                                        InvoiceHistory = ooo == null ? "" : ooo.ToString();
                                                                        backOfficeConnection.Close();
                                                                    }
                                                                    InvoiceHistory = InvoiceHistory + "/" + InvoiceCode;
                                                                    InvoiceHistory = InvoiceHistory.Substring(Math.Max(0, InvoiceHistory.Length - 100));

                                                                    string HEUserDefNum03 = "";

                                                                    //update The CenOrderQuantity

                                                                    using (SqlCommand boCommand = new SqlCommand())
                                                                    {
                                                                        boCommand.Connection = backOfficeConnection;
                                                                        // Here the total is read from HEUserDefNum03 itself,
                                                                        // under the same rules as before. Stored 3 plus
                                                                        // ITEMS 2 gives 5, and no row gives 0 + 2 = 2.
                                                                        boCommand.CommandText = @"SELECT HEUserDefNum03 FROM heCentLines where hedentid=@hedentid and HEITEMID=@HEITEMID;";
                                                                        boCommand.Parameters.Add(new SqlParameter("@hedentid", DOTIT.ToUpper()));
                                                                        boCommand.Parameters.Add(new SqlParameter("@HEITEMID", ItemId.ToString().ToUpper()));
                                                                        backOfficeConnection.Open();
                                                                        object ooo = boCommand.ExecuteScalar();
                                                                        HEUserDefNum03 = ooo == null ? "0" : ooo.ToString();

                                                                        backOfficeConnection.Close();

                                                                    }

                                                                    HEUserDefNum03 = string.IsNullOrEmpty(HEUserDefNum03) ? rowdt["ITEMS"].ToString() : (decimal.Parse(HEUserDefNum03) + decimal.Parse(rowdt["ITEMS"].ToString())).ToString();

                                                                    SqlCommand boCommand1 = new SqlCommand
                                                                    {
                                                                        Connection = backOfficeConnection,
                                                                        CommandText = @"update heCentLines set HEComment=@NOTES,HEUserDefNum03=@HEUserDefNum03,HEUserDefText02=@InvoiceHistory where hedentid=@hedentid and HEITEMID=@HEITEMID;",
                                                                        Parameters = {
                                                                            new SqlParameter("@hedentid", DOTIT.ToUpper()),
                                                                            new SqlParameter("@HEITEMID", ItemId.ToString().ToUpper())
                                                                        }
                                                                    };
                                                                    boCommand1.Parameters.Add(new SqlParameter("@NOTES", string.IsNullOrEmpty(rowdt["NOTES"].ToString()) ? DBNull.Value : rowdt["NOTES"]));
                                                                    boCommand1.Parameters.Add(new SqlParameter("@InvoiceHistory", InvoiceHistory));
                                                                    boCommand1.Parameters.Add(new SqlParameter("@HEUserDefNum03", decimal.Parse(HEUserDefNum03)));
                                                                    backOfficeConnection.Open();
                                                                    boCommand1.ExecuteNonQuery();
                                                                    backOfficeConnection.Close();
                                                                }

                                                                using (SqlCommand MobileCommand = new SqlCommand())
                                                                {
                                                                    MobileCommand.Connection = MobileDb;
                                                                    // On the mobile side, only the notes and history of
                                                                    // the String0 document's line change. ITEMSB is left
                                                                    // untouched in this block.
                                                                    MobileCommand.CommandText = @"update dod set Notes=@NOTES,Notes2=@InvoiceHistory where docid=@ID and stoid=@STOID";

                                                                    MobileCommand.Parameters.Add(new SqlParameter("@ID", row["string0"].ToString()));
                                                                    MobileCommand.Parameters.Add(new SqlParameter("@NOTES", rowdt["NOTES"] == null ? DBNull.Value : rowdt["NOTES"]));
                                                                    MobileCommand.Parameters.Add(new SqlParameter("@InvoiceHistory", InvoiceHistory));
                                                                    MobileCommand.Parameters.Add(new SqlParameter("@STOID", rowdt["STOID"]));

                                                                    MobileDb.Open();
                                                                    MobileCommand.ExecuteNonQuery();
                                                                    MobileDb.Close();
                                                                }

                                                            }
                                                        }

                                                        using (SqlConnection backOfficeConnection = new Connection().BackOfficeConnection())
                                                        {
                                                            using (SqlCommand boCommand = new SqlCommand())
                                                            {
                                                                boCommand.Connection = backOfficeConnection;
                                                                // The String0 back-office header gets the same
                                                                // remarks update and HEUSERDEFBOOL01 reset as in the
                                                                // picking branch.
                                                                boCommand.CommandText = @"update hedocentries set HEREMARKS=@NOTES,HEUSERDEFBOOL01=0 where HEID=@HEID";
                                                                boCommand.Parameters.Add(new SqlParameter("@HEID", DOTIT));
                                                                boCommand.Parameters.Add(new SqlParameter("@NOTES", row["Notes"] == null ? DBNull.Value : row["Notes"]));

                                                                backOfficeConnection.Open();
                                                                boCommand.ExecuteNonQuery();
                                                                backOfficeConnection.Close();
                                                            }
                                                        }
                                                    }

                                                    // This block runs whether or not String0 was set.
                                                    // Its first step overwrites DOTIT with the BOID of
                                                    // the String2 document, so every back-office write
                                                    // that follows targets that document.
                                                    if (!string.IsNullOrWhiteSpace(row["String2"].ToString()))
                                                    {

                                                        //Get BOID from DOC to Update BO
                                                        using (SqlCommand MobileCommand = new SqlCommand())
                                                        {
                                                            MobileCommand.Connection = MobileDb;
                                                            MobileCommand.CommandText = @"select BOID from DOC where ID=@DOCID";
                                                            MobileCommand.Parameters.Add(new SqlParameter("@DOCID", row["String2"]));

                                                            MobileDb.Open();
                                                            DOTIT = MobileCommand.ExecuteScalar().ToString();
                                                            MobileDb.Close();
                                                        }

                                                        using (SqlCommand MobileCommand = new SqlCommand())
                                                        {
                                                            MobileCommand.Connection = MobileDb;
                                                            MobileCommand.CommandText = @"update Doc set BDATE=@BDate,Notes=@Notes where id=@DOCID2;";
                                                            MobileCommand.Parameters.Add(new SqlParameter("@BDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
                                                            MobileCommand.Parameters.Add(new SqlParameter("@Notes", row["NOTES"]));
                                                            MobileCommand.Parameters.Add(new SqlParameter("@DOCID2", row["String2"]));

                                                            MobileDb.Open();
                                                            MobileCommand.ExecuteNonQuery();
                                                            MobileDb.Close();
                                                        }

                                                        string InvoiceCode = BOCode;

                                                        string HEUsetDefText01 = "";
                                                        string HEUsetDefText02 = "";

                                                        using (SqlConnection backOfficeConnection = new Connection().BackOfficeConnection())
                                                        {
                                                            using (SqlCommand boCommand = new SqlCommand())
                                                            {
                                                                boCommand.Connection = backOfficeConnection;
                                                                boCommand.CommandText = @"SELECT HEUSERDEFTEXT02 FROM HEDOCENTRIES WHERE HEID=@InnerTransferID";
                                                                boCommand.Parameters.Add(new SqlParameter("@InnerTransferID", DOTIT));
                                                                backOfficeConnection.Open();
                                                                // The header's current HEUSERDEFTEXT02 is the
                                                                // starting text for the new entry. When the first
                                                                // call returns a value, the query runs again to read
                                                                // it. A header with no row starts from an empty
                                                                // string.
                                                                HEUsetDefText02 = boCommand.ExecuteScalar() == null ? "" : boCommand.ExecuteScalar().ToString();
                                                                backOfficeConnection.Close();
                                                            }
                                                        }

                                                        // The header history gets the invoice code, a colon
                                                        // and this header's SlmName appended directly after
                                                        // the stored text, then is cut to its last 100
                                                        // characters. For example, stored INV8:S1 plus INV9
                                                        // and S1 gives INV8:S1INV9:S1. A DBNull SlmName adds
                                                        // nothing after the colon.
                                                        HEUsetDefText02 = HEUsetDefText02 + InvoiceCode + ":" + row["SlmName"]?.ToString();
                                                        HEUsetDefText02 = HEUsetDefText02.Substring(Math.Max(0, HEUsetDefText02.Length - 100));


                                                        foreach (DataRow rowdt in dt.Rows)
                                                        {
                                                            if (rowdt["DOCID"].Equals(row["ID"]))
                                                            {


                                                                string InvoiceHistory = "";

                                                                object ItemId;

                                                                using (SqlConnection backOfficeConnection = new Connection().BackOfficeConnection())
                                                                {
                                                                    ItemId = getBOID("STO",rowdt["STOID"]);

                                                                    using (SqlCommand boCommand = new SqlCommand())
                                                                    {

                                                                        boCommand.Connection = backOfficeConnection;
                                                                        // For these lines, the matching back-office rows
                                                                        // live in heWentLines, not heCentLines. The count
                                                                        // guards the update: an item with no row for this
                                                                        // entity is skipped on the back-office side, and its
                                                                        // history stays empty.
                                                                        boCommand.CommandText = @"select count(1) from heWentLines where hedentid=@InnerTransferIDToupper and HEITEMID=@ItemID;";
                                                                        boCommand.Parameters.Add(new SqlParameter("@InnerTransferIDToupper", DOTIT.ToUpper()));
                                                                        boCommand.Parameters.Add(new SqlParameter("@ItemID", ItemId.ToString().ToUpper()));
                                                                        backOfficeConnection.Open();
                                                                        int cot = int.Parse(boCommand.ExecuteScalar().ToString());
                                                                        backOfficeConnection.Close();

                                                                        if (cot > 0)
                                                                        {
                                                                            using (SqlCommand boCommand0 = new SqlCommand())
                                                                            {
                                                                                boCommand0.Connection = backOfficeConnection;
                                                                                boCommand0.CommandText = @"SELECT GXSTRINGFIELD2 FROM heWentLines where hedentid=@hedentid and HEITEMID=@HEITEMID;";
                                                                                boCommand0.Parameters.Add(new SqlParameter("@hedentid", DOTIT.ToUpper()));
                                                                                boCommand0.Parameters.Add(new SqlParameter("@HEITEMID", ItemId.ToString().ToUpper()));
                                                                                backOfficeConnection.Open();
                                                                                // The earlier history is read from GXSTRINGFIELD2,
                                                                                // and the extended text is written to
                                                                                // HEUserDefText02 in the update below. A NULL field
                                                                                // reads as an empty string.
                                                                                InvoiceHistory = boCommand0.ExecuteScalar().ToString();
                                                                                backOfficeConnection.Close();
                                                                            }

                                                                            InvoiceHistory = InvoiceHistory + "/" + InvoiceCode;
                                                                            InvoiceHistory = InvoiceHistory.Substring(Math.Max(0, InvoiceHistory.Length - 100));
                                                                            //update Pickedquantity
                                                                            boCommand.CommandText = @"update heWentLines set HEUserDefNum02=HEUserDefNum02+@PickedQuantity,HEComment=@NOTES,HEUserDefText02=@InvoiceHistory where hedentid=@hedentid and HEITEMID=@HEITEMID;";
                                                                            boCommand.Parameters.Add(new SqlParameter("@hedentid", DOTIT.ToUpper()));
                                                                            boCommand.Parameters.Add(new SqlParameter("@HEITEMID", ItemId.ToString().ToUpper()));
                                                                            boCommand.Parameters.Add(new SqlParameter("@NOTES", string.IsNullOrEmpty(rowdt["NOTES"].ToString()) ? DBNull.Value : rowdt["NOTES"]));
                                                                            boCommand.Parameters.Add(new SqlParameter("@PickedQuantity", string.IsNullOrEmpty(rowdt["ITEMS"].ToString()) ? DBNull.Value : rowdt["ITEMS"]));
                                                                            boCommand.Parameters.Add(new SqlParameter("@InvoiceHistory", InvoiceHistory));
                                                                            backOfficeConnection.Open();
                                                                            boCommand.ExecuteNonQuery();
                                                                            backOfficeConnection.Close();
                                                                        }
                                                                    }
                                                                }

                                                                using (SqlCommand MobileCommand = new SqlCommand())
                                                                {
                                                                    MobileCommand.Connection = MobileDb;
                                                                    // The mobile update is likewise guarded, by a count
                                                                    // of lines with this STOID on the String2 document.
                                                                    // When heWentLines had no matching row,
                                                                    // InvoiceHistory is still empty, so Notes2 is
                                                                    // written empty while ITEMSB still grows by the line
                                                                    // quantity.
                                                                    MobileCommand.CommandText = "select count(1) from dod where docid=@docid and stoid=@itemid";

                                                                    MobileCommand.Parameters.Add(new SqlParameter("@docid", row["string2"].ToString()));
                                                                    MobileCommand.Parameters.Add(new SqlParameter("@itemid", rowdt["STOID"]));
                                                                    MobileDb.Open();
                                                                    int cot = int.Parse(MobileCommand.ExecuteScalar().ToString());
                                                                    MobileDb.Close();


                                                                    if (cot > 0)
                                                                    {
                                                                        MobileCommand.Connection = MobileDb;
                                                                        // As with the back-office command, @docid and
                                                                        // @itemid from the count remain attached when the
                                                                        // same command object is reused for the update.
                                                                        MobileCommand.CommandText = @"update dod set ITEMSB=ITEMSB+@ITEMSB,Notes=@NOTES,Notes2=@InvoiceHistory where docid=@ID and stoid=@STOID";

                                                                        MobileCommand.Parameters.Add(new SqlParameter("@ID", row["string2"].ToString()));
                                                                        MobileCommand.Parameters.Add(new SqlParameter("@ITEMSB", rowdt["ITEMS"] == null ? DBNull.Value : rowdt["ITEMS"]));
                                                                        MobileCommand.Parameters.Add(new SqlParameter("@NOTES", rowdt["NOTES"] == null ? DBNull.Value : rowdt["NOTES"]));
                                                                        MobileCommand.Parameters.Add(new SqlParameter("@InvoiceHistory", InvoiceHistory));
                                                                        MobileCommand.Parameters.Add(new SqlParameter("@STOID", rowdt["STOID"]));
                                                                        MobileDb.Open();
                                                                        MobileCommand.ExecuteNonQuery();
                                                                        MobileDb.Close();
                                                                    }


                                                                }
                                                            }
                                                        }

                                                        // PylonMetasximatismos is called once per header,
                                                        // after every line has been applied. It receives the
                                                        // loaded lines, the String2 document's back-office
                                                        // ID, the entity ID returned by the API, and the
                                                        // values 1 and 1. Its result is kept in
                                                        // transformResult.
                                                        int transformResult = PylonMetasximatismos(dt, DOTIT, logresp.Result.EntityId.ToString(), 1, 1);

                                                        // bool0 is tested as text. DBNull or an empty value
                                                        // selects ΣΥΜΦΩΝΙΑ, while any stored value, even
                                                        // False, selects ΑΣΥΜΦΩΝΙΑ, since a bool never
                                                        // prints as an empty string.
                                                        HEUsetDefText01 = string.IsNullOrEmpty(row["bool0"].ToString()) ? "ΣΥΜΦΩΝΙΑ" : "ΑΣΥΜΦΩΝΙΑ";

                                                        using (SqlConnection backOfficeConnection = new Connection().BackOfficeConnection())
                                                        {
                                                            using (SqlCommand boCommand = new SqlCommand())
                                                            {
                                                                boCommand.Connection = backOfficeConnection;
                                                                // The final header update writes the chosen label,
                                                                // the extended header history, the remarks and
                                                                // HEUSERDEFBOOL01 = 0 in one statement. It runs
                                                                // after the line updates and the
                                                                // PylonMetasximatismos call.
                                                                boCommand.CommandText = @"update HEDOCENTRIES set HEUserDefText01=@HEUserDefText01,HEUserDefText02=@HEUserDefText02,HEREMARKS=@NOTES,HEUSERDEFBOOL01=0 where HEID=@HEID;";
                                                                boCommand.Parameters.Add(new SqlParameter("@HEID", DOTIT));
                                                                boCommand.Parameters.Add(new SqlParameter("@HEUserDefText01", HEUsetDefText01));
                                                                boCommand.Parameters.Add(new SqlParameter("@NOTES", row["Notes"] == null ? DBNull.Value : row["Notes"]));
                                                                boCommand.Parameters.Add(new SqlParameter("@HEUserDefText02", HEUsetDefText02));

                                                                backOfficeConnection.Open();
                                                                boCommand.ExecuteNonQuery();
                                                                backOfficeConnection.Close();
                                                            }
                                                        }
                                                    }
                                                }



                                            }
                                        }


                                        // An ERROR response is logged with the document ID unless
                                        // its message contains "No cookie provided". A response
                                        // whose status is neither OK nor ERROR is not logged at
                                        // all, and in both cases the document gets no sent mark.
                                        if (logresp.Status == "ERROR" && !logresp.Error.Contains("No cookie provided"))
                                        {
                                            SetError.NewError("SyncItemInvoice1", "DOCID: " + row["ID"]?.ToString() + " " + logresp.Error, "DOCID: " + row["ID"]?.ToString() + " " + logresp.Error);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The stored detail holds the full exception text with the
                                    // document ID, while the message part holds only ex.Message.
                                    // The loop then moves on to the next header.
                                    SetError.NewError("SyncItemInvoice2", "DOCID: " + row["ID"]?.ToString() + " " + ex, "DOCID: " + row["ID"]?.ToString() + " " + ex.Message);
                                    Console.WriteLine(ex);
                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            // Failures outside the per-document loop land here: reading the
                            // pending headers, setting the primary key or reading the API
                            // settings. Since these happen before the loop, nothing is posted in
                            // that pass.
                            Console.WriteLine(ex);
                            SetError.NewError("SyncItemInvoice", ex, ex.Message);
                        }
                    });

                    // This line is reached after every run, because the task body catches all of
                    // its exceptions, so the next call can start a new pass.
                    isItemInvoiceBusy = false;
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                SetError.NewError("SyncItemInvoice", ex, ex.Message);
                // Clears the flag if an exception escapes the await itself, so one failure cannot
                // leave every later call skipped.
                isItemInvoiceBusy = false;
            }

        }
    }
}
