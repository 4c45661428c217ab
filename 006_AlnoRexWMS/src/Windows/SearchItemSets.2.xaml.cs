/*
 * Lets the user find active item sets by code and description text, then hands the chosen set's ID
 * back to the invoice details view. Search builds a WHERE fragment from the two text boxes and
 * asks the REST helper for a DataSet with one row per set. It binds the first table to the grid
 * and hides the ID columns. Double-clicking a row or pressing OK passes SETID to
 * InvoiceDetails.AddSet and closes the window. Both need an invoice details reference and a
 * selected row; otherwise the window stays open.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Views;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for SearchItemSets.xaml
    /// </summary>
    public partial class SearchItemSets : ThemedWindow
    {
        private RestRequests request;
        private DataSet dsItems;
        private InvoiceDetails invoiceDetails;

        public SearchItemSets(InvoiceDetails invoiceDetails)
        {
            this.invoiceDetails = invoiceDetails;
            request = new RestRequests();
            InitializeComponent();

        }

        /// <summary>
        /// Doubles each single quote so it is written as a literal quote inside the quoted LIKE
        /// pattern; for example O'Neil becomes O''Neil. A null input returns null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Being async void, callers cannot await it, so each click or Enter press starts its own
        /// request and the grid shows whichever finishes last.
        /// </summary>
        public async void Search()
        {
            try
            {
                using (var wait = new WaitCursor())
                {
                    dsItems = new DataSet();
                    string currentusername = "";
                    if (invoiceDetails !=null)
                        currentusername=invoiceDetails.parentWindow.currentUser.Username;

                    // Each non-empty box appends an AND clause and empty boxes add nothing, so
                    // with both empty every active set is listed; code AB gives " and sto.Code
                    // like '%AB%'".
                    string where = "";
                    if (!string.IsNullOrEmpty(teCode.Text))
                        where += " and sto.Code like '%" + EscapeSql(teCode.Text) + "%'";
                    if (!string.IsNullOrEmpty(teDescr.Text))
                        where += " and sto.Notes like '%" + EscapeSql(teDescr.Text) + "%'";
                    // The GROUP BY collapses all active setsto rows that share a SETID into a
                    // single grid row per set.
                    dsItems = await request.FillMobileCombobox("SETID,STO.CODE as 'Κωδικός Σετ',STO.NOTES as 'Περιγραφή Σετ'",
                        "setsto inner join sto on sto.id=setsto.setid where setsto.ACTIVE=1 and sto.Active=1 "+where+" group by SETID,STO.CODE,STO.NOTES");
                    if (dsItems != null)
                    {
                        gcItems.ItemsSource = dsItems.Tables[0];
                        // Any column whose header contains "ID" is hidden; SETID disappears from
                        // view but stays in the row for AddSet.
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcItems.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();
                    }
                }

                // Checked after the using block so the wait cursor is disposed before the message
                // box appears.
                if (dsItems == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                    
                }
            }
            catch (Exception ex)
            {
                // The error is logged through SetError and shown to the user, and the window stays
                // open for another try.
                SetError.NewError("InitializeSearchCustomer", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            DataRowView row = gcItems.SelectedItem as DataRowView;
            if (invoiceDetails != null && row != null)
            {
                invoiceDetails.AddSet(row["SETID"].ToString());
                Close();
            }
        }

        /// <summary>
        /// Only the boxes are cleared; the grid keeps its rows until the next search.
        /// </summary>
        private void ClearFilterClick(object sender, RoutedEventArgs e)
        {
            teCode.Text = "";
            teDescr.Text = "";
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Gives the same result as a double-click; with no selection nothing happens and the
        /// window stays open.
        /// </summary>
        private void OKClick(object sender, RoutedEventArgs e)
        {
            DataRowView row = gcItems.SelectedItem as DataRowView;
            if (row !=null && invoiceDetails !=null)
            {
                invoiceDetails.AddSet(row["SETID"].ToString());
                Close();
            }
        }

        /// <summary>
        /// Enter in the code box runs the same search as the button.
        /// </summary>
        private void TeCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Search();
            }
        }

        /// <summary>
        /// Enter in the description box also runs the search.
        /// </summary>
        private void TeDescr_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Search();
            }
        }
    }
}
