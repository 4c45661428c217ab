/*
 * Posts the clients' queued documents to Softone through its SetData service. SyncComInvoice and
 * SyncItemInvoice each guard their run with their own busy flag. Each then runs SendDocuments on a
 * pool thread with its own select and a payload builder: ComInvoiceDocument for SALDOC or PURDOC,
 * ItemInvoiceDocument for ITEDOC, both building lines through DocumentLines. For each document,
 * SendDocuments reads its lines, builds the payload, logs in, posts through the shared clientLogin
 * client, and writes the returned id and FINCODE back onto the mobile DOC row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Newtonsoft.Json;
using RestSharp;
using TalriRel.Connections;
using TalriRel.Entities;

namespace TalriRel.Functions
{
    partial class SoftoneSynchronisation
    {
        /// <summary>
        /// Sends the clients' commercial documents (SYSTEM_DOC_TO_SEND, types 0, 3 and 4) as the WMS ones are sent.
        /// The view names the address by its ADRID (as Galaxy reads it), so the branch's BOID is read from ADR.
        /// </summary>
        public static async void SyncComInvoice()
        {
            // A call that arrives while the previous run is still working returns at once, so runs
            // of this queue started through this method do not overlap.
            if (isComInvoiceBusy)
                return;
            isComInvoiceBusy = true;
            await Task.Run(() =>
            {
                try
                {
                    // The subquery adds an ADRBOID column from ADR; a document with no matching
                    // ADR row gets DBNull there, which ComInvoiceDocument turns into an empty
                    // TRDBRANCH.
                    SendDocuments("SyncComInvoice", "select *,(select BOID from ADR where ADR.ID=SYSTEM_DOC_TO_SEND.ADRID) as ADRBOID from SYSTEM_DOC_TO_SEND where type in (0,3,4)", ComInvoiceDocument);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    SetError.NewError("SyncComInvoice3", ex, ex.Message);
                }
            });
            // The flag is reset only after the task ends. The lambda's catch swallows errors, so
            // the flag is cleared even when the run fails and the next call can start.
            isComInvoiceBusy = false;
        }

        /// <summary>Sends the clients' item documents (SYSTEM_DOC_TO_SEND, type 2) as the WMS ones are sent.</summary>
        public static async void SyncItemInvoice()
        {
            if (isItemInvoiceBusy)
                return;
            isItemInvoiceBusy = true;
            await Task.Run(() =>
            {
                try
                {
                    SendDocuments("SyncItemInvoice", "select * from SYSTEM_DOC_TO_SEND where type=2", ItemInvoiceDocument);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    SetError.NewError("SyncItemInvoice3", ex, ex.Message);
                }
            });
            isItemInvoiceBusy = false;
        }

        /// <summary>
        /// Posts each document with its SYSTEM_DOD_TO_SEND lines through SetData; a returned id marks the DOC sent
        /// with that BOID and the FINDOC's code. A document's failure is logged and it stays queued; a failed read throws.
        /// </summary>
        private static void SendDocuments(string name, string select, Func<DataRow, DataTable, SoftOneInvoice> document)
        {
            // Every queued document is read into memory first, on a connection closed before any
            // posting. An error here is not caught in this method and reaches the caller's catch.
            DataTable docs = new DataTable();
            using (SqlConnection cn = new Connection().MobileConnection())
            using (SqlDataAdapter da = new SqlDataAdapter(select, cn))
                da.Fill(docs);
            foreach (DataRow doc in docs.Rows)
            {
                try
                {
                    DataTable dod = new DataTable();
                    using (SqlConnection cn = new Connection().MobileConnection())
                    using (SqlCommand cmd = new SqlCommand("select * from SYSTEM_DOD_TO_SEND where DOCID=@DOCID", cn))
                    {
                        cmd.Parameters.Add(new SqlParameter("@DOCID", doc["ID"]));
                        using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                            da.Fill(dod);
                    }
                    SoftOneInvoice softOne = document(doc, dod);
                    // Login and authentication run again for each document, so each request
                    // carries a fresh clientID. A non-numeric appid makes int.Parse throw, and the
                    // per-document catch logs it.
                    s1LoginResponse loginResponse = Login(null);
                    softOne.CLIENTID = Authenticate(loginResponse).clientID;
                    softOne.APPID = int.Parse(loginResponse.appid);
                    var request = new RestRequest("", Method.POST);
                    // The lists a document does not fill are left out of the body.
                    request.AddParameter("application/json", JsonConvert.SerializeObject(softOne, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore }), ParameterType.RequestBody);
                    IRestResponse response = clientLogin.Execute(request);
                    // The raw bytes are decoded as windows-1253 (Greek) before deserializing, so
                    // Greek text in the reply is read with that code page.
                    Response res = JsonConvert.DeserializeObject<Response>(System.Text.Encoding.GetEncoding("windows-1253").GetString(response.RawBytes));
                    // A body that deserializes to null is skipped without a log entry, and the DOC
                    // row is left unchanged.
                    if (res == null)
                        continue;
                    // When no id comes back, the Error text is logged under the name with suffix
                    // 1, and the DOC row stays unchanged.
                    if (string.IsNullOrEmpty(res.id))
                    {
                        SetError.NewError(name + "1", res.Error + "\nDOCID: " + doc["ID"], res.Error + "\nDOCID: " + doc["ID"]);
                        continue;
                    }
                    // FINCODE is read from the back-office findoc row keyed by the returned id. If
                    // no row matches, ExecuteScalar gives null and ToString throws, so the catch
                    // logs it before the DOC update runs.
                    string boCode;
                    using (SqlConnection cn = new Connection().BackOfficeConnection())
                    using (SqlCommand cmd = new SqlCommand("Select FINCODE from findoc where findoc=@ID", cn))
                    {
                        cmd.Parameters.Add(new SqlParameter("@ID", res.id));
                        cn.Open();
                        boCode = cmd.ExecuteScalar().ToString();
                    }
                    // Only this step marks the mobile DOC as sent, storing Softone's id as BOID
                    // and its FINCODE as BOCODE.
                    using (SqlConnection cn = new Connection().MobileConnection())
                    using (SqlCommand cmd = new SqlCommand("update doc set sent=1,boid=@BOID,BOCODE=@BOCODE where ID=@ID", cn))
                    {
                        cmd.Parameters.Add(new SqlParameter("@ID", doc["ID"]));
                        cmd.Parameters.Add(new SqlParameter("@BOID", res.id));
                        cmd.Parameters.Add(new SqlParameter("@BOCODE", boCode));
                        cn.Open();
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    // Logs the full exception with the DOCID under suffix 2 and moves on, so one
                    // failing document does not stop the rest of the batch.
                    SetError.NewError(name + "2", ex.ToString() + "\nDOCID: " + doc["ID"], ex.Message + "\nDOCID: " + doc["ID"]);
                }
            }
        }

        /// <summary>
        /// Types 0 and 3 go as a SALDOC with its shipping MTRDOC, type 4 as a PURDOC, in the WMS document's fields;
        /// the salesman is the row's SlmBOID, as the other back offices send it.
        /// </summary>
        private static SoftOneInvoice ComInvoiceDocument(DataRow doc, DataTable dod)
        {
            SoftOneInvoice.Data data = new SoftOneInvoice.Data { ITELINES = DocumentLines(dod, doc["WARBOID"].ToString()) };
            // CDATE is parsed with the current culture and sent again as yyyy-MM-dd HH:mm:ss in
            // 24-hour time.
            string date = DateTime.Parse(doc["CDATE"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
            // TYPE is trimmed first, so a padded value such as "4 " still selects PURDOC. Every
            // other type, 0 and 3 included, falls through to SALDOC.
            if (doc["TYPE"].ToString().Trim() == "4")
            {
                // A PURDOC names the supplier and its site instead of the customer, and sets no
                // PAYMENT, SHIPMENT or MTRDOC; those null members drop out of the serialized body.
                data.PURDOC = new List<SoftOneInvoice.PURDOC> { new SoftOneInvoice.PURDOC
                {
                    FPRMS = doc["DOTBOID"].ToString(), SERIES = doc["SERBOID"].ToString(), WHOUSE = doc["WARBOID"].ToString(),
                    BRANCH = doc["BRABOID"].ToString(), PRSN = doc["SlmBOID"].ToString(), TRDR = doc["SuppBOID"].ToString(),
                    TRDBRANCH = doc["SuppSiteBOID"].ToString(), REMARKS = doc["Notes"].ToString(), TRNDATE = date
                } };
                return new SoftOneInvoice { SERVICE = "SetData", OBJECT = "PURDOC", FORM = "", DATA = data };
            }
            data.SALDOC = new List<SoftOneInvoice.SALDOC> { new SoftOneInvoice.SALDOC
            {
                FPRMS = doc["DOTBOID"].ToString(), SERIES = doc["SERBOID"].ToString(), PAYMENT = doc["PAYCODE"].ToString(),
                WHOUSE = doc["WARBOID"].ToString(), BRANCH = doc["BRABOID"].ToString(), PRSN = doc["SlmBOID"].ToString(),
                TRDR = doc["CustBOID"].ToString(), TRDBRANCH = doc["ADRBOID"].ToString(), REMARKS = doc["Notes"].ToString(),
                SHIPMENT = doc["SHIPCODE"].ToString(), TRNDATE = date
            } };
            // Only the sales document carries a shipping MTRDOC, filled with ZIP, ADDRESS and CITY
            // from the queued row.
            data.MTRDOC = new List<SoftOneInvoice.MTRDOC> { new SoftOneInvoice.MTRDOC { SHPZIP = doc["ZIP"].ToString(), SHIPPINGADDR = doc["ADDRESS"].ToString(), SHPCITY = doc["CITY"].ToString() } };
            return new SoftOneInvoice { SERVICE = "SetData", OBJECT = "SALDOC", FORM = "", DATA = data };
        }

        /// <summary>An ITEDOC, with an MTRDOC of the second warehouse when the row has one (a transfer).</summary>
        private static SoftOneInvoice ItemInvoiceDocument(DataRow doc, DataTable dod)
        {
            // MTRDOC starts as an empty list rather than null, so it is serialized as [] even
            // without a second warehouse. The lines get a null WHOUSE, which is left out of each
            // line.
            SoftOneInvoice.Data data = new SoftOneInvoice.Data { ITELINES = DocumentLines(dod, null), MTRDOC = new List<SoftOneInvoice.MTRDOC>() };
            data.ITEDOC = new List<SoftOneInvoice.ITEDOC> { new SoftOneInvoice.ITEDOC
            {
                FPRMS = doc["DOTBOID"].ToString(), SERIES = doc["SERBOID"].ToString(), WHOUSE = doc["WARBOID"].ToString(),
                BRANCH = doc["BRABOID"].ToString(), PRSN = doc["SlmBOID"].ToString(), REMARKS = doc["Notes"].ToString(),
                TRNDATE = DateTime.Parse(doc["CDATE"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")
            } };
            // A DBNull WARBOID2 becomes an empty string, so only rows with a second warehouse add
            // the transfer entry.
            if (!string.IsNullOrEmpty(doc["WARBOID2"].ToString()))
                data.MTRDOC.Add(new SoftOneInvoice.MTRDOC { WHOUSESEC = doc["WARBOID2"].ToString(), BRANCHSEC = doc["BRABOID2"].ToString() });
            return new SoftOneInvoice { SERVICE = "SetData", OBJECT = "ITEDOC", FORM = "", DATA = data };
        }

        /// <summary>One ITELINE per DOD row (its BOID is the item's), numbered from 9000001 as the WMS lines are.</summary>
        private static List<SoftOneInvoice.ITELINE> DocumentLines(DataTable dod, string whouse)
        {
            List<SoftOneInvoice.ITELINE> lines = new List<SoftOneInvoice.ITELINE>();
            int linenum = 9000000;
            // BOID is parsed with int.Parse, and DISCOUNT, Price and ITEMS with decimal.Parse in
            // the current culture. A DBNull field becomes an empty string and throws, which fails
            // the whole document in SendDocuments.
            foreach (DataRow item in dod.Rows)
                lines.Add(new SoftOneInvoice.ITELINE
                {
                    LINENUM = ++linenum, MTRL = int.Parse(item["BOID"].ToString()), DISC1PRC = decimal.Parse(item["DISCOUNT"].ToString()),
                    PRICE = decimal.Parse(item["Price"].ToString()), QTY1 = decimal.Parse(item["ITEMS"].ToString()), WHOUSE = whouse
                });
            return lines;
        }
    }
}
