/*
 * Shows one warehouse for editing: its header fields, areas, shelves and stock rows all come from
 * a single GetWarDetails call on WarID and are bound to DevExpress editors and grids. Set does
 * this loading and also fills the branch and back-office warehouse lookups, picking the
 * back-office query from the BackOfficeType setting; the Refresh button runs it again.
 * Double-clicking an area, shelf or stock row opens or focuses a tab on the parent MainWindow,
 * matched by tab title. SaveButton_Click validates the header fields, packs them into a one-row
 * DataTable and sends it through SaveWarehouse, while a toggle button switches the stock grid
 * between hiding and showing zero balances.
 */
using DevExpress.Data.Filtering;
using DevExpress.Data.Helpers;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using AlnoRexWMS.Windows;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;


namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for WarehouseDetails.xaml
    /// </summary>
    public partial class WarehouseDetails : UserControl
    {
        /// <summary>
        /// Key of the warehouse shown here; used by every GetWarDetails call, handed to the area
        /// dialog, the shelf dialog and the print window, and written as the ID of the saved row.
        /// </summary>
        public string WarID;
        /// <summary>
        /// Latest result of GetWarDetails. Both Set and OnShelfWindowClosing replace it, and its
        /// tables WarDetails, Areas, Shelves and WST feed the editors and grids.
        /// </summary>
        DataSet dsWarDetails;
        DataSet dsViews;
        /// <summary>
        /// Branch lookup entries for cbBra. Set rebuilds the collection as empty on each run, so a
        /// refresh does not append a second copy of every branch.
        /// </summary>
        private ObservableCollection<Model> BRAS { get; set; }
        /// <summary>
        /// Back-office warehouse lookup entries for cbBOWar, rebuilt the same way on every Set run.
        /// </summary>
        private ObservableCollection<Model> BOWars { get; set; }

        /// <summary>
        /// Set replaces this with an empty table on each run; the shelves grid itself binds to the
        /// Shelves table of dsWarDetails.
        /// </summary>
        public virtual System.Data.DataTable Shelves { get; set; }

        /// <summary>
        /// Client for the REST calls made here: GetWarDetails, the two combobox fills and
        /// SaveWarehouse.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Host window; it provides the current user for ApplyUserPrevilages, the Tabs collection
        /// and tbcMain for detail tabs, and the owner of the print previews.
        /// </summary>
        MainWindow parentWindow;
        /// <summary>
        /// True while stock rows with a zero Υπόλοιπο are filtered out. It starts true to match the
        /// filter that Set applies.
        /// </summary>
        public bool hideZeroBalance;
        /// <summary>
        /// InitializeComponent must run before Set and ApplyUserPrevilages, because both use the
        /// named controls. Set is async void, so the constructor returns before the data arrives,
        /// and a load error is shown by Set itself rather than thrown here.
        /// </summary>
        public WarehouseDetails(string warID,MainWindow parentWindow)
        {
            this.WarID = warID;
            this.parentWindow = parentWindow;
            request = new RestRequests();
            InitializeComponent();
            DataContext = this;
            hideZeroBalance = true;
            Set();
            ApplyUserPrevilages();

        }

        /// <summary>
        /// Awaits GetWarDetails first, copies row 0 of WarDetails into the header editors, binds
        /// the three grids, and only then awaits the lookup queries. The combos receive EditValue
        /// from BRAID and BOID before they have any items; both sides are uppercased so these IDs
        /// match the lookup IDs once the items are bound. Any exception, for example an empty
        /// WarDetails table making Rows[0] fail, goes to the message box and ends the load at that
        /// point.
        /// </summary>
        public async void Set()
        {
            try
            {
                // The wait cursor stays up across all the awaits below and is disposed when the
                // block ends, whether it ends normally or through an exception.
                using (WaitCursor wait = new WaitCursor())
                {
                    dsWarDetails = new DataSet();
                    Shelves = new DataTable();
                    BRAS = new ObservableCollection<Model>();
                    BOWars = new ObservableCollection<Model>();

                    dsWarDetails = await request.GetWarDetails(WarID);

                    this.teCode.Text = (dsWarDetails.Tables["WarDetails"].Rows[0]["CODE"].ToString());
                    this.teDescr.Text = (dsWarDetails.Tables["WarDetails"].Rows[0]["NOTES"].ToString());
                    // ACTIVE must read as True or False in any letter case; any other text makes
                    // Boolean.Parse throw and stops the load here.
                    this.ceActive.IsChecked = Boolean.Parse(dsWarDetails.Tables["WarDetails"].Rows[0]["ACTIVE"].ToString());
                    this.cbBra.EditValue = (dsWarDetails.Tables["WarDetails"].Rows[0]["BRAID"].ToString().ToUpper());
                    this.cbBOWar.EditValue = (dsWarDetails.Tables["WarDetails"].Rows[0]["BOID"].ToString().ToUpper());
                    this.teDistanceFromZeroPoint.Text = dsWarDetails.Tables["WarDetails"].Rows[0]["DistanceFromZeroPoint"].ToString();
                    this.teM2.Text = dsWarDetails.Tables["WarDetails"].Rows[0]["M2"].ToString();

                    // ---- Περιοχές ---- //
                    this.gcAreas.ItemsSource = dsWarDetails.Tables["Areas"];
                    // Columns whose header caption contains "ID" are hidden. The test is a
                    // case-sensitive substring match, so "ShelfID" is hidden while "Id" stays
                    // visible.
                    foreach (GridColumn column in grvAreaRows.VisibleColumns)
                    {
                        column.HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
                        if (column.HeaderCaption.ToString().Contains("ID"))
                            column.Visible = false;
                    }

                    // ---- Ράφια ---- //
                    this.gcShelves.ItemsSource = dsWarDetails.Tables["Shelves"];
                    // The shelves grid uses the same centring and ID-hiding rule as the areas
                    // grid.
                    foreach (GridColumn column in grvShelvesRows.VisibleColumns)
                    {
                        column.HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
                        if (column.HeaderCaption.ToString().Contains("ID"))
                            column.Visible = false;
                    }

                    // The select list joins Code and Description as "Code - Description" for
                    // display. IDs are uppercased so they match the uppercased BRAID already
                    // placed in cbBra.EditValue.
                    DataSet dsBRA = await request.FillMobileCombobox("ID,Code+ ' - ' +Description as Description", "BRA");
                    foreach (DataRow row in dsBRA.Tables[0].Rows)
                    {
                        BRAS.Add(new Model { ID = row["ID"].ToString().ToUpper(), Description = row["Description"].ToString() });

                    }

                    DataSet dsBoWar = new DataSet();
                    // BackOfficeType from the connection settings picks the query. 0 and 3 read
                    // orgvw_warehouse with + concatenation, 2 reads z_orgvw_warehouse with ||
                    // concatenation, and 4 reads z_orgvw_warehouse with +. Any other value leaves
                    // BOWars empty, and a non-numeric setting makes Int32.Parse throw.
                    int coreType = Int32.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());
                    if (coreType == 0 || coreType == 3)
                    {
                        dsBoWar = await request.FillBackOfficeCombobox("BOID as ID,Code+ ' - ' +NOTES as Description", "orgvw_warehouse order by code");
                        foreach (DataRow row in dsBoWar.Tables[0].Rows)
                        {
                            BOWars.Add(new Model { ID = row["ID"].ToString().ToUpper(), Description = row["Description"].ToString() });

                        }
                    }
                    else if (coreType == 2)
                    {
                        // The GROUP BY on boid, Code and NOTES folds repeated rows for the same
                        // warehouse into one lookup entry.
                        dsBoWar = await request.FillBackOfficeCombobox("BOID as ID,Code ||' - '|| NOTES as Description", "z_orgvw_warehouse group by boid,Code,NOTES order by code");
                        foreach (DataRow row in dsBoWar.Tables[0].Rows)
                        {
                            BOWars.Add(new Model { ID = row["ID"].ToString().ToUpper(), Description = row["Description"].ToString() });

                        }
                    }
                    else if (coreType == 4)
                    {
                        dsBoWar = await request.FillBackOfficeCombobox("BOID as ID,Code+ ' - ' +NOTES as Description", "z_orgvw_warehouse order by code");
                        foreach (DataRow row in dsBoWar.Tables[0].Rows)
                        {
                            BOWars.Add(new Model { ID = row["ID"].ToString().ToUpper(), Description = row["Description"].ToString() });

                        }
                    }
                    
                    // Item sources are bound after both lists are filled. With ValueMember set to
                    // ID, the EditValue set earlier resolves to the matching Description.
                    this.cbBra.ItemsSource = BRAS;
                    this.cbBra.DisplayMember = "Description";
                    this.cbBra.ValueMember = "ID";

                    this.cbBOWar.ItemsSource = BOWars;
                    this.cbBOWar.DisplayMember = "Description";
                    this.cbBOWar.ValueMember = "ID";

                    // ---- Απόθεμα ---- //
                    this.gcWMS.ItemsSource = dsWarDetails.Tables["WST"];
                    // These key columns are hidden by field name rather than by the caption rule
                    // used for the other grids. stoID stays in the row data and is read by
                    // GrvWMSRows_MouseDoubleClick.
                    this.gcWMS.Columns["ShelfID"].Visible = false;
                    this.gcWMS.Columns["WSTOID"].Visible = false;
                    this.gcWMS.Columns["stoID"].Visible = false;

                    // Starts with zero balances hidden, which is the state hideZeroBalance = true
                    // describes; the criteria names the column Υπόλοιπο.
                    this.gcWMS.FilterString = "([Υπόλοιπο] <> 0)";

                    foreach (GridColumn column in grvWMSRows.VisibleColumns)
                    {
                        column.HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
                    }
                    // Sizes the area columns to their content once the rows are bound.
                    grvAreaRows.BestFitColumns();
                }
            }
            catch (Exception ex)
            {
                // Returning here leaves the combos and grids bound to whatever had been set before
                // the failure.
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

        }
        /// <summary>
        /// Only a user type whose Description is exactly "User" loses the Save button; every other
        /// type keeps it. The constructor calls this once.
        /// </summary>
        public void ApplyUserPrevilages()
        {
            if (parentWindow.currentUser.usertype.Description == "User")
            {
                this.btnSave.Visibility = Visibility.Collapsed;
            }
        }
        #region Περιοχές
        private async void BtnDeleteArea_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataRowView selectedArea = this.gcAreas.SelectedItem as DataRowView;
                if (selectedArea != null)
                {
                    string AreaID = selectedArea["ID"].ToString();
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        private void BtnInsertArea_Click(object sender, RoutedEventArgs e)
        {
            // Passes WarID and this control to the dialog; ShowDialog blocks until the dialog
            // closes.
            AddAreaToWarehouse win = new AddAreaToWarehouse(WarID,this);
            win.ShowDialog();
        }

        #endregion
        #region Ράφια
        private void BtnInsertShelf_Click(object sender, RoutedEventArgs e)
        {
            // The warehouse combo is preset to WarID and disabled, so the new shelf is tied to
            // this warehouse. The Closing handler is attached before ShowDialog, so the shelves
            // grid reloads however the window is closed.
            CreateShelf win = new CreateShelf();
            win.cbWar.EditValue = WarID;
            win.cbWar.IsEnabled = false;
            win.Closing += new CancelEventHandler(OnShelfWindowClosing);
            win.ShowDialog();
        }

        /// <summary>
        /// Fetches the whole warehouse again but rebinds only the shelves grid and reapplies its
        /// header rule. Header fields, areas and stock keep their earlier binding, although
        /// dsWarDetails now holds the new data set. Because the handler is async void, the window
        /// finishes closing before the reload completes.
        /// </summary>
        public async void OnShelfWindowClosing(object sender, CancelEventArgs e)
        {
            try
            {
                dsWarDetails = await request.GetWarDetails(WarID);
                // ---- Ράφια ---- //
                this.gcShelves.ItemsSource = dsWarDetails.Tables["Shelves"];
                foreach (GridColumn column in grvShelvesRows.VisibleColumns)
                {
                    column.HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
                    if (column.HeaderCaption.ToString().Contains("ID"))
                        column.Visible = false;
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

        }

        void Export_ShelfClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // The preview is owned by the parent window. Errors are logged through SetError
                // under the name ExportButton_Click, as in the two other export handlers.
                this.grvShelvesRows.ShowPrintPreviewDialog(this.parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion
        #region Εκτυπώσεις
        void Export_AreaClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Same preview pattern, applied to the areas grid.
                this.grvAreaRows.ShowPrintPreviewDialog(this.parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        void Export_WMSClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Same preview pattern, applied to the stock grid.
                this.grvWMSRows.ShowPrintPreviewDialog(this.parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #endregion
        /// <summary>
        /// Flips hideZeroBalance together with the stock filter, the button caption and the icon.
        /// Clearing FilterString shows every row, and restoring ([Υπόλοιπο] &lt;&gt; 0) hides zero
        /// balances again. While every row is shown the icon is State_ItemVisibility_Hide; while
        /// zeros are filtered it is State_ItemVisibility_Show.
        /// </summary>
        private async void ShowHideZeroValues_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataRowView row = gcWMS.SelectedItem as DataRowView;
                if (hideZeroBalance == true)
                {
                    this.gcWMS.FilterString = "";
                    this.btnShowHideZeroValues.Content = "Απόκρυψη Μηδενικών Αποθεμάτων";
                    System.Windows.Media.ImageSource imageSource = btnShowHideZeroValues.Glyph;

                    btnShowHideZeroValues.Glyph = DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(
                    DevExpress.Xpf.Core.DXImageHelper.GetImageUri("SvgImages\\XAF\\State_ItemVisibility_Hide.svg"), null, null, null, null, null, true, true);
                    hideZeroBalance = false;
                }
                else
                {
                    this.gcWMS.FilterString = "([Υπόλοιπο] <> 0)";
                    this.btnShowHideZeroValues.Content = "Εμφάνιση Μηδενικών Αποθεμάτων";
                    btnShowHideZeroValues.Glyph = DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(
                    DevExpress.Xpf.Core.DXImageHelper.GetImageUri("SvgImages\\XAF\\State_ItemVisibility_Show.svg"), null, null, null, null, null, true, true);
                    hideZeroBalance = true;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("ShowHideZeroValues_Click", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Reloads everything through Set, which also rebuilds the lookup lists and sets the stock
        /// filter back to hiding zero balances.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        private void PrintClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The print window receives the string "Warehouses" and this warehouse's ID;
                // ShowDialog blocks until it closes.
                PrintWindow printWin = new PrintWindow("Warehouses", this.WarID);
                printWin.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the selected shelf in a ShelfDetails tab. A new control is created on every
        /// double-click, but it is added only when no tab is titled "Ράφι:" plus the shelf ID;
        /// otherwise the existing tab is selected and the new control is dropped. With no selected
        /// row, shelf is null and the indexer throws, and the catch reports it.
        /// </summary>
        void GrvShelvesRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                DataRowView shelf = this.gcShelves.SelectedItem as DataRowView;
                Type windowType = typeof(ShelfDetails);
                bool tabFound = false;
                // Activator finds the ShelfDetails constructor that takes a string and a
                // MainWindow, matching the two arguments passed here.
                UserControl frm = (UserControl)Activator.CreateInstance(windowType, shelf["ID"].ToString(),this.parentWindow);
                TabModel currentTab = new TabModel("Ράφι:" + shelf["ID"].ToString(), DevExpress.Utils.DefaultBoolean.False, frm, "0");
                foreach (TabModel tab in parentWindow.Tabs)
                {
                    if (tab.Title == "Ράφι:" + shelf["ID"].ToString())
                    {
                        currentTab = tab;
                        tabFound = true;
                        break;
                    }
                }
                if (tabFound == true)
                {
                    parentWindow.tbcMain.SelectedItem = currentTab;
                    parentWindow.CurrentTab = currentTab;
                }
                else
                {
                    parentWindow.Tabs.Add(currentTab);
                    parentWindow.tbcMain.SelectedItem = currentTab;
                    parentWindow.CurrentTab = currentTab;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("GrvShelvesRows_MouseDoubleClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same open-or-focus pattern for ItemsDetails, keyed on the hidden stoID column with
        /// titles of "Είδος:" plus that ID, so two stock rows of the same item share one tab.
        /// </summary>
        void GrvWMSRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                DataRowView item = this.gcWMS.SelectedItem as DataRowView;
                Type windowType = typeof(ItemsDetails);
                bool tabFound = false;
                UserControl frm = (UserControl)Activator.CreateInstance(windowType, item["stoID"].ToString(), this.parentWindow);
                TabModel currentTab = new TabModel("Είδος:" + item["stoID"].ToString(), DevExpress.Utils.DefaultBoolean.False, frm, "0");
                foreach (TabModel tab in parentWindow.Tabs)
                {
                    if (tab.Title == "Είδος:" + item["stoID"].ToString())
                    {
                        currentTab = tab;
                        tabFound = true;
                        break;
                    }
                }
                if (tabFound == true)
                {
                    parentWindow.tbcMain.SelectedItem = currentTab;
                    parentWindow.CurrentTab = currentTab;
                }
                else
                {
                    parentWindow.Tabs.Add(currentTab);
                    parentWindow.tbcMain.SelectedItem = currentTab;
                    parentWindow.CurrentTab = currentTab;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("GrvWMSRows_MouseDoubleClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// Opens the dropdown on any left mouse press on a ComboBoxEdit, so clicking the text area
        /// also shows the list; other senders are ignored.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var editor = sender as ComboBoxEdit;
            if (editor != null)
                editor.IsPopupOpen = true;
        }
        /// <summary>
        /// Builds a one-row table that mirrors the header fields and sends it with SaveWarehouse.
        /// Validation gathers every missing-field message first, so the user sees them all in one
        /// box. The row is built before the message check, so a number that cannot be parsed throws
        /// before any validation message appears. Only a result of 1 counts as success.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            string message = String.Empty;
            int result = 0;
            using (WaitCursor wait = new WaitCursor())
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
                    dt.Columns.Add("ACTIVE");
                    DataRow dtr = dt.NewRow();
                    if (String.IsNullOrEmpty(teCode.Text))
                    {
                        message = message + "Δηλώστε Κωδικό!" + Environment.NewLine;
                    }
                    if (String.IsNullOrEmpty(teDescr.Text))
                    {
                        message = message + "Δηλώστε Περιγραφή!" + Environment.NewLine;
                    }
                    // A combo counts as filled when an item is selected or EditValue holds text.
                    // An EditValue loaded from BRAID therefore passes even when that ID is not
                    // among the listed branches.
                    if (cbBra.SelectedIndex == -1 && String.IsNullOrEmpty(cbBra.EditValue?.ToString()))
                    {
                        message = message + "Δηλώστε Υποκατάστημα!" + Environment.NewLine;
                    }
                    if (cbBOWar.SelectedIndex == -1 && String.IsNullOrEmpty(cbBOWar.EditValue?.ToString()))
                    {
                        message = message + "Δηλώστε Αποθήκη ERP!" + Environment.NewLine;
                    }
                    dtr["ID"] = WarID;
                    // Empty text fields are sent as null rather than as empty strings.
                    dtr["CODE"] = (String.IsNullOrEmpty(teCode.Text)) ? null : teCode.Text;
                    dtr["NOTES"] = (String.IsNullOrEmpty(teDescr.Text)) ? null : teDescr.Text;
                    dtr["BRAID"] = (String.IsNullOrEmpty(cbBra.EditValue?.ToString())) ? null : cbBra.EditValue.ToString();
                    dtr["BOID"] = (String.IsNullOrEmpty(cbBOWar.EditValue?.ToString())) ? null : cbBOWar.EditValue.ToString();
                    // An empty field is saved as 0. Commas become dots before parsing with the
                    // invariant culture, so "12,5" and "12.5" are both read as 12.5.
                    dtr["DistanceFromZeroPoint"] = (String.IsNullOrEmpty(teDistanceFromZeroPoint.Text.ToString())) ? 0 : decimal.Parse(teDistanceFromZeroPoint.Text.Replace(',', '.'), CultureInfo.InvariantCulture);
                    // M2 follows the same rule: an empty field becomes 0 and commas become dots.
                    // Text that still is not a number makes decimal.Parse throw, which lands in
                    // the catch below, and nothing is sent.
                    dtr["M2"] = (String.IsNullOrEmpty(teM2.Text.ToString())) ? 0 : decimal.Parse(teM2.Text.Replace(',', '.'), CultureInfo.InvariantCulture);
                    // ACTIVE receives the nullable IsChecked value unchanged.
                    dtr["ACTIVE"] = ceActive.IsChecked;
                    dt.Rows.Add(dtr);
                    ds.Tables.Add(dt);
                    if (String.IsNullOrEmpty(message))
                    {
                        result = await request.SaveWarehouse(ds);
                        // On success the form keeps its current values; none of the grids are
                        // reloaded.
                        if (result == 1)
                        {
                            DXMessageBox.Show("Οι αλλαγές αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                            return;
                        }
                        else
                            DXMessageBox.Show("Οι αλλαγές δεν αποθηκέυτηκαν", "Αποτυχία!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                        DXMessageBox.Show(message, "Προσοχή!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                catch (Exception ex)
                {
                    // Failures are written to the console here instead of going through SetError
                    // like the other handlers.
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

            }
        }

        /// <summary>
        /// Same open-or-focus pattern for AreaDetails, with tab titles of "Περιοχή:" plus the area
        /// ID.
        /// </summary>
        private void grvAreaRows_RowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                DataRowView area = this.gcAreas.SelectedItem as DataRowView;
                Type windowType = typeof(AreaDetails);
                bool tabFound = false;
                UserControl frm = (UserControl)Activator.CreateInstance(windowType, area["ID"].ToString(),this.parentWindow);
                TabModel currentTab = new TabModel("Περιοχή:" + area["ID"].ToString(), DevExpress.Utils.DefaultBoolean.False, frm, "0");
                foreach (TabModel tab in parentWindow.Tabs)
                {
                    if (tab.Title == "Περιοχή:" + area["ID"].ToString())
                    {
                        currentTab = tab;
                        tabFound = true;
                        break;
                    }
                }
                if (tabFound == true)
                {
                    parentWindow.tbcMain.SelectedItem = currentTab;
                    parentWindow.CurrentTab = currentTab;
                }
                else
                {
                    parentWindow.Tabs.Add(currentTab);
                    parentWindow.tbcMain.SelectedItem = currentTab;
                    parentWindow.CurrentTab = currentTab;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("grvAreaRows_RowDoubleClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
