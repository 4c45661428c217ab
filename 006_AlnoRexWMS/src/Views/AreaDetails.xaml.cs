/*
 * Shows and edits one storage area. Its header fields, warehouses, shelves and stock rows are
 * loaded through the request helper into one DataSet, bound to DevExpress grids, and header edits
 * are saved back. The same DataSet feeds a plan drawn on WarehouseCanvas, where a pattern string
 * of W, D, S, F and P letters cuts each shelf code into warehouse, aisle, rack, floor and
 * position, and nested Borders are built for each group. Clicking a shelf box lists its stock, a
 * text search paints matching boxes red, and wheel, buttons and drag pan and zoom the plan through
 * a shared scale transform. Double-clicks on rows or boxes open a tab in the parent window, or
 * reselect an existing one matched by title, and Set must have loaded dsAreaDetails before the
 * plan, search or shelf click can work.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Windows;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Bars;
using Brushes = System.Windows.Media.Brushes;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using System.Net.Http.Headers;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for AreaDetails.xaml
    /// </summary>
    public partial class AreaDetails : UserControl
    {
        /// <summary>
        /// Key of the area shown; it is passed to the load, save, print and add-warehouse calls.
        /// </summary>
        public string AreaID;
        /// <summary>
        /// Holds the tables "AreaDetails", "Wars", "Shelves" and "WST" from the last load; Set
        /// replaces it, and the plan, search and shelf-click handlers all read from it, so they see
        /// whatever the most recent Set returned.
        /// </summary>
        DataSet dsAreaDetails;
        DataSet dsViews;
        /// <summary>
        /// Every shelf with its warehouse in WARID, loaded by Set and narrowed to one warehouse
        /// each time the shelf editor opens in a grid.
        /// </summary>
        public virtual DataTable Shelves { get; set; }

        RestRequests request;
        MainWindow parentWindow;
        /// <summary>
        /// True while the stock grid hides zero-balance rows; the toggle button flips it together
        /// with its caption and icon.
        /// </summary>
        public bool hideZeroBalance;

        public AreaDetails(string areaID, MainWindow parentWindow)
        {
            AreaID = areaID;
            this.parentWindow = parentWindow;

            request = new RestRequests();

            // Named controls exist only after InitializeComponent, and DataContext is set to this
            // so XAML bindings resolve against this control's members.
            InitializeComponent();
            this.DataContext = this;

            hideZeroBalance = true;

            // Passing true as handledEventsToo lets Ctrl+wheel zooming run even when a child
            // control has already handled the wheel event.
            WarehouseScrollViewer.AddHandler(UIElement.PreviewMouseWheelEvent,
            new MouseWheelEventHandler(ScrollViewer_PreviewMouseWheel), true);

            // Set is async void and is not awaited, so the constructor returns and
            // ApplyUserPrevilages runs while the data is still loading.
            Set();
            ApplyUserPrevilages();
        }
        /// <summary>
        /// Reloads everything from the request helper and rebinds the grids; the WaitCursor stays
        /// until the last await inside the using has completed. Any failure, such as an area with
        /// no row in "AreaDetails" or a missing table or column, is caught and shown, leaving the
        /// controls filled only as far as the code got.
        /// </summary>
        public async void Set()
        {
            try
            {
                using (new WaitCursor())
                {
                    dsAreaDetails = new DataSet();
                    // Shelves is filled before the area itself so the shelf combo editor has its
                    // full list to filter.
                    Shelves = (await request.FillMobileCombobox("ID, CODE AS Description, WARID", "SHELF ORDER BY CODE")).Tables[0];

                    dsAreaDetails = await request.GetAreaDetails(AreaID);

                    // Header fields come from row 0 only; an empty "AreaDetails" table throws here
                    // and the catch reports it.
                    teCode.Text = dsAreaDetails.Tables["AreaDetails"].Rows[0]["CODE"].ToString();
                    teDescr.Text = dsAreaDetails.Tables["AreaDetails"].Rows[0]["DESCRIPTION"].ToString();
                    // bool.Parse accepts only "True" or "False" (any case, surrounding spaces
                    // allowed), so a stored ACTIVE in another form throws and lands in the catch.
                    ceActive.IsChecked = bool.Parse(dsAreaDetails.Tables["AreaDetails"].Rows[0]["ACTIVE"].ToString());
                    teShelfPattern.Text = dsAreaDetails.Tables["AreaDetails"].Rows[0]["ShelfPattern"].ToString();
                    // txtPattern starts with the same pattern, because rotation and redraw read
                    // it; the user can then edit it separately from teShelfPattern.
                    txtPattern.Text = dsAreaDetails.Tables["AreaDetails"].Rows[0]["ShelfPattern"].ToString();

                    // The warehouse grid is bound straight to the DataSet table, so it shows the
                    // rows of the latest load.
                    gcWars.ItemsSource = dsAreaDetails.Tables["Wars"];
                    foreach (GridColumn column in grvWarRows.VisibleColumns)
                    {
                        column.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
                        // Any column whose caption contains "ID" anywhere is hidden, e.g. "WarID"
                        // as well as "ID".
                        if (column.HeaderCaption.ToString().Contains("ID")) column.Visible = false;
                    }

                    gcAreaShelves.ItemsSource = dsAreaDetails.Tables["Shelves"];
                    foreach (GridColumn column in grvAreaShelvesRows.VisibleColumns)
                    {
                        column.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
                        if (column.HeaderCaption.ToString().Contains("ID")) column.Visible = false;
                    }

                    // Groups the shelf grid by the "Αποθήκη" column, which must exist in the
                    // "Shelves" table.
                    gcAreaShelves.GroupBy("Αποθήκη", false);

                    gcWMS.ItemsSource = dsAreaDetails.Tables["WST"];
                    // These three key columns are hidden by name, so the "WST" table must contain
                    // all of them.
                    gcWMS.Columns["ShelfID"].Visible = false;
                    gcWMS.Columns["WSTOID"].Visible = false;
                    gcWMS.Columns["stoID"].Visible = false;

                    // Rows with a zero "Υπόλοιπο" are hidden on every load, matching the initial
                    // hideZeroBalance of true.
                    gcWMS.FilterString = "([Υπόλοιπο] <> 0)";

                    foreach (GridColumn column in grvWMSRows.VisibleColumns)
                    {
                        column.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
                    }

                    grvWarRows.BestFitColumns();

                    // The plan is drawn only when the area has a pattern; otherwise the canvas
                    // keeps whatever it already shows.
                    if (!string.IsNullOrEmpty(teShelfPattern.Text))
                        doKatopsi(teShelfPattern.Text);
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Plan layout: 0 stacks aisles vertically and places warehouses left to right; 1, the
        /// default, lays aisles side by side and stacks warehouses top to bottom.
        /// </summary>
        private int orientation = 1;
        public void ApplyUserPrevilages()
        {
            if (parentWindow.currentUser.usertype.Description == "User")
            {
            }
        }
        /// <summary>
        /// When the editor of the "ShelfID" column opens, the combo is refilled with only the
        /// shelves whose WARID equals the focused row's WarID. CopyToDataTable throws when no shelf
        /// matches; that is caught and written to the console, and the combo keeps whatever items
        /// it had.
        /// </summary>
        private void TableView_ShownEditor(object sender, EditorEventArgs e)
        {
            try
            {
                TableView tw = (TableView)sender;
                string fieldName = GridControl.CurrentColumnProperty.Name;
                if (tw.FocusedColumn.FieldName == "ShelfID")
                {
                    ComboBoxEdit cmbBox = (ComboBoxEdit)tw.ActiveEditor;
                    DataRowView selectedRow = tw.FocusedRow as DataRowView;
                    DataTable filteredTable = Shelves.AsEnumerable()
                    .Where(x => x["WARID"].ToString() == selectedRow["WarID"].ToString())
                    .CopyToDataTable();

                    cmbBox.ItemsSource = filteredTable.AsDataView();
                    cmbBox.DisplayMember = "Description";
                    cmbBox.ValueMember = "ID";
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        /// <summary>
        /// Best-fits every visible column after a binding pushes a value back to its source, so the
        /// widths follow the edited content.
        /// </summary>
        private void TableView_SourceUpdated(object sender, DataTransferEventArgs e)
        {        
            TableView tv = sender as TableView;
            if (tv != null)
            {
                foreach (var column in tv.VisibleColumns)
                {
                    tv.BestFitColumn(column);
                }
            }
        }
        public class WarehouseBalance
        {
            public string Warehouse { get; set; }
            public string Balance { get; set; }
        }
        public class AlternativeCodes
        {
            public string AlternativeCode { get; set; }
            public string Quantity { get; set; }
        }
        private async void BtnDeleteWar_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataRowView selectedWar = gcWars.SelectedItem as DataRowView;

                if (selectedWar != null)
                {
                    string WarID = selectedWar["ID"].ToString();
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the add-warehouse dialog modally for this area and hands it this control as well.
        /// </summary>
        private void BtnInsertWar_Click(object sender, RoutedEventArgs e)
        {
            AddWarehouseToArea addWarehouseToArea = new AddWarehouseToArea(AreaID, this);
            addWarehouseToArea.ShowDialog();
        }
        private void Export_WMSClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // Print preview of the stock grid, with the main window as owner.
                grvWMSRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Flips between hiding and showing zero-balance rows. Clearing FilterString shows every
        /// row, and restoring "([Υπόλοιπο] &lt;&gt; 0)" hides the zeros again. The caption and icon
        /// always name the action the next click will perform, while hideZeroBalance records the
        /// current state.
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
                    var pastImage = btnShowHideZeroValues.Glyph;
                    btnShowHideZeroValues.Glyph = WpfSvgRenderer.CreateImageSource(DXImageHelper.GetImageUri("SvgImages\\XAF\\State_ItemVisibility_Hide.svg"), null, null, null, null, null, true, true);

                    hideZeroBalance = false;
                }
                else
                {
                    gcWMS.FilterString = "([Υπόλοιπο] <> 0)";

                    btnShowHideZeroValues.Content = "Εμφάνιση Μηδενικών Αποθεμάτων";
                    btnShowHideZeroValues.Glyph = WpfSvgRenderer.CreateImageSource(DXImageHelper.GetImageUri("SvgImages\\XAF\\State_ItemVisibility_Show.svg"), null, null, null, null, null, true, true);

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
        /// Reloads from the service; Set also reapplies the zero-balance filter on the stock grid.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }
        private void PrintClick(object sender, RoutedEventArgs e)
        {
            try
            { 
                // Opens the print window with the "Areas" kind and this area's id.
                PrintWindow print = new PrintWindow("Areas", AreaID);
                print.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens a ShelfDetails tab for the selected shelf, or reselects it if one already exists.
        /// Tabs are matched by title, "Ράφι:" plus the shelf ID, which is the same title the plan's
        /// double-click builds, so both routes reach the same tab. With no selection the indexer
        /// throws and the catch reports it.
        /// </summary>
        private void GrvShelfRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                DataRowView selectedRow = gcAreaShelves.SelectedItem as DataRowView;

                // The new ShelfDetails is built before the title check and is simply dropped when
                // a matching tab is found.
                TabModel tabModel = new TabModel("Ράφι:" + selectedRow["ID"].ToString(), DevExpress.Utils.DefaultBoolean.True, new ShelfDetails(selectedRow["ID"].ToString(), parentWindow), "0");

                bool tabExists = false;

                // Check if a tab with the specified title already exists
                foreach (TabModel tab in parentWindow.Tabs)
                {
                    if (tab.Title == "Ράφι:" + selectedRow["ID"].ToString())
                    {
                        tabModel = tab;
                        tabExists = true;
                        break;
                    }
                }
                if (tabExists == true)
                {
                    parentWindow.tbcMain.SelectedItem = tabModel;
                    parentWindow.CurrentTab = tabModel;
                }
                else
                {
                    // Adding to Tabs and then selecting it makes the new tab visible and current
                    // in one step.
                    parentWindow.Tabs.Add(tabModel);
                    parentWindow.tbcMain.SelectedItem = tabModel;
                    parentWindow.CurrentTab = tabModel;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("NewShelfClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Same open-or-reselect step for the item in the selected stock row, keyed by the title
        /// "Είδος:" plus stoID.
        /// </summary>
        private void GrvWMSRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                DataRowView selectedRow = gcWMS.SelectedItem as DataRowView;

                TabModel tabModel = new TabModel("Είδος:" + selectedRow["stoID"].ToString(), DevExpress.Utils.DefaultBoolean.True, new ItemsDetails(selectedRow["stoID"].ToString(), parentWindow), "0");

                bool tabExists = false;

                // Check if a tab with the specified title already exists
                foreach (TabModel tab in parentWindow.Tabs)
                {
                    if (tab.Title == "Είδος:" + selectedRow["stoID"].ToString())
                    {
                        tabModel = tab;
                        tabExists = true;
                        break;
                    }
                }
                if (tabExists == true)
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
            }
        }
        /// <summary>
        /// Opens the drop-down on any left press inside the combo, not only on its arrow.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var comboBoxEdit = sender as ComboBoxEdit;
            if (comboBoxEdit != null)
                comboBoxEdit.IsPopupOpen = true;
        }
        /// <summary>
        /// Opens a WarehouseDetails tab titled "Αποθήκη:" plus the row's ID, or selects an existing
        /// tab with that title; here only tbcMain.SelectedItem is set.
        /// </summary>
        private void grvWarRows_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                // Create a DataRowView to get the selected row
                DataRowView selectedRow = gcWars.SelectedItem as DataRowView;
                string PID = selectedRow.Row["ID"].ToString();

                TabModel tabModel = new TabModel("Αποθήκη:" + PID, DevExpress.Utils.DefaultBoolean.True, new WarehouseDetails(PID, parentWindow), "0");

                bool tabExists = false;

                // Check if a tab with the specified title already exists
                foreach (TabModel tab in parentWindow.Tabs)
                {
                    if (tab.Title == "Αποθήκη:" + PID)
                    {
                        tabModel = tab;
                        tabExists = true;
                        break;
                    }
                }
                if (tabExists == true)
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
            }
        }
        /// <summary>
        /// Last pointer position during a drag, relative to this control; updated on every move so
        /// each offset is incremental.
        /// </summary>
        private Point _start;
        /// <summary>
        /// True between a press and a release on the canvas; mouse moves pan only while it is set.
        /// </summary>
        private bool _dragging;
        /// <summary>
        /// Current scale; ZoomAt and ApplyZoom keep it between 0.3 and 5.0.
        /// </summary>
        private double _zoom = 1.0;
        /// <summary>
        /// Validates code and description, builds a one-row table with ID, CODE, DESCRIPTION,
        /// ShelfPattern and ACTIVE, and sends it only when no validation message was gathered. A
        /// result of 1 counts as success and triggers Set to reload; any other result shows a
        /// failure box.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            string message = string.Empty;
            int result = 0;
            using (new WaitCursor())
            {
                try
                {
                    DataSet ds = new DataSet();

                    DataTable dt = new DataTable();
                    dt.Columns.Add("ID");
                    dt.Columns.Add("CODE");
                    dt.Columns.Add("DESCRIPTION");
                    dt.Columns.Add("ShelfPattern");
                    dt.Columns.Add("ACTIVE");

                    DataRow dtr = dt.NewRow();

                    // Messages accumulate, so a missing code and a missing description are
                    // reported together in one box.
                    if (string.IsNullOrEmpty(teCode.Text))
                    {
                        message += "Δηλώστε Κωδικό!" + Environment.NewLine;
                    }

                    if (string.IsNullOrEmpty(teDescr.Text))
                    {
                        message += "Δηλώστε Περιγραφή!" + Environment.NewLine;
                    }

                    dtr["ID"] = AreaID;
                    // Empty text is stored as null rather than as an empty string.
                    dtr["CODE"] = string.IsNullOrEmpty(teCode.Text) ? null : teCode.Text;
                    dtr["DESCRIPTION"] = string.IsNullOrEmpty(teDescr.Text) ? null : teDescr.Text;
                    dtr["ShelfPattern"] = string.IsNullOrEmpty(teShelfPattern.Text.ToString()) ? null : teShelfPattern.Text;
                    dtr["ACTIVE"] = ceActive.IsChecked;

                    dt.Rows.Add(dtr);
                    ds.Tables.Add(dt);

                    // The row is built even when validation failed, but it is only sent when
                    // message stayed empty.
                    if (string.IsNullOrEmpty(message))
                    {
                        result = await request.SaveArea(ds);
                        if (result == 1)
                        {
                            DXMessageBox.Show("Οι αλλαγές αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            Set();
                        }
                        else DXMessageBox.Show("Οι αλλαγές δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);

                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }
        /// <summary>
        /// Keeps a shelf code only if it is non-empty and at least as long as the pattern. Every
        /// start and length in the pattern comes from positions inside patterntext, so this length
        /// check keeps each Substring in ParseLocation in range; with pattern "WWDDSSFFPP" the code
        /// "AB12" is dropped.
        /// </summary>
        private bool IsValidLocation(string code, LocationPattern pattern,string patterntext)
        {
            if (string.IsNullOrEmpty(code)) return false;
            if (code.Length >= patterntext.Length) return true;
            return false;
        }
        /// <summary>
        /// Zero-based start and length of each part within a shelf code; a part whose letter is
        /// absent from the pattern has start -1 and length 0.
        /// </summary>
        public class LocationPattern
        {
            public int WarehouseStart { get; set; }
            public int WarehouseLength { get; set; }
            public int AisleStart { get; set; }
            public int AisleLength { get; set; }
            public int RackStart { get; set; }
            public int RackLength { get; set; }
            public int FloorStart { get; set; }
            public int FloorLength { get; set; }
            public int PositionStart { get; set; }
            public int PositionLength { get; set; }
        }
        /// <summary>
        /// The five parts of one parsed shelf code; a part the pattern lacks is "".
        /// </summary>
        public class LocationParts
        {
            public string Warehouse { get; set; }
            public string Aisle { get; set; }
            public string Rack { get; set; }
            public string Floor { get; set; }
            public string Position { get; set; }
        }
        /// <summary>
        /// Cuts each part out with Substring, and a zero-length part becomes "". With pattern
        /// "WWDDSSFFPP" the code "0102030405" yields warehouse "01", aisle "02", rack "03", floor
        /// "04" and position "05". The caller must make sure the code is long enough, which
        /// IsValidLocation does.
        /// </summary>
        public LocationParts ParseLocation(string code, LocationPattern pattern)
        {
            return new LocationParts
            {
                Warehouse = pattern.WarehouseLength > 0 ? code.Substring(pattern.WarehouseStart, pattern.WarehouseLength) : "",
                Aisle = pattern.AisleLength > 0 ? code.Substring(pattern.AisleStart, pattern.AisleLength) : "",
                Rack = pattern.RackLength > 0 ? code.Substring(pattern.RackStart, pattern.RackLength) : "",
                Floor = pattern.FloorLength > 0 ? code.Substring(pattern.FloorStart, pattern.FloorLength) : "",
                Position = pattern.PositionLength > 0 ? code.Substring(pattern.PositionStart, pattern.PositionLength) : ""
            };
        }
        #region Warehouse Schema
        /// <summary>
        /// Redraws the plan from scratch: it derives the pattern, keeps the shelf codes long enough
        /// for it, parses them, and nests Borders by warehouse, aisle, rack, floor and shelf. Each
        /// shelf box is tagged with its shelf ID, which the search and click handlers use to find
        /// it. Errors are logged and shown.
        /// </summary>
        public void doKatopsi(string patternText)
        {
            try
            {
                const int boxW = 60;
                const int boxH = 10;

                // Clearing first keeps repeated calls from stacking one plan on top of another.
                WarehouseCanvas.Children.Clear();

                // Εύρεση start/length με σεβασμό σε πολλαπλές εμφανίσεις:
                // W: πρώτο -> τελευταίο (σχηματίζει "συνεχές" block), για άλλα όμως παρουσία ενός, οπότε συμπεριφέρονται το ίδιο.
                int wsIdx = patternText.IndexOf('W');
                int weIdx = patternText.LastIndexOf('W');
                // Each part spans from the first to the last occurrence of its letter, so "WXW"
                // gives start 0 and length 3, X included; a missing letter gives length 0.
                // Matching is case-sensitive: a lowercase pattern finds no letters, every part
                // parses to "", and all shelves fall into one group.
                int W_Len = wsIdx == -1 ? 0 : (weIdx - wsIdx + 1);

                // Διάδρομος: πολλοί D → από πρώτο έως τελευταίο (υποθέτουμε συνεχές block)
                int adIdx = patternText.IndexOf('D');
                int aeIdx = patternText.LastIndexOf('D');
                int A_Len = adIdx == -1 ? 0 : (aeIdx - adIdx + 1);

                // Ραφιέρα
                int rsIdx = patternText.IndexOf('S');
                int reIdx = patternText.LastIndexOf('S');
                int R_Len = rsIdx == -1 ? 0 : (reIdx - rsIdx + 1);

                // Όροφος
                int fsIdx = patternText.IndexOf('F');
                int feIdx = patternText.LastIndexOf('F');
                int F_Len = fsIdx == -1 ? 0 : (feIdx - fsIdx + 1);

                // Θέση
                int psIdx = patternText.IndexOf('P');
                int peIdx = patternText.LastIndexOf('P');
                int P_Len = psIdx == -1 ? 0 : (peIdx - psIdx + 1);

                var pattern = new LocationPattern
                {
                    WarehouseStart = wsIdx,
                    WarehouseLength = W_Len,

                    AisleStart = adIdx,
                    AisleLength = A_Len,

                    RackStart = rsIdx,
                    RackLength = R_Len,

                    FloorStart = fsIdx,
                    FloorLength = F_Len,

                    PositionStart = psIdx,
                    PositionLength = P_Len
                };
                // Sorting by code before grouping sets the rack order, because racks are not
                // sorted by key later.
                var locations = dsAreaDetails.Tables["Shelves"]
                                .AsEnumerable()
                                .Where(r => IsValidLocation(r["Κωδικός Ραφιού"].ToString(), pattern, patternText))
                                .OrderBy(r => r["Κωδικός Ραφιού"].ToString())
                                .Select(r => new
                                {
                                    ID = r["ID"],
                                    Code = r["Κωδικός Ραφιού"].ToString(),
                                    Parts = ParseLocation(r["Κωδικός Ραφιού"].ToString(), pattern)
                                })
                                .ToList();

                // Warehouses are drawn in ascending order of their parsed part.
                var warehouses = locations.GroupBy(x => x.Parts.Warehouse)
                                          .OrderBy(g => g.Key);
                // Running positions for the next warehouse box on the canvas; only one of them
                // advances, depending on orientation.
                double yOffet = 20;
                double xOffset = 20;

                foreach (var whGroup in warehouses)
                {
                    Border whBox = new Border
                    {
                        BorderBrush = Brushes.DarkRed,
                        BorderThickness = new Thickness(3),
                        Padding = new Thickness(10),
                        Margin = new Thickness(10),
                        Background = Brushes.Transparent
                    };

                    StackPanel whPanel = new StackPanel { Orientation = Orientation.Vertical };
                    whPanel.Children.Add(new TextBlock
                    {
                        Text = "Περιοχή " + whGroup.Key,
                        FontWeight = FontWeights.Bold,
                        FontSize = 18,
                        Foreground = Brushes.DarkRed,
                        Margin = new Thickness(5, 5, 5, 10)
                    });

                    // Orientation 0 stacks aisles downward and 1 lays them left to right inside
                    // the warehouse box.
                    StackPanel aisleContainer = new StackPanel { Orientation = orientation == 0 ? Orientation.Vertical : Orientation.Horizontal };

                    // Aisles are sorted by their parsed key within each warehouse.
                    foreach (var aisleGroup in whGroup.GroupBy(x => x.Parts.Aisle).OrderBy(g => g.Key))
                    {
                        Border aisleBox = new Border
                        {
                            BorderBrush = Brushes.DarkBlue,
                            BorderThickness = new Thickness(2),
                            Padding = new Thickness(10),
                            Margin = new Thickness(10)
                        };

                        StackPanel aislePanel = new StackPanel { Orientation = Orientation.Vertical };
                        aislePanel.Children.Add(new TextBlock
                        {
                            Text = "Διάδρομος " + aisleGroup.Key,
                            FontWeight = FontWeights.Bold,
                            Foreground = Brushes.DarkBlue,
                            FontSize = 14,
                            Margin = new Thickness(5)
                        });

                        StackPanel rackContainer = new StackPanel { Orientation = Orientation.Horizontal };

                        // Racks keep the order in which their first shelf appears in the
                        // code-sorted list.
                        foreach (var rackGroup in aisleGroup.GroupBy(x => x.Parts.Rack))
                        {
                            Border rackBox = new Border
                            {
                                BorderBrush = Brushes.Black,
                                BorderThickness = new Thickness(2),
                                Padding = new Thickness(5),
                                Margin = new Thickness(5),
                                Background = Brushes.LightGray
                            };

                            StackPanel rackPanel = new StackPanel { Orientation = Orientation.Vertical };
                            rackPanel.Children.Add(new TextBlock
                            {
                                Text = "Ραφιέρα " + rackGroup.Key,
                                FontWeight = FontWeights.Bold,
                                FontSize = 12,
                                HorizontalAlignment = HorizontalAlignment.Center,
                                Margin = new Thickness(0, 0, 0, 5)
                            });

                            // Floors come highest key first, so the top floor is drawn at the top
                            // of the rack.
                            foreach (var floorGroup in rackGroup.GroupBy(x => x.Parts.Floor).OrderByDescending(g => g.Key))
                            {
                                Border floorBox = new Border
                                {
                                    Margin = new Thickness(2),
                                    Padding = new Thickness(2),
                                    BorderBrush = Brushes.Black,
                                    BorderThickness = new Thickness(1),
                                    Background = Brushes.LightBlue
                                };

                                StackPanel floorPanel = new StackPanel();
                                floorPanel.Children.Add(new TextBlock
                                {
                                    Text = "Όροφος:" + floorGroup.Key,
                                    FontSize = 12,
                                    HorizontalAlignment = HorizontalAlignment.Center,
                                });

                                // One row with a column for each shelf on this floor, so all its
                                // positions sit side by side at equal width.
                                var position = new System.Windows.Controls.Primitives.UniformGrid
                                {
                                    Rows = 1,
                                    Columns = floorGroup.Count()
                                };

                                // Positions are ordered as strings, so "10" sorts before "2"
                                // unless the codes are zero-padded.
                                foreach (var item in floorGroup.OrderBy(x => x.Parts.Position))
                                {
                                    // Tag carries the shelf ID; FindAllLevelBoxes relies on only
                                    // these Borders having a Tag.
                                    Border levelBox = new Border
                                    {
                                        Width = 70,
                                        Height = 30,
                                        Margin = new Thickness(1),
                                        Background = Brushes.White,
                                        BorderBrush = Brushes.Black,
                                        BorderThickness = new Thickness(0.5),
                                        Tag = item.ID,
                                        Child = new TextBlock
                                        {
                                            Text = item.Code,
                                            FontSize = 12,
                                            HorizontalAlignment = HorizontalAlignment.Center,
                                            VerticalAlignment = VerticalAlignment.Center
                                        }
                                    };
                                    // One handler serves both the single click, which lists stock,
                                    // and the double click, which opens the shelf tab.
                                    levelBox.MouseLeftButtonDown += LevelBox_MouseLeftButtonDown;

                                    position.Children.Add(levelBox);
                                }

                                floorPanel.Children.Add(position);
                                floorBox.Child = floorPanel;
                                rackPanel.Children.Add(floorBox);
                            }

                            rackBox.Child = rackPanel;
                            rackContainer.Children.Add(rackBox);
                        }

                        aislePanel.Children.Add(rackContainer);
                        aisleBox.Child = aislePanel;
                        aisleContainer.Children.Add(aisleBox);
                    }

                    whPanel.Children.Add(aisleContainer);
                    whBox.Child = whPanel;

                    if (orientation == 0)
                    {
                        // Warehouses in this layout share the top edge at 20 and move right by
                        // xOffset.
                        Canvas.SetLeft(whBox, xOffset);
                        Canvas.SetTop(whBox, 20);
                        WarehouseCanvas.Children.Add(whBox);
                        int floorscount = whGroup.GroupBy(x => x.Parts.Aisle).Select(aisle => aisle.GroupBy(x => x.Parts.Rack).Select(rack => rack.GroupBy(floor => floor.Parts.Floor).Select(floor => floor.Select(x => x.Parts.Position).Distinct().Count()).DefaultIfEmpty(0).Max()).Sum()).DefaultIfEmpty(0).Max();
                        // Width of the widest aisle in shelf columns: for each aisle, the sum over
                        // racks of the largest count of distinct non-empty positions on any floor
                        // (or the floor's shelf count when all positions are empty), then the
                        // maximum over aisles.
                        int aislecount = whGroup.GroupBy(x => x.Parts.Aisle).Select(aisle => aisle.GroupBy(x => x.Parts.Rack).Select(rack => rack.GroupBy(floor => floor.Parts.Floor).Select(floor => { int c = floor.Where(x => !string.IsNullOrEmpty(x.Parts.Position)).Select(x => x.Parts.Position).Distinct().Count(); return c > 0 ? c : floor.Count(); }).DefaultIfEmpty(0).Max()).Sum()).DefaultIfEmpty(0).Max();
                        // Example: aislecount 3 gives abc = 3 * 85 + 150 = 405, and the two
                        // additions below move xOffset right by 2 * (405 + 100) = 1010.
                        double abc = aislecount * 85 + 150;
                        xOffset += abc + 100;
                        xOffset += abc + 100;
                    }
                    else
                    {
                        Canvas.SetLeft(whBox, 20);
                        // Warehouses in this layout share the left edge at 20 and move down by
                        // yOffet.
                        Canvas.SetTop(whBox, yOffet);
                        WarehouseCanvas.Children.Add(whBox);
                        // Υπολογισμός μέγιστου πλήθους θέσεων ανά διάδρομο
                        int aislecount = whGroup.GroupBy(y => y.Parts.Aisle).SelectMany(g => g.GroupBy(x => x.Parts.Rack)).Select(g => g.Count()).Max();
                        // Most distinct floors in any rack of this warehouse; it alone sets the
                        // vertical step.
                        int floorcount = whGroup.GroupBy(y => y.Parts.Aisle)
                            .SelectMany(g => g.GroupBy(x => x.Parts.Rack))
                            .Select(rack => rack.Select(x => x.Parts.Floor).Distinct().Count()).Max();
                        int positioncount = whGroup.GroupBy(x => new { x.Parts.Aisle, x.Parts.Rack, x.Parts.Floor }).Select(f => f.Select(x => x.Parts.Position).Distinct().Count()).Max();
                        double rackheight = 70;
                        // Example: 4 floors give whheight = 4 * 70 + 80 = 360, so the next
                        // warehouse starts 360 + 125 = 485 lower.
                        double whheight = floorcount * rackheight + 80;
                        yOffet += whheight + 125;
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("doKatopsi", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Walks the visual tree depth-first and returns every Border with a non-null Tag, which in
        /// the plan means the shelf boxes. It finds only elements already in the visual tree, and
        /// returns null if the walk throws.
        /// </summary>
        public List<Border> FindAllLevelBoxes(DependencyObject parent)
        {
            try
            {
                var result = new List<Border>();
                int childrenCount = System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent);

                for (int i = 0; i < childrenCount; i++)
                {
                    var child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);

                    if (child is Border border && border.Tag != null)
                        result.Add(border);

                    // Αναδρομικά ψάξε στα παιδιά
                    result.AddRange(FindAllLevelBoxes(child));
                }

                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Toggles between the two layouts and redraws from txtPattern as typed, without
        /// upper-casing it.
        /// </summary>
        private void BtnRotateRight_Click(object sender, RoutedEventArgs e)
        {
            if (orientation == 0)
            {

                orientation = 1;
            }
            else
            {
                orientation = 0;
            }
            doKatopsi(txtPattern.Text);
        }
        #region Search Item
        /// <summary>
        /// Shows the stock rows of the clicked shelf box in gcRacks, with the header set to the
        /// box's text. Rows match when "ShelfID" equals the box's Tag. The PalletCode column
        /// follows the pallet settings, and zero balances are filtered out.
        /// </summary>
        private void Rack_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Border clickedBorder = sender as Border;

                // Γίνεται cast στο Child για να πάρεις το TextBlock
                TextBlock txtBlock = clickedBorder.Child as TextBlock;
                string shelfid = clickedBorder.Tag.ToString();
                // Παίρνεις το κείμενο του TextBlock
                string code = txtBlock.Text;

                grvRackRows.Header = "Ράφι: " + code;
                var singleShelfRow = dsAreaDetails.Tables["WST"].AsEnumerable().Where(x => x["ShelfID"].ToString() == shelfid);
                // The Count guard is needed because CopyToDataTable throws on an empty sequence;
                // with no rows the grid is emptied instead.
                if (singleShelfRow.Count() > 0)
                {
                    gcRacks.ItemsSource = singleShelfRow.CopyToDataTable();
                    gcRacks.Columns["stoID"].Visible = false;
                    gcRacks.Columns["Ράφι"].Visible = false;
                    gcRacks.Columns["PalletCode"].Visible = AlnoRexWMS.Properties.Settings.Default.PalletModuleEnabled;
                    // The caption depends on whether the PalletModule setting is "Pallet".
                    gcRacks.Columns["PalletCode"].Header = AlnoRexWMS.Properties.Settings.Default.PalletModule == "Pallet" ? "Παλέτα" : "Περιέκτης";
                    gcRacks.Columns["ShelfID"].Visible = false;
                    gcRacks.Columns["Χρέωση"].Visible = false;
                    gcRacks.Columns["Πίστωση"].Visible = false;
                    gcRacks.Columns["WSTOID"].Visible = false;

                    gcRacks.FilterString = "([Υπόλοιπο] <> 0)";
                }
                else gcRacks.ItemsSource = null;
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Paints every shelf box white, then red for each shelf holding a "WST" row whose item
        /// code, description, "Παρτίδα" or "S/N" contains the text; case is ignored by upper-casing
        /// both sides. An empty search matches every row, so every shelf with stock turns red.
        /// </summary>
        private void Search_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string item = txtItem.Text.ToUpper();

                // Πάρε όλα τα Border στο WarehouseCanvas
                var allLevelBoxes = FindAllLevelBoxes(WarehouseCanvas);

                // The reset to white clears the highlights left by the previous search.
                foreach (var box in allLevelBoxes)
                {
                    box.Background = Brushes.White;
                }

                var result = dsAreaDetails.Tables["WST"].AsEnumerable().Where(x => x["Κωδικός Είδους"].ToString().ToUpper().Contains(item)
                || x["Περιγραφή Είδους"].ToString().ToUpper().Contains(item)
                || x["Παρτίδα"].ToString().ToUpper().Contains(item)
                || x["S/N"].ToString().ToUpper().Contains(item));

                foreach (var row in result)
                {
                    string ShelfId = row["ShelfID"].ToString();

                    // Each matching row is checked against every box, so the cost grows with rows
                    // times boxes, and a shelf hit by several rows is simply painted again.
                    foreach (var box in allLevelBoxes)
                    {
                        if (box.Tag.ToString() == ShelfId)
                        {
                            box.Background = Brushes.Red;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message);
            }
        }
        private void ZoomIn_Click(object sender, RoutedEventArgs e)
        {
            ApplyZoom(1.2);
        }

        private void ZoomOut_Click(object sender, RoutedEventArgs e)
        {
            ApplyZoom(0.8);
        }
        /// <summary>
        /// Resets both the stored zoom and the transform to 1; CenterX and CenterY stay where
        /// ZoomAt last put them, which has no effect at scale 1.
        /// </summary>
        private void ZoomReset_Click(object sender, RoutedEventArgs e)
        {
            _zoom = 1;
            zoomTransform.ScaleX = 1;
            zoomTransform.ScaleY = 1;
        }
        #endregion
        #region custom zoom
        /// <summary>
        /// Scales from the transform's current ScaleX and drops the step entirely, rather than
        /// clamping, when the result leaves 0.3 to 5.0: at 4.5, zooming in gives 5.4 and nothing
        /// changes. Scaling happens around the CenterX and CenterY last set by ZoomAt.
        /// </summary>
        private void ApplyZoom(double factor)
        {
            double newScale = zoomTransform.ScaleX * factor;

            if (newScale < 0.3 || newScale > 5.0)
                return;

            _zoom = newScale;
            zoomTransform.ScaleX = newScale;
            zoomTransform.ScaleY = newScale;
        }
        /// <summary>
        /// Starts a drag pan; capturing the mouse to the canvas keeps move and up events arriving
        /// even after the pointer leaves it.
        /// </summary>
        private void Canvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _start = e.GetPosition(this);
            _dragging = true;
            Mouse.Capture(WarehouseCanvas);
        }

        private void Canvas_MouseUp(object sender, MouseButtonEventArgs e)
        {
            _dragging = false;
            // Releasing capture hands mouse input back to the control under the pointer.
            Mouse.Capture(null);
        }

        /// <summary>
        /// Scrolls the parent ScrollViewer opposite to the pointer movement so the plan follows the
        /// cursor: a move of 30 px to the right lowers HorizontalOffset by 30.
        /// </summary>
        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_dragging) return;

            Point currentPosition = e.GetPosition(this);
            double offsetX = currentPosition.X - _start.X;
            double offsetY = currentPosition.Y - _start.Y;

            // Πάρε το parent ScrollViewer
            var scrollViewer = (ScrollViewer)WarehouseCanvas.GetParent();
            if (scrollViewer != null)
            {
                scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - offsetX);
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - offsetY);
            }

            // Moving the start point to the current position makes the next move scroll only by
            // the new distance.
            _start = currentPosition;
        }
        /// <summary>
        /// With Ctrl held, multiplies the scale by 1.1 or 0.9 per wheel event, without limits and
        /// without updating _zoom; marking the event handled stops the viewer from scrolling as
        /// well.
        /// </summary>
        private void Canvas_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    double zoomFactor = e.Delta > 0 ? 1.1 : 0.9;

                    // Εφαρμόζεις το zoom στο WarehouseCanvas
                    zoomTransform.ScaleX *= zoomFactor;
                    zoomTransform.ScaleY *= zoomFactor;

                    e.Handled = true;
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
        /// <summary>
        /// Redraws with the typed pattern upper-cased, so lowercase letters still select their
        /// parts.
        /// </summary>
        private void katopsi_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string patternText = txtPattern.Text.ToUpper();
                doKatopsi(patternText);
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        /// <summary>
        /// The first press of a double click arrives with ClickCount 1, so the stock list is filled
        /// before the ClickCount 2 press opens or reselects the "Ράφι:" tab, which is matched by
        /// title as in GrvShelfRows_MouseDoubleClick. Errors are swallowed.
        /// </summary>
        private void LevelBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (e.ClickCount == 2)
                {
                    Border clickedBorder = sender as Border;
                    var code = clickedBorder.Tag;
                    TabModel tabModel = new TabModel("Ράφι:" + code, DevExpress.Utils.DefaultBoolean.True, new ShelfDetails(code.ToString(), parentWindow), "0");

                    bool tabExists = false;
                    foreach (TabModel tab in parentWindow.Tabs)
                    {
                        if (tab.Title == "Ράφι:" + code)
                        {
                            tabModel = tab;
                            tabExists = true;
                            break;
                        }
                    }
                    if (tabExists == true)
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
                else if (e.ClickCount == 1)
                {
                    Rack_Click(sender, e);
                }

            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Opens or closes the filter panel by setting Closed and AutoHidden together; the button
        /// shows "&lt;" while the panel is open and "&gt;" while it is closed.
        /// </summary>
        private void BtnToggleFilters_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (dpFilters.Closed)
                {
                    dpFilters.Closed = false;
                    dpFilters.AutoHidden = false;
                    btnToggleFilters.Content = "<";
                }
                else
                {
                    dpFilters.Closed = true;
                    dpFilters.AutoHidden = true;
                    btnToggleFilters.Content = ">";
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Registered in the constructor so it sees wheel events that are already handled. With
        /// Ctrl held it zooms around the pointer position on the canvas and marks the event handled
        /// so the viewer does not also scroll; without Ctrl the event is left to the viewer.
        /// </summary>
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    double zoomFactor = e.Delta > 0 ? 1.1 : 0.9;

                    // Get mouse position relative to the canvas
                    Point mousePosition = e.GetPosition(WarehouseCanvas);
                    ZoomAt(mousePosition, zoomFactor);

                    e.Handled = true;
                    return;
                }

                // Allow normal scrolling behavior
                // ScrollViewer will handle this automatically
            }
            catch (Exception)
            {
                // Ignore errors in scroll handling
            }
        }

        /// <summary>
        /// Multiplies _zoom by the factor and clamps it to 0.3 to 5.0, e.g. 4.8 * 1.1 = 5.28
        /// becomes 5.0. The transform then takes the new scale, centred on the given canvas point,
        /// so scaling spreads out from that point.
        /// </summary>
        private void ZoomAt(Point center, double zoomFactor)
        {
            try
            {
                // Store old zoom
                double oldZoom = _zoom;
                _zoom *= zoomFactor;

                // Clamp zoom level
                if (_zoom < 0.3) _zoom = 0.3;
                if (_zoom > 5.0) _zoom = 5.0;

                // Recalculate zoom factor after clamping
                zoomFactor = _zoom / oldZoom;

                // Calculate position relative to original content (before zoom)
                double contentX_before = center.X * oldZoom;
                double contentY_before = center.Y * oldZoom;

                // Calculate position relative to new zoom level
                double contentX_after = center.X * _zoom;
                double contentY_after = center.Y * _zoom;

                // Calculate where the point ended up relative to the original position
                double deltaX = contentX_after - contentX_before;
                double deltaY = contentY_after - contentY_before;

                // Apply transformation instead of changing canvas size
                zoomTransform.ScaleX = _zoom;
                zoomTransform.ScaleY = _zoom;

                // Set center point for zoom transformation
                zoomTransform.CenterX = center.X;
                zoomTransform.CenterY = center.Y;
            }
            catch (Exception)
            {
                // Ignore zoom errors
            }
        }
    }
}
