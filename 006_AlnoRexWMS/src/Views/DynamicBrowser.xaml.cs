/*
 * Shows a single grid whose data source depends on Code. ORGVW_TEMPDOC reads a back-office view
 * chosen by the BackOffice setting. "errors", in any letter case, reads the sync error log with
 * translated messages. Any other code loads the named browser through GetBrowser. After binding,
 * columns whose header contains "ID" are hidden and the rest are best-fitted.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Functions;
using System;
using System.Data;
using System.Reflection.Emit;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRexWMS.Views
{
    public partial class DynamicBrowser : UserControl
    {
        RestRequests request;

        DataSet dsBrowser;

        MainWindow parentWindow;
        string Code;
        string Type;
        public virtual System.Data.DataRowView Row { get; set; }
        public DynamicBrowser(string Code, MainWindow parentWindow, string Type)
        {
            this.Code = Code;
            this.parentWindow = parentWindow;
            this.Type = Type;

            request = new RestRequests();
            InitializeComponent();
            Set();
        }

        public async void Set()
        {
            try
            {
                using (new Models.WaitCursor())
                {
                    if (Code == "ORGVW_TEMPDOC")
                    {
                        // Reads the first row of the BackOfficeType settings table. A non-numeric
                        // value makes int.Parse throw, which the catch below logs and shows.
                        // Values 2 and 4 select the Z_ view.
                        int BackOFficeType = int.Parse(Settings.ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());

                        if (BackOFficeType == 2 || BackOFficeType == 4)
                        {
                            dsBrowser = await request.FillBackOfficeCombobox("*", "Z_ORGVW_TEMPDOC");
                        }
                        else
                        {
                            dsBrowser = await request.FillBackOfficeCombobox("*", "ORGVW_TEMPDOC");
                        }

                    }
                    else if (Code.ToUpper() == "ERRORS")
                    {
                        // For each error, the translation comes from the active translator with
                        // the highest Priority whose SearchText occurs in the message, with ties
                        // going to the lowest ID. Without a match the raw message is shown. Newest
                        // entries come first.
                        dsBrowser = await request.FillMobileCombobox("E.Date,E.Time,E.Type,COALESCE(T.TranslatedMessage, E.ErrorMessage) AS 'Μήνυμα',ErrorMessage,ERROR AS ERRORID", "MBSyncError E OUTER APPLY (SELECT TOP 1 T.TranslatedMessage FROM MBSyncErrorTranslator T WHERE T.Active = 1 AND E.ErrorMessage LIKE '%' + T.SearchText + '%' ORDER BY T.Priority DESC, T.ID) T ORDER BY E.Date DESC, E.Time DESC");
                        
                    }
                    else
                        dsBrowser = await request.GetBrowser(Code);


                    if (dsBrowser != null)
                    {
                        gcItems.ItemsSource = dsBrowser.Tables[0];

                        // The match is case-sensitive, so "ERRORID" and "BrmID" are hidden but
                        // "Id" stays visible.
                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcItems.Columns[i].Visible = false;

                        }

                        // Best fit runs after hiding, so widths are computed for the visible
                        // columns.
                        grvRows.BestFitColumns();
                    }


                }
                if (dsBrowser == null)
                {
                    MessageBoxResult result = DXMessageBox.Show("Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);

                }


            }
            catch (Exception ex)
            {

                SetError.NewError("InitializeBrowser", ex?.ToString() ?? "", ex.Message);


                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }

        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            // A refresh re-reads the BackOffice setting as well as the data.
            Set();
        }
    }
}
