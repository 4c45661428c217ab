/*
 * Window for creating a new item. On construction, Set fetches the lists of natures, units and VAT
 * (ΦΠΑ) rates from the server and binds them to three combo boxes. BtnSave_Click checks the
 * required fields and then sends the entered values, with each combo's selected ID, to
 * PostCreateItem. Both steps catch any exception and show its message in a DevExpress message box
 * instead of letting it escape.
 */
using AlnoRexUser.Entities;
using AlnoRexUser.Functions;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace AlnoRex.Windows
{
    /// <summary>
    /// Interaction logic for CreateItem.xaml
    /// </summary>
    public partial class CreateItem : DevExpress.Xpf.Core.ThemedWindow
    {
        private RestRequests request;

        /// <summary>
        /// Lookup lists bound to the combo boxes; Set rebuilds them as new collections on every
        /// call.
        /// </summary>
        public ObservableCollection<Model> Unis;
        public ObservableCollection<Model> FPA;
        public ObservableCollection<Model> Natures;

        public CreateItem()
        {
            InitializeComponent();
            request = new RestRequests();
            Set();
        }
        /// <summary>
        /// Runs as async void from the constructor, so the window can appear before the combos are
        /// filled. The three requests are awaited one after another, and any failure in them is
        /// reported through the catch below.
        /// </summary>
        public async void Set()
        {
            try
            {
                FPA = new ObservableCollection<Model>();
                Unis = new ObservableCollection<Model>();
                Natures = new ObservableCollection<Model>();

                int bo = int.Parse(AlnoRexWMS.Settings.ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());

                DataSet dsUnis = new DataSet();
                DataSet dsNatures = await request.FillMobileCombobox("ID,Description", $"ItemNature where active=1");
                dsUnis = await request.FillMobileCombobox("ID,Name as Description", $"Uni order by Description");
                // The inner join with sto lists only VAT rates that at least one sto row refers
                // to, and distinct removes the repeats the join creates.
                DataSet dsFPA = await request.FillMobileCombobox("distinct fpa.id,fpa.NAME,fpa.BOID", $"FPA inner join sto on sto.fpaid=fpa.id order by fpa.Name");

                foreach (DataRow row in dsUnis.Tables[0].Rows)
                {
                    Unis.Add(new Model { ID = row["ID"].ToString(), Description = row["Description"].ToString() });
                }
                foreach (DataRow row in dsFPA.Tables[0].Rows)
                {
                    FPA.Add(new Model { ID = row["ID"].ToString(), Description = row["NAME"].ToString() });
                }
                foreach (DataRow row in dsNatures.Tables[0].Rows)
                {
                    Natures.Add(new Model { ID = row["ID"].ToString(), Description = row["Description"].ToString() });
                }
                
                // DisplayMember shows the Description text while ValueMember makes EditValue
                // return the ID, which BtnSave_Click sends to the server.
                cbUni.ItemsSource = Unis;
                cbUni.DisplayMember = "Description";
                cbUni.ValueMember = "ID";

                cbFPA.ItemsSource = FPA;
                cbFPA.DisplayMember = "Description";
                cbFPA.ValueMember = "ID";

                cbNature.ItemsSource = Natures;
                cbNature.DisplayMember = "Description";
                cbNature.ValueMember = "ID";
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the drop-down on any left click in the combo, not only on its arrow button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DevExpress.Xpf.Editors.ComboBoxEdit combo = sender as DevExpress.Xpf.Editors.ComboBoxEdit;
            if (combo != null) combo.IsPopupOpen = true;
        }

        /// <summary>
        /// Collects every validation message first, so the user sees all missing fields in one box
        /// rather than one at a time.
        /// </summary>
        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = "";
                if (string.IsNullOrEmpty(teDescr.Text)) message += "Παρακαλώ Συμπληρώστε Περιγραφή" + Environment.NewLine;
                if (string.IsNullOrEmpty(tePrice.Text)) message += "Παρακαλώ Συμπληρώστε Tιμή" + Environment.NewLine;
                if (cbFPA.SelectedIndex == -1) message += "Παρακαλώ Συμπληρώστε ΦΠΑ" + Environment.NewLine;
                if (cbUni.SelectedIndex == -1) message += "Παρακαλώ Συμπληρώστε Μονάδα Μέτρησης!" + Environment.NewLine;
                if (cbNature.SelectedIndex == -1) message += "Παρακαλώ Συμπληρώστε Φύση Είδους!" + Environment.NewLine;
                // A barcode is optional, but once one is typed its quantity must be present and
                // above zero. For example, barcode "123" with quantity "0" adds a message. Text
                // that is not a number makes double.Parse throw, and the catch at the end shows
                // that error.
                if (!string.IsNullOrEmpty(teBarcode.Text) && (string.IsNullOrEmpty(teQuantity.Text) || double.Parse(teQuantity.Text) <= 0)) message += "Παρακαλώ Συμπληρώστε Ποσότητα Εναλλακτικού Κωδικού!" + Environment.NewLine;
                if (string.IsNullOrEmpty(message))
                {
                    // The price has any dot replaced by a comma before decimal.Parse reads it with
                    // the current culture, so "2.50" is parsed as "2,50". An empty quantity is
                    // sent as 0.
                    string result = await request.PostCreateItem(teCode.Text, teDescr.Text, decimal.Parse(tePrice.Text.Replace('.', ',')), cbFPA.EditValue.ToString(), cbUni.EditValue.ToString(), teBarcode.Text,
                        string.IsNullOrEmpty(teQuantity.Text) ? 0 : decimal.Parse(teQuantity.Text), cbNature.EditValue.ToString());
                    // Any non-empty reply counts as success and closes the window. An empty or
                    // null reply leaves the window open so the user can retry.
                    if (!string.IsNullOrEmpty(result))
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Το είδος δημιουργήθηκε", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        this.Close();
                    }
                    else
                    {
                        DevExpress.Xpf.Core.DXMessageBox.Show("Το είδος δεν δημιουργήθηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    DevExpress.Xpf.Core.DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                DevExpress.Xpf.Core.DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
