/*
 * A window that collects parameter values for a Crystal Reports document, then prints it to a
 * chosen printer or shows it in a viewer. The constructor starts the asynchronous Set, which fills
 * the printer combo and builds listParameters from the report's main-report parameter fields. It
 * also loads a "Parameters" lookup table; parameters whose name appears in it get a browse button,
 * and SimpleButton_Click opens a ParameterBrowser for them. PickValue writes a chosen value back
 * into the matching row. BtnPrint_Click and BtnPreview_Click copy every row's Value into the
 * report by name, turning parseable date strings into DateTime, and close the window only if that
 * succeeds.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CrystalDecisions.Windows.Forms;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using AlnoRexWMS.Windows;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using LicenceTalleno;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for PrintParameters.xaml
    /// </summary>
    public partial class PrintParameters : ThemedWindow
    {
        /// <summary>
        /// Report passed in by the caller. Print and preview set its logon, parameter values and
        /// printer on this same instance; when it is null, both buttons call PrintXtraReport
        /// instead.
        /// </summary>
        private ReportDocument reportDocument;
        /// <summary>
        /// One editable row per report parameter, bound to the list box. Name is the Crystal
        /// parameter name used by SetParameterValue and PickValue; Title is the label shown.
        /// </summary>
        public class ReportModel : INotifyPropertyChanged
        {
            public string Name { get; set; }
            public string Title { get; set; }
            public string MaskType { get; set; }
            public string Mask { get; set; }
            /// <summary>
            /// Backing store for Value. Assigning it directly skips the PropertyChanged
            /// notification, so the bound editor would not refresh.
            /// </summary>
            public string _Value { get; set; }
            public string Value
            {
                get
                {
                    return _Value;
                }
                set
                {
                    _Value = value;
                    // Raises the notification so an editor bound to Value shows text written by
                    // PickValue.
                    OnPropertyChanged("Value");
                }
            }
            /// <summary>
            /// False only for date parameters; every other value type, including date-time, sets it
            /// to true in Set.
            /// </summary>
            public bool isText { get; set; }
            public bool hasBrowser { get; set; } 
            public event PropertyChangedEventHandler PropertyChanged;
            protected void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        /// <summary>
        /// Stays null until Set reaches its loop. The print and preview loops read it, so a click
        /// before then throws and the click's catch reports it.
        /// </summary>
        public ObservableCollection<ReportModel> listParameters { set; get; }
        private RestRequests request;
        public PrintParameters(ReportDocument reportDocument)
        {
            InitializeComponent();
            request = new RestRequests();
            this.reportDocument = reportDocument;
            // Set is async void, so the constructor returns before printers and parameters are
            // loaded; failures there appear as a message box rather than propagating.
            Set();
        }
        /// <summary>
        /// Lookup rows read by column name as CODE, TABLE and VALUE; CODE is matched against
        /// parameter names.
        /// </summary>
        private DataSet parameters;
        private async void Set()
        {
            try
            {
                DataTable backofficeSettings = ReadXml.Galaxy;
                //Εκτυπωτής
                DataSet dsPrinters = new DataSet();
                // Printers are filtered by the CompanySite value from the first settings row;
                // single quotes in it are doubled before being embedded in the filter text.
                dsPrinters = await request.FillMobileCombobox("ID,PrinterNickName as Description", "PrintersNickNames where braid='" + backofficeSettings.Rows[0]["CompanySite"].ToString().Replace("'", "''") + "'");
                cbPrinter.ItemsSource = dsPrinters.Tables[0];
                cbPrinter.DisplayMember = "Description";
                cbPrinter.ValueMember = "ID";
                // Preselects the PrinterName setting as the combo's value, or leaves it null when
                // that setting is empty.
                cbPrinter.EditValue = !string.IsNullOrEmpty(backofficeSettings.Rows[0]["PrinterName"].ToString()) ? backofficeSettings.Rows[0]["PrinterName"].ToString() : null;
                parameters = await request.GetServiceXml("Parameters");
                listParameters = new ObservableCollection<ReportModel>();
                for (int i = 0; i < reportDocument.ParameterFields.Count; i++)
                {
                    var field = reportDocument.ParameterFields[i];
                    // Keeps fields whose ReportName is empty or exactly "MainReport"; a field with
                    // any other ReportName, such as a subreport's, is skipped.
                    if (!string.IsNullOrEmpty(field.ReportName))
                    if(field.ReportName != "MainReport")
                    continue;
                    bool hasBrowser = false;
                    // Case-insensitive match of the parameter name against CODE; any match sets
                    // hasBrowser.
                    var tempRow = parameters.Tables[0].AsEnumerable().Where(p => p.Field<string>("CODE").Equals(reportDocument.ParameterFields[i].Name, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
                    if (tempRow != null) hasBrowser = true;
                    // Value type picks the editor mask: string gives "None" with no mask, date
                    // gives "DateTime" with "yyyy-MM-dd", date-time gives "DateTime" with "g",
                    // number gives "Numeric" with "n0", and any other kind gives "None". Every row
                    // starts with an empty Value.
                    listParameters.Add(new ReportModel
                    {
                        Name = reportDocument.ParameterFields[i].Name,
                        Title = string.IsNullOrEmpty(reportDocument.ParameterFields[i].PromptText) ? reportDocument.ParameterFields[i].Name : reportDocument.ParameterFields[i].PromptText,
                        MaskType = reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.StringParameter ? "None" : reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.DateParameter ? "DateTime" : reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.DateTimeParameter ? "DateTime" : reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.NumberParameter ? "Numeric" : "None",
                        Mask = reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.StringParameter ? "" : reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.DateParameter ? "yyyy-MM-dd" : reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.DateTimeParameter ? "g" : reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.NumberParameter ? "n0" : "",
                        Value = "",
                        isText = reportDocument.ParameterFields[i].ParameterValueType == ParameterValueKind.DateParameter ? false : true,
                        hasBrowser = hasBrowser
                    });
                }
                listbox.ItemsSource = listParameters;
            }
            catch (Exception ex)
            {
                MessageBoxResult result = DXMessageBox.Show(ex.Message, "Σφάλμα", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }
        /// <summary>
        /// Opens the combo's drop-down as soon as it is pressed, instead of waiting for the button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var cb = sender as ComboBoxEdit;
            if (cb != null) cb.IsPopupOpen = true;
        }
        /// <summary>
        /// A host whose print menu also opens DevExpress reports here implements this (002).
        /// </summary>
        partial void PrintXtraReport(bool preview);
        private async void BtnPrint_Click(object sender, RoutedEventArgs e)
        {
            if (reportDocument == null) { PrintXtraReport(false); return; }
            try
            {
                using (WaitCursor wait = new WaitCursor())
                {
                    // The selected printer ID is converted to a number and used to look up the
                    // Printer column. If no row comes back, Rows[0] throws and the catch below
                    // reports it.
                    string printername = (await request.FillMobileCombobox("Printer", "PrintersNickNames where id=" + Convert.ToInt64(cbPrinter.EditValue).ToString())).Tables[0].Rows[0][0].ToString();
                    DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                    HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                    DataTable dtConG = new DataTable();
                    dtConG = ReadXml.Connection.Tables["MobileConnection"];
                    DataRow row = dtConG.Rows[0];                                  
                    // Logs the report on with the trimmed UserID and Password from the first
                    // MobileConnection row before any parameter is set.
                    reportDocument.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                    // US-style month/day/year patterns only. A value in year-month-day form
                    // matches none of them and is passed on as a plain string.
                    string[] formats = { "M/d/yyyy h:mm:ss tt", "M/d/yyyy h:mm tt", "MM/dd/yyyy hh:mm:ss", "M/d/yyyy h:mm:ss", "M/d/yyyy hh:mm tt", "M/d/yyyy hh tt", "M/d/yyyy h:mm", "M/d/yyyy h:mm", "MM/dd/yyyy hh:mm", "M/dd/yyyy hh:mm" };
                    for (int i = 0; i < listParameters.Count; i++)
                    {
                        // Parsing uses the en-US culture whatever the machine culture is, so AM/PM
                        // markers are read in English.
                        if (DateTime.TryParseExact(listParameters[i].Value, formats, new System.Globalization.CultureInfo("en-US"), System.Globalization.DateTimeStyles.None, out DateTime output))
                        {
                            // Values are set by the name of each parameter.
                            reportDocument.SetParameterValue(listParameters[i].Name, output);
                        }
                        else
                        {
                            reportDocument.SetParameterValue(listParameters[i].Name, listParameters[i].Value);
                        }
                    }
                    ExportOptions CrExportOptions = reportDocument.ExportOptions;
                    CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                    CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                    CrExportOptions.FormatOptions = CrFormatTypeOptions;
                    reportDocument.PrintOptions.PrinterName = printername;
                    // Sends one collated copy to the printer named in the looked-up row.
                    reportDocument.PrintToPrinter(1, true, 0, 0);
                    // Reached only if nothing above threw; on any error the window stays open with
                    // the entered values intact.
                    this.Close();

                }
            }
            catch (Exception ex)
            {
                // Passes a "PrintError" key, the full exception text and its message to
                // SetError.NewError, then shows the message to the user.
                SetError.NewError("PrintError", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private async void BtnPreview_Click(object sender, RoutedEventArgs e)
        {
            if (reportDocument == null) { PrintXtraReport(true); return; }
            try
            {
                using (WaitCursor wait = new WaitCursor())
                {
                    DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                    HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                    DataTable dtConG = new DataTable();
                    dtConG = ReadXml.Connection.Tables["MobileConnection"];
                    DataRow row = dtConG.Rows[0];                 
                    reportDocument.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                    string[] formats = { "M/d/yyyy h:mm:ss tt", "M/d/yyyy h:mm tt", "MM/dd/yyyy hh:mm:ss", "M/d/yyyy h:mm:ss", "M/d/yyyy hh:mm tt", "M/d/yyyy hh tt", "M/d/yyyy h:mm", "M/d/yyyy h:mm", "MM/dd/yyyy hh:mm", "M/dd/yyyy hh:mm" };
                    for (int i = 0; i < listParameters.Count; i++)
                    {
                        if (DateTime.TryParseExact(listParameters[i].Value, formats, new System.Globalization.CultureInfo("en-US"), System.Globalization.DateTimeStyles.None, out DateTime output))
                        {
                            reportDocument.SetParameterValue(listParameters[i].Name, output);
                        }
                        else
                        {
                            reportDocument.SetParameterValue(listParameters[i].Name, listParameters[i].Value);
                        }
                    }
                    ExportOptions CrExportOptions = reportDocument.ExportOptions;
                    CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                    CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                    CrExportOptions.FormatOptions = CrFormatTypeOptions;

                    // Renders the report to a PDF stream using the logon and parameter values
                    // already applied.
                    var ms = reportDocument.ExportToStream(ExportFormatType.PortableDocFormat);  

                    using (System.Windows.Forms.Form form = new System.Windows.Forms.Form())
                    {
                        CrystalReportViewer tempViewer = new CrystalReportViewer();
                        tempViewer.ActiveViewIndex = -1;
                        tempViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                        tempViewer.Dock = System.Windows.Forms.DockStyle.Fill;
                        tempViewer.Name = "tempViewer";
                        tempViewer.SelectionFormula = "";
                        tempViewer.TabIndex = 0;
                        tempViewer.ViewTimeSelectionFormula = "";
                        // The viewer displays the same ReportDocument, so it shows the parameter
                        // values and logon applied above.
                        tempViewer.ReportSource = reportDocument;
                        tempViewer.AutoSize = true;
                        tempViewer.Refresh();
                        form.Controls.Add(tempViewer);

                        form.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                        form.AutoSize = true;                        
                        // Blocks until the preview form is closed; the wait cursor is still held
                        // during this time because the dialog runs inside the using block.
                        form.ShowDialog();
                    }

                    // Closes the parameter window once the preview form has been dismissed.
                    this.Close();

                }
            }
            catch (Exception ex)
            {
                // Same reporting as printing, but under the key "PreviewClick".
                SetError.NewError("PreviewClick", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void SimpleButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The button's Content carries the parameter code; it is matched
                // case-insensitively against CODE as in Set.
                var btn = sender as SimpleButton;
                var row = parameters.Tables[0].AsEnumerable().Where(p => p.Field<string>("CODE").Equals(btn.Content.ToString(), StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
                // If no lookup row matches, row is null and indexing it throws into the catch.
                // Otherwise the browser gets this window together with the row's CODE, TABLE and
                // VALUE.
                var browser = new ParameterBrowser(this, row["CODE"].ToString(), row["TABLE"].ToString(), row["VALUE"].ToString());
                browser.ShowDialog();              
            }
            catch(Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }  
        }
        /// <summary>
        /// Sets Value on the first parameter whose Name equals code, comparing case-sensitively. If
        /// none matches, First throws and a message box is shown.
        /// </summary>
        public void PickValue(string value, string code)
        {
            try
            {
                listParameters.Where(x => x.Name == code).First().Value = value;
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }
    }
}
