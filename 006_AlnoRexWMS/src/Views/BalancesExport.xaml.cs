/*
 * Shows stock balances per item and warehouse in a grid and lets the user print them, export them
 * to CSV or start an ERP inventory command from them. On construction Set fills the warehouse and
 * item-nature multi-select combos from the server. Search reads those selections and the
 * checkboxes, builds one of four SQL query shapes depending on whether lots and serial numbers are
 * shown, sends it through RestRequests.FillMobileCombobox and binds the returned table. The result
 * stays in dsBalances, which the inventory command checks before opening its dialog. If Search
 * runs before Set has filled the combos, nothing is selected and no warehouse or nature filter is
 * added.
 */
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net.Http;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for BalancesExport.xaml
    /// </summary>
    public partial class BalancesExport : UserControl
    {
        /// <summary>
        /// One request helper is created in the constructor and shared by the combo loading in Set
        /// and by every Search.
        /// </summary>
        private Functions.RestRequests request;
        public MainWindow parentWindow;
        /// <summary>
        /// Holds the latest search result and is replaced on each Search. BtInventoryCommand_Click
        /// reads it to decide whether there is anything to send.
        /// </summary>
        public DataSet dsBalances { get; set; }
        public virtual DataRowView Row { get; set; }
        string Code;
        string Type;
        /// <summary>
        /// Lookup tables kept after Set binds them. Each one's first table is the ItemsSource of
        /// its combo(s), so Search reads the selected rows' ID values from these tables.
        /// </summary>
        DataSet dsWarehouse;
        DataSet dsItemNatures;
        public BalancesExport(string Code, MainWindow parentWindow,string Type)
        {
            this.Code = Code;
            this.parentWindow = parentWindow;
            this.Type = Type;
            request = new Functions.RestRequests();

            // Set must run after InitializeComponent because it writes to the named controls that
            // InitializeComponent creates. Set is async void, so the constructor returns at its
            // first await while the combos are still loading.
            InitializeComponent();
            Set();
        }

        public async void Set()
        {
            try
            {
                // The pattern test binds tighter than the equality, so this reads as "value is 0
                // or 1" compared with false. A BackOffice setting of 2, for example, disables the
                // send-to-ERP button, while 0 or 1 leaves it as it is. A setting that is not
                // numeric throws here and is reported by the outer catch.
                if (Int32.Parse(Settings.ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString()) is (0 or 1) == false) this.btnSendToERP.IsEnabled = false;
                
                // FillMobileCombobox takes a column list and a from/where tail. The warehouse
                // description joins code and notes with " - ", and only active warehouses are
                // listed, in code order.
                dsWarehouse = await request.FillMobileCombobox("war.ID as ID,war.Code+ ' - '+ war.Notes as Description", "war where active=1 order by code");
                dsItemNatures = await request.FillMobileCombobox("ID ,Description", "ItemNature where active=1");

                // A null result leaves the combo empty without showing a message. A failure while
                // binding is only written to the console, so the other combo still gets filled.
                if (dsWarehouse != null)
                {
                    try
                    {
                        cbWarehouses.ItemsSource = dsWarehouse.Tables[0];
                        cbWarehouses.ValueMember = "ID";
                        cbWarehouses.DisplayMember = "Description";
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                    }
                }

                if (dsItemNatures != null)
                {
                    try
                    {
                        cbItemNatures.ItemsSource = dsItemNatures.Tables[0];
                        cbItemNatures.ValueMember = "ID";
                        cbItemNatures.DisplayMember = "Description";
                        // The include and exclude nature combos share one table, so both offer the
                        // same choices. Their selections become "in" and "not in" filters in
                        // Search.
                        cbItemNaturesExc.ItemsSource = dsItemNatures.Tables[0];
                        cbItemNaturesExc.ValueMember = "ID";
                        cbItemNaturesExc.DisplayMember = "Description";
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                    }
                }



            }
            catch (Exception x)
            {
                SetError.NewError("InitializeBalances", x?.ToString() ?? "", x.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(x.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        #region Buttons_Click
        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // The print preview of the grid view is owned by the main window, and from there
                // the user can print or export it.
                grvRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception x)
            {
                SetError.NewError("ExportButton_Click", x?.ToString() ?? "", x.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(x.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Search();
        }

        #endregion
        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        public async void Search()
        {
            try
            {
                string message = "";
                string WarIDs = "";
                string ItemNatures = "";
                string ExcItemNatures = "";

                // Each combo's selected rows become a comma-joined list of their ID values, which
                // is pasted into an SQL "in (...)" clause further down.
                foreach (DataRowView drv in cbWarehouses.SelectedItems)
                {
                    WarIDs = WarIDs + drv["ID"].ToString() + ",";
                }

                foreach (DataRowView drv in cbItemNatures.SelectedItems)
                {
                    ItemNatures = ItemNatures + drv["ID"].ToString() + ",";
                }

                foreach (DataRowView drv in cbItemNaturesExc.SelectedItems)
                {
                    ExcItemNatures = ExcItemNatures + drv["ID"].ToString() + ",";
                }

                // Drops the trailing comma: selecting IDs 3 and 7 builds "3,7," and this step
                // turns it into "3,7". An empty list stays empty, and then the matching filter is
                // skipped.
                if (string.IsNullOrEmpty(WarIDs) == false) { WarIDs = WarIDs.Remove(WarIDs.Length - 1); }
                if (string.IsNullOrEmpty(ItemNatures) == false) { ItemNatures = ItemNatures.Remove(ItemNatures.Length - 1); }
                if (string.IsNullOrEmpty(ExcItemNatures) == false) { ExcItemNatures = ExcItemNatures.Remove(ExcItemNatures.Length - 1); }

                if (!string.IsNullOrEmpty(message))
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show(message, "Προσοχή!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    // The wait cursor lasts only while the query runs and the grid is bound. The
                    // null check after this block therefore shows its error with the normal
                    // cursor.
                    using (new WaitCursor())
                    {
                        // The grid is cleared first, so a failed or null search leaves it empty
                        // instead of still showing the previous result.
                        gcItems.ItemsSource = null;

                        dsBalances = new DataSet();

                        string select = "";
                        string where = "";
                        // Both lots and serials: the balance for each stock row is computed per
                        // serial number when the row has one, otherwise per lot. The zero-balance
                        // filter below repeats that same choice so that it tests the same value
                        // that is displayed.
                        if (ceLots.IsChecked.GetValueOrDefault() && ceSN.IsChecked.GetValueOrDefault())
                        {
                            // Each select string opens a derived table with "* from (select". The
                            // matching group-by appended at the end closes it as "a", so any
                            // column added here must also be added to that group-by list.
                            select = "* from (select sto.ID as STOID,sto.BOID as STOBOID,sto.CODE as 'Κωδικός Είδους',sto.NOTES 'Περιγραφή Είδους',SHELF.WARID,WAR.CODE + ' ' + War.Notes as 'Αποθήκη',war.BOID as WARBOID,bra.BOID as BRABOID,case when WST.SNID is null then dbo.[GetBalanceWStoInWarWithLot](STO.ID,SHELF.WARID,WST.LOTID) else dbo.[GetBalanceWStoInWarWithSN](STO.ID,SHELF.WARID,WST.SNID) end as'Υπόλοιπο',ItemNature.Description as 'Φύση Είδους',lot.CODE as 'Κωδ.Παρτίδας',lot.BOID as LOTBOID,sn.CODE as 'Serial Number',sn.BOID as SNBOID";
                            where = "sto inner join wsto on STO.ID=WSTO.STOID inner join wst on WST.WSTOID=WSTO.ID left  join lot on lot.ID=WST.LOTID left  join serialnumber sn on sn.ID=WST.SNID inner join shelf on shelf.ID=WSTO.SHELFID inner join war on war.ID=shelf.WARID inner join BRA on bra.ID=war.braid left  join ItemNature on ItemNature.ID=sto.ItemNatureID where 1=1 ";
                            if (ceNoZeros.IsChecked.GetValueOrDefault()) where += " and ((WST.SNID IS NULL AND dbo.[GetBalanceWStoInWarWithLot](STO.ID, SHELF.WARID, WST.LOTID) <> 0) OR (WST.SNID IS NOT NULL AND dbo.[GetBalanceWStoInWarWithSN](STO.ID, SHELF.WARID, WST.SNID) <> 0))";
                                                        
                            // The date filter keeps only items that have lines in documents of the
                            // type stored under the CircularInventoryDot setting, with a line date
                            // inside the range. A missing From falls back to a fixed earliest
                            // start, and a missing To falls back to today at 23:59:59. Setting
                            // only To, for example, covers everything from that earliest start up
                            // to the end of the chosen day.
                            if (!string.IsNullOrEmpty(teDateFrom.Text) || !string.IsNullOrEmpty(teDateTo.Text))
                            {
                                string start = "2020-01-01 00:00:00.000";
                                string end = DateTime.Now.ToString("yyyy-MM-dd 23:59:59.000");
                                if (!string.IsNullOrEmpty(teDateFrom.Text)) start = teDateFrom.DateTime.ToString("yyyy-MM-dd 00:00:00.000");
                                if (!string.IsNullOrEmpty(teDateTo.Text)) end = teDateTo.DateTime.ToString("yyyy-MM-dd 23:59:59.000");
                                where = where + " and sto.id in (select STOID from wdod inner join wdoc on wdoc.id=wdocid where wdoc.wdotid=(select top(1)Value1 from Mbdevgensettings where name='CircularInventoryDot') and wdod.cdate between '" + start + "' and '" + end + "') ";
                            }
                        }
                        else if (ceLots.IsChecked.GetValueOrDefault())
                        {
                            select = "* from (select sto.ID as STOID,sto.BOID as STOBOID,sto.CODE as 'Κωδικός Είδους',sto.NOTES 'Περιγραφή Είδους',SHELF.WARID,WAR.CODE + ' ' + War.Notes as 'Αποθήκη',war.BOID as WARBOID,bra.BOID as BRABOID,dbo.[GetBalanceWStoInWarWithLot](STO.ID,SHELF.WARID,WST.LOTID) 'Υπόλοιπο',ItemNature.Description as 'Φύση Είδους',lot.CODE as 'Κωδ.Παρτίδας',lot.BOID as LOTBOID";
                            where = "sto inner join wsto on STO.ID=WSTO.STOID inner join wst on WST.WSTOID=WSTO.ID left  join lot on lot.ID=WST.LOTID inner join shelf on shelf.ID=WSTO.SHELFID inner join war on war.ID=shelf.WARID inner join BRA on bra.ID=war.braid left  join ItemNature on ItemNature.ID=sto.ItemNatureID where 1=1 ";
                            if (ceNoZeros.IsChecked.GetValueOrDefault()) where += " and dbo.[GetBalanceWStoInWarWithLot](STO.ID,SHELF.WARID,WST.LOTID)<>0 ";
                            if (!string.IsNullOrEmpty(teDateFrom.Text) || !string.IsNullOrEmpty(teDateTo.Text))
                            {
                                string start = "2020-01-01 00:00:00.000";
                                string end = DateTime.Now.ToString("yyyy-MM-dd 23:59:59.000");
                                if (!string.IsNullOrEmpty(teDateFrom.Text)) start = teDateFrom.DateTime.ToString("yyyy-MM-dd 00:00:00.000");
                                if (!string.IsNullOrEmpty(teDateTo.Text)) end = teDateTo.DateTime.ToString("yyyy-MM-dd 23:59:59.000");
                                where = where + " and sto.id in (select STOID from wdod inner join wdoc on wdoc.id=wdocid where wdoc.wdotid=(select top(1)Value1 from Mbdevgensettings where name='CircularInventoryDot') and wdod.cdate between '" + start + "' and '" + end + "') ";
                            }
                        }
                        else if (ceSN.IsChecked.GetValueOrDefault())
                        {
                            select = "* from (select sto.ID as STOID,sto.BOID as STOBOID,sto.CODE as 'Κωδικός Είδους',sto.NOTES 'Περιγραφή Είδους',SHELF.WARID,WAR.CODE + ' ' + War.Notes as 'Αποθήκη',war.BOID as WARBOID,bra.BOID as BRABOID,dbo.[GetBalanceWStoInWarWithSN](STO.ID,SHELF.WARID,WST.SNID) 'Υπόλοιπο',ItemNature.Description as 'Φύση Είδους',sn.CODE as 'Serial Number',sn.BOID as SNBOID";
                            where = "sto inner join wsto on STO.ID=WSTO.STOID inner join wst on WST.WSTOID=WSTO.ID left  join serialnumber sn on sn.ID=WST.SNID inner join shelf on shelf.ID=WSTO.SHELFID inner join war on war.ID=shelf.WARID inner join BRA on bra.ID=war.braid left  join ItemNature on ItemNature.ID=sto.ItemNatureID where 1=1 ";
                            if (ceNoZeros.IsChecked.GetValueOrDefault()) where += " and dbo.[GetBalanceWStoInWarWithSN](STO.ID,SHELF.WARID,WST.SNID)<>0 ";
                            if (!string.IsNullOrEmpty(teDateFrom.Text) || !string.IsNullOrEmpty(teDateTo.Text))
                            {
                                string start = "2020-01-01 00:00:00.000";
                                string end = DateTime.Now.ToString("yyyy-MM-dd 23:59:59.000");
                                if (!string.IsNullOrEmpty(teDateFrom.Text)) start = teDateFrom.DateTime.ToString("yyyy-MM-dd 00:00:00.000");
                                if (!string.IsNullOrEmpty(teDateTo.Text)) end = teDateTo.DateTime.ToString("yyyy-MM-dd 23:59:59.000");
                                where = where + " and sto.id in (select STOID from wdod inner join wdoc on wdoc.id=wdocid where wdoc.wdotid=(select top(1)Value1 from Mbdevgensettings where name='CircularInventoryDot') and wdod.cdate between '" + start + "' and '" + end + "') ";
                            }
                        }
                        else
                        {
                            select = "* from (select sto.ID as STOID,sto.BOID as STOBOID,sto.CODE as 'Κωδικός Είδους',sto.NOTES 'Περιγραφή Είδους',SHELF.WARID,WAR.CODE + ' ' + War.Notes as 'Αποθήκη',war.BOID as WARBOID,bra.BOID as BRABOID,dbo.GetBalanceWStoInWar(STO.ID,SHELF.WARID) 'Υπόλοιπο',ItemNature.Description as 'Φύση Είδους'";
                            where = "sto inner join wsto on STO.ID=WSTO.STOID inner join shelf on shelf.ID=WSTO.SHELFID inner join war on war.ID=shelf.WARID inner join BRA on bra.ID=war.braid left  join ItemNature on ItemNature.ID=sto.ItemNatureID where 1=1 ";
                            if (ceNoZeros.IsChecked.GetValueOrDefault()) where += " and dbo.GetBalanceWStoInWar(STO.ID,SHELF.WARID)<>0 ";
                            if (!string.IsNullOrEmpty(teDateFrom.Text) || !string.IsNullOrEmpty(teDateTo.Text))
                            {
                                string start = "2020-01-01 00:00:00.000";
                                string end = DateTime.Now.ToString("yyyy-MM-dd 23:59:59.000");
                                if (!string.IsNullOrEmpty(teDateFrom.Text)) start = teDateFrom.DateTime.ToString("yyyy-MM-dd 00:00:00.000");
                                if (!string.IsNullOrEmpty(teDateTo.Text)) end = teDateTo.DateTime.ToString("yyyy-MM-dd 23:59:59.000");
                                where = where + " and sto.id in (select STOID from wdod inner join wdoc on wdoc.id=wdocid where wdoc.wdotid=(select top(1)Value1 from Mbdevgensettings where name='CircularInventoryDot') and wdod.cdate between '" + start + "' and '" + end + "') ";
                            }
                        }
                        // Inactive and deleted items are excluded unless their checkboxes are
                        // ticked.
                        if (!ceInactive.IsChecked.GetValueOrDefault()) where += " and sto.active=1 ";
                        if (!ceDeleted.IsChecked.GetValueOrDefault()) where += " and  sto.deleted=0 ";
                        if (string.IsNullOrEmpty(WarIDs) == false) where = where + " and shelf.WARID in (" + WarIDs + ") ";
                        if (string.IsNullOrEmpty(ItemNatures) == false) where = where + " and ItemNature.ID in (" + ItemNatures + ") ";
                        if (string.IsNullOrEmpty(ExcItemNatures) == false) where = where + " and ItemNature.ID not in (" + ExcItemNatures + ") ";
                        // Single quotes are doubled so that a quote typed by the user stays
                        // literal inside the LIKE string. For example, O'Neil becomes O''Neil, and
                        // the match is a substring match on either side.
                        if (string.IsNullOrEmpty(teCode.Text) == false) where = where + " and sto.Code like '%" + teCode.Text.Replace("'", "''") + "%' ";
                        if (string.IsNullOrEmpty(teDescr.Text) == false) where = where + " and sto.Notes like '%" + teDescr.Text.Replace("'", "''") + "%' ";
                        // Grouping by every column of the derived table collapses duplicate rows.
                        // For example, an item on two shelves of the same warehouse gives two
                        // inner rows with the same warehouse balance, and these become one row in
                        // the grid.
                        if (ceLots.IsChecked.GetValueOrDefault() && ceSN.IsChecked.GetValueOrDefault()) where += " ) a group by STOID,[Κωδικός Είδους],[Περιγραφή Είδους],[WARID],[Αποθήκη],WARBOID,BRABOID,Υπόλοιπο,[Φύση Είδους],[Κωδ.Παρτίδας],LOTBOID,[Serial Number],SNBOID,STOBOID";
                        else if (ceLots.IsChecked.GetValueOrDefault()) where += " ) a group by STOID,[Κωδικός Είδους],[Περιγραφή Είδους],[WARID],[Αποθήκη],WARBOID,BRABOID,Υπόλοιπο,[Φύση Είδους],[Κωδ.Παρτίδας],LOTBOID,STOBOID";
                        else if (ceSN.IsChecked.GetValueOrDefault()) where += " ) a group by STOID,[Κωδικός Είδους],[Περιγραφή Είδους],[WARID],[Αποθήκη],WARBOID,BRABOID,Υπόλοιπο,[Φύση Είδους],[Serial Number],SNBOID,STOBOID";
                        else where += " ) a group by STOID,[Κωδικός Είδους],[Περιγραφή Είδους],[WARID],[Αποθήκη],WARBOID,BRABOID,Υπόλοιπο,[Φύση Είδους],STOBOID";
                        // Replaces the empty DataSet created above. A null return skips the
                        // binding and triggers the error message after the cursor block.
                        dsBalances = await request.FillMobileCombobox(select, where);
                        if (dsBalances != null)
                        {
                            gcItems.ItemsSource = dsBalances.Tables[0];
                            
                            for (int i = 0; i < gcItems.Columns.Count; i++)
                            {
                                // Any column whose caption contains "ID" in upper case is hidden,
                                // for example STOID, WARID and every BOID column. Captions without
                                // those letters, such as the Greek ones, stay visible.
                                if (gcItems.Columns[i].HeaderCaption.ToString().ToUpper().Contains("ID")) gcItems.Columns[i].Visible = false;
                                gcItems.Columns[i].HorizontalHeaderContentAlignment = HorizontalAlignment.Center;
                            }

                            // Widths are fitted after the columns are regenerated for the new
                            // table, because the set of columns depends on the lot and serial
                            // checkboxes.
                            grvRows.BestFitColumns();
                        }
                        
                    }
                    if (dsBalances == null)
                    {
                        MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                
            }
            catch (Exception x)
            {
                SetError.NewError("InitializeInvoices", x?.ToString() ?? "", x.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(x.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BtExportCsv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var sfd = new SaveFileDialog
                {
                    Filter = "CSV files (*.csv)|*.csv"
                };
                sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                if (sfd.ShowDialog() == true)
                {
                    var dt = new DataTable();
                    var firstline = "";
                    // The header line lists the field names of the visible columns, separated by
                    // semicolons, and the data lines use the same columns in the same order.
                    // Columns hidden by Search are therefore left out of the file.
                    foreach(GridColumn column in grvRows.VisibleColumns)
                    {
                        firstline = firstline + column.FieldName + ";";
                    }
                    // Removes the trailing semicolon. With no visible columns the string is empty,
                    // Remove(-1) throws, and the catch reports the error.
                    firstline = firstline.Remove(firstline.Length - 1);
                    StreamWriter sw = null;

                    // Opens the file with overwrite (append false), using the system default
                    // encoding.
                    sw = new StreamWriter(sfd.FileName, false,System.Text.Encoding.Default);
                    sw.WriteLine(firstline);
                    // VisibleItems follows the grid's current filtering and sorting, so the file
                    // matches what the user sees instead of the whole result table.
                    foreach (DataRowView dr in gcItems.VisibleItems)
                    {
                        string exptocsv = "";
                        foreach (GridColumn column in grvRows.VisibleColumns)
                        {
                            exptocsv = exptocsv + dr[column.FieldName].ToString() + ";";
                        }
                        exptocsv = exptocsv.Remove(exptocsv.Length - 1);
                        sw.WriteLine(exptocsv);
                    }

                    sw.Close();
                    DevExpress.Xpf.Core.DXMessageBox.Show("Το csv αποθηκεύτηκε με επιτυχία!", "Επιτυχία!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
            catch (Exception x)
            {
                SetError.NewError("Export Csv Click", x?.ToString() ?? "", x.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(x.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A left click anywhere on a combo opens its drop-down at once instead of only when
            // the button is clicked.
            if (sender is DevExpress.Xpf.Editors.ComboBoxEdit comboBoxEdit)
            {
                comboBoxEdit.IsPopupOpen = true;
            }
        }

        private void BtInventoryCommand_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The dialog opens only when the last search returned at least one row. No search,
                // a failed search or an empty result shows a warning instead.
                if (dsBalances == null || dsBalances.Tables.Count == 0 || dsBalances.Tables[0].Rows.Count == 0)
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show("Δεν έχτε επιλέξει είδη!", "Προσοχή!", System.Windows.MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    // The dialog receives this control so that it can work with the current
                    // balances. It is shown modally, so this handler waits until the dialog
                    // closes.
                    Windows.ChooseErpInventoryCommand m = new Windows.ChooseErpInventoryCommand(this);
                    m.ShowDialog();
                }
            }
            catch (Exception)
            { 
            }
        }
    }
}
