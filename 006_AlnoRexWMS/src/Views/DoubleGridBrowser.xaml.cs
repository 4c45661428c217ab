using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Models;
using AlnoRexWMS.Functions;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AlnoRexWMS.Views
{
    public partial class DoubleGridBrowser : UserControl
    {
        RestRequests request;

        DataSet dsBrowser;
        DataSet dsDetailsBrowser;

        MainWindow parentWindow;
        string Code;
        public virtual System.Data.DataRowView Row { get; set; }
        public DoubleGridBrowser(string Code, MainWindow parentWindow)
        {
            this.Code = Code;
            this.parentWindow = parentWindow;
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

                        gcItems.Columns[0].Visible = false;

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
                    else
                    {
                        gcItems.Columns[1].Visible = false;
                        dsBrowser = await request.GetBrowser(Code);
                       
                    }


                    if (dsBrowser != null)
                    {
                        gcItems.ItemsSource = dsBrowser.Tables[0];

                        for (int i = 0; i < gcItems.Columns.Count; i++)
                        {
                            if (gcItems.Columns[i].HeaderCaption.ToString().Contains("ID"))
                                gcItems.Columns[i].Visible = false;

                        }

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

                SetError.NewError("InitializeDoubleBrowser", ex?.ToString() ?? "", ex.Message);


                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }

        }


        private void grvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                if (Code == "WDocUnsent")
                {
                    DataRowView drv = gcItems.SelectedItem as DataRowView;

                    string nID = drv.Row["ID"].ToString();
#if !NO_INVOICEDETAILS
                    // Clients that link this view without the WMS document screen (InvoiceDetails)
                    // build with NO_INVOICEDETAILS: there the double-click opens nothing.
                    try
                    {
                        TabModel Tab = new TabModel($"Παραστατικό:" + nID.ToString(), DevExpress.Utils.DefaultBoolean.True, new InvoiceDetails("WDOD_FROM_WDOC", nID, parentWindow, "1", this), "1");

                        Boolean isExist = false;

                        foreach (TabModel tab in parentWindow.Tabs)
                        {

                            if (tab.Title == "Παραστατικό:" + nID.ToString())
                            {
                                Tab = tab;
                                isExist = true;

                                break;
                            }

                        }

                        if (isExist)
                        {
                            parentWindow.tbcMain.SelectedItem = Tab;
                        }
                        else
                        {
                            parentWindow.Tabs.Add(Tab);
                            parentWindow.tbcMain.SelectedItem = Tab;
                        }
                    }
                    catch (Exception ex)
                    {

                        SetError.NewError("OpenDetailsBrowser", ex?.ToString() ?? "", ex.Message);


                        DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

                    }
#endif



                }
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailBrowser", ex?.ToString() ?? "", ex.Message);


                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        private async void GcItems_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {
            try
            {
                DataRowView row = gcItems.SelectedItem as DataRowView;

                if (row == null)
                {
                    gcItemsDetails.ItemsSource = null;
                    return;
                }

                string ID = row.Row.ItemArray[0].ToString().Replace("'", "''");

                if (Code == "WDocUnsent")
                {
                    dsDetailsBrowser = await request.FillMobileCombobox("E.Date,E.Time,E.Type,COALESCE(T.TranslatedMessage, E.ErrorMessage) AS 'Μήνυμα',ErrorMessage,Error as ERRORID", "MBSyncError E OUTER APPLY(SELECT TOP 1 T.TranslatedMessage FROM MBSyncErrorTranslator T WHERE T.Active = 1 AND E.ErrorMessage LIKE '%' + T.SearchText + '%' ORDER BY T.Priority DESC, T.ID) T where e.Error like '%" + ID + "%' ORDER BY E.Date DESC, E.Time DESC");
                }
                else if (Code == "ORGVW_TEMPDOC")
                {
                    dsDetailsBrowser = await request.FillMobileCombobox("E.Date,E.Time,E.Type,COALESCE(T.TranslatedMessage, E.ErrorMessage) AS 'Μήνυμα',ErrorMessage,Error as ERRORID", "MBSyncError E OUTER APPLY(SELECT TOP 1 T.TranslatedMessage FROM MBSyncErrorTranslator T WHERE T.Active = 1 AND E.ErrorMessage LIKE '%' + T.SearchText + '%' ORDER BY T.Priority DESC, T.ID) T where e.Error like '%" + ID + "%' and Type='SyncBO2WMS' ORDER BY E.Date DESC, E.Time DESC");
                }

                if (dsDetailsBrowser != null)
                {
                    gcItemsDetails.ItemsSource = dsDetailsBrowser.Tables[0];
                    gcItemsDetails.Columns["ERRORID"].Visible = false;

                    grvRowsDetails.BestFitColumns();
                }
                else
                {
                    gcItemsDetails.ItemsSource = null;
                }
            }
            catch (Exception ex)
            {


                SetError.NewError("RowChangeError", ex?.ToString() ?? "", ex.Message);

                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }

        }



        private async void cancelDoc(object sender, RoutedEventArgs e)
        {
            try
            {


                DataRowView drv = gcItems.SelectedItem as DataRowView;

                string ID = drv.Row["ID"].ToString();

                if (parentWindow.CurrentTab.Type == "1")
                {
                    int result = await request.UpdateQuery("UpdateUnsentWDoc", ID);

                    if (result == 1)
                    {
                        DXMessageBox.Show("Το παραστατικό ακυρώθηκε επιτυχώς!", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);

                        gcItemsDetails.ItemsSource = null;
                        Set();
                    }
                    else
                    {
                        DXMessageBox.Show("Το παραστατικό δεν ακυρώθηκε!", "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);

                    }
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("CancelWDoc", ex?.ToString() ?? "", ex.Message);

                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);


            }

        }

        private async void retryWDoc(object sender, RoutedEventArgs e)
        {
            try
            {
                DataRowView drv = gcItems.SelectedItem as DataRowView;

                string ID = drv.Row["BOID"].ToString();

                int result = await request.UpdateQuery("RetryWDoc", ID);

                if (result == 1)
                {
                    DXMessageBox.Show("Το παραστατικό μπήκε ξανά στην ουρά για συγχρονισμό!", "Επιτυχία", MessageBoxButton.OK, MessageBoxImage.Information);

                    gcItemsDetails.ItemsSource = null;
                    Set();
                }
                else
                {
                    DXMessageBox.Show("Το παραστατικό δεν μπήκε ξανά στην ουρά για συγχρονισμό!", "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);

                }

            }
            catch (Exception ex)
            {
                SetError.NewError("CancelWDoc", ex?.ToString() ?? "", ex.Message);

                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            gcItemsDetails.ItemsSource = null;
            Set();
        }

        private void Export_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvRows.ShowPrintPreviewDialog((Window)parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);

                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void Export_ItemClick2(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                grvRowsDetails.ShowPrintPreviewDialog((Window)parentWindow);
            }
            catch (Exception ex)
            {
                SetError.NewError("ExportButton_Click", ex?.ToString() ?? "", ex.Message);

                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
