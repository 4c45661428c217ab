/*
 * Lets a user view and change the tracking number of one WDOC record, identified by the ID string
 * passed in. The constructor stores the ID before calling Set, which parses it, reads the
 * TrackingNumber column through RestRequests and shows it in teTrackingNumber. Saving sends the
 * edited text and the same ID back through the RestRequests instance that Set creates, so saving
 * relies on Set having run first.
 */
using DevExpress.Xpf.Core;
using AlnoRexWorkflows.Functions;
using AlnoRexWMS.Models;
using System;
using System.Data;
using System.Windows;

namespace AlnoRexWorkflows.Windows
{
    /// <summary>
    /// Interaction logic for EditTrackingNumberWindow.xaml
    /// </summary>
    public partial class EditTrackingNumberWindow : ThemedWindow
    {
        DataSet dsWDOC;
        RestRequests request;
        MainWindow parentWindow;
        private string WDOCID = "";
        public EditTrackingNumberWindow(string WDOCID)
        {
            this.WDOCID = WDOCID;
            InitializeComponent();
            Set();
        }
        public async void Set()
        {
            try 
            { 
                request = new RestRequests();
                using (new WaitCursor())
                {
                    // A non-numeric ID leaves the text box empty. Parsing to long also means only
                    // digits reach the query string built on the next line.
                    if (!long.TryParse(WDOCID, out long wdocId))
                    {
                        return;
                    }
                    dsWDOC = await request.FillMobileCombobox("TrackingNumber", "WDOC where ID=" + wdocId);
                    if (dsWDOC != null && dsWDOC.Tables.Count > 0)
                    {
                        teTrackingNumber.Text= dsWDOC.Tables[0].Rows[0]["TrackingNumber"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("GetTrackingNumber", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int result = await request.UpdateWMSInvoiceTrackingNumber(teTrackingNumber.Text, WDOCID, null);
                // Any result other than 1, including 0, counts as a failure, and the window stays
                // open for another try.
                if (result == 1)
                {
                    DXMessageBox.Show("Η αποθήκευση ολοκληρώθηκε με επιτυχία!", "Επιτυχία!", 
                        MessageBoxButton.OK, MessageBoxImage.Information);
                    Close();
                }
                else
                {
                    DXMessageBox.Show("Η αποθήκευση απέτυχε!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }

            }
            catch (Exception ex)
            {
                SetError.NewError("SaveTrackingNumber", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
