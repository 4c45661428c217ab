using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using TalriRel.Connections;
using TalriRel.Functions;

namespace NSBackOfficeService
{
    /// <summary>Body { ID, UserName } of the WMS client's delete, cancel and skip calls.</summary>
    [DataContract]
    public class WmsIdUserRequest
    {
        [DataMember] public string ID { get; set; }
        [DataMember] public string UserName { get; set; }
    }

    /// <summary>
    /// What the WMS client's operations (the MobStoreManager.Wms*.cs files) share: reads of the mobile database
    /// answered as DataSet XML, saves of the DataSets the client sends as JSON text, and the browser searches.
    /// </summary>
    public partial class MobStoreManager
    {
        private static readonly CultureInfo WmsUs = CultureInfo.GetCultureInfo("en-US");
        private static readonly CultureInfo WmsGreek = CultureInfo.GetCultureInfo("el-GR");

        /// <summary>The set as XML with its schema, as the client reads it back with DataSet.ReadXml.</summary>
        private static string WmsXml(DataSet set)
        {
            using (var writer = new StringWriter())
            {
                set.WriteXml(writer, XmlWriteMode.WriteSchema);
                return writer.ToString();
            }
        }

        /// <summary>Runs a batch of SELECTs on the mobile database; the result tables take the names given, in order.</summary>
        private static DataSet WmsFill(string sql, string[] tableNames, IEnumerable<SqlParameter> parameters)
        {
            var set = new DataSet("NewDataSet");
            using (SqlConnection connection = new Connection().MobileConnection())
            using (var command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters.ToArray());
                using (var adapter = new SqlDataAdapter(command))
                    adapter.Fill(set);
            }
            for (int i = 0; i < set.Tables.Count && i < tableNames.Length; i++)
                set.Tables[i].TableName = tableNames[i];
            return set;
        }

        /// <summary>WmsFill as XML; null (logged under the route) when it fails.</summary>
        private static string WmsQuery(string route, string sql, string[] tableNames, params SqlParameter[] parameters)
        {
            try
            {
                return WmsXml(WmsFill(sql, tableNames, parameters));
            }
            catch (Exception ex)
            {
                SetLog.NewError(route, ex, ex.Message);
                return null;
            }
        }

        /// <summary>Runs the work in one transaction on the mobile database and commits it when the work returns.</summary>
        private static T WmsTransaction<T>(Func<SqlTransaction, T> work)
        {
            using (SqlConnection connection = new Connection().MobileConnection())
            {
                connection.Open();
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    T result = work(transaction);
                    transaction.Commit();
                    return result;
                }
            }
        }

        private static SqlCommand WmsCommand(SqlTransaction transaction, string sql, IEnumerable<SqlParameter> parameters)
        {
            var command = new SqlCommand(sql, transaction.Connection, transaction) { CommandTimeout = 600 };
            command.Parameters.AddRange(parameters.ToArray());
            return command;
        }

        private static object WmsScalar(SqlTransaction transaction, string sql, params SqlParameter[] parameters)
        {
            using (SqlCommand command = WmsCommand(transaction, sql, parameters))
                return command.ExecuteScalar();
        }

        private static int WmsExecute(SqlTransaction transaction, string sql, params SqlParameter[] parameters)
        {
            using (SqlCommand command = WmsCommand(transaction, sql, parameters))
                return command.ExecuteNonQuery();
        }

        private static DataTable WmsTable(SqlTransaction transaction, string sql, params SqlParameter[] parameters)
        {
            var table = new DataTable();
            using (SqlCommand command = WmsCommand(transaction, sql, parameters))
            using (var adapter = new SqlDataAdapter(command))
                adapter.Fill(table);
            return table;
        }

        private static SqlParameter WmsParam(string name, object value)
        {
            return new SqlParameter(name, WmsValue(value));
        }

        /// <summary>A cell or argument as a parameter value: empty text and null become NULL.</summary>
        private static object WmsValue(object value)
        {
            if (value == null || value == DBNull.Value) return DBNull.Value;
            return value is string text && text.Length == 0 ? DBNull.Value : value;
        }

        /// <summary>An ID the client left empty, or sent as 0 / -1 for a new record.</summary>
        private static bool WmsNoId(object value)
        {
            string text = value == null || value == DBNull.Value ? "" : Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
            return text.Length == 0 || (decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal number) && number <= 0);
        }

        /// <summary>The DataSet the client sent as JSON text (JsonConvert.SerializeObject of a DataSet).</summary>
        private static DataSet WmsDataSet(string json)
        {
            return string.IsNullOrWhiteSpace(json) ? new DataSet() : JsonConvert.DeserializeObject<DataSet>(json) ?? new DataSet();
        }

        /// <summary>
        /// The client's date text: its MM-dd-yyyy / MM/dd/yy forms (with an optional time), else a Greek or invariant
        /// date; empty gives NULL.
        /// </summary>
        private static object WmsDate(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return DBNull.Value;
            string[] formats = { "MM-dd-yyyy", "MM-dd-yyyy HH:mm:ss.fff", "MM-dd-yyyy HH:mm:ss", "MM/dd/yy", "MM/dd/yy HH:mm:ss", "MM/dd/yy HH:mm:ss.fff" };
            if (DateTime.TryParseExact(text.Trim(), formats, WmsUs, DateTimeStyles.None, out DateTime date)
                || DateTime.TryParse(text, WmsGreek, DateTimeStyles.None, out date)
                || DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return date;
            throw new FormatException("Not a date: " + text);
        }

        /// <summary>A comma-separated list of IDs as parameters @prefix0,@prefix1... (NULL for an empty list).</summary>
        private static string WmsInList(List<SqlParameter> parameters, string prefix, string ids)
        {
            var names = new List<string>();
            foreach (string id in (ids ?? "").Split(',').Select(x => x.Trim()).Where(x => x.Length > 0))
            {
                string name = "@" + prefix + names.Count;
                parameters.Add(new SqlParameter(name, long.TryParse(id, out long number) ? (object)number : id));
                names.Add(name);
            }
            return names.Count == 0 ? "NULL" : string.Join(",", names);
        }

        /// <summary>A value converted to the type of the table column it is written to.</summary>
        private static object WmsConvert(object value, Type type)
        {
            if (value == null || value == DBNull.Value) return DBNull.Value;
            if (type == typeof(string)) return Convert.ToString(value, CultureInfo.InvariantCulture);
            if (type.IsInstanceOfType(value)) return value;
            string text = Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
            if (text.Length == 0) return DBNull.Value;
            if (type == typeof(bool)) return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (type == typeof(DateTime)) return WmsDate(text);
            if (type == typeof(Guid)) return Guid.Parse(text);
            if (type.IsPrimitive || type == typeof(decimal))
                return Convert.ChangeType(decimal.Parse(text.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
            return value;
        }

        /// <summary>
        /// Writes one row the client sent into a mobile table: the row's columns that the table has are updated where
        /// the table holds its ID, else inserted (the table's identity, the client's own new ID, or a new one).
        /// Columns in <paramref name="fill"/> take that value where the row leaves them empty. Returns the row's ID.
        /// </summary>
        private static object WmsSaveRow(SqlTransaction transaction, string table, DataRow row, IDictionary<string, object> fill = null)
        {
            var schema = new DataTable();
            using (SqlCommand command = WmsCommand(transaction, "SELECT * FROM " + table + " WHERE 1=0", new SqlParameter[0]))
            using (var adapter = new SqlDataAdapter(command))
                adapter.FillSchema(schema, SchemaType.Source);
            DataColumn key = schema.Columns["ID"] ?? throw new InvalidOperationException(table + " has no ID column");
            fill = fill == null ? null : new Dictionary<string, object>(fill, StringComparer.OrdinalIgnoreCase);

            var values = new Dictionary<DataColumn, object>();
            foreach (DataColumn column in schema.Columns)
            {
                if (column == key || column.ReadOnly) continue;
                object value = row.Table.Columns.Contains(column.ColumnName) ? row[column.ColumnName] : null;
                if (fill != null && fill.TryGetValue(column.ColumnName, out object filled) && WmsNoId(value))
                    value = filled;
                else if (!row.Table.Columns.Contains(column.ColumnName))
                    continue;
                values[column] = WmsConvert(value, column.DataType);
            }
            var parameters = values.Select((v, i) => new SqlParameter("@p" + i, v.Value)).ToList();
            object id = row.Table.Columns.Contains("ID") ? row["ID"] : null;

            if (!WmsNoId(id))
            {
                id = WmsConvert(id, key.DataType);
                string set = string.Join(",", values.Keys.Select((c, i) => "[" + c.ColumnName + "]=@p" + i));
                if (set.Length == 0 && Convert.ToInt32(WmsScalar(transaction, "SELECT COUNT(*) FROM " + table + " WHERE ID=@ID", new SqlParameter("@ID", id))) > 0)
                    return id;
                if (set.Length > 0 && WmsExecute(transaction, "UPDATE " + table + " SET " + set + " WHERE ID=@ID", parameters.Concat(new[] { new SqlParameter("@ID", id) }).ToArray()) > 0)
                    return id;
                parameters = values.Select((v, i) => new SqlParameter("@p" + i, v.Value)).ToList();
            }
            var columns = values.Keys.Select((c, i) => new { Name = "[" + c.ColumnName + "]", Value = "@p" + i }).ToList();
            if (!key.AutoIncrement)
            {
                object newId = !WmsNoId(id) ? id
                    : key.DataType == typeof(Guid) ? Guid.NewGuid()
                    : key.DataType == typeof(string) ? (object)Guid.NewGuid().ToString()
                    : null;
                columns.Insert(0, new { Name = "[ID]", Value = newId == null ? "(SELECT ISNULL(MAX(ID),0)+1 FROM " + table + ")" : "@ID" });
                if (newId != null) parameters.Add(new SqlParameter("@ID", newId));
            }
            return WmsScalar(transaction, "INSERT INTO " + table + " (" + string.Join(",", columns.Select(c => c.Name)) + ") OUTPUT INSERTED.ID VALUES ("
                + string.Join(",", columns.Select(c => c.Value)) + ")", parameters.ToArray());
        }

        /// <summary>Saves every row of table i of the DataSet the client sent into tables[i]: 1, or 0 when it fails.</summary>
        private static int WmsSave(string route, string json, params string[] tables)
        {
            try
            {
                DataSet set = WmsDataSet(json);
                return WmsTransaction(transaction =>
                {
                    for (int i = 0; i < tables.Length && i < set.Tables.Count; i++)
                        foreach (DataRow row in set.Tables[i].Rows)
                            WmsSaveRow(transaction, tables[i], row);
                    return 1;
                });
            }
            catch (Exception ex)
            {
                SetLog.NewError(route, ex, ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// A browser search: the rows of the user's chosen view (BRW.QUERY, else the default query) whose ID the filter
        /// selects, and the user's saved layout of that view (BRWLAYOUT), as the clients' search screens read them.
        /// </summary>
        private static string WmsBrowse(string route, string brwid, string username, string defaultQuery, string idFilter, List<SqlParameter> parameters)
        {
            try
            {
                string query = defaultQuery;
                bool hasView = long.TryParse(brwid, out long viewId);
                if (hasView)
                {
                    DataSet view = WmsFill("SELECT QUERY FROM BRW WHERE ID=@ID", new[] { "BRW" }, new[] { new SqlParameter("@ID", viewId) });
                    if (view.Tables[0].Rows.Count > 0 && !string.IsNullOrWhiteSpace(view.Tables[0].Rows[0][0].ToString()))
                        query = view.Tables[0].Rows[0][0].ToString();
                }
                parameters.Add(new SqlParameter("@BRWID", hasView ? (object)viewId : DBNull.Value));
                parameters.Add(WmsParam("@USERNAME", username));
                return WmsXml(WmsFill("SELECT a.* FROM (" + query + ") a WHERE a.ID IN (" + idFilter + ") ORDER BY a.ID DESC;"
                    + "SELECT * FROM BRWLAYOUT WHERE BRWID=@BRWID AND Username=@USERNAME", new[] { route, "Layout" }, parameters));
            }
            catch (Exception ex)
            {
                SetLog.NewError(route, ex, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// A new WMS document (WDOC) of the type in the warehouse, numbered in the type's active series (WSED, WSER), not
        /// yet sent to the back office; returns its ID.
        /// </summary>
        private static object WmsNewDoc(SqlTransaction transaction, object wdotId, object warId, string notes, string user, string systemNotes, object pdocId)
        {
            object serId = WmsScalar(transaction, "SELECT TOP 1 WSERID FROM WSED WHERE WDOTID=@WDOTID AND ACTIVE=1", WmsParam("@WDOTID", wdotId));
            object number = serId == null ? null : WmsScalar(transaction, "UPDATE WSER SET NUMBER=ISNULL(NUMBER,0)+1 OUTPUT INSERTED.NUMBER WHERE ID=@ID", WmsParam("@ID", serId));
            return WmsScalar(transaction, "INSERT INTO WDOC (WDOTID, WARID, WSERID, WSERNUMBER, NOTES, SystemNotes, PDOCID, DELETED, SENT, STATUS, CreatedUsername, "
                + "isCancelRules, isInProgress, IsEpikairopoiimeno, CDATE) OUTPUT INSERTED.ID VALUES (@WDOTID, @WARID, @WSERID, @WSERNUMBER, @NOTES, @SystemNotes, @PDOCID, "
                + "0, 0, 0, @CreatedUsername, 0, 0, 0, GETDATE())",
                WmsParam("@WDOTID", wdotId), WmsParam("@WARID", warId), WmsParam("@WSERID", serId), WmsParam("@WSERNUMBER", number), WmsParam("@NOTES", notes),
                WmsParam("@SystemNotes", systemNotes), WmsParam("@PDOCID", pdocId), WmsParam("@CreatedUsername", user));
        }

        /// <summary>The item's record on the shelf (and pallet), made when missing; returns its ID.</summary>
        private static object WmsWsto(SqlTransaction transaction, object stoId, object shelfId, object palletId)
        {
            return WmsScalar(transaction, "SELECT TOP 1 ID FROM WSTO WHERE STOID=@STOID AND SHELFID=@SHELFID AND (PALLETID=@PALLETID OR (@PALLETID IS NULL AND PALLETID IS NULL))",
                    WmsParam("@STOID", stoId), WmsParam("@SHELFID", shelfId), WmsParam("@PALLETID", palletId))
                ?? WmsScalar(transaction, "INSERT INTO WSTO (STOID, SHELFID, PALLETID, ISDEFAULT) OUTPUT INSERTED.ID VALUES (@STOID, @SHELFID, @PALLETID, 0)",
                    WmsParam("@STOID", stoId), WmsParam("@SHELFID", shelfId), WmsParam("@PALLETID", palletId));
        }

        /// <summary>The stock lines of documents as the syncs' UpdateWST reads them.</summary>
        private static DataTable WmsStockLines()
        {
            var lines = new DataTable();
            foreach (string column in new[] { "WSTOID", "WSTOID2", "ITEMS", "LOTID", "SNID" })
                lines.Columns.Add(column);
            return lines;
        }

        /// <summary>Books document lines (their mobile LOTID/SNID as they are) into the stock of the shelves (WST) by the document type, as the syncs do.</summary>
        private static void WmsUpdateStock(DataTable lines, object warId, object wdotId)
        {
            if (lines.Rows.Count > 0)
                PylonSynchronisation.UpdateWST(lines, Convert.ToString(warId), Convert.ToString(wdotId));
        }

        /// <summary>The stock rows (WST) of the item/shelf records that the condition on wsto, shelf, war or sto selects.</summary>
        private static string WmsStockSql(string condition)
        {
            return "SELECT wsto.ID AS WSTOID, shelf.ID AS ShelfID, war.ID AS WarID, sto.ID AS stoID, sto.CODE AS 'Κωδικός Είδους', sto.NOTES AS 'Περιγραφή Είδους', "
                + "war.CODE AS 'Αποθήκη', shelf.CODE AS 'Ράφι', pallet.CODE AS PalletCode, lot.CODE AS 'Παρτίδα', sn.CODE AS 'S/N', "
                + "wst.ICREDIT AS 'Πίστωση', wst.IDEBIT AS 'Χρέωση', wst.IDEBIT - wst.ICREDIT AS 'Υπόλοιπο' "
                + "FROM WST wst INNER JOIN WSTO wsto ON wsto.ID = wst.WSTOID INNER JOIN SHELF shelf ON shelf.ID = wsto.SHELFID "
                + "INNER JOIN WAR war ON war.ID = shelf.WARID INNER JOIN STO sto ON sto.ID = wsto.STOID LEFT JOIN PALLET pallet ON pallet.ID = wsto.PALLETID "
                + "LEFT JOIN LOT lot ON lot.ID = wst.LOTID LEFT JOIN SerialNumber sn ON sn.ID = wst.SNID WHERE " + condition;
        }

        /// <summary>The history of a record: the document lines (WDOD) the filter selects, dated from/to.</summary>
        private static string WmsHistory(string route, string brwid, string username, string lineFilter, object id, string dateFrom, string dateTo)
        {
            const string history = "SELECT wdod.ID, wdoc.ID AS WDOCID, wdoc.CDATE AS 'Ημερομηνία', wdot.CODE AS 'Κωδικός Παραστατικού', wdot.NOTES AS 'Παραστατικό', "
                + "wdoc.WSERNUMBER AS 'Αριθμός', sto.CODE AS 'Κωδικός Είδους', sto.NOTES AS 'Περιγραφή Είδους', shelf.CODE AS 'Ράφι', shelf2.CODE AS 'Ράφι 2', "
                + "lot.CODE AS 'Παρτίδα', sn.CODE AS 'S/N', wdod.ITEMS AS 'Ποσότητα', wdod.PITEMS AS 'Ποσότητα Συλλογής', wdoc.CreatedUsername AS 'Χρήστης' "
                + "FROM WDOD wdod INNER JOIN WDOC wdoc ON wdoc.ID = wdod.WDOCID LEFT JOIN WDOT wdot ON wdot.ID = wdoc.WDOTID LEFT JOIN STO sto ON sto.ID = wdod.STOID "
                + "LEFT JOIN WSTO wsto ON wsto.ID = wdod.WSTOID LEFT JOIN SHELF shelf ON shelf.ID = wsto.SHELFID LEFT JOIN WSTO wsto2 ON wsto2.ID = wdod.WSTOID2 "
                + "LEFT JOIN SHELF shelf2 ON shelf2.ID = wsto2.SHELFID LEFT JOIN LOT lot ON lot.ID = wdod.LOTID LEFT JOIN SerialNumber sn ON sn.ID = wdod.SNID "
                + "WHERE wdoc.DELETED = 0 AND wdod.DELETED = 0";
            try
            {
                var parameters = new List<SqlParameter> { WmsParam("@ID", id), new SqlParameter("@DateFrom", WmsDate(dateFrom)), new SqlParameter("@DateTo", WmsDate(dateTo)) };
                return WmsBrowse(route, brwid, username, history, "SELECT wdod.ID FROM WDOD wdod INNER JOIN WDOC wdoc ON wdoc.ID = wdod.WDOCID "
                    + "WHERE wdoc.DELETED = 0 AND wdod.DELETED = 0 AND (@DateFrom IS NULL OR wdoc.CDATE >= @DateFrom) AND (@DateTo IS NULL OR wdoc.CDATE <= @DateTo) AND "
                    + lineFilter, parameters);
            }
            catch (Exception ex)
            {
                SetLog.NewError(route, ex, ex.Message);
                return null;
            }
        }
    }
}
