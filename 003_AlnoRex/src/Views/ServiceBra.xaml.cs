/*
 * Shows rows of the Bra table, ordered by code, in an editable grid with a lookup combobox, and
 * saves the edited grid table back. Set fetches one DataSet and uses its first table twice: as
 * Model items for cbBra, with the ID and a combined code-plus-description text, and directly as
 * the grid source. The constructor and the refresh button call Set. The save handler uses the
 * RestRequests instance created there and reloads through Set after a successful save.
 */
using AlnoRex;
using AlnoRexWMS.Models;
using AlnoRex.Functions;
using System;
using System.Collections.ObjectModel;
using System.Data;

using System.Windows;
using DevExpress.Xpf.Core;

using DevExpress.Xpf.Editors.Settings;
using System.Windows.Controls;

namespace AlnoRex.Views
{
    /// Interaction logic for ServiceBra.xaml
    public partial class ServiceBra : UserControl
    {
        RestRequests request;
        /// <summary>
        /// Rebuilt from scratch on every load, so the combobox never keeps entries from an earlier
        /// fetch.
        /// </summary>
        public ObservableCollection<Model> Bra { get; set; }

        DataTable dtBra = new DataTable();

        public ServiceBra()
        {
            InitializeComponent();
            Set();
        }
        public async void Set()
        {
            try
            {
                using (new WaitCursor())
                {
                    request = new RestRequests();
                    DataSet ds = await request.FillMobileCombobox("ID,CODE + ' ' + Description as Description,ServiceBra", "Bra order by code");
                    Bra = new ObservableCollection<Model>();
                    foreach (DataRow row in ds.Tables[0].Rows )
                    {
                        // ToString turns a DBNull cell into an empty string instead of failing.
                        Bra.Add(new Model { ID = row["ID"].ToString(), Description = row["Description"].ToString() });
                    }
                    cbBra.ItemsSource = Bra;
                    cbBra.DisplayMember = "Description";
                    cbBra.ValueMember = "ID";
                    gcItems.ItemsSource = ds.Tables[0];
                    grvRows.BestFitColumns();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex?.ToString() ?? "");
                SetError.NewError("ServiceBra", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }



        /// <summary>
        /// Holds one combobox item: ID is the value member and Description the shown text, both
        /// kept as strings.
        /// </summary>
        public class Model
        {
            public string ID { get; set; }
            public string Description { get; set; }
        }

        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {
                    
                    DataSet ds = new DataSet();
                    DataTable dt = gcItems.ItemsSource as DataTable;
                    // The grid's table already belongs to the fetched DataSet, and a table can sit
                    // in only one DataSet, so a copy is sent instead.
                    ds.Tables.Add(dt.Copy());

                    int result = await request.SaveServiceBra(ds);
                    if (result == 1)
                    {
                        DXMessageBox.Show("Οι αλλαγές αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        Set();
                    }
                    else
                        DXMessageBox.Show("Οι αλλαγές δεν αποθηκεύτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);

                }
            }
        }

    }
}
