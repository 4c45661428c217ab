/*
 * Sends customers flagged as new in the local database to the remote API configured under
 * PylonExtConnection, and writes back the IDs it returns. The static isCusBuzy flag keeps a second
 * call from starting while one is still running; such a call returns at once and does nothing. The
 * query and HTTP work run on a thread-pool task. For each distinct customer the code logs in,
 * posts the customer as a JSON string, and on an "OK" status clears the new flag and stores the
 * returned entity and address IDs. Customers that fail or are never reached keep new=1, so the
 * next call selects them again.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TalriRel.Connections;
using TalriRel.Entities;
using TalriRel.Settings;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace TalriRel.Functions
{
    partial class PylonSynchronisation
    {
        public static async void SendCustomers()
        {
            try
            {
                // The flag is read and set without a lock; it is cleared after the awaited task
                // finishes, or in the outer catch.
                if (!isCusBuzy)
                {
                    isCusBuzy = true;
                    // Task.Run moves the blocking database and HTTP calls off the caller's thread;
                    // any exception inside is logged by the catches within the lambda.
                    await Task.Run(() =>
                    {
                        try
                        {
                            DataTable dtNewCustomer = new DataTable();
                            using (SqlConnection mainConn = new Connection().MobileConnection())
                            {
                                using (SqlCommand comm = new SqlCommand())
                                {
                                    comm.Connection = mainConn;
                                    // The left joins keep a customer that has no address, with
                                    // null address columns. A customer with several addresses
                                    // yields one row per address, and only its first row is sent.
                                    comm.CommandText = @"Select cus.ID as CustID, cus.CODE as CustCode, cus.NAME as CustName, cus.TITLE as Title, b.BOID as TaxOID,b.Description as TaxOfficeName, cus.TAXCODE as TaxCode, c.BOID as ProfID,c.CODE as ProfCode, cus.BOID CusBOID, adr.ID as AdrID, adr.CODE as AdrCode, adr.ADDRESS as CustAddress, adr.CITY as City, a.BOID as CityID, e.BOID as CountryID, adr.ZIP as PostalCode, adr.TEL as Phone1, adr.TEL1 as Phone2, adr.MOB as Mobile, adr.EMAIL as Email, adr.ELECTRPAYCODE as ELECTRPAYCODE, adr.BOID AdrBOID,adr.area,adr.StreetNumber,adr.BranchNumber from Cus left join Adr on cusid=cus.id left join MBCity a on a.ID = ADR.MBCity left join MBPrefecture d on a.PREFID = d.id left join MBCountry e on e.ID = d.CNTRID left join MBTaxOffice b on cus.MBTaxOfficeID =b.ID left join MBProfession c on cus.MBProfessionID =c.ID where cus.new=1;";

                                    using (SqlDataAdapter da = new SqlDataAdapter(comm))
                                    {
                                        // Fill opens and closes the connection itself, so mainConn
                                        // is never opened explicitly.
                                        da.Fill(dtNewCustomer);
                                    }
                                }
                            }
                            Console.WriteLine("dtNewCustomer rows: " + dtNewCustomer.Rows.Count.ToString());
                            try
                            {
                                // Only the first row of the settings table is used, for both the
                                // base URL and the API code.
                                DataTable dt = ReadXml.Connection.Tables["PylonExtConnection"];
                                string apiurl = dt.Rows[0]["baseurl"].ToString();
                                string code = dt.Rows[0]["apicode"].ToString();
                                HashSet<string> sentCustomers = new HashSet<string>();
                                foreach (DataRow row in dtNewCustomer.Rows)
                                {
                                    // Add returns false for a CustID already seen. For example,
                                    // customer 7 with two addresses gives two rows: the first is
                                    // posted and the second is skipped.
                                    if (!sentCustomers.Add(row["CustID"].ToString()))
                                        continue;
                                    string tag = "TallenoCstmer";
                                    RestClient client = new RestClient(apiurl);

                                    RestRequest request = new RestRequest("postdata", Method.POST);
                                    // DBNull columns from the left joins turn into empty strings
                                    // through ToString. Both TrBrRegnName and TrBrPrfcName take
                                    // the area column, since the DataRow name lookup matches
                                    // "Area" to it regardless of case.
                                    string data = JsonConvert.SerializeObject(new PylonCustomer()
                                    {
                                        CstmName = row["CustName"].ToString(),
                                        CstmCode = row["CustCode"].ToString(),
                                        CstmTIN = row["TaxCode"].ToString(),
                                        TrBrStrtName = row["CustAddress"].ToString(),
                                        TrBrStreetNumber = row["StreetNumber"].ToString(),
                                        TrBrName = "Primary",
                                        TrBrPostalCode = row["PostalCode"].ToString(),
                                        TrBrCityName = row["City"].ToString(),
                                        TrBrPhone1 = row["Phone1"].ToString(),
                                        TrBrPrimary = 1,
                                        TrBrRegnName = row["Area"].ToString(),
                                        TrBrTaxOfficeRegCode = row["BranchNumber"].ToString(),
                                        TaxOID = row["TaxOID"].ToString(),
                                        TrBrPrfcName = row["area"].ToString(),
                                        TrBrEmail = row["Email"].ToString(),
                                        TrdrProfessionID = row["ProfID"].ToString()
                                    });

                                    string ID = string.Empty;

                                    // Login runs once per customer, and the cookie in its result
                                    // goes into the request body.
                                    Response response = Login();

                                    ID = response.Result.cookie;
                                    // Data is already a serialized string, so the customer JSON
                                    // travels as a string value nested inside the outer JSON body.
                                    request.AddJsonBody(new { cookie = ID, Code = code, Tag = tag, Data = data });
                                    IRestResponse<Response> TrdrResponse = client.Execute<Response>(request);
                                    string ss = TrdrResponse.Content;
                                    Response responses = JsonConvert.DeserializeObject<Response>(TrdrResponse.Content);
                                    // The raw "Result" token is parsed again without a target type
                                    // and replaces the typed Result. EntityId and AddressID below
                                    // are then resolved at run time from the returned JSON.
                                    string resultSTR = Convert.ToString(JObject.Parse(ss)["Result"]);
                                    responses.Result = JsonConvert.DeserializeObject(resultSTR);
                                    if (responses != null)
                                    {
                                        // Any other status leaves the row untouched with new=1, so
                                        // the customer is sent again on the next call.
                                        if (responses.Status == "OK")
                                        {
                                            using (SqlConnection trnsConn = new Connection().MobileConnection())
                                            {
                                                SqlCommand updatecommand = new SqlCommand { Connection = trnsConn };
                                                // Setting new=0 removes the customer from the
                                                // query's where cus.new=1, and boid stores the
                                                // remote entity ID.
                                                updatecommand.CommandText = "update cus set new=0,boid=@BOID where ID=@ID";
                                                updatecommand.Parameters.Add(new SqlParameter("@BOID", responses.Result.EntityId.ToString()));
                                                updatecommand.Parameters.Add(new SqlParameter("@ID", row["CustID"].ToString()));
                                                trnsConn.Open();
                                                updatecommand.ExecuteNonQuery();
                                                trnsConn.Close();
                                            }
                                            // This runs as a separate connection after the
                                            // customer update. If it throws, the customer is
                                            // already marked as sent, and the loop ends in the
                                            // catch below.
                                            using (SqlConnection trnsConn = new Connection().MobileConnection())
                                            {
                                                SqlCommand adressupdatecommand = new SqlCommand { Connection = trnsConn };
                                                adressupdatecommand.CommandText = "update adr set boid=@BOID where ID=@ID";
                                                // The address updated is the AdrID of the first row
                                                // kept for this customer, paired with the AddressID
                                                // from the response.
                                                adressupdatecommand.Parameters.Add(new SqlParameter("@BOID", responses.Result.AddressID.ToString()));
                                                adressupdatecommand.Parameters.Add(new SqlParameter("@ID", row["AdrID"].ToString()));
                                                trnsConn.Open();
                                                adressupdatecommand.ExecuteNonQuery();
                                                trnsConn.Close();
                                            }
                                        }
                                    }
                                }
                            }
                            catch (Exception E)
                            {
                                // An exception here stops the loop, so every remaining customer in
                                // this batch stays new=1 until the next call.
                                Console.WriteLine(E);
                                SetError.NewError("Set Customer", E.ToString(), E.Message);
                            }
                            // This line prints after the loop has finished or after its error has
                            // been logged.
                            Console.WriteLine("Τέλος");
                        }
                        catch (Exception E)
                        {
                            // This catches failures before sending starts, such as when the
                            // connection or the query fails.
                            Console.WriteLine(E);
                            SetError.NewError("Set Customer", E.ToString(), E.Message);
                        }

                    });
                    // The flag is cleared only after the awaited work completes, so calls made in
                    // the meantime are dropped rather than queued.
                    isCusBuzy = false;
                }
            }
            catch (Exception E)
            {
                Console.WriteLine(E);
                SetError.NewError("SendCustomers", E, E.Message);
                // The flag is reset here as well, so an exception escaping the task does not leave
                // later calls blocked.
                isCusBuzy = false;
            }
        }
    }
}
