/*
 * Lists the serial numbers of one item (StoID) for the user to pick, and passes the chosen serial
 * number ID to the InvoiceDetails or InvoiceTransformationWindow that opened it. The two-argument
 * constructors search immediately. The five-argument constructors also store a code, description
 * and mode, and leave the first search to the user. Search filters by the item and by the code and
 * alternate-code boxes, binds the first returned table to the grid and hides ID columns. OK and
 * double-click call the owner's SelectSN with the row's ID and close the window.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Views;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;

namespace AlnoRexWMS.Windows
{
    public partial class SearchSerialNumber : ThemedWindow
    {
        private RestRequests request;
        private DataSet dsItems;
        private InvoiceDetails invoiceDetails;
        private InvoiceTransformationWindow invoiceTransformationWindow;
        /// <summary>
        /// Embedded as a quoted literal in every query. It is read at each Search, so a new value
        /// takes effect on the next search.
        /// </summary>
        public string StoID { get; set; }
        private int mode;
        private string Code;
        private string Description;
        /// <summary>
        /// Copied from the owner's parentWindow, so every constructor needs the owner and its
        /// parentWindow to be non-null.
        /// </summary>
        private User currentUser;
        public SearchSerialNumber(InvoiceDetails invoiceDetails, string Stoid)
        {
            this.invoiceDetails = invoiceDetails;
            this.StoID = Stoid;
           
            // Read before InitializeComponent, so a null owner or parentWindow throws before the
            // window is built.
            this.currentUser = invoiceDetails.parentWindow.currentUser;
            this.request = new RestRequests();
            InitializeComponent();
            // Called after InitializeComponent because Search reads teCode and teAlterCode and
            // fills gcSN.
            Search();
        }
        public SearchSerialNumber(InvoiceTransformationWindow invoiceTransformationWindow, string Stoid)
        {
            this.invoiceTransformationWindow = invoiceTransformationWindow;
            this.StoID = Stoid;
            this.currentUser = invoiceTransformationWindow.parentWindow.currentUser;
            this.request = new RestRequests();
            InitializeComponent();
            Search();
        }

        public SearchSerialNumber(InvoiceDetails invoiceDetails, string Stoid, string Code, string Description, int mode)
        {
            this.invoiceDetails = invoiceDetails;
            this.Code = Code;
            this.Description = Description;
            this.StoID = Stoid;
            this.mode = mode;
            this.currentUser = invoiceDetails.parentWindow.currentUser;
            this.request = new RestRequests();
            // No Search call here, so the grid stays empty until the user searches.
            InitializeComponent();
        }
        public SearchSerialNumber(InvoiceTransformationWindow invoiceTransformationWindow, string Stoid, string Code, string Description, int mode)
        {
            this.invoiceTransformationWindow = invoiceTransformationWindow;
            this.Code = Code;
            this.Description = Description;
            this.StoID = Stoid;
            this.mode = mode;
            this.currentUser = invoiceTransformationWindow.parentWindow.currentUser;
            this.request = new RestRequests();
            InitializeComponent();
        }

        public async void Search()
        {
            try
            {
                using (new WaitCursor())
                {
                    dsItems = new DataSet();
                    string currentusername = "";
                    if (currentUser != null)
                        currentusername = currentUser.Username;
                    // Returns every serial number of the item, active or not, whose code contains
                    // the code-box text. isnull lets rows without an alternate code match an empty
                    // alternate-code filter. Example: StoID 15 with code text X gives "stoid='15'
                    // and sn.code like '%X%' and isnull(sn.altercode,'') like '%%'".
                    dsItems = await request.FillMobileCombobox
                        (
                            "SN.ID," +
                            "SN.CODE AS 'Κωδικός'," +
                            "SN.ALTERCODE AS 'Εναλλακτικός Κωδικός'," +
                            "SN.PRODUCTIONDATE AS 'Ημερομηνία Εισαγωγής'," +
                            "SN.EXPIRATIONDATE AS 'Ημερομηνία Λήξης'," +
                            "SN.COMMENTS AS 'Σχόλια'," +
                            "SN.ACTIVE AS 'Ενεργός'"
                           ,
                            "SerialNumber SN where stoid='" + EscapeSql(StoID) + "' and sn.code like '%" + EscapeSql(teCode.Text) + "%' and isnull(sn.altercode,'') like '%" + EscapeSql(teAlterCode.Text) + "%' "
                        );

                    if (dsItems != null)
                    {
                        gcSN.ItemsSource = dsItems.Tables[0];
                        for (int i = 0; i < gcSN.Columns.Count; i++)
                        {
                            // Hides the SN.ID column, whose value is still read from the row when
                            // selecting.
                            if (gcSN.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcSN.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();
                    }
                }
                // A null result means the request failed, and the user is told after the
                // WaitCursor scope ends.
                if (dsItems == null)
                {
                    var result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeSearchSN", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        private void GrvRows_MouseDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {


            // Reads ID from the selected row's underlying DataRow. When both owners could apply,
            // InvoiceDetails is tried first, and the window closes afterwards.
            ObservableCollection<DataRowView> lstRows = new ObservableCollection<DataRowView>();
            var focusedRowData = gcSN.SelectedItem as DataRowView;
            lstRows.Add(focusedRowData);

            if (invoiceDetails != null)
                invoiceDetails.SelectSN(focusedRowData.Row["ID"].ToString());
            else if (invoiceTransformationWindow != null)
                invoiceTransformationWindow.SelectSN(focusedRowData.Row["ID"].ToString());

            this.Close();
        }

        /// <summary>
        /// Only empties the boxes; the grid keeps its rows until the next search.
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
        /// <summary>
        /// The Enter key in the code box reruns Search with the current filter text.
        /// </summary>
        private void TeCode_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                Search();
            }
        }
        private void OKClick(object sender, RoutedEventArgs e)
        {
            ObservableCollection<DataRowView> lstRows = new ObservableCollection<DataRowView>();
            var focusedRowData = gcSN.SelectedItem as DataRowView;
            // Without a selected row, the message is shown and the window stays open.
            if (focusedRowData == null)
            {
                DXMessageBox.Show("Παρακαλώ επιλέξτε S/N!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                lstRows.Add(focusedRowData);

                // Uses the same routing as the double-click handler: InvoiceDetails first, then
                // InvoiceTransformationWindow.
                if (invoiceDetails != null)
                    invoiceDetails.SelectSN(focusedRowData.Row["ID"].ToString());
                else if (invoiceTransformationWindow != null)
                    invoiceTransformationWindow.SelectSN(focusedRowData.Row["ID"].ToString());

                this.Close();
            }
        }

        /// <summary>
        /// Doubles single quotes in StoID and in the filter text so each value stays inside its
        /// quoted literal; null stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value?.Replace("'", "''");
        }
    }
}
