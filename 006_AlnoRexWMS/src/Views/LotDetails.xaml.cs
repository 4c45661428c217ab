/*
 * Shows and edits one lot. Set loads the lot's record and its warehouse stock rows from the REST
 * service into text editors, check editors and a grid, and SaveClick writes the editor values back
 * and sends them. SearchWDOD lists the lot's movement history for a date range and a chosen saved
 * view. The control is its own DataContext, so XAML can bind to AllowEdit, which Set takes from a
 * server setting. dsLotDetails is filled by Set and reused by SaveClick, which changes the same
 * first row and sends the whole DataSet, so Set must finish before a save. Opening the item or
 * double-clicking a history row adds or selects a tab in the parent window.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for LotDetails.xaml
    /// </summary>
    public partial class LotDetails : UserControl, INotifyPropertyChanged
    {                
        /// <summary>
        /// Key of the displayed lot, sent to the detail, history and print requests.
        /// </summary>
        public string lotID;
        /// <summary>
        /// Table 0, row 0 holds the lot's fields and the table named "WST" holds the stock rows for
        /// gcWMS; Set replaces it and SaveClick edits and sends it.
        /// </summary>
        private System.Data.DataSet dsLotDetails;
        /// <summary>
        /// Rows with ID and Description columns that feed cbViews; the ID the user picks is passed
        /// to SearchWDOD's request.
        /// </summary>
        private System.Data.DataSet dsViews;        
        private RestRequests request;
        /// <summary>
        /// Supplies the current user and the tab collection and tab control that openItem and the
        /// history double-click work with.
        /// </summary>
        private MainWindow parentWindow;
        /// <summary>
        /// Filled by Set from the lot row's ItemID column and used by openItem; it stays null until
        /// Set has read the lot row.
        /// </summary>
        public string ItemID;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copying the event to a local first means a handler removed between the null check and
        /// the call cannot cause a null invocation.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        private bool _allowEdit;
        /// <summary>
        /// The event is raised only when the value actually changes, so setting the same value
        /// again does not refresh bindings.
        /// </summary>
        public bool AllowEdit
        {
            get { return _allowEdit; }
            set
            {
                if (_allowEdit != value)
                {
                    _allowEdit = value;
                    this.OnPropertyChanged("AllowEdit");
                    
                }
            }
        }
        /// <summary>
        /// InitializeComponent must run before Set, because Set writes into the named editors. Set
        /// is async void, so the constructor returns before any data arrive and ApplyUserPrevilages
        /// runs at once.
        /// </summary>
        public LotDetails(string lotID, MainWindow parentWindow)
        {
            this.lotID = lotID;
            this.parentWindow = parentWindow;
            request = new RestRequests();
            InitializeComponent();
            this.DataContext = this;
            this.Set();
            this.ApplyUserPrevilages();
        }

        /// <summary>
        /// Being async void, callers cannot await this method or see its exceptions; errors raised
        /// inside the try are shown in a message box instead.
        /// </summary>
        public async void Set()
        {
            try
            {
                // The using block spans every await below, so the wait cursor stays until all
                // requests finish or an exception leaves the block.
                using (new WaitCursor())
                {
                    dsLotDetails = new System.Data.DataSet();
                    // The service result replaces the empty DataSet created on the line before.
                    dsLotDetails =  await request.GetLotDetails(lotID);
                    System.Data.DataSet dsSettings = await request.FillMobileCombobox("Name,Value1", "mbdevgensettings");
                    if (dsSettings != null && dsSettings.Tables.Count > 0)
                    {
                        // AllowEdit is true only when a settings row named AllowLotEdit exists and
                        // its Value1 parses as true (any letter case); a missing row or empty
                        // value gives false. If the settings request returns null or no tables,
                        // AllowEdit keeps its previous value.
                        AllowEdit = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AllowLotEdit").Select(r => r.Field<string>("Value1")).FirstOrDefault()) && bool.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "AllowLotEdit").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    }

                    // Every field is read from row 0 of table 0. With no row, indexing throws, the
                    // catch shows the message, and editors filled before that point keep their new
                    // values.
                    teCode.Text = dsLotDetails.Tables[0].Rows[0]["CODE"].ToString();
                    teAlterCode.Text = dsLotDetails.Tables[0].Rows[0]["ALTERCODE"].ToString();
                    teItemCode.Text = dsLotDetails.Tables[0].Rows[0]["ITEMCODE"].ToString();
                    teItemDescr.Text = dsLotDetails.Tables[0].Rows[0]["ITEMDESCR"].ToString();
                    // A DBNull cell converts to an empty string, so the editor gets null;
                    // otherwise the text is parsed with the current culture and shown as two-digit
                    // month, day and year.
                    teProductionDate.Text = string.IsNullOrEmpty(dsLotDetails.Tables[0].Rows[0]["PRODUCTIONDATE"].ToString()) ? null : DateTime.Parse(dsLotDetails.Tables[0].Rows[0]["PRODUCTIONDATE"].ToString()).ToString("MM/dd/yy");
                    teExpireDate.Text = string.IsNullOrEmpty(dsLotDetails.Tables[0].Rows[0]["EXPIRATIONDATE"].ToString()) ? null : DateTime.Parse(dsLotDetails.Tables[0].Rows[0]["EXPIRATIONDATE"].ToString()).ToString("MM/dd/yy");
                    teDaysBeforeExpire.Text = dsLotDetails.Tables[0].Rows[0]["DAYSBEFOREEXPIRE"].ToString();
                    teDayesAfterExpire.Text = dsLotDetails.Tables[0].Rows[0]["DAYSAFTEREXPIRED"].ToString();
                    // ACTIVE is parsed without the empty check used for the other flags, so its
                    // cell must hold true or false text for Set to continue.
                    ceActive.IsChecked = bool.Parse(dsLotDetails.Tables[0].Rows[0]["ACTIVE"].ToString());
                    // An empty or DBNull flag gives an unchecked box; any other text must parse as
                    // a boolean.
                    ceBlockSales.IsChecked = !string.IsNullOrEmpty(dsLotDetails.Tables[0].Rows[0]["BLOCKSALES"].ToString()) && bool.Parse(dsLotDetails.Tables[0].Rows[0]["BLOCKSALES"].ToString());
                    teNotes.Text = dsLotDetails.Tables[0].Rows[0]["COMMENTS"].ToString();

                    teString0.Text = dsLotDetails.Tables[0].Rows[0]["STRING0"].ToString();
                    teString1.Text = dsLotDetails.Tables[0].Rows[0]["STRING1"].ToString();
                    teString2.Text = dsLotDetails.Tables[0].Rows[0]["STRING2"].ToString();
                    teString3.Text = dsLotDetails.Tables[0].Rows[0]["STRING3"].ToString();
                    teString4.Text = dsLotDetails.Tables[0].Rows[0]["STRING4"].ToString();
                    teString5.Text = dsLotDetails.Tables[0].Rows[0]["STRING5"].ToString();
                    teString6.Text = dsLotDetails.Tables[0].Rows[0]["STRING6"].ToString();

                    teNumeric0.Text = dsLotDetails.Tables[0].Rows[0]["NUMBER0"].ToString();
                    teNumeric1.Text = dsLotDetails.Tables[0].Rows[0]["NUMBER1"].ToString();
                    teNumeric2.Text = dsLotDetails.Tables[0].Rows[0]["NUMBER2"].ToString();
                    teNumeric3.Text = dsLotDetails.Tables[0].Rows[0]["NUMBER3"].ToString();
                    teNumeric4.Text = dsLotDetails.Tables[0].Rows[0]["NUMBER4"].ToString();
                    teNumeric5.Text = dsLotDetails.Tables[0].Rows[0]["NUMBER5"].ToString();
                    teNumeric6.Text = dsLotDetails.Tables[0].Rows[0]["NUMBER6"].ToString();

                    // These three custom dates are copied as raw cell text, without the
                    // month/day/year formatting used for the production and expiry dates.
                    teDate0.Text = dsLotDetails.Tables[0].Rows[0]["DATE0"].ToString();
                    teDate1.Text = dsLotDetails.Tables[0].Rows[0]["DATE1"].ToString();
                    teDate2.Text = dsLotDetails.Tables[0].Rows[0]["DATE2"].ToString();

                    // Same empty-means-false rule as BLOCKSALES, applied to the six custom flags.
                    ceBool0.IsChecked = !string.IsNullOrEmpty(dsLotDetails.Tables[0].Rows[0]["BOOL0"].ToString()) && bool.Parse(dsLotDetails.Tables[0].Rows[0]["BOOL0"].ToString());
                    ceBool1.IsChecked = !string.IsNullOrEmpty(dsLotDetails.Tables[0].Rows[0]["BOOL1"].ToString()) && bool.Parse(dsLotDetails.Tables[0].Rows[0]["BOOL1"].ToString());
                    ceBool2.IsChecked = !string.IsNullOrEmpty(dsLotDetails.Tables[0].Rows[0]["BOOL2"].ToString()) && bool.Parse(dsLotDetails.Tables[0].Rows[0]["BOOL2"].ToString());
                    ceBool3.IsChecked = !string.IsNullOrEmpty(dsLotDetails.Tables[0].Rows[0]["BOOL3"].ToString()) && bool.Parse(dsLotDetails.Tables[0].Rows[0]["BOOL3"].ToString());
                    ceBool4.IsChecked = !string.IsNullOrEmpty(dsLotDetails.Tables[0].Rows[0]["BOOL4"].ToString()) && bool.Parse(dsLotDetails.Tables[0].Rows[0]["BOOL4"].ToString());
                    ceBool5.IsChecked = !string.IsNullOrEmpty(dsLotDetails.Tables[0].Rows[0]["BOOL5"].ToString()) && bool.Parse(dsLotDetails.Tables[0].Rows[0]["BOOL5"].ToString());

                    ItemID = dsLotDetails.Tables[0].Rows[0]["ItemID"].ToString();
                    // The grid shows the table named WST; the lines after it assume the grid
                    // defines the PalletCode, ShelfID and WSTOID columns.
                    gcWMS.ItemsSource = dsLotDetails.Tables["WST"];
                    this.gcWMS.Columns["PalletCode"].Visible = Properties.Settings.Default.PalletModuleEnabled;
                    // The pallet column is shown only when the application setting enables the
                    // pallet module, and its header is one of two Greek captions, picked by
                    // whether PalletModule is "Pallet".
                    this.gcWMS.Columns["PalletCode"].Header = Properties.Settings.Default.PalletModule == "Pallet" ? "ΠΑΛΕΤΑ" : "ΠΕΡΙΕΚΤΗΣ";
                    this.gcWMS.Columns["ShelfID"].Visible = false;
                    this.gcWMS.Columns["WSTOID"].Visible = false;

                    // Only visible columns are centred, so this runs after ShelfID and WSTOID are
                    // hidden.
                    foreach (var column in this.grvWMSRows.VisibleColumns)
                    {
                        column.HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
                    }
                    // The two accounts named here get every active LotHistory view for the WMS
                    // program. Other users get only the views linked to their username through an
                    // active BRWToUser row. Quotes in the username are doubled so an apostrophe
                    // stays inside the SQL literal.
                    if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin") 
                       this.dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='LotHistory' and program='WMS'");
                    else
                       this.dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='LotHistory' and a.active=1 and a.username='"+ (parentWindow.currentUser.Username ?? "").Replace("'", "''") +"' and program='WMS'");
                    // When the request returns null, the combo keeps its previous source;
                    // otherwise table 0 is expected to exist.
                    if (dsViews != null)
                    {
                        this.cbViews.ItemsSource = this.dsViews.Tables[0];
                        this.cbViews.ValueMember = "ID";
                        this.cbViews.DisplayMember = "Description";
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are only shown; unlike the other handlers, nothing is passed to
                // SetError.NewError.
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        
        public void ApplyUserPrevilages()
        {            
           if (parentWindow.currentUser.usertype.Description == "User")
           {

           }
        }

        /// <summary>
        /// Opens the DevExpress print preview for the stock grid with the parent window as owner;
        /// printing and export are done from that preview.
        /// </summary>
        private void Export_WMSClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvWMSRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Reloads the lot, the settings and the view list; because Set is async void, this returns
        /// before the reload ends.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// Opens the print window modally for the "Lots" report of this lot.
        /// </summary>
        private void PrintClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Windows.PrintWindow printWindow = new Windows.PrintWindow("Lots", lotID);
                printWindow.ShowDialog();
            }
            catch (Exception ex)
            {
                SetError.NewError("PrintError", ex.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// This try/catch covers only the part of SearchWDOD that runs before its first await;
        /// later errors are caught inside SearchWDOD itself.
        /// </summary>
        private void searchWDODClick(object sender, RoutedEventArgs e)
        {
            try
            {
                SearchWDOD();
            }
            catch (Exception ex)
            {
                SetError.NewError("searchWDODClick", ex.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Sends the view ID, username, lot and date range to the history request, binds the first
        /// result table to gcWDOD, then applies a stored layout and column formatting.
        /// </summary>
        public async void SearchWDOD()
        {
            try
            {
                // An empty From editor falls back to a fixed start date. Both bounds are sent as
                // month-day-year text.
                string DateFrom = string.IsNullOrEmpty(this.deFrom.EditText) ?  "01-01-2021" : this.deFrom.DateTime.ToString("MM-dd-yyyy");
                // The upper bound gets 23:59:59.000 appended, so rows from any time on the chosen
                // day, or on today when To is empty, are included.
                string DateTo = string.IsNullOrEmpty(this.deTo.EditText) ? DateTime.Now.ToString("MM-dd-yyyy")+ " 23:59:59.000" : this.deTo.DateTime.ToString("MM-dd-yyyy") + " 23:59:59.000";
 
                // With no view selected, an empty string is sent as the view ID.
                System.Data.DataSet ds = await request.SearchHistoryLotWMS(this.cbViews.EditValue == null ? "" : this.cbViews.EditValue.ToString(), parentWindow.currentUser.Username, lotID, DateFrom, DateTo);
                // Table 0 holds the history rows. An optional table 1 holds a saved grid layout in
                // its first row's Layout column.
                gcWDOD.ItemsSource = ds.Tables[0];
                if (ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
                {
                    // The layout text is written into a memory stream. Flush pushes the writer's
                    // buffer into the stream, and Position = 0 rewinds it so
                    // RestoreLayoutFromStream reads from the start.
                    var layout = new MemoryStream();
                    var writer = new StreamWriter(layout);
                    writer.Write(ds.Tables[1].Rows[0]["Layout"].ToString());
                    writer.Flush();
                    layout.Position = 0;
                    gcWDOD.RestoreLayoutFromStream(layout);

                    // set focus to the first column
                    GridColumn firstColumn = grvWDOD.VisibleColumns[0];
                    // After the layout is restored, focus moves to the first row and the first
                    // visible column.
                    gcWDOD.View.FocusedRowHandle = 0;
                    grvWDOD.FocusedColumn = firstColumn;
                }
                // This runs after any layout restore. DateTime columns get a day-first
                // date-and-time display format. Any column whose caption contains "ID"
                // (case-sensitive) is hidden, so "WDOCID" is hidden but "Id" is not. Hidden
                // columns keep their values in the rows.
                for (int i = 0; i < gcWDOD.Columns.Count; i++)
                {
                    string FieldType = this.gcWDOD.Columns[i].FieldType.ToString(); 
                    if (FieldType == "System.DateTime")
                    {
                        var column = gcWDOD.Columns[i];
                        column.EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings
                        {
                            DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}"
                        };
                    }
                    if (gcWDOD.Columns[i].HeaderCaption.ToString().Contains("ID")) this.gcWDOD.Columns[i].Visible = false;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SearchDOD", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opening the popup on any left click lets the user pick a view without aiming at the
        /// drop-down button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DevExpress.Xpf.Editors.ComboBoxEdit returnComboBox = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (returnComboBox != null) returnComboBox.IsPopupOpen = true;
        }
        /// <summary>
        /// Looks for an open tab whose title is the item prefix plus ItemID and selects it, or adds
        /// a new one. The ItemsDetails control is built before the search, so it is created even
        /// when an existing tab is reused.
        /// </summary>
        private void openItem(object sender, RoutedEventArgs e)
        {
            try
            {
                var tab = new TabModel("Είδος:" + ItemID, DevExpress.Utils.DefaultBoolean.True, new ItemsDetails(ItemID, parentWindow), "0");
                var isExist = false;
                foreach (var t in parentWindow.Tabs)
                {
                    if (t.Title == "Είδος:" + ItemID)
                    {
                        tab = t;
                        isExist = true;
                        break;
                    }
                }

                // Both branches select the tab in the tab control and set it as the parent's
                // CurrentTab.
                if (isExist)
                {
                    parentWindow.tbcMain.SelectedItem = tab;
                    parentWindow.CurrentTab = tab;

                }
                else
                {
                    parentWindow.Tabs.Add(tab);
                    parentWindow.tbcMain.SelectedItem = tab;
                    parentWindow.CurrentTab = tab;
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the document of the double-clicked history row in its own tab, reusing a tab with
        /// the same title. With no selected row, the cast gives null, and the exception it causes
        /// is shown by the catch.
        /// </summary>
        private void grvWDOD_MouseDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            try
            {
                DataRowView selectedRow = this.gcWDOD.SelectedItem as DataRowView;
                // WDOCID is read from the underlying row, so it works even though the caption rule
                // in SearchWDOD hides that column.
                string WDOCID = selectedRow.Row["WDOCID"].ToString();
                var tab = new TabModel("Παραστατικό:" + WDOCID, DevExpress.Utils.DefaultBoolean.True, new InvoiceDetails("DOD_FROM_DOC", WDOCID, parentWindow, "1"), "1");
                var isExist = false;
                foreach (var t in parentWindow.Tabs)
                {
                    if (t.Title == "Παραστατικό:" + WDOCID)
                    {
                        tab = t;
                        isExist = true;
                        break;
                    }
                }

                // Unlike openItem, this handler selects the tab but does not set the parent's
                // CurrentTab.
                if (isExist)
                {
                    parentWindow.tbcMain.SelectedItem = tab;
                }
                else
                {
                    parentWindow.Tabs.Add(tab);
                    parentWindow.tbcMain.SelectedItem = tab;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex?.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Copies every editor back into the loaded lot row and sends the whole DataSet. If Set has
        /// not filled dsLotDetails, the access throws and the catch reports it.
        /// </summary>
        private async void SaveClick(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Data.DataRow newRow = this.dsLotDetails.Tables[0].Rows[0];
                newRow["CODE"] = this.teCode.Text;
                newRow["ALTERCODE"] = this.teAlterCode.Text;
                newRow["ITEMCODE"] = this.teItemCode.Text;
                newRow["ITEMDESCR"] = this.teItemDescr.Text;                
                // An empty date editor stores DBNull; otherwise the picked date is stored as
                // day/month/year text.
                newRow["PRODUCTIONDATE"] = !string.IsNullOrEmpty(this.teProductionDate.Text) ? this.teProductionDate.DateTime.ToString("dd/MM/yyyy") : (object)DBNull.Value;
                newRow["EXPIRATIONDATE"] = !string.IsNullOrEmpty(this.teExpireDate.Text) ? this.teExpireDate.DateTime.ToString("dd/MM/yyyy") : (object)DBNull.Value;
                // Empty day counts and, below, empty numeric fields are stored as the text "0".
                newRow["DAYSBEFOREEXPIRE"] = string.IsNullOrEmpty(this.teDaysBeforeExpire.Text) ? "0" : this.teDaysBeforeExpire.Text;
                newRow["DAYSAFTEREXPIRED"] = string.IsNullOrEmpty(this.teDayesAfterExpire.Text) ? "0" : this.teDayesAfterExpire.Text;
                // An unchecked or indeterminate (null) box is stored as false.
                newRow["ACTIVE"] = this.ceActive.IsChecked??false;
                newRow["BLOCKSALES"] = this.ceBlockSales.IsChecked ?? false; 
                newRow["COMMENTS"] = this.teNotes.Text;
                
                newRow["STRING0"] = this.teString0.Text;
                newRow["STRING1"] = this.teString1.Text;
                newRow["STRING2"] = this.teString2.Text;
                newRow["STRING3"] = this.teString3.Text;
                newRow["STRING4"] = this.teString4.Text;
                newRow["STRING5"] = this.teString5.Text;
                newRow["STRING6"] = this.teString6.Text;

                newRow["NUMBER0"] = string.IsNullOrEmpty(this.teNumeric0.Text) ? "0" : this.teNumeric0.Text;
                newRow["NUMBER1"] = string.IsNullOrEmpty(this.teNumeric1.Text) ? "0" : this.teNumeric1.Text;
                newRow["NUMBER2"] = string.IsNullOrEmpty(this.teNumeric2.Text) ? "0" : this.teNumeric2.Text;
                newRow["NUMBER3"] = string.IsNullOrEmpty(this.teNumeric3.Text) ? "0" : this.teNumeric3.Text;
                newRow["NUMBER4"] = string.IsNullOrEmpty(this.teNumeric4.Text) ? "0" : this.teNumeric4.Text;
                newRow["NUMBER5"] = string.IsNullOrEmpty(this.teNumeric5.Text) ? "0" : this.teNumeric5.Text;
                newRow["NUMBER6"] = string.IsNullOrEmpty(this.teNumeric6.Text) ? "0 " : this.teNumeric6.Text;


                newRow["DATE0"] = !string.IsNullOrEmpty(this.teDate0.Text) ? this.teDate0.DateTime.ToString("dd/MM/yyyy") : (object)DBNull.Value;
                newRow["DATE1"] = !string.IsNullOrEmpty(this.teDate1.Text) ? this.teDate1.DateTime.ToString("dd/MM/yyyy") : (object)DBNull.Value;
                newRow["DATE2"] = !string.IsNullOrEmpty(this.teDate2.Text) ? this.teDate2.DateTime.ToString("dd/MM/yyyy") : (object)DBNull.Value;

                newRow["BOOL0"] = this.ceBool0.IsChecked ?? false;
                newRow["BOOL1"] = this.ceBool1.IsChecked ?? false;
                newRow["BOOL2"] = this.ceBool2.IsChecked ?? false;
                newRow["BOOL3"] = this.ceBool3.IsChecked ?? false;
                newRow["BOOL4"] = this.ceBool4.IsChecked ?? false;
                newRow["BOOL5"] = this.ceBool5.IsChecked ?? false;            
                
                // The request receives the whole DataSet, including the WST table. A result of 1
                // counts as success; any other value shows the failure message.
                var result = await request.SaveLot(this.dsLotDetails);
                if (result == 1) DevExpress.Xpf.Core.DXMessageBox.Show("Οι αλλαγές αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Information);
                else DevExpress.Xpf.Core.DXMessageBox.Show("Οι αλλαγές δεν αποθηκέυτηκαν", "Αποτυχία!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

            }
            catch (Exception ex)
            {
                SetError.NewError("SaveClick", ex.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
       
      
    }
}
