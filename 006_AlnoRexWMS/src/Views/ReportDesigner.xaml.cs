/*
 * Hosts a DevExpress report designer inside a control owned by the main window. Construction binds
 * the control to itself, builds the XAML, then runs Set, which reads the first Galaxy settings row
 * and creates the REST helper, logging and showing any failure. The closing handler reads the main
 * window's applicationClosing flag to keep the last document open unless the application is
 * shutting down.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.PdfViewer;
using DevExpress.Xpf.Reports.UserDesigner;
using DevExpress.XtraReports.UI;
using AlnoRexWMS.Functions;
using RestSharp;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for ReportDesigner.xaml
    /// </summary>
    public partial class ReportDesigner : UserControl
    {
        private MainWindow parentWindow;
        private RestRequests request;
        private DataSet dsBarcodePatterns;
        public ReportDesigner(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            this.DataContext = this;
            this.InitializeComponent();
            Set();
        }

        public async void Set()
        {
            try
            {
                DataTable dtGlx = Settings.ReadXml.Galaxy;
                // An empty Galaxy table makes Rows[0] throw; the catch below logs it under
                // InitializeReportDesigner and shows the message.
                DataRow drGlx = dtGlx.Rows[0];
                request = new RestRequests() ;
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeReportDesigner", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void ReportDesigner_DocumentClosing(object sender, ReportDesignerDocumentClosingEventArgs e)
{
    try
    {
        DevExpress.Xpf.Reports.UserDesigner.ReportDesigner designer = sender as DevExpress.Xpf.Reports.UserDesigner.ReportDesigner;
        // Example: with one document open and the app not closing, Count is 1, so the close is
        // cancelled; an error during this check leaves Cancel unchanged.
        if (designer != null && (designer.Documents.Count <= 1 && !parentWindow.applicationClosing)){
            e.Cancel = true;
                        }
            }
            catch (Exception)
            {
            }
        }
    }
}
