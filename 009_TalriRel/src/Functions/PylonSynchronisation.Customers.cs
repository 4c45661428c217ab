/*
 * Pushes customers from a local SQL Server database (the mobile connection) to a REST endpoint,
 * then pulls reference data and customers from a back-office database into it. Local customers
 * with new=1 are posted one at a time. On an OK reply, the returned entity and address ids are
 * stored as BOIDs and the flag is cleared. Six reference lists are then merged into MB tables
 * through table-valued parameters, in an order the prefecture and city merges rely on. Last,
 * customers queued in ORGTB_CUSTOMER are upserted with their addresses into CUS and ADR by BOID,
 * and each one is removed from the queue.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using CrystalDecisions.CrystalReports.Engine;
using TalriRel.Settings;
using System.Xml.Serialization;
using RestSharp;
using Newtonsoft.Json.Linq;
using Oracle.ManagedDataAccess.Client;
using Newtonsoft.Json;
using System.ServiceModel.Web;
using System.ServiceModel;
using System.Runtime.Serialization.Json;
using QuariVik;
using System.Security.Cryptography;
using MoreLinq;
using DalreTix.Sand.RemoteExt;
using QRCoder;
using TalriRel.Entities;
using TalriRel.Connections;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Parameters;

namespace TalriRel.Functions
{
    partial class PylonSynchronisation
    {

        /// <summary>
        /// Callers cannot await this async void method or see how it ends; errors are reported only
        /// through the console and SetError.NewError. All database and HTTP work runs inside one
        /// Task.Run, so the calling thread is released at the first await and the blocking calls
        /// below run on a pool thread.
        /// </summary>
        public static async void SyncCus()
        {
           
            // Errors from the new-customer query at the start of the task are not inside any of
            // the task's own try blocks. They surface here through the await, are logged under
            // SyncCustomer and reset the busy flag.
            try
            {
                // isCusBuzy guards against overlap: a call made while an earlier run is still
                // going returns at once and does nothing, and it is not queued for later.
                if (!isCusBuzy)
                {
                    // The flag is set before the work starts and is cleared only after the awaited
                    // task finishes or in the catch below, so it covers the whole run.
                    isCusBuzy = true;
                    // The lambda runs the send phase and then the import phase in sequence. Each
                    // phase has its own error handling, so a failed send still lets the import
                    // run.
                    await Task.Run(() =>
                    {
                        // Gets one row for each customer-address pair with new=1. It is filled
                        // while the connection is open and read only after the connection has been
                        // disposed.
                        DataTable dtNewCustomer = new DataTable();
                        // MobileConnection is the database that holds CUS, ADR and the MB
                        // reference tables. Everything written in this method goes there, except
                        // the queue delete near the end.
                        using (SqlConnection cnn = new Connections.Connection().MobileConnection())
                        {
                            using (SqlCommand cmd = new SqlCommand())
                            {
                                cmd.Connection = cnn;
                                // The left join to Adr returns one row per address, and the send
                                // loop below posts each customer only once. A customer with no
                                // address still yields one row, with null address columns that
                                // ToString turns into empty strings. Only rows with new=1 are
                                // picked up.
                                cmd.CommandText = @"Select cus.ID as CustID, cus.CODE as CustCode, cus.NAME as CustName, cus.TITLE as Title, 
b.BOID as TaxOID,b.Description as TaxOfficeName, cus.TAXCODE as TaxCode, c.BOID as ProfID,c.CODE as ProfCode, cus.BOID CusBOID, adr.ID as AdrID, adr.CODE as AdrCode, adr.ADDRESS as CustAddress, 
adr.CITY as City, a.BOID as CityID, e.BOID as CountryID, 
adr.ZIP as PostalCode, adr.TEL as Phone1, adr.TEL1 as Phone2, adr.MOB as Mobile, adr.EMAIL as Email, 
adr.ELECTRPAYCODE as ELECTRPAYCODE, adr.BOID AdrBOID,adr.area,adr.StreetNumber,adr.BRANCHNUMBER
from Cus
left join Adr on cusid=cus.id
left join MBCity a on a.ID = ADR.MBCity
left join MBPrefecture d on a.PREFID = d.id
left join MBCountry e on e.ID = d.CNTRID
left join MBTaxOffice b on cus.MBTaxOfficeID =b.ID
left join MBProfession c on cus.MBProfessionID =c.ID
where cus.new=1;";
                                // The adapter takes its connection from cmd, so no separate Open
                                // call is needed for this read.
                                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                                {
                                    // Fill opens the closed connection itself and closes it again
                                    // afterwards. When no row has new=1, the table stays empty and
                                    // the send loop below does nothing.
                                    da.Fill(dtNewCustomer);
                                }
                            }
                        }


                        // The count is of address rows, not customers. A customer with three
                        // addresses adds three to it.
                        Console.WriteLine("dtNewCustomer rows: " + dtNewCustomer.Rows.Count.ToString());

                        // An exception anywhere in the send loop ends the whole loop, for example
                        // missing endpoint settings, a failed login or a reply that is not JSON.
                        // Customers not yet reached keep new=1 and are picked up on the next run.
                        // The reference-data import below still runs.
                        try
                        {
                            // Only the first row of the PylonExtConnection table of
                            // ReadXml.Connection is used. If the table is missing or has no rows,
                            // the exception is caught below and nothing is sent.
                            DataTable dtConnections = ReadXml.Connection.Tables["PylonExtConnection"];
                            string baseurl = dtConnections.Rows[0]["baseurl"].ToString();
                            // apicode is sent as infotype in every request body; baseurl is the
                            // root the postdata resource is resolved against.
                            string apicode = dtConnections.Rows[0]["apicode"].ToString();




                            // Holds the customer IDs already posted in this run, and lasts only
                            // for this loop.
                            var sentCustomers = new HashSet<string>();
                            foreach (DataRow dr in dtNewCustomer.Rows)
                            {
                                // HashSet.Add returns false for an ID already in the set. Take
                                // rows (CustID 7, AdrID 1) and (CustID 7, AdrID 2): the first is
                                // posted and the second is skipped. Both the posted address fields
                                // and the address BOID written back below come from AdrID 1, the
                                // first row the query returned for that customer.
                                if (!sentCustomers.Add(dr["CustID"].ToString()))
                                    continue;

                                // The same operation code goes with every customer. It is sent as
                                // dataopcode next to the configured apicode.
                                var dtoperation = "TallenoCstmer";
                                var client = new RestClient(baseurl);
                                // A new client and POST request are built for each customer, so no
                                // headers or body carry over from one customer to the next.
                                var request = new RestRequest("postdata", Method.POST);





                                // The customer is serialised to a JSON string on its own, then
                                // placed as a string inside the outer body, so the endpoint
                                // receives it encoded twice as valueobject. TrBrName and
                                // TrBrPrimary are fixed, so the one address sent is marked as the
                                // primary branch. TrBrRegnName and TrBrPrfcName both read the area
                                // column, because DataRow lookup falls back to a case-insensitive
                                // match when "Area" differs only in case.
                                string json = JsonConvert.SerializeObject(new PylonCustomer
                                {
                                    CstmName = dr["CustName"].ToString(),
                                    CstmCode = dr["CustCode"].ToString(),
                                    CstmTIN = dr["TaxCode"].ToString(),
                                    TrBrStrtName = dr["CustAddress"].ToString(),
                                    TrBrStreetNumber = dr["StreetNumber"].ToString(),
                                    TrBrName = "Primary",
                                    TrBrPostalCode = dr["PostalCode"].ToString(),
                                    TrBrCityName = dr["City"].ToString(),
                                    TrBrPhone1 = dr["Phone1"].ToString(),
                                    TrBrPrimary = 1,
                                    TrBrRegnName = dr["Area"].ToString(),
                                    TrBrTaxOfficeRegCode = dr["BRANCHNUMBER"].ToString(),
                                    TaxOID = dr["TaxOID"].ToString(),
                                    TrBrPrfcName = dr["area"].ToString(),
                                    TrBrEmail = dr["Email"].ToString(),
                                    TrdrProfessionID = dr["ProfID"].ToString()
                                });
                                string _op = "";
                                // Login is called once for each customer, not once per run, so
                                // every post gets a freshly obtained cookie.
                                var getcookiedata = Login();




                                // Result blocks this pool thread until Login completes. If Login
                                // faulted, the exception from Result ends the send loop through
                                // the catch below.
                                _op = getcookiedata.Result.cookie;
                                // The cookie travels in the JSON body as op, not as an HTTP cookie
                                // header. infotype, dataopcode and valueobject carry the settings
                                // code, the operation and the serialised customer.
                                request.AddJsonBody(new { op = _op, infotype = apicode,dataopcode=dtoperation,valueobject=json });
                                // The HTTP status code is not read afterwards. The outcome is
                                // judged only by the Status field inside the returned JSON.
                                var response = client.Execute<Response>(request);

                                var content = response.Content; // raw content as string
                                // The body is read twice: once into Response for Status and Error,
                                // and once as a JObject below to take the Result property out raw.
                                var result = JsonConvert.DeserializeObject<Response>(response.Content);
                                // A missing Result property gives null from the indexer, which
                                // Convert.ToString turns into an empty string.
                                string dataresult = Convert.ToString(JObject.Parse(content)["Result"]);
                              
                                // Result is turned back into a string and parsed again as dynamic,
                                // so EntityId and AddressID can be read below without a fixed
                                // reply type. An empty string parses to null here, and reading
                                // EntityId from that null in the OK branch throws.
                                result.Result = JsonConvert.DeserializeObject<dynamic>(dataresult);
                               

                                if (result != null)
                                {





                                    // Only an OK status writes anything back. Any other status
                                    // leaves the customer with new=1, so it is posted again on the
                                    // next run.
                                    if ((result.Status == "OK"))
                                    {
                                        // The customer update commits on its own connection before
                                        // the address update starts. Once it succeeds, the
                                        // customer no longer matches the new=1 query, even if the
                                        // address update below then throws.
                                        using (SqlConnection cnn = new Connections.Connection().MobileConnection())
                                        {
                                            // Cus BOID Update
                                            var sqlQueryUpdateCus = new SqlCommand
                                            {
                                                Connection = cnn,
                                                CommandText = "update cus set new=0,boid=@BOID where ID=@ID"
                                            };

                                            // EntityId becomes CUS.BOID, the same key the
                                            // back-office import further down uses to decide
                                            // between update and insert for this customer.
                                            sqlQueryUpdateCus.Parameters.Add(new SqlParameter("@BOID", result.Result.EntityId.ToString()));
                                            sqlQueryUpdateCus.Parameters.Add(new SqlParameter("@ID", dr["CustID"].ToString()));
                                            cnn.Open();
                                            sqlQueryUpdateCus.ExecuteNonQuery();
                                            cnn.Close();
                                        }
                                        // A second connection is opened for the address, with no
                                        // transaction shared with the customer update above.
                                        using (SqlConnection cnn = new Connections.Connection().MobileConnection())
                                        {
                                                // Address BOID Update
                                                var sqlQueryUpdateAdr = new SqlCommand
                                            {
                                                Connection = cnn,
                                                CommandText = "update adr set boid=@BOID where ID=@ID"
                                            };

                                            // AddressID from the reply goes onto the ADR row whose
                                            // ID came from the same query row as the posted
                                            // address.
                                            sqlQueryUpdateAdr.Parameters.Add(new SqlParameter("@BOID", result.Result.AddressID.ToString()));
                                            sqlQueryUpdateAdr.Parameters.Add(new SqlParameter("@ID", dr["AdrID"].ToString()));
                                            cnn.Open();
                                            sqlQueryUpdateAdr.ExecuteNonQuery();
                                            cnn.Close();
                                        }
                                    }
                                    // ERROR replies are logged unless the message mentions a
                                    // missing cookie. In both cases the customer keeps new=1 and
                                    // is retried on the next run.
                                    if ((result.Status == "ERROR")&&(!result.Error.Contains("No cookie provided")))
                                        {
                                        SetError.NewError("SendCustomer", result.Error, result.Error);
                                        }




                                }






                            }
                        }
                        catch (Exception ex)
                        {
                            // The exception is written to the console and logged as Set Customer.
                            // Control then falls through to the reference-data import.
                            Console.WriteLine(ex);
                            SetError.NewError("Set Customer", ex.ToString(), ex.Message.ToString());

                        }


                        // Printed after the send phase whether it finished or failed.
                        Console.WriteLine("Τέλος");
                        // Outer guard for the import phase. Each reference list below has its own
                        // try, so a failure in one list is logged and the next list still runs; a
                        // failure reading the customer queue lands in the Get Customer handler.
                        try
                        {
                        /// TaxOffices
                        try
                        {

                            // Each reference list follows the same steps: read Code, Description
                            // and BOID from a back-office view, make sure a matching table type
                            // exists locally, MERGE the rows by BOID through a table-valued
                            // parameter, then drop the type.
                            DataTable dtTaxOffice = new DataTable("TaxOffice");
                            using (SqlConnection cnn = new Connections.Connection().BackOfficeConnection())
                            {
                                // The select's column order sets the DataTable's column order.
                                // Table-valued rows are mapped to the table type by position, so
                                // this order must stay Code, Description, BOID.
                                SqlCommand sqlQuery = new SqlCommand
                                {
                                    Connection = cnn,
                                    CommandText = "Select Code, Description, BOID From ORGVW_TaxOffice"


                                };
                                // Fill opens and closes the back-office connection itself. An
                                // empty view gives an empty table, and the MERGE below then
                                // changes nothing.
                                SqlDataAdapter sqlAdr = new SqlDataAdapter(sqlQuery);
                                sqlAdr.Fill(dtTaxOffice);
                            }
                            using (SqlConnection cnn = new Connections.Connection().MobileConnection())
                            {
                                SqlCommand sql = new SqlCommand() { Connection = cnn };
                                // CREATE TYPE fails if the type already exists, for example when
                                // an earlier run threw before its drop. That error is swallowed
                                // and the existing type is used for the MERGE.
                                try
                                {
                                    sql.CommandText = "CREATE TYPE dbo.TaxOfficeTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),BOID UNIQUEIDENTIFIER);";
                                    cnn.Open();
                                    sql.ExecuteNonQuery();
                                    cnn.Close();
                                }
                                catch (Exception)
                                {

                                    // Open may have succeeded before the command failed, so the
                                    // connection is closed here explicitly; disposing the using
                                    // block would close it too.
                                    cnn.Close();
                                }
                            }
                            using (SqlConnection cnn = new Connections.Connection().MobileConnection())
                            {
                                // The MERGE and the drop share this one open connection and run in
                                // that order.
                                cnn.Open();




                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = cnn;
                                    // BOID is the match key. An existing row keeps its local ID
                                    // and gets the new Code and Description, while an unseen BOID
                                    // gets a fresh NEWID() row. Local rows whose BOID is no longer
                                    // in the view stay as they are, since there is no NOT MATCHED
                                    // BY SOURCE clause.
                                    cmd.CommandText = "MERGE INTO MBTaxOffice AS Target USING @TaxOfficeTable AS Source ON Target.BOID = Source.BOID WHEN MATCHED THEN UPDATE SET Code = Source.Code,Description = Source.Description WHEN NOT MATCHED THEN INSERT (ID,Code, Description, BOID) VALUES (NEWID(),Source.Code, Source.Description, Source.BOID);";
                                    var parameter = cmd.Parameters.AddWithValue("@TaxOfficeTable", dtTaxOffice);
                                    // Structured with TypeName sends the whole DataTable as one
                                    // table-valued parameter, so every row goes in a single
                                    // command. TypeName must match the type created above.
                                    parameter.SqlDbType = SqlDbType.Structured;
                                    parameter.TypeName = "dbo.TaxOfficeTableType";
                                    cmd.ExecuteNonQuery();

                                }
                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = cnn;
                                    // Removes the type so the next run creates it again. If the
                                    // MERGE threw, this line is skipped and the type stays for the
                                    // next run's failed CREATE to leave in place.
                                    cmd.CommandText = "drop type TaxOfficeTableType";
                                    cmd.ExecuteNonQuery();
                                }
                                cnn.Close();




                            }




                        }
                        catch (Exception ex)
                        {
                            // A failed tax-office sync is logged and the profession list still
                            // runs.
                            SetError.NewError("Tax Offices", ex.ToString(), ex.Message.ToString());

                        }
                        ///Professions
                        try
                        {

                            DataTable dtProfession = new DataTable("Profession");
                            // Professions are read and merged into MBProfession by the same steps
                            // as tax offices.
                            using (SqlConnection cnn = new Connections.Connection().BackOfficeConnection())
                            {
                                SqlCommand sqlQuery = new SqlCommand
                                {
                                    Connection = cnn,
                                    CommandText = "Select Code, Description, BOID From ORGVW_Profession"


                                };
                                SqlDataAdapter sqlAdr = new SqlDataAdapter(sqlQuery);
                                sqlAdr.Fill(dtProfession);
                            }
                            using (SqlConnection cnn = new Connections.Connection().MobileConnection())
                            {
                                SqlCommand sql = new SqlCommand() { Connection = cnn };
                                try
                                {
                                    // The type's three columns match the order of the select
                                    // above: Code, Description, BOID.
                                    sql.CommandText = "CREATE TYPE dbo.ProfessionTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),BOID UNIQUEIDENTIFIER);";
                                    cnn.Open();
                                    sql.ExecuteNonQuery();
                                    cnn.Close();
                                }
                                catch (Exception)
                                {

                                    cnn.Close();
                                }
                            }
                            using (SqlConnection cnn = new Connections.Connection().MobileConnection())
                            {
                                cnn.Open();




                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = cnn;
                                    // Professions carry no parent reference, so the merge copies
                                    // Code and Description by BOID alone.
                                    cmd.CommandText = "MERGE INTO MBProfession AS Target USING @ProfessionTable AS Source ON Target.BOID = Source.BOID    WHEN MATCHED THEN UPDATE SET Code = Source.Code,Description = Source.Description WHEN NOT MATCHED THEN INSERT (ID,Code, Description, BOID) VALUES (NEWID(),Source.Code, Source.Description, Source.BOID);";
                                    var parameter = cmd.Parameters.AddWithValue("@ProfessionTable", dtProfession);
                                    parameter.SqlDbType = SqlDbType.Structured;
                                    parameter.TypeName = "dbo.ProfessionTableType";
                                    cmd.ExecuteNonQuery();
                                }
                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = cnn;
                                    // Dropped on the same connection right after the MERGE; a
                                    // MERGE failure skips this as it does for tax offices.
                                    cmd.CommandText = "drop type ProfessionTableType";
                                    cmd.ExecuteNonQuery();
                                }
                                cnn.Close();




                            }




                        }
                        catch (Exception ex)
                        {
                            // A failed profession sync is logged and banks still run.
                            SetError.NewError("Professions", ex.ToString(), ex.Message.ToString());

                        }

                        ///Banks
                        try
                        {

                            // Banks use the type name MBBankTableType. The CREATE, the TypeName
                            // and the drop must all use that same name for the parameter to bind.
                            DataTable dtBank = new DataTable("Bank");
                            using (SqlConnection cnn = new Connections.Connection().BackOfficeConnection())
                            {
                                SqlCommand sqlQuery = new SqlCommand
                                {
                                    Connection = cnn,
                                    CommandText = "Select Code, Description, BOID From ORGVW_BANK"


                                };
                                SqlDataAdapter sqlAdr = new SqlDataAdapter(sqlQuery);
                                sqlAdr.Fill(dtBank);
                            }
                            using (SqlConnection cnn = new Connections.Connection().MobileConnection())
                            {
                                SqlCommand sql = new SqlCommand() { Connection = cnn };
                                try
                                {
                                    sql.CommandText = "CREATE TYPE dbo.MBBankTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),BOID UNIQUEIDENTIFIER);";
                                    cnn.Open();
                                    sql.ExecuteNonQuery();
                                    cnn.Close();
                                }
                                catch (Exception)
                                {

                                    cnn.Close();
                                }
                            }

                            using (SqlConnection cnn = new Connections.Connection().MobileConnection())
                            {
                                cnn.Open();




                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = cnn;
                                    // Same BOID-keyed merge into MBBank, updating only Code and
                                    // Description on a match.
                                    cmd.CommandText = "MERGE INTO MBBank AS Target USING @BankTable AS Source ON Target.BOID = Source.BOID WHEN MATCHED THEN UPDATE SET Code = Source.Code,Description = Source.Description WHEN NOT MATCHED THEN INSERT (ID,Code, Description, BOID) VALUES (NEWID(),Source.Code, Source.Description, Source.BOID);";
                                    var parameter = cmd.Parameters.AddWithValue("@BankTable", dtBank);
                                    parameter.SqlDbType = SqlDbType.Structured;
                                    parameter.TypeName = "dbo.MBBankTableType";
                                    cmd.ExecuteNonQuery();
                                }
                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = cnn;
                                    cmd.CommandText = "drop type MBBankTableType";
                                    cmd.ExecuteNonQuery();
                                }
                                cnn.Close();




                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed bank sync is logged and countries still run.
                            SetError.NewError("Banks", ex.ToString(), ex.Message.ToString());

                        }

                        ///Countries
                        try
                        {

                            // Countries must be merged before prefectures, because the prefecture
                            // MERGE looks up MBCountry by BOID to fill CntrID.
                            DataTable dtCountry = new DataTable("Country");
                            using (SqlConnection cnn = new Connections.Connection().BackOfficeConnection())
                            {
                                SqlCommand sqlQuery = new SqlCommand
                                {
                                    Connection = cnn,
                                    CommandText = "Select Code, Description, BOID From ORGVW_COUNTRY"


                                };
                                SqlDataAdapter sqlAdr = new SqlDataAdapter(sqlQuery);
                                sqlAdr.Fill(dtCountry);
                            }
                            using (SqlConnection cnn = new Connections.Connection().MobileConnection())
                            {
                                SqlCommand sql = new SqlCommand() { Connection = cnn };
                                try
                                {
                                    sql.CommandText = "CREATE TYPE dbo.CountryTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),BOID UNIQUEIDENTIFIER);";
                                    cnn.Open();
                                    sql.ExecuteNonQuery();
                                    cnn.Close();
                                }
                                catch (Exception)
                                {

                                    cnn.Close();
                                }
                            }
                            using (SqlConnection cnn = new Connections.Connection().MobileConnection())
                            {
                                cnn.Open();




                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = cnn;
                                    // After this MERGE, every country in the view has a local
                                    // MBCountry row with a matching BOID, which the prefecture
                                    // step relies on.
                                    cmd.CommandText = "MERGE INTO MBCountry AS Target USING @CountryTable AS Source ON Target.BOID = Source.BOID WHEN MATCHED THEN UPDATE SET Code = Source.Code,Description = Source.Description WHEN NOT MATCHED THEN INSERT (ID,Code, Description, BOID) VALUES (NEWID(),Source.Code, Source.Description, Source.BOID);";
                                    var parameter = cmd.Parameters.AddWithValue("@CountryTable", dtCountry);
                                    parameter.SqlDbType = SqlDbType.Structured;
                                    parameter.TypeName = "dbo.CountryTableType";
                                    cmd.ExecuteNonQuery();
                                }
                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = cnn;
                                    cmd.CommandText = "drop type CountryTableType";
                                    cmd.ExecuteNonQuery();
                                }
                                cnn.Close();




                            }




                        }
                        catch (Exception ex)
                        {
                            // If the country sync fails, prefectures still run, but country
                            // lookups for BOIDs that never arrived find nothing.
                            SetError.NewError("Countries", ex.ToString(), ex.Message.ToString());

                        }

                        ///Prefectures
                        try
                        {

                            // Prefectures carry a fourth column, CntrID, which the merge compares
                            // against MBCountry.BOID and turns into the local MBCountry ID.
                            DataTable dtPrefecture = new DataTable("Prefecture");
                            using (SqlConnection cnn = new Connections.Connection().BackOfficeConnection())
                            {
                                SqlCommand sqlQuery = new SqlCommand
                                {
                                    Connection = cnn,
                                    CommandText = "Select Code, Description, CntrID, BOID From ORGVW_PREFECTURE"

                                };
                                SqlDataAdapter sqlAdr = new SqlDataAdapter(sqlQuery);
                                sqlAdr.Fill(dtPrefecture);
                            }
                            using (SqlConnection cnn = new Connections.Connection().MobileConnection())
                            {
                                SqlCommand sql = new SqlCommand() { Connection = cnn };
                                try
                                {
                                    // CntrID is declared NVARCHAR(50), and the select order Code,
                                    // Description, CntrID, BOID must match this type, since table
                                    // rows are mapped by position.
                                    sql.CommandText = "CREATE TYPE dbo.PrefectureTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),CntrID NVARCHAR(50),BOID UNIQUEIDENTIFIER);";
                                    cnn.Open();
                                    sql.ExecuteNonQuery();
                                    cnn.Close();
                                }
                                catch (Exception)
                                {

                                    cnn.Close();
                                }
                            }
                            using (SqlConnection cnn = new Connections.Connection().MobileConnection())
                            {
                                cnn.Open();




                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = cnn;
                                    // If a source row's CntrID equals the BOID of the MBCountry
                                    // row with ID 12, the prefecture gets CntrID 12. If no country
                                    // has that BOID, a matched prefecture keeps its current CntrID
                                    // and a new one gets NULL, since COALESCE with NULL adds
                                    // nothing.
                                    cmd.CommandText = "MERGE INTO MBPrefecture AS Target USING @PrefectureTable  AS Source ON Target.BOID = Source.BOID WHEN MATCHED THEN UPDATE SET Code = Source.Code,Description = Source.Description,CntrID =  COALESCE((SELECT ID FROM MBCountry WHERE BOID = Source.CntrID), Target.CntrID) WHEN NOT MATCHED THEN INSERT (ID,Code, Description,CntrID, BOID) VALUES (NEWID(),Source.Code, Source.Description,COALESCE((SELECT ID FROM MBCountry WHERE BOID = Source.CntrID), NULL), Source.BOID);";
                                    var parameter = cmd.Parameters.AddWithValue("@PrefectureTable ", dtPrefecture);
                                    parameter.SqlDbType = SqlDbType.Structured;
                                    parameter.TypeName = "dbo.PrefectureTableType";
                                    cmd.ExecuteNonQuery();
                                }
                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = cnn;
                                    cmd.CommandText = "drop type PrefectureTableType";
                                    cmd.ExecuteNonQuery();
                                }
                                cnn.Close();




                            }




                        }
                        catch (Exception ex)
                        {
                            // A failed prefecture sync is logged and cities still run.
                            SetError.NewError("Prefectures", ex.ToString(), ex.Message.ToString());

                        }

                        /// Cities
                        try
                        {

                            // Cities depend on prefectures the way prefectures depend on
                            // countries, so this block must stay after the prefecture merge.
                            DataTable dtCity = new DataTable("City");
                            using (SqlConnection cnn = new Connections.Connection().BackOfficeConnection())
                            {
                                SqlCommand sqlQuery = new SqlCommand
                                {
                                    Connection = cnn,
                                    CommandText = "Select Code, Description, PrefID, BOID From ORGVW_CITY"


                                };
                                SqlDataAdapter sqlAdr = new SqlDataAdapter(sqlQuery);
                                sqlAdr.Fill(dtCity);
                            }
                            using (SqlConnection cnn = new Connections.Connection().MobileConnection())
                            {
                                SqlCommand sql = new SqlCommand() { Connection = cnn };
                                try
                                {
                                    // PrefID sits between Description and BOID here, matching the
                                    // order of the ORGVW_CITY select.
                                    sql.CommandText = "CREATE TYPE dbo.CityTableType AS TABLE(Code NVARCHAR(250), Description NVARCHAR(500),PrefID nvarchar(50),BOID UNIQUEIDENTIFIER);";
                                    cnn.Open();
                                    sql.ExecuteNonQuery();
                                    cnn.Close();
                                }
                                catch (Exception)
                                {

                                    cnn.Close();
                                }
                            }
                            using (SqlConnection cnn = new Connections.Connection().MobileConnection())
                            {
                                cnn.Open();




                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = cnn;
                                    // PrefID is turned from the back-office prefecture BOID into
                                    // MBPrefecture.ID by the same COALESCE rule prefectures use
                                    // for countries. A city whose prefecture is unknown keeps its
                                    // old PrefID, or gets NULL when inserted.
                                    cmd.CommandText = "MERGE INTO MBCity AS Target USING @CityTable  AS Source ON Target.BOID = Source.BOID WHEN MATCHED THEN UPDATE SET Code = Source.Code,Description = Source.Description,PrefID =  COALESCE((SELECT ID FROM MBPrefecture WHERE BOID = Source.PrefID), Target.PrefID)  WHEN NOT MATCHED THEN INSERT (ID,Code, Description,PrefID, BOID) VALUES (NEWID(),Source.Code, Source.Description, COALESCE((SELECT ID FROM MBPrefecture WHERE BOID = Source.PrefID), NULL), Source.BOID);";
                                    var parameter = cmd.Parameters.AddWithValue("@CityTable ", dtCity);
                                    parameter.SqlDbType = SqlDbType.Structured;
                                    parameter.TypeName = "dbo.CityTableType";
                                    cmd.ExecuteNonQuery();
                                }
                                using (SqlCommand cmd = new SqlCommand())
                                {
                                    cmd.Connection = cnn;
                                    cmd.CommandText = "drop type CityTableType";
                                    cmd.ExecuteNonQuery();
                                }
                                cnn.Close();




                            }




                        }
                        catch (Exception ex)
                        {
                            // A failed city sync is logged and the customer import still runs.
                            SetError.NewError("Cities", ex.ToString(), ex.Message.ToString());

                        }

                        ///Customers
                        DataTable dtCustomer = new DataTable("Customer");
                        // The inner join on BOID = CustID means only customers with a row in
                        // ORGTB_CUSTOMER are read. Each processed customer's row is deleted there
                        // at the end of its iteration, so the table works as a queue of pending
                        // customers.
                        using (SqlConnection cnn = new Connections.Connection().BackOfficeConnection())
                        {
                            SqlCommand sqlQuery = new SqlCommand
                            {
                                Connection = cnn,
                                CommandText = "Select Code, Name, Title, TaxCode, TaxOffice, TaxLevel, Active, Notes,Discount, Debit, Credit, Balance, Type, Code1, Country, Trade,ProfessionID, blocksales,New, BODeleted, BOID From ORGVW_CUSTOMER inner join ORGTB_CUSTOMER on ORGVW_CUSTOMER.BOID = ORGTB_CUSTOMER.CustID"
                            };
                            SqlDataAdapter sqlAdr = new SqlDataAdapter(sqlQuery);
                            sqlAdr.Fill(dtCustomer);
                        }


                        int dtcuscount = dtCustomer.Rows.Count;


                        // Each customer has its own try. An error in one customer is logged and
                        // the loop moves on, and because the queue delete is the last step, that
                        // customer stays in ORGTB_CUSTOMER and is retried on the next run.
                        foreach (DataRow drCus in dtCustomer.Rows)
                        {




                            try
                            {
                                bool cusexists = false;

                                using (SqlConnection cnn = new Connections.Connection().MobileConnection())
                                {
                                    SqlCommand cmd = new SqlCommand();


                                    cmd.Connection = cnn;
                                    // Existence is decided by BOID, the value the send phase
                                    // writes back. A count of 0 leads to an insert, while 1 or
                                    // more leads to an update of every CUS row with that BOID.
                                    cmd.CommandText = "Select count(1) From CUS Where BOID=@BOID";
                                    cmd.Parameters.Add(new SqlParameter("@BOID", drCus["BOID"]));
                                    cnn.Open();
                                    // COUNT returns an int, so the direct cast of ExecuteScalar's
                                    // result holds.
                                    cusexists = ((int)cmd.ExecuteScalar()) > 0;
                                    cnn.Close();
                                }


                                if (cusexists)
                                {
                                    using (SqlConnection cnn = new Connections.Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();

                                        cmd.Connection = cnn;
                                        // All local fields are overwritten with back-office
                                        // values, including New. The send query at the top selects
                                        // new=1, so a back-office New of 1 makes this customer
                                        // eligible to be posted on a later run.
                                        cmd.CommandText = "Update CUS Set Code=@Code, Name=@Name, Title=@Title, TaxCode=@TaxCode, TaxOffice=@TaxOffice, TaxLevel=@TaxLevel, Active=@Active, Discount=@Discount, Notes=@Notes, Debit=@Debit, Credit=@Credit, Balance=@Balance, Type=@Type, Code1=@Code1, Country=@Country,MBProfessionID=@MBProfessionID, Trade=@Trade, New=@New, BODeleted=@BODeleted,BLOCK_TIMOLOGISI=@BLOCK_TIMOLOGISI Where BOID=@BOID;";
                                        cmd.Parameters.Add(new SqlParameter("@Code", drCus["Code"]));
                                        cmd.Parameters.Add(new SqlParameter("@Name", drCus["Name"]));
                                        cmd.Parameters.Add(new SqlParameter("@Title", drCus["Title"]));
                                        cmd.Parameters.Add(new SqlParameter("@TaxCode", drCus["TaxCode"]));
                                        cmd.Parameters.Add(new SqlParameter("@TaxOffice", drCus["TaxOffice"]));
                                        // Apart from MBProfessionID, which goes through
                                        // CommonFunctions.getMOBID, every parameter is the raw
                                        // column value as read, DBNull included.
                                        cmd.Parameters.Add(new SqlParameter("@MBProfessionID", CommonFunctions.getMOBID("MBProfession", drCus["ProfessionID"])));
                                        cmd.Parameters.Add(new SqlParameter("@TaxLevel", drCus["TaxLevel"]));
                                        cmd.Parameters.Add(new SqlParameter("@Active", drCus["Active"]));
                                        cmd.Parameters.Add(new SqlParameter("@Notes", drCus["Notes"]));
                                        cmd.Parameters.Add(new SqlParameter("@Discount", drCus["Discount"]));
                                        cmd.Parameters.Add(new SqlParameter("@Debit", drCus["Debit"]));
                                        cmd.Parameters.Add(new SqlParameter("@Credit", drCus["Credit"]));
                                        cmd.Parameters.Add(new SqlParameter("@Balance", drCus["Balance"]));
                                        cmd.Parameters.Add(new SqlParameter("@Type", drCus["Type"]));
                                        cmd.Parameters.Add(new SqlParameter("@Code1", drCus["Code1"]));
                                        cmd.Parameters.Add(new SqlParameter("@Country", drCus["Country"]));
                                        cmd.Parameters.Add(new SqlParameter("@Trade", drCus["Trade"]));

                                        cmd.Parameters.Add(new SqlParameter("@New", drCus["New"]));
                                        cmd.Parameters.Add(new SqlParameter("@BODeleted", drCus["BODeleted"]));
                                        // The back-office blocksales column is stored under the
                                        // local name BLOCK_TIMOLOGISI, both here and in the insert
                                        // below.
                                        cmd.Parameters.Add(new SqlParameter("@BLOCK_TIMOLOGISI", drCus["blocksales"]));
                                        cmd.Parameters.Add(new SqlParameter("@BOID", drCus["BOID"]));

                                        cnn.Open();
                                        cmd.ExecuteNonQuery();
                                        cnn.Close();
                                    }

                                }
                                else
                                {
                                    using (SqlConnection cnn = new Connections.Connection().MobileConnection())
                                    {
                                        SqlCommand cmd = new SqlCommand();

                                        cmd.Connection = cnn;
                                        // No ID value is supplied. The BOID stored with the row is
                                        // what the existence check above finds on later runs,
                                        // turning later imports of this customer into updates.
                                        cmd.CommandText = "Insert Into CUS (Code, Name, Title, TaxCode, TaxOffice, TaxLevel, Active, Notes,Discount, Debit, Credit, Balance, Type, Code1, Country, MBProfessionID, Trade, New, BODeleted, BOID,BLOCK_TIMOLOGISI) Values (@Code, @Name, @Title, @TaxCode, @TaxOffice, @TaxLevel, @Active, @Notes,@Discount, @Debit, @Credit, @Balance, @Type, @Code1, @Country, @MBProfessionID, @Trade, @New, @BODeleted, @BOID,@BLOCK_TIMOLOGISI);";
                                        cmd.Parameters.Add(new SqlParameter("@Code", drCus["Code"]));
                                        cmd.Parameters.Add(new SqlParameter("@Name", drCus["Name"]));
                                        cmd.Parameters.Add(new SqlParameter("@Title", drCus["Title"]));
                                        cmd.Parameters.Add(new SqlParameter("@TaxCode", drCus["TaxCode"]));
                                        cmd.Parameters.Add(new SqlParameter("@TaxOffice", drCus["TaxOffice"]));
                                        cmd.Parameters.Add(new SqlParameter("@MBProfessionID", CommonFunctions.getMOBID("MBProfession", drCus["ProfessionID"])));
                                        cmd.Parameters.Add(new SqlParameter("@TaxLevel", drCus["TaxLevel"]));
                                        cmd.Parameters.Add(new SqlParameter("@Active", drCus["Active"]));
                                        cmd.Parameters.Add(new SqlParameter("@Notes", drCus["Notes"]));
                                        cmd.Parameters.Add(new SqlParameter("@Discount", drCus["Discount"]));
                                        cmd.Parameters.Add(new SqlParameter("@Debit", drCus["Debit"]));
                                        cmd.Parameters.Add(new SqlParameter("@Credit", drCus["Credit"]));
                                        cmd.Parameters.Add(new SqlParameter("@Balance", drCus["Balance"]));
                                        cmd.Parameters.Add(new SqlParameter("@Type", drCus["Type"]));
                                        cmd.Parameters.Add(new SqlParameter("@Code1", drCus["Code1"]));
                                        cmd.Parameters.Add(new SqlParameter("@Country", drCus["Country"]));
                                        cmd.Parameters.Add(new SqlParameter("@Trade", drCus["Trade"]));

                                        cmd.Parameters.Add(new SqlParameter("@New", drCus["New"]));
                                        cmd.Parameters.Add(new SqlParameter("@BODeleted", drCus["BODeleted"]));
                                        cmd.Parameters.Add(new SqlParameter("@BLOCK_TIMOLOGISI", drCus["blocksales"]));
                                        cmd.Parameters.Add(new SqlParameter("@BOID", drCus["BOID"]));

                                        cnn.Open();
                                        cmd.ExecuteNonQuery();
                                        cnn.Close();
                                    }




                                }


                                // Addresses are read after the customer upsert, so a CUS row with
                                // this BOID exists when the address parameters ask getMOBID for
                                // the CUS entry.
                                DataTable dtAddress = new DataTable("Address");
                                using (SqlConnection cnn = new Connections.Connection().BackOfficeConnection())
                                {
                                    // Only addresses whose CUSID equals this customer's BOID are
                                    // read.
                                    SqlCommand sqlQuery = new SqlCommand
                                    {
                                        Connection = cnn,
                                        CommandText = "Select * From OrgVW_Address where CUSID=@CusID",
                                        Parameters = { new SqlParameter("@CusID", drCus["BOID"]) },
                                    };
                                    SqlDataAdapter sqlAdr = new SqlDataAdapter(sqlQuery);
                                    sqlAdr.Fill(dtAddress);
                                }

                                int dtadrcount = dtAddress.Rows.Count;


                                // Each address has its own try, so a failing address is logged and
                                // the remaining addresses, and the queue delete below, still run.
                                foreach (DataRow drAdr in dtAddress.Rows)
                                {
                                    try
                                    {
                                        bool adrexists = false;

                                        using (SqlConnection cnn = new Connections.Connection().MobileConnection())
                                        {
                                            SqlCommand cmd = new SqlCommand();


                                            cmd.Connection = cnn;
                                            // Existence is decided by ADR.BOID alone, but the
                                            // update below also filters on CusID. An address found
                                            // here under another customer is therefore neither
                                            // updated nor inserted.
                                            cmd.CommandText = "Select count(1) From ADR Where BOID=@BOID";
                                            cmd.Parameters.Add(new SqlParameter("@BOID", drAdr["BOID"]));
                                            cnn.Open();
                                            adrexists = ((int)cmd.ExecuteScalar()) > 0;
                                            cnn.Close();
                                        }
                                        if (adrexists)
                                        {
                                            using (SqlConnection cnn = new Connections.Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();

                                                cmd.Connection = cnn;
                                                // The update sets neither CUSID nor ELECTRPAYCODE,
                                                // so both keep their local values on an existing
                                                // address.
                                                cmd.CommandText = "Update ADR Set Code=@Code, Notes=@Notes, Address=@Address, Zip=@Zip, City=@City, MBCity=@MBCity, Tel=@Tel, Tel1=@Tel1, Mob=@Mob, Fax=@Fax, Email=@Email, Web=@Web, Active=@Active, MainAddress=@MainAddress, Area=@Area,StreetNumber=@StreetNumber,BranchNumber=@BranchNumber,MBCountryID=@MBCountryID  Where BOID=@BOID and CusID=@CusID;";
                                                cmd.Parameters.Add(new SqlParameter("@Code", drAdr["Code"]));
                                                cmd.Parameters.Add(new SqlParameter("@Notes", drAdr["Notes"]));
                                                cmd.Parameters.Add(new SqlParameter("@Address", drAdr["Address"]));
                                                cmd.Parameters.Add(new SqlParameter("@Zip", drAdr["Zip"]));
                                                cmd.Parameters.Add(new SqlParameter("@City", drAdr["City"]));

                                                // The city is passed through getMOBID with the
                                                // MBCity table name rather than as the raw
                                                // back-office value; MBCountryID below does the same
                                                // with MBCountry.
                                                cmd.Parameters.Add(new SqlParameter("@MBCity", CommonFunctions.getMOBID("MBCity", drAdr["MBCity"])));
                                                cmd.Parameters.Add(new SqlParameter("@Tel", drAdr["Tel"]));
                                                cmd.Parameters.Add(new SqlParameter("@Tel1", drAdr["Tel1"]));
                                                cmd.Parameters.Add(new SqlParameter("@Mob", drAdr["Mob"]));
                                                cmd.Parameters.Add(new SqlParameter("@Fax", drAdr["Fax"]));
                                                cmd.Parameters.Add(new SqlParameter("@Email", drAdr["Email"]));
                                                cmd.Parameters.Add(new SqlParameter("@Web", drAdr["Web"]));

                                                cmd.Parameters.Add(new SqlParameter("@Active", drAdr["Active"]));
                                                cmd.Parameters.Add(new SqlParameter("@MainAddress", drAdr["MainAddress"]));
                                                cmd.Parameters.Add(new SqlParameter("@Area", drAdr["Area"]));
                                                cmd.Parameters.Add(new SqlParameter("@StreetNumber", drAdr["StreetNumber"]));
                                                

                                                cmd.Parameters.Add(new SqlParameter("@BOID", drAdr["BOID"]));
                                                cmd.Parameters.Add(new SqlParameter("@BranchNumber", drAdr["BranchNumber"]));
                                                cmd.Parameters.Add(new SqlParameter("@MBCountryID", CommonFunctions.getMOBID("MBCountry", drAdr["COUNTRY"])));
                                                cmd.Parameters.Add(new SqlParameter("@CusID", CommonFunctions.getMOBID("CUS", drAdr["CusID"])));




                                                cnn.Open();
                                                cmd.ExecuteNonQuery();
                                                cnn.Close();
                                            }

                                        }
                                        else
                                        {
                                            using (SqlConnection cnn = new Connections.Connection().MobileConnection())
                                            {
                                                SqlCommand cmd = new SqlCommand();

                                                cmd.Connection = cnn;
                                                // ELECTRPAYCODE is always inserted as null, and the
                                                // update above never sets it, so only local code
                                                // gives it a value.
                                                cmd.CommandText = @" insert into ADR (CUSID, CODE, NOTES, ADDRESS, ZIP, CITY, MBCity, TEL, TEL1, MOB, FAX, EMAIL, WEB, ELECTRPAYCODE, ACTIVE, MAINADDRESS, AREA,StreetNumber,BranchNumber,MBCountryID, BOID) 
	Values (@CusID, @Code, @Notes, @Address, @Zip, @City, @MBCity, @Tel, @Tel1, @Mob, @Fax, @Email, @Web, null, @Active, @MainAddress, @Area,@StreetNumber,@BranchNumber,@MBCountryID, @BOID); ";
                                                // CusID is resolved through getMOBID for the CUS
                                                // table from the address's back-office CusID, the
                                                // BOID the customer upsert above has just stored.
                                                cmd.Parameters.Add(new SqlParameter("@CusID", CommonFunctions.getMOBID("CUS", drAdr["CusID"])));
                                                cmd.Parameters.Add(new SqlParameter("@Code", drAdr["Code"]));
                                                cmd.Parameters.Add(new SqlParameter("@Notes", drAdr["Notes"]));
                                                cmd.Parameters.Add(new SqlParameter("@Address", drAdr["Address"]));
                                                cmd.Parameters.Add(new SqlParameter("@Zip", drAdr["Zip"]));
                                                cmd.Parameters.Add(new SqlParameter("@City", drAdr["City"]));
                                                cmd.Parameters.Add(new SqlParameter("@MBCity", CommonFunctions.getMOBID("MBCity", drAdr["MBCity"])));

                                                cmd.Parameters.Add(new SqlParameter("@Tel", drAdr["Tel"]));
                                                cmd.Parameters.Add(new SqlParameter("@Tel1", drAdr["Tel1"]));
                                                cmd.Parameters.Add(new SqlParameter("@Mob", drAdr["Mob"]));
                                                cmd.Parameters.Add(new SqlParameter("@Fax", drAdr["Fax"]));
                                                cmd.Parameters.Add(new SqlParameter("@Email", drAdr["Email"]));
                                                cmd.Parameters.Add(new SqlParameter("@Web", drAdr["Web"]));
                                                cmd.Parameters.Add(new SqlParameter("@Active", drAdr["Active"]));
                                                cmd.Parameters.Add(new SqlParameter("@MainAddress", drAdr["MainAddress"]));
                                                cmd.Parameters.Add(new SqlParameter("@Area", drAdr["Area"]));
                                                cmd.Parameters.Add(new SqlParameter("@StreetNumber", drAdr["StreetNumber"]));
                                                
                                                cmd.Parameters.Add(new SqlParameter("@BranchNumber", drAdr["BranchNumber"]));
                                                cmd.Parameters.Add(new SqlParameter("@MBCountryID", CommonFunctions.getMOBID("MBCountry",drAdr["COUNTRY"])));
                                                cmd.Parameters.Add(new SqlParameter("@BOID", drAdr["BOID"]));

                                                cnn.Open();
                                                cmd.ExecuteNonQuery();
                                                cnn.Close();
                                            }



                                        }


                                    }
                                    catch (Exception ex)
                                    {
                                        Console.WriteLine(ex);
                                        // The error is logged under Addresses and the loop goes on
                                        // to the next address.
                                        SetError.NewError("Addresses", ex, ex.Message.ToString());

                                    }



                                }
                                // Reached only when the customer upsert and the address read
                                // succeeded, whatever happened to single addresses. Deleting the
                                // queue row means the back-office customer is not read again until
                                // it is queued anew.
                                using (SqlConnection cnn = new Connections.Connection().BackOfficeConnection())
                                {
                                    using (SqlCommand cmd = new SqlCommand())
                                    {
                                        cmd.Connection = cnn;
                                        // CustID in the queue table holds the customer's BOID, the
                                        // same join key used in the queue read above.
                                        cmd.CommandText = "Delete From ORGTB_CUSTOMER where CustID=@CustID;";
                                        cmd.Parameters.Add(new SqlParameter("@CustID", drCus["BOID"]));
                                        cnn.Open();
                                        cmd.ExecuteNonQuery();
                                        cnn.Close();
                                    }
                                }


                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex);
                                // The customer is skipped for this run but stays queued.
                                SetError.NewError("Customers", ex, ex.Message.ToString());

                            }






                        }
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                            // Reached when reading the customer queue throws; no customer is
                            // processed this run in that case.
                            SetError.NewError("Get Customer", ex, ex.Message.ToString());

                        }





                    }


                    );
                    // Cleared only after the whole task has finished, so a call that arrives
                    // during any phase is turned away by the check above.
                    isCusBuzy = false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                SetError.NewError("SyncCustomer", ex, ex.Message.ToString());
                // Resetting here means a failed run does not leave the flag set; if it stayed set,
                // every later call would return at once.
                isCusBuzy = false;

            }
        }

    }
}
