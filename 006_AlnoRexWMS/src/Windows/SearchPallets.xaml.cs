/*
 * Lets the user pick either a stock row that is not yet on a pallet or an existing pallet,
 * depending on which window opened it. Each constructor stores one owner, and Search chooses its
 * query from whichever owner field is set. AddPalletWindow and AddPalletsWindow get wsto rows with
 * a positive balance and no pallet, while InvoiceDetails gets active pallets. The two add-pallet
 * constructors prefill the code box and search at once; the invoice constructor waits for the
 * user. On confirmation the chosen row is written back to the owner (WStoID, item text, and for
 * AddPalletsWindow the balance) or passed to InvoiceDetails.AddPallet, and the window closes.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Views;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRexWMS.Windows
{
    public partial class SearchPallets : ThemedWindow
    {
        /// <summary>
        /// Only one of these three owners is set per instance, decided by the constructor used.
        /// Search, OK and double-click branch on whichever is non-null.
        /// </summary>
        private AddPalletWindow addPalletWindow;
        private AddPalletsWindow addPalletsWindow;
        private InvoiceDetails invoiceDetails;
        private DataSet dsItems;
        private RestRequests request;
        private string Code;

        public SearchPallets(AddPalletWindow addPalletWindow, string Code)
        {
            this.request = new RestRequests();
            // InitializeComponent must run before teCode.Text is assigned, because it creates the
            // text boxes and grid that Set and Search use.
            InitializeComponent();

            this.addPalletWindow = addPalletWindow;

            // The caller's code becomes the initial filter, so the first search is already
            // narrowed to it.
            teCode.Text = Code;
            Set();
        }
        public SearchPallets(AddPalletsWindow addPalletsWindow, string Code)
        {
            this.request = new RestRequests();
            InitializeComponent();

            this.addPalletsWindow = addPalletsWindow;

            teCode.Text = Code;
            Set();
        }
        /// <summary>
        /// No search here: the grid stays empty until the user searches.
        /// </summary>
        public SearchPallets(InvoiceDetails invoiceDetails)
        {
            this.request = new RestRequests();
            InitializeComponent();

            this.invoiceDetails = invoiceDetails;
        }

        /// <summary>
        /// Runs the first search for the add-pallet constructors. Search catches and reports its
        /// own errors.
        /// </summary>
        public async void Set()
        {
            try
            {
                Search();

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
        }
        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }
        /// <summary>
        /// Only one branch runs. They are tested in the order addPalletWindow, invoiceDetails,
        /// addPalletsWindow, and each branch sends a fixed column list plus a WHERE text built from
        /// both filter boxes.
        /// </summary>
        public async void Search()
        {
            try
            {
                using (new WaitCursor())
                {
                    dsItems = new DataSet();
                    if (addPalletWindow != null)
                    {
                        // Lists wsto rows whose item nature identifier is 5, that have no pallet,
                        // lot or serial number, whose wsto and item are active and not deleted,
                        // and whose IDEBIT exceeds ICREDIT. The balance column is IDEBIT-ICREDIT,
                        // so only positive balances appear; example: IDEBIT 10 and ICREDIT 4 give
                        // 6. Both boxes are always applied, and an empty box gives like '%%'.
                        dsItems = await request.FillMobileCombobox
                                      (
                                          "WSTO.ID as WSTOID," +
                                          "STO.CODE AS 'Κωδικός Είδους'," +
                                          "sto.Notes as 'Περιγραφή Είδους'," +
                                          "Shelf.Code as 'Κωδικός Ραφιού'," +
                                          "wst.IDEBIT-wst.ICREDIT as 'Υπόλοιπο'"
                                         ,
                                          "wsto inner join sto on sto.id=stoid inner join shelf on shelf.id=shelfid inner join wst on wst.wstoid=wsto.id inner join ItemNature on ItemNature.ID=sto.ItemNatureID where ItemNature.Identifier=5 and wsto.palletid is null and wst.IDEBIT>ICREDIT and wsto.active=1 and sto.active=1 and (sto.DELETED=0 OR STO.DELETED IS NULL) and lotid is null and snid is null and sto.CODE like '%" + EscapeSql(teCode.Text) + "%' and sto.Notes like '%" + EscapeSql(teDescr.Text) + "%'"
                                      );
                    }
                    else if (invoiceDetails != null)
                    {
                        // The inner joins give one row per matching wsto and wst record, so a
                        // pallet holding several such stock rows is listed once for each. isnull
                        // lets pallets without notes match an empty description filter. The ID
                        // column is pallet.ID, which AddPallet later receives.
                        dsItems = await request.FillMobileCombobox
                                      (
                                          "pallet.ID," +
                                          "pallet.CODE as 'Κωδικός'," +
                                          "pallet.Notes as 'Σχόλια'," +
                                          "STATUS as 'Στάδιο'," +
                                          "sto.Code 'Κωδικός Main Είδους'," +
                                          "sto.Notes 'Περιγραφή Main Είδους'," +
                                          "shelf.code as 'Ράφι'," +
                                          "pallet.Width as 'Μήκος'," +
                                          "pallet.Depth as 'Πλάτος'," +
                                          "pallet.Height 'Ύψος'," +
                                          "pallet.Weight 'Βάρος'," +
                                          "pallet.Volume 'Όγκος'," +
                                          "pallet.Active as 'Ενεργό'"
                                         ,
                                          "pallet inner join wsto on wsto.palletid=pallet.id inner join sto on sto.id=wsto.stoid inner join itemnature on itemnature.id=sto.itemnatureid inner join shelf on shelf.id=wsto.shelfid inner join wst on wst.wstoid=wsto.id where 1=1 and itemnature.identifier=5 AND PALLET.ACTIVE=1 and wst.IDEBIT-wst.ICREDIT>0 and pallet.CODE like '%" + EscapeSql(teCode.Text) + "%' and isnull(pallet.Notes,'') like '%" + EscapeSql(teDescr.Text) + "%'"
                                      );
                    }
                    else if (addPalletsWindow != null)
                    {
                        // Same query as the AddPalletWindow branch. Its WSTOID and balance columns
                        // feed the owner's WStoID and Balance.
                        dsItems = await request.FillMobileCombobox
                                      (
                                          "WSTO.ID as WSTOID," +
                                          "STO.CODE AS 'Κωδικός Είδους'," +
                                          "sto.Notes as 'Περιγραφή Είδους'," +
                                          "Shelf.Code as 'Κωδικός Ραφιού'," +
                                          "wst.IDEBIT-wst.ICREDIT as 'Υπόλοιπο'"
                                         ,
                                          "wsto inner join sto on sto.id=stoid inner join shelf on shelf.id=shelfid inner join wst on wst.wstoid=wsto.id inner join ItemNature on ItemNature.ID=sto.ItemNatureID where ItemNature.Identifier=5 and wsto.palletid is null and wst.IDEBIT>ICREDIT and wsto.active=1 and sto.active=1 and (sto.DELETED=0 OR STO.DELETED IS NULL) and lotid is null and snid is null and sto.CODE like '%" + EscapeSql(teCode.Text) + "%' and sto.Notes like '%" + EscapeSql(teDescr.Text) + "%'"
                                      );
                    }
                    if (dsItems != null)
                    {
                        gcItems.ItemsSource = dsItems.Tables[0];
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            // Hides ID and WSTOID, which contain "ID", while their values stay
                            // readable by name in the selection handlers.
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcItems.Columns[i].Visible = false;
                        }
                        grvRows.BestFitColumns();
                    }
                }
                // A null result means the request failed, and the user gets the load-error
                // message.
                if (dsItems == null)
                {
                    var result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeSearchItems", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Acts on the single SelectedItem. Any exception thrown while updating the owner is caught
        /// by the empty catch and leaves this window open.
        /// </summary>
        private void GrvRows_MouseDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            try
            {
                var focusedRowData = gcItems.SelectedItem as DataRowView;
                if (addPalletWindow != null && focusedRowData != null)
                {
                    ObservableCollection<DataRowView> lstRows = new ObservableCollection<DataRowView>();
                    lstRows.Add(focusedRowData);
                    addPalletWindow.WStoID = focusedRowData["WSTOID"].ToString();
                    // Shows the code and description, separated by a space, in the owner's item
                    // box, then disables that box so the text can't be edited once WStoID is set.
                    addPalletWindow.teItem.Text = focusedRowData["Κωδικός Είδους"].ToString() + " " + focusedRowData["Περιγραφή Είδους"].ToString();
                    addPalletWindow.teItem.IsEnabled = false;
                    this.Close();
                }
                else if (addPalletsWindow != null && focusedRowData != null)
                {
                    ObservableCollection<DataRowView> lstRows = new ObservableCollection<DataRowView>();
                    lstRows.Add(focusedRowData);
                    addPalletsWindow.WStoID = focusedRowData["WSTOID"].ToString();
                    // The balance is parsed from the text of the Υπόλοιπο column. If parsing
                    // throws, WStoID is already set and the handler ends with the window still
                    // open.
                    addPalletsWindow.Balance = decimal.Parse(focusedRowData["Υπόλοιπο"].ToString());
                    addPalletsWindow.teItem.Text = focusedRowData["Κωδικός Είδους"].ToString() + " " + focusedRowData["Περιγραφή Είδους"].ToString();
                    addPalletsWindow.teItem.IsEnabled = false;
                    this.Close();
                }
                else if (invoiceDetails != null && focusedRowData != null)
                {
                    // Passes pallet.ID, read from the hidden ID column.
                    invoiceDetails.AddPallet(focusedRowData["ID"].ToString());
                    this.Close();
                }
            }
            catch (Exception)
            {


            }
        }

        private void OKClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // OK collects every selected row, whereas the double-click handler reads only
                // SelectedItem.
                System.Collections.ObjectModel.ObservableCollection<DataRowView> lstRows = new System.Collections.ObjectModel.ObservableCollection<DataRowView>();
                foreach (DataRowView item in gcItems.SelectedItems)
                {
                    lstRows.Add(item);
                }

                // Exactly one selected row is required: zero rows, or two or more, show the same
                // message and keep the window open.
                if (lstRows.Count == 0 || lstRows.Count > 1)
                {
                    DXMessageBox.Show("Παρακαλώ επιλέξτε ένα Είδος!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    if (addPalletWindow != null)
                    {
                        addPalletWindow.WStoID = lstRows[0]["WSTOID"].ToString();
                        addPalletWindow.teItem.Text = lstRows[0]["Κωδικός Είδους"].ToString() + " " + lstRows[0]["Περιγραφή Είδους"].ToString();
                        addPalletWindow.teItem.IsEnabled = false;
                    }
                    else if (addPalletsWindow != null)
                    {
                        addPalletsWindow.WStoID = lstRows[0]["WSTOID"].ToString();
                        addPalletsWindow.Balance = decimal.Parse(lstRows[0]["Υπόλοιπο"].ToString());
                        addPalletsWindow.teItem.Text = lstRows[0]["Κωδικός Είδους"].ToString() + " " + lstRows[0]["Περιγραφή Είδους"].ToString();
                        addPalletsWindow.teItem.IsEnabled = false;
                    }
                    else if (invoiceDetails != null)
                    {
                        invoiceDetails.AddPallet(lstRows[0]["ID"].ToString());
                    }
                    // Reached for every owner branch once exactly one row is chosen.
                    this.Close();
                }
            }
            catch (Exception)
            {


            }
        }

        private void CancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// The Enter key reruns Search with the current filter text; other keys pass through.
        /// </summary>
        private void Te_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                Search();
            }
        }

        /// <summary>
        /// Doubles single quotes so the filter text stays inside its quoted literal; for example
        /// x'y becomes x''y, and null stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value?.Replace("'", "''");
        }
    }
}
