using DevExpress.Xpf.Grid;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Linq;

namespace AlnoRexWMS.VGrid
{
    /// <summary>
    /// A grid turned on its side: every field of the records is a row (Rows holds one
    /// VerticalRowData per field, by RowName) and every record a column, the first column
    /// naming the field. Removing a row from Rows hides that field.
    /// </summary>
    public class VerticalGridControl : GridControl
    {
        private object records;
        private bool filling;

        public VerticalRowCollection Rows { get; } = new VerticalRowCollection();

        public VerticalGridControl()
        {
            AutoGenerateColumns = AutoGenerateColumnsMode.RemoveOld;
            Rows.CollectionChanged += (s, e) => { if (!filling) ShowRows(); };
        }

        /// <summary>
        /// The records (a DataTable, DataView or list of objects); their fields become the rows.
        /// </summary>
        public new object ItemsSource
        {
            get => records;
            set
            {
                records = value;
                filling = true;
                Rows.Clear();
                foreach (string name in FieldNames(value)) Rows.Add(VerticalRowData.FromProperty(name));
                filling = false;
                ShowRows();
            }
        }

        private static string[] FieldNames(object source)
        {
            if (source is DataTable table) return table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
            if (source is DataView view) return view.Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();
            object first = (source as IEnumerable)?.Cast<object>().FirstOrDefault();
            return first == null ? new string[0] : TypeDescriptor.GetProperties(first).Cast<PropertyDescriptor>().Select(p => p.Name).ToArray();
        }

        private static object FieldValue(object record, string name)
        {
            if (record is DataRow row) return row.Table.Columns.Contains(name) ? row[name] : null;
            if (record is DataRowView rowView) return rowView.Row.Table.Columns.Contains(name) ? rowView[name] : null;
            return TypeDescriptor.GetProperties(record)[name]?.GetValue(record);
        }

        /// <summary>
        /// Shows the rows of Rows with one column per record.
        /// </summary>
        private void ShowRows()
        {
            IEnumerable source = records is DataTable table ? table.Rows : records as IEnumerable;
            object[] list = source?.Cast<object>().ToArray() ?? new object[0];
            DataTable shown = new DataTable();
            shown.Columns.Add("RowName");
            for (int i = 0; i < list.Length; i++) shown.Columns.Add((i + 1).ToString());
            foreach (VerticalRowData rowData in Rows)
            {
                object[] values = new object[list.Length + 1];
                values[0] = rowData.RowName;
                for (int i = 0; i < list.Length; i++) values[i + 1] = FieldValue(list[i], rowData.RowName) ?? DBNull.Value;
                shown.Rows.Add(values);
            }
            base.ItemsSource = shown;
        }
    }
}
