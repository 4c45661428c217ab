/*
 * Lists the report files in one subfolder of the configured report path and opens a chosen one for
 * parameter entry. The constructor stores the owning window and folder, then Set loads each file
 * there as a Crystal Reports document into a ReportModel list bound to the listbox. Each report is
 * open only long enough to copy its summary title, subject and comments, then closed. A
 * double-click reloads that entry's stored ReportDocument from its file and hands it to a new
 * PrintParameters window; errors go to a message box and SetError.NewError.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AlnoRexWMS.Windows;
using CrystalDecisions.CrystalReports.Engine;
using DevExpress.Xpf.Core;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for PrintBrowser.xaml
    /// </summary>
    public partial class PrintBrowser : UserControl
    {
        MainWindow parentWindow;
        private string folder;
        RestRequests request;
        public PrintBrowser(MainWindow parentWindow, string folder)
        {
            InitializeComponent();
            this.parentWindow = parentWindow;
            request = new RestRequests();
            this.folder = folder;
            Set();
        }
        private async void Set()
        {
            try
            {
                using (new WaitCursor())
                {
                    // The path is joined by plain concatenation, so RptPath must end with a
                    // separator: RptPath "C:\Reports\" and folder "Sales" give
                    // "C:\Reports\Sales\". With no search pattern every file there reaches Load,
                    // and one that fails ends the loop in the catch.
                    var filePaths = Directory.GetFiles(Properties.Settings.Default.RptPath + folder + @"\");
                    ObservableCollection<ReportModel> filenames = new ObservableCollection<ReportModel>();
                    foreach (var file in filePaths)
                    {
                        ReportDocument cryRpt = new ReportDocument();
                        cryRpt.Load(file);
                        // AA is the 1-based position, read from Count before the add: the first
                        // file gets 1, the third gets 3.
                        filenames.Add(new ReportModel { AA = (filenames.Count + 1), reportDocument = cryRpt, FileName = file, Title = cryRpt.SummaryInfo.ReportTitle, Subject = cryRpt.SummaryInfo.ReportSubject, Comments = cryRpt.SummaryInfo.ReportComments });
                        cryRpt.Close();
                    }
                    // Bound only after every file has loaded, so a failure part-way shows none of
                    // the partial list.
                    listbox.ItemsSource = filenames;
                }
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
                SetError.NewError("InitializePrinterBrowser", ex?.ToString() ?? "", ex.Message);
            }
        }
        /// <summary>
        /// One row per report file; FileName is the full path from GetFiles, which the double-click
        /// handler needs to reload the document.
        /// </summary>
        public class ReportModel
        {
            public int AA { get; set; }
            public string Title { get; set; }
            public string Subject { get; set; }
            public string Comments { get; set; }
            public string FileName { get; set; }
            public ReportDocument reportDocument { get; set; }
        }
        private void Listbox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // SelectedItem is null when nothing is selected, and then nothing opens.
                var selRepDoc = listbox.SelectedItem as ReportModel;
                if (selRepDoc != null) {
                    // The same ReportDocument instance is reused on every double-click of this
                    // entry. It was closed once the list was read, so it is reloaded from its
                    // file before PrintParameters gets it.
                    selRepDoc.reportDocument.Load(selRepDoc.FileName);
                    var formFilter = new PrintParameters(selRepDoc.reportDocument);
                    formFilter.Show();
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("DoubleClickPrintBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
    }
}
