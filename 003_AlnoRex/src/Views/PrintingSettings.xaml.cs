/*
 * Edits local printing settings and a server-side table of printer nicknames. Set fetches the
 * branch list and nickname rows through RestRequests, binds them along with the installed
 * printers, and loads the chosen branch and report folder from the XML settings read by ReadXml.
 * SaveButton_Click writes the branch and report path back through WriteXml, then sends the
 * nickname grid's rows to the server and reloads through Set only when the server replies with 1.
 * The folder button only fills the report path box; nothing is stored until Save.
 */
using DevExpress.Xpf.Core;
using AlnoRex.Functions;
using AlnoRexWMS.Settings;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

namespace AlnoRex.Views
{
    /// <summary>
    /// Interaction logic for PrintingSettings.xaml
    /// </summary>
    public partial class PrintingSettings : UserControl
    {
        /// <summary>
        /// DataContext is set to the control itself in the constructor, so these public properties
        /// are reachable from bindings.
        /// </summary>
        public RestRequests request { get; set; }
        public DataSet dsBras { get; set; }
        public DataSet dsPrinterNicknames { get; set; }
        /// <summary>
        /// Reset to null by every Set.
        /// </summary>
        private string SelectedRowID;
        /// <summary>
        /// Keeps its last value when the settings hold no RptPath table, and is null until one is
        /// found.
        /// </summary>
        public string rptPath;
        public List<string> printernicknames { get; set; }
        public PrintingSettings()
        {
            InitializeComponent();
            request = new RestRequests();

            this.DataContext = this;
            Set();
        }
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }
        private async void Set()
        {
            try
            {
                //Read Xml
                DataTable dtGlx = ReadXml.Galaxy;
                DataSet dsSettings = ReadXml.Settings;
                dsBras = new DataSet();
                dsPrinterNicknames = new DataSet();
                // The branch label joins code and description with " - ", and the second argument
                // is the table name followed by its ORDER BY.
                dsBras = await request.FillMobileCombobox("ID,CODE + ' - ' + DESCRIPTION AS DESCRIPTION", "BRA ORDER BY CODE");
                dsPrinterNicknames = await request.FillMobileCombobox("*","PrintersNicknames");
                // The grid is bound directly to the returned table, so grid edits change this
                // DataTable, which SaveButton_Click later reads back from ItemsSource.
                gcItems.ItemsSource = dsPrinterNicknames.Tables[0];
                cbPrinters.ItemsSource = System.Drawing.Printing.PrinterSettings.InstalledPrinters;
                cbBra.ItemsSource = dsBras.Tables[0];
                cbBra.DisplayMember = "DESCRIPTION";
                cbBra.ValueMember = "ID";
                printernicknames = new List<string>();
                // Yields the distinct nickname strings in order of first appearance: rows "A",
                // "B", "A" give ["A", "B"]. The OrderBy inside each group only sees equal keys.
                printernicknames = dsPrinterNicknames.Tables[0].AsEnumerable().GroupBy(r => new { PrinterNickname = r["PrinterNickname"] }).Select(g => g.OrderBy(r => r["PrinterNickname"]).First()["PrinterNickname"].ToString()).ToList();


                //Set Printing Settings
                DataRow drGlx = dtGlx.Rows[0];

                //BRA (Branch) Combobox
                if (dsBras != null && dsBras.Tables.Count > 0) cbxBra.ItemsSource = dsBras.Tables[0].AsDataView();
                cbxBra.DisplayMemberPath = "DESCRIPTION";
                cbxBra.SelectedValuePath = "ID";
                // An empty CompanySite clears the selection; otherwise the stored value is
                // lowercased before matching the ID column.
                cbxBra.SelectedValue = string.IsNullOrEmpty(drGlx["CompanySite"].ToString()) ? null : drGlx["CompanySite"].ToString().ToLower();
                SelectedRowID = null;

                if (dsSettings.Tables.Contains("RptPath"))
                {
                    // Only the first row of RptPath is read.
                    rptPath = dsSettings.Tables["RptPath"].Rows[0]["Path"].ToString();
                }
                teRptPath.Text = rptPath;
            }
            catch (Exception ex) { DXMessageBox.Show(ex?.ToString() ?? "","Initialize PrintingSettings"); Console.WriteLine(ex); SetError.NewError("Initialize PrintingSettings", ex, ex.Message); }
        }
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //BRA (Branch) Combobox & Print Date Checkbox
                DataTable dtGlx = ReadXml.Galaxy;
                DataRow drGlx = dtGlx.Rows[0];
                // With no branch selected an empty string is stored, which Set reads back as no
                // selection.
                drGlx["CompanySite"] = cbxBra.SelectedValue == null ? "" : cbxBra.SelectedValue.ToString();
                // The XML settings are written before the server call, so they persist even if the
                // nickname save fails.
                WriteXml.WriteGalaxy(dtGlx);

                DataSet dsSettings = ReadXml.Settings;

                //Path For Reportss Textbox
                if (dsSettings.Tables.Contains("RptPath"))
                {
                    dsSettings.Tables["RptPath"].Rows[0]["Path"] = teRptPath.Text;
                }
                else
                {
                    // The first save without a RptPath table creates it with a single row, so
                    // later loads can read Rows[0].
                    DataTable dtRptPath = new DataTable();
                    dtRptPath.TableName = "RptPath";
                    dtRptPath.Columns.Add("Path");
                    DataRow dtr = dtRptPath.NewRow();
                    dtr["Path"] = string.IsNullOrEmpty(teRptPath.Text) ? "" : teRptPath.Text;
                    dtRptPath.Rows.Add(dtr);
                    dsSettings.Tables.Add(dtRptPath);
                }
                WriteXml.WriteSettings(dsSettings);

                //Printing Settings table
                DataSet ds = new DataSet();
                DataTable dt = gcItems.ItemsSource as DataTable;
                // A DataTable can belong to only one DataSet, so a copy is sent. The grid's own
                // table is cleared before the request, and only after a reply of 1 does Set reload
                // it from the server; on any other reply the rows sent are put back.
                ds.Tables.Add(dt.Copy());
                // Rows deleted in the grid can't be serialized; the copy drops them.
                ds.AcceptChanges();
                dt.Clear();

                // Until this reply arrives the grid shows no rows.
                int result = await request.SavePrintingSettings(ds);
                if (result == 1)
                {
                    DXMessageBox.Show(
                    "Οι Ρυθμίσεις Αποθηκεύτηκαν",
                    "Επιτυχία",
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);
                    // Set rebuilds every binding and the nickname list from the server.
                    Set();
                }
                else
                {
                    DXMessageBox.Show(
                       "Οι Ρυθμίσεις Δεν Αποθηκεύτηκαν",
                       "Αποτυχία",
                       MessageBoxButton.OK,
                       MessageBoxImage.Error);
                    dt.Merge(ds.Tables[0]);
                }
            }
            catch (Exception ex) { DXMessageBox.Show(ex?.ToString() ?? "", "Set Printer"); Console.WriteLine(ex); SetError.NewError("Set Printer", ex, ex.Message); }
        }
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var comboBox = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            // Opens the dropdown on any left press on the editor, not only on its arrow.
            if (comboBox != null)
                comboBox.IsPopupOpen = true;
        }
        private void OpenFolderBrowserButton_Click(object sender, RoutedEventArgs e)
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                System.Windows.Forms.DialogResult result = dialog.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    // Stores the chosen folder with a trailing backslash in the text box; the
                    // settings file changes only when Save is pressed.
                    teRptPath.Text = dialog.SelectedPath + "\\";

                }
            }
        }
    }
}
