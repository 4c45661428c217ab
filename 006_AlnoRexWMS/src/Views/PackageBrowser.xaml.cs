/*
 * A WPF control that lists packaging work for a chosen browser view and acts on the selected grid
 * rows. Set runs from the constructor and fills the view, report-file and printer combos, then
 * restores the last report form and printer from user settings. Search takes the current view and
 * user name, fills gcItems from the server and may apply a saved grid layout. From the selection a
 * user can open or merge rows into a packaging tab, skip a single order, or print or preview a
 * Crystal report for rows whose TABLEID is PkgDOC. Print and preview save the chosen form, and
 * print also saves the printer, so the next Set starts with them selected.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Properties;
using AlnoRexWMS.Settings;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using crForm = CrystalDecisions.Windows.Forms;


namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for PackageBrowser.xaml
    /// </summary>
    public partial class PackageBrowser : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// REST client shared by every server call in this control: view and printer lists, search,
        /// open, skip and printer lookup.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Result of the last Search: table 0 feeds the grid, and an optional table 1 holds a saved
        /// grid layout in its Layout column.
        /// </summary>
        System.Data.DataSet dsInvoices;
        /// <summary>
        /// Host window that supplies the current user, the Tabs collection and tbcMain for opening
        /// packaging tabs.
        /// </summary>
        public MainWindow parentWindow;
        string Code;
        string Type;
        /// <summary>
        /// Printers for the company site; their ID values become cbPrinters.EditValue, which Print
        /// later uses to look up the real printer name.
        /// </summary>
        System.Data.DataSet dsPrinters;
        /// <summary>
        /// Bare file names from the Packaging report folder; Print and Preview join them back onto
        /// that same folder.
        /// </summary>
        List<string> forms;
        /// <summary>
        /// Starts as an empty DataSet so it is not null before Set replaces it with the server
        /// result.
        /// </summary>
        System.Data.DataSet dsViews;

        #region parameters
        private System.Data.DataRowView _row;

        public virtual System.Data.DataRowView Row
        {
            get { return this._row; }
            set { this._row = value; }
        }
        /// <summary>
        /// Filter values; the constructor sets each one to an empty string, and the request in
        /// Search sends only the view ID and user name.
        /// </summary>
        public string DotIDs { get; set; }
        public string CusName { get; set; }
        public string CusCode { get; set; }
        public string SupName { get; set; }
        public string SupCode { get; set; }
        public string DateFrom { get; set; }
        public string DateTo { get; set; }
        public string WarIDs { get; set; }
        public string War2IDs { get; set; }
        #endregion

        /// <summary>
        /// InitializeComponent must run before Set because Set writes straight to the combos and
        /// the grid. Set is async void, so the constructor returns before any server data arrives.
        /// </summary>
        public PackageBrowser(string Code, MainWindow parentWindow,string Type)
        {
            this.Code = Code;
            this.parentWindow = parentWindow;
            this.Type = Type;
            request = new RestRequests();
            dsViews = new System.Data.DataSet();
            this.DotIDs = string.Empty;
            this.CusName = string.Empty;
            this.CusCode = string.Empty;
            this.SupName = string.Empty;
            this.SupCode = string.Empty;
            this.DateFrom = string.Empty;
            this.DateTo = string.Empty;
            this.WarIDs = string.Empty;
            this.War2IDs = string.Empty;
            this.InitializeComponent();
            Set();
        }

        /// <summary>
        /// Loads the views, report files and printers, then restores earlier choices. Any exception
        /// stops the remaining steps and is logged and shown.
        /// </summary>
        public async void Set()
        {
            try
            {
               
                // The users organ and admin see every active Packaging view. Other users see only
                // views linked to them by an active BRWToUser row.
                if (parentWindow.currentUser.Username == "organ" || parentWindow.currentUser.Username == "admin")
                {
                    dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid where brw.active=1 and brm.module='Packaging'");
                }
                else
                {
                    // Single quotes are doubled so a name stays inside the SQL literal, e.g.
                    // O'Neil becomes O''Neil. A null user name becomes an empty string.
                    dsViews = await request.FillMobileCombobox("Brw.ID as ID,Brw.Notes as Description", "brw inner join brm on brm.id=brmid inner join BRWToUser a on a.BRWID=brw.id where brw.active=1 and brm.module='Packaging' and a.active=1 and a.username='" + (parentWindow.currentUser.Username ?? "").Replace("'", "''") + "'");
                }
                
                // When the view request returns null, the report list and view selection are
                // skipped, but the printer list below still loads.
                if (dsViews != null)
                {
                    forms = new List<string>();
                    cbViews.ItemsSource = dsViews.Tables[0];
                    cbViews.ValueMember = "ID";
                    cbViews.DisplayMember = "Description";


                    // RptPath is joined to the folder name as plain text, so it must end with a
                    // separator. If the folder is missing, GetFiles throws and the catch block
                    // handles it.
                    string[] filePaths = Directory.GetFiles(Properties.Settings.Default.RptPath + "Packaging\\");
                    foreach (var file in filePaths)
                        forms.Add(System.IO.Path.GetFileName(file));
                    cbReports.ItemsSource = forms;
                    cbReports.SelectedIndex = 0;
                }
                // The first row of ReadXml.Galaxy gives the CompanySite that limits the printer
                // list to this site.
                System.Data.DataTable dtGlx = ReadXml.Galaxy;
                System.Data.DataRow drGlx = dtGlx.Rows[0];

                dsPrinters = await request.FillMobileCombobox("ID,PrinterNickName as Description", "PrintersNickNames where braid='" + drGlx["CompanySite"].ToString().Replace("'", "''") + "'");
                cbPrinters.ItemsSource = dsPrinters.Tables[0];
                cbPrinters.DisplayMember = "Description";
                cbPrinters.ValueMember = "ID";
                // The grid stays empty until Search runs.
                gcItems.ItemsSource = null;


                // The saved form name overrides the first-file selection made above, as long as a
                // form was saved earlier.
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastPackagingForm))
                    cbReports.EditValue = Properties.Settings.Default.LastPackagingForm;
                if (dsViews != null)
                {
                    if (dsViews.Tables.Count > 0)
                    {
                        if (dsViews.Tables[0].Rows.Count > 0)
                            cbViews.SelectedIndex = 0;

                    }
                }
                // The printer is saved as the text of its ID and parsed back to long here. A value
                // that is not numeric throws FormatException, which the catch block handles.
                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastPackagingPrinter))
                    cbPrinters.EditValue = long.Parse(Properties.Settings.Default.LastPackagingPrinter);
            }
            catch (Exception ex)
            {
                // The error is logged under the tag InitializePackaging and then shown to the
                // user.
                SetError.NewError("InitializePackaging", ex.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }


        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                // Shows the grid view's own print preview, owned by the main window.
                grvRows.ShowPrintPreviewDialog(parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }


        /// <summary>
        /// Runs Search again with the selected view, or with an empty view ID when none is
        /// selected.
        /// </summary>
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Search(cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);
        }
        /// <summary>
        /// Sends the selected rows to the server for a check, opens or merges them into a packaging
        /// document, and shows that document in a tab.
        /// </summary>
        private async void OpenButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (gcItems.SelectedItems.Count > 0)
                {
                    bool okMerge = false;

                    // With more than one row selected, the user must confirm a merge. Answering No
                    // leaves okMerge false, so nothing else happens.
                    if (gcItems.SelectedItems.Count > 1)
                    {
                        MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Έχετε επιλεγμένες παραπάνω από μία γραμμές.Συνέχεια σε ένωση;", "Προσοχή!", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                        if (result == MessageBoxResult.Yes)
                        {
                            okMerge = true;
                        }
                    }
                    if (okMerge|| gcItems.SelectedItems.Count == 1) {
                        // Clone copies only the schema. ImportRow then fills it with the selected
                        // rows, so the server gets just the selection with the grid's columns.
                        System.Data.DataTable dt = ((System.Data.DataTable)gcItems.ItemsSource).Clone();
                        System.Data.DataSet ds = new System.Data.DataSet();
                        ds.Tables.Add(dt);
                        foreach (System.Data.DataRowView row in gcItems.SelectedItems)
                        {

                            System.Data.DataRow dr = row.Row;
                            dt.ImportRow(dr);
                        }
                        bool isvalid = false;
                        // The reply has the form code#text. Code 0 refuses and shows the text.
                        // Code 1 shows the text as a warning and asks Yes/No. Code 2 goes ahead.
                        // Any other code leaves isvalid false with no message.
                        string message = await request.CheckForOpenPackaging(ds, parentWindow.currentUser.FullName);
                        string[] messagesplit = message.Split('#');
                        if (messagesplit[0] == "0")
                        {
                            DevExpress.Xpf.Core.DXMessageBox.Show(messagesplit[1], "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        else if (messagesplit[0] == "1")
                        {
                            MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show(messagesplit[1], "Προσοχή!", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                            if (result == MessageBoxResult.Yes)
                            {
                                isvalid = true;
                            }
                        }
                        else if (messagesplit[0] == "2")
                            isvalid = true;
                        if (isvalid)
                        {
                            // OpenPackaging returns the ID of the packaging document; an empty ID
                            // means it failed.
                            string ID = await request.OpenPackaging(ds, parentWindow.currentUser.FullName);
                            if (!string.IsNullOrEmpty(ID))
                            {
                                object p = this;
                                Type TabType = typeof(Packaging);
                                // A Packaging control is built with the arguments ("Package", ID,
                                // parentWindow, "Pkg", this), so the new tab gets a reference back
                                // to this browser.
                                object instance = Activator.CreateInstance(TabType, "Package", ID, parentWindow, "Pkg", p);
                                TabModel tab = new TabModel("Συσκευασία:" + ID, DevExpress.Utils.DefaultBoolean.True, (System.Windows.Controls.UserControl)instance, "Pkg");
                                var found = false;
                                // Tabs are matched by title. If a tab for this ID is already open,
                                // it is selected and the instance just created is discarded.
                                foreach (var item in parentWindow.Tabs)
                                {
                                    if (item.Title == "Συσκευασία:" + ID)
                                    {
                                        tab = item;
                                        found = true;
                                        break;
                                    }
                                }
                                if (found)
                                {
                                    parentWindow.tbcMain.SelectedItem = tab;
                                }
                                else
                                {
                                    parentWindow.Tabs.Add(tab);
                                    parentWindow.tbcMain.SelectedItem = tab;
                                }
                            }
                            else
                            {
                                DevExpress.Xpf.Core.DXMessageBox.Show("Αποτυχία!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenPackaging", ex.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// Prints the chosen report once for each selected PkgDOC row. The form and printer are
        /// saved after each print.
        /// </summary>
        private async void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbReports.EditValue != null)
                {
                    foreach (System.Data.DataRowView invoiceRow in gcItems.SelectedItems)
                    {
                        System.Data.DataRowView row = invoiceRow;
                        // Rows with any other TABLEID are skipped without a message.
                        if (row["TABLEID"].ToString() == "PkgDOC")
                        {
                            string ID = invoiceRow.Row["ID"].ToString();
                            // The printer's real name is looked up from its ID for each row. With
                            // no printer selected, EditValue is null and the exception goes to the
                            // catch block. If no row matches the ID, Rows[0] throws.
                            System.Data.DataSet dsPrinter = await request.FillMobileCombobox("Printer", "PrintersNickNames where id=" + cbPrinters.EditValue.ToString());
                            string printername = dsPrinter.Tables[0].Rows[0][0].ToString();
                            using (new WaitCursor())
                            {
                                System.Data.DataTable dtGlx = ReadXml.Galaxy;
                                System.Data.DataRow drGlx = dtGlx.Rows[0];
                                DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                                HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                                ReportDocument cryRpt = new ReportDocument();

                                // The report is loaded from the same Packaging folder that Set
                                // listed.
                                cryRpt.Load(Properties.Settings.Default.RptPath + "Packaging\\" + cbReports.EditValue.ToString());

                                System.Data.DataTable dtConG = new System.Data.DataTable();
                                // Database credentials come from the first row of the
                                // MobileConnection table, trimmed.
                                dtConG = ReadXml.Connection.Tables["MobileConnection"];
                                System.Data.DataRow dr = dtConG.Rows[0];
                                cryRpt.SetDatabaseLogon(dr["UserID"].ToString().Trim(), dr["Password"].ToString().Trim());

                                // The report's first parameter receives the document ID of the
                                // row.
                                cryRpt.SetParameterValue(0, ID);

                                // Disk/PDF export options are set on the report, and the output
                                // then goes to the printer through PrintToPrinter.
                                ExportOptions CrExportOptions = cryRpt.ExportOptions;
                                CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                                CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                                CrExportOptions.FormatOptions = CrFormatTypeOptions;

                                cryRpt.PrintOptions.PrinterName = printername;
                                // Prints one collated copy; a start and end page of 0 prints all
                                // pages.
                                cryRpt.PrintToPrinter(1, true, 0, 0);
                                cryRpt.Close();

                                // Saved after every successful print so the next Set selects this
                                // printer and form again.
                                Properties.Settings.Default.LastPackagingPrinter = cbPrinters.EditValue.ToString();
                                Properties.Settings.Default.LastPackagingForm = cbReports.EditValue.ToString();
                                Properties.Settings.Default.Save();
                            }
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                SetError.NewError("PrintError", ex.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Same report setup as PrintButton_Click, but each selected PkgDOC row opens a modal
        /// viewer window. Only the form choice is saved.
        /// </summary>
        private async void BtnPreview_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbReports.EditValue != null)
                {
                    foreach (System.Data.DataRowView invoiceRow in gcItems.SelectedItems)
                    {
                        System.Data.DataRowView row = invoiceRow;
                        if (row["TABLEID"].ToString() == "PkgDOC")
                        {
                            string ID = invoiceRow.Row["ID"].ToString();
                            using (new WaitCursor())
                            {
                                System.Data.DataTable dtGlx = ReadXml.Galaxy;
                                System.Data.DataRow drGlx = dtGlx.Rows[0];
                                DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                                HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                                ReportDocument cryRpt = new ReportDocument();

                                cryRpt.Load(Properties.Settings.Default.RptPath + "Packaging\\" + cbReports.EditValue.ToString());

                                System.Data.DataTable dtConG = new System.Data.DataTable();
                                dtConG = ReadXml.Connection.Tables["MobileConnection"];
                                System.Data.DataRow dr = dtConG.Rows[0];
                                cryRpt.SetDatabaseLogon(dr["UserID"].ToString().Trim(), dr["Password"].ToString().Trim());

                                cryRpt.SetParameterValue(0, ID);

                                ExportOptions CrExportOptions = cryRpt.ExportOptions;
                                CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                                CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                                CrExportOptions.FormatOptions = CrFormatTypeOptions;
                                // The report is rendered to a PDF stream, and the viewer below
                                // shows cryRpt itself.
                                Stream ms = cryRpt.ExportToStream(ExportFormatType.PortableDocFormat);
                                // A WinForms form hosts a CrystalReportViewer. ShowDialog blocks
                                // until it is closed, so with several rows selected the windows
                                // open one after another.
                                using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
                                {
                                    crForm.CrystalReportViewer tempViewer = new crForm.CrystalReportViewer();
                                    tempViewer.ActiveViewIndex = -1;
                                    tempViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                                    tempViewer.Dock = System.Windows.Forms.DockStyle.Fill;
                                    tempViewer.Name = "tempViewer";
                                    tempViewer.SelectionFormula = "";
                                    tempViewer.TabIndex = 0;
                                    tempViewer.ViewTimeSelectionFormula = "";
                                    tempViewer.ReportSource = cryRpt;
                                    tempViewer.ToolPanelView = crForm.ToolPanelViewType.None;
                                    tempViewer.AutoSize = true;
                                    tempViewer.Refresh();
                                    form.Controls.Add(tempViewer);
                                    form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                                    form.AutoSize = true;
                                    form.ShowDialog();
                                }
                                // The report is closed only after the preview window is dismissed,
                                // because the viewer uses cryRpt as its source.
                                cryRpt.Close();
                                Properties.Settings.Default.LastPackagingForm = cbReports.EditValue.ToString();
                                Properties.Settings.Default.Save();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PreviewClick", ex.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }


        /// <summary>
        /// Does the same as RefreshButton_Click.
        /// </summary>
        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search(cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);
        }

        /// <summary>
        /// Loads the packaging rows for a view and user, formats the grid and applies any saved
        /// layout. A null result shows a load error after the wait cursor ends.
        /// </summary>
        public async void Search(string BRWID, string USERNAME)
        {
            try
            {
                using (new WaitCursor())
                {
                    // The grid is cleared before the await so old rows do not stay visible while
                    // the request runs.
                    gcItems.ItemsSource = null;
                    dsInvoices = new System.Data.DataSet();

                    this.DotIDs = this.DotIDs;
                    this.CusName = this.CusName;
                    this.CusCode = this.CusCode;
                    this.SupName = this.SupName;
                    this.SupCode = this.SupCode;
                    this.DateFrom = this.DateFrom;
                    this.DateTo = this.DateTo;
                    this.WarIDs = this.WarIDs;
                    this.War2IDs = this.War2IDs;
                    // The server returns the rows in table 0 and, optionally, a layout row in
                    // table 1.
                    dsInvoices = await request.SearchPackaging(BRWID, USERNAME);
                    if (dsInvoices != null)
                    {

                        gcItems.ItemsSource = dsInvoices.Tables[0];
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            // Any column whose header contains ID is hidden, e.g. ID and TABLEID.
                            // Headers such as PAID are hidden too, because this is a substring
                            // match.
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcItems.Columns[i].Visible = false;
                            string FieldType = gcItems.Columns[i].FieldType.ToString();
                            // DateTime columns show day/month/year with 24-hour time and seconds.
                            if (FieldType == "System.DateTime")
                            {
                                DevExpress.Xpf.Editors.Settings.TextEditSettings textEdit = new DevExpress.Xpf.Editors.Settings.TextEditSettings();
                                textEdit.DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}";

                                DevExpress.Xpf.Grid.GridColumn gridColumn = gcItems.Columns[i];
                                gridColumn.EditSettings = textEdit;
                            }
                        }

                        // Columns are best-fitted first, so a saved layout applied below can then
                        // override their widths.
                        grvRows.BestFitColumns();
                        if (dsInvoices.Tables.Count > 1)
                        {
                            if (dsInvoices.Tables[1].Rows.Count > 0)
                            {

                                // The layout text is written into a memory stream and rewound to
                                // position 0, because RestoreLayoutFromStream reads from the
                                // current position.
                                MemoryStream memStream = new MemoryStream();
                                StreamWriter writer = new StreamWriter(memStream);

                                // write to the writer
                                writer.Write(dsInvoices.Tables[1].Rows[0]["Layout"].ToString());
                                writer.Flush();
                                // move pointer to the beginning of the stream
                                memStream.Position = 0;
                                gcItems.RestoreLayoutFromStream(memStream);

                                // After the layout is restored, focus moves to row 0 and the first
                                // visible column. If no column is visible, this throws and the
                                // catch block handles it.
                                DevExpress.Xpf.Grid.GridColumn firstColumn = grvRows.VisibleColumns[0];
                                gcItems.View.FocusedRowHandle = 0;
                                grvRows.FocusedColumn = firstColumn;
                            }
                        }

                        // The chosen view is stored in settings only after a load succeeds.
                        if (cbViews.EditValue != null)
                        {
                            Properties.Settings.Default.LastPackagingBrowserView = cbViews.EditValue.ToString();
                            Properties.Settings.Default.Save();
                        }
                    }
                }
                if (dsInvoices == null)
                {
                    MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeInvoices", ex.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Marks a single selected order as skipped for packaging, after the user confirms.
        /// </summary>
        private async void SkipButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // More than one selected row is refused with a message. No selection does nothing.
                if (gcItems.SelectedItems.Count > 1)
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show("Επιλέξτε μία παραγγελία μόνο για παράβλεψη!", "Πολλές παραγγελίες!", MessageBoxButton.OK, MessageBoxImage.Hand);

                }
                else
                    if (gcItems.SelectedItems.Count > 0)
                {
                    var row = gcItems.SelectedItem as System.Data.DataRowView;
                    string ID = row.Row["ID"].ToString();
                    MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show("Είστε σίγουρος ότι θέλετε να παραλείψετε αυτή την παραγγελία από την συσκευασία;", "Προσοχή!", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                    if (result == MessageBoxResult.Yes)
                    {
                        // The server replies OK on success, and Search then reloads the list. Any
                        // other reply is shown as the failure text.
                        string message = await request.SkipPackageInvoice(ID, parentWindow.currentUser.FullName);
                        if (message == "OK")
                        {
                            DevExpress.Xpf.Core.DXMessageBox.Show("H παραγγελία παραλείφθηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            Search(cbViews.EditValue == null ? "" : cbViews.EditValue.ToString(), parentWindow.currentUser.Username);
                        }
                        else
                            DevExpress.Xpf.Core.DXMessageBox.Show(message, "H παραγγελία δεν παραλείφθηκε", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }

                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SkipPackage", ex.ToString() ?? "", ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Opens the combo's drop-down as soon as it is clicked, instead of waiting for the arrow.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DevExpress.Xpf.Editors.ComboBoxEdit comboBoxEdit = sender as DevExpress.Xpf.Editors.ComboBoxEdit;

            if (comboBoxEdit != null)
                comboBoxEdit.IsPopupOpen = true;
        }

        /// <summary>
        /// Disables Skip for PkgDOC rows and enables it for all other rows.
        /// </summary>
        private void GcItems_SelectedItemChanged(object sender, DevExpress.Xpf.Grid.SelectedItemChangedEventArgs e)
        {
            try
            {
                System.Data.DataRowView row = gcItems.SelectedItem as System.Data.DataRowView;
                // When the selection is cleared, row is null. The exception is only written to the
                // console, and the button keeps its previous state.
                string tableid = row.Row["TABLEID"].ToString();
                if (tableid == "PkgDOC")
                {

                    btnSkip.IsEnabled = false;
                }
                else
                {

                    btnSkip.IsEnabled = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message + "-" + ex.ToString());
            }
        }
    }
}
