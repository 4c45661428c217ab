/*
 * Shows one warehouse record for viewing and editing, with its areas, shelves and stock rows, and
 * draws its shelves as a nested plan on a canvas that can be zoomed, panned and searched. Set
 * loads everything through RestRequests into dsWarDetails, and the later handlers (shelf box
 * clicks, search, redraw) read that DataSet again instead of querying the server. doKatopsi splits
 * each shelf code into warehouse, aisle, rack, floor and position parts using the letter spans of
 * a pattern string, then nests a bordered panel for each level. Each shelf box carries its shelf
 * ID in Tag, which the search and click handlers use to find it. Saving builds a one-row DataTable
 * from the editors, sends it, and reloads with Set on success. Double-clicking a grid row or a
 * shelf box opens a tab in the parent MainWindow, or reuses one found by its title.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml.Linq;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for WarehouseDetails.xaml
    /// </summary>
    public partial class WarehouseDetails : UserControl
    {
        /// <summary>
        /// ID of the warehouse shown. It is sent to GetWarDetails on each load, written as the ID
        /// of the saved row, and passed to the child windows so that new areas and shelves belong
        /// to this warehouse.
        /// </summary>
        public string WarID;

        /// <summary>
        /// Result of the latest GetWarDetails call. Its tables WarDetails (read at row 0), Areas,
        /// Shelves and WST feed the editors and grids, and doKatopsi, Rack_Click and Search_Click
        /// read it later, so they always see whatever the most recent load returned.
        /// </summary>
        private DataSet dsWarDetails;
        private DataSet dsViews;

        private Functions.RestRequests request;

        /// <summary>
        /// Items for cbBra. The list is recreated empty on each Set and then filled with
        /// upper-cased IDs.
        /// </summary>
        private ObservableCollection<Entities.Model> BRAS { get; set; }

        /// <summary>
        /// Items for cbBOWar. It is filled only for back office types 0, 2, 3 and 4, so any other
        /// type leaves the list empty.
        /// </summary>
        private ObservableCollection<Entities.Model> BOWars { get; set; }

        /// <summary>
        /// Items for cbInputShelf, one per row of the Shelves table, with the ID upper-cased and
        /// the row's shelf code as the display text.
        /// </summary>
        private ObservableCollection<Entities.Model> ShelfList { get; set; }

        /// <summary>
        /// Set assigns a new empty DataTable here on each load. The shelf grid itself is bound
        /// directly to dsWarDetails.
        /// </summary>
        public virtual DataTable Shelves { get; set; }

        MainWindow parentWindow;

        /// <summary>
        /// Tracks whether gcWMS currently has the nonzero filter on [Υπόλοιπο]. It starts true to
        /// match the filter Set applies, and ShowHideZeroValues_Click flips it together with the
        /// filter, the button text and the glyph.
        /// </summary>
        public bool hideZeroBalance;

        public WarehouseDetails(string warID, MainWindow parentWindow)
        {
            WarID = warID;
            this.parentWindow = parentWindow;

            request = new Functions.RestRequests();
            InitializeComponent();
            // Bindings on this control resolve against its own public members, such as Shelves.
            DataContext = this;
            
            hideZeroBalance = true;

            // Passing true for handledEventsToo makes ScrollViewer_PreviewMouseWheel run even when
            // a child element has already marked the wheel event as handled, so Ctrl+wheel zoom
            // works over any content inside the viewer.
            WarehouseScrollViewer.AddHandler(PreviewMouseWheelEvent, new MouseWheelEventHandler(ScrollViewer_PreviewMouseWheel), true);
            // Set is async void and is not awaited. It returns at its first await, so
            // ApplyUserPrevilages runs while the data is still loading, and load errors are shown
            // by Set's own catch instead of surfacing here.
            Set();
            ApplyUserPrevilages();
        }

        /// <summary>
        /// Loads or reloads the whole view. It replaces dsWarDetails and the three combo lists,
        /// fills the header editors from row 0 of WarDetails, and binds the Areas, Shelves and WST
        /// grids. It then loads the branch and back office lists with two more requests before
        /// binding the combos. Any failure, such as a missing table, an empty WarDetails table or
        /// an ACTIVE text that bool.Parse rejects, stops the rest of the load and shows the
        /// message. Callers are the constructor, RefreshButton_Click and a successful save.
        /// </summary>
        public async void Set()
        {
            try
            {
                // The wait cursor stays until the using block ends, which is after every await
                // inside it, not when Set first returns to its caller.
                using (new Models.WaitCursor())
                {
                    dsWarDetails = new DataSet();
                    Shelves = new DataTable();

                    BRAS = new ObservableCollection<Entities.Model>();
                    BOWars = new ObservableCollection<Entities.Model>();
                    ShelfList = new ObservableCollection<Entities.Model>();

                    dsWarDetails = await request.GetWarDetails(WarID);

                    teCode.Text = dsWarDetails.Tables[$"WarDetails"].Rows[0]["CODE"].ToString();
                    teDescr.Text = dsWarDetails.Tables[$"WarDetails"].Rows[0]["NOTES"].ToString();
                    // bool.Parse accepts only "True" or "False", in any case and with surrounding
                    // spaces allowed. Any other ACTIVE text, such as a number, throws and aborts
                    // the rest of the load.
                    ceActive.IsChecked = bool.Parse(dsWarDetails.Tables["WarDetails"].Rows[0]["ACTIVE"].ToString());
                    // Upper-cased to match the branch and ERP warehouse IDs, which are upper-cased
                    // when the lists are built below. EditValue is set here before those lists are
                    // loaded and bound.
                    cbBra.EditValue = dsWarDetails.Tables[$"WarDetails"].Rows[0]["BRAID"].ToString().ToUpper();
                    cbBOWar.EditValue = dsWarDetails.Tables[$"WarDetails"].Rows[0]["BOID"].ToString().ToUpper();
                    teDistanceFromZeroPoint.Text = dsWarDetails.Tables[$"WarDetails"].Rows[0]["DistanceFromZeroPoint"].ToString();
                    teM2.Text = dsWarDetails.Tables[$"WarDetails"].Rows[0]["M2"].ToString();
                    teShelfPattern.Text = dsWarDetails.Tables[$"WarDetails"].Rows[0]["ShelfPattern"].ToString();
                    // The same pattern text goes to two editors: teShelfPattern, which is saved,
                    // and txtPattern, which the redraw buttons read.
                    txtPattern.Text = dsWarDetails.Tables[$"WarDetails"].Rows[0]["ShelfPattern"].ToString();

                    gcAreas.ItemsSource = dsWarDetails.Tables["Areas"];
                    // Centers each caption and hides every column whose caption contains "ID". The
                    // key columns stay in the row data, which the double-click handlers read, but
                    // they are not shown.
                    foreach (GridColumn column in grvAreaRows.VisibleColumns)
                    {
                        column.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;

                        if (column.HeaderCaption.ToString().Contains("ID"))
                            column.Visible = false;
                    }

                    gcShelves.ItemsSource = dsWarDetails.Tables["Shelves"];
                    foreach (DataRow dr in dsWarDetails.Tables["Shelves"].Rows)
                    {
                        // The "Κωδικός Ραφιού" column is the code that doKatopsi parses and the
                        // text drawn in each shelf box.
                        ShelfList.Add(new Entities.Model() { ID = dr["ID"].ToString().ToUpper(), Description = dr["Κωδικός Ραφιού"].ToString() });
                    }
                    cbInputShelf.ItemsSource = ShelfList;
                    cbInputShelf.DisplayMember = "Description";
                    cbInputShelf.ValueMember = "ID";
                    // This EditValue is set after the list is bound, unlike cbBra and cbBOWar,
                    // whose values are set before their lists exist.
                    cbInputShelf.EditValue = dsWarDetails.Tables["WarDetails"].Rows[0]["InputShelfID"].ToString();
                    foreach (GridColumn column in grvShelvesRows.VisibleColumns)
                    {
                        column.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;

                        if (column.HeaderCaption.ToString().Contains("ID"))
                            column.Visible = false;
                    }

                    // The column list is passed as a SQL select expression, so each item's text
                    // reads as code, a dash, then description.
                    var dsBRA = await request.FillMobileCombobox("ID,Code+ ' - ' +Description as Description", "BRA");
                    foreach (DataRow dr in dsBRA.Tables[0].Rows)
                    {
                        BRAS.Add(new Entities.Model() { ID = dr["ID"].ToString().ToUpper(), Description = dr["Description"].ToString() });
                    }

                    DataSet dsBoWar = new DataSet();
                    // The back office type comes from the first row of BackOfficeType in the
                    // connection settings. It decides which warehouse view the query reads and how
                    // the display text is concatenated.
                    int boType = int.Parse(Settings.ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());
                    // Types 0 and 3 share the orgvw_warehouse query, which concatenates with +.
                    if ((boType == 0) || (boType == 3))
                    {
                        dsBoWar = await request.FillBackOfficeCombobox("BOID as ID,Code+ ' - ' +NOTES as Description", "orgvw_warehouse order by code");
                        foreach (DataRow dr in dsBoWar.Tables[0].Rows)
                        {
                            BOWars.Add(new Entities.Model() { ID = dr["ID"].ToString().ToUpper(), Description = dr["Description"].ToString() });
                        }
                    }
                    else if (boType == 2)
                    {
                        // Type 2 concatenates with || and groups by boid, Code and NOTES, so
                        // repeated view rows collapse to one item per warehouse.
                        dsBoWar = await request.FillBackOfficeCombobox("BOID as ID,Code ||' - '|| NOTES as Description", "z_orgvw_warehouse group by boid,Code,NOTES order by code");
                        foreach (DataRow dr in dsBoWar.Tables[0].Rows)
                        {
                            BOWars.Add(new Entities.Model() { ID = dr["ID"].ToString().ToUpper(), Description = dr["Description"].ToString() });
                        }
                    }
                    else if (boType == 4)
                    {
                        // Type 4 reads z_orgvw_warehouse like type 2 but uses + and no grouping.
                        dsBoWar = await request.FillBackOfficeCombobox("BOID as ID,Code+ ' - ' +NOTES as Description", "z_orgvw_warehouse order by code");
                        foreach (DataRow dr in dsBoWar.Tables[0].Rows)
                        {
                            BOWars.Add(new Entities.Model() { ID = dr["ID"].ToString().ToUpper(), Description = dr["Description"].ToString() });
                        }
                    }

                    // The lists are bound only after both requests finish. Until then the combos
                    // hold the upper-cased EditValue with no matching item.
                    cbBra.ItemsSource = BRAS;
                    cbBra.DisplayMember = "Description";
                    cbBra.ValueMember = "ID";

                    cbBOWar.ItemsSource = BOWars;
                    cbBOWar.DisplayMember = "Description";
                    cbBOWar.ValueMember = "ID";

                    gcWMS.ItemsSource = dsWarDetails.Tables["WST"];
                    // The pallet column shows only when the pallet module setting is on, and its
                    // header depends on whether the module is set to "Pallet".
                    gcWMS.Columns["PalletCode"].Visible = Properties.Settings.Default.PalletModuleEnabled;
                    gcWMS.Columns["PalletCode"].Header = Properties.Settings.Default.PalletModule == "Pallet" ? "Παλέτα" : "Περιέκτης";
                    gcWMS.Columns["ShelfID"].Visible = false;
                    gcWMS.Columns["WSTOID"].Visible = false;
                    gcWMS.Columns["stoID"].Visible = false;
                    // The starting filter hides rows whose [Υπόλοιπο] is 0, which matches
                    // hideZeroBalance being true at construction.
                    gcWMS.FilterString = "([Υπόλοιπο] <> 0)";
                    foreach (GridColumn column in grvWMSRows.VisibleColumns)
                    {
                        column.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
                    }

                    grvAreaRows.BestFitColumns();

                    // The plan is drawn only when a pattern is saved. An empty pattern leaves the
                    // canvas exactly as it was.
                    if (!string.IsNullOrEmpty(teShelfPattern.Text))
                        doKatopsi(teShelfPattern.Text);
                }
            }
            catch(Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            
        }

        /// <summary>
        /// Hides the save button when the user type description is exactly "User"; any other type
        /// keeps the button. Only the constructor calls this.
        /// </summary>
        public void ApplyUserPrevilages()
        {
            if (parentWindow.currentUser.usertype.Description == "User")
            {
                btnSave.Visibility = Visibility.Collapsed;
            }
        }

        private async void BtnDeleteArea_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (gcAreas.SelectedItem is DataRowView selectedArea)
                {
                    var AreaID = selectedArea["ID"].ToString();
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
                
        }

        private void BtnInsertArea_Click(object sender, RoutedEventArgs e)
        {
            // The dialog receives this control as well as WarID.
            Windows.AddAreaToWarehouse addArea = new Windows.AddAreaToWarehouse(WarID, this);
            addArea.ShowDialog();
        }

        private void BtnInsertShelf_Click(object sender, RoutedEventArgs e)
        {
            Windows.CreateShelf createShelf = new Windows.CreateShelf();
            createShelf.cbWar.EditValue = WarID;
            createShelf.cbWar.IsEnabled = false;
            // The warehouse combo is preset to WarID and disabled, so a new shelf can only go to
            // this warehouse. Closing is hooked before ShowDialog, so the shelf grid reloads
            // however the dialog is closed.
            createShelf.Closing += OnShelfWindowClosing;
            createShelf.ShowDialog();
        }

        /// <summary>
        /// Reloads the whole DataSet but rebinds only the Shelves grid. The areas and stock grids,
        /// the input shelf list and the canvas keep their earlier data until Set runs, while
        /// Rack_Click and Search_Click will read the new tables.
        /// </summary>
        public async void OnShelfWindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                dsWarDetails = await request.GetWarDetails(WarID);
                gcShelves.ItemsSource = dsWarDetails.Tables["Shelves"];
                foreach (GridColumn column in grvShelvesRows.VisibleColumns)
                {
                    column.HorizontalHeaderContentAlignment = HorizontalAlignment.Center;

                    if (column.HeaderCaption.ToString().Contains("ID"))
                        column.Visible = false;
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Export_ShelfClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
			{ grvShelvesRows.ShowPrintPreviewDialog(parentWindow); }
			catch (Exception ex)
			{
				// Print preview of the shelf grid is owned by the parent window. A failure is
				// logged through SetError and shown to the user.
				Functions.SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
				DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
			}
        }

        private void Export_AreaClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
			{ grvAreaRows.ShowPrintPreviewDialog(parentWindow); }
			catch (Exception ex)
			{
				Functions.SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
				DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
			}
        }

        private void Export_WMSClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            { grvWMSRows.ShowPrintPreviewDialog(parentWindow); }
			catch (Exception ex)
			{
				Functions.SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
				DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
			}
        }

        /// <summary>
        /// Switches the stock grid between all rows and only rows with nonzero [Υπόλοιπο]. The
        /// button text and glyph name the next action, so while zero rows are shown the button
        /// offers to hide them.
        /// </summary>
        private async void ShowHideZeroValues_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var row = gcWMS.SelectedItem as DataRowView;
                if (hideZeroBalance)
                { 
                    // An empty filter string removes the filter, so zero rows reappear.
                    gcWMS.FilterString = "";
                    btnShowHideZeroValues.Content = "Απόκρυψη Μηδενικών Αποθεμάτων";
                    var IS = btnShowHideZeroValues.Glyph;
                    btnShowHideZeroValues.Glyph = DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(DevExpress.Xpf.Core.DXImageHelper.GetImageUri("SvgImages\\XAF\\State_ItemVisibility_Hide.svg"), null);
                    hideZeroBalance = false;
                }
                else
                {
                    gcWMS.FilterString = "([Υπόλοιπο] <> 0)";
                    btnShowHideZeroValues.Content = "Εμφάνιση Μηδενικών Αποθεμάτων";
                    btnShowHideZeroValues.Glyph = DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(DevExpress.Xpf.Core.DXImageHelper.GetImageUri("SvgImages\\XAF\\State_ItemVisibility_Show.svg"), null);
                    hideZeroBalance = true;
                }                
            }
            catch (Exception ex)
			{
				Functions.SetError.NewError("ShowHideZeroValues_Click", ex?.ToString() ?? "", ex.Message);
				DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
			}
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // Set is not awaited here, so any error appears through Set's own catch.
            Set();
        }

        private void PrintClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens PrintWindow for the "Warehouses" report, passing this warehouse's ID.
                Windows.PrintWindow printwindow = new Windows.PrintWindow("Warehouses", WarID);
                printwindow.ShowDialog();

            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the shelf's details in a tab titled "Ράφι:" plus the shelf ID, or selects the tab
        /// with that title if one is already open. A new ShelfDetails control is built before the
        /// search and dropped when an existing tab is found. With no row selected, row is null and
        /// the indexer throws into the catch.
        /// </summary>
        private void GrvShelvesRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                var row = gcShelves.SelectedItem as DataRowView;
                Models.TabModel tabitem = new Models.TabModel("Ράφι:" + row["ID"].ToString(), DevExpress.Utils.DefaultBoolean.True, new ShelfDetails(row["ID"].ToString(), parentWindow), "0");
                bool flag = false;
                // Tabs are matched by title only, so this string must stay identical to the title
                // built above.
                foreach (Models.TabModel item in parentWindow.Tabs)
                {
                    if (item.Title == "Ράφι:" + row["ID"].ToString())
                    {
                        tabitem = item;
                        flag = true;
                        break;
                    }
                }

                if (flag)
                {
                    parentWindow.tbcMain.SelectedItem = tabitem;
                    parentWindow.CurrentTab = tabitem;
                }
                else
                {
                    parentWindow.Tabs.Add(tabitem);
                    parentWindow.tbcMain.SelectedItem = tabitem;
                    parentWindow.CurrentTab = tabitem;
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("GrvShelvesRows_MouseDoubleClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Uses the same tab logic as the shelf grid, keyed by "Είδος:" plus the row's stoID and
        /// opening ItemsDetails. The stoID column is hidden in the grid but still present in the
        /// row.
        /// </summary>
        private void GrvWMSRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                var row = gcWMS.SelectedItem as DataRowView;
                Models.TabModel tabitem = new Models.TabModel("Είδος:" + row["stoID"].ToString(), DevExpress.Utils.DefaultBoolean.True, new ItemsDetails(row["stoID"].ToString(), parentWindow), "0");
                bool flag = false;
                foreach (Models.TabModel item in parentWindow.Tabs)
                {
                    if (item.Title == "Είδος:" + row["stoID"].ToString())
                    {
                        tabitem = item;
                        flag = true;
                        break;
                    }
                }

                if (flag)
                {
                    parentWindow.tbcMain.SelectedItem = tabitem;
                    parentWindow.CurrentTab = tabitem;
                }
                else
                {
                    parentWindow.Tabs.Add(tabitem);
                    parentWindow.tbcMain.SelectedItem = tabitem;
                    parentWindow.CurrentTab = tabitem;
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("GrvWMSRows_MouseDoubleClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the popup on any left press in a combo box, so a click anywhere in the editor
        /// shows the list, not only a click on its button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var combobox = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (combobox != null)
                combobox.IsPopupOpen = true;
        }

        /// <summary>
        /// Validates the editors and builds a one-table DataSet with a single row whose columns
        /// mirror the warehouse record. The row is sent with SaveWarehouse only if no validation
        /// message was collected. A result of 1 counts as success and triggers a reload through
        /// Set; any other value is reported as a failure. Number parse errors and request errors
        /// end in the catch.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // Messages are appended one per line, so every missing field is listed in a single
            // message box.
            string message = String.Empty;
            var result = 0;
            using (new Models.WaitCursor())
            {
                try
                {
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("ID");
                    dt.Columns.Add("CODE");
                    dt.Columns.Add("NOTES");
                    dt.Columns.Add("BRAID");
                    dt.Columns.Add("DistanceFromZeroPoint");
                    dt.Columns.Add("M2");
                    dt.Columns.Add("BOID");
                    dt.Columns.Add("ShelfPattern");
                    dt.Columns.Add("InputShelfID");
                    dt.Columns.Add("ACTIVE");

                    DataRow dtr = dt.NewRow();
                    
                    if (string.IsNullOrEmpty(teCode.Text))
                    {
                        message = message + "Δηλώστε Κωδικό!" + Environment.NewLine;
                    }

                    if (string.IsNullOrEmpty(teDescr.Text))
                    {
                        message = message + "Δηλώστε Περιγραφή!" + Environment.NewLine;
                    }

                    // The branch counts as missing only when nothing is selected and the EditValue
                    // text is also empty, so a preset value with no matching item still passes. A
                    // null EditValue makes ToString throw and ends in the catch.
                    if (cbBra.SelectedIndex == -1 && string.IsNullOrEmpty(cbBra.EditValue.ToString()))
                    {
                        message = message + "Δηλώστε Υποκατάστημα!" + Environment.NewLine;
                    }

                    if (cbBOWar.SelectedIndex == -1 && string.IsNullOrEmpty(cbBOWar.EditValue.ToString()))
                    {
                        message = message + "Δηλώστε Αποθήκη ERP!" + Environment.NewLine;
                    }

                    // The row is filled even when validation failed; it just is not sent.
                    dtr["ID"] = WarID;
                    dtr["CODE"] = string.IsNullOrEmpty(teCode.Text) ? (object)DBNull.Value : teCode.Text;
                    dtr["NOTES"] = string.IsNullOrEmpty(teDescr.Text) ? (object)DBNull.Value : teDescr.Text;
                    // Empty text becomes DBNull, so the row carries nulls instead of empty
                    // strings.
                    dtr["BRAID"] = string.IsNullOrEmpty(cbBra.EditValue.ToString()) ? (object)DBNull.Value : cbBra.EditValue.ToString();
                    dtr["BOID"] = string.IsNullOrEmpty(cbBOWar.EditValue.ToString()) ? (object)DBNull.Value : cbBOWar.EditValue.ToString();
                    // Commas are turned into dots and the text is parsed with the invariant culture,
                    // so "12.5" and "12,5" both give 12.5 whatever the machine's culture.
                    // Empty gives 0, not DBNull. Text that does not parse throws FormatException
                    // and ends in the catch below.
                    dtr["DistanceFromZeroPoint"] = string.IsNullOrEmpty(teDistanceFromZeroPoint.Text.ToString()) ? 0 : decimal.Parse(teDistanceFromZeroPoint.Text.Replace(',', '.'), CultureInfo.InvariantCulture);
                    dtr["M2"] = string.IsNullOrEmpty(teM2.Text.ToString()) ? 0 : decimal.Parse(teM2.Text.Replace(',', '.'), CultureInfo.InvariantCulture);
                    // Only a null EditValue becomes DBNull; an empty string is sent as it is.
                    dtr["InputShelfID"] = cbInputShelf.EditValue == null ? (object)DBNull.Value : cbInputShelf.EditValue.ToString();
                    dtr["ShelfPattern"] = string.IsNullOrEmpty(teShelfPattern.Text.ToString()) ? (object)DBNull.Value : teShelfPattern.Text;
                    // IsChecked is a nullable bool, so an indeterminate check box stores null.
                    dtr["ACTIVE"] = ceActive.IsChecked;
                    dt.Rows.Add(dtr);
                    ds.Tables.Add(dt);
                    if (string.IsNullOrEmpty(message))
                    {
                        result = await request.SaveWarehouse(ds);

                        if (result == 1)
                        {
                            DXMessageBox.Show("Οι αλλαγές αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            // The reload replaces every list and grid with the state the server
                            // now returns.
                            Set();
                        }
                        else
                            DXMessageBox.Show("Οι αλλαγές δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                        DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Uses the same tab logic, keyed by "Περιοχή:" plus the area ID and opening AreaDetails.
        /// </summary>
        private void grvAreaRows_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                var row = gcAreas.SelectedItem as DataRowView;
                Models.TabModel tabitem = new Models.TabModel("Περιοχή:" + row["ID"].ToString(), DevExpress.Utils.DefaultBoolean.True, new AreaDetails(row["ID"].ToString(), parentWindow), "0");
                bool flag = false;
                foreach (Models.TabModel item in parentWindow.Tabs)
                {
                    if (item.Title == "Περιοχή:" + row["ID"].ToString())
                    {
                        tabitem = item;
                        flag = true;
                        break;
                    }
                }

                if (flag)
                {
                    parentWindow.tbcMain.SelectedItem = tabitem;
                    parentWindow.CurrentTab = tabitem;
                }
                else
                {
                    parentWindow.Tabs.Add(tabitem);
                    parentWindow.tbcMain.SelectedItem = tabitem;
                    parentWindow.CurrentTab = tabitem;
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("grvAreaRows_RowDoubleClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Pieces cut from one shelf code by ParseLocation. A part whose letter is absent from the
        /// pattern is an empty string, and doKatopsi then groups all such shelves under that one
        /// empty key.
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
        /// Zero-based start index and length of each part within a shelf code, derived by doKatopsi
        /// from the letters W, D, S, F and P. A length of 0 means the part is not in the pattern.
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
        /// Keeps a shelf for drawing only if its code is non-empty and at least as long as the
        /// pattern text; the pattern object itself is not consulted. Every span ends inside the
        /// pattern text, so this length check keeps the Substring calls in ParseLocation in range.
        /// Example: pattern "WWDDSS" accepts "A10102" and "A1010299" but drops "A101".
        /// </summary>
        private bool IsValidLocation(string code, LocationPattern pattern, string patterntext)
        {
            if (string.IsNullOrEmpty(code)) return false;
            return code.Length >= patterntext.Length;
        }

        /// <summary>
        /// Cuts each part with Substring at its start and length. The code must be long enough,
        /// which the caller in doKatopsi ensures with IsValidLocation. Example: pattern
        /// "WWDDSSFFPP" gives starts 0, 2, 4, 6 and 8, each with length 2, so code "A101020304"
        /// yields A1, 01, 02, 03 and 04.
        /// </summary>
        public LocationParts ParseLocation(string code, LocationPattern pattern)
        {
            return new LocationParts
            {
                Warehouse = pattern.WarehouseLength > 0 ? code.Substring(pattern.WarehouseStart, pattern.WarehouseLength) : string.Empty,
                Aisle = pattern.AisleLength > 0 ? code.Substring(pattern.AisleStart, pattern.AisleLength) : string.Empty,
                Rack = pattern.RackLength > 0 ? code.Substring(pattern.RackStart, pattern.RackLength) : string.Empty,
                Floor = pattern.FloorLength > 0 ? code.Substring(pattern.FloorStart, pattern.FloorLength) : string.Empty,
                Position = pattern.PositionLength > 0 ? code.Substring(pattern.PositionStart, pattern.PositionLength) : string.Empty
            };

        }

        /// <summary>
        /// Redraws the shelf plan for a pattern. It finds each letter's span, keeps shelves whose
        /// codes pass IsValidLocation, and nests them by warehouse, aisle, rack and floor in
        /// bordered panels. Each warehouse panel goes on WarehouseCanvas, side by side when
        /// orientation is 0 or stacked when it is 1. Letters are matched case-sensitively, so a
        /// lower-case pattern finds no parts unless the caller upper-cases it, as katopsi_Click
        /// does.
        /// </summary>
        public void doKatopsi(string patternText)
        {
            try
            {

                // The old drawing is cleared first, so a failure partway through leaves a partial
                // plan, never a mix of old and new boxes.
                WarehouseCanvas.Children.Clear();

                int wStart = patternText.IndexOf('W');
                int wEnd = patternText.LastIndexOf('W');
                // A span runs from the first to the last W and includes any other letters between
                // them; for example "WXW" gives start 0 and length 3. A missing letter gives start
                // 0 and length 0.
                int wLine = wStart == -1 ? 0 : wEnd - wStart + 1;

                int dStart = patternText.IndexOf('D');
                int dEnd = patternText.LastIndexOf('D');
                int dLine = dStart == -1 ? 0 : dEnd - dStart + 1;

                int kStart = patternText.IndexOf('S');
                int kEnd = patternText.LastIndexOf('S');
                int kLine = kStart == -1 ? 0 : kEnd - kStart + 1;

                int oStart = patternText.IndexOf('F');
                int oEnd = patternText.LastIndexOf('F');
                int oLine = oStart == -1 ? 0 : oEnd - oStart + 1;

                int eStart = patternText.IndexOf('P');
                int eEnd = patternText.LastIndexOf('P');
                int eLine = eStart == -1 ? 0 : eEnd - eStart + 1;

                var pattern = new LocationPattern
                {
                    WarehouseStart = wStart == -1 ? 0 : wStart,  // Start 'W'
                    WarehouseLength = wLine,

                    AisleStart = dStart == -1 ? 0 : dStart,  // Start 'D'
                    AisleLength = dLine,

                    RackStart = kStart == -1 ? 0 : kStart,  // Start 'S'
                    RackLength = kLine,

                    FloorStart = oStart == -1 ? 0 : oStart,  // Start 'F'
                    FloorLength = oLine,

                    PositionStart = eStart == -1 ? 0 : eStart,  // Start 'P'
                    PositionLength = eLine
                };


                // Rows are ordered by shelf code text before grouping, and GroupBy keeps that
                // first-seen order inside each group.
                var boxes = dsWarDetails.Tables["Shelves"].AsEnumerable()
                    .Where(r => IsValidLocation(r["Κωδικός Ραφιού"].ToString(), pattern, patternText))
                    .OrderBy(r => r["Κωδικός Ραφιού"].ToString())
                    .Select(r =>
                    {
                        var parts = ParseLocation(r["Κωδικός Ραφιού"].ToString(), pattern);
                        return new { ID = r["ID"], Code = r["Κωδικός Ραφιού"].ToString(), Parts = parts };
                    }).ToList();

                // Warehouse groups are ordered by key as text. Shelves with no W span all fall
                // into one group with an empty key.
                var warehouses = boxes.GroupBy(x => x.Parts.Warehouse).OrderBy(g => g.Key);

                double currentTop = 20;
                double currentLeft = 20;

                foreach (var warehouse in warehouses)
                {

                    var warehouseBorder = new Border
                    {
                        BorderBrush = Brushes.DarkRed,
                        BorderThickness = new Thickness(3),
                        Padding = new Thickness(10),
                        Margin = new Thickness(10),
                        Background = Brushes.Transparent
                    };



                    var warehouseStack = new StackPanel { Orientation = Orientation.Vertical };
                    warehouseStack.Children.Add(new TextBlock
                    {
                        Text = $"Περιοχή {warehouse.Key}",
                        FontWeight = FontWeights.Bold,
                        FontSize = 18,
                        Foreground = Brushes.DarkRed,
                        Margin = new Thickness(5, 5, 5, 10)
                    });


                    // Orientation 0 stacks the aisles top to bottom inside a warehouse;
                    // orientation 1 lays them left to right.
                    var aisleContainer = new StackPanel() { Orientation = orientation == 0 ? Orientation.Vertical : Orientation.Horizontal };

                    var aisles = warehouse.GroupBy(x => x.Parts.Aisle).OrderBy(g => g.Key);

                    foreach (var aisle in aisles)
                    {
                        var aisleBorder = new Border
                        {
                            BorderBrush = Brushes.DarkBlue,
                            BorderThickness = new Thickness(2),
                            Padding = new Thickness(10),
                            Margin = new Thickness(10)
                        };

                        var aisleStack = new StackPanel { Orientation = Orientation.Vertical };
                        aisleStack.Children.Add(new TextBlock
                        {
                            Text = $"Διάδρομος {aisle.Key}",
                            FontWeight = FontWeights.Bold,
                            Foreground = Brushes.DarkBlue,
                            FontSize = 14,
                            Margin = new Thickness(5)
                        });


                        var rackStack = new StackPanel { Orientation = Orientation.Horizontal };

                        // Racks are not sorted again; they keep the order in which their first
                        // shelf codes appear.
                        var racks = aisle.GroupBy(x => x.Parts.Rack);
                        foreach (var rack in racks)
                        {
                            var rackBorder = new Border
                            {
                                BorderBrush = Brushes.Black,
                                BorderThickness = new Thickness(2),
                                Padding = new Thickness(5),
                                Margin = new Thickness(5),
                                Background = Brushes.LightGray
                            };

                            var rackStackPanel = new StackPanel { Orientation = Orientation.Vertical };
                            rackStackPanel.Children.Add(new TextBlock
                            {
                                Text = $"Ραφιέρα {rack.Key}",
                                FontWeight = FontWeights.Bold,
                                FontSize = 12,
                                HorizontalAlignment = HorizontalAlignment.Center,
                                Margin = new Thickness(0, 0, 0, 5)
                            });

                            // Floors are sorted descending, so the highest key is drawn at the top
                            // of the rack. Keys compare as text, so with unpadded numbers floor
                            // "9" is drawn above floor "10".
                            var floors = rack.GroupBy(x => x.Parts.Floor).OrderByDescending(g => g.Key);
                            foreach (var floor in floors)
                            {
                                var floorBorder = new Border
                                {
                                    Margin = new Thickness(2),
                                    Padding = new Thickness(2),
                                    BorderBrush = Brushes.Black,
                                    BorderThickness = new Thickness(1),
                                    Background = Brushes.LightBlue,
                                };
                                var floorStack = new StackPanel();
                                floorStack.Children.Add(new TextBlock
                                {
                                    Text = $"Όροφος:{floor.Key}",
                                    FontSize = 12,
                                    HorizontalAlignment = HorizontalAlignment.Center
                                });

                                // One row with one column per shelf on the floor, so each floor is
                                // a single line of equal-width boxes.
                                var floorGrid = new System.Windows.Controls.Primitives.UniformGrid
                                {
                                    Rows = 1,
                                    Columns = floor.Count()
                                };

                                foreach (var box in floor.OrderBy(x=>x.Parts.Position))
                                {
                                    // Tag carries the shelf ID. FindAllLevelBoxes recognises shelf
                                    // boxes by a non-null Tag, and Search_Click and the click
                                    // handlers read it, so the other borders in this drawing must
                                    // keep Tag null.
                                    var levelBox = new Border
                                    {
                                        Width = 70,
                                        Height = 30,
                                        Margin = new Thickness(1),
                                        Background = Brushes.White,
                                        BorderBrush = Brushes.Black,
                                        BorderThickness = new Thickness(0.5),
                                        Tag = box.ID,
                                        Child = new TextBlock
                                        {
                                            Text = box.Code,
                                            FontSize = 12,
                                            HorizontalAlignment = HorizontalAlignment.Center,
                                            VerticalAlignment = VerticalAlignment.Center
                                        }
                                    };
                                    // A single click shows the shelf's stock rows; a double click
                                    // opens the shelf tab.
                                    levelBox.MouseLeftButtonDown += LevelBox_MouseLeftButtonDown;

                                    floorGrid.Children.Add(levelBox);
                                }

                                floorStack.Children.Add(floorGrid);
                                floorBorder.Child = floorStack;
                                rackStackPanel.Children.Add(floorBorder);
                            }

                            rackBorder.Child = rackStackPanel;
                            rackStack.Children.Add(rackBorder);
                        }

                        aisleStack.Children.Add(rackStack);
                        aisleBorder.Child = aisleStack;
                        aisleContainer.Children.Add(aisleBorder);
                    }
                    warehouseStack.Children.Add(aisleContainer);
                    warehouseBorder.Child = warehouseStack;

                    // Side-by-side placement: each warehouse goes at currentLeft, which then moves
                    // right by an estimate of the panel's width.
                    if (orientation == 0)
                    {
                        Canvas.SetLeft(warehouseBorder, currentLeft);
                        Canvas.SetTop(warehouseBorder, 20);

                        WarehouseCanvas.Children.Add(warehouseBorder);

                        // Υπολογισμός πλάτους/μήκους
                        int maxAisles = warehouse.GroupBy(x => x.Parts.Aisle).Select(aisle =>
                            aisle.GroupBy(x => x.Parts.Rack).Select(rack =>
                                rack.GroupBy(x => x.Parts.Floor).Select(floor =>
                                    floor.Select(x => x.Parts.Position).Distinct().Count()
                                ).DefaultIfEmpty(0).Max()
                            ).Sum()
                        ).DefaultIfEmpty(0).Max();

                        int maxRacks = warehouse.GroupBy(x => x.Parts.Aisle).Select(aisle =>
                            aisle.GroupBy(x => x.Parts.Rack).Select(rack =>
                                rack.GroupBy(x => x.Parts.Floor).Select(floor =>
                                    floor.Select(x => x.Parts.Position).Distinct().Count()
                                ).DefaultIfEmpty(0).Max()
                            ).Sum()
                        ).DefaultIfEmpty(0).Max();

                        // For each aisle, sums over its racks the largest count of distinct
                        // non-empty positions on any floor, falling back to the box count when
                        // every position is empty, then takes the largest aisle total. Example: an
                        // aisle whose two racks have widest floors of 4 and 3 positions gives 7.
                        int maxHeight = warehouse.GroupBy(x => x.Parts.Aisle).Select(aisle =>
                            aisle.GroupBy(x => x.Parts.Rack).Select(rack =>
                                rack.GroupBy(x => x.Parts.Floor)
                                    .Select(floor =>
                                    {
                                        int htest = floor.Where(x => !string.IsNullOrEmpty(x.Parts.Position))
                                                         .Select(x => x.Parts.Position).Distinct().Count();
                                        return htest > 0 ? htest : floor.Count(); // fallback: αν όλα κενά, βάλε πόσοι είναι
                                    })
                                    .DefaultIfEmpty(0).Max()
                            ).Sum()
                        ).DefaultIfEmpty(0).Max();

                        // Width estimate: 85 per box plus 150. With maxHeight 7 the next warehouse
                        // starts 7 * 85 + 150 + 100 = 945 further right.
                        double height = maxHeight * 85 + 150;
                        currentLeft += height + 100;
                    }
                    else
                    {
                        // Stacked placement: each warehouse goes at currentTop, which then moves
                        // down by an estimate of the panel's height.
                        Canvas.SetLeft(warehouseBorder, 20);
                        Canvas.SetTop(warehouseBorder, currentTop);

                        WarehouseCanvas.Children.Add(warehouseBorder);

                        // Υπολογισμός πλάτους/μήκους
                        int maxAisles = warehouse.GroupBy(x => x.Parts.Aisle).SelectMany(g => g.GroupBy(y => y.Parts.Rack)).Max(rack => rack.Count());
                        // maxRacks here is the largest number of distinct floors in any rack of
                        // this warehouse, which drives the height estimate.
                        int maxRacks = warehouse.GroupBy(x => x.Parts.Aisle).SelectMany(g => g.GroupBy(y => y.Parts.Rack)).Max(rack => rack.GroupBy(x => x.Parts.Floor).Count());
                        int maxHeight = warehouse.GroupBy(x => new { x.Parts.Aisle, x.Parts.Rack, x.Parts.Floor }).Max(g => g.Select(x => x.Parts.Position).Distinct().Count());

                        double lineHeight = 70;
                        // Height estimate: 70 per floor plus 80. With 3 floors the next warehouse
                        // starts 3 * 70 + 80 + 125 = 415 lower.
                        double height = maxRacks * lineHeight + 80;
                        currentTop += height + 125;
                    }

                }

            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("doKatopsi", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Walks the visual tree depth first and collects every Border with a non-null Tag, which
        /// in the drawing are the shelf boxes. It also descends into matched borders. Only elements
        /// already in the visual tree are found. Returns null if the walk throws.
        /// </summary>
        public List<Border> FindAllLevelBoxes(DependencyObject parent)
        {
            try
            {
                var result = new List<Border>();

                int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
                for (int i = 0; i < childrenCount; i++)
                {
                    var child = VisualTreeHelper.GetChild(parent, i);

                    if (child is Border b && b.Tag != null)
                        result.Add(b);

                    result.AddRange(FindAllLevelBoxes(child));
                }

                return result;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Layout mode for doKatopsi. The starting value 1 stacks warehouses vertically with aisles
        /// in a row; 0 places warehouses side by side with aisles in a column.
        /// </summary>
        int orientation = 1;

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

            // Redraws from txtPattern as typed, without the upper-casing that katopsi_Click
            // applies.
            doKatopsi(txtPattern.Text);
        }

        /// <summary>
        /// Shows the clicked shelf box's stock in gcRacks. It keeps the WST rows whose ShelfID text
        /// equals the box's Tag and titles the grid view with the code text drawn in the box.
        /// </summary>
        private void Rack_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var clickedBox = sender as Border;
                var shelvesnotes = clickedBox.Child as TextBlock;
                string shelfid = clickedBox.Tag.ToString();
                string shelf = shelvesnotes.Text;
                
                grvRackRows.Header = "Ράφι: " + shelf;

                var filteredRows = dsWarDetails.Tables["WST"].AsEnumerable().Where(x => x["ShelfID"].ToString() == shelfid);
                // CopyToDataTable throws on an empty sequence, so the empty case clears the grid
                // instead.
                if (filteredRows.Count() > 0)
                {
                    gcRacks.ItemsSource = filteredRows.CopyToDataTable();
                    gcRacks.Columns["stoID"].Visible = false;
                    gcRacks.Columns["Ράφι"].Visible = false;
                    gcRacks.Columns["PalletCode"].Visible = Properties.Settings.Default.PalletModuleEnabled;
                    gcRacks.Columns["PalletCode"].Header = Properties.Settings.Default.PalletModule == "Pallet" ? "Παλέτα" : "Περιέκτης";
                    gcRacks.Columns["ShelfID"].Visible = false;
                    gcRacks.Columns["Χρέωση"].Visible = false;
                    gcRacks.Columns["Πίστωση"].Visible = false;
                    gcRacks.Columns["WSTOID"].Visible = false;
                    // Applies the same nonzero filter as the main stock grid, regardless of
                    // hideZeroBalance.
                    gcRacks.FilterString = "([Υπόλοιπο] <> 0)";
                }
                else
                    gcRacks.ItemsSource = null;
                
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        /// <summary>
        /// Highlights in red every shelf box that holds at least one WST row whose "Κωδικός
        /// Είδους", "Περιγραφή Είδους", "Παρτίδα" or "S/N" text contains the search text. Case is
        /// ignored by upper-casing both sides. All boxes are reset to white first. An empty search
        /// text matches every row, so every box with stock rows turns red.
        /// </summary>
        private void Search_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string searchText = txtItem.Text.ToUpper();
                List<Border> boxes = FindAllLevelBoxes(WarehouseCanvas);

                foreach (var w in boxes)
                {
                    w.Background = Brushes.White;
                }

                var test = dsWarDetails.Tables["WST"].AsEnumerable().Where(x => x["Κωδικός Είδους"].ToString().ToUpper().Contains(searchText) || x["Περιγραφή Είδους"].ToString().ToUpper().Contains(searchText) || x["Παρτίδα"].ToString().ToUpper().Contains(searchText) || x["S/N"].ToString().ToUpper().Contains(searchText));

                foreach (var row in test)
                {
                    string findItemOnShelfID = row["ShelfID"].ToString();
                    
                    foreach (var w in boxes)
                    {
                        // Each matching row scans all boxes, so the work grows with matching rows
                        // times boxes.
                        if (w.Tag.ToString() == findItemOnShelfID)
                        {
                            w.Background = Brushes.Red;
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
            ApplyZoom(1.2); // 20% zoom in
        }

        private void ZoomOut_Click(object sender, RoutedEventArgs e)
        {
            ApplyZoom(0.8); // 20% zoom out
        }

        private void ZoomReset_Click(object sender, RoutedEventArgs e)
        {
            // Resets the scale and _zoom together but leaves the transform centre where the last
            // Ctrl+wheel zoom put it.
            zoomTransform.ScaleX = 1.0;
            zoomTransform.ScaleY = 1.0;
            _zoom = 1.0;
        }

        /// <summary>
        /// Multiplies the current scale by factor and applies it to both axes. If the result falls
        /// outside 0.3 to 5.0, nothing changes. Example: at 4.5, zooming in gives 5.4, which is
        /// rejected, so the scale stays at 4.5 instead of stopping at 5.0.
        /// </summary>
        private void ApplyZoom(double factor)
        {
            double newZoom = zoomTransform.ScaleX * factor;

            if (newZoom < 0.3 || newZoom > 5.0) // Limits: min 30%, max 500%
                return;

            zoomTransform.ScaleX = newZoom;
            zoomTransform.ScaleY = newZoom;
            // _zoom is kept equal to the scale, so ZoomAt starts from the same value.
            _zoom = newZoom;
        }

        private void Canvas_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Starts a drag pan. The pointer position is stored relative to this control, and the
            // mouse is captured to the canvas so moves and the release still arrive after the
            // pointer leaves it.
            _start = e.GetPosition(this);
            _dragging = true;
            Mouse.Capture(WarehouseCanvas);
        }

        private void Canvas_MouseUp(object sender, MouseButtonEventArgs e)
        {
            _dragging = false;
            Mouse.Capture(null);
        }

        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_dragging) return;

            Point currentMouse = e.GetPosition(this);
            // The delta is measured from the previous move event because _start is updated at the
            // end. Dragging right by 10 lowers the horizontal offset by 10, so the content follows
            // the pointer.
            var deltaX = currentMouse.X - _start.X;
            var deltaY = currentMouse.Y - _start.Y;

            // Scroll the canvas
            var scrollViewer = (ScrollViewer)WarehouseCanvas.GetParent();

            if (scrollViewer != null)
            {
                scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset - deltaX);
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - deltaY);
            }

            _start = currentMouse;
        }

        private void katopsi_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Upper-cases the typed pattern, so lower-case w, d, s, f and p also work here.
                string pattern = txtPattern.Text.ToUpper();

                doKatopsi(pattern);
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        private void LevelBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The first press of a double click also arrives with ClickCount 1, so a double
                // click first shows the shelf's stock and then opens its tab.
                if (e.ClickCount == 2)
                {
                    // Double-click
                    var clickedBox = sender as Border;
                    // Tag holds the shelf ID set in doKatopsi. The title uses the same "Ράφι:" key
                    // as the shelf grid, so both routes find and reuse one tab.
                    object tagValue = clickedBox.Tag;

                    Models.TabModel tabitem = new Models.TabModel("Ράφι:" + tagValue.ToString(), DevExpress.Utils.DefaultBoolean.True, new ShelfDetails(tagValue.ToString(), parentWindow), "0");
                    bool flag = false;
                    foreach (Models.TabModel item in parentWindow.Tabs)
                    {
                        if (item.Title == "Ράφι:" + tagValue.ToString())
                        {
                            tabitem = item;
                            flag = true;
                            break;
                        }
                    }

                    if (flag)
                    {
                        parentWindow.tbcMain.SelectedItem = tabitem;
                        parentWindow.CurrentTab = tabitem;
                    }
                    else
                    {
                        parentWindow.Tabs.Add(tabitem);
                        parentWindow.tbcMain.SelectedItem = tabitem;
                        parentWindow.CurrentTab = tabitem;
                    }
                }
                else if (e.ClickCount == 1)
                {
                    Rack_Click(sender, e);
                }
            }
            catch (Exception ex) 
            { }
        }

        Point _start;
        bool _dragging;

        private void BtnToggleFilters_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closed and AutoHidden are set together. The button shows < while the panel is
                // open and > while it is closed.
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
            catch (Exception ex)          
            {
            }
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                // Only zoom if Ctrl is pressed
                if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)))
                {
                    // Each wheel notch scales by 1.1 in or 0.9 out. Because 1.1 * 0.9 = 0.99, one
                    // notch in followed by one out does not return exactly to the original size.
                    double zoomFactor = e.Delta > 0 ? 1.1 : 0.9;

                    // Get mouse position relative to canvas
                    System.Windows.Point mousePos = e.GetPosition(WarehouseCanvas);

                    // Zoom towards the mouse position
                    ZoomAt(mousePos, zoomFactor);

                    e.Handled = true; // Prevent ScrollViewer from scrolling
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Current scale shared by ApplyZoom, ZoomReset_Click and ZoomAt.
        /// </summary>
        private double _zoom = 1.0;

        /// <summary>
        /// Multiplies _zoom by the factor, clamps it to the range 0.3 to 5.0, applies it to both
        /// axes and sets the transform centre to the pointer position. Unlike ApplyZoom it clamps
        /// instead of ignoring the step: from 4.8, a factor of 1.1 gives 5.28, which is stored as
        /// 5.0.
        /// </summary>
        private void ZoomAt(System.Windows.Point center, double zoomFactor)
        {
            try
            {
                // Zoom factor
                double oldZoom = _zoom;
                _zoom *= zoomFactor;

                // Clamp zoom
                if (_zoom < 0.3) _zoom = 0.3;
                if (_zoom > 5.0) _zoom = 5.0;

                zoomFactor = _zoom / oldZoom;

                // Keep the content under the mouse fixed
                double dx = center.X * oldZoom;
                double dy = center.Y * oldZoom;

                double dx2 = center.X * _zoom;
                double dy2 = center.Y * _zoom;

                double shiftX = dx2 - dx;
                double shiftY = dy2 - dy;

                zoomTransform.ScaleX = _zoom;
                zoomTransform.ScaleY = _zoom;

                // Center zoom on mouse
                zoomTransform.CenterX = center.X;
                // Scaling about the pointer position keeps the canvas point under the pointer in
                // place for this step.
                zoomTransform.CenterY = center.Y;
            }
            catch (Exception ex) { }

        }

    }
}
