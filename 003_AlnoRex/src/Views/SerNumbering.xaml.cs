/*
 * Loads rows from the mobile "SER" table into an editable grid and sends the edited table back
 * through RestRequests. Set fetches and binds the data, and the constructor and the refresh button
 * both call it. The save handler reuses the RestRequests instance that Set created, then calls Set
 * again after a successful save so the grid shows what was stored.
 */
using AlnoRex;
using AlnoRexWMS.Models;
using AlnoRex.Functions;
using System;

using System.Windows;
using DevExpress.Xpf.Core;
using System.Data;
using DevExpress.Xpf.Editors.Settings;
using System.Windows.Controls;

namespace AlnoRex.Views
{
    /// Interaction logic for SerNumbering.xaml
    public partial class SerNumbering : UserControl
    {
        RestRequests request;
        public SerNumbering()
        {
            InitializeComponent();
            Set();
        }
        /// <summary>
        /// async void lets the constructor start loading without waiting, so the grid stays empty
        /// until the fetch returns; every failure is logged and shown here because no caller can
        /// observe it.
        /// </summary>
        public async void Set()
        {
            try
            {
                using (new WaitCursor())
                {
                    request = new RestRequests();
                    DataSet ds = await request.FillMobileCombobox("ID,PRINTS + ' ' + CODE as CODE,NUMBER", "SER");
                    gcItems.ItemsSource = ds.Tables[0];
                    grvRows.BestFitColumns();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex?.ToString() ?? "");
                SetError.NewError("Device", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            using (new WaitCursor())
            {
                try
                {
                    DataSet ds = new DataSet();
                    DataTable dt = gcItems.ItemsSource as DataTable;
                    // A DataTable can belong to only one DataSet, so the bound table is copied
                    // before it is added to the new set.
                    ds.Tables.Add(dt.Copy());

                    int result = await request.SaveSerNumbering(ds);
                    // Only a return of 1 counts as success; any other value shows the failure
                    // message and leaves the grid as edited.
                    if (result == 1)
                    {
                        DXMessageBox.Show("Η αρίθμηση σειρών αποθηκεύτηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        Set();
                    }
                    else
                        DXMessageBox.Show("Η αρίθμηση σειρών δεν αποθηκέυτηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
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
