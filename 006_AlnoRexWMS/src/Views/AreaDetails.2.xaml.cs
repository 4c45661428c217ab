/*
 * Loads one area's details through RestRequests into a DataSet and binds its tables to three
 * grids: the area's warehouses, its shelves grouped by warehouse, and stock balances per shelf. A
 * second table of all shelves feeds the shelf combo editor, narrowed to the warehouse of the row
 * being edited. Set runs from the constructor and from the refresh button. Because it is async
 * void, the constructor moves on at its first await. Double-clicking a row opens a details tab in
 * the parent window, or selects the open tab whose title matches. hideZeroBalance tracks whether
 * the zero-balance filter is on.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Windows;
using DevExpress.Utils;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;

namespace AlnoRexWMS.Views
{
    /// Interaction logic for AreaDetails.xaml
    public partial class AreaDetails
    {
        /// <summary>
        /// Identifies the area sent to GetAreaDetails and passed on to the insert and print
        /// dialogs.
        /// </summary>
        public string AreaID;
        /// <summary>
        /// Rebuilt on each Set; the grids bind to its "AreaDetails", "Wars", "Shelves" and "WST"
        /// tables.
        /// </summary>
        private DataSet dsAreaDetails;
        private DataSet dsViews;
        private RestRequests request;
        /// <summary>
        /// Supplies the current user, the Tabs collection and the tbcMain tab control used by the
        /// double-click handlers.
        /// </summary>
        private MainWindow parentWindow;
        /// <summary>
        /// True while the stock grid shows only rows whose balance column is nonzero; the toggle
        /// handler flips it together with the filter.
        /// </summary>
        public bool hideZeroBalance;

        public class AlternativeCodes
        {
            public string AlternativeCode { get; set; }
            public string Quantity { get; set; }
        }
        public class WarehouseBalance
        {
            public string Warehouse { get; set; }
            public string Balance { get; set; }
        }
        /// <summary>
        /// Public so that XAML bindings, which resolve against this page through DataContext, can
        /// reach it.
        /// </summary>
        public virtual DataTable Shelves { get; set; }
        public AreaDetails(string areaID, MainWindow parentWindow)
        {
            AreaID = areaID;
            this.parentWindow = parentWindow;
            request = new RestRequests();
            InitializeComponent();
            this.DataContext = this;
            // Matches the nonzero filter that Set applies to the stock grid.
            hideZeroBalance = true;
            Set();
            ApplyUserPrevilages();
        }

        /// <summary>
        /// Fills the header fields and the three grids from one GetAreaDetails call. Any failure,
        /// from the requests to a missing row or column, ends in the catch and shows an error box.
        /// The grids then keep whatever they were bound to before.
        /// </summary>
        public async void Set()
        {
            try
            {
                // The wait cursor stays on across both awaits and is released when the block ends
                // or throws.
                using (new WaitCursor())
                {
                    dsAreaDetails = new DataSet();
                    // Shelves is reloaded with every shelf (ID, code as Description, WARID) on every
                    // load. The shelf combo in TableView_ShownEditor filters from this table, not
                    // from the grid's "Shelves" table.
                    Shelves = (await request.FillMobileCombobox("ID, CODE AS Description, WARID", "SHELF ORDER BY CODE")).Tables[0];
                    dsAreaDetails = await request.GetAreaDetails(AreaID);
                    // Reads the first row only; an empty AreaDetails table throws here and goes to
                    // the message box.
                    teCode.Text = dsAreaDetails.Tables["AreaDetails"].Rows[0]["CODE"].ToString();
                    teDescr.Text = dsAreaDetails.Tables["AreaDetails"].Rows[0]["DESCRIPTION"].ToString();
                    // Boolean.Parse accepts only "True" or "False" in any letter case, so any
                    // other stored value, such as "1", throws a FormatException.
                    ceActive.IsChecked = Boolean.Parse(dsAreaDetails.Tables["AreaDetails"].Rows[0]["ACTIVE"].ToString());

                    gcWars.ItemsSource = dsAreaDetails.Tables["Wars"];
                    foreach (var item in grvWarRows.VisibleColumns)
                    {
                        item.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
                        // Hides every column whose caption contains the capital letters "ID"
                        // anywhere, so a caption like "WarID" is hidden too.
                        if (item.HeaderCaption.ToString().Contains("ID")) item.Visible = false;
                    }
                    gcAreaShelves.ItemsSource = dsAreaDetails.Tables["Shelves"];
                    foreach (var item in grvAreaShelvesRows.VisibleColumns)
                    {
                        item.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
                        if (item.HeaderCaption.ToString().Contains("ID")) item.Visible = false;
                    }
                    // Groups the shelf grid by the warehouse column without keeping any previous
                    // grouping.
                    gcAreaShelves.GroupBy("Αποθήκη", false);

                    gcWMS.ItemsSource = dsAreaDetails.Tables["WST"];
                    // These named columns must exist in the WST table, or the lookup yields null
                    // and the next line throws.
                    gcWMS.Columns["ShelfID"].Visible = false;
                    gcWMS.Columns["WSTOID"].Visible = false;
                    gcWMS.Columns["stoID"].Visible = false;

                    // Shows only rows whose balance column is not zero, which hideZeroBalance
                    // records as true.
                    gcWMS.FilterString = "([Υπόλοιπο] <> 0)";
                    foreach (var item in grvWMSRows.VisibleColumns)
                    {
                        item.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
                    }

                    grvWarRows.BestFitColumns();
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }
        public void ApplyUserPrevilages()
        {
            if (parentWindow.currentUser.usertype.Description == "User")
            {

            }
        }
        /// <summary>
        /// Runs when a cell editor opens. For the ShelfID column it replaces the combo's items with
        /// the shelves whose WARID equals the focused row's WarID. For example, a row with WarID 3
        /// offers only shelves with WARID "3". Errors are only written to the console.
        /// </summary>
        private void TableView_ShownEditor(object sender, EditorEventArgs e)
        {
            try
            {
                var view = (TableView)sender;
                var fieldName = DataControlBase.CurrentColumnProperty.Name;
                if (view.FocusedColumn.FieldName == "ShelfID")
                {
                    var editor = (ComboBoxEdit)view.ActiveEditor;
                    var selectedRow = view.FocusedRow as DataRowView;
                    // Compares both sides as strings, so numeric and text keys match when their
                    // text is the same.
                    var specifiedRows = Shelves.AsEnumerable().Where(x => x["WARID"].ToString() == selectedRow["WarID"].ToString());
                    // CopyToDataTable throws when no shelf matches. The catch then leaves the
                    // combo with the items it had before.
                    var specifiedDataTable = specifiedRows.CopyToDataTable();
                    editor.ItemsSource = specifiedDataTable.AsDataView();
                    editor.DisplayMember = "Description";
                    editor.ValueMember = "ID";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Best-fits each visible column after a binding pushes a new value, so widths follow the
        /// changed content.
        /// </summary>
        private void TableView_SourceUpdated(object sender, DataTransferEventArgs e)
        {
            if (sender is TableView view)
            {
                foreach (GridColumn column in view.VisibleColumns)
                {
                    view.BestFitColumn(column);
                }
            }

        }
        private async void BtnDeleteWar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (gcWars.SelectedItem is DataRowView selectedWar)
                {
                    string WarID = selectedWar["ID"].ToString();
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }
        /// <summary>
        /// ShowDialog blocks until the add-warehouse window closes; that window receives this page
        /// as well as the area ID.
        /// </summary>
        private void BtnInsertWar_Click(object sender, RoutedEventArgs e)
        {
            AddWarehouseToArea addWarehouse = new AddWarehouseToArea(AreaID, this);
            addWarehouse.ShowDialog();
        }
        /// <summary>
        /// Opens a print preview of the stock grid, owned by the parent window, from which it can
        /// be exported.
        /// </summary>
        private void Export_WMSClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                grvWMSRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Toggles the stock grid filter. The button text and glyph always describe the next
        /// action, not the current state. Example: with hideZeroBalance true, the filter is cleared
        /// and all rows show. The button then offers hiding zero stock, and the flag becomes false.
        /// </summary>
        private async void ShowHideZeroValues_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataRowView row = gcWMS.SelectedItem as DataRowView;
                if (hideZeroBalance)
                {
                    gcWMS.FilterString = "";
                    btnShowHideZeroValues.Content = "Απόκρυψη Μηδενικών Αποθεμάτων";
                    var hideImageSource = btnShowHideZeroValues.Glyph;
                    btnShowHideZeroValues.Glyph = DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(DXImageHelper.GetImageUri("SvgImages\\XAF\\State_ItemVisibility_Hide.svg"), null, null, null, null, null, true, true);
                    hideZeroBalance = false;
                }
                else
                {
                    gcWMS.FilterString = "([Υπόλοιπο] <> 0)";
                    btnShowHideZeroValues.Content = "Εμφάνιση Μηδενικών Αποθεμάτων";
                    btnShowHideZeroValues.Glyph = DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(DXImageHelper.GetImageUri("SvgImages\\XAF\\State_ItemVisibility_Show.svg"), null, null, null, null, null, true, true);
                    hideZeroBalance = true;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("ShowHideZeroValues_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Reloads everything from the server, replacing the DataSet and rebinding all grids.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }
        private void PrintClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the label print window for this area as a modal dialog.
                PrintWindow printWindow = new PrintWindow("Labels", AreaID);
                printWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens a ShelfDetails tab for the double-clicked shelf. The title "Ράφι:" plus the shelf
        /// ID acts as the key, so a second double-click selects the existing tab instead of adding
        /// a duplicate. With no selected row, the indexer throws and the error is shown.
        /// </summary>
        private void GrvShelfRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                DataRowView shelf = gcAreaShelves.SelectedItem as DataRowView;
                // The new tab model, and its ShelfDetails view, are built before the search and
                // are discarded if a matching tab is found.
                TabModel tabModel = new TabModel("Ράφι:" + shelf["ID"].ToString(), DefaultBoolean.True, new ShelfDetails(shelf["ID"].ToString(), parentWindow), "0");
                bool found = false;
                foreach (TabModel tab in parentWindow.Tabs)
                {
                    if (tab.Title == "Ράφι:" + shelf["ID"].ToString())
                    {
                        tabModel = tab;
                        found = true;
                        break;
                    }
                }
                if (found == true)
                {
                    // Updating both the tab control and CurrentTab keeps the parent window's
                    // selection in step.
                    parentWindow.tbcMain.SelectedItem = tabModel;
                    parentWindow.CurrentTab = tabModel;
                }
                else
                {
                    parentWindow.Tabs.Add(tabModel);
                    parentWindow.tbcMain.SelectedItem = tabModel;
                    parentWindow.CurrentTab = tabModel;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("NewShelfClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }
        /// <summary>
        /// Same find-or-add pattern for stock items, keyed on "Είδος:" plus the stoID of the
        /// selected row in the stock grid.
        /// </summary>
        private void GrvWMSRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                DataRowView stock = gcWMS.SelectedItem as DataRowView;
                TabModel tabModel = new TabModel("Είδος:" + stock["stoID"].ToString(), DefaultBoolean.True, new ItemsDetails(stock["stoID"].ToString(), parentWindow), "0");
                bool found = false;
                foreach (TabModel tab in parentWindow.Tabs)
                {
                    if (tab.Title == "Είδος:" + stock["stoID"].ToString())
                    {
                        tabModel = tab;
                        found = true;
                        break;
                    }
                }
                if (found == true)
                {
                    parentWindow.tbcMain.SelectedItem = tabModel;
                    parentWindow.CurrentTab = tabModel;
                }
                else
                {
                    parentWindow.Tabs.Add(tabModel);
                    parentWindow.tbcMain.SelectedItem = tabModel;
                    parentWindow.CurrentTab = tabModel;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("GrvWMSRows_MouseDoubleClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }
        /// <summary>
        /// Opens the popup on the first mouse press, so one click shows the list instead of only
        /// focusing the editor.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is ComboBoxEdit comboBox) comboBox.IsPopupOpen = true;
        }

        /// <summary>
        /// Opens or selects a WarehouseDetails tab keyed on "Αποθήκη:" plus the warehouse ID,
        /// reading the ID through the underlying DataRow.
        /// </summary>
        private void grvWarRows_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                DataRowView warehouse = gcWars.SelectedItem as DataRowView;
                string warID = warehouse.Row["ID"].ToString();
                TabModel tabModel = new TabModel("Αποθήκη:" + warID, DefaultBoolean.True, new WarehouseDetails(warID, parentWindow), "0");
                bool found = false;
                foreach (TabModel tab in parentWindow.Tabs)
                {
                    if (tab.Title == "Αποθήκη:" + warID)
                    {
                        tabModel = tab;
                        found = true;
                        break;
                    }
                }
                if (found == true)
                {
                    parentWindow.tbcMain.SelectedItem = tabModel;
                }
                else
                {
                    parentWindow.Tabs.Add(tabModel);
                    parentWindow.tbcMain.SelectedItem = tabModel;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("grvWarRows_RowDoubleClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }
    }
}
