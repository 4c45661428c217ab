/*
 * Item search window that queries the server through RestRequests and shows the result table in
 * two ways: a grid, and a card view that also shows item images read from a local folder. It then
 * hands the chosen item back to whichever window opened it. Each constructor stores one caller
 * reference, and the selection handlers test those references in a fixed order to decide where the
 * result goes. An invoice receives whole rows, while the item-set, lot and serial windows receive
 * only ID, code and description. Set loads the image folder and the page filter list, Search fills
 * dsItems and builds dsCardItems from it, and GridViewMode tells OKClick which view's selection to
 * read.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Views;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    ///  ---------- ΑΝΑΖΗΤΗΣΗ ΕΙΔΩΝ ----------
    ///
    /// 1) ΔΗΜΙΟΥΡΓΟΥΝΤΑΙ ΤΑ DATATABLES ΜΕ ΤΑ ΔΕΔΟΜΕΝΑ ΠΟΥ ΗΡΘΑΝ ΑΠΟ ΤΟΝ ΣΕΡΒΕΡ
    /// 2) ΤΑ ΔΕΔΟΜΕΝΑ ΓΕΜΙΖΟΥΝ ΤΑ ΝΕΑ GRIDVIEW
    /// 3) ΚΑΠΟΙΕΣ ΣΤΗΛΕΣ ΑΠΟΚΡΥΒΟΝΤΑΙ ΔΙΟΤΙ ΔΕΝ ΑΠΑΙΤΟΥΝΤΑΙ ΣΤΟ FRONT-END
    ///
    /// ---------------------------------------
    /// </summary>
    public partial class SearchItems : DevExpress.Xpf.Core.ThemedWindow
    {
        #region DECLARATIONS
        /// <summary>
        /// Shared server client used by Set and both Search overloads; every constructor creates it
        /// before calling Set, which needs it.
        /// </summary>
        RestRequests request;
        private DataSet dsItems;    //Το DataSet που επιστρέφει από το Cloud
        private DataSet dsCardItems;//Αντίγραφο του DataSet για την προβολή καρτών, με επιπλέον στήλη εικόνας
        /// <summary>
        /// Each instance sets one of these four caller fields; the handlers check invoiceDetails,
        /// addSetItem, createlot and createSerial in that order, so the first non-null one receives
        /// the selection.
        /// </summary>
        private InvoiceDetails invoiceDetails;  //Διαφορετικά constructors για την κάθε κλήση του window
        private AddSetItem addSetItem;
        private CreateLot createlot;
        private CreateSerialNumber createSerial;

        public bool GridViewMode;    // Για Grid selected flags
        public bool CardViewMode;    // Για Card selected flags
        public string imagedirectory; // image directory set om client machine have the images store..
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// ----- Constructor από το παράθυρο:
        /// Τιμολογίου (InvoiceDetails)
        /// </summary>
        public SearchItems(InvoiceDetails invoiceDetails)
        {
            this.invoiceDetails = invoiceDetails;
            request = new RestRequests();

            // InitializeComponent has to run before Set and Search, because both write to the
            // named controls (cbPage, gcItems, teCode and the others).
            InitializeComponent();

            // Set is async void and returns at its first await, so the constructor finishes while
            // the image path and page list are still loading; from an invoice no search runs until
            // the user starts one.
            Set();
        }

        /// <summary>
        /// ----- Constructor από το παράθυρο:
        /// AddSetItem (AddSetItem.xaml.cs)
        /// </summary>
        public SearchItems(AddSetItem addSetItem, string code, string descr)
        {
            this.addSetItem = addSetItem;
            request = new RestRequests();

            // Set is not awaited, so the Search call below can begin before imagedirectory and the
            // page list have been filled.
            InitializeComponent();
            Set();

            // The checkbox column is hidden for these callers because OKClick and the double-click
            // handler pass them only the first selected row.
            grvRows.ShowCheckBoxSelectorColumn = false;

            // A search that returns exactly one row fills this caller and closes the window at
            // once; otherwise the user picks from the list.
            Search(code, descr);
        }

        /// <summary>
        /// ----- Constructor από το παράθυρο:
        ///  CreateLot module 
        /// </summary>
        public SearchItems(CreateLot createlot, string code, string descr)
        {
            this.createlot = createlot;
            request = new RestRequests();

            InitializeComponent();
            Set();

            // As in the item-set constructor, only one row is handed back, so multi-select
            // checkboxes are hidden.
            grvRows.ShowCheckBoxSelectorColumn = false;

            Search(code, descr);
        }
        /// <summary>
        /// ----- Constructor από το παράθυρο:
        /// CreateSerialNumber.xaml.cs
        /// </summary>
        public SearchItems(CreateSerialNumber createSerial, string code, string descr)
        {
            this.createSerial = createSerial;
            request = new RestRequests();

            InitializeComponent();
            Set();

            // Same single-row hand-off as the lot constructor.
            grvRows.ShowCheckBoxSelectorColumn = false;

            Search(code, descr);
        }
        #endregion

        #region FUNCTIONS
        /// <summary>
        /// Initialize functions
        /// </summary>
        public async void Set()
        {
            try
            {
                // The window opens in grid mode, matching OKClick's default of reading
                // gcItems.SelectedItems.
                GridViewMode = true;
                CardViewMode = false;

                //Get image directory
                var ds = await request.FillMobileCombobox("Value1", "mbdevgensettings where name='ImagePath'");
                // The first cell of the first row becomes the image folder; on a null or empty
                // result imagedirectory stays null and the search code skips loading images.
                if (ds != null && ds.Tables[0].Rows.Count > 0)
                    imagedirectory = ds.Tables[0].Rows[0][0].ToString();

                // The distinct non-null ACCOUNTINGCODEANALYTIC values become the page filter; the
                // same field is both shown and used as EditValue, which Search sends to the
                // server.
                var dsPages = await request.FillMobileCombobox("ACCOUNTINGCODEANALYTIC", "sto where ACCOUNTINGCODEANALYTIC is not null group by ACCOUNTINGCODEANALYTIC order by ACCOUNTINGCODEANALYTIC");
                if (dsPages != null && dsPages.Tables[0].Rows.Count > 0)
                {  //Pages
                    cbPage.ItemsSource = dsPages.Tables[0].AsDataView();
                    cbPage.DisplayMember = "ACCOUNTINGCODEANALYTIC";
                    cbPage.ValueMember = "ACCOUNTINGCODEANALYTIC";
                }
            }
            catch (Exception e)
            {
                // Errors here only go to the console, so the window stays usable without images or
                // a page list.
                Console.WriteLine(e);
            }
        }
        /// <summary>
        /// Has Search-Button_Click parameters
        /// 1) Empty: whether the constructor is invoked without parameters
        /// 2) Populated: if the constructor is invoked via the Item button.
        /// </summary>
        public async void Search()
        {
            try
            {
                // The await sits inside the using block, so the wait cursor lasts until the server
                // reply has been processed and the card view built.
                using (new WaitCursor())
                {
                    dsItems = new DataSet();
                    string currentusername = "";
                    // The user name is sent only when the window was opened from an invoice; every
                    // other caller searches with an empty user name.
                    if (this.invoiceDetails != null)
                    {
                        currentusername = invoiceDetails.parentWindow.currentUser.Username;
                    }

                    // With no page selected (EditValue null, as after ClearFilterClick), an empty
                    // string is sent as the page filter.
                    dsItems = await request.SearchItems(teCode.Text, teDescr.Text, "", currentusername,
                        (cbPage.EditValue == null) ? "" : cbPage.EditValue.ToString(), "");
                    if (dsItems != null)
                    {
                        gcItems.ItemsSource = dsItems.Tables[0];

                        // SET COLUMNS VISIBILITY //
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            // Any column whose caption contains the uppercase text "ID" is hidden,
                            // so IDs stay in the row data for the hand-off but are not shown.
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcItems.Columns[i].Visible = false;
                        }

                        grvRows.BestFitColumns();

                        // ----- CARDVIEW COLUMNS ----- PREP
                        dsCardItems = dsItems.Copy();
                        // The card view binds to a copy, so the Image column added below never
                        // reaches dsItems or the grid; rows selected in card view belong to this
                        // copy.
                        gcCardItems.ItemsSource = dsCardItems.Tables[0];
                        for (int i = 0; i < gcCardItems.Columns.Count; i++)
                        {
                            // The card view also hides the column captioned exactly "CODE"; the
                            // remaining columns get centred editors by type.
                            if (gcCardItems.Columns[i].HeaderCaption.ToString().Contains("ID") ||
                                gcCardItems.Columns[i].HeaderCaption.ToString() == "CODE")
                            {
                                gcCardItems.Columns[i].Visible = false;
                            }
                            else if (gcCardItems.Columns[i].FieldType.ToString() == "System.String" ||
                                     gcCardItems.Columns[i].FieldType.ToString() == "System.Decimal")
                            {
                                // String and decimal columns get a centred text editor; columns of
                                // other types keep the grid's default editor.
                                DevExpress.Xpf.Editors.Settings.TextEditSettings editSetting =
                                    new DevExpress.Xpf.Editors.Settings.TextEditSettings();
                                editSetting.HorizontalContentAlignment =
                                    DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Center;
                                gcCardItems.Columns[i].EditSettings = editSetting;
                            }
                            else if (gcCardItems.Columns[i].FieldType.ToString() == "System.Boolean")
                            {
                                // Boolean columns are shown as centred check boxes.
                                DevExpress.Xpf.Editors.Settings.CheckEditSettings editSetting =
                                    new DevExpress.Xpf.Editors.Settings.CheckEditSettings();
                                editSetting.HorizontalContentAlignment =
                                    DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Center;
                                gcCardItems.Columns[i].EditSettings = editSetting;
                            }
                        }

                        // ----- CARDVIEW COLUMNS ----- PREP  


                        /*******images cards view******/
                        // ----- CARDVIEW COLUMNS ----- PREP CODE
                        dsCardItems.Tables[0].Columns.Add("Image", typeof(Byte[]));
                        // Each search makes a fresh copy before adding Image, so the column is
                        // never added twice. Images are loaded only when a folder is known and the
                        // result has a "Κωδικός" column; otherwise every Image cell stays empty.
                        if (!String.IsNullOrEmpty(imagedirectory) && dsCardItems.Tables[0].Columns.Contains("Κωδικός"))
                        {
                            foreach (DataRow row in dsCardItems.Tables[0].Rows)
                            {
                                // One directory lookup and file read per row, done on the UI
                                // thread while the wait cursor shows.
                                row["Image"] = GetImage(row["Κωδικός"].ToString());
                            }
                        }
                        // ----- CARDVIEW COLUMNS ----- PREP  
                    }
                }

                // This check runs after the using block, so the wait cursor is gone before the
                // error box appears.
                if (dsItems == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR",
                        MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception text under the "InitializeSearchItems" key, then shows
                // the message to the user.
                SetError.NewError("InitializeSearchItems", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Get images from path named according to eidi.codeitem 
        /// </summary>
        byte[] GetImage(string CODE)
        {
            try
            {
                string directory = string.Empty;
                string extension = string.Empty;
                directory = imagedirectory ?? "";
                extension = ".jpg";
                // First looks for an exact match: code "A100" finds "A100.jpg" in the image
                // folder.
                string[] images = Directory.GetFiles(directory, CODE + ".jpg")
                    .Select(Path.GetFullPath)
                    .ToArray();

                // If several files match, the first one GetFiles returns is used.
                if (images.Length > 0)
                    return System.IO.File.ReadAllBytes(images[0]);
                else
                {
                    // Fallback for files with an extra dotted part, e.g. "A100.front.jpg"; if
                    // neither pattern matches, the card gets no image.
                    string[] images2 = Directory.GetFiles(directory, CODE + ".*.jpg")
                    .Select(Path.GetFullPath)
                    .ToArray();
                    if (images2.Length > 0)
                        return System.IO.File.ReadAllBytes(images2[0]);
                    else
                        return null;
                }

            }
            catch (Exception)
            {
                // Any file-system error (missing folder, invalid path, unreadable file) is
                // swallowed and gives null, leaving that card without an image.
                return null;
            }
        }

        #endregion

        #region EVENT HANDLERS
        /// <summary>
        /// SEARCH BUTTON
        /// </summary>
        private void searchClick(object sender, RoutedEventArgs e)
        {
            // Searches with the current text boxes and page filter.
            Search();
        }

        /// <summary>
        /// GRID DOUBLE CLICK EVENT
        /// </summary>
        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // Double-click always reads the grid's focused row, whatever the current view mode.
            DataRowView selectedItem = gcItems.SelectedItem as DataRowView;
            if (invoiceDetails != null && selectedItem != null)
            {
                // The invoice receives a one-row collection with the same mode argument 2 that
                // OKClick uses.
                var sData = new ObservableCollection<DataRowView>();
                sData.Add(selectedItem);
                invoiceDetails.AddItem(sData, 2);
                this.Close();
            }
            else if (addSetItem != null)
            {
                // Item-set caller: sends back the row's ID, code and description and closes.
                addSetItem.stoID = selectedItem["ID"].ToString();
                addSetItem.teCode.Text = selectedItem["Κωδικός"].ToString();
                addSetItem.teDescr.Text = selectedItem["Περιγραφή"].ToString();
                this.Close();
            }
            else if (createlot != null)
            {
                createlot.StoID = selectedItem["ID"].ToString();
                createlot.teItemCode.Text = selectedItem["Κωδικός"].ToString();
                createlot.teItemDescr.Text = selectedItem["Περιγραφή"].ToString();
                // For the lot caller, code and description are locked after selection so they stay
                // consistent with StoID.
                createlot.teItemCode.IsEnabled = false;
                createlot.teItemDescr.IsEnabled = false;
                this.Close();
            }
            else if (createSerial != null)
            {
                createSerial.StoID = selectedItem["ID"].ToString();
                createSerial.teItemCode.Text = selectedItem["Κωδικός"].ToString();
                createSerial.teItemDescr.Text = selectedItem["Περιγραφή"].ToString();
                // Same locking for the serial-number caller.
                createSerial.teItemCode.IsEnabled = false;
                createSerial.teItemDescr.IsEnabled = false;
                this.Close();
            }
        }

        /// <summary>
        /// ΚΑΘΑΡΙΣΜΟΣ ΤΩΝ ΦΙΛΤΡΩΝ
        /// </summary>
        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            // Clears the filters only; the shown results stay until the next search. SelectedIndex
            // -1 empties EditValue, so the next search sends an empty page.
            teCode.Text = "";
            teDescr.Text = "";
            cbPage.SelectedIndex = -1;
        }

        /// <summary>
        /// ΕΠΙΛΟΓΗ/ΑΚΥΡΩΣΗ
        /// </summary>
        private void CancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void OKClick(object sender, RoutedEventArgs e)
        {
            var sData = new ObservableCollection<DataRowView>();
            // Reads the selection of the visible view; in card view the rows come from dsCardItems
            // and include the Image column.
            if (GridViewMode)
            {
                foreach (DataRowView row in gcItems.SelectedItems)
                {
                    sData.Add(row);
                }
            }
            else
            {
                foreach (DataRowView row in gcCardItems.SelectedItems)
                {
                    sData.Add(row);
                }
            }

            // With nothing selected the window stays open so the user can pick an item.
            if (sData.Count == 0)
            {
                DXMessageBox.Show("Παρακαλώ επιλέξτε Είδος!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {

                // The invoice receives all selected rows; the other callers take only sData[0].
                if (invoiceDetails != null)
                    invoiceDetails.AddItem(sData, 2);
                else if (addSetItem != null)
                {
                    addSetItem.stoID = sData[0]["ID"].ToString();
                    addSetItem.teCode.Text = sData[0]["Κωδικός"].ToString();
                    addSetItem.teDescr.Text = sData[0]["Περιγραφή"].ToString();
                }
                else if (createlot != null)
                {
                    createlot.StoID = sData[0]["ID"].ToString();
                    createlot.teItemCode.Text = sData[0]["Κωδικός"].ToString();
                    createlot.teItemDescr.Text = sData[0]["Περιγραφή"].ToString();
                    createlot.teItemCode.IsEnabled = false;
                    createlot.teItemDescr.IsEnabled = false;
                }
                else if (createSerial != null)
                {
                    createSerial.StoID = sData[0]["ID"].ToString();
                    createSerial.teItemCode.Text = sData[0]["Κωδικός"].ToString();
                    createSerial.teItemDescr.Text = sData[0]["Περιγραφή"].ToString();
                    createSerial.teItemCode.IsEnabled = false;
                    createSerial.teItemDescr.IsEnabled = false;
                }

                // Closes only after the selection has been handed back.
                this.Close();
            }
        }

        private void GridViewButton_Click(object sender, RoutedEventArgs e)
        {
            // Shows the grid and sets the flag that makes OKClick read gcItems.
            gcItems.Visibility = System.Windows.Visibility.Visible;
            gcCardItems.Visibility = System.Windows.Visibility.Hidden;
            GridViewMode = true;
            CardViewMode = false;
        }

        private void CardViewButton_Click(object sender, RoutedEventArgs e)
        {
            // Shows the cards and clears GridViewMode so OKClick reads gcCardItems instead.
            gcItems.Visibility = System.Windows.Visibility.Hidden;
            gcCardItems.Visibility = System.Windows.Visibility.Visible;
            GridViewMode = false;
            CardViewMode = true;
        }

        /// <summary>
        /// Buttons handle enter input 
        /// Kωδικός
        /// </summary>
        private void TeCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the code box runs the same search as the button.
            if (e.Key == Key.Enter)
            {
                Search();
            }
        }

        /// <summary>
        /// Buttons handle enter input 
        /// Περιγραφή
        /// </summary>
        private void TeDescr_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the description box also starts a search.
            if (e.Key == Key.Enter)
            {
                Search();
            }
        }


        /// <summary>
        /// Has Search-Button_Click parameters used for barcode scaning 
        /// for direct searches via the barcode in Είδη και Υπηρεσίες
        /// </summary>
        public async void Search(string code, string descr)
        {
            try
            {
                using (new WaitCursor())
                {
                    dsItems = new DataSet();

                    // The given code and description are written to the text boxes first, so a
                    // later manual search reuses them.
                    teCode.Text = code;
                    teDescr.Text = descr;

                    // This overload sends no user name and no page filter, unlike the
                    // parameterless Search.
                    dsItems = await request.SearchItems(teCode.Text, teDescr.Text, "", "", "", "");

                    if (dsItems != null)
                    {
                        gcItems.ItemsSource = dsItems.Tables[0];
                        // SET COLUMNS VISIBILITY //
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcItems.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();

                        // Exactly one result with a non-invoice caller is taken as the selection
                        // and the window closes without building the card view. An invoice caller,
                        // or zero or several rows, falls through to the else branch.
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
                            createlot.teItemCode.IsEnabled = false;
                            createlot.teItemDescr.IsEnabled = false;
                            this.Close();
                        }
                        else if (dsItems.Tables[0].Rows.Count == 1 && createSerial != null)
                        {
                            createSerial.StoID = dsItems.Tables[0].Rows[0]["ID"].ToString();
                            createSerial.teItemCode.Text = dsItems.Tables[0].Rows[0]["Κωδικός"].ToString();
                            createSerial.teItemDescr.Text = dsItems.Tables[0].Rows[0]["Περιγραφή"].ToString();
                            createSerial.teItemCode.IsEnabled = false;
                            createSerial.teItemDescr.IsEnabled = false;
                            this.Close();
                        }
                        else
                        {
                            // ----- CARDVIEW COLUMNS ----- PREP
                            dsCardItems = dsItems.Copy();
                            // Builds the card view the same way as the parameterless Search: a
                            // copy, hidden ID/CODE columns and centred editors.
                            gcCardItems.ItemsSource = dsCardItems.Tables[0];
                            for (int i = 0; i < gcCardItems.Columns.Count; i++)
                            {
                                if (gcCardItems.Columns[i].HeaderCaption.ToString().Contains("ID") ||
                                    gcCardItems.Columns[i].HeaderCaption.ToString() == "CODE")
                                {
                                    gcCardItems.Columns[i].Visible = false;
                                }
                                else if (gcCardItems.Columns[i].FieldType.ToString() == "System.String" ||
                                         gcCardItems.Columns[i].FieldType.ToString() == "System.Decimal")
                                {
                                    DevExpress.Xpf.Editors.Settings.TextEditSettings editSetting =
                                        new DevExpress.Xpf.Editors.Settings.TextEditSettings();
                                    editSetting.HorizontalContentAlignment =
                                        DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Center;
                                    gcCardItems.Columns[i].EditSettings = editSetting;
                                }
                                else if (gcCardItems.Columns[i].FieldType.ToString() == "System.Boolean")
                                {
                                    DevExpress.Xpf.Editors.Settings.CheckEditSettings editSetting =
                                        new DevExpress.Xpf.Editors.Settings.CheckEditSettings();
                                    editSetting.HorizontalContentAlignment =
                                        DevExpress.Xpf.Editors.Settings.EditSettingsHorizontalAlignment.Center;
                                    gcCardItems.Columns[i].EditSettings = editSetting;
                                }
                            }

                            // ----- CARDVIEW COLUMNS ----- PREP  


                            /*******images cards view******/
                            // ----- CARDVIEW COLUMNS ----- PREP CODE
                            dsCardItems.Tables[0].Columns.Add("Image", typeof(Byte[]));
                            // Images need both a folder and a "Κωδικός" column. This search may
                            // have started before Set finished loading imagedirectory.
                            if (!String.IsNullOrEmpty(imagedirectory) && dsCardItems.Tables[0].Columns.Contains("Κωδικός"))
                            {
                                foreach (DataRow row in dsCardItems.Tables[0].Rows)
                                {
                                    row["Image"] = GetImage(row["Κωδικός"].ToString());
                                }
                            }
                            // ----- CARDVIEW COLUMNS ----- PREP  
                            /*******images cards view******/
                        }
                    }
                }

                // A null server result shows a load error; an empty table just leaves the views
                // empty.
                if (dsItems == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR",
                        MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // Same handling as the other overload, logged under the "InitializeSearchItem"
                // key.
                SetError.NewError("InitializeSearchItem", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the drop-down on mouse press, so a single click anywhere on the page combo
            // shows its list.
            DevExpress.Xpf.Editors.ComboBoxEdit comboEdit = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (comboEdit != null)
                comboEdit.IsPopupOpen = true;
        }
        #endregion
    }
}
