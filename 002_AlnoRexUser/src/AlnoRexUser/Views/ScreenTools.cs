using AlnoRexUser.Entities;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace AlnoRexUser.Views
{
    /// <summary>
    /// The steps the browser and document screens share: the list of saved views of a browser
    /// module, showing a result set in a grid, and opening a screen in its own main-window tab.
    /// </summary>
    public static class ScreenTools
    {
        /// <summary>
        /// Fills cbViews with the active views (BRW) of one browser module (BRM): all of them for
        /// the administrators, otherwise only those given to the user (BRWToUser).
        /// </summary>
        public static async Task LoadViews(RestRequests request, ComboBoxEdit cbViews, MainWindow parentWindow, string module, string lastView = null)
        {
            DataSet dsViews;
            if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin")
                dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.Module='" + module + "'");
            else
                dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.Module='" + module + "' and a.active=1 and a.username='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");
            if (dsViews != null)
            {
                cbViews.ItemsSource = dsViews.Tables[0];
                cbViews.ValueMember = "ID";
                cbViews.DisplayMember = "Description";
            }
            if (!string.IsNullOrEmpty(lastView)) cbViews.EditValue = long.Parse(lastView);
        }

        public static string ViewID(ComboBoxEdit cbViews)
        {
            return cbViews.EditValue == null ? "" : cbViews.EditValue.ToString();
        }

        /// <summary>
        /// Shows the first table of a result in the grid, hides the ID columns, formats the dates
        /// and restores the view's saved layout when the result carries one (second table).
        /// </summary>
        public static void ShowResult(GridControl grid, TableView view, DataSet ds)
        {
            grid.ItemsSource = ds.Tables[0];
            for (int i = 0; i < grid.Columns.Count; i++)
            {
                if (grid.Columns[i].HeaderCaption.ToString().Contains("ID")) grid.Columns[i].Visible = false;
                if (grid.Columns[i].FieldType.ToString() == "System.DateTime")
                    grid.Columns[i].EditSettings = new TextEditSettings { DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}" };
            }
            view.BestFitColumns();

            if (ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0 && ds.Tables[1].Columns.Contains("Layout"))
            {
                MemoryStream stream = new MemoryStream();
                StreamWriter writer = new StreamWriter(stream);
                writer.Write(ds.Tables[1].Rows[0]["Layout"].ToString());
                writer.Flush();
                stream.Position = 0;
                grid.RestoreLayoutFromStream(stream);
            }
        }

        /// <summary>
        /// Selects the tab with this title, or adds a new one with the screen that create makes.
        /// </summary>
        public static void OpenTab(MainWindow parentWindow, string title, Func<UserControl> create, string type = "1")
        {
            foreach (TabModel tab in parentWindow.Tabs)
            {
                if (tab.Title == title)
                {
                    parentWindow.tbcMain.SelectedItem = tab;
                    parentWindow.CurrentTab = tab;
                    return;
                }
            }
            TabModel newTab = new TabModel(title, DevExpress.Utils.DefaultBoolean.True, create(), type);
            parentWindow.Tabs.Add(newTab);
            parentWindow.tbcMain.SelectedItem = newTab;
            parentWindow.CurrentTab = newTab;
        }

        /// <summary>
        /// The text of a column of row, or "" when the row is missing or has no such column.
        /// </summary>
        public static string Text(DataRow row, params string[] columns)
        {
            if (row == null) return "";
            foreach (string column in columns)
                if (row.Table.Columns.Contains(column)) return row[column]?.ToString() ?? "";
            return "";
        }

        public static float Number(DataRow row, params string[] columns)
        {
            float value;
            return float.TryParse(Text(row, columns), out value) ? value : 0;
        }
    
        /// <summary>
        /// Binds a combo box to the first table of a lookup result: the value is the ID column,
        /// the text the first other column.
        /// </summary>
        public static void Fill(ComboBoxEdit combo, DataSet ds)
        {
            if (ds == null || ds.Tables.Count == 0) return;
            DataTable table = ds.Tables[0];
            combo.ItemsSource = table;
            combo.ValueMember = "ID";
            combo.DisplayMember = table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).FirstOrDefault(n => n.ToUpper() != "ID") ?? "ID";
        }

        public static string Value(ComboBoxEdit combo)
        {
            return combo.EditValue == null ? "" : combo.EditValue.ToString();
        }

        /// <summary>
        /// The document lines of a lines result (GetInvoiceLines, GetSummaryReportLines): MBID is
        /// the stored line's ID, ID the item's.
        /// </summary>
        public static ObservableCollection<Item> ReadLines(DataSet ds)
        {
            ObservableCollection<Item> lines = new ObservableCollection<Item>();
            if (ds == null || ds.Tables.Count == 0) return lines;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                lines.Add(new Item
                {
                    MBID = Text(row, "ID"),
                    ID = Text(row, "STOID"),
                    Code = Text(row, "CODE", "STOCODE", "Κωδικός"),
                    Description = Text(row, "DESCRIPTION", "NOTES", "STONOTES", "Περιγραφή"),
                    Quantity = Number(row, "ITEMS", "QUANTITY", "Ποσότητα"),
                    QuantityB = Number(row, "ITEMSB"),
                    Price = Number(row, "PRICE", "Τιμή"),
                    Discount = Number(row, "DISC", "DISCOUNT"),
                    DiscountA = Number(row, "DISCOUNT_A"),
                    LotID = Text(row, "LOTID"),
                    LotCode = Text(row, "LOTCODE"),
                    Active = true
                });
            }
            return lines;
        }

        /// <summary>
        /// Adds the items chosen in SearchItems (mode 2: every chosen row) as new lines of one
        /// piece each; an item already on the document is not added twice.
        /// </summary>
        public static void AddItems(ObservableCollection<Item> lines, ObservableCollection<DataRowView> rows, int mode)
        {
            foreach (DataRowView row in rows)
            {
                string stoID = row["ID"].ToString();
                if (lines.Any(x => x.ID == stoID)) continue;
                lines.Add(new Item
                {
                    ID = stoID,
                    Code = Text(row.Row, "Κωδικός", "CODE"),
                    Description = Text(row.Row, "Περιγραφή", "DESCRIPTION"),
                    Quantity = 1,
                    Price = Number(row.Row, "Τιμή", "PRICE"),
                    Active = true
                });
                if (mode == 1) break;
            }
        }

        /// <summary>
        /// Puts the lot chosen in SearchLot on a line.
        /// </summary>
        public static void SetLot(Item line, ObservableCollection<DataRowView> rows)
        {
            if (line == null || rows.Count == 0 || rows[0] == null) return;
            line.LotID = rows[0]["ID"].ToString();
            line.LotCode = Text(rows[0].Row, "Κωδικός", "CODE");
            line.isLotTracking = true;
        }
    }
}
