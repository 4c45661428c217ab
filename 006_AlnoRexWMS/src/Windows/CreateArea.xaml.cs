/*
 * Lets the user create an area linked to one or more warehouses. When the window is built, Set
 * loads the active warehouse rows through RestRequests into Wars and binds them to cbWar.
 * BtnSave_Click checks the code, the description and the warehouse selection, joins the selected
 * warehouse IDs into one comma-separated string and posts them with the code and description. A
 * result of "1" closes the window; any other result or exception shows an error box and keeps it
 * open.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using System;
using System.Data;
using System.Collections.ObjectModel;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for CreateArea.xaml
    /// </summary>
    public partial class CreateArea : ThemedWindow
    {
        /// <summary>
        /// Created once in the constructor and used by both Set and BtnSave_Click, so it must be
        /// assigned before Set is called.
        /// </summary>
        private RestRequests request;

        private ObservableCollection<Model> _Wars;
        public ObservableCollection<Model> Wars
        {
            get { return _Wars; }
            set
            {
                _Wars = value;  
            }
        }

        public CreateArea()
        {
            InitializeComponent();
            DataContext = this;         
            request = new RestRequests();
            // Set is async void, so the constructor returns at its first await and the combo fills
            // later; load errors only surface through Set's own catch.
            Set();
        }

        public async void Set()
        {
            try
            {
                // A new collection is assigned on every call rather than clearing the old one.
                Wars = new ObservableCollection<Model>();
                DataSet dsWar = new DataSet();
                dsWar = await request.FillMobileCombobox("ID,Notes", "War where active=1");
                // Only the first table is read; an empty result leaves cbWar with no items, which
                // later fails the warehouse check on save.
                foreach (DataRow row in dsWar.Tables[0].Rows)
                {
                    Wars.Add(new Model() { ID = row["ID"].ToString(), Description = row["Notes"].ToString() });
                }
                // Items show their Description (the warehouse notes) and carry their ID as the
                // value.
                cbWar.ItemsSource = Wars;
                cbWar.DisplayMember = "Description";
                cbWar.ValueMember = "ID";

            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the dropdown on any left press so a single click shows the list; senders that are
        /// not a ComboBoxEdit are ignored.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is DevExpress.Xpf.Editors.ComboBoxEdit comboBoxEdit)
                comboBoxEdit.IsPopupOpen = true;
        }

        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Messages accumulate, so every missing field is reported together in one box.
                string message = "";
                if (string.IsNullOrEmpty(teDescr.Text))
                    message += "Παρακαλώ Συμπληρώστε Περιγραφή" + Environment.NewLine;
                if (string.IsNullOrEmpty(teCode.Text))
                    message += "Παρακαλώ Συμπληρώστε Κωδικό" + Environment.NewLine;
                string warIDs = "";
                // cbWar allows several selections, e.g. IDs 3 and 7 build "3,7," here.
                foreach (Model ci in cbWar.SelectedItems)
                {
                    warIDs = warIDs + ci.ID + ",";

                }
                // Strips the trailing comma ("3,7," becomes "3,7"); an empty string means nothing
                // was selected.
                if (!string.IsNullOrEmpty(warIDs)) warIDs = warIDs.Remove(warIDs.Length - 1);
                else  message += "Παρακαλώ Συμπληρώστε Αποθήκη!" + Environment.NewLine;
                if(string.IsNullOrEmpty(message))
                {
                    string result = await request.PostCreateArea(teCode.Text, teDescr.Text, warIDs);
                    // The result is compared as the text "1"; any other value, including empty,
                    // counts as failure.
                    if (result == "1")
                    {
                        DXMessageBox.Show("Η περιοχή δημιουργήθηκε", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        this.Close();
                    }
                    else
                    {
                        DXMessageBox.Show("Η περιοχή δεν δημιουργήθηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
                else
                {
                    DXMessageBox.Show(message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            catch(Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
