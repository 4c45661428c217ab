/*
 * Shows the non-deleted replacement plans in a grid and lets the user open, create or delete them.
 * Search loads plan rows through RestRequests, joined with their replacement method, and binds
 * them to gcPlans, hiding ID columns and formatting dates. Opening or creating a plan adds a
 * ReplacementDetails tab to the parent MainWindow, or selects an existing tab with the same title.
 * Deletion first counts WDOC documents that refer to the plan and deletes only when there are
 * none. Errors are logged through SetError and shown in a message box.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using AlnoRexWMS.Functions;
using AlnoRexWMS.Models;
using AlnoRexWMS.Settings;
using System.Linq;

namespace AlnoRexWMS.Views
{
    /// <summary>
    /// Interaction logic for ReplacementBrowser.xaml
    /// </summary>
    /// 
    public partial class ReplacementBrowser : UserControl
    {
        /// <summary>
        /// Created in Set; Search and DeleteButton_Click both depend on it, so Set must run before
        /// either of them.
        /// </summary>
        RestRequests request;
        DataSet dsPlans, dsPrinters;
        List<string> forms;
        DataSet dsViews;
        MainWindow parentWindow;
        DataSet dsWar;
        /// <summary>
        /// The parent window owns the Tabs collection, the tbcMain tab control and currentUser,
        /// which the tab and delete handlers use.
        /// </summary>
        public ReplacementBrowser(MainWindow parentWindow)
        {
            this.parentWindow = parentWindow;
            DataContext = this;
            InitializeComponent();
            dsViews = new DataSet();
            Set();
        }
        /// <summary>
        /// Runs from the constructor. If ReadXml.Galaxy has no rows, Rows[0] throws before the
        /// request is created, the error is logged, and no search runs.
        /// </summary>
        public async void Set()
        {
            try
            {
                DataTable dtGlx = ReadXml.Galaxy;
                DataRow drGlx = dtGlx.Rows[0];
                request = new RestRequests();
                dsPlans = new DataSet();

                Search();
            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeReplacementBrowser", ex is null ? "" : ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Can be called again at any time from Set, the search and refresh buttons, or after a
        /// delete. Each call replaces dsPlans and rebinds the grid.
        /// </summary>
        public async void Search()
        {
            try
            {
                // The wait cursor stays until the awaited request finishes and the grid is set up,
                // because the using block is disposed only after the await.
                using (new WaitCursor())
                {
                    dsPlans = new DataSet();

                    // The first argument is the select list, with Greek column captions as
                    // aliases. The second is the FROM/WHERE text, which keeps only rows with
                    // Deleted=0. ID is selected twice so that it stays visible as No while the ID
                    // column is hidden.
                    dsPlans = await request.FillMobileCombobox
                    (
                    "ReplacementPlans.ID,ReplacementPlans.ID as No," +
                    "SalesStartDate as 'Ημ.Έναρξης Πωλήσεων'," +
                    "SalesEndDate as 'Ημ.Λήξης Πωλήσεων'," +
                    "MaxQuantitySales as 'Μέγ.Ποσότητα Παραγγελίας'," +
                    "DaysDelivery as 'Ημέρες Παράδοσης'," +
                    "DaysReplacement as 'Για πόσες μέρες'," +
                    "ReplacementMethods.Description 'Μέγεθος Αναπλήρωσης'," +
                    "ReplacementPlans.NOTES as 'Σχόλια'," +
                    "CDATE as 'Ημερομηνία Καταχώρησης'," +
                    "UDATE as 'Ημερομηνία Ανανέωσης'," +
                    "CreatedUsername as 'Δημιουργήθηκε Από'," +
                    "UpdatedUsername as 'Ανανεώθηκε Από'",

                    "ReplacementPlans" +
                    " inner join Replacementmethods on Replacementmethods.ID=ReplacementPlans.ReplacementMethodID" +
                    " where Deleted=0"

                    );


                    if (dsPlans != null)
                    {
                        // Only the first table of the returned set is bound.
                        gcPlans.ItemsSource = dsPlans.Tables[0];

                        //Hide ID columns
                        for (int i = 0; i < gcPlans.Columns.Count; i++)
                        {
                            // This is a case-sensitive substring match on the caption. It hides ID
                            // and anything else containing "ID", but the "No" alias stays visible.
                            if (gcPlans.Columns[i].HeaderCaption.ToString().Contains("ID")) { gcPlans.Columns[i].Visible = false; }

                            string FieldType = gcPlans.Columns[i].FieldType.ToString();


                            //set Date Format
                            if (FieldType == "System.DateTime")
                            {
                                // Shows a date as day/month/year with 24-hour time and seconds.
                                // Only columns whose type name is exactly System.DateTime get this
                                // format.
                                gcPlans.Columns[i].EditSettings = new TextEditSettings { DisplayFormat = "{0:dd/MM/yyyy HH:mm:ss}" };
                            }
                        }
                        // Column widths are fitted after the columns are hidden and formatted, so
                        // hidden columns are not taken into account.
                        grvRows.BestFitColumns();
                    }
                }

                

                // A null result skips the binding block above and shows a load-failure message
                // instead.
                if (dsPlans == null)
                {
                    MessageBoxResult result = DXMessageBox.Show($"Αδυναμία φόρτωσης δεδομένων", "ERROR", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }


            }
            catch (Exception ex)
            {
                SetError.NewError("InitializeSearchAreas", ex is null ? "" : ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void searchClick(object sender, RoutedEventArgs e)
        {
            Search();
        }

        private void RefreshButton_Click(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// Opens the combo box popup on any left click, not only on its drop-down button.
        /// </summary>
        private void ComboBoxEdit_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var ed = sender as ComboBoxEdit;
            if (ed != null) ed.IsPopupOpen = true;
        }
        /// <summary>
        /// Opens a details tab with an empty plan ID. The tab title includes the current time to
        /// the second, so clicking again in a later second opens another new tab rather than
        /// reusing one.
        /// </summary>
        private void NewPlanClick(object sender, RoutedEventArgs e)
        {
            try
            {
                object o = this;

                string planID = "";
                string tabName = "Νέο πλάνο: " + DateTime.Now.ToLongTimeString();
                string TabID = "1";
                ReplacementDetails rd = new ReplacementDetails(planID, parentWindow);
                TabModel tm = new TabModel(tabName, DevExpress.Utils.DefaultBoolean.True, rd, TabID);
                bool exists = false;
                // Tabs are matched by title. A match replaces tm with the existing tab, so the
                // ReplacementDetails just built is not added.
                foreach (TabModel item in parentWindow.Tabs)
                {
                    if (item.Title == tabName)
                    {
                        tm = item; exists = true; break;
                    }
                }
                if (exists == true)
                {
                    parentWindow.tbcMain.SelectedItem = tm;
                }
                else
                {
                    parentWindow.Tabs.Add(tm);
                    parentWindow.tbcMain.SelectedItem = tm;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("OpenDetailsBrowser", ex is null ? "" : ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Opens the selected plan in a tab titled "Πλάνο:" followed by its ID, so double-clicking
        /// the same plan again selects its tab instead of adding a duplicate. If no row is
        /// selected, row is null and the indexer throws into the catch.
        /// </summary>
        private void GrvRows_MouseDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            try
            {
                DataRowView row = gcPlans.SelectedItem as DataRowView;

                object o = this;

                string TabID = "0";
                ReplacementDetails rd = new ReplacementDetails(row["ID"].ToString(), parentWindow);
                TabModel tm = new TabModel("Πλάνο:" + row["ID"].ToString(), DevExpress.Utils.DefaultBoolean.True, rd, TabID);
                bool exists = false;
                foreach (TabModel item in parentWindow.Tabs)
                {
                    if (item.Title == "Πλάνο:" + row["ID"].ToString())
                    {
                        tm = item;
                        exists = true;
                        break;
                    }
                }
                if (exists == true)
                {
                    parentWindow.tbcMain.SelectedItem = tm;
                    // Unlike NewPlanClick, this also sets the window's CurrentTab in both
                    // branches.
                    parentWindow.CurrentTab = tm;
                }
                else
                {
                    parentWindow.Tabs.Add(tm);
                    parentWindow.tbcMain.SelectedItem = tm;
                    parentWindow.CurrentTab = tm;
                }
            }
            catch (Exception ex)
            {
                SetError.NewError("PlansRows_MouseDoubleClick", ex is null ? "" : ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private async void DeleteButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                MessageBoxResult result2 = DXMessageBox.Show("Είστε σίγουρος ότι θέλετε να διαγράψετε το πλάνο;", "Διαγραφή πλάνου", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result2 == MessageBoxResult.Yes)
                {

                    // If no row is selected, this throws and the catch logs it under DeletePlan.
                    DataRowView row = gcPlans.SelectedItem as DataRowView;
                    string ID = row.Row["ID"].ToString();

                    //Check if has documents
                    DataSet dsInvoices = await request.FillMobileCombobox("count(*)",
                        "WDOC where deleted=0 and SystemNotes='Replacement ID:" + ID + "'");

                    // If the count query returns null or no rows, nothing is deleted and no
                    // message is shown.
                    if (dsInvoices != null && dsInvoices.Tables.Count > 0 && dsInvoices.Tables[0].Rows.Count > 0)
                    {


                        // A count of zero allows deletion. For example, a count of 2 leads to the
                        // warning that the plan has created documents.
                        if(int.Parse(dsInvoices.Tables[0].Rows[0][0].ToString()) <= 0)
                        {
                            // Success is judged only by a return value of exactly 1. After that,
                            // the grid is reloaded with Search, which is not awaited.
                            int result = await request.DeleteReplacementPlan(ID, parentWindow.currentUser.FullName);
                            if (result == 1) { DXMessageBox.Show("Το πλάνο διαγράφηκε επιτυχώς", "Επιτυχία!", MessageBoxButton.OK, MessageBoxImage.Information); Search(); }
                            else DXMessageBox.Show("Το πλάνο δεν διαγράφηκε", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Error);

                        }
                        else
                        {
                            DXMessageBox.Show("Το πλάνο δεν μπορεί να διαγραφεί καθώς έχει δημιουργήσει παραστατικά!", "Αποτυχία!", MessageBoxButton.OK, MessageBoxImage.Warning);
                        }
                    }
                    


                }
            }
            catch (Exception ex)
            {
                SetError.NewError("DeletePlan", ex is null ? "" : ex.ToString(), ex.Message);
                DXMessageBox.Show(ex.Message, "Σφάλμα!", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

    }
}
