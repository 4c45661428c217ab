/*
 * Lets the user pick one or more sync-error types, each listed with its row count, and submit them
 * for clearing. The constructor creates the request helper, builds the XAML controls and then
 * calls Set, which loads the combo box. The save handler joins the chosen items' quoted IDs into
 * one comma-separated string and passes it to ClearMbSyncErrorTypes.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using AlnoRexWorkflows.Entities;
using AlnoRexWorkflows.Functions;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;

namespace AlnoRexWorkflows.Windows
{
    /// <summary>
    /// Interaction logic for ClearMbSyncerrorWindow.xaml
    /// </summary>
    public partial class ClearMbSyncerrorWindow : ThemedWindow
    {
        private RestRequests request;
        public ObservableCollection<Model> types { get; set; }
        public ClearMbSyncerrorWindow()
        {
            request = new RestRequests();
            InitializeComponent();
            Set();
        }

        public async void Set()
        {
            try
            {
                types = new ObservableCollection<Model>();
                DataSet ds = await request.FillMobileCombobox("Type,count(*)", "Mbsyncerror group by type order by type");
                if (ds!=null && ds.Tables.Count>0)
                {
                    foreach (DataRow row in ds.Tables[0].Rows)
                    {
                        // Column 0 is the type and column 1 its count. The ID is wrapped in single
                        // quotes with any embedded quotes doubled, so a type O'Neil with count 3
                        // gives ID 'O''Neil' and the text O'Neil(3).
                        types.Add(new Model { 
                            ID = "'"+row[0].ToString().Replace("'", "''")+"'",
                            Description = row[0].ToString() + "("+row[1].ToString()+")"
                        });
                    }
                }
                cbTypes.ItemsSource = types;
                cbTypes.DisplayMember = "Description";
                cbTypes.ValueMember = "ID";


            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        private async void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // If the combo box shows no text, the click does nothing, not even a message.
                if (!string.IsNullOrEmpty(cbTypes.Text))
                {
                    string ToClear = "";
                    foreach (Model item in cbTypes.SelectedItems)
                    {
                        ToClear = ToClear+item.ID+ ",";
                    }
                    // Drops the trailing comma: items 'A' and 'B' build 'A','B', and end as
                    // 'A','B'.
                    if (!string.IsNullOrEmpty(ToClear)) ToClear = ToClear.Remove(ToClear.Length - 1);
                    int result = 0;
                    result = await request.ClearMbSyncErrorTypes(ToClear);
                    // A zero result keeps the window open and shows an error; any other value
                    // reports success and closes the window.
                    if (result==0)
                    {
                        DXMessageBox.Show("Τα σφάλματα δεν διαγράφηκαν!", "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);

                    } else
                    {
                        DXMessageBox.Show("Τα σφάλματα διαγράφηκαν επιτυχώς!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                        this.Close();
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
