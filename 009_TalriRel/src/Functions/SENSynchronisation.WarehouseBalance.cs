/*
 * Copies per-warehouse stock balances from the back-office Oracle view into the mobile SQL Server
 * table mbwarehousebalance. STO rows (ID, BOID) are inner-joined in memory to the view rows on
 * BOID = MCIID, and the view's columns are placed side by side with the STO columns. Every column
 * whose name does not contain "ID" is then unpivoted into one row per STO and warehouse column.
 * The rows go to SQL Server as a table-valued parameter: a table type is created, a MERGE runs,
 * and the type is dropped. The busy flag the partial class shares is cleared on success and on
 * failure.
 */
using System;
using System.Threading.Tasks;
using Oracle.ManagedDataAccess.Client;
using System.Data;
using System.Linq;
using TalriRel.Connections;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Globalization;

namespace TalriRel.Functions
{



    partial class SENSynchronisation
    {
        /// <summary>
        /// Exceptions never leave this method: any failure is printed, logged through SetError and
        /// clears the busy flag, so one bad run does not leave the flag set.
        /// </summary>
        private static async Task UpdateWareHouseBalanceAsync()
        {
            try
            {

                DataTable dt = new DataTable();
                DataTable oradt = new DataTable();
                DataSet ds = new DataSet();
                // BOID is converted to bigint so that Field<Int64> in the join can read it;
                // ordering by code sets the order of the rows sent to the MERGE.
                using (SqlConnection connection = new Connection().MobileConnection())
                {
                    using (SqlDataAdapter adapter = new SqlDataAdapter(new SqlCommand { Connection = connection, CommandText = "Select ID,convert(bigint,BOID) BOID from STO order by code" }))
                    {
                        adapter.Fill(dt);
                    }
                }
                using (OracleConnection connection = new Connection().BackOfficeOraConnection())
                {
                    // Every column of the view is read, so the view's shape alone decides which
                    // warehouse columns are synchronised.
                    using (OracleDataAdapter adapter = new OracleDataAdapter(new OracleCommand { Connection = connection, CommandText = "Select * FROM Z_VWMAT_GET_WRHBALANCE" }))
                    {
                        adapter.Fill(oradt);
                    }
                }
                // Inner join: an STO without a view row is dropped, and an STO matching two view
                // rows yields two rows. Field<Int64> throws InvalidCastException on a null or
                // non-Int64 value, which ends the run in the outer catch.
                IEnumerable<object[]> joined = from row1 in dt.AsEnumerable()
                                               join row2 in oradt.AsEnumerable()
                                               on row1.Field<Int64>("BOID") equals row2.Field<Int64>("MCIID")
                                               select row1.ItemArray.Concat(row2.ItemArray).ToArray();

                // Columns are added in the same order as the concatenated item arrays, because
                // Rows.Add(object[]) fills columns by position.
                DataTable equaltable = new DataTable();
                foreach (DataColumn column in dt.Columns)
                {
                    equaltable.Columns.Add(column.ColumnName, column.DataType);
                }
                foreach (DataColumn column in oradt.Columns)
                {
                    var columnName = column.ColumnName;
                    var i = 1;
                    // A view column whose name is already taken gets a numeric suffix, e.g. a
                    // second "ID" becomes "ID_1", and a third becomes "ID_2".
                    while (equaltable.Columns.Contains(columnName))
                    {
                        columnName = column.ColumnName + "_" + i;
                        i++;
                    }
                    equaltable.Columns.Add(columnName, column.DataType);
                }
                foreach (var row in joined)
                {
                    equaltable.Rows.Add(row);
                }

                // These columns carry no type, so the values are converted to the table type's
                // columns when the parameter is sent.
                DataTable newDt = new DataTable("Temp");
                newDt.Columns.Add("STOID");
                newDt.Columns.Add("WAREHOUSE");
                newDt.Columns.Add("BALANCE");
                newDt.Columns.Add("BOID");
                newDt.Columns.Add("WAREHOUSENUMBER");
                foreach (DataRow Unit in equaltable.Rows)
                {
                    foreach (DataColumn column in equaltable.Columns)
                    {
                        // The check is on the upper-cased name, so ID, BOID and MCIID are skipped,
                        // and so is any other column whose name contains "id" in any case.
                        if (!column.ColumnName.ToUpper().Contains("ID"))
                        {
                            DataRow dr2 = newDt.NewRow();
                            // "ID" here is the STO column, because it was added first and any view
                            // column of that name was renamed.
                            dr2["STOID"] = Unit["ID"];
                            dr2["WAREHOUSE"] = column.ColumnName;
                            // The string is normalised to a dot decimal and parsed with the
                            // invariant culture. For example, "12,5" becomes "12.5", parses to
                            // 12.5 and is stored as "12.5". A null balance is stored as null.
                            dr2["BALANCE"] = Unit.IsNull(column) ? (object)DBNull.Value : decimal.Parse(Unit[column].ToString().Replace(',', '.'), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                            dr2["BOID"] = Unit["MCIID"];
                            // The two STO columns take indexes 0 and 1, so the column at index 2
                            // gets 0 and a column at index 5 gets 3.
                            dr2["WAREHOUSENUMBER"] = equaltable.Columns.IndexOf(column) - 2;
                            newDt.Rows.Add(dr2);
                        }

                    }
                }
                using (SqlConnection connection = new Connection().MobileConnection())
                {
                    using (SqlCommand command = new SqlCommand())
                    {
                        command.Connection = connection;
                        // Any failure here, such as the type already existing, is ignored, and the
                        // MERGE then uses whatever dbo.TempType is present.
                        try
                        {

                            command.CommandText = "CREATE TYPE [dbo].[TempType] AS TABLE([STOID] [bigint] NULL,[WAREHOUSE] [nvarchar](255) NULL,[BALANCE] [numeric](23, 5) NULL,[BOID] [nvarchar](50) NULL,[WAREHOUSENUMBER] [bigint] NULL)";
                            connection.Open();
                            command.ExecuteNonQuery();
                            connection.Close();
                        }
                        catch (Exception) { connection.Close(); }
                        // Rows are matched on STOID plus warehouse name: matches are overwritten,
                        // new pairs get a new GUID, and target rows missing from the source are
                        // left as they are.
                        command.CommandText = "MERGE INTO mbwarehousebalance AS Target USING @dataTable2 AS SOURCETABLE ON Target.STOID = SOURCETABLE.STOID and Target.Warehouse=SOURCETABLE.Warehouse WHEN MATCHED THEN UPDATE SET Target.Warehouse = SOURCETABLE.Warehouse,Target.WarehouseNumber = SOURCETABLE.WarehouseNumber, Target.BALANCE = SOURCETABLE.BALANCE,Target.BOID = SOURCETABLE.BOID WHEN NOT MATCHED BY TARGET THEN INSERT (ID,STOID,WAREHOUSE,BALANCE,BOID,WAREHOUSENUMBER) VALUES (newid(),SOURCETABLE.STOID, SOURCETABLE.WAREHOUSE,SOURCETABLE.BALANCE,SOURCETABLE.BOID,SOURCETABLE.WAREHOUSENUMBER);";

                        var dt1 = new SqlParameter("@dataTable2", SqlDbType.Structured);
                        dt1.Value = newDt;
                        dt1.TypeName = "dbo.TempType";
                        command.Parameters.Add(dt1);
                        connection.Open();
                        command.ExecuteNonQuery();
                        connection.Close();
                        // Dropping the type lets the next run's CREATE TYPE succeed; if the MERGE
                        // throws, this step is skipped and the type stays.
                        command.CommandText = "drop type TempType";
                        connection.Open();
                        command.ExecuteNonQuery();
                        connection.Close();
                    }
                }
                // Reached only after the drop succeeds.
                isWareHouseBalanceBusy = false;

            }
            catch (Exception th)
            {
                Console.WriteLine(th);
                // Because th is passed as an object, the object overload runs, which stores
                // "Error: SyncItemWares" and the exception's full text.
                SetError.NewError("SyncItemWares", th, th.Message);
                isWareHouseBalanceBusy = false;
            }


        }
    }
}
