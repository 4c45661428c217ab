/*
 * Shows item quantities summed from "dod" rows whose dotid equals a value read from settings, and
 * lets the user filter, print, export and pass them on. The constructor calls Set, which fills the
 * warehouse and item nature pickers and loads that dotid value into DotInventory. Search turns the
 * checkboxes, pickers and text boxes into a grouped SQL select, sends it through the shared
 * RestRequests object and binds the resulting DataSet to the grid. dsBalances keeps the last
 * result: the inventory command button checks it before opening its dialog, and the CSV export
 * reads the rows the grid shows.
 */
using AlnoRexWMS.Windows;
using DevExpress.Xpf.Core;
using Microsoft.Win32;
using AlnoRexWMS.Models;
using AlnoRexUser.Windows;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexUser.Views
{
    /// <summary>
    /// Logique d'interaction pour BalancesExport.xaml
    /// </summary>
    public partial class BalancesExport : UserControl
    {
        /// <summary>
        /// One RestRequests instance, made in the constructor, serves every query this control
        /// sends.
        /// </summary>
        AlnoRexUser.Functions.RestRequests request;
        /// <summary>
        /// Holds the last Search result. It is null when the request returned nothing, and
        /// BtInventoryCommand_Click refuses to go on unless its first table has rows.
        /// </summary>
        public DataSet dsBalances { get; set; }
        public MainWindow parentWindow;
        string Code;
        string Type;

        DataSet dsWarehouse;
        DataSet dsItemNatures;
        public virtual DataRowView Row { get; set; }
        /// <summary>
        /// Each query Search builds inserts this value after "dotid=", so it has to be loaded by
        /// Set before a search gives meaningful results.
        /// </summary>
        public string DotInventory { get; set; }
        public BalancesExport(string Code, MainWindow parentWindow, string Type)
        {
            this.Code = Code; this.parentWindow = parentWindow; this.Type = Type;
            request = new Functions.RestRequests();

            // InitializeComponent runs before Set because Set writes to the button and combo boxes
            // declared in XAML. Set is async void, so the constructor returns before any data
            // arrives.
            InitializeComponent();
            Set();

        }

        /// <summary>
        /// Loads the picker data and the dotid setting with awaited requests, then binds the
        /// pickers. Any failure in the requests lands in the outer catch, which logs it and shows
        /// the message.
        /// </summary>
        public async void Set()
        {
            try
            {
                // Only BackOffice values 0 and 1 leave the send button enabled. A missing table or
                // a non-numeric value throws here, and the rest of Set is skipped.
                int backofficeType = int.Parse(AlnoRexWMS.Settings.ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());
                if (backofficeType != 0 && backofficeType != 1)
                {
                    btnSendToERP.IsEnabled = false;
                }

                // The second argument begins with the table name and carries the remaining
                // clauses. Each picker row offers an ID column and a Description column.
                dsWarehouse = await request.FillMobileCombobox(@"war.ID as ID,war.Code+ ' - '+ war.Notes as Description", "war where active=1 order by code");
                dsItemNatures = await request.FillMobileCombobox(@"ID ,Description", "ItemNature where active=1");
                var dsInventoryDotID = await request.FillMobileCombobox("Value1", "Mbdevgensettings where name='InventoryDot'");
                // This read comes before the pickers are bound. If the setting has no row, the
                // exception jumps to the catch and the pickers stay empty.
                DotInventory = dsInventoryDotID.Tables[0].Rows[0][0].ToString();
                if (dsWarehouse != null)
                {
                    try
                    {
                        // The same ID and Description columns are used later by Search, which
                        // reads row["ID"] from every selected item.
                        cbWarehouses.ItemsSource = dsWarehouse.Tables[0];
                        cbWarehouses.ValueMember = "ID";
                        cbWarehouses.DisplayMember = "Description";
                    }
                    catch (Exception ex) { Console.WriteLine(ex); }
                }
                if (dsItemNatures != null)
                {
                    try
                    {
                        cbItemNatures.ItemsSource = dsItemNatures.Tables[0];
                        cbItemNatures.ValueMember = "ID";
                        cbItemNatures.DisplayMember = "Description";

                        // Both the include and the exclude picker share one table, so they offer
                        // the same item natures.
                        cbItemNaturesExc.ItemsSource = dsItemNatures.Tables[0];
                        cbItemNaturesExc.ValueMember = "ID";
                        cbItemNaturesExc.DisplayMember = "Description";
                    }
                    catch (Exception ex) { Console.WriteLine(ex); }
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("InitializeBalances", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // The print preview is owned by the main window, so it stays on top of that
                // window.
                grvRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                AlnoRexUser.Functions.SetError.NewError("ExportButton_Click", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Search();
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// Builds the query from the current UI state and replaces the grid contents. It is async
        /// void, so callers do not wait for it to finish, and errors are handled by its own catch.
        /// </summary>
        public async void Search()
        {
            try
            {
                string message = "";

                string WarIDs = "";
                // Joins the selected IDs with commas. For example, picks 3 and 7 give "3,7,", and
                // the trailing comma is removed below to give "3,7".
                foreach (DataRowView row in cbWarehouses.SelectedItems)
                {
                    WarIDs += row["ID"].ToString() + ",";
                }

                string ItemNatures = "";
                foreach (DataRowView row in cbItemNatures.SelectedItems)
                {
                    ItemNatures += row["ID"].ToString() + ",";
                }

                string ExcItemNatures = "";
                foreach (DataRowView row in cbItemNaturesExc.SelectedItems)
                {
                    ExcItemNatures += row["ID"].ToString() + ",";
                }

                if (!string.IsNullOrEmpty(WarIDs)) WarIDs = WarIDs.Remove(WarIDs.Length - 1);
                if (!string.IsNullOrEmpty(ItemNatures)) ItemNatures = ItemNatures.Remove(ItemNatures.Length - 1);
                if (!string.IsNullOrEmpty(ExcItemNatures)) ExcItemNatures = ExcItemNatures.Remove(ExcItemNatures.Length - 1);

                #region check for errors

                // message is never set in the code above, so this block does not stop the search.
                if (!string.IsNullOrEmpty(message))
                {
                    DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }

                #endregion
                // The wait cursor lasts until the grid is bound. The error dialog for a null
                // result is shown after it has been disposed.
                using (new WaitCursor())
                {
                    gcItems.ItemsSource = null;
                    // The grid is cleared first so that stale rows are not shown while the request
                    // runs.
                    dsBalances = new DataSet();
                    string select = "";
                    string where = "";


                    // Four variants cover the lot and serial number checkboxes. Each adds its lot
                    // or serial number code and BOID columns, plus the left join they need. The
                    // group-by chosen below must list the same plain columns, because every other
                    // column sits beside sum(items).
                    if (ceLots.IsChecked == true && ceSN.IsChecked == true)
                    {
                        select = "sto.ID as STOID,sto.BOID as STOBOID,sto.CODE as 'Κωδικός Είδους',sto.NOTES 'Περιγραφή Είδους',doc.WARID,WAR.CODE + ' ' + War.Notes as 'Αποθήκη',war.BOID as WARBOID,bra.BOID as BRABOID,sum(items) as 'Ποσότητα',ItemNature.Description as 'Φύση Είδους',lot.CODE as 'Κωδ.Παρτίδας',lot.BOID as LOTBOID,sn.CODE as 'Serial Number',sn.BOID as SNBOID";
                        where = "dod inner join doc on doc.id=docid inner join sto on sto.id=stoid inner join war on war.ID=doc.WARID inner join BRA on bra.ID=war.braid left join SerialNumber sn on sn.ID=dod.SNID left join LOT on Lot.ID=dod.LOTID left join ItemNature on ItemNature.ID=sto.ItemNatureID where dotid=" + DotInventory + " and doc.DELETED=0 and dod.DELETED=0 ";
                    }
                    else if (ceLots.IsChecked == true)
                    {
                        select = "sto.ID as STOID,sto.BOID as STOBOID,sto.CODE as 'Κωδικός Είδους',sto.NOTES 'Περιγραφή Είδους',doc.WARID,WAR.CODE + ' ' + War.Notes as 'Αποθήκη',war.BOID as WARBOID,bra.BOID as BRABOID,sum(items) as 'Ποσότητα', ItemNature.Description as 'Φύση Είδους',lot.CODE as 'Κωδ.Παρτίδας',lot.BOID as LOTBOID";
                        where = "dod inner join doc on doc.id=docid inner join sto on sto.id=stoid inner join war on war.ID=doc.WARID inner join BRA on bra.ID=war.braid left join LOT on Lot.ID=dod.LOTID left join ItemNature on ItemNature.ID=sto.ItemNatureID where dotid=" + DotInventory + " and doc.DELETED=0 and dod.DELETED=0 ";
                    }
                    else if (ceSN.IsChecked == true)
                    {
                        select = "sto.ID as STOID,sto.BOID as STOBOID,sto.CODE as 'Κωδικός Είδους',sto.NOTES 'Περιγραφή Είδους',doc.WARID,WAR.CODE + ' ' + War.Notes as 'Αποθήκη',war.BOID as WARBOID,bra.BOID as BRABOID,sum(items) as 'Ποσότητα',ItemNature.Description as 'Φύση Είδους',sn.CODE as 'Serial Number',sn.BOID as SNBOID";
                        where = "dod inner join doc on doc.id=docid inner join sto on sto.id=stoid inner join war on war.ID=doc.WARID inner join BRA on bra.ID=war.braid left join SerialNumber sn on sn.ID=dod.SNID left join ItemNature on ItemNature.ID=sto.ItemNatureID where dotid=" + DotInventory + " and doc.DELETED=0 and dod.DELETED=0 ";
                    }
                    else
                    {
                        select = "sto.ID as STOID,sto.BOID as STOBOID,sto.CODE as 'Κωδικός Είδους',sto.NOTES 'Περιγραφή Είδους',doc.WARID,WAR.CODE + ' ' + War.Notes as 'Αποθήκη',war.BOID as WARBOID,bra.BOID as BRABOID,sum(items) as 'Ποσότητα',ItemNature.Description as 'Φύση Είδους'";
                        where = "dod inner join doc on doc.id=docid inner join sto on sto.id=stoid inner join war on war.ID=doc.WARID inner join BRA on bra.ID=war.braid left join ItemNature on ItemNature.ID=sto.ItemNatureID where dotid=" + DotInventory + " and doc.DELETED=0 and dod.DELETED=0 ";
                    }




                    // The date filter applies once either date box has text. A missing start falls
                    // back to the hard-coded constant, and a missing end falls back to the end of
                    // today. The start is padded to midnight and the end to 23:59:59, so both
                    // boundary days are counted in full.
                    if (!string.IsNullOrEmpty(teDateFrom.Text) || !string.IsNullOrEmpty(teDateTo.Text))
                    {
                        var start = "2020-01-01 00:00:00.000";
                        var end = DateTime.Now.ToString("yyyy-MM-dd 23:59:59.000");


                        if (!string.IsNullOrEmpty(teDateFrom.Text))
                            start = teDateFrom.DateTime.ToString("yyyy-MM-dd 00:00:00.000");
                        if (!string.IsNullOrEmpty(teDateTo.Text))
                            end = teDateTo.DateTime.ToString("yyyy-MM-dd 23:59:59.000");



                        where += " and doc.cdate between '" + start + "' and '" + end + "' ";
                    }

                    // IsChecked may be null as well as false; both add the filter, so only a
                    // ticked box includes inactive items. The deleted filter below follows the
                    // same rule.
                    if (ceInactive.IsChecked != true)
                        where += " and sto.active=1 ";

                    if (ceDeleted.IsChecked != true)
                        where += " and  sto.deleted=0 ";

                    if (!string.IsNullOrEmpty(WarIDs))
                        where += " and doc.WARID in (" + WarIDs + ") ";

                    // These filters compare ItemNature.ID, which comes from a left join. An item
                    // without a nature has a null ID and drops out under either filter.
                    if (!string.IsNullOrEmpty(ItemNatures))
                        where += " and ItemNature.ID in (" + ItemNatures + ") ";

                    if (!string.IsNullOrEmpty(ExcItemNatures))
                        where += " and ItemNature.ID not in (" + ExcItemNatures + ") ";

                    // Single quotes are doubled so the typed text stays inside the LIKE literal.
                    // For example, O'Neil becomes '%O''Neil%'.
                    if (!string.IsNullOrEmpty(teCode.Text))
                        where += " and sto.Code like '%" + teCode.Text.Replace("'", "''") + "%' ";

                    if (!string.IsNullOrEmpty(teDescr.Text))
                        where += " and sto.Notes like '%" + teDescr.Text.Replace("'", "''") + "%' ";


                    // The group by is appended after every WHERE condition, and HAVING after it,
                    // because SQL requires that clause order.
                    if (ceLots.IsChecked == true && ceSN.IsChecked == true)
                        where += " group by STO.ID,sto.CODE,sto.NOTES,doc.WARID,WAR.CODE,War.Notes,WAR.BOID,BRA.BOID,ItemNature.Description,lot.CODE,lot.BOID,SN.CODE,SN.BOID,STO.BOID";
                    else if (ceLots.IsChecked == true)
                        where += " group by STO.ID,sto.CODE,sto.NOTES,doc.WARID,WAR.CODE,War.Notes,war.BOID,BRA.BOID,ItemNature.Description,lot.CODE,lot.BOID,STO.BOID";
                    else if (ceSN.IsChecked == true)
                        where += " group by STO.ID,sto.CODE,sto.NOTES,doc.WARID,WAR.CODE,War.Notes,war.BOID,BRA.BOID,ItemNature.Description,SN.CODE,SN.BOID,STO.BOID";
                    else
                        where += " group by STO.ID,sto.CODE,sto.NOTES,doc.WARID,WAR.CODE,War.Notes,war.BOID,BRA.BOID,ItemNature.Description,STO.BOID";




                    // HAVING keeps only groups whose summed quantity is not zero. Negative totals
                    // stay in.
                    if (ceNoZeros.IsChecked == true)
                        where += " having sum(items)<>0 ";

                    dsBalances = await request.FillMobileCombobox(select, where);

                    if (dsBalances != null)
                    {
                        gcItems.ItemsSource = dsBalances.Tables[0];
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            // Any header that contains "ID" in any letter case is hidden, such as
                            // STOID, WARID, WARBOID, BRABOID, LOTBOID and SNBOID. These key
                            // columns stay in the table for later use.
                            if (gcItems.Columns[i].HeaderCaption.ToString().ToUpper().Contains("ID")) gcItems.Columns[i].Visible = false;
                            gcItems.Columns[i].HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
                        }
                        grvRows.BestFitColumns();
                    }
                }

                // This is reached when the request returned null. dsBalances is then null, and the
                // inventory command button will refuse to open its dialog.
                if (dsBalances == null)
                {
                    var result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
            catch (Exception x)
            {
                Functions.SetError.NewError("InitializeInvoices", x?.ToString(), x.Message);
                DXMessageBox.Show(x.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        /// <summary>
        /// Writes a semicolon-separated file with the visible columns' field names as the header.
        /// Each row follows in the grid's current filter and sort order, with hidden ID columns
        /// left out.
        /// </summary>
        private void BtExportCsv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var dlg = new SaveFileDialog();
                dlg.Filter = "CSV files (*.csv)|*.csv";
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (dlg.ShowDialog() == true)
                {
                    DataTable dtcsv = new DataTable();
                    string strCsv = "";
                    foreach (var item in grvRows.VisibleColumns)
                    {
                        strCsv += item.FieldName + ";";
                    }
                    // The trailing semicolon is cut off. For example, "A;B;" becomes "A;B". Each
                    // data row below is trimmed the same way.
                    strCsv = strCsv.Remove(strCsv.Length - 1);

                    System.IO.StreamWriter file = null;
                    // false makes the writer overwrite an existing file instead of appending to
                    // it.
                    file = new StreamWriter(dlg.FileName, false, Encoding.Default);

                    file.WriteLine(strCsv);

                    foreach (DataRowView row in gcItems.VisibleItems)
                    {
                        string str = "";
                        foreach (var item in grvRows.VisibleColumns)
                        {
                            // Values are written through ToString without quoting, so a null
                            // database value appears as an empty field.
                            str += row[item.FieldName].ToString() + ";";
                        }
                        str = str.Remove(str.Length - 1);

                        file.WriteLine(str);
                    }
                    file.Close();
                    DXMessageBox.Show("Το csv αποθηκεύτηκε με επιτυχία!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
                AlnoRexUser.Functions.SetError.NewError("Export Csv Click", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the drop-down on any left click inside the editor, not only on its button.
            var combobox = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (combobox != null) combobox.IsPopupOpen = true;
        }

        private void BtInventoryCommand_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Needs a loaded result with at least one row. This covers the case where no
                // search has run yet, or the last search failed.
                if (dsBalances == null || dsBalances.Tables.Count == 0 || dsBalances.Tables[0].Rows.Count == 0)
                {
                    DXMessageBox.Show("Δεν έχτε επιλέξει είδη!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }

                // The dialog gets this control as its argument and is modal, so the view waits
                // until the dialog closes.
                ChooseErpInventoryCommand chooseErpInventoryCommand = new ChooseErpInventoryCommand(this);
                chooseErpInventoryCommand.ShowDialog();
            }
            catch (Exception)
            {
            }
        }
    }
}
