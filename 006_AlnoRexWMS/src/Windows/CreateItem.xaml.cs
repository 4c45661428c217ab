/*
 * Provides a window for creating an item. The constructor starts Set, which loads three lookup
 * lists through RestRequests, copies their rows into the Unis, FPA and Natures collections and
 * binds them to the combo boxes. Set runs asynchronously, so the window opens with empty combo
 * boxes that fill once all three requests return. If anything throws before the binding lines, Set
 * shows the error and no combo box is bound. On save, every form error is gathered into one
 * message; otherwise the price and quantity are parsed and the item is posted, and the window
 * closes only on a non-empty reply.
 */
using DevExpress.Xpf.Core;
using AlnoRexWMS.Functions;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for CreateItem.xaml
    /// </summary>
    public partial class CreateItem : ThemedWindow
    {
        /// <summary>
        /// The single RestRequests instance used both to load the lookup lists and to post the new
        /// item.
        /// </summary>
        RestRequests request;
        /// <summary>
        /// Each call to Set replaces these collections; each Model keeps ID, which the combo boxes
        /// use as their value, and Description, which they display.
        /// </summary>
        public ObservableCollection<Entities.Model> Unis;
        public ObservableCollection<Entities.Model> FPA;
        public ObservableCollection<Entities.Model> Natures;
        public CreateItem()
        {
            InitializeComponent();
            request = new RestRequests();
            Set();
        }

        /// <summary>
        /// Because Set is async void, the constructor returns before the data arrives and
        /// exceptions never reach the caller. The three requests are awaited one after another, not
        /// in parallel.
        /// </summary>
        public async void Set()
        {
            try
            {
                FPA = new ObservableCollection<Entities.Model>();
                Unis = new ObservableCollection<Entities.Model>();
                Natures = new ObservableCollection<Entities.Model>();
                // int.Parse throws if the BackOfficeType table has no rows or a non-numeric value,
                // which jumps to the catch before any combo box is filled.
                int boid = int.Parse(Settings.ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());
                DataSet dsUnis = new DataSet();

                // The alias renames Name to Description, so the loop below can read the same
                // column name as for Natures.
                dsUnis = await request.FillMobileCombobox("ID,Name as Description", "Uni order by Description");

                DataSet dsNatures = await request.FillMobileCombobox("ID,Description", "ItemNature where active=1");

                
                // The join keeps only rows referenced from sto, and distinct removes the repeats
                // that several sto rows would otherwise produce. The name column is not aliased,
                // so its loop reads "NAME".
                DataSet dsFPA = await request.FillMobileCombobox("distinct fpa.id,fpa.NAME,fpa.BOID", "FPA inner join sto on sto.fpaid=fpa.id order by fpa.Name");


                 

                

                foreach (DataRow row in dsUnis.Tables[0].Rows)
                {
                    Unis.Add(new Entities.Model { ID = row["ID"].ToString(), Description = row["Description"].ToString() });
                }

               
                foreach (DataRow row in dsFPA.Tables[0].Rows)
                {
                    FPA.Add(new Entities.Model { ID = row["ID"].ToString(), Description = row["NAME"].ToString() });
                }

                foreach (DataRow row in dsNatures.Tables[0].Rows)
                {
                    Natures.Add(new Entities.Model { ID = row["ID"].ToString(), Description = row["Description"].ToString() });
                }
                // Binding happens only after all three loops finish, so a failure part way leaves
                // every combo box unbound.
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
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Opens the drop-down when the editor is clicked anywhere, not only on its button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

            var ed = sender as DevExpress.Xpf.Editors.ComboBoxEdit;

            if (ed != null) ed.IsPopupOpen = true;
        }

        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string message = "";
                // Each failing check appends its own line, so an empty description plus no unit
                // gives a two-line message.
                if (String.IsNullOrEmpty(teDescr.Text)) message += "Παρακαλώ Συμπληρώστε Περιγραφή" + Environment.NewLine;
                if (String.IsNullOrEmpty(tePrice.Text)) message += "Παρακαλώ Συμπληρώστε Tιμή" + Environment.NewLine;
                if (cbFPA.SelectedIndex == -1) message += "Παρακαλώ Συμπληρώστε ΦΠΑ" + Environment.NewLine;
                if (cbUni.SelectedIndex == -1) message += "Παρακαλώ Συμπληρώστε Μονάδα Μέτρησης!" + Environment.NewLine;
                if (cbNature.SelectedIndex == -1) message += "Παρακαλώ Συμπληρώστε Φύση Είδους!" + Environment.NewLine;

                // A quantity is required only when a barcode is entered. double.Parse uses the
                // current culture, unlike the decimal parsing below, and text that is not a number
                // throws into the catch.
                if (!String.IsNullOrEmpty(teBarcode.Text) && (String.IsNullOrEmpty(teQuantity.Text) || double.Parse(teQuantity.Text) <= 0)) message += "Παρακαλώ Συμπληρώστε Ποσότητα Εναλλακτικού Κωδικού!" + Environment.NewLine;

                if (string.IsNullOrEmpty(message))
                {
                    // A comma in the price or quantity becomes a dot before parsing with the
                    // invariant culture, so "12,5" and "12.5" both read as 12.5.
                    string result = await request.PostCreateItem(teCode.Text, teDescr.Text, decimal.Parse(tePrice.Text.Replace(',','.'), CultureInfo.InvariantCulture), cbFPA.EditValue.ToString(), cbUni.EditValue.ToString(), teBarcode.Text, String.IsNullOrEmpty(teQuantity.Text) ? 0 : decimal.Parse(teQuantity.Text.Replace(',','.'), CultureInfo.InvariantCulture),cbNature.EditValue.ToString());
                    // Success is judged only by a non-empty reply; its content is not examined.
                    if (!string.IsNullOrEmpty(result))
                    {
                        DXMessageBox.Show("Το είδος δημιουργήθηκε", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        this.Close();
                    }
                    else
                    {
                        DXMessageBox.Show("Το είδος δεν δημιουργήθηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch (Exception ex)
            {
                // Catches parse errors and failed requests and shows their message.
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
