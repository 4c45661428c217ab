/*
 * Lets the user find an item set and hand its SETID to the InvoiceDetails window that opened it.
 * Search turns the code and description boxes into SQL filter clauses, sends a column list and the
 * FROM/WHERE text to RestRequests.FillMobileCombobox, and binds the first returned table to the
 * grid. The search button and Enter in either box run Search. OK or a row double-click passes the
 * selected SETID to InvoiceDetails.AddSet and closes the window. Clearing the filters only empties
 * the boxes, and the grid keeps its rows until the next search.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Views;
using System;
using System.Data;
using System.Windows;

namespace AlnoRexWMS.Windows
{
    public partial class SearchItemSets : ThemedWindow
    {
        /// <summary>
        /// Created once in the constructor and used by every Search call.
        /// </summary>
        private RestRequests request;
        /// <summary>
        /// Holds the latest result; a null result after a request triggers the load-error message.
        /// </summary>
        private DataSet dsItems;
        /// <summary>
        /// The window that receives the chosen set; when it is null, Search still runs but OK and
        /// double-click do nothing.
        /// </summary>
        private InvoiceDetails invoiceDetails;

        public SearchItemSets(InvoiceDetails invoiceDetails)
        {
            this.invoiceDetails = invoiceDetails;
           
            this.request = new RestRequests();
            InitializeComponent();
        }

        /// <summary>
        /// Async void, so the handlers that call it return at the first await and the grid fills
        /// when the request finishes. Exceptions inside are caught here, logged through SetError
        /// and shown to the user.
        /// </summary>
        public async void Search()
        {
            try
            {
                using (new WaitCursor())
                {
                    dsItems = new DataSet();
                    string currentusername = "";
                    if (invoiceDetails != null)
                    currentusername = invoiceDetails.parentWindow.currentUser.Username;
                    // Each non-empty box appends one "and ... like" clause, so with both boxes
                    // empty every active set is listed. Example: code text ab'1 becomes " and
                    // sto.Code like '%ab''1%'".
                    string where = "";
                    if(!string.IsNullOrEmpty(teCode.Text))
                        where = where+ " and sto.Code like '%" + EscapeSql(teCode.Text) + "%'";
                    if (!string.IsNullOrEmpty(teDescr.Text))
                        where = where + " and sto.Notes like '%" + EscapeSql(teDescr.Text) + "%'";
                    // The group by collapses the setsto rows of one set into a single row per
                    // SETID, code and notes.
                    dsItems = await request.FillMobileCombobox
                        (
                            "SETID," +
                            "STO.CODE as 'Κωδικός Σετ'," +
                            "STO.NOTES as 'Περιγραφή Σετ'"
                           ,
                            "setsto inner join sto on sto.id=setsto.setid where setsto.ACTIVE=1 and sto.Active=1 " + where + " group by SETID,STO.CODE,STO.NOTES"
                        );

                    if (dsItems != null)
                    {
                        gcItems.ItemsSource = dsItems.Tables[0];
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            // Hides every column whose caption contains "ID" (here SETID), so the
                            // key stays in the row for AddSet without being shown; best-fit runs
                            // after the hiding.
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcItems.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();
                    }
                }
                // Checked after the WaitCursor scope has ended, so the wait cursor is gone before
                // the dialog opens.
                if (dsItems == null)
                {
                    var result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeSearchCustomer", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        private void GrvRows_MouseDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            var focusedRowData = gcItems.SelectedItem as DataRowView;
            if (invoiceDetails != null && focusedRowData != null)
            {
                // SETID is read by column name, so it must stay in the select list even though it
                // is hidden.
                invoiceDetails.AddSet(focusedRowData["SETID"].ToString());
                this.Close();
            }
        }

        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            teCode.Text = "";
            teDescr.Text = "";
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void OKClick(object sender, RoutedEventArgs e)
        {
            var focusedRowData = gcItems.SelectedItem as DataRowView;
            if (focusedRowData != null && invoiceDetails != null)
            {
                invoiceDetails.AddSet(focusedRowData["SETID"].ToString());
                this.Close();
            }

        }
        private void TeCode_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                Search();
            }
        }
        private void TeDescr_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                Search();
            }
        }

        /// <summary>
        /// Doubles each single quote so the text stays inside its quoted SQL literal, and returns
        /// null for null. Example: ab'c becomes ab''c.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value?.Replace("'", "''");
        }
    }
}
