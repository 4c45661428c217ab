/*
 * Prints one or more copies of a report form for each row of an item table handed in by the
 * caller, sending them to a named printer. Set adds an integer copies column to that table,
 * defaults every row to 1 and shows it in a grid where only that column is editable. The print
 * handler picks the engine by the form file's extension: .rpt layouts go through Crystal Reports,
 * and anything else is loaded as a DevExpress layout in PrintDevExpress. Both paths feed each
 * row's ID into the report's first parameter and print that row's copy count.
 */
using System;
using System.Data;
using System.Net.NetworkInformation;
using System.Windows;
using System.Net.Http;
using DevExpress.Xpf.Core;
using Newtonsoft.Json;
using RestSharp;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using AlnoRexUser.Views;
using DevExpress.XtraReports;
using System.Data.SqlClient;
using AlnoRexWMS.Models;
using DevExpress.Xpf.Editors;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.Xpf.Grid;
using System.Drawing.Printing;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using AlnoRexUser.Entities;
using IDisposable = System.IDisposable;
using AlnoRexUser.Functions;

namespace AlnoRexUser.Windows
{
    /// <summary>
    /// Interaction logic for PrintCopiesWindow.xaml
    /// </summary>
    public partial class PrintCopiesWindow : ThemedWindow
    {
        DataTable dtItems;
        string Form; string Printer; string formpath;
        string PrinterNickname;
        RestRequests request;
        /// <summary>
        /// Form and PrinterNickname are only shown to the user, while Printer, the real printer
        /// name, and formpath drive the printing.
        /// </summary>
        public PrintCopiesWindow(DataTable dtItems, string Form, string Printer,string PrinterNickname,string formpath)
        {
            this.dtItems = dtItems;
            this.Form = Form;
            this.Printer = Printer;
            this.formpath = formpath;
            this.PrinterNickname = PrinterNickname;
            request = new RestRequests();
            InitializeComponent();
            Set();
        }
        string ServerName;
        string DatabaseName;
        string UserID;
        string Password;
        public void Set()
        {
            try
            {
                teForm.Text = Form;
                tePrinter.Text = PrinterNickname;              
                // Adding the column changes the caller's DataTable itself. If the table already
                // has a column with this name, Add throws, the catch shows the message and the
                // grid stays unbound.
                dtItems.Columns.Add("Αντίγραφα", typeof(int));
                gcItems.ItemsSource = dtItems;
                // Any column whose header contains ID is hidden, and every column except the
                // copies one is made read-only.
                for (int i = 0; i < gcItems.Columns.Count; i++)
                {
                    if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                        gcItems.Columns[i].Visible = false;
                    if (gcItems.Columns[i].HeaderCaption.ToString() != "Αντίγραφα")
                        gcItems.Columns[i].ReadOnly = true;
                }
                // Moves the editable copies column to the leftmost position.
                gcItems.Columns["Αντίγραφα"].VisibleIndex = 0;
                foreach (DataRow invoiceRow in dtItems.Rows)
                {
                    invoiceRow["Αντίγραφα"] = 1;
                }
            }
            catch (Exception ex)
            {                          
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private async void BtnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The extension test ignores case, so label.RPT also takes the Crystal path.
                if (formpath.EndsWith(".rpt", StringComparison.OrdinalIgnoreCase))
                {
                    foreach (DataRow invoiceRow in dtItems.Rows)
                    {
                        string ID = invoiceRow["ID"].ToString();
                        int Copies = 0;
                        // A blank copies cell counts as 0, and rows with 0 or fewer copies are
                        // skipped.
                        if (!string.IsNullOrEmpty(invoiceRow["Αντίγραφα"].ToString()))
                        {
                            Copies = Convert.ToInt32(invoiceRow["Αντίγραφα"]);
                        }
                        if (Copies > 0)
                        {
                            using (new WaitCursor())
                            {
                                DataTable dtGlx = AlnoRexWMS.Settings.ReadXml.Galaxy;
                                DataRow rowGlx = dtGlx.Rows[0];
                                DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                                HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                                ReportDocument cryRpt = new ReportDocument();
                                // A new ReportDocument is loaded for every row, so each print gets
                                // its own parameter value and logon.
                                cryRpt.Load(formpath);
                                DataTable dtConG = new DataTable();
                                dtConG = AlnoRexWMS.Settings.ReadXml.Connection.Tables["MobileConnection"];
                                DataRow row = dtConG.Rows[0];

                                // Logon uses the trimmed UserID and Password from the first row of
                                // the MobileConnection settings table.
                                cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                                cryRpt.SetParameterValue(0, ID);
                                CrystalDecisions.Shared.ExportOptions CrExportOptions = cryRpt.ExportOptions;
                                CrExportOptions.ExportDestinationType =
                                ExportDestinationType.DiskFile;

                                CrExportOptions.ExportFormatType =
                                ExportFormatType.PortableDocFormat;
                                CrExportOptions.FormatOptions = CrFormatTypeOptions;

                                cryRpt.PrintOptions.PrinterName = Printer;
                                // Sends Copies collated copies to Printer, then closes the
                                // document before the next row.
                                cryRpt.PrintToPrinter(Copies, true, 0, 0);
                                cryRpt.Close();
                            }
                        }
                    }

                    // The window closes only after every row is handled. An exception stops the
                    // loop, is logged under PrintError and leaves the window open.
                    this.Close();
                }
                else
                {
                    // PrintDevExpress handles its own errors and closing.
                    PrintDevExpress();
                }
            }           
            catch (Exception ex)
            {
                SetError.NewError("PrintError", ex + "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private async void PrintDevExpress()
        {
            try
            {
                foreach (DataRow invoiceRow in dtItems.Rows)
                {
                    using (new WaitCursor())
                    {
                        string printername = Printer;
                        string ID = invoiceRow["ID"].ToString();
                        int Copies = 0;
                        if (!string.IsNullOrEmpty(invoiceRow["Αντίγραφα"].ToString()))
                        {
                            Copies = Convert.ToInt32(invoiceRow["Αντίγραφα"]);
                        }
                        if (Copies > 0)
                        {
                            // Each row gets a freshly loaded layout whose first parameter is the
                            // row ID, and RenderReport turns it into the report that is actually
                            // printed.
                            XtraReport report = new XtraReport();
                            report.LoadLayout(formpath);
                            report.Parameters[0].Value = ID;
                            XtraReport resultReport = await request.RenderReport(report);
                            // The status dialog is turned off, so no progress window appears for
                            // each row.
                            resultReport.PrintingSystem.ShowPrintStatusDialog = false;
                            resultReport.PrinterName = printername;
                            // The copy count is set on the PrintDocument as printing starts. The
                            // handler captures this row's Copies, so each report keeps its own
                            // count.
                            resultReport.PrintingSystem.StartPrint += new PrintDocumentEventHandler(delegate (object s, PrintDocumentEventArgs e)
                            {
                                e.PrintDocument.PrinterSettings.Copies = (short)Copies;
                            });
                            resultReport.Print();
                        }
                    }
                }
                // As in the Crystal path, the window closes only after all rows print. Errors are
                // logged under PreviewDevExpress and keep the window open.
                this.Close();
            }
            catch (Exception ex)
            {
                SetError.NewError("PreviewDevExpress", ex + "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void Form1_ConfigureDataConnection(object sender, ConfigureDataConnectionEventArgs e)
        {
            e.ConnectionParameters = new MsSqlConnectionParameters(this.ServerName, this.DatabaseName, this.UserID, this.Password, MsSqlAuthorizationType.SqlServer);
        }
    }
}
