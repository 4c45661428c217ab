/*
 * Prints a Crystal Reports form for each item, with a copy count per item, to a printer chosen
 * from the installed printers. Set fills the printer list and lists the report files in the
 * RptPath subfolder named by folder. It also shows only the copy count, code, description and
 * serial columns, and starts every item at one copy. BtnPrint_Click then loads the chosen form
 * once for each item with a positive count, logs on with the mobile connection's credentials,
 * passes the item's ID as the first parameter and prints that many copies. The window closes only
 * after the loop has gone through every item.
 */
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using DevExpress.Xpf.Editors;
using AlnoRex3PL.Functions;
using AlnoRexWMS.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows;

namespace AlnoRex3PL.Windows
{
    /// <summary>
    /// Interaction logic for PrintCopiesWindow.xaml
    /// </summary>
    public partial class PrintCopiesWindow
    {

        ObservableCollection<AlnoRexWMS.Entities.Item> Items;
        string Form;
        string Printer;
        string formpath;
        List<string> forms;
        string PrinterNickname;
        /// <summary>
        /// Subfolder name under RptPath whose report files are offered in cbForm.
        /// </summary>
        public string folder { get; set; }


        RestRequests request;
        public PrintCopiesWindow(ObservableCollection<AlnoRexWMS.Entities.Item> Items, string folder)
        {
            // The grid binds to a new collection built from each item's Copy() result, not to the
            // caller's collection.
            this.Items = new ObservableCollection<AlnoRexWMS.Entities.Item>(Items.Select(i => i.Copy()));
            this.folder = folder;
            request = new RestRequests();
            InitializeComponent();
            Set();

        }
        public void Set()
        {
            try
            {
                cbPrinter.ItemsSource = PrinterSettings.InstalledPrinters;
                forms = new List<string>();
                // Only file names are kept for the combo box; the print step rebuilds the full
                // path from the same RptPath and folder. A missing folder throws here and the
                // catch shows the message.
                var files = Directory.GetFiles(Properties.Settings.Default.RptPath + folder + "\\");
                foreach (var file in files)
                    forms.Add(Path.GetFileName(file));
                cbForm.ItemsSource = forms;
                // Preselects the first file, in the order GetFiles returned them.
                cbForm.SelectedIndex = 0;
                gcItems.ItemsSource = Items;
                // Hides and locks every generated column first, so only the four set up below are
                // shown and only Quantity can be edited.
                for (int i = 0; i < gcItems.Columns.Count; i++)
                {
                    gcItems.Columns[i].Visible = false;
                    gcItems.Columns[i].ReadOnly = true;
                }
                gcItems.Columns["Quantity"].Header = "Αντίγραφα";
                gcItems.Columns["Quantity"].Visible = true;
                gcItems.Columns["Quantity"].VisibleIndex = 0;
                gcItems.Columns["Quantity"].ReadOnly = false;

                gcItems.Columns["Code"].Header = "Κωδικός";
                gcItems.Columns["Code"].Visible = true;

                gcItems.Columns["Description"].Header = "Περιγραφή";
                gcItems.Columns["Description"].Visible = true;

                gcItems.Columns["SNCode"].Header = "S/N";
                gcItems.Columns["SNCode"].Visible = true;

                // Quantity is used as the copy count, and every item starts at one copy whatever
                // its quantity was.
                foreach (AlnoRexWMS.Entities.Item i in Items)
                {
                    i.Quantity = 1;
                }


            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private async void BtnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                foreach (AlnoRexWMS.Entities.Item invoiceRow in Items)
                {
                    string ID = invoiceRow.ID;
                    int Copies = 0;
                    // Goes through ToString before Int32.Parse; a value that is not a whole number
                    // throws, and the catch ends the whole run.
                    Copies = Int32.Parse(invoiceRow.Quantity.ToString());
                    // Items set to zero copies are skipped.
                    if (Copies > 0)
                    {
                        using (new WaitCursor())
                        {
                            DataTable dtGlx = AlnoRexWMS.Settings.ReadXml.Galaxy;
                            DataRow drGlx = dtGlx.Rows[0];
                            DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                            HTMLFormatOptions CrFormatTypeOptions = new HTMLFormatOptions();
                            ReportDocument cryRpt = new ReportDocument();

                            // A new ReportDocument is loaded for each item, from the form
                            // currently selected in cbForm.
                            cryRpt.Load(Properties.Settings.Default.RptPath + folder + "\\" + cbForm.EditValue.ToString());
                            DataTable dtConG = new DataTable();
                            dtConG = AlnoRexWMS.Settings.ReadXml.Connection.Tables["MobileConnection"];
                            DataRow row = dtConG.Rows[0];

                            // The trimmed UserID and Password from the first row of the
                            // MobileConnection table are used for the report's database logon.
                            cryRpt.SetDatabaseLogon(row["UserID"].ToString().Trim(), row["Password"].ToString().Trim());

                            // The item's ID fills the report's first parameter, so each load
                            // prints for that ID.
                            cryRpt.SetParameterValue(0, ID);

                            ExportOptions CrExportOptions = cryRpt.ExportOptions;
                            CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                            CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                            CrExportOptions.FormatOptions = CrFormatTypeOptions;

                            cryRpt.PrintOptions.PrinterName = cbPrinter.EditValue.ToString();
                            // Prints Copies collated copies; 0 as both start and end page prints
                            // all pages.
                            cryRpt.PrintToPrinter(Copies, true, 0, 0);
                            // Closes this report before the next item loads its own.
                            cryRpt.Close();
                        }
                    }
                }

                // Reached only if no item threw; after an exception, earlier items are already
                // printed and the window stays open.
                Close();
            }
            catch (Exception ex)
            {
                SetError.NewError("PrintError", ex.ToString(), ex.Message);
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
