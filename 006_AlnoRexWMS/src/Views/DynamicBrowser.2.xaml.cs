/*
 * Shows one grid of rows for the given Code, with no detail grid. Set loads a back-office view for
 * ORGVW_TEMPDOC and calls GetBrowser for any other code. It binds the first table, hides ID-like
 * columns and fits the widths. The constructor and the refresh button both call Set.
 */
using System;
using System.Windows;
using System.Data;
using AlnoRexWMS.Models;
using AlnoRexWMS.Functions;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Mvvm;
using DevExpress.Xpf.Editors;
using AlnoRexWMS.Settings;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for DynamicBrowser.xaml
    /// </summary>
    public partial class DynamicBrowser
    {
        #region FIELDS
        private RestRequests request;
        private DataSet dsBrowser;
        private MainWindow parentWindow;
        string Code;
        string Type;
        #endregion

        public virtual DataRowView Row { get; set; }

        public DynamicBrowser(string Code, MainWindow parentWindow, string Type)
        {
            this.Code = Code;
            this.parentWindow = parentWindow;
            this.Type = Type;
            request = new RestRequests();
            InitializeComponent();

            Set();
        }

        /// <summary>
        /// Async void: the constructor and the refresh handler do not wait for it, so every
        /// exception is handled inside.
        /// </summary>
        public async void Set()
        {
            try
            {
                using (new WaitCursor())
                {
                    if (Code == "ORGVW_TEMPDOC")
                    {
                        // Comes from the first row of the BackOfficeType table. A bad value throws
                        // here and is caught below.
                        int BackOFficeType = int.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());

                        // Types 2 and 4 read the Z_ORGVW_TEMPDOC view; all other types read
                        // ORGVW_TEMPDOC.
                        if (BackOFficeType == 2 || BackOFficeType == 4)
                        {
                            dsBrowser = await request.FillBackOfficeCombobox("*", "Z_ORGVW_TEMPDOC");
                        }
                        else
                        {
                            dsBrowser = await request.FillBackOfficeCombobox("*", "ORGVW_TEMPDOC");
                        }
                    }
                    else dsBrowser = await request.GetBrowser(Code);

                    if (dsBrowser != null)
                    {
                        gcItems.ItemsSource = dsBrowser.Tables[0];
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            // Case-sensitive substring test: "ID" and "BOID" are hidden, and so is
                            // any caption that contains "ID".
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID")) gcItems.Columns[i].Visible = false;
                        }
                        // Fitted after hiding, so only the visible columns are measured.
                        grvRows.BestFitColumns();
                    }
                }
                // The message is shown after the wait cursor is disposed; on failure the grid
                // keeps its earlier rows.
                if (dsBrowser == null)
                {
                    DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeBrowser", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error, MessageBoxResult.None);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }
    }
}
