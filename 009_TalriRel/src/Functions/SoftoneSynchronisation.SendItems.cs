/*
 * Pushes new items and barcodes from the mobile database to the back-office system, updates WST
 * quantity counters and prints DevExpress reports bound to the mobile database. PrintDevexpress
 * stores the server, database and credentials in the static fields ServerName, DatabaseName,
 * UserID and Password, which the Form1_ConfigureDataConnection handler then reads while the report
 * runs its queries. SendItems runs on a worker thread while the static isItemBuzy flag is set. It
 * first creates or links each new STO row as a back-office item, then sends each new BRC barcode
 * as a substitute line of its parent item. Errors are logged through SetError. Only UpdateWST
 * passes an exception on to its caller.
 */
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Sql;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using TalriRel.Settings;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace TalriRel.Functions
{
  partial class SoftoneSynchronisation
  {
    /// <summary>
    /// Loads the report layout from formpath and points its SQL data source at the database named
    /// in the first MobileConnection row. It sets the report's first parameter to ID, renders the
    /// report and prints Copies copies on printerName with no status dialog. Any failure, such as a
    /// missing connection row, is logged and not rethrown.
    /// </summary>
    public static void PrintDevexpress(string formpath, string printerName, string ID, int Copies)
    {
      try
      {
        // Throws if the MobileConnection table has no rows. The catch below logs that, and nothing
        // is printed.
        DataRow ConnRow = ReadXml.Connection.Tables["MobileConnection"].Rows[0];
        XtraReport report = null;
        report = new XtraReport();
        report.LoadLayout(formpath);
        // The cast assumes the layout's DataSource is a SqlDataSource with MS SQL connection
        // parameters. Any other data source throws here and is logged.
        MsSqlConnectionParameters con = ((MsSqlConnectionParameters)((SqlDataSource)report.DataSource).Connection.ConnectionParameters);
        con.DatabaseName = ConnRow["InitialCatalog"].ToString();
        // These static fields must be set before CreateDocument, because the
        // ConfigureDataConnection handler reads them when the report opens its connection. All
        // calls share them.
        ServerName = ConnRow["DataSource"].ToString();
        DatabaseName = ConnRow["InitialCatalog"].ToString();
        UserID = ConnRow["UserID"].ToString().Trim();
        Password = ConnRow["Password"].ToString().Trim();
        (report.DataSource as SqlDataSource).ConfigureDataConnection += Form1_ConfigureDataConnection;

        // The layout must define at least one parameter. ID goes to the first one, whatever its
        // name.
        report.Parameters[0].Value = ID;
        // The report's queries run here, through the connection that the handler supplies.
        report.CreateDocument();
        report.PrintingSystem.ShowPrintStatusDialog = false;
        report.PrinterName = printerName;
        // Copies is narrowed to short and set on the print document when printing starts, so the
        // printer settings pick up the count.
        report.PrintingSystem.StartPrint += delegate (object s, PrintDocumentEventArgs e)
        {
          e.PrintDocument.PrinterSettings.Copies = ((short)Copies);
        };
        report.Print("");
      }
      catch (Exception ex)
      {
        SetError.NewError("PrintDevexpress", ex, ex.Message);
      }
    }
    /// <summary>
    /// Replaces the layout's stored connection with SQL Server authentication, using the values
    /// PrintDevexpress stored just before rendering.
    /// </summary>
    private static void Form1_ConfigureDataConnection(object sender, ConfigureDataConnectionEventArgs e)
    {
      e.ConnectionParameters = new MsSqlConnectionParameters(ServerName, DatabaseName, UserID, Password, MsSqlAuthorizationType.SqlServer);
    }
    /// <summary>
    /// Returns the BOID column of the row in Table whose ID matches. It returns DBNull when the
    /// table name is rejected, when no row matches, or when the query fails. A matching row whose
    /// BOID is NULL also yields DBNull, so callers see a single empty value for all these cases.
    /// </summary>
    private static object getBOID(string Table, object ID)
    {
      try
      {
        // Table is joined into the SQL text, so only letters, digits, underscores and dots are
        // accepted. For example, "dbo.STO" passes, while "STO x" fails because of the space and
        // returns DBNull without querying.
        if (!Regex.IsMatch(Table ?? string.Empty, @"^[A-Za-z0-9_\.]+$"))
        {
          return DBNull.Value;
        }
        using (SqlConnection _SqlConnectionMobile = new global::TalriRel.Connections.Connection().MobileConnection())
        {
          SqlCommand _SqlCommand = new SqlCommand();
          _SqlCommand.Connection = _SqlConnectionMobile;
          _SqlCommand.CommandText = @"Select BOID From " + Table + " Where ID=@ID;";
          _SqlCommand.Parameters.Add(new SqlParameter("@ID", ID));
          _SqlConnectionMobile.Open();
          object rt = null;
          rt = _SqlCommand.ExecuteScalar();
          // ExecuteScalar gives null when no row matches. That null is turned into DBNull so the
          // result can be used directly as a parameter value.
          if (rt == null)
          {
            rt = DBNull.Value;
          }
          _SqlConnectionMobile.Close();
          return rt;
        }
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex);
        SetError.NewError("getBOID", ex, ex.Message + " Table:" + Table + " ID:" + ID);
        return DBNull.Value;
      }
    }
    private static string AddNatureParameters(SqlCommand command, string natures)
    {
      List<string> names = new List<string>();
      foreach (string nature in natures.Split(','))
      {
        // Surrounding spaces and single quotes are stripped, so values stored quoted or unquoted
        // in the setting match the same Identifier.
        string value = nature.Trim().Trim('\'');
        string name = "@nature" + names.Count;
        command.Parameters.Add(new SqlParameter(name, value));
        names.Add(name);
      }
      return string.Join(",", names);
    }
    /// <summary>
    /// For each item row that has a WSTOID, makes sure a WST row exists and adds the row's ITEMS to
    /// its ICredit and/or IDebit. The choice comes from the CREDIT and DEBIT flags of the tts row
    /// linked to WDotID through ttsid. WSTOID2 is handled the same way through ttsid2. Each
    /// statement uses its own connection, so a failure partway through keeps the updates already
    /// made. The failure is logged and rethrown.
    /// </summary>
    public static void UpdateWST(DataTable items, string WarID, string WDotID)
    {
      try
      {
        DataTable dtWDot = new DataTable();
        DataTable dtWDot2 = new DataTable();
        DataTable dtWDot3 = new DataTable();
        using (SqlConnection _SqlConnectionMobile1 = new global::TalriRel.Connections.Connection().MobileConnection())
        {
          SqlCommand _SqlCommandWDot = new SqlCommand();
          _SqlCommandWDot.Connection = _SqlConnectionMobile1;
          // Loaded once for all items. Rows[0] is read inside the loop, so if wdot has no linked
          // tts row, the first item with a WSTOID throws and the whole call fails.
          _SqlCommandWDot.CommandText = "Select CREDIT,DEBIT,VCREDIT,VDEBIT,COSTPRICE From tts where id=(Select ttsid from wdot where id=@wdotid)";
          _SqlCommandWDot.Parameters.Add(new SqlParameter("@wdotid", WDotID));
          using (SqlDataAdapter _DataAdapterWDot = new SqlDataAdapter(_SqlCommandWDot))
          {
            _DataAdapterWDot.Fill(dtWDot);
          }
        }
        using (SqlConnection _SqlConnectionMobile2 = new global::TalriRel.Connections.Connection().MobileConnection())
        {
          SqlCommand _SqlCommandWDot2 = new SqlCommand();
          _SqlCommandWDot2.Connection = _SqlConnectionMobile2;
          // The second posting happens only when this lookup returns a row.
          _SqlCommandWDot2.CommandText = "Select CREDIT,DEBIT,VCREDIT,VDEBIT,COSTPRICE From tts where id=(Select ttsid2 from wdot where id=@wdotid)";
          _SqlCommandWDot2.Parameters.Add(new SqlParameter("@wdotid", WDotID));
          using (SqlDataAdapter _DataAdapterWDot = new SqlDataAdapter(_SqlCommandWDot2))
          {
            _DataAdapterWDot.Fill(dtWDot2);
          }
        }
        using (SqlConnection _SqlConnectionMobile3 = new global::TalriRel.Connections.Connection().MobileConnection())
        {
          SqlCommand _SqlCommandWDot3 = new SqlCommand();
          _SqlCommandWDot3.Connection = _SqlConnectionMobile3;
          _SqlCommandWDot3.CommandText = "Select  CREDIT,DEBIT From ttc where id=(Select ttcid from wdot where id=@wdotid)";
          _SqlCommandWDot3.Parameters.Add(new SqlParameter("@wdotid", WDotID));
          using (SqlDataAdapter _DataAdapterWDot = new SqlDataAdapter(_SqlCommandWDot3))
          {
            _DataAdapterWDot.Fill(dtWDot3);
          }
        }
        foreach (DataRow item in items.Rows)
        {
          // Rows whose WSTOID is empty or DBNull are skipped entirely, including their WSTOID2
          // posting, which is nested inside this check.
          if (!string.IsNullOrEmpty(item["WSTOID"].ToString()))
          {
            int rt = 0;
            using (SqlConnection _SqlConnectionMobile = new global::TalriRel.Connections.Connection().MobileConnection())
            {
              SqlCommand _SqlCommand = new SqlCommand();
              _SqlCommand.Connection = _SqlConnectionMobile;
              _SqlCommand.CommandText = @"Select count(1) from WST where wstoid=@wstoid";
              _SqlCommand.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID"].ToString()));
              _SqlConnectionMobile.Open();
              rt = int.Parse(_SqlCommand.ExecuteScalar().ToString());
              _SqlConnectionMobile.Close();
            }
            // Inserts a zeroed row so the additive updates below always have a row to change.
            if (rt == 0)
            {
              using (SqlConnection _SqlConnectionMobile = new global::TalriRel.Connections.Connection().MobileConnection())
              {
                SqlCommand _SqlCommand = new SqlCommand();
                _SqlCommand.Connection = _SqlConnectionMobile;
                _SqlCommand.CommandText = @"insert into WST (WStoid,ICredit,IDebit,VCredit,VDebit) values (@wstoid,0,0,0,0)";
                _SqlCommand.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID"].ToString()));
                _SqlConnectionMobile.Open();
                _SqlCommand.ExecuteNonQuery();
                rt++;
                _SqlConnectionMobile.Close();
              }
            }
            // The flag is read through its string form, so a bit column gives "True" or "False". A
            // NULL flag gives "" and Boolean.Parse throws, which fails the call.
            if (Boolean.Parse(dtWDot.Rows[0]["CREDIT"].ToString()))
            {
              using (SqlConnection _SqlConnectionMobile = new global::TalriRel.Connections.Connection().MobileConnection())
              {
                SqlCommand _SqlCommand = new SqlCommand();
                _SqlCommand.Connection = _SqlConnectionMobile;
                _SqlCommand.CommandText = @"update WST set ICredit=ICredit+@icredit where wstoid=@wstoid";
                _SqlCommand.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID"].ToString()));
                // Both flags can be set. With ITEMS = 5 and CREDIT and DEBIT both true, ICredit
                // and IDebit each go up by 5.
                _SqlCommand.Parameters.Add(new SqlParameter("@icredit", item["ITEMS"]));
                _SqlConnectionMobile.Open();
                _SqlCommand.ExecuteNonQuery();
                _SqlConnectionMobile.Close();
              }
            }
            if (Boolean.Parse(dtWDot.Rows[0]["DEBIT"].ToString()))
            {
              using (SqlConnection _SqlConnectionMobile = new global::TalriRel.Connections.Connection().MobileConnection())
              {
                SqlCommand _SqlCommand = new SqlCommand();
                _SqlCommand.Connection = _SqlConnectionMobile;
                _SqlCommand.CommandText = @"update WST set IDebit=IDebit+@idebit where wstoid=@wstoid";
                _SqlCommand.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID"].ToString()));
                _SqlCommand.Parameters.Add(new SqlParameter("@idebit", item["ITEMS"]));
                _SqlConnectionMobile.Open();
                _SqlCommand.ExecuteNonQuery();
                _SqlConnectionMobile.Close();
              }
            }
            // An empty dtWDot2, meaning no ttsid2 row, skips the second posting for every item,
            // even when WSTOID2 is filled.
            if (dtWDot2.Rows.Count > 0)
            {
              int rt2 = 0;
              if (!string.IsNullOrEmpty(item["WSTOID2"].ToString()))
              {
                using (SqlConnection _SqlConnectionMobile = new global::TalriRel.Connections.Connection().MobileConnection())
                {
                  SqlCommand _SqlCommand = new SqlCommand();
                  _SqlCommand.Connection = _SqlConnectionMobile;
                  _SqlCommand.CommandText = @"Select count(1) from WST where wstoid=@wstoid";
                  _SqlCommand.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID2"].ToString()));
                  _SqlConnectionMobile.Open();
                  rt2 = int.Parse(_SqlCommand.ExecuteScalar().ToString());
                  _SqlConnectionMobile.Close();
                }
                if (rt2 == 0)
                {
                  using (SqlConnection _SqlConnectionMobile = new global::TalriRel.Connections.Connection().MobileConnection())
                  {
                    SqlCommand _SqlCommand = new SqlCommand();
                    _SqlCommand.Connection = _SqlConnectionMobile;
                    _SqlCommand.CommandText = @"insert into WST (WStoid,ICredit,IDebit,VCredit,VDebit) values (@wstoid,0,0,0,0)";
                    _SqlCommand.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID2"].ToString()));
                    _SqlConnectionMobile.Open();
                    _SqlCommand.ExecuteNonQuery();
                    rt2++;
                    _SqlConnectionMobile.Close();
                  }
                }
                // The same ITEMS quantity is added to the second WST row according to the ttsid2
                // flags. This does not depend on how the first row was posted.
                if (Boolean.Parse(dtWDot2.Rows[0]["DEBIT"].ToString()))
                {
                  using (SqlConnection _SqlConnectionMobile = new global::TalriRel.Connections.Connection().MobileConnection())
                  {
                    SqlCommand _SqlCommand = new SqlCommand();
                    _SqlCommand.Connection = _SqlConnectionMobile;
                    _SqlCommand.CommandText = @"update WST set IDebit=IDebit+@idebit where wstoid=@wstoid";
                    _SqlCommand.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID2"].ToString()));
                    _SqlCommand.Parameters.Add(new SqlParameter("@idebit", item["ITEMS"]));
                    _SqlConnectionMobile.Open();
                    _SqlCommand.ExecuteNonQuery();
                    _SqlConnectionMobile.Close();
                  }
                }
                if (Boolean.Parse(dtWDot2.Rows[0]["CREDIT"].ToString()))
                {
                  using (SqlConnection _SqlConnectionMobile = new global::TalriRel.Connections.Connection().MobileConnection())
                  {
                    SqlCommand _SqlCommand = new SqlCommand();
                    _SqlCommand.Connection = _SqlConnectionMobile;
                    _SqlCommand.CommandText = @"update WST set ICredit=ICredit+@icredit where wstoid=@wstoid";
                    _SqlCommand.Parameters.Add(new SqlParameter("@wstoid", item["WSTOID2"].ToString()));
                    _SqlCommand.Parameters.Add(new SqlParameter("@icredit", item["ITEMS"]));
                    _SqlConnectionMobile.Open();
                    _SqlCommand.ExecuteNonQuery();
                    _SqlConnectionMobile.Close();
                  }
                }
              }
            }

          }
        }
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex);
        SetError.NewError("UpdateWST", ex, ex.Message);
        // Rethrown after logging so the caller knows the counters may be only partly updated.
        throw;
      }
    }
    /// <summary>
    /// Syncs new items and barcodes with the back office on a thread-pool task. A call made while a
    /// previous run is still busy returns at once. Every exception inside the task is caught and
    /// logged, so the flag is cleared once the task ends.
    /// </summary>
    public static async void SendItems()
    {
      try
      {
        if (!isItemBuzy)
        {
          isItemBuzy = true;
          await Task.Run(() =>
          {
            // With no settings rows, no nature filter is applied and items are not filtered by
            // code.
            string ItemNature = "";
            bool SyncOnlyChangedItemsCode = false;
            try
            {
              using (SqlConnection _SqlConnectionMobile = new global::TalriRel.Connections.Connection().MobileConnection())
              {
                SqlCommand _SqlCommand = new SqlCommand();
                _SqlCommand.Connection = _SqlConnectionMobile;
                // value1 holds a comma-separated list of ItemNature identifiers.
                // AddNatureParameters parses it below.
                _SqlCommand.CommandText = @"select top(1)value1 from MBDEVGENSETTINGS where name='NewItemsNatureSync'";
                _SqlConnectionMobile.Open();
                object obj = _SqlCommand.ExecuteScalar();
                if (obj != null)
                {
                  ItemNature = obj.ToString();
                }
                _SqlConnectionMobile.Close();
              }
              using (SqlConnection _SqlConnectionMobile = new global::TalriRel.Connections.Connection().MobileConnection())
              {
                SqlCommand _SqlCommand = new SqlCommand();
                _SqlCommand.Connection = _SqlConnectionMobile;
                _SqlCommand.CommandText = @"select top(1)value1 from MBDEVGENSETTINGS where name='SyncOnlyChangedItemsCode'";
                _SqlConnectionMobile.Open();
                object obj = _SqlCommand.ExecuteScalar();
                if (obj != null)
                {
                  // bool.Parse accepts only true or false, in any case. Any other value throws
                  // into the catch at 414, which skips the item phase. The barcode phase still
                  // runs with the nature filter already read.
                  SyncOnlyChangedItemsCode = bool.Parse(obj.ToString());
                }
                _SqlConnectionMobile.Close();
              }
              DataTable _DataTableSto = new DataTable("NewSto");
              using (SqlConnection _SqlConnectionMobile = new global::TalriRel.Connections.Connection().MobileConnection())
              {
                SqlCommand _SqlCommandSto = new SqlCommand();
                _SqlCommandSto.Connection = _SqlConnectionMobile;
                // The inner join on fpa drops new items that have no VAT row. The left join keeps
                // items without a unit, whose UNIBOID then comes back empty.
                _SqlCommandSto.CommandText = @"Select sto.*,fpa.boid as FPABOID,uni.boid as UNIBOID from STO left join uni on uni.id=sto.uniid inner join fpa on fpa.id=sto.fpaid Where NEW=1";
                if (!string.IsNullOrEmpty(ItemNature))
                {
                  _SqlCommandSto.CommandText += " and ItemNatureID in (select ID from ItemNature where Identifier in (" + AddNatureParameters(_SqlCommandSto, ItemNature) + ")) ";
                }
                if (SyncOnlyChangedItemsCode)
                {
                  // Items whose code still starts with NEW_CODE stay new and are picked up on a
                  // later run.
                  _SqlCommandSto.CommandText += " and sto.code not like 'NEW_CODE%' ";
                }
                using (SqlDataAdapter _DataAdapterSto = new SqlDataAdapter(_SqlCommandSto))
                {
                  _DataAdapterSto.Fill(_DataTableSto);
                }
              }
              foreach (DataRow DataRowSto in _DataTableSto.Rows)
              {
                bool IsItemFree = false;
                using (SqlConnection _SqlConnectionBO = new global::TalriRel.Connections.Connection().BackOfficeConnection())
                {
                  SqlCommand _SqlCommand = new SqlCommand();
                  _SqlCommand.Connection = _SqlConnectionBO;
                  _SqlCommand.CommandText = @"Select Count(1) From MTRL Where CODE=@Code;";
                  _SqlCommand.Parameters.Add(new SqlParameter("@Code", DataRowSto["CODE"]));
                  _SqlConnectionBO.Open();
                  // The result is true when the back office already has an item with this code.
                  // That case is linked below instead of being created.
                  IsItemFree = (int)_SqlCommand.ExecuteScalar() > 0 ? true : false;
                  _SqlConnectionBO.Close();
                }
                if (!IsItemFree)
                {
                  try
                  {
                    RestSharp.IRestResponse response;
                    Response rr;
                    // A login and an authentication run for every item that is sent.
                    s1LoginResponse l = Login(null);
                    s1AuthResponse a = Authenticate(l);
                    RestSharp.RestRequest method = new RestSharp.RestRequest("", RestSharp.Method.POST);
                    // Sends CODE, NOTES as the name, the back-office unit and VAT ids in lower
                    // case, and PRICE parsed as a decimal with the current culture. A NULL PRICE
                    // becomes "" and throws, which is logged for this item only.
                    method.AddJsonBody(new { service = "setData", COMPANY = a.clientID, clientID = l.appid, OBJECT = "Item", KEY = "", data = new { ITEM = new { CODE = DataRowSto["CODE"].ToString(), NAME = DataRowSto["NOTES"].ToString(), MTRUNIT1 = DataRowSto["UNIBOID"].ToString().ToLower(), VAT = DataRowSto["FPABOID"].ToString().ToLower(), PRICER = decimal.Parse(DataRowSto["PRICE"].ToString()) } } });
                    response = clientLogin.Execute(method);
                    // The raw response bytes are decoded as windows-1253 before JSON parsing, not
                    // in the client's default encoding.
                    rr = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Encoding.GetEncoding("windows-1253").GetString(response.RawBytes));
                    if (rr != null)
                    {
                      // A non-empty id is the new back-office record id. It is stored as BOID and
                      // clears new. Without an id the row stays new and is tried again on the next
                      // run.
                      if (!string.IsNullOrEmpty(rr.id))
                      {
                        using (SqlConnection _SqlConnectionMobile = new global::TalriRel.Connections.Connection().MobileConnection())
                        {
                          SqlCommand _SqlCommand = new SqlCommand();
                          _SqlCommand.Connection = _SqlConnectionMobile;
                          _SqlCommand.CommandText = @"update sto set new=0,BOID=@BOID where id=@STOID;";
                          _SqlCommand.Parameters.Add(new SqlParameter("@STOID", DataRowSto["ID"]));
                          _SqlCommand.Parameters.Add(new SqlParameter("@BOID", rr.id));
                          _SqlConnectionMobile.Open();
                          _SqlCommand.ExecuteNonQuery();
                          _SqlConnectionMobile.Close();
                        }
                      }
                      else
                      {
                        SetError.NewError("SyncItem", rr.Error, rr.Error);
                      }
                    }

                    continue;
                  }
                  catch (SqlException ex)
                  {
                    Console.WriteLine(ex);
                    // Failures are logged with the item code, and the loop moves on to the next
                    // item.
                    SetError.NewError("CreateItem", "Code=" + DataRowSto["CODE"].ToString() + " " + ex, ex.Message);
                  }
                  catch (Exception ex)
                  {
                    Console.WriteLine(ex);
                    SetError.NewError("CreateItem", "Code=" + DataRowSto["CODE"].ToString() + " " + ex, ex.Message);
                  }
                }
                else
                {
                  // The code already exists in the back office. The first matching MTRL is
                  // recorded as BOID without calling the service.
                  string BOID = "";
                  using (SqlConnection _SqlConnectionBO = new global::TalriRel.Connections.Connection().BackOfficeConnection())
                  {
                    SqlCommand _SqlCommand = new SqlCommand();
                    _SqlCommand.Connection = _SqlConnectionBO;
                    _SqlCommand.CommandText = @"Select top(1)MTRL From MTRL Where CODE=@Code;";
                    _SqlCommand.Parameters.Add(new SqlParameter("@Code", DataRowSto["CODE"]));
                    _SqlConnectionBO.Open();
                    BOID = _SqlCommand.ExecuteScalar().ToString();
                    _SqlConnectionBO.Close();
                  }
                  using (SqlConnection _SqlConnectionMobile = new global::TalriRel.Connections.Connection().MobileConnection())
                  {
                    SqlCommand _SqlCommand = new SqlCommand();
                    _SqlCommand.Connection = _SqlConnectionMobile;
                    _SqlCommand.CommandText = @"update sto set new=0,BOID=@BOID where id=@STOID;";
                    _SqlCommand.Parameters.Add(new SqlParameter("@STOID", DataRowSto["ID"]));
                    _SqlCommand.Parameters.Add(new SqlParameter("@BOID", BOID));
                    _SqlConnectionMobile.Open();
                    _SqlCommand.ExecuteNonQuery();
                    _SqlConnectionMobile.Close();
                  }
                }
              }

            }
            catch (Exception ex)
            {
              SetError.NewError("CreateItem", ex, ex.Message);
            }
            try
            {
              // Runs even if the item phase failed. Barcodes are filtered by their parent item's
              // nature with fresh parameters on this command.
              DataTable _DataTableBrc = new DataTable("BRC");
              using (SqlConnection _SqlConnectionMobile = new global::TalriRel.Connections.Connection().MobileConnection())
              {
                SqlCommand _SqlCommandBrc = new SqlCommand();
                _SqlCommandBrc.Connection = _SqlConnectionMobile;
                // ItemID is the parent item's BOID, which is empty until the item phase has linked
                // that item.
                _SqlCommandBrc.CommandText = "Select a.ID as ID,b.CODE as ItemCODE, StoID, BarCode, Items, a.BOID as BRCID, b.BOID as ItemID From BRC a Inner Join STO b on a.STOID=b.ID Where a.NEW=1";
                if (!string.IsNullOrEmpty(ItemNature))
                {
                  _SqlCommandBrc.CommandText += " and b.ItemNatureID in (select ID from ItemNature where Identifier in (" + AddNatureParameters(_SqlCommandBrc, ItemNature) + "))";
                }
                using (SqlDataAdapter _DataAdapterBrc = new SqlDataAdapter(_SqlCommandBrc))
                {
                  _DataAdapterBrc.Fill(_DataTableBrc);
                }
              }
              foreach (DataRow DataRowBRC in _DataTableBrc.Rows)
              {
                try
                {
                  // Barcodes whose parent item has no ERP id yet stay new until the item is synced.
                  if (string.IsNullOrEmpty(DataRowBRC["ItemID"].ToString()))
                  {
                    continue;
                  }
                  bool IsItemBarCodeFree = false;
                  using (SqlConnection _SqlConnectionBO = new global::TalriRel.Connections.Connection().BackOfficeConnection())
                  {
                    SqlCommand _SqlCommand = new SqlCommand();
                    _SqlCommand.Connection = _SqlConnectionBO;
                    _SqlCommand.CommandText = @"Select Count(1) From MTRSUBSTITUTE Where Code=@Code;";
                    _SqlCommand.Parameters.Add(new SqlParameter("@Code", DataRowBRC["BarCode"]));
                    _SqlConnectionBO.Open();
                    // The result is true when the barcode already exists as a substitute code.
                    // Such rows are left with new=1 and selected again on every run.
                    IsItemBarCodeFree = (int)_SqlCommand.ExecuteScalar() > 0 ? true : false;
                    _SqlConnectionBO.Close();
                  }
                  if (!IsItemBarCodeFree)
                  {
                    try
                    {
                      DataTable dt = new DataTable();
                      using (SqlConnection _SqlConnectionBO = new global::TalriRel.Connections.Connection().BackOfficeConnection())
                      {
                        SqlCommand _SqlCommand = new SqlCommand();
                        _SqlCommand.Connection = _SqlConnectionBO;
                        // The item's current substitute lines are read so they can be included in
                        // the update.
                        _SqlCommand.CommandText = @"Select LineNum From MTRSUBSTITUTE Where MTRL=@MTRL;";
                        _SqlCommand.Parameters.Add(new SqlParameter("@MTRL", DataRowBRC["ItemID"]));
                        using (SqlDataAdapter _DataAdapterBrc = new SqlDataAdapter(_SqlCommand))
                        {
                          _DataAdapterBrc.Fill(dt);
                        }
                      }
                      // Existing lines are sent with only their LINENUM. They are followed by one
                      // new line that carries the barcode as both CODE and BARCODE and uses Items
                      // as SUBFACTOR.
                      List<object> MTRSUBSTITUTE = new List<object>();
                      foreach (DataRow dr in dt.Rows)
                      {
                        MTRSUBSTITUTE.Add(new { LINENUM = int.Parse(dr[0].ToString()) });
                      }
                      MTRSUBSTITUTE.Add(new { LINENUM = 9000001, SUBMTRL = DataRowBRC["ItemID"].ToString(), CODE = DataRowBRC["Barcode"].ToString(), BARCODE = DataRowBRC["Barcode"].ToString(), SUBFACTOR = decimal.Parse(DataRowBRC["Items"].ToString()) });
                      s1LoginResponse l = Login(null);
                      s1AuthResponse a = Authenticate(l);
                      RestSharp.RestRequest method = new RestSharp.RestRequest("", RestSharp.Method.POST);
                      // KEY is the item's back-office id, so setData updates that item's
                      // substitute lines rather than creating an item.
                      method.AddJsonBody(new { service = "setData", COMPANY = a.clientID, clientID = l.appid, OBJECT = "Item", KEY = DataRowBRC["ItemID"].ToString(), data = new { MTRSUBSTITUTE = MTRSUBSTITUTE } });
                      RestSharp.IRestResponse response = clientLogin.Execute(method);
                      Response rr = Newtonsoft.Json.JsonConvert.DeserializeObject<Response>(Encoding.GetEncoding("windows-1253").GetString(response.RawBytes));
                      if (rr != null)
                      {
                        if (!string.IsNullOrEmpty(rr.id))
                        {
                          string id = "";
                          using (SqlConnection _SqlConnectionBO = new global::TalriRel.Connections.Connection().BackOfficeConnection())
                          {
                            SqlCommand _SqlCommand = new SqlCommand();
                            _SqlCommand.Connection = _SqlConnectionBO;
                            // Builds the stored id from the saved substitute line as MTRL/LineNum.
                            // For example, MTRL 1234 and LineNum 3 give "1234/3".
                            _SqlCommand.CommandText = @"Select top(1)convert(nvarchar(10),MTRL)+'/'+ convert(nvarchar(10),LineNum) From MTRSUBSTITUTE Where Code=@Code;";
                            _SqlCommand.Parameters.Add(new SqlParameter("@Code", DataRowBRC["BarCode"]));
                            _SqlConnectionBO.Open();
                            id = _SqlCommand.ExecuteScalar().ToString();
                            _SqlConnectionBO.Close();
                          }
                          using (SqlConnection _SqlConnectionMobile = new global::TalriRel.Connections.Connection().MobileConnection())
                          {
                            using (SqlCommand _SqlCommand = new SqlCommand())
                            {
                              _SqlCommand.Connection = _SqlConnectionMobile;
                              // Clears new only after the back-office id has been read, so a
                              // failure before this point leaves the barcode to be retried.
                              _SqlCommand.CommandText = @"update brc set new=0,boid=@BOID where ID=@ID";
                              _SqlCommand.Parameters.Add(new SqlParameter("@ID", DataRowBRC["ID"].ToString()));
                              _SqlCommand.Parameters.Add(new SqlParameter("@BOID", id));
                              _SqlConnectionMobile.Open();
                              _SqlCommand.ExecuteNonQuery();
                              _SqlConnectionMobile.Close();
                            }
                          }
                        }
                        else
                        {
                          // With no id in the response, the error is logged and the barcode stays
                          // new.
                          SetError.NewError("SyncItemAlterCode", rr.Error, rr.Error);
                        }
                      }
                    }
                    catch (SqlException ex)
                    {
                      Console.WriteLine(ex);
                      SetError.NewError("SyncItem", ex, ex.Message);
                    }
                    catch (Exception ex)
                    {
                      Console.WriteLine(ex);
                      SetError.NewError("SyncItem", ex, ex.Message);
                    }
                  }
                }
                catch (SqlException ex)
                {
                  Console.WriteLine(ex);
                  // Logs failures for this barcode only, and the loop continues with the next one.
                  SetError.NewError("SyncItem", ex, ex.Message);
                }
                catch (Exception ex)
                {
                  Console.WriteLine(ex);
                  SetError.NewError("SyncItem", ex, ex.Message);
                }
              }
            }
            catch (SqlException ex)
            {
              Console.WriteLine(ex);
              SetError.NewError("SyncItem", ex, ex.Message);
            }
            catch (Exception ex)
            {
              Console.WriteLine(ex);
              SetError.NewError("SyncItem", ex, ex.Message);
            }
          });
          // Reached only after the task finishes. Since the task body catches everything, the flag
          // is cleared on every completed run.
          isItemBuzy = false;
        }
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex);
        SetError.NewError("SendItems", ex, ex.Message);
        // Clears the flag if anything outside the task body throws, so later calls are not
        // blocked.
        isItemBuzy = false;
      }
    }

  }
}
