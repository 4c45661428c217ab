/*
 * Lets the user choose a copy count per row, then prints a Crystal Reports form for each row. Set
 * adds an integer Αντίγραφα column to the caller's table, binds it to gcItems and defaults every
 * row to 1. BtnPrint_Click then walks the rows. For each row with a positive count it loads the
 * report from formpath, logs on with the MobileConnection credentials, passes the row's ID as the
 * first parameter and prints that many copies to Printer.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using AlnoRexWMS.Views;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for PrintCopiesWindow.xaml
    /// </summary>
    public partial class PrintCopiesWindow : ThemedWindow
    {
        DataTable dtItems;
        string Form;
        string Printer;
        string formpath;
        /// <summary>
        /// Printer is the name used for printing; PrinterNickname is only shown in tePrinter.
        /// </summary>
        string PrinterNickname;
        RestRequests request = null;
        public PrintCopiesWindow(DataTable dtItems, string Form, string Printer, string PrinterNickname, string formpath)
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
        public void Set()
        {
            try
            {
                teForm.Text = Form;
                tePrinter.Text = PrinterNickname;
                // The column is added to the table that was passed in, not to a copy. If that
                // table already has an Αντίγραφα column, Add throws, and the catch below shows the
                // error with the grid left unbound.
                dtItems.Columns.Add("Αντίγραφα", typeof(int));
                gcItems.ItemsSource = dtItems;
                // Columns whose caption contains ID are hidden, and every column except the copy
                // count is read-only, so only the count can be edited.
                for (int i = 0; i < gcItems.Columns.Count; i++)
                {
                    if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                        gcItems.Columns[i].Visible = false;
                    if (gcItems.Columns[i].HeaderCaption.ToString() != "Αντίγραφα")
                        gcItems.Columns[i].ReadOnly = true;
                }
                gcItems.Columns["Αντίγραφα"].VisibleIndex = 0;
                foreach (DataRow row in dtItems.Rows)
                {
                    row["Αντίγραφα"] = 1;
                }
            }

            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        private async void BtnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                foreach (DataRow invoiceRow in dtItems.Rows)
                {
                    string ID = invoiceRow["ID"].ToString();    
                    int Copies = 0;
                    // A cleared cell counts as 0 and its row is skipped. A count of 3 prints three
                    // copies of that row's report.
                    if (!string.IsNullOrEmpty(invoiceRow["Αντίγραφα"].ToString()))
                    {
                        Copies = int.Parse(invoiceRow["Αντίγραφα"].ToString());
                    }
                    if (Copies>0)
                    {
                    using (new WaitCursor())
                            {            
                                DataTable dtGlx = ReadXml.Galaxy;
                                DataRow drGlx = dtGlx.Rows[0];
                                DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                                HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                                ReportDocument cryRpt = new ReportDocument();
                                // The report is reloaded from formpath for every printed row, each
                                // time with only that row's ID as parameter 0.
                                cryRpt.Load(formpath);
                                DataTable dtConG = new DataTable();
                                dtConG = ReadXml.Connection.Tables["MobileConnection"];
                                DataRow row = dtConG.Rows[0];
                                cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());
                                cryRpt.SetParameterValue(0, ID);                                       
                                ExportOptions CrExportOptions = cryRpt.ExportOptions;
                                CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                                CrExportOptions.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.HTML;
                                CrExportOptions.FormatOptions = CrFormatTypeOptions;
                                cryRpt.PrintOptions.PrinterName = Printer;
                                // Copies are collated, and start and end page 0 print all pages.
                                cryRpt.PrintToPrinter(Copies, true, 0, 0);
                                cryRpt.Close();
                            }
                    }
                }

                    // Reached only after every row has been processed.
                    this.Close();
            }
            catch(Exception ex)
            {            
                 // An exception stops the loop, so rows already printed stay printed and the
                 // remaining rows are not printed. The error is logged under PrintError and shown,
                 // and the window stays open.
                 SetError.NewError("PrintError", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
