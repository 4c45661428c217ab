/*
 * Lets a user pick a warehouse, an optional date range and an optional saved browser view, then
 * loads inventory document lines into a DevExpress grid through RestRequests.FillMobileCombobox,
 * which takes a select list and a FROM/WHERE tail. Set runs from the constructor and fills the
 * warehouse and view combos plus DotInventory, the document-type id that both query paths in
 * Search filter on, so Search relies on Set having finished. With a view chosen, Search splices
 * the filters into the view's stored query and restores the user's saved grid layout; without one
 * it builds a per-item quantity sum. The loaded table can then be shown as a print preview or
 * written to a semicolon-separated CSV file.
 */
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using AlnoRexUser.Properties;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRexUser.Views
{
    public partial class InventoryExport : UserControl
    {
        RestRequests request;
        /// <summary>
        /// Holds the last result loaded by Search; the CSV export reads its first table, so Search
        /// must have run before exporting.
        /// </summary>
        DataSet dsInvenotryLines;
        public MainWindow parentWindow;
        private string Code;
        private string Type;
        private DataSet dsViews;
        private DataSet dsWarehouse;
        /// <summary>
        /// To row του browser
        /// </summary>

        public virtual System.Data.DataRowView Row { get; set; }
        public string DateFrom { get; set; }

        public string DateTo { get; set; }

        public string WarID { get; set; }

        /// <summary>
        /// Value1 of the Mbdevgensettings row named InventoryDot, set by Set and concatenated
        /// unquoted into both Search queries as the dotid filter.
        /// </summary>
        public string DotInventory { get; set; }


        /// <summary>
        /// The parent window is kept because Set and Search read its currentUser. Set is async
        /// void, so the constructor returns before the combos are filled.
        /// </summary>
        public InventoryExport(string Code, MainWindow parentWindow,string Type)
        {
            this.Code = Code;
            this.parentWindow = parentWindow;
            this.Type = Type;
            request = new RestRequests();
            DateFrom = string.Empty;
            DateTo = string.Empty;
            WarID = string.Empty;
            this.InitializeComponent();
            Set();
        }

        public async void Set()
        {
            
            try
            {
                // Only the users named organ and admin get every active InventoryExport view of
                // MobileStore; all others get only views linked to them through an active
                // BRWToUser row. Apostrophes in the username are doubled so the quoted literal
                // stays closed.
                if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin")
                    dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='InventoryExport' and brm.Program='MobileStore'");
                else
                    dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='InventoryExport' and brm.Program='MobileStore' and a.active=1 and a.username='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");

                dsWarehouse = await request.FillMobileCombobox("war.ID as ID,war.Code+ ' - '+ war.Notes as Description", "war where active=1");
                DataSet dsInventoryDotID = await request.FillMobileCombobox("Value1", "Mbdevgensettings where name='InventoryDot'");
                // Rows[0][0] throws when no InventoryDot row exists; the outer catch then logs and
                // shows the error, and neither combo gets its items.
                DotInventory = dsInventoryDotID.Tables[0].Rows[0][0].ToString();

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
                // Preselects the view id that Search saved last time; a stored value that is not a
                // number makes long.Parse throw into the outer catch.
                if (!string.IsNullOrEmpty(Settings.Default.LastInventoryExportBrowserView))
                    cbViews.EditValue = long.Parse(Settings.Default.LastInventoryExportBrowserView);


            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeInventory", ex?.ToString()??"", ex.Message);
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
        /// Validates the inputs first and stops with one warning that lists every problem, so no
        /// query runs on a missing warehouse or an inverted range.
        /// </summary>
        public async void Search()
        {
            try
            {
                string message = "";

                if (cbWarehouses.SelectedIndex == -1)
                {
                    message += "Επιλέξτε Αποθήκη!" + Environment.NewLine;
                }

                // The order check runs only when both dates are filled; a range from the 10th to
                // the 5th is rejected, while a single open-ended date is allowed.
                if (!string.IsNullOrEmpty(teDateFrom.Text) && !string.IsNullOrEmpty(teDateTo.Text))
                {
                    if (teDateFrom.DateTime > teDateTo.DateTime)
                        message += "Δηλώστε Ημερομηνία Εώς μικρότερη ή ίση με την ημερομηνία Από!" + Environment.NewLine;
                }

                if (!string.IsNullOrEmpty(message))
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }

                using (new WaitCursor())
                {
                    // The grid is cleared before loading, so rows from an earlier search do not
                    // stay visible if this load fails.
                    gcItems.ItemsSource = null;

                    dsInvenotryLines = new DataSet();

                    string select = "";

                    if (cbViews.EditValue!=null)
                    {
                        DataSet dsBRW = await request.FillMobileCombobox("Query", "Brw where id=" + cbViews.EditValue.ToString());

                        if (dsBRW != null && dsBRW.Tables.Count > 0 && dsBRW.Tables[0].Rows.Count > 0)
                        {
                            select = dsBRW.Tables[0].Rows[0][0].ToString();

                            string[] splitArray = new string[] { "where" };

                            string where = "1=1 ";

                            // Splits the stored query on the literal lowercase word where,
                            // case-sensitively. Part 0 is the text before the first occurrence and
                            // part 1 the text after it; any text after a second where is dropped.
                            string[] strlist = select.Split(splitArray,StringSplitOptions.RemoveEmptyEntries);

                            // Example: "select x from doc where doc.DELETED=0" with warehouse 3
                            // and DotInventory 5 becomes "select x from doc where doc.dotid = 5
                            // and doc.warid = 3 and doc.DELETED=0". A stored query without where
                            // runs unchanged, without the warehouse and date filters.
                            if (strlist.Length > 1)
                            {
                                where = " doc.dotid = " + DotInventory + " and doc.warid = " + cbWarehouses.EditValue.ToString() + " ";

                                if (!string.IsNullOrEmpty(teDateFrom.Text))
                                    where += " and doc.cdate>='" + teDateFrom.DateTime.ToString("yyyy-MM-dd") + "' ";

                                if (!string.IsNullOrEmpty(teDateTo.Text))
                                    where += " and doc.cdate<='" + teDateTo.DateTime.ToString("yyyy-MM-dd") + "' ";

                                select = strlist[0] + " where " + where + " and " + strlist[1];
                            }

                            // The whole query is wrapped as a derived table aliased a, because
                            // FillMobileCombobox only accepts a select list and a FROM tail.
                            dsInvenotryLines = await request.FillMobileCombobox("*", "(" + select + ")a");

                            if (dsInvenotryLines != null)
                            {
                                gcItems.ItemsSource = dsInvenotryLines.Tables[0];
                                grvRows.BestFitColumns();
                            }
                            // Saved layouts are kept per view and per user, so the same view can
                            // look different for each username.
                            DataSet dsLayout = await request.FillMobileCombobox("*", "BRWLAYOUT where brwid =" + cbViews.EditValue.ToString() + " and Username ='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");

                            if (dsLayout != null && dsLayout.Tables.Count > 0 && dsLayout.Tables[0].Rows.Count > 0)
                            {
                                MemoryStream stream = new MemoryStream();
                                StreamWriter writer = new StreamWriter(stream);

                                writer.Write(dsLayout.Tables[0].Rows[0]["Layout"].ToString());
                                writer.Flush();

                                // The stream is rewound after writing so RestoreLayoutFromStream
                                // reads the layout text from its start.
                                stream.Position = 0;

                                gcItems.RestoreLayoutFromStream(stream);

                                // After the layout is restored, focus goes to the first row and
                                // the first column the layout leaves visible.
                                GridColumn col = grvRows.VisibleColumns[0];

                                gcItems.View.FocusedRowHandle = 0;

                                grvRows.FocusedColumn = col;
                            }

                            // The view id is saved only after its query was found, so Set can
                            // preselect a view that loaded on the next start.
                            Settings.Default.LastInventoryExportBrowserView = cbViews.EditValue.ToString();
                            Settings.Default.Save();
                        }
                    }
                    else
                    {
                        // Without a view, document lines are joined to their document header and
                        // item, deleted headers and lines are excluded, and quantities are summed
                        // per item code and description. The column aliases become the grid
                        // headers and later the CSV header.
                        string where = "dod inner join doc on doc.id=docid inner join sto on sto.id=stoid where dotid=" + DotInventory + " and doc.warid=" + cbWarehouses.EditValue.ToString() +
                                       " and doc.DELETED=0 and dod.DELETED=0";

                        if (!string.IsNullOrEmpty(teDateFrom.Text))
                            where += " and doc.cdate>='" + teDateFrom.DateTime.ToString("yyyy-MM-dd") + "'";

                        if (!string.IsNullOrEmpty(teDateTo.Text))
                            where += " and doc.cdate<='" + teDateTo.DateTime.ToString("yyyy-MM-dd") + "'";

                        where += " group by sto.code,sto.notes";

                        dsInvenotryLines = await request.FillMobileCombobox("sto.code as 'Κωδικός',sto.notes as 'Περιγραφή',sum(items) as 'Ποσότητα'", where);

                        if (dsInvenotryLines != null)
                        {
                            gcItems.ItemsSource = dsInvenotryLines.Tables[0];
                            grvRows.BestFitColumns();
                        }
                    }

                }
                // A null result from the service is reported here, after the wait cursor has been
                // released.
                if (dsInvenotryLines == null)
                {
                    MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeInvoices", ex?.ToString()??"", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Writes the grid's visible columns, in their visible order, for every row of the loaded
        /// table. Rows follow the table's order, not the grid's sorting or filtering.
        /// </summary>
        private void BtExportCsv_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                Microsoft.Win32.SaveFileDialog sfv = new Microsoft.Win32.SaveFileDialog();
                sfv.Filter = "CSV files (*.csv)|*.csv";
                sfv.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                if (sfv.ShowDialog() == true)
                {
                    DataTable dt = new DataTable();

                    string columns = "";

                    foreach (var col in grvRows.VisibleColumns)
                    {
                        columns += col.FieldName + ";";
                    }

                    // Drops the trailing separator; with no visible columns the string is empty,
                    // Remove(-1) throws, and the catch reports it.
                    columns = columns.Remove(columns.Length - 1);

                    System.IO.StreamWriter csv = null;

                    // The file is overwritten, not appended, and uses the system default encoding.
                    csv = new System.IO.StreamWriter(sfv.FileName, false, System.Text.Encoding.Default);

                    csv.WriteLine(columns);

                    // If Search never ran, dsInvenotryLines is null here and the catch reports the
                    // error.
                    foreach (DataRow row in dsInvenotryLines.Tables[0].Rows)
                    {
                        string rows = "";

                        foreach (var col in grvRows.VisibleColumns)
                        {
                            rows += row[col.FieldName].ToString() + ";";
                        }

                        rows = rows.Remove(rows.Length - 1);

                        csv.WriteLine(rows);

                    }

                    csv.Close();

                    DevExpress.Xpf.Core.DXMessageBox.Show("Το csv αποθηκεύτηκε με επιτυχία!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("Export Csv Click", ex?.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the popup on any left mouse press, so a click on the text part of a combo also
        /// shows its list.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var comboBox1 = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (comboBox1 != null) comboBox1.IsPopupOpen = true;
        }
    }
}
