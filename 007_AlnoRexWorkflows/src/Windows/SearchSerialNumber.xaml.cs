/*
 * A dialog that searches the serial-number records of one stock item, filtering by code and
 * alternative code, shows them in a grid and hands a chosen row back to the window that opened it.
 * Each constructor stores one owner window, the StoID, the item code and description, and a mode.
 * The double click, OK and SelectSN paths check the three owner fields in a fixed order and call
 * the matching selection method on the first one that is set. Search queries through RestRequests
 * and binds the first table of the result. NewSnClick opens a creation dialog and passes this
 * window to it.
 */
using DevExpress.Xpf.Grid;
using AlnoRexWorkflows.Entities;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Windows = System.Windows;
using WindowsControl = System.Windows.Controls;

namespace AlnoRexWorkflows.Windows
{
    /// <summary>
    /// Interaction logic for SearchSerialNumber.xaml
    /// </summary>
    public partial class SearchSerialNumber : DevExpress.Xpf.Core.ThemedWindow
    {

        RestRequests request;
        DataSet dsItems;

        ParagwgiKaiAnalwsiWindow paragwgiKaiAnalwsiWindow;
        InsertSerialNumberWindow insertSerialNumberWindow;
        DialogiWindow dialogiWindow;
        /// <summary>
        /// mode 1 routes a selection to SelectSNAnalwsi and mode 2 to SelectSNParagwgi on
        /// paragwgiKaiAnalwsiWindow or dialogiWindow. Any other value calls nothing on those
        /// owners, but the window still closes. insertSerialNumberWindow ignores mode.
        /// </summary>
        int mode;

        string Code;
        string Description;
        User currentUser;

        /// <summary>
        /// Search places StoID into the where clause without quotes, so it must be valid SQL on its
        /// own, such as a plain number.
        /// </summary>
        public string StoID { get; set; }
     
        /// <summary>
        /// Each of the three constructors sets only its own owner field and leaves the other two
        /// null. The selection code relies on this, because it tests paragwgiKaiAnalwsiWindow, then
        /// dialogiWindow, then insertSerialNumberWindow, and uses only the first one that is set.
        /// </summary>
        public SearchSerialNumber(ParagwgiKaiAnalwsiWindow paragwgiKaiAnalwsiWindow,string Stoid, string Code, string Description, int mode )
        {
            this.paragwgiKaiAnalwsiWindow = paragwgiKaiAnalwsiWindow;
            this.Code = Code;
            this.Description = Description;
            StoID = Stoid;
            this.mode = mode;
            request = new RestRequests();
            InitializeComponent();
        }

        public SearchSerialNumber(DialogiWindow dialogiWindow, string Stoid, string Code, string Description, int mode)
        {
            this.dialogiWindow = dialogiWindow;
            this.Code = Code;
            this.Description = Description;
            StoID = Stoid;
            this.mode = mode;
            request = new RestRequests();
            InitializeComponent();
        }

        public SearchSerialNumber(InsertSerialNumberWindow insertSerialNumberWindow, string Stoid, string Code, string Description, int mode)
        {
            this.insertSerialNumberWindow = insertSerialNumberWindow;
            this.Code = Code;
            this.Description = Description;
            StoID = Stoid;
            this.mode = mode;
            request = new RestRequests();
            InitializeComponent();
        }

        /// <summary>
        /// Search is async void, so callers continue without waiting for the result. Every
        /// exception is caught here, logged through SetError and shown in a message box.
        /// </summary>
        public async void Search()
        {
            try
            {
                using (new WaitCursor())
                {
                    var currentusername = "";
                    if (currentUser != null) currentusername = currentUser.Username;

                    // If the request returns null, the grid keeps its previous source and the
                    // error message further down is shown instead.
                    dsItems = new DataSet();

                    // Keeps rows of this StoID whose code contains the teCode text and whose
                    // alternative code, with null read as empty, contains the teAlterCode text,
                    // newest production date first. Single quotes are doubled, so O'Brien becomes
                    // O''Brien inside the literal. Empty text gives like '%%', which matches every
                    // row.
                    dsItems = await request.FillMobileCombobox("SN.ID,SN.CODE AS 'Κωδικός',SN.ALTERCODE AS 'Εναλλακτικός Κωδικός',SN.PRODUCTIONDATE AS 'Ημερομηνία Εισαγωγής',SN.EXPIRATIONDATE AS 'Ημερομηνία Λήξης',SN.COMMENTS AS 'Σχόλια',SN.ACTIVE AS 'Ενεργός'"
                        ,"SerialNumber SN where stoid=" + StoID + " and sn.code like '%" + (teCode.Text ?? "").Replace("'", "''") + "%' and isnull(sn.altercode,'') like '%" + (teAlterCode.Text ?? "").Replace("'", "''") + "%' order by SN.PRODUCTIONDATE DESC");
                    if (dsItems != null)
                    {
                        gcSN.ItemsSource = dsItems.Tables[0];
                        for (int i = 0; i < gcSN.Columns.Count; i++)
                        {
                            // Hides any column whose header contains "ID", such as the unaliased
                            // SN.ID column. The bound row still carries that value when it is
                            // handed to an owner.
                            if (gcSN.Columns[i].HeaderCaption.ToString().Contains("ID")) gcSN.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();
                    }
                }

                // The check runs after the using block, so the wait cursor is restored before the
                // message box appears.
                if (dsItems == null)
                {
                    MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR",
                                MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            catch (Exception e)
            {
                SetError.NewError("InitializeSearchSN", e.ToString(), e.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(e.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

        }

        #region Button Actions
        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// Get selected row on double click
        /// </summary>
        void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // The owner methods take a collection, but this path only ever adds a single row.
            ObservableCollection<DataRowView> rows = new ObservableCollection<DataRowView>();

            // Get datarow from grid
            DataRowView dr = gcSN.SelectedItem as DataRowView;
            rows.Add(dr);

            if (paragwgiKaiAnalwsiWindow != null)
            {
                if (mode == 1) paragwgiKaiAnalwsiWindow.SelectSNAnalwsi(rows);
                else if (mode == 2) paragwgiKaiAnalwsiWindow.SelectSNParagwgi(rows);
            }
            else if (dialogiWindow != null)
            {
                if (mode == 1) dialogiWindow.SelectSNAnalwsi(rows);
                else if (mode == 2) dialogiWindow.SelectSNParagwgi(rows);
            }
            else if (insertSerialNumberWindow != null)
            {
                insertSerialNumberWindow.SelectSNInsert(rows, 0);
            }
            // The window closes after every branch, including when no owner field is set.
            this.Close();
        }

        /// <summary>
        /// Only the filter boxes are emptied; the grid keeps the last results until Search runs
        /// again.
        /// </summary>
        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            teCode.Text = "";
            teAlterCode.Text = "";
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion

        /// <summary>
        /// Pressing Enter in the code box runs the same search as the search button.
        /// </summary>
        private void TeCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                Search();
            }
        }

        private void OKClick(object sender, RoutedEventArgs e)
        {
            ObservableCollection<DataRowView> rows = new ObservableCollection<DataRowView>();

            // get datarow from grid
            DataRowView dr = gcSN.SelectedItem as DataRowView;

            // if datarow is null show message 
            if (dr == null)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("Παρακαλώ επιλέξτε S/N!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // The selection logic below is the same as in the double-click handler: the first
            // non-null owner receives the row, and mode decides which method is called.
            rows.Add(dr);

            if (paragwgiKaiAnalwsiWindow != null)
            {
                if (mode == 1) paragwgiKaiAnalwsiWindow.SelectSNAnalwsi(rows);
                else if (mode == 2) paragwgiKaiAnalwsiWindow.SelectSNParagwgi(rows);
            }
            else if (dialogiWindow != null)
            {
                if (mode == 1) dialogiWindow.SelectSNAnalwsi(rows);
                else if (mode == 2) dialogiWindow.SelectSNParagwgi(rows);
            }
            else if (insertSerialNumberWindow != null)
            {
                insertSerialNumberWindow.SelectSNInsert(rows, 0);
            }

            this.Close();
        }

        /// <summary>
        /// Opens a modal creation dialog that receives this window, StoID, the item code and the
        /// description. Code and description are locked so the new record stays tied to this item.
        /// </summary>
        private void NewSnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                CreateSerialNumber createSerialNumber = new CreateSerialNumber(this);
                createSerialNumber.StoID = StoID;
                createSerialNumber.teItemCode.Text = Code;
                createSerialNumber.teItemDescr.Text = Description;

                createSerialNumber.teItemCode.IsEnabled = false;
                createSerialNumber.teItemDescr.IsEnabled = false;

                createSerialNumber.ShowDialog();
            }
            catch (Exception ex)
            {

            }

        }

        /// <summary>
        /// Loads one serial-number row by ID with the same columns as Search, then hands it to the
        /// owner the same way OK does, but does not close this window. The ID is inserted without
        /// quotes.
        /// </summary>
        public async void SelectSN(string ID)
        {
            try
            {
                DataSet ds = await request.FillMobileCombobox("SN.ID,SN.CODE AS 'Κωδικός',SN.ALTERCODE AS 'Εναλλακτικός Κωδικός',SN.PRODUCTIONDATE AS 'Ημερομηνία Εισαγωγής',SN.EXPIRATIONDATE AS 'Ημερομηνία Λήξης',SN.COMMENTS AS 'Σχόλια',SN.ACTIVE AS 'Ενεργός'"
                       , "SerialNumber SN where SN.ID=" + ID);

                ObservableCollection<DataRowView> rows = new ObservableCollection<DataRowView>();
                // IndexOf(Rows[0]) is 0, so this takes entry 0 of the default view, which is the
                // first row while the view is unsorted and unfiltered. If no row matches, Rows[0]
                // throws and the catch block reports it.
                DataRowView dr = ds.Tables[0].DefaultView[ds.Tables[0].Rows.IndexOf(ds.Tables[0].Rows[0])];
                rows.Add(dr);

                if (paragwgiKaiAnalwsiWindow != null)
                {
                    if (mode == 1) paragwgiKaiAnalwsiWindow.SelectSNAnalwsi(rows);
                    else if (mode == 2) paragwgiKaiAnalwsiWindow.SelectSNParagwgi(rows);
                }
                else if (dialogiWindow != null)
                {
                    if (mode == 1) dialogiWindow.SelectSNAnalwsi(rows);
                    else if (mode == 2) dialogiWindow.SelectSNParagwgi(rows);
                }
                else if (insertSerialNumberWindow != null)
                {
                    insertSerialNumberWindow.SelectSNInsert(rows, 0);
                }
            }
            catch (Exception e)
            {
                SetError.NewError("grvParagwgi_PreviewKeyDown", e.ToString(), e.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(e.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }
    }
}
