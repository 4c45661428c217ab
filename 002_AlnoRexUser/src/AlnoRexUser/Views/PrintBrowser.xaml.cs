/*
 * Lists the report files in one configured folder and opens a parameter window for the one the
 * user double-clicks. At construction, Set scans the folder. It keeps .rpt files as Crystal
 * ReportDocument entries and keeps any other file that loads as a DevExpress layout as an
 * XtraReport entry, numbering them in order. The double-click handler reloads a Crystal document
 * from its stored path before passing either kind to PrintParameters. Failures in either step are
 * logged through SetError and shown in a message box.
 */
using AlnoRexWMS.Windows;
using CrystalDecisions.CrystalReports.Engine;
using DevExpress.Xpf.Core;
using DevExpress.XtraReports.UI;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using AlnoRexUser.Windows;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexUser.Views
{
    public partial class PrintBrowser : UserControl
    {
        private MainWindow parentWindow;
        private string folder;
        public PrintBrowser(MainWindow parentWindow, string folder)
        {
            InitializeComponent();
            this.parentWindow = parentWindow;
            this.folder = folder;
            Set();
        }

        private void Set()
        {
            try
            {
                using (new WaitCursor())
                {
                    // No separator is inserted between RptPath and folder, so RptPath has to
                    // supply its own trailing backslash.
                    string[] files = System.IO.Directory.GetFiles(Properties.Settings.Default.RptPath + folder + "\\");

                    ObservableCollection<ReportModel> collection = new ObservableCollection<ReportModel>();

                    foreach (var file in files)
                    {
                        // The check ignores case, so "Sales.RPT" is also treated as a Crystal
                        // report.
                        if (file.EndsWith(".rpt", StringComparison.OrdinalIgnoreCase))
                        {
                            var rptReportDocument = new ReportDocument();
                            rptReportDocument.Load(file);
                            // AA is taken from the count before the add, so entries are numbered
                            // 1, 2, 3 in list order.
                            collection.Add(new ReportModel { AA = collection.Count + 1, reportDocument = rptReportDocument, FileName = file, Title = rptReportDocument.SummaryInfo.ReportTitle, Subject = rptReportDocument.SummaryInfo.ReportSubject, Comments = rptReportDocument.SummaryInfo.ReportComments });
                            // The document is closed once its summary text has been copied, which
                            // is why the double-click handler loads it again from FileName.
                            rptReportDocument.Close();
                        }
                        else
                        {
                            var rptReportDevexpress = new DevExpress.XtraReports.UI.XtraReport();
                            try
                            {
                                rptReportDevexpress.LoadLayout(file);
                            }
                            catch (Exception)
                            {
                                rptReportDevexpress.Dispose();
                                continue;
                            }
                            // FileName stays null for DevExpress entries, and DisplayName fills
                            // all three text columns.
                            collection.Add(new ReportModel { AA = collection.Count + 1, reportDevexpress = rptReportDevexpress, Title = rptReportDevexpress.DisplayName, Subject = rptReportDevexpress.DisplayName, Comments = rptReportDevexpress.DisplayName });
                        }
                    }
                    // The list is bound only after the whole scan, so an exception partway through
                    // leaves it unbound.
                    listbox.ItemsSource = collection;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializePrinterBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        public class ReportModel
        {
            public int AA { get; set; }
            public string Title { get; set; }
            public string Subject { get; set; }
            public string Comments { get; set; }
            public string FileName { get; set; }
            public ReportDocument reportDocument { get; set; }
            public XtraReport reportDevexpress { get; set; }
        }

        private void Listbox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var temp = listbox.SelectedItem as ReportModel;
                if (temp != null)
                {
                    // Crystal entries are checked first; an entry with neither report set is
                    // ignored.
                    if (temp.reportDocument != null)
                    {
                        temp.reportDocument.Load(temp.FileName);
                        PrintParameters frm = new PrintParameters(temp.reportDocument);
                        frm.Show();
                    }
                    else if (temp.reportDevexpress != null)
                    {
                        PrintParameters frm = new PrintParameters(temp.reportDevexpress);
                        frm.Show();
                    }
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("DoubleClickPrintBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
