/*
 * Loads the WSer rows and the BRA branch list through RestRequests, binds them to a grid with a
 * branch combo column, and saves every row back in one request. Set builds fresh DataSets and
 * collections, fills the branch lookup, then binds the grid to a new WSers collection; the
 * constructor and Refresh both call it. SaveButton_Click checks the rows, copies them into a
 * DataTable, sends it, and reloads only when the server returns 1. The nested WSer class holds
 * each row's fields as plain strings.
 */
using System;
using DevExpress.Xpf.Core;
using System.Collections.ObjectModel;
using System.Data;


using System.Windows;
using System.Windows.Controls;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for WSerSettings.xaml
    /// </summary>
    public partial class WSerSettings : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Recreated on every Set call and reused by the next save.
        /// </summary>
        private RestRequests request;
        private DataSet dsWSer, dsBRA;

        private ObservableCollection<Entities.Model> BRAS { get; set; }
        /// <summary>
        /// Swapped for a new collection on each load, so unsaved grid edits are dropped by a
        /// refresh.
        /// </summary>
        private ObservableCollection<WSer> WSers { get; set; }
        public WSerSettings()
        {
            InitializeComponent();
            DataContext = this;
            // Set is async void, so the constructor returns before the rows arrive.
            Set();
        }
        public async void Set()
        {
            try
            {
                request = new RestRequests();
                dsWSer = new DataSet();
                dsBRA = new DataSet();
                var wsers = new ObservableCollection<WSer>();
                BRAS = new ObservableCollection<Entities.Model>();
                using (new WaitCursor())
                {
                    // Reads all columns of WSer with no ordering, and only the first table of the
                    // result.
                    dsWSer = await request.FillMobileCombobox("*", "WSer");
                    foreach (DataRow row in dsWSer.Tables[0].Rows)
                    {
                        // Every column is copied as text; a missing column name throws and sends
                        // the whole load to the catch below.
                        wsers.Add(new WSer
                        {
                            ID = row["ID"].ToString(),
                            CODE = row["CODE"].ToString(),
                            PRINTS = row["PRINTS"].ToString(),

                            BRAID = row["BRAID"].ToString(),
                            NUMBER = row["NUMBER"].ToString()
                        });
                    }

                    // The column text joins Code and Description into one Description, so code 01
                    // with description Main shows as "01 - Main".
                    dsBRA = await request.FillMobileCombobox("ID,Code+ ' - ' +Description as Description", "BRA");
                    foreach (DataRow row in dsBRA.Tables[0].Rows)
                    {
                        // Branch IDs are lowercased before they become combo values.
                        BRAS.Add(new Entities.Model() { ID = row["ID"].ToString().ToLower(), Description = row["Description"].ToString() });
                    }

                  

                    // The combo shows Description and writes ID into the bound BRAID field.
                    cbBRA.ItemsSource = BRAS;
                    cbBRA.DisplayMember = "Description";
                    cbBRA.ValueMember = "ID";

                    // The grid is bound only after the branch list is filled.
                    WSers = wsers;
                    gcSers.ItemsSource = WSers;

                }

            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeWSerSettings", ex?.ToString() ?? "", ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }



        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Set();
        }

        private async void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // Remains 0 unless the server returns 1, which gates the reload at the end.
            int result = 0;
            string message = string.Empty;
            using (new WaitCursor())
            {
                try
                {
                    DataSet ds = new DataSet();
                    DataTable dt = new DataTable();
                    dt.Columns.Add("ID");
                    dt.Columns.Add("CODE");
                    dt.Columns.Add("PRINTS");
                    dt.Columns.Add("BRAID");
                    dt.Columns.Add("NUMBER");
                    // Each row is checked for CODE, PRINTS, BRAID and NUMBER in that order; the
                    // first gap stops the loop, and its one warning blocks the request.
                    foreach (var wser in WSers)
                    {
                        if (string.IsNullOrEmpty(wser.CODE))
                        {
                            message += "Δηλώστε Κωδικό σε όλες τις σειρές!";
                            break;
                        }
                        if (string.IsNullOrEmpty(wser.PRINTS))
                        {
                            message += "Δηλώστε Περιγραφή σε όλες τις σειρές!";
                            break;
                        }
                        if (string.IsNullOrEmpty(wser.BRAID))
                        {
                            message += "Δηλώστε Υποκατάστημα σε όλες τις σειρές!";
                            break;
                        }
                        if (string.IsNullOrEmpty(wser.NUMBER))
                        {
                            message += "Δηλώστε Αριθμό σε όλες τις σειρές!";
                            break;
                        }

                        // Every checked field is non-empty by now, so only ID can be written as
                        // null, as for a row added in the grid.
                        DataRow dtr = dt.NewRow();
                        dtr["ID"] = string.IsNullOrEmpty(wser.ID) ? (object)null : wser.ID;
                        dtr["CODE"] = string.IsNullOrEmpty(wser.CODE) ? (object)null : wser.CODE;
                        dtr["PRINTS"] = string.IsNullOrEmpty(wser.PRINTS) ? (object)null : wser.PRINTS;
                        dtr["NUMBER"] = string.IsNullOrEmpty(wser.NUMBER) ? (object)null : wser.NUMBER;
                        dtr["BRAID"] = string.IsNullOrEmpty(wser.BRAID) ? (object)null : wser.BRAID;
                        dt.Rows.Add(dtr);
                    }
                    ds.Tables.Add(dt);
                    if (string.IsNullOrEmpty(message))
                    {
                        // All rows go in one request; any result other than 1 counts as a failure.
                        result = await request.SaveWSER(ds);
                        if (result == 1)
                        {
                            DXMessageBox.Show("Οι ρυθμίσεις αποθηκεύτηκαν επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                        else
                            DXMessageBox.Show("Οι ρυθμίσεις δεν αποθηκέυτηκαν", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                        DXMessageBox.Show(message, "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Error);



                }
                catch (Exception ex)
                {
                    // Save errors go to the console and a message box, not through SetError.
                    System.Console.WriteLine(ex);
                    DXMessageBox.Show(ex.Message, "Αποτυχία", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            // The reload runs after the wait cursor is released.
            if (result == 1)
                Set();

        }

        /// <summary>
        /// Plain string holder for one grid row, without change notification, so values set from
        /// code are not pushed to the grid.
        /// </summary>
        public class WSer
        {
            public string ID { get; set; }
            public string CODE { get; set; }
            public string PRINTS { get; set; }
            public string NUMBER { get; set; }
            public string BRAID { get; set; }
        }
    }
}
