/*
 * Builds a follow-up invoice from a copy of an existing invoice and a chosen set of its item
 * lines, checks it on the server, posts it, and can print a report form for the source document.
 * The constructor copies the items, then `Set` loads invoice types, settings and departments over
 * REST, and `PreparePrinting` fills the form and printer pickers. The items' `PreviousQuantity`
 * holds each line's remaining allowed quantity; `BtnSave_Click` parks it in `Difference` while the
 * invoice is checked and posted, then puts it back. Printing uses Crystal Reports for `.rpt` forms
 * and a server-rendered DevExpress layout for any other file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using DevExpress.Xpf.Grid;
using AlnoRexWorkflows.Entities;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using Decimal = System.Decimal;
using TextBox = System.Windows.Controls.TextBox;
using System.Data.SqlClient;
using DevExpress.Xpf.Core;
using System.Reflection.Emit;
using System.Runtime.ExceptionServices;
using DevExpress.Xpf.Editors;
using AlnoRexWMS.Settings;


namespace AlnoRexWorkflows.Windows
{
    /// <summary>
    /// Interaction logic for ChooseFinalInvoiceWindow.xaml
    /// </summary>
    public partial class ChooseFinalInvoiceWindow : ThemedWindow
    {
        
        /// <summary>
        /// Subfolder under `RptPath` that holds the printable forms. Both the form list and the
        /// print paths are built as `RptPath + folder + "\\" + name`.
        /// </summary>
        private string folder = "Invoices";
        /// <summary>
        /// Id of the source document. It becomes the new invoice's `FirstInvoiceID` and is passed
        /// as report parameter 0 when printing, rather than the id of the newly saved invoice.
        /// </summary>
        private string DOCID;
        private RestRequests request;
        private DataSet dsInvoiceTypes;
        /// <summary>
        /// Filled in `Set` from the settings row named `WorkflowsFinalWDot`; it stays null when
        /// that row is missing or its value is empty.
        /// </summary>
        private string FinalWdotID;
        private DataSet dsSettings;
        private Views.InvoiceDetails invoiceDetails;
        /// <summary>
        /// One entry per active department row loaded in `Set`, ordered by description.
        /// </summary>
        public ObservableCollection<Model> Departments;

        private MainWindow parentWindow;

        /// <summary>
        /// A new collection built from each item's `Copy()` result, so grid edits and the quantity
        /// rewrites in `Set` act on this collection rather than the caller's.
        /// </summary>
        private ObservableCollection<Item> selectedItems;

        private List<string> forms;

        /// <summary>
        /// `Set` is async void and returns at its first await, so `PreparePrinting` runs before the
        /// invoice types and items are loaded. Fields are assigned before `InitializeComponent` so
        /// later handlers can read them.
        /// </summary>
        public ChooseFinalInvoiceWindow(MainWindow parentWindow, Views.InvoiceDetails invoiceDetails,string DOCID, ObservableCollection<Item> selectedItems)
        {
            this.DOCID = DOCID;
            this.selectedItems = new ObservableCollection<Item>(selectedItems.Select(i => i.Copy()));
            this.parentWindow = parentWindow;
            this.invoiceDetails = invoiceDetails;
            request = new RestRequests();
            Departments = new ObservableCollection<Model>();
            InitializeComponent();
            Set();
            PreparePrinting();
        }

        /// <summary>
        /// Loads three datasets one after another, binds the type combo, adjusts item quantities
        /// and binds the grid. Any failure is logged and shown, and every step after it is skipped,
        /// which can leave the grid unbound.
        /// </summary>
        public async void Set()
        {
            try
            {
                // Invoice types are limited to links that are active for the current user's
                // department and whose WMS type code is '02'. The returned ID becomes
                // `invoice.Type` on save.
                dsInvoiceTypes = await request.FillMobileCombobox(
                    "WDOT.ID,WDOT.CODE + ' ' +WDOT.NOTES AS DESCRIPTION,TTS.CREDIT AS CREDIT1,TTS.DEBIT AS DEBIT1,TTS2.CREDIT AS CREDIT2,TTS2.DEBIT AS DEBIT2,WMSDotType.CODE AS WMSTYPECODE,TYPE,ISLOTTRACKING,ISSNTRACKING",
                    "WFLinkWDOTDeparments a " +
                    "inner join wdot on wdot.id=wdotid " +
                    "inner join TTS on TTS.ID=TTSID " +
                    "left join TTS TTS2 on TTS2.ID=TTSID2 " +
                    "inner join WMSDotType on wdot.WMSTYPE=WMSDotType.ID " +
                    "where WFDepartmentID=" + parentWindow.currentUser.department.ID + " and a.ACTIVE=1 and WMSDOTTYPE.code = '02'");
                dsSettings = await request.FillMobileCombobox("Name,Value1,Notes", "MBDevGenSettings");
                DataSet dsDp = await request.FillMobileCombobox("ID,Description,ISFINALDEST,WARID", "WFDepartment where active=1 order by Description");
                // `Boolean.Parse` on `ISFINALDEST` throws for anything other than true/false text.
                // That jumps to the catch block before the types and items are bound.
                foreach (DataRow row in dsDp.Tables[0].Rows)
                {
                    Departments.Add(new Model()
                    {
                        ID = row["ID"].ToString(),
                        Description = row["Description"].ToString(),
                        Bool1 = Boolean.Parse(row["ISFINALDEST"].ToString()),
                        Number1 = row["WARID"].ToString()
                    });
                }
                cbType.ItemsSource = dsInvoiceTypes.Tables[0].AsDataView();
                cbType.DisplayMember = "DESCRIPTION";
                cbType.ValueMember = "ID";
                // With exactly one allowed type it is preselected and focus moves to the copies
                // box, so the user can go straight to the count.
                if (dsInvoiceTypes.Tables[0].Rows.Count == 1)
                {
                    cbType.SelectedIndex = 0;
                    teCopies.Focus();
                }

                // Both fields are set to the outstanding amount. For example, Quantity 10 and
                // PQuantity 4 give 6 in both, and 6 then becomes the cap that `BtnSave_Click`
                // checks the edited Quantity against.
                foreach (Item item in selectedItems)
                {
                    item.PreviousQuantity = item.Quantity - item.PQuantity;
                    item.Quantity = item.Quantity - item.PQuantity;
                }

                // The settings lookup runs twice; an empty value is normalised to null.
                FinalWdotID = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsFinalWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "WorkflowsFinalWDot").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                // The grid is bound only after the quantities are rewritten, so it shows the
                // outstanding amounts.
                gcItems.ItemsSource = selectedItems;
            }
            catch (Exception ex)
            {
                SetError.NewError("InvoiceTypePicker", $"{ex}", $"{ex.Message}");
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        
        /// <summary>
        /// Validates the type and quantities, then asks the server to check the invoice. Depending
        /// on the answer it posts the invoice, offers printing, refreshes the details view and
        /// closes. If no type is selected, nothing happens.
        /// </summary>
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            // Set once the caps in `PreviousQuantity` have been moved into `Difference`, so that
            // `finally` restores them on every exit after that point, including exceptions.
            bool limitsCleared = false;
            try
            {
                if (cbType.SelectedIndex != -1)
                {                    
                    using (new WaitCursor())
                    {
                        string message = "";

                        // A copy of the source invoice gets a fresh GUID and cleared date and
                        // time. Its notes and copy count come from this window's editors.
                        WMSInvoice invoice = invoiceDetails.invoice.Copy();

                        invoice.FirstInvoiceID = DOCID;
                        invoice.ID = Guid.NewGuid().ToString();
                        invoice.Date = null;
                        invoice.Time = null;
                        invoice.Notes = teNotes.Text;
                        // `decimal.Parse` throws on non-numeric text. The exception lands in the
                        // catch block before any limits are touched.
                        invoice.Number0 = string.IsNullOrEmpty(teCopies.Text) ? invoice.Number0 : decimal.Parse(teCopies.Text);

                        DataRowView dataRow = cbType.SelectedItem as DataRowView;


                        if (cbType.EditValue == null) message += "Επιλέξτε τύπο παραστατικού" + Environment.NewLine;
                        else
                        {
                            invoice.Type = cbType.EditValue.ToString();
                        }

                        // A line is rejected when its edited Quantity is above its cap. For
                        // example, cap 6 and Quantity 7 add a message, and the save stops at the
                        // error box.
                        foreach (Item item in selectedItems)
                        {
                            if (item.PreviousQuantity < item.Quantity)
                                message += $"Μεγαλύτερη ποσότητα από την ζητούμενη για το είδος {item.Code}!" +
                                           Environment.NewLine;
                        }

                        if (string.IsNullOrEmpty(message))
                        {
                            // The cap is parked in `Difference` and `PreviousQuantity` is zeroed
                            // while the invoice, whose `Lines` is this same collection, is checked
                            // and posted.
                            foreach (Item item in selectedItems)
                            {
                                item.Difference = item.PreviousQuantity;
                                item.PreviousQuantity = 0;
                            }
                            limitsCleared = true;

                            invoice.Status = "0";
                            invoice.Lines = selectedItems;
                            
                            string CheckWmsInvoiceMessage = String.Empty;

                            // The reply is read as '#'-separated code/text pairs. For example,
                            // "1#Low stock#2#" splits into ["1","Low stock","2",""]: i=0 adds the
                            // warning and i=2 marks the invoice as passed.
                            CheckWmsInvoiceMessage = await request.CheckWMSInvoice(invoice);

                            bool isChecked  = false;
                            bool forbid = false;
                            string[] SplitMessage = CheckWmsInvoiceMessage.Split('#');
                            if (SplitMessage.Length != 0)
                            {
                                   for (int i = 0; i < SplitMessage.Length; i += 2)
                                   {
                                       // Code "0" is blocking, "1" is a warning, and "2" means the
                                       // checks passed. Any other code is ignored.
                                       if (SplitMessage[i] == "0")
                                       {
                                           forbid = true;
                                           message += SplitMessage[i + 1] + Environment.NewLine;
                                       }

                                       else if (SplitMessage[i] == "1")
                                       {
                                           message += SplitMessage[i + 1] + Environment.NewLine;
                                       }
                                       else if (SplitMessage[i] == "2")
                                       {
                                           isChecked = true;
                                       }
                                   }

                                   // A blocking code always wins, even if a pass code was also
                                   // returned.
                                   if (forbid)
                                   {
                                       DXMessageBox.Show(message, "Το παραστατικό δεν πέρασε τους ελέγχους!",
                                           MessageBoxButton.OK, MessageBoxImage.Error);
                                       isChecked = false;
                                   }

                                   else if (!string.IsNullOrEmpty(message))
                                   {
                                       // With warnings only, the user's Yes/No decides whether to
                                       // post, whether or not a pass code was returned.
                                       MessageBoxResult result = DXMessageBox.Show(message + Environment.NewLine + "Συνέχεια;", "Έλεγχοι παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Warning);

                                       isChecked = result == MessageBoxResult.Yes;
                                   }

                                   // When the reply had no pass code and no messages, `isChecked`
                                   // stays false and nothing is shown; the caps are just restored.
                                   if (isChecked)
                                   {

                                       invoice.CreatedUsername = parentWindow.currentUser.FullName;

                                       int result = await request.PostWMSInvoice(invoice);
                                       // A positive result from `PostWMSInvoice` is treated as
                                       // success; zero or below shows a failure box and leaves the
                                       // window open.
                                       if (result > 0)
                                       {
                                           DXMessageBox.Show("Το παραστατικό αποθηκεύτηκε!", "Επιτυχία!",
                                                   MessageBoxButton.OK, MessageBoxImage.Information);

                                           // Printing is offered only when both a form and a
                                           // printer are already chosen. It reuses the print
                                           // handler with null arguments, which that handler never
                                           // reads.
                                           if (cbForm.EditValue != null && cbPrinter.EditValue != null)
                                           {

                                               MessageBoxResult result3 = DXMessageBox.Show("Θέλετε να εκτυπώσετε την επιλεγμένη φόρμα;", "Εκτύπωση παραστατικού", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                                               if (result3 == MessageBoxResult.Yes)
                                               {
                                                   BtnPrint_Click(null, null);
                                               }
                                           }

                                           // The parent details view is refreshed before this
                                           // window closes.
                                           invoiceDetails.SetWDOC();
                                           this.Close();
                                       }
                                       else
                                       {
                                           DXMessageBox.Show("Το παραστατικό δεν αποθηκεύτηκε!", "Σφάλμα!",
                                               MessageBoxButton.OK, MessageBoxImage.Error);
                                       }
                                   }
                                   else
                                   {
                                       // Caps are restored here so a retry checks against the
                                       // original limits. The `finally` block repeats this with
                                       // the same values.
                                       foreach (Item item in selectedItems)
                                       {
                                           item.PreviousQuantity = item.Difference;
                                       }
                                   }
                            }
                        }
                        else
                        {
                            DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("SaveInvoiceClick", $"{ex}", $"{ex.Message}");
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // Runs after success, rejection or an exception once the caps were cleared, so
                // `PreviousQuantity` always returns to its saved value.
                if (limitsCleared)
                    foreach (Item item in selectedItems)
                        item.PreviousQuantity = item.Difference;
            }
        }

        private void cbType_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                SetError.NewError("cbType_SelectedIndexChanged", $"{ex}", $"{ex.Message}");
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        
        #region Προβολή - Εκτύπωση

        /// <summary>
        /// Lists installed printers and the file names in the forms folder, then reselects the last
        /// form and printer saved in user settings. A missing folder throws after the printer list
        /// is bound, and the error is only logged, with no message box.
        /// </summary>
        public void PreparePrinting()
        {
            try
            {
                cbPrinter.ItemsSource = System.Drawing.Printing.PrinterSettings.InstalledPrinters;
                forms = new List<string>();
                string[] files = Directory.GetFiles(Properties.Settings.Default.RptPath + folder + "\\");
                foreach (string s in files)
                    forms.Add(Path.GetFileName(s));
                cbForm.ItemsSource = forms;


                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastFinalForm))
                    cbForm.EditValue = Properties.Settings.Default.LastFinalForm;

                if (!string.IsNullOrEmpty(Properties.Settings.Default.LastFinalPrinter))
                    cbPrinter.EditValue = Properties.Settings.Default.LastFinalPrinter;
            }
            catch (Exception ex)
            {
                SetError.NewError("PreparePrinting", $"{ex}", $"{ex.Message}");
            }
        }

        /// <summary>
        /// Prints the chosen form for `DOCID`. `.rpt` files go through Crystal Reports here; any
        /// other file is handed to `PrintDevExpress`.
        /// </summary>
        private void BtnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                 if (cbForm.EditValue != null && cbPrinter.EditValue != null)
                {
                    string formName = cbForm.EditValue?.ToString();
                    string printername = cbPrinter.EditValue?.ToString();
                    int Copies = 1;
                    // Empty, zero or negative copy counts fall back to 1. Text that is not an
                    // integer, such as "2.5", makes `int.Parse` throw, and the error is logged and
                    // shown.
                    if (string.IsNullOrEmpty(teCopies.Text) || !(int.Parse(teCopies.Text) > 0))
                    {
                        Copies = 1;
                    }
                    else
                    {
                        Copies = int.Parse(teCopies.Text);
                    }

                    if (cbForm.EditValue != null && cbPrinter.EditValue != null)
                    {

                        // The early return skips the settings save below, because
                        // `PrintDevExpress` saves the last form and printer itself.
                        if (!cbForm.EditValue.ToString().EndsWith(".rpt"))
                        {
                            PrintDevExpress();
                            return;
                        }

                        // Database credentials come from the first row of the MobileConnection
                        // table and are trimmed before logon.
                        DataTable connection = ReadXml.Connection.Tables["MobileConnection"];
                        DataRow connrow = connection.Rows[0];
                        using (CrystalDecisions.CrystalReports.Engine.ReportDocument rep = new CrystalDecisions.CrystalReports.Engine.ReportDocument())
                        {

                            string fileName = Properties.Settings.Default.RptPath + folder + "\\" + formName;
                            rep.Load(fileName);
                            rep.SetDatabaseLogon(connrow["UserID"].ToString().Trim(), connrow["Password"].ToString().Trim());
                            rep.SetParameterValue(0, DOCID);
                            rep.PrintOptions.PrinterName = printername;
                            // Collated printing; a start and end page of 0 print the whole report.
                            rep.PrintToPrinter(Copies, true, 0, 0);

                            // The form and printer are remembered only after printing returns
                            // without throwing.
                            Properties.Settings.Default.LastFinalPrinter = cbPrinter.EditValue.ToString();
                            Properties.Settings.Default.LastFinalForm = cbForm.EditValue.ToString();
                            Properties.Settings.Default.Save();

                        }
                    }
                }
                else
                {
                    DXMessageBox.Show("Επιλέξτε φόρμα εκτύπωσης και εκτυπωτή!!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PrintError", $"{ex}", $"{ex.Message}");
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Async void, so `BtnPrint_Click` returns before printing ends, and failures are caught
        /// and shown here. The layout file is loaded, parameter 0 is set to `DOCID`, the report is
        /// rendered through `RenderReport`, and the result is sent to the chosen printer.
        /// </summary>
        private async void PrintDevExpress()
        {
            try
            {
               using (new WaitCursor())
                {
                    string printername = cbPrinter.EditValue.ToString();
                    string formName = cbForm.EditValue?.ToString();
                    int Copies = 1;
                    if (string.IsNullOrEmpty(teCopies.Text) || !(int.Parse(teCopies.Text) > 0))
                    {
                        Copies = 1;
                    }
                    else
                    {
                        Copies = int.Parse(teCopies.Text);
                    }

                    string formpath = Properties.Settings.Default.RptPath + folder + "\\" + formName;

                    DevExpress.XtraReports.UI.XtraReport report = new DevExpress.XtraReports.UI.XtraReport();

                    report.LoadLayout(formpath);

                    report.Parameters[0].Value = DOCID;

                    DevExpress.XtraReports.UI.XtraReport resultReport = await request.RenderReport(report);

                    // Suppresses the print progress dialog during printing.
                    resultReport.PrintingSystem.ShowPrintStatusDialog = false;

                    resultReport.PrinterName = printername;

                    // The copy count is applied to the print document when printing starts, after
                    // being narrowed to short.
                    resultReport.PrintingSystem.StartPrint += new DevExpress.XtraPrinting.PrintDocumentEventHandler((object s, DevExpress.XtraPrinting.PrintDocumentEventArgs e) =>
                    {
                        e.PrintDocument.PrinterSettings.Copies = (short)Copies;
                    });

                    resultReport.Print();

                    Properties.Settings.Default.LastFinalPrinter = cbPrinter.EditValue.ToString();
                    Properties.Settings.Default.LastFinalForm = cbForm.EditValue.ToString();
                    Properties.Settings.Default.Save();
                }
            }
            catch (Exception ex)
            {
                AlnoRexWorkflows.Functions.SetError.NewError("PreviewDevExpress", $"{ex}", $"{ex.Message}");
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Supplies SQL Server connection parameters built from the four fields below, using SQL
        /// Server authentication.
        /// </summary>
        private void Form1_ConfigureDataConnection(object sender, DevExpress.DataAccess.Sql.ConfigureDataConnectionEventArgs e)
        {
            e.ConnectionParameters = new DevExpress.DataAccess.ConnectionParameters.MsSqlConnectionParameters(ServerName, DatabaseName, UserID, Password, DevExpress.DataAccess.ConnectionParameters.MsSqlAuthorizationType.SqlServer);
        }

        #endregion

        /// <summary>
        /// These four fields supply the connection details read by `Form1_ConfigureDataConnection`.
        /// </summary>
        private string ServerName;

        private string DatabaseName;

        private string UserID;

        private string Password;




    }
}
