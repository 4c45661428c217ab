/*
 * Provides an item picker that searches items through RestRequests, shows the results in a table
 * grid and a card grid, and sends the chosen rows back to the window that opened it. Each
 * constructor stores one caller reference. The confirm handlers test those references in a fixed
 * order to choose the target, so only one is expected to be set. Set loads the image folder and
 * the paging values. Search fills both grids and adds image bytes from disk to the card copy. A
 * set of row IDs keeps checked rows selected across filtering and re-searching. Confirming either
 * calls the caller's AddItem with the rows and mode, or writes the first row's ID, code and
 * description into a CreateLot or CreateSerialNumber form, then closes the window.
 */
using DevExpress.Xpf.Grid;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.IO;
using System.Security.Principal;
using System.Drawing;
using System.Drawing.Imaging;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Editors;

namespace AlnoRexWorkflows.Windows
{
    /// <summary>
    /// Interaction logic for SearchItems.xaml
    /// </summary>
    public partial class SearchItems : DevExpress.Xpf.Core.ThemedWindow
    {
        /// <summary>
        /// REST client, created in every constructor before Set or Search runs, because both use
        /// it.
        /// </summary>
        private RestRequests request;
        /// <summary>
        /// Result of the last search, bound to the table grid. It is null after a failed request,
        /// and that is what triggers the load error box.
        /// </summary>
        private DataSet dsItems;
        /// <summary>
        /// Copy of dsItems for the card grid. It carries an extra Image byte-array column that the
        /// table grid's data does not get.
        /// </summary>
        private DataSet dsCardItems;
        /// <summary>
        /// Caller references. Each constructor sets only one of them, and the double-click and OK
        /// handlers test them in this order: ParagwgiKaiAnalwsi, Dialogi, RequestChangeLine,
        /// RequestAddLine, lot, serial.
        /// </summary>
        private CreateLot createlot;
        private CreateSerialNumber createSerial;
        private ParagwgiKaiAnalwsiWindow paragwgiKaiAnalwsiWindow;
        private DialogiWindow dialogiWindow;
        private RequestChangeLineWindow requestChangeLineWindow;
        private RequestAddLineWindow requestAddLineWindow;
        /// <summary>
        /// Kept opposite to CardViewMode by Set and the view buttons. OKClick reads only this flag
        /// to decide which grid's selection to return.
        /// </summary>
        public bool GridViewMode = false;
        public bool CardViewMode = false;
        /// <summary>
        /// IDs of rows checked in the table grid. gcItems_SelectionChanged maintains it and
        /// gcItems_FilterChanged reapplies it. Only ClearFilterClick empties it, so checks survive
        /// a new search when the same IDs come back.
        /// </summary>
        private readonly HashSet<int> _selectedIds = new HashSet<int>();
        /// <summary>
        /// Folder that GetImage scans. It stays empty when the ImagePath setting is missing or
        /// blank, and then no images are loaded at all.
        /// </summary>
        public string imagedirectory = "";
        /// <summary>
        /// Passed unchanged to each caller's AddItem. With value 2, OKClick accepts only one row
        /// for ParagwgiKaiAnalwsiWindow or DialogiWindow.
        /// </summary>
        public int mode = 0;

        /// <summary>
        /// Lot-form picker. It searches at once with the given code and description. When that
        /// returns exactly one row, the form is filled and the window closes without user action.
        /// The checkbox column is hidden because the form takes a single item.
        /// </summary>
        public SearchItems(CreateLot createlot, string code, string descr)
        {
            this.createlot = createlot;
            request = new RestRequests();
            InitializeComponent();
            Set();
            grvRows.ShowCheckBoxSelectorColumn = false;
            Search(code, descr);

        }

        /// <summary>
        /// No initial search is run, so the grid stays empty until the user searches. In mode 2 the
        /// checkbox column is hidden, to match the one-row limit in OKClick.
        /// </summary>
        public SearchItems(ParagwgiKaiAnalwsiWindow paragwgiKaiAnalwsiWindow, string code, string descr, int mode)
        {
            this.mode = mode;
            this.paragwgiKaiAnalwsiWindow = paragwgiKaiAnalwsiWindow;
            request = new RestRequests();
            InitializeComponent();
            Set();
            if (mode == 2) grvRows.ShowCheckBoxSelectorColumn = false;
        }

        /// <summary>
        /// The checkbox column is left as the XAML defines it.
        /// </summary>
        public SearchItems(DialogiWindow dialogiWindow, string code, string descr, int mode)
        {
            this.mode= mode;
            this.dialogiWindow = dialogiWindow;
            request = new RestRequests();
            InitializeComponent();
            Set();
        }
        /// <summary>
        /// Single-row picker for a line change: the checkbox column is hidden, and no initial
        /// search is run.
        /// </summary>
        public SearchItems(RequestChangeLineWindow requestChangeLineWindow, string code, string descr, int mode)
        {
            this.mode = mode;
            this.requestChangeLineWindow = requestChangeLineWindow;
            request = new RestRequests();
            InitializeComponent();
            Set();
            grvRows.ShowCheckBoxSelectorColumn = false;
        }
        /// <summary>
        /// Multi-select picker for adding lines. The checkbox column is shown, and OKClick sets no
        /// row limit for this caller.
        /// </summary>
        public SearchItems(RequestAddLineWindow requestAddLineWindow, string code, string descr, int mode)
        {
            this.mode = mode;
            this.requestAddLineWindow = requestAddLineWindow;
            request = new RestRequests();
            InitializeComponent();
            Set();
            grvRows.ShowCheckBoxSelectorColumn = true;
        }
        /// <summary>
        /// Behaves like the CreateLot constructor, but fills a CreateSerialNumber form instead.
        /// </summary>
        public SearchItems(CreateSerialNumber createSerial, string code, string descr)
        {
            this.createSerial = createSerial;
            request = new RestRequests();
            InitializeComponent();
            Set();
            grvRows.ShowCheckBoxSelectorColumn = false;
            Search(code, descr);

        }

        /// <summary>
        /// The method is async void, so constructors do not wait for it, and an immediate Search
        /// can run before the page combo is filled. It reads the settings rows named ImagePath and
        /// ItemPagingField, then loads the distinct values of the paging column.
        /// </summary>
        public async void Set()
        {
            try
            {
                GridViewMode = true;
                CardViewMode = false;
                DataSet dsSettings = await request.FillMobileCombobox("Name,Value1", "mbdevgensettings where name='ImagePath' or name ='ItemPagingField'");
                // Each value is looked up by its Name. A missing row or an empty value leaves
                // imagedirectory as "".
                this.imagedirectory = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ImagePath").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? "" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ImagePath").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                // Falls back to the ACCOUNTINGCODEANALYTIC column when no paging field is
                // configured.
                string pagingfield = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ItemPagingField").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? "ACCOUNTINGCODEANALYTIC" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ItemPagingField").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                // GROUP BY yields each non-null value once, sorted. The alias keeps the combo's
                // member names fixed whichever column is configured. For example, a configured
                // column X with values b, a, b gives the items a, b under ACCOUNTINGCODEANALYTIC.
                DataSet dsPages = await request.FillMobileCombobox($"{pagingfield} as ACCOUNTINGCODEANALYTIC", "sto where " + pagingfield + " is not null group by " + pagingfield + " order by " + pagingfield);
                // With no values the combo keeps no items, and Search then passes an empty page
                // value.
                if (dsPages != null && dsPages.Tables[0].Rows.Count > 0)
                {
                    cbPage.ItemsSource = dsPages.Tables[0].AsDataView();
                    cbPage.DisplayMember = "ACCOUNTINGCODEANALYTIC";
                    cbPage.ValueMember = "ACCOUNTINGCODEANALYTIC";
                }
            }
            catch (Exception ex)
            {
                // Failures are only written to the console. The window stays usable, just without
                // a page list or images.
                Console.WriteLine(ex);
            }
        }

        /// <summary>
        /// Searches with the current text boxes and the selected page value. An unselected combo
        /// (null EditValue) is sent as an empty string. The search runs under a WaitCursor.
        /// </summary>
        public async void Search()
        {
            try
            {
                using (new WaitCursor())
                {
                    dsItems = new DataSet();
                    string currentusername = "";
                    dsItems = await request.SearchItems(teCode.Text, teDescr.Text, "", currentusername, cbPage.EditValue == null ? "" : cbPage.EditValue.ToString(),"");
                    if (dsItems != null)
                    {
                        gcItems.ItemsSource = dsItems.Tables[0];
                        for (Int32 i = 0; i < gcItems.Columns.Count; i++)
                        {
                            // Hides every column whose caption contains "ID". The values stay in
                            // the rows, where the selection and confirm code still read row["ID"].
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID")) gcItems.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();
                        // Rebinding creates new row views, so rows whose IDs are in _selectedIds
                        // are selected again in the fresh result.
                        gcItems_FilterChanged(null,null);
                        // Works on a copy, so adding the Image column and its data leaves the
                        // table grid's source untouched.
                        dsCardItems = dsItems.Copy();
                        gcCardItems.ItemsSource = dsCardItems.Tables[0];
                        for (Int32 i = 0; i < gcCardItems.Columns.Count; i++)
                        {
                            // For the card layout it hides ID-like columns and the CODE column,
                            // and centres strings and decimals in text editors and booleans in
                            // check editors. Other types keep their defaults.
                            if (gcCardItems.Columns[i].HeaderCaption.ToString().Contains("ID") || gcCardItems.Columns[i].HeaderCaption.ToString() == "CODE") gcCardItems.Columns[i].Visible = false;
                            else if(gcCardItems.Columns[i].FieldType.ToString()== "System.String" || gcCardItems.Columns[i].FieldType.ToString() == "System.Decimal")
                            {
                                TextEditSettings edit = new TextEditSettings();
                                edit.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Center;
                                gcCardItems.Columns[i].EditSettings = edit;
                            }
                            else if(gcCardItems.Columns[i].FieldType.ToString() == "System.Boolean")
                            {
                                CheckEditSettings edit = new CheckEditSettings();
                                edit.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Center;
                                gcCardItems.Columns[i].EditSettings = edit;
                            }
                        }
                        // The column is added on every successful search. Its cells stay null when
                        // no folder is set or the result has no Κωδικός column.
                        dsCardItems.Tables[0].Columns.Add("Image", typeof(byte[]));
                        if (!string.IsNullOrEmpty(imagedirectory) && dsCardItems.Tables[0].Columns.Contains("Κωδικός"))
                        {
                            foreach (DataRow row in dsCardItems.Tables[0].Rows)
                            {                                
                                // Runs one directory lookup per row. A row whose image is not
                                // found gets null.
                                row["Image"] = GetImage(row["Κωδικός"].ToString());
                            }
                        }
                    }
                };
                // Checked after the using block, so the wait cursor is restored before the error
                // box appears.
                if (dsItems == null)
                {
                    MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // Logged under "InitializeSearchItems" before the message is shown.
                SetError.NewError("InitializeSearchItems", ex.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// Returns the bytes of CODE.jpg if it exists in imagedirectory. Otherwise it returns the
        /// first file matching CODE.*.jpg. For example, code A100 finds A100.jpg, else something
        /// like A100.front.jpg. Returns null when nothing matches or any exception occurs, such as
        /// an empty or missing directory.
        /// </summary>
        private byte[] GetImage(string CODE)
        {
            try
            {
                string directory = string.Empty, extension = string.Empty;
                directory = this.imagedirectory ?? "";
                extension = ".jpg";
                var filepath = System.IO.Directory.GetFiles(directory, $"{CODE}.jpg").Select(System.IO.Path.GetFullPath).ToArray();
                if (filepath.Any()) { return File.ReadAllBytes(filepath[0]); }
                else
                {
                    var filepaths = System.IO.Directory.GetFiles(directory, $"{CODE}.*.jpg").Select(System.IO.Path.GetFullPath).ToArray();
                    if (filepaths.Any()) { return File.ReadAllBytes(filepaths[0]); }
                }

                return null;

            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Takes the grid's current row and sends it alone, whatever the mode. This bypasses the
        /// one-row checks in OKClick. Callers are tested in the same order as in OKClick.
        /// </summary>
        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            var row = gcItems.SelectedItem as System.Data.DataRowView;
            if (paragwgiKaiAnalwsiWindow != null && row != null)
            {
                var lst = new ObservableCollection<DataRowView>();
                lst.Add(row);
                paragwgiKaiAnalwsiWindow.AddItem(lst,mode);
                this.Close();
            }
            else if (dialogiWindow != null && row != null)
            {
                var lst = new ObservableCollection<DataRowView>();
                lst.Add(row);
                dialogiWindow.AddItem(lst,mode);
                this.Close();
            }
            else if (requestChangeLineWindow != null && row != null)
            {
                var lst = new ObservableCollection<DataRowView>();
                lst.Add(row);
                requestChangeLineWindow.AddItem(lst,mode);
                this.Close();
            }
            else if (requestAddLineWindow != null && row != null)
            {
                var lst = new ObservableCollection<DataRowView>();
                lst.Add(row);
                requestAddLineWindow.AddItem(lst,mode);
                this.Close();
            }
            else if (createlot != null)
            {
                // Fills the form's hidden ID and its code and description boxes from the row. The
                // boxes are then disabled so the chosen item cannot be edited by hand.
                createlot.StoID = row["ID"].ToString();
                createlot.teItemCode.Text = row["Κωδικός"].ToString();
                createlot.teItemDescr.Text = row["Περιγραφή"].ToString();
                createlot.teItemCode.IsEnabled = false;
                createlot.teItemDescr.IsEnabled = false;
                this.Close();
            }
            else if (createSerial != null)
            {
                createSerial.StoID = row["ID"].ToString();
                createSerial.teItemCode.Text = row["Κωδικός"].ToString();
                createSerial.teItemDescr.Text = row["Περιγραφή"].ToString();
                createSerial.teItemCode.IsEnabled = false;
                createSerial.teItemDescr.IsEnabled = false;
                this.Close();
            }
        }

        /// <summary>
        /// Clears both text filters and the page, and forgets the stored selection before
        /// searching. As a result no rows are reselected afterwards.
        /// </summary>
        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            teCode.Text = "";
            teDescr.Text = "";
            cbPage.SelectedIndex = -1;
            _selectedIds.Clear();
            Search();
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Collects the selected rows of whichever grid GridViewMode marks as active, validates the
        /// count, then hands the rows to the caller.
        /// </summary>
        private void OKClick(object sender, RoutedEventArgs e)
        {
            var lst = new ObservableCollection<DataRowView>();
            if(GridViewMode)
            {
                foreach (DataRowView row in gcItems.SelectedItems)
                {
                    lst.Add(row);
                }
            }
            else
            {
                foreach (DataRowView row in gcCardItems.SelectedItems)
                {
                    lst.Add(row);
                }
            }
            // With nothing selected, an error box is shown and the window stays open.
            if (lst.Count == 0)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("Παρακαλώ επιλέξτε Είδος!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if(lst.Count>1 && paragwgiKaiAnalwsiWindow!=null && mode==2)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("Παρακαλώ επιλέξτε μόνο ένα είδος!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (lst.Count > 1 && dialogiWindow!=null && mode==2)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("Παρακαλώ επιλέξτε μόνο ένα είδος!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                if (paragwgiKaiAnalwsiWindow != null)
                {
                    paragwgiKaiAnalwsiWindow.AddItem(lst,mode);
                }
                else if (dialogiWindow != null)
                {
                    dialogiWindow.AddItem(lst,mode);
                }
                else if (requestChangeLineWindow != null)
                {
                    requestChangeLineWindow.AddItem(lst,mode);
                }
                else if (requestAddLineWindow != null)
                {
                    requestAddLineWindow.AddItem(lst,mode);
                }
                else if (createlot != null)
                {
                    // Only the first selected row is used for the lot form; the serial branch
                    // below does the same.
                    createlot.StoID = lst[0]["ID"].ToString();
                    createlot.teItemCode.Text = lst[0]["Κωδικός"].ToString();
                    createlot.teItemDescr.Text = lst[0]["Περιγραφή"].ToString();
                    createlot.teItemCode.IsEnabled = false;
                    createlot.teItemDescr.IsEnabled = false;
                }
                else if (createSerial != null)
                {
                    createSerial.StoID = lst[0]["ID"].ToString();
                    createSerial.teItemCode.Text = lst[0]["Κωδικός"].ToString();
                    createSerial.teItemDescr.Text = lst[0]["Περιγραφή"].ToString();
                    createSerial.teItemCode.IsEnabled = false;
                    createSerial.teItemDescr.IsEnabled = false;
                }
                // Reached only after the rows have been handed off. The error branches above leave
                // the window open.
                this.Close();
            }            
        }

        private void GridViewButton_Click(object sender, RoutedEventArgs e)
        {
            // Hidden keeps the layout space of the inactive grid, so switching views does not
            // reflow the window.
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

        /// <summary>
        /// Pressing Enter in the code box runs the same search as the button.
        /// </summary>
        private void TeCode_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Search();
            }
        }

        /// <summary>
        /// Pressing Enter in the description box runs the same search as the button.
        /// </summary>
        private void TeDescr_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Search();
            }
        }

        /// <summary>
        /// Search used by the lot and serial constructors. It copies code and descr into the text
        /// boxes and ignores the page combo. If exactly one row comes back for such a caller, it
        /// fills that form and closes without showing results. Otherwise it builds the card grid as
        /// the parameterless Search does.
        /// </summary>
        public async void Search(string code,string descr)
        {
            try
            {
                using (new WaitCursor())
                {
                    dsItems = new DataSet();
                    teCode.Text = code;
                    teDescr.Text = descr;
                    dsItems = await request.SearchItems(teCode.Text, teDescr.Text, "", "", "", "");
                    if (dsItems != null)
                    {
                        gcItems.ItemsSource = dsItems.Tables[0];
                        for (Int32 i = 0; i < gcItems.Columns.Count; i++)
                        {
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID")) gcItems.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();
                        // For example, a code that matches a single item returns one row, so the
                        // lot form is filled immediately and the card grid is never built.
                        if (dsItems.Tables[0].Rows.Count == 1 && createlot != null)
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
                            dsCardItems = dsItems.Copy();
                            gcCardItems.ItemsSource = dsCardItems.Tables[0];
                            for (Int32 i = 0; i < gcCardItems.Columns.Count; i++)
                            {
                                if (gcCardItems.Columns[i].HeaderCaption.ToString().Contains("ID") || gcCardItems.Columns[i].HeaderCaption.ToString() == "CODE") gcCardItems.Columns[i].Visible = false;
                                else if (gcCardItems.Columns[i].FieldType.ToString() == "System.String" || gcCardItems.Columns[i].FieldType.ToString() == "System.Decimal")
                                {
                                    TextEditSettings edit = new TextEditSettings();
                                    edit.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Center;
                                    gcCardItems.Columns[i].EditSettings = edit;
                                }
                                else if (gcCardItems.Columns[i].FieldType.ToString() == "System.Boolean")
                                {
                                    CheckEditSettings edit = new CheckEditSettings();
                                    edit.HorizontalContentAlignment = EditSettingsHorizontalAlignment.Center;
                                    gcCardItems.Columns[i].EditSettings = edit;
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
                };
                if (dsItems == null)
                {
                    MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // Logged under "InitializeSearchItem", which keeps it apart from the parameterless
                // Search's entries.
                SetError.NewError("InitializeSearchItem", ex.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Adds or removes the changed row's integer ID in _selectedIds, according to whether the
        /// row is now selected. Negative handles and missing rows are ignored. Parse or lookup
        /// failures are swallowed, so such rows are simply not tracked.
        /// </summary>
        private void gcItems_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                DataRowView row = (DataRowView)gcItems.GetRow(e.ControllerRow);
                if (row == null || e.ControllerRow < 0) return;
                if (grvRows.IsRowSelected(e.ControllerRow))
                    _selectedIds.Add(int.Parse(row["ID"].ToString()));
                else
                    _selectedIds.Remove(int.Parse(row["ID"].ToString()));
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Selects every visible row whose ID is in _selectedIds, batched between BeginSelection
        /// and EndSelection. Rows whose IDs are absent are not deselected here.
        /// </summary>
        private void gcItems_FilterChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                grvRows.BeginSelection();
                // Only visible rows are walked. IDs of rows filtered out stay in the set and are
                // applied again when those rows reappear after a filter change.
                for (int i = 0; i < gcItems.VisibleRowCount; i++)
                {
                    int rowHandle = gcItems.GetRowHandleByVisibleIndex(i);
                    if (rowHandle < 0) continue;
                    var row = (DataRowView)gcItems.GetRow(rowHandle);
                    if (row == null) continue;
                    if (_selectedIds.Contains(int.Parse(row["ID"].ToString()))) grvRows.SelectRow(rowHandle);
                }
                grvRows.EndSelection();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Opens the popup on any left press, so a single click on the combo shows the page list.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var combo = sender as ComboBoxEdit;
            if (combo != null) combo.IsPopupOpen = true;
        }
    }
}
