/*
 * Collects a new barcode for an existing item, along with its package quantity, dimensions, weight
 * and the MinSintelestisOrofou and MaxSintelestisOrofou values. The constructor stores the item's
 * ID, code and description and the parent ItemsDetails view, then Set shows the code and
 * description. BtnSave_Click first asks RestRequests whether any non-deleted brc row already has
 * that barcode, and posts the new barcode only when none does. On success it refreshes the parent
 * view and closes; any exception is shown in a message box and the window stays open.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using System;
using System.Windows;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for AddAlternativeCode.xaml
    /// </summary>
    public partial class AddAlternativeCode : ThemedWindow
    {
        /// <summary>
        /// Only itemID is sent with the new barcode; itemCode and itemDescr are only displayed.
        /// </summary>
        string itemID;
        string itemCode;
        string itemDescr;
        Views.ItemsDetails parentWindow;
        RestRequests request;

        public AddAlternativeCode(string itemID, string itemCode, string itemDescr, Views.ItemsDetails parentWindow)
        {
            this.itemID = itemID;
            this.itemCode = itemCode;
            this.itemDescr = itemDescr;
            this.parentWindow = parentWindow;
            request = new RestRequests();
            InitializeComponent();
            Set();
        }

        public void Set()
        {
            teCode.Text = itemCode;
            teDescr.Text = itemDescr;
        }

        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(teBarcode.Text))
                {
                    DXMessageBox.Show("Παρακάλω συμπληρώστε το Barcode!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                // Looks up non-deleted brc rows joined to their sto item whose barcode equals the
                // entered text and returns the owning item's code; single quotes are doubled, so
                // A'B is written into the SQL literal as A''B.
                var ds = await request.FillMobileCombobox("sto.Code", "brc inner join sto on sto.id=stoid where brc.deleted=0 and barcode='" + teBarcode.Text.Replace("'", "''") + "'");
                // Any matching row means the barcode is already taken, so the first row's item
                // code is named in the error and nothing is posted.
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    DXMessageBox.Show("Το Barcode ανήκει στο είδος " + ds.Tables[0].Rows[0][0].ToString() + "!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    // A blank package becomes "1" and the other blank fields become "0", and dots
                    // are replaced by commas, so "2.5" is sent as "2,5"; no numeric check is made
                    // here.
                    string package = string.IsNullOrEmpty(tePackage.Text) ? "1" : tePackage.Text.Replace('.', ',');
                    string length = string.IsNullOrEmpty(teLength.Text) ? "0" : teLength.Text.Replace('.', ',');
                    string width = string.IsNullOrEmpty(teWidth.Text) ? "0" : teWidth.Text.Replace('.', ',');
                    string height = string.IsNullOrEmpty(teHeight.Text) ? "0" : teHeight.Text.Replace('.', ',');
                    string weight = string.IsNullOrEmpty(teWeight.Text) ? "0" : teWeight.Text.Replace('.', ',');
                    string MinSintelestisOrofou = string.IsNullOrEmpty(teMinSintelestisOrofou.Text) ? "0" : teMinSintelestisOrofou.Text.Replace('.', ',');
                    string MaxSintelestisOrofou = string.IsNullOrEmpty(teMaxSintelestisOrofou.Text) ? "0" : teMaxSintelestisOrofou.Text.Replace('.', ',');
                    var barcode = await request.PostAddBarcode(itemID, teBarcode.Text, package, length, width, height, weight, MinSintelestisOrofou, MaxSintelestisOrofou);

                    // A null or empty reply from PostAddBarcode counts as failure, and the window
                    // stays open so the user can try again.
                    if (string.IsNullOrEmpty(barcode))
                    {
                        DXMessageBox.Show("Το Barcode δεν αποθηκεύτηκε!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        DXMessageBox.Show("Το Barcode αποθηκεύτηκε επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        // The parent is refreshed before this window closes.
                        parentWindow.Set();
                        this.Close();
                    }
                }
            }
            catch(Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
