/*
 * Lets the user pick one of the stocktaking commands whose date range covers today from the
 * back-office ERP, then sends the balances shown in a BalancesExport view to it. The constructor
 * fills the list through Set, which chooses one of two query shapes from the configured
 * back-office type. Double-clicking an entry copies the export's visible rows into a new DataSet
 * and posts it with the chosen command's ID. A nonzero reply closes the window; a zero reply
 * leaves it open for another attempt.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using AlnoRexWMS.Entities;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Settings;
using AlnoRexWMS.Views;
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace AlnoRexWMS.Windows
{
    /// <summary>
    /// Interaction logic for ChooseErpInventoryCommand.xaml
    /// </summary>
    public partial class ChooseErpInventoryCommand : ThemedWindow
    {
        private RestRequests request;
        private BalancesExport balancesexport;
        public ObservableCollection<Model> invoiceCommands { get; set; }

        public ChooseErpInventoryCommand(BalancesExport balancesExport)
        {
            InitializeComponent();
            balancesexport = balancesExport;
            request = new RestRequests();
            Set();
        }

        private async void Set()
        {
            try
            {
                // Reads the back-office type from the first row of the BackOfficeType table in the
                // loaded connection settings; a non-numeric value makes int.Parse throw into the
                // catch below.
                int selectedServer = int.Parse(ReadXml.Connection.Tables["BackOfficeType"].Rows[0]["BackOffice"].ToString());
                invoiceCommands = new ObservableCollection<Model>();
                // Types 0 and 1 query different tables and columns but alias both to ID and Descr,
                // so the same loop can build the Model items. Any other type adds nothing and ends
                // at the empty-list warning.
                if (selectedServer == 0)
                {
                    // Keeps rows whose date range covers today's date, with times dropped by the
                    // casts, and whose status is below 4.
                    DataSet ds = await request.FillBackOfficeCombobox("GXID as ID,GXCODE+' '+GXDESCRIPTION as Descr", "gxPhysicalCount where CAST(GETDATE() AS date) BETWEEN CAST(GXDATEFROM AS date) AND CAST(GXDATETO AS date) and gxstatus<4");
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            invoiceCommands.Add(new Model
                            {
                                ID = row["ID"].ToString(),
                                Description = row["Descr"].ToString()
                            });
                        }
                    }
                }
                else if (selectedServer == 1)
                {
                    // Applies the same date-range rule to the other back office, with status below
                    // 2 as the cut-off.
                    DataSet ds = await request.FillBackOfficeCombobox("HEID as ID,HECODE+' '+HENAME as Descr", "HESTOCKTAKING where CAST(GETDATE() AS date) between CAST(HESTARTDATE AS date) and  CAST(HEENDDATE AS date) and HESTATUS<2");
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        foreach (DataRow row in ds.Tables[0].Rows)
                        {
                            invoiceCommands.Add(new Model
                            {
                                ID = row["ID"].ToString(),
                                Description = row["Descr"].ToString()
                            });
                        }
                    }
                }
                // Set is async void and is started from the constructor, so the list is bound only
                // after the query returns and the window can show empty until then.
                listbox.ItemsSource = invoiceCommands;
                if (invoiceCommands.Count == 0)
                {
                    DXMessageBox.Show("Δεν βρέθηκαν ανοιχτές εντολές απογραφής με σημερινή ημερομηνία!", "Προσοχή!", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBoxResult result = DXMessageBox.Show(ex.Message, "Σφάλμα", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var editor = sender as ComboBoxEdit;
            // Opens the drop-down on any left click inside the editor, not only on its button.
            if (editor != null) editor.IsPopupOpen = true;
        }

        private async void listBoxItem_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                Model selected = (sender as ListBoxItem).Content as Model;
                DataSet ds = new DataSet();
                // Clone copies only the schema of the export's first table, so dt starts empty
                // with matching columns and ImportRow can copy each row's values into it.
                DataTable dt = balancesexport.dsBalances.Tables[0].Clone();
                // Only rows the export grid currently shows are sent, so a filter there limits
                // what is posted; for example, 50 balances filtered down to 12 sends 12 rows.
                foreach (DataRowView row in balancesexport.gcItems.VisibleItems)
                {
                    dt.ImportRow(row.Row);
                }
                ds.Tables.Add(dt);
                int result = await request.InsertInventoryToERP(ds, selected.ID);
                // A result of 0 counts as failure; any other value counts as success.
                if (result == 0)
                {
                        DXMessageBox.Show("Τα υπόλοιπα δεν καταχωρήθηκαν.", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    DXMessageBox.Show("Τα υπόλοιπα καταχωρήθηκαν με επιτυχία!", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information);
                    this.Close();
                }

            }
            catch (Exception ex)
            {
                DXMessageBox.Show(ex.Message, "Σφάλμα", MessageBoxButton.OK, MessageBoxImage.Warning);
                
            }
        }
    }
}
