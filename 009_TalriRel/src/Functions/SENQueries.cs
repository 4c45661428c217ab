/*
 * Runs the application's queries and updates against an Oracle back-office database using ODP.NET.
 * Each method obtains its own connection from Connection().BackOfficeOraConnection(), builds one
 * command, and runs it inside Task.Run, so the blocking ADO.NET call happens on a thread-pool
 * thread and the caller awaits the result. The methods share no state, and no method needs to be
 * called before another. Failures do not propagate: each catch writes the exception to the
 * console, passes it to SetError.NewError, and returns a fallback value. The fallback is null,
 * false, 0, an empty DataTable or a login object whose TraID is null, so callers must check for
 * it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Data;
using Oracle.ManagedDataAccess.Client;
using Oracle.ManagedDataAccess.Client;

using TalriRel.Entities;
using SelreRa;


using TalriRel.Connections;



namespace TalriRel.Functions
{
    /// <summary>
    /// The class has no fields. Each method creates and disposes its own connection and command, so
    /// no call depends on an earlier one.
    /// </summary>
    class SENQueries

    {
        /// <summary>
        /// Tests whether the given data source and credentials can open a session. It returns an
        /// empty string on success and the exception text on failure, so callers treat any
        /// non-empty result as an error message.
        /// </summary>
        public static string CheckOracleConnection(string DataScource, string Username, string Password)
        {
            // The connection string is joined from the three arguments, so a value containing a
            // semicolon would change how the string is parsed. This method is the only one here
            // that builds its own connection instead of asking Connection for one.
            using (OracleConnection connection = new OracleConnection("Data Source=" + DataScource + "; User Id=" + Username + "; Password=" + Password + ";"))
            {
                try
                {
                    // Open throws on bad credentials or an unreachable source, which sends control
                    // to the catch. Close is explicit here, but the using block would also dispose
                    // the connection.
                    connection.Open();
                    connection.Close();
                    // Success is signalled by an empty string, not by a boolean.
                    return "";

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    // The whole exception text, including the stack trace, is returned to the
                    // caller, not only the message.
                    return ex.ToString();
                }
            }
        }

        /// <summary>
        /// Reads one column of one row as text. The column, table and filter column are
        /// caller-supplied names, and only the compared value is bound as a parameter.
        /// </summary>
        public async static Task<string> GetStringField(string RequestField, string Table, string Field, string Value)
        {
            // Task.Run moves the synchronous Open and ExecuteScalar calls off the calling thread.
            // The await returns whatever the lambda returns, including the null from the catch.
            return await Task.Run(() =>
            {
                try
                {

                    string Result = string.Empty;

                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            // Only Value is a bind variable; the three names are pasted into the
                            // SQL text as given. For example, ("NAME", "CUS", "TRAID", "12")
                            // yields "Select NAME from CUS where  TRAID = :Value " with :Value
                            // bound to "12".
                            cmd.CommandText = "Select " + RequestField + " from " + Table + " where  " + Field + " = :Value ";
                            cmd.Parameters.Add(new OracleParameter("Value", Value));

                            // The connection is opened by hand because ExecuteScalar, unlike a
                            // data adapter's Fill, does not open it.
                            connection.Open();
                            // ExecuteScalar returns the first column of the first row. With no
                            // matching row it returns null, so ToString throws and the catch
                            // returns null. A database NULL comes back as DBNull, whose ToString
                            // gives an empty string.
                            Result = cmd.ExecuteScalar().ToString();
                        }
                    }


                    return Result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("GetStringField", ex, ex.Message);
                    // A null result covers both "no row" and any other failure, so callers cannot
                    // tell the two apart.
                    return null;

                }
            });

        }

        /// <summary>
        /// Same lookup as GetStringField but returns the raw provider value. The result is null
        /// when no row matches and DBNull.Value when the column is NULL, so callers must handle
        /// both.
        /// </summary>
        public async static Task<object> GetField(string RequestField, string Table, string WhereField, string WhereValue)
        {
            return await Task.Run(() =>
            {
                try
                {
                    object Result;

                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            cmd.CommandText = "Select " + RequestField + " from " + Table + " where  " + WhereField + " = :WhereValue ";
                            cmd.Parameters.Add(new OracleParameter("WhereValue", WhereValue));
                            // An InitialLONGFetchSize of -1 makes ODP.NET fetch whole LONG column
                            // values with the row, so a LONG column can be returned by
                            // ExecuteScalar without truncation.
                            cmd.InitialLONGFetchSize = -1;
                            connection.Open();
                            Result = cmd.ExecuteScalar();
                        }
                    }

                    return Result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("GetField", ex, ex.Message);
                    return null;

                }
            });

        }

        /// <summary>
        /// Two-condition form of GetField. Both conditions are joined with AND, and the filter
        /// values are objects, so their Oracle types are inferred from the .NET values passed.
        /// </summary>
        public async static Task<object> GetField(string RequestField, string Table, string WhereField1, object WhereValue1, string WhereField2, object WhereValue2)
        {
            return await Task.Run(() =>
            {
                try
                {
                    object Result;

                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            // OracleCommand binds by position unless BindByName is set. Parameters
                            // are therefore added in the same order as :WhereValue1 and
                            // :WhereValue2 appear in the text.
                            cmd.CommandText = "Select " + RequestField + " from " + Table + " where  " + WhereField1 + " = :WhereValue1 and " + WhereField2 + " = :WhereValue2";
                            cmd.Parameters.Add(new OracleParameter("WhereValue1", WhereValue1));
                            cmd.Parameters.Add(new OracleParameter("WhereValue2", WhereValue2));
                            cmd.InitialLONGFetchSize = -1;
                            connection.Open();
                            Result = cmd.ExecuteScalar();
                        }
                    }

                    return Result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("GetField", ex, ex.Message);
                    return null;

                }
            });

        }
        /// <summary>
        /// Sets one column to Value on every row matching WhereField = WhereValue. It returns true
        /// unless an exception occurs.
        /// </summary>
        public async static Task<bool> UpdateField(string Table, string Field, object Value, string WhereField, object WhereValue)
        {
            return await Task.Run(() =>
            {
                try
                {


                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            // The table and column names are inserted as text and the two values
                            // are bound. For example, ("CUS", "EMAIL", "a@b", "TRAID", 5) produces
                            // " Update CUS set EMAIL = :Value where  TRAID =  :WhereValue ".
                            cmd.CommandText = " Update " + Table + " set " + Field + " = :Value where  " + WhereField + " =  :WhereValue ";
                            // Value is added before WhereValue because positional binding must
                            // follow the order of the placeholders in the statement.
                            cmd.Parameters.Add(new OracleParameter("Value", Value));
                            cmd.Parameters.Add(new OracleParameter("WhereValue", WhereValue));
                            connection.Open();
                            // The affected-row count is discarded. An update that matches zero
                            // rows still returns true, and no transaction is opened here, so the
                            // statement commits under the connection's default behaviour.
                            cmd.ExecuteNonQuery();
                        }
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("UpdateField: " + ex, ex.Message);
                    SetError.NewError("UpdateField", ex, ex.Message);
                    return false;

                }
            });

        }
        /// <summary>
        /// Two-condition form of UpdateField. The rows to update must match both field/value pairs.
        /// </summary>
        public async static Task<bool> UpdateField(string Table, string Field, object Value, string WhereField1, object WhereValue1, string WhereField2, object WhereValue2)
        {
            return await Task.Run(() =>
            {
                try
                {


                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            // The placeholders appear in the order :Value, :WhereValue1,
                            // :WhereValue2, which matches the order in which the parameters are
                            // added below.
                            cmd.CommandText = " Update " + Table + " set " + Field + " = :Value where  " + WhereField1 + " =  :WhereValue1 and " + WhereField2 + " =  :WhereValue2 ";
                            cmd.Parameters.Add(new OracleParameter("Value", Value));
                            cmd.Parameters.Add(new OracleParameter("WhereValue1", WhereValue1));
                            cmd.Parameters.Add(new OracleParameter("WhereValue2", WhereValue2));
                            connection.Open();
                            cmd.ExecuteNonQuery();
                        }
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("UpdateField: " + ex, ex.Message);
                    SetError.NewError("UpdateField", ex, ex.Message);
                    return false;

                }
            });

        }
        /// <summary>
        /// Runs a caller-supplied SELECT with one bound value and returns all result rows. Unlike
        /// most methods here, it returns an empty DataTable rather than null on failure.
        /// </summary>
        public async static Task<DataTable> CustomerDetailQuery(string Query, string ID)
        {
            return await Task.Run(() =>
            {
                try
                {

                    DataTable DT = new DataTable();
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            // The query text comes from the caller as-is. With positional binding,
                            // it must contain exactly one bind placeholder, which receives ID
                            // whatever the placeholder is named.
                            cmd.CommandText = Query;
                            cmd.Parameters.Add(new OracleParameter("BOID", ID));
                            using (OracleDataAdapter Sqlda = new OracleDataAdapter(cmd))
                            {

                                // Fill opens the closed connection itself, reads every row into
                                // DT, creates columns from the result schema, and closes the
                                // connection again. That is why there is no explicit Open in
                                // adapter-based methods.
                                Sqlda.Fill(DT);
                            }
                        }
                    }


                    return DT;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("CustomerDetailQuery: " + ex, ex.Message);
                    SetError.NewError("CustomerDetailQuery", ex, ex.Message);
                    // An empty table on failure lets callers loop over Rows without a null check,
                    // but a failed query then looks the same as a query with no matches.
                    return new DataTable();

                }
            });

        }
        /// <summary>
        /// Returns every row of Z_ORGVW_MEDIATOR sorted by CODE, or null on failure.
        /// </summary>
        public async static Task<DataTable> GetSalesman()
        {
            return await Task.Run(() =>
            {
                try
                {

                    DataTable DT = new DataTable();
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            cmd.CommandText = "Select * from Z_ORGVW_MEDIATOR order by CODE";

                            using (OracleDataAdapter Sqlda = new OracleDataAdapter(cmd))
                            {

                                // DT gets one column per view column, because the query selects *
                                // and Fill builds the schema from the result.
                                Sqlda.Fill(DT);
                            }
                        }
                    }


                    return DT;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("GetSENSalmesmen", ex, ex.Message);
                    return null;

                }
            });

        }
        /// <summary>
        /// Returns the company sites with a fixed column list, sorted by Code, or null on failure.
        /// </summary>
        public async static Task<DataTable> GetCompanySites()
        {
            return await Task.Run(() =>
            {
                try
                {

                    DataTable DT = new DataTable();
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            // "Number" is double-quoted in the SQL so Oracle treats it as an
                            // identifier rather than the NUMBER keyword. The quoting also makes it
                            // case-sensitive, so it must match the column's stored name exactly.
                            cmd.CommandText = "Select Code, Description, CmpID, isMain, Street, \"Number\", City, Phone, Email, Active, BOID from Z_ORGVW_COMPANYSITE order by Code";

                            using (OracleDataAdapter Sqlda = new OracleDataAdapter(cmd))
                            {

                                Sqlda.Fill(DT);
                            }
                        }
                    }


                    return DT;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("GetSENCompanySites", ex, ex.Message);
                    return null;

                }
            });

        }
        /// <summary>
        /// Returns every row of Z_ORGVW_COMPANY with no filter or order, or null on failure.
        /// </summary>
        public async static Task<DataTable> GetCompany()
        {
            return await Task.Run(() =>
            {
                try
                {

                    DataTable DT = new DataTable();
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            cmd.CommandText = "select * from Z_ORGVW_COMPANY";

                            using (OracleDataAdapter Sqlda = new OracleDataAdapter(cmd))
                            {

                                Sqlda.Fill(DT);
                            }
                        }
                    }


                    return DT;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("GetSENCompany", ex, ex.Message);
                    return null;

                }
            });

        }

        /// <summary>
        /// Returns the warehouses whose BRAID is in a caller-supplied list, such as "('1','2')" or
        /// "1,2". The list is turned into bind variables by BindInList.
        /// </summary>
        public async static Task<DataTable> GetWarehouse(string BRAID)
        {
            return await Task.Run(() =>
            {
                try
                {

                    DataTable DT = new DataTable();
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            // BindInList adds its parameters to cmd before the adapter runs. Its
                            // result starts with a space because the fixed text ends in "in" with
                            // no trailing space. For example, "('1','2')" yields "... where BRAID
                            // in (:BraID0, :BraID1)".
                            cmd.CommandText = "select * from Z_ORGVW_WAREHOUSE where BRAID in" + BindInList(cmd, BRAID, "BraID");
                            using (OracleDataAdapter Sqlda = new OracleDataAdapter(cmd))
                            {

                                Sqlda.Fill(DT);
                            }
                        }
                    }


                    return DT;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("GetSENWarehouse", ex, ex.Message);
                    return null;

                }
            });

        }
        /// <summary>
        /// Turns a textual IN-list into numbered bind variables on cmd and returns the SQL fragment
        /// that refers to them. Each item becomes a separate parameter rather than being pasted
        /// into the text.
        /// </summary>
        private static string BindInList(OracleCommand cmd, string list, string prefix)
        {
            // The list is trimmed, then all leading '(' and trailing ')' characters are removed,
            // and the rest is split on every comma. An empty list gives one empty item, and a
            // comma inside a quoted item still splits it. A null list throws, which the caller's
            // catch turns into null.
            string[] items = list.Trim().TrimStart('(').TrimEnd(')').Split(',');
            string[] names = new string[items.Length];
            for (int i = 0; i < items.Length; i++)
            {
                string item = items[i].Trim();
                // Only items wrapped in single quotes at both ends are unquoted. An item shorter
                // than two characters, or quoted on one side only, is bound exactly as written
                // after trimming.
                if (item.Length >= 2 && item[0] == '\'' && item[item.Length - 1] == '\'')
                {
                    // After the outer quotes are removed, doubled quotes are collapsed to one,
                    // undoing SQL-style escaping. For example, 'O''Neil' becomes O'Neil.
                    item = item.Substring(1, item.Length - 2).Replace("''", "'");
                }
                // Names are the prefix plus the item's index, so items 0 and 1 with prefix "BraID"
                // become :BraID0 and :BraID1. Repeated calls on the same command with the same
                // prefix would reuse these names.
                names[i] = ":" + prefix + i;
                // Each value is added as a string parameter in list order, which matches the
                // placeholder order required by positional binding.
                cmd.Parameters.Add(new OracleParameter(prefix + i, item));
            }
            // The names are joined with ", " inside parentheses, giving for example " (:BraID0,
            // :BraID1)", ready to follow an IN keyword.
            return " (" + string.Join(", ", names) + ")";
        }
        /// <summary>
        /// Returns the warehouse balances for one item as a DataSet rather than a table, or null on
        /// failure.
        /// </summary>
        public async static Task<DataSet> GetItemWareHouseBalance(string MCIID)
        {
            return await Task.Run(() =>
            {
                try
                {
                    DataTable DT = new DataTable();
                    DataSet Data = new DataSet();


                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            cmd.CommandText = "select * from Z_VWGET_WRHBALANCE where mciid = :Value ";
                            cmd.Parameters.Add(new OracleParameter("Value", MCIID));
                            // An InitialLONGFetchSize of 1000 fetches only the leading part of any
                            // LONG column with each row, unlike the -1 used elsewhere, which
                            // fetches whole values.
                            cmd.InitialLONGFetchSize = 1000;
                            using (OracleDataAdapter Sqlda = new OracleDataAdapter(cmd))
                            {

                                // Filling a DataSet makes the adapter add a new table, named
                                // "Table" by default, so callers read the rows from
                                // Data.Tables[0].
                                Sqlda.Fill(Data);
                            }
                        }
                    }


                    return Data;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("GetItemWareHouseBalance", ex, ex.Message);
                    return null;

                }
            });

        }
        /// <summary>
        /// Picks the numbering-series view from Parent and returns its rows for one document type,
        /// sorted by CODE.
        /// </summary>
        public async static Task<DataTable> GetDocNumbering(int Parent, string TypeBOID)
        {
            return await Task.Run(() =>
            {
                try
                {

                    DataTable DT = new DataTable();
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            // Parent 2 selects Z_ORGVW_ITEMSER and 4 selects Z_ORGVW_PURCHSER. Any
                            // other value, including 0 or negatives, falls through to
                            // Z_ORGVW_SALESSER. All three views are filtered by DOTID.
                            cmd.CommandText = Parent == 2 ? "Select * from Z_ORGVW_ITEMSER  where DOTID = :DotID order by CODE" :
                                              Parent == 4 ? "Select * from Z_ORGVW_PURCHSER  where DOTID = :DotID order by CODE" :
                            "Select * from Z_ORGVW_SALESSER  where DOTID = :DotID order by CODE";
                            cmd.Parameters.Add(new OracleParameter("DotID", TypeBOID));
                            using (OracleDataAdapter Sqlda = new OracleDataAdapter(cmd))
                            {

                                Sqlda.Fill(DT);
                            }
                        }
                    }


                    return DT;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("GetDocNumbering", ex, ex.Message);
                    return null;

                }
            });

        }
        /// <summary>
        /// Returns the entry-type list chosen by Type, sorted by CODE, or null on failure.
        /// </summary>
        public async static Task<DataTable> GetDocType(int Type)
        {
            return await Task.Run(() =>
            {
                try
                {

                    DataTable DT = new DataTable();
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            // Type 2 selects item entry types and 4 selects purchase entry types.
                            // Every other value falls back to Z_ORGVW_COMMENTRYTYPE.
                            cmd.CommandText = Type == 2 ? "Select * from Z_ORGVW_ITEMENTRYTYPE order by CODE" :
                                              Type == 4 ? "Select * from Z_ORGVW_PURCHENTRYTYPE order by CODE" :
                            "Select * from Z_ORGVW_COMMENTRYTYPE order by CODE";
                            using (OracleDataAdapter Sqlda = new OracleDataAdapter(cmd))
                            {

                                Sqlda.Fill(DT);
                            }
                        }
                    }


                    return DT;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("GetDocTypesSEN", ex, ex.Message);
                    return null;

                }
            });

        }
        /// <summary>
        /// Returns all payment terms sorted by CODE, or null on failure.
        /// </summary>
        public async static Task<DataTable> GetPaymentTerms()
        {
            return await Task.Run(() =>
            {
                try
                {

                    DataTable DT = new DataTable();
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            cmd.CommandText = "Select * from Z_ORGVW_PAYMENTTERMS order by CODE";
                            using (OracleDataAdapter Sqlda = new OracleDataAdapter(cmd))
                            {

                                Sqlda.Fill(DT);
                            }
                        }
                    }


                    return DT;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("GetPaymentTermsSEN", ex, ex.Message);
                    return null;

                }
            });

        }

        /// <summary>
        /// Returns all shipping methods sorted by CODE, or null on failure.
        /// </summary>
        public async static Task<DataTable> GetShippingMethods()
        {
            return await Task.Run(() =>
            {
                try
                {

                    DataTable DT = new DataTable();
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            cmd.CommandText = "Select * from z_orgvw_shippingmethod order by CODE";
                            using (OracleDataAdapter Sqlda = new OracleDataAdapter(cmd))
                            {

                                Sqlda.Fill(DT);
                            }
                        }
                    }


                    return DT;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("GetShippingMethodsSEN", ex, ex.Message);
                    return null;

                }
            });

        }
        /// <summary>
        /// Checks a username and password against UDT_CUS_MOB_LOGIN and builds the session values
        /// from the first matching row. A null TraID in the result means either "no match" or
        /// "error".
        /// </summary>
        public static async Task<WeltevikPortalLoginInitialValues> CustomerLogIn(string username, string password)
        {
            return await Task.Run(() =>
            {
                try
                {
                    WeltevikPortalLoginInitialValues initialValues;
                    DataTable DT = new DataTable();
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            // Both credentials are bound and compared for equality in SQL, so the
                            // stored PASSWORD must equal the supplied string exactly.
                            cmd.CommandText = "select * from UDT_CUS_MOB_LOGIN where USERNAME = :USERNAME and PASSWORD = :PASSWORD";
                            cmd.Parameters.Add(new OracleParameter("USERNAME", username));
                            cmd.Parameters.Add(new OracleParameter("PASSWORD", password));
                            using (OracleDataAdapter Sqlda = new OracleDataAdapter(cmd))
                            {
                                Sqlda.Fill(DT);
                            }
                        }
                    }

                    // If more than one row matches, only the first one the database returns is
                    // used.
                    if (DT.Rows.Count > 0)
                    {
                        DataRow DRow = DT.Rows[0];
                        // Each flag column is read as text. A blank or NULL value becomes "0" and
                        // so false, and only the exact value 1 gives true. For example,
                        // COMPOSITION "1" gives true and "2" gives false. A non-numeric value
                        // makes int.Parse throw, which ends in the catch's null-TraID result.
                        initialValues = new WeltevikPortalLoginInitialValues()
                        {
                            TraID = DRow["TRAID"].ToString(),
                            Username = username,
                            Password = password,
                            MadeInID = DRow["COUNTRY"].ToString(),
                            ItemCodeID = DRow["LABELTYPE"].ToString(),
                            IsComposition = int.Parse(string.IsNullOrWhiteSpace(DRow["COMPOSITION"].ToString()) ? "0" : DRow["COMPOSITION"].ToString()) == 1,
                            IsSticker = int.Parse(string.IsNullOrWhiteSpace(DRow["STICKER"].ToString()) ? "0" : DRow["STICKER"].ToString()) == 1,
                            IsAdmin = int.Parse(string.IsNullOrWhiteSpace(DRow["ISADMIN"].ToString()) ? "0" : DRow["ISADMIN"].ToString()) == 1,
                            ID = DRow["TRAID"].ToString(),

                        };
                    }
                    else
                    {
                        // No matching row yields an object with only TraID set to null, so callers
                        // must check TraID before using the other fields.
                        initialValues = new WeltevikPortalLoginInitialValues()
                        {
                            TraID = null,
                        };

                    }


                    return initialValues;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("CustomerLogIn", ex, ex.Message);
                    // Exceptions produce the same null-TraID object as a failed login.
                    return new WeltevikPortalLoginInitialValues()
                    {
                        TraID = null,
                    };

                }
            });
        }
        /// <summary>
        /// Portal variant of the login. The credentials must also belong to the portal whose
        /// codeportal equals PortalCode, and the result also carries the customer's name from lee.
        /// </summary>
        public static async Task<WeltevikPortalLoginInitialValues> WeltevikPortalCustomerLogIn(string username, string password, string PortalCode)
        {

            return await Task.Run(() =>
            {
                try
                {
                    WeltevikPortalLoginInitialValues initialValues;
                    DataTable DT = new DataTable();
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            // Inner joins mean a login row counts only if its portal row exists
                            // with the given code and its customer has a lee record. If any link
                            // is missing, the result is the no-match branch.
                            cmd.CommandText = " select a.*, d.leename from UDT_CUS_MOB_LOGIN a inner join udt__custom0030 b on a.portal = b.udt__custom0030id inner join cus c on c.traid=a.traid inner join lee d on d.leeid= c.leeid where a.USERNAME = :USERNAME and a.PASSWORD = :PASSWORD and b.codeportal= :PORTALCODE";
                            cmd.Parameters.Add(new OracleParameter("USERNAME", username));
                            cmd.Parameters.Add(new OracleParameter("PASSWORD", password));
                            // The parameters are added as USERNAME, PASSWORD, PORTALCODE, the same
                            // order as their placeholders, because ODP.NET binds by position by
                            // default.
                            cmd.Parameters.Add(new OracleParameter("PORTALCODE", PortalCode));
                            using (OracleDataAdapter Sqlda = new OracleDataAdapter(cmd))
                            {
                                Sqlda.Fill(DT);
                            }
                        }
                    }

                    if (DT.Rows.Count > 0)
                    {
                        DataRow DRow = DT.Rows[0];
                        // The fields are mapped as in CustomerLogIn, with the same blank-to-zero
                        // rule for the flags. Name additionally comes from the joined LEENAME
                        // column.
                        initialValues = new WeltevikPortalLoginInitialValues()
                        {
                            TraID = DRow["TRAID"].ToString(),
                            Username = username,
                            Password = password,
                            MadeInID = DRow["COUNTRY"].ToString(),
                            ItemCodeID = DRow["LABELTYPE"].ToString(),
                            IsComposition = int.Parse(string.IsNullOrWhiteSpace(DRow["COMPOSITION"].ToString()) ? "0" : DRow["COMPOSITION"].ToString()) == 1,
                            IsSticker = int.Parse(string.IsNullOrWhiteSpace(DRow["STICKER"].ToString()) ? "0" : DRow["STICKER"].ToString()) == 1,
                            ID = DRow["TRAID"].ToString(),
                            Name = DRow["LEENAME"].ToString(),
                            IsAdmin = int.Parse(string.IsNullOrWhiteSpace(DRow["ISADMIN"].ToString()) ? "0" : DRow["ISADMIN"].ToString()) == 1,

                        };
                    }
                    else
                    {
                        // As in CustomerLogIn, a null TraID marks a failed login, and the catch
                        // below returns the same shape.
                        initialValues = new WeltevikPortalLoginInitialValues()
                        {
                            TraID = null,
                        };

                    }


                    return initialValues;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("CustomerLogIn", ex, ex.Message);
                    return new WeltevikPortalLoginInitialValues()
                    {
                        TraID = null,
                    };



                }
            });
        }
        /// <summary>
        /// Returns 1 when at least one login row has this username and password, and 0 when none
        /// does or when the query fails.
        /// </summary>
        public static async Task<int> DalvovoCustomerLogIn(string username, string password)
        {
            return await Task.Run(() =>
            {
                try
                {
                    int Result = 0;
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            cmd.CommandText = "select count(1) from UDT_CUS_MOB_LOGIN where USERNAME = :USERNAME and PASSWORD = :PASSWORD";
                            cmd.Parameters.Add(new OracleParameter("USERNAME", username));
                            cmd.Parameters.Add(new OracleParameter("PASSWORD", password));
                            connection.Open();
                            // count(1) always returns one row, so ExecuteScalar does not return
                            // null here. Any count above zero collapses to 1. For example, a count
                            // of 2 still gives 1.
                            Result = int.Parse(cmd.ExecuteScalar().ToString()) > 0 ? 1 : 0;

                        }
                    }



                    return Result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("CustomerLogIn", ex, ex.Message);
                    return 0;



                }
            });
        }
        /// <summary>
        /// Returns the traid of the login row for the username as an int, or 0 when there is no
        /// such row or on any error.
        /// </summary>
        public static async Task<int> GetLogInCustomerID(string username)
        {
            return await Task.Run(() =>
            {
                try
                {
                    int Result = 0;
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            cmd.CommandText = "select traid from UDT_CUS_MOB_LOGIN where USERNAME = :USERNAME ";
                            cmd.Parameters.Add(new OracleParameter("USERNAME", username));
                            connection.Open();
                            // With no matching row, ExecuteScalar returns null and ToString
                            // throws, so the result is 0 from the catch. With several matching
                            // rows, the first one's traid is used. A value outside int range also
                            // throws and gives 0.
                            Result = int.Parse(cmd.ExecuteScalar().ToString());

                        }
                    }



                    return Result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("CustomerLogIn", ex, ex.Message);
                    return 0;



                }
            });
        }
        /// <summary>
        /// Returns every row of the table whose name is "UDT__CUSTOM0" followed by code, or null on
        /// failure.
        /// </summary>
        public async static Task<DataTable> GetUdtCustom(string code)

        {
            return await Task.Run(() =>
            {
                try
                {

                    DataTable DT = new DataTable();
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            // The table name is built by concatenation. For example, code "045"
                            // gives "Select * from UDT__CUSTOM0045", so code must include any
                            // digits beyond the fixed prefix.
                            cmd.CommandText = "Select * from UDT__CUSTOM0" + code;
                            cmd.InitialLONGFetchSize = -1;
                            using (OracleDataAdapter Sqlda = new OracleDataAdapter(cmd))
                            {

                                Sqlda.Fill(DT);
                            }
                        }
                    }


                    return DT;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("GetDocNumbering", ex, ex.Message);
                    return null;

                }
            });

        }
        /// <summary>
        /// Returns the rows of the UDT__CUSTOM0-prefixed table named by code that belong to the
        /// portal with the given codeportal.
        /// </summary>
        public async static Task<DataTable> GetPortalUdtCustom(string code, string portalCode)

        {
            return await Task.Run(() =>
            {
                try
                {

                    DataTable DT = new DataTable();
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            // The chosen table's portal column is joined to udt__custom0030's id,
                            // and only the chosen table's columns are selected (table.*), so the
                            // result has the same shape as GetUdtCustom's.
                            cmd.CommandText = "select udt__custom0" + code + ".* from udt__custom0" + code + " inner join udt__custom0030 on udt__custom0" + code + ".portal=udt__custom0030.udt__custom0030id where codeportal = :PortalCode";
                            cmd.Parameters.Add(new OracleParameter("PortalCode", portalCode));
                            cmd.InitialLONGFetchSize = -1;
                            using (OracleDataAdapter Sqlda = new OracleDataAdapter(cmd))
                            {

                                Sqlda.Fill(DT);
                            }
                        }
                    }


                    return DT;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("GetDocNumbering", ex, ex.Message);
                    return null;

                }
            });

        }
        /// <summary>
        /// Looks up the mciid of the item that has this code and whose codcode ends with type. It
        /// returns 0 when nothing matches or on failure.
        /// </summary>
        public static async Task<long> CheckDalvovoCode(string code, string type)
        {
            return await Task.Run(() =>
            {
                try
                {
                    long Result = 0;
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            // The join to sti supplies codcode for the suffix test. If several
                            // items match, ExecuteScalar takes the first row's mciid.
                            cmd.CommandText = "select a.mciid from z_org_dalvovo_code a inner join sti b on a.mciid = b.mciid where dalvovo_code = :Code " +
                                               "and codcode like :Type";
                            cmd.Parameters.Add(new OracleParameter("Code", code));
                            // Only a leading wildcard is added, so the pattern is an ends-with
                            // test. For example, type "/2" becomes "%/2", which matches "24015/2".
                            // Any % or _ inside type also acts as a wildcard.
                            cmd.Parameters.Add(new OracleParameter("Type", "%" + type));
                            connection.Open();
                            var e = cmd.ExecuteScalar();
                            // No row gives null and therefore 0. A NULL mciid gives DBNull, whose
                            // empty text makes long.Parse throw, and that also ends in 0.
                            Result = e == null ? 0 : long.Parse(e.ToString());

                        }
                    }



                    return Result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("CheckDalvovoCode", ex, ex.Message);
                    return 0;




                }
            });
        }
        /// <summary>
        /// Returns the sti codcode for the item that has this code, null when no row matches, or
        /// null on failure.
        /// </summary>
        public static async Task<string> CheckDalvovoCode(string asoscode)
        {
            return await Task.Run(() =>
            {
                try
                {
                    string Result = string.Empty;
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            cmd.CommandText = "select b.codcode from z_org_dalvovo_code a inner join sti b on a.mciid = b.mciid where dalvovo_code = :DalvovoCode";
                            cmd.Parameters.Add(new OracleParameter("DalvovoCode", asoscode));
                            connection.Open();
                            // The cast keeps a missing row as null. A NULL codcode comes back as
                            // DBNull, which cannot be cast to string, so it reaches the catch and
                            // also returns null.
                            Result = (string)cmd.ExecuteScalar();

                        }
                    }



                    return Result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("CheckDalvovoCode", ex, ex.Message);
                    return null;




                }
            });
        }
        /// <summary>
        /// Finds an item whose code, read from character 146 onward, equals dalvovoCodePart, and
        /// returns the part of its averyname between the first '-' and the first '_'.
        /// </summary>
        public static async Task<string> CheckAveryPart2(string dalvovoCodePart)
        {
            return await Task.Run(() =>
            {
                try
                {
                    string Result = string.Empty;
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            // The substring starts after the first '-'. If averyname contains '_',
                            // it stops before the first '_'; otherwise the end is taken as
                            // position 50. For example, "AB-XYZ_1" has '-' at 3 and '_' at 7,
                            // giving length 7-3-1 = 3 and "XYZ". "AB-XYZ" gives length 50-3-1 =
                            // 46, which is the rest of the name.
                            cmd.CommandText = "select substr(averyname,  (instr(averyname,'-')+1),  ((case when instr(averyname,'_')>0 then instr(averyname,'_') else 50 end)"
                                              + "  -instr(averyname,'-')-1)) newcode from udt_sti_asosfibre a inner join z_org_dalvovo_code b on a.mciid = b.mciid where "
                                              + "SUBSTR(dalvovo_code, 146) = :DalvovoCodePart and averyname is not null";
                            cmd.Parameters.Add(new OracleParameter("DalvovoCodePart", dalvovoCodePart));

                            connection.Open();
                            // No row gives null. If the computed substring is NULL in Oracle, the
                            // DBNull cast throws and the catch returns null.
                            Result = (string)cmd.ExecuteScalar();

                        }
                    }



                    return Result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("CheckAveryPart2", ex, ex.Message);
                    return null;




                }
            });
        }
        /// <summary>
        /// Returns every row where one named column equals Value. The table and column names go
        /// into the SQL text, and Value is bound. Null on failure.
        /// </summary>
        public async static Task<DataTable> GetTableRows(string Table, string Field, string Value)

        {

            return await Task.Run(() =>
            {

                try
                {

                    DataTable DT = new DataTable();
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            cmd.CommandText = "Select * from " + Table + " where  " + Field + " = :Value ";
                            cmd.Parameters.Add(new OracleParameter("Value", Value));
                            cmd.InitialLONGFetchSize = -1;
                            using (OracleDataAdapter Sqlda = new OracleDataAdapter(cmd))
                            {

                                Sqlda.Fill(DT);
                            }
                        }
                    }


                    return DT;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("GetTableRow", ex, ex.Message);
                    return null;

                }
            });

        }

        /// <summary>
        /// Returns the id of the udt__custom0003 row with this newcode whose prothema contains
        /// Ending, as text, or null on failure.
        /// </summary>
        public async static Task<string> GetWashSymbolID(string NewCode, string Ending)

        {
            return await Task.Run(() =>
            {

                try
                {
                    string Result = string.Empty;
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            cmd.CommandText = "select udt__custom0003id from udt__custom0003 where newcode = :NewCode and prothema like :Ending";
                            cmd.Parameters.Add(new OracleParameter("NewCode", NewCode));
                            // Wildcards are added on both sides, so the test is "contains". For
                            // example, Ending "30" matches any prothema with "30" anywhere.
                            cmd.Parameters.Add(new OracleParameter("Ending", "%" + Ending + "%"));
                            connection.Open();
                            // With no match, ExecuteScalar returns null and ToString throws, so
                            // the method returns null through the catch.
                            Result = cmd.ExecuteScalar().ToString();

                        }
                    }


                    return Result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("GetWashSymbolID", ex, ex.Message);
                    return null;

                }
            });

        }

        /// <summary>
        /// Works out the next number for codcode by taking the largest existing codcode for the
        /// current two-digit year and incrementing the part before its last '/'.
        /// </summary>
        public async static Task<string> GetNextCodcode()

        {
            return await Task.Run(() =>
            {

                try
                {

                    string Result = string.Empty;
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            // The year prefix comes from the local clock. For example, in 2024 the
                            // filter is codcode like '24%'. max compares strings, so the "largest"
                            // value is decided by text order, not numeric order.
                            cmd.CommandText = "select max(codcode) from sti where codcode like '" + DateTime.Now.ToString("yy") + "%'";
                            connection.Open();
                            Result = cmd.ExecuteScalar().ToString();

                        }
                    }

                    // Keeps the text before the last '/' and adds one. For example, "24015/3"
                    // gives 24015 and then "24016". If no codcode matches, max is NULL and becomes
                    // an empty string, LastIndexOf returns -1, Substring throws, and the method
                    // returns null. The same happens for a value with no '/'.
                    Result = (int.Parse(Result.Substring(0, Result.LastIndexOf('/'))) + 1).ToString();


                    return Result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("GetUDTCustomID", ex, ex.Message);
                    return null;

                }
            });

        }
        /// <summary>
        /// Returns true while the user's customer has fewer than two urgent orders with today's
        /// kataxdate, and false once there are two or more, or on any error.
        /// </summary>
        public async static Task<bool> CheckSenDalvovoUrgent(string username)

        {
            return await Task.Run(() =>
            {

                try
                {
                    bool Result = false;
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            // The scalar subquery finds the user's traid. If the username matches
                            // more than one login row, Oracle raises an error and the method
                            // returns false. If it matches none, the count is 0 and the result is
                            // true. Today's date is inserted as text and parsed back with to_date.
                            cmd.CommandText = "select count(1) from z_org_dalvovo_order where traid = " +
                                              "(select traid from udt_cus_mob_login where Username = :Username) " +
                                              "and urgent =1 and kataxdate = to_date('" + DateTime.Now.Date.ToString("dd/MM/yyyy") + "','dd/mm/yyyy')";
                            cmd.Parameters.Add(new OracleParameter("Username", username));
                            connection.Open();

                            // The threshold is strict. For example, counts of 0 or 1 give true,
                            // and 2 gives false.
                            Result = int.Parse(cmd.ExecuteScalar().ToString()) < 2;

                        }
                    }


                    return Result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("CheckSenDalvovoUrgent", ex, ex.Message);
                    return false;

                }
            });

        }
        /// <summary>
        /// Builds the next confirmation label for an order number from how many orders already use
        /// that number.
        /// </summary>
        public async static Task<string> GetDalvovoOrderConfirmation(string orderNumber)
        {
            return await Task.Run(() =>
            {

                try
                {
                    string Result = string.Empty;
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            cmd.CommandText = "select count(1) from  z_org_dalvovo_order " +
                                              " where ordernumber = :OrderNumber1 or ordernumber2 = :OrderNumber2";
                            // The same value is bound twice because positional binding needs one
                            // parameter per placeholder, even when two placeholders take the same
                            // value.
                            cmd.Parameters.Add(new OracleParameter("OrderNumber1", orderNumber));
                            cmd.Parameters.Add(new OracleParameter("OrderNumber2", orderNumber));
                            connection.Open();

                            // The label is the order number, '_', and one more than the number of
                            // orders matching either column. For example, "A100" with two existing
                            // rows gives "A100_3", and with none gives "A100_1".
                            Result = orderNumber + '_' + (int.Parse(cmd.ExecuteScalar().ToString()) + 1).ToString();

                        }
                    }

                    return Result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("GetDalvovoOrderConfirmation", ex, ex.Message);
                    return null;

                }
            });

        }
        /// <summary>
        /// Returns the stored orderconfirmation1 of the order with this id, as text, or null on
        /// failure.
        /// </summary>
        public async static Task<string> GetDalvovoOrderConfirmation(int ID)
        {
            return await Task.Run(() =>
            {

                try
                {
                    string Result = string.Empty;
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            // The integer id is written into the SQL text, not bound.
                            cmd.CommandText = "select orderconfirmation1 from  z_org_dalvovo_order " +
                                              " where id = " + ID.ToString();
                            connection.Open();

                            // A missing row makes ToString on null throw, so the method returns
                            // null. A NULL column gives an empty string.
                            Result = cmd.ExecuteScalar().ToString();

                        }
                    }

                    return Result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("GetDalvovoOrderConfirmation", ex, ex.Message);
                    return null;

                }
            });

        }
        /// <summary>
        /// Decides whether an item counts as new. It is new when no item that shares its codcode
        /// prefix was inserted on a day other than today. An mciid of 0 is always treated as new.
        /// </summary>
        public async static Task<bool> IsItemNew(long mciid)
        {

            return await Task.Run(() =>
            {

                try
                {
                    // An mciid of 0 returns true without touching the database.
                    if (mciid == 0)
                    {
                        return true;
                    }
                    bool Result = false;
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            // In Oracle, SUBSTR with start 0 behaves like start 1, so this
                            // compares the first six characters of codcode. The subquery finds the
                            // item's own prefix. If mciid matches no row, the comparison is with
                            // NULL, nothing is counted, and the item is reported as new.
                            cmd.CommandText = "select count(1) from sti where to_date(sys_ins, 'DD/MM/YYYY')!=to_date(SYSDATE,'DD/MM/YYYY') " +
                                            "and SUBSTR(codcode, 0, 6) = (select SUBSTR(codcode, 0, 6) from sti where mciid = " + mciid.ToString() + ")";
                            connection.Open();

                            // The item is new only when the count is zero. For example, one older
                            // sibling inserted yesterday gives a count of 1 and makes the result
                            // false.
                            Result = int.Parse(cmd.ExecuteScalar().ToString()) == 0;

                        }
                    }

                    // Errors return false, which reads the same as "not new".
                    return Result;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "", ex.Message);
                    SetError.NewError("IsItemNew", ex, ex.Message);
                    return false;

                }
            });

        }
        /// <summary>
        /// Checks a username and password, joins the customer and lee tables for the display name
        /// and code, and returns the first matching login row. A null TraID marks either no match
        /// or an error.
        /// </summary>
        public async static Task<UserSenLogin> SenCustomerLogIn(string username, string password)
        {

            return await Task.Run(() =>
            {
                try
                {
                    // The attempt is logged with the username before the query runs.
                    SetError.NewLogLine("SenCustomerLogIn", "username:" + username, "");
                    UserSenLogin initialValues;
                    DataTable DT = new DataTable();
                    using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                    {
                        using (OracleCommand cmd = new OracleCommand())
                        {
                            cmd.Connection = connection;
                            // The inner joins drop a login whose customer or lee row is missing,
                            // so that login fails here even if it would succeed in CustomerLogIn.
                            cmd.CommandText = "select UDT_CUS_MOB_LOGINID as ID,UDT_CUS_MOB_LOGIN.traid,lee.leename as CUSNAME,cus.tracode as CUSCODE,isadmin,email,password,username from UDT_CUS_MOB_LOGIN inner join cus on cus.traid = UDT_CUS_MOB_LOGIN.traid inner join lee on lee.leeid = cus.leeid where USERNAME = :USERNAME and PASSWORD = :PASSWORD";
                            cmd.Parameters.Add(new OracleParameter("USERNAME", username));
                            cmd.Parameters.Add(new OracleParameter("PASSWORD", password));
                            using (OracleDataAdapter Sqlda = new OracleDataAdapter(cmd))
                            {
                                Sqlda.Fill(DT);
                            }
                        }
                    }

                    // If several logins match, only the first row the database returns is mapped.
                    if (DT.Rows.Count > 0)
                    {
                        DataRow DRow = DT.Rows[0];
                        // Oracle returns unquoted aliases in upper case, and DataRow lookups fall
                        // back to a case-insensitive match, so names such as "traid" and "cusname"
                        // still find their columns. IsAdmin stays an int, with blank read as 0,
                        // and blank Email or code become empty strings.
                        initialValues = new UserSenLogin()
                        {
                            ID = DRow["ID"].ToString(),
                            TraID = DRow["traid"].ToString(),
                            Username = username,
                            Password = password,
                            IsAdmin = int.Parse(string.IsNullOrWhiteSpace(DRow["isadmin"].ToString()) ? "0" : DRow["isadmin"].ToString()),
                            Email = string.IsNullOrWhiteSpace(DRow["email"].ToString()) ? "" : DRow["email"].ToString(),
                            Name = DRow["cusname"].ToString(),
                            TraCode = string.IsNullOrWhiteSpace(DRow["CUSCODE"].ToString()) ? "" : DRow["CUSCODE"].ToString()

                        };
                    }
                    else
                    {
                        // No match yields an object whose only set value is a null TraID.
                        initialValues = new UserSenLogin()
                        {
                            TraID = null,
                        };

                    }


                    return initialValues;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("" + ex + "");
                    SetError.NewError("SenCustomerLogIn", ex, ex.Message);
                    // Errors return the same null-TraID object as a failed login, so callers
                    // cannot tell the two apart.
                    return new UserSenLogin()
                    {
                        TraID = null,
                    };

                }
            });
        }
    }



}
