/*
 * Shows inventory-count lines for one warehouse and lets the user export them as a CSV file or a
 * print preview. Set runs from the constructor and loads three things: the saved report views the
 * user may pick, the active warehouses, and the inventory document type read from a general
 * settings table. Search builds the SQL text and runs it through RestRequests.FillMobileCombobox.
 * With a view chosen, it takes that view's stored query, adds warehouse, type and date filters,
 * and restores the user's saved grid layout. Without a view, it sums quantities per stock code.
 * The CSV export reads the rows of the last Search result.
 */
using DevExpress.Xpf.Editors;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexWMS.Views
{
    using Settings = AlnoRexWMS.Properties.Settings;

    /// <summary>
    /// Interaction logic for InventoryExport.xaml
    /// </summary>
    public partial class InventoryExport : UserControl
    {
        /// <summary>
        /// Shared by Set and Search; every data load goes through its FillMobileCombobox, which
        /// takes a column list and a FROM/WHERE tail.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Holds the last Search result; BtExportCsv_Click writes rows from its first table, so it
        /// is empty or null until a Search has run.
        /// </summary>
        DataSet dsInvenotryLines;
        public MainWindow parentWindow;
        public virtual DataRowView Row { get; set; }
        string Code;
        string Type;
        DataSet dsViews;
        DataSet dsWarehouse;
        public string DateFrom { get; set; }
        public string DateTo { get; set; }
        public string WarID { get; set; }
        /// <summary>
        /// Document type id from the settings table, pasted as raw text into both Search queries;
        /// it stays null if the setting row is missing.
        /// </summary>
        public string DotInventory { get; set; }

        /// <summary>
        /// InitializeComponent must run before Set, because Set binds the named combo boxes.
        /// </summary>
        public InventoryExport(string Code, MainWindow parentWindow, string Type)
        {
            this.Code = Code;
            this.parentWindow = parentWindow;
            this.Type = Type;
            request = new RestRequests();
            DateFrom = String.Empty;
            DateTo = String.Empty;
            WarID = String.Empty;
            InitializeComponent();
            Set();
        }
        /// <summary>
        /// Async void and started from the constructor, so the control shows before the lists
        /// arrive; each failure is logged and shown inside the method rather than thrown to the
        /// caller.
        /// </summary>
        public async void Set()
        {
            try
            {
                // These two usernames see every active view of this module. Other users see only
                // the views linked to them through an active BRWToUser row. Single quotes in the
                // username are doubled so the name stays one SQL string literal.
                if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin")
                    dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='InventoryExport' and brm.Program='WMS'");
                else
                    dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='InventoryExport' and brm.Program='WMS' and a.active=1 and a.username='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");
                dsWarehouse = await request.FillMobileCombobox("war.ID as ID,war.Code+ ' - '+ war.Notes as Description", "war where active=1 order by code");
                DataSet dsInventoryDotID = await request.FillMobileCombobox("Value1", "Mbdevgensettings where name='CircularInventoryDot'");
                // Only the first column of the first row is used. When no row exists, an error box
                // is shown but loading goes on, so the combos are still filled.
                if (dsInventoryDotID != null && dsInventoryDotID.Tables.Count > 0 && dsInventoryDotID.Tables[0].Rows.Count > 0)
                {
                    DotInventory = dsInventoryDotID.Tables[0].Rows[0][0].ToString();
                }
                else
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show("Δεν έχει δηλωθεί default τύπος κυκλικής απογραφής στις προκαθορισμένες ρυθμίσεις", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                if (dsWarehouse != null)
                {
                    try
                    {
                        // Each binding has its own try, so a result with no tables leaves that
                        // combo empty without stopping the other one.
                        cbWarehouses.ItemsSource = dsWarehouse.Tables[0];
                        cbWarehouses.ValueMember = "ID";
                        cbWarehouses.DisplayMember = "Description";
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                    }
                }
                if (dsViews != null)
                {
                    try
                    {
                        cbViews.ItemsSource = dsViews.Tables[0];
                        cbViews.ValueMember = "ID";
                        cbViews.DisplayMember = "Description";
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                    }
                }
                // The saved view id is stored as text and parsed to long before it is set as the
                // combo's value; a value that does not parse throws into the outer catch.
                if (!string.IsNullOrEmpty(Settings.Default.LastInventoryExportBrowserView))
                    cbViews.EditValue = long.Parse(Settings.Default.LastInventoryExportBrowserView);
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeInventory", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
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
        /// Validation comes first and gathers every problem into one warning: no warehouse
        /// selected, or a From date later than the To date. If any problem is found, no query runs.
        /// </summary>
        public async void Search()
        {
            try
            {
                string message = "";
                if (cbWarehouses.SelectedIndex == -1)
                {
                    message = message + "Επιλέξτε Αποθήκη!" + Environment.NewLine;
                }
                if (!string.IsNullOrEmpty(teDateFrom.Text) && !string.IsNullOrEmpty(teDateTo.Text))
                {
                    if (teDateFrom.DateTime > teDateTo.DateTime)
                        message = message + "Δηλώστε Ημερομηνία Εώς μικρότερη ή ίση με την ημερομηνία Από!" + Environment.NewLine;
                }

                if (!string.IsNullOrEmpty(message))
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
                else
                {
                    using (new WaitCursor())
                    {
                        // The grid is cleared and the result reset before the awaits, so old rows
                        // are not shown while the new query is running.
                        gcItems.ItemsSource = null;
                        dsInvenotryLines = new DataSet();
                        string select = "";
                        if (cbViews.EditValue != null)
                        {
                            // Reads the stored SQL text of the chosen view, using the combo's
                            // value as the Brw id.
                            var dsBRW = await request.FillMobileCombobox("Query", "Brw where id=" + cbViews.EditValue.ToString());
                            if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                            {
                                select = dsBRW.Tables[0].Rows[0][0].ToString();
                                string[] spearator = { "where" };
                                string where = "1=1 ";
                                // The split is case-sensitive and matches only the lowercase
                                // "where". For "select … from wdoc where x=1" it gives two parts.
                                // The filters are then put between them, giving "select … from
                                // wdoc where wdoc.wdotid = D and wdoc.warid = W and x=1". A query
                                // without "where" runs with no added filters.
                                String[] strlist = select.Split(spearator, StringSplitOptions.RemoveEmptyEntries);
                                if (strlist.Length > 1)
                                {
                                    where = " wdoc.wdotid = " + DotInventory + " and wdoc.warid = " + cbWarehouses.EditValue.ToString() + " ";
                                    // Dates are written as yyyy-MM-dd, and both bounds use >= or
                                    // <=, so the From and To days are both included. An empty
                                    // editor adds no bound.
                                    if (!string.IsNullOrEmpty(teDateFrom.Text))
                                        where = where + " and wdoc.cdate>='" + teDateFrom.DateTime.ToString("yyyy-MM-dd") + "' ";
                                    if (!string.IsNullOrEmpty(teDateTo.Text))
                                        where = where + " and wdoc.cdate<='" + teDateTo.DateTime.ToString("yyyy-MM-dd") + "' ";

                                    select = strlist[0] + " where " + where + " and " + strlist[1];
                                }
                                // Wrapping the view query as a derived table named a lets the same
                                // select-star call run any stored query.
                                dsInvenotryLines = await request.FillMobileCombobox("*", "(" + select + ")a");
                                if (dsInvenotryLines != null)
                                {
                                    gcItems.ItemsSource = dsInvenotryLines.Tables[0];
                                    grvRows.BestFitColumns();
                                }
                                //Get Layout
                                var dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViews.EditValue.ToString() + " and Username ='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");
                                if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                                {
                                    // The saved layout text is written to a memory stream and
                                    // rewound to position 0, because RestoreLayoutFromStream reads
                                    // from the current position.
                                    MemoryStream stream = new MemoryStream();
                                    StreamWriter writer = new StreamWriter(stream);
                                    writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                                    writer.Flush();
                                    stream.Position = 0;
                                    gcItems.RestoreLayoutFromStream(stream);
                                    // After the layout is restored, focus moves to the first row
                                    // and the first visible column. If the layout leaves no
                                    // visible column, this indexing throws into the outer catch.
                                    DevExpress.Xpf.Grid.GridColumn col = grvRows.VisibleColumns[0];
                                    gcItems.View.FocusedRowHandle = 0;
                                    grvRows.FocusedColumn = col;
                                }

                                // The view is saved as the last used one only when its Brw row was
                                // found, so Set picks it again at the next start.
                                Settings.Default.LastInventoryExportBrowserView = cbViews.EditValue.ToString();
                                Settings.Default.Save();
                            }
                        }
                        else
                        {
                            // Default report when no view is picked. It joins document lines to
                            // headers and stock items, skips deleted headers and lines, and sums
                            // items per stock code and notes. The Greek aliases become the grid
                            // column names.
                            var where = "wdod inner join wdoc on wdoc.id=wdocid inner join sto on sto.id=stoid where wdotid=" + DotInventory + " and wdoc.warid=" + cbWarehouses.EditValue.ToString() + " and wdoc.DELETED=0 and wdod.DELETED=0";
                            if (!string.IsNullOrEmpty(teDateFrom.Text))
                                where = where + " and wdoc.cdate>='" + teDateFrom.DateTime.ToString("yyyy-MM-dd") + "'";
                            if (!string.IsNullOrEmpty(teDateTo.Text))
                                where = where + " and wdoc.cdate<='" + teDateTo.DateTime.ToString("yyyy-MM-dd") + "'";
                            where += " group by sto.code,sto.notes";
                            dsInvenotryLines = await request.FillMobileCombobox("sto.code as 'Κωδικός',sto.notes as 'Περιγραφή',sum(items) as 'Ποσότητα'", where);
                            if (dsInvenotryLines != null)
                            {
                                gcItems.ItemsSource = dsInvenotryLines.Tables[0];
                                grvRows.BestFitColumns();
                            }
                        }
                    }
                    // Runs after the WaitCursor is disposed. It fires only when the service
                    // returned null. If the chosen view's Brw row was missing, the result stays an
                    // empty, non-null DataSet, so no message appears.
                    if (dsInvenotryLines == null)
                    {
                        MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων",
                                          "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeInvoices", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        private void BtExportCsv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.Filter = "CSV files (*.csv)|*.csv";
                dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (dlg.ShowDialog().GetValueOrDefault())
                {
                    string firstLine = "";

                    // The header holds the field names of the grid's visible columns, in display
                    // order, joined by semicolons.
                    foreach (DevExpress.Xpf.Grid.GridColumn dc in grvRows.VisibleColumns)
                    {
                        firstLine += dc.FieldName + ";";
                    }
                    // Cuts the trailing semicolon. With no visible columns the string is empty,
                    // Remove(-1) throws, and the catch below reports it.
                    firstLine = firstLine.Remove(firstLine.Length - 1);
                    StreamWriter sw = null;
                    // Passing false overwrites any file already at the chosen path.
                    sw = new StreamWriter(dlg.FileName, false, Encoding.Default);
                    sw.WriteLine(firstLine);
                    // Rows come from the DataTable in their stored order, not in the grid's sorted
                    // or filtered order. Each value is written with ToString and no quoting.
                    foreach (DataRow dr in dsInvenotryLines.Tables[0].Rows)
                    {
                        string line = "";
                        foreach (DevExpress.Xpf.Grid.GridColumn dc in grvRows.VisibleColumns)
                        {
                            line = line + dr[dc.FieldName].ToString() + ";";
                        }
                        line = line.Remove(line.Length - 1);
                        sw.WriteLine(line);
                    }
                    sw.Close();
                    DevExpress.Xpf.Core.DXMessageBox.Show("Το csv αποθηκεύτηκε με επιτυχία!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("Export Csv Click", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the list on any left click on the combo box, not only on its drop-down button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ComboBoxEdit combo = sender as ComboBoxEdit;
            if (combo != null) combo.IsPopupOpen = true;
        }
    }
}
