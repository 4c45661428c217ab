/*
 * Lets the user pick one in-stock warehouse item line that is not yet on a pallet, and writes it
 * into an AddPalletWindow. The constructor fills the code box with the passed code and runs Search
 * through Set, so the grid opens already filtered. Search joins stock, shelf and balance rows and
 * binds the result to the grid with ID columns hidden. Choosing a row by double-click or OK does
 * three things and closes: it copies WSTOID into AddPalletWindow.WStoID, writes code plus
 * description into teItem, and disables that box.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Input;
using AlnoRexWMS.Views;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for SearchPallets.xaml
    /// </summary>
    public partial class SearchPallets : ThemedWindow
    {
        private AddPalletWindow addPalletWindow;
        private DataSet dsItems;
        private RestRequests request;
        private string Code;

        /// <summary>
        /// InitializeComponent must run before teCode is set, because the text box only exists
        /// after it.
        /// </summary>
        public SearchPallets(AddPalletWindow addPalletWindow,string Code)
        {
            request = new RestRequests();
            InitializeComponent();
            this.addPalletWindow = addPalletWindow;
            teCode.Text = Code;
            Set();
        }

        private static string EscapeSql(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Runs the initial search; Search reports its own errors through its own handler.
        /// </summary>
        public async void Set()
        {
            try
            {
                Search();
               
            }
            catch(Exception ex)
            {
                System.Console.WriteLine(ex);
            }
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        public async void Search()
        {
            try
            {
                using (var wait = new WaitCursor())
                {
                    dsItems = new DataSet();
                    string currentusername = "";
                    // Rows are limited to items whose ItemNature has Identifier 5, wsto lines with
                    // no pallet, and a positive balance. The shown balance is IDEBIT minus
                    // ICREDIT, so 10 in and 4 out shows 6. Both LIKE filters always apply; empty
                    // boxes give '%%', which matches any non-null code or description.
                    dsItems = await request.FillMobileCombobox("WSTO.ID as WSTOID,STO.CODE AS 'Κωδικός Είδους',sto.Notes as 'Περιγραφή Είδους',Shelf.Code as 'Κωδικός Ραφιού',wst.IDEBIT-wst.ICREDIT as 'Υπόλοιπο'",
                        "wsto inner join sto on sto.id=stoid inner join shelf on shelf.id=shelfid inner join wst on wst.wstoid=wsto.id " +
                        "inner join ItemNature on ItemNature.ID=sto.ItemNatureID where ItemNature.Identifier=5 and wsto.palletid is null and wst.IDEBIT>ICREDIT and wsto.active=1 and sto.active=1 and sto.DELETED=0 " +
                        "and sto.CODE like '%"+EscapeSql(teCode.Text)+"%' and sto.Notes like '%"+EscapeSql(teDescr.Text)+"%'");
                    if (dsItems != null)
                    {
                        gcItems.ItemsSource = dsItems.Tables[0];
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            // Hides WSTOID, which is still read from the row when a line is
                            // chosen.
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcItems.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();
                    }
                }

                if (dsItems == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);

                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeSearchItems", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                DataRowView row = gcItems.SelectedItem as DataRowView;
                if (addPalletWindow != null && row != null)
                {
                    ObservableCollection<DataRowView> list = new ObservableCollection<DataRowView>();
                    list.Add(row);

                    // These column names must match the aliases in the Search select list.
                    // Otherwise the indexer throws, the catch below ends the handler, and the
                    // window stays open.
                    addPalletWindow.WStoID = row["WSTOID"].ToString();
                    addPalletWindow.teItem.Text = row["Κωδικός Είδους"].ToString()+" "+row["Περιγραφή Είδους"].ToString();
                    addPalletWindow.teItem.IsEnabled = false;
                    Close();
                }
            }
            catch (Exception ex)
            {

            }

        }

        private void OKClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Collects every selected grid row so the count can be checked.
                ObservableCollection<DataRowView> cust = new ObservableCollection<DataRowView>();
                foreach (DataRowView item in gcItems.SelectedItems)
                {
                    cust.Add(item);
                }

                // Exactly one row is required; zero or several show an error and keep the window
                // open.
                if (cust.Count == 0 || cust.Count > 1)
                {
                    DXMessageBox.Show("Παρακαλώ επιλέξτε ένα Είδος!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                // With no AddPalletWindow the window still closes, but nothing is written back.
                if (addPalletWindow != null)
                {
                    addPalletWindow.WStoID = cust[0]["WSTOID"].ToString();
                    addPalletWindow.teItem.Text = cust[0]["Κωδικός Είδους"].ToString() + " " + cust[0]["Περιγραφή Είδους"].ToString();
                    addPalletWindow.teItem.IsEnabled = false;
                }
                Close();
            }
            catch(Exception ex)
            {

            }
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Enter in any box wired to this handler runs the search.
        /// </summary>
        private void Te_PreviewKeyDown(object sender,KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                Search();
        }
    }
}
