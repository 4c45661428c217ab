/*
 * Lets a user attach an extra barcode, with an optional package quantity, to an item whose ID,
 * code and description come from the parent ItemsDetails window. The save handler first asks the
 * server whether any non-deleted barcode row already holds the typed value. Only if none does, it
 * posts the new barcode, calls Set on the parent and closes.
 */
using AlnoRexWMS.Views;
using System;
using System.Data;
using System.Net.NetworkInformation;
using System.Windows;
using System.Net.Http;
using DevExpress.Xpf.Core;
using AlnoRexUser.Views;
using AlnoRexUser.Functions;

namespace AlnoRexUser.Windows
{
    /// <summary>
    /// Interaction logic for AddAlternativeCode.xaml
    /// </summary>
    public partial class AddAlternativeCode : ThemedWindow
    {
        string itemID;
        string itemCode;
        string itemDescr;
        ItemsDetails parentWindow;
        RestRequests request;
        /// <summary>
        /// The item fields are stored before InitializeComponent and Set run, because Set copies
        /// the code and description into the display boxes.
        /// </summary>
        public AddAlternativeCode(string itemID,string itemCode,string itemDescr,ItemsDetails parentWindow)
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
                }
                else
                {
                    // Single quotes in the typed barcode are doubled so it stays inside the SQL
                    // string literal: ab'c becomes 'ab''c'. A returned row means the barcode is
                    // taken, and its first column, the owning item's code, is shown in the error.
                    DataSet ds = await request.FillMobileCombobox("sto.Code", "brc inner join sto on sto.id=stoid where brc.deleted=0 and barcode='" + teBarcode.Text.Replace("'", "''") + "'");
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {                      
                        DXMessageBox.Show("Το Barcode ανήκει στο είδος " + ds.Tables[0].Rows[0][0].ToString() + "!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        // An empty package box defaults to 1, and dots become commas, so 2.5 is
                        // sent as 2,5.
                        string package = string.IsNullOrEmpty(tePackage.Text) ? "1" : tePackage.Text.Replace('.', ',');
                        string barcode = await request.PostAddBarcode(itemID,teBarcode.Text,package);
                        // An empty or null reply from the post counts as a failed save and leaves
                        // the window open.
                        if (string.IsNullOrEmpty(barcode))
                        {
                            DXMessageBox.Show("Το Barcode δεν αποθηκεύτηκε!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        else
                        {
                            DXMessageBox.Show("Το Barcode αποθηκεύτηκε επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                            this.parentWindow.Set();
                            this.Close();
                        }
                    }                   
                }               
            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
