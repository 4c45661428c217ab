/*
 * Shows a parameter form for a DevExpress report and prints the report. The constructor stores the
 * report and starts SetXtraReport, which loads the site's printer nicknames and builds one
 * ReportModel per report parameter for the list box. PrintXtraReport copies the list's values back
 * into the report's parameters by position and has the service render the report. It then either
 * previews the result or prints it on the chosen printer and closes the window.
 */
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using DevExpress.Xpf.Core;
using DevExpress.XtraReports.UI;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// The parameters window (linked from 006) for a DevExpress report: this client's print menu
    /// (PrintBrowser) opens it with a Crystal report or an XtraReport. The parameters are the
    /// report's; printing renders the report through the service (RenderReport), as PrintWindow does.
    /// </summary>
    public partial class PrintParameters
    {
        private XtraReport reportDevexpress;

        public PrintParameters(XtraReport reportDevexpress)
        {
            InitializeComponent();
            // request must exist before SetXtraReport reaches its first call through it.
            request = new RestRequests();
            this.reportDevexpress = reportDevexpress;
            // SetXtraReport is async void, so the constructor returns before the lookups finish.
            // Until they arrive, the printer combo and the parameter list stay empty. Its errors
            // surface only as a message box.
            SetXtraReport();
        }

        private async void SetXtraReport()
        {
            try
            {
                DataTable backofficeSettings = ReadXml.Galaxy;
                // The site is read from the first row of the Galaxy settings table. Doubling
                // single quotes keeps a site name that contains an apostrophe inside the SQL
                // string literal.
                DataSet dsPrinters = await request.FillMobileCombobox("ID,PrinterNickName as Description", "PrintersNickNames where braid='" + backofficeSettings.Rows[0]["CompanySite"].ToString().Replace("'", "''") + "'");
                cbPrinter.ItemsSource = dsPrinters.Tables[0];
                cbPrinter.DisplayMember = "Description";
                cbPrinter.ValueMember = "ID";
                // The PrinterName setting is used as the preselected nickname ID. An empty setting
                // leaves nothing selected.
                cbPrinter.EditValue = !string.IsNullOrEmpty(backofficeSettings.Rows[0]["PrinterName"].ToString()) ? backofficeSettings.Rows[0]["PrinterName"].ToString() : null;
                parameters = await request.GetServiceXml("Parameters");
                listParameters = new ObservableCollection<ReportModel>();
                foreach (var parameter in reportDevexpress.Parameters)
                {
                    // The parameter type picks the editor. An int gets mask type Numeric with n0.
                    // A DateTime gets DateTime with yyyy-MM-dd and isText false. A string or bool
                    // gets None with no mask. Numeric parameters still count as text.
                    bool isDate = parameter.Type == typeof(DateTime);
                    bool isNumber = parameter.Type == typeof(int) || parameter.Type == typeof(long) || parameter.Type == typeof(decimal) || parameter.Type == typeof(double);
                    // Title falls back to Name when the description is empty. hasBrowser is true
                    // when any CODE in the service's Parameters table equals the parameter name,
                    // ignoring case.
                    listParameters.Add(new ReportModel
                    {
                        Name = parameter.Name,
                        Title = string.IsNullOrEmpty(parameter.Description) ? parameter.Name : parameter.Description,
                        MaskType = isDate ? "DateTime" : isNumber ? "Numeric" : "None",
                        Mask = isDate ? "yyyy-MM-dd" : isNumber ? "n0" : "",
                        Value = "",
                        isText = !isDate,
                        hasBrowser = parameters.Tables[0].AsEnumerable().Any(p => p.Field<string>("CODE").Equals(parameter.Name, StringComparison.CurrentCultureIgnoreCase))
                    });
                }
                listbox.ItemsSource = listParameters;
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
        }

        async partial void PrintXtraReport(bool preview)
        {
            try
            {
                using (new WaitCursor())
                {
                    // Only month-first patterns are tried, parsed with en-US so AM and PM are
                    // recognised.
                    string[] formats = { "M/d/yyyy h:mm:ss tt", "M/d/yyyy h:mm tt", "MM/dd/yyyy hh:mm:ss", "M/d/yyyy h:mm:ss", "M/d/yyyy hh:mm tt", "M/d/yyyy hh tt", "M/d/yyyy h:mm", "MM/dd/yyyy hh:mm", "M/dd/yyyy hh:mm" };
                    // Index i must mean the same parameter in both collections, which holds
                    // because listParameters was built in the order of
                    // reportDevexpress.Parameters. Text matching a pattern is assigned as a
                    // DateTime. Anything else, for example "25" or an empty string, is assigned as
                    // that string.
                    for (int i = 0; i < listParameters.Count; i++)
                    {
                        DateTime output;
                        if (DateTime.TryParseExact(listParameters[i].Value, formats, new CultureInfo("en-US"), DateTimeStyles.None, out output))
                            reportDevexpress.Parameters[i].Value = output;
                        else
                            reportDevexpress.Parameters[i].Value = listParameters[i].Value;
                    }
                    // Both preview and print use the report the service returns, not
                    // reportDevexpress.
                    XtraReport resultReport = await request.RenderReport(reportDevexpress);
                    if (preview)
                    {
                        DevExpress.Xpf.Printing.PrintHelper.ShowPrintPreview(this, resultReport);
                    }
                    else
                    {
                        // Convert.ToInt64 turns a null selection into 0. The selected ID picks the
                        // PrintersNickNames row, and its Printer column is the name Print
                        // receives.
                        string printername = (await request.FillMobileCombobox("Printer", "PrintersNickNames where id=" + Convert.ToInt64(cbPrinter.EditValue).ToString())).Tables[0].Rows[0][0].ToString();
                        // Printing runs without the status dialog. Only this branch closes the
                        // window, so after a preview the user can change values and run again.
                        resultReport.PrintingSystem.ShowPrintStatusDialog = false;
                        resultReport.Print(printername);
                        Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // The catch lies outside the using, so the cursor is restored before the message
                // appears. The full exception text goes to SetError.
                SetError.NewError("PrintXtraReport", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
