/*
 * Edits one summary report: a header of warehouse, date, description and notes, and a grid of Item
 * lines bound to lines. A new report gets a fresh Guid as its ID in the constructor, so save,
 * print and delete all use one ID whether or not it is stored yet. Set loads the warehouse list
 * and, for an existing report, its header row and lines. SaveClick sends the header and every line
 * together, while removing a stored line and deleting the report each call the server at once.
 * SearchItems receives this control and adds lines through AddItem.
 */
using AlnoRexUser.Entities;
using AlnoRexUser.Functions;
using AlnoRexUser.Windows;
using AlnoRexWMS.Models;
using AlnoRexWMS.Windows;
using DevExpress.Xpf.Core;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexUser.Views
{
    /// <summary>
    /// Interaction logic for XVANSummaryReportDetails.xaml: one XVAN summary report (table XSR), its header
    /// and lines (GetSummaryReportLines); it is saved with PostInsertSummaryReport. An empty ID makes a new one.
    /// </summary>
    public partial class XVANSummaryReportDetails : UserControl
    {
        /// <summary>
        /// Set replaces this collection for an existing report and rebinds the grid, so a reference
        /// to the earlier collection no longer sees the grid's lines.
        /// </summary>
        public ObservableCollection<Item> lines { get; set; }
        public MainWindow parentWindow;
        private readonly RestRequests request;
        private string Code, ID, Type;
        /// <summary>
        /// True until the first successful save; it is sent with the report.
        /// </summary>
        private bool isNew;

        public XVANSummaryReportDetails(string Code, string ID, DataRowView dataRow, MainWindow parentWindow, string Type)
        {
            this.Code = Code;
            this.ID = ID;
            this.Type = Type;
            this.parentWindow = parentWindow;
            // The "new" decision is taken from the ID as passed, before the ID is replaced with a
            // Guid.
            isNew = string.IsNullOrEmpty(ID);
            if (isNew) this.ID = Guid.NewGuid().ToString();
            request = new RestRequests();
            lines = new ObservableCollection<Item>();
            InitializeComponent();
            // The grid is bound before Set, so a new report shows an empty, editable list at once.
            gcItems.ItemsSource = lines;
            Set();
        }

        public async void Set()
        {
            try
            {
                using (new WaitCursor())
                {
                    // The warehouse list is loaded for both new and existing reports; Fill leaves
                    // the combo unchanged on a null result.
                    ScreenTools.Fill(cbWar, await request.GetWarehouse());
                    if (isNew)
                    {
                        teDate.DateTime = DateTime.Today;
                        // Returning inside the using block still ends the wait cursor. A new
                        // report only gets today's date.
                        return;
                    }
                    // Single quotes in the ID are doubled so the ID stays inside the SQL string
                    // literal.
                    DataSet ds = await request.FillMobileCombobox("*", "XSR where id='" + ID.Replace("'", "''") + "'");
                    // When no report row comes back, Rows[0] throws and the catch shows the error.
                    DataRow doc = ds.Tables[0].Rows[0];
                    // The warehouse is read from WARID, or from WAREHOUSEID when the result has no
                    // WARID column.
                    cbWar.EditValue = ScreenTools.Text(doc, "WARID", "WAREHOUSEID");
                    teDescription.Text = ScreenTools.Text(doc, "DESCRIPTION");
                    teNotes.Text = ScreenTools.Text(doc, "NOTES");
                    DateTime date;
                    // SUMMARYDATE is used, or CDATE without it; a value that fails to parse leaves
                    // the date box as it was.
                    if (DateTime.TryParse(ScreenTools.Text(doc, "SUMMARYDATE", "CDATE"), out date)) teDate.DateTime = date;
                    // ReadLines stores each line's own ID in MBID, which RemoveLineClick needs to
                    // delete the stored line.
                    lines = ScreenTools.ReadLines(await request.GetSummaryReportLines(ID));
                    gcItems.ItemsSource = lines;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeXVANSummaryReportDetails", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Called by SearchItems with the items chosen there.
        /// </summary>
        public void AddItem(ObservableCollection<DataRowView> rows, int mode)
        {
            // Items already on the report are skipped. With mode 1 only the first new item is
            // added.
            ScreenTools.AddItems(lines, rows, mode);
        }

        private async void SaveClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // SummaryDate is month-first with the invariant culture, so day 5 of month 3
                // becomes "03/05/yyyy". CDate is day-first, and its slashes follow the current
                // culture's date separator.
                SummaryReport invoice = new SummaryReport
                {
                    ID = ID,
                    WarehouseID = ScreenTools.Value(cbWar),
                    CDate = DateTime.Now.ToString("dd/MM/yyyy HH:mm"),
                    SummaryDate = teDate.DateTime.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture),
                    Description = teDescription.Text,
                    Notes = teNotes.Text,
                    isNew = isNew,
                    CreatedUsername = parentWindow.currentUser.Username,
                    UpdatedUsername = parentWindow.currentUser.Username,
                    Lines = lines
                };
                int result;
                // The server's answer is 1 on success; any other value means the report was not
                // saved.
                using (new WaitCursor()) result = await request.PostSummaryReport(invoice);
                if (result == 1)
                {
                    // Later saves of this screen send isNew false for the same ID.
                    isNew = false;
                    DXMessageBox.Show("Το δελτίο αποθηκεύτηκε", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else DXMessageBox.Show("Το δελτίο δεν αποθηκεύτηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                SetError.NewError("SaveSummaryReport", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void AddItemClick(object sender, RoutedEventArgs e)
        {
            // The dialog gets this control, and the chosen items come back through AddItem.
            new SearchItems(this).ShowDialog();
        }

        private async void RemoveLineClick(object sender, RoutedEventArgs e)
        {
            Item line = gcItems.SelectedItem as Item;
            if (line == null) return;
            // A line loaded from the server has an MBID and is deleted there at once, and it stays
            // in the grid if that call does not return 1. Lines added since loading have no MBID
            // and are only removed locally.
            if (!string.IsNullOrEmpty(line.MBID) && await request.RemoveItemFromSummaryReport(line.MBID) != 1)
            {
                DXMessageBox.Show("Η γραμμή δεν αφαιρέθηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            lines.Remove(line);
        }

        private void PrintClick(object sender, RoutedEventArgs e)
        {
            // An unsaved report prints under its new Guid.
            new PrintWindow("XVANSummaryReports", ID).ShowDialog();
        }

        private async void DeleteClick(object sender, RoutedEventArgs e)
        {
            if (DXMessageBox.Show("Είστε σίγουροι;", "Διαγραφή Δελτίου", MessageBoxButton.YesNo, MessageBoxImage.Warning) != MessageBoxResult.Yes) return;
            // A null answer or one starting with "0#" means the delete is refused, and the text
            // after those two characters is the reason shown.
            string check = await request.CheckForDeleteSummaryReport(ID);
            if (check == null || check.StartsWith("0#"))
            {
                DXMessageBox.Show(check?.Substring(2) ?? "", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (await request.DeleteSummaryReport(ID, parentWindow.currentUser.Username) == 1)
            {
                DXMessageBox.Show("Το δελτίο διαγράφηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                // On success the main window's current tab is closed.
                parentWindow.Tabs.Remove(parentWindow.CurrentTab);
            }
            else DXMessageBox.Show("Το δελτίο δεν διαγράφηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
