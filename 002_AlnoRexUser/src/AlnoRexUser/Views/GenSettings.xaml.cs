/*
 * Shows and saves a set of general device settings held on the server as Name/Value1 rows. Set
 * loads the active item natures and the settings table through RestRequests, then fills the check
 * boxes, text boxes and combo boxes from the rows it finds by name. SaveButton_Click reads the
 * same controls back into a Name/Value1 table under the same names and sends it with
 * SaveMBSettings. The RestRequests instance is created in Set, which the constructor calls, and
 * saving reuses it.
 */
using DevExpress.Xpf.Core;
using AlnoRexUser.Entities;
using AlnoRexUser.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexUser.Views
{
    /// <summary>
    /// Interaction logic for GenSettings.xaml
    /// </summary>
    public partial class GenSettings : UserControl
    {
        MainWindow parentWindow;
        RestRequests request;
        System.Data.DataSet dsSettings;

        private ObservableCollection<Entities.Model> _CustomerCategories;
        public ObservableCollection<Entities.Model> CustomerCategories { get { return _CustomerCategories; } set { _CustomerCategories = value; } }

        private ObservableCollection<Entities.Model> _SalesPayTerms;
        public ObservableCollection<Entities.Model> SalesPayTerms { get { return _SalesPayTerms; } set { _SalesPayTerms = value; } }

        private ObservableCollection<Entities.Model> _AlternativeCodeTypes;
        public ObservableCollection<Entities.Model> AlternativeCodeTypes { get { return _AlternativeCodeTypes; } set { _AlternativeCodeTypes = value; } }

        private ObservableCollection<Entities.Model> _Currencies;
        public ObservableCollection<Entities.Model> Currencies { get { return _Currencies; } set { _Currencies = value; } }

        private ObservableCollection<Entities.Model> _Sites;
        public ObservableCollection<Entities.Model> Sites { get { return _Sites; } set { _Sites = value; } }

        private List<string> _ImageMethods;
        public List<string> ImageMethods { get { return _ImageMethods; } set { _ImageMethods = value; } }

        private ObservableCollection<Entities.Model> _ItemNatures;
        public ObservableCollection<Entities.Model> ItemNatures { get { return _ItemNatures; } set { _ItemNatures = value; } }

        public GenSettings(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            // DataContext is set before InitializeComponent so that XAML bindings resolve against
            // this control's own properties.
            this.DataContext = this;
            InitializeComponent();
            // Set is async void, so the constructor returns at Set's first await and the controls
            // are filled later, on the UI thread.
            Set();
        }
        /// <summary>
        /// Each call, including a refresh, replaces the collections with new empty instances. Any
        /// exception, including one from a failed request or a bad setting value, is caught here,
        /// logged and shown, because an async void method has no caller to pass it to.
        /// </summary>
        public async void Set()
        {
            try
            {
                // The request is assigned before the first await, so it exists by the time the
                // constructor returns and the Save button can use it.
                request = new RestRequests();

                Sites = new ObservableCollection<Entities.Model>();
                Currencies = new ObservableCollection<Entities.Model>();
                AlternativeCodeTypes = new ObservableCollection<Entities.Model>();
                SalesPayTerms = new ObservableCollection<Entities.Model>();
                CustomerCategories = new ObservableCollection<Entities.Model>();
                ItemNatures = new ObservableCollection<Entities.Model>();

                // The WaitCursor is disposed when the block is left, whether it ends normally or
                // by an exception, and this happens after both awaited requests.
                using (new WaitCursor())
                {
                    System.Data.DataTable tableSettings = AlnoRexWMS.Settings.ReadXml.Galaxy;

                    ImageMethods = new List<string>();
                    ImageMethods.Add("Code");
                    ImageMethods.Add("String0");
                    ImageMethods.Add("String1");
                    ImageMethods.Add("String0-String1");
                    ImageMethods.Add("String1-String0");
                    cbSearchImageMethod.ItemsSource = ImageMethods;

                    // The second argument names the source table with a filter, so only active
                    // item natures come back. The result is read from Tables[0].
                    System.Data.DataSet dsItemNatures = await request.FillMobileCombobox("Identifier,Description", "ItemNature where active=1");
                    foreach (System.Data.DataRow row in dsItemNatures.Tables[0].Rows)
                    {
                        ItemNatures.Add(new Entities.Model()
                        {
                            ID = row["Identifier"].ToString(),
                            Description = row["Description"].ToString(),
                        });
                    }

                    // Every lookup below takes the Value1 of the first row whose Name matches. A
                    // missing name gives null, which falls back to an unchecked box, an empty text
                    // or no selection.
                    dsSettings = await request.FillMobileCombobox("Name,Value1", "MBDevGenSettings");
                    // The null or empty test short-circuits before bool.Parse, so a missing value
                    // leaves the box unchecked. Any other value must be "True" or "False" in any
                    // case, or Parse throws and the catch below shows the error.
                    chbOnlySlmCus.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "OnlySlmCus").Select(r => r.Field<string>("Value1")).FirstOrDefault()) && bool.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "OnlySlmCus").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    chbSearchCusProf.IsChecked = !string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SearchCusProf").Select(r => r.Field<string>("Value1")).FirstOrDefault()) && bool.Parse(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SearchCusProf").Select(r => r.Field<string>("Value1")).FirstOrDefault());
                    cbSearchImageMethod.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SearchImageMethod").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SearchImageMethod").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    teImagePath.Text = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ImagePath").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? "" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "ImagePath").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    teSearchCusAADEUsername.Text = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SearchCusAADEUsername").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? "" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SearchCusAADEUsername").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    teSearchCusAADEPassword.Text = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SearchCusAADEPassword").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? "" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SearchCusAADEPassword").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    teSearchCusAADEAfm.Text = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SearchCusAADEAfm").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? "" : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "SearchCusAADEAfm").Select(r => r.Field<string>("Value1")).FirstOrDefault();
                    // The stored value is a comma-separated ID list that is split into an array
                    // for the multi-select editor. For example, "A,B" becomes ["A","B"]. The items
                    // source and member names are assigned after it.
                    cbItemNature.EditValue = string.IsNullOrEmpty(dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "NewItemsNatureSync").Select(r => r.Field<string>("Value1")).FirstOrDefault()) ? null : dsSettings.Tables[0].AsEnumerable().Where(r => r.Field<string>("Name") == "NewItemsNatureSync").Select(r => r.Field<string>("Value1")).FirstOrDefault().Split(',');
                    cbItemNature.ItemsSource = ItemNatures;
                    cbItemNature.DisplayMember = "Description";
                    cbItemNature.ValueMember = "ID";
                }
            }
            catch (Exception ex)
            {
                // The full exception text goes to SetError for logging, and only the message is
                // shown to the user.
                SetError.NewError("InitializeSendInnerTransferSettings", ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        /// <summary>
        /// Builds one untyped Name/Value1 row for each of the eight settings, using the same names
        /// that Set reads, and sends them as a single table.
        /// </summary>
        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {
                    System.Data.DataSet ds = new System.Data.DataSet();
                    System.Data.DataTable dt = new System.Data.DataTable();
                    dt.Columns.Add("Name");
                    dt.Columns.Add("Value1");
                    {
                        System.Data.DataRow dtr = dt.NewRow();
                        dtr["Name"] = "OnlySlmCus";
                        // IsChecked is a bool?, so this stores "True" or "False", or an empty
                        // string when it is null. Set reads an empty string back as unchecked.
                        dtr["Value1"] = chbOnlySlmCus.IsChecked.ToString();
                        dt.Rows.Add(dtr);
                    }
                    {
                        System.Data.DataRow dtr = dt.NewRow();
                        dtr["Name"] = "SearchCusProf";
                        dtr["Value1"] = chbSearchCusProf.IsChecked.ToString();
                        dt.Rows.Add(dtr);
                    }
                    {
                        System.Data.DataRow dtr = dt.NewRow();
                        dtr["Name"] = "ImagePath";
                        dtr["Value1"] = teImagePath.Text;
                        dt.Rows.Add(dtr);
                    }
                    {
                        System.Data.DataRow dtr = dt.NewRow();
                        dtr["Name"] = "SearchImageMethod";
                        dtr["Value1"] = cbSearchImageMethod.EditValue;
                        dt.Rows.Add(dtr);
                    }
                    {
                        System.Data.DataRow dtr = dt.NewRow();
                        dtr["Name"] = "NewItemsNatureSync";
                        string value = "";
                        // Joins the selected IDs the same way Set splits them. Selecting A and B
                        // builds "A,B," and the next step trims it to "A,B". An empty selection
                        // stays as an empty string.
                        foreach (Entities.Model item in cbItemNature.SelectedItems)
                        {
                            value = value + item.ID + ",";
                        }
                        if (!string.IsNullOrEmpty(value)) value = value.Remove(value.Length - 1);
                        dtr["Value1"] = value;
                        dt.Rows.Add(dtr);
                    }
                    {
                        System.Data.DataRow dtr = dt.NewRow();
                        dtr["Name"] = "SearchCusAADEUsername";
                        dtr["Value1"] = teSearchCusAADEUsername.Text;
                        dt.Rows.Add(dtr);
                    }
                    {
                        System.Data.DataRow dtr = dt.NewRow();
                        dtr["Name"] = "SearchCusAADEPassword";
                        dtr["Value1"] = teSearchCusAADEPassword.Text;
                        dt.Rows.Add(dtr);
                    }
                    {
                        System.Data.DataRow dtr = dt.NewRow();
                        dtr["Name"] = "SearchCusAADEAfm";
                        dtr["Value1"] = teSearchCusAADEAfm.Text;
                        dt.Rows.Add(dtr);
                    }
                    ds.Tables.Add(dt);

                    // A result of 1 counts as success, and any other value is reported as failure.
                    int result = await request.SaveMBSettings(ds);
                    if (result == 1)
                        DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    else
                        DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    // Unlike Set, this path writes the exception only to the console and does not
                    // use SetError.
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void OpenFolderBrowserButton_Click(object sender, RoutedEventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog())
            {
                System.Windows.Forms.DialogResult result = dlg.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    // A backslash is appended so the saved path ends in a separator.
                    teImagePath.Text = dlg.SelectedPath + @"\";
                }
            }
        }

        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens the combo box's dropdown as soon as the left button is pressed on it.
            if (sender is DevExpress.Xpf.Editors.ComboBoxEdit dev)
                dev.IsPopupOpen = true;
        }
    }
}
