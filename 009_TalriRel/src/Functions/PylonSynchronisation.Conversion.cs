/*
 * Links lines of a source document to lines of a destination document in the back-office database,
 * records how much of each source line and of the source document has been carried over, and then
 * posts the source document to an external REST service. getBOID turns a row ID from a table in
 * the mobile database into its BOID, which PylonMetasximatismos uses as the back-office item key
 * for each incoming line. For every item the method pairs the largest not-yet-linked source line
 * with the largest not-yet-linked destination line, records or extends their HEDENTRELATIONS row
 * and adds the destination quantity to the source line. After the loop it sets the source document
 * header to Partially or Completed, takes the document's zw_tempdoc_inwms row out while it logs in
 * and posts, and writes that row back in a finally block. The back-office writes run as separate
 * commands with no transaction, so an Error result does not undo those already done.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalriRel.Connections;
using TalriRel.Entities;
using TalriRel.Settings;
using RestSharp;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Linq;
using System.ServiceProcess;
namespace TalriRel.Functions
{
    partial class PylonSynchronisation
    {
        /// <summary>
        /// Returns the BOID of the row with the given ID from the named mobile-database table, or
        /// DBNull.Value when the name is rejected, no row matches or the query fails. Because
        /// callers get DBNull.Value rather than null, calling ToString on the result does not
        /// throw.
        /// </summary>
        static private object getBOID(string Table, object ID)
        {
            try
            {
                // The table name is concatenated into the SQL text, so only letters, digits,
                // underscores and dots are allowed; "dbo.STO" passes, while "STO;x" or "STO x"
                // fails and returns DBNull.Value without touching the database.
                if (string.IsNullOrEmpty(Table) || !Table.All(ch => char.IsLetterOrDigit(ch) || ch == '_' || ch == '.'))
                    return DBNull.Value;
                // The using block disposes the connection on both the normal and the exception
                // path; the explicit Close below only ends it earlier.
                using (SqlConnection connection = new Connection().MobileConnection())
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandText = "Select BOID From " + Table + " Where ID=@ID;";
                    // Only the ID is sent as a parameter; its SQL type is inferred from the
                    // runtime type of the object passed.
                    command.Parameters.Add(new SqlParameter("@ID", ID));
                    connection.Open();
                    object obj = null;
                    obj = command.ExecuteScalar();
                    // ExecuteScalar gives null when the query returns no rows, so an unknown ID
                    // and a failure both reach the caller as DBNull.Value. A stored NULL BOID
                    // already comes back as DBNull.Value.
                    if (obj == null)
                        obj = DBNull.Value;
                    connection.Close();
                    return obj;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // The table and ID are appended to the logged message so the failed lookup can be
                // identified.
                SetError.NewError("getBOID", ex, ex.Message + " Table:" + Table + " ID:" + ID);
                return DBNull.Value;
            }
        }
        /// <summary>
        /// Expects LinesToInvoice to carry a decimal ITEMS column and an STOID column. A type equal
        /// to Enums.DocumentEntryType.Service selects hecentlines and Product selects hewentlines;
        /// any other value leaves that side's table empty, so no line of that item is linked.
        /// Returns Enums.NetResult.Success only when the post is answered with "OK" and everything
        /// after it completes, and Enums.NetResult.Error otherwise.
        /// </summary>
        public static int PylonMetasximatismos(DataTable LinesToInvoice, string FromInvoiceID, string ToInvoiceTentID, int FromInvoiceType, int ToInvoiceType)
        {
            try
            {
    
                            // Placeholders only; both tables are replaced at the start of each
                            // item.
                            DataTable dtFromCentLines = new DataTable();
                            DataTable dtToCentLines = new DataTable();
                // Lines are processed from the highest ITEMS value down. Field<decimal> throws
                // when ITEMS is DBNull or not decimal, which ends the whole run through the outer
                // catch. An empty table skips the loop, but the header status update and the post
                // below still run.
                foreach (DataRow dr in LinesToInvoice.AsEnumerable().OrderByDescending(row => row.Field<decimal>("ITEMS")))
                {
                    // STOID is resolved through the mobile STO table; the BOID found there is
                    // matched against HEITEMID in the back office.
                    object _ItemID = getBOID("STO", dr["STOID"]);
                        // Fill adds to whatever rows a table already holds, so new tables are
                        // needed per item; otherwise Rows[0] could be a line left over from an
                        // earlier item.
                        dtFromCentLines = new DataTable();
                        dtToCentLines = new DataTable();
                        // One back-office connection per item. The adapters below open and close
                        // it themselves, and each command opens and closes it around its own
                        // execution, so it is closed between steps.
                        using (SqlConnection boConn = new Connection().BackOfficeConnection())
                        {
                            if (FromInvoiceType == (int)Enums.DocumentEntryType.Service)
                            {
                                using (SqlCommand boComm = new SqlCommand())
                                {
                                    boComm.Connection = boConn;
                                    // The left join keeps source lines of the source document for
                                    // this item that have no relation row to the destination
                                    // document with a transferred quantity; the IS NULL test drops
                                    // those already linked. Sorting by HEAQTY descending makes
                                    // Rows[0] the largest remaining line. Both document IDs are
                                    // upper-cased before matching.
                                    boComm.CommandText = "select b.* from hecentlines b left join HEDENTRELATIONS a on a.HESRCDENTID = b.HEDENTID and a.HEDESTDENTID = @ToInvoiceTentID and b.HEID=a.HESRCCENLID where HEDENTID=@InnerTransferIDToupper and b.HEITEMID=@ItemID and a.hetransfaqty is null order by b.heaqty desc";
                                    boComm.Parameters.Add(new SqlParameter("@InnerTransferIDToupper", FromInvoiceID.ToUpper()));
                                    boComm.Parameters.Add(new SqlParameter("@ToInvoiceTentID", ToInvoiceTentID.ToUpper()));
                                    boComm.Parameters.Add(new SqlParameter("@ItemID", _ItemID.ToString().ToUpper()));
                                    using (SqlDataAdapter da = new SqlDataAdapter(boComm))
                                    {
                                        da.Fill(dtFromCentLines);
                                    }
                                }
                            }
                            else if (FromInvoiceType == (int)Enums.DocumentEntryType.Product)
                            {
                                using (SqlCommand boComm = new SqlCommand())
                                {
                                    boComm.Connection = boConn;
                                    // Same selection as the service branch, against hewentlines.
                                    boComm.CommandText = "select b.* from hewentlines b left join HEDENTRELATIONS a on a.HESRCDENTID = b.HEDENTID and a.HEDESTDENTID = @ToInvoiceTentID and b.HEID=a.HESRCCENLID where HEDENTID = @InnerTransferIDToupper and b.HEITEMID=@ItemID and a.hetransfaqty is null order by b.heaqty desc";
                                    boComm.Parameters.Add(new SqlParameter("@InnerTransferIDToupper", FromInvoiceID.ToUpper()));
                                    boComm.Parameters.Add(new SqlParameter("@ToInvoiceTentID", ToInvoiceTentID.ToUpper()));
                                    boComm.Parameters.Add(new SqlParameter("@ItemID", _ItemID.ToString().ToUpper()));
                                    using (SqlDataAdapter da = new SqlDataAdapter(boComm))
                                    {
                                        da.Fill(dtFromCentLines);
                                    }
                                }
                            }
                            if (ToInvoiceType == (int)Enums.DocumentEntryType.Service)
                            {
                                using (SqlCommand boComm = new SqlCommand())
                                {
                                    boComm.Connection = boConn;
                                    // Mirror of the source query from the destination side: lines
                                    // of the destination document for this item that do not yet
                                    // appear as HEDESTCENLID in a relation with a transferred
                                    // quantity, largest HEAQTY first.
                                    boComm.CommandText = "select b.* from hecentlines b left join HEDENTRELATIONS a on a.HEDESTDENTID = b.HEDENTID  and a.HEDESTDENTID =@ToInvoiceTentID and b.HEID=a.HEDESTCENLID where b.HEDENTID=@ToInvoiceTentID and b.HEITEMID=@ItemID and a.hetransfaqty is null order by b.heaqty desc";
                                    boComm.Parameters.Add(new SqlParameter("@ToInvoiceTentID", ToInvoiceTentID));
                                    boComm.Parameters.Add(new SqlParameter("@ItemID", _ItemID.ToString().ToUpper()));
                                    using (SqlDataAdapter da = new SqlDataAdapter(boComm))
                                    {
                                        da.Fill(dtToCentLines);
                                    }
                                }
                            }
                            else if (ToInvoiceType == (int)Enums.DocumentEntryType.Product)
                            {
                                using (SqlCommand boComm = new SqlCommand())
                                {
                                    boComm.Connection = boConn;
                                    // Same selection as the service destination query, against
                                    // hewentlines.
                                    boComm.CommandText = "select b.* from hewentlines b left join HEDENTRELATIONS a on a.HEDESTDENTID = b.HEDENTID  and a.HEDESTDENTID =@ToInvoiceTentID and b.HEID=a.HEDESTCENLID where b.HEDENTID=@ToInvoiceTentID and b.HEITEMID=@ItemID and a.hetransfaqty is null order by b.heaqty desc";
                                    boComm.Parameters.Add(new SqlParameter("@ToInvoiceTentID", ToInvoiceTentID));
                                    boComm.Parameters.Add(new SqlParameter("@ItemID", _ItemID.ToString().ToUpper()));
                                    using (SqlDataAdapter da = new SqlDataAdapter(boComm))
                                    {
                                        da.Fill(dtToCentLines);
                                    }
                                }
                            }
                            // Only one pair is linked per item per call, Rows[0] of each side.
                            // Example: source lines of 7 and 3 and destination lines of 5 and 2
                            // give a single relation between the 7 and the 5. If either side has
                            // no candidate, the item is skipped and nothing is written for it.
                            if (dtFromCentLines.Rows.Count > 0 && dtToCentLines.Rows.Count > 0)
                            { 

                                int relationCount = 0;
                                using (SqlCommand boComm = new SqlCommand())
                                {
                                    boComm.Connection = boConn;
                                    // Counts relations between this exact pair of line IDs to
                                    // choose between inserting a new relation and adding to an
                                    // existing one.
                                    boComm.CommandText = "select count(*) from HEDENTRELATIONS where HESRCCENLID=@HEFROMCENLID and HEDESTCENLID=@HETOCENLID";
                                    boComm.Parameters.Add(new SqlParameter("@HEFROMCENLID", dtFromCentLines.Rows[0]["HEID"].ToString()));
                                    boComm.Parameters.Add(new SqlParameter("@HETOCENLID", dtToCentLines.Rows[0]["HEID"].ToString()));
                                    boConn.Open();
                                    // count(*) comes back as an integer object; it is read through
                                    // its text form.
                                    relationCount = int.Parse(boComm.ExecuteScalar().ToString());
                                    boConn.Close();
                                }

                                if (relationCount == 0)
                                {
                                    using (SqlCommand boComm = new SqlCommand())
                                    {
                                        boComm.Connection = boConn;
                                        // New relations get a fresh newid() key, fixed values for
                                        // relation type and revision number, and the destination
                                        // line's HEAQTY as the transferred quantity.
                                        boComm.CommandText = "insert into HEDENTRELATIONS (HEID,HESRCDENTID,HEDESTDENTID,HERELATIONTYPE,HESRCCENLID,HEDESTCENLID,HEREVISIONNUMBER,HETRANSFAQTY) values (newid(),@HEFROMTENTID,@HETOTENTID,'3',@HEFROMCENLID,@HETOCENLID,'1',@HETRANSFAQTY)";
                                        boComm.Parameters.Add(new SqlParameter("@HEFROMTENTID", dtFromCentLines.Rows[0]["HEDENTID"].ToString()));
                                        boComm.Parameters.Add(new SqlParameter("@HETOTENTID", dtToCentLines.Rows[0]["HEDENTID"].ToString()));
                                        boComm.Parameters.Add(new SqlParameter("@HEFROMCENLID", dtFromCentLines.Rows[0]["HEID"].ToString()));
                                        boComm.Parameters.Add(new SqlParameter("@HETOCENLID", dtToCentLines.Rows[0]["HEID"].ToString()));
                                        // The quantity is taken through ToString and decimal.Parse
                                        // in the current culture; a NULL HEAQTY gives empty text,
                                        // decimal.Parse throws, and the run ends with Error.
                                        boComm.Parameters.Add(new SqlParameter("@HETRANSFAQTY", decimal.Parse(dtToCentLines.Rows[0]["HEAQTY"].ToString())));
                                        boConn.Open();
                                        boComm.ExecuteNonQuery();
                                        boConn.Close();
                                    }
                                }
                                else
                                {
                                    using (SqlCommand boComm = new SqlCommand())
                                    {
                                        boComm.Connection = boConn;
                                        // The destination line's full HEAQTY is added to the
                                        // pair's existing transferred quantity.
                                        boComm.CommandText = "update HEDENTRELATIONS set HETRANSFAQTY=HETRANSFAQTY+@HETRANSFAQTY where HESRCCENLID=@HEFROMCENLID and HEDESTCENLID=@HETOCENLID";
                                        boComm.Parameters.Add(new SqlParameter("@HEFROMCENLID", dtFromCentLines.Rows[0]["HEID"].ToString()));
                                        boComm.Parameters.Add(new SqlParameter("@HETOCENLID", dtToCentLines.Rows[0]["HEID"].ToString()));
                                        boComm.Parameters.Add(new SqlParameter("@HETRANSFAQTY", decimal.Parse(dtToCentLines.Rows[0]["HEAQTY"].ToString())));
                                        boConn.Open();
                                        boComm.ExecuteNonQuery();
                                        boConn.Close();
                                    }
                                }

                                // The source line is Completed when its previous transferred
                                // quantity plus this destination quantity reaches or exceeds its
                                // own quantity. Example: HEAQTY 10, already 4, adding 6 gives 10,
                                // and adding 8 gives 12, so both are Completed. Adding 5 gives 9,
                                // which stays Partially.
                                decimal testa = decimal.Parse(dtFromCentLines.Rows[0]["HETRANSFAQTY"].ToString()) + decimal.Parse(dtToCentLines.Rows[0]["HEAQTY"].ToString());
                                // The source line's own quantity, the target against which the
                                // transferred total is compared.
                                decimal HEAQTY = decimal.Parse(dtFromCentLines.Rows[0]["HEAQTY"].ToString());
                                int transformed = testa >= HEAQTY ? (int)Enums.TransformationStatus.Completed : (int)Enums.TransformationStatus.Partially;

                                // The source line is updated in the same table it was read from,
                                // adding the destination quantity and storing the status computed
                                // above.
                                if (FromInvoiceType == (int)Enums.DocumentEntryType.Service)
                                {
                                    using (SqlCommand boComm = new SqlCommand())
                                    {
                                        boComm.Connection = boConn;
                                        boComm.CommandText = "update hecentlines set HETRANSFAQTY=HETRANSFAQTY+@HETRANSFAQTY,HETRANSFORMED=@HETRANSFORMED where HEID=@HEID";
                                        boComm.Parameters.Add(new SqlParameter("@HEID", dtFromCentLines.Rows[0]["HEID"].ToString()));
                                        boComm.Parameters.Add(new SqlParameter("@HETRANSFAQTY", decimal.Parse(dtToCentLines.Rows[0]["HEAQTY"].ToString())));
                                        boComm.Parameters.Add(new SqlParameter("@HETRANSFORMED", transformed));
                                        boConn.Open();
                                        boComm.ExecuteNonQuery();
                                        boConn.Close();
                                    }
                                }
                                else if (FromInvoiceType == (int)Enums.DocumentEntryType.Product)
                                {
                                    using (SqlCommand boComm = new SqlCommand())
                                    {
                                        boComm.Connection = boConn;
                                        boComm.CommandText = "update hewentlines set HETRANSFAQTY=HETRANSFAQTY+@HETRANSFAQTY,HETRANSFORMED=@HETRANSFORMED where HEID=@HEID";
                                        boComm.Parameters.Add(new SqlParameter("@HEID", dtFromCentLines.Rows[0]["HEID"].ToString()));
                                        boComm.Parameters.Add(new SqlParameter("@HETRANSFAQTY", decimal.Parse(dtToCentLines.Rows[0]["HEAQTY"].ToString())));
                                        boComm.Parameters.Add(new SqlParameter("@HETRANSFORMED", transformed));
                                        boConn.Open();
                                        boComm.ExecuteNonQuery();
                                        boConn.Close();
                                    }
                                }

                            }
                        }
                }

                                // Runs once after all items, whether or not any pair was linked,
                                // always on the source document named by FromInvoiceID.
                                using (SqlConnection boConn = new Connection().BackOfficeConnection())
                                {
                                    #region ############ Allagi Status  first documenet #################  

                                    // Stays 0 when FromInvoiceType is neither Service nor Product,
                                    // so the header is then marked Completed.
                                    int lines = 0;
                                    if (FromInvoiceType == (int)Enums.DocumentEntryType.Service)
                                    {
                                        using (SqlCommand boComm = new SqlCommand())
                                        {
                                            boComm.Connection = boConn;
                                            // Counts source lines whose HETRANSFORMED is not 2; in
                                            // SQL a NULL HETRANSFORMED also fails the <> test and
                                            // is not counted. Example: three lines, two at 2 and
                                            // one at another value, give 1 and so Partially; all
                                            // three at 2 give 0 and so Completed.
                                            boComm.CommandText = "select count(*) from hecentlines b where HEDENTID=@InnerTransferIDToupper and HETRANSFORMED<>2";
                                            boComm.Parameters.Add(new SqlParameter("@InnerTransferIDToupper", FromInvoiceID.ToUpper()));
                                            boConn.Open();
                                            lines = int.Parse(boComm.ExecuteScalar().ToString());
                                            boConn.Close();
                                        }
                                    }
                                    else if (FromInvoiceType == (int)Enums.DocumentEntryType.Product)
                                    {
                                        using (SqlCommand boComm = new SqlCommand())
                                        {
                                            boComm.Connection = boConn;
                                            boComm.CommandText = "select count(*) from hewentlines b where HEDENTID=@InnerTransferIDToupper and HETRANSFORMED<>2";
                                            boComm.Parameters.Add(new SqlParameter("@InnerTransferIDToupper", FromInvoiceID.ToUpper()));
                                            boConn.Open();
                                            lines = int.Parse(boComm.ExecuteScalar().ToString());
                                            boConn.Close();
                                        }
                                    }

                                    using (SqlCommand boComm = new SqlCommand())
                                    {
                                        boComm.Connection = boConn;
                                        // Writes the computed status to the header row and sets
                                        // HETRANSFORMATION to 1 in the same statement.
                                        boComm.CommandText = "update HEDOCENTRIES set HETRANSFORMED=@HETRANSFORMED,HETRANSFORMATION=1 where heid=@HEID";
                                        boComm.Parameters.Add(new SqlParameter("@HEID", FromInvoiceID.ToUpper()));
                                        boComm.Parameters.Add(new SqlParameter("@HETRANSFORMED", lines > 0 ? (int)Enums.TransformationStatus.Partially : (int)Enums.TransformationStatus.Completed));
                                        boConn.Open();
                                        boComm.ExecuteNonQuery();
                                        boConn.Close();
                                    }
                                    #endregion
                                }
                                // Base URL and API code come from the first row of the
                                // PylonExtConnection table in the settings read by ReadXml. If
                                // that table is absent, the indexer gives null, the next line
                                // throws, and the run returns Error after the back-office updates
                                // above have already been written.
                                DataTable connectionTable = ReadXml.Connection.Tables["PylonExtConnection"];
                                string url = connectionTable.Rows[0]["baseurl"].ToString();
                                string apicode = connectionTable.Rows[0]["apicode"].ToString();
                                // A fixed application key is sent with each post.
                                string appkey = "TallenoMetasx";

                                RestClient client = new RestClient(url);


                                // POST to the "postdata" resource relative to the configured base
                                // URL.
                                RestRequest request = new RestRequest("postdata", Method.POST);
                                // Only FirstBOID is set on the posted object, in lower case, while
                                // the database queries in this method use the upper-case form of
                                // the same ID.
                                PylonInvoice PylonPostItem = new PylonInvoice();
                                PylonPostItem.FirstBOID = FromInvoiceID.ToString().ToLower();
                                // Stays null when the document has no zw_tempdoc_inwms row, and
                                // then the finally block writes nothing back.
                                object DateMetasxOrginal = null;

                                using (SqlConnection con = new Connection().BackOfficeConnection())
                                {

                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = con;
                                        // Only the first InsertDate is kept. The delete below
                                        // removes every row with this DOCID, so several rows
                                        // become one on reinsert, under a new ID.
                                        cmd.CommandText = "select top(1)InsertDate from zw_tempdoc_inwms where DOCID=@FIRSTINVOICEID";
                                        cmd.Parameters.Add(new SqlParameter("@FIRSTINVOICEID", FromInvoiceID.ToUpper()));
                                        con.Open();
                                        DateMetasxOrginal = cmd.ExecuteScalar();
                                        con.Close();
                                    }

                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = con;
                                        // The row is removed for the duration of the post. If
                                        // anything between here and the reinsert throws, the row
                                        // is still written back.
                                        cmd.CommandText = "delete from zw_tempdoc_inwms where DOCID=@FIRSTINVOICEID";
                                        cmd.Parameters.Add(new SqlParameter("@FIRSTINVOICEID", FromInvoiceID.ToUpper()));
                                        con.Open();
                                        cmd.ExecuteNonQuery();
                                        con.Close();
                                    }
                                }



                                // The finally restores the row whether the post succeeds, is
                                // rejected or throws. An exception from the restore itself goes to
                                // the outer catch, so the run then returns Error even after an
                                // accepted post.
                                try
                                {
                                // The key is renamed by a plain text replace over the whole JSON,
                                // so every occurrence of that text is changed, not just the
                                // property name.
                                string jsonPOStRESULT = JsonConvert.SerializeObject(PylonPostItem).ToString().Replace("pylonLines", "Lines");



                                string cookie = "";
                                // A new login is made for every post; the cookie from its result
                                // is sent in the JSON body, not as an HTTP cookie.
                                Response login = Login();
                                cookie = login.Result.cookie;
                                // The serialized invoice is sent as a string inside jsonPOSt, so
                                // the body is JSON carrying a nested JSON text.
                                request.AddJsonBody(new
                                {

                                    cookie = cookie,
                                    apicode = apicode,
                                    appkey = appkey,
                                    jsonPOSt = jsonPOStRESULT
                                });

                                // The typed result of Execute is not used beyond its raw Content,
                                // which is parsed by hand below.
                                IRestResponse<Response> response = client.Execute<Response>(request);
                                string jsonresult = response.Content;
                                // The body is read twice: once into Response, then the "Result"
                                // member is taken out with JObject and deserialized as a plain
                                // object, replacing whatever the typed pass put in Result. A body
                                // that is not a JSON object throws at JObject.Parse and ends in
                                // the outer catch.
                                Response content = JsonConvert.DeserializeObject<Response>(response.Content);
                                string jsonresult2 = Convert.ToString(JObject.Parse(jsonresult)["Result"]);
                                content.Result = JsonConvert.DeserializeObject<object>(jsonresult2);
                                // A reply other than "OK" is a rejected post: it is logged and the
                                // run ends with Error, after the row is written back below.
                                if (content.Status != "OK")
                                {
                                    // The service's error text, with the document ID appended, is
                                    // used both as message and as detail.
                                    SetError.NewError("PylonMetasximatismos", content.Error + "\nDOCID: " + FromInvoiceID, content.Error + "\nDOCID: " + FromInvoiceID);
                                    return (int)Enums.NetResult.Error;
                                }

                                }
                                finally
                                {
                                // Writes the row back only when one existed before the delete.
                                if (DateMetasxOrginal != null)
                                {
                                    using (SqlConnection con = new Connection().BackOfficeConnection())
                                    {

                                        using (SqlCommand cmd = new SqlCommand())
                                        {
                                            cmd.Connection = con;
                                            cmd.CommandText = "insert Into zw_tempdoc_inwms (ID,DOCID,INSERTDATE) VALUES (NEWID(),@FIRSTINVOICEID,@DATE)";
                                            cmd.Parameters.Add(new SqlParameter("@FIRSTINVOICEID", FromInvoiceID.ToUpper()));
                                            // The date read earlier is turned back into a DateTime
                                            // through its text form in the current culture.
                                            cmd.Parameters.Add(new SqlParameter("@DATE", DateTime.Parse(DateMetasxOrginal.ToString())));
                                            con.Open();
                                            cmd.ExecuteNonQuery();
                                            con.Close();
                                        }

                                    }
                                }

                                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // Any exception from the loop, the status update, the settings read, the post or
                // the finally block ends here; it is printed and logged under this method's name.
                SetError.NewError("PylonMetasximatismos", ex, ex.Message);
                // The busy flag is cleared only on this exception path; the success path and a
                // rejected post leave it unchanged.
                isItemInvoiceBusy = false;
                return (int)Enums.NetResult.Error;
            }

            // Reached only after the post returned "OK" and the finally block finished without an
            // exception.
            return (int)Enums.NetResult.Success;
        }
    }
}
