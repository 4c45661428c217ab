/*
 * Pushes new customers from the mobile database to a remote service and writes the returned
 * identifiers back. SendCustomers reads every customer flagged new, together with its address, tax
 * office, profession, city and country. For each customer it logs in, authenticates and posts a
 * setData CUSTOMER request. On success it clears the new flag, stores the returned id, then looks
 * up the matching back-office branch and stores that on the address. A call made while the static
 * busy flag is set returns at once. The nested classes are the shapes the JSON replies are read
 * into.
 */
using TalriRel.Connections;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

namespace TalriRel.Functions
{
  internal partial class SoftoneSynchronisation
  {
    /// <summary>
    /// Declared async void, so callers cannot await it or see its exceptions; every failure is
    /// caught here and logged through SetError instead.
    /// </summary>
    public static async void SendCustomers()
    {
      try
      {
        // Returns before touching the flag, so a skipped call leaves the flag of the call already
        // running unchanged.
        if (SoftoneSynchronisation.isCusBuzy)
          return;
        SoftoneSynchronisation.isCusBuzy = true;
        // The database and HTTP work runs on a thread-pool task. The flag is cleared after the
        // task finishes, or in the outer catch if it throws.
        await System.Threading.Tasks.Task.Run(() =>
       {
          
            DataTable dataTable = new DataTable();
            using (SqlConnection mobileConnection = new Connection().MobileConnection())
            {
              using (SqlCommand sqlCommand = new SqlCommand())
              {
                                sqlCommand.Connection = mobileConnection;
                                // One row per customer and address pair, so a customer with
                                // several addresses appears once for each of them and only its
                                // first row is sent; only rows with new=1 are picked up.
                                sqlCommand.CommandText = "Select cus.ID as CustID, cus.CODE as CustCode, cus.NAME as CustName,cus.TAXLEVEL, cus.TITLE as Title, b.BOID as TaxBOID,b.Description as TaxOfficeName, " +
                                "cus.TAXCODE as TaxCode, c.BOID as ProfID,c.CODE as ProfCode, cus.BOID CusBOID, " +
                                "adr.ID as AdrID, adr.CODE as AdrCode, adr.ADDRESS as CustAddress, adr.CITY as City, a.BOID as CityID, e.BOID as CountryID, adr.ZIP as PostalCode, " +
                                "adr.TEL as Phone1, adr.TEL1 as Phone2, adr.MOB as Mobile, adr.EMAIL as Email, adr.ELECTRPAYCODE as ELECTRPAYCODE, adr.BOID AdrBOID,adr.area " +
                                "from Cus left join Adr on cusid=cus.id " +
                                "left join MBCity a on a.ID = ADR.MBCity " +
                                "left join MBPrefecture d on a.PREFID = d.id " +
                                "left join MBCountry e on e.ID = d.CNTRID " +
                                "left join MBTaxOffice b on cus.MBTaxOfficeID =b.ID " +
                                "left join MBProfession c on cus.MBProfessionID =c.ID " +
                                "where cus.new=1;";
                                // Fill opens and closes the connection itself, which is why
                                // mobileConnection is never opened explicitly here.
                                using (SqlDataAdapter selectCommand = new SqlDataAdapter(sqlCommand))
                  selectCommand.Fill(dataTable);
              }
            }
            // HashSet.Add returns false for an ID already seen, so each customer is handled once,
            // on its first row.
            HashSet<string> sentCustomers = new HashSet<string>();
            foreach (DataRow row in dataTable.Rows)
            {
              if (!sentCustomers.Add(row["CustID"].ToString()))
                continue;
              // Errors are caught per customer, so one failed customer is logged and the loop
              // moves on. Because that customer's new flag was never cleared, it is selected again
              // on the next call.
              try
              {
                // A fresh login and authentication are made for every customer; the login's appid
                // and the authentication's clientID both go into the request.
                SoftoneSynchronisation.s1LoginResponse first = SoftoneSynchronisation.Login(null);
                SoftoneSynchronisation.s1AuthResponse second = SoftoneSynchronisation.Authenticate(first);
                // Maps the local TAXLEVEL to the value that is sent: "0" becomes 1, "1" becomes 2
                // and "2" becomes 0. Any other value, including an empty one from DBNull, stays 0.
                int num = 0;
                if (row["TAXLEVEL"].ToString() == "0")
                                {
                                    num = 1;
                                }
                else if (row["TAXLEVEL"].ToString() == "1")
                {
                  num = 2;
                }
                else if (row["TAXLEVEL"].ToString() == "2")
                {
                  num = 0;
                                }
                                RestRequest request = new RestRequest("", Method.POST);
                                // The body holds the customer and one branch, both built from the
                                // same row. Columns from left joins that matched nothing come back
                                // as DBNull, whose ToString gives "", so those fields are sent
                                // empty. EMAIL, ADRCODE and CITY differ in case from the query's
                                // aliases, but DataTable column lookup falls back to a
                                // case-insensitive match, so they still resolve.
                                request.AddJsonBody(new
                {
                  service = "setData",
                  clientID = second.clientID,
                  appId = first.appid,
                  OBJECT = "CUSTOMER",
                  KEY = "",
                  data = new
                  {
                    CUSTOMER = new
                    {
                      aFM = row["TaxCode"].ToString(),
                      title = row["CustName"].ToString(),
                      code = row["CustCode"].ToString(),
                      address = row["CustAddress"].ToString(),
                      zip = row["PostalCode"].ToString(),
                      area = row["City"].ToString(),
                      phone1 = row["Phone1"].ToString(),
                      phone2 = row["Phone2"].ToString(),
                      profession = row["ProfID"].ToString(),
                      taxlevel = num,
                      taxoffice = row["TaxOfficeName"].ToString(),
                      email = row["EMAIL"].ToString()
                    },
                    CUSBRANCH = new
                    {
                      isSelected = 1,
                      code = row["ADRCODE"].ToString(),
                      description = "Κύριο",
                      zip = row["PostalCode"].ToString(),
                      address = row["CustAddress"].ToString(),
                      area = row["CITY"].ToString(),
                      phone1 = row["Phone1"].ToString(),
                      phone2 = row["Phone2"].ToString()
                    }
                  }
                });

                IRestResponse response = SoftoneSynchronisation.clientLogin.Execute(request);
                // The raw reply bytes are decoded with the windows-1253 code page before JSON
                // parsing, not as UTF-8. A null result, such as from an empty body, is passed over
                // without anything being logged.
                SoftoneSynchronisation.Response responseCus = JsonConvert.DeserializeObject<SoftoneSynchronisation.Response>(Encoding.GetEncoding("windows-1253").GetString(response.RawBytes));
                if (responseCus != null)
                {
                  // A non-empty id marks success, and the three database steps below then run in
                  // order, each on its own connection. Otherwise the reply's Error text is logged.
                  if (!string.IsNullOrEmpty(responseCus.id))
                  {
                    using (SqlConnection searchServicesConnection = new Connection().MobileConnection())
                    {
                      SqlCommand sqlCommand = new SqlCommand();
                      sqlCommand.Connection = searchServicesConnection;
                      // Clearing new while storing boid keeps this customer out of the next
                      // selection.
                      sqlCommand.CommandText = "update cus set new=0,boid=@BOID where ID=@ID";
                      sqlCommand.Parameters.Add(new SqlParameter("@BOID", responseCus.id));
                      sqlCommand.Parameters.Add(new SqlParameter("@ID", row["CustID"].ToString()));
                      searchServicesConnection.Open();
                      sqlCommand.ExecuteNonQuery();
                      searchServicesConnection.Close();
                    }
                    string id = "";
                    using (SqlConnection backOfficeConnection = new Connection().BackOfficeConnection())
                    {
                      SqlCommand sqlCommand = new SqlCommand();
                      sqlCommand.Connection = backOfficeConnection;
                      // Reads the TRDBRANCH row whose TRDR equals the returned id and whose
                      // SODTYPE is 13. ExecuteScalar yields only the first column of the first
                      // row, or null when nothing matches.
                      sqlCommand.CommandText = "select TRDBRANCH from TRDBRANCH where TRDR=@CUSID and SODTYPE=13";
                      sqlCommand.Parameters.Add(new SqlParameter("@CUSID", responseCus.id));
                      backOfficeConnection.Open();
                      object obj = sqlCommand.ExecuteScalar();
                      // A DBNull value becomes "" here, which the check below treats the same as
                      // no match.
                      if (obj != null)
                        id = obj.ToString();
                      backOfficeConnection.Close();
                    }
                    // When no branch is found, the address keeps its old boid and nothing is
                    // logged.
                    if (!string.IsNullOrEmpty(id))
                    {
                      using (SqlConnection mobileConnection = new Connection().MobileConnection())
                      {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = mobileConnection;
                        // Updates only the address from this customer's first row; the customer's
                        // other addresses are left unchanged.
                        sqlCommand.CommandText = "update adr set boid=@BOID where ID=@ID";
                        sqlCommand.Parameters.Add(new SqlParameter("@BOID", id));
                        sqlCommand.Parameters.Add(new SqlParameter("@ID", row["AdrID"].ToString()));
                        mobileConnection.Open();
                        sqlCommand.ExecuteNonQuery();
                        mobileConnection.Close();
                      }
                    }
                  }
                  else
                    SetError.NewError("SyncCustomer", (object) responseCus.Error, responseCus.Error);
                }
              }
              catch (Exception ex)
              {
                Console.WriteLine(ex);
                SetError.NewError("Set Customer", ex == null ? (object) "" : (object) ex.ToString(), ex.Message);
              }
            }
            });
        // Reached only when the task completed; on failure the outer catch clears the flag
        // instead.
        SoftoneSynchronisation.isCusBuzy = false;
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex);
        SetError.NewError("SendCustomers", ex, ex.Message);
        SoftoneSynchronisation.isCusBuzy = false;
      }
    }

    #region "Structions"

    /// <summary>
    /// Reply of the login call; of its members, this method reads only appid.
    /// </summary>
    public class s1LoginResponse
    {
      public bool success { get; set; }

      public string clientID { get; set; }

      public List<SoftoneSynchronisation.s1LoginResponse.Obj> objs { get; set; }

      public string ver { get; set; }

      public string sn { get; set; }

      public bool off { get; set; }

      public bool pin { get; set; }

      public string appid { get; set; }

      public string errorcode { get; set; }

      public string error { get; set; }

      public class Obj
      {
        public string COMPANY { get; set; }

        public string COMPANYNAME { get; set; }

        public string BRANCH { get; set; }

        public string BRANCHNAME { get; set; }

        public string MODULE { get; set; }

        public string MODULENAME { get; set; }

        public string REFID { get; set; }

        public string REFIDNAME { get; set; }

        public string USERID { get; set; }

        public string FINALDATE { get; set; }

        public string ROLES { get; set; }

        public string XSECURITY { get; set; }

        public string EXPTIME { get; set; }
      }
    }

    /// <summary>
    /// Reply of the authentication call; only clientID is read here.
    /// </summary>
    public class s1AuthResponse
    {
      public bool success { get; set; }

      public string clientID { get; set; }

      public int s1u { get; set; }

      public int hyperlinks { get; set; }

      public int canexport { get; set; }

      public string image { get; set; }

      public string companyinfo { get; set; }

      public string error { get; set; }
    }

    /// <summary>
    /// Reply to setData; this method reads id and Error. Result is dynamic, so its shape is left
    /// open.
    /// </summary>
    public class Response
    {
      public string Status { get; set; }

      public dynamic Result { get; set; }

      public string Error { get; set; }

      public string id { get; set; }

      public bool success { get; set; }

      public decimal Benchmark { get; set; }
    }

#endregion

  }
}
