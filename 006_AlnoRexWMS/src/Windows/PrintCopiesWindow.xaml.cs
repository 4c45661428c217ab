/*
 * Lets the user set a number of copies for each row of dtItems, then prints each row's document to
 * the given printer using the report file at formpath. Set adds an int copies column to the
 * caller's table, sets every row to 1, puts that column first and makes it the only editable one,
 * and hides columns whose caption contains ID. BtnPrint_Click uses Crystal Reports when the path
 * ends in .rpt; otherwise PrintDevExpress loads a DevExpress layout and renders it through
 * RestRequests. Both paths pass the row's ID as the first report parameter, skip rows with zero or
 * blank copies, and close the window after the last row.
 */
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.Xpf.Core;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using System;
using System.Data;
using System.Windows;
using System.Windows.Interop;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for PrintCopiesWindow.xaml
    /// </summary>
    public partial class PrintCopiesWindow : ThemedWindow
    {
        /// <summary>
        /// The caller's table is changed in place by Set, and every row must have an ID column.
        /// </summary>
        DataTable dtItems;
        string Form;
        string Printer;
        string formpath;
        string PrinterNickname;
        RestRequests request;

        string ServerName;
        string DatabaseName;
        string UserID;
        string Password;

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

                // Adds a column to the caller's table; if the table already has this column, for
                // example when it is passed to a second window, Add throws and the catch shows the
                // error.
                dtItems.Columns.Add("Αντίγραφα", typeof(int));
                gcItems.ItemsSource = dtItems;
                for (int i = 0; i < gcItems.Columns.Count; i++)
                {
                    // The check is a plain substring match, so any caption containing ID, such as
                    // InvoiceID, is also hidden.
                    if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                        gcItems.Columns[i].Visible = false;

                    // Every column except the copies column becomes read-only, so only the copy
                    // counts can be edited.
                    if (gcItems.Columns[i].HeaderCaption.ToString() != "Αντίγραφα")
                        gcItems.Columns[i].ReadOnly = true;
                }

                gcItems.Columns["Αντίγραφα"].VisibleIndex = 0;

                foreach (DataRow row in dtItems.Rows)
                {
                    // Each row starts at one copy.
                    row["Αντίγραφα"] = 1;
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
                // EndsWith is case-sensitive here, so a path ending in .RPT takes the DevExpress
                // path.
                if (formpath.EndsWith(".rpt"))
                {
                    foreach (DataRow invoiceRow in dtItems.Rows)
                    {
                        string ID = invoiceRow["ID"].ToString();
                        int Copies = 0;

                        // A blank cell leaves Copies at 0 and the row is skipped; non-integer text
                        // makes int.Parse throw, which stops the loop with earlier rows already
                        // printed and the window still open.
                        if (!String.IsNullOrEmpty(invoiceRow["Αντίγραφα"].ToString()))
                        {
                            Copies = int.Parse(invoiceRow["Αντίγραφα"].ToString());
                        }

                        if (Copies > 0)
                        {
                            using (new WaitCursor())
                            {
                                DataTable dtGlx = ReadXml.Galaxy;
                                DataRow drGlx = dtGlx.Rows[0];

                                CrystalDecisions.Shared.DiskFileDestinationOptions CrDiskFileDestinationOptions =
                                    new CrystalDecisions.Shared.DiskFileDestinationOptions();

                                CrystalDecisions.Shared.HTMLFormatOptions CrFormatTypeOptions =
                                    new CrystalDecisions.Shared.HTMLFormatOptions();

                                CrystalDecisions.CrystalReports.Engine.ReportDocument cryRpt = new
                                    CrystalDecisions.CrystalReports.Engine.ReportDocument();

                                string file = formpath;

                                // The report file is loaded again for every row that has copies.
                                cryRpt.Load(file);

                                DataTable dtConG = new DataTable();
                                dtConG = ReadXml.Connection.Tables["MobileConnection"];
                                DataRow row = dtConG.Rows[0];

                                // The database logon uses the trimmed UserID and Password from the
                                // first row of the MobileConnection table.
                                cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());

                                // Parameter index 0 receives the row's ID as a string.
                                cryRpt.SetParameterValue(0, ID);

                                CrystalDecisions.Shared.ExportOptions CrExportOptions = cryRpt.ExportOptions;

                                CrExportOptions.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                                CrExportOptions.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
                                CrExportOptions.FormatOptions = CrFormatTypeOptions;

                                cryRpt.PrintOptions.PrinterName = Printer;
                                // Prints Copies collated copies; a start and end page of 0 prints
                                // every page.
                                cryRpt.PrintToPrinter(Copies, true, 0, 0);
                                // Each row's report document is closed before the next one is
                                // loaded.
                                cryRpt.Close();
                            }
                        }
                    }
                    // The window closes only after every row has been handled.
                    this.Close();
                }
                else
                {
                    // PrintDevExpress is not awaited and catches its own exceptions, so this catch
                    // does not see its errors.
                    PrintDevExpress();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PrintError", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        async void PrintDevExpress()
        {
            try
            {
                foreach (DataRow invoiceRow in dtItems.Rows)
                {
                    // The wait cursor wraps each row, including rows that are skipped for zero
                    // copies.
                    using (new WaitCursor())
                    {
                        string printername = Printer;
                        string ID = invoiceRow["ID"].ToString();
                        int Copies = 0;

                        if (!String.IsNullOrEmpty(invoiceRow["Αντίγραφα"].ToString()))
                        {
                            Copies = int.Parse(invoiceRow["Αντίγραφα"].ToString());
                        }

                        if (Copies > 0)
                        {
                            DevExpress.XtraReports.UI.XtraReport report = new DevExpress.XtraReports.UI.XtraReport();

                            // The layout is loaded again for each row, and its first parameter is
                            // set to that row's ID.
                            report.LoadLayout(formpath);
                            report.Parameters[0].Value = ID;

                            // Rendering is done by RestRequests.RenderReport; awaiting it keeps
                            // the UI responsive between rows.
                            DevExpress.XtraReports.UI.XtraReport resultReport = await request.RenderReport(report);

                            resultReport.PrintingSystem.ShowPrintStatusDialog = false;
                            resultReport.PrinterName = printername;
                            resultReport.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler((s, e) =>
                            {
                                // Sets the copy count on the print document when printing starts;
                                // it is cast to short, which is the type this setting uses.
                                e.PrintDocument.PrinterSettings.Copies = (short)Copies;
                            });

                            resultReport.Print("");
                        }
                    }
                }
                // The window closes after all rows, like the Crystal path.
                this.Close();
            }
            catch (Exception ex)
            {
                SetError.NewError("PreviewDevExpress", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Replaces the report's connection with SQL Server authentication built from ServerName,
        /// DatabaseName, UserID and Password.
        /// </summary>
        private void Form1_ConfigureDataConnection(object sender, DevExpress.DataAccess.Sql.ConfigureDataConnectionEventArgs e)
        {
            e.ConnectionParameters = new MsSqlConnectionParameters(ServerName, DatabaseName, UserID, Password, MsSqlAuthorizationType.SqlServer);
        }
    }
}
