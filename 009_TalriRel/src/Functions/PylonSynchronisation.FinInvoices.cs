/*
 * Sends unsent financial documents from the mobile SQL database to a remote REST endpoint and
 * marks each accepted one as sent, and prints DevExpress report layouts against that same
 * database. SyncFinInvoice reads all pending headers with one query. For each header it loads the
 * payment detail rows, resolves a finance account per row, builds a PylonInvoice with PylonLine
 * entries, gets a login cookie and posts the JSON. The static flag isFinInvoiceBusy makes a call
 * skip its work while an earlier run has not reset it. PrintDevexpress fills static connection
 * fields, and Form1_ConfigureDataConnection reads them when the report's data source connects, so
 * those fields must be set before CreateDocument.
 */
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.XtraReports.UI;
using MimeKit;
using Newtonsoft.Json;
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
    internal partial class PylonSynchronisation
    {
        /// <summary>
        /// Callers get control back at the first await. The work runs on a thread-pool task, and
        /// failures are logged through SetError rather than thrown, since an async void method
        /// cannot be awaited or caught by its caller.
        /// </summary>
        public async static void SyncFinInvoice()
        {
            try
            {
                // A call made while the flag is set does nothing at all; the pending documents are
                // picked up by a later call instead.
                if (!isFinInvoiceBusy)
                {
                    isFinInvoiceBusy = true;
                    // The flag stays set for the whole task and is cleared at the end of the run
                    // or in the outer catch.
                    await Task.Run(() =>
                    {
                        try
                        {
                            DataSet dataSet = new DataSet();
                            using (SqlConnection Connection = new Connection().MobileConnection())
                            {
                                using (SqlCommand Command = new SqlCommand())
                                {
                                    Command.Connection = Connection;
                                    // Because every join is an inner join, a document missing its
                                    // customer, salesman, branch, document type, address, series
                                    // or a LinkDeviceBOSer row for its series and device is never
                                    // selected. CashAcc, CheckAcc and CardAcc give the finance
                                    // account ids used later for each payment row.
                                    Command.CommandText = "Select d.*, do.BOID as DotBOID,do.CODE as DOTCODE, c.BOID as CustBOID,a.CODE as ADRCODE,c.NAME as CUSNAME,s.BOID as SlmBOID, b.BOID as BraBOID, se.BOID as SerBOID, s.Code +' - '+ s.Name as SLMNAME, a.email as EMAIL, lnk.FAccIDCash as CashAcc, lnk.FAccIDCheck as CheckAcc,   lnk.FAccIDCard as CardAcc From HDOC d inner join CUS c on d.CUSID=c.ID inner Join SLM s on s.ID=d.SLMID  inner join BRA b on d.BRAID = b.ID  inner join DOT do on do.ID=d.DOTID inner join adr a on a.id=d.adrid inner join SER se on d.SERID=se.ID inner join LinkDeviceBOSer lnk on d.SERID = lnk.SERID and lnk.MOBID=d.MOBID where Sent=0 and do.SyncToBo=1;";
                                    using (SqlDataAdapter DataAdapter = new SqlDataAdapter(Command))
                                    {
                                        DataTable dtable = new DataTable();
                                        dtable.TableName = "DOC";
                                        DataAdapter.Fill(dtable);
                                        dtable.PrimaryKey = new DataColumn[] { dtable.Columns["ID"] };
                                        dataSet.Tables.Add(dtable);
                                    }
                                }
                            }
                            DataTable TableDOC = dataSet.Tables["DOC"];
                            // Base URL and API code come from the first PylonExtConnection row. If
                            // that table is empty, the exception lands in the catch logged as
                            // SyncFinInvoice3 and no document is sent in this run.
                            DataTable TableExtCon = ReadXml.Connection.Tables["PylonExtConnection"];
                            var url = TableExtCon.Rows[0]["baseurl"].ToString();
                            var apicode = TableExtCon.Rows[0]["apicode"].ToString();
                            foreach (DataRow Doc in TableDOC.Rows)
                            {
                                // This per-document try lets one failing document be logged with
                                // its DOCID while the loop goes on. The failed document keeps
                                // Sent=0, so the next run retries it.
                                try
                                {
                                    DataTable TableDOD = new DataTable();
                                    using (SqlConnection Connection = new Connection().MobileConnection())
                                    {
                                        using (SqlCommand Command = new SqlCommand())
                                        {
                                            Command.Connection = Connection;
                                            // The left join keeps detail rows that have no bank,
                                            // giving BANKBOID as DBNull. Rows flagged deleted are
                                            // left out of the payload.
                                            Command.CommandText = "select d.*,mbbank.BOID as BANKBOID from HDOD as d   left join mbbank on mbbank.id=d.BANKID  Where HDOCID=@HDOCID and d.deleted=0";
                                            Command.Parameters.Add(new SqlParameter("@HDOCID", Doc["ID"]));
                                            using (SqlDataAdapter DataAdapter = new SqlDataAdapter(Command))
                                            {
                                                TableDOD.TableName = "DOD";
                                                DataAdapter.Fill(TableDOD);
                                            }
                                        }
                                    }
                                    var algroth = "TallenoFinInv";
                                    var client = new RestClient(url);
                                    var request = new RestRequest("postdata", Method.POST);
                                    var docl = new PylonInvoice();
                                    // DataRow indexers return DBNull rather than null, so missing
                                    // values become empty strings through ToString instead of
                                    // being skipped by the null-conditional.
                                    docl.CstmID = Doc["CustBOID"]?.ToString().ToLower();
                                    docl.CsbrName = Doc["ADRCODE"]?.ToString();
                                    docl.CstmName = Doc["CUSNAME"]?.ToString();
                                    docl.SeriesCode = Doc["DOTCODE"]?.ToString();
                                    // DataTable column lookup falls back to a case-insensitive
                                    // match, which resolves DOTBOID to the DotBOID alias selected
                                    // above.
                                    docl.SeriesID = Doc["DOTBOID"]?.ToString().ToLower();
                                    docl.Notes = Doc["Notes"]?.ToString();
                                    docl.agent = Doc["SlmBOID"].ToString();
                                    var lineslist = new List<PylonLine>();
                                    foreach (DataRow row in TableDOD.Rows)
                                    {
                                        var accountTab = new DataTable();
                                        using (SqlConnection Connection = new Connection().MobileConnection())
                                        {
                                            SqlCommand Command = new SqlCommand { Connection = Connection };
                                            Command.CommandText = "Select Type, BOID From MBFinAccount Where ID=@ID;";
                                            // The payment row's Type picks the header's linked
                                            // account: 0 uses cash, 1 and 2 both use the check
                                            // account, and 3 uses the card account.
                                            switch (row["Type"].ToString())
                                            {
                                                case "0":
                                                    Command.Parameters.Add(new SqlParameter("@ID", Doc["CashAcc"]));
                                                    break;
                                                case "1":
                                                    Command.Parameters.Add(new SqlParameter("@ID", Doc["CheckAcc"]));
                                                    break;
                                                case "2":
                                                    Command.Parameters.Add(new SqlParameter("@ID", Doc["CheckAcc"]));
                                                    break;
                                                case "3":
                                                    Command.Parameters.Add(new SqlParameter("@ID", Doc["CardAcc"]));
                                                    break;
                                            }
                                            using (SqlDataAdapter DataAdapter = new SqlDataAdapter(Command))
                                            {
                                                DataAdapter.Fill(accountTab);
                                            }
                                        }
                                        // The looked-up account's own Type decides the outgoing
                                        // line: account type 1 becomes line Type 0, type 2 becomes
                                        // Type 4, and types 3 and 5 become Type 2 carrying number,
                                        // expiry date and bank. Any other account type adds no
                                        // line. If no account row is found, Rows[0] throws and the
                                        // document is skipped via the per-document catch.
                                        switch (accountTab.Rows[0]["Type"]?.ToString())
                                        {
                                            case "1":
                                                
                                                // VALUE is turned into a string and parsed back with
                                                // the current culture, so a stored 12.50 becomes
                                                // CenlPrice 12.50.
                                                lineslist.Add(new PylonLine()
                                                {
                                                    CenlItemCode = accountTab.Rows[0]["BOID"]?.ToString().ToLower(),
                                                    CenlPrice = decimal.Parse(row["VALUE"].ToString()),
                                                    Type = 0
                                                });
                                                break;
                                            case "2":
                                                lineslist.Add(new PylonLine()
                                                {
                                                    CenlItemCode = accountTab.Rows[0]["BOID"]?.ToString().ToLower(),
                                                    CenlPrice = decimal.Parse(row["VALUE"].ToString()),
                                                    Type = 4
                                                });
                                                break;
                                            case "3": 
                                                lineslist.Add(new PylonLine()
                                                {
                                                    CenlItemCode = accountTab.Rows[0]["BOID"]?.ToString().ToLower(),
                                                    CenlPrice = decimal.Parse(row["VALUE"].ToString()),
                                                    Type = 2,
                                                    Number=row["NUMBER"].ToString(),
                                                    ExDate=row["EXDATE"].ToString(),
                                                    BANK=row["BANKBOID"]?.ToString().ToLower()
                                                });
                                                break;
                                            case "5":
                                                lineslist.Add(new PylonLine()
                                                {
                                                    CenlItemCode = accountTab.Rows[0]["BOID"]?.ToString().ToLower(),
                                                    CenlPrice = decimal.Parse(row["VALUE"].ToString()),
                                                    Type = 2,
                                                    Number = row["NUMBER"].ToString(),
                                                    ExDate = row["EXDATE"].ToString(),
                                                    BANK = row["BANKBOID"]?.ToString().ToLower()
                                                });
                                                break;
                                        }
                                    }    
                                      
                                    docl.pylonLines = lineslist;
                                    // The plain text replace renames the serialized pylonLines key
                                    // to Lines. The resulting JSON text is then sent as a string
                                    // field inside the request body, so it is encoded twice.
                                    var diary = JsonConvert.SerializeObject(docl).Replace("pylonLines", "Lines");
                                    var cookie = string.Empty;
                                    // Login runs once per document, and reading Result blocks this
                                    // worker thread until it completes.
                                    var pylonauth = Login();
                                    cookie = pylonauth.Result.cookie;
                                    request.AddJsonBody(new
                                    {
                                        cookie = cookie,
                                        apikey = apicode,
                                        algorithm = algroth,
                                        diary = diary
                                    });
                                    // RestSharp's typed result is not used. Content is parsed
                                    // again with Newtonsoft, and the Result token is reparsed on
                                    // its own, so pane.Result holds a JSON object whose EntityId
                                    // can be read dynamically. Content that is not JSON throws
                                    // here and goes to the per-document catch.
                                    var response = client.Execute<Response>(request);
                                    var rawResponse = response.Content;
                                    var pane = JsonConvert.DeserializeObject<Response>(response.Content);
                                    var fobject = Newtonsoft.Json.Linq.JObject.Parse(rawResponse);
                                    var table = Convert.ToString(fobject["Result"]);
                                    pane.Result = JsonConvert.DeserializeObject<object>(table);

                                    if (pane != null)
                                    {
                                        // On OK the header is marked sent and given the returned
                                        // EntityId as its BOID. If Result has no EntityId, the
                                        // dynamic access throws and the document stays unsent.
                                        if (pane.Status == "OK")
                                        {
                                            using (SqlConnection Connection = new Connection().MobileConnection())
                                            {
                                                using (SqlCommand Command = new SqlCommand())
                                                {
                                                    Command.Connection = Connection;
                                                    Command.CommandText = "Update HDOC set SENT=1,BOID=@BOID where ID=@ID;";
                                                    Command.Parameters.Add(new SqlParameter("@ID", Doc["ID"]));
                                                    Command.Parameters.Add(new SqlParameter("@BOID", pane.Result.EntityId.ToString()));
                                                    // Fill on a data adapter is what runs the UPDATE
                                                    // here; it returns no rows, and the table it fills
                                                    // is discarded.
                                                    using (SqlDataAdapter DataAdapter = new SqlDataAdapter(Command))
                                                    {
                                                        DataTable DataTable = new DataTable();
                                                        DataAdapter.Fill(DataTable);

                                                    }
                                                }
                                            }
                                        }
                                        // Errors containing "No cookie provided" are not logged,
                                        // and the document simply stays unsent for the next run.
                                        // Any other ERROR is recorded with its DOCID.
                                        if (pane.Status=="ERROR" && !pane.Error.Contains("No cookie provided"))
                                        {                                            
                                            SetError.NewError("SyncFinInvoice1", $"{pane.Error}\nDOCID: {Doc["ID"]}", $"{pane.Error}\nDOCID: {Doc["ID"]}");
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    Console.WriteLine(e);
                                    SetError.NewError("SyncFinInvoice2", $"{e.ToString()}\nDOCID: {Doc["ID"]}", e.Message);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine(e);
                            SetError.NewError("SyncFinInvoice3", e, e.Message);
                        }
                    });
                    // Both inner catches swallow exceptions, so this line is reached after every
                    // run of the task and releases the guard.
                    isFinInvoiceBusy = false;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                SetError.NewError("SyncFinInvoice4", e, e.Message);
                // The flag is also cleared here so that an exception outside the task does not
                // block all later runs.
                isFinInvoiceBusy = false;
            }
        }
        /// <summary>
        /// Loads a report layout from formpath, points its SQL data source at the mobile database,
        /// sets the first report parameter to ID, and prints Copies copies to printerName without a
        /// status dialog. If the layout's data source is not a SqlDataSource with MS SQL
        /// parameters, the casts throw and the error is logged as PrintDevexpress.
        /// </summary>
        public static void PrintDevexpress(string formpath, string printerName, string ID, int Copies)
        {
            try
            {
                // Takes the first MobileConnection row; an empty table throws into the catch
                // below.
                DataRow MobileConnection = ReadXml.Connection.Tables["MobileConnection"].Rows[0];
                XtraReport xtraReport = new XtraReport();
                xtraReport.LoadLayout(formpath);
                ((MsSqlConnectionParameters)((DevExpress.DataAccess.Sql.SqlDataSource)xtraReport.DataSource).Connection.ConnectionParameters).DatabaseName = MobileConnection["InitialCatalog"].ToString();
                // These static fields are read later by Form1_ConfigureDataConnection, so they
                // must be assigned before CreateDocument triggers the connection. They are shared
                // by all calls in the process.
                ServerName = MobileConnection["DataSource"].ToString();
                DatabaseName = MobileConnection["InitialCatalog"].ToString();
                UserID = MobileConnection["UserID"].ToString().Trim();
                Password = MobileConnection["Password"].ToString().Trim();
                ((DevExpress.DataAccess.Sql.SqlDataSource)xtraReport.DataSource).ConfigureDataConnection += Form1_ConfigureDataConnection;
                // The report's first parameter, by position, receives the document ID, whatever
                // that parameter is named in the layout.
                xtraReport.Parameters[0].Value = ID;
                xtraReport.CreateDocument();
                // Turning off the status dialog lets the print run without any on-screen prompt.
                xtraReport.PrintingSystem.ShowPrintStatusDialog = false;
                xtraReport.PrinterName = printerName;
                // The copy count is applied when printing starts, on the PrintDocument that
                // DevExpress creates. The cast to short wraps values above 32767 in unchecked
                // context.
                xtraReport.PrintingSystem.StartPrint += (object s, DevExpress.XtraPrinting.PrintDocumentEventArgs e) =>
                {
                    e.PrintDocument.PrinterSettings.Copies = (short)Copies;
                };
                xtraReport.Print();
            }
            catch (Exception e)
            {
                SetError.NewError("PrintDevexpress", e, e.Message);
            }
        }
        /// <summary>
        /// Replaces the layout's stored connection with SQL Server authentication built from the
        /// static fields set just before in PrintDevexpress.
        /// </summary>
        private static void Form1_ConfigureDataConnection(object sender, DevExpress.DataAccess.Sql.ConfigureDataConnectionEventArgs e)
        {
            e.ConnectionParameters = new MsSqlConnectionParameters(ServerName, DatabaseName, UserID, Password, MsSqlAuthorizationType.SqlServer);
        }
        /// <summary>
        /// Mirrors the endpoint's reply. Status is compared with "OK" and "ERROR", and Result is
        /// dynamic so EntityId can be read without a fixed type. ErrorCode and Benchmark are not
        /// read in this code.
        /// </summary>
        public class Response
        {
            public string Status { get; set; }
            public dynamic Result { get; set; }
            public string Error { get; set; }
            public string ErrorCode { get; set; }
            public decimal Benchmark { get; set; }
        }
    }
}
