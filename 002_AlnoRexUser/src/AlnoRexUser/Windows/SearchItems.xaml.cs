/*
 * Implements a stock-item search dialog that several host screens open, and it hands the chosen
 * items back to whichever host opened it. Each constructor stores one host and, where the host
 * provides one, its current user, then calls Set to read the image folder and the optional paging
 * column from the server settings. Search fills a table grid from the server and a card grid from
 * a copy of the same data, with a picture added for each row. A double-click or OK passes the
 * selected rows to the one non-null host, checked in a fixed order, and then closes the window.
 * The AddSetItem and CreateLot constructors search at once, and a single match is returned without
 * the user choosing it.
 */
using AlnoRexWMS.Windows;
using DevExpress.Xpf.Core;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using AlnoRexUser.Views;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using AlnoRex.Windows;
using DevExpress.Xpf.Editors.Settings;
using AlnoRexUser.Entities;

namespace AlnoRexUser.Windows
{
    /// <summary>
    /// Interaction logic for SearchItems.xaml
    /// </summary>
    public partial class SearchItems : ThemedWindow
    {

        /// <summary>
        /// Server access object; each constructor creates it before Set or Search use it.
        /// </summary>
        private RestRequests request;
        /// <summary>
        /// Result of the last search; its first table backs the table grid gcItems.
        /// </summary>
        private DataSet dsItems;
        /// <summary>
        /// Copy of dsItems with an extra "Image" byte-array column, backing the card grid, so the
        /// picture column never appears in the table grid.
        /// </summary>
        private DataSet dsCardItems;
        /// <summary>
        /// Host fields: each constructor sets exactly one of these, and the selection handlers test
        /// them in order to decide where the result goes.
        /// </summary>
        AddSetItem addSetItem;
        ComInvoiceDetails cominvoiceDetails;
        ItemInvoiceDetails itemInvoiceDetails;
        ComInvoicePurchasesDetails comInvoicePurchasesDetails;
        QuickPlanTab quickPlanTab;

        XVANSummaryReportDetails xVANSummaryReportDetails;

        /// <summary>
        /// Stays null for the AddSetItem and CreateLot constructors, so their searches send an
        /// empty username.
        /// </summary>
        private User currentUser;

        CreateLot createlot;

        /// <summary>
        /// Set by the view buttons; OKClick reads it to choose which grid's selection to return.
        /// </summary>
        public bool GridViewMode;

        public bool CardViewMode;

        /// <summary>
        /// Folder holding item pictures, read from the ImagePath setting by Set; GetImage searches
        /// it.
        /// </summary>
        public string imagedirectory;

        /// <summary>
        /// Hosts that receive rows through AddItem take the user from their parent window; these
        /// constructors do not search until the user asks.
        /// </summary>
        public SearchItems(ComInvoiceDetails cominvoiceDetails)
        {
            this.cominvoiceDetails = cominvoiceDetails;
            currentUser = cominvoiceDetails.parentWindow.currentUser;
            request = new RestRequests();
            InitializeComponent();
            this.Set();
        }

        public SearchItems(QuickPlanTab quickPlanTab)
        {
            this.quickPlanTab = quickPlanTab;
            currentUser = this.quickPlanTab.parentWindow.currentUser;
            request = new RestRequests();
            InitializeComponent();
            this.Set();
        }

        /// <summary>
        /// The selector column is hidden because only one row is handed back, and the given code
        /// and description start a search right away.
        /// </summary>
        public SearchItems(AddSetItem addSetItem, string code, string descr)
        {
            this.addSetItem = addSetItem;
            
            request = new RestRequests();
            InitializeComponent();
            this.Set();
            grvRows.ShowCheckBoxSelectorColumn = false;
            this.Search(code, descr);
        }
        public SearchItems(ComInvoicePurchasesDetails comInvoicePurchasesDetails)
        {
            this.comInvoicePurchasesDetails = comInvoicePurchasesDetails;
            currentUser = comInvoicePurchasesDetails.parentWindow.currentUser;
            request = new RestRequests();
            InitializeComponent();
            this.Set();
        }
        public SearchItems(ItemInvoiceDetails itemInvoiceDetails)
        {
            this.itemInvoiceDetails = itemInvoiceDetails;
            currentUser = itemInvoiceDetails.parentWindow.currentUser;
            request = new RestRequests();
            InitializeComponent();
            this.Set();
        }

        public SearchItems(CreateLot createlot, string code, string descr)
        {
            this.createlot = createlot;

            request = new RestRequests();
            InitializeComponent();
            this.Set();
            grvRows.ShowCheckBoxSelectorColumn = false;
            this.Search(code, descr);
        }
        public SearchItems(XVANSummaryReportDetails xVANSummaryReportDetails)
        {
            this.xVANSummaryReportDetails = xVANSummaryReportDetails;
            currentUser = xVANSummaryReportDetails.parentWindow.currentUser;
            request = new RestRequests();
            InitializeComponent();
            this.Set();
        }

        /// <summary>
        /// Runs as async void, so the constructors continue without waiting; any failure is only
        /// written to the console and leaves the defaults in place.
        /// </summary>
        public async void Set()
        {
            try
            {
                GridViewMode = true;
                CardViewMode = false;

                // Reads the Value1 column of the settings row named ImagePath; only the first
                // column of the first row is used.
                DataSet ds = await request.FillMobileCombobox("Value1", "mbdevgensettings where name='ImagePath'");
                if (ds != null && ds.Tables[0].Rows.Count > 0) imagedirectory = ds.Tables[0].Rows[0][0].ToString();
                string ItemPagingField = "";
                // ItemPagingField names a column of the sto table; when it is empty, the page
                // combo stays without items.
                DataSet ds2 = await request.FillMobileCombobox("Value1", "mbdevgensettings where name='ItemPagingField'");
                if (ds2 != null && ds2.Tables[0].Rows.Count > 0) ItemPagingField = ds2.Tables[0].Rows[0][0].ToString();

                if (!string.IsNullOrEmpty(ItemPagingField))
                {
                    // Builds the distinct non-null values of that column, sorted, e.g. a setting
                    // value X gives "sto where X is not null group by X order by X", and these
                    // become the page choices.
                    DataSet dsPages = await request.FillMobileCombobox(ItemPagingField, "sto where " + ItemPagingField + " is not null group by " + ItemPagingField + " order by " + ItemPagingField);
                    if (dsPages != null && dsPages.Tables[0].Rows.Count > 0)
                    {
                        // Display and value both use the same column, so EditValue is the raw page
                        // value that Search sends.
                        cbPage.ItemsSource = dsPages.Tables[0].AsDataView();
                        cbPage.DisplayMember = ItemPagingField;
                        cbPage.ValueMember = ItemPagingField;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Searches with the filter boxes, the user name and the selected page, then fills both the
        /// table and card grids.
        /// </summary>
        public async void Search()
        {
            try
            {
                using (new WaitCursor())
                {
                    dsItems = new DataSet();
                    string currentusername = "";
                    // A missing user sends an empty username rather than failing.
                    if (currentUser != null) currentusername = currentUser.Username;

                    // A page that was never chosen or was cleared is sent as an empty string.
                    dsItems = await request.SearchItems(teCode.Text, teDescr.Text, "", currentusername, cbPage.EditValue == null ? "" : cbPage.EditValue.ToString());

                    if (dsItems != null)
                    {
                        gcItems.ItemsSource = dsItems.Tables[0];
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            // Hides every column whose caption contains "ID", so a caption such as
                            // "STOID" is hidden as well as "ID" itself.
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID")) gcItems.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();

                        // Copy gives the card view its own table, so adding the Image column below
                        // does not change the table grid's source.
                        dsCardItems = dsItems.Copy();
                        gcCardItems.ItemsSource = dsCardItems.Tables[0];
                        for (int i = 0; i < gcCardItems.Columns.Count; i++)
                        {
                            // The card view also hides a column captioned exactly "CODE"; strings
                            // and decimals are shown centred as text, and booleans as centred
                            // check boxes.
                            if (gcCardItems.Columns[i].HeaderCaption.ToString().Contains("ID") || gcCardItems.Columns[i].HeaderCaption.ToString() == "CODE") gcCardItems.Columns[i].Visible = false;
                            else if (gcCardItems.Columns[i].FieldType.ToString() == "System.String" || gcCardItems.Columns[i].FieldType.ToString() == "System.Decimal")
                            {
                                TextEditSettings t = new TextEditSettings();
                                t.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Center;
                                gcCardItems.Columns[i].EditSettings = t;
                            }
                            else if (gcCardItems.Columns[i].FieldType.ToString() == "System.Boolean")
                            {
                                CheckEditSettings c = new CheckEditSettings();
                                c.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Center;
                                gcCardItems.Columns[i].EditSettings = c;
                            }
                        }

                        // Added after the column loop, so the picture column gets none of the edit
                        // settings above.
                        dsCardItems.Tables[0].Columns.Add("Image", typeof(byte[]));
                        // Pictures load only when a folder is set and the result has a "Κωδικός"
                        // column; otherwise every Image cell stays empty.
                        if (!string.IsNullOrEmpty(imagedirectory) && dsCardItems.Tables[0].Columns.Contains("Κωδικός"))
                        {
                            foreach (DataRow row in dsCardItems.Tables[0].Rows)
                            {
                                row["Image"] = GetImage(row["Κωδικός"].ToString());
                            }
                        }
                    }
                }

                // Checked after the wait cursor is disposed, so the error box appears with a
                // normal cursor.
                if (dsItems == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
            catch (Exception ex)
            {
                // Logs under the tag "InitializeSearchCustomer" and then shows the message to the
                // user.
                SetError.NewError("InitializeSearchCustomer", ex?.ToString() ?? "", ex.Message); DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Search used by the AddSetItem and CreateLot constructors: it puts the given values into
        /// the boxes and searches without a user or page filter.
        /// </summary>
        public async void Search(string code, string descr)
        {
            try
            {
                using (new WaitCursor())
                {
                    dsItems = new DataSet();
                    teCode.Text = code;
                    teDescr.Text = descr;
                    dsItems = await request.SearchItems(teCode.Text, teDescr.Text, "", "", "");

                    if (dsItems != null)
                    {
                        gcItems.ItemsSource = dsItems.Tables[0];
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID")) gcItems.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();
                        // With exactly one match, the row is written straight into the host and
                        // the dialog closes, so the card grid is never filled; e.g. a code that
                        // matches one item returns its ID, code and description at once.
                        if (dsItems.Tables[0].Rows.Count == 1 && addSetItem != null)
                        {
                            addSetItem.stoID = dsItems.Tables[0].Rows[0]["ID"].ToString();
                            addSetItem.teCode.Text = dsItems.Tables[0].Rows[0]["Κωδικός"].ToString();
                            addSetItem.teDescr.Text = dsItems.Tables[0].Rows[0]["Περιγραφή"].ToString();
                            this.Close();
                        }
                        else if (dsItems.Tables[0].Rows.Count == 1 && createlot != null)
                        {
                            createlot.StoID = dsItems.Tables[0].Rows[0]["ID"].ToString();
                            createlot.teItemCode.Text = dsItems.Tables[0].Rows[0]["Κωδικός"].ToString();
                            createlot.teItemDescr.Text = dsItems.Tables[0].Rows[0]["Περιγραφή"].ToString();
                            // Locks the host's item fields so the chosen item cannot be edited by
                            // hand afterwards.
                            createlot.teItemCode.IsEnabled = false;
                            createlot.teItemDescr.IsEnabled = false;
                            this.Close();
                        }
                        else
                        {
                            // Zero or several matches, or a host other than these two, fall
                            // through to filling the card view the same way as Search().
                            dsCardItems = dsItems.Copy();
                            gcCardItems.ItemsSource = dsCardItems.Tables[0];
                            for (int i = 0; i < gcCardItems.Columns.Count; i++)
                            {
                                if (gcCardItems.Columns[i].HeaderCaption.ToString().Contains("ID") || gcCardItems.Columns[i].HeaderCaption.ToString() == "CODE") gcCardItems.Columns[i].Visible = false;
                                else if (gcCardItems.Columns[i].FieldType.ToString() == "System.String" || gcCardItems.Columns[i].FieldType.ToString() == "System.Decimal")
                                {
                                    TextEditSettings t = new TextEditSettings();
                                    t.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Center;
                                    gcCardItems.Columns[i].EditSettings = t;
                                }
                                else if (gcCardItems.Columns[i].FieldType.ToString() == "System.Boolean")
                                {
                                    CheckEditSettings c = new CheckEditSettings();
                                    c.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Center;
                                    gcCardItems.Columns[i].EditSettings = c;
                                }
                            }

                            dsCardItems.Tables[0].Columns.Add("Image", typeof(byte[]));
                            if (!string.IsNullOrEmpty(imagedirectory) && dsCardItems.Tables[0].Columns.Contains("Κωδικός"))
                            {
                                foreach (DataRow row in dsCardItems.Tables[0].Rows)
                                {
                                    row["Image"] = GetImage(row["Κωδικός"].ToString());
                                }
                            }
                        }
                    }
                }

                if (dsItems == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeSearchCustomer", ex?.ToString() ?? "", ex.Message); DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Search button handler; it always uses the current box contents and page.
        /// </summary>
        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// Returns the bytes of the first picture file for a code, or null when none is found or
        /// any error occurs, such as a missing folder.
        /// </summary>
        private byte[] GetImage(string CODE)
        {
            try
            {
                string debugDir = imagedirectory ?? "";
                // First tries an exact name, e.g. code A100 matches A100.jpg.
                var files = Directory.GetFiles(debugDir, CODE + ".jpg").Select(Path.GetFullPath).ToArray();
                if (files.Length > 0) return File.ReadAllBytes(files[0]);
                // Then tries numbered variants, e.g. A100.1.jpg, taking the first entry that
                // Directory.GetFiles returns.
                files = Directory.GetFiles(debugDir, CODE + ".*.jpg").Select(Path.GetFullPath).ToArray();
                if (files.Length > 0) return File.ReadAllBytes(files[0]);
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Double-click only reads the table grid's focused row, so it returns one row even in card
        /// mode or with several rows checked.
        /// </summary>
        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // Hosts' AddItem take a collection, so the single row is wrapped in one.
            ObservableCollection<DataRowView> dataRowViews = new ObservableCollection<DataRowView>();
            DataRowView selectedView = gcItems.SelectedItem as DataRowView;
            // Warns and keeps the dialog open when no row is focused.
            if (selectedView == null)
            {
                DXMessageBox.Show("Παρακαλώ επιλέξτε Είδος!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            else dataRowViews.Add(selectedView);

            // Hosts are tried in the same order as in OKClick; only the first non-null one
            // receives the row.
            if (this.cominvoiceDetails != null) cominvoiceDetails.AddItem(dataRowViews, 2);
            else if (this.itemInvoiceDetails != null) itemInvoiceDetails.AddItem(dataRowViews, 2);
            else if (this.comInvoicePurchasesDetails != null) comInvoicePurchasesDetails.AddItem(dataRowViews, 2);
            else if (this.addSetItem != null)
            {
                // Set-item hosts get the ID, code and description copied into their fields instead
                // of an AddItem call.
                addSetItem.stoID = selectedView["ID"].ToString();
                addSetItem.teCode.Text = selectedView["Κωδικός"].ToString();
                addSetItem.teDescr.Text = selectedView["Περιγραφή"].ToString();
                this.Close();
            }
            else if (createlot != null)
            {
                createlot.StoID = selectedView["ID"].ToString();
                createlot.teItemCode.Text = selectedView["Κωδικός"].ToString();
                createlot.teItemDescr.Text = selectedView["Περιγραφή"].ToString();
                createlot.teItemCode.IsEnabled = false;
                createlot.teItemDescr.IsEnabled = false;
            }
            else if (xVANSummaryReportDetails != null) xVANSummaryReportDetails.AddItem(dataRowViews, 2);
            else if (quickPlanTab != null) quickPlanTab.AddItem(dataRowViews, 2);

            this.Close();
        }

        /// <summary>
        /// Only resets the filters; the grids keep their rows until the next search.
        /// </summary>
        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            teCode.Text = "";
            teDescr.Text = "";
            // Clearing the index makes EditValue null, so the next Search sends an empty page.
            cbPage.SelectedIndex = -1;
        }

        /// <summary>
        /// Opens the drop-down on any click inside the combo, not just on its button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DevExpress.Xpf.Editors.ComboBoxEdit editor = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (editor != null) editor.IsPopupOpen = true;
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Returns all checked rows from whichever grid is showing, or warns and stays open if none
        /// are selected.
        /// </summary>
        private void OKClick(object sender, RoutedEventArgs e)
        {
            ObservableCollection<DataRowView> dataRowViews = new ObservableCollection<DataRowView>();
            if (GridViewMode)
            {
                foreach (DataRowView v in gcItems.SelectedItems)
                {
                    dataRowViews.Add(v);
                }
            }
            else {
                // Card-mode rows come from dsCardItems, so they carry the extra Image column.
                foreach (DataRowView v in gcCardItems.SelectedItems)
                {
                    dataRowViews.Add(v);
                }
            }

            if (dataRowViews.Count == 0)
            {
                DXMessageBox.Show("Παρακαλώ επιλέξτε Είδος!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // Same host order as the double-click handler.
            if (this.cominvoiceDetails != null) cominvoiceDetails.AddItem(dataRowViews, 2);
            else if (this.itemInvoiceDetails != null) itemInvoiceDetails.AddItem(dataRowViews, 2);
            else if (this.comInvoicePurchasesDetails != null) comInvoicePurchasesDetails.AddItem(dataRowViews, 2);
            else if (this.addSetItem != null)
            {
                // Set-item and lot hosts take only the first selected row, even if several are
                // checked.
                addSetItem.stoID = dataRowViews[0]["ID"].ToString();
                addSetItem.teCode.Text = dataRowViews[0]["Κωδικός"].ToString();
                addSetItem.teDescr.Text = dataRowViews[0]["Περιγραφή"].ToString();
            }
            else if (createlot != null)
            {
                createlot.StoID = dataRowViews[0]["ID"].ToString();
                createlot.teItemCode.Text = dataRowViews[0]["Κωδικός"].ToString();
                createlot.teItemDescr.Text = dataRowViews[0]["Περιγραφή"].ToString();
                createlot.teItemCode.IsEnabled = false;
                createlot.teItemDescr.IsEnabled = false;
            }
            else if (xVANSummaryReportDetails != null) xVANSummaryReportDetails.AddItem(dataRowViews, 2);
            else if (quickPlanTab != null) quickPlanTab.AddItem(dataRowViews, 2);

            this.Close();
        }

        /// <summary>
        /// Enter in either filter box runs the same search as the button.
        /// </summary>
        private void TeCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Search();
            }
        }
        private void TeDescr_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Search();
            }
        }

        /// <summary>
        /// Hidden keeps each grid's layout space, and the flags keep OKClick reading the grid that
        /// is visible.
        /// </summary>
        private void GridViewButton_Click(object sender, RoutedEventArgs e)
        {
            gcItems.Visibility = Visibility.Visible;
            gcCardItems.Visibility = Visibility.Hidden;
            GridViewMode = true;
            CardViewMode = false;
        }

        private void CardViewButton_Click(object sender, RoutedEventArgs e)
        {
            gcItems.Visibility = Visibility.Hidden;
            gcCardItems.Visibility = Visibility.Visible;
            GridViewMode = false;
            CardViewMode = true;
        }
    }
}
