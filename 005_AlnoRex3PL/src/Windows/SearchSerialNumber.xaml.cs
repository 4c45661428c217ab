/*
 * A WPF dialog that searches serial numbers stored under one storage ID, filtering by text typed
 * into the code and alternative-code boxes. Search builds the query text, escapes the typed values
 * and fetches a DataSet through RestRequests. It binds the first table to the grid and hides the
 * ID column. OK or a row double-click copies the chosen row into SelectedRow and closes the
 * window, so the caller reads SelectedRow after the dialog closes. SelectSN fills SelectedRow for
 * a given ID without using the grid.
 */
using AlnoRex3PL.Entities;
using AlnoRex3PL.Functions;
using AlnoRexWMS.Models;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace AlnoRex3PL.Windows
{
    /// <summary>
    /// Interaction logic for SearchSerialNumber.xaml
    /// </summary>
    public partial class SearchSerialNumber : DevExpress.Xpf.Core.ThemedWindow
    {
        /// <summary>
        /// Created in the constructor and shared by Search and SelectSN.
        /// </summary>
        RestRequests request;
        public String StoID { get; set; }
        /// <summary>
        /// Stays null if the window is closed with Cancel or without a selection, so callers must
        /// check it before use.
        /// </summary>
        public System.Data.DataRowView SelectedRow { get; private set; }
        DataSet dsItems;

        int mode;
        String Code;
        String Description;
        private User currentUser;
        public SearchSerialNumber(String Stoid, String Code, String Description, int mode)
        {
            this.Code = Code;
            this.Description = Description;
            this.StoID = Stoid;
            this.mode = mode;

            this.request = new RestRequests();
            InitializeComponent();
        }

        private static string EscapeSql(string value)
        {
            // Doubles single quotes so the value fits inside a quoted SQL literal, for example
            // O'Brien becomes O''Brien; null becomes an empty string.
            return (value ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Being async void, callers cannot await it; every exception is caught here and shown in a
        /// message box.
        /// </summary>
        public async void Search()
        {
            try
            {
                // Disposing the WaitCursor at the end of the block restores the cursor before any
                // error box appears.
                using (new WaitCursor())
                {
                    dsItems = new DataSet();
                    string currentusername = "";
                    if (currentUser != null) currentusername = currentUser.Username;

                    // Keeps rows with this StoID whose code and alternative code contain the typed
                    // text, newest production date first; empty boxes give '%%', which under SQL
                    // rules still excludes NULL values.
                    dsItems = await request.FillMobileCombobox("SN.ID,SN.CODE AS 'Κωδικός',SN.ALTERCODE AS 'Εναλλακτικός Κωδικός',SN.PRODUCTIONDATE AS 'Ημερομηνία Εισαγωγής',SN.EXPIRATIONDATE AS 'Ημερομηνία Λήξης',SN.COMMENTS AS 'Σχόλια',SN.ACTIVE AS 'Ενεργός'", "SerialNumber SN where stoid='" + EscapeSql(this.StoID) + "' and sn.code like '%" + EscapeSql(teCode.Text) + "%' and sn.altercode like '%" + EscapeSql(teAlterCode.Text) + "%' order by SN.PRODUCTIONDATE DESC");

                    if (dsItems != null)
                    {
                        // Assumes the result holds at least one table.
                        gcSN.ItemsSource = dsItems.Tables[0];
                        for (int i = 0; i < gcSN.Columns.Count; i++)
                        {
                            // SN.ID has no alias, so its header is "ID"; Contains is
                            // case-sensitive, so the other column captions are not matched.
                            if (gcSN.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcSN.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();
                    }

                }
                // Checked after the using block so the message appears with the normal cursor.
                if (dsItems == null)
                {
                    var result = DevExpress.Xpf.Core.DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeSearchSN", ex?.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return;
        }
        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }
        private void GrvRows_MouseDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            ObservableCollection<System.Data.DataRowView> rows = new ObservableCollection<System.Data.DataRowView>();
            System.Data.DataRowView drv = gcSN.SelectedItem as System.Data.DataRowView;
            // A double-click with nothing selected leaves the window open and SelectedRow
            // unchanged.
            if (drv == null) return;
            rows.Add(drv);
            SelectedRow = drv;
            this.Close();
        }

        /// <summary>
        /// Only empties the boxes; the grid keeps its current results until the next search.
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

        private void TeCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter runs the same search as the search button.
            if (e.Key == Key.Return)
            {
                Search();
            }
        }

        private void OKClick(object sender, RoutedEventArgs e)
        {
            ObservableCollection<System.Data.DataRowView> rows = new ObservableCollection<System.Data.DataRowView>();
            System.Data.DataRowView drv = gcSN.SelectedItem as System.Data.DataRowView;
            // The window stays open until a row is chosen or the dialog is cancelled.
            if (drv == null)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show("Παρακαλώ επιλέξτε S/N!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            else
            {
                rows.Add(drv);
                SelectedRow = drv;
                this.Close();
            }
        }
        private void NewSnClick(object sender, RoutedEventArgs e)
        {
            try
            {

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// SelectedRow is set only after the request completes, which can be after this call
        /// returns.
        /// </summary>
        public async void SelectSN(String ID)
        {

            try
            {
                DataSet ds = await request.FillMobileCombobox("SN.ID,SN.CODE AS 'Κωδικός',SN.ALTERCODE AS 'Εναλλακτικός Κωδικός',SN.PRODUCTIONDATE AS 'Ημερομηνία Εισαγωγής',SN.EXPIRATIONDATE AS 'Ημερομηνία Λήξης',SN.COMMENTS AS 'Σχόλια',SN.ACTIVE AS 'Ενεργός'", "SerialNumber SN where SN.ID='" + EscapeSql(ID) + "'");
                ObservableCollection<System.Data.DataRowView> rows = new ObservableCollection<System.Data.DataRowView>();
                // IndexOf(Rows[0]) is 0, so this takes the first view row; an empty result makes
                // Rows[0] throw, which the catch below reports.
                System.Data.DataRowView drv = ds.Tables[0].DefaultView[ds.Tables[0].Rows.IndexOf(ds.Tables[0].Rows[0])];
                rows.Add(drv);
                SelectedRow = drv;
            }
            catch (Exception ex)
            {
                SetError.NewError("grvParagwgi_PreviewKeyDown", ex?.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
