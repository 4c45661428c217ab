/*
 * Hosts a report designer that refuses to close its last open document. Set only creates a
 * RestRequests instance and logs and shows any failure to do so.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;
using System;
using System.Windows;
using System.Windows.Controls;
using AlnoRexUser.Functions;


namespace AlnoRexUser.Views
{
    public partial class ReportDesigner : UserControl
    {
        #region Objects

        MainWindow parentWindow;
        RestRequests request;
        System.Data.DataSet dsBarcodePatterns;

        #endregion


        #region Constructors

        public ReportDesigner(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            DataContext = this;

            InitializeComponent();
            // Set runs after InitializeComponent, so the designer exists before the request object
            // is created.
            Set();
        }

        #endregion

        #region Methods

        public async void Set()
        {
            try
            {
                request = new RestRequests();
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeReportDesigner", ex?.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Receives close requests from the designer, which is the sender.
        /// </summary>
        private void ReportDesigner_DocumentClosing(object sender, DevExpress.Xpf.Reports.UserDesigner.ReportDesignerDocumentClosingEventArgs e)
        {
            // Any exception is caught and discarded, leaving e.Cancel unchanged.
            try
            {
                var reportDesigner = sender as DevExpress.Xpf.Reports.UserDesigner.ReportDesigner;
                if (reportDesigner != null)
                {
                    // With one document open, the close is cancelled; with two, it proceeds.
                    if (reportDesigner.Documents.Count <= 1)
                    {
                        e.Cancel = true;
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        #endregion
    }
}
