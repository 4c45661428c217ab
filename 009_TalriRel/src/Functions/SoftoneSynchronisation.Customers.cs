/*
 * Keeps customer data in step between the mobile database and the back office, in two steps that
 * run one after the other inside SyncCus. First it posts each mobile customer flagged new=1 to the
 * back office's setData web service. On success it stores the returned id in the mobile CUS row,
 * clears the flag and copies the matching branch id onto the address. Then it pulls tax offices,
 * professions, banks, countries, prefectures and queued customers with their addresses from
 * back-office views into the mobile tables, matching rows by BOID and updating or inserting each
 * one. The static isCusBuzy flag keeps a second call from starting while a run is going on. Errors
 * are logged through SetError per row, so one bad record does not stop the rest.
 */
using MoreLinq.Extensions;
using Newtonsoft.Json;
using TalriRel;
using TalriRel.Connections;
using RestSharp;
using SelreRa;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO.Compression;
using System.Linq;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Runtime.Serialization.Json;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Text;
using System.Threading.Tasks;

namespace TalriRel.Functions
{
    partial class SoftoneSynchronisation
    {
        /// <summary>
        /// Callers cannot await this async void method or see when it finishes, and exceptions from
        /// its work are caught and logged inside. The push step runs before the pull step. That
        /// order matters because the pull step finds CUS rows by the BOID that the push step writes
        /// back.
        /// </summary>
        public static async void SyncCus()
        {
            try
            {
                // A call made while an earlier run has not finished returns at once without doing
                // anything; it is not queued or retried.
                if (!isCusBuzy)
                {
                    // Set before the await so the flag is already up while the background work
                    // runs. It is cleared both after a normal finish and in the outer catch.
                    isCusBuzy = true;
                    // Every database and HTTP call inside is synchronous, so Task.Run moves the
                    // whole run onto a thread-pool thread. The await resumes here only after both
                    // the push and the pull steps are done.
                    await Task.Run(() =>
                    {
                        // Filled once and then walked row by row; the query connection is already
                        // closed before any web request is made.
                        DataTable dtNewCustomer = new DataTable();
                        using (SqlConnection conn = new Connection().MobileConnection())
                        {
                            using (SqlCommand cmd = new SqlCommand())
                            {
                                cmd.Connection = conn;
                                // The left joins keep every new customer even without an address,
                                // city, tax office or profession; the missing columns arrive as
                                // DBNull, and ToString() turns them into empty strings in the
                                // request body. A customer with several addresses produces one row
                                // per address, and only its first row is posted.
                                cmd.CommandText = "Select cus.ID as CustID, cus.CODE as CustCode, cus.NAME as CustName,cus.TAXLEVEL, cus.TITLE as Title, b.BOID as TaxBOID,b.Description as TaxOfficeName, cus.TAXCODE as TaxCode, c.BOID as ProfID,c.CODE as ProfCode, cus.BOID CusBOID, adr.ID as AdrID, adr.CODE as AdrCode, adr.ADDRESS as CustAddress, adr.CITY as City, a.BOID as CityID, e.BOID as CountryID, adr.ZIP as PostalCode, adr.TEL as Phone1, adr.TEL1 as Phone2, adr.MOB as Mobile, adr.EMAIL as Email, adr.ELECTRPAYCODE as ELECTRPAYCODE, adr.BOID AdrBOID,adr.area from Cus left join Adr on cusid=cus.id left join MBCity a on a.ID = ADR.MBCity left join MBPrefecture d on a.PREFID = d.id left join MBCountry e on e.ID = d.CNTRID left join MBTaxOffice b on cus.MBTaxOfficeID =b.ID left join MBProfession c on cus.MBProfessionID =c.ID where cus.new=1;";
                                // Fill opens the closed connection itself and closes it again when
                                // done, so no explicit Open is needed.
                                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                {
                                    da.Fill(dtNewCustomer);
                                }
                            }
                        }
                        // The count is of customer-address rows, not of distinct customers.
                        Console.WriteLine("dtNewCustomer rows: " + dtNewCustomer.Rows.Count);
                        // Holds the CustID of every customer already handled in this run, whether
                        // its post succeeded or not.
                        HashSet<string> sentCustomers = new HashSet<string>();
                        foreach (DataRow dr in dtNewCustomer.Rows)
                        {
                            // HashSet.Add returns false for an id seen before, so later address
                            // rows of the same customer are skipped, even after a failed post. The
                            // adr BOID update further down therefore touches only the AdrID of the
                            // first row.
                            if (!sentCustomers.Add(dr["CustID"].ToString()))
                                continue;
                            // Errors are caught per customer, so one failure does not end the
                            // loop. A customer whose post fails before the CUS update keeps new=1
                            // and is picked up again on the next run.
                            try
                            {
                                // A fresh login and authentication is made for every customer
                                // posted. The appid from the login and the clientID from the
                                // authentication both go into the request body.
                                s1LoginResponse s1Login = Login(null);
                                s1AuthResponse s1Auth = Authenticate(s1Login);
                                // Mobile tax levels are mapped to back-office values: 0 becomes 1,
                                // 1 becomes 2 and 2 becomes 0. Any other value, including a NULL
                                // column, keeps the default 0, the same result as 2. Example: a
                                // row with TAXLEVEL 1 is sent as TAXLEVEL 2.
                                int taxlevel = 0;
                                if (dr["TAXLEVEL"].ToString() == "0")
                                {
                                    taxlevel = 1;
                                }
                                else if (dr["TAXLEVEL"].ToString() == "1")
                                {
                                    taxlevel = 2;
                                }
                                else if (dr["TAXLEVEL"].ToString() == "2")
                                {
                                    taxlevel = 0;
                                }
                                // An empty resource makes the request go to the base address that
                                // clientLogin was set up with.
                                var request = new RestRequest("", Method.POST);
                                // The body holds one CUSTOMER object and one ADDRESS object, both
                                // filled from the same row. PROFESSION carries the profession's
                                // back-office BOID from the join, DOY carries the tax office
                                // description rather than an id, and the address is always sent as
                                // branch 1 with a fixed name. Names such as EMAIL, ADRCODE and
                                // CITY differ in case from the query aliases. DataRow lookup by
                                // column name falls back to a case-insensitive match, so they
                                // still resolve.
                                request.AddJsonBody(new
                                {
                                    service = "setData",
                                    clientID = s1Auth.clientID,
                                    appId = s1Login.appid,
                                    OBJECT = "CUSTOMER",
                                    KEY = "",
                                    data = new
                                    {
                                        CUSTOMER = new
                                        {
                                            AFM = dr["TaxCode"].ToString(),
                                            NAME = dr["CustName"].ToString(),
                                            CODE = dr["CustCode"].ToString(),
                                            ADDRESS = dr["CustAddress"].ToString(),
                                            ZIP = dr["PostalCode"].ToString(),
                                            CITY = dr["City"].ToString(),
                                            TEL1 = dr["Phone1"].ToString(),
                                            TEL2 = dr["Phone2"].ToString(),
                                            PROFESSION = dr["ProfID"].ToString(),
                                            TAXLEVEL = taxlevel,
                                            DOY = dr["TaxOfficeName"].ToString(),
                                            EMAIL = dr["EMAIL"].ToString()
                                        },
                                        ADDRESS = new
                                        {
                                            TRDBRANCH = 1,
                                            CODE = dr["ADRCODE"].ToString(),
                                            NAME = "Κύριο",
                                            ZIP = dr["PostalCode"].ToString(),
                                            ADDRESS = dr["CustAddress"].ToString(),
                                            CITY = dr["CITY"].ToString(),
                                            TEL1 = dr["Phone1"].ToString(),
                                            TEL2 = dr["Phone2"].ToString()
                                        }
                                    }
                                });
                                // Execute blocks until the reply arrives, which does not hold up
                                // the caller because the whole run is on a thread-pool thread.
                                IRestResponse responseX = clientLogin.Execute(request);
                                byte[] utf8Bytes = responseX.RawBytes;
                                // The reply bytes are read with the windows-1253 code page before
                                // JSON parsing. If RawBytes is null, GetString throws and the
                                // customer catch below logs it.
                                string res = Encoding.GetEncoding("windows-1253").GetString(utf8Bytes);
                                var objX = JsonConvert.DeserializeObject<Response>(res);
                                // When the reply parses to null, nothing is written or logged, and
                                // the customer stays new=1 for the next run.
                                if (objX != null)
                                {
                                    // A non-empty id means the back office accepted the customer;
                                    // otherwise the reply's Error text is logged in the else
                                    // branch.
                                    if (!string.IsNullOrEmpty(objX.id))
                                    {
                                        // Each statement gets its own connection, and the using
                                        // block disposes it even if ExecuteNonQuery throws.
                                        using (SqlConnection conn = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = conn;
                                            // Clearing new keeps the row out of the next run's
                                            // cus.new=1 query. Storing the returned id as boid
                                            // matters because the pull step finds CUS rows by
                                            // BOID. A later pull of this customer then updates
                                            // this row instead of inserting a second one.
                                            cmd.CommandText = "update cus set new=0,boid=@BOID where ID=@ID";
                                            cmd.Parameters.Add(new SqlParameter("@BOID", objX.id));
                                            cmd.Parameters.Add(new SqlParameter("@ID", dr["CustID"].ToString()));
                                            conn.Open();
                                            cmd.ExecuteNonQuery();
                                            conn.Close();
                                        }
                                        string adrBoid = "";
                                        // The branch lookup runs on the back-office connection,
                                        // keyed by the id just returned from the web service.
                                        using (SqlConnection conn = new Connection().BackOfficeConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = conn;
                                            // Only TRDBRANCH rows of this customer with SODTYPE=13
                                            // are considered. ExecuteScalar returns the first
                                            // column of the first row, so if several match only
                                            // one is used.
                                            cmd.CommandText = "select TRDBRANCH from TRDBRANCH where TRDR=@CUSID and SODTYPE=13";
                                            cmd.Parameters.Add(new SqlParameter("@CUSID", objX.id));
                                            conn.Open();
                                            object objResult = cmd.ExecuteScalar();

                                            // ExecuteScalar returns null when no row matches, and
                                            // a NULL column comes back as DBNull, whose ToString
                                            // is empty. Either way adrBoid stays empty and the
                                            // address update is skipped.
                                            if (objResult != null)
                                            {
                                                adrBoid = objResult.ToString();
                                            }
                                            conn.Close();
                                        }
                                        if (!string.IsNullOrEmpty(adrBoid))
                                        {
                                            using (SqlConnection conn = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = conn;
                                                // Writes the branch id onto the mobile address read
                                                // with this customer, so the pull step can later
                                                // find that ADR row by BOID.
                                                cmd.CommandText = "update adr set boid=@BOID where ID=@ID";
                                                cmd.Parameters.Add(new SqlParameter("@BOID", adrBoid));
                                                cmd.Parameters.Add(new SqlParameter("@ID", dr["AdrID"].ToString()));
                                                conn.Open();
                                                cmd.ExecuteNonQuery();
                                                conn.Close();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // No id came back, so the reply's error text is logged and
                                        // the customer keeps new=1 to be posted again next run.
                                        SetError.NewError("SyncCustomer", objX.Error, objX.Error);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any failure for this customer, from login to the address update,
                                // lands here. Writes already made before the failure, such as the
                                // CUS update, stay in place.
                                Console.WriteLine(ex);
                                SetError.NewError("Set Customer", ex.ToString(), ex.Message);
                            }
                        }
                        // Printed once all new customers have been tried, before the pull step
                        // starts.
                        Console.WriteLine("Τέλος");
                        // This try covers all pull steps. A failure outside the per-row catches,
                        // such as a view query failing, skips every step after it until the next
                        // call.
                        try
                        {
                            // Tax offices: every row of the back-office view is read, matched to
                            // MBTaxOffice by BOID, and updated if present or inserted if not.
                            DataTable dtTO = new DataTable("TaxOffice");
                            using (SqlConnection conn = new Connection().BackOfficeConnection())
                            {
                                // Fill opens and closes the connection itself here too, so the
                                // using block only has to dispose it.
                                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand() { Connection = conn, CommandText = "Select Code, Description, BOID From Z_ORGVW_TaxOffice" });
                                da.Fill(dtTO);
                            }
                            foreach (DataRow dr in dtTO.Rows)
                            {
                                try
                                {
                                    bool rowExists = false;
                                    using (SqlConnection conn = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = conn;
                                        cmd.CommandText = "Select count(1) From MBTaxOffice Where BOID=@BOID";
                                        // The value is passed as the raw object from the row, so
                                        // the parameter type follows the view's column.
                                        cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                        conn.Open();
                                        // count(1) comes back as an int, which makes the direct
                                        // cast valid. The check and the write that follows use
                                        // separate connections.
                                        rowExists = (Int32)cmd.ExecuteScalar() > 0;
                                        conn.Close();
                                    }
                                    if (rowExists)
                                    {
                                        using (SqlConnection conn = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = conn;
                                            cmd.CommandText = "Update MBTaxOffice Set Code=@Code, Description=@Desc Where BOID=@BOID;";
                                            cmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                            cmd.Parameters.Add(new SqlParameter("@Desc", dr["Description"]));
                                            cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                            conn.Open();
                                            cmd.ExecuteNonQuery();
                                            conn.Close();
                                            // Leaving through continue disposes the connection and
                                            // skips the insert below. Without it, an existing
                                            // office would also be inserted, leaving two rows with
                                            // the same BOID.
                                            continue;
                                        }
                                    }
                                    using (SqlConnection conn = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = conn;
                                        // The insert names no columns, so the values must follow
                                        // MBTaxOffice's column order: a new GUID id, code,
                                        // description, BOID. A change to that table's columns
                                        // breaks this statement.
                                        cmd.CommandText = "Insert Into MBTaxOffice Values (NEWID(), @Code, @Desc, @BOID);";
                                        cmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                        cmd.Parameters.Add(new SqlParameter("@Desc", dr["Description"]));
                                        cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                        conn.Open();
                                        cmd.ExecuteNonQuery();
                                        conn.Close();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Only this office is skipped; the loop goes on with the next
                                    // row.
                                    Console.WriteLine(ex);
                                    SetError.NewError("TaxOffices", ex, ex.Message);
                                }
                            }


                            // Professions are written before customers because the customer step
                            // asks getMOBID about MBProfession. A profession added in this run is
                            // therefore already present when its customers arrive.
                            DataTable dtProfession = new DataTable("Profession");
                            using (SqlConnection conn = new Connection().BackOfficeConnection())
                            {
                                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand() { Connection = conn, CommandText = "Select Code, Description, BOID From Z_ORGVW_Profession" });
                                da.Fill(dtProfession);
                            }
                            foreach (DataRow dr in dtProfession.Rows)
                            {
                                try
                                {
                                    bool rowExists = false;
                                    using (SqlConnection conn = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = conn;
                                        cmd.CommandText = "Select count(1) From MBProfession Where BOID=@BOID";
                                        cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                        conn.Open();
                                        rowExists = (Int32)cmd.ExecuteScalar() > 0;
                                        conn.Close();
                                    }
                                    if (rowExists)
                                    {
                                        using (SqlConnection conn = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = conn;
                                            cmd.CommandText = "Update MBProfession Set Code=@Code, Description=@Desc Where BOID=@BOID;";
                                            cmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                            cmd.Parameters.Add(new SqlParameter("@Desc", dr["Description"]));
                                            cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                            conn.Open();
                                            cmd.ExecuteNonQuery();
                                            conn.Close();
                                            // Same update-then-continue pattern as for tax
                                            // offices; without the continue the insert below would
                                            // run as well.
                                            continue;
                                        }
                                    }
                                    using (SqlConnection conn = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = conn;
                                        // Positional insert in MBProfession's column order, with a
                                        // new GUID as the first value.
                                        cmd.CommandText = "Insert Into MBProfession Values (NEWID(), @Code, @Desc, @BOID);";
                                        cmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                        cmd.Parameters.Add(new SqlParameter("@Desc", dr["Description"]));
                                        cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                        conn.Open();
                                        cmd.ExecuteNonQuery();
                                        conn.Close();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex);
                                    SetError.NewError("Professions", ex, ex.Message);
                                }
                            }


                            // Banks follow the same BOID upsert pattern, with one extra column on
                            // insert.
                            DataTable dtBank = new DataTable("Bank");
                            using (SqlConnection conn = new Connection().BackOfficeConnection())
                            {
                                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand() { Connection = conn, CommandText = "Select Code, Description, BOID From Z_ORGVW_BANK" });
                                da.Fill(dtBank);
                            }
                            foreach (DataRow dr in dtBank.Rows)
                            {
                                try
                                {
                                    bool rowExists = false;
                                    using (SqlConnection conn = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = conn;
                                        cmd.CommandText = "Select count(1) From MBBank Where BOID=@BOID";
                                        cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                        conn.Open();
                                        rowExists = (Int32)cmd.ExecuteScalar() > 0;
                                        conn.Close();
                                    }
                                    if (rowExists)
                                    {
                                        using (SqlConnection conn = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = conn;
                                            cmd.CommandText = "Update MBBank Set Code=@Code, Description=@Desc Where BOID=@BOID;";
                                            cmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                            cmd.Parameters.Add(new SqlParameter("@Desc", dr["Description"]));
                                            cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                            conn.Open();
                                            cmd.ExecuteNonQuery();
                                            conn.Close();
                                            continue;
                                        }
                                    }
                                    using (SqlConnection conn = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = conn;
                                        // MBBank has one more column than the other lookup tables;
                                        // a literal 0 fills the slot between the description and
                                        // BOID.
                                        cmd.CommandText = "Insert Into MBBank Values (NEWID(), @Code, @Desc, 0, @BOID);";
                                        cmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                        cmd.Parameters.Add(new SqlParameter("@Desc", dr["Description"]));
                                        cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                        conn.Open();
                                        cmd.ExecuteNonQuery();
                                        conn.Close();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex);
                                    SetError.NewError("Banks", ex, ex.Message);
                                }
                            }


                            // Countries are written before prefectures because each prefecture's
                            // CntrID goes through getMOBID on MBCountry. A country added in this
                            // run is already in place when the prefecture loop reaches it.
                            DataTable dtCountry = new DataTable("Country");
                            using (SqlConnection conn = new Connection().BackOfficeConnection())
                            {
                                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand() { Connection = conn, CommandText = "Select Code, Description, BOID From Z_ORGVW_COUNTRY" });
                                da.Fill(dtCountry);
                            }
                            foreach (DataRow dr in dtCountry.Rows)
                            {
                                try
                                {
                                    bool rowExists = false;
                                    using (SqlConnection conn = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = conn;
                                        cmd.CommandText = "Select count(1) From MBCountry Where BOID=@BOID";
                                        cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                        conn.Open();
                                        rowExists = (Int32)cmd.ExecuteScalar() > 0;
                                        conn.Close();
                                    }
                                    if (rowExists)
                                    {
                                        using (SqlConnection conn = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = conn;
                                            cmd.CommandText = "Update MBCountry Set Code=@Code, Description=@Desc Where BOID=@BOID;";
                                            cmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                            cmd.Parameters.Add(new SqlParameter("@Desc", dr["Description"]));
                                            cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                            conn.Open();
                                            cmd.ExecuteNonQuery();
                                            conn.Close();
                                            continue;
                                        }
                                    }
                                    using (SqlConnection conn = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = conn;
                                        cmd.CommandText = "Insert Into MBCountry Values (NEWID(), @Code, @Desc, @BOID);";
                                        cmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                        cmd.Parameters.Add(new SqlParameter("@Desc", dr["Description"]));
                                        cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                        conn.Open();
                                        cmd.ExecuteNonQuery();
                                        conn.Close();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex);
                                    SetError.NewError("Countries", ex, ex.Message);
                                }
                            }



                            DataTable dtPrefecture = new DataTable("Prefecture");
                            using (SqlConnection conn = new Connection().BackOfficeConnection())
                            {
                                // Unlike the other lookup views, this one also returns CntrID, the
                                // country reference that is translated for the mobile side below.
                                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand() { Connection = conn, CommandText = "Select Code, Description, CntrID, BOID From Z_ORGVW_PREFECTURE" });
                                da.Fill(dtPrefecture);
                            }
                            foreach (DataRow dr in dtPrefecture.Rows)
                            {
                                try
                                {
                                    bool rowExists = false;
                                    using (SqlConnection conn = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = conn;
                                        cmd.CommandText = "Select count(1) From MBPrefecture Where BOID=@BOID";
                                        cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                        conn.Open();
                                        rowExists = (Int32)cmd.ExecuteScalar() > 0;
                                        conn.Close();
                                    }
                                    if (rowExists)
                                    {
                                        using (SqlConnection conn = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = conn;
                                            cmd.CommandText = "Update MBPrefecture Set Code=@Code, Description=@Desc, CntrID=@CntrID Where BOID=@BOID;";
                                            cmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                            cmd.Parameters.Add(new SqlParameter("@Desc", dr["Description"]));
                                            // The back-office country reference goes through
                                            // getMOBID with MBCountry before it is stored; the
                                            // insert below does the same.
                                            cmd.Parameters.Add(new SqlParameter("@CntrID", CommonFunctions.getMOBID("MBCountry", dr["CntrID"])));
                                            cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                            conn.Open();
                                            cmd.ExecuteNonQuery();
                                            conn.Close();
                                            continue;
                                        }
                                    }
                                    using (SqlConnection conn = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = conn;
                                        cmd.CommandText = "Insert Into MBPrefecture Values (NEWID(), @Code, @Desc, @CntrID, @BOID);";
                                        cmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                        cmd.Parameters.Add(new SqlParameter("@Desc", dr["Description"]));
                                        cmd.Parameters.Add(new SqlParameter("@CntrID", CommonFunctions.getMOBID("MBCountry", dr["CntrID"])));
                                        cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                        conn.Open();
                                        cmd.ExecuteNonQuery();
                                        conn.Close();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Console.WriteLine(ex);
                                    // Only this prefecture is skipped; the loop continues with the
                                    // next one.
                                    SetError.NewError("Prefectures", ex, ex.Message);
                                }
                            }



                            // The inner join with Z_ORGTB_CUSTOMER limits this step to customers
                            // listed in that table. Each one is removed from it below once its CUS
                            // row and addresses have been handled, so a run copies only listed
                            // customers.
                            DataTable dtCustomer = new DataTable("Customer");
                            using (SqlConnection conn = new Connection().BackOfficeConnection())
                            {
                                SqlDataAdapter da = new SqlDataAdapter(new SqlCommand() { Connection = conn, CommandText = "Select Code, Name, Title, TaxCode, TaxOffice, TaxLevel, Active, Notes,Discount, Debit, Credit, Balance, Type, Code1, Country, Trade,ProfessionID, blocksales,New, BODeleted, BOID From Z_ORGVW_CUSTOMER inner join Z_ORGTB_CUSTOMER on Z_ORGVW_CUSTOMER.BOID = Z_ORGTB_CUSTOMER.CustID" });
                                da.Fill(dtCustomer);
                            }
                            foreach (DataRow dr in dtCustomer.Rows)
                            {
                                try
                                {
                                    bool rowExists = false;
                                    using (SqlConnection conn = new Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();
                                        cmd.Connection = conn;
                                        cmd.CommandText = "Select count(1) From CUS Where BOID=@BOID";
                                        cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                        conn.Open();
                                        rowExists = (Int32)cmd.ExecuteScalar() > 0;
                                        conn.Close();
                                    }
                                    // This uses if/else rather than continue, because the address
                                    // step and the queue delete below must run after both the
                                    // update and the insert.
                                    if (rowExists)
                                    {
                                        using (SqlConnection conn = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = conn;
                                            // Overwrites every listed field of the mobile row with
                                            // the back-office values. The view's blocksales column
                                            // is stored in BLOCK_TIMOLOGISI.
                                            cmd.CommandText = "Update CUS Set Code=@Code, Name=@Name, Title=@Title, TaxCode=@TaxCode, TaxOffice=@TaxOffice, TaxLevel=@TaxLevel, Active=@Active, Discount=@Discount, Notes=@Notes, Debit=@Debit, Credit=@Credit, Balance=@Balance, Type=@Type, Code1=@Code1, Country=@Country,MBProfessionID=@MBProfessionID, Trade=@Trade, New=@New, BODeleted=@BODeleted,BLOCK_TIMOLOGISI=@BLOCK_TIMOLOGISI Where BOID=@BOID;";
                                            cmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                            cmd.Parameters.Add(new SqlParameter("@Name", dr["Name"]));
                                            cmd.Parameters.Add(new SqlParameter("@Title", dr["Title"]));
                                            cmd.Parameters.Add(new SqlParameter("@TaxCode", dr["TaxCode"]));
                                            cmd.Parameters.Add(new SqlParameter("@TaxOffice", dr["TaxOffice"]));
                                            // The profession reference goes through getMOBID on
                                            // MBProfession, which relies on the profession step
                                            // above having already run.
                                            cmd.Parameters.Add(new SqlParameter("@MBProfessionID", CommonFunctions.getMOBID("MBProfession", dr["ProfessionID"])));
                                            cmd.Parameters.Add(new SqlParameter("@TaxLevel", dr["TaxLevel"]));
                                            cmd.Parameters.Add(new SqlParameter("@Active", dr["Active"]));
                                            cmd.Parameters.Add(new SqlParameter("@Notes", dr["Notes"]));
                                            cmd.Parameters.Add(new SqlParameter("@Discount", dr["Discount"]));
                                            cmd.Parameters.Add(new SqlParameter("@Debit", dr["Debit"]));
                                            cmd.Parameters.Add(new SqlParameter("@Credit", dr["Credit"]));
                                            cmd.Parameters.Add(new SqlParameter("@Balance", dr["Balance"]));
                                            cmd.Parameters.Add(new SqlParameter("@Type", dr["Type"]));
                                            cmd.Parameters.Add(new SqlParameter("@Code1", dr["Code1"]));
                                            cmd.Parameters.Add(new SqlParameter("@Country", dr["Country"]));
                                            cmd.Parameters.Add(new SqlParameter("@Trade", dr["Trade"]));
                                            // The New value copied here is the same flag the push
                                            // step queries with cus.new=1. A 1 coming from the
                                            // back office therefore makes the next run post this
                                            // customer.
                                            cmd.Parameters.Add(new SqlParameter("@New", dr["New"]));
                                            cmd.Parameters.Add(new SqlParameter("@BODeleted", dr["BODeleted"]));
                                            cmd.Parameters.Add(new SqlParameter("@BLOCK_TIMOLOGISI", dr["blocksales"]));
                                            cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                            conn.Open();
                                            cmd.ExecuteNonQuery();
                                            conn.Close();
                                        }
                                    }
                                    else
                                    {
                                        using (SqlConnection conn = new Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();
                                            cmd.Connection = conn;
                                            // No ID value is given, so the new row's mobile ID is
                                            // left to the table's own definition. The row is tied
                                            // to the back office only through BOID.
                                            cmd.CommandText = "Insert Into CUS (Code, Name, Title, TaxCode, TaxOffice, TaxLevel, Active, Notes,Discount, Debit, Credit, Balance, Type, Code1, Country, MBProfessionID, Trade, New, BODeleted, BOID,BLOCK_TIMOLOGISI) Values (@Code, @Name, @Title, @TaxCode, @TaxOffice, @TaxLevel, @Active, @Notes,@Discount, @Debit, @Credit, @Balance, @Type, @Code1, @Country, @MBProfessionID, @Trade, @New, @BODeleted, @BOID,@BLOCK_TIMOLOGISI);";
                                            cmd.Parameters.Add(new SqlParameter("@Code", dr["Code"]));
                                            cmd.Parameters.Add(new SqlParameter("@Name", dr["Name"]));
                                            cmd.Parameters.Add(new SqlParameter("@Title", dr["Title"]));
                                            cmd.Parameters.Add(new SqlParameter("@TaxCode", dr["TaxCode"]));
                                            cmd.Parameters.Add(new SqlParameter("@TaxOffice", dr["TaxOffice"]));
                                            cmd.Parameters.Add(new SqlParameter("@MBProfessionID", CommonFunctions.getMOBID("MBProfession", dr["ProfessionID"])));
                                            cmd.Parameters.Add(new SqlParameter("@TaxLevel", dr["TaxLevel"]));
                                            cmd.Parameters.Add(new SqlParameter("@Active", dr["Active"]));
                                            cmd.Parameters.Add(new SqlParameter("@Notes", dr["Notes"]));
                                            cmd.Parameters.Add(new SqlParameter("@Discount", dr["Discount"]));
                                            cmd.Parameters.Add(new SqlParameter("@Debit", dr["Debit"]));
                                            cmd.Parameters.Add(new SqlParameter("@Credit", dr["Credit"]));
                                            cmd.Parameters.Add(new SqlParameter("@Balance", dr["Balance"]));
                                            cmd.Parameters.Add(new SqlParameter("@Type", dr["Type"]));
                                            cmd.Parameters.Add(new SqlParameter("@Code1", dr["Code1"]));
                                            cmd.Parameters.Add(new SqlParameter("@Country", dr["Country"]));
                                            cmd.Parameters.Add(new SqlParameter("@Trade", dr["Trade"]));
                                            cmd.Parameters.Add(new SqlParameter("@New", dr["New"]));
                                            cmd.Parameters.Add(new SqlParameter("@BODeleted", dr["BODeleted"]));
                                            cmd.Parameters.Add(new SqlParameter("@BLOCK_TIMOLOGISI", dr["blocksales"]));
                                            cmd.Parameters.Add(new SqlParameter("@BOID", dr["BOID"]));
                                            conn.Open();
                                            cmd.ExecuteNonQuery();
                                            conn.Close();
                                        }
                                    }

                                    // Addresses are read per customer by its BOID, after the CUS
                                    // row has been written. This lets the CusID translation below
                                    // find the customer written a moment ago.
                                    DataTable dtAddresses = new DataTable("Address");
                                    using (SqlConnection conn = new Connection().BackOfficeConnection())
                                    {
                                        SqlDataAdapter da = new SqlDataAdapter(new SqlCommand() { Connection = conn, CommandText = "Select CusID, Code, Notes, Address, Zip, City, MBCity, Tel, Tel1, Mob, Fax, Email, Web, Active, MainAddress, Area,BOID From Z_OrgVW_Address where CUSID=@CusID", Parameters = { new SqlParameter("@CusID", dr["BOID"]) } });
                                        da.Fill(dtAddresses);
                                    }
                                    foreach (DataRow drAddr in dtAddresses.Rows)
                                    {
                                        try
                                        {
                                            bool rowExistsA = false;
                                            using (SqlConnection conn = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = conn;
                                                cmd.CommandText = "Select count(1) From ADR Where BOID=@BOID";
                                                cmd.Parameters.Add(new SqlParameter("@BOID", drAddr["BOID"]));
                                                conn.Open();
                                                rowExistsA = (Int32)cmd.ExecuteScalar() > 0;
                                                conn.Close();
                                            }
                                            if (rowExistsA)
                                            {
                                                using (SqlConnection conn = new Connection().MobileConnection())
                                                {
                                                    SqlCommand cmd = new SqlCommand();
                                                    cmd.Connection = conn;
                                                    // The match needs both the address BOID and the
                                                    // mobile customer id from getMOBID on CUS. An
                                                    // address is therefore updated only under the
                                                    // customer it was read for.
                                                    cmd.CommandText = "Update ADR Set Code=@Code, Notes=@Notes, Address=@Address, Zip=@Zip, City=@City, MBCity=@MBCity, Tel=@Tel, Tel1=@Tel1, Mob=@Mob, Fax=@Fax, Email=@Email, Web=@Web, Active=@Active, MainAddress=@MainAddress, Area=@Area  Where BOID=@BOID and CusID=@CusID;";
                                                    cmd.Parameters.Add(new SqlParameter("@Code", drAddr["Code"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Notes", drAddr["Notes"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Address", drAddr["Address"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Zip", drAddr["Zip"]));
                                                    cmd.Parameters.Add(new SqlParameter("@City", drAddr["City"]));
                                                    // MBCity references go through getMOBID on MBCity;
                                                    // cities themselves are not synchronised in this
                                                    // method.
                                                    cmd.Parameters.Add(new SqlParameter("@MBCity", CommonFunctions.getMOBID("MBCity", drAddr["MBCity"])));
                                                    cmd.Parameters.Add(new SqlParameter("@Tel", drAddr["Tel"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Tel1", drAddr["Tel1"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Mob", drAddr["Mob"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Fax", drAddr["Fax"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Email", drAddr["Email"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Web", drAddr["Web"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Active", drAddr["Active"]));
                                                    cmd.Parameters.Add(new SqlParameter("@MainAddress", drAddr["MainAddress"]));
                                                    cmd.Parameters.Add(new SqlParameter("@Area", drAddr["Area"]));
                                                    cmd.Parameters.Add(new SqlParameter("@BOID", drAddr["BOID"]));
                                                    cmd.Parameters.Add(new SqlParameter("@CusID", CommonFunctions.getMOBID("CUS", drAddr["CusID"])));
                                                    conn.Open();
                                                    cmd.ExecuteNonQuery();
                                                    conn.Close();
                                                    // continue skips the insert below, even when the
                                                    // update matched no row.
                                                    continue;
                                                }
                                            }
                                            using (SqlConnection conn = new Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();
                                                cmd.Connection = conn;
                                                // ELECTRPAYCODE is left NULL for addresses that come
                                                // from the back office. The CUS id comes from
                                                // getMOBID rather than from the view's CusID as it
                                                // stands.
                                                cmd.CommandText = " insert into ADR (CUSID, CODE, NOTES, ADDRESS, ZIP, CITY, MBCity, TEL, TEL1, MOB, FAX, EMAIL, WEB, ELECTRPAYCODE, ACTIVE, MAINADDRESS, AREA, BOID) Values (@CusID, @Code, @Notes, @Address, @Zip, @City, @MBCity, @Tel, @Tel1, @Mob, @Fax, @Email, @Web, null, @Active, @MainAddress, @Area, @BOID); ";
                                                cmd.Parameters.Add(new SqlParameter("@CusID", CommonFunctions.getMOBID("CUS", drAddr["CusID"])));
                                                cmd.Parameters.Add(new SqlParameter("@Code", drAddr["Code"]));
                                                cmd.Parameters.Add(new SqlParameter("@Notes", drAddr["Notes"]));
                                                cmd.Parameters.Add(new SqlParameter("@Address", drAddr["Address"]));
                                                cmd.Parameters.Add(new SqlParameter("@Zip", drAddr["Zip"]));
                                                cmd.Parameters.Add(new SqlParameter("@City", drAddr["City"]));
                                                cmd.Parameters.Add(new SqlParameter("@MBCity", CommonFunctions.getMOBID("MBCity", drAddr["MBCity"])));
                                                cmd.Parameters.Add(new SqlParameter("@Tel", drAddr["Tel"]));
                                                cmd.Parameters.Add(new SqlParameter("@Tel1", drAddr["Tel1"]));
                                                cmd.Parameters.Add(new SqlParameter("@Mob", drAddr["Mob"]));
                                                cmd.Parameters.Add(new SqlParameter("@Fax", drAddr["Fax"]));
                                                cmd.Parameters.Add(new SqlParameter("@Email", drAddr["Email"]));
                                                cmd.Parameters.Add(new SqlParameter("@Web", drAddr["Web"]));
                                                cmd.Parameters.Add(new SqlParameter("@Active", drAddr["Active"]));
                                                cmd.Parameters.Add(new SqlParameter("@MainAddress", drAddr["MainAddress"]));
                                                cmd.Parameters.Add(new SqlParameter("@Area", drAddr["Area"]));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", drAddr["BOID"]));
                                                conn.Open();
                                                cmd.ExecuteNonQuery();
                                                conn.Close();
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // An address failure is logged and skipped. It does
                                            // not stop the other addresses or the queue delete
                                            // below.
                                            Console.WriteLine(ex);
                                            SetError.NewError("Addresses", ex, ex.Message);
                                        }
                                    }
                                    // Removes the customer from Z_ORGTB_CUSTOMER so the next run
                                    // does not copy it again. This is reached only when the CUS
                                    // write and the address read both succeeded; otherwise the row
                                    // stays listed and the customer is tried again next time.
                                    using (SqlConnection conn = new Connection().BackOfficeConnection())
                                    {
                                        using (SqlCommand cmd = new SqlCommand())
                                        {
                                            cmd.Connection = conn;
                                            cmd.CommandText = "Delete From Z_ORGTB_CUSTOMER where CustID=@CustID;";
                                            cmd.Parameters.Add(new SqlParameter("@CustID", dr["BOID"]));
                                            conn.Open();
                                            cmd.ExecuteNonQuery();
                                            conn.Close();
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Covers the CUS write, the address read and the queue delete
                                    // for one customer; the loop then moves on to the next.
                                    Console.WriteLine(ex);
                                    SetError.NewError("Customers", ex, ex.Message);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Reached when a view query or another step outside the per-row
                            // catches fails; the remaining pull steps are skipped for this run.
                            Console.WriteLine(ex);
                            SetError.NewError("Get Customer", ex, ex.Message);
                        }
                    }
                        );
                    // Reached only when the background work finished without an escaping
                    // exception; the outer catch clears the flag on the other path.
                    isCusBuzy = false;
                }

            }
            catch (Exception ex)
            {
                // Catches what escapes Task.Run, such as a failure of the new-customer query,
                // which sits outside every inner try. It clears the flag so later calls are not
                // blocked for good.
                Console.WriteLine(ex);
                SetError.NewError("SyncCustomer", ex, ex.Message);
                isCusBuzy = false;
            }
        }
    }
}
