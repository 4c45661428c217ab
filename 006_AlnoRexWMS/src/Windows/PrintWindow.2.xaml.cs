/*
 * Shows a print dialog for Crystal Reports files kept in one subfolder of the configured report
 * path. The user picks a printer and a form, then either prints the form on that printer or
 * previews it. Set runs from the constructor. It fills the printer combo from a remote query and
 * the form combo from the folder's files, then restores the printer and form last saved for the
 * Invoices, Labels or Shelves folder. Changing the form (except for Invoices) reads the report's
 * main-report parameters into listParameters, which print and preview read back; PickValue lets
 * the parameter browser fill one of them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.ComponentModel;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;
using System.Globalization;
using DevExpress.Xpf.Core;

using AlnoRexWMS.Models;

namespace AlnoRexWMS.Windows
{

    public partial class PrintWindow : ThemedWindow
    {

        #region Variables
        /// <summary>
        /// File names, without directory, of every file found in the report folder; no extension
        /// filter is applied, and the list is bound to cbForm.
        /// </summary>
        private List<string> forms;

        /// <summary>
        /// One request helper shared by the printer list, the printer-name lookup and the parameter
        /// service call.
        /// </summary>
        private Functions.RestRequests request;
        /// <summary>
        /// Result of the "Parameters" service call, refreshed on each non-Invoices form selection;
        /// its first table is searched by CODE to flag browsable parameters and to open the browser
        /// with that row's TABLE and VALUE columns. Null until a selection has loaded it.
        /// </summary>
        private DataSet parameters;
        /// <summary>
        /// Counter bumped on every form selection. A handler that resumes after its await with an
        /// older number returns without touching listParameters. For example, if selections 1 and 2
        /// start and the first service call ends last, its 1 no longer equals 2 and its result is
        /// dropped.
        /// </summary>
        private int formSelectionVersion;
        /// <summary>
        /// Value passed as report parameter index 0 whenever listParameters is null or empty, which
        /// is always the case for Invoices.
        /// </summary>
        public string parameter { get; set; }
        /// <summary>
        /// Subfolder under RptPath. It also chooses which saved printer/form pair is restored and
        /// stored; any name other than the three handled ones saves nothing.
        /// </summary>
        public string folder { get; set; }
        #endregion

        #region ReportModel

        /// <summary>
        /// One row per report parameter, bound to listbox. Only Value raises PropertyChanged, so a
        /// value picked after the list is shown reaches the UI, while the other properties are
        /// fixed when the row is built.
        /// </summary>
        public class ReportModel : INotifyPropertyChanged
        {
            public string Name { get; set; }
            public string Title { get; set; }
            public string MaskType { get; set; }
            public string Mask { get; set; }
            /// <summary>
            /// Backing store for Value; assigning it directly raises no change notification.
            /// </summary>
            public string _Value { get; set; }
            public string Value
            {
                get { return _Value; }
                set
                {
                    _Value = value;
                    OnPropertyChanged("Value");
                }
            }
            /// <summary>
            /// False only for date parameters; every other kind, including DateTime, is flagged as
            /// text.
            /// </summary>
            public bool isText { get; set; }
            /// <summary>
            /// True when the service's Parameters table has a CODE equal, ignoring case, to this
            /// parameter's name.
            /// </summary>
            public bool hasBrowser { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Raises the event only when a handler is attached.
            /// </summary>
            protected void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion

        /// <summary>
        /// Replaced by a new collection on each form selection and null before the first one; print
        /// and preview choose between named parameters and the single fallback value by whether it
        /// holds any rows.
        /// </summary>
        public ObservableCollection<ReportModel> listParameters { get; set; }

        /// <summary>
        /// InitializeComponent must run before Set, which writes to cbPrinter and cbForm. Set is
        /// async void and not awaited, so the constructor returns before the printer list arrives.
        /// </summary>
        public PrintWindow(string folder, string parameter)
        {
            this.parameter = parameter;
            this.folder = folder;
            request = new Functions.RestRequests();
            InitializeComponent();
            Set();
        }

        private async void Set()
        {
            try
            {
                // Row 0 of these settings supplies both the site used to filter printers and the
                // default printer name.
                DataTable backofficeSettings = Settings.ReadXml.Galaxy;
                DataSet dsPrinters = new DataSet();

                // Single quotes in the site value are doubled so the value stays inside the SQL
                // string literal. The combo shows the nickname and keeps the ID as its value.
                dsPrinters = await request.FillMobileCombobox("ID,PrinterNickName as Description",
                            "PrintersNickNames where braid='" + backofficeSettings.Rows[0]["CompanySite"].ToString().Replace("'", "''") + "'");

                cbPrinter.ItemsSource = dsPrinters.Tables[0];
                cbPrinter.DisplayMember = "Description";
                cbPrinter.ValueMember = "ID";
                // Default selection is the configured PrinterName string, or null when empty; a
                // saved per-folder printer ID below replaces it.
                cbPrinter.EditValue = !String.IsNullOrEmpty(backofficeSettings.Rows[0]["PrinterName"].ToString()) ? backofficeSettings.Rows[0]["PrinterName"].ToString() : null;

                forms = new List<string>();

                // Paths are joined by concatenation, so RptPath must end with a separator; a
                // missing folder throws and ends Set in the catch below.
                string[] filePaths = Directory.GetFiles(Properties.Settings.Default.RptPath + folder + "\\");

                foreach (var file in filePaths)
                    forms.Add(Path.GetFileName(file));

                cbForm.ItemsSource = forms;
                // Starts on the first file; a saved form for the folder, applied below, overrides
                // it.
                cbForm.SelectedIndex = 0;

                // Saved printers are stored as ID text and parsed back to long to match the
                // combo's ID values; a non-numeric saved value throws FormatException, which skips
                // the rest of this switch. Invoices also shrinks the window to 180 high and
                // centres lgFirst, since that folder never shows a parameter list.
                switch (folder)
                {
                    case "Invoices":
                        if (!String.IsNullOrEmpty(Properties.Settings.Default.LastInvoicePrinter))
                            cbPrinter.EditValue = long.Parse(Properties.Settings.Default.LastInvoicePrinter);
                        if (!String.IsNullOrEmpty(Properties.Settings.Default.LastInvoiceForm))
                            cbForm.EditValue = Properties.Settings.Default.LastInvoiceForm;
                        Height = 180;
                        lgFirst.VerticalAlignment = VerticalAlignment.Center;
                        break;
                    case "Labels":
                        if (!String.IsNullOrEmpty(Properties.Settings.Default.LastLabelPrinter))
                            cbPrinter.EditValue = long.Parse(Properties.Settings.Default.LastLabelPrinter);
                        if (!String.IsNullOrEmpty(Properties.Settings.Default.LastLabelForm))
                            cbForm.EditValue = Properties.Settings.Default.LastLabelForm;
                        break;
                    case "Shelves":
                        if (!String.IsNullOrEmpty(Properties.Settings.Default.LastShelvesPrinter))
                            cbPrinter.EditValue = long.Parse(Properties.Settings.Default.LastShelvesPrinter);
                        if (!String.IsNullOrEmpty(Properties.Settings.Default.LastShelvesForm))
                            cbForm.EditValue = Properties.Settings.Default.LastShelvesForm;
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any failure above stops Set at that point, leaving controls already filled with
                // their values.
                MessageBoxResult result = DXMessageBox.Show(ex.Message, "Σφάλμα", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
        /// <summary>
        /// Opens the combo's popup on a single left click anywhere on the editor.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var comboBox = sender as DevExpress.Xpf.Editors.ComboBoxEdit;

            if (comboBox != null)
                comboBox.IsPopupOpen = true;
        }

        /// <summary>
        /// Does nothing, and leaves the window open, unless both a form and a printer are chosen.
        /// The printer ID is parsed as long before it is placed in the query. The first cell of the
        /// first row is the device name; an unknown ID yields no row and throws into the catch.
        /// </summary>
        private async void BtnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (new WaitCursor())
                {
                    if (cbForm.EditValue != null && cbPrinter.EditValue != null)
                    {

                        string printername = (await
                            request.FillMobileCombobox("Printer", "PrintersNickNames where id=" + long.Parse(cbPrinter.EditValue.ToString())))
                            .Tables[0].Rows[0][0].ToString();


                        DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                        HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();

                        DataTable dtConG = new DataTable();
                        // Database logon comes from row 0 of the MobileConnection table, with
                        // surrounding spaces trimmed from user and password.
                        dtConG = Settings.ReadXml.Connection.Tables["MobileConnection"];

                        DataRow row = dtConG.Rows[0];

                        // The report is disposed as soon as printing returns, before the choices
                        // are saved.
                        using (ReportDocument cryRpt = new ReportDocument())
                        {
                        cryRpt.Load(Properties.Settings.Default.RptPath + folder + "\\" + cbForm.EditValue.ToString());
                        cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());

                        // Without parameter rows, the constructor's value goes to the report's
                        // first parameter by index.
                        if (listParameters == null || listParameters.Count == 0)
                            cryRpt.SetParameterValue(0, parameter);
                        else
                        {
                            // Every pattern needs a time part after the month/day/four-digit-year
                            // date, so a date typed with no time, or written year-first, matches
                            // none and reaches the report as text.
                            string[] formats = new string[] { "M/d/yyyy h:mm:ss tt", "M/d/yyyy h:mm tt",
                            "MM/dd/yyyy hh:mm:ss", "M/d/yyyy h:mm:ss",
                            "M/d/yyyy hh:mm tt", "M/d/yyyy hh tt",
                            "M/d/yyyy h:mm", "M/d/yyyy h:mm",
                            "MM/dd/yyyy hh:mm", "M/dd/yyyy hh:mm"};
                            // Values are set by each row's parameter name. A value that
                            // matches a month-first en-US pattern is
                            // passed as a DateTime, and any other value is passed as its raw
                            // string.
                            for (int i = 0; i < listParameters.Count; i++)
                            {
                                DateTime output;
                                if (DateTime.TryParseExact(listParameters[i].Value, formats,
                                                               new CultureInfo("en-US"),
                                                               DateTimeStyles.None, out output))
                                {
                                    cryRpt.SetParameterValue(listParameters[i].Name, output);
                                }
                                else
                                {
                                    cryRpt.SetParameterValue(listParameters[i].Name, listParameters[i].Value);
                                }
                            }
                        }

                        ExportOptions CrExportOptions = cryRpt.ExportOptions;

                        CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                        CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                        CrExportOptions.FormatOptions = CrFormatTypeOptions;
                        // Sends one copy, collated, to the device name looked up above.
                        cryRpt.PrintOptions.PrinterName = printername;

                        cryRpt.PrintToPrinter(1, true, 0, 0);
                        }


                        // Saved only after printing succeeds, as the ID text and file name that
                        // Set reads back next time.
                        switch (folder)
                        {
                            case "Invoices":
                                Properties.Settings.Default.LastInvoicePrinter = cbPrinter.EditValue.ToString();
                                Properties.Settings.Default.LastInvoiceForm = cbForm.EditValue.ToString();
                                Properties.Settings.Default.Save();
                                break;
                            case "Labels":
                                Properties.Settings.Default.LastLabelPrinter = cbPrinter.EditValue.ToString();
                                Properties.Settings.Default.LastLabelForm = cbForm.EditValue.ToString();
                                Properties.Settings.Default.Save();
                                break;
                            case "Shelves":
                                Properties.Settings.Default.LastShelvesPrinter = cbPrinter.EditValue.ToString();
                                Properties.Settings.Default.LastShelvesForm = cbForm.EditValue.ToString();
                                Properties.Settings.Default.Save();
                                break;
                        }



                        // Reached only on the success path; an exception keeps the dialog open for
                        // another try.
                        Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception text under the PrintError key before showing only its
                // message.
                Functions.SetError.NewError("PrintError", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Needs only a form, not a printer; parameters are applied exactly as in printing.
        /// </summary>
        private async void BtnPreview_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (new WaitCursor())
                {
                    if (cbForm.EditValue != null)
                    {
                        DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                        HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();

                        DataTable dtConG = new DataTable();
                        dtConG = Settings.ReadXml.Connection.Tables["MobileConnection"];

                        DataRow row = dtConG.Rows[0];

                        using (ReportDocument cryRpt = new ReportDocument())
                        {
                        cryRpt.Load(Properties.Settings.Default.RptPath + folder + "\\" + cbForm.EditValue.ToString());
                        cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());

                        if (listParameters == null || listParameters.Count == 0)
                            cryRpt.SetParameterValue(0, parameter);
                        else
                        {
                            string[] formats = new string[] { "M/d/yyyy h:mm:ss tt", "M/d/yyyy h:mm tt",
                        "MM/dd/yyyy hh:mm:ss", "M/d/yyyy h:mm:ss",
                        "M/d/yyyy hh:mm tt", "M/d/yyyy hh tt",
                        "M/d/yyyy h:mm", "M/d/yyyy h:mm",
                        "MM/dd/yyyy hh:mm", "M/dd/yyyy hh:mm"};
                            for (int i = 0; i < listParameters.Count; i++)
                            {
                                DateTime output;
                                if (DateTime.TryParseExact(listParameters[i].Value, formats,
                                                           new CultureInfo("en-US"),
                                                           DateTimeStyles.None, out output))
                                {
                                    cryRpt.SetParameterValue(listParameters[i].Name, output);
                                }
                                else
                                {
                                    cryRpt.SetParameterValue(listParameters[i].Name, listParameters[i].Value);
                                }
                            }
                        }

                        ExportOptions CrExportOptions = cryRpt.ExportOptions;

                        CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                        CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                        CrExportOptions.FormatOptions = CrFormatTypeOptions;
                        var ms = cryRpt.ExportToStream(ExportFormatType.PortableDocFormat);

                        // Hosts a WinForms CrystalReportViewer in a temporary maximized form.
                        // ShowDialog blocks until the user closes the viewer; then the form is
                        // disposed, and the report after it.
                        using (var form = new System.Windows.Forms.Form())
                        {
                            CrystalReportViewer tempViewer = new CrystalReportViewer();
                            tempViewer.ActiveViewIndex = -1;
                            tempViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                            tempViewer.Dock = System.Windows.Forms.DockStyle.Fill;
                            tempViewer.Name = "tempViewer";
                            tempViewer.SelectionFormula = "";
                            tempViewer.TabIndex = 0;
                            tempViewer.ViewTimeSelectionFormula = "";
                            tempViewer.ReportSource = cryRpt;
                            tempViewer.AutoSize = true;
                            tempViewer.Refresh();
                            form.Controls.Add(tempViewer);
                            form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                            form.AutoSize = true;
                            form.ShowDialog();
                        }
                        }

                        // Preview remembers only the form, never the printer.
                        switch (folder)
                        {
                            case "Invoices":
                                Properties.Settings.Default.LastInvoiceForm = cbForm.EditValue.ToString();
                                Properties.Settings.Default.Save();
                                break;
                            case "Labels":
                                Properties.Settings.Default.LastLabelForm = cbForm.EditValue.ToString();
                                Properties.Settings.Default.Save();
                                break;
                            case "Shelves":
                                Properties.Settings.Default.LastShelvesForm = cbForm.EditValue.ToString();
                                Properties.Settings.Default.Save();
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("PreviewClick", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// The version is captured before any await so a later selection can supersede this one.
        /// Invoices skips everything here, leaving listParameters null so printing falls back to
        /// the single parameter.
        /// </summary>
        private async void CbForm_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            int version = ++formSelectionVersion;
            try
            {
                if (folder != "Invoices")
                {
                    using (ReportDocument reportDocument = new ReportDocument())
                    {

                    // The report is loaded only to read its parameter fields; print and preview
                    // load the file again.
                    reportDocument.Load(Properties.Settings.Default.RptPath + folder + "\\" + cbForm.EditValue.ToString());

                    // After the await, the stale-selection check must come before listParameters
                    // is rebuilt.
                    parameters = await request.GetServiceXml("Parameters");
                    if (version != formSelectionVersion)
                        return;

                    listParameters = new ObservableCollection<ReportModel>();

                    // Parameter fields with a non-empty ReportName other than MainReport belong to
                    // subreports and are skipped; the rest become rows in report order.
                    for (int i = 0; i < reportDocument.ParameterFields.Count; i++)
                    {
                        if (!string.IsNullOrEmpty(reportDocument.ParameterFields[i].ReportName) &&
                            reportDocument.ParameterFields[i].ReportName != "MainReport")
                        {
                            continue;
                        }

                        bool hasBrowser = false;

                        // A case-insensitive match on CODE decides whether the row gets a browse
                        // button.
                        var tempRow = parameters.Tables[0].AsEnumerable().Where(p => p.Field<string>("CODE").Equals(reportDocument.ParameterFields[i].Name, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();

                        if (tempRow != null)
                            hasBrowser = true;


                        // The title falls back to the parameter name when PromptText is empty.
                        // String maps to no mask; Date uses yyyy-MM-dd, DateTime uses the general
                        // "g" pattern, Number uses "n0" with no decimals, and any other kind gets
                        // no mask. Each value starts empty.
                        listParameters.Add(new ReportModel
                        {
                            Name = reportDocument.ParameterFields[i].Name,
                            Title = String.IsNullOrEmpty(reportDocument.ParameterFields[i].PromptText) ?
                            reportDocument.ParameterFields[i].Name : reportDocument.ParameterFields[i].PromptText,

                            MaskType = reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.StringParameter ? "None" :
                            reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.DateParameter ? "DateTime" :
                            reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.DateTimeParameter ? "DateTime" :
                            reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.NumberParameter ? "Numeric" :
                            "None",

                            Mask = reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.StringParameter ? "" :
                            reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.DateParameter ? "yyyy-MM-dd" :
                            reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.DateTimeParameter ? "g" :
                            reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.NumberParameter ? "n0" :
                            "",
                            Value = "",
                            isText = reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.DateParameter ? false : true,
                            hasBrowser = hasBrowser
                        });
                    }

                    // The listbox is rebound only inside the Invoices check, so an Invoices window
                    // never shows parameter rows.
                    listbox.ItemsSource = listParameters;
                    }
                }
            }
            catch (Exception ex)
            {
                Functions.SetError.NewError("Form_SelectedIndexChanged", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        #region Parameter Browser

        /// <summary>
        /// The button's Content is taken as the parameter code. A code with no row in the
        /// Parameters table, or a table not yet loaded, throws into the catch. The browser gets
        /// this window so it can call PickValue, and is shown modally.
        /// </summary>
        private void SimpleButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Core.SimpleButton btn = sender as DevExpress.Xpf.Core.SimpleButton;

                var tempRow = parameters.Tables[0].AsEnumerable().Where(p => p.Field<string>("CODE").Equals(btn.Content.ToString(), StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();

                ParameterBrowser parameterBrowser = new ParameterBrowser(this, tempRow["CODE"].ToString(), tempRow["TABLE"].ToString(), tempRow["VALUE"].ToString());


                parameterBrowser.ShowDialog();
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Sets Value on the first row whose Name equals code exactly, case-sensitive unlike the
        /// lookup that added the button. The change notification updates the bound field; with no
        /// match, First throws and only the message is shown.
        /// </summary>
        public void PickValue(string value, string code)
        {
            try
            {
                listParameters.Where(x => x.Name == code).First().Value = value;
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        #endregion
    }
}
