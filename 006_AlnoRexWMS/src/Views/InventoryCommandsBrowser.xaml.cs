/*
 * Lists inventory commands in a grid and lets the user open one in a tab, create a new one, or
 * print or preview a report for each selected row. Construction fills the report combo from the
 * report files in the InventoryCommands folder under RptPath. It fills the printer combo from a
 * remote query filtered by site, then restores the last report and printer from user settings.
 * Search builds a FROM/WHERE string from the date filter, loads rows through the shared
 * RestRequests client, hides ID columns and formats dates. Print and preview load the chosen
 * report per row with the row ID as its first parameter and save the choices back to settings.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using DevExpress.Xpf.Core;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Properties;
using AlnoRexWMS.Settings;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexWMS.Views
{
    public partial class InventoryCommandsBrowser : UserControl
    {
        /// <summary>
        /// Shared query client used by Set, Search and PrintButton_Click for every data fetch.
        /// </summary>
        private RestRequests request;
        /// <summary>
        /// Replaced on each Search; its first table is the grid's item source.
        /// </summary>
        private System.Data.DataSet dsBrowser = new System.Data.DataSet();
        /// <summary>
        /// Owns the tab collection where command tabs are added, and owns the grid's print preview
        /// dialog.
        /// </summary>
        private readonly MainWindow parentWindow;
        private readonly string Code;
        private readonly string Type;
        /// <summary>
        /// First table holds ID and Description columns; ID is the printer combo's value, later
        /// used to look up the real printer name.
        /// </summary>
        private System.Data.DataSet dsPrinters = new System.Data.DataSet();
        /// <summary>
        /// Holds bare file names, so every report load rebuilds the full path by prefixing RptPath
        /// and the folder.
        /// </summary>
        private List<string> forms;

        /// <summary>
        /// The client is created before Set runs. Set is async void, so it runs synchronously up to
        /// its first await: the report list is filled before the constructor returns, while
        /// printers arrive later.
        /// </summary>
        public InventoryCommandsBrowser(string Code, MainWindow parentWindow, string Type)
        {
            this.Code = Code;
            this.parentWindow = parentWindow;
            this.Type = Type;
            this.request = new RestRequests();
            this.InitializeComponent();
            this.Set();
        }

        public async void Set()
        {
            try
            {
                using (WaitCursor waitCursor = new WaitCursor())
                {
                    forms = new List<string>();
                    // RptPath is joined by plain concatenation, so it must end with a path
                    // separator; a missing folder makes GetFiles throw, which the catch below
                    // reports.
                    string[] filePaths = Directory.GetFiles(Properties.Settings.Default.RptPath + "InventoryCommands\\");
                    foreach (string file in filePaths)
                        forms.Add(System.IO.Path.GetFileName(file));
                    cbReports.ItemsSource = forms;
                    cbReports.SelectedIndex = 0;
                    // The first Galaxy row supplies the company site that limits which printers
                    // are offered; an empty table throws here.
                    System.Data.DataTable dtGlx = ReadXml.Galaxy;
                    System.Data.DataRow drGlx = dtGlx.Rows[0];
                    // Single quotes are doubled so a site such as A'B becomes the valid literal
                    // 'A''B' inside the WHERE text.
                    dsPrinters = await request.FillMobileCombobox("ID,PrinterNickName as Description", "PrintersNickNames where braid='" + drGlx["CompanySite"].ToString().Replace("'", "''") + "'");
                    cbPrinters.ItemsSource = dsPrinters.Tables[0];
                    cbPrinters.DisplayMember = "Description";
                    cbPrinters.ValueMember = "ID";
                    // Both restores read values saved by the print or preview handlers, so the
                    // previous choice reappears on the next open.
                    if (!string.IsNullOrEmpty(Properties.Settings.Default.LastInventoryCommandBrowserForm)) cbReports.EditValue = Properties.Settings.Default.LastInventoryCommandBrowserForm;
                    // The printer was saved with ToString of its EditValue and is parsed back to a
                    // long here; a non-numeric saved value throws FormatException and lands in the
                    // catch.
                    if (!string.IsNullOrEmpty(Properties.Settings.Default.LastInventoryCommandBrowserPrinter)) cbPrinters.EditValue = long.Parse(Properties.Settings.Default.LastInventoryCommandBrowserPrinter);
                }
            }
            catch (Exception ex)
            {
                // Every handler in this view follows the same pattern: log the full exception text
                // through SetError under a handler-specific key, then show only the message.
                SetError.NewError("InitializeInventoryCommandsBrowser", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            this.Search();
        }

        /// <summary>
        /// Does nothing when no report is chosen; otherwise each selected row is printed
        /// separately, with its own printer lookup and report load.
        /// </summary>
        private async void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbReports.EditValue != null)
                {
                    foreach (DataRowView inventoryrow in gcItems.SelectedItems)
                    {
                        string ID = inventoryrow.Row["ID"].ToString();
                        // The printer name is fetched by ID for every row; with no printer chosen,
                        // EditValue is null and this throws, so rows already printed stay printed
                        // and the rest are skipped.
                        System.Data.DataSet dsprintername = (await request.FillMobileCombobox("Printer", "PrintersNickNames where id=" + cbPrinters.EditValue.ToString()));
                        // The first column of the first row is taken as the printer name; an empty
                        // result throws.
                        string printername = dsprintername.Tables[0].Rows[0][0].ToString();
                        using (WaitCursor waitCursor = new WaitCursor())
                        {
                            System.Data.DataTable dtGlx = ReadXml.Galaxy;
                            System.Data.DataRow drGlx = dtGlx.Rows[0];
                            DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                            HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                            ReportDocument cryRpt = new ReportDocument();
                            cryRpt.Load(Properties.Settings.Default.RptPath + "InventoryCommands\\" + cbReports.EditValue.ToString());
                            System.Data.DataTable dtConG = new System.Data.DataTable();
                            dtConG = ReadXml.Connection.Tables["MobileConnection"];
                            System.Data.DataRow row = dtConG.Rows[0];
                            // Credentials come from the first MobileConnection row, trimmed of
                            // padding before logon.
                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                            // Parameter index 0 receives the command's ID as a string, so every
                            // report in the folder must take that value as its first parameter.
                            cryRpt.SetParameterValue(0, ID);//Παράμετρος
                            ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            CrExportOptions.ExportDestinationType = ExportDestinationType.Disk;
                            CrExportOptions.ExportFormatType = ExportFormatType.HTML40;
                            CrExportOptions.FormatOptions = CrFormatTypeOptions;
                            cryRpt.PrintOptions.PrinterName = printername;
                            // One copy, collated, with start and end page 0, which prints all
                            // pages.
                            cryRpt.PrintToPrinter(1, true, 0, 0);
                            // Closing releases the loaded report before the next row loads a fresh
                            // one.
                            cryRpt.Close();
                            // Settings are saved after each successful print, so a failure on a
                            // later row still keeps the last working choice.
                            Properties.Settings.Default.LastInventoryCommandBrowserPrinter = cbPrinters.EditValue.ToString();
                            Properties.Settings.Default.LastInventoryCommandBrowserForm = cbReports.EditValue.ToString();
                            Properties.Settings.Default.Save();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PrintError", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Uses the same load, logon and parameter steps as printing, but needs no printer and
        /// shows one modal preview per selected row, each opening only after the previous one is
        /// closed.
        /// </summary>
        private async void BtnPreview_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbReports.EditValue != null)
                {
                    foreach (DataRowView inventoryrow in gcItems.SelectedItems)
                    {
                        string ID = inventoryrow.Row["ID"].ToString();
                        using (WaitCursor waitCursor = new WaitCursor())
                        {
                            System.Data.DataTable dtGlx = ReadXml.Galaxy;
                            System.Data.DataRow drGlx = dtGlx.Rows[0];
                            DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                            HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                            ReportDocument cryRpt = new ReportDocument();
                            cryRpt.Load(Properties.Settings.Default.RptPath + "InventoryCommands\\" + cbReports.EditValue.ToString());
                            System.Data.DataTable dtConG = new System.Data.DataTable();
                            dtConG = ReadXml.Connection.Tables["MobileConnection"];
                            System.Data.DataRow row = dtConG.Rows[0];
                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                            cryRpt.SetParameterValue(0, ID);//Παράμετρος
                            ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            CrExportOptions.ExportDestinationType = ExportDestinationType.Disk;
                            CrExportOptions.ExportFormatType = ExportFormatType.HTML40;
                            CrExportOptions.FormatOptions = CrFormatTypeOptions;
                            var ms = cryRpt.ExportToStream(ExportFormatType.HTML40);
                            // A WinForms form is hosted from WPF; ShowDialog blocks until the user
                            // closes it, and the using block then disposes the form and its
                            // viewer.
                            using (var form = new System.Windows.Forms.Form())
                            {
                                var tempViewer = new CrystalDecisions.Windows.Forms.CrystalReportViewer
                                {
                                    Dock = System.Windows.Forms.DockStyle.Fill
                                };
                                tempViewer.ActiveViewIndex = -1;
                                tempViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                                tempViewer.Dock = System.Windows.Forms.DockStyle.Fill;
                                tempViewer.Name = "tempViewer";
                                tempViewer.SelectionFormula = "";
                                tempViewer.TabIndex = 0;
                                tempViewer.ViewTimeSelectionFormula = "";
                                // The viewer renders the already loaded document, so the logon and
                                // ID parameter set above apply to the preview.
                                tempViewer.ReportSource = cryRpt;
                                tempViewer.AutoSize = true;
                                tempViewer.Refresh();
                                form.Controls.Add(tempViewer);
                                form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                                form.AutoSize = true;
                                form.ShowDialog();
                            }
                            // Closed only after the dialog returns, because the viewer reads the
                            // document while it is open.
                            cryRpt.Close();
                            // Only the report choice is remembered here; the saved printer is left
                            // untouched.
                            Properties.Settings.Default.LastInventoryCommandBrowserForm = cbReports.EditValue.ToString();
                            Properties.Settings.Default.Save();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PreviewClick", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Opening the popup on mouse down lets a click anywhere on the combo, including its text
        /// area, show the list; senders that are not ComboBoxEdit are ignored.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is DevExpress.Xpf.Editors.ComboBoxEdit comboBoxEdit)
                comboBoxEdit.IsPopupOpen = true;
        }

        /// <summary>
        /// Always adds a new tab, unlike the double-click handler, which reuses an existing one.
        /// The editor is built by reflection from the arguments (parentWindow, this), and a
        /// constructor mismatch throws into the catch.
        /// </summary>
        private void NewButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var content = Activator.CreateInstance(typeof(InventoryCommand), this.parentWindow, this);
                string Title = "Νέα Εντολή Απογραφής";
                TabModel tabModel = new TabModel(Title, DevExpress.Utils.DefaultBoolean.True, content as UserControl, "1");
                parentWindow.Tabs.Add(tabModel);
                parentWindow.tbcMain.SelectedItem = tabModel;
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenInventoryCommand", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Shows the grid's own print preview, owned by the main window.
                this.grvRows.ShowPrintPreviewDialog((Window)this.parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void ClearFilter_Click(object sender, RoutedEventArgs e)
        {
            // Emptying the date makes Search omit the WHERE clause and reload every command.
            teDateFrom.Text = string.Empty;
            this.Search();
        }

        private void searchClick(object sender, RoutedEventArgs e)
        {
            this.Search();
        }

        /// <summary>
        /// Opens the double-clicked command in a tab, keyed by its title; with no selected row,
        /// inventoryrow is null and the exception is reported.
        /// </summary>
        private void grvRows_MouseDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
        {
            try
            {
                DataRowView inventoryrow = gcItems.SelectedItem as DataRowView;
                string ID = inventoryrow.Row["ID"].ToString();
                // This overload passes a fixed name, the ID, the main window, a fixed "1" and this
                // browser, so the editor opens an existing command.
                var content = Activator.CreateInstance(typeof(InventoryCommand), "InventoryCommand", ID, this.parentWindow, "1", this);
                TabModel tabModel = new TabModel("Εντολή Απογραφής:" + ID, DevExpress.Utils.DefaultBoolean.True, content as UserControl, "1");
                bool exist = false;
                // Titles serve as tab keys: a tab whose title exactly matches this ID is selected
                // instead of adding a duplicate.
                foreach (TabModel other in parentWindow.Tabs)
                {
                    if (other.Title == ("Εντολή Απογραφής:" + ID))
                    {
                        tabModel = other;
                        exist = true;
                        break;
                    }
                }
                if (exist)
                {
                    parentWindow.tbcMain.SelectedItem = tabModel;
                }
                else
                {
                    parentWindow.Tabs.Add(tabModel);
                    parentWindow.tbcMain.SelectedItem = tabModel;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenInventoryCommandDetailsBrowser", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Reloads the grid from the server using the current date filter; ClearFilter, Refresh and
        /// the search button all call this.
        /// </summary>
        public async void Search()
        {
            try
            {
                // The inner join keeps only commands whose warehouse id matches a row in war, and
                // supplies the warehouse code and notes.
                string from = "InvCom inner join war on war.id=invcom.warid ";
                // The date text is sent as a string literal and compared by the server; quotes are
                // doubled as in Set.
                if (!string.IsNullOrEmpty(teDateFrom.Text)) from = from + " where startdate>='" + teDateFrom.Text.Replace("'", "''") + "' ";
                // Newest commands first, by descending ID.
                from += " order by InvCom.ID desc";
                // InvCom.ID is selected twice: as raw ID, which the print, preview and
                // double-click handlers read by that name, and as a visible numbered column.
                dsBrowser = await request.FillMobileCombobox("InvCom.ID," +
                "InvCom.ID as 'A/A'," +
                "StartDate as 'Ημερομηνία Έναρξης'," +
                "EndDate as 'Ημερομηνία Λήξης'," +
                "InvCom.Code as Kωδικός," +
                "InvCom.Description as Περιγραφή," +
                "Null_Bal as 'Μηδ.Υπολοίπων'," +
                "Null_Shelf_Bal as 'Μηδ.Υπολοίπων Ραφιού'," +
                "war.Code+ ' - ' + war.Notes as Αποθήκη",from);
                // On a null result the grid keeps its previous rows and only a message is shown.
                if (dsBrowser == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    gcItems.ItemsSource = dsBrowser.Tables[0];
                    for (int i = 0; i < gcItems.Columns.Count; i++)
                    {
                        // Any caption containing "ID" is hidden; this hides the raw ID column
                        // while its 'A/A' copy stays visible.
                        if ((gcItems.Columns[i].HeaderCaption).ToString().Contains("ID"))
                        {
                            gcItems.Columns[i].Visible = false;
                        }
                        gcItems.Columns[i].HorizontalHeaderContentAlignment = System.Windows.HorizontalAlignment.Center;
                        var FieldType = gcItems.Columns[i].FieldType.ToString();
                        // Matching the full type name catches DateTime columns, which then show
                        // day/month/year with 24-hour time.
                        if (FieldType == "System.DateTime")
                        {
                            gcItems.Columns[i].EditSettings = new DevExpress.Xpf.Editors.Settings.TextEditSettings() { DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}" };
                        }
                    }
                    // Widths are fitted after hiding and formatting, so hidden columns and date
                    // text are taken into account.
                    grvRows.BestFitColumns();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SearchInventoryCommandsBrowser", ex.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

    }
}
