/*
 * Lets the user pick one active set linked to a stock item and returns it to the InvoiceDetails
 * window that opened the dialog. The constructor stores the owner and StoID and runs Search at
 * once. Search joins setsto to sto to list each set's code and notes, binds the first table to
 * gcSet and hides ID columns. Double-click or OK wraps the selected row in a one-item collection,
 * passes it to SelectSet and closes the window.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Models;
using AlnoRexWMS.Views;
using AlnoRexWMS.Windows;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexWMS.Windows
{
    public partial class SearchSet : ThemedWindow
    {
        RestRequests request;
        DataSet dsItems;
        InvoiceDetails invoiceDetails;
        AlnoRexWMS.Entities.User currentUser;
        public string StoID { get; set; }

        /// <summary>
        /// Search needs gcSet and grvRows, so it runs only after InitializeComponent. It is async
        /// void, so the constructor returns before the rows arrive.
        /// </summary>
        public SearchSet(InvoiceDetails invoiceDetails,string Stoid)
        {
            this.invoiceDetails = invoiceDetails;
            StoID = Stoid;

            currentUser = invoiceDetails.parentWindow.currentUser;

            request = new RestRequests();

            InitializeComponent();

            Search();
        }

        private static string EscapeSql(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        public async void Search()
        {
            try
            {
                using (new WaitCursor())
                {

                    dsItems = new DataSet();

                    string currentusername = "";
                    if (currentUser != null) currentusername = currentUser.Username;

                    // No text filter is applied: every setsto row with active=1 for StoID is
                    // listed, and the inner join drops set IDs with no matching sto row.
                    dsItems = await request.FillMobileCombobox("SetSto.SetID,sto.CODE AS 'Κωδικός',sto.notes as 'Περιγραφή'",
                                                                    "setsto inner join sto on setsto.setid=sto.id where setsto.active=1 and setsto.stoid='" + EscapeSql(StoID) + "'");

                    if (dsItems != null)
                    {
                        gcSet.ItemsSource = dsItems.Tables[0];

                        for (int i = 0; i < gcSet.Columns.Count; i++)
                        {
                            // Hides the SetID column, whose header contains ID; the Greek captions
                            // never match.
                            if (gcSet.Columns[i].HeaderCaption.ToString().Contains("ID")) gcSet.Columns[i].Visible = false; ;
                        }

                        grvRows.BestFitColumns();
                    }
                    
                }

                // Tested after the using block, so the WaitCursor is disposed before the error box
                // shows.
                if (dsItems == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeSearchSet", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // SelectSet takes a collection, so the chosen row goes in as its single item.
            ObservableCollection<DataRowView> list = new ObservableCollection<DataRowView>();

            DataRowView row = gcSet.SelectedItem as DataRowView;

            list.Add(row);

            if (invoiceDetails != null) invoiceDetails.SelectSet(list);

            Close();
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void TeCode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The query reads no text box, so Enter simply reloads the same list.
            if (e.Key == Key.Enter)
            {
                Search();
            }
        }

        private void OKClick(object sender, RoutedEventArgs e)
        {
            ObservableCollection<DataRowView> list = new ObservableCollection<DataRowView>();

            DataRowView row = gcSet.SelectedItem as DataRowView;

            // Without a selection the window stays open after the error.
            if (row == null)
            {
                DXMessageBox.Show("Παρακαλώ επιλέξτε Set!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                list.Add(row);

                if (invoiceDetails != null) invoiceDetails.SelectSet(list);

                Close();
            }
        }
    }
}
